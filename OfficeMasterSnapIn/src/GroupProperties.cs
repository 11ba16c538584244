/*
 * Shows and edits the properties of a mail-enabled group in a tabbed Windows Forms dialog. It
 * works in one of two modes: on premises against a directory object through Fadsi2, or in the
 * cloud through O365Connection, and a null m_o365 selects the on-premises path everywhere. OnLoad
 * adapts the tabs to the mode and starts a BackgroundWorker. The worker reads the data off the UI
 * thread and hands typed payloads to loader_ProgressChanged, which fills the controls;
 * loader_RunWorkerCompleted then sets button states and clears the modified state. Edits set
 * per-area change flags and enable Apply, and OnApply writes the basic attributes every time but
 * the other areas only when flagged. The address list keeps one primary address per type, with
 * Graph SMTP addresses in a separate cloud group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using fenrilin;
using Microsoft.ManagementConsole.OfficeMaster.Core;
using System.DirectoryServices;
using System.Management.Automation;

namespace Microsoft.ManagementConsole.OfficeMaster
{
	/// <summary>
	/// The mode is fixed by the constructor used. Only the constructor that takes logon credentials
	/// creates an O365Connection; the DN-based one leaves m_o365 null.
	/// </summary>
	public class GroupProperties : Form
	{
		/// <summary>
		/// Name of the list group that collects Graph SMTP addresses, also used as its key.
		/// </summary>
		public const string CLOUD_ADDRESS = "OfficeMaster Cloud";

		/// <summary>
		/// The helper reads object and global values, queues product settings until SaveCollection,
		/// supplies resource strings and reports whether Graph addresses are required.
		/// </summary>
		private CSSnapinHelper m_snapinhelper;
		/// <summary>
		/// The object that OnApply writes to. In both modes the four basic attributes go here, and
		/// on premises the member, memberOf, proxyAddresses and policy attributes do too.
		/// </summary>
		private Fadsi2 m_object;
		/// <summary>
		/// Passed to the helper for settings lookups when no local configuration path is given.
		/// </summary>
		private Fadsi2 m_globalobject;
		/// <summary>
		/// Handed to the helper only by the DN-based constructor. The cloud constructor only sets
		/// its credentials.
		/// </summary>
		private Fadsi2 m_groupobject;
		/// <summary>
		/// Stays null when the configuration path is empty. OnMemberAdmin then passes "" to the
		/// wizard.
		/// </summary>
		private ConfigurationPath m_localConfig;
		/// <summary>
		/// DNs of groups removed from the memberOf list since the last apply. OnApply passes them
		/// to SetMemberOf and then clears the list.
		/// </summary>
		private ArrayList m_removeof_list;
		/// <summary>
		/// True from construction until loader_RunWorkerCompleted. While it is set, OnPolicyClick
		/// does not treat clicks as edits.
		/// </summary>
		private bool m_init;
		/// <summary>
		/// Set only on premises, when CheckReadOnly returns false. loader_RunWorkerCompleted then
		/// calls DisableAll.
		/// </summary>
		private bool m_readonly;
		/// <summary>
		/// Set in OnLoad from CheckBaseNode. It decides between DisableOM and the normal completion
		/// path, and it skips the product values in OnApply.
		/// </summary>
		private bool m_noaccess;
		/// <summary>
		/// The four change flags below are set by edits in their own area and cleared by
		/// ResetModified. OnApply writes the policy, memberOf, member and address areas only when
		/// their flag is set.
		/// </summary>
		private bool m_policy_changed;
		private bool m_memberof_changed;
		private bool m_member_changed;
		private bool m_proxy_changed;
		/// <summary>
		/// Passed through to the helper and to AdminWizard. The dialog does not read it otherwise.
		/// </summary>
		private bool m_domain_node;
		/// <summary>
		/// The mode switch for every branch. Null means on premises, and non-null means cloud calls
		/// use this connection.
		/// </summary>
		private O365Connection m_o365;
		private BackgroundWorker m_worker;
		/// <summary>
		/// Display name given to the cloud constructor. OnLoad logs it in place of the cn, which is
		/// read only on premises.
		/// </summary>
		private string m_parent_display = "";
		/// <summary>
		/// Identity of the group in the cloud. The worker looks the group up by it, and OnApply's
		/// cloud calls target it.
		/// </summary>
		private string m_address = "";
		/// <summary>
		/// Handed to DetailsDialog. The DN-based constructor keeps the default instance created
		/// here.
		/// </summary>
		SnapInLogonCredentials m_credentials = new SnapInLogonCredentials();

		/// <summary>
		/// The cloud member list as it was at open or at the last apply. GetMemberList returns null
		/// for an empty list, so an empty group leaves this null.
		/// </summary>
		private string[] m_original_memberlist;

		private IContainer components;
		private Button m_help;
		private Button m_apply;
		private Button m_cancel;
		private Button m_ok;
		private TabControl m_main_tab;
		private TabPage m_tab_general;
		private TabPage m_tab_groupinfo;
		private TabPage m_tab_member;
		private TabPage m_tab_memberof;
		private TabPage m_tab_adr;
		private TabPage m_tab_om;
		private PictureBox pictureBox1;
		private TextBox m_displayName;
		private TextBox m_mailNickname;
		private Label label1;
		private PictureBox m_icon;
		private Label label8;
		private TextBox m_info;
		private Label m_label_sAMAccountName;
		private TextBox m_sAMAccountName;
		private Label label5;
		private TextBox m_name;
		private ListView m_list_memberOf;
		private ToolStrip m_modify_strip;
		private ToolStripButton m_memberOf_add;
		private ToolStripButton m_memberOf_remove;
		private ColumnHeader m_member_of_col1;
		private ColumnHeader m_member_of_col2;
		private ToolStrip m_addresses_strip;
		private ToolStripButton m_address_add;
		private ToolStripButton m_address_edit;
		private ToolStripButton m_address_remove;
		private ToolStripButton m_address_reply;
		private ListView m_list_proxyAddresses;
		private ColumnHeader m_list_address_col;
		private Label label21;
		private Label label20;
		private CheckBox m_recip_policy;
		private Label m_version;
		private Button m_details;
		private GroupBox groupBox3;
		private GroupBox groupBox2;
		private GroupBox groupBox1;
		/// <summary>
		/// The SnapInCombobox fields hold product settings that are keyed by the short codes used
		/// in InitializeOMControls and OnApply.
		/// </summary>
		private SnapInCombobox m_sit;
		private Label label27;
		private SnapInCombobox m_cvt;
		private Label label26;
		private SnapInCombobox m_stx;
		private Label label25;
		private SnapInCombobox m_sid;
		private Label label24;
		private Label label29;
		private SnapInCombobox m_tkd;
		private SnapInCombobox m_bco;
		private Label label28;
		private Label label33;
		private SnapInCombobox m_vpr;
		private SnapInCombobox m_vlg;
		private Label label32;
		private SnapInCombobox m_sms;
		private Label label30;
		private ToolStrip m_modify2_strip;
		private ToolStripButton m_member_add;
		private ToolStripButton m_member_remove;
		private ListView m_list_member;
		private ColumnHeader columnHeader3;
		private ColumnHeader columnHeader4;
		private ToolStripButton toolStripButton1;
		private ToolStripButton toolStripButton2;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		/// <summary>
		/// Disabled after loading when the group has no members. DisableAll leaves it enabled
		/// whenever the object itself is readable.
		/// </summary>
		private Button m_wizard;
		/// <summary>
		/// Checked only when the stored CTG value is "1", and written back as "1" or "0" on every
		/// on-premises apply.
		/// </summary>
		private CheckBox m_ctg;
		private Label m_label_ctg;
		/// <summary>
		/// The overlay with the progress bar and wait text. It covers the tabs during loading and
		/// is hidden in loader_RunWorkerCompleted.
		/// </summary>
		private Panel m_panel_info;
		private ProgressBar m_info_progress;
		private Label m_label_info;
		private Label m_label_wait;
		private Label m_member_count;
		/// <summary>
		/// Turned off in OnLoad when Graph addresses are not required. UpdateProxyPrimary
		/// re-evaluates it on every refresh of the address buttons.
		/// </summary>
		private ToolStripButton m_convert_address;

		/// <summary>
		/// Cloud-mode constructor. It sets the wait cursor first, and only
		/// loader_RunWorkerCompleted sets it back to the default.
		/// </summary>
		public GroupProperties(string Displayname, string Address, string LocalConfigPath, bool DomainNode, SnapInLogonCredentials o365credentials, StringCollection DC)
		{
			Cursor = Cursors.WaitCursor;
			InitializeComponent();
			m_init = true;
			m_readonly = false;
			m_noaccess = false;
			m_policy_changed = false;
			m_memberof_changed = false;
			m_proxy_changed = false;
			m_member_changed = false;
			m_object = new Fadsi2();
			m_globalobject = new Fadsi2();
			m_groupobject = new Fadsi2();
			m_domain_node = DomainNode;
			m_credentials = o365credentials;
			m_parent_display = Displayname;
			m_address = Address;
			// A null or empty directory user name leaves all three Fadsi2 objects without explicit
			// credentials or a domain controller list.
			if (o365credentials.ADSUsername != null && o365credentials.ADSUsername.Length > 0)
			{
				m_object.SetCredentials(o365credentials.ADSUsername, o365credentials.ADSPassword);
				m_globalobject.SetCredentials(o365credentials.ADSUsername, o365credentials.ADSPassword);
				m_groupobject.SetCredentials(o365credentials.ADSUsername, o365credentials.ADSPassword);
				m_object.SetDomainControllers(DC);
				m_globalobject.SetDomainControllers(DC);
				m_groupobject.SetDomainControllers(DC);
			}
			m_o365 = new O365Connection();
			// Authentication is retried once after one second. The result of the second attempt is
			// not checked, so the dialog can continue with a connection that did not authenticate.
			if (!m_o365.Authenticate(o365credentials.O365Username, o365credentials.O365Password, Microsoft.ManagementConsole.OfficeMaster.Properties.Settings.Default.ProxyAccessType))
			{
				Thread.Sleep(1000);
				m_o365.Authenticate(o365credentials.O365Username, o365credentials.O365Password, Microsoft.ManagementConsole.OfficeMaster.Properties.Settings.Default.ProxyAccessType);
			}
			// An empty config path means settings come from the directory through m_globalobject.
			// Otherwise a local configuration file is used, and EWS then uses OAuth2.
			if (LocalConfigPath == "")
			{
				m_snapinhelper = new CSSnapinHelper(CSUserSnapInType.SnapInTypeGroup, Address, m_globalobject, m_domain_node, m_o365, new EWSCredentials());
			}
			else
			{
				EWSCredentials ewsCredentials = new EWSCredentials();
				ewsCredentials.EWSUseOAuth2 = true;
				m_localConfig = new ConfigurationPath(LocalConfigPath);
				m_snapinhelper = new CSSnapinHelper(CSUserSnapInType.SnapInTypeGroup, Address, m_localConfig, m_o365, ewsCredentials);
			}
			m_snapinhelper.SetTipInfosResNames("ids_globaldefault", "ids_groupdefault", "");
			m_version.Text = m_snapinhelper.GetVersion();
			// Both constructors create this list. OnRemoveMember and OnApply use it without a null
			// check.
			m_removeof_list = new ArrayList();
		}

		/// <summary>
		/// This overload never creates an O365Connection, so m_o365 stays null and every branch
		/// takes the on-premises directory path.
		/// </summary>
		public GroupProperties(string DN, string LocalConfigPath, bool DomainNode, string Username, string Password, StringCollection DC)
		{
			InitializeComponent();
			m_init = true;
			m_readonly = false;
			m_noaccess = false;
			m_policy_changed = false;
			m_memberof_changed = false;
			m_proxy_changed = false;
			m_member_changed = false;
			m_object = new Fadsi2();
			m_globalobject = new Fadsi2();
			m_groupobject = new Fadsi2();
			m_domain_node = DomainNode;
			// The directory rule matches the cloud constructor: credentials and domain controllers
			// are set only when a user name is given.
			if (Username != null && Username.Length > 0)
			{
				m_object.SetCredentials(Username, Password);
				m_globalobject.SetCredentials(Username, Password);
				m_groupobject.SetCredentials(Username, Password);
				m_object.SetDomainControllers(DC);
				m_globalobject.SetDomainControllers(DC);
				m_groupobject.SetDomainControllers(DC);
			}
			if (LocalConfigPath == "")
			{
				// Without a local path, the helper gets the global, group and object directory
				// objects. With one, the ConfigurationPath takes the place of the global object.
				m_snapinhelper = new CSSnapinHelper(CSUserSnapInType.SnapInTypeGroup, DN, m_globalobject, m_groupobject, m_object, m_domain_node);
			}
			else
			{
				m_localConfig = new ConfigurationPath(LocalConfigPath);
				m_snapinhelper = new CSSnapinHelper(CSUserSnapInType.SnapInTypeGroup, DN, m_localConfig, m_groupobject, m_object);
			}
			m_snapinhelper.SetTipInfosResNames("ids_globaldefault", "ids_groupdefault", "");
			m_version.Text = m_snapinhelper.GetVersion();
			m_removeof_list = new ArrayList();
		}

		/// <summary>
		/// Sets up the dialog before any data arrives: a name for logging, access and read-only
		/// state, the tab layout for the mode, list images and toolstrips. The loader is started
		/// last.
		/// </summary>
		private void OnLoad(object sender, EventArgs e)
		{
			string objectName = m_parent_display;
			// On premises the cn is read through the helper. In cloud mode the display name given
			// to the constructor is used unchanged.
			if (m_o365 == null)
			{
				objectName = m_snapinhelper.GetObjectValue("cn");
			}
			CsLog.Log(string.Format("UserPropertiesDialog: Opening Dialog.", Array.Empty<object>()));
			CsLog.Log(string.Format("UserPropertiesDialog: {0}.", objectName));
			// The three handlers are attached before RunWorkerAsync, so no progress report or
			// completion is lost.
			m_worker = new BackgroundWorker();
			m_worker.WorkerReportsProgress = true;
			m_worker.WorkerSupportsCancellation = true;
			m_worker.ProgressChanged += loader_ProgressChanged;
			m_worker.RunWorkerCompleted += loader_RunWorkerCompleted;
			m_worker.DoWork += loader_DoWork;
			WorkerParam workerParam = new WorkerParam();
			workerParam.adsObject = m_object;
			workerParam.snapinHelper = m_snapinhelper;
			workerParam.itemType = ADListItemType.ADListItemTypeUnknown;
			workerParam.EwsAddress = m_address;
			workerParam.NoAccess = m_noaccess;
			m_label_info.Text = GetResourceString("ids_info_object");
			// The tabs stay disabled while loading so that no edit can race the worker.
			// loader_RunWorkerCompleted enables them again.
			m_main_tab.Enabled = false;
			m_label_wait.Text = GetResourceString("ids_param_wait");
			if (objectName == "")
			{
				CsLog.Log(string.Format("UserPropertiesDialog: 'cn' attribute value cannot be read!!", Array.Empty<object>()));
			}
			// m_noaccess is set here, after workerParam was already filled. The worker sees the
			// value from before this check.
			if (m_snapinhelper.CheckBaseNode())
			{
				m_noaccess = false;
			}
			else
			{
				m_noaccess = true;
			}
			// CheckReadOnly returning true means the object is writable. The dialog becomes
			// read-only only on false.
			if (m_o365 == null)
			{
				if (m_snapinhelper.CheckReadOnly())
				{
					m_readonly = false;
				}
				else
				{
					m_readonly = true;
				}
			}
			else
			{
				// In cloud mode the product tab and the memberOf tab are removed. The tab strip is
				// re-laid out, and the second member column shows a comment instead.
				m_main_tab.TabPages.Remove(m_tab_om);
				m_main_tab.TabPages.Remove(m_tab_memberof);
				m_main_tab.Padding = new Point(15, 3);
				m_main_tab.Multiline = true;
				m_main_tab.SizeMode = TabSizeMode.FillToRight;
				m_main_tab.Update();
				m_list_member.Columns[1].Text = GetResourceString("ids_comment");
			}
			// Clears any values still queued in the helper, so that a later SaveCollection saves
			// only what OnApply collects.
			m_snapinhelper.DeleteCollection();
			// These positions are set after InitializeComponent applied its resources, so they
			// override the designer layout.
			m_modify2_strip.Location = new Point(16, 18);
			m_modify2_strip.Renderer = new SpecialToolStripRenderer();
			// The images are added in the order group, user, public folder, giving indexes 0, 1
			// and 2. The member and memberOf lists share this list.
			ImageList imageList = new ImageList();
			imageList.TransparentColor = Color.White;
			imageList.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.group);
			imageList.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.user);
			imageList.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.public_folder);
			m_list_member.SmallImageList = imageList;
			m_modify_strip.Location = new Point(16, 18);
			m_modify_strip.Renderer = new SpecialToolStripRenderer();
			m_list_memberOf.SmallImageList = imageList;
			m_addresses_strip.Location = new Point(16, 78);
			m_addresses_strip.Renderer = new SpecialToolStripRenderer();
			// With Graph not required the convert button starts disabled. UpdateProxyPrimary also
			// keeps it disabled in that case.
			if (!m_snapinhelper.MSGraphIsRequired())
			{
				m_convert_address.Enabled = false;
			}
			// The worker starts last, after the image lists and toolstrips are set up, because its
			// progress reports fill those lists.
			m_worker.RunWorkerAsync(workerParam);
			FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
			// The helper's version text set in the constructor is replaced by the file version of
			// this assembly.
			m_version.Text = "Version " + versionInfo.FileVersion.ToString();
		}

        /// <summary>
        /// Runs off the UI thread, so it only reads data and hands each block to ReportProgress.
        /// All control updates happen in loader_ProgressChanged.
        /// </summary>
        private void loader_DoWork(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker backgroundWorker = (BackgroundWorker)sender;
			WorkerParam workerParam = (WorkerParam)e.Argument;
			if (!workerParam.NoAccess)
			{
				if (m_o365 == null)
				{
					// The percentages 10, 20, 50, 60 and 80 become the progress bar value when
					// each payload is handled on the UI thread.
					GroupBasicParam groupBasicParam = new GroupBasicParam();
					groupBasicParam.DisplayName = workerParam.adsObject.GetAttribute("displayName");
					groupBasicParam.MailNickname = workerParam.adsObject.GetAttribute("mailNickname");
					groupBasicParam.Name = workerParam.adsObject.GetAttribute("name");
					groupBasicParam.samAccountName = workerParam.adsObject.GetAttribute("sAMAccountName");
					groupBasicParam.Info = workerParam.adsObject.GetAttribute("info");
					backgroundWorker.ReportProgress(10, groupBasicParam);
					GroupMemberParam groupMemberParam = new GroupMemberParam();
					groupMemberParam.Member = workerParam.adsObject.GetMultiValueAttributes("member");
					backgroundWorker.ReportProgress(20, groupMemberParam);
					GroupMemberOfParam groupMemberOfParam = new GroupMemberOfParam();
					groupMemberOfParam.MemberOf = workerParam.adsObject.GetMultiValueAttributes("memberOf");
					backgroundWorker.ReportProgress(50, groupMemberOfParam);
					GroupProxyParam groupProxyParam = new GroupProxyParam();
					groupProxyParam.ProxyAddresses = workerParam.adsObject.GetMultiValueAttributes("proxyaddresses");
					groupProxyParam.IncludedPolicies = workerParam.adsObject.GetMultiValueAttributes("msExchPoliciesIncluded");
					backgroundWorker.ReportProgress(60, groupProxyParam);
					// This payload carries no data. It only tells the UI thread to set up the
					// product combo boxes, which must be built on that thread.
					GroupOMParam groupOMParam = new GroupOMParam();
					groupOMParam.CacheReloaded = false;
					backgroundWorker.ReportProgress(80, groupOMParam);
				}
				else
				{
					GroupBasicParam o365BasicParam = new GroupBasicParam();
					PSObject adsgroup = m_o365.GetADSGroupInfo(workerParam.EwsAddress);
					PSObject groupprop = m_o365.GetGroupInfo(workerParam.EwsAddress);
					// Both cloud lookups must succeed. If either is null, the dialog is closed
					// with an error through the critical access level below.
					if (adsgroup != null && groupprop != null)
					{
						// A null property value makes ToString throw. BackgroundWorker then hands
						// the exception to loader_RunWorkerCompleted as e.Error, and that handler
						// disables every tab.
						o365BasicParam.DisplayName = groupprop.Members["DisplayName"].Value.ToString();
						o365BasicParam.MailNickname = groupprop.Members["Alias"].Value.ToString();
						o365BasicParam.Name = groupprop.Members["Name"].Value.ToString();
						o365BasicParam.samAccountName = groupprop.Members["SamAccountName"].Value.ToString();
						o365BasicParam.Info = adsgroup.Members["Notes"].Value.ToString();
						backgroundWorker.ReportProgress(10, o365BasicParam);
						GroupMemberParam o365MemberParam = new GroupMemberParam();
						// The cloud path never reports memberOf or product settings, because those
						// tabs were removed in OnLoad.
						o365MemberParam.Member = m_o365.GetMultivalueAttribute(adsgroup.Members["Members"].Value, "");
						backgroundWorker.ReportProgress(20, o365MemberParam);
						GroupProxyParam o365ProxyParam = new GroupProxyParam();
						o365ProxyParam.ProxyAddresses = m_o365.GetMultivalueAttribute(groupprop.Members["EmailAddresses"].Value, "");
						backgroundWorker.ReportProgress(60, o365ProxyParam);
					}
					else
					{
						CsLog.Log(string.Format("GroupPropertiesDialog: Disabling all controls. An unexpected error occurred.", Array.Empty<object>()));
						if (adsgroup == null)
						{
							CsLog.Log(string.Format("GroupPropertiesDialog: The group properties could not been read.", Array.Empty<object>()));
						}
						if (groupprop == null)
						{
							CsLog.Log(string.Format("GroupPropertiesDialog: The dl properties could not been read.", Array.Empty<object>()));
						}
						// A critical access level makes loader_ProgressChanged cancel the dialog
						// and show the cloud error message.
						GroupAccessLevel groupAccessLevel = new GroupAccessLevel();
						groupAccessLevel.Access = false;
						groupAccessLevel.CriticalAccessLevel = true;
						backgroundWorker.ReportProgress(70, groupAccessLevel);
					}
				}
			}
			else
			{
				CsLog.Log(string.Format("GroupPropertiesDialog: Disabling all controls. An unexpected error occurred.", Array.Empty<object>()));
				UserAccessLevel userAccessLevel = new UserAccessLevel();
				userAccessLevel.Access = false;
				userAccessLevel.CriticalAccessLevel = false;
				backgroundWorker.ReportProgress(70, userAccessLevel);
			}
		}

		/// <summary>
		/// Member and proxy button states are computed only after all lists are filled. In cloud
		/// mode, the member list at this point becomes the baseline for later add and remove diffs.
		/// </summary>
		private void loader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (!m_noaccess)
			{
				// With no members there is nothing for the wizard to act on, so it is disabled
				// even when the object is writable.
				if (m_list_member.Items.Count == 0)
				{
					m_wizard.Enabled = false;
				}
				// Both updates need a selected address. SetProxyAddresses selected the first one
				// when the list was filled.
				UpdateProxyPrimary();
				UpdateProxyAddressRemoval();
				if (m_o365 != null)
				{
					m_original_memberlist = GetMemberList();
				}
				m_init = false;
				if (m_readonly)
				{
					DisableAll();
				}
				// TextChanged handlers fired while the loader filled the fields and enabled Apply.
				// Resetting here means a freshly opened dialog shows no pending changes. m_init is
				// cleared first so later policy clicks count as edits.
				ResetModified();
			}
			else
			{
				DisableOM();
			}
			// A non-null e.Error means loader_DoWork threw. Everything is disabled even if some
			// payloads were already shown.
			if (e.Error != null)
			{
				DisableAll();
			}
			m_info_progress.Value = 0;
			m_main_tab.Enabled = true;
			m_panel_info.Hide();
			// The product combo boxes exist only on-premises, because their tab was removed in
			// cloud mode.
			if (m_o365 == null)
			{
				RedrawOmControls();
			}
			// This second call also covers the no-access and error paths, where the call inside
			// the first branch did not run.
			ResetModified();
			Cursor = Cursors.Default;
			// The recipient policy box stays read-only in every mode, so OnPolicyClick never fires
			// from user input.
			m_recip_policy.Enabled = false;
        }

        /// <summary>
        /// Refreshes the display of each product combo after OnModified handlers were wired and the
        /// values were loaded.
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
        /// Runs on the UI thread. The payload is recognised by its type name, so renaming a payload
        /// class silently stops its handler.
        /// </summary>
        private void loader_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (e.UserState != null)
			{
				if (e.UserState.GetType().Name == "GroupBasicParam")
				{
					GroupBasicParam groupBasicParam = (GroupBasicParam)e.UserState;
					m_displayName.Text = groupBasicParam.DisplayName;
					m_mailNickname.Text = groupBasicParam.MailNickname;
					m_name.Text = groupBasicParam.Name;
					m_sAMAccountName.Text = groupBasicParam.samAccountName;
					m_info.Text = groupBasicParam.Info;
					m_label_info.Text = GetResourceString("ids_info_general");
					m_info_progress.Value = e.ProgressPercentage;
				}
				else if (e.UserState.GetType().Name == "GroupMemberParam")
				{
					GroupMemberParam groupMemberParam = (GroupMemberParam)e.UserState;
					// SetMembers appends to the list and does not clear it, so each member payload
					// adds to what is already shown.
					SetMembers(groupMemberParam.Member);
					m_label_info.Text = GetResourceString("ids_info_proxy");
					m_info_progress.Value = e.ProgressPercentage;
					UpdateMemberCount();
				}
				else if (e.UserState.GetType().Name == "GroupMemberOfParam")
				{
					GroupMemberOfParam groupMemberOfParam = (GroupMemberOfParam)e.UserState;
					SetMemberOf(groupMemberOfParam.MemberOf);
					m_label_info.Text = GetResourceString("ids_info_proxy");
					m_info_progress.Value = e.ProgressPercentage;
				}
				else if (e.UserState.GetType().Name == "GroupProxyParam")
				{
					GroupProxyParam groupProxyParam = (GroupProxyParam)e.UserState;
					// Only on-premises payloads carry IncludedPolicies. SetProxyUpdate throws on a
					// null array, so cloud payloads skip it.
					if (m_o365 == null)
					{
						SetProxyAddresses(groupProxyParam.ProxyAddresses);
						SetProxyUpdate(groupProxyParam.IncludedPolicies);
					}
					else
					{
						SetProxyAddresses(groupProxyParam.ProxyAddresses);
					}
					m_label_info.Text = GetResourceString("ids_info_proxy");
					m_info_progress.Value = e.ProgressPercentage;
				}
				else if (e.UserState.GetType().Name == "GroupOMParam")
				{
					// The product combo boxes are built here, on the UI thread, because
					// InitializeOMControls reads the helper and fills controls.
					InitializeOMControls();
				}
				else if (e.UserState.GetType().Name == "GroupAccessLevel")
				{
					GroupAccessLevel groupAccessLevel = (GroupAccessLevel)e.UserState;
					DisableAll();
					// A critical failure cancels and closes the dialog before the error box
					// appears. OnCancel's wait loop pumps messages while the worker finishes.
					if (groupAccessLevel.CriticalAccessLevel)
					{
						OnCancel(sender, null);
						MessageBox.Show(GetResourceString("ids_o365_error"), GetResourceString("ids_o365_error_headline"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
				// The progress bar follows every payload, including types without a handler above.
				m_info_progress.Value = e.ProgressPercentage;
			}
		}

		/// <summary>
		/// Zero members uses its own resource string, and any other count is formatted into
		/// ids_member_count.
		/// </summary>
		private void UpdateMemberCount()
		{
			if (m_list_member.Items.Count == 0)
			{
				m_member_count.Text = GetResourceString("ids_member_count_0");
				return;
			}
			m_member_count.Text = string.Format(GetResourceString("ids_member_count"), m_list_member.Items.Count);
		}

		/// <summary>
		/// Satellite resources are tried first, then the built-in ones. "&lt;?&gt;" is returned
		/// only when both lookups throw. A missing key gives null from ResourceManager, not the
		/// fallback.
		/// </summary>
		private string GetResourceString(string str)
		{
			// A new ResourceManager for the satellite base name is built on every call.
			ResourceManager resourceManager = new ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", GetType().Assembly);
			global::System.Resources.ResourceManager resourceManager2 = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;
			try
			{
				return resourceManager.GetString(str);
			}
			catch
			{
				try
				{
					return resourceManager2.GetString(str);
				}
				catch
				{
				}
			}
			return "<?>";
		}

		/// <summary>
		/// Sorts a copy into descending case-insensitive order, because the swap runs when the left
		/// item compares lower. For example, {"b","C","a"} becomes {"C","b","a"}. Null and empty
		/// input both return null, and a single-entry array is returned as the same instance.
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
			// Cloning keeps the caller's array unchanged, and the nested passes make this an O(n²)
			// sort.
			string[] sorted = (string[])List.Clone();
			CaseInsensitiveComparer caseInsensitiveComparer = new CaseInsensitiveComparer();
			for (int i = 0; i < sorted.Length; i++)
			{
				for (int j = 0; j < sorted.Length - 1; j++)
				{
					if (caseInsensitiveComparer.Compare(sorted[j], sorted[j + 1]) < 0)
					{
						string swap = sorted[j];
						sorted[j] = sorted[j + 1];
						sorted[j + 1] = swap;
					}
				}
			}
			return sorted;
		}

		/// <summary>
		/// When the base directory is missing, or checking it throws, the cover and signature
		/// combos are set up with the extra arguments instead of a directory scan.
		/// </summary>
		private void InitializeOMControls()
		{
			string baseDir = m_snapinhelper.GetGlobalPrirozaValue("DIR");
			// When DIR is empty, baseDir is "" and coverDir becomes "\Cover". Directory.Exists("")
			// returns false, so the combos are then set up through the overload with the extra
			// arguments.
			string coverDir = baseDir + "\\Cover";
			string signDir = baseDir + "\\Sign";
			bool dirExists = true;
			try
			{
				dirExists = Directory.Exists(baseDir);
			}
			catch
			{
				dirExists = false;
			}
			// CTG is read from the group object's own attribute, not from the global values used
			// for DIR.
			string ctgValue = m_snapinhelper.GetAdsiObject().GetPrirozaAttribute("CTG");
			// Text limits for the free-entry combos, in characters: 20 for SID, 30 for STX and 12
			// for BCO.
			m_sid.LimitText(20);
			m_stx.LimitText(30);
			m_bco.LimitText(12);
			// Each combo gets its resource name and the key under which OnApply queues its value.
			m_snapinhelper.InitializeComboBox(m_sid, "ids_sid", "SID");
			m_snapinhelper.InitializeComboBox(m_stx, "ids_stx", "STX");
			if (dirExists)
			{
				m_snapinhelper.InitializeFileComboBox(m_cvt, "ids_cvt", "CVT", coverDir, "*.rtf");
				m_snapinhelper.InitializeFileComboBox(m_sit, "ids_sit", "SIT", signDir, "*.rtf");
			}
			else
			{
				m_snapinhelper.InitializeFileComboBox(m_cvt, "ids_cvt", "CVT", coverDir, "*.rtf", "", true);
				m_snapinhelper.InitializeFileComboBox(m_sit, "ids_sit", "SIT", signDir, "*.rtf", "", true);
			}
			m_snapinhelper.InitializeComboBox(m_bco, "ids_bco", "BCO");
			m_snapinhelper.InitializeComboBox(m_tkd, "ids_tkd", "TKD");
			m_snapinhelper.InitializeComboBox(m_sms, "ids_sms", "SMS");
			// VLG is the only combo with a fixed choice list, taken from these two resource names.
			string[] items = new string[]
			{
				"ids_allcalls",
				"ids_onlymessages"
			};
			m_snapinhelper.InitializeComboBox(m_vlg, "ids_vlg", "VLG", items);
			m_snapinhelper.InitializeComboBox(m_vpr, "ids_vpr", "VPR");
			// Only the exact value "1" ticks CTG. Any other stored value, including empty, leaves
			// it clear.
			if (ctgValue == "1")
			{
				m_ctg.Checked = true;
				return;
			}
			m_ctg.Checked = false;
		}

		/// <summary>
		/// Locks every tab. If the object itself is readable, only the product tab's controls are
		/// locked, and the wizard button stays usable.
		/// </summary>
		private void DisableAll()
		{
			m_ok.Enabled = false;
			m_apply.Enabled = false;
			m_tab_general.Enabled = false;
			m_tab_groupinfo.Enabled = false;
			m_tab_member.Enabled = false;
			m_tab_memberof.Enabled = false;
			m_tab_adr.Enabled = false;
			// Without access the whole product tab, wizard included, is locked. Otherwise each
			// control is handled separately so the wizard stays usable.
			if (m_noaccess)
			{
				m_tab_om.Enabled = false;
				return;
			}
			foreach (Control control in m_tab_om.Controls)
			{
				if (control != m_wizard)
				{
					control.Enabled = false;
				}
				else
				{
					control.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Locks only the product tab and leaves the other tabs editable. loader_RunWorkerCompleted
		/// uses it on the no-access path.
		/// </summary>
		private void DisableOM()
		{
			m_tab_om.Enabled = false;
		}

		private void ResetModified()
		{
			// All change flags are cleared. In cloud mode the current member list becomes the
			// baseline for the next apply.
			m_apply.Enabled = false;
			m_policy_changed = false;
			m_memberof_changed = false;
			m_proxy_changed = false;
			m_member_changed = false;
			if (m_o365 != null)
			{
				m_original_memberlist = GetMemberList();
			}
		}

		/// <summary>
		/// Only enables Apply. Text box and combo edits set no area flag, so they reach storage
		/// through the basic attributes that OnApply always writes or through the product values it
		/// always queues on premises.
		/// </summary>
		private void SetModified()
		{
			m_apply.Enabled = true;
		}

		private void SetProxyAddresses(string[] proxyaddresses)
		{
            // Null or empty input returns at once, so no groups are created and nothing is
            // selected.
            if (proxyaddresses == null)
			{
				return;
			}
			if (proxyaddresses.Length == 0)
			{
				return;
			}
			// The proxy list view has no Sorting set, so this descending order is the insertion
			// order. For example, "smtp:b@x" is added before "SMTP:a@x".
			proxyaddresses = SortList(proxyaddresses);
			foreach (string address in proxyaddresses)
			{
				// Empty strings are skipped and produce no item.
				if (address.Length > 0)
				{
                    ProxyAddressItem proxyAddressItem = new ProxyAddressItem(address);
                    m_list_proxyAddresses.Items.Add(proxyAddressItem);
				}
			}
            // Groups are inserted at index 0, so the type seen last heads the list. The cloud
            // group is inserted last of all, so it always comes first when present.
            foreach (ProxyAddressItem item in m_list_proxyAddresses.Items)
            {
                // Group keys are the uppercased address type, so "smtp" and "SMTP" items share one
                // group.
                if (GroupNotExist(m_list_proxyAddresses, item.AddressType.ToUpper()))
                {
                    m_list_proxyAddresses.Groups.Insert(0, new ListViewGroup(item.AddressType.ToUpper(), item.AddressType.ToUpper()));
                }
            }
            if (ExistCloudAddressTypeInList())
            {
                m_list_proxyAddresses.Groups.Insert(0, new ListViewGroup(CLOUD_ADDRESS, CLOUD_ADDRESS));
            }
            foreach (ProxyAddressItem item in m_list_proxyAddresses.Items)
            {
                // A Graph address is placed in the cloud group even though the loop above also
                // created a group for its plain type.
                if (item.IsGraphSmtpAddress())
                {
                    item.Group = m_list_proxyAddresses.Groups[CLOUD_ADDRESS];
                }
                else
                {
                    item.Group = m_list_proxyAddresses.Groups[item.AddressType.ToUpper()];
                }
            }
            // Groups[0] always holds at least one item here. Every group was created from an item,
            // and the cloud group exists only when some item is a Graph address.
            if (m_list_proxyAddresses.Items.Count > 0)
			{
				m_list_proxyAddresses.Groups[0].Items[0].Selected = true;
			}
		}

		/// <summary>
		/// Ticks the policy box when any included policy contains the identifier below. A null
		/// array throws here.
		/// </summary>
		private void SetProxyUpdate(string[] IncludedPolicies)
		{
			m_recip_policy.Enabled = false;
			string[] policies = IncludedPolicies;
			foreach (string policy in policies)
			{
				// Contains matches the identifier anywhere in a value. The box is never unchecked
				// here, so it relies on starting unchecked.
				if (policy.Contains("{26491CFC-9E50-4857-861B-0CB8DF22B5D7}"))
				{
					m_recip_policy.Checked = true;
				}
			}
		}

		/// <summary>
		/// The comparison is exact and case-sensitive. Callers pass uppercased types to match the
		/// uppercased group keys.
		/// </summary>
		private bool GroupNotExist(ListView control, string Group)
		{
			foreach (ListViewGroup group in control.Groups)
			{
				if (group.Name == Group)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// On premises each entry is a DN wrapped in MemberOfItem. In the cloud each entry becomes
		/// an O365MemberItem that holds a reference to the connection.
		/// </summary>
		private void SetMembers(string[] Member)
		{
			if (Member == null)
			{
				return;
			}
			if (Member.Length == 0)
			{
				return;
			}
			if (m_o365 == null)
			{
				foreach (string member in Member)
				{
					if (member.Length > 0)
					{
						MemberOfItem memberOfItem = new MemberOfItem(member);
						m_list_member.Items.Add(memberOfItem);
					}
				}
			}
			else
			{
				foreach (string member in Member)
				{
					if (member.Length > 0)
					{
						O365MemberItem memberItem = new O365MemberItem(member, ref m_o365);
						m_list_member.Items.Add(memberItem);
					}
				}
			}
			// The first item is selected so that the remove button has a target right after
			// loading.
			if (m_list_member.Items.Count > 0)
			{
				m_list_member.Items[0].Selected = true;
			}
			UpdateMemberCount();
		}

		/// <summary>
		/// memberOf values arrive only on premises, because the cloud worker never reports them.
		/// </summary>
		private void SetMemberOf(string[] MemberOf)
		{
			if (MemberOf == null)
			{
				return;
			}
			if (MemberOf.Length == 0)
			{
				return;
			}
			foreach (string entry in MemberOf)
			{
				if (entry.Length > 0)
				{
					MemberOfItem memberOfItem = new MemberOfItem(entry);
					m_list_memberOf.Items.Add(memberOfItem);
				}
			}
			if (m_list_memberOf.Items.Count > 0)
			{
				m_list_memberOf.Items[0].Selected = true;
			}
		}

		/// <summary>
		/// Applies, then closes with OK. The closing happens even if OnApply showed an error
		/// message.
		/// </summary>
		private void OnOK(object sender, EventArgs e)
		{
			OnApply();
			base.DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Waits for the loader to finish, pumping messages so queued progress reports can run.
		/// This keeps the form from closing under a running worker.
		/// </summary>
		private void OnCancel(object sender, EventArgs e)
		{
			if (m_worker != null)
			{
				while (m_worker.IsBusy)
                {
                    System.Threading.Thread.Sleep(1000);
                    Application.DoEvents();
				}
			}
			base.DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// ResetModified runs after OnApply so that SaveCollection still sees Apply enabled. In the
		/// cloud it also makes the list just sent the new baseline.
		/// </summary>
		private void OnApply(object sender, EventArgs e)
		{
			OnApply();
			ResetModified();
		}

		/// <summary>
		/// Shared handler for the basic text boxes and every product combo box.
		/// </summary>
		private void OnOfficeMasterModified(object sender, EventArgs e)
		{
			SetModified();
		}

		/// <summary>
		/// The edit dialog starts with an empty address and the SMTP type.
		/// </summary>
		private void OnAddEMailAddress(object sender, EventArgs e)
		{
			AddressEdit addressEdit = new AddressEdit("", "SMTP");
			if (addressEdit.ShowDialog(this) == DialogResult.OK)
			{
                string primaryDomain = RetrievePrimaryDomain();
                // The comparison with "smtp" is case-sensitive. The primary domain is "" on
                // premises, so the conversion only ever happens in cloud mode.
                if (m_snapinhelper.MSGraphIsRequired() && addressEdit.AddressType != "smtp" && primaryDomain != "")
                {
                    string address = addressEdit.Address;
                    string addressType = addressEdit.AddressType;
                    string graphAddress = string.Format("{0}{1}@{2}", addressType, address, primaryDomain);
					AddProxyAddress(graphAddress, "smtp");
                }
                else
                {
					AddProxyAddress(addressEdit.Address, addressEdit.AddressType);
				}
			}
		}

		/// <summary>
		/// Adds one address after duplicate checks. A duplicate shows ids_addr2 and leaves the list
		/// unchanged, but the button states are still refreshed at the end.
		/// </summary>
		private void AddProxyAddress(string Address, string AddressType)
		{
			// The directory search runs first. In cloud mode it returns false, so only the list
			// check applies.
			if (ExistProxyAddressInOrg(Address, AddressType) || ExistProxyAddressInList(Address, AddressType))
			{
				string caption = m_snapinhelper.GetResourceString("ids_addr");
				MessageBox.Show(m_snapinhelper.GetResourceString("ids_addr2"), caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else
			{
				ProxyAddressItem proxyAddressItem = new ProxyAddressItem(Address, AddressType);
				// A Graph address needs the cloud group. Other addresses need a group for their
				// type, created here when no item of that type exists yet.
				if (proxyAddressItem.IsGraphSmtpAddress() && !ExistCloudAddressTypeInList())
				{
					m_list_proxyAddresses.Groups.Add(CLOUD_ADDRESS, CLOUD_ADDRESS);
				}
				else if (!ExistAddressTypeInList(AddressType))
				{
					m_list_proxyAddresses.Groups.Add(AddressType.ToUpper(), AddressType.ToUpper());
				}
				m_list_proxyAddresses.Items.Add(proxyAddressItem);
				// The item is already in the list when this check runs, but it is not yet primary,
				// so it cannot block itself. For example, the first "x400" address added becomes
				// primary.
				if (NewProxyAddressCanBePrimary(proxyAddressItem))
				{
					proxyAddressItem.PrimaryAddress = true;
				}
	            if (proxyAddressItem.IsGraphSmtpAddress())
	            {
					proxyAddressItem.Group = m_list_proxyAddresses.Groups[CLOUD_ADDRESS];
				}
				else
	            {
					proxyAddressItem.Group = m_list_proxyAddresses.Groups[AddressType.ToUpper()];
	            }
				SetModified();
				m_proxy_changed = true;
			}
			UpdateProxyPrimary();
			UpdateProxyAddressRemoval();
		}

		/// <summary>
		/// Escapes the LDAP filter metacharacters \ * ( ) and NUL as \hh. For example, "a*b"
		/// becomes "a\2ab". Null and empty values are returned as they are.
		/// </summary>
		private static string EscapeLdapFilterValue(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return value;
			}
			StringBuilder builder = new StringBuilder();
			foreach (char ch in value)
			{
				switch (ch)
				{
					case '\\':
						builder.Append("\\5c");
						break;
					case '*':
						builder.Append("\\2a");
						break;
					case '(':
						builder.Append("\\28");
						break;
					case ')':
						builder.Append("\\29");
						break;
					case '\0':
						builder.Append("\\00");
						break;
					default:
						builder.Append(ch);
						break;
				}
			}
			return builder.ToString();
		}

		/// <summary>
		/// Checks only the on-premises global catalog, matching the lowercase "type:address"
		/// against proxyAddresses across the whole forest. In cloud mode it always returns false,
		/// so duplicate checks there rely on the list alone.
		/// </summary>
		private bool ExistProxyAddressInOrg(string Address, string AddressType)
		{
			if (m_o365 == null && m_object != null)
			{
				// A new Fadsi2 searches the "GC:" root with subtree scope. One hit of any object
				// class counts as taken.
				Fadsi2 fadsi = new Fadsi2();
				string filter = "(&(objectClass=*)(proxyAddresses=" + EscapeLdapFilterValue(AddressType.ToLower()) + ":" + EscapeLdapFilterValue(Address.ToLower()) + "))";
				if (fadsi.CreateSearchList("GC:", filter, SearchScope.Subtree).Length != 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Appends a "cn (canonicalName)" line to Displayname for each other object that holds the
		/// address, separating lines with CRLF. The object's own DN, or in cloud mode its own mail
		/// address, is left out.
		/// </summary>
		private bool ExistProxyAddressInOrgExcept(string Address, string AddressType, string ExceptPath, ref string Displayname)
		{
			if (m_o365 == null)
			{
				if (m_object != null)
				{
					// A clone of m_object is used, so opening each hit does not move m_object away
					// from the group.
					Fadsi2 fadsi = m_object.Clone();
					string filter = "(&(!(distinguishedName=" + EscapeLdapFilterValue(ExceptPath) + "))(objectClass=*)(proxyAddresses=" + EscapeLdapFilterValue(AddressType.ToLower()) + ":" + EscapeLdapFilterValue(Address.ToLower()) + "))";
					string[] results = fadsi.CreateSearchList("GC:", filter, SearchScope.Subtree);
					if (results.Length != 0)
					{
						string[] entries = results;
						foreach (string dn in entries)
						{
							// Entries are separated by CRLF. Callers pass an empty string, so the
							// first entry gets no leading break.
							if (Displayname != "")
							{
								Displayname += "\r\n";
							}
							// An entry that cannot be opened adds no text. A line break is still
							// appended when text already precedes it.
							if (fadsi.OpenObject(dn))
							{
								Displayname += string.Format("{0} ({1})", fadsi.GetAttributeRefreshed("cn"), fadsi.GetAttributeRefreshed("canonicalName"));
							}
						}
						return true;
					}
				}
			}
			else
			{
				// In the cloud the lookup goes through FindMailbox, and ExceptPath is compared
				// with each mail address ignoring case.
				List<UserQuickInfo> list = m_o365.FindMailbox(AddressType, Address);
                // The loop iterates over a copy, because removing from the list being enumerated
                // would throw.
                List<UserQuickInfo> custom_list = new List<UserQuickInfo>(list);
                if (custom_list.Count > 0)
				{
					foreach (UserQuickInfo custom_item in custom_list)
					{
						if (custom_item.MailAddress.ToLower() == ExceptPath.ToLower())
						{
							list.Remove(custom_item);
						}
					}
				}
				if (list.Count > 0)
				{
					foreach (UserQuickInfo item in list)
					{
						if (Displayname != "")
						{
							Displayname += "\r\n";
						}
						Displayname += string.Format("{0} ({1})", item.DisplayName, item.MailAddress);
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Both the address and the type are compared ignoring case, so "SMTP:A@x" matches
		/// "smtp:a@x".
		/// </summary>
		private bool ExistProxyAddressInList(string Address, string AddressType)
		{
			foreach (ProxyAddressItem item in m_list_proxyAddresses.Items)
			{
				if (Address.ToLower() == item.Address.ToLower() && AddressType.ToLower() == item.AddressType.ToLower())
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The excluded item is skipped by reference, which lets an edit keep its own address
		/// without matching itself.
		/// </summary>
		private bool ExistProxyAddressInListExcept(string Address, string AddressType, ProxyAddressItem except_item)
		{
			foreach (ProxyAddressItem item in m_list_proxyAddresses.Items)
			{
				if (item != except_item && Address.ToLower() == item.Address.ToLower() && AddressType.ToLower() == item.AddressType.ToLower())
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Looks at the items, not the groups, to decide whether a group for the type is needed.
		/// </summary>
		private bool ExistAddressTypeInList(string AddressType)
		{
			foreach (ProxyAddressItem item in m_list_proxyAddresses.Items)
			{
				if (AddressType.ToLower() == item.AddressType.ToLower())
				{
					return true;
				}
			}
			return false;
		}

        /// <summary>
        /// True when any item is a Graph SMTP address, which is also when the cloud group must
        /// exist.
        /// </summary>
        private bool ExistCloudAddressTypeInList()
        {
            foreach (ProxyAddressItem item in m_list_proxyAddresses.Items)
			{
                if (item.IsGraphSmtpAddress())
                {
					return true;
                }
            }
			return false;
        }

        /// <summary>
        /// Returns "" without a cloud connection, and callers that convert addresses stop on "".
        /// </summary>
        private string RetrievePrimaryDomain()
        {
            string primary_domain = "";
            if (m_o365 != null)
            {
                primary_domain = m_o365.GetPrimaryDomain();
            }
            return primary_domain;
        }

        /// <summary>
        /// An address becomes primary only if no other entry of its kind is primary yet. For Graph
        /// addresses the kind is the embedded Graph type. For other addresses it is the plain
        /// address type, compared case-insensitively. The new item is not yet primary, so it cannot
        /// count against itself.
        /// </summary>
        private bool NewProxyAddressCanBePrimary(ProxyAddressItem item)
        {
			if (item.IsGraphSmtpAddress())
			{
                bool gotPrimary = false;
                foreach (ProxyAddressItem values in m_list_proxyAddresses.Items)
				{
					if (values.IsGraphSmtpAddress())
					{
						string valueGraph = values.GetGraphAddressType();
						string itemGraph = item.GetGraphAddressType();
						if (valueGraph.ToLower() == itemGraph.ToLower() && values.PrimaryAddress)
						{
							gotPrimary = true;
							break;
						}
					}
				}
				return !gotPrimary;
			}
			else
			{
				bool gotPrimary = false;
				foreach (ProxyAddressItem values in m_list_proxyAddresses.Items)
				{
					if (!values.IsGraphSmtpAddress())
					{
						string valueType = values.AddressType;
						string itemType = item.AddressType;
						if (valueType.ToLower() == itemType.ToLower() && values.PrimaryAddress)
						{
							gotPrimary = true;
							break;
						}
					}
				}
				return !gotPrimary;
			}
		}

		/// <summary>
		/// Switches the selected address between one-off form and Graph SMTP form. The new form
		/// goes through the same duplicate checks as an added address before it replaces the old
		/// one.
		/// </summary>
		private void OnConvertAddress(object sender, EventArgs e)
		{
            if (m_list_proxyAddresses.SelectedIndices.Count > 0)
            {
                ProxyAddressItem selectedItem = (ProxyAddressItem)(object)m_list_proxyAddresses.SelectedItems[0];
                ProxyAddressItem proxyAddressItem = null;
                string address = selectedItem.Address;
                string address_type = selectedItem.AddressType;
                string primaryDomain = RetrievePrimaryDomain();
                string newAddress = "";
                // Without a primary domain neither direction can be built, so nothing changes.
                if (primaryDomain == "")
                {
                    return;
                }
                // Only one-off addresses without '@' become SMTP cloud addresses, and only Graph
                // addresses convert back. Anything else, or an empty primary domain, leaves the
                // list untouched.
                if (selectedItem.IsOneOffAddress())
                {
                    if (!address.Contains("@"))
                    {
                        newAddress = $"{address_type.ToLower()}{address}@{primaryDomain}";
                        proxyAddressItem = new ProxyAddressItem(newAddress, "smtp");
                    }
                    else
                    {
                        return;
                    }
                }
                else if (selectedItem.IsGraphSmtpAddress())
                {
                    try
                    {
                        // Drops the first three characters of the Graph address to recover the
                        // original value, so "abcjdoe" becomes "jdoe". A string shorter than three
                        // characters makes Substring throw, and the whole address is then kept.
                        newAddress = $"{selectedItem.GetGraphAddress().Substring(3)}";
                    }
                    catch
                    {
                        newAddress = $"{selectedItem.GetGraphAddress()}";
                    }
                    // The back-converted item takes its type from the Graph address type, in
                    // lowercase.
                    proxyAddressItem = new ProxyAddressItem(newAddress, selectedItem.GetGraphAddressType().ToLower());
                }
                else
                {
                    return;
                }
                // The value used to exclude the object itself from the directory search: its DN on
                // premises, or the connection's authenticated address in the cloud.
                string object_Displayname = "";
                string notO365Displayname = "";
                if (m_o365 == null)
                {
                    object_Displayname = m_snapinhelper.GetAdsiObject().GetAttribute("distinguishedName");
                }
                else
                {
                    object_Displayname = m_o365.GetAuthenticatedUseraddress();
                }
                // The list check excludes the selected item, so a converted address can replace
                // the entry it came from.
                if (ExistProxyAddressInListExcept(proxyAddressItem.Address, proxyAddressItem.AddressType, selectedItem))
                {
                    string caption = m_snapinhelper.GetResourceString("ids_addr");
                    MessageBox.Show(m_snapinhelper.GetResourceString("ids_addr2"), caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (ExistProxyAddressInOrgExcept(proxyAddressItem.Address, proxyAddressItem.AddressType, object_Displayname, ref notO365Displayname))
                {
                    string orgCaption = m_snapinhelper.GetResourceString("ids_addr");
                    MessageBox.Show(string.Format(m_snapinhelper.GetResourceString("ids_addr4"), notO365Displayname), orgCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    // groupName is computed from the converted item, so a back-converted address
                    // joins the group for its restored type.
                    string groupName = proxyAddressItem.AddressType.ToUpper();
                    if (proxyAddressItem.IsGraphSmtpAddress() && !ExistCloudAddressTypeInList())
                    {
                        m_list_proxyAddresses.Groups.Add(CLOUD_ADDRESS, CLOUD_ADDRESS);
                    }
                    else if (!ExistAddressTypeInList(groupName))
                    {
                        m_list_proxyAddresses.Groups.Add(groupName.ToUpper(), groupName.ToUpper());
                    }
                    // The selected item is removed before its converted form is added. The
                    // duplicate check above therefore excludes it, so converting an address never
                    // collides with itself.
                    m_list_proxyAddresses.Items.Remove(selectedItem);
                    m_list_proxyAddresses.Items.Add(proxyAddressItem);
                    if (NewProxyAddressCanBePrimary(proxyAddressItem))
                    {
                        proxyAddressItem.PrimaryAddress = true;
                    }
                    if (proxyAddressItem.IsGraphSmtpAddress())
                    {
                        proxyAddressItem.Group = m_list_proxyAddresses.Groups[CLOUD_ADDRESS];

                    }
                    else
                    {
                        proxyAddressItem.Group = (m_list_proxyAddresses.Groups[groupName.ToUpper()]);
                    }
                    SetModified();
                    m_proxy_changed = true;
                    UpdateProxyPrimary();
                    UpdateProxyAddressRemoval();
                }
            }
        }

		private void OnDoubleClickEMailAddress(object sender, EventArgs e)
		{
			OnEditEmailAddress(sender, e);
		}

		/// <summary>
		/// Only the Address property is written back. The type from the dialog takes part in the
		/// duplicate checks, but the item keeps its type and its group.
		/// </summary>
		private void OnEditEmailAddress(object sender, EventArgs e)
		{
			if (m_list_proxyAddresses.SelectedIndices.Count > 0)
			{
				ProxyAddressItem proxyAddressItem = (ProxyAddressItem)(object)m_list_proxyAddresses.SelectedItems[0];
				AddressEdit addressEdit = new AddressEdit(proxyAddressItem.Address, proxyAddressItem.AddressType);
				if (addressEdit.ShowDialog(this) == DialogResult.OK)
				{
					// Excludes the object itself from the directory search: its DN on premises, or
					// the authenticated address in the cloud.
					string exceptPath = "";
					string notO365Displayname = "";
					if (m_o365 == null)
					{
						exceptPath = m_snapinhelper.GetAdsiObject().GetAttribute("distinguishedName");
					}
					else
					{
						exceptPath = m_o365.GetAuthenticatedUseraddress();
					}
					if (ExistProxyAddressInListExcept(addressEdit.Address, addressEdit.AddressType, proxyAddressItem))
					{
						string caption = m_snapinhelper.GetResourceString("ids_addr");
						MessageBox.Show(m_snapinhelper.GetResourceString("ids_addr2"), caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
					else if (ExistProxyAddressInOrgExcept(addressEdit.Address, addressEdit.AddressType, exceptPath, ref notO365Displayname))
					{
						string orgCaption = m_snapinhelper.GetResourceString("ids_addr");
						MessageBox.Show(string.Format(m_snapinhelper.GetResourceString("ids_addr4"), notO365Displayname), orgCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
					else
					{
						// SetModified and the flag are set only when both checks pass. A rejected
						// edit leaves the item unchanged.
						proxyAddressItem.Address = addressEdit.Address;
						SetModified();
						m_proxy_changed = true;
					}
				}
			}
			UpdateProxyPrimary();
			UpdateProxyAddressRemoval();
		}

		private void OnRemoveEmailAddress(object sender, EventArgs e)
		{
			// After a removal, the same index stays selected, or the last item when the removed
			// one was at the end.
			if (m_list_proxyAddresses.SelectedIndices.Count > 0)
			{
				int index = m_list_proxyAddresses.SelectedIndices[0];
				ProxyAddressItem selectedItem = (ProxyAddressItem)(object)m_list_proxyAddresses.SelectedItems[0];
				string caption = m_snapinhelper.GetResourceString("ids_addr");
				if (MessageBox.Show(m_snapinhelper.GetResourceString("ids_addr1"), caption, MessageBoxButtons.YesNo, MessageBoxIcon.Hand) == DialogResult.Yes)
				{
					m_list_proxyAddresses.Items.Remove(selectedItem);
					// Other types need no promotion. UpdateProxyAddressRemoval enables removal of
					// a non-Graph primary only when it is the last of its type, and never for a
					// primary "smtp" address.
					if (selectedItem.IsGraphSmtpAddress() && selectedItem.PrimaryAddress)
					{
						FixGraphPrimaryAddresses(selectedItem.GetGraphAddressType());
					}
					SetModified();
					m_proxy_changed = true;
				}
				// The selection is restored even when the user answered No, in which case the same
				// item is selected again.
				if (index < m_list_proxyAddresses.Items.Count)
				{
					m_list_proxyAddresses.Items[index].Selected = true;
				}
				else if (m_list_proxyAddresses.Items.Count > 0)
				{
					m_list_proxyAddresses.Items[m_list_proxyAddresses.Items.Count - 1].Selected = true;
				}
			}
			UpdateProxyPrimary();
			UpdateProxyAddressRemoval();
		}

		/// <summary>
		/// After a primary Graph address is removed, the first remaining address of the same Graph
		/// type is promoted, so that type keeps a primary. GetGraphAddressType is called on every
		/// item, including non-Graph ones.
		/// </summary>
		private void FixGraphPrimaryAddresses(string AddressType)
		{
			// Without Graph there are no Graph primaries to restore, so nothing is promoted.
			if (m_snapinhelper.MSGraphIsRequired())
			{
				foreach (ProxyAddressItem item in m_list_proxyAddresses.Items)
				{
					if (item.GetGraphAddressType().ToLower() == AddressType.ToLower())
					{
						item.PrimaryAddress = true;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Wired to Click only. A selection changed by keyboard does not refresh the buttons until
		/// the next click or edit.
		/// </summary>
		private void OnClickProxyAddresses(object sender, EventArgs e)
		{
			UpdateProxyPrimary();
			UpdateProxyAddressRemoval();
		}

		/// <summary>
		/// Rules for removal: Graph addresses can always be removed, and a primary SMTP address
		/// never can. Another primary address can be removed only when it is the last of its type.
		/// CountTypeEntries includes the item itself, so a count greater than 1 means siblings
		/// exist.
		/// </summary>
		private void UpdateProxyAddressRemoval()
		{
			m_address_remove.Enabled = false;
			int selectedIndex = -1;
			// The Selected scan is a fallback for when SelectedIndices is still empty, for example
			// right after the selection was set in code.
			foreach (ProxyAddressItem item in m_list_proxyAddresses.Items)
			{
				if (item.Selected)
				{
					selectedIndex = item.Index;
				}
			}
			if (m_list_proxyAddresses.SelectedIndices.Count <= 0 && selectedIndex == -1)
			{
				return;
			}
			ProxyAddressItem proxyAddressItem = null;
			if (m_list_proxyAddresses.SelectedIndices.Count > 0)
			{
				proxyAddressItem = (ProxyAddressItem)(object)m_list_proxyAddresses.SelectedItems[0];
			}
			else
			{
				proxyAddressItem = (ProxyAddressItem)(object)m_list_proxyAddresses.Items[selectedIndex];
			}
			// Example: with two "x400" addresses, the primary one cannot be removed because
			// CountTypeEntries gives 2, and the other one can. The "smtp" tests are
			// case-sensitive, so a type of "SMTP" falls through to the general rule.
			if (proxyAddressItem.IsGraphSmtpAddress())
			{
				m_address_remove.Enabled = true;
			}
			else if (proxyAddressItem.AddressType == "smtp" && proxyAddressItem.PrimaryAddress)
			{
				m_address_remove.Enabled = false;
			}
			else if (proxyAddressItem.AddressType == "smtp" && !proxyAddressItem.PrimaryAddress)
			{
				m_address_remove.Enabled = true;
			}
			else if (proxyAddressItem.PrimaryAddress && CountTypeEntries(proxyAddressItem.AddressType) > 1)
			{
				m_address_remove.Enabled = false;
			}
			else
			{
				m_address_remove.Enabled = true;
			}
		}

		/// <summary>
		/// Refreshes the set-as-primary and convert buttons for the current selection. With nothing
		/// selected both stay disabled, because convert was last set by an earlier call or by
		/// OnLoad.
		/// </summary>
		private void UpdateProxyPrimary()
		{
			m_address_reply.Enabled = false;
			int selectedIndex = -1;
			bool hasSmtpAddress = false;
			// Read before the selection scan so the convert rule below can combine it with the
			// SMTP check.
			bool useGraph = m_snapinhelper.MSGraphIsRequired();
			foreach (ProxyAddressItem item in m_list_proxyAddresses.Items)
			{
                if (item.IsSMTPAddress())
                {
					hasSmtpAddress = true;
					break;
                }
            }
			foreach (ProxyAddressItem item in m_list_proxyAddresses.Items)
			{
				if (item.Selected)
				{
					selectedIndex = item.Index;
				}
			}
			if (m_list_proxyAddresses.SelectedIndices.Count <= 0 && selectedIndex == -1)
			{
				return;
			}
			ProxyAddressItem proxyAddressItem = null;
			if (m_list_proxyAddresses.SelectedIndices.Count > 0)
			{
				proxyAddressItem = (ProxyAddressItem)(object)m_list_proxyAddresses.SelectedItems[0];
			}
			else
			{
				proxyAddressItem = (ProxyAddressItem)(object)m_list_proxyAddresses.Items[selectedIndex];
			}
			// Making an address primary again would change nothing, so the button is offered only
			// for non-primary addresses.
			if (proxyAddressItem.PrimaryAddress)
			{
				m_address_reply.Enabled = false;
			}
			else
			{
				m_address_reply.Enabled = true;
			}
            // Convert is offered only when Graph is required, the list already holds an SMTP
            // address, and the selection is either a Graph address or a one-off address.
            m_convert_address.Enabled = false;
            if (useGraph && hasSmtpAddress)
			{
				if (proxyAddressItem.IsGraphSmtpAddress() || proxyAddressItem.IsOneOffAddress())
				{
					m_convert_address.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Makes the selected address the single primary of its type and clears the flag on its
		/// siblings. When Graph is in use, Graph and plain addresses are handled as separate
		/// families. In this method the AddressType comparison is case-sensitive.
		/// </summary>
		private void SetAsPrimaryAddress(ProxyAddressItem selectedItem)
		{
            bool gotSMTPAddress = false;
            bool use_Graph = m_snapinhelper.MSGraphIsRequired();

            foreach (ProxyAddressItem item in m_list_proxyAddresses.Items)
            {
                if (item.IsSMTPAddress())
                {
					gotSMTPAddress = true;
					break;
                }
            }

			// Example without Graph: items smtp a (primary), smtp b and x400 c; selecting b sets a
			// to false and b to true and leaves c untouched. With Graph and an SMTP address
			// present, Graph and plain addresses form separate families.
			foreach (ProxyAddressItem item in m_list_proxyAddresses.Items)
			{
                if (use_Graph && gotSMTPAddress)
                {
                    if (selectedItem.IsGraphSmtpAddress() && item.IsGraphSmtpAddress())
                    {
                        if (selectedItem.GetGraphAddressType().ToLower() == item.GetGraphAddressType().ToLower())
                        {
                            if (selectedItem.GetGraphAddress() == item.GetGraphAddress())
                            {
                                item.PrimaryAddress = true;
                            }
                            else
                            {
                                item.PrimaryAddress = false;
                            }
                        }
                    }
                    else if (!selectedItem.IsGraphSmtpAddress() && !item.IsGraphSmtpAddress() && selectedItem.AddressType == item.AddressType)
                    {
                        if (selectedItem.Address == item.Address)
                        {
                            item.PrimaryAddress = true;
                        }
                        else
                        {
                            item.PrimaryAddress = false;
                        }
                    }
                }
                else
				{
					// Without Graph, every item of the same type, compared case-sensitively, is
					// reset, and only the item with the selected address stays primary.
					if (selectedItem.AddressType == item.AddressType)
					{
						if (selectedItem.Address == item.Address)
						{
							item.PrimaryAddress = true;
						}
						else
						{
							item.PrimaryAddress = false;
						}
					}
				}
			}
		}

		/// <summary>
		/// Counts ignoring case and includes the item itself and Graph addresses of the same plain
		/// type.
		/// </summary>
		private int CountTypeEntries(string AddressType)
		{
			int count = 0;
			foreach (ProxyAddressItem item in m_list_proxyAddresses.Items)
			{
				if (AddressType.ToLower() == item.AddressType.ToLower())
				{
					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// Only a selected address can be made primary. The buttons are refreshed in either case.
		/// </summary>
		private void OnSetAsReply(object sender, EventArgs e)
		{
			if (m_list_proxyAddresses.SelectedIndices.Count > 0)
			{
				ProxyAddressItem selectedItem = (ProxyAddressItem)(object)m_list_proxyAddresses.SelectedItems[0];
				SetAsPrimaryAddress(selectedItem);
				SetModified();
				m_proxy_changed = true;
			}
			UpdateProxyPrimary();
			UpdateProxyAddressRemoval();
		}

		private void OnPolicyClick(object sender, EventArgs e)
		{
			// Clicks during loading are ignored so that setting the initial state does not mark
			// the dialog modified.
			if (!m_init)
			{
				m_policy_changed = true;
				SetModified();
			}
		}

		/// <summary>
		/// On premises the sender picks a member or memberOf browser. In the cloud only member adds
		/// do anything, because the memberOf tab was removed in OnLoad.
		/// </summary>
		private void OnAddMember(object sender, EventArgs e)
		{
			if (m_o365 == null)
			{
				// memberOf adds record nothing in m_removeof_list. SetMemberOf in OnApply receives
				// the full current list.
				if (sender == m_memberOf_add)
				{
                    string headline = m_snapinhelper.GetResourceString("ids_get_memberof");
                    string dn = "";
                    ADsBrowser aDsBrowser = new ADsBrowser();
                    aDsBrowser.Headline = headline;
                    aDsBrowser.Owner = this;
                    // The first filter sets what can be browsed into, and the second what can be
                    // picked. Contacts and names ending in "$" are excluded from both.
                    aDsBrowser.InitBrowser(ADRootType.rootDomain, "(&(|(objectClass=group)(objectClass=builtinDomain)(objectClass=organizationalUnit)(objectClass=container))(!(objectClass=contact))(!(cn=*$)))", "(&(|(objectClass=group))(!(objectClass=contact))(!(cn=*$)))", "");
                    aDsBrowser.SetFilterObjectClass("group");
                    if (aDsBrowser.ShowDialog(this) == DialogResult.OK)
                    {
                        dn = aDsBrowser.GetObjectAttribute("distinguishedName");
                        MemberOfItem memberOfItem = new MemberOfItem(dn);
                        // A group already in the list is dropped silently, and no flag is set.
                        if (!IsPathAlreadyInList(m_list_memberOf, dn))
                        {
                            m_list_memberOf.Items.Add(memberOfItem);
                            SetModified();
                            m_memberof_changed = true;
                        }
                    }
                }
				else if (sender == m_member_add)
				{
					string memberHeadline = m_snapinhelper.GetResourceString("ids_get_member");
					string memberDn = "";
					ADsBrowser memberBrowser = new ADsBrowser();
					memberBrowser.Headline = memberHeadline;
					memberBrowser.Owner = this;
					memberBrowser.InitBrowser(ADRootType.rootDomain, "(&(|(objectClass=user)(objectClass=contact)(objectClass=publicFolder)(objectClass=builtinDomain)(objectClass=organizationalUnit)(objectClass=container))(!(objectClass=computer))(!(cn=*$)))", "(&(|(objectClass=user)(objectClass=contact)(objectClass=publicFolder))(!(cn=*$))(!(objectClass=computer)))", "");
					memberBrowser.SetFilterObjectClass("user", "contact", "publicFolder");
					if (memberBrowser.ShowDialog(this) == DialogResult.OK)
					{
						memberDn = memberBrowser.GetObjectAttribute("distinguishedName");
						MemberOfItem memberItem = new MemberOfItem(memberDn);
						if (!IsPathAlreadyInList(m_list_member, memberDn))
						{
							m_list_member.Items.Add(memberItem);
							SetModified();
							m_member_changed = true;
						}
					}
				}
			}
			else if (sender != m_memberOf_add && sender == m_member_add)
			{
				// The cloud member picker covers mailboxes and public folders, and duplicates are
				// compared by address ignoring case.
				string o365Headline = m_snapinhelper.GetResourceString("ids_get_member");
				string selection = "";
				MailboxBrowser mailboxBrowser = new MailboxBrowser(m_o365, ScopeObject.ScopeObjectMailboxAndPublicFolder, false, "");
				mailboxBrowser.Text = o365Headline;
				if (mailboxBrowser.ShowDialog(this) == DialogResult.OK)
				{
					selection = mailboxBrowser.Selection;
					O365MemberItem o365Item = new O365MemberItem(selection, ref m_o365);
					if (!IsO365PathAlreadyInList(m_list_member, selection))
					{
						m_list_member.Items.Add(o365Item);
						SetModified();
						m_member_changed = true;
					}
				}
			}
			UpdateMemberCount();
		}

		/// <summary>
		/// DNs are compared case-insensitively, so the same object with different casing is not
		/// added twice.
		/// </summary>
		private bool IsPathAlreadyInList(ListView control, string Path)
		{
			// Every item is cast to MemberOfItem, which holds on premises, where both lists are
			// filled only with that type.
			foreach (MemberOfItem item in control.Items)
			{
				if (((MemberOfItem)item).DN.ToLower() == Path.ToLower())
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Every item is cast to O365MemberItem, which holds in cloud mode, where SetMembers and
		/// OnAddMember add only that type.
		/// </summary>
		private bool IsO365PathAlreadyInList(ListView control, string Path)
		{
			foreach (O365MemberItem item in control.Items)
			{
				if (((O365MemberItem)item).Address.ToLower() == Path.ToLower())
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Member removals need no record: on premises the whole member attribute is replaced, and
		/// in the cloud OnApply compares the list with the baseline.
		/// </summary>
		private void OnRemoveMember(object sender, EventArgs e)
		{
			if (m_o365 == null)
			{
				if (sender == m_memberOf_remove)
				{
					if (m_list_memberOf.SelectedIndices.Count > 0)
					{
						MemberOfItem memberOfItem = (MemberOfItem)(object)m_list_memberOf.SelectedItems[0];
						// The DN is kept so OnApply can take the group out of that other group,
						// which the current list alone cannot show.
						m_removeof_list.Add(memberOfItem.DN);
						memberOfItem.Remove();
						SetModified();
						m_memberof_changed = true;
					}
				}
				else if (sender == m_member_remove && m_list_member.SelectedIndices.Count > 0)
				{
					((MemberOfItem)(object)m_list_member.SelectedItems[0]).Remove();
					// Only the list changes here. The directory is updated in OnApply.
					SetModified();
					m_member_changed = true;
				}
			}
			else if (sender != m_memberOf_remove && sender == m_member_remove && m_list_member.SelectedIndices.Count > 0)
			{
				((O365MemberItem)(object)m_list_member.SelectedItems[0]).Remove();
				SetModified();
				m_member_changed = true;
			}
			UpdateMemberCount();
		}

		/// <summary>
		/// CTG needs no flag of its own, because OnApply queues its value on every on-premises
		/// apply.
		/// </summary>
		private void OnChangeCTG(object sender, EventArgs e)
		{
			SetModified();
		}

		/// <summary>
		/// The details dialog shares the helper and credentials and opens 20 pixels right and down
		/// from this form.
		/// </summary>
		private void OnDetails(object sender, EventArgs e)
		{
			DetailsDialog detailsDialog = new DetailsDialog(m_snapinhelper, m_credentials);
			Point location = Location;
			location.X += 20;
			location.Y += 20;
			detailsDialog.Location = location;
			detailsDialog.ShowDialog(this);
			// Marks the dialog modified whether or not anything changed in the details dialog.
			SetModified();
		}

		/// <summary>
		/// Each item gives its FullAddress in list order. An empty list returns null, and OnApply
		/// then leaves proxyAddresses as stored.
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
				ProxyAddressItem proxyAddressItem = (ProxyAddressItem)(object)m_list_proxyAddresses.Items[i];
				addresses[i] = proxyAddressItem.FullAddress;
			}
			return addresses;
		}

		/// <summary>
		/// Returns null when the group is in no other group. That null goes to SetMemberOf together
		/// with the removed DNs.
		/// </summary>
		private string[] GetMemberOfList()
		{
			if (m_list_memberOf.Items.Count == 0)
			{
				return null;
			}
			string[] groups = new string[m_list_memberOf.Items.Count];
			for (int i = 0; i < m_list_memberOf.Items.Count; i++)
			{
				MemberOfItem memberOfItem = (MemberOfItem)(object)m_list_memberOf.Items[i];
				groups[i] = memberOfItem.DN;
			}
			return groups;
		}

		/// <summary>
		/// ArrayList.ToArray(typeof(string)) throws if a non-string entry is present, and null is
		/// then returned.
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

		/// <summary>
		/// Gives DNs on premises and addresses in the cloud. An empty list returns null, and that
		/// null is also the baseline for an empty cloud group.
		/// </summary>
		private string[] GetMemberList()
		{
            if (m_list_member.Items.Count == 0)
			{
				return null;
			}
			string[] members = new string[m_list_member.Items.Count];
			if (m_o365 == null)
			{
				for (int i = 0; i < m_list_member.Items.Count; i++)
				{
					MemberOfItem memberOfItem = (MemberOfItem)(object)m_list_member.Items[i];
					members[i] = memberOfItem.DN;
				}
			}
			else
			{
				for (int j = 0; j < m_list_member.Items.Count; j++)
				{
					O365MemberItem o365MemberItem = (O365MemberItem)(object)m_list_member.Items[j];
					members[j] = o365MemberItem.Address;
				}
			}
			return members;
		}

		private void OnHelp(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Returns the entries of ModifiedList that have no case-insensitive match in OriginalList.
		/// A null OriginalList returns ModifiedList unchanged, and a null ModifiedList gives an
		/// empty array. For example, original {"A@x","b@x"} and modified {"a@X","c@x"} give
		/// {"c@x"}.
		/// </summary>
		private string[] GetAddedObjects(string[] OriginalList, string[] ModifiedList)
		{
			List<string> list = new List<string>();
            // With no original list, every current entry counts as added. Example: a group loaded
            // empty that now holds {"a@x"} returns {"a@x"}.
            if (OriginalList == null && ModifiedList != null)
			{
				return ModifiedList;
			}
			if (ModifiedList != null)
			{
				string[] modified = ModifiedList;
				foreach (string modifiedEntry in modified)
				{
					bool found = false;
					string[] original = OriginalList;
					for (int j = 0; j < original.Length; j++)
					{
						string originalLower = original[j].ToLower();
						string modifiedLower = modifiedEntry.ToLower();
						if (modifiedLower == originalLower)
						{
							found = true;
							break;
						}
					}
					if (!found)
					{
						list.Add(modifiedEntry);
					}
				}
			}
			return list.ToArray();
		}

		/// <summary>
		/// Swapping the arguments turns "added" into "deleted". When the current list is null
		/// because every member was removed, GetAddedObjects(null, original) returns the whole
		/// original list, so every original member is removed.
		/// </summary>
		private string[] GetDeletedObjects(string[] OriginalList, string[] ModifiedList)
		{
			return GetAddedObjects(ModifiedList, OriginalList);
		}

		/// <summary>
		/// Basic attributes are always written, even when they are unchanged.
		/// </summary>
		private void OnApply()
		{
			// These four writes go to m_object in both modes. The cloud values are sent separately
			// below.
			m_object.SetAttribute("displayName", m_displayName.Text);
			m_object.SetAttribute("mailNickname", m_mailNickname.Text);
			m_object.SetAttribute("sAMAccountName", m_sAMAccountName.Text);
			m_object.SetAttribute("info", m_info.Text);
			// In the cloud the group has no directory object: names and changed addresses go to
			// the distribution group, the notes to the group. A failure shows the connection's
			// text.
			if (m_o365 != null)
			{
				List<O365ValueItem> groupValues = new List<O365ValueItem>();
				groupValues.Add(new O365ValueItem("DisplayName", m_displayName.Text));
				groupValues.Add(new O365ValueItem("Alias", m_mailNickname.Text));
				groupValues.Add(new O365ValueItem("SamAccountName", m_sAMAccountName.Text));
				if (m_proxy_changed && GetProxyAddressList() != null)
				{
					groupValues.Add(new O365ValueItem("EmailAddresses", GetProxyAddressList()));
				}
				List<O365ValueItem> notesValues = new List<O365ValueItem>();
				notesValues.Add(new O365ValueItem("Notes", m_info.Text));
				// The second call runs only if the first succeeds, so one failure shows a single
				// message and leaves the notes unsent.
				if (!m_o365.SetValues("Set-DistributionGroup", m_address, groupValues) || !m_o365.SetValues("Set-Group", m_address, notesValues))
				{
					MessageBox.Show(this, m_o365.GetLastErrorText(), GetResourceString("ids_error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
			// On-premises, the whole member attribute is replaced. In the cloud, only the
			// differences from the member list loaded at open are sent, one call per address. Each
			// failure shows its own message, and the remaining calls continue.
			if (m_member_changed)
			{
				string[] memberList = GetMemberList();
				if (m_o365 == null)
				{
					m_object.SetMultiValueAttributes("member", memberList);
				}
				else
				{
					string[] currentList = GetMemberList();
					string[] original_memberlist = m_original_memberlist;
					// Example: baseline {"a@x","b@x"} and current {"b@x","c@x"} give added {"c@x"}
					// and deleted {"a@x"}, so one add call and one remove call follow.
					string[] added = GetAddedObjects(original_memberlist, currentList);
					string[] deleted = GetDeletedObjects(original_memberlist, currentList);
					if (added != null)
					{
						string[] addList = added;
						foreach (string address in addList)
						{
							if (!m_o365.AddMemberToGroup(m_address, address))
							{
								string lastErrorText = m_o365.GetLastErrorText();
								MessageBox.Show(this, lastErrorText, GetResourceString("ids_error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
							}
						}
					}
					if (deleted != null)
					{
						string[] deleteList = deleted;
						foreach (string address in deleteList)
						{
							if (!m_o365.RemoveMemberFromGroup(m_address, address))
							{
								string lastErrorText = m_o365.GetLastErrorText();
								MessageBox.Show(this, lastErrorText, GetResourceString("ids_error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
							}
						}
					}
				}
			}
			// m_removeof_list holds DNs removed in this session, so SetMemberOf can remove them
			// from the other groups. It is cleared after every apply.
			if (m_memberof_changed)
			{
				string[] memberOfList = GetMemberOfList();
				string[] removeOfList = GetRemoveOfList();
				// Receives both the groups still listed and the ones removed this session.
				m_object.SetMemberOf(removeOfList, memberOfList);
				m_removeof_list.Clear();
			}
			// An empty address list yields null, and proxyAddresses is then left as stored.
			if (m_proxy_changed)
			{
				string[] proxyList = GetProxyAddressList();
				if (proxyList != null)
				{
					m_object.SetMultiValueAttributes("proxyAddresses", proxyList);
				}
			}
			// Moves the identifier between the included and excluded policy lists. The attribute
			// not used is cleared.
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
			// Only non-empty product values are queued. CTG is always queued, as "1" or "0".
			if (m_o365 == null && !m_noaccess)
			{
				string value = "";
				// Each combo kind has its own getter: plain, file and fixed-list combos. An empty
				// value is not queued.
				value = m_snapinhelper.GetComboBoxValue(m_sid);
				if (value.Length > 0)
				{
					m_snapinhelper.AddValueToCollect("SID", value);
				}
				value = m_snapinhelper.GetComboBoxValue(m_stx);
				if (value.Length > 0)
				{
					m_snapinhelper.AddValueToCollect("STX", value);
				}
				value = m_snapinhelper.GetFileComboBoxValue(m_cvt);
				if (value.Length > 0)
				{
					m_snapinhelper.AddValueToCollect("CVT", value);
				}
				value = m_snapinhelper.GetFileComboBoxValue(m_sit);
				if (value.Length > 0)
				{
					m_snapinhelper.AddValueToCollect("SIT", value);
				}
				value = m_snapinhelper.GetComboBoxValue(m_bco);
				if (value.Length > 0)
				{
					m_snapinhelper.AddValueToCollect("BCO", value);
				}
				value = m_snapinhelper.GetComboBoxValue(m_tkd);
				if (value.Length > 0)
				{
					m_snapinhelper.AddValueToCollect("TKD", value);
				}
				value = m_snapinhelper.GetComboBoxValue(m_sms);
				if (value.Length > 0)
				{
					m_snapinhelper.AddValueToCollect("SMS", value);
				}
				value = m_snapinhelper.GetListComboBoxValue(m_vlg);
				if (value.Length > 0)
				{
					m_snapinhelper.AddValueToCollect("VLG", value);
				}
				value = m_snapinhelper.GetComboBoxValue(m_vpr);
				if (value.Length > 0)
				{
					m_snapinhelper.AddValueToCollect("VPR", value);
				}
				if (m_ctg.Checked)
				{
					value = "1";
				}
				else
				{
					value = "0";
				}
				m_snapinhelper.AddValueToCollect("CTG", value);
			}
			// SaveCollection runs only while Apply is still enabled. For that reason the Apply
			// handler calls ResetModified only after this method returns. DeleteCollection below
			// always discards the pending values.
			if (m_apply.Enabled)
			{
				m_snapinhelper.SaveCollection();
			}
			m_snapinhelper.DeleteCollection();
		}

		/// <summary>
		/// Opens the membership wizard on the object's DN, offset 20 pixels like the details
		/// dialog. The local configuration path is passed when there is one, otherwise "".
		/// </summary>
		private void OnMemberAdmin(object sender, EventArgs e)
		{
			string configPath = "";
			if (m_localConfig != null)
			{
				configPath = m_localConfig.Path;
			}
			AdminWizard adminWizard = new AdminWizard(m_object.GetAttribute("distinguishedName"), configPath, m_domain_node);
			Point location = Location;
			location.X += 20;
			location.Y += 20;
			adminWizard.Location = location;
			adminWizard.ShowDialog(this);
		}

		/// <summary>
		/// Disposes the component container when disposing and then lets the form release its
		/// controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls and wires the events. The four editable basic text boxes and every
		/// product combo report to OnOfficeMasterModified, m_name stays read-only, and Load runs
		/// OnLoad. Both member lists sort ascending, while the address list keeps insertion order.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(GroupProperties));
			m_help = new Button();
			m_apply = new Button();
			m_cancel = new Button();
			m_ok = new Button();
			m_main_tab = new TabControl();
			m_tab_general = new TabPage();
			m_icon = new PictureBox();
			m_mailNickname = new TextBox();
			label1 = new Label();
			pictureBox1 = new PictureBox();
			m_displayName = new TextBox();
			m_tab_groupinfo = new TabPage();
			label8 = new Label();
			m_info = new TextBox();
			m_label_sAMAccountName = new Label();
			m_sAMAccountName = new TextBox();
			label5 = new Label();
			m_name = new TextBox();
			m_tab_member = new TabPage();
			m_member_count = new Label();
			m_modify2_strip = new ToolStrip();
			m_member_add = new ToolStripButton();
			m_member_remove = new ToolStripButton();
			m_list_member = new ListView();
			columnHeader3 = new ColumnHeader();
			columnHeader4 = new ColumnHeader();
			m_tab_memberof = new TabPage();
			m_modify_strip = new ToolStrip();
			m_memberOf_add = new ToolStripButton();
			m_memberOf_remove = new ToolStripButton();
			m_list_memberOf = new ListView();
			m_member_of_col1 = new ColumnHeader();
			m_member_of_col2 = new ColumnHeader();
			m_tab_adr = new TabPage();
			m_recip_policy = new CheckBox();
			m_list_proxyAddresses = new ListView();
			m_list_address_col = new ColumnHeader();
			label21 = new Label();
			label20 = new Label();
			m_addresses_strip = new ToolStrip();
			m_address_add = new ToolStripButton();
			m_address_edit = new ToolStripButton();
			m_address_remove = new ToolStripButton();
			m_address_reply = new ToolStripButton();
			m_convert_address = new ToolStripButton();
			m_tab_om = new TabPage();
			m_wizard = new Button();
			m_version = new Label();
			m_details = new Button();
			groupBox3 = new GroupBox();
			m_ctg = new CheckBox();
			m_label_ctg = new Label();
			label33 = new Label();
			m_vpr = new SnapInCombobox();
			m_vlg = new SnapInCombobox();
			label32 = new Label();
			groupBox2 = new GroupBox();
			m_sms = new SnapInCombobox();
			label30 = new Label();
			groupBox1 = new GroupBox();
			label29 = new Label();
			m_tkd = new SnapInCombobox();
			m_bco = new SnapInCombobox();
			label28 = new Label();
			m_sit = new SnapInCombobox();
			label27 = new Label();
			m_cvt = new SnapInCombobox();
			label26 = new Label();
			m_stx = new SnapInCombobox();
			label25 = new Label();
			m_sid = new SnapInCombobox();
			label24 = new Label();
			toolStripButton1 = new ToolStripButton();
			toolStripButton2 = new ToolStripButton();
			columnHeader1 = new ColumnHeader();
			columnHeader2 = new ColumnHeader();
			m_panel_info = new Panel();
			m_info_progress = new ProgressBar();
			m_label_info = new Label();
			m_label_wait = new Label();
			m_main_tab.SuspendLayout();
			m_tab_general.SuspendLayout();
			((ISupportInitialize)m_icon).BeginInit();
			((ISupportInitialize)pictureBox1).BeginInit();
			m_tab_groupinfo.SuspendLayout();
			m_tab_member.SuspendLayout();
			m_modify2_strip.SuspendLayout();
			m_tab_memberof.SuspendLayout();
			m_modify_strip.SuspendLayout();
			m_tab_adr.SuspendLayout();
			m_addresses_strip.SuspendLayout();
			m_tab_om.SuspendLayout();
			groupBox3.SuspendLayout();
			groupBox2.SuspendLayout();
			groupBox1.SuspendLayout();
			m_panel_info.SuspendLayout();
			SuspendLayout();
			// m_help
			resources.ApplyResources(m_help, "m_help");
			m_help.Name = "m_help";
			m_help.UseVisualStyleBackColor = true;
			m_help.Click += OnHelp;
			// m_apply
			resources.ApplyResources(m_apply, "m_apply");
			m_apply.Name = "m_apply";
			m_apply.UseVisualStyleBackColor = true;
			m_apply.Click += OnApply;
			// m_cancel
			resources.ApplyResources(m_cancel, "m_cancel");
			m_cancel.Name = "m_cancel";
			m_cancel.UseVisualStyleBackColor = true;
			m_cancel.Click += OnCancel;
			// m_ok
			resources.ApplyResources(m_ok, "m_ok");
			m_ok.Name = "m_ok";
			m_ok.UseVisualStyleBackColor = true;
			m_ok.Click += OnOK;
			// m_main_tab
			resources.ApplyResources(m_main_tab, "m_main_tab");
			m_main_tab.Controls.Add(m_tab_general);
			m_main_tab.Controls.Add(m_tab_groupinfo);
			m_main_tab.Controls.Add(m_tab_member);
			m_main_tab.Controls.Add(m_tab_memberof);
			m_main_tab.Controls.Add(m_tab_adr);
			m_main_tab.Controls.Add(m_tab_om);
			m_main_tab.Multiline = true;
			m_main_tab.Name = "m_main_tab";
			m_main_tab.SelectedIndex = 0;
			m_main_tab.SizeMode = TabSizeMode.FillToRight;
			// m_tab_general
			resources.ApplyResources(m_tab_general, "m_tab_general");
			m_tab_general.Controls.Add(m_icon);
			m_tab_general.Controls.Add(m_mailNickname);
			m_tab_general.Controls.Add(label1);
			m_tab_general.Controls.Add(pictureBox1);
			m_tab_general.Controls.Add(m_displayName);
			m_tab_general.Name = "m_tab_general";
			m_tab_general.UseVisualStyleBackColor = true;
			// m_icon
			resources.ApplyResources(m_icon, "m_icon");
			m_icon.BackColor = Color.Transparent;
			m_icon.Image = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.mailbox_big;
			m_icon.Name = "m_icon";
			m_icon.TabStop = false;
			// m_mailNickname
			resources.ApplyResources(m_mailNickname, "m_mailNickname");
			m_mailNickname.Name = "m_mailNickname";
			m_mailNickname.TextChanged += OnOfficeMasterModified;
			// label1
			resources.ApplyResources(label1, "label1");
			label1.Name = "label1";
			// pictureBox1
			resources.ApplyResources(pictureBox1, "pictureBox1");
			pictureBox1.Image = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
			pictureBox1.Name = "pictureBox1";
			pictureBox1.TabStop = false;
			// m_displayName
			resources.ApplyResources(m_displayName, "m_displayName");
			m_displayName.Name = "m_displayName";
			m_displayName.TextChanged += OnOfficeMasterModified;
			// m_tab_groupinfo
			resources.ApplyResources(m_tab_groupinfo, "m_tab_groupinfo");
			m_tab_groupinfo.Controls.Add(label8);
			m_tab_groupinfo.Controls.Add(m_info);
			m_tab_groupinfo.Controls.Add(m_label_sAMAccountName);
			m_tab_groupinfo.Controls.Add(m_sAMAccountName);
			m_tab_groupinfo.Controls.Add(label5);
			m_tab_groupinfo.Controls.Add(m_name);
			m_tab_groupinfo.Name = "m_tab_groupinfo";
			m_tab_groupinfo.UseVisualStyleBackColor = true;
			// label8
			resources.ApplyResources(label8, "label8");
			label8.Name = "label8";
			// m_info
			resources.ApplyResources(m_info, "m_info");
			m_info.Name = "m_info";
			m_info.TextChanged += OnOfficeMasterModified;
			// m_label_sAMAccountName
			resources.ApplyResources(m_label_sAMAccountName, "m_label_sAMAccountName");
			m_label_sAMAccountName.Name = "m_label_sAMAccountName";
			// m_sAMAccountName
			resources.ApplyResources(m_sAMAccountName, "m_sAMAccountName");
			m_sAMAccountName.Name = "m_sAMAccountName";
			m_sAMAccountName.TextChanged += OnOfficeMasterModified;
			// label5
			resources.ApplyResources(label5, "label5");
			label5.Name = "label5";
			// m_name
			resources.ApplyResources(m_name, "m_name");
			m_name.Name = "m_name";
			m_name.ReadOnly = true;
			// m_tab_member
			resources.ApplyResources(m_tab_member, "m_tab_member");
			m_tab_member.Controls.Add(m_member_count);
			m_tab_member.Controls.Add(m_modify2_strip);
			m_tab_member.Controls.Add(m_list_member);
			m_tab_member.Name = "m_tab_member";
			m_tab_member.UseVisualStyleBackColor = true;
			// m_member_count
			resources.ApplyResources(m_member_count, "m_member_count");
			m_member_count.Name = "m_member_count";
			// m_modify2_strip
			resources.ApplyResources(m_modify2_strip, "m_modify2_strip");
			m_modify2_strip.BackColor = Color.Transparent;
			m_modify2_strip.CanOverflow = false;
			m_modify2_strip.GripMargin = new Padding(0);
			m_modify2_strip.GripStyle = ToolStripGripStyle.Hidden;
			m_modify2_strip.Items.AddRange(new ToolStripItem[] { m_member_add, m_member_remove });
			m_modify2_strip.Name = "m_modify2_strip";
			m_modify2_strip.RenderMode = ToolStripRenderMode.Professional;
			// m_member_add
			resources.ApplyResources(m_member_add, "m_member_add");
			m_member_add.Name = "m_member_add";
			m_member_add.Click += OnAddMember;
			// m_member_remove
			resources.ApplyResources(m_member_remove, "m_member_remove");
			m_member_remove.Name = "m_member_remove";
			m_member_remove.Click += OnRemoveMember;
			// m_list_member
			resources.ApplyResources(m_list_member, "m_list_member");
			m_list_member.Columns.AddRange(new ColumnHeader[] { columnHeader3, columnHeader4 });
			m_list_member.FullRowSelect = true;
			m_list_member.HideSelection = false;
			m_list_member.MultiSelect = false;
			m_list_member.Name = "m_list_member";
			m_list_member.Sorting = SortOrder.Ascending;
			m_list_member.UseCompatibleStateImageBehavior = false;
			m_list_member.View = View.Details;
			// columnHeader3
			resources.ApplyResources(columnHeader3, "columnHeader3");
			// columnHeader4
			resources.ApplyResources(columnHeader4, "columnHeader4");
			// m_tab_memberof
			resources.ApplyResources(m_tab_memberof, "m_tab_memberof");
			m_tab_memberof.Controls.Add(m_modify_strip);
			m_tab_memberof.Controls.Add(m_list_memberOf);
			m_tab_memberof.Name = "m_tab_memberof";
			m_tab_memberof.UseVisualStyleBackColor = true;
			// m_modify_strip
			resources.ApplyResources(m_modify_strip, "m_modify_strip");
			m_modify_strip.BackColor = Color.Transparent;
			m_modify_strip.CanOverflow = false;
			m_modify_strip.GripMargin = new Padding(0);
			m_modify_strip.GripStyle = ToolStripGripStyle.Hidden;
			m_modify_strip.Items.AddRange(new ToolStripItem[] { m_memberOf_add, m_memberOf_remove });
			m_modify_strip.Name = "m_modify_strip";
			m_modify_strip.RenderMode = ToolStripRenderMode.Professional;
			// m_memberOf_add
			resources.ApplyResources(m_memberOf_add, "m_memberOf_add");
			m_memberOf_add.Name = "m_memberOf_add";
			m_memberOf_add.Click += OnAddMember;
			// m_memberOf_remove
			resources.ApplyResources(m_memberOf_remove, "m_memberOf_remove");
			m_memberOf_remove.Name = "m_memberOf_remove";
			m_memberOf_remove.Click += OnRemoveMember;
			// m_list_memberOf
			resources.ApplyResources(m_list_memberOf, "m_list_memberOf");
			m_list_memberOf.Columns.AddRange(new ColumnHeader[] { m_member_of_col1, m_member_of_col2 });
			m_list_memberOf.FullRowSelect = true;
			m_list_memberOf.HideSelection = false;
			m_list_memberOf.MultiSelect = false;
			m_list_memberOf.Name = "m_list_memberOf";
			m_list_memberOf.Sorting = SortOrder.Ascending;
			m_list_memberOf.UseCompatibleStateImageBehavior = false;
			m_list_memberOf.View = View.Details;
			// m_member_of_col1
			resources.ApplyResources(m_member_of_col1, "m_member_of_col1");
			// m_member_of_col2
			resources.ApplyResources(m_member_of_col2, "m_member_of_col2");
			// m_tab_adr
			resources.ApplyResources(m_tab_adr, "m_tab_adr");
			m_tab_adr.Controls.Add(m_recip_policy);
			m_tab_adr.Controls.Add(m_list_proxyAddresses);
			m_tab_adr.Controls.Add(label21);
			m_tab_adr.Controls.Add(label20);
			m_tab_adr.Controls.Add(m_addresses_strip);
			m_tab_adr.Name = "m_tab_adr";
			m_tab_adr.UseVisualStyleBackColor = true;
			// m_recip_policy
			resources.ApplyResources(m_recip_policy, "m_recip_policy");
			m_recip_policy.Name = "m_recip_policy";
			m_recip_policy.UseVisualStyleBackColor = true;
			m_recip_policy.Click += OnPolicyClick;
			// m_list_proxyAddresses
			resources.ApplyResources(m_list_proxyAddresses, "m_list_proxyAddresses");
			m_list_proxyAddresses.Columns.AddRange(new ColumnHeader[] { m_list_address_col });
			m_list_proxyAddresses.FullRowSelect = true;
			m_list_proxyAddresses.HideSelection = false;
			m_list_proxyAddresses.MultiSelect = false;
			m_list_proxyAddresses.Name = "m_list_proxyAddresses";
			m_list_proxyAddresses.UseCompatibleStateImageBehavior = false;
			m_list_proxyAddresses.View = View.Details;
			m_list_proxyAddresses.Click += OnClickProxyAddresses;
			m_list_proxyAddresses.DoubleClick += OnDoubleClickEMailAddress;
			// m_list_address_col
			resources.ApplyResources(m_list_address_col, "m_list_address_col");
			// label21
			resources.ApplyResources(label21, "label21");
			label21.Name = "label21";
			// label20
			resources.ApplyResources(label20, "label20");
			label20.Name = "label20";
			// m_addresses_strip
			resources.ApplyResources(m_addresses_strip, "m_addresses_strip");
			m_addresses_strip.BackColor = Color.Transparent;
			m_addresses_strip.GripMargin = new Padding(0);
			m_addresses_strip.GripStyle = ToolStripGripStyle.Hidden;
			m_addresses_strip.Items.AddRange(new ToolStripItem[] { m_address_add, m_address_edit, m_address_remove, m_address_reply, m_convert_address });
			m_addresses_strip.LayoutStyle = ToolStripLayoutStyle.Flow;
			m_addresses_strip.Name = "m_addresses_strip";
			m_addresses_strip.RenderMode = ToolStripRenderMode.Professional;
			// m_address_add
			resources.ApplyResources(m_address_add, "m_address_add");
			m_address_add.Name = "m_address_add";
			m_address_add.Click += OnAddEMailAddress;
			// m_address_edit
			resources.ApplyResources(m_address_edit, "m_address_edit");
			m_address_edit.Name = "m_address_edit";
			m_address_edit.Click += OnEditEmailAddress;
			// m_address_remove
			resources.ApplyResources(m_address_remove, "m_address_remove");
			m_address_remove.DisplayStyle = ToolStripItemDisplayStyle.Image;
			m_address_remove.Name = "m_address_remove";
			m_address_remove.Click += OnRemoveEmailAddress;
			// m_address_reply
			resources.ApplyResources(m_address_reply, "m_address_reply");
			m_address_reply.DisplayStyle = ToolStripItemDisplayStyle.Text;
			m_address_reply.Name = "m_address_reply";
			m_address_reply.Click += OnSetAsReply;
			// m_convert_address
			resources.ApplyResources(m_convert_address, "m_convert_address");
			m_convert_address.Image = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.CloudAddress32;
			m_convert_address.Name = "m_convert_address";
			m_convert_address.Click += OnConvertAddress;
			// m_tab_om
			resources.ApplyResources(m_tab_om, "m_tab_om");
			m_tab_om.Controls.Add(m_wizard);
			m_tab_om.Controls.Add(m_version);
			m_tab_om.Controls.Add(m_details);
			m_tab_om.Controls.Add(groupBox3);
			m_tab_om.Controls.Add(groupBox2);
			m_tab_om.Controls.Add(groupBox1);
			m_tab_om.Name = "m_tab_om";
			m_tab_om.UseVisualStyleBackColor = true;
			// m_wizard
			resources.ApplyResources(m_wizard, "m_wizard");
			m_wizard.Name = "m_wizard";
			m_wizard.UseVisualStyleBackColor = true;
			m_wizard.Click += OnMemberAdmin;
			// m_version
			resources.ApplyResources(m_version, "m_version");
			m_version.Name = "m_version";
			// m_details
			resources.ApplyResources(m_details, "m_details");
			m_details.Name = "m_details";
			m_details.UseVisualStyleBackColor = true;
			m_details.Click += OnDetails;
			// groupBox3
			resources.ApplyResources(groupBox3, "groupBox3");
			groupBox3.Controls.Add(m_ctg);
			groupBox3.Controls.Add(m_label_ctg);
			groupBox3.Controls.Add(label33);
			groupBox3.Controls.Add(m_vpr);
			groupBox3.Controls.Add(m_vlg);
			groupBox3.Controls.Add(label32);
			groupBox3.Name = "groupBox3";
			groupBox3.TabStop = false;
			// m_ctg
			resources.ApplyResources(m_ctg, "m_ctg");
			m_ctg.Name = "m_ctg";
			m_ctg.UseVisualStyleBackColor = true;
			m_ctg.Click += OnChangeCTG;
			// m_label_ctg
			resources.ApplyResources(m_label_ctg, "m_label_ctg");
			m_label_ctg.Name = "m_label_ctg";
			// label33
			resources.ApplyResources(label33, "label33");
			label33.Name = "label33";
			// m_vpr
			resources.ApplyResources(m_vpr, "m_vpr");
			m_vpr.DefaultIndex = 0;
			m_vpr.EmptyIndex = 0;
			m_vpr.MaxEntries = 0;
			m_vpr.Name = "m_vpr";
			m_vpr.ReadOnly = false;
			m_vpr.Short = false;
			m_vpr.OnModified += OnOfficeMasterModified;
			// m_vlg
			resources.ApplyResources(m_vlg, "m_vlg");
			m_vlg.DefaultIndex = 0;
			m_vlg.EmptyIndex = 0;
			m_vlg.MaxEntries = 0;
			m_vlg.Name = "m_vlg";
			m_vlg.ReadOnly = false;
			m_vlg.Short = false;
			m_vlg.OnModified += OnOfficeMasterModified;
			// label32
			resources.ApplyResources(label32, "label32");
			label32.Name = "label32";
			// groupBox2
			resources.ApplyResources(groupBox2, "groupBox2");
			groupBox2.Controls.Add(m_sms);
			groupBox2.Controls.Add(label30);
			groupBox2.Name = "groupBox2";
			groupBox2.TabStop = false;
			// m_sms
			resources.ApplyResources(m_sms, "m_sms");
			m_sms.DefaultIndex = 0;
			m_sms.EmptyIndex = 0;
			m_sms.MaxEntries = 0;
			m_sms.Name = "m_sms";
			m_sms.ReadOnly = false;
			m_sms.Short = false;
			m_sms.OnModified += OnOfficeMasterModified;
			// label30
			resources.ApplyResources(label30, "label30");
			label30.Name = "label30";
			// groupBox1
			resources.ApplyResources(groupBox1, "groupBox1");
			groupBox1.Controls.Add(label29);
			groupBox1.Controls.Add(m_tkd);
			groupBox1.Controls.Add(m_bco);
			groupBox1.Controls.Add(label28);
			groupBox1.Controls.Add(m_sit);
			groupBox1.Controls.Add(label27);
			groupBox1.Controls.Add(m_cvt);
			groupBox1.Controls.Add(label26);
			groupBox1.Controls.Add(m_stx);
			groupBox1.Controls.Add(label25);
			groupBox1.Controls.Add(m_sid);
			groupBox1.Controls.Add(label24);
			groupBox1.Name = "groupBox1";
			groupBox1.TabStop = false;
			// label29
			resources.ApplyResources(label29, "label29");
			label29.Name = "label29";
			// m_tkd
			resources.ApplyResources(m_tkd, "m_tkd");
			m_tkd.DefaultIndex = 0;
			m_tkd.EmptyIndex = 0;
			m_tkd.MaxEntries = 0;
			m_tkd.Name = "m_tkd";
			m_tkd.ReadOnly = false;
			m_tkd.Short = false;
			m_tkd.OnModified += OnOfficeMasterModified;
			// m_bco
			resources.ApplyResources(m_bco, "m_bco");
			m_bco.DefaultIndex = 0;
			m_bco.EmptyIndex = 0;
			m_bco.MaxEntries = 0;
			m_bco.Name = "m_bco";
			m_bco.ReadOnly = false;
			m_bco.Short = false;
			m_bco.OnModified += OnOfficeMasterModified;
			// label28
			resources.ApplyResources(label28, "label28");
			label28.Name = "label28";
			// m_sit
			resources.ApplyResources(m_sit, "m_sit");
			m_sit.DefaultIndex = 0;
			m_sit.EmptyIndex = 0;
			m_sit.MaxEntries = 0;
			m_sit.Name = "m_sit";
			m_sit.ReadOnly = false;
			m_sit.Short = false;
			m_sit.OnModified += OnOfficeMasterModified;
			// label27
			resources.ApplyResources(label27, "label27");
			label27.Name = "label27";
			// m_cvt
			resources.ApplyResources(m_cvt, "m_cvt");
			m_cvt.DefaultIndex = 0;
			m_cvt.EmptyIndex = 0;
			m_cvt.MaxEntries = 0;
			m_cvt.Name = "m_cvt";
			m_cvt.ReadOnly = false;
			m_cvt.Short = false;
			m_cvt.OnModified += OnOfficeMasterModified;
			// label26
			resources.ApplyResources(label26, "label26");
			label26.Name = "label26";
			// m_stx
			resources.ApplyResources(m_stx, "m_stx");
			m_stx.DefaultIndex = 0;
			m_stx.EmptyIndex = 0;
			m_stx.MaxEntries = 0;
			m_stx.Name = "m_stx";
			m_stx.ReadOnly = false;
			m_stx.Short = false;
			m_stx.OnModified += OnOfficeMasterModified;
			// label25
			resources.ApplyResources(label25, "label25");
			label25.Name = "label25";
			// m_sid
			resources.ApplyResources(m_sid, "m_sid");
			m_sid.DefaultIndex = 0;
			m_sid.EmptyIndex = 0;
			m_sid.MaxEntries = 0;
			m_sid.Name = "m_sid";
			m_sid.ReadOnly = false;
			m_sid.Short = false;
			m_sid.OnModified += OnOfficeMasterModified;
			// label24
			resources.ApplyResources(label24, "label24");
			label24.Name = "label24";
			// toolStripButton1
			resources.ApplyResources(toolStripButton1, "toolStripButton1");
			toolStripButton1.Name = "toolStripButton1";
			// toolStripButton2
			resources.ApplyResources(toolStripButton2, "toolStripButton2");
			toolStripButton2.Name = "toolStripButton2";
			// columnHeader1
			resources.ApplyResources(columnHeader1, "columnHeader1");
			// columnHeader2
			resources.ApplyResources(columnHeader2, "columnHeader2");
			// m_panel_info
			resources.ApplyResources(m_panel_info, "m_panel_info");
			m_panel_info.BorderStyle = BorderStyle.FixedSingle;
			m_panel_info.Controls.Add(m_info_progress);
			m_panel_info.Controls.Add(m_label_info);
			m_panel_info.Controls.Add(m_label_wait);
			m_panel_info.Name = "m_panel_info";
			// m_info_progress
			resources.ApplyResources(m_info_progress, "m_info_progress");
			m_info_progress.Name = "m_info_progress";
			// m_label_info
			resources.ApplyResources(m_label_info, "m_label_info");
			m_label_info.Name = "m_label_info";
			// m_label_wait
			resources.ApplyResources(m_label_wait, "m_label_wait");
			m_label_wait.BorderStyle = BorderStyle.Fixed3D;
			m_label_wait.ForeColor = SystemColors.HotTrack;
			m_label_wait.Name = "m_label_wait";
			// GroupProperties
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(m_panel_info);
			Controls.Add(m_main_tab);
			Controls.Add(m_ok);
			Controls.Add(m_cancel);
			Controls.Add(m_apply);
			Controls.Add(m_help);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			Name = "GroupProperties";
			SizeGripStyle = SizeGripStyle.Hide;
			Load += OnLoad;
			m_main_tab.ResumeLayout(false);
			m_tab_general.ResumeLayout(false);
			m_tab_general.PerformLayout();
			((ISupportInitialize)m_icon).EndInit();
			((ISupportInitialize)pictureBox1).EndInit();
			m_tab_groupinfo.ResumeLayout(false);
			m_tab_groupinfo.PerformLayout();
			m_tab_member.ResumeLayout(false);
			m_tab_member.PerformLayout();
			m_modify2_strip.ResumeLayout(false);
			m_modify2_strip.PerformLayout();
			m_tab_memberof.ResumeLayout(false);
			m_tab_memberof.PerformLayout();
			m_modify_strip.ResumeLayout(false);
			m_modify_strip.PerformLayout();
			m_tab_adr.ResumeLayout(false);
			m_tab_adr.PerformLayout();
			m_addresses_strip.ResumeLayout(false);
			m_addresses_strip.PerformLayout();
			m_tab_om.ResumeLayout(false);
			m_tab_om.PerformLayout();
			groupBox3.ResumeLayout(false);
			groupBox3.PerformLayout();
			groupBox2.ResumeLayout(false);
			groupBox2.PerformLayout();
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			m_panel_info.ResumeLayout(false);
			m_panel_info.PerformLayout();
			ResumeLayout(false);
		}
	}
}
