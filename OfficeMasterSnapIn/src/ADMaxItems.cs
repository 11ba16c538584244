/*
 * Dialog that edits a maximum recipient count in a NumericUpDown limited to 100..10000. Without a
 * Guid, the value is read from and written to MaxRecipients under the current user's mmc_config
 * registry key. With a Guid, it is read from and written to the MaxUsers field of the matching
 * item in the loaded Configuration. Any value change enables Apply, while loading and each apply
 * disable it; OK applies and then closes, and Cancel closes without saving.
 */
using System;
using System.Drawing;
using System.Management.Automation;           // Windows PowerShell namespace
using System.Management.Automation.Runspaces;
using Microsoft.Win32;
using System.ComponentModel;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.OfficeMaster {
	public class ADMaxItems : Form {
		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabControl m_main_tab;
		private System.Windows.Forms.TabPage m_tab_1;
		private System.Windows.Forms.Label m_label;
		private System.Windows.Forms.Button m_apply;
		private System.Windows.Forms.Button m_cancel;
		private System.Windows.Forms.Button m_ok;
		private System.Windows.Forms.Label m_label_2;
		private System.Windows.Forms.NumericUpDown m_max;
		
		/////////////////////////////////////////////////////////////
		private string 		m_guid = "";

		/////////////////////////////////////////////////////////////
		public ADMaxItems() {
			
			// The Windows Forms Designer must be called in the constructor.
			InitializeComponent();

			// set value
			m_max.Value = GetSavedValue();
			
			// reset flag
			ResetModified();
		}
		
		/////////////////////////////////////////////////////////////
		public ADMaxItems(string Guid) {
			
			// The Windows Forms Designer must be called in the constructor.
			InitializeComponent();

			// remember guid
			m_guid = Guid;
			
			// set value
			m_max.Value = GetSavedValue();
			
			// reset flag
			ResetModified();
		}
		
		//////////////////////////////////////////////////////////
		private void SetModified()
		{
			m_apply.Enabled = true;
		}
		
		//////////////////////////////////////////////////////////
		private void ResetModified()
		{
			// Called after the constructor places the saved value in the control, because that
			// assignment fires ValueChanged and would otherwise leave Apply enabled.
			m_apply.Enabled = false;
		}
		
		//////////////////////////////////////////////////////////
		private int GetSavedValue() 
		{
			// A Guid selects the per-item configuration, and a Guid with no matching item falls
			// through to 1000.
			if (m_guid != "") {
				Microsoft.ManagementConsole.OfficeMaster.Core.Configuration Config = new Microsoft.ManagementConsole.OfficeMaster.Core.Configuration();
				Config.Load();
				
				Microsoft.ManagementConsole.OfficeMaster.Core.MMCUserListItem item = Config.GetItemByUniqueId(m_guid);
				
				if (item != null) {
					return item.MaxUsers;
				}
			} else {
				try {
					RegistryKey 	rk_conf, regk;
					string 			l_p;
					
					// mmc_config
					rk_conf = Registry.CurrentUser;
					l_p = @"Software\Priroza\mmc_config";
					regk = rk_conf.OpenSubKey(l_p);

					// A missing key or a value that is not an int lands in the catch and gives
					// 1000, the same as the control's designer default.
					return (int)regk.GetValue("MaxRecipients");
				
				} catch {
					return 1000;
				}
			}
			return 1000;
		}
		
		//////////////////////////////////////////////////////////
		private bool SetValueToSave(int Value) 
		{
			// The per-item branch saves m_max.Value rather than the Value argument; from OnApply
			// the two are the same.
			if (m_guid != "") {
				Microsoft.ManagementConsole.OfficeMaster.Core.Configuration Config = new Microsoft.ManagementConsole.OfficeMaster.Core.Configuration();
				Config.Load();
				
				Microsoft.ManagementConsole.OfficeMaster.Core.MMCUserListItem item = Config.GetItemByUniqueId(m_guid);
				
				// When no item matches the Guid, nothing is saved and false is returned.
				if (item != null) {
					item.MaxUsers = (int)m_max.Value;
					Config.Save();
					return true;
				}
			} else {
				try {
					RegistryKey 	rk_conf, regk;
					
					// mmc_config
					rk_conf = Registry.CurrentUser;
					// CreateSubKey opens the key or creates it, so the first save works even
					// before the key exists.
					regk = rk_conf.CreateSubKey(@"Software\Priroza\mmc_config");

					regk.SetValue("MaxRecipients", Value);
					return true;
				
				} catch {
					return false;
				}
			}
			return false;
		}
		
		/////////////////////////////////////////////////////////////
		// Max buffer
		private void OnChangeMax(object sender, System.EventArgs e) {
			SetModified();
		}
		
		/////////////////////////////////////////////////////////////
		// OK button
		private void OnOK(object sender, System.EventArgs e) {
			// Applies first, so OK saves even when Apply is already disabled.
			this.OnApply(sender, e);
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/////////////////////////////////////////////////////////////
		// CANCEL button
		private void OnCancel(object sender, System.EventArgs e) {
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/////////////////////////////////////////////////////////////
		// APPLY button
		private void OnApply(object sender, System.EventArgs e) {
			SetValueToSave((int)m_max.Value);
			// Apply is disabled whether or not SetValueToSave reported success.
			ResetModified();
		}
		
		/////////////////////////////////////////////////////////////
		// Dispose
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Forms Designer generated code
		/////////////////////////////////////////////////////////////
		// The Windows Forms Designer
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ADMaxItems));
			this.m_main_tab = new System.Windows.Forms.TabControl();
			this.m_tab_1 = new System.Windows.Forms.TabPage();
			this.m_label_2 = new System.Windows.Forms.Label();
			this.m_max = new System.Windows.Forms.NumericUpDown();
			this.m_label = new System.Windows.Forms.Label();
			this.m_apply = new System.Windows.Forms.Button();
			this.m_cancel = new System.Windows.Forms.Button();
			this.m_ok = new System.Windows.Forms.Button();
			this.m_main_tab.SuspendLayout();
			this.m_tab_1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_max)).BeginInit();
			this.SuspendLayout();
			// 
			// m_main_tab
			// 
			this.m_main_tab.AccessibleDescription = null;
			this.m_main_tab.AccessibleName = null;
			resources.ApplyResources(this.m_main_tab, "m_main_tab");
			this.m_main_tab.BackgroundImage = null;
			this.m_main_tab.Controls.Add(this.m_tab_1);
			this.m_main_tab.Font = null;
			this.m_main_tab.Name = "m_main_tab";
			this.m_main_tab.SelectedIndex = 0;
			// 
			// m_tab_1
			//
			this.m_tab_1.AccessibleDescription = null;
			this.m_tab_1.AccessibleName = null;
			resources.ApplyResources(this.m_tab_1, "m_tab_1");
			this.m_tab_1.BackgroundImage = null;
			this.m_tab_1.Controls.Add(this.m_label_2);
			this.m_tab_1.Controls.Add(this.m_max);
			this.m_tab_1.Controls.Add(this.m_label);
			this.m_tab_1.Font = null;
			this.m_tab_1.Name = "m_tab_1";
			this.m_tab_1.UseVisualStyleBackColor = true;
			// 
			// m_label_2
			// 
			this.m_label_2.AccessibleDescription = null;
			this.m_label_2.AccessibleName = null;
			resources.ApplyResources(this.m_label_2, "m_label_2");
			this.m_label_2.Font = null;
			this.m_label_2.Name = "m_label_2";
			// 
			// m_max
			// 
			this.m_max.AccessibleDescription = null;
			this.m_max.AccessibleName = null;
			resources.ApplyResources(this.m_max, "m_max");
			this.m_max.Font = null;
			this.m_max.Maximum = new decimal(new int[] {
									10000,
									0,
									0,
									0});
			this.m_max.Minimum = new decimal(new int[] {
									100,
									0,
									0,
									0});
			this.m_max.Name = "m_max";
			this.m_max.Value = new decimal(new int[] {
									1000,
									0,
									0,
									0});
			this.m_max.ValueChanged += new System.EventHandler(this.OnChangeMax);
			// 
			// m_label
			// 
			this.m_label.AccessibleDescription = null;
			this.m_label.AccessibleName = null;
			resources.ApplyResources(this.m_label, "m_label");
			this.m_label.Font = null;
			this.m_label.Name = "m_label";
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
			// ADMaxItems
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.m_ok);
			this.Controls.Add(this.m_cancel);
			this.Controls.Add(this.m_apply);
			this.Controls.Add(this.m_main_tab);
			this.Font = null;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ADMaxItems";
			this.m_main_tab.ResumeLayout(false);
			this.m_tab_1.ResumeLayout(false);
			this.m_tab_1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_max)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
