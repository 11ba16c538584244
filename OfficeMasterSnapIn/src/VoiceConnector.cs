/*
 * Runs a tabbed property dialog for one connector, found by its common name in the directory
 * configuration container. The constructor builds a CSGlobalSnapinHelper for Path and uses it to
 * decide whether the dialog has access and whether it is read-only. When access is granted, it
 * fills the three combo boxes, loads the "routingList" values of the matching directory object
 * into the address-space list, and builds the domain list from the "USD" value and the known
 * domains. User edits call SetModified, which enables Apply; the enabled state of Apply doubles as
 * the modified flag. OnApply gathers the combo values, the routingList strings and the checked
 * domain paths. It writes routingList straight to the object, but saves the helper's collection
 * only while Apply is enabled.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.Management;
using System.Management.Automation;
using Microsoft.Win32;
using System.Collections.Generic;

namespace Microsoft.ManagementConsole.OfficeMaster
{
	public partial class VoiceConnector : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl m_tab;
		private System.Windows.Forms.TabPage m_tab_1;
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
		
		private fenrilin.SnapInCombobox m_pom;
		private System.Windows.Forms.Button m_brs_pom;

		private fenrilin.SnapInCombobox m_bag;
		
		private System.Windows.Forms.Label m_label_bag;
		private fenrilin.SnapInCombobox m_coc;

		private System.Windows.Forms.Label m_label_coc;
		private System.Windows.Forms.PictureBox m_line4;
		private System.Windows.Forms.Label m_headline_4;
		private System.Windows.Forms.PictureBox m_pic_4;
		
		/// <summary>
		/// Created in the constructor and used by nearly every handler, so no handler may run
		/// before the constructor assigns it.
		/// </summary>
		private CSGlobalSnapinHelper m_snapinhelper=null;
		
		 private System.Windows.Forms.PictureBox m_line5;
		 private System.Windows.Forms.Label m_headline_5;
		 private System.Windows.Forms.PictureBox m_pic_5;
		 private System.Windows.Forms.PictureBox m_line6;
		 private System.Windows.Forms.Label m_headline_6;
		 private System.Windows.Forms.PictureBox m_pic_6;
		 private System.Windows.Forms.PictureBox m_line7;
		 private System.Windows.Forms.Label m_headline_7;
		 private System.Windows.Forms.PictureBox m_pic_7;
		 private System.Windows.Forms.ListView m_space_list;
		 private System.Windows.Forms.Label m_desc_1;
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
		 private System.Windows.Forms.ToolStripButton m_space_add;
		 private System.Windows.Forms.ToolStripButton m_space_mod;
		 private System.Windows.Forms.ToolStripButton m_space_remove;
		 private System.Windows.Forms.ToolStripButton toolStripButton4;
		 private System.Windows.Forms.ToolStripButton toolStripButton5;
		 private System.Windows.Forms.ToolStripButton toolStripButton6;
		 private System.Windows.Forms.ToolStrip m_adr_resolve_strip;
		 private System.Windows.Forms.ToolStripButton m_resolution_up;
		 private System.Windows.Forms.ToolStripButton m_resolution_dn;
		 private System.Windows.Forms.ToolStrip m_mts_in_strip;
		 private System.Windows.Forms.ToolStripButton m_edit_1;
		 private System.Windows.Forms.ToolStripButton m_delete1;
		 private System.Windows.Forms.ToolStrip m_mts_out_strip;
		 private System.Windows.Forms.ToolStripButton m_edit2;
		 private System.Windows.Forms.ToolStripButton m_delete2;
		 private System.Windows.Forms.Label m_desc_3;
		 private System.Windows.Forms.Label m_desc_2;
		 private System.Windows.Forms.Label m_desc_4;
		 private System.Windows.Forms.Button m_help;
		 private System.Windows.Forms.ColumnHeader m_addr_type;
		 private System.Windows.Forms.ColumnHeader m_addr_addr;
		 private System.Windows.Forms.ColumnHeader m_addr_cost;
		 private System.Windows.Forms.ImageList iList;
		 private System.ComponentModel.IContainer components;

		private string m_commonname="";
        private string m_path="";
		/// <summary>
		/// Directory path of the connector object, found in the constructor only when access is
		/// granted; OnApply reopens it to rewrite routingList.
		/// </summary>
		private string m_objpath="";
		/// <summary>
		/// Both flags are set once in the constructor; m_noaccess skips all data loading, and
		/// m_readonly disables the controls after they are filled.
		/// </summary>
		private bool m_noaccess=false;
		private bool m_readonly=false;

		public VoiceConnector(string CommonName,string Path)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Each tool strip gets its own renderer instance.
			m_addresses.Renderer = new SpecialToolStripRenderer();
			m_adr_resolve_strip.Renderer = new SpecialToolStripRenderer();
			m_mts_in_strip.Renderer = new SpecialToolStripRenderer();
			m_mts_out_strip.Renderer = new SpecialToolStripRenderer();

			m_commonname=CommonName;
			m_path=Path;

			SetHeadline(CommonName);
			
			Fadsi2 adsi=new Fadsi2();
			m_snapinhelper=new CSGlobalSnapinHelper(CSSnapInType.TypeConnector,Path,adsi);
			// When CheckBaseNode fails, nothing is read from the directory and every edit control
			// is disabled in the else branch below.
			if(m_snapinhelper.CheckBaseNode()==true)
				m_noaccess=false;
			else
				m_noaccess=true;
			// m_readonly takes the opposite of CheckReadOnly's result.
			if(m_snapinhelper.CheckReadOnly()==true)
				m_readonly=false;
			else
				m_readonly=true;
			

			// All four strips share the same point because each sits on a different tab page.
			m_addresses.Location=new Point(9, 83);
			m_adr_resolve_strip.Location=new Point(9, 83);
			m_mts_in_strip.Location=new Point(9, 83);
			m_mts_out_strip.Location=new Point(9, 83);

			if(m_noaccess==false)
			{
				m_snapinhelper.InitializeDNComboBox(m_pom,"ids_pom","POM");
				m_snapinhelper.InitializeComboBox(m_coc,"ids_coc","COC");
				m_snapinhelper.InitializeComboBox(m_bag,"ids_bag","BAG");
				// With selection index 0 in m_pom, both the combo and its browse button are
				// locked.
				if(m_pom.GetCurSel()==0)
				{
					m_pom.Enabled=false;
					m_brs_pom.Enabled=false;
				}

				// Read Adress Space Attribute
				Fadsi2 adsi2=new Fadsi2();
				string ConfigurationContext=adsi2.GetConfigurationContext();
				// The filter matches an object of either connector class whose cn equals the
				// escaped common name, so characters such as '*' or '(' in the name cannot change
				// the filter.
				m_objpath=adsi2.FindSingleObject(ConfigurationContext,
					"(&(|(objectClass=mailgateway)(objectClass=msExchRoutingSMTPConnector))(cn="+EscapeLdapFilterValue(m_commonname)+"))");
				// If the object cannot be opened, the address-space list and its toolbar are
				// disabled, and OnApply later only logs the failure.
				if(adsi2.OpenObject(m_objpath)==true)
				{
					string [] ADSValues=adsi2.GetMultiValueAttributes("routingList");
					FillAddressSpace(ADSValues);
				}
				else
				{
					m_space_list.Enabled=false;
					m_addresses.Enabled=false;
				}

				// Read Domain-Object Attribute
				string USD=m_snapinhelper.GetAdsiObject().GetPrirozaAttribute("USD");
				// The known domains are needed both to classify the stored USD entries and to
				// append any domains that are missing from them.
				string [] Domains=m_snapinhelper.GetAdsiObject().GetDomains();
				FillAddressResolutionList(USD,Domains);


				if(m_readonly==true)
				{
					DisableAll();
				}
				// Called after all controls are filled, so Apply starts disabled and only later
				// edits enable it.
				ResetModified();
			}
			else
			{
				DisableAll();
			}
		}

		/// <summary>
		/// Replaces the five characters that are special in an LDAP search filter with a backslash
		/// and two hex digits; for example "a*(b)" becomes "a\2a\28b\29". A null value yields "".
		/// </summary>
		private string EscapeLdapFilterValue(string Value)
		{
			if(Value==null)
				return "";
			StringBuilder result=new StringBuilder();
			foreach(char c in Value)
			{
				switch(c)
				{
					case '\\': result.Append("\\5c"); break;
					case '*': result.Append("\\2a"); break;
					case '(': result.Append("\\28"); break;
					case ')': result.Append("\\29"); break;
					case '\0': result.Append("\\00"); break;
					default: result.Append(c); break;
				}
			}
			return result.ToString();
		}

		/// <summary>
		/// Turns a DC-only distinguished name into dotted form: "DC=sub,DC=example,DC=com" becomes
		/// "sub.example.com". Only "DC=" is removed, and every comma becomes a dot.
		/// </summary>
		private string SimpleDomain(string Domain)
		{
			string result=Domain.Replace("DC=","");
			result=result.Replace(",",".");
			return result;
		}

		/// <summary>
		/// Stored USD entries come first, in stored order. Entries found in Domains are checked;
		/// the others are unchecked and marked unknown. Then every domain not yet listed is
		/// appended unchecked. Example: USD "DC=a,DC=x;DC=z,DC=x" with Domains
		/// {"DC=a,DC=x","DC=b,DC=x"} gives a.x (checked), z.x (unknown), b.x (unchecked).
		/// </summary>
		private void FillAddressResolutionList(string USD, string [] Domains)
		{
			string unbekannt=m_snapinhelper.GetResourceString("ids_domain_object");
			string xyz=m_snapinhelper.GetResourceString("ids_domain_unknown");
			
			// "~E" is the value OnApply writes when no domain is checked; in that case no stored
			// entries are listed.
			if(USD!="~E" || USD.Length==0)
			{
				// Empty segments, for example from a trailing ";", are dropped.
				string [] UsdDom=USD.Split(new string []{";"},StringSplitOptions.RemoveEmptyEntries);
				for(int i=0;i<UsdDom.Length;i++)
				{
					if(DomainMemberOfList(UsdDom[i],Domains)==true)
					{
						AddressResolutionItem item=new AddressResolutionItem(SimpleDomain(UsdDom[i]),UsdDom[i],unbekannt,DomainType.TypeDomain);
						item.Checked=true;
						m_usd_list.Items.Add(item);
					}
					else
					{
						AddressResolutionItem item=new AddressResolutionItem(SimpleDomain(UsdDom[i]),UsdDom[i],xyz,DomainType.UnknownDomain);
						m_usd_list.Items.Add(item);
					}
				}
			}
			for(int i=0;i<Domains.Length;i++)
			{
				if(NotAlreadyInUSDList(Domains[i])==true)
				{
					AddressResolutionItem item=new AddressResolutionItem(SimpleDomain(Domains[i]),Domains[i],unbekannt,DomainType.TypeDomain);
					m_usd_list.Items.Add(item);
				}
			}
			// When there are two or more domains, each of them is already in the list, so Items[1]
			// exists when the second row is preselected.
			if(Domains.Length<2)
				m_usd_list.Enabled=false;
			else if(m_usd_list.Items.Count>0)
				m_usd_list.Items[1].Selected=true;
		}

		/// <summary>
		/// Exact match after lower-casing both sides; an empty list yields false.
		/// </summary>
		private bool DomainMemberOfList(string Domain,string [] Domainlist)
		{
			bool result=false;
			for(int i=0;i<Domainlist.Length;i++)
				if(Domain.ToLower()==Domainlist[i].ToLower())
				{
					result=true;
					break;
				}
			return result;
		}

		/// <summary>
		/// Compares against the Path of each row rather than its display text; every row must be an
		/// AddressResolutionItem for the cast to hold.
		/// </summary>
		private bool NotAlreadyInUSDList(string Domain)
		{
			bool result=true;

			for(int i=0;i<m_usd_list.Items.Count;i++)
				if(((AddressResolutionItem)m_usd_list.Items[i]).Path.ToLower()==Domain.ToLower())
				{
					result=false;
					break;
				}
			return result;
		}

		/// <summary>
		/// Leaves Cancel and Apply untouched; in the read-only path, ResetModified afterwards
		/// disables Apply.
		/// </summary>
		private void DisableAll()
		{
			m_pom.Enabled=false;
			m_label_pom.Enabled=false;
			m_brs_pom.Enabled=false;
			m_coc.Enabled=false;
			m_label_coc.Enabled=false;
			m_bag.Enabled=false;
			m_label_bag.Enabled=false;
			m_addresses.Enabled=false;
			m_space_list.Enabled=false;
			m_adr_resolve_strip.Enabled=false;
			m_usd_list.Enabled=false;
			m_mst_in_list.Enabled=false;
			m_mts_out_list.Enabled=false;
			m_ok.Enabled=false;
		}

		private void SetHeadline(string Headline)
		{
			this.Text=Headline;
			m_headline_1.Text=Headline;
			m_headline_4.Text=Headline;
			m_headline_5.Text=Headline;
			m_headline_6.Text=Headline;
			m_headline_7.Text=Headline;
		}

		/// <summary>
		/// Each string is parsed by AddressSpaceItem. Rows are grouped by AddressType, and a group
		/// whose key and header equal the type is created the first time that type appears. The
		/// first row is then selected.
		/// </summary>
		private void FillAddressSpace(string [] RoutingList)
		{
			for(int i=0;i<RoutingList.Length;i++)
			{
				AddressSpaceItem item=new AddressSpaceItem(RoutingList[i]);
				if(m_space_list.Groups[item.AddressType]==null)
					m_space_list.Groups.Add(item.AddressType,item.AddressType);
				m_space_list.Items.Add(item).Group=m_space_list.Groups[item.AddressType];
			}
			if(m_space_list.Items.Count>0)
				m_space_list.Items[0].Selected=true;
		}

		/// <summary>
		/// Returns the index of the first selected row, or -1 when none is selected.
		/// </summary>
		private int GetSelectedSpaceItem()
		{
			int result=-1;
			for(int i=0;i<m_space_list.Items.Count;i++)
				if(m_space_list.Items[i].Selected)
				{
					result=i;
					break;
				}

			return result;
		}

		/// <summary>
		/// The list has MultiSelect off, so at most one row is selected; -1 means none.
		/// </summary>
		private int GetSelectedResolutionItem()
		{
			int result=-1;
			for(int i=0;i<m_usd_list.Items.Count;i++)
				if(m_usd_list.Items[i].Selected)
				{
					result=i;
					break;
				}

			return result;
		}


		
		private void OnAddAddress(object sender,EventArgs e)
		{
			// New entries start with the address "*", the type "VOX" and a cost of 1.
			AddrSpaceEdit  dlg=new AddrSpaceEdit("*","VOX",1);
			dlg.Owner=this;
			if(dlg.ShowDialog(this)==DialogResult.OK)
			{
				// The duplicate check compares type and address without regard to case; the cost
				// is not compared.
				if(NotPresent(dlg.AddressType,dlg.Address)==true)
				{
					// The string uses the same "TYPE:address;cost" form as routingList, so
					// AddressSpaceItem parses it the same way, e.g. "VOX:*;1".
					AddressSpaceItem item=new AddressSpaceItem(dlg.AddressType+":"+dlg.Address+";"+dlg.Cost.ToString());
					if(m_space_list.Groups[item.AddressType]==null)
						m_space_list.Groups.Add(item.AddressType,item.AddressType);
					item.Group=m_space_list.Groups[item.AddressType];
					m_space_list.Items.Add(item);
				}
				else
				{
					string caption=m_snapinhelper.GetResourceString("ids_addr_space");
					MessageBox.Show(m_snapinhelper.GetResourceString("ids_addr_space_2"),caption,MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
				SetModified();
			}
		}

		private bool NotPresent(string AddressType, string Address)
		{
			bool result=true;
			for(int i=0;i<m_space_list.Items.Count;i++)
			{
				AddressSpaceItem item=(AddressSpaceItem)m_space_list.Items[i];
				if(item.AddressType.ToLower()==AddressType.ToLower() &&
					item.Address.ToLower()==Address.ToLower())
				{
					result=false;
					break;
				}
			}
			return result;
		}

		private void OnDoubleClick(object sender, System.EventArgs e)
		{
			OnEditAddress(sender, e);
		}

		private void OnEditAddress(object sender,EventArgs e)
		{
			int selitem=GetSelectedSpaceItem();
			if(selitem>=0)
			{
				AddressSpaceItem item=(AddressSpaceItem)m_space_list.Items[selitem];
				// The existing item is edited in place, with no duplicate check, and is moved to
				// the group of its possibly changed type.
				AddrSpaceEdit dlg=new AddrSpaceEdit(item.Address,item.AddressType,item.Cost);
				dlg.Owner=this;
				dlg.SetEditMode();
				if(dlg.ShowDialog(this)==DialogResult.OK)
				{
					item.AddressType=dlg.AddressType;
					item.Address=dlg.Address;
					item.Cost=dlg.Cost;
					if(m_space_list.Groups[item.AddressType]==null)
						m_space_list.Groups.Add(item.AddressType,item.AddressType);
					item.Group=m_space_list.Groups[item.AddressType];
					SetModified();
				}
			}
		}

		private void OnRemoveAddress(object sender, EventArgs e)
		{
			int selitem=GetSelectedSpaceItem();
			if(selitem>=0)
			{
				string caption=m_snapinhelper.GetResourceString("ids_addr_space");
				// The selected row is removed only after the user answers Yes.
				if(MessageBox.Show(m_snapinhelper.GetResourceString("ids_addr_space_1"),caption,MessageBoxButtons.YesNo)==DialogResult.Yes)
					m_space_list.Items[selitem].Remove();
			}
			SetModified();
		}

		/// <summary>
		/// Row order matters because OnApply joins the checked paths in list order into the USD
		/// value, so moving a row changes the stored domain order.
		/// </summary>
		private void OnDomainUp(object sender,EventArgs e)
		{
			if(m_usd_list.Items.Count<2)
				return;

			if(m_usd_list.Items[0].Selected==true)
				return;

			int selitem=GetSelectedResolutionItem();
			if(selitem<0)
				return;

			// The rows are not moved; image, text, check state, Info and Path are exchanged between
			// the two items in place, then the selection follows the moved row.
			AddressResolutionItem item=(AddressResolutionItem)m_usd_list.Items[selitem-1];
			// The values of the row above are saved before they are overwritten by the selected
			// row.
			int item_image=item.ImageIndex;
			string item_text=item.Text;
			bool item_check=item.Checked;
			string item_info=item.Info;
			string item_path=item.Path;
			
			m_usd_list.Items[selitem-1].ImageIndex=m_usd_list.Items[selitem].ImageIndex;
			m_usd_list.Items[selitem-1].Text=m_usd_list.Items[selitem].Text;
			m_usd_list.Items[selitem-1].Checked=m_usd_list.Items[selitem].Checked;
			((AddressResolutionItem)m_usd_list.Items[selitem-1]).Info=((AddressResolutionItem)m_usd_list.Items[selitem]).Info;
			((AddressResolutionItem)m_usd_list.Items[selitem-1]).Path=((AddressResolutionItem)m_usd_list.Items[selitem]).Path;

			m_usd_list.Items[selitem].ImageIndex=item_image;
			m_usd_list.Items[selitem].Text=item_text;
			m_usd_list.Items[selitem].Checked=item_check;
			((AddressResolutionItem)m_usd_list.Items[selitem]).Info=item_info;
			((AddressResolutionItem)m_usd_list.Items[selitem]).Path=item_path;
			
			// The selection moves up with the data, so repeated clicks keep moving the same
			// domain.
			m_usd_list.Items[selitem].Selected=false;
			m_usd_list.Items[selitem-1].Selected=true;

			SetModified();
		}

		/// <summary>
		/// Mirrors OnDomainUp and returns early when the last row is selected; e.g. the selected
		/// row 2 of 4 swaps its contents with row 3, and row 3 becomes selected.
		/// </summary>
		private void OnDomainDown(object sender,EventArgs e)
		{
			if(m_usd_list.Items.Count<2)
				return;

			if(m_usd_list.Items[m_usd_list.Items.Count-1].Selected==true)
				return;


			int selitem=GetSelectedResolutionItem();
			if(selitem<0)
				return;

			AddressResolutionItem item=(AddressResolutionItem)m_usd_list.Items[selitem+1];
			int item_image=item.ImageIndex;
			string item_text=item.Text;
			bool item_check=item.Checked;
			string item_info=item.Info;
			string item_path=item.Path;

			m_usd_list.Items[selitem+1].ImageIndex=m_usd_list.Items[selitem].ImageIndex;
			m_usd_list.Items[selitem+1].Text=m_usd_list.Items[selitem].Text;
			m_usd_list.Items[selitem+1].Checked=m_usd_list.Items[selitem].Checked;
			((AddressResolutionItem)m_usd_list.Items[selitem+1]).Info=((AddressResolutionItem)m_usd_list.Items[selitem]).Info;
			((AddressResolutionItem)m_usd_list.Items[selitem+1]).Path=((AddressResolutionItem)m_usd_list.Items[selitem]).Path;

			m_usd_list.Items[selitem].ImageIndex=item_image;
			m_usd_list.Items[selitem].Text=item_text;
			m_usd_list.Items[selitem].Checked=item_check;
			((AddressResolutionItem)m_usd_list.Items[selitem]).Info=item_info;
			((AddressResolutionItem)m_usd_list.Items[selitem]).Path=item_path;

			m_usd_list.Items[selitem].Selected=false;
			m_usd_list.Items[selitem+1].Selected=true;

			SetModified();
		}

		/// <summary>
		/// The enabled state of Apply is the only modified flag; OnApply checks it before saving
		/// the collection.
		/// </summary>
		private void SetModified()
		{
			m_apply.Enabled=true;
		}

		private void ResetModified()
		{
			m_apply.Enabled=false;
		}

		private void OnSelChange(object sender, EventArgs e)
		{
			SetModified();
		}

		private void OnBrsPOM(object sender, EventArgs e)
		{
			string caption=m_snapinhelper.GetResourceString("ids_get_pom");
			string path="";

			ADsBrowser browser=new ADsBrowser();
			browser.Owner=this;
			browser.Headline=caption;
			// The tree shows users and public folders that have an SMTP proxy address, plus OUs
			// and containers. The selectable filter admits only the users and public folders. Both
			// filters exclude contacts and any cn ending in "$".
			browser.InitBrowser(ADRootType.rootDomain,
				"(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=publicFolder)(proxyAddresses=SMTP:*))(objectClass=organizationalUnit)(objectClass=container))(!(objectClass=contact))(!(cn=*$)))",
				"(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=publicFolder)(proxyAddresses=SMTP:*)))(!(objectClass=contact))(!(cn=*$)))","");
			browser.SetFilterObjectClass("user","publicFolder");
			if(browser.ShowDialog(this)==DialogResult.OK)
			{
				SnapInBoxItem item=null;
				try
				{
					// GetItem(1) may throw when slot 1 does not exist; the catch turns that into
					// null, so a new item is appended below instead.
					item=m_pom.GetItem(1);
				}
				catch
				{
					item=null;
				}
				path=browser.GetObjectPath();
				if(path.Contains("LDAP://")==true)
				{
					path=path.Substring(7);
				}
				// Slot 1 holds the browsed object: an existing entry is overwritten, otherwise one
				// is added, and either way slot 1 becomes the selection.
				if(item!=null)
				{
					item.DisplayText=browser.GetObjectAttribute("cn");
					item.TextValue=path;
					m_pom.SetItem(item,1);
					m_pom.SetCurSel(1);
				}
				else
				{
					m_pom.AddSnapInBoxItem(browser.GetObjectAttribute("cn"),
						m_snapinhelper.GetDefaultFont(), 0, 0, 0, System.Drawing.Color.Black, path, 0, 1, "", "");
					m_pom.SetCurSel(1);
				}
				SetModified();
			}
		}

		/// <summary>
		/// Applies and then closes; the collection is saved only if Apply was enabled at that
		/// moment.
		/// </summary>
		private void OnOK(object sender, EventArgs e)
		{
			OnApply(sender,e);
			this.Close();
		}

		/// <summary>
		/// Closes without saving, so unapplied edits are discarded.
		/// </summary>
		private void OnCancel(object sender, EventArgs e)
		{
			this.Close();
		}

		private void OnApply(object sender, EventArgs e)
		{
			string value="";
			int i=0;
			
			// Clearing first means only the values gathered in this call are saved.
			m_snapinhelper.DeleteCollection();

			value=m_snapinhelper.GetDNComboBoxValue(m_pom);
			// Empty combo values are not added to the collection.
			if(value.Length>0) m_snapinhelper.AddValueToCollect("POM",value);

			value=m_snapinhelper.GetComboBoxValue(m_coc);
			if(value.Length>0) m_snapinhelper.AddValueToCollect("COC",value);

			value=m_snapinhelper.GetComboBoxValue(m_bag);
			if(value.Length>0) m_snapinhelper.AddValueToCollect("BAG",value);

			Fadsi2 adsi2=new Fadsi2();
			// routingList is rewritten directly on the object each time the object opens, whether
			// or not Apply is enabled.
			if(adsi2.OpenObject(m_objpath)==true)
			{
				string [] ADSValue=new string[m_space_list.Items.Count];
				for(i=0;i<m_space_list.Items.Count;i++)
				{
					AddressSpaceItem item=(AddressSpaceItem)m_space_list.Items[i];
					if(item!=null)
					{
						// The type is upper-cased on write; type "vox", address "*" and cost 1 are
						// stored as "VOX:*;1".
						ADSValue[i]=item.AddressType.ToUpper()+":"+
							item.Address+";"+item.Cost.ToString();
					}
					else
					{
						ADSValue[i]="";
					}
				}
				if(adsi2.SetMultiValueAttributes("routingList",ADSValue)==true)
				{
					int save=1;
					m_snapinhelper.Log("Address Spave Values saved:");
					// Each stored value is logged with a running number starting at 1.
					foreach(string aValue in ADSValue)
					{
						m_snapinhelper.Log(String.Format("Address Space Value #{0} --> {1}", save, aValue));
						save++;
					}
				}
			}
			else
			{
				m_snapinhelper.Log("Address Space: The Object Path '"+m_objpath+"' cannot be opened.");
			}

			value="";
			// Checked rows are joined with ";" in list order; e.g. checked paths A and C give
			// "A;C".
			for(i=0;i<m_usd_list.Items.Count;i++)
			{
				AddressResolutionItem item=(AddressResolutionItem)m_usd_list.Items[i];
				if(item!=null && item.Checked==true)
				{
					if(value.Length>0)
						value+=";"+item.Path;
					else
						value=item.Path;
				}
			}
			// With no checked row, "~E" is stored, which the constructor then treats as an empty
			// list.
			if(value.Length==0)
				value="~E";
			m_snapinhelper.AddValueToCollect("USD",value);

			// Saved only if some edit enabled Apply since the last reset; after a save,
			// ResetModified disables Apply, so a following OK does not save the collection again.
			if(m_apply.Enabled==true)
				m_snapinhelper.SaveCollection();

			ResetModified();
		}

		private void OnHelp(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Disposes the designer's component container, which holds the image list, along with the
		/// form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		
	}
}
