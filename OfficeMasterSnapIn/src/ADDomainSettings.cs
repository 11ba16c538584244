/*
 * Shows a cached list of domains and lets the user turn that cache on or off, clear it, or refresh
 * it, and stores the cache in the application settings. The constructor loads the saved cache and
 * then sets up a background worker. OnRefreshCache starts that worker with a timeout. DoWork
 * queries the domains away from the UI thread, and RunWorkerCompleted puts the result into
 * m_domain_list and redraws the list. The Apply button also serves as the modified flag:
 * SetModified enables it, ResetModified disables it, and OnApply or OnOK write m_domain_list back
 * through SaveSettings.
 */
using Microsoft.ManagementConsole.OfficeMaster.Properties;
using Microsoft.Win32;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    public partial class ADDomainSettings : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds the current domain entries. UpdateList rebuilds the ListView from this list and
        /// SaveSettings stores it, so any change here is only seen after one of those runs.
        /// </summary>
        private DomainList m_domain_list;
        private SpecialBackgroundWorker m_worker;
        private ImageList m_imagelist;

        public ADDomainSettings()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            this.m_domain_list = new DomainList();

            // Loading the settings first sets the checkbox, so that OnCacheClick can then enable
            // or disable the cache controls to match it.
            this.GetSettings();
            this.OnCacheClick(this, new EventArgs());

            this.m_wait_panel.Visible = false;
            this.m_worker = new SpecialBackgroundWorker();
            this.m_worker.WorkerReportsProgress = true;
            this.m_worker.WorkerSupportsCancellation = true;
            this.m_worker.ProgressChanged += new ProgressChangedEventHandler(this.m_worker_ProgressChanged);
            this.m_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.m_worker_RunWorkerCompleted);
            this.m_worker.DoWork += new DoWorkEventHandler(this.m_worker_DoWork);

            // Index 0 is the available icon and index 1 the unavailable one, which matches the
            // ImageIndex that ADDomainSettingsListItem chooses.
            this.m_imagelist = new System.Windows.Forms.ImageList();
            this.m_imagelist.Images.Add(Resources.domain2);
            this.m_imagelist.Images.Add(Resources.domain_off_2);
            this.m_list.SmallImageList = this.m_imagelist;
            // OnCacheClick above has already enabled Apply, so it is turned off here and the
            // dialog opens as unmodified.
            ResetModified();
        }



        public DomainList DomainList
        {
            get
            {
                return this.m_domain_list;
            }
            set
            {
                this.m_domain_list = value;
            }
        }



        private void GetSettings()
        {
            try
            {
                this.m_enable_cache.Checked = ADDomainSettings.GetDomainCache();
                this.m_domain_list = ADDomainSettings.GetCachedDomainList();
                this.UpdateList();
            }
            catch (System.Exception)
            {
            }
        }



        /// <summary>
        /// Rebuilds entries from strings of the form Available##RootDomain##Name##FQDN, as written
        /// by SaveSettings. For example, "True##False##A##a.b" gives name A, FQDN a.b, available
        /// true and root false. Any exception, such as an entry with too few fields, stops the
        /// parsing and returns the entries read so far.
        /// </summary>
        public static DomainList GetCachedDomainList()
        {
            DomainList domainlist = new DomainList();
            try
            {
                foreach (string str in Settings.Default.DomainCache)
                {
                    string[] split = str.Split(new string[] { "##" }, StringSplitOptions.None);
                    DomainListItem item = new DomainListItem(split[2], split[3], split[0] == "True", split[1] == "True");
                    domainlist.Add(item);
                }
            }
            catch (System.Exception)
            {
            }
            return domainlist;
        }



        /// <summary>
        /// Returns false when the setting cannot be read.
        /// </summary>
        public static bool GetDomainCache()
        {
            try
            {
                return Settings.Default.DomainCacheEnabled;
            }
            catch (System.Exception)
            {
                return false;
            }
        }



        private void SaveSettings()
        {
            Settings.Default.DomainCacheEnabled = this.m_enable_cache.Checked;
            // Reuses the stored collection when it exists, so the whole cache is replaced instead
            // of appended to.
            if (Settings.Default.DomainCache != null)
            {
                Settings.Default.DomainCache.Clear();
            }
            else
            {
                Settings.Default.DomainCache = new StringCollection();
            }
            foreach (DomainListItem item in this.m_domain_list)
            {
                // Booleans are written with ToString, which gives "True" or "False". That is the
                // exact text GetCachedDomainList compares against when reading them back.
                string str = string.Format("{0}##{1}##{2}##{3}", new object[] { item.Available.ToString(), item.RootDomain.ToString(), item.Name, item.FQDN });
                Settings.Default.DomainCache.Add(str);
            }
            Settings.Default.Save();
        }



        /// <summary>
        /// Serves as the checkbox handler and also re-syncs the controls after loading or after a
        /// search. Every call marks the dialog as modified.
        /// </summary>
        private void OnCacheClick(object sender, EventArgs e)
        {
            if (this.m_enable_cache.Checked)
            {
                this.m_list.Enabled = true;
                this.m_clear_cache.Enabled = true;
                this.m_refresh_cache.Enabled = true;
            }
            else
            {
                this.m_list.Enabled = false;
                this.m_clear_cache.Enabled = false;
                this.m_refresh_cache.Enabled = false;
            }
            this.SetModified();
        }


        /// <summary>
        /// Clears only memory and the view. The stored cache changes only when Apply or OK saves.
        /// </summary>
        private void OnClearCache(object sender, EventArgs e)
        {
            this.m_list.Items.Clear();
            this.m_domain_list = new DomainList();
            SetModified();
        }

        private void OnRefreshCache(object sender, EventArgs e)
        {
            // Disabling the dialog stops OK, Apply and the cache buttons from acting on
            // m_domain_list while the worker is running.
            this.EnableDialog(false);
            this.m_wait_panel.Visible = true;
            this.m_cancel_search.Enabled = true;
            this.m_worker.RunWorkerAsync(this.GetTimeoutValue());
        }

        /// <summary>
        /// Reads TimeoutSec from a key under the current user's registry hive. A value outside 1 to
        /// 60 becomes 10, and a missing key or a value that is not an integer makes the method
        /// return 2.
        /// </summary>
        private int GetTimeoutValue()
        {
            try
            {
                int result = (int)Registry.CurrentUser.OpenSubKey(@"Software\Priroza\mmc_config").GetValue("TimeoutSec");
                if ((result <= 0) || (result > 60))
                    result = 10;
                return result;
            }
            catch
            {
            }

            return 2;
        }

        /// <summary>
        /// Runs on a worker thread and touches no controls. The domain query itself is not
        /// interrupted; cancellation is only noticed before and after it.
        /// </summary>
        private void m_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            ADDomainEx testclass = new ADDomainEx();
            worker.ReportProgress(50);

            // The argument is the timeout that OnRefreshCache passed to RunWorkerAsync.
            int timeout = (int)e.Argument;
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            DomainList result = testclass.GetDomainList(timeout);
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            worker.ReportProgress(100);

            e.Result = result;
        }

        /// <summary>
        /// On cancellation or error the previous list is kept, so a failed refresh leaves the
        /// existing entries in place.
        /// </summary>
        private void m_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            DomainList domain_list = (e.Cancelled || e.Error != null) ? this.m_domain_list : (DomainList)e.Result;
            this.EnableDialog(true);
            this.m_wait_panel.Visible = false;
            // EnableDialog(true) turned every control on. OnCacheClick turns the cache controls
            // off again if the checkbox is clear, and it marks the dialog as modified.
            this.OnCacheClick(sender, new System.EventArgs());

            this.m_domain_list = domain_list;

            this.UpdateList();
        }

        /// <summary>
        /// Each DomainList entry becomes one row that shows its FQDN and availability.
        /// </summary>
        private void UpdateList()
        {
            this.m_list.Items.Clear();
            foreach (object item in this.m_domain_list)
            {
                ADDomainSettingsListItem listitem = new ADDomainSettingsListItem((DomainListItem)item);
                this.m_list.Items.Add(listitem);
            }
        }


        private void m_worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }


        private void SetModified()
        {
            this.m_apply.Enabled = true;
        }

        private void ResetModified()
        {
            this.m_apply.Enabled = false;
        }

        private void EnableDialog(bool enable)
        {
            this.m_list.Enabled = enable;
            this.m_clear_cache.Enabled = enable;
            this.m_refresh_cache.Enabled = enable;
            this.m_list.Enabled = enable;
            this.m_ok.Enabled = enable;
            this.m_apply.Enabled = enable;
            this.m_cancel.Enabled = enable;
        }

        private void OnApply(object sender, EventArgs e)
        {
            this.SaveSettings();
            this.ResetModified();
        }


        private void OnCancel(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }


        /// <summary>
        /// Saves before closing, so OK always writes the settings, even when nothing changed.
        /// </summary>
        private void OnOK(object sender, EventArgs e)
        {
            OnApply(sender, e);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }


        /// <summary>
        /// Disabling the button prevents repeated cancel requests. The worker stops at its next
        /// cancellation check, and RunWorkerCompleted then keeps the old list.
        /// </summary>
        private void OnCancelSearch(object sender, EventArgs e)
        {
            try
            {
                this.m_cancel_search.Enabled = false;
                this.m_worker.CancelAsync();
            }
            catch
            {
            }
        }


        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button m_apply;
        private System.Windows.Forms.Button m_cancel;
        private System.Windows.Forms.Button m_ok;
        private System.Windows.Forms.TabControl m_tab_1;
        private System.Windows.Forms.TabPage m_main_tab;
        private System.Windows.Forms.Button m_refresh_cache;
        private System.Windows.Forms.Button m_clear_cache;
        private System.Windows.Forms.CheckBox m_enable_cache;
        private System.Windows.Forms.ListView m_list;
        private System.Windows.Forms.ColumnHeader m_col_domain_name;
        private System.Windows.Forms.ColumnHeader m_col_domain_available;
        private System.Windows.Forms.Panel m_wait_panel;
        private System.Windows.Forms.Label m_search_text;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button m_cancel_search;






        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
