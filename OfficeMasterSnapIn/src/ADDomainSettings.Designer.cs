namespace Microsoft.ManagementConsole.OfficeMaster {
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Drawing;
    using System.DirectoryServices;
    using System.ComponentModel;
    
    
    public partial class ADDomainSettings : System.Windows.Forms.Form {
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ADDomainSettings));
            this.m_apply = new System.Windows.Forms.Button();
            this.m_cancel = new System.Windows.Forms.Button();
            this.m_ok = new System.Windows.Forms.Button();
            this.m_tab_1 = new System.Windows.Forms.TabControl();
            this.m_main_tab = new System.Windows.Forms.TabPage();
            this.m_wait_panel = new System.Windows.Forms.Panel();
            this.m_cancel_search = new System.Windows.Forms.Button();
            this.m_search_text = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.m_list = new System.Windows.Forms.ListView();
            this.m_col_domain_name = new System.Windows.Forms.ColumnHeader();
            this.m_col_domain_available = new System.Windows.Forms.ColumnHeader();
            this.m_refresh_cache = new System.Windows.Forms.Button();
            this.m_clear_cache = new System.Windows.Forms.Button();
            this.m_enable_cache = new System.Windows.Forms.CheckBox();
            this.m_tab_1.SuspendLayout();
            this.m_main_tab.SuspendLayout();
            this.m_wait_panel.SuspendLayout();
            this.SuspendLayout();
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
            // m_tab_1
            // 
            this.m_tab_1.AccessibleDescription = null;
            this.m_tab_1.AccessibleName = null;
            resources.ApplyResources(this.m_tab_1, "m_tab_1");
            this.m_tab_1.BackgroundImage = null;
            this.m_tab_1.Controls.Add(this.m_main_tab);
            this.m_tab_1.Font = null;
            this.m_tab_1.Name = "m_tab_1";
            this.m_tab_1.SelectedIndex = 0;
            // 
            // m_main_tab
            // 
            this.m_main_tab.AccessibleDescription = null;
            this.m_main_tab.AccessibleName = null;
            resources.ApplyResources(this.m_main_tab, "m_main_tab");
            this.m_main_tab.BackgroundImage = null;
            this.m_main_tab.Controls.Add(this.m_wait_panel);
            this.m_main_tab.Controls.Add(this.m_list);
            this.m_main_tab.Controls.Add(this.m_refresh_cache);
            this.m_main_tab.Controls.Add(this.m_clear_cache);
            this.m_main_tab.Controls.Add(this.m_enable_cache);
            this.m_main_tab.Font = null;
            this.m_main_tab.Name = "m_main_tab";
            this.m_main_tab.UseVisualStyleBackColor = true;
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
            // m_list
            // 
            this.m_list.AccessibleDescription = null;
            this.m_list.AccessibleName = null;
            resources.ApplyResources(this.m_list, "m_list");
            this.m_list.BackgroundImage = null;
            this.m_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_col_domain_name,
            this.m_col_domain_available});
            this.m_list.Font = null;
            this.m_list.FullRowSelect = true;
            this.m_list.Name = "m_list";
            this.m_list.UseCompatibleStateImageBehavior = false;
            this.m_list.View = System.Windows.Forms.View.Details;
            // 
            // m_col_domain_name
            // 
            resources.ApplyResources(this.m_col_domain_name, "m_col_domain_name");
            // 
            // m_col_domain_available
            // 
            resources.ApplyResources(this.m_col_domain_available, "m_col_domain_available");
            // 
            // m_refresh_cache
            // 
            this.m_refresh_cache.AccessibleDescription = null;
            this.m_refresh_cache.AccessibleName = null;
            resources.ApplyResources(this.m_refresh_cache, "m_refresh_cache");
            this.m_refresh_cache.BackgroundImage = null;
            this.m_refresh_cache.Font = null;
            this.m_refresh_cache.Name = "m_refresh_cache";
            this.m_refresh_cache.UseVisualStyleBackColor = true;
            this.m_refresh_cache.Click += new System.EventHandler(this.OnRefreshCache);
            // 
            // m_clear_cache
            // 
            this.m_clear_cache.AccessibleDescription = null;
            this.m_clear_cache.AccessibleName = null;
            resources.ApplyResources(this.m_clear_cache, "m_clear_cache");
            this.m_clear_cache.BackgroundImage = null;
            this.m_clear_cache.Font = null;
            this.m_clear_cache.Name = "m_clear_cache";
            this.m_clear_cache.UseVisualStyleBackColor = true;
            this.m_clear_cache.Click += new System.EventHandler(this.OnClearCache);
            // 
            // m_enable_cache
            // 
            this.m_enable_cache.AccessibleDescription = null;
            this.m_enable_cache.AccessibleName = null;
            resources.ApplyResources(this.m_enable_cache, "m_enable_cache");
            this.m_enable_cache.BackgroundImage = null;
            this.m_enable_cache.Font = null;
            this.m_enable_cache.Name = "m_enable_cache";
            this.m_enable_cache.UseVisualStyleBackColor = true;
            this.m_enable_cache.Click += new System.EventHandler(this.OnCacheClick);
            // 
            // ADDomainSettings
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.m_tab_1);
            this.Controls.Add(this.m_ok);
            this.Controls.Add(this.m_cancel);
            this.Controls.Add(this.m_apply);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ADDomainSettings";
            this.m_tab_1.ResumeLayout(false);
            this.m_main_tab.ResumeLayout(false);
            this.m_main_tab.PerformLayout();
            this.m_wait_panel.ResumeLayout(false);
            this.m_wait_panel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
