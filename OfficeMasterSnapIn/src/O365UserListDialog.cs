/*
 * Shows a tenant's cloud recipients in an MMC form view and turns the selected row into
 * actions-pane entries. Initialize binds the control to its view, takes the tenant id and sign-in
 * credentials from the scope node, adds the view-wide actions, then fills the list. RefreshList
 * asks the connection for mailboxes, contacts and public folders, and each row's Tag keeps an
 * O365ActionInfo. On selection, that info is copied once per action with its action type and
 * credentials. The tenant helpers reload the saved configuration on every call and feed the Find
 * dialog and outside callers.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.OfficeMaster.Core;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// The cloud recipient list: the tenant's mailboxes, mail contacts and mail public folders,
    /// read through the signed-in connection, up to the tenant's maximum. A selected entry offers
    /// its actions in the actions pane, which O365UserListView carries out; Find opens
    /// MailboxFindAndConfigure.
    /// </summary>
    public class O365UserListDialog : UserControl, IFormViewControl
    {
        /// <summary>
        /// Null until Initialize runs; OnSelectionChanged returns early while it is null, as it is
        /// during the constructor.
        /// </summary>
        private O365UserListView m_view;
        private ListView m_list = new ListView();
        private ToolStrip m_toolbar = new ToolStrip();
        private Label m_count = new Label();
        /// <summary>
        /// AddItems uses the item type's value minus one as the image index, so a type value of 1
        /// shows the first image added below. The order here must follow the O365ListItemType
        /// values.
        /// </summary>
        private ImageList m_images = new ImageList();
        /// <summary>
        /// Empty until Initialize copies the scope node's tenant id; GetTennantData looks the
        /// tenant entry up by it.
        /// </summary>
        private string m_guid = "";
        /// <summary>
        /// When this is null, Connection is null too, and RefreshList then adds no rows.
        /// </summary>
        private SnapInLogonCredentials m_credentials;

        public O365UserListDialog()
        {
            m_images.Images.Add(Properties.Resources.user);
            m_images.Images.Add(Properties.Resources.contact);
            m_images.Images.Add(Properties.Resources.public_folder);

            m_list.Dock = DockStyle.Fill;
            m_list.View = View.Details;
            m_list.FullRowSelect = true;
            m_list.MultiSelect = false;
            m_list.HideSelection = false;
            m_list.SmallImageList = m_images;
            // The widths are in pixels; AddItems fills each row in this order: display name, type
            // text, address.
            m_list.Columns.Add(GetResourceString("ids_column_1"), 220);
            m_list.Columns.Add(GetResourceString("ids_column_2"), 120);
            m_list.Columns.Add(GetResourceString("ids_column_3"), 260);
            // This event fires on deselection as well, which lets the handler clear the actions
            // pane.
            m_list.SelectedIndexChanged += new EventHandler(OnSelectionChanged);

            m_toolbar.Items.Add(GetResourceString("ids_find_recipient"), null, new EventHandler(OnFind));
            m_count.Dock = DockStyle.Bottom;
            m_count.Height = 20;
            // Docking is laid out from the last control added to the first, so the list, added
            // first, fills only what the toolbar (docked top by default) and the bottom label
            // leave.
            this.Controls.Add(m_list);
            this.Controls.Add(m_toolbar);
            this.Controls.Add(m_count);
            this.Dock = DockStyle.Fill;
        }

        void IFormViewControl.Initialize(FormView parentSelectionFormView)
        {
            // Both casts throw if the control is hosted by another view type or under another node
            // type.
            m_view = (O365UserListView)parentSelectionFormView;
            O365UserListScopeNode node = (O365UserListScopeNode)m_view.ScopeNode;
            m_guid = node.ConfigGuid;
            m_credentials = node.LogonCredentials;

            // Clearing first keeps a second Initialize from adding the three entries twice.
            m_view.ActionsPaneItems.Clear();
            m_view.ActionsPaneItems.Add(new Action(GetResourceString("ids_refresh"), GetResourceString("ids_refresh"), 11, "refresh"));
            // The tenant id rides in the tag after '#', so a handler that splits the tag there, as
            // ADUserListView does, knows which tenant to edit.
            m_view.ActionsPaneItems.Add(new Action(GetResourceString("ids_max_recip"), GetResourceString("ids_max_recip"), 2, "maxrecip#" + m_guid));
            m_view.ActionsPaneItems.Add(new Action(GetResourceString("ids_logoff"), GetResourceString("ids_logoff_"), 24, "logoff"));
            RefreshList();
        }

        private MMCUserListItem GetTennantData()
        {
            // The configuration is loaded afresh on each call, so every caller sees the values
            // saved last; callers treat a null result as no tenant entry.
            Configuration config = new Configuration();
            config.Load();
            return config.GetItemByUniqueId(m_guid);
        }

        private O365Connection Connection
        {
            get { return m_credentials != null ? m_credentials.O365ServerConnection : null; }
        }

        public void RefreshList()
        {
            this.Cursor = Cursors.WaitCursor;
            m_list.Items.Clear();
            MMCUserListItem item = GetTennantData();
            // Without a tenant entry the limit is 1000. It caps mailboxes and contacts separately,
            // so up to 2000 rows plus every public folder, which has no limit.
            int max = item != null ? item.MaxUsers : 1000;
            if (Connection != null)
            {
                AddItems(Connection.GetUserMailboxes(null, max), O365ListItemType.O365ListItemTypeUser, "ids_list_user");
                AddItems(Connection.GetContacts(null, max), O365ListItemType.O365ListItemTypeContact, "ids_list_contact");
                AddItems(Connection.GetPublicFolder(null), O365ListItemType.O365ListItemTypePublicFolder, "ids_list_pfolder");
            }
            // The label shows the row count, or the no-items text when the list is empty.
            m_count.Text = m_list.Items.Count > 0 ? m_list.Items.Count.ToString() : GetResourceString("ids_no_items_available");
            // The list was just cleared, so nothing is selected; this call empties the selection's
            // actions pane.
            OnSelectionChanged(null, null);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// A null list (no session) adds nothing.
        /// </summary>
        private void AddItems(List<O365Item> Items, O365ListItemType Type, string TypeText)
        {
            if (Items == null)
                return;
            foreach (O365Item o in Items)
            {
                ListViewItem item = new ListViewItem(o.Displayname);
                item.ImageIndex = (int)Type - 1;
                item.SubItems.Add(GetResourceString(TypeText));
                item.SubItems.Add(o.Address);
                // The row keeps ActionTypeUnknown, because AddAction sets the real type on a copy.
                // A non-null list means Connection, and so m_credentials, was not null.
                item.Tag = new O365ActionInfo(o.Displayname, o.Address, Type, ActionType.ActionTypeUnknown, true, m_credentials.O365Username, m_credentials.O365Password, m_credentials.ADSDCList, o.UserPrincipalName);
                m_list.Items.Add(item);
            }
        }

        /// <summary>
        /// The actions of the selected entry: properties for all, and for users the password
        /// reset, the password rotation and the enabling.
        /// </summary>
        private void OnSelectionChanged(object sender, EventArgs e)
        {
            if (m_view == null)
                return;
            // Cleared first, so actions from the previous selection never linger.
            m_view.SelectionData.ActionsPaneItems.Clear();
            if (m_list.SelectedItems.Count == 0)
            {
                m_view.SelectionData.Clear();
                return;
            }
            ListViewItem selected = m_list.SelectedItems[0];
            O365ActionInfo info = (O365ActionInfo)selected.Tag;
            // The selection data is keyed by the recipient's address.
            m_view.SelectionData.Update(info.Address, false, null, null);
            m_view.SelectionData.DisplayName = selected.Text;
            AddAction(info, ActionType.ActionTypeProperties, "ids_properties", 9);
            if (info.ItemType == O365ListItemType.O365ListItemTypeUser)
            {
                AddAction(info, ActionType.ActionTypePasswordReset, "ids_password_reset", 17);
                AddAction(info, ActionType.ActionTypePasswordRotation, "ids_password_rotation", 25);
                AddAction(info, ActionType.ActionTypeUserEnable, "ids_user_enable", 19);
            }
        }

        private void AddAction(O365ActionInfo Info, ActionType Type, string Text, int Image)
        {
            // A fresh copy per action gives each pane entry its own ActionType while the row's Tag
            // stays unchanged.
            O365ActionInfo action = new O365ActionInfo(Info.Displayname, Info.Address, Info.ItemType, Type, Info.Available, Info.Username, Info.Password, Info.DomainControllers, Info.UPN);
            action.Credentials = m_credentials;
            m_view.SelectionData.ActionsPaneItems.Add(new Action(GetResourceString(Text), GetResourceString(Text), Image, action));
        }

        private void OnFind(object sender, EventArgs e)
        {
            // Connection may be null here when there is no sign-in.
            MailboxFindAndConfigure find = new MailboxFindAndConfigure(Connection);
            find.LocalConfigPath = GetLocalConfigPath();
            find.DomainNodeConfiguration = IsDomainNode();
            find.O365Credentials = m_credentials;
            find.EwsCredentials = GetEWSCredentials();
            // Without credentials the dialog gets an empty domain controller list rather than
            // null.
            find.DC = m_credentials != null ? m_credentials.ADSDCList : new StringCollection();
            find.ShowDialog(this);
        }

        public void Logoff()
        {
            // The rows go first, so nothing stays listed once the session is closed.
            m_list.Items.Clear();
            if (Connection != null)
                Connection.ExitSession();
        }

        /// <summary>
        /// The base node file of the tenant, or "" when its base node is in the directory.
        /// </summary>
        public string GetLocalConfigPath()
        {
            MMCUserListItem item = GetTennantData();
            // With no entry, or with the base node in the directory, the result is ""; otherwise
            // it is O365_Basenode. Example: UseADSBasenode false and Basenode "x.cfg" gives
            // "x.cfg".
            return item == null || item.O365_UseADSBasenode ? "" : item.O365_Basenode;
        }

        /// <summary>
        /// With the base node in the directory, the domain's base node counts only where the
        /// directory has no global one.
        /// </summary>
        public bool IsDomainNode()
        {
            MMCUserListItem item = GetTennantData();
            if (item == null || !item.O365_UseADSBasenode)
                return false;
            Fadsi2 basenode = new Fadsi2();
            // Only a tenant that does not use the local directory gets explicit directory
            // credentials and domain controllers.
            if (!item.O365_UseLocalADS)
            {
                basenode.SetCredentials(m_credentials.ADSUsername, m_credentials.ADSPassword);
                basenode.SetDomainControllers(item.ADS_DC);
            }
            // The && stops early: if the global object opens, the result is false and the domain
            // object is not tried. If global fails and domain opens, the result is true.
            return !basenode.OpenPrirozaSystemGlobalObject() && basenode.OpenPrirozaDomainSystemObject();
        }

        public SnapInLogonCredentials GetO365Credentials()
        {
            return m_credentials;
        }

        /// <summary>
        /// The tenant's mail service as the signed-in account reaches it; a tenant with a base
        /// node file signs in with OAuth2, for the tenant id its connector keeps.
        /// </summary>
        public EWSCredentials GetEWSCredentials()
        {
            EWSCredentials ews = new EWSCredentials();
            MMCUserListItem item = GetTennantData();
            if (item == null)
                return ews;
            ews.EWSServer = item.O365_uri;
            ews.EWSSSL = item.O365_SSL;
            // The flag is inverted: O365_Cert true means certificates are checked, so IgnoreCert
            // is false.
            ews.EWSIgnoreCert = !item.O365_Cert;
            ews.EWSServiceUser = m_credentials.O365Username;
            ews.EWSPassword = item.O365_Password; // the sign-in keeps no cloud password; the tenant's entry does
            // OAuth2 follows GetLocalConfigPath, which reloads the configuration once more.
            ews.EWSUseOAuth2 = GetLocalConfigPath() != "";
            // Without a connector the tenant id stays unset.
            if (item.O365_Connector != "")
            {
                ConfigurationPath connector = new ConfigurationPath(item.O365_Connector);
                connector.OpenChapter(item.O365_ConnectorName);
                ews.EWSTenantId = connector.GetPrirozaAttribute("TID");
            }
            return ews;
        }

        public void ShowNotAvailableBox()
        {
            ShowNotAvailableBox(GetResourceString("ids_no_address"));
        }

        public void ShowNotAvailableBox(string Address)
        {
            // The not-available text is a format string whose {0} receives the address.
            MessageBox.Show(this, string.Format(GetResourceString("ids_not_available"), Address), GetResourceString("ids_user_control"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private string GetResourceString(string str)
        {
            // ResourceManager.GetString gives null for a missing key instead of throwing. The
            // fallback and "<?>" therefore apply only when a resource set cannot be found, and a
            // missing key returns null.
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
    }
}
