namespace Microsoft.ManagementConsole.OfficeMaster
{
    partial class BaseOfficeMasterDialog
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseOfficeMasterDialog));
            this.m_mastersplitter = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_objectcount = new System.Windows.Forms.Label();
            this.m_HeadlineLabel = new System.Windows.Forms.Label();
            this.m_tab_for_list = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.m_add_cloud = new System.Windows.Forms.ToolStripButton();
            this.m_edit_cloud = new System.Windows.Forms.ToolStripButton();
            this.m_remove_cloud = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_ads_toolbar = new System.Windows.Forms.ToolStrip();
            this.m_add_ad = new System.Windows.Forms.ToolStripButton();
            this.m_edit_ad = new System.Windows.Forms.ToolStripButton();
            this.m_remove_ad = new System.Windows.Forms.ToolStripButton();
            this.m_label_cloud = new System.Windows.Forms.Label();
            this.m_list_cloud = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.m_line_2 = new System.Windows.Forms.PictureBox();
            this.m_show_local = new System.Windows.Forms.CheckBox();
            this.m_label_onpremises = new System.Windows.Forms.Label();
            this.m_list_ad = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.m_line_1 = new System.Windows.Forms.PictureBox();
            this.m_forum_link = new System.Windows.Forms.LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.m_ferrari_link = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_mastersplitter)).BeginInit();
            this.m_mastersplitter.Panel1.SuspendLayout();
            this.m_mastersplitter.Panel2.SuspendLayout();
            this.m_mastersplitter.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.m_tab_for_list.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.m_ads_toolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_line_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_line_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // m_mastersplitter
            // 
            resources.ApplyResources(this.m_mastersplitter, "m_mastersplitter");
            this.m_mastersplitter.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.m_mastersplitter.Name = "m_mastersplitter";
            // 
            // m_mastersplitter.Panel1
            // 
            resources.ApplyResources(this.m_mastersplitter.Panel1, "m_mastersplitter.Panel1");
            this.m_mastersplitter.Panel1.Controls.Add(this.tableLayoutPanel1);
            // 
            // m_mastersplitter.Panel2
            // 
            resources.ApplyResources(this.m_mastersplitter.Panel2, "m_mastersplitter.Panel2");
            this.m_mastersplitter.Panel2.Controls.Add(this.m_tab_for_list);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tableLayoutPanel1.Controls.Add(this.pictureBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_objectcount, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_HeadlineLabel, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ConfigSmall1;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // m_objectcount
            // 
            resources.ApplyResources(this.m_objectcount, "m_objectcount");
            this.m_objectcount.ForeColor = System.Drawing.Color.White;
            this.m_objectcount.Name = "m_objectcount";
            // 
            // m_HeadlineLabel
            // 
            resources.ApplyResources(this.m_HeadlineLabel, "m_HeadlineLabel");
            this.m_HeadlineLabel.ForeColor = System.Drawing.Color.White;
            this.m_HeadlineLabel.Name = "m_HeadlineLabel";
            // 
            // m_tab_for_list
            // 
            resources.ApplyResources(this.m_tab_for_list, "m_tab_for_list");
            this.m_tab_for_list.Controls.Add(this.tabPage1);
            this.m_tab_for_list.Name = "m_tab_for_list";
            this.m_tab_for_list.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Controls.Add(this.panel2);
            this.tabPage1.Controls.Add(this.panel1);
            this.tabPage1.Controls.Add(this.m_label_cloud);
            this.tabPage1.Controls.Add(this.m_list_cloud);
            this.tabPage1.Controls.Add(this.m_line_2);
            this.tabPage1.Controls.Add(this.m_show_local);
            this.tabPage1.Controls.Add(this.m_label_onpremises);
            this.tabPage1.Controls.Add(this.m_list_ad);
            this.tabPage1.Controls.Add(this.m_line_1);
            this.tabPage1.Controls.Add(this.m_forum_link);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.m_ferrari_link);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.pictureBox2);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.toolStrip1);
            this.panel2.Name = "panel2";
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_add_cloud,
            this.m_edit_cloud,
            this.m_remove_cloud});
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // m_add_cloud
            // 
            resources.ApplyResources(this.m_add_cloud, "m_add_cloud");
            this.m_add_cloud.Name = "m_add_cloud";
            this.m_add_cloud.Click += new System.EventHandler(this.OnAddCloud);
            // 
            // m_edit_cloud
            // 
            resources.ApplyResources(this.m_edit_cloud, "m_edit_cloud");
            this.m_edit_cloud.Name = "m_edit_cloud";
            this.m_edit_cloud.Click += new System.EventHandler(this.OnEditCloud);
            // 
            // m_remove_cloud
            // 
            resources.ApplyResources(this.m_remove_cloud, "m_remove_cloud");
            this.m_remove_cloud.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_remove_cloud.Name = "m_remove_cloud";
            this.m_remove_cloud.Click += new System.EventHandler(this.OnRemoveCloud);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.m_ads_toolbar);
            this.panel1.Name = "panel1";
            // 
            // m_ads_toolbar
            // 
            resources.ApplyResources(this.m_ads_toolbar, "m_ads_toolbar");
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
            resources.ApplyResources(this.m_add_ad, "m_add_ad");
            this.m_add_ad.Name = "m_add_ad";
            this.m_add_ad.Click += new System.EventHandler(this.OnAddADS);
            // 
            // m_edit_ad
            // 
            resources.ApplyResources(this.m_edit_ad, "m_edit_ad");
            this.m_edit_ad.Name = "m_edit_ad";
            this.m_edit_ad.Click += new System.EventHandler(this.OnEditADS);
            // 
            // m_remove_ad
            // 
            resources.ApplyResources(this.m_remove_ad, "m_remove_ad");
            this.m_remove_ad.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_remove_ad.Name = "m_remove_ad";
            this.m_remove_ad.Click += new System.EventHandler(this.OnRemoveADS);
            // 
            // m_label_cloud
            // 
            resources.ApplyResources(this.m_label_cloud, "m_label_cloud");
            this.m_label_cloud.Name = "m_label_cloud";
            // 
            // m_list_cloud
            // 
            resources.ApplyResources(this.m_list_cloud, "m_list_cloud");
            this.m_list_cloud.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
            this.m_list_cloud.FullRowSelect = true;
            this.m_list_cloud.HideSelection = false;
            this.m_list_cloud.Name = "m_list_cloud";
            this.m_list_cloud.UseCompatibleStateImageBehavior = false;
            this.m_list_cloud.View = System.Windows.Forms.View.Details;
            this.m_list_cloud.SelectedIndexChanged += new System.EventHandler(this.OnCloudSelchange);
            this.m_list_cloud.DoubleClick += new System.EventHandler(this.OnCloudDblClick);
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // columnHeader5
            // 
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            // 
            // columnHeader6
            // 
            resources.ApplyResources(this.columnHeader6, "columnHeader6");
            // 
            // m_line_2
            // 
            resources.ApplyResources(this.m_line_2, "m_line_2");
            this.m_line_2.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
            this.m_line_2.Name = "m_line_2";
            this.m_line_2.TabStop = false;
            // 
            // m_show_local
            // 
            resources.ApplyResources(this.m_show_local, "m_show_local");
            this.m_show_local.Name = "m_show_local";
            this.m_show_local.UseVisualStyleBackColor = true;
            this.m_show_local.Click += new System.EventHandler(this.OnShowLOcal);
            // 
            // m_label_onpremises
            // 
            resources.ApplyResources(this.m_label_onpremises, "m_label_onpremises");
            this.m_label_onpremises.Name = "m_label_onpremises";
            // 
            // m_list_ad
            // 
            resources.ApplyResources(this.m_list_ad, "m_list_ad");
            this.m_list_ad.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.m_list_ad.HideSelection = false;
            this.m_list_ad.Name = "m_list_ad";
            this.m_list_ad.UseCompatibleStateImageBehavior = false;
            this.m_list_ad.View = System.Windows.Forms.View.Details;
            this.m_list_ad.SelectedIndexChanged += new System.EventHandler(this.OnADSelchange);
            this.m_list_ad.DoubleClick += new System.EventHandler(this.OnAdDblClick);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // m_line_1
            // 
            resources.ApplyResources(this.m_line_1, "m_line_1");
            this.m_line_1.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
            this.m_line_1.Name = "m_line_1";
            this.m_line_1.TabStop = false;
            // 
            // m_forum_link
            // 
            resources.ApplyResources(this.m_forum_link, "m_forum_link");
            this.m_forum_link.Name = "m_forum_link";
            this.m_forum_link.TabStop = true;
            this.m_forum_link.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnMainUrl);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // m_ferrari_link
            // 
            resources.ApplyResources(this.m_ferrari_link, "m_ferrari_link");
            this.m_ferrari_link.Name = "m_ferrari_link";
            this.m_ferrari_link.TabStop = true;
            this.m_ferrari_link.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnMainUrl);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.BackColor = System.Drawing.Color.White;
            this.pictureBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox2.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ferrari;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_mastersplitter);
            this.Name = "BaseOfficeMasterDialog";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            this.m_mastersplitter.Panel1.ResumeLayout(false);
            this.m_mastersplitter.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_mastersplitter)).EndInit();
            this.m_mastersplitter.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.m_tab_for_list.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.m_ads_toolbar.ResumeLayout(false);
            this.m_ads_toolbar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_line_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_line_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer m_mastersplitter;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label m_HeadlineLabel;
        private System.Windows.Forms.Label m_objectcount;
        private System.Windows.Forms.TabControl m_tab_for_list;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.LinkLabel m_forum_link;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.LinkLabel m_ferrari_link;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox m_line_1;
        private System.Windows.Forms.Label m_label_onpremises;
        private System.Windows.Forms.ListView m_list_ad;
        private System.Windows.Forms.CheckBox m_show_local;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Label m_label_cloud;
        private System.Windows.Forms.ListView m_list_cloud;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.PictureBox m_line_2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStrip m_ads_toolbar;
        private System.Windows.Forms.ToolStripButton m_add_ad;
        private System.Windows.Forms.ToolStripButton m_edit_ad;
        private System.Windows.Forms.ToolStripButton m_remove_ad;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton m_add_cloud;
        private System.Windows.Forms.ToolStripButton m_edit_cloud;
        private System.Windows.Forms.ToolStripButton m_remove_cloud;
    }
}
