// Stand-in for the framework's System.DirectoryServices for this project, speaking LDAP through
// Novell.Directory.Ldap. This file: pooled, bound LDAP connections (one per server, port and
// account, as ADSI caches them), the controls AD needs (paged results, SD flags, tree delete),
// the LDAPS write of unicodePwd, value typing from the server's schema, and LDAP errors as
// Windows HRESULTs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using Novell.Directory.Ldap;

namespace System.DirectoryServices
{
    /// <summary>One bound LDAP connection, shared by every entry that names the same server and account.</summary>
    internal sealed class LdapSession
    {
        static readonly Dictionary<string, LdapSession> s_pool = new Dictionary<string, LdapSession>();

        readonly string m_host;
        readonly int m_port;
        readonly string m_bindName;
        readonly string m_password;
        LdapConnection m_conn;
        readonly object m_sync = new object();

        const int TimeLimitMs = 60000;

        public const string OidPagedResults = "1.2.840.113556.1.4.319";
        public const string OidSdFlags = "1.2.840.113556.1.4.801";
        public const string OidTreeDelete = "1.2.840.113556.1.4.805";

        LdapSession(string host, int port, string bindName, string password)
        {
            m_host = host;
            m_port = port;
            m_bindName = bindName;
            m_password = password;
        }

        public string Host => m_host;

        /// <summary>
        /// The session for a path and logon. An empty user name is the current Windows user: the
        /// admin account the settings name.
        /// </summary>
        public static LdapSession Get(AdsPath path, string user, string password) => Get(path.Host, path.EffectivePort, user, password);

        public static LdapSession Get(string host, int port, string user, string password)
        {
            string bindName;
            Logon(ref user, ref password, out bindName);
            string key = string.Join("\u0001", host.ToLowerInvariant(), port.ToString(CultureInfo.InvariantCulture), bindName.ToLowerInvariant(), password);
            lock (s_pool)
            {
                LdapSession s;
                if (!s_pool.TryGetValue(key, out s))
                {
                    s = new LdapSession(host, port, bindName, password);
                    s_pool[key] = s;
                }
                return s;
            }
        }

        /// <summary>The simple-bind name and password for a logon (none given: the settings' admin account).</summary>
        public static void Logon(ref string user, ref string password, out string bindName)
        {
            if (string.IsNullOrEmpty(user))
            {
                user = Settings.AdminUser;
                password = Settings.AdminPassword;
            }
            bindName = Settings.BindName(user);
            password = password ?? "";
        }

        void Connect()
        {
            if (m_conn != null && m_conn.Connected && m_conn.Bound)
                return;
            Drop();
            LdapConnection c = new LdapConnection();
            try
            {
                c.Connect(m_host, m_port);
                c.Bind(LdapConnection.Ldap_V3, m_bindName, m_password);
            }
            catch
            {
                try { c.Disconnect(); } catch { }
                throw;
            }
            m_conn = c;
        }

        internal static bool IsLoopback(string host)
        {
            if (host.Equals("localhost", StringComparison.OrdinalIgnoreCase))
                return true;
            IPAddress ip;
            if (IPAddress.TryParse(host, out ip))
                return IPAddress.IsLoopback(ip);
            try
            {
                foreach (IPAddress a in Dns.GetHostAddresses(host))
                    if (!IPAddress.IsLoopback(a))
                        return false;
                return true;
            }
            catch
            {
                return false;
            }
        }

        void Drop()
        {
            if (m_conn != null)
            {
                try { m_conn.Disconnect(); } catch { }
                m_conn = null;
            }
        }

        static bool IsConnectionLost(Exception e)
        {
            LdapException le = e as LdapException;
            if (le != null)
                return le.ResultCode == LdapException.SERVER_DOWN || le.ResultCode == LdapException.CONNECT_ERROR;
            return e is IOException || e is SocketException || e is ObjectDisposedException;
        }

        /// <summary>Runs one operation on the bound connection; a dropped connection is reopened once.</summary>
        public T Run<T>(Func<LdapConnection, T> op)
        {
            lock (m_sync)
            {
                try
                {
                    try
                    {
                        Connect();
                        return op(m_conn);
                    }
                    catch (Exception e) when (IsConnectionLost(e) && m_conn != null)
                    {
                        Drop();
                        Connect();
                        return op(m_conn);
                    }
                }
                catch (Exception e)
                {
                    if (IsConnectionLost(e))
                        Drop();
                    throw Errors.From(e);
                }
            }
        }

        public void Run(Action<LdapConnection> op) => Run<object>(c => { op(c); return null; });

        public static LdapConstraints Constraints(params LdapControl[] controls)
        {
            LdapConstraints cons = new LdapConstraints(TimeLimitMs, false, null, 0);
            if (controls != null && controls.Length > 0)
                cons.setControls(controls);
            return cons;
        }

        /// <summary>
        /// A search collecting every entry; search references are skipped (no referral chasing),
        /// a size limit ends the search quietly as ADSI does, and pageSize > 0 pages with the
        /// paged-results control.
        /// </summary>
        public List<LdapEntry> Search(string baseDn, int scope, string filter, string[] attrs, int sizeLimit, int pageSize, LdapControl extra)
        {
            if (string.IsNullOrEmpty(filter))
                filter = "(objectClass=*)";
            else if (!filter.TrimStart().StartsWith("("))
                filter = "(" + filter.Trim() + ")";
            return Run(c =>
            {
                List<LdapEntry> list = new List<LdapEntry>();
                byte[] cookie = new byte[0];
                while (true)
                {
                    List<LdapControl> controls = new List<LdapControl>();
                    if (extra != null)
                        controls.Add(extra);
                    if (pageSize > 0)
                        controls.Add(new LdapControl(OidPagedResults, false, Ber.ToSbytes(Ber.Sequence(Ber.Integer(pageSize), Ber.OctetString(cookie)))));
                    LdapSearchConstraints cons = new LdapSearchConstraints(TimeLimitMs, 0, LdapSearchConstraints.DEREF_NEVER,
                        pageSize > 0 ? 0 : sizeLimit, false, 1, null, 0);
                    if (controls.Count > 0)
                        cons.setControls(controls.ToArray());
                    LdapSearchResults results = c.Search(baseDn, scope, filter, attrs, false, cons);
                    bool stop = false;
                    while (results.hasMore())
                    {
                        try
                        {
                            list.Add(results.next());
                            if (sizeLimit > 0 && list.Count >= sizeLimit)
                            {
                                stop = true;
                                try { c.Abandon(results); } catch { }
                                break;
                            }
                        }
                        catch (LdapReferralException)
                        {
                        }
                        catch (LdapException e) when (e.ResultCode == LdapException.SIZE_LIMIT_EXCEEDED)
                        {
                            stop = true;
                            break;
                        }
                    }
                    if (stop || pageSize <= 0)
                        break;
                    cookie = null;
                    LdapControl[] rc = results.ResponseControls;
                    if (rc != null)
                        foreach (LdapControl ctl in rc)
                            if (ctl.ID == OidPagedResults)
                                cookie = Ber.PagedCookie(Ber.ToBytes(ctl.getValue()));
                    if (cookie == null || cookie.Length == 0)
                        break;
                }
                return list;
            });
        }

        /// <summary>The entry itself (base search), or null when it has none of the attributes.</summary>
        public LdapEntry Read(string dn, string[] attrs, LdapControl extra = null)
        {
            List<LdapEntry> l = Search(dn, LdapConnection.SCOPE_BASE, "(objectClass=*)", attrs, 0, 0, extra);
            return l.Count > 0 ? l[0] : null;
        }

        static readonly Dictionary<string, string[]> s_rootDse = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);

        /// <summary>A rootDSE attribute of this server (naming contexts), read once.</summary>
        public string RootDse(string attribute)
        {
            string key = m_host + "|" + attribute;
            lock (s_rootDse)
            {
                string[] v;
                if (s_rootDse.TryGetValue(key, out v))
                    return v.Length > 0 ? v[0] : null;
            }
            LdapEntry e = Read("", new[] { attribute });
            LdapAttribute a = e?.getAttribute(attribute);
            string[] values = a != null ? a.StringValueArray : new string[0];
            lock (s_rootDse)
                s_rootDse[key] = values;
            return values.Length > 0 ? values[0] : null;
        }
    }

    /// <summary>
    /// Sets unicodePwd over LDAPS. The server takes passwords only on an encrypted connection,
    /// and Novell.Directory.Ldap's TLS cannot be told to accept the server's self-signed
    /// certificate, so this one bind and modify go over SslStream directly (certificate checks
    /// off for a loopback server only).
    /// </summary>
    internal static class LdapsPassword
    {
        public static void Set(string host, string user, string password, string dn, string newPassword)
        {
            string bindName;
            LdapSession.Logon(ref user, ref password, out bindName);
            bool loopback = LdapSession.IsLoopback(host);
            try
            {
                using (TcpClient tcp = new TcpClient(host, Settings.LdapsPort))
                using (SslStream ssl = new SslStream(tcp.GetStream(), false, (o, cert, chain, errors) => loopback || errors == SslPolicyErrors.None))
                {
                    ssl.AuthenticateAsClient(host);
                    Exchange(ssl, 1, Ber.Tlv(0x60, Concat(Ber.Integer(3), Ber.OctetString(Utf8(bindName)), Ber.Tlv(0x80, Utf8(password)))));
                    byte[] pwd = Encoding.Unicode.GetBytes("\"" + newPassword + "\"");
                    byte[] change = Ber.Sequence(Ber.Tlv(0x0A, new byte[] { 2 }),
                        Ber.Sequence(Ber.OctetString(Utf8("unicodePwd")), Ber.Tlv(0x31, Ber.OctetString(pwd))));
                    Exchange(ssl, 2, Ber.Tlv(0x66, Concat(Ber.OctetString(Utf8(dn)), Ber.Sequence(change))));
                    Send(ssl, 3, new byte[] { 0x42, 0x00 });
                }
            }
            catch (Exception e)
            {
                throw Errors.From(e is System.Security.Authentication.AuthenticationException ? new IOException(e.Message, e) : e);
            }
        }

        static byte[] Utf8(string s) => Encoding.UTF8.GetBytes(s ?? "");

        static byte[] Concat(params byte[][] parts)
        {
            List<byte> all = new List<byte>();
            foreach (byte[] p in parts) all.AddRange(p);
            return all.ToArray();
        }

        static void Send(Stream s, int id, byte[] op)
        {
            byte[] msg = Ber.Sequence(Ber.Integer(id), op);
            s.Write(msg, 0, msg.Length);
            s.Flush();
        }

        static void ReadFully(Stream s, byte[] b, int off, int n)
        {
            while (n > 0)
            {
                int r = s.Read(b, off, n);
                if (r <= 0) throw new IOException("The server closed the connection.");
                off += r;
                n -= r;
            }
        }

        /// <summary>Sends one request and checks the LDAPResult of its response.</summary>
        static void Exchange(Stream s, int id, byte[] op)
        {
            Send(s, id, op);
            byte[] head = new byte[2];
            ReadFully(s, head, 0, 2);
            int len = head[1];
            if ((len & 0x80) != 0)
            {
                byte[] lb = new byte[len & 0x7F];
                ReadFully(s, lb, 0, lb.Length);
                len = 0;
                foreach (byte x in lb) len = (len << 8) | x;
            }
            byte[] body = new byte[len];
            ReadFully(s, body, 0, len);
            int pos = 1;                               // messageID
            int idLength = Ber.ReadLength(body, ref pos);
            pos += idLength;
            pos++;                                     // protocolOp tag
            Ber.ReadLength(body, ref pos);
            pos++;                                     // resultCode (ENUMERATED)
            int cl = Ber.ReadLength(body, ref pos);
            int code = 0;
            for (int i = 0; i < cl; i++) code = (code << 8) | body[pos++];
            pos++;                                     // matchedDN
            int matchedLength = Ber.ReadLength(body, ref pos);
            pos += matchedLength;
            pos++;                                     // diagnosticMessage
            int dl = Ber.ReadLength(body, ref pos);
            string diag = Encoding.UTF8.GetString(body, pos, Math.Min(dl, body.Length - pos));
            if (code != 0)
                throw new LdapException(LdapException.resultCodeToString(code), code, diag);
        }
    }

    /// <summary>The few BER encodings the AD controls need.</summary>
    internal static class Ber
    {
        public static sbyte[] ToSbytes(byte[] b)
        {
            sbyte[] r = new sbyte[b.Length];
            Buffer.BlockCopy(b, 0, r, 0, b.Length);
            return r;
        }

        public static byte[] ToBytes(sbyte[] b)
        {
            if (b == null) return null;
            byte[] r = new byte[b.Length];
            Buffer.BlockCopy(b, 0, r, 0, b.Length);
            return r;
        }

        public static byte[] Tlv(byte tag, byte[] content)
        {
            List<byte> o = new List<byte> { tag };
            int n = content.Length;
            if (n < 0x80) o.Add((byte)n);
            else if (n < 0x100) { o.Add(0x81); o.Add((byte)n); }
            else { o.Add(0x82); o.Add((byte)(n >> 8)); o.Add((byte)n); }
            o.AddRange(content);
            return o.ToArray();
        }

        public static byte[] Integer(int v)
        {
            List<byte> b = new List<byte>();
            long x = v;
            do
            {
                b.Insert(0, (byte)(x & 0xFF));
                x >>= 8;
            } while (!(x == 0 && (b[0] & 0x80) == 0) && !(x == -1 && (b[0] & 0x80) != 0));
            return Tlv(0x02, b.ToArray());
        }

        public static byte[] OctetString(byte[] v) => Tlv(0x04, v);

        public static byte[] Sequence(params byte[][] items)
        {
            List<byte> all = new List<byte>();
            foreach (byte[] i in items) all.AddRange(i);
            return Tlv(0x30, all.ToArray());
        }

        public static int ReadLength(byte[] b, ref int pos)
        {
            int n = b[pos++];
            if ((n & 0x80) == 0) return n;
            int count = n & 0x7F, len = 0;
            for (int i = 0; i < count; i++) len = (len << 8) | b[pos++];
            return len;
        }

        /// <summary>The cookie of a paged-results response: SEQUENCE { INTEGER size, OCTET STRING cookie }.</summary>
        public static byte[] PagedCookie(byte[] value)
        {
            if (value == null || value.Length < 2) return null;
            int pos = 1;
            ReadLength(value, ref pos);          // sequence
            pos++;                                 // INTEGER tag
            int il = ReadLength(value, ref pos);
            pos += il;
            pos++;                                 // OCTET STRING tag
            int cl = ReadLength(value, ref pos);
            byte[] cookie = new byte[cl];
            Array.Copy(value, pos, cookie, 0, cl);
            return cookie;
        }

        /// <summary>The SD flags control: 1 owner, 2 group, 4 DACL, 8 SACL.</summary>
        public static LdapControl SdFlags(int flags) =>
            new LdapControl(LdapSession.OidSdFlags, true, ToSbytes(Sequence(Integer(flags))));
    }

    /// <summary>LDAP result codes as ADSI reports them: HRESULT_FROM_WIN32(LdapMapErrorToWin32(code)).</summary>
    internal static class Errors
    {
        static int Win32(int ldap)
        {
            switch (ldap)
            {
                case 1: return 8224;
                case 2: return 8225;
                case 3: return 8226;
                case 4: return 8227;
                case 7: return 8231;
                case 8: return 8232;
                case 10: return 8235;
                case 11: return 8228;
                case 12: return 8236;
                case 13: return 8237;
                case 16: return 8202;
                case 17: return 8204;
                case 18: return 8238;
                case 19: return 8239;
                case 20: return 8205;
                case 21: return 8203;
                case 32: return 8240;
                case 33: return 8241;
                case 34: return 8242;
                case 35: return 8243;
                case 36: return 8244;
                case 48: return 8233;
                case 49: return 1326;
                case 50: return 5;
                case 51: return 8206;
                case 52: return 8207;
                case 53: return 8245;
                case 54: return 8246;
                case 64: return 8247;
                case 65: return 8212;
                case 66: return 8213;
                case 67: return 8214;
                case 68: return 5010;
                case 69: return 8215;
                case 71: return 8249;
                case 81: case 91: return 8250;
                case 82: return 8251;
                case 83: return 8252;
                case 84: return 8253;
                case 85: return 1460;
                case 87: return 8254;
                default: return 8224;
            }
        }

        static readonly Dictionary<int, string> s_text = new Dictionary<int, string>
        {
            { 5, "Access is denied." },
            { 1326, "The user name or password is incorrect." },
            { 1460, "This operation returned because the timeout period expired." },
            { 5010, "The object already exists." },
            { 8202, "The specified directory service attribute or value does not exist." },
            { 8203, "The attribute syntax specified to the directory service is invalid." },
            { 8204, "The attribute type specified to the directory service is not defined." },
            { 8205, "The specified directory service attribute or value already exists." },
            { 8206, "The directory service is busy." },
            { 8207, "The directory service is unavailable." },
            { 8212, "The requested operation did not satisfy one or more constraints associated with the class of the object." },
            { 8213, "The directory service can perform the requested operation only on a leaf object." },
            { 8214, "The directory service cannot perform the requested operation on the RDN attribute of an object." },
            { 8215, "The directory service detected an attempt to modify the object class of an object." },
            { 8224, "An operations error occurred." },
            { 8225, "A protocol error occurred." },
            { 8226, "The time limit for this request was exceeded." },
            { 8227, "The size limit for this request was exceeded." },
            { 8228, "The administrative limit for this request was exceeded." },
            { 8231, "The authentication method is not supported." },
            { 8232, "A more secure authentication method is required for this server." },
            { 8233, "Inappropriate authentication." },
            { 8235, "A referral was returned from the server." },
            { 8236, "The critical extension is unavailable." },
            { 8237, "This request requires a secure connection." },
            { 8238, "Inappropriate matching." },
            { 8239, "A constraint violation occurred." },
            { 8240, "There is no such object on the server." },
            { 8241, "An alias problem has occurred." },
            { 8242, "An invalid dn syntax has been specified." },
            { 8243, "The object is a leaf object." },
            { 8245, "The server is unwilling to process the request." },
            { 8246, "A loop has been detected." },
            { 8247, "A naming violation has occurred." },
            { 8249, "The operation affects multiple DSAs." },
            { 8250, "The server is not operational." },
            { 8251, "A local error has occurred." },
            { 8254, "The search filter cannot be recognized." },
        };

        public static int HResult(int win32) => win32 == 0 ? 0 : unchecked((int)(0x80070000u | (uint)win32));

        /// <summary>The exception ADSI would raise for what the LDAP library threw.</summary>
        public static Exception From(Exception e)
        {
            if (e is DirectoryServicesCOMException || e is ActiveDirectory.ActiveDirectoryObjectNotFoundException)
                return e;
            LdapException le = e as LdapException;
            int win32;
            string server = "";
            if (le != null)
            {
                if (le.ResultCode == LdapException.FILTER_ERROR)
                    return new ArgumentException("The search filter is invalid.", e);
                win32 = Win32(le.ResultCode);
                server = le.LdapErrorMessage ?? "";
            }
            else if (e is IOException || e is SocketException || e is ObjectDisposedException)
                win32 = 8250;
            else
                return e;
            string text;
            if (!s_text.TryGetValue(win32, out text))
                text = le != null ? le.resultCodeToString() : e.Message;
            return new DirectoryServicesCOMException(text, HResult(win32), ExtendedCode(server), server, e);
        }

        /// <summary>The Win32 code inside an AD diagnostic ("... data 52e, ..." or a leading "0000202B:").</summary>
        static int ExtendedCode(string server)
        {
            Match m = Regex.Match(server ?? "", @"data ([0-9a-fA-F]+)");
            if (!m.Success)
                m = Regex.Match(server ?? "", @"^([0-9a-fA-F]{8}):");
            int v;
            return m.Success && int.TryParse(m.Groups[1].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v) ? v : 0;
        }
    }

    /// <summary>How a value of an attribute is typed, as ADSI types it from the schema.</summary>
    internal enum AttrSyntax { String, Int, Bool, Int64, Bytes, Time }

    /// <summary>Attribute syntaxes read from the server's subschema (attributeTypes), once per server.</summary>
    internal static class Schema
    {
        static readonly Dictionary<string, Dictionary<string, AttrSyntax>> s_cache = new Dictionary<string, Dictionary<string, AttrSyntax>>(StringComparer.OrdinalIgnoreCase);
        static readonly Regex s_def = new Regex(@"NAME\s+'([^']+)'.*?SYNTAX\s+'?([0-9.]+)", RegexOptions.Compiled);

        static AttrSyntax FromOid(string oid)
        {
            switch (oid)
            {
                case "1.3.6.1.4.1.1466.115.121.1.27": return AttrSyntax.Int;
                case "1.3.6.1.4.1.1466.115.121.1.7": return AttrSyntax.Bool;
                case "1.2.840.113556.1.4.906": return AttrSyntax.Int64;
                case "1.3.6.1.4.1.1466.115.121.1.40":
                case "1.2.840.113556.1.4.907":
                case "1.3.6.1.4.1.1466.115.121.1.5":
                case "1.2.840.113556.1.4.2": return AttrSyntax.Bytes;
                case "1.3.6.1.4.1.1466.115.121.1.24":
                case "1.3.6.1.4.1.1466.115.121.1.53": return AttrSyntax.Time;
                default: return AttrSyntax.String;
            }
        }

        public static AttrSyntax Of(LdapSession s, string attribute)
        {
            Dictionary<string, AttrSyntax> map;
            lock (s_cache)
                s_cache.TryGetValue(s.Host, out map);
            if (map == null)
            {
                map = new Dictionary<string, AttrSyntax>(StringComparer.OrdinalIgnoreCase);
                string subschema = s.RootDse("subschemaSubentry");
                if (subschema != null)
                {
                    LdapEntry e = s.Read(subschema, new[] { "attributeTypes" });
                    LdapAttribute a = e?.getAttribute("attributeTypes");
                    if (a != null)
                        foreach (string def in a.StringValueArray)
                        {
                            Match m = s_def.Match(def);
                            if (m.Success)
                                map[m.Groups[1].Value] = FromOid(m.Groups[2].Value);
                        }
                }
                lock (s_cache)
                    s_cache[s.Host] = map;
            }
            AttrSyntax syn;
            return map.TryGetValue(attribute, out syn) ? syn : AttrSyntax.String;
        }

        /// <summary>The typed values of an attribute as the server sent it.</summary>
        public static List<object> Values(LdapSession s, LdapAttribute a, bool rootDse)
        {
            List<object> list = new List<object>();
            AttrSyntax syn = rootDse ? AttrSyntax.String : Of(s, a.Name);
            if (syn == AttrSyntax.Bytes)
            {
                foreach (sbyte[] b in a.ByteValueArray)
                    list.Add(Ber.ToBytes(b));
                return list;
            }
            foreach (string v in a.StringValueArray)
            {
                switch (syn)
                {
                    case AttrSyntax.Int:
                        long l;
                        list.Add(long.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out l) ? (object)unchecked((int)l) : v);
                        break;
                    case AttrSyntax.Bool:
                        list.Add(v.Equals("TRUE", StringComparison.OrdinalIgnoreCase));
                        break;
                    // Large-integer values come back here as a plain long, or as the original
                    // string if it does not parse; the framework's DirectoryEntry gives such
                    // values as a COM large-integer object instead.
                    case AttrSyntax.Int64:
                        long ll;
                        list.Add(long.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out ll) ? (object)ll : v);
                        break;
                    case AttrSyntax.Time:
                        DateTime t;
                        list.Add(DateTime.TryParseExact(v, new[] { "yyyyMMddHHmmss.f'Z'", "yyyyMMddHHmmss'Z'", "yyMMddHHmmss'Z'", "yyyyMMddHHmmss.fff'Z'" },
                            CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out t) ? (object)t : v);
                        break;
                    default:
                        list.Add(v);
                        break;
                }
            }
            return list;
        }

        /// <summary>An LDAP attribute holding values as the code sets them (string, number, bool, byte[], DateTime, Guid).</summary>
        public static LdapAttribute ToLdap(string name, IEnumerable<object> values)
        {
            LdapAttribute a = new LdapAttribute(name);
            foreach (object v in values)
            {
                if (v == null) continue;
                if (v is byte[] b) a.addValue(Ber.ToSbytes(b));
                else if (v is bool flag) a.addValue(flag ? "TRUE" : "FALSE");
                else if (v is DateTime dt) a.addValue(dt.ToUniversalTime().ToString("yyyyMMddHHmmss.0'Z'", CultureInfo.InvariantCulture));
                else if (v is Guid g) a.addValue(Ber.ToSbytes(g.ToByteArray()));
                else if (v is IFormattable f) a.addValue(f.ToString(null, CultureInfo.InvariantCulture));
                else a.addValue(v.ToString());
            }
            return a;
        }
    }
}
