/*
 * Shows a dialog that lists the forest's global catalog servers with check boxes and saves the
 * checked ones, plus a root domain, into the application settings. The constructor starts a
 * BackgroundWorker whose DoWork enumerates catalogs through the directory APIs and passes each
 * name through ReportProgress, so list items are built in ProgressChanged rather than on the
 * worker thread. Stored entries the search did not find are reported with percentage 1 and become
 * manual items. RunWorkerCompleted re-enables the controls and clears the modified state, and
 * SaveValues writes the checked distinguished names and the root domain in DC= form.
 * MessageBoxCheckable is a separate message dialog whose check box the caller reads after it
 * closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.DirectoryServices;
using System.DirectoryServices.Protocols;
using System.Resources;
using System.Reflection;

#pragma warning disable 1591

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// Modal settings form. Its controls stay disabled until the background search completes, and
    /// the Apply button doubles as the "unsaved changes" flag.
    /// </summary>
    public class GCSelection : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl m_main_tab;
        private System.Windows.Forms.TabPage m_tab_1;
        private System.Windows.Forms.Label m_label;
        private System.Windows.Forms.Button m_apply;
        private System.Windows.Forms.Button m_cancel;
        private System.Windows.Forms.Button m_ok;
        private System.Windows.Forms.ListView m_gc_list;
        private System.Windows.Forms.ColumnHeader m_col_name;
        private System.Windows.Forms.Button m_remove;
        private System.Windows.Forms.Button m_add;
        private System.Windows.Forms.TextBox m_root_domain;
        private System.Windows.Forms.Label m_label_root_domain;
        private System.Windows.Forms.Panel m_wait_panel;
        private System.Windows.Forms.Button m_cancel_search;
        private System.Windows.Forms.Label m_search_text;
        private System.Windows.Forms.ProgressBar progressBar1;
        /// <summary>
        /// Holds a single image at index 0, which every GCComboBoxItem uses through its ImageIndex.
        /// </summary>
        private ImageList m_imagelist = new ImageList();
        /// <summary>
        /// Runs the catalog search off the UI thread. Cancellation is only a flag, checked before
        /// the search and between catalogs.
        /// </summary>
        private BackgroundWorker m_worker = new BackgroundWorker();

        public GCSelection()
        {
            InitializeComponent();

            m_imagelist.Images.Add(Properties.Resources.gc);
            m_gc_list.SmallImageList = m_imagelist;

            m_worker.WorkerSupportsCancellation = true;
            m_worker.WorkerReportsProgress = true;
            m_worker.DoWork += new DoWorkEventHandler(m_worker_DoWork);
            m_worker.ProgressChanged += new ProgressChangedEventHandler(m_worker_ProgressChanged);
            m_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_worker_RunWorkerCompleted);
            // While the search runs, OK, Cancel and Apply are disabled, so the dialog cannot close
            // or save a half-filled list. Only the wait panel's cancel button responds.
            EnableItems(false);
            m_wait_panel.Visible = true;
            m_cancel_search.Enabled = true;
            m_worker.RunWorkerAsync();
        }

        private void EnableItems(bool enable)
        {
            m_add.Enabled = enable;

            m_remove.Enabled = enable;
            m_gc_list.Enabled = enable;

            m_ok.Enabled = enable;
            m_cancel.Enabled = enable;
            m_apply.Enabled = enable;
        }

        void m_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs after DoWork returns, whether it finished, was cancelled or found nothing, so
            // the dialog is always usable again.
            EnableItems(true);
            m_wait_panel.Visible = false;
            m_cancel_search.Enabled = false;

            if (OfficeMaster.Properties.Settings.Default.RootDomain != null)
            {
                // Settings keep the root domain in DC= form. For example,
                // "DC=corp,DC=example,DC=com" is shown as "corp.example.com".
                m_root_domain.Text = GetDnsName(OfficeMaster.Properties.Settings.Default.RootDomain);
            }

            // No item is selected yet, so Remove starts disabled until OnSelChanged finds a manual
            // item.
            m_remove.Enabled = false;
            // Setting the text box fires TextChanged, and checking items fires ItemChecked, and
            // both enable Apply. Resetting here makes the freshly loaded state count as
            // unmodified.
            ResetModified();
        }

        void m_worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            string s = (string)e.UserState;
            // Percentage 1 marks a stored entry that the search did not find, which makes it a
            // manual, removable item. Percentage 0 marks a discovered server.
            GCComboBoxItem item = new GCComboBoxItem(s, e.ProgressPercentage == 1);
 
            m_gc_list.Items.Add(item);
            // Manual entries are always checked because they came from settings. Discovered
            // servers are checked only if settings hold the same string exactly, since
            // ItemShoúldBeChecked compares case-sensitively.
            if (e.ProgressPercentage == 1 || ItemShoúldBeChecked(s))
            {
                item.Checked = true;
            }
        }

        void m_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;

            // Cancellation requested before the work starts skips both the search and the stored
            // entries. RunWorkerCompleted still runs and re-enables the form.
            if (worker.CancellationPending == true)
            {
                return;
            }

            FillList(worker);
        }

        private void FillList(BackgroundWorker worker)
        {
            CsLog.Log("GCSelection: Create GC list ...");

            // Enumerate Global Catalogs
            string[] sdn = GetGlobalCatalogServers(worker);
            // A null result means the search threw. The stored entries below are still reported.
            if (sdn != null)
            {
                CsLog.Log("GCSelection: GC list created.");

                // Fill ListBox
                foreach (string strdn in sdn)
                {
                    // ReportProgress raises ProgressChanged on the thread that started the worker,
                    // and the list items are created there. A percentage of 0 marks a discovered server.
                    if (strdn != null)
                    {
                        m_worker.ReportProgress(0, strdn);
                    }
                }
            }

            // Enumerate from property
            CsLog.Log("GCSelection: Looking for individual entries...");
            if (OfficeMaster.Properties.Settings.Default.GlobalCatalogServer != null)
            {
                foreach (string s in OfficeMaster.Properties.Settings.Default.GlobalCatalogServer)
                {
                    bool found = false;
                    // The discovered names are matched case-insensitively, so a stored "DC=X" and
                    // a found "dc=x" produce no manual duplicate. When the search failed, every
                    // stored entry is reported as manual.
                    foreach (string item in (sdn ?? new string[0]))
                    {
                        if (item != null && item.ToLower() == s.ToLower())
                        {
                            found = true;
                        }
                    }

                    if (found == false)
                    {
                        m_worker.ReportProgress(1, s);
                    }
                }
            }

            CsLog.Log("GCSelection: Initialization done.");
        }

        /// <summary>
        /// Returns one distinguishedName per catalog in the current forest, or null if any
        /// directory call throws.
        /// </summary>
        public string[] GetGlobalCatalogServers(BackgroundWorker worker)
        {
            try
            {
                string[] dns = null;
    
                if (worker.CancellationPending == true)
                {
                    return dns;
                }

                System.DirectoryServices.ActiveDirectory.DirectoryContext context = new System.DirectoryServices.ActiveDirectory.DirectoryContext(System.DirectoryServices.ActiveDirectory.DirectoryContextType.Forest);
                System.DirectoryServices.ActiveDirectory.GlobalCatalogCollection collection = System.DirectoryServices.ActiveDirectory.GlobalCatalog.FindAll(context);
                
                int index = 0;
                // The array is sized up front. If the search is cancelled mid-loop, the unfilled
                // slots stay null: with 3 catalogs and a cancel after the first, the result is
                // {dn1, null, null}, and FillList skips the nulls.
                dns = new string[collection.Count];
                foreach (System.DirectoryServices.ActiveDirectory.GlobalCatalog gc in collection)
                {
                    if (worker.CancellationPending == true)
                    {
                        return dns;
                    }

                    dns[index] = (string)(gc.GetDirectoryEntry().Properties["distinguishedName"].Value);
                    ++index;
                }

                return dns;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Converts a DNS name to DC= form by splitting on dots and dropping empty parts.
        /// "corp.example.com" becomes "DC=corp,DC=example,DC=com". Input already containing "dc="
        /// in any case is returned unchanged. Null or empty input yields "".
        /// </summary>
        private string GetX500Name(string Domain)
        {
            if (Domain == null)
            {
                return "";
            }

            if (Domain.ToLower().Contains("dc="))
            {
                return Domain;
            }

            try
            {
                string rslt = "";

                string[] frgs = Domain.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string frg in frgs)
                {
                    if (rslt.Length > 0)
                    {
                        rslt += ",";
                    }

                    rslt += "DC=" + frg;
                }

                return rslt;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Reverses GetX500Name by splitting on commas and dropping the first three characters of
        /// each part. "DC=corp,DC=com" becomes "corp.com". Input containing a dot is returned
        /// unchanged. A part shorter than three characters makes Substring throw, which yields "".
        /// </summary>
        private string GetDnsName(string X500Name)
        {
            if (X500Name == null)
            {
                return "";
            }

            if (X500Name.ToLower().Contains("."))
            {
                return X500Name;
            }

            try
            {
                string rslt = "";

                string[] frgs = X500Name.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string frg in frgs)
                {
                    if (rslt.Length > 0)
                    {
                        rslt += ".";
                    }

                    rslt += frg.Substring(3);
                }

                return rslt;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Exact, case-sensitive match of a distinguished name against the stored list. Any
        /// exception while reading settings counts as not stored.
        /// </summary>
        private bool ItemShoúldBeChecked(string dn)
        {
            try
            {
                if (OfficeMaster.Properties.Settings.Default.GlobalCatalogServer != null)
                {
                    foreach (string s in OfficeMaster.Properties.Settings.Default.GlobalCatalogServer)
                    {
                        if (s == dn)
                        {
                            return true;
                        }
                    }
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// GetResourceString
        /// </summary>
        private string GetResourceString(string str)
        {

            // Looks in the satellite resource set first and falls back to the built-in resources
            // only when that lookup throws. "<?>" is returned if both throw.
            ResourceManager res = new ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources." + "Satellite-Assemblies", this.GetType().Assembly);
            ResourceManager res2 = Properties.Resources.ResourceManager;

            try
            {
                return res.GetString(str);
            }
            catch
            {
                try
                {
                    return res2.GetString(str);
                }
                catch
                {
                    return "<?>";
                }
            }
        }

        /// <summary>
        /// Apply's enabled state is the only record that something changed.
        /// </summary>
        private void SetModified()
        {
            m_apply.Enabled = true;
        }

        private void ResetModified()
        {
            m_apply.Enabled = false;
        }

        /// <summary>
        /// Save changed settings
        /// </summary>
        /// <returns>TRUE if new settings has been submitted, else FALSE.</returns>
        private bool SaveValues()
        {
            // The stored list is rebuilt from scratch, so unchecked or removed entries vanish from
            // settings. Only checked items are written, by their DN.
            try
            {
                if (OfficeMaster.Properties.Settings.Default.GlobalCatalogServer != null)
                {
                    OfficeMaster.Properties.Settings.Default.GlobalCatalogServer.Clear();
                }
                else
                {
                   OfficeMaster.Properties.Settings.Default.GlobalCatalogServer = new System.Collections.Specialized.StringCollection();
                }

                foreach (GCComboBoxItem cbi in m_gc_list.Items)
                {
                    if (cbi.Checked == true)
                    {
                        OfficeMaster.Properties.Settings.Default.GlobalCatalogServer.Add(cbi.DN);
                    }
                }

                // The text box may hold DNS or DC= form; GetX500Name normalizes it so settings
                // always keep DC= form.
                OfficeMaster.Properties.Settings.Default.RootDomain = GetX500Name(m_root_domain.Text);
                OfficeMaster.Properties.Settings.Default.Save();
                return true;
            }
            catch (Exception ex)
            {
                // Errors are reported to the user and logged, and false is returned. The callers
                // shown do not use that value.
                MessageBox.Show(GetResourceString("ids_save_error_text"), GetResourceString("ids_save_error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                CsLog.Log("GC Settings: Error in SaveSettings()");
				CsLog.Log(ex.Message);
                return false;
            }
        }

        private void OnAddGC(object sender, EventArgs e)
        {
            ADsBrowser Browser = new ADsBrowser();
            // The first filter controls which containers and computers the browser shows. The
            // second restricts what may be picked to computer objects that are not users. Both
            // exclude names ending in "$".
            Browser.InitBrowser(ADRootType.rootDomain, "(&(|(objectClass=computer)(objectClass=organizationalUnit)(objectClass=container))(!(cn=*$)))", "(&(objectClass=computer)(!(objectClass=user))(!(cn=*$)))", "");
            Browser.SetFilterObjectClass("computer");

            if (Browser.ShowDialog(this) == DialogResult.OK)
            {
                bool found = false;
                foreach (GCComboBoxItem item in m_gc_list.Items)
                {
                    // Duplicates are detected by common name, case-insensitively, against every
                    // item already listed, discovered or manual.
                    if (item.CommonName.ToLower() == (Browser.GetObjectAttribute("cn")).ToLower())
                    {
                        found = true;
                    }
                }

                if (found == false)
                {
                    // Browsed entries are flagged manual so they can later be removed, but they
                    // start unchecked. They are saved only once the user checks them.
                    GCComboBoxItem cbi = new GCComboBoxItem(Browser.GetObjectPath(), true);
                    m_gc_list.Items.Add(cbi);
                }
            }
        }

        private void OnRemoveGC(object sender, EventArgs e)
        {
            foreach (GCComboBoxItem cbi in m_gc_list.SelectedItems)
            {
                // Discovered servers are never removed. Only entries added by hand or restored
                // from settings as manual can go.
                if (cbi.IsManual == true)
                {
                    m_gc_list.Items.Remove(cbi);
                }
            }
        }

        private void OnSelChanged(object sender, EventArgs e)
        {
            // With MultiSelect off, at most one item is selected, so Remove is enabled exactly
            // when that item is manual.
            m_remove.Enabled = false;
            foreach (GCComboBoxItem cbi in m_gc_list.SelectedItems)
            {
                if (cbi.IsManual == true)
                {
                    m_remove.Enabled = true;
                }
            }
        }

        private void OnItemChecked(object sender, ItemCheckedEventArgs e)
        {
            SetModified();
        }

        private void OnChangeValue(object sender, EventArgs e)
        {
            SetModified();
        }

        private void OnOK(object sender, EventArgs e)
        {
            // Saves and closes even if saving failed, because SaveValues has already shown its
            // error.
            OnApply(sender, e);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnCancel(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void OnApply(object sender, EventArgs e)
        {
            // Apply is disabled afterwards whether or not the save succeeded.
            SaveValues();
            ResetModified();
        }

        private void OnCancelSearch(object sender, System.EventArgs e)
        {
            if (m_worker.IsBusy)
            {
                // CancelAsync only sets CancellationPending. A FindAll call already in progress
                // runs to the end before the flag is seen.
                m_worker.CancelAsync();
            }
            // Disabled even when the worker has already finished, so the button cannot be pressed
            // twice.
            m_cancel_search.Enabled = false;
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
        /// Layout and text come from the form's resources through ApplyResources. The code here
        /// creates the controls and wires the events: TextChanged and ItemChecked mark the form
        /// modified, SelectedIndexChanged updates Remove, and the list shows check boxes with
        /// single selection. The wait panel holds a marquee progress bar and the cancel-search
        /// button.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GCSelection));
            this.m_main_tab = new System.Windows.Forms.TabControl();
            this.m_tab_1 = new System.Windows.Forms.TabPage();
            this.m_label_root_domain = new System.Windows.Forms.Label();
            this.m_root_domain = new System.Windows.Forms.TextBox();
            this.m_remove = new System.Windows.Forms.Button();
            this.m_add = new System.Windows.Forms.Button();
            this.m_gc_list = new System.Windows.Forms.ListView();
            this.m_col_name = new System.Windows.Forms.ColumnHeader();
            this.m_label = new System.Windows.Forms.Label();
            this.m_apply = new System.Windows.Forms.Button();
            this.m_cancel = new System.Windows.Forms.Button();
            this.m_ok = new System.Windows.Forms.Button();
            this.m_wait_panel = new System.Windows.Forms.Panel();
            this.m_cancel_search = new System.Windows.Forms.Button();
            this.m_search_text = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.m_main_tab.SuspendLayout();
            this.m_tab_1.SuspendLayout();
            this.m_wait_panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_main_tab
            // 
            this.m_main_tab.AccessibleDescription = null;
            this.m_main_tab.AccessibleName = null;
            resources.ApplyResources(this.m_main_tab, "m_main_tab");
            this.m_main_tab.BackgroundImage = null;
            this.m_main_tab.Controls.Add(this.m_tab_1);
            this.m_main_tab.Font = null;
            this.m_main_tab.Name = "m_main_tab";
            this.m_main_tab.SelectedIndex = 0;
            // 
            // m_tab_1
            // 
            this.m_tab_1.AccessibleDescription = null;
            this.m_tab_1.AccessibleName = null;
            resources.ApplyResources(this.m_tab_1, "m_tab_1");
            this.m_tab_1.BackgroundImage = null;
            this.m_tab_1.Controls.Add(this.m_label_root_domain);
            this.m_tab_1.Controls.Add(this.m_root_domain);
            this.m_tab_1.Controls.Add(this.m_remove);
            this.m_tab_1.Controls.Add(this.m_add);
            this.m_tab_1.Controls.Add(this.m_gc_list);
            this.m_tab_1.Controls.Add(this.m_label);
            this.m_tab_1.Font = null;
            this.m_tab_1.Name = "m_tab_1";
            this.m_tab_1.UseVisualStyleBackColor = true;
            // 
            // m_label_root_domain
            // 
            this.m_label_root_domain.AccessibleDescription = null;
            this.m_label_root_domain.AccessibleName = null;
            resources.ApplyResources(this.m_label_root_domain, "m_label_root_domain");
            this.m_label_root_domain.Font = null;
            this.m_label_root_domain.Name = "m_label_root_domain";
            // 
            // m_root_domain
            // 
            this.m_root_domain.AccessibleDescription = null;
            this.m_root_domain.AccessibleName = null;
            resources.ApplyResources(this.m_root_domain, "m_root_domain");
            this.m_root_domain.BackgroundImage = null;
            this.m_root_domain.Font = null;
            this.m_root_domain.Name = "m_root_domain";
            this.m_root_domain.TextChanged += new System.EventHandler(this.OnChangeValue);
            // 
            // m_remove
            // 
            this.m_remove.AccessibleDescription = null;
            this.m_remove.AccessibleName = null;
            resources.ApplyResources(this.m_remove, "m_remove");
            this.m_remove.BackgroundImage = null;
            this.m_remove.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.m_remove.Font = null;
            this.m_remove.Image = Properties.Resources.remove_button;
            this.m_remove.Name = "m_remove";
            this.m_remove.UseVisualStyleBackColor = true;
            this.m_remove.Click += new System.EventHandler(this.OnRemoveGC);
            // 
            // m_add
            // 
            this.m_add.AccessibleDescription = null;
            this.m_add.AccessibleName = null;
            resources.ApplyResources(this.m_add, "m_add");
            this.m_add.BackgroundImage = null;
            this.m_add.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.m_add.Font = null;
            this.m_add.Image = Properties.Resources.add_button;
            this.m_add.Name = "m_add";
            this.m_add.UseVisualStyleBackColor = true;
            this.m_add.Click += new System.EventHandler(this.OnAddGC);
            // 
            // m_gc_list
            // 
            this.m_gc_list.AccessibleDescription = null;
            this.m_gc_list.AccessibleName = null;
            resources.ApplyResources(this.m_gc_list, "m_gc_list");
            this.m_gc_list.BackgroundImage = null;
            this.m_gc_list.CheckBoxes = true;
            this.m_gc_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_col_name});
            this.m_gc_list.Font = null;
            this.m_gc_list.FullRowSelect = true;
            this.m_gc_list.MultiSelect = false;
            this.m_gc_list.Name = "m_gc_list";
            this.m_gc_list.UseCompatibleStateImageBehavior = false;
            this.m_gc_list.View = System.Windows.Forms.View.Details;
            this.m_gc_list.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.OnItemChecked);
            this.m_gc_list.SelectedIndexChanged += new System.EventHandler(this.OnSelChanged);
            // 
            // m_col_name
            // 
            resources.ApplyResources(this.m_col_name, "m_col_name");
            // 
            // m_label
            // 
            this.m_label.AccessibleDescription = null;
            this.m_label.AccessibleName = null;
            resources.ApplyResources(this.m_label, "m_label");
            this.m_label.Font = null;
            this.m_label.Name = "m_label";
            // 
            // m_apply
            // 
            this.m_apply.AccessibleDescription = null;
            this.m_apply.AccessibleName = null;
            resources.ApplyResources(this.m_apply, "m_apply");
            this.m_apply.BackgroundImage = null;
            this.m_apply.Font = null;
            this.m_apply.Name = "m_apply";
            this.m_apply.UseVisualStyleBackColor = true;
            this.m_apply.Click += new System.EventHandler(this.OnApply);
            // 
            // m_cancel
            // 
            this.m_cancel.AccessibleDescription = null;
            this.m_cancel.AccessibleName = null;
            resources.ApplyResources(this.m_cancel, "m_cancel");
            this.m_cancel.BackgroundImage = null;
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
            // m_wait_panel
            // 
            this.m_wait_panel.AccessibleDescription = null;
            this.m_wait_panel.AccessibleName = null;
            resources.ApplyResources(this.m_wait_panel, "m_wait_panel");
            this.m_wait_panel.BackgroundImage = null;
            this.m_wait_panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_wait_panel.Controls.Add(this.m_cancel_search);
            this.m_wait_panel.Controls.Add(this.m_search_text);
            this.m_wait_panel.Controls.Add(this.progressBar1);
            this.m_wait_panel.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.m_wait_panel.Font = null;
            this.m_wait_panel.Name = "m_wait_panel";
            // 
            // m_cancel_search
            // 
            this.m_cancel_search.AccessibleDescription = null;
            this.m_cancel_search.AccessibleName = null;
            resources.ApplyResources(this.m_cancel_search, "m_cancel_search");
            this.m_cancel_search.BackgroundImage = null;
            this.m_cancel_search.Font = null;
            this.m_cancel_search.Name = "m_cancel_search";
            this.m_cancel_search.UseVisualStyleBackColor = true;
            this.m_cancel_search.Click += new System.EventHandler(this.OnCancelSearch);
            // 
            // m_search_text
            // 
            this.m_search_text.AccessibleDescription = null;
            this.m_search_text.AccessibleName = null;
            resources.ApplyResources(this.m_search_text, "m_search_text");
            this.m_search_text.Font = null;
            this.m_search_text.Name = "m_search_text";
            // 
            // progressBar1
            // 
            this.progressBar1.AccessibleDescription = null;
            this.progressBar1.AccessibleName = null;
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.BackgroundImage = null;
            this.progressBar1.Font = null;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // GCSelection
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.m_wait_panel);
            this.Controls.Add(this.m_ok);
            this.Controls.Add(this.m_cancel);
            this.Controls.Add(this.m_apply);
            this.Controls.Add(this.m_main_tab);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GCSelection";
            this.m_main_tab.ResumeLayout(false);
            this.m_tab_1.ResumeLayout(false);
            this.m_tab_1.PerformLayout();
            this.m_wait_panel.ResumeLayout(false);
            this.m_wait_panel.PerformLayout();
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// List item for one catalog server. It keeps the distinguished name that SaveValues writes, a
    /// display name read from the directory, and whether the entry is manual.
    /// </summary>
    public class GCComboBoxItem : ListViewItem
    {
        /// <summary>
        /// True for entries added by hand or restored from settings. IsManual exposes it to gate
        /// removal.
        /// </summary>
        private bool m_premis;
        private string m_dn = "";
        private string m_name = "";

        /// <summary>
        /// Creates a discovered, non-manual entry. The list text is the resolved name, and image 0
        /// comes from the form's image list.
        /// </summary>
        public GCComboBoxItem(string DN)
        {
            m_dn = DN;
            m_name = GetName(m_dn);
            base.Text = GetName(m_dn);
            base.ImageIndex = 0;
            m_premis = false;
        }

        public GCComboBoxItem(string DN, bool Manual)
        {
            m_dn = DN;
            m_name = GetName(m_dn);
            base.Text = GetName(m_dn);
            base.ImageIndex = 0;
            m_premis = Manual;
        }

        public string DN
        {
            get
            {
                return m_dn;
            }

            // Updates the cached name but not the item's Text, so the visible label keeps the old
            // name.
            set
            {
                m_dn = value;
                m_name = GetName(m_dn);
            }

        }

        public string CommonName
        {
            get
            {
                return m_name;
            }
        }

        /// <summary>
        /// Prefers the object's "cn" attribute read through Fadsi2. If the object cannot be opened,
        /// it falls back to the first comma-separated part of the DN, prefix included.
        /// </summary>
        private string GetName(string DN)
        {
            // AD Object base
            Fadsi2 ad = new Fadsi2();
            if (!ad.OpenObject(DN))
            {
                CsLog.Log("GCComboBoxItem:GetName() - " + DN + " cannot be opened.");
            }
            else
            {
                string name = ad.GetAttribute("cn");
                ad.CloseObject();

                return name;
            }

            // Escaped backslash, slash, comma and semicolon are swapped for placeholders before
            // splitting, so an escaped comma does not end the first part. "CN=gc01\,a,DC=corp"
            // yields "CN=gc01\,a" once the escapes are restored.
            string[] s = DN.Replace("\\\\", "###REPL_BS###").Replace("\\/", "###REPL_SL###").Replace("\\,", "###REPL_CM###").Replace("\\;", "###REPL_SM###").Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            if (s.Length > 0)
            {
                return s[0].Replace("###REPL_BS###", "\\\\").Replace("###REPL_SL###", "\\/").Replace("###REPL_CM###", "\\,").Replace("###REPL_SM###", "\\;"); 
            }

            // Reached only when the split leaves no parts, for example an empty DN or one made
            // only of commas.
            return DN;
        }

        public bool IsManual
        {
            get
            {
                return m_premis;
            }
        }

        // for internal purposes only. don't change.
        public override string ToString()
        {
            // Returns the resolved name rather than the DN, so any code that formats this item as
            // a string sees the same name shown in the list.
            return m_name;
        }
    }

    /// <summary>
    /// This class represents a MessageBox with a button to prevent
    /// further display of this message.
    /// </summary>
    public class MessageBoxCheckable : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox m_text;
        private System.Windows.Forms.PictureBox m_icon;
        private System.Windows.Forms.Button m_ok;
        private System.Windows.Forms.CheckBox m_flag;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.TextBox m_caption;

        /// <summary>
        /// Contstructor.
        /// </summary>
        /// <param name="type">Icon type used for message box.</param>
        /// <param name="CaptionId">Resource ID for caption.</param>
        /// <param name="TextId">Resource ID for message text.</param>
        public MessageBoxCheckable(MessageBoxCheckableIconType type, string CaptionId, string TextId)
        {
            // The icon type chooses the picture, the window icon and the inner caption. Unknown
            // types fall back to the information style.
            InitializeComponent();

            switch (type)
            {
                case MessageBoxCheckableIconType.MessageBoxInfo:
                    m_icon.Image = Properties.Resources.InformationIcon.ToBitmap();
                    Icon = Properties.Resources.InformationIcon;
                    m_caption.Text = GetResourceString("ids_info_caption");
                    break;
                case MessageBoxCheckableIconType.MessageBoxWarning:
                    m_icon.Image = Properties.Resources.WarningIcon.ToBitmap();
                    Icon = Properties.Resources.WarningIcon;
                    m_caption.Text = GetResourceString("ids_warning_caption");
                    break;
                case MessageBoxCheckableIconType.MessageBoxError:
                    m_icon.Image = Properties.Resources.ErrorIcon.ToBitmap();
                    Icon = Properties.Resources.ErrorIcon;
                    m_caption.Text = GetResourceString("ids_error_caption");
                    break;
                default:
                    m_icon.Image = Properties.Resources.InformationIcon.ToBitmap();
                    Icon = Properties.Resources.InformationIcon;
                    m_caption.Text = GetResourceString("ids_info_caption");
                    break;
            }

            // TextId and CaptionId are resource keys, not literal text. A key whose lookups throw
            // shows as "<?>".
            m_text.Text = GetResourceString(TextId);
            this.Text = GetResourceString(CaptionId);
        }

        /// <summary>
        /// GetResourceString
        /// </summary>
        public string GetResourceString(string str)
        {
            // Same lookup order as GCSelection.GetResourceString: the satellite resources first,
            // the built-in resources second, then "<?>".
            ResourceManager res = new ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources." + "Satellite-Assemblies", this.GetType().Assembly);
            ResourceManager res2 = Properties.Resources.ResourceManager;

            try
            {
                return res.GetString(str);
            }
            catch
            {
                try
                {
                    return res2.GetString(str);
                }
                catch
                {
                    return "<?>";
                }
            }
        }

        /// <summary>
        /// Get or set the check mark state of the checkbox.
        /// </summary>
        public bool Checked
        {
            // Callers read this after ShowDialog returns to learn whether the user ticked the box.
            // Setting it beforehand presets the box.
            get
            {
                return m_flag.Checked;
            }
            set
            {
                m_flag.Checked = value;
            }
        }

        private void OnOK(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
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
        /// Layout comes from resources. The message and caption boxes are borderless and read-only
        /// so they look like labels while still allowing text to be selected, and the OK button's
        /// click closes the form with DialogResult.OK.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageBoxCheckable));
            this.m_text = new System.Windows.Forms.TextBox();
            this.m_icon = new System.Windows.Forms.PictureBox();
            this.m_ok = new System.Windows.Forms.Button();
            this.m_flag = new System.Windows.Forms.CheckBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.m_caption = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_icon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // m_text
            // 
            this.m_text.AcceptsReturn = true;
            this.m_text.AccessibleDescription = null;
            this.m_text.AccessibleName = null;
            resources.ApplyResources(this.m_text, "m_text");
            this.m_text.BackgroundImage = null;
            this.m_text.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_text.Font = null;
            this.m_text.Name = "m_text";
            this.m_text.ReadOnly = true;
            // 
            // m_icon
            // 
            this.m_icon.AccessibleDescription = null;
            this.m_icon.AccessibleName = null;
            resources.ApplyResources(this.m_icon, "m_icon");
            this.m_icon.BackgroundImage = null;
            this.m_icon.Font = null;
            this.m_icon.ImageLocation = null;
            this.m_icon.Name = "m_icon";
            this.m_icon.TabStop = false;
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
            // m_flag
            // 
            this.m_flag.AccessibleDescription = null;
            this.m_flag.AccessibleName = null;
            resources.ApplyResources(this.m_flag, "m_flag");
            this.m_flag.BackgroundImage = null;
            this.m_flag.Font = null;
            this.m_flag.Name = "m_flag";
            this.m_flag.UseVisualStyleBackColor = true;
            // 
            // pictureBox2
            // 
            this.pictureBox2.AccessibleDescription = null;
            this.pictureBox2.AccessibleName = null;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.BackgroundImage = null;
            this.pictureBox2.Font = null;
            this.pictureBox2.Image = Properties.Resources.line;
            this.pictureBox2.ImageLocation = null;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // m_caption
            // 
            this.m_caption.AccessibleDescription = null;
            this.m_caption.AccessibleName = null;
            resources.ApplyResources(this.m_caption, "m_caption");
            this.m_caption.BackgroundImage = null;
            this.m_caption.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_caption.Name = "m_caption";
            this.m_caption.ReadOnly = true;
            // 
            // MessageBoxCheckable
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.m_caption);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.m_flag);
            this.Controls.Add(this.m_ok);
            this.Controls.Add(this.m_icon);
            this.Controls.Add(this.m_text);
            this.Font = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageBoxCheckable";
            ((System.ComponentModel.ISupportInitialize)(this.m_icon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
