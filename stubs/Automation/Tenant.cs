// Stand-in for Exchange Online and MSOnline behind the PowerShell runspaces: runs the cmdlets this
// project sends against a JSON tenant file (O365_TENANT_FILE, default tenant.json beside this
// assembly), checks the logon against the file's admin account and writes Set-* changes back.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management.Automation.Remoting;
using System.Management.Automation.Runspaces;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace System.Management.Automation
{
    internal class Tenant
    {
        // The cmdlet noun names the kind of recipient it works on.
        private static readonly Dictionary<string, string> Kinds = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "Mailbox", "UserMailbox" }, { "User", "UserMailbox" },
            { "MailContact", "MailContact" }, { "Contact", "MailContact" },
            { "MailPublicFolder", "PublicFolder" },
            { "DistributionGroup", "MailUniversalDistributionGroup" }, { "Group", "MailUniversalDistributionGroup" },
        };
        private static readonly string[] IdentityProperties = { "PrimarySmtpAddress", "WindowsEmailAddress", "UserPrincipalName", "Alias", "Name", "DisplayName", "DistinguishedName" };

        private readonly string m_path;
        private readonly JObject m_data;

        private Tenant(string path) { m_path = path; m_data = JObject.Parse(File.ReadAllText(path)); }

        public static Tenant Load()
        {
            string path = Environment.GetEnvironmentVariable("O365_TENANT_FILE");
            if (string.IsNullOrEmpty(path))
                path = Path.Combine(Path.GetDirectoryName(typeof(Tenant).Assembly.Location), "tenant.json");
            return new Tenant(path);
        }

        private void Save() { File.WriteAllText(m_path, m_data.ToString(Formatting.Indented)); }

        /// <summary>An empty password leaves the sign-in to the service's own window (SignInWindow.cs).</summary>
        public void CheckLogon(PSCredential credential, string server)
        {
            if (credential != null && credential.PlainPassword == "")
                SignInWindow.SignIn(m_path, credential.UserName, server, password => CheckLogon(credential.UserName, password, server));
            else
                CheckLogon(credential == null ? null : credential.UserName, credential == null ? null : credential.PlainPassword, server);
        }

        private void CheckLogon(string userName, string password, string server)
        {
            JObject admin = (JObject)m_data["Admin"];
            if (userName == null || !string.Equals((string)admin["UserPrincipalName"], userName, StringComparison.OrdinalIgnoreCase)
                || (string)admin["Password"] != password)
                throw new PSRemotingTransportException(string.Format("Connecting to remote server {0} failed with the following error message : Access is denied.", server));
        }

        public IEnumerable<PSObject> Run(Runspace runspace, Command command, PipelineReader<object> errors)
        {
            string name = command.CommandText;
            var args = command.Parameters.ToDictionary(p => p.Name, p => p.Value, StringComparer.OrdinalIgnoreCase);
            bool msol = runspace.SessionState != null && runspace.SessionState.Modules.Contains("MSOnline", StringComparer.OrdinalIgnoreCase);
            string verb = name.Split('-')[0], noun = name.Substring(verb.Length + 1);

            if (msol)
            {
                if (name.Equals("Connect-MsolService", StringComparison.OrdinalIgnoreCase))
                {
                    CheckLogon(args["Credential"] as PSCredential, "MSOnline");
                    runspace.MsolCredential = (PSCredential)args["Credential"];
                    return new PSObject[0];
                }
                if (runspace.MsolCredential == null && noun.StartsWith("Msol", StringComparison.OrdinalIgnoreCase))
                    throw new RuntimeException("You must call the Connect-MsolService cmdlet before calling any other cmdlets.");
                switch (name.ToLowerInvariant())
                {
                    case "get-msoldomain": return m_data["Domains"].Select(d => ToPSObject((JObject)d));
                    case "get-msolcompanyinformation": return new[] { ToPSObject(new JObject(new JProperty("ObjectId", m_data["TenantId"]))) };
                    case "set-msoluserpassword":
                    case "set-msoluser":
                        JObject user = Find("UserMailbox", (string)args["UserPrincipalName"]);
                        if (user == null) { errors.Write("User Not Found.  User: " + args["UserPrincipalName"] + "."); return new PSObject[0]; }
                        if (args.ContainsKey("NewPassword") && string.IsNullOrEmpty(args["NewPassword"] as string)) { errors.Write("The password does not meet the password policy: it is empty."); return new PSObject[0]; }
                        // Every parameter other than UserPrincipalName is stored on the user as a
                        // property of that name, with no check of its name or value; the MSOnline
                        // cmdlets themselves reject any parameter they do not define.
                        foreach (var arg in args.Where(a => !a.Key.Equals("UserPrincipalName", StringComparison.OrdinalIgnoreCase)))
                            user[arg.Key == "NewPassword" ? "Password" : arg.Key] = ToToken(arg.Value);
                        Save();
                        return new PSObject[0];
                }
            }
            else
            {
                string kind;
                if (verb.Equals("Get", StringComparison.OrdinalIgnoreCase) && Kinds.TryGetValue(noun, out kind))
                    return Get(kind, args, errors);
                if (verb.Equals("Set", StringComparison.OrdinalIgnoreCase) && Kinds.TryGetValue(noun, out kind))
                    return Set(kind, args, errors);
                switch (name.ToLowerInvariant())
                {
                    case "get-organizationconfig": return new[] { ToPSObject((JObject)m_data["OrganizationConfig"]) };
                    case "get-accepteddomain": return m_data["Domains"].Select(d => ToPSObject((JObject)d));
                    case "enable-organizationcustomization":
                        m_data["OrganizationConfig"]["IsDehydrated"] = false;
                        Save();
                        return new PSObject[0];
                    case "add-distributiongroupmember":
                    case "remove-distributiongroupmember":
                        return ChangeMember(verb.Equals("Add", StringComparison.OrdinalIgnoreCase), args, errors);
                }
            }
            throw new RuntimeException(string.Format("The term '{0}' is not recognized as the name of a cmdlet, function, script file, or operable program.", name));
        }

        private IEnumerable<JObject> Recipients(string kind)
        {
            return m_data["Recipients"].Cast<JObject>().Where(r => kind == null || (string)r["RecipientTypeDetails"] == kind);
        }

        /// <summary>Finds a recipient (of any kind for null) by any of its names or addresses, case-insensitively.</summary>
        private JObject Find(string kind, string identity)
        {
            return Recipients(kind).FirstOrDefault(r =>
                IdentityProperties.Any(p => string.Equals((string)r[p], identity, StringComparison.OrdinalIgnoreCase))
                || (r["EmailAddresses"] ?? new JArray()).Any(a => ((string)a).Substring(((string)a).IndexOf(':') + 1).Equals(identity, StringComparison.OrdinalIgnoreCase)));
        }

        private IEnumerable<PSObject> Get(string kind, Dictionary<string, object> args, PipelineReader<object> errors)
        {
            IEnumerable<JObject> found = Recipients(kind);
            if (args.ContainsKey("Identity"))
            {
                JObject one = Find(kind, args["Identity"].ToString());
                if (one == null) errors.Write(string.Format("The operation couldn't be performed because object '{0}' couldn't be found.", args["Identity"]));
                found = one == null ? new JObject[0] : new[] { one };
            }
            if (args.ContainsKey("Filter"))
                found = found.Where(Filter(args["Filter"].ToString()));
            int size;
            // When ResultSize is missing or not a number (such as Unlimited), every match is
            // returned here, whereas the Exchange Online Get- cmdlets stop at 1000 results by
            // default.
            if (args.ContainsKey("ResultSize") && int.TryParse(args["ResultSize"].ToString(), out size))
                found = found.Take(size);
            return found.Select(ToPSObject).ToList();
        }

        /// <summary>An OPATH filter of one clause: Property -eq|-like 'value' ('' stands for ').</summary>
        private static Func<JObject, bool> Filter(string filter)
        {
            // Only a single -eq or -like clause is understood, and anything else is rejected as
            // invalid syntax; the service's OPATH filters also accept -and, -or, -not, -ne, other
            // operators and parentheses.
            Match m = Regex.Match(filter, @"^\s*(\w+)\s+-(eq|like)\s+'((?:[^']|'')*)'\s*$", RegexOptions.IgnoreCase);
            if (!m.Success)
                throw new RuntimeException(string.Format("Cannot bind parameter 'Filter' to the target. Invalid filter syntax: \"{0}\".", filter));
            string value = m.Groups[3].Value.Replace("''", "'");
            var pattern = new Regex("^" + (m.Groups[2].Value.ToLower() == "like" ? Regex.Escape(value).Replace(@"\*", ".*") : Regex.Escape(value)) + "$", RegexOptions.IgnoreCase);
            return r =>
            {
                JToken v = r[m.Groups[1].Value];
                return v != null && (v is JArray ? v.Select(x => (string)x) : new[] { (string)v }).Any(s => s != null && pattern.IsMatch(s));
            };
        }

        private IEnumerable<PSObject> Set(string kind, Dictionary<string, object> args, PipelineReader<object> errors)
        {
            JObject target = Find(kind, args["Identity"].ToString());
            if (target == null)
            {
                errors.Write(string.Format("The operation couldn't be performed because object '{0}' couldn't be found.", args["Identity"]));
                return new PSObject[0];
            }
            // Every parameter other than Identity is written into the tenant file as a property,
            // with no check of its name or value, whereas the service's Set- cmdlets bind only the
            // parameters they define.
            foreach (var arg in args.Where(a => !a.Key.Equals("Identity", StringComparison.OrdinalIgnoreCase)))
                target[arg.Key] = ToToken(arg.Value);
            Save();
            return new PSObject[0];
        }

        private IEnumerable<PSObject> ChangeMember(bool add, Dictionary<string, object> args, PipelineReader<object> errors)
        {
            JObject group = Find("MailUniversalDistributionGroup", args["Identity"].ToString());
            JObject member = Find(null, args["Member"].ToString());
            if (group == null || member == null)
            {
                errors.Write(string.Format("The operation couldn't be performed because object '{0}' couldn't be found.", group == null ? args["Identity"] : args["Member"]));
                return new PSObject[0];
            }
            JArray members = (JArray)(group["Members"] ?? (group["Members"] = new JArray()));
            JToken existing = members.FirstOrDefault(x => string.Equals((string)x, (string)member["Name"], StringComparison.OrdinalIgnoreCase));
            if (add && existing == null) members.Add((string)member["Name"]);
            else if (!add && existing != null) existing.Remove();
            else errors.Write(string.Format(add ? "The recipient \"{0}\" is already a member of the group \"{1}\"." : "The recipient \"{0}\" isn't a member of the group \"{1}\".", member["Name"], group["Name"]));
            Save();
            return new PSObject[0];
        }

        private static JToken ToToken(object value)
        {
            if (value == null) return JValue.CreateNull();
            if (value is string || !(value is IEnumerable)) return JToken.FromObject(value);
            return new JArray(((IEnumerable)value).Cast<object>().Select(v => v.ToString()));
        }

        /// <summary>Multi-valued properties come back as a PSObject around an ArrayList, as remoting gives them.</summary>
        private static PSObject ToPSObject(JObject item)
        {
            var o = new PSObject(item.ToString());
            foreach (JProperty p in item.Properties())
            {
                object value = p.Value is JArray ? new PSObject(new ArrayList(p.Value.Select(v => (string)v).ToList())) : ((JValue)p.Value).Value;
                if (value is long) value = (int)(long)value;
                o.Members.Add(new PSMemberInfo(p.Name, value));
            }
            return o;
        }
    }
}
