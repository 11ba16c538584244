#!/usr/bin/env python3
"""Stand-in for the messaging server's service "fmsrv" and its HTTPS JSON interface: POST /login
(checks the account that FMSRV_USER / FMSRV_PASSWORD name, answers with a session token that later
requests send as the "oms.sid" cookie) and POST /api/cfg (the registered components, from
components.json, filtered by the requested types; only with a valid session). Listens on
127.0.0.1:FMSRV_PORT with the certificate that fmsrv.sh made. Started by fmsrv.sh."""
import json, os, secrets, ssl, sys
from http.cookies import SimpleCookie
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

DIR = os.environ.get("FMSRV_DIR", "/var/tmp/officemaster-fmsrv")
USER = os.environ.get("FMSRV_USER", "fmsrvadmin")
PASSWORD = os.environ.get("FMSRV_PASSWORD", "Fmsrv-Pa55word")
COMPONENTS = os.path.join(os.path.dirname(os.path.abspath(__file__)), "components.json")
sessions = {}


class Handler(BaseHTTPRequestHandler):
    def reply(self, status, body, cookie=None):
        data = json.dumps(body).encode()
        self.send_response(status)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        if cookie:
            self.send_header("Set-Cookie", "oms.sid=" + cookie + "; Path=/; Secure; HttpOnly")
        self.end_headers()
        self.wfile.write(data)

    def do_POST(self):
        try:
            request = json.loads(self.rfile.read(int(self.headers.get("Content-Length", 0))) or b"{}")
        except ValueError:
            return self.reply(400, {"success": False, "message": "Invalid request"})
        if self.path == "/login":
            return self.login(request)
        if self.path == "/api/cfg":
            return self.cfg(request)
        self.reply(404, {"success": False, "message": "Not found"})

    def login(self, request):
        # Windows account names: "user", "DOMAIN\\user" or "user@domain" name the same account.
        name = str(request.get("username") or "").split("\\")[-1].split("@")[0]
        if name.lower() != USER.lower() or request.get("password") != PASSWORD:
            return self.reply(401, {"success": False, "message": "Invalid username or password",
                                    "info": {"MsgType": "LoginRsp", "Result": 1, "ErrText": "Invalid username or password", "sessionToken": ""}})
        token = secrets.token_hex(16)
        sessions[token] = USER
        self.reply(200, {"success": True, "message": "", "info": {
            "MsgType": "LoginRsp", "Result": 0, "sessionToken": token, "FeatRev": 1,
            "data": {"Name": USER, "DisplayName": USER, "UsedAuthMethod": "Windows", "Roles": "Administrators",
                     "Permissions": {"Components": 1, "Configuration": 1, "FullAccess": 1}}}}, token)

    def cfg(self, request):
        cookie = SimpleCookie(self.headers.get("Cookie", ""))
        if "oms.sid" not in cookie or cookie["oms.sid"].value not in sessions:
            return self.reply(401, {"success": False, "message": "No valid session", "Result": 401, "ErrText": "No valid session"})
        call = request.get("Call") or {}
        if request.get("ReqType") != "ProxyReq" or request.get("Component") != "CTRL" or call.get("MsgType") != "RegListReq":
            return self.reply(400, {"Result": 400, "ErrText": "Unknown request"})
        with open(COMPONENTS) as f:
            components = json.load(f)
        wanted = call.get("RegListFilter")
        if wanted:
            components = [c for c in components if c["RegType"] in wanted]
        self.reply(200, {"MsgType": "ProxyRsp", "ReqType": "ProxyReq", "Component": "CTRL", "Result": 0,
                         "Response": {"MsgType": "RegListRsp", "Result": 0, "RegListComp": components}})

    def log_message(self, format, *args):
        pass


if __name__ == "__main__":
    server = ThreadingHTTPServer(("127.0.0.1", int(os.environ.get("FMSRV_PORT", "3216"))), Handler)
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.load_cert_chain(os.path.join(DIR, "fmsrv.crt"), os.path.join(DIR, "fmsrv.key"))
    server.socket = context.wrap_socket(server.socket, server_side=True)
    server.serve_forever()
