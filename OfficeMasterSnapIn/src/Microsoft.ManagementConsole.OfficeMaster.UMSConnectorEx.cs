/*
 * Edits one connector's settings across seven tab pages. The constructor reads each setting as a
 * raw string through GetObjectPrirozaAttribute on the shared CSGlobalSnapinHelper, turns markers
 * such as "~E" and "~D" into control states, and turns Apply off. The change handlers only call
 * SetModified to enable Apply; OnApply, reached from Apply or OK, encodes the controls back into
 * the same string formats and passes each one to AddValueToCollect. Reader and writer pairs must
 * stay in step: GetBase and GetCharacterValue with GetCompValue, SetOCN with GetOCN, and _D with
 * _F. The server list and account browsing use the ADS credentials from setADSCredentials, so
 * those must be set before the user reaches these handlers. The attribute editor page writes
 * single attributes straight to the directory object or local file and does not go through the
 * collected values.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.OfficeMaster
{
	/// <summary>
	/// Besides the controls, the form's only state is in the fields below; every setting passes
	/// through m_snapinhelper.
	/// </summary>
	public class UMSConnectorEx : Form
	{
		/// <summary>
		/// Reads every attribute and collects every value on Apply. Also provides resource strings,
		/// logging, the cloud checks and access to the directory object or the local file.
		/// </summary>
		private CSGlobalSnapinHelper m_snapinhelper;

		/// <summary>
		/// Shown as the title on four pages and given to each server list item as its related name.
		/// The BCS checks in the constructor and in OnContextMenuOpening search this text for "for
		/// BCS".
		/// </summary>
		private string m_commonname = "";

		private const int MAX_SERVERS = 10;

		/// <summary>
		/// Only read while m_ADSUsername is non-empty, and both are set together by
		/// setADSCredentials, so it is not used before it is assigned. Install and delete calls
		/// take only its first entry.
		/// </summary>
		private StringCollection m_DCList;

		/// <summary>
		/// Passed to the browsers, to Fadsi2 and to the ReceiveConnectorHelper "Ex" calls together
		/// with the credentials.
		/// </summary>
		private ushort m_ADSPort;

		/// <summary>
		/// Filled in the constructor with two 16x16 images at indexes 0 and 1. White is the
		/// transparent colour.
		/// </summary>
		private ImageList m_chd_images = new ImageList();

		/// <summary>
		/// An empty name means every directory access in this form uses the default ADsBrowser
		/// constructor and the helper calls without credentials. A non-empty name switches all of
		/// them to the explicit credentials and DC list.
		/// </summary>
		private string m_ADSUsername = "";

		private string m_ADSPassword = "";

		/// <summary>
		/// Bit flags compared against CAttrDataCs.GetAttrFlag in OnSetAttrValue.
		/// </summary>
		public int ATTR_FLAG_NONE = 0;

		public int ATTR_FLAG_USER = 1;

		/// <summary>
		/// Tested as a bit in OnSetAttrValue, so a combined flag such as 6 (connector plus global)
		/// still counts as a connector attribute.
		/// </summary>
		public int ATTR_FLAG_CONNECTOR = 2;

		/// <summary>
		/// A flag of 4 or 1 on its own matches neither check in OnSetAttrValue, so setting that
		/// attribute is refused.
		/// </summary>
		public int ATTR_FLAG_GLOBAL = 4;

		/// <summary>
		/// When set, it is copied into every ADsBrowser before the browser is shown; when null,
		/// each browser keeps its own list.
		/// </summary>
		private DomainList m_domainlist;

		/// <summary>
		/// These six defaults match the literals that SetOCN writes and GetOCN compares against, so
		/// a change here must also be made there. Slots five and six share the same default.
		/// </summary>
		public const string FAXCON = "Fax-Connector";

		public const string SMSCON = "SMS-Connector";

		public const string VOXCON = "Voice-Connector";

		public const string MAILCON = "Exchange-Connector";

		public const string NGDXCON = "OfficeMaster-Connector";

		public const string DEFCON = "OfficeMaster-Connector";

		/// <summary>
		/// Owns the server context menu. Dispose releases it.
		/// </summary>
		private IContainer components;

		private TabControl m_tab_pages;

		private TabPage m_tabpage1;

		private Button m_help;

		private Button m_ok;

		private Button m_cancel;

		private Button m_apply;

		private TabPage m_tabpage2;

		private Label m_mco3_label;

		private Label m_mci3_label;

		private Label m_mco2_label;

		private Label m_mci2_label;

		private Label m_mco1_label;

		private Label m_mci1_label;

		private PictureBox pictureBox1;

		private PictureBox pictureBox2;

		private ComboBox m_mco3;

		private ComboBox m_mci3;

		private ComboBox m_mco2;

		private ComboBox m_mci2;

		private ComboBox m_mco1;

		private ComboBox m_mci1;

		private Label m_name1;

		private Label m_label_chd;

		private Label m_name2;

		private PictureBox pictureBox3;

		private PictureBox pictureBox4;

		/// <summary>
		/// Each item is a ServerListItem. OnApply joins their ServerName values with ";" into CHD
		/// in list order, so reordering with the up and down buttons changes the stored order.
		/// </summary>
		private ListView m_chd;

		private Button m_move_down;

		private Button m_move_up;

		private Button m_sremove;

		private Button m_add;

		private ColumnHeader m_msx;

		private ColumnHeader m_conn;

		/// <summary>
		/// OnContextMenuOpening enables entries by position: index 0 is Create and index 1 is
		/// Remove, as built in InitializeComponent.
		/// </summary>
		private ContextMenuStrip m_server_context_menu;

		private ToolStripMenuItem m_create;

		private ToolStripMenuItem m_remove;

		private ToolStripSeparator toolStripSeparator1;

		private ToolStripMenuItem m_properties;

		private TabPage m_tabPage1a;

		private Label m_name1a;

		private PictureBox pictureBox5;

		private PictureBox pictureBox6;

		private TabPage m_attribute_editor;

		private Label label2;

		private PictureBox pictureBox7;

		private PictureBox pictureBox8;

		/// <summary>
		/// Three groups with the same layout follow: sfd inside panel1, sfa inside panel2 and ssa
		/// inside panel3. Each group has a base text box, three radio options and a spinner limited
		/// to 1..16.
		/// </summary>
		private Label m_label_sfd_2;

		private NumericUpDown m_sfd_4;

		private RadioButton m_sfd_3;

		private RadioButton m_sfd_2;

		private RadioButton m_sfd_1;

		private TextBox m_sfd;

		private Label m_label_ssa_2;

		private NumericUpDown m_ssa_4;

		private RadioButton m_ssa_3;

		private RadioButton m_ssa_2;

		private RadioButton m_ssa_1;

		private TextBox m_ssa;

		private Label m_label_sfa_2;

		private NumericUpDown m_sfa_4;

		private RadioButton m_sfa_3;

		private RadioButton m_sfa_2;

		private RadioButton m_sfa_1;

		private TextBox m_sfa;

		private Label label1;

		private PictureBox pictureBox9;

		private TextBox m_description;

		private Label label8;

		private Label label7;

		private Button m_set;

		private Button m_update;

		private TextBox m_value;

		private Button m_default;

		private Button m_empty;

		/// <summary>
		/// Sorted list of attribute names from FillAttrList. New names are added by OnSetAttrValue.
		/// </summary>
		private ComboBox m_attr_combo;

		private Label label9;

		private Panel panel1;

		private Panel panel2;

		private Panel panel3;

		private Label m_uts_label;

		private CheckBox m_irx;

		private CheckBox m_ssa_enable;

		private CheckBox m_sfa_enable;

		private CheckBox m_sfd_enable;

		private CheckBox m_som_2;

		private Label m_som_label;

		private CheckBox m_som_1;

		private Label m_axa_label;

		private CheckBox m_axa;

		private ComboBox m_uts;

		private Label label5;

		private TabPage m_tab_advanced;

		private Label label6;

		private PictureBox pictureBox10;

		private PictureBox pictureBox11;

		private Label m_label_ewd2;

		private TextBox m_ewd_2;

		private Button m_brs_ewd;

		private TextBox m_ewd_1;

		private Label m_label_ewd;

		private CheckBox m_ucl;

		private Label label10;

		private TabPage m_tab_names;

		private TextBox m_ocn_6;

		private TextBox m_ocn_2;

		private TextBox m_ocn_3;

		private TextBox m_ocn_4;

		private TextBox m_ocn_5;

		private TextBox m_ocn_1;

		private Label m_name6;

		private PictureBox pictureBox12;

		private PictureBox pictureBox13;

		private Label label12;

		private Label label13;

		private Label label14;

		private Label label15;

		private Label label16;

		private Label label17;

		private Label m_label_emi;

		private ComboBox m_emi;

		private TabPage m_openldap_mode;

		private TextBox m_agc;

		private Label label22;

		private TextBox m_aoc;

		private Label label21;

		private ComboBox m_aab;

		private Label label20;

		private TextBox m_avt;

		private Label label19;

		private TextBox m_asa;

		private Label label18;

		private TextBox m_afa;

		private Label label11;

		private TextBox m_aua;

		private Label label4;

		private Label label3;

		private PictureBox pictureBox14;

		private PictureBox pictureBox15;

		private TextBox m_avs;

		private Label label26;

		private TextBox m_avn;

		private Label label25;

		private TextBox m_agr;

		private Label label24;

		private TextBox m_aga;

		private Label label23;

		private TextBox m_ama;

		private Label label27;

		private CheckBox m_dcr;

		private CheckBox m_clg;

		private CheckBox m_usm;

		private Label label28;

		/// <summary>
		/// Designer range 0..50. The constructor falls back to 10.
		/// </summary>
		private NumericUpDown m_rpn;

		private Label m_rpn_label;

		private Label label29;

		private ComboBox m_cbo_cpa;

		private CheckBox m_chk_cpa;

		/// <summary>
		/// Any value containing "~" is treated as a marker such as "~E" and shown as empty. A real
		/// value that contains "~" would also be blanked.
		/// </summary>
		private string _D(string PrirozaAttributeValue)
		{
			if (PrirozaAttributeValue.Contains("~"))
			{
				return "";
			}
			return PrirozaAttributeValue;
		}

		/// <summary>
		/// Set before the user browses. Null leaves each browser with its own domain list.
		/// </summary>
		public DomainList ADSDomainList
		{
			get
			{
				return m_domainlist;
			}
			set
			{
				m_domainlist = value;
			}
		}

		/// <summary>
		/// Keeps the caller's StringCollection object itself, so changes the caller makes later are
		/// seen here. Nothing in the constructor uses these values.
		/// </summary>
		public void setADSCredentials(string ADSUsername, string ADSPassword, StringCollection DCList, ushort ADSPort)
		{
			m_ADSUsername = ADSUsername;
			m_ADSPassword = ADSPassword;
			m_DCList = DCList;
			m_ADSPort = ADSPort;
		}

		public UMSConnectorEx(string CommonName, CSGlobalSnapinHelper SnapInHelper )
		{
			// Must run first because every control field is null until it does. The values loaded
			// below raise change events that enable Apply, which is why Apply is turned off again
			// at the end.
			InitializeComponent();
			m_snapinhelper = SnapInHelper;
			m_commonname = CommonName;
			SetTitle(CommonName);
			// This handler is attached here, not in InitializeComponent.
			m_chd.LostFocus += m_chd_LostFocus;
			m_apply.Enabled = false;
			// The class lists are split on ";" only, but CHD is also split on ",". The raw CHD
			// text is kept separately because a "~E" marker must be detected before the split.
			string[] array = m_snapinhelper.GetObjectPrirozaAttribute("MCI").Split(
                new string[1] { ";" }, StringSplitOptions.RemoveEmptyEntries);
			// Empty entries are dropped, so later entries move up. For example, "A;;C" fills slot
			// one with A and slot two with C, and slot three keeps IPM.Note.
			string[] array2 = m_snapinhelper.GetObjectPrirozaAttribute("MCO").Split(
                new string[1] { ";" }, StringSplitOptions.RemoveEmptyEntries);
			// For example, "srv1,srv2;srv3" gives three entries. The "~E" check below uses the
			// unsplit text, because splitting "~E" would yield one entry named "~E".
			string[] array3 = m_snapinhelper.GetObjectPrirozaAttribute("CHD").Split(
                new string[2] { ";", "," }, StringSplitOptions.RemoveEmptyEntries);
			string text = m_snapinhelper.GetObjectPrirozaAttribute("CHD");
			string text2 = _D(m_snapinhelper.GetObjectPrirozaAttribute("UTS"));
			string text3 = _D(m_snapinhelper.GetObjectPrirozaAttribute("IRX"));
			string text4 = _D(m_snapinhelper.GetObjectPrirozaAttribute("SOM"));
			string text5 = _D(m_snapinhelper.GetObjectPrirozaAttribute("AXA"));
			_D(m_snapinhelper.GetObjectPrirozaAttribute("EPI"));
			_D(m_snapinhelper.GetObjectPrirozaAttribute("TAC"));
			_D(m_snapinhelper.GetObjectPrirozaAttribute("LCA"));
			string text6 = _D(m_snapinhelper.GetObjectPrirozaAttribute("UCL"));
			_D(m_snapinhelper.GetObjectPrirozaAttribute("EAC"));
			// OCN and EMI are read without _D. SetOCN handles "~" itself, and any EMI other than
			// "1" or "2", including a marker, gives index 0.
			string objectPrirozaAttribute = m_snapinhelper.GetObjectPrirozaAttribute("OCN");
			string objectPrirozaAttribute2 = m_snapinhelper.GetObjectPrirozaAttribute("EMI");
			string text7 = _D(m_snapinhelper.GetObjectPrirozaAttribute("RPN"));
			string text8 = _D(m_snapinhelper.GetObjectPrirozaAttribute("CPA"));
			ToolTip toolTip = new ToolTip();
			toolTip.ShowAlways = true;
			toolTip.ToolTipIcon = ToolTipIcon.Info;
			toolTip.UseFading = true;
			toolTip.UseAnimation = true;
			// EMI is written back as SelectedIndex.ToString(), so "0", "1" and "2" round-trip.
			m_emi.SelectedIndex = 0;
			if (objectPrirozaAttribute2 == "1")
			{
				m_emi.SelectedIndex = 1;
			}
			else if (objectPrirozaAttribute2 == "2")
			{
				m_emi.SelectedIndex = 2;
			}
			// The cloud text is used only for a cloud connection that does not use AD references.
			// The tooltip has one title and is attached only to the account box.
			if (m_snapinhelper.IsOffice365Connection() && !m_snapinhelper.GetADReferenceUsage())
			{
				toolTip.ToolTipTitle = m_snapinhelper.GetResourceString("ids_ewd_cloud");
				toolTip.SetToolTip(m_ewd_1, m_snapinhelper.GetResourceString("ids_ewd_cloud_"));
			}
			else
			{
				toolTip.ToolTipTitle = m_snapinhelper.GetResourceString("ids_ewd");
				toolTip.SetToolTip(m_ewd_1, m_snapinhelper.GetResourceString("ids_ewd_"));
			}
			// Any value other than "1" or "2", including "0", an empty value or a marker after _D,
			// leaves the box unchecked and the combo disabled.
			m_cbo_cpa.SelectedIndex = 0;
			if (text8 == "1")
			{
				m_chk_cpa.Checked = true;
				m_cbo_cpa.Enabled = true;
				m_cbo_cpa.SelectedIndex = 0;
			}
			else if (text8 == "2")
			{
				m_chk_cpa.Checked = true;
				m_cbo_cpa.Enabled = true;
				m_cbo_cpa.SelectedIndex = 1;
			}
			else
			{
				m_chk_cpa.Checked = false;
				m_cbo_cpa.Enabled = false;
				m_cbo_cpa.SelectedIndex = 0;
			}
			// CWD is stored encoded unless it is "~E"; decoded, it holds an account and a password
			// separated by CRLF. A "~E" in the account slot is shown as empty.
			string text9 = m_snapinhelper.GetObjectPrirozaAttribute("CWD");
			if (text9.Length > 0 && text9 != "~E")
			{
				CSVarCrypt cSVarCrypt = new CSVarCrypt();
				text9 = cSVarCrypt.Decode(text9);
			}
			if (text9.Length > 0)
			{
				string text10 = "";
				string text11 = "";
				// Empty entries are dropped, so a stored text with an empty account would move the
				// password into the account slot. OnApply avoids this by writing "~E" whenever the
				// account is empty.
				string[] array4 = text9.Split(new string[1] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
				if (array4.Length != 0)
				{
					text10 = array4[0];
				}
				if (array4.Length > 1)
				{
					text11 = array4[1];
				}
				if (text10 == "~E")
				{
					text10 = "";
				}
				m_ewd_1.Text = text10;
				m_ewd_2.Text = text11;
			}
			// LCU is decoded and split the same way as CWD, but the parts are not shown on any
			// control.
			string text12 = m_snapinhelper.GetObjectPrirozaAttribute("LCU");
			if (text12.Length > 0 && text12 != "~E")
			{
				CSVarCrypt cSVarCrypt2 = new CSVarCrypt();
				text12 = cSVarCrypt2.Decode(text12);
			}
			if (text12.Length > 0)
			{
				string text14 = "";
				string text15 = "";
				string[] array5 = text12.Split(new string[1] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
				if (array5.Length != 0)
				{
					text14 = array5[0];
				}
				if (array5.Length > 1)
				{
					text15 = array5[1];
				}
				if (text14 == "~E")
				{
					text14 = "";
				}
			}
			// Markers and empty values fall to the default, so these three boxes start unchecked
			// unless the value is exactly "1".
			m_clg.Checked = GetObjectBoolValue("CLG", defaultValue: false);
			m_dcr.Checked = GetObjectBoolValue("DCR", defaultValue: false);
			m_usm.Checked = GetObjectBoolValue("USM", defaultValue: false);
			// Checking m_ucl raises CheckedChanged and runs OnChangeUCL. The lines below also
			// cover the unchecked case, where no event fires.
			m_ucl.Checked = text6 == "1";
			m_mci1.Enabled = !m_ucl.Checked;
			m_mco1.Enabled = !m_ucl.Checked;
			m_mci2.Enabled = !m_ucl.Checked;
			m_mco2.Enabled = !m_ucl.Checked;
			m_mci3.Enabled = !m_ucl.Checked;
			m_mco3.Enabled = !m_ucl.Checked;
			// Defaults are set first so slots the stored list does not fill keep IPM.Note. Each
			// assignment raises TextChanged and SetModified.
			m_mci1.Text = "IPM.Note";
			m_mci2.Text = "IPM.Note";
			m_mci3.Text = "IPM.Note";
			m_mco1.Text = "IPM.Note";
			m_mco2.Text = "IPM.Note";
			m_mco3.Text = "IPM.Note";
			// Only the first three entries are used; any further ones are ignored.
			for (int i = 0; i < array.Length; i++)
			{
				if (i == 0)
				{
					m_mci1.Text = array[0];
				}
				if (i == 1)
				{
					m_mci2.Text = array[1];
				}
				if (i == 2)
				{
					m_mci3.Text = array[2];
				}
			}
			for (int j = 0; j < array2.Length; j++)
			{
				if (j == 0)
				{
					m_mco1.Text = array2[0];
				}
				if (j == 1)
				{
					m_mco2.Text = array2[1];
				}
				if (j == 2)
				{
					m_mco3.Text = array2[2];
				}
			}
			// Convert.ToInt16 throws on an empty value, which selects the first entry. A parsed
			// number outside 0..5 leaves the selection unchanged.
			try
			{
				int num = Convert.ToInt16(text2);
				// A number that parses but is not 0..5 leaves the selection unchanged, normally at
				// -1, which OnApply then stores as "0".
				if (num >= 0 && num < 6)
				{
					m_uts.SelectedIndex = num;
				}
			}
			catch
			{
				m_uts.SelectedIndex = 0;
			}
			// SOM "1" and an empty value both mean only the first box is checked; "2" means both
			// are checked. Any other value clears both boxes and disables the second, mirroring
			// OnSOM1Changed, which allows the second box only while the first is checked.
			if (text4 == "1")
			{
				m_som_1.Checked = true;
				m_som_2.Checked = false;
			}
			else if (text4 == "")
			{
				m_som_1.Checked = true;
				m_som_2.Checked = false;
			}
			else if (text4 == "2")
			{
				m_som_1.Checked = true;
				m_som_2.Checked = true;
			}
			else
			{
				m_som_1.Checked = false;
				m_som_2.Checked = false;
				m_som_2.Enabled = false;
			}
			// Only bit 1 of AXA drives the check box; OnApply writes back just "1" or "0".
			if (text5.Length > 0)
			{
				// Example: "3" gives 3 & 1 = 1, so the box is checked; "2" gives 0, so it is
				// unchecked.
				int num2 = Convert.ToInt32(text5);
				m_axa.Checked = (num2 & 1) == 1;
			}
			// RPN falls back to 10 when it is empty or does not parse. The spinner's maximum is
			// 50.
			int num3 = 10;
			try
			{
				// Markers were already blanked by _D, so "~E" takes the empty branch and gives 10.
				if (text7 != "")
				{
					num3 = Convert.ToInt16(text7);
				}
				else
				{
					num3 = 10;
				}
			}
			catch
			{
				num3 = 10;
			}
			// Raises ValueChanged, and so SetModified, when the value differs from the designer
			// value.
			m_rpn.Value = num3;
			m_chd_images.ColorDepth = ColorDepth.Depth8Bit;
			m_chd_images.ImageSize = new Size(16, 16);
			m_chd_images.TransparentColor = Color.White;
			m_chd_images.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.msxserversmall);
			m_chd_images.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.srv);
			m_chd.SmallImageList = m_chd_images;
			// Only the second column header is replaced from resources; the first keeps its
			// designer text.
			m_chd.Columns[1].Text = m_snapinhelper.GetResourceString("ids_related_hub");
			// In the cloud case, entries become editable raw names; otherwise each entry is
			// resolved as a server for this connector name. A "~E" list stays empty.
			if (text != "~E")
			{
				// For a cloud connection each entry stays a raw, editable name, and
				// OnAfterLabelEdit stores in-place edits. Otherwise each item is given the
				// connector name and the server name.
				if (m_snapinhelper.IsOffice365Connection())
				{
					m_chd.LabelEdit = true;
					string[] array6 = array3;
					foreach (string text16 in array6)
					{
						ServerListItem value = new ServerListItem(text16);
						m_chd.Items.Add(value);
					}
				}
				else
				{
					string[] array7 = array3;
					foreach (string text17 in array7)
					{
						ServerListItem serverListItem = new ServerListItem();
						serverListItem.RelatedCommonName = m_commonname;
						serverListItem.ServerName = text17;
						m_chd.Items.Add(serverListItem);
					}
				}
			}
			// Selecting the first item raises SelectedIndexChanged. The explicit
			// OnCHDSelectionChange call below still runs so the buttons are correct when the list
			// is empty and no event fires.
			if (m_chd.Items.Count > 0)
			{
				m_chd.Items[0].Selected = true;
			}
			// Only "1" checks the box; any other value leaves the designer state.
			if (text3 == "1")
			{
				m_irx.Checked = true;
			}
			OnCHDSelectionChange();
			SetOCN(objectPrirozaAttribute);
			string objectPrirozaAttribute3 = m_snapinhelper.GetObjectPrirozaAttribute("SSA");
			string objectPrirozaAttribute4 = m_snapinhelper.GetObjectPrirozaAttribute("SFA");
			string objectPrirozaAttribute5 = m_snapinhelper.GetObjectPrirozaAttribute("SFD");
			// Example: "abc;4" shows base "abc" and selects the third option with the spinner at
			// 4. "~E" shows an empty base, selects the first option and disables the group below.
			m_sfa.Text = GetBase(objectPrirozaAttribute4);
			m_ssa.Text = GetBase(objectPrirozaAttribute3);
			m_sfd.Text = GetBase(objectPrirozaAttribute5);
			// -1 selects the first option, 0 the second, and any positive value the third with the
			// spinner set to it (1..16 after clamping).
			int num4 = GetCharacterValue(objectPrirozaAttribute4);
			if (num4 == -1)
			{
				m_sfa_1.Checked = true;
			}
			else if (num4 == 0)
			{
				m_sfa_2.Checked = true;
			}
			else
			{
				m_sfa_3.Checked = true;
				// A positive result is at most 16 after clamping, which fits the spinner's range
				// of 1..16.
				m_sfa_4.Value = GetCharacterValue(objectPrirozaAttribute4);
			}
			num4 = GetCharacterValue(objectPrirozaAttribute3);
			if (num4 == -1)
			{
				m_ssa_1.Checked = true;
			}
			else if (num4 == 0)
			{
				m_ssa_2.Checked = true;
			}
			else
			{
				m_ssa_3.Checked = true;
				m_ssa_4.Value = GetCharacterValue(objectPrirozaAttribute3);
			}
			num4 = GetCharacterValue(objectPrirozaAttribute5);
			if (num4 == -1)
			{
				m_sfd_1.Checked = true;
			}
			else if (num4 == 0)
			{
				m_sfd_2.Checked = true;
			}
			else
			{
				m_sfd_3.Checked = true;
				m_sfd_4.Value = GetCharacterValue(objectPrirozaAttribute5);
			}
			// Each spinner is enabled only while its third option is selected.
			CheckSpinControls();
			// The raw value "~E", not the parsed result, decides whether a group is enabled; "~D"
			// or an empty value still leaves it enabled.
			if (objectPrirozaAttribute5 == "~E")
			{
				panel1.Enabled = false;
				m_sfd_enable.Checked = false;
			}
			else
			{
				panel1.Enabled = true;
				m_sfd_enable.Checked = true;
			}
			if (objectPrirozaAttribute4 == "~E")
			{
				panel2.Enabled = false;
				m_sfa_enable.Checked = false;
			}
			else
			{
				panel2.Enabled = true;
				m_sfa_enable.Checked = true;
			}
			if (objectPrirozaAttribute3 == "~E")
			{
				panel3.Enabled = false;
				m_ssa_enable.Checked = false;
			}
			else
			{
				panel3.Enabled = true;
				m_ssa_enable.Checked = true;
			}
			// AAB goes to the ComboBox overload because m_aab is a ComboBox; all the other fields
			// use the TextBox overload.
			SetTextWithConnectorValue("AUA", ref m_aua);
			SetTextWithConnectorValue("AFA", ref m_afa);
			SetTextWithConnectorValue("ASA", ref m_asa);
			SetTextWithConnectorValue("AVT", ref m_avt);
			SetTextWithConnectorValue("AMA", ref m_ama);
			SetTextWithConnectorValue("AOC", ref m_aoc);
			SetTextWithConnectorValue("AGC", ref m_agc);
			SetTextWithConnectorValue("AGR", ref m_agr);
			SetTextWithConnectorValue("AGA", ref m_aga);
			SetTextWithConnectorValue("AVN", ref m_avn);
			SetTextWithConnectorValue("AVS", ref m_avs);
			SetTextWithConnectorValue("AAB", ref m_aab);
			// Runs after the connector pages are filled. Changes in the attribute editor do not
			// touch the collected values.
			FillAttrList();
			// BCS connectors cannot use the account fields; all other connectors cannot change
			// EMI.
			if (CommonName.Contains("for BCS"))
			{
				m_label_ewd.Enabled = false;
				m_label_ewd2.Enabled = false;
				m_ewd_1.Enabled = false;
				m_ewd_2.Enabled = false;
				m_brs_ewd.Enabled = false;
			}
			else
			{
				m_label_emi.Enabled = false;
				m_emi.Enabled = false;
			}
			// Filling the controls above raises their change handlers, which enable Apply, so it
			// is turned off again here.
			m_apply.Enabled = false;
		}

		/// <summary>
		/// Starts from the built-in names and overrides them by position. Extra entries beyond six
		/// are ignored, and "~" keeps the default.
		/// </summary>
		private void SetOCN(string Value)
		{
			// The defaults are written first, so an empty Value or a "~" entry leaves them in
			// place.
			m_ocn_1.Text = "Fax-Connector";
			m_ocn_2.Text = "SMS-Connector";
			m_ocn_3.Text = "Voice-Connector";
			m_ocn_4.Text = "Exchange-Connector";
			m_ocn_5.Text = "OfficeMaster-Connector";
			m_ocn_6.Text = "OfficeMaster-Connector";
			if (!(Value == ""))
			{
				try
				{
					// Because empty entries are dropped, "A;;C" would put C into slot two. GetOCN
					// never produces empty entries because it writes "~" placeholders.
					string[] array = Value.Split(
                        new string[1] { ";" }, StringSplitOptions.RemoveEmptyEntries);
					for (int i = 0; i < array.Length; i++)
					{
						switch (i)
						{
						case 0:
							if (!(array[i] == "~"))
							{
								m_ocn_1.Text = array[i];
							}
							break;
						case 1:
							if (!(array[i] == "~"))
							{
								m_ocn_2.Text = array[i];
							}
							break;
						case 2:
							if (!(array[i] == "~"))
							{
								m_ocn_3.Text = array[i];
							}
							break;
						case 3:
							if (!(array[i] == "~"))
							{
								m_ocn_4.Text = array[i];
							}
							break;
						case 4:
							if (!(array[i] == "~"))
							{
								m_ocn_5.Text = array[i];
							}
							break;
						case 5:
							if (array[i] != "~")
							{
								m_ocn_6.Text = array[i];
							}
							break;
						}
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Shows a marker value as empty. OnApply writes empty text back as "~E" through _F.
		/// </summary>
		private void SetTextWithConnectorValue(string Attributename, ref TextBox control)
		{
			// Markers are shown as empty text through _D.
			string value = m_snapinhelper.GetObjectPrirozaAttribute(Attributename);
			control.Text = _D(value);
		}

		/// <summary>
		/// A value that does not parse selects index 0.
		/// </summary>
		private void SetTextWithConnectorValue(string Attributename, ref ComboBox control)
		{
			string value = m_snapinhelper.GetObjectPrirozaAttribute(Attributename);
			int selectedIndex = 0;
			try
			{
				// An empty value or a marker such as "~E" does not parse and falls to index 0.
				selectedIndex = Convert.ToInt32(value);
			}
			catch
			{
				selectedIndex = 0;
			}
			control.SelectedIndex = selectedIndex;
		}

        /// <summary>
        /// Only "1" and "0" are recognised; anything else returns the default.
        /// </summary>
        private bool GetObjectBoolValue(string AttributeName, bool defaultValue)
		{
			// Example: "~E" or "" returns defaultValue unchanged.
			bool result = defaultValue;
			string objectPrirozaAttribute = m_snapinhelper.GetObjectPrirozaAttribute(AttributeName);
			if (objectPrirozaAttribute == "1")
			{
				result = true;
			}
			if (objectPrirozaAttribute == "0")
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Always writes six ";"-separated entries in the fixed order Fax, SMS, Voice, Exchange,
		/// OfficeMaster, OfficeMaster. SetOCN maps entries by position, so this order must match.
		/// </summary>
		private string GetOCN()
		{
			// With every name left at its default this returns "~;~;~;~;~;~".
			return "" + _ConName(m_ocn_1.Text, "Fax-Connector") + ";" + _ConName(m_ocn_2.Text, "SMS-Connector") + ";" + _ConName(m_ocn_3.Text, "Voice-Connector") + ";" + _ConName(m_ocn_4.Text, "Exchange-Connector") + ";" + _ConName(m_ocn_5.Text, "OfficeMaster-Connector") + ";" + _ConName(m_ocn_6.Text, "OfficeMaster-Connector");
		}

		/// <summary>
		/// Stores "~" when the name is empty or equal to the built-in default. SetOCN reads "~" as
		/// "keep the default", so unchanged names round-trip as "~".
		/// </summary>
		private string _ConName(string Value, string Default)
		{
			// Example: "My-Fax" against "Fax-Connector" is kept, while "" or "Fax-Connector"
			// becomes "~". Text that is itself "~" also comes back as the default after SetOCN.
			if (!(Value == Default) && !(Value == ""))
			{
				return Value;
			}
			return "~";
		}

		/// <summary>
		/// The raw attribute holds "##"-separated "NAME=value" entries, and only the names are
		/// listed. The data comes from the local file when there is no directory object. "&lt; n.a.
		/// &gt;" is always the first entry.
		/// </summary>
		private void FillAttrList()
		{
			m_attr_combo.Items.Clear();
			m_attr_combo.Items.Add("< n.a. >");
			m_attr_combo.SelectedIndex = 0;
			string text = "";
			// Without a directory object the names come from the local file's "GatewaynodeData";
			// otherwise they come from "serviceBindingInformation".
			if (m_snapinhelper.GetAdsiObject() == null)
			{
				text = m_snapinhelper.GetLocalFileObject().GetAttribute("GatewaynodeData");
			}
			else
			{
				text = m_snapinhelper.GetAdsiObject().GetAttribute("serviceBindingInformation");
			}
			// Example: "ABC=1##DEF=x" lists ABC and DEF.
			string[] array = text.Split(
                new string[1] { "##" }, StringSplitOptions.RemoveEmptyEntries);
			foreach (string text2 in array)
			{
				string[] array2 = text2.Split(
                    new string[1] { "=" }, StringSplitOptions.RemoveEmptyEntries);
				m_attr_combo.Items.Add(array2[0]);
			}
		}

		/// <summary>
		/// Called once after loading and again after every radio click, so a spinner is editable
		/// only while its third option is selected.
		/// </summary>
		private void CheckSpinControls()
		{
			m_sfa_4.Enabled = m_sfa_3.Checked;
			m_ssa_4.Enabled = m_ssa_3.Checked;
			m_sfd_4.Enabled = m_sfd_3.Checked;
		}

		/// <summary>
		/// Returns the part before the first ";", or "" for the "~E" and "~D" markers, an empty
		/// value or a value with no base. For example, "abc;4" gives "abc".
		/// </summary>
		private string GetBase(string AttributeValue)
		{
			// The checks short-circuit, so Substring(0, 1) runs only on a non-empty value. ";4"
			// returns "" because it has no base.
			if (AttributeValue == "~E" || AttributeValue == "~D" || AttributeValue == "" || AttributeValue.Substring(0, 1) == ";")
			{
				return "";
			}
			string[] array = AttributeValue.Split(
                new string[1] { ";" }, StringSplitOptions.RemoveEmptyEntries);
			// Example: "a;b;c" returns "a"; any later parts are ignored here.
			if (array.Length >= 1)
			{
				return array[0];
			}
			return "";
		}

		/// <summary>
		/// Returns the number after the first ";" in a "base;number" value: -1 for a marker, an
		/// empty value, a missing number or one that does not parse, and values above 16 are
		/// clamped to 16. Examples: "abc;20" gives 16, "abc;0" gives 0, "abc" gives -1.
		/// </summary>
		private int GetCharacterValue(string AttributeValue)
		{
			if (AttributeValue == "~E" || AttributeValue == "~D" || AttributeValue == "")
			{
				return -1;
			}
			// A value that starts with ";" has no base. The filler keeps the number at index 1
			// after the split drops empty entries, so ";3" becomes "####FILL####;3" and yields 3.
			if (AttributeValue.Substring(0, 1) == ";")
			{
				AttributeValue = "####FILL####" + AttributeValue;
			}
			string[] array = AttributeValue.Split(
                new string[1] { ";" }, StringSplitOptions.RemoveEmptyEntries);
			try
			{
				// Example: "abc;x" fails to convert and returns -1 from the catch.
				int num = -1;
				if (array.Length > 1)
				{
					num = Convert.ToInt32(array[1]);
				}
				// A negative number such as "abc;-5" becomes -1, the same as the first option.
				// GetCompValue writes that option as "-1", so it round-trips.
				if (num < 0)
				{
					num = -1;
				}
				if (num > 16)
				{
					num = 16;
				}
				return num;
			}
			catch
			{
				return -1;
			}
		}

		/// <summary>
		/// The same name appears on four of the pages.
		/// </summary>
		private void SetTitle(string Title)
		{
			m_name1.Text = Title;
			m_name2.Text = Title;
			m_name1a.Text = Title;
			m_name6.Text = Title;
		}

		/// <summary>
		/// The only place Apply is turned on. OnApply turns it off again.
		/// </summary>
		private void SetModified()
		{
			m_apply.Enabled = true;
		}

		/// <summary>
		/// Closes the server context menu when the list loses focus, so it does not stay open.
		/// </summary>
		private void m_chd_LostFocus(object sender, EventArgs e)
		{
			if (m_server_context_menu.IsDropDown)
			{
				m_server_context_menu.Close(ToolStripDropDownCloseReason.AppFocusChange);
			}
		}

		private void OnComboboxesTextChanged(object sender, EventArgs e)
		{
			SetModified();
		}

		private void OnDirTextChanged(object sender, EventArgs e)
		{
			SetModified();
		}

		private void OnUNCTextChanged(object sender, EventArgs e)
		{
			SetModified();
		}

		private void OnBrowseEWSAccount(object sender, EventArgs e)
		{
			string resourceString = m_snapinhelper.GetResourceString("ids_get_cwd");
			// A cloud connection picks a mailbox and fills in its user principal name. Otherwise a
			// directory browser opens, with this form's credentials when they are set.
			if (m_snapinhelper.IsOffice365Connection())
			{
				MailboxBrowser mailboxBrowser = new MailboxBrowser(m_snapinhelper.GetOffice365Interface(), ScopeObject.ScopeObjectMailbox, false, "");
				if (mailboxBrowser.ShowDialog(this) == DialogResult.OK)
				{
					m_ewd_1.Text = mailboxBrowser.SelectionInfo.UserPrincipalName;
					SetModified();
				}
				return;
			}
			ADsBrowser aDsBrowser = null;
			if (m_ADSUsername == "")
			{
				aDsBrowser = new ADsBrowser();
			}
			else
			{
				aDsBrowser = new ADsBrowser(m_ADSUsername, m_ADSPassword, m_DCList, m_ADSPort);
			}
			if (m_domainlist != null)
			{
				aDsBrowser.DomainList = m_domainlist;
			}
			aDsBrowser.Headline = resourceString;
			aDsBrowser.Owner = this;
			// The first LDAP filter shows mail-enabled users, organizational units and containers
			// for navigation. The second allows only mail-enabled users to be chosen. Both exclude
			// contacts and names ending in "$".
			aDsBrowser.InitBrowser(ADRootType.rootDomain, "(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(objectClass=organizationalUnit)(objectClass=container))(!(objectClass=contact))(!(cn=*$)))", "(&(|(&(objectClass=user)(proxyAddresses=SMTP:*)))(!(objectClass=contact))(!(cn=*$)))", "");
			aDsBrowser.SetFilterObjectClass("user");
			if (aDsBrowser.ShowDialog(this) == DialogResult.OK)
			{
				// Only the account box is filled; the password box is left as it is.
				m_ewd_1.Text = aDsBrowser.GetAccountName();
				SetModified();
			}
		}

		private void OnAddServer(object sender, EventArgs e)
		{
			if (m_snapinhelper.IsOffice365Connection())
			{
				m_chd.LabelEdit = true;
				ServerListItem value = new ServerListItem("<new server>");
				m_chd.Items.Add(value);
			}
			else
			{
				string resourceString = m_snapinhelper.GetResourceString("ids_get_hubserver");
				string text = "";
				ADsBrowser aDsBrowser = null;
				if (m_ADSUsername == "")
				{
					aDsBrowser = new ADsBrowser();
				}
				else
				{
					aDsBrowser = new ADsBrowser(m_ADSUsername, m_ADSPassword, m_DCList, m_ADSPort);
				}
				if (m_domainlist != null)
				{
					aDsBrowser.DomainList = m_domainlist;
				}
				aDsBrowser.Owner = this;
				aDsBrowser.Headline = resourceString;
				aDsBrowser.InitBrowser(ADRootType.rootAdmGroups, "(|(objectClass=computer)(objectClass=msExchAdminGroup)(objectClass=msExchServersContainer)(objectClass=msExchExchangeServer))", "", "");
				aDsBrowser.SetFilterObjectClass("msExchExchangeServer");
				if (aDsBrowser.ShowDialog(this) == DialogResult.OK)
				{
					text = aDsBrowser.GetObjectPath();
					if (text.Contains("LDAP://"))
					{
						text = text.Substring(7);
					}
					if (text.Contains("GC://"))
					{
						text = text.Substring(5);
					}
					// The item is built with this form's credentials before the duplicate and role
					// checks run, and is discarded if a check fails.
					ServerListItem serverListItem = new ServerListItem(text, m_commonname, m_ADSUsername, m_ADSPassword, m_DCList, m_ADSPort);
					if (ItemPathNotPresent(text))
					{
						if (IsRoleOK(text))
						{
							m_chd.Items.Add(serverListItem);
						}
						else
						{
							MessageBox.Show(m_snapinhelper.GetResourceString("ids_hub_error"), m_snapinhelper.GetResourceString("ids_error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						}
					}
					else
					{
						MessageBox.Show(m_snapinhelper.GetResourceString("ids_add_error"), m_snapinhelper.GetResourceString("ids_error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
					// Reached after any OK from the browser, even when the server was rejected.
					SetModified();
				}
			}
			// Add is turned off at 10 items. OnRemoveServer and OnCHDSelectionChange turn it back
			// on below 10.
			if (m_chd.Items.Count >= 10)
			{
				m_add.Enabled = false;
			}
		}

		/// <summary>
		/// Rejects only when the roles attribute reads without error and bit 0x20 is clear. If the
		/// object cannot be opened or the attribute cannot be read, the server is accepted.
		/// </summary>
		private bool IsRoleOK(string Path)
		{
			Fadsi2 fadsi = new Fadsi2();
			// Credentials, DCs and port are set only when a user name is present; otherwise Fadsi2
			// uses its defaults.
			if (m_ADSUsername != "")
			{
				fadsi.SetCredentials(m_ADSUsername, m_ADSPassword);
				fadsi.SetDomainControllers(m_DCList);
				fadsi.SetPort(m_ADSPort);
			}
			if (fadsi.OpenObject(Path))
			{
				int integerAttribute = fadsi.GetIntegerAttribute("msExchCurrentServerRoles");
				if (fadsi.GetLastError() == 0)
				{
					// Example: roles 0x22 gives 0x22 & 0x20 = 0x20, so true; roles 0x02 gives 0,
					// so false.
					if ((integerAttribute & 0x20) == 32)
					{
						return true;
					}
					return false;
				}
				return true;
			}
			return true;
		}

		/// <summary>
		/// Once any server whose name equals the MSX attribute is listed, every further add is
		/// refused, as well as any server whose path is already present.
		/// </summary>
		private bool ItemPathNotPresent(string Path)
		{
			// An empty list accepts the path without reading MSX.
			if (m_chd.Items.Count < 1)
			{
				return true;
			}
			string objectPrirozaAttribute = m_snapinhelper.GetObjectPrirozaAttribute("MSX");
			foreach (ServerListItem item in m_chd.Items)
			{
				if (item.ServerName == objectPrirozaAttribute)
				{
					return false;
				}
				// ServerPath is compared with the path after the prefix was removed in
				// OnAddServer.
				if (item.ServerPath == Path)
				{
					return false;
				}
			}
			return true;
		}

		private void OnCHDSelectionChange(object sender, EventArgs e)
		{
			OnCHDSelectionChange();
		}

		/// <summary>
		/// The up and down buttons are turned off at the list's ends. The move handlers rely on
		/// this because they use index -1 and +1 without bounds checks.
		/// </summary>
		private void OnCHDSelectionChange()
		{
			// Both move buttons start enabled and are turned off below as needed. Example: with 3
			// items and index 2 selected, Up stays on and Down turns off.
			m_move_down.Enabled = true;
			m_move_up.Enabled = true;
			if (m_chd.SelectedItems.Count > 0)
			{
				// Add is enabled only while there are fewer than 10 items.
				if (m_chd.Items.Count < 10)
				{
					m_add.Enabled = true;
				}
				m_sremove.Enabled = true;
				if (m_chd.Items.Count == 1)
				{
					m_move_down.Enabled = false;
					m_move_up.Enabled = false;
				}
				else if (m_chd.SelectedIndices[0] == 0)
				{
					m_move_up.Enabled = false;
				}
				else if (m_chd.SelectedIndices[0] == m_chd.Items.Count - 1)
				{
					m_move_down.Enabled = false;
				}
			}
			else
			{
				m_sremove.Enabled = false;
				m_move_up.Enabled = false;
				m_move_down.Enabled = false;
			}
		}

		private void OnRemoveServer(object sender, EventArgs e)
		{
			if (m_chd.SelectedItems.Count > 0)
			{
				foreach (ServerListItem item in m_chd.SelectedItems)
				{
					m_chd.Items.Remove(item);
				}
				// Removal frees a slot, so Add is enabled again below 10.
				if (m_chd.Items.Count < 10)
				{
					m_add.Enabled = true;
				}
				SetModified();
			}
		}

		private void OnMoveUpServer(object sender, EventArgs e)
		{
			if (m_chd.SelectedItems.Count > 0)
			{
				int num = m_chd.SelectedIndices[0];
				ServerListItem value = (ServerListItem)m_chd.Items[num];
				// Example: the item at index 2 is removed, inserted at index 1 and selected there,
				// which raises the selection event and updates the buttons.
				m_chd.Items[num].Remove();
				m_chd.Items.Insert(num - 1, value);
				m_chd.Items[num - 1].Selected = true;
				SetModified();
			}
		}

		private void OnMoveDownServer(object sender, EventArgs e)
		{
			if (m_chd.SelectedItems.Count > 0)
			{
				int num = m_chd.SelectedIndices[0];
				ServerListItem value = (ServerListItem)m_chd.Items[num];
				m_chd.Items[num].Remove();
				// Inserting at num + 1 after the removal puts the item one place lower.
				m_chd.Items.Insert(num + 1, value);
				m_chd.Items[num + 1].Selected = true;
				SetModified();
			}
		}

		/// <summary>
		/// Create is offered only when the server has no receive connector yet, and Remove only
		/// when it has one. Both are disabled for BCS connectors and when clicking outside any
		/// item.
		/// </summary>
		private void OnContextMenuOpening(object sender, CancelEventArgs e)
		{
			// Finds the item under the mouse by turning the screen cursor position into list
			// coordinates. It is null when the menu opens over empty space.
			ServerListItem serverListItem = (ServerListItem)m_chd.GetItemAt(m_chd.PointToClient(MousePosition).X, m_chd.PointToClient(MousePosition).Y);
			if (m_commonname.Contains("Connector for BCS"))
			{
				m_snapinhelper.Log("EX(): Receive connector creation is not supported for BCS type.");
				m_server_context_menu.Items[0].Enabled = false;
				m_server_context_menu.Items[1].Enabled = false;
			}
			else if (serverListItem == null)
			{
				m_snapinhelper.Log("EX(): Error: Item is 'null'");
				m_server_context_menu.Items[0].Enabled = false;
				m_server_context_menu.Items[1].Enabled = false;
			}
			else
			{
				m_snapinhelper.Log("EX(): Item '" + serverListItem.Text + "' tracked.");
				// Without ReceiveConnectorPossibility, both Create and Remove stay disabled
				// whatever the connector name holds.
				if (serverListItem.ReceiveConnectorPossibility)
				{
					m_snapinhelper.Log("EX(): Possibility is 'set'");
					if (serverListItem.ReceiveConnectorName.Length == 0)
					{
						m_server_context_menu.Items[0].Enabled = true;
					}
					else
					{
						m_server_context_menu.Items[0].Enabled = false;
					}
					if (serverListItem.ReceiveConnectorName.Length > 0)
					{
						m_server_context_menu.Items[1].Enabled = true;
					}
					else
					{
						m_server_context_menu.Items[1].Enabled = false;
					}
				}
				else
				{
					m_snapinhelper.Log("EX(): Possibility is 'not set'");
					m_server_context_menu.Items[0].Enabled = false;
					m_server_context_menu.Items[1].Enabled = false;
				}
			}
		}

		private void OnCreateConnector(object sender, EventArgs e)
		{
			// CRD is decoded like CWD into base and password. If credentials are set but the DC
			// list is empty, no install runs and the result stays 0, which shows the error
			// message.
			ServerListItem serverListItem = (ServerListItem)m_chd.SelectedItems[0];
			string text = m_commonname;
			string text2 = serverListItem.ServerName;
			string objectPrirozaAttribute = m_snapinhelper.GetObjectPrirozaAttribute("MSX");
			string objectPrirozaAttribute2 = m_snapinhelper.GetObjectPrirozaAttribute("LOC");
			string objectPrirozaAttribute3 = m_snapinhelper.GetObjectPrirozaAttribute("CRD");
			// LOC, MSX, the server name, this port and the decoded CRD parts are passed to the
			// helper. With credentials, the Ex variant also gets the first DC and the ADS port.
			int pPort = Convert.ToInt32(m_snapinhelper.GetObjectPrirozaAttribute("PRT"));
			string pBase = "";
			string pPassword = "";
			if (objectPrirozaAttribute3.Length > 0 && objectPrirozaAttribute3 != "~E")
			{
				CSVarCrypt cSVarCrypt = new CSVarCrypt();
				objectPrirozaAttribute3 = cSVarCrypt.Decode(objectPrirozaAttribute3);
			}
			if (objectPrirozaAttribute3.Length > 0)
			{
				string[] array = objectPrirozaAttribute3.Split(new string[1] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
				if (array.Length != 0)
				{
					pBase = array[0];
				}
				if (array.Length > 1)
				{
					pPassword = array[1];
				}
			}
			ReceiveConnectorHelper receiveConnectorHelper = new ReceiveConnectorHelper();
			int num = 0;
			if (m_ADSUsername != "")
			{
				if (m_DCList.Count > 0)
				{
					num = receiveConnectorHelper.InstallEx(objectPrirozaAttribute2, objectPrirozaAttribute, text2, pPort, pBase, pPassword, m_ADSUsername, m_ADSPassword, m_DCList[0], m_ADSPort);
				}
			}
			else
			{
				num = receiveConnectorHelper.Install(objectPrirozaAttribute2, objectPrirozaAttribute, text2, pPort, pBase, pPassword);
			}
			// 1 means success and -1 means the helper could not be loaded; anything else is an
			// error.
			if (num == 1)
			{
				// The item is refreshed before the message. The next OnContextMenuOpening chooses
				// Create or Remove from its ReceiveConnectorName.
				serverListItem.Refresh();
				MessageBox.Show(this, m_snapinhelper.GetResourceString("ids_rec_success"), m_snapinhelper.GetResourceString("ids_conf"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else if (num == -1)
			{
				MessageBox.Show(this, m_snapinhelper.GetResourceString("ids_dll_error"), m_snapinhelper.GetResourceString("ids_error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else
			{
				MessageBox.Show(this, m_snapinhelper.GetResourceString("ids_rec_error"), m_snapinhelper.GetResourceString("ids_error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void OnRemoveConnector(object sender, EventArgs e)
		{
			ServerListItem serverListItem = (ServerListItem)m_chd.SelectedItems[0];
			string receiveConnectorName = serverListItem.ReceiveConnectorName;
			string serverName = serverListItem.ServerName;
			ReceiveConnectorHelper receiveConnectorHelper = new ReceiveConnectorHelper();
			int num = 0;
			if (m_ADSUsername != "")
			{
				if (m_DCList.Count > 0)
				{
					num = receiveConnectorHelper.DeleteEx(receiveConnectorName, serverName, m_ADSUsername, m_ADSPassword, m_DCList[0], m_ADSPort);
				}
			}
			else
			{
				num = receiveConnectorHelper.Delete(receiveConnectorName, serverName);
			}
			// 1 reports success and -1 a load error. 2 shows no message, and any other result,
			// including 0 when credentials are set but the DC list is empty, shows the remove
			// error.
			if (num == 1)
			{
				serverListItem.Refresh();
				MessageBox.Show(m_snapinhelper.GetResourceString("ids_remove_success"), m_snapinhelper.GetResourceString("ids_conf"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else if (num == -1)
			{
				MessageBox.Show(m_snapinhelper.GetResourceString("ids_dll_error"), m_snapinhelper.GetResourceString("ids_error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else if (num != 2)
			{
				MessageBox.Show(m_snapinhelper.GetResourceString("ids_remove_error"), m_snapinhelper.GetResourceString("ids_error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void OnShowProperties(object sender, EventArgs e)
		{
			// This menu entry only marks the dialog modified.
			SetModified();
		}

		/// <summary>
		/// Closes even if nothing changed; OnApply only collects the values.
		/// </summary>
		private void OnOK(object sender, EventArgs e)
		{
			OnApply();
			Close();
		}

		private void OnApply(object sender, EventArgs e)
		{
			// The Apply button runs the same collection as OK but leaves the dialog open.
			OnApply();
		}

		/// <summary>
		/// Collects every page's values into the helper with AddValueToCollect; nothing here writes
		/// to the directory or local file. The three class fields are always written as three
		/// ";"-joined entries, with an empty box falling back to IPM.Note, so MCI might be
		/// "IPM.Note;IPM.Note;IPM.Note".
		/// </summary>
		private void OnApply()
		{
			string text = "";
			string text2 = "";
			string text3 = "";
			string text4 = "";
			string text5 = "";
			string text6 = "";
			string text7 = "";
			string text8 = "";
			string text9 = "";
			string text10 = "";
			string text11 = "";
			// With no selection the index is -1, which is stored as "0".
			text5 = m_uts.SelectedIndex.ToString();
			if (text5 == "-1")
			{
				text5 = "0";
			}
			if (m_irx.Checked)
			{
				text9 = "1";
			}
			else
			{
				text9 = "0";
			}
			if (m_axa.Checked)
			{
				text11 = "1";
			}
			else
			{
				text11 = "0";
			}
			if (m_chd.Items.Count > 0)
			{
				// Example: items srv1 and srv2 give "srv1;srv2". An empty list gives "", which the
				// constructor loads as an empty list.
				foreach (ServerListItem item in m_chd.Items)
				{
					if (text4.Length == 0)
					{
						text4 += item.ServerName;
					}
					else
					{
						text4 = text4 + ";" + item.ServerName;
					}
				}
			}
			if (m_mci1.Text.Length > 0)
			{
				text = m_mci1.Text;
			}
			else
			{
				text = "IPM.Note";
			}
			if (m_mci2.Text.Length > 0)
			{
				text = text + ";" + m_mci2.Text;
			}
			else
			{
				text += ";IPM.Note";
			}
			if (m_mci3.Text.Length > 0)
			{
				text = text + ";" + m_mci3.Text;
			}
			else
			{
				text += ";IPM.Note";
			}
			if (m_mco1.Text.Length > 0)
			{
				text2 = m_mco1.Text;
			}
			else
			{
				text2 = "IPM.Note";
			}
			if (m_mco2.Text.Length > 0)
			{
				text2 = text2 + ";" + m_mco2.Text;
			}
			else
			{
				text2 += ";IPM.Note";
			}
			if (m_mco3.Text.Length > 0)
			{
				text2 = text2 + ";" + m_mco3.Text;
			}
			else
			{
				text2 += ";IPM.Note";
			}
			// An unchecked group stores "~E", which the constructor reads back as a disabled panel
			// with its box unchecked.
			if (m_sfd_enable.Checked)
			{
				text7 = GetCompValue(m_sfd, m_sfd_1, m_sfd_2, m_sfd_3, m_sfd_4);
			}
			else
			{
				text7 = "~E";
			}
			if (m_sfa_enable.Checked)
			{
				text8 = GetCompValue(m_sfa, m_sfa_1, m_sfa_2, m_sfa_3, m_sfa_4);
			}
			else
			{
				text8 = "~E";
			}
			if (m_ssa_enable.Checked)
			{
				text10 = GetCompValue(m_ssa, m_ssa_1, m_ssa_2, m_ssa_3, m_ssa_4);
			}
			else
			{
				text10 = "~E";
			}
			// When the first box is unchecked, SOM is written as "0" whatever the second box shows.
			if (m_som_1.Checked && m_som_2.Checked)
			{
				text6 = "2";
			}
			if (m_som_1.Checked && !m_som_2.Checked)
			{
				text6 = "1";
			}
			if (!m_som_1.Checked)
			{
				text6 = "0";
			}
			// An empty account stores "~E" and discards the password; otherwise the account and
			// password are encoded together as "account\r\npassword".
			string text12 = m_ewd_1.Text;
			string text13 = m_ewd_2.Text;
			CSVarCrypt cSVarCrypt = new CSVarCrypt();
			if (text12 != "")
			{
				string text14 = cSVarCrypt.Encode(text12 + "\r\n" + text13);
				m_snapinhelper.AddValueToCollect("CWD", text14);
			}
			else
			{
				m_snapinhelper.AddValueToCollect("CWD", "~E");
			}
			m_snapinhelper.AddValueToCollect("MCI", text);
			m_snapinhelper.AddValueToCollect("MCO", text2);
			// OMG is always written empty.
			m_snapinhelper.AddValueToCollect("OMG", text3);
			m_snapinhelper.AddValueToCollect("CHD", text4);
			m_snapinhelper.AddValueToCollect("UTS", text5);
			m_snapinhelper.AddValueToCollect("SFD", text7);
			m_snapinhelper.AddValueToCollect("SFA", text8);
			m_snapinhelper.AddValueToCollect("SSA", text10);
			m_snapinhelper.AddValueToCollect("IRX", text9);
			m_snapinhelper.AddValueToCollect("SOM", text6);
			m_snapinhelper.AddValueToCollect("AXA", text11);
			// Written from the selected index even when the combo is disabled for non-BCS
			// connectors.
			m_snapinhelper.AddValueToCollect("EMI", m_emi.SelectedIndex.ToString());
			// These three boxes are stored as "1" or "0" through _B, which GetObjectBoolValue
			// reads back.
			m_snapinhelper.AddValueToCollect("USM", _B(m_usm.Checked));
			m_snapinhelper.AddValueToCollect("DCR", _B(m_dcr.Checked));
			m_snapinhelper.AddValueToCollect("CLG", _B(m_clg.Checked));
			m_snapinhelper.AddValueToCollect("OCN", GetOCN());
			m_snapinhelper.AddValueToCollect("AUA", _F(m_aua.Text));
			m_snapinhelper.AddValueToCollect("AFA", _F(m_afa.Text));
			m_snapinhelper.AddValueToCollect("ASA", _F(m_asa.Text));
			m_snapinhelper.AddValueToCollect("AVT", _F(m_avt.Text));
			m_snapinhelper.AddValueToCollect("AMA", _F(m_ama.Text));
			m_snapinhelper.AddValueToCollect("AOC", _F(m_aoc.Text));
			m_snapinhelper.AddValueToCollect("AGC", _F(m_agc.Text));
			m_snapinhelper.AddValueToCollect("AGR", _F(m_agr.Text));
			m_snapinhelper.AddValueToCollect("AGA", _F(m_aga.Text));
			m_snapinhelper.AddValueToCollect("AVN", _F(m_avn.Text));
			m_snapinhelper.AddValueToCollect("AVS", _F(m_avs.Text));
			m_snapinhelper.AddValueToCollect("AAB", m_aab.SelectedIndex.ToString());
			// The spinner's decimal value is written as text, for example "10".
			m_snapinhelper.AddValueToCollect("RPN", m_rpn.Value.ToString());
			// Unchecked is stored as "0", and checked as the combo index plus 1. The constructor
			// reads "1" as checked with the first entry and "2" as checked with the second entry.
			if (!m_chk_cpa.Checked)
			{
				m_snapinhelper.AddValueToCollect("CPA", "0");
			}
			else
			{
				m_snapinhelper.AddValueToCollect("CPA", $"{m_cbo_cpa.SelectedIndex + 1}");
			}
			// Apply stays off until the next SetModified.
			m_apply.Enabled = false;
		}

		private string _F(string Value)
		{
			// Null and empty text both become "~E", which _D turns back into an empty box.
			if (Value == null)
			{
				return "~E";
			}
			if (Value == "")
			{
				return "~E";
			}
			return Value;
		}

		private string _B(bool Value)
		{
			if (Value)
			{
				return "1";
			}
			return "0";
		}

		/// <summary>
		/// The inverse of GetBase and GetCharacterValue. The first option writes -1, the second 0
		/// and the third the spinner value, so "x" with the spinner at 4 gives "x;4". An empty base
		/// with the first option is stored as "~E", which the constructor reads back as the
		/// disabled state.
		/// </summary>
		private string GetCompValue(TextBox Base, RadioButton val1, RadioButton val2, RadioButton val3, NumericUpDown val4)
		{
			if (Base.Text == "" && val1.Checked)
			{
				return "~E";
			}
			// Starts at 0, so with no option checked the value is stored as "base;0". Example: "x"
			// with the second option gives "x;0".
			int num = 0;
			if (val1.Checked)
			{
				num = -1;
			}
			if (val2.Checked)
			{
				num = 0;
			}
			if (val3.Checked)
			{
				// The spinner holds a decimal in 1..16, which converts to a whole number.
				num = Convert.ToInt32(val4.Value);
			}
			return $"{Base.Text};{num}";
		}

		private void OnAttrComboSelChange(object sender, EventArgs e)
		{
			CAttrDataCs cAttrDataCs = new CAttrDataCs();
			string text = "";
			// A blank line separates the two descriptions only when the first one has text.
			if (cAttrDataCs.GetDescription(m_attr_combo.Text).Length > 0)
			{
				text = "\r\n\r\n";
			}
			m_description.Text = cAttrDataCs.GetDescription(m_attr_combo.Text) + text + cAttrDataCs.GetLocalDescription(m_attr_combo.Text);
			// Loads the selected attribute's current value into the value box.
			OnUpdateAttr(null, new EventArgs());
		}

		/// <summary>
		/// Looks up a description once three characters are typed. Upper-casing the text raises
		/// this handler again with the same length, which re-runs the lookup but does not loop
		/// further.
		/// </summary>
		private void OnComboTextChanged(object sender, EventArgs e)
		{
			if (m_attr_combo.Text.Length == 3)
			{
				CAttrDataCs cAttrDataCs = new CAttrDataCs();
				string text = "";
				if (cAttrDataCs.GetDescription(m_attr_combo.Text).Length > 0)
				{
					text = "\r\n\r\n";
				}
				m_description.Text = cAttrDataCs.GetDescription(m_attr_combo.Text) + text + cAttrDataCs.GetLocalDescription(m_attr_combo.Text);
				// Attribute names are looked up and written in upper case.
				m_attr_combo.Text = m_attr_combo.Text.ToUpper();
				OnUpdateAttr(null, new EventArgs());
			}
		}

		private void OnEmptyAttr(object sender, EventArgs e)
		{
			// An empty value is stored as "~E" when Set is pressed.
			m_value.Text = "";
		}

		/// <summary>
		/// An attribute with no default value gets "~E" instead of an empty value.
		/// </summary>
		private void OnDefaultAttr(object sender, EventArgs e)
		{
			CAttrDataCs cAttrDataCs = new CAttrDataCs();
			m_value.Text = cAttrDataCs.GetDefaultValue(m_attr_combo.Text);
			if (m_value.Text == "")
			{
				m_value.Text = "~E";
			}
		}

		private void OnChangeAttr(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// While the box is checked, all six class fields are locked.
		/// </summary>
		private void OnChangeUCL(object sender, EventArgs e)
		{
			m_mci1.Enabled = !m_ucl.Checked;
			m_mco1.Enabled = !m_ucl.Checked;
			m_mci2.Enabled = !m_ucl.Checked;
			m_mco2.Enabled = !m_ucl.Checked;
			m_mci3.Enabled = !m_ucl.Checked;
			m_mco3.Enabled = !m_ucl.Checked;
			SetModified();
		}

		private void OnUpdateAttr(object sender, EventArgs e)
		{
			// Shows the raw value without _D, so markers such as "~E" appear as they are stored.
			m_value.Text = m_snapinhelper.GetObjectPrirozaAttribute(m_attr_combo.Text.ToUpper());
		}

		/// <summary>
		/// Writes straight to the directory object, or to the local file when there is none,
		/// bypassing Apply. An empty value is stored as "~E". Connector-flagged and unflagged names
		/// are written; any other flag is refused. Only unflagged names are added to the list when
		/// new.
		/// </summary>
		private void OnSetAttrValue(object sender, EventArgs e)
		{
			string prirozaAttributeValue = m_value.Text;
			if (prirozaAttributeValue == "")
			{
				prirozaAttributeValue = "~E";
			}
			CAttrDataCs cAttrDataCs = new CAttrDataCs();
			int attrFlag = cAttrDataCs.GetAttrFlag(m_attr_combo.Text);
			// Example: flag 6 has the connector bit and is written; flag 4 is neither connector
			// nor 0, so it is refused.
			if ((attrFlag & ATTR_FLAG_CONNECTOR) == ATTR_FLAG_CONNECTOR)
			{
				object obj;
				if (m_snapinhelper.GetAdsiObject() == null)
				{
					bool flag = m_snapinhelper.GetLocalFileObject().SetPrirozaAttribute(m_attr_combo.Text.ToUpper(), prirozaAttributeValue);
					obj = m_snapinhelper.GetResourceString("ids_error");
					if (!flag)
					{
						MessageBox.Show(m_snapinhelper.GetResourceString("ids_local_error"), (string)obj, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
					// The local-file branch returns here. The directory branch below ends when the
					// method does.
					return;
				}
				bool flag2 = m_snapinhelper.GetAdsiObject().SetPrirozaAttribute(m_attr_combo.Text.ToUpper(), prirozaAttributeValue);
				obj = m_snapinhelper.GetResourceString("ids_error");
				if (!flag2)
				{
					MessageBox.Show(m_snapinhelper.GetAdsiObject().GetLastErrorMessage(), (string)obj, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
			else if (attrFlag == ATTR_FLAG_NONE)
			{
				if (m_snapinhelper.GetAdsiObject() == null)
				{
					bool flag3 = m_snapinhelper.GetLocalFileObject().SetPrirozaAttribute(m_attr_combo.Text.ToUpper(), prirozaAttributeValue);
					object resourceString = m_snapinhelper.GetResourceString("ids_error");
					if (!flag3)
					{
						MessageBox.Show(m_snapinhelper.GetResourceString("ids_local_error"), (string)resourceString, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
				else
				{
					bool flag4 = m_snapinhelper.GetAdsiObject().SetPrirozaAttribute(m_attr_combo.Text.ToUpper(), prirozaAttributeValue);
					object resourceString = m_snapinhelper.GetResourceString("ids_error");
					if (!flag4)
					{
						MessageBox.Show(m_snapinhelper.GetAdsiObject().GetLastErrorMessage(), (string)resourceString, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
				// FindString matches by prefix. The name is added and selected only when no item
				// starts with it, and the selection then refreshes the description and value.
				if (m_attr_combo.FindString(m_attr_combo.Text.ToUpper()) == -1)
				{
					string text = m_attr_combo.Text.ToUpper();
					int selectedIndex = m_attr_combo.Items.Add(text);
					m_attr_combo.SelectedIndex = selectedIndex;
				}
			}
			else
			{
				MessageBox.Show(m_snapinhelper.GetResourceString("ids_not_connector_valid"), (string)m_snapinhelper.GetResourceString("ids_error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void OnChangeAutotextfield(object sender, EventArgs e)
		{
			SetModified();
		}

		private void OnClickAutoOption(object sender, EventArgs e)
		{
			SetModified();
			// Re-applies the rule that a spinner is enabled only with its third option.
			CheckSpinControls();
		}

		private void OnUTSChanged(object sender, EventArgs e)
		{
			SetModified();
		}

		private void OnChangeIRX(object sender, EventArgs e)
		{
			SetModified();
		}

		private void OnSOM1Changed(object sender, EventArgs e)
		{
			// Attached to Click, so the constructor's Checked assignments do not run it; that is
			// why the constructor sets m_som_2.Enabled itself.
			if (m_som_1.Checked)
			{
				m_som_2.Enabled = true;
			}
			else
			{
				m_som_2.Enabled = false;
			}
			SetModified();
		}

		private void OnSOM2Changed(object sender, EventArgs e)
		{
			SetModified();
		}

		private void OnAXA1Changed(object sender, EventArgs e)
		{
			SetModified();
		}

		private void OnSFDChanged(object sender, EventArgs e)
		{
			// Attached to Click like the other group boxes, so the constructor sets panel1 itself
			// when it loads SFD.
			if (m_sfd_enable.Checked)
			{
				panel1.Enabled = true;
			}
			else
			{
				panel1.Enabled = false;
			}
			SetModified();
		}

		private void OnSFAChanged(object sender, EventArgs e)
		{
			if (m_sfa_enable.Checked)
			{
				panel2.Enabled = true;
			}
			else
			{
				panel2.Enabled = false;
			}
			SetModified();
		}

		private void OnSSAChanged(object sender, EventArgs e)
		{
			if (m_ssa_enable.Checked)
			{
				panel3.Enabled = true;
			}
			else
			{
				panel3.Enabled = false;
			}
			SetModified();
		}

		private void OnExtensionTextChanged(object sender, EventArgs e)
		{
			SetModified();
		}

		private void OnChangedTextField(object sender, EventArgs e)
		{
			SetModified();
		}

		private void OnChangeInterval(object sender, EventArgs e)
		{
			SetModified();
		}

		/// <summary>
		/// Any key press marks the dialog modified, not only F2.
		/// </summary>
		private void OnChdKeyDown(object sender, KeyEventArgs e)
		{
			if (m_chd.SelectedItems.Count > 0)
			{
				ServerListItem serverListItem = (ServerListItem)m_chd.SelectedItems[0];
				if (e.KeyCode == Keys.F2)
				{
					serverListItem.BeginEdit();
				}
			}
			SetModified();
		}

		/// <summary>
		/// Stores the edited label as the server's raw name, which OnApply writes into CHD through
		/// ServerName.
		/// </summary>
		private void OnAfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			ServerListItem serverListItem = (ServerListItem)m_chd.Items[e.Item];
			// Takes the item by the event's index rather than by the current selection.
			if (serverListItem != null)
			{
				serverListItem.RawServerName = e.Label;
			}
		}

		private void OnEMIChanged(object sender, EventArgs e)
		{
			SetModified();
		}

		private void OnRPNValChanged(object sender, EventArgs e)
		{
			SetModified();
		}

		private void OnCPAChanged(object sender, EventArgs e)
		{
			// Attached to Click, so only user clicks enable or disable the combo; the constructor
			// sets it directly.
			m_cbo_cpa.Enabled = m_chk_cpa.Checked;
			SetModified();
		}

		protected override void Dispose(bool disposing)
		{
			// components holds the server context menu, so it is released here with the form.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the seven tab pages in the order connector, names, advanced, extensions, servers,
		/// attributes and editor, and attaches the handlers. Several boxes (m_dcr, m_clg, m_usm)
		/// reuse OnUTSChanged only to mark the dialog modified, the radio options use
		/// OnClickAutoOption, and the spinners are limited to 1..16 and m_rpn to 0..50. The context
		/// menu order Create, Remove, separator, Properties matches the indexes used in
		/// OnContextMenuOpening.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(UMSConnectorEx));
			m_tab_pages = new System.Windows.Forms.TabControl();
			m_tabpage1 = new System.Windows.Forms.TabPage();
			label29 = new System.Windows.Forms.Label();
			m_rpn = new System.Windows.Forms.NumericUpDown();
			m_rpn_label = new System.Windows.Forms.Label();
			m_ucl = new System.Windows.Forms.CheckBox();
			label10 = new System.Windows.Forms.Label();
			m_uts = new System.Windows.Forms.ComboBox();
			m_axa_label = new System.Windows.Forms.Label();
			m_axa = new System.Windows.Forms.CheckBox();
			m_som_2 = new System.Windows.Forms.CheckBox();
			m_som_label = new System.Windows.Forms.Label();
			m_som_1 = new System.Windows.Forms.CheckBox();
			m_uts_label = new System.Windows.Forms.Label();
			m_name1 = new System.Windows.Forms.Label();
			m_mco3 = new System.Windows.Forms.ComboBox();
			m_mci3 = new System.Windows.Forms.ComboBox();
			m_mco2 = new System.Windows.Forms.ComboBox();
			m_mci2 = new System.Windows.Forms.ComboBox();
			m_mco1 = new System.Windows.Forms.ComboBox();
			m_mci1 = new System.Windows.Forms.ComboBox();
			pictureBox2 = new System.Windows.Forms.PictureBox();
			pictureBox1 = new System.Windows.Forms.PictureBox();
			m_mco3_label = new System.Windows.Forms.Label();
			m_mci3_label = new System.Windows.Forms.Label();
			m_mco2_label = new System.Windows.Forms.Label();
			m_mci2_label = new System.Windows.Forms.Label();
			m_mco1_label = new System.Windows.Forms.Label();
			m_mci1_label = new System.Windows.Forms.Label();
			m_tab_names = new System.Windows.Forms.TabPage();
			m_ocn_6 = new System.Windows.Forms.TextBox();
			m_ocn_2 = new System.Windows.Forms.TextBox();
			m_ocn_3 = new System.Windows.Forms.TextBox();
			m_ocn_4 = new System.Windows.Forms.TextBox();
			m_ocn_5 = new System.Windows.Forms.TextBox();
			m_ocn_1 = new System.Windows.Forms.TextBox();
			m_name6 = new System.Windows.Forms.Label();
			pictureBox12 = new System.Windows.Forms.PictureBox();
			pictureBox13 = new System.Windows.Forms.PictureBox();
			label12 = new System.Windows.Forms.Label();
			label13 = new System.Windows.Forms.Label();
			label14 = new System.Windows.Forms.Label();
			label15 = new System.Windows.Forms.Label();
			label16 = new System.Windows.Forms.Label();
			label17 = new System.Windows.Forms.Label();
			m_tab_advanced = new System.Windows.Forms.TabPage();
			m_cbo_cpa = new System.Windows.Forms.ComboBox();
			m_chk_cpa = new System.Windows.Forms.CheckBox();
			m_dcr = new System.Windows.Forms.CheckBox();
			m_clg = new System.Windows.Forms.CheckBox();
			m_usm = new System.Windows.Forms.CheckBox();
			label28 = new System.Windows.Forms.Label();
			m_label_emi = new System.Windows.Forms.Label();
			m_emi = new System.Windows.Forms.ComboBox();
			label6 = new System.Windows.Forms.Label();
			pictureBox10 = new System.Windows.Forms.PictureBox();
			pictureBox11 = new System.Windows.Forms.PictureBox();
			m_label_ewd2 = new System.Windows.Forms.Label();
			m_ewd_2 = new System.Windows.Forms.TextBox();
			m_brs_ewd = new System.Windows.Forms.Button();
			m_ewd_1 = new System.Windows.Forms.TextBox();
			m_label_ewd = new System.Windows.Forms.Label();
			m_tabPage1a = new System.Windows.Forms.TabPage();
			label5 = new System.Windows.Forms.Label();
			m_ssa_enable = new System.Windows.Forms.CheckBox();
			m_sfa_enable = new System.Windows.Forms.CheckBox();
			m_sfd_enable = new System.Windows.Forms.CheckBox();
			panel3 = new System.Windows.Forms.Panel();
			m_ssa_1 = new System.Windows.Forms.RadioButton();
			m_ssa = new System.Windows.Forms.TextBox();
			m_ssa_2 = new System.Windows.Forms.RadioButton();
			m_label_ssa_2 = new System.Windows.Forms.Label();
			m_ssa_3 = new System.Windows.Forms.RadioButton();
			m_ssa_4 = new System.Windows.Forms.NumericUpDown();
			panel2 = new System.Windows.Forms.Panel();
			m_sfa_2 = new System.Windows.Forms.RadioButton();
			m_sfa = new System.Windows.Forms.TextBox();
			m_sfa_1 = new System.Windows.Forms.RadioButton();
			m_sfa_3 = new System.Windows.Forms.RadioButton();
			m_sfa_4 = new System.Windows.Forms.NumericUpDown();
			m_label_sfa_2 = new System.Windows.Forms.Label();
			panel1 = new System.Windows.Forms.Panel();
			m_sfd_2 = new System.Windows.Forms.RadioButton();
			m_sfd = new System.Windows.Forms.TextBox();
			m_sfd_1 = new System.Windows.Forms.RadioButton();
			m_sfd_3 = new System.Windows.Forms.RadioButton();
			m_sfd_4 = new System.Windows.Forms.NumericUpDown();
			m_label_sfd_2 = new System.Windows.Forms.Label();
			m_name1a = new System.Windows.Forms.Label();
			pictureBox5 = new System.Windows.Forms.PictureBox();
			pictureBox6 = new System.Windows.Forms.PictureBox();
			m_tabpage2 = new System.Windows.Forms.TabPage();
			m_irx = new System.Windows.Forms.CheckBox();
			m_move_down = new System.Windows.Forms.Button();
			m_move_up = new System.Windows.Forms.Button();
			m_sremove = new System.Windows.Forms.Button();
			m_add = new System.Windows.Forms.Button();
			m_chd = new System.Windows.Forms.ListView();
			m_msx = new System.Windows.Forms.ColumnHeader();
			m_conn = new System.Windows.Forms.ColumnHeader();
			m_server_context_menu = new System.Windows.Forms.ContextMenuStrip(this.components);
			m_create = new System.Windows.Forms.ToolStripMenuItem();
			m_remove = new System.Windows.Forms.ToolStripMenuItem();
			toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			m_properties = new System.Windows.Forms.ToolStripMenuItem();
			m_label_chd = new System.Windows.Forms.Label();
			m_name2 = new System.Windows.Forms.Label();
			pictureBox3 = new System.Windows.Forms.PictureBox();
			pictureBox4 = new System.Windows.Forms.PictureBox();
			m_openldap_mode = new System.Windows.Forms.TabPage();
			m_ama = new System.Windows.Forms.TextBox();
			label27 = new System.Windows.Forms.Label();
			m_avs = new System.Windows.Forms.TextBox();
			label26 = new System.Windows.Forms.Label();
			m_avn = new System.Windows.Forms.TextBox();
			label25 = new System.Windows.Forms.Label();
			m_agr = new System.Windows.Forms.TextBox();
			label24 = new System.Windows.Forms.Label();
			m_aga = new System.Windows.Forms.TextBox();
			label23 = new System.Windows.Forms.Label();
			m_agc = new System.Windows.Forms.TextBox();
			label22 = new System.Windows.Forms.Label();
			m_aoc = new System.Windows.Forms.TextBox();
			label21 = new System.Windows.Forms.Label();
			m_aab = new System.Windows.Forms.ComboBox();
			label20 = new System.Windows.Forms.Label();
			m_avt = new System.Windows.Forms.TextBox();
			label19 = new System.Windows.Forms.Label();
			m_asa = new System.Windows.Forms.TextBox();
			label18 = new System.Windows.Forms.Label();
			m_afa = new System.Windows.Forms.TextBox();
			label11 = new System.Windows.Forms.Label();
			m_aua = new System.Windows.Forms.TextBox();
			label4 = new System.Windows.Forms.Label();
			label3 = new System.Windows.Forms.Label();
			pictureBox14 = new System.Windows.Forms.PictureBox();
			pictureBox15 = new System.Windows.Forms.PictureBox();
			m_attribute_editor = new System.Windows.Forms.TabPage();
			m_set = new System.Windows.Forms.Button();
			m_update = new System.Windows.Forms.Button();
			m_value = new System.Windows.Forms.TextBox();
			m_default = new System.Windows.Forms.Button();
			m_empty = new System.Windows.Forms.Button();
			m_attr_combo = new System.Windows.Forms.ComboBox();
			label9 = new System.Windows.Forms.Label();
			m_description = new System.Windows.Forms.TextBox();
			label8 = new System.Windows.Forms.Label();
			label7 = new System.Windows.Forms.Label();
			label1 = new System.Windows.Forms.Label();
			pictureBox9 = new System.Windows.Forms.PictureBox();
			label2 = new System.Windows.Forms.Label();
			pictureBox7 = new System.Windows.Forms.PictureBox();
			pictureBox8 = new System.Windows.Forms.PictureBox();
			m_help = new System.Windows.Forms.Button();
			m_ok = new System.Windows.Forms.Button();
			m_cancel = new System.Windows.Forms.Button();
			m_apply = new System.Windows.Forms.Button();
			m_tab_pages.SuspendLayout();
			m_tabpage1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)m_rpn).BeginInit();
			((System.ComponentModel.ISupportInitialize)pictureBox2).BeginInit();
			((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
			m_tab_names.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)pictureBox12).BeginInit();
			((System.ComponentModel.ISupportInitialize)pictureBox13).BeginInit();
			m_tab_advanced.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)pictureBox10).BeginInit();
			((System.ComponentModel.ISupportInitialize)pictureBox11).BeginInit();
			m_tabPage1a.SuspendLayout();
			panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)m_ssa_4).BeginInit();
			panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)m_sfa_4).BeginInit();
			panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)m_sfd_4).BeginInit();
			((System.ComponentModel.ISupportInitialize)pictureBox5).BeginInit();
			((System.ComponentModel.ISupportInitialize)pictureBox6).BeginInit();
			m_tabpage2.SuspendLayout();
			m_server_context_menu.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)pictureBox3).BeginInit();
			((System.ComponentModel.ISupportInitialize)pictureBox4).BeginInit();
			m_openldap_mode.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)pictureBox14).BeginInit();
			((System.ComponentModel.ISupportInitialize)pictureBox15).BeginInit();
			m_attribute_editor.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)pictureBox9).BeginInit();
			((System.ComponentModel.ISupportInitialize)pictureBox7).BeginInit();
			((System.ComponentModel.ISupportInitialize)pictureBox8).BeginInit();
			this.SuspendLayout();
			// 
			// m_tab_pages
			// 
			m_tab_pages.Controls.Add(m_tabpage1);
			m_tab_pages.Controls.Add(m_tab_names);
			m_tab_pages.Controls.Add(m_tab_advanced);
			m_tab_pages.Controls.Add(m_tabPage1a);
			m_tab_pages.Controls.Add(m_tabpage2);
			m_tab_pages.Controls.Add(m_openldap_mode);
			m_tab_pages.Controls.Add(m_attribute_editor);
			resources.ApplyResources(m_tab_pages, "m_tab_pages");
			m_tab_pages.Multiline = true;
			m_tab_pages.Name = "m_tab_pages";
			m_tab_pages.SelectedIndex = 0;
			m_tab_pages.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
			// 
			// m_tabpage1
			// 
			m_tabpage1.Controls.Add(label29);
			m_tabpage1.Controls.Add(m_rpn);
			m_tabpage1.Controls.Add(m_rpn_label);
			m_tabpage1.Controls.Add(m_ucl);
			m_tabpage1.Controls.Add(label10);
			m_tabpage1.Controls.Add(m_uts);
			m_tabpage1.Controls.Add(m_axa_label);
			m_tabpage1.Controls.Add(m_axa);
			m_tabpage1.Controls.Add(m_som_2);
			m_tabpage1.Controls.Add(m_som_label);
			m_tabpage1.Controls.Add(m_som_1);
			m_tabpage1.Controls.Add(m_uts_label);
			m_tabpage1.Controls.Add(m_name1);
			m_tabpage1.Controls.Add(m_mco3);
			m_tabpage1.Controls.Add(m_mci3);
			m_tabpage1.Controls.Add(m_mco2);
			m_tabpage1.Controls.Add(m_mci2);
			m_tabpage1.Controls.Add(m_mco1);
			m_tabpage1.Controls.Add(m_mci1);
			m_tabpage1.Controls.Add(pictureBox2);
			m_tabpage1.Controls.Add(pictureBox1);
			m_tabpage1.Controls.Add(m_mco3_label);
			m_tabpage1.Controls.Add(m_mci3_label);
			m_tabpage1.Controls.Add(m_mco2_label);
			m_tabpage1.Controls.Add(m_mci2_label);
			m_tabpage1.Controls.Add(m_mco1_label);
			m_tabpage1.Controls.Add(m_mci1_label);
			resources.ApplyResources(m_tabpage1, "m_tabpage1");
			m_tabpage1.Name = "m_tabpage1";
			m_tabpage1.UseVisualStyleBackColor = true;
			// 
			// label29
			// 
			resources.ApplyResources(label29, "label29");
			label29.Name = "label29";
			// 
			// m_rpn
			// 
			resources.ApplyResources(m_rpn, "m_rpn");
			m_rpn.Maximum = new System.Decimal(new int[4]
			{
				50,
				0,
				0,
				0
			});
			m_rpn.Name = "m_rpn";
			m_rpn.ValueChanged += OnRPNValChanged;
			// 
			// m_rpn_label
			// 
			resources.ApplyResources(m_rpn_label, "m_rpn_label");
			m_rpn_label.Name = "m_rpn_label";
			// 
			// m_ucl
			// 
			resources.ApplyResources(m_ucl, "m_ucl");
			m_ucl.Name = "m_ucl";
			m_ucl.UseVisualStyleBackColor = true;
			m_ucl.CheckedChanged += OnChangeUCL;
			// 
			// label10
			// 
			resources.ApplyResources(label10, "label10");
			label10.Name = "label10";
			// 
			// m_uts
			// 
			m_uts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			m_uts.FormattingEnabled = true;
			resources.ApplyResources(m_uts, "m_uts");
			m_uts.Items.AddRange(new object[5]
			{
				resources.GetString("m_uts.Items"),
				resources.GetString("m_uts.Items1"),
				resources.GetString("m_uts.Items2"),
				resources.GetString("m_uts.Items3"),
				resources.GetString("m_uts.Items4")
			});
			m_uts.Name = "m_uts";
			m_uts.SelectedIndexChanged += OnUTSChanged;
			// 
			// m_axa_label
			// 
			resources.ApplyResources(m_axa_label, "m_axa_label");
			m_axa_label.Name = "m_axa_label";
			// 
			// m_axa
			// 
			resources.ApplyResources(m_axa, "m_axa");
			m_axa.Name = "m_axa";
			m_axa.UseVisualStyleBackColor = true;
			m_axa.CheckedChanged += OnAXA1Changed;
			// 
			// m_som_2
			// 
			resources.ApplyResources(m_som_2, "m_som_2");
			m_som_2.Name = "m_som_2";
			m_som_2.UseVisualStyleBackColor = true;
			m_som_2.Click += OnSOM2Changed;
			// 
			// m_som_label
			// 
			resources.ApplyResources(m_som_label, "m_som_label");
			m_som_label.Name = "m_som_label";
			// 
			// m_som_1
			// 
			resources.ApplyResources(m_som_1, "m_som_1");
			m_som_1.Name = "m_som_1";
			m_som_1.UseVisualStyleBackColor = true;
			m_som_1.Click += OnSOM1Changed;
			// 
			// m_uts_label
			// 
			resources.ApplyResources(m_uts_label, "m_uts_label");
			m_uts_label.Name = "m_uts_label";
			// 
			// m_name1
			// 
			resources.ApplyResources(m_name1, "m_name1");
			m_name1.Name = "m_name1";
			// 
			// m_mco3
			// 
			m_mco3.FormattingEnabled = true;
			m_mco3.Items.AddRange(new object[2]
			{
				resources.GetString("m_mco3.Items"),
				resources.GetString("m_mco3.Items1")
			});
			resources.ApplyResources(m_mco3, "m_mco3");
			m_mco3.Name = "m_mco3";
			m_mco3.TextChanged += OnComboboxesTextChanged;
			// 
			// m_mci3
			// 
			m_mci3.FormattingEnabled = true;
			m_mci3.Items.AddRange(new object[2]
			{
				resources.GetString("m_mci3.Items"),
				resources.GetString("m_mci3.Items1")
			});
			resources.ApplyResources(m_mci3, "m_mci3");
			m_mci3.Name = "m_mci3";
			m_mci3.TextChanged += OnComboboxesTextChanged;
			// 
			// m_mco2
			// 
			m_mco2.FormattingEnabled = true;
			m_mco2.Items.AddRange(new object[3]
			{
				resources.GetString("m_mco2.Items"),
				resources.GetString("m_mco2.Items1"),
				resources.GetString("m_mco2.Items2")
			});
			resources.ApplyResources(m_mco2, "m_mco2");
			m_mco2.Name = "m_mco2";
			m_mco2.TextChanged += OnComboboxesTextChanged;
			// 
			// m_mci2
			// 
			m_mci2.FormattingEnabled = true;
			m_mci2.Items.AddRange(new object[3]
			{
				resources.GetString("m_mci2.Items"),
				resources.GetString("m_mci2.Items1"),
				resources.GetString("m_mci2.Items2")
			});
			resources.ApplyResources(m_mci2, "m_mci2");
			m_mci2.Name = "m_mci2";
			m_mci2.TextChanged += OnComboboxesTextChanged;
			// 
			// m_mco1
			// 
			m_mco1.FormattingEnabled = true;
			m_mco1.Items.AddRange(new object[3]
			{
				resources.GetString("m_mco1.Items"),
				resources.GetString("m_mco1.Items1"),
				resources.GetString("m_mco1.Items2")
			});
			resources.ApplyResources(m_mco1, "m_mco1");
			m_mco1.Name = "m_mco1";
			m_mco1.TextChanged += OnComboboxesTextChanged;
			// 
			// m_mci1
			// 
			m_mci1.FormattingEnabled = true;
			m_mci1.Items.AddRange(new object[3]
			{
				resources.GetString("m_mci1.Items"),
				resources.GetString("m_mci1.Items1"),
				resources.GetString("m_mci1.Items2")
			});
			resources.ApplyResources(m_mci1, "m_mci1");
			m_mci1.Name = "m_mci1";
			m_mci1.SelectedIndexChanged += OnComboboxesTextChanged;
			m_mci1.TextChanged += OnComboboxesTextChanged;
			// 
			// pictureBox2
			// 
			pictureBox2.Image = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_FAX;
			resources.ApplyResources(pictureBox2, "pictureBox2");
			pictureBox2.Name = "pictureBox2";
			pictureBox2.TabStop = false;
			// 
			// pictureBox1
			// 
			pictureBox1.Image = Properties.Resources.line;
			resources.ApplyResources(pictureBox1, "pictureBox1");
			pictureBox1.Name = "pictureBox1";
			pictureBox1.TabStop = false;
			// 
			// m_mco3_label
			// 
			resources.ApplyResources(m_mco3_label, "m_mco3_label");
			m_mco3_label.Name = "m_mco3_label";
			// 
			// m_mci3_label
			// 
			resources.ApplyResources(m_mci3_label, "m_mci3_label");
			m_mci3_label.Name = "m_mci3_label";
			// 
			// m_mco2_label
			// 
			resources.ApplyResources(m_mco2_label, "m_mco2_label");
			m_mco2_label.Name = "m_mco2_label";
			// 
			// m_mci2_label
			// 
			resources.ApplyResources(m_mci2_label, "m_mci2_label");
			m_mci2_label.Name = "m_mci2_label";
			// 
			// m_mco1_label
			// 
			resources.ApplyResources(m_mco1_label, "m_mco1_label");
			m_mco1_label.Name = "m_mco1_label";
			// 
			// m_mci1_label
			// 
			resources.ApplyResources(m_mci1_label, "m_mci1_label");
			m_mci1_label.Name = "m_mci1_label";
			// 
			// m_tab_names
			// 
			m_tab_names.Controls.Add(m_ocn_6);
			m_tab_names.Controls.Add(m_ocn_2);
			m_tab_names.Controls.Add(m_ocn_3);
			m_tab_names.Controls.Add(m_ocn_4);
			m_tab_names.Controls.Add(m_ocn_5);
			m_tab_names.Controls.Add(m_ocn_1);
			m_tab_names.Controls.Add(m_name6);
			m_tab_names.Controls.Add(pictureBox12);
			m_tab_names.Controls.Add(pictureBox13);
			m_tab_names.Controls.Add(label12);
			m_tab_names.Controls.Add(label13);
			m_tab_names.Controls.Add(label14);
			m_tab_names.Controls.Add(label15);
			m_tab_names.Controls.Add(label16);
			m_tab_names.Controls.Add(label17);
			resources.ApplyResources(m_tab_names, "m_tab_names");
			m_tab_names.Name = "m_tab_names";
			m_tab_names.UseVisualStyleBackColor = true;
			// 
			// m_ocn_6
			// 
			resources.ApplyResources(m_ocn_6, "m_ocn_6");
			m_ocn_6.Name = "m_ocn_6";
			m_ocn_6.TextChanged += OnChangedTextField;
			// 
			// m_ocn_2
			// 
			resources.ApplyResources(m_ocn_2, "m_ocn_2");
			m_ocn_2.Name = "m_ocn_2";
			m_ocn_2.TextChanged += OnChangedTextField;
			// 
			// m_ocn_3
			// 
			resources.ApplyResources(m_ocn_3, "m_ocn_3");
			m_ocn_3.Name = "m_ocn_3";
			m_ocn_3.TextChanged += OnChangedTextField;
			// 
			// m_ocn_4
			// 
			resources.ApplyResources(m_ocn_4, "m_ocn_4");
			m_ocn_4.Name = "m_ocn_4";
			m_ocn_4.TextChanged += OnChangedTextField;
			// 
			// m_ocn_5
			// 
			resources.ApplyResources(m_ocn_5, "m_ocn_5");
			m_ocn_5.Name = "m_ocn_5";
			m_ocn_5.TextChanged += OnChangedTextField;
			// 
			// m_ocn_1
			// 
			resources.ApplyResources(m_ocn_1, "m_ocn_1");
			m_ocn_1.Name = "m_ocn_1";
			m_ocn_1.TextChanged += OnChangedTextField;
			// 
			// m_name6
			// 
			resources.ApplyResources(m_name6, "m_name6");
			m_name6.Name = "m_name6";
			// 
			// pictureBox12
			// 
			pictureBox12.Image = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_FAX;
			resources.ApplyResources(pictureBox12, "pictureBox12");
			pictureBox12.Name = "pictureBox12";
			pictureBox12.TabStop = false;
			// 
			// pictureBox13
			// 
			pictureBox13.Image = Properties.Resources.line;
			resources.ApplyResources(pictureBox13, "pictureBox13");
			pictureBox13.Name = "pictureBox13";
			pictureBox13.TabStop = false;
			// 
			// label12
			// 
			resources.ApplyResources(label12, "label12");
			label12.Name = "label12";
			// 
			// label13
			// 
			resources.ApplyResources(label13, "label13");
			label13.Name = "label13";
			// 
			// label14
			// 
			resources.ApplyResources(label14, "label14");
			label14.Name = "label14";
			// 
			// label15
			// 
			resources.ApplyResources(label15, "label15");
			label15.Name = "label15";
			// 
			// label16
			// 
			resources.ApplyResources(label16, "label16");
			label16.Name = "label16";
			// 
			// label17
			// 
			resources.ApplyResources(label17, "label17");
			label17.Name = "label17";
			// 
			// m_tab_advanced
			// 
			m_tab_advanced.Controls.Add(m_cbo_cpa);
			m_tab_advanced.Controls.Add(m_chk_cpa);
			m_tab_advanced.Controls.Add(m_dcr);
			m_tab_advanced.Controls.Add(m_clg);
			m_tab_advanced.Controls.Add(m_usm);
			m_tab_advanced.Controls.Add(label28);
			m_tab_advanced.Controls.Add(m_label_emi);
			m_tab_advanced.Controls.Add(m_emi);
			m_tab_advanced.Controls.Add(label6);
			m_tab_advanced.Controls.Add(pictureBox10);
			m_tab_advanced.Controls.Add(pictureBox11);
			m_tab_advanced.Controls.Add(m_label_ewd2);
			m_tab_advanced.Controls.Add(m_ewd_2);
			m_tab_advanced.Controls.Add(m_brs_ewd);
			m_tab_advanced.Controls.Add(m_ewd_1);
			m_tab_advanced.Controls.Add(m_label_ewd);
			resources.ApplyResources(m_tab_advanced, "m_tab_advanced");
			m_tab_advanced.Name = "m_tab_advanced";
			m_tab_advanced.UseVisualStyleBackColor = true;
			// 
			// m_cbo_cpa
			// 
			m_cbo_cpa.FormattingEnabled = true;
			m_cbo_cpa.Items.AddRange(new object[2]
			{
				resources.GetString("m_cbo_cpa.Items"),
				resources.GetString("m_cbo_cpa.Items1")
			});
			resources.ApplyResources(m_cbo_cpa, "m_cbo_cpa");
			m_cbo_cpa.Name = "m_cbo_cpa";
			m_cbo_cpa.SelectedIndexChanged += OnAttrComboSelChange;
			// 
			// m_chk_cpa
			// 
			resources.ApplyResources(m_chk_cpa, "m_chk_cpa");
			m_chk_cpa.Name = "m_chk_cpa";
			m_chk_cpa.UseVisualStyleBackColor = true;
			m_chk_cpa.Click += OnCPAChanged;
			// 
			// m_dcr
			// 
			resources.ApplyResources(m_dcr, "m_dcr");
			m_dcr.Name = "m_dcr";
			m_dcr.UseVisualStyleBackColor = true;
			m_dcr.Click += OnUTSChanged;
			// 
			// m_clg
			// 
			resources.ApplyResources(m_clg, "m_clg");
			m_clg.Name = "m_clg";
			m_clg.UseVisualStyleBackColor = true;
			m_clg.Click += OnUTSChanged;
			// 
			// m_usm
			// 
			resources.ApplyResources(m_usm, "m_usm");
			m_usm.Name = "m_usm";
			m_usm.UseVisualStyleBackColor = true;
			m_usm.Click += OnUTSChanged;
			// 
			// label28
			// 
			resources.ApplyResources(label28, "label28");
			label28.Name = "label28";
			// 
			// m_label_emi
			// 
			resources.ApplyResources(m_label_emi, "m_label_emi");
			m_label_emi.Name = "m_label_emi";
			// 
			// m_emi
			// 
			m_emi.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			m_emi.FormattingEnabled = true;
			m_emi.Items.AddRange(new object[3]
			{
				resources.GetString("m_emi.Items"),
				resources.GetString("m_emi.Items1"),
				resources.GetString("m_emi.Items2")
			});
			resources.ApplyResources(m_emi, "m_emi");
			m_emi.Name = "m_emi";
			m_emi.SelectedIndexChanged += OnEMIChanged;
			// 
			// label6
			// 
			resources.ApplyResources(label6, "label6");
			label6.Name = "label6";
			// 
			// pictureBox10
			// 
			pictureBox10.Image = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_FAX;
			resources.ApplyResources(pictureBox10, "pictureBox10");
			pictureBox10.Name = "pictureBox10";
			pictureBox10.TabStop = false;
			// 
			// pictureBox11
			// 
			pictureBox11.Image = Properties.Resources.line;
			resources.ApplyResources(pictureBox11, "pictureBox11");
			pictureBox11.Name = "pictureBox11";
			pictureBox11.TabStop = false;
			// 
			// m_label_ewd2
			// 
			resources.ApplyResources(m_label_ewd2, "m_label_ewd2");
			m_label_ewd2.Name = "m_label_ewd2";
			// 
			// m_ewd_2
			// 
			resources.ApplyResources(m_ewd_2, "m_ewd_2");
			m_ewd_2.Name = "m_ewd_2";
			m_ewd_2.UseSystemPasswordChar = true;
			m_ewd_2.TextChanged += OnChangeAutotextfield;
			// 
			// m_brs_ewd
			// 
			resources.ApplyResources(m_brs_ewd, "m_brs_ewd");
			m_brs_ewd.Name = "m_brs_ewd";
			m_brs_ewd.UseVisualStyleBackColor = true;
			m_brs_ewd.Click += OnBrowseEWSAccount;
			// 
			// m_ewd_1
			// 
			resources.ApplyResources(m_ewd_1, "m_ewd_1");
			m_ewd_1.Name = "m_ewd_1";
			m_ewd_1.TextChanged += OnChangeAutotextfield;
			// 
			// m_label_ewd
			// 
			resources.ApplyResources(m_label_ewd, "m_label_ewd");
			m_label_ewd.Name = "m_label_ewd";
			// 
			// m_tabPage1a
			// 
			m_tabPage1a.Controls.Add(label5);
			m_tabPage1a.Controls.Add(m_ssa_enable);
			m_tabPage1a.Controls.Add(m_sfa_enable);
			m_tabPage1a.Controls.Add(m_sfd_enable);
			m_tabPage1a.Controls.Add(panel3);
			m_tabPage1a.Controls.Add(panel2);
			m_tabPage1a.Controls.Add(panel1);
			m_tabPage1a.Controls.Add(m_name1a);
			m_tabPage1a.Controls.Add(pictureBox5);
			m_tabPage1a.Controls.Add(pictureBox6);
			resources.ApplyResources(m_tabPage1a, "m_tabPage1a");
			m_tabPage1a.Name = "m_tabPage1a";
			m_tabPage1a.UseVisualStyleBackColor = true;
			// 
			// label5
			// 
			resources.ApplyResources(label5, "label5");
			label5.Name = "label5";
			// 
			// m_ssa_enable
			// 
			resources.ApplyResources(m_ssa_enable, "m_ssa_enable");
			m_ssa_enable.Name = "m_ssa_enable";
			m_ssa_enable.UseVisualStyleBackColor = true;
			m_ssa_enable.Click += OnSSAChanged;
			// 
			// m_sfa_enable
			// 
			resources.ApplyResources(m_sfa_enable, "m_sfa_enable");
			m_sfa_enable.Name = "m_sfa_enable";
			m_sfa_enable.UseVisualStyleBackColor = true;
			m_sfa_enable.Click += OnSFAChanged;
			// 
			// m_sfd_enable
			// 
			resources.ApplyResources(m_sfd_enable, "m_sfd_enable");
			m_sfd_enable.Name = "m_sfd_enable";
			m_sfd_enable.UseVisualStyleBackColor = true;
			m_sfd_enable.Click += OnSFDChanged;
			// 
			// panel3
			// 
			panel3.Controls.Add(m_ssa_1);
			panel3.Controls.Add(m_ssa);
			panel3.Controls.Add(m_ssa_2);
			panel3.Controls.Add(m_label_ssa_2);
			panel3.Controls.Add(m_ssa_3);
			panel3.Controls.Add(m_ssa_4);
			resources.ApplyResources(panel3, "panel3");
			panel3.Name = "panel3";
			// 
			// m_ssa_1
			// 
			resources.ApplyResources(m_ssa_1, "m_ssa_1");
			m_ssa_1.Name = "m_ssa_1";
			m_ssa_1.TabStop = true;
			m_ssa_1.UseVisualStyleBackColor = true;
			m_ssa_1.Click += OnClickAutoOption;
			// 
			// m_ssa
			// 
			resources.ApplyResources(m_ssa, "m_ssa");
			m_ssa.Name = "m_ssa";
			m_ssa.Click += OnExtensionTextChanged;
			m_ssa.TextChanged += OnChangeAutotextfield;
			// 
			// m_ssa_2
			// 
			resources.ApplyResources(m_ssa_2, "m_ssa_2");
			m_ssa_2.Name = "m_ssa_2";
			m_ssa_2.TabStop = true;
			m_ssa_2.UseVisualStyleBackColor = true;
			m_ssa_2.Click += OnClickAutoOption;
			// 
			// m_label_ssa_2
			// 
			resources.ApplyResources(m_label_ssa_2, "m_label_ssa_2");
			m_label_ssa_2.Name = "m_label_ssa_2";
			// 
			// m_ssa_3
			// 
			resources.ApplyResources(m_ssa_3, "m_ssa_3");
			m_ssa_3.Name = "m_ssa_3";
			m_ssa_3.TabStop = true;
			m_ssa_3.UseVisualStyleBackColor = true;
			m_ssa_3.Click += OnClickAutoOption;
			// 
			// m_ssa_4
			// 
			resources.ApplyResources(m_ssa_4, "m_ssa_4");
			m_ssa_4.Maximum = new System.Decimal(new int[4]
			{
				16,
				0,
				0,
				0
			});
			m_ssa_4.Minimum = new System.Decimal(new int[4]
			{
				1,
				0,
				0,
				0
			});
			m_ssa_4.Name = "m_ssa_4";
			m_ssa_4.Value = new System.Decimal(new int[4]
			{
				1,
				0,
				0,
				0
			});
			// 
			// panel2
			// 
			panel2.Controls.Add(m_sfa_2);
			panel2.Controls.Add(m_sfa);
			panel2.Controls.Add(m_sfa_1);
			panel2.Controls.Add(m_sfa_3);
			panel2.Controls.Add(m_sfa_4);
			panel2.Controls.Add(m_label_sfa_2);
			resources.ApplyResources(panel2, "panel2");
			panel2.Name = "panel2";
			// 
			// m_sfa_2
			// 
			resources.ApplyResources(m_sfa_2, "m_sfa_2");
			m_sfa_2.Name = "m_sfa_2";
			m_sfa_2.TabStop = true;
			m_sfa_2.UseVisualStyleBackColor = true;
			m_sfa_2.Click += OnClickAutoOption;
			// 
			// m_sfa
			// 
			resources.ApplyResources(m_sfa, "m_sfa");
			m_sfa.Name = "m_sfa";
			m_sfa.Click += OnExtensionTextChanged;
			m_sfa.TextChanged += OnChangeAutotextfield;
			// 
			// m_sfa_1
			// 
			resources.ApplyResources(m_sfa_1, "m_sfa_1");
			m_sfa_1.Name = "m_sfa_1";
			m_sfa_1.TabStop = true;
			m_sfa_1.UseVisualStyleBackColor = true;
			m_sfa_1.Click += OnClickAutoOption;
			// 
			// m_sfa_3
			// 
			resources.ApplyResources(m_sfa_3, "m_sfa_3");
			m_sfa_3.Name = "m_sfa_3";
			m_sfa_3.TabStop = true;
			m_sfa_3.UseVisualStyleBackColor = true;
			m_sfa_3.Click += OnClickAutoOption;
			// 
			// m_sfa_4
			// 
			resources.ApplyResources(m_sfa_4, "m_sfa_4");
			m_sfa_4.Maximum = new System.Decimal(new int[4]
			{
				16,
				0,
				0,
				0
			});
			m_sfa_4.Minimum = new System.Decimal(new int[4]
			{
				1,
				0,
				0,
				0
			});
			m_sfa_4.Name = "m_sfa_4";
			m_sfa_4.Value = new System.Decimal(new int[4]
			{
				1,
				0,
				0,
				0
			});
			// 
			// m_label_sfa_2
			// 
			resources.ApplyResources(m_label_sfa_2, "m_label_sfa_2");
			m_label_sfa_2.Name = "m_label_sfa_2";
			// 
			// panel1
			// 
			panel1.Controls.Add(m_sfd_2);
			panel1.Controls.Add(m_sfd);
			panel1.Controls.Add(m_sfd_1);
			panel1.Controls.Add(m_sfd_3);
			panel1.Controls.Add(m_sfd_4);
			panel1.Controls.Add(m_label_sfd_2);
			resources.ApplyResources(panel1, "panel1");
			panel1.Name = "panel1";
			// 
			// m_sfd_2
			// 
			resources.ApplyResources(m_sfd_2, "m_sfd_2");
			m_sfd_2.Name = "m_sfd_2";
			m_sfd_2.TabStop = true;
			m_sfd_2.UseVisualStyleBackColor = true;
			m_sfd_2.Click += OnClickAutoOption;
			// 
			// m_sfd
			// 
			resources.ApplyResources(m_sfd, "m_sfd");
			m_sfd.Name = "m_sfd";
			m_sfd.Click += OnExtensionTextChanged;
			m_sfd.TextChanged += OnChangeAutotextfield;
			// 
			// m_sfd_1
			// 
			resources.ApplyResources(m_sfd_1, "m_sfd_1");
			m_sfd_1.Name = "m_sfd_1";
			m_sfd_1.TabStop = true;
			m_sfd_1.UseVisualStyleBackColor = true;
			m_sfd_1.Click += OnClickAutoOption;
			// 
			// m_sfd_3
			// 
			resources.ApplyResources(m_sfd_3, "m_sfd_3");
			m_sfd_3.Name = "m_sfd_3";
			m_sfd_3.TabStop = true;
			m_sfd_3.UseVisualStyleBackColor = true;
			m_sfd_3.Click += OnClickAutoOption;
			// 
			// m_sfd_4
			// 
			resources.ApplyResources(m_sfd_4, "m_sfd_4");
			m_sfd_4.Maximum = new System.Decimal(new int[4]
			{
				16,
				0,
				0,
				0
			});
			m_sfd_4.Minimum = new System.Decimal(new int[4]
			{
				1,
				0,
				0,
				0
			});
			m_sfd_4.Name = "m_sfd_4";
			m_sfd_4.Value = new System.Decimal(new int[4]
			{
				1,
				0,
				0,
				0
			});
			// 
			// m_label_sfd_2
			// 
			resources.ApplyResources(m_label_sfd_2, "m_label_sfd_2");
			m_label_sfd_2.Name = "m_label_sfd_2";
			// 
			// m_name1a
			// 
			resources.ApplyResources(m_name1a, "m_name1a");
			m_name1a.Name = "m_name1a";
			// 
			// pictureBox5
			// 
			pictureBox5.Image = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_FAX;
			resources.ApplyResources(pictureBox5, "pictureBox5");
			pictureBox5.Name = "pictureBox5";
			pictureBox5.TabStop = false;
			// 
			// pictureBox6
			// 
			pictureBox6.Image = Properties.Resources.line;
			resources.ApplyResources(pictureBox6, "pictureBox6");
			pictureBox6.Name = "pictureBox6";
			pictureBox6.TabStop = false;
			// 
			// m_tabpage2
			// 
			m_tabpage2.Controls.Add(m_irx);
			m_tabpage2.Controls.Add(m_move_down);
			m_tabpage2.Controls.Add(m_move_up);
			m_tabpage2.Controls.Add(m_sremove);
			m_tabpage2.Controls.Add(m_add);
			m_tabpage2.Controls.Add(m_chd);
			m_tabpage2.Controls.Add(m_label_chd);
			m_tabpage2.Controls.Add(m_name2);
			m_tabpage2.Controls.Add(pictureBox3);
			m_tabpage2.Controls.Add(pictureBox4);
			resources.ApplyResources(m_tabpage2, "m_tabpage2");
			m_tabpage2.Name = "m_tabpage2";
			m_tabpage2.UseVisualStyleBackColor = true;
			// 
			// m_irx
			// 
			resources.ApplyResources(m_irx, "m_irx");
			m_irx.Name = "m_irx";
			m_irx.UseVisualStyleBackColor = true;
			m_irx.Click += OnChangeIRX;
			// 
			// m_move_down
			// 
			resources.ApplyResources(m_move_down, "m_move_down");
			m_move_down.Name = "m_move_down";
			m_move_down.UseVisualStyleBackColor = true;
			m_move_down.Click += OnMoveDownServer;
			// 
			// m_move_up
			// 
			resources.ApplyResources(m_move_up, "m_move_up");
			m_move_up.Name = "m_move_up";
			m_move_up.UseVisualStyleBackColor = true;
			m_move_up.Click += OnMoveUpServer;
			// 
			// m_sremove
			// 
			resources.ApplyResources(m_sremove, "m_sremove");
			m_sremove.Name = "m_sremove";
			m_sremove.UseVisualStyleBackColor = true;
			m_sremove.Click += OnRemoveServer;
			// 
			// m_add
			// 
			resources.ApplyResources(m_add, "m_add");
			m_add.Name = "m_add";
			m_add.UseVisualStyleBackColor = true;
			m_add.Click += OnAddServer;
			// 
			// m_chd
			// 
			m_chd.Activation = System.Windows.Forms.ItemActivation.OneClick;
			m_chd.Columns.AddRange(new System.Windows.Forms.ColumnHeader[2]
			{
				m_msx,
				m_conn
			});
			m_chd.ContextMenuStrip = m_server_context_menu;
			m_chd.FullRowSelect = true;
			m_chd.HideSelection = false;
			resources.ApplyResources(m_chd, "m_chd");
			m_chd.MultiSelect = false;
			m_chd.Name = "m_chd";
			m_chd.ShowGroups = false;
			m_chd.ShowItemToolTips = true;
			m_chd.UseCompatibleStateImageBehavior = false;
			m_chd.View = System.Windows.Forms.View.Details;
			m_chd.AfterLabelEdit += OnAfterLabelEdit;
			m_chd.SelectedIndexChanged += OnCHDSelectionChange;
			m_chd.KeyDown += OnChdKeyDown;
			// 
			// m_msx
			// 
			resources.ApplyResources(m_msx, "m_msx");
			// 
			// m_conn
			// 
			resources.ApplyResources(m_conn, "m_conn");
			// 
			// m_server_context_menu
			// 
			m_server_context_menu.ImageScalingSize = new System.Drawing.Size(20, 20);
			m_server_context_menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[4]
			{
				m_create,
				m_remove,
				toolStripSeparator1,
				m_properties
			});
			m_server_context_menu.Name = "m_server_context_menu";
			m_server_context_menu.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			resources.ApplyResources(m_server_context_menu, "m_server_context_menu");
			m_server_context_menu.Opening += OnContextMenuOpening;
			// 
			// m_create
			// 
			m_create.Name = "m_create";
			resources.ApplyResources(m_create, "m_create");
			m_create.Click += OnCreateConnector;
			// 
			// m_remove
			// 
			m_remove.Name = "m_remove";
			resources.ApplyResources(m_remove, "m_remove");
			m_remove.Click += OnRemoveConnector;
			// 
			// toolStripSeparator1
			// 
			toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
			// 
			// m_properties
			// 
			resources.ApplyResources(m_properties, "m_properties");
			m_properties.Name = "m_properties";
			m_properties.Click += OnShowProperties;
			// 
			// m_label_chd
			// 
			resources.ApplyResources(m_label_chd, "m_label_chd");
			m_label_chd.Name = "m_label_chd";
			// 
			// m_name2
			// 
			resources.ApplyResources(m_name2, "m_name2");
			m_name2.Name = "m_name2";
			// 
			// pictureBox3
			// 
			pictureBox3.Image = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_FAX;
			resources.ApplyResources(pictureBox3, "pictureBox3");
			pictureBox3.Name = "pictureBox3";
			pictureBox3.TabStop = false;
			// 
			// pictureBox4
			// 
			pictureBox4.Image = Properties.Resources.line;
			resources.ApplyResources(pictureBox4, "pictureBox4");
			pictureBox4.Name = "pictureBox4";
			pictureBox4.TabStop = false;
			// 
			// m_openldap_mode
			// 
			m_openldap_mode.Controls.Add(m_ama);
			m_openldap_mode.Controls.Add(label27);
			m_openldap_mode.Controls.Add(m_avs);
			m_openldap_mode.Controls.Add(label26);
			m_openldap_mode.Controls.Add(m_avn);
			m_openldap_mode.Controls.Add(label25);
			m_openldap_mode.Controls.Add(m_agr);
			m_openldap_mode.Controls.Add(label24);
			m_openldap_mode.Controls.Add(m_aga);
			m_openldap_mode.Controls.Add(label23);
			m_openldap_mode.Controls.Add(m_agc);
			m_openldap_mode.Controls.Add(label22);
			m_openldap_mode.Controls.Add(m_aoc);
			m_openldap_mode.Controls.Add(label21);
			m_openldap_mode.Controls.Add(m_aab);
			m_openldap_mode.Controls.Add(label20);
			m_openldap_mode.Controls.Add(m_avt);
			m_openldap_mode.Controls.Add(label19);
			m_openldap_mode.Controls.Add(m_asa);
			m_openldap_mode.Controls.Add(label18);
			m_openldap_mode.Controls.Add(m_afa);
			m_openldap_mode.Controls.Add(label11);
			m_openldap_mode.Controls.Add(m_aua);
			m_openldap_mode.Controls.Add(label4);
			m_openldap_mode.Controls.Add(label3);
			m_openldap_mode.Controls.Add(pictureBox14);
			m_openldap_mode.Controls.Add(pictureBox15);
			resources.ApplyResources(m_openldap_mode, "m_openldap_mode");
			m_openldap_mode.Name = "m_openldap_mode";
			m_openldap_mode.UseVisualStyleBackColor = true;
			// 
			// m_ama
			// 
			resources.ApplyResources(m_ama, "m_ama");
			m_ama.Name = "m_ama";
			m_ama.TextChanged += OnChangedTextField;
			// 
			// label27
			// 
			resources.ApplyResources(label27, "label27");
			label27.Name = "label27";
			// 
			// m_avs
			// 
			resources.ApplyResources(m_avs, "m_avs");
			m_avs.Name = "m_avs";
			m_avs.TextChanged += OnChangedTextField;
			// 
			// label26
			// 
			resources.ApplyResources(label26, "label26");
			label26.Name = "label26";
			// 
			// m_avn
			// 
			resources.ApplyResources(m_avn, "m_avn");
			m_avn.Name = "m_avn";
			m_avn.TextChanged += OnChangedTextField;
			// 
			// label25
			// 
			resources.ApplyResources(label25, "label25");
			label25.Name = "label25";
			// 
			// m_agr
			// 
			resources.ApplyResources(m_agr, "m_agr");
			m_agr.Name = "m_agr";
			m_agr.TextChanged += OnChangedTextField;
			// 
			// label24
			// 
			resources.ApplyResources(label24, "label24");
			label24.Name = "label24";
			// 
			// m_aga
			// 
			resources.ApplyResources(m_aga, "m_aga");
			m_aga.Name = "m_aga";
			m_aga.TextChanged += OnChangedTextField;
			// 
			// label23
			// 
			resources.ApplyResources(label23, "label23");
			label23.Name = "label23";
			// 
			// m_agc
			// 
			resources.ApplyResources(m_agc, "m_agc");
			m_agc.Name = "m_agc";
			m_agc.TextChanged += OnChangedTextField;
			// 
			// label22
			// 
			resources.ApplyResources(label22, "label22");
			label22.Name = "label22";
			// 
			// m_aoc
			// 
			resources.ApplyResources(m_aoc, "m_aoc");
			m_aoc.Name = "m_aoc";
			m_aoc.TextChanged += OnChangedTextField;
			// 
			// label21
			// 
			resources.ApplyResources(label21, "label21");
			label21.Name = "label21";
			// 
			// m_aab
			// 
			m_aab.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			m_aab.FormattingEnabled = true;
			m_aab.Items.AddRange(new object[2]
			{
				resources.GetString("m_aab.Items"),
				resources.GetString("m_aab.Items1")
			});
			resources.ApplyResources(m_aab, "m_aab");
			m_aab.Name = "m_aab";
			m_aab.SelectedIndexChanged += OnComboboxesTextChanged;
			// 
			// label20
			// 
			resources.ApplyResources(label20, "label20");
			label20.Name = "label20";
			// 
			// m_avt
			// 
			resources.ApplyResources(m_avt, "m_avt");
			m_avt.Name = "m_avt";
			m_avt.TextChanged += OnChangedTextField;
			// 
			// label19
			// 
			resources.ApplyResources(label19, "label19");
			label19.Name = "label19";
			// 
			// m_asa
			// 
			resources.ApplyResources(m_asa, "m_asa");
			m_asa.Name = "m_asa";
			m_asa.TextChanged += OnChangedTextField;
			// 
			// label18
			// 
			resources.ApplyResources(label18, "label18");
			label18.Name = "label18";
			// 
			// m_afa
			// 
			resources.ApplyResources(m_afa, "m_afa");
			m_afa.Name = "m_afa";
			m_afa.TextChanged += OnChangedTextField;
			// 
			// label11
			// 
			resources.ApplyResources(label11, "label11");
			label11.Name = "label11";
			// 
			// m_aua
			// 
			resources.ApplyResources(m_aua, "m_aua");
			m_aua.Name = "m_aua";
			m_aua.TextChanged += OnChangedTextField;
			// 
			// label4
			// 
			resources.ApplyResources(label4, "label4");
			label4.Name = "label4";
			// 
			// label3
			// 
			resources.ApplyResources(label3, "label3");
			label3.Name = "label3";
			// 
			// pictureBox14
			// 
			pictureBox14.Image = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_FAX;
			resources.ApplyResources(pictureBox14, "pictureBox14");
			pictureBox14.Name = "pictureBox14";
			pictureBox14.TabStop = false;
			// 
			// pictureBox15
			// 
			pictureBox15.Image = Properties.Resources.line;
			resources.ApplyResources(pictureBox15, "pictureBox15");
			pictureBox15.Name = "pictureBox15";
			pictureBox15.TabStop = false;
			// 
			// m_attribute_editor
			// 
			m_attribute_editor.Controls.Add(m_set);
			m_attribute_editor.Controls.Add(m_update);
			m_attribute_editor.Controls.Add(m_value);
			m_attribute_editor.Controls.Add(m_default);
			m_attribute_editor.Controls.Add(m_empty);
			m_attribute_editor.Controls.Add(m_attr_combo);
			m_attribute_editor.Controls.Add(label9);
			m_attribute_editor.Controls.Add(m_description);
			m_attribute_editor.Controls.Add(label8);
			m_attribute_editor.Controls.Add(label7);
			m_attribute_editor.Controls.Add(label1);
			m_attribute_editor.Controls.Add(pictureBox9);
			m_attribute_editor.Controls.Add(label2);
			m_attribute_editor.Controls.Add(pictureBox7);
			m_attribute_editor.Controls.Add(pictureBox8);
			resources.ApplyResources(m_attribute_editor, "m_attribute_editor");
			m_attribute_editor.Name = "m_attribute_editor";
			m_attribute_editor.UseVisualStyleBackColor = true;
			// 
			// m_set
			// 
			resources.ApplyResources(m_set, "m_set");
			m_set.Name = "m_set";
			m_set.UseVisualStyleBackColor = true;
			m_set.Click += OnSetAttrValue;
			// 
			// m_update
			// 
			resources.ApplyResources(m_update, "m_update");
			m_update.Name = "m_update";
			m_update.UseVisualStyleBackColor = true;
			m_update.Click += OnUpdateAttr;
			// 
			// m_value
			// 
			resources.ApplyResources(m_value, "m_value");
			m_value.Name = "m_value";
			m_value.TextChanged += OnChangeAttr;
			// 
			// m_default
			// 
			resources.ApplyResources(m_default, "m_default");
			m_default.Name = "m_default";
			m_default.UseVisualStyleBackColor = true;
			m_default.Click += OnDefaultAttr;
			// 
			// m_empty
			// 
			resources.ApplyResources(m_empty, "m_empty");
			m_empty.Name = "m_empty";
			m_empty.UseVisualStyleBackColor = true;
			m_empty.Click += OnEmptyAttr;
			// 
			// m_attr_combo
			// 
			m_attr_combo.FormattingEnabled = true;
			resources.ApplyResources(m_attr_combo, "m_attr_combo");
			m_attr_combo.Name = "m_attr_combo";
			m_attr_combo.Sorted = true;
			m_attr_combo.SelectedIndexChanged += OnAttrComboSelChange;
			m_attr_combo.TextChanged += OnComboTextChanged;
			// 
			// label9
			// 
			label9.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(label9, "label9");
			label9.Name = "label9";
			// 
			// m_description
			// 
			resources.ApplyResources(m_description, "m_description");
			m_description.Name = "m_description";
			m_description.ReadOnly = true;
			// 
			// label8
			// 
			label8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(label8, "label8");
			label8.Name = "label8";
			// 
			// label7
			// 
			label7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(label7, "label7");
			label7.Name = "label7";
			// 
			// label1
			// 
			resources.ApplyResources(label1, "label1");
			label1.Name = "label1";
			// 
			// pictureBox9
			// 
			pictureBox9.Image = Properties.Resources.line;
			resources.ApplyResources(pictureBox9, "pictureBox9");
			pictureBox9.Name = "pictureBox9";
			pictureBox9.TabStop = false;
			// 
			// label2
			// 
			resources.ApplyResources(label2, "label2");
			label2.Name = "label2";
			// 
			// pictureBox7
			// 
			pictureBox7.Image = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_FAX;
			resources.ApplyResources(pictureBox7, "pictureBox7");
			pictureBox7.Name = "pictureBox7";
			pictureBox7.TabStop = false;
			// 
			// pictureBox8
			// 
			pictureBox8.Image = Properties.Resources.line;
			resources.ApplyResources(pictureBox8, "pictureBox8");
			pictureBox8.Name = "pictureBox8";
			pictureBox8.TabStop = false;
			// 
			// m_help
			// 
			resources.ApplyResources(m_help, "m_help");
			m_help.Name = "m_help";
			m_help.UseVisualStyleBackColor = true;
			// 
			// m_ok
			// 
			resources.ApplyResources(m_ok, "m_ok");
			m_ok.Name = "m_ok";
			m_ok.UseVisualStyleBackColor = true;
			m_ok.Click += OnOK;
			// 
			// m_cancel
			// 
			m_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(m_cancel, "m_cancel");
			m_cancel.Name = "m_cancel";
			m_cancel.UseVisualStyleBackColor = true;
			// 
			// m_apply
			// 
			resources.ApplyResources(m_apply, "m_apply");
			m_apply.Name = "m_apply";
			m_apply.UseVisualStyleBackColor = true;
			m_apply.Click += OnApply;
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = m_cancel;
			Controls.Add(m_cancel);
			Controls.Add(m_tab_pages);
			Controls.Add(m_apply);
			Controls.Add(m_help);
			Controls.Add(m_ok);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			Name = "UMSConnectorEx";
			SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			m_tab_pages.ResumeLayout(false);
			m_tabpage1.ResumeLayout(false);
			m_tabpage1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)m_rpn).EndInit();
			((System.ComponentModel.ISupportInitialize)pictureBox2).EndInit();
			((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
			m_tab_names.ResumeLayout(false);
			m_tab_names.PerformLayout();
			((System.ComponentModel.ISupportInitialize)pictureBox12).EndInit();
			((System.ComponentModel.ISupportInitialize)pictureBox13).EndInit();
			m_tab_advanced.ResumeLayout(false);
			m_tab_advanced.PerformLayout();
			((System.ComponentModel.ISupportInitialize)pictureBox10).EndInit();
			((System.ComponentModel.ISupportInitialize)pictureBox11).EndInit();
			m_tabPage1a.ResumeLayout(false);
			m_tabPage1a.PerformLayout();
			panel3.ResumeLayout(false);
			panel3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)m_ssa_4).EndInit();
			panel2.ResumeLayout(false);
			panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)m_sfa_4).EndInit();
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)m_sfd_4).EndInit();
			((System.ComponentModel.ISupportInitialize)pictureBox5).EndInit();
			((System.ComponentModel.ISupportInitialize)pictureBox6).EndInit();
			m_tabpage2.ResumeLayout(false);
			m_tabpage2.PerformLayout();
			m_server_context_menu.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)pictureBox3).EndInit();
			((System.ComponentModel.ISupportInitialize)pictureBox4).EndInit();
			m_openldap_mode.ResumeLayout(false);
			m_openldap_mode.PerformLayout();
			((System.ComponentModel.ISupportInitialize)pictureBox14).EndInit();
			((System.ComponentModel.ISupportInitialize)pictureBox15).EndInit();
			m_attribute_editor.ResumeLayout(false);
			m_attribute_editor.PerformLayout();
			((System.ComponentModel.ISupportInitialize)pictureBox9).EndInit();
			((System.ComponentModel.ISupportInitialize)pictureBox7).EndInit();
			((System.ComponentModel.ISupportInitialize)pictureBox8).EndInit();
			this.ResumeLayout(false);
		}
	}
}
