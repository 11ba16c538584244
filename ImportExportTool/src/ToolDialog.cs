/*
 * Runs the modal import/export dialog. Each tab turns its checkboxes into an option bit mask, asks
 * for a file and one of three encodings, and passes these to ADExport or ADImport together with
 * callbacks into this form. Through those callbacks the worker writes to the tab's log, switches
 * the tab's controls off and on, and polls IsPending. IsPending reads the pending flags that the
 * same button sets and clears, so one button both starts and stops a run. Optional directory
 * credentials are loaded from the current user's registry at construction, saved on OK, and used
 * to probe the directory before the om checkboxes are enabled.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.OfficeMaster
{
	/// <summary>
	/// A new instance is created, shown and disposed for each StartToolDialog call, so flags and
	/// logs never carry over between openings.
	/// </summary>
	public class ToolDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Built in the constructor, not in InitializeComponent. Its order of images defines which
		/// index stands for which severity.
		/// </summary>
		private System.Windows.Forms.ImageList m_ilist;
		/// <summary>
		/// True from the click that starts an export until a stop click or
		/// EnableDialogForExport(true) clears it. IsPending(true) returns this value.
		/// </summary>
		private bool m_export_pending = false;
		/// <summary>
		/// Import counterpart of m_export_pending. It is read through IsPending(false).
		/// </summary>
		private bool m_import_pending = false;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button m_ok;
		private System.Windows.Forms.ProgressBar m_progress;
		private System.Windows.Forms.TabControl m_main_tab;
		private System.Windows.Forms.TabPage m_export_page;
		private System.Windows.Forms.TabPage m_import_page;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Label m_export_headline;
		private System.Windows.Forms.PictureBox pictureBox5;
		private System.Windows.Forms.PictureBox pictureBox4;
		private System.Windows.Forms.CheckBox m_export_publicfolders;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.CheckBox m_export_groups;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.CheckBox m_export_pin;
		private System.Windows.Forms.CheckBox m_export_numbers;
		private System.Windows.Forms.CheckBox m_export_names;
		private System.Windows.Forms.PictureBox pictureBox6;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.CheckBox m_export_vox;
		private System.Windows.Forms.CheckBox m_export_sms;
		private System.Windows.Forms.CheckBox m_export_fax;
		private System.Windows.Forms.CheckBox m_export_om;
		private System.Windows.Forms.CheckBox m_export_displayname;
		private System.Windows.Forms.CheckBox m_export_dn;
		private System.Windows.Forms.CheckBox m_export_smtp;
		private System.Windows.Forms.Button m_doexport;
		private System.Windows.Forms.Button m_export_savelog;
		private System.Windows.Forms.Button m_export_defaults;
		private System.Windows.Forms.ListView m_log_export;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.CheckBox m_export_eum;
		private System.Windows.Forms.CheckBox m_import_eum;
		private System.Windows.Forms.Button m_doimport;
		private System.Windows.Forms.Button m_import_savelog;
		private System.Windows.Forms.Button m_import_defaults;
		private System.Windows.Forms.ListView m_log_import;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.CheckBox m_import_pin;
		private System.Windows.Forms.CheckBox m_import_numbers;
		private System.Windows.Forms.CheckBox m_import_names;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.CheckBox m_import_vox;
		private System.Windows.Forms.CheckBox m_import_sms;
		private System.Windows.Forms.CheckBox m_import_fax;
		private System.Windows.Forms.CheckBox m_import_om;
		private System.Windows.Forms.CheckBox m_import_displayname;
		private System.Windows.Forms.CheckBox m_import_dn;
		private System.Windows.Forms.CheckBox m_import_smtp;
		private System.Windows.Forms.CheckBox m_import_publicfolders;
		private System.Windows.Forms.CheckBox m_import_groups;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.PictureBox pictureBox8;
		private System.Windows.Forms.Label m_import_headline;
		private System.Windows.Forms.PictureBox pictureBox9;
		private System.Windows.Forms.PictureBox pictureBox10;
		private System.Windows.Forms.PictureBox pictureBox11;
		private System.Windows.Forms.PictureBox pictureBox12;
		private System.Windows.Forms.PictureBox pictureBox13;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.RadioButton m_import_append;
		private System.Windows.Forms.RadioButton m_import_overwrite;
		private System.Windows.Forms.Label label9;
		/// <summary>
		/// Export base passed unchanged to ADExport. The user can type it, or OnBrowse fills it
		/// with a distinguished name or the placeholder "RootDomain".
		/// </summary>
		private System.Windows.Forms.TextBox m_root_context;
		private System.Windows.Forms.Button m_browse;
		/// <summary>
		/// Read only by OnExport as exporter.Excel. Import has no matching option.
		/// </summary>
		private System.Windows.Forms.CheckBox m_excel;
		private System.Windows.Forms.Panel m_export_panel;
		private System.Windows.Forms.Panel m_import_panel;
		private System.Windows.Forms.Panel m_location_panel;
		private System.Windows.Forms.Label m_lbl_password;
		private System.Windows.Forms.Label m_lbl_username;
		private System.Windows.Forms.Label m_lbl_ad_loc;
		private System.Windows.Forms.TextBox m_password;
		private System.Windows.Forms.TextBox m_username;
		/// <summary>
		/// Decides whether the location fields are enabled and whether credentials go to Fadsi2 and
		/// the browsers. Its CheckedChanged handler is OnChangeLocation.
		/// </summary>
		private System.Windows.Forms.CheckBox m_chk_location;
		private System.Windows.Forms.Label m_lbl_location;
		private System.Windows.Forms.Label m_lbl_dc;
		private System.Windows.Forms.TextBox m_dc;


		/// <summary>
		/// InitializeComponent must run first, because every later step touches controls that it
		/// creates.
		/// </summary>
		public ToolDialog()
		{
			//
			// Erforderlich für die Unterstützung des Windows Forms-Designers
			//
			InitializeComponent();
		
			// 17x17 images at 4-bit color, with white drawn as transparent.
			m_ilist = new System.Windows.Forms.ImageList();
			m_ilist.ImageSize = new Size(17,17);
			m_ilist.ColorDepth = System.Windows.Forms.ColorDepth.Depth4Bit;
			m_ilist.TransparentColor = Color.White;
			// Indices 0 to 3 match LogType values 0 to 3, so the log methods can pass (int)Type
			// straight through as the image index.
			m_ilist.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.info);
			m_ilist.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.warning);
			m_ilist.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.error);
			m_ilist.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.empty);
			
			// Both log lists share one image list. The order of the Add calls above fixes the icon
			// indices that SaveLogFile relies on.
			m_log_export.SmallImageList = m_ilist;
			m_log_import.SmallImageList = m_ilist;

			// The defaults are applied first, and then the PIN, DN and OfficeMaster boxes are
			// disabled. OfficeMaster can be re-enabled only by OnChangeLocation.
			OnImportDefaults(null, null);
			// Both defaults handlers ignore their arguments, so passing null is enough here.
			OnExportDefaults(null, null);
			
			// The defaults leave DN checked and PIN and om unchecked. Once disabled, DN is fixed
			// on and the other two are fixed off, because a disabled box still reports its Checked
			// state to the options builders.
			m_export_pin.Enabled = false;
			m_import_pin.Enabled = false;

			m_export_dn.Enabled = false;
			m_import_dn.Enabled = false;

			m_export_om.Enabled = false;
			m_import_om.Enabled = false;

			// The stored location must be loaded before OnChangeLocation runs so that the
			// directory check uses the saved credentials. Setting m_chk_location.Checked to true
			// inside ConfigureLocation also raises CheckedChanged. The explicit call covers the
			// case where it stays unchecked.
			ConfigureLocation();
			OnChangeLocation(null, null);
		}

		/// <summary>
		/// Restores the location panel from the current user's registry. Any exception, including
		/// an InvalidCastException when a value has the wrong type, is swallowed and leaves the
		/// controls as they were.
		/// </summary>
		private void ConfigureLocation()
		{
			try
			{
				Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Priroza\\mmc_config\\exporter");

				CSVarCrypt cr = new CSVarCrypt();
								
				// If the key does not exist, OpenSubKey returns null and the first GetValue
				// throws. The empty catch then leaves the form at its designer state.
				int use_dc         = (int)           key.GetValue("AD_useDC",0);
				string dc          = (string)        key.GetValue("AD_DC","");
				string username    = (string)        key.GetValue("AD_Username","");
				string password    = (string)        key.GetValue("AD_Password","");

				if (password != null)
				{
					password  = cr.Decode(password);
				}


				// The stored credentials are applied only when a user name exists and the use-DC
				// flag is non-zero. Otherwise the location panel stays unchecked and empty.
				if (username != null && username != "" && use_dc != 0)
				{
					// Checked is set before the text boxes are filled. The OnChangeLocation that
					// this raises therefore sees m_username as it was before this method and
					// probes without the loaded credentials. The constructor's later explicit call
					// probes again with them.
					m_chk_location.Checked = true;

					m_username.Text  = username;
					m_password.Text  = password;
					if (dc != null)
						m_dc.Text        = dc;
				}

				// Reached only on the success path. An exception above skips the Close call.
				key.Close();
			}
			catch
			{}
		}

		/// <summary>
		/// CreateSubKey opens or creates the key. Failures are swallowed, so closing with OK never
		/// reports a save error.
		/// </summary>
		private void SaveLocation()
		{
			try
			{
				Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\Priroza\\mmc_config\\exporter");
				CSVarCrypt cr = new CSVarCrypt();

				// The check state is stored as 1 or 0, because ConfigureLocation reads AD_useDC as
				// an int.
				key.SetValue("AD_useDC", m_chk_location.Checked ? 1 : 0);
				// The fields are written even when the box is unchecked. ConfigureLocation ignores
				// them on the next opening unless AD_useDC is non-zero and a user name is stored.
				key.SetValue("AD_DC",       m_dc.Text);
				key.SetValue("AD_Username", m_username.Text);
				// The password is written through CSVarCrypt.Encode, and ConfigureLocation reads
				// it back with Decode. Both sides must use the same scheme.
				key.SetValue("AD_Password", cr.Encode(m_password.Text));

				key.Close();
			}
			catch
			{}
		}

		/// <summary>
		/// Aktiviert oder deaktiviert den Dialog für Export. Eine typische Verwendung ist die Deaktivierung des UIs
		/// während eines Exports.
		/// </summary>
		/// <param name="Enable">Bool-Wert zwischen wahr und falsch.</param>
		public void EnableDialogForExport(bool Enable)
		{
			// The other tab is disabled while an export runs, so an import cannot start in
			// parallel. The export button itself stays usable as the stop button.
			m_export_panel.Enabled = Enable;
			m_import_page.Enabled = Enable;

			m_ok.Enabled = Enable;
			m_export_defaults.Enabled = Enable;
			m_export_savelog.Enabled = Enable;
	
			if (Enable)
			{
				m_doexport.Text = "&Export";
				// Re-enabling the dialog also clears the pending flag, so the next click starts a
				// new export.
				m_export_pending = false;
				// A stop click in OnExport disables this button, so re-enabling the dialog must
				// turn it back on.
				m_doexport.Enabled = true;
			}
			else
			{
				m_doexport.Text = "&Stop Export";
			}
		}


		/// <summary>
		/// Aktiviert oder deaktiviert den Dialog für Import. Eine typische Verwendung ist die Deaktivierung des UIs
		/// während eines Imports.
		/// </summary>
		/// <param name="Enable">Bool-Wert zwischen wahr und falsch.</param>
		public void EnableDialogForImport(bool Enable)
		{
			// The export tab is disabled while an import runs. The import button stays usable as
			// the stop button.
			m_import_panel.Enabled = Enable;
			m_export_page.Enabled = Enable;

			m_ok.Enabled = Enable;
			m_import_defaults.Enabled = Enable;
			m_import_savelog.Enabled = Enable;

			if (Enable)
			{
				m_doimport.Text = "&Import";
				// Re-enabling the dialog also clears the pending flag, so the next click starts a
				// new import.
				m_import_pending = false;
				// Turns the button back on after a stop click in OnImport disabled it.
				m_doimport.Enabled = true;
			}
			else
			{
				m_doimport.Text = "&Stop Import";
			}
		}


		/// <summary>
		/// Anforderung, dass BIsPending-Objekt dieser Dialogklasse davon informiert wird, ob wieder autorisiert wurde,
		/// dass Exportieren oder Importieren wieder aufgenommen werden darf. Mit dieser Funktion wird ebenfalls bestimmt,
		/// ob der Export oder Import unterbrochen werden soll.
		/// </summary>
		/// <param name="export">Ein Boolean-Wert zwischen wahr und falsch, der zwischen Export und Import entscheidet.</param>
		/// <returns>Wahr, wenn ein Export bzw. Import noch im Gange ist.</returns>
		public bool IsPending(bool export)
		{
			// This is passed to the exporter and importer as their GetPendingType callback. A
			// false result tells them to stop.
			if (export)
			{
				return m_export_pending;
			}
			else
			{
				return m_import_pending;
			}
		}


		/// <summary>
		/// Holt sich umgehend den String eines Objekts, falls vorhanden, aus den Ressourcen unseres OfficeMaster, nicht aber der MMC selbst.
		/// </summary>
		/// <param name="str">Die Namen-ID des Strings.</param>
		/// <returns> Ein jeder beliebiger String.</returns>
		public string GetString(string str)
		{
			// The satellite resources are tried first and the local Properties resources second.
			// If both lookups throw, the result is "<?>".
			System.Resources.ResourceManager mgr        = new System.Resources.ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", this.GetType().Assembly);
			System.Resources.ResourceManager mgr_local  = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;

			try
			{
				// This throws MissingManifestResourceException when the satellite base name has no
				// embedded resources, and that exception is what reaches the fallback.
				return mgr.GetString(str);
			}
			catch
			{
				try
				{
					return mgr_local.GetString(str);
				}
				catch
				{
					return "<?>";
				}
			}
		}

		/// <summary>
		/// Fügt unserem Exportprotokoll einen Eintrag hinzu.
		/// </summary>
		/// <param name="Type">Log-Typ</param>
		/// <param name="Text">Zu loggender Text.</param>
		public void AddExportLogText(LogType Type, string Text)
		{
			// Text must not be null, because its Length is read below. The LogType value doubles
			// as the image index into m_ilist.
			int type = (int)Type;

			// An empty line is shown with the blank icon (index 3), so a spacer row carries no
			// info symbol.
			if (Text.Length == 0)
			{
				type = (int)LogType.LogTypeEmpty;
			}

			// Add(text, imageIndex) appends the row at the end and returns the new item.
			ListViewItem item = m_log_export.Items.Add(Text,type);

			try
			{
				if (item != null)
				{
					// Scrolls the new row into view so the latest message stays visible. A failure
					// here is ignored and does not affect the added row.
					m_log_export.EnsureVisible(item.Index);
				}
			}
			catch{}
		}


		/// <summary>
		/// Fügt unserem Importprotokoll einen Eintrag hinzu.
		/// </summary>
		/// <param name="Type">Log-Typ</param>
		/// <param name="Text">Zu loggender Text.</param>
		public void AddImportLogText(LogType Type, string Text)
		{
			// Same rules as AddExportLogText: Text must be non-null, and the enum value is used as
			// the image index.
			int type = (int)Type;

			// An empty line is shown with the blank icon, matching the export log.
			if (Text.Length == 0)
			{
				type = (int)LogType.LogTypeEmpty;
			}

			ListViewItem item = m_log_import.Items.Add(Text,type);

			try
			{
				if (item != null)
				{
					m_log_import.EnsureVisible(item.Index);
				}
			}
			catch{}
		}
		

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. Der Inhalt der Methode darf
		/// nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolDialog));
			this.m_ok = new System.Windows.Forms.Button();
			this.m_progress = new System.Windows.Forms.ProgressBar();
			this.m_main_tab = new System.Windows.Forms.TabControl();
			this.m_export_page = new System.Windows.Forms.TabPage();
			this.m_export_panel = new System.Windows.Forms.Panel();
			this.m_excel = new System.Windows.Forms.CheckBox();
			this.m_browse = new System.Windows.Forms.Button();
			this.label9 = new System.Windows.Forms.Label();
			this.m_root_context = new System.Windows.Forms.TextBox();
			this.m_export_eum = new System.Windows.Forms.CheckBox();
			this.m_export_pin = new System.Windows.Forms.CheckBox();
			this.m_export_numbers = new System.Windows.Forms.CheckBox();
			this.m_export_names = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.m_export_vox = new System.Windows.Forms.CheckBox();
			this.m_export_sms = new System.Windows.Forms.CheckBox();
			this.m_export_fax = new System.Windows.Forms.CheckBox();
			this.m_export_om = new System.Windows.Forms.CheckBox();
			this.m_export_displayname = new System.Windows.Forms.CheckBox();
			this.m_export_dn = new System.Windows.Forms.CheckBox();
			this.m_export_smtp = new System.Windows.Forms.CheckBox();
			this.m_export_publicfolders = new System.Windows.Forms.CheckBox();
			this.m_export_groups = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.pictureBox4 = new System.Windows.Forms.PictureBox();
			this.pictureBox5 = new System.Windows.Forms.PictureBox();
			this.pictureBox6 = new System.Windows.Forms.PictureBox();
			this.m_doexport = new System.Windows.Forms.Button();
			this.m_export_savelog = new System.Windows.Forms.Button();
			this.m_export_defaults = new System.Windows.Forms.Button();
			this.m_log_export = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.m_export_headline = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.m_import_page = new System.Windows.Forms.TabPage();
			this.m_import_panel = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.m_import_append = new System.Windows.Forms.RadioButton();
			this.m_import_overwrite = new System.Windows.Forms.RadioButton();
			this.m_import_eum = new System.Windows.Forms.CheckBox();
			this.m_import_pin = new System.Windows.Forms.CheckBox();
			this.m_import_numbers = new System.Windows.Forms.CheckBox();
			this.m_import_names = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.m_import_vox = new System.Windows.Forms.CheckBox();
			this.m_import_sms = new System.Windows.Forms.CheckBox();
			this.m_import_fax = new System.Windows.Forms.CheckBox();
			this.m_import_om = new System.Windows.Forms.CheckBox();
			this.m_import_displayname = new System.Windows.Forms.CheckBox();
			this.m_import_dn = new System.Windows.Forms.CheckBox();
			this.m_import_smtp = new System.Windows.Forms.CheckBox();
			this.m_import_publicfolders = new System.Windows.Forms.CheckBox();
			this.m_import_groups = new System.Windows.Forms.CheckBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.pictureBox8 = new System.Windows.Forms.PictureBox();
			this.pictureBox10 = new System.Windows.Forms.PictureBox();
			this.pictureBox11 = new System.Windows.Forms.PictureBox();
			this.pictureBox12 = new System.Windows.Forms.PictureBox();
			this.pictureBox13 = new System.Windows.Forms.PictureBox();
			this.m_doimport = new System.Windows.Forms.Button();
			this.m_import_savelog = new System.Windows.Forms.Button();
			this.m_import_defaults = new System.Windows.Forms.Button();
			this.m_log_import = new System.Windows.Forms.ListView();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.m_import_headline = new System.Windows.Forms.Label();
			this.pictureBox9 = new System.Windows.Forms.PictureBox();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.m_location_panel = new System.Windows.Forms.Panel();
			this.m_chk_location = new System.Windows.Forms.CheckBox();
			this.m_lbl_location = new System.Windows.Forms.Label();
			this.m_lbl_dc = new System.Windows.Forms.Label();
			this.m_dc = new System.Windows.Forms.TextBox();
			this.m_lbl_password = new System.Windows.Forms.Label();
			this.m_lbl_username = new System.Windows.Forms.Label();
			this.m_lbl_ad_loc = new System.Windows.Forms.Label();
			this.m_password = new System.Windows.Forms.TextBox();
			this.m_username = new System.Windows.Forms.TextBox();
			this.m_main_tab.SuspendLayout();
			this.m_export_page.SuspendLayout();
			this.m_export_panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.m_import_page.SuspendLayout();
			this.m_import_panel.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox13)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).BeginInit();
			this.m_location_panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_ok
			// 
			resources.ApplyResources(this.m_ok, "m_ok");
			this.m_ok.Name = "m_ok";
			this.m_ok.UseVisualStyleBackColor = true;
			this.m_ok.Click += new System.EventHandler(this.OnOK);
			// 
			// m_progress
			// 
			resources.ApplyResources(this.m_progress, "m_progress");
			this.m_progress.Name = "m_progress";
			// 
			// m_main_tab
			// 
			resources.ApplyResources(this.m_main_tab, "m_main_tab");
			this.m_main_tab.Controls.Add(this.m_export_page);
			this.m_main_tab.Controls.Add(this.m_import_page);
			this.m_main_tab.HotTrack = true;
			this.m_main_tab.Name = "m_main_tab";
			this.m_main_tab.SelectedIndex = 0;
			// 
			// m_export_page
			// 
			resources.ApplyResources(this.m_export_page, "m_export_page");
			this.m_export_page.Controls.Add(this.m_export_panel);
			this.m_export_page.Controls.Add(this.m_doexport);
			this.m_export_page.Controls.Add(this.m_export_savelog);
			this.m_export_page.Controls.Add(this.m_export_defaults);
			this.m_export_page.Controls.Add(this.m_log_export);
			this.m_export_page.Controls.Add(this.m_export_headline);
			this.m_export_page.Controls.Add(this.pictureBox1);
			this.m_export_page.Name = "m_export_page";
			this.m_export_page.UseVisualStyleBackColor = true;
			// 
			// m_export_panel
			// 
			resources.ApplyResources(this.m_export_panel, "m_export_panel");
			this.m_export_panel.Controls.Add(this.m_excel);
			this.m_export_panel.Controls.Add(this.m_browse);
			this.m_export_panel.Controls.Add(this.label9);
			this.m_export_panel.Controls.Add(this.m_root_context);
			this.m_export_panel.Controls.Add(this.m_export_eum);
			this.m_export_panel.Controls.Add(this.m_export_pin);
			this.m_export_panel.Controls.Add(this.m_export_numbers);
			this.m_export_panel.Controls.Add(this.m_export_names);
			this.m_export_panel.Controls.Add(this.label4);
			this.m_export_panel.Controls.Add(this.label5);
			this.m_export_panel.Controls.Add(this.m_export_vox);
			this.m_export_panel.Controls.Add(this.m_export_sms);
			this.m_export_panel.Controls.Add(this.m_export_fax);
			this.m_export_panel.Controls.Add(this.m_export_om);
			this.m_export_panel.Controls.Add(this.m_export_displayname);
			this.m_export_panel.Controls.Add(this.m_export_dn);
			this.m_export_panel.Controls.Add(this.m_export_smtp);
			this.m_export_panel.Controls.Add(this.m_export_publicfolders);
			this.m_export_panel.Controls.Add(this.m_export_groups);
			this.m_export_panel.Controls.Add(this.label3);
			this.m_export_panel.Controls.Add(this.label2);
			this.m_export_panel.Controls.Add(this.pictureBox2);
			this.m_export_panel.Controls.Add(this.pictureBox3);
			this.m_export_panel.Controls.Add(this.pictureBox4);
			this.m_export_panel.Controls.Add(this.pictureBox5);
			this.m_export_panel.Controls.Add(this.pictureBox6);
			this.m_export_panel.Name = "m_export_panel";
			// 
			// m_excel
			// 
			resources.ApplyResources(this.m_excel, "m_excel");
			this.m_excel.Name = "m_excel";
			this.m_excel.UseVisualStyleBackColor = true;
			// 
			// m_browse
			// 
			resources.ApplyResources(this.m_browse, "m_browse");
			this.m_browse.Name = "m_browse";
			this.m_browse.UseVisualStyleBackColor = true;
			this.m_browse.Click += new System.EventHandler(this.OnBrowse);
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// m_root_context
			// 
			resources.ApplyResources(this.m_root_context, "m_root_context");
			this.m_root_context.Name = "m_root_context";
			// 
			// m_export_eum
			// 
			resources.ApplyResources(this.m_export_eum, "m_export_eum");
			this.m_export_eum.Name = "m_export_eum";
			this.m_export_eum.UseVisualStyleBackColor = true;
			// 
			// m_export_pin
			// 
			resources.ApplyResources(this.m_export_pin, "m_export_pin");
			this.m_export_pin.Name = "m_export_pin";
			this.m_export_pin.UseVisualStyleBackColor = true;
			// 
			// m_export_numbers
			// 
			resources.ApplyResources(this.m_export_numbers, "m_export_numbers");
			this.m_export_numbers.Name = "m_export_numbers";
			this.m_export_numbers.UseVisualStyleBackColor = true;
			// 
			// m_export_names
			// 
			resources.ApplyResources(this.m_export_names, "m_export_names");
			this.m_export_names.Name = "m_export_names";
			this.m_export_names.UseVisualStyleBackColor = true;
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// m_export_vox
			// 
			resources.ApplyResources(this.m_export_vox, "m_export_vox");
			this.m_export_vox.Name = "m_export_vox";
			this.m_export_vox.UseVisualStyleBackColor = true;
			// 
			// m_export_sms
			// 
			resources.ApplyResources(this.m_export_sms, "m_export_sms");
			this.m_export_sms.Name = "m_export_sms";
			this.m_export_sms.UseVisualStyleBackColor = true;
			// 
			// m_export_fax
			// 
			resources.ApplyResources(this.m_export_fax, "m_export_fax");
			this.m_export_fax.Name = "m_export_fax";
			this.m_export_fax.UseVisualStyleBackColor = true;
			// 
			// m_export_om
			// 
			resources.ApplyResources(this.m_export_om, "m_export_om");
			this.m_export_om.Name = "m_export_om";
			this.m_export_om.UseVisualStyleBackColor = true;
			// 
			// m_export_displayname
			// 
			resources.ApplyResources(this.m_export_displayname, "m_export_displayname");
			this.m_export_displayname.Name = "m_export_displayname";
			this.m_export_displayname.UseVisualStyleBackColor = true;
			// 
			// m_export_dn
			// 
			resources.ApplyResources(this.m_export_dn, "m_export_dn");
			this.m_export_dn.Name = "m_export_dn";
			this.m_export_dn.UseVisualStyleBackColor = true;
			// 
			// m_export_smtp
			// 
			resources.ApplyResources(this.m_export_smtp, "m_export_smtp");
			this.m_export_smtp.Name = "m_export_smtp";
			this.m_export_smtp.UseVisualStyleBackColor = true;
			// 
			// m_export_publicfolders
			// 
			resources.ApplyResources(this.m_export_publicfolders, "m_export_publicfolders");
			this.m_export_publicfolders.Name = "m_export_publicfolders";
			this.m_export_publicfolders.UseVisualStyleBackColor = true;
			// 
			// m_export_groups
			// 
			resources.ApplyResources(this.m_export_groups, "m_export_groups");
			this.m_export_groups.Name = "m_export_groups";
			this.m_export_groups.UseVisualStyleBackColor = true;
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
			// pictureBox2
			// 
			resources.ApplyResources(this.pictureBox2, "pictureBox2");
			this.pictureBox2.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.TabStop = false;
			// 
			// pictureBox3
			// 
			resources.ApplyResources(this.pictureBox3, "pictureBox3");
			this.pictureBox3.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.TabStop = false;
			// 
			// pictureBox4
			// 
			resources.ApplyResources(this.pictureBox4, "pictureBox4");
			this.pictureBox4.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
			this.pictureBox4.Name = "pictureBox4";
			this.pictureBox4.TabStop = false;
			// 
			// pictureBox5
			// 
			resources.ApplyResources(this.pictureBox5, "pictureBox5");
			this.pictureBox5.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
			this.pictureBox5.Name = "pictureBox5";
			this.pictureBox5.TabStop = false;
			// 
			// pictureBox6
			// 
			resources.ApplyResources(this.pictureBox6, "pictureBox6");
			this.pictureBox6.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
			this.pictureBox6.Name = "pictureBox6";
			this.pictureBox6.TabStop = false;
			// 
			// m_doexport
			// 
			resources.ApplyResources(this.m_doexport, "m_doexport");
			this.m_doexport.Name = "m_doexport";
			this.m_doexport.UseVisualStyleBackColor = true;
			this.m_doexport.Click += new System.EventHandler(this.OnExport);
			// 
			// m_export_savelog
			// 
			resources.ApplyResources(this.m_export_savelog, "m_export_savelog");
			this.m_export_savelog.Name = "m_export_savelog";
			this.m_export_savelog.UseVisualStyleBackColor = true;
			this.m_export_savelog.Click += new System.EventHandler(this.SaveExportLog);
			// 
			// m_export_defaults
			// 
			resources.ApplyResources(this.m_export_defaults, "m_export_defaults");
			this.m_export_defaults.Name = "m_export_defaults";
			this.m_export_defaults.UseVisualStyleBackColor = true;
			this.m_export_defaults.Click += new System.EventHandler(this.OnExportDefaults);
			// 
			// m_log_export
			// 
			resources.ApplyResources(this.m_log_export, "m_log_export");
			this.m_log_export.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
			this.m_log_export.FullRowSelect = true;
			this.m_log_export.HideSelection = false;
			this.m_log_export.MultiSelect = false;
			this.m_log_export.Name = "m_log_export";
			this.m_log_export.UseCompatibleStateImageBehavior = false;
			this.m_log_export.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// m_export_headline
			// 
			resources.ApplyResources(this.m_export_headline, "m_export_headline");
			this.m_export_headline.ForeColor = System.Drawing.Color.Blue;
			this.m_export_headline.Name = "m_export_headline";
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.import;
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// m_import_page
			// 
			resources.ApplyResources(this.m_import_page, "m_import_page");
			this.m_import_page.Controls.Add(this.m_import_panel);
			this.m_import_page.Controls.Add(this.m_doimport);
			this.m_import_page.Controls.Add(this.m_import_savelog);
			this.m_import_page.Controls.Add(this.m_import_defaults);
			this.m_import_page.Controls.Add(this.m_log_import);
			this.m_import_page.Controls.Add(this.m_import_headline);
			this.m_import_page.Controls.Add(this.pictureBox9);
			this.m_import_page.Name = "m_import_page";
			this.m_import_page.UseVisualStyleBackColor = true;
			// 
			// m_import_panel
			// 
			resources.ApplyResources(this.m_import_panel, "m_import_panel");
			this.m_import_panel.Controls.Add(this.panel1);
			this.m_import_panel.Controls.Add(this.m_import_eum);
			this.m_import_panel.Controls.Add(this.m_import_pin);
			this.m_import_panel.Controls.Add(this.m_import_numbers);
			this.m_import_panel.Controls.Add(this.m_import_names);
			this.m_import_panel.Controls.Add(this.label1);
			this.m_import_panel.Controls.Add(this.label6);
			this.m_import_panel.Controls.Add(this.m_import_vox);
			this.m_import_panel.Controls.Add(this.m_import_sms);
			this.m_import_panel.Controls.Add(this.m_import_fax);
			this.m_import_panel.Controls.Add(this.m_import_om);
			this.m_import_panel.Controls.Add(this.m_import_displayname);
			this.m_import_panel.Controls.Add(this.m_import_dn);
			this.m_import_panel.Controls.Add(this.m_import_smtp);
			this.m_import_panel.Controls.Add(this.m_import_publicfolders);
			this.m_import_panel.Controls.Add(this.m_import_groups);
			this.m_import_panel.Controls.Add(this.label7);
			this.m_import_panel.Controls.Add(this.label8);
			this.m_import_panel.Controls.Add(this.pictureBox8);
			this.m_import_panel.Controls.Add(this.pictureBox10);
			this.m_import_panel.Controls.Add(this.pictureBox11);
			this.m_import_panel.Controls.Add(this.pictureBox12);
			this.m_import_panel.Controls.Add(this.pictureBox13);
			this.m_import_panel.Name = "m_import_panel";
			// 
			// panel1
			// 
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Controls.Add(this.m_import_append);
			this.panel1.Controls.Add(this.m_import_overwrite);
			this.panel1.Name = "panel1";
			// 
			// m_import_append
			// 
			resources.ApplyResources(this.m_import_append, "m_import_append");
			this.m_import_append.Name = "m_import_append";
			this.m_import_append.UseVisualStyleBackColor = true;
			// 
			// m_import_overwrite
			// 
			resources.ApplyResources(this.m_import_overwrite, "m_import_overwrite");
			this.m_import_overwrite.Checked = true;
			this.m_import_overwrite.Name = "m_import_overwrite";
			this.m_import_overwrite.TabStop = true;
			this.m_import_overwrite.UseVisualStyleBackColor = true;
			// 
			// m_import_eum
			// 
			resources.ApplyResources(this.m_import_eum, "m_import_eum");
			this.m_import_eum.Name = "m_import_eum";
			this.m_import_eum.UseVisualStyleBackColor = true;
			// 
			// m_import_pin
			// 
			resources.ApplyResources(this.m_import_pin, "m_import_pin");
			this.m_import_pin.Name = "m_import_pin";
			this.m_import_pin.UseVisualStyleBackColor = true;
			// 
			// m_import_numbers
			// 
			resources.ApplyResources(this.m_import_numbers, "m_import_numbers");
			this.m_import_numbers.Name = "m_import_numbers";
			this.m_import_numbers.UseVisualStyleBackColor = true;
			// 
			// m_import_names
			// 
			resources.ApplyResources(this.m_import_names, "m_import_names");
			this.m_import_names.Name = "m_import_names";
			this.m_import_names.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// m_import_vox
			// 
			resources.ApplyResources(this.m_import_vox, "m_import_vox");
			this.m_import_vox.Name = "m_import_vox";
			this.m_import_vox.UseVisualStyleBackColor = true;
			// 
			// m_import_sms
			// 
			resources.ApplyResources(this.m_import_sms, "m_import_sms");
			this.m_import_sms.Name = "m_import_sms";
			this.m_import_sms.UseVisualStyleBackColor = true;
			// 
			// m_import_fax
			// 
			resources.ApplyResources(this.m_import_fax, "m_import_fax");
			this.m_import_fax.Name = "m_import_fax";
			this.m_import_fax.UseVisualStyleBackColor = true;
			// 
			// m_import_om
			// 
			resources.ApplyResources(this.m_import_om, "m_import_om");
			this.m_import_om.Name = "m_import_om";
			this.m_import_om.UseVisualStyleBackColor = true;
			// 
			// m_import_displayname
			// 
			resources.ApplyResources(this.m_import_displayname, "m_import_displayname");
			this.m_import_displayname.Name = "m_import_displayname";
			this.m_import_displayname.UseVisualStyleBackColor = true;
			// 
			// m_import_dn
			// 
			resources.ApplyResources(this.m_import_dn, "m_import_dn");
			this.m_import_dn.Name = "m_import_dn";
			this.m_import_dn.UseVisualStyleBackColor = true;
			// 
			// m_import_smtp
			// 
			resources.ApplyResources(this.m_import_smtp, "m_import_smtp");
			this.m_import_smtp.Name = "m_import_smtp";
			this.m_import_smtp.UseVisualStyleBackColor = true;
			// 
			// m_import_publicfolders
			// 
			resources.ApplyResources(this.m_import_publicfolders, "m_import_publicfolders");
			this.m_import_publicfolders.Name = "m_import_publicfolders";
			this.m_import_publicfolders.UseVisualStyleBackColor = true;
			// 
			// m_import_groups
			// 
			resources.ApplyResources(this.m_import_groups, "m_import_groups");
			this.m_import_groups.Name = "m_import_groups";
			this.m_import_groups.UseVisualStyleBackColor = true;
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// pictureBox8
			// 
			resources.ApplyResources(this.pictureBox8, "pictureBox8");
			this.pictureBox8.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
			this.pictureBox8.Name = "pictureBox8";
			this.pictureBox8.TabStop = false;
			// 
			// pictureBox10
			// 
			resources.ApplyResources(this.pictureBox10, "pictureBox10");
			this.pictureBox10.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
			this.pictureBox10.Name = "pictureBox10";
			this.pictureBox10.TabStop = false;
			// 
			// pictureBox11
			// 
			resources.ApplyResources(this.pictureBox11, "pictureBox11");
			this.pictureBox11.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
			this.pictureBox11.Name = "pictureBox11";
			this.pictureBox11.TabStop = false;
			// 
			// pictureBox12
			// 
			resources.ApplyResources(this.pictureBox12, "pictureBox12");
			this.pictureBox12.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
			this.pictureBox12.Name = "pictureBox12";
			this.pictureBox12.TabStop = false;
			// 
			// pictureBox13
			// 
			resources.ApplyResources(this.pictureBox13, "pictureBox13");
			this.pictureBox13.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
			this.pictureBox13.Name = "pictureBox13";
			this.pictureBox13.TabStop = false;
			// 
			// m_doimport
			// 
			resources.ApplyResources(this.m_doimport, "m_doimport");
			this.m_doimport.Name = "m_doimport";
			this.m_doimport.UseVisualStyleBackColor = true;
			this.m_doimport.Click += new System.EventHandler(this.OnImport);
			// 
			// m_import_savelog
			// 
			resources.ApplyResources(this.m_import_savelog, "m_import_savelog");
			this.m_import_savelog.Name = "m_import_savelog";
			this.m_import_savelog.UseVisualStyleBackColor = true;
			this.m_import_savelog.Click += new System.EventHandler(this.SaveImportLog);
			// 
			// m_import_defaults
			// 
			resources.ApplyResources(this.m_import_defaults, "m_import_defaults");
			this.m_import_defaults.Name = "m_import_defaults";
			this.m_import_defaults.UseVisualStyleBackColor = true;
			this.m_import_defaults.Click += new System.EventHandler(this.OnImportDefaults);
			// 
			// m_log_import
			// 
			resources.ApplyResources(this.m_log_import, "m_log_import");
			this.m_log_import.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3});
			this.m_log_import.FullRowSelect = true;
			this.m_log_import.HideSelection = false;
			this.m_log_import.MultiSelect = false;
			this.m_log_import.Name = "m_log_import";
			this.m_log_import.UseCompatibleStateImageBehavior = false;
			this.m_log_import.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader3
			// 
			resources.ApplyResources(this.columnHeader3, "columnHeader3");
			// 
			// m_import_headline
			// 
			resources.ApplyResources(this.m_import_headline, "m_import_headline");
			this.m_import_headline.ForeColor = System.Drawing.Color.Blue;
			this.m_import_headline.Name = "m_import_headline";
			// 
			// pictureBox9
			// 
			resources.ApplyResources(this.pictureBox9, "pictureBox9");
			this.pictureBox9.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.import;
			this.pictureBox9.Name = "pictureBox9";
			this.pictureBox9.TabStop = false;
			// 
			// columnHeader2
			// 
			resources.ApplyResources(this.columnHeader2, "columnHeader2");
			// 
			// m_location_panel
			// 
			resources.ApplyResources(this.m_location_panel, "m_location_panel");
			this.m_location_panel.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.m_location_panel.Controls.Add(this.m_chk_location);
			this.m_location_panel.Controls.Add(this.m_lbl_location);
			this.m_location_panel.Controls.Add(this.m_lbl_dc);
			this.m_location_panel.Controls.Add(this.m_dc);
			this.m_location_panel.Controls.Add(this.m_lbl_password);
			this.m_location_panel.Controls.Add(this.m_lbl_username);
			this.m_location_panel.Controls.Add(this.m_lbl_ad_loc);
			this.m_location_panel.Controls.Add(this.m_password);
			this.m_location_panel.Controls.Add(this.m_username);
			this.m_location_panel.Name = "m_location_panel";
			// 
			// m_chk_location
			// 
			resources.ApplyResources(this.m_chk_location, "m_chk_location");
			this.m_chk_location.Name = "m_chk_location";
			this.m_chk_location.UseVisualStyleBackColor = true;
			this.m_chk_location.CheckedChanged += new System.EventHandler(this.OnChangeLocation);
			// 
			// m_lbl_location
			// 
			resources.ApplyResources(this.m_lbl_location, "m_lbl_location");
			this.m_lbl_location.Name = "m_lbl_location";
			// 
			// m_lbl_dc
			// 
			resources.ApplyResources(this.m_lbl_dc, "m_lbl_dc");
			this.m_lbl_dc.Name = "m_lbl_dc";
			// 
			// m_dc
			// 
			resources.ApplyResources(this.m_dc, "m_dc");
			this.m_dc.Name = "m_dc";
			this.m_dc.TextChanged += new System.EventHandler(this.OnChangeDC);
			// 
			// m_lbl_password
			// 
			resources.ApplyResources(this.m_lbl_password, "m_lbl_password");
			this.m_lbl_password.Name = "m_lbl_password";
			// 
			// m_lbl_username
			// 
			resources.ApplyResources(this.m_lbl_username, "m_lbl_username");
			this.m_lbl_username.Name = "m_lbl_username";
			// 
			// m_lbl_ad_loc
			// 
			resources.ApplyResources(this.m_lbl_ad_loc, "m_lbl_ad_loc");
			this.m_lbl_ad_loc.Name = "m_lbl_ad_loc";
			// 
			// m_password
			// 
			resources.ApplyResources(this.m_password, "m_password");
			this.m_password.Name = "m_password";
			this.m_password.UseSystemPasswordChar = true;
			this.m_password.TextChanged += new System.EventHandler(this.OnChangePassword);
			// 
			// m_username
			// 
			resources.ApplyResources(this.m_username, "m_username");
			this.m_username.Name = "m_username";
			this.m_username.TextChanged += new System.EventHandler(this.OnChangeUsername);
			// 
			// ToolDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_location_panel);
			this.Controls.Add(this.m_main_tab);
			this.Controls.Add(this.m_progress);
			this.Controls.Add(this.m_ok);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "ToolDialog";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.m_main_tab.ResumeLayout(false);
			this.m_export_page.ResumeLayout(false);
			this.m_export_page.PerformLayout();
			this.m_export_panel.ResumeLayout(false);
			this.m_export_panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.m_import_page.ResumeLayout(false);
			this.m_import_page.PerformLayout();
			this.m_import_panel.ResumeLayout(false);
			this.m_import_panel.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox13)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).EndInit();
			this.m_location_panel.ResumeLayout(false);
			this.m_location_panel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Also called by the constructor. It resets only the option boxes and leaves m_excel and
		/// m_root_context as they are.
		/// </summary>
		private void OnExportDefaults(object sender, EventArgs e)
		{
			m_export_groups.Checked			= true;
			m_export_smtp.Checked			= true;							
			m_export_eum.Checked			= true;							
			m_export_publicfolders.Checked	= false;							
			m_export_dn.Checked				= true;							
			m_export_displayname.Checked	= true;							
			m_export_om.Checked				= false;							
			m_export_fax.Checked			= true;							
			m_export_vox.Checked			= false;							
			m_export_sms.Checked			= false;							
			m_export_names.Checked			= true;							
			m_export_numbers.Checked		= true;							
			m_export_pin.Checked			= false;
		}

		/// <summary>
		/// Also called by the constructor. The two radio buttons share panel1, so checking
		/// overwrite would clear append in any case. Both are set explicitly here.
		/// </summary>
		private void OnImportDefaults(object sender, EventArgs e)
		{
			m_import_groups.Checked			=  true;
			m_import_smtp.Checked			= false;							
			m_import_eum.Checked			= false;							
			m_import_publicfolders.Checked  = false;							
			m_import_dn.Checked				=  true;							
			m_import_displayname.Checked	= false;							
			m_import_om.Checked				= false;							
			m_import_fax.Checked			= false;							
			m_import_vox.Checked			= false;							
			m_import_sms.Checked			= false;							
			m_import_names.Checked			= false;							
			m_import_numbers.Checked		= false;							
			m_import_pin.Checked			= false;
			m_import_overwrite.Checked		= true;
			m_import_append.Checked			= false;
		}

		/// <summary>
		/// Each chained assignment gives one label and its text box the checkbox state.
		/// </summary>
		private void OnChangeLocation(object sender, EventArgs e)
		{
			m_lbl_dc.Enabled           = m_dc.Enabled       = m_chk_location.Checked;
			m_lbl_username.Enabled     = m_username.Enabled = m_chk_location.Checked;
			m_lbl_password.Enabled     = m_password.Enabled = m_chk_location.Checked;
			
			// Credentials and a domain controller are set only when the location box is checked
			// and a user name is given. Otherwise Fadsi2 is used as created.
			Fadsi2 fadsi = new Fadsi2();
			if (m_chk_location.Checked && m_username.Text != "")
			{
				fadsi.SetCredentials(m_username.Text, m_password.Text);
				fadsi.SetDomainControllers(m_dc.Text);
			}
			
			// The OfficeMaster checkboxes are enabled only when the system object opens and
			// UserAttributeType is non-empty. No branch here disables them again.
			if (fadsi.OpenPrirozaSystemObject())
			{
				// be paranoid !
				if (fadsi.GetPrirozaSystemAttribute("UserAttributeType").Length > 0)
				{
					m_export_om.Enabled = true;
					m_import_om.Enabled = true;
				}
				else
				{
					// Each failed probe adds these warnings again to both logs, so toggling the
					// checkbox repeats them.
					AddExportLogText(LogType.LogTypeWarning, "User attribute cannot be retrieved.");
					AddExportLogText(LogType.LogTypeWarning, "OfficeMaster export disabled.");
					AddImportLogText(LogType.LogTypeWarning, "User attribute cannot be retrieved.");
					AddImportLogText(LogType.LogTypeWarning, "OfficeMaster import disabled.");
					
				}
			}
			else
			{
				AddExportLogText(LogType.LogTypeWarning, "Basenode not accessible.");
				AddExportLogText(LogType.LogTypeWarning, "OfficeMaster export disabled.");
				AddImportLogText(LogType.LogTypeWarning, "Basenode not accessible.");
				AddImportLogText(LogType.LogTypeWarning, "OfficeMaster import disabled.");
			}
		}


		/// <summary>
		/// Wired to TextChanged but empty. Editing the domain controller, user name or password
		/// does not re-run the probe; only construction and toggling the checkbox do.
		/// </summary>
		private void OnChangeDC(object sender, EventArgs e)
		{
		}


		private void OnChangeUsername(object sender, EventArgs e)
		{
		}


		private void OnChangePassword(object sender, EventArgs e)
		{
		}


		private void OnBrowseDC(object sender, EventArgs e)
		{
		}


		/// <summary>
		/// Writes the chosen container into m_root_context, the same box that OnBrowse fills.
		/// </summary>
		private void OnBrowseUsername(object sender, EventArgs e)
		{
			ADsBrowser browser = new ADsBrowser();
			browser.Headline = "Browse for User...";
			browser.Owner = this;
			browser.InitBrowser("(&(|(objectClass=organizationalUnit)(objectClass=container)(objectClass=domainDNS))(!(cn=*$)))");

			// The browser gets credentials only under the same condition as OnChangeLocation.
			if (m_chk_location.Checked && m_username.Text != "")
			{
				browser.SetCredentials(m_username.Text, m_password.Text, m_dc.Text);
			}
			

			if (browser.ShowDialog() == DialogResult.OK)
			{
				// "GC:" has no distinguished name to read, so the placeholder RootDomain is stored
				// instead.
				if (browser.GetObjectPath() == "GC:")
				{
					m_root_context.Text = "RootDomain";
				}
				else
				{
					Fadsi2 fadsi = new Fadsi2();
					if (fadsi.OpenObject(browser.GetObjectPath()))
					{
						m_root_context.Text = fadsi.GetAttribute("distinguishedName");
						fadsi.CloseObject();
					}
				}
			}
		}


		/// <summary>
		/// StartToolDialog ignores the result. Only the SaveLocation side effect matters.
		/// </summary>
		private void OnOK(object sender, System.EventArgs e)
		{
			// The location settings are saved only when the dialog is closed with OK.
			SaveLocation();
			// Setting DialogResult on a modal form already ends ShowDialog. Close follows it.
			DialogResult = DialogResult.OK;
			Close();
		}

		private void SaveExportLog(object sender, System.EventArgs e)
		{
			SaveLogFile(m_log_export);
		}

		private void SaveImportLog(object sender, System.EventArgs e)
		{
			SaveLogFile(m_log_import);
		}
		
		/// <summary>
		/// Writes the rows of one log list in list order, one line per row, each with a fixed-width
		/// severity prefix. For example, a warning row "Basenode not accessible." is written as
		/// "Warning:     Basenode not accessible.".
		/// </summary>
		private void SaveLogFile(ListView log)
		{
			SaveFileDialog dialog = new SaveFileDialog();
			// FilterIndex 1 preselects *.log. The choice affects only the suggested extension, not
			// what is written.
			dialog.Filter = "Log Files (*.log)|*.log|Text Files (*.txt)|*.txt";
			dialog.FilterIndex = 1;

			DialogResult result = dialog.ShowDialog();
			if (result == DialogResult.OK)
			{
				try
				{
					// CreateText replaces any existing file. Any I/O failure is swallowed by the
					// catch below, and nothing is written to the log.
					System.IO.StreamWriter file = System.IO.File.CreateText(dialog.FileName);
					foreach(ListViewItem item in log.Items)
					{
						string line = item.Text;
						if (line.Length > 0)
						{
							// The image indices follow the order the icons were added to m_ilist:
							// 0 info, 1 warning, 2 error, 3 empty. Empty lines get no prefix, so
							// index 3 never reaches the default branch.
							switch(item.ImageIndex)
							{								
								case 1: //LogTypeWarning
									line = "Warning:     "+line;
									break;
                                case 2: //LogTypeError
                                    line = "!!!Error!!!: "+line;
									break;
								default: //LogTypeInfo
									line = "Information: "+line;
									break;
							}
						}

						// Empty rows are written as empty lines, which keeps the spacing of the
						// list.
						file.WriteLine(line);
						// Flushed after every line, so the rows written before a failure are
						// already in the file when the error box appears.
						file.Flush();
					}
					file.Close();
				}
				catch(Exception ex)
				{
					// The message is shown over this dialog. The log list itself is not changed.
					MessageBox.Show(this, ex.Message, "Save Log", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Here credentials go to the browser before InitBrowser, and the same condition as in
		/// OnChangeLocation applies.
		/// </summary>
		private void OnBrowse(object sender, System.EventArgs e)
		{
			ADsBrowser browser = new ADsBrowser();
			browser.Headline = "Browse for Root Container...";
			browser.Owner = this;
			if (m_chk_location.Checked && m_username.Text != "")
			{
				browser.SetCredentials(m_username.Text, m_password.Text, m_dc.Text);
			}
			// The LDAP filter lists organizational units, containers and domainDNS objects, and
			// excludes entries whose cn ends in "$".
			browser.InitBrowser("(&(|(objectClass=organizationalUnit)(objectClass=container)(objectClass=domainDNS))(!(cn=*$)))");

			if (browser.ShowDialog() == DialogResult.OK)
			{
				// "GC:" has no distinguished name to read, so the placeholder RootDomain is stored
				// instead.
				if (browser.GetObjectPath() == "GC:")
				{
					m_root_context.Text = "RootDomain";
				}
				else
				{
					Fadsi2 fadsi = new Fadsi2();
					// The lookup uses the same credentials and domain controller as the browser,
					// so the chosen path is read from the same server.
					if (m_chk_location.Checked && m_username.Text != "")
					{
						fadsi.SetCredentials(m_username.Text, m_password.Text);
						fadsi.SetDomainControllers(m_dc.Text);
					}
					if (fadsi.OpenObject(browser.GetObjectPath()))
					{
						// If OpenObject fails, m_root_context keeps its previous text.
						m_root_context.Text = fadsi.GetAttribute("distinguishedName");
						fadsi.CloseObject();
					}
				}
			}
		}

		/// <summary>
		/// Builds the option bit mask from the checkboxes. The DN checkbox adds no bit. With the
		/// export defaults the mask is 1+16+32+4+64+512+1024 = 1653. Bit values must match those in
		/// GetImportOptions.
		/// </summary>
		private int GetExportOptions()
		{
			// The literal bits equal the ExporterOption values: 1 groups, 2 public folders, 4
			// display name, 8 om, 16 SMTP, 32 EUM, 64 fax, 128 VOX, 256 SMS, 512 names, 1024
			// numbers, 4096 PIN.
			int options = 0;

			if (m_export_groups.Checked)
			{
				// The bits are distinct, so the order of the checks does not matter. For example,
				// groups and fax alone give 1|64 = 65.
				options |=  1;
			}
			if (m_export_smtp.Checked)
			{
				options |= 16;
			}
			if (m_export_eum.Checked)
			{
				options |= 32;
			}
			if (m_export_publicfolders.Checked)
			{
				options |=  2;
			}
			if (m_export_displayname.Checked)
			{
				options |=  4;
			}
			if (m_export_om.Checked)
			{
				options |=  8;
			}
			if (m_export_fax.Checked)
			{
				options |= 64;
			}
			if (m_export_vox.Checked)
			{
				options |= 128;
			}
			if (m_export_sms.Checked)
			{
				options |= 256;
			}
			if (m_export_names.Checked)
			{
				options |= 512;
			}
			if (m_export_numbers.Checked)
			{
				options |=1024;
			}
			if (m_export_pin.Checked)
			{
				options |=4096;
			}

			return options;
		}

		/// <summary>
		/// Uses the same bit values as GetExportOptions, and adds 65536 for append mode. Overwrite
		/// adds no bit. With the import defaults the mask is 1.
		/// </summary>
		private int GetImportOptions()
		{
			// Bit for bit the same table as GetExportOptions, checked against the import boxes.
			int options = 0;

			if (m_import_groups.Checked)
			{
				options |=  1;
			}
			if (m_import_smtp.Checked)
			{
				options |= 16;
			}
			if (m_import_eum.Checked)
			{
				options |= 32;
			}
			if (m_import_publicfolders.Checked)
			{
				options |=  2;
			}
			if (m_import_displayname.Checked)
			{
				options |=  4;
			}
			if (m_import_om.Checked)
			{
				options |=  8;
			}
			if (m_import_fax.Checked)
			{
				options |= 64;
			}
			if (m_import_vox.Checked)
			{
				options |= 128;
			}
			if (m_import_sms.Checked)
			{
				options |= 256;
			}
			if (m_import_names.Checked)
			{
				options |= 512;
			}
			if (m_import_numbers.Checked)
			{
				options |=1024;
			}
			if (m_import_pin.Checked)
			{
				options |=4096;
			}
			if (m_import_append.Checked)
			{
				// Append is the only difference from the export mask. Without it, overwrite is
				// assumed.
				options |=65536;
			}
			return options;
		}

		/// <summary>
		/// The same button serves both ways. When nothing is pending, a click starts an export;
		/// otherwise it requests a stop.
		/// </summary>
		private void OnExport(object sender, System.EventArgs e)
		{
			if (!m_export_pending)
			{
				SaveFileDialog dialog = new SaveFileDialog();
				dialog.Filter = "CSV Files (Western Europe ASCII) (*.csv)|*.csv|CSV Files (US-ASCII) (*.csv)|*.csv|Text Files (Unicode) (*.txt)|*.txt";
				dialog.FilterIndex = 1;

				// The callbacks are created before the file dialog. If the user cancels, they are
				// discarded and no flag changes.
				EnableDialogType EnableCallBack   = new EnableDialogType(EnableDialogForExport);
				AddLogTextType AddLog             = new AddLogTextType(AddExportLogText);
				GetPendingType  PendingCallBack   = new GetPendingType(IsPending);

				DialogResult result = dialog.ShowDialog();
				if (result == DialogResult.OK)
				{
					string name = dialog.FileName;
					// Passed as typed. It may be empty or the placeholder "RootDomain" set by the
					// browse handlers.
					string root_context = m_root_context.Text;
					int options = GetExportOptions();
					
					ADExport exporter = new ADExport(name, root_context, options);
					// The text box values are passed here whether or not m_chk_location is
					// checked.
					exporter.SetCredentials(m_username.Text, m_password.Text, m_dc.Text);

					// FilterIndex is 1-based and follows the order of the filter string above. 1
					// is Western Europe, 2 is US-ASCII and 3 is Unicode. Any other value falls
					// back to code page 1252.
					switch(dialog.FilterIndex)
					{
						case 2:
							exporter.FileEncoding = System.Text.Encoding.ASCII;
							break;
						case 3:
							exporter.FileEncoding = System.Text.Encoding.Unicode;
							break;
						default:// 1
							// Code page 1252 is the encoding used for the first filter entry,
							// labelled Western Europe.
							exporter.FileEncoding = System.Text.Encoding.GetEncoding(1252);
							break;
					}
			

					exporter.EnableCallBack = EnableCallBack;
					exporter.Log = AddLog;
					exporter.IsPending = PendingCallBack;
					// The exporter is handed the dialog's progress bar and updates it itself.
					exporter.ProgressBar = m_progress;
					exporter.Excel = m_excel.Checked;
										
					// The flag is set before Export starts. From then on the next click on
					// the same button takes the stop branch below instead of opening a new file
					// dialog.
					m_export_pending = true;
					exporter.Export();
				}
				return;
			}
			else
			{
				// This is the stop request. Clearing the flag makes IsPending(true) return false
				// to the exporter, and the button is disabled so the request cannot be sent twice.
				m_export_pending = false;
				m_doexport.Enabled = false;
			}
		}


		/// <summary>
		/// Mirrors OnExport for import. OpenFileDialog is used, so the user picks an existing file
		/// to read.
		/// </summary>
		private void OnImport(object sender, System.EventArgs e)
		{
			if (!m_import_pending)
			{
				OpenFileDialog dialog = new OpenFileDialog();
				dialog.Filter = "CSV Files (Western Europe ASCII) (*.csv)|*.csv|CSV Files (US-ASCII) (*.csv)|*.csv|Text Files (Unicode) (*.txt)|*.txt";
				dialog.FilterIndex = 1;

				EnableDialogType EnableCallBack   = new EnableDialogType(EnableDialogForImport);
				AddLogTextType AddLog             = new AddLogTextType(AddImportLogText);
				GetPendingType  PendingCallBack   = new GetPendingType(IsPending);

				DialogResult result = dialog.ShowDialog();
				if (result == DialogResult.OK)
				{
					string name = dialog.FileName;
					int options = GetImportOptions();
					
					// Import takes no root context and no Excel flag, only the file name and the
					// GetImportOptions mask.
					ADImport importer = new ADImport(name, options);
					importer.SetCredentials(m_username.Text, m_password.Text, m_dc.Text);

					// FilterIndex is 1-based and follows the filter string order. Keep this
					// mapping in step with the export switch so a file is read back with the
					// encoding it was written in.
					switch(dialog.FilterIndex)
					{
						case 2:
							importer.FileEncoding = System.Text.Encoding.ASCII;
							break;
						case 3:
							importer.FileEncoding = System.Text.Encoding.Unicode;
							break;
						default://1:
							importer.FileEncoding = System.Text.Encoding.GetEncoding(1252);
							break;
					}
			

					importer.EnableCallBack = EnableCallBack;
					importer.Log = AddLog;
					importer.IsPending = PendingCallBack;
					// The importer is handed the dialog's progress bar and updates it itself.
					importer.ProgressBar = m_progress;
										
					// The flag is set before Import starts. The next click on the button then
					// acts as the stop request below.
					m_import_pending = true;
					importer.Import();
				}
				return;
			}
			else
			{
				// This is the stop request for import. IsPending(false) now returns false, and the
				// button is disabled so the request cannot be repeated.
				m_import_pending = false;
				m_doimport.Enabled = false;
			}
		}


	}
}
