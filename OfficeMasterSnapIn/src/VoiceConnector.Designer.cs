using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Management;
using System.Management.Automation;
using Microsoft.Win32;
using System.Collections.Generic;

namespace Microsoft.ManagementConsole.OfficeMaster
{
	public partial class VoiceConnector : System.Windows.Forms.Form
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VoiceConnector));
			this.m_tab = new System.Windows.Forms.TabControl();
			this.m_tab_1 = new System.Windows.Forms.TabPage();
			this.m_bag = new fenrilin.SnapInCombobox();
			this.m_coc = new fenrilin.SnapInCombobox();
			this.m_pom = new fenrilin.SnapInCombobox();
			this.m_brs_pom = new System.Windows.Forms.Button();
			this.m_label_bag = new System.Windows.Forms.Label();
			this.m_label_coc = new System.Windows.Forms.Label();
			this.m_label_pom = new System.Windows.Forms.Label();
			this.m_line1 = new System.Windows.Forms.PictureBox();
			this.m_headline_1 = new System.Windows.Forms.Label();
			this.m_pic_1 = new System.Windows.Forms.PictureBox();
			this.m_tab_4 = new System.Windows.Forms.TabPage();
			this.m_addresses = new System.Windows.Forms.ToolStrip();
			this.m_space_add = new System.Windows.Forms.ToolStripButton();
			this.m_space_mod = new System.Windows.Forms.ToolStripButton();
			this.m_space_remove = new System.Windows.Forms.ToolStripButton();
			this.m_space_list = new System.Windows.Forms.ListView();
			this.m_addr_type = new System.Windows.Forms.ColumnHeader();
			this.m_addr_addr = new System.Windows.Forms.ColumnHeader();
			this.m_addr_cost = new System.Windows.Forms.ColumnHeader();
			this.m_desc_1 = new System.Windows.Forms.Label();
			this.m_line4 = new System.Windows.Forms.PictureBox();
			this.m_headline_4 = new System.Windows.Forms.Label();
			this.m_pic_4 = new System.Windows.Forms.PictureBox();
			this.m_tab_5 = new System.Windows.Forms.TabPage();
			this.m_desc_2 = new System.Windows.Forms.Label();
			this.m_adr_resolve_strip = new System.Windows.Forms.ToolStrip();
			this.m_resolution_up = new System.Windows.Forms.ToolStripButton();
			this.m_resolution_dn = new System.Windows.Forms.ToolStripButton();
			this.m_usd_list = new System.Windows.Forms.ListView();
			this.m_dom = new System.Windows.Forms.ColumnHeader();
			this.m_dom_type = new System.Windows.Forms.ColumnHeader();
			this.m_line5 = new System.Windows.Forms.PictureBox();
			this.m_headline_5 = new System.Windows.Forms.Label();
			this.m_pic_5 = new System.Windows.Forms.PictureBox();
			this.m_tab_6 = new System.Windows.Forms.TabPage();
			this.m_desc_3 = new System.Windows.Forms.Label();
			this.m_mts_in_strip = new System.Windows.Forms.ToolStrip();
			this.m_edit_1 = new System.Windows.Forms.ToolStripButton();
			this.m_delete1 = new System.Windows.Forms.ToolStripButton();
			this.m_mst_in_list = new System.Windows.Forms.ListView();
			this.m_from = new System.Windows.Forms.ColumnHeader();
			this.m_subject = new System.Windows.Forms.ColumnHeader();
			this.m_sent = new System.Windows.Forms.ColumnHeader();
			this.m_line6 = new System.Windows.Forms.PictureBox();
			this.m_headline_6 = new System.Windows.Forms.Label();
			this.m_pic_6 = new System.Windows.Forms.PictureBox();
			this.m_tab_7 = new System.Windows.Forms.TabPage();
			this.m_desc_4 = new System.Windows.Forms.Label();
			this.m_mts_out_strip = new System.Windows.Forms.ToolStrip();
			this.m_edit2 = new System.Windows.Forms.ToolStripButton();
			this.m_delete2 = new System.Windows.Forms.ToolStripButton();
			this.m_mts_out_list = new System.Windows.Forms.ListView();
			this.m_from2 = new System.Windows.Forms.ColumnHeader();
			this.m_subject2 = new System.Windows.Forms.ColumnHeader();
			this.m_sent2 = new System.Windows.Forms.ColumnHeader();
			this.m_line7 = new System.Windows.Forms.PictureBox();
			this.m_headline_7 = new System.Windows.Forms.Label();
			this.m_pic_7 = new System.Windows.Forms.PictureBox();
			this.m_ok = new System.Windows.Forms.Button();
			this.m_cancel = new System.Windows.Forms.Button();
			this.m_apply = new System.Windows.Forms.Button();
			this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
			this.m_help = new System.Windows.Forms.Button();
			this.iList = new System.Windows.Forms.ImageList(this.components);
			this.m_tab.SuspendLayout();
			this.m_tab_1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_line1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_1)).BeginInit();
			this.m_tab_4.SuspendLayout();
			this.m_addresses.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_line4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_4)).BeginInit();
			this.m_tab_5.SuspendLayout();
			this.m_adr_resolve_strip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_line5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_5)).BeginInit();
			this.m_tab_6.SuspendLayout();
			this.m_mts_in_strip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_line6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_6)).BeginInit();
			this.m_tab_7.SuspendLayout();
			this.m_mts_out_strip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_line7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_7)).BeginInit();
			this.SuspendLayout();
			// 
			// m_tab
			// 
			this.m_tab.AccessibleDescription = null;
			this.m_tab.AccessibleName = null;
			resources.ApplyResources(this.m_tab, "m_tab");
			this.m_tab.BackgroundImage = null;
			this.m_tab.Controls.Add(this.m_tab_1);
			this.m_tab.Controls.Add(this.m_tab_4);
			this.m_tab.Controls.Add(this.m_tab_5);
			this.m_tab.Controls.Add(this.m_tab_6);
			this.m_tab.Controls.Add(this.m_tab_7);
			this.m_tab.Font = null;
			this.m_tab.Multiline = true;
			this.m_tab.Name = "m_tab";
			this.m_tab.SelectedIndex = 0;
			this.m_tab.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
			// 
			// m_tab_1
			// 
			this.m_tab_1.AccessibleDescription = null;
			this.m_tab_1.AccessibleName = null;
			resources.ApplyResources(this.m_tab_1, "m_tab_1");
			this.m_tab_1.BackgroundImage = null;
			this.m_tab_1.Controls.Add(this.m_bag);
			this.m_tab_1.Controls.Add(this.m_coc);
			this.m_tab_1.Controls.Add(this.m_pom);
			this.m_tab_1.Controls.Add(this.m_brs_pom);
			this.m_tab_1.Controls.Add(this.m_label_bag);
			this.m_tab_1.Controls.Add(this.m_label_coc);
			this.m_tab_1.Controls.Add(this.m_label_pom);
			this.m_tab_1.Controls.Add(this.m_line1);
			this.m_tab_1.Controls.Add(this.m_headline_1);
			this.m_tab_1.Controls.Add(this.m_pic_1);
			this.m_tab_1.Font = null;
			this.m_tab_1.Name = "m_tab_1";
			this.m_tab_1.UseVisualStyleBackColor = true;
			// 
			// m_bag
			// 
			this.m_bag.AccessibleDescription = null;
			this.m_bag.AccessibleName = null;
			resources.ApplyResources(this.m_bag, "m_bag");
			this.m_bag.BackgroundImage = null;
			this.m_bag.DefaultIndex = 0;
			this.m_bag.EmptyIndex = 0;
			this.m_bag.Font = null;
			this.m_bag.MaximumSize = new System.Drawing.Size(500, 22);
			this.m_bag.MaxEntries = 0;
			this.m_bag.MinimumSize = new System.Drawing.Size(40, 23);
			this.m_bag.Name = "m_bag";
			this.m_bag.ReadOnly = false;
			this.m_bag.Short = false;
			this.m_bag.OnModified += new System.EventHandler(this.OnSelChange);
			// 
			// m_coc
			// 
			this.m_coc.AccessibleDescription = null;
			this.m_coc.AccessibleName = null;
			resources.ApplyResources(this.m_coc, "m_coc");
			this.m_coc.BackgroundImage = null;
			this.m_coc.DefaultIndex = 0;
			this.m_coc.EmptyIndex = 0;
			this.m_coc.Font = null;
			this.m_coc.MaximumSize = new System.Drawing.Size(500, 22);
			this.m_coc.MaxEntries = 0;
			this.m_coc.MinimumSize = new System.Drawing.Size(40, 23);
			this.m_coc.Name = "m_coc";
			this.m_coc.ReadOnly = false;
			this.m_coc.Short = false;
			this.m_coc.OnModified += new System.EventHandler(this.OnSelChange);
			// 
			// m_pom
			// 
			this.m_pom.AccessibleDescription = null;
			this.m_pom.AccessibleName = null;
			resources.ApplyResources(this.m_pom, "m_pom");
			this.m_pom.BackgroundImage = null;
			this.m_pom.DefaultIndex = 0;
			this.m_pom.EmptyIndex = 0;
			this.m_pom.Font = null;
			this.m_pom.MaximumSize = new System.Drawing.Size(500, 22);
			this.m_pom.MaxEntries = 0;
			this.m_pom.MinimumSize = new System.Drawing.Size(40, 23);
			this.m_pom.Name = "m_pom";
			this.m_pom.ReadOnly = false;
			this.m_pom.Short = false;
			this.m_pom.OnModified += new System.EventHandler(this.OnSelChange);
			// 
			// m_brs_pom
			// 
			this.m_brs_pom.AccessibleDescription = null;
			this.m_brs_pom.AccessibleName = null;
			resources.ApplyResources(this.m_brs_pom, "m_brs_pom");
			this.m_brs_pom.BackgroundImage = null;
			this.m_brs_pom.Font = null;
			this.m_brs_pom.Name = "m_brs_pom";
			this.m_brs_pom.UseVisualStyleBackColor = true;
			this.m_brs_pom.Click += new System.EventHandler(this.OnBrsPOM);
			// 
			// m_label_bag
			// 
			this.m_label_bag.AccessibleDescription = null;
			this.m_label_bag.AccessibleName = null;
			resources.ApplyResources(this.m_label_bag, "m_label_bag");
			this.m_label_bag.Font = null;
			this.m_label_bag.Name = "m_label_bag";
			// 
			// m_label_coc
			// 
			this.m_label_coc.AccessibleDescription = null;
			this.m_label_coc.AccessibleName = null;
			resources.ApplyResources(this.m_label_coc, "m_label_coc");
			this.m_label_coc.Font = null;
			this.m_label_coc.Name = "m_label_coc";
			// 
			// m_label_pom
			// 
			this.m_label_pom.AccessibleDescription = null;
			this.m_label_pom.AccessibleName = null;
			resources.ApplyResources(this.m_label_pom, "m_label_pom");
			this.m_label_pom.Font = null;
			this.m_label_pom.Name = "m_label_pom";
			// 
			// m_line1
			// 
			this.m_line1.AccessibleDescription = null;
			this.m_line1.AccessibleName = null;
			resources.ApplyResources(this.m_line1, "m_line1");
			this.m_line1.BackgroundImage = null;
			this.m_line1.Font = null;
			this.m_line1.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
			this.m_line1.ImageLocation = null;
			this.m_line1.Name = "m_line1";
			this.m_line1.TabStop = false;
			// 
			// m_headline_1
			// 
			this.m_headline_1.AccessibleDescription = null;
			this.m_headline_1.AccessibleName = null;
			resources.ApplyResources(this.m_headline_1, "m_headline_1");
			this.m_headline_1.Font = null;
			this.m_headline_1.Name = "m_headline_1";
			// 
			// m_pic_1
			// 
			this.m_pic_1.AccessibleDescription = null;
			this.m_pic_1.AccessibleName = null;
			resources.ApplyResources(this.m_pic_1, "m_pic_1");
			this.m_pic_1.BackgroundImage = null;
			this.m_pic_1.Font = null;
			this.m_pic_1.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_FAX;
			this.m_pic_1.ImageLocation = null;
			this.m_pic_1.Name = "m_pic_1";
			this.m_pic_1.TabStop = false;
			// 
			// m_tab_4
			// 
			this.m_tab_4.AccessibleDescription = null;
			this.m_tab_4.AccessibleName = null;
			resources.ApplyResources(this.m_tab_4, "m_tab_4");
			this.m_tab_4.BackgroundImage = null;
			this.m_tab_4.Controls.Add(this.m_addresses);
			this.m_tab_4.Controls.Add(this.m_space_list);
			this.m_tab_4.Controls.Add(this.m_desc_1);
			this.m_tab_4.Controls.Add(this.m_line4);
			this.m_tab_4.Controls.Add(this.m_headline_4);
			this.m_tab_4.Controls.Add(this.m_pic_4);
			this.m_tab_4.Font = null;
			this.m_tab_4.Name = "m_tab_4";
			this.m_tab_4.UseVisualStyleBackColor = true;
			// 
			// m_addresses
			// 
			this.m_addresses.AccessibleDescription = null;
			this.m_addresses.AccessibleName = null;
			resources.ApplyResources(this.m_addresses, "m_addresses");
			this.m_addresses.BackColor = System.Drawing.Color.Transparent;
			this.m_addresses.BackgroundImage = null;
			this.m_addresses.CanOverflow = false;
			this.m_addresses.Font = null;
			this.m_addresses.GripMargin = new System.Windows.Forms.Padding(0);
			this.m_addresses.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.m_addresses.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_space_add,
            this.m_space_mod,
            this.m_space_remove});
			this.m_addresses.Name = "m_addresses";
			this.m_addresses.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			// 
			// m_space_add
			// 
			this.m_space_add.AccessibleDescription = null;
			this.m_space_add.AccessibleName = null;
			resources.ApplyResources(this.m_space_add, "m_space_add");
			this.m_space_add.BackgroundImage = null;
			this.m_space_add.Name = "m_space_add";
			this.m_space_add.Click += new System.EventHandler(this.OnAddAddress);
			// 
			// m_space_mod
			// 
			this.m_space_mod.AccessibleDescription = null;
			this.m_space_mod.AccessibleName = null;
			resources.ApplyResources(this.m_space_mod, "m_space_mod");
			this.m_space_mod.BackgroundImage = null;
			this.m_space_mod.Name = "m_space_mod";
			this.m_space_mod.Click += new System.EventHandler(this.OnEditAddress);
			// 
			// m_space_remove
			// 
			this.m_space_remove.AccessibleDescription = null;
			this.m_space_remove.AccessibleName = null;
			resources.ApplyResources(this.m_space_remove, "m_space_remove");
			this.m_space_remove.BackgroundImage = null;
			this.m_space_remove.Name = "m_space_remove";
			this.m_space_remove.Click += new System.EventHandler(this.OnRemoveAddress);
			// 
			// m_space_list
			// 
			this.m_space_list.AccessibleDescription = null;
			this.m_space_list.AccessibleName = null;
			resources.ApplyResources(this.m_space_list, "m_space_list");
			this.m_space_list.BackgroundImage = null;
			this.m_space_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_addr_type,
            this.m_addr_addr,
            this.m_addr_cost});
			this.m_space_list.Font = null;
			this.m_space_list.FullRowSelect = true;
			this.m_space_list.HideSelection = false;
			this.m_space_list.Name = "m_space_list";
			this.m_space_list.UseCompatibleStateImageBehavior = false;
			this.m_space_list.View = System.Windows.Forms.View.Details;
			this.m_space_list.DoubleClick += new System.EventHandler(this.OnDoubleClick);
			// 
			// m_addr_type
			// 
			resources.ApplyResources(this.m_addr_type, "m_addr_type");
			// 
			// m_addr_addr
			// 
			resources.ApplyResources(this.m_addr_addr, "m_addr_addr");
			// 
			// m_addr_cost
			// 
			resources.ApplyResources(this.m_addr_cost, "m_addr_cost");
			// 
			// m_desc_1
			// 
			this.m_desc_1.AccessibleDescription = null;
			this.m_desc_1.AccessibleName = null;
			resources.ApplyResources(this.m_desc_1, "m_desc_1");
			this.m_desc_1.Font = null;
			this.m_desc_1.Name = "m_desc_1";
			// 
			// m_line4
			// 
			this.m_line4.AccessibleDescription = null;
			this.m_line4.AccessibleName = null;
			resources.ApplyResources(this.m_line4, "m_line4");
			this.m_line4.BackgroundImage = null;
			this.m_line4.Font = null;
			this.m_line4.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
			this.m_line4.ImageLocation = null;
			this.m_line4.Name = "m_line4";
			this.m_line4.TabStop = false;
			// 
			// m_headline_4
			// 
			this.m_headline_4.AccessibleDescription = null;
			this.m_headline_4.AccessibleName = null;
			resources.ApplyResources(this.m_headline_4, "m_headline_4");
			this.m_headline_4.Font = null;
			this.m_headline_4.Name = "m_headline_4";
			// 
			// m_pic_4
			// 
			this.m_pic_4.AccessibleDescription = null;
			this.m_pic_4.AccessibleName = null;
			resources.ApplyResources(this.m_pic_4, "m_pic_4");
			this.m_pic_4.BackgroundImage = null;
			this.m_pic_4.Font = null;
			this.m_pic_4.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_FAX;
			this.m_pic_4.ImageLocation = null;
			this.m_pic_4.Name = "m_pic_4";
			this.m_pic_4.TabStop = false;
			// 
			// m_tab_5
			// 
			this.m_tab_5.AccessibleDescription = null;
			this.m_tab_5.AccessibleName = null;
			resources.ApplyResources(this.m_tab_5, "m_tab_5");
			this.m_tab_5.BackgroundImage = null;
			this.m_tab_5.Controls.Add(this.m_desc_2);
			this.m_tab_5.Controls.Add(this.m_adr_resolve_strip);
			this.m_tab_5.Controls.Add(this.m_usd_list);
			this.m_tab_5.Controls.Add(this.m_line5);
			this.m_tab_5.Controls.Add(this.m_headline_5);
			this.m_tab_5.Controls.Add(this.m_pic_5);
			this.m_tab_5.Font = null;
			this.m_tab_5.Name = "m_tab_5";
			this.m_tab_5.UseVisualStyleBackColor = true;
			// 
			// m_desc_2
			// 
			this.m_desc_2.AccessibleDescription = null;
			this.m_desc_2.AccessibleName = null;
			resources.ApplyResources(this.m_desc_2, "m_desc_2");
			this.m_desc_2.Font = null;
			this.m_desc_2.Name = "m_desc_2";
			// 
			// m_adr_resolve_strip
			// 
			this.m_adr_resolve_strip.AccessibleDescription = null;
			this.m_adr_resolve_strip.AccessibleName = null;
			resources.ApplyResources(this.m_adr_resolve_strip, "m_adr_resolve_strip");
			this.m_adr_resolve_strip.BackColor = System.Drawing.Color.Transparent;
			this.m_adr_resolve_strip.BackgroundImage = null;
			this.m_adr_resolve_strip.Font = null;
			this.m_adr_resolve_strip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.m_adr_resolve_strip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_resolution_up,
            this.m_resolution_dn});
			this.m_adr_resolve_strip.Name = "m_adr_resolve_strip";
			this.m_adr_resolve_strip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			// 
			// m_resolution_up
			// 
			this.m_resolution_up.AccessibleDescription = null;
			this.m_resolution_up.AccessibleName = null;
			resources.ApplyResources(this.m_resolution_up, "m_resolution_up");
			this.m_resolution_up.BackgroundImage = null;
			this.m_resolution_up.Name = "m_resolution_up";
			this.m_resolution_up.Click += new System.EventHandler(this.OnDomainUp);
			// 
			// m_resolution_dn
			// 
			this.m_resolution_dn.AccessibleDescription = null;
			this.m_resolution_dn.AccessibleName = null;
			resources.ApplyResources(this.m_resolution_dn, "m_resolution_dn");
			this.m_resolution_dn.BackgroundImage = null;
			this.m_resolution_dn.Name = "m_resolution_dn";
			this.m_resolution_dn.Click += new System.EventHandler(this.OnDomainDown);
			// 
			// m_usd_list
			// 
			this.m_usd_list.AccessibleDescription = null;
			this.m_usd_list.AccessibleName = null;
			resources.ApplyResources(this.m_usd_list, "m_usd_list");
			this.m_usd_list.BackgroundImage = null;
			this.m_usd_list.CheckBoxes = true;
			this.m_usd_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_dom,
            this.m_dom_type});
			this.m_usd_list.Font = null;
			this.m_usd_list.FullRowSelect = true;
			this.m_usd_list.HideSelection = false;
			this.m_usd_list.MultiSelect = false;
			this.m_usd_list.Name = "m_usd_list";
			this.m_usd_list.UseCompatibleStateImageBehavior = false;
			this.m_usd_list.View = System.Windows.Forms.View.Details;
			// 
			// m_dom
			// 
			resources.ApplyResources(this.m_dom, "m_dom");
			// 
			// m_dom_type
			// 
			resources.ApplyResources(this.m_dom_type, "m_dom_type");
			// 
			// m_line5
			// 
			this.m_line5.AccessibleDescription = null;
			this.m_line5.AccessibleName = null;
			resources.ApplyResources(this.m_line5, "m_line5");
			this.m_line5.BackgroundImage = null;
			this.m_line5.Font = null;
			this.m_line5.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
			this.m_line5.ImageLocation = null;
			this.m_line5.Name = "m_line5";
			this.m_line5.TabStop = false;
			// 
			// m_headline_5
			// 
			this.m_headline_5.AccessibleDescription = null;
			this.m_headline_5.AccessibleName = null;
			resources.ApplyResources(this.m_headline_5, "m_headline_5");
			this.m_headline_5.Font = null;
			this.m_headline_5.Name = "m_headline_5";
			// 
			// m_pic_5
			// 
			this.m_pic_5.AccessibleDescription = null;
			this.m_pic_5.AccessibleName = null;
			resources.ApplyResources(this.m_pic_5, "m_pic_5");
			this.m_pic_5.BackgroundImage = null;
			this.m_pic_5.Font = null;
			this.m_pic_5.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_FAX;
			this.m_pic_5.ImageLocation = null;
			this.m_pic_5.Name = "m_pic_5";
			this.m_pic_5.TabStop = false;
			// 
			// m_tab_6
			// 
			this.m_tab_6.AccessibleDescription = null;
			this.m_tab_6.AccessibleName = null;
			resources.ApplyResources(this.m_tab_6, "m_tab_6");
			this.m_tab_6.BackgroundImage = null;
			this.m_tab_6.Controls.Add(this.m_desc_3);
			this.m_tab_6.Controls.Add(this.m_mts_in_strip);
			this.m_tab_6.Controls.Add(this.m_mst_in_list);
			this.m_tab_6.Controls.Add(this.m_line6);
			this.m_tab_6.Controls.Add(this.m_headline_6);
			this.m_tab_6.Controls.Add(this.m_pic_6);
			this.m_tab_6.Font = null;
			this.m_tab_6.Name = "m_tab_6";
			this.m_tab_6.UseVisualStyleBackColor = true;
			// 
			// m_desc_3
			// 
			this.m_desc_3.AccessibleDescription = null;
			this.m_desc_3.AccessibleName = null;
			resources.ApplyResources(this.m_desc_3, "m_desc_3");
			this.m_desc_3.Font = null;
			this.m_desc_3.Name = "m_desc_3";
			// 
			// m_mts_in_strip
			// 
			this.m_mts_in_strip.AccessibleDescription = null;
			this.m_mts_in_strip.AccessibleName = null;
			resources.ApplyResources(this.m_mts_in_strip, "m_mts_in_strip");
			this.m_mts_in_strip.BackColor = System.Drawing.Color.Transparent;
			this.m_mts_in_strip.BackgroundImage = null;
			this.m_mts_in_strip.Font = null;
			this.m_mts_in_strip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.m_mts_in_strip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_edit_1,
            this.m_delete1});
			this.m_mts_in_strip.Name = "m_mts_in_strip";
			this.m_mts_in_strip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			// 
			// m_edit_1
			// 
			this.m_edit_1.AccessibleDescription = null;
			this.m_edit_1.AccessibleName = null;
			resources.ApplyResources(this.m_edit_1, "m_edit_1");
			this.m_edit_1.BackgroundImage = null;
			this.m_edit_1.Name = "m_edit_1";
			// 
			// m_delete1
			// 
			this.m_delete1.AccessibleDescription = null;
			this.m_delete1.AccessibleName = null;
			resources.ApplyResources(this.m_delete1, "m_delete1");
			this.m_delete1.BackgroundImage = null;
			this.m_delete1.Name = "m_delete1";
			// 
			// m_mst_in_list
			// 
			this.m_mst_in_list.AccessibleDescription = null;
			this.m_mst_in_list.AccessibleName = null;
			resources.ApplyResources(this.m_mst_in_list, "m_mst_in_list");
			this.m_mst_in_list.BackgroundImage = null;
			this.m_mst_in_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_from,
            this.m_subject,
            this.m_sent});
			this.m_mst_in_list.Font = null;
			this.m_mst_in_list.Name = "m_mst_in_list";
			this.m_mst_in_list.UseCompatibleStateImageBehavior = false;
			this.m_mst_in_list.View = System.Windows.Forms.View.Details;
			// 
			// m_from
			// 
			resources.ApplyResources(this.m_from, "m_from");
			// 
			// m_subject
			// 
			resources.ApplyResources(this.m_subject, "m_subject");
			// 
			// m_sent
			// 
			resources.ApplyResources(this.m_sent, "m_sent");
			// 
			// m_line6
			// 
			this.m_line6.AccessibleDescription = null;
			this.m_line6.AccessibleName = null;
			resources.ApplyResources(this.m_line6, "m_line6");
			this.m_line6.BackgroundImage = null;
			this.m_line6.Font = null;
			this.m_line6.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
			this.m_line6.ImageLocation = null;
			this.m_line6.Name = "m_line6";
			this.m_line6.TabStop = false;
			// 
			// m_headline_6
			// 
			this.m_headline_6.AccessibleDescription = null;
			this.m_headline_6.AccessibleName = null;
			resources.ApplyResources(this.m_headline_6, "m_headline_6");
			this.m_headline_6.Font = null;
			this.m_headline_6.Name = "m_headline_6";
			// 
			// m_pic_6
			// 
			this.m_pic_6.AccessibleDescription = null;
			this.m_pic_6.AccessibleName = null;
			resources.ApplyResources(this.m_pic_6, "m_pic_6");
			this.m_pic_6.BackgroundImage = null;
			this.m_pic_6.Font = null;
			this.m_pic_6.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_FAX;
			this.m_pic_6.ImageLocation = null;
			this.m_pic_6.Name = "m_pic_6";
			this.m_pic_6.TabStop = false;
			// 
			// m_tab_7
			// 
			this.m_tab_7.AccessibleDescription = null;
			this.m_tab_7.AccessibleName = null;
			resources.ApplyResources(this.m_tab_7, "m_tab_7");
			this.m_tab_7.BackgroundImage = null;
			this.m_tab_7.Controls.Add(this.m_desc_4);
			this.m_tab_7.Controls.Add(this.m_mts_out_strip);
			this.m_tab_7.Controls.Add(this.m_mts_out_list);
			this.m_tab_7.Controls.Add(this.m_line7);
			this.m_tab_7.Controls.Add(this.m_headline_7);
			this.m_tab_7.Controls.Add(this.m_pic_7);
			this.m_tab_7.Font = null;
			this.m_tab_7.Name = "m_tab_7";
			this.m_tab_7.UseVisualStyleBackColor = true;
			// 
			// m_desc_4
			// 
			this.m_desc_4.AccessibleDescription = null;
			this.m_desc_4.AccessibleName = null;
			resources.ApplyResources(this.m_desc_4, "m_desc_4");
			this.m_desc_4.Font = null;
			this.m_desc_4.Name = "m_desc_4";
			// 
			// m_mts_out_strip
			// 
			this.m_mts_out_strip.AccessibleDescription = null;
			this.m_mts_out_strip.AccessibleName = null;
			resources.ApplyResources(this.m_mts_out_strip, "m_mts_out_strip");
			this.m_mts_out_strip.BackColor = System.Drawing.Color.Transparent;
			this.m_mts_out_strip.BackgroundImage = null;
			this.m_mts_out_strip.CanOverflow = false;
			this.m_mts_out_strip.Font = null;
			this.m_mts_out_strip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.m_mts_out_strip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_edit2,
            this.m_delete2});
			this.m_mts_out_strip.Name = "m_mts_out_strip";
			this.m_mts_out_strip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			// 
			// m_edit2
			// 
			this.m_edit2.AccessibleDescription = null;
			this.m_edit2.AccessibleName = null;
			resources.ApplyResources(this.m_edit2, "m_edit2");
			this.m_edit2.BackgroundImage = null;
			this.m_edit2.Name = "m_edit2";
			// 
			// m_delete2
			// 
			this.m_delete2.AccessibleDescription = null;
			this.m_delete2.AccessibleName = null;
			resources.ApplyResources(this.m_delete2, "m_delete2");
			this.m_delete2.BackgroundImage = null;
			this.m_delete2.Name = "m_delete2";
			// 
			// m_mts_out_list
			// 
			this.m_mts_out_list.AccessibleDescription = null;
			this.m_mts_out_list.AccessibleName = null;
			resources.ApplyResources(this.m_mts_out_list, "m_mts_out_list");
			this.m_mts_out_list.BackgroundImage = null;
			this.m_mts_out_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_from2,
            this.m_subject2,
            this.m_sent2});
			this.m_mts_out_list.Font = null;
			this.m_mts_out_list.Name = "m_mts_out_list";
			this.m_mts_out_list.UseCompatibleStateImageBehavior = false;
			this.m_mts_out_list.View = System.Windows.Forms.View.Details;
			// 
			// m_from2
			// 
			resources.ApplyResources(this.m_from2, "m_from2");
			// 
			// m_subject2
			// 
			resources.ApplyResources(this.m_subject2, "m_subject2");
			// 
			// m_sent2
			// 
			resources.ApplyResources(this.m_sent2, "m_sent2");
			// 
			// m_line7
			// 
			this.m_line7.AccessibleDescription = null;
			this.m_line7.AccessibleName = null;
			resources.ApplyResources(this.m_line7, "m_line7");
			this.m_line7.BackgroundImage = null;
			this.m_line7.Font = null;
			this.m_line7.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
			this.m_line7.ImageLocation = null;
			this.m_line7.Name = "m_line7";
			this.m_line7.TabStop = false;
			// 
			// m_headline_7
			// 
			this.m_headline_7.AccessibleDescription = null;
			this.m_headline_7.AccessibleName = null;
			resources.ApplyResources(this.m_headline_7, "m_headline_7");
			this.m_headline_7.Font = null;
			this.m_headline_7.Name = "m_headline_7";
			// 
			// m_pic_7
			// 
			this.m_pic_7.AccessibleDescription = null;
			this.m_pic_7.AccessibleName = null;
			resources.ApplyResources(this.m_pic_7, "m_pic_7");
			this.m_pic_7.BackgroundImage = null;
			this.m_pic_7.Font = null;
			this.m_pic_7.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_FAX;
			this.m_pic_7.ImageLocation = null;
			this.m_pic_7.Name = "m_pic_7";
			this.m_pic_7.TabStop = false;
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
			// toolStripButton4
			// 
			this.toolStripButton4.AccessibleDescription = null;
			this.toolStripButton4.AccessibleName = null;
			resources.ApplyResources(this.toolStripButton4, "toolStripButton4");
			this.toolStripButton4.BackgroundImage = null;
			this.toolStripButton4.Name = "toolStripButton4";
			// 
			// toolStripButton5
			// 
			this.toolStripButton5.AccessibleDescription = null;
			this.toolStripButton5.AccessibleName = null;
			resources.ApplyResources(this.toolStripButton5, "toolStripButton5");
			this.toolStripButton5.BackgroundImage = null;
			this.toolStripButton5.Name = "toolStripButton5";
			// 
			// toolStripButton6
			// 
			this.toolStripButton6.AccessibleDescription = null;
			this.toolStripButton6.AccessibleName = null;
			resources.ApplyResources(this.toolStripButton6, "toolStripButton6");
			this.toolStripButton6.BackgroundImage = null;
			this.toolStripButton6.Name = "toolStripButton6";
			// 
			// m_help
			// 
			this.m_help.AccessibleDescription = null;
			this.m_help.AccessibleName = null;
			resources.ApplyResources(this.m_help, "m_help");
			this.m_help.BackgroundImage = null;
			this.m_help.Font = null;
			this.m_help.Name = "m_help";
			this.m_help.UseVisualStyleBackColor = true;
			this.m_help.Click += new System.EventHandler(this.OnHelp);
			// 
			// iList
			// 
			this.iList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iList.ImageStream")));
			this.iList.TransparentColor = System.Drawing.Color.Fuchsia;
			this.iList.Images.SetKeyName(0, "Add.PNG");
			this.iList.Images.SetKeyName(1, "Edit.PNG");
			this.iList.Images.SetKeyName(2, "remove.png");
			this.iList.Images.SetKeyName(3, "ArrowUpSmall.PNG");
			this.iList.Images.SetKeyName(4, "ArrowDnSmall.PNG");
			this.iList.Images.SetKeyName(5, "DomainSmall.PNG");
			this.iList.Images.SetKeyName(6, "quest.png");
			// 
			// VoiceConnector
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.m_help);
			this.Controls.Add(this.m_apply);
			this.Controls.Add(this.m_cancel);
			this.Controls.Add(this.m_ok);
			this.Controls.Add(this.m_tab);
			this.Font = null;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "VoiceConnector";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.m_tab.ResumeLayout(false);
			this.m_tab_1.ResumeLayout(false);
			this.m_tab_1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_line1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_1)).EndInit();
			this.m_tab_4.ResumeLayout(false);
			this.m_tab_4.PerformLayout();
			this.m_addresses.ResumeLayout(false);
			this.m_addresses.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_line4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_4)).EndInit();
			this.m_tab_5.ResumeLayout(false);
			this.m_tab_5.PerformLayout();
			this.m_adr_resolve_strip.ResumeLayout(false);
			this.m_adr_resolve_strip.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_line5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_5)).EndInit();
			this.m_tab_6.ResumeLayout(false);
			this.m_tab_6.PerformLayout();
			this.m_mts_in_strip.ResumeLayout(false);
			this.m_mts_in_strip.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_line6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_6)).EndInit();
			this.m_tab_7.ResumeLayout(false);
			this.m_tab_7.PerformLayout();
			this.m_mts_out_strip.ResumeLayout(false);
			this.m_mts_out_strip.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_line7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_7)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
