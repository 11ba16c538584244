namespace Microsoft.ManagementConsole.OfficeMaster
{
    partial class CTILineBrowser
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CTILineBrowser));
            this.m_server_tree = new System.Windows.Forms.TreeView();
            this.label1 = new System.Windows.Forms.Label();
            this.m_add = new System.Windows.Forms.Button();
            this.m_server_field = new System.Windows.Forms.TextBox();
            this.m_line_list = new System.Windows.Forms.ListView();
            this.m_col_0 = new System.Windows.Forms.ColumnHeader();
            this.m_find_field = new System.Windows.Forms.TextBox();
            this.m_find = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_selection = new System.Windows.Forms.TextBox();
            this.m_info = new System.Windows.Forms.TextBox();
            this.m_ok = new System.Windows.Forms.Button();
            this.m_cancel = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.m_main_tab = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.m_progress = new System.Windows.Forms.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.m_main_tab.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_server_tree
            // 
            this.m_server_tree.AccessibleDescription = null;
            this.m_server_tree.AccessibleName = null;
            resources.ApplyResources(this.m_server_tree, "m_server_tree");
            this.m_server_tree.BackgroundImage = null;
            this.m_server_tree.Font = null;
            this.m_server_tree.Name = "m_server_tree";
            this.m_server_tree.ShowNodeToolTips = true;
            this.m_server_tree.ShowRootLines = false;
            this.m_server_tree.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.OnBeforeExpandTree);
            this.m_server_tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnSelChangeTree);
            this.m_server_tree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnDialogKeyDown);
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // m_add
            // 
            this.m_add.AccessibleDescription = null;
            this.m_add.AccessibleName = null;
            resources.ApplyResources(this.m_add, "m_add");
            this.m_add.BackgroundImage = null;
            this.m_add.Font = null;
            this.m_add.Name = "m_add";
            this.m_add.UseVisualStyleBackColor = true;
            this.m_add.Click += new System.EventHandler(this.OnAddServer);
            this.m_add.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnDialogKeyDown);
            // 
            // m_server_field
            // 
            this.m_server_field.AccessibleDescription = null;
            this.m_server_field.AccessibleName = null;
            resources.ApplyResources(this.m_server_field, "m_server_field");
            this.m_server_field.BackgroundImage = null;
            this.m_server_field.Font = null;
            this.m_server_field.Name = "m_server_field";
            this.m_server_field.TextChanged += new System.EventHandler(this.OnChangeServerField);
            this.m_server_field.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnDialogKeyDown);
            // 
            // m_line_list
            // 
            this.m_line_list.AccessibleDescription = null;
            this.m_line_list.AccessibleName = null;
            resources.ApplyResources(this.m_line_list, "m_line_list");
            this.m_line_list.BackgroundImage = null;
            this.m_line_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_col_0 });
            this.m_line_list.Font = null;
            this.m_line_list.FullRowSelect = true;
            this.m_line_list.HideSelection = false;
            this.m_line_list.Name = "m_line_list";
            this.m_line_list.UseCompatibleStateImageBehavior = false;
            this.m_line_list.View = System.Windows.Forms.View.Details;
            this.m_line_list.SelectedIndexChanged += new System.EventHandler(this.OnChangeIndex);
            // 
            // m_col_0
            // 
            resources.ApplyResources(this.m_col_0, "m_col_0");
            // 
            // m_find_field
            // 
            this.m_find_field.AccessibleDescription = null;
            this.m_find_field.AccessibleName = null;
            resources.ApplyResources(this.m_find_field, "m_find_field");
            this.m_find_field.BackgroundImage = null;
            this.m_find_field.Font = null;
            this.m_find_field.Name = "m_find_field";
            this.m_find_field.TextChanged += new System.EventHandler(this.OnChangeFindField);
            this.m_find_field.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFindKeyDown);
            // 
            // m_find
            // 
            this.m_find.AccessibleDescription = null;
            this.m_find.AccessibleName = null;
            resources.ApplyResources(this.m_find, "m_find");
            this.m_find.BackgroundImage = null;
            this.m_find.Font = null;
            this.m_find.Name = "m_find";
            this.m_find.UseVisualStyleBackColor = true;
            this.m_find.Click += new System.EventHandler(this.OnFindNumber);
            this.m_find.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnDialogKeyDown);
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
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
            // m_selection
            // 
            this.m_selection.AccessibleDescription = null;
            this.m_selection.AccessibleName = null;
            resources.ApplyResources(this.m_selection, "m_selection");
            this.m_selection.BackColor = System.Drawing.Color.White;
            this.m_selection.BackgroundImage = null;
            this.m_selection.Font = null;
            this.m_selection.Name = "m_selection";
            this.m_selection.ReadOnly = true;
            this.m_selection.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnDialogKeyDown);
            // 
            // m_info
            // 
            this.m_info.AccessibleDescription = null;
            this.m_info.AccessibleName = null;
            resources.ApplyResources(this.m_info, "m_info");
            this.m_info.BackColor = System.Drawing.Color.White;
            this.m_info.BackgroundImage = null;
            this.m_info.Font = null;
            this.m_info.Name = "m_info";
            this.m_info.ReadOnly = true;
            this.m_info.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnDialogKeyDown);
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
            this.m_ok.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnDialogKeyDown);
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
            this.m_cancel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnDialogKeyDown);
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            this.label3.Name = "label3";
            // 
            // label4
            // 
            this.label4.AccessibleDescription = null;
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Font = null;
            this.label4.Name = "label4";
            // 
            // m_main_tab
            // 
            this.m_main_tab.AccessibleDescription = null;
            this.m_main_tab.AccessibleName = null;
            resources.ApplyResources(this.m_main_tab, "m_main_tab");
            this.m_main_tab.BackgroundImage = null;
            this.m_main_tab.Controls.Add(this.tabPage1);
            this.m_main_tab.Font = null;
            this.m_main_tab.Name = "m_main_tab";
            this.m_main_tab.SelectedIndex = 0;
            this.m_main_tab.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnDialogKeyDown);
            // 
            // tabPage1
            // 
            this.tabPage1.AccessibleDescription = null;
            this.tabPage1.AccessibleName = null;
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.BackgroundImage = null;
            this.tabPage1.Controls.Add(this.m_server_tree);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.m_add);
            this.tabPage1.Controls.Add(this.m_server_field);
            this.tabPage1.Controls.Add(this.m_line_list);
            this.tabPage1.Controls.Add(this.m_info);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.m_selection);
            this.tabPage1.Controls.Add(this.m_find);
            this.tabPage1.Controls.Add(this.pictureBox1);
            this.tabPage1.Controls.Add(this.m_find_field);
            this.tabPage1.Font = null;
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // m_progress
            // 
            this.m_progress.AccessibleDescription = null;
            this.m_progress.AccessibleName = null;
            resources.ApplyResources(this.m_progress, "m_progress");
            this.m_progress.BackgroundImage = null;
            this.m_progress.Font = null;
            this.m_progress.Name = "m_progress";
            // 
            // CTILineBrowser
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.m_progress);
            this.Controls.Add(this.m_main_tab);
            this.Controls.Add(this.m_cancel);
            this.Controls.Add(this.m_ok);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "CTILineBrowser";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnDialogKeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.m_main_tab.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TreeView   m_server_tree;
        private System.Windows.Forms.Label      label1;
        private System.Windows.Forms.Button     m_add;
        private System.Windows.Forms.TextBox    m_server_field;
        private System.Windows.Forms.ListView   m_line_list;
        private System.Windows.Forms.TextBox    m_find_field;
        private System.Windows.Forms.Button     m_find;
        private System.Windows.Forms.Label      label2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TextBox    m_selection;
        private System.Windows.Forms.TextBox    m_info;
        private System.Windows.Forms.Button     m_ok;
        private System.Windows.Forms.Button     m_cancel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TabControl m_main_tab;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.ProgressBar m_progress;
        private System.Windows.Forms.ColumnHeader m_col_0;
    }
}
