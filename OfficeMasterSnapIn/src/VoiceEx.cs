/*
 * A fixed-size dialog that edits one VoiceExData in place. The constructor copies its six values
 * into text boxes and turns the markers ~M, ~E and ~D into blank text. OK writes every box back
 * and stores a blank box as ~E. Cancel leaves the data untouched. GetData returns the same object
 * that was passed in. A browse button fills the CLI box with a line chosen in CTILineBrowser.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ManagementConsole.Internal;

namespace Microsoft.ManagementConsole.OfficeMaster
{
	public class VoiceEx : System.Windows.Forms.Form
	{
		VoiceExData m_data;

		public VoiceEx(VoiceExData Data)
		{
			m_data=Data;
			InitializeComponent();
			m_cnr.Text=Interpret(m_data.CNR);
			m_cad.Text=Interpret(m_data.CAD);
			m_vip.Text=Interpret(m_data.VIP);
			m_cmp.Text=Interpret(m_data.CMP);
			m_cma.Text=Interpret(m_data.CMA);
			m_cli.Text=Interpret(m_data.CLI);
		}

		/// <summary>
		/// Maps each of the three markers to an empty string so the box shows blank; any other
		/// value passes through unchanged.
		/// </summary>
		string Interpret(string Value)
		{
			if (Value=="~M")	return "";
			if (Value=="~E")	return "";
			if (Value=="~D")	return "";
			return Value;
		}

		public VoiceExData GetData()
		{
			return m_data;
		}
		private void OnCancel(object sender, System.EventArgs e)
		{
			DialogResult=DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Reverse of Interpret, used on save: only an empty box becomes ~E. A value loaded as ~M
		/// or ~D and left blank therefore comes back as ~E.
		/// </summary>
		string Val(string Value)
		{
			string result=Value;
			if (Value == "")	result="~E";
			return result;
		}
		private void OnOK(object sender, System.EventArgs e)
		{
			m_data.CNR=Val(m_cnr.Text);
			m_data.CAD=Val(m_cad.Text);
			m_data.VIP=Val(m_vip.Text);
			m_data.CMP=Val(m_cmp.Text);
			m_data.CMA=Val(m_cma.Text);
			m_data.CLI=Val(m_cli.Text);
			DialogResult=DialogResult.OK;
			Close();
		}


		private void OnBrowseCLI(object sender, System.EventArgs e)
		{
			CTILineBrowser brs = new CTILineBrowser(GlobalServerList.List);
			brs.ServerList=GlobalServerList.List;

			if (brs.ShowDialog((IWin32Window) this) == DialogResult.OK)
			{
				string line=brs.SelectedCTILine;
				// A null selection clears the box.
				if (line != null)
				{
					m_cli.Text=line;
				}
				else
				{
					m_cli.Text="";
				}
			}
			// The browser's server list is written back to the shared global list even when the
			// browser is cancelled.
			GlobalServerList.List=brs.ServerList;
		}



		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label m_label_cma;
		private System.Windows.Forms.Label m_label_cmp;
		private System.Windows.Forms.Label m_label_vip;
		private System.Windows.Forms.Label m_label_cad;
		private System.Windows.Forms.Label m_label_cnr;
		private System.Windows.Forms.TextBox m_cmp;
		private System.Windows.Forms.TextBox m_cnr;
		private System.Windows.Forms.TextBox m_cad;
		private System.Windows.Forms.TextBox m_vip;
		private System.Windows.Forms.TextBox m_cma;
		private System.Windows.Forms.Button m_ok;
		private System.Windows.Forms.Button m_cancel;
		private System.Windows.Forms.TextBox m_cli;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button m_brs_cti;
		
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VoiceEx));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.m_brs_cti = new System.Windows.Forms.Button();
			this.m_cli = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.m_cnr = new System.Windows.Forms.TextBox();
			this.m_cad = new System.Windows.Forms.TextBox();
			this.m_vip = new System.Windows.Forms.TextBox();
			this.m_cma = new System.Windows.Forms.TextBox();
			this.m_cmp = new System.Windows.Forms.TextBox();
			this.m_label_cma = new System.Windows.Forms.Label();
			this.m_label_cmp = new System.Windows.Forms.Label();
			this.m_label_vip = new System.Windows.Forms.Label();
			this.m_label_cad = new System.Windows.Forms.Label();
			this.m_label_cnr = new System.Windows.Forms.Label();
			this.m_ok = new System.Windows.Forms.Button();
			this.m_cancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.SystemColors.ControlLight;
			this.groupBox1.Controls.Add(this.m_brs_cti);
			this.groupBox1.Controls.Add(this.m_cli);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.m_cnr);
			this.groupBox1.Controls.Add(this.m_cad);
			this.groupBox1.Controls.Add(this.m_vip);
			this.groupBox1.Controls.Add(this.m_cma);
			this.groupBox1.Controls.Add(this.m_cmp);
			this.groupBox1.Controls.Add(this.m_label_cma);
			this.groupBox1.Controls.Add(this.m_label_cmp);
			this.groupBox1.Controls.Add(this.m_label_vip);
			this.groupBox1.Controls.Add(this.m_label_cad);
			this.groupBox1.Controls.Add(this.m_label_cnr);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// m_brs_cti
			// 
			resources.ApplyResources(this.m_brs_cti, "m_brs_cti");
			this.m_brs_cti.Name = "m_brs_cti";
			this.m_brs_cti.UseVisualStyleBackColor = true;
			this.m_brs_cti.Click += new System.EventHandler(this.OnBrowseCLI);
			// 
			// m_cli
			// 
			resources.ApplyResources(this.m_cli, "m_cli");
			this.m_cli.Name = "m_cli";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// m_cnr
			// 
			resources.ApplyResources(this.m_cnr, "m_cnr");
			this.m_cnr.Name = "m_cnr";
			// 
			// m_cad
			// 
			resources.ApplyResources(this.m_cad, "m_cad");
			this.m_cad.Name = "m_cad";
			// 
			// m_vip
			// 
			resources.ApplyResources(this.m_vip, "m_vip");
			this.m_vip.Name = "m_vip";
			// 
			// m_cma
			// 
			resources.ApplyResources(this.m_cma, "m_cma");
			this.m_cma.Name = "m_cma";
			// 
			// m_cmp
			// 
			resources.ApplyResources(this.m_cmp, "m_cmp");
			this.m_cmp.Name = "m_cmp";
			// 
			// m_label_cma
			// 
			resources.ApplyResources(this.m_label_cma, "m_label_cma");
			this.m_label_cma.Name = "m_label_cma";
			// 
			// m_label_cmp
			// 
			resources.ApplyResources(this.m_label_cmp, "m_label_cmp");
			this.m_label_cmp.Name = "m_label_cmp";
			// 
			// m_label_vip
			// 
			resources.ApplyResources(this.m_label_vip, "m_label_vip");
			this.m_label_vip.Name = "m_label_vip";
			// 
			// m_label_cad
			// 
			resources.ApplyResources(this.m_label_cad, "m_label_cad");
			this.m_label_cad.Name = "m_label_cad";
			// 
			// m_label_cnr
			// 
			resources.ApplyResources(this.m_label_cnr, "m_label_cnr");
			this.m_label_cnr.Name = "m_label_cnr";
			// 
			// m_ok
			// 
			resources.ApplyResources(this.m_ok, "m_ok");
			this.m_ok.Name = "m_ok";
			this.m_ok.UseVisualStyleBackColor = true;
			this.m_ok.Click += new System.EventHandler(this.OnOK);
			// 
			// m_cancel
			// 
			resources.ApplyResources(this.m_cancel, "m_cancel");
			this.m_cancel.Name = "m_cancel";
			this.m_cancel.UseVisualStyleBackColor = true;
			this.m_cancel.Click += new System.EventHandler(this.OnCancel);
			// 
			// VoiceEx
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_cancel);
			this.Controls.Add(this.m_ok);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VoiceEx";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
