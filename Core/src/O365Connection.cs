/*
 * Runs Office 365 administration through PowerShell runspaces. One runspace connects over
 * WS-Management to the Exchange endpoint in m_server_uri. An optional local runspace imports the
 * MSOnline module. Authenticate must succeed before any Exchange operation. LoadAzureADModule
 * reuses the credential Authenticate stored and must succeed before the password, user-state and
 * tenant-id operations, which run on the MSOnline runspace. Operations report failure through
 * their return value (false, empty string, null or a partial list) and keep the message in a
 * shared last-error field that most of them clear on entry, while a debug log is restarted at the
 * start of each operation and appended to as it runs.
 */
namespace Microsoft.ManagementConsole.OfficeMaster
{
    using System;
    using System.Text;
    using System.Security;
    using System.Management.Automation;
    using System.Management.Automation.Runspaces;
    using System.Management.Automation.Remoting;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Microsoft.ManagementConsole;
    using Microsoft.Win32;

    /// <summary>
    /// Holds the state of one tenant session. GetInterface hands out a lazily created shared
    /// instance, but the constructor is public, so other instances can exist, each with its own
    /// runspaces, error text and debug log.
    /// </summary>
    public class O365Connection
    {
        /// <summary>
        /// Default endpoint the constructor assigns to m_server_uri; SetServerURI replaces it.
        /// </summary>
        const string OFFICE365URI = "https://outlook.office365.com/powershell-liveid/";

        /// <summary>
        /// Message of the latest recorded failure; most operations empty it first, so it describes
        /// only the most recent call.
        /// </summary>
        private string m_lasterror = "";
        /// <summary>
        /// Remote Exchange runspace opened by Authenticate; null before that and after a successful
        /// ExitSession. All Exchange cmdlets in this class run on it.
        /// </summary>
        private Runspace m_instance;
        /// <summary>
        /// Local runspace with the MSOnline module, created by LoadAzureADModule; the password,
        /// user-state and tenant-id operations run on it.
        /// </summary>
        private Runspace m_msolspace;

        private string m_server_uri = "";
        private string m_version = "";
        private string m_orgname = "";
        private string m_username = "";
        /// <summary>
        /// Set only after Authenticate has opened the runspace and read the organization config;
        /// every guarded Exchange operation refuses to run while it is false.
        /// </summary>
        private bool m_authenticated;
        /// <summary>
        /// Starts true and is overwritten with the IsDehydrated value from the organization config
        /// during Authenticate.
        /// </summary>
        private bool m_dehydrated = true;
        /// <summary>
        /// Set only at the end of a LoadAzureADModule that completed without an exception; it
        /// guards the MSOnline operations.
        /// </summary>
        private bool m_msmodule_loaded;

        /// <summary>
        /// Credential built by Authenticate and passed again by LoadAzureADModule to connect the
        /// MSOnline session.
        /// </summary>
        private PSCredential m_credential = null;
        private static O365Connection m_internal_interface = null;
        /// <summary>
        /// Creates the shared instance on the first call and returns that same object on every
        /// later call.
        /// </summary>
        public static O365Connection GetInterface() { if (m_internal_interface == null) m_internal_interface = new O365Connection(); return m_internal_interface; }

        /// <summary>
        /// Entries of the current operation only, because _debugbegin empties the list before it
        /// adds the first message.
        /// </summary>
        private List<_DebugInfo> m_debuginfo = new List<_DebugInfo>();

        public O365Connection()
        {
            m_authenticated = false;
            m_msmodule_loaded = false;
            m_instance = null;
            m_msolspace = null;
            m_username = "";
            // Authenticate reads m_server_uri when it builds the connection, so SetServerURI must
            // be called before Authenticate to target another endpoint.
            m_server_uri = OFFICE365URI;
            m_debuginfo.Clear();
        }

        ~O365Connection()
        {
            // Closes and disposes the runspaces when the object is finalized.
            ExitSession();
            m_instance = null;
            m_msolspace = null;
        }

        public string GetServerURI()
        {
            return m_server_uri;
        }

        public void SetServerURI(string Uri)
        {
            m_server_uri = Uri;

            // Completes a bare host name into an endpoint: a value that lacks the scheme gets it
            // prefixed, and one that lacks the path gets it appended, so server1 becomes the https
            // scheme, then server1, then the path. Contains searches the whole string, so a value
            // that already holds either part anywhere keeps that part unchanged.
            if (!m_server_uri.Contains("https://")) m_server_uri = m_server_uri.Insert(0, "https://");
            if (!m_server_uri.Contains("/powershell-liveid/")) m_server_uri += "/powershell-liveid/";
        }

        public Runspace Runspace
        {
            // Lets callers run their own commands on the Exchange session; it is null until
            // Authenticate has opened it.
            get { return m_instance; }
        }

        public Runspace MSOLRunspace
        {
            // Lets callers run their own commands on the MSOnline session; it is null until
            // LoadAzureADModule has created it.
            get { return m_msolspace; }
        }

        // ------------------------
        //
        //  SESSION CONTROL
        //
        // ------------------------

        /// <summary>
        /// Initializes a session and sets the PowerShell execution policy for the host machine.
        /// </summary>
        /// <returns>True when the execution was succsessful.</returns>
        public Boolean InitSession()
        {
            _debugbegin(_DebugType.Info, "InitSession() - Intialializing session.");

            try
            {
                // GetExecutionPolicy maps a missing value, and any value other than the three
                // known ones, to Unknown.
                ExecPolicyValue currentpolicy = GetExecutionPolicy();

                // Only an unrecognised or absent policy is replaced. An existing Unrestricted,
                // RemoteSigned or AllSigned setting is kept. A stored value of Restricted, for
                // example, reads as Unknown and is overwritten with RemoteSigned.
                if (currentpolicy == ExecPolicyValue.Unknown)
                {
                    SetExecutionPolicy(ExecPolicyValue.RemoteSigned);
                }

                return true;
            }
            catch (Exception e)
            {
                // Registry failures land here, including those from GetExecutionPolicy, which has
                // no handler of its own.
                m_lasterror = e.Message;
                _debug(_DebugType.Error, m_lasterror);
            }

            return false;
        }

        /// <summary>
        /// Finalizes session and cleans up allocated PowerShell interface.
        /// </summary>
        /// <returns>True when close successful.</returns>
        public Boolean ExitSession()
        {
            _debugbegin(_DebugType.Info, "ExitSession() - Closing runspace.");

            // The Exchange runspace is closed and disposed first. When it does not exist, the
            // first call throws and the method returns false with the message recorded.
            try
            {
                // Session
                m_instance.Close();
                m_instance.Dispose();
                m_instance = null;
                // Clearing the flag makes every guarded Exchange operation refuse to run until
                // Authenticate succeeds again.
                m_authenticated = false;
                m_username = "";

                // Online Runspace
                if (m_msolspace != null)
                {
                    m_msolspace.Close();
                    m_msolspace.Dispose();
                    m_msolspace = null;
                }

                return true;
            }
            catch (System.Exception e)
            {
                m_lasterror = e.Message;
                _debug(_DebugType.Error, m_lasterror);
            }
            return false;
        }

        /// <summary>
        /// Updates the execution policy for PowerShell.
        /// </summary>
        /// <param name="val">The policy value to update.</param>
        /// <returns>True on success.</returns>
        public Boolean SetExecutionPolicy(ExecPolicyValue val)
        {
            String sPolicy = "Unrestricted";

            // Only the three concrete policies can be written. Unknown and any other value take
            // the default branch and return false before the registry is touched.
            switch (val)
            {
                case ExecPolicyValue.Unrestricted:
                    sPolicy = "Unrestricted"; break;
                case ExecPolicyValue.RemoteSigned:
                    // The mixed casing still round-trips, because GetExecutionPolicy lowercases
                    // the stored value before it compares.
                    sPolicy = "Remotesigned"; break;
                case ExecPolicyValue.AllSigned:
                    sPolicy = "Allsigned"; break;
                default:
                    m_lasterror = "The specified value cannot be saved.";
                    return false;
            }

            try
            {
                // Writes the machine-wide policy value of the default PowerShell shell under
                // HKEY_LOCAL_MACHINE, which needs administrative rights; a refused write ends in
                // the catch and returns false.
                Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\PowerShell\\1\\ShellIds\\Microsoft.PowerShell", "ExecutionPolicy", sPolicy);
                return true;
            }
            catch (System.Exception e)
            {
                m_lasterror = e.Message;
            }
            return false;
        }

        /// <summary>
        /// Gets the current execution policy.
        /// </summary>
        /// <returns>The policy.</returns>
        public ExecPolicyValue GetExecutionPolicy()
        {
            ExecPolicyValue ret = ExecPolicyValue.Unknown;
            // The default argument covers a key without this value, which then reads as an empty
            // string and maps to Unknown.
            String sPolicy = (String)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\PowerShell\\1\\ShellIds\\Microsoft.PowerShell", "ExecutionPolicy", "");

            // The comparison ignores case via ToLower, so RemoteSigned, remotesigned and
            // Remotesigned all match the same branch.
            switch (sPolicy.ToLower())
            {
                case "unrestricted":
                    return ExecPolicyValue.Unrestricted;
                case "remotesigned":
                    return ExecPolicyValue.RemoteSigned;
                case "allsigned":
                    return ExecPolicyValue.AllSigned;
            }
            return ret;
        }

        public String GetAuthenticatedUseraddress()
        {
            // Set to the given address only when Authenticate succeeds, and cleared to empty by
            // ExitSession.
            return m_username;
        }

        /// <summary>
        /// Authenticates the Powershell interface using a given username and password.
        /// Username must be in email format. 
        /// </summary>
        /// <param name="Useraddress">The useraddress e.g user@example.com</param>
        /// <param name="password">The password.</param>
        /// <param name="ProxyAccess">Index of the proxy setting: none, IE, WinHTTP, auto-detect, no proxy server.</param>
        /// <returns>True on success.</returns>
        public Boolean Authenticate(String Useraddress, String Password, int ProxyAccess = 0)
        {
            // Clears the previous error so that GetLastErrorText describes only this attempt.
            ResetLastError();
            _debugbegin(_DebugType.Info, "Authenticate '{0}'.", Useraddress);

            try
            {
                // Assemble credentials
                SecureString sec = new SecureString();
                // The password is copied character by character into a SecureString, because
                // PSCredential takes the password in that form.
                foreach (char c in Password) sec.AppendChar(c);
                // Kept in the field even if the connection below fails; LoadAzureADModule passes
                // it to the MSOnline connect.
                m_credential = new PSCredential(Useraddress, sec);

                // Create prefetch connection
                WSManConnectionInfo connInfo = new WSManConnectionInfo(new Uri(m_server_uri), "http://schemas.microsoft.com/powershell/Microsoft.Exchange", m_credential);
                // Uses Basic authentication with the credential above against the Exchange shell
                // configuration of the endpoint in m_server_uri.
                connInfo.AuthenticationMechanism = AuthenticationMechanism.Basic;
                connInfo.MaximumConnectionRedirectionCount = 4;
                // ProxyAccess indexes this array: 0 None, 1 IEConfig, 2 WinHttpConfig, 3
                // AutoDetect, 4 NoProxyServer. Any other value throws IndexOutOfRangeException,
                // which the catch turns into a false return with the message recorded.
                connInfo.ProxyAccessType = new[] { ProxyAccessType.None, ProxyAccessType.IEConfig, ProxyAccessType.WinHttpConfig, ProxyAccessType.AutoDetect, ProxyAccessType.NoProxyServer }[ProxyAccess];

                // Create instance and open connection
                m_instance = RunspaceFactory.CreateRunspace(connInfo);
                // Opening performs the remote sign-in, so wrong credentials or an unreachable
                // endpoint throw here, before the authenticated flag is set.
                m_instance.Open();

                _debug(_DebugType.Info, "Get authentication information.");

                // Get-OrganizationConfig both proves that cmdlets run on the session and supplies
                // the organization name, version and dehydration flag.
                Command command = new Command("Get-OrganizationConfig");
                Pipeline pipeline = m_instance.CreatePipeline();
                pipeline.Commands.Add(command);
                Collection<PSObject> results = pipeline.Invoke();

                // These defaults are stored when the command yields no non-null object: empty name
                // and version, dehydrated true.
                String orgname = "";
                String version = "";
                bool dehydrated = true;

                foreach (PSObject result in results)
                {
                    // Only the first non-null object is read; the break skips any later ones.
                    if (result != null)
                    {
                        orgname = result.Members["Name"].Value.ToString();
                        version = result.Members["AdminDisplayVersion"].Value.ToString();
                        // An unboxing cast, so a missing member or a value that is not a Boolean
                        // throws and fails the whole authentication.
                        dehydrated = (Boolean)result.Members["IsDehydrated"].Value;
                        break;
                    }
                }

                m_version = version;
                m_orgname = orgname;
                m_dehydrated = dehydrated;

                _debug(_DebugType.Info, "Authenticated to {0} / Version {1}.", orgname, version);

                pipeline.Stop();
                pipeline.Dispose();

                // The authenticated state is committed only after every step above has succeeded,
                // so a failure anywhere earlier never sets the flag.
                m_authenticated = true;
                m_username = Useraddress;
                return true;
            }
            catch (System.Exception e)
            {
                m_lasterror = e.Message;
                _debug(_DebugType.Error, m_lasterror);
            }

            return false;
        }

        /// <summary>
        /// Opens the second, local runspace with MSOnline imported and connects it with the
        /// credential from Authenticate. The password, user-state and tenant-id operations depend
        /// on this succeeding.
        /// </summary>
        public Boolean LoadAzureADModule()
        {
            ResetLastError();

            _debugbegin(_DebugType.Info, "Loading inline module.");

            try
            {
                // Requires an authenticated session, because the connect below reuses
                // m_credential.
                if (!m_authenticated)
                {
                    m_lasterror = "The interface is not authenticated.";
                    _debug(_DebugType.Error, m_lasterror);
                    return false;
                }

                // Load the AzureAD module offline (requires O365 module to be installed)
                InitialSessionState iss = InitialSessionState.CreateDefault();
                // The module is imported by name, so it must be installed on this machine. Without
                // it, the connect command is not found, Invoke throws and the catch returns false.
                iss.ImportPSModule(new String[] { "MSOnline" });

                // Create PowerShell Runspace
                m_msolspace = RunspaceFactory.CreateRunspace(iss);

                // Establish a session
                m_msolspace.Open();

                // Connect to the AzureAD service.
                Command command = new Command("Connect-Msolservice");
                // Passes the stored PSCredential instead of prompting, so the same account signs
                // in to both services.
                command.Parameters.Add("Credential", m_credential);

                Pipeline pipeline = m_msolspace.CreatePipeline();
                pipeline.Commands.Add(command);
                pipeline.Invoke();
                // Clears this pipeline's command list; the check below uses a new pipeline.
                pipeline.Commands.Clear();

                // Extra: Check connection

                Command echk = new Command("Get-MsolDomain");

                // Get-MsolDomain works as a probe of the new session. An exception from it fails
                // the load, and the names it returns go to the debug log.
                Pipeline pchk = m_msolspace.CreatePipeline();
                pchk.Commands.Add(echk);

                Collection<PSObject> rchk = pchk.Invoke();

                _debug(_DebugType.Info, "-Domain Info Begin------");
                foreach (PSObject result in rchk)
                {
                    if (result != null)
                    {
                        // A domain object without a Name member throws here, which fails the whole
                        // load even though the connect succeeded.
                        _debug(_DebugType.Info, "Domain: {0}", result.Members["Name"].Value.ToString());
                    }
                }
                _debug(_DebugType.Info, "-Domain Info End--------");

                // True therefore means that the connect and the probe both ran without an
                // exception.
                m_msmodule_loaded = true;
                return true;
            }
            catch (System.Exception e)
            {
                m_lasterror = e.Message;
                _debug(_DebugType.Error, m_lasterror);
            }
            return false;
        }

        public Boolean ResetPassword(String Address, String newPassword, Boolean ChangePasswordAtNextLogon)
        {
            ResetLastError();
            _debugbegin(_DebugType.Info, "Reset Password of " + Address + ".");

            try
            {
                // Both guards return false with their own message before any cmdlet runs. The
                // module check matters most, because the command runs on m_msolspace.
                if (!m_authenticated)
                {
                    m_lasterror = "The interface is not authenticated.";
                    _debug(_DebugType.Error, m_lasterror);
                    return false;
                }

                if (!m_msmodule_loaded)
                {
                    m_lasterror = "The online module is not loaded.";
                    _debug(_DebugType.Error, m_lasterror);
                    return false;
                }

                Command cpwd = new Command("Set-MsolUserPassword");
                cpwd.Parameters.Add("UserPrincipalName", Address);
                cpwd.Parameters.Add("NewPassword", newPassword);
                // The Boolean is always passed as a value, so false explicitly switches the forced
                // change off instead of leaving the parameter out.
                cpwd.Parameters.Add("ForceChangePassword", ChangePasswordAtNextLogon);

                Pipeline pipe = m_msolspace.CreatePipeline();
                pipe.Commands.Add(cpwd);
                pipe.Invoke();

                // Non-terminating errors do not make Invoke throw, so the error stream is drained
                // here, one record per line, and raised as one exception whose message becomes the
                // last error.
                if (pipe.Error.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    while (!pipe.Error.EndOfPipeline)
                    {
                        sb.AppendLine(pipe.Error.Read().ToString());
                    }

                    throw new Exception(sb.ToString());
                }

                pipe.Stop();
                pipe.Dispose();
                return true;
            }
            catch (Exception e)
            {
                m_lasterror = e.Message;
                _debug(_DebugType.Error, m_lasterror);
            }
            return false;
        }

        /// <summary>
        /// Same guards and error-stream handling as ResetPassword, but it changes the
        /// password-expiry flag through Set-MsolUser.
        /// </summary>
        public Boolean ResetPasswordRotation(String Address, Boolean PasswordNeverExpires)
        {
            ResetLastError();
            _debugbegin(_DebugType.Info, "Set Password Rotation of " + Address + ".");

            try
            {
                if (!m_authenticated)
                {
                    m_lasterror = "The interface is not authenticated.";
                    _debug(_DebugType.Error, m_lasterror);
                    return false;
                }

                if (!m_msmodule_loaded)
                {
                    m_lasterror = "The online module is not loaded.";
                    _debug(_DebugType.Error, m_lasterror);
                    return false;
                }

                Command cpwd = new Command("Set-MsolUser");
                cpwd.Parameters.Add("UserPrincipalName", Address);
                // Passed as an explicit Boolean, so this call can both set and clear the flag.
                cpwd.Parameters.Add("PasswordNeverExpires", PasswordNeverExpires);

                Pipeline pipe = m_msolspace.CreatePipeline();
                pipe.Commands.Add(cpwd);
                pipe.Invoke();

                if (pipe.Error.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    while (!pipe.Error.EndOfPipeline)
                    {
                        sb.AppendLine(pipe.Error.Read().ToString());
                    }

                    throw new Exception(sb.ToString());
                }

                pipe.Stop();
                pipe.Dispose();
                return true;
            }
            catch (Exception e)
            {
                m_lasterror = e.Message;
                _debug(_DebugType.Error, m_lasterror);
            }
            return false;
        }

        /// <summary>
        /// Same guards and error-stream handling as ResetPassword, applied to Set-MsolUser for one
        /// user principal name.
        /// </summary>
        public Boolean EnableUser(String Address)
        {
            ResetLastError();
            _debugbegin(_DebugType.Info, "Enable User " + Address + ".");

            try
            {
                if (!m_authenticated)
                {
                    m_lasterror = "The interface is not authenticated.";
                    _debug(_DebugType.Error, m_lasterror);
                    return false;
                }

                if (!m_msmodule_loaded)
                {
                    m_lasterror = "The online module is not loaded.";
                    _debug(_DebugType.Error, m_lasterror);
                    return false;
                }

                // BlockCredential false allows the user's sign-in again.
                Command cenable = new Command("Set-MsolUser");
                cenable.Parameters.Add("UserPrincipalName", Address);
                cenable.Parameters.Add("BlockCredential", false);

                Pipeline pipe = m_msolspace.CreatePipeline();
                pipe.Commands.Add(cenable);
                pipe.Invoke();

                if (pipe.Error.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    while (!pipe.Error.EndOfPipeline)
                    {
                        sb.AppendLine(pipe.Error.Read().ToString());
                    }

                    throw new Exception(sb.ToString());
                }

                pipe.Stop();
                pipe.Dispose();
                return true;
            }
            catch (Exception e)
            {
                m_lasterror = e.Message;
                _debug(_DebugType.Error, m_lasterror);
            }
            return false;
        }


        /// <summary>
        /// Returns True if Exchange Cmdlets are authenticated.
        /// </summary>
        /// <returns>True if Exchange authentication is established.</returns>
        public Boolean IsAuthenticated()
        {
            return m_authenticated;
        }

        /// <summary>
        /// Returns True if the target O365 installation is dehydrated.
        /// You need to call Authenticate first.
        /// </summary>
        /// <returns>True if dehydrated (and authenticated).</returns>
        public Boolean IsDehydrated()
        {
            ResetLastError();
            
            // A false return is ambiguous: it means either not dehydrated or not authenticated,
            // and only GetLastErrorText tells the two apart.
            if (!m_authenticated)
            {
                m_lasterror = "The interface is not authenticated.";
                _debug(_DebugType.Error, m_lasterror);
                return false;
            }

            // Returns the value cached by Authenticate; the service is not queried again.
            return m_dehydrated;
        }

        /// <summary>
        /// Gets the version of the O365 installation.
        /// You need to call Authenticate first.
        /// </summary>
        /// <returns>The version information, or empty string (check GetLastError()).</returns>
        public String GetVersion()
        {
            ResetLastError();

            if (!m_authenticated)
            {
                m_lasterror = "The interface is not authenticated.";
                _debug(_DebugType.Error, m_lasterror);
                return "";
            }

            // Cached by Authenticate, and empty if the organization config returned no object, so
            // an empty result with empty error text is a real empty value.
            return m_version;
        }

        /// <summary>
        /// Gets the organization name of the O365 installation.
        /// You need to call Authenticate first.
        /// </summary>
        /// <returns>The organization name, or empty string (check GetLastError()).</returns>
        public String GetOrganizationName()
        {
            ResetLastError();

            if (!m_authenticated)
            {
                m_lasterror = "The interface is not authenticated.";
                _debug(_DebugType.Error, m_lasterror);
                return "";
            }

            // Cached by Authenticate; an empty result is a failure only when GetLastErrorText
            // holds a message.
            return m_orgname;
        }

        
        /// <summary>
        /// Tries to find an objects which matches the search address and address type.
        /// </summary>
        /// <param name="AddressType">Exchange Address Type (default is smtp).</param>
        /// <param name="Address">Desired email address.</param>
        /// <returns>List of mailboxes with matching address.</returns>
        public List<UserQuickInfo> FindMailbox ( String AddressType, String Address )
        {
            // Created before the guard, yet the unauthenticated path returns null instead of this
            // list, so callers must handle both null and an empty list.
            List<UserQuickInfo> ret = new List<UserQuickInfo>();

            ResetLastError();
            _debugbegin(_DebugType.Info, "Find Mailbox '{0}:{1}'.", AddressType, Address);

            try
            {
                if (!m_authenticated)
                {
                    m_lasterror = "The interface is not authenticated.";
                    _debug(_DebugType.Error, m_lasterror);
                    return null;
                }

                Command command = new Command("Get-Mailbox");
                // Builds an OPATH filter: the address type is lowercased and single quotes in both
                // parts are doubled. For type SMTP and the text O'Neil, the filter reads
                // EmailAddresses -eq 'smtp:O''Neil'.
                command.Parameters.Add("Filter", String.Format("EmailAddresses -eq '{0}:{1}'", _EscapeFilterValue(AddressType.ToLower()), _EscapeFilterValue(Address)));

                Pipeline pipeline = m_instance.CreatePipeline();
                pipeline.Commands.Add(command);

                Collection<PSObject> results = pipeline.Invoke();

                // Each non-null object becomes one UserQuickInfo. A missing member throws, which
                // ends the loop but keeps the items already added.
                foreach (PSObject result in results)
                {
                    if (result != null)
                    {
                        UserQuickInfo quick = new UserQuickInfo();
                        quick.DisplayName = result.Members["DisplayName"].Value.ToString();
                        quick.MailAddress = result.Members["WindowsEmailAddress"].Value.ToString();
                        quick.Name = result.Members["Name"].Value.ToString();

                        _debug(_DebugType.Info, "------------------------");
                        _debug(_DebugType.Info, "Found: {0}", quick.MailAddress);
                        _debug(_DebugType.Info, "------------------------");

                        ret.Add(quick);
                    }
                }

                pipeline.Stop();
                pipeline.Dispose();
            }
            catch (System.Exception e)
            {
                m_lasterror = e.Message;
                _debug(_DebugType.Error, m_lasterror);
            }

            // Sorting runs even after an exception, so a partial result comes back ordered, with
            // the message in the last error.
            ret.Sort(new UserQuickInfoComparer());

            return ret;
        }

        /// <summary>
        /// Tries to find an objects which matches the search name.
        /// </summary>
        /// <param name="SearchDisplayName">Part of the desired display name.</param>
        /// <returns>List of users with matching display name.</returns>
        public List<UserQuickInfo> FindMailbox(String SearchDisplayName)
        {
            List<UserQuickInfo> ret = new List<UserQuickInfo>();

            ResetLastError();
            _debugbegin(_DebugType.Info, "Find Mailbox '{0}'.", SearchDisplayName);

            try
            {
                if (!m_authenticated)
                {
                    m_lasterror = "The interface is not authenticated.";
                    _debug(_DebugType.Error, m_lasterror);
                    return null;
                }

                // This overload queries Get-User rather than Get-Mailbox.
                Command command = new Command("Get-User");
                // Wraps the search text in wildcards for a substring match, so smi gives
                // DisplayName -like '*smi*'. Single quotes in the text are doubled first.
                command.Parameters.Add("Filter", String.Format("DisplayName -like '*{0}*'", _EscapeFilterValue(SearchDisplayName)));

                Pipeline pipeline = m_instance.CreatePipeline();
                pipeline.Commands.Add(command);

                Collection<PSObject> results = pipeline.Invoke();

                foreach (PSObject result in results)
                {
                    if (result != null)
                    {
                        UserQuickInfo quick = new UserQuickInfo();
                        quick.DisplayName = result.Members["Name"].Value.ToString();
                        quick.MailAddress = result.Members["WindowsEmailAddress"].Value.ToString();
                        quick.Name = result.Members["Name"].Value.ToString();

                        _debug(_DebugType.Info, "------------------------");
                        _debug(_DebugType.Info, "Found: {0}", quick.MailAddress);
                        _debug(_DebugType.Info, "------------------------");

                        ret.Add(quick);
                    }
                }

                pipeline.Stop();
                pipeline.Dispose();
            }
            catch (System.Exception e)
            {
                m_lasterror = e.Message;
                _debug(_DebugType.Error, m_lasterror);
            }

            // As in the other overload, partial results from a failed query are still sorted and
            // returned.
            ret.Sort(new UserQuickInfoComparer());

            return ret;
        }

        // ------------------------
        //
        //  CORE PROPERY TRANSFER FUNCTION
        //
        //  Uses powershell to get and set O365 properties and values. These functions assembles some of the 
        //  PowerShell expression patterns needed to transfer the data.
        //
        // ------------------------

        /// <summary>
        /// Get info of an O365 mailbox.
        /// </summary>
        /// <param name="Address">Primary email address.</param>
        /// <returns>The O365 object.</returns>
        public PSObject GetObjectInfo(String Address)
        {
            // Tries the lookups in a fixed order (mailbox, distribution group, mail public folder,
            // contact) and stops at the first that yields an object. Each attempt clears the last
            // error and restarts the debug log, so after a complete miss both describe only the
            // contact lookup.
            PSObject psret = GetMailboxInfo(Address);

            if (psret == null)
                psret = GetGroupInfo(Address);

            if (psret == null)
                psret = GetPublicFolderInfo(Address);

            if (psret == null)
                psret = GetContactInfo(Address);

            return psret;
        }


        /// <summary>
        /// Gets the mailbox information.
        /// </summary>
        /// <param name="Address">The email address.</param>
        /// <returns>O365 object.</returns>
        public PSObject GetMailboxInfo(String Address)
        {
            // Each Get...Info wrapper differs only in the cmdlet name it passes to _GetObjectInfo.
            return _GetObjectInfo(Address, "Get-Mailbox");
        }

        /// <summary>
        /// Gets the ADS Group information.
        /// </summary>
        /// <param name="Address">The ADS group email address.</param>
        /// <returns>O365 object.</returns>
        public PSObject GetADSGroupInfo(String Address)
        {
            return _GetObjectInfo(Address, "Get-Group");
        }

        /// <summary>
        /// Gets the distribution group information.
        /// </summary>
        /// <param name="Address">The distribution group email address.</param>
        /// <returns>O365 object.</returns>
        public PSObject GetGroupInfo(String Address)
        {
            return _GetObjectInfo(Address, "Get-DistributionGroup");
        }

        /// <summary>
        /// Gets the mail public folder information.
        /// </summary>
        /// <param name="Address">The public folder address.</param>
        /// <returns>O365 object.</returns>
        public PSObject GetPublicFolderInfo(String Address)
        {
            return _GetObjectInfo(Address, "Get-MailPublicFolder");
        }

        /// <summary>
        /// Gets the contact information.
        /// </summary>
        /// <param name="Address">The contact email address.</param>
        /// <returns>O365 object.</returns>
        public PSObject GetContactInfo(String Address)
        {
            return _GetObjectInfo(Address, "Get-Contact");
        }

        /// <summary>
        /// Gets the mail contact information.
        /// </summary>
        /// <param name="Address">The mail contact email address.</param>
        /// <returns>O365 object.</returns>
        public PSObject GetMailContactInfo(String Address)
        {
            return _GetObjectInfo(Address, "Get-MailContact");
        }

        /// <summary>
        /// Gets the user information.
        /// </summary>
        /// <param name="Address">Email address of user.</param>
        /// <returns>O365 object.</returns>
        public PSObject GetUserInfo(String Address)
        {
            return _GetObjectInfo(Address, "Get-User");
        }

        /// <summary>
        /// Gets the mailbox information.  
        /// Supported Commands:
        /// - Get-Mailbox
        /// - Get-Group
        /// - Get-DistributionGroup
        /// - Get-MailPublicFolder
        /// - Get-Contact
        /// - Get-MailContact
        /// - Get-User.
        /// </summary>
        /// <param name="Address">The email address.</param>
        /// <returns>O365 object.</returns>
        private PSObject _GetObjectInfo(String Address, String Command)
        {
            // Stays null when the command yields no non-null object, or when it throws.
            PSObject ret = null;
            ResetLastError();
            _debugbegin(_DebugType.Info, "Get object info of " + Address + ".");

            try
            {
                if (!m_authenticated)
                {
                    m_lasterror = "The interface is not authenticated.";
                    _debug(_DebugType.Error, m_lasterror);
                    return null;
                }

                System.Management.Automation.Runspaces.Command command = new System.Management.Automation.Runspaces.Command(Command);
                // The address is not escaped here, because it travels as a parameter value and not
                // inside a filter string.
                command.Parameters.Add("Identity", Address);

                Pipeline pipeline = m_instance.CreatePipeline();
                pipeline.Commands.Add(command);
                Collection<PSObject> results = pipeline.Invoke();

                // Returns the first non-null object; the break ignores any further matches.
                foreach (PSObject result in results)
                {
                    if (result != null)
                    {
                        ret = result;
                        break;
                    }
                }

                pipeline.Stop();
                pipeline.Dispose();
            }
            catch (System.Exception e)
            {
                m_lasterror = e.Message;
                _debug(_DebugType.Error, m_lasterror);
            }

            return ret;
        }
        
        /// <summary>
        /// Runs Enable-OrganizationCustomization on the Exchange runspace. Only an exception from
        /// Invoke counts as failure, because this method does not read the error stream.
        /// </summary>
        public Boolean EnableOrganizationCustomization()
        {
            ResetLastError();
            _debugbegin(_DebugType.Info, "EnableOrganizationCustomization");

            try
            {
                if (!m_authenticated)
                {
                    m_lasterror = "The interface is not authenticated.";
                    _debug(_DebugType.Error, m_lasterror);
                    return false;
                }

                // You'll receive the error message "No organization-wide customizations have been made" if you try to enable the App Launcher before the organization has been configured for customization. To fix this> run the Enable-OrganizationCustomization command before you enable the App Launcher.

                Command cpwd = new Command("Enable-OrganizationCustomization");

                Pipeline pipe = m_instance.CreatePipeline();
                pipe.Commands.Add(cpwd);
                pipe.Invoke();

                pipe.Stop();
                pipe.Dispose();
                return true;
            }
            catch (Exception e)
            {
                m_lasterror = e.Message;
                _debug(_DebugType.Error, m_lasterror);
            }
            return false;
        }

        /// <summary>
        /// Gets the default accepted domain of the O365 installation.
        /// </summary>
        /// <returns>The domain name, or empty string (check GetLastErrorText()).</returns>
        public String GetPrimaryDomain()
        {
            ResetLastError();
            _debugbegin(_DebugType.Info, "GetPrimaryDomain");

            try
            {
                if (!m_authenticated)
                {
                    m_lasterror = "The interface is not authenticated.";
                    _debug(_DebugType.Error, m_lasterror);
                    return "";
                }

                // _Invoke throws on any error record, so a failed query ends in the catch with an
                // empty return.
                foreach (PSObject result in _Invoke(m_instance, new Command("Get-AcceptedDomain")))
                {
                    // Returns the name of the first accepted domain whose Default flag is true. If
                    // none is marked default, the loop ends and an empty string comes back with no
                    // error text.
                    if (result != null && (Boolean)result.Members["Default"].Value)
                        return result.Members["DomainName"].Value.ToString();
                }
            }
            catch (Exception e)
            {
                m_lasterror = e.Message;
                _debug(_DebugType.Error, m_lasterror);
            }
            return "";
        }

        /// <summary>
        /// Both membership wrappers share _ChangeGroupMember and differ only in the cmdlet name.
        /// </summary>
        public Boolean AddMemberToGroup(String GroupAddress, String MemberAddress)
        {
            return _ChangeGroupMember("Add-DistributionGroupMember", GroupAddress, MemberAddress);
        }

        public Boolean RemoveMemberFromGroup(String GroupAddress, String MemberAddress)
        {
            return _ChangeGroupMember("Remove-DistributionGroupMember", GroupAddress, MemberAddress);
        }

        private Boolean _ChangeGroupMember(String CommandName, String GroupAddress, String MemberAddress)
        {
            ResetLastError();
            _debugbegin(_DebugType.Info, "{0} {1} / {2}.", CommandName, GroupAddress, MemberAddress);

            try
            {
                if (!m_authenticated)
                {
                    m_lasterror = "The interface is not authenticated.";
                    _debug(_DebugType.Error, m_lasterror);
                    return false;
                }

                // CommandName selects the cmdlet, and the same Identity and Member parameters
                // serve both the add and the remove cmdlet.
                Command command = new Command(CommandName);
                command.Parameters.Add("Identity", GroupAddress);
                command.Parameters.Add("Member", MemberAddress);
                // Removal asks for confirmation unless it is switched off.
                if (CommandName.StartsWith("Remove")) command.Parameters.Add("Confirm", false);
                // The output is ignored. _Invoke turns any error record into an exception, so
                // reaching the return means no error was reported.
                _Invoke(m_instance, command);
                return true;
            }
            catch (Exception e)
            {
                m_lasterror = e.Message;
                _debug(_DebugType.Error, m_lasterror);
            }
            return false;
        }

        /// <summary>
        /// Gets the tenant id (the company object id) through the MSOnline runspace, so
        /// LoadAzureADModule must have succeeded first.
        /// </summary>
        /// <returns>The tenant id, or empty string (check GetLastErrorText()).</returns>
        public String RetrieveTennantId()
        {
            ResetLastError();
            _debugbegin(_DebugType.Info, "RetrieveTennantId");

            try
            {
                // Only the module flag is checked, because the command runs on m_msolspace, and
                // that flag is set only by a LoadAzureADModule call that passed the authentication
                // check.
                if (!m_msmodule_loaded)
                {
                    m_lasterror = "The online module is not loaded.";
                    _debug(_DebugType.Error, m_lasterror);
                    return "";
                }

                // Returns the ObjectId of the first non-null company object; an empty result gives
                // an empty string with no error text.
                foreach (PSObject result in _Invoke(m_msolspace, new Command("Get-MsolCompanyInformation")))
                {
                    if (result != null)
                        return result.Members["ObjectId"].Value.ToString();
                }
            }
            catch (Exception e)
            {
                m_lasterror = e.Message;
                _debug(_DebugType.Error, m_lasterror);
            }
            return "";
        }

        /// <summary>
        /// Runs one command; errors written to the error stream are thrown as one exception.
        /// </summary>
        private Collection<PSObject> _Invoke(Runspace Space, Command Cmd)
        {
            // Creates a fresh pipeline on whichever runspace is given, so the same helper serves
            // the Exchange and the MSOnline sessions, runs one command and returns its output.
            Pipeline pipe = Space.CreatePipeline();
            pipe.Commands.Add(Cmd);
            Collection<PSObject> results = pipe.Invoke();

            // Errors that do not stop Invoke are collected from the error stream, one record per
            // line, and raised as a single exception so that callers handle them in their own
            // catch.
            if (pipe.Error.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                while (!pipe.Error.EndOfPipeline)
                {
                    sb.AppendLine(pipe.Error.Read().ToString());
                }

                throw new Exception(sb.ToString());
            }

            pipe.Stop();
            pipe.Dispose();
            return results;
        }

        /// <summary>
        /// Turns a multivalued member into a string array, and falls back to a one-element array
        /// holding AltValue.
        /// </summary>
        public String[] GetMultivalueAttribute(Object obj, String AltValue)
        {
            String[] ret = null;
            try
            {
                // Compares the runtime type name, so only a PSObject wrapper is accepted; its base
                // object must be an ArrayList or the cast throws.
                if (obj.GetType().Name == "PSObject")
                {
                    PSObject psvalues = (PSObject)obj;

                    ArrayList values = (ArrayList)psvalues.BaseObject;

                    if (values.Count > 0)
                    {
                        ret = new string[values.Count];
                        int idx = 0;
                        // Copies each element's ToString in order, so the array length equals the
                        // list count.
                        foreach (Object sobj in values)
                        {
                            ret[idx] = sobj.ToString();
                            idx++;
                        }
                    }
                    else
                        throw new Exception("The array is empty.");
                }
                else
                    throw new Exception("The array is empty.");
            }
            catch
            {
                // Every failure path ends here: an empty list, input that is not a PSObject, a
                // failed cast, or a null obj or element. So the method never returns null and
                // always returns at least one element.
                ret = new string[1];
                ret[0] = AltValue;
            }

            return ret;
        }

        /// <summary>
        /// Gets a list of O365 user mailboxes.
        /// </summary>
        /// <param name="list">The list with optionally existing items.</param>
        /// <param name="MaxItems">Amount of maximum items to return.</param>
        /// <returns>Collection of objects.</returns>
        public List<O365Item> GetUserMailboxes(List<O365Item> list, int MaxItems)
        {
            // A null list is replaced with a new one; otherwise the results are appended to the
            // caller's list, which is also the object returned.
            if (list == null) list = new List<O365Item>();


            ResetLastError();
            _debugbegin(_DebugType.Info, "Find User Mailboxes.");

            try
            {
                if (!m_authenticated)
                {
                    m_lasterror = "The interface is not authenticated.";
                    _debug(_DebugType.Error, m_lasterror);
                    // This path returns null instead of the caller's list, so a caller that passed
                    // its own list must still check the return value.
                    return null;
                }

                Command command = new Command("Get-Mailbox");
                // MaxItems is passed as ResultSize and caps how many mailboxes the service
                // returns.
                command.Parameters.Add("ResultSize", MaxItems);

                Pipeline pipeline = m_instance.CreatePipeline();
                pipeline.Commands.Add(command);
                Collection<PSObject> results = pipeline.Invoke();

                foreach (PSObject result in results)
                {
                    if (result != null)
                    {
                        O365Item item = new O365Item();
                        item.Address = result.Members["WindowsEmailAddress"].Value.ToString();
                        item.Displayname = result.Members["DisplayName"].Value.ToString();
                        item.Alias = result.Members["Alias"].Value.ToString();
                        // Falls back to a single entry holding the Windows email address when the
                        // member is not a non-empty list.
                        item.EmailAddresses = GetMultivalueAttribute(result.Members["EmailAddresses"].Value, result.Members["WindowsEmailAddress"].Value.ToString());
                        String[] cls = GetMultivalueAttribute(result.Members["ObjectClass"].Value, "unknown");
                        // Keeps the last element of the class array; with the fallback array that
                        // element is unknown.
                        item.ObjectClass = cls[cls.Length - 1];
                        item.DN = result.Members["DistinguishedName"].Value.ToString();
                        // No canonical name is read from this cmdlet's output, so the field is set
                        // to empty.
                        item.CanonicalName = "";
                        item.HomeServer = result.Members["ServerName"].Value.ToString();
                        item.UserPrincipalName = result.Members["UserPrincipalName"].Value.ToString();

                        _debug(_DebugType.Info, "List User: {0}", item.Address);

                        list.Add(item);
                    }
                }

                pipeline.Stop();
                pipeline.Dispose();
            }
            catch (System.Exception e)
            {
                m_lasterror = e.Message;
                _debug(_DebugType.Error, m_lasterror);
            }

            // Sorts the whole list, including items the caller passed in, so the merged result is
            // ordered; this also runs after an exception.
            list.Sort(new O365ObjectComparer());

            return list;
        }

        /// <summary>
        /// Gets a list of O365 public folders.
        /// </summary>
        /// <param name="list">The list with optionally existing items.</param>
        /// <returns>Collection of objects.</returns>
        public List<O365Item> GetPublicFolder(List<O365Item> list)
        {
            if (list == null) list = new List<O365Item>();

            ResetLastError();
            _debugbegin(_DebugType.Info, "Find Public Folders.");

            try
            {
                if (!m_authenticated)
                {
                    m_lasterror = "The interface is not authenticated.";
                    _debug(_DebugType.Error, m_lasterror);
                    return null;
                }

                // No ResultSize is passed, so the cmdlet's own default result size applies.
                Command command = new Command("Get-MailPublicFolder");

                Pipeline pipeline = m_instance.CreatePipeline();
                pipeline.Commands.Add(command);
                Collection<PSObject> results = pipeline.Invoke();

                foreach (PSObject result in results)
                {
                    if (result != null)
                    {
                        O365Item item = new O365Item();
                        // Public folders take their address, and the address fallback, from
                        // PrimarySmtpAddress, and HomeServer from OriginatingServer.
                        item.Address = result.Members["PrimarySmtpAddress"].Value.ToString();
                        item.Displayname = result.Members["DisplayName"].Value.ToString();
                        item.Alias = result.Members["Alias"].Value.ToString();
                        item.EmailAddresses = GetMultivalueAttribute(result.Members["EmailAddresses"].Value, result.Members["PrimarySmtpAddress"].Value.ToString());
                        String[] cls = GetMultivalueAttribute(result.Members["ObjectClass"].Value, "unknown");
                        item.ObjectClass = cls[cls.Length - 1];
                        item.DN = result.Members["DistinguishedName"].Value.ToString();
                        item.CanonicalName = "";
                        item.HomeServer = result.Members["OriginatingServer"].Value.ToString();

                        _debug(_DebugType.Info, "List PFolder: {0}", item.Address);

                        list.Add(item);
                    }
                }

                pipeline.Stop();
                pipeline.Dispose();
            }
            catch (System.Exception e)
            {
                m_lasterror = e.Message;
                _debug(_DebugType.Error, m_lasterror);
            }

            list.Sort(new O365ObjectComparer());

            return list;
        }

        /// <summary>
        /// Gets a list of O365 contacts.
        /// </summary>
        /// <param name="list">The list with optionally existing items.</param>
        /// <returns>Collection of objects.</returns>
        public List<O365Item> GetContacts(List<O365Item> list, int MaxItems)
        {
            if (list == null) list = new List<O365Item>();

            ResetLastError();
            _debugbegin(_DebugType.Info, "Find Contacts.");

            try
            {
                if (!m_authenticated)
                {
                    m_lasterror = "The interface is not authenticated.";
                    _debug(_DebugType.Error, m_lasterror);
                    return null;
                }

                // Lists mail contacts, capped at MaxItems in the same way as GetUserMailboxes.
                Command command = new Command("Get-MailContact");
                command.Parameters.Add("ResultSize", MaxItems);

                Pipeline pipeline = m_instance.CreatePipeline();
                pipeline.Commands.Add(command);
                Collection<PSObject> results = pipeline.Invoke();

                foreach (PSObject result in results)
                {
                    if (result != null)
                    {
                        O365Item item = new O365Item();
                        item.Address = result.Members["WindowsEmailAddress"].Value.ToString();
                        item.Displayname = result.Members["DisplayName"].Value.ToString();
                        item.Alias = result.Members["Alias"].Value.ToString();
                        item.EmailAddresses = GetMultivalueAttribute(result.Members["EmailAddresses"].Value, result.Members["WindowsEmailAddress"].Value.ToString());
                        String[] cls = GetMultivalueAttribute(result.Members["ObjectClass"].Value, "unknown");
                        item.ObjectClass = cls[cls.Length - 1];
                        item.DN = result.Members["DistinguishedName"].Value.ToString();
                        item.CanonicalName = "";
                        item.HomeServer = result.Members["OriginatingServer"].Value.ToString();

                        _debug(_DebugType.Info, "List Contact: {0}", item.Address);

                        list.Add(item);
                    }
                }

                pipeline.Stop();
                pipeline.Dispose();
            }
            catch (System.Exception e)
            {
                m_lasterror = e.Message;
                _debug(_DebugType.Error, m_lasterror);
            }

            list.Sort(new O365ObjectComparer());

            return list;
        }

        /// <summary>
        /// Gets a list of O365 groups.
        /// </summary>
        /// <param name="list">The list with optionally existing items.</param>
        /// <returns>Collection of objects.</returns>
        public List<O365Item> GetGroups(List<O365Item> list)
        {
            if (list == null) list = new List<O365Item>();

            ResetLastError();
            _debugbegin(_DebugType.Info, "Find Distribution Groups.");

            try
            {
                if (!m_authenticated)
                {
                    m_lasterror = "The interface is not authenticated.";
                    _debug(_DebugType.Error, m_lasterror);
                    return null;
                }

                // Lists distribution groups only; as with public folders, no ResultSize is given.
                Command command = new Command("Get-DistributionGroup");

                Pipeline pipeline = m_instance.CreatePipeline();
                pipeline.Commands.Add(command);
                Collection<PSObject> results = pipeline.Invoke();

                foreach (PSObject result in results)
                {
                    if (result != null)
                    {
                        O365Item item = new O365Item();
                        item.Address = result.Members["PrimarySmtpAddress"].Value.ToString();
                        item.Displayname = result.Members["DisplayName"].Value.ToString();
                        item.Alias = result.Members["Alias"].Value.ToString();
                        item.EmailAddresses = GetMultivalueAttribute(result.Members["EmailAddresses"].Value, result.Members["PrimarySmtpAddress"].Value.ToString());
                        String[] cls = GetMultivalueAttribute(result.Members["ObjectClass"].Value, "unknown");
                        item.ObjectClass = cls[cls.Length - 1];
                        item.DN = result.Members["DistinguishedName"].Value.ToString();
                        item.CanonicalName = "";
                        item.HomeServer = result.Members["OriginatingServer"].Value.ToString();

                        _debug(_DebugType.Info, "List Group: {0}", item.Address);

                        list.Add(item);
                    }
                }

                pipeline.Stop();
                pipeline.Dispose();
            }
            catch (System.Exception e)
            {
                m_lasterror = e.Message;
                _debug(_DebugType.Error, m_lasterror);
            }

            list.Sort(new O365ObjectComparer());

            return list;
        }


        /// <summary>
        /// Sends command and values to an O365 powershell interface.
        /// </summary>
        /// <param name="Command">O365 and powershell command.</param>
        /// <param name="Identity">Object identification (this is mostly the email address).</param>
        /// <param name="Values">Values to update or set.</param>
        /// <returns></returns>
        public Boolean SetValues(String Command, String Identity, List<O365ValueItem> Values)
        {
            // Starts true and turns false only in the guard or the catch.
            Boolean ret = true;

            ResetLastError();
            _debugbegin(_DebugType.Info, "----- SetValues");

            try
            {
                if (!m_authenticated)
                {
                    m_lasterror = "The interface is not authenticated.";
                    _debug(_DebugType.Error, m_lasterror);
                    return false;
                }

                System.Management.Automation.Runspaces.Command command = new System.Management.Automation.Runspaces.Command(Command);
                // Identity always comes first; the items follow in list order, each as a named
                // parameter.
                command.Parameters.Add("Identity", Identity);

                // A null Values list throws here and the method returns false; an empty list runs
                // the command with Identity alone.
                foreach (O365ValueItem item in Values)
                {
                    command.Parameters.Add(item.Name, item.Value);
                }

                Pipeline pipeline = m_instance.CreatePipeline();
                pipeline.Commands.Add(command);
                // The output is discarded and the error stream is not read, so only an exception
                // from Invoke counts as failure.
                pipeline.Invoke();

                pipeline.Stop();
                pipeline.Dispose();
            }
            catch (System.Exception e)
            {
                m_lasterror = e.Message;
                _debug(_DebugType.Error, m_lasterror);
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Called at the start of most operations, so the text read by GetLastErrorText describes
        /// only the latest one.
        /// </summary>
        public void ResetLastError()
        {
            m_lasterror = "";
        }
        /// <summary>
        /// Empty text means only that no failure was recorded. Several paths return an empty or
        /// null-free result without setting a message.
        /// </summary>
        public String GetLastErrorText()
        {
            return m_lasterror;
        }

        /// <summary>
        /// Doubles single quotes so a value cannot close the quoted string in a filter: O'Neil
        /// becomes O''Neil, and null becomes empty.
        /// </summary>
        private static String _EscapeFilterValue(String value)
        {
            if (value == null) return "";
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Starts the log of a new operation: earlier entries are discarded before the first
        /// message is added.
        /// </summary>
        private void _debugbegin(_DebugType Type, String Format, params object[] arg)
        {
            m_debuginfo.Clear();
            // Messages are built with String.Format, so the format string uses numbered
            // placeholders filled from arg.
            m_debuginfo.Add(new _DebugInfo(Type, String.Format(Format, arg)));
        }
        private void _debug(_DebugType Type, String Format, params object[] arg)
        {
            m_debuginfo.Add(new _DebugInfo(Type, String.Format(Format, arg)));
        }
        public List<_DebugInfo> GetDebugInfo()
        {
            // Returns the live list, not a copy. The next operation's _debugbegin clears it, so
            // callers should read or copy it before they start another call.
            return m_debuginfo;
        }
    }
}
