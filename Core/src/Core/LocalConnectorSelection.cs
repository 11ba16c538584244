/*
 * Dialog that lists the gateway sections of one configuration file and returns the ones the user
 * checks. The constructor reads the file's sections through ConfigurationPath and adds a row for
 * each section whose Type is Gatewaynode. OK stays enabled only while a row is checked, and in
 * single-selection mode checking a row clears the others. Pressing OK copies the checked rows'
 * names into CommonNames before the dialog closes, so callers read CommonNames and
 * ConfigurationFile after ShowDialog returns OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.OfficeMaster.Core
{
	public class LocalConnectorSelection : System.Windows.Forms.Form
	{
		/// <summary>
		/// Filled only when OK is pressed, so it stays null if the dialog is cancelled.
		/// </summary>
		private string [] m_chapters;
		private bool m_single_selection = false;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel m_layout_panel;
		private System.Windows.Forms.ListView m_connector_list;
		private System.Windows.Forms.ColumnHeader m_conn_name;
		private System.Windows.Forms.ColumnHeader m_conn_msx;
		private System.Windows.Forms.ColumnHeader m_conn_srv;
		private System.Windows.Forms.Panel m_panel_1;
		private System.Windows.Forms.Button m_help;
		private System.Windows.Forms.Button m_cancel;
		private System.Windows.Forms.Button m_ok;
		private System.Windows.Forms.Panel m_panel_2;
		private System.Windows.Forms.Label m_label;
		private System.Windows.Forms.Label m_filename;
		private System.Windows.Forms.PictureBox pictureBox1;
		private string m_path = "";

		public LocalConnectorSelection(string Path)
		{
			InitializeComponent();
			m_path = Path;
			m_filename.Text = "(" + m_path + ")";

			ImageList list = new ImageList();
			// The single icon matches the ImageIndex 0 that every row uses.
			list.Images.Add(Core.Properties.Resources.Connector_BCS_small_ico);
			m_connector_list.SmallImageList = list;
			this.AddItems ();
		}

		public LocalConnectorSelection (string Path, bool SingleSelection)
		{
			InitializeComponent();
			m_path = Path;
			m_filename.Text = "(" + m_path + ")";
			this.m_single_selection = SingleSelection;

			ImageList list = new ImageList();
			list.Images.Add(Core.Properties.Resources.Connector_BCS_small_ico);
			m_connector_list.SmallImageList = list;
			this.AddItems ();
		}
		private void AddItems ()
		{
			// One ConfigurationPath is reused, switching its section for each chapter before
			// reading Type, Conn and the packed MSX and LOC pairs.
			ConfigurationPath config = new ConfigurationPath (m_path);
			string [] chapters = config.GetChapters();
			foreach (string chapter in chapters)
			{
				config.OpenChapter (chapter);
				if (config.GetAttribute ("Type") == "Gatewaynode")
				{
					BCSConnectorSelectionItem item = new BCSConnectorSelectionItem (config.GetAttribute ("Conn"), config.GetPrirozaAttribute ("MSX"), config.GetPrirozaAttribute ("LOC"));
					m_connector_list.Items.Add (item);
				}
			}
		}

		private void UpdateChapters ()
		{
			// The first pass counts the checked rows to size the array; the second fills it in
			// list order.
			int count = 0;
			foreach (object item in m_connector_list.Items)
			{
				if (((BCSConnectorSelectionItem)item).Checked) count ++;
			}
			m_chapters = new string [count];
			count = 0;
			foreach (BCSConnectorSelectionItem item in m_connector_list.Items)
			{
				if (item.Checked) 
				{
					m_chapters [count] = item.CommonName;
					count++;
				}
			}
		}

		private void OnOK (object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			// Names are gathered before Close, so CommonNames is ready when ShowDialog returns.
			this.UpdateChapters ();
			Close ();
		}

		public string ConfigurationFile
		{
			get
			{
				return m_path;
			}
		}

		public string [] CommonNames
		{
			get
			{
				return m_chapters;
			}
		}

		private void OnItemChecked(object sender, ItemCheckedEventArgs e)
		{
			m_ok.Enabled = false;
			// Unchecking another row raises this handler again for that row; the nested call sees
			// an unchecked item, skips this loop and only recomputes the OK state.
			if (this.m_single_selection && e.Item.Checked)
			{
				foreach (ListViewItem item in m_connector_list.Items)
				{
					if (item != e.Item)
					{
						item.Checked = false;
					}
				}
			}
			// OK ends up enabled exactly when at least one row is checked.
			foreach (object item in m_connector_list.Items)
			{
				ListViewItem item1 = (ListViewItem) item;
				if (item1.Checked)
				{
					m_ok.Enabled = true;
					return;
				}
			}
		}
		#region Windows-Designer
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (disposing && (components != null) )
			{
				components.Dispose ();
			}
			base.Dispose (disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LocalConnectorSelection));
			this.m_layout_panel = new System.Windows.Forms.TableLayoutPanel();
			this.m_connector_list = new System.Windows.Forms.ListView();
			this.m_conn_name = new System.Windows.Forms.ColumnHeader();
			this.m_conn_msx = new System.Windows.Forms.ColumnHeader();
			this.m_conn_srv = new System.Windows.Forms.ColumnHeader();
			this.m_panel_1 = new System.Windows.Forms.Panel();
			this.m_help = new System.Windows.Forms.Button();
			this.m_cancel = new System.Windows.Forms.Button();
			this.m_ok = new System.Windows.Forms.Button();
			this.m_panel_2 = new System.Windows.Forms.Panel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.m_filename = new System.Windows.Forms.Label();
			this.m_label = new System.Windows.Forms.Label();
			this.m_layout_panel.SuspendLayout();
			this.m_panel_1.SuspendLayout();
			this.m_panel_2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// m_layout_panel
			// 
			resources.ApplyResources(this.m_layout_panel, "m_layout_panel");
			this.m_layout_panel.Controls.Add(this.m_connector_list, 0, 1);
			this.m_layout_panel.Controls.Add(this.m_panel_1, 0, 2);
			this.m_layout_panel.Controls.Add(this.m_panel_2, 0, 0);
			this.m_layout_panel.Name = "m_layout_panel";
			// 
			// m_connector_list
			// 
			this.m_connector_list.CheckBoxes = true;
			this.m_connector_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_conn_name,
            this.m_conn_msx,
            this.m_conn_srv});
			resources.ApplyResources(this.m_connector_list, "m_connector_list");
			this.m_connector_list.FullRowSelect = true;
			this.m_connector_list.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("m_connector_list.Groups"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("m_connector_list.Groups1")))});
			this.m_connector_list.HideSelection = false;
			this.m_connector_list.MultiSelect = false;
			this.m_connector_list.Name = "m_connector_list";
			this.m_connector_list.ShowGroups = false;
			this.m_connector_list.UseCompatibleStateImageBehavior = false;
			this.m_connector_list.View = System.Windows.Forms.View.Details;
			this.m_connector_list.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.OnItemChecked);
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
			// m_panel_1
			// 
			this.m_panel_1.Controls.Add(this.m_help);
			this.m_panel_1.Controls.Add(this.m_cancel);
			this.m_panel_1.Controls.Add(this.m_ok);
			resources.ApplyResources(this.m_panel_1, "m_panel_1");
			this.m_panel_1.Name = "m_panel_1";
			// 
			// m_help
			// 
			resources.ApplyResources(this.m_help, "m_help");
			this.m_help.Name = "m_help";
			this.m_help.UseVisualStyleBackColor = true;
			// 
			// m_cancel
			// 
			this.m_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.m_cancel, "m_cancel");
			this.m_cancel.Name = "m_cancel";
			this.m_cancel.UseVisualStyleBackColor = true;
			// 
			// m_ok
			// 
			resources.ApplyResources(this.m_ok, "m_ok");
			this.m_ok.Name = "m_ok";
			this.m_ok.UseVisualStyleBackColor = true;
			this.m_ok.Click += new System.EventHandler(this.OnOK);
			// 
			// m_panel_2
			// 
			this.m_panel_2.Controls.Add(this.pictureBox1);
			this.m_panel_2.Controls.Add(this.m_filename);
			this.m_panel_2.Controls.Add(this.m_label);
			resources.ApplyResources(this.m_panel_2, "m_panel_2");
			this.m_panel_2.Name = "m_panel_2";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = global::Microsoft.ManagementConsole.OfficeMaster.Core.Properties.Resources.Connector_for_BCS;
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// m_filename
			// 
			resources.ApplyResources(this.m_filename, "m_filename");
			this.m_filename.Name = "m_filename";
			// 
			// m_label
			// 
			resources.ApplyResources(this.m_label, "m_label");
			this.m_label.Name = "m_label";
			// 
			// LocalConnectorSelection
			// 
			this.AcceptButton = this.m_ok;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_cancel;
			this.Controls.Add(this.m_layout_panel);
			this.Name = "LocalConnectorSelection";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.m_layout_panel.ResumeLayout(false);
			this.m_panel_1.ResumeLayout(false);
			this.m_panel_2.ResumeLayout(false);
			this.m_panel_2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
	}

	#region Shuffle

	/// <summary>
	/// List row showing the common name as its text, with the two server names as sub-items for the
	/// second and third columns; only CommonName is readable back.
	/// </summary>
	class BCSConnectorSelectionItem : ListViewItem
	{
		private string m_msx = "";
		private string m_loc = "";
		private string m_commonname= "";

		public BCSConnectorSelectionItem (string CommonName, string ExchangeServer, string MessagingServer)
		{
			this.m_commonname = CommonName;
			this.m_msx = ExchangeServer;
			this.m_loc = MessagingServer;
			this.ImageIndex = 0;
			this.Text = CommonName;
			this.SubItems.Add (ExchangeServer);
			this.SubItems.Add (MessagingServer);
		}

		public string CommonName
		{
			get
			{
				return this.m_commonname;
			}
		}
	}
	#endregion

}
