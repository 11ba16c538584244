/*
 * Shows the two tenant lists of an MMC form view, directory (AD) entries and cloud entries, and
 * keeps them in step with the stored Configuration and the root scope node. Initialize fills the
 * lists from Configuration, and the toolbar buttons, double-clicks and checkbox open the
 * configuration dialogs or change state. After each change, SaveConfiguration writes both lists
 * back as one new Configuration, and UpdateMMCView asks the RootNode to refresh. A one-shot timer
 * can offer a first-run setup that builds a cloud entry from a local connector file and hands it
 * to the UI thread through a delegate.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;
using System.Text;
using System.Resources;
using System.Reflection;
using System.IO;
using Microsoft.Win32;
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.OfficeMaster.Core;


namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// Form control to be added to any cloud config item
    /// Usually "server settings"
    /// </summary>
    public partial class BaseOfficeMasterDialog : UserControl, IFormViewControl
    {
        /// <summary>
        /// Set by IFormViewControl.Initialize. UpdateMMCView reads its ScopeNode, so neither
        /// refresh overload works before Initialize has run.
        /// </summary>
        protected BaseOfficeMasterView omview;
        /// <summary>
        /// Shared by both list views; index 0 is the AD image and index 1 the cloud image, in the
        /// order the constructor adds them.
        /// </summary>
        protected ImageList m_ilist;
        protected int m_count;
        protected System.Windows.Forms.ImageList m_iList;
        protected System.Timers.Timer m_start_timer;
        /// <summary>
        /// True while the first-run setup prompt should still be offered; it is the inverse of
        /// Configuration.HideInitialConfigurationMessage, both when loading and when saving.
        /// </summary>
        protected bool m_show_initialsetup;

        /// <summary>
        /// Signature used with Control.Invoke so that the timer callback can add a cloud item and
        /// save on the control's own thread.
        /// </summary>
        public delegate void AddCloudListItemAndSave(CloudTennantListItem item, bool ShowLocal, string UniqueId);
        public AddCloudListItemAndSave AddCloudListItemAndSaveDelegate;


        /// <summary>
        /// Builds the designer controls, shares one image list between both lists, arms the
        /// first-run timer and fills the parent view.
        /// </summary>
        public BaseOfficeMasterDialog ()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            //
            // Set up the list views
            //
            m_ilist = new ImageList();
            // Order matters: this image becomes index 0 and the next one index 1.
            m_ilist.Images.Add(Properties.Resources.adsSquare_16);
            m_ilist.Images.Add(Properties.Resources.M365Square_16);
            
            m_list_ad.SmallImageList = m_ilist;
            m_list_cloud.SmallImageList = m_ilist;

            //
            // Create a timer object
            // 
            m_start_timer = new System.Timers.Timer(5000); // ms
            // AutoReset is set to false below, so the handler runs once per start, 5000 ms after
            // the timer is started.
            m_start_timer.Elapsed += new System.Timers.ElapsedEventHandler(Start_Timer_Elapsed);
            m_start_timer.Enabled = true;
            m_start_timer.AutoReset = false;

            //
            // Declare our delegate, create the delegate pointer pointing to _AddCloudListItemAndSave
            //
            AddCloudListItemAndSaveDelegate = new AddCloudListItemAndSave(_AddCloudListItemAndSave);

            //
            // Save some stuff
            // 
            this.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Invoke target of the first-run setup. With a null item and an empty id it only stores
        /// the prompt flag. Otherwise it adds the cloud item, clears the show-local checkbox, saves
        /// both lists and refreshes the node for the new id.
        /// </summary>
        public void _AddCloudListItemAndSave(CloudTennantListItem item, bool ShowInitial, string UniqueId)
        {
            //
            // Sometimes we get an empty UniqueID, we just have to save it then... Seems to be some timing issue
            //
            if ((UniqueId == "") && (item == null))
            {
                // Loads the stored Configuration and changes only the flag, so the saved tenant
                // lists are written back as they were.
                Configuration config = new Configuration();
                config.Load();
                config.HideInitialConfigurationMessage = !ShowInitial;
                config.Save();
                m_show_initialsetup = ShowInitial;
                return;
            }
            // A non-null item with an empty id does not take the branch above and is added here.
            m_list_cloud.Items.Add(item);
            m_show_local.Checked = false;
            m_show_initialsetup = ShowInitial;

            // SaveConfiguration already refreshes the whole node; the call after it then refreshes
            // the one new configuration by its id.
            SaveConfiguration();
            UpdateMMCView(UniqueId);
        }

        /// <summary>
        /// Looks a string up by key, first in the satellite resource set and then in the embedded
        /// Properties resources. It returns "&lt;?&gt;" when both lookups throw.
        /// </summary>
        public string GetString(string str)
        {
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", this.GetType().Assembly);
            System.Resources.ResourceManager rm2 = Properties.Resources.ResourceManager;

            try
            {
                // The fallback runs only when this call throws, not when it just finds no text for
                // the key.
                return rm.GetString(str);
            }
            catch
            {
                //
                // Do not forget resource managers for embedded resources....
                //
                try
                {
                    return rm2.GetString(str);
                }
                catch
                {
                    return "<?>";
                }
            }
        }

        /// <summary>
        /// Must implement this method for the IFormViewControl interface. 
        /// 
        /// Called immediately after the Form is Loaded.
        /// </summary>
        /// <param name="parentSelectionFormView">
        /// The parent view that this FormView can send events and data to.
        /// Also, parentSelectionFormView can be used to set presentationView's
        /// caption and description which show up in the 3rd and 4th columns
        /// of MMC2.0 results and button views.
        /// </param>
        void IFormViewControl.Initialize(FormView parentSelectionFormView)
        {
            //
            // Preserve the parent pointer
            //
            omview = (BaseOfficeMasterView) parentSelectionFormView;

            //
            // Load configuration
            //
            LoadConfiguration();
            // LoadConfiguration has also refreshed the node, but only when it got that far without
            // an exception.
            UpdateMMCView(); // The node must be initialized
            // Null arguments are enough: both handlers read only the list state, so with nothing
            // selected they disable the edit and remove buttons.
            OnADSelchange(null, null);
            OnCloudSelchange(null, null);

            //
            // The timer will be waiting long enough for the conneciton thread to finish.
            // 
            m_start_timer.Start();

            return;
        }
       
        /// <summary>
        /// Returns true only when a service with this name exists and is in the Running state. A
        /// missing service or a failed query gives false.
        /// </summary>
        bool IsServicePresent(string Servicename)
        {
            bool Returnvalue = false;
            //
            // 1st option, ask service manager
            //
            try
            {
                System.ServiceProcess.ServiceController s = new System.ServiceProcess.ServiceController(Servicename);
                if (s.Status == System.ServiceProcess.ServiceControllerStatus.Running)
                {
                    Returnvalue = true;
                }
            }
            catch
            {
            }

            return Returnvalue;
        }

        /// <summary>
        /// Builds the path of the local connector configuration file from a machine-wide registry
        /// value. It returns whether that file exists and sets Path whenever the value is not
        /// empty, even when the file is missing.
        /// </summary>
        bool GetDataFilePath(ref string Path)
        {
            bool b_file = false;
            try 
            {
                // The "" default covers a missing value name; any exception from the registry read
                // ends in the final return false.
                string s_path = (string) Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Ferrari\Fmsrv","FFUMS_APPDATA","");
                if (s_path == "")
                {
                    return false;
                }
                // Appended without a separator, so the stored folder must already end with one.
                s_path += @"fmsrv\data\exchange\connectorconfiguration.cfg";
                b_file = File.Exists(s_path);
                Path = s_path;
                return b_file;
            }
            catch
            {
            }
            return b_file;
        }
         
        /// <summary>
        /// Runs once on a timer thread. It goes on only when the prompt flag is set, the service is
        /// running and the connector file exists. OK creates a cloud entry, No stores the checkbox
        /// choice only, and any other result changes nothing, so the prompt comes again next time.
        /// </summary>
        private void Start_Timer_Elapsed(System.Object sender, System.Timers.ElapsedEventArgs e)
        {
            if (m_show_initialsetup)
            {
                if (!IsServicePresent("fmsrv")) 
                {
                    return;
                }

                string s_path = "";
                if (!GetDataFilePath(ref s_path))
                {
                    return;
                }
                
                //
                // Show initial setup msg.
                //
                AdvancedMessagebox amsg = new AdvancedMessagebox(
                        AdvancedMessageboxType.AdvancedMessageboxTypeInfo,
                        GetString("ids_initial"),
                        GetString("ids_initial_description"),
                        GetString("ids_initial_question"),
                        GetString("ids_initial_checkbox")
                    );
                // A checked box in this dialog is passed on inverted as ShowInitial, so checking
                // it stops later prompts.
                DialogResult result = amsg.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    //
                    // Browse for FmSrv
                    //
                    LocalConnectorSelection lcs = new LocalConnectorSelection(s_path, true);
                    // Reads the same connector file the selection dialog was given; the chapter
                    // opened below is picked by the chosen name.
                    ConfigurationPath cfp = new ConfigurationPath(s_path);

                    if (lcs.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        //
                        // Create item
                        //

                        MMCUserListItem ui = new MMCUserListItem();
                        try
                        {
                            // An empty selection makes this index throw; the catch below logs it
                            // and adds no item.
                            ui.DisplayName = lcs.CommonNames[0];
                            cfp.OpenChapter(ui.DisplayName);

                            ui.Type = MMCUserEntryType.MMCUserEntryTypeO365;
                            ui.UniqueId = Guid.NewGuid().ToString();
                            ui.O365_uri = "outlook.office365.com";
                            ui.O365_Username = "";
                            ui.O365_Password = "";
                            ui.O365_Connector = s_path;
                            ui.O365_ConnectorName = ui.DisplayName;
                            ui.O365_Basenode = cfp.GetAttribute("AssociatedBasenodeFile");
                            ui.O365_Port = 443;
                            try
                            {
                                // A missing or non-numeric port ends up as 0 through the catch
                                // below instead of stopping the entry.
                                ui.ADS_Port = Convert.ToUInt16(cfp.GetAttribute("AssociatedADSPort"));
                            }
                            catch
                            {
                                ui.ADS_Port = 0;
                            }
                            // A value of "1" turns a flag on. USM is the opposite: "1" turns ADS
                            // user configuration off.
                            ui.O365_SSL = (cfp.GetPrirozaAttribute("ESL") == "1");
                            ui.O365_Cert = (cfp.GetPrirozaAttribute("ECT") == "1");
                            ui.O365_UseLocalADS = (cfp.GetAttribute("AssociatedLocalADS") == "1");
                            ui.O365_UseADSUserConfiguration = !(cfp.GetPrirozaAttribute("USM") == "1"); 
                            ui.O365_UseADSBasenode = (cfp.GetAttribute("AssociatedBasenodeADS") == "1");
                            ui.ADS_Username = "";
                            ui.ADS_Password = "";
                            //
                            // Switch to hybrid if we need to
                            //
                            if (ui.O365_UseADSBasenode || ui.O365_UseLocalADS || ui.O365_UseADSUserConfiguration)
                            {
                                ui.O365_Hybrid = true;
                            }

                            //
                            // Create display item and save
                            //
                            CloudTennantListItem cti = new CloudTennantListItem(ui);
                            // Control.Invoke runs the delegate on the thread that created this
                            // control and waits for it, because the list views and saving must not
                            // be touched from the timer thread.
                            this.Invoke(this.AddCloudListItemAndSaveDelegate, new object[] {cti, !amsg.Checkbox, ui.UniqueId} );
                        }
                        catch (Exception ex)
                        {
                            CsLog.Log("Add item: " + ex.Message);
                        }
                    }
                }
                else if (result == System.Windows.Forms.DialogResult.No)
                {
                    // A null item together with "" makes _AddCloudListItemAndSave store only the
                    // prompt flag.
                    this.Invoke(this.AddCloudListItemAndSaveDelegate, new object[] { null, !amsg.Checkbox, "" });
                }

            }
        }
        #region Event handlers
        /// <summary>
        /// Both link labels share this handler; the visible text of the clicked label is passed to
        /// the browser as the address.
        /// </summary>
        private void OnMainUrl(object sender, LinkLabelLinkClickedEventArgs e)
        {
          
            System.Diagnostics.Process.Start( "iexplore.exe", ((LinkLabel)sender).Text);
        }

        /// <summary>
        /// Opens the AD dialog in wizard mode on a new entry with a default name. Only OK adds the
        /// item and saves.
        /// </summary>
        private void OnAddADS(object sender, System.EventArgs e)
        {
            ADSConfiguration adc = new ADSConfiguration();
            adc.EnableWizardMode(true);

            MMCUserListItem ui = new MMCUserListItem();
            ui.DisplayName = GetString("ids_new_adorg");
            adc.ItemData = ui;

            if (adc.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                ADSTennantListItem ati = new ADSTennantListItem(adc.ItemData);
                m_list_ad.Items.Add(ati);

                SaveConfiguration();
            }
        }
        /// <summary>
        /// Edits the first selected AD entry. With no selection the index throws and the empty
        /// catch ignores the click. The save runs even when the dialog is cancelled.
        /// </summary>
        private void OnEditADS(object sender, System.EventArgs e)
        {
            try
            {
                ADSTennantListItem ati = (ADSTennantListItem)m_list_ad.SelectedItems[0];
                ADSConfiguration adc = new ADSConfiguration();
                adc.EnableWizardMode(false);
                adc.ItemData = ati.ItemData;

                if (adc.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ati.ItemData = adc.ItemData;
                }
                SaveConfiguration();
            }
            catch { }
        }
        /// <summary>
        /// Removes every selected AD entry and then writes the shortened list back.
        /// </summary>
        private void OnRemoveADS(object sender, System.EventArgs e)
        {
            foreach (ADSTennantListItem i in m_list_ad.SelectedItems)
            {
                m_list_ad.Items.Remove(i);
            }

            SaveConfiguration();
            UpdateMMCView();
        }

        /// <summary>
        /// Saving right after the click makes the new checkbox state persist.
        /// </summary>
        private void OnShowLOcal(object sender, System.EventArgs e)
        {
            SaveConfiguration();
            UpdateMMCView();
        }

        /// <summary>
        /// Same flow as OnAddADS for a cloud entry. It also refreshes the node for the new entry's
        /// UniqueId.
        /// </summary>
        private void OnAddCloud(object sender, System.EventArgs e)
        {
            O365Configuration o365 = new O365Configuration();
            o365.EnableWizardMode(true);

            MMCUserListItem ui = new MMCUserListItem();
            ui.DisplayName = GetString("ids_new_cloudorg");
            o365.ItemData = ui;

            if (o365.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                CloudTennantListItem cti = new CloudTennantListItem(o365.ItemData);
                m_list_cloud.Items.Add(cti);
                
                SaveConfiguration();
                UpdateMMCView(cti.ItemData.UniqueId);
            }
        }

        /// <summary>
        /// Unlike OnEditADS, this saves and refreshes only when the dialog ends with OK.
        /// </summary>
        private void OnEditCloud(object sender, System.EventArgs e)
        {
            try
            {
                CloudTennantListItem cti = (CloudTennantListItem)m_list_cloud.SelectedItems[0];
                O365Configuration o365 = new O365Configuration();
                o365.EnableWizardMode(false);
                o365.ItemData = cti.ItemData;

                if (o365.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    cti.ItemData = o365.ItemData;
                    SaveConfiguration();
                    UpdateMMCView(cti.ItemData.UniqueId);
                }
            }
            catch { }
        }

        private void OnRemoveCloud(object sender, System.EventArgs e)
        {
            foreach (CloudTennantListItem i in m_list_cloud.SelectedItems)
            {
                m_list_cloud.Items.Remove(i);
            }

            SaveConfiguration();
            UpdateMMCView();
        }

        /// <summary>
        /// Edit and remove need a selection, so both buttons are enabled only while at least one
        /// item is selected.
        /// </summary>
        private void OnADSelchange(object sender, System.EventArgs e)
        {
            if ((m_list_ad.SelectedItems.Count == 0) || (m_list_ad.Items.Count == 0))
            {
                m_edit_ad.Enabled = false;
                m_remove_ad.Enabled = false;
            }
            else
            {
                m_edit_ad.Enabled = true;
                m_remove_ad.Enabled = true;
            }
        }

        private void OnCloudSelchange(object sender, System.EventArgs e)
        {
            if ((m_list_cloud.SelectedItems.Count == 0) || (m_list_cloud.Items.Count == 0))
            {
                m_edit_cloud.Enabled = false;
                m_remove_cloud.Enabled = false;
            }
            else
            {
                m_edit_cloud.Enabled = true;
                m_remove_cloud.Enabled = true;
            }
        }

        /// <summary>
        /// A double-click edits the clicked entry through the same path as the edit button.
        /// </summary>
        private void OnAdDblClick(object sender, System.EventArgs e)
        {
            OnEditADS(sender, e);
        }

        private void OnCloudDblClick(object sender, System.EventArgs e)
        {
            OnEditCloud(sender, e);
        }

        #endregion

        /// <summary>
        /// Refreshes the whole root node. A null ScopeNode skips the refresh; a scope node of
        /// another type makes the cast throw.
        /// </summary>
        private void UpdateMMCView()
        {
            RootNode node = (RootNode)omview.ScopeNode;
            if (node != null)
            {
                node.RefreshByConfiguration(null);
            }
        }

        /// <summary>
        /// Refreshes the root node for one configuration id; the parameterless overload passes null
        /// instead.
        /// </summary>
        private void UpdateMMCView(string ConfigurationId)
        {
            RootNode node = (RootNode)omview.ScopeNode;
            if (node != null)
            {
                node.RefreshByConfiguration(ConfigurationId);
            }
        }

        #region Configuration save/load
        /// <summary>
        /// Fills both lists from the stored Configuration by entry type; entries of any other type
        /// are skipped. Items are appended without clearing, so this relies on running once on
        /// empty lists. A failure is logged and keeps whatever was added before it.
        /// </summary>
        void LoadConfiguration()
        {            
            try
            {                
                //
                // Load configuration object
                //
                Configuration cfg = new Configuration();
                cfg.Load();

                //
                // Set the first settings
                //
                m_show_local.Checked = cfg.ShowLogonDomainAsDefault;
                m_show_initialsetup = !cfg.HideInitialConfigurationMessage;

                foreach (MMCUserListItem i in cfg.UserListTennants)
                {
                    switch (i.Type)
                    {
                        case MMCUserEntryType.MMCUserEntryTypeADS:
                            {
                                ADSTennantListItem ai = new ADSTennantListItem(i);
                                m_list_ad.Items.Add(ai);
                                break;
                            }
                        case MMCUserEntryType.MMCUserEntryTypeO365:
                            {
                                CloudTennantListItem ci = new CloudTennantListItem(i);
                                m_list_cloud.Items.Add(ci);
                                break;
                            }
                    }
                }
                UpdateMMCView();
            }
            catch (Exception ex)
            {
                CsLog.Log("LoadConfiguration failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Builds a new Configuration from the checkbox, the prompt flag and every list item, with
        /// AD entries stored before cloud entries, saves it and refreshes the node. A failure is
        /// logged and the node is not refreshed.
        /// </summary>
        void SaveConfiguration()
        {
            try
            {
                Configuration cfg = new Configuration();
                cfg.ShowLogonDomainAsDefault = m_show_local.Checked;
                cfg.HideInitialConfigurationMessage = !m_show_initialsetup;

                foreach (ADSTennantListItem i in m_list_ad.Items)
                {
                    cfg.UserListTennants.Add(i.ItemData);
                }
                foreach (CloudTennantListItem i in m_list_cloud.Items)
                {
                    cfg.UserListTennants.Add(i.ItemData);
                }

                cfg.Save();
                UpdateMMCView();
            }
            catch (Exception ex)
            {
                CsLog.Log("SaveConfiguration failed: " + ex.Message);
            }
        }
        #endregion

        private void OnKeyDown(object sender, KeyEventArgs e)
        {

        }
    }
}
