/*
 * Implements a modal dialog for searching a directory for objects by name or by phone, fax and SMS
 * address fragments, and for opening their property dialogs. The caller builds the form, may set
 * Headline, LocalConfigPath and DomainNodeConfiguration, and then calls InitBrowser, which
 * resolves a root DN and runs LoadDialog to fill the scope combo box, label texts and sort state.
 * The scope list always starts with a bold Global Catalog entry; domains come either from a
 * supplied DomainList or from a BackgroundWorker whose progress events add them on the UI thread.
 * OnFind builds an escaped LDAP filter, queries the selected scope and fills the result list with
 * ADFindAndConfigureItem rows. OnOK stores the selected row's path, which GetObjectPath,
 * GetAccountName and GetObjectAttribute later read once the dialog has returned.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Data;
using System.Text;
using System.DirectoryServices;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Runtime.InteropServices;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    public partial class ADsFindAndConfigure : Form
    {
        /// <summary>
        /// Passed unchanged to the property dialogs and the wizard that this form opens.
        /// </summary>
        bool m_domain_node = false;
        /// <summary>
        /// Becomes the window title in LoadDialog only when it is non-empty, so Headline must be
        /// set before InitBrowser.
        /// </summary>
        string m_headline = "";

        string m_rootDN = "";
        /// <summary>
        /// Path of the row chosen when OK was pressed; it is "" when nothing was selected, and it
        /// is the input for GetAccountName, GetObjectAttribute and GetDomainMembership.
        /// </summary>
        string m_ObjectPath = "";
        string m_iAddress = "";

        /// <summary>
        /// Extra LDAP clause appended inside the outer AND of every search filter built in OnFind,
        /// so it narrows each search.
        /// </summary>
        string m_searchfilter = "";

        ADRootType m_rootType;

        string m_localconfigpath = "";

        /// <summary>
        /// An empty user name means no credentials or domain controllers are passed to Fadsi2
        /// anywhere in this class.
        /// </summary>
        string m_username = "";
        string m_password = "";

        /// <summary>
        /// Domain controller list handed to every Fadsi2 instance and child dialog, and only when a
        /// user name is set.
        /// </summary>
        StringCollection m_dc = new StringCollection();

        /// <summary>
        /// Icons addressed by index; ADScopeItem.ImageIndex values refer to the positions added in
        /// the constructors, and -1 means no icon.
        /// </summary>
        ImageList m_imageList;

        // struct for header control
        private struct HDITEM
        {
            /// <summary>
            /// Sequential layout matching the native header item structure; only mask and fmt are
            /// used here, to read and write a column's format bits.
            /// </summary>
            public int mask;
            public int cxy;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pszText;
            public IntPtr hbm;
            public int cchTextMax;
            public int fmt;
            public int lParam;
            public int iImage;
            public int iOrder;
        };

        // constants for header control
        const int HDI_FORMAT = 0x0004;
        const int HDF_LEFT = 0x0000;
        const int HDF_STRING = 0x4000;
        /// <summary>
        /// HDF_SORTUP and HDF_SORTDOWN are the header format bits that draw the sort arrow, and
        /// OnColumnClick keeps at most one of them set on a column.
        /// </summary>
        const int HDF_SORTUP = 0x0400;
        const int HDF_SORTDOWN = 0x0200;

        /// <summary>
        /// LVM_GETHEADER returns the list view's header control handle; HDM_GETITEM and HDM_SETITEM
        /// read and write one header item, with the column index passed as wParam.
        /// </summary>
        const int LVM_GETHEADER = 0x1000 + 31;
        const int HDM_GETITEM = 0x1200 + 11;
        const int HDM_SETITEM = 0x1200 + 12;

        // import for header control
        [DllImport("user32.dll")]
        static extern IntPtr SendMessage(IntPtr hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Same native entry point declared with a ref struct parameter, so the marshaller passes a
        /// pointer to the HDITEM and copies back what the header control writes into it.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        static extern IntPtr SendMessageITEM(IntPtr Handle, Int32 msg, IntPtr wParam, ref HDITEM lParam);

        /// <summary>
        /// Created in SetScopeList only when no external domain list was supplied is not
        /// guaranteed; it is created on every SetScopeList call but only started when
        /// m_external_domainlist is null.
        /// </summary>
        BackgroundWorker m_scopeworker = null;
        /// <summary>
        /// When null, domains are enumerated in the background; when set, its available entries
        /// fill the scope list directly.
        /// </summary>
        DomainList m_external_domainlist = null;

        ListViewColumnSorter m_lvwColumnSorter;

        /// <summary>
        /// Column currently showing the sort arrow; it starts at 0, so the first OnColumnClick has
        /// no other column to clear.
        /// </summary>
        int m_col = 0;


        /// <summary>
        /// Constructor for callers that already hold a domain list and credentials; the image list
        /// must be filled before InitializeComponent so the indices match what OnDrawScope expects.
        /// </summary>
        public ADsFindAndConfigure(DomainList   Domainlist,
                                   string       Username,
                                   string       Password,
                                   StringCollection DC) 
        {
            m_external_domainlist = Domainlist;

            m_username = Username;
            m_password = Password;
            m_dc = DC;

            m_imageList = new ImageList();
            m_imageList.ColorDepth = ColorDepth.Depth8Bit;
            m_imageList.TransparentColor = Color.White;

            m_imageList.Images.Add(Properties.Resources.adm);    //0
            m_imageList.Images.Add(Properties.Resources.folder); //1
            m_imageList.Images.Add(Properties.Resources.serversmallpic); //2
            m_imageList.Images.Add(Properties.Resources.conn_small); //3
            m_imageList.Images.Add(Properties.Resources.computer);   //4
            m_imageList.Images.Add(Properties.Resources.priv);   //5
            m_imageList.Images.Add(Properties.Resources.domain);   //6
            m_imageList.Images.Add(Properties.Resources.group); //7
            m_imageList.Images.Add(Properties.Resources.org);   //8
            m_imageList.Images.Add(Properties.Resources.rg);    //9
            m_imageList.Images.Add(Properties.Resources.storegroup); //10
            m_imageList.Images.Add(Properties.Resources.pub);    //11
            m_imageList.Images.Add(Properties.Resources.ad_domain); //12
            m_imageList.Images.Add(Properties.Resources.ou);        //13
            m_imageList.Images.Add(Properties.Resources.user);      //14
            m_imageList.Images.Add(Properties.Resources.recipient);    //15
            m_imageList.Images.Add(Properties.Resources.mailbox);       //16
            m_imageList.Images.Add(Properties.Resources.contact);      //17
            m_imageList.Images.Add(Properties.Resources.distgroup);     //18
            m_imageList.Images.Add(Properties.Resources.public_folder); //19

            InitializeComponent();
        }

        /// <summary>
        /// Constructor without credentials or a domain list, which leaves the domain list null so
        /// SetScopeList enumerates domains on a background thread.
        /// </summary>
        public ADsFindAndConfigure() 
        {
            m_imageList = new ImageList();
            m_imageList.ColorDepth = ColorDepth.Depth8Bit;
            m_imageList.TransparentColor = Color.White;

            m_imageList.Images.Add(Properties.Resources.adm);    //0
            m_imageList.Images.Add(Properties.Resources.folder); //1
            m_imageList.Images.Add(Properties.Resources.serversmallpic); //2
            m_imageList.Images.Add(Properties.Resources.conn_small); //3
            m_imageList.Images.Add(Properties.Resources.computer);   //4
            m_imageList.Images.Add(Properties.Resources.priv);   //5
            m_imageList.Images.Add(Properties.Resources.domain);   //6
            m_imageList.Images.Add(Properties.Resources.group); //7
            m_imageList.Images.Add(Properties.Resources.org);   //8
            m_imageList.Images.Add(Properties.Resources.rg);    //9
            m_imageList.Images.Add(Properties.Resources.storegroup); //10
            m_imageList.Images.Add(Properties.Resources.pub);    //11
            m_imageList.Images.Add(Properties.Resources.ad_domain); //12
            m_imageList.Images.Add(Properties.Resources.ou);        //13
            m_imageList.Images.Add(Properties.Resources.user);      //14
            m_imageList.Images.Add(Properties.Resources.recipient);    //15
            m_imageList.Images.Add(Properties.Resources.mailbox);       //16
            m_imageList.Images.Add(Properties.Resources.contact);      //17
            m_imageList.Images.Add(Properties.Resources.distgroup);     //18
            m_imageList.Images.Add(Properties.Resources.public_folder); //19

            InitializeComponent();
        }

        public string LocalConfigPath
        {
            get
            {
                return m_localconfigpath;
            }
            set
            {
                m_localconfigpath = value;
            }
        }

        public bool DomainNodeConfiguration
        {
            get
            {
                return m_domain_node;
            }
            set
            {
                m_domain_node = value;
            }
        }

        /// <summary>
        /// Looks the key up in the satellite resource set first and only falls back to the project
        /// resources when that lookup throws; "&lt;?&gt;" is returned when both throw.
        /// </summary>
        public string GetResourceString(string str)
        {
            ResourceManager rm1 = new ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", this.GetType().Assembly);
            ResourceManager rm2 = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;

            try
            {
                return rm1.GetString(str);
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

        /// <summary>
        /// Must be called once before the dialog is shown; it binds the icons to the result list,
        /// stores the search settings, resolves a root DN over LDAP, which may block on the
        /// network, and then builds the dialog contents.
        /// </summary>
        public void InitBrowser(ADRootType Type, string SearchFilter, string SyncDN)
        {
            m_result_list.SmallImageList = m_imageList;
            m_rootType = Type;
            m_searchfilter = SearchFilter;
            m_iAddress = SyncDN;
            m_rootDN = GetSpecialDN(Type);

            LoadDialog();
        }

        /// <summary>
        /// Restores size, position and scope selection saved by SetConfiguration; every value is
        /// read before any is applied, so a missing value skips all of them through the catch.
        /// </summary>
        private void PreconfigureSettings()
        {
            try
            {
                Microsoft.Win32.RegistryKey regConfig = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Priroza\\mmc_config\\finder");
                int        width = (int)regConfig.GetValue("Width");
                int        height = (int)regConfig.GetValue("Height");
                int        x_coord = (int)regConfig.GetValue("XCoordinate");
                int        y_coord = (int)regConfig.GetValue("YCoordinate");
                int        domain_index = (int)regConfig.GetValue("DomainIndex");
                
                this.Width = width;
                this.Height = height;

                this.Location = new Point(x_coord, y_coord);
                // Applied last because the saved index can exceed the items loaded so far, for
                // example while domains are still arriving from the worker, and the resulting
                // exception then only loses the selection.
                m_scope.SelectedIndex = domain_index;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Saves the window size, position and selected scope index under the current user's finder
        /// key; called from both OnOK and OnFind, and all errors are ignored.
        /// </summary>
        private void SetConfiguration()
        {
            try
            {
                Microsoft.Win32.RegistryKey regConfig = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\Priroza\\mmc_config\\finder");

                regConfig.SetValue("Width", this.Width);
                regConfig.SetValue("Height", this.Height);
                regConfig.SetValue("XCoordinate", this.Location.X);
                regConfig.SetValue("YCoordinate", this.Location.Y);
                regConfig.SetValue("DomainIndex", m_scope.SelectedIndex);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads the domain enumeration timeout in seconds; a stored 30 is returned as 30, a stored
        /// 0 or 75 becomes 10, and a missing key or value makes the cast or lookup throw so 2 is
        /// returned.
        /// </summary>
        private int GetTimeoutValue()
        {
            try
            {
                Microsoft.Win32.RegistryKey regConfig = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Priroza\\mmc_config");
                int        timeout = (int)regConfig.GetValue("TimeoutSec");

                if (timeout <= 0 || timeout > 60)
                    timeout = 10;

                return timeout;
            }
            catch
            {
                return 2;
            }
        }

        /// <summary>
        /// Shows or hides the hint label shown while the domain list is being built.
        /// </summary>
        private void EnableSearchHint(bool Enable)
        { 
            m_search_text.Text = GetResourceString("ids_domain_search");
            m_search_text.Visible = Enable;
            m_search_text.Invalidate();
        }

        /// <summary>
        /// Resets the progress range, disables scope and OK while domains load, and always puts the
        /// Global Catalog entry first at index 0.
        /// </summary>
        private void SetScopeList()
        {
            m_progress.Maximum = 100;

            if (m_external_domainlist == null)
                EnableSearchHint(true);

            m_scope.Enabled = false;
            m_ok.Enabled = false;

            m_scopeworker = new BackgroundWorker();
            m_scopeworker.WorkerReportsProgress = true;
            // Events are wired before RunWorkerAsync so that no progress or completion event can
            // be missed.
            m_scopeworker.ProgressChanged += new ProgressChangedEventHandler(m_scopeworker_progress);
            m_scopeworker.DoWork += new DoWorkEventHandler(m_scopeworker_threadproc);
            m_scopeworker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_scopeworker_finished);

            int timeout = GetTimeoutValue();

            ADScopeItem item = new ADScopeItem();
            // The GC flag makes OnFind search the Global Catalog and makes OnDrawScope draw this
            // entry in bold.
            item.GC = true;
            item.DisplayText = "Global Catalog";
            m_scope.Items.Add(item);
            m_scope.SelectedIndex = 0;
            m_scope.Invalidate();

            if (m_external_domainlist == null)
            {
                // The timeout travels to the worker as e.Argument and is cast back to int there.
                m_scopeworker.RunWorkerAsync(timeout);
            }
            else
            {
                // Only entries marked Available are offered; the loop runs on the UI thread, so
                // the controls are enabled right after it.
                foreach (DomainListItem domainlistitem in m_external_domainlist)
                {
                    if (domainlistitem.Available)
                    {
                        ADScopeItem new_item = new ADScopeItem(domainlistitem.Name);
                        m_scope.Items.Add(new_item);
                    }
                }

                m_scope.Enabled = true;
                m_ok.Enabled = true;

                EnableSearchHint(false);
            }
        }

        /// <summary>
        /// Runs on a worker thread and must not touch controls; each found domain is passed back
        /// through ReportProgress so m_scopeworker_progress adds it on the UI thread.
        /// </summary>
        private void m_scopeworker_threadproc(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            ADDomainEx       enum_domain = new ADDomainEx();
            int              timeout = (int)e.Argument;

            // The first report carries no item and only moves the progress bar, so the bar
            // advances even if enumeration takes a long time or finds nothing.
            worker.ReportProgress(0, null);

            foreach (DomainListItem domainlistitem in enum_domain.GetDomainList(timeout))
            {
                if (domainlistitem.Available)
                {
                    ADScopeItem new_item = new ADScopeItem(domainlistitem.Name);
                    worker.ReportProgress(0, new_item);
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread after enumeration ends or throws, resets the bar and re-enables
        /// the controls disabled in SetScopeList.
        /// </summary>
        private void m_scopeworker_finished(object sender, RunWorkerCompletedEventArgs e)
        {
            m_progress.Value = 0;

            m_scope.Enabled = true;
            m_ok.Enabled = true;

            EnableSearchHint(false);
        }

        /// <summary>
        /// Ignores the reported percentage and instead adds 10 per report, capped at 95; for
        /// example ten reports take the bar from 0 to 95, never to 100, until the finished handler
        /// resets it to 0.
        /// </summary>
        private void m_scopeworker_progress(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState != null)
            {
                ADScopeItem new_item = (ADScopeItem)e.UserState;
                m_scope.Items.Add(new_item);
            }

            int progress = m_progress.Value;

            progress += 10;

            if (progress > 95)
                progress = 95;

            m_progress.Value = progress;
            m_progress.Invalidate();
        }

        /// <summary>
        /// Order matters: SetScopeList must add the Global Catalog item before PreconfigureSettings
        /// restores a saved index, and the sorter must exist before InitializeSort calls
        /// OnColumnClick.
        /// </summary>
        private void LoadDialog()
        {
            if (m_headline.Length > 0)
            {
                this.Text = m_headline;
            }

            // The Find button stays disabled until OnNameChanged sees text in the name box.
            m_find_button.Enabled = false;

            SetScopeList();

            m_label_name.Text = GetResourceString("ids_name") + ":";
            m_label_scope.Text = GetResourceString("ids_scope") + ":";
            m_search_label.Text = GetResourceString("ids_search");
            m_find_button.Text = GetResourceString("ids_find");

            // Column indices 0 to 6 follow the order of the column headers added to m_result_list
            // in InitializeComponent.
            m_result_list.Columns[0].Text = GetResourceString("ids_name");
            m_result_list.Columns[1].Text = GetResourceString("ids_description");
            m_result_list.Columns[2].Text = GetResourceString("ids_location");

            m_result_list.Columns[3].Text = GetResourceString("ids_faxaddress");
            m_result_list.Columns[4].Text = GetResourceString("ids_smsaddress");
            m_result_list.Columns[5].Text = GetResourceString("ids_voxaddress");
            m_result_list.Columns[6].Text = GetResourceString("ids_mailadddress");

            m_lvwColumnSorter = new ListViewColumnSorter();
            m_result_list.ListViewItemSorter = m_lvwColumnSorter;

            InitializeSort();
            PreconfigureSettings();
        }

        /// <summary>
        /// Simulates a click on column 0 so the sorter is set up and the header arrow is drawn
        /// before any search has run.
        /// </summary>
        private void InitializeSort()
        {
            ColumnClickEventArgs e = new ColumnClickEventArgs(0);

            OnColumnClick(m_result_list, e);

            if (m_result_list.Items.Count > 0)
                m_result_list.Items[0].Selected = true;
        }

        /// <summary>
        /// Clicking the sorted column again flips between ascending and descending; clicking
        /// another column sorts it ascending, removes the arrow from the previous column and draws
        /// it on the new one.
        /// </summary>
        private void OnColumnClick(object sender, ColumnClickEventArgs e)
        {   
            int prev_col = m_col;

            m_col = e.Column;

            // The header handle is needed because the sort arrow is a format bit on a native
            // header item, not a ListView property.
            IntPtr header = SendMessage(m_result_list.Handle, LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero);

            IntPtr curr = new IntPtr(m_col);
            IntPtr prev = new IntPtr(prev_col);

            if (e.Column == m_lvwColumnSorter.SortColumn)
            {
                if (m_lvwColumnSorter.Order == SortOrder.Ascending)
                    m_lvwColumnSorter.Order = SortOrder.Descending;
                else
                    m_lvwColumnSorter.Order = SortOrder.Ascending;
            }
            else
            {
                m_lvwColumnSorter.SortColumn = e.Column;
                m_lvwColumnSorter.Order = SortOrder.Ascending;
            }

            HDITEM hitem = new HDITEM();

            // Clearing both arrow bits on the previous column keeps exactly one column showing an
            // arrow.
            if (m_col != prev_col)
            {
                hitem.mask = HDI_FORMAT;
                SendMessageITEM(header, HDM_GETITEM, prev, ref hitem);
                hitem.fmt &= ~(HDF_SORTDOWN | HDF_SORTUP);
                SendMessageITEM(header, HDM_SETITEM, prev, ref hitem);
            }

            // A fresh struct keeps format bits read from the previous column out of the current
            // one.
            hitem = new HDITEM();

            hitem.mask = HDI_FORMAT;
            SendMessageITEM(header, HDM_GETITEM, curr, ref hitem);

            // For example, a fmt of HDF_STRING (0x4000) sorted ascending becomes 0x4400, and
            // descending becomes 0x4200.
            if (m_lvwColumnSorter.Order == SortOrder.Ascending)
            {
                hitem.fmt &= ~HDF_SORTDOWN;
                hitem.fmt |= HDF_SORTUP;
            }
            else
            {
                hitem.fmt &= ~HDF_SORTUP;
                hitem.fmt |= HDF_SORTDOWN;
            }

            SendMessageITEM(header, HDM_SETITEM, curr, ref hitem);

            m_col = e.Column;

            m_result_list.ListViewItemSorter = m_lvwColumnSorter;
            m_result_list.Sort();
            m_result_list.Invalidate();
        }

        /// <summary>
        /// Resolves the root DN for InitBrowser through a new Fadsi2 context; the organisation and
        /// admin-group cases search the configuration context for one object of the given class,
        /// the domain case asks for the root domain name, and every other type returns the
        /// configuration context itself.
        /// </summary>
        private string GetSpecialDN(ADRootType Type)
        {
            if (Type == ADRootType.rootOrganisation)
            {
                Fadsi2 LdapConfigurationContext = new Fadsi2();

                if (m_username != "")
                {
                    LdapConfigurationContext.SetCredentials(m_username, m_password);
                    LdapConfigurationContext.SetDomainControllers(m_dc);
                }

                string SearchBase = LdapConfigurationContext.GetConfigurationContext();
                string Filter = "(|(objectClass=msExchOrganizationContainer))";

                return LdapConfigurationContext.FindSingleObject(SearchBase, Filter);
            }
            else if (Type == ADRootType.rootDomain)
            {
                Fadsi2 LdapRootDomainContext = new Fadsi2();

                if (m_username != "")
                {
                    LdapRootDomainContext.SetCredentials(m_username, m_password);
                    LdapRootDomainContext.SetDomainControllers(m_dc);
                }

                return LdapRootDomainContext.GetRootDomainName();
            }
            else if (Type == ADRootType.rootAdmGroups)
            {
                Fadsi2 LdapConfigurationContext = new Fadsi2();

                if (m_username != "")
                {
                    LdapConfigurationContext.SetCredentials(m_username, m_password);
                    LdapConfigurationContext.SetDomainControllers(m_dc);
                }

                string SearchBase = LdapConfigurationContext.GetConfigurationContext();
                string Filter = "(|(objectClass=msExchAdminGroupContainer))";

                return LdapConfigurationContext.FindSingleObject(SearchBase, Filter);
            }
            else
            {
                Fadsi2 LdapDefaultNamingContext = new Fadsi2();

                if (m_username != "")
                {
                    LdapDefaultNamingContext.SetCredentials(m_username, m_password);
                    LdapDefaultNamingContext.SetDomainControllers(m_dc);
                }

                return LdapDefaultNamingContext.GetConfigurationContext();
            }
        }

        public string Headline
        {
            set
            {
                m_headline = value;
            }
            get
            {
                return m_headline;
            }
        }

        /// <summary>
        /// Records the selected row's path, or "" when nothing is selected, saves the window
        /// settings and sets DialogResult, which closes the modal dialog.
        /// </summary>
        private void OnOK(object sender, EventArgs e)
        {
            m_ObjectPath = "";

            if (m_result_list.SelectedItems.Count > 0)
            {
                ADFindAndConfigureItem item = (ADFindAndConfigureItem)m_result_list.SelectedItems[0];

                if (item != null)
                    m_ObjectPath = item.Path;
            }

            SetConfiguration();

            this.DialogResult = DialogResult.OK;
        }

        private void OnCancel(object sender, EventArgs e)
        {
            m_ObjectPath = "";

            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Keeps Find enabled only while the name box holds at least one character.
        /// </summary>
        private void OnNameChanged(object sender, EventArgs e)
        {
            if (m_name.Text.Length > 0)
                m_find_button.Enabled = true;
            else
                m_find_button.Enabled = false;
        }

        /// <summary>
        /// Disables the tabs and OK while the synchronous LDAP search runs on the UI thread and
        /// re-enables them afterwards; results replace the previous list.
        /// </summary>
        private void OnFind(object sender, EventArgs e)
        {
            SetConfiguration();

            m_result_list.Items.Clear();
            m_tabpages.Enabled = false;
            m_ok.Enabled = false;

            Fadsi2 ldap = new Fadsi2();

            if (m_username != "")
            {
                ldap.SetCredentials(m_username, m_password);
                ldap.SetDomainControllers(m_dc);
            }

            ADScopeItem item = (ADScopeItem)m_scope.SelectedItem;

            if (item != null) 
            {
                string domain = m_name.Text;
                
                // With an empty name this filter matches any object having a cn, DisplayName or
                // samAccountName, still limited by m_searchfilter.
                string filter = "(&(|(cn=*)(DisplayName=*)(samAccountName=*))" +
                                m_searchfilter + ")";

                // User-typed wildcards are stripped so that only the wildcards added below apply;
                // for example "a*b(" becomes "ab(" and, after escaping, "ab\28".
                if (domain.Contains("*"))
                    domain = domain.Replace("*", "");

                // Escaping after stripping keeps parentheses and backslashes in the name from
                // changing the structure of the filter.
                domain = EscapeLdapFilterValue(domain);

                if (domain.Length > 0)
                {
                    // Name-like attributes and fax, SMS and voice proxy addresses match the text
                    // anywhere, while the telephone and fax number attributes only match numbers
                    // ending with it.
                    filter = "(&(|(cn=*" + domain + "*)(DisplayName=*" + domain + "*)" +
                                "(proxyaddresses=fax:*" + domain + "*)(proxyaddresses=sms:*" + domain + "*)(proxyaddresses=vox:*" + domain + "*)" +
                                "(telephoneNumber=*" + domain + ")(facsimileTelephoneNumber=*" + domain + ")" +
                                "(DisplayName=*" + domain + "*)(samAccountName=*" + domain + "*))" +
                                m_searchfilter + ")";
                }

                string[] searchlist;

                // A Global Catalog scope searches the whole forest with the GC prefix; a domain
                // scope searches from that domain's path with the LDAP prefix.
                if (item.GC == true)
                    searchlist = ldap.CreateSearchList("GC:", filter, SearchScope.Subtree, "GC://", 1000);
                else
                    searchlist = ldap.CreateSearchList(item.Path, filter, SearchScope.Subtree, "LDAP://", 1000);

                if (searchlist.Length > 0)
                {
                    foreach (string search in searchlist)
                    {
                        AddResultListItem(search);
                    }
                }
            }

            m_tabpages.Enabled = true;
            m_ok.Enabled = true;
        }

        /// <summary>
        /// Applies the LDAP filter escape sequences for backslash, parentheses and NUL; asterisks
        /// are left alone because OnFind removes them beforehand.
        /// </summary>
        private static string EscapeLdapFilterValue(string Value)
        {
            StringBuilder escaped = new StringBuilder();

            foreach (char ch in Value)
            {
                switch (ch)
                {
                    case '\\': escaped.Append("\\5c"); break;
                    case '(': escaped.Append("\\28"); break;
                    case ')': escaped.Append("\\29"); break;
                    case '\0': escaped.Append("\\00"); break;
                    default: escaped.Append(ch); break;
                }
            }

            return escaped.ToString();
        }

        /// <summary>
        /// The item is given the credentials and controllers so it can read its own columns,
        /// ObjectClass and Path.
        /// </summary>
        private void AddResultListItem(string FullPathWithPrefix)
        {
            ADFindAndConfigureItem item = new ADFindAndConfigureItem(FullPathWithPrefix, m_username, m_password, m_dc);

            m_result_list.Items.Add(item);
        }

        /// <summary>
        /// Opens the property dialog matching the row's object class, modal and owned by this form;
        /// other classes are ignored.
        /// </summary>
        private void OnResultDoubleClick(object sender, EventArgs e)
        {
            ADFindAndConfigureItem selected_item = (ADFindAndConfigureItem)m_result_list.SelectedItems[0];

            if (selected_item != null)
            {
                switch (selected_item.ObjectClass)
                {
                    case "user":
                        UserProperties user_properties = new UserProperties(selected_item.Path, ADListItemType.ADListItemTypeUser,
                                                                            m_localconfigpath, m_domain_node, m_username, m_password, m_dc);
                        user_properties.TopMost = true;

                        user_properties.ShowDialog(this);
                        break;

                    case "contact":
                        UserProperties contact_properties = new UserProperties(selected_item.Path, ADListItemType.ADListItemTypeContact,
                                                                               m_localconfigpath, m_domain_node, m_username, m_password, m_dc);
                        contact_properties.TopMost = true;

                        contact_properties.ShowDialog(this);
                        break;

                    case "publicFolder":
                        UserProperties public_properties = new UserProperties(selected_item.Path, ADListItemType.ADListItemTypePublicFolder,
                                                                              m_localconfigpath, m_domain_node, m_username, m_password, m_dc);
                        public_properties.TopMost = true;

                        public_properties.ShowDialog(this);
                        break;

                    case "group":
                        GroupProperties group_properties = new GroupProperties(selected_item.Path,
                                                                               m_localconfigpath, m_domain_node, m_username, m_password, m_dc);
                        group_properties.TopMost = true;

                        group_properties.ShowDialog(this);
                        break;
                }
            }
        }

        /// <summary>
        /// Owner-draw handler for the scope combo box; the Global Catalog entry is bold, a selected
        /// row gets the highlight background with white text, and text moves right by the icon
        /// width when the item has an icon.
        /// </summary>
        private void OnDrawScope(object sender, DrawItemEventArgs ea)
        {
            Rectangle r = ea.Bounds;

            try
            {
                Size imageSize = m_imageList.ImageSize;

                // An index of -1, drawn when nothing is selected, makes this indexer throw and
                // sends drawing to the catch block.
                ADScopeItem item = (ADScopeItem)m_scope.Items[ea.Index];
                FontStyle   style = FontStyle.Regular;

                if (item.GC == true)
                    style |= FontStyle.Bold;

                if (m_scope.DroppedDown == true)
                {
                    if ((ea.State & DrawItemState.Selected) == DrawItemState.Selected)
                    {
                        ea.DrawBackground();
                        ea.DrawFocusRectangle();

                        if (item.ImageIndex != -1)
                        {
                            m_imageList.Draw(ea.Graphics, r.Left, r.Top, item.ImageIndex);
                            ea.Graphics.DrawString(item.DisplayText, new Font(item.FontFace, 8, style), new SolidBrush(Color.White), r.Left + imageSize.Width, r.Top + 1);
                        }
                        else
                        {
                            ea.Graphics.DrawString(item.DisplayText, new Font(item.FontFace, 8, style), new SolidBrush(Color.White), r.Left, r.Top);
                        }
                    }
                    else
                    {
                        ea.DrawBackground();

                        if (item.ImageIndex != -1)
                        {
                            m_imageList.Draw(ea.Graphics, r.Left, r.Top, item.ImageIndex);
                            ea.Graphics.DrawString(item.DisplayText, new Font(item.FontFace, 8, style), new SolidBrush(Color.Black), r.Left + imageSize.Width, r.Top + 1);
                        }
                        else
                        {
                            ea.Graphics.DrawString(item.DisplayText, new Font(item.FontFace, 8, style), new SolidBrush(Color.Black), r.Left, r.Top);
                        }
                    }
                }
                else if (m_scope.Enabled == false)
                {
                    if (item.ImageIndex != -1)
                    {
                        m_imageList.Draw(ea.Graphics, r.Left, r.Top, item.ImageIndex);
                        ea.Graphics.DrawString(item.DisplayText, new Font(item.FontFace, 8, style), new SolidBrush(Color.Black), r.Left + imageSize.Width, r.Top + 1);
                    }
                    else
                    {
                        ea.Graphics.DrawString(item.DisplayText, new Font(item.FontFace, 8, style), new SolidBrush(Color.Black), r.Left, r.Top);
                    }
                }
                else
                {
                    if ((ea.State & DrawItemState.Selected) == DrawItemState.Selected)
                    {
                        ea.DrawBackground();
                        ea.DrawFocusRectangle();

                        if (item.ImageIndex != -1)
                        {
                            m_imageList.Draw(ea.Graphics, r.Left, r.Top, item.ImageIndex);
                            ea.Graphics.DrawString(item.DisplayText, new Font(item.FontFace, 8, style), new SolidBrush(Color.White), r.Left + imageSize.Width, r.Top + 1);
                        }
                        else
                        {
                            ea.Graphics.DrawString(item.DisplayText, new Font(item.FontFace, 8, style), new SolidBrush(Color.White), r.Left, r.Top);
                        }
                    }
                    else
                    {
                        ea.DrawBackground();

                        if (item.ImageIndex != -1)
                        {
                            m_imageList.Draw(ea.Graphics, r.Left, r.Top, item.ImageIndex);
                            ea.Graphics.DrawString(item.DisplayText, new Font(item.FontFace, 8, style), new SolidBrush(Color.Black), r.Left + imageSize.Width, r.Top + 1);
                        }
                        else
                        {
                            ea.Graphics.DrawString(item.DisplayText, new Font(item.FontFace, 8, style), new SolidBrush(Color.Black), r.Left, r.Top);
                        }
                    }
                }
            }
            catch
            {
                // The fallback draws plain text with the system font and color, using the form's
                // title when there is no item index.
                if (ea.Index != -1)
                {
                    ea.Graphics.DrawString(m_scope.Items[ea.Index].ToString(), ea.Font, new SolidBrush(ea.ForeColor), r.Left, r.Top);
                }
                else
                {
                    ea.Graphics.DrawString(Text, ea.Font, new SolidBrush(ea.ForeColor), r.Left, r.Top);
                }
            }
        }

        private string GetFqdn(string Address)
        {
            string dc = Address;

            if (dc.Contains("LDAP://"))
                dc = dc.Substring(7);

            if (dc.Contains("GC://"))
                dc = dc.Substring(5);

            string[] path_strings = dc.Split(new String[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            dc = "";

            foreach (string path_item in path_strings)
            {
                string[] first = path_item.Split(new String[] { "=" }, StringSplitOptions.RemoveEmptyEntries);

                if (first.Length > 1)
                {
                    if (dc.Length > 0)
                        dc += "." + first[1];
                    else
                        dc = first[1];
                }
            }

            return dc;
        }

        public string GetObjectPath()
        {
            return m_ObjectPath;
        }

        /// <summary>
        /// Keeps the distinguishedName components containing "dc=", converts them to a DNS domain
        /// name with GetFqdn and looks up its NetBIOS name, returning it upper-cased or "UNKNOWN"
        /// when the object cannot be opened or the lookup returns nothing.
        /// </summary>
        private string GetDomainMembership(string ObjectPath)
        {
            Fadsi2 ldap = new Fadsi2();

            string objectdc = "";
            string objectname = "";

            DSGetDCName.WinAPIDCService api = new DSGetDCName.WinAPIDCService();

            if (ldap.OpenObject(ObjectPath))
            {
                string distinguishedname = ldap.GetAttribute("distinguishedName");
                string[] path_strings = distinguishedname.Split(new String[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string path_item in path_strings)
                {
                    if (path_item.ToLower().Contains("dc="))
                    {
                        if (objectdc.Length == 0)
                            objectdc = path_item;
                        else
                            objectdc = objectdc + "," + path_item;
                    }
                }

                ldap.CloseObject();
            }

            objectdc = GetFqdn(objectdc);

            if (objectdc.Length > 0)
            {
                objectname = api.GetNetbiosDomainNameFromDNSName(objectdc);

                if (objectname.Length == 0)
                    objectname = "UNKNOWN";

                objectname = objectname.ToUpper();
            }
            else objectname = "UNKNOWN";

            return objectname;
        }

        /// <summary>
        /// Returns "DOMAIN\account" for the object chosen with OK; GetDomainMembership never
        /// returns an empty string, so "&lt;Error&gt;" appears only when samAccountName cannot be
        /// read or is empty.
        /// </summary>
        public string GetAccountName()
        {
            Fadsi2 ldap = new Fadsi2();

            string objectdomain = GetDomainMembership(m_ObjectPath);
            string objectname = "";
            string objectaccount = "<Error>";
            
            if (ldap.OpenObject(m_ObjectPath))
            {
                objectname = ldap.GetAttribute("samAccountName");
                ldap.CloseObject();
            }

            if (objectname.Length > 0 && objectdomain.Length > 0)
                objectaccount = objectdomain + "\\" + objectname;

            return objectaccount;
        }

        /// <summary>
        /// Reads one attribute of the object chosen with OK, or returns "" when the object cannot
        /// be opened.
        /// </summary>
        public string GetObjectAttribute(string Attribute)
        {
            Fadsi2 ldap = new Fadsi2();
            
            if (ldap.OpenObject(m_ObjectPath))
            {
                return ldap.GetAttribute(Attribute);
            }

            return "";
        }

        /// <summary>
        /// Hit-tests the row under the mouse as the context menu opens; with no row the menu is
        /// cancelled, otherwise the wizard item and its separator (indices 0 and 1) are enabled
        /// only for groups, and properties, separator and help always are.
        /// </summary>
        private void OnPropertiesOpening(object sender, CancelEventArgs e)
        {
            ADFindAndConfigureItem item = (ADFindAndConfigureItem)m_result_list.GetItemAt(m_result_list.PointToClient(Cursor.Position).X,
                                                                                          m_result_list.PointToClient(Cursor.Position).Y);
            if (item == null)
            {
                e.Cancel = true;

                m_properties_menu.Items[0].Enabled = false;
                m_properties_menu.Items[1].Enabled = false;
                m_properties_menu.Items[2].Enabled = false;
                m_properties_menu.Items[3].Enabled = false;
                m_properties_menu.Items[4].Enabled = false;
            }
            else
            {
                if (item.ObjectClass != "group")
                {
                    m_properties_menu.Items[0].Enabled = false;
                    m_properties_menu.Items[1].Enabled = false;
                }
                else
                {
                    m_properties_menu.Items[0].Enabled = true;
                    m_properties_menu.Items[1].Enabled = true;
                }

                m_properties_menu.Items[2].Enabled = true;
                m_properties_menu.Items[3].Enabled = true;
                m_properties_menu.Items[4].Enabled = true;
            }
        }

        /// <summary>
        /// The row is found again at the menu's top-left corner, which is where it opened, because
        /// the cursor has moved onto the menu item by the time of the click.
        /// </summary>
        private void OnWizard(object sender, EventArgs e)
        {
            if (m_result_list.Focused)
            {
                ADFindAndConfigureItem item = (ADFindAndConfigureItem)m_result_list.GetItemAt(m_result_list.PointToClient(m_properties_menu.Bounds.Location).X,
                                                                                              m_result_list.PointToClient(m_properties_menu.Bounds.Location).Y);
                if (item != null)
                {
                    // The wizard is given only the path and local settings, not the credentials
                    // used elsewhere in this form.
                    AdminWizard wizard = new AdminWizard(item.Path, m_localconfigpath, m_domain_node);

                    wizard.StartPosition = FormStartPosition.CenterScreen;
                    wizard.TopMost = true;
                    wizard.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Uses the same menu-corner hit test as OnWizard and the same class-to-dialog mapping as
        /// OnResultDoubleClick.
        /// </summary>
        private void OnProperties(object sender, EventArgs e)
        {
            if (m_result_list.Focused)
            {
                ADFindAndConfigureItem item = (ADFindAndConfigureItem)m_result_list.GetItemAt(m_result_list.PointToClient(m_properties_menu.Bounds.Location).X,
                                                                                              m_result_list.PointToClient(m_properties_menu.Bounds.Location).Y);
                if (item != null)
                {
                    switch (item.ObjectClass)
                    {
                        case "user":
                            UserProperties user_properties = new UserProperties(item.Path, ADListItemType.ADListItemTypeUser,
                                                                                m_localconfigpath, m_domain_node, m_username, m_password, m_dc);
                            user_properties.TopMost = true;

                            user_properties.ShowDialog(this);
                            break;

                        case "contact":
                            UserProperties contact_properties = new UserProperties(item.Path, ADListItemType.ADListItemTypeContact,
                                                                                   m_localconfigpath, m_domain_node, m_username, m_password, m_dc);
                            contact_properties.TopMost = true;

                            contact_properties.ShowDialog(this);
                            break;

                        case "publicFolder":
                            UserProperties public_properties = new UserProperties(item.Path, ADListItemType.ADListItemTypePublicFolder,
                                                                                  m_localconfigpath, m_domain_node, m_username, m_password, m_dc);
                            public_properties.TopMost = true;

                            public_properties.ShowDialog(this);
                            break;

                        case "group":
                            GroupProperties group_properties = new GroupProperties(item.Path,
                                                                                   m_localconfigpath, m_domain_node, m_username, m_password, m_dc);
                            group_properties.TopMost = true;
                            
                            group_properties.ShowDialog(this);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Enter in the name box starts a search as if Find was clicked, even when the box is empty
        /// and the button is disabled, in which case the broad filter is used.
        /// </summary>
        private void OnKey(object sender, KeyPressEventArgs e)
        {
            if (sender == m_name)
            {
                if (e.KeyChar == '\r')
                {
                    EventArgs ea = new EventArgs();
                    OnFind(m_find_button, ea); 
                }
            }
        }

        /// <summary>
        /// Pumps messages until the domain worker stops, so its progress and completion handlers,
        /// which touch this form's controls, run before the form closes.
        /// </summary>
        private void OnClosing(object sender, FormClosingEventArgs e)
        {
            if (m_scopeworker != null)
            {
                while (m_scopeworker.IsBusy == true)
                {
                    Application.DoEvents();
                }
            }
        }

        private void OnCancel()
        {
        }

        private void OnOK()
        {
        }
    }
}
