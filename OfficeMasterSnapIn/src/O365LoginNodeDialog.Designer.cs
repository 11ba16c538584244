namespace Microsoft.ManagementConsole.OfficeMaster
{
	partial class O365LoginNodeDialog
	{
		/// <summary>
		/// Benötigte Designervariable.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(O365LoginNodeDialog));
            this.m_mastersplitter = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_HeadlineLabel = new System.Windows.Forms.Label();
            this.m_tab = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.m_auth_panel = new System.Windows.Forms.Panel();
            this.m_authenticate = new System.Windows.Forms.Button();
            this.m_line_4 = new System.Windows.Forms.PictureBox();
            this.m_ad_panel = new System.Windows.Forms.Panel();
            this.m_ad_error_text = new System.Windows.Forms.Label();
            this.m_headline_ad = new System.Windows.Forms.Label();
            this.m_pic_2 = new System.Windows.Forms.PictureBox();
            this.m_error_icon_ad = new System.Windows.Forms.PictureBox();
            this.m_line_2 = new System.Windows.Forms.PictureBox();
            this.m_line_3 = new System.Windows.Forms.PictureBox();
            this.m_label_user_ad = new System.Windows.Forms.Label();
            this.m_label_password_ad = new System.Windows.Forms.Label();
            this.m_username_ad = new System.Windows.Forms.TextBox();
            this.m_password_ad = new System.Windows.Forms.TextBox();
            this.m_o365_panel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.m_proxy_access_type = new System.Windows.Forms.ComboBox();
            this.m_overwrite_auth = new System.Windows.Forms.CheckBox();
            this.m_o365_error_text = new System.Windows.Forms.TextBox();
            this.m_pic_1 = new System.Windows.Forms.PictureBox();
            this.m_line_1 = new System.Windows.Forms.PictureBox();
            this.m_label_user_o365 = new System.Windows.Forms.Label();
            this.m_error_icon_o365 = new System.Windows.Forms.PictureBox();
            this.m_headline_o365 = new System.Windows.Forms.Label();
            this.m_username_o365 = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_mastersplitter)).BeginInit();
            this.m_mastersplitter.Panel1.SuspendLayout();
            this.m_mastersplitter.Panel2.SuspendLayout();
            this.m_mastersplitter.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.m_tab.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.m_auth_panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_line_4)).BeginInit();
            this.m_ad_panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pic_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_error_icon_ad)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_line_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_line_3)).BeginInit();
            this.m_o365_panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pic_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_line_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_error_icon_o365)).BeginInit();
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
            this.m_mastersplitter.Panel2.Controls.Add(this.m_tab);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.pictureBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_HeadlineLabel, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.component;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // m_HeadlineLabel
            // 
            resources.ApplyResources(this.m_HeadlineLabel, "m_HeadlineLabel");
            this.m_HeadlineLabel.ForeColor = System.Drawing.Color.White;
            this.m_HeadlineLabel.Name = "m_HeadlineLabel";
            // 
            // m_tab
            // 
            this.m_tab.Controls.Add(this.tabPage1);
            resources.ApplyResources(this.m_tab, "m_tab");
            this.m_tab.Name = "m_tab";
            this.m_tab.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.m_auth_panel);
            this.tabPage1.Controls.Add(this.m_ad_panel);
            this.tabPage1.Controls.Add(this.m_o365_panel);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // m_auth_panel
            // 
            resources.ApplyResources(this.m_auth_panel, "m_auth_panel");
            this.m_auth_panel.Controls.Add(this.m_authenticate);
            this.m_auth_panel.Controls.Add(this.m_line_4);
            this.m_auth_panel.Name = "m_auth_panel";
            // 
            // m_authenticate
            // 
            resources.ApplyResources(this.m_authenticate, "m_authenticate");
            this.m_authenticate.Name = "m_authenticate";
            this.m_authenticate.UseVisualStyleBackColor = true;
            this.m_authenticate.Click += new System.EventHandler(this.OnAuthenticate);
            // 
            // m_line_4
            // 
            resources.ApplyResources(this.m_line_4, "m_line_4");
            this.m_line_4.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
            this.m_line_4.Name = "m_line_4";
            this.m_line_4.TabStop = false;
            // 
            // m_ad_panel
            // 
            resources.ApplyResources(this.m_ad_panel, "m_ad_panel");
            this.m_ad_panel.Controls.Add(this.m_ad_error_text);
            this.m_ad_panel.Controls.Add(this.m_headline_ad);
            this.m_ad_panel.Controls.Add(this.m_pic_2);
            this.m_ad_panel.Controls.Add(this.m_error_icon_ad);
            this.m_ad_panel.Controls.Add(this.m_line_2);
            this.m_ad_panel.Controls.Add(this.m_line_3);
            this.m_ad_panel.Controls.Add(this.m_label_user_ad);
            this.m_ad_panel.Controls.Add(this.m_label_password_ad);
            this.m_ad_panel.Controls.Add(this.m_username_ad);
            this.m_ad_panel.Controls.Add(this.m_password_ad);
            this.m_ad_panel.Name = "m_ad_panel";
            // 
            // m_ad_error_text
            // 
            resources.ApplyResources(this.m_ad_error_text, "m_ad_error_text");
            this.m_ad_error_text.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.m_ad_error_text.Name = "m_ad_error_text";
            // 
            // m_headline_ad
            // 
            resources.ApplyResources(this.m_headline_ad, "m_headline_ad");
            this.m_headline_ad.Name = "m_headline_ad";
            // 
            // m_pic_2
            // 
            resources.ApplyResources(this.m_pic_2, "m_pic_2");
            this.m_pic_2.Name = "m_pic_2";
            this.m_pic_2.TabStop = false;
            // 
            // m_error_icon_ad
            // 
            resources.ApplyResources(this.m_error_icon_ad, "m_error_icon_ad");
            this.m_error_icon_ad.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.error;
            this.m_error_icon_ad.Name = "m_error_icon_ad";
            this.m_error_icon_ad.TabStop = false;
            // 
            // m_line_2
            // 
            resources.ApplyResources(this.m_line_2, "m_line_2");
            this.m_line_2.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
            this.m_line_2.Name = "m_line_2";
            this.m_line_2.TabStop = false;
            // 
            // m_line_3
            // 
            resources.ApplyResources(this.m_line_3, "m_line_3");
            this.m_line_3.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
            this.m_line_3.Name = "m_line_3";
            this.m_line_3.TabStop = false;
            // 
            // m_label_user_ad
            // 
            resources.ApplyResources(this.m_label_user_ad, "m_label_user_ad");
            this.m_label_user_ad.Name = "m_label_user_ad";
            // 
            // m_label_password_ad
            // 
            resources.ApplyResources(this.m_label_password_ad, "m_label_password_ad");
            this.m_label_password_ad.Name = "m_label_password_ad";
            // 
            // m_username_ad
            // 
            resources.ApplyResources(this.m_username_ad, "m_username_ad");
            this.m_username_ad.Name = "m_username_ad";
            this.m_username_ad.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // m_password_ad
            // 
            resources.ApplyResources(this.m_password_ad, "m_password_ad");
            this.m_password_ad.Name = "m_password_ad";
            this.m_password_ad.UseSystemPasswordChar = true;
            this.m_password_ad.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // m_o365_panel
            // 
            resources.ApplyResources(this.m_o365_panel, "m_o365_panel");
            this.m_o365_panel.Controls.Add(this.label1);
            this.m_o365_panel.Controls.Add(this.m_proxy_access_type);
            this.m_o365_panel.Controls.Add(this.m_overwrite_auth);
            this.m_o365_panel.Controls.Add(this.m_o365_error_text);
            this.m_o365_panel.Controls.Add(this.m_pic_1);
            this.m_o365_panel.Controls.Add(this.m_line_1);
            this.m_o365_panel.Controls.Add(this.m_label_user_o365);
            this.m_o365_panel.Controls.Add(this.m_error_icon_o365);
            this.m_o365_panel.Controls.Add(this.m_headline_o365);
            this.m_o365_panel.Controls.Add(this.m_username_o365);
            this.m_o365_panel.Name = "m_o365_panel";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_proxy_access_type
            // 
            this.m_proxy_access_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_proxy_access_type.FormattingEnabled = true;
            this.m_proxy_access_type.Items.AddRange(new object[] {
            resources.GetString("m_proxy_access_type.Items"),
            resources.GetString("m_proxy_access_type.Items1"),
            resources.GetString("m_proxy_access_type.Items2"),
            resources.GetString("m_proxy_access_type.Items3"),
            resources.GetString("m_proxy_access_type.Items4")});
            resources.ApplyResources(this.m_proxy_access_type, "m_proxy_access_type");
            this.m_proxy_access_type.Name = "m_proxy_access_type";
            // 
            // m_overwrite_auth
            // 
            resources.ApplyResources(this.m_overwrite_auth, "m_overwrite_auth");
            this.m_overwrite_auth.Name = "m_overwrite_auth";
            this.m_overwrite_auth.UseVisualStyleBackColor = true;
            this.m_overwrite_auth.CheckedChanged += new System.EventHandler(this.OnAuthChanged);
            // 
            // m_o365_error_text
            // 
            resources.ApplyResources(this.m_o365_error_text, "m_o365_error_text");
            this.m_o365_error_text.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_o365_error_text.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.m_o365_error_text.Name = "m_o365_error_text";
            // 
            // m_pic_1
            // 
            resources.ApplyResources(this.m_pic_1, "m_pic_1");
            this.m_pic_1.Name = "m_pic_1";
            this.m_pic_1.TabStop = false;
            // 
            // m_line_1
            // 
            resources.ApplyResources(this.m_line_1, "m_line_1");
            this.m_line_1.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
            this.m_line_1.Name = "m_line_1";
            this.m_line_1.TabStop = false;
            // 
            // m_label_user_o365
            // 
            resources.ApplyResources(this.m_label_user_o365, "m_label_user_o365");
            this.m_label_user_o365.Name = "m_label_user_o365";
            // 
            // m_error_icon_o365
            // 
            resources.ApplyResources(this.m_error_icon_o365, "m_error_icon_o365");
            this.m_error_icon_o365.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.error;
            this.m_error_icon_o365.Name = "m_error_icon_o365";
            this.m_error_icon_o365.TabStop = false;
            // 
            // m_headline_o365
            // 
            resources.ApplyResources(this.m_headline_o365, "m_headline_o365");
            this.m_headline_o365.Name = "m_headline_o365";
            // 
            // m_username_o365
            // 
            resources.ApplyResources(this.m_username_o365, "m_username_o365");
            this.m_username_o365.Name = "m_username_o365";
            this.m_username_o365.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // O365LoginNodeDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_mastersplitter);
            this.Name = "O365LoginNodeDialog";
            this.m_mastersplitter.Panel1.ResumeLayout(false);
            this.m_mastersplitter.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_mastersplitter)).EndInit();
            this.m_mastersplitter.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.m_tab.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.m_auth_panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_line_4)).EndInit();
            this.m_ad_panel.ResumeLayout(false);
            this.m_ad_panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pic_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_error_icon_ad)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_line_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_line_3)).EndInit();
            this.m_o365_panel.ResumeLayout(false);
            this.m_o365_panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pic_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_line_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_error_icon_o365)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion
		protected O365LoginView loginview;
		protected bool m_ad_ok;
		protected bool m_o365_ok;

		private System.Windows.Forms.SplitContainer m_mastersplitter;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label m_HeadlineLabel;
		private System.Windows.Forms.TabControl m_tab;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.PictureBox m_line_1;
		private System.Windows.Forms.PictureBox m_pic_2;
		private System.Windows.Forms.TextBox m_username_o365;
		private System.Windows.Forms.Label m_label_user_o365;
		private System.Windows.Forms.PictureBox m_pic_1;
		private System.Windows.Forms.PictureBox m_line_3;
		private System.Windows.Forms.PictureBox m_line_2;
		private System.Windows.Forms.Label m_headline_o365;
		private System.Windows.Forms.Label m_headline_ad;
		private System.Windows.Forms.TextBox m_password_ad;
		private System.Windows.Forms.TextBox m_username_ad;
		private System.Windows.Forms.Label m_label_password_ad;
		private System.Windows.Forms.Label m_label_user_ad;
		private System.Windows.Forms.PictureBox m_line_4;
		private System.Windows.Forms.Button m_authenticate;
		private System.Windows.Forms.PictureBox m_error_icon_o365;
		private System.Windows.Forms.PictureBox m_error_icon_ad;
		private System.Windows.Forms.Panel m_ad_panel;
		private System.Windows.Forms.Panel m_o365_panel;
		private System.Windows.Forms.Panel m_auth_panel;
		private System.Windows.Forms.Label m_ad_error_text;
		private System.Windows.Forms.TextBox m_o365_error_text;
		private System.Windows.Forms.ComboBox m_proxy_access_type;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox m_overwrite_auth;
		private string m_uniqueid = "";
	}
}
