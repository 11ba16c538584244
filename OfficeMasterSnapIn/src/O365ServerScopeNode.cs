/*
 * Defines the console tree node for server configuration. The node shows one form view that pairs
 * O365ServerView with the O365ServerDialog control, and it carries an identifier and logon
 * credentials that other code can read and set. Its display name comes from localized resources
 * through a two-level lookup, or is the fixed text "OfficeMaster" when the node is not for the
 * base snap-in.
 */
using System;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using System.Collections.Generic;
using System.Text;
using System.Security.Principal;
using Microsoft.Win32;
using Microsoft.ManagementConsole.OfficeMaster.Core;
using UserControl = System.Windows.Forms.UserControl;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.InteropServices;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    class O365ServerScopeNode : ScopeNode
    {
        public O365ServerScopeNode(string Guid, bool BaseSnapIn)
            : base(true)
        {
            if (BaseSnapIn == true)
                this.DisplayName = GetResourceString("ids_srv_conf");
            else
                this.DisplayName = "OfficeMaster";
            ImageIndex = 21;
            SelectedImageIndex = 21;

            // This single view description, made the default by index 0, is what lets
            // O365ServerView cast its Control to O365ServerDialog, so changing ControlType here
            // breaks that cast.
            FormViewDescription viewDescription = new FormViewDescription();
            viewDescription.DisplayName = "MS Exchange Server List";
            viewDescription.ViewType = typeof(O365ServerView);
            viewDescription.ControlType = typeof(O365ServerDialog);
            ViewDescriptions.Add(viewDescription);
            ViewDescriptions.DefaultIndex = 0;
            m_uniqueid = Guid;
        }
        public string UniqueID { get { return m_uniqueid; } }

        string m_uniqueid = "";
        SnapInLogonCredentials m_credentials;

        string GetResourceString(string str)
        {
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", GetType().Assembly);
            System.Resources.ResourceManager rm2 = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;
            try
            {
                // GetString returns null for an absent key, so the second manager and the "<?>"
                // text are reached only when a lookup throws, for example when a resource set
                // cannot be found.
                return rm.GetString(str);
            }
            catch
            {
                try
                {
                    return rm2.GetString(str);
                }
                catch
                {
                    return "<?>";
                }
            }
        }
        public SnapInLogonCredentials LogonCredentials { get { return m_credentials; } set { m_credentials = value; } }
    }
}
