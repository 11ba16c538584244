/*
 * Hosts an MMC form view for one tenant: an upper list shows its gateway server and a lower,
 * grouped list shows that server's connectors, with a context menu and action-pane entries for the
 * selected connector. Initialize takes the tenant's unique id and logon credentials from the
 * parent scope node and localizes the captions. It then fills the server list from the tenant's
 * configuration entry, selects the first server and fills the connector list for it. Clicking the
 * server list refills the connector list, and clicking the connector list refreshes the action
 * pane; remove, save as, recover and properties act on the item under the position recorded by
 * OnMouseClick. Save as writes a three-line text file, and recover merges such a file back into a
 * configuration chapter or a directory attribute.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using Microsoft.Win32;
using Microsoft.ManagementConsole.OfficeMaster.Core;
using System.DirectoryServices;
using Microsoft.ManagementConsole.OfficeMaster.Properties;

namespace Microsoft.ManagementConsole.OfficeMaster
{
	/// <summary>
	/// Form view control listing the gateway server and its connectors.
	/// </summary>
	public class O365ServerDialog : System.Windows.Forms.UserControl, Microsoft.ManagementConsole.IFormViewControl
	{
        //---------------------------------------------------------------------
        // Designer assigned Variables
        //---------------------------------------------------------------------
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// This ImageList is for M5X Server small white picture
        /// </summary>
        private System.Windows.Forms.ImageList serverIList;

        /// <summary>
        /// This contextmenu provides options for operations on the gateway node
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip connectorPropMenu;

        /// <summary>
        /// This ToolStripMenuItem shows the properties of the selected
        /// gateway node
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem idm_connector_properties;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem idm_connector_help;
        /// <summary>
        /// Set by IFormViewControl.Initialize from the parent form view; every action-pane update
        /// goes through its SelectionData, so it must be assigned before any list event or fill
        /// method runs.
        /// </summary>
        protected Microsoft.ManagementConsole.OfficeMaster.O365ServerView serverview;

        private System.Windows.Forms.SplitContainer m_splitContainer_1;
        private System.Windows.Forms.PictureBox m_line;
        private System.Windows.Forms.Label m_server_label;
        private System.Windows.Forms.PictureBox m_server_picture;
        private System.Windows.Forms.TabControl m_connector_tab;
        private System.Windows.Forms.TabPage m_tab_page;
        private System.Windows.Forms.TableLayoutPanel m_server_tablepanel_1;
        private System.Windows.Forms.Panel m_server_picture_panel;
        private System.Windows.Forms.TableLayoutPanel m_server_tablepanel;
        private System.Windows.Forms.TableLayoutPanel m_headline_panel;
        private System.Windows.Forms.PictureBox m_headline_pic;
        private System.Windows.Forms.Label m_HeadlineLabel;
        /// <summary>
        /// Upper list of ServerListViewItem entries; FillServerList adds at most one,
        /// AddBCSConfiguration may add more, and a click on it refills m_connector_list for the
        /// selected entry.
        /// </summary>
        private System.Windows.Forms.ListView m_server_list;
        private System.Windows.Forms.ColumnHeader m_name;
        private System.Windows.Forms.ColumnHeader m_function;
        private System.Windows.Forms.ColumnHeader m_version;
        /// <summary>
        /// Lower list of ConnectorListViewItem entries for the selected server, single-select; its
        /// three designer groups get their headers in Initialize.
        /// </summary>
        private System.Windows.Forms.ListView m_connector_list;
        private System.Windows.Forms.ColumnHeader m_conn_name;
        private System.Windows.Forms.ColumnHeader m_conn_msx;
        private System.Windows.Forms.ColumnHeader m_conn_srv;
        private System.Windows.Forms.ToolStripButton m_filterbutton;
        private System.Windows.Forms.Label m_object_count;
        private System.Windows.Forms.ToolStrip m_toolstrip;
        /// <summary>
        /// Replaced in Initialize by a list built from Properties.Resources and shared by both list
        /// views; the designer list serverIList is not attached to either list.
        /// </summary>
        protected System.Windows.Forms.ImageList m_iList;
        /// <summary>
        /// Copied from the scope node in Initialize and handed only to the BCS connector properties
        /// dialog.
        /// </summary>
        private Microsoft.ManagementConsole.OfficeMaster.Core.SnapInLogonCredentials m_credentials;
        /// <summary>
        /// The context menu holds, in order: remove (0), separator (1), save as (2), recover (3),
        /// separator (4), delegate submenu (5), separator (6), properties (7), separator (8), help
        /// (9). Initialize and m_ConnectorPropMenu_Opening enable items by these indexes, so
        /// reordering the designer list changes which item each index controls.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem idm_connector_remove;
        private System.Windows.Forms.ToolStripMenuItem idm_connector_saveas;
        private System.Windows.Forms.ToolStripMenuItem idm_connector_recover;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem m_idm_menu_addsec;
        private ToolStripMenuItem m_idm_menu_addsec_node;
        private ToolStripMenuItem m_idm_menu_addsec_conn;
        /// <summary>
        /// Key of this node's tenant entry; GetTennantData looks it up on every call, so it must be
        /// set by Initialize before any fill method runs, and it stays empty until then.
        /// </summary>
        private string m_uniqueid = "";
        /// <summary>
        /// Screen position of the last mouse click in the connector list, stored by OnMouseClick.
        /// Remove, save as, recover and properties convert it to client coordinates to find the
        /// item they act on, rather than reading the selection. Until the first click it holds the
        /// cursor position at construction.
        /// </summary>
        private Point m_current_mouseProsition = Control.MousePosition;
 
		/// <summary>
		/// Builds the designer controls and docks the control so it fills the whole area the form
		/// view gives it.
		/// </summary>
		public O365ServerDialog()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            this.Dock = DockStyle.Fill;
        }

        //----------------------------------------------------------------------------
        // initialize view control
        //----------------------------------------------------------------------------
        void IFormViewControl.Initialize(FormView parentSelectionFormView)
        {
            // get the reference to server view!
            this.serverview = (O365ServerView)parentSelectionFormView;

            // Fill all labels with right string
            O365ServerScopeNode node = (Microsoft.ManagementConsole.OfficeMaster.O365ServerScopeNode)this.serverview.ScopeNode;
            // Both values are kept because every later lookup reloads the tenant entry by this id,
            // and the BCS properties dialog needs the credentials.
            this.m_uniqueid = node.UniqueID;
            this.m_credentials = node.LogonCredentials;
           
            // GetResourceString tries the satellite resource set first and falls back to the
            // built-in resources, so every caption here can come from either.
            this.m_HeadlineLabel.Text = GetResourceString("ids_config_1");
            this.m_toolstrip.Items[0].Text = GetResourceString("ids_config_2");
            this.m_server_list.Columns[0].Text = GetResourceString("ids_config_3");
            this.m_server_list.Columns[1].Text = GetResourceString("ids_config_4");
            this.m_server_list.Columns[2].Text = GetResourceString("ids_config_5");
            this.m_connector_tab.TabPages[0].Text = GetResourceString("ids_config_6");
            // Group indexes follow the designer's AddRange order; FillConnectorList places
            // connectors in the third group (index 2), whose header comes from ids_config_13.
            this.m_connector_list.Groups[0].Header = GetResourceString("ids_config_7");
            this.m_connector_list.Groups[1].Header = GetResourceString("ids_config_8");
            this.m_connector_list.Groups[2].Header = GetResourceString("ids_config_13");
            this.m_connector_list.Columns[0].Text = GetResourceString("ids_config_9");
            this.m_connector_list.Columns[1].Text = GetResourceString("ids_config_10");
            this.m_connector_list.Columns[2].Text = GetResourceString("ids_config_11");
            // Remove, save as, recover, delegate, properties and help start disabled;
            // m_ConnectorPropMenu_Opening re-enables the first five according to the connector
            // type and leaves help disabled.
            this.connectorPropMenu.Items[0].Enabled = false;
            this.connectorPropMenu.Items[2].Enabled = false;
            this.connectorPropMenu.Items[3].Enabled = false;
            this.connectorPropMenu.Items[5].Enabled = false;
            this.connectorPropMenu.Items[7].Enabled = false;
            this.connectorPropMenu.Items[9].Enabled = false;
            
            // create given image list
            this.m_iList = new ImageList();
            // White pixels in the added bitmaps are drawn transparent.
            this.m_iList.TransparentColor = Color.White;
            this.m_iList.Images.Add(Properties.Resources.msxserversmall);
            this.m_iList.Images.Add(Properties.Resources.serversmallpic);
            this.m_iList.Images.Add(Properties.Resources.connectorsmall);
            this.m_iList.Images.Add(Properties.Resources.filter);
            this.m_iList.Images.Add(Properties.Resources.CloudServer);
            this.m_iList.Images.Add(Properties.Resources.Connector_BCS_small_ico);
            this.m_iList.Images.Add(Properties.Resources.ErrorConnector);
            // Both lists share one image list, so an image index shows the same picture in either
            // list.
            this.m_server_list.SmallImageList = this.m_iList;
            this.m_connector_list.SmallImageList = this.m_iList;

            // The server list must be filled and its first item selected before FillConnectorList,
            // which reads the selected server and returns at once when none is selected.
            this.FillServerList();
            try
            {
                // Throws when FillServerList added nothing, for example because there is no tenant
                // entry or its connector path is empty; the empty catch leaves the list
                // unselected, and FillConnectorList then does nothing.
                this.m_server_list.Items[0].Selected = true;
            }
            catch
            {
            }
            this.FillConnectorList();
            // Lets the context menu close when focus leaves the connector list; see
            // m_connector_list_LostFocus.
            this.m_connector_list.LostFocus += new System.EventHandler(this.m_connector_list_LostFocus);

            // This will populate the Action
            // Panel for the first time..
            this.UpdateSelectedActionPane();
            // OnConnectorListClick is wired to Click, which this programmatic selection does not
            // raise, so the pane keeps the state set above until the user clicks a connector; the
            // catch covers an empty connector list.
            try
            {
                this.m_connector_list.Items[0].Selected = true;
            }
            catch
            {
            }
        }

        //----------------------------------------------------------------------------
        // Load the tenant entry of this node
        //----------------------------------------------------------------------------
        private MMCUserListItem GetTennantData()
        {
            // A fresh Configuration is loaded on each call, so callers see the stored state rather
            // than a cached copy; FillServerList treats a null result as "no tenant entry".
            Configuration config = new Configuration();
            config.Load();
            return config.GetItemByUniqueId(this.m_uniqueid);
        }

        //----------------------------------------------------------------------------
        // Set the selected connector to the action-pane in the MMC
        //----------------------------------------------------------------------------
        private void UpdateSelectedActionPane()
        {
            // With no entry in SelectedItems, the index found by scanning each item's Selected
            // flag is used instead; when that scan also finds nothing (-1), the pane items and the
            // selection data are cleared.
            if (this.m_connector_list.SelectedItems.Count == 0)
            {
                if(this.GetSelectedConnectorItemIndex() >= 0)
                {
                    ConnectorListViewItem lvi = (ConnectorListViewItem)this.m_connector_list.Items[this.GetSelectedConnectorItemIndex()];
					// BCS, fax, SMS, error and voice connectors get no action-pane entries; only
					// other connector types offer the two delegation actions.
					if (lvi.Type == ConnectorType.BCSConnector || lvi.Type == ConnectorType.FaxConnector || lvi.Type == ConnectorType.SMSConnector || 
						lvi.Type == ConnectorType.ErrorConnector || lvi.Type == ConnectorType.VoiceConnector)
					{
						serverview.SelectionData.ActionsPaneItems.Clear();
						serverview.SelectionData.Clear();
					}
					else
					{
						// The two actions are added only when the pane is empty, so repeated
						// clicks on delegatable connectors update the display name without
						// stacking duplicate actions.
						if (this.serverview.SelectionData.ActionsPaneItems.Count == 0)
						{
							this.serverview.SelectionData.Update(lvi.Text, false, null, null);
							this.serverview.SelectionData.DisplayName = lvi.Text;
							// Action takes a title, a description, an image index and a tag; the
							// tags "gatedel" and "conndel" are what tells the two delegation
							// actions apart when one is triggered.
							this.serverview.SelectionData.ActionsPaneItems.Add(new Action(GetString("ids_delegate_configuration"), GetString("ids_delegate_configuration_desc"), 14, "gatedel"));
							this.serverview.SelectionData.ActionsPaneItems.Add(new Action(GetString("ids_delegate_sendconnector"), GetString("ids_delegate_sendconnector_desc"), 15, "conndel"));
						}
						else
						{
							this.serverview.SelectionData.Update(lvi.Text, false, null, null);
							this.serverview.SelectionData.DisplayName = lvi.Text;
						}
					}
                }
                else
                {
					serverview.SelectionData.ActionsPaneItems.Clear();
					serverview.SelectionData.Clear();
                }
                return;
            }
			// The list is single-select, so the first selected item is the only one; the branches
			// below repeat the fallback branch above for this item.
			ConnectorListViewItem lvi2 = (ConnectorListViewItem)this.m_connector_list.SelectedItems[0];
			
			if (lvi2.Type == ConnectorType.BCSConnector || lvi2.Type == ConnectorType.FaxConnector || lvi2.Type == ConnectorType.SMSConnector || lvi2.Type == ConnectorType.ErrorConnector || lvi2.Type == ConnectorType.VoiceConnector)
			{
				serverview.SelectionData.ActionsPaneItems.Clear();
				serverview.SelectionData.Clear();
			}
			else
			{
				if (this.serverview.SelectionData.ActionsPaneItems.Count == 0)
				{
					this.serverview.SelectionData.Update(lvi2.Text, false, null, null);
					this.serverview.SelectionData.DisplayName = lvi2.Text;
					this.serverview.SelectionData.ActionsPaneItems.Add(new Action(GetString("ids_delegate_configuration"), GetString("ids_delegate_configuration_desc"), 14, "gatedel"));
					this.serverview.SelectionData.ActionsPaneItems.Add(new Action(GetString("ids_delegate_sendconnector"), GetString("ids_delegate_sendconnector_desc"), 15, "conndel"));
				}
				else
				{
					this.serverview.SelectionData.Update(lvi2.Text, false, null, null);
					this.serverview.SelectionData.DisplayName = lvi2.Text;
				}
			}
        }

		/// <summary>
		/// Looks the key up in the satellite resource set first, then in the built-in Properties
		/// resources, and returns "&lt;?&gt;" only when both lookups throw. When the first lookup
		/// returns null for a missing key instead of throwing, null is returned and the fallback is
		/// not tried.
		/// </summary>
		private string GetResourceString(string str)
		{
			// A new ResourceManager is created on every call; GetString below does the same
			// lookup.
			ResourceManager rm = new ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", this.GetType().Assembly);
			ResourceManager rmInternal = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;
			try
			{
				return rm.GetString(str);
			}
			catch
			{
				try
				{
					return rmInternal.GetString(str);
				}
				catch
				{
					return "<?>";
				}
			}
		}

        //----------------------------------------------------------------------------
        // Fill the M5X server list
        //----------------------------------------------------------------------------
        /// <summary>
        /// Fill the M5X server list
        /// </summary>
        private void FillServerList()
        {
            // Returns without updating the object count when no tenant entry exists for
            // m_uniqueid.
            MMCUserListItem item = this.GetTennantData();
            if (item == null)
            {
                return;
            }

			// Only fill the ServerList with the BCS connector of the tenant.
			if(item.O365_Connector != "")
			{
				// Opens the source named by O365_Connector and the chapter named by
				// O365_ConnectorName; the single server item takes its name from the chapter's MSX
				// value.
				ConfigurationPath cp = new ConfigurationPath(item.O365_Connector);
				cp.OpenChapter(item.O365_ConnectorName);
				string conn = cp.GetAttribute("Conn");
				string MSX = cp.GetPrirozaAttribute("MSX");

				// Path keeps the source path; FillConnectorList copies it to the connector entry,
				// where remove, save as and BCS recover use it together with a chapter name.
				ServerListViewItem it = new ServerListViewItem();
				it.Text = cp.GetPrirozaAttribute("MSX");
				it.Path = cp.Path;
				it.Function = GetString("ids_bcs_connector");
				it.Version = "";
				it.Type = ServerListType.ServerListTypeBCS;

				this.m_server_list.Items.Add(it);
			}
			// This fill adds at most one server, so the headline shows 0 or 1 here.
			SetObjectCount(m_server_list.Items.Count);
        }

        /// <summary>
        /// Returns the selected server item, or null.
        /// </summary>
        private ServerListViewItem GetSelectedServerItem()
        {
            // Returns the first item whose Selected flag is set; null when the list is empty or
            // nothing is selected, which FillConnectorList uses as its stop condition.
            ServerListViewItem selected = null;
            if (m_server_list.Items.Count > 0)
            {
                for (int i = 0; i < m_server_list.Items.Count; i++)
                {
                    if (m_server_list.Items[i].Selected)
                    {
                        selected = (ServerListViewItem)this.m_server_list.Items[i];
                        break;
                    }
                }
            }
            return selected;
        }

        /// <summary>
        /// Returns the index of the first selected connector, or -1 when the list is empty or
        /// nothing is selected; callers run it again rather than caching the index.
        /// </summary>
        private int GetSelectedConnectorItemIndex()
        {
            int index = -1;
            if (m_connector_list.Items.Count > 0)
            {
                for (int i = 0; i < m_connector_list.Items.Count; i++)
                {
                    if (m_connector_list.Items[i].Selected)
                    {
                        index = i;
                        break;
                    }
                }
            }
            return index;
        }

        private void SetSelectedConnectorItemIndex(int index)
        {
            // Indexes at or past the end of the list are ignored, so an out-of-date index after a
            // refill selects nothing.
            if (index >= this.m_connector_list.Items.Count)
            {
                return;
            }
            this.m_connector_list.Items[index].Selected = true;
        }

        //----------------------------------------------------------------------------
        // Fill the Connector list
        //----------------------------------------------------------------------------
        /// <summary>
        /// Fill the Connector list
        /// </summary>
        private void FillConnectorList()
        {
            // Does nothing, not even refresh the action pane, when no server is selected.
            ServerListViewItem server = GetSelectedServerItem();
            if (server == null)
            {
                return;
            }
            // The header above the connector tab shows the selected server's name.
            this.m_server_label.Text = server.Text;

            // Service Entries are added in the Server List.
            if (server.Type != ServerListType.ServerListTypeService)
            {
                // Entries of other than service type rebuild their single connector from the
                // tenant's configuration chapter.
                MMCUserListItem item = this.GetTennantData();
                if (item.O365_Connector != "")
                {
                    ConfigurationPath cp = new ConfigurationPath(item.O365_Connector);
                    cp.OpenChapter(item.O365_ConnectorName);
                    string MSX = cp.GetPrirozaAttribute("MSX");
                    // Case-insensitive match: the connector is listed only when the chapter's MSX
                    // value equals the selected server's name, so "GW01" matches "gw01".
                    if (MSX.ToLower() == server.Text.ToLower())
                    {
                        string conn = cp.GetAttribute("Conn");
                        ConnectorListViewItem lvi = new ConnectorListViewItem();
                        lvi.Text = conn;
                        // SetType derives Type from the Conn value; that Type decides the
                        // action-pane entries, the context menu state and which properties dialog
                        // opens.
                        lvi.SetType(conn);
                        // Path is the server's source path rather than a per-connector path; the
                        // connector's own name (Text) serves as the chapter when the path is
                        // reopened.
                        lvi.Path = server.Path;
                        lvi.Server = cp.GetPrirozaAttribute("LOC");
                        lvi.ExchangeSrv = MSX;
                        ListViewItem lvitem = this.m_connector_list.Items.Add(lvi);
                        // Connectors go into the third designer group, whose header Initialize
                        // sets from ids_config_13.
                        lvitem.Group = this.m_connector_list.Groups[2];
                    }
                }
            }
            // The items just added are not selected, so the pane falls back to whatever selection
            // remains, usually none, and is cleared.
            this.UpdateSelectedActionPane();
        }

        /// <summary>
        /// Check a given connector for its presence and type.
        /// </summary>
        /// <param name="Path">The path of the connector to check</param>
        private ConnectorInfo CheckConnector(string Path)
        {
            // Runs Check on a new ConnectorInfo for the path and returns it for the caller to
            // inspect.
            ConnectorInfo info = new ConnectorInfo(Path);
            info.Check();
            return info;
        }

        //----------------------------------------------------------------------------
        // Figure out roles of a server
        //----------------------------------------------------------------------------
        /// <summary>
        /// Figure out roles of a server
        /// </summary>
        private string GetRole(int Value)
        {
            // Builds a comma-separated list of localized role names from the flag bits, always in
            // the order hub, client access, mailbox, unified messaging, edge, whatever the bit
            // order. For example, Value 38 (32+4+2) gives the hub, client access and mailbox names
            // joined by ", ". Bits outside these five are ignored.
            string Result = "";
            if ((Value & 32) == 32) // Hub Transport
            {
                string hub;
                hub = GetResourceString("ids_role_hub");
                // The separator goes only before the second and later names, so a single role has
                // no leading comma.
                if (Result.Length > 0)
                {
                    Result = Result + ", " + hub;
                }
                else
                {
                    Result = hub;
                }
            }
            if ((Value & 4) == 4) // Client Access
            {
                string cas;
                cas = GetResourceString("ids_role_cas");
                if (Result.Length > 0)
                {
                    Result = Result + ", " + cas;
                }
                else
                {
                    Result = cas;
                }
            }
            if ((Value & 2) == 2) // Mailbox
            {
                string mailbox;
                mailbox = GetResourceString("ids_role_mailbox");
                if (Result.Length > 0)
                {
                    Result = Result + ", " + mailbox;
                }
                else
                {
                    Result = mailbox;
                }
            }
            if ((Value & 16) == 16) // Unified Messaging
            {
                string ums;
                ums = GetResourceString("ids_role_ums");
                if (Result.Length > 0)
                {
                    Result = Result + ", " + ums;
                }
                else
                {
                    Result = ums;
                }
            }
            if ((Value & 64) == 64) // Edge Transport
            {
                string edge;
                edge = GetResourceString("ids_role_edge");
                if (Result.Length > 0)
                {
                    Result = Result + ", " + edge;
                }
                else
                {
                    Result = edge;
                }
            }
            // Covers 0 and any value without one of the five known bits, such as 1 or 8.
            if (Result.Length == 0)
            {
                Result = "MS Exchange Server"; // unknown server
            }
            return Result;
        }

        //----------------------------------------------------------------------------
        // Update the object count
        //----------------------------------------------------------------------------
        /// <summary>
        /// Set the appropriate object count text
        /// </summary>
        /// <param name="Count">Number of objects in list</param>
        private void SetObjectCount(int Count)
        {
            // Picks one of three resource strings: ids_object_count_1 alone for 0, the number plus
            // ids_object_count_2 for 1, and the number plus ids_object_count_3 otherwise. For
            // example, 3 gives "3 " followed by the third string; negative counts also reach the
            // default branch.
            switch (Count)
            {
                case 0: // no objects
                    {
                        this.m_object_count.Text = GetResourceString("ids_object_count_1");
                        break;
                    }
                case 1: // one object
                    {
                       this.m_object_count.Text = Count.ToString() + " " + GetResourceString("ids_object_count_2");
                        break;
                    }
                default: // more than one object
                    {
                        m_object_count.Text = Count.ToString() + " " + GetResourceString("ids_object_count_3");
                        break;
                    }
            }
        }

		private void m_ConnectorPropMenu_Opening(object sender, CancelEventArgs e)
		{
            ConnectorListViewItem lvi = null;
            // SelectedItems[0] throws on an empty selection; the exception is logged and lvi stays
            // null, which disables every item below.
            try
            {
                lvi = (ConnectorListViewItem)this.m_connector_list.SelectedItems[0];
            }
            catch
            {
                CsLog.Log("Connectormenu Item is invalid. Cannot show correct menu.");
            }
            if (lvi == null)
            {
                this.connectorPropMenu.Items[0].Enabled = false;
                this.connectorPropMenu.Items[2].Enabled = false;
                this.connectorPropMenu.Items[3].Enabled = false;
                this.connectorPropMenu.Items[5].Enabled = false;
                this.connectorPropMenu.Items[7].Enabled = false;
                this.connectorPropMenu.Items[9].Enabled = false;
                return;
            }
            // Only BCS connectors can be removed. Delegation is enabled for every type except BCS,
            // fax, SMS and voice, so error connectors also get it.
            if (lvi.Type == ConnectorType.BCSConnector)
            {
                this.connectorPropMenu.Items[0].Enabled = true; // remove enabled
                this.connectorPropMenu.Items[5].Enabled = false; // delegate disabled
            }
            else if (lvi.Type == ConnectorType.FaxConnector || lvi.Type == ConnectorType.SMSConnector || lvi.Type == ConnectorType.VoiceConnector)
            {
                this.connectorPropMenu.Items[0].Enabled = false; // remove disabled
                this.connectorPropMenu.Items[5].Enabled = false; // delegate disabled
            }
            else
            {
                this.connectorPropMenu.Items[0].Enabled = false; // remove disabled
                this.connectorPropMenu.Items[5].Enabled = true; // delegate enabled
            }
            // For error connectors only properties, which shows the stored error text, is enabled
            // here; save as and recover are left as they were.
            if (lvi.Type == ConnectorType.ErrorConnector)
            {
                this.connectorPropMenu.Items[7].Enabled = true; // properties enabled
                return;
            }
            // Every other type gets save as, recover and properties.
            this.connectorPropMenu.Items[2].Enabled = true; // save enabled
            this.connectorPropMenu.Items[3].Enabled = true; // recover enabled
            this.connectorPropMenu.Items[7].Enabled = true; // properties enabled
		}

        private string GetSendConnectorDN()
        {
            // Returns "" when no connector is selected; otherwise returns the result of searching
            // below the configuration context for a mail gateway or SMTP routing connector object
            // whose cn equals the selected connector's name.
            string ldn = "";
            if (GetSelectedConnectorItemIndex() >= 0)
            {
                ConnectorListViewItem lvi = (ConnectorListViewItem)this.m_connector_list.Items[GetSelectedConnectorItemIndex()];
                Fadsi2 adsi = new Fadsi2();
                string ctx = adsi.GetConfigurationContext();
                // The name is escaped before insertion, so characters such as '*' or '(' in a
                // connector name are matched literally instead of changing the filter.
                ldn = adsi.FindSingleObject(ctx, "(&(|(objectClass=mailgateway)(objectClass=msExchRoutingSMTPConnector))(cn=" + EscapeLdapFilterValue(lvi.Text) + "))");
            }
            return ldn;
        }

        //----------------------------------------------------------------------------
        // Escape a value for use inside an LDAP search filter
        //----------------------------------------------------------------------------
        private static string EscapeLdapFilterValue(string value)
        {
            // Null and empty values are returned unchanged.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            // Backslash must be replaced first, or the backslashes added by the later replacements
            // would be escaped again, turning "\28" into "\5c28". Each special character becomes a
            // backslash plus its two-digit hex code, so "a*b" becomes "a\2ab" and "A(1)" becomes
            // "A\281\29".
            return value.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
        }

		//----------------------------------------------------------------------------
		// OnOpenDomainSettings
		//----------------------------------------------------------------------------
		private void OnOpenDomainSettings(object sender, System.EventArgs e)
		{
		}

		public void OpenDomainSettings()
		{
			// Shows the domain settings dialog modally with no owner window, and its result is not
			// used.
			ADDomainSettings dlg = new ADDomainSettings();
			dlg.ShowDialog();
		}

        //----------------------------------------------------------------------------
        // Add a BCS connector
        //----------------------------------------------------------------------------
        public void AddBCSConfiguration()
        {
            // Two modal steps follow: pick a configuration file, then choose chapters in
            // LocalConnectorSelection; cancelling either step leaves the lists and the registry
            // unchanged.
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = this.GetString("ids_conf_file_filter");
            dlg.DefaultExt = "cfg";
            dlg.Multiselect = false;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                LocalConnectorSelection selection = new LocalConnectorSelection(dlg.FileName);
                if (selection.ShowDialog(this) == DialogResult.OK)
                {
                    // One ConfigurationPath is reused for every chosen chapter, and OpenChapter
                    // switches it on each pass.
                    ConfigurationPath cp = new ConfigurationPath(dlg.FileName);
                    // Add the selected connectors to the registry
                    foreach (string str in selection.CommonNames)
                    {
                        cp.OpenChapter(str);
                        string MSX = cp.GetPrirozaAttribute("MSX");
                        //retrieve neccessary information to list the connector in the server listview
                        ServerListViewItem it = new ServerListViewItem();
                        it.Text = cp.GetPrirozaAttribute("MSX");
                        it.Path = dlg.FileName;
                        it.Function = GetString("ids_bcs_connector");
                        it.Version = "";
                        it.Type = ServerListType.ServerListTypeBCS;

                        // Servers are de-duplicated case-insensitively by name, but every chosen
                        // chapter is still written to the registry, so two chapters for the same
                        // MSX server give one list entry and two registry entries.
                        if (!AlreadyExistServer(MSX))
                        {
                            this.m_server_list.Items.Add(it);
                        }
                        this.AddConfigToReg(dlg.FileName, it.Text, str);
                    }
                    // Refreshes the connectors for the current server selection; OnServerClick
                    // does not use the sender, and the servers just added are not selected.
                    OnServerClick(this.m_connector_list, new EventArgs());
                }
            }
        }

        //----------------------------------------------------------------------------
        // Checks if a Server is already in the list
        //----------------------------------------------------------------------------
        private bool AlreadyExistServer(string Server)
        {
            // The comparison uses ToLower on both sides, so "GW01" and "gw01" count as the same
            // server.
            foreach(ServerListViewItem svi in m_server_list.Items)
            {
                if(svi.Text.ToLower() == Server.ToLower())
                {
                    return true;
                }
            }
            return false;
        }

        //----------------------------------------------------------------------------
        // Add a new connector configuration to the registry.
        //----------------------------------------------------------------------------
        private void AddConfigToReg(string File, string Server, string Chapter)
        {
            // Hands the file, server name and chapter to LocalConfig.AddConnectorToReg; the caller
            // passes the MSX name as the server.
            LocalConfig conf = new LocalConfig();
            conf.AddConnectorToReg(File, Server, Chapter);
        }

        //----------------------------------------------------------------------------
        // OnServerClick
        //----------------------------------------------------------------------------
        /// <summary>
        /// OnServerClick
        /// </summary>
        private void OnServerClick(object sender, System.EventArgs e)
        {
            // Clearing first is required because FillConnectorList only adds items; without it
            // each click would append another copy of the connector.
            this.m_connector_list.Items.Clear();
            this.FillConnectorList();
        }

        //----------------------------------------------------------------------------
        // Cannot use Focus on Context menu
        //----------------------------------------------------------------------------
        private void m_connector_list_LostFocus(object sender, EventArgs e)
        {
            // When focus leaves the list, Close is called with an application focus change as the
            // reason, so the context menu does not stay open.
            if (this.connectorPropMenu.IsDropDown)
            {
                this.connectorPropMenu.Close(ToolStripDropDownCloseReason.AppFocusChange);
            }
        }

        //----------------------------------------------------------------------------
        // Remove a BCS connector
        //----------------------------------------------------------------------------
        private void OnConnectorRemove(object sender, System.EventArgs e)
        {
            // The target is the item under the last recorded click, not the current selection; a
            // click on empty space yields null and nothing happens.
            ConnectorListViewItem lvi = (ConnectorListViewItem)this.m_connector_list.GetItemAt(this.m_connector_list.PointToClient(m_current_mouseProsition).X, this.m_connector_list.PointToClient(m_current_mouseProsition).Y);
            if (lvi != null)
            {
                // Only BCS entries are removed, which matches the menu state set in
                // m_ConnectorPropMenu_Opening; the list is then cleared and refilled.
                if (lvi.Type == ConnectorType.BCSConnector)
                {
                    LocalConfig config = new LocalConfig();
                    config.RemoveConnectorFromReg(lvi.Path, lvi.Text);
                    this.m_connector_list.Items.Clear();
                    this.FillConnectorList();
                }
            }
        }

		/// <summary>
		/// Same two-step lookup as GetResourceString, but public, so code outside the control can
		/// use it.
		/// </summary>
		public string GetString(string str)
		{
			ResourceManager rm = new ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", this.GetType().Assembly);
			ResourceManager rmInternal = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;
			try
			{
				return rm.GetString(str);
			}
			catch
			{
				try
				{
					return rmInternal.GetString(str);
				}
				catch
				{
					return "<?>";
				}
			}
		}

        private void OnConnectorSaveas(object sender, EventArgs e)
        {
            // Same hit test as OnConnectorRemove: the connector under the last recorded click is
            // the one exported.
            ConnectorListViewItem lvi = (ConnectorListViewItem)this.m_connector_list.GetItemAt(this.m_connector_list.PointToClient(m_current_mouseProsition).X, this.m_connector_list.PointToClient(m_current_mouseProsition).Y);
            if (lvi != null)
            {
                // OpendFileDialog
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = GetString("ids_gatewaynode_filter");
                dlg.Title = GetString("ids_gatewaynode_saveas_title");
                dlg.FilterIndex = 1;
                // Both branches write the same three lines: "Type=Gatewaynode", "Conn=" plus the
                // connector name, and "GatewaynodeData=" plus the raw data. OnConnectorRecover
                // reads them back in that order. BCS data comes from the configuration chapter
                // named by the connector, other types from the directory object at its Path.
                if (lvi.Type == ConnectorType.BCSConnector)
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        // File.CreateText replaces an existing file; an IOException while creating
                        // it is thrown before the try, so only write failures reach the message
                        // box.
                        using (StreamWriter sw = File.CreateText(dlg.FileName))
                        {
                            ConfigurationPath cp = new ConfigurationPath(lvi.Path);
                            cp.OpenChapter(lvi.Text);
                            // Recover reads exactly one line of data, so this value survives a
                            // round trip only if it holds no line breaks.
                            string rawData = cp.GetRawData();
                            try
                            {
                                sw.WriteLine("Type=Gatewaynode");
                                sw.WriteLine("Conn=" + lvi.Text);
                                sw.WriteLine("GatewaynodeData=" + rawData);
                                sw.Flush();
                                sw.Close();
                            }
                            catch (IOException ex)
                            {
                                MessageBox.Show(ex.Message, "File Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            }
                        }
                    }

                }
                else
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        using (StreamWriter sw = File.CreateText(dlg.FileName))
                        {
                            // For other types the exported data is the serviceBindingInformation
                            // attribute, or "" when the object cannot be opened.
                            string rawData = this.GetGatewaynodeData(lvi.Path);
                            try
                            {
                                sw.WriteLine("Type=Gatewaynode");
                                sw.WriteLine("Conn=" + lvi.Text);
                                sw.WriteLine("GatewaynodeData=" + rawData);
                                sw.Flush();
                                sw.Close();
                            }
                            catch (IOException ex)
                            {
                                MessageBox.Show(ex.Message, "File Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            }
                        }
                    }
                }
            }
        }

        private void OnConnectorRecover(object sender, EventArgs e)
        {
            // Same hit test as the other menu handlers; nothing happens when no item lies under
            // the recorded click.
            ConnectorListViewItem lvi = (ConnectorListViewItem)this.m_connector_list.GetItemAt(this.m_connector_list.PointToClient(m_current_mouseProsition).X, this.m_connector_list.PointToClient(m_current_mouseProsition).Y);
            if (lvi != null)
            {
                // Warning before recover setting
                if (MessageBox.Show(GetString("ids_gatewaynode_rebuild_warning"), GetString("ids_gatewaynode_rebuild_title"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return;
                }
                // OpendFileDialog
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = GetString("ids_gatewaynode_filter");
                dlg.Title = GetString("ids_gatewaynode_open_title");
                dlg.FilterIndex = 1;
                // BCS connectors merge into a configuration chapter through
                // RecoverLocalGatewayNode, other types into the directory attribute through
                // RecoverGatewayNode; both expect the three lines written by OnConnectorSaveas.
                if (lvi.Type == ConnectorType.BCSConnector)
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        string filename = dlg.FileName;
                        // A file that does not exist ends the recover without a message.
                        if (File.Exists(filename))
                        {
                            using (StreamReader sr = File.OpenText(filename))
                            {
                                try
                                {
                                    // Only the first line is validated; the second and third lines
                                    // keep their "Conn=" and "GatewaynodeData=" prefixes, which
                                    // the recover methods strip by length.
                                    string flagObject = sr.ReadLine();
                                    string commonName = sr.ReadLine();
                                    string data = sr.ReadLine();
                                    sr.Close();

                                    if (flagObject != "Type=Gatewaynode")
                                    {
                                        MessageBox.Show(GetString("ids_gatewaynode_format_error"), GetString("ids_error"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                        return;
                                    }
                                    // Both paths take the connector name from the file's second
                                    // line, "Conn=" prefix included.
                                    RecoverLocalGatewayNode(lvi.Path, data, commonName);
                                }
                                catch (IOException ex)
                                {
                                    MessageBox.Show(ex.Message, "File Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        string filename = dlg.FileName;
                        if (File.Exists(filename))
                        {
                            using (StreamReader sr = File.OpenText(filename))
                            {
                                try
                                {
                                    string flagObject = sr.ReadLine();
                                    string commonNamesettings = sr.ReadLine();
                                    string data = sr.ReadLine();
                                    sr.Close();
                                    if (flagObject != "Type=Gatewaynode")
                                    {
                                        MessageBox.Show(GetString("ids_gatewaynode_format_error"), GetString("ids_error"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                        return;
                                    }
                                    // On this path the name checked against v1 fields comes from
                                    // the directory object, and the file's connector name is cut
                                    // to at most 17 characters after the prefix.
                                    RecoverGatewayNode(lvi.Path, data, commonNamesettings);
                                }
                                catch (IOException ex)
                                {
                                    MessageBox.Show(ex.Message, "File Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                }
                            }
                        }
                    }
                }
            }
        }

        private string GetGatewaynodeData(string GatewayPath)
        {
            // Returns "" when OpenObject fails, so a save still writes a file whose data line is
            // just the prefix.
            Fadsi2 ra = new Fadsi2();

            if (ra.OpenObject(GatewayPath))
            {
                return ra.GetAttribute("serviceBindingInformation");
            }

            return "";
        }

        private string GetGatewayName(string SettingsPath)
        {
            // The path must start with "CN=Settings,"; those 12 characters are dropped, so
            // "CN=Settings,CN=X,..." becomes "CN=X,...", and the cn of that parent object is
            // returned, or "" when it cannot be opened.
            string Path = SettingsPath.Substring("CN=Settings,".Length);
            Fadsi2 ra = new Fadsi2();

            if (ra.OpenObject(Path))
            {
                return ra.GetAttribute("cn");
            }

            return "";
        }

        private bool RecoverLocalGatewayNode(string Path, string Data, string SourceCommonName)
        {
            // Merges two "##"-separated entry lists keyed by their first four characters. Each old
            // entry is replaced by the new entry with the same key, unless the old entry holds one
            // of the listed v1 fields, in which case it is kept. New entries whose key has no old
            // match are appended, and the result is written back with SetRawData.
            string newGatewayData = "";
            string newData = "";
            // Stripping "Conn=" means the chapter opened is named by the file's second line, so
            // "Conn=GW1" opens chapter GW1, which need not be the right-clicked connector.
            string sourceName = SourceCommonName.Substring("Conn=".Length);
            int bareCount = 0;

            ConfigurationPath cp = new ConfigurationPath(Path);
            cp.OpenChapter(sourceName);
            string oldData = cp.GetRawData();

            // Dropping the 16-character "GatewaynodeData=" prefix from the third line leaves the
            // exported data.
            newData = Data.Substring("GatewaynodeData=".Length);

            string[] comSeparator1 = { "##" };
            // RemoveEmptyEntries drops empty pieces, so "A##B####C" splits into A, B and C, and
            // doubled separators do not disturb the merge.
            string[] tmpCon1 = oldData.Split(comSeparator1, System.StringSplitOptions.RemoveEmptyEntries);
            string[] tmpCon2 = newData.Split(comSeparator1, System.StringSplitOptions.RemoveEmptyEntries);

            // For example, old "MCI=1##ABC=2" and new "ABC=9##XYZ=3" give "MCI=1##ABC=9##XYZ=3":
            // MCI= has no new match and is kept, ABC= is replaced, and XYZ= is appended.
            foreach (string item in tmpCon1)
            {
                int occur = 0;
                foreach (string newStr in tmpCon2)
                {
                    // Entries are matched on their first four characters, such as "ABC="; every
                    // entry must be at least four characters long, because Substring(0, 4) throws
                    // on shorter ones.
                    if (item.Substring(0, 4) == newStr.Substring(0, 4))
                    {
                        // Dirty v1 exchange data
                        if (item.Contains("MCI=") || item.Contains("MCO=") || item.Contains("IDG=") || item.Contains("ODG=")
                                                  || item.Contains("IDC=") || item.Contains("ODC=") || item.Contains("DIR=")
                                                  || item.Contains("UDR=") || item.Contains("WDR=") || item.Contains("ORG=")
                                                  || item.Contains("PMG=") || item.Contains("VER="))
                        {
                            // Breaking here leaves occur at 0, so the old entry is written below
                            // instead of the new one; an old "VER=1" therefore survives a new
                            // "VER=2".
                            break;
                        }
                        // Every old entry writes exactly one piece, so bareCount is nonzero
                        // exactly when output already exists, and "##" never leads the result.
                        if (bareCount > 0)
                        {
                            newGatewayData += "##";
                        }
                        newGatewayData += newStr;
                        occur = 1;
                        break;
                    }
                }
                if (occur == 0)
                {
                    if (bareCount > 0)
                    {
                        newGatewayData += "##";
                    }
                    newGatewayData += item;
                }
                bareCount++;
            }
            foreach (string newStr in tmpCon2)
            {
                int newstrOccur = 0;
                foreach (string item in tmpCon1)
                {
                    if (item.Substring(0, 4) == newStr.Substring(0, 4))
                    {
                        newstrOccur = 1;
                        break;
                    }
                }
                if (newstrOccur == 0)
                {
                    if (bareCount > 0)
                    {
                        newGatewayData += "##";
                    }
                    newGatewayData += newStr;
                }
                bareCount++;
            }
            
            // The success message appears only when SetRawData reports success, but true is
            // returned either way.
            if (cp.SetRawData(newGatewayData))
            {
                MessageBox.Show(GetString("ids_gatewaynode_success"), GetString("ids_gatewaynode_rebuild_title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return true;
        }

        private bool RecoverGatewayNode(string Path, string Data, string SourceCommonName)
        {
            // must appoint to an version1 exchange gatewaynode, but we can't get versiton, so check target common name
            string newGatewayData = "";
            // Same merge as RecoverLocalGatewayNode, applied to the serviceBindingInformation
            // attribute of the directory object at Path.
            string newData = "";
            string cn = "";
            // Keeps the first 22 characters ("Conn=Connector for UMS".Length) of the "Conn=..." line,
            // or the whole of a shorter line, and then drops "Conn=".
            string sourceName = SourceCommonName.Substring(0, Math.Min(SourceCommonName.Length, "Conn=Connector for UMS".Length));
            // For example, "Conn=GW1" gives "GW1", while "Conn=Connector for UMS X" gives
            // "Connector for UMS".
            sourceName = sourceName.Substring("Conn=".Length);
            int bareCount = 0;

            Fadsi2 ra = new Fadsi2();

            if (ra.OpenObject(Path))
            {
                string oldData = ra.GetAttribute("serviceBindingInformation");
                // GetGatewayName needs Path to start with "CN=Settings,"; cn is then the name of
                // the Settings object's parent.
                cn = this.GetGatewayName(Path);
                newData = Data.Substring("GatewaynodeData=".Length);

                string[] comSeparator1 = { "##" };
                string[] tmpCon1 = oldData.Split(comSeparator1, System.StringSplitOptions.RemoveEmptyEntries);
                string[] tmpCon2 = newData.Split(comSeparator1, System.StringSplitOptions.RemoveEmptyEntries);

                foreach (string item in tmpCon1)
                {
                    int occur = 0;
                    foreach (string newStr in tmpCon2)
                    {
                        if (item.Substring(0, 4) == newStr.Substring(0, 4))
                        {
                            // Dirty v1 exchange data
                            if ((!cn.Contains(sourceName) && item.Contains("MCI=")) || (!cn.Contains(sourceName) && item.Contains("MCO=")) || (!cn.Contains(sourceName) && item.Contains("IDG=")) || (!cn.Contains(sourceName) && item.Contains("ODG="))
                                || (!cn.Contains(sourceName) && item.Contains("IDC=")) || (!cn.Contains(sourceName) && item.Contains("ODC=")) || (item.Contains("DIR=") || item.Contains("UDR=") || item.Contains("WDR=") || item.Contains("ORG=") || item.Contains("PMG=") || item.Contains("VER=")))
                            {
                                // The old entry is kept when it holds DIR=, UDR=, WDR=, ORG=, PMG=
                                // or VER=, or when it holds MCI=, MCO=, IDG=, ODG=, IDC= or ODC=
                                // and cn does not contain sourceName. With cn "Connector for UMS"
                                // and that same sourceName, an old MCI= entry is replaced by the
                                // new one.
                                break;
                            }
                            if (bareCount > 0)
                            {
                                newGatewayData += "##";
                            }
                            newGatewayData += newStr;
                            occur = 1;
                            break;
                        }
                    }
                    if (occur == 0)
                    {
                        if (bareCount > 0)
                        {
                            newGatewayData += "##";
                        }
                        newGatewayData += item;
                    }
                    bareCount++;
                }
                foreach (string newStr in tmpCon2)
                {
                    int newstrOccur = 0;
                    foreach (string item in tmpCon1)
                    {
                        if (item.Substring(0, 4) == newStr.Substring(0, 4))
                        {
                            newstrOccur = 1;
                            break;
                        }
                    }
                    if (newstrOccur == 0)
                    {
                        if (bareCount > 0)
                        {
                            newGatewayData += "##";
                        }
                        newGatewayData += newStr;
                    }
                    bareCount++;
                }

                // The merged string replaces the attribute; CloseObject runs after the write
                // whether or not it succeeded.
                if (ra.SetAttribute("serviceBindingInformation", newGatewayData))
                {
                    MessageBox.Show(GetString("ids_gatewaynode_success"), GetString("ids_gatewaynode_rebuild_title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                ra.CloseObject();
            }
            else
            {
                // When the object cannot be opened nothing is merged and false is returned;
                // OnConnectorRecover does not read the result.
                MessageBox.Show(GetString("ids_gatewaynode_open_error"), GetString("ids_error"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            return true;
        }

        private void OnConnectorListClick(object sender, EventArgs e)
        {
            // User clicks on a connector reach the action pane through this handler.
            this.UpdateSelectedActionPane();
        }

        //----------------------------------------------------------------------------
        // Get Connector Mode
        //----------------------------------------------------------------------------
        private BCSConnectorWorkMode GetConnectorMode()
        {
            // The result is the default mode unless the tenant entry is of O365 type. For O365 it
            // is native when neither ADS user configuration nor local ADS is used, on-premise when
            // either is used without hybrid, and default when hybrid is set.
            BCSConnectorWorkMode mode = BCSConnectorWorkMode.BCSConnectorDefault;
            MMCUserListItem item = this.GetTennantData();

            if (item.Type == MMCUserEntryType.MMCUserEntryTypeO365)
            {
                if (item.O365_UseADSUserConfiguration || item.O365_UseLocalADS)
                {
                    if (item.O365_Hybrid)
                    {
                        mode = BCSConnectorWorkMode.BCSConnectorDefault;
                    }
                    else
                    {
                        mode = BCSConnectorWorkMode.BCSConnectorOnPremise;
                    }
                }
                else
                {
                    mode = BCSConnectorWorkMode.BCSConnectorNative;
                }
            }
            return mode;
        }

        /// <summary>
        /// OnMouseClick stores the current mouse position
        /// </summary>
        private void OnMouseClick(object sender, MouseEventArgs e)
        {
            // Stores the static Control.MousePosition in screen coordinates rather than
            // e.Location; the menu handlers convert it back with PointToClient.
            this.m_current_mouseProsition = MousePosition;
        }

        //----------------------------------------------------------------------------
        // OnConnectorProperties
        //  This function is called when a user has chosen the properties menuitem
        //  of the right-click-menu on a connector
        //----------------------------------------------------------------------------
        private void OnConnectorProperties(object sender, System.EventArgs e)
        {
			// The connector under the last recorded click is the one whose properties open.
			ConnectorListViewItem lvi = (ConnectorListViewItem)this.m_connector_list.GetItemAt(this.m_connector_list.PointToClient(m_current_mouseProsition).X, this.m_connector_list.PointToClient(m_current_mouseProsition).Y);
            // Computed for every type but passed only to the BCS dialog.
            BCSConnectorWorkMode connectorMode = this.GetConnectorMode();
            MMCUserListItem o365infos = this.GetTennantData();
            CsLog.Log("OnConnectorProperties ...");
            // Falls back to the first selected item when no item lies under the recorded click
            // position.
            if(lvi == null)
            {
                lvi = (ConnectorListViewItem)this.m_connector_list.SelectedItems[0];
            }
            // Each connector type opens its own modal dialog owned by this control; the UMS dialog
            // receives empty strings, null and 0 for its extra arguments.
            switch (lvi.Type)
            {
                case ConnectorType.UMS_Connector:
                    {
                        UMSConnector umsdlg = new UMSConnector(lvi.Text, lvi.Path, "", "", null, 0);
                        umsdlg.ShowDialog(this);
                    } break;
                case ConnectorType.SMSConnector:
                    {
                        SMSConnector smsdlg = new SMSConnector(lvi.Text, lvi.Path);
                        smsdlg.ShowDialog(this);
                    } break;
                case ConnectorType.VoiceConnector:
                    {
                        VoiceConnector vcdlg = new VoiceConnector(lvi.Text, lvi.Path);
                        vcdlg.ShowDialog(this);
                    } break;
                case ConnectorType.FaxConnector:
                    {
                        FaxConnector dlg = new FaxConnector(lvi.Text, lvi.Path);
                        dlg.ShowDialog(this);
                    } break;
                case ConnectorType.BCSConnector:
                    {
                        // The wait cursor covers only the BCS dialog's constructor, which receives
                        // the credentials and the mode; it is reset before the dialog shows.
                        this.Cursor = Cursors.WaitCursor;
                        BCSConnector dlg = new BCSConnector(lvi.Text, lvi.Path, this.m_credentials, connectorMode);
                        this.Cursor = Cursors.Default;
                        dlg.ShowDialog(this);
                    } break;
                case ConnectorType.ErrorConnector:
                    {
                        // Error connectors show their stored error text, with the connector name
                        // as caption, instead of a dialog.
                        MessageBox.Show(lvi.ErrorText, lvi.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    } break;
                default:
                    {
                        // Any other type only closes the context menu.
                        this.connectorPropMenu.Close();
                    } break;
            }
        }

        //----------------------------------------------------------------------------
        // Delegate configuration or send connector
        //----------------------------------------------------------------------------
        public void DelegateControl(int Type)
        {
            // Type 0 edits security on the gateway node and type 1 on its send connector; other
            // values, or no selected connector, do nothing, and BCS connectors are skipped in both
            // cases.
            if (GetSelectedConnectorItemIndex() >= 0)
            {
                switch (Type)
                {
                    case 0: // Delegate Gateway Node
                        {
                            ConnectorListViewItem lvi = (ConnectorListViewItem)this.m_connector_list.Items[GetSelectedConnectorItemIndex()];
                            if (lvi.Type != ConnectorType.BCSConnector)
                            {
                                // Drops the 12-character "CN=Settings," prefix, so security is
                                // edited on the parent object, the same object GetGatewayName
                                // reads.
                                ADSecurityDialog sec = new ADSecurityDialog(lvi.Path.Substring("CN=Settings,".Length));
                                sec.ShowDialog(this);
                            }
                        } break;
                    case 1: // Delegate Send Connector
                        {
                            ConnectorListViewItem lvi = (ConnectorListViewItem)this.m_connector_list.Items[GetSelectedConnectorItemIndex()];
                            if (lvi.Type != ConnectorType.BCSConnector)
                            {
                                string sendConnectorDN = GetSendConnectorDN();
                                if (sendConnectorDN != "")
                                {
                                    ADSecurityDialog sec = new ADSecurityDialog(sendConnectorDN.Substring("LDAP://".Length));
                                    sec.ShowDialog(this);
                                }
                            }
                        } break;
                }
            }
        }

        private void OnMenuHelp(object sender, System.EventArgs e)
        {

        }

        private void OnSetFilter(object sender, System.EventArgs e)
        {
        }

        private void OnMenuDelegateConfiguration(object sender, System.EventArgs e)
        {
            DelegateControl(0); // Delegate Node Menu
        }

        private void OnMenuDelegateSendConnector(object sender, System.EventArgs e)
        {
            DelegateControl(1); // Delegate Send Connector Menu
        }

      #region Component Designer stuff
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed cleanup runs only when disposing is true; components holds the context menu
            // and the designer image list.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		/// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(O365ServerDialog));
            this.m_splitContainer_1 = new System.Windows.Forms.SplitContainer();
            this.m_server_tablepanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_headline_panel = new System.Windows.Forms.TableLayoutPanel();
            this.m_headline_pic = new System.Windows.Forms.PictureBox();
            this.m_HeadlineLabel = new System.Windows.Forms.Label();
            this.m_object_count = new System.Windows.Forms.Label();
            this.m_server_list = new System.Windows.Forms.ListView();
            this.m_name = new System.Windows.Forms.ColumnHeader();
            this.m_function = new System.Windows.Forms.ColumnHeader();
            this.m_version = new System.Windows.Forms.ColumnHeader();
            this.m_toolstrip = new System.Windows.Forms.ToolStrip();
            this.m_filterbutton = new System.Windows.Forms.ToolStripButton();
            this.m_server_tablepanel_1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_connector_tab = new System.Windows.Forms.TabControl();
            this.m_tab_page = new System.Windows.Forms.TabPage();
            this.m_connector_list = new System.Windows.Forms.ListView();
            this.m_conn_name = new System.Windows.Forms.ColumnHeader();
            this.m_conn_msx = new System.Windows.Forms.ColumnHeader();
            this.m_conn_srv = new System.Windows.Forms.ColumnHeader();
            this.connectorPropMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.idm_connector_remove = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.idm_connector_saveas = new System.Windows.Forms.ToolStripMenuItem();
            this.idm_connector_recover = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.m_idm_menu_addsec = new System.Windows.Forms.ToolStripMenuItem();
            this.m_idm_menu_addsec_node = new System.Windows.Forms.ToolStripMenuItem();
            this.m_idm_menu_addsec_conn = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.idm_connector_properties = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.idm_connector_help = new System.Windows.Forms.ToolStripMenuItem();
            this.m_server_picture_panel = new System.Windows.Forms.Panel();
            this.m_line = new System.Windows.Forms.PictureBox();
            this.m_server_picture = new System.Windows.Forms.PictureBox();
            this.m_server_label = new System.Windows.Forms.Label();
            this.serverIList = new System.Windows.Forms.ImageList(this.components);
            this.m_splitContainer_1.Panel1.SuspendLayout();
            this.m_splitContainer_1.Panel2.SuspendLayout();
            this.m_splitContainer_1.SuspendLayout();
            this.m_server_tablepanel.SuspendLayout();
            this.m_headline_panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_headline_pic)).BeginInit();
            this.m_toolstrip.SuspendLayout();
            this.m_server_tablepanel_1.SuspendLayout();
            this.m_connector_tab.SuspendLayout();
            this.m_tab_page.SuspendLayout();
            this.connectorPropMenu.SuspendLayout();
            this.m_server_picture_panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_line)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_server_picture)).BeginInit();
            this.SuspendLayout();
            // 
            // m_splitContainer_1
            // 
            resources.ApplyResources(this.m_splitContainer_1, "m_splitContainer_1");
            this.m_splitContainer_1.Name = "m_splitContainer_1";
            // 
            // m_splitContainer_1.Panel1
            // 
            this.m_splitContainer_1.Panel1.Controls.Add(this.m_server_tablepanel);
            // 
            // m_splitContainer_1.Panel2
            // 
            this.m_splitContainer_1.Panel2.Controls.Add(this.m_server_tablepanel_1);
            // 
            // m_server_tablepanel
            // 
            resources.ApplyResources(this.m_server_tablepanel, "m_server_tablepanel");
            this.m_server_tablepanel.Controls.Add(this.m_headline_panel, 0, 0);
            this.m_server_tablepanel.Controls.Add(this.m_server_list, 0, 2);
            this.m_server_tablepanel.Controls.Add(this.m_toolstrip, 0, 1);
            this.m_server_tablepanel.Name = "m_server_tablepanel";
            // 
            // m_headline_panel
            // 
            this.m_headline_panel.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.m_headline_panel, "m_headline_panel");
            this.m_headline_panel.Controls.Add(this.m_headline_pic, 0, 0);
            this.m_headline_panel.Controls.Add(this.m_HeadlineLabel, 1, 0);
            this.m_headline_panel.Controls.Add(this.m_object_count, 2, 0);
            this.m_headline_panel.MaximumSize = new System.Drawing.Size(0, 25);
            this.m_headline_panel.Name = "m_headline_panel";
            // 
            // m_headline_pic
            // 
            resources.ApplyResources(this.m_headline_pic, "m_headline_pic");
            this.m_headline_pic.Image = Properties.Resources.o365_basenode;
            this.m_headline_pic.Name = "m_headline_pic";
            this.m_headline_pic.TabStop = false;
            // 
            // m_HeadlineLabel
            // 
            resources.ApplyResources(this.m_HeadlineLabel, "m_HeadlineLabel");
            this.m_HeadlineLabel.ForeColor = System.Drawing.Color.White;
            this.m_HeadlineLabel.Name = "m_HeadlineLabel";
            // 
            // m_object_count
            // 
            resources.ApplyResources(this.m_object_count, "m_object_count");
            this.m_object_count.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.m_object_count.Name = "m_object_count";
            // 
            // m_server_list
            // 
            this.m_server_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_name,
            this.m_function,
            this.m_version});
            resources.ApplyResources(this.m_server_list, "m_server_list");
            this.m_server_list.FullRowSelect = true;
            this.m_server_list.HideSelection = false;
            this.m_server_list.MultiSelect = false;
            this.m_server_list.Name = "m_server_list";
            this.m_server_list.ShowItemToolTips = true;
            this.m_server_list.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_server_list.UseCompatibleStateImageBehavior = false;
            this.m_server_list.View = System.Windows.Forms.View.Details;
            this.m_server_list.Click += new System.EventHandler(this.OnServerClick);
            // 
            // m_name
            // 
            resources.ApplyResources(this.m_name, "m_name");
            // 
            // m_function
            // 
            resources.ApplyResources(this.m_function, "m_function");
            // 
            // m_version
            // 
            resources.ApplyResources(this.m_version, "m_version");
            // 
            // m_toolstrip
            // 
            this.m_toolstrip.AllowMerge = false;
            resources.ApplyResources(this.m_toolstrip, "m_toolstrip");
            this.m_toolstrip.CanOverflow = false;
            this.m_toolstrip.GripMargin = new System.Windows.Forms.Padding(2, 2, 2, 0);
            this.m_toolstrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_toolstrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_filterbutton});
            this.m_toolstrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.m_toolstrip.Name = "m_toolstrip";
            this.m_toolstrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // m_filterbutton
            // 
            resources.ApplyResources(this.m_filterbutton, "m_filterbutton");
            this.m_filterbutton.Name = "m_filterbutton";
            this.m_filterbutton.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.m_filterbutton.Click += new EventHandler(OnSetFilter);
            // 
            // m_server_tablepanel_1
            // 
            resources.ApplyResources(this.m_server_tablepanel_1, "m_server_tablepanel_1");
            this.m_server_tablepanel_1.Controls.Add(this.m_connector_tab, 0, 1);
            this.m_server_tablepanel_1.Controls.Add(this.m_server_picture_panel, 0, 0);
            this.m_server_tablepanel_1.Name = "m_server_tablepanel_1";
            // 
            // m_connector_tab
            // 
            this.m_connector_tab.Controls.Add(this.m_tab_page);
            resources.ApplyResources(this.m_connector_tab, "m_connector_tab");
            this.m_connector_tab.Name = "m_connector_tab";
            this.m_connector_tab.SelectedIndex = 0;
            // 
            // m_tab_page
            // 
            this.m_tab_page.Controls.Add(this.m_connector_list);
            resources.ApplyResources(this.m_tab_page, "m_tab_page");
            this.m_tab_page.Name = "m_tab_page";
            this.m_tab_page.UseVisualStyleBackColor = true;
            // 
            // m_connector_list
            // 
            this.m_connector_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_conn_name,
            this.m_conn_msx,
            this.m_conn_srv});
            this.m_connector_list.ContextMenuStrip = this.connectorPropMenu;
            resources.ApplyResources(this.m_connector_list, "m_connector_list");
            this.m_connector_list.FullRowSelect = true;
            this.m_connector_list.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("m_connector_list.Groups"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("m_connector_list.Groups1"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("m_connector_list.Groups2")))});
            this.m_connector_list.HideSelection = false;
            this.m_connector_list.MultiSelect = false;
            this.m_connector_list.Name = "m_connector_list";
            this.m_connector_list.UseCompatibleStateImageBehavior = false;
            this.m_connector_list.View = System.Windows.Forms.View.Details;
            this.m_connector_list.Click += new System.EventHandler(this.OnConnectorListClick);
            this.m_connector_list.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnMouseClick);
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
            // connectorPropMenu
            // 
            resources.ApplyResources(this.connectorPropMenu, "connectorPropMenu");
            this.connectorPropMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.idm_connector_remove,
            this.toolStripSeparator2,
            this.idm_connector_saveas,
            this.idm_connector_recover,
            this.toolStripSeparator4,
            this.m_idm_menu_addsec,
            this.toolStripSeparator3,
            this.idm_connector_properties,
            this.toolStripSeparator1,
            this.idm_connector_help});
            this.connectorPropMenu.Name = "connectorPropMenu";
            this.connectorPropMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.connectorPropMenu.Opening += new System.ComponentModel.CancelEventHandler(this.m_ConnectorPropMenu_Opening);
            // 
            // idm_connector_remove
            // 
            resources.ApplyResources(this.idm_connector_remove, "idm_connector_remove");
            this.idm_connector_remove.Name = "idm_connector_remove";
            this.idm_connector_remove.Click += new System.EventHandler(this.OnConnectorRemove);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // idm_connector_saveas
            // 
            this.idm_connector_saveas.Name = "idm_connector_saveas";
            resources.ApplyResources(this.idm_connector_saveas, "idm_connector_saveas");
            this.idm_connector_saveas.Click += new System.EventHandler(this.OnConnectorSaveas);
            // 
            // idm_connector_recover
            // 
            this.idm_connector_recover.Name = "idm_connector_recover";
            resources.ApplyResources(this.idm_connector_recover, "idm_connector_recover");
            this.idm_connector_recover.Click += new System.EventHandler(this.OnConnectorRecover);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // m_idm_menu_addsec
            // 
            this.m_idm_menu_addsec.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_idm_menu_addsec_node,
            this.m_idm_menu_addsec_conn});
            this.m_idm_menu_addsec.Image = Properties.Resources.orgdelegate;
            resources.ApplyResources(this.m_idm_menu_addsec, "m_idm_menu_addsec");
            this.m_idm_menu_addsec.Name = "m_idm_menu_addsec";
            // 
            // m_idm_menu_addsec_node
            // 
            this.m_idm_menu_addsec_node.Image = Properties.Resources.gatewaynodedel;
            resources.ApplyResources(this.m_idm_menu_addsec_node, "m_idm_menu_addsec_node");
            this.m_idm_menu_addsec_node.Name = "m_idm_menu_addsec_node";
            this.m_idm_menu_addsec_node.Click += new System.EventHandler(this.OnMenuDelegateConfiguration);
            // 
            // m_idm_menu_addsec_conn
            // 
            this.m_idm_menu_addsec_conn.Image = Properties.Resources.sendconndel;
            resources.ApplyResources(this.m_idm_menu_addsec_conn, "m_idm_menu_addsec_conn");
            this.m_idm_menu_addsec_conn.Name = "m_idm_menu_addsec_conn";
            this.m_idm_menu_addsec_conn.Click += new System.EventHandler(this.OnMenuDelegateSendConnector);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // idm_connector_properties
            // 
            resources.ApplyResources(this.idm_connector_properties, "idm_connector_properties");
            this.idm_connector_properties.Name = "idm_connector_properties";
            this.idm_connector_properties.Click += new System.EventHandler(this.OnConnectorProperties);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // idm_connector_help
            // 
            this.idm_connector_help.Name = "idm_connector_help";
            resources.ApplyResources(this.idm_connector_help, "idm_connector_help");
            this.idm_connector_help.Click += new System.EventHandler(this.OnMenuHelp);
            // 
            // m_server_picture_panel
            // 
            this.m_server_picture_panel.Controls.Add(this.m_line);
            this.m_server_picture_panel.Controls.Add(this.m_server_picture);
            this.m_server_picture_panel.Controls.Add(this.m_server_label);
            resources.ApplyResources(this.m_server_picture_panel, "m_server_picture_panel");
            this.m_server_picture_panel.MaximumSize = new System.Drawing.Size(0, 25);
            this.m_server_picture_panel.Name = "m_server_picture_panel";
            // 
            // m_line
            // 
            resources.ApplyResources(this.m_line, "m_line");
            this.m_line.Image = Properties.Resources.line;
            this.m_line.Name = "m_line";
            this.m_line.TabStop = false;
            // 
            // m_server_picture
            // 
            this.m_server_picture.Image = Properties.Resources.o365_server;
            resources.ApplyResources(this.m_server_picture, "m_server_picture");
            this.m_server_picture.Name = "m_server_picture";
            this.m_server_picture.TabStop = false;
            // 
            // m_server_label
            // 
            resources.ApplyResources(this.m_server_label, "m_server_label");
            this.m_server_label.Name = "m_server_label";
            // 
            // serverIList
            // 
            this.serverIList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("serverIList.ImageStream")));
            this.serverIList.TransparentColor = System.Drawing.Color.Transparent;
            this.serverIList.Images.SetKeyName(0, "MSXServerSmall.png");
            this.serverIList.Images.SetKeyName(1, "ServerSmall.png");
            this.serverIList.Images.SetKeyName(2, "ConnectorSmall.png");
            this.serverIList.Images.SetKeyName(3, "filter.bmp");
            // 
            // O365ServerDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_splitContainer_1);
            this.Name = "O365ServerDialog";
            this.m_splitContainer_1.Panel1.ResumeLayout(false);
            this.m_splitContainer_1.Panel2.ResumeLayout(false);
            this.m_splitContainer_1.ResumeLayout(false);
            this.m_server_tablepanel.ResumeLayout(false);
            this.m_headline_panel.ResumeLayout(false);
            this.m_headline_panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_headline_pic)).EndInit();
            this.m_toolstrip.ResumeLayout(false);
            this.m_toolstrip.PerformLayout();
            this.m_server_tablepanel_1.ResumeLayout(false);
            this.m_connector_tab.ResumeLayout(false);
            this.m_tab_page.ResumeLayout(false);
            this.connectorPropMenu.ResumeLayout(false);
            this.m_server_picture_panel.ResumeLayout(false);
            this.m_server_picture_panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_line)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_server_picture)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
