using Microsoft.ManagementConsole.OfficeMaster.Core;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    partial class MailboxBrowser
    {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MailboxBrowser));
            this.m_main_tab = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.m_result_list = new System.Windows.Forms.ListView();
            this.m_col_name = new System.Windows.Forms.ColumnHeader();
            this.m_col_description = new System.Windows.Forms.ColumnHeader();
            this.m_col_location = new System.Windows.Forms.ColumnHeader();
            this.m_scope = new System.Windows.Forms.ComboBox();
            this.m_find = new System.Windows.Forms.Button();
            this.m_find_text = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_description_label = new System.Windows.Forms.Label();
            this.m_fmsrv_tab = new System.Windows.Forms.TabPage();
            this.m_fmsrv_splitter = new System.Windows.Forms.SplitContainer();
            this.m_use_cached_credentials = new System.Windows.Forms.CheckBox();
            this.m_fmsrv_find = new System.Windows.Forms.Button();
            this.m_servername = new System.Windows.Forms.TextBox();
            this.m_label_servername = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.m_component_list = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.m_progress = new System.Windows.Forms.ProgressBar();
            this.m_cancel = new System.Windows.Forms.Button();
            this.m_ok = new System.Windows.Forms.Button();
            this.m_main_tab.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.m_fmsrv_tab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_fmsrv_splitter)).BeginInit();
            this.m_fmsrv_splitter.Panel1.SuspendLayout();
            this.m_fmsrv_splitter.Panel2.SuspendLayout();
            this.m_fmsrv_splitter.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_main_tab
            // 
            resources.ApplyResources(this.m_main_tab, "m_main_tab");
            this.m_main_tab.Controls.Add(this.tabPage1);
            this.m_main_tab.Controls.Add(this.m_fmsrv_tab);
            this.m_main_tab.Name = "m_main_tab";
            this.m_main_tab.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.m_result_list);
            this.tabPage1.Controls.Add(this.m_scope);
            this.tabPage1.Controls.Add(this.m_find);
            this.tabPage1.Controls.Add(this.m_find_text);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.m_description_label);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // m_result_list
            // 
            this.m_result_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_col_name,
            this.m_col_description,
            this.m_col_location});
            resources.ApplyResources(this.m_result_list, "m_result_list");
            this.m_result_list.FullRowSelect = true;
            this.m_result_list.HideSelection = false;
            this.m_result_list.MultiSelect = false;
            this.m_result_list.Name = "m_result_list";
            this.m_result_list.UseCompatibleStateImageBehavior = false;
            this.m_result_list.View = System.Windows.Forms.View.Details;
            this.m_result_list.SelectedIndexChanged += new System.EventHandler(this.OnSelchange);
            this.m_result_list.DoubleClick += new System.EventHandler(this.OnResultDblClick);
            // 
            // m_col_name
            // 
            resources.ApplyResources(this.m_col_name, "m_col_name");
            // 
            // m_col_description
            // 
            resources.ApplyResources(this.m_col_description, "m_col_description");
            // 
            // m_col_location
            // 
            resources.ApplyResources(this.m_col_location, "m_col_location");
            // 
            // m_scope
            // 
            resources.ApplyResources(this.m_scope, "m_scope");
            this.m_scope.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_scope.FormattingEnabled = true;
            this.m_scope.Name = "m_scope";
            // 
            // m_find
            // 
            resources.ApplyResources(this.m_find, "m_find");
            this.m_find.Name = "m_find";
            this.m_find.UseVisualStyleBackColor = true;
            this.m_find.Click += new System.EventHandler(this.OnFind);
            // 
            // m_find_text
            // 
            resources.ApplyResources(this.m_find_text, "m_find_text");
            this.m_find_text.Name = "m_find_text";
            this.m_find_text.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFindTextKeyDown);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // m_description_label
            // 
            resources.ApplyResources(this.m_description_label, "m_description_label");
            this.m_description_label.Name = "m_description_label";
            // 
            // m_fmsrv_tab
            // 
            this.m_fmsrv_tab.Controls.Add(this.m_fmsrv_splitter);
            resources.ApplyResources(this.m_fmsrv_tab, "m_fmsrv_tab");
            this.m_fmsrv_tab.Name = "m_fmsrv_tab";
            this.m_fmsrv_tab.UseVisualStyleBackColor = true;
            // 
            // m_fmsrv_splitter
            // 
            resources.ApplyResources(this.m_fmsrv_splitter, "m_fmsrv_splitter");
            this.m_fmsrv_splitter.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.m_fmsrv_splitter.Name = "m_fmsrv_splitter";
            // 
            // m_fmsrv_splitter.Panel1
            // 
            this.m_fmsrv_splitter.Panel1.Controls.Add(this.m_use_cached_credentials);
            this.m_fmsrv_splitter.Panel1.Controls.Add(this.m_fmsrv_find);
            this.m_fmsrv_splitter.Panel1.Controls.Add(this.m_servername);
            this.m_fmsrv_splitter.Panel1.Controls.Add(this.m_label_servername);
            this.m_fmsrv_splitter.Panel1.Controls.Add(this.label1);
            // 
            // m_fmsrv_splitter.Panel2
            // 
            this.m_fmsrv_splitter.Panel2.Controls.Add(this.m_component_list);
            // 
            // m_use_cached_credentials
            // 
            resources.ApplyResources(this.m_use_cached_credentials, "m_use_cached_credentials");
            this.m_use_cached_credentials.Name = "m_use_cached_credentials";
            this.m_use_cached_credentials.UseVisualStyleBackColor = true;
            // 
            // m_fmsrv_find
            // 
            resources.ApplyResources(this.m_fmsrv_find, "m_fmsrv_find");
            this.m_fmsrv_find.Name = "m_fmsrv_find";
            this.m_fmsrv_find.UseVisualStyleBackColor = true;
            this.m_fmsrv_find.Click += new System.EventHandler(this.OnComponentFind);
            // 
            // m_servername
            // 
            resources.ApplyResources(this.m_servername, "m_servername");
            this.m_servername.Name = "m_servername";
            // 
            // m_label_servername
            // 
            resources.ApplyResources(this.m_label_servername, "m_label_servername");
            this.m_label_servername.Name = "m_label_servername";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_component_list
            // 
            this.m_component_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader3});
            resources.ApplyResources(this.m_component_list, "m_component_list");
            this.m_component_list.FullRowSelect = true;
            this.m_component_list.HideSelection = false;
            this.m_component_list.Name = "m_component_list";
            this.m_component_list.UseCompatibleStateImageBehavior = false;
            this.m_component_list.View = System.Windows.Forms.View.Details;
            this.m_component_list.Click += new System.EventHandler(this.OnComponentFinderClick);
            this.m_component_list.DoubleClick += new System.EventHandler(this.OnComponentFinderDblClick);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // m_progress
            // 
            resources.ApplyResources(this.m_progress, "m_progress");
            this.m_progress.Name = "m_progress";
            // 
            // m_cancel
            // 
            resources.ApplyResources(this.m_cancel, "m_cancel");
            this.m_cancel.Name = "m_cancel";
            this.m_cancel.UseVisualStyleBackColor = true;
            this.m_cancel.Click += new System.EventHandler(this.OnCancel);
            // 
            // m_ok
            // 
            resources.ApplyResources(this.m_ok, "m_ok");
            this.m_ok.Name = "m_ok";
            this.m_ok.UseVisualStyleBackColor = true;
            this.m_ok.Click += new System.EventHandler(this.OnOK);
            // 
            // MailboxBrowser
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_ok);
            this.Controls.Add(this.m_cancel);
            this.Controls.Add(this.m_progress);
            this.Controls.Add(this.m_main_tab);
            this.Name = "MailboxBrowser";
            this.m_main_tab.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.m_fmsrv_tab.ResumeLayout(false);
            this.m_fmsrv_splitter.Panel1.ResumeLayout(false);
            this.m_fmsrv_splitter.Panel1.PerformLayout();
            this.m_fmsrv_splitter.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_fmsrv_splitter)).EndInit();
            this.m_fmsrv_splitter.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
