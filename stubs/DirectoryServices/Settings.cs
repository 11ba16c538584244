// Stand-in for the framework's System.DirectoryServices for this project, speaking LDAP through
// Novell.Directory.Ldap. This file: the settings that name the directory server and the account
// used for "the current Windows user", and how ADSI paths, DNs and logon names are read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;

namespace System.DirectoryServices
{
    /// <summary>
    /// Environment settings, named and defaulted as stubs/ad/samba-ad.sh names them:
    /// AD_SERVER (127.0.0.1), AD_REALM (OFFICEMASTER.TEST), AD_DOMAIN (OFFICEMASTER),
    /// AD_ADMIN_USER (Administrator), AD_ADMIN_PASSWORD (OfficeMaster-Adm1n), and the ports
    /// AD_PORT (389), AD_GC_PORT (3268), AD_LDAPS_PORT (636).
    /// Serverless paths, the domain's own DNS and NetBIOS names, and names that do not resolve go
    /// to AD_SERVER (the part Windows' DC locator plays); an empty user name binds as the admin
    /// account (the part of the logged-on Windows user).
    /// </summary>
    internal static class Settings
    {
        static string Env(string name, string fallback)
        {
            string v = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(v) ? fallback : v;
        }

        static int EnvInt(string name, int fallback)
        {
            int v;
            return int.TryParse(Environment.GetEnvironmentVariable(name), out v) && v > 0 ? v : fallback;
        }

        public static string Server => Env("AD_SERVER", "127.0.0.1");
        public static int LdapPort => EnvInt("AD_PORT", 389);
        public static int GcPort => EnvInt("AD_GC_PORT", 3268);
        public static int LdapsPort => EnvInt("AD_LDAPS_PORT", 636);
        public static string Realm => Env("AD_REALM", "OFFICEMASTER.TEST");
        public static string Domain => Env("AD_DOMAIN", "OFFICEMASTER");
        public static string AdminUser => Env("AD_ADMIN_USER", "Administrator");
        public static string AdminPassword => Env("AD_ADMIN_PASSWORD", "OfficeMaster-Adm1n");

        static readonly Dictionary<string, string> s_hosts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The address to connect to for a server named in a path or context.</summary>
        public static string ResolveHost(string host)
        {
            if (string.IsNullOrEmpty(host))
                return Server;
            string realm = Realm;
            if (host.Equals(realm, StringComparison.OrdinalIgnoreCase)
                || host.EndsWith("." + realm, StringComparison.OrdinalIgnoreCase)
                || host.Equals(Domain, StringComparison.OrdinalIgnoreCase))
                return Server;
            IPAddress ip;
            if (IPAddress.TryParse(host, out ip))
                return host;
            lock (s_hosts)
            {
                string known;
                if (s_hosts.TryGetValue(host, out known))
                    return known;
                string result;
                try
                {
                    result = Dns.GetHostAddresses(host).Length > 0 ? host : Server;
                }
                catch
                {
                    result = Server;
                }
                s_hosts[host] = result;
                return result;
            }
        }

        /// <summary>
        /// The simple-bind name for a logon name: DNs and user@domain as given, DOMAIN\user and a
        /// bare user name as user@realm.
        /// </summary>
        public static string BindName(string user)
        {
            if (user.Contains("=") || user.Contains("@"))
                return user;
            int slash = user.IndexOf('\\');
            if (slash >= 0)
                user = user.Substring(slash + 1);
            return user + "@" + Realm.ToLowerInvariant();
        }
    }

    /// <summary>An ADSI path: LDAP://[server[:port]/][DN], GC://..., LDAP://rootDSE.</summary>
    internal sealed class AdsPath
    {
        public bool IsGC;
        public string Server;   // as written in the path, null when serverless
        public int Port;        // 0 when not written
        public string Dn = "";  // LDAP form (ADSI's "\/" unescaped)

        public bool IsRootDse => Dn.Equals("rootDSE", StringComparison.OrdinalIgnoreCase);

        public static AdsPath Parse(string path)
        {
            AdsPath p = new AdsPath();
            if (string.IsNullOrEmpty(path))
                return p;
            string rest;
            if (path.StartsWith("GC:", StringComparison.OrdinalIgnoreCase))
            {
                p.IsGC = true;
                rest = path.Substring(3);
            }
            else if (path.StartsWith("LDAP:", StringComparison.OrdinalIgnoreCase))
                rest = path.Substring(5);
            else
                throw new COMException("Unknown error (0x80005000)", unchecked((int)0x80005000));
            if (rest.StartsWith("//"))
                rest = rest.Substring(2);
            int slash = FirstUnescapedSlash(rest);
            string server = null, dn = rest;
            if (slash >= 0)
            {
                server = rest.Substring(0, slash);
                dn = rest.Substring(slash + 1);
                if (server.Contains("="))
                {
                    server = null;
                    dn = rest;
                }
            }
            else if (rest.Length > 0 && !rest.Contains("=") && !rest.Equals("rootDSE", StringComparison.OrdinalIgnoreCase))
            {
                server = rest;
                dn = "";
            }
            if (server != null)
            {
                int colon = server.LastIndexOf(':');
                int port;
                if (colon > 0 && int.TryParse(server.Substring(colon + 1), out port))
                {
                    p.Port = port;
                    server = server.Substring(0, colon);
                }
                p.Server = server.Length > 0 ? server : null;
            }
            p.Dn = dn.Replace("\\/", "/");
            return p;
        }

        static int FirstUnescapedSlash(string s)
        {
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\')
                    i++;
                else if (s[i] == '/')
                    return i;
            }
            return -1;
        }

        /// <summary>"LDAP://" or "GC://" plus the server part as written.</summary>
        public string Prefix
        {
            get
            {
                string s = IsGC ? "GC://" : "LDAP://";
                if (Server != null)
                    s += Server + (Port != 0 ? ":" + Port.ToString(CultureInfo.InvariantCulture) : "") + "/";
                return s;
            }
        }

        public string PathFor(string dn) => Prefix + dn.Replace("/", "\\/");

        public AdsPath WithDn(string dn) => new AdsPath { IsGC = IsGC, Server = Server, Port = Port, Dn = dn };

        public string Host => Settings.ResolveHost(Server);
        public int EffectivePort => Port != 0 ? Port : (IsGC ? Settings.GcPort : Settings.LdapPort);
    }

    /// <summary>Distinguished-name helpers.</summary>
    internal static class Dn
    {
        /// <summary>Index of the comma ending the first RDN, or -1.</summary>
        static int FirstComma(string dn)
        {
            bool quoted = false;
            for (int i = 0; i < dn.Length; i++)
            {
                char c = dn[i];
                if (c == '\\') i++;
                else if (c == '"') quoted = !quoted;
                else if (c == ',' && !quoted) return i;
            }
            return -1;
        }

        public static string Parent(string dn)
        {
            int i = FirstComma(dn);
            return i < 0 ? "" : dn.Substring(i + 1).Trim();
        }

        public static string RdnValue(string dn)
        {
            int i = FirstComma(dn);
            string rdn = i < 0 ? dn : dn.Substring(0, i);
            int eq = rdn.IndexOf('=');
            return eq < 0 ? rdn : rdn.Substring(eq + 1);
        }

        /// <summary>DC=a,DC=b to a.b.</summary>
        public static string ToDns(string dn)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string part in dn.Split(','))
            {
                string t = part.Trim();
                if (t.StartsWith("DC=", StringComparison.OrdinalIgnoreCase))
                {
                    if (sb.Length > 0) sb.Append('.');
                    sb.Append(t.Substring(3));
                }
            }
            return sb.ToString();
        }

        public static bool Same(string a, string b) => string.Equals(a?.Replace(" ", ""), b?.Replace(" ", ""), StringComparison.OrdinalIgnoreCase);
    }
}
