/*
 * Defines the directory recipients scope node, the action data it hands around and its form view.
 * The node's constructor names itself, picks its icon and registers one form view description that
 * pairs ADUserListView with ADUserListDialog. MMC builds that view and control from the
 * description when the node is shown. The view dispatches view-wide actions by their string tags.
 * It dispatches selection actions by the ADActionInfo in their tags, opening a modal dialog and
 * refreshing the list once it closes.
 */
using System;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.OfficeMaster.Core;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// The directory twin of O365UserListScopeNode: the recipients node of the local organisation,
    /// of a directory tenant or of an Exchange recipients node, whose view lists the directory's
    /// recipients.
    /// </summary>
    internal class UserListScopeNode : ScopeNode
    {
        /// <summary>
        /// Stays null until set through LogonCredentials.
        /// </summary>
        SnapInLogonCredentials m_credentials;
        protected OfficeMasterSnapIn m_parent;

        /// <summary>
        /// The tenant of the node, or "" for the organisation of the logged-on user.
        /// </summary>
        public string ConfigGuid = "";

        /// <summary>
        /// Both shorter constructors pass to the (string, bool) one; they differ only in argument
        /// order. new UserListScopeNode(true) gives ConfigGuid "".
        /// </summary>
        public UserListScopeNode(bool BaseSnapIn) : this("", BaseSnapIn)
        {
        }

        public UserListScopeNode(bool BaseSnapIn, string ConfigGuid) : this(ConfigGuid, BaseSnapIn)
        {
        }

        public UserListScopeNode(string ConfigGuid, bool BaseSnapIn) : base(true)
        {
            // As the snap-in's base node it takes its name from the resources; otherwise it shows
            // the fixed product name.
            if (BaseSnapIn)
            {
                this.DisplayName = GetResourceString("ids_recip_conf");
            }
            else
            {
                DisplayName = "OfficeMaster";
            }

            // An index into the snap-in's image list, used both selected and unselected.
            ImageIndex = 2;
            SelectedImageIndex = 2;
            this.ConfigGuid = ConfigGuid;

            FormViewDescription fvd = new FormViewDescription();
            fvd.DisplayName = "Recipient List";
            // MMC creates instances of these two types, and the dialog's Initialize receives the
            // ADUserListView.
            fvd.ViewType = typeof(ADUserListView);
            fvd.ControlType = typeof(ADUserListDialog);
            this.ViewDescriptions.Add(fvd);
            this.ViewDescriptions.DefaultIndex = 0;
        }

        private string GetResourceString(string str)
        {
            // GetString gives null for a missing key; "<?>" appears only when neither resource set
            // can be found.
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

        public SnapInLogonCredentials LogonCredentials
        {
            get { return this.m_credentials; }
            set { this.m_credentials = value; }
        }

        public OfficeMasterSnapIn ParentSnapInInterface
        {
            get { return this.m_parent; }
            set { this.m_parent = value; }
        }
    }

    /// <summary>
    /// What a selection action of the directory recipient list acts on.
    /// </summary>
    public class ADActionInfo
    {
        /// <summary>
        /// The fields are public and are read by OnSelectionAction below.
        /// </summary>
        public ADActionInfo(string Path, string ObjectClass, ActionType ActionType)
        {
            this.Path = Path;
            this.ObjectClass = ObjectClass;
            this.ActionType = ActionType;
        }

        public string Path;
        public string ObjectClass;
        public ActionType ActionType;
    }

    /// <summary>
    /// The directory twin of O365UserListView: its control is an ADUserListDialog, on a directory
    /// recipients node, or on a hybrid cloud tenant's recipients node whose user settings live in
    /// the directory.
    /// </summary>
    public class ADUserListView : FormView
    {
        private ADUserListDialog userlistdialog;

        public ADUserListView() : base()
        {
        }

        protected override void OnInitialize(AsyncStatus status)
        {
            base.OnInitialize(status);
            // The control is kept so that later actions can call RefreshList, Logoff and the
            // tenant helpers.
            this.userlistdialog = (ADUserListDialog)this.Control;
        }

        protected override void OnAction(Action action, AsyncStatus status)
        {
            base.OnAction(action, status);
            // Any exception in this block is dropped, including a tag that is not a string and
            // fails the cast.
            try
            {
                string tag = (string)((ActionsPaneItem)action).Tag;
                // Contains matches any tag holding "maxrecip", not just the one that begins with
                // it.
                if (tag.Contains("maxrecip"))
                {
                    // Example: "maxrecip#abc" splits into ["maxrecip", "abc"] and opens ADMaxItems
                    // for "abc". A bare "maxrecip" gives one part and the parameterless dialog.
                    string[] avp = tag.Split(new string[] { "#" }, StringSplitOptions.RemoveEmptyEntries);
                    ADMaxItems admitems = avp.Length > 1 ? new ADMaxItems(avp[1]) : new ADMaxItems();
                    admitems.ShowDialog();
                }
                else if (tag == "refresh")
                {
                    this.userlistdialog.RefreshList();
                }
                else if (tag == "logoff")
                {
                    // The node is cast before anything is logged off. On a node of another type
                    // the cast throws, the catch takes it, and neither step below runs.
                    O365UserListScopeNode scope = (O365UserListScopeNode)this.ScopeNode;
                    this.userlistdialog.Logoff();
                    // The list is cleared first, then the snap-in signs out.
                    scope.ParentSnapInInterface.SnapInLogoff();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Users, contacts and public folders open UserProperties, groups GroupProperties and
        /// containers FolderProperties; the wizard configures the members of a group or container;
        /// a user's password is reset with ADResetPassword.
        /// </summary>
        protected override void OnSelectionAction(Action action, AsyncStatus status)
        {
            // Every selection action of this view must carry an ADActionInfo tag; nothing here
            // catches a failed cast.
            ADActionInfo info = (ADActionInfo)((ActionsPaneItem)action).Tag;
            ADUserListDialog d = this.userlistdialog;
            Form dialog = null;
            if (info.ActionType == ActionType.ActionTypeProperties)
            {
                // Any object class not named below opens FolderProperties.
                switch (info.ObjectClass)
                {
                    case "user":
                        // The tenant helpers are called each time a dialog opens, so they reflect
                        // the configuration saved last.
                        dialog = new UserProperties(info.Path, ADListItemType.ADListItemTypeUser, d.GetLocalConfigPath(), d.IsDomainNode(), d.Username, d.Password, d.DomainControllers);
                        break;
                    case "contact":
                        dialog = new UserProperties(info.Path, ADListItemType.ADListItemTypeContact, d.GetLocalConfigPath(), d.IsDomainNode(), d.Username, d.Password, d.DomainControllers);
                        break;
                    case "publicFolder":
                        dialog = new UserProperties(info.Path, ADListItemType.ADListItemTypePublicFolder, d.GetLocalConfigPath(), d.IsDomainNode(), d.Username, d.Password, d.DomainControllers);
                        break;
                    case "group":
                        dialog = new GroupProperties(info.Path, d.GetLocalConfigPath(), d.IsDomainNode(), d.Username, d.Password, d.DomainControllers);
                        break;
                    default:
                        dialog = new FolderProperties(info.Path, d.GetLocalConfigPath(), d.IsDomainNode());
                        break;
                }
            }
            else if (info.ActionType == ActionType.ActionTypeWizard)
            {
                dialog = new AdminWizard(info.Path, d.GetLocalConfigPath(), d.IsDomainNode());
            }
            else if (info.ActionType == ActionType.ActionTypePasswordReset)
            {
                dialog = new ADResetPassword(info.Path);
            }
            // Action types not handled above open nothing and leave the list as it is.
            if (dialog != null)
            {
                dialog.ShowDialog(d);
                // The list is reloaded after the modal dialog closes, whatever it returned.
                d.RefreshList();
            }
        }
    }
}
