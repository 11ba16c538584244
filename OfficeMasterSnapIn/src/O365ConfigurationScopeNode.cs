using System;
using System.Resources;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.OfficeMaster.Core;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// Scope node for the OfficeMaster organization configuration.
    /// </summary>
    internal class O365ConfigurationScopeNode : ScopeNode
    {
        /// <summary>
        /// O365ConfigurationScopeNode is used for displaying and editing O365 Servers.
        /// </summary>
        /// <param name="BaseSnapin">Indicates wether this is the overview SnapIn, or a specific Tenant Configuration.</param>
        public O365ConfigurationScopeNode(String Guid, Boolean BaseSnapin) : base(true)
        {            
            // The base snap-in shows the localized organization caption. A tenant instance shows
            // the fixed product name.
            if (BaseSnapin)
            {
                this.DisplayName = GetResourceString("ids_org_conf");
            }
            else
            {
                this.DisplayName = "OfficeMaster";
            }
            this.ImageIndex = 20;
            this.SelectedImageIndex = 20;

            // Registers a single form view and makes it the default, so selecting the node always
            // opens the organization settings dialog.
            FormViewDescription V = new FormViewDescription();
            V.DisplayName = "OfficeMaster Global Configuration";
            V.ViewType = typeof(Microsoft.ManagementConsole.OfficeMaster.O365OrganizationView);
            V.ControlType = typeof(Microsoft.ManagementConsole.OfficeMaster.O365OrganizationNodeDialog);
            this.ViewDescriptions.Add(V);
            this.ViewDescriptions.DefaultIndex = 0;

            // Store GUID.
            m_uniqueid = Guid;
        }

        /// <summary>
        /// GetResourceString - flexible way of getting and overriding strings from the resource manager and override the satellite resources.
        /// </summary>
        /// <param name="str">Key of the string in the satellite resources.</param>
        /// <returns>Resource String.</returns>
        private String GetResourceString(String str)
        {
            // Satellite resources take precedence. The embedded resources are used only when that
            // lookup throws, and "<?>" is returned when both fail.
            System.Resources.ResourceManager T = new System.Resources.ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", this.GetType().Assembly);
            System.Resources.ResourceManager M = Properties.Resources.ResourceManager;
            try
            {
                return T.GetString(str);
            }
            catch
            {
                try
                {
                    return M.GetString(str);
                }
                catch
                {
                    return "<?>";
                }
            }
        }

        /// <summary>
        /// SnapIn UI is unique per instance - for multimaster (multitennant) support.
        /// </summary>
        public String UniqueId
        {
            get
            {
                return m_uniqueid;
            }
        }

        /// <summary>
        /// O365ConfigurationScopeNode - the credentials store.
        /// </summary>
        public SnapInLogonCredentials LogonCredentials
        {
            get
            {
                return m_credentials;
            }
            set
            {
                m_credentials = value;
            }
        }

        /// <summary>
        /// A fixed clipboard format name. It is public, static and not readonly, so any code can
        /// reassign it.
        /// </summary>
        public static string RootO365NodeClpId = "OMO365NodeClpBrd";

        private SnapInLogonCredentials m_credentials;
        private string m_uniqueid = "";
    }
}
