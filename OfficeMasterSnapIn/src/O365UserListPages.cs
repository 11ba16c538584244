/*
 * Supplies the console view and tree nodes for an online recipient list and a login node.
 * O365UserListView takes its hosted O365UserListDialog in OnInitialize, routes action-pane tags to
 * a limits dialog, list refresh or logoff, and routes selection actions, described by an
 * O365ActionInfo tag, to property, password or enable-user handling. O365ActionInfo only carries
 * per-item data and credentials between the list and these handlers. O365UserListScopeNode reads
 * stored configuration by its ConfigGuid to decide which view and control pair its single form
 * view uses, while ADSLoginScopeNode always registers one fixed login view. Each class resolves UI
 * text through its own identical two-stage resource lookup.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.OfficeMaster.Core;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    public class O365UserListView : FormView
    {
        /// <summary>
        /// Set once in OnInitialize; OnAction and OnSelectionAction dereference it, so they rely on
        /// initialization having run first.
        /// </summary>
        private O365UserListDialog o365userlistdialog;
        
        public O365UserListView(): base() 
        {
        }


        protected override void OnInitialize(AsyncStatus status) 
        {
            base.OnInitialize(status);

            // The console creates Control from the ControlType of this view's description;
            // CreateItems pairs this view with O365UserListDialog, which is why the cast holds.
            this.o365userlistdialog = (O365UserListDialog) this.Control;
            Refresh();
        }


        protected void Refresh() 
        {

        }


        protected override void OnShow()
        {
        }


        /// <summary>
        /// Dispatches action-pane items by their string Tag; any exception, including a non-string
        /// or null Tag, is swallowed by the empty catch below.
        /// </summary>
        protected override void OnAction(Action action, AsyncStatus status) 
        {
            base.OnAction(action, status);
                                           
            try 
            {

                string tag = (string)((ActionsPaneItem) action).Tag;


                // Matched with Contains, not equality, so any tag holding this word opens the
                // limits dialog; an optional argument follows a '#'.
                if (tag.Contains("maxrecip"))
                {

                    // Example: "maxrecip#5000" splits into ["maxrecip", "5000"] and "5000" is
                    // passed on; "maxrecip" or "maxrecip#" yields one element because empty
                    // entries are dropped, so the parameterless dialog is used.
                    string[] avp = tag.Split(new string[] { "#" }, StringSplitOptions.RemoveEmptyEntries);

                 
                    if (avp.Length > 1)
                    {
                        ADMaxItems admitems = new ADMaxItems(avp[1]);
                        admitems.ShowDialog();
                    }
                    else
                    {
                        ADMaxItems admitems = new ADMaxItems();
                        admitems.ShowDialog();
                    }



                }
                else if (tag == "refresh")
                {
                    this.o365userlistdialog.RefreshList();
                }
                else if (tag == "logoff")
                {
                    // Assumes the node owning this view is an O365UserListScopeNode and that its
                    // ParentSnapInInterface has been assigned, since neither constructor of that
                    // node sets it.
                    O365UserListScopeNode scope = (O365UserListScopeNode)this.ScopeNode;
                    // The dialog logs off before the snap-in-wide logoff runs.
                    this.o365userlistdialog.Logoff();
                    scope.ParentSnapInInterface.SnapInLogoff();  
                }


            }
            catch
            {

            }
                                  
        }


        /// <summary>
        /// Tries the satellite resource set first and falls back to the project resources only when
        /// that lookup throws; a key missing from a resource set that was found returns null rather
        /// than falling back. "&lt;?&gt;" is returned when both throw.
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


        #region O365 Actions
        /// <summary>
        /// Shows a wait cursor on the active form, enables the account named by info.UPN, and
        /// reports success, the connection's last error, or an exception message in a message box.
        /// </summary>
        protected void EnableUser(O365ActionInfo info)
        {
            System.Windows.Forms.Form f = null;
            try
            {
                // The console has no active form; the cursor is set only when there is one.
                f = System.Windows.Forms.Form.ActiveForm;
                if (f != null)
                    f.Cursor = Cursors.WaitCursor;

                // Allows the user's sign-in again through the signed-in connection's MSOnline
                // session, opened on first use.
                O365Connection connection = info.Credentials.O365ServerConnection;
                // Short-circuit order matters: the module is loaded only when no MSOnline runspace
                // exists yet, and EnableUser runs only once a runspace exists or loading
                // succeeded; if either step fails the connection's last error text is shown.
                if ((connection.MSOLRunspace != null || connection.LoadAzureADModule()) && connection.EnableUser(info.UPN))
                    System.Windows.Forms.MessageBox.Show(this.GetResourceString("ids_user_enabled"), this.GetResourceString("ids_user_control"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                else
                    System.Windows.Forms.MessageBox.Show(connection.GetLastErrorText(), this.GetResourceString("ids_user_control"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, this.GetResourceString("ids_user_control"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }

            // Placed after the try/catch so the cursor is restored whether enabling succeeded or
            // threw; an error while resetting it is ignored.
            if (f != null)
            {
                try
                {
                    f.Cursor = Cursors.Default;
                }
                catch
                {

                }
            }
               
          


        }
        #endregion


        /// <summary>
        /// Reads an O365ActionInfo from the item's Tag and branches first on ActionType, then on
        /// Available and ItemType; wizard actions and any other unmatched type do nothing here.
        /// </summary>
        protected override void OnSelectionAction(Action action, AsyncStatus status)
        {
            // A direct cast, so a Tag of another type throws; a null Tag reaches the else branch
            // and shows the generic not-available box without an address.
            O365ActionInfo info = (O365ActionInfo)((ActionsPaneItem)action).Tag;
            if (info != null)
            {


                if (info.ActionType != ActionType.ActionTypeWizard)
                {
                    if (info.ActionType == ActionType.ActionTypeProperties)
                    {
                        // The wait cursor stays on the list control while the modal properties
                        // dialog is open and is reset after it closes.
                        this.o365userlistdialog.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                        // User, contact and public-folder items build the same UserProperties
                        // dialog and differ only in the item type passed; each receives the
                        // dialog's config path, domain-node flag, both credential sets and the
                        // item's domain controllers.
                        switch (info.ItemType)
                        {

                            case O365ListItemType.O365ListItemTypeUser:
                                UserProperties up = new UserProperties(info.Displayname, info.Address, O365ListItemType.O365ListItemTypeUser, this.o365userlistdialog.GetLocalConfigPath(), this.o365userlistdialog.IsDomainNode(), this.o365userlistdialog.GetO365Credentials(), this.o365userlistdialog.GetEWSCredentials(), info.DomainControllers);
                                up.ShowDialog(this.o365userlistdialog);
                                break;

                            case O365ListItemType.O365ListItemTypeContact:
                                UserProperties cp = new UserProperties(info.Displayname, info.Address, O365ListItemType.O365ListItemTypeContact, this.o365userlistdialog.GetLocalConfigPath(), this.o365userlistdialog.IsDomainNode(), this.o365userlistdialog.GetO365Credentials(), this.o365userlistdialog.GetEWSCredentials(), info.DomainControllers);
                                cp.ShowDialog(this.o365userlistdialog);
                                break;

                            case O365ListItemType.O365ListItemTypePublicFolder:
                                UserProperties pp = new UserProperties(info.Displayname, info.Address, O365ListItemType.O365ListItemTypePublicFolder, this.o365userlistdialog.GetLocalConfigPath(), this.o365userlistdialog.IsDomainNode(), this.o365userlistdialog.GetO365Credentials(), this.o365userlistdialog.GetEWSCredentials(), info.DomainControllers);
                                pp.ShowDialog(this.o365userlistdialog);
                                break;


                            // Any other item type, including Unknown, cannot show properties and
                            // gets the not-available message for its address.
                            default:
                                this.o365userlistdialog.ShowNotAvailableBox(info.Address);
                                break;
                        }
                        this.o365userlistdialog.Cursor = System.Windows.Forms.Cursors.Default;
                    }
                    else if (info.ActionType == ActionType.ActionTypePasswordReset)
                    {

                        // Password reset is offered only for available items of user type; every
                        // other combination shows the not-available box for the address.
                        if (info.Available == true)
                        {
                            if (info.ItemType == O365ListItemType.O365ListItemTypeUser)
                            {
                                // Needs info.Credentials, which neither O365ActionInfo constructor
                                // fills, so whoever builds the tag must assign it.
                                O365ResetPassword rp = new O365ResetPassword(info.UPN, info.Credentials);
                                rp.ShowDialog(System.Windows.Forms.Form.ActiveForm);
                            }
                            else
                            {
                                this.o365userlistdialog.ShowNotAvailableBox(info.Address);
                            }

                        }
                        else
                        {
                            this.o365userlistdialog.ShowNotAvailableBox(info.Address);
                        }

                    }
                    else if (info.ActionType == ActionType.ActionTypePasswordRotation)
                    {

                        // Same gating as password reset: the item must be available and of user
                        // type.
                        if (info.Available == true)
                        {
                            if (info.ItemType == O365ListItemType.O365ListItemTypeUser)
                            {
                                O365PasswordRotation rp = new O365PasswordRotation(info.UPN, info.Credentials);
                                rp.ShowDialog(System.Windows.Forms.Form.ActiveForm);
                            }
                            else
                            {
                                this.o365userlistdialog.ShowNotAvailableBox(info.Address);
                            }

                        }
                        else
                        {
                            this.o365userlistdialog.ShowNotAvailableBox(info.Address);
                        }

                    }
                    else if (info.ActionType == ActionType.ActionTypeUserEnable)
                    {


                        // Enabling follows the same gating and then delegates to EnableUser, which
                        // reads info.UPN and info.Credentials.
                        if (info.Available == true)
                        {
                            if (info.ItemType == O365ListItemType.O365ListItemTypeUser)
                            {
                                this.EnableUser(info);
                            }
                            else
                            {
                                this.o365userlistdialog.ShowNotAvailableBox(info.Address);
                            }

                        }
                        else
                        {
                            this.o365userlistdialog.ShowNotAvailableBox(info.Address);
                        }

                    }
                }


              
            }
            else
            {
                this.o365userlistdialog.ShowNotAvailableBox();
            }
        }



    }

   

    /// <summary>
    /// Plain data holder attached as an action tag to list items; it links the list contents with
    /// the handlers in OnSelectionAction.
    /// </summary>
    public class O365ActionInfo
    {


        /// <summary>
        /// Starts with an empty address and Unknown item and action types; every other field keeps
        /// its default of null or false.
        /// </summary>
        public O365ActionInfo()
        {
            m_path = "";
            m_itemtype = O365ListItemType.O365ListItemTypeUnknown;
            m_actiontype = ActionType.ActionTypeUnknown;
        }



        /// <summary>
        /// Stores Address in m_path; Credentials is not a parameter and stays null until set
        /// through the property.
        /// </summary>
        public O365ActionInfo(string Displayname, string Address, O365ListItemType ItemType, ActionType ActionType, bool Available, string Username, string Password, StringCollection DC, string UserPrincipalName)
        {
            m_path = Address;
            m_itemtype = ItemType;
            m_actiontype = ActionType;
            m_available = Available;

            m_username = Username;
            m_password = Password;
            m_dc = DC;

            m_displayname = Displayname;
           m_upn = UserPrincipalName;




        }

        private string m_path;
        public string Address
        {
            get { return this.m_path; }
            set { this.m_path = value; }
        }


        private string m_displayname;
        public string Displayname
        {
            get { return this.m_displayname; }
            set { this.m_displayname = value; }
        }


        private O365ListItemType m_itemtype;
        public O365ListItemType ItemType
        {
            get { return this.m_itemtype; }
            set { this.m_itemtype = value; }
        }



        private ActionType m_actiontype;
        public ActionType ActionType
        {
            get { return this.m_actiontype; }
            set { this.m_actiontype = value; }
        }



        private bool m_available;
        public bool Available
        {
            get { return this.m_available; }
            set { this.m_available = value; }
        }


        private string m_username;
        public string Username
        {
            get { return this.m_username; }
            set { this.m_username = value; }
        }


        private string m_password;
        public string Password
        {
            get { return this.m_password; }
            set { this.m_password = value; }
        }

        private StringCollection m_dc;
        public StringCollection DomainControllers
        {
            get { return this.m_dc; }
            set { this.m_dc = value; }
        }


        private SnapInLogonCredentials m_credentials;
        public SnapInLogonCredentials Credentials
        {
            get { return this.m_credentials; }
            set { this.m_credentials = value; }
        }



        private string m_upn;
        public string UPN
        {
            get { return this.m_upn; }
            set { this.m_upn = value; }
        }






    }

  

    /// <summary>
    /// Tree node for one recipient list configuration; the view it shows is chosen from the
    /// configuration entry matching ConfigGuid.
    /// </summary>
    internal class O365UserListScopeNode : ScopeNode
    {

        SnapInLogonCredentials m_credentials;
        protected OfficeMasterSnapIn m_parent;


        public string ConfigGuid = "";
        /// <summary>
        /// The base snap-in shows the localized recipient-configuration name; otherwise the fixed
        /// product name is shown.
        /// </summary>
        public O365UserListScopeNode(string ConfigGuid, bool BaseSnapIn) : base(true) 
        {


            if (BaseSnapIn)
            {
                this.DisplayName = GetResourceString("ids_recip_conf");              
            }
            else
            { 
                DisplayName = "OfficeMaster";
            }


            ImageIndex = 22;
            SelectedImageIndex = 22;

         
            // Must be assigned before CreateItems, which reads ConfigGuid to look up the
            // configuration entry.
            this.ConfigGuid = ConfigGuid;

            CreateItems();
        }

        string m_basenode_path = "";

        /// <summary>
        /// Builds one form view description and adds it as the default; each call adds a further
        /// description. With an empty ConfigGuid, or no matching entry, the description is added
        /// without a view or control type.
        /// </summary>
        public void CreateItems()
        {

            FormViewDescription fvd = new FormViewDescription();
            fvd.DisplayName = "Recipient List";


            if (ConfigGuid != "")
            {
                Core.Configuration config = new Core.Configuration();
                config.Load();
                MMCUserListItem item = config.GetItemByUniqueId(this.ConfigGuid);


                if (item != null)
                {
                    // Only an entry with both the AD user configuration and hybrid flags set uses
                    // the AD view; in that case its base node path is also kept.
                    if (item.O365_UseADSUserConfiguration && item.O365_Hybrid)
                    {
                        fvd.ViewType = typeof(ADUserListView);
                        fvd.ControlType = typeof(ADUserListDialog);
                        // The only place this path is set; otherwise
                        // GetExclusiveBasenodeConfigPath returns the empty initial value.
                        m_basenode_path = item.O365_Basenode;
                    }
                    else
                    {
                        fvd.ViewType = typeof(O365UserListView);
                        fvd.ControlType = typeof(O365UserListDialog);
                    }
                }

             }








            this.ViewDescriptions.Add(fvd);
            this.ViewDescriptions.DefaultIndex = 0;
        }

      /// <summary>
      /// Same two-stage lookup as in O365UserListView: satellite resources, then project resources
      /// only if the first throws, then "&lt;?&gt;".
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

        /// <summary>
        /// Stored only through this property; neither the constructor nor the shown methods of this
        /// node read it.
        /// </summary>
        public SnapInLogonCredentials LogonCredentials
        {
            get { return this.m_credentials; }
            set { this.m_credentials = value; }
        }




        /// <summary>
        /// Retrieves whether this scopenode is the recipient configuration Clipboard
        /// and was exclusivly opened from another recipient config basenode.
        /// if so, the Configuration Path is returned, else an empty string.
        /// </summary>
        /// <returns>The Base Clipboard Config Path, else an Empty String</returns>
        public string GetExclusiveBasenodeConfigPath()
        {
            // Filled by CreateItems only in the hybrid AD branch.
            return this.m_basenode_path;
        }

        /// <summary>
        /// Assigned from outside; the list view's logoff action calls through it, so it must be set
        /// before that action runs.
        /// </summary>
        public OfficeMasterSnapIn ParentSnapInInterface
        {
            get { return this.m_parent; }
            set { this.m_parent = value; }
        }




    }






    /// <summary>
    /// Tree node for an organization login; unlike the recipient-list node it needs no
    /// configuration lookup and always shows the same view.
    /// </summary>
    internal class ADSLoginScopeNode : ScopeNode
    {
        protected OfficeMasterSnapIn m_parent;
        public static string RootADSNodeClpId = "OMADSNodeClpBrd";


        private string m_uniqueid = "";
        /// <summary>
        /// The base snap-in gets the localized login-configuration name, otherwise the fixed
        /// product name; the given Guid is kept for the read-only UniqueId.
        /// </summary>
        public ADSLoginScopeNode(string Guid, bool BaseSnapin) : base(true)
        {

            if (BaseSnapin)
            {
                this.DisplayName = GetResourceString("ids_login_conf");

            }
            else
            {
                DisplayName = "OfficeMaster";
            }

            ImageIndex = 23;
            SelectedImageIndex = 23;

            // Always pairs ADSLoginView with ADSLoginNodeDialog and makes this single view the
            // default.
            FormViewDescription fvd = new FormViewDescription();
            fvd.DisplayName = "Organization Login";
            fvd.ViewType = typeof(ADSLoginView);
            fvd.ControlType = typeof(ADSLoginNodeDialog);
            this.ViewDescriptions.Add(fvd);
            this.ViewDescriptions.DefaultIndex = 0;

            m_uniqueid = Guid;
        }









        /// <summary>
        /// Identical fallback chain to the other two lookups: satellite resources, project
        /// resources on exception, then "&lt;?&gt;".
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

        /// <summary>
        /// Read-only; fixed to the Guid passed to the constructor.
        /// </summary>
        public string UniqueId
        {
            get { return this.m_uniqueid; }

        }

        /// <summary>
        /// Not set by the constructor; callers assign it after creating the node.
        /// </summary>
        public OfficeMasterSnapIn ParentSnapInInterface
        {
            get { return this.m_parent; }
            set { this.m_parent = value; }
        }
    
    }



}
