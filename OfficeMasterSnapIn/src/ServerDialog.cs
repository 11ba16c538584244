/*
 * Hosts a management console form view with two lists: servers found as directory objects of class
 * msExchExchangeServer plus servers named in local BCS configuration, and the connectors of the
 * selected server in three groups (FAX/SMS/Voice containers, UMS containers, local entries).
 * Initialize wires the view, localizes texts and fills the server list before the connector list,
 * because FillConnectorList reads the current server selection. Each directory access creates a
 * fresh Fadsi2 and passes it through SetADSAuthetication, which applies stored credentials and
 * tenant data. Context-menu and action-pane handlers then save, restore, remove, delegate or open
 * connectors, refilling the connector list where its content changes.
 */
namespace Microsoft.ManagementConsole.OfficeMaster
{
    using System;
    using System.ComponentModel;
    using System.DirectoryServices;
    using System.Drawing;
    using System.IO;
    using System.Resources;
    using System.Text;
    using System.Windows.Forms;
    using Microsoft.ManagementConsole.OfficeMaster.Core;

    public partial class ServerDialog : UserControl, IFormViewControl
    {
        /// <summary>
        /// Hosting view, set once in Initialize; its ScopeNode supplies the unique id and
        /// credentials, and its action-pane collections are edited by Initialize and
        /// UpdateSelectedActionPane.
        /// </summary>
        protected ServerView serverview;
        /// <summary>
        /// One image list shared by both list views, built in Initialize; image indexes follow the
        /// order of its Add calls.
        /// </summary>
        protected ImageList m_iList;
        /// <summary>
        /// Key passed to Configuration.GetItemByUniqueId in GetTennantData; it stays null when the
        /// scope node is null.
        /// </summary>
        protected string m_uniqueid;
        /// <summary>
        /// Logon credentials from the scope node. When null, directory objects are opened without
        /// SetCredentials and Initialize offers the addbcs and cachedomains actions;
        /// OnConnectorProperties writes the DC list and port into this same object before opening a
        /// BCS dialog.
        /// </summary>
        protected SnapInLogonCredentials m_credentials;

        /// <summary>
        /// Screen position of the last mouse click on the connector list, updated by OnMouseClick
        /// and hit-tested by OnConnectorProperties; until the first click it holds the position
        /// read when the control was constructed.
        /// </summary>
        private Point m_current_mouseProsition = Control.MousePosition;

        /// <summary>
        /// Builds the designer layout and fills the parent; no data is loaded until the console
        /// calls IFormViewControl.Initialize.
        /// </summary>
        public ServerDialog()
        {
            this.InitializeComponent();
            this.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// The parent is cast to ServerView, and the cast scope node is null-checked, so without a
        /// scope node the unique id and credentials stay null and every later directory call runs
        /// without credentials.
        /// </summary>
        void IFormViewControl.Initialize(FormView parentSelectionFormView)
        {
            this.serverview = (ServerView)parentSelectionFormView;
            ServerScopeNode ssn = (ServerScopeNode)this.serverview.ScopeNode;

            if (ssn != null)
            {
                this.m_uniqueid = ssn.UniqueId;
                this.m_credentials = ssn.LogonCredentials;
            }

            // Localized texts replace the designer texts; the indexes match the designer:
            // toolstrip item 0 is the filter button, server columns are name, function and
            // version, and connector groups 0, 1, 2 and columns 0, 1, 2 follow the designer order.
            this.m_HeadlineLabel.Text                       = this.GetResourceString("ids_config_1");
            this.m_toolstrip.Items[0].Text                  = this.GetResourceString("ids_config_2");
            this.m_server_list.Columns[0].Text              = this.GetResourceString("ids_config_3");
            this.m_server_list.Columns[1].Text              = this.GetResourceString("ids_config_4");
            this.m_server_list.Columns[2].Text              = this.GetResourceString("ids_config_5");
            this.m_connector_tab.TabPages[0].Text           = this.GetResourceString("ids_config_6");

            this.m_connector_list.Groups[0].Header          = this.GetResourceString("ids_config_7");
            this.m_connector_list.Groups[1].Header          = this.GetResourceString("ids_config_8");
            this.m_connector_list.Groups[2].Header          = this.GetResourceString("ids_config_13");

            this.m_connector_list.Columns[0].Text           = this.GetResourceString("ids_config_9");
            this.m_connector_list.Columns[1].Text           = this.GetResourceString("ids_config_10");
            this.m_connector_list.Columns[2].Text           = this.GetResourceString("ids_config_11");


            // Menu indexes follow the designer order: 0 remove, 2 save as, 3 recover, 5 the
            // delegate submenu, 6 add BCS, 8 properties, 10 help, with separators at 1, 4, 7 and
            // 9. Only add BCS starts enabled; m_ConnectorPropMenu_Opening resets the others for
            // the item under the menu.
            this.connectorPropMenu.Items[0].Enabled = false;
            this.connectorPropMenu.Items[2].Enabled = false;
            this.connectorPropMenu.Items[3].Enabled = false;
            this.connectorPropMenu.Items[5].Enabled = false;
            this.connectorPropMenu.Items[6].Enabled = true;
            this.connectorPropMenu.Items[8].Enabled = false;
            this.connectorPropMenu.Items[10].Enabled = false;

            // White counts as transparent for these bitmaps, and the same list serves both list
            // views.
            m_iList = new ImageList();
            m_iList.TransparentColor = Color.White;
            m_iList.Images.Add(Properties.Resources.msxserversmall);
            m_iList.Images.Add(Properties.Resources.serversmallpic);
            m_iList.Images.Add(Properties.Resources.connectorsmall);
            m_iList.Images.Add(Properties.Resources.filter);
            m_iList.Images.Add(Properties.Resources.CloudServer);
            m_iList.Images.Add(Properties.Resources.Connector_BCS_small_ico);
            m_iList.Images.Add(Properties.Resources.ErrorConnector);

            m_server_list.SmallImageList = m_iList;
            m_connector_list.SmallImageList = m_iList;

            // FillServerList selects the first directory server and FillConnectorList reads that
            // selection, so these two calls must stay in this order.
            this.FillServerList();
            this.FillConnectorList();

            // Closes the connector context menu when the list loses focus.
            m_connector_list.LostFocus += new EventHandler(this.m_connector_list_LostFocus);


            // Without logon credentials the console offers actions for adding a BCS configuration
            // and caching domains; 12 and 18 are the image indexes given to each Action and the
            // last argument is its tag.
            if (this.m_credentials == null)
            {
                this.serverview.ActionsPaneItems.Add(new Microsoft.ManagementConsole.Action(this.GetString("ids_basenode_addbcs"), this.GetString("ids_basenode_addbcs_desc"), 12, "addbcs"));
                this.serverview.ActionsPaneItems.Add(new Microsoft.ManagementConsole.Action(this.GetString("ids_domain_cache"), this.GetString("ids_domain_cache_desc"), 18, "cachedomains"));
            }

            // Update Selection Action pane...
            this.UpdateSelectedActionPane();
        }

        /// <summary>
        /// Mirrors the connector selection into the console selection data. For BCS, Fax, SMS,
        /// Error and Voice connectors, and when nothing is selected, the selection data and its
        /// actions are cleared. Any other type, such as UMS, gets the connector text as display
        /// name and, only while the pane has no actions, the two delegate actions tagged gatedel
        /// and conndel, so repeated clicks do not add duplicates.
        /// </summary>
        private void UpdateSelectedActionPane()
        {
            if (this.m_connector_list.SelectedItems.Count != 0)
            {
                ConnectorListViewItem clvi = (ConnectorListViewItem)this.m_connector_list.SelectedItems[0];
                if (clvi.Type == ConnectorType.BCSConnector || clvi.Type == ConnectorType.FaxConnector || clvi.Type == ConnectorType.SMSConnector || clvi.Type == ConnectorType.ErrorConnector || clvi.Type == ConnectorType.VoiceConnector)
                {
                    this.serverview.SelectionData.ActionsPaneItems.Clear();
                    this.serverview.SelectionData.Clear();
                }
                else
                {
                    if (this.serverview.SelectionData.ActionsPaneItems.Count == 0)
                    {
                        this.serverview.SelectionData.Update(clvi.Text, false, null, null);
                        this.serverview.SelectionData.DisplayName = clvi.Text;
                        this.serverview.SelectionData.ActionsPaneItems.Add(new Microsoft.ManagementConsole.Action(this.GetString("ids_delegate_configuration"), this.GetString("ids_delegate_configuration_desc"), 14, "gatedel"));
                        this.serverview.SelectionData.ActionsPaneItems.Add(new Microsoft.ManagementConsole.Action(this.GetString("ids_delegate_sendconnector"), this.GetString("ids_delegate_sendconnector_desc"), 15, "conndel"));
                    }
                    else
                    {
                        this.serverview.SelectionData.Update(clvi.Text, false, null, null);
                        this.serverview.SelectionData.DisplayName = clvi.Text;
                    }
                }
            }
            else
            {
                // Fallback that scans Items for the Selected flag, returning the first selected
                // index or -1.
                if (this.GetSelectedConnectorItemIndex() >= 0)
                {
                    ConnectorListViewItem clvi = (ConnectorListViewItem)this.m_connector_list.Items[this.GetSelectedConnectorItemIndex()];
                    if (clvi.Type == ConnectorType.BCSConnector || clvi.Type == ConnectorType.FaxConnector || clvi.Type == ConnectorType.SMSConnector || clvi.Type == ConnectorType.ErrorConnector || clvi.Type == ConnectorType.VoiceConnector)
                    {
                        this.serverview.SelectionData.ActionsPaneItems.Clear();
                        this.serverview.SelectionData.Clear();
                    }
                    else
                    {
                        if (this.serverview.SelectionData.ActionsPaneItems.Count == 0)
                        {
                            this.serverview.SelectionData.Update(clvi.Text, false, null, null);
                            this.serverview.SelectionData.DisplayName = clvi.Text;
                            this.serverview.SelectionData.ActionsPaneItems.Add(new Microsoft.ManagementConsole.Action(this.GetString("ids_delegate_configuration"), this.GetString("ids_delegate_configuration_desc"), 14, "gatedel"));
                            this.serverview.SelectionData.ActionsPaneItems.Add(new Microsoft.ManagementConsole.Action(this.GetString("ids_delegate_sendconnector"), this.GetString("ids_delegate_sendconnector_desc"), 15, "conndel"));
                        }
                        else
                        {
                            this.serverview.SelectionData.Update(clvi.Text, false, null, null);
                            this.serverview.SelectionData.DisplayName = clvi.Text;
                        }
                    }
                }
                else
                {
                    this.serverview.SelectionData.ActionsPaneItems.Clear();
                    this.serverview.SelectionData.Clear();
                }
            }
        }

        /// <summary>
        /// Looks up a localized string, first in the satellite resource set named here, then in
        /// Properties.Resources, returning "&lt;?&gt;" when both throw. ResourceManager.GetString
        /// throws when a resource set cannot be found but returns null for a missing key, so only a
        /// missing set falls through to the next source. A new ResourceManager is created on each
        /// call.
        /// </summary>
        private string GetResourceString(string str)
        {
            ResourceManager sema    = new ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", this.GetType().Assembly);
            ResourceManager rema    = Properties.Resources.ResourceManager;

            try
            {
                return sema.GetString(str);
            }
            catch
            {
                try
                {
                    return rema.GetString(str);
                }
                catch 
                {
                    return "<?>";
                }
            }
        }
        
        /// <summary>
        /// Reloads Configuration on every call and returns the entry for m_uniqueid; callers treat
        /// a null result as having no tenant data.
        /// </summary>
        private MMCUserListItem GetTennantData()
        {
            Configuration config        = new Configuration();
            config.Load();

            MMCUserListItem item        = config.GetItemByUniqueId(this.m_uniqueid);
            return item;
        }

        /// <summary>
        /// Applies credentials, port, domain controllers and global catalog servers only when both
        /// credentials and tenant data exist; otherwise the Fadsi2 instance keeps its defaults.
        /// Each call rereads the configuration through GetTennantData.
        /// </summary>
        private void SetADSAuthetication(ref Fadsi2 fadsi)
        {
            MMCUserListItem item        = this.GetTennantData();

            if (this.m_credentials != null && item!=null)
            {
                // Set authentication for DS Access
                fadsi.SetCredentials(this.m_credentials.ADSUsername, this.m_credentials.ADSPassword);

                // Set Port
                fadsi.SetPort(item.ADS_Port);
                fadsi.SetDomainControllers(item.ADS_DC);
                fadsi.SetGlobalCatalogServers(item.ADS_GC);
            }
        }
        
        /// <summary>
        /// Fills the server list from the directory and from local configuration, then updates the
        /// count label. The directory search runs subtree over the configuration context, and each
        /// result is opened on its own authenticated Fadsi2 and mapped to name (cn), path
        /// (distinguishedName), role text and version (serialNumber).
        /// </summary>
        private void FillServerList()
        {
            Fadsi2 first        = new Fadsi2();
            this.SetADSAuthetication(ref first);

            // Search Exhange Server
            string config_path  = first.GetConfigurationContext();
            foreach (string path in first.CreateSearchList(config_path,"(|(objectClass=msExchExchangeServer))",SearchScope.Subtree))
            {
                Fadsi2 pFadsi   = new Fadsi2();
                this.SetADSAuthetication(ref pFadsi);

                if (pFadsi.OpenObject(path))
                {
                    ServerListViewItem item         = new ServerListViewItem();
                    item.Text                       = pFadsi.GetAttribute("cn");
                    item.Path                       = pFadsi.GetAttribute("distinguishedName");
                    // The integer read from msExchCurrentServerRoles is turned into a
                    // comma-separated role text by GetRole.
                    item.Function                   = this.GetRole(pFadsi.GetIntegerAttribute("msExchCurrentServerRoles"));
                    item.Version                    = pFadsi.GetAttribute("serialNumber");
                    this.m_server_list.Items.Add(item);
                }
            }

            // Selection is set here, before local entries are added, so with ascending sorting the
            // alphabetically first directory server is selected; if the directory returned none,
            // no server is selected and FillConnectorList returns early.
            if (this.m_server_list.Items.Count > 0)
            {
                this.m_server_list.Items[0].Selected = true;
            }

            // Search Local Server List
            LocalConfig localConfig         = new LocalConfig();
            // Each local entry names its server through the MSX value and becomes a BCS row.
            localConfig.LoadValues(false);
            
            foreach (ConfigurationPath path in localConfig.Items)
            {
                string conn = path.GetAttribute("Conn");
                string msx = path.GetPrirozaAttribute("MSX");
                ServerListViewItem item = new ServerListViewItem();
                item.Text = path.GetPrirozaAttribute("MSX");
                item.Path = path.Path;
                item.Function = this.GetString("ids_bcs_connector");
                item.Version = "";
                item.Type = ServerListType.ServerListTypeBCS;
                
                // A local entry adds a row only when its server name is non-empty and not yet
                // listed (compared case-insensitively), so several connectors on one server share
                // a single row.
                if (msx != "" && !this.AlreadyExistServer(msx))
                {
                    this.m_server_list.Items.Add(item);
                }

                // Entries with an empty MSX value are deleted from local storage during the fill,
                // using the entry path and its Conn name.
                if (msx=="")
                {
                    localConfig.RemoveConnectorFromReg(path.Path, path.GetAttribute("Conn"));
                }

            }

            // Update Object Count
            this.SetObjectCount(this.m_server_list.Items.Count);
        }

        /// <summary>
        /// Returns the first selected server item found by scanning, or null for an empty list or
        /// no selection.
        /// </summary>
        private ServerListViewItem GetSelectedServerItem()
        {
            if (this.m_server_list.Items.Count > 0)
            {
                for(int i=0;i<this.m_server_list.Items.Count;i++)
                {
                    if (this.m_server_list.Items[i].Selected == true)
                    {
                        return (ServerListViewItem)this.m_server_list.Items[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the index of the first selected connector, or -1 when the list is empty or
        /// nothing is selected.
        /// </summary>
        private int GetSelectedConnectorItemIndex()
        {
            if (this.m_connector_list.Items.Count > 0)
            {
                for (int i = 0; i < this.m_connector_list.Items.Count; i++)
                {
                    if (this.m_connector_list.Items[i].Selected == true)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Selects the item at the index and ignores indexes at or beyond the count, so index 0 on
        /// an empty list does nothing.
        /// </summary>
        private void SetSelectedConnectorItemIndex(int index)
        {
            if (index >= this.m_connector_list.Items.Count)
            {
                return;
            }
            this.m_connector_list.Items[index].Selected = true;
        }

        /// <summary>
        /// Appends connectors for the selected server; callers clear the list first because nothing
        /// here removes items. A server of type ServerListTypePriroza gets directory searches below
        /// its path plus matching local entries, any other type only matching local entries.
        /// </summary>
        private void FillConnectorList()
        {
            ServerListViewItem item             = this.GetSelectedServerItem();
            if (item == null)
            {
                return;
            }
            
            this.m_server_label.Text            = item.Text;

            if (item.Type == ServerListType.ServerListTypePriroza)
            {
                Fadsi2 ServerData               = new Fadsi2();
                this.SetADSAuthetication(ref ServerData);


                string ContainerPath            = item.Path;
                // The prefix selects how Fadsi2 reads the named values inside
                // serviceBindingInformation. It must be set before GetPrirozaAttribute is called
                // on the Settings object.
                string PrirozaFlags             = "0##serviceBindingInformation";
                // Two subtree searches under the server path: FAX, SMS and Voice containers go to
                // group 0 and UMS containers to group 1.
                string[] arrayFAX                 = ServerData.CreateSearchList(ContainerPath, "(&(|(cn=Connector for FAX*)(cn=Connector for SMS*)(cn=Connector for Voice*))(objectClass=container))", SearchScope.Subtree);
                string[] arrayUMS                 = ServerData.CreateSearchList(ContainerPath, "(&(objectClass=container)(cn=Connector for UMS*))", SearchScope.Subtree);
                
                foreach (string path in arrayFAX)
                {
                    // CheckConnector validates the container; ErrorCode 0 leads to a normal item
                    // read from its Settings child, any other code to an item built with the
                    // check's ErrorText.
                    ConnectorInfo connInfo  = this.CheckConnector(path);
                    
                    if (connInfo.ErrorCode == 0) // Entry malformed
                    {
                        Fadsi2 tempfadsi    = new Fadsi2();
                        string name         = "";
                        this.SetADSAuthetication(ref tempfadsi);

                        // The container cn becomes the item text and, through SetType, sets the
                        // connector type; it stays empty when the container cannot be opened.
                        if (tempfadsi.OpenObject(path))
                        {
                            name            = tempfadsi.GetAttribute("cn");
                            tempfadsi.CloseObject();
                        }
                        // Get Priroza Data
                        string dn           = "CN=Settings," + path;
                        if (path.Contains("LDAP://"))
                        {
                            dn              = "CN=Settings," + path.Substring("LDAP://".Length);
                        }
                        tempfadsi.SetPrirozaAttributeType(PrirozaFlags);
                        // A normal item is added only when the Settings object opens; its Path is
                        // the Settings DN, and LOC and MSX are read from the binding information.
                        if (tempfadsi.OpenObject(dn))
                        {
                            ConnectorListViewItem item2 = new ConnectorListViewItem();
                            item2.Text                  = name;
                            item2.SetType(name);
                            item2.Path                  = tempfadsi.GetAttribute("distinguishedName");
                            item2.Server                = tempfadsi.GetPrirozaAttribute("LOC");
                            item2.ExchangeSrv           = tempfadsi.GetPrirozaAttribute("MSX");
                            this.m_connector_list.Items.Add(item2).Group = this.m_connector_list.Groups[0];
                        }
                    }
                    else // (correct entry) incorrect data
                    {
                        Fadsi2 tempfadsi        = new Fadsi2();
                        string name             = "";
                        this.SetADSAuthetication(ref tempfadsi);
                        tempfadsi.SetPrirozaAttributeType(PrirozaFlags);
                        
                        if (tempfadsi.OpenObject(path))
                        {
                            name                = tempfadsi.GetAttribute("cn");
                            tempfadsi.CloseObject();
                        }
                        
                        // The LOC and MSX values are filled in only when IsSettingsOK reports the
                        // settings readable; otherwise those columns stay unset.
                        ConnectorListViewItem item2 = new ConnectorListViewItem(true, connInfo.ErrorText);
                        item2.Text              = name;
                        item2.SetType(name);
                        item2.Path              = tempfadsi.GetAttribute("distinguishedName");

                        if (connInfo.IsSettingsOK())
                        {
                            item2.Server        = tempfadsi.GetPrirozaAttribute("LOC");
                            item2.ExchangeSrv   = tempfadsi.GetPrirozaAttribute("MSX");   
                        }
                        // In this loop the error item is added whether or not any object was
                        // opened.
                        this.m_connector_list.Items.Add(item2).Group = this.m_connector_list.Groups[0];
                    }
                 }
                
                // Same steps as the FAX loop, but items go to group 1 and an error item is added
                // only when its Settings object opens.
                foreach (string path in arrayUMS)
                {
                    ConnectorInfo connInfo      = this.CheckConnector(path);
                    
                    if (connInfo.ErrorCode == 0)
                    {
                        Fadsi2 tempfadsi        = new Fadsi2();
                        string name             = "";
                        this.SetADSAuthetication(ref tempfadsi);

                        if (tempfadsi.OpenObject(path))
                        {
                            name                = tempfadsi.GetAttribute("cn");
                            tempfadsi.CloseObject();
                        }
                        // Get Priroza Data
                        string dn               = "CN=Settings," + path;
                        if (path.Contains("LDAP://"))
                        {
                            dn                  = "CN=Settings," + path.Substring("LDAP://".Length);
                        }
                        tempfadsi.SetPrirozaAttributeType(PrirozaFlags);

                        if (tempfadsi.OpenObject(dn))
                        {
                            ConnectorListViewItem item2   = new ConnectorListViewItem();
                            item2.Text                = name;
                            item2.SetType(name);
                            item2.Path                = tempfadsi.GetAttribute("distinguishedName");
                            item2.Server              = tempfadsi.GetPrirozaAttribute("LOC");
                            item2.ExchangeSrv         = tempfadsi.GetPrirozaAttribute("MSX");
                            this.m_connector_list.Items.Add(item2).Group = this.m_connector_list.Groups[1];
                        }
                    }
                    else
                    {
                        Fadsi2 tempfadsi        = new Fadsi2();
                        string name             = "";
                        this.SetADSAuthetication(ref tempfadsi);

                        if (tempfadsi.OpenObject(path))
                        {
                            name                = tempfadsi.GetAttribute("cn");
                            tempfadsi.CloseObject();
                        }

                        string dn               = "CN=Settings," + path;
                        if (path.Contains("LDAP://"))
                        {
                            dn                  = "CN=Settings," + path.Substring("LDAP://".Length);
                        }
                        tempfadsi.SetPrirozaAttributeType(PrirozaFlags);

                        if (tempfadsi.OpenObject(dn))
                        {
                            ConnectorListViewItem item2   = new ConnectorListViewItem(true, connInfo.ErrorText);
                            item2.Text                = name;
                            item2.SetType(name);
                            item2.Path                = tempfadsi.GetAttribute("distinguishedName");

                            if (connInfo.IsSettingsOK())
                            {
                                item2.Server          = tempfadsi.GetPrirozaAttribute("LOC");
                                item2.ExchangeSrv     = tempfadsi.GetPrirozaAttribute("MSX");   
                            }
                            this.m_connector_list.Items.Add(item2).Group = this.m_connector_list.Groups[1];
                        }
                    }
                }


                // Get Local Server List
                LocalConfig localConfig         = new LocalConfig();
                localConfig.LoadValues(false);
                
                // Local entries belong to this server when their MSX value equals the server name
                // case-insensitively; their Path is the local configuration path and they go to
                // group 2.
                foreach (ConfigurationPath path in localConfig.Items)
                {
                    string msx          = path.GetPrirozaAttribute("MSX");
                    
                    if (msx.ToLower() == item.Text.ToLower())
                    {
                        string conn     = path.GetAttribute("Conn");

                        ConnectorListViewItem item2 = new ConnectorListViewItem();
                        item2.Text                  = conn;
                        item2.SetType(conn);
                        item2.Path                  = path.Path;
                        item2.Server                = path.GetPrirozaAttribute("LOC");
                        item2.ExchangeSrv           = msx;
                        this.m_connector_list.Items.Add(item2).Group = this.m_connector_list.Groups[2];
                    }
                }
                
                // The first connector is selected only in the directory branch, so
                // UpdateSelectedActionPane below sees a selection there.
                this.SetSelectedConnectorItemIndex(0);
            }
            else
            {
                // Get Local Server List
                LocalConfig localConfig         = new LocalConfig();
                localConfig.LoadValues(false);
                
                // Servers that are not directory servers list only local entries with the same
                // case-insensitive MSX match as above.
                foreach (ConfigurationPath path in localConfig.Items)
                {
                    string msx          = path.GetPrirozaAttribute("MSX");
                    
                    if (msx.ToLower() == item.Text.ToLower())
                    {
                        string conn         = path.GetAttribute("Conn");

                        ConnectorListViewItem item2 = new ConnectorListViewItem();
                        item2.Text          = conn;
                        item2.SetType(conn);
                        // In this branch Path is taken from the selected server item rather than
                        // from the local entry.
                        item2.Path          = item.Path;
                        item2.Server        = path.GetPrirozaAttribute("LOC");
                        item2.ExchangeSrv   = msx;
                        this.m_connector_list.Items.Add(item2).Group = this.m_connector_list.Groups[2];
                    }
                }
            }

            // The action pane is refreshed in both branches, including when no connector was
            // added.
            this.UpdateSelectedActionPane();
        }

        /// <summary>
        /// Builds a ConnectorInfo for the path, passes credentials, DC list and port only when both
        /// credentials and tenant data exist, runs Check, and returns it so the caller can read
        /// ErrorCode, ErrorText and IsSettingsOK.
        /// </summary>
        private ConnectorInfo CheckConnector(string Path)
        {
            ConnectorInfo info = new ConnectorInfo(Path);

            MMCUserListItem item = this.GetTennantData();

            if (item != null && this.m_credentials!=null)
            {
                info.setCredentials(this.m_credentials.ADSUsername, this.m_credentials.ADSPassword, item.ADS_DC, item.ADS_Port);
            }

            info.Check();
            return info;
        }

        /// <summary>
        /// Builds a comma-separated localized role text from the bit mask in a fixed order: 0x20
        /// gives ids_role_hub, 0x04 ids_role_cas, 0x02 ids_role_mailbox, 0x10 ids_role_ums, 0x40
        /// ids_role_edge. Example: 0x26 yields the hub, cas and mailbox strings joined by ", ". A
        /// value with none of these bits yields the fixed fallback text.
        /// </summary>
        private string GetRole(int Value)
        {
            string ret      = "";

            if ((Value & 0x20) == 0x20)
            {
                string temp = this.GetResourceString("ids_role_hub");
                if (ret.Length > 0)
                {
                    ret     = ret + ", " + temp;
                }
                else
                {
                    ret     = temp;
                }
            }
            if ((Value & 0x04) == 0x04)
            {
                string temp = this.GetResourceString("ids_role_cas");
                if (ret.Length > 0)
                {
                    ret     = ret + ", " + temp;
                }
                else
                {
                    ret     = temp;
                }
            }
            if ((Value & 0x02) == 0x02)
            {
                string temp = this.GetResourceString("ids_role_mailbox");
                if (ret.Length > 0)
                {
                    ret     = ret + ", " + temp;
                }
                else
                {
                    ret     = temp;
                }
            }
            if ((Value & 0x10) == 0x10)
            {
                string temp = this.GetResourceString("ids_role_ums");
                if (ret.Length >0)
                {
                    ret     = ret + ", " + temp;
                }
                else
                {
                    ret     = temp;
                }
            }
            if ((Value & 0x40) == 0x40)
            {
                string temp = this.GetResourceString("ids_role_edge");
                if (ret.Length > 0)
                {
                    ret     = ret + ", " + temp;
                }
                else
                {
                    ret     = temp;
                }
            }
            if (ret.Length == 0)
            {
                ret         = "MS Exchange Server";
            }

            return ret;
        }

        /// <summary>
        /// Count 0 shows ids_object_count_1 alone, 1 shows "1 " plus ids_object_count_2, and any
        /// other value, such as 5, shows "5 " plus ids_object_count_3.
        /// </summary>
        private void SetObjectCount(int Count)
        {
            switch (Count)
            {
                case 0:
                    this.m_object_count.Text = this.GetResourceString("ids_object_count_1");
                    break;
                case 1:
                    this.m_object_count.Text = Count.ToString() + " " + this.GetResourceString("ids_object_count_2");
                    break;
                default: // > 1
                    this.m_object_count.Text = Count.ToString() + " " + this.GetResourceString("ids_object_count_3");
                    break;
            }
        }

        /// <summary>
        /// Resets menu item states each time the menu opens, based on the first selected connector;
        /// indexes are those listed in Initialize.
        /// </summary>
        private void m_ConnectorPropMenu_Opening(object sender, CancelEventArgs e)
        {
            ConnectorListViewItem lvi = null;
            // SelectedItems[0] throws when nothing is selected; the exception is logged and lvi
            // stays null.
            try
            {
                lvi = (ConnectorListViewItem)this.m_connector_list.SelectedItems[0];
            }
            catch
            {
                CsLog.Log("Connectormenu Item is invalid. Cannot show correct menu.");
            }

            // Without a selection the Initialize state is restored: only add BCS is enabled.
            if (lvi == null)
            {
                this.connectorPropMenu.Items[0].Enabled = false;
                this.connectorPropMenu.Items[2].Enabled = false;
                this.connectorPropMenu.Items[3].Enabled = false;
                this.connectorPropMenu.Items[5].Enabled = false;
                this.connectorPropMenu.Items[6].Enabled = true;
                this.connectorPropMenu.Items[8].Enabled = false;
                this.connectorPropMenu.Items[10].Enabled = false;
                return;
            }

            // Remove is enabled only for BCS connectors, and the delegate submenu only for types
            // other than BCS, Fax, SMS and Voice, which includes UMS and error connectors.
            if (lvi.Type == ConnectorType.BCSConnector)
            {
                this.connectorPropMenu.Items[0].Enabled = true;
                this.connectorPropMenu.Items[5].Enabled = false;
            }
            else if (lvi.Type == ConnectorType.FaxConnector || lvi.Type == ConnectorType.SMSConnector || lvi.Type == ConnectorType.VoiceConnector)
            {
                this.connectorPropMenu.Items[0].Enabled = false;
                this.connectorPropMenu.Items[5].Enabled = false;
            }
            else
            {
                this.connectorPropMenu.Items[0].Enabled = false;
                this.connectorPropMenu.Items[5].Enabled = true;
            }

            // Properties is enabled for every selected connector; save as and recover are enabled
            // for all but error connectors, which keep whatever state the previous opening left.
            if (lvi.Type == ConnectorType.ErrorConnector)
            {
                this.connectorPropMenu.Items[8].Enabled = true;
            }
            else
            {
                this.connectorPropMenu.Items[2].Enabled = true;
                this.connectorPropMenu.Items[3].Enabled = true;
                this.connectorPropMenu.Items[8].Enabled = true;
            }
        }

        /// <summary>
        /// Returns the DN of a mailgateway or msExchRoutingSMTPConnector object anywhere under the
        /// configuration context whose cn equals the selected connector text, or "" when no
        /// connector is selected.
        /// </summary>
        private string GetSendConnectorDN()
        {
            if (this.GetSelectedConnectorItemIndex() >= 0)
            {
                ConnectorListViewItem lvi   = (ConnectorListViewItem)this.m_connector_list.Items[this.GetSelectedConnectorItemIndex()];
                Fadsi2 fadsi                = new Fadsi2();
                this.SetADSAuthetication(ref fadsi);

                string configuration = fadsi.GetConfigurationContext();
                // Escapes LDAP filter special characters so the name matches literally. Backslash
                // is replaced first so the backslashes added by later replacements are not escaped
                // again. Example: "Conn (A)*" becomes "Conn \28A\29\2a".
                string cn = lvi.Text.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
                return fadsi.FindSingleObject(configuration, "(&(|(objectClass=mailgateway)(objectClass=msExchRoutingSMTPConnector))(cn="+cn+"))");
            }
            return "";
        }

        /// <summary>
        /// The count is refreshed after adding because AddBCSConfiguration may add server rows.
        /// </summary>
        private void OnAddBCS(object sender, EventArgs e)
        {
            this.AddBCSConfiguration();
            this.SetObjectCount(this.m_server_list.Items.Count);
        }

        private void OnOpenDomainSettings(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shows the domain settings dialog modally.
        /// </summary>
        public void OpenDomainSettings()
        {
            ADDomainSettings ds = new ADDomainSettings();
            ds.ShowDialog();
        }

        /// <summary>
        /// Lets the user pick a configuration file, then lets LocalConnectorSelection pick chapters
        /// from it. Each chosen chapter adds a server row for its MSX value if that name is not
        /// listed yet, and is recorded with file, server and chapter in local configuration even
        /// when the row already exists, so further connectors of a listed server are still stored.
        /// </summary>
        public void AddBCSConfiguration()
        {
            OpenFileDialog ofd          = new OpenFileDialog();
            ofd.Filter                  = this.GetString("ids_conf_file_filter");
            ofd.DefaultExt              = "cfg";
            ofd.Multiselect             = false;

            if (ofd.ShowDialog(this) == DialogResult.OK)
            {
                LocalConnectorSelection lcs = new LocalConnectorSelection(ofd.FileName);
                
                if (lcs.ShowDialog(this) == DialogResult.OK)
                {
                    ConfigurationPath pathItem = new ConfigurationPath(ofd.FileName);
                    foreach(string commonName in lcs.CommonNames)
                    {
                        pathItem.OpenChapter(commonName);

                        string msx  = pathItem.GetPrirozaAttribute("MSX");
                        ServerListViewItem item = new ServerListViewItem();
                        item.Text = pathItem.GetPrirozaAttribute("MSX");
                        item.Path = ofd.FileName;
                        item.Function = this.GetString("ids_bcs_connector");
                        item.Version = "";
                        item.Type = ServerListType.ServerListTypeBCS;
                        if (!this.AlreadyExistServer(msx))
                        {
                            this.m_server_list.Items.Add(item);
                        }
                        this.AddConfigToReg(ofd.FileName, item.Text, commonName);
                    }
                    // Refills the connector list for the selected server; OnServerClick ignores
                    // its sender and arguments.
                    this.OnServerClick(this.m_connector_list, new EventArgs());
                }
            }
        }
        /// <summary>
        /// Case-insensitive linear search over server names; the cast expects every row to be a
        /// ServerListViewItem.
        /// </summary>
        private bool AlreadyExistServer(string Server)
        {
            foreach(object server_ in this.m_server_list.Items)
            {
                if (((ServerListViewItem)server_).Text.ToLower() == Server.ToLower())
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Creates a LocalConfig just for one AddConnectorToReg call with file, server and chapter.
        /// </summary>
        private void AddConfigToReg(string File, string Server, string Chapter)
        {
            LocalConfig localConfig         = new LocalConfig();
            localConfig.AddConnectorToReg(File, Server, Chapter);
        }
        /// <summary>
        /// Wired to the server list Click; the clear is needed because FillConnectorList only
        /// appends.
        /// </summary>
        private void OnServerClick(object sender, EventArgs e)
        {
            this.m_connector_list.Items.Clear();
            this.FillConnectorList();
        }

        /// <summary>
        /// Closes the context menu with AppFocusChange as reason when IsDropDown reports it as a
        /// dropdown.
        /// </summary>
        private void m_connector_list_LostFocus(object sender, EventArgs e)
        {
            if (this.connectorPropMenu.IsDropDown)
            {
                this.connectorPropMenu.Close(ToolStripDropDownCloseReason.AppFocusChange);
            }
        }

        /// <summary>
        /// Removes only BCS connectors, deleting the local entry by path and connector text and
        /// rebuilding the list; other types are left alone. An empty selection makes
        /// SelectedItems[0] throw, and the empty catch turns that into no action.
        /// </summary>
        private void OnConnectorRemove(object sender, EventArgs e)
        {
            try
            {
                ConnectorListViewItem lvi = (ConnectorListViewItem)this.m_connector_list.SelectedItems[0];
                if (lvi != null && lvi.Type == ConnectorType.BCSConnector)
                {
                    LocalConfig localConfig         = new LocalConfig();
                    localConfig.RemoveConnectorFromReg(lvi.Path, lvi.Text);
                    this.m_connector_list.Items.Clear();
                    this.FillConnectorList();                    
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Public counterpart of GetResourceString with the same lookup order and "&lt;?&gt;"
        /// result; this class uses it for action, dialog and message texts.
        /// </summary>
        public string GetString(string str)
        {
            ResourceManager sema        = new ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", this.GetType().Assembly);
            ResourceManager rema        = Properties.Resources.ResourceManager;

            try
            {
                return sema.GetString(str);
            }
            catch
            {
                try
                {
                    return rema.GetString(str);
                }
                catch 
                {
                    return "<?>";
                }
            }
        }

        /// <summary>
        /// Exports the selected connector to a three-line text file: "Type=Gatewaynode", "Conn="
        /// plus the connector text, and "GatewaynodeData=" plus its data. OnConnectorRecover reads
        /// these lines back in the same order.
        /// </summary>
        private void OnConnectorSaveas(object sender, EventArgs e)
        {
            ConnectorListViewItem lvi   = null;
            try
            {
                lvi = (ConnectorListViewItem)this.m_connector_list.SelectedItems[0];
            }
            catch
            {
            }

            if (lvi != null)
            {
                SaveFileDialog fileDialog   = new SaveFileDialog();
                fileDialog.Filter = this.GetString("ids_gatewaynode_filter");
                fileDialog.Title = this.GetString("ids_gatewaynode_saveas_title");
                fileDialog.FilterIndex = 1;

                // BCS data is the raw data of the local chapter named by the connector text; other
                // connectors use the serviceBindingInformation attribute read from their Path.
                if (lvi.Type == ConnectorType.BCSConnector)
                {
                    if (fileDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        // File.CreateText creates the file or overwrites an existing one; IO
                        // errors while writing are shown in a message box.
                        using (StreamWriter sw = File.CreateText(fileDialog.FileName))
                        {
                            ConfigurationPath config    = new ConfigurationPath(lvi.Path);
                            config.OpenChapter(lvi.Text);
                            string GatewaynodeData      = config.GetRawData();
                            try
                            {
                                sw.WriteLine("Type=Gatewaynode");
                                sw.WriteLine("Conn=" + lvi.Text);
                                sw.WriteLine("GatewaynodeData=" + GatewaynodeData);
                                sw.Flush();
                                sw.Close();
                            }
                            catch (IOException E)
                            {
                                MessageBox.Show(E.Message, "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }

                    }
                }
                else
                {
                    if (fileDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        using (StreamWriter sw = File.CreateText(fileDialog.FileName))
                        {
                            string GatewaynodeData = this.GetGatewaynodeData(lvi.Path);
                            try
                            {
                                sw.WriteLine("Type=Gatewaynode");
                                sw.WriteLine("Conn=" + lvi.Text);
                                sw.WriteLine("GatewaynodeData=" + GatewaynodeData);
                                sw.Flush();
                                sw.Close();
                            }
                            catch (IOException E)
                            {
                                MessageBox.Show(E.Message, "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }

                    }
                }
                    
            }
        }

        /// <summary>
        /// Restores a connector from a file written by OnConnectorSaveas after a Yes/No warning.
        /// The first line must be exactly "Type=Gatewaynode", else a format error is shown; a file
        /// with no first line reads null and fails the same check.
        /// </summary>
        private void OnConnectorRecover(object sender, EventArgs e)
        {
            ConnectorListViewItem lvi       = null;
            try
            {
                lvi = (ConnectorListViewItem)this.m_connector_list.SelectedItems[0];
            }
            catch
            {
            }

            if (lvi != null)
            {
                if (MessageBox.Show(this.GetString("ids_gatewaynode_rebuild_warning"), this.GetString("ids_gatewaynode_rebuild_title"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return;
                }

                OpenFileDialog fileDialog = new OpenFileDialog();

                fileDialog.Filter   = this.GetString("ids_gatewaynode_filter");
                fileDialog.Title    = this.GetString("ids_gatewaynode_open_title");
                fileDialog.FilterIndex = 1;

                if (lvi.Type == ConnectorType.BCSConnector)
                {
                    if (fileDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        string filename = fileDialog.FileName;
                        // A file that is missing when the dialog closes is skipped without a
                        // message.
                        if (File.Exists(filename))
                        {
                            using (StreamReader sr = File.OpenText(filename))
                            {
                                try
                                {
                                    string Type = sr.ReadLine();
                                    string Conn = sr.ReadLine();
                                    string Data = sr.ReadLine();
                                    sr.Close();

                                    if (Type != "Type=Gatewaynode")
                                    {
                                        MessageBox.Show(this.GetString("ids_gatewaynode_format_error"), this.GetString("ids_error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                    else
                                    {
                                        // Conn and Data still carry their "Conn=" and
                                        // "GatewaynodeData=" prefixes; the recover methods strip
                                        // them by length.
                                        this.RecoverLocalGatewayNode(lvi.Path, Data, Conn);
                                    }
                                }
                                catch (IOException E)
                                {
                                    MessageBox.Show(E.Message, "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (fileDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        string filename = fileDialog.FileName;
                        if (File.Exists(filename))
                        {
                            using (StreamReader sr = File.OpenText(filename))
                            {
                                try
                                {
                                    string Type = sr.ReadLine();
                                    // The saved name decides which channel keys may be restored.
                                    string Conn = sr.ReadLine();
                                    string Data = sr.ReadLine();
                                    sr.Close();


                                    if (Type != "Type=Gatewaynode")
                                    {
                                        MessageBox.Show(this.GetString("ids_gatewaynode_format_error"), this.GetString("ids_error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                    else
                                    {
                                        // Directory connectors merge into the
                                        // serviceBindingInformation of lvi.Path, which for normal
                                        // items is the Settings DN.
                                        this.RecoverGatewayNode(lvi.Path, Data, Conn);
                                    }
                                }
                                catch (IOException E)
                                {
                                    MessageBox.Show(E.Message, "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                        }
                    }
                }
                
            }
        }

        /// <summary>
        /// Returns the serviceBindingInformation attribute of the object at the path, or "" when it
        /// cannot be opened.
        /// </summary>
        private string GetGatewaynodeData(string GatewayPath)
        {
            Fadsi2 fadsi                = new Fadsi2();
            this.SetADSAuthetication(ref fadsi);

            if (fadsi.OpenObject(GatewayPath))
            {
                return fadsi.GetAttribute("serviceBindingInformation");
            }
            return "";
        }

        /// <summary>
        /// Removes the leading "CN=Settings," by length and returns the cn of the parent container,
        /// or "" when it cannot be opened. Example: "CN=Settings,CN=Connector for UMS 1,CN=Conns"
        /// opens "CN=Connector for UMS 1,CN=Conns".
        /// </summary>
        private string GetGatewayName(string SettingsPath)
        {
            string GatewayPath          = SettingsPath.Substring("CN=Settings,".Length);

            Fadsi2 fadsi                = new Fadsi2();
            this.SetADSAuthetication(ref fadsi);

            if (fadsi.OpenObject(GatewayPath))
            {
                return fadsi.GetAttribute("cn");
            }
            return "";
        }

        /// <summary>
        /// Merges saved "##"-separated entries into a local chapter, matching entries by their
        /// first four characters. Example: current "MCI=1##ABC=2##XYZ=3" and saved
        /// "MCI=9##ABC=5##QRS=7" give "MCI=1##ABC=5##XYZ=3##QRS=7": MCI is protected and kept, ABC
        /// is replaced, XYZ has no match and is kept, QRS is new and appended.
        /// </summary>
        private bool RecoverLocalGatewayNode(string Path, string Data, string SourceCommonName)
        {
            string NewData              = "";
            string GatewaynodeData      = "";
            // The chapter name comes from the saved Conn line minus "Conn=", so the data goes into
            // the chapter named in the file under the selected connector's configuration path.
            string GatewaynodeName      = SourceCommonName.Substring("Conn=".Length);
            int n                       = 0;
            ConfigurationPath config    = new ConfigurationPath(Path);
            config.OpenChapter(GatewaynodeName);
            string GatewaynodeData1     = config.GetRawData();

            // The "GatewaynodeData=" prefix is cut by length without checking its text.
            GatewaynodeData             = Data.Substring("GatewaynodeData=".Length);

            string[] arrayOld           = GatewaynodeData1.Split(new string[] { "##" }, StringSplitOptions.RemoveEmptyEntries);
            string[] arrayNew           = GatewaynodeData.Split(new string[] { "##" }, StringSplitOptions.RemoveEmptyEntries);

            // First pass walks current entries in order. The first saved entry with the same
            // four-character key replaces the current one, unless the current entry contains one
            // of the protected keys below; then break leaves founded at 0 and the current entry is
            // kept. Current entries without a saved match are kept too.
            foreach (string value in arrayOld)
            {
                int founded             = 0;

                foreach (string _value in arrayNew)
                {
                    if (value.Substring(0, 4) == _value.Substring(0, 4))
                    {
                        if (value.Contains("MCI=") || value.Contains("MCO=") || value.Contains("IDG=") || value.Contains("ODG=") ||
                                    value.Contains("IDC=") || value.Contains("ODC=") || value.Contains("DIR=") || value.Contains("UDR=") ||
                                    value.Contains("WDR=") || value.Contains("ORG=") || value.Contains("PMG=") || value.Contains("VER="))
                        {
                            break; // Not Copy!
                        }

                        // n counts processed entries, and "##" goes before every appended entry
                        // after the first, so the result never starts with a separator.
                        if (n > 0)
                        {
                            NewData     = NewData + "##";
                        }
                        NewData         = NewData + _value;
                        founded         = 1;
                        break;
                    }
                }

                if (founded == 0) // Not found!
                {
                    if (n > 0)
                    {
                        NewData         = NewData + "##";
                    }
                    NewData             = NewData + value;

                }
                n++;
            }

            
            // Second pass appends, after all current entries, the saved entries whose key does not
            // occur in the current data.
            foreach (string _value in arrayNew)
            {
                int founded     = 0;

                foreach (string value in arrayOld)
                {
                    if (value.Substring(0, 4) == _value.Substring(0, 4))
                    {
                        founded         = 1;
                        break;
                    }
                }

                if (founded == 0) // Not found!
                {
                    if (n > 0)
                    {
                        NewData         = NewData + "##";
                    }
                    NewData             = NewData + _value;
                }
                n++;
            }


            // The success message appears only when SetRawData reports success; the method returns
            // true either way.
            if(config.SetRawData(NewData))
            {
                MessageBox.Show(this.GetString("ids_gatewaynode_success"), this.GetString("ids_gatewaynode_rebuild_title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            
            return true;
        }

        /// <summary>
        /// Same two-pass merge as RecoverLocalGatewayNode, applied to the serviceBindingInformation
        /// attribute of the object at Path and written back with SetAttribute.
        /// </summary>
        private bool RecoverGatewayNode(string Path, string Data, string SourceCommonName)
        {
            string NewData              = "";
            string GatewaynodeData      = "";
            string GatewayName          = "";
            
            // The expected name is the first 22 characters of the "Conn=..." line (the whole line
            // if shorter), with the "Conn=" prefix then removed. Example: "Conn=Connector for UMS 1"
            // becomes "Connector for UMS".
            string ExpectedGatewayName  = SourceCommonName.Substring(0, Math.Min(SourceCommonName.Length, "Conn=Connector for UMS".Length));
            ExpectedGatewayName         = ExpectedGatewayName.Substring("Conn=".Length);

            int n                       = 0;
            Fadsi2 fadsi                = new Fadsi2();
            this.SetADSAuthetication(ref fadsi);

            // If the object cannot be opened, an error is shown and false returned before anything
            // is written.
            if (fadsi.OpenObject(Path))
            {
                string GatewaynodeData1 = fadsi.GetAttribute("serviceBindingInformation");
                // Name of the parent container, checked for the expected name to decide whether
                // channel keys may be replaced.
                GatewayName             = this.GetGatewayName(Path);

                GatewaynodeData         = Data.Substring("GatewaynodeData=".Length);

                string[] arrayOld       = GatewaynodeData1.Split(new string[] { "##" }, StringSplitOptions.RemoveEmptyEntries);
                string[] arrayNew       = GatewaynodeData.Split(new string[] { "##" }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string value in arrayOld)
                {
                    int founded         = 0;

                    foreach (string _value in arrayNew)
                    {
                        if (value.Substring(0, 4) == _value.Substring(0, 4))
                        {
                            // DIR, UDR, WDR, ORG, PMG and VER entries are never replaced; MCI,
                            // MCO, IDG, ODG, IDC and ODC are replaced only when the gateway name
                            // contains the expected name. Example: data saved from "Connector for
                            // FAX 1" restored into "Connector for FAX 2" takes those six from the
                            // file, while restored into "Connector for UMS 1" it keeps the current
                            // ones.
                            if ((!GatewayName.Contains(ExpectedGatewayName) && value.Contains("MCI=")) || (!GatewayName.Contains(ExpectedGatewayName) && value.Contains("MCO=")) ||
                                (!GatewayName.Contains(ExpectedGatewayName) && value.Contains("IDG=")) || (!GatewayName.Contains(ExpectedGatewayName) && value.Contains("ODG=")) ||
                                (!GatewayName.Contains(ExpectedGatewayName) && value.Contains("IDC=")) || (!GatewayName.Contains(ExpectedGatewayName) && value.Contains("ODC=")) || 
                                 (value.Contains("DIR=") || value.Contains("UDR=") || 
                                 value.Contains("WDR=") || value.Contains("ORG=") || value.Contains("PMG=") || value.Contains("VER=")))
                            {
                                break; // Not Copy!
                            }

                            if (n > 0)
                            {
                                NewData     = NewData + "##";
                            }
                            NewData         = NewData + _value;
                            founded         = 1;
                            break;
                        }
                    }

                    if (founded == 0) // Not found!
                    {
                        if (n > 0)
                        {
                            NewData         = NewData + "##";
                        }
                        NewData             = NewData + value;

                    }
                    n++;
                }


                foreach (string _value in arrayNew)
                {
                    int founded = 0;

                    foreach (string value in arrayOld)
                    {
                        if (value.Substring(0, 4) == _value.Substring(0, 4))
                        {
                            founded         = 1;
                            break;
                        }
                    }

                    if (founded == 0) // Not found!
                    {
                        if (n > 0)
                        {
                            NewData         = NewData + "##";
                        }
                        NewData             = NewData + _value;
                    }
                    n++;
                }


                // The success message appears only when SetAttribute reports success; the object
                // is closed either way.
                if (fadsi.SetAttribute("serviceBindingInformation", NewData))
                {
                    MessageBox.Show(this.GetString("ids_gatewaynode_success"), this.GetString("ids_gatewaynode_rebuild_title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                
                fadsi.CloseObject();
            }
            else // Cant open!
            {
                MessageBox.Show(this.GetString("ids_gatewaynode_open_error"), this.GetString("ids_error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Records the screen position of each click so OnConnectorProperties can find the item
        /// that was clicked.
        /// </summary>
        private void OnMouseClick(object sender, MouseEventArgs e)
        {
            m_current_mouseProsition = System.Windows.Forms.Control.MousePosition;
        }
        

        /// <summary>
        /// Wired to the connector list Click so the action pane follows the selection.
        /// </summary>
        private void OnConnectorListClick(object sender, EventArgs e)
        {
            this.UpdateSelectedActionPane();
        }

        /// <summary>
        /// Opens the dialog for the connector under the last recorded click, converted to list
        /// coordinates, and falls back to the first selected item when no item lies at that point.
        /// </summary>
        private void OnConnectorProperties(object sender, EventArgs e)
        {
            ConnectorListViewItem lvi   = (ConnectorListViewItem)this.m_connector_list.GetItemAt(m_connector_list.PointToClient(m_current_mouseProsition).X, m_connector_list.PointToClient(m_current_mouseProsition).Y);

            CsLog.Log("OnConnectorProperties ...");

            BCSConnectorWorkMode mode   = BCSConnectorWorkMode.BCSConnectorDefault;

            if (lvi == null)
            {
                lvi = (ConnectorListViewItem)this.m_connector_list.SelectedItems[0];
            }

            MMCUserListItem beeItem     = this.GetTennantData();

            // Each connector type opens its own modal dialog. UMS and BCS dialogs receive
            // credentials and the tenant DC list and port only when both exist, otherwise empty or
            // null values; error connectors show their ErrorText with the connector name as
            // caption; any other type just closes the menu.
            switch (lvi.Type)
            {
                case ConnectorType.FaxConnector:
                    FaxConnector fax = new FaxConnector(lvi.Text, lvi.Path);
                    fax.ShowDialog(this);
                    break;
                case ConnectorType.SMSConnector:
                    SMSConnector sms = new SMSConnector(lvi.Text, lvi.Path);
                    sms.ShowDialog(this);
                    break;
                case ConnectorType.VoiceConnector:
                    VoiceConnector voice = new VoiceConnector(lvi.Text, lvi.Path);
                    voice.ShowDialog(this);
                    break;
                case ConnectorType.UMS_Connector:
                    UMSConnector ums        = null;
                    if (this.m_credentials != null && beeItem != null)
                    {
                        ums                 = new UMSConnector(lvi.Text, lvi.Path, this.m_credentials.ADSUsername, this.m_credentials.ADSPassword, beeItem.ADS_DC, beeItem.ADS_Port);
                    }
                    else
                    {
                        ums                 = new UMSConnector(lvi.Text, lvi.Path, "", "", null, 0);
                    }
                    if (ums != null)
                    {
                        ums.ShowDialog(this);
                    }
                    break;
                case ConnectorType.BCSConnector:
                    BCSConnector bcs = null;
                    if (this.m_credentials != null && beeItem != null)
                    {
                        // The DC list and port are stored in the shared m_credentials object, so
                        // they stay set for later users of it.
                        this.m_credentials.ADSDCList    = beeItem.ADS_DC;
                        this.m_credentials.ADSPort      = beeItem.ADS_Port;
                        bcs = new BCSConnector(lvi.Text, lvi.Path, this.m_credentials, mode);
                    }
                    else
                    {
                        bcs = new BCSConnector(lvi.Text, lvi.Path, null, mode);
                    }
                    bcs.ShowDialog(this);
                    break;
                case ConnectorType.ErrorConnector:
                    MessageBox.Show(lvi.ErrorText, lvi.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                default:
                    this.connectorPropMenu.Close();
                    break;
            }
        }

        public void DelegateControl(int Type)
        {
            if (this.GetSelectedConnectorItemIndex() >= 0)
            {
                switch (Type)
                {
                    case 0: // Connector
                        ConnectorListViewItem lvi = (ConnectorListViewItem)this.m_connector_list.Items[this.GetSelectedConnectorItemIndex()];
                        if (lvi.Type != ConnectorType.BCSConnector)
                        {
                            ADSecurityDialog security   = new ADSecurityDialog(lvi.Path.Substring("CN=Settings,".Length));
                            security.ShowDialog(this);
                        }
                        break;
                    case 1: // SendConnector
                        lvi                         = (ConnectorListViewItem)this.m_connector_list.Items[this.GetSelectedConnectorItemIndex()];
                        if (lvi.Type != ConnectorType.BCSConnector)
                        {
                            // The dialog is opened on the send connector DN that was found.
                            string sendConnectorDN = this.GetSendConnectorDN();
                            // An empty result from GetSendConnectorDN skips the dialog.
                            if (sendConnectorDN != "")
                            {
                                ADSecurityDialog security   = new ADSecurityDialog(sendConnectorDN.Substring("LDAP://".Length));
                                security.ShowDialog(this);
                            }
                        }
                        break;
                }
            }
        }

        private void OnMenuHelp(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reloads both lists from scratch; the server list is filled first because the connector
        /// fill reads its selection, and FillServerList also refreshes the count.
        /// </summary>
        private void OnSetFilter(object sender, EventArgs e)
        {
            this.m_server_list.Items.Clear();
            this.m_connector_list.Items.Clear();
            this.FillServerList();
            this.FillConnectorList();
        }

        /// <summary>
        /// Context-menu entry that delegates rights on the connector container.
        /// </summary>
        private void OnMenuDelegateConfiguration(object sender, EventArgs e)
        {
            this.DelegateControl(0);
        }

        /// <summary>
        /// Context-menu entry that delegates rights on the matching send connector.
        /// </summary>
        private void OnMenuDelegateSendConnector(object sender, EventArgs e)
        {
            this.DelegateControl(1);
        }
    }

}
