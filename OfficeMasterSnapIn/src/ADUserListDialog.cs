/*
 * Lists the domain's directory recipients in a form view and offers actions for the selected one.
 * Initialize reads the tenant id and credentials from the scope node, decides whether this is a
 * domain node, fills the actions pane and then calls RefreshList. RefreshList searches the current
 * domain with Filter, opens each result on its own connection, and adds a row whose Tag holds an
 * ADActionInfo; a selection change turns that tag into per-action copies. Connect, GetMaxItems and
 * DomainControllers each reload the saved configuration through GetTennantData, so every refresh
 * and every Find sees the current settings. Nothing that touches m_view works until Initialize has
 * run.
 */
using System;
using System.Collections.Specialized;
using System.DirectoryServices;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.OfficeMaster.Core;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// The directory recipient list: users, contacts, groups, public folders and organisational
    /// units of the domain, up to the tenant's maximum. A selected entry offers its actions in the
    /// actions pane; Find opens ADsFindAndConfigure.
    /// </summary>
    public class ADUserListDialog : UserControl, IFormViewControl
    {
        /// <summary>
        /// Matches the five recipient classes but leaves out computer objects, which in Active
        /// Directory also carry objectClass=user.
        /// </summary>
        private const string Filter = "(&(|(objectClass=user)(objectClass=contact)(objectClass=group)(objectClass=publicFolder)(objectClass=organizationalUnit))(!(objectClass=computer)))";

        /// <summary>
        /// Set by Initialize; while it is null, OnSelectionChanged does nothing.
        /// </summary>
        private FormView m_view;
        private ListView m_list = new ListView();
        private ToolStrip m_toolbar = new ToolStrip();
        private Label m_count = new Label();
        /// <summary>
        /// Image positions must match the class array used in RefreshList: 0 user, 1 contact, 2
        /// group, 3 public folder, 4 organisational unit.
        /// </summary>
        private ImageList m_images = new ImageList();
        private string m_guid = "";
        /// <summary>
        /// Only a cloud node sets this; for the local organisation it stays empty and is passed to
        /// the Find dialog that way.
        /// </summary>
        private string m_localconfigpath = "";
        private bool m_domain_node;
        private bool m_cloud;
        private SnapInLogonCredentials m_credentials;

        public ADUserListDialog()
        {
            // The order of these adds fixes the image indices that RefreshList assigns.
            m_images.Images.Add(Properties.Resources.user);
            m_images.Images.Add(Properties.Resources.contact);
            m_images.Images.Add(Properties.Resources.group);
            m_images.Images.Add(Properties.Resources.public_folder);
            m_images.Images.Add(Properties.Resources.ou);

            m_list.Dock = DockStyle.Fill;
            m_list.View = View.Details;
            m_list.FullRowSelect = true;
            m_list.MultiSelect = false;
            // Keeps the selected row highlighted while focus is in the actions pane.
            m_list.HideSelection = false;
            m_list.SmallImageList = m_images;
            // RefreshList fills these three columns in order: the name, the type text and the mail
            // address.
            m_list.Columns.Add(GetResourceString("ids_column_1"), 220);
            m_list.Columns.Add(GetResourceString("ids_column_2"), 120);
            m_list.Columns.Add(GetResourceString("ids_column_3"), 260);
            m_list.SelectedIndexChanged += new EventHandler(OnSelectionChanged);

            m_toolbar.Items.Add(GetResourceString("ids_object_find"), null, new EventHandler(OnFind));
            m_count.Dock = DockStyle.Bottom;
            m_count.Height = 20;
            // The Fill list is added first, so WinForms docks it last and it takes only the space
            // left by the top toolbar and the bottom count label.
            this.Controls.Add(m_list);
            this.Controls.Add(m_toolbar);
            this.Controls.Add(m_count);
            this.Dock = DockStyle.Fill;
        }

        void IFormViewControl.Initialize(FormView parentSelectionFormView)
        {
            m_view = parentSelectionFormView;
            // A hybrid cloud tenant keeps its user settings in the directory: its recipients node
            // is an O365UserListScopeNode, which also names the tenant's base node file.
            O365UserListScopeNode cloudnode = m_view.ScopeNode as O365UserListScopeNode;
            if (cloudnode != null)
            {
                m_cloud = true;
                m_guid = cloudnode.ConfigGuid;
                m_credentials = cloudnode.LogonCredentials;
                m_localconfigpath = cloudnode.GetExclusiveBasenodeConfigPath();
            }
            else
            {
                // A node that is neither O365UserListScopeNode nor UserListScopeNode makes this
                // cast throw.
                UserListScopeNode node = (UserListScopeNode)m_view.ScopeNode;
                m_guid = node.ConfigGuid;
                m_credentials = node.LogonCredentials;
            }

            Fadsi2 basenode = Connect();
            // The domain object is opened only when the global object cannot be, because the &&
            // short-circuits; m_domain_node is true only in that case.
            m_domain_node = !basenode.OpenPrirozaSystemGlobalObject() && basenode.OpenPrirozaDomainSystemObject();

            m_view.ActionsPaneItems.Clear();
            // The string tags identify each action to its handler; for example the
            // maximum-recipients tag is "maxrecip#" followed by the tenant id.
            m_view.ActionsPaneItems.Add(new Action(GetResourceString("ids_refresh"), GetResourceString("ids_refresh"), 11, "refresh"));
            m_view.ActionsPaneItems.Add(new Action(GetResourceString("ids_max_recip"), GetResourceString("ids_max_recip"), 2, "maxrecip#" + m_guid));
            if (m_cloud)
            {
                m_view.ActionsPaneItems.Add(new Action(GetResourceString("ids_logoff"), GetResourceString("ids_logoff_"), 24, "logoff"));
            }
            // This runs last, after m_view is set, so the selection reset at the end of
            // RefreshList reaches the view.
            RefreshList();
        }

        /// <summary>
        /// Loads the configuration anew on each call; callers treat a null result as the local
        /// organisation.
        /// </summary>
        private MMCUserListItem GetTennantData()
        {
            Configuration config = new Configuration();
            config.Load();
            return config.GetItemByUniqueId(m_guid);
        }

        /// <summary>
        /// A tenant's directory is reached with the signed-in account through its domain
        /// controllers; the local organisation, and a cloud tenant using the local directory, with
        /// the logged-on user.
        /// </summary>
        private Fadsi2 Connect()
        {
            Fadsi2 fadsi = new Fadsi2();
            MMCUserListItem item = GetTennantData();
            // All three conditions must hold before the tenant's account, port, domain controllers
            // and global catalogs are applied. A cloud tenant with O365_UseLocalADS set, or any
            // case with no credentials or no tenant item, gets a connection with none of these
            // set.
            if (m_credentials != null && item != null && !(m_cloud && item.O365_UseLocalADS))
            {
                fadsi.SetCredentials(m_credentials.ADSUsername, m_credentials.ADSPassword);
                fadsi.SetPort(item.ADS_Port);
                fadsi.SetDomainControllers(item.ADS_DC);
                fadsi.SetGlobalCatalogServers(item.ADS_GC);
            }
            return fadsi;
        }

        /// <summary>
        /// The maximum is the tenant's, or for the local organisation the one ADMaxItems keeps in
        /// the registry (1000 when none is set).
        /// </summary>
        private int GetMaxItems()
        {
            MMCUserListItem item = GetTennantData();
            if (item != null)
                return item.MaxUsers;
            // A missing key makes OpenSubKey return null, and a missing or non-integer value makes
            // the cast fail; each case throws and ends in the catch.
            try
            {
                return (int)Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Priroza\mmc_config").GetValue("MaxRecipients");
            }
            catch
            {
                return 1000;
            }
        }

        public void RefreshList()
        {
            this.Cursor = Cursors.WaitCursor;
            m_list.Items.Clear();
            Fadsi2 fadsi = Connect();
            // The number of results is capped by GetMaxItems, which is read again on every
            // refresh.
            foreach (string path in fadsi.CreateSearchList(fadsi.GetCurrentDomain(), Filter, SearchScope.Subtree, "LDAP://", GetMaxItems()))
            {
                // Each result gets its own connection, so a path that cannot be opened skips only
                // that row.
                Fadsi2 entry = Connect();
                // Empty paths and objects that fail to open are dropped silently, so the count can
                // be lower than the number of search results.
                if (path == "" || !entry.OpenObject(path))
                    continue;
                string objectclass = entry.GetMainObjectClass();
                string name = entry.GetAttribute("displayName");
                // An empty displayName falls back to the name attribute.
                ListViewItem item = new ListViewItem(name != "" ? name : entry.GetAttribute("name"));
                // Any class outside the five gives -1, which shows the row with no image.
                item.ImageIndex = Array.IndexOf(new string[] { "user", "contact", "group", "publicFolder", "organizationalUnit" }, objectclass);
                item.SubItems.Add(GetTypeText(objectclass));
                item.SubItems.Add(entry.GetAttribute("mail"));
                // The tag keeps the distinguished name and class; OnSelectionChanged copies them
                // into one ADActionInfo per action.
                item.Tag = new ADActionInfo(entry.GetAttribute("distinguishedName"), objectclass, ActionType.ActionTypeUnknown);
                m_list.Items.Add(item);
            }
            // Zero rows show the no-items text instead of 0.
            m_count.Text = m_list.Items.Count > 0 ? m_list.Items.Count.ToString() : GetResourceString("ids_no_items_available");
            // Clearing the items dropped the selection, so the handler is called directly to clear
            // the selection data and its actions; the handler does not use its arguments.
            OnSelectionChanged(null, null);
            this.Cursor = Cursors.Default;
        }

        private string GetTypeText(string ObjectClass)
        {
            switch (ObjectClass)
            {
                case "user": return GetResourceString("ids_list_user");
                case "contact": return GetResourceString("ids_list_contact");
                case "group": return GetResourceString("ids_list_group");
                case "publicFolder": return GetResourceString("ids_list_pfolder");
                // Organisational units, and any other class, are shown as containers.
                default: return GetResourceString("ids_container");
            }
        }

        /// <summary>
        /// The actions of the selected entry: properties for all, the wizard for groups and
        /// containers, the password reset for users.
        /// </summary>
        private void OnSelectionChanged(object sender, EventArgs e)
        {
            if (m_view == null)
                return;
            // The old entry's actions are cleared first, so none of them stay behind when the
            // selection changes or is cleared.
            m_view.SelectionData.ActionsPaneItems.Clear();
            if (m_list.SelectedItems.Count == 0)
            {
                m_view.SelectionData.Clear();
                return;
            }
            ListViewItem selected = m_list.SelectedItems[0];
            ADActionInfo info = (ADActionInfo)selected.Tag;
            // The selection is keyed by the entry's distinguished name.
            m_view.SelectionData.Update(info.Path, false, null, null);
            m_view.SelectionData.DisplayName = selected.Text;
            // Each action carries its own ActionType, so its handler can tell properties, wizard
            // and password reset apart for the same path.
            m_view.SelectionData.ActionsPaneItems.Add(new Action(GetResourceString("ids_properties"), GetResourceString("ids_properties"), 9, new ADActionInfo(info.Path, info.ObjectClass, ActionType.ActionTypeProperties)));
            if (info.ObjectClass == "group" || info.ObjectClass == "organizationalUnit")
                m_view.SelectionData.ActionsPaneItems.Add(new Action(GetResourceString("ids_wizard"), GetResourceString("ids_wizard"), 10, new ADActionInfo(info.Path, info.ObjectClass, ActionType.ActionTypeWizard)));
            if (info.ObjectClass == "user")
                m_view.SelectionData.ActionsPaneItems.Add(new Action(GetResourceString("ids_password_reset"), GetResourceString("ids_password_reset"), 17, new ADActionInfo(info.Path, info.ObjectClass, ActionType.ActionTypePasswordReset)));
        }

        private void OnFind(object sender, EventArgs e)
        {
            // The dialog gets the same account and the tenant's domain controllers; with no tenant
            // item these are empty strings and an empty list.
            ADsFindAndConfigure find = new ADsFindAndConfigure(null, Username, Password, DomainControllers);
            find.InitBrowser(ADRootType.rootDomain, "(|(objectClass=user)(objectClass=contact)(objectClass=group)(objectClass=publicFolder))(!(objectClass=computer))", "");
            find.LocalConfigPath = m_localconfigpath;
            find.DomainNodeConfiguration = m_domain_node;
            find.ShowDialog(this);
        }

        /// <summary>
        /// Clears the rows and ends the cloud session only when a cloud connection exists.
        /// </summary>
        public void Logoff()
        {
            m_list.Items.Clear();
            if (m_credentials != null && m_credentials.O365ServerConnection != null)
                m_credentials.O365ServerConnection.ExitSession();
        }

        public string GetLocalConfigPath()
        {
            return m_localconfigpath;
        }

        public bool IsDomainNode()
        {
            return m_domain_node;
        }

        /// <summary>
        /// Empty rather than null when there are no credentials; Password follows the same rule.
        /// </summary>
        public string Username
        {
            get { return m_credentials != null ? m_credentials.ADSUsername : ""; }
        }

        public string Password
        {
            get { return m_credentials != null ? m_credentials.ADSPassword : ""; }
        }

        /// <summary>
        /// Reloads the configuration on each read and returns an empty collection when the tenant
        /// is not found.
        /// </summary>
        public StringCollection DomainControllers
        {
            get
            {
                MMCUserListItem item = GetTennantData();
                return item != null ? item.ADS_DC : new StringCollection();
            }
        }

        /// <summary>
        /// A new ResourceManager is built on each call. The satellite assembly is tried first, the
        /// built-in resources only when that lookup throws, and "&lt;?&gt;" when both throw.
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
    }
}
