namespace Microsoft.ManagementConsole.OfficeMaster
{
    partial class ServerDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerDialog));
            this.m_splitContainer_1 = new System.Windows.Forms.SplitContainer();
            this.m_server_tablepanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_headline_panel = new System.Windows.Forms.TableLayoutPanel();
            this.m_headline_pic = new System.Windows.Forms.PictureBox();
            this.m_HeadlineLabel = new System.Windows.Forms.Label();
            this.m_object_count = new System.Windows.Forms.Label();
            this.m_server_list = new System.Windows.Forms.ListView();
            this.m_name = new System.Windows.Forms.ColumnHeader();
            this.m_function = new System.Windows.Forms.ColumnHeader();
            this.m_version = new System.Windows.Forms.ColumnHeader();
            this.m_toolstrip = new System.Windows.Forms.ToolStrip();
            this.m_filterbutton = new System.Windows.Forms.ToolStripButton();
            this.m_server_tablepanel_1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_connector_tab = new System.Windows.Forms.TabControl();
            this.m_tab_page = new System.Windows.Forms.TabPage();
            this.m_connector_list = new System.Windows.Forms.ListView();
            this.m_conn_name = new System.Windows.Forms.ColumnHeader();
            this.m_conn_msx = new System.Windows.Forms.ColumnHeader();
            this.m_conn_srv = new System.Windows.Forms.ColumnHeader();
            this.connectorPropMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.idm_connector_remove = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.idm_connector_saveas = new System.Windows.Forms.ToolStripMenuItem();
            this.idm_connector_recover = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.m_idm_menu_addsec = new System.Windows.Forms.ToolStripMenuItem();
            this.m_idm_menu_addsec_node = new System.Windows.Forms.ToolStripMenuItem();
            this.m_idm_menu_addsec_conn = new System.Windows.Forms.ToolStripMenuItem();
            this.m_idm_menu_addbcs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.idm_connector_properties = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.idm_connector_help = new System.Windows.Forms.ToolStripMenuItem();
            this.m_server_picture_panel = new System.Windows.Forms.Panel();
            this.m_line = new System.Windows.Forms.PictureBox();
            this.m_server_picture = new System.Windows.Forms.PictureBox();
            this.m_server_label = new System.Windows.Forms.Label();
            this.serverIList = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer_1)).BeginInit();
            this.m_splitContainer_1.Panel1.SuspendLayout();
            this.m_splitContainer_1.Panel2.SuspendLayout();
            this.m_splitContainer_1.SuspendLayout();
            this.m_server_tablepanel.SuspendLayout();
            this.m_headline_panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_headline_pic)).BeginInit();
            this.m_toolstrip.SuspendLayout();
            this.m_server_tablepanel_1.SuspendLayout();
            this.m_connector_tab.SuspendLayout();
            this.m_tab_page.SuspendLayout();
            this.connectorPropMenu.SuspendLayout();
            this.m_server_picture_panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_line)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_server_picture)).BeginInit();
            this.SuspendLayout();
            // 
            // m_splitContainer_1
            // 
            resources.ApplyResources(this.m_splitContainer_1, "m_splitContainer_1");
            this.m_splitContainer_1.Name = "m_splitContainer_1";
            this.m_splitContainer_1.Panel1.Controls.Add(this.m_server_tablepanel);
            this.m_splitContainer_1.Panel2.Controls.Add(this.m_server_tablepanel_1);
            // 
            // m_server_tablepanel
            // 
            resources.ApplyResources(this.m_server_tablepanel, "m_server_tablepanel");
            this.m_server_tablepanel.Controls.Add(this.m_headline_panel, 0, 0);
            this.m_server_tablepanel.Controls.Add(this.m_server_list, 0, 2);
            this.m_server_tablepanel.Controls.Add(this.m_toolstrip, 0, 1);
            this.m_server_tablepanel.Name = "m_server_tablepanel";
            // 
            // m_headline_panel
            // 
            this.m_headline_panel.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.m_headline_panel, "m_headline_panel");
            this.m_headline_panel.Controls.Add(this.m_headline_pic, 0, 0);
            this.m_headline_panel.Controls.Add(this.m_HeadlineLabel, 1, 0);
            this.m_headline_panel.Controls.Add(this.m_object_count, 2, 0);
            this.m_headline_panel.Name = "m_headline_panel";
            // 
            // m_headline_pic
            // 
            resources.ApplyResources(this.m_headline_pic, "m_headline_pic");
            this.m_headline_pic.Image = Properties.Resources.ConfigSmall1;
            this.m_headline_pic.Name = "m_headline_pic";
            this.m_headline_pic.TabStop = false;
            // 
            // m_HeadlineLabel
            // 
            resources.ApplyResources(this.m_HeadlineLabel, "m_HeadlineLabel");
            this.m_HeadlineLabel.ForeColor = System.Drawing.Color.White;
            this.m_HeadlineLabel.Name = "m_HeadlineLabel";
            // 
            // m_object_count
            // 
            resources.ApplyResources(this.m_object_count, "m_object_count");
            this.m_object_count.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.m_object_count.Name = "m_object_count";
            // 
            // m_server_list
            // 
            this.m_server_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_name,
            this.m_function,
            this.m_version});
            resources.ApplyResources(this.m_server_list, "m_server_list");
            this.m_server_list.FullRowSelect = true;
            this.m_server_list.HideSelection = false;
            this.m_server_list.MultiSelect = false;
            this.m_server_list.Name = "m_server_list";
            this.m_server_list.ShowItemToolTips = true;
            this.m_server_list.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_server_list.UseCompatibleStateImageBehavior = false;
            this.m_server_list.View = System.Windows.Forms.View.Details;
            this.m_server_list.Click += new System.EventHandler(this.OnServerClick);
            // 
            // m_name
            // 
            resources.ApplyResources(this.m_name, "m_name");
            // 
            // m_function
            // 
            resources.ApplyResources(this.m_function, "m_function");
            // 
            // m_version
            // 
            resources.ApplyResources(this.m_version, "m_version");
            // 
            // m_toolstrip
            // 
            this.m_toolstrip.AllowMerge = false;
            resources.ApplyResources(this.m_toolstrip, "m_toolstrip");
            this.m_toolstrip.CanOverflow = false;
            this.m_toolstrip.GripMargin = new System.Windows.Forms.Padding(2, 2, 2, 0);
            this.m_toolstrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_toolstrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_filterbutton});
            this.m_toolstrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.m_toolstrip.Name = "m_toolstrip";
            this.m_toolstrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // m_filterbutton
            // 
            resources.ApplyResources(this.m_filterbutton, "m_filterbutton");
            this.m_filterbutton.Name = "m_filterbutton";
            this.m_filterbutton.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.m_filterbutton.Click += new System.EventHandler(this.OnSetFilter);
            // 
            // m_server_tablepanel_1
            // 
            resources.ApplyResources(this.m_server_tablepanel_1, "m_server_tablepanel_1");
            this.m_server_tablepanel_1.Controls.Add(this.m_connector_tab, 0, 1);
            this.m_server_tablepanel_1.Controls.Add(this.m_server_picture_panel, 0, 0);
            this.m_server_tablepanel_1.Name = "m_server_tablepanel_1";
            // 
            // m_connector_tab
            // 
            this.m_connector_tab.Controls.Add(this.m_tab_page);
            resources.ApplyResources(this.m_connector_tab, "m_connector_tab");
            this.m_connector_tab.Name = "m_connector_tab";
            this.m_connector_tab.SelectedIndex = 0;
            // 
            // m_tab_page
            // 
            this.m_tab_page.Controls.Add(this.m_connector_list);
            resources.ApplyResources(this.m_tab_page, "m_tab_page");
            this.m_tab_page.Name = "m_tab_page";
            this.m_tab_page.UseVisualStyleBackColor = true;
            // 
            // m_connector_list
            // 
            this.m_connector_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_conn_name,
            this.m_conn_msx,
            this.m_conn_srv});
            this.m_connector_list.ContextMenuStrip = this.connectorPropMenu;
            resources.ApplyResources(this.m_connector_list, "m_connector_list");
            this.m_connector_list.FullRowSelect = true;
            this.m_connector_list.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("m_connector_list.Groups"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("m_connector_list.Groups1"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("m_connector_list.Groups2")))});
            this.m_connector_list.HideSelection = false;
            this.m_connector_list.MultiSelect = false;
            this.m_connector_list.Name = "m_connector_list";
            this.m_connector_list.ShowItemToolTips = true;
            this.m_connector_list.UseCompatibleStateImageBehavior = false;
            this.m_connector_list.View = System.Windows.Forms.View.Details;
            this.m_connector_list.Click += new System.EventHandler(this.OnConnectorListClick);
            this.m_connector_list.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnMouseClick);
            // 
            // m_conn_name
            // 
            resources.ApplyResources(this.m_conn_name, "m_conn_name");
            // 
            // m_conn_msx
            // 
            resources.ApplyResources(this.m_conn_msx, "m_conn_msx");
            // 
            // m_conn_srv
            // 
            resources.ApplyResources(this.m_conn_srv, "m_conn_srv");
            // 
            // connectorPropMenu
            // 
            resources.ApplyResources(this.connectorPropMenu, "connectorPropMenu");
            this.connectorPropMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.idm_connector_remove,
            this.toolStripSeparator2,
            this.idm_connector_saveas,
            this.idm_connector_recover,
            this.toolStripSeparator4,
            this.m_idm_menu_addsec,
            this.m_idm_menu_addbcs,
            this.toolStripSeparator3,
            this.idm_connector_properties,
            this.toolStripSeparator1,
            this.idm_connector_help});
            this.connectorPropMenu.Name = "connectorPropMenu";
            this.connectorPropMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.connectorPropMenu.Opening += new System.ComponentModel.CancelEventHandler(this.m_ConnectorPropMenu_Opening);
            // 
            // idm_connector_remove
            // 
            resources.ApplyResources(this.idm_connector_remove, "idm_connector_remove");
            this.idm_connector_remove.Name = "idm_connector_remove";
            this.idm_connector_remove.Click += new System.EventHandler(this.OnConnectorRemove);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // idm_connector_saveas
            // 
            this.idm_connector_saveas.Name = "idm_connector_saveas";
            resources.ApplyResources(this.idm_connector_saveas, "idm_connector_saveas");
            this.idm_connector_saveas.Click += new System.EventHandler(this.OnConnectorSaveas);
            // 
            // idm_connector_recover
            // 
            this.idm_connector_recover.Name = "idm_connector_recover";
            resources.ApplyResources(this.idm_connector_recover, "idm_connector_recover");
            this.idm_connector_recover.Click += new System.EventHandler(this.OnConnectorRecover);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // m_idm_menu_addsec
            // 
            this.m_idm_menu_addsec.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_idm_menu_addsec_node,
            this.m_idm_menu_addsec_conn});
            this.m_idm_menu_addsec.Image = Properties.Resources.orgdelegate;
            resources.ApplyResources(this.m_idm_menu_addsec, "m_idm_menu_addsec");
            this.m_idm_menu_addsec.Name = "m_idm_menu_addsec";
            // 
            // m_idm_menu_addsec_node
            // 
            this.m_idm_menu_addsec_node.Image = Properties.Resources.gatewaynodedel;
            resources.ApplyResources(this.m_idm_menu_addsec_node, "m_idm_menu_addsec_node");
            this.m_idm_menu_addsec_node.Name = "m_idm_menu_addsec_node";
            this.m_idm_menu_addsec_node.Click += new System.EventHandler(this.OnMenuDelegateConfiguration);
            // 
            // m_idm_menu_addsec_conn
            // 
            this.m_idm_menu_addsec_conn.Image = Properties.Resources.sendconndel;
            resources.ApplyResources(this.m_idm_menu_addsec_conn, "m_idm_menu_addsec_conn");
            this.m_idm_menu_addsec_conn.Name = "m_idm_menu_addsec_conn";
            this.m_idm_menu_addsec_conn.Click += new System.EventHandler(this.OnMenuDelegateSendConnector);
            // 
            // m_idm_menu_addbcs
            // 
            this.m_idm_menu_addbcs.Image = Properties.Resources.ConnBCS;
            this.m_idm_menu_addbcs.Name = "m_idm_menu_addbcs";
            resources.ApplyResources(this.m_idm_menu_addbcs, "m_idm_menu_addbcs");
            this.m_idm_menu_addbcs.Click += new System.EventHandler(this.OnAddBCS);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // idm_connector_properties
            // 
            resources.ApplyResources(this.idm_connector_properties, "idm_connector_properties");
            this.idm_connector_properties.Name = "idm_connector_properties";
            this.idm_connector_properties.Click += new System.EventHandler(this.OnConnectorProperties);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // idm_connector_help
            // 
            this.idm_connector_help.Name = "idm_connector_help";
            resources.ApplyResources(this.idm_connector_help, "idm_connector_help");
            this.idm_connector_help.Click += new System.EventHandler(this.OnMenuHelp);
            // 
            // m_server_picture_panel
            // 
            this.m_server_picture_panel.Controls.Add(this.m_line);
            this.m_server_picture_panel.Controls.Add(this.m_server_picture);
            this.m_server_picture_panel.Controls.Add(this.m_server_label);
            resources.ApplyResources(this.m_server_picture_panel, "m_server_picture_panel");
            this.m_server_picture_panel.Name = "m_server_picture_panel";
            // 
            // m_line
            // 
            resources.ApplyResources(this.m_line, "m_line");
            this.m_line.Image = Properties.Resources.line;
            this.m_line.Name = "m_line";
            this.m_line.TabStop = false;
            // 
            // m_server_picture
            // 
            this.m_server_picture.Image = Properties.Resources.ConfigSmall1;
            resources.ApplyResources(this.m_server_picture, "m_server_picture");
            this.m_server_picture.Name = "m_server_picture";
            this.m_server_picture.TabStop = false;
            // 
            // m_server_label
            // 
            resources.ApplyResources(this.m_server_label, "m_server_label");
            this.m_server_label.Name = "m_server_label";
            // 
            // serverIList
            // 
            this.serverIList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("serverIList.ImageStream")));
            this.serverIList.TransparentColor = System.Drawing.Color.Transparent;
            this.serverIList.Images.SetKeyName(0, "MSXServerSmall.png");
            this.serverIList.Images.SetKeyName(1, "ServerSmall.png");
            this.serverIList.Images.SetKeyName(2, "ConnectorSmall.png");
            this.serverIList.Images.SetKeyName(3, "filter.bmp");
            // 
            // ServerDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_splitContainer_1);
            this.Name = "ServerDialog";
            this.m_splitContainer_1.Panel1.ResumeLayout(false);
            this.m_splitContainer_1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer_1)).EndInit();
            this.m_splitContainer_1.ResumeLayout(false);
            this.m_server_tablepanel.ResumeLayout(false);
            this.m_headline_panel.ResumeLayout(false);
            this.m_headline_panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_headline_pic)).EndInit();
            this.m_toolstrip.ResumeLayout(false);
            this.m_toolstrip.PerformLayout();
            this.m_server_tablepanel_1.ResumeLayout(false);
            this.m_connector_tab.ResumeLayout(false);
            this.m_tab_page.ResumeLayout(false);
            this.connectorPropMenu.ResumeLayout(false);
            this.m_server_picture_panel.ResumeLayout(false);
            this.m_server_picture_panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_line)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_server_picture)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ImageList serverIList;
        private System.Windows.Forms.ContextMenuStrip connectorPropMenu;
        private System.Windows.Forms.ToolStripMenuItem idm_connector_properties;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem idm_connector_help;
        private System.Windows.Forms.SplitContainer m_splitContainer_1;
        private System.Windows.Forms.PictureBox m_line;
        private System.Windows.Forms.Label m_server_label;
        private System.Windows.Forms.PictureBox m_server_picture;
        private System.Windows.Forms.TabControl m_connector_tab;
        private System.Windows.Forms.TabPage m_tab_page;
        private System.Windows.Forms.TableLayoutPanel m_server_tablepanel_1;
        private System.Windows.Forms.Panel m_server_picture_panel;
        private System.Windows.Forms.TableLayoutPanel m_server_tablepanel;
        private System.Windows.Forms.TableLayoutPanel m_headline_panel;
        private System.Windows.Forms.PictureBox m_headline_pic;
        private System.Windows.Forms.Label m_HeadlineLabel;
        private System.Windows.Forms.ListView m_server_list;
        private System.Windows.Forms.ColumnHeader m_name;
        private System.Windows.Forms.ColumnHeader m_function;
        private System.Windows.Forms.ColumnHeader m_version;
        private System.Windows.Forms.ListView m_connector_list;
        private System.Windows.Forms.ColumnHeader m_conn_name;
        private System.Windows.Forms.ColumnHeader m_conn_msx;
        private System.Windows.Forms.ColumnHeader m_conn_srv;
        private System.Windows.Forms.ToolStripButton m_filterbutton;
        private System.Windows.Forms.Label m_object_count;
        private System.Windows.Forms.ToolStrip m_toolstrip;
        private System.Windows.Forms.ToolStripMenuItem idm_connector_remove;
        private System.Windows.Forms.ToolStripMenuItem idm_connector_saveas;
        private System.Windows.Forms.ToolStripMenuItem idm_connector_recover;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem m_idm_menu_addbcs;
        private System.Windows.Forms.ToolStripMenuItem m_idm_menu_addsec;
        private System.Windows.Forms.ToolStripMenuItem m_idm_menu_addsec_node;
        private System.Windows.Forms.ToolStripMenuItem m_idm_menu_addsec_conn;
    }
}
