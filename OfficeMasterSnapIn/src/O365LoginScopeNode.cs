/*
 * A scope node whose only view is a form view that hosts O365LoginNodeDialog inside O365LoginView.
 * The constructor stores the tenant id, which is exposed as UniqueId, and picks the display name
 * from the BaseSnapin flag. The owning snap-in is attached afterwards through
 * ParentSnapInInterface.
 */
using Microsoft.ManagementConsole;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// The cloud twin of ADSLoginScopeNode: the sign-in node of a cloud tenant, whose view hosts
    /// O365LoginNodeDialog; after the sign-in the snap-in swaps in the tenant's nodes.
    /// </summary>
    internal class O365LoginScopeNode : ScopeNode
    {
        /// <summary>
        /// Null until ParentSnapInInterface is assigned.
        /// </summary>
        protected OfficeMasterSnapIn m_parent;

        private string m_uniqueid = "";

        /// <summary>
        /// base(true) hides the expand icon.
        /// </summary>
        public O365LoginScopeNode(string Guid, bool BaseSnapin) : base(true)
        {
            // The base snap-in shows the localised login title; otherwise the node has a fixed
            // name.
            if (BaseSnapin)
            {
                this.DisplayName = GetResourceString("ids_login_conf");
            }
            else
            {
                DisplayName = "OfficeMaster";
            }

            // Image 23 is used both unselected and selected, so the icon does not change on
            // selection.
            ImageIndex = 23;
            SelectedImageIndex = 23;

            FormViewDescription fvd = new FormViewDescription();
            fvd.DisplayName = "Organization Login";
            fvd.ViewType = typeof(O365LoginView);
            fvd.ControlType = typeof(O365LoginNodeDialog);
            this.ViewDescriptions.Add(fvd);
            // Index 0 is the only view added here, so it opens by default.
            this.ViewDescriptions.DefaultIndex = 0;

            m_uniqueid = Guid;
        }

        /// <summary>
        /// The satellite assembly is tried first, the built-in resources only when that throws, and
        /// "&lt;?&gt;" when both fail.
        /// </summary>
        private string GetResourceString(string str)
        {
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", base.GetType().Assembly);
            System.Resources.ResourceManager rdm = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;

            try
            {
                return rm.GetString(str);
            }
            catch
            {
                try
                {
                    return rdm.GetString(str);
                }
                catch
                {
                    return "<?>";
                }
            }
        }

        public string UniqueId
        {
            get { return this.m_uniqueid; }
        }

        public OfficeMasterSnapIn ParentSnapInInterface
        {
            get { return this.m_parent; }
            set { this.m_parent = value; }
        }
    }
}
