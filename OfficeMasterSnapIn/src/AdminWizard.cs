/*
 * Lets an administrator pick one set of settings for a directory folder or group and hand it, with
 * that object's distinguished name, to the helper's bulk save. The constructor builds a
 * CSSnapinHelper bound to three Fadsi2 objects and to either the global defaults or a
 * configuration path. OnLoad checks the base node, clears the helper's collection, reads the
 * object's class, fills the permission list and every combo box, and keeps the first info page
 * that fits. While m_init is true, change handlers are held back and SetURI and SetSML read the
 * object's own values; afterwards they follow the Default box. Back and Next move through the tab
 * pages, and on the last page OnFinish turns each control into a keyed value for AddValueToCollect
 * and then calls Bulk_SaveCollection. The permission list is kept as a string of 'Y' and 'N'
 * characters whose order differs from the list order: SetURI decodes it and OnFinish encodes it
 * again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.ManagementConsole.OfficeMaster.Core;

namespace Microsoft.ManagementConsole.OfficeMaster
{
	/// <summary>
	/// The wizard's pages are the tabs of m_main_tab. OnBack and OnNext change SelectedIndex, and
	/// CheckNext then updates the button labels, the Back button and the window title.
	/// </summary>
	public class AdminWizard : Form
	{
		
		/// <summary>
		/// Every read of object, USP or global values, every combo box fill and the final bulk save
		/// go through this helper, so it holds the shared state that the pages edit.
		/// </summary>
		private CSSnapinHelper m_snapinhelper;
		/// <summary>
		/// Resource text for the object's type, set in InitSnapInType and copied into the type box
		/// of the folder or group page.
		/// </summary>
		private string m_object_type = "";
		
		/// <summary>
		/// Set by OnUriItemClick and read by OnUriItemCheck, which reverts a check change while it
		/// and Default are both true.
		/// </summary>
		private bool m_uri_ignore;
		/// <summary>
		/// True only between the start of setup in OnLoad and the end of that setup. It makes
		/// OnChangeUsp return early, makes SetURI read the object value, and lets SetSML fill its
		/// list.
		/// </summary>
		private bool m_init;
		/// <summary>
		/// Set only when the most specific object class is organizationalUnit. InitFolderInfo then
		/// shows the OU icon and takes the name from the "ou" attribute instead of "cn".
		/// </summary>
		private bool m_ou;
		
		/// <summary>
		/// The selected directory object. Its objectClass, groupType, member, name and description
		/// attributes fill the first page, and its distinguishedName is the target passed to
		/// Bulk_SaveCollection.
		/// </summary>
		private Fadsi2 m_object;
		/// <summary>
		/// Handed to the helper only when no local configuration path is given.
		/// </summary>
		private Fadsi2 m_globalobject;
		/// <summary>
		/// Handed to the helper in both constructor branches; the wizard itself reads nothing from
		/// it.
		/// </summary>
		private Fadsi2 m_groupobject;
		/// <summary>
		/// Created only when the constructor receives a non-empty LocalConfigPath.
		/// </summary>
		private Microsoft.ManagementConsole.OfficeMaster.Core.ConfigurationPath m_localConfig;
		
		/// <summary>
		/// Holds the inverse of CheckBaseNode's result from OnLoad; when true, the page and control
		/// setup is skipped.
		/// </summary>
		private bool m_noaccess;
		/// <summary>
		/// Set by CheckNext when the last page is shown; OnNext then calls OnFinish instead of
		/// moving to another page.
		/// </summary>
		private bool m_finish;
		
		/// <summary>
		/// Shared with the CSIDEx dialog in OnBrsSid and passed to Bulk_SaveCollection. The SID
		/// combo box stores only the "~I" marker, so the dialog's settings reach the save through
		/// this object.
		/// </summary>
		private SID_EX m_sid_ex = new SID_EX();
		private bool m_domain_node; // true if the selected node was a domain node
		/// <summary>
		/// Set by InitSnapInType. SetFirstTab uses it to choose the info page, and it is passed on
		/// to Bulk_SaveCollection.
		/// </summary>
		private BulkSnapInType m_type;
		
		/// <summary>
		/// An empty LocalConfigPath uses the global directory object for defaults. Any other value
		/// reads the defaults from that configuration path.
		/// </summary>
		public AdminWizard(String DN, String LocalConfigPath, bool DomainNode)
		{
			// Creates the controls and wires their events, including the Load handler OnLoad. The
			// directory work therefore happens when the form is shown, not in this constructor.
			InitializeComponent();
		
			m_noaccess = false;
			m_finish = false;
			// Passed to the helper only in the global-defaults branch below.
			m_domain_node = DomainNode;

			// Fresh objects; the helper receives these references, and the wizard later reads the
			// attributes of m_object through the same reference.
			m_object = new Fadsi2();
			m_globalobject = new Fadsi2();
			m_groupobject = new Fadsi2();
			
			// Only an exact empty string takes this branch. Any other value, including null, goes
			// to the configuration path branch.
			if (LocalConfigPath == "") 
			{
				m_snapinhelper = new CSSnapinHelper(CSUserSnapInType.SnapInTypeBulk, DN, m_globalobject, m_groupobject, m_object, m_domain_node);
			}
			else 
			{
				m_localConfig = new ConfigurationPath(LocalConfigPath);
				// Same helper type and bulk mode, but defaults come from the configuration path,
				// and the domain-node flag is not passed.
				m_snapinhelper = new CSSnapinHelper(CSUserSnapInType.SnapInTypeBulk, DN, m_localConfig, m_groupobject, m_object);
			}
			// Names the resource texts used for global and group default tips; the third one is
			// left empty.
			m_snapinhelper.SetTipInfosResNames("ids_globaldefault", "ids_groupdefault", "");			
		}
		
		/// <summary>
		/// Sets the bulk type, type text and title from the last objectClass value, which is taken
		/// as the most specific class. Groups become group mode and anything else becomes folder
		/// mode.
		/// </summary>
		private void InitSnapInType()
		{
			// The last value of objectClass is taken as the most specific class. An empty array
			// gives index -1 and throws IndexOutOfRangeException.
			String [] of_tmp_clasees = m_object.GetMultiValueAttributes("objectClass");
			String of_mostSignificantClass = of_tmp_clasees[of_tmp_clasees.Length - 1];
			int type;
	
			// String comparison is exact and case-sensitive, so only "group" selects group mode.
			switch(of_mostSignificantClass)
			{
			case "group":
				m_type = BulkSnapInType.BulkSnapInTypeGroup;
	
				// Worked case: a groupType of 0x80000002, which reads as the int -2147483646,
				// matches none of 2, 4 or 8 and takes the default text below.
				type = m_object.GetIntegerAttribute("groupType");
	
				// groupType values 2, 4 and 8 get the first type text; any other value, including
				// those with extra flag bits set, gets the second.
				switch(type)
				{
				case 2:
				case 4:
				case 8:
					m_object_type = m_snapinhelper.GetResourceString("ids_grouptype2");
					break;
				default:
					m_object_type = m_snapinhelper.GetResourceString("ids_grouptype1");
					break;
				}
				// The window title is set here for groups and in the default branch for folders;
				// CheckNext later replaces it with the page title.
				this.Text = m_snapinhelper.GetResourceString("ids_entry2");
				break;
			default:
				// Any class other than "group", for example container or organizationalUnit, is
				// handled as a folder.
				m_type = BulkSnapInType.BulkSnapInTypeFolder;
				if(of_mostSignificantClass=="organizationalUnit")
				{
					m_object_type = m_snapinhelper.GetResourceString("ids_container_type2");
					m_ou = true;
				}
				else
				{
					m_object_type = m_snapinhelper.GetResourceString("ids_container_type1");
				}
				this.Text = m_snapinhelper.GetResourceString("ids_entry1");
				break;
			}
		}

	    /// <summary>
	    /// Runs on the form's Load event, after the constructor has built the helper and before the
	    /// user sees the first page.
	    /// </summary>
	    private void OnLoad(object sender, EventArgs e)
	    {
			// fix positions
			Point p = m_main_tab.Location;
			// Moves the tab control up by 30 pixels and the border line up by 15 pixels from their
			// resource positions.
			p.Y = p.Y - 30;
			m_main_tab.Location = p;
			
			p = m_borderline.Location;
			p.Y -= 15;
			m_borderline.Location = p;
	
			// When the base node check fails, the setup below is skipped and the controls stay
			// empty.
			if (m_snapinhelper.CheckBaseNode() == true)
				m_noaccess = false;
			else
				m_noaccess = true;
			
			// get collection information
			m_snapinhelper.DeleteCollection();
			
			// On a failed base node check the wizard still opens, but its controls are not filled,
			// its lists are empty and its pages stay as built by InitializeComponent.
			if (m_noaccess == false)
			{
				// Stays true until setup is done, so OnChangeUsp returns early while the combo
				// boxes are being filled.
				m_init = true;	// ignore all callbacks, until we are ready to init the gui
				
				// Must run before SetFirstTab, which reads m_type, and before the info pages,
				// which show m_object_type and use m_ou.
				InitSnapInType();
				
				// fill usp combobox with known RUSP entries for further usage
				m_snapinhelper.InitializeUSPComboBox(m_usp, "ids_usp", "USP");
	
				// limit some entries, that in regedit they are REG_SZ
				m_sid.LimitText(20);
				// Length limits of 30 and 12 characters for the STX and BCO text; SID gets 20 on
				// the line above.
				m_stx.LimitText(30);
				m_bco.LimitText(12);
	
				// One image at index 0; every permission item is added with image index 0.
				ImageList il = new ImageList();
				il.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.user_lock);
				
				m_uri.SmallImageList = il;
				// Eighteen entries for the first group: seventeen in stored order, then
				// rightdesc21, which becomes list item 17. SetURI and OnFinish depend on this
				// exact order.
				String [] uriDescription0 =
				{
					"ids_rightdesc1","ids_rightdesc2","ids_rightdesc3","ids_rightdesc4",
					"ids_rightdesc5","ids_rightdesc6","ids_rightdesc7","ids_rightdesc8",
					"ids_rightdesc9","ids_rightdesc10","ids_rightdesc11","ids_rightdesc12",
					"ids_rightdesc13","ids_rightdesc14","ids_rightdesc15","ids_rightdesc16",
					"ids_rightdesc17",
					"ids_rightdesc21"
			    };
			    
				// Three entries for the second group; they become list items 18 to 20.
				String [] uriDescription1 =
			    {
					"ids_rightdesc18","ids_rightdesc19","ids_rightdesc20"	
			    };
				
			    // Two entries for the third group; they become list items 21 and 22, giving 23
			    // items in all.
			    String [] uriDescription2 =
			    {
				    "ids_rightdesc22", "ids_rightdesc23"
			    };
			    
			    // Item indexes follow the order of adding, across all three groups, so the group
			    // membership does not change the index used by SetURI and OnFinish.
			    foreach (var s in uriDescription0)
			    {
			  	  m_uri.Items.Add(m_snapinhelper.GetResourceString(s), 0).Group = m_uri.Groups[0];   
			    }
			    
			    foreach (var s in uriDescription1)
			    {
			  	  m_uri.Items.Add(m_snapinhelper.GetResourceString(s), 0).Group = m_uri.Groups[1];
			    }
			    
			    foreach (var s in uriDescription2)
			    {
			  	  m_uri.Items.Add(m_snapinhelper.GetResourceString(s), 0).Group = m_uri.Groups[2];
			    }

				// Fills every combo box from the helper and ends with its own call to ResetURI.
				InitializeOMControls();

				// Removes the page that does not apply and fills the remaining info page.
				SetFirstTab();

				// A second ResetURI while m_init is still true; SetSML adds its items only when
				// the list is empty, so the list is not filled twice.
				ResetURI();
				
				// Setting Checked in code does not raise Click, so the OnNochange handlers do not
				// run for the three boxes below; the matching disabled states are set here by
				// hand.
				m_mcs.Enabled = false;
				m_ocr.Enabled = false;
				m_default.Enabled = false;
				
				// The wizard opens with permissions, OCR and MSC all in "no change" mode, so
				// OnFinish writes "~M" for them unless the administrator clears these boxes.
				m_nochange_uri.Checked = true;
				m_nochange_ocr.Checked = true;
				m_nochange_msc.Checked = true;
				
				// SetURI and SetSML read the object value and add the SML items only while m_init
				// is true, so this must stay after ResetURI.
				m_init = false;
				
				// Filling the controls raises change events that call SetModified, so the flag is
				// cleared again here.
				ResetModified();
			}
	    }
		/// <summary>
		/// Called from OnLoad and again after each USP change, so every combo box is refilled from
		/// the helper's current state. Also reloads the permission controls through ResetURI.
		/// </summary>
		private void InitializeOMControls()
		{
		    // Base folder from the global value "DIR"; the cover, signature, letter and picture
		    // lists read subfolders of it, joined with a backslash.
		    string DIR = m_snapinhelper.GetGlobalPrirozaValue("DIR");
			string DIR_Cover = DIR + "\\" + "Cover";
			string DIR_Sign = DIR + "\\" + "Sign";
			string DIR_Letter = DIR + "\\" + "Letter";
			string[] CheckRuleSignatureResource = {"ids_allcalls", "ids_onlymessages"};
			// Checked once here; the letter and picture file lists receive the negated result,
			// while the cover and signature calls do not take it.
			bool DIR_exists = Directory.Exists(DIR);
			
			// Each call gets the control, the resource name of its label texts and the key under
			// which the value is read and later collected.
			m_snapinhelper.InitializeComboBox(m_sid, "ids_sid", "SID");
			m_snapinhelper.InitializeComboBox(m_stx, "ids_stx", "STX");
			// File combo boxes list the files that match the pattern in the given folder; here
			// only *.rtf files in the Cover subfolder.
			m_snapinhelper.InitializeFileComboBox(m_cvt, "ids_cvt", "CVT", DIR_Cover,
			                                      "*.rtf");
			m_snapinhelper.InitializeFileComboBox(m_sit, "ids_sit", "SIT", DIR_Sign,
	                                              "*.rtf");
			m_snapinhelper.InitializeComboBox(m_bco, "ids_bco", "BCO");
			m_snapinhelper.InitializeComboBox(m_tkd, "ids_tkd", "TKD");
			m_snapinhelper.InitializeComboBox(m_sms, "ids_sms", "SMS");
			// The array holds resource names of the choices offered in the list.
			m_snapinhelper.InitializeComboBox(m_vlg, "ids_vlg", "VLG", CheckRuleSignatureResource);
			m_snapinhelper.InitializeComboBox(m_vpr, "ids_vpr", "VPR");
			m_snapinhelper.InitializeComboBox(m_sms, "ids_sms", "SMS");

			// The position of a language in this array is the position of its entry in the LAN
			// list.
			String[] LAN_1 = {"ids_german", "ids_english", "ids_french", "ids_spanish"};
			String[] HTM_1 = {"ids_html0", "ids_html1", "ids_html2", "ids_html3"};
			String[] SFM_1 = {"ids_sfm0", "ids_sfm1", "ids_sfm2"};

			m_snapinhelper.InitializeComboBox(m_lan, "ids_lan", "LAN", LAN_1);
			m_snapinhelper.InitializeComboBox(m_htm, "ids_htm", "HTM", HTM_1);
			
			// HTL reads from the Cover subfolder as CVT does, but lists *.htl files.
			m_snapinhelper.InitializeFileComboBox(m_htl, "ids_htl", "HTL", DIR_Cover, "*.htl");

			// The SFM box is tied to the free-text box m_sfm_1, which OnSFMChanged enables for the
			// last entry only.
			m_snapinhelper.InitializeSFMComboBox(m_sfm, "ids_sfm", "SFM", SFM_1, m_sfm_1, null);

			String[] DRM_1 = {"ids_drm0", "ids_drm1", "ids_drm2", "ids_drm3", "ids_drm4",
				"ids_drm5", "ids_drm6"}; 
			
		    String[] DFI_1 = {"ids_dfi0", "ids_dfi1", "ids_dfi2", "ids_dfi3", "ids_dfi4",
				"ids_dfi5", "ids_dfi6", "ids_dfi7"}; 

		    String[] PIM_2 = {"ids_pim_0", "ids_pim_1", "ids_pim_2"}; 
		    String[] PSM_2 = {"ids_psm_0", "ids_psm_1", "ids_psm_2"};
		    
		    // CFI and CFO hold directory objects; OnBrowseCFI and OnBrowseCFO put the chosen path
		    // in slot 3.
		    m_snapinhelper.InitializeDNComboBox(m_cfi, "ids_cfi", "CFI");
			m_snapinhelper.InitializeDNComboBox(m_cfo, "ids_cfo", "CFO");
			m_snapinhelper.InitializeComboBox(m_pri, "ids_pri", "PRI");
			m_snapinhelper.InitializeComboBox(m_pro, "ids_pro", "PRO");
			// Letter files accept two patterns, *.dcx and *.pcx.
			m_snapinhelper.InitializeFileComboBox(m_cpl, "ids_cpl", "CPL", DIR_Letter, "*.dcx", "*.pcx", !DIR_exists);
			m_snapinhelper.InitializeFileComboBox(m_atl, "ids_atl", "ATL", DIR_Letter, "*.dcx", "*.pcx", !DIR_exists);
			m_snapinhelper.InitializeComboBox(m_drm, "ids_drm", "DRM", DRM_1);
			m_snapinhelper.InitializeComboBox(m_dfi, "ids_dfi", "DFI", DFI_1);
			m_snapinhelper.InitializeCheckbox(m_ocr, "OCR");
			// The checkbox m_mcs is filled under the key "MSC", the same key that OnFinish
			// collects for it.
			m_snapinhelper.InitializeCheckbox(m_mcs, "MSC");
			m_snapinhelper.InitializeComboBox(m_pim, "ids_pim", "PIM", PIM_2);
			m_snapinhelper.InitializeComboBox(m_psm, "ids_psm", "PSM", PSM_2);
			
			// Runs after CPL and ATL are filled, so any clearing done by OnCPLModified or
			// OnATLModified during filling is followed by the stored CLO and ALO states.
			SetOptionCheckboxes();

			// Picture files for VPC come from this subfolder, as *.png or *.jpg.
			String DIR_Pic = DIR + "\\" + "Picture";

			String[] MWI_7 = {"ids_mwi_nosignal", "ids_mwi_allremotecheck", "ids_mwi_onemsg", "ids_mwi_allmsg"};
			String[] SVA_3 = {"ids_sva_0", "ids_sva_1"};
			String[] PNC_4 = {"ids_pnc_0", "ids_pnc_1"};
			String[] EVR_4 = {"ids_evr_0", "ids_evr_1", "ids_evr_2"};
			String[] EVB_3 = {"ids_evb_0", "ids_evb_1"};
			
			// VAS has its own fill method in the helper; OnFinish reads it back as a plain combo
			// box value.
			m_snapinhelper.InitializeVASComboBox(m_vas, "ids_vas", "VAS");
			m_snapinhelper.InitializeComboBox(m_mwi, "ids_mwi", "MWI", MWI_7);
			m_snapinhelper.InitializeFileComboBox(m_vpc, "ids_vpc", "VPC", DIR_Pic,
			                                      "*.png", "*.jpg", !DIR_exists);
 			m_snapinhelper.InitializeComboBox(m_vip, "ids_vip", "VIP");
			m_snapinhelper.InitializeComboBox(m_cmp, "ids_cmp", "CMP");
			m_snapinhelper.InitializeComboBox(m_va1, "ids_va1", "VA1");
			m_snapinhelper.InitializeComboBox(m_va2, "ids_va2", "VA2");
			m_snapinhelper.InitializeComboBox(m_va3, "ids_va3", "VA3");
			m_snapinhelper.InitializeComboBox(m_urn, "ids_urn", "URN");
			m_snapinhelper.InitializeComboBox(m_sva, "ids_sva", "SVA", SVA_3);
			m_snapinhelper.InitializeComboBox(m_evr, "ids_evr", "EVR", EVR_4);
			m_snapinhelper.InitializeComboBox(m_pnc, "ids_pnc", "PNC", PNC_4);
			m_snapinhelper.InitializeComboBox(m_evb, "ids_evb", "EVB", EVB_3);

			// Reloads URI, DBL and SML, so the permission page follows the USP that was just
			// applied.
			ResetURI();
		}

		/// <summary>
		/// Lets the administrator pick a group as the USP source. Only slot 2 of m_usp is changed,
		/// and all controls are refilled afterwards.
		/// </summary>
		void OnBrowseUsp(object sender, EventArgs e)
		{
			ADsBrowser adsbrowser = new ADsBrowser();
			String headline = m_snapinhelper.GetResourceString("ids_get_usp");
			String path = "";

			adsbrowser.Headline = headline;
			adsbrowser.Owner = this;

			// The first filter matches groups that carry the attribute named by GetUserAttribute,
			// plus OUs and containers; the second matches the groups alone. Both exclude contacts
			// and any cn ending in "$".
			adsbrowser.InitBrowser(ADRootType.rootDomain,
			                       "(&(|(&(objectClass=group)(" +
			                       m_snapinhelper.GetUserAttribute() + "=*))(objectClass=organizationalUnit)(objectClass=container))(!(objectClass=contact))(!(cn=*$)))",
			                       "(&(|(&(objectClass=group)(" + m_snapinhelper.GetUserAttribute() +
			                       "=*)))(!(objectClass=contact))(!(cn=*$)))",
			                       "");
			adsbrowser.SetFilterObjectClass("group");

			// Cancelling the browser leaves the USP box, the helper and the modified state
			// untouched.
			if (adsbrowser.ShowDialog(this) == DialogResult.OK)
			{
				// object will not been loaded by this function

				SnapInBoxItem sbi = null;

				// Slot 2 is kept for the browsed entry. It is replaced when present and appended
				// otherwise.
				try
				{
					// GetItem throws when slot 2 does not exist; the catch turns that into null so
					// the entry is appended instead.
					sbi = m_usp.GetItem(2);
				}
				catch
				{
					sbi = null;
				}

				path = adsbrowser.GetObjectPath();

				if (path.Contains("LDAP://"))
					path = path.Substring("LDAP://".Length);

				if (sbi != null)
				{
					sbi.DisplayText = adsbrowser.GetObjectAttribute("cn");
					sbi.TextValue = path;

					// The existing entry is edited and written back, so the list keeps its size.
					m_usp.SetItem(sbi, 2);
					m_usp.SetCurSel(2);
				}
				else
				{
					// The new entry shows the group's cn and carries the stripped path as its
					// value; SetCurSel(2) then selects it.
					m_usp.AddSnapInBoxItem(adsbrowser.GetObjectAttribute("cn"), m_snapinhelper.GetDefaultFont(), 0, 0, 0,
					                       Color.Black, path, 0, 1, "", "");
					m_usp.SetCurSel(2);
				}

				// A new USP changes the inherited values, so every control is filled again.
				m_snapinhelper.UpdateUspInterface(path);

			    InitializeOMControls();
				
				// Marks the wizard as modified after the refill, whose own change events also set
				// the same flag.
				SetModified();
			}
		}

		/// <summary>
		/// Handles m_usp.OnModified. It reloads the USP-dependent values and refills every control,
		/// as OnBrowseUsp does.
		/// </summary>
		void OnChangeUsp(object sender, EventArgs e)
		{
			if (m_init == true)
				return;

			// The selected entry's TextValue is the path given to UpdateUspInterface.
			SnapInBoxItem sbi = m_usp.GetItem(m_usp.GetCurSel());
			String path = sbi.TextValue;

			m_snapinhelper.UpdateUspInterface(path);

		    InitializeOMControls();
			
			SetModified();
		}

		/// <summary>
		/// Removes whichever of the folder or group page does not fit the object, so index 0 is
		/// always the info page that applies.
		/// </summary>
		void SetFirstTab()
		{
			if (m_type == BulkSnapInType.BulkSnapInTypeGroup)
			{
				// remove the folder page
				m_main_tab.TabPages.Remove(m_page_folder);
				// Example: a group object keeps the group page at index 0, followed by general,
				// fax, permissions, voice and finish.
				m_main_tab.SelectedIndex = -1; // Mono shows no page after the selected one is removed
				InitGroupInfo();
			}
			else
			{
				// remove the group page
				m_main_tab.TabPages.Remove(m_page_group);
				// A folder keeps the folder page at index 0, and the group page is removed
				// instead.
				InitFolderInfo();
			}
			// CheckNext is not called here, so the Next label and the title keep their initial
			// text until the first move.
			m_main_tab.SelectedIndex = 0;
			m_back.Enabled = false;
		}

		/// <summary>
		/// Fills the folder page from m_object and counts the directory objects below it.
		/// </summary>
		void InitFolderInfo()
		{
			if (m_ou == true)
			{
				m_folder_icon.Image = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ou_big;
				m_foldername.Text = m_object.GetAttribute("ou");
			}
			else
			{
				m_foldername.Text = m_object.GetAttribute("cn");
			}
			m_folder_type.Text = m_object_type;
			m_folder_description.Text = m_object.GetAttribute("description");
			m_folder_information.Text = m_object.GetAttribute("info");

			// A subtree search counting users, groups, contacts and public folders while excluding
			// computers. The search depth is fixed here, whichever level radio button is chosen
			// later.
			String[] objectlist = m_object.CreateSearchList(m_object.GetAttribute("distinguishedName"),
			                                                "(&(|(objectClass=user)(objectClass=group)(objectClass=contact)(objectClass=publicFolder))(!(objectClass=computer)))",
			                                                System.DirectoryServices.SearchScope.Subtree);

			// With no objects the wizard cannot advance, since Next and the level options are
			// disabled.
			if (objectlist == null)
			{
				m_folder_objects.Text = m_snapinhelper.GetResourceString("ids_object2");
				m_next.Enabled = false;
				m_folder_onelevel.Enabled = false;
				m_folder_sublevel.Enabled = false;
				m_folder_include_groups.Enabled = false;
			}
			else if (objectlist.Length == 0 || objectlist.Length == 1 && objectlist[0].Length == 0)
			{
				m_folder_objects.Text = m_snapinhelper.GetResourceString("ids_object2");
				m_next.Enabled = false;
				m_folder_onelevel.Enabled = false;
				m_folder_sublevel.Enabled = false;
				m_folder_include_groups.Enabled = false;
			}
			else if (objectlist.Length == 1)
			{
				// Exactly one result gets the singular text, for example "1 " plus the ids_object0
				// text.
				m_folder_objects.Text = "1 " + m_snapinhelper.GetResourceString("ids_object0");
			}
			else
			{
				// Example: 12 results show "12 " plus the ids_object1 text.
				m_folder_objects.Text = objectlist.Length.ToString() + " " +
				                      m_snapinhelper.GetResourceString("ids_object1");
			}
			// One level is the preselected scope for the save.
			m_folder_onelevel.Checked = true;
		}

		/// <summary>
		/// Fills the group page from m_object and counts its members.
		/// </summary>
		void InitGroupInfo()
		{
			m_groupname.Text = m_object.GetAttribute("displayName");
			// Falls back to cn when displayName is empty.
			if (m_groupname.Text.Length == 0)
			{
				m_groupname.Text = m_object.GetAttribute("cn");
			}
			m_group_type.Text = m_object_type;
			m_group_description.Text = m_object.GetAttribute("description");
			m_group_information.Text = m_object.GetAttribute("info");
			// The display name box shows the raw attribute, even when the title above fell back to
			// cn.
			m_group_displayname.Text = m_object.GetAttribute("displayName");

			// Counts the values of the member attribute; nested members are not expanded here.
			String[] objectlist = m_object.GetMultiValueAttributes("member");

			if (objectlist == null)
			{
				// A null or empty member list disables Next, so an empty group cannot be saved.
				m_group_objects.Text = m_snapinhelper.GetResourceString("ids_object2");
				m_next.Enabled = false;
				m_group_include_groups.Enabled = false;
			}
			else if (objectlist.Length == 0 || objectlist.Length == 1 && objectlist[0].Length == 0)
			{
				m_group_objects.Text = m_snapinhelper.GetResourceString("ids_object2");
				m_next.Enabled = false;
				m_group_include_groups.Enabled = false;
			}
			else if (objectlist.Length == 1)
			{
				m_group_objects.Text = "1 " + m_snapinhelper.GetResourceString("ids_object0");
			}
			else
			{
				m_group_objects.Text = objectlist.Length.ToString() + " " +
				                      m_snapinhelper.GetResourceString("ids_object1");
			}
			m_folder_onelevel.Checked = true;
		}

		/// <summary>
		/// Keeps the buttons and title in step with SelectedIndex; called after each move by OnBack
		/// and OnNext.
		/// </summary>
		void CheckNext()
		{
			// On the last page Next becomes Finish. m_finish tells OnNext to save instead of
			// moving on.
			if (m_main_tab.SelectedIndex + 1 >= m_main_tab.TabPages.Count)
			{
				// Example: with seven pages minus the removed one, six remain, and index 5 makes 5
				// + 1 >= 6 true, so Next reads Finish.
				m_next.Text = m_snapinhelper.GetResourceString("ids_finish");
				m_finish = true;
			}
			else
			{
				m_next.Text = m_snapinhelper.GetResourceString("ids_next");
				m_finish = false;
			}

			// Back stays disabled only on page 0.
			if (m_main_tab.SelectedIndex - 1 < 0)
			{
				m_back.Enabled = false;
			}
			else
			{
				m_back.Enabled = true;
			}

			// The title takes the current tab's text, replacing the one set in InitSnapInType.
			Text = "OfficeMaster™ - " + m_main_tab.TabPages[m_main_tab.SelectedIndex].Text;
		}

		/// <summary>
		/// Must run after m_default is set. During init SetURI may check Default before SetDBL and
		/// SetSML read it.
		/// </summary>
		void ResetURI()
		{
			// SetURI may return early with Default cleared, but SetDBL and SetSML run in both
			// cases.
			SetURI();
			SetDBL();
			SetSML();
		}

		/// <summary>
		/// Only DBL and SML are disabled; the list view stays enabled and is just recoloured, so
		/// ItemCheck still fires and OnUriItemCheck must undo changes.
		/// </summary>
		void EnableURI(bool enabled)
		{
			m_dbl.Enabled = enabled;
			m_sml.Enabled = enabled;

			if (enabled == true)
			{
				m_uri.ForeColor = SystemColors.ControlText;
				m_uri.BackColor = System.Drawing.Color.White;
			}
			else
			{
				m_uri.ForeColor = SystemColors.GrayText;
				m_uri.BackColor = SystemColors.ControlLight;
			}
		}

		/// <summary>
		/// Example: stored ALO "3" checks only m_alo_1, and CLO "4" checks both m_clo boxes.
		/// </summary>
		void SetOptionCheckboxes()
		{
			// Read before any edit, so the boxes show the object's current values.
			string alo = m_snapinhelper.GetObjectValue("ALO");
			string clo = m_snapinhelper.GetObjectValue("CLO");

			// Reverses the encoding written in OnFinish. "1" and unknown values leave both boxes
			// in their current state.
			switch (alo)
			{
				case "2":
					m_alo_1.CheckState = CheckState.Unchecked;
					m_alo_2.CheckState = CheckState.Checked;
					break;
				case "3":
					m_alo_1.CheckState = CheckState.Checked;
					m_alo_2.CheckState = CheckState.Unchecked;
					break;
				case "4":
					m_alo_1.CheckState = CheckState.Checked;
					m_alo_2.CheckState = CheckState.Checked;
					break;
				default:
					break;
			}

			switch (clo)
			{
				case "2":
					m_clo_1.CheckState = CheckState.Unchecked;
					m_clo_2.CheckState = CheckState.Checked;
					break;
				case "3":
					m_clo_1.CheckState = CheckState.Checked;
					m_clo_2.CheckState = CheckState.Unchecked;
					break;
				case "4":
					m_clo_1.CheckState = CheckState.Checked;
					m_clo_2.CheckState = CheckState.Checked;
					break;
				default:
					break;
			}
			return;
		}

		/// <summary>
		/// Decodes a permission string of 'Y' and 'N' characters into the check marks of m_uri.
		/// Source choice: object value during init, else USP or global value when Default is
		/// checked.
		/// </summary>
		void SetURI()
		{
			// Padding of 'N' appended to every source value, so a short stored string still yields
			// 'N' for each position read below.
			String prirozacollectionvalue = "NNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNN";

			// Starts as padding only; every branch below either replaces it with a value plus
			// padding or returns.
			String prirozavalue = prirozacollectionvalue;

			Fadsi2 uspobject;
			// During init the object's own value decides whether the list shows inherited values.
			if (m_init == true)
			{
				String uriobjectvalue = m_snapinhelper.GetObjectValue("URI");
				String uriuspvalue;
				String uriglobalvalue;

				// check object value first

				if (uriobjectvalue == "~E" || uriobjectvalue.Contains("D") || uriobjectvalue.Length == 0)
				{
					// use usp if defined
					uspobject = m_snapinhelper.GetUspObject();
					uriglobalvalue = m_snapinhelper.GetGlobalPrirozaValue("URI");
					uriuspvalue = uspobject.GetPrirozaAttribute("URI");

					if (uriuspvalue == "~E" || uriuspvalue.Contains("D") || uriuspvalue.Length == 0)
					{
						// The global value itself is not checked for markers; an empty global
						// value leaves only the padding, so every item ends unchecked.
						prirozavalue = uriglobalvalue + prirozacollectionvalue;
					}
					else
					{
						prirozavalue = uriuspvalue + prirozacollectionvalue;
					}

					// Default is checked to show the object inherits; the list is greyed by
					// EnableURI(false).
					m_default.Checked = true;
					EnableURI(false);
				}
				else
				{
					// The object has its own value. Default is not changed in this branch.
					prirozavalue = uriobjectvalue + prirozacollectionvalue;
				}
			}
			else
			{
				String uriuspvalue;
				String uriglobalvalue;
				// default is checked or we are using the the default button now
				if (m_default.Checked == true)
				{
					// Outside init, the USP and global values are read fresh on every call.
					uspobject = m_snapinhelper.GetUspObject();
					uriuspvalue = uspobject.GetPrirozaAttribute("URI");
					uriglobalvalue = m_snapinhelper.GetGlobalPrirozaValue("URI");

					if (uriuspvalue == "~E" || uriuspvalue.Contains("D") || uriuspvalue.Length == 0)
					{
						prirozavalue = uriglobalvalue + prirozacollectionvalue;
					}
					else
					{
						prirozavalue = uriuspvalue + prirozacollectionvalue;
					}
					EnableURI(false);
				}
				else // default not checked
				{
					// With Default cleared the current check marks stay as they are, so the
					// administrator's own edits are not overwritten.
					EnableURI(true);
					return;
				}
			}

			// The indexes below reach character 22. Appending the 38-character run of 'N' keeps
			// them in range even when the stored value is empty; unset positions then read as
			// unchecked.
			char[] uric = prirozavalue.ToCharArray();
			// Positions 0 to 22 are read; anything past position 22 in the stored value is
			// ignored.
			int i;
			
			// The list order differs from the stored URI order. The first 17 characters map one to
			// one onto items 0..16, and the mappings below move the rest.
			for (i = 0; i < 17; ++i)
			{
				// Only an upper-case 'Y' checks an item; 'N', 'D', padding or any other character
				// unchecks it.
				if (uric[i] == 'Y')
					m_uri.Items[i].Checked = true;
				else
					m_uri.Items[i].Checked = false;
			}

			// Characters 17..19 go to list items 18..20, because list item 17 is the extra entry
			// added at the end of the first group in OnLoad.
			for (i = 17; i < 20; ++i)
			{
				if (uric[i] == 'Y')
					m_uri.Items[i + 1].Checked = true;
				else
					m_uri.Items[i + 1].Checked = false;
			}

			// Character 20 goes to list item 17, the last item of the first group.
			if (uric[20] == 'Y')
				m_uri.Items[17].Checked = true;
			else
				m_uri.Items[17].Checked = false;

			// Positions 21 and 22 map to list items of the same number.
			if (uric[21] == 'Y')
				m_uri.Items[21].Checked = true;
			else
				m_uri.Items[21].Checked = false;
		
			if (uric[22] == 'Y')
				m_uri.Items[22].Checked = true;
			else
				m_uri.Items[22].Checked = false;
		}

		/// <summary>
		/// Fills the DBL text box from the USP or global value under Default, and from the object's
		/// value otherwise.
		/// </summary>
		void SetDBL()
		{
			string dbl;

			// With Default checked DBL comes from USP, or from global when USP is unset. The
			// markers "~D" and "~E" show as an empty box.
			if (m_default.Checked == true)
			{
				Fadsi2 fo = m_snapinhelper.GetUspObject();
				string dblusp = fo.GetPrirozaAttribute("DBL");
				string dblglobal = m_snapinhelper.GetGlobalPrirozaValue("DBL");
				// This start value is replaced in both branches below before use.
				dbl = "~E";

				// A USP value of "~E", "~D" or empty falls back to the global value.
				if (dblusp == "~E" || dblusp == "~D" || dblusp.Length == 0)
				{
					dbl = dblglobal;
				}
				else
				{
					dbl = dblusp;
				}

				// Example: a global value of "~D" leaves the box empty.
				if (dbl == "~D" || dbl == "~E" || dbl.Length == 0)
					dbl = "";

				m_dbl.Text = dbl;
			}
			else
			{
				// Without Default, the object's own value is shown, and markers show as an empty
				// box.
				dbl = m_snapinhelper.GetObjectValue("DBL");

				if (dbl == "~D" || dbl == "~E" || dbl.Length == 0)
					dbl = "";

				m_dbl.Text = dbl;
			}
		}

		/// <summary>
		/// Selects the SML entry matching the stored number, filling the 99-entry list first during
		/// init.
		/// </summary>
		void SetSML()
		{
			// Overwritten in both branches below before it is parsed.
			String sml = "1";
			int index = 0;
			
			// ResetURI runs twice while m_init is set, so the items are added only once.
			if (m_init == true && m_sml.Items.Count == 0)
			{
				String format = m_snapinhelper.GetResourceString("ids_smlformat");
			
				// Items are added from 99 down to 1, so list index k stands for value 99 - k. The
				// size is 160 for one part and 154 more per further part, for example 3 parts give
				// 160 + 2 * 154 = 468.
				for (int i = 99; i >= 1; --i)
				{
					// Example: i = 1 gives 160, i = 2 gives 160 + 154 = 314.
					int size = 160;
					if (i > 1)
					{
						size = 160 + (i - 1) * 154;
					}
					// The format receives the part count and the size as its two arguments.
					String tmp = String.Format(format, i, size);
					m_sml.Items.Add((Object)tmp);
				}
			}

			if (m_default.Checked == true)
			{
				Fadsi2 fo = m_snapinhelper.GetUspObject();
				string smlusp = fo.GetPrirozaAttribute("SML");
				string smlglobal = m_snapinhelper.GetGlobalPrirozaValue("SML");

				// A USP value of "~E", "~D" or empty falls back to the global value.
				if (smlusp == "~E" || smlusp == "~D" || smlusp.Length == 0)
				{
					sml = smlglobal;
				}
				else
				{
					sml = smlusp;
				}
			}
			else
			{
				// Markers such as "~D" are not filtered here; they fail to parse and reach the
				// catch below.
				sml = m_snapinhelper.GetObjectValue("SML");
			}

			// Only values 1 to 99 give an index inside the 99 items; for example "99" gives 0, the
			// top entry.
			try
			{
				// Maps the stored value back to a list index, for example "3" gives 96. A value
				// that does not parse falls back to index 98, which is value 1.
				index = 99 - Convert.ToInt32(sml);
			}
			catch
			{
				index = 98;
			}

			// Setting the index raises SelectedItemChanged, which OnSelchange turns into
			// SetModified.
			m_sml.SelectedIndex = index;
		}

		/// <summary>
		/// Handles m_cpl changes. It locks the CLO boxes when no own letter file is chosen and
		/// marks the wizard modified.
		/// </summary>
		void OnCPLModified(object sender, EventArgs e)
		{
            string cpl = "";
            // GetItem can return null, for example with no selection; cpl then stays empty and the
            // boxes are enabled.
            var tmp = m_cpl.GetItem(m_cpl.GetCurSel());
            if (tmp != null) {
                cpl = tmp.TextValue;
            }

            // "~D", "~E" and "~M" mean there is no own letter file, so the layout options are
            // cleared and locked. OnFinish writes CLO from the CPL value in the same way.
            if (cpl == "~D" || cpl == "~E" || cpl == "~M")
			{
				m_clo_1.CheckState = CheckState.Unchecked;		
				m_clo_2.CheckState = CheckState.Unchecked;
				m_clo_1.Enabled = false;
				m_clo_2.Enabled = false;
			}
			else
			{
				// Any real file name enables both boxes without changing their check state.
				m_clo_1.Enabled = true;
				m_clo_2.Enabled = true;
			}
			
			SetModified();
		}

		/// <summary>
		/// Handles m_atl changes in the same way for the ALO boxes.
		/// </summary>
		void OnATLModified(object sender, EventArgs e)
		{
				
            string atl = "";
            var tmp = m_atl.GetItem(m_atl.GetCurSel());
            if (tmp != null) {
                atl = tmp.TextValue;
            }

            // Same rule as OnCPLModified, for the ATL file and the ALO boxes.
            if (atl == "~D" || atl == "~E" || atl == "~M")
			{
				m_alo_1.CheckState = CheckState.Unchecked;
				m_alo_2.CheckState = CheckState.Unchecked;
				m_alo_1.Enabled = false;
				m_alo_2.Enabled = false;
			}
			else
			{
				m_alo_1.Enabled = true;
				m_alo_2.Enabled = true;
			}
			
			SetModified();
		}

		/// <summary>
		/// Handles selection changes in the permission list; a selection alone marks the wizard
		/// modified.
		/// </summary>
		void m_uri_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetModified();
		}

		/// <summary>
		/// Runs on a click before ItemCheck fires. It records whether the list is locked by Default
		/// so OnUriItemCheck can undo the change.
		/// </summary>
		void OnUriItemClick(object sender, EventArgs e)
		{
			// Recorded on each click so OnUriItemCheck can tell clicks on a locked list.
			if (m_default.Checked == true)
				m_uri_ignore = true;
			else
				m_uri_ignore = false;
		}

		void OnUriItemCheck(object sender, ItemCheckEventArgs e)
		{
			// Both conditions must hold, so code that sets Checked while Default is cleared is not
			// reverted.
			if (m_default.Checked == true && m_uri_ignore == true)
			{
				// Keeps the old state so the check marks still show the inherited default values.
				e.NewValue = e.CurrentValue;
				return;
			}

			// Any accepted check change marks the wizard modified.
			SetModified();
		}

		/// <summary>
		/// Handles m_default clicks and is called by OnNochangeURI. Checked loads inherited values;
		/// cleared keeps the list's marks and reloads DBL and SML from the object.
		/// </summary>
		void OnSetDefault(object sender, EventArgs e)
		{
			if (m_default.Checked == true)
			{
				ResetURI();
			}
			else
			{
				ResetURI();
				// SetURI already enabled the list when Default is cleared; this repeats it after
				// DBL and SML are reloaded.
				EnableURI(true);
			}
		}

		/// <summary>
		/// Picks a directory object for CFI and puts it into slot 3 of m_cfi.
		/// </summary>
		void OnBrowseCFI(object sender, EventArgs e)
		{
			ADsBrowser adsbrowser = new ADsBrowser();
			String headline = m_snapinhelper.GetResourceString("ids_get_cfi");
			String path = "";

			adsbrowser.Headline = headline;
			adsbrowser.Owner = this;

			// Both filters require an SMTP entry in proxyAddresses for users, contacts and public
			// folders; the first also shows OUs and containers to navigate through.
			adsbrowser.InitBrowser(ADRootType.rootDomain,
			                       "(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=contact)(proxyAddresses=SMTP:*))(&(objectClass=publicFolder)(proxyAddresses=SMTP:*))(objectClass=organizationalUnit)(objectClass=container))(!(cn=*$)))",
			                       "(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=contact)(proxyAddresses=SMTP:*))(&(objectClass=publicFolder)(proxyAddresses=SMTP:*)))(!(cn=*$)))",
			                       "");
			adsbrowser.SetFilterObjectClass("user", "publicFolder", "contact");

			if (adsbrowser.ShowDialog(this) == DialogResult.OK)
			{
				// object will not been loaded by this function

				SnapInBoxItem sbi = null;

				try
				{
					// GetItem throws when slot 3 does not exist; the catch turns that into null so
					// a new entry is appended.
					sbi = m_cfi.GetItem(3);
				}
				catch
				{
					sbi = null;
				}

				path = adsbrowser.GetObjectPath();

				if (sbi != null)
				{
					sbi.DisplayText = adsbrowser.GetObjectAttribute("cn");
					sbi.TextValue = path;

					m_cfi.SetItem(sbi, 3);
					m_cfi.SetCurSel(3);
				}
				else
				{
					m_cfi.AddSnapInBoxItem(adsbrowser.GetObjectAttribute("cn"), m_snapinhelper.GetDefaultFont(), 0, 0, 0,
					                       Color.Black, path, 0, 3, "", "");
					m_cfi.SetCurSel(3);
				}

				SetModified();
			}
		}

		/// <summary>
		/// Same flow as OnBrowseCFI, writing to slot 3 of m_cfo.
		/// </summary>
		void OnBrowseCFO(object sender, EventArgs e)
		{
			ADsBrowser adsbrowser = new ADsBrowser();
			String headline = m_snapinhelper.GetResourceString("ids_get_cfo");
			String path = "";

			adsbrowser.Headline = headline;
			adsbrowser.Owner = this;

			adsbrowser.InitBrowser(ADRootType.rootDomain,
			                       "(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=contact)(proxyAddresses=SMTP:*))(&(objectClass=publicFolder)(proxyAddresses=SMTP:*))(objectClass=organizationalUnit)(objectClass=container))(!(cn=*$)))",
			                       "(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=contact)(proxyAddresses=SMTP:*))(&(objectClass=publicFolder)(proxyAddresses=SMTP:*)))(!(cn=*$)))",
			                       "");
			adsbrowser.SetFilterObjectClass("user", "publicFolder", "contact");

			if (adsbrowser.ShowDialog(this) == DialogResult.OK)
			{
				// object will not been loaded by this function

				SnapInBoxItem sbi = null;

				try
				{
					sbi = m_cfo.GetItem(3);
				}
				catch
				{
					sbi = null;
				}

				path = adsbrowser.GetObjectPath();

				if (sbi != null)
				{
					sbi.DisplayText = adsbrowser.GetObjectAttribute("cn");
					sbi.TextValue = path;

					m_cfo.SetItem(sbi, 3);
					m_cfo.SetCurSel(3);
				}
				else
				{
					m_cfo.AddSnapInBoxItem(adsbrowser.GetObjectAttribute("cn"), m_snapinhelper.GetDefaultFont(), 0, 0, 0,
					                       Color.Black, path, 0, 3, "", "");
					m_cfo.SetCurSel(3);
				}

				SetModified();
			}
		}

		/// <summary>
		/// Picks a printer path for PRI and stores it in slot 3 of m_pri.
		/// </summary>
		void OnBrowsePRI(object sender, EventArgs e)
		{
			String description = m_snapinhelper.GetResourceString("ids_get_pri");
			String path = "";
			// Starts the printer browser at the path already in slot 3. If that slot does not
			// exist, the empty path is used.
			try
			{
				// A missing slot 3 leaves path empty, so the printer browser starts without a
				// preset.
				path = m_pri.GetItem(3).TextValue;
			}
			catch
			{
				;
			}
			AdvPrinterBrowser printerbrowser = new AdvPrinterBrowser(path);
			printerbrowser.Description = description;
			if (printerbrowser.ShowDialog(this) == DialogResult.OK)
			{
				// object will not been loaded by this function

				SnapInBoxItem sbi = null;

				try
				{
					sbi = m_pri.GetItem(3);
				}
				catch
				{
					sbi = null;
				}

				// The chosen path is both the text shown and the value later collected.
				path = printerbrowser.SelectedPath;

				if (sbi != null)
				{
					sbi.DisplayText = path;
					sbi.TextValue = path;

					m_pri.SetItem(sbi, 3);
					m_pri.SetCurSel(3);
				}
				else
				{
					m_pri.AddSnapInBoxItem(path, m_snapinhelper.GetDefaultFont(), 0, 0, 0, Color.Black, path, 0, 3, "", "");
					m_pri.SetCurSel(3);
				}

				SetModified();
			}
		}

		/// <summary>
		/// Same flow as OnBrowsePRI, for m_pro.
		/// </summary>
		void OnBrowsePRO(object sender, EventArgs e)
		{
			String description = m_snapinhelper.GetResourceString("ids_get_pro");
			String path = "";
			try
			{
				path = m_pro.GetItem(3).TextValue;
			}
			catch
			{
				;
			}
			AdvPrinterBrowser printerbrowser = new AdvPrinterBrowser(path);
			printerbrowser.Description = description;
			if (printerbrowser.ShowDialog(this) == DialogResult.OK)
			{
				// object will not been loaded by this function

				SnapInBoxItem sbi = null;

				try
				{
					sbi = m_pro.GetItem(3);
				}
				catch
				{
					sbi = null;
				}

				path = printerbrowser.SelectedPath;

				if (sbi != null)
				{
					sbi.DisplayText = path;
					sbi.TextValue = path;

					m_pro.SetItem(sbi, 3);
					m_pro.SetCurSel(3);
				}
				else
				{
					m_pro.AddSnapInBoxItem(path, m_snapinhelper.GetDefaultFont(), 0, 0, 0, Color.Black, path, 0, 3, "", "");
					m_pro.SetCurSel(3);
				}

				SetModified();
			}
		}

		/// <summary>
		/// Opens the extended SID dialog on the shared m_sid_ex and puts a marker entry in slot 3
		/// of m_sid.
		/// </summary>
		void OnBrsSid(object sender, EventArgs e)
		{

			// The dialog is built on m_sid_ex itself; only GetExtendedValues is read back here.
			CSIDEx sid_ex_dialog = new CSIDEx(m_sid_ex);
			String path = "";
			Point p = this.PointToScreen(m_brs_sid.Location);
			// Places the dialog 320 pixels left of and 70 pixels below the screen point computed
			// from the button's location.
			p.X = p.X - 320;
			p.Y = p.Y + 70;
			sid_ex_dialog.Location = p;

			if (sid_ex_dialog.ShowDialog(this) == DialogResult.OK)
			{
				// object will not been loaded by this function

				SnapInBoxItem sbi = null;

				try
				{
					sbi = m_sid.GetItem(3);
				}
				catch
				{
					sbi = null;
				}

				// Slot 3 shows the chosen prefix, but the stored value is the marker "~I". The
				// full settings travel in m_sid_ex to Bulk_SaveCollection.
				path = "[" + sid_ex_dialog.GetExtendedValues().Prefix + " ...]";

				if (sbi != null)
				{
					sbi.DisplayText = path;
					sbi.TextValue = "~I";
					// Blue text sets this entry apart from plain values.
					sbi.FontColor = Color.Blue;

					m_sid.SetItem(sbi, 3);
					m_sid.SetCurSel(3);
				}
				else
				{
					m_sid.AddSnapInBoxItem(path, m_snapinhelper.GetDefaultFont(), 0, 0, 0, Color.Blue, "~I", 0, 3, "",
					                       "");
					m_sid.SetCurSel(3);
				}
			    
				SetModified();
			} 
		}
		
		/// <summary>
		/// Handles m_sfm changes and marks the wizard modified.
		/// </summary>
		void OnSFMChanged(object sender, EventArgs e)
		{
			// The free-format text box is used only when the last entry of the SFM list is
			// selected.
			if(m_sfm.GetCurSel() == m_sfm.MaxEntries - 1)
				m_sfm_1.Enabled = true;
			else
				m_sfm_1.Enabled = false;
			SetModified();
		}
		
		/// <summary>
		/// Builds a new menu of placeholder texts on each click and shows it beside the format
		/// button.
		/// </summary>
		void OnFormatMenu(object sender, EventArgs e)
		{
			ContextMenuStrip contextMenuStrip1 = new ContextMenuStrip(); 
			// Each item's text starts with the placeholder that GetValueFromItemText takes as its
			// first word.
			contextMenuStrip1.Items.Add(m_snapinhelper.GetResourceString("ids_percent_s_"));
			contextMenuStrip1.Items.Add(new ToolStripSeparator());
			contextMenuStrip1.Items.Add(m_snapinhelper.GetResourceString("ids_percent_t_"));
			contextMenuStrip1.Items.Add(m_snapinhelper.GetResourceString("ids_percent_f_"));
			contextMenuStrip1.Items.Add(m_snapinhelper.GetResourceString("ids_percent_e_"));
			contextMenuStrip1.Items.Add(m_snapinhelper.GetResourceString("ids_percent_p_"));
			contextMenuStrip1.Items.Add(m_snapinhelper.GetResourceString("ids_percent_a_"));
			contextMenuStrip1.Items.Add(m_snapinhelper.GetResourceString("ids_percent_n_"));
			contextMenuStrip1.Items.Add(new ToolStripSeparator());
			contextMenuStrip1.Items.Add(m_snapinhelper.GetResourceString("ids_percent_m_"));
			contextMenuStrip1.Items.Add(m_snapinhelper.GetResourceString("ids_percent_"));

			contextMenuStrip1.RenderMode = ToolStripRenderMode.System;
			contextMenuStrip1.ShowCheckMargin = false;
			contextMenuStrip1.ShowImageMargin = false;

			// The point is taken from the button's location and moved right and down by the
			// button's size plus 5 pixels.
			Point p = this.PointToScreen(m_brs_sfm.Location);
			p.X += m_brs_sfm.Width + 5;
			p.Y += m_brs_sfm.Height + 5;
			
			bool bEn = false;
			// The placeholder menu is active only under the same last-entry rule as OnSFMChanged.
			if(m_sfm.GetCurSel() == m_sfm.MaxEntries - 1)
				bEn = true;
			else
				bEn = false;
			
			// Separators are included in the loop, so they are enabled or disabled with the items.
			foreach(ToolStripItem tsi in contextMenuStrip1.Items)
				tsi.Enabled = bEn;
			
			// The handler is attached to this new menu only.
			contextMenuStrip1.ItemClicked += OnMenuStripClick;
			
			contextMenuStrip1.Show(p);
		}

		/// <summary>
		/// Appends the chosen placeholder to m_sfm_1; the text change then raises
		/// OnSFMFormatChanged.
		/// </summary>
		void OnMenuStripClick(object sender, ToolStripItemClickedEventArgs e)
		{
			ContextMenuStrip cms = (ContextMenuStrip)sender;
			
			// Takes the first word of the menu text and adds it with a single space between it and
			// any text already there.
			if(m_sfm_1.Text.Length == 0)
				m_sfm_1.Text += GetValueFromItemText(e.ClickedItem);
			else
				m_sfm_1.Text += " " + GetValueFromItemText(e.ClickedItem);
		}
		
		/// <summary>
		/// Example: an item text "%s subject" returns "%s".
		/// </summary>
		string GetValueFromItemText(ToolStripItem item)
		{
			// Returns the text before the first space, or an empty string for an empty or
			// all-blank item.
			String[] splits = item.Text.Split(new String[] {" "}, StringSplitOptions.RemoveEmptyEntries);
			
			if(splits.Length >= 1)
				return splits[0];
			return "";
		}

		/// <summary>
		/// Example: a resource text "a####b" splits into "a" and "b" because empty parts are
		/// removed, so Lan 1 gives "b".
		/// </summary>
		private string LanDec(string Resource, int Lan)
		{
		    var del = new string[] { "##" };
		    StringSplitOptions ree = StringSplitOptions.RemoveEmptyEntries;
		    string ids_lan = m_snapinhelper.GetResourceString(Resource);
		    
		    string[] ids_language = ids_lan.Split(del, ree);
		    // Splits the resource text on "##" and returns entry Lan. An index out of range gives
		    // an empty string.
		    if (Lan >= 0 && ids_language.Length > Lan)
		        return ids_language[Lan];
		      
		    return "";
		}
		
		/// <summary>
		/// Handles text changes in m_sfm_1.
		/// </summary>
		void OnSFMFormatChanged(object sender, EventArgs e)
		{
			SetModified();
		}

		/// <summary>
		/// Shared change handler for most combo boxes, checkboxes, the SML list and the DBL box.
		/// </summary>
		void OnSelchange(object sender, EventArgs e)
		{
			SetModified();
		}

		/// <summary>
		/// The modified state is held only in m_help.Enabled; no separate field records it.
		/// </summary>
		void ResetModified()
		{
			m_help.Enabled = false;
		}

		void SetModified()
		{
			m_help.Enabled = true;
		}

		/// <summary>
		/// Sets the OK result and closes the form.
		/// </summary>
		void OnOK(object sender, EventArgs e)
		{
		    DialogResult = DialogResult.OK;
		    Close();
		}

		/// <summary>
		/// Wired to m_cancel, which OnFinish relabels as quit after saving.
		/// </summary>
		void OnCancel(object sender, EventArgs e)
		{
		    DialogResult = DialogResult.Cancel;
		    Close();
		}
		
		/// <summary>
		/// Handles m_nochange_msc clicks.
		/// </summary>
		void OnNochangeMSC(object sender, EventArgs e)
		{
			// Indeterminate stands for "leave unchanged"; OnFinish still writes "~M" from the
			// no-change box whatever state this box has.
			if(m_nochange_msc.Checked == true)
			{
				// Indeterminate is set only when entering no-change mode; leaving it keeps that
				// state until the box is clicked.
				m_mcs.CheckState = CheckState.Indeterminate;
				m_mcs.Enabled = false;
			}
			else
			{
				m_mcs.Enabled = true;
			}
		}

		/// <summary>
		/// Same rule for the OCR box.
		/// </summary>
		void OnNochangeOCR(object sender, EventArgs e)
		{
			if(m_nochange_ocr.Checked == true)
			{
				m_ocr.CheckState = CheckState.Indeterminate;
				m_ocr.Enabled = false;
			}
			else
			{
				m_ocr.Enabled = true;
			}
		}

		/// <summary>
		/// Checking "no change" forces Default on and locks it. OnSetDefault is then called by hand
		/// to reload the URI, DBL and SML controls.
		/// </summary>
		void OnNochangeURI(object sender, EventArgs e)
		{
			// Handles m_nochange_uri clicks.
			if(m_nochange_uri.Checked == true)
			{
				m_default.Checked = true;
				m_default.Enabled = false;
			}
			else
			{
				m_default.Enabled = true;
			}
			// A direct call, since setting Checked in code does not raise the Click event that
			// OnSetDefault handles.
			OnSetDefault(m_default, new EventArgs());
		}
		
		/// <summary>
		/// Handles Back; CheckNext disables Back at page 0, so the index is not lowered below 0
		/// through this button.
		/// </summary>
		void OnBack(object sender, EventArgs e)
		{
			m_main_tab.SelectedIndex--;

			CheckNext();

		}

		/// <summary>
		/// Handles Next; it advances one page or, once CheckNext has set m_finish, saves.
		/// </summary>
		void OnNext(object sender, EventArgs e)
		{
			// in the end the next button simply closes the dialog	

			if (m_finish == true)
			{
				OnFinish();
				return;
			}

			// CheckNext then decides whether the new page is the last.
			m_main_tab.SelectedIndex++;

			CheckNext();
		}

		/// <summary>
		/// Collects every setting as a keyed value in the helper, then runs the bulk save once and
		/// locks the navigation.
		/// </summary>
		void OnFinish()
		{
			String value = "";
			int choice = 0;
			
			// Answering No returns without collecting anything and leaves the wizard open.
			if(MessageBox.Show(m_snapinhelper.GetResourceString("ids_title_quit1"),
			                   m_snapinhelper.GetResourceString("ids_title_quit0"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				return;

			// collect all information

			// USP
			value = m_snapinhelper.GetComboBoxValue(m_usp);

			// "~E" is stored as "~D". Anything of two characters or fewer, such as these markers,
			// is not collected at all.
			if (value == "~E")
				value = "~D";

			// Example: "CN=Sales" is stored as "~ACN=Sales", while "~D" is not collected at all.
			if (value.Length > 2)
			{
				// Paths are stored with a "~A" prefix, added only when it is missing.
				if(!value.Contains("~A") && value.Length > 2)
					value = "~A" + value;
				m_snapinhelper.AddValueToCollect("USP", value);
			}

			// SID
			value = m_snapinhelper.GetComboBoxValue(m_sid);
			// Empty values are skipped, so that key is not collected for the save.
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("SID", value);

			// STX
			value = m_snapinhelper.GetComboBoxValue(m_stx);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("STX", value);

			// File combo boxes are read through their own getter.
			value = m_snapinhelper.GetFileComboBoxValue(m_cvt);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("CVT", value);

			value = m_snapinhelper.GetFileComboBoxValue(m_sit);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("SIT", value);

			value = m_snapinhelper.GetComboBoxValue(m_bco);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("BCO", value);

			value = m_snapinhelper.GetComboBoxValue(m_tkd);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("TKD", value);

			value = m_snapinhelper.GetComboBoxValue(m_sms);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("SMS", value);

			// List combo boxes, built with an array of choices, are read through
			// GetListComboBoxValue.
			value = m_snapinhelper.GetListComboBoxValue(m_vlg);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("VLG", value);

			value = m_snapinhelper.GetComboBoxValue(m_vpr);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("VPR", value);

			// DN combo boxes are read through GetDNComboBoxValue.
			value = m_snapinhelper.GetDNComboBoxValue(m_cfi);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("CFI", value);

			value = m_snapinhelper.GetDNComboBoxValue(m_cfo);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("CFO", value);

			value = m_snapinhelper.GetComboBoxValue(m_pri);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("PRI", value);

			value = m_snapinhelper.GetComboBoxValue(m_pro);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("PRO", value);

			// The CPL value stays in value, because the CLO rule below reads it.
			value = m_snapinhelper.GetFileComboBoxValue(m_cpl);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("CPL", value);

			// This checks the CPL value just read, so "~M" passes through as "~M" and "~D" or "~E"
			// store "0" for CLO.
			if (value == "~M")
			{
				m_snapinhelper.AddValueToCollect("CLO", "~M");
			}
			else if (value == "~D" || value == "~E")
			{
				m_snapinhelper.AddValueToCollect("CLO", "0");
			}
			else
			{
				// Encodes the two checkboxes as a number from 1 to 4: first box adds 2, second
				// adds 1, then one is added. Both checked gives 4, only the first gives 3, only
				// the second gives 2, neither gives 1. SetOptionCheckboxes reads this back.
				choice = 0;
				if (m_clo_1.CheckState == CheckState.Checked)
					choice = choice | 0x02;
				if (m_clo_2.CheckState == CheckState.Checked)
					choice = choice | 0x01;

				choice++;

				value = choice.ToString();

				m_snapinhelper.AddValueToCollect("CLO", value);
			}

			// The ATL value stays in value for the ALO rule below.
			value = m_snapinhelper.GetFileComboBoxValue(m_atl);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("ATL", value);

			// This checks the ATL value just read, so "~M", "~D" and "~E" decide ALO before the
			// checkboxes are looked at.
			if (value == "~M")
			{
				m_snapinhelper.AddValueToCollect("ALO", "~M");
			}
			else if (value == "~D" || value == "~E")
			{
				m_snapinhelper.AddValueToCollect("ALO", "0");
			}
			else
			{
				// Same 1..4 encoding as for CLO, taken from the two ALO boxes.
				choice = 0;
				if (m_alo_1.CheckState == CheckState.Checked)
					choice = choice | 0x02;
				if (m_alo_2.CheckState == CheckState.Checked)
					choice = choice | 0x01;

				choice++;

				value = choice.ToString();

				m_snapinhelper.AddValueToCollect("ALO", value);
			}

			value = m_snapinhelper.GetListComboBoxValue(m_drm);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("DRM", value);

			value = m_snapinhelper.GetListComboBoxValue(m_dfi);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("DFI", value);
			
			value = m_snapinhelper.GetListComboBoxValue(m_pim);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("PIM", value);
			
			value = m_snapinhelper.GetListComboBoxValue(m_psm);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("PSM", value);
			
			// The no-change box wins over the state of m_ocr.
			if (m_nochange_ocr.Checked == true)
			{
				m_snapinhelper.AddValueToCollect("OCR", "~M");
			}
			else
			{
				// Checkbox getter for m_ocr; empty results are not collected.
				value = m_snapinhelper.GetCheckBoxValue(m_ocr);
				if (value.Length > 0)
					m_snapinhelper.AddValueToCollect("OCR", value);
			}
			
			// The no-change box wins over the state of m_mcs.
			if (m_nochange_msc.Checked == true)
			{
				m_snapinhelper.AddValueToCollect("MSC", "~M");
			}
			else
			{
				// Checked stores "20", Indeterminate stores "~D" and unchecked stores "0".
				if (m_mcs.CheckState == CheckState.Checked)
					m_snapinhelper.AddValueToCollect("MSC", "20");
				else if (m_mcs.CheckState == CheckState.Indeterminate)
					m_snapinhelper.AddValueToCollect("MSC", "~D");
				else
					m_snapinhelper.AddValueToCollect("MSC", "0");
			}

			value = m_snapinhelper.GetComboBoxValue(m_vas);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("VAS", value);

			value = m_snapinhelper.GetListComboBoxValue(m_mwi);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("MWI", value);

			value = m_snapinhelper.GetFileComboBoxValue(m_vpc);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("VPC", value);

			value = m_snapinhelper.GetComboBoxValue(m_vip);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("VIP", value);

			value = m_snapinhelper.GetComboBoxValue(m_cmp);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("CMP", value);

			value = m_snapinhelper.GetComboBoxValue(m_va1);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("VA1", value);

			value = m_snapinhelper.GetComboBoxValue(m_va2);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("VA2", value);

			value = m_snapinhelper.GetComboBoxValue(m_va3);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("VA3", value);

			value = m_snapinhelper.GetComboBoxValue(m_urn);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("URN", value);

			value = m_snapinhelper.GetListComboBoxValue(m_sva);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("SVA", value);

			value = m_snapinhelper.GetListComboBoxValue(m_pnc);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("PNC", value);

			value = m_snapinhelper.GetListComboBoxValue(m_evr);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("EVR", value);

			value = m_snapinhelper.GetListComboBoxValue(m_evb);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("EVB", value);

			// With no change for permissions, all three keys get "~M".
			if (m_nochange_uri.Checked == true)
			{
				m_snapinhelper.AddValueToCollect("DBL", "~M");
				m_snapinhelper.AddValueToCollect("SML", "~M");
				m_snapinhelper.AddValueToCollect("URI", "~M");
			}
			else
			{
				if (m_default.Checked == true)
				{
					// With Default, DBL and SML get "~D" and URI a run of 'D' characters.
					m_snapinhelper.AddValueToCollect("DBL", "~D");
					m_snapinhelper.AddValueToCollect("SML", "~D");
					// Default writes 'D' for each position, which SetURI treats as "not set here"
					// because the value contains 'D'.
					m_snapinhelper.AddValueToCollect("URI", "DDDDDDDDDDDDDDDDDDDDDDDDD");
				}
				else
				{
					// Inverse of the index mapping in SetSML: index 96 is saved as "3".
					value = Convert.ToString(99 - m_sml.SelectedIndex);
					if (value.Length > 0)
						m_snapinhelper.AddValueToCollect("SML", value);


					// DBL is always collected in this branch, even when empty, so an empty box
					// clears the value.
					value = m_dbl.Text;
					m_snapinhelper.AddValueToCollect("DBL", value);

					char[] uric;

					// The buffer is larger than the list; unused positions are dropped when the
					// string is built.
					uric = new char[50];

					// Positions the list does not set stay 'N'.
					for (int i = 0; i < 50; ++i)
						uric[i] = 'N';

					// Rebuilds the URI string in stored order from list order, the inverse of
					// SetURI: items 0..16 go to 0..16, item 17 to position 20, items 18..20 to
					// 17..19, and items 21 and 22 stay at 21 and 22.
					for (int i = 0; i < m_uri.Items.Count; ++i)
					{
						// Items are read by index, so the order used in OnLoad decides the stored
						// positions.
						ListViewItem lvi = m_uri.Items[i];
						if (i <= 16)
						{
							if (lvi.Checked == true)
								uric[i] = 'Y';
						}
						else if (i == 17)
						{
							if (lvi.Checked == true)
								uric[20] = 'Y';
						}
						else if (i >= 18 && i <= 20)
						{
							if (lvi.Checked == true)
								uric[i - 1] = 'Y';
						}
						else if (i == 21)
						{
							if (lvi.Checked == true)
								uric[i] = 'Y';
						}
						else if (i == 22)
						{
							if (lvi.Checked == true)
								uric[i] = 'Y';
						}
					}
					
					// Only the first Items.Count characters are kept; with the 23 items added in
					// OnLoad this gives a 23-character string and drops the rest of the
					// 50-character buffer.
					value = new String(uric, 0, m_uri.Items.Count);

					// With 23 items the value is never empty here, so URI is always collected in
					// this branch.
					if (value.Length > 0)
						m_snapinhelper.AddValueToCollect("URI", value);
				}
			}

			value = m_snapinhelper.GetListComboBoxValue(m_lan);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("LAN", value);

			value = m_snapinhelper.GetListComboBoxValue(m_htm);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("HTM", value);

			value = m_snapinhelper.GetFileComboBoxValue(m_htl);
			if (value.Length > 0)
				m_snapinhelper.AddValueToCollect("HTL", value);

			// SFM combines the combo selection with the free-text box.
			value = m_snapinhelper.GetSFMComboBoxValue(m_sfm, m_sfm_1);
			if(value.Length > 0)
				m_snapinhelper.AddValueToCollect("SFM", value);
			
			// Only one of the two pages remains after SetFirstTab, so OR-ing both boxes picks the
			// one that was visible.
			bool bInclGroups = m_folder_include_groups.Checked | m_group_include_groups.Checked;
			
			// Saves the collected values to every object below the distinguished name. Sublevel
			// chooses the search depth.
			m_snapinhelper.Bulk_SaveCollection(m_object.GetAttribute("distinguishedName"), m_type, m_folder_sublevel.Checked, bInclGroups, m_sid_ex, m_logwindow);

			// After saving, only Cancel, now labelled quit, stays active, so the collection is
			// saved only once.
			m_back.Enabled = false;
			// Next is disabled so a second Finish cannot save again.
			m_next.Enabled = false;
			
			// The cancel button is relabelled but still runs OnCancel.
			m_cancel.Text = m_snapinhelper.GetResourceString("ids_quit");
		}

		/// <summary>
		/// Frees the component container when disposing from code, then the form's own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
	  #region VisualStudioDesignerCode
		 /// <summary>
		 /// Builds the seven tab pages in the order folder, group, general, fax, permissions, voice
		 /// and finish, applies texts and layout from the form's resources, and wires each
		 /// control's event to its handler. The three list view groups also come from resources and
		 /// are used by index in OnLoad.
		 /// </summary>
		 private void InitializeComponent()
		 {
		  System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Microsoft.ManagementConsole.OfficeMaster.AdminWizard));
		  this.m_help = new System.Windows.Forms.Button();
		  this.m_cancel = new System.Windows.Forms.Button();
		  this.m_main_tab = new System.Windows.Forms.TabControl();
		  this.m_page_folder = new System.Windows.Forms.TabPage();
		  this.label1 = new System.Windows.Forms.Label();
		  this.groupBox2 = new System.Windows.Forms.GroupBox();
		  this.m_folder_include_groups = new System.Windows.Forms.CheckBox();
		  this.m_folder_sublevel = new System.Windows.Forms.RadioButton();
		  this.m_folder_onelevel = new System.Windows.Forms.RadioButton();
		  this.pictureBox4 = new System.Windows.Forms.PictureBox();
		  this.groupBox1 = new System.Windows.Forms.GroupBox();
		  this.label6 = new System.Windows.Forms.Label();
		  this.m_folder_information = new System.Windows.Forms.TextBox();
		  this.label5 = new System.Windows.Forms.Label();
		  this.m_folder_objects = new System.Windows.Forms.TextBox();
		  this.label4 = new System.Windows.Forms.Label();
		  this.m_folder_description = new System.Windows.Forms.TextBox();
		  this.label3 = new System.Windows.Forms.Label();
		  this.m_folder_type = new System.Windows.Forms.TextBox();
		  this.m_foldername = new System.Windows.Forms.Label();
		  this.pictureBox1 = new System.Windows.Forms.PictureBox();
		  this.m_folder_icon = new System.Windows.Forms.PictureBox();
		  this.m_page_group = new System.Windows.Forms.TabPage();
		  this.label7 = new System.Windows.Forms.Label();
		  this.groupBox3 = new System.Windows.Forms.GroupBox();
		  this.m_group_include_groups = new System.Windows.Forms.CheckBox();
		  this.groupBox4 = new System.Windows.Forms.GroupBox();
		  this.label17 = new System.Windows.Forms.Label();
		  this.m_group_displayname = new System.Windows.Forms.TextBox();
		  this.label12 = new System.Windows.Forms.Label();
		  this.m_group_information = new System.Windows.Forms.TextBox();
		  this.label13 = new System.Windows.Forms.Label();
		  this.m_group_description = new System.Windows.Forms.TextBox();
		  this.label14 = new System.Windows.Forms.Label();
		  this.m_group_objects = new System.Windows.Forms.TextBox();
		  this.label15 = new System.Windows.Forms.Label();
		  this.m_group_type = new System.Windows.Forms.TextBox();
		  this.m_groupname = new System.Windows.Forms.Label();
		  this.pictureBox7 = new System.Windows.Forms.PictureBox();
		  this.m_group_icon = new System.Windows.Forms.PictureBox();
		  this.m_page_general = new System.Windows.Forms.TabPage();
		  this.m_policy = new System.Windows.Forms.GroupBox();
		  this.label22 = new System.Windows.Forms.Label();
		  this.m_brs_usp = new System.Windows.Forms.Button();
		  this.m_usp = new fenrilin.SnapInCombobox();
		  this.groupBox9 = new System.Windows.Forms.GroupBox();
		  this.m_sms = new fenrilin.SnapInCombobox();
		  this.label30 = new System.Windows.Forms.Label();
		  this.groupBox10 = new System.Windows.Forms.GroupBox();
		  this.label33 = new System.Windows.Forms.Label();
		  this.m_vpr = new fenrilin.SnapInCombobox();
		  this.m_vlg = new fenrilin.SnapInCombobox();
		  this.label32 = new System.Windows.Forms.Label();
		  this.groupBox11 = new System.Windows.Forms.GroupBox();
		  this.m_brs_sid = new System.Windows.Forms.Button();
		  this.label29 = new System.Windows.Forms.Label();
		  this.m_tkd = new fenrilin.SnapInCombobox();
		  this.m_bco = new fenrilin.SnapInCombobox();
		  this.label28 = new System.Windows.Forms.Label();
		  this.m_sit = new fenrilin.SnapInCombobox();
		  this.label27 = new System.Windows.Forms.Label();
		  this.m_cvt = new fenrilin.SnapInCombobox();
		  this.label26 = new System.Windows.Forms.Label();
		  this.m_stx = new fenrilin.SnapInCombobox();
		  this.label25 = new System.Windows.Forms.Label();
		  this.m_sid = new fenrilin.SnapInCombobox();
		  this.label24 = new System.Windows.Forms.Label();
		  this.m_page_fax = new System.Windows.Forms.TabPage();
		  this.groupBox5 = new System.Windows.Forms.GroupBox();
		  this.m_psm = new fenrilin.SnapInCombobox();
		  this.m_pim = new fenrilin.SnapInCombobox();
		  this.m_nochange_ocr = new System.Windows.Forms.CheckBox();
		  this.m_nochange_msc = new System.Windows.Forms.CheckBox();
		  this.m_ocr = new System.Windows.Forms.CheckBox();
		  this.m_label_dfi = new System.Windows.Forms.Label();
		  this.m_mcs = new System.Windows.Forms.CheckBox();
		  this.m_label_drm = new System.Windows.Forms.Label();
		  this.m_clo_2 = new System.Windows.Forms.CheckBox();
		  this.m_clo_1 = new System.Windows.Forms.CheckBox();
		  this.m_label_cpl = new System.Windows.Forms.Label();
		  this.m_alo_2 = new System.Windows.Forms.CheckBox();
		  this.m_alo_1 = new System.Windows.Forms.CheckBox();
		  this.m_label_atl = new System.Windows.Forms.Label();
		  this.button5 = new System.Windows.Forms.Button();
		  this.m_label_pro = new System.Windows.Forms.Label();
		  this.button4 = new System.Windows.Forms.Button();
		  this.m_label_pri = new System.Windows.Forms.Label();
		  this.button3 = new System.Windows.Forms.Button();
		  this.m_label_cfo = new System.Windows.Forms.Label();
		  this.button2 = new System.Windows.Forms.Button();
		  this.m_label_cfi = new System.Windows.Forms.Label();
		  this.m_dfi = new fenrilin.SnapInCombobox();
		  this.m_drm = new fenrilin.SnapInCombobox();
		  this.m_cpl = new fenrilin.SnapInCombobox();
		  this.m_atl = new fenrilin.SnapInCombobox();
		  this.m_pro = new fenrilin.SnapInCombobox();
		  this.m_pri = new fenrilin.SnapInCombobox();
		  this.m_cfo = new fenrilin.SnapInCombobox();
		  this.m_cfi = new fenrilin.SnapInCombobox();
		  this.m_page_permissions = new System.Windows.Forms.TabPage();
		  this.m_nochange_uri = new System.Windows.Forms.CheckBox();
		  this.pictureBox6 = new System.Windows.Forms.PictureBox();
		  this.m_sml = new System.Windows.Forms.DomainUpDown();
		  this.m_label_sml = new System.Windows.Forms.Label();
		  this.m_label_dbl = new System.Windows.Forms.Label();
		  this.m_dbl = new System.Windows.Forms.TextBox();
		  this.m_default = new System.Windows.Forms.CheckBox();
		  this.m_uri = new System.Windows.Forms.ListView();
		  this.col1 = new System.Windows.Forms.ColumnHeader();
		  this.m_page_voice = new System.Windows.Forms.TabPage();
		  this.groupBox6 = new System.Windows.Forms.GroupBox();
		  this.m_label_urn = new System.Windows.Forms.Label();
		  this.m_urn = new fenrilin.SnapInCombobox();
		  this.m_evb = new fenrilin.SnapInCombobox();
		  this.m_label_evb = new System.Windows.Forms.Label();
		  this.m_evr = new fenrilin.SnapInCombobox();
		  this.m_label_evr = new System.Windows.Forms.Label();
		  this.m_pnc = new fenrilin.SnapInCombobox();
		  this.m_label_pnc = new System.Windows.Forms.Label();
		  this.m_label_vas = new System.Windows.Forms.Label();
		  this.m_sva = new fenrilin.SnapInCombobox();
		  this.m_vas = new fenrilin.SnapInCombobox();
		  this.m_label_sva = new System.Windows.Forms.Label();
		  this.m_vpc = new fenrilin.SnapInCombobox();
		  this.m_label_va3 = new System.Windows.Forms.Label();
		  this.m_label_va2 = new System.Windows.Forms.Label();
		  this.m_va1 = new fenrilin.SnapInCombobox();
		  this.m_label_cmp = new System.Windows.Forms.Label();
		  this.m_mwi = new fenrilin.SnapInCombobox();
		  this.m_label_vip = new System.Windows.Forms.Label();
		  this.m_vip = new fenrilin.SnapInCombobox();
		  this.m_label_mwi = new System.Windows.Forms.Label();
		  this.m_cmp = new fenrilin.SnapInCombobox();
		  this.m_label_va1 = new System.Windows.Forms.Label();
		  this.m_va2 = new fenrilin.SnapInCombobox();
		  this.m_va3 = new fenrilin.SnapInCombobox();
		  this.m_label_vpc = new System.Windows.Forms.Label();
		  this.m_page_finish = new System.Windows.Forms.TabPage();
		  this.groupBox8 = new System.Windows.Forms.GroupBox();
		  this.m_logwindow = new System.Windows.Forms.TextBox();
		  this.groupBox7 = new System.Windows.Forms.GroupBox();
		  this.m_label_lan = new System.Windows.Forms.Label();
		  this.m_htl = new fenrilin.SnapInCombobox();
		  this.m_lan = new fenrilin.SnapInCombobox();
		  this.m_label_htl = new System.Windows.Forms.Label();
		  this.m_label_htm = new System.Windows.Forms.Label();
		  this.m_brs_sfm = new System.Windows.Forms.Button();
		  this.m_htm = new fenrilin.SnapInCombobox();
		  this.m_sfm_1 = new System.Windows.Forms.TextBox();
		  this.m_label_sfm = new System.Windows.Forms.Label();
		  this.m_label_sfm_2 = new System.Windows.Forms.Label();
		  this.m_sfm = new fenrilin.SnapInCombobox();
		  this.m_next = new System.Windows.Forms.Button();
		  this.m_back = new System.Windows.Forms.Button();
		  this.m_borderline = new System.Windows.Forms.PictureBox();
		  this.checkBox2 = new System.Windows.Forms.CheckBox();
		  this.radioButton3 = new System.Windows.Forms.RadioButton();
		  this.radioButton4 = new System.Windows.Forms.RadioButton();
		  this.pictureBox5 = new System.Windows.Forms.PictureBox();
		  this.label8 = new System.Windows.Forms.Label();
		  this.textBox5 = new System.Windows.Forms.TextBox();
		  this.label9 = new System.Windows.Forms.Label();
		  this.textBox6 = new System.Windows.Forms.TextBox();
		  this.label10 = new System.Windows.Forms.Label();
		  this.textBox7 = new System.Windows.Forms.TextBox();
		  this.label11 = new System.Windows.Forms.Label();
		  this.textBox8 = new System.Windows.Forms.TextBox();
		  this.m_main_tab.SuspendLayout();
		  this.m_page_folder.SuspendLayout();
		  this.groupBox2.SuspendLayout();
		  ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
		  this.groupBox1.SuspendLayout();
		  ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
		  ((System.ComponentModel.ISupportInitialize)(this.m_folder_icon)).BeginInit();
		  this.m_page_group.SuspendLayout();
		  this.groupBox3.SuspendLayout();
		  this.groupBox4.SuspendLayout();
		  ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
		  ((System.ComponentModel.ISupportInitialize)(this.m_group_icon)).BeginInit();
		  this.m_page_general.SuspendLayout();
		  this.m_policy.SuspendLayout();
		  this.groupBox9.SuspendLayout();
		  this.groupBox10.SuspendLayout();
		  this.groupBox11.SuspendLayout();
		  this.m_page_fax.SuspendLayout();
		  this.groupBox5.SuspendLayout();
		  this.m_page_permissions.SuspendLayout();
		  ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
		  this.m_page_voice.SuspendLayout();
		  this.groupBox6.SuspendLayout();
		  this.m_page_finish.SuspendLayout();
		  this.groupBox8.SuspendLayout();
		  this.groupBox7.SuspendLayout();
		  ((System.ComponentModel.ISupportInitialize)(this.m_borderline)).BeginInit();
		  ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
		  this.SuspendLayout();
		  // 
		  // m_help
		  // 
		  resources.ApplyResources(this.m_help, "m_help");
		  this.m_help.Name = "m_help";
		  this.m_help.UseVisualStyleBackColor = true;
		  // 
		  // m_cancel
		  // 
		  resources.ApplyResources(this.m_cancel, "m_cancel");
		  this.m_cancel.Name = "m_cancel";
		  this.m_cancel.UseVisualStyleBackColor = true;
		  this.m_cancel.Click += new System.EventHandler(this.OnCancel);
		  // 
		  // m_main_tab
		  // 
		  resources.ApplyResources(this.m_main_tab, "m_main_tab");
		  this.m_main_tab.Controls.Add(this.m_page_folder);
		  this.m_main_tab.Controls.Add(this.m_page_group);
		  this.m_main_tab.Controls.Add(this.m_page_general);
		  this.m_main_tab.Controls.Add(this.m_page_fax);
		  this.m_main_tab.Controls.Add(this.m_page_permissions);
		  this.m_main_tab.Controls.Add(this.m_page_voice);
		  this.m_main_tab.Controls.Add(this.m_page_finish);
		  this.m_main_tab.Name = "m_main_tab";
		  this.m_main_tab.SelectedIndex = 0;
		  // 
		  // m_page_folder
		  // 
		  this.m_page_folder.Controls.Add(this.label1);
		  this.m_page_folder.Controls.Add(this.groupBox2);
		  this.m_page_folder.Controls.Add(this.groupBox1);
		  this.m_page_folder.Controls.Add(this.m_foldername);
		  this.m_page_folder.Controls.Add(this.pictureBox1);
		  this.m_page_folder.Controls.Add(this.m_folder_icon);
		  resources.ApplyResources(this.m_page_folder, "m_page_folder");
		  this.m_page_folder.Name = "m_page_folder";
		  this.m_page_folder.UseVisualStyleBackColor = true;
		  // 
		  // label1
		  // 
		  resources.ApplyResources(this.label1, "label1");
		  this.label1.Name = "label1";
		  // 
		  // groupBox2
		  // 
		  this.groupBox2.Controls.Add(this.m_folder_include_groups);
		  this.groupBox2.Controls.Add(this.m_folder_sublevel);
		  this.groupBox2.Controls.Add(this.m_folder_onelevel);
		  this.groupBox2.Controls.Add(this.pictureBox4);
		  resources.ApplyResources(this.groupBox2, "groupBox2");
		  this.groupBox2.Name = "groupBox2";
		  this.groupBox2.TabStop = false;
		  // 
		  // m_folder_include_groups
		  // 
		  resources.ApplyResources(this.m_folder_include_groups, "m_folder_include_groups");
		  this.m_folder_include_groups.Name = "m_folder_include_groups";
		  this.m_folder_include_groups.UseVisualStyleBackColor = true;
		  // 
		  // m_folder_sublevel
		  // 
		  resources.ApplyResources(this.m_folder_sublevel, "m_folder_sublevel");
		  this.m_folder_sublevel.Name = "m_folder_sublevel";
		  this.m_folder_sublevel.TabStop = true;
		  this.m_folder_sublevel.UseVisualStyleBackColor = true;
		  // 
		  // m_folder_onelevel
		  // 
		  resources.ApplyResources(this.m_folder_onelevel, "m_folder_onelevel");
		  this.m_folder_onelevel.Name = "m_folder_onelevel";
		  this.m_folder_onelevel.TabStop = true;
		  this.m_folder_onelevel.UseVisualStyleBackColor = true;
		  // 
		  // pictureBox4
		  // 
		  resources.ApplyResources(this.pictureBox4, "pictureBox4");
		  this.pictureBox4.Name = "pictureBox4";
		  this.pictureBox4.TabStop = false;
		  // 
		  // groupBox1
		  // 
		  this.groupBox1.Controls.Add(this.label6);
		  this.groupBox1.Controls.Add(this.m_folder_information);
		  this.groupBox1.Controls.Add(this.label5);
		  this.groupBox1.Controls.Add(this.m_folder_objects);
		  this.groupBox1.Controls.Add(this.label4);
		  this.groupBox1.Controls.Add(this.m_folder_description);
		  this.groupBox1.Controls.Add(this.label3);
		  this.groupBox1.Controls.Add(this.m_folder_type);
		  resources.ApplyResources(this.groupBox1, "groupBox1");
		  this.groupBox1.Name = "groupBox1";
		  this.groupBox1.TabStop = false;
		  // 
		  // label6
		  // 
		  resources.ApplyResources(this.label6, "label6");
		  this.label6.Name = "label6";
		  // 
		  // m_folder_information
		  // 
		  resources.ApplyResources(this.m_folder_information, "m_folder_information");
		  this.m_folder_information.Name = "m_folder_information";
		  this.m_folder_information.ReadOnly = true;
		  // 
		  // label5
		  // 
		  resources.ApplyResources(this.label5, "label5");
		  this.label5.Name = "label5";
		  // 
		  // m_folder_objects
		  // 
		  resources.ApplyResources(this.m_folder_objects, "m_folder_objects");
		  this.m_folder_objects.Name = "m_folder_objects";
		  this.m_folder_objects.ReadOnly = true;
		  // 
		  // label4
		  // 
		  resources.ApplyResources(this.label4, "label4");
		  this.label4.Name = "label4";
		  // 
		  // m_folder_description
		  // 
		  resources.ApplyResources(this.m_folder_description, "m_folder_description");
		  this.m_folder_description.Name = "m_folder_description";
		  this.m_folder_description.ReadOnly = true;
		  // 
		  // label3
		  // 
		  resources.ApplyResources(this.label3, "label3");
		  this.label3.Name = "label3";
		  // 
		  // m_folder_type
		  // 
		  resources.ApplyResources(this.m_folder_type, "m_folder_type");
		  this.m_folder_type.Name = "m_folder_type";
		  this.m_folder_type.ReadOnly = true;
		  // 
		  // m_foldername
		  // 
		  resources.ApplyResources(this.m_foldername, "m_foldername");
		  this.m_foldername.Name = "m_foldername";
		  // 
		  // pictureBox1
		  // 
		  resources.ApplyResources(this.pictureBox1, "pictureBox1");
		  this.pictureBox1.Name = "pictureBox1";
		  this.pictureBox1.TabStop = false;
		  // 
		  // m_folder_icon
		  // 
		  this.m_folder_icon.InitialImage = null;
		  resources.ApplyResources(this.m_folder_icon, "m_folder_icon");
		  this.m_folder_icon.Name = "m_folder_icon";
		  this.m_folder_icon.TabStop = false;
		  // 
		  // m_page_group
		  // 
		  this.m_page_group.Controls.Add(this.label7);
		  this.m_page_group.Controls.Add(this.groupBox3);
		  this.m_page_group.Controls.Add(this.groupBox4);
		  this.m_page_group.Controls.Add(this.m_groupname);
		  this.m_page_group.Controls.Add(this.pictureBox7);
		  this.m_page_group.Controls.Add(this.m_group_icon);
		  resources.ApplyResources(this.m_page_group, "m_page_group");
		  this.m_page_group.Name = "m_page_group";
		  this.m_page_group.UseVisualStyleBackColor = true;
		  // 
		  // label7
		  // 
		  resources.ApplyResources(this.label7, "label7");
		  this.label7.Name = "label7";
		  // 
		  // groupBox3
		  // 
		  this.groupBox3.Controls.Add(this.m_group_include_groups);
		  resources.ApplyResources(this.groupBox3, "groupBox3");
		  this.groupBox3.Name = "groupBox3";
		  this.groupBox3.TabStop = false;
		  // 
		  // m_group_include_groups
		  // 
		  resources.ApplyResources(this.m_group_include_groups, "m_group_include_groups");
		  this.m_group_include_groups.Name = "m_group_include_groups";
		  this.m_group_include_groups.UseVisualStyleBackColor = true;
		  // 
		  // groupBox4
		  // 
		  this.groupBox4.Controls.Add(this.label17);
		  this.groupBox4.Controls.Add(this.m_group_displayname);
		  this.groupBox4.Controls.Add(this.label12);
		  this.groupBox4.Controls.Add(this.m_group_information);
		  this.groupBox4.Controls.Add(this.label13);
		  this.groupBox4.Controls.Add(this.m_group_description);
		  this.groupBox4.Controls.Add(this.label14);
		  this.groupBox4.Controls.Add(this.m_group_objects);
		  this.groupBox4.Controls.Add(this.label15);
		  this.groupBox4.Controls.Add(this.m_group_type);
		  resources.ApplyResources(this.groupBox4, "groupBox4");
		  this.groupBox4.Name = "groupBox4";
		  this.groupBox4.TabStop = false;
		  // 
		  // label17
		  // 
		  resources.ApplyResources(this.label17, "label17");
		  this.label17.Name = "label17";
		  // 
		  // m_group_displayname
		  // 
		  resources.ApplyResources(this.m_group_displayname, "m_group_displayname");
		  this.m_group_displayname.Name = "m_group_displayname";
		  this.m_group_displayname.ReadOnly = true;
		  // 
		  // label12
		  // 
		  resources.ApplyResources(this.label12, "label12");
		  this.label12.Name = "label12";
		  // 
		  // m_group_information
		  // 
		  resources.ApplyResources(this.m_group_information, "m_group_information");
		  this.m_group_information.Name = "m_group_information";
		  this.m_group_information.ReadOnly = true;
		  // 
		  // label13
		  // 
		  resources.ApplyResources(this.label13, "label13");
		  this.label13.Name = "label13";
		  // 
		  // m_group_description
		  // 
		  resources.ApplyResources(this.m_group_description, "m_group_description");
		  this.m_group_description.Name = "m_group_description";
		  this.m_group_description.ReadOnly = true;
		  // 
		  // label14
		  // 
		  resources.ApplyResources(this.label14, "label14");
		  this.label14.Name = "label14";
		  // 
		  // m_group_objects
		  // 
		  resources.ApplyResources(this.m_group_objects, "m_group_objects");
		  this.m_group_objects.Name = "m_group_objects";
		  this.m_group_objects.ReadOnly = true;
		  // 
		  // label15
		  // 
		  resources.ApplyResources(this.label15, "label15");
		  this.label15.Name = "label15";
		  // 
		  // m_group_type
		  // 
		  resources.ApplyResources(this.m_group_type, "m_group_type");
		  this.m_group_type.Name = "m_group_type";
		  this.m_group_type.ReadOnly = true;
		  // 
		  // m_groupname
		  // 
		  resources.ApplyResources(this.m_groupname, "m_groupname");
		  this.m_groupname.Name = "m_groupname";
		  // 
		  // pictureBox7
		  // 
		  resources.ApplyResources(this.pictureBox7, "pictureBox7");
		  this.pictureBox7.Name = "pictureBox7";
		  this.pictureBox7.TabStop = false;
		  // 
		  // m_group_icon
		  // 
		  this.m_group_icon.InitialImage = null;
		  resources.ApplyResources(this.m_group_icon, "m_group_icon");
		  this.m_group_icon.Name = "m_group_icon";
		  this.m_group_icon.TabStop = false;
		  // 
		  // m_page_general
		  // 
		  this.m_page_general.Controls.Add(this.m_policy);
		  this.m_page_general.Controls.Add(this.groupBox9);
		  this.m_page_general.Controls.Add(this.groupBox10);
		  this.m_page_general.Controls.Add(this.groupBox11);
		  resources.ApplyResources(this.m_page_general, "m_page_general");
		  this.m_page_general.Name = "m_page_general";
		  this.m_page_general.UseVisualStyleBackColor = true;
		  // 
		  // m_policy
		  // 
		  this.m_policy.Controls.Add(this.label22);
		  this.m_policy.Controls.Add(this.m_brs_usp);
		  this.m_policy.Controls.Add(this.m_usp);
		  resources.ApplyResources(this.m_policy, "m_policy");
		  this.m_policy.Name = "m_policy";
		  this.m_policy.TabStop = false;
		  // 
		  // label22
		  // 
		  resources.ApplyResources(this.label22, "label22");
		  this.label22.Name = "label22";
		  // 
		  // m_brs_usp
		  // 
		  resources.ApplyResources(this.m_brs_usp, "m_brs_usp");
		  this.m_brs_usp.Name = "m_brs_usp";
		  this.m_brs_usp.UseVisualStyleBackColor = true;
		  this.m_brs_usp.Click += new System.EventHandler(this.OnBrowseUsp);
		  // 
		  // m_usp
		  // 
		  resources.ApplyResources(this.m_usp, "m_usp");
		  this.m_usp.DefaultIndex = 0;
		  this.m_usp.EmptyIndex = 0;
		  this.m_usp.MaxEntries = 0;
		  this.m_usp.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_usp.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_usp.Name = "m_usp";
		  this.m_usp.ReadOnly = false;
		  this.m_usp.Short = false;
		  this.m_usp.OnModified += new System.EventHandler(this.OnChangeUsp);
		  // 
		  // groupBox9
		  // 
		  this.groupBox9.Controls.Add(this.m_sms);
		  this.groupBox9.Controls.Add(this.label30);
		  resources.ApplyResources(this.groupBox9, "groupBox9");
		  this.groupBox9.Name = "groupBox9";
		  this.groupBox9.TabStop = false;
		  // 
		  // m_sms
		  // 
		  resources.ApplyResources(this.m_sms, "m_sms");
		  this.m_sms.DefaultIndex = 0;
		  this.m_sms.EmptyIndex = 0;
		  this.m_sms.MaxEntries = 0;
		  this.m_sms.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_sms.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_sms.Name = "m_sms";
		  this.m_sms.ReadOnly = false;
		  this.m_sms.Short = false;
		  this.m_sms.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // label30
		  // 
		  resources.ApplyResources(this.label30, "label30");
		  this.label30.Name = "label30";
		  // 
		  // groupBox10
		  // 
		  this.groupBox10.Controls.Add(this.label33);
		  this.groupBox10.Controls.Add(this.m_vpr);
		  this.groupBox10.Controls.Add(this.m_vlg);
		  this.groupBox10.Controls.Add(this.label32);
		  resources.ApplyResources(this.groupBox10, "groupBox10");
		  this.groupBox10.Name = "groupBox10";
		  this.groupBox10.TabStop = false;
		  // 
		  // label33
		  // 
		  resources.ApplyResources(this.label33, "label33");
		  this.label33.Name = "label33";
		  // 
		  // m_vpr
		  // 
		  resources.ApplyResources(this.m_vpr, "m_vpr");
		  this.m_vpr.DefaultIndex = 0;
		  this.m_vpr.EmptyIndex = 0;
		  this.m_vpr.MaxEntries = 0;
		  this.m_vpr.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_vpr.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_vpr.Name = "m_vpr";
		  this.m_vpr.ReadOnly = false;
		  this.m_vpr.Short = true;
		  this.m_vpr.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_vlg
		  // 
		  resources.ApplyResources(this.m_vlg, "m_vlg");
		  this.m_vlg.DefaultIndex = 0;
		  this.m_vlg.EmptyIndex = 0;
		  this.m_vlg.MaxEntries = 0;
		  this.m_vlg.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_vlg.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_vlg.Name = "m_vlg";
		  this.m_vlg.ReadOnly = false;
		  this.m_vlg.Short = false;
		  this.m_vlg.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // label32
		  // 
		  resources.ApplyResources(this.label32, "label32");
		  this.label32.Name = "label32";
		  // 
		  // groupBox11
		  // 
		  this.groupBox11.Controls.Add(this.m_brs_sid);
		  this.groupBox11.Controls.Add(this.label29);
		  this.groupBox11.Controls.Add(this.m_tkd);
		  this.groupBox11.Controls.Add(this.m_bco);
		  this.groupBox11.Controls.Add(this.label28);
		  this.groupBox11.Controls.Add(this.m_sit);
		  this.groupBox11.Controls.Add(this.label27);
		  this.groupBox11.Controls.Add(this.m_cvt);
		  this.groupBox11.Controls.Add(this.label26);
		  this.groupBox11.Controls.Add(this.m_stx);
		  this.groupBox11.Controls.Add(this.label25);
		  this.groupBox11.Controls.Add(this.m_sid);
		  this.groupBox11.Controls.Add(this.label24);
		  resources.ApplyResources(this.groupBox11, "groupBox11");
		  this.groupBox11.Name = "groupBox11";
		  this.groupBox11.TabStop = false;
		  // 
		  // m_brs_sid
		  // 
		  resources.ApplyResources(this.m_brs_sid, "m_brs_sid");
		  this.m_brs_sid.Name = "m_brs_sid";
		  this.m_brs_sid.UseVisualStyleBackColor = true;
		  this.m_brs_sid.Click += new System.EventHandler(this.OnBrsSid);
		  // 
		  // label29
		  // 
		  resources.ApplyResources(this.label29, "label29");
		  this.label29.Name = "label29";
		  // 
		  // m_tkd
		  // 
		  resources.ApplyResources(this.m_tkd, "m_tkd");
		  this.m_tkd.DefaultIndex = 0;
		  this.m_tkd.EmptyIndex = 0;
		  this.m_tkd.MaxEntries = 0;
		  this.m_tkd.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_tkd.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_tkd.Name = "m_tkd";
		  this.m_tkd.ReadOnly = false;
		  this.m_tkd.Short = true;
		  this.m_tkd.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_bco
		  // 
		  resources.ApplyResources(this.m_bco, "m_bco");
		  this.m_bco.DefaultIndex = 0;
		  this.m_bco.EmptyIndex = 0;
		  this.m_bco.MaxEntries = 0;
		  this.m_bco.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_bco.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_bco.Name = "m_bco";
		  this.m_bco.ReadOnly = false;
		  this.m_bco.Short = true;
		  this.m_bco.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // label28
		  // 
		  resources.ApplyResources(this.label28, "label28");
		  this.label28.Name = "label28";
		  // 
		  // m_sit
		  // 
		  resources.ApplyResources(this.m_sit, "m_sit");
		  this.m_sit.DefaultIndex = 0;
		  this.m_sit.EmptyIndex = 0;
		  this.m_sit.MaxEntries = 0;
		  this.m_sit.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_sit.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_sit.Name = "m_sit";
		  this.m_sit.ReadOnly = false;
		  this.m_sit.Short = false;
		  this.m_sit.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // label27
		  // 
		  resources.ApplyResources(this.label27, "label27");
		  this.label27.Name = "label27";
		  // 
		  // m_cvt
		  // 
		  resources.ApplyResources(this.m_cvt, "m_cvt");
		  this.m_cvt.DefaultIndex = 0;
		  this.m_cvt.EmptyIndex = 0;
		  this.m_cvt.MaxEntries = 0;
		  this.m_cvt.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_cvt.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_cvt.Name = "m_cvt";
		  this.m_cvt.ReadOnly = false;
		  this.m_cvt.Short = false;
		  this.m_cvt.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // label26
		  // 
		  resources.ApplyResources(this.label26, "label26");
		  this.label26.Name = "label26";
		  // 
		  // m_stx
		  // 
		  resources.ApplyResources(this.m_stx, "m_stx");
		  this.m_stx.DefaultIndex = 0;
		  this.m_stx.EmptyIndex = 0;
		  this.m_stx.MaxEntries = 0;
		  this.m_stx.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_stx.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_stx.Name = "m_stx";
		  this.m_stx.ReadOnly = false;
		  this.m_stx.Short = false;
		  this.m_stx.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // label25
		  // 
		  resources.ApplyResources(this.label25, "label25");
		  this.label25.Name = "label25";
		  // 
		  // m_sid
		  // 
		  resources.ApplyResources(this.m_sid, "m_sid");
		  this.m_sid.DefaultIndex = 0;
		  this.m_sid.EmptyIndex = 0;
		  this.m_sid.MaxEntries = 0;
		  this.m_sid.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_sid.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_sid.Name = "m_sid";
		  this.m_sid.ReadOnly = false;
		  this.m_sid.Short = false;
		  this.m_sid.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // label24
		  // 
		  resources.ApplyResources(this.label24, "label24");
		  this.label24.Name = "label24";
		  // 
		  // m_page_fax
		  // 
		  this.m_page_fax.Controls.Add(this.groupBox5);
		  resources.ApplyResources(this.m_page_fax, "m_page_fax");
		  this.m_page_fax.Name = "m_page_fax";
		  this.m_page_fax.UseVisualStyleBackColor = true;
		  // 
		  // groupBox5
		  // 
		  this.groupBox5.Controls.Add(this.m_psm);
		  this.groupBox5.Controls.Add(this.m_pim);
		  this.groupBox5.Controls.Add(this.m_nochange_ocr);
		  this.groupBox5.Controls.Add(this.m_nochange_msc);
		  this.groupBox5.Controls.Add(this.m_ocr);
		  this.groupBox5.Controls.Add(this.m_label_dfi);
		  this.groupBox5.Controls.Add(this.m_mcs);
		  this.groupBox5.Controls.Add(this.m_label_drm);
		  this.groupBox5.Controls.Add(this.m_clo_2);
		  this.groupBox5.Controls.Add(this.m_clo_1);
		  this.groupBox5.Controls.Add(this.m_label_cpl);
		  this.groupBox5.Controls.Add(this.m_alo_2);
		  this.groupBox5.Controls.Add(this.m_alo_1);
		  this.groupBox5.Controls.Add(this.m_label_atl);
		  this.groupBox5.Controls.Add(this.button5);
		  this.groupBox5.Controls.Add(this.m_label_pro);
		  this.groupBox5.Controls.Add(this.button4);
		  this.groupBox5.Controls.Add(this.m_label_pri);
		  this.groupBox5.Controls.Add(this.button3);
		  this.groupBox5.Controls.Add(this.m_label_cfo);
		  this.groupBox5.Controls.Add(this.button2);
		  this.groupBox5.Controls.Add(this.m_label_cfi);
		  this.groupBox5.Controls.Add(this.m_dfi);
		  this.groupBox5.Controls.Add(this.m_drm);
		  this.groupBox5.Controls.Add(this.m_cpl);
		  this.groupBox5.Controls.Add(this.m_atl);
		  this.groupBox5.Controls.Add(this.m_pro);
		  this.groupBox5.Controls.Add(this.m_pri);
		  this.groupBox5.Controls.Add(this.m_cfo);
		  this.groupBox5.Controls.Add(this.m_cfi);
		  resources.ApplyResources(this.groupBox5, "groupBox5");
		  this.groupBox5.Name = "groupBox5";
		  this.groupBox5.TabStop = false;
		  // 
		  // m_psm
		  // 
		  resources.ApplyResources(this.m_psm, "m_psm");
		  this.m_psm.DefaultIndex = 0;
		  this.m_psm.EmptyIndex = 0;
		  this.m_psm.MaxEntries = 0;
		  this.m_psm.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_psm.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_psm.Name = "m_psm";
		  this.m_psm.ReadOnly = false;
		  this.m_psm.Short = false;
		  this.m_psm.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_pim
		  // 
		  resources.ApplyResources(this.m_pim, "m_pim");
		  this.m_pim.DefaultIndex = 0;
		  this.m_pim.EmptyIndex = 0;
		  this.m_pim.MaxEntries = 0;
		  this.m_pim.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_pim.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_pim.Name = "m_pim";
		  this.m_pim.ReadOnly = false;
		  this.m_pim.Short = false;
		  this.m_pim.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_nochange_ocr
		  // 
		  resources.ApplyResources(this.m_nochange_ocr, "m_nochange_ocr");
		  this.m_nochange_ocr.Name = "m_nochange_ocr";
		  this.m_nochange_ocr.UseVisualStyleBackColor = true;
		  this.m_nochange_ocr.Click += new System.EventHandler(this.OnNochangeOCR);
		  // 
		  // m_nochange_msc
		  // 
		  resources.ApplyResources(this.m_nochange_msc, "m_nochange_msc");
		  this.m_nochange_msc.Name = "m_nochange_msc";
		  this.m_nochange_msc.UseVisualStyleBackColor = true;
		  this.m_nochange_msc.Click += new System.EventHandler(this.OnNochangeMSC);
		  // 
		  // m_ocr
		  // 
		  resources.ApplyResources(this.m_ocr, "m_ocr");
		  this.m_ocr.Name = "m_ocr";
		  this.m_ocr.ThreeState = true;
		  this.m_ocr.UseVisualStyleBackColor = true;
		  this.m_ocr.Click += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_label_dfi
		  // 
		  resources.ApplyResources(this.m_label_dfi, "m_label_dfi");
		  this.m_label_dfi.Name = "m_label_dfi";
		  // 
		  // m_mcs
		  // 
		  resources.ApplyResources(this.m_mcs, "m_mcs");
		  this.m_mcs.Name = "m_mcs";
		  this.m_mcs.ThreeState = true;
		  this.m_mcs.UseVisualStyleBackColor = true;
		  this.m_mcs.Click += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_label_drm
		  // 
		  resources.ApplyResources(this.m_label_drm, "m_label_drm");
		  this.m_label_drm.Name = "m_label_drm";
		  // 
		  // m_clo_2
		  // 
		  resources.ApplyResources(this.m_clo_2, "m_clo_2");
		  this.m_clo_2.Name = "m_clo_2";
		  this.m_clo_2.UseVisualStyleBackColor = true;
		  this.m_clo_2.Click += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_clo_1
		  // 
		  resources.ApplyResources(this.m_clo_1, "m_clo_1");
		  this.m_clo_1.Name = "m_clo_1";
		  this.m_clo_1.UseVisualStyleBackColor = true;
		  this.m_clo_1.Click += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_label_cpl
		  // 
		  resources.ApplyResources(this.m_label_cpl, "m_label_cpl");
		  this.m_label_cpl.Name = "m_label_cpl";
		  // 
		  // m_alo_2
		  // 
		  resources.ApplyResources(this.m_alo_2, "m_alo_2");
		  this.m_alo_2.Name = "m_alo_2";
		  this.m_alo_2.UseVisualStyleBackColor = true;
		  this.m_alo_2.Click += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_alo_1
		  // 
		  resources.ApplyResources(this.m_alo_1, "m_alo_1");
		  this.m_alo_1.Name = "m_alo_1";
		  this.m_alo_1.UseVisualStyleBackColor = true;
		  this.m_alo_1.Click += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_label_atl
		  // 
		  resources.ApplyResources(this.m_label_atl, "m_label_atl");
		  this.m_label_atl.Name = "m_label_atl";
		  // 
		  // button5
		  // 
		  resources.ApplyResources(this.button5, "button5");
		  this.button5.Name = "button5";
		  this.button5.UseVisualStyleBackColor = true;
		  this.button5.Click += new System.EventHandler(this.OnBrowsePRO);
		  // 
		  // m_label_pro
		  // 
		  resources.ApplyResources(this.m_label_pro, "m_label_pro");
		  this.m_label_pro.Name = "m_label_pro";
		  // 
		  // button4
		  // 
		  resources.ApplyResources(this.button4, "button4");
		  this.button4.Name = "button4";
		  this.button4.UseVisualStyleBackColor = true;
		  this.button4.Click += new System.EventHandler(this.OnBrowsePRI);
		  // 
		  // m_label_pri
		  // 
		  resources.ApplyResources(this.m_label_pri, "m_label_pri");
		  this.m_label_pri.Name = "m_label_pri";
		  // 
		  // button3
		  // 
		  resources.ApplyResources(this.button3, "button3");
		  this.button3.Name = "button3";
		  this.button3.UseVisualStyleBackColor = true;
		  this.button3.Click += new System.EventHandler(this.OnBrowseCFO);
		  // 
		  // m_label_cfo
		  // 
		  resources.ApplyResources(this.m_label_cfo, "m_label_cfo");
		  this.m_label_cfo.Name = "m_label_cfo";
		  // 
		  // button2
		  // 
		  resources.ApplyResources(this.button2, "button2");
		  this.button2.Name = "button2";
		  this.button2.UseVisualStyleBackColor = true;
		  this.button2.Click += new System.EventHandler(this.OnBrowseCFI);
		  // 
		  // m_label_cfi
		  // 
		  resources.ApplyResources(this.m_label_cfi, "m_label_cfi");
		  this.m_label_cfi.Name = "m_label_cfi";
		  // 
		  // m_dfi
		  // 
		  resources.ApplyResources(this.m_dfi, "m_dfi");
		  this.m_dfi.DefaultIndex = 0;
		  this.m_dfi.EmptyIndex = 0;
		  this.m_dfi.MaxEntries = 0;
		  this.m_dfi.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_dfi.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_dfi.Name = "m_dfi";
		  this.m_dfi.ReadOnly = false;
		  this.m_dfi.Short = false;
		  this.m_dfi.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_drm
		  // 
		  resources.ApplyResources(this.m_drm, "m_drm");
		  this.m_drm.DefaultIndex = 0;
		  this.m_drm.EmptyIndex = 0;
		  this.m_drm.MaxEntries = 0;
		  this.m_drm.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_drm.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_drm.Name = "m_drm";
		  this.m_drm.ReadOnly = false;
		  this.m_drm.Short = false;
		  this.m_drm.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_cpl
		  // 
		  resources.ApplyResources(this.m_cpl, "m_cpl");
		  this.m_cpl.DefaultIndex = 0;
		  this.m_cpl.EmptyIndex = 0;
		  this.m_cpl.MaxEntries = 0;
		  this.m_cpl.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_cpl.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_cpl.Name = "m_cpl";
		  this.m_cpl.ReadOnly = false;
		  this.m_cpl.Short = false;
		  this.m_cpl.OnModified += new System.EventHandler(this.OnCPLModified);
		  // 
		  // m_atl
		  // 
		  resources.ApplyResources(this.m_atl, "m_atl");
		  this.m_atl.DefaultIndex = 0;
		  this.m_atl.EmptyIndex = 0;
		  this.m_atl.MaxEntries = 0;
		  this.m_atl.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_atl.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_atl.Name = "m_atl";
		  this.m_atl.ReadOnly = false;
		  this.m_atl.Short = false;
		  this.m_atl.OnModified += new System.EventHandler(this.OnATLModified);
		  // 
		  // m_pro
		  // 
		  resources.ApplyResources(this.m_pro, "m_pro");
		  this.m_pro.DefaultIndex = 0;
		  this.m_pro.EmptyIndex = 0;
		  this.m_pro.MaxEntries = 0;
		  this.m_pro.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_pro.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_pro.Name = "m_pro";
		  this.m_pro.ReadOnly = false;
		  this.m_pro.Short = false;
		  this.m_pro.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_pri
		  // 
		  resources.ApplyResources(this.m_pri, "m_pri");
		  this.m_pri.DefaultIndex = 0;
		  this.m_pri.EmptyIndex = 0;
		  this.m_pri.MaxEntries = 0;
		  this.m_pri.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_pri.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_pri.Name = "m_pri";
		  this.m_pri.ReadOnly = false;
		  this.m_pri.Short = false;
		  this.m_pri.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_cfo
		  // 
		  resources.ApplyResources(this.m_cfo, "m_cfo");
		  this.m_cfo.DefaultIndex = 0;
		  this.m_cfo.EmptyIndex = 0;
		  this.m_cfo.MaxEntries = 0;
		  this.m_cfo.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_cfo.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_cfo.Name = "m_cfo";
		  this.m_cfo.ReadOnly = false;
		  this.m_cfo.Short = false;
		  this.m_cfo.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_cfi
		  // 
		  resources.ApplyResources(this.m_cfi, "m_cfi");
		  this.m_cfi.DefaultIndex = 0;
		  this.m_cfi.EmptyIndex = 0;
		  this.m_cfi.MaxEntries = 0;
		  this.m_cfi.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_cfi.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_cfi.Name = "m_cfi";
		  this.m_cfi.ReadOnly = false;
		  this.m_cfi.Short = false;
		  this.m_cfi.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_page_permissions
		  // 
		  this.m_page_permissions.Controls.Add(this.m_nochange_uri);
		  this.m_page_permissions.Controls.Add(this.pictureBox6);
		  this.m_page_permissions.Controls.Add(this.m_sml);
		  this.m_page_permissions.Controls.Add(this.m_label_sml);
		  this.m_page_permissions.Controls.Add(this.m_label_dbl);
		  this.m_page_permissions.Controls.Add(this.m_dbl);
		  this.m_page_permissions.Controls.Add(this.m_default);
		  this.m_page_permissions.Controls.Add(this.m_uri);
		  resources.ApplyResources(this.m_page_permissions, "m_page_permissions");
		  this.m_page_permissions.Name = "m_page_permissions";
		  this.m_page_permissions.UseVisualStyleBackColor = true;
		  // 
		  // m_nochange_uri
		  // 
		  resources.ApplyResources(this.m_nochange_uri, "m_nochange_uri");
		  this.m_nochange_uri.Name = "m_nochange_uri";
		  this.m_nochange_uri.UseVisualStyleBackColor = true;
		  this.m_nochange_uri.Click += new System.EventHandler(this.OnNochangeURI);
		  // 
		  // pictureBox6
		  // 
		  resources.ApplyResources(this.pictureBox6, "pictureBox6");
		  this.pictureBox6.Name = "pictureBox6";
		  this.pictureBox6.TabStop = false;
		  // 
		  // m_sml
		  // 
		  resources.ApplyResources(this.m_sml, "m_sml");
		  this.m_sml.Name = "m_sml";
		  this.m_sml.ReadOnly = true;
		  this.m_sml.SelectedItemChanged += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_label_sml
		  // 
		  resources.ApplyResources(this.m_label_sml, "m_label_sml");
		  this.m_label_sml.Name = "m_label_sml";
		  // 
		  // m_label_dbl
		  // 
		  resources.ApplyResources(this.m_label_dbl, "m_label_dbl");
		  this.m_label_dbl.Name = "m_label_dbl";
		  // 
		  // m_dbl
		  // 
		  resources.ApplyResources(this.m_dbl, "m_dbl");
		  this.m_dbl.Name = "m_dbl";
		  this.m_dbl.TextChanged += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_default
		  // 
		  resources.ApplyResources(this.m_default, "m_default");
		  this.m_default.Name = "m_default";
		  this.m_default.UseVisualStyleBackColor = true;
		  this.m_default.Click += new System.EventHandler(this.OnSetDefault);
		  // 
		  // m_uri
		  // 
		  this.m_uri.CheckBoxes = true;
		  this.m_uri.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
		  this.col1});
		  this.m_uri.FullRowSelect = true;
		  this.m_uri.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("m_uri.Groups"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("m_uri.Groups1"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("m_uri.Groups2")))});
		  resources.ApplyResources(this.m_uri, "m_uri");
		  this.m_uri.Name = "m_uri";
		  this.m_uri.UseCompatibleStateImageBehavior = false;
		  this.m_uri.View = System.Windows.Forms.View.Details;
		  this.m_uri.SelectedIndexChanged += new System.EventHandler(this.m_uri_SelectedIndexChanged);
		  this.m_uri.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.OnUriItemCheck);
		  this.m_uri.Click += new System.EventHandler(this.OnUriItemClick);
		  // 
		  // col1
		  // 
		  resources.ApplyResources(this.col1, "col1");
		  // 
		  // m_page_voice
		  // 
		  this.m_page_voice.Controls.Add(this.groupBox6);
		  resources.ApplyResources(this.m_page_voice, "m_page_voice");
		  this.m_page_voice.Name = "m_page_voice";
		  this.m_page_voice.UseVisualStyleBackColor = true;
		  // 
		  // groupBox6
		  // 
		  this.groupBox6.Controls.Add(this.m_label_urn);
		  this.groupBox6.Controls.Add(this.m_urn);
		  this.groupBox6.Controls.Add(this.m_evb);
		  this.groupBox6.Controls.Add(this.m_label_evb);
		  this.groupBox6.Controls.Add(this.m_evr);
		  this.groupBox6.Controls.Add(this.m_label_evr);
		  this.groupBox6.Controls.Add(this.m_pnc);
		  this.groupBox6.Controls.Add(this.m_label_pnc);
		  this.groupBox6.Controls.Add(this.m_label_vas);
		  this.groupBox6.Controls.Add(this.m_sva);
		  this.groupBox6.Controls.Add(this.m_vas);
		  this.groupBox6.Controls.Add(this.m_label_sva);
		  this.groupBox6.Controls.Add(this.m_vpc);
		  this.groupBox6.Controls.Add(this.m_label_va3);
		  this.groupBox6.Controls.Add(this.m_label_va2);
		  this.groupBox6.Controls.Add(this.m_va1);
		  this.groupBox6.Controls.Add(this.m_label_cmp);
		  this.groupBox6.Controls.Add(this.m_mwi);
		  this.groupBox6.Controls.Add(this.m_label_vip);
		  this.groupBox6.Controls.Add(this.m_vip);
		  this.groupBox6.Controls.Add(this.m_label_mwi);
		  this.groupBox6.Controls.Add(this.m_cmp);
		  this.groupBox6.Controls.Add(this.m_label_va1);
		  this.groupBox6.Controls.Add(this.m_va2);
		  this.groupBox6.Controls.Add(this.m_va3);
		  this.groupBox6.Controls.Add(this.m_label_vpc);
		  resources.ApplyResources(this.groupBox6, "groupBox6");
		  this.groupBox6.Name = "groupBox6";
		  this.groupBox6.TabStop = false;
		  // 
		  // m_label_urn
		  // 
		  resources.ApplyResources(this.m_label_urn, "m_label_urn");
		  this.m_label_urn.Name = "m_label_urn";
		  // 
		  // m_urn
		  // 
		  resources.ApplyResources(this.m_urn, "m_urn");
		  this.m_urn.DefaultIndex = 0;
		  this.m_urn.EmptyIndex = 0;
		  this.m_urn.MaxEntries = 0;
		  this.m_urn.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_urn.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_urn.Name = "m_urn";
		  this.m_urn.ReadOnly = false;
		  this.m_urn.Short = false;
		  this.m_urn.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_evb
		  // 
		  resources.ApplyResources(this.m_evb, "m_evb");
		  this.m_evb.DefaultIndex = 0;
		  this.m_evb.EmptyIndex = 0;
		  this.m_evb.MaxEntries = 0;
		  this.m_evb.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_evb.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_evb.Name = "m_evb";
		  this.m_evb.ReadOnly = false;
		  this.m_evb.Short = false;
		  this.m_evb.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_label_evb
		  // 
		  resources.ApplyResources(this.m_label_evb, "m_label_evb");
		  this.m_label_evb.Name = "m_label_evb";
		  // 
		  // m_evr
		  // 
		  resources.ApplyResources(this.m_evr, "m_evr");
		  this.m_evr.DefaultIndex = 0;
		  this.m_evr.EmptyIndex = 0;
		  this.m_evr.MaxEntries = 0;
		  this.m_evr.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_evr.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_evr.Name = "m_evr";
		  this.m_evr.ReadOnly = false;
		  this.m_evr.Short = false;
		  this.m_evr.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_label_evr
		  // 
		  resources.ApplyResources(this.m_label_evr, "m_label_evr");
		  this.m_label_evr.Name = "m_label_evr";
		  // 
		  // m_pnc
		  // 
		  resources.ApplyResources(this.m_pnc, "m_pnc");
		  this.m_pnc.DefaultIndex = 0;
		  this.m_pnc.EmptyIndex = 0;
		  this.m_pnc.MaxEntries = 0;
		  this.m_pnc.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_pnc.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_pnc.Name = "m_pnc";
		  this.m_pnc.ReadOnly = false;
		  this.m_pnc.Short = false;
		  this.m_pnc.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_label_pnc
		  // 
		  resources.ApplyResources(this.m_label_pnc, "m_label_pnc");
		  this.m_label_pnc.Name = "m_label_pnc";
		  // 
		  // m_label_vas
		  // 
		  resources.ApplyResources(this.m_label_vas, "m_label_vas");
		  this.m_label_vas.Name = "m_label_vas";
		  // 
		  // m_sva
		  // 
		  resources.ApplyResources(this.m_sva, "m_sva");
		  this.m_sva.DefaultIndex = 0;
		  this.m_sva.EmptyIndex = 0;
		  this.m_sva.MaxEntries = 0;
		  this.m_sva.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_sva.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_sva.Name = "m_sva";
		  this.m_sva.ReadOnly = false;
		  this.m_sva.Short = false;
		  this.m_sva.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_vas
		  // 
		  resources.ApplyResources(this.m_vas, "m_vas");
		  this.m_vas.DefaultIndex = 0;
		  this.m_vas.EmptyIndex = 0;
		  this.m_vas.MaxEntries = 0;
		  this.m_vas.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_vas.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_vas.Name = "m_vas";
		  this.m_vas.ReadOnly = false;
		  this.m_vas.Short = false;
		  this.m_vas.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_label_sva
		  // 
		  resources.ApplyResources(this.m_label_sva, "m_label_sva");
		  this.m_label_sva.Name = "m_label_sva";
		  // 
		  // m_vpc
		  // 
		  resources.ApplyResources(this.m_vpc, "m_vpc");
		  this.m_vpc.DefaultIndex = 0;
		  this.m_vpc.EmptyIndex = 0;
		  this.m_vpc.MaxEntries = 0;
		  this.m_vpc.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_vpc.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_vpc.Name = "m_vpc";
		  this.m_vpc.ReadOnly = false;
		  this.m_vpc.Short = false;
		  this.m_vpc.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_label_va3
		  // 
		  resources.ApplyResources(this.m_label_va3, "m_label_va3");
		  this.m_label_va3.Name = "m_label_va3";
		  // 
		  // m_label_va2
		  // 
		  resources.ApplyResources(this.m_label_va2, "m_label_va2");
		  this.m_label_va2.Name = "m_label_va2";
		  // 
		  // m_va1
		  // 
		  resources.ApplyResources(this.m_va1, "m_va1");
		  this.m_va1.DefaultIndex = 0;
		  this.m_va1.EmptyIndex = 0;
		  this.m_va1.MaxEntries = 0;
		  this.m_va1.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_va1.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_va1.Name = "m_va1";
		  this.m_va1.ReadOnly = false;
		  this.m_va1.Short = false;
		  this.m_va1.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_label_cmp
		  // 
		  resources.ApplyResources(this.m_label_cmp, "m_label_cmp");
		  this.m_label_cmp.Name = "m_label_cmp";
		  // 
		  // m_mwi
		  // 
		  resources.ApplyResources(this.m_mwi, "m_mwi");
		  this.m_mwi.DefaultIndex = 0;
		  this.m_mwi.EmptyIndex = 0;
		  this.m_mwi.MaxEntries = 0;
		  this.m_mwi.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_mwi.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_mwi.Name = "m_mwi";
		  this.m_mwi.ReadOnly = false;
		  this.m_mwi.Short = false;
		  this.m_mwi.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_label_vip
		  // 
		  resources.ApplyResources(this.m_label_vip, "m_label_vip");
		  this.m_label_vip.Name = "m_label_vip";
		  // 
		  // m_vip
		  // 
		  resources.ApplyResources(this.m_vip, "m_vip");
		  this.m_vip.DefaultIndex = 0;
		  this.m_vip.EmptyIndex = 0;
		  this.m_vip.MaxEntries = 0;
		  this.m_vip.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_vip.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_vip.Name = "m_vip";
		  this.m_vip.ReadOnly = false;
		  this.m_vip.Short = false;
		  this.m_vip.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_label_mwi
		  // 
		  resources.ApplyResources(this.m_label_mwi, "m_label_mwi");
		  this.m_label_mwi.Name = "m_label_mwi";
		  // 
		  // m_cmp
		  // 
		  resources.ApplyResources(this.m_cmp, "m_cmp");
		  this.m_cmp.DefaultIndex = 0;
		  this.m_cmp.EmptyIndex = 0;
		  this.m_cmp.MaxEntries = 0;
		  this.m_cmp.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_cmp.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_cmp.Name = "m_cmp";
		  this.m_cmp.ReadOnly = false;
		  this.m_cmp.Short = false;
		  this.m_cmp.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_label_va1
		  // 
		  resources.ApplyResources(this.m_label_va1, "m_label_va1");
		  this.m_label_va1.Name = "m_label_va1";
		  // 
		  // m_va2
		  // 
		  resources.ApplyResources(this.m_va2, "m_va2");
		  this.m_va2.DefaultIndex = 0;
		  this.m_va2.EmptyIndex = 0;
		  this.m_va2.MaxEntries = 0;
		  this.m_va2.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_va2.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_va2.Name = "m_va2";
		  this.m_va2.ReadOnly = false;
		  this.m_va2.Short = false;
		  this.m_va2.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_va3
		  // 
		  resources.ApplyResources(this.m_va3, "m_va3");
		  this.m_va3.DefaultIndex = 0;
		  this.m_va3.EmptyIndex = 0;
		  this.m_va3.MaxEntries = 0;
		  this.m_va3.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_va3.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_va3.Name = "m_va3";
		  this.m_va3.ReadOnly = false;
		  this.m_va3.Short = false;
		  this.m_va3.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_label_vpc
		  // 
		  resources.ApplyResources(this.m_label_vpc, "m_label_vpc");
		  this.m_label_vpc.Name = "m_label_vpc";
		  // 
		  // m_page_finish
		  // 
		  this.m_page_finish.Controls.Add(this.groupBox8);
		  this.m_page_finish.Controls.Add(this.groupBox7);
		  resources.ApplyResources(this.m_page_finish, "m_page_finish");
		  this.m_page_finish.Name = "m_page_finish";
		  this.m_page_finish.UseVisualStyleBackColor = true;
		  // 
		  // groupBox8
		  // 
		  this.groupBox8.Controls.Add(this.m_logwindow);
		  resources.ApplyResources(this.groupBox8, "groupBox8");
		  this.groupBox8.Name = "groupBox8";
		  this.groupBox8.TabStop = false;
		  // 
		  // m_logwindow
		  // 
		  resources.ApplyResources(this.m_logwindow, "m_logwindow");
		  this.m_logwindow.Name = "m_logwindow";
		  this.m_logwindow.ReadOnly = true;
		  // 
		  // groupBox7
		  // 
		  this.groupBox7.Controls.Add(this.m_label_lan);
		  this.groupBox7.Controls.Add(this.m_htl);
		  this.groupBox7.Controls.Add(this.m_lan);
		  this.groupBox7.Controls.Add(this.m_label_htl);
		  this.groupBox7.Controls.Add(this.m_label_htm);
		  this.groupBox7.Controls.Add(this.m_brs_sfm);
		  this.groupBox7.Controls.Add(this.m_htm);
		  this.groupBox7.Controls.Add(this.m_sfm_1);
		  this.groupBox7.Controls.Add(this.m_label_sfm);
		  this.groupBox7.Controls.Add(this.m_label_sfm_2);
		  this.groupBox7.Controls.Add(this.m_sfm);
		  resources.ApplyResources(this.groupBox7, "groupBox7");
		  this.groupBox7.Name = "groupBox7";
		  this.groupBox7.TabStop = false;
		  // 
		  // m_label_lan
		  // 
		  resources.ApplyResources(this.m_label_lan, "m_label_lan");
		  this.m_label_lan.Name = "m_label_lan";
		  // 
		  // m_htl
		  // 
		  resources.ApplyResources(this.m_htl, "m_htl");
		  this.m_htl.DefaultIndex = 0;
		  this.m_htl.EmptyIndex = 0;
		  this.m_htl.MaxEntries = 0;
		  this.m_htl.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_htl.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_htl.Name = "m_htl";
		  this.m_htl.ReadOnly = false;
		  this.m_htl.Short = false;
		  this.m_htl.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_lan
		  // 
		  resources.ApplyResources(this.m_lan, "m_lan");
		  this.m_lan.DefaultIndex = 0;
		  this.m_lan.EmptyIndex = 0;
		  this.m_lan.MaxEntries = 0;
		  this.m_lan.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_lan.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_lan.Name = "m_lan";
		  this.m_lan.ReadOnly = false;
		  this.m_lan.Short = false;
		  this.m_lan.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_label_htl
		  // 
		  resources.ApplyResources(this.m_label_htl, "m_label_htl");
		  this.m_label_htl.Name = "m_label_htl";
		  // 
		  // m_label_htm
		  // 
		  resources.ApplyResources(this.m_label_htm, "m_label_htm");
		  this.m_label_htm.Name = "m_label_htm";
		  // 
		  // m_brs_sfm
		  // 
		  resources.ApplyResources(this.m_brs_sfm, "m_brs_sfm");
		  this.m_brs_sfm.Name = "m_brs_sfm";
		  this.m_brs_sfm.UseVisualStyleBackColor = true;
		  this.m_brs_sfm.Click += new System.EventHandler(this.OnFormatMenu);
		  // 
		  // m_htm
		  // 
		  resources.ApplyResources(this.m_htm, "m_htm");
		  this.m_htm.DefaultIndex = 0;
		  this.m_htm.EmptyIndex = 0;
		  this.m_htm.MaxEntries = 0;
		  this.m_htm.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_htm.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_htm.Name = "m_htm";
		  this.m_htm.ReadOnly = false;
		  this.m_htm.Short = false;
		  this.m_htm.OnModified += new System.EventHandler(this.OnSelchange);
		  // 
		  // m_sfm_1
		  // 
		  resources.ApplyResources(this.m_sfm_1, "m_sfm_1");
		  this.m_sfm_1.Name = "m_sfm_1";
		  this.m_sfm_1.TextChanged += new System.EventHandler(this.OnSFMFormatChanged);
		  // 
		  // m_label_sfm
		  // 
		  resources.ApplyResources(this.m_label_sfm, "m_label_sfm");
		  this.m_label_sfm.Name = "m_label_sfm";
		  // 
		  // m_label_sfm_2
		  // 
		  resources.ApplyResources(this.m_label_sfm_2, "m_label_sfm_2");
		  this.m_label_sfm_2.Name = "m_label_sfm_2";
		  // 
		  // m_sfm
		  // 
		  resources.ApplyResources(this.m_sfm, "m_sfm");
		  this.m_sfm.DefaultIndex = 0;
		  this.m_sfm.EmptyIndex = 0;
		  this.m_sfm.MaxEntries = 0;
		  this.m_sfm.MaximumSize = new System.Drawing.Size(500, 22);
		  this.m_sfm.MinimumSize = new System.Drawing.Size(40, 23);
		  this.m_sfm.Name = "m_sfm";
		  this.m_sfm.ReadOnly = false;
		  this.m_sfm.Short = false;
		  this.m_sfm.OnModified += new System.EventHandler(this.OnSFMChanged);
		  // 
		  // m_next
		  // 
		  resources.ApplyResources(this.m_next, "m_next");
		  this.m_next.Name = "m_next";
		  this.m_next.UseVisualStyleBackColor = true;
		  this.m_next.Click += new System.EventHandler(this.OnNext);
		  // 
		  // m_back
		  // 
		  resources.ApplyResources(this.m_back, "m_back");
		  this.m_back.Name = "m_back";
		  this.m_back.UseVisualStyleBackColor = true;
		  this.m_back.Click += new System.EventHandler(this.OnBack);
		  // 
		  // m_borderline
		  // 
		  resources.ApplyResources(this.m_borderline, "m_borderline");
		  this.m_borderline.Name = "m_borderline";
		  this.m_borderline.TabStop = false;
		  // 
		  // checkBox2
		  // 
		  resources.ApplyResources(this.checkBox2, "checkBox2");
		  this.checkBox2.Name = "checkBox2";
		  this.checkBox2.UseVisualStyleBackColor = true;
		  // 
		  // radioButton3
		  // 
		  resources.ApplyResources(this.radioButton3, "radioButton3");
		  this.radioButton3.Name = "radioButton3";
		  this.radioButton3.TabStop = true;
		  this.radioButton3.UseVisualStyleBackColor = true;
		  // 
		  // radioButton4
		  // 
		  resources.ApplyResources(this.radioButton4, "radioButton4");
		  this.radioButton4.Name = "radioButton4";
		  this.radioButton4.TabStop = true;
		  this.radioButton4.UseVisualStyleBackColor = true;
		  // 
		  // pictureBox5
		  // 
		  resources.ApplyResources(this.pictureBox5, "pictureBox5");
		  this.pictureBox5.Name = "pictureBox5";
		  this.pictureBox5.TabStop = false;
		  // 
		  // label8
		  // 
		  resources.ApplyResources(this.label8, "label8");
		  this.label8.Name = "label8";
		  // 
		  // textBox5
		  // 
		  resources.ApplyResources(this.textBox5, "textBox5");
		  this.textBox5.Name = "textBox5";
		  this.textBox5.ReadOnly = true;
		  // 
		  // label9
		  // 
		  resources.ApplyResources(this.label9, "label9");
		  this.label9.Name = "label9";
		  // 
		  // textBox6
		  // 
		  resources.ApplyResources(this.textBox6, "textBox6");
		  this.textBox6.Name = "textBox6";
		  this.textBox6.ReadOnly = true;
		  // 
		  // label10
		  // 
		  resources.ApplyResources(this.label10, "label10");
		  this.label10.Name = "label10";
		  // 
		  // textBox7
		  // 
		  resources.ApplyResources(this.textBox7, "textBox7");
		  this.textBox7.Name = "textBox7";
		  this.textBox7.ReadOnly = true;
		  // 
		  // label11
		  // 
		  resources.ApplyResources(this.label11, "label11");
		  this.label11.Name = "label11";
		  // 
		  // textBox8
		  // 
		  resources.ApplyResources(this.textBox8, "textBox8");
		  this.textBox8.Name = "textBox8";
		  this.textBox8.ReadOnly = true;
		  // 
		  // $this
		  // 
		  resources.ApplyResources(this, "$this");
		  this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		  this.Controls.Add(this.m_borderline);
		  this.Controls.Add(this.m_back);
		  this.Controls.Add(this.m_next);
		  this.Controls.Add(this.m_main_tab);
		  this.Controls.Add(this.m_cancel);
		  this.Controls.Add(this.m_help);
		  this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		  this.MaximizeBox = false;
		  this.Name = "AdminWizard";
		  this.ShowIcon = false;
		  this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
		  this.Load += new System.EventHandler(this.OnLoad);
		  this.m_main_tab.ResumeLayout(false);
		  this.m_page_folder.ResumeLayout(false);
		  this.m_page_folder.PerformLayout();
		  this.groupBox2.ResumeLayout(false);
		  this.groupBox2.PerformLayout();
		  ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
		  this.groupBox1.ResumeLayout(false);
		  this.groupBox1.PerformLayout();
		  ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
		  ((System.ComponentModel.ISupportInitialize)(this.m_folder_icon)).EndInit();
		  this.m_page_group.ResumeLayout(false);
		  this.m_page_group.PerformLayout();
		  this.groupBox3.ResumeLayout(false);
		  this.groupBox3.PerformLayout();
		  this.groupBox4.ResumeLayout(false);
		  this.groupBox4.PerformLayout();
		  ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
		  ((System.ComponentModel.ISupportInitialize)(this.m_group_icon)).EndInit();
		  this.m_page_general.ResumeLayout(false);
		  this.m_policy.ResumeLayout(false);
		  this.m_policy.PerformLayout();
		  this.groupBox9.ResumeLayout(false);
		  this.groupBox9.PerformLayout();
		  this.groupBox10.ResumeLayout(false);
		  this.groupBox10.PerformLayout();
		  this.groupBox11.ResumeLayout(false);
		  this.groupBox11.PerformLayout();
		  this.m_page_fax.ResumeLayout(false);
		  this.groupBox5.ResumeLayout(false);
		  this.groupBox5.PerformLayout();
		  this.m_page_permissions.ResumeLayout(false);
		  this.m_page_permissions.PerformLayout();
		  ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
		  this.m_page_voice.ResumeLayout(false);
		  this.groupBox6.ResumeLayout(false);
		  this.groupBox6.PerformLayout();
		  this.m_page_finish.ResumeLayout(false);
		  this.groupBox8.ResumeLayout(false);
		  this.groupBox8.PerformLayout();
		  this.groupBox7.ResumeLayout(false);
		  this.groupBox7.PerformLayout();
		  ((System.ComponentModel.ISupportInitialize)(this.m_borderline)).EndInit();
		  ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
		  this.ResumeLayout(false);
		 }
		 #endregion
		 
		 /// <summary>
		 /// Dispose frees it only when it is not null.
		 /// </summary>
		 private System.ComponentModel.IContainer components;
		 /// <summary>
		 /// Its Enabled state serves as the modified flag set by SetModified and cleared by
		 /// ResetModified.
		 /// </summary>
		 private System.Windows.Forms.Button m_help;
		 private System.Windows.Forms.Button m_cancel;
		 /// <summary>
		 /// SetFirstTab removes one page from it, so page indexes in CheckNext count only the
		 /// remaining pages.
		 /// </summary>
		 private System.Windows.Forms.TabControl m_main_tab;
		 private System.Windows.Forms.TabPage m_page_finish;
		 private System.Windows.Forms.Label m_label_sfm_2;
		 private fenrilin.SnapInCombobox m_sfm;
		 private System.Windows.Forms.Label m_label_sfm;
		 private fenrilin.SnapInCombobox m_htm;
		 private System.Windows.Forms.Label m_label_htm;
		 private fenrilin.SnapInCombobox m_lan;
		 private System.Windows.Forms.Label m_label_lan;
		 private System.Windows.Forms.Button m_brs_sfm;
		 /// <summary>
		 /// Free-format SFM text, enabled only for the last SFM entry and extended by the
		 /// placeholder menu.
		 /// </summary>
		 private System.Windows.Forms.TextBox m_sfm_1;
		 private System.Windows.Forms.TabPage m_page_fax;
		 private System.Windows.Forms.TabPage m_page_voice;
		 private System.Windows.Forms.TabPage m_page_permissions;
		 private fenrilin.SnapInCombobox m_htl;
		 private System.Windows.Forms.Label m_label_htl;
		 private fenrilin.SnapInCombobox m_sva;
		 private System.Windows.Forms.Label m_label_sva;
		 private fenrilin.SnapInCombobox m_va3;
		 private System.Windows.Forms.Label m_label_va3;
		 private fenrilin.SnapInCombobox m_va2;
		 private System.Windows.Forms.Label m_label_va2;
		 private fenrilin.SnapInCombobox m_cmp;
		 private System.Windows.Forms.Label m_label_cmp;
		 private fenrilin.SnapInCombobox m_vip;
		 private System.Windows.Forms.Label m_label_vip;
		 private fenrilin.SnapInCombobox m_mwi;
		 private System.Windows.Forms.Label m_label_mwi;
		 private fenrilin.SnapInCombobox m_va1;
		 private System.Windows.Forms.Label m_label_va1;
		 private fenrilin.SnapInCombobox m_vpc;
		 private System.Windows.Forms.Label m_label_vpc;
		 private fenrilin.SnapInCombobox m_vas;
		 private System.Windows.Forms.Label m_label_vas;
		 private System.Windows.Forms.Label m_label_sml;
		 private System.Windows.Forms.Label m_label_dbl;
		 private System.Windows.Forms.TextBox m_dbl;
		 /// <summary>
		 /// When checked, SetURI, SetDBL and SetSML show inherited values, and OnFinish writes "~D"
		 /// markers.
		 /// </summary>
		 private System.Windows.Forms.CheckBox m_default;
		 /// <summary>
		 /// Checkbox list of 23 permission items whose order is mapped to the stored URI string.
		 /// </summary>
		 private System.Windows.Forms.ListView m_uri;
		 /// <summary>
		 /// Holds 99 text entries built in SetSML; entry k stands for the value 99 - k.
		 /// </summary>
		 private System.Windows.Forms.DomainUpDown m_sml;
		 private System.Windows.Forms.ColumnHeader col1;
		 private System.Windows.Forms.TabPage m_page_folder;
		 private System.Windows.Forms.TabPage m_page_group;
		 /// <summary>
		 /// Its label switches to Finish on the last page, where a click calls OnFinish.
		 /// </summary>
		 private System.Windows.Forms.Button m_next;
		 private System.Windows.Forms.Button m_back;
		 private System.Windows.Forms.Label m_foldername;
		 private System.Windows.Forms.PictureBox pictureBox1;
		 private System.Windows.Forms.PictureBox m_folder_icon;
		 private System.Windows.Forms.PictureBox m_borderline;
		 private System.Windows.Forms.GroupBox groupBox2;
		 private System.Windows.Forms.PictureBox pictureBox4;
		 private System.Windows.Forms.GroupBox groupBox1;
		 private System.Windows.Forms.Label label1;
		 /// <summary>
		 /// Passed to Bulk_SaveCollection as the sublevel choice.
		 /// </summary>
		 private System.Windows.Forms.RadioButton m_folder_sublevel;
		 private System.Windows.Forms.RadioButton m_folder_onelevel;
		 private System.Windows.Forms.Label label6;
		 private System.Windows.Forms.TextBox m_folder_information;
		 private System.Windows.Forms.Label label5;
		 private System.Windows.Forms.TextBox m_folder_objects;
		 private System.Windows.Forms.Label label4;
		 private System.Windows.Forms.TextBox m_folder_description;
		 private System.Windows.Forms.Label label3;
		 private System.Windows.Forms.TextBox m_folder_type;
		/// <summary>
		/// ORed with m_group_include_groups in OnFinish; only one of them stays on a visible page.
		/// </summary>
		private System.Windows.Forms.CheckBox m_folder_include_groups;
		 private System.Windows.Forms.Label label7;
		 private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.CheckBox m_group_include_groups;
		 private System.Windows.Forms.GroupBox groupBox4;
		 private System.Windows.Forms.Label label12;
		 private System.Windows.Forms.TextBox m_group_information;
		 private System.Windows.Forms.Label label13;
		 private System.Windows.Forms.TextBox m_group_description;
		 private System.Windows.Forms.Label label14;
		 private System.Windows.Forms.TextBox m_group_objects;
		 private System.Windows.Forms.Label label15;
		 private System.Windows.Forms.TextBox m_group_type;
		 private System.Windows.Forms.Label m_groupname;
		 private System.Windows.Forms.PictureBox pictureBox7;
		 private System.Windows.Forms.PictureBox m_group_icon;
		 private System.Windows.Forms.CheckBox checkBox2;
		 private System.Windows.Forms.RadioButton radioButton3;
		 private System.Windows.Forms.RadioButton radioButton4;
		 private System.Windows.Forms.PictureBox pictureBox5;
		 private System.Windows.Forms.Label label8;
		 private System.Windows.Forms.TextBox textBox5;
		 private System.Windows.Forms.Label label9;
		 private System.Windows.Forms.TextBox textBox6;
		 private System.Windows.Forms.Label label10;
		 private System.Windows.Forms.TextBox textBox7;
		 private System.Windows.Forms.Label label11;
		 private System.Windows.Forms.TextBox textBox8;
		 private System.Windows.Forms.Label label17;
		 private System.Windows.Forms.TextBox m_group_displayname;
		 private System.Windows.Forms.GroupBox groupBox5;
		 private System.Windows.Forms.CheckBox m_ocr;
		 private System.Windows.Forms.Label m_label_dfi;
		 private System.Windows.Forms.CheckBox m_mcs;
		 private System.Windows.Forms.Label m_label_drm;
		 /// <summary>
		 /// With m_clo_1, encoded into CLO as a number from 1 to 4.
		 /// </summary>
		 private System.Windows.Forms.CheckBox m_clo_2;
		 private System.Windows.Forms.CheckBox m_clo_1;
		 private System.Windows.Forms.Label m_label_cpl;
		 /// <summary>
		 /// With m_alo_1, encoded into ALO as a number from 1 to 4.
		 /// </summary>
		 private System.Windows.Forms.CheckBox m_alo_2;
		 private System.Windows.Forms.CheckBox m_alo_1;
		 private System.Windows.Forms.Label m_label_atl;
		 private System.Windows.Forms.Button button5;
		 private System.Windows.Forms.Label m_label_pro;
		 private System.Windows.Forms.Button button4;
		 private System.Windows.Forms.Label m_label_pri;
		 private System.Windows.Forms.Button button3;
		 private System.Windows.Forms.Label m_label_cfo;
		 private System.Windows.Forms.Button button2;
		 private System.Windows.Forms.Label m_label_cfi;
		 private fenrilin.SnapInCombobox m_dfi;
		 private fenrilin.SnapInCombobox m_drm;
		 /// <summary>
		 /// Its OnModified handler is OnCPLModified, which locks the CLO boxes for marker values.
		 /// </summary>
		 private fenrilin.SnapInCombobox m_cpl;
		 /// <summary>
		 /// Its OnModified handler is OnATLModified, which locks the ALO boxes for marker values.
		 /// </summary>
		 private fenrilin.SnapInCombobox m_atl;
		 private fenrilin.SnapInCombobox m_pro;
		 private fenrilin.SnapInCombobox m_pri;
		 private fenrilin.SnapInCombobox m_cfo;
		 private fenrilin.SnapInCombobox m_cfi;
		 /// <summary>
		 /// Checked at load; while checked, OnFinish writes "~M" for OCR.
		 /// </summary>
		 private System.Windows.Forms.CheckBox m_nochange_ocr;
		 /// <summary>
		 /// Checked at load; while checked, OnFinish writes "~M" for MSC.
		 /// </summary>
		 private System.Windows.Forms.CheckBox m_nochange_msc;
		 /// <summary>
		 /// Checked at load; while checked, OnFinish writes "~M" for DBL, SML and URI.
		 /// </summary>
		 private System.Windows.Forms.CheckBox m_nochange_uri;
		 private System.Windows.Forms.PictureBox pictureBox6;
		 private System.Windows.Forms.GroupBox groupBox6;
		 private System.Windows.Forms.GroupBox groupBox8;
		 /// <summary>
		 /// Read-only box handed to Bulk_SaveCollection.
		 /// </summary>
		 private System.Windows.Forms.TextBox m_logwindow;
		 private System.Windows.Forms.GroupBox groupBox7;
		 private System.Windows.Forms.TabPage m_page_general;
		 private System.Windows.Forms.GroupBox m_policy;
		 private System.Windows.Forms.Label label22;
		 private System.Windows.Forms.Button m_brs_usp;
		 /// <summary>
		 /// Slot 2 holds the entry chosen by OnBrowseUsp; its OnModified handler refills all
		 /// controls.
		 /// </summary>
		 private fenrilin.SnapInCombobox m_usp;
		 private System.Windows.Forms.GroupBox groupBox9;
		 private fenrilin.SnapInCombobox m_sms;
		 private System.Windows.Forms.Label label30;
		 private System.Windows.Forms.GroupBox groupBox10;
		 private System.Windows.Forms.Label label33;
		 private fenrilin.SnapInCombobox m_vpr;
		 private fenrilin.SnapInCombobox m_vlg;
		 private System.Windows.Forms.Label label32;
		 private System.Windows.Forms.GroupBox groupBox11;
		 private System.Windows.Forms.Label label29;
		 private fenrilin.SnapInCombobox m_tkd;
		 private fenrilin.SnapInCombobox m_bco;
		 private System.Windows.Forms.Label label28;
		 private fenrilin.SnapInCombobox m_sit;
		 private System.Windows.Forms.Label label27;
		 private fenrilin.SnapInCombobox m_cvt;
		 private System.Windows.Forms.Label label26;
		 private fenrilin.SnapInCombobox m_stx;
		 private System.Windows.Forms.Label label25;
		 /// <summary>
		 /// Slot 3 holds the "~I" entry added by OnBrsSid.
		 /// </summary>
		 private fenrilin.SnapInCombobox m_sid;
		 private System.Windows.Forms.Label label24;
		 private System.Windows.Forms.Button m_brs_sid;
		 private fenrilin.SnapInCombobox m_pnc;
		 private System.Windows.Forms.Label m_label_pnc;
		 private fenrilin.SnapInCombobox m_evr;
		 private System.Windows.Forms.Label m_label_evr;
		 private fenrilin.SnapInCombobox m_evb;
		 private System.Windows.Forms.Label m_label_evb;
		 private fenrilin.SnapInCombobox m_psm;
		 private fenrilin.SnapInCombobox m_pim;
		 private System.Windows.Forms.Label m_label_urn;
		 private fenrilin.SnapInCombobox m_urn;
	}
}
