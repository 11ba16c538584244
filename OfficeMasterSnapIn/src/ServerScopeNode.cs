/*
 * Holds the list rows and the scope node for the server configuration part of an MMC snap-in, plus
 * a check of one connector's directory entries. ServerListViewItem and ConnectorListViewItem are
 * list-view rows whose property setters write straight into two added sub-item columns and choose
 * icons and tooltips. ConnectorInfo takes a directory path and optional credentials. Its Check
 * method reads that object, its Settings child and a matching sending connector under the
 * configuration context, then records flags, an error code and localized error text.
 * ServerScopeNode sets its display name and registers one form view that pairs ServerView with
 * ServerDialog.
 */
#region "Directives"
using System;
using Microsoft.ManagementConsole.OfficeMaster.Core;
using Microsoft.ManagementConsole;
using System.Reflection;
#endregion
namespace Microsoft.ManagementConsole.OfficeMaster

{
    /// <summary>
    /// List row for a server: column 0 is the item's Text, and the constructor adds the two
    /// sub-items that Function and Version write to.
    /// </summary>
    internal class ServerListViewItem : System.Windows.Forms.ListViewItem
    {
        #region "Container"
        #region "Variables"
        private ServerListType m_type;
        private string m_Path="";
        private string m_Function = "";
        private string m_Version = "";
        #endregion
        #region "Constructor"
        public ServerListViewItem()
        {
            // Creates SubItems[1] and SubItems[2], which the Function and Version setters index
            // directly; without these two adds those setters would throw.
            this.SubItems.Add("");
            this.SubItems.Add("");
            
            // Default server icon; the Type setter switches it to 4 for BCS entries.
            this.ImageIndex = 1;
        }
        #endregion
        #region "Properties"
        public string Path
        {
            get { return m_Path; }
            set {m_Path = value; }
        }
        public ServerListType Type
        {
            get { return m_type; }
            // Only the BCS type changes the icon, so assigning another type afterwards leaves
            // image 4 in place.
            set { m_type  = value;
            if (m_type==ServerListType.ServerListTypeBCS)
                ImageIndex  = 4;
            }
        }
        public string Function
        {
            get { return m_Function  ; }
            set {m_Function  = value;
            this.SubItems [1].Text = value;
            }
        }
        public string Version
        {
            get { return m_Version; }
            set {m_Version = value; this.SubItems[2].Text = value; }
        }
        #endregion
        #endregion

    }
    /// <summary>
    /// List row for a connector, with ExchangeSrv in column 1 and Server in column 2; an error row
    /// carries its message as its tooltip.
    /// </summary>
    internal class ConnectorListViewItem : System.Windows.Forms.ListViewItem
    {
        #region "Container"
        #region "Variables"
        private ConnectorType m_type;
        private bool m_error;
        private string m_Path="";
        private string m_Exchange="";
        private string m_Server="";
        private string m_errortext="";
        #endregion
        #region "Constructors"
        public ConnectorListViewItem()
        {
            this.SubItems.Add("");
            this.SubItems.Add("");

            this.ImageIndex = 2;
        }
        /// <summary>
        /// The error flag stored here makes a later SetType call choose ErrorConnector whatever the
        /// name is.
        /// </summary>
        public ConnectorListViewItem(bool Error, string ErrorText)
        {
            this.SubItems.Add("");
            this.SubItems.Add("");
            
            this.ImageIndex = 2;
            m_error = Error;
            m_errortext = ErrorText;
            this.ToolTipText  = m_errortext;
        }
        #endregion
        #region "Methods"
        /// <summary>
        /// Classifies the connector by substring tests on its common name in a fixed order, and the
        /// first match wins; error rows are handled before any name test, and a name matching none
        /// becomes UMS_Connector. Example: "Connector for SMS (x)" gives SMSConnector and keeps
        /// image 2, because only the error and BCS cases change the icon.
        /// </summary>
        public void SetType(string CommonName)
        {
            if (m_error)
            {
                m_type = ConnectorType.ErrorConnector;
                this.ImageIndex = 6;
                return;
            }
            if (CommonName.Contains("Connector for FAX"))
            {
                m_type = ConnectorType.FaxConnector;
                return;
            }
            if (CommonName.Contains("Connector for SMS"))
            {
                m_type = ConnectorType.SMSConnector;
                return;
            }
            if (CommonName.Contains("Connector for Voice"))
            {
                m_type = ConnectorType.VoiceConnector;
                return;
            }
            if (CommonName.Contains("Connector for BCS"))
            {
                m_type = ConnectorType.BCSConnector;
                ImageIndex = 5;
                return;
            }
            m_type = ConnectorType.UMS_Connector;
        }
        #endregion
        #region "Properties"
        public ConnectorType Type { get { return m_type; } }
        public string ErrorText { get { return m_errortext; } }
        public string Path
        {
            get { return m_Path; }
            // Builds the tooltip from the Text current at assignment, so Text should be set before
            // Path. A path without '=' is appended in parentheses on a new line, while one
            // containing '=' shows only Text. Either branch replaces a tooltip set by the error
            // constructor.
            set { m_Path = value;
            if (!Path.Contains("="))
                ToolTipText = Text + "\r\n(" + Path + ")";
            else
                ToolTipText = Text;
            }
        }
        public string ExchangeSrv
        {
            get { return m_Exchange ; }
            set {m_Exchange  = value;
            this.SubItems[1].Text = value;
            }
        }
        public string Server
        {
            get { return m_Server ; }
            set {m_Server   = value;
            this.SubItems[2].Text  = value;
            }
        }
        #endregion
        #endregion
    }
    /// <summary>
    /// Result of checking one connector's directory entries; the flags stay false and the code
    /// stays 0 until Check sets them.
    /// </summary>
    internal class ConnectorInfo
    {
        #region "Container"
        #region "Variables"
        private int m_errorcode;
        private bool m_settings_present;
        private bool m_settings_ok;
        private bool m_sendconn_ok;
        private string m_path="";
        /// <summary>
        /// Default text, replaced only when Check reaches one of its error cases.
        /// </summary>
        private string m_errortext = "Dies ist ein Fehler.";
        private string m_username = "";
        private string m_password = "";
        private System.Collections.Specialized.StringCollection m_dclist;
        private ushort m_port;
        #endregion
        #region "Constructor"
        public ConnectorInfo(string Path)
        {
            m_path = Path;
        }
        #endregion
        #region "Methods"
        /// <summary>
        /// Must be called before Check to take effect; Check applies the credentials, domain
        /// controllers and port only when the user name is non-empty.
        /// </summary>
        public void setCredentials(string Username, string Password,System.Collections.Specialized.StringCollection DCList ,ushort Port)
        {
            this.m_username = Username;
            this.m_password = Password;
            this.m_dclist = DCList;
            this.m_port = Port;
        }
        /// <summary>
        /// Runs up to three stages and stops at the first failure: look one level below the
        /// connector for a cn=Settings child, require that child's serviceBindingInformation to be
        /// non-empty, then search the configuration context for a connector with the same cn. A
        /// failure in the first two stages sets code 1, and a failure in the last sets code 2, each
        /// with localized text.
        /// </summary>
        public void Check()
        {
            string fq = "";

            Fadsi2 ad = new Fadsi2();
            
                if (m_username != "")
                {
                    ad.SetCredentials(m_username, m_password);
                    ad.SetDomainControllers(m_dclist);
                    ad.SetPort(m_port);
                }
            

            if (ad.OpenObject(m_path))
            {
                // Searches directly under m_path; only the first hit is examined.
                string[] result=ad.CreateSearchList(m_path, "cn=Settings", System.DirectoryServices.SearchScope.OneLevel);
                // The connector's own cn, used later as the key for the sending-side search; it
                // stays empty if OpenObject fails, which also skips that last stage.
                fq = ad.GetAttribute("cn");
                
                if ((result.Length>0) && (result[0].Contains("CN=Settings")))
                {

                    // A second instance, set up with the same credentials, opens the Settings
                    // child that the search found.
                    Fadsi2 ad1 = new Fadsi2();
                    m_settings_present = true;
                    
                    
                        if (m_username != "")
                        {
                            ad1.SetCredentials(m_username, m_password);
                            ad1.SetDomainControllers(m_dclist);
                            ad1.SetPort(m_port);
                        }

                        if (ad1.OpenObject(result[0]))
                    {

                        // Empty binding information counts as a broken settings node, and the
                        // early return skips the sending-connector search.
                        if (ad1.GetAttribute("serviceBindingInformation") != "")
                        {
                            this.m_settings_ok = true;
                        }
                        else
                        {
                            this.m_settings_ok = false;
                            this.m_errorcode = 1;
                            this.m_errortext = GetResourceString("ids_connector_error_1");
                            return;
                        }
                        ad1.CloseObject();
                    }
                }
                else
                {
                    // No Settings child: both the present and OK flags stay false and code 1 is
                    // reported.
                    m_settings_present = false;
                    this.m_errorcode = 1;
                    this.m_errortext = GetResourceString("ids_connector_error_1");
                    return;
                }

                ad.CloseObject();
            }

            if (fq != "")
            {
                // Suche nach Connector-Eintrag auf Sender-Seite
                string filter = string.Format("(&(cn={0})(|(objectClass=mailgateway)(objectclass=msExchRoutingSMTPConnector)))", EscapeFilterValue(fq));
                string[] result;

                // Searches the whole configuration subtree for a mail gateway or SMTP routing
                // connector with the escaped cn; example: cn "Fax(1)" appears in the filter as
                // "Fax\281\29". Success also needs the first result to contain the unescaped cn.
                result = ad.CreateSearchList(ad.GetConfigurationContext(), filter, System.DirectoryServices.SearchScope.Subtree);
                if ((result.Length > 0) && (result[0].Contains(fq)))
                {
                    m_sendconn_ok = true;
                }
                else
                {
                    this.m_sendconn_ok = false;
                    this.m_errorcode = 2;
                    this.m_errortext = GetResourceString("ids_connector_error_2");
                    return;
                }
            }
        }
        /// <summary>
        /// Replaces characters that are special in LDAP filter values with a backslash and their
        /// two-digit hex code and leaves all others unchanged; "a*b" becomes "a\2ab", and empty
        /// input gives an empty string.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char ch in value)
            {
                switch (ch)
                {
                    case '\\': sb.Append("\\5c"); break;
                    case '*': sb.Append("\\2a"); break;
                    case '(': sb.Append("\\28"); break;
                    case ')': sb.Append("\\29"); break;
                    case '\0': sb.Append("\\00"); break;
                    default: sb.Append(ch); break;
                }
            }
            return sb.ToString();
        }
        #endregion
        #region "Properties"
        public string Path
        {
            get { return m_path; }
        }
        public int ErrorCode
        {
            get { return m_errorcode; }
        }
        public string ErrorText
        {
            get { return m_errortext; }
        }
        #endregion
        #endregion
        /// <summary>
        /// Looks the key up in the satellite resources, then in the local project resources, and
        /// finally returns "&lt;?&gt;". It falls back only when GetString throws, so a null from
        /// the satellite manager is returned as is. A new satellite manager is created on each
        /// call.
        /// </summary>
        private string GetResourceString(string str)
        {
            System.Resources.ResourceManager satellite = new System.Resources.ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", GetType().Assembly);
            System.Resources.ResourceManager local = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;
            try
            {
                return satellite.GetString(str);
            }
            catch
            {
                try
                {
                    return local.GetString(str);
                }
                catch
                {
                    return "<?>";
                }
            }
        }
        #region "New Connector check"
        /// <summary>
        /// These three results mean something only after Check has run; a stage that Check did not
        /// reach or that failed reports false.
        /// </summary>
        public bool IsSettingsNodePresent()
        {
            return m_settings_present;
        }
        public bool IsSettingsOK()
        {
            return m_settings_ok;
        }
        public bool IsConnectorAvailable()
        {
            return m_sendconn_ok;
        }
        #endregion
}


    internal class ServerScopeNode : Microsoft.ManagementConsole.ScopeNode
    {
        #region "Container"
        #region "Variables"
        string m_uniqueid ="";
        Microsoft.ManagementConsole.OfficeMaster.Core.SnapInLogonCredentials m_credentials; 
        #endregion
        #region "Constructors"
        /// <summary>
        /// Stores the GUID as UniqueId and passes BaseSnapin to the base constructor; when it is
        /// set, the display name comes from resources, otherwise the fixed product name is used.
        /// </summary>
        public ServerScopeNode(string Guid, bool BaseSnapin)
            : base(BaseSnapin)
        {
            if (BaseSnapin)
            {
                this.DisplayName = GetResourceString("ids_srv_conf");
                
            }
            else
            {
                this.DisplayName = "OfficeMaster";
                
            }
            this.ImageIndex = 1;
            this.SelectedImageIndex = 1;
            m_uniqueid=Guid;
            
            // One form view at default index 0 hosts ServerDialog inside ServerView; ServerView
            // relies on this control type when it casts its control.
            FormViewDescription fv = new FormViewDescription();
            fv.DisplayName = "MS Exchange Server List";
            fv.ViewType = typeof(ServerView);
            fv.ControlType = typeof(ServerDialog);
            this.ViewDescriptions.Add(fv);
            this.ViewDescriptions.DefaultIndex= 0;
        }

        /// <summary>
        /// Same setup, but always passes true to the base and leaves UniqueId empty.
        /// </summary>
        public ServerScopeNode(bool BaseSnapIn) : base(true)
        {
            if (BaseSnapIn)
            {
                this.DisplayName = GetResourceString("ids_srv_conf");

            }
            else
            {
                this.DisplayName = "OfficeMaster";

            }
            this.ImageIndex = 1;
            this.SelectedImageIndex = 1;
            
            FormViewDescription fv = new FormViewDescription();
            fv.DisplayName = "MS Exchange Server List";
            fv.ViewType = typeof(ServerView);
            fv.ControlType = typeof(ServerDialog);
            this.ViewDescriptions.Add(fv);
            this.ViewDescriptions.DefaultIndex = 0;
        }
        #endregion
#endregion
        #region "Methods"
        /// <summary>
        /// Same lookup order as in ConnectorInfo: satellite, then local resources, then
        /// "&lt;?&gt;".
        /// </summary>
        private string GetResourceString(string str)
        {
            System.Resources.ResourceManager satellite = new System.Resources.ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", this.GetType().Assembly);
            System.Resources.ResourceManager local = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;
            try
            {
                return satellite.GetString(str);
            }
            catch
            {
                try
                {
                    return local.GetString(str);
                }
                catch
                {
                    return "<?>";
                }
            }
        }
        #endregion
        #region "Properties"
        public string UniqueId
        {
            get { return m_uniqueid; }
        }

        /// <summary>
        /// Neither constructor sets this, so it is null until assigned.
        /// </summary>
        public  SnapInLogonCredentials LogonCredentials
        {
            get { return m_credentials; }
            set { m_credentials = value; }
        }
        #endregion
    }
}
