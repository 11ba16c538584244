/*
 * Runs a settings dialog that reads global configuration values through a CSGlobalSnapinHelper,
 * shows them on four tabs, and writes the edited values back. The constructors call
 * InitializeComponent and then InitDialog, which picks the backing store from the base-node type,
 * checks access and loads each control from a short attribute key. Every change handler calls
 * SetModified, which enables Apply, and that button state doubles as the "dirty" flag. OnApply
 * clears the helper's collection, adds each non-empty control value under its key, and saves only
 * while Apply is enabled. The URI, SML and CLO/ALO values use packed encodings that the load and
 * save code must mirror.
 */
using fenrilin;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.DirectoryServices;
using System.DirectoryServices.Protocols;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.OfficeMaster
{
	/// <summary>
	/// The Apply button's Enabled state is the only record of unsaved edits, so anything that
	/// changes a value must call SetModified, and InitDialog must end with ResetModified.
	/// </summary>
	public class GlobalSettings : Form
	{
		/// <summary>
		/// Holds the SML count, kept at 1 or more after loading; the scroll bar stores it inverted
		/// as 100 minus the count.
		/// </summary>
		private int m_sml_counter = 1;

		private string m_path;

		/// <summary>
		/// The single gateway for reading attributes, resource strings and control values, and for
		/// saving; every load and save step goes through it.
		/// </summary>
		private CSGlobalSnapinHelper m_snapinhelper;

		/// <summary>
		/// When true, InitDialog still loads all values but then disables the editing groups, OK
		/// and Apply.
		/// </summary>
		private bool m_readonly;

		/// <summary>
		/// Set when CheckBaseNode fails; in that case InitDialog loads nothing and only disables
		/// the controls.
		/// </summary>
		private bool m_noaccess;

		private BasenodeType m_basenodetype;

		/// <summary>
		/// Domain controllers passed to the directory helper, but only when a user name was
		/// supplied.
		/// </summary>
		private StringCollection m_dc = new StringCollection();

		/// <summary>
		/// Empty unless the five-argument constructor is used; InitDialog compares it with "" to
		/// decide whether to pass credentials.
		/// </summary>
		private string m_username = "";

		private string m_password = "";

		/// <summary>
		/// Set only through setO365Connection; InitDialog passes null for the local configuration
		/// store.
		/// </summary>
		private O365Connection m_o365_connection;

		private IContainer components;

		private Button m_ok;

		private Button m_cancel;

		private Button m_apply;

		private TabControl m_ConfigTab;

		private TabPage m_config_page_1;

		private GroupBox m_global_group_2;

		private DateTimePicker m_pth;

		private DateTimePicker m_ptn;

		private DateTimePicker m_ptl;

		private PictureBox m_conn_pic_2;

		private CheckBox m_pth_prio;

		private CheckBox m_ptn_prio;

		private CheckBox m_ptl_prio;

		private CheckBox m_pth_asap;

		private CheckBox m_ptn_asap;

		private CheckBox m_ptl_asap;

		private Label m_label_pth;

		private Label m_label_ptn;

		private Label m_label_ptl;

		private Label m_label_time;

		private Label m_label_cpm;

		private CheckBox m_far;

		private CheckBox m_uec;

		private CheckBox m_u3c;

		private CheckBox m_uvc;

		private Label m_label_faxsend;

		private GroupBox m_global_group_1;

		private SnapInCombobox m_htm;

		private SnapInCombobox m_lan;

		private SnapInCombobox m_dir;

		private Label m_label_htm;

		private Label m_label_lan;

		private CheckBox m_uap;

		private PictureBox m_conn_pic_1;

		private Label m_label_options2;

		private CheckBox m_apf;

		private CheckBox m_uar;

		private Button m_brs_dir;

		private Label m_label_options;

		private Label m_label_dir;

		private TabPage m_config_page_2;

		private TabPage m_config_page_3;

		private TabPage m_config_page_4;

		private GroupBox m_global_group_3;

		private SnapInCombobox m_efs;

		private SnapInCombobox m_dfi;

		private SnapInCombobox m_drm;

		private SnapInCombobox m_atl;

		private SnapInCombobox m_cpl;

		private SnapInCombobox m_bco;

		private SnapInCombobox m_sit;

		private SnapInCombobox m_cvt;

		private SnapInCombobox m_stx;

		private SnapInCombobox m_sid;

		private Label m_label_efs;

		private CheckBox m_ocr;

		private CheckBox m_alo_2;

		private CheckBox m_alo_1;

		private CheckBox m_clo_2;

		private CheckBox m_clo_1;

		private Label m_label_drm;

		private PictureBox m_conn_pic_3;

		private Label m_label_dfi;

		private Label m_label_atl;

		private Label m_label_cpl;

		private Label m_label_bco;

		private Label m_label_sit;

		private Label m_label_cvt;

		private Label m_label_sid;

		private GroupBox m_global_group_5;

		private PictureBox m_conn_pic_5;

		private VScrollBar m_spin_sml;

		private TextBox m_sml;

		private Label m_label_sml;

		private ListView m_uri;

		private ColumnHeader col1;

		private SnapInCombobox m_cpm;

		private GroupBox m_global_group_4;

		private TextBox m_va3;

		private TextBox m_va2;

		private TextBox m_va1;

		private SnapInCombobox m_vpc;

		private SnapInCombobox m_mwi;

		private SnapInCombobox m_vas;

		private SnapInCombobox m_vpr;

		private SnapInCombobox m_vlg;

		private Label m_label_va3;

		private Label m_label_va2;

		private Label m_label_va1;

		private Label m_label_pin;

		private Label m_label_vpc;

		private Label m_label_vip;

		private Label m_label_vas;

		private Label m_label_vpr;

		private PictureBox m_conn_pic_4;

		private Label m_label_vlg;

		private SnapInCombobox m_vpn;

		private Label m_label_stx;

		private SnapInCombobox m_sva;

		private Label m_label_sva;

		private CheckBox m_mcs;

		private SnapInCombobox m_htl;

		private Label m_label_htl;

		private CheckBox m_pnc;

		private SnapInCombobox m_evr;

		private Label m_label_evr;

		private SnapInCombobox m_evc;

		private Label m_label_evc;

		private SnapInCombobox m_evb;

		private Label m_label_evb;

		private SnapInCombobox m_umv;

		private Label m_label_umv;

		private CheckBox m_amw;

		public string Path
		{
			get
			{
				return this.m_path;
			}
			set
			{
				this.m_path = value;
			}
		}

		/// <summary>
		/// Stores the connection details before InitDialog runs, because InitDialog reads them when
		/// it builds the directory-backed helper.
		/// </summary>
		public GlobalSettings(string Path, BasenodeType BaseNodeType, string Username, string Password, StringCollection DC)
		{
			this.InitializeComponent();
			this.m_path = Path;
			this.m_basenodetype = BaseNodeType;
			this.m_username = Username;
			this.m_password = Password;
			this.m_dc = DC;
			this.InitDialog();
		}

		/// <summary>
		/// Leaves the user name empty, so InitDialog never sets credentials or domain controllers
		/// for this path.
		/// </summary>
		public GlobalSettings(string Path, BasenodeType BaseNodeType)
		{
			this.InitializeComponent();
			this.m_path = Path;
			this.m_basenodetype = BaseNodeType;
			this.InitDialog();
		}

		public void setO365Connection(O365Connection o365Connection)
		{
			this.m_o365_connection = o365Connection;
		}

		/// <summary>
		/// Builds the helper, decides access, fills every control from its attribute key, and
		/// finally clears the modified state. Controls must already exist, so InitializeComponent
		/// has to run first.
		/// </summary>
		private void InitDialog()
		{
			Fadsi2 pAdsO = null;
			Core.ConfigurationPath pConfigurationPath = null;
			// A local configuration is backed by a ConfigurationPath built from m_path; every
			// other base-node type goes through an Fadsi2 directory object.
			if (this.m_basenodetype == BasenodeType.LocalConfig)
			{
				pConfigurationPath = new Core.ConfigurationPath(this.Path);

				m_snapinhelper = new CSGlobalSnapinHelper(CSSnapInType.TypeGlobal, m_path, pConfigurationPath, (O365Connection)null, true);
			}
			else
			{
				pAdsO = new Fadsi2();
				m_snapinhelper = new CSGlobalSnapinHelper(CSSnapInType.TypeGlobal, m_path, pAdsO);
				// Credentials and domain controllers are set on the same Fadsi2 instance that was
				// handed to the helper, after the helper was constructed.
				if (this.m_username != "")
				{
					pAdsO.SetCredentials(this.m_username, this.m_password);
					pAdsO.SetDomainControllers(this.m_dc);
				}
			}
			if (this.m_snapinhelper.CheckBaseNode(this.m_basenodetype))
			{
				this.m_noaccess = false;
			}
			else
			{
				this.m_noaccess = true;
			}
			// m_readonly is the inverse of what CheckReadOnly returns.
			if (this.m_snapinhelper.CheckReadOnly())
			{
				this.m_readonly = false;
			}
			else
			{
				this.m_readonly = true;
			}
			// Value 99 maps to a count of 1 (100 - 99); SetSML later overwrites it with the stored
			// count.
			this.m_spin_sml.Maximum = 108;
			this.m_spin_sml.Minimum = 1;
			this.m_spin_sml.Value = 99;
			if (!this.m_noaccess)
			{
				// The window title depends on the node type; only the local case appends the
				// configuration path, which is why pConfigurationPath is non-null there.
				switch (this.m_basenodetype)
				{
					case BasenodeType.DomainNode:
						{
							this.Text = this.m_snapinhelper.GetResourceString("ids_basenode_domain");
							break;
						}
					case BasenodeType.LocalConfig:
						{
							this.Text = this.m_snapinhelper.GetResourceString("ids_basenode_local") + " (" + pConfigurationPath.Path + ")";
							break;
						}
					default:
						{
							this.Text = this.m_snapinhelper.GetResourceString("ids_basenode_global");
							break;
						}
				}
				// These are resource keys for the entries of the list combo boxes, given in list
				// order.
				string[] strArrays = new string[] { "ids_german", "ids_english", "ids_french", "ids_spanish" };
				string[] strArrays1 = new string[] { "ids_html0", "ids_html1", "ids_html2", "ids_html3" };
				string[] strArrays2 = new string[] { "ids_cpm_1", "ids_cpm_2", "ids_cpm_3" };
				this.m_snapinhelper.InitializeComboBox(this.m_dir, "ids_dir", "DIR");
				this.m_snapinhelper.InitializeComboBox(this.m_lan, "ids_lan", "LAN", strArrays);
				this.m_snapinhelper.InitializeComboBox(this.m_htm, "ids_htm", "HTM", strArrays1);
				this.m_snapinhelper.InitializeComboBox(this.m_cpm, "ids_cpm", "CPM", strArrays2);
				this.m_snapinhelper.InitializeCheckbox(this.m_uar, "UAR");
				this.m_snapinhelper.InitializeCheckbox(this.m_apf, "APF");
				this.m_snapinhelper.InitializeCheckbox(this.m_uap, "UAP");
				this.m_snapinhelper.InitializeCheckbox(this.m_uvc, "UVC");
				this.m_snapinhelper.InitializeCheckbox(this.m_uec, "UEC");
				this.m_snapinhelper.InitializeCheckbox(this.m_u3c, "U3C");
				this.m_snapinhelper.InitializeCheckbox(this.m_far, "FAR");
				this.m_snapinhelper.InitializeTimeBox(this.m_pth, this.m_pth_asap, "PTF");
				this.m_snapinhelper.InitializeTimeBox(this.m_ptl, this.m_ptl_asap, "PTL");
				this.m_snapinhelper.InitializeTimeBox(this.m_ptn, this.m_ptn_asap, "PTN");
				this.m_snapinhelper.InitializeCheckbox(this.m_pth_prio, "PFF");
				this.m_snapinhelper.InitializeCheckbox(this.m_ptl_prio, "PLF");
				this.m_snapinhelper.InitializeCheckbox(this.m_ptn_prio, "PNF");
				string[] strArrays3 = new string[] { "ids_drm0", "ids_drm1", "ids_drm2", "ids_drm3", "ids_drm4", "ids_drm5", "ids_drm6" };
				string[] strArrays4 = new string[] { "ids_dfi0", "ids_dfi1", "ids_dfi2", "ids_dfi3", "ids_dfi4", "ids_dfi5", "ids_dfi6", "ids_dfi7" };
				string[] strArrays5 = new string[] { "ids_efs0", "ids_efs1" };
				// The DIR attribute is the base folder; the Cover, Sign, Letter and Picture
				// subfolders below it supply the files for the file combo boxes.
				string objectPrirozaAttribute = this.m_snapinhelper.GetObjectPrirozaAttribute("DIR");
				string str = objectPrirozaAttribute + "\\Cover";
				string str1 = objectPrirozaAttribute + "\\Sign";
				string str2 = objectPrirozaAttribute + "\\Letter";
				// Listing the folder only probes whether it can be read; on failure a message is
				// shown and loading continues, so the file combos may come up empty.
				try
				{
					Directory.GetFiles(objectPrirozaAttribute, "*.*");
				}
				catch
				{
					string str3 = this.m_snapinhelper.GetResourceString("ids_ffaccess_no_access");
					string str4 = this.m_snapinhelper.GetResourceString("ids_basenode_headline");
					MessageBox.Show(string.Format(str3, objectPrirozaAttribute), str4, MessageBoxButtons.OK, MessageBoxIcon.Hand);                    
				}
				this.m_snapinhelper.InitializeComboBox(this.m_sid, "ids_sid", "SID");
				this.m_snapinhelper.InitializeComboBox(this.m_stx, "ids_stx", "STX");
				// HTL and CVT both list files from the Cover folder, filtered by different
				// extensions.
				this.m_snapinhelper.InitializeFileComboBox(this.m_htl, "ids_htl", "HTL", str, "*.htl");
				this.m_snapinhelper.InitializeFileComboBox(this.m_cvt, "ids_cvt", "CVT", str, "*.rtf");
				this.m_snapinhelper.InitializeFileComboBox(this.m_sit, "ids_sit", "SIT", str1, "*.rtf");
				this.m_snapinhelper.InitializeComboBox(this.m_bco, "ids_bco", "BCO");
				this.m_snapinhelper.InitializeFileComboBox(this.m_cpl, "ids_cpl", "CPL", str2, "*.dcx", "*.pcx");
				this.m_snapinhelper.InitializeFileComboBox(this.m_atl, "ids_atl", "ATL", str2, "*.dcx", "*.pcx");
				this.m_snapinhelper.InitializeComboBox(this.m_drm, "ids_drm", "DRM", strArrays3);
				this.m_snapinhelper.InitializeComboBox(this.m_dfi, "ids_dfi", "DFI", strArrays4);
				this.m_snapinhelper.InitializeComboBox(this.m_efs, "ids_efs", "EFS", strArrays5);
				this.m_snapinhelper.InitializeCheckbox(this.m_ocr, "OCR");
				this.m_snapinhelper.InitializeCheckbox(this.m_mcs, "MSC");
				// These caps limit typed text to 20, 45 and 12 characters.
				this.m_sid.LimitText(20);
				this.m_stx.LimitText(45);
				this.m_bco.LimitText(12);
				// Restores the CLO and ALO checkbox pairs from their numeric codes.
				this.SetOptionCheckboxes();
				string str5 = objectPrirozaAttribute + "\\Picture";
				string[] strArrays6 = new string[] { "ids_allcalls", "ids_onlymessages" };
				string[] strArrays7 = new string[] { "ids_mwi_nosignal", "ids_mwi_allremotecheck", "ids_mwi_onemsg", "ids_mwi_allmsg" };
				string[] strArrays8 = new string[] { "ids_sva_0", "ids_sva_1" };
				string[] strArrays9 = new string[] { "ids_evr_0", "ids_evr_1", "ids_evr_2" };
				string[] strArrays10 = new string[] { "ids_evb_0", "ids_evb_1" };
				string[] strArrays11 = new string[] { "ids_evc_0", "ids_evc_1" };
				string[] strArrays12 = new string[] { "ids_umv_0", "ids_umv_1" };
				// PNC and AMW are read as raw attributes rather than through InitializeCheckbox,
				// and count as on only when the value is exactly "1".
				string objectPrirozaAttribute1 = this.m_snapinhelper.GetObjectPrirozaAttribute("PNC");
				string objectPrirozaAttribute2 = this.m_snapinhelper.GetObjectPrirozaAttribute("AMW");
				this.m_snapinhelper.InitializeComboBox(this.m_vlg, "ids_vlg", "VLG", strArrays6);
				this.m_snapinhelper.InitializeComboBox(this.m_vpr, "ids_vpr", "VPR");
				this.m_snapinhelper.InitializeVASComboBox(this.m_vas, "ids_vas", "VAS");
				this.m_snapinhelper.InitializeComboBox(this.m_mwi, "ids_mwi", "MWI", strArrays7);
				this.m_snapinhelper.InitializeComboBox(this.m_sva, "ids_sva", "SVA", strArrays8);
				this.m_snapinhelper.InitializeComboBox(this.m_evr, "ids_evr", "EVR", strArrays9);
				this.m_snapinhelper.InitializeComboBox(this.m_evb, "ids_evb", "EVB", strArrays10);
				this.m_snapinhelper.InitializeComboBox(this.m_evc, "ids_evc", "EVC", strArrays11);
				this.m_snapinhelper.InitializeComboBox(this.m_umv, "ids_umv", "UMV", strArrays12);
				this.m_snapinhelper.InitializeFileComboBox(this.m_vpc, "ids_vpc", "VPC", str5, "*.png", "*.jpg");
				this.m_snapinhelper.InitializeComboBox(this.m_vpn, "ids_vpn", "VPN");
				if (objectPrirozaAttribute1 == "1")
				{
					// Setting Checked here raises CheckedChanged and thus SetModified; the
					// ResetModified at the end of InitDialog undoes that.
					this.m_pnc.Checked = true;
				}
				if (objectPrirozaAttribute2 == "1")
				{
					this.m_amw.Checked = true;
				}
				// The three text boxes are disabled for every base-node type and access level.
				this.m_va1.Enabled = false;
				this.m_va2.Enabled = false;
				this.m_va3.Enabled = false;
				// A single image at index 0 is shared by every rights item.
				ImageList imageList = new ImageList();
				imageList.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.user_lock);
				this.m_uri.SmallImageList = imageList;
				// The keys yield 18 items in group 0 (indices 0–17), 3 in group 1 (18–20) and 2 in
				// group 2 (21–22), 23 in all. SetURI and OnApply depend on exactly these
				// positions.
				string[] strArrays13 = new string[] { "ids_rightdesc1", "ids_rightdesc2", "ids_rightdesc3", "ids_rightdesc4", "ids_rightdesc5", "ids_rightdesc6", "ids_rightdesc7", "ids_rightdesc8", "ids_rightdesc9", "ids_rightdesc10", "ids_rightdesc11", "ids_rightdesc12", "ids_rightdesc13", "ids_rightdesc14", "ids_rightdesc15", "ids_rightdesc16", "ids_rightdesc17", "ids_rightdesc21" };
				string[] strArrays14 = new string[] { "ids_rightdesc18", "ids_rightdesc19", "ids_rightdesc20" };
				string[] strArrays15 = new string[] { "ids_rightdesc22", "ids_rightdesc23" };
				string[] strArrays16 = strArrays13;
				for (int i = 0; i < strArrays16.Length; i++)
				{
					string str6 = strArrays16[i];
					this.m_uri.Items.Add(this.m_snapinhelper.GetResourceString(str6), 0).Group = this.m_uri.Groups[0];
				}
				string[] strArrays17 = strArrays14;
				for (int j = 0; j < strArrays17.Length; j++)
				{
					string str7 = strArrays17[j];
					this.m_uri.Items.Add(this.m_snapinhelper.GetResourceString(str7), 0).Group = this.m_uri.Groups[1];
				}
				string[] strArrays18 = strArrays15;
				for (int k = 0; k < strArrays18.Length; k++)
				{
					string str8 = strArrays18[k];
					this.m_uri.Items.Add(this.m_snapinhelper.GetResourceString(str8), 0).Group = this.m_uri.Groups[2];
				}
				// SetURI indexes m_uri.Items directly, so it must run after all 23 items have been
				// added.
				this.SetURI();
				this.SetSML();
				if (this.m_readonly)
				{
					this.DisableAll();
				}                
			}
			else
			{
				this.DisableAll();
				
			}
			// Clears whatever SetModified calls the loading triggered, so Apply starts disabled
			// and OK alone saves nothing.
			this.ResetModified();
		}

		private void OnPNCChange(object sender, EventArgs e)
		{
			this.SetModified();
		}

		private void OnChangedAMW(object sender, EventArgs e)
		{
			this.SetModified();
		}

		/// <summary>
		/// Decodes each code as 1 plus two bits: "2" checks only the second box, "3" only the
		/// first, "4" both. Any other value, such as "0" or "1", leaves the boxes as designed.
		/// OnApply encodes the same way.
		/// </summary>
		private void SetOptionCheckboxes()
		{
			string objectPrirozaAttribute = this.m_snapinhelper.GetObjectPrirozaAttribute("ALO");
			string str = this.m_snapinhelper.GetObjectPrirozaAttribute("CLO");
			if (objectPrirozaAttribute == "2")
			{
				this.m_alo_1.CheckState = CheckState.Unchecked;
				this.m_alo_2.CheckState = CheckState.Checked;
			}
			else if (objectPrirozaAttribute == "3")
			{
				this.m_alo_1.CheckState = CheckState.Checked;
				this.m_alo_2.CheckState = CheckState.Unchecked;
			}
			else if (objectPrirozaAttribute == "4")
			{
				this.m_alo_1.CheckState = CheckState.Checked;
				this.m_alo_2.CheckState = CheckState.Checked;
			}
			if (str == "2")
			{
				this.m_clo_1.CheckState = CheckState.Unchecked;
				this.m_clo_2.CheckState = CheckState.Checked;
				return;
			}
			if (str == "3")
			{
				this.m_clo_1.CheckState = CheckState.Checked;
				this.m_clo_2.CheckState = CheckState.Unchecked;
				return;
			}
			if (str == "4")
			{
				this.m_clo_1.CheckState = CheckState.Checked;
				this.m_clo_2.CheckState = CheckState.Checked;
			}
		}

		/// <summary>
		/// Maps the stored Y/N string to item check marks. Characters 0–16 go to items 0–16,
		/// characters 17–19 to items 18–20, character 20 to item 17, and characters 21 and 22 to
		/// items 21 and 22.
		/// </summary>
		private void SetURI()
		{
			// The 'N' padding ensures every index up to 22 exists even when the stored value is
			// empty or shorter than 23 characters.
			char[] charArray = (this.m_snapinhelper.GetObjectPrirozaAttribute("URI") + "NNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNN").ToCharArray();
			for (int i = 0; i < 17; i++)
			{
				if (charArray[i] == 'Y')
				{
					this.m_uri.Items[i].Checked = true;
				}
			}
			for (int j = 17; j < 20; j++)
			{
				if (charArray[j] == 'Y')
				{
					this.m_uri.Items[j + 1].Checked = true;
				}
			}
			if (charArray[20] == 'Y')
			{
				this.m_uri.Items[17].Checked = true;
			}
			if (charArray[21] == 'Y')
			{
				this.m_uri.Items[21].Checked = true;
			}
			if (charArray[22] == 'Y')
			{
				this.m_uri.Items[22].Checked = true;
			}
		}

		/// <summary>
		/// Loads the count and formats the display text from it. A value of "~E" or an empty value
		/// becomes 0 and is then raised to 1. Other text goes through Convert.ToInt32, which throws
		/// if it is not numeric.
		/// </summary>
		private void SetSML()
		{
			string resourceString = this.m_snapinhelper.GetResourceString("ids_smlformat");
			string objectPrirozaAttribute = this.m_snapinhelper.GetObjectPrirozaAttribute("SML");
			if (objectPrirozaAttribute == "~E" || objectPrirozaAttribute.Length == 0)
			{
				this.m_sml_counter = 0;
			}
			else
			{
				this.m_sml_counter = Convert.ToInt32(objectPrirozaAttribute);
			}
			if (this.m_sml_counter <= 0)
			{
				this.m_sml_counter = 1;
			}
			// The second format argument is 160 for a count of 1 and grows by 154 per further
			// step. For example, a count of 3 gives 160 + 2 * 154 = 468.
			int num = 160;
			if (this.m_sml_counter > 1)
			{
				num = 160 + (this.m_sml_counter - 1) * 154;
			}
			string str = string.Format(resourceString, this.m_sml_counter, num);
			// Inverts the count for the scroll bar. For example, a count of 3 becomes Value 97.
			this.m_spin_sml.Value = 100 - this.m_sml_counter;
			this.m_sml.Text = str;
		}

		/// <summary>
		/// Cancel stays enabled, so the dialog can always be closed.
		/// </summary>
		private void DisableAll()
		{
			this.m_global_group_1.Enabled = false;
			this.m_global_group_2.Enabled = false;
			this.m_global_group_3.Enabled = false;
			this.m_global_group_4.Enabled = false;
			this.m_global_group_5.Enabled = false;
			this.m_ok.Enabled = false;
			this.m_apply.Enabled = false;
		}

		/// <summary>
		/// Apply's Enabled state is the dirty flag that OnApply checks before it saves.
		/// </summary>
		private void SetModified()
		{
			this.m_apply.Enabled = true;
		}

		private void ResetModified()
		{
			this.m_apply.Enabled = false;
		}

		/// <summary>
		/// Shared OnModified handler for most combo boxes. Besides marking the dialog modified, it
		/// re-applies two dependencies: HTL against HTM, and MWI against AMW.
		/// </summary>
		private void OnSelChange(object sender, EventArgs e)
		{
			this.CheckHTLvsHTM();
			// With MWI at its first entry, AMW is cleared and locked. Clearing it also fires AMW's
			// CheckedChanged handler.
			if (this.m_mwi.GetCurSel() == 0)
			{
				this.m_amw.Checked = false;
				this.m_amw.Enabled = false;
			}
			else
			{
				this.m_amw.Enabled = true;
			}
			this.SetModified();
		}

		/// <summary>
		/// A value of at most two characters (empty, or a short code such as "~D") leaves HTM
		/// editable; any longer HTL value disables HTM. A read failure counts as empty.
		/// </summary>
		private void CheckHTLvsHTM()
		{
			string fileComboBoxValue = "";
			try
			{
				fileComboBoxValue = this.m_snapinhelper.GetFileComboBoxValue(this.m_htl);
			}
			catch
			{
			}
			if (fileComboBoxValue.Length <= 2)
			{
				this.m_htm.Enabled = true;
				return;
			}
			this.m_htm.Enabled = false;
		}

		/// <summary>
		/// Shared click handler for plain checkboxes. Ticking OCR also shows a hint, as long as the
		/// OCRHint user setting is still true.
		/// </summary>
		private void OnCheckboxClicked(object sender, EventArgs e)
		{
			this.SetModified();
			if (sender == this.m_ocr && this.m_ocr.Checked && Microsoft.ManagementConsole.OfficeMaster.Properties.Settings.Default.OCRHint)
			{
				MessageBoxCheckable messageBoxCheckable = new MessageBoxCheckable(MessageBoxCheckableIconType.MessageBoxInfo, "ids_ocr_hint_", "ids_ocr_hint");
				// The hint is switched off permanently, and saved to user settings, only when the
				// dialog returns OK with its checkbox ticked.
				if (messageBoxCheckable.ShowDialog(this) == DialogResult.OK && messageBoxCheckable.Checked)
				{
					Microsoft.ManagementConsole.OfficeMaster.Properties.Settings.Default.OCRHint = false;
					Microsoft.ManagementConsole.OfficeMaster.Properties.Settings.Default.Save();
				}
			}
		}

		/// <summary>
		/// Ticking the "asap" box resets the time picker to midnight and locks it; unticking only
		/// unlocks it and keeps that value. OnPTNClicked and OnPTHClicked follow the same pattern.
		/// </summary>
		private void OnPTLClicked(object sender, EventArgs e)
		{
			if (this.m_ptl_asap.CheckState == CheckState.Checked)
			{
				DateTime dateTime = new DateTime(2000, 1, 1, 0, 0, 0, 0);
				this.m_ptl.Value = dateTime;
				this.m_ptl.Enabled = false;
			}
			else
			{
				this.m_ptl.Enabled = true;
			}
			this.SetModified();
		}

		private void OnPTNClicked(object sender, EventArgs e)
		{
			if (this.m_ptn_asap.CheckState == CheckState.Checked)
			{
				DateTime dateTime = new DateTime(2000, 1, 1, 0, 0, 0, 0);
				this.m_ptn.Value = dateTime;
				this.m_ptn.Enabled = false;
			}
			else
			{
				this.m_ptn.Enabled = true;
			}
			this.SetModified();
		}

		private void OnPTHClicked(object sender, EventArgs e)
		{
			if (this.m_pth_asap.CheckState == CheckState.Checked)
			{
				DateTime dateTime = new DateTime(2000, 1, 1, 0, 0, 0, 0);
				this.m_pth.Value = dateTime;
				this.m_pth.Enabled = false;
			}
			else
			{
				this.m_pth.Enabled = true;
			}
			this.SetModified();
		}

		/// <summary>
		/// When the CPL selection is the "~D" or "~E" code, the CLO option boxes are cleared and
		/// disabled. OnApply then writes CLO as "0" for the same codes.
		/// </summary>
		private void OnCPLModified(object sender, EventArgs e)
		{
			string textValue = "";
			// GetItem may return null when nothing is selected; the empty string then counts as a
			// real selection and keeps the boxes enabled.
			SnapInBoxItem item = this.m_cpl.GetItem(this.m_cpl.GetCurSel());
			if (item != null)
			{
				textValue = item.TextValue;
			}
			if (textValue == "~D" || textValue == "~E")
			{
				this.m_clo_1.CheckState = CheckState.Unchecked;
				this.m_clo_2.CheckState = CheckState.Unchecked;
				this.m_clo_1.Enabled = false;
				this.m_clo_2.Enabled = false;
			}
			else
			{
				this.m_clo_1.Enabled = true;
				this.m_clo_2.Enabled = true;
			}
			this.SetModified();
		}

		/// <summary>
		/// Mirrors OnCPLModified for the ATL selection and the ALO option boxes.
		/// </summary>
		private void OnATLModified(object sender, EventArgs e)
		{
			string textValue = "";
			SnapInBoxItem item = this.m_atl.GetItem(this.m_atl.GetCurSel());
			if (item != null)
			{
				textValue = item.TextValue;
			}
			if (textValue == "~D" || textValue == "~E")
			{
				this.m_alo_1.CheckState = CheckState.Unchecked;
				this.m_alo_2.CheckState = CheckState.Unchecked;
				this.m_alo_1.Enabled = false;
				this.m_alo_2.Enabled = false;
			}
			else
			{
				this.m_alo_1.Enabled = true;
				this.m_alo_2.Enabled = true;
			}
			this.SetModified();
		}

		/// <summary>
		/// Puts the chosen folder into DIR combo slot 1. An existing item there is overwritten; if
		/// GetItem throws or returns null, a new item is added instead. Cancelling the browser
		/// changes nothing.
		/// </summary>
		private void OnBrsDIR(object sender, EventArgs e)
		{
			string resourceString = this.m_snapinhelper.GetResourceString("ids_get_dir");
			string selectedPath = "";
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
			folderBrowserDialog.RootFolder = Environment.SpecialFolder.Desktop;
			folderBrowserDialog.Description = resourceString;
			if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
			{
				SnapInBoxItem snapInBoxItem = null;
				try
				{
					snapInBoxItem = this.m_dir.GetItem(1);
				}
				catch
				{
					snapInBoxItem = null;
				}
				selectedPath = folderBrowserDialog.SelectedPath;
				if (snapInBoxItem != null)
				{
					snapInBoxItem.DisplayText = selectedPath;
					snapInBoxItem.TextValue = selectedPath;
					this.m_dir.SetItem(snapInBoxItem, 1);
					this.m_dir.SetCurSel(1);
				}
				else
				{
					this.m_dir.AddSnapInBoxItem(selectedPath, this.m_snapinhelper.GetDefaultFont(), 0, 0, 0, Color.Black, selectedPath, 0, 1, "", "");
					this.m_dir.SetCurSel(1);
				}
				this.SetModified();
			}
		}

		private void OnChangeText(object sender, EventArgs e)
		{
			this.SetModified();
		}

		/// <summary>
		/// Recomputes the count as 100 minus the scroll value, so scrolling toward a smaller value
		/// raises the count. For example, Value 98 gives count 2 and 160 + 154 = 314. The count is
		/// only stored when OnApply runs.
		/// </summary>
		private void OnSMLSpin(object sender, ScrollEventArgs e)
		{
			this.m_sml_counter = 100 - this.m_spin_sml.Value;
			string resourceString = this.m_snapinhelper.GetResourceString("ids_smlformat");
			string str = "";
			int num = 160;
			if (this.m_sml_counter > 1)
			{
				num = 160 + (this.m_sml_counter - 1) * 154;
			}
			str = string.Format(resourceString, this.m_sml_counter, num);
			this.m_sml.Text = str;
			this.SetModified();
		}

		private void m_uri_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.SetModified();
		}

		private void OnUriItemCheck(object sender, ItemCheckEventArgs e)
		{
			this.SetModified();
		}

		/// <summary>
		/// OK saves through OnApply, which writes nothing when Apply is disabled, and then closes.
		/// </summary>
		private void OnOK(object sender, EventArgs e)
		{
			this.OnApply(sender, e);
			base.Close();
		}

		private void OnCancel(object sender, EventArgs e)
		{
			base.Close();
		}

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.F5)
			{
				this.OnCtrlF5();
			}
		}

		/// <summary>
		/// The extra dialog opens only while group 1 is enabled, which is not the case in read-only
		/// or no-access mode. The dialog is always marked modified afterwards, whatever was done in
		/// it.
		/// </summary>
		private void OnCtrlF5()
		{
			if (this.m_global_group_1.Enabled)
			{
				GlobalEx globalExForm = new GlobalEx(this.m_snapinhelper);
				globalExForm.ShowDialog(this);
				this.SetModified();
			}
		}

		/// <summary>
		/// Rebuilds the whole value set from scratch. It clears the collection, fixes POM to "~E",
		/// and adds each control value under its key only when that value is non-empty. It persists
		/// only if Apply is enabled, then clears the modified state.
		/// </summary>
		private void OnApply(object sender, EventArgs e)
		{
			string comboBoxValue = "";
			int num = 0;
			this.m_snapinhelper.DeleteCollection();
			this.m_snapinhelper.AddValueToCollect("POM", "~E");
			comboBoxValue = this.m_snapinhelper.GetComboBoxValue(this.m_dir);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("DIR", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetListComboBoxValue(this.m_lan);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("LAN", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetListComboBoxValue(this.m_htm);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("HTM", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetListComboBoxValue(this.m_cpm);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("CPM", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetFileComboBoxValue(this.m_htl);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("HTL", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetCheckBoxValue(this.m_uar);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("UAR", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetCheckBoxValue(this.m_apf);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("APF", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetCheckBoxValue(this.m_uap);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("UAP", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetCheckBoxValue(this.m_uvc);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("UVC", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetCheckBoxValue(this.m_uec);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("UEC", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetCheckBoxValue(this.m_u3c);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("U3C", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetCheckBoxValue(this.m_far);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("FAR", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetTimeValue(this.m_pth, this.m_pth_asap);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("PTF", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetTimeValue(this.m_ptl, this.m_ptl_asap);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("PTL", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetTimeValue(this.m_ptn, this.m_ptn_asap);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("PTN", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetCheckBoxValue(this.m_pth_prio);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("PFF", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetCheckBoxValue(this.m_ptl_prio);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("PLF", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetCheckBoxValue(this.m_ptn_prio);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("PNF", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetComboBoxValue(this.m_sid);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("SID", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetComboBoxValue(this.m_stx);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("STX", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetFileComboBoxValue(this.m_cvt);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("CVT", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetFileComboBoxValue(this.m_sit);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("SIT", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetComboBoxValue(this.m_bco);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("BCO", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetFileComboBoxValue(this.m_cpl);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("CPL", comboBoxValue);
			}
			// comboBoxValue still holds the CPL value here. Either template code forces CLO to
			// "0"; otherwise CLO is 1 + (first box ? 2 : 0) + (second box ? 1 : 0). For example,
			// only the first box checked gives 1 + 2 = 3, matching SetOptionCheckboxes.
			if (comboBoxValue == "~D" || comboBoxValue == "~E")
			{
				this.m_snapinhelper.AddValueToCollect("CLO", "0");
			}
			else
			{
				num = 0;
				if (this.m_clo_1.CheckState == CheckState.Checked)
				{
					num |= 2;
				}
				if (this.m_clo_2.CheckState == CheckState.Checked)
				{
					num |= 1;
				}
				num++;
				comboBoxValue = num.ToString();
				this.m_snapinhelper.AddValueToCollect("CLO", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetFileComboBoxValue(this.m_atl);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("ATL", comboBoxValue);
			}
			// Same encoding as CLO, applied to the ATL value and the ALO boxes.
			if (comboBoxValue == "~D" || comboBoxValue == "~E")
			{
				this.m_snapinhelper.AddValueToCollect("ALO", "0");
			}
			else
			{
				num = 0;
				if (this.m_alo_1.CheckState == CheckState.Checked)
				{
					num |= 2;
				}
				if (this.m_alo_2.CheckState == CheckState.Checked)
				{
					num |= 1;
				}
				num++;
				comboBoxValue = num.ToString();
				this.m_snapinhelper.AddValueToCollect("ALO", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetListComboBoxValue(this.m_drm);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("DRM", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetListComboBoxValue(this.m_dfi);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("DFI", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetListComboBoxValue(this.m_efs);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("EFS", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetCheckBoxValue(this.m_ocr);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("OCR", comboBoxValue);
			}
			// MSC is written as "20" when checked and "0" otherwise, rather than through
			// GetCheckBoxValue.
			if (this.m_mcs.CheckState != CheckState.Checked)
			{
				this.m_snapinhelper.AddValueToCollect("MSC", "0");
			}
			else
			{
				this.m_snapinhelper.AddValueToCollect("MSC", "20");
			}
			comboBoxValue = this.m_snapinhelper.GetListComboBoxValue(this.m_vlg);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("VLG", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetComboBoxValue(this.m_vpr);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("VPR", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetComboBoxValue(this.m_vas);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("VAS", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetListComboBoxValue(this.m_mwi);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("MWI", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetListComboBoxValue(this.m_umv);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("UMV", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetFileComboBoxValue(this.m_vpc);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("VPC", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetComboBoxValue(this.m_vpn);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("VPN", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetListComboBoxValue(this.m_sva);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("SVA", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetListComboBoxValue(this.m_evr);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("EVR", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetListComboBoxValue(this.m_evb);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("EVB", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetListComboBoxValue(this.m_evc);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("EVC", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetCheckBoxValue(this.m_pnc);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("PNC", comboBoxValue);
			}
			comboBoxValue = this.m_snapinhelper.GetCheckBoxValue(this.m_amw);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("AMW", comboBoxValue);
			}
			// The count is at least 1 after SetSML, so this string is never empty.
			comboBoxValue = this.m_sml_counter.ToString();
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("SML", comboBoxValue);
			}
			// Starts from 50 'N' characters, sets 'Y' for checked items using the reverse of
			// SetURI's mapping, and keeps only the first Items.Count (23) characters. For example,
			// checking only item 17 yields 'Y' at position 20.
			char[] charArray = new char[50];
			num = 0;
			while (num < 50)
			{
				charArray[num] = 'N';
				num++;
			}
			num = 0;
			while (num < this.m_uri.Items.Count)
			{
				ListViewItem item = this.m_uri.Items[num];
				if (num <= 16)
				{
					if (item.Checked)
					{
						charArray[num] = 'Y';
					}
				}
				else if (num == 17)
				{
					if (item.Checked)
					{
						charArray[20] = 'Y';
					}
				}
				else if (num >= 18 && num <= 20)
				{
					if (item.Checked)
					{
						charArray[num - 1] = 'Y';
					}
				}
				else if (num == 21)
				{
					if (item.Checked)
					{
						charArray[num] = 'Y';
					}
				}
				else if (num == 22 && item.Checked)
				{
					charArray[num] = 'Y';
				}
				num++;
			}
			comboBoxValue = new string(charArray, 0, this.m_uri.Items.Count);
			if (comboBoxValue.Length > 0)
			{
				this.m_snapinhelper.AddValueToCollect("URI", comboBoxValue);
			}
			// An unchanged dialog skips SaveCollection, even though the collection was rebuilt
			// above.
			if (this.m_apply.Enabled)
			{
				this.m_snapinhelper.SaveCollection();
			}
			this.ResetModified();
		}

		/// <summary>
		/// Releases the designer-created components along with the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the four tabs and wires the handlers. Most combos report to OnSelChange; ATL and
		/// CPL have their own handlers, UMV uses OnChangeText, and AMW and PNC use CheckedChanged.
		/// The "asap" boxes go to the OnPT*Clicked handlers and the other checkboxes to
		/// OnCheckboxClicked. The three m_uri groups that InitDialog indexes as 0–2 are loaded here
		/// from resources.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(GlobalSettings));
			this.m_ok = new Button();
			this.m_cancel = new Button();
			this.m_apply = new Button();
			this.m_ConfigTab = new TabControl();
			this.m_config_page_1 = new TabPage();
			this.m_global_group_2 = new GroupBox();
			this.m_cpm = new SnapInCombobox();
			this.m_label_time = new Label();
			this.m_conn_pic_2 = new PictureBox();
			this.m_label_ptn = new Label();
			this.m_label_pth = new Label();
			this.m_pth = new DateTimePicker();
			this.m_label_ptl = new Label();
			this.m_ptl_asap = new CheckBox();
			this.m_ptn = new DateTimePicker();
			this.m_label_cpm = new Label();
			this.m_ptn_asap = new CheckBox();
			this.m_ptl = new DateTimePicker();
			this.m_far = new CheckBox();
			this.m_pth_asap = new CheckBox();
			this.m_uec = new CheckBox();
			this.m_uvc = new CheckBox();
			this.m_ptl_prio = new CheckBox();
			this.m_pth_prio = new CheckBox();
			this.m_u3c = new CheckBox();
			this.m_label_faxsend = new Label();
			this.m_ptn_prio = new CheckBox();
			this.m_global_group_1 = new GroupBox();
			this.m_htl = new SnapInCombobox();
			this.m_label_htl = new Label();
			this.m_conn_pic_1 = new PictureBox();
			this.m_htm = new SnapInCombobox();
			this.m_label_options2 = new Label();
			this.m_lan = new SnapInCombobox();
			this.m_apf = new CheckBox();
			this.m_dir = new SnapInCombobox();
			this.m_uap = new CheckBox();
			this.m_uar = new CheckBox();
			this.m_label_lan = new Label();
			this.m_label_dir = new Label();
			this.m_brs_dir = new Button();
			this.m_label_htm = new Label();
			this.m_label_options = new Label();
			this.m_config_page_2 = new TabPage();
			this.m_global_group_3 = new GroupBox();
			this.m_mcs = new CheckBox();
			this.m_label_stx = new Label();
			this.m_efs = new SnapInCombobox();
			this.m_dfi = new SnapInCombobox();
			this.m_drm = new SnapInCombobox();
			this.m_atl = new SnapInCombobox();
			this.m_cpl = new SnapInCombobox();
			this.m_bco = new SnapInCombobox();
			this.m_sit = new SnapInCombobox();
			this.m_cvt = new SnapInCombobox();
			this.m_stx = new SnapInCombobox();
			this.m_sid = new SnapInCombobox();
			this.m_ocr = new CheckBox();
			this.m_alo_2 = new CheckBox();
			this.m_alo_1 = new CheckBox();
			this.m_clo_2 = new CheckBox();
			this.m_clo_1 = new CheckBox();
			this.m_label_efs = new Label();
			this.m_label_drm = new Label();
			this.m_label_dfi = new Label();
			this.m_label_atl = new Label();
			this.m_label_cpl = new Label();
			this.m_label_bco = new Label();
			this.m_label_sit = new Label();
			this.m_label_cvt = new Label();
			this.m_label_sid = new Label();
			this.m_conn_pic_3 = new PictureBox();
			this.m_config_page_3 = new TabPage();
			this.m_global_group_4 = new GroupBox();
			this.m_amw = new CheckBox();
			this.m_umv = new SnapInCombobox();
			this.m_label_umv = new Label();
			this.m_evb = new SnapInCombobox();
			this.m_label_evb = new Label();
			this.m_evc = new SnapInCombobox();
			this.m_label_evc = new Label();
			this.m_evr = new SnapInCombobox();
			this.m_label_evr = new Label();
			this.m_pnc = new CheckBox();
			this.m_sva = new SnapInCombobox();
			this.m_label_sva = new Label();
			this.m_vpn = new SnapInCombobox();
			this.m_va3 = new TextBox();
			this.m_va2 = new TextBox();
			this.m_va1 = new TextBox();
			this.m_vpc = new SnapInCombobox();
			this.m_mwi = new SnapInCombobox();
			this.m_vas = new SnapInCombobox();
			this.m_vpr = new SnapInCombobox();
			this.m_vlg = new SnapInCombobox();
			this.m_label_va3 = new Label();
			this.m_label_va2 = new Label();
			this.m_label_va1 = new Label();
			this.m_label_pin = new Label();
			this.m_label_vpc = new Label();
			this.m_label_vip = new Label();
			this.m_label_vas = new Label();
			this.m_label_vpr = new Label();
			this.m_conn_pic_4 = new PictureBox();
			this.m_label_vlg = new Label();
			this.m_config_page_4 = new TabPage();
			this.m_global_group_5 = new GroupBox();
			this.m_conn_pic_5 = new PictureBox();
			this.m_spin_sml = new VScrollBar();
			this.m_sml = new TextBox();
			this.m_label_sml = new Label();
			this.m_uri = new ListView();
			this.col1 = new ColumnHeader();
			this.m_ConfigTab.SuspendLayout();
			this.m_config_page_1.SuspendLayout();
			this.m_global_group_2.SuspendLayout();
			((ISupportInitialize)this.m_conn_pic_2).BeginInit();
			this.m_global_group_1.SuspendLayout();
			((ISupportInitialize)this.m_conn_pic_1).BeginInit();
			this.m_config_page_2.SuspendLayout();
			this.m_global_group_3.SuspendLayout();
			((ISupportInitialize)this.m_conn_pic_3).BeginInit();
			this.m_config_page_3.SuspendLayout();
			this.m_global_group_4.SuspendLayout();
			((ISupportInitialize)this.m_conn_pic_4).BeginInit();
			this.m_config_page_4.SuspendLayout();
			this.m_global_group_5.SuspendLayout();
			((ISupportInitialize)this.m_conn_pic_5).BeginInit();
			this.SuspendLayout();
			componentResourceManager.ApplyResources(this.m_ok, "m_ok");
			this.m_ok.Name = "m_ok";
			this.m_ok.UseVisualStyleBackColor = true;
			this.m_ok.Click += new EventHandler(this.OnOK);
			componentResourceManager.ApplyResources(this.m_cancel, "m_cancel");
			this.m_cancel.Name = "m_cancel";
			this.m_cancel.UseVisualStyleBackColor = true;
			this.m_cancel.Click += new EventHandler(this.OnCancel);
			componentResourceManager.ApplyResources(this.m_apply, "m_apply");
			this.m_apply.Name = "m_apply";
			this.m_apply.UseVisualStyleBackColor = true;
			this.m_apply.Click += new EventHandler(this.OnApply);
			this.m_ConfigTab.Controls.Add(this.m_config_page_1);
			this.m_ConfigTab.Controls.Add(this.m_config_page_2);
			this.m_ConfigTab.Controls.Add(this.m_config_page_3);
			this.m_ConfigTab.Controls.Add(this.m_config_page_4);
			componentResourceManager.ApplyResources(this.m_ConfigTab, "m_ConfigTab");
			this.m_ConfigTab.Name = "m_ConfigTab";
			this.m_ConfigTab.SelectedIndex = 0;
			this.m_config_page_1.Controls.Add(this.m_global_group_2);
			this.m_config_page_1.Controls.Add(this.m_global_group_1);
			componentResourceManager.ApplyResources(this.m_config_page_1, "m_config_page_1");
			this.m_config_page_1.Name = "m_config_page_1";
			this.m_config_page_1.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(this.m_global_group_2, "m_global_group_2");
			this.m_global_group_2.Controls.Add(this.m_cpm);
			this.m_global_group_2.Controls.Add(this.m_label_time);
			this.m_global_group_2.Controls.Add(this.m_conn_pic_2);
			this.m_global_group_2.Controls.Add(this.m_label_ptn);
			this.m_global_group_2.Controls.Add(this.m_label_pth);
			this.m_global_group_2.Controls.Add(this.m_pth);
			this.m_global_group_2.Controls.Add(this.m_label_ptl);
			this.m_global_group_2.Controls.Add(this.m_ptl_asap);
			this.m_global_group_2.Controls.Add(this.m_ptn);
			this.m_global_group_2.Controls.Add(this.m_label_cpm);
			this.m_global_group_2.Controls.Add(this.m_ptn_asap);
			this.m_global_group_2.Controls.Add(this.m_ptl);
			this.m_global_group_2.Controls.Add(this.m_far);
			this.m_global_group_2.Controls.Add(this.m_pth_asap);
			this.m_global_group_2.Controls.Add(this.m_uec);
			this.m_global_group_2.Controls.Add(this.m_uvc);
			this.m_global_group_2.Controls.Add(this.m_ptl_prio);
			this.m_global_group_2.Controls.Add(this.m_pth_prio);
			this.m_global_group_2.Controls.Add(this.m_u3c);
			this.m_global_group_2.Controls.Add(this.m_label_faxsend);
			this.m_global_group_2.Controls.Add(this.m_ptn_prio);
			this.m_global_group_2.Name = "m_global_group_2";
			this.m_global_group_2.TabStop = false;
			componentResourceManager.ApplyResources(this.m_cpm, "m_cpm");
			this.m_cpm.DefaultIndex = 0;
			this.m_cpm.EmptyIndex = 0;
			this.m_cpm.MaxEntries = 0;
			this.m_cpm.Name = "m_cpm";
			this.m_cpm.ReadOnly = false;
			this.m_cpm.Short = false;
			this.m_cpm.OnModified += new EventHandler(this.OnSelChange);
			componentResourceManager.ApplyResources(this.m_label_time, "m_label_time");
			this.m_label_time.Name = "m_label_time";
			this.m_conn_pic_2.Image = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_FAX;
			componentResourceManager.ApplyResources(this.m_conn_pic_2, "m_conn_pic_2");
			this.m_conn_pic_2.Name = "m_conn_pic_2";
			this.m_conn_pic_2.TabStop = false;
			componentResourceManager.ApplyResources(this.m_label_ptn, "m_label_ptn");
			this.m_label_ptn.Name = "m_label_ptn";
			componentResourceManager.ApplyResources(this.m_label_pth, "m_label_pth");
			this.m_label_pth.Name = "m_label_pth";
			this.m_pth.Format = DateTimePickerFormat.Time;
			componentResourceManager.ApplyResources(this.m_pth, "m_pth");
			this.m_pth.Name = "m_pth";
			this.m_pth.ShowUpDown = true;
			componentResourceManager.ApplyResources(this.m_label_ptl, "m_label_ptl");
			this.m_label_ptl.Name = "m_label_ptl";
			componentResourceManager.ApplyResources(this.m_ptl_asap, "m_ptl_asap");
			this.m_ptl_asap.Name = "m_ptl_asap";
			this.m_ptl_asap.UseVisualStyleBackColor = true;
			this.m_ptl_asap.Click += new EventHandler(this.OnPTLClicked);
			this.m_ptn.Format = DateTimePickerFormat.Time;
			componentResourceManager.ApplyResources(this.m_ptn, "m_ptn");
			this.m_ptn.Name = "m_ptn";
			this.m_ptn.ShowUpDown = true;
			componentResourceManager.ApplyResources(this.m_label_cpm, "m_label_cpm");
			this.m_label_cpm.Name = "m_label_cpm";
			componentResourceManager.ApplyResources(this.m_ptn_asap, "m_ptn_asap");
			this.m_ptn_asap.Name = "m_ptn_asap";
			this.m_ptn_asap.UseVisualStyleBackColor = true;
			this.m_ptn_asap.Click += new EventHandler(this.OnPTNClicked);
			this.m_ptl.Format = DateTimePickerFormat.Time;
			componentResourceManager.ApplyResources(this.m_ptl, "m_ptl");
			this.m_ptl.Name = "m_ptl";
			this.m_ptl.ShowUpDown = true;
			componentResourceManager.ApplyResources(this.m_far, "m_far");
			this.m_far.Name = "m_far";
			this.m_far.UseVisualStyleBackColor = true;
			this.m_far.Click += new EventHandler(this.OnCheckboxClicked);
			componentResourceManager.ApplyResources(this.m_pth_asap, "m_pth_asap");
			this.m_pth_asap.Name = "m_pth_asap";
			this.m_pth_asap.UseVisualStyleBackColor = true;
			this.m_pth_asap.Click += new EventHandler(this.OnPTHClicked);
			componentResourceManager.ApplyResources(this.m_uec, "m_uec");
			this.m_uec.Name = "m_uec";
			this.m_uec.UseVisualStyleBackColor = true;
			this.m_uec.Click += new EventHandler(this.OnCheckboxClicked);
			componentResourceManager.ApplyResources(this.m_uvc, "m_uvc");
			this.m_uvc.Name = "m_uvc";
			this.m_uvc.UseVisualStyleBackColor = true;
			this.m_uvc.Click += new EventHandler(this.OnCheckboxClicked);
			componentResourceManager.ApplyResources(this.m_ptl_prio, "m_ptl_prio");
			this.m_ptl_prio.Name = "m_ptl_prio";
			this.m_ptl_prio.UseVisualStyleBackColor = true;
			this.m_ptl_prio.Click += new EventHandler(this.OnCheckboxClicked);
			componentResourceManager.ApplyResources(this.m_pth_prio, "m_pth_prio");
			this.m_pth_prio.Name = "m_pth_prio";
			this.m_pth_prio.UseVisualStyleBackColor = true;
			this.m_pth_prio.Click += new EventHandler(this.OnCheckboxClicked);
			componentResourceManager.ApplyResources(this.m_u3c, "m_u3c");
			this.m_u3c.Name = "m_u3c";
			this.m_u3c.UseVisualStyleBackColor = true;
			this.m_u3c.Click += new EventHandler(this.OnCheckboxClicked);
			componentResourceManager.ApplyResources(this.m_label_faxsend, "m_label_faxsend");
			this.m_label_faxsend.Name = "m_label_faxsend";
			componentResourceManager.ApplyResources(this.m_ptn_prio, "m_ptn_prio");
			this.m_ptn_prio.Name = "m_ptn_prio";
			this.m_ptn_prio.UseVisualStyleBackColor = true;
			this.m_ptn_prio.Click += new EventHandler(this.OnCheckboxClicked);
			this.m_global_group_1.Controls.Add(this.m_htl);
			this.m_global_group_1.Controls.Add(this.m_label_htl);
			this.m_global_group_1.Controls.Add(this.m_conn_pic_1);
			this.m_global_group_1.Controls.Add(this.m_htm);
			this.m_global_group_1.Controls.Add(this.m_label_options2);
			this.m_global_group_1.Controls.Add(this.m_lan);
			this.m_global_group_1.Controls.Add(this.m_apf);
			this.m_global_group_1.Controls.Add(this.m_dir);
			this.m_global_group_1.Controls.Add(this.m_uap);
			this.m_global_group_1.Controls.Add(this.m_uar);
			this.m_global_group_1.Controls.Add(this.m_label_lan);
			this.m_global_group_1.Controls.Add(this.m_label_dir);
			this.m_global_group_1.Controls.Add(this.m_brs_dir);
			this.m_global_group_1.Controls.Add(this.m_label_htm);
			this.m_global_group_1.Controls.Add(this.m_label_options);
			componentResourceManager.ApplyResources(this.m_global_group_1, "m_global_group_1");
			this.m_global_group_1.Name = "m_global_group_1";
			this.m_global_group_1.TabStop = false;
			componentResourceManager.ApplyResources(this.m_htl, "m_htl");
			this.m_htl.DefaultIndex = 0;
			this.m_htl.EmptyIndex = 0;
			this.m_htl.MaxEntries = 0;
			this.m_htl.Name = "m_htl";
			this.m_htl.ReadOnly = false;
			this.m_htl.Short = false;
			this.m_htl.OnModified += new EventHandler(this.OnSelChange);
			componentResourceManager.ApplyResources(this.m_label_htl, "m_label_htl");
			this.m_label_htl.Name = "m_label_htl";
			this.m_conn_pic_1.Image = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_FAX;
			componentResourceManager.ApplyResources(this.m_conn_pic_1, "m_conn_pic_1");
			this.m_conn_pic_1.Name = "m_conn_pic_1";
			this.m_conn_pic_1.TabStop = false;
			componentResourceManager.ApplyResources(this.m_htm, "m_htm");
			this.m_htm.DefaultIndex = 0;
			this.m_htm.EmptyIndex = 0;
			this.m_htm.MaxEntries = 0;
			this.m_htm.Name = "m_htm";
			this.m_htm.ReadOnly = false;
			this.m_htm.Short = false;
			this.m_htm.OnModified += new EventHandler(this.OnSelChange);
			componentResourceManager.ApplyResources(this.m_label_options2, "m_label_options2");
			this.m_label_options2.Name = "m_label_options2";
			componentResourceManager.ApplyResources(this.m_lan, "m_lan");
			this.m_lan.DefaultIndex = 0;
			this.m_lan.EmptyIndex = 0;
			this.m_lan.MaxEntries = 0;
			this.m_lan.Name = "m_lan";
			this.m_lan.ReadOnly = false;
			this.m_lan.Short = false;
			this.m_lan.OnModified += new EventHandler(this.OnSelChange);
			componentResourceManager.ApplyResources(this.m_apf, "m_apf");
			this.m_apf.Name = "m_apf";
			this.m_apf.UseVisualStyleBackColor = true;
			this.m_apf.Click += new EventHandler(this.OnCheckboxClicked);
			componentResourceManager.ApplyResources(this.m_dir, "m_dir");
			this.m_dir.DefaultIndex = 0;
			this.m_dir.EmptyIndex = 0;
			this.m_dir.MaxEntries = 0;
			this.m_dir.Name = "m_dir";
			this.m_dir.ReadOnly = false;
			this.m_dir.Short = false;
			this.m_dir.OnModified += new EventHandler(this.OnSelChange);
			componentResourceManager.ApplyResources(this.m_uap, "m_uap");
			this.m_uap.Name = "m_uap";
			this.m_uap.UseVisualStyleBackColor = true;
			this.m_uap.Click += new EventHandler(this.OnCheckboxClicked);
			componentResourceManager.ApplyResources(this.m_uar, "m_uar");
			this.m_uar.Name = "m_uar";
			this.m_uar.UseVisualStyleBackColor = true;
			this.m_uar.Click += new EventHandler(this.OnCheckboxClicked);
			componentResourceManager.ApplyResources(this.m_label_lan, "m_label_lan");
			this.m_label_lan.Name = "m_label_lan";
			componentResourceManager.ApplyResources(this.m_label_dir, "m_label_dir");
			this.m_label_dir.Name = "m_label_dir";
			componentResourceManager.ApplyResources(this.m_brs_dir, "m_brs_dir");
			this.m_brs_dir.Name = "m_brs_dir";
			this.m_brs_dir.UseVisualStyleBackColor = true;
			this.m_brs_dir.Click += new EventHandler(this.OnBrsDIR);
			componentResourceManager.ApplyResources(this.m_label_htm, "m_label_htm");
			this.m_label_htm.Name = "m_label_htm";
			componentResourceManager.ApplyResources(this.m_label_options, "m_label_options");
			this.m_label_options.Name = "m_label_options";
			this.m_config_page_2.Controls.Add(this.m_global_group_3);
			componentResourceManager.ApplyResources(this.m_config_page_2, "m_config_page_2");
			this.m_config_page_2.Name = "m_config_page_2";
			this.m_config_page_2.UseVisualStyleBackColor = true;
			this.m_global_group_3.Controls.Add(this.m_mcs);
			this.m_global_group_3.Controls.Add(this.m_label_stx);
			this.m_global_group_3.Controls.Add(this.m_efs);
			this.m_global_group_3.Controls.Add(this.m_dfi);
			this.m_global_group_3.Controls.Add(this.m_drm);
			this.m_global_group_3.Controls.Add(this.m_atl);
			this.m_global_group_3.Controls.Add(this.m_cpl);
			this.m_global_group_3.Controls.Add(this.m_bco);
			this.m_global_group_3.Controls.Add(this.m_sit);
			this.m_global_group_3.Controls.Add(this.m_cvt);
			this.m_global_group_3.Controls.Add(this.m_stx);
			this.m_global_group_3.Controls.Add(this.m_sid);
			this.m_global_group_3.Controls.Add(this.m_ocr);
			this.m_global_group_3.Controls.Add(this.m_alo_2);
			this.m_global_group_3.Controls.Add(this.m_alo_1);
			this.m_global_group_3.Controls.Add(this.m_clo_2);
			this.m_global_group_3.Controls.Add(this.m_clo_1);
			this.m_global_group_3.Controls.Add(this.m_label_efs);
			this.m_global_group_3.Controls.Add(this.m_label_drm);
			this.m_global_group_3.Controls.Add(this.m_label_dfi);
			this.m_global_group_3.Controls.Add(this.m_label_atl);
			this.m_global_group_3.Controls.Add(this.m_label_cpl);
			this.m_global_group_3.Controls.Add(this.m_label_bco);
			this.m_global_group_3.Controls.Add(this.m_label_sit);
			this.m_global_group_3.Controls.Add(this.m_label_cvt);
			this.m_global_group_3.Controls.Add(this.m_label_sid);
			this.m_global_group_3.Controls.Add(this.m_conn_pic_3);
			componentResourceManager.ApplyResources(this.m_global_group_3, "m_global_group_3");
			this.m_global_group_3.Name = "m_global_group_3";
			this.m_global_group_3.TabStop = false;
			componentResourceManager.ApplyResources(this.m_mcs, "m_mcs");
			this.m_mcs.Name = "m_mcs";
			this.m_mcs.UseVisualStyleBackColor = true;
			this.m_mcs.Click += new EventHandler(this.OnCheckboxClicked);
			componentResourceManager.ApplyResources(this.m_label_stx, "m_label_stx");
			this.m_label_stx.Name = "m_label_stx";
			componentResourceManager.ApplyResources(this.m_efs, "m_efs");
			this.m_efs.DefaultIndex = 0;
			this.m_efs.EmptyIndex = 0;
			this.m_efs.MaxEntries = 0;
			this.m_efs.Name = "m_efs";
			this.m_efs.ReadOnly = false;
			this.m_efs.Short = false;
			this.m_efs.OnModified += new EventHandler(this.OnSelChange);
			componentResourceManager.ApplyResources(this.m_dfi, "m_dfi");
			this.m_dfi.DefaultIndex = 0;
			this.m_dfi.EmptyIndex = 0;
			this.m_dfi.MaxEntries = 0;
			this.m_dfi.Name = "m_dfi";
			this.m_dfi.ReadOnly = false;
			this.m_dfi.Short = false;
			this.m_dfi.OnModified += new EventHandler(this.OnSelChange);
			componentResourceManager.ApplyResources(this.m_drm, "m_drm");
			this.m_drm.DefaultIndex = 0;
			this.m_drm.EmptyIndex = 0;
			this.m_drm.MaxEntries = 0;
			this.m_drm.Name = "m_drm";
			this.m_drm.ReadOnly = false;
			this.m_drm.Short = false;
			this.m_drm.OnModified += new EventHandler(this.OnSelChange);
			componentResourceManager.ApplyResources(this.m_atl, "m_atl");
			this.m_atl.DefaultIndex = 0;
			this.m_atl.EmptyIndex = 0;
			this.m_atl.MaxEntries = 0;
			this.m_atl.Name = "m_atl";
			this.m_atl.ReadOnly = false;
			this.m_atl.Short = false;
			this.m_atl.OnModified += new EventHandler(this.OnATLModified);
			componentResourceManager.ApplyResources(this.m_cpl, "m_cpl");
			this.m_cpl.DefaultIndex = 0;
			this.m_cpl.EmptyIndex = 0;
			this.m_cpl.MaxEntries = 0;
			this.m_cpl.Name = "m_cpl";
			this.m_cpl.ReadOnly = false;
			this.m_cpl.Short = false;
			this.m_cpl.OnModified += new EventHandler(this.OnCPLModified);
			componentResourceManager.ApplyResources(this.m_bco, "m_bco");
			this.m_bco.DefaultIndex = 0;
			this.m_bco.EmptyIndex = 0;
			this.m_bco.MaxEntries = 0;
			this.m_bco.Name = "m_bco";
			this.m_bco.ReadOnly = false;
			this.m_bco.Short = false;
			this.m_bco.OnModified += new EventHandler(this.OnSelChange);
			componentResourceManager.ApplyResources(this.m_sit, "m_sit");
			this.m_sit.DefaultIndex = 0;
			this.m_sit.EmptyIndex = 0;
			this.m_sit.MaxEntries = 0;
			this.m_sit.Name = "m_sit";
			this.m_sit.ReadOnly = false;
			this.m_sit.Short = false;
			this.m_sit.OnModified += new EventHandler(this.OnSelChange);
			componentResourceManager.ApplyResources(this.m_cvt, "m_cvt");
			this.m_cvt.DefaultIndex = 0;
			this.m_cvt.EmptyIndex = 0;
			this.m_cvt.MaxEntries = 0;
			this.m_cvt.Name = "m_cvt";
			this.m_cvt.ReadOnly = false;
			this.m_cvt.Short = false;
			this.m_cvt.OnModified += new EventHandler(this.OnSelChange);
			componentResourceManager.ApplyResources(this.m_stx, "m_stx");
			this.m_stx.DefaultIndex = 0;
			this.m_stx.EmptyIndex = 0;
			this.m_stx.MaxEntries = 0;
			this.m_stx.Name = "m_stx";
			this.m_stx.ReadOnly = false;
			this.m_stx.Short = false;
			this.m_stx.OnModified += new EventHandler(this.OnSelChange);
			componentResourceManager.ApplyResources(this.m_sid, "m_sid");
			this.m_sid.DefaultIndex = 0;
			this.m_sid.EmptyIndex = 0;
			this.m_sid.MaxEntries = 0;
			this.m_sid.Name = "m_sid";
			this.m_sid.ReadOnly = false;
			this.m_sid.Short = false;
			this.m_sid.OnModified += new EventHandler(this.OnSelChange);
			componentResourceManager.ApplyResources(this.m_ocr, "m_ocr");
			this.m_ocr.Name = "m_ocr";
			this.m_ocr.UseVisualStyleBackColor = true;
			this.m_ocr.Click += new EventHandler(this.OnCheckboxClicked);
			componentResourceManager.ApplyResources(this.m_alo_2, "m_alo_2");
			this.m_alo_2.Name = "m_alo_2";
			this.m_alo_2.UseVisualStyleBackColor = true;
			this.m_alo_2.Click += new EventHandler(this.OnCheckboxClicked);
			componentResourceManager.ApplyResources(this.m_alo_1, "m_alo_1");
			this.m_alo_1.Name = "m_alo_1";
			this.m_alo_1.UseVisualStyleBackColor = true;
			this.m_alo_1.Click += new EventHandler(this.OnCheckboxClicked);
			componentResourceManager.ApplyResources(this.m_clo_2, "m_clo_2");
			this.m_clo_2.Name = "m_clo_2";
			this.m_clo_2.UseVisualStyleBackColor = true;
			this.m_clo_2.Click += new EventHandler(this.OnCheckboxClicked);
			componentResourceManager.ApplyResources(this.m_clo_1, "m_clo_1");
			this.m_clo_1.Name = "m_clo_1";
			this.m_clo_1.UseVisualStyleBackColor = true;
			this.m_clo_1.Click += new EventHandler(this.OnCheckboxClicked);
			componentResourceManager.ApplyResources(this.m_label_efs, "m_label_efs");
			this.m_label_efs.Name = "m_label_efs";
			componentResourceManager.ApplyResources(this.m_label_drm, "m_label_drm");
			this.m_label_drm.Name = "m_label_drm";
			componentResourceManager.ApplyResources(this.m_label_dfi, "m_label_dfi");
			this.m_label_dfi.Name = "m_label_dfi";
			componentResourceManager.ApplyResources(this.m_label_atl, "m_label_atl");
			this.m_label_atl.Name = "m_label_atl";
			componentResourceManager.ApplyResources(this.m_label_cpl, "m_label_cpl");
			this.m_label_cpl.Name = "m_label_cpl";
			componentResourceManager.ApplyResources(this.m_label_bco, "m_label_bco");
			this.m_label_bco.Name = "m_label_bco";
			componentResourceManager.ApplyResources(this.m_label_sit, "m_label_sit");
			this.m_label_sit.Name = "m_label_sit";
			componentResourceManager.ApplyResources(this.m_label_cvt, "m_label_cvt");
			this.m_label_cvt.Name = "m_label_cvt";
			componentResourceManager.ApplyResources(this.m_label_sid, "m_label_sid");
			this.m_label_sid.Name = "m_label_sid";
			this.m_conn_pic_3.Image = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_FAX;
			componentResourceManager.ApplyResources(this.m_conn_pic_3, "m_conn_pic_3");
			this.m_conn_pic_3.Name = "m_conn_pic_3";
			this.m_conn_pic_3.TabStop = false;
			this.m_config_page_3.Controls.Add(this.m_global_group_4);
			componentResourceManager.ApplyResources(this.m_config_page_3, "m_config_page_3");
			this.m_config_page_3.Name = "m_config_page_3";
			this.m_config_page_3.UseVisualStyleBackColor = true;
			this.m_global_group_4.Controls.Add(this.m_amw);
			this.m_global_group_4.Controls.Add(this.m_umv);
			this.m_global_group_4.Controls.Add(this.m_label_umv);
			this.m_global_group_4.Controls.Add(this.m_evb);
			this.m_global_group_4.Controls.Add(this.m_label_evb);
			this.m_global_group_4.Controls.Add(this.m_evc);
			this.m_global_group_4.Controls.Add(this.m_label_evc);
			this.m_global_group_4.Controls.Add(this.m_evr);
			this.m_global_group_4.Controls.Add(this.m_label_evr);
			this.m_global_group_4.Controls.Add(this.m_pnc);
			this.m_global_group_4.Controls.Add(this.m_sva);
			this.m_global_group_4.Controls.Add(this.m_label_sva);
			this.m_global_group_4.Controls.Add(this.m_vpn);
			this.m_global_group_4.Controls.Add(this.m_va3);
			this.m_global_group_4.Controls.Add(this.m_va2);
			this.m_global_group_4.Controls.Add(this.m_va1);
			this.m_global_group_4.Controls.Add(this.m_vpc);
			this.m_global_group_4.Controls.Add(this.m_mwi);
			this.m_global_group_4.Controls.Add(this.m_vas);
			this.m_global_group_4.Controls.Add(this.m_vpr);
			this.m_global_group_4.Controls.Add(this.m_vlg);
			this.m_global_group_4.Controls.Add(this.m_label_va3);
			this.m_global_group_4.Controls.Add(this.m_label_va2);
			this.m_global_group_4.Controls.Add(this.m_label_va1);
			this.m_global_group_4.Controls.Add(this.m_label_pin);
			this.m_global_group_4.Controls.Add(this.m_label_vpc);
			this.m_global_group_4.Controls.Add(this.m_label_vip);
			this.m_global_group_4.Controls.Add(this.m_label_vas);
			this.m_global_group_4.Controls.Add(this.m_label_vpr);
			this.m_global_group_4.Controls.Add(this.m_conn_pic_4);
			this.m_global_group_4.Controls.Add(this.m_label_vlg);
			componentResourceManager.ApplyResources(this.m_global_group_4, "m_global_group_4");
			this.m_global_group_4.Name = "m_global_group_4";
			this.m_global_group_4.TabStop = false;
			componentResourceManager.ApplyResources(this.m_amw, "m_amw");
			this.m_amw.Name = "m_amw";
			this.m_amw.UseVisualStyleBackColor = true;
			this.m_amw.CheckedChanged += new EventHandler(this.OnChangedAMW);
			componentResourceManager.ApplyResources(this.m_umv, "m_umv");
			this.m_umv.DefaultIndex = 0;
			this.m_umv.EmptyIndex = 0;
			this.m_umv.MaxEntries = 0;
			this.m_umv.Name = "m_umv";
			this.m_umv.ReadOnly = false;
			this.m_umv.Short = false;
			this.m_umv.OnModified += new EventHandler(this.OnChangeText);
			componentResourceManager.ApplyResources(this.m_label_umv, "m_label_umv");
			this.m_label_umv.Name = "m_label_umv";
			componentResourceManager.ApplyResources(this.m_evb, "m_evb");
			this.m_evb.DefaultIndex = 0;
			this.m_evb.EmptyIndex = 0;
			this.m_evb.MaxEntries = 0;
			this.m_evb.Name = "m_evb";
			this.m_evb.ReadOnly = false;
			this.m_evb.Short = false;
			this.m_evb.OnModified += new EventHandler(this.OnSelChange);
			componentResourceManager.ApplyResources(this.m_label_evb, "m_label_evb");
			this.m_label_evb.Name = "m_label_evb";
			componentResourceManager.ApplyResources(this.m_evc, "m_evc");
			this.m_evc.DefaultIndex = 0;
			this.m_evc.EmptyIndex = 0;
			this.m_evc.MaxEntries = 0;
			this.m_evc.Name = "m_evc";
			this.m_evc.ReadOnly = false;
			this.m_evc.Short = false;
			this.m_evc.OnModified += new EventHandler(this.OnSelChange);
			componentResourceManager.ApplyResources(this.m_label_evc, "m_label_evc");
			this.m_label_evc.Name = "m_label_evc";
			componentResourceManager.ApplyResources(this.m_evr, "m_evr");
			this.m_evr.DefaultIndex = 0;
			this.m_evr.EmptyIndex = 0;
			this.m_evr.MaxEntries = 0;
			this.m_evr.Name = "m_evr";
			this.m_evr.ReadOnly = false;
			this.m_evr.Short = false;
			this.m_evr.OnModified += new EventHandler(this.OnSelChange);
			componentResourceManager.ApplyResources(this.m_label_evr, "m_label_evr");
			this.m_label_evr.Name = "m_label_evr";
			componentResourceManager.ApplyResources(this.m_pnc, "m_pnc");
			this.m_pnc.Name = "m_pnc";
			this.m_pnc.UseVisualStyleBackColor = true;
			this.m_pnc.CheckedChanged += new EventHandler(this.OnPNCChange);
			componentResourceManager.ApplyResources(this.m_sva, "m_sva");
			this.m_sva.DefaultIndex = 0;
			this.m_sva.EmptyIndex = 0;
			this.m_sva.MaxEntries = 0;
			this.m_sva.Name = "m_sva";
			this.m_sva.ReadOnly = false;
			this.m_sva.Short = false;
			this.m_sva.OnModified += new EventHandler(this.OnSelChange);
			componentResourceManager.ApplyResources(this.m_label_sva, "m_label_sva");
			this.m_label_sva.Name = "m_label_sva";
			componentResourceManager.ApplyResources(this.m_vpn, "m_vpn");
			this.m_vpn.DefaultIndex = 0;
			this.m_vpn.EmptyIndex = 0;
			this.m_vpn.MaxEntries = 0;
			this.m_vpn.Name = "m_vpn";
			this.m_vpn.ReadOnly = false;
			this.m_vpn.Short = false;
			this.m_vpn.OnModified += new EventHandler(this.OnSelChange);
			componentResourceManager.ApplyResources(this.m_va3, "m_va3");
			this.m_va3.Name = "m_va3";
			componentResourceManager.ApplyResources(this.m_va2, "m_va2");
			this.m_va2.Name = "m_va2";
			componentResourceManager.ApplyResources(this.m_va1, "m_va1");
			this.m_va1.Name = "m_va1";
			componentResourceManager.ApplyResources(this.m_vpc, "m_vpc");
			this.m_vpc.DefaultIndex = 0;
			this.m_vpc.EmptyIndex = 0;
			this.m_vpc.MaxEntries = 0;
			this.m_vpc.Name = "m_vpc";
			this.m_vpc.ReadOnly = false;
			this.m_vpc.Short = false;
			this.m_vpc.OnModified += new EventHandler(this.OnSelChange);
			componentResourceManager.ApplyResources(this.m_mwi, "m_mwi");
			this.m_mwi.DefaultIndex = 0;
			this.m_mwi.EmptyIndex = 0;
			this.m_mwi.MaxEntries = 0;
			this.m_mwi.Name = "m_mwi";
			this.m_mwi.ReadOnly = false;
			this.m_mwi.Short = false;
			this.m_mwi.OnModified += new EventHandler(this.OnSelChange);
			componentResourceManager.ApplyResources(this.m_vas, "m_vas");
			this.m_vas.DefaultIndex = 0;
			this.m_vas.EmptyIndex = 0;
			this.m_vas.MaxEntries = 0;
			this.m_vas.Name = "m_vas";
			this.m_vas.ReadOnly = false;
			this.m_vas.Short = false;
			this.m_vas.OnModified += new EventHandler(this.OnSelChange);
			componentResourceManager.ApplyResources(this.m_vpr, "m_vpr");
			this.m_vpr.DefaultIndex = 0;
			this.m_vpr.EmptyIndex = 0;
			this.m_vpr.MaxEntries = 0;
			this.m_vpr.Name = "m_vpr";
			this.m_vpr.ReadOnly = false;
			this.m_vpr.Short = false;
			this.m_vpr.OnModified += new EventHandler(this.OnSelChange);
			componentResourceManager.ApplyResources(this.m_vlg, "m_vlg");
			this.m_vlg.DefaultIndex = 0;
			this.m_vlg.EmptyIndex = 0;
			this.m_vlg.MaxEntries = 0;
			this.m_vlg.Name = "m_vlg";
			this.m_vlg.ReadOnly = false;
			this.m_vlg.Short = false;
			this.m_vlg.OnModified += new EventHandler(this.OnSelChange);
			componentResourceManager.ApplyResources(this.m_label_va3, "m_label_va3");
			this.m_label_va3.Name = "m_label_va3";
			componentResourceManager.ApplyResources(this.m_label_va2, "m_label_va2");
			this.m_label_va2.Name = "m_label_va2";
			componentResourceManager.ApplyResources(this.m_label_va1, "m_label_va1");
			this.m_label_va1.Name = "m_label_va1";
			componentResourceManager.ApplyResources(this.m_label_pin, "m_label_pin");
			this.m_label_pin.Name = "m_label_pin";
			componentResourceManager.ApplyResources(this.m_label_vpc, "m_label_vpc");
			this.m_label_vpc.Name = "m_label_vpc";
			componentResourceManager.ApplyResources(this.m_label_vip, "m_label_vip");
			this.m_label_vip.Name = "m_label_vip";
			componentResourceManager.ApplyResources(this.m_label_vas, "m_label_vas");
			this.m_label_vas.Name = "m_label_vas";
			componentResourceManager.ApplyResources(this.m_label_vpr, "m_label_vpr");
			this.m_label_vpr.Name = "m_label_vpr";
			this.m_conn_pic_4.Image = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_VOX;
			componentResourceManager.ApplyResources(this.m_conn_pic_4, "m_conn_pic_4");
			this.m_conn_pic_4.Name = "m_conn_pic_4";
			this.m_conn_pic_4.TabStop = false;
			componentResourceManager.ApplyResources(this.m_label_vlg, "m_label_vlg");
			this.m_label_vlg.Name = "m_label_vlg";
			this.m_config_page_4.Controls.Add(this.m_global_group_5);
			componentResourceManager.ApplyResources(this.m_config_page_4, "m_config_page_4");
			this.m_config_page_4.Name = "m_config_page_4";
			this.m_config_page_4.UseVisualStyleBackColor = true;
			this.m_global_group_5.Controls.Add(this.m_conn_pic_5);
			this.m_global_group_5.Controls.Add(this.m_spin_sml);
			this.m_global_group_5.Controls.Add(this.m_sml);
			this.m_global_group_5.Controls.Add(this.m_label_sml);
			this.m_global_group_5.Controls.Add(this.m_uri);
			componentResourceManager.ApplyResources(this.m_global_group_5, "m_global_group_5");
			this.m_global_group_5.Name = "m_global_group_5";
			this.m_global_group_5.TabStop = false;
			this.m_conn_pic_5.Image = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_INFO;
			componentResourceManager.ApplyResources(this.m_conn_pic_5, "m_conn_pic_5");
			this.m_conn_pic_5.Name = "m_conn_pic_5";
			this.m_conn_pic_5.TabStop = false;
			componentResourceManager.ApplyResources(this.m_spin_sml, "m_spin_sml");
			this.m_spin_sml.Name = "m_spin_sml";
			this.m_spin_sml.Scroll += new ScrollEventHandler(this.OnSMLSpin);
			this.m_sml.BackColor = SystemColors.ControlLight;
			componentResourceManager.ApplyResources(this.m_sml, "m_sml");
			this.m_sml.Name = "m_sml";
			this.m_sml.ReadOnly = true;
			componentResourceManager.ApplyResources(this.m_label_sml, "m_label_sml");
			this.m_label_sml.Name = "m_label_sml";
			this.m_uri.CheckBoxes = true;
			this.m_uri.Columns.AddRange(new ColumnHeader[] { this.col1 });
			this.m_uri.Groups.AddRange(new ListViewGroup[] { (ListViewGroup)componentResourceManager.GetObject("m_uri.Groups"), (ListViewGroup)componentResourceManager.GetObject("m_uri.Groups1"), (ListViewGroup)componentResourceManager.GetObject("m_uri.Groups2") });
			componentResourceManager.ApplyResources(this.m_uri, "m_uri");
			this.m_uri.Name = "m_uri";
			this.m_uri.UseCompatibleStateImageBehavior = false;
			this.m_uri.View = View.Details;
			this.m_uri.ItemCheck += new ItemCheckEventHandler(this.OnUriItemCheck);
			this.m_uri.SelectedIndexChanged += new EventHandler(this.m_uri_SelectedIndexChanged);
			componentResourceManager.ApplyResources(this.col1, "col1");
			componentResourceManager.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.m_ConfigTab);
			this.Controls.Add(this.m_apply);
			this.Controls.Add(this.m_cancel);
			this.Controls.Add(this.m_ok);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			this.Name = "GlobalSettings";
			base.SizeGripStyle = SizeGripStyle.Hide;
			base.KeyDown += new KeyEventHandler(this.OnKeyDown);
			this.m_ConfigTab.ResumeLayout(false);
			this.m_config_page_1.ResumeLayout(false);
			this.m_global_group_2.ResumeLayout(false);
			this.m_global_group_2.PerformLayout();
			((ISupportInitialize)this.m_conn_pic_2).EndInit();
			this.m_global_group_1.ResumeLayout(false);
			this.m_global_group_1.PerformLayout();
			((ISupportInitialize)this.m_conn_pic_1).EndInit();
			this.m_config_page_2.ResumeLayout(false);
			this.m_global_group_3.ResumeLayout(false);
			this.m_global_group_3.PerformLayout();
			((ISupportInitialize)this.m_conn_pic_3).EndInit();
			this.m_config_page_3.ResumeLayout(false);
			this.m_global_group_4.ResumeLayout(false);
			this.m_global_group_4.PerformLayout();
			((ISupportInitialize)this.m_conn_pic_4).EndInit();
			this.m_config_page_4.ResumeLayout(false);
			this.m_global_group_5.ResumeLayout(false);
			this.m_global_group_5.PerformLayout();
			((ISupportInitialize)this.m_conn_pic_5).EndInit();
			this.ResumeLayout(false);
		}
	}
}
