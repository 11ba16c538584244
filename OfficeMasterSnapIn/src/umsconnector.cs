/*
 * Edits one connector object's settings in a five-tab dialog. The constructor reads the object's
 * attributes through CSGlobalSnapinHelper and Fadsi2 into the controls, the event handlers keep
 * the controls consistent with each other, and OnApply writes the values back. Loading runs with
 * m_init set, so ReactOnItems applies its enable rules only once every control is filled.
 * m_apply.Enabled doubles as the modified flag that SetModified sets and ResetModified clears.
 * Most attributes go through the helper's collection, which OnApply fills and then saves, while
 * routingList is read and written directly on the object found by cn. The search-domain list is
 * filled from a cached domain list or by a BackgroundWorker whose completion runs on the UI
 * thread, and closing the form waits for that worker.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Drawing;
using System.DirectoryServices;
using Microsoft.Win32;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms.Layout;
using System.IO;

namespace Microsoft.ManagementConsole.OfficeMaster
{
	/// <summary>
	/// State shared between handlers lives in the fields below; every other value stays in its
	/// control until OnApply reads it back.
	/// </summary>
	public class UMSConnector : Form
	{
		/// <summary>
		/// Connector cn, used as the window headline and as the search key that locates the object
		/// holding routingList.
		/// </summary>
		string m_commonname = "";
		/// <summary>
		/// Path handed to CSGlobalSnapinHelper, which reads and saves every attribute except
		/// routingList.
		/// </summary>
		string m_path = "";
		/// <summary>
		/// DN found by the cn search in the constructor; OnApply reopens it to write routingList.
		/// </summary>
		string m_objpath = "";
		/// <summary>
		/// Real password for the CRD value. The password box only ever shows m_default_password;
		/// typed text reaches this field through OnKillFocusFUP, and an emptied box clears it in
		/// OnPasswordChanged.
		/// </summary>
		string m_password = "";
		/// <summary>
		/// Placeholder shown in the password box, compared by the focus and text handlers to tell
		/// it apart from typed input.
		/// </summary>
		string m_default_password = "#################";
		/// <summary>
		/// Three images added in order 0, 1, 2 and assigned as the small image list of m_usd_list.
		/// </summary>
		ImageList m_usd_images = new ImageList();
		CSGlobalSnapinHelper m_snapinhelper = null;

		/// <summary>
		/// An empty user name means no explicit credentials: SetADSAuthentication then leaves each
		/// Fadsi2 as created, and the browse handlers use the parameterless ADsBrowser.
		/// </summary>
		string m_ads_username = "";
		string m_ads_password = "";
		/// <summary>
		/// Set when CheckBaseNode fails; the constructor then skips all loading and calls
		/// DisableAll.
		/// </summary>
		bool m_noaccess = false;
		/// <summary>
		/// True when the object may not be edited; DisableAll is applied at the end of loading.
		/// </summary>
		bool m_readonly = false;
		/// <summary>
		/// Guard for OnPasswordChanged while code, rather than the user, writes the password box.
		/// </summary>
		bool m_ignore = false;
		/// <summary>
		/// While true, ReactOnItems returns at once.
		/// </summary>
		bool m_init = false;
		/// <summary>
		/// Set when reading routingList fails; OnApply then leaves that attribute unwritten.
		/// </summary>
		bool m_no_routinglist_access = false;
		/// <summary>
		/// Domain DNs chosen for IPM mode 2. DecodeIPM fills it, the IPM menu changes it, and
		/// GetIPMValue joins it with ";".
		/// </summary>
		private ArrayList		m_ipm_list;
		/// <summary>
		/// Domain search worker, created in InitUSDTab. The browse handlers and OnDialogClosing
		/// check its IsBusy state.
		/// </summary>
		BackgroundWorker		m_usd_worker = null;
		/// <summary>
		/// Domain list taken from the cache or from the worker; null until one of them delivers.
		/// </summary>
		DomainList				m_domainlist = null;
		/// <summary>
		/// Default domains parsed from SRS by FillAddressSpace. It stays null when the address
		/// space is not read, and OnApply then writes no SRS.
		/// </summary>
		DefDomainCollection		m_srs_collection = null;
		/// <summary>
		/// Port, DC list and credentials are passed together to every Fadsi2, every browser and the
		/// worker.
		/// </summary>
		ushort					m_ads_port = 0;
		StringCollection		m_dclist = null;

		/// <summary>
		/// Stores the credentials first, because SetADSAuthentication and the worker read them from
		/// the fields. All steps run in one try block. An exception part-way leaves the dialog open
		/// with only the controls filled so far; only MissingMethodException closes it.
		/// </summary>
		public UMSConnector(string CommonName, string Path, string ADSUsername, string ADSPassword, StringCollection DCList, ushort ADSPort)
		{
			// Must come first, because every control used below is created here.
			InitializeComponent();
			m_ads_username = ADSUsername;
			m_ads_password = ADSPassword;
			m_dclist = DCList;
			m_ads_port = ADSPort;
			try
			{
				// m_ignore stays true for the whole constructor, so OnPasswordChanged ignores the
				// placeholder text written into the password box during setup. From this file,
				// m_ignore is only set back to false after the password box has been entered or
				// left.
				m_ignore = true;
				// m_init makes ReactOnItems return early while the controls are being filled, so
				// change events fired by the Initialize calls do not enable or disable controls
				// half-way. It is cleared further down, and ReactOnItems then runs once over the
				// finished state.
				m_init = true;
				// Both tool strips get the custom renderer before they are shown.
				m_addresses.Renderer = new SpecialToolStripRenderer();
				m_adr_resolve_strip.Renderer = new SpecialToolStripRenderer();
				m_commonname = CommonName;
				m_path = Path;
				SetHeadline(CommonName);
				m_ipm_list = new ArrayList();
				// Stays disabled until OnUSDIndexChanged sees a trust row selected.
				m_remove_domain.Enabled = false;

				Fadsi2 fadsi = new Fadsi2();
				// The helper receives this object, so its reads and saves use the same credentials
				// as the rest of the dialog.
				SetADSAuthentication(ref fadsi);

				CsLog.Log(String.Format("UMSConnector Startup..."));
				CsLog.Log(String.Format("UMSConnector: Path: '{0}'", Path));
				// Created before the access checks, since CheckBaseNode and CheckReadOnly are the
				// helper's own methods.
				m_snapinhelper = new CSGlobalSnapinHelper(CSSnapInType.TypeConnector, Path, fadsi);

				if (m_snapinhelper.CheckBaseNode() == true)
				{
					m_noaccess = false;
				}
				else
				{
					m_noaccess = true;
				}

				// In this file, CheckReadOnly returning true means the object may be edited, so
				// m_readonly ends up false in that case.
				if (m_snapinhelper.CheckReadOnly() == true)
				{
					m_readonly = false;
				}
				else
				{
					m_readonly = true;
				}

				//Resources
				m_space_list.Columns[0].Text = m_snapinhelper.GetResourceString("ids_space_addresstype");
				m_space_list.Columns[1].Text = m_snapinhelper.GetResourceString("ids_space_address");
				m_space_list.Columns[2].Text = m_snapinhelper.GetResourceString("ids_space_costs");

				m_usd_list.Columns[0].Text = m_snapinhelper.GetResourceString("ids_usd_domain");
				m_usd_list.Columns[1].Text = m_snapinhelper.GetResourceString("ids_usd_info");

				// Both strips get the same position; they sit on different tabs, m_tab_4 and
				// m_tab_5, so they do not overlap.
				m_addresses.Location = new Point(9, 83);
				m_adr_resolve_strip.Location = new Point(9, 83);

				m_usd_images.ColorDepth = ColorDepth.Depth8Bit;
				m_usd_images.ImageSize = new Size(17, 17);
				m_usd_images.TransparentColor = Color.White;
				m_usd_images.Images.Add(Properties.Resources.domain);
				m_usd_images.Images.Add(Properties.Resources.question);
				m_usd_images.Images.Add(Properties.Resources.trusteddomain);
				m_usd_list.SmallImageList = m_usd_images;

				// The 1 to 20 range is set before DecodeIPM writes the stored count into this box.
				m_ipm_2.Maximum = 20;
				m_ipm_2.Minimum = 1;

				CsLog.Log(String.Format("UMSConnector: Access checked."));
				// With m_noaccess set, nothing is read, and the else branch below disables every
				// control.
				if (m_noaccess == false)
				{
					// Fixed entry lists for the list-type boxes; OnApply reads these boxes back
					// with GetListComboBoxValue rather than GetComboBoxValue.
					string[] uir_s = { "ids_uir0", "ids_uir1" };
					string[] prx_s = { "ids_prx0", "ids_prx1", "ids_prx2",
									  "ids_prx3", "ids_prx4", "ids_prx5" };
					string[] nlm_s ={ "ids_nlm_0", "ids_nlm_1", "ids_nlm_2" };
					string[] pim_s ={ "ids_pim_0", "ids_pim_1", "ids_pim_2" };
					string[] psm_s ={ "ids_psm_0", "ids_psm_1", "ids_psm_2" };

					// The four DN boxes are read back with GetDNComboBoxValue. Their slot 1 is the
					// one the browse handlers fill or replace.
					m_snapinhelper.InitializeDNComboBox(m_pom, "ids_pom", "POM");
					m_snapinhelper.InitializeDNComboBox(m_omg, "ids_omg", "OMG");
					m_snapinhelper.InitializeDNComboBox(m_cfi, "ids_cfi", "CFI");
					m_snapinhelper.InitializeDNComboBox(m_cfo, "ids_cfo", "CFO");
					m_snapinhelper.InitializeComboBox(m_pri, "ids_pri", "PRI");
					m_snapinhelper.InitializeComboBox(m_pro, "ids_pro", "PRO");
					m_snapinhelper.InitializeComboBox(m_coc, "ids_coc", "COC");
					m_snapinhelper.InitializeComboBox(m_uir, "ids_uir", "UIR", uir_s);
					m_snapinhelper.InitializeComboBox(m_pim, "ids_pim", "PIM", pim_s);
					m_snapinhelper.InitializeComboBox(m_psm, "ids_psm", "PSM", psm_s);
					// MSX is only displayed; OnApply has no MSX step, so this dialog never writes
					// it.
					m_snapinhelper.InitializeReadOnlyComboBox(m_msx, "ids_msx", "MSX");
					m_snapinhelper.InitializeComboBox(m_shd, "ids_shd", "SHD");
					m_snapinhelper.InitializeComboBox(m_prt, "ids_prt", "PRT");
					m_snapinhelper.InitializeComboBox(m_eip, "ids_eip", "EIP");
					m_snapinhelper.InitializeComboBox(m_nlm, "ids_nlm", "NLM", nlm_s);
					// The box shows a fixed placeholder instead of the stored password. The real
					// value is kept in m_password and is only replaced when the user types
					// something other than the placeholder.
					m_crd_1.Text = m_default_password;
					// "1" or "0" selects the matching radio button. Setting Checked raises
					// OnCheckBoxChange, and the SetModified it causes is undone by the final
					// ResetModified. An empty value disables the group, so OnApply skips EWS
					// because m_ews0 is disabled. Any other value leaves both buttons unchecked
					// but enabled.
					string ews = m_snapinhelper.GetAdsiObject().GetPrirozaAttribute("EWS");

					if (ews == "1")
					{
						m_ews0.Checked = false;
						m_ews1.Checked = true;
					}
					else if (ews == "0")
					{
						m_ews0.Checked = true;
						m_ews1.Checked = false;
					}
					else if (ews == "")
					{
						m_ews0.Enabled = false;
						m_ews1.Enabled = false;
						m_label_ews.Enabled = false;
					}

					// CRD holds the encoded account and password; OnApply writes it back with the
					// same CSVarCrypt pair.
					string tmp1 = m_snapinhelper.GetAdsiObject().GetPrirozaAttribute("CRD");
					// "~E" is the value these attributes hold when nothing is set, so it is not
					// passed to the decoder. It is then treated like any other text: it has length
					// 2 and would be split as an account name.
					if(tmp1.Length > 0  && tmp1 != "~E")
					{
						CSVarCrypt encoder = new CSVarCrypt();
						tmp1 = encoder.Decode(tmp1);
					}


					if (tmp1.Length > 0)
					{
						string acco = "";
						string pass = "";

						// The decoded CRD value is the account and the password joined by CRLF, as
						// written by OnApply. RemoveEmptyEntries means a value with an empty
						// account shifts the password into parts[0], where it is read as the
						// account.
						string[] parts = tmp1.Split(new String[]{ "\r\n",}, StringSplitOptions.RemoveEmptyEntries);

						if (parts.Length > 0)
							acco = parts[0];
						if(parts.Length > 1)
							pass = parts[1];

						m_password = pass;
						// The selection of m_crd_0 is what OnApply and
						// CheckPostmasterVsTransferAccount later read as the account.
						m_snapinhelper.InitializePathComboBox(m_crd_0, "ids_crd", acco);
					}
					else
					{
						// An empty CRD clears both the stored password and the account box.
						m_password = "";
						m_snapinhelper.InitializePathComboBox(m_crd_0, "ids_crd", "");
					}


					string TLS = m_snapinhelper.GetAdsiObject().GetPrirozaAttribute("TLS");
					// SetTLSCheckboxes may disable the whole TLS group, and OnApply treats a
					// disabled group as "write no TLS value".
					SetTLSCheckboxes(TLS);

					// Thirty entries, "<each> 1." through "<each> 30.", so index i stands for the
					// value i+1. The list is filled before InitializeUMC, which then selects an
					// index from the stored UMC value.
					for (int i = 0; i < 30; i++)
					{
						string s_each = m_snapinhelper.GetResourceString("ids_each");
						string s = String.Format("{0} {1}.", s_each, i + 1);
						m_ump_1_1.Items.Add(s);
					}
					// Index 0 is only a starting point; InitializeUMC below may select another
					// entry from the stored UMC.
					m_ump_1_1.SelectedIndex = 0;

					// Monday comes first, so index 0 is Monday and index 6 is Sunday. The UMC
					// value read and written by the helper depends on this order.
					string[] days_s = { "ids_monday", "ids_tuesday", "ids_wednesday", "ids_thursday",
										"ids_friday", "ids_saturday", "ids_sunday" };
					foreach (string s_day in days_s)
					{
						string s = m_snapinhelper.GetResourceString(s_day);
						m_ump_2_1.Items.Add(s);
					}
					// Monday stays selected unless InitializeUMC picks another day.
					m_ump_2_1.SelectedIndex = 0;


					string[] ipm_s = { "ids_ipm1", "ids_ipm2", "ids_ipm3" };

					// UMP must be filled before the effective ReactOnItems run, since its index 0
					// switches the whole schedule and IPM block off.
					m_snapinhelper.InitializeComboBox(m_ump, "ids_ump", "UMP");
					m_snapinhelper.InitializeCheckbox(m_mca, "MCA");
					m_snapinhelper.InitializeCheckbox(m_mcp, "MCP");
					// PFS fills both the checkbox and the folder box; OnApply reads m_pfs_1 only
					// while m_pfs is checked.
					m_snapinhelper.InitializePFSComboBox(m_pfs, m_pfs_1, "ids_pfs", "PFS");
					m_snapinhelper.InitializeUMC(m_ump_1, m_ump_1_1, m_ump_1_2, m_ump_2, m_ump_2_1, m_ump_2_2, m_ump_3, m_ump_3_1, "UMC");
					m_snapinhelper.InitializeComboBox(m_ipm, "ids_ipm", "IPM", ipm_s);
					// Must run after m_ipm has been filled by InitializeComboBox, because
					// DecodeIPM selects entries 0 to 2 of that box.
					DecodeIPM();

					// m_init is still true here, so this call returns at once; the run that takes
					// effect is the one after m_init is cleared.
					ReactOnItems();


					//Address Space
					Fadsi2 the_fadsi = new Fadsi2();
					SetADSAuthentication(ref the_fadsi);

					// A separate directory object is used to find the connector by cn inside the
					// configuration context. m_objpath is kept so that OnApply can write
					// routingList back to the same object.
					string config = the_fadsi.GetConfigurationContext();
					// The cn is passed through EscapeLdapFilterValue before being placed in the
					// filter, which accepts either of the two object classes.
					m_objpath = the_fadsi.FindSingleObject(config, "(&(|(objectClass=mailgateway)(objectClass=msExchRoutingSMTPConnector))(cn=" + EscapeLdapFilterValue(m_commonname) + "))");
					// When the object cannot be opened, both controls are disabled but
					// m_no_routinglist_access stays false. OnApply then tries m_objpath again and
					// only logs if it still fails.
					if (the_fadsi.OpenObject(m_objpath) == true)
					{
						string[] RoutingList = the_fadsi.GetMultiValueAttributes("routingList");
						// A read error disables editing of the address space and sets
						// m_no_routinglist_access. OnApply then leaves routingList untouched
						// instead of overwriting it with an empty list.
						if (the_fadsi.GetLastError() != 0)
						{
							m_snapinhelper.Log("Address Space: Routing list error detected.");
							m_snapinhelper.Log(string.Format("Address Space: {0}", the_fadsi.GetLastErrorMessage()));
							m_space_list.Enabled = false;
							m_addresses.Enabled = false;
							m_no_routinglist_access = true;
						}
						else
						{
							m_no_routinglist_access = false;
							FillAddressSpace(RoutingList);
						}
					}
					else
					{
						m_space_list.Enabled = false;
						m_addresses.Enabled = false;
					}

					// translation
					string tdm = m_snapinhelper.GetAdsiObject().GetPrirozaAttribute("TDM");
					// "~E" leaves the box empty, and OnApply writes an empty box back as "~E".
					// Setting Text raises OnTDMChange, whose SetModified the final ResetModified
					// undoes.
					if (tdm != "~E") m_tdm.Text = tdm;

					// UIS
					if (m_snapinhelper.GetAdsiObject().GetPrirozaAttribute("UIS") == "1") m_uis.Checked = true;

					// UGC
					m_snapinhelper.InitializeCheckbox(m_ugc, "UGC");

					// User search domains
					InitUSDTab();

					// The helper's collected values are dropped once loading is done, so only
					// values added by OnApply reach SaveCollection.
					m_snapinhelper.DeleteCollection();
					// UIS was set from its attribute just above. CheckUIS, run once the
					// search-domain list is filled, may still change it. The list may already be
					// filled by now on the cached path, or fill later when the worker completes.
					m_init = false;
					// First real run of the enable/disable rules, now that m_init is false.
					ReactOnItems();

					// A read-only object is disabled after ReactOnItems, because ReactOnItems
					// would otherwise enable controls again.
					if (m_readonly) DisableAll();
					// Setting values above raised change handlers that enabled Apply; this puts
					// the dialog back to unmodified.
					ResetModified();
				}
				else
				{
					// Reached only when CheckBaseNode failed; no values were read, so the controls
					// keep their initial contents.
					DisableAll();
				}
				// Sets the up/down buttons of the domain list for the current selection. It also
				// calls SetModified, so the ResetModified that follows is needed to leave Apply
				// disabled on open.
				OnUSDClick(this, new EventArgs());
				ResetModified();
			}
			catch (MissingMethodException mme)
			{
				// Logs the message, informs the user and closes the form at once.
				CsLog.Log(String.Format(mme.Message));
				CsLog.Log(String.Format("Program aborted with MissingMethodException! Please install at least .NET Framework 4.6."));
				MessageBox.Show("Program aborted with MissingMethodException! Please install at least .NET Framework 4.6.", "Abnormal Program Termination", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				this.Close();
			}
			catch (Exception ex)
			{
				// Any other exception is only logged; the dialog stays open with whatever was
				// loaded before the failure.
				CsLog.Log(String.Format(ex.Message));
			}
		}

		/// <summary>
		/// Its only caller is the cn search in the constructor.
		/// </summary>
		string EscapeLdapFilterValue(string Value)
		{
			if (Value == null)
				return "";
			// Escapes the five characters that have meaning inside an LDAP filter value, in the
			// \hh hex form that LDAP search filters use. Example: "a*(b)" becomes "a\2a\28b\29".
			// The backslash is replaced first, so the backslashes added by the later replacements
			// are not escaped again. A null value returns an empty string.
			return Value.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
		}

		/// <summary>
		/// Only objects built after this call use the new values. The helper created in the
		/// constructor keeps the Fadsi2 it was given.
		/// </summary>
		public void setCredentials(string Username, string Password, StringCollection DCList, ushort ADSPort)
		{
			m_ads_username = Username;
			m_ads_password = Password;
			m_dclist = DCList;
			m_ads_port = ADSPort;
		}

		/// <summary>
		/// LOC is passed to the POM browser's component finder in OnBrsPOM.
		/// </summary>
		string GetMessagingServerName()
		{
			return m_snapinhelper.GetAdsiObject().GetPrirozaAttribute("LOC");
		}

		/// <summary>
		/// With an empty user name nothing is set, so the Fadsi2 keeps whatever connection settings
		/// it starts with.
		/// </summary>
		void SetADSAuthentication(ref Fadsi2 fadsi)
		{
			if( m_ads_username != "" )
			{
				fadsi.SetCredentials(m_ads_username, m_ads_password);
				fadsi.SetPort(m_ads_port);
				fadsi.SetDomainControllers(m_dclist);
			}
		}

		/// <summary>
		/// SRS holds three default domains separated by ";" in the order fax, SMS, voice. "~E" in a
		/// slot leaves that default unset. A value with fewer than three slots throws
		/// IndexOutOfRange after the earlier slots are set; the exception is swallowed, so the
		/// slots already read are kept.
		/// </summary>
		DefDomainCollection GetSRSDomains()
		{
			string srs = m_snapinhelper.GetAdsiObject().GetPrirozaAttribute("SRS");
			DefDomainCollection collection = new DefDomainCollection();

			if (srs != "")
			{
				try
				{
					// None keeps empty slots. Example: ";;" gives three empty strings, which are
					// not "~E" and are therefore set as empty defaults.
					string[] srss = srs.Split(new string[] { ";" }, StringSplitOptions.None);

					if (srss[0] != "~E") collection.DefaultFaxDomain = srss[0];
					if (srss[1] != "~E") collection.DefaultSMSDomain = srss[1];
					if (srss[2] != "~E") collection.DefaultVoxDomain = srss[2];
				}
				catch { }
			}
			
			return collection;
		}

		/// <summary>
		/// Switches the domain tool strip and the domain list together.
		/// </summary>
		void EnableUSDTab(bool enable)
		{
			m_adr_resolve_strip.Enabled = enable;
			m_usd_list.Enabled = enable;
		}

		#region TLS Option Checking Methods

		/// <summary>
		/// TLS is read as four characters, one for each box from m_tls_1 to m_tls_4, where 'Y'
		/// means checked. Example: "YNYN" checks boxes 1 and 3. A value shorter than four
		/// characters, including the empty string, disables the whole group. OnApply then writes no
		/// TLS value, because it checks m_tls_1.Enabled.
		/// </summary>
		void SetTLSCheckboxes(string TLS)
		{
			if( TLS.Length < 4)
			{
				m_tls_1.Enabled = false;
				m_tls_2.Enabled = false;
				m_tls_3.Enabled = false;
				m_tls_4.Enabled = false;
				m_label_tls.Enabled = false;
				return;
			}

			// Y - enabled
			// N - disabled

			for (int i = 0; i < 4; i++)
			{
				// Only 'Y' checks a box; any other character leaves it as it is, and characters
				// after the fourth are ignored.
				if (TLS[i] == 'Y')
				{
					switch (i)
					{
						case 0:
							// The boxes react to Click only, so setting Checked here raises no
							// TLSChanged.
							m_tls_1.Checked = true;
							break;
						case 1:
							m_tls_2.Checked = true;
							break;
						case 2:
							m_tls_3.Checked = true;
							break;
						case 3:
							m_tls_4.Checked = true;
							break;
					}
				}
			}
			// Applies the dependencies between the boxes, so a stored combination such as box 2
			// without box 1 is cleared on load.
			CheckTLS();
		}
		#endregion

		/// <summary>
		/// Timeout in seconds for the domain search. A registry value outside 1 to 60 becomes 10. A
		/// missing key or value, or a value that is not an int, throws and returns 2.
		/// </summary>
		int GetTimeoutValue()
		{
            try
            {
                RegistryKey timeoutkey = Registry.CurrentUser.OpenSubKey(@"Software\Priroza\mmc_config");
                // GetValueKind throws when the value is missing, so this line sends the missing
                // case to the catch.
                var kind = timeoutkey.GetValueKind("TimeoutSec");
                int timeout = (int)timeoutkey.GetValue("TimeoutSec");
                // Example: 0 or 90 becomes 10, while 30 stays 30.
                if (timeout <= 0 || timeout > 60)
                    timeout = 10;
                return timeout;
            }
            catch
            {
                return 2;
            }
		}

		// User Search Domains
		void InitUSDTab()
		{
			// The worker is created even on the cached path, so m_usd_worker is never null after
			// this call. The browse handlers and OnDialogClosing rely on that when they read
			// IsBusy.
			m_usd_worker = new BackgroundWorker();
			// Progress reports go to an empty handler; the wait panel shows a marquee bar instead.
			m_usd_worker.WorkerReportsProgress = true;
			m_usd_worker.DoWork += new DoWorkEventHandler(m_usd_worker_threadproc);
			m_usd_worker.ProgressChanged += new ProgressChangedEventHandler(m_usd_worker_progress);
			m_usd_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_usd_worker_finished);

			// Read on the UI thread and passed as the worker argument, then unboxed again in
			// m_usd_worker_threadproc.
			int timeout = GetTimeoutValue();

			// The cached path fills the list at once on the UI thread, so m_usd_worker is created
			// but never run. IsBusy is then false, which the browse dialogs use as their sign that
			// m_domainlist is usable.
			if (ADDomainSettings.GetDomainCache())
			{
				UpdateCachedUSD();
			}
			else
				m_usd_worker.RunWorkerAsync(timeout);
		}

		/// <summary>
		/// Same steps as m_usd_worker_finished, fed from the cache instead of the worker result.
		/// </summary>
		void UpdateCachedUSD()
		{
			DomainList dlist = ADDomainSettings.GetCachedDomainList();

			m_domainlist = dlist;
			string[] dns = dlist.GetDistinguishedNameArray();
			string usd = m_snapinhelper.GetAdsiObject().GetPrirozaAttribute("USD");
			FillAddressResolutionList(usd, dns);

			// Called from the constructor after FillAddressSpace, so m_srs_collection is already
			// set or still null, and CheckUIS handles both.
			CheckUIS();

			// Hides the wait panel; the list stays disabled while UGC is checked.
			m_wait_panel.Visible = false;
			m_usd_list.Enabled = !m_ugc.Checked;
		}

		/// <summary>
		/// Runs on the UI thread once the worker ends, so it may touch the controls. The list is
		/// filled only now, so USD entries can be marked as own domains or as trusts against the
		/// domains found.
		/// </summary>
		private void m_usd_worker_finished(object sender, RunWorkerCompletedEventArgs e)
		{
			// After a failed search the domain list is empty, so every stored USD entry is shown
			// as a trust, since none matches a found domain.
			DomainList dlist = e.Error == null ? (DomainList)e.Result : new DomainList();

			m_domainlist = dlist;
			string[] dns = dlist.GetDistinguishedNameArray();
			string usd = m_snapinhelper.GetAdsiObject().GetPrirozaAttribute("USD");
			FillAddressResolutionList(usd, dns);

			CheckUIS();

			m_wait_panel.Visible = false;
			m_usd_list.Enabled = !m_ugc.Checked;
		}

		private void m_usd_worker_progress(object sender, ProgressChangedEventArgs e)
		{
			
		}

		/// <summary>
		/// Runs on a worker thread. It must not touch any controls; the result is handed back only
		/// through e.Result.
		/// </summary>
		private void m_usd_worker_threadproc(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker bw = (BackgroundWorker)sender;
			// Reads the credential fields from the worker thread; they are only read here, not
			// written.
			ADDomainEx adsinfo = new ADDomainEx(m_ads_username, m_ads_password, m_dclist);
			bw.ReportProgress(50);

			// The timeout set by InitUSDTab from GetTimeoutValue.
			int timeout = (int)e.Argument;
			DomainList dlist = adsinfo.GetDomainList(timeout);
		
			bw.ReportProgress(100);
			// Delivered to m_usd_worker_finished through RunWorkerCompletedEventArgs.Result.
			e.Result = dlist;
		}

		// IP message feature
		void DecodeIPM()
		{
			// IPM is "mode:count" or "2:count:DN;DN". Example: "2:5:DC=a,DC=b;DC=c,DC=d" selects
			// entry 2, sets the count to 5 and puts both DNs into m_ipm_list. "1" alone selects
			// entry 1 with count 1.
			string ipm = m_snapinhelper.GetAdsiObject().GetPrirozaAttribute("IPM");
			if (ipm != "~E" && ipm.Length != 0)
			{
				string[] parts = ipm.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);

				if (parts.Length > 0)
				{
					if (parts.Length > 1)
						m_ipm_2.Value = Convert.ToDecimal(parts[1]);
					else
						m_ipm_2.Value = 1;

					switch (parts[0])
					{
						// Any mode other than "1" or "2" selects entry 0.
						case "0":
							m_ipm.SetCurSel(0);
							break;
						case "1":
							m_ipm.SetCurSel(1);
							break;
						case "2":
							m_ipm.SetCurSel(2);

							// The domain part is read only when there are exactly three parts.
							// Mode "2" without it keeps m_ipm_list empty, and GetIPMValue then
							// writes mode 0.
							if (parts.Length == 3)
								SetIPMdom(parts[2]);
							break;
						default:
							m_ipm.SetCurSel(0);
							break;
					}
				}
				else
				{
					m_ipm.SetCurSel(0);
					m_ipm_2.Value = 1;
				}
			}
			else
			{
				m_ipm.SetCurSel(0);
				m_ipm_2.Value = 1;
			}
		}

		void SetIPMdom(string Domains)
		{
			// Empty pieces such as those from ";;" are dropped; duplicates are kept as given.
			string[] list = Domains.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);

			foreach (string s in list)
			{
				m_ipm_list.Add(s);
			}
		}

		/// <summary>
		/// Turns a DN into a dotted name for display. Example: "DC=sub,DC=example,DC=com" becomes
		/// "sub.example.com". Only the "DC=" text is removed, so other RDN types pass through
		/// unchanged.
		/// </summary>
		string SimpleDomain(string Domain)
		{
			return Domain.Replace("DC=", "").Replace(",", ".");
		}

		/// <summary>
		/// Stored USD entries come first, in their stored order, and all of them are checked. An
		/// entry not found among the domains returned by the search is shown as a trust. Found
		/// domains that are not already in the list are added after them, unchecked. A null domain
		/// list is replaced by one empty entry.
		/// </summary>
		void FillAddressResolutionList(string USD, string[] Domains)
		{
			if (Domains == null)
			{
				Domains = new string[1];
				Domains[0] = "";
			}

			string objtxt = m_snapinhelper.GetResourceString("ids_domain_object");
			string trustxt = m_snapinhelper.GetResourceString("ids_domain_trust");

			// "~E" or an empty USD means no stored order, so every found domain is listed and
			// checked.
			if (USD != "~E" && USD.Length != 0)
			{
				string[] parts = USD.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);

				for (int i = 0; i < parts.Length; i++)
				{
					if (DomainMemberOfList(parts[i], Domains))
					{
						AddressResolutionItem item = new AddressResolutionItem(SimpleDomain(parts[i]), parts[i], objtxt, DomainType.TypeDomain);
						item.Checked = true;
						m_usd_list.Items.Add(item);
					}
					else
					{
						AddressResolutionItem item = new AddressResolutionItem(SimpleDomain(parts[i]), parts[i], trustxt, DomainType.TypeDomainTrust);
						item.Checked = true;
						m_usd_list.Items.Add(item);
					}
				}
			}
			else
			{
				for (int i = 0; i < Domains.Length; i++)
				{
					AddressResolutionItem item = new AddressResolutionItem(SimpleDomain(Domains[i]), Domains[i], objtxt, DomainType.TypeDomain);
					item.Checked = true;
					m_usd_list.Items.Add(item);
				}
			}

			// Runs in both cases. After the else branch every domain is already listed, so this
			// loop adds nothing.
			for (int i = 0; i < Domains.Length; i++)
			{
				if (NotAlreadyInUSDList(Domains[i]))
				{
					AddressResolutionItem item = new AddressResolutionItem(SimpleDomain(Domains[i]), Domains[i], objtxt, DomainType.TypeDomain);
					m_usd_list.Items.Add(item);
				}
			}

			// On the cached path this happens before the constructor calls OnUSDClick, which then
			// finds a selection to set the up and down buttons from.
			if( m_usd_list.Items.Count > 0 )
				m_usd_list.Items[0].Selected = true;
		}

		/// <summary>
		/// Comparison ignores case; DNs read from the directory and stored in USD may differ in
		/// case.
		/// </summary>
		bool DomainMemberOfList(string Domain, string[] Domainlist)
		{
			for (int i = 0; i < Domainlist.Length; i++)
			{
				if (Domain.ToLower() == Domainlist[i].ToLower())
					return true;
			}
			return false;
		}

		/// <summary>
		/// Compares against Path rather than the display text, ignoring case.
		/// </summary>
		bool NotAlreadyInUSDList(string Domain)
		{
			for (int i = 0; i < m_usd_list.Items.Count; i++)
			{
				AddressResolutionItem item = (AddressResolutionItem)m_usd_list.Items[i];
				if (item.Path.ToLower() == Domain.ToLower())
					return false;
			}
			return true;
		}

		/// <summary>
		/// Only controls are disabled; no values are changed. Disabling m_ok leaves Cancel as the
		/// only way to close without saving.
		/// </summary>
		void DisableAll()
		{
			// General
			m_pom.Enabled = false;
			m_label_pom.Enabled = false;
			m_brs_pom.Enabled = false;

			m_omg.Enabled = false;
			m_label_omg.Enabled = false;
			m_brs_omg.Enabled = false;

			m_cfi.Enabled = false;
			m_label_cfi.Enabled = false;
			m_brs_cfi.Enabled = false;

			m_cfo.Enabled = false;
			m_label_cfo.Enabled = false;
			m_brs_cfo.Enabled = false;

			m_pri.Enabled = false;
			m_label_pri.Enabled = false;
			m_brs_pri.Enabled = false;

			m_pro.Enabled = false;
			m_label_pro.Enabled = false;
			m_brs_pro.Enabled = false;

			m_coc.Enabled = false;
			m_label_coc.Enabled = false;

			m_uir.Enabled = false;
			m_label_uir.Enabled = false;

			m_pim.Enabled = false;
			m_psm.Enabled = false;

			// Servers and ports
			m_msx.Enabled = false;
			m_label_msx.Enabled = false;

			m_shd.Enabled = false;
			m_label_shd.Enabled = false;

			m_eip.Enabled = false;
			m_label_eip.Enabled = false;

			m_prt.Enabled = false;
			m_label_prt.Enabled = false;

			m_crd_0.Enabled = false;
			m_label_crd_0.Enabled = false;
			m_crd_1.Enabled = false;
			m_label_crd_1.Enabled = false;
			m_prt.Enabled = false;
			m_label_prt.Enabled = false;
			m_label_auth.Enabled = false;
			m_nlm.Enabled = false;

			// Disabling m_tls_1 and m_ews0 also makes OnApply skip TLS and EWS, since it tests
			// their Enabled state.
			m_tls_1.Enabled = false;
			m_tls_2.Enabled = false;
			m_tls_3.Enabled = false;
			m_tls_4.Enabled = false;
			m_label_tls.Enabled = false;

			m_ews0.Enabled = false;
			m_ews1.Enabled = false;
			m_label_ews.Enabled = false;

			// routing
			m_addresses.Enabled = false;
			m_space_list.Enabled = false;

			// translation
			m_tdm.Enabled = false;
			m_label_tdm.Enabled = false;
			m_brs_tdm.Enabled = false;

			// UIS
			m_uis.Enabled = false;

			// Address resolution
			m_adr_resolve_strip.Enabled = false;
			m_usd_list.Enabled = false;

			// UGC
			m_ugc.Enabled = false;

			// OK
			m_ok.Enabled = false;
		}

		/// <summary>
		/// The same text goes to the window title and to the headline of each of the five tabs.
		/// </summary>
		void SetHeadline(string Headline)
		{
			this.Text = Headline;
			m_headline_1.Text = Headline;
			m_headline_2.Text = Headline;
			m_headline_3.Text = Headline;
			m_headline_4.Text = Headline;
			m_headline_5.Text = Headline;
		}

		/// <summary>
		/// Each routingList entry becomes one row, grouped by its address type in upper case. The
		/// SRS defaults are read here, after the rows, so CheckUIS sees both.
		/// </summary>
		void FillAddressSpace(string[] RoutingList)
		{
			m_snapinhelper.Log("FillAddressSpace: Call Process:");
			if (RoutingList == null)
			{
				m_snapinhelper.Log("FillAddressSpace: RoutingList is null !!!!!!!");
			}
			else
				m_snapinhelper.Log("FillAddressSpace: RoutingList Length is " + RoutingList.Length.ToString() + ".");
			// The null check sits in the loop condition, so a null list just adds no rows.
			for (int i = 0; RoutingList != null && i < RoutingList.Length; i++)
			{
				m_snapinhelper.Log("FillAddressSpace: RoutingList item #" + i.ToString() + ": " + RoutingList[i]);
				AddressSpaceItem item = new AddressSpaceItem(RoutingList[i]);
				// The group is looked up with the type as written but added and assigned in upper
				// case. A type stored in lower case therefore still ends up in the upper-case
				// group.
				if (m_space_list.Groups[item.AddressType] == null)
				{
					m_space_list.Groups.Add(item.AddressType.ToUpper(), item.AddressType.ToUpper());
				}
				m_space_list.Items.Add(item).Group = m_space_list.Groups[item.AddressType.ToUpper()];
			}
			if (m_space_list.Items.Count > 0)
				m_space_list.Items[0].Selected = true;

			// Read here, so m_srs_collection stays null whenever routingList could not be opened.
			this.m_srs_collection = GetSRSDomains();
		}

		/// <summary>
		/// UIS can only be checked while at least one SMTP address space exists. The user's
		/// previous choice is restored when one does. When any SRS default domain is set, the box
		/// is forced on, even if no SMTP entry is present.
		/// </summary>
		void CheckUIS()
		{
			// tmp keeps the user's choice while the box is reset. Example: UIS checked with only
			// FAX rows leaves the box unchecked and disabled. Once an SMTP row is added, the next
			// call restores it as checked, but only if tmp still held true.
			bool tmp = m_uis.Checked;
			m_uis.Checked = false;
			m_uis.Enabled = false;

			foreach (object obj in m_space_list.Items)
			{
				AddressSpaceItem item = (AddressSpaceItem)obj;
				if (item.AddressType.ToLower() == "smtp")
				{
					m_uis.Enabled = true;
					m_uis.Checked = tmp;
					break;
				}
			}

			if (m_srs_collection != null && m_srs_collection.IsAtLeastOneEntryExistent)
			{
				m_uis.Checked = true;
			}
		}

		/// <summary>
		/// The first selected row wins; -1 means no selection, and the callers test for it before
		/// indexing.
		/// </summary>
		int GetSelectedSpaceItem()
		{
			for (int i = 0; i < m_space_list.Items.Count; i++)
			{
				if (m_space_list.Items[i].Selected)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// -1 when nothing is selected; the list allows only a single selection.
		/// </summary>
		int GetSelectedResolutionItem()
		{
			for (int i = 0; i < m_usd_list.Items.Count; i++)
			{
				if (m_usd_list.Items[i].Selected)
					return i;
			}
			return -1;
		}

		void OnAddAddress(object sender, EventArgs e)
		{
			// New entries start as "*" of type FAX with cost 1. The dialog can change the SRS
			// defaults, which are taken back even when the address was a duplicate and was not
			// added.
			AddrSpaceEdit aform = new AddrSpaceEdit("*", "FAX", 1, this.m_srs_collection);
			aform.Owner = this;
			if (aform.ShowDialog(this) == DialogResult.OK)
			{
				// Type and address are compared without case, so "fax:*" and "FAX:*" count as the
				// same entry.
				if (NotPresent(aform.AddressType, aform.Address))
				{
					// Built in the same "TYPE:address;cost" form that FillAddressSpace passes in,
					// so AddressSpaceItem parses both alike.
					AddressSpaceItem item = new AddressSpaceItem(aform.AddressType.ToUpper() + ":" + aform.Address + ";" + aform.Cost.ToString());
					if (m_space_list.Groups[item.AddressType] == null)
					{
						m_space_list.Groups.Add(item.AddressType.ToUpper(), item.AddressType.ToUpper());
					}
					item.Group = m_space_list.Groups[item.AddressType.ToUpper()];
					m_space_list.Items.Add(item);
				}
				else
				{
					string title = m_snapinhelper.GetResourceString("ids_addr_space");
					MessageBox.Show(m_snapinhelper.GetResourceString("ids_addr_space_2"), title, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
				m_srs_collection = aform.SRS;
				CheckUIS();

				SetModified();
			}
		}

		/// <summary>
		/// Cost is not compared, so the same type and address with a different cost still counts as
		/// present.
		/// </summary>
		bool NotPresent(string AddressType, string Address)
		{
			for (int i = 0; i < m_space_list.Items.Count; i++)
			{
				AddressSpaceItem item = (AddressSpaceItem)m_space_list.Items[i];
				if (item.AddressType.ToLower() == AddressType.ToLower() &&
					item.Address.ToLower() == Address.ToLower())
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// A double-click on a row opens the same editor as the edit button.
		/// </summary>
		void OnDoubleClick(object sender, EventArgs e)
		{
			OnEditAddress(sender, e);
		}

		/// <summary>
		/// Changes the selected item in place; unlike OnAddAddress, it makes no duplicate check.
		/// </summary>
		void OnEditAddress(object sender, EventArgs e)
		{
			int index = GetSelectedSpaceItem();
			if (index >= 0)
			{
				AddressSpaceItem item = (AddressSpaceItem)m_space_list.Items[index];

				AddrSpaceEdit aform = new AddrSpaceEdit(item.Address, item.AddressType, item.Cost, m_srs_collection);
				aform.Owner = this;
				aform.SetEditMode();

				if (aform.ShowDialog(this) == DialogResult.OK)
				{
					// The type is upper-cased before the group lookup, matching how groups are
					// named everywhere else.
					item.AddressType = aform.AddressType.ToUpper();
					item.Address = aform.Address;
					item.Cost = aform.Cost;
					if (m_space_list.Groups[item.AddressType] == null)
					{
						m_space_list.Groups.Add(item.AddressType.ToUpper(), item.AddressType.ToUpper());
					}
					item.Group = m_space_list.Groups[item.AddressType.ToUpper()];

					m_srs_collection = aform.SRS;
					CheckUIS();

					SetModified();
				}
			}
		}

		void OnRemoveAddress(object sender, EventArgs e)
		{
			int index = GetSelectedSpaceItem();
			if (index >= 0)
			{
				string title = m_snapinhelper.GetResourceString("ids_addr_space");
				// Only a Yes answer removes the row.
				if (MessageBox.Show(m_snapinhelper.GetResourceString("ids_addr_space_1"), title, MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					AddressSpaceItem item = (AddressSpaceItem)m_space_list.Items[index];
					// The default domain that pointed at the removed address is dropped as well,
					// so SRS does not name an address space that no longer exists.
					m_srs_collection.Remove(item.Address);
					m_space_list.Items[index].Remove();
				}
			}

			// Runs even when nothing was removed, so UIS and the Apply button are updated whenever
			// the button is clicked.
			CheckUIS();
			SetModified();
		}

		void OnAddTrustedDomain(object sender, EventArgs e)
		{
			ADSDomainTrustBrowser browser = new ADSDomainTrustBrowser();
			// The cached domain list is handed over only when the worker has finished. Before
			// that, m_domainlist is null or is still being built, and the browser finds the
			// domains itself.
			if (m_domainlist != null && m_usd_worker.IsBusy == false)
				browser.DomainList = m_domainlist;
			browser.Owner = this;
			if (browser.ShowDialog(this) == DialogResult.OK)
			{
				// Set when a row with the same text already exists.
				bool dummy = false;
				string trustxt = m_snapinhelper.GetResourceString("ids_domain_trust");
				AddressResolutionItem item = new AddressResolutionItem(browser.SelectedName, browser.SelectedPath, trustxt, DomainType.TypeDomainTrust);
				// Duplicates are detected by display text, not by path. The new trust is placed at
				// the top and checked.
				foreach (object obj in m_usd_list.Items)
				{
					AddressResolutionItem item2 = (AddressResolutionItem)obj;
					if (item2.Text.ToLower() == item.Text.ToLower())
					{
						dummy = true;
						break;
					}
				}
				if (!dummy)
				{
					item.Checked = true;
					m_usd_list.Items.Insert(0, item);
				}
			}
			// Runs even when the browser was cancelled.
			SetModified();
		}

		void OnRemoveDomain(object sender, EventArgs e)
		{
			// The list is single-select, so SelectedItems[0] is the only selected row.
			if (m_usd_list.SelectedItems.Count > 0)
			{
				AddressResolutionItem item = (AddressResolutionItem)m_usd_list.SelectedItems[0];
				m_usd_list.Items.Remove(item);
				SetModified();
			}
		}

		/// <summary>
		/// Swaps the values of two rows instead of moving the items, so the items keep their
		/// positions and only their content and selection change. Returns early when the top row is
		/// selected or there are fewer than two rows. With no selection at all, index is -1 and the
		/// access below index 0 throws.
		/// </summary>
		void OnDomainUp(object sender, EventArgs e)
		{
			if (m_usd_list.Items.Count < 2)
				return;
			if (m_usd_list.Items[0].Selected)
				return;
			int index = GetSelectedResolutionItem();
			// Example: rows A, B, C with B selected give index 1. A's values are saved, row 0
			// takes B's, row 1 takes A's, and the selection moves to row 0.
			AddressResolutionItem item = (AddressResolutionItem)m_usd_list.Items[index - 1];
			int tias_img = item.ImageIndex;
			string s_txt = item.Text;
			bool b_chk = item.Checked;
			string s_inf = item.Info;
			string s_pat = item.Path;
			DomainType s_typ = item.DomainType;

			m_usd_list.Items[index - 1].ImageIndex = m_usd_list.Items[index].ImageIndex;
			m_usd_list.Items[index - 1].Text = m_usd_list.Items[index].Text;
			m_usd_list.Items[index - 1].Checked = m_usd_list.Items[index].Checked;
			((AddressResolutionItem)m_usd_list.Items[index - 1]).Info = ((AddressResolutionItem)m_usd_list.Items[index]).Info;
			((AddressResolutionItem)m_usd_list.Items[index - 1]).Path = ((AddressResolutionItem)m_usd_list.Items[index]).Path;
			((AddressResolutionItem)m_usd_list.Items[index - 1]).DomainType = ((AddressResolutionItem)m_usd_list.Items[index]).DomainType;

			m_usd_list.Items[index].ImageIndex = tias_img;
			m_usd_list.Items[index].Text = s_txt;
			m_usd_list.Items[index].Checked = b_chk;
			((AddressResolutionItem)m_usd_list.Items[index]).Info = s_inf;
			((AddressResolutionItem)m_usd_list.Items[index]).Path = s_pat;
			((AddressResolutionItem)m_usd_list.Items[index]).DomainType = s_typ;

			m_usd_list.Items[index].Selected = false;
			m_usd_list.Items[index - 1].Selected = true;
			SetModified();
		}

		/// <summary>
		/// Mirror of OnDomainUp: swaps the selected row with the one below it and does nothing for
		/// the last row.
		/// </summary>
		void OnDomainDown(object sender, EventArgs e)
		{
			if (m_usd_list.Items.Count < 2)
				return;
			if (m_usd_list.Items[m_usd_list.Items.Count - 1].Selected)
				return;
			int index = GetSelectedResolutionItem();
			// Example: rows A, B, C with A selected give index 0. Row 1 takes A's values, row 0
			// takes B's, and the selection moves to row 1.
			AddressResolutionItem item = (AddressResolutionItem)m_usd_list.Items[index + 1];
			int tias_img = item.ImageIndex;
			string s_txt = item.Text;
			bool b_chk = item.Checked;
			string s_inf = item.Info;
			string s_pat = item.Path;
			DomainType s_typ = item.DomainType;

			m_usd_list.Items[index + 1].ImageIndex = m_usd_list.Items[index].ImageIndex;
			m_usd_list.Items[index + 1].Text = m_usd_list.Items[index].Text;
			m_usd_list.Items[index + 1].Checked = m_usd_list.Items[index].Checked;
			((AddressResolutionItem)m_usd_list.Items[index + 1]).Info = ((AddressResolutionItem)m_usd_list.Items[index]).Info;
			((AddressResolutionItem)m_usd_list.Items[index + 1]).Path = ((AddressResolutionItem)m_usd_list.Items[index]).Path;
			((AddressResolutionItem)m_usd_list.Items[index + 1]).DomainType = ((AddressResolutionItem)m_usd_list.Items[index]).DomainType;

			m_usd_list.Items[index].ImageIndex = tias_img;
			m_usd_list.Items[index].Text = s_txt;
			m_usd_list.Items[index].Checked = b_chk;
			((AddressResolutionItem)m_usd_list.Items[index]).Info = s_inf;
			((AddressResolutionItem)m_usd_list.Items[index]).Path = s_pat;
			((AddressResolutionItem)m_usd_list.Items[index]).DomainType = s_typ;

			m_usd_list.Items[index].Selected = false;
			m_usd_list.Items[index + 1].Selected = true;
			SetModified();
		}

		/// <summary>
		/// Only trust entries can be removed. Domains found in the directory keep their row and can
		/// only be unchecked.
		/// </summary>
		void OnUSDIndexChanged(object sender, EventArgs e)
		{
			// With no selection, the remove button keeps its last state.
			if (m_usd_list.SelectedItems.Count > 0)
			{
				AddressResolutionItem item = (AddressResolutionItem)m_usd_list.SelectedItems[0];
				if (item.DomainType != DomainType.TypeDomain)
				{
					m_remove_domain.Enabled = true;
				}
				else
				{
					m_remove_domain.Enabled = false;
				}
			}
		}

		/// <summary>
		/// OnOK reads this flag to decide whether to close, and OnApply reads it to decide whether
		/// to save the collection.
		/// </summary>
		void SetModified()
		{
			m_apply.Enabled = true;
		}

		void ResetModified()
		{
			m_apply.Enabled = false;
		}

		void OnBrsPOM(object sender, EventArgs e)
		{
			string strtxt = m_snapinhelper.GetResourceString("ids_get_pom");
			string dn = "";
			ADsBrowser browser = null;
			// Credentials are passed only when a user name was given, matching
			// SetADSAuthentication.
			if (m_ads_username == "")
			{
				browser = new ADsBrowser();
			}
			else
			{
				browser = new ADsBrowser(m_ads_username, m_ads_password, m_dclist, m_ads_port);
			}
			browser.Headline = strtxt;

			// The domain list is handed over only after the worker has finished.
			if (m_domainlist != null && m_usd_worker.IsBusy == false)
				browser.DomainList = m_domainlist;

			browser.Owner = this;
			// Lets the browser also offer components of the server named by LOC.
			browser.EnableComponentFinder(GetMessagingServerName());
			// The first filter lists containers and units so the tree can be browsed. The second
			// limits what can be picked to mail-enabled users, public folders and groups. Both
			// leave out contacts and objects whose cn ends in "$".
			browser.InitBrowser(
				ADRootType.rootDomain,
				"(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=publicFolder)(proxyAddresses=SMTP:*))(&(objectClass=group)(proxyAddresses=SMTP:*))(objectClass=organizationalUnit)(objectClass=container))(!(objectClass=contact))(!(cn=*$)))",
				"(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=group)(proxyAddresses=SMTP:*))(&(objectClass=publicFolder)(proxyAddresses=SMTP:*)))(!(objectClass=contact))(!(cn=*$)))",
				""
			);

			browser.SetFilterObjectClass("user", "publicFolder", "group");

			if (browser.ShowDialog(this) == DialogResult.OK)
			{
				SnapInBoxItem item = null;
				try
				{
					// Slot 1 holds the user's chosen value. GetItem throws when that slot does not
					// exist yet, which is how the code tells that it must add an item instead of
					// replacing one.
					item = m_pom.GetItem(1);
				}
				catch
				{
					item = null;
				}

				dn = browser.GetObjectPath();
				if (dn.Contains("LDAP://"))
					dn = dn.Substring(7);

				if (item != null)
				{
					// A path with "dc=" is a directory object and is shown by its cn. Anything
					// else is taken as a messaging server component and is shown by its path with
					// an extra note.
					if (dn.ToLower().Contains("dc="))
					{
						item.DisplayText = browser.GetObjectAttribute("cn");
						item.TextValue = dn;
						item.AdditionalInfoText = "";
					}
					else
					{
						item.DisplayText = dn;
						item.TextValue = dn;
						item.AdditionalInfoText = m_snapinhelper.GetResourceString("ids_fmsrv_component");
					}
					item.Italic = 0;
					m_pom.SetItem(item, 1);
					m_pom.SetCurSel(1);
				}
				else
				{
					// When slot 1 does not exist yet, a new item with the cn as text and the DN as
					// value is appended and then selected as index 1.
					m_pom.AddSnapInBoxItem(browser.GetObjectAttribute("cn"),
						m_snapinhelper.GetDefaultFont(), 0, 0, 0, Color.Black, dn, 0, 1, "", "");
					m_pom.SetCurSel(1);
				}
				SetModified();
			}
		}

		void OnBrsOMG(object sender, EventArgs e)
		{
			string strtxt = m_snapinhelper.GetResourceString("ids_get_omg");
			string dn = "";
			ADsBrowser browser = null;
			if (m_ads_username == "")
			{
				browser = new ADsBrowser();
			}
			else
			{
				browser = new ADsBrowser(m_ads_username, m_ads_password, m_dclist, m_ads_port);
			}
			browser.Headline = strtxt;
			// Unlike the other directory browsers, this one gets no domain list and finds the
			// domains itself.
			browser.Owner = this;
			browser.InitBrowser(ADRootType.rootDomain,
				"(&(|(objectClass=group)(objectClass=organizationalUnit)(objectClass=container))(!(objectClass=contact))(!(cn=*$)))",
				"(&(|(objectClass=group)(objectClass=organizationalUnit)(objectClass=container))(!(objectClass=contact))(!(cn=*$)))",
				"");
			// Only groups can be picked.
			browser.SetFilterObjectClass("group");
				
			if (browser.ShowDialog(this) == DialogResult.OK)
			{
				SnapInBoxItem item = null;
				try
				{
					item = m_omg.GetItem(1);
				}
				catch
				{
					item = null;
				}

				dn = browser.GetObjectPath();
				if (dn.Contains("LDAP://"))
					dn = dn.Substring(7);

				if (item != null)
				{
					item.DisplayText = browser.GetObjectAttribute("cn");
					item.TextValue = dn;
					m_omg.SetItem(item, 1);
					m_omg.SetCurSel(1);
				}
				else
				{
					m_omg.AddSnapInBoxItem(browser.GetObjectAttribute("cn"),
						m_snapinhelper.GetDefaultFont(), 0, 0, 0, Color.Black, dn, 0, 1, "", "");
					m_omg.SetCurSel(1);
				}
				SetModified();
			}
		}

		void OnBrsCFI(object sender, EventArgs e)
		{
			string strtxt = m_snapinhelper.GetResourceString("ids_get_cfi");
			string dn = "";
			ADsBrowser browser = null;
			if (m_ads_username == "")
			{
				browser = new ADsBrowser();
			}
			else
			{
				browser = new ADsBrowser(m_ads_username, m_ads_password, m_dclist, m_ads_port);
			}
			browser.Headline = strtxt;

			if (m_domainlist != null && m_usd_worker.IsBusy == false)
				browser.DomainList = m_domainlist;

			browser.Owner = this;
			// Contacts can be picked here, unlike in the POM and account browsers.
			browser.InitBrowser(ADRootType.rootDomain,
				"(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=contact)(proxyAddresses=SMTP:*))(&(objectClass=publicFolder)(proxyAddresses=SMTP:*))(objectClass=organizationalUnit)(objectClass=container))(!(cn=*$)))",
				"(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=contact)(proxyAddresses=SMTP:*))(&(objectClass=publicFolder)(proxyAddresses=SMTP:*)))(!(cn=*$)))",
				""
			);
			browser.SetFilterObjectClass("user", "publicFolder", "contact");

			if (browser.ShowDialog(this) == DialogResult.OK)
			{
				SnapInBoxItem item = null;
				try
				{
					item = m_cfi.GetItem(1);
				}
				catch
				{
					item = null;
				}

				dn = browser.GetObjectPath();
				if (dn.Contains("LDAP://"))
					dn = dn.Substring(7);

				if (item != null)
				{
					item.DisplayText = browser.GetObjectAttribute("cn");
					item.TextValue = dn;
					m_cfi.SetItem(item, 1);
					m_cfi.SetCurSel(1);
				}
				else
				{
					m_cfi.AddSnapInBoxItem(browser.GetObjectAttribute("cn"),
						m_snapinhelper.GetDefaultFont(), 0, 0, 0, Color.Black, dn, 0, 1, "", "");
					m_cfi.SetCurSel(1);
				}
				SetModified();
			}
		}

		void OnBrsCFO(object sender, EventArgs e)
		{
			string strtxt = m_snapinhelper.GetResourceString("ids_get_cfo");
			string dn = "";
			ADsBrowser browser = null;
			if (m_ads_username == "")
			{
				browser = new ADsBrowser();
			}
			else
			{
				browser = new ADsBrowser(m_ads_username, m_ads_password, m_dclist, m_ads_port);
			}
			browser.Headline = strtxt;
			browser.Owner = this;

			if (m_domainlist != null && m_usd_worker.IsBusy == false)
				browser.DomainList = m_domainlist;

			// Uses the same filters as CFI.
			browser.InitBrowser(ADRootType.rootDomain,
				"(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=contact)(proxyAddresses=SMTP:*))(&(objectClass=publicFolder)(proxyAddresses=SMTP:*))(objectClass=organizationalUnit)(objectClass=container))(!(cn=*$)))",
				"(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=contact)(proxyAddresses=SMTP:*))(&(objectClass=publicFolder)(proxyAddresses=SMTP:*)))(!(cn=*$)))",
				""
			);
			browser.SetFilterObjectClass("user", "publicFolder", "contact");

			if (browser.ShowDialog(this) == DialogResult.OK)
			{
				SnapInBoxItem item = null;
				try
				{
					item = m_cfo.GetItem(1);
				}
				catch
				{
					item = null;
				}

				dn = browser.GetObjectPath();
				// Escaped because the connector name goes into the LDAP filter text. A name such
				// as "Fax (main)" would otherwise split the filter into extra parenthesised terms.
				// Run only when the base node is reachable.
				if (dn.Contains("LDAP://"))
					dn = dn.Substring(7);

				if (item != null)
				{
					item.DisplayText = browser.GetObjectAttribute("cn");
					item.TextValue = dn;
					m_cfo.SetItem(item, 1);
					m_cfo.SetCurSel(1);
				}
				else
				{
					m_cfo.AddSnapInBoxItem(browser.GetObjectAttribute("cn"),
						m_snapinhelper.GetDefaultFont(), 0, 0, 0, Color.Black, dn, 0, 1, "", "");
					m_cfo.SetCurSel(1);
				}
				SetModified();
			}
		}

		void OnBrsPRI(object sender, EventArgs e)
		{
			string strtxt = m_snapinhelper.GetResourceString("ids_get_pri");
			string inipath = ""; 
			try
			{
				// The current slot-1 value, when there is one, becomes the printer browser's start
				// path; otherwise the path stays empty.
				inipath = m_pri.GetItem(1).TextValue;
			}
			catch
			{
			}

			AdvPrinterBrowser browser = new AdvPrinterBrowser(inipath);
			browser.Description = strtxt;
			
			if (browser.ShowDialog(this) == DialogResult.OK)
			{
				SnapInBoxItem item = null;
				try
				{
					item = m_pri.GetItem(1);
				}
				catch
				{
					item = null;
				}

				// The printer path serves as both display text and stored value.
				inipath = browser.GetPrinterPath();
				
				if (item != null)
				{
					item.DisplayText = inipath;
					item.TextValue = inipath;
					m_pri.SetItem(item, 1);
					m_pri.SetCurSel(1);
				}
				else
				{
					m_pri.AddSnapInBoxItem(inipath,
						m_snapinhelper.GetDefaultFont(), 0, 0, 0, Color.Black, inipath, 0, 1, "", "");
					m_pri.SetCurSel(1);
				}

				SetModified();
			}
		}

		void OnBrsPRO(object sender, EventArgs e)
		{
			string strtxt = m_snapinhelper.GetResourceString("ids_get_pro");
			string dn = "";
			try
			{
				dn = m_pro.GetItem(1).TextValue;
			}
			catch
			{
			}

			AdvPrinterBrowser browser = new AdvPrinterBrowser(dn);
			browser.Description = strtxt;
			
			if (browser.ShowDialog(this) == DialogResult.OK)
			{
				SnapInBoxItem item = null;
				try
				{
					item = m_pro.GetItem(1);
				}
				catch
				{
					item = null;
				}

				// PRO takes SelectedPath where PRI takes GetPrinterPath.
				dn = browser.SelectedPath;
				
				if (item != null)
				{
					item.DisplayText = dn;
					item.TextValue = dn;
					m_pro.SetItem(item, 1);
					m_pro.SetCurSel(1);
				}
				else
				{
					m_pro.AddSnapInBoxItem(dn, 
						m_snapinhelper.GetDefaultFont(), 0, 0, 0, Color.Black, dn, 0, 1, "", "");
					m_pro.SetCurSel(1);
				}

				SetModified();
			}
		}

		void OnBrsAccount(object sender, EventArgs e)
		{
			string strtxt = m_snapinhelper.GetResourceString("ids_get_crd");

			ADsBrowser browser = null;
			if (m_ads_username == "")
			{
				browser = new ADsBrowser();
			}
			else
			{
				browser = new ADsBrowser(m_ads_username, m_ads_password, m_dclist, m_ads_port);
			}
			browser.Headline = strtxt;
			browser.Owner = this;

			if (m_domainlist != null && m_usd_worker.IsBusy == false)
				browser.DomainList = m_domainlist;

			browser.InitBrowser(ADRootType.rootDomain,
				"(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(objectClass=organizationalUnit)(objectClass=container))(!(objectClass=contact))(!(cn=*$)))",
				"(&(|(&(objectClass=user)(proxyAddresses=SMTP:*)))(!(objectClass=contact))(!(cn=*$)))",
				""
			);
			browser.SetFilterObjectClass("user");


			if (browser.ShowDialog(this) == DialogResult.OK)
			{
				SnapInBoxItem item = null;
				try
				{
					item = m_crd_0.GetItem(1);
				}
				catch
				{
					item = null;
				}

				
				if (item != null)
				{
					// The account name serves as both text and value;
					// CheckPostmasterVsTransferAccount later splits it at "\" or "@".
					item.DisplayText = browser.GetAccountName();
					item.TextValue = browser.GetAccountName();
					m_crd_0.SetItem(item, 1);
					m_crd_0.SetCurSel(1);
				}
				else
				{
					m_crd_0.AddSnapInBoxItem(browser.GetAccountName(),
						m_snapinhelper.GetDefaultFont(), 0, 0, 0, Color.Black, browser.GetAccountName(), 0, 1, "", "");
					m_crd_0.SetCurSel(1);
				}

				SetModified();
			}
		}

		void OnBrsPFS(object sender, EventArgs e)
		{
			string strtxt = m_snapinhelper.GetResourceString("ids_get_pfs");
			string dn = "";
			ADsBrowser browser = null;
			
			if (m_ads_username == "")
			{
				browser = new ADsBrowser();
			}
			else
			{
				browser = new ADsBrowser(m_ads_username, m_ads_password, m_dclist, m_ads_port);
			}
			browser.Owner = this;
			browser.Headline = strtxt;

			if (m_domainlist != null && m_usd_worker.IsBusy == false)
				browser.DomainList = m_domainlist;

			browser.InitBrowser(ADRootType.rootDomain,
				"(&(|(&(objectClass=publicFolder)(proxyAddresses=SMTP:*))(objectClass=organizationalUnit)(objectClass=container))(!(objectClass=contact))(!(cn=*$)))",
				"(&(|(&(objectClass=publicFolder)(proxyAddresses=SMTP:*)))(!(objectClass=contact))(!(cn=*$)))",
				""
			);
			// Only public folders can be picked.
			browser.SetFilterObjectClass("publicFolder");

			if (browser.ShowDialog(this) == DialogResult.OK)
			{
				SnapInBoxItem item = null;
				try
				{
					item = m_pfs_1.GetItem(1);
				}
				catch
				{
					item = null;
				}

				dn = browser.GetObjectPath();
				if (dn.Contains("LDAP://"))
					dn = dn.Substring(7);

				if (item != null)
				{
					item.DisplayText = browser.GetObjectAttribute("cn");
                    // Unlike the other browse handlers, the stored value is the cn, not the DN.
                    item.TextValue = browser.GetObjectAttribute("cn");
					m_pfs_1.SetItem(item, 1);
					m_pfs_1.SetCurSel(1);
				}
				else
				{
					m_pfs_1.AddSnapInBoxItem(browser.GetObjectAttribute("cn"),
						m_snapinhelper.GetDefaultFont(), 0, 0, 0, Color.Black, browser.GetObjectAttribute("cn"), 0, 1, "", "");
					m_pfs_1.SetCurSel(1);
				}
				SetModified();
			}
		}

		/// <summary>
		/// Every snap-in combo box except m_ipm reports its changes here.
		/// </summary>
		void OnSelChange(object sender, EventArgs e)
		{
			ReactOnItems();
			SetModified();
		}

		void OnCheckBoxChange(object sender, EventArgs e)
		{
			// NLM index 0 disables the account box, the password box and the browse button.
			// ReactOnItems then sets the two boxes again, so m_brs_crd is the only control whose
			// state is decided here alone.
			if (m_nlm.GetCurSel() > 0)
			{
				m_crd_0.Enabled = true;
				m_crd_1.Enabled = true;
				m_brs_crd.Enabled = true;
			}
			else
			{
				m_crd_0.Enabled = false;
				m_crd_1.Enabled = false;
				m_brs_crd.Enabled = false;
			}
			ReactOnItems();
			SetModified();
		}

		/// <summary>
		/// The enable rules for all schedule, IPM, PFS, printer and authentication controls, in one
		/// place. Does nothing while m_init is set. UMP index 0 turns off the whole schedule block,
		/// whatever the radio buttons say.
		/// </summary>
		void ReactOnItems()
		{
			if (m_init == true)
				return;


			if (m_ump.GetCurSel() == 0)
			{
				// PFS
				m_mca.Enabled = false;
				m_mcp.Enabled = false;
				m_pfs.Enabled = false;
				m_pfs_1.Enabled = false;
				m_brs_pfs.Enabled = false;
				// UMC
				m_ump_1.Enabled = false;
				m_ump_1_1.Enabled = false;
				m_ump_1_2.Enabled = false;
				m_hour_1.Enabled = false;
				m_ump_2.Enabled = false;
				m_ump_2_1.Enabled = false;
				m_ump_2_2.Enabled = false;
				m_hour_2.Enabled = false;
				m_ump_3.Enabled = false;
				m_ump_3_1.Enabled = false;
				m_hour_3.Enabled = false;
				// IPM
				m_mca.Enabled = false;
				m_mcp.Enabled = false;
				m_pfs.Enabled = false;
				m_ipm.Enabled = false;
				m_ipm_1.Enabled = false;
				m_ipm_2.Enabled = false;
			}
			else
			{
				m_ump_1.Enabled = true;
				m_ump_2.Enabled = true;
				m_ump_3.Enabled = true;
				// IPM
				m_mca.Enabled = true;
				m_mcp.Enabled = true;
				m_pfs.Enabled = true;
				// The IPM controls need MCA checked, and m_ipm_1 also needs IPM entry 2.
				if (m_mca.Checked)
				{
					m_ipm.Enabled = true;
					m_ipm_2.Enabled = true;
					if (m_ipm.GetCurSel() == 2)
						m_ipm_1.Enabled = true;
					else
						m_ipm_1.Enabled = false;
				}
				else
				{
					m_ipm.Enabled = false;
					m_ipm_2.Enabled = false;
					m_ipm_1.Enabled = false;
				}

				// When neither of the first two radio buttons is checked, the third one's controls
				// are enabled.
				if (m_ump_1.Checked)
				{
					m_ump_1_1.Enabled = true;
					m_ump_1_2.Enabled = true;
					m_hour_1.Enabled = true;

					m_ump_2_1.Enabled = false;
					m_ump_2_2.Enabled = false;
					m_hour_2.Enabled = false;

					m_ump_3_1.Enabled = false;
					m_hour_3.Enabled = false;
				}
				else if ( m_ump_2.Checked)
				{
					m_ump_1_1.Enabled = false;
					m_ump_1_2.Enabled = false;
					m_hour_1.Enabled = false;

					m_ump_2_1.Enabled = true;
					m_ump_2_2.Enabled = true;
					m_hour_2.Enabled = true;

					m_ump_3_1.Enabled = false;
					m_hour_3.Enabled = false;
				}
				else//m_ump_3.Checked
				{
					m_ump_1_1.Enabled = false;
					m_ump_1_2.Enabled = false;
					m_hour_1.Enabled = false;

					m_ump_2_1.Enabled = false;
					m_ump_2_2.Enabled = false;
					m_hour_2.Enabled = false;

					m_ump_3_1.Enabled = true;
					m_hour_3.Enabled = true;
				}
			}

			// PIM follows the PRI index and PSM follows the PRO index; index 0 disables each.
			if (m_pri.GetCurSel() == 0)
				m_pim.Enabled = false;
			else
				m_pim.Enabled = true;

			if (m_pro.GetCurSel() == 0)
				m_psm.Enabled = false;
			else
				m_psm.Enabled = true;

			// PFS replication
			if (m_mcp.CheckState == CheckState.Checked)
			{
				// This block runs after the UMP block, so m_pfs.Enabled ends up following m_mcp's
				// check state alone.
				m_pfs.Enabled = true;
			}
			else
			{
				m_pfs.Enabled = false;
			}

			if (m_pfs.Checked &&
				m_pfs.Enabled == true)
			{
				m_pfs_1.Enabled = true;
				m_brs_pfs.Enabled = true;
			}
			else
			{
				m_pfs_1.Enabled = false;
				m_brs_pfs.Enabled = false;
			}
			//~PFS replication

			// Authentication
			if (m_nlm.Enabled == true)
			{
				// Reached only while m_nlm is enabled; otherwise the credential boxes keep their
				// state.
				if (m_nlm.GetCurSel() == 0)
				{
					m_crd_0.Enabled = false;
					m_crd_1.Enabled = false;
				}
				else
				{
					m_crd_0.Enabled = true;
					m_crd_1.Enabled = true;
				}
			}
			//~Authentication
		}

		void OnUSDItemCheck(object sender, ItemCheckedEventArgs e)
		{
		}

		void OnUSDClick(object sender, EventArgs e)
		{
			// Every row but the last enables Down, every row but the first enables Up. A click
			// with no selection throws on SelectedIndices[0], which is swallowed.
			if (m_usd_list.Items.Count <= 1)
			{
				m_resolution_dn.Enabled = false;
				m_resolution_up.Enabled = false;
			}
			else
			{
				m_resolution_dn.Enabled = false;
				m_resolution_up.Enabled = false;
				try
				{
					int i = m_usd_list.SelectedIndices[0];
					// Example with three rows: row 0 enables only Down, row 1 enables both, row 2
					// enables only Up.
					if (i < (m_usd_list.Items.Count - 1))
					{
						m_resolution_dn.Enabled = true;
						m_resolution_up.Enabled = (i > 0);
					}
					if (i >= (m_usd_list.Items.Count - 1))
					{
						m_resolution_dn.Enabled = false;
						m_resolution_up.Enabled = true;
					}
				}
				catch
				{
				}
			}
			// Every click marks the dialog modified, including one that only changes the
			// selection.
			SetModified();
		}

		/// <summary>
		/// The time pickers only mark the dialog modified; GetUMCValue reads their values in
		/// OnApply.
		/// </summary>
		void OnTimeChange(object sender, EventArgs e)
		{
			SetModified();
		}

		void OnTDMChange(object sender, EventArgs e)
		{
			SetModified();
		}

		void OnClickUIS(object sender, EventArgs e)
		{
			// Unchecking UIS clears all SRS default domains at once; checking it again does not
			// bring them back.
			if (m_uis.Checked == false)
			{
				m_srs_collection.Clean();
			}

			SetModified();
		}

		void OnUGCChange(object sender, EventArgs e)
		{
			// With UGC checked, the domain list and the add button are disabled, and OnApply
			// accepts a list with nothing checked.
			if (m_ugc.Checked)
			{
				m_usd_list.Enabled = false;
				m_add_domain.Enabled = false;
			}
			else
			{
				m_usd_list.Enabled = true;
				m_add_domain.Enabled = true;
			}

			SetModified();
		}

		/// <summary>
		/// Returns true when any trust is listed, or when the own domains are partly checked. It
		/// returns false when all or none of them are checked and there are no trusts.
		/// </summary>
		bool IndividualItemsChecked()
		{
			bool dom_trust = false;
			bool yes = true;
			bool no = true;

			foreach (object obj in m_usd_list.Items)
			{
				AddressResolutionItem item = (AddressResolutionItem)obj;
				if (item.DomainType == DomainType.TypeDomainTrust)
				{
					dom_trust = true;
				}
			}

			foreach (AddressResolutionItem item in m_usd_list.Items)
			{
				if (item.DomainType == DomainType.TypeDomain)
				{
					if (item.Checked == false)
						yes = false;
					if (item.Checked == true)
						no = false;
				}
			}

			if (dom_trust)
				return true;

			if (yes && !dom_trust)
				return false;

			if (no)
				return false;

			return true;
		}

		/// <summary>
		/// Only an emptied box clears the stored password. Typed text is taken when the box is
		/// left, in OnKillFocusFUP.
		/// </summary>
		void OnPasswordChanged(object sender, EventArgs e)
		{
			if (m_ignore)
				return;
			if (m_crd_1.Text == m_default_password)
				return;
			if (m_crd_1.Text.Length == 0)
			{
				m_password = "";
			}
		}

		/// <summary>
		/// Leaving the box stores what was typed, unless it is empty or still the placeholder, and
		/// then shows the placeholder again. m_ignore keeps this reset from reaching
		/// OnPasswordChanged.
		/// </summary>
		void OnKillFocusFUP(object sender, EventArgs e)
		{
			m_ignore = true;
			if (m_crd_1.Text.Length > 0 &&
				m_crd_1.Text != m_default_password)
			{
				m_password = m_crd_1.Text;
				SetModified();
			}
			m_crd_1.Text = m_default_password;
			m_ignore = false;
		}

		/// <summary>
		/// Entering the box clears the placeholder so the user types over an empty field. m_ignore
		/// keeps the clear from wiping m_password.
		/// </summary>
		void OnSetFocusFUP(object sender, EventArgs e)
		{
			m_ignore = true;
			m_crd_1.Text = "";
			m_ignore = false;
		}

		// IP message

		void OnIPMSelchange(object sender, EventArgs e)
		{
			// The domain menu button m_ipm_1 works only for entry 2, the mode that stores domains.
			if (m_ipm.GetCurSel() == 2)
			{
				m_ipm_1.Enabled = true;
			}
			else
			{
				m_ipm_1.Enabled = false;
			}
			SetModified();
		}

		void OnIPMMenu(object sender, EventArgs e)
		{

			// The domain list is read from the directory each time the menu opens.
			Fadsi2 fadsi = new Fadsi2();
			SetADSAuthentication(ref fadsi);
			string[] DomainList = fadsi.GetDomains();

			ContextMenuStrip MainMenu = new ContextMenuStrip();

			ToolStripItem deselect = MainMenu.Items.Add(m_snapinhelper.GetResourceString("ids_deselect_all"));

			deselect.Image = Properties.Resources.delete;
			deselect.ImageAlign = ContentAlignment.MiddleCenter;
			deselect.ImageScaling = ToolStripItemImageScaling.None;
			deselect.ImageTransparentColor = Color.White;

			// Tag "deselect" tells OnIPMMenuItemClick to clear the list; domain items carry their
			// DN instead.
			deselect.Tag = "deselect";

			MainMenu.Items.Add(new ToolStripSeparator());

			// Builds a dotted name from each DN. Example: "DC=sub,DC=example,DC=com" becomes
			// ".sub.example.com" and then "sub.example.com" after the leading dot is dropped. Tag
			// keeps the full DN, which is what m_ipm_list stores and compares.
			foreach (string s in DomainList)
			{
				string v = s.ToLower();
				v = v.Replace("dc=", ".");
				v = v.Replace(",", "");
				v = v.Substring(1);
				ToolStripMenuItem tsmi = (ToolStripMenuItem)MainMenu.Items.Add(v);
				tsmi.Image = Properties.Resources.domain;
				tsmi.ImageAlign = ContentAlignment.MiddleCenter;
				tsmi.ImageScaling = ToolStripItemImageScaling.None;
				tsmi.ImageTransparentColor = Color.White;
				// Domains already chosen are shown checked, matched without regard to case.
				if (IsInIPMList(s))
					tsmi.Checked = true;
				// The click handler toggles Checked and m_ipm_list together, so automatic toggling
				// is off.
				tsmi.CheckOnClick = false;
				tsmi.Text = v;
				tsmi.Tag = s;
			}
			MainMenu.RenderMode = ToolStripRenderMode.System;

			MainMenu.ShowCheckMargin = true;
			MainMenu.ShowImageMargin = true;


			// The menu opens just below and to the right of the m_ipm_1 button. The button's
			// Location is taken relative to the form's client area.
			Point p = this.PointToScreen(m_ipm_1.Location);
			p.X += m_ipm_1.Width + 5;
			p.Y += m_ipm_1.Height + 5;

			foreach (object o in MainMenu.Items)
			{
				((ToolStripItem)o).Enabled = true;
			}
			// Each opening builds a new menu with its own handler attached.
			MainMenu.ItemClicked += new ToolStripItemClickedEventHandler(OnIPMMenuItemClick);
			MainMenu.Show(p);
		}

		/// <summary>
		/// Ignores case, like the other DN comparisons here.
		/// </summary>
		bool IsInIPMList(string DN)
		{
			foreach (string dn in m_ipm_list)
			{
				if (DN.ToLower() == dn.ToLower())
					return true;
			}
			return false;
		}

		void OnIPMMenuItemClick(object sender, ToolStripItemClickedEventArgs e)
		{
			// The separator and items without a Tag do nothing. Every click still marks the dialog
			// as modified.
			if (e.ClickedItem.Tag != null)
			{
				if ((string)e.ClickedItem.Tag == "deselect")
				{
					m_ipm_list.Clear();
				}
				else
				{
					if (((ToolStripMenuItem)e.ClickedItem).Checked == false)
					{
						ToolStripMenuItem item = (ToolStripMenuItem)e.ClickedItem;
						item.Checked = true;
						// The Tag holds the DN, so m_ipm_list keeps DNs in the same form DecodeIPM
						// loads them.
						m_ipm_list.Add(item.Tag);
					}
					else if (((ToolStripMenuItem)e.ClickedItem).Checked == true)
					{
						ToolStripMenuItem item = (ToolStripMenuItem)e.ClickedItem;
						item.Checked = false;
						m_ipm_list.Remove(item.Tag);
					}
				}
			}
			SetModified();
		}

		/// <summary>
		/// Builds the IPM value in the format DecodeIPM reads. Example: mode 2, count 3 and two DNs
		/// give "2:3:DN1;DN2". Mode 2 with no domains selected is written as mode 0.
		/// </summary>
		string GetIPMValue()
		{
			// Used when the mode index is none of 0, 1 or 2. Example: mode 1 with count 4 gives
			// "1:4".
			string value = "0:1";

			if (m_ipm.GetCurSel() == 0)
			{
				value = String.Format("0:{0}", m_ipm_2.Value.ToString());
			}
			else if (m_ipm.GetCurSel() == 1)
			{
				value = String.Format("1:{0}", m_ipm_2.Value.ToString());
			}
			else if (m_ipm.GetCurSel() == 2)
			{
				if (m_ipm_list.Count == 0)
				{
					value = String.Format("0:{0}", m_ipm_2.Value.ToString());
				}
				else
				{
					value = String.Format("2:{0}:", m_ipm_2.Value.ToString());
					for (int i = 0; i < m_ipm_list.Count; i++)
					{
						string s = (string)m_ipm_list[i];
						if (i == 0)
							value = value + s;
						else
							value = value + ";" + s;
					}
				}
			}
			return value;
		}

		#region CheckTLS

		void TLSChanged(object sender, EventArgs e)
		{
			CheckTLS();
			SetModified();
		}

		/// <summary>
		/// Box 2 requires box 1, and boxes 3 and 4 require box 2. Box 4 requires box 3. The second
		/// block runs after the first and has the last word on the Enabled state of boxes 3 and 4.
		/// </summary>
		void CheckTLS()
		{
			// Example: box 1 checked, box 2 unchecked, box 3 checked. The first block enables
			// boxes 2, 3 and 4, and the second block then clears and disables 3 and 4. A stored
			// "YNYY" therefore ends as "YNNN".
			if (m_tls_1.Checked)
			{
				m_tls_2.Enabled = true;
				m_tls_3.Enabled = true;
				if (m_tls_3.Checked)
				{
					m_tls_4.Enabled = true;
				}
				else
				{
					m_tls_4.Enabled = false;
					m_tls_4.Checked = false;
				}
			}
			else
			{
				m_tls_2.Enabled = false;
				m_tls_2.Checked = false;
				m_tls_3.Enabled = false;
				m_tls_4.Enabled = false;
			}
			if (m_tls_2.Checked)
			{
				m_tls_3.Enabled = true;
				m_tls_4.Enabled = true;
				if (m_tls_3.Checked)
				{
					m_tls_4.Enabled = true;
				}
				else
				{
					m_tls_4.Enabled = false;
				}
			}
			else
			{
				// Reached whenever box 2 is unchecked, even if box 1 is checked.
				m_tls_3.Checked = false;
				m_tls_4.Checked = false;
				m_tls_3.Enabled = false;
				m_tls_4.Enabled = false;
			}
		}

		#endregion

		/// <summary>
		/// Stays open when OnApply returned early because of a warning, as Apply is then still
		/// enabled.
		/// </summary>
		void OnOK(object sender, EventArgs e)
		{
			OnApply(sender, e);
			if (m_apply.Enabled)
				return;
			Close();
		}

		/// <summary>
		/// Closes without OnApply, so nothing is written, not even routingList.
		/// </summary>
		void OnCancel(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// An empty list counts as nothing checked.
		/// </summary>
		bool USDNothingChecked()
		{
			foreach (object obj in m_usd_list.Items)
			{
				AddressResolutionItem item = (AddressResolutionItem)obj;
				if( item.Checked )
					return false;
			}
			return true;
		}

		/// <summary>
		/// An empty list counts as all checked, so GetUSDValue returns "~E" for it.
		/// </summary>
		bool USDAllChecked()
		{
			foreach (object obj in m_usd_list.Items)
			{
				AddressResolutionItem item = (AddressResolutionItem)obj;
				if (item.Checked == false)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Only checked trusts count; an unchecked trust row is ignored.
		/// </summary>
		bool USDDomainTrustsExistent()
		{
			foreach (AddressResolutionItem item in m_usd_list.Items)
			{
				if (item.Checked && item.DomainType == DomainType.TypeDomainTrust)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Returns true and warns when the postmaster and the transfer account have the same
		/// sAMAccountName. The account name is taken after "\" or before "@". A name in neither
		/// form, or a postmaster that cannot be opened, skips the check.
		/// </summary>
		private bool CheckPostmasterVsTransferAccount()
        {
            string pom = m_snapinhelper.GetDNComboBoxValue(m_pom);
            // The account comes from the current CRD selection.
            string acc = m_crd_0.GetItem(m_crd_0.GetCurSel()).TextValue;

            string tmp1 = m_snapinhelper.GetAdsiObject().GetPrirozaAttribute("CWD");
            // A CWD value that decodes to a non-empty text without "~" replaces the account taken
            // from the box.
            if (tmp1.Length > 0 && tmp1 != "~E")
            {
                CSVarCrypt encoder = new CSVarCrypt();
                tmp1 = encoder.Decode(tmp1);
            }

            if (tmp1.Length > 0 && !tmp1.Contains("~"))
            {
                string[] parts = tmp1.Split(new String[] { "\r\n", }, StringSplitOptions.RemoveEmptyEntries);

                if (parts.Length > 0)
                    acc = parts[0];
                if (parts.Length > 1)
                {
                    string pass = parts[1];
                }
            }

            // The POM value is used directly as the path of the object to open.
            string samaccountname = pom;
            string pom_name = "";
            string acc_name = "";

            Fadsi2 the_fadsi = new Fadsi2();
            SetADSAuthentication(ref the_fadsi);
            // A POM object that cannot be opened leaves pom_name empty, and the check then passes.
            if (the_fadsi.OpenObject(samaccountname) == true)
            {
                pom_name = the_fadsi.GetAttribute("samAccountName");
                pom_name = pom_name.ToLower();
            }

            if (acc.Contains("\\"))
            {
                acc_name = acc.Split(new String[] { "\\" }, StringSplitOptions.RemoveEmptyEntries)[1];
                acc_name = acc_name.ToLower();
            }
            else if (acc.Contains("@"))
            {
                acc_name = acc.Split(new String[] { "@" }, StringSplitOptions.RemoveEmptyEntries)[0];
                acc_name = acc_name.ToLower();
            }

            // Either name missing means there is nothing to compare.
            if (pom_name == "")
                return false;
            if (acc_name == "")
                return false;

            if (pom_name == acc_name)
            {
                string w_title = m_snapinhelper.GetResourceString("ids_pom_warning");
                string w_text = m_snapinhelper.GetResourceString("ids_pom_warning_2");
                System.Windows.Forms.MessageBox.Show(this, w_text, w_title, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return true;
            }
            return false;
        }
		void OnApply(object sender, EventArgs e)
		{
			string atmp = "";
            int i = 0;
			// An empty search list is refused unless UGC is checked. The search-domain tab is
			// brought to the front so the user sees what needs fixing.
			if (USDNothingChecked() && !m_ugc.Checked)
			{
				// m_tab_5 holds the search-domain list that needs fixing.
				m_tab.SelectedTab = m_tab_5;
				string w_title = m_snapinhelper.GetResourceString("ids_usd_warning");
				string w_text = m_snapinhelper.GetResourceString("ids_usd_warning_2");
				System.Windows.Forms.MessageBox.Show(this, w_text, w_title, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
            }
            // A name clash also stops the apply before anything is collected or written.
            if (CheckPostmasterVsTransferAccount())
                return;
			// Each value enters the collection only when the helper returns non-empty text, so an
			// empty box leaves that attribute as it was.
			atmp=m_snapinhelper.GetDNComboBoxValue(m_pom);
			if(atmp.Length>0)
			{
				m_snapinhelper.AddValueToCollect("POM",atmp);
			}
			atmp=m_snapinhelper.GetDNComboBoxValue(m_omg);
			if(atmp.Length>0)
			{
				m_snapinhelper.AddValueToCollect("OMG",atmp);
			}
			atmp=m_snapinhelper.GetDNComboBoxValue(m_cfi);
			if(atmp.Length>0)
			{
				m_snapinhelper.AddValueToCollect("CFI",atmp);
			}
			atmp=m_snapinhelper.GetDNComboBoxValue(m_cfo);
			if(atmp.Length>0)
			{
				m_snapinhelper.AddValueToCollect("CFO",atmp);
			}
			// PRI, PRO, COC, SHD and EIP use GetComboBoxValue, while the boxes filled with fixed
			// lists use GetListComboBoxValue, matching how the constructor filled them.
			atmp=m_snapinhelper.GetComboBoxValue(m_pri);
			if(atmp.Length>0)
			{
				m_snapinhelper.AddValueToCollect("PRI",atmp);
			}
			atmp=m_snapinhelper.GetComboBoxValue(m_pro);
			if(atmp.Length>0)
			{
				m_snapinhelper.AddValueToCollect("PRO",atmp);
			}
			atmp=m_snapinhelper.GetComboBoxValue(m_coc);
			if(atmp.Length>0)
			{
				m_snapinhelper.AddValueToCollect("COC",atmp);
			}
			atmp=m_snapinhelper.GetListComboBoxValue(m_uir);
			if(atmp.Length>0)
			{
				m_snapinhelper.AddValueToCollect("UIR",atmp);
			}
			atmp=m_snapinhelper.GetListComboBoxValue(m_pim);
			if(atmp.Length>0)
			{
				m_snapinhelper.AddValueToCollect("PIM",atmp);
			}
			atmp=m_snapinhelper.GetListComboBoxValue(m_psm);
			if(atmp.Length>0)
			{
				m_snapinhelper.AddValueToCollect("PSM",atmp);
			}
			atmp=m_snapinhelper.GetComboBoxValue(m_shd);
			if(atmp.Length>0)
			{
				m_snapinhelper.AddValueToCollect("SHD",atmp);
			}
			atmp=m_snapinhelper.GetComboBoxValue(m_eip);
			if(atmp.Length>0)
			{
				m_snapinhelper.AddValueToCollect("EIP",atmp);
			}
			atmp=m_snapinhelper.GetComboBoxValue(m_prt);
			// A port that is not numeric, including an empty one, is saved as 25.
			try
			{
				Convert.ToInt32(atmp);
				if(atmp.Length>0)
				{
					m_snapinhelper.AddValueToCollect("PRT",atmp);
				}
			}
			catch
			{
				m_snapinhelper.AddValueToCollect("PRT","25");
			}
			// atmp still holds the NLM value when the credential step below tests it.
			atmp=m_snapinhelper.GetListComboBoxValue(m_nlm);
			if(atmp.Length>0)
			{
				m_snapinhelper.AddValueToCollect("NLM",atmp);
			}
			// Credentials are written only for authentication modes 1 and 2. In mode 0 the stored
			// CRD value is left as it was.
			if(atmp=="1" || atmp=="2")
			{
				string acc=m_crd_0.GetItem(m_crd_0.GetCurSel()).TextValue;
				string pass=m_password;

				CSVarCrypt encoder = new CSVarCrypt();
				atmp=encoder.Encode( acc + "\r\n" + pass);
				m_snapinhelper.AddValueToCollect("CRD",atmp);
			}
			// EWS is written only when the group was enabled on load.
			if(m_ews0.Enabled)
			{
				if(m_ews1.Checked)
					m_snapinhelper.AddValueToCollect("EWS", "1");
				else
					m_snapinhelper.AddValueToCollect("EWS", "0");
			}
			atmp=m_snapinhelper.GetComboBoxValue(m_ump);
			if(atmp.Length>0)
			{
				// The UMP value always gets the ".mcss" suffix, except for "~E".
				if (atmp.Contains(".mcss") == false && atmp != "~E")
					atmp += ".mcss";
				m_snapinhelper.AddValueToCollect("UMP",atmp);
			}
			// Each check box value is written only when the helper returns text for it.
			atmp=m_snapinhelper.GetCheckBoxValue(m_mca);
			if(atmp.Length>0)
			{
				m_snapinhelper.AddValueToCollect("MCA",atmp);
			}
			atmp=m_snapinhelper.GetCheckBoxValue(m_mcp);
			if(atmp.Length>0)
			{
				m_snapinhelper.AddValueToCollect("MCP",atmp);
			}
			// GetIPMValue always returns text, so IPM is written on every apply.
			atmp = GetIPMValue();
			if (atmp.Length > 0)
			{
				m_snapinhelper.AddValueToCollect("IPM", atmp);
			}
			// An unchecked PFS is stored as "~E"; a checked one with no folder chosen is stored as
			// "1".
			if (m_pfs.Checked == true)
			{
				atmp = m_snapinhelper.GetComboBoxValue(m_pfs_1);
				if( atmp == "~E")
					atmp = "1";
				m_snapinhelper.AddValueToCollect("PFS", atmp);
			}
			else
			{
				m_snapinhelper.AddValueToCollect("PFS", "~E");
			}

			// UMC
			atmp = m_snapinhelper.GetUMCValue(m_ump_1, m_ump_1_1, m_ump_1_2, m_ump_2, m_ump_2_1,
				m_ump_2_2, m_ump_3, m_ump_3_1);
			// Written only when the helper builds a non-empty schedule value from the three
			// options.
			if (atmp.Length > 0)
			{
				m_snapinhelper.AddValueToCollect("UMC", atmp);
			}
			// ~UMC


			// TLS Options
			if (m_tls_1.Enabled)
			{
				// Four Y/N characters in box order, the reverse of SetTLSCheckboxes. Example:
				// boxes 1 and 2 checked give "YYNN".
				atmp = "";
				if (m_tls_1.Checked) atmp += "Y"; else atmp += "N";
				if (m_tls_2.Checked) atmp += "Y"; else atmp += "N";
				if (m_tls_3.Checked) atmp += "Y"; else atmp += "N";
				if (m_tls_4.Checked) atmp += "Y"; else atmp += "N";
				m_snapinhelper.AddValueToCollect("TLS", atmp);
			}
			// ~TLS Options



			// Address Space
			if (m_no_routinglist_access == false)
			{
				// A new Fadsi2 with the current credentials is used, not the one opened when
				// loading.
				Fadsi2 the_fadsi = new Fadsi2();
				SetADSAuthentication(ref the_fadsi);
				if( the_fadsi.OpenObject(m_objpath) == true)
				{
					// routingList is written straight to the directory here, not through the
					// helper's collection. It is saved even when SaveCollection below does not
					// run.
					string[] routinglist = new string[m_space_list.Items.Count];
					// Uses the counter i declared at the top of the method.
					for (i = 0; i < m_space_list.Items.Count; i++)
					{
						AddressSpaceItem item = (AddressSpaceItem)m_space_list.Items[i];
						if (item != null)
						{
							// Organization-type entries are stored as "TYPE:address;cost". All
							// other entries get a "Local:" prefix.
							if (item.Type == AddressSpaceType.AddrTypeOrganization)
							{
								// Example: a FAX row with address * and cost 1 is written as
								// "FAX:*;1".
								routinglist[i] = item.AddressType.ToUpper() + ":" + item.Address + ";" + item.Cost.ToString();
							}
							else
							{
								routinglist[i] = "Local:" + item.AddressType.ToUpper() + ":" + item.Address + ";" + item.Cost.ToString();
							}
						}
						else
						{
							routinglist[i] = "";
						}
					}
					// The values are logged only when the write succeeds.
					if (the_fadsi.SetMultiValueAttributes("routingList", routinglist) == true)
					{
						int counter = 1;
						m_snapinhelper.Log("Address Spave Values saved:");
						foreach(string s in routinglist)
						{
							m_snapinhelper.Log(string.Format("Address Space Value #{0} --> {1}", counter, s));
							counter++;
						}
					}
				}
				else
				{
					m_snapinhelper.Log("Address Space: The Object Path '" + m_objpath + "' cannot be opened.");
				}
			}
			else
			{
				m_snapinhelper.Log("Address Space: Routing list will be ignored due to error detection.");
			}

			// translation
			atmp = m_tdm.Text;
			// An empty box is written as "~E".
			if (atmp.Length == 0) atmp = "~E";
			m_snapinhelper.AddValueToCollect("TDM", atmp);

			// UIS
			atmp = "0";
			// UIS is always written, as "1" or "0".
			if (m_uis.Checked)
				atmp = "1";
			m_snapinhelper.AddValueToCollect("UIS", atmp);

			// Written on every apply once the defaults were read. OnClickUIS may have cleared it
			// before this point.
			if (m_srs_collection != null)
				m_snapinhelper.AddValueToCollect("SRS", m_srs_collection.EncodedSRS);

			// Address Resolution
			atmp = GetUSDValue();
			// USD is always written, as "~E" when no explicit list is needed.
			m_snapinhelper.AddValueToCollect("USD", atmp);
			//~USD

			// UGC
			atmp = m_snapinhelper.GetCheckBoxValue(m_ugc);
			// An empty check box value becomes "0".
			if (atmp.Length == 0)
			{
				atmp = "0";
			}
			m_snapinhelper.AddValueToCollect("UGC", atmp);



			// The collected values are saved only when something was changed. OK on an unchanged
			// dialog therefore writes nothing except routingList.
			if (m_apply.Enabled == true)
				m_snapinhelper.SaveCollection();

			// Reached on every path that did not return early, so OnOK closes after it.
			ResetModified();
		}

		/// <summary>
		/// Returns "~E" when every entry is checked and no checked trust exists, or when nothing is
		/// checked. Otherwise it returns the checked paths joined with ";" in list order, which is
		/// the order the up and down buttons set.
		/// </summary>
		string GetUSDValue()
		{
			string val = "";

			// Example: row A checked, domain B unchecked and trust T checked give "A-path;T-path".
			// All rows checked with no trust give "~E".
			if (USDAllChecked() && !USDDomainTrustsExistent())
				return "~E";
			if (USDNothingChecked())
				return "~E";

			for (int i = 0; i < m_usd_list.Items.Count; i++)
			{
				AddressResolutionItem item = (AddressResolutionItem)m_usd_list.Items[i];

				if (item != null)
				{
					if (item.Checked)
					{
						if (val.Length > 0)
						{
							val = val + ";" + item.Path;
						}
						else
						{
							val = item.Path;
						}
					}
				}
			}

			// A final fallback; the checks above already return "~E" when nothing is checked.
			if (val.Length == 0)
				val = "~E";

			return val;
		}

		void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview is on, so the form sees Ctrl+F5 before the focused control does.
			if (e.Control && e.KeyCode == Keys.F5)
			{
				OnCtrlF5();
			}
		}

		void OnCtrlF5()
		{
			// Shares the helper, the credentials and the domain list with the extended dialog.
			// This dialog is marked modified afterwards, whatever was done there.
			UMSConnectorEx form = new UMSConnectorEx(m_commonname, m_snapinhelper);
			form.setADSCredentials(m_ads_username, m_ads_password, m_dclist, m_ads_port);
			form.ADSDomainList = m_domainlist;
			form.ShowDialog(this);
			SetModified();
		}

		/// <summary>
		/// Closing waits for the domain worker to finish, because its completion handler writes to
		/// the form's controls. The search tab is shown so that the wait panel is visible
		/// meanwhile.
		/// </summary>
		void OnDialogClosing(object sender, FormClosingEventArgs e)
		{
			if (m_usd_worker != null)
			{
				if (m_usd_worker.IsBusy == true)
				{
					// Index 4 is m_tab_5, the fifth tab added.
					m_tab.SelectedIndex = 4;
				}
				// IsBusy turns false only when the completion is delivered on the UI thread, so
				// the loop has to pump messages with DoEvents.
				while (m_usd_worker.IsBusy == true)
				{
					Application.DoEvents();
				}
			}
		}

		void OnReplicateMetacache(object sender, EventArgs e)
		{

		}

		void OnHelp(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Disposes the components container, which owns iList.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Window Forms

		private System.Windows.Forms.TabControl m_tab;
		private System.Windows.Forms.TabPage m_tab_1;
		private System.Windows.Forms.TabPage m_tab_2;
		private System.Windows.Forms.TabPage m_tab_3;
		private System.Windows.Forms.TabPage m_tab_4;
		/// <summary>
		/// Search-domain tab; OnApply and OnDialogClosing bring it to the front.
		/// </summary>
		private System.Windows.Forms.TabPage m_tab_5;
		private System.Windows.Forms.Label m_headline_1;
		private System.Windows.Forms.PictureBox m_pic_1;
		private System.Windows.Forms.PictureBox m_line1;
		private System.Windows.Forms.Label m_label_pro;
		private System.Windows.Forms.Label m_label_pri;
		private System.Windows.Forms.Label m_label_cfo;
		private System.Windows.Forms.Label m_label_cfi;
		private System.Windows.Forms.Label m_label_pom;
		private System.Windows.Forms.Button m_ok;
		private System.Windows.Forms.Button m_cancel;
		/// <summary>
		/// Its Enabled state is the dialog's modified flag.
		/// </summary>
		private System.Windows.Forms.Button m_apply;
		private System.Windows.Forms.Button m_brs_pro;
		private System.Windows.Forms.Button m_brs_pri;
		private System.Windows.Forms.Button m_brs_cfo;
		private System.Windows.Forms.Button m_brs_cfi;
		private System.Windows.Forms.Button m_brs_pom;
		private System.Windows.Forms.Label m_label_coc;
		private System.Windows.Forms.Label m_label_crd_0;
		private System.Windows.Forms.Label m_label_crd_1;
		private System.Windows.Forms.Label m_label_prt;
		private System.Windows.Forms.Label m_label_msx;
		private System.Windows.Forms.PictureBox m_line2;
		private System.Windows.Forms.Label m_headline_2;
		private System.Windows.Forms.PictureBox m_pic_2;
		private System.Windows.Forms.PictureBox m_line3;
		private System.Windows.Forms.Label m_headline_3;
		private System.Windows.Forms.PictureBox m_pic_3;
		private System.Windows.Forms.PictureBox m_line4;
		private System.Windows.Forms.Label m_headline_4;
		private System.Windows.Forms.PictureBox m_pic_4;
		private System.Windows.Forms.PictureBox m_line5;
		private System.Windows.Forms.Label m_headline_5;
		private System.Windows.Forms.PictureBox m_pic_5;
		private System.Windows.Forms.ListView m_space_list;
		private System.Windows.Forms.Label m_desc_1;
		private System.Windows.Forms.ImageList iList;
		private System.Windows.Forms.ListView m_usd_list;
		private System.Windows.Forms.ColumnHeader m_dom;
		private System.Windows.Forms.ColumnHeader m_dom_type;
		private System.Windows.Forms.ToolStrip m_addresses;
		private System.Windows.Forms.ToolStripButton m_space_add;
		private System.Windows.Forms.ToolStripButton m_space_mod;
		private System.Windows.Forms.ToolStripButton m_space_remove;
		private System.Windows.Forms.ToolStripButton toolStripButton4;
		private System.Windows.Forms.ToolStripButton toolStripButton5;
		private System.Windows.Forms.ToolStripButton toolStripButton6;
		private System.Windows.Forms.ToolStrip m_adr_resolve_strip;
		private System.Windows.Forms.ToolStripButton m_resolution_up;
		private System.Windows.Forms.ToolStripButton m_resolution_dn;
		private System.Windows.Forms.Label m_desc_2;
		private fenrilin.SnapInCombobox m_coc;
		private fenrilin.SnapInCombobox m_pro;
		private fenrilin.SnapInCombobox m_pri;
		private fenrilin.SnapInCombobox m_cfo;
		private fenrilin.SnapInCombobox m_cfi;
		private fenrilin.SnapInCombobox m_pom;
		private fenrilin.SnapInCombobox m_crd_0;
		/// <summary>
		/// Shows only the placeholder; the real password is held in m_password.
		/// </summary>
		private System.Windows.Forms.TextBox m_crd_1;
		private fenrilin.SnapInCombobox m_prt;
		private System.Windows.Forms.Button m_help;
		private System.Windows.Forms.ColumnHeader m_addr_type;
		private System.Windows.Forms.ColumnHeader m_addr_addr;
		private System.Windows.Forms.ColumnHeader m_addr_cost;
		private System.Windows.Forms.Label m_label_auth;
		private System.Windows.Forms.Button m_brs_crd;
		private System.Windows.Forms.Label m_label_ump;
		private System.Windows.Forms.RadioButton m_ump_3;
		private System.Windows.Forms.RadioButton m_ump_2;
		private System.Windows.Forms.RadioButton m_ump_1;
		private System.Windows.Forms.Label m_label_repl;
		private System.Windows.Forms.Button m_brs_pfs;
		private fenrilin.SnapInCombobox m_pfs_1;
		private System.Windows.Forms.CheckBox m_pfs;
		private System.Windows.Forms.CheckBox m_mcp;
		private System.Windows.Forms.CheckBox m_mca;
		private fenrilin.SnapInCombobox m_ump;
		private System.Windows.Forms.Label m_hour_2;
		private System.Windows.Forms.Label m_hour_1;
		private System.Windows.Forms.DateTimePicker m_ump_3_1;
		private System.Windows.Forms.DateTimePicker m_ump_2_2;
		private System.Windows.Forms.DateTimePicker m_ump_1_2;
		private System.Windows.Forms.Label m_hour_3;
		private System.Windows.Forms.ComboBox m_ump_2_1;
		private System.Windows.Forms.ComboBox m_ump_1_1;
		private System.Windows.Forms.CheckBox m_ugc;
		private System.Windows.Forms.Label m_label_shd;
		private fenrilin.SnapInCombobox m_shd;
		private System.Windows.Forms.Button m_brs_tdm;
		private System.Windows.Forms.TextBox m_tdm;
		private System.Windows.Forms.Label m_label_tdm;
		private System.Windows.Forms.CheckBox m_uis;
		private System.Windows.Forms.Label m_label_eip;
		private fenrilin.SnapInCombobox m_eip;
		private fenrilin.SnapInCombobox m_uir;
		private System.Windows.Forms.Label m_label_uir;
		private System.Windows.Forms.Label m_ipm_label;
		/// <summary>
		/// Count for IPM, limited to 1 to 20 in the constructor and written as the second IPM part.
		/// </summary>
		private System.Windows.Forms.NumericUpDown m_ipm_2;
		/// <summary>
		/// Opens the IPM domain menu below itself.
		/// </summary>
		private System.Windows.Forms.Button m_ipm_1;
		private System.Windows.Forms.Label m_ipm_label_2;
		private fenrilin.SnapInCombobox m_ipm;
		/// <summary>
		/// Covers the search-domain tab until a domain list has been filled in.
		/// </summary>
		private Panel m_wait_panel;
		private ProgressBar progressBar1;
		private Label m_search_text;
		private Label m_label_tls;
		private CheckBox m_tls_2;
		private CheckBox m_tls_3;
		private CheckBox m_tls_1;
		private CheckBox m_tls_4;
		private Label m_label_ews;
		private RadioButton m_ews1;
		private RadioButton m_ews0;
		private ToolStripButton m_add_domain;
        private ToolStripButton m_remove_domain;
        private PictureBox pictureBox2;
		private fenrilin.SnapInCombobox m_nlm;
		private fenrilin.SnapInCombobox m_msx;
		private PictureBox pictureBox1;
		private fenrilin.SnapInCombobox m_psm;
		private fenrilin.SnapInCombobox m_pim;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private fenrilin.SnapInCombobox m_omg;
		private System.Windows.Forms.Button m_brs_omg;
		private System.Windows.Forms.Label m_label_omg;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Builds every control and takes texts, sizes and positions from the form's resources
		/// through ApplyResources. It also wires the handlers: snap-in boxes' OnModified goes to
		/// OnSelChange except m_ipm's, which goes to OnIPMSelchange, and the schedule and option
		/// boxes' Click goes to OnCheckBoxChange. The TLS boxes go to TLSChanged, and the password
		/// box's TextChanged, Enter and Leave go to the three password handlers. FormClosing goes
		/// to OnDialogClosing.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UMSConnector));
			this.m_tab = new System.Windows.Forms.TabControl();
			this.m_tab_1 = new System.Windows.Forms.TabPage();
			this.m_omg = new fenrilin.SnapInCombobox();
			this.m_brs_omg = new System.Windows.Forms.Button();
			this.m_label_omg = new System.Windows.Forms.Label();
			this.m_psm = new fenrilin.SnapInCombobox();
			this.m_pim = new fenrilin.SnapInCombobox();
			this.label3 = new System.Windows.Forms.Label();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.label2 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.m_uir = new fenrilin.SnapInCombobox();
			this.m_label_uir = new System.Windows.Forms.Label();
			this.m_coc = new fenrilin.SnapInCombobox();
			this.m_pro = new fenrilin.SnapInCombobox();
			this.m_pri = new fenrilin.SnapInCombobox();
			this.m_cfo = new fenrilin.SnapInCombobox();
			this.m_cfi = new fenrilin.SnapInCombobox();
			this.m_pom = new fenrilin.SnapInCombobox();
			this.m_brs_pro = new System.Windows.Forms.Button();
			this.m_brs_pri = new System.Windows.Forms.Button();
			this.m_brs_cfo = new System.Windows.Forms.Button();
			this.m_brs_cfi = new System.Windows.Forms.Button();
			this.m_brs_pom = new System.Windows.Forms.Button();
			this.m_label_coc = new System.Windows.Forms.Label();
			this.m_label_pro = new System.Windows.Forms.Label();
			this.m_label_pri = new System.Windows.Forms.Label();
			this.m_label_cfo = new System.Windows.Forms.Label();
			this.m_label_cfi = new System.Windows.Forms.Label();
			this.m_label_pom = new System.Windows.Forms.Label();
			this.m_line1 = new System.Windows.Forms.PictureBox();
			this.m_headline_1 = new System.Windows.Forms.Label();
			this.m_pic_1 = new System.Windows.Forms.PictureBox();
			this.m_tab_2 = new System.Windows.Forms.TabPage();
			this.m_msx = new fenrilin.SnapInCombobox();
			this.m_nlm = new fenrilin.SnapInCombobox();
			this.m_ews1 = new System.Windows.Forms.RadioButton();
			this.m_ews0 = new System.Windows.Forms.RadioButton();
			this.m_label_ews = new System.Windows.Forms.Label();
			this.m_tls_4 = new System.Windows.Forms.CheckBox();
			this.m_tls_2 = new System.Windows.Forms.CheckBox();
			this.m_tls_3 = new System.Windows.Forms.CheckBox();
			this.m_tls_1 = new System.Windows.Forms.CheckBox();
			this.m_label_tls = new System.Windows.Forms.Label();
			this.m_label_eip = new System.Windows.Forms.Label();
			this.m_label_shd = new System.Windows.Forms.Label();
			this.m_brs_crd = new System.Windows.Forms.Button();
			this.m_label_auth = new System.Windows.Forms.Label();
			this.m_crd_1 = new System.Windows.Forms.TextBox();
			this.m_label_crd_0 = new System.Windows.Forms.Label();
			this.m_label_crd_1 = new System.Windows.Forms.Label();
			this.m_label_prt = new System.Windows.Forms.Label();
			this.m_label_msx = new System.Windows.Forms.Label();
			this.m_line2 = new System.Windows.Forms.PictureBox();
			this.m_headline_2 = new System.Windows.Forms.Label();
			this.m_pic_2 = new System.Windows.Forms.PictureBox();
			this.m_eip = new fenrilin.SnapInCombobox();
			this.m_shd = new fenrilin.SnapInCombobox();
			this.m_crd_0 = new fenrilin.SnapInCombobox();
			this.m_prt = new fenrilin.SnapInCombobox();
			this.m_tab_3 = new System.Windows.Forms.TabPage();
			this.m_ipm = new fenrilin.SnapInCombobox();
			this.m_ipm_label_2 = new System.Windows.Forms.Label();
			this.m_ipm_label = new System.Windows.Forms.Label();
			this.m_ipm_2 = new System.Windows.Forms.NumericUpDown();
			this.m_ipm_1 = new System.Windows.Forms.Button();
			this.m_ump_2_1 = new System.Windows.Forms.ComboBox();
			this.m_ump_1_1 = new System.Windows.Forms.ComboBox();
			this.m_hour_3 = new System.Windows.Forms.Label();
			this.m_hour_2 = new System.Windows.Forms.Label();
			this.m_hour_1 = new System.Windows.Forms.Label();
			this.m_ump_3_1 = new System.Windows.Forms.DateTimePicker();
			this.m_ump_2_2 = new System.Windows.Forms.DateTimePicker();
			this.m_ump_1_2 = new System.Windows.Forms.DateTimePicker();
			this.m_ump_3 = new System.Windows.Forms.RadioButton();
			this.m_ump_2 = new System.Windows.Forms.RadioButton();
			this.m_ump_1 = new System.Windows.Forms.RadioButton();
			this.m_label_repl = new System.Windows.Forms.Label();
			this.m_brs_pfs = new System.Windows.Forms.Button();
			this.m_pfs = new System.Windows.Forms.CheckBox();
			this.m_mcp = new System.Windows.Forms.CheckBox();
			this.m_mca = new System.Windows.Forms.CheckBox();
			this.m_label_ump = new System.Windows.Forms.Label();
			this.m_line3 = new System.Windows.Forms.PictureBox();
			this.m_headline_3 = new System.Windows.Forms.Label();
			this.m_pic_3 = new System.Windows.Forms.PictureBox();
			this.m_pfs_1 = new fenrilin.SnapInCombobox();
			this.m_ump = new fenrilin.SnapInCombobox();
			this.m_tab_4 = new System.Windows.Forms.TabPage();
			this.m_uis = new System.Windows.Forms.CheckBox();
			this.m_brs_tdm = new System.Windows.Forms.Button();
			this.m_tdm = new System.Windows.Forms.TextBox();
			this.m_label_tdm = new System.Windows.Forms.Label();
			this.m_addresses = new System.Windows.Forms.ToolStrip();
			this.m_space_add = new System.Windows.Forms.ToolStripButton();
			this.m_space_mod = new System.Windows.Forms.ToolStripButton();
			this.m_space_remove = new System.Windows.Forms.ToolStripButton();
			this.m_space_list = new System.Windows.Forms.ListView();
			this.m_addr_type = new System.Windows.Forms.ColumnHeader();
			this.m_addr_addr = new System.Windows.Forms.ColumnHeader();
			this.m_addr_cost = new System.Windows.Forms.ColumnHeader();
			this.m_desc_1 = new System.Windows.Forms.Label();
			this.m_line4 = new System.Windows.Forms.PictureBox();
			this.m_headline_4 = new System.Windows.Forms.Label();
			this.m_pic_4 = new System.Windows.Forms.PictureBox();
			this.m_tab_5 = new System.Windows.Forms.TabPage();
			this.m_wait_panel = new System.Windows.Forms.Panel();
			this.m_search_text = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.m_ugc = new System.Windows.Forms.CheckBox();
			this.m_desc_2 = new System.Windows.Forms.Label();
			this.m_usd_list = new System.Windows.Forms.ListView();
			this.m_dom = new System.Windows.Forms.ColumnHeader();
			this.m_dom_type = new System.Windows.Forms.ColumnHeader();
			this.m_adr_resolve_strip = new System.Windows.Forms.ToolStrip();
			this.m_add_domain = new System.Windows.Forms.ToolStripButton();
			this.m_remove_domain = new System.Windows.Forms.ToolStripButton();
			this.m_resolution_up = new System.Windows.Forms.ToolStripButton();
			this.m_resolution_dn = new System.Windows.Forms.ToolStripButton();
			this.m_line5 = new System.Windows.Forms.PictureBox();
			this.m_headline_5 = new System.Windows.Forms.Label();
			this.m_pic_5 = new System.Windows.Forms.PictureBox();
			this.iList = new System.Windows.Forms.ImageList(this.components);
			this.m_ok = new System.Windows.Forms.Button();
			this.m_cancel = new System.Windows.Forms.Button();
			this.m_apply = new System.Windows.Forms.Button();
			this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
			this.m_help = new System.Windows.Forms.Button();
			this.m_tab.SuspendLayout();
			this.m_tab_1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_line1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_1)).BeginInit();
			this.m_tab_2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_line2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_2)).BeginInit();
			this.m_tab_3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_ipm_2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_line3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_3)).BeginInit();
			this.m_tab_4.SuspendLayout();
			this.m_addresses.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_line4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_4)).BeginInit();
			this.m_tab_5.SuspendLayout();
			this.m_wait_panel.SuspendLayout();
			this.m_adr_resolve_strip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_line5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_5)).BeginInit();
			this.SuspendLayout();
			// 
			// m_tab
			// 
			this.m_tab.Controls.Add(this.m_tab_1);
			this.m_tab.Controls.Add(this.m_tab_2);
			this.m_tab.Controls.Add(this.m_tab_3);
			this.m_tab.Controls.Add(this.m_tab_4);
			this.m_tab.Controls.Add(this.m_tab_5);
			resources.ApplyResources(this.m_tab, "m_tab");
			this.m_tab.Multiline = true;
			this.m_tab.Name = "m_tab";
			this.m_tab.SelectedIndex = 0;
			this.m_tab.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
			this.m_tab.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			// 
			// m_tab_1
			// 
			this.m_tab_1.Controls.Add(this.m_omg);
			this.m_tab_1.Controls.Add(this.m_brs_omg);
			this.m_tab_1.Controls.Add(this.m_label_omg);
			this.m_tab_1.Controls.Add(this.m_psm);
			this.m_tab_1.Controls.Add(this.m_pim);
			this.m_tab_1.Controls.Add(this.label3);
			this.m_tab_1.Controls.Add(this.pictureBox2);
			this.m_tab_1.Controls.Add(this.label2);
			this.m_tab_1.Controls.Add(this.pictureBox1);
			this.m_tab_1.Controls.Add(this.m_uir);
			this.m_tab_1.Controls.Add(this.m_label_uir);
			this.m_tab_1.Controls.Add(this.m_coc);
			this.m_tab_1.Controls.Add(this.m_pro);
			this.m_tab_1.Controls.Add(this.m_pri);
			this.m_tab_1.Controls.Add(this.m_cfo);
			this.m_tab_1.Controls.Add(this.m_cfi);
			this.m_tab_1.Controls.Add(this.m_pom);
			this.m_tab_1.Controls.Add(this.m_brs_pro);
			this.m_tab_1.Controls.Add(this.m_brs_pri);
			this.m_tab_1.Controls.Add(this.m_brs_cfo);
			this.m_tab_1.Controls.Add(this.m_brs_cfi);
			this.m_tab_1.Controls.Add(this.m_brs_pom);
			this.m_tab_1.Controls.Add(this.m_label_coc);
			this.m_tab_1.Controls.Add(this.m_label_pro);
			this.m_tab_1.Controls.Add(this.m_label_pri);
			this.m_tab_1.Controls.Add(this.m_label_cfo);
			this.m_tab_1.Controls.Add(this.m_label_cfi);
			this.m_tab_1.Controls.Add(this.m_label_pom);
			this.m_tab_1.Controls.Add(this.m_line1);
			this.m_tab_1.Controls.Add(this.m_headline_1);
			this.m_tab_1.Controls.Add(this.m_pic_1);
			resources.ApplyResources(this.m_tab_1, "m_tab_1");
			this.m_tab_1.Name = "m_tab_1";
			this.m_tab_1.UseVisualStyleBackColor = true;
			// 
			// m_omg
			// 
			resources.ApplyResources(this.m_omg, "m_omg");
			this.m_omg.DefaultIndex = 0;
			this.m_omg.EmptyIndex = 0;
			this.m_omg.MaxEntries = 0;
			this.m_omg.Name = "m_omg";
			this.m_omg.ReadOnly = false;
			this.m_omg.Short = false;
			this.m_omg.OnModified += new System.EventHandler(this.OnSelChange);
			// 
			// m_brs_omg
			// 
			resources.ApplyResources(this.m_brs_omg, "m_brs_omg");
			this.m_brs_omg.Name = "m_brs_omg";
			this.m_brs_omg.UseVisualStyleBackColor = true;
			this.m_brs_omg.Click += new System.EventHandler(this.OnBrsOMG);
			// 
			// m_label_omg
			// 
			resources.ApplyResources(this.m_label_omg, "m_label_omg");
			this.m_label_omg.Name = "m_label_omg";
			// 
			// m_psm
			// 
            resources.ApplyResources(this.m_psm, "m_psm");
			this.m_psm.DefaultIndex = 0;
			this.m_psm.EmptyIndex = 0;
			this.m_psm.MaxEntries = 0;
			this.m_psm.Name = "m_psm";
			this.m_psm.ReadOnly = false;
			this.m_psm.Short = false;
			this.m_psm.OnModified += new System.EventHandler(this.OnSelChange);
			// 
			// m_pim
			// 
            resources.ApplyResources(this.m_pim, "m_pim");
			this.m_pim.DefaultIndex = 0;
			this.m_pim.EmptyIndex = 0;
			this.m_pim.MaxEntries = 0;
			this.m_pim.Name = "m_pim";
			this.m_pim.ReadOnly = false;
			this.m_pim.Short = false;
			this.m_pim.OnModified += new System.EventHandler(this.OnSelChange);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image  = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
			resources.ApplyResources(this.pictureBox2, "pictureBox2");
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.TabStop = false;
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image  = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// m_uir
			// 
			resources.ApplyResources(this.m_uir, "m_uir");
			this.m_uir.DefaultIndex = 0;
			this.m_uir.EmptyIndex = 0;
			this.m_uir.MaxEntries = 0;
			this.m_uir.Name = "m_uir";
			this.m_uir.ReadOnly = false;
			this.m_uir.Short = false;
			this.m_uir.OnModified += new System.EventHandler(this.OnSelChange);
			// 
			// m_label_uir
			// 
			resources.ApplyResources(this.m_label_uir, "m_label_uir");
			this.m_label_uir.Name = "m_label_uir";
			// 
			// m_coc
			// 
            resources.ApplyResources(this.m_coc, "m_coc");
			this.m_coc.DefaultIndex = 0;
			this.m_coc.EmptyIndex = 0;
			this.m_coc.MaxEntries = 0;
			this.m_coc.Name = "m_coc";
			this.m_coc.ReadOnly = false;
			this.m_coc.Short = false;
			this.m_coc.OnModified += new System.EventHandler(this.OnSelChange);
			// 
			// m_pro
			// 
            resources.ApplyResources(this.m_pro, "m_pro");
			this.m_pro.DefaultIndex = 0;
			this.m_pro.EmptyIndex = 0;
			this.m_pro.MaxEntries = 0;
			this.m_pro.Name = "m_pro";
			this.m_pro.ReadOnly = false;
			this.m_pro.Short = false;
			this.m_pro.OnModified += new System.EventHandler(this.OnSelChange);
			// 
			// m_pri
			// 
            resources.ApplyResources(this.m_pri, "m_pri");
			this.m_pri.DefaultIndex = 0;
			this.m_pri.EmptyIndex = 0;
			this.m_pri.MaxEntries = 0;
			this.m_pri.Name = "m_pri";
			this.m_pri.ReadOnly = false;
			this.m_pri.Short = false;
			this.m_pri.OnModified += new System.EventHandler(this.OnSelChange);
			// 
			// m_cfo
			// 
            resources.ApplyResources(this.m_cfo, "m_cfo");
			this.m_cfo.DefaultIndex = 0;
			this.m_cfo.EmptyIndex = 0;
			this.m_cfo.MaxEntries = 0;
			this.m_cfo.Name = "m_cfo";
			this.m_cfo.ReadOnly = false;
			this.m_cfo.Short = false;
			this.m_cfo.OnModified += new System.EventHandler(this.OnSelChange);
			// 
			// m_cfi
			// 
            resources.ApplyResources(this.m_cfi, "m_cfi");
			this.m_cfi.DefaultIndex = 0;
			this.m_cfi.EmptyIndex = 0;
			this.m_cfi.MaxEntries = 0;
			this.m_cfi.Name = "m_cfi";
			this.m_cfi.ReadOnly = false;
			this.m_cfi.Short = false;
			this.m_cfi.OnModified += new System.EventHandler(this.OnSelChange);
			// 
			// m_pom
			// 
            resources.ApplyResources(this.m_pom, "m_pom");
			this.m_pom.DefaultIndex = 0;
			this.m_pom.EmptyIndex = 0;
			this.m_pom.MaxEntries = 0;
			this.m_pom.Name = "m_pom";
			this.m_pom.ReadOnly = false;
			this.m_pom.Short = false;
			this.m_pom.OnModified += new System.EventHandler(this.OnSelChange);
			// 
			// m_brs_pro
			// 
			resources.ApplyResources(this.m_brs_pro, "m_brs_pro");
			this.m_brs_pro.Name = "m_brs_pro";
			this.m_brs_pro.UseVisualStyleBackColor = true;
			this.m_brs_pro.Click += new System.EventHandler(this.OnBrsPRO);
			// 
			// m_brs_pri
			// 
			resources.ApplyResources(this.m_brs_pri, "m_brs_pri");
			this.m_brs_pri.Name = "m_brs_pri";
			this.m_brs_pri.UseVisualStyleBackColor = true;
			this.m_brs_pri.Click += new System.EventHandler(this.OnBrsPRI);
			// 
			// m_brs_cfo
			// 
			resources.ApplyResources(this.m_brs_cfo, "m_brs_cfo");
			this.m_brs_cfo.Name = "m_brs_cfo";
			this.m_brs_cfo.UseVisualStyleBackColor = true;
			this.m_brs_cfo.Click += new System.EventHandler(this.OnBrsCFO);
			// 
			// m_brs_cfi
			// 
			resources.ApplyResources(this.m_brs_cfi, "m_brs_cfi");
			this.m_brs_cfi.Name = "m_brs_cfi";
			this.m_brs_cfi.UseVisualStyleBackColor = true;
			this.m_brs_cfi.Click += new System.EventHandler(this.OnBrsCFI);
			// 
			// m_brs_pom
			// 
			resources.ApplyResources(this.m_brs_pom, "m_brs_pom");
			this.m_brs_pom.Name = "m_brs_pom";
			this.m_brs_pom.UseVisualStyleBackColor = true;
			this.m_brs_pom.Click += new System.EventHandler(this.OnBrsPOM);
			// 
			// m_label_coc
			// 
			resources.ApplyResources(this.m_label_coc, "m_label_coc");
			this.m_label_coc.Name = "m_label_coc";
			// 
			// m_label_pro
			// 
			resources.ApplyResources(this.m_label_pro, "m_label_pro");
			this.m_label_pro.Name = "m_label_pro";
			// 
			// m_label_pri
			// 
			resources.ApplyResources(this.m_label_pri, "m_label_pri");
			this.m_label_pri.Name = "m_label_pri";
			// 
			// m_label_cfo
			// 
			resources.ApplyResources(this.m_label_cfo, "m_label_cfo");
			this.m_label_cfo.Name = "m_label_cfo";
			// 
			// m_label_cfi
			// 
			resources.ApplyResources(this.m_label_cfi, "m_label_cfi");
			this.m_label_cfi.Name = "m_label_cfi";
			// 
			// m_label_pom
			// 
			resources.ApplyResources(this.m_label_pom, "m_label_pom");
			this.m_label_pom.Name = "m_label_pom";
			// 
			// m_line1
			// 
			this.m_line1.Image  = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
			resources.ApplyResources(this.m_line1, "m_line1");
			this.m_line1.Name = "m_line1";
			this.m_line1.TabStop = false;
			// 
			// m_headline_1
			// 
			resources.ApplyResources(this.m_headline_1, "m_headline_1");
			this.m_headline_1.Name = "m_headline_1";
			// 
			// m_pic_1
			// 
			this.m_pic_1.Image  = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_FAX;
			resources.ApplyResources(this.m_pic_1, "m_pic_1");
			this.m_pic_1.Name = "m_pic_1";
			this.m_pic_1.TabStop = false;
			// 
			// m_tab_2
			// 
			this.m_tab_2.Controls.Add(this.m_msx);
			this.m_tab_2.Controls.Add(this.m_nlm);
			this.m_tab_2.Controls.Add(this.m_ews1);
			this.m_tab_2.Controls.Add(this.m_ews0);
			this.m_tab_2.Controls.Add(this.m_label_ews);
			this.m_tab_2.Controls.Add(this.m_tls_4);
			this.m_tab_2.Controls.Add(this.m_tls_2);
			this.m_tab_2.Controls.Add(this.m_tls_3);
			this.m_tab_2.Controls.Add(this.m_tls_1);
			this.m_tab_2.Controls.Add(this.m_label_tls);
			this.m_tab_2.Controls.Add(this.m_label_eip);
			this.m_tab_2.Controls.Add(this.m_label_shd);
			this.m_tab_2.Controls.Add(this.m_brs_crd);
			this.m_tab_2.Controls.Add(this.m_label_auth);
			this.m_tab_2.Controls.Add(this.m_crd_1);
			this.m_tab_2.Controls.Add(this.m_label_crd_0);
			this.m_tab_2.Controls.Add(this.m_label_crd_1);
			this.m_tab_2.Controls.Add(this.m_label_prt);
			this.m_tab_2.Controls.Add(this.m_label_msx);
			this.m_tab_2.Controls.Add(this.m_line2);
			this.m_tab_2.Controls.Add(this.m_headline_2);
			this.m_tab_2.Controls.Add(this.m_pic_2);
			this.m_tab_2.Controls.Add(this.m_eip);
			this.m_tab_2.Controls.Add(this.m_shd);
			this.m_tab_2.Controls.Add(this.m_crd_0);
			this.m_tab_2.Controls.Add(this.m_prt);
			resources.ApplyResources(this.m_tab_2, "m_tab_2");
			this.m_tab_2.Name = "m_tab_2";
			this.m_tab_2.UseVisualStyleBackColor = true;
			// 
			// m_msx
			// 
            resources.ApplyResources(this.m_msx, "m_msx");
			this.m_msx.DefaultIndex = 0;
			this.m_msx.EmptyIndex = 0;
			this.m_msx.MaxEntries = 0;
			this.m_msx.Name = "m_msx";
			this.m_msx.ReadOnly = true;
			this.m_msx.Short = false;
			this.m_msx.OnModified += new System.EventHandler(this.OnSelChange);
			// 
			// m_nlm
			// 
            resources.ApplyResources(this.m_nlm, "m_nlm");
			this.m_nlm.DefaultIndex = 0;
			this.m_nlm.EmptyIndex = 0;
			this.m_nlm.MaxEntries = 0;
			this.m_nlm.Name = "m_nlm";
			this.m_nlm.ReadOnly = false;
			this.m_nlm.Short = false;
			this.m_nlm.OnModified += new System.EventHandler(this.OnSelChange);
			// 
			// m_ews1
			// 
			resources.ApplyResources(this.m_ews1, "m_ews1");
			this.m_ews1.Name = "m_ews1";
			this.m_ews1.TabStop = true;
			this.m_ews1.UseVisualStyleBackColor = true;
			this.m_ews1.CheckedChanged += new System.EventHandler(this.OnCheckBoxChange);
			// 
			// m_ews0
			// 
			resources.ApplyResources(this.m_ews0, "m_ews0");
			this.m_ews0.Name = "m_ews0";
			this.m_ews0.TabStop = true;
			this.m_ews0.UseVisualStyleBackColor = true;
			this.m_ews0.CheckedChanged += new System.EventHandler(this.OnCheckBoxChange);
			// 
			// m_label_ews
			// 
			resources.ApplyResources(this.m_label_ews, "m_label_ews");
			this.m_label_ews.Name = "m_label_ews";
			// 
			// m_tls_4
			// 
			resources.ApplyResources(this.m_tls_4, "m_tls_4");
			this.m_tls_4.Name = "m_tls_4";
			this.m_tls_4.UseVisualStyleBackColor = true;
			this.m_tls_4.Click += new System.EventHandler(this.TLSChanged);
			// 
			// m_tls_2
			// 
			resources.ApplyResources(this.m_tls_2, "m_tls_2");
			this.m_tls_2.Name = "m_tls_2";
			this.m_tls_2.UseVisualStyleBackColor = true;
			this.m_tls_2.Click += new System.EventHandler(this.TLSChanged);
			// 
			// m_tls_3
			// 
			resources.ApplyResources(this.m_tls_3, "m_tls_3");
			this.m_tls_3.Name = "m_tls_3";
			this.m_tls_3.UseVisualStyleBackColor = true;
			this.m_tls_3.Click += new System.EventHandler(this.TLSChanged);
			// 
			// m_tls_1
			// 
			resources.ApplyResources(this.m_tls_1, "m_tls_1");
			this.m_tls_1.Name = "m_tls_1";
			this.m_tls_1.UseVisualStyleBackColor = true;
			this.m_tls_1.Click += new System.EventHandler(this.TLSChanged);
			// 
			// m_label_tls
			// 
			resources.ApplyResources(this.m_label_tls, "m_label_tls");
			this.m_label_tls.Name = "m_label_tls";
			// 
			// m_label_eip
			// 
			resources.ApplyResources(this.m_label_eip, "m_label_eip");
			this.m_label_eip.Name = "m_label_eip";
			// 
			// m_label_shd
			// 
			resources.ApplyResources(this.m_label_shd, "m_label_shd");
			this.m_label_shd.Name = "m_label_shd";
			// 
			// m_brs_crd
			// 
			resources.ApplyResources(this.m_brs_crd, "m_brs_crd");
			this.m_brs_crd.Name = "m_brs_crd";
			this.m_brs_crd.UseVisualStyleBackColor = true;
			this.m_brs_crd.Click += new System.EventHandler(this.OnBrsAccount);
			// 
			// m_label_auth
			// 
			resources.ApplyResources(this.m_label_auth, "m_label_auth");
			this.m_label_auth.Name = "m_label_auth";
			// 
			// m_crd_1
			// 
			resources.ApplyResources(this.m_crd_1, "m_crd_1");
			this.m_crd_1.Name = "m_crd_1";
			this.m_crd_1.UseSystemPasswordChar = true;
			this.m_crd_1.TextChanged += new System.EventHandler(this.OnPasswordChanged);
			this.m_crd_1.Enter += new System.EventHandler(this.OnSetFocusFUP);
			this.m_crd_1.Leave += new System.EventHandler(this.OnKillFocusFUP);
			// 
			// m_label_crd_0
			// 
			resources.ApplyResources(this.m_label_crd_0, "m_label_crd_0");
			this.m_label_crd_0.Name = "m_label_crd_0";
			// 
			// m_label_crd_1
			// 
			resources.ApplyResources(this.m_label_crd_1, "m_label_crd_1");
			this.m_label_crd_1.Name = "m_label_crd_1";
			// 
			// m_label_prt
			// 
			resources.ApplyResources(this.m_label_prt, "m_label_prt");
			this.m_label_prt.Name = "m_label_prt";
			// 
			// m_label_msx
			// 
			resources.ApplyResources(this.m_label_msx, "m_label_msx");
			this.m_label_msx.Name = "m_label_msx";
			// 
			// m_line2
			// 
			this.m_line2.Image  = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
			resources.ApplyResources(this.m_line2, "m_line2");
			this.m_line2.Name = "m_line2";
			this.m_line2.TabStop = false;
			// 
			// m_headline_2
			// 
			resources.ApplyResources(this.m_headline_2, "m_headline_2");
			this.m_headline_2.Name = "m_headline_2";
			// 
			// m_pic_2
			// 
			this.m_pic_2.Image  = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_FAX;
			resources.ApplyResources(this.m_pic_2, "m_pic_2");
			this.m_pic_2.Name = "m_pic_2";
			this.m_pic_2.TabStop = false;
			// 
			// m_eip
			// 
            resources.ApplyResources(this.m_eip, "m_eip");
			this.m_eip.DefaultIndex = 0;
			this.m_eip.EmptyIndex = 0;
			this.m_eip.MaxEntries = 0;
			this.m_eip.Name = "m_eip";
			this.m_eip.ReadOnly = false;
			this.m_eip.Short = false;
			this.m_eip.OnModified += new System.EventHandler(this.OnSelChange);
			// 
			// m_shd
			// 
            resources.ApplyResources(this.m_shd, "m_shd");
			this.m_shd.DefaultIndex = 0;
			this.m_shd.EmptyIndex = 0;
			this.m_shd.MaxEntries = 0;
			this.m_shd.Name = "m_shd";
			this.m_shd.ReadOnly = false;
			this.m_shd.Short = false;
			this.m_shd.OnModified += new System.EventHandler(this.OnSelChange);
			// 
			// m_crd_0
			// 
            resources.ApplyResources(this.m_crd_0, "m_crd_0");
			this.m_crd_0.DefaultIndex = 0;
			this.m_crd_0.EmptyIndex = 0;
			this.m_crd_0.MaxEntries = 0;
			this.m_crd_0.Name = "m_crd_0";
			this.m_crd_0.ReadOnly = false;
			this.m_crd_0.Short = false;
			this.m_crd_0.OnModified += new System.EventHandler(this.OnSelChange);
			// 
			// m_prt
			// 
            resources.ApplyResources(this.m_prt, "m_prt");
			this.m_prt.DefaultIndex = 0;
			this.m_prt.EmptyIndex = 0;
			this.m_prt.MaxEntries = 0;
			this.m_prt.Name = "m_prt";
			this.m_prt.ReadOnly = false;
			this.m_prt.Short = false;
			this.m_prt.OnModified += new System.EventHandler(this.OnSelChange);
			// 
			// m_tab_3
			// 
			this.m_tab_3.Controls.Add(this.m_ipm);
			this.m_tab_3.Controls.Add(this.m_ipm_label_2);
			this.m_tab_3.Controls.Add(this.m_ipm_label);
			this.m_tab_3.Controls.Add(this.m_ipm_2);
			this.m_tab_3.Controls.Add(this.m_ipm_1);
			this.m_tab_3.Controls.Add(this.m_ump_2_1);
			this.m_tab_3.Controls.Add(this.m_ump_1_1);
			this.m_tab_3.Controls.Add(this.m_hour_3);
			this.m_tab_3.Controls.Add(this.m_hour_2);
			this.m_tab_3.Controls.Add(this.m_hour_1);
			this.m_tab_3.Controls.Add(this.m_ump_3_1);
			this.m_tab_3.Controls.Add(this.m_ump_2_2);
			this.m_tab_3.Controls.Add(this.m_ump_1_2);
			this.m_tab_3.Controls.Add(this.m_ump_3);
			this.m_tab_3.Controls.Add(this.m_ump_2);
			this.m_tab_3.Controls.Add(this.m_ump_1);
			this.m_tab_3.Controls.Add(this.m_label_repl);
			this.m_tab_3.Controls.Add(this.m_brs_pfs);
			this.m_tab_3.Controls.Add(this.m_pfs);
			this.m_tab_3.Controls.Add(this.m_mcp);
			this.m_tab_3.Controls.Add(this.m_mca);
			this.m_tab_3.Controls.Add(this.m_label_ump);
			this.m_tab_3.Controls.Add(this.m_line3);
			this.m_tab_3.Controls.Add(this.m_headline_3);
			this.m_tab_3.Controls.Add(this.m_pic_3);
			this.m_tab_3.Controls.Add(this.m_pfs_1);
			this.m_tab_3.Controls.Add(this.m_ump);
			resources.ApplyResources(this.m_tab_3, "m_tab_3");
			this.m_tab_3.Name = "m_tab_3";
			this.m_tab_3.UseVisualStyleBackColor = true;
			// 
			// m_ipm
			// 
            resources.ApplyResources(this.m_ipm, "m_ipm");
			this.m_ipm.DefaultIndex = 0;
			this.m_ipm.EmptyIndex = 0;
			this.m_ipm.MaxEntries = 0;
			this.m_ipm.Name = "m_ipm";
			this.m_ipm.ReadOnly = false;
			this.m_ipm.Short = false;
			this.m_ipm.OnModified += new System.EventHandler(this.OnIPMSelchange);
			// 
			// m_ipm_label_2
			// 
			resources.ApplyResources(this.m_ipm_label_2, "m_ipm_label_2");
			this.m_ipm_label_2.Name = "m_ipm_label_2";
			// 
			// m_ipm_label
			// 
			resources.ApplyResources(this.m_ipm_label, "m_ipm_label");
			this.m_ipm_label.Name = "m_ipm_label";
			// 
			// m_ipm_2
			// 
			resources.ApplyResources(this.m_ipm_2, "m_ipm_2");
			this.m_ipm_2.Name = "m_ipm_2";
			// 
			// m_ipm_1
			// 
			resources.ApplyResources(this.m_ipm_1, "m_ipm_1");
			this.m_ipm_1.Name = "m_ipm_1";
			this.m_ipm_1.UseVisualStyleBackColor = true;
			this.m_ipm_1.Click += new System.EventHandler(this.OnIPMMenu);
			// 
			// m_ump_2_1
			// 
			this.m_ump_2_1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_ump_2_1.FormattingEnabled = true;
			resources.ApplyResources(this.m_ump_2_1, "m_ump_2_1");
			this.m_ump_2_1.Name = "m_ump_2_1";
			this.m_ump_2_1.SelectionChangeCommitted += new System.EventHandler(this.OnSelChange);
			// 
			// m_ump_1_1
			// 
			this.m_ump_1_1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_ump_1_1.FormattingEnabled = true;
			resources.ApplyResources(this.m_ump_1_1, "m_ump_1_1");
			this.m_ump_1_1.Name = "m_ump_1_1";
			this.m_ump_1_1.SelectionChangeCommitted += new System.EventHandler(this.OnSelChange);
			// 
			// m_hour_3
			// 
			resources.ApplyResources(this.m_hour_3, "m_hour_3");
			this.m_hour_3.Name = "m_hour_3";
			// 
			// m_hour_2
			// 
			resources.ApplyResources(this.m_hour_2, "m_hour_2");
			this.m_hour_2.Name = "m_hour_2";
			// 
			// m_hour_1
			// 
			resources.ApplyResources(this.m_hour_1, "m_hour_1");
			this.m_hour_1.Name = "m_hour_1";
			// 
			// m_ump_3_1
			// 
			this.m_ump_3_1.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			resources.ApplyResources(this.m_ump_3_1, "m_ump_3_1");
			this.m_ump_3_1.Name = "m_ump_3_1";
			this.m_ump_3_1.ShowUpDown = true;
			this.m_ump_3_1.ValueChanged += new System.EventHandler(this.OnTimeChange);
			// 
			// m_ump_2_2
			// 
			this.m_ump_2_2.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			resources.ApplyResources(this.m_ump_2_2, "m_ump_2_2");
			this.m_ump_2_2.Name = "m_ump_2_2";
			this.m_ump_2_2.ShowUpDown = true;
			this.m_ump_2_2.ValueChanged += new System.EventHandler(this.OnTimeChange);
			// 
			// m_ump_1_2
			// 
			this.m_ump_1_2.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			resources.ApplyResources(this.m_ump_1_2, "m_ump_1_2");
			this.m_ump_1_2.Name = "m_ump_1_2";
			this.m_ump_1_2.ShowUpDown = true;
			this.m_ump_1_2.ValueChanged += new System.EventHandler(this.OnTimeChange);
			// 
			// m_ump_3
			// 
			resources.ApplyResources(this.m_ump_3, "m_ump_3");
			this.m_ump_3.Name = "m_ump_3";
			this.m_ump_3.TabStop = true;
			this.m_ump_3.UseVisualStyleBackColor = true;
			this.m_ump_3.Click += new System.EventHandler(this.OnCheckBoxChange);
			// 
			// m_ump_2
			// 
			resources.ApplyResources(this.m_ump_2, "m_ump_2");
			this.m_ump_2.Name = "m_ump_2";
			this.m_ump_2.TabStop = true;
			this.m_ump_2.UseVisualStyleBackColor = true;
			this.m_ump_2.Click += new System.EventHandler(this.OnCheckBoxChange);
			// 
			// m_ump_1
			// 
			resources.ApplyResources(this.m_ump_1, "m_ump_1");
			this.m_ump_1.Name = "m_ump_1";
			this.m_ump_1.TabStop = true;
			this.m_ump_1.UseVisualStyleBackColor = true;
			this.m_ump_1.Click += new System.EventHandler(this.OnCheckBoxChange);
			// 
			// m_label_repl
			// 
			resources.ApplyResources(this.m_label_repl, "m_label_repl");
			this.m_label_repl.Name = "m_label_repl";
			// 
			// m_brs_pfs
			// 
			resources.ApplyResources(this.m_brs_pfs, "m_brs_pfs");
			this.m_brs_pfs.Name = "m_brs_pfs";
			this.m_brs_pfs.UseVisualStyleBackColor = true;
			this.m_brs_pfs.Click += new System.EventHandler(this.OnBrsPFS);
			// 
			// m_pfs
			// 
			resources.ApplyResources(this.m_pfs, "m_pfs");
			this.m_pfs.Name = "m_pfs";
			this.m_pfs.UseVisualStyleBackColor = true;
			this.m_pfs.Click += new System.EventHandler(this.OnCheckBoxChange);
			// 
			// m_mcp
			// 
			resources.ApplyResources(this.m_mcp, "m_mcp");
			this.m_mcp.Name = "m_mcp";
			this.m_mcp.UseVisualStyleBackColor = true;
			this.m_mcp.Click += new System.EventHandler(this.OnCheckBoxChange);
			// 
			// m_mca
			// 
			resources.ApplyResources(this.m_mca, "m_mca");
			this.m_mca.Name = "m_mca";
			this.m_mca.UseVisualStyleBackColor = true;
			this.m_mca.Click += new System.EventHandler(this.OnCheckBoxChange);
			// 
			// m_label_ump
			// 
			resources.ApplyResources(this.m_label_ump, "m_label_ump");
			this.m_label_ump.Name = "m_label_ump";
			// 
			// m_line3
			// 
			this.m_line3.Image  = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
			resources.ApplyResources(this.m_line3, "m_line3");
			this.m_line3.Name = "m_line3";
			this.m_line3.TabStop = false;
			// 
			// m_headline_3
			// 
			resources.ApplyResources(this.m_headline_3, "m_headline_3");
			this.m_headline_3.Name = "m_headline_3";
			// 
			// m_pic_3
			// 
			this.m_pic_3.Image  = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_FAX;
			resources.ApplyResources(this.m_pic_3, "m_pic_3");
			this.m_pic_3.Name = "m_pic_3";
			this.m_pic_3.TabStop = false;
			// 
			// m_pfs_1
			// 
            resources.ApplyResources(this.m_pfs_1, "m_pfs_1");
			this.m_pfs_1.DefaultIndex = 0;
			this.m_pfs_1.EmptyIndex = 0;
			this.m_pfs_1.MaxEntries = 0;
			this.m_pfs_1.Name = "m_pfs_1";
			this.m_pfs_1.ReadOnly = false;
			this.m_pfs_1.Short = false;
			this.m_pfs_1.OnModified += new System.EventHandler(this.OnSelChange);
			// 
			// m_ump
			// 
            resources.ApplyResources(this.m_ump, "m_ump");
			this.m_ump.DefaultIndex = 0;
			this.m_ump.EmptyIndex = 0;
			this.m_ump.MaxEntries = 0;
			this.m_ump.Name = "m_ump";
			this.m_ump.ReadOnly = false;
			this.m_ump.Short = false;
			this.m_ump.OnModified += new System.EventHandler(this.OnSelChange);
			// 
			// m_tab_4
			// 
			resources.ApplyResources(this.m_tab_4, "m_tab_4");
			this.m_tab_4.Controls.Add(this.m_uis);
			this.m_tab_4.Controls.Add(this.m_brs_tdm);
			this.m_tab_4.Controls.Add(this.m_tdm);
			this.m_tab_4.Controls.Add(this.m_label_tdm);
			this.m_tab_4.Controls.Add(this.m_addresses);
			this.m_tab_4.Controls.Add(this.m_space_list);
			this.m_tab_4.Controls.Add(this.m_desc_1);
			this.m_tab_4.Controls.Add(this.m_line4);
			this.m_tab_4.Controls.Add(this.m_headline_4);
			this.m_tab_4.Controls.Add(this.m_pic_4);
			this.m_tab_4.Name = "m_tab_4";
			this.m_tab_4.UseVisualStyleBackColor = true;
			// 
			// m_uis
			// 
			resources.ApplyResources(this.m_uis, "m_uis");
			this.m_uis.Name = "m_uis";
			this.m_uis.UseVisualStyleBackColor = true;
			this.m_uis.Click += new System.EventHandler(this.OnClickUIS);
			// 
			// m_brs_tdm
			// 
			resources.ApplyResources(this.m_brs_tdm, "m_brs_tdm");
			this.m_brs_tdm.Name = "m_brs_tdm";
			this.m_brs_tdm.UseVisualStyleBackColor = true;
			// 
			// m_tdm
			// 
			resources.ApplyResources(this.m_tdm, "m_tdm");
			this.m_tdm.Name = "m_tdm";
			this.m_tdm.TextChanged += new System.EventHandler(this.OnTDMChange);
			// 
			// m_label_tdm
			// 
			resources.ApplyResources(this.m_label_tdm, "m_label_tdm");
			this.m_label_tdm.Name = "m_label_tdm";
			// 
			// m_addresses
			// 
			this.m_addresses.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.m_addresses, "m_addresses");
			this.m_addresses.CanOverflow = false;
			this.m_addresses.GripMargin = new System.Windows.Forms.Padding(0);
			this.m_addresses.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.m_addresses.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_space_add,
            this.m_space_mod,
            this.m_space_remove});
			this.m_addresses.Name = "m_addresses";
			this.m_addresses.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			// 
			// m_space_add
			// 
			resources.ApplyResources(this.m_space_add, "m_space_add");
			this.m_space_add.Name = "m_space_add";
			this.m_space_add.Click += new System.EventHandler(this.OnAddAddress);
			// 
			// m_space_mod
			// 
			resources.ApplyResources(this.m_space_mod, "m_space_mod");
			this.m_space_mod.Name = "m_space_mod";
			this.m_space_mod.Click += new System.EventHandler(this.OnEditAddress);
			// 
			// m_space_remove
			// 
			resources.ApplyResources(this.m_space_remove, "m_space_remove");
			this.m_space_remove.Name = "m_space_remove";
			this.m_space_remove.Click += new System.EventHandler(this.OnRemoveAddress);
			// 
			// m_space_list
			// 
			this.m_space_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_addr_type,
            this.m_addr_addr,
            this.m_addr_cost});
			this.m_space_list.FullRowSelect = true;
			this.m_space_list.HideSelection = false;
			resources.ApplyResources(this.m_space_list, "m_space_list");
			this.m_space_list.Name = "m_space_list";
			this.m_space_list.UseCompatibleStateImageBehavior = false;
			this.m_space_list.View = System.Windows.Forms.View.Details;
			this.m_space_list.DoubleClick += new System.EventHandler(this.OnDoubleClick);
			// 
			// m_addr_type
			// 
			resources.ApplyResources(this.m_addr_type, "m_addr_type");
			// 
			// m_addr_addr
            // 
            resources.ApplyResources(this.m_addr_addr, "m_addr_addr");
			// 
			// m_addr_cost
            // 
            resources.ApplyResources(this.m_addr_cost, "m_addr_cost");
			// 
			// m_desc_1
			// 
			resources.ApplyResources(this.m_desc_1, "m_desc_1");
			this.m_desc_1.Name = "m_desc_1";
			// 
			// m_line4
			// 
			this.m_line4.Image  = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
			resources.ApplyResources(this.m_line4, "m_line4");
			this.m_line4.Name = "m_line4";
			this.m_line4.TabStop = false;
			// 
			// m_headline_4
			// 
			resources.ApplyResources(this.m_headline_4, "m_headline_4");
			this.m_headline_4.Name = "m_headline_4";
			// 
			// m_pic_4
			// 
			this.m_pic_4.Image  = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_FAX;
			resources.ApplyResources(this.m_pic_4, "m_pic_4");
			this.m_pic_4.Name = "m_pic_4";
			this.m_pic_4.TabStop = false;
			// 
			// m_tab_5
			// 
			this.m_tab_5.Controls.Add(this.m_wait_panel);
			this.m_tab_5.Controls.Add(this.m_ugc);
			this.m_tab_5.Controls.Add(this.m_desc_2);
			this.m_tab_5.Controls.Add(this.m_usd_list);
			this.m_tab_5.Controls.Add(this.m_adr_resolve_strip);
			this.m_tab_5.Controls.Add(this.m_line5);
			this.m_tab_5.Controls.Add(this.m_headline_5);
			this.m_tab_5.Controls.Add(this.m_pic_5);
			resources.ApplyResources(this.m_tab_5, "m_tab_5");
			this.m_tab_5.Name = "m_tab_5";
			this.m_tab_5.UseVisualStyleBackColor = true;
			// 
			// m_wait_panel
			// 
			this.m_wait_panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_wait_panel.Controls.Add(this.m_search_text);
			this.m_wait_panel.Controls.Add(this.progressBar1);
			this.m_wait_panel.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			resources.ApplyResources(this.m_wait_panel, "m_wait_panel");
			this.m_wait_panel.Name = "m_wait_panel";
			// 
			// m_search_text
			// 
			resources.ApplyResources(this.m_search_text, "m_search_text");
			this.m_search_text.Name = "m_search_text";
			// 
			// progressBar1
			// 
			resources.ApplyResources(this.progressBar1, "progressBar1");
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			// 
			// m_ugc
			// 
			resources.ApplyResources(this.m_ugc, "m_ugc");
			this.m_ugc.Name = "m_ugc";
			this.m_ugc.UseVisualStyleBackColor = true;
			this.m_ugc.CheckedChanged += new System.EventHandler(this.OnUGCChange);
			// 
			// m_desc_2
			// 
			resources.ApplyResources(this.m_desc_2, "m_desc_2");
			this.m_desc_2.Name = "m_desc_2";
			// 
			// m_usd_list
			// 
			this.m_usd_list.CheckBoxes = true;
			this.m_usd_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_dom,
            this.m_dom_type});
			this.m_usd_list.FullRowSelect = true;
			this.m_usd_list.HideSelection = false;
			resources.ApplyResources(this.m_usd_list, "m_usd_list");
			this.m_usd_list.MultiSelect = false;
			this.m_usd_list.Name = "m_usd_list";
			this.m_usd_list.UseCompatibleStateImageBehavior = false;
			this.m_usd_list.View = System.Windows.Forms.View.Details;
			this.m_usd_list.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.OnUSDItemCheck);
			this.m_usd_list.SelectedIndexChanged += new System.EventHandler(this.OnUSDIndexChanged);
			this.m_usd_list.Click += new System.EventHandler(this.OnUSDClick);
			// 
			// m_dom
			// 
			resources.ApplyResources(this.m_dom, "m_dom");
			// 
			// m_dom_type
			// 
			resources.ApplyResources(this.m_dom_type, "m_dom_type");
			// 
			// m_adr_resolve_strip
			// 
			this.m_adr_resolve_strip.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.m_adr_resolve_strip, "m_adr_resolve_strip");
			this.m_adr_resolve_strip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.m_adr_resolve_strip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_add_domain,
            this.m_remove_domain,
            this.m_resolution_up,
            this.m_resolution_dn});
			this.m_adr_resolve_strip.Name = "m_adr_resolve_strip";
			this.m_adr_resolve_strip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			// 
			// m_add_domain
			// 
			resources.ApplyResources(this.m_add_domain, "m_add_domain");
			this.m_add_domain.Name = "m_add_domain";
			this.m_add_domain.Click += new System.EventHandler(this.OnAddTrustedDomain);
			// 
			// m_remove_domain
			// 
			resources.ApplyResources(this.m_remove_domain, "m_remove_domain");
			this.m_remove_domain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.m_remove_domain.Name = "m_remove_domain";
			this.m_remove_domain.Click += new System.EventHandler(this.OnRemoveDomain);
			// 
			// m_resolution_up
			// 
			resources.ApplyResources(this.m_resolution_up, "m_resolution_up");
			this.m_resolution_up.Name = "m_resolution_up";
			this.m_resolution_up.Click += new System.EventHandler(this.OnDomainUp);
			// 
			// m_resolution_dn
			// 
			resources.ApplyResources(this.m_resolution_dn, "m_resolution_dn");
			this.m_resolution_dn.Name = "m_resolution_dn";
			this.m_resolution_dn.Click += new System.EventHandler(this.OnDomainDown);
			// 
			// m_line5
			// 
			this.m_line5.Image  = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
			resources.ApplyResources(this.m_line5, "m_line5");
			this.m_line5.Name = "m_line5";
			this.m_line5.TabStop = false;
			// 
			// m_headline_5
			// 
			resources.ApplyResources(this.m_headline_5, "m_headline_5");
			this.m_headline_5.Name = "m_headline_5";
			// 
			// m_pic_5
			// 
			this.m_pic_5.Image  = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_FAX;
			resources.ApplyResources(this.m_pic_5, "m_pic_5");
			this.m_pic_5.Name = "m_pic_5";
			this.m_pic_5.TabStop = false;
			// 
			// iList
			// 
			this.iList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iList.ImageStream")));
			this.iList.TransparentColor = System.Drawing.Color.Fuchsia;
			this.iList.Images.SetKeyName(0, "Add.PNG");
			this.iList.Images.SetKeyName(1, "Edit.PNG");
			this.iList.Images.SetKeyName(2, "remove.png");
			this.iList.Images.SetKeyName(3, "ArrowUpSmall.PNG");
			this.iList.Images.SetKeyName(4, "ArrowDnSmall.PNG");
			this.iList.Images.SetKeyName(5, "DomainSmall.PNG");
			this.iList.Images.SetKeyName(6, "quest.png");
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
			// m_apply
			// 
			resources.ApplyResources(this.m_apply, "m_apply");
			this.m_apply.Name = "m_apply";
			this.m_apply.UseVisualStyleBackColor = true;
			this.m_apply.Click += new System.EventHandler(this.OnApply);
			// 
			// toolStripButton4
			// 
			resources.ApplyResources(this.toolStripButton4, "toolStripButton4");
			this.toolStripButton4.Name = "toolStripButton4";
			// 
			// toolStripButton5
			// 
			resources.ApplyResources(this.toolStripButton5, "toolStripButton5");
			this.toolStripButton5.Name = "toolStripButton5";
			// 
			// toolStripButton6
			// 
			resources.ApplyResources(this.toolStripButton6, "toolStripButton6");
			this.toolStripButton6.Name = "toolStripButton6";
			// 
			// m_help
			// 
			resources.ApplyResources(this.m_help, "m_help");
			this.m_help.Name = "m_help";
			this.m_help.UseVisualStyleBackColor = true;
			this.m_help.Click += new System.EventHandler(this.OnHelp);
			// 
			// UMSConnector
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_help);
			this.Controls.Add(this.m_apply);
			this.Controls.Add(this.m_cancel);
			this.Controls.Add(this.m_ok);
			this.Controls.Add(this.m_tab);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "UMSConnector";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnDialogClosing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			this.KeyPreview = true;
			this.m_tab.ResumeLayout(false);
			this.m_tab_1.ResumeLayout(false);
			this.m_tab_1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_line1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_1)).EndInit();
			this.m_tab_2.ResumeLayout(false);
			this.m_tab_2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_line2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_2)).EndInit();
			this.m_tab_3.ResumeLayout(false);
			this.m_tab_3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_ipm_2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_line3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_3)).EndInit();
			this.m_tab_4.ResumeLayout(false);
			this.m_tab_4.PerformLayout();
			this.m_addresses.ResumeLayout(false);
			this.m_addresses.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_line4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_4)).EndInit();
			this.m_tab_5.ResumeLayout(false);
			this.m_tab_5.PerformLayout();
			this.m_wait_panel.ResumeLayout(false);
			this.m_wait_panel.PerformLayout();
			this.m_adr_resolve_strip.ResumeLayout(false);
			this.m_adr_resolve_strip.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_line5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_5)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
