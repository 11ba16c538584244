/*
 * Shows a list of up to three basenode entries for one tenant of the scope node. A global entry
 * and a domain entry are read from the directory through Fadsi2, and a local entry is read through
 * ConfigurationPath. IFormViewControl.Initialize takes the tenant id and credentials from the
 * scope node, localizes the texts, builds the image list and groups, then calls RefreshView, which
 * fills the list and the object counter. A context menu acts on the item under the point where it
 * opened, covering remove, save to a four-line text file, recover from such a file, delegate
 * control, refresh and properties. Refresh and removal clear the list before calling RefreshView,
 * because it only appends.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.Advanced;
using Microsoft.ManagementConsole.OfficeMaster.Core;


namespace Microsoft.ManagementConsole.OfficeMaster
{
	public class O365OrganizationNodeDialog : UserControl, IFormViewControl
	{
		protected O365OrganizationView orgview;
		/// <summary>
		/// Count of items added by the last RefreshView; it is reset there and shown through
		/// SetObjectCount.
		/// </summary>
		protected int m_count = 0;
		protected ImageList m_iList;
        private O365Connection m_connection;
		private IContainer components;
		private ImageList m_serverIList;
		private SplitContainer m_mastersplitter;
		private TableLayoutPanel tableLayoutPanel1;
		private PictureBox pictureBox1;
		private Label m_HeadlineLabel;
		private Label m_objectcount;
		private TabControl m_tab_for_list;
		private TabPage tabPage1;
		private ListView m_basenodelist;
		private ColumnHeader m_header_name;
		private ColumnHeader m_header_function;
		private ColumnHeader m_header_org;
		private ContextMenuStrip m_basenode_menu;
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
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripMenuItem m_idm_menu_orgdelegate;
        /// <summary>
        /// Set in Initialize from the scope node; GetTennantData looks up the tenant item by this
        /// id.
        /// </summary>
        private String m_uniqueid = "";
        /// <summary>
        /// These stay empty when the scope node has no logon credentials, and properties then opens
        /// without credentials.
        /// </summary>
        private String m_username = "";
        private String m_password = "";

		public O365OrganizationNodeDialog()
		{
			InitializeComponent();
			
			this.Dock = DockStyle.Fill;
		}
		
        /// <summary>
        /// Looks the key up in the satellite resource set first. The global resources and the
        /// "&lt;?&gt;" text are reached only when a lookup throws, not when it merely finds
        /// nothing.
        /// </summary>
        public string GetString(string str)
        {
            System.Resources.ResourceManager LocRM = new System.Resources.ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", this.GetType().Assembly);
            System.Resources.ResourceManager LocGlobalRM = Properties.Resources.ResourceManager;
            try
            {
                return LocRM.GetString(str);
            }
            catch
            {
                try
                {
                    return LocGlobalRM.GetString(str);
                }
                catch
                {
                    return "<?>"; // fallback if no string was found
                }
            }
        }

        /// <summary>
        /// Expects the parent view to be an O365OrganizationView whose scope node is an
        /// O365ConfigurationScopeNode; with any other view the cast yields null and the next line
        /// throws.
        /// </summary>
        void IFormViewControl.Initialize(FormView parentSelectionFormView)
        {   
        	orgview = parentSelectionFormView as O365OrganizationView;
        	
            O365ConfigurationScopeNode myscope = (O365ConfigurationScopeNode)orgview.ScopeNode;
            m_uniqueid = myscope.UniqueId;
                        
            if (myscope.LogonCredentials != null)
            {
                m_username = myscope.LogonCredentials.ADSUsername;
                m_password = myscope.LogonCredentials.ADSPassword;
                m_connection = (O365Connection)myscope.LogonCredentials.O365ServerConnection;
            }

			// Apply Language
			m_HeadlineLabel.Text = GetString("ids_basenode_headline");
			// Indexes follow the AddRange order in InitializeComponent: 0 remove, 2 save as, 3
			// recover, 5 delegate, 7 refresh, 9 properties, 11 help; odd indexes are separators.
			m_basenode_menu.Items[0].Text = GetString("ids_basenode_remove");
			m_basenode_menu.Items[2].Text = GetString("ids_basenode_saveas");
			m_basenode_menu.Items[3].Text = GetString("ids_basenode_recover");
			m_basenode_menu.Items[5].Text = GetString("ids_basenode_delegate");
			m_basenode_menu.Items[7].Text = GetString("ids_basenode_refresh");
			m_basenode_menu.Items[9].Text = GetString("ids_basenode_prop");
			m_basenode_menu.Items[11].Text = GetString("ids_basenode_help");

            m_basenodelist.LostFocus += new EventHandler(this.m_basenodelist_LostFocus);

			// Create image list for list items
			m_iList = new ImageList();
            m_iList.TransparentColor = Color.White;
			// The order of these adds fixes the image indexes; AddBaseNodeItem uses index 2, the
			// third image added here.
			m_iList.Images.Add(Properties.Resources.msxserversmall);
			m_iList.Images.Add(Properties.Resources.serversmallpic);
			m_iList.Images.Add(Properties.Resources.connectorsmall);
			m_iList.Images.Add(Properties.Resources.filter);
            m_iList.Images.Add(Properties.Resources.BCSConfig);
            m_iList.Images.Add(Properties.Resources.orgdelegate);
			m_basenodelist.SmallImageList = m_iList;

			// Add list groups
			m_basenodelist.Groups.Add("Global_Config", GetString("ids_basenode_group_0"));
			// The order of these three groups is relied on: AddBaseNodeItem picks Groups[0], [1]
			// and [2] for root, domain and local entries.
			m_basenodelist.Groups.Add("Domain_Config", GetString("ids_basenode_group_1"));
			m_basenodelist.Groups.Add("Local_Config", GetString("ids_basenode_group_2"));
			
			// The first fill runs with the list still empty, so no clearing is needed here.
			RefreshView();
		}
		
        /// <summary>
        /// Loads the whole Configuration on every call, so each refresh and each properties dialog
        /// sees the stored settings as they are at that moment.
        /// </summary>
        private MMCUserListItem GetTennantData()
        {
            Configuration c = new Configuration();
            c.Load();
            return c.GetItemByUniqueId(m_uniqueid);
        }

        /// <summary>
        /// Asks the context menu to close with the AppFocusChange reason whenever the list loses
        /// focus.
        /// </summary>
        private void m_basenodelist_LostFocus(Object sender, EventArgs e)
        {
            if (m_basenode_menu.IsDropDown)
            {
                m_basenode_menu.Close(ToolStripDropDownCloseReason.AppFocusChange);
            }
        }

		/// <summary>
		/// Appends entries without clearing, so every caller except the first fill clears
		/// m_basenodelist.Items first.
		/// </summary>
		private void RefreshView()
		{
			MMCUserListItem li = GetTennantData();			
			// The reset happens before the null check, so with no tenant item the method returns
			// without calling SetObjectCount and the label keeps its previous text.
			m_count = 0;
			
		    // Base Node related informations
		    
			if (li == null)
			return;
			
			if (li.O365_UseADSBasenode == true)
			{
				// Get Masterobject Global basenode
				Fadsi2 prirozadata = new Fadsi2();
                                
                // Get Masterobject Domain basenode
                Fadsi2 prirozadata2 = new Fadsi2();
                
                
                
                // With O365_UseLocalADS true, neither credentials nor domain controllers are set
                // on the two Fadsi2 objects. Otherwise an empty ADS_Password on the tenant item
                // selects the scope node's credentials, and any other value selects the item's own
                // username and password.
                if (li.O365_UseLocalADS == false)
                {
                    // Use Domaincontroller credentials for basenode access
                    if (li.ADS_Password == "")
                    {
                        prirozadata.SetCredentials(m_username, m_password);
                        prirozadata2.SetCredentials(m_username, m_password);
                    }
                    else
                    {
                        prirozadata.SetCredentials(li.ADS_Username, li.ADS_Password);
                        prirozadata2.SetCredentials(li.ADS_Username, li.ADS_Password);
                    }
                    
                    prirozadata.SetDomainControllers(li.ADS_DC);
                    prirozadata2.SetDomainControllers(li.ADS_DC);
                }
               				
				// The stored attribute type is read first and handed back through
				// SetPrirozaAttributeType, because GetPrirozaAttributeAddress then yields the path
				// kept in the item. The Version value is read but not used.
				if (prirozadata.OpenPrirozaSystemGlobalObject())
				{
					String BaseNodeType = prirozadata.GetPrirozaSystemAttribute("MSXSystemAttributeType");
					String BaseNodeVersion = prirozadata.GetPrirozaSystemAttribute("Version");
					prirozadata.SetPrirozaAttributeType(BaseNodeType);
					String BaseNodePath = prirozadata.GetPrirozaAttributeAddress();
					AddBaseNodeItem(GetString("ids_basenode_text_1"), GetString("ids_basenode_text_2"), li.DisplayName, BaseNodePath, BasenodeType.RootNode);
                    prirozadata.CloseObject();
                    m_count++;
				}
				
				// Same sequence as the global object, but for the domain object of
				// GetCurrentDomain; a failed open adds no item and leaves the count alone.
				if (prirozadata2.OpenPrirozaSystemDomainObject(prirozadata2.GetCurrentDomain()))
				{
					String BaseNodeType = prirozadata2.GetPrirozaSystemAttribute("MSXSystemAttributeType");
					String BaseNodeVersion = prirozadata2.GetPrirozaSystemAttribute("Version");
					prirozadata2.SetPrirozaAttributeType(BaseNodeType);
					String BaseNodePath = prirozadata2.GetPrirozaAttributeAddress();
					AddBaseNodeItem(GetString("ids_basenode_text_1"), GetString("ids_basenode_text_3"), li.DisplayName, BaseNodePath, BasenodeType.DomainNode);
                    prirozadata2.CloseObject();
					m_count++;
				}
			}

            // An empty O365_Basenode skips the local entry entirely.
            if (li.O365_Basenode != "")
			{
                // Open Local Basenode
                ConfigurationPath cp = new ConfigurationPath(li.O365_Basenode);
                cp.OpenSystemChapter();
                // An empty Version attribute counts as no local basenode, so nothing is added.
                if (cp.GetAttribute("Version") != "")
                {
                    String BaseNodePath = cp.Path;
                    AddBaseNodeItem(GetString("ids_basenode_text_1"), GetString("ids_basenode_text_4"), li.DisplayName, BaseNodePath, BasenodeType.LocalConfig);
                    m_count++; 
                }
			}
			
			// For example, a global and a local entry but no domain entry give a count of 2 and
			// the plural text.
			SetObjectCount(m_count);
            
            this.Refresh();
		}
		
		private void SetObjectCount(int Count)
		{
			// 0 shows only the ids_object_count_1 text; 1 gives "1 " plus the singular text; 5
			// gives "5 " plus the plural text.
			switch (Count)
			{
				case 0:
					m_objectcount.Text = GetString("ids_object_count_1");				
					break;
				case 1:
					m_objectcount.Text = Count.ToString() + " " + GetString("ids_object_count_2");				
					break;
				default:
					m_objectcount.Text = Count.ToString() + " " + GetString("ids_object_count_3");				
					break;
			}
		}
		
		/// <summary>
		/// Every caller passes the tenant's DisplayName as Version, so the second subitem lands in
		/// the Organisation column and item.Version holds the display name.
		/// </summary>
		private void AddBaseNodeItem(String CommonName, String Function, String Version, String Path, Microsoft.ManagementConsole.OfficeMaster.BasenodeType Type)
		{
			BaseNodeItem item = new BaseNodeItem();

			item.SubItems.Add(Function);
            item.SubItems.Add(Version);

            // Any other BasenodeType falls into the first group, like a root node.
            switch (Type)
            {
                case BasenodeType.RootNode:
                    item.Group = m_basenodelist.Groups[0];
                    break;
                case BasenodeType.DomainNode:
                    item.Group = m_basenodelist.Groups[1];
                    break;
                case BasenodeType.LocalConfig:
                    item.Group = m_basenodelist.Groups[2];
                    break;
                default:
                    item.Group = m_basenodelist.Groups[0];
                    break;
            }

			item.Path = Path;
			item.CommonName = CommonName;
			item.Type = 0;
			item.BasenodeType = Type;
			item.Version = Version;
			item.Text = CommonName;
			// Index 2 is the third image of m_iList; every item gets the same icon.
			item.ImageIndex = 2;
			m_basenodelist.Items.Add(item);
		}

		/// <summary>
		/// A local entry clears the actions pane and selection data. Other entries update the
		/// selection only while the actions pane is empty, and clicking empty space clears both.
		/// </summary>
		private void OnBaseNodeClick(object sender, EventArgs e)
		{
			if (m_basenodelist.SelectedItems.Count != 0)
			{
				BaseNodeItem li = (BaseNodeItem) m_basenodelist.SelectedItems[0];
				
                if (li.BasenodeType == BasenodeType.LocalConfig)
                {
                    orgview.SelectionData.ActionsPaneItems.Clear();
                    orgview.SelectionData.Clear();
                    return;
                }

				if (orgview.SelectionData.ActionsPaneItems.Count == 0)
				{
					orgview.SelectionData.Update(li.CommonName, false, null, null);
					orgview.SelectionData.DisplayName = li.CommonName;
				}
			}
			else
			{
				orgview.SelectionData.ActionsPaneItems.Clear();
				orgview.SelectionData.Clear();
			}
		}

		/// <summary>
		/// Runs on each opening, using the current mouse position to decide which items are
		/// enabled; refresh at index 7 is disabled too when no item is under the cursor.
		/// </summary>
		private void OnBaseNodeMenuOpening(object sender, CancelEventArgs e)
		{
            Point MousePos = m_basenodelist.PointToClient(Control.MousePosition);
            BaseNodeItem li = (BaseNodeItem)m_basenodelist.GetItemAt(MousePos.X, MousePos.Y);
            if (li == null)
            {
                // Disable menu items if no basenode is under the cursor
                m_basenode_menu.Items[0].Enabled = false;
                m_basenode_menu.Items[2].Enabled = false;
                m_basenode_menu.Items[3].Enabled = false;
                m_basenode_menu.Items[5].Enabled = false;
                m_basenode_menu.Items[7].Enabled = false;
                m_basenode_menu.Items[9].Enabled = false;
                return;
            }
            else
            {
                // enable or disable context menus according to the currently selected basenode
                m_basenode_menu.Items[0].Enabled = true;
                m_basenode_menu.Items[2].Enabled = true;
                m_basenode_menu.Items[3].Enabled = true;
                // Delegation is offered only for directory entries, matching the check in
                // DelegateControl.
                if (li.BasenodeType == BasenodeType.LocalConfig)
                {
                    m_basenode_menu.Items[5].Enabled = false;
                }
                else
                {
                    m_basenode_menu.Items[5].Enabled = true;
                }
                m_basenode_menu.Items[7].Enabled = true;
                m_basenode_menu.Items[9].Enabled = true;
            }
    	}

        /// <summary>
        /// Acts on the selected item, not on the item under the menu. Local entries are ignored.
        /// </summary>
        public void DelegateControl()
        {
			if (m_basenodelist.SelectedItems.Count != 0)
			{
				BaseNodeItem li = (BaseNodeItem) m_basenodelist.SelectedItems[0];
                if (li.BasenodeType != BasenodeType.LocalConfig)
                {
                    // Assumes the stored path begins with "CN=MSXEnterpriseSettings,". For
                    // example, "CN=MSXEnterpriseSettings,CN=Config" becomes "CN=Config", and a
                    // shorter path makes Substring throw.
                    String iPath = li.Path.Substring("CN=MSXEnterpriseSettings,".Length);
                    ADSecurityDialog adventry = new ADSecurityDialog(iPath);
                    adventry.ShowDialog(this);
                }
            }
        }

		/// <summary>
		/// The list is cleared here because RefreshView only appends.
		/// </summary>
		private void idm_menu_refresh_Click(object sender, EventArgs e)
		{
			m_basenodelist.Items.Clear();
			RefreshView();			
		}

		/// <summary>
		/// The menu's top-left corner, converted to list coordinates, is taken as the point where
		/// it opened, so the item found is the one that was right-clicked.
		/// </summary>
		private void idm_menu_remove_Click(object sender, EventArgs e)
		{
			Point MousePos = m_basenodelist.PointToClient(m_basenode_menu.Bounds.Location);
			BaseNodeItem li = (BaseNodeItem)m_basenodelist.GetItemAt(MousePos.X, MousePos.Y);
			if (li != null)
			{
				DialogResult result = MessageBox.Show(GetString("ids_basenode_remove_warning"),GetString("ids_basenode_remove_title"),MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
				if (result == DialogResult.No)
				return;
				else
				{
                    // For a local entry nothing is deleted; the list is only reloaded.
                    if (li.BasenodeType == BasenodeType.LocalConfig)
                    {
                        m_basenodelist.Items.Clear();
                        RefreshView();
                        return;                        
                    }

					String iPath = li.Path.Substring("CN=MSXEnterpriseSettings,".Length);

					Fadsi2 object_i = new Fadsi2();
					// Deletes recursively from the parent path of the stored entry. If OpenObject
					// fails, no message is shown and the list is not reloaded.
					if (object_i.OpenObject(iPath))
					{
						if (object_i.DeleteRecursive() == false)
						{
							MessageBox.Show(GetString("ids_basenode_remove_error"),GetString("ids_error"),MessageBoxButtons.OK,MessageBoxIcon.Error);
						}
                        m_basenodelist.Items.Clear();
                        RefreshView();
					}
				}
			}
		}

		/// <summary>
		/// Writes a four-line file: "Type=Basenode", "BasenodeData=" plus data, then the user
		/// attribute type line, then the version line. Recover reads them back in this order.
		/// </summary>
		private void idm_menu_saveas_Click(object sender, EventArgs e)
		{
			Point MousePos = m_basenodelist.PointToClient(m_basenode_menu.Bounds.Location);
			BaseNodeItem li = (BaseNodeItem)m_basenodelist.GetItemAt(MousePos.X, MousePos.Y);

			if (li != null)
			{
				SaveFileDialog dialog = new SaveFileDialog();
				dialog.Filter = GetString("ids_basenode_filter");
				dialog.Title = GetString("ids_basenode_saveas_title");
				dialog.FilterIndex = 1;
			
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					// File.CreateText replaces an existing file of the same name.
					using (StreamWriter file = File.CreateText(dialog.FileName))
					{
						String BaseNodeData = "";
						String Version = "1";
						String UserAttributeType = "0##extensionAttribute15";

						// For a local entry the key prefixes are added here. For a directory entry
						// the helpers return stored values that already contain their key, or ""
						// when nothing is found.
						if (li.BasenodeType == BasenodeType.LocalConfig)
						{
							// Local config
							ConfigurationPath cp = new ConfigurationPath(li.Path);
							cp.OpenSystemChapter();
							BaseNodeData = cp.GetAttribute("BasenodeData");
							Version = "Version=" + cp.GetAttribute("Version");
							UserAttributeType = "UserAttributeType=" + cp.GetAttribute("UserAttributeType");
						}
						else
						{
							// Basenode in AD
							BaseNodeData = GetBaseNodeData(li.Path);
							// Version and UserAttributeType are read from the sibling
							// EnterpriseSettings object, not from the stored path itself.
							Version = GetBaseNodeVersion(li.Path);
							UserAttributeType = GetBaseNodeUserAttrType(li.Path);
						}

						try
						{
							file.WriteLine("Type=Basenode");
							file.WriteLine("BasenodeData="+BaseNodeData);
							file.WriteLine(UserAttributeType);
							file.WriteLine(Version);

							file.Flush();
							file.Close();
						}
						catch (IOException ex)
						{
							MessageBox.Show(ex.Message,"File Error",MessageBoxButtons.OK,MessageBoxIcon.Error);	
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the serviceBindingInformation value of the stored object, or "" when it can't be
		/// opened.
		/// </summary>
		private String GetBaseNodeData(String MSXEnterpriseSettings)
		{
			Fadsi2 fadsi = new Fadsi2();

			if (fadsi.OpenObject(MSXEnterpriseSettings))
			return fadsi.GetAttribute("serviceBindingInformation");

			return "";
		}
		
		private String GetBaseNodeVersion(String MSXEnterpriseSettings)
		{
			Fadsi2 fadsi = new Fadsi2();
			// Swaps the first component: "CN=MSXEnterpriseSettings,CN=Config" becomes
			// "CN=EnterpriseSettings,CN=Config".
			String EnterpriseSettings = MSXEnterpriseSettings.Substring("CN=MSXEnterpriseSettings,".Length);
			EnterpriseSettings = "CN=EnterpriseSettings," + EnterpriseSettings;
			
			if (fadsi.OpenObject(EnterpriseSettings))
			{
				// Returns the first entry that contains "Version=" as a whole, key included; ""
				// when none does or the object can't be opened.
				foreach (String value in fadsi.GetMultiValueAttributes("serviceBindingInformation"))
				{
					if (value.Contains("Version="))
					return value;
				}

				fadsi.CloseObject();
			}
			
			return "";
		}

		/// <summary>
		/// Same lookup as GetBaseNodeVersion, but for the first entry containing
		/// "UserAttributeType=".
		/// </summary>
		private String GetBaseNodeUserAttrType(String MSXEnterpriseSettings)
		{
			Fadsi2 fadsi = new Fadsi2();
			String EnterpriseSettings = MSXEnterpriseSettings.Substring("CN=MSXEnterpriseSettings,".Length);
			EnterpriseSettings = "CN=EnterpriseSettings," + EnterpriseSettings;
			
			if (fadsi.OpenObject(EnterpriseSettings))
			{
				foreach (String value in fadsi.GetMultiValueAttributes("serviceBindingInformation"))
				{
					if (value.Contains("UserAttributeType="))
					return value;
				}
				
				fadsi.CloseObject();
			}
			
			return "";
		}

		/// <summary>
		/// Asks for confirmation, then for a file in the format written by save as. It then writes
		/// the file's values either to the local configuration or, through RebuildBaseNode, to the
		/// directory.
		/// </summary>
		private void idm_menu_rebuild_Click(object sender, EventArgs e)
		{
			Point MousePos = m_basenodelist.PointToClient(m_basenode_menu.Bounds.Location);
			BaseNodeItem li = (BaseNodeItem)m_basenodelist.GetItemAt(MousePos.X, MousePos.Y);
			
			if (li != null)
			{
				DialogResult result = MessageBox.Show(GetString("ids_basenode_rebuild_warning"),GetString("ids_basenode_rebuild_title"),MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
				if (result == DialogResult.No)
				return;
				
				OpenFileDialog dialog = new OpenFileDialog();
				dialog.Filter = GetString("ids_basenode_filter");
				dialog.Title = GetString("ids_basenode_open_title");
				dialog.FilterIndex = 1;
			
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					String FileName = dialog.FileName;
					
					if (File.Exists(FileName))
					{
						using (StreamReader file = File.OpenText(FileName))
						{
							String BasenodeData = "";
							String Version = "";
							String UserAttributeType = "";

							try
							{
								// The first line must be exactly "Type=Basenode"; the other three
								// lines are kept with their key prefixes.
								String FileType = file.ReadLine();
								BasenodeData = file.ReadLine();
								UserAttributeType = file.ReadLine();
								Version = file.ReadLine();

								file.Close();

								// ReadLine returns null at end of file, so a file with fewer than
								// four lines, or a wrong first line, is rejected before anything
								// is written. So are, for a local item, the empty lines Save as
								// writes for an unreadable object.
								if (FileType != "Type=Basenode" || BasenodeData == null || UserAttributeType == null || Version == null
									|| (li.BasenodeType == BasenodeType.LocalConfig && !(Version.StartsWith("Version=") && UserAttributeType.StartsWith("UserAttributeType="))))
								{
									MessageBox.Show(GetString("ids_basenode_format_error"),GetString("ids_error"),MessageBoxButtons.OK,MessageBoxIcon.Error);
								}
								else
								{
									// Basenode content is ok

									if (li.BasenodeType == BasenodeType.LocalConfig)
									{
										// write Basenode data to local config file
										ConfigurationPath cp = new ConfigurationPath(li.Path);
										cp.OpenSystemChapter();
										// The prefixes are cut by length, so each line is assumed
										// to start with its key. A local-entry file has had
										// Version and UserAttributeType checked above; the data
										// line has not.
										if (cp.SetAttribute("BasenodeData", BasenodeData.Substring("Basenodedata=".Length)) == false)
										{
											MessageBox.Show(GetString("ids_basenode_dataset_error"), GetString("ids_error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
										}
										if (cp.SetAttribute("Version", Version.Substring("Version=".Length)) == false)
										{
											MessageBox.Show(GetString("ids_basenode_dataset_error"), GetString("ids_error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
										}
										if (cp.SetAttribute("UserAttributeType", UserAttributeType.Substring("UserAttributeType=".Length)) == false)
										{
											MessageBox.Show(GetString("ids_basenode_dataset_error"), GetString("ids_error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
										}
									}
									else
									{
										// write Basenode data to base node in AD
										RebuildBaseNode(li.Path, BasenodeData, Version, UserAttributeType);
									}
								}
							}
							catch (IOException ex)
							{
								MessageBox.Show(ex.Message,"File Error",MessageBoxButtons.OK,MessageBoxIcon.Error);	
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Works in two steps on the same Fadsi2 object: first the data on the stored path, then
		/// the core entries on the sibling EnterpriseSettings object. A failure in the second step
		/// leaves the first write in place. It returns true only after both succeed.
		/// </summary>
		private Boolean RebuildBaseNode(String MSXEnterpriseSettings, String BasenodeData, String Version, String UserAttributeType)
		{
			Fadsi2 fadsi = new Fadsi2();
			String EnterpriseSettings = MSXEnterpriseSettings.Substring("CN=MSXEnterpriseSettings,".Length);
			EnterpriseSettings = "CN=EnterpriseSettings," + EnterpriseSettings;
			
			if (fadsi.OpenObject(MSXEnterpriseSettings))
			{
				// "BasenodeData=" is cut by length, so the file's second line is assumed to begin
				// with it.
				if (fadsi.SetAttribute("serviceBindingInformation",BasenodeData.Substring("BasenodeData=".Length)) == false)
				{
					MessageBox.Show(GetString("ids_basenode_dataset_error"),GetString("ids_error"),MessageBoxButtons.OK,MessageBoxIcon.Error);
					return false;
				}
				
				fadsi.CloseObject();
			}
			else
			{
				MessageBox.Show(GetString("ids_basenode_datasetopen_error"),GetString("ids_error"),MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;	 
			}
			
			// The object is reopened here after CloseObject, now at the EnterpriseSettings path.
			if (fadsi.OpenObject(EnterpriseSettings))
			{
				String FileSettingsVersion = "1";
				String FileSettingsType = "";
				
				// load the settings out of the AD
				foreach (String value in fadsi.GetMultiValueAttributes("serviceBindingInformation"))
				{
					// When several entries match, the last one wins. With no Version entry the
					// value stays "1", which can never equal a line read from a file in this
					// format.
					if (value.Contains("Version="))
					FileSettingsVersion = value;

					if (value.Contains("MSXSystemAttributeType="))
					FileSettingsType = value;
				}
				
				// check for the right basenode version
				if (FileSettingsVersion == Version)
				{
					// Reached only when the file's version line equals the stored entry exactly.
					// The three values rewrite the whole attribute, keeping stored version and
					// type and taking only the user attribute type from the file.
					String[] list = new String[] { FileSettingsVersion, FileSettingsType, UserAttributeType };
						
					if (fadsi.SetMultiValueAttributes("serviceBindingInformation", list) == false)
					{
						MessageBox.Show(GetString("ids_basenode_coreset_error"),GetString("ids_error"),MessageBoxButtons.OK,MessageBoxIcon.Error);
						return false;
					}

				}
				else
				{
					MessageBox.Show(GetString("ids_basenode_version_error"),GetString("ids_error"),MessageBoxButtons.OK,MessageBoxIcon.Error);
					return false;						
				}
			}
			else
			{
				MessageBox.Show(GetString("ids_basenode_core_error"),GetString("ids_error"),MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;	
			}
			
			// The success message is shown only for directory entries; the local path reports only
			// failures.
			MessageBox.Show(GetString("ids_basenode_success"),GetString("ids_basenode_rebuild_title"),MessageBoxButtons.OK, MessageBoxIcon.Information);
			return true;			
		}

		/// <summary>
		/// Root and domain entries get the scope node's username, password and the tenant's domain
		/// controllers when a username is known. Local entries, or an empty username, use the
		/// two-argument constructor.
		/// </summary>
		private void idm_menu_properties_Click(object sender, EventArgs e)
		{
			Point MousePos = m_basenodelist.PointToClient(m_basenode_menu.Bounds.Location);
			BaseNodeItem li = (BaseNodeItem)m_basenodelist.GetItemAt(MousePos.X, MousePos.Y);
			
			if (li != null)
			{
				GlobalSettings dialog = null;
				if (li.BasenodeType == BasenodeType.RootNode || li.BasenodeType == BasenodeType.DomainNode)
				{
					if (m_username != "")
					{
						dialog = new GlobalSettings(li.Path, li.BasenodeType, this.m_username, this.m_password, GetTennantData().ADS_DC);
					}
					else
					{
						dialog = new GlobalSettings(li.Path, li.BasenodeType);
					}
				}
				else
				{
					dialog = new GlobalSettings(li.Path, li.BasenodeType);
				}
				
				// Shown modelessly; this method returns right away without waiting for the dialog.
				dialog.Visible = true;
				dialog.Activate();				
			}
		}
		
		private void OnDelegateControl(object sender, EventArgs e)
		{
			this.DelegateControl();
		}
		
		/// <summary>
		/// Left empty; the help item is disabled in the designer and never enabled by
		/// OnBaseNodeMenuOpening.
		/// </summary>
		private void idm_menu_help_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Disposes the designer container, which owns the context menu and m_serverIList; m_iList
		/// is not added to it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout: a fixed 28-pixel header with icon, headline and counter above a tab
		/// holding the detail list. The context menu items are added in the order whose indexes
		/// Initialize and OnBaseNodeMenuOpening use; headline and menu texts are replaced in
		/// Initialize.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(O365OrganizationNodeDialog));
			this.m_serverIList = new ImageList(this.components);
			this.m_mastersplitter = new SplitContainer();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.pictureBox1 = new PictureBox();
			this.m_objectcount = new Label();
			this.m_HeadlineLabel = new Label();
			this.m_tab_for_list = new TabControl();
			this.tabPage1 = new TabPage();
			this.m_basenodelist = new ListView();
			this.m_header_name = new ColumnHeader();
			this.m_header_function = new ColumnHeader();
			this.m_header_org = new ColumnHeader();
			this.m_basenode_menu = new ContextMenuStrip(this.components);
			this.idm_menu_remove = new ToolStripMenuItem();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.idm_menu_saveas = new ToolStripMenuItem();
			this.idm_menu_rebuild = new ToolStripMenuItem();
			this.toolStripSeparator4 = new ToolStripSeparator();
			this.m_idm_menu_orgdelegate = new ToolStripMenuItem();
			this.toolStripSeparator5 = new ToolStripSeparator();
			this.idm_menu_refresh = new ToolStripMenuItem();
			this.toolStripSeparator2 = new ToolStripSeparator();
			this.idm_menu_properties = new ToolStripMenuItem();
			this.toolStripSeparator3 = new ToolStripSeparator();
			this.idm_menu_help = new ToolStripMenuItem();
			this.m_mastersplitter.Panel1.SuspendLayout();
			this.m_mastersplitter.Panel2.SuspendLayout();
			this.m_mastersplitter.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.m_tab_for_list.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.m_basenode_menu.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_serverIList
			// 
			this.m_serverIList.ImageStream = ((ImageListStreamer)(resources.GetObject("m_serverIList.ImageStream")));
			this.m_serverIList.TransparentColor = Color.Transparent;
			this.m_serverIList.Images.SetKeyName(0, "MSXServerSmall.png");
			this.m_serverIList.Images.SetKeyName(1, "ServerSmall.png");
			this.m_serverIList.Images.SetKeyName(2, "ConnectorSmall.png");
			// 
			// m_mastersplitter
			// 
			this.m_mastersplitter.Dock = DockStyle.Fill;
			this.m_mastersplitter.FixedPanel = FixedPanel.Panel1;
			this.m_mastersplitter.IsSplitterFixed = true;
			this.m_mastersplitter.Location = new Point(0, 0);
			this.m_mastersplitter.Name = "m_mastersplitter";
			this.m_mastersplitter.Orientation = Orientation.Horizontal;
			this.m_mastersplitter.Panel1.Controls.Add(this.tableLayoutPanel1);
			this.m_mastersplitter.Panel2.Controls.Add(this.m_tab_for_list);
			this.m_mastersplitter.Size = new Size(564, 505);
			this.m_mastersplitter.SplitterDistance = 28;
			this.m_mastersplitter.SplitterWidth = 1;
			this.m_mastersplitter.TabIndex = 0;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.BackColor = SystemColors.ControlDark;
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 21F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 270F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 273F));
			this.tableLayoutPanel1.Controls.Add(this.pictureBox1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.m_objectcount, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.m_HeadlineLabel, 1, 0);
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.Location = new Point(0, 0);
			this.tableLayoutPanel1.MaximumSize = new Size(0, 25);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new Size(564, 25);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Dock = DockStyle.Fill;
			this.pictureBox1.Image = Properties.Resources.o365_basenode;
			this.pictureBox1.Location = new Point(3, 3);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(15, 19);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// m_objectcount
			// 
			this.m_objectcount.AutoSize = true;
			this.m_objectcount.Dock = DockStyle.Right;
			this.m_objectcount.Font = new Font("Microsoft Sans Serif", 9.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.m_objectcount.ForeColor = Color.White;
			this.m_objectcount.Location = new Point(497, 0);
			this.m_objectcount.Name = "m_objectcount";
			this.m_objectcount.Size = new Size(64, 25);
			this.m_objectcount.TabIndex = 2;
			this.m_objectcount.Text = "0 Objects";
			this.m_objectcount.TextAlign = ContentAlignment.MiddleRight;
			// 
			// m_HeadlineLabel
			// 
			this.m_HeadlineLabel.Dock = DockStyle.Left;
			this.m_HeadlineLabel.Font = new Font("Microsoft Sans Serif", 9.5F, FontStyle.Bold);
			this.m_HeadlineLabel.ForeColor = Color.White;
			this.m_HeadlineLabel.Location = new Point(24, 0);
			this.m_HeadlineLabel.Name = "m_HeadlineLabel";
			this.m_HeadlineLabel.Size = new Size(264, 25);
			this.m_HeadlineLabel.TabIndex = 1;
			this.m_HeadlineLabel.Text = "Global OfficeMaster Configuration";
			this.m_HeadlineLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// m_tab_for_list
			// 
			this.m_tab_for_list.Controls.Add(this.tabPage1);
			this.m_tab_for_list.Dock = DockStyle.Fill;
			this.m_tab_for_list.Location = new Point(0, 0);
			this.m_tab_for_list.Margin = new Padding(3, 5, 3, 3);
			this.m_tab_for_list.Name = "m_tab_for_list";
			this.m_tab_for_list.SelectedIndex = 0;
			this.m_tab_for_list.Size = new Size(564, 476);
			this.m_tab_for_list.TabIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.m_basenodelist);
			this.tabPage1.Location = new Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new Padding(3);
			this.tabPage1.Size = new Size(556, 450);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "OfficeMaster";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// m_basenodelist
			// 
			this.m_basenodelist.AutoArrange = false;
			this.m_basenodelist.Columns.AddRange(new ColumnHeader[] {
				this.m_header_name,
				this.m_header_function,
				this.m_header_org});
			this.m_basenodelist.ContextMenuStrip = this.m_basenode_menu;
			this.m_basenodelist.Dock = DockStyle.Fill;
			this.m_basenodelist.FullRowSelect = true;
			this.m_basenodelist.HideSelection = false;
			this.m_basenodelist.Location = new Point(3, 3);
			this.m_basenodelist.MultiSelect = false;
			this.m_basenodelist.Name = "m_basenodelist";
			this.m_basenodelist.Size = new Size(550, 444);
			this.m_basenodelist.TabIndex = 0;
			this.m_basenodelist.UseCompatibleStateImageBehavior = false;
			this.m_basenodelist.View = View.Details;
			this.m_basenodelist.Click += new EventHandler(this.OnBaseNodeClick);
			// 
			// m_header_name
			// 
			this.m_header_name.Text = "Name";
			this.m_header_name.Width = 160;
			// 
			// m_header_function
			// 
			this.m_header_function.Text = "Funktion";
			this.m_header_function.Width = 213;
			// 
			// m_header_org
			// 
			this.m_header_org.Text = "Organisation";
			this.m_header_org.Width = 139;
			// 
			// m_basenode_menu
			// 
			this.m_basenode_menu.Items.AddRange(new ToolStripItem[] {
				this.idm_menu_remove,
				this.toolStripSeparator1,
				this.idm_menu_saveas,
				this.idm_menu_rebuild,
				this.toolStripSeparator4,
				this.m_idm_menu_orgdelegate,
				this.toolStripSeparator5,
				this.idm_menu_refresh,
				this.toolStripSeparator2,
				this.idm_menu_properties,
				this.toolStripSeparator3,
				this.idm_menu_help});
			this.m_basenode_menu.Name = "m_basenode_menu";
			this.m_basenode_menu.RenderMode = ToolStripRenderMode.Professional;
			this.m_basenode_menu.Size = new Size(164, 188);
			this.m_basenode_menu.Opening += new CancelEventHandler(this.OnBaseNodeMenuOpening);
			// 
			// idm_menu_remove
			// 
			this.idm_menu_remove.Enabled = false;
			this.idm_menu_remove.Image = ((Image)(resources.GetObject("idm_menu_remove.Image")));
			this.idm_menu_remove.ImageScaling = ToolStripItemImageScaling.None;
			this.idm_menu_remove.ImageTransparentColor = Color.White;
			this.idm_menu_remove.Name = "idm_menu_remove";
			this.idm_menu_remove.ShortcutKeys = Keys.Delete;
			this.idm_menu_remove.Size = new Size(163, 22);
			this.idm_menu_remove.Text = "&Remove";
			this.idm_menu_remove.Click += new EventHandler(this.idm_menu_remove_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new Size(160, 6);
			// 
			// idm_menu_saveas
			// 
			this.idm_menu_saveas.Enabled = false;
			this.idm_menu_saveas.Name = "idm_menu_saveas";
			this.idm_menu_saveas.ShortcutKeys = Keys.F2;
			this.idm_menu_saveas.ShowShortcutKeys = false;
			this.idm_menu_saveas.Size = new Size(163, 22);
			this.idm_menu_saveas.Text = "Save &as ...";
			this.idm_menu_saveas.Click += new EventHandler(this.idm_menu_saveas_Click);
			// 
			// idm_menu_rebuild
			// 
			this.idm_menu_rebuild.Enabled = false;
			this.idm_menu_rebuild.Name = "idm_menu_rebuild";
			this.idm_menu_rebuild.Size = new Size(163, 22);
			this.idm_menu_rebuild.Text = "Re&cover ...";
			this.idm_menu_rebuild.Click += new EventHandler(this.idm_menu_rebuild_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new Size(160, 6);
			// 
			// m_idm_menu_orgdelegate
			// 
			this.m_idm_menu_orgdelegate.Image = Properties.Resources.orgdelegate;
			this.m_idm_menu_orgdelegate.Name = "m_idm_menu_orgdelegate";
			this.m_idm_menu_orgdelegate.Size = new Size(163, 22);
			this.m_idm_menu_orgdelegate.Text = "&Delegate Control";
			this.m_idm_menu_orgdelegate.Click += new EventHandler(this.OnDelegateControl);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new Size(160, 6);
			// 
			// idm_menu_refresh
			// 
			this.idm_menu_refresh.Image = Properties.Resources.refresh;
			this.idm_menu_refresh.ImageScaling = ToolStripItemImageScaling.None;
			this.idm_menu_refresh.ImageTransparentColor = Color.White;
			this.idm_menu_refresh.Name = "idm_menu_refresh";
			this.idm_menu_refresh.ShortcutKeys = Keys.F5;
			this.idm_menu_refresh.Size = new Size(163, 22);
			this.idm_menu_refresh.Text = "Refresh";
			this.idm_menu_refresh.Click += new EventHandler(this.idm_menu_refresh_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new Size(160, 6);
			// 
			// idm_menu_properties
			// 
			this.idm_menu_properties.Enabled = false;
			this.idm_menu_properties.Image = Properties.Resources.properties;
			this.idm_menu_properties.ImageScaling = ToolStripItemImageScaling.None;
			this.idm_menu_properties.ImageTransparentColor = Color.White;
			this.idm_menu_properties.Name = "idm_menu_properties";
			this.idm_menu_properties.Size = new Size(163, 22);
			this.idm_menu_properties.Text = "&Properties";
			this.idm_menu_properties.Click += new EventHandler(this.idm_menu_properties_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new Size(160, 6);
			// 
			// idm_menu_help
			// 
			this.idm_menu_help.Enabled = false;
			this.idm_menu_help.Name = "idm_menu_help";
			this.idm_menu_help.Size = new Size(163, 22);
			this.idm_menu_help.Text = "&Help";
			this.idm_menu_help.Click += new EventHandler(this.idm_menu_help_Click);
			// 
			// O365OrganizationNodeDialog
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.m_mastersplitter);
			this.Name = "O365OrganizationNodeDialog";
			this.Size = new Size(564, 505);
			this.m_mastersplitter.Panel1.ResumeLayout(false);
			this.m_mastersplitter.Panel2.ResumeLayout(false);
			this.m_mastersplitter.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((ISupportInitialize)(this.pictureBox1)).EndInit();
			this.m_tab_for_list.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.m_basenode_menu.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
