using System;
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.Advanced;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    partial class ToolNodeDialog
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Microsoft.ManagementConsole.OfficeMaster.ToolNodeDialog));
            this.m_mastersplitter = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_objectcount = new System.Windows.Forms.Label();
            this.m_HeadlineLabel = new System.Windows.Forms.Label();
            this.m_tab_for_list = new System.Windows.Forms.TabControl();
            this.m_tabpage1 = new System.Windows.Forms.TabPage();
            this.m_plugin_list = new System.Windows.Forms.ListView();
            this.NoHeader = new System.Windows.Forms.ColumnHeader();
            this.m_plugin_menu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_menu_open_tool = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mastersplitter.Panel1.SuspendLayout();
            this.m_mastersplitter.Panel2.SuspendLayout();
            this.m_mastersplitter.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.m_tab_for_list.SuspendLayout();
            this.m_tabpage1.SuspendLayout();
            this.m_plugin_menu.SuspendLayout();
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
            this.m_mastersplitter.Panel1.Controls.Add(this.tableLayoutPanel1);
            // 
            // m_mastersplitter.Panel2
            // 
            this.m_mastersplitter.Panel2.Controls.Add(this.m_tab_for_list);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.pictureBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_objectcount, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_HeadlineLabel, 1, 0);
            this.tableLayoutPanel1.MaximumSize = new System.Drawing.Size(0, 25);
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
            this.m_tab_for_list.Controls.Add(this.m_tabpage1);
            resources.ApplyResources(this.m_tab_for_list, "m_tab_for_list");
            this.m_tab_for_list.Name = "m_tab_for_list";
            this.m_tab_for_list.SelectedIndex = 0;
            // 
            // m_tabpage1
            // 
            this.m_tabpage1.Controls.Add(this.m_plugin_list);
            resources.ApplyResources(this.m_tabpage1, "m_tabpage1");
            this.m_tabpage1.Name = "m_tabpage1";
            this.m_tabpage1.UseVisualStyleBackColor = true;
            // 
            // m_plugin_list
            // 
            this.m_plugin_list.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.m_plugin_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.NoHeader});
            this.m_plugin_list.ContextMenuStrip = this.m_plugin_menu;
            resources.ApplyResources(this.m_plugin_list, "m_plugin_list");
            this.m_plugin_list.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("m_plugin_list.Groups")))});
            this.m_plugin_list.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_plugin_list.HotTracking = true;
            this.m_plugin_list.HoverSelection = true;
            this.m_plugin_list.MultiSelect = false;
            this.m_plugin_list.Name = "m_plugin_list";
            this.m_plugin_list.OwnerDraw = true;
            this.m_plugin_list.ShowItemToolTips = true;
            this.m_plugin_list.UseCompatibleStateImageBehavior = false;
            this.m_plugin_list.View = System.Windows.Forms.View.Details;
            this.m_plugin_list.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.OnDrawPluginItem);
            this.m_plugin_list.DoubleClick += new System.EventHandler(this.OnToolDoubleClick);
            this.m_plugin_list.Resize += new System.EventHandler(this.OnResize);
            this.m_plugin_list.Click += new System.EventHandler(this.OnItemClick);
            // 
            // NoHeader
            // 
            resources.ApplyResources(this.NoHeader, "NoHeader");
            // 
            // m_plugin_menu
            // 
            this.m_plugin_menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menu_open_tool,
            this.toolStripSeparator1,
            this.helpToolStripMenuItem});
            this.m_plugin_menu.Name = "m_plugin_menu";
            this.m_plugin_menu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            resources.ApplyResources(this.m_plugin_menu, "m_plugin_menu");
            this.m_plugin_menu.Opening += new System.ComponentModel.CancelEventHandler(this.OnMenuOpening);
            // 
            // m_menu_open_tool
            // 
            resources.ApplyResources(this.m_menu_open_tool, "m_menu_open_tool");
            this.m_menu_open_tool.Name = "m_menu_open_tool";
            this.m_menu_open_tool.Click += new System.EventHandler(this.OnToolDoubleClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // helpToolStripMenuItem
            // 
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            // 
            // ToolNodeDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_mastersplitter);
            this.Name = "ToolNodeDialog";
            this.m_mastersplitter.Panel1.ResumeLayout(false);
            this.m_mastersplitter.Panel2.ResumeLayout(false);
            this.m_mastersplitter.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.m_tab_for_list.ResumeLayout(false);
            this.m_tabpage1.ResumeLayout(false);
            this.m_plugin_menu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private SplitContainer m_mastersplitter;
        private TableLayoutPanel tableLayoutPanel1;
        private PictureBox pictureBox1;
        private Label m_HeadlineLabel;
        private Label m_objectcount;
        private TabControl m_tab_for_list;
        private TabPage m_tabpage1;
        private ListView m_plugin_list;
        private ContextMenuStrip m_plugin_menu;
        private ToolStripMenuItem m_menu_open_tool;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ColumnHeader NoHeader;

    }
}
