namespace Microsoft.ManagementConsole.OfficeMaster
{
    partial class ADSConfiguration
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ADSConfiguration));
            this.m_tab = new System.Windows.Forms.TabControl();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.m_hint_password = new System.Windows.Forms.Label();
            this.m_password = new System.Windows.Forms.TextBox();
            this.m_username = new System.Windows.Forms.TextBox();
            this.m_label_login = new System.Windows.Forms.Label();
            this.m_label_password = new System.Windows.Forms.Label();
            this.m_label_username = new System.Windows.Forms.Label();
            this.m_displayname = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_ads_toolbar = new System.Windows.Forms.ToolStrip();
            this.m_add_ad = new System.Windows.Forms.ToolStripButton();
            this.m_edit_ad = new System.Windows.Forms.ToolStripButton();
            this.m_remove_ad = new System.Windows.Forms.ToolStripButton();
            this.m_port = new System.Windows.Forms.TextBox();
            this.m_label_port = new System.Windows.Forms.Label();
            this.m_list_dc = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.m_label_dc = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.m_use_gc = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.m_add_gc = new System.Windows.Forms.ToolStripButton();
            this.m_edit_gc = new System.Windows.Forms.ToolStripButton();
            this.m_remove_gc = new System.Windows.Forms.ToolStripButton();
            this.m_list_gc = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.m_label_gc = new System.Windows.Forms.Label();
            this.m_cancel = new System.Windows.Forms.Button();
            this.m_ok = new System.Windows.Forms.Button();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.m_next = new System.Windows.Forms.Button();
            this.m_cancel_2 = new System.Windows.Forms.Button();
            this.m_back = new System.Windows.Forms.Button();
            this.m_tab.SuspendLayout();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.tabPage1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.m_ads_toolbar.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tab
            // 
            this.m_tab.AccessibleDescription = null;
            this.m_tab.AccessibleName = null;
            resources.ApplyResources(this.m_tab, "m_tab");
            this.m_tab.BackgroundImage = null;
            this.m_tab.Controls.Add(this.tabPage4);
            this.m_tab.Controls.Add(this.tabPage1);
            this.m_tab.Controls.Add(this.tabPage2);
            this.m_tab.Font = null;
            this.m_tab.Name = "m_tab";
            this.m_tab.SelectedIndex = 0;
            this.m_tab.SelectedIndexChanged += new System.EventHandler(this.OnGCSelchange);
            // 
            // tabPage4
            // 
            this.tabPage4.AccessibleDescription = null;
            this.tabPage4.AccessibleName = null;
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.BackgroundImage = null;
            this.tabPage4.Controls.Add(this.m_hint_password);
            this.tabPage4.Controls.Add(this.m_password);
            this.tabPage4.Controls.Add(this.m_username);
            this.tabPage4.Controls.Add(this.m_label_login);
            this.tabPage4.Controls.Add(this.m_label_password);
            this.tabPage4.Controls.Add(this.m_label_username);
            this.tabPage4.Controls.Add(this.m_displayname);
            this.tabPage4.Controls.Add(this.pictureBox1);
            this.tabPage4.Controls.Add(this.pictureBox2);
            this.tabPage4.Font = null;
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // m_hint_password
            // 
            this.m_hint_password.AccessibleDescription = null;
            this.m_hint_password.AccessibleName = null;
            resources.ApplyResources(this.m_hint_password, "m_hint_password");
            this.m_hint_password.Font = null;
            this.m_hint_password.Name = "m_hint_password";
            // 
            // m_password
            // 
            this.m_password.AccessibleDescription = null;
            this.m_password.AccessibleName = null;
            resources.ApplyResources(this.m_password, "m_password");
            this.m_password.BackgroundImage = null;
            this.m_password.Font = null;
            this.m_password.Name = "m_password";
            this.m_password.UseSystemPasswordChar = true;
            // 
            // m_username
            // 
            this.m_username.AccessibleDescription = null;
            this.m_username.AccessibleName = null;
            resources.ApplyResources(this.m_username, "m_username");
            this.m_username.BackgroundImage = null;
            this.m_username.Font = null;
            this.m_username.Name = "m_username";
            // 
            // m_label_login
            // 
            this.m_label_login.AccessibleDescription = null;
            this.m_label_login.AccessibleName = null;
            resources.ApplyResources(this.m_label_login, "m_label_login");
            this.m_label_login.Font = null;
            this.m_label_login.Name = "m_label_login";
            // 
            // m_label_password
            // 
            this.m_label_password.AccessibleDescription = null;
            this.m_label_password.AccessibleName = null;
            resources.ApplyResources(this.m_label_password, "m_label_password");
            this.m_label_password.Font = null;
            this.m_label_password.Name = "m_label_password";
            // 
            // m_label_username
            // 
            this.m_label_username.AccessibleDescription = null;
            this.m_label_username.AccessibleName = null;
            resources.ApplyResources(this.m_label_username, "m_label_username");
            this.m_label_username.Font = null;
            this.m_label_username.Name = "m_label_username";
            // 
            // m_displayname
            // 
            this.m_displayname.AccessibleDescription = null;
            this.m_displayname.AccessibleName = null;
            resources.ApplyResources(this.m_displayname, "m_displayname");
            this.m_displayname.BackgroundImage = null;
            this.m_displayname.Font = null;
            this.m_displayname.Name = "m_displayname";
            // 
            // pictureBox1
            // 
            this.pictureBox1.AccessibleDescription = null;
            this.pictureBox1.AccessibleName = null;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackgroundImage = null;
            this.pictureBox1.Font = null;
            this.pictureBox1.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
            this.pictureBox1.ImageLocation = null;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.AccessibleDescription = null;
            this.pictureBox2.AccessibleName = null;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.BackgroundImage = null;
            this.pictureBox2.Font = null;
            this.pictureBox2.ImageLocation = null;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // tabPage1
            // 
            this.tabPage1.AccessibleDescription = null;
            this.tabPage1.AccessibleName = null;
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.BackgroundImage = null;
            this.tabPage1.Controls.Add(this.panel1);
            this.tabPage1.Controls.Add(this.m_port);
            this.tabPage1.Controls.Add(this.m_label_port);
            this.tabPage1.Controls.Add(this.m_list_dc);
            this.tabPage1.Controls.Add(this.m_label_dc);
            this.tabPage1.Font = null;
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.AccessibleDescription = null;
            this.panel1.AccessibleName = null;
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackgroundImage = null;
            this.panel1.Controls.Add(this.m_ads_toolbar);
            this.panel1.Font = null;
            this.panel1.Name = "panel1";
            // 
            // m_ads_toolbar
            // 
            this.m_ads_toolbar.AccessibleDescription = null;
            this.m_ads_toolbar.AccessibleName = null;
            resources.ApplyResources(this.m_ads_toolbar, "m_ads_toolbar");
            this.m_ads_toolbar.BackgroundImage = null;
            this.m_ads_toolbar.Font = null;
            this.m_ads_toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_ads_toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_add_ad,
            this.m_edit_ad,
            this.m_remove_ad});
            this.m_ads_toolbar.Name = "m_ads_toolbar";
            this.m_ads_toolbar.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // m_add_ad
            // 
            this.m_add_ad.AccessibleDescription = null;
            this.m_add_ad.AccessibleName = null;
            resources.ApplyResources(this.m_add_ad, "m_add_ad");
            this.m_add_ad.BackgroundImage = null;
            this.m_add_ad.Name = "m_add_ad";
            this.m_add_ad.Click += new System.EventHandler(this.OnAddDC);
            // 
            // m_edit_ad
            // 
            this.m_edit_ad.AccessibleDescription = null;
            this.m_edit_ad.AccessibleName = null;
            resources.ApplyResources(this.m_edit_ad, "m_edit_ad");
            this.m_edit_ad.BackgroundImage = null;
            this.m_edit_ad.Name = "m_edit_ad";
            this.m_edit_ad.Click += new System.EventHandler(this.OnEditDC);
            // 
            // m_remove_ad
            // 
            this.m_remove_ad.AccessibleDescription = null;
            this.m_remove_ad.AccessibleName = null;
            resources.ApplyResources(this.m_remove_ad, "m_remove_ad");
            this.m_remove_ad.BackgroundImage = null;
            this.m_remove_ad.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_remove_ad.Name = "m_remove_ad";
            this.m_remove_ad.Click += new System.EventHandler(this.OnRemoveDC);
            // 
            // m_port
            // 
            this.m_port.AccessibleDescription = null;
            this.m_port.AccessibleName = null;
            resources.ApplyResources(this.m_port, "m_port");
            this.m_port.BackgroundImage = null;
            this.m_port.Font = null;
            this.m_port.Name = "m_port";
            // 
            // m_label_port
            // 
            this.m_label_port.AccessibleDescription = null;
            this.m_label_port.AccessibleName = null;
            resources.ApplyResources(this.m_label_port, "m_label_port");
            this.m_label_port.Font = null;
            this.m_label_port.Name = "m_label_port";
            // 
            // m_list_dc
            // 
            this.m_list_dc.AccessibleDescription = null;
            this.m_list_dc.AccessibleName = null;
            resources.ApplyResources(this.m_list_dc, "m_list_dc");
            this.m_list_dc.BackgroundImage = null;
            this.m_list_dc.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.m_list_dc.Font = null;
            this.m_list_dc.FullRowSelect = true;
            this.m_list_dc.LabelEdit = true;
            this.m_list_dc.Name = "m_list_dc";
            this.m_list_dc.UseCompatibleStateImageBehavior = false;
            this.m_list_dc.View = System.Windows.Forms.View.Details;
            this.m_list_dc.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.AfterDCLabeling);
            this.m_list_dc.SelectedIndexChanged += new System.EventHandler(this.OnDCSelchange);
            this.m_list_dc.DoubleClick += new System.EventHandler(this.OnDoubleClickDC);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // m_label_dc
            // 
            this.m_label_dc.AccessibleDescription = null;
            this.m_label_dc.AccessibleName = null;
            resources.ApplyResources(this.m_label_dc, "m_label_dc");
            this.m_label_dc.Font = null;
            this.m_label_dc.Name = "m_label_dc";
            // 
            // tabPage2
            // 
            this.tabPage2.AccessibleDescription = null;
            this.tabPage2.AccessibleName = null;
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.BackgroundImage = null;
            this.tabPage2.Controls.Add(this.m_use_gc);
            this.tabPage2.Controls.Add(this.panel2);
            this.tabPage2.Controls.Add(this.m_list_gc);
            this.tabPage2.Controls.Add(this.m_label_gc);
            this.tabPage2.Font = null;
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // m_use_gc
            // 
            this.m_use_gc.AccessibleDescription = null;
            this.m_use_gc.AccessibleName = null;
            resources.ApplyResources(this.m_use_gc, "m_use_gc");
            this.m_use_gc.BackgroundImage = null;
            this.m_use_gc.Font = null;
            this.m_use_gc.Name = "m_use_gc";
            this.m_use_gc.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.AccessibleDescription = null;
            this.panel2.AccessibleName = null;
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackgroundImage = null;
            this.panel2.Controls.Add(this.toolStrip2);
            this.panel2.Font = null;
            this.panel2.Name = "panel2";
            // 
            // toolStrip2
            // 
            this.toolStrip2.AccessibleDescription = null;
            this.toolStrip2.AccessibleName = null;
            resources.ApplyResources(this.toolStrip2, "toolStrip2");
            this.toolStrip2.BackgroundImage = null;
            this.toolStrip2.Font = null;
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_add_gc,
            this.m_edit_gc,
            this.m_remove_gc});
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // m_add_gc
            // 
            this.m_add_gc.AccessibleDescription = null;
            this.m_add_gc.AccessibleName = null;
            resources.ApplyResources(this.m_add_gc, "m_add_gc");
            this.m_add_gc.BackgroundImage = null;
            this.m_add_gc.Name = "m_add_gc";
            this.m_add_gc.Click += new System.EventHandler(this.OnAddGC);
            // 
            // m_edit_gc
            // 
            this.m_edit_gc.AccessibleDescription = null;
            this.m_edit_gc.AccessibleName = null;
            resources.ApplyResources(this.m_edit_gc, "m_edit_gc");
            this.m_edit_gc.BackgroundImage = null;
            this.m_edit_gc.Name = "m_edit_gc";
            this.m_edit_gc.Click += new System.EventHandler(this.OnEditGC);
            // 
            // m_remove_gc
            // 
            this.m_remove_gc.AccessibleDescription = null;
            this.m_remove_gc.AccessibleName = null;
            resources.ApplyResources(this.m_remove_gc, "m_remove_gc");
            this.m_remove_gc.BackgroundImage = null;
            this.m_remove_gc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_remove_gc.Name = "m_remove_gc";
            this.m_remove_gc.Click += new System.EventHandler(this.OnRemoveGC);
            // 
            // m_list_gc
            // 
            this.m_list_gc.AccessibleDescription = null;
            this.m_list_gc.AccessibleName = null;
            resources.ApplyResources(this.m_list_gc, "m_list_gc");
            this.m_list_gc.BackgroundImage = null;
            this.m_list_gc.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3});
            this.m_list_gc.Font = null;
            this.m_list_gc.FullRowSelect = true;
            this.m_list_gc.LabelEdit = true;
            this.m_list_gc.Name = "m_list_gc";
            this.m_list_gc.UseCompatibleStateImageBehavior = false;
            this.m_list_gc.View = System.Windows.Forms.View.Details;
            this.m_list_gc.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.AfterGCLabeling);
            this.m_list_gc.SelectedIndexChanged += new System.EventHandler(this.OnGCSelchange);
            this.m_list_gc.DoubleClick += new System.EventHandler(this.OnDoubleClickGC);
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // m_label_gc
            // 
            this.m_label_gc.AccessibleDescription = null;
            this.m_label_gc.AccessibleName = null;
            resources.ApplyResources(this.m_label_gc, "m_label_gc");
            this.m_label_gc.Font = null;
            this.m_label_gc.Name = "m_label_gc";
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
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // m_next
            // 
            this.m_next.AccessibleDescription = null;
            this.m_next.AccessibleName = null;
            resources.ApplyResources(this.m_next, "m_next");
            this.m_next.BackgroundImage = null;
            this.m_next.Font = null;
            this.m_next.Name = "m_next";
            this.m_next.UseVisualStyleBackColor = true;
            this.m_next.Click += new System.EventHandler(this.OnNext);
            // 
            // m_cancel_2
            // 
            this.m_cancel_2.AccessibleDescription = null;
            this.m_cancel_2.AccessibleName = null;
            resources.ApplyResources(this.m_cancel_2, "m_cancel_2");
            this.m_cancel_2.BackgroundImage = null;
            this.m_cancel_2.Font = null;
            this.m_cancel_2.Name = "m_cancel_2";
            this.m_cancel_2.UseVisualStyleBackColor = true;
            this.m_cancel_2.Click += new System.EventHandler(this.OnCancel);
            // 
            // m_back
            // 
            this.m_back.AccessibleDescription = null;
            this.m_back.AccessibleName = null;
            resources.ApplyResources(this.m_back, "m_back");
            this.m_back.BackgroundImage = null;
            this.m_back.Font = null;
            this.m_back.Name = "m_back";
            this.m_back.UseVisualStyleBackColor = true;
            this.m_back.Click += new System.EventHandler(this.OnBack);
            // 
            // ADSConfiguration
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.m_back);
            this.Controls.Add(this.m_next);
            this.Controls.Add(this.m_cancel_2);
            this.Controls.Add(this.m_ok);
            this.Controls.Add(this.m_cancel);
            this.Controls.Add(this.m_tab);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "ADSConfiguration";
            this.m_tab.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.m_ads_toolbar.ResumeLayout(false);
            this.m_ads_toolbar.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl m_tab;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button m_cancel;
        private System.Windows.Forms.ListView m_list_dc;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Label m_label_dc;
        private System.Windows.Forms.Button m_ok;
        private System.Windows.Forms.ListView m_list_gc;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Label m_label_gc;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Label m_label_port;
        private System.Windows.Forms.TextBox m_port;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TextBox m_displayname;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label m_hint_password;
        private System.Windows.Forms.TextBox m_password;
        private System.Windows.Forms.TextBox m_username;
        private System.Windows.Forms.Label m_label_login;
        private System.Windows.Forms.Label m_label_password;
        private System.Windows.Forms.Label m_label_username;
        private System.Windows.Forms.Button m_next;
        private System.Windows.Forms.Button m_cancel_2;
        private System.Windows.Forms.Button m_back;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStrip m_ads_toolbar;
        private System.Windows.Forms.ToolStripButton m_add_ad;
        private System.Windows.Forms.ToolStripButton m_edit_ad;
        private System.Windows.Forms.ToolStripButton m_remove_ad;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton m_add_gc;
        private System.Windows.Forms.ToolStripButton m_edit_gc;
        private System.Windows.Forms.ToolStripButton m_remove_gc;
        private System.Windows.Forms.CheckBox m_use_gc;
    }
}
