/*
 * Provides a scope node with one form view: an OrganizationView whose control is an
 * OrganizationNodeDialog. The node also carries an optional unique id and logon credentials. When
 * the flag is true, the display name comes from a resource lookup; otherwise it is a fixed
 * literal. The snap-in builds the node with a guid read from shared node data, or without one, in
 * which case UniqueId stays empty. Credentials stay null until a caller assigns them, as the
 * snap-in's authentication callbacks do before adding the node.
 */
using System;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text;
using Microsoft.Win32;
using System.Resources;
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.Advanced;
using Microsoft.ManagementConsole.OfficeMaster.Core;


namespace Microsoft.ManagementConsole.OfficeMaster
{
    internal class ConfigurationScopeNode : ScopeNode
    {
        private SnapInLogonCredentials m_credentials;
        private string m_uniqueid = "";

        public ConfigurationScopeNode(string Guid, bool BaseSnapin) : base(BaseSnapin)
        {
            if (BaseSnapin == true)
            {
                DisplayName = GetResourceString("ids_org_conf");
            }
            else
            {
                DisplayName = "OfficeMaster";
            }

            ImageIndex = 0;
            SelectedImageIndex = 0;

            m_uniqueid = Guid;
           
            FormViewDescription desc = new FormViewDescription();
            
            desc.DisplayName = "OfficeMaster Global Configuration";
            desc.ViewType = typeof(OrganizationView);
            desc.ControlType = typeof(OrganizationNodeDialog);
            this.ViewDescriptions.Add(desc);
            // The description added just above is the only one, so index 0 makes the organization
            // form view open by default.
            this.ViewDescriptions.DefaultIndex = 0;
        }

        /// <summary>
        /// Unlike the overload above, this one never assigns m_uniqueid, so UniqueId returns the
        /// empty string from the field initializer.
        /// </summary>
        public ConfigurationScopeNode(bool BaseSnapin) : base(true)
        {
            if (BaseSnapin == true)
            {
                DisplayName = GetResourceString("ids_org_conf");
            }
            else
            {
                DisplayName = "OfficeMaster";
            }

            ImageIndex = 0;
            SelectedImageIndex = 0;
            FormViewDescription desc = new FormViewDescription();

            desc.DisplayName = "OfficeMaster Global Configuration";
            desc.ViewType = typeof(OrganizationView);
            desc.ControlType = typeof(OrganizationNodeDialog);
            this.ViewDescriptions.Add(desc);
            this.ViewDescriptions.DefaultIndex = 0;
        }

        /// <summary>
        /// Tries the satellite-assembly resources first and uses the project's default resources
        /// only if that lookup throws. If both throw, it returns the literal placeholder, so the
        /// constructor gets a display name instead of an exception.
        /// </summary>
        private string GetResourceString(string str)
        {
            ResourceManager manager = new ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", this.GetType().Assembly);
            ResourceManager manager2 = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;
            try
            {
                return manager.GetString(str);
            }
            catch
            {
                try
                {
                    return manager2.GetString(str);
                }
                catch
                {
                    return "<?>";
                }
            }
        }

        public string UniqueId
        {
            get { return m_uniqueid; }
        }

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
        /// Holds the same text as OfficeMasterSnapIn.RootADSNodeClpId, the format name for the ADS
        /// shared data.
        /// </summary>
        public static string RootADSNodeClpId = "OMADSNodeClpBrd";
    }
}
