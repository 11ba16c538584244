namespace Microsoft.ManagementConsole.OfficeMaster
{
	partial class OrganizationNodeDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrganizationNodeDialog));
			this.m_serverIList = new System.Windows.Forms.ImageList(this.components);
			this.m_mastersplitter = new System.Windows.Forms.SplitContainer();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.m_objectcount = new System.Windows.Forms.Label();
			this.m_HeadlineLabel = new System.Windows.Forms.Label();
			this.m_tab_for_list = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.m_basenodelist = new System.Windows.Forms.ListView();
			this.m_header_name = new System.Windows.Forms.ColumnHeader();
			this.m_header_function = new System.Windows.Forms.ColumnHeader();
			this.m_header_version = new System.Windows.Forms.ColumnHeader();
			this.m_basenode_menu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.idm_menu_remove = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.idm_menu_saveas = new System.Windows.Forms.ToolStripMenuItem();
			this.idm_menu_rebuild = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.m_idm_menu_orgdelegate = new System.Windows.Forms.ToolStripMenuItem();
			this.m_idm_menu_addbcs = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.idm_menu_refresh = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.idm_menu_properties = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.idm_menu_help = new System.Windows.Forms.ToolStripMenuItem();
			this.m_mastersplitter.Panel1.SuspendLayout();
			this.m_mastersplitter.Panel2.SuspendLayout();
			this.m_mastersplitter.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.m_tab_for_list.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.m_basenode_menu.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_serverIList
			// 
			this.m_serverIList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_serverIList.ImageStream")));
			this.m_serverIList.TransparentColor = System.Drawing.Color.Transparent;
			this.m_serverIList.Images.SetKeyName(0, "MSXServerSmall.png");
			this.m_serverIList.Images.SetKeyName(1, "ServerSmall.png");
			this.m_serverIList.Images.SetKeyName(2, "ConnectorSmall.png");
			// 
			// m_mastersplitter
			// 
			this.m_mastersplitter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_mastersplitter.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.m_mastersplitter.IsSplitterFixed = true;
			this.m_mastersplitter.Location = new System.Drawing.Point(0, 0);
			this.m_mastersplitter.Name = "m_mastersplitter";
			this.m_mastersplitter.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// m_mastersplitter.Panel1
			// 
			this.m_mastersplitter.Panel1.Controls.Add(this.tableLayoutPanel1);
			// 
			// m_mastersplitter.Panel2
			// 
			this.m_mastersplitter.Panel2.Controls.Add(this.m_tab_for_list);
			this.m_mastersplitter.Size = new System.Drawing.Size(564, 505);
			this.m_mastersplitter.SplitterDistance = 28;
			this.m_mastersplitter.SplitterWidth = 1;
			this.m_mastersplitter.TabIndex = 0;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.ControlDark;
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 21F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 270F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 273F));
			this.tableLayoutPanel1.Controls.Add(this.pictureBox1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.m_objectcount, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.m_HeadlineLabel, 1, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.MaximumSize = new System.Drawing.Size(0, 25);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(564, 25);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox1.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ConfigSmall1;
			this.pictureBox1.Location = new System.Drawing.Point(3, 3);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(15, 19);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// m_objectcount
			// 
			this.m_objectcount.AutoSize = true;
			this.m_objectcount.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_objectcount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_objectcount.ForeColor = System.Drawing.Color.White;
			this.m_objectcount.Location = new System.Drawing.Point(497, 0);
			this.m_objectcount.Name = "m_objectcount";
			this.m_objectcount.Size = new System.Drawing.Size(64, 25);
			this.m_objectcount.TabIndex = 2;
			this.m_objectcount.Text = "0 Objects";
			this.m_objectcount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_HeadlineLabel
			// 
			this.m_HeadlineLabel.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_HeadlineLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Bold);
			this.m_HeadlineLabel.ForeColor = System.Drawing.Color.White;
			this.m_HeadlineLabel.Location = new System.Drawing.Point(24, 0);
			this.m_HeadlineLabel.Name = "m_HeadlineLabel";
			this.m_HeadlineLabel.Size = new System.Drawing.Size(264, 25);
			this.m_HeadlineLabel.TabIndex = 1;
			this.m_HeadlineLabel.Text = "Global OfficeMaster Configuration";
			this.m_HeadlineLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_tab_for_list
			// 
			this.m_tab_for_list.Controls.Add(this.tabPage1);
			this.m_tab_for_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tab_for_list.Location = new System.Drawing.Point(0, 0);
			this.m_tab_for_list.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
			this.m_tab_for_list.Name = "m_tab_for_list";
			this.m_tab_for_list.SelectedIndex = 0;
			this.m_tab_for_list.Size = new System.Drawing.Size(564, 476);
			this.m_tab_for_list.TabIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.m_basenodelist);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(556, 450);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "OfficeMaster";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// m_basenodelist
			// 
			this.m_basenodelist.AutoArrange = false;
			this.m_basenodelist.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_header_name,
            this.m_header_function,
            this.m_header_version});
			this.m_basenodelist.ContextMenuStrip = this.m_basenode_menu;
			this.m_basenodelist.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_basenodelist.FullRowSelect = true;
			this.m_basenodelist.HideSelection = false;
			this.m_basenodelist.Location = new System.Drawing.Point(3, 3);
			this.m_basenodelist.MultiSelect = false;
			this.m_basenodelist.Name = "m_basenodelist";
			this.m_basenodelist.ShowItemToolTips = true;
			this.m_basenodelist.Size = new System.Drawing.Size(550, 444);
			this.m_basenodelist.TabIndex = 0;
			this.m_basenodelist.UseCompatibleStateImageBehavior = false;
			this.m_basenodelist.View = System.Windows.Forms.View.Details;
			this.m_basenodelist.Click += new System.EventHandler(this.OnBaseNodeClick);
			// 
			// m_header_name
			// 
			this.m_header_name.Text = "Name";
			this.m_header_name.Width = 160;
			// 
			// m_header_function
			// 
			this.m_header_function.Text = "Funktion";
			this.m_header_function.Width = 213;
			// 
			// m_header_version
			// 
			this.m_header_version.Text = "Version";
			this.m_header_version.Width = 139;
			// 
			// m_basenode_menu
			// 
			this.m_basenode_menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.idm_menu_remove,
            this.toolStripSeparator1,
            this.idm_menu_saveas,
            this.idm_menu_rebuild,
            this.toolStripSeparator4,
            this.m_idm_menu_orgdelegate,
            this.m_idm_menu_addbcs,
            this.toolStripSeparator5,
            this.idm_menu_refresh,
            this.toolStripSeparator2,
            this.idm_menu_properties,
            this.toolStripSeparator3,
            this.idm_menu_help});
			this.m_basenode_menu.Name = "m_basenode_menu";
			this.m_basenode_menu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.m_basenode_menu.Size = new System.Drawing.Size(219, 210);
			this.m_basenode_menu.Opening += new System.ComponentModel.CancelEventHandler(this.OnBaseNodeMenuOpening);
			// 
			// idm_menu_remove
			// 
			this.idm_menu_remove.Enabled = false;
			this.idm_menu_remove.Image = ((System.Drawing.Image)(resources.GetObject("idm_menu_remove.Image")));
			this.idm_menu_remove.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.idm_menu_remove.ImageTransparentColor = System.Drawing.Color.White;
			this.idm_menu_remove.Name = "idm_menu_remove";
			this.idm_menu_remove.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.idm_menu_remove.Size = new System.Drawing.Size(218, 22);
			this.idm_menu_remove.Text = "&Remove";
			this.idm_menu_remove.Click += new System.EventHandler(this.idm_menu_remove_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(215, 6);
			// 
			// idm_menu_saveas
			// 
			this.idm_menu_saveas.Enabled = false;
			this.idm_menu_saveas.Name = "idm_menu_saveas";
			this.idm_menu_saveas.ShortcutKeys = System.Windows.Forms.Keys.F2;
			this.idm_menu_saveas.ShowShortcutKeys = false;
			this.idm_menu_saveas.Size = new System.Drawing.Size(218, 22);
			this.idm_menu_saveas.Text = "Save &as ...";
			this.idm_menu_saveas.Click += new System.EventHandler(this.idm_menu_saveas_Click);
			// 
			// idm_menu_rebuild
			// 
			this.idm_menu_rebuild.Enabled = false;
			this.idm_menu_rebuild.Name = "idm_menu_rebuild";
			this.idm_menu_rebuild.Size = new System.Drawing.Size(218, 22);
			this.idm_menu_rebuild.Text = "Re&cover ...";
			this.idm_menu_rebuild.Click += new System.EventHandler(this.idm_menu_rebuild_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(215, 6);
			// 
			// m_idm_menu_orgdelegate
			// 
			this.m_idm_menu_orgdelegate.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.orgdelegate;
			this.m_idm_menu_orgdelegate.Name = "m_idm_menu_orgdelegate";
			this.m_idm_menu_orgdelegate.Size = new System.Drawing.Size(218, 22);
			this.m_idm_menu_orgdelegate.Text = "&Delegate Control";
			this.m_idm_menu_orgdelegate.Click += new System.EventHandler(this.OnDelegateControl);
			// 
			// m_idm_menu_addbcs
			// 
			this.m_idm_menu_addbcs.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ConnBCS;
			this.m_idm_menu_addbcs.Name = "m_idm_menu_addbcs";
			this.m_idm_menu_addbcs.Size = new System.Drawing.Size(218, 22);
			this.m_idm_menu_addbcs.Text = "&Add BCS Configuration File";
			this.m_idm_menu_addbcs.Click += new System.EventHandler(this.OnAddConfigFile);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(215, 6);
			// 
			// idm_menu_refresh
			// 
			this.idm_menu_refresh.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.refresh;
			this.idm_menu_refresh.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.idm_menu_refresh.ImageTransparentColor = System.Drawing.Color.White;
			this.idm_menu_refresh.Name = "idm_menu_refresh";
			this.idm_menu_refresh.ShortcutKeys = System.Windows.Forms.Keys.F5;
			this.idm_menu_refresh.Size = new System.Drawing.Size(218, 22);
			this.idm_menu_refresh.Text = "Refresh";
			this.idm_menu_refresh.Click += new System.EventHandler(this.idm_menu_refresh_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(215, 6);
			// 
			// idm_menu_properties
			// 
			this.idm_menu_properties.Enabled = false;
			this.idm_menu_properties.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.properties;
			this.idm_menu_properties.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.idm_menu_properties.ImageTransparentColor = System.Drawing.Color.White;
			this.idm_menu_properties.Name = "idm_menu_properties";
			this.idm_menu_properties.Size = new System.Drawing.Size(218, 22);
			this.idm_menu_properties.Text = "&Properties";
			this.idm_menu_properties.Click += new System.EventHandler(this.idm_menu_properties_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(215, 6);
			// 
			// idm_menu_help
			// 
			this.idm_menu_help.Enabled = false;
			this.idm_menu_help.Name = "idm_menu_help";
			this.idm_menu_help.Size = new System.Drawing.Size(218, 22);
			this.idm_menu_help.Text = "&Help";
			this.idm_menu_help.Click += new System.EventHandler(this.idm_menu_help_Click);
			// 
			// OrganizationNodeDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_mastersplitter);
			this.Name = "OrganizationNodeDialog";
			this.Size = new System.Drawing.Size(564, 505);
			this.m_mastersplitter.Panel1.ResumeLayout(false);
			this.m_mastersplitter.Panel2.ResumeLayout(false);
			this.m_mastersplitter.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.m_tab_for_list.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.m_basenode_menu.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
