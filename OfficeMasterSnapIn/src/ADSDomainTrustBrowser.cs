/*
 * A modal picker that lists forest root domains, their child domains and the domains reached
 * through external or forest trusts, and returns the chosen domain name and its DC= path. The
 * constructor starts a BackgroundWorker that fetches the domain list with a timeout read from the
 * registry. The progress handler stores the list on the UI thread, and the completion handler
 * builds the tree and enables the tab. Selecting a node copies its text into the selection box,
 * whose TextChanged handler enables OK only while the box is non-empty; the caller reads
 * SelectedName or SelectedPath after the dialog closes with OK.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.DirectoryServices.ActiveDirectory;
using System.Resources;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    public class ADSDomainTrustBrowser : Form
    {
        private DomainList m_domainlist;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl m_tab;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TreeView m_tree;
        private System.Windows.Forms.Button m_cancel;
        private System.Windows.Forms.Button m_ok;
        private System.Windows.Forms.ProgressBar m_progress;
        private ImageList m_imageList;
        /// <summary>
        /// Top node of the tree; it is added in the constructor and every domain node hangs under
        /// it.
        /// </summary>
        private ADSTrustItem m_root = new ADSTrustItem();
        private System.Windows.Forms.TextBox m_selection;
        private System.Windows.Forms.Label label1;
        BackgroundWorker m_scope_worker;
        ADSTrustItem m_sel;
        public ADSDomainTrustBrowser()
        {
            InitializeComponent();
            m_imageList = new ImageList();
            m_imageList.ColorDepth = ColorDepth.Depth8Bit;
            m_imageList.TransparentColor = System.Drawing.Color.White;
            m_imageList.Images.Add(Properties.Resources.adtrusts);
            m_imageList.Images.Add(Properties.Resources.trustdomains);
            m_imageList.Images.Add(Properties.Resources.trusteddomain);
            m_tree.ImageList = m_imageList;
            m_tree.Nodes.Add(m_root);
            EnableControls(false);
            m_scope_worker = new System.ComponentModel.BackgroundWorker();
            m_scope_worker.WorkerReportsProgress = true;
            m_scope_worker.DoWork += new System.ComponentModel.DoWorkEventHandler(m_scope_worker_threadproc);
            m_scope_worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(m_scope_worker_progress);
            m_scope_worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(m_scope_worker_finished);
            // Read on the UI thread and handed to the worker as its argument.
            int seconds = GetTimeoutValue();
            // A new instance has no list yet, because the DomainList setter can only run after
            // construction, so the background fetch starts here and the tab stays disabled until
            // it completes.
            if (m_domainlist == null)
            {
                m_scope_worker.RunWorkerAsync(seconds);
            }
            else
            {
                EnableControls(true);
                InitializeDialog();
            }
            // OK starts disabled and is only enabled through OnSelectedTextChanged.
            m_ok.Enabled = false;
        }
        /// <summary>
        /// Runs on the UI thread once the list is in m_domainlist. For each root domain it adds the
        /// non-root entries whose Name contains the root's Name as a substring, then asks the
        /// directory for that domain's trusts.
        /// </summary>
        private void InitializeDialog()
        {
            m_progress.Value = 0;
            if (m_domainlist != null)
            {
                foreach (DomainListItem domain in m_domainlist)
                {
                    if (domain.RootDomain)
                    {
                        ADSTrustItem domainnode = new ADSTrustItem(domain.Name, domain.FQDN);
                        foreach (DomainListItem entry in m_domainlist)
                        {
                            if (entry.RootDomain != true)
                            {
                                if (entry.Name.Contains(domain.Name))
                                {
                                    ADSTrustItem cross = new ADSTrustItem(entry.Name, entry.FQDN);
                                    domainnode.Nodes.Add(cross);
                                }
                            }
                        }
                        // A failure here, such as a trusted domain that cannot be reached, drops
                        // the remaining trust nodes for this domain, but the domain node and its
                        // children are still added below.
                        try
                        {
                            Domain d = Domain.GetDomain(new DirectoryContext(DirectoryContextType.Domain, domain.FQDN));
                            TrustRelationshipInformationCollection trusts = d.GetAllTrustRelationships();
                            foreach (TrustRelationshipInformation trust in trusts)
                            {
                                // Only external and forest trusts are shown; each trust node
                                // carries the trusted domain's distinguishedName and its DNS name.
                                if ((trust.TrustType == TrustType.External) || (trust.TrustType == TrustType.Forest))
                                {
                                    if (trust.TargetName != d.Name)
                                    {
                                        Domain dom2 = Domain.GetDomain(new DirectoryContext(DirectoryContextType.Domain,trust.TargetName));
                                        string dn = dom2.Name;
                                        ADSTrustItem tr = new ADSTrustItem((string)dom2.GetDirectoryEntry().Properties["distinguishedName"].Value, dn,true);
                                        domainnode.Nodes.Add(tr);
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                        m_root.Nodes.Add(domainnode);
                    }
                }
            }
            // With a null list, the tree holds only the expanded root.
            m_root.ExpandAll();
        }
        private void EnableControls(bool enable)
        {
            m_tab.Enabled = enable;
        }
        /// <summary>
        /// Completion is raised after the progress report that carried the list, so
        /// InitializeDialog sees it; if GetDomainList threw, the list stays null and only the root
        /// appears.
        /// </summary>
        private void m_scope_worker_finished(object sender, RunWorkerCompletedEventArgs e)
        {
            InitializeDialog();
            EnableControls(true);
        }
        private void m_scope_worker_progress(object sender, ProgressChangedEventArgs e)
        {
            m_progress.Maximum = 100;
            m_progress.Value = e.ProgressPercentage;

            if (e.UserState != null)
            {
                m_domainlist = (DomainList)e.UserState;
            }
        }
        /// <summary>
        /// Runs on a worker thread and touches no controls; the list travels back as the UserState
        /// of the 80 percent report rather than in e.Result.
        /// </summary>
        private void m_scope_worker_threadproc(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker w = (BackgroundWorker)sender;
            ADDomainEx o = new ADDomainEx();
            int seconds = (int)e.Argument;
            w.ReportProgress(50, null);
            DomainList domains = o.GetDomainList(seconds);
            w.ReportProgress(80, domains);
        }
        /// <summary>
        /// Reads TimeoutSec from the current user's registry key; a value outside 1 to 60, such as
        /// 0 or 90, becomes 10. A missing key or value, or one that is not an integer, throws and
        /// gives 2.
        /// </summary>
        private int GetTimeoutValue()
        {
            try
            {
                RegistryKey mmc_root = Registry.CurrentUser.OpenSubKey("Software\\Priroza\\mmc_config");
                int timeout = (int)mmc_root.GetValue("TimeoutSec");
                if ((timeout <= 0) || (timeout > 60))
                {
                    timeout = 10;
                }
                return timeout;
            }
            catch
            {
                return 2;
            }
        }
        public DomainList DomainList
        {
            get
            {
                return m_domainlist;
            }
            set
            {
                m_domainlist = value;
            }
        }
        /// <summary>
        /// Every node in the tree is an ADSTrustItem, so the casts hold; choosing the root clears
        /// the box, which disables OK.
        /// </summary>
        private void OnSelectTreeNode(object sender, TreeViewEventArgs e)
        {
            m_sel = (ADSTrustItem)e.Node;
            if (e.Node == m_root)
            {
                m_selection.Text = "";
                return;
            }
            ADSTrustItem new_node = (ADSTrustItem)e.Node;
            m_selection.Text = new_node.Text;
        }
        private void OnOK(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
        private void OnCancel(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        private void OnSelectedTextChanged(object sender, EventArgs e)
        {
            if (m_selection.Text.Length > 0)
            {
                m_ok.Enabled = true;
                return;
            }
            m_ok.Enabled = false;
        }
        /// <summary>
        /// Built from the text in the box, not from the DN stored on the node.
        /// </summary>
        public string SelectedPath
        {
            get
            {
                return ConvertNameToPath(m_selection.Text);
            }
        }
        public string SelectedName
        {
            get
            {
                return m_selection.Text;
            }
        }
        /// <summary>
        /// Splits the DNS name on dots, so corp.example.com becomes DC=corp,DC=example,DC=com; an
        /// empty name returns DC= alone.
        /// </summary>
        private string ConvertNameToPath(string Name)
        {
            string[] dnstokens = Name.Split(new string[] { "." }, StringSplitOptions.None);
            string DN = "";
            foreach (string dn in dnstokens)
            {
                if (DN.Length > 0)
                {
                    DN = DN + ",";
                }
                DN+=("DC=" + dn);
            }
            return DN;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates the controls and takes their layout and captions from the form's resources. It
        /// wires AfterSelect on the tree and TextChanged on the selection box, which drive the OK
        /// button, and makes m_cancel the form's cancel button.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ADSDomainTrustBrowser));
            this.m_tab = new System.Windows.Forms.TabControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.m_selection = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_tree = new System.Windows.Forms.TreeView();
            this.m_cancel = new System.Windows.Forms.Button();
            this.m_ok = new System.Windows.Forms.Button();
            this.m_progress = new System.Windows.Forms.ProgressBar();
            this.m_tab.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tab
            // 
            this.m_tab.AccessibleDescription = null;
            this.m_tab.AccessibleName = null;
            resources.ApplyResources(this.m_tab, "m_tab");
            this.m_tab.BackgroundImage = null;
            this.m_tab.Controls.Add(this.tabPage2);
            this.m_tab.Font = null;
            this.m_tab.Name = "m_tab";
            this.m_tab.SelectedIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.AccessibleDescription = null;
            this.tabPage2.AccessibleName = null;
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.BackgroundImage = null;
            this.tabPage2.Controls.Add(this.m_selection);
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Controls.Add(this.m_tree);
            this.tabPage2.Font = null;
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // m_selection
            // 
            this.m_selection.AccessibleDescription = null;
            this.m_selection.AccessibleName = null;
            resources.ApplyResources(this.m_selection, "m_selection");
            this.m_selection.BackgroundImage = null;
            this.m_selection.Font = null;
            this.m_selection.Name = "m_selection";
            this.m_selection.TextChanged += new System.EventHandler(this.OnSelectedTextChanged);
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // m_tree
            // 
            this.m_tree.AccessibleDescription = null;
            this.m_tree.AccessibleName = null;
            resources.ApplyResources(this.m_tree, "m_tree");
            this.m_tree.BackgroundImage = null;
            this.m_tree.Font = null;
            this.m_tree.FullRowSelect = true;
            this.m_tree.Name = "m_tree";
            this.m_tree.ShowRootLines = false;
            this.m_tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnSelectTreeNode);
            // 
            // m_cancel
            // 
            this.m_cancel.AccessibleDescription = null;
            this.m_cancel.AccessibleName = null;
            resources.ApplyResources(this.m_cancel, "m_cancel");
            this.m_cancel.BackgroundImage = null;
            this.m_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancel.Font = null;
            this.m_cancel.Name = "m_cancel";
            this.m_cancel.UseVisualStyleBackColor = true;
            this.m_cancel.Click += new System.EventHandler(this.OnCancel);
            // 
            // m_ok
            // 
            this.m_ok.AccessibleDescription = null;
            this.m_ok.AccessibleName = null;
            resources.ApplyResources(this.m_ok, "m_ok");
            this.m_ok.BackgroundImage = null;
            this.m_ok.Font = null;
            this.m_ok.Name = "m_ok";
            this.m_ok.UseVisualStyleBackColor = true;
            this.m_ok.Click += new System.EventHandler(this.OnOK);
            // 
            // m_progress
            // 
            this.m_progress.AccessibleDescription = null;
            this.m_progress.AccessibleName = null;
            resources.ApplyResources(this.m_progress, "m_progress");
            this.m_progress.BackgroundImage = null;
            this.m_progress.Font = null;
            this.m_progress.Name = "m_progress";
            // 
            // ADSDomainTrustBrowser
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.m_cancel;
            this.Controls.Add(this.m_progress);
            this.Controls.Add(this.m_ok);
            this.Controls.Add(this.m_cancel);
            this.Controls.Add(this.m_tab);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "ADSDomainTrustBrowser";
            this.TopMost = true;
            this.m_tab.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
