/*
 * Lets a user pick an Active Directory object from a lazily expanded tree under a root chosen by
 * type, from a name search over one domain or the Global Catalog, or from a list of components
 * registered on a separate server. A caller constructs the form, may set DomainList, Headline, the
 * filter classes and the component server, then calls InitBrowser and reads GetObjectPath,
 * GetAccountName or GetObjectAttribute once the dialog closes. InitBrowser resolves the root DN,
 * and LoadDialog either starts a BackgroundWorker that fetches the domain list or builds the tree
 * at once; InitializeDialog then fills the scope combo and the first tree level. Directory lookups
 * mostly create a new Fadsi2 per call and hand it m_username, m_password and m_dc_list when a
 * username is set. m_ObjectPath is the shared result, reset and set by the selection handlers, OK
 * and Cancel.
 */
namespace Microsoft.ManagementConsole.OfficeMaster
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.DirectoryServices;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using Microsoft.ManagementConsole.OfficeMaster.Core;
    using Microsoft.ManagementConsole.OfficeMaster.Properties;

    /// <summary>
    /// The outcome is DialogResult plus m_ObjectPath. GetAccountName and GetObjectAttribute reopen
    /// that path in the directory with the same credentials rule the browsing code uses.
    /// </summary>
    public class ADsBrowser : Form
    {
        /// <summary>
        /// Caption text. LoadDialog copies it to the form only when it is non-empty.
        /// </summary>
        private string m_headline = "";
        /// <summary>
        /// DN of the tree root as returned by GetSpecialDN. It becomes the root node's Address and,
        /// for a domain root, is compared against each domain list entry's Name.
        /// </summary>
        private string m_rootDN = "";
        /// <summary>
        /// The dialog's result: a directory path from the tree or the search list, or a component's
        /// registered name. An empty string means nothing was chosen.
        /// </summary>
        private string m_ObjectPath = "";
        private string m_iAddress = "";
        /// <summary>
        /// Domain controllers handed to every Fadsi2 and ADResultItem together with the explicit
        /// credentials. The credential constructor replaces this empty default with the caller's
        /// collection.
        /// </summary>
        private StringCollection m_dc_list = new StringCollection();
        /// <summary>
        /// Selects which root GetSpecialDN resolves and which node layout InitializeDialog builds.
        /// </summary>
        private ADRootType m_rootType;
        /// <summary>
        /// Tree nodes and scope items take their ImageIndex from this list, so those indexes refer
        /// to its order. Component rows use m_compimages instead.
        /// </summary>
        private ImageList m_imageList;
        private ImageList m_compimages;
        /// <summary>
        /// LDAP filter applied to every one-level browse query in SetNextLevel. It decides which
        /// children appear in the tree.
        /// </summary>
        private string m_filter = "";
        /// <summary>
        /// Extra clause placed inside the outer (&amp; ...) of the Find filter, so it has to be
        /// empty or a complete parenthesised filter.
        /// </summary>
        private string m_searchfilter = "";
        /// <summary>
        /// True only after EnableComponentFinder received a non-empty server name. LoadDialog
        /// removes the component tab while it is false.
        /// </summary>
        private bool m_fmsrv_enable;
        /// <summary>
        /// Up to three object classes that enable Open. Unused slots hold "".
        /// </summary>
        private string m_filterclass = "";
        private string m_filterclass2 = "";
        private string m_filterclass3 = "";
        /// <summary>
        /// Explicit credentials. Nearly every call site decides on a non-empty username whether to
        /// pass these and m_dc_list on; the worker thread tests the password instead.
        /// </summary>
        private string m_username = "";
        private string m_password = "";
        private ushort m_port;
        /// <summary>
        /// Server and login for the component list. EnableComponentFinder loads them from settings,
        /// the login dialog replaces them, and a failed login clears them.
        /// </summary>
        private string m_fmsrv_server = "";
        private string m_fmsrv_username = "";
        private string m_fmsrv_password = "";
        /// <summary>
        /// Domains for the scope combo and the sibling-domain nodes. The caller sets it through
        /// DomainList before InitBrowser, or the worker's progress report delivers it.
        /// </summary>
        private DomainList m_domainlist;
        /// <summary>
        /// Created in LoadDialog. OnFormClosing waits for it while it is busy.
        /// </summary>
        private BackgroundWorker m_scope_worker;
        private IContainer components;
        private TreeView m_tree;
        private TableLayoutPanel m_TablePanel;
        private Panel m_workPanel;
        private TextBox m_information;
        private TextBox m_selection;
        private ProgressBar m_progress;
        private Button m_cancel;
        private Button m_open;
        private Label m_label_information;
        private Label m_label_selection;
        private TabControl m_tabpages;
        private TabPage m_browse;
        private TabPage m_find;
        private SplitContainer m_split_h;
        private SplitContainer m_split_h2;
        private Label m_label_scope;
        private Label m_search_label;
        private ListView m_result_list;
        private Label m_label_name;
        private Button m_find_button;
        private TextBox m_name;
        private ComboBox m_scope;
        private ColumnHeader m_found_name;
        private ColumnHeader m_found_cname;
        private ColumnHeader m_found_desc;
        private Label m_search_text;
        private TabPage m_fmsrv_tab;
        private SplitContainer m_fmsrv_splitter;
        private Button m_fmsrv_find;
        private TextBox m_servername;
        private Label m_label_servername;
        private Label label2;
        private ListView m_component_list;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader3;
        private CheckBox m_use_cached_credentials;

        /// <summary>
        /// Uses the current user's credentials: m_username and m_password stay empty, so no Fadsi2
        /// gets explicit credentials.
        /// </summary>
        public ADsBrowser()
        {
            // The order of these images fixes the ImageIndex values used throughout, for example 0
            // admin groups, 1 folder and 12 domain. Keep both constructors in the same order.
            this.m_imageList = new ImageList();
            this.m_imageList.ColorDepth = ColorDepth.Depth8Bit;
            this.m_imageList.TransparentColor = Color.White;
            this.m_imageList.Images.Add((Image) Resources.adm);
            this.m_imageList.Images.Add((Image) Resources.folder);
            this.m_imageList.Images.Add((Image) Resources.serversmallpic);
            this.m_imageList.Images.Add((Image) Resources.conn_small);
            this.m_imageList.Images.Add((Image) Resources.computer);
            this.m_imageList.Images.Add((Image) Resources.priv);
            this.m_imageList.Images.Add((Image) Resources.domain);
            this.m_imageList.Images.Add((Image) Resources.group);
            this.m_imageList.Images.Add((Image) Resources.org);
            this.m_imageList.Images.Add((Image) Resources.rg);
            this.m_imageList.Images.Add((Image) Resources.storegroup);
            this.m_imageList.Images.Add((Image) Resources.pub);
            this.m_imageList.Images.Add((Image) Resources.ad_domain);
            this.m_imageList.Images.Add((Image) Resources.ou);
            this.m_imageList.Images.Add((Image) Resources.user);
            this.m_imageList.Images.Add((Image) Resources.recipient);
            this.m_imageList.Images.Add((Image) Resources.mailbox);
            this.m_imageList.Images.Add((Image) Resources.contact);
            this.m_imageList.Images.Add((Image) Resources.distgroup);
            this.m_imageList.Images.Add((Image) Resources.public_folder);
            this.m_compimages = new ImageList();
            this.m_compimages.ColorDepth = ColorDepth.Depth8Bit;
            this.m_compimages.TransparentColor = Color.Lime;
            this.m_compimages.Images.Add((Image) Resources.rr);
            this.m_compimages.Images.Add((Image) Resources.msx2kgate);
            this.m_compimages.Images.Add((Image) Resources.msxbcsgate);
            this.m_compimages.Images.Add((Image) Resources.filegw);
            this.m_compimages.Images.Add((Image) Resources.clientgw);
            this.m_compimages.Images.Add((Image) Resources.notescon);
            this.m_compimages.Images.Add((Image) Resources.sapcon);
            this.m_compimages.Images.Add((Image) Resources.printgw);
            // Controls are created after the image lists. The lists are attached to the tree and
            // list views only later, in InitBrowser.
            this.InitializeComponent();
        }

        /// <summary>
        /// Explicit credentials and a domain controller list. A non-empty username makes every
        /// directory call use them.
        /// </summary>
        public ADsBrowser(string Username, string Password, StringCollection DCList, ushort Port)
        {
            this.m_imageList = new ImageList();
            this.m_imageList.ColorDepth = ColorDepth.Depth8Bit;
            this.m_imageList.TransparentColor = Color.White;
            this.m_imageList.Images.Add((Image) Resources.adm);
            this.m_imageList.Images.Add((Image) Resources.folder);
            this.m_imageList.Images.Add((Image) Resources.serversmallpic);
            this.m_imageList.Images.Add((Image) Resources.conn_small);
            this.m_imageList.Images.Add((Image) Resources.computer);
            this.m_imageList.Images.Add((Image) Resources.priv);
            this.m_imageList.Images.Add((Image) Resources.domain);
            this.m_imageList.Images.Add((Image) Resources.group);
            this.m_imageList.Images.Add((Image) Resources.org);
            this.m_imageList.Images.Add((Image) Resources.rg);
            this.m_imageList.Images.Add((Image) Resources.storegroup);
            this.m_imageList.Images.Add((Image) Resources.pub);
            this.m_imageList.Images.Add((Image) Resources.ad_domain);
            this.m_imageList.Images.Add((Image) Resources.ou);
            this.m_imageList.Images.Add((Image) Resources.user);
            this.m_imageList.Images.Add((Image) Resources.recipient);
            this.m_imageList.Images.Add((Image) Resources.mailbox);
            this.m_imageList.Images.Add((Image) Resources.contact);
            this.m_imageList.Images.Add((Image) Resources.distgroup);
            this.m_imageList.Images.Add((Image) Resources.public_folder);
            this.m_compimages = new ImageList();
            this.m_compimages.ColorDepth = ColorDepth.Depth8Bit;
            this.m_compimages.TransparentColor = Color.Lime;
            this.m_compimages.Images.Add((Image) Resources.rr);
            this.m_compimages.Images.Add((Image) Resources.msx2kgate);
            this.m_compimages.Images.Add((Image) Resources.msxbcsgate);
            this.m_compimages.Images.Add((Image) Resources.filegw);
            this.m_compimages.Images.Add((Image) Resources.clientgw);
            this.m_compimages.Images.Add((Image) Resources.notescon);
            this.m_compimages.Images.Add((Image) Resources.sapcon);
            this.m_compimages.Images.Add((Image) Resources.printgw);
            // Stored before InitializeComponent. Nothing reads them until InitBrowser starts
            // directory work.
            this.m_username = Username;
            this.m_password = Password;
            this.m_dc_list = DCList;
            this.m_port = Port;
            this.InitializeComponent();
        }

        /// <summary>
        /// Supplying a list here before InitBrowser skips the background domain lookup, because
        /// LoadDialog starts the worker only when this is null.
        /// </summary>
        public DomainList DomainList
        {
            get
            {
                return this.m_domainlist;
            }
            set
            {
                this.m_domainlist = value;
            }
        }

        /// <summary>
        /// Every localised label and message in the dialog is fetched through here.
        /// </summary>
        public string GetResourceString(string str)
        {
            // Satellite resources are tried first. The built-in Resources manager is consulted
            // only when the first lookup throws. A key that is simply absent from an existing
            // resource set comes back as null rather than throwing.
            ResourceManager manager = new ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", base.GetType().Assembly);
            ResourceManager manager2 = Resources.ResourceManager;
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
                    // Shown in the UI when neither resource source can supply the string.
                    return "<?>";
                }
            }
        }

        /// <summary>
        /// Must be called before the dialog is shown. It sets the filters, resolves the root DN and
        /// starts loading. Call SetFilterObjectClass beforehand so Open enables correctly.
        /// </summary>
        public void InitBrowser(ADRootType Type, string Filter, string SearchFilter, string SyncDN)
        {
            // Image lists are attached here, not in the constructors, so the controls built by
            // InitializeComponent have them before any node or row is added.
            this.m_tree.ImageList = this.m_imageList;
            this.m_result_list.SmallImageList = this.m_imageList;
            this.m_component_list.SmallImageList = this.m_compimages;
            // Root type and filters are stored before GetSpecialDN and LoadDialog read them.
            this.m_rootType = Type;
            this.m_filter = Filter;
            this.m_searchfilter = SearchFilter;
            this.m_iAddress = SyncDN;
            // Resolves the root DN from the directory synchronously, before any UI is built.
            this.m_rootDN = this.GetSpecialDN(Type);
            ADScopeItem item = new ADScopeItem();
            item.GC = true;
            // The Global Catalog entry is always at index 0 and selected by default. SetScopeList
            // appends the available domains after it.
            item.DisplayText = "Global Catalog";
            this.m_scope.Items.Add(item);
            this.m_scope.SelectedIndex = 0;
            this.m_scope.Invalidate();
            // Shows the server passed to EnableComponentFinder. OnFindComponent connects to
            // m_fmsrv_server, not to this text.
            this.m_servername.Text = this.m_fmsrv_server;
            // Runs after the Global Catalog item is in place, so the domains added by SetScopeList
            // follow it.
            this.LoadDialog();
        }

        /// <summary>
        /// Reads TimeoutSec under a per-user configuration key. Example: a stored 90 is out of
        /// range and gives 10, and a stored 30 gives 30.
        /// </summary>
        private int GetTimeoutValue()
        {
            int num = 10;
            try
            {
                // Reads the per-user timeout in seconds for the domain-list lookup. A missing or
                // out-of-range value (not 1..60) gives 10. Any exception gives 2: a missing key
                // (null key), or a value that is not a DWORD, so the (int) cast throws.
                RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Priroza\mmc_config");
                if (key.GetValueNames().Contains<string>("TimeoutSec"))
                {
                    num = (int) key.GetValue("TimeoutSec");
                }
                if ((num <= 0) || (num > 60))
                {
                    num = 10;
                }
                return num;
            }
            catch
            {
                return 2;
            }
        }

        private void SetScopeList()
        {
            // Unavailable domains are left out of the search scope, though InitializeDialog still
            // lists them in the tree.
            foreach (DomainListItem item in this.m_domainlist)
            {
                if (item.Available)
                {
                    // Built from the domain's Name. OnFind later searches the item's Path over
                    // LDAP.
                    ADScopeItem item2 = new ADScopeItem(item.Name);
                    this.m_scope.Items.Add(item2);
                }
            }
        }

        /// <summary>
        /// Passing true also enables Open and Cancel, whatever the current selection is.
        /// </summary>
        private void EnableControls(bool Enable)
        {
            this.m_scope.Enabled = Enable;
            this.m_find_button.Enabled = Enable;
            this.m_open.Enabled = Enable;
            this.m_cancel.Enabled = Enable;
            this.m_tree.Enabled = Enable;
        }

        /// <summary>
        /// The hint text is reloaded on each call. Only Visible differs between the waiting state
        /// and the ready state.
        /// </summary>
        private void EnableSearchHint(bool Enable)
        {
            this.m_search_text.Text = this.GetResourceString("ids_domain_search");
            this.m_search_text.Visible = Enable;
            this.m_search_text.Invalidate();
        }

        /// <summary>
        /// Called from InitBrowser. It labels the controls, trims the tabs, wires the worker, and
        /// then either starts the domain lookup or builds the tree at once.
        /// </summary>
        private void LoadDialog()
        {
            if (this.m_headline.Length > 0)
            {
                this.Text = this.m_headline;
            }
            // Open and Find start disabled. A matching selection enables Open, and non-empty name
            // text enables Find.
            this.m_open.Enabled = false;
            this.m_tree.ShowRootLines = false;
            this.m_tree.ShowPlusMinus = true;
            this.m_find_button.Enabled = false;
            this.m_label_information.Text = this.GetResourceString("ids_information") + ":";
            this.m_label_name.Text = this.GetResourceString("ids_name") + ":";
            this.m_label_scope.Text = this.GetResourceString("ids_scope") + ":";
            this.m_search_label.Text = this.GetResourceString("ids_search");
            this.m_find_button.Text = this.GetResourceString("ids_find");
            this.m_label_selection.Text = this.GetResourceString("ids_selection") + ":";
            // The column order name, description, location follows the AddRange order in
            // InitializeComponent.
            this.m_result_list.Columns[0].Text = this.GetResourceString("ids_name");
            this.m_result_list.Columns[1].Text = this.GetResourceString("ids_description");
            this.m_result_list.Columns[2].Text = this.GetResourceString("ids_location");
            this.m_cancel.Text = this.GetResourceString("ids_cancel");
            // Indexes 0 and 1 are still browse and find here, since no page has been removed yet.
            this.m_tabpages.TabPages[0].Text = this.GetResourceString("ids_browse_tab");
            this.m_tabpages.TabPages[1].Text = this.GetResourceString("ids_find_tab");
            if (!this.m_fmsrv_enable)
            {
                // Must run before InitializeDialog removes TabPages[1]. Removing a page shifts the
                // later indexes down, so index 2 is still the component page only at this point.
                // EnableComponentFinder therefore has to be called before InitBrowser.
                this.m_tabpages.TabPages.RemoveAt(2);
            }
            // Controls stay disabled and the search hint stays visible until the domain list is
            // ready.
            this.EnableControls(false);
            this.EnableSearchHint(true);
            // A new worker for each LoadDialog. Its ProgressChanged and RunWorkerCompleted events
            // are raised on the thread that started it, so their handlers may touch controls.
            this.m_scope_worker = new BackgroundWorker();
            this.m_scope_worker.WorkerReportsProgress = true;
            this.m_scope_worker.DoWork += new DoWorkEventHandler(this.m_scope_worker_threadproc);
            this.m_scope_worker.ProgressChanged += new ProgressChangedEventHandler(this.m_scope_worker_progress);
            this.m_scope_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.m_scope_worker_finished);
            // Read on the UI thread and passed to the worker as its argument.
            int timeoutValue = this.GetTimeoutValue();
            // With no DomainList supplied by the caller, it is built on the worker thread and
            // controls stay disabled until the worker finishes. With one supplied, the dialog is
            // initialised at once.
            if (this.m_domainlist == null)
            {
                // Returns at once. The form can be shown while the lookup runs with its controls
                // disabled.
                this.m_scope_worker.RunWorkerAsync(timeoutValue);
            }
            else
            {
                // Reaches the same end state as m_scope_worker_finished without using a thread.
                this.EnableSearchHint(false);
                this.EnableControls(true);
                this.InitializeDialog();
            }
        }

        /// <summary>
        /// Runs on the UI thread after the last progress report. The tree and scope list are built
        /// while controls are still disabled, and only then are the controls enabled.
        /// </summary>
        private void m_scope_worker_finished(object sender, RunWorkerCompletedEventArgs e)
        {
            this.EnableSearchHint(false);
            this.InitializeDialog();
            this.EnableControls(true);
        }

        private void m_scope_worker_progress(object sender, ProgressChangedEventArgs e)
        {
            // Maximum is reset to 100 because SetNextLevel reuses the same bar with a maximum
            // equal to its result count.
            this.m_progress.Maximum = 100;
            this.m_progress.Value = e.ProgressPercentage;
            if (e.UserState != null)
            {
                // The domain list reaches the UI thread through the progress report carrying it
                // (80%). That report is delivered before RunWorkerCompleted, so m_domainlist is
                // set by the time InitializeDialog runs in m_scope_worker_finished.
                this.m_domainlist = (DomainList) e.UserState;
            }
        }

        /// <summary>
        /// Runs on the worker thread and touches no control. Everything reaches the UI through
        /// ReportProgress.
        /// </summary>
        private void m_scope_worker_threadproc(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker) sender;
            ADDomainEx ex = null;
            // An empty password selects the default-credential constructor. Other call sites
            // decide on m_username instead.
            if (this.m_password != "")
            {
                // The lookup gets the credentials and controller list only when a password is set.
                ex = new ADDomainEx(this.m_username, this.m_password, this.m_dc_list);
            }
            else
            {
                ex = new ADDomainEx();
            }
            // The timeout seconds from GetTimeoutValue, passed through RunWorkerAsync.
            int argument = (int) e.Argument;
            // Moves the bar to half before the lookup, which is given the timeout in seconds.
            worker.ReportProgress(50, null);
            DomainList userState = ex.GetDomainList(argument);
            // Only this report carries the list. The 50% report passes null, so the progress
            // handler leaves m_domainlist alone.
            worker.ReportProgress(80, userState);
        }

        /// <summary>
        /// Builds the scope list and the tree root for m_rootType, then loads the first level
        /// synchronously. A root type other than the three handled adds no node.
        /// </summary>
        private void InitializeDialog()
        {
            this.SetScopeList();
            // Bold default font for the tree. Nodes loaded by SetNextLevel override it with a
            // regular NodeFont.
            this.m_tree.Font = new System.Drawing.Font("MS Sans Serif", 8f, FontStyle.Bold);
            if (this.m_rootType == ADRootType.rootDefault)
            {
                // Configuration root: a single node at m_rootDN, which for rootDefault is the
                // organisation container found by GetSpecialDN.
                ADTreeNode node = new ADTreeNode();
                node.Text = "Configuration";
                node.ObjectClass = "Configuration Context";
                node.Information = "Configuration Context";
                node.Address = this.m_rootDN;
                // Image 12 is the domain picture (ad_domain) in m_imageList. The indexes depend on
                // the order images are added in the constructors.
                node.ImageIndex = 12;
                node.SelectedImageIndex = 12;
                this.m_tree.Nodes.Add(node);
                // Loads the first level on the UI thread before expanding, so the node shows real
                // children instead of a placeholder.
                this.SetNextLevel(node);
                node.Expand();
                // The Configuration root offers no search. TabPages[1] is removed here, after any
                // component tab removal in LoadDialog.
                this.m_tabpages.TabPages.Remove(this.m_tabpages.TabPages[1]);
                this.m_tree.Invalidate();
            }
            else if (this.m_rootType == ADRootType.rootDomain)
            {
                Fadsi2 pi = new Fadsi2();
                if (this.m_username != "")
                {
                    pi.SetCredentials(this.m_username, this.m_password);
                    pi.SetDomainControllers(this.m_dc_list);
                }
                ADTreeNode node2 = new ADTreeNode();
                // GetFqdn turns the root DN into a dotted name. For example "DC=a,DC=b" is
                // captioned "[Domain: a.b]".
                node2.Text = "[Domain: " + this.GetFqdn(this.m_rootDN) + "]";
                node2.ObjectClass = "domain";
                node2.Information = "Domain";
                node2.Address = this.m_rootDN;
                node2.ImageIndex = 12;
                node2.SelectedImageIndex = 12;
                node2.NodeFont = new System.Drawing.Font("MS Sans Serif", 8f, FontStyle.Bold);
                this.m_tree.Nodes.Add(node2);
                // Sibling domains from the domain list are added only when no explicit username
                // was given. With explicit credentials the tree shows just the root domain.
                if (this.m_username == "")
                {
                    // Each other domain becomes a child of the root domain node. The entry's FQDN
                    // is used for the caption and its Name for the address.
                    foreach (DomainListItem item in this.m_domainlist)
                    {
                        // Skips the root domain itself, comparing case-insensitively, since it is
                        // already the top node.
                        if (item.Name.ToLower() != this.m_rootDN.ToLower())
                        {
                            ADTreeNode node3 = new ADTreeNode();
                            node3.Text = "[Domain: " + item.FQDN + "]";
                            node3.ObjectClass = "domain";
                            node3.Information = "Domain";
                            node3.Address = item.Name;
                            node3.ImageIndex = 12;
                            node3.SelectedImageIndex = 12;
                            // Unavailable domains are listed in grey italics without a placeholder
                            // child, so they cannot be expanded. Available ones get a dummy child
                            // for lazy loading.
                            if (item.Available)
                            {
                                node3.NodeFont = new System.Drawing.Font("MS Sans Serif", 8f, FontStyle.Bold);
                                node2.Nodes.Add(node3);
                                ADTreeNode node4 = new ADTreeNode();
                                node4.Address = "";
                                node4.Dummy = true;
                                // Image 1 is the folder picture, used for placeholders.
                                node4.SelectedImageIndex = 1;
                                node4.ImageIndex = 1;
                                node4.ObjectClass = "<dummy>";
                                node3.Nodes.Add(node4);
                            }
                            else
                            {
                                node3.NodeFont = new System.Drawing.Font("MS Sans Serif", 8f, FontStyle.Italic);
                                node3.ForeColor = Color.Gray;
                                node2.Nodes.Add(node3);
                            }
                        }
                    }
                }
                // The root's own children are added after the sibling-domain nodes, so the domains
                // appear first.
                this.SetNextLevel(node2);
                node2.Expand();
                this.m_tree.Invalidate();
            }
            else if (this.m_rootType == ADRootType.rootAdmGroups)
            {
                // Administrative group root at the container found by GetSpecialDN, shown with
                // image 0.
                ADTreeNode node5 = new ADTreeNode();
                node5.Text = "Administrative Groups";
                node5.ObjectClass = "Administrative Groups";
                node5.Information = "Administrative Groups";
                node5.Address = this.m_rootDN;
                node5.ImageIndex = 0;
                node5.SelectedImageIndex = 0;
                this.m_tree.Nodes.Add(node5);
                this.SetNextLevel(node5);
                node5.Expand();
                this.m_tabpages.TabPages.Remove(this.m_tabpages.TabPages[1]);
                this.m_tree.Invalidate();
            }
        }

        /// <summary>
        /// Shorthands that set the unused filter-class slots to "".
        /// </summary>
        public void SetFilterObjectClass(string FilterClass)
        {
            this.SetFilterObjectClass(FilterClass, "", "");
        }

        public void SetFilterObjectClass(string FilterClass, string FilterClass2)
        {
            this.SetFilterObjectClass(FilterClass, FilterClass2, "");
        }

        /// <summary>
        /// Only stores the classes. The click and tab handlers read them, so a call made after a
        /// selection takes effect on the next click.
        /// </summary>
        public void SetFilterObjectClass(string FilterClass, string FilterClass2, string FilterClass3)
        {
            this.m_filterclass = FilterClass;
            this.m_filterclass2 = FilterClass2;
            this.m_filterclass3 = FilterClass3;
        }

        /// <summary>
        /// Returns the DN of the organisation container, the root domain, or the admin group
        /// container, depending on the type. Any other type gets the configuration context.
        /// </summary>
        private string GetSpecialDN(ADRootType Type)
        {
            // Each branch creates its own Fadsi2 and gives it the explicit credentials when a
            // username is set.
            if (Type == ADRootType.rootDefault)
            {
                Fadsi2 pi = new Fadsi2();
                if (this.m_username != "")
                {
                    pi.SetCredentials(this.m_username, this.m_password);
                    pi.SetDomainControllers(this.m_dc_list);
                }
                // The configuration context is the search base for both container lookups.
                string configurationContext = pi.GetConfigurationContext();
                // Searched under the configuration context. FindSingleObject decides which match
                // is returned.
                string filter = "(|(objectClass=msExchOrganizationContainer))";
                return pi.FindSingleObject(configurationContext, filter);
            }
            if (Type == ADRootType.rootDomain)
            {
                Fadsi2 pi2 = new Fadsi2();
                if (this.m_username != "")
                {
                    pi2.SetCredentials(this.m_username, this.m_password);
                    pi2.SetDomainControllers(this.m_dc_list);
                }
                // Returned in DN form. InitializeDialog runs it through GetFqdn for the caption.
                return pi2.GetRootDomainName();
            }
            if (Type == ADRootType.rootAdmGroups)
            {
                Fadsi2 pi3 = new Fadsi2();
                if (this.m_username != "")
                {
                    pi3.SetCredentials(this.m_username, this.m_password);
                    pi3.SetDomainControllers(this.m_dc_list);
                }
                string str3 = pi3.GetConfigurationContext();
                string str5 = "(|(objectClass=msExchAdminGroupContainer))";
                return pi3.FindSingleObject(str3, str5);
            }
            // Fallback for any other root type.
            Fadsi2 pi4 = new Fadsi2();
            if (this.m_username != "")
            {
                pi4.SetCredentials(this.m_username, this.m_password);
                pi4.SetDomainControllers(this.m_dc_list);
            }
            return pi4.GetConfigurationContext();
        }

        public void TrySync()
        {
        }

        /// <summary>
        /// Adds one node per object that a one-level search under parent.Address returns for
        /// m_filter. Each hit is reopened with its own Fadsi2 to read its name, objectClass and
        /// allowed child classes, so a level of n objects costs one search and n opens, all on the
        /// UI thread.
        /// </summary>
        private void SetNextLevel(ADTreeNode parent)
        {
            int num = 0;
            Fadsi2 pi = new Fadsi2();
            if (this.m_username != "")
            {
                pi.SetCredentials(this.m_username, this.m_password);
                pi.SetDomainControllers(this.m_dc_list);
            }
            // The paths returned here become node Addresses and are reopened as given.
            string[] strArray = pi.CreateSearchList(parent.Address, this.m_filter, SearchScope.OneLevel);
            // One progress step per search result. The bar is reset to 0 once the level is built.
            this.m_progress.Maximum = strArray.Length;
            this.m_progress.Minimum = 0;
            foreach (string str in strArray)
            {
                // Example: with three hits the bar reads 1, 2 and 3 of 3 before it is reset.
                this.m_progress.Increment(1);
                Fadsi2 pi2 = new Fadsi2();
                if (this.m_username != "")
                {
                    pi2.SetCredentials(this.m_username, this.m_password);
                    pi2.SetDomainControllers(this.m_dc_list);
                }
                num++;
                // Hits that cannot be opened get no node but still advance the bar.
                if (pi2.OpenObject(str))
                {
                    ADTreeNode node = new ADTreeNode();
                    string[] multiValueAttributes = pi2.GetMultiValueAttributes("objectClass");
                    string[] allowedChildClasses = pi2.GetAllowedChildClasses();
                    node.NodeFont = new System.Drawing.Font("MS Sans Serif", 8f, FontStyle.Regular);
                    node.Address = str;
                    // The caption is the object's name attribute, not its DN.
                    node.Text = pi2.GetAttribute("name");
                    // The last objectClass value is taken as the node's class. This is what is
                    // compared against the filter classes to enable Open.
                    node.ObjectClass = multiValueAttributes[multiValueAttributes.Length - 1];
                    node.SetImageAndInfo();
                    parent.Nodes.Add(node);
                    ADTreeNode node2 = new ADTreeNode();
                    node2.Address = "";
                    node2.Dummy = true;
                    node2.SelectedImageIndex = 1;
                    node2.ImageIndex = 1;
                    node2.ObjectClass = "<dummy>";
                    // A dummy child only makes the plus sign appear. OnTreeItemExpanding swaps it
                    // for the real children the first time the node is expanded, so each level is
                    // queried lazily. Nodes with two or fewer allowed child classes get no
                    // placeholder and cannot be expanded.
                    if (allowedChildClasses.Length > 2)
                    {
                        node.Nodes.Add(node2);
                    }
                }
            }
            this.m_progress.Value = 0;
        }

        /// <summary>
        /// Hit-tests the cursor position, so a click on empty space finds no node and leaves the
        /// information, the selection text and Open as they were. The path itself is read from
        /// SelectedNode later, in OnOK.
        /// </summary>
        private void OnTreeItemClick(object sender, EventArgs e)
        {
            ADTreeNode nodeAt = (ADTreeNode) this.m_tree.GetNodeAt(this.m_tree.PointToClient(Control.MousePosition));
            if (nodeAt != null)
            {
                this.m_information.Text = nodeAt.Information;
                this.m_selection.Text = nodeAt.Text;
                // Matching is case-insensitive. An unset filter class is "", which matches only an
                // empty ObjectClass.
                if (nodeAt.ObjectClass.ToLower() == this.m_filterclass.ToLower())
                {
                    this.m_open.Enabled = true;
                }
                else if (nodeAt.ObjectClass.ToLower() == this.m_filterclass2.ToLower())
                {
                    this.m_open.Enabled = true;
                }
                else if (nodeAt.ObjectClass.ToLower() == this.m_filterclass3.ToLower())
                {
                    this.m_open.Enabled = true;
                }
                else
                {
                    this.m_open.Enabled = false;
                }
            }
        }

        private void OnTreeItemExpanding(object sender, TreeViewCancelEventArgs e)
        {
            ADTreeNode node = (ADTreeNode) e.Node;
            // Only nodes whose first child is the placeholder are rebuilt. Already-populated nodes
            // keep their children, so they are not queried again. Every expandable node here has
            // at least one child, because the tree only shows a plus sign then.
            if ((node != null) && ((ADTreeNode) node.Nodes[0]).Dummy)
            {
                // Removes the placeholder before loading, so the real children take its place.
                node.Nodes.Clear();
                this.SetNextLevel(node);
            }
        }

        /// <summary>
        /// Applied only in LoadDialog, so it has to be set before InitBrowser.
        /// </summary>
        public string Headline
        {
            get
            {
                return this.m_headline;
            }
            set
            {
                this.m_headline = value;
            }
        }

        private void OnOK(object sender, EventArgs e)
        {
            // The path is recomputed from the current selection when OK is pressed. Selection
            // handlers may also have set it earlier.
            this.m_ObjectPath = "";
            this.m_open.Enabled = false;
            // The returned path depends on the selected tab. Index 0 is the tree, the find page
            // the result list, and anything else the component list (index 1 where the find page
            // was removed). Component entries return their registered name rather than a
            // directory path.
            if (this.m_tabpages.SelectedIndex == 0)
            {
                // Returns the selected node's Address whether or not its class matches a filter
                // class. The match only controls the Open button.
                ADTreeNode selectedNode = (ADTreeNode) this.m_tree.SelectedNode;
                if (selectedNode != null)
                {
                    this.m_ObjectPath = selectedNode.Address;
                }
            }
            else if (this.m_tabpages.SelectedTab == this.m_find)
            {
                if (this.m_result_list.SelectedItems.Count > 0)
                {
                    // Only the first selected row counts.
                    ADResultItem item = (ADResultItem) this.m_result_list.SelectedItems[0];
                    if (item != null)
                    {
                        this.m_ObjectPath = item.Path;
                    }
                }
            }
            else if (this.m_component_list.SelectedItems.Count > 0)
            {
                // Component rows return their first column, the registered name.
                this.m_ObjectPath = this.m_component_list.SelectedItems[0].Text;
            }
            // Setting DialogResult closes the modal form. OK is returned even when the path stayed
            // empty, and GetObjectPath then gives "".
            base.DialogResult = DialogResult.OK;
        }

        private void OnCancel(object sender, EventArgs e)
        {
            // Cleared so GetObjectPath returns "" after Cancel, even if a selection handler had
            // set it.
            this.m_ObjectPath = "";
            base.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Find is usable only while the name box has text.
        /// </summary>
        private void OnNameChanged(object sender, EventArgs e)
        {
            if (this.m_name.Text.Length > 0)
            {
                this.m_find_button.Enabled = true;
            }
            else
            {
                this.m_find_button.Enabled = false;
            }
        }

        /// <summary>
        /// Searches synchronously on the UI thread. Tabs and Cancel are disabled while it runs, and
        /// Open stays off until a result is clicked.
        /// </summary>
        private void OnFind(object sender, EventArgs e)
        {
            this.m_result_list.Items.Clear();
            this.m_tabpages.Enabled = false;
            this.m_cancel.Enabled = false;
            this.m_open.Enabled = false;
            Fadsi2 pi = new Fadsi2();
            if (this.m_username != "")
            {
                pi.SetCredentials(this.m_username, this.m_password);
                pi.SetDomainControllers(this.m_dc_list);
            }
            // Either the Global Catalog item at index 0 or a domain added by SetScopeList.
            ADScopeItem selectedItem = (ADScopeItem) this.m_scope.SelectedItem;
            if (selectedItem != null)
            {
                string str = this.m_name.Text;
                string str2 = "(&(|(cn=*)(DisplayName=*)(samAccountName=*))" + this.m_searchfilter + ")";
                // Wildcards typed by the user are dropped. The filter adds its own leading and
                // trailing '*', so the search is always a substring match.
                if (str.Contains("*"))
                {
                    str = str.Replace("*", "");
                }
                // LDAP filter escaping. The backslash is replaced first so the escapes added
                // afterwards are not escaped again. Example: "a(b" becomes "a\28b", giving
                // (cn=*a\28b*).
                str = str.Replace("\\", "\\5c").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
                // When the text is empty after stripping, the filter from above is kept. It
                // matches any object that has a cn, DisplayName or samAccountName, combined with
                // m_searchfilter.
                if (str.Length > 0)
                {
                    // Example: "smith" with m_searchfilter "(objectClass=user)" gives
                    // (&(|(cn=*smith*)(DisplayName=*smith*)(samAccountName=*smith*))(objectClass=user)).
                    str2 = "(&(|(cn=*" + str + "*)(DisplayName=*" + str + "*)(samAccountName=*" + str + "*))" + this.m_searchfilter + ")";
                }
                string[] strArray = null;
                // A domain scope searches its own path over LDAP. The Global Catalog item searches
                // the whole forest through GC:. Both are capped at 1000 results.
                if (!selectedItem.GC)
                {
                    strArray = pi.CreateSearchList(selectedItem.Path, str2, SearchScope.Subtree, "LDAP://", 1000);
                }
                else
                {
                    strArray = pi.CreateSearchList("GC:", str2, SearchScope.Subtree, "GC://", 1000);
                }
                // No hits leave the list empty, with no message.
                if (strArray.Length != 0)
                {
                    foreach (string str3 in strArray)
                    {
                        this.AddResultListItem(str3);
                    }
                }
            }
            // Open is not re-enabled here.
            this.m_tabpages.Enabled = true;
            this.m_cancel.Enabled = true;
        }

        /// <summary>
        /// Each path becomes one row. Credentials are passed only when a username is set, as at the
        /// other call sites.
        /// </summary>
        private void AddResultListItem(string FullPathWithPrefix)
        {
            ADResultItem item = null;
            if (this.m_username != "")
            {
                item = new ADResultItem(FullPathWithPrefix, this.m_username, this.m_password, this.m_dc_list);
            }
            else
            {
                item = new ADResultItem(FullPathWithPrefix);
            }
            this.m_result_list.Items.Add(item);
        }

        /// <summary>
        /// Raised when the tab changes. It resets the path and Open, then recomputes both from the
        /// tab now shown: the tree's selected node on tab 0, and otherwise the first selected row
        /// of the search result list.
        /// </summary>
        private void OnBrowseSelected(object sender, TabControlEventArgs e)
        {
            this.m_ObjectPath = "";
            this.m_open.Enabled = false;
            if (this.m_tabpages.SelectedIndex == 0)
            {
                ADTreeNode selectedNode = (ADTreeNode) this.m_tree.SelectedNode;
                if (selectedNode != null)
                {
                    this.m_information.Text = selectedNode.Information;
                    this.m_selection.Text = selectedNode.Text;
                    if (selectedNode.ObjectClass.ToLower() == this.m_filterclass.ToLower())
                    {
                        this.m_open.Enabled = true;
                    }
                    else if (selectedNode.ObjectClass.ToLower() == this.m_filterclass2.ToLower())
                    {
                        this.m_open.Enabled = true;
                    }
                    else if (selectedNode.ObjectClass.ToLower() == this.m_filterclass3.ToLower())
                    {
                        this.m_open.Enabled = true;
                    }
                    else
                    {
                        this.m_open.Enabled = false;
                    }
                    // The path is set only when the selection's class matches one of the filter
                    // classes. Otherwise it stays empty from the reset above.
                    if (this.m_open.Enabled)
                    {
                        this.m_ObjectPath = selectedNode.Address;
                    }
                }
            }
            else
            {
                // No selection on a list tab leaves Open disabled and the path empty.
                if (this.m_result_list.SelectedItems.Count == 0)
                {
                    return;
                }
                ADResultItem item = (ADResultItem) this.m_result_list.SelectedItems[0];
                if (item != null)
                {
                    if (item.ObjectClass.ToLower() == this.m_filterclass.ToLower())
                    {
                        this.m_open.Enabled = true;
                    }
                    else if (item.ObjectClass.ToLower() == this.m_filterclass2.ToLower())
                    {
                        this.m_open.Enabled = true;
                    }
                    else if (item.ObjectClass.ToLower() == this.m_filterclass3.ToLower())
                    {
                        this.m_open.Enabled = true;
                    }
                    else
                    {
                        this.m_open.Enabled = false;
                    }
                    if (this.m_open.Enabled)
                    {
                        this.m_ObjectPath = item.Path;
                    }
                }
            }
        }

        private void OnResultDoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Applies the same class test as the tree. A non-matching row disables Open but leaves any
        /// earlier value in m_ObjectPath; OnOK recomputes the path from the selection anyway.
        /// </summary>
        private void OnResultClick(object sender, EventArgs e)
        {
            // A click that leaves no item selected changes nothing.
            if (this.m_result_list.SelectedItems.Count == 0)
            {
                return;
            }
            ADResultItem item = (ADResultItem) this.m_result_list.SelectedItems[0];
            if (item != null)
            {
                if (item.ObjectClass.ToLower() == this.m_filterclass.ToLower())
                {
                    this.m_open.Enabled = true;
                }
                else if (item.ObjectClass.ToLower() == this.m_filterclass2.ToLower())
                {
                    this.m_open.Enabled = true;
                }
                else if (item.ObjectClass.ToLower() == this.m_filterclass3.ToLower())
                {
                    this.m_open.Enabled = true;
                }
                else
                {
                    this.m_open.Enabled = false;
                }
                if (this.m_open.Enabled)
                {
                    this.m_ObjectPath = item.Path;
                }
            }
        }

        private void OnComponentListDblClick(object sender, EventArgs e)
        {
        }

        private void OnComponentListClick(object sender, EventArgs e)
        {
            // Any component row enables Open, with no class filter applied.
            ListViewItem item = this.m_component_list.SelectedItems[0];
            if (item != null)
            {
                this.m_open.Enabled = true;
                this.m_ObjectPath = item.Text;
            }
        }

        /// <summary>
        /// Owner-draw handler for the scope combo. It has four cases: a selected row in the open
        /// list, an unselected row in the open list, the closed box while disabled, and the closed
        /// box while enabled. The disabled case draws no background.
        /// </summary>
        private void OnDrawScope(object sender, DrawItemEventArgs ea)
        {
            Rectangle bounds = ea.Bounds;
            try
            {
                // The image width offsets the text of items that have an image.
                Size imageSize = this.m_imageList.ImageSize;
                // Owner-drawn combo items. Text sits to the right of the image when the item has
                // one, and white is used on a selected background.
                ADScopeItem item = (ADScopeItem) this.m_scope.Items[ea.Index];
                FontStyle regular = FontStyle.Regular;
                if (item.GC)
                {
                    // The Global Catalog entry is drawn in bold to set it apart from domain
                    // scopes.
                    regular |= FontStyle.Bold;
                }
                if (this.m_scope.DroppedDown)
                {
                    if ((ea.State & DrawItemState.Selected) == DrawItemState.Selected)
                    {
                        ea.DrawBackground();
                        ea.DrawFocusRectangle();
                        if (item.ImageIndex != -1)
                        {
                            this.m_imageList.Draw(ea.Graphics, bounds.Left, bounds.Top, item.ImageIndex);
                            ea.Graphics.DrawString(item.DisplayText, new System.Drawing.Font(item.FontFace, 8f, regular), new SolidBrush(Color.White), (float) (bounds.Left + imageSize.Width), (float) (bounds.Top + 1));
                        }
                        else
                        {
                            ea.Graphics.DrawString(item.DisplayText, new System.Drawing.Font(item.FontFace, 8f, regular), new SolidBrush(Color.White), (float) bounds.Left, (float) bounds.Top);
                        }
                    }
                    else
                    {
                        ea.DrawBackground();
                        if (item.ImageIndex != -1)
                        {
                            this.m_imageList.Draw(ea.Graphics, bounds.Left, bounds.Top, item.ImageIndex);
                            ea.Graphics.DrawString(item.DisplayText, new System.Drawing.Font(item.FontFace, 8f, regular), new SolidBrush(Color.Black), (float) (bounds.Left + imageSize.Width), (float) (bounds.Top + 1));
                        }
                        else
                        {
                            ea.Graphics.DrawString(item.DisplayText, new System.Drawing.Font(item.FontFace, 8f, regular), new SolidBrush(Color.Black), (float) bounds.Left, (float) bounds.Top);
                        }
                    }
                }
                else if (!this.m_scope.Enabled)
                {
                    if (item.ImageIndex != -1)
                    {
                        this.m_imageList.Draw(ea.Graphics, bounds.Left, bounds.Top, item.ImageIndex);
                        ea.Graphics.DrawString(item.DisplayText, new System.Drawing.Font(item.FontFace, 8f, regular), new SolidBrush(Color.Black), (float) (bounds.Left + imageSize.Width), (float) (bounds.Top + 1));
                    }
                    else
                    {
                        ea.Graphics.DrawString(item.DisplayText, new System.Drawing.Font(item.FontFace, 8f, regular), new SolidBrush(Color.Black), (float) bounds.Left, (float) bounds.Top);
                    }
                }
                else if ((ea.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    ea.DrawBackground();
                    ea.DrawFocusRectangle();
                    if (item.ImageIndex != -1)
                    {
                        this.m_imageList.Draw(ea.Graphics, bounds.Left, bounds.Top, item.ImageIndex);
                        ea.Graphics.DrawString(item.DisplayText, new System.Drawing.Font(item.FontFace, 8f, regular), new SolidBrush(Color.White), (float) (bounds.Left + imageSize.Width), (float) (bounds.Top + 1));
                    }
                    else
                    {
                        ea.Graphics.DrawString(item.DisplayText, new System.Drawing.Font(item.FontFace, 8f, regular), new SolidBrush(Color.White), (float) bounds.Left, (float) bounds.Top);
                    }
                }
                else
                {
                    ea.DrawBackground();
                    if (item.ImageIndex != -1)
                    {
                        this.m_imageList.Draw(ea.Graphics, bounds.Left, bounds.Top, item.ImageIndex);
                        ea.Graphics.DrawString(item.DisplayText, new System.Drawing.Font(item.FontFace, 8f, regular), new SolidBrush(Color.Black), (float) (bounds.Left + imageSize.Width), (float) (bounds.Top + 1));
                    }
                    else
                    {
                        ea.Graphics.DrawString(item.DisplayText, new System.Drawing.Font(item.FontFace, 8f, regular), new SolidBrush(Color.Black), (float) bounds.Left, (float) bounds.Top);
                    }
                }
            }
            catch
            {
                // Fallback when the item cannot be drawn as an ADScopeItem. Index -1 means there
                // is no item to draw, so the form caption is used instead.
                if (ea.Index != -1)
                {
                    ea.Graphics.DrawString(this.m_scope.Items[ea.Index].ToString(), ea.Font, new SolidBrush(ea.ForeColor), (float) bounds.Left, (float) bounds.Top);
                }
                else
                {
                    ea.Graphics.DrawString(this.Text, ea.Font, new SolidBrush(ea.ForeColor), (float) bounds.Left, (float) bounds.Top);
                }
            }
        }

        private string SimplifyDN(string Address)
        {
            string str = Address;
            if (str.Contains("LDAP://"))
            {
                str = str.Substring(7);
            }
            if (str.Contains("GC://"))
            {
                str = str.Substring(5);
            }
            string[] strArray = str.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            return strArray[0].Substring(3);
        }

        private string GetFqdn(string Address)
        {
            string str5;
            string str = Address;
            if (str.Contains("LDAP://"))
            {
                str = str.Substring(7);
            }
            if (str.Contains("GC://"))
            {
                str = str.Substring(5);
            }
            // RemoveEmptyEntries drops the empty pieces left by doubled or trailing commas.
            string[] strArray = str.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            str = "";
            foreach (string str2 in strArray)
            {
                string[] strArray2 = str2.Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries);
                // Components without '=' are skipped. For a value that itself contains '=', only
                // the text up to the next '=' is kept.
                if (strArray2.Length > 1)
                {
                    if (str.Length > 0)
                    {
                        str5 = str;
                        // Example: "DC=corp,DC=example" yields "corp" and then "corp.example".
                        str = str5 + "." + strArray2[1];
                    }
                    else
                    {
                        str = strArray2[1];
                    }
                }
            }
            return str;
        }

        /// <summary>
        /// Has to be called before InitBrowser. It loads cached component-server credentials from
        /// settings and turns the component tab on when a server is given.
        /// </summary>
        public void EnableComponentFinder(string Servername)
        {
            try
            {
                CSVarCrypt crypt = new CSVarCrypt();
                this.m_fmsrv_username = Settings.Default.FMSRV_Username;
                this.m_fmsrv_password = crypt.Decode(Settings.Default.FMSRV_Password);
            }
            catch
            {
                this.m_fmsrv_username = "";
                this.m_fmsrv_password = "";
            }
            this.m_fmsrv_server = Servername;
            // An empty server name leaves the component tab disabled, and LoadDialog then removes
            // it.
            if (Servername != "")
            {
                this.m_fmsrv_enable = true;
                if (this.m_fmsrv_username != "")
                {
                    // The cached-credentials box is usable only when a username was stored. A
                    // failed load or decode leaves both values empty.
                    this.m_use_cached_credentials.Checked = true;
                    this.m_use_cached_credentials.Enabled = true;
                }
                else
                {
                    this.m_use_cached_credentials.Checked = false;
                    this.m_use_cached_credentials.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Logs in to m_fmsrv_server synchronously on the UI thread and adds one row per registered
        /// component. Rows are appended to whatever the list already holds.
        /// </summary>
        private void OnFindComponent(object sender, EventArgs e)
        {
            // Passed unchanged to GetRegisteredComponents.
            string[] AcceptParameters = new string[] { "InOut" };
            // The login dialog is shown when nothing is cached or the user unticked the
            // cached-credentials box. If it is cancelled, the connection below still uses whatever
            // values are currently held.
            if ((this.m_fmsrv_username == "") || !this.m_use_cached_credentials.Checked)
            {
                WindowsLoginDialog dialog = new WindowsLoginDialog();
                dialog.Headline = this.GetResourceString("ids_fmsrv_login");
                dialog.Description = this.GetResourceString("ids_fmsrv_login_description");
                dialog.SaveCredentialsEnabled = true;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.m_fmsrv_username = dialog.Username;
                    this.m_fmsrv_password = dialog.Password;
                    if (dialog.SaveCredentialsEnabled)
                    {
                        CSVarCrypt crypt = new CSVarCrypt();
                        Settings.Default.FMSRV_Username = this.m_fmsrv_username;
                        // The password is stored only in encoded form through CSVarCrypt.
                        // EnableComponentFinder decodes it the same way.
                        Settings.Default.FMSRV_Password = crypt.Encode(this.m_fmsrv_password);
                        // Persists the user settings, so a later EnableComponentFinder finds these
                        // values.
                        Settings.Default.Save();
                        this.m_use_cached_credentials.Enabled = true;
                        this.m_use_cached_credentials.Checked = true;
                    }
                }
            }
            // A new connection and login on each click.
            FmsrvConnection connection = new FmsrvConnection(this.m_fmsrv_server, this.m_fmsrv_username, this.m_fmsrv_password);
            FmsrvConnectionLoginMessage message = connection.Login();
            if (!message.success)
            {
                // Credentials are cleared on failure, so the next Find prompts again instead of
                // reusing the rejected ones.
                this.m_fmsrv_username = "";
                this.m_fmsrv_password = "";
                MessageBox.Show(this, $"{this.GetResourceString("ids_fmsrv_login_failed")} ({message.message})", this.GetResourceString("ids_fmsrv_login"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                foreach (FmsrvConnectionRegCompMessageComponent component in connection.GetRegisteredComponents(AcceptParameters).Response.RegListComp)
                {
                    // The CFGPROXY registration is never listed.
                    if (component.RegName != "CFGPROXY")
                    {
                        // The first column is the registered name that OK returns, and the second
                        // column is the server.
                        ListViewItem item = this.m_component_list.Items.Add(component.RegName);
                        item.SubItems.Add(this.m_fmsrv_server);
                        // The icon index follows the order images were added to m_compimages. 0 is
                        // the default image. The first matching substring wins, so the order of
                        // these tests matters.
                        int num = 0;
                        // Example: "x-msx2kgate" gets 1, and a name containing both "filegw" and
                        // "notes" gets 3 because filegw is tested first.
                        if (component.RegName.Contains("msx2k"))
                        {
                            num = 1;
                        }
                        else if (component.RegName.Contains("msxbcs"))
                        {
                            num = 2;
                        }
                        else if (component.RegName.Contains("filegw"))
                        {
                            num = 3;
                        }
                        else if (component.RegName.Contains("clientgw"))
                        {
                            num = 4;
                        }
                        else if (component.RegName.Contains("notes"))
                        {
                            num = 5;
                        }
                        else if (component.RegName.Contains("sapc"))
                        {
                            num = 6;
                        }
                        else if (component.RegName.Contains("printg"))
                        {
                            num = 7;
                        }
                        item.ImageIndex = num;
                    }
                }
            }
        }

        /// <summary>
        /// Empty after Cancel, or when nothing valid was selected.
        /// </summary>
        public string GetObjectPath()
        {
            return this.m_ObjectPath;
        }

        /// <summary>
        /// Turns the object's DN into a NetBIOS domain name. GetFqdn joins the DC parts into a DNS
        /// name, which is then looked up through WinAPIDCService and upper-cased.
        /// </summary>
        private string GetDomainMembership(string ObjectPath)
        {
            Fadsi2 pi = new Fadsi2();
            string input = "";
            string retVal = "";
            if (this.m_username != "")
            {
                pi.SetCredentials(this.m_username, this.m_password);
                pi.SetDomainControllers(this.m_dc_list);
            }
            DSGetDCName.WinAPIDCService service = new DSGetDCName.WinAPIDCService();
            if (pi.OpenObject(ObjectPath))
            {
                foreach (string str3 in pi.GetAttribute("distinguishedName").Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Keeps only the DC= parts of the object's DN. Example:
                    // "CN=u,OU=x,DC=corp,DC=example,DC=com" becomes "DC=corp,DC=example,DC=com",
                    // which GetFqdn turns into "corp.example.com".
                    if (str3.ToLower().Contains("dc="))
                    {
                        if (input.Length == 0)
                        {
                            input = str3;
                        }
                        else
                        {
                            input = input + "," + str3;
                        }
                    }
                }
                // Closed before the lookup. Only the collected DC parts are used afterwards.
                pi.CloseObject();
            }
            input = this.GetFqdn(input);
            // "UNKNOWN" is returned when the object cannot be opened or has no DC components. It
            // is also used when the NetBIOS lookup yields an empty name.
            if (input.Length <= 0)
            {
                return "UNKNOWN";
            }
            retVal = service.GetNetbiosDomainNameFromDNSName(input);
            if (retVal.Length == 0)
            {
                retVal = "UNKNOWN";
            }
            // Example: a lookup result "corp" becomes "CORP".
            retVal = retVal.ToUpper();
            return retVal;
        }

        /// <summary>
        /// Opens the chosen object twice, once in GetDomainMembership and once here for
        /// samAccountName, each time with its own Fadsi2.
        /// </summary>
        public string GetAccountName()
        {
            Fadsi2 pi = new Fadsi2();
            // Resolves the object chosen by the last OK or selection. With an empty m_ObjectPath,
            // OpenObject determines the outcome.
            string domainMembership = this.GetDomainMembership(this.m_ObjectPath);
            string str2 = "";
            string str3 = "<Error>";
            if (this.m_username != "")
            {
                pi.SetCredentials(this.m_username, this.m_password);
                pi.SetDomainControllers(this.m_dc_list);
            }
            if (pi.OpenObject(this.m_ObjectPath))
            {
                str2 = pi.GetAttribute("samAccountName");
                pi.CloseObject();
            }
            // Gives "DOMAIN\samAccountName", or "<Error>" if the account name could not be read.
            // Because GetDomainMembership never returns an empty string, a result such as
            // "UNKNOWN\name" is possible.
            if ((str2.Length > 0) && (domainMembership.Length > 0))
            {
                // Example: domain "CORP" and samAccountName "jdoe" give "CORP\jdoe".
                str3 = domainMembership + @"\" + str2;
            }
            return str3;
        }

        /// <summary>
        /// Reads one attribute of the chosen object. Returns "" when the object cannot be opened.
        /// </summary>
        public string GetObjectAttribute(string Attribute)
        {
            // Uses the same credentials rule as every other lookup. m_ObjectPath is whatever the
            // last OK, tab change or click set.
            Fadsi2 pi = new Fadsi2();
            if (this.m_username != "")
            {
                pi.SetCredentials(this.m_username, this.m_password);
                pi.SetDomainControllers(this.m_dc_list);
            }
            if (pi.OpenObject(this.m_ObjectPath))
            {
                return pi.GetAttribute(Attribute);
            }
            return "";
        }

        /// <summary>
        /// Enter in the name box runs the search directly.
        /// </summary>
        private void OnKey(object sender, KeyPressEventArgs e)
        {
            // Only Enter in the name box starts a search, and the Find button is passed as the
            // sender.
            if ((sender == this.m_name) && (e.KeyChar == '\r'))
            {
                this.OnFind(this.m_find_button, new EventArgs());
            }
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.m_scope_worker != null)
            {
                // Pumps messages so the worker's queued ProgressChanged and RunWorkerCompleted
                // handlers can run on the UI thread before the form goes away.
                while (this.m_scope_worker.IsBusy)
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

        /// <summary>
        /// Disposes the designer container when disposing, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control hierarchy, applies layout and text from the form's resources and
        /// wires the event handlers. Tabs are added in the order browse, find, component, which
        /// fixes the indexes LoadDialog and InitializeDialog remove by. The form is TopMost, and
        /// its Open and Cancel buttons call OnOK and OnCancel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ADsBrowser));
            this.m_split_h2 = new System.Windows.Forms.SplitContainer();
            this.m_search_text = new System.Windows.Forms.Label();
            this.m_find_button = new System.Windows.Forms.Button();
            this.m_name = new System.Windows.Forms.TextBox();
            this.m_scope = new System.Windows.Forms.ComboBox();
            this.m_label_name = new System.Windows.Forms.Label();
            this.m_label_scope = new System.Windows.Forms.Label();
            this.m_search_label = new System.Windows.Forms.Label();
            this.m_result_list = new System.Windows.Forms.ListView();
            this.m_found_name = new System.Windows.Forms.ColumnHeader();
            this.m_found_desc = new System.Windows.Forms.ColumnHeader();
            this.m_found_cname = new System.Windows.Forms.ColumnHeader();
            this.m_split_h = new System.Windows.Forms.SplitContainer();
            this.m_tabpages = new System.Windows.Forms.TabControl();
            this.m_browse = new System.Windows.Forms.TabPage();
            this.m_TablePanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_tree = new System.Windows.Forms.TreeView();
            this.m_workPanel = new System.Windows.Forms.Panel();
            this.m_label_information = new System.Windows.Forms.Label();
            this.m_label_selection = new System.Windows.Forms.Label();
            this.m_information = new System.Windows.Forms.TextBox();
            this.m_selection = new System.Windows.Forms.TextBox();
            this.m_find = new System.Windows.Forms.TabPage();
            this.m_fmsrv_tab = new System.Windows.Forms.TabPage();
            this.m_fmsrv_splitter = new System.Windows.Forms.SplitContainer();
            this.m_use_cached_credentials = new System.Windows.Forms.CheckBox();
            this.m_fmsrv_find = new System.Windows.Forms.Button();
            this.m_servername = new System.Windows.Forms.TextBox();
            this.m_label_servername = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_component_list = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.m_cancel = new System.Windows.Forms.Button();
            this.m_open = new System.Windows.Forms.Button();
            this.m_progress = new System.Windows.Forms.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.m_split_h2)).BeginInit();
            this.m_split_h2.Panel1.SuspendLayout();
            this.m_split_h2.Panel2.SuspendLayout();
            this.m_split_h2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_split_h)).BeginInit();
            this.m_split_h.Panel1.SuspendLayout();
            this.m_split_h.Panel2.SuspendLayout();
            this.m_split_h.SuspendLayout();
            this.m_tabpages.SuspendLayout();
            this.m_browse.SuspendLayout();
            this.m_TablePanel.SuspendLayout();
            this.m_workPanel.SuspendLayout();
            this.m_find.SuspendLayout();
            this.m_fmsrv_tab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_fmsrv_splitter)).BeginInit();
            this.m_fmsrv_splitter.Panel1.SuspendLayout();
            this.m_fmsrv_splitter.Panel2.SuspendLayout();
            this.m_fmsrv_splitter.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_split_h2
            // 
            resources.ApplyResources(this.m_split_h2, "m_split_h2");
            this.m_split_h2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.m_split_h2.Name = "m_split_h2";
            // 
            // m_split_h2.Panel1
            // 
            this.m_split_h2.Panel1.Controls.Add(this.m_search_text);
            this.m_split_h2.Panel1.Controls.Add(this.m_find_button);
            this.m_split_h2.Panel1.Controls.Add(this.m_name);
            this.m_split_h2.Panel1.Controls.Add(this.m_scope);
            this.m_split_h2.Panel1.Controls.Add(this.m_label_name);
            this.m_split_h2.Panel1.Controls.Add(this.m_label_scope);
            this.m_split_h2.Panel1.Controls.Add(this.m_search_label);
            // 
            // m_split_h2.Panel2
            // 
            this.m_split_h2.Panel2.Controls.Add(this.m_result_list);
            // 
            // m_search_text
            // 
            resources.ApplyResources(this.m_search_text, "m_search_text");
            this.m_search_text.Name = "m_search_text";
            // 
            // m_find_button
            // 
            resources.ApplyResources(this.m_find_button, "m_find_button");
            this.m_find_button.Name = "m_find_button";
            this.m_find_button.UseVisualStyleBackColor = true;
            this.m_find_button.Click += new System.EventHandler(this.OnFind);
            // 
            // m_name
            // 
            resources.ApplyResources(this.m_name, "m_name");
            this.m_name.Name = "m_name";
            this.m_name.TextChanged += new System.EventHandler(this.OnNameChanged);
            this.m_name.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKey);
            // 
            // m_scope
            // 
            resources.ApplyResources(this.m_scope, "m_scope");
            this.m_scope.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_scope.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_scope.FormattingEnabled = true;
            this.m_scope.Name = "m_scope";
            this.m_scope.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.OnDrawScope);
            // 
            // m_label_name
            // 
            resources.ApplyResources(this.m_label_name, "m_label_name");
            this.m_label_name.Name = "m_label_name";
            // 
            // m_label_scope
            // 
            resources.ApplyResources(this.m_label_scope, "m_label_scope");
            this.m_label_scope.Name = "m_label_scope";
            // 
            // m_search_label
            // 
            resources.ApplyResources(this.m_search_label, "m_search_label");
            this.m_search_label.Name = "m_search_label";
            // 
            // m_result_list
            // 
            this.m_result_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                    this.m_found_name,
                    this.m_found_desc,
                    this.m_found_cname});
            resources.ApplyResources(this.m_result_list, "m_result_list");
            this.m_result_list.FullRowSelect = true;
            this.m_result_list.HideSelection = false;
            this.m_result_list.Name = "m_result_list";
            this.m_result_list.UseCompatibleStateImageBehavior = false;
            this.m_result_list.View = System.Windows.Forms.View.Details;
            this.m_result_list.Click += new System.EventHandler(this.OnResultClick);
            this.m_result_list.DoubleClick += new System.EventHandler(this.OnResultDoubleClick);
            // 
            // m_found_name
            // 
            resources.ApplyResources(this.m_found_name, "m_found_name");
            // 
            // m_found_desc
            // 
            resources.ApplyResources(this.m_found_desc, "m_found_desc");
            // 
            // m_found_cname
            // 
            resources.ApplyResources(this.m_found_cname, "m_found_cname");
            // 
            // m_split_h
            // 
            resources.ApplyResources(this.m_split_h, "m_split_h");
            this.m_split_h.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.m_split_h.Name = "m_split_h";
            // 
            // m_split_h.Panel1
            // 
            this.m_split_h.Panel1.Controls.Add(this.m_tabpages);
            // 
            // m_split_h.Panel2
            // 
            this.m_split_h.Panel2.Controls.Add(this.m_cancel);
            this.m_split_h.Panel2.Controls.Add(this.m_open);
            this.m_split_h.Panel2.Controls.Add(this.m_progress);
            // 
            // m_tabpages
            // 
            this.m_tabpages.Controls.Add(this.m_browse);
            this.m_tabpages.Controls.Add(this.m_find);
            this.m_tabpages.Controls.Add(this.m_fmsrv_tab);
            resources.ApplyResources(this.m_tabpages, "m_tabpages");
            this.m_tabpages.Name = "m_tabpages";
            this.m_tabpages.SelectedIndex = 0;
            this.m_tabpages.Selected += new System.Windows.Forms.TabControlEventHandler(this.OnBrowseSelected);
            // 
            // m_browse
            // 
            this.m_browse.Controls.Add(this.m_TablePanel);
            resources.ApplyResources(this.m_browse, "m_browse");
            this.m_browse.Name = "m_browse";
            this.m_browse.UseVisualStyleBackColor = true;
            // 
            // m_TablePanel
            // 
            resources.ApplyResources(this.m_TablePanel, "m_TablePanel");
            this.m_TablePanel.Controls.Add(this.m_tree, 0, 0);
            this.m_TablePanel.Controls.Add(this.m_workPanel, 0, 1);
            this.m_TablePanel.Name = "m_TablePanel";
            // 
            // m_tree
            // 
            resources.ApplyResources(this.m_tree, "m_tree");
            this.m_tree.HideSelection = false;
            this.m_tree.Name = "m_tree";
            this.m_tree.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.OnTreeItemExpanding);
            this.m_tree.Click += new System.EventHandler(this.OnTreeItemClick);
            // 
            // m_workPanel
            // 
            this.m_workPanel.Controls.Add(this.m_label_information);
            this.m_workPanel.Controls.Add(this.m_label_selection);
            this.m_workPanel.Controls.Add(this.m_information);
            this.m_workPanel.Controls.Add(this.m_selection);
            resources.ApplyResources(this.m_workPanel, "m_workPanel");
            this.m_workPanel.Name = "m_workPanel";
            // 
            // m_label_information
            // 
            resources.ApplyResources(this.m_label_information, "m_label_information");
            this.m_label_information.Name = "m_label_information";
            // 
            // m_label_selection
            // 
            resources.ApplyResources(this.m_label_selection, "m_label_selection");
            this.m_label_selection.Name = "m_label_selection";
            // 
            // m_information
            // 
            resources.ApplyResources(this.m_information, "m_information");
            this.m_information.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_information.Name = "m_information";
            this.m_information.ReadOnly = true;
            // 
            // m_selection
            // 
            resources.ApplyResources(this.m_selection, "m_selection");
            this.m_selection.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_selection.Name = "m_selection";
            this.m_selection.ReadOnly = true;
            // 
            // m_find
            // 
            this.m_find.Controls.Add(this.m_split_h2);
            resources.ApplyResources(this.m_find, "m_find");
            this.m_find.Name = "m_find";
            this.m_find.UseVisualStyleBackColor = true;
            // 
            // m_fmsrv_tab
            // 
            this.m_fmsrv_tab.Controls.Add(this.m_fmsrv_splitter);
            resources.ApplyResources(this.m_fmsrv_tab, "m_fmsrv_tab");
            this.m_fmsrv_tab.Name = "m_fmsrv_tab";
            this.m_fmsrv_tab.UseVisualStyleBackColor = true;
            // 
            // m_fmsrv_splitter
            // 
            resources.ApplyResources(this.m_fmsrv_splitter, "m_fmsrv_splitter");
            this.m_fmsrv_splitter.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.m_fmsrv_splitter.Name = "m_fmsrv_splitter";
            // 
            // m_fmsrv_splitter.Panel1
            // 
            this.m_fmsrv_splitter.Panel1.Controls.Add(this.m_use_cached_credentials);
            this.m_fmsrv_splitter.Panel1.Controls.Add(this.m_fmsrv_find);
            this.m_fmsrv_splitter.Panel1.Controls.Add(this.m_servername);
            this.m_fmsrv_splitter.Panel1.Controls.Add(this.m_label_servername);
            this.m_fmsrv_splitter.Panel1.Controls.Add(this.label2);
            // 
            // m_fmsrv_splitter.Panel2
            // 
            this.m_fmsrv_splitter.Panel2.Controls.Add(this.m_component_list);
            // 
            // m_use_cached_credentials
            // 
            resources.ApplyResources(this.m_use_cached_credentials, "m_use_cached_credentials");
            this.m_use_cached_credentials.Name = "m_use_cached_credentials";
            this.m_use_cached_credentials.UseVisualStyleBackColor = true;
            // 
            // m_fmsrv_find
            // 
            resources.ApplyResources(this.m_fmsrv_find, "m_fmsrv_find");
            this.m_fmsrv_find.Name = "m_fmsrv_find";
            this.m_fmsrv_find.UseVisualStyleBackColor = true;
            this.m_fmsrv_find.Click += new System.EventHandler(this.OnFindComponent);
            // 
            // m_servername
            // 
            resources.ApplyResources(this.m_servername, "m_servername");
            this.m_servername.Name = "m_servername";
            // 
            // m_label_servername
            // 
            resources.ApplyResources(this.m_label_servername, "m_label_servername");
            this.m_label_servername.Name = "m_label_servername";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // m_component_list
            // 
            this.m_component_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                    this.columnHeader1,
                    this.columnHeader3});
            resources.ApplyResources(this.m_component_list, "m_component_list");
            this.m_component_list.FullRowSelect = true;
            this.m_component_list.HideSelection = false;
            this.m_component_list.Name = "m_component_list";
            this.m_component_list.UseCompatibleStateImageBehavior = false;
            this.m_component_list.View = System.Windows.Forms.View.Details;
            this.m_component_list.Click += new System.EventHandler(this.OnComponentListClick);
            this.m_component_list.DoubleClick += new System.EventHandler(this.OnComponentListDblClick);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // m_cancel
            // 
            resources.ApplyResources(this.m_cancel, "m_cancel");
            this.m_cancel.Name = "m_cancel";
            this.m_cancel.UseVisualStyleBackColor = true;
            this.m_cancel.Click += new System.EventHandler(this.OnCancel);
            // 
            // m_open
            // 
            resources.ApplyResources(this.m_open, "m_open");
            this.m_open.Name = "m_open";
            this.m_open.UseVisualStyleBackColor = true;
            this.m_open.Click += new System.EventHandler(this.OnOK);
            // 
            // m_progress
            // 
            resources.ApplyResources(this.m_progress, "m_progress");
            this.m_progress.Name = "m_progress";
            // 
            // ADsBrowser
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_split_h);
            this.MaximizeBox = false;
            this.Name = "ADsBrowser";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.m_split_h2.Panel1.ResumeLayout(false);
            this.m_split_h2.Panel1.PerformLayout();
            this.m_split_h2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_split_h2)).EndInit();
            this.m_split_h2.ResumeLayout(false);
            this.m_split_h.Panel1.ResumeLayout(false);
            this.m_split_h.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_split_h)).EndInit();
            this.m_split_h.ResumeLayout(false);
            this.m_tabpages.ResumeLayout(false);
            this.m_browse.ResumeLayout(false);
            this.m_TablePanel.ResumeLayout(false);
            this.m_workPanel.ResumeLayout(false);
            this.m_workPanel.PerformLayout();
            this.m_find.ResumeLayout(false);
            this.m_fmsrv_tab.ResumeLayout(false);
            this.m_fmsrv_splitter.Panel1.ResumeLayout(false);
            this.m_fmsrv_splitter.Panel1.PerformLayout();
            this.m_fmsrv_splitter.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_fmsrv_splitter)).EndInit();
            this.m_fmsrv_splitter.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
