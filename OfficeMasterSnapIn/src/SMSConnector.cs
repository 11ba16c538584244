/*
 * Shows and edits one connector's settings in a tabbed Windows Forms dialog. The constructor
 * builds the controls and creates a CSGlobalSnapinHelper for the given path. It then loads the
 * combo box values and an encoded password, finds the connector's directory object to read its
 * routing list, and builds the domain list; when the base node check fails or the page is read
 * only, it disables the editing controls. Edits call SetModified, which enables Apply, and the
 * enabled Apply button doubles as the dirty flag. OnApply, which OK also runs, gathers every value
 * into the helper's collection and writes the routing list straight to the object at m_objpath. It
 * saves the collection only while Apply is still enabled, then resets the flag. m_snapinhelper,
 * m_objpath and m_password are set up by the constructor and read by the handlers, so the
 * constructor must finish before any handler runs.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.OfficeMaster
{
	/// <summary>
	/// A modal property dialog. Its state lives in private fields that the constructor fills and
	/// that only the event handlers wired in InitializeComponent change.
	/// </summary>
	public class SMSConnector : System.Windows.Forms.Form
	{
		/// <summary>
		/// Six of these seven combo boxes are loaded and saved under the attribute key spelled by
		/// their own suffix, such as m_coc under "COC". m_nps is the exception: it is loaded from
		/// "FSN" with a fixed item list and saved as "NPS".
		/// </summary>
		private fenrilin.SnapInCombobox m_coc;
		private fenrilin.SnapInCombobox m_pom;
		private fenrilin.SnapInCombobox m_dpr;
		private fenrilin.SnapInCombobox m_nps;
		private fenrilin.SnapInCombobox m_fun;
		private fenrilin.SnapInCombobox m_fsn;
		private fenrilin.SnapInCombobox m_bag;

		/// <summary>
		/// Created once in the constructor and shared by every handler for resource strings,
		/// loading values, collecting changes and saving them.
		/// </summary>
		private CSGlobalSnapinHelper m_snapinhelper;

		/// <summary>
		/// The connector name as passed in; it becomes the window title and headlines, and in
		/// escaped form the cn term of the LDAP search that sets m_objpath.
		/// </summary>
		private string m_commonname = "";
		/// <summary>
		/// Passed to the helper in the constructor and not read anywhere else in this class.
		/// </summary>
		private string m_path = "";
		/// <summary>
		/// The directory path returned by FindSingleObject in the constructor; it stays "" on the
		/// no-access path, and OnApply opens it again to write routingList.
		/// </summary>
		private string m_objpath = "";

		/// <summary>
		/// Holds the password as plain characters after the XOR step; m_fup never shows it, and
		/// OnApply encodes it again before saving.
		/// </summary>
		private string m_password = "";

		/// <summary>
		/// True when CheckBaseNode fails; then the constructor loads nothing and only disables the
		/// controls.
		/// </summary>
		private bool m_noaccess;
		/// <summary>
		/// Set to true when CheckReadOnly returns false and to false when it returns true; a true
		/// value makes the constructor call DisableAll after loading.
		/// </summary>
		private bool m_readonly;

		private System.Windows.Forms.ToolStripButton m_space_add;
		private System.Windows.Forms.ToolStripButton m_space_mod;
		private System.Windows.Forms.ToolStripButton m_space_remove;
		private System.Windows.Forms.ToolStripButton toolStripButton4;
		/// <summary>
		/// Its images come from the resource stream and are keyed by file name at indexes 0 to 6;
		/// it is created with the components container, so Dispose releases it.
		/// </summary>
		private System.Windows.Forms.ImageList iList;
		/// <summary>
		/// The designer container that Dispose(true) releases; it is what owns iList.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStripButton toolStripButton5;
		private System.Windows.Forms.ToolStripButton toolStripButton6;
		private System.Windows.Forms.ToolStripButton m_resolution_up;
		private System.Windows.Forms.ToolStripButton m_resolution_dn;
		private System.Windows.Forms.ToolStripButton m_edit_1;
		private System.Windows.Forms.ToolStripButton m_delete1;
		private System.Windows.Forms.ToolStripButton m_edit2;
		private System.Windows.Forms.ToolStripButton m_delete2;
		private System.Windows.Forms.TabControl m_tab;
		private System.Windows.Forms.TabPage m_tab_1;
		private System.Windows.Forms.TabPage m_tab_2;
		private System.Windows.Forms.TabPage m_tab_4;
		private System.Windows.Forms.TabPage m_tab_5;
		private System.Windows.Forms.TabPage m_tab_6;
		private System.Windows.Forms.TabPage m_tab_7;
		private System.Windows.Forms.Label m_headline_1;
		private System.Windows.Forms.PictureBox m_pic_1;
		private System.Windows.Forms.PictureBox m_line1;
		private System.Windows.Forms.Label m_label_pom;
		private System.Windows.Forms.Button m_ok;
		private System.Windows.Forms.Button m_cancel;
		private System.Windows.Forms.Button m_apply;
		private System.Windows.Forms.Button m_brs_pom;
		private System.Windows.Forms.Label m_label_bag;
		private System.Windows.Forms.Label m_label_coc;
		private System.Windows.Forms.Label m_label_dpr;
		private System.Windows.Forms.Label m_label_nps;
		private System.Windows.Forms.Label m_label_fup;
		private System.Windows.Forms.Label m_label_fun;
		private System.Windows.Forms.Label m_label_fsn;
		private System.Windows.Forms.PictureBox m_line2;
		private System.Windows.Forms.Label m_headline_2;
		private System.Windows.Forms.PictureBox m_pic_2;
		private System.Windows.Forms.PictureBox m_line4;
		private System.Windows.Forms.Label m_headline_4;
		private System.Windows.Forms.PictureBox m_pic_4;
		private System.Windows.Forms.PictureBox m_line5;
		private System.Windows.Forms.Label m_headline_5;
		private System.Windows.Forms.PictureBox m_pic_5;
		private System.Windows.Forms.PictureBox m_line6;
		private System.Windows.Forms.Label m_headline_6;
		private System.Windows.Forms.PictureBox m_pic_6;
		private System.Windows.Forms.PictureBox m_line7;
		private System.Windows.Forms.Label m_headline_7;
		private System.Windows.Forms.PictureBox m_pic_7;
		/// <summary>
		/// Holds the AddressSpaceItem entries, grouped by address type; OnApply turns its items, in
		/// list order, into the routingList values.
		/// </summary>
		private System.Windows.Forms.ListView m_space_list;
		private System.Windows.Forms.Label m_desc_1;
		/// <summary>
		/// Holds the AddressResolutionItem entries with check boxes; the order of the items and
		/// which are checked make up the USD value that OnApply saves.
		/// </summary>
		private System.Windows.Forms.ListView m_usd_list;
		private System.Windows.Forms.ColumnHeader m_dom;
		private System.Windows.Forms.ColumnHeader m_dom_type;
		private System.Windows.Forms.ListView m_mst_in_list;
		private System.Windows.Forms.ColumnHeader m_from;
		private System.Windows.Forms.ColumnHeader m_subject;
		private System.Windows.Forms.ColumnHeader m_sent;
		private System.Windows.Forms.ListView m_mts_out_list;
		private System.Windows.Forms.ColumnHeader m_from2;
		private System.Windows.Forms.ColumnHeader m_subject2;
		private System.Windows.Forms.ColumnHeader m_sent2;
		private System.Windows.Forms.ToolStrip m_addresses;
		private System.Windows.Forms.ToolStrip m_adr_resolve_strip;
		private System.Windows.Forms.ToolStrip m_mts_in_strip;
		private System.Windows.Forms.ToolStrip m_mts_out_strip;
		private System.Windows.Forms.Label m_desc_3;
		private System.Windows.Forms.Label m_desc_2;
		private System.Windows.Forms.Label m_desc_4;
		private System.Windows.Forms.ColumnHeader m_addr_type;
		private System.Windows.Forms.ColumnHeader m_addr_addr;
		private System.Windows.Forms.ColumnHeader m_addr_cost;
		private System.Windows.Forms.Button m_help;
		/// <summary>
		/// A password-style text box that only ever displays m_default_password while it is not
		/// focused; the real value is kept in m_password.
		/// </summary>
		private System.Windows.Forms.TextBox m_fup;

		/// <summary>
		/// InitializeComponent has to run first because every later step reads or changes controls
		/// it creates; CommonName supplies the title and headlines, and Path goes only to the
		/// helper.
		/// </summary>
		public SMSConnector (string CommonName, string Path)
		{
			InitializeComponent ();
			// Assigning a Renderer replaces the Professional render mode that the designer set on
			// each of the four tool strips with this custom renderer.
			m_addresses.Renderer = new SpecialToolStripRenderer ();
			m_adr_resolve_strip.Renderer = new SpecialToolStripRenderer ();
			m_mts_in_strip.Renderer = new SpecialToolStripRenderer ();
			m_mts_out_strip.Renderer = new SpecialToolStripRenderer ();

			m_commonname = CommonName;
			m_path = Path;

			// The headlines are set before any access check, so the name shows even when nothing
			// else can be loaded.
			SetHeadline (CommonName);

			// This Fadsi2 instance belongs to the helper; the routing object is opened later
			// through a separate instance.
			Fadsi2 fadsi = new Fadsi2 ();
			m_snapinhelper = new CSGlobalSnapinHelper (CSSnapInType.TypeConnector, Path, fadsi);
			// The result of CheckBaseNode decides whether any data is loaded at all; failure skips
			// straight to the DisableAll path at the end.
			if (m_snapinhelper.CheckBaseNode ())
			{
				m_noaccess = false;
			}
			else
			{
				m_noaccess = true;
			}

			// if this property page is read only, then diable all controls
			//------------------------------------------------------------
			if (m_snapinhelper.CheckReadOnly ())
			{
				// A true result from CheckReadOnly leaves the page editable; only a false result
				// sets m_readonly, which leads to DisableAll after loading.
				m_readonly = false;
			}
			else
			{
				m_readonly = true;
			}
			// These locations are set after the resources have been applied, so they override any
			// positions from the resource file; the four strips sit on different tab pages, so
			// sharing (9, 83) does not make them overlap.
			m_addresses.Location = new Point (9, 83);
			m_adr_resolve_strip.Location = new Point (9, 83);
			m_mts_in_strip.Location = new Point (9, 83);
			m_mts_out_strip.Location = new Point (9, 83);

			// fill all controls with object data
			//-----------------------------------
			if (!m_noaccess)
			{
				// POM uses the DN combo box variant, and OnApply reads it back with
				// GetDNComboBoxValue, so the two calls must stay matched; OnBrsPOM also writes to
				// index 1 of this box.
				m_snapinhelper.InitializeDNComboBox (m_pom, "ids_pom", "POM");
				m_snapinhelper.InitializeComboBox (m_coc, "ids_coc", "COC");
				m_snapinhelper.InitializeComboBox (m_bag, "ids_bag", "BAG");

				// The same 7000 threshold appears three times: here to load the second tab's
				// fields, in OnApply to save them, and below to remove the tab. All three checks
				// must change together, or values would be saved that were never loaded.
				if (m_snapinhelper.GetObjectVersion () < 7000)
				{
					// Four resource keys handed in as the fixed item list for m_nps, which is
					// loaded from the "FSN" attribute but saved as "NPS".
					string[] nps_init = new string[] { "ids_nps0", "ids_nps1", "ids_nps2", "ids_nps3" };
					m_snapinhelper.InitializeComboBox (m_fsn, "ids_fsn", "FSN");
					m_snapinhelper.InitializeComboBox (m_fun, "ids_fun", "FUN");
					m_snapinhelper.InitializeComboBox (m_nps, "ids_nps", "FSN", nps_init);
					m_snapinhelper.InitializeComboBox (m_dpr, "ids_dpr", "DPR");

					// The stored FUP value is read as it is and then passed through XORPass;
					// OnApply applies the same XOR before writing, so a load and save without
					// edits writes back the stored form.
					m_password = m_snapinhelper.GetAdsiObject ().GetPrirozaAttribute ("FUP");
					m_password = XORPass (m_password);
					// Only the mask is put into the box; the decoded password never reaches a
					// control.
					m_fup.Text = m_default_password;
				}

				// open routing object
				//--------------------
				Fadsi2 objconn = new Fadsi2 ();
				// The configuration context serves as the search base for the routing object.
				string cfgcontext = objconn.GetConfigurationContext ();
				// The filter matches objects of either class whose cn equals the escaped common
				// name; escaping keeps characters in the name from changing the filter, so a name
				// "A(1)" is searched as cn=A\281\29.
				m_objpath = objconn.FindSingleObject (cfgcontext, "(&(|(objectClass=mailgateway)(objectClass=msExchRoutingSMTPConnector))(cn=" + EscapeLdapFilter (m_commonname) + "))");
				// If opening fails, the address-space tab is disabled, but m_objpath keeps
				// whatever FindSingleObject returned, and OnApply will try to open it again and
				// log the failure.
				if (objconn.OpenObject (m_objpath))
				{
					// routingList is read as a multi-valued attribute, and its values become the
					// items of m_space_list.
					string[] routing_list = objconn.GetMultiValueAttributes ("routingList");
					FillAddressSpace (routing_list);
				}
				else
				{
					m_space_list.Enabled = false;
					m_addresses.Enabled = false;
				}
				// The USD attribute and the helper object's domain list together decide which
				// domains appear in m_usd_list, and which of them are checked.
				string usd = m_snapinhelper.GetAdsiObject ().GetPrirozaAttribute ("USD");
				string[] domains = m_snapinhelper.GetAdsiObject ().GetDomains ();
				FillAddressResolutionList (usd, domains);

				// hide second tabpage for object version 7000 and above
				//-------------------------------------------------------
				if (m_snapinhelper.GetObjectVersion () >= 7000)
				{
					// From version 7000 on, the second tab is taken out of the tab control; its
					// controls still exist, but they were never loaded and OnApply does not save
					// them.
					m_tab.TabPages.Remove (m_tab_2);
				}

				// if this property page is read only, then diable all controls
				//------------------------------------------------------------
				if (m_readonly)
				{
					// A read-only page keeps the loaded values visible but disables them and the
					// OK button; ResetModified below keeps Apply disabled as well, so only Cancel
					// closes the page.
					DisableAll ();
				}

				// no status change yet
				//---------------------
				ResetModified ();
				// ResetModified runs after all filling so that Apply starts disabled, even if
				// filling raised OnModified events that reached OnSelChange; the return keeps the
				// no-access lines below for the failed CheckBaseNode case.
				return;
			}

			// On the no-access path nothing is loaded; the controls and OK are disabled, Apply is
			// reset, and Cancel remains the only way out.
			DisableAll ();
			ResetModified ();
		}

		/// <summary>
		/// Escapes the characters that have special meaning in an LDAP filter value as a backslash
		/// followed by two hex digits, and returns "" for null.
		/// </summary>
		private static string EscapeLdapFilter (string Value)
		{
			if (Value == null)
			{
				return "";
			}
			// The backslash has to be replaced first; otherwise the backslashes added by the later
			// replacements would be escaped again, and "*" would end up as "\5c2a". For example,
			// "a*b" becomes "a\2ab".
			return Value.Replace ("\\", "\\5c").Replace ("*", "\\2a").Replace ("(", "\\28").Replace (")", "\\29").Replace ("\0", "\\00");
		}

		private string SimpleDomain (string Domain)
		{
			// Turns a distinguished name into dotted form for display: "DC=corp,DC=local" gives
			// "corp.local". Only the exact uppercase "DC=" is removed.
			return Domain.Replace ("DC=", "").Replace (",", ".");
		}

		/// <summary>
		/// Builds m_usd_list in two passes. First come the USD entries in their stored order,
		/// checked when they are in Domains and marked unknown otherwise; then every domain not yet
		/// listed is appended unchecked. The checked items, in order, become the USD value OnApply
		/// saves.
		/// </summary>
		private void FillAddressResolutionList (string USD, string[] Domains)
		{
			// 1.) fill list with equipped address resolution
			//-----------------------------------------------
			string techdomain = m_snapinhelper.GetResourceString ("ids_domain_object");
			// These two resource strings are the Info text for known domains and for USD entries
			// that are not in the domain list.
			string unknown = m_snapinhelper.GetResourceString ("ids_domain_unknown");

			// Only the exact value "~E" skips the parse; an empty USD passes this test and,
			// because empty entries are removed, adds nothing.
			if ((USD != "~E") || (USD.Length == 0))
			{
				// The string is split on ';' with empty pieces dropped, so "DC=a,DC=b;;DC=c"
				// yields two entries.
				string[] adr_resolution_list = USD.Split (new char[] { (char)';' }, StringSplitOptions.RemoveEmptyEntries);
				for (int i = 0; i < adr_resolution_list.Length; i++)
				{
					// The membership test ignores case. Entries found among the domains are added
					// checked; the others are added unchecked as unknown, and so OnApply leaves
					// them out of USD unless the user checks them.
					if (DomainMemberOfList (adr_resolution_list[i], Domains))
					{
						AddressResolutionItem resolution = new AddressResolutionItem (SimpleDomain (adr_resolution_list[i]), adr_resolution_list[i], techdomain, DomainType.TypeDomain);
						resolution.Checked = true;
						m_usd_list.Items.Add (resolution);
					}
					else
					{
						AddressResolutionItem resolution = new AddressResolutionItem (SimpleDomain (adr_resolution_list[i]), adr_resolution_list[i], unknown, DomainType.UnknownDomain);
						m_usd_list.Items.Add (resolution);
					}
				}
			}

			// 2.) fill list with unchecked address resolution 
			//------------------------------------------------
			for (int i = 0; i < Domains.Length; i++)
			{
				// Paths already listed from USD are skipped, compared without regard to case, so
				// each listed domain appears once and keeps its USD position.
				if (NotAlreadyInUSDList (Domains[i]))
				{
					AddressResolutionItem resolution = new AddressResolutionItem (SimpleDomain (Domains[i]), Domains[i], techdomain, DomainType.TypeDomain);
					m_usd_list.Items.Add (resolution);
				}
			}

			// no enterprise extention ?
			//--------------------------
			if (Domains.Length < 2)
			{
				// With fewer than two domains the list is disabled, and the selection step below
				// is skipped.
				m_usd_list.Enabled = false;
				return;
			}

			// select second list item
			//------------------------
			if (m_usd_list.Items.Count > 0)
			{
				// This selects the second entry, not the first.
				m_usd_list.Items[1].Selected = true;
			}
		}

		/// <summary>
		/// A linear scan that compares lowercased strings and returns true on the first match; an
		/// empty list gives false.
		/// </summary>
		private bool DomainMemberOfList (string Domain, string[] Domainlist)
		{
			for (int i = 0; i < Domainlist.Length; i++)
			{
				if (Domain.ToLower () == Domainlist[i].ToLower ())
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Scans the items already in m_usd_list by Path, ignoring case; it returns false as soon
		/// as one matches.
		/// </summary>
		private bool NotAlreadyInUSDList (string Domain)
		{
			for (int i = 0; i < m_usd_list.Items.Count; i++)
			{
				if (((AddressResolutionItem)m_usd_list.Items[i]).Path.ToLower () == Domain.ToLower ())
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// XORs each character with 15; because XOR undoes itself, the same method decodes the
		/// value loaded in the constructor and encodes it again in OnApply.
		/// </summary>
		private string XORPass (string Password)
		{
			// Empty input returns "" without building an array.
			if (Password.Length > 0)
			{
				char[] ret = new char[Password.Length];
				char[] chararray = Password.ToCharArray ();
				for (int i = 0; i < Password.Length; i++)
				{
					// Stops at the first NUL character; the remaining slots of ret keep their
					// default '\0', so the result is as long as the input.
					if (chararray[i] == 0)
					{
						break;
					}
					// The cast to byte keeps only the low 8 bits of each character, and XOR with
					// 15 flips the lowest four: 'A' (0x41) becomes 0x4E, 'N', and 'N' becomes 'A'
					// again.
					ret[i] = (char)((byte)(chararray[i]) ^ 15);
				}
				return new string (ret);
			}
			return "";
		}

		/// <summary>
		/// Disables the value controls, their labels, the browse button, the tool strips, the lists
		/// and OK. The tab control, Cancel and Help stay enabled, so pages can still be viewed and
		/// the dialog closed; Apply is left to ResetModified.
		/// </summary>
		private void DisableAll ()
		{
			m_pom.Enabled = false;
			m_label_pom.Enabled = false;
			m_brs_pom.Enabled = false;
			m_coc.Enabled = false;
			m_label_coc.Enabled = false;
			m_bag.Enabled = false;
			m_label_bag.Enabled = false;
			m_fsn.Enabled = false;
			m_label_fsn.Enabled = false;
			m_fun.Enabled = false;
			m_label_fun.Enabled = false;
			m_fup.Enabled = false;
			m_label_fup.Enabled = false;
			m_nps.Enabled = false;
			m_label_nps.Enabled = false;
			m_dpr.Enabled = false;
			m_label_dpr.Enabled = false;

			m_fun.Enabled = false;
			m_label_fun.Enabled = false;

			m_addresses.Enabled = false;
			m_space_list.Enabled = false;

			m_adr_resolve_strip.Enabled = false;
			m_usd_list.Enabled = false;

			m_mst_in_list.Enabled = false;
			m_mts_out_list.Enabled = false;

			// With OK disabled, OnOK and thus OnApply cannot run from that button.
			m_ok.Enabled = false;
		}

		private void SetHeadline (string Headline)
		{
			// Sets the window title and the six headline labels to the same text; the label on the
			// second tab is set even when that tab is removed later.
			Text = Headline;
			m_headline_1.Text = Headline;
			m_headline_2.Text = Headline;
			m_headline_4.Text = Headline;
			m_headline_5.Text = Headline;
			m_headline_6.Text = Headline;
			m_headline_7.Text = Headline;
		}

		/// <summary>
		/// Adds one AddressSpaceItem per routing value and puts each into a group named by its
		/// address type, then selects the first item.
		/// </summary>
		private void FillAddressSpace (string[] RoutingList)
		{
			// Returns without adding anything when the array is null or when its first value is
			// empty; only the first value is tested.
			if ((RoutingList == null) || (RoutingList[0].Length == 0))
			{
				return;
			}

			for (int i = 0; i < RoutingList.Length; i++)
			{
				AddressSpaceItem address = new AddressSpaceItem (RoutingList[i]);
				// Groups are keyed and titled by AddressType and created on first use, so each
				// type gets exactly one group.
				if (m_space_list.Groups[address.AddressType] == null)
				{
					m_space_list.Groups.Add (address.AddressType, address.AddressType);
				}
				// Items.Add returns the added item, so its Group is assigned in the same
				// statement.
				m_space_list.Items.Add (address).Group = m_space_list.Groups[address.AddressType];
			}

			// select first list item
			//-----------------------
			if (m_space_list.Items.Count > 0)
			{
				// The first item is preselected so that edit and remove have a target right away.
				m_space_list.Items[0].Selected = true;
			}
		}

		/// <summary>
		/// Returns the index of the lowest selected item, or -1 when none is selected; multiple
		/// selection is left at its default here, so with several items selected the first one
		/// wins.
		/// </summary>
		private int GetSelectedSpaceItem ()
		{
			for (int i = 0; i < m_space_list.Items.Count; i++)
			{
				if (m_space_list.Items[i].Selected)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Returns the selected index, or -1 when none is selected; m_usd_list has MultiSelect
		/// turned off, so at most one item can be selected.
		/// </summary>
		private int GetSelectedResolutionItem ()
		{
			for (int i = 0; i < m_usd_list.Items.Count; i++)
			{
				if (m_usd_list.Items[i].Selected)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// The dialog takes address, type and cost in the same order as in OnEditAddress, so a new
		/// entry starts as address "*", type "SMS" and cost 1.
		/// </summary>
		private void OnAddAddress (object sender, System.EventArgs e)
		{
			AddrSpaceEdit edit = new AddrSpaceEdit ("*", "SMS", 1);
			edit.Owner = this;

			if (edit.ShowDialog (this) == DialogResult.OK)
			{
				// Duplicates are matched on type and address without regard to case; the cost
				// plays no part, so "SMS:*" with cost 2 counts as present when "sms:*" with cost 1
				// exists.
				if (NotPresent (edit.AddressType, edit.Address))
				{
					// The item is built from a string of the form "type:address;cost", the same
					// shape OnApply writes to routingList; the defaults give "SMS:*;1".
					AddressSpaceItem space = new AddressSpaceItem (edit.AddressType + ":" + edit.Address + ";" + edit.Cost.ToString ());
					if (m_space_list.Groups[space.AddressType] == null)
					{
						m_space_list.Groups.Add (space.AddressType, space.AddressType);
					}
					// The group is created when missing and assigned before the item joins the
					// list, as in FillAddressSpace.
					space.Group = m_space_list.Groups[space.AddressType];
					m_space_list.Items.Add (space);
				}
				else
				{
					string caption = m_snapinhelper.GetResourceString ("ids_addr_space");
					MessageBox.Show (m_snapinhelper.GetResourceString ("ids_addr_space_2"), caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				// Runs after every OK answer, whether the entry was added or rejected as a
				// duplicate.
				SetModified ();
			}
		}

		/// <summary>
		/// Returns false on the first item whose type and address both match, ignoring case; it
		/// returns true for an empty list.
		/// </summary>
		private bool NotPresent (string AddressType, string Address)
		{
			for (int i = 0; i < m_space_list.Items.Count; i++)
			{
				AddressSpaceItem space = (AddressSpaceItem)m_space_list.Items[i];
				if ((space.AddressType.ToLower () == AddressType.ToLower ()) &&
					(space.Address.ToLower () == Address.ToLower ()))
				{
					return false;
				}
			}
			return true;
		}

		private void OnDoubleClick (object sender, System.EventArgs e)
		{
			// A double click in the list does exactly what the edit button does.
			OnEditAddress (sender, e);
		}

		/// <summary>
		/// Edits the first selected item in place; with nothing selected it returns without showing
		/// the dialog or marking a change.
		/// </summary>
		private void OnEditAddress (object sender, System.EventArgs e)
		{
			// 1.) find out selected item
			//---------------------------
			int selected = GetSelectedSpaceItem ();
			if (selected >= 0)
			{
				AddressSpaceItem space = (AddressSpaceItem)m_space_list.Items[selected];
				AddrSpaceEdit edit = new AddrSpaceEdit (space.Address, space.AddressType, space.Cost);
				edit.Owner = this;
				edit.SetEditMode ();

				if (edit.ShowDialog (this) == DialogResult.OK)
				{
					// update affected item
					//---------------------
					space.AddressType = edit.AddressType;
					space.Address = edit.Address;
					space.Cost = edit.Cost;
					// A changed type may have no group yet, so the group is created before the
					// item is moved into it; the old group stays in the list's Groups collection.
					if (m_space_list.Groups[space.AddressType] == null)
					{
						m_space_list.Groups.Add (space.AddressType, space.AddressType);
					}
					space.Group = m_space_list.Groups[space.AddressType];

					SetModified ();
				}
			}
		}

		/// <summary>
		/// Removes the first selected item after a Yes/No confirmation; SetModified runs even when
		/// nothing is selected or the user answers No.
		/// </summary>
		private void OnRemoveAddress (object sender, System.EventArgs e)
		{
			// 1.) find out selected item
			//---------------------------
			int selected = GetSelectedSpaceItem ();
			if (selected >= 0)
			{
				string caption = m_snapinhelper.GetResourceString ("ids_addr_space");
				if (MessageBox.Show (m_snapinhelper.GetResourceString ("ids_addr_space_1"), caption, MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					// Only one item is removed, even when several are selected.
					m_space_list.Items[selected].Remove ();
				}
			}
			SetModified ();
		}

		/// <summary>
		/// Moves the selected domain up one place by swapping item contents, which changes the
		/// order OnApply writes into USD.
		/// </summary>
		private void OnDomainUp (object sender, System.EventArgs e)
		{
			// top item ?
			//-----------
			if (m_usd_list.Items.Count < 2)
			{
				return;
			}
			// With MultiSelect off, the top item being selected means it is the only selection,
			// and there is nothing above it to swap with.
			if (m_usd_list.Items[0].Selected)
			{
				return;
			}

			// 1.) find out selected item
			//---------------------------
			int selected = GetSelectedResolutionItem ();
			// No selection means nothing to move; reaching here with the top item unselected
			// ensures selected is at least 1.
			if (selected < 0)
			{
				return;
			}

			// 2.) exchange items
			//-------------------
			// three way exchange
			int help = ((AddressResolutionItem)m_usd_list.Items[selected - 1]).ImageIndex;
			string h1 = ((AddressResolutionItem)m_usd_list.Items[selected - 1]).Text;
			bool h2 = ((AddressResolutionItem)m_usd_list.Items[selected - 1]).Checked;
			string h3 = ((AddressResolutionItem)m_usd_list.Items[selected - 1]).Info;
			string h4 = ((AddressResolutionItem)m_usd_list.Items[selected - 1]).Path;

			((AddressResolutionItem)m_usd_list.Items[selected - 1]).ImageIndex = ((AddressResolutionItem)m_usd_list.Items[selected]).ImageIndex;
			((AddressResolutionItem)m_usd_list.Items[selected - 1]).Text = ((AddressResolutionItem)m_usd_list.Items[selected]).Text;
			((AddressResolutionItem)m_usd_list.Items[selected - 1]).Checked = ((AddressResolutionItem)m_usd_list.Items[selected]).Checked;
			((AddressResolutionItem)m_usd_list.Items[selected - 1]).Info = ((AddressResolutionItem)m_usd_list.Items[selected]).Info;
			((AddressResolutionItem)m_usd_list.Items[selected - 1]).Path = ((AddressResolutionItem)m_usd_list.Items[selected]).Path;

			((AddressResolutionItem)m_usd_list.Items[selected]).ImageIndex = help;
			((AddressResolutionItem)m_usd_list.Items[selected]).Text = h1;
			((AddressResolutionItem)m_usd_list.Items[selected]).Checked = h2;
			((AddressResolutionItem)m_usd_list.Items[selected]).Info = h3;
			((AddressResolutionItem)m_usd_list.Items[selected]).Path = h4;

			// set new cursor
			//---------------
			m_usd_list.Items[selected].Selected = false;
			// The selection follows the moved entry, so repeated clicks keep moving the same
			// domain.
			m_usd_list.Items[selected - 1].Selected = true;

			SetModified ();
		}

		/// <summary>
		/// The mirror of OnDomainUp: it moves the selected domain down one place by swapping
		/// contents with the next item.
		/// </summary>
		private void OnDomainDown (object sender, System.EventArgs e)
		{
			// bottom item ?
			//--------------
			if (m_usd_list.Items.Count < 2)
			{
				return;
			}
			// If the last item is selected there is nothing below to swap with, and nothing
			// changes.
			if (m_usd_list.Items[m_usd_list.Items.Count - 1].Selected)
			{
				return;
			}

			// 1.) find out selected item
			//---------------------------
			int selected = GetSelectedResolutionItem ();
			if (selected < 0)
			{
				return;
			}

			// 2.) exchange items
			//-------------------
			// three way exchange
			int help = ((AddressResolutionItem)m_usd_list.Items[selected + 1]).ImageIndex;
			string h1 = ((AddressResolutionItem)m_usd_list.Items[selected + 1]).Text;
			bool h2 = ((AddressResolutionItem)m_usd_list.Items[selected + 1]).Checked;
			string h3 = ((AddressResolutionItem)m_usd_list.Items[selected + 1]).Info;
			string h4 = ((AddressResolutionItem)m_usd_list.Items[selected + 1]).Path;

			((AddressResolutionItem)m_usd_list.Items[selected + 1]).ImageIndex = ((AddressResolutionItem)m_usd_list.Items[selected]).ImageIndex;
			((AddressResolutionItem)m_usd_list.Items[selected + 1]).Text = ((AddressResolutionItem)m_usd_list.Items[selected]).Text;
			((AddressResolutionItem)m_usd_list.Items[selected + 1]).Checked = ((AddressResolutionItem)m_usd_list.Items[selected]).Checked;
			((AddressResolutionItem)m_usd_list.Items[selected + 1]).Info = ((AddressResolutionItem)m_usd_list.Items[selected]).Info;
			((AddressResolutionItem)m_usd_list.Items[selected + 1]).Path = ((AddressResolutionItem)m_usd_list.Items[selected]).Path;

			((AddressResolutionItem)m_usd_list.Items[selected]).ImageIndex = help;
			((AddressResolutionItem)m_usd_list.Items[selected]).Text = h1;
			((AddressResolutionItem)m_usd_list.Items[selected]).Checked = h2;
			((AddressResolutionItem)m_usd_list.Items[selected]).Info = h3;
			((AddressResolutionItem)m_usd_list.Items[selected]).Path = h4;

			// set new cursor
			//---------------
			m_usd_list.Items[selected].Selected = false;
			m_usd_list.Items[selected + 1].Selected = true;

			SetModified ();
		}

		private void SetModified ()
		{
			// The enabled state of Apply is the dirty flag; OnApply checks it before
			// SaveCollection.
			m_apply.Enabled = true;
		}

		private void ResetModified ()
		{
			// Disables Apply, which clears the dirty flag; it runs after loading and at the end of
			// each OnApply.
			m_apply.Enabled = false;
		}

		/// <summary>
		/// Wired to the OnModified event of all seven combo boxes, so any change there enables
		/// Apply.
		/// </summary>
		private void OnSelChange (object sender, System.EventArgs e)
		{
			SetModified ();
		}

		/// <summary>
		/// Lets the user pick an object in a directory browser and stores its cn and path as item 1
		/// of m_pom, creating that item when missing.
		/// </summary>
		private void OnBrsPOM (object sender, System.EventArgs e)
		{
			string browsertitle = m_snapinhelper.GetResourceString ("ids_get_pom");

			string objpath = "";
			ADsBrowser browser = new ADsBrowser ();
			browser.Headline = browsertitle;
			browser.Owner = this;
			// The first filter also lets through organizational units and containers; the second
			// matches only users and public folders that have an SMTP proxy address. Both exclude
			// contacts and any cn that ends in "$".
			browser.InitBrowser (ADRootType.rootDomain, "(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=publicFolder)(proxyAddresses=SMTP:*))(objectClass=organizationalUnit)(objectClass=container))(!(objectClass=contact))(!(cn=*$)))",
				"(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=publicFolder)(proxyAddresses=SMTP:*)))(!(objectClass=contact))(!(cn=*$)))", "");
			browser.SetFilterObjectClass ("user", "publicFolder");
			if (browser.ShowDialog (this) == DialogResult.OK)
			{
				SnapInBoxItem item = null;
				try
				{
					// GetItem(1) may throw when there is no item at index 1; any exception is
					// treated as a missing item, and a new one is added below.
					item = m_pom.GetItem (1);
				}
				catch
				{
					item = null;
				}
				objpath = browser.GetObjectPath ();
				if (objpath.Contains ("LDAP://"))
				{
					objpath = objpath.Substring (7);
				}
				if (item != null)
				{
					// The existing item 1 is overwritten with the chosen cn and path, written back
					// and selected, so the box does not grow on repeated browsing.
					item.DisplayText = browser.GetObjectAttribute ("cn");
					item.TextValue = objpath;
					m_pom.SetItem (item, 1);
					m_pom.SetCurSel (1);
				}
				else
				{
					// With no item at index 1, the chosen object is appended, and index 1 is
					// selected.
					m_pom.AddSnapInBoxItem (browser.GetObjectAttribute ("cn"), m_snapinhelper.GetDefaultFont (), 0, 0, 0, Color.Black, objpath, 0, 1, "", "");
					m_pom.SetCurSel (1);
				}
				SetModified ();
			}
		}

		/// <summary>
		/// The mask shown in m_fup; matching the box text against it tells OnKillFocusFUP whether
		/// the user typed anything. Field initializers run before the constructor body, so it is
		/// set by the time the constructor uses it.
		/// </summary>
		private string m_default_password = "#################";

		/// <summary>
		/// On Leave, the typed text replaces m_password and marks a change; an empty box, or one
		/// still showing the mask, keeps the previous password. Either way the mask is put back.
		/// </summary>
		private void OnKillFocusFUP (object sender, System.EventArgs e)
		{
			if ((m_fup.Text.Length > 0) && (m_fup.Text != m_default_password))
			{
				m_password = m_fup.Text;
				SetModified ();
			}
			m_fup.Text = m_default_password;
		}

		private void OnSetFocusFUP (object sender, System.EventArgs e)
		{
			// On Enter, the box is emptied so that typing starts from nothing instead of editing
			// the mask.
			m_fup.Text = "";
		}

		private void OnOK (object sender, System.EventArgs e)
		{
			// OK always runs OnApply before closing, even when nothing was modified; OnApply then
			// writes the routing list but skips SaveCollection.
			OnApply (sender, e);
			Close ();
		}

		private void OnCancel (object sender, System.EventArgs e)
		{
			// Closes without applying; changes saved by an earlier Apply stay saved.
			Close ();
		}

		/// <summary>
		/// Gathers every value into the helper's collection, writes routingList directly, saves the
		/// collection when the page is modified, and clears the flag.
		/// </summary>
		private void OnApply (object sender, System.EventArgs e)
		{
			string collect = "";
			int i = 0;

			// DeleteCollection runs before any value is added, ahead of the AddValueToCollect
			// calls that follow.
			m_snapinhelper.DeleteCollection ();

			// save POM
			//---------
			collect = m_snapinhelper.GetDNComboBoxValue (m_pom);
			// An empty value is not added at all, so that attribute is left out of the collection;
			// the same rule holds for each combo box below.
			if (collect.Length > 0)
			{
				m_snapinhelper.AddValueToCollect ("POM", collect);
			}
			// save COC
			//---------
			collect = m_snapinhelper.GetComboBoxValue (m_coc);
			if (collect.Length > 0)
			{
				m_snapinhelper.AddValueToCollect ("COC", collect);
			}
			// save BAG
			//---------
			collect = m_snapinhelper.GetComboBoxValue (m_bag);
			if (collect.Length > 0)
			{
				m_snapinhelper.AddValueToCollect ("BAG", collect);
			}

			// The same version gate as in the constructor, so the second tab's values are saved
			// only where they were loaded.
			if (m_snapinhelper.GetObjectVersion () < 7000)
			{
				// save FSN
				//---------
				collect = m_snapinhelper.GetComboBoxValue (m_fsn);
				if (collect.Length > 0)
				{
					m_snapinhelper.AddValueToCollect ("FSN", collect);
				}
				// save FUN
				//---------
				collect = m_snapinhelper.GetComboBoxValue (m_fun);
				if (collect.Length > 0)
				{
					m_snapinhelper.AddValueToCollect ("FUN", collect);
				}
				// save NPS
				//---------
				collect = m_snapinhelper.GetListComboBoxValue (m_nps);
				if (collect.Length > 0)
				{
					m_snapinhelper.AddValueToCollect ("NPS", collect);
				}
				// save DPR
				//---------
				collect = m_snapinhelper.GetComboBoxValue (m_dpr);
				if (collect.Length > 0)
				{
					m_snapinhelper.AddValueToCollect ("DPR", collect);
				}
				// save FUP
				//---------
				collect = m_password;
				if (collect.Length == 0)
				{
					collect = "~E";
				}
				else
				{
					collect = XORPass (m_password);
				}
				m_snapinhelper.AddValueToCollect ("FUP", collect);
			}

			// save routing space 
			//-------------------
			Fadsi2 usrconn = new Fadsi2 ();
			// The routing list goes through a fresh Fadsi2 connection, outside the collection; it
			// is written on every call, whether or not Apply is enabled.
			if (usrconn.OpenObject (m_objpath))
			{
				string[] routing_list = new string[m_space_list.Items.Count];
				i = 0;
				while (i < m_space_list.Items.Count)
				{
					AddressSpaceItem addr = (AddressSpaceItem)m_space_list.Items[i];
					if (addr != null)
					{
						// Each item becomes "TYPE:address;cost" with the type in upper case, so an
						// item of type "sms" with address "*" and cost 1 is written as "SMS:*;1";
						// a null item becomes "".
						routing_list[i] = addr.AddressType.ToUpper () + ":" + addr.Address + ";" + addr.Cost.ToString ();
					}
					else
					{
						routing_list[i] = "";
					}
					i++;
				}

				// Each value is logged with a counter starting at 1, but only when the write
				// succeeds; a false result writes nothing to the log.
				if (usrconn.SetMultiValueAttributes ("routingList", routing_list))
				{
					int j = 1;
					m_snapinhelper.Log ("Address Spave Values saved:");
					foreach (string result in routing_list)
					{
						m_snapinhelper.Log (String.Format ("Address Space Value #{0} --> {1}", j, result));
						j++;
					}
				}
			}
			else
			{
				// A path that cannot be opened is only logged; the rest of OnApply still runs.
				m_snapinhelper.Log ("Address Space: The Object Path '" + m_objpath + "' cannot be opened.");
			}

			// save addreess resolution 
			//-------------------------
			collect = "";
			i = 0;
			// USD is rebuilt from the checked items in list order, joined by ';'. With items A, B
			// and C in that order and A and C checked, the value is A's path, then ';', then C's
			// path; with none checked it becomes "~E", which the constructor skips when parsing.
			while (i < m_usd_list.Items.Count)
			{
				AddressResolutionItem address = (AddressResolutionItem)m_usd_list.Items[i];
				if ((address != null) && (address.Checked))
				{
					if (collect.Length > 0)
					{
						collect = collect + ";" + address.Path;
					}
					else
					{
						collect = address.Path;
					}
				}
				i++;
			}
			if (collect.Length == 0)
			{
				collect = "~E";
			}
			m_snapinhelper.AddValueToCollect ("USD", collect);

			// save values
			//------------
			if (m_apply.Enabled)
			{
				// The collection is saved only while Apply is enabled, so OK on an unmodified page
				// skips it, although routingList above has already been written.
				m_snapinhelper.SaveCollection ();
			}

			// change status
			//--------------
			ResetModified ();
		}

		private void OnHelp (object sender, System.EventArgs e)
		{
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			// The designer components, including iList, are released only when disposing is true;
			// base.Dispose then releases the form and its controls.
			if (disposing && (components != null))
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
		private void InitializeComponent ()
		{
			// The container that gets iList, so the image list is released together with it in
			// Dispose.
			this.components = new System.ComponentModel.Container();
			// Reads the form's resource file; each ApplyResources call below sets the localized
			// text, position, size and other stored properties of one control.
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SMSConnector));
			this.m_tab = new System.Windows.Forms.TabControl();
			this.m_tab_1 = new System.Windows.Forms.TabPage();
			this.m_bag = new fenrilin.SnapInCombobox();
			this.m_coc = new fenrilin.SnapInCombobox();
			this.m_pom = new fenrilin.SnapInCombobox();
			this.m_brs_pom = new System.Windows.Forms.Button();
			this.m_label_bag = new System.Windows.Forms.Label();
			this.m_label_coc = new System.Windows.Forms.Label();
			this.m_label_pom = new System.Windows.Forms.Label();
			this.m_line1 = new System.Windows.Forms.PictureBox();
			this.m_headline_1 = new System.Windows.Forms.Label();
			this.m_pic_1 = new System.Windows.Forms.PictureBox();
			this.m_tab_2 = new System.Windows.Forms.TabPage();
			this.m_dpr = new fenrilin.SnapInCombobox();
			this.m_nps = new fenrilin.SnapInCombobox();
			this.m_fup = new System.Windows.Forms.TextBox();
			this.m_fun = new fenrilin.SnapInCombobox();
			this.m_fsn = new fenrilin.SnapInCombobox();
			this.m_label_dpr = new System.Windows.Forms.Label();
			this.m_label_nps = new System.Windows.Forms.Label();
			this.m_label_fup = new System.Windows.Forms.Label();
			this.m_label_fun = new System.Windows.Forms.Label();
			this.m_label_fsn = new System.Windows.Forms.Label();
			this.m_line2 = new System.Windows.Forms.PictureBox();
			this.m_headline_2 = new System.Windows.Forms.Label();
			this.m_pic_2 = new System.Windows.Forms.PictureBox();
			this.m_tab_4 = new System.Windows.Forms.TabPage();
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
			this.m_desc_2 = new System.Windows.Forms.Label();
			this.m_adr_resolve_strip = new System.Windows.Forms.ToolStrip();
			this.m_resolution_up = new System.Windows.Forms.ToolStripButton();
			this.m_resolution_dn = new System.Windows.Forms.ToolStripButton();
			this.m_usd_list = new System.Windows.Forms.ListView();
			this.m_dom = new System.Windows.Forms.ColumnHeader();
			this.m_dom_type = new System.Windows.Forms.ColumnHeader();
			this.m_line5 = new System.Windows.Forms.PictureBox();
			this.m_headline_5 = new System.Windows.Forms.Label();
			this.m_pic_5 = new System.Windows.Forms.PictureBox();
			this.m_tab_6 = new System.Windows.Forms.TabPage();
			this.m_desc_3 = new System.Windows.Forms.Label();
			this.m_mts_in_strip = new System.Windows.Forms.ToolStrip();
			this.m_edit_1 = new System.Windows.Forms.ToolStripButton();
			this.m_delete1 = new System.Windows.Forms.ToolStripButton();
			this.m_mst_in_list = new System.Windows.Forms.ListView();
			this.m_from = new System.Windows.Forms.ColumnHeader();
			this.m_subject = new System.Windows.Forms.ColumnHeader();
			this.m_sent = new System.Windows.Forms.ColumnHeader();
			this.m_line6 = new System.Windows.Forms.PictureBox();
			this.m_headline_6 = new System.Windows.Forms.Label();
			this.m_pic_6 = new System.Windows.Forms.PictureBox();
			this.m_tab_7 = new System.Windows.Forms.TabPage();
			this.m_desc_4 = new System.Windows.Forms.Label();
			this.m_mts_out_strip = new System.Windows.Forms.ToolStrip();
			this.m_edit2 = new System.Windows.Forms.ToolStripButton();
			this.m_delete2 = new System.Windows.Forms.ToolStripButton();
			this.m_mts_out_list = new System.Windows.Forms.ListView();
			this.m_from2 = new System.Windows.Forms.ColumnHeader();
			this.m_subject2 = new System.Windows.Forms.ColumnHeader();
			this.m_sent2 = new System.Windows.Forms.ColumnHeader();
			this.m_line7 = new System.Windows.Forms.PictureBox();
			this.m_headline_7 = new System.Windows.Forms.Label();
			this.m_pic_7 = new System.Windows.Forms.PictureBox();
			this.m_ok = new System.Windows.Forms.Button();
			this.m_cancel = new System.Windows.Forms.Button();
			this.m_apply = new System.Windows.Forms.Button();
			this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
			this.m_help = new System.Windows.Forms.Button();
			this.iList = new System.Windows.Forms.ImageList(this.components);
			// Layout is suspended and the picture boxes are put into initialization mode until all
			// properties are set; the matching ResumeLayout and EndInit calls come at the end of
			// the method.
			this.m_tab.SuspendLayout();
			this.m_tab_1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_line1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_1)).BeginInit();
			this.m_tab_2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_line2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_2)).BeginInit();
			this.m_tab_4.SuspendLayout();
			this.m_addresses.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_line4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_4)).BeginInit();
			this.m_tab_5.SuspendLayout();
			this.m_adr_resolve_strip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_line5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_5)).BeginInit();
			this.m_tab_6.SuspendLayout();
			this.m_mts_in_strip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_line6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_6)).BeginInit();
			this.m_tab_7.SuspendLayout();
			this.m_mts_out_strip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_line7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_7)).BeginInit();
			this.SuspendLayout();
			// 
			// m_tab
			// 
			this.m_tab.AccessibleDescription = null;
			this.m_tab.AccessibleName = null;
			// The tab control's geometry and text come from the resources; only the properties set
			// explicitly here are fixed in code.
			resources.ApplyResources(this.m_tab, "m_tab");
			this.m_tab.BackgroundImage = null;
			this.m_tab.Controls.Add(this.m_tab_1);
			this.m_tab.Controls.Add(this.m_tab_2);
			this.m_tab.Controls.Add(this.m_tab_4);
			this.m_tab.Controls.Add(this.m_tab_5);
			this.m_tab.Controls.Add(this.m_tab_6);
			this.m_tab.Controls.Add(this.m_tab_7);
			this.m_tab.Font = null;
			// Tab headers may wrap into several rows and are stretched to fill each row.
			this.m_tab.Multiline = true;
			this.m_tab.Name = "m_tab";
			this.m_tab.SelectedIndex = 0;
			this.m_tab.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
			// 
			// m_tab_1
			// 
			this.m_tab_1.AccessibleDescription = null;
			this.m_tab_1.AccessibleName = null;
			resources.ApplyResources(this.m_tab_1, "m_tab_1");
			this.m_tab_1.BackgroundImage = null;
			this.m_tab_1.Controls.Add(this.m_bag);
			this.m_tab_1.Controls.Add(this.m_coc);
			this.m_tab_1.Controls.Add(this.m_pom);
			this.m_tab_1.Controls.Add(this.m_brs_pom);
			this.m_tab_1.Controls.Add(this.m_label_bag);
			this.m_tab_1.Controls.Add(this.m_label_coc);
			this.m_tab_1.Controls.Add(this.m_label_pom);
			this.m_tab_1.Controls.Add(this.m_line1);
			this.m_tab_1.Controls.Add(this.m_headline_1);
			this.m_tab_1.Controls.Add(this.m_pic_1);
			this.m_tab_1.Font = null;
			this.m_tab_1.Name = "m_tab_1";
			this.m_tab_1.UseVisualStyleBackColor = true;
			// 
			// m_bag
			// 
			this.m_bag.AccessibleDescription = null;
			this.m_bag.AccessibleName = null;
			resources.ApplyResources(this.m_bag, "m_bag");
			this.m_bag.BackgroundImage = null;
			this.m_bag.DefaultIndex = 0;
			this.m_bag.EmptyIndex = 0;
			this.m_bag.Font = null;
			this.m_bag.MaxEntries = 0;
			this.m_bag.MaximumSize = new System.Drawing.Size(500, 22);
			this.m_bag.MinimumSize = new System.Drawing.Size(40, 23);
			this.m_bag.Name = "m_bag";
			this.m_bag.ReadOnly = false;
			this.m_bag.Short = false;
			// Any change in this combo box raises OnModified, which reaches OnSelChange and
			// enables Apply; the other six combo boxes are wired the same way.
			this.m_bag.OnModified += new System.EventHandler(this.OnSelChange);
			// 
			// m_coc
			// 
			this.m_coc.AccessibleDescription = null;
			this.m_coc.AccessibleName = null;
			resources.ApplyResources(this.m_coc, "m_coc");
			this.m_coc.BackgroundImage = null;
			this.m_coc.DefaultIndex = 0;
			this.m_coc.EmptyIndex = 0;
			this.m_coc.Font = null;
			this.m_coc.MaxEntries = 0;
			this.m_coc.MaximumSize = new System.Drawing.Size(500, 22);
			this.m_coc.MinimumSize = new System.Drawing.Size(40, 23);
			this.m_coc.Name = "m_coc";
			this.m_coc.ReadOnly = false;
			this.m_coc.Short = false;
			this.m_coc.OnModified += new System.EventHandler(this.OnSelChange);
			// 
			// m_pom
			// 
			this.m_pom.AccessibleDescription = null;
			this.m_pom.AccessibleName = null;
			resources.ApplyResources(this.m_pom, "m_pom");
			this.m_pom.BackgroundImage = null;
			this.m_pom.DefaultIndex = 0;
			this.m_pom.EmptyIndex = 0;
			this.m_pom.Font = null;
			this.m_pom.MaxEntries = 0;
			this.m_pom.MaximumSize = new System.Drawing.Size(500, 22);
			this.m_pom.MinimumSize = new System.Drawing.Size(40, 23);
			this.m_pom.Name = "m_pom";
			this.m_pom.ReadOnly = false;
			this.m_pom.Short = false;
			this.m_pom.OnModified += new System.EventHandler(this.OnSelChange);
			// 
			// m_brs_pom
			// 
			this.m_brs_pom.AccessibleDescription = null;
			this.m_brs_pom.AccessibleName = null;
			resources.ApplyResources(this.m_brs_pom, "m_brs_pom");
			this.m_brs_pom.BackgroundImage = null;
			this.m_brs_pom.Font = null;
			this.m_brs_pom.Name = "m_brs_pom";
			this.m_brs_pom.UseVisualStyleBackColor = true;
			// The browse button opens the directory browser that fills m_pom.
			this.m_brs_pom.Click += new System.EventHandler(this.OnBrsPOM);
			// 
			// m_label_bag
			// 
			this.m_label_bag.AccessibleDescription = null;
			this.m_label_bag.AccessibleName = null;
			resources.ApplyResources(this.m_label_bag, "m_label_bag");
			this.m_label_bag.Font = null;
			this.m_label_bag.Name = "m_label_bag";
			// 
			// m_label_coc
			// 
			this.m_label_coc.AccessibleDescription = null;
			this.m_label_coc.AccessibleName = null;
			resources.ApplyResources(this.m_label_coc, "m_label_coc");
			this.m_label_coc.Font = null;
			this.m_label_coc.Name = "m_label_coc";
			// 
			// m_label_pom
			// 
			this.m_label_pom.AccessibleDescription = null;
			this.m_label_pom.AccessibleName = null;
			resources.ApplyResources(this.m_label_pom, "m_label_pom");
			this.m_label_pom.Font = null;
			this.m_label_pom.Name = "m_label_pom";
			// 
			// m_line1
			// 
			this.m_line1.AccessibleDescription = null;
			this.m_line1.AccessibleName = null;
			resources.ApplyResources(this.m_line1, "m_line1");
			this.m_line1.BackgroundImage = null;
			this.m_line1.Font = null;
			// The divider line and header pictures come from the project resources, not from the
			// form's resource file.
			this.m_line1.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
			this.m_line1.ImageLocation = null;
			this.m_line1.Name = "m_line1";
			this.m_line1.TabStop = false;
			// 
			// m_headline_1
			// 
			this.m_headline_1.AccessibleDescription = null;
			this.m_headline_1.AccessibleName = null;
			resources.ApplyResources(this.m_headline_1, "m_headline_1");
			this.m_headline_1.Font = null;
			this.m_headline_1.Name = "m_headline_1";
			// 
			// m_pic_1
			// 
			this.m_pic_1.AccessibleDescription = null;
			this.m_pic_1.AccessibleName = null;
			resources.ApplyResources(this.m_pic_1, "m_pic_1");
			this.m_pic_1.BackgroundImage = null;
			this.m_pic_1.Font = null;
			this.m_pic_1.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_SMS;
			this.m_pic_1.ImageLocation = null;
			this.m_pic_1.Name = "m_pic_1";
			this.m_pic_1.TabStop = false;
			// 
			// m_tab_2
			// 
			this.m_tab_2.AccessibleDescription = null;
			this.m_tab_2.AccessibleName = null;
			resources.ApplyResources(this.m_tab_2, "m_tab_2");
			this.m_tab_2.BackgroundImage = null;
			this.m_tab_2.Controls.Add(this.m_dpr);
			this.m_tab_2.Controls.Add(this.m_nps);
			this.m_tab_2.Controls.Add(this.m_fup);
			this.m_tab_2.Controls.Add(this.m_fun);
			this.m_tab_2.Controls.Add(this.m_fsn);
			this.m_tab_2.Controls.Add(this.m_label_dpr);
			this.m_tab_2.Controls.Add(this.m_label_nps);
			this.m_tab_2.Controls.Add(this.m_label_fup);
			this.m_tab_2.Controls.Add(this.m_label_fun);
			this.m_tab_2.Controls.Add(this.m_label_fsn);
			this.m_tab_2.Controls.Add(this.m_line2);
			this.m_tab_2.Controls.Add(this.m_headline_2);
			this.m_tab_2.Controls.Add(this.m_pic_2);
			this.m_tab_2.Font = null;
			this.m_tab_2.Name = "m_tab_2";
			this.m_tab_2.UseVisualStyleBackColor = true;
			// 
			// m_dpr
			// 
			this.m_dpr.AccessibleDescription = null;
			this.m_dpr.AccessibleName = null;
			resources.ApplyResources(this.m_dpr, "m_dpr");
			this.m_dpr.BackgroundImage = null;
			this.m_dpr.DefaultIndex = 0;
			this.m_dpr.EmptyIndex = 0;
			this.m_dpr.Font = null;
			this.m_dpr.MaxEntries = 0;
			this.m_dpr.MaximumSize = new System.Drawing.Size(500, 22);
			this.m_dpr.MinimumSize = new System.Drawing.Size(40, 23);
			this.m_dpr.Name = "m_dpr";
			this.m_dpr.ReadOnly = false;
			this.m_dpr.Short = false;
			this.m_dpr.OnModified += new System.EventHandler(this.OnSelChange);
			// 
			// m_nps
			// 
			this.m_nps.AccessibleDescription = null;
			this.m_nps.AccessibleName = null;
			resources.ApplyResources(this.m_nps, "m_nps");
			this.m_nps.BackgroundImage = null;
			this.m_nps.DefaultIndex = 0;
			this.m_nps.EmptyIndex = 0;
			this.m_nps.Font = null;
			this.m_nps.MaxEntries = 0;
			this.m_nps.MaximumSize = new System.Drawing.Size(500, 22);
			this.m_nps.MinimumSize = new System.Drawing.Size(40, 23);
			this.m_nps.Name = "m_nps";
			this.m_nps.ReadOnly = false;
			this.m_nps.Short = false;
			this.m_nps.OnModified += new System.EventHandler(this.OnSelChange);
			// 
			// m_fup
			// 
			this.m_fup.AccessibleDescription = null;
			this.m_fup.AccessibleName = null;
			resources.ApplyResources(this.m_fup, "m_fup");
			this.m_fup.BackgroundImage = null;
			this.m_fup.Font = null;
			this.m_fup.Name = "m_fup";
			// The system password character hides both the mask and any typed text.
			this.m_fup.UseSystemPasswordChar = true;
			// Enter clears the box and Leave stores and re-masks it; together they keep the real
			// password out of the control.
			this.m_fup.Leave += new System.EventHandler(this.OnKillFocusFUP);
			this.m_fup.Enter += new System.EventHandler(this.OnSetFocusFUP);
			// 
			// m_fun
			// 
			this.m_fun.AccessibleDescription = null;
			this.m_fun.AccessibleName = null;
			resources.ApplyResources(this.m_fun, "m_fun");
			this.m_fun.BackgroundImage = null;
			this.m_fun.DefaultIndex = 0;
			this.m_fun.EmptyIndex = 0;
			this.m_fun.Font = null;
			this.m_fun.MaxEntries = 0;
			this.m_fun.MaximumSize = new System.Drawing.Size(500, 22);
			this.m_fun.MinimumSize = new System.Drawing.Size(40, 23);
			this.m_fun.Name = "m_fun";
			this.m_fun.ReadOnly = false;
			this.m_fun.Short = false;
			this.m_fun.OnModified += new System.EventHandler(this.OnSelChange);
			// 
			// m_fsn
			// 
			this.m_fsn.AccessibleDescription = null;
			this.m_fsn.AccessibleName = null;
			resources.ApplyResources(this.m_fsn, "m_fsn");
			this.m_fsn.BackgroundImage = null;
			this.m_fsn.DefaultIndex = 0;
			this.m_fsn.EmptyIndex = 0;
			this.m_fsn.Font = null;
			this.m_fsn.MaxEntries = 0;
			this.m_fsn.MaximumSize = new System.Drawing.Size(500, 22);
			this.m_fsn.MinimumSize = new System.Drawing.Size(40, 23);
			this.m_fsn.Name = "m_fsn";
			this.m_fsn.ReadOnly = false;
			this.m_fsn.Short = false;
			this.m_fsn.OnModified += new System.EventHandler(this.OnSelChange);
			// 
			// m_label_dpr
			// 
			this.m_label_dpr.AccessibleDescription = null;
			this.m_label_dpr.AccessibleName = null;
			resources.ApplyResources(this.m_label_dpr, "m_label_dpr");
			this.m_label_dpr.Font = null;
			this.m_label_dpr.Name = "m_label_dpr";
			// 
			// m_label_nps
			// 
			this.m_label_nps.AccessibleDescription = null;
			this.m_label_nps.AccessibleName = null;
			resources.ApplyResources(this.m_label_nps, "m_label_nps");
			this.m_label_nps.Font = null;
			this.m_label_nps.Name = "m_label_nps";
			// 
			// m_label_fup
			// 
			this.m_label_fup.AccessibleDescription = null;
			this.m_label_fup.AccessibleName = null;
			resources.ApplyResources(this.m_label_fup, "m_label_fup");
			this.m_label_fup.Font = null;
			this.m_label_fup.Name = "m_label_fup";
			// 
			// m_label_fun
			// 
			this.m_label_fun.AccessibleDescription = null;
			this.m_label_fun.AccessibleName = null;
			resources.ApplyResources(this.m_label_fun, "m_label_fun");
			this.m_label_fun.Font = null;
			this.m_label_fun.Name = "m_label_fun";
			// 
			// m_label_fsn
			// 
			this.m_label_fsn.AccessibleDescription = null;
			this.m_label_fsn.AccessibleName = null;
			resources.ApplyResources(this.m_label_fsn, "m_label_fsn");
			this.m_label_fsn.Font = null;
			this.m_label_fsn.Name = "m_label_fsn";
			// 
			// m_line2
			// 
			this.m_line2.AccessibleDescription = null;
			this.m_line2.AccessibleName = null;
			resources.ApplyResources(this.m_line2, "m_line2");
			this.m_line2.BackgroundImage = null;
			this.m_line2.Font = null;
			this.m_line2.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
			this.m_line2.ImageLocation = null;
			this.m_line2.Name = "m_line2";
			this.m_line2.TabStop = false;
			// 
			// m_headline_2
			// 
			this.m_headline_2.AccessibleDescription = null;
			this.m_headline_2.AccessibleName = null;
			resources.ApplyResources(this.m_headline_2, "m_headline_2");
			this.m_headline_2.Font = null;
			this.m_headline_2.Name = "m_headline_2";
			// 
			// m_pic_2
			// 
			this.m_pic_2.AccessibleDescription = null;
			this.m_pic_2.AccessibleName = null;
			resources.ApplyResources(this.m_pic_2, "m_pic_2");
			this.m_pic_2.BackgroundImage = null;
			this.m_pic_2.Font = null;
			this.m_pic_2.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_SMS;
			this.m_pic_2.ImageLocation = null;
			this.m_pic_2.Name = "m_pic_2";
			this.m_pic_2.TabStop = false;
			// 
			// m_tab_4
			// 
			this.m_tab_4.AccessibleDescription = null;
			this.m_tab_4.AccessibleName = null;
			resources.ApplyResources(this.m_tab_4, "m_tab_4");
			this.m_tab_4.BackgroundImage = null;
			this.m_tab_4.Controls.Add(this.m_addresses);
			this.m_tab_4.Controls.Add(this.m_space_list);
			this.m_tab_4.Controls.Add(this.m_desc_1);
			this.m_tab_4.Controls.Add(this.m_line4);
			this.m_tab_4.Controls.Add(this.m_headline_4);
			this.m_tab_4.Controls.Add(this.m_pic_4);
			this.m_tab_4.Font = null;
			this.m_tab_4.Name = "m_tab_4";
			this.m_tab_4.UseVisualStyleBackColor = true;
			// 
			// m_addresses
			// 
			this.m_addresses.AccessibleDescription = null;
			this.m_addresses.AccessibleName = null;
			resources.ApplyResources(this.m_addresses, "m_addresses");
			this.m_addresses.BackColor = System.Drawing.Color.Transparent;
			this.m_addresses.BackgroundImage = null;
			// Overflow is turned off, so buttons that do not fit are not moved into an overflow
			// menu.
			this.m_addresses.CanOverflow = false;
			this.m_addresses.Font = null;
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
			this.m_space_add.AccessibleDescription = null;
			this.m_space_add.AccessibleName = null;
			resources.ApplyResources(this.m_space_add, "m_space_add");
			this.m_space_add.BackgroundImage = null;
			this.m_space_add.Name = "m_space_add";
			// The add, edit and remove buttons call OnAddAddress, OnEditAddress and
			// OnRemoveAddress.
			this.m_space_add.Click += new System.EventHandler(this.OnAddAddress);
			// 
			// m_space_mod
			// 
			this.m_space_mod.AccessibleDescription = null;
			this.m_space_mod.AccessibleName = null;
			resources.ApplyResources(this.m_space_mod, "m_space_mod");
			this.m_space_mod.BackgroundImage = null;
			this.m_space_mod.Name = "m_space_mod";
			this.m_space_mod.Click += new System.EventHandler(this.OnEditAddress);
			// 
			// m_space_remove
			// 
			this.m_space_remove.AccessibleDescription = null;
			this.m_space_remove.AccessibleName = null;
			resources.ApplyResources(this.m_space_remove, "m_space_remove");
			this.m_space_remove.BackgroundImage = null;
			this.m_space_remove.Name = "m_space_remove";
			this.m_space_remove.Click += new System.EventHandler(this.OnRemoveAddress);
			// 
			// m_space_list
			// 
			this.m_space_list.AccessibleDescription = null;
			this.m_space_list.AccessibleName = null;
			resources.ApplyResources(this.m_space_list, "m_space_list");
			this.m_space_list.BackgroundImage = null;
			this.m_space_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_addr_type,
            this.m_addr_addr,
            this.m_addr_cost});
			this.m_space_list.Font = null;
			this.m_space_list.FullRowSelect = true;
			// The selection stays highlighted while the tool strip buttons have focus, and edit
			// and remove act on that selection.
			this.m_space_list.HideSelection = false;
			this.m_space_list.Name = "m_space_list";
			this.m_space_list.UseCompatibleStateImageBehavior = false;
			this.m_space_list.View = System.Windows.Forms.View.Details;
			// Double-clicking an entry opens the edit dialog through OnDoubleClick.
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
			this.m_desc_1.AccessibleDescription = null;
			this.m_desc_1.AccessibleName = null;
			resources.ApplyResources(this.m_desc_1, "m_desc_1");
			this.m_desc_1.Font = null;
			this.m_desc_1.Name = "m_desc_1";
			// 
			// m_line4
			// 
			this.m_line4.AccessibleDescription = null;
			this.m_line4.AccessibleName = null;
			resources.ApplyResources(this.m_line4, "m_line4");
			this.m_line4.BackgroundImage = null;
			this.m_line4.Font = null;
			this.m_line4.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
			this.m_line4.ImageLocation = null;
			this.m_line4.Name = "m_line4";
			this.m_line4.TabStop = false;
			// 
			// m_headline_4
			// 
			this.m_headline_4.AccessibleDescription = null;
			this.m_headline_4.AccessibleName = null;
			resources.ApplyResources(this.m_headline_4, "m_headline_4");
			this.m_headline_4.Font = null;
			this.m_headline_4.Name = "m_headline_4";
			// 
			// m_pic_4
			// 
			this.m_pic_4.AccessibleDescription = null;
			this.m_pic_4.AccessibleName = null;
			resources.ApplyResources(this.m_pic_4, "m_pic_4");
			this.m_pic_4.BackgroundImage = null;
			this.m_pic_4.Font = null;
			this.m_pic_4.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_SMS;
			this.m_pic_4.ImageLocation = null;
			this.m_pic_4.Name = "m_pic_4";
			this.m_pic_4.TabStop = false;
			// 
			// m_tab_5
			// 
			this.m_tab_5.AccessibleDescription = null;
			this.m_tab_5.AccessibleName = null;
			resources.ApplyResources(this.m_tab_5, "m_tab_5");
			this.m_tab_5.BackgroundImage = null;
			this.m_tab_5.Controls.Add(this.m_desc_2);
			this.m_tab_5.Controls.Add(this.m_adr_resolve_strip);
			this.m_tab_5.Controls.Add(this.m_usd_list);
			this.m_tab_5.Controls.Add(this.m_line5);
			this.m_tab_5.Controls.Add(this.m_headline_5);
			this.m_tab_5.Controls.Add(this.m_pic_5);
			this.m_tab_5.Font = null;
			this.m_tab_5.Name = "m_tab_5";
			this.m_tab_5.UseVisualStyleBackColor = true;
			// 
			// m_desc_2
			// 
			this.m_desc_2.AccessibleDescription = null;
			this.m_desc_2.AccessibleName = null;
			resources.ApplyResources(this.m_desc_2, "m_desc_2");
			this.m_desc_2.Font = null;
			this.m_desc_2.Name = "m_desc_2";
			// 
			// m_adr_resolve_strip
			// 
			this.m_adr_resolve_strip.AccessibleDescription = null;
			this.m_adr_resolve_strip.AccessibleName = null;
			resources.ApplyResources(this.m_adr_resolve_strip, "m_adr_resolve_strip");
			this.m_adr_resolve_strip.BackColor = System.Drawing.Color.Transparent;
			this.m_adr_resolve_strip.BackgroundImage = null;
			this.m_adr_resolve_strip.Font = null;
			this.m_adr_resolve_strip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.m_adr_resolve_strip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_resolution_up,
            this.m_resolution_dn});
			this.m_adr_resolve_strip.Name = "m_adr_resolve_strip";
			this.m_adr_resolve_strip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			// 
			// m_resolution_up
			// 
			this.m_resolution_up.AccessibleDescription = null;
			this.m_resolution_up.AccessibleName = null;
			resources.ApplyResources(this.m_resolution_up, "m_resolution_up");
			this.m_resolution_up.BackgroundImage = null;
			this.m_resolution_up.Name = "m_resolution_up";
			// The up and down buttons reorder m_usd_list through OnDomainUp and OnDomainDown.
			this.m_resolution_up.Click += new System.EventHandler(this.OnDomainUp);
			// 
			// m_resolution_dn
			// 
			this.m_resolution_dn.AccessibleDescription = null;
			this.m_resolution_dn.AccessibleName = null;
			resources.ApplyResources(this.m_resolution_dn, "m_resolution_dn");
			this.m_resolution_dn.BackgroundImage = null;
			this.m_resolution_dn.Name = "m_resolution_dn";
			this.m_resolution_dn.Click += new System.EventHandler(this.OnDomainDown);
			// 
			// m_usd_list
			// 
			this.m_usd_list.AccessibleDescription = null;
			this.m_usd_list.AccessibleName = null;
			resources.ApplyResources(this.m_usd_list, "m_usd_list");
			this.m_usd_list.BackgroundImage = null;
			// The check boxes mark which domains OnApply writes into USD.
			this.m_usd_list.CheckBoxes = true;
			this.m_usd_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_dom,
            this.m_dom_type});
			this.m_usd_list.Font = null;
			this.m_usd_list.FullRowSelect = true;
			this.m_usd_list.HideSelection = false;
			// Single selection makes sure that the up and down handlers act on exactly one item.
			this.m_usd_list.MultiSelect = false;
			this.m_usd_list.Name = "m_usd_list";
			this.m_usd_list.UseCompatibleStateImageBehavior = false;
			this.m_usd_list.View = System.Windows.Forms.View.Details;
			// 
			// m_dom
			// 
			resources.ApplyResources(this.m_dom, "m_dom");
			// 
			// m_dom_type
			// 
			resources.ApplyResources(this.m_dom_type, "m_dom_type");
			// 
			// m_line5
			// 
			this.m_line5.AccessibleDescription = null;
			this.m_line5.AccessibleName = null;
			resources.ApplyResources(this.m_line5, "m_line5");
			this.m_line5.BackgroundImage = null;
			this.m_line5.Font = null;
			this.m_line5.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
			this.m_line5.ImageLocation = null;
			this.m_line5.Name = "m_line5";
			this.m_line5.TabStop = false;
			// 
			// m_headline_5
			// 
			this.m_headline_5.AccessibleDescription = null;
			this.m_headline_5.AccessibleName = null;
			resources.ApplyResources(this.m_headline_5, "m_headline_5");
			this.m_headline_5.Font = null;
			this.m_headline_5.Name = "m_headline_5";
			// 
			// m_pic_5
			// 
			this.m_pic_5.AccessibleDescription = null;
			this.m_pic_5.AccessibleName = null;
			resources.ApplyResources(this.m_pic_5, "m_pic_5");
			this.m_pic_5.BackgroundImage = null;
			this.m_pic_5.Font = null;
			this.m_pic_5.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_SMS;
			this.m_pic_5.ImageLocation = null;
			this.m_pic_5.Name = "m_pic_5";
			this.m_pic_5.TabStop = false;
			// 
			// m_tab_6
			// 
			this.m_tab_6.AccessibleDescription = null;
			this.m_tab_6.AccessibleName = null;
			resources.ApplyResources(this.m_tab_6, "m_tab_6");
			this.m_tab_6.BackgroundImage = null;
			this.m_tab_6.Controls.Add(this.m_desc_3);
			this.m_tab_6.Controls.Add(this.m_mts_in_strip);
			this.m_tab_6.Controls.Add(this.m_mst_in_list);
			this.m_tab_6.Controls.Add(this.m_line6);
			this.m_tab_6.Controls.Add(this.m_headline_6);
			this.m_tab_6.Controls.Add(this.m_pic_6);
			this.m_tab_6.Font = null;
			this.m_tab_6.Name = "m_tab_6";
			this.m_tab_6.UseVisualStyleBackColor = true;
			// 
			// m_desc_3
			// 
			this.m_desc_3.AccessibleDescription = null;
			this.m_desc_3.AccessibleName = null;
			resources.ApplyResources(this.m_desc_3, "m_desc_3");
			this.m_desc_3.Font = null;
			this.m_desc_3.Name = "m_desc_3";
			// 
			// m_mts_in_strip
			// 
			this.m_mts_in_strip.AccessibleDescription = null;
			this.m_mts_in_strip.AccessibleName = null;
			resources.ApplyResources(this.m_mts_in_strip, "m_mts_in_strip");
			this.m_mts_in_strip.BackColor = System.Drawing.Color.Transparent;
			this.m_mts_in_strip.BackgroundImage = null;
			this.m_mts_in_strip.Font = null;
			this.m_mts_in_strip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.m_mts_in_strip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_edit_1,
            this.m_delete1});
			this.m_mts_in_strip.Name = "m_mts_in_strip";
			this.m_mts_in_strip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			// 
			// m_edit_1
			// 
			this.m_edit_1.AccessibleDescription = null;
			this.m_edit_1.AccessibleName = null;
			resources.ApplyResources(this.m_edit_1, "m_edit_1");
			this.m_edit_1.BackgroundImage = null;
			this.m_edit_1.Name = "m_edit_1";
			// 
			// m_delete1
			// 
			this.m_delete1.AccessibleDescription = null;
			this.m_delete1.AccessibleName = null;
			resources.ApplyResources(this.m_delete1, "m_delete1");
			this.m_delete1.BackgroundImage = null;
			this.m_delete1.Name = "m_delete1";
			// 
			// m_mst_in_list
			// 
			this.m_mst_in_list.AccessibleDescription = null;
			this.m_mst_in_list.AccessibleName = null;
			resources.ApplyResources(this.m_mst_in_list, "m_mst_in_list");
			this.m_mst_in_list.BackgroundImage = null;
			this.m_mst_in_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_from,
            this.m_subject,
            this.m_sent});
			this.m_mst_in_list.Font = null;
			this.m_mst_in_list.Name = "m_mst_in_list";
			this.m_mst_in_list.UseCompatibleStateImageBehavior = false;
			this.m_mst_in_list.View = System.Windows.Forms.View.Details;
			// 
			// m_from
			// 
			resources.ApplyResources(this.m_from, "m_from");
			// 
			// m_subject
			// 
			resources.ApplyResources(this.m_subject, "m_subject");
			// 
			// m_sent
			// 
			resources.ApplyResources(this.m_sent, "m_sent");
			// 
			// m_line6
			// 
			this.m_line6.AccessibleDescription = null;
			this.m_line6.AccessibleName = null;
			resources.ApplyResources(this.m_line6, "m_line6");
			this.m_line6.BackgroundImage = null;
			this.m_line6.Font = null;
			this.m_line6.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
			this.m_line6.ImageLocation = null;
			this.m_line6.Name = "m_line6";
			this.m_line6.TabStop = false;
			// 
			// m_headline_6
			// 
			this.m_headline_6.AccessibleDescription = null;
			this.m_headline_6.AccessibleName = null;
			resources.ApplyResources(this.m_headline_6, "m_headline_6");
			this.m_headline_6.Font = null;
			this.m_headline_6.Name = "m_headline_6";
			// 
			// m_pic_6
			// 
			this.m_pic_6.AccessibleDescription = null;
			this.m_pic_6.AccessibleName = null;
			resources.ApplyResources(this.m_pic_6, "m_pic_6");
			this.m_pic_6.BackgroundImage = null;
			this.m_pic_6.Font = null;
			this.m_pic_6.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_SMS;
			this.m_pic_6.ImageLocation = null;
			this.m_pic_6.Name = "m_pic_6";
			this.m_pic_6.TabStop = false;
			// 
			// m_tab_7
			// 
			this.m_tab_7.AccessibleDescription = null;
			this.m_tab_7.AccessibleName = null;
			resources.ApplyResources(this.m_tab_7, "m_tab_7");
			this.m_tab_7.BackgroundImage = null;
			this.m_tab_7.Controls.Add(this.m_desc_4);
			this.m_tab_7.Controls.Add(this.m_mts_out_strip);
			this.m_tab_7.Controls.Add(this.m_mts_out_list);
			this.m_tab_7.Controls.Add(this.m_line7);
			this.m_tab_7.Controls.Add(this.m_headline_7);
			this.m_tab_7.Controls.Add(this.m_pic_7);
			this.m_tab_7.Font = null;
			this.m_tab_7.Name = "m_tab_7";
			this.m_tab_7.UseVisualStyleBackColor = true;
			// 
			// m_desc_4
			// 
			this.m_desc_4.AccessibleDescription = null;
			this.m_desc_4.AccessibleName = null;
			resources.ApplyResources(this.m_desc_4, "m_desc_4");
			this.m_desc_4.Font = null;
			this.m_desc_4.Name = "m_desc_4";
			// 
			// m_mts_out_strip
			// 
			this.m_mts_out_strip.AccessibleDescription = null;
			this.m_mts_out_strip.AccessibleName = null;
			resources.ApplyResources(this.m_mts_out_strip, "m_mts_out_strip");
			this.m_mts_out_strip.BackColor = System.Drawing.Color.Transparent;
			this.m_mts_out_strip.BackgroundImage = null;
			this.m_mts_out_strip.CanOverflow = false;
			this.m_mts_out_strip.Font = null;
			this.m_mts_out_strip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.m_mts_out_strip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_edit2,
            this.m_delete2});
			this.m_mts_out_strip.Name = "m_mts_out_strip";
			this.m_mts_out_strip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			// 
			// m_edit2
			// 
			this.m_edit2.AccessibleDescription = null;
			this.m_edit2.AccessibleName = null;
			resources.ApplyResources(this.m_edit2, "m_edit2");
			this.m_edit2.BackgroundImage = null;
			this.m_edit2.Name = "m_edit2";
			// 
			// m_delete2
			// 
			this.m_delete2.AccessibleDescription = null;
			this.m_delete2.AccessibleName = null;
			resources.ApplyResources(this.m_delete2, "m_delete2");
			this.m_delete2.BackgroundImage = null;
			this.m_delete2.Name = "m_delete2";
			// 
			// m_mts_out_list
			// 
			this.m_mts_out_list.AccessibleDescription = null;
			this.m_mts_out_list.AccessibleName = null;
			resources.ApplyResources(this.m_mts_out_list, "m_mts_out_list");
			this.m_mts_out_list.BackgroundImage = null;
			this.m_mts_out_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_from2,
            this.m_subject2,
            this.m_sent2});
			this.m_mts_out_list.Font = null;
			this.m_mts_out_list.Name = "m_mts_out_list";
			this.m_mts_out_list.UseCompatibleStateImageBehavior = false;
			this.m_mts_out_list.View = System.Windows.Forms.View.Details;
			// 
			// m_from2
			// 
			resources.ApplyResources(this.m_from2, "m_from2");
			// 
			// m_subject2
			// 
			resources.ApplyResources(this.m_subject2, "m_subject2");
			// 
			// m_sent2
			// 
			resources.ApplyResources(this.m_sent2, "m_sent2");
			// 
			// m_line7
			// 
			this.m_line7.AccessibleDescription = null;
			this.m_line7.AccessibleName = null;
			resources.ApplyResources(this.m_line7, "m_line7");
			this.m_line7.BackgroundImage = null;
			this.m_line7.Font = null;
			this.m_line7.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
			this.m_line7.ImageLocation = null;
			this.m_line7.Name = "m_line7";
			this.m_line7.TabStop = false;
			// 
			// m_headline_7
			// 
			this.m_headline_7.AccessibleDescription = null;
			this.m_headline_7.AccessibleName = null;
			resources.ApplyResources(this.m_headline_7, "m_headline_7");
			this.m_headline_7.Font = null;
			this.m_headline_7.Name = "m_headline_7";
			// 
			// m_pic_7
			// 
			this.m_pic_7.AccessibleDescription = null;
			this.m_pic_7.AccessibleName = null;
			resources.ApplyResources(this.m_pic_7, "m_pic_7");
			this.m_pic_7.BackgroundImage = null;
			this.m_pic_7.Font = null;
			this.m_pic_7.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_SMS;
			this.m_pic_7.ImageLocation = null;
			this.m_pic_7.Name = "m_pic_7";
			this.m_pic_7.TabStop = false;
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
			// m_apply
			// 
			this.m_apply.AccessibleDescription = null;
			this.m_apply.AccessibleName = null;
			resources.ApplyResources(this.m_apply, "m_apply");
			this.m_apply.BackgroundImage = null;
			this.m_apply.Font = null;
			this.m_apply.Name = "m_apply";
			this.m_apply.UseVisualStyleBackColor = true;
			// Apply runs OnApply directly; it starts disabled and becomes enabled through
			// SetModified.
			this.m_apply.Click += new System.EventHandler(this.OnApply);
			// 
			// toolStripButton4
			// 
			this.toolStripButton4.AccessibleDescription = null;
			this.toolStripButton4.AccessibleName = null;
			resources.ApplyResources(this.toolStripButton4, "toolStripButton4");
			this.toolStripButton4.BackgroundImage = null;
			this.toolStripButton4.Name = "toolStripButton4";
			// 
			// toolStripButton5
			// 
			this.toolStripButton5.AccessibleDescription = null;
			this.toolStripButton5.AccessibleName = null;
			resources.ApplyResources(this.toolStripButton5, "toolStripButton5");
			this.toolStripButton5.BackgroundImage = null;
			this.toolStripButton5.Name = "toolStripButton5";
			// 
			// toolStripButton6
			// 
			this.toolStripButton6.AccessibleDescription = null;
			this.toolStripButton6.AccessibleName = null;
			resources.ApplyResources(this.toolStripButton6, "toolStripButton6");
			this.toolStripButton6.BackgroundImage = null;
			this.toolStripButton6.Name = "toolStripButton6";
			// 
			// m_help
			// 
			this.m_help.AccessibleDescription = null;
			this.m_help.AccessibleName = null;
			resources.ApplyResources(this.m_help, "m_help");
			this.m_help.BackgroundImage = null;
			this.m_help.Font = null;
			this.m_help.Name = "m_help";
			this.m_help.UseVisualStyleBackColor = true;
			this.m_help.Click += new System.EventHandler(this.OnHelp);
			// 
			// iList
			// 
			this.iList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iList.ImageStream")));
			this.iList.TransparentColor = System.Drawing.Color.Fuchsia;
			// The keys are given by index and must match the order of the images in the stream.
			this.iList.Images.SetKeyName(0, "Add.PNG");
			this.iList.Images.SetKeyName(1, "Edit.PNG");
			this.iList.Images.SetKeyName(2, "remove.png");
			this.iList.Images.SetKeyName(3, "ArrowUpSmall.PNG");
			this.iList.Images.SetKeyName(4, "ArrowDnSmall.PNG");
			this.iList.Images.SetKeyName(5, "DomainSmall.PNG");
			this.iList.Images.SetKeyName(6, "quest.png");
			// 
			// SMSConnector
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			// "$this" is the resource prefix for the form's own properties, such as its size and
			// caption.
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.m_help);
			this.Controls.Add(this.m_apply);
			this.Controls.Add(this.m_cancel);
			this.Controls.Add(this.m_ok);
			this.Controls.Add(this.m_tab);
			this.Font = null;
			// A fixed dialog border with no maximize box or size grip keeps the window at its
			// designed size.
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "SMSConnector";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			// Each page resumes layout without an immediate pass and then lays itself out once;
			// this closes the suspension begun at the top of the method.
			this.m_tab.ResumeLayout(false);
			this.m_tab_1.ResumeLayout(false);
			this.m_tab_1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_line1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_1)).EndInit();
			this.m_tab_2.ResumeLayout(false);
			this.m_tab_2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_line2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_2)).EndInit();
			this.m_tab_4.ResumeLayout(false);
			this.m_tab_4.PerformLayout();
			this.m_addresses.ResumeLayout(false);
			this.m_addresses.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_line4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_4)).EndInit();
			this.m_tab_5.ResumeLayout(false);
			this.m_tab_5.PerformLayout();
			this.m_adr_resolve_strip.ResumeLayout(false);
			this.m_adr_resolve_strip.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_line5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_5)).EndInit();
			this.m_tab_6.ResumeLayout(false);
			this.m_tab_6.PerformLayout();
			this.m_mts_in_strip.ResumeLayout(false);
			this.m_mts_in_strip.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_line6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_6)).EndInit();
			this.m_tab_7.ResumeLayout(false);
			this.m_tab_7.PerformLayout();
			this.m_mts_out_strip.ResumeLayout(false);
			this.m_mts_out_strip.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_line7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pic_7)).EndInit();
			// Layout of the form itself resumes last, after all child pages and strips.
			this.ResumeLayout(false);

		}

		#endregion
	}

}
