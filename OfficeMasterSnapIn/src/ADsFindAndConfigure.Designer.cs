namespace Microsoft.ManagementConsole.OfficeMaster
{
    partial class ADsFindAndConfigure
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ADsFindAndConfigure));
            this.m_progress = new System.Windows.Forms.ProgressBar();
            this.m_ok = new System.Windows.Forms.Button();
            this.m_tabpages = new System.Windows.Forms.TabControl();
            this.m_find = new System.Windows.Forms.TabPage();
            this.m_split_h = new System.Windows.Forms.SplitContainer();
            this.m_split_h2 = new System.Windows.Forms.SplitContainer();
            this.m_search_text = new System.Windows.Forms.Label();
            this.m_find_button = new System.Windows.Forms.Button();
            this.m_name = new System.Windows.Forms.TextBox();
            this.m_scope = new System.Windows.Forms.ComboBox();
            this.m_label_name = new System.Windows.Forms.Label();
            this.m_label_scope = new System.Windows.Forms.Label();
            this.m_search_label = new System.Windows.Forms.Label();
            this.m_result_list = new System.Windows.Forms.ListView();
            this.m_found_name = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.m_found_desc = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.m_found_cname = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.m_found_fax = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.m_found_sms = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.m_found_voice = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.m_found_smtp = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.m_properties_menu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.wizardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_tabpages.SuspendLayout();
            this.m_find.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_split_h)).BeginInit();
            this.m_split_h.Panel1.SuspendLayout();
            this.m_split_h.Panel2.SuspendLayout();
            this.m_split_h.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_split_h2)).BeginInit();
            this.m_split_h2.Panel1.SuspendLayout();
            this.m_split_h2.Panel2.SuspendLayout();
            this.m_split_h2.SuspendLayout();
            this.m_properties_menu.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_progress
            // 
            resources.ApplyResources(this.m_progress, "m_progress");
            this.m_progress.Name = "m_progress";
            // 
            // m_ok
            // 
            resources.ApplyResources(this.m_ok, "m_ok");
            this.m_ok.Name = "m_ok";
            this.m_ok.UseVisualStyleBackColor = true;
            this.m_ok.Click += new System.EventHandler(this.OnOK);
            // 
            // m_tabpages
            // 
            this.m_tabpages.Controls.Add(this.m_find);
            resources.ApplyResources(this.m_tabpages, "m_tabpages");
            this.m_tabpages.Name = "m_tabpages";
            this.m_tabpages.SelectedIndex = 0;
            // 
            // m_find
            // 
            this.m_find.Controls.Add(this.m_split_h2);
            resources.ApplyResources(this.m_find, "m_find");
            this.m_find.Name = "m_find";
            this.m_find.UseVisualStyleBackColor = true;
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
            this.m_split_h.Panel2.Controls.Add(this.m_ok);
            this.m_split_h.Panel2.Controls.Add(this.m_progress);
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
            this.m_found_cname,
            this.m_found_fax,
            this.m_found_sms,
            this.m_found_voice,
            this.m_found_smtp});
            this.m_result_list.ContextMenuStrip = this.m_properties_menu;
            resources.ApplyResources(this.m_result_list, "m_result_list");
            this.m_result_list.FullRowSelect = true;
            this.m_result_list.HideSelection = false;
            this.m_result_list.MultiSelect = false;
            this.m_result_list.Name = "m_result_list";
            this.m_result_list.UseCompatibleStateImageBehavior = false;
            this.m_result_list.View = System.Windows.Forms.View.Details;
            this.m_result_list.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnColumnClick);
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
            // m_found_fax
            // 
            resources.ApplyResources(this.m_found_fax, "m_found_fax");
            // 
            // m_found_sms
            // 
            resources.ApplyResources(this.m_found_sms, "m_found_sms");
            // 
            // m_found_voice
            // 
            resources.ApplyResources(this.m_found_voice, "m_found_voice");
            // 
            // m_found_smtp
            // 
            resources.ApplyResources(this.m_found_smtp, "m_found_smtp");
            // 
            // m_properties_menu
            // 
            this.m_properties_menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.wizardToolStripMenuItem,
            this.toolStripSeparator1,
            this.propertiesToolStripMenuItem,
            this.toolStripMenuItem2,
            this.helpToolStripMenuItem});
            this.m_properties_menu.Name = "m_properties_menu";
            resources.ApplyResources(this.m_properties_menu, "m_properties_menu");
            this.m_properties_menu.Opening += new System.ComponentModel.CancelEventHandler(this.OnPropertiesOpening);
            // 
            // wizardToolStripMenuItem
            // 
            this.wizardToolStripMenuItem.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.wizard;
            resources.ApplyResources(this.wizardToolStripMenuItem, "wizardToolStripMenuItem");
            this.wizardToolStripMenuItem.Name = "wizardToolStripMenuItem";
            this.wizardToolStripMenuItem.Click += new System.EventHandler(this.OnWizard);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.properties;
            resources.ApplyResources(this.propertiesToolStripMenuItem, "propertiesToolStripMenuItem");
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.OnProperties);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // helpToolStripMenuItem
            // 
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            // 
            // ADsFindAndConfigure
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_split_h);
            this.Name = "ADsFindAndConfigure";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnClosing);
            this.m_tabpages.ResumeLayout(false);
            this.m_find.ResumeLayout(false);
            this.m_split_h.Panel1.ResumeLayout(false);
            this.m_split_h.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_split_h)).EndInit();
            this.m_split_h.ResumeLayout(false);
            this.m_split_h2.Panel1.ResumeLayout(false);
            this.m_split_h2.Panel1.PerformLayout();
            this.m_split_h2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_split_h2)).EndInit();
            this.m_split_h2.ResumeLayout(false);
            this.m_properties_menu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ProgressBar m_progress;
        private System.Windows.Forms.Button m_ok;
        private System.Windows.Forms.TabControl m_tabpages;
        private System.Windows.Forms.TabPage m_find;
        private System.Windows.Forms.SplitContainer m_split_h;
        private System.Windows.Forms.SplitContainer m_split_h2;
        private System.Windows.Forms.Label m_label_scope;
        private System.Windows.Forms.Label m_search_label;
        private System.Windows.Forms.ListView m_result_list;
        private System.Windows.Forms.Label m_label_name;
        private System.Windows.Forms.Button m_find_button;
        private System.Windows.Forms.TextBox m_name;
        private System.Windows.Forms.ComboBox m_scope;
        private System.Windows.Forms.ColumnHeader m_found_name;
        private System.Windows.Forms.ColumnHeader m_found_cname;
        private System.Windows.Forms.ColumnHeader m_found_desc;
        private System.Windows.Forms.ContextMenuStrip m_properties_menu;
        private System.Windows.Forms.ToolStripMenuItem propertiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wizardToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Label m_search_text;
        private System.Windows.Forms.ColumnHeader m_found_fax;
        private System.Windows.Forms.ColumnHeader m_found_sms;
        private System.Windows.Forms.ColumnHeader m_found_voice;
        private System.Windows.Forms.ColumnHeader m_found_smtp;
    }
}
