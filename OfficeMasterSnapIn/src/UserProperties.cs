/*
 * Shows and edits the properties of one mail recipient, which can be a user, a contact or a public
 * folder. The recipient is either a directory object opened through Fadsi2 or, when an
 * O365Connection is supplied, a record read through the online connection's getters and written
 * with Set-* cmdlets. Each constructor prepares the directory objects and a CSSnapinHelper; OnLoad
 * then checks access, trims the tab pages for the item type and starts a BackgroundWorker. The
 * worker reads the values off the UI thread and hands each block over through ReportProgress;
 * loader_ProgressChanged fills the controls and loader_RunWorkerCompleted enables the dialog and
 * clears the modified state. Edits mark the dialog modified and set per-area flags, and OnApply
 * writes the fields back and then saves the extra settings gathered into the helper's value
 * collection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Resources;
using System.Text;
using System.DirectoryServices;
using System.Diagnostics;

using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading;
using System.Reflection;
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.OfficeMaster.Core;

namespace Microsoft.ManagementConsole.OfficeMaster
{
	/// <summary>
	/// Summary description for UserProperties.
	/// </summary>
	public class UserProperties : System.Windows.Forms.Form
	{
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button m_help;
        private System.Windows.Forms.Button m_apply;
        private System.Windows.Forms.Button m_cancel;
        private System.Windows.Forms.Button m_ok;

        /// <summary>
        /// Central helper for the edited object, built in either constructor. It is used afterwards
        /// for access checks, resource strings, combo box setup and the value collection that
        /// OnApply fills, saves and clears.
        /// </summary>
        private CSSnapinHelper m_snapinhelper = null;
        /// <summary>
        /// The recipient being edited in directory mode: the second constructor opens it by DN, the
        /// worker reads from it and OnApply writes to it. The first constructor only gives it
        /// credentials and domain controllers.
        /// </summary>
        Fadsi2 m_object = null;
        /// <summary>
        /// Passed to the helper along with m_groupobject; both receive the same credentials and
        /// domain controller list as m_object.
        /// </summary>
        Fadsi2 m_globalobject = null;
        Fadsi2 m_groupobject = null;
        /// <summary>
        /// Set only when a non-empty local configuration path is given; it selects the helper
        /// overload that reads settings from that path instead of through m_globalobject.
        /// </summary>
        private Microsoft.ManagementConsole.OfficeMaster.Core.ConfigurationPath m_localConfig = null;
        /// <summary>
        /// True from construction until loader_RunWorkerCompleted. OnChangeUsp and OnPolicyClick
        /// return early while it is set, so values placed in the controls during loading are not
        /// treated as user edits.
        /// </summary>
        private bool        m_init;
        /// <summary>
        /// Set in OnLoad from CheckReadOnly, in directory mode only; when true, loading ends with
        /// DisableAll.
        /// </summary>
        private bool        m_readonly;
        /// <summary>
        /// Passed to the CSSnapinHelper constructors that work over m_globalobject.
        /// </summary>
        private bool        m_domain_node;

        /// <summary>
        /// Set in OnLoad from CheckBaseNode. When true, the title is not built from the object, the
        /// OM tab is disabled after loading and OnApply does not store the value collection.
        /// </summary>
        private bool        m_noaccess;
        /// <summary>
        /// Change flags for the areas that OnApply writes only when they were edited; ResetModified
        /// clears all three together with the Apply button.
        /// </summary>
        private bool        m_policy_changed;
        private bool        m_memberof_changed;
        private bool        m_proxy_changed;

        private System.Windows.Forms.TabControl m_main_tab;
        private System.Windows.Forms.TabPage m_tab_general;
        private System.Windows.Forms.TabPage m_tab_user_info;
        private System.Windows.Forms.TabPage m_tab_phone;
        private System.Windows.Forms.TabPage m_tab_memberof;
        private System.Windows.Forms.TabPage m_tab_proxy;
        private System.Windows.Forms.TabPage m_tab_om;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TextBox m_displayName;
        private System.Windows.Forms.TextBox m_mailNickname;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox m_msExchHideFromAddressLists;
        private System.Windows.Forms.PictureBox m_icon;
        private System.Windows.Forms.TextBox m_initials;
        private System.Windows.Forms.TextBox m_givenName;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox m_info;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox m_wWWHomePage;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox m_displayNamePrintable;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox m_name;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox m_sn;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox m_streetAddress;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox m_mobile;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox m_homePhone;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox m_facsimileTelephoneNumber;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox m_pager;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox m_telephoneNumber;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox m_co;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox m_postalCode;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox m_st;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox m_l;
        private System.Windows.Forms.ListView m_list_memberOf;
        private System.Windows.Forms.ToolStrip m_modify_strip;
        private System.Windows.Forms.ToolStripButton m_memberOf_add;
        private System.Windows.Forms.ToolStripButton m_memberOf_remove;
        private System.Windows.Forms.ColumnHeader m_member_of_col1;
        private System.Windows.Forms.ColumnHeader m_member_of_col2;
        private System.Windows.Forms.ToolStrip m_addresses_strip;
        private System.Windows.Forms.ToolStripButton m_address_add;
        private System.Windows.Forms.ToolStripButton m_address_edit;
        private System.Windows.Forms.ToolStripButton m_address_remove;
        private System.Windows.Forms.ToolStripButton m_address_reply;
        private System.Windows.Forms.ListView m_list_proxyAddresses;
        private System.Windows.Forms.ColumnHeader m_list_address_col;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.CheckBox m_recip_policy;
        private System.Windows.Forms.Button m_brs_usp;
        private fenrilin.SnapInCombobox m_usp;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label m_version;
        private System.Windows.Forms.Button m_details;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox1;
        private fenrilin.SnapInCombobox m_sit;
        private System.Windows.Forms.Label label27;
        private fenrilin.SnapInCombobox m_cvt;
        private System.Windows.Forms.Label label26;
        private fenrilin.SnapInCombobox m_stx;
        private System.Windows.Forms.Label label25;
        private fenrilin.SnapInCombobox m_sid;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label29;
        private fenrilin.SnapInCombobox m_tkd;
        private fenrilin.SnapInCombobox m_bco;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label33;
        private fenrilin.SnapInCombobox m_vpr;
        private fenrilin.SnapInCombobox m_vlg;
        private System.Windows.Forms.Label label32;
        private fenrilin.SnapInCombobox m_sms;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.TextBox m_vpn;
		/// <summary>
		/// Distinguished names of groups removed on the member-of tab since the last apply; OnApply
		/// passes them as the removal list and then empties it.
		/// </summary>
		private System.Collections.ArrayList m_removeof_list;
        private System.Windows.Forms.TextBox m_targetAddress;
        private System.Windows.Forms.Label m_label_targetAddress;
        /// <summary>
        /// Masked placeholder kept in the PIN box whenever the box does not have focus, so the
        /// stored PIN is never shown; OnChangedPin ignores this exact text.
        /// </summary>
        private string      m_default_pin = "##########";
        private ADListItemType m_itemtype;
        /// <summary>
        /// PIN value that OnApply stores under "VPN". It is loaded from the helper, replaced on
        /// each typed change, emptied by the reset button, and written as "~D" when empty.
        /// </summary>
        private string      m_vpn_copy = "";
        /// <summary>
        /// Identity passed to the online getters in the worker and to every Set-* call in OnApply.
        /// </summary>
        private string      m_ews_address = "";
        /// <summary>
        /// Null in directory mode; nearly every branch in this class tests it to choose between the
        /// directory path and the online path.
        /// </summary>
        private O365Connection  m_o365 = null;
        /// <summary>
        /// Display name or DN given to the constructor; in online mode it becomes the window title.
        /// </summary>
        private string      m_parent_display = "";
        private System.Windows.Forms.Label m_label_wait;
        private System.Windows.Forms.Panel m_panel_info;
        private System.Windows.Forms.ProgressBar m_info_progress;
        private System.Windows.Forms.Label m_label_info;
        /// <summary>
        /// Created in OnLoad; OnCancel waits for it to finish before closing.
        /// </summary>
        private System.ComponentModel.BackgroundWorker m_worker;
        private System.Windows.Forms.CheckBox m_vpp;
        private System.Windows.Forms.Button m_reset_pin;
        private ToolStripButton m_convert_address;

        /// <summary>
        /// Logon data reused for the browse dialogs; the second constructor builds it from the
        /// plain user name, password and domain controller list.
        /// </summary>
        private SnapInLogonCredentials  m_credentials = null;
        /// <summary>
        /// Name and header text of the ListView group that holds every address for which
        /// IsGraphSmtpAddress is true, whatever its type.
        /// </summary>
        public const string CLOUD_ADDRESS = "OfficeMaster Cloud";

		/// <summary>
		/// Constructor for objects reached through the online connection. It takes the directory
		/// credentials, the connection and the EWS credentials from its arguments and creates three
		/// Fadsi2 objects without opening any of them. It then builds the helper for Address,
		/// either over m_globalobject or over a local configuration path. o365credentials must not
		/// be null, because its members are read unconditionally.
		/// </summary>
		public UserProperties(string Displayname, string Address, O365ListItemType Type, string LocalConfigPath, bool DomainNode, SnapInLogonCredentials o365credentials, EWSCredentials ewscredentials, StringCollection DC)
		{
            // The wait cursor stays until loader_RunWorkerCompleted restores the default.
            this.Cursor = Cursors.WaitCursor;
			InitializeComponent();
            m_credentials = o365credentials;
            // The enum cast converts by underlying value, so it is correct only while
            // O365ListItemType and ADListItemType give the same numbers to corresponding members.
            m_itemtype = (ADListItemType) Type;

            m_parent_display = Displayname;
            m_init = true;
            m_readonly = false;
            m_noaccess = false;
            m_policy_changed = false;
            m_memberof_changed = false;
            m_proxy_changed = false;
            m_object = new Fadsi2();
            m_globalobject = new Fadsi2();
            m_groupobject = new Fadsi2();

            m_ews_address = Address;

            // Credentials and the domain controller list are applied only when a user name is
            // present; otherwise the three objects are left as created.
            if (o365credentials.ADSUsername != null && o365credentials.ADSUsername.Length > 0)
            {
                m_object.SetCredentials(o365credentials.ADSUsername, o365credentials.ADSPassword);
                m_globalobject.SetCredentials(o365credentials.ADSUsername, o365credentials.ADSPassword);
                m_groupobject.SetCredentials(o365credentials.ADSUsername, o365credentials.ADSPassword);
                m_object.SetDomainControllers(DC);
                m_globalobject.SetDomainControllers(DC);
                m_groupobject.SetDomainControllers(DC);
            }
            m_domain_node = DomainNode;

            // Whether this is null decides every later choice between the directory branch and the
            // online branch.
            m_o365 = o365credentials.O365ServerConnection;

            // An empty path selects the helper that reads settings through m_globalobject and the
            // domain-node flag; any other value is opened as a ConfigurationPath.
            if (LocalConfigPath == "")
            {
                m_snapinhelper = new CSSnapinHelper(
                    CSUserSnapInType.SnapInTypeUser,
                    Address,
                    m_globalobject,
                    m_domain_node,
                    m_o365,
                    ewscredentials);
            }
            else
            {
                m_localConfig = new Microsoft.ManagementConsole.OfficeMaster.Core.ConfigurationPath(LocalConfigPath);
                m_snapinhelper = new CSSnapinHelper(
                    CSUserSnapInType.SnapInTypeUser,
                    Address,
                    m_localConfig,
                    m_o365,
                    ewscredentials);
            }

            // Resource names the helper uses for its tips on global and group defaults; the third
            // name is left empty.
            m_snapinhelper.SetTipInfosResNames("ids_globaldefault", "ids_groupdefault", "");

            // Provisional text; OnLoad replaces it with the assembly file version or with the
            // no-access message.
            m_version.Text = m_snapinhelper.GetVersion();

            // Created here because OnRemoveMemberOf, GetRemoveOfList and OnApply use it without a
            // null check.
            m_removeof_list = new ArrayList();
        }

        /// <summary>
        /// Constructor for a directory object named by DN. It records the plain credentials in a
        /// new SnapInLogonCredentials for the browse dialogs and logs the DN in two readable forms.
        /// It then opens the object and builds the helper over the three Fadsi2 objects or over a
        /// local configuration path.
        /// </summary>
        public UserProperties(string DN, ADListItemType Type, string LocalConfigPath, bool DomainNode, string Username, string Password, StringCollection DC)
		{
			InitializeComponent();
            m_itemtype = Type;
            m_parent_display = DN;
            m_init = true;
            m_readonly = false;
            m_noaccess = false;
            m_policy_changed = false;
            m_memberof_changed = false;
            m_proxy_changed = false;
            m_object = new Fadsi2();
            m_globalobject = new Fadsi2();
            m_groupobject = new Fadsi2();
            m_credentials = new SnapInLogonCredentials();
            m_credentials.ADSDCList = DC;
            m_credentials.ADSPassword = Password;
            m_credentials.ADSUsername = Username;
            // Port 0 is passed unchanged to ADsBrowser in OnBrowseUsp and OnAddMemberOf.
            m_credentials.ADSPort = 0;


            // Diagnostic rendering of the DN as its bytes in the system default code page, in hex:
            // "CN=A" gives "x43 x4E x3D x41". hex2 writes each character followed by three spaces,
            // four columns per character, so single-byte characters line up under their hex tokens
            // in the log.
            string hex = System.BitConverter.ToString(System.Text.Encoding.Default.GetBytes(DN));
            string hex2 = "";
            hex = "x" + hex.Replace("-", " x");
            for (int p = 0; p < DN.Length; p++)
            {
                hex2 = hex2 + DN[p].ToString() + "   ";
            }
            CsLog.Log(string.Format("UserPropertiesDialog: Loading parameters:"));
            CsLog.Log(string.Format("UserPropertiesDialog: DN                 : {0}", DN));
            CsLog.Log(string.Format("UserPropertiesDialog: DN (Hex)           : {0}", hex));
            CsLog.Log(string.Format("                                         : {0}", hex2));
            CsLog.Log(string.Format("UserPropertiesDialog: Local Configuration: {0}", LocalConfigPath));

            if (Username != null && Username.Length > 0)
            {
                m_object.SetCredentials(Username, Password);
                m_globalobject.SetCredentials(Username, Password);
                m_groupobject.SetCredentials(Username, Password);
                m_object.SetDomainControllers(DC);
                m_globalobject.SetDomainControllers(DC);
                m_groupobject.SetDomainControllers(DC);
            }
            // The object is opened before the helper is built, because both helper overloads below
            // receive m_object.
            m_object.OpenObject(DN); 
            m_domain_node = DomainNode;
            // Same choice as in the other constructor, but these overloads also receive
            // m_groupobject and the opened m_object.
            if (LocalConfigPath == "")
            {
                m_snapinhelper = new CSSnapinHelper(
                    CSUserSnapInType.SnapInTypeUser,
                    DN,
                    m_globalobject, 
                    m_groupobject, 
                    m_object, 
                    m_domain_node);
            }
            else
            {
                m_localConfig = new Microsoft.ManagementConsole.OfficeMaster.Core.ConfigurationPath(LocalConfigPath);
                m_snapinhelper = new CSSnapinHelper(
                    CSUserSnapInType.SnapInTypeUser,
                    DN, 
                    m_localConfig, 
                    m_groupobject, 
                    m_object);
            }

            m_snapinhelper.SetTipInfosResNames("ids_globaldefault", "ids_groupdefault", "");

            m_version.Text = m_snapinhelper.GetVersion();

            m_removeof_list = new ArrayList();
		}

		/// <summary>
		/// Disposes the designer's component container and then runs the base form cleanup.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Form Load handler and second stage of initialization. It creates and starts the
        /// background load and only then adjusts the icon, tab pages and title. It ends by
        /// disabling OK, Apply and Help until loading completes.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            // display address name information first for MS-Online Objects :
            string displayName = this.m_parent_display;
            CsLog.Log(string.Format("UserPropertiesDialog: Opening Dialog."));
            // In directory mode the object's cn replaces the passed-in name. The name is only
            // logged here, because the title below is built from displayName or cn read again.
            if (this.m_o365 == null)
            {
                displayName = m_snapinhelper.GetObjectValue("cn");
                CsLog.Log(string.Format("UserPropertiesDialog: {0}.", displayName));
            }
 
            // A fresh worker for each load that reports progress. ProgressChanged and
            // RunWorkerCompleted are raised on the UI thread that calls RunWorkerAsync, and DoWork
            // runs on a pool thread.
            this.m_worker = new System.ComponentModel.BackgroundWorker();
            this.m_worker.WorkerReportsProgress = true;
            this.m_worker.WorkerSupportsCancellation = true;


            this.m_worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.loader_ProgressChanged);
            this.m_worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.loader_RunWorkerCompleted);
            this.m_worker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.loader_DoWork);

            // Inputs for the worker; DoWork reads the object, helper, item type and address from
            // this argument.
            WorkerParam param = new WorkerParam();
            param.adsObject = m_object;
            param.snapinHelper = m_snapinhelper;
            param.itemType = m_itemtype;
            param.EwsAddress = m_ews_address;
            param.NoAccess = m_noaccess;

            // The info panel shows the first stage text, and the tab control stays disabled until
            // loader_RunWorkerCompleted enables it and hides the panel.
            m_label_info.Text = GetResourceString("ids_info_object");
            m_main_tab.Enabled = false;
            m_label_wait.Text = GetResourceString("ids_param_wait");

            // read access to object node?
            if (m_snapinhelper.CheckBaseNode() == true)
            {
                m_noaccess = false;
            }
            else
            {
                m_noaccess = true;
            }

            // Write access is checked only in directory mode; online mode leaves m_readonly false.
            if (this.m_o365 == null)
            {
                //write acess to object node?
                if (m_snapinhelper.CheckReadOnly() == true)
                {
                    m_readonly = false;
                }
                else
                {
                    m_readonly = true;
                }
            }

            // Empties the helper's pending value collection before loading; OnApply fills the
            // collection and clears it again after saving.
            m_snapinhelper.DeleteCollection();
            m_worker.RunWorkerAsync(param);
            // Overwrites the version label with the file version of the executing assembly.
            FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            m_version.Text =  "Version " + myFileVersionInfo.FileVersion.ToString();
            // Contacts lose the member-of tab, and in online mode also the OM tab. Public folders
            // lose the user-information and phone tabs, and in online mode also the OM tab. The
            // worker matches this: online contacts and folders never report OM values, and
            // directory public folders skip the name and phone blocks.
            if (m_itemtype == ADListItemType.ADListItemTypeContact)
            {
                CsLog.Log(string.Format("UserPropertiesDialog: Item is contact."));
                Icon = Properties.Resources.ContactIcon;
                m_icon.Image = Properties.Resources.contact_ico_big;
                if (m_o365 != null)
                {
                    m_main_tab.TabPages.Remove(m_tab_om);
                }
                m_main_tab.TabPages.Remove(m_tab_memberof);
                // The same tab layout settings apply in every branch; Update repaints after the
                // removals.
                m_main_tab.Padding = new System.Drawing.Point(15, 3);
                m_main_tab.Multiline = true;
                m_main_tab.SizeMode = TabSizeMode.FillToRight;
                m_main_tab.Update();
            }
            else if (m_itemtype == ADListItemType.ADListItemTypePublicFolder)
            {
                CsLog.Log(string.Format("UserPropertiesDialog: Item is public folder."));
                Icon = Properties.Resources.PublicFolder;
                m_icon.Image = Properties.Resources.public_folder_big;

                m_main_tab.TabPages.Remove(m_tab_user_info);
                m_main_tab.TabPages.Remove(m_tab_phone);
                if (m_o365 != null)
                {
                    m_main_tab.TabPages.Remove(m_tab_om);
                }
                m_main_tab.Padding = new System.Drawing.Point(15, 3);
                m_main_tab.Multiline = true;
                m_main_tab.SizeMode = TabSizeMode.FillToRight;
                m_main_tab.Update();
            }
            else
            {
                m_main_tab.Padding = new System.Drawing.Point(15, 3);
                m_main_tab.Multiline = true;
                m_main_tab.SizeMode = TabSizeMode.FillToRight;
                m_main_tab.Update();
            }

            // The title comes from the ids_prop_format pattern. In directory mode it uses
            // displayName, falling back to cn when that is empty; online it uses the name passed
            // to the constructor. Without base-node access the title is left unchanged and the
            // version label shows the resource message instead.
            if (m_noaccess == false)
            {
                CsLog.Log(string.Format("UserPropertiesDialog: Read access is granted."));
                string formatString = m_snapinhelper.GetResourceString("ids_prop_format");
                // display address name information first for MS-Online Objects :
                if (this.m_o365 == null)
                {
                    string title = m_snapinhelper.GetAdsiObject().GetAttribute("displayName");
                    if (title == "")
                    {
                        title = m_snapinhelper.GetAdsiObject().GetAttribute("cn");
                    }
                    this.Text = String.Format(formatString, title);
                }
                else
                {
                    this.Text = String.Format(formatString, displayName);
                }
            }
            else
            {
                m_version.Text = GetResourceString("ids_basenode_not_available");
            }

            // The convert button stays off unless the helper reports that Graph handling is
            // required; UpdateProxyPrimary never enables it in that case either.
            if (m_snapinhelper.MSGraphIsRequired() == false)
            {
                m_convert_address.Enabled = false;
            }

            // OK, Apply and Help stay disabled while loading. Completion re-enables OK and Help,
            // and Apply returns only through SetModified.
            m_ok.Enabled = false;
            m_apply.Enabled = false;
            m_help.Enabled = false;
        }

        /// <summary>
        /// Background half of the load. It reads the values for the item type and reports each
        /// block as a separate object with a fixed percentage: basic 10, general 20, phone 30,
        /// member-of 40, proxy 50, OM 60, and 70 for an access failure. Any exception thrown here
        /// ends the worker and arrives in loader_RunWorkerCompleted as e.Error, which disables the
        /// controls.
        /// </summary>
        private void loader_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            WorkerParam param = (WorkerParam)e.Argument;

            if (param.NoAccess == false)
            {
                // The directory branch. Like the online calls below, this test reads the m_o365
                // field rather than the worker argument.
                if (this.m_o365 == null)
                {
                    UserBasicParam basicparam = new UserBasicParam();

                    // The first three values are read with GetAttributeRefreshed and the rest with
                    // GetAttribute on the same object.
                    basicparam.DisplayName = param.adsObject.GetAttributeRefreshed("displayName");
                    basicparam.MailNickname = param.adsObject.GetAttributeRefreshed("mailNickname");
                    basicparam.ExchHideFromAddressLists = param.adsObject.GetBooleanAttribute("msExchHideFromAddressLists");

                    CsLog.Log(string.Format("UserPropertiesDialog: Displayname : {0}", basicparam.DisplayName));
                    CsLog.Log(string.Format("UserPropertiesDialog: MailNickname: {0}", basicparam.MailNickname));
                    CsLog.Log(string.Format("UserPropertiesDialog: HideFromList: {0}", basicparam.ExchHideFromAddressLists.ToString()));

                    // Only contacts carry a target address; for other types TargetAddress keeps
                    // the UserBasicParam default.
                    if (param.itemType == ADListItemType.ADListItemTypeContact)
                    {
                        basicparam.TargetAddress = param.adsObject.GetAttribute("targetAddress");
                    }
					// Every block is a new object, so the UI thread reading it later never shares
					// an instance with the reads that follow on this thread.
					worker.ReportProgress(10, (UserBasicParam)basicparam);

					// Directory public folders skip the name and phone blocks; OnLoad has already
					// removed their tabs.
					if (param.itemType != ADListItemType.ADListItemTypePublicFolder)
					{
						// general name attributes
						UserGeneralParam generalparam = new UserGeneralParam();
						generalparam.GivenName = param.adsObject.GetAttribute("givenName");
						generalparam.Sn = param.adsObject.GetAttribute("sn");
						generalparam.Initials = param.adsObject.GetAttribute("initials");
						generalparam.Name = param.adsObject.GetAttribute("name");
						generalparam.DisplayNamePrintable = param.adsObject.GetAttribute("displayNamePrintable");
						generalparam.WWHomePage = param.adsObject.GetAttribute("wWWHomePage");
						generalparam.Info = param.adsObject.GetAttribute("info");
						worker.ReportProgress(20, (UserGeneralParam)generalparam);

						// general phone attributes
						UserPhoneParam phoneparam = new UserPhoneParam();
						phoneparam.StreetAddress = param.adsObject.GetAttribute("streetAddress");
						phoneparam.L = param.adsObject.GetAttribute("l");
						phoneparam.St = param.adsObject.GetAttribute("st");
						phoneparam.PostalCode = param.adsObject.GetAttribute("postalCode");
						phoneparam.Co = param.adsObject.GetAttribute("co");
						phoneparam.TelephoneNumber = param.adsObject.GetAttribute("telephoneNumber");
						phoneparam.Pager = param.adsObject.GetAttribute("pager");
						phoneparam.FacsimileTelephoneNumber = param.adsObject.GetAttribute("facsimileTelephoneNumber");
						phoneparam.HomePhone = param.adsObject.GetAttribute("homePhone");
						phoneparam.Mobile = param.adsObject.GetAttribute("mobile");
						worker.ReportProgress(30, (UserPhoneParam)phoneparam);
					}

                    // memberOf attribute
                    UserMemberOfParam memberofparam = new UserMemberOfParam();
                    // The array may be null or empty; SetMemberOf returns early in both cases.
                    memberofparam.MemberOf = param.adsObject.GetMultiValueAttributes("memberOf");
                    worker.ReportProgress(40, (UserMemberOfParam)memberofparam);

                    // proxy addresses
                    CsLog.Log(string.Format("UserPropertiesDialog: Getting 'E-Mail Addresses'."));
                    UserProxyParam proxyparam = new UserProxyParam();
                    // The log lines read Length, so a null result from either multi-value read
                    // would throw and end the load with e.Error.
                    proxyparam.ProxyAddresses = param.adsObject.GetMultiValueAttributes("proxyaddresses");
                    CsLog.Log(string.Format("UserPropertiesDialog: 'E-Mail Addresses' loaded. (Count: {0})", proxyparam.ProxyAddresses.Length));
                    proxyparam.IncludedPolicies = param.adsObject.GetMultiValueAttributes("msExchPoliciesIncluded");
                    CsLog.Log(string.Format("UserPropertiesDialog: 'RUS policies' loaded. (Count: {0})", proxyparam.IncludedPolicies.Length));
                    worker.ReportProgress(50, (UserProxyParam)proxyparam);

                    // office master params
                    CsLog.Log(string.Format("UserPropertiesDialog: Set OfficeMaster values in progress..."));
                    // Directory mode reports the OM block without reloading any cache; the UI
                    // handler then initializes those controls from the helper.
                    UserOMParam omparam = new UserOMParam();
                    omparam.CacheReloaded = false;
                    worker.ReportProgress(60, (UserOMParam)omparam);
                }
                else
                {
                    // basic attributes
                    UserBasicParam basicparam = new UserBasicParam();
                    // Online user: both the user record and the mailbox record must be found. Each
                    // Members[...].Value.ToString() call throws if the member is missing or its
                    // value is null, which ends the load with e.Error. Only CountryOrRegion is
                    // guarded, and a failure there leaves Co at its default.
                    if (param.itemType == ADListItemType.ADListItemTypeUser)
                    {
                        System.Management.Automation.PSObject o365user = m_o365.GetUserInfo(param.EwsAddress);
                        System.Management.Automation.PSObject o365mbox = m_o365.GetMailboxInfo(param.EwsAddress);
                        if (o365user != null && o365mbox != null)
                        {
                            basicparam.DisplayName = o365user.Members["DisplayName"].Value.ToString();
                            basicparam.MailNickname = o365mbox.Members["Alias"].Value.ToString();
                            // The cast requires the member to hold a boolean.
                            basicparam.ExchHideFromAddressLists = (bool)o365mbox.Members["HiddenFromAddressListsEnabled"].Value;

                            CsLog.Log(string.Format("UserPropertiesDialog: Displayname : {0}", basicparam.DisplayName));
                            CsLog.Log(string.Format("UserPropertiesDialog: MailNickname: {0}", basicparam.MailNickname));
                            CsLog.Log(string.Format("UserPropertiesDialog: HideFromList: {0}", basicparam.ExchHideFromAddressLists.ToString()));

                            worker.ReportProgress(10, (UserBasicParam)basicparam);

                            // general name attributes
                            UserGeneralParam generalparam = new UserGeneralParam();
                            generalparam.GivenName = o365user.Members["FirstName"].Value.ToString();
                            generalparam.Sn = o365user.Members["LastName"].Value.ToString();
                            generalparam.Initials = o365user.Members["Initials"].Value.ToString();
                            generalparam.Name = o365user.Members["Name"].Value.ToString();
                            // The printable name is filled from the same DisplayName member as the
                            // display name.
                            generalparam.DisplayNamePrintable = o365user.Members["DisplayName"].Value.ToString();
                            generalparam.WWHomePage = o365user.Members["Webpage"].Value.ToString();
                            generalparam.Info = o365user.Members["Notes"].Value.ToString();

                            worker.ReportProgress(20, (UserGeneralParam)generalparam);

                            // general phone attributes
                            UserPhoneParam phoneparam = new UserPhoneParam();
                            phoneparam.StreetAddress = o365user.Members["StreetAddress"].Value.ToString();
                            phoneparam.L = o365user.Members["City"].Value.ToString();
                            phoneparam.St = o365user.Members["StateOrProvince"].Value.ToString();
                            phoneparam.PostalCode = o365user.Members["PostalCode"].Value.ToString();
                            try
                            {
                                phoneparam.Co = o365user.Members["CountryOrRegion"].Value.ToString();
                            }
                            catch { }

                            phoneparam.TelephoneNumber = o365user.Members["Phone"].Value.ToString();
                            phoneparam.Pager = o365user.Members["Pager"].Value.ToString();
                            phoneparam.FacsimileTelephoneNumber = o365user.Members["Fax"].Value.ToString();
                            phoneparam.HomePhone = o365user.Members["HomePhone"].Value.ToString();
                            phoneparam.Mobile = o365user.Members["MobilePhone"].Value.ToString();

                            worker.ReportProgress(30, (UserPhoneParam)phoneparam);

                            // MemberOf is not supported in MS Online
                            UserMemberOfParam memberofparam = new UserMemberOfParam();
                            worker.ReportProgress(40, (UserMemberOfParam)memberofparam);

                            // proxy addresses
                            CsLog.Log(string.Format("UserPropertiesDialog: Getting 'E-Mail Addresses'."));
                            UserProxyParam proxyparam = new UserProxyParam();
                            // The connection converts the EmailAddresses member into a string
                            // array. No policy list is read online, and the UI handler does not
                            // call SetProxyUpdate in this mode.
                            proxyparam.ProxyAddresses = m_o365.GetMultivalueAttribute(o365mbox.Members["EmailAddresses"].Value, "");
                            CsLog.Log(string.Format("UserPropertiesDialog: 'E-Mail Addresses' loaded. (Count: {0})", proxyparam.ProxyAddresses.Length));
                            worker.ReportProgress(50, (UserProxyParam)proxyparam);

                            // office master params

                            CsLog.Log(string.Format("UserPropertiesDialog: Set OfficeMaster values in progress..."));
                            UserOMParam omparam = new UserOMParam();
                            // Reloads the helper's EWS cache on this thread before the OM block is
                            // reported, so the controls initialized in the UI handler read the
                            // reloaded values.
                            param.snapinHelper.ReloadEWSCache();
                            omparam.CacheReloaded = true;
                            worker.ReportProgress(60, (UserOMParam)omparam);
                        }
                        else
                        {
                            CsLog.Log(string.Format("UserPropertiesDialog: Disabling all controls. An unexpected error occurred."));
                            if (o365user == null)
                            {
                                CsLog.Log(string.Format("UserPropertiesDialog: The user properties could not been read."));
                            }
                            if (o365mbox == null)
                            {
                                CsLog.Log(string.Format("UserPropertiesDialog: The mailbox properties could not been read."));
                            }
                            // A missing record counts as critical: the UI handler disables
                            // everything, closes the dialog with Cancel and shows the error
                            // message.
                            UserAccessLevel acclevel = new UserAccessLevel();
                            acclevel.Access = false;
                            acclevel.CriticalAccessLevel = true;
                            worker.ReportProgress(70, (UserAccessLevel)acclevel);
                        }
                    }
                    else if (param.itemType == ADListItemType.ADListItemTypeContact)
                    {
                        // Online contact: works like the user branch and also reads
                        // ExternalEmailAddress as the target address. No OM block is reported, so
                        // InitializeOMControls never runs for online contacts.
                        System.Management.Automation.PSObject o365user = m_o365.GetContactInfo(param.EwsAddress);
                        System.Management.Automation.PSObject o365mbox = m_o365.GetMailContactInfo(param.EwsAddress);
                        if (o365user != null && o365mbox != null)
                        {
                            basicparam.DisplayName = o365user.Members["DisplayName"].Value.ToString();
                            basicparam.MailNickname = o365mbox.Members["Alias"].Value.ToString();
                            basicparam.TargetAddress = o365mbox.Members["ExternalEmailAddress"].Value.ToString();
                            basicparam.ExchHideFromAddressLists = (bool)o365mbox.Members["HiddenFromAddressListsEnabled"].Value;

                            CsLog.Log(string.Format("UserPropertiesDialog: Displayname : {0}", basicparam.DisplayName));
                            CsLog.Log(string.Format("UserPropertiesDialog: MailNickname: {0}", basicparam.MailNickname));
                            CsLog.Log(string.Format("UserPropertiesDialog: HideFromList: {0}", basicparam.ExchHideFromAddressLists.ToString()));

                            worker.ReportProgress(10, (UserBasicParam)basicparam);

                            // general name attributes
                            UserGeneralParam generalparam = new UserGeneralParam();
                            generalparam.GivenName = o365user.Members["FirstName"].Value.ToString();
                            generalparam.Sn = o365user.Members["LastName"].Value.ToString();
                            generalparam.Initials = o365user.Members["Initials"].Value.ToString();
                            generalparam.Name = o365user.Members["Name"].Value.ToString();
                            generalparam.DisplayNamePrintable = o365user.Members["DisplayName"].Value.ToString();
                            generalparam.WWHomePage = o365user.Members["Webpage"].Value.ToString();
                            generalparam.Info = o365user.Members["Notes"].Value.ToString();

                            worker.ReportProgress(20, (UserGeneralParam)generalparam);

                            // general phone attributes
                            UserPhoneParam phoneparam = new UserPhoneParam();
                            phoneparam.StreetAddress = o365user.Members["StreetAddress"].Value.ToString();
                            phoneparam.L = o365user.Members["City"].Value.ToString();
                            phoneparam.St = o365user.Members["StateOrProvince"].Value.ToString();
                            phoneparam.PostalCode = o365user.Members["PostalCode"].Value.ToString();
                            try
                            {
                                phoneparam.Co = o365user.Members["CountryOrRegion"].Value.ToString();
                            }
                            catch { }

                            phoneparam.TelephoneNumber = o365user.Members["Phone"].Value.ToString();
                            phoneparam.Pager = o365user.Members["Pager"].Value.ToString();
                            phoneparam.FacsimileTelephoneNumber = o365user.Members["Fax"].Value.ToString();
                            phoneparam.HomePhone = o365user.Members["HomePhone"].Value.ToString();
                            phoneparam.Mobile = o365user.Members["MobilePhone"].Value.ToString();

                            worker.ReportProgress(30, (UserPhoneParam)phoneparam);

                            // MemberOf is not supported in MS Online
                            UserMemberOfParam memberofparam = new UserMemberOfParam();
                            worker.ReportProgress(40, (UserMemberOfParam)memberofparam);

                            // proxy addresses
                            CsLog.Log(string.Format("UserPropertiesDialog: Getting 'E-Mail Addresses'."));
                            UserProxyParam proxyparam = new UserProxyParam();
                            proxyparam.ProxyAddresses = m_o365.GetMultivalueAttribute(o365mbox.Members["EmailAddresses"].Value, "");
                            CsLog.Log(string.Format("UserPropertiesDialog: 'E-Mail Addresses' loaded. (Count: {0})", proxyparam.ProxyAddresses.Length));
                            worker.ReportProgress(50, (UserProxyParam)proxyparam);

                            CsLog.Log(string.Format("UserPropertiesDialog: OfficeMaster properties are not available as contact item."));
                        }
                        else
                        {
                            CsLog.Log(string.Format("UserPropertiesDialog: Disabling all controls. An unexpected error occurred."));
                            if (o365user == null)
                            {
                                CsLog.Log(string.Format("UserPropertiesDialog: The contact properties could not been read."));
                            }
                            if (o365mbox == null)
                            {
                                CsLog.Log(string.Format("UserPropertiesDialog: The mail contact properties could not been read."));
                            }
                            UserAccessLevel acclevel = new UserAccessLevel();
                            acclevel.Access = false;
                            acclevel.CriticalAccessLevel = true;
                            worker.ReportProgress(70, (UserAccessLevel)acclevel);
                        }
                    }
                    else if (param.itemType == ADListItemType.ADListItemTypePublicFolder)
                    {
                        // Online public folder: a single record supplies the basic fields and the
                        // addresses; no name, phone or OM blocks are reported.
                        System.Management.Automation.PSObject o365public = m_o365.GetPublicFolderInfo(param.EwsAddress);
                        if (o365public != null)
                        {
                            basicparam.DisplayName = o365public.Members["DisplayName"].Value.ToString();
                            basicparam.MailNickname = o365public.Members["Alias"].Value.ToString();
                            basicparam.ExchHideFromAddressLists = (bool)o365public.Members["HiddenFromAddressListsEnabled"].Value;

                            CsLog.Log(string.Format("UserPropertiesDialog: Displayname : {0}", basicparam.DisplayName));
                            CsLog.Log(string.Format("UserPropertiesDialog: MailNickname: {0}", basicparam.MailNickname));
                            CsLog.Log(string.Format("UserPropertiesDialog: HideFromList: {0}", basicparam.ExchHideFromAddressLists.ToString()));

                            worker.ReportProgress(10, (UserBasicParam)basicparam);

                            // MemberOf is not supported in MS Online
                            UserMemberOfParam memberofparam = new UserMemberOfParam();
                            worker.ReportProgress(40, (UserMemberOfParam)memberofparam);

                            // proxy addresses
                            CsLog.Log(string.Format("UserPropertiesDialog: Getting 'E-Mail Addresses'."));
                            UserProxyParam proxyparam = new UserProxyParam();
                            proxyparam.ProxyAddresses = m_o365.GetMultivalueAttribute(o365public.Members["EmailAddresses"].Value, "");
                            CsLog.Log(string.Format("UserPropertiesDialog: 'E-Mail Addresses' loaded. (Count: {0})", proxyparam.ProxyAddresses.Length));
                            worker.ReportProgress(50, (UserProxyParam)proxyparam);

                            CsLog.Log(string.Format("UserPropertiesDialog: OfficeMaster properties are not available as public folder item."));
                        }
                        else
                        {
                            CsLog.Log(string.Format("UserPropertiesDialog: Disabling all controls. An unexpected error occurred."));
                            if (o365public == null)
                            {
                                CsLog.Log(string.Format("UserPropertiesDialog: The public folder properties could not been read."));
                            }
                            UserAccessLevel acclevel = new UserAccessLevel();
                            acclevel.Access = false;
                            acclevel.CriticalAccessLevel = true;
                            worker.ReportProgress(70, (UserAccessLevel)acclevel);
                        }
                    }
                }
            }
            else
            {
                // When the argument reports no access, nothing is read. The non-critical level
                // only disables the controls and leaves the dialog open.
                CsLog.Log(string.Format("UserPropertiesDialog: Disabling all controls. There is no access."));
                UserAccessLevel acclevel = new UserAccessLevel();
                acclevel.Access = false;
                acclevel.CriticalAccessLevel = false;
                worker.ReportProgress(70, (UserAccessLevel)acclevel);
            }
        }

        /// <summary>
        /// Runs on the UI thread after the worker has finished. It refreshes the address buttons,
        /// re-enables OK and Help, ends the init phase and applies the access restrictions. It then
        /// shows the tab control and finally clears the modified state.
        /// </summary>
        private void loader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The button states follow the first address that SetProxyAddresses selected.
            UpdateProxyPrimary();
            UpdateProxyAddressRemoval();

            m_ok.Enabled = true;
            m_help.Enabled = true;

            // From here on, OnChangeUsp and OnPolicyClick treat changes as user edits.
            m_init = false;

            // These checks run after OK was enabled above, so DisableAll can still turn it off; a
            // failed load disables everything even when access was granted.
            if (m_readonly == true)
            {
                CsLog.Log(string.Format("UserPropertiesDialog: Disabling all controls. There is no write access granted."));
                DisableAll();
            }
            if (m_noaccess == true)
            {
                CsLog.Log(string.Format("UserPropertiesDialog: Disabling all controls. There is no access to base node."));
                DisableOM();
            }
            if (e.Error != null)
            {
                CsLog.Log(string.Format("UserPropertiesDialog: Disabling all controls. Loading failed: {0}", e.Error.Message));
                DisableAll();
            }

            m_info_progress.Value = 0;
            // The printable display name is never editable, in either mode.
            m_displayNamePrintable.Enabled = false;
            m_main_tab.Enabled = true;
            m_panel_info.Hide();

            // The OM combo boxes are redrawn only where their block was loaded; online contacts
            // and public folders never initialize them.
            if ((this.m_o365 == null) ||
                (m_itemtype != ADListItemType.ADListItemTypeContact &&
                 m_itemtype != ADListItemType.ADListItemTypePublicFolder))
            {
                RedrawOmControls();
            }
            // Filling the text boxes fired their TextChanged handlers and called SetModified. This
            // clears Apply and the change flags so that only later user edits count.
            ResetModified();
            this.Cursor = Cursors.Default;
            // The recipient-policy box stays disabled after loading, whatever SetProxyUpdate set.
            m_recip_policy.Enabled = false;
       }

        /// <summary>
        /// Asks each OM combo box to refresh its displayed item once loading has finished.
        /// </summary>
        private void RedrawOmControls()
        {
            m_sid.UpdateItem();
            m_stx.UpdateItem();
            m_cvt.UpdateItem();
            m_sit.UpdateItem();
            m_cvt.UpdateItem();
            m_sit.UpdateItem();
            m_bco.UpdateItem();
            m_tkd.UpdateItem();
            m_sms.UpdateItem();
            m_vlg.UpdateItem();
            m_vpr.UpdateItem();
        }
        /// <summary>
        /// UI-thread half of the load. Dispatch compares the runtime type name as a string, so
        /// renaming one of the parameter classes silently stops its block from being shown. Each
        /// branch fills its controls and sets the status label to the name of the next stage.
        /// </summary>
        private void loader_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState != null)
            {
                if (e.UserState.GetType().Name == "UserBasicParam")
                {
                    UserBasicParam param = (UserBasicParam)e.UserState;
                    m_displayName.Text = param.DisplayName;
                    m_mailNickname.Text = param.MailNickname;
                    m_msExchHideFromAddressLists.Checked = param.ExchHideFromAddressLists;
                    // Assigned for every item type. For non-contacts the box is hidden below, and
                    // OnApply never writes this text back.
                    m_targetAddress.Text = param.TargetAddress;
                    if (m_itemtype == ADListItemType.ADListItemTypeContact)
                    {
                        m_targetAddress.Text = param.TargetAddress;
                        m_targetAddress.ReadOnly = true;
                        // Contacts get their own caption on the user information tab, and their
                        // target address is read-only.
                        m_tab_user_info.Text = m_snapinhelper.GetResourceString("ids_contact_information");
                    }
                    else
                    {
                        m_label_targetAddress.Visible = false;
                        m_targetAddress.Visible = false;
                    }
                    m_label_info.Text = GetResourceString("ids_info_general");
                    m_info_progress.Value = e.ProgressPercentage;
                }
                else if (e.UserState.GetType().Name == "UserGeneralParam")
                {
                    UserGeneralParam param = (UserGeneralParam)e.UserState;
                    m_givenName.Text = param.GivenName;
                    m_sn.Text = param.Sn;
                    // Limits typing in the initials box to six characters.
                    m_initials.MaxLength = 6;
                    m_initials.Text = param.Initials;
                    m_name.Text = param.Name;
                    m_displayNamePrintable.Text = param.DisplayNamePrintable;
                    m_wWWHomePage.Text = param.WWHomePage;
                    m_info.Text = param.Info;
                    m_label_info.Text = GetResourceString("ids_info_phone");
                    m_info_progress.Value = e.ProgressPercentage;
                }
                else if (e.UserState.GetType().Name == "UserPhoneParam")
                {
                    UserPhoneParam param = (UserPhoneParam)e.UserState;
                    m_streetAddress.Text = param.StreetAddress;
                    m_l.Text = param.L;
                    m_st.Text = param.St;
                    m_postalCode.Text = param.PostalCode;
                    m_co.Text = param.Co;
                    m_telephoneNumber.Text = param.TelephoneNumber;
                    m_pager.Text = param.Pager;
                    m_facsimileTelephoneNumber.Text = param.FacsimileTelephoneNumber;
                    m_homePhone.Text = param.HomePhone;
                    m_mobile.Text = param.Mobile;
                    m_label_info.Text = GetResourceString("ids_info_member");
                    m_info_progress.Value = e.ProgressPercentage;
                }
                else if (e.UserState.GetType().Name == "UserMemberOfParam")
                {
                    UserMemberOfParam param = (UserMemberOfParam)e.UserState;
                    // Directory mode positions the tool strip, gives the list a group icon and
                    // fills it. Online mode has no member-of data, so the tab is removed and the
                    // USP browse button, which searches the directory, is disabled.
                    if (this.m_o365 == null)
                    {
                        CsLog.Log(string.Format("UserPropertiesDialog: Getting 'member of' settings."));
                        m_modify_strip.Location = new System.Drawing.Point(16, 18);
                        m_modify_strip.Renderer = new SpecialToolStripRenderer();
                        ImageList il = new System.Windows.Forms.ImageList();
                        il.TransparentColor = System.Drawing.Color.White;
                        il.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.group);
                        m_list_memberOf.SmallImageList = il;
                        SetMemberOf(param.MemberOf);
                    }
                    else
                    {
                        m_main_tab.TabPages.Remove(m_tab_memberof);
                        m_brs_usp.Enabled = false;
                    }
                    m_label_info.Text = GetResourceString("ids_info_proxy");
                    m_info_progress.Value = e.ProgressPercentage;
                }
                else if (e.UserState.GetType().Name == "UserProxyParam")
                {
                    UserProxyParam param = (UserProxyParam)e.UserState;
                    m_addresses_strip.Location = new System.Drawing.Point(16, 78);

                    m_addresses_strip.Renderer = new SpecialToolStripRenderer();
                    // Policies exist only in directory mode. Online, the block carries no policy
                    // array, so only the addresses are shown.
                    if (this.m_o365 == null)
                    {
                        SetProxyAddresses(param.ProxyAddresses);
                        SetProxyUpdate(param.IncludedPolicies);
                    }
                    else
                    {
                        SetProxyAddresses(param.ProxyAddresses);
                    }
                    m_label_info.Text = GetResourceString("ids_info_om");
                    m_info_progress.Value = e.ProgressPercentage;
               }
                else if (e.UserState.GetType().Name == "UserOMParam")
                {
                    UserOMParam param = (UserOMParam)e.UserState;
                    // The USP combo is set up first, then the stored PIN goes into m_vpn_copy and
                    // the placeholder into the box. That assignment fires OnChangedPin, which
                    // ignores the placeholder and so keeps the loaded PIN in m_vpn_copy.
                    m_snapinhelper.InitializeUSPComboBox(m_usp, "ids_usp", "USP");
                    m_vpn_copy = m_snapinhelper.GetObjectPrirozaValue("VPN");
                    m_vpn.Text = m_default_pin;
                    InitializeOMControls();
                }
                else if (e.UserState.GetType().Name == "UserAccessLevel")
                {
                    // Any access failure disables the tabs, OK and Apply. A critical failure also
                    // closes the dialog through OnCancel and then shows the error.
                    UserAccessLevel param = (UserAccessLevel)e.UserState;
                    DisableAll();
                    if (param.CriticalAccessLevel)
                    {
                        OnCancel(sender, null);
                        System.Windows.Forms.MessageBox.Show(
                            GetResourceString("ids_o365_error"),
                            GetResourceString("ids_o365_error_headline"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }
                }

                // Updated for every state, including the access-level block, which has no earlier
                // update.
                m_info_progress.Value = e.ProgressPercentage;
            }
        }

        /// <summary>
        /// Returns a sorted copy of List; null or empty input gives null, and a single element
        /// returns the same array. The passes swap neighbours when the left one is smaller in a
        /// case-insensitive comparison, so the result runs in descending order: ["a","C","b"]
        /// becomes ["C","b","a"] after the first pass.
        /// </summary>
        private string[] SortList(string[] List)
        {
            if (List == null)
            {
                return null;
            }
            if (List.Length == 0)
            {
                return null;
            }
            if (List.Length == 1)
            {
                return List;
            }
            // The input array is cloned, so the caller's array keeps its order.
            string[] destList = (string[])List.Clone();

            System.Collections.CaseInsensitiveComparer myComparer = new System.Collections.CaseInsensitiveComparer();

            for (int i = 0; i < destList.Length; i++)
            {
                for (int j = 0; j < destList.Length - 1; j++)
                {
                    if (myComparer.Compare(destList[j], destList[j + 1]) < 0)
                    {
                        string temp = destList[j];
                        destList[j] = destList[j + 1];
                        destList[j + 1] = temp;
                    }
                }
            }

            return destList;
        }

        /// <summary>
        /// Fills the OM combo boxes from the helper. Cover and signature templates are listed as
        /// *.rtf files from the Cover and Sign folders below the configured DIR base path. When
        /// that folder is missing, or checking it throws, the file combos are built through the
        /// overload with two extra arguments. OnBrowseUsp and OnChangeUsp call this again after
        /// UpdateUspInterface, so the choices are rebuilt for the new USP.
        /// </summary>
        private void InitializeOMControls()
        {
            string OMbasepath = m_snapinhelper.GetGlobalPrirozaValue("DIR");
            string coverpath = OMbasepath + "\\" + "Cover";
            string signaturepath = OMbasepath + "\\" + "Sign";
            string pininset = m_snapinhelper.GetObjectPrirozaValue("VPP");
            bool baseexis = true;

            try
            {
                baseexis = System.IO.Directory.Exists(OMbasepath);
            }
            catch
            {
                baseexis = false;
            }
            CsLog.Log(string.Format("UserPropertiesDialog: OfficeMaster base path: {0}", OMbasepath));
            m_snapinhelper.InitializeComboBox(m_sid, "ids_sid", "SID");
            m_snapinhelper.InitializeComboBox(m_stx, "ids_stx", "STX");
            if (baseexis)
            {
                m_snapinhelper.InitializeFileComboBox(m_cvt, "ids_cvt", "CVT", coverpath, "*.rtf");
                m_snapinhelper.InitializeFileComboBox(m_sit, "ids_sit", "SIT", signaturepath, "*.rtf");
            }
            else
            {
                m_snapinhelper.InitializeFileComboBox(m_cvt, "ids_cvt", "CVT", coverpath, "*.rtf", "", true);
                m_snapinhelper.InitializeFileComboBox(m_sit, "ids_sit", "SIT", signaturepath, "*.rtf", "", true);
            }
            m_snapinhelper.InitializeComboBox(m_bco, "ids_bco", "BCO");
            m_snapinhelper.InitializeComboBox(m_tkd, "ids_tkd", "TKD");
            m_snapinhelper.InitializeComboBox(m_sms, "ids_sms", "SNR");
            // Text length limits for the three editable boxes: 20, 45 and 12 characters.
            m_sid.LimitText(20);
            m_stx.LimitText(45);
            m_bco.LimitText(12);
            // The VLG combo gets a fixed two-entry list of resource ids instead of the plain setup
            // used for the others.
            string[] list = new string[2];
            list[0] = "ids_allcalls";
            list[1] = "ids_onlymessages";
            m_snapinhelper.InitializeComboBox(m_vlg, "ids_vlg", "VLG", list);
            m_snapinhelper.InitializeComboBox(m_vpr, "ids_vpr", "VPR");
            // Only a stored "1" checks m_vpp; any other value leaves the box as it was. Checking
            // the box fires OnOfficeMasterModified.
            if (pininset == "1")
                m_vpp.Checked = true;
        }

        /// <summary>
        /// Disables every tab page plus OK and Apply; Cancel stays usable, so the dialog can still
        /// be closed.
        /// </summary>
        private void DisableAll()
        {
            m_tab_general.Enabled = false;
            m_tab_user_info.Enabled = false;
            m_tab_phone.Enabled = false;
            m_tab_memberof.Enabled = false;
            m_tab_proxy.Enabled = false;
            m_tab_om.Enabled = false;
            m_ok.Enabled = false;
            m_apply.Enabled = false;
        }

        /// <summary>
        /// Used when the base node is unreadable: only the OM tab is disabled, and the other tabs
        /// stay editable.
        /// </summary>
        private void DisableOM()
        {
            m_tab_om.Enabled = false;
        }
        /// <summary>
        /// Clears Apply and the three area flags. OnApply saves the value collection only when
        /// Apply is enabled, so calling this before OnApply would skip that save.
        /// </summary>
        private void ResetModified()
        {
            m_apply.Enabled = false;
            m_policy_changed = false;
            m_memberof_changed = false;
            m_proxy_changed = false;
        }

        /// <summary>
        /// Enables Apply; OnApply reads this state to decide whether to save the value collection.
        /// </summary>
        private void SetModified()
        {
            m_apply.Enabled = true;
        }

        /// <summary>
        /// Fills the address list once during loading. It logs every raw entry, sorts a copy with
        /// SortList, skips empty strings and creates one group per upper-cased address type. Items
        /// for which IsGraphSmtpAddress is true go into the cloud group instead. Groups are
        /// inserted at index 0, so the last group created, or the cloud group when present, is
        /// listed first, and the first item of that group is selected.
        /// </summary>
        private void SetProxyAddresses(string[] proxyaddresses)
        {
            if (proxyaddresses == null)
            {
                return;
            }
            if (proxyaddresses.Length == 0)
            {
                return;
            }
            // dumping all addresses for info purposes
            int counter = 0;
            foreach (string existProxy in proxyaddresses)
            {
                counter++;
                CsLog.Log(string.Format("UserPropertiesDialog: Address #{0}: '{1}'", counter, existProxy));
            }


            proxyaddresses = SortList(proxyaddresses);
            foreach (string proxyaddress in proxyaddresses)
            {
                if (proxyaddress.Length > 0)
                {
                    CsLog.Log(string.Format("UserPropertiesDialog: Add address '{0}' to dialog list.", proxyaddress));
                    ProxyAddressItem pa = new ProxyAddressItem(proxyaddress);
                    m_list_proxyAddresses.Items.Add(pa);
                }
            }
            // Group keys are the upper-cased type, so "smtp" and "SMTP" entries share one group.
            foreach (ProxyAddressItem lvitem in m_list_proxyAddresses.Items)
            {
                if (GroupNotExist(m_list_proxyAddresses, lvitem.AddressType.ToUpper()))
                {
                    m_list_proxyAddresses.Groups.Insert(0, new ListViewGroup(lvitem.AddressType.ToUpper(), lvitem.AddressType.ToUpper()));
                }
            }

            // The cloud group is created only when at least one Graph address exists, and it is
            // placed at the top.
            if (ExistCloudAddressTypeInList() == true)
            {
                m_list_proxyAddresses.Groups.Insert(0, new ListViewGroup(
                    CLOUD_ADDRESS, 
                    CLOUD_ADDRESS));
            }
            foreach (ProxyAddressItem lvitem in m_list_proxyAddresses.Items)
            {
                if (lvitem.IsGraphSmtpAddress() == true)
                {
                    lvitem.Group = m_list_proxyAddresses.Groups[CLOUD_ADDRESS];
                }
                else
                {
                    lvitem.Group = m_list_proxyAddresses.Groups[lvitem.AddressType.ToUpper()];
                }
            }
            if (m_list_proxyAddresses.Items.Count > 0)
            {
                m_list_proxyAddresses.Groups[0].Items[0].Selected = true;
            }
        }

        /// <summary>
        /// Checks the policy box when any included-policy entry contains the fixed identifier that
        /// OnApply writes back; the box stays disabled either way. IncludedPolicies must not be
        /// null.
        /// </summary>
        private void SetProxyUpdate(string[] IncludedPolicies)
        {
            m_recip_policy.Enabled = false;
            foreach (string policy in IncludedPolicies)
            {
                if (policy.Contains("{26491CFC-9E50-4857-861B-0CB8DF22B5D7}"))
                {
                    m_recip_policy.Checked = true;
                }
            }
            m_recip_policy.Enabled = false;
        }

        /// <summary>
        /// True when no group in the control has exactly this name. The comparison is
        /// case-sensitive, and callers pass the upper-cased type to match the names they create.
        /// </summary>
        private bool GroupNotExist(ListView control, string Group)
        {
            foreach (ListViewGroup item in control.Groups)
            {
                if (item.Name == Group)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Adds one item for each non-empty DN and selects the first item in the list.
        /// </summary>
        private void SetMemberOf(string[] MemberOf)
        {
            if (MemberOf== null)
            {
                return;
            }
            if (MemberOf.Length == 0)
            {
                return;
            }

            foreach (string memberof in MemberOf)
            {
                if (memberof.Length > 0)
                {
                    MemberOfItem mo = new MemberOfItem(memberof);
                    m_list_memberOf.Items.Add(mo);
                }
            }
            if (m_list_memberOf.Items.Count > 0)
            {
                m_list_memberOf.Items[0].Selected = true;
            }

        }

        /// <summary>
        /// OK always runs the full apply and then closes. OnApply saves the value collection only
        /// when Apply was enabled, so OK without changes still rewrites the directory or online
        /// fields but not the collected settings.
        /// </summary>
        private void OnOK(object sender, System.EventArgs e)
        {
            OnApply();
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Before closing, waits in one-second steps for a running load, pumping messages so the
        /// worker's pending callbacks can run. The dialog result is Cancel, and this handler writes
        /// nothing.
        /// </summary>
        private void OnCancel(object sender, System.EventArgs e)
        {
            if (m_worker != null)
            {
                while (m_worker.IsBusy)
                {
                    System.Threading.Thread.Sleep(1000);
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Apply button: writes everything, then clears Apply and the change flags, so the next
        /// apply writes memberships, addresses and policies only if they change again.
        /// </summary>
        private void OnApply(object sender, System.EventArgs e)
        {
            OnApply();
            ResetModified();
        }


        /// <summary>
        /// Shared handler for most text boxes, check boxes and OM combo boxes. It has no m_init
        /// check, so changes made while loading also call it until ResetModified clears the state.
        /// </summary>
        private void OnOfficeMasterModified(object sender, System.EventArgs e)
        {
            SetModified();
        }

        /// <summary>
        /// Focus empties the box so the user can type a new PIN; clearing it fires OnChangedPin,
        /// which ignores empty text.
        /// </summary>
        private void OnEnterPin(object sender, System.EventArgs e)
        {
            m_vpn.Text = "";
        }

        /// <summary>
        /// Leaving the box always restores the placeholder; anything typed has already been copied
        /// into m_vpn_copy on each change.
        /// </summary>
        private void OnLeavePin(object sender, System.EventArgs e)
        {
            m_vpn.Text = m_default_pin;
        }

        /// <summary>
        /// Copies each real typed value into m_vpn_copy and enables the reset button; the
        /// placeholder and empty text are ignored. Typing "12" stores "1" and then "12".
        /// </summary>
        private void OnChangedPin(object sender, System.EventArgs e)
        {
            if (m_vpn.Text.Equals(this.m_default_pin))
            {
                return;
            }
            if (m_vpn.Text.Length == 0)
            {
                return;
            }

            m_vpn_copy = m_vpn.Text;
            m_reset_pin.Enabled = true;
            SetModified();
        }

        /// <summary>
        /// Reset button: empties the stored PIN, so OnApply writes "~D" for VPN, and disables
        /// itself.
        /// </summary>
        private void OnEmptyPassword(object sender, System.EventArgs e)
        {
            m_vpn_copy = "";
            m_reset_pin.Enabled = false;
            SetModified();
        }

        /// <summary>
        /// Lets the user pick a group for the USP setting. The browser uses the stored credentials
        /// unless the stored user name is the empty string. Its first filter shows groups that have
        /// the helper's user attribute, organizational units and containers, excluding contacts and
        /// names ending in "$"; the second makes only such groups selectable. On OK the chosen path
        /// goes into entry 1 of the combo and the OM controls are rebuilt.
        /// </summary>
        private void OnBrowseUsp(object sender, System.EventArgs e)
        {
            string bodyString = m_snapinhelper.GetResourceString("ids_get_usp");
            string path = "";

            ADsBrowser dlg = null;
            if (this.m_credentials != null && this.m_credentials.ADSUsername != "")
            {
                dlg = new ADsBrowser(
                    this.m_credentials.ADSUsername,
                    this.m_credentials.ADSPassword, 
                    this.m_credentials.ADSDCList,
                    this.m_credentials.ADSPort);
            }
            else
            {
                dlg = new ADsBrowser();
            }

            dlg.Headline = bodyString;
            dlg.Owner = this;
            dlg.InitBrowser(ADRootType.rootDomain, "(&(|(&(objectClass=group)(" + m_snapinhelper.GetUserAttribute() + "=*))(objectClass=organizationalUnit)(objectClass=container))(!(objectClass=contact))(!(cn=*$)))", "(&(|(&(objectClass=group)(" + m_snapinhelper.GetUserAttribute() + "=*)))(!(objectClass=contact))(!(cn=*$)))", "");
            dlg.SetFilterObjectClass("group");
            if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                SnapInBoxItem oldusp = null;
                // GetItem(1) throws when the combo has no second entry; the catch turns that into
                // adding a new entry below.
                try
                {
                    oldusp = m_usp.GetItem(1);
                }
                catch
                {
                    oldusp = null;
                }
                path = dlg.GetObjectPath();
                if (path.Contains(@"LDAP://"))
                {
                    path = path.Substring(7);
                }
                if (oldusp != null)
                {
                    oldusp.DisplayText = dlg.GetObjectAttribute("cn");
                    oldusp.TextValue = path;
                    m_usp.SetItem(oldusp, 1);
                    m_usp.SetCurSel(1);
                }
                else
                {
                    m_usp.AddSnapInBoxItem(dlg.GetObjectAttribute("cn"), m_snapinhelper.GetDefaultFont(), 0, 0, 0, Color.Black, path, 0, 1, "", "");
                    m_usp.SetCurSel(1);
                }
                // The helper is switched to the new path before InitializeOMControls runs, because
                // that method reads its values through the helper.
                m_snapinhelper.UpdateUspInterface(path);
                InitializeOMControls();
                SetModified();
            }
        }

        /// <summary>
        /// Removes a leading "~A" marker: "~ACN=G" gives "CN=G". The value must be longer than two
        /// characters, so "~A" alone comes back unchanged; OnApply adds the marker back before
        /// storing.
        /// </summary>
        private string GetRawPath(string Path)
        {
            string retstring = Path;

            if (Path.Length > 2 && Path.Substring(0, 2) == "~A")
            {
                retstring = Path.Substring(2);
            }
            return retstring;
        }

        /// <summary>
        /// USP selection change: ignored during loading. Otherwise the selected entry's value,
        /// without its "~A" marker, becomes the helper's USP, the OM controls are rebuilt and the
        /// dialog is marked modified.
        /// </summary>
        private void OnChangeUsp(object sender, System.EventArgs e)
        {
            if (m_init)
            {
                return;
            }
            string searchprefix = m_usp.GetItem(m_usp.GetCurSel()).TextValue;
            searchprefix = GetRawPath(searchprefix);
            m_snapinhelper.UpdateUspInterface(searchprefix);
            InitializeOMControls();
            SetModified();
        }

        /// <summary>
        /// Adds an address from the edit dialog, which starts with type "SMTP". With Graph
        /// handling, a known primary domain and any type other than exactly "smtp", type and
        /// address are joined into one SMTP address: type "T", address "u1" and domain "d" become
        /// "Tu1@d" of type "smtp". Otherwise the entry is added as typed. In directory mode the
        /// primary domain is always empty, so no joining happens.
        /// </summary>
        private void OnAddEMailAddress(object sender, System.EventArgs e)
        {
            AddressEdit edialog = new AddressEdit("", "SMTP");
            if (edialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                string primarydomain = this.RetrievePrimaryDomain();
                if (m_snapinhelper.MSGraphIsRequired() && edialog.AddressType != "smtp" && primarydomain != "")
                {
                    string address = edialog.Address;
                    string addresstype = edialog.AddressType;
                    // Only reached when a primary domain is known, so the result never ends in
                    // "@".
                    string smtpAddress = string.Format("{0}{1}@{2}", addresstype, address, primarydomain);
                    this.AddProxyAddress(smtpAddress, "smtp");
                }
                else
                {
                    this.AddProxyAddress(edialog.Address, edialog.AddressType);
                }
            }
        }

        /// <summary>
        /// Adds one address after two duplicate checks: first the list, case-insensitive on address
        /// and type, then the organization, whose message names every holder. On success it creates
        /// the group if needed, makes the item primary when no primary of its kind exists yet and
        /// marks the addresses changed. The button states are refreshed in every case.
        /// </summary>
        private void AddProxyAddress(string Address, string AddressType)
        {
            string Displayname = "";

            if (ExistProxyAddressInList(Address, AddressType))
            {
                string captionString = m_snapinhelper.GetResourceString("ids_addr");
                System.Windows.Forms.MessageBox.Show(m_snapinhelper.GetResourceString("ids_addr2"), captionString, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (ExistProxyAddressInOrg(Address, AddressType, ref Displayname))
            {
                string captionString = m_snapinhelper.GetResourceString("ids_addr");
                System.Windows.Forms.MessageBox.Show(string.Format(m_snapinhelper.GetResourceString("ids_addr4"), Displayname), captionString, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                ProxyAddressItem pa = new ProxyAddressItem(Address, AddressType);
                // The group is chosen before the item joins the list, so the first Graph address
                // creates the cloud group and the first address of a new type creates its
                // upper-cased type group.
                if (pa.IsGraphSmtpAddress() == true && ExistCloudAddressTypeInList() == false)
				{
					m_list_proxyAddresses.Groups.Add(CLOUD_ADDRESS, CLOUD_ADDRESS);
                }
                else if (ExistAddressTypeInList(AddressType) == false)
                {
                    m_list_proxyAddresses.Groups.Add(AddressType.ToUpper(), AddressType.ToUpper());
                }
                m_list_proxyAddresses.Items.Add(pa);
                if (this.NewProxyAddressCanBePrimary(pa))
                {
                    pa.PrimaryAddress = true;
                }
                if (pa.IsGraphSmtpAddress() == true)
                {
                    pa.Group = m_list_proxyAddresses.Groups[CLOUD_ADDRESS];
                }
                else
                {
                    pa.Group = m_list_proxyAddresses.Groups[AddressType.ToUpper()];
                }
                SetModified();
                m_proxy_changed = true;
            }
            UpdateProxyPrimary();
            UpdateProxyAddressRemoval();
        }

        /// <summary>
        /// Escapes a value for use inside an LDAP search filter. Backslash, asterisk, parentheses
        /// and NUL become a backslash plus two hex digits, so "a*(b)" becomes "a\2a\28b\29"; null
        /// becomes "".
        /// </summary>
        private static string EscapeLdapFilterValue(string value)
        {
            if (value == null)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            foreach (char ch in value)
            {
                switch (ch)
                {
                    case '\\': sb.Append("\\5c"); break;
                    case '*': sb.Append("\\2a"); break;
                    case '(': sb.Append("\\28"); break;
                    case ')': sb.Append("\\29"); break;
                    case '\0': sb.Append("\\00"); break;
                    default: sb.Append(ch); break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// True when any object in the organization already holds the address, with Displayname
        /// collecting the holders, one per line. Directory mode searches the global catalog subtree
        /// for proxyAddresses equal to "type:address", both lower-cased and escaped; online mode
        /// asks FindMailbox. Callers pass Displayname as "", because this method only appends to
        /// it.
        /// </summary>
        private bool ExistProxyAddressInOrg(string Address, string AddressType, ref string Displayname)
        {
            if (this.m_o365 == null)
            {
                if (m_object != null)
                {
                    // The loop opens each hit on the object returned by Clone rather than on
                    // m_object, which OnApply later writes to.
                    Fadsi2 myobject = m_object.Clone();
                    string filterstring = "(&(objectClass=*)(proxyAddresses=" + EscapeLdapFilterValue(AddressType.ToLower()) + ":" + EscapeLdapFilterValue(Address.ToLower()) + "))";
                    string[] results = myobject.CreateSearchList("GC:", filterstring, SearchScope.Subtree);
                    if (results.Length > 0)
                    {
                        foreach (string item in results)
                        {
                            if (Displayname != "")
                            {
                                Displayname += "\r\n";
                            }
                            if (myobject.OpenObject(item))
                            {
                                Displayname = Displayname + string.Format("{0} ({1})", myobject.GetAttributeRefreshed("cn"), myobject.GetAttributeRefreshed("canonicalName"));

                            }
                        }
                        return true;
                    }
                }
            }
            else
            {
                List<UserQuickInfo> results = this.m_o365.FindMailbox(AddressType, Address);
                if (results.Count > 0)
                {
                    foreach (UserQuickInfo item in results)
                    {
                        if (Displayname != "")
                        {
                            Displayname += "\r\n";
                        }
                        Displayname = Displayname + string.Format("{0} ({1})", item.DisplayName, item.MailAddress);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same check as ExistProxyAddressInOrg but ignoring one holder, so an edited or converted
        /// address is not reported as clashing with itself. In directory mode the search filter
        /// excludes ExceptPath by distinguishedName; online, hits whose MailAddress equals
        /// ExceptPath case-insensitively are dropped.
        /// </summary>
        private bool ExistProxyAddressInOrgExcept(string Address, string AddressType, string ExceptPath, ref string Displayname)
        {
            if (this.m_o365 == null)
            {
                if (m_object != null)
                {
                    Fadsi2 myobject = m_object.Clone();
                    string filterstring = "(&(!(distinguishedName=" + EscapeLdapFilterValue(ExceptPath) + "))(objectClass=*)(proxyAddresses=" + EscapeLdapFilterValue(AddressType.ToLower()) + ":" + EscapeLdapFilterValue(Address.ToLower()) + "))";
                    string[] results = myobject.CreateSearchList("GC:", filterstring, SearchScope.Subtree);
                    if (results.Length > 0)
                    {
                        foreach (string item in results)
                        {
                            if (Displayname != "")
                            {
                                Displayname += "\r\n";
                            }
                            if (myobject.OpenObject(item))
                            {
                                Displayname = Displayname + string.Format("{0} ({1})", myobject.GetAttributeRefreshed("cn"), myobject.GetAttributeRefreshed("canonicalName"));

                            }
                        }
                        return true;
                    }
                }
            }
            else
            {
                List<UserQuickInfo> results = this.m_o365.FindMailbox(AddressType, Address);
                if (results.Count > 0)
                {
                    // Iterates over a copy so that items can be removed from results inside the
                    // loop.
                    foreach (UserQuickInfo user in new List<UserQuickInfo>(results))
                    {
                        if (user.MailAddress.ToLower() == ExceptPath.ToLower())
                        {
                            results.Remove(user);
                        }
                    }
                }
                if (results.Count > 0)
                {
                    foreach (UserQuickInfo item in results)
                    {
                        if (Displayname != "")
                        {
                            Displayname += "\r\n";
                        }
                        Displayname = Displayname + string.Format("{0} ({1})", item.DisplayName, item.MailAddress);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Case-insensitive match on both address and type across the whole list.
        /// </summary>
        private bool ExistProxyAddressInList(string Address, string AddressType)
        {
            foreach (ProxyAddressItem lvitem in m_list_proxyAddresses.Items)
            {
                if (Address.ToLower() == lvitem.Address.ToLower() &&
                    AddressType.ToLower() == lvitem.AddressType.ToLower())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same as ExistProxyAddressInList but skips except_item by reference, so an entry does not
        /// match itself when it is edited or converted.
        /// </summary>
        private bool ExistProxyAddressInListExcept(string Address, string AddressType, ProxyAddressItem except_item)
        {
            foreach (ProxyAddressItem lvitem in m_list_proxyAddresses.Items)
            {
                if (lvitem != except_item &&
                    Address.ToLower() == lvitem.Address.ToLower() &&
                    AddressType.ToLower() == lvitem.AddressType.ToLower())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when any listed item has this type, compared case-insensitively; used to decide
        /// whether a new group is needed.
        /// </summary>
        private bool ExistAddressTypeInList(string AddressType)
        {
            foreach (ProxyAddressItem lvitem in m_list_proxyAddresses.Items)
            {
                if (AddressType.ToLower() ==
                    lvitem.AddressType.ToLower())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when any listed item is a Graph SMTP address, that is, when the cloud group is
        /// needed.
        /// </summary>
        private bool ExistCloudAddressTypeInList()
        {
            foreach (ProxyAddressItem lvitem in m_list_proxyAddresses.Items)
            {
                if (lvitem.IsGraphSmtpAddress() == true)
                {
                    return true;
                }
            }
            return false;
        }

        private void OnDoubleClickEMailAddress(object sender, System.EventArgs e)
        {
            OnEditEmailAddress(sender, e);
        }

        /// <summary>
        /// Edits the selected address in a dialog set to edit mode. The new value is checked
        /// against the rest of the list and against the organization, excluding the edited object.
        /// That object is identified by its distinguishedName or, online, by the connection's
        /// authenticated user address. Only the address text changes; type, group and primary flag
        /// stay as they were, and the button states are refreshed even when nothing was selected.
        /// </summary>
        private void OnEditEmailAddress(object sender, System.EventArgs e)
        {
            if (m_list_proxyAddresses.SelectedIndices.Count > 0)
            {
                ProxyAddressItem pai = (ProxyAddressItem)m_list_proxyAddresses.SelectedItems[0];
                AddressEdit edialog = new AddressEdit(pai.Address, pai.AddressType);
                edialog.SetEditMode();
                if (edialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    string AdsPath = "";
                    string Displayname = "";

                    if (this.m_o365 == null)
                    {
                        AdsPath = m_snapinhelper.GetAdsiObject().GetAttribute("distinguishedName");
                    }
                    else
                    {
                        AdsPath = this.m_o365.GetAuthenticatedUseraddress();
                    }
                    if (ExistProxyAddressInListExcept(edialog.Address, edialog.AddressType, pai))
                    {
                        string captionString = m_snapinhelper.GetResourceString("ids_addr");
                        System.Windows.Forms.MessageBox.Show(m_snapinhelper.GetResourceString("ids_addr2"), captionString, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else if (ExistProxyAddressInOrgExcept(edialog.Address, edialog.AddressType, AdsPath, ref Displayname))
                    {
                        string captionString = m_snapinhelper.GetResourceString("ids_addr");
                        System.Windows.Forms.MessageBox.Show(string.Format(m_snapinhelper.GetResourceString("ids_addr4"), Displayname), captionString, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        pai.Address = edialog.Address;
                        SetModified();
                        m_proxy_changed = true;
                    }
                }
            }
            UpdateProxyPrimary();
            UpdateProxyAddressRemoval();
        }

        /// <summary>
        /// Empty in directory mode; online it comes from the connection. Callers treat "" as no
        /// domain, which prevents joining new addresses into SMTP form and prevents conversion.
        /// </summary>
        private string RetrievePrimaryDomain()
        {
            string retvalue = "";
            if (this.m_o365 != null)
            {
                retvalue = this.m_o365.GetPrimaryDomain();
            }
            return retvalue;
        }

        /// <summary>
        /// Decides whether a newly added item becomes primary: true when no primary of the same
        /// kind exists. Graph items are compared by GetGraphAddressType among Graph items, and
        /// other items by AddressType among non-Graph items, both case-insensitively. Example: with
        /// a primary "smtp" entry listed, a new "SMTP" entry returns false, while the first entry
        /// of a new type returns true.
        /// </summary>
        private bool NewProxyAddressCanBePrimary(ProxyAddressItem item)
		{
			if (item.IsGraphSmtpAddress() == true)
			{
				// "SMTP" activated as primary?
				bool addr_found = false;
				foreach (ProxyAddressItem existing_item in this.m_list_proxyAddresses.Items)
				{
					if (existing_item.IsGraphSmtpAddress() == true)
					{
						string graphtype_o = existing_item.GetGraphAddressType();
						string graphtype_n = item.GetGraphAddressType();
						if (graphtype_o.ToLower() == graphtype_n.ToLower())
						{
							if (existing_item.PrimaryAddress)
							{
								addr_found = true;
								break;
							}
						}
					}
				}
				return !addr_found;
			}
			else
			{
				// "SMTP" activated as primary?
				bool addr_found = false;
				foreach (ProxyAddressItem existing_item in this.m_list_proxyAddresses.Items)
				{
					if (existing_item.IsGraphSmtpAddress() == false)
					{
						string otype_o = existing_item.AddressType;
						string otype_n = item.AddressType;
						if (otype_o.ToLower() == otype_n.ToLower())
						{
							if (existing_item.PrimaryAddress)
							{
								addr_found = true;
								break;
							}
						}
					}
				}
				return !addr_found;
			}
		}

        /// <summary>
        /// Converts the selected address and replaces the old item. Nothing happens without a
        /// primary domain, for a one-off address that already contains "@", or for any other kind
        /// of address. A one-off becomes lower-cased type plus address plus "@" plus domain, of
        /// type "smtp": type "T", address "u1" and domain "d" give "tu1@d". A Graph address drops
        /// the first three characters of GetGraphAddress and takes its Graph type, lower-cased.
        /// </summary>
        private void OnConvertAddress(object sender, System.EventArgs e)
        {
            if (m_list_proxyAddresses.SelectedIndices.Count > 0)
            {
                ProxyAddressItem oldpai = (ProxyAddressItem)m_list_proxyAddresses.SelectedItems[0];
                ProxyAddressItem newpai = null;
                string Address = oldpai.Address;
                string AddressType = oldpai.AddressType;
                string primarydomain = this.RetrievePrimaryDomain();
                string smtpAddress;
                if (primarydomain == "")
                {
                    return;
                }
                if (oldpai.IsOneOffAddress() == true)
                {
                    if (Address.Contains("@") == false)
                    {
                        smtpAddress = string.Format("{0}{1}@{2}", AddressType.ToLower(), Address, primarydomain);
                        newpai = new ProxyAddressItem(smtpAddress, "smtp");
                    }
                    else
                    {
                        return;
                    }
                }
                else if (oldpai.IsGraphSmtpAddress() == true)
                {
                    // Substring(3) throws for values shorter than three characters, and the catch
                    // then keeps the whole value.
                    try
                    {
                        smtpAddress = string.Format("{0}", oldpai.GetGraphAddress().Substring(3));
                    }
                    catch
                    {
                        smtpAddress = string.Format("{0}", oldpai.GetGraphAddress());
                    }
                    newpai = new ProxyAddressItem(smtpAddress, oldpai.GetGraphAddressType().ToLower());
                }
                else
                {
                    // nothing to convert
                    return;
                }
                #region condition check
                // Both duplicate checks must pass before the list changes; each failure shows its
                // message and leaves the old item in place.
                string AdsPath = "";
                if (this.m_o365 == null)
                {
                    AdsPath = m_snapinhelper.GetAdsiObject().GetAttribute("distinguishedName");
                }
                else
                {
                    AdsPath = this.m_o365.GetAuthenticatedUseraddress();
                }
                if (ExistProxyAddressInListExcept(newpai.Address, newpai.AddressType, oldpai))
                {
                    string captionString = m_snapinhelper.GetResourceString("ids_addr");
                    System.Windows.Forms.MessageBox.Show(m_snapinhelper.GetResourceString("ids_addr2"), captionString, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                string Displayname = "";
                if (ExistProxyAddressInOrgExcept(newpai.Address, newpai.AddressType, AdsPath, ref Displayname))
                {
                    string captionString = m_snapinhelper.GetResourceString("ids_addr");
                    System.Windows.Forms.MessageBox.Show(string.Format(m_snapinhelper.GetResourceString("ids_addr4"), Displayname), captionString, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                #endregion
                // Makes sure the target group exists, swaps the old item for the new one, makes
                // the new one primary only if no primary of its kind remains, assigns its group
                // and marks the addresses changed.
                string newAddressType = newpai.AddressType.ToUpper();
                // convert done -> add type if needed, replace old item with new item
                if (newpai.IsGraphSmtpAddress() == true &&
                    this.ExistCloudAddressTypeInList() == false)
                {
                    this.m_list_proxyAddresses.Groups.Add(CLOUD_ADDRESS, CLOUD_ADDRESS);
                }
                else if (this.ExistAddressTypeInList(newAddressType) == false)
                {
                    this.m_list_proxyAddresses.Groups.Add(newAddressType.ToUpper(), newAddressType.ToUpper());
                }
                this.m_list_proxyAddresses.Items.Remove(oldpai);
                this.m_list_proxyAddresses.Items.Add(newpai);
                if (this.NewProxyAddressCanBePrimary(newpai))
                {
                    newpai.PrimaryAddress = true;
                }
                if (newpai.IsGraphSmtpAddress() == true)
                {
                    newpai.Group = m_list_proxyAddresses.Groups[CLOUD_ADDRESS];
                }
                else
                {
                    newpai.Group = m_list_proxyAddresses.Groups[newAddressType.ToUpper()];
                }
                SetModified();
                m_proxy_changed = true;
                UpdateProxyPrimary();
                UpdateProxyAddressRemoval();
            }
        }

        /// <summary>
        /// Removes the selected address after a Yes answer; if it was a primary Graph address, the
        /// first other address of the same Graph type becomes primary. The selection then moves to
        /// the same index, or to the last item when the removed one was last: removing index 2 of
        /// three items selects index 1. The reselection also runs after No, where it keeps the same
        /// selection.
        /// </summary>
        private void OnRemoveEmailAddress(object sender, System.EventArgs e)
        {
            if (m_list_proxyAddresses.SelectedIndices.Count > 0)
            {
                int oldindex = m_list_proxyAddresses.SelectedIndices[0];
                ProxyAddressItem pai = (ProxyAddressItem)m_list_proxyAddresses.SelectedItems[0];
                string captionString = m_snapinhelper.GetResourceString("ids_addr");
                if (System.Windows.Forms.MessageBox.Show(m_snapinhelper.GetResourceString("ids_addr1"), captionString, MessageBoxButtons.YesNo, MessageBoxIcon.Error) == System.Windows.Forms.DialogResult.Yes)
                {
                    m_list_proxyAddresses.Items.Remove(pai);
                    if (pai.IsGraphSmtpAddress() && pai.PrimaryAddress)
                    {
                        this.FixGraphPrimaryAddresses(pai.GetGraphAddressType());
                    }
                    SetModified();
                    m_proxy_changed = true;
                }
                if (oldindex < m_list_proxyAddresses.Items.Count)
                {
                    m_list_proxyAddresses.Items[oldindex].Selected = true;
                }
                else if(m_list_proxyAddresses.Items.Count >0)
                {
                    m_list_proxyAddresses.Items[m_list_proxyAddresses.Items.Count-1].Selected = true;
                }
            }
            UpdateProxyPrimary();
            UpdateProxyAddressRemoval();
        }

        /// <summary>
        /// Only with Graph handling: the first listed item whose Graph type matches,
        /// case-insensitively, becomes primary. Other items are left alone, and nothing happens
        /// when none matches.
        /// </summary>
        private void FixGraphPrimaryAddresses(string AddressType)
        {
            if (m_snapinhelper.MSGraphIsRequired() == true)
            {
                foreach(ProxyAddressItem item in this.m_list_proxyAddresses.Items)
                {
                    if (item.GetGraphAddressType().ToLower() == AddressType.ToLower())
                    {
                        item.PrimaryAddress = true;
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Clicking the list only refreshes the button states.
        /// </summary>
        private void OnClickProxyAddresses(object sender, System.EventArgs e)
        {
            UpdateProxyPrimary();
            UpdateProxyAddressRemoval();
        }

        /// <summary>
        /// Enables Remove according to the selected item, taken from SelectedIndices or else from
        /// the last item whose Selected flag is set. Graph addresses can always be removed, the
        /// primary "smtp" address never, other "smtp" addresses always, and a primary of another
        /// type only when it is the only entry of its type. Example: two entries of type "T" with
        /// the primary selected give CountTypeEntries 2, so Remove stays disabled. The "smtp"
        /// comparisons are case-sensitive.
        /// </summary>
        private void UpdateProxyAddressRemoval()
        {
            m_address_remove.Enabled = false;
            int curselected = -1;
            foreach (ProxyAddressItem pai in m_list_proxyAddresses.Items)
            {
                if (pai.Selected == true)
                {
                    curselected = pai.Index;
                }
            }
            if (m_list_proxyAddresses.SelectedIndices.Count > 0 || curselected != -1)
            {
                ProxyAddressItem pai = null;
                if (m_list_proxyAddresses.SelectedIndices.Count > 0)
                {
                    pai = (ProxyAddressItem)m_list_proxyAddresses.SelectedItems[0];
                }
                else
                {
                    pai = (ProxyAddressItem)m_list_proxyAddresses.Items[curselected];
                }
                if (pai.IsGraphSmtpAddress())
                {
                    m_address_remove.Enabled = true;
                }
                else if (pai.AddressType == "smtp" && pai.PrimaryAddress)
                {
                    m_address_remove.Enabled = false;
                }
                else if (pai.AddressType == "smtp" && pai.PrimaryAddress == false)
                {
                    m_address_remove.Enabled = true;
                }
                else if (pai.PrimaryAddress && CountTypeEntries(pai.AddressType) > 1)
                {
                    m_address_remove.Enabled = false;
                }
                else
                {
                    m_address_remove.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Enables "set as primary" only when the selected item is not primary. Convert is reset
        /// whenever there is a selection and enabled only when the helper requires Graph handling,
        /// at least one item is an SMTP address and the selected item is a Graph or one-off
        /// address. With no selection, "set as primary" stays off and Convert keeps its previous
        /// state.
        /// </summary>
        private void UpdateProxyPrimary()
        {
            m_address_reply.Enabled = false;
            int curselected = -1;
            bool canHaveCloudPref = false;
            bool usesMSGraph = m_snapinhelper.MSGraphIsRequired();

            #region check for canHaveCloudPref
            foreach (ProxyAddressItem item in m_list_proxyAddresses.Items)
            {
                if (item.IsSMTPAddress() == true)
                {
                    canHaveCloudPref = true;
                    break;
                }
            }
            #endregion
            foreach (ProxyAddressItem pai in m_list_proxyAddresses.Items)
            {
                if (pai.Selected == true)
                {
                    curselected = pai.Index;
                }
            }
            if (m_list_proxyAddresses.SelectedIndices.Count > 0 || curselected != -1)
            {
                ProxyAddressItem pai = null;
                if (m_list_proxyAddresses.SelectedIndices.Count > 0)
                {
                    pai = (ProxyAddressItem)m_list_proxyAddresses.SelectedItems[0];
                }
                else
                {
                    pai = (ProxyAddressItem)m_list_proxyAddresses.Items[curselected];
                }
                if (pai.PrimaryAddress)
                {
                    m_address_reply.Enabled = false;
                }
                else
                {
                    m_address_reply.Enabled = true;
                }
                // convert allowed
                m_convert_address.Enabled = false;
                if (usesMSGraph == true && canHaveCloudPref == true)
                {
                    if (pai.IsGraphSmtpAddress() == true || pai.IsOneOffAddress())
                    {
                        m_convert_address.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Makes selectedItem the only primary within its kind and leaves other kinds untouched.
        /// With Graph handling and an SMTP address present, Graph items compete by Graph type and
        /// address, and other items by type and address; otherwise all items compete by type and
        /// address. These comparisons use == and are case-sensitive. Example: for smtp items A
        /// (primary), B and C, selecting B leaves A false, B true and C false.
        /// </summary>
        private void SetAsPrimaryAddress(ProxyAddressItem selectedItem)
        {
            bool canHaveCloudPref = false;
            bool usesMSGraph = m_snapinhelper.MSGraphIsRequired();
            #region check for canHaveCloudPref
            foreach (ProxyAddressItem item in m_list_proxyAddresses.Items)
            {
                if (item.IsSMTPAddress() == true)
                {
                    canHaveCloudPref = true;
                    break;
                }
            }
            #endregion
            foreach (ProxyAddressItem pai in m_list_proxyAddresses.Items)
            {
                if (usesMSGraph == true && canHaveCloudPref == true)
                {
                    // checking Graph SMTP Addresses
                    if (selectedItem.IsGraphSmtpAddress() == true && pai.IsGraphSmtpAddress() == true)
                    {
                        if (selectedItem.GetGraphAddressType().ToLower() == pai.GetGraphAddressType().ToLower())
                        {
                            if (selectedItem.GetGraphAddress() == pai.GetGraphAddress())
                            {
                                pai.PrimaryAddress = true;
                            }
                            else
                            {
                                pai.PrimaryAddress = false;
                            }
                        }
                    }
                    else
                    if (selectedItem.IsGraphSmtpAddress() == false && pai.IsGraphSmtpAddress() == false)
                    {
                        // checking normal addresses
                        if (selectedItem.AddressType == pai.AddressType)
                        {
                            if (selectedItem.Address == pai.Address)
                            {
                                pai.PrimaryAddress = true;
                            }
                            else
                            {
                                pai.PrimaryAddress = false;
                            }
                        }
                    }
                }
                else
                {
                    // no msgraph checking
                    if (selectedItem.AddressType == pai.AddressType)
                    {
                        if (selectedItem.Address == pai.Address)
                        {
                            pai.PrimaryAddress = true;
                        }
                        else
                        {
                            pai.PrimaryAddress = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counts listed entries of the given type, compared case-insensitively.
        /// </summary>
        private int CountTypeEntries(string AddressType)
        {
            int retvalue = 0;
            foreach (ProxyAddressItem pai2 in m_list_proxyAddresses.Items)
            {
                if (AddressType.ToLower() == pai2.AddressType.ToLower())
                {
                    retvalue++;
                }
            }
            return retvalue;
        }

        /// <summary>
        /// "Set as primary" button: applies the rule in SetAsPrimaryAddress to the selected item
        /// and marks the addresses changed.
        /// </summary>
        private void OnSetAsReply(object sender, System.EventArgs e)
        {
            if (m_list_proxyAddresses.SelectedIndices.Count > 0)
            {
                ProxyAddressItem pai = (ProxyAddressItem)m_list_proxyAddresses.SelectedItems[0];
                this.SetAsPrimaryAddress(pai);
                SetModified();
                m_proxy_changed = true;
            }
            UpdateProxyPrimary();
            UpdateProxyAddressRemoval();
        }

        /// <summary>
        /// Marks the policy setting changed, except while loading.
        /// </summary>
        private void OnPolicyClick(object sender, System.EventArgs e)
        {
            if (m_init == true)
            {
                return;
            }
            m_policy_changed = true;
            SetModified();
        }

        /// <summary>
        /// Adds a group to the member-of list. The browser shows groups, built-in domains,
        /// organizational units and containers, excluding contacts and names ending in "$", and
        /// lets only groups be selected. It uses the stored credentials unless the stored user name
        /// is the empty string. The group's distinguishedName becomes the new entry, and OnApply
        /// sends the whole list as additions.
        /// </summary>
        private void OnAddMemberOf(object sender, System.EventArgs e)
        {
            string bodyString = m_snapinhelper.GetResourceString("ids_get_memberof");
            ADsBrowser dlg = null;
            if (this.m_credentials != null && this.m_credentials.ADSUsername != "")
            {
                dlg = new ADsBrowser(
                    this.m_credentials.ADSUsername,
                    this.m_credentials.ADSPassword, 
                    this.m_credentials.ADSDCList,
                    this.m_credentials.ADSPort);
            }
            else
            {
                dlg = new ADsBrowser();
            }
            dlg.Headline = bodyString;
            dlg.Owner = this;
            dlg.InitBrowser(ADRootType.rootDomain, "(&(|(objectClass=group)(objectClass=builtinDomain)(objectClass=organizationalUnit)(objectClass=container))(!(objectClass=contact))(!(cn=*$)))", "(&(|(objectClass=group))(!(objectClass=contact))(!(cn=*$)))", "");
            dlg.SetFilterObjectClass("group");
            if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                MemberOfItem mo = new MemberOfItem(dlg.GetObjectAttribute("distinguishedName"));
                m_list_memberOf.Items.Add(mo);
                SetModified();
                m_memberof_changed = true;
            }
        }

        /// <summary>
        /// Records the removed group's DN for OnApply's removal list before the item is dropped
        /// from the view.
        /// </summary>
        private void OnRemoveMemberOf(object sender, System.EventArgs e)
        {
            if (m_list_memberOf.SelectedIndices.Count > 0)
            {
                MemberOfItem mo = (MemberOfItem)m_list_memberOf.SelectedItems[0];
				m_removeof_list.Add(mo.DN);
                mo.Remove();
                SetModified();
                m_memberof_changed = true;
            }
        }

        /// <summary>
        /// Returns the text after the first address that starts exactly with "VOX:", compared
        /// case-sensitively; "VOX:123" gives "123". Returns "" when there is no such address or the
        /// list is empty.
        /// </summary>
        private string GetVoiceAddress()
        {
            string retstr = "";
            string[] addresses = GetProxyAddressList();
            if (addresses == null)
            {
                return retstr;
            }
            foreach (string ea in addresses)
            {
                if (ea.Length >= 4 && ea.Substring(0, 4) == "VOX:")
                {
                    retstr = ea.Substring(4);
                    break;
                }
            }
            return retstr;
        }

        /// <summary>
        /// Opens the details dialog at this dialog's location plus 20 on each axis, passing the
        /// helper, the voice address and the credentials. Apply is enabled afterwards, whatever the
        /// dialog returned.
        /// </summary>
        private void OnDetails(object sender, System.EventArgs e)
        {
            DetailsDialog detDlg = new DetailsDialog(m_snapinhelper, GetVoiceAddress(), m_credentials);
            Point detPnt = this.Location;
            detPnt.X += 20;
            detPnt.Y += 20;
            detDlg.Location = detPnt;
            detDlg.ShowDialog(this);
            SetModified();
        }

        /// <summary>
        /// Builds the full address strings in list order for writing back; returns null for an
        /// empty list, in which case OnApply writes no addresses.
        /// </summary>
        private string[] GetProxyAddressList()
        {
            if (m_list_proxyAddresses.Items.Count == 0)
            {
                return null;
            }
            string[] addresses = new string[m_list_proxyAddresses.Items.Count];
            for (int i = 0; i < m_list_proxyAddresses.Items.Count; i++)
            {
                ProxyAddressItem pai = (ProxyAddressItem)m_list_proxyAddresses.Items[i];
                addresses[i] = pai.FullAddress;
            }
            return addresses;
        }

        /// <summary>
        /// Looks the key up in the satellite resources first and falls back to the built-in
        /// resources only when that lookup throws, which ResourceManager does when no resource set
        /// can be found. A missing key returns null without falling back, and "&lt;?&gt;" is
        /// returned only when both lookups throw.
        /// </summary>
        private string GetResourceString(string str)
        {
            System.Resources.ResourceManager rmUe = new System.Resources.ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", this.GetType().Assembly);
            System.Resources.ResourceManager rmCe = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;
            try
            {
                return rmUe.GetString(str);
            }
            catch
            {
                try
                {
                    return rmCe.GetString(str);
                }
                catch
                {
                    return "<?>";
                }
            }
        }
        /// <summary>
        /// DNs of all listed groups, used as OnApply's additions; null when the list is empty.
        /// </summary>
        private string[] GetMemberOfList()
        {
            if (m_list_memberOf.Items.Count == 0)
            {
                return null;
            }
            string[] addresses = new string[m_list_memberOf.Items.Count];
            for (int i = 0; i < m_list_memberOf.Items.Count; i++)
            {
                MemberOfItem mo = (MemberOfItem)m_list_memberOf.Items[i];
                addresses[i] = mo.DN;
            }
            return addresses;
        }

        /// <summary>
        /// The removed group DNs as a string array; an empty list gives an empty array, and a
        /// failed conversion gives null.
        /// </summary>
        private string[] GetRemoveOfList()
        {
            try
            {
                return (string[])m_removeof_list.ToArray(typeof(string));
            }
            catch
            {
                return null;
            }
        }
        
		private void OnHelp(object sender, System.EventArgs e)
		{
		}

        /// <summary>
        /// Writes the dialog back. The Apply state is captured first, because once the form is
        /// disabled m_apply.Enabled reads false. Directory mode writes every basic, name and phone
        /// attribute on each call, and memberships, addresses and policies only when their flag is
        /// set. Online mode builds argument lists for the matching Set-* calls, and each failure
        /// shows the connection's last error. Finally the extra settings are gathered into the
        /// helper's collection, saved only if Apply was enabled, and cleared.
        /// </summary>
        private void OnApply()
        {
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            bool ret = m_apply.Enabled;
            // The form is disabled during the write, and DoEvents lets the wait cursor and
            // disabled state paint before the calls block the UI thread.
            this.Enabled = false;
            System.Windows.Forms.Application.DoEvents();
            // Save user Settings
            if (this.m_o365 == null)
            {
                m_object.SetAttribute("displayName", m_displayName.Text);
                m_object.SetAttribute("mailNickname", m_mailNickname.Text);
                m_object.SetAttribute("msExchHideFromAddressLists", m_msExchHideFromAddressLists.Checked);
				// Public folders get only the display name, alias and hide flag; the name and
				// phone attributes are skipped for them.
				if (m_itemtype != ADListItemType.ADListItemTypePublicFolder)
				{
					m_object.SetAttribute("givenName", m_givenName.Text);
					m_object.SetAttribute("sn", m_sn.Text);
					m_object.SetAttribute("initials", m_initials.Text);
					m_object.SetAttribute("displayNamePrintable", m_displayNamePrintable.Text);
					m_object.SetAttribute("wWWHomePage", m_wWWHomePage.Text);
					m_object.SetAttribute("info", m_info.Text);
					m_object.SetAttribute("streetAddress", m_streetAddress.Text);
					m_object.SetAttribute("l", m_l.Text);
					m_object.SetAttribute("st", m_st.Text);
					m_object.SetAttribute("postalCode", m_postalCode.Text);
					m_object.SetAttribute("telephoneNumber", m_telephoneNumber.Text);
					m_object.SetAttribute("pager", m_pager.Text);
					m_object.SetAttribute("facsimileTelephoneNumber", m_facsimileTelephoneNumber.Text);
					m_object.SetAttribute("homePhone", m_homePhone.Text);
					m_object.SetAttribute("mobile", m_mobile.Text);
				}
				// Additions and removals go in one SetMemberOf call, and the removal list is then
				// emptied so a later apply does not remove the same groups again.
				if (m_memberof_changed)
                {
                    string[] addgroups = GetMemberOfList();
                    string[] delgroups = GetRemoveOfList();
                    m_object.SetMemberOf(delgroups, addgroups);
                    this.m_removeof_list.Clear();
                }
                // An empty address list yields null, and nothing is written.
                if (m_proxy_changed)
                {
                    string[] pa = GetProxyAddressList();
                    if (pa != null)
                    {
                        m_object.SetMultiValueAttributes("proxyAddresses", pa);
                    }
				}
				// The checkbox moves the fixed identifier between the included and excluded policy
				// attributes and clears the other one.
				if (m_policy_changed)
                {
                    if (m_recip_policy.Checked)
                    {
                        m_object.SetAttribute("msExchPoliciesExcluded", "");
                        m_object.SetAttribute("msExchPoliciesIncluded", "{26491CFC-9E50-4857-861B-0CB8DF22B5D7}");
                    }
                    else
                    {
                        m_object.SetAttribute("msExchPoliciesIncluded", "");
                        m_object.SetAttribute("msExchPoliciesExcluded", "{26491CFC-9E50-4857-861B-0CB8DF22B5D7}");
                    }
				}
            }
            else
            {
                // User: names, notes, postal address and phones go to Set-User; alias, hide flag
                // and, when changed, the addresses go to Set-Mailbox. The second call runs even
                // when the first fails.
                if (m_itemtype == ADListItemType.ADListItemTypeUser)
                {
                    List<O365ValueItem> argsUser = new List<O365ValueItem>();
                    List<O365ValueItem> argsMailbox = new List<O365ValueItem>();

                    argsUser.Add(new O365ValueItem("DisplayName", m_displayName.Text));
                    argsMailbox.Add(new O365ValueItem("Alias", m_mailNickname.Text));
                    argsMailbox.Add(new O365ValueItem("HiddenFromAddressListsEnabled", m_msExchHideFromAddressLists.Checked));

                    argsUser.Add(new O365ValueItem("FirstName", m_givenName.Text));
                    argsUser.Add(new O365ValueItem("LastName", m_sn.Text));
                    argsUser.Add(new O365ValueItem("Initials", m_initials.Text));
                    argsUser.Add(new O365ValueItem("Name", m_name.Text));
                    argsUser.Add(new O365ValueItem("Webpage", m_wWWHomePage.Text));
                    argsUser.Add(new O365ValueItem("Notes", m_info.Text));
                    argsUser.Add(new O365ValueItem("StreetAddress", m_streetAddress.Text));
                    argsUser.Add(new O365ValueItem("City", m_l.Text));
                    argsUser.Add(new O365ValueItem("StateOrProvince", m_st.Text));
                    argsUser.Add(new O365ValueItem("PostalCode", m_postalCode.Text));
                    argsUser.Add(new O365ValueItem("Phone", m_telephoneNumber.Text));
                    argsUser.Add(new O365ValueItem("Pager", m_pager.Text));
                    argsUser.Add(new O365ValueItem("Fax", m_facsimileTelephoneNumber.Text));
                    argsUser.Add(new O365ValueItem("HomePhone", m_homePhone.Text));
                    argsUser.Add(new O365ValueItem("MobilePhone", m_mobile.Text));

                    if (m_proxy_changed == true)
                    {
                        CsLog.Log(string.Format("Apply(): Proxy addresses changed. Try to set new values."));
                        string[] pa = GetProxyAddressList();
                        if (pa != null)
                        {
                            argsMailbox.Add(new O365ValueItem("EmailAddresses", pa));
                        }
                    }

                    if (m_o365.SetValues("Set-User", this.m_ews_address, argsUser) == false)
                    {
                        CsLog.Log(string.Format("Apply(): Cannot save user values for {0}.", this.m_ews_address));
                        CsLog.Log(string.Format("Apply(): {0}.", m_o365.GetLastErrorText()));
                        System.Windows.Forms.MessageBox.Show(
                            this,
                            GetResourceString("ids_save_user_error") + "\r\n\r\n" + m_o365.GetLastErrorText(), 
                            GetResourceString("ids_save_user_error_"), 
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }
                    if (m_o365.SetValues("Set-Mailbox", this.m_ews_address, argsMailbox) == false)
                    {
                        CsLog.Log(string.Format("Apply(): Cannot save user mailbox values for {0}.", this.m_ews_address));
                        CsLog.Log(string.Format("Apply(): {0}.", m_o365.GetLastErrorText()));
                        System.Windows.Forms.MessageBox.Show(
                            this,
                            GetResourceString("ids_save_mailbox_error") + "\r\n\r\n" + m_o365.GetLastErrorText(), 
                            GetResourceString("ids_save_user_error_"), 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Error);
                    }


                    // The connection's debug entries are logged by severity, for user saves only;
                    // entries of any other severity are not logged.
                    CsLog.Log("Apply(): Internal Debug Infos -begin------------------");
                    foreach (_DebugInfo debug in m_o365.GetDebugInfo())
                    {
                        if (debug.DebugType == _DebugType.Info)
                        {
                            CsLog.Log("INFO   : " + debug.DebugText);
                        }
                        else if (debug.DebugType == _DebugType.Error)
                        {
                            CsLog.Log("ERROR  : " + debug.DebugText);
                        }
                        else if (debug.DebugType == _DebugType.Warning)
                        {
                            CsLog.Log("WARNING: " + debug.DebugText);
                        }
                    }
                    CsLog.Log("Apply(): Internal Debug Infos -end--------------------");
                }
                else if (m_itemtype == ADListItemType.ADListItemTypeContact)
                {
                    // Contact: the same split, with Set-Contact for names, postal address and
                    // phones and Set-MailContact for alias, hide flag and addresses.
                    List<O365ValueItem> argsContact = new List<O365ValueItem>();
                    List<O365ValueItem> argsMailContact = new List<O365ValueItem>();

                    argsContact.Add(new O365ValueItem("DisplayName", m_displayName.Text));
                    argsMailContact.Add(new O365ValueItem("Alias", m_mailNickname.Text));
                    argsMailContact.Add(new O365ValueItem("HiddenFromAddressListsEnabled", m_msExchHideFromAddressLists.Checked));

                    argsContact.Add(new O365ValueItem("FirstName", m_givenName.Text));
                    argsContact.Add(new O365ValueItem("LastName", m_sn.Text));
                    argsContact.Add(new O365ValueItem("Initials", m_initials.Text));
                    argsContact.Add(new O365ValueItem("Name", m_name.Text));
                    argsContact.Add(new O365ValueItem("Webpage", m_wWWHomePage.Text));
                    argsContact.Add(new O365ValueItem("Notes", m_info.Text));
                    argsContact.Add(new O365ValueItem("StreetAddress", m_streetAddress.Text));
                    argsContact.Add(new O365ValueItem("City", m_l.Text));
                    argsContact.Add(new O365ValueItem("StateOrProvince", m_st.Text));
                    argsContact.Add(new O365ValueItem("PostalCode", m_postalCode.Text));
                    argsContact.Add(new O365ValueItem("Phone", m_telephoneNumber.Text));
                    argsContact.Add(new O365ValueItem("Pager", m_pager.Text));
                    argsContact.Add(new O365ValueItem("Fax", m_facsimileTelephoneNumber.Text));
                    argsContact.Add(new O365ValueItem("HomePhone", m_homePhone.Text));
                    argsContact.Add(new O365ValueItem("MobilePhone", m_mobile.Text));

                    if (m_proxy_changed == true)
                    {
                        string[] pa = GetProxyAddressList();
                        if (pa != null)
                        {
                            argsMailContact.Add(new O365ValueItem("EmailAddresses", pa));
                        }
                    }
                    if (m_o365.SetValues("Set-Contact", this.m_ews_address, argsContact) == false)
                    {
                        CsLog.Log(string.Format("Apply(): Cannot save contact values for {0}.", this.m_ews_address));
                        CsLog.Log(string.Format("Apply(): {0}.", m_o365.GetLastErrorText()));
                        System.Windows.Forms.MessageBox.Show(
                            this,
                            GetResourceString("ids_save_user_error") + "\r\n\r\n" + m_o365.GetLastErrorText(),
                            GetResourceString("ids_save_user_error_"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }
                    if (m_o365.SetValues("Set-MailContact", this.m_ews_address, argsMailContact) == false)
                    {
                        CsLog.Log(string.Format("Apply(): Cannot save contact mail values for {0}.", this.m_ews_address));
                        CsLog.Log(string.Format("Apply(): {0}.", m_o365.GetLastErrorText()));
                        System.Windows.Forms.MessageBox.Show(
                            this,
                            GetResourceString("ids_save_mailbox_error") + "\r\n\r\n" + m_o365.GetLastErrorText(),
                            GetResourceString("ids_save_user_error_"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }
                }
                else if (m_itemtype == ADListItemType.ADListItemTypePublicFolder)
                {
                    // Public folder: one argument list for Set-MailPublicFolder.
                    List<O365ValueItem> args = new List<O365ValueItem>();

                    args.Add(new O365ValueItem("DisplayName", m_displayName.Text));
                    args.Add(new O365ValueItem("Alias", m_mailNickname.Text));
                    args.Add(new O365ValueItem("HiddenFromAddressListsEnabled", m_msExchHideFromAddressLists.Checked));

                    if (m_proxy_changed == true)
                    {
                        string[] pa = GetProxyAddressList();
                        if (pa != null)
                        {
                            args.Add(new O365ValueItem("EmailAddresses", pa));
                        }
                    }

                    if (m_o365.SetValues("Set-MailPublicFolder", this.m_ews_address, args) == false)
                    {
                        CsLog.Log(string.Format("Apply(): Cannot save public folder mailbox values for {0}.", this.m_ews_address));
                        CsLog.Log(string.Format("Apply(): {0}.", m_o365.GetLastErrorText()));
                        System.Windows.Forms.MessageBox.Show(
                            this,
                            GetResourceString("ids_save_mailbox_error") + "\r\n\r\n" + m_o365.GetLastErrorText(),
                            GetResourceString("ids_save_user_error_"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }
                }
            }

            // save office master stuff if required
            if (this.m_o365 == null ||
                (m_itemtype != ADListItemType.ADListItemTypeContact &&
                 m_itemtype != ADListItemType.ADListItemTypePublicFolder))
            {
                // The collected settings need base-node access; without it the method only logs
                // that they cannot be saved.
                if (m_noaccess == true)
                {
                    CsLog.Log(string.Format("Apply(): There is no access to a basenode. OfficeMaster values cannot be saved."));
                }
                else
                {
                    string tempstr = "";
                    // USP value rules: "~E" is stored as "~D", and a value longer than two
                    // characters without "~A" gets it prepended, so "CN=G" becomes "~ACN=G". A
                    // two-character value such as "~D" is stored unchanged, and an empty value is
                    // not stored.
                    tempstr = m_snapinhelper.GetComboBoxValue(m_usp);
                    if (tempstr == "~E")
                    {
                        tempstr = "~D";
                    }
                    if (tempstr.Length > 0)
                    {
                        if (tempstr.Contains("~A") == false && tempstr.Length > 2)
                        {
                            tempstr = "~A" + tempstr;
                        }
                        m_snapinhelper.AddValueToCollect("USP", tempstr);
                    }
                    // An empty PIN is stored as "~D"; otherwise the last typed PIN is stored.
                    if (m_vpn_copy == "")
                    {
                        m_snapinhelper.AddValueToCollect("VPN", "~D");
                    }
                    else
                    {
                        m_snapinhelper.AddValueToCollect("VPN", m_vpn_copy);
                    }
                    // Each OM combo value is added only when it is non-empty; the m_sms combo is
                    // stored under the "SNR" key.
                    tempstr = m_snapinhelper.GetComboBoxValue(m_sid);
                    if (tempstr.Length > 0)
                    {
                        m_snapinhelper.AddValueToCollect("SID", tempstr);
                    }
                    tempstr = m_snapinhelper.GetComboBoxValue(m_stx);
                    if (tempstr.Length > 0)
                    {
                        m_snapinhelper.AddValueToCollect("STX", tempstr);
                    }
                    tempstr = m_snapinhelper.GetFileComboBoxValue(m_cvt);
                    if (tempstr.Length > 0)
                    {
                        m_snapinhelper.AddValueToCollect("CVT", tempstr);
                    }
                    tempstr = m_snapinhelper.GetFileComboBoxValue(m_sit);
                    if (tempstr.Length > 0)
                    {
                        m_snapinhelper.AddValueToCollect("SIT", tempstr);
                    }
                    tempstr = m_snapinhelper.GetComboBoxValue(m_bco);
                    if (tempstr.Length > 0)
                    {
                        m_snapinhelper.AddValueToCollect("BCO", tempstr);
                    }
                    tempstr = m_snapinhelper.GetComboBoxValue(m_tkd);
                    if (tempstr.Length > 0)
                    {
                        m_snapinhelper.AddValueToCollect("TKD", tempstr);
                    }
                    tempstr = m_snapinhelper.GetComboBoxValue(m_sms);
                    if (tempstr.Length > 0)
                    {
                        m_snapinhelper.AddValueToCollect("SNR", tempstr);
                    }
                    tempstr = m_snapinhelper.GetListComboBoxValue(m_vlg);
                    if (tempstr.Length > 0)
                    {
                        m_snapinhelper.AddValueToCollect("VLG", tempstr);
                    }
                    tempstr = m_snapinhelper.GetComboBoxValue(m_vpr);
                    if (tempstr.Length > 0)
                    {
                        m_snapinhelper.AddValueToCollect("VPR", tempstr);
                    }
                    // VPP is always stored, as "1" or "0".
                    if (m_vpp.Checked)
                    {
                        m_snapinhelper.AddValueToCollect("VPP", "1");
                    }
                    else
                    {
                        m_snapinhelper.AddValueToCollect("VPP", "0");
                    }
                    // The collection is saved only when Apply was enabled on entry, so OK without
                    // edits leaves the stored settings as they were; it is emptied either way.
                    if (ret == true)
                    {
                        m_snapinhelper.SaveCollection();
                    }
                    m_snapinhelper.DeleteCollection();
                }
            }
            // Restores the cursor and re-enables the form; Update repaints it at once.
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Enabled = true;
            this.Update();
        }

        #region Designcode
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserProperties));
            this.m_help = new System.Windows.Forms.Button();
            this.m_apply = new System.Windows.Forms.Button();
            this.m_cancel = new System.Windows.Forms.Button();
            this.m_ok = new System.Windows.Forms.Button();
            this.m_main_tab = new System.Windows.Forms.TabControl();
            this.m_tab_general = new System.Windows.Forms.TabPage();
            this.m_targetAddress = new System.Windows.Forms.TextBox();
            this.m_label_targetAddress = new System.Windows.Forms.Label();
            this.m_icon = new System.Windows.Forms.PictureBox();
            this.m_msExchHideFromAddressLists = new System.Windows.Forms.CheckBox();
            this.m_mailNickname = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_displayName = new System.Windows.Forms.TextBox();
            this.m_tab_user_info = new System.Windows.Forms.TabPage();
            this.label8 = new System.Windows.Forms.Label();
            this.m_info = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.m_wWWHomePage = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.m_displayNamePrintable = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.m_name = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.m_sn = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_initials = new System.Windows.Forms.TextBox();
            this.m_givenName = new System.Windows.Forms.TextBox();
            this.m_tab_phone = new System.Windows.Forms.TabPage();
            this.label19 = new System.Windows.Forms.Label();
            this.m_mobile = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.m_homePhone = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.m_facsimileTelephoneNumber = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.m_pager = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.m_telephoneNumber = new System.Windows.Forms.TextBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.m_co = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.m_postalCode = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.m_st = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.m_l = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.m_streetAddress = new System.Windows.Forms.TextBox();
            this.m_tab_memberof = new System.Windows.Forms.TabPage();
            this.m_modify_strip = new System.Windows.Forms.ToolStrip();
            this.m_memberOf_add = new System.Windows.Forms.ToolStripButton();
            this.m_memberOf_remove = new System.Windows.Forms.ToolStripButton();
            this.m_list_memberOf = new System.Windows.Forms.ListView();
            this.m_member_of_col1 = new System.Windows.Forms.ColumnHeader();
            this.m_member_of_col2 = new System.Windows.Forms.ColumnHeader();
            this.m_tab_proxy = new System.Windows.Forms.TabPage();
            this.m_recip_policy = new System.Windows.Forms.CheckBox();
            this.m_list_proxyAddresses = new System.Windows.Forms.ListView();
            this.m_list_address_col = new System.Windows.Forms.ColumnHeader();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.m_addresses_strip = new System.Windows.Forms.ToolStrip();
            this.m_address_add = new System.Windows.Forms.ToolStripButton();
            this.m_address_edit = new System.Windows.Forms.ToolStripButton();
            this.m_address_remove = new System.Windows.Forms.ToolStripButton();
            this.m_address_reply = new System.Windows.Forms.ToolStripButton();
            this.m_convert_address = new System.Windows.Forms.ToolStripButton();
            this.m_tab_om = new System.Windows.Forms.TabPage();
            this.m_version = new System.Windows.Forms.Label();
            this.m_details = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.m_reset_pin = new System.Windows.Forms.Button();
            this.m_vpp = new System.Windows.Forms.CheckBox();
            this.m_vpn = new System.Windows.Forms.TextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.m_vpr = new fenrilin.SnapInCombobox();
            this.m_vlg = new fenrilin.SnapInCombobox();
            this.label32 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.m_sms = new fenrilin.SnapInCombobox();
            this.label30 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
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
            this.m_brs_usp = new System.Windows.Forms.Button();
            this.m_usp = new fenrilin.SnapInCombobox();
            this.label22 = new System.Windows.Forms.Label();
            this.m_panel_info = new System.Windows.Forms.Panel();
            this.m_info_progress = new System.Windows.Forms.ProgressBar();
            this.m_label_info = new System.Windows.Forms.Label();
            this.m_label_wait = new System.Windows.Forms.Label();
            this.m_main_tab.SuspendLayout();
            this.m_tab_general.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_icon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.m_tab_user_info.SuspendLayout();
            this.m_tab_phone.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.m_tab_memberof.SuspendLayout();
            this.m_modify_strip.SuspendLayout();
            this.m_tab_proxy.SuspendLayout();
            this.m_addresses_strip.SuspendLayout();
            this.m_tab_om.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.m_panel_info.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_help
            // 
            resources.ApplyResources(this.m_help, "m_help");
            this.m_help.Name = "m_help";
            this.m_help.UseVisualStyleBackColor = true;
            this.m_help.Click += new System.EventHandler(this.OnHelp);
            // 
            // m_apply
            // 
            resources.ApplyResources(this.m_apply, "m_apply");
            this.m_apply.Name = "m_apply";
            this.m_apply.UseVisualStyleBackColor = true;
            this.m_apply.Click += new System.EventHandler(this.OnApply);
            // 
            // m_cancel
            // 
            resources.ApplyResources(this.m_cancel, "m_cancel");
            this.m_cancel.Name = "m_cancel";
            this.m_cancel.UseVisualStyleBackColor = true;
            this.m_cancel.Click += new System.EventHandler(this.OnCancel);
            // 
            // m_ok
            // 
            resources.ApplyResources(this.m_ok, "m_ok");
            this.m_ok.Name = "m_ok";
            this.m_ok.UseVisualStyleBackColor = true;
            this.m_ok.Click += new System.EventHandler(this.OnOK);
            // 
            // m_main_tab
            // 
            resources.ApplyResources(this.m_main_tab, "m_main_tab");
            this.m_main_tab.Controls.Add(this.m_tab_general);
            this.m_main_tab.Controls.Add(this.m_tab_user_info);
            this.m_main_tab.Controls.Add(this.m_tab_phone);
            this.m_main_tab.Controls.Add(this.m_tab_memberof);
            this.m_main_tab.Controls.Add(this.m_tab_proxy);
            this.m_main_tab.Controls.Add(this.m_tab_om);
            this.m_main_tab.Multiline = true;
            this.m_main_tab.Name = "m_main_tab";
            this.m_main_tab.SelectedIndex = 0;
            this.m_main_tab.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
            // 
            // m_tab_general
            // 
            resources.ApplyResources(this.m_tab_general, "m_tab_general");
            this.m_tab_general.Controls.Add(this.m_targetAddress);
            this.m_tab_general.Controls.Add(this.m_label_targetAddress);
            this.m_tab_general.Controls.Add(this.m_icon);
            this.m_tab_general.Controls.Add(this.m_msExchHideFromAddressLists);
            this.m_tab_general.Controls.Add(this.m_mailNickname);
            this.m_tab_general.Controls.Add(this.label1);
            this.m_tab_general.Controls.Add(this.pictureBox1);
            this.m_tab_general.Controls.Add(this.m_displayName);
            this.m_tab_general.Name = "m_tab_general";
            this.m_tab_general.UseVisualStyleBackColor = true;
            // 
            // m_targetAddress
            // 
            resources.ApplyResources(this.m_targetAddress, "m_targetAddress");
            this.m_targetAddress.Name = "m_targetAddress";
            this.m_targetAddress.TextChanged += new System.EventHandler(this.OnOfficeMasterModified);
            // 
            // m_label_targetAddress
            // 
            resources.ApplyResources(this.m_label_targetAddress, "m_label_targetAddress");
            this.m_label_targetAddress.Name = "m_label_targetAddress";
            // 
            // m_icon
            // 
            resources.ApplyResources(this.m_icon, "m_icon");
            this.m_icon.BackColor = System.Drawing.Color.Transparent;
            this.m_icon.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.mailbox_big;
            this.m_icon.Name = "m_icon";
            this.m_icon.TabStop = false;
            // 
            // m_msExchHideFromAddressLists
            // 
            resources.ApplyResources(this.m_msExchHideFromAddressLists, "m_msExchHideFromAddressLists");
            this.m_msExchHideFromAddressLists.Name = "m_msExchHideFromAddressLists";
            this.m_msExchHideFromAddressLists.UseVisualStyleBackColor = true;
            this.m_msExchHideFromAddressLists.Click += new System.EventHandler(this.OnOfficeMasterModified);
            // 
            // m_mailNickname
            // 
            resources.ApplyResources(this.m_mailNickname, "m_mailNickname");
            this.m_mailNickname.Name = "m_mailNickname";
            this.m_mailNickname.TextChanged += new System.EventHandler(this.OnOfficeMasterModified);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // m_displayName
            // 
            resources.ApplyResources(this.m_displayName, "m_displayName");
            this.m_displayName.Name = "m_displayName";
            this.m_displayName.TextChanged += new System.EventHandler(this.OnOfficeMasterModified);
            // 
            // m_tab_user_info
            // 
            resources.ApplyResources(this.m_tab_user_info, "m_tab_user_info");
            this.m_tab_user_info.Controls.Add(this.label8);
            this.m_tab_user_info.Controls.Add(this.m_info);
            this.m_tab_user_info.Controls.Add(this.label7);
            this.m_tab_user_info.Controls.Add(this.m_wWWHomePage);
            this.m_tab_user_info.Controls.Add(this.label6);
            this.m_tab_user_info.Controls.Add(this.m_displayNamePrintable);
            this.m_tab_user_info.Controls.Add(this.label5);
            this.m_tab_user_info.Controls.Add(this.m_name);
            this.m_tab_user_info.Controls.Add(this.label4);
            this.m_tab_user_info.Controls.Add(this.m_sn);
            this.m_tab_user_info.Controls.Add(this.label3);
            this.m_tab_user_info.Controls.Add(this.label2);
            this.m_tab_user_info.Controls.Add(this.m_initials);
            this.m_tab_user_info.Controls.Add(this.m_givenName);
            this.m_tab_user_info.Name = "m_tab_user_info";
            this.m_tab_user_info.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // m_info
            // 
            resources.ApplyResources(this.m_info, "m_info");
            this.m_info.Name = "m_info";
            this.m_info.TextChanged += new System.EventHandler(this.OnOfficeMasterModified);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // m_wWWHomePage
            // 
            resources.ApplyResources(this.m_wWWHomePage, "m_wWWHomePage");
            this.m_wWWHomePage.Name = "m_wWWHomePage";
            this.m_wWWHomePage.TextChanged += new System.EventHandler(this.OnOfficeMasterModified);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // m_displayNamePrintable
            // 
            resources.ApplyResources(this.m_displayNamePrintable, "m_displayNamePrintable");
            this.m_displayNamePrintable.Name = "m_displayNamePrintable";
            this.m_displayNamePrintable.TextChanged += new System.EventHandler(this.OnOfficeMasterModified);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // m_name
            // 
            resources.ApplyResources(this.m_name, "m_name");
            this.m_name.Name = "m_name";
            this.m_name.ReadOnly = true;
            this.m_name.TextChanged += new System.EventHandler(this.OnOfficeMasterModified);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // m_sn
            // 
            resources.ApplyResources(this.m_sn, "m_sn");
            this.m_sn.Name = "m_sn";
            this.m_sn.TextChanged += new System.EventHandler(this.OnOfficeMasterModified);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // m_initials
            // 
            resources.ApplyResources(this.m_initials, "m_initials");
            this.m_initials.Name = "m_initials";
            this.m_initials.TextChanged += new System.EventHandler(this.OnOfficeMasterModified);
            // 
            // m_givenName
            // 
            resources.ApplyResources(this.m_givenName, "m_givenName");
            this.m_givenName.Name = "m_givenName";
            this.m_givenName.TextChanged += new System.EventHandler(this.OnOfficeMasterModified);
            // 
            // m_tab_phone
            // 
            resources.ApplyResources(this.m_tab_phone, "m_tab_phone");
            this.m_tab_phone.Controls.Add(this.label19);
            this.m_tab_phone.Controls.Add(this.m_mobile);
            this.m_tab_phone.Controls.Add(this.label17);
            this.m_tab_phone.Controls.Add(this.m_homePhone);
            this.m_tab_phone.Controls.Add(this.label18);
            this.m_tab_phone.Controls.Add(this.m_facsimileTelephoneNumber);
            this.m_tab_phone.Controls.Add(this.label15);
            this.m_tab_phone.Controls.Add(this.m_pager);
            this.m_tab_phone.Controls.Add(this.label16);
            this.m_tab_phone.Controls.Add(this.m_telephoneNumber);
            this.m_tab_phone.Controls.Add(this.pictureBox3);
            this.m_tab_phone.Controls.Add(this.label14);
            this.m_tab_phone.Controls.Add(this.label13);
            this.m_tab_phone.Controls.Add(this.m_co);
            this.m_tab_phone.Controls.Add(this.label12);
            this.m_tab_phone.Controls.Add(this.m_postalCode);
            this.m_tab_phone.Controls.Add(this.label11);
            this.m_tab_phone.Controls.Add(this.m_st);
            this.m_tab_phone.Controls.Add(this.label10);
            this.m_tab_phone.Controls.Add(this.m_l);
            this.m_tab_phone.Controls.Add(this.label9);
            this.m_tab_phone.Controls.Add(this.m_streetAddress);
            this.m_tab_phone.Name = "m_tab_phone";
            this.m_tab_phone.UseVisualStyleBackColor = true;
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // m_mobile
            // 
            resources.ApplyResources(this.m_mobile, "m_mobile");
            this.m_mobile.Name = "m_mobile";
            this.m_mobile.TextChanged += new System.EventHandler(this.OnOfficeMasterModified);
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // m_homePhone
            // 
            resources.ApplyResources(this.m_homePhone, "m_homePhone");
            this.m_homePhone.Name = "m_homePhone";
            this.m_homePhone.TextChanged += new System.EventHandler(this.OnOfficeMasterModified);
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // m_facsimileTelephoneNumber
            // 
            resources.ApplyResources(this.m_facsimileTelephoneNumber, "m_facsimileTelephoneNumber");
            this.m_facsimileTelephoneNumber.Name = "m_facsimileTelephoneNumber";
            this.m_facsimileTelephoneNumber.TextChanged += new System.EventHandler(this.OnOfficeMasterModified);
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // m_pager
            // 
            resources.ApplyResources(this.m_pager, "m_pager");
            this.m_pager.Name = "m_pager";
            this.m_pager.TextChanged += new System.EventHandler(this.OnOfficeMasterModified);
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // m_telephoneNumber
            // 
            resources.ApplyResources(this.m_telephoneNumber, "m_telephoneNumber");
            this.m_telephoneNumber.Name = "m_telephoneNumber";
            this.m_telephoneNumber.TextChanged += new System.EventHandler(this.OnOfficeMasterModified);
            // 
            // pictureBox3
            // 
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // m_co
            // 
            resources.ApplyResources(this.m_co, "m_co");
            this.m_co.Name = "m_co";
            this.m_co.ReadOnly = true;
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // m_postalCode
            // 
            resources.ApplyResources(this.m_postalCode, "m_postalCode");
            this.m_postalCode.Name = "m_postalCode";
            this.m_postalCode.TextChanged += new System.EventHandler(this.OnOfficeMasterModified);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // m_st
            // 
            resources.ApplyResources(this.m_st, "m_st");
            this.m_st.Name = "m_st";
            this.m_st.TextChanged += new System.EventHandler(this.OnOfficeMasterModified);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // m_l
            // 
            resources.ApplyResources(this.m_l, "m_l");
            this.m_l.Name = "m_l";
            this.m_l.TextChanged += new System.EventHandler(this.OnOfficeMasterModified);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // m_streetAddress
            // 
            resources.ApplyResources(this.m_streetAddress, "m_streetAddress");
            this.m_streetAddress.Name = "m_streetAddress";
            this.m_streetAddress.TextChanged += new System.EventHandler(this.OnOfficeMasterModified);
            // 
            // m_tab_memberof
            // 
            resources.ApplyResources(this.m_tab_memberof, "m_tab_memberof");
            this.m_tab_memberof.Controls.Add(this.m_modify_strip);
            this.m_tab_memberof.Controls.Add(this.m_list_memberOf);
            this.m_tab_memberof.Name = "m_tab_memberof";
            this.m_tab_memberof.UseVisualStyleBackColor = true;
            // 
            // m_modify_strip
            // 
            resources.ApplyResources(this.m_modify_strip, "m_modify_strip");
            this.m_modify_strip.BackColor = System.Drawing.Color.Transparent;
            this.m_modify_strip.CanOverflow = false;
            this.m_modify_strip.GripMargin = new System.Windows.Forms.Padding(0);
            this.m_modify_strip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_modify_strip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_memberOf_add,
            this.m_memberOf_remove});
            this.m_modify_strip.Name = "m_modify_strip";
            this.m_modify_strip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // m_memberOf_add
            // 
            resources.ApplyResources(this.m_memberOf_add, "m_memberOf_add");
            this.m_memberOf_add.Name = "m_memberOf_add";
            this.m_memberOf_add.Click += new System.EventHandler(this.OnAddMemberOf);
            // 
            // m_memberOf_remove
            // 
            resources.ApplyResources(this.m_memberOf_remove, "m_memberOf_remove");
            this.m_memberOf_remove.Name = "m_memberOf_remove";
            this.m_memberOf_remove.Click += new System.EventHandler(this.OnRemoveMemberOf);
            // 
            // m_list_memberOf
            // 
            resources.ApplyResources(this.m_list_memberOf, "m_list_memberOf");
            this.m_list_memberOf.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_member_of_col1,
            this.m_member_of_col2});
            this.m_list_memberOf.FullRowSelect = true;
            this.m_list_memberOf.HideSelection = false;
            this.m_list_memberOf.MultiSelect = false;
            this.m_list_memberOf.Name = "m_list_memberOf";
            this.m_list_memberOf.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_list_memberOf.UseCompatibleStateImageBehavior = false;
            this.m_list_memberOf.View = System.Windows.Forms.View.Details;
            // 
            // m_member_of_col1
            // 
            resources.ApplyResources(this.m_member_of_col1, "m_member_of_col1");
            // 
            // m_member_of_col2
            // 
            resources.ApplyResources(this.m_member_of_col2, "m_member_of_col2");
            // 
            // m_tab_proxy
            // 
            resources.ApplyResources(this.m_tab_proxy, "m_tab_proxy");
            this.m_tab_proxy.Controls.Add(this.m_recip_policy);
            this.m_tab_proxy.Controls.Add(this.m_list_proxyAddresses);
            this.m_tab_proxy.Controls.Add(this.label21);
            this.m_tab_proxy.Controls.Add(this.label20);
            this.m_tab_proxy.Controls.Add(this.m_addresses_strip);
            this.m_tab_proxy.Name = "m_tab_proxy";
            this.m_tab_proxy.UseVisualStyleBackColor = true;
            // 
            // m_recip_policy
            // 
            resources.ApplyResources(this.m_recip_policy, "m_recip_policy");
            this.m_recip_policy.Name = "m_recip_policy";
            this.m_recip_policy.UseVisualStyleBackColor = true;
            this.m_recip_policy.Click += new System.EventHandler(this.OnPolicyClick);
            // 
            // m_list_proxyAddresses
            // 
            resources.ApplyResources(this.m_list_proxyAddresses, "m_list_proxyAddresses");
            this.m_list_proxyAddresses.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_list_address_col});
            this.m_list_proxyAddresses.FullRowSelect = true;
            this.m_list_proxyAddresses.HideSelection = false;
            this.m_list_proxyAddresses.MultiSelect = false;
            this.m_list_proxyAddresses.Name = "m_list_proxyAddresses";
            this.m_list_proxyAddresses.UseCompatibleStateImageBehavior = false;
            this.m_list_proxyAddresses.View = System.Windows.Forms.View.Details;
            this.m_list_proxyAddresses.Click += new System.EventHandler(this.OnClickProxyAddresses);
            this.m_list_proxyAddresses.DoubleClick += new System.EventHandler(this.OnDoubleClickEMailAddress);
            // 
            // m_list_address_col
            // 
            resources.ApplyResources(this.m_list_address_col, "m_list_address_col");
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // m_addresses_strip
            // 
            resources.ApplyResources(this.m_addresses_strip, "m_addresses_strip");
            this.m_addresses_strip.BackColor = System.Drawing.Color.Transparent;
            this.m_addresses_strip.GripMargin = new System.Windows.Forms.Padding(0);
            this.m_addresses_strip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_addresses_strip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_address_add,
            this.m_address_edit,
            this.m_address_remove,
            this.m_address_reply,
            this.m_convert_address});
            this.m_addresses_strip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.m_addresses_strip.Name = "m_addresses_strip";
            this.m_addresses_strip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // m_address_add
            // 
            resources.ApplyResources(this.m_address_add, "m_address_add");
            this.m_address_add.Name = "m_address_add";
            this.m_address_add.Click += new System.EventHandler(this.OnAddEMailAddress);
            // 
            // m_address_edit
            // 
            resources.ApplyResources(this.m_address_edit, "m_address_edit");
            this.m_address_edit.Name = "m_address_edit";
            this.m_address_edit.Click += new System.EventHandler(this.OnEditEmailAddress);
            // 
            // m_address_remove
            // 
            resources.ApplyResources(this.m_address_remove, "m_address_remove");
            this.m_address_remove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_address_remove.Name = "m_address_remove";
            this.m_address_remove.Click += new System.EventHandler(this.OnRemoveEmailAddress);
            // 
            // m_address_reply
            // 
            resources.ApplyResources(this.m_address_reply, "m_address_reply");
            this.m_address_reply.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.m_address_reply.Name = "m_address_reply";
            this.m_address_reply.Click += new System.EventHandler(this.OnSetAsReply);
            // 
            // m_convert_address
            // 
            resources.ApplyResources(this.m_convert_address, "m_convert_address");
            this.m_convert_address.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.CloudAddress32;
            this.m_convert_address.Name = "m_convert_address";
            this.m_convert_address.Click += new System.EventHandler(this.OnConvertAddress);
            // 
            // m_tab_om
            // 
            resources.ApplyResources(this.m_tab_om, "m_tab_om");
            this.m_tab_om.Controls.Add(this.m_version);
            this.m_tab_om.Controls.Add(this.m_details);
            this.m_tab_om.Controls.Add(this.groupBox3);
            this.m_tab_om.Controls.Add(this.groupBox2);
            this.m_tab_om.Controls.Add(this.groupBox1);
            this.m_tab_om.Controls.Add(this.m_brs_usp);
            this.m_tab_om.Controls.Add(this.m_usp);
            this.m_tab_om.Controls.Add(this.label22);
            this.m_tab_om.Name = "m_tab_om";
            this.m_tab_om.UseVisualStyleBackColor = true;
            // 
            // m_version
            // 
            resources.ApplyResources(this.m_version, "m_version");
            this.m_version.Name = "m_version";
            // 
            // m_details
            // 
            resources.ApplyResources(this.m_details, "m_details");
            this.m_details.Name = "m_details";
            this.m_details.UseVisualStyleBackColor = true;
            this.m_details.Click += new System.EventHandler(this.OnDetails);
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.m_reset_pin);
            this.groupBox3.Controls.Add(this.m_vpp);
            this.groupBox3.Controls.Add(this.m_vpn);
            this.groupBox3.Controls.Add(this.label31);
            this.groupBox3.Controls.Add(this.label33);
            this.groupBox3.Controls.Add(this.m_vpr);
            this.groupBox3.Controls.Add(this.m_vlg);
            this.groupBox3.Controls.Add(this.label32);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // m_reset_pin
            // 
            resources.ApplyResources(this.m_reset_pin, "m_reset_pin");
            this.m_reset_pin.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.remove_button;
            this.m_reset_pin.Name = "m_reset_pin";
            this.m_reset_pin.UseVisualStyleBackColor = true;
            this.m_reset_pin.Click += new System.EventHandler(this.OnEmptyPassword);
            // 
            // m_vpp
            // 
            resources.ApplyResources(this.m_vpp, "m_vpp");
            this.m_vpp.Name = "m_vpp";
            this.m_vpp.UseVisualStyleBackColor = true;
            this.m_vpp.CheckedChanged += new System.EventHandler(this.OnOfficeMasterModified);
            // 
            // m_vpn
            // 
            resources.ApplyResources(this.m_vpn, "m_vpn");
            this.m_vpn.Name = "m_vpn";
            this.m_vpn.UseSystemPasswordChar = true;
            this.m_vpn.TextChanged += new System.EventHandler(this.OnChangedPin);
            this.m_vpn.Enter += new System.EventHandler(this.OnEnterPin);
            this.m_vpn.Leave += new System.EventHandler(this.OnLeavePin);
            // 
            // label31
            // 
            resources.ApplyResources(this.label31, "label31");
            this.label31.Name = "label31";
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
            this.m_vpr.Name = "m_vpr";
            this.m_vpr.ReadOnly = false;
            this.m_vpr.Short = false;
            this.m_vpr.OnModified += new System.EventHandler(this.OnOfficeMasterModified);
            // 
            // m_vlg
            // 
            resources.ApplyResources(this.m_vlg, "m_vlg");
            this.m_vlg.DefaultIndex = 0;
            this.m_vlg.EmptyIndex = 0;
            this.m_vlg.MaxEntries = 0;
            this.m_vlg.Name = "m_vlg";
            this.m_vlg.ReadOnly = false;
            this.m_vlg.Short = false;
            this.m_vlg.OnModified += new System.EventHandler(this.OnOfficeMasterModified);
            // 
            // label32
            // 
            resources.ApplyResources(this.label32, "label32");
            this.label32.Name = "label32";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.m_sms);
            this.groupBox2.Controls.Add(this.label30);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // m_sms
            // 
            resources.ApplyResources(this.m_sms, "m_sms");
            this.m_sms.DefaultIndex = 0;
            this.m_sms.EmptyIndex = 0;
            this.m_sms.MaxEntries = 0;
            this.m_sms.Name = "m_sms";
            this.m_sms.ReadOnly = false;
            this.m_sms.Short = false;
            this.m_sms.OnModified += new System.EventHandler(this.OnOfficeMasterModified);
            // 
            // label30
            // 
            resources.ApplyResources(this.label30, "label30");
            this.label30.Name = "label30";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.label29);
            this.groupBox1.Controls.Add(this.m_tkd);
            this.groupBox1.Controls.Add(this.m_bco);
            this.groupBox1.Controls.Add(this.label28);
            this.groupBox1.Controls.Add(this.m_sit);
            this.groupBox1.Controls.Add(this.label27);
            this.groupBox1.Controls.Add(this.m_cvt);
            this.groupBox1.Controls.Add(this.label26);
            this.groupBox1.Controls.Add(this.m_stx);
            this.groupBox1.Controls.Add(this.label25);
            this.groupBox1.Controls.Add(this.m_sid);
            this.groupBox1.Controls.Add(this.label24);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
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
            this.m_tkd.Name = "m_tkd";
            this.m_tkd.ReadOnly = false;
            this.m_tkd.Short = false;
            this.m_tkd.OnModified += new System.EventHandler(this.OnOfficeMasterModified);
            // 
            // m_bco
            // 
            resources.ApplyResources(this.m_bco, "m_bco");
            this.m_bco.DefaultIndex = 0;
            this.m_bco.EmptyIndex = 0;
            this.m_bco.MaxEntries = 0;
            this.m_bco.Name = "m_bco";
            this.m_bco.ReadOnly = false;
            this.m_bco.Short = false;
            this.m_bco.OnModified += new System.EventHandler(this.OnOfficeMasterModified);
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
            this.m_sit.Name = "m_sit";
            this.m_sit.ReadOnly = false;
            this.m_sit.Short = false;
            this.m_sit.OnModified += new System.EventHandler(this.OnOfficeMasterModified);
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
            this.m_cvt.Name = "m_cvt";
            this.m_cvt.ReadOnly = false;
            this.m_cvt.Short = false;
            this.m_cvt.OnModified += new System.EventHandler(this.OnOfficeMasterModified);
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
            this.m_stx.Name = "m_stx";
            this.m_stx.ReadOnly = false;
            this.m_stx.Short = false;
            this.m_stx.OnModified += new System.EventHandler(this.OnOfficeMasterModified);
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
            this.m_sid.Name = "m_sid";
            this.m_sid.ReadOnly = false;
            this.m_sid.Short = false;
            this.m_sid.OnModified += new System.EventHandler(this.OnOfficeMasterModified);
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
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
            this.m_usp.Name = "m_usp";
            this.m_usp.ReadOnly = false;
            this.m_usp.Short = false;
            this.m_usp.OnModified += new System.EventHandler(this.OnChangeUsp);
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // m_panel_info
            // 
            resources.ApplyResources(this.m_panel_info, "m_panel_info");
            this.m_panel_info.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_panel_info.Controls.Add(this.m_info_progress);
            this.m_panel_info.Controls.Add(this.m_label_info);
            this.m_panel_info.Controls.Add(this.m_label_wait);
            this.m_panel_info.Name = "m_panel_info";
            // 
            // m_info_progress
            // 
            resources.ApplyResources(this.m_info_progress, "m_info_progress");
            this.m_info_progress.Name = "m_info_progress";
            // 
            // m_label_info
            // 
            resources.ApplyResources(this.m_label_info, "m_label_info");
            this.m_label_info.Name = "m_label_info";
            // 
            // m_label_wait
            // 
            resources.ApplyResources(this.m_label_wait, "m_label_wait");
            this.m_label_wait.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_label_wait.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.m_label_wait.Name = "m_label_wait";
            // 
            // UserProperties
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_panel_info);
            this.Controls.Add(this.m_main_tab);
            this.Controls.Add(this.m_ok);
            this.Controls.Add(this.m_cancel);
            this.Controls.Add(this.m_apply);
            this.Controls.Add(this.m_help);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "UserProperties";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.OnLoad);
            this.m_main_tab.ResumeLayout(false);
            this.m_tab_general.ResumeLayout(false);
            this.m_tab_general.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_icon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.m_tab_user_info.ResumeLayout(false);
            this.m_tab_user_info.PerformLayout();
            this.m_tab_phone.ResumeLayout(false);
            this.m_tab_phone.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.m_tab_memberof.ResumeLayout(false);
            this.m_tab_memberof.PerformLayout();
            this.m_modify_strip.ResumeLayout(false);
            this.m_modify_strip.PerformLayout();
            this.m_tab_proxy.ResumeLayout(false);
            this.m_tab_proxy.PerformLayout();
            this.m_addresses_strip.ResumeLayout(false);
            this.m_addresses_strip.PerformLayout();
            this.m_tab_om.ResumeLayout(false);
            this.m_tab_om.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.m_panel_info.ResumeLayout(false);
            this.ResumeLayout(false);
        }	
		#endregion
	}
}
