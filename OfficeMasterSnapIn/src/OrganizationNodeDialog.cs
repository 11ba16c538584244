/*
 * Shows a list of base nodes in a management console form view, with a context menu and
 * action-pane entries for acting on the selected one. Initialize wires the control to its
 * OrganizationView and scope node, localizes the menu and groups, and calls RefreshView.
 * RefreshView fills the list from two directory objects read through Fadsi2 and from the stored
 * list of local configuration files. The list view is the shared state: menu handlers find their
 * item by hit-testing it, and SaveConfigToReg rebuilds the stored file list from it. Directory
 * work goes through a fresh Fadsi2 set up by SetADSAuthetication, so credentials are re-read for
 * each operation.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Drawing;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.DirectoryServices;

namespace Microsoft.ManagementConsole.OfficeMaster
{
	public partial class OrganizationNodeDialog : UserControl, IFormViewControl
	{
		/// <summary>
		/// Set from the parent form view in Initialize; every handler that touches the action pane
		/// or selection data needs Initialize to have run first.
		/// </summary>
		protected OrganizationView orgview;
		/// <summary>
		/// Counts the items RefreshView added, so the header label matches the list after each
		/// refresh.
		/// </summary>
		protected int m_count;
		/// <summary>
		/// Replaces the designer image list as the list's small images; AddBaseNodeItem's
		/// ImageIndex 2 picks the third image added in Initialize.
		/// </summary>
		protected ImageList m_iList;
		/// <summary>
		/// Taken from the scope node and used by GetTennantData to find this tenant's directory
		/// settings.
		/// </summary>
		protected string m_uniqueid;

		/// <summary>
		/// When null, Fadsi2 objects get no credentials, port or server lists and run with their
		/// own defaults.
		/// </summary>
		protected Core.SnapInLogonCredentials m_credentials;

		private System.Windows.Forms.ImageList m_serverIList;
		private System.Windows.Forms.SplitContainer m_mastersplitter;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label m_HeadlineLabel;
		private System.Windows.Forms.Label m_objectcount;
		private System.Windows.Forms.TabControl m_tab_for_list;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.ListView m_basenodelist;
		private System.Windows.Forms.ColumnHeader m_header_name;
		private System.Windows.Forms.ColumnHeader m_header_function;
		private System.Windows.Forms.ColumnHeader m_header_version;
		/// <summary>
		/// Its items are addressed by position elsewhere: 0 remove, 2 save as, 3 recover, 5
		/// delegate, 6 add file, 8 refresh, 10 properties, 12 help, with separators at 1, 4, 7, 9
		/// and 11, so reordering the menu changes which item each index reaches.
		/// </summary>
		private System.Windows.Forms.ContextMenuStrip m_basenode_menu;
		private ToolStripMenuItem idm_menu_remove;
		private ToolStripMenuItem idm_menu_properties;
		private ToolStripMenuItem idm_menu_help;
		private ToolStripMenuItem idm_menu_saveas;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem idm_menu_rebuild;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripMenuItem idm_menu_refresh;
		private ToolStripMenuItem m_idm_menu_addbcs;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripMenuItem m_idm_menu_orgdelegate;

		public OrganizationNodeDialog()
		{
			// Builds the controls first, since Initialize later reads the menu items and groups it
			// creates.
			InitializeComponent();

			// Setup Dock
			this.Dock = DockStyle.Fill;
		}

		/// <summary>
		/// Looks up a localized string, first in the satellite resource set, then in the built-in
		/// resources, and returns "&lt;?&gt;" when both lookups throw.
		/// </summary>
		public string GetString(string str)
		{
			// Both resource managers are built again on every call.
			ResourceManager res_man = new ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", this.GetType().Assembly);
			ResourceManager en_uk = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;

			try
			{
				// A key missing from a resource set that was found gives null here rather than an
				// exception, so the fallback below is reached only when a lookup throws.
				return res_man.GetString(str);
			}
			catch
			{
				try
				{
					return en_uk.GetString(str);
				}
				catch
				{
					return "<?>";
				}
			}
		}

		/// <summary>
		/// Called by the console when the form view is created; everything else in the control
		/// depends on the state set here.
		/// </summary>
		void IFormViewControl.Initialize(FormView parentSelectionFormView)
		{
			orgview = (OrganizationView)parentSelectionFormView;

			// Without a scope node the id and credentials stay null, and later directory calls use
			// no explicit credentials.
			ConfigurationScopeNode node = (ConfigurationScopeNode)orgview.ScopeNode;
			if (node != null)
			{
				m_uniqueid = node.UniqueId;
				m_credentials = node.LogonCredentials;
			}

			m_HeadlineLabel.Text = GetString("ids_basenode_headline");

			// Populate Contexmenu
			m_basenode_menu.Items[0].Text = GetString("ids_basenode_remove");
			// The indexes skip the separators at 1, 4, 7, 9 and 11 of the designer menu.
			m_basenode_menu.Items[2].Text = GetString("ids_basenode_saveas");
			m_basenode_menu.Items[3].Text = GetString("ids_basenode_recover");
			m_basenode_menu.Items[5].Text = GetString("ids_basenode_delegate");
			m_basenode_menu.Items[6].Text = GetString("ids_basenode_addbcs");
			m_basenode_menu.Items[8].Text = GetString("ids_basenode_refresh");
			m_basenode_menu.Items[10].Text = GetString("ids_basenode_prop");
			m_basenode_menu.Items[12].Text = GetString("ids_basenode_help");

			// Closes the context menu when the list loses focus, so it does not stay open over
			// another window.
			m_basenodelist.LostFocus += new System.EventHandler(m_basenodelist_LostFocus);

			// Load index images
			m_iList = new ImageList();
			// White pixels in the images are drawn transparent.
			m_iList.TransparentColor = Color.White;
			m_iList.Images.Add(global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.msxserversmall);
			m_iList.Images.Add(global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.serversmallpic);
			m_iList.Images.Add(global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.connectorsmall);
			m_iList.Images.Add(global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.filter);
			m_iList.Images.Add(global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.BCSConfig);
			m_iList.Images.Add(global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.orgdelegate);
			// Image order matters: 0 and 1 are server pictures, 2 the connector used for every
			// list item.
			m_basenodelist.SmallImageList = m_iList;

			// Setup listview grouping
			m_basenodelist.Groups.Add("Global_Config", GetString("ids_basenode_group_0"));
			// Group order must stay Global, Domain, Local, since AddBaseNodeItem picks groups by
			// index 0, 1 and 2.
			m_basenodelist.Groups.Add("Domain_Config", GetString("ids_basenode_group_1"));
			m_basenodelist.Groups.Add("Local_Config", GetString("ids_basenode_group_2"));

			// Create menus for action pane
			this.orgview.ActionsPaneItems.Add(new Microsoft.ManagementConsole.Action(GetString("ids_basenode_addbcs"), 
											  GetString("ids_basenode_addbcs_desc"), 12, "addbcs"));

			// The list is still empty at this point, so RefreshView can add items without clearing
			// first.
			RefreshView();
		}

		/// <summary>
		/// Menu handler for the add-file item; the action pane entry named "addbcs" can use the
		/// public method it calls.
		/// </summary>
		private void OnAddConfigFile(object sender, System.EventArgs e)
		{
			AddConfigurationFile();
		}

		/// <summary>
		/// Loads the whole configuration on each call and returns the entry for m_uniqueid, or
		/// whatever GetItemByUniqueId gives when no entry matches.
		/// </summary>
		private Core.MMCUserListItem GetTennantData()
		{
			Core.Configuration orgconfig = new Core.Configuration();
			orgconfig.Load();
			return orgconfig.GetItemByUniqueId(m_uniqueid);
		}

		/// <summary>
		/// Applies credentials, port, domain controllers and global catalog servers only when both
		/// the credentials and the tenant entry exist; otherwise the Fadsi2 object is left as it
		/// was created.
		/// </summary>
		private void SetADSAuthetication(ref global::Fadsi2 fadsi)
		{
			Core.MMCUserListItem tennant = GetTennantData();
			if(m_credentials != null && tennant != null)
			{
				fadsi.SetCredentials(m_credentials.ADSUsername, m_credentials.ADSPassword);
				fadsi.SetPort(tennant.ADS_Port);
				fadsi.SetDomainControllers(tennant.ADS_DC);
				fadsi.SetGlobalCatalogServers(tennant.ADS_GC);
			}
		}

		/// <summary>
		/// Lets the user pick a file and adds it as a local configuration, so the stored file list
		/// changes only when a file is accepted.
		/// </summary>
		public void AddConfigurationFile()
		{
			OpenFileDialog OpenFileDialog = new OpenFileDialog();
			OpenFileDialog.Filter = GetString("ids_conf_file_filter");
			OpenFileDialog.DefaultExt = "cfg";
			OpenFileDialog.Multiselect = false;

			if (OpenFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				// Paths are compared case-insensitively against every item already listed, so the
				// same file in different casing is refused.
				if (LocalPathAlreadyExists(OpenFileDialog.FileName))
				{
					MessageBox.Show(GetString("ids_conf_file_exists"), GetString("ids_basenode_group_0"),
									MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				Core.ConfigurationPath cfgpath = new Core.ConfigurationPath(OpenFileDialog.FileName);
				cfgpath.OpenSystemChapter();

				string msxver = cfgpath.GetAttribute("Version");
				if (msxver != "")
				{
					// This is an old configuration file
					string path = cfgpath.Path;
					AddBaseNodeItem(GetString("ids_basenode_text_1"), GetString("ids_basenode_text_4"), 
									msxver + ".0.0.0", path, BasenodeType.LocalConfig);
					SaveConfigToReg();
				}
				else
				{
					string type = cfgpath.GetAttribute("Type");
					string attrType = cfgpath.GetAttribute("UserAttributeType");

					// Only a file with neither Type nor UserAttributeType is offered default data;
					// one with either attribute but no Version is reported as corrupt.
					if (type == "" && attrType == "")
					{
						if (MessageBox.Show(GetString("ids_conf_basenode_question"), GetString("ids_basenode_group_0"),
											MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
						{
							// Create default basenode data
							string basenodedata = "";
							// The default data is one string of fields separated by "##", built up
							// over several lines.
							basenodedata += "SOY=9999##SOM=1##SOA=1##DFO=0##RBS=0##RBM=0##LOT=0##DPR=~E##PRI=~E##PRO=~E";
							basenodedata += "##TKD=~E##QPL=5##VIP=~E##VLG=Y##VPC=~E##VPR=eVoice_ProjectStart##VAS=de##VPN=0000";
							basenodedata += "##VA1=~E##VA2=~E##VA3=~E##MWI=0##SVA=0##EVR=1##EVB=1##URI=YYYYYYYNYYYYYNYYYYYNNNNNN";
							basenodedata += "##DBL=~E##SML=1##DIR=~E##POM=~E##DRM=4##HTM=2##UVC=1##UAR=1##UAP=0##PFS=0##APF=0";
							basenodedata += "##U3C=1##UEC=1##FAR=1##EFS=0##DFI=7##CPM=1##PTL=--:--##PTN=--:--##PTF=--:--##PLF=0";
							basenodedata += "##PNF=0##PFF=0##LAN=0##EMI=0##EMM=0##OCN=~;~;~;~;~;~##SID=~E##STX=~E##CVT=~E";
							basenodedata += "##SIT=~E##BCO=~E##ATL=~E##ALO=0##CPL=~E##CLO=0##SFM=0##OCR=0##TBF=0##HTL=~E##CFM=0";
							basenodedata += "##PRM=0##TSM=1##MSC=20##UMV=0##EVC=0##PNC=0";

							cfgpath.SetAttribute("Type", "Basenode");
							cfgpath.SetAttribute("UserAttributeType", "0##extensionAttribute15");
							cfgpath.SetAttribute("Version", "1");
							cfgpath.SetAttribute("BasenodeData", basenodedata);

							string path = cfgpath.Path;
							AddBaseNodeItem(GetString("ids_basenode_text_1"), GetString("ids_basenode_text_4"), 
											"1.0.0.0", path, BasenodeType.LocalConfig);
							// Saved after the item is added, because SaveConfigToReg reads the
							// file list from the list view.
							SaveConfigToReg();
						}
					}
					else
					{
						MessageBox.Show(GetString("ids_conf_basenode_corrupt"), GetString("ids_basenode_group_0"),
										MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}

		/// <summary>
		/// The list view is the source of the stored list: every LocalConfig item in it, in list
		/// order, is passed to SaveValues, and items of other types are left out.
		/// </summary>
		private bool SaveConfigToReg()
		{
			Core.LocalConfig localcfg = new Core.LocalConfig();
			foreach (BaseNodeItem item in m_basenodelist.Items)
			{
				if (item.BasenodeType == BasenodeType.LocalConfig)
					localcfg.Items.Add(new Core.ConfigurationPath(item.Path));
			}
			return localcfg.SaveValues(true);
		}

		/// <summary>
		/// Returns true if any listed item's path equals Path ignoring case; an empty list gives
		/// false.
		/// </summary>
		private bool LocalPathAlreadyExists(string Path)
		{
			BaseNodeItem CmpItem = null;
			foreach (BaseNodeItem Item in m_basenodelist.Items)
			{
				CmpItem = Item;

				if (Path.ToLower() == CmpItem.Path.ToLower())
					return true;
			}
			return false;
		}

		private void m_basenodelist_LostFocus(object sender, System.EventArgs e)
		{
			// Only closes the menu while it is shown as a drop-down.
			if (m_basenode_menu.IsDropDown)
				m_basenode_menu.Close(ToolStripDropDownCloseReason.AppFocusChange);
		}

		/// <summary>
		/// Adds items to the list without clearing it, so callers that refresh an existing view
		/// clear the items first.
		/// </summary>
		private void RefreshView()
		{
			// Fetch new data
			global::Fadsi2 fadsi_system = new global::Fadsi2();
			// Two separate Fadsi2 objects are used, one for the global object and one for the
			// current domain's object.
			global::Fadsi2 fadsi_local = new global::Fadsi2();			
			SetADSAuthetication(ref fadsi_system);
			SetADSAuthetication(ref fadsi_local);

			// Get Root node and domain node
			m_count = 0;
			// Each object is listed only if it opens; a directory that can't be reached simply
			// adds no item.
			if (fadsi_system.OpenPrirozaSystemGlobalObject())
			{
				string type = fadsi_system.GetPrirozaSystemAttribute("MSXSystemAttributeType");
				string version = fadsi_system.GetPrirozaSystemAttribute("Version");
				fadsi_system.SetPrirozaAttributeType(type);
				// The address returned after setting the attribute type is what later handlers
				// strip the "CN=MSXEnterpriseSettings," prefix from.
				string path = fadsi_system.GetPrirozaAttributeAddress();
				AddBaseNodeItem(GetString("ids_basenode_text_1"), GetString("ids_basenode_text_2"), 
								version + ".0.0.0", path, BasenodeType.RootNode);
				fadsi_system.CloseObject();
				m_count++;
			}

			if (fadsi_local.OpenPrirozaSystemDomainObject(fadsi_local.GetCurrentDomain()))
			{
				string type = fadsi_local.GetPrirozaSystemAttribute("MSXSystemAttributeType");
				string version = fadsi_local.GetPrirozaSystemAttribute("Version");
				fadsi_local.SetPrirozaAttributeType(type);
				string path = fadsi_local.GetPrirozaAttributeAddress();
				AddBaseNodeItem(GetString("ids_basenode_text_1"), GetString("ids_basenode_text_3"), 
								version + ".0.0.0", path, BasenodeType.DomainNode);
				fadsi_local.CloseObject();
				m_count++;
			}

			// Add items from the extenion list
			Microsoft.ManagementConsole.OfficeMaster.Core.LocalConfig cfglist = new Microsoft.ManagementConsole.OfficeMaster.Core.LocalConfig();
			// The stored list is read only if loading succeeds and holds at least one entry.
			if(cfglist.LoadValues(true) && cfglist.Items.Count > 0)
			{
				bool savetoconfig = false;
				foreach (Microsoft.ManagementConsole.OfficeMaster.Core.ConfigurationPath item in cfglist.Items)
				{
					item.OpenSystemChapter();
					string msxver = item.GetAttribute("Version");
					// A file whose system chapter has no Version is not listed, and flags the
					// stored list for rewriting.
					if(msxver != "")
					{
						string path = item.Path;
						// Add item if it is an old configuration
						AddBaseNodeItem(GetString("ids_basenode_text_1"), GetString("ids_basenode_text_4"), 
										msxver + ".0.0.0", path, BasenodeType.LocalConfig);
						m_count++;
					}
					else
						// If the file is a new version then dont list it and update configlist if necessary
						savetoconfig = true;
				}
				// Rewrites the stored list from the list view, so the files that were skipped drop
				// out of it.
				if(savetoconfig)
					SaveConfigToReg();
			}

			SetObjectCount(m_count);
			this.Refresh();
		}

		/// <summary>
		/// For example 0 shows ids_object_count_1 alone, 1 shows "1 " plus ids_object_count_2, and
		/// 3 shows "3 " plus ids_object_count_3.
		/// </summary>
		private void SetObjectCount(int Count)
		{
			switch(Count)
			{
				case 0: m_objectcount.Text = GetString("ids_object_count_1"); break;
				case 1: m_objectcount.Text = Count.ToString() + " " + GetString("ids_object_count_2"); break;
				default: m_objectcount.Text = Count.ToString() + " " + GetString("ids_object_count_3"); break;
			}
		}

		/// <summary>
		/// Builds one list item whose text is the name and whose sub-items follow the Function and
		/// Version columns.
		/// </summary>
		private void AddBaseNodeItem(string CommonName, string Function, string Version, string Path, BasenodeType Type)
		{
			// Kept only for a type that matches none of the three cases, which also leaves the
			// item without a group.
			string tooltiptext = "OfficeMaster Basenode";

			BaseNodeItem item = new BaseNodeItem();
			item.SubItems.Add(Function);
			item.SubItems.Add(Version);

			switch (Type)
			{
				case BasenodeType.RootNode:
					{
						item.Group = m_basenodelist.Groups[0];
						tooltiptext = GetString("ids_org_basenode");
						break;
					}
				case BasenodeType.DomainNode:
					{
						item.Group = m_basenodelist.Groups[1];
						tooltiptext = GetString("ids_dom_basenode");
						break;
					}
				case BasenodeType.LocalConfig:
					{
						item.Group = m_basenodelist.Groups[2];
						// Local items show their file path on a second tooltip line.
						tooltiptext = GetString("ids_loc_basenode") + "\n" + Path;
						break;
					}
			}

			item.Path = Path;
			item.CommonName = CommonName;
			item.Type = 0; // Do not enable creating subnodes
			item.BasenodeType = Type;
			item.Version = Version;
			item.Text = CommonName;
			// Every item uses the third image whatever its type.
			item.ImageIndex = 2;
			item.ToolTipText = tooltiptext;
			m_basenodelist.Items.Add(item);
		}

		/// <summary>
		/// Keeps the action pane in step with the selection: local files and an empty selection
		/// clear it, directory nodes get a delegate action.
		/// </summary>
		private void OnBaseNodeClick(object sender, System.EventArgs e)
		{
			if (m_basenodelist.SelectedItems.Count != 0)
			{
				BaseNodeItem item = (BaseNodeItem)m_basenodelist.SelectedItems[0];

				if (item.BasenodeType == BasenodeType.LocalConfig)
				{
					// Hide actionpane items
					orgview.SelectionData.ActionsPaneItems.Clear();
					orgview.SelectionData.Clear();
					return;
				}

				// The action is added only while the pane is empty, so repeated clicks do not add
				// it again.
				if (orgview.SelectionData.ActionsPaneItems.Count == 0)
				{
					orgview.SelectionData.Update(item.CommonName, false, null, null);
					orgview.SelectionData.DisplayName = item.CommonName;
					orgview.SelectionData.ActionsPaneItems.Add(new Microsoft.ManagementConsole.Action(GetString("ids_basenode_delegate"), 
													GetString("ids_basenode_delegate_desc"), 13, "orgdel"));
				}
			}
			else
			{
				// Hide action pane items
				orgview.SelectionData.ActionsPaneItems.Clear();
				orgview.SelectionData.Clear();
			}
		}

		/// <summary>
		/// Enables menu items for the item under the mouse; the add-file and help items are never
		/// changed here.
		/// </summary>
		private void OnBaseNodeMenuOpening(object sender, CancelEventArgs e)
		{
			BaseNodeItem item = (BaseNodeItem)m_basenodelist.GetItemAt(m_basenodelist.PointToClient(Control.MousePosition).X,
										m_basenodelist.PointToClient(Control.MousePosition).Y);
			if (item == null)
			{
				m_basenode_menu.Items[0].Enabled = false;
				m_basenode_menu.Items[2].Enabled = false;
				m_basenode_menu.Items[3].Enabled = false;
				m_basenode_menu.Items[5].Enabled = false;
				m_basenode_menu.Items[8].Enabled = false;
				m_basenode_menu.Items[10].Enabled = false;
			}
			else
			{
				m_basenode_menu.Items[0].Enabled = true;
				m_basenode_menu.Items[2].Enabled = true;
				m_basenode_menu.Items[3].Enabled = true;
				if (item.BasenodeType == BasenodeType.LocalConfig)
					m_basenode_menu.Items[5].Enabled = false;
				else
					m_basenode_menu.Items[5].Enabled = true;
				m_basenode_menu.Items[8].Enabled = true;
				m_basenode_menu.Items[10].Enabled = true;
			}
		}

		/// <summary>
		/// Opens the security dialog for the selected directory node; nothing happens for local
		/// files or an empty selection.
		/// </summary>
		public void DelegateControl()
		{
			if (m_basenodelist.SelectedItems.Count != 0)
			{
				BaseNodeItem item = (BaseNodeItem)m_basenodelist.SelectedItems[0];
				if (item.BasenodeType != BasenodeType.LocalConfig)
				{
					// Assumes the path begins with "CN=MSXEnterpriseSettings," and passes the
					// rest, the parent object's path, to the dialog.
					string srcpath = item.Path.Substring("CN=MSXEnterpriseSettings,".Length);
                    ADSecurityDialog dialog = new ADSecurityDialog(srcpath);            
					dialog.ShowDialog(this);
				}
			}
		}

		private void idm_menu_refresh_Click(object sender, System.EventArgs e)
		{
			// Cleared first because RefreshView only appends.
			m_basenodelist.Items.Clear();
			RefreshView();
		}

		private void idm_menu_remove_Click(object sender, System.EventArgs e)
		{
			// Finds the item under the menu's top-left corner, that is, where the menu was opened.
			BaseNodeItem item = (BaseNodeItem)m_basenodelist.GetItemAt(m_basenodelist.PointToClient(m_basenode_menu.Bounds.Location).X,
										m_basenodelist.PointToClient(m_basenode_menu.Bounds.Location).Y);

			if (item != null)
			{
				if (MessageBox.Show(GetString("ids_basenode_remove_warning"), GetString("ids_basenode_remove_title"),
									MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
				{
					// A local file is only removed from the list and the stored list; the file
					// itself is untouched.
					if (item.BasenodeType == BasenodeType.LocalConfig)
					{
						// Remove from registry .. must be implicitly
						m_basenodelist.Items.Remove(item);

						// Must follow the removal, since the stored list is rebuilt from the items
						// still in the list.
						SaveConfigToReg();
						m_basenodelist.Items.Clear();
						RefreshView();
					}
					else
					{
						string srcpath = item.Path.Substring("CN=MSXEnterpriseSettings,".Length);
						global::Fadsi2 fadsi = new global::Fadsi2();
						SetADSAuthetication(ref fadsi);

						// The directory object is deleted with everything under it; the list is
						// refreshed only if the object could be opened.
						if (fadsi.OpenObject(srcpath))
						{
							if(!fadsi.DeleteRecursive())
								MessageBox.Show(GetString("ids_basenode_remove_error"), GetString("ids_error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
							
							m_basenodelist.Items.Clear();
							RefreshView();
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes the item's data as four lines in the order the recover command reads them: Type,
		/// BasenodeData, UserAttributeType, Version.
		/// </summary>
		private void idm_menu_saveas_Click(object sender, System.EventArgs e)
		{
			BaseNodeItem item = (BaseNodeItem)m_basenodelist.GetItemAt(m_basenodelist.PointToClient(m_basenode_menu.Bounds.Location).X,
										m_basenodelist.PointToClient(m_basenode_menu.Bounds.Location).Y);

			if (item != null)
			{
				SaveFileDialog SaveAsDialog = new SaveFileDialog();
				SaveAsDialog.Filter = GetString("ids_basenode_filter");
				SaveAsDialog.Title = GetString("ids_basenode_saveas_title");
				SaveAsDialog.FilterIndex = 1;

				if (SaveAsDialog.ShowDialog(this) == DialogResult.OK)
				{
					string basenodedata = "";
					// Both defaults are replaced in each branch below.
					string version = "Version=1";
					string attrType = "UserAttributeType=0##extensionAttribute15";
					
					if (item.BasenodeType == BasenodeType.LocalConfig)
					{
						Core.ConfigurationPath cfgpath = new Core.ConfigurationPath(item.Path);
						cfgpath.OpenSystemChapter();
						basenodedata = cfgpath.GetAttribute("BasenodeData");
						version = "Version=" + cfgpath.GetAttribute("Version");
						attrType = "UserAttributeType=" + cfgpath.GetAttribute("UserAttributeType");
					}
					else
					{
						// For directory nodes the data comes from the item's own object, while
						// version and attribute type come from the sibling EnterpriseSettings
						// object.
						basenodedata = GetBaseNodeData(item.Path);
						version = GetBaseNodeVersion(item.Path);
						attrType = GetBaseNodeUserAttrType(item.Path);
					}

					using (StreamWriter sw = File.CreateText(SaveAsDialog.FileName))
					{
						try
						{
							sw.WriteLine("Type=Basenode");
							sw.WriteLine("BasenodeData=" + basenodedata);
							sw.WriteLine(attrType);
							sw.WriteLine(version);
							sw.Flush();
							sw.Close();
						}
						catch (IOException ex)
						{
							MessageBox.Show(ex.Message, "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the item object's serviceBindingInformation value, or "" if the object can't be
		/// opened.
		/// </summary>
		private string GetBaseNodeData(string MSXEnterpriseSettings)
		{
			global::Fadsi2 fadsi = new global::Fadsi2();
			SetADSAuthetication(ref fadsi);

			if (fadsi.OpenObject(MSXEnterpriseSettings))
			{
				return fadsi.GetAttribute("serviceBindingInformation");
			}
			return "";
		}

		/// <summary>
		/// Returns the first serviceBindingInformation entry containing "Version=" whole, for
		/// example "Version=3", or "" when the object can't be opened or has no such entry.
		/// </summary>
		private string GetBaseNodeVersion(string MSXEnterpriseSettings)
		{
			global::Fadsi2 fadsi = new global::Fadsi2();
			SetADSAuthetication(ref fadsi);

			// Swaps the "CN=MSXEnterpriseSettings," prefix for "CN=EnterpriseSettings," to reach
			// the sibling object under the same parent.
			string path = MSXEnterpriseSettings.Substring("CN=MSXEnterpriseSettings,".Length);
			path = "CN=EnterpriseSettings," + path;

			if (fadsi.OpenObject(path))
			{
				foreach (string field in fadsi.GetMultiValueAttributes("serviceBindingInformation"))
				{
					if (field.Contains("Version="))
					{
						return field;
					}
				}
				fadsi.CloseObject();
			}

			return "";
		}

		/// <summary>
		/// Same lookup as GetBaseNodeVersion, but for the entry containing "UserAttributeType=".
		/// </summary>
		private string GetBaseNodeUserAttrType(string MSXEnterpriseSettings)
		{
			global::Fadsi2 fadsi = new global::Fadsi2();
			SetADSAuthetication(ref fadsi);

			string path = MSXEnterpriseSettings.Substring("CN=MSXEnterpriseSettings,".Length);
			path = "CN=EnterpriseSettings," + path;

			if (fadsi.OpenObject(path))
			{
				foreach (string field in fadsi.GetMultiValueAttributes("serviceBindingInformation"))
				{
					if (field.Contains("UserAttributeType="))
					{
						return field;
					}
				}
				fadsi.CloseObject();
			}

			return "";
		}

		/// <summary>
		/// Restores an item from a file written by the save-as command, after the user confirms and
		/// picks the file.
		/// </summary>
		private void idm_menu_rebuild_Click(object sender, System.EventArgs e)
		{
			BaseNodeItem BasenodeItem = (BaseNodeItem)this.m_basenodelist.GetItemAt(this.m_basenodelist.PointToClient(this.m_basenode_menu.Bounds.Location).X, this.m_basenodelist.PointToClient(this.m_basenode_menu.Bounds.Location).Y);

			if (BasenodeItem != null)
			{
				if (MessageBox.Show(GetString("ids_basenode_rebuild_warning"), GetString("ids_basenode_rebuild_title"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
				{
					return;
				}
				OpenFileDialog openFileDialog = new OpenFileDialog();
				openFileDialog.Filter = GetString("ids_basenode_filter");
				openFileDialog.Title = GetString("ids_basenode_open_title");
				openFileDialog.FilterIndex = 1;
				if (openFileDialog.ShowDialog(this) == DialogResult.OK)
				{
					string fileName = openFileDialog.FileName;
					if (File.Exists(fileName))
					{
						using (StreamReader streamReader = File.OpenText(fileName))
						{
							try
							{
								// The file must hold the four lines Save as writes, in that order:
								// Type, BasenodeData, UserAttributeType, Version. A wrong first
								// line, fewer lines, or for a local item the empty lines Save as
								// writes for an unreadable object, are refused.
								string text = streamReader.ReadLine();
								string text2 = streamReader.ReadLine();
								string text3 = streamReader.ReadLine();
								string version = streamReader.ReadLine();
								streamReader.Close();
								if (text != "Type=Basenode" || version == null || (BasenodeItem.BasenodeType == BasenodeType.LocalConfig
									&& !(version.StartsWith("Version=") && text3.StartsWith("UserAttributeType="))))
								{
									MessageBox.Show(GetString("ids_basenode_format_error"), GetString("ids_error"), 
													MessageBoxButtons.OK, MessageBoxIcon.Error);
								}
								else if (BasenodeItem.BasenodeType == BasenodeType.LocalConfig)
								{
									Core.ConfigurationPath configurationPath = new Core.ConfigurationPath(BasenodeItem.Path);
									configurationPath.OpenSystemChapter();
									// Strips a prefix of the same length as "BasenodeData=" from
									// the second line, leaving the data itself.
									if (!configurationPath.SetAttribute("BasenodeData", text2.Substring("Basenodedata=".Length)))
									{
										MessageBox.Show(GetString("ids_basenode_dataset_error"), GetString("ids_error"),
														MessageBoxButtons.OK, MessageBoxIcon.Error);
									}
									// Each attribute is written even if an earlier one failed;
									// every failure shows its own message.
									if (!configurationPath.SetAttribute("Version", version.Substring("Version=".Length)))
									{
										MessageBox.Show(GetString("ids_basenode_dataset_error"), GetString("ids_error"),
														MessageBoxButtons.OK, MessageBoxIcon.Error);
									}
									if (!configurationPath.SetAttribute("UserAttributeType", text3.Substring("UserAttributeType=".Length)))
									{
										MessageBox.Show(GetString("ids_basenode_dataset_error"), GetString("ids_error"),
														MessageBoxButtons.OK, MessageBoxIcon.Error);
									}
								}
								else
								{
									// The lines are passed with their prefixes; RebuildBaseNode
									// strips the data prefix and compares the version line whole.
									RebuildBaseNode(BasenodeItem.Path, text2, version, text3);
								}
							}
							catch (IOException ex)
							{
								MessageBox.Show(ex.Message, "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
								return;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes the data to the item's own object, then checks the sibling EnterpriseSettings
		/// object and rewrites its entries; each failure shows a message and returns false.
		/// </summary>
		private bool RebuildBaseNode(string MSXEnterpriseSettings, string BasenodeData, string Version, string UserAttributeType)
		{
			global::Fadsi2 fadsi = new global::Fadsi2();
			SetADSAuthetication(ref fadsi);

			string path = MSXEnterpriseSettings.Substring("CN=MSXEnterpriseSettings,".Length);
			path = "CN=EnterpriseSettings," + path;

			if (fadsi.OpenObject(MSXEnterpriseSettings))
			{
				// By the time the version is compared below, this data attribute has already been
				// written.
				if (!fadsi.SetAttribute("serviceBindingInformation", BasenodeData.Substring("BasenodeData=".Length)))
				{
					MessageBox.Show(GetString("ids_basenode_dataset_error"), GetString("ids_error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
				fadsi.CloseObject();
			}
			else
			{
				MessageBox.Show(GetString("ids_basenode_datasetopen_error"), GetString("ids_error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			if (fadsi.OpenObject(path))
			{
				// Check to see valid base node, and see if there is attributes to restore
				string version = "1";
				string mSXSystemAttributeType = "";
				foreach (string field in fadsi.GetMultiValueAttributes("serviceBindingInformation"))
				{
					if (field.Contains("Version="))
						version = field;
					if (field.Contains("MSXSystemAttributeType="))
						mSXSystemAttributeType= field;
				}

				// The file's version line must equal the stored entry exactly, for example
				// "Version=3" against "Version=3".
				if (version == Version)
				{
					// Replaces all entries with these three values: the stored version and system
					// attribute type, and the file's user attribute type line.
					string[] miv = new string[] { version, mSXSystemAttributeType, UserAttributeType };
					if (!fadsi.SetMultiValueAttributes("serviceBindingInformation", miv))
					{
						MessageBox.Show(GetString("ids_basenode_coreset_error"), GetString("ids_error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}
				}
				else
				{
					MessageBox.Show(GetString("ids_basenode_version_error"), GetString("ids_error"), 
									MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}

			}
			else
			{
				MessageBox.Show(GetString("ids_basenode_core_error"), GetString("ids_error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			MessageBox.Show(GetString("ids_basenode_success"), GetString("ids_basenode_rebuild_title"),
							MessageBoxButtons.OK, MessageBoxIcon.Information);
			return true;
		}

		/// <summary>
		/// Opens the settings form without blocking, passing credentials and domain controllers
		/// only when both the credentials and the tenant entry exist.
		/// </summary>
		private void idm_menu_properties_Click(object sender, System.EventArgs e)
		{
			BaseNodeItem item = (BaseNodeItem)m_basenodelist.GetItemAt(m_basenodelist.PointToClient(m_basenode_menu.Bounds.Location).X,
										m_basenodelist.PointToClient(m_basenode_menu.Bounds.Location).Y);

			if (item != null)
			{
				GlobalSettings settingsform = null;
				Core.MMCUserListItem tennant = GetTennantData();
				if(m_credentials != null && tennant != null)
					settingsform = new GlobalSettings(item.Path, item.BasenodeType, m_credentials.ADSUsername, 
													  m_credentials.ADSPassword, tennant.ADS_DC);
				else
					settingsform = new GlobalSettings(item.Path, item.BasenodeType);
				
				settingsform.Visible = true;
				settingsform.Activate();
			}
		}

		private void OnDelegateControl(object sender, System.EventArgs e)
		{
			DelegateControl();
		}

		private void idm_menu_help_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Disposes the designer container, which holds the designer image list and the context
		/// menu created with it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
