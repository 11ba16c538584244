/*
 * Modal prompt for a user name and password. The caller sets the title, headline and description
 * through write-only properties and reads the entered values after ShowDialog. OK is enabled only
 * while both boxes hold text, rechecked whenever either box changes; OK and Cancel set the
 * DialogResult and close the dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.OfficeMaster.Core
{
	public class WindowsLoginDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabControl m_main_tab;
		private System.Windows.Forms.TabPage m_tabpage;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox m_password;
		private System.Windows.Forms.TextBox m_username;
		private System.Windows.Forms.PictureBox m_line;
		private System.Windows.Forms.Label m_headline;
		private System.Windows.Forms.PictureBox m_box;
		private System.Windows.Forms.Label m_description;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button m_cancel;
		private System.Windows.Forms.Button m_ok;
		private System.Windows.Forms.CheckBox m_save_credentials;

		public WindowsLoginDialog ()
		{
			InitializeComponent();
			// Called once with null arguments to set OK's starting state; the handler does not use
			// its arguments.
			this.OnTextChanged (null, null);
		}

		private void OnTextChanged (object sender, System.EventArgs e)
		{
			m_ok.Enabled = ! ((m_username.Text == "") || (m_password.Text == ""));
		}

		private void OnOK (object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			Close ();
		}

		private void OnCancel (object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			Close ();
		}

		public string WindowHeadline
		{
			set
			{
				this.Text = value;
			}
		}

		public string Headline 
		{
			set
			{
				m_headline.Text = value;
			}
		}

		public string Description
		{
			set
			{
				m_description.Text = value;
			}
		}

		/// <summary>
		/// Returns the box text as typed, with nothing trimmed or checked beyond the non-empty rule
		/// for OK.
		/// </summary>
		public string Username
		{
			get
			{
				return m_username.Text;
			}
			set
			{
				m_username.Text = value;
			}
		}

		public string Password
		{
			get
			{
				return m_password.Text;
			}
			set
			{
				m_password.Text = value;
			}
		}

		/// <summary>
		/// The getter reports whether the box is ticked, while the setter only enables or disables
		/// it, so setting false does not clear an earlier tick.
		/// </summary>
		public bool SaveCredentialsEnabled
		{
			get
			{
				return this.m_save_credentials.Checked;
			}
			set
			{
				m_save_credentials.Enabled = value;
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WindowsLoginDialog));
			this.m_main_tab = new System.Windows.Forms.TabControl();
			this.m_tabpage = new System.Windows.Forms.TabPage();
			this.m_save_credentials = new System.Windows.Forms.CheckBox();
			this.m_description = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.m_password = new System.Windows.Forms.TextBox();
			this.m_username = new System.Windows.Forms.TextBox();
			this.m_line = new System.Windows.Forms.PictureBox();
			this.m_headline = new System.Windows.Forms.Label();
			this.m_box = new System.Windows.Forms.PictureBox();
			this.m_cancel = new System.Windows.Forms.Button();
			this.m_ok = new System.Windows.Forms.Button();
			this.m_main_tab.SuspendLayout();
			this.m_tabpage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_line)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_box)).BeginInit();
			this.SuspendLayout();
			// 
			// m_main_tab
			// 
			resources.ApplyResources(this.m_main_tab, "m_main_tab");
			this.m_main_tab.Controls.Add(this.m_tabpage);
			this.m_main_tab.Name = "m_main_tab";
			this.m_main_tab.SelectedIndex = 0;
			// 
			// m_tabpage
			// 
			resources.ApplyResources(this.m_tabpage, "m_tabpage");
			this.m_tabpage.Controls.Add(this.m_save_credentials);
			this.m_tabpage.Controls.Add(this.m_description);
			this.m_tabpage.Controls.Add(this.label3);
			this.m_tabpage.Controls.Add(this.label2);
			this.m_tabpage.Controls.Add(this.m_password);
			this.m_tabpage.Controls.Add(this.m_username);
			this.m_tabpage.Controls.Add(this.m_line);
			this.m_tabpage.Controls.Add(this.m_headline);
			this.m_tabpage.Controls.Add(this.m_box);
			this.m_tabpage.Name = "m_tabpage";
			this.m_tabpage.UseVisualStyleBackColor = true;
			// 
			// m_save_credentials
			// 
			resources.ApplyResources(this.m_save_credentials, "m_save_credentials");
			this.m_save_credentials.Name = "m_save_credentials";
			this.m_save_credentials.UseVisualStyleBackColor = true;
			// 
			// m_description
			// 
			resources.ApplyResources(this.m_description, "m_description");
			this.m_description.Name = "m_description";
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
			// m_password
			// 
			resources.ApplyResources(this.m_password, "m_password");
			this.m_password.Name = "m_password";
			this.m_password.UseSystemPasswordChar = true;
			this.m_password.TextChanged += new System.EventHandler(this.OnTextChanged);
			// 
			// m_username
			// 
			resources.ApplyResources(this.m_username, "m_username");
			this.m_username.Name = "m_username";
			this.m_username.TextChanged += new System.EventHandler(this.OnTextChanged);
			// 
			// m_line
			// 
			resources.ApplyResources(this.m_line, "m_line");
			this.m_line.Image = global::Microsoft.ManagementConsole.OfficeMaster.Core.Properties.Resources.line;
			this.m_line.Name = "m_line";
			this.m_line.TabStop = false;
			// 
			// m_headline
			// 
			resources.ApplyResources(this.m_headline, "m_headline");
			this.m_headline.ForeColor = System.Drawing.SystemColors.Highlight;
			this.m_headline.Name = "m_headline";
			// 
			// m_box
			// 
			resources.ApplyResources(this.m_box, "m_box");
			this.m_box.Name = "m_box";
			this.m_box.TabStop = false;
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
			// WindowsLoginDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_ok);
			this.Controls.Add(this.m_cancel);
			this.Controls.Add(this.m_main_tab);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WindowsLoginDialog";
			this.m_main_tab.ResumeLayout(false);
			this.m_tabpage.ResumeLayout(false);
			this.m_tabpage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_line)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_box)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
