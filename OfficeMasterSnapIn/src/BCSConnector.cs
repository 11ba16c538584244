/*
 * Implements a Windows Forms property dialog for one connector chapter. It reads the chapter's
 * coded attributes through CSGlobalSnapinHelper, shows them across several tab pages, and writes
 * them back when the user applies. The constructor must run its steps in a fixed order: optional
 * O365 sign-in, creating the helper, checking access, filling every control while m_init holds
 * ReactOnItems back, then starting domain discovery from a disk cache or on a BackgroundWorker.
 * Browse handlers pick a value from an O365 mailbox browser or a directory browser and put it into
 * item 1 of the matching combo box. Passwords never appear in the boxes; three fields hold them,
 * and a placeholder with ignore flags guards them. OnApply validates the input, collects each
 * attribute into the helper and saves only while the Apply button is enabled, because that button
 * doubles as the modified flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Runtime.InteropServices;
using System.DirectoryServices;
using Microsoft.Win32;
using Microsoft.ManagementConsole.OfficeMaster.Core;
using System.Management.Automation;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    public partial class BCSConnector : Form
    {
        #region Custom Variables
        /// <summary>
        /// Chapter name passed to the constructor. It becomes the window and headline text, and
        /// OnCtrlF5 hands it to UMSConnectorEx.
        /// </summary>
        private string m_commonname = "";
        /// <summary>
        /// Copy of the constructor's Path argument. ConfigurationPath and the helper are built from
        /// the argument itself, not from this field.
        /// </summary>
        private string m_path = "";
        /// <summary>
        /// Current CRD password as plain text: either decoded from the stored value or taken from
        /// m_crd_1 on focus loss. OnApply encodes it together with the account selected in m_crd_0.
        /// An empty string means no password.
        /// </summary>
        private string m_password = "";
        /// <summary>
        /// Plain-text password that goes with the CWD account in m_ewd_1. It is decoded in the
        /// constructor, replaced in OnLostCWDPasswordFocus, and encoded again by OnApply.
        /// </summary>
        private string m_cwd_password = "";
        /// <summary>
        /// Plain-text password that goes with the LCU account in m_lcu_1. It is filled and written
        /// the same way as m_cwd_password.
        /// </summary>
        private string m_lcu_password = "";
        /// <summary>
        /// Placeholder shown in every password box instead of the real password. The real values
        /// live in m_password, m_cwd_password and m_lcu_password. Any text equal to this
        /// placeholder is treated as "unchanged" by the focus and TextChanged handlers.
        /// </summary>
        private string m_default_password = "#################";
        /// <summary>
        /// While true, OnPasswordChanged returns at once. The constructor sets it, and only the
        /// focus handlers of m_crd_1 clear it. Until that box first gains or loses focus, every
        /// text change is ignored.
        /// </summary>
        private bool m_ignore;
        /// <summary>
        /// Ignore flag for the m_ewd_2 box. It follows the same rules as m_ignore, but is driven by
        /// OnSetCWDPasswordFocus and OnLostCWDPasswordFocus.
        /// </summary>
        private bool m_cwd_ignore;
        /// <summary>
        /// Ignore flag for the m_lcu_2 box. It follows the same rules as m_ignore, but is driven by
        /// the two LCU focus handlers.
        /// </summary>
        private bool m_lcu_ignore;
        /// <summary>
        /// Single helper shared by every step. It reads attributes, fills and reads the combo
        /// boxes, collects values for saving, writes the log and supplies resource strings. It is
        /// created once in the constructor and never replaced.
        /// </summary>
        private CSGlobalSnapinHelper m_snapinhelper;
        /// <summary>
        /// True only when the constructor got no credentials and CheckBaseNode failed. In that case
        /// no control is filled and the dialog is fully disabled.
        /// </summary>
        private bool m_noaccess;
        /// <summary>
        /// Inverse of CheckReadOnly: true means the node cannot be written. DisableAll runs again
        /// after every step that re-enables controls.
        /// </summary>
        private bool m_readonly;
        /// <summary>
        /// Construction guard for ReactOnItems. It is true from the start of the constructor until
        /// all controls are filled.
        /// </summary>
        private bool m_init;
        /// <summary>
        /// Set only when the background domain lookup returns null. Once set it is never cleared,
        /// so for the rest of the dialog's life USD and UGC are not collected and two browse
        /// buttons stay disabled.
        /// </summary>
        private bool m_nodomain;
        /// <summary>
        /// Small icons for the domain list. The order in which images are added below fixes their
        /// indexes.
        /// </summary>
        private ImageList m_usd_images = new ImageList();
        /// <summary>
        /// Full distinguished names chosen for IPM mode 2. DecodeIPM fills it, the IPM menu toggles
        /// entries, and GetIPMValue joins it with ';'.
        /// </summary>
        private ArrayList m_ipm_list;
        /// <summary>
        /// Created in InitUSDTab, and only when access was granted. Browse handlers check IsBusy so
        /// that they never pass a domain list that is still being built.
        /// </summary>
        private System.ComponentModel.BackgroundWorker m_usd_worker = null;

        /// <summary>
        /// Domains found either in the disk cache or by the worker. It stays null until one of them
        /// delivers, and browsers receive it only when no explicit directory user is set.
        /// </summary>
        private DomainList m_domainlist;
        /// <summary>
        /// Fax, SMS and voice defaults. They are read from SRS in FillTDMList, replaced by the
        /// result of every accepted AddrSpaceEdit dialog, and written back as EncodedSRS.
        /// </summary>
        private DefDomainCollection m_srs_collection;
        /// <summary>
        /// Logon data from the caller. A null argument is replaced by an empty object during
        /// construction, so later code reads its members without null checks.
        /// </summary>
        private SnapInLogonCredentials m_credentials = null;
        /// <summary>
        /// O365 connection, created only when credentials are passed. OnOK and OnCancel end its
        /// session before closing.
        /// </summary>
        private O365Connection m_o365 = null;
        /// <summary>
        /// Chooses the browser type in the browse handlers, and decides whether directory
        /// credentials reach the helper.
        /// </summary>
        private BCSConnectorWorkMode m_mode = BCSConnectorWorkMode.BCSConnectorDefault;
        #endregion Custom Variables

        [DllImport("user32.dll")]
        private static extern IntPtr GetDesktopWindow();

        /// <summary>
        /// Builds the dialog for the chapter CommonName under the configuration Path. Credentials
        /// may be null. Mode decides both which browsers are offered and whether directory
        /// credentials are passed on. The O365 connection has to exist before the helper is
        /// created, because the helper receives it. Every attribute read goes through that helper.
        /// </summary>
        public BCSConnector(string CommonName, string Path, SnapInLogonCredentials Credentials, BCSConnectorWorkMode Mode)
        {
            // Runs first because every later step uses the designer-created controls.
            InitializeComponent();
            // These flags stay true while the boxes are filled with the placeholder, so the
            // TextChanged handlers do not touch the stored passwords during construction.
            m_ignore = true;
            // While m_init is true, ReactOnItems returns at once. The combo boxes are filled first
            // and enable states are worked out only once, after m_init is cleared further down.
            m_init = true;
            m_cwd_ignore = true;
            m_lcu_ignore = true;
            // Each strip sits in its own tab page, so both can use the same location (9, 83)
            // without overlapping.
            m_addresses.Renderer = new SpecialToolStripRenderer(); ;
            m_adr_resolve_strip.Renderer = new SpecialToolStripRenderer();
            m_commonname = CommonName;
            m_path = Path;
            // Writes the chapter name into the window caption and all six headline labels.
            SetHeadline(CommonName);
            m_ipm_list = new ArrayList();
            m_credentials = Credentials;
            m_mode = Mode;
            // This path object, opened at the CommonName chapter, is handed to the helper below
            // together with the raw Path string.
            ConfigurationPath new_path = new ConfigurationPath(Path);
            new_path.OpenChapter(CommonName);

            // O365 authentication runs only when credentials are passed in. If the first attempt
            // fails, it is retried once after a one second pause, and the result of the second
            // attempt is not checked.
            if (m_credentials != null)
            {
                // SetServerURI has to come before Authenticate. Authenticate takes the O365 user
                // name, the password and the proxy access type from the application settings.
                this.m_o365 = new O365Connection();
                this.m_o365.SetServerURI(Credentials.O365ServerUri);
                if (this.m_o365.Authenticate(
                       m_credentials.O365Username,
                       m_credentials.O365Password, Properties.Settings.Default.ProxyAccessType) == false)
                {
                    System.Threading.Thread.Sleep(1000);
                    this.m_o365.Authenticate(
                           m_credentials.O365Username,
                           m_credentials.O365Password, Properties.Settings.Default.ProxyAccessType);
                }
            }

            
            // The helper gets the O365 connection and is told whether the dialog runs in default
            // mode.
            m_snapinhelper = new CSGlobalSnapinHelper(CSSnapInType.TypeConnector, Path, new_path, m_o365,
                m_mode == BCSConnectorWorkMode.BCSConnectorDefault);
            // Berechtigungen prüfen
            if (m_credentials == null)
            {
                // The base node is checked only without explicit credentials. With credentials,
                // m_noaccess keeps its default of false.
                if (m_snapinhelper.CheckBaseNode() == true)
                {
                    m_noaccess = false;
                }
                else
                {
                    m_noaccess = true;
                }
                m_snapinhelper.Log("Base Node Access checked.");
            }
            if ((m_mode == BCSConnectorWorkMode.BCSConnectorDefault)
                || (m_mode == BCSConnectorWorkMode.BCSConnectorOnPremise))
            {
                // Explicit directory credentials are given to the helper only in default or
                // on-premise mode.
                if (m_credentials != null)
                {
                    m_snapinhelper.SetSpecificAdsCredentials(m_credentials.ADSUsername, m_credentials.ADSPassword,
                        m_credentials.ADSDCList, m_credentials.ADSPort);
                }
            }
            // From here on m_credentials is never null, so the browse handlers can read
            // ADSUsername and the other members directly.
            if (m_credentials == null) m_credentials = new SnapInLogonCredentials();
            m_snapinhelper.Log("Checking read only node access.");
            // A true result from CheckReadOnly means writing is allowed, so m_readonly is set to
            // the opposite value.
            if (m_snapinhelper.CheckReadOnly() == true)
            {
                m_readonly = false;
            }
            else
            {
                m_readonly = true;
            }
            // Spaltenüberschriften mit LocalVars belegen
            m_usd_list.Columns[0].Text = m_snapinhelper.GetResourceString("ids_usd_domain");
            m_usd_list.Columns[1].Text = m_snapinhelper.GetResourceString("ids_usd_info");
            // Both strips are placed at the same location, (9, 83).
            m_addresses.Location = new Point(9, 83);
            m_adr_resolve_strip.Location = new Point(9, 83);
            m_adr_resolve_strip.Visible = true;
            m_usd_images.ColorDepth = ColorDepth.Depth8Bit;
            m_usd_images.ImageSize = new Size(17, 17);
            m_usd_images.TransparentColor = Color.White;
            // The add order fixes the indexes: 0 is the domain image, 1 the question image and 2
            // the trusted domain image.
            m_usd_images.Images.Add(Properties.Resources.domain);
            m_usd_images.Images.Add(Properties.Resources.question);
            m_usd_images.Images.Add(Properties.Resources.trusteddomain);
            m_usd_list.SmallImageList = m_usd_images;
            // The IPM count is limited to 1..20. DecodeIPM assigns the stored count to this
            // control, so a stored value outside that range is rejected by NumericUpDown.
            m_ipm_2.Maximum = 20;
            m_ipm_2.Minimum = 1;

            // Everything up to the matching else reads stored attributes. Without base-node access
            // nothing is read, no worker is created, and the else branch disables the whole form.
            if (m_noaccess == false)
            {
                m_snapinhelper.Log("Creating node items...");
                // DropDownListen füllen
                string[] uir = { "ids_uir0", "ids_uir1" };
                string[] pim = { "ids_pim_0", "ids_pim_1", "ids_pim_2" };
                string[] psm = { "ids_psm_0", "ids_psm_1", "ids_psm_2" };

                // DN combo boxes hold directory paths and are read back in OnApply with
                // GetDNComboBoxValue. Plain boxes use GetComboBoxValue. OMG is the only one given
                // the extra true argument.
                m_snapinhelper.InitializeDNComboBox(m_pom, "ids_pom", "POM"); ;
                m_snapinhelper.InitializeDNComboBox(m_omg, "ids_omg", "OMG", true);
                m_snapinhelper.InitializeDNComboBox(m_cfi, "ids_cfi", "CFI");
                m_snapinhelper.InitializeDNComboBox(m_cfo, "ids_cfo", "CFO");
                m_snapinhelper.InitializeComboBox(m_pri, "ids_pri", "PRI");
                m_snapinhelper.InitializeComboBox(m_pro, "ids_pro", "PRO");
                m_snapinhelper.InitializeComboBox(m_coc, "ids_coc", "COC");
                m_snapinhelper.InitializeComboBox(m_uir, "ids_uir", "UIR", uir);
                m_snapinhelper.InitializeComboBox(m_pim, "ids_pim", "PIM", pim);
                m_snapinhelper.InitializeComboBox(m_psm, "ids_psm", "PSM", psm);
                string[] nlm = { "ids_nlm_0", "ids_nlm_1", "ids_nlm_2" };

                // MSX is filled in read-only form, and OnApply collects no MSX value.
                m_snapinhelper.InitializeReadOnlyComboBox(m_msx, "ids_msx", "MSX");
                m_snapinhelper.InitializeComboBox(m_shd, "ids_shd", "SHD");
                m_snapinhelper.InitializeComboBox(m_eip, "ids_eip", "EIP");
                m_snapinhelper.InitializeComboBox(m_prt, "ids_prt", "PRT");
                m_snapinhelper.InitializeComboBox(m_nlm, "ids_nlm", "NLM", nlm);
                // MXV and TLS are read as raw strings here. They become radio and check states
                // further down.
                string mx_version = m_snapinhelper.GetObjectPrirozaAttribute("MXV");
                string tls = m_snapinhelper.GetObjectPrirozaAttribute("TLS");
                // The stored MXV values "0" and "1" select the 2003 button. Every other value,
                // including an unknown one, selects the 2007 button. OnApply writes back only "1"
                // or "3", so a stored "0" is saved as "1" and a stored "2" as "3".
                switch (mx_version)
                {
                    case "0":
                        m_server_2003.Checked = true;
                        break;
                    case "1":
                        m_server_2003.Checked = true;
                        break;
                    case "2":
                        m_server_2007.Checked = true;
                        break;
                    case "3":
                        m_server_2007.Checked = true;
                        break;
                    default:
                        m_server_2007.Checked = true;
                        break;
                }
                string crd = m_snapinhelper.GetObjectPrirozaAttribute("CRD");
                // The stored value is decoded unless it is empty or the marker "~E". A "~E" value
                // is not decoded and is split as it is, so it ends up as the account name.
                if ((crd.Length > 0) && (crd != "~E"))
                {
                    CSVarCrypt dec = new CSVarCrypt();
                    crd = dec.Decode(crd);
                }
                if (crd.Length > 0)
                {
                    string sal = "";
                    string sap = "";

                    // The decoded text is "account CRLF password"; OnApply's
                    // AddCredentialValueToCollect builds the same form. For example, "svc\r\npw"
                    // gives sal "svc" and sap "pw". Because empty entries are removed, "\r\npw"
                    // gives sal "pw" and an empty sap.
                    string[] strArr = crd.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    if (strArr.Length > 0)
                    {
                        sal = strArr[0];
                    }
                    if (strArr.Length > 1)
                    {
                        sap = strArr[1];
                    }
                    m_password = sap;
                    // InitializePathComboBox places the account name in m_crd_0. OnApply later
                    // reads it back as the TextValue of whichever item is selected then.
                    m_snapinhelper.InitializePathComboBox(m_crd_0, "ids_crd", sal);
                }
                else
                {
                    m_password = "";
                    m_snapinhelper.InitializePathComboBox(m_crd_0, "ids_crd", "");
                }
                // The box shows only the placeholder. The decoded password stays in m_password.
                m_crd_1.Text = m_default_password;
                // If the stored TLS value is too short, this call disables the whole group. The
                // group keeps that state for the life of the dialog, because nothing else enables
                // m_tls_1 again.
                SetTLSCheckboxes(tls);
                m_snapinhelper.InitializeComboBox(m_lca, "ids_lca", "LCA");
                // Same account and password layout as CRD, kept in m_cwd_password and shown in
                // m_ewd_1.
                string cwd = m_snapinhelper.GetObjectPrirozaAttribute("CWD");
                if ((cwd.Length > 0) && (cwd != "~E"))
                {
                    CSVarCrypt dec = new CSVarCrypt();
                    cwd = dec.Decode(cwd);
                }
                if (cwd.Length > 0)
                {
                    string sal = "";
                    string sap = "";

                    string[] strArr = cwd.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    if (strArr.Length > 0)
                    {
                        sal = strArr[0];
                    }
                    if (strArr.Length > 1)
                    {
                        sap = strArr[1];
                    }
                    m_cwd_password = sap;
                    m_snapinhelper.InitializePathComboBox(m_ewd_1, "ids_ewd", sal);
                }
                else
                {
                    m_cwd_password = "";
                    m_snapinhelper.InitializePathComboBox(m_ewd_1, "ids_ewd", "");
                }
                m_ewd_2.Text = m_default_password;

                // Same account and password layout as CRD, kept in m_lcu_password and shown in
                // m_lcu_1.
                string lcu = m_snapinhelper.GetObjectPrirozaAttribute("LCU");
                if ((lcu.Length > 0) && (lcu != "~E"))
                {
                    CSVarCrypt dec = new CSVarCrypt();
                    lcu = dec.Decode(lcu);
                }
                if (lcu.Length > 0)
                {
                    string sal = "";
                    string sap = "";

                    string[] strArr = lcu.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    if (strArr.Length > 0)
                    {
                        sal = strArr[0];
                    }
                    if (strArr.Length > 1)
                    {
                        sap = strArr[1];
                    }
                    m_lcu_password = sap;
                    m_snapinhelper.InitializePathComboBox(m_lcu_1, "ids_lcu", sal);
                }
                else
                {
                    m_lcu_password = "";
                    m_snapinhelper.InitializePathComboBox(m_lcu_1, "ids_lcu", "");
                }

                m_lcu_2.Text = m_default_password;
                // TAC has to be filled before the EQU check below, which may disable it.
                m_snapinhelper.InitializeComboBox(m_tac, "ids_tac", "TAC");
                // EPI is read as a string here. It is parsed further down, inside a try, after the
                // check boxes are set.
                string epi = m_snapinhelper.GetObjectPrirozaAttribute("EPI");
                string[] mau = { "ids_mau_0", "ids_mau_1", "ids_mau_2" };
                // MAU gets three list entries. ReactOnItems only tells entry 0 apart from the
                // others.
                m_snapinhelper.InitializeComboBox(m_mau, "ids_mau", "MAU", mau);
                m_snapinhelper.InitializeComboBox(m_tid, "ids_tid", "TID");
                // When EQU is "1", the TAC field is disabled here already, because ReactOnItems
                // does nothing until m_init is cleared.
                if (m_snapinhelper.GetObjectPrirozaAttribute("EQU") == "1") { m_equ.Checked = true; m_tac.Enabled = false; }
                try
                {
                    // A non-numeric EPI falls back to 5. A numeric value outside m_epi's range of
                    // 1..99 makes NumericUpDown throw, so it also falls back to 5.
                    m_epi.Value = Convert.ToDecimal(epi);
                }
                catch
                {
                    m_epi.Value = 5;
                }
                // EAC is loaded here, but its effect on the TAC, EQU and EPI fields is applied
                // only by ReactOnItems once m_init is cleared.
                if (m_snapinhelper.GetObjectPrirozaAttribute("EAC") == "1") { m_eac.Checked = true; }

                // Thirty entries; the entry at index x names day x + 1.
                for (int x = 0; x < 30; x++)
                {
                    // The resource text is fetched again on every pass. For x = 29 the entry is
                    // that text followed by " 30.".
                    string each = m_snapinhelper.GetResourceString("ids_each");
                    string item = String.Format("{0} {1}.", each, x + 1);
                    m_ump_1_1.Items.Add(item);
                }
                // Index 0 is selected as a default. InitializeUMC, which receives this box and the
                // weekday box, runs further down.
                m_ump_1_1.SelectedIndex = 0;
                // Mo. - So.
                string[] weekdays = { "ids_monday", "ids_tuesday", "ids_wednesday",  "ids_thursday",
                    "ids_friday", "ids_saturday", "ids_sunday"};
                // Seven entries added in the array's order, so index 0 is the ids_monday text and
                // index 6 the ids_sunday text.
                foreach (string res in weekdays)
                {
                    string content = m_snapinhelper.GetResourceString(res);
                    m_ump_2_1.Items.Add(content);
                }
                m_ump_2_1.SelectedIndex = 0;
                string[] psned_ipm = { "ids_ipm1", "ids_ipm2", "ids_ipm3" };
                // UMP entry 0 later disables the whole schedule and IPM area in ReactOnItems.
                m_snapinhelper.InitializeComboBox(m_ump, "ids_ump", "UMP");
                m_snapinhelper.InitializeCheckbox(m_mca, "MCA");
                m_snapinhelper.InitializeCheckbox(m_mcp, "MCP");
                // PFS is loaded as a check box and a folder combo together. OnApply writes both as
                // one attribute.
                m_snapinhelper.InitializePFSComboBox(m_pfs, m_pfs_1, "ids_pfs", "PFS");
                // One UMC value sets all three schedule radio buttons and their time controls.
                // OnApply writes it back through GetUMCValue with the same eight controls.
                m_snapinhelper.InitializeUMC(m_ump_1, m_ump_1_1, m_ump_1_2, m_ump_2, m_ump_2_1, m_ump_2_2,
                    m_ump_3, m_ump_3_1, "UMC");
                m_snapinhelper.InitializeComboBox(m_ipm, "ids_ipm", "IPM", psned_ipm);
                // DecodeIPM must run after m_ipm is filled, because it selects entries by index.
                DecodeIPM();
                // This call returns at once because m_init is still true. The pass that takes
                // effect comes after m_init is cleared.
                ReactOnItems();
                // TDM-List fuellen
                string serverstr = m_snapinhelper.GetObjectPrirozaAttribute("TDM");
                string psned = m_snapinhelper.GetObjectPrirozaAttribute("UIS");
                // TDM entries may be separated by ';', ',' or spaces. OnApply writes them back
                // joined by ';' only.
                string[] servers = serverstr.Split(new string[] { ";", ",", " " },
                    System.StringSplitOptions.RemoveEmptyEntries);
                // Split never returns null, so FillTDMList always reaches GetSRSDomains. That
                // means m_srs_collection is set before the next line reads EncodedSRS.
                FillTDMList(servers);
                // The SRS value is added to the helper's collection during loading.
                // DeleteCollection is called further down, before the user can change anything.
                m_snapinhelper.AddValueToCollect("SRS", m_srs_collection.EncodedSRS);
                // Automatic Space Resolution
                if (psned == "1") { m_uis.Checked = true; }
                string swj = m_snapinhelper.GetObjectPrirozaAttribute("SWJ");
                // The check box is inverted: a stored "1" leaves it unchecked. OnApply writes "0"
                // when it is checked.
                m_swj.Checked = !(swj == "1");

                // USD-List fuellen
                m_snapinhelper.InitializeCheckbox(m_ugc, "UGC");

                // Domain discovery may run in the background. Its result is applied in
                // m_usd_worker_finished, on the UI thread.
                InitUSDTab();


                // Runs after every Initialize call and the SRS collect call above. OnApply later
                // calls AddValueToCollect again for each value it writes.
                m_snapinhelper.DeleteCollection();
                // Work around: disable some items for 365 connections.
                if (m_snapinhelper.IsOffice365Connection())
                {
                    m_brs_lca.Enabled = false;
                    m_brs_msx.Enabled = false;
                }
                if (m_credentials.O365ServerConnection == null)
                {
                    m_get_tid.Enabled = false;
                }
                // All controls are filled at this point. Clearing m_init lets ReactOnItems set the
                // real enable states.
                m_init = false;
                ReactOnItems();
                // DisableAll must come after ReactOnItems, because ReactOnItems enables fields
                // such as the domain list and TAC.
                if (m_readonly == true)
                {
                    DisableAll();
                }
                // Filling the controls raises change events that call SetModified. Resetting here
                // makes Apply start disabled.
                ResetModified();
            }
            else
            {
                // This branch skips InitUSDTab, so m_usd_worker stays null and no domain list is
                // ever loaded.
                DisableAll();
                ResetModified();
            }
        }

        private void CheckUIS()
        {
        }
        private void SetTLSCheckboxes(string TLS)
        {
            // TLS must hold at least four characters, one per check box; the character 'Y' checks
            // that box. With a shorter value the whole group is disabled. OnApply then skips TLS,
            // because m_tls_1 is disabled, and the stored value is kept.
            if (TLS.Length < 4)
            {
                // For example, a stored "~E" has two characters and disables all four boxes and
                // the label.
                m_tls_1.Enabled = false;
                m_tls_2.Enabled = false;
                m_tls_3.Enabled = false;
                m_tls_4.Enabled = false;
                m_label_tls.Enabled = false;
                return;
            }
            // Each of the first four characters controls one box in order, and any character other
            // than 'Y' leaves that box unchecked. For example, "YNYN" checks boxes 1 and 3 here.
            // CheckTLS then clears box 3, because box 2 is not checked.
            for (int i=0;i<4;i++)
            {
                if (TLS[i] == 'Y')
                switch(i)
                {
                    case 0: 
                        m_tls_1.Checked = true;
                        break;
                    case 1:
                        m_tls_2.Checked = true;
                        break;
                    case 2:
                        m_tls_3.Checked = true;
                        break;
                    case 3:
                        m_tls_4.Checked = true;
                        break;
                }
            }
            // CheckTLS enforces the dependencies between the boxes, so a stored combination that
            // breaks them is cleared here.
            CheckTLS();
        }
        private void EnableUSDTab(bool enable)
        {
            // Enables or disables the domain toolbar and list together.
            m_adr_resolve_strip.Enabled = enable;
            m_usd_list.Enabled = enable;
        }

        /// <summary>
        /// Returns the timeout, in seconds, for the background domain lookup. It comes from a
        /// per-user registry value and reaches the worker through RunWorkerAsync.
        /// </summary>
        private int GetTimeoutValue()
        {
            try
            {
                RegistryKey rk = Microsoft.Win32.Registry.CurrentUser;
                // OpenSubKey returns null when the key is absent. The next line then throws, and
                // the catch returns 2.
                RegistryKey rk_1 = rk.OpenSubKey("Software\\Priroza\\mmc_config");
                // The unboxing cast throws when the value is missing or is not a 32-bit integer.
                // That also ends in the catch.
                int value = (int)rk_1.GetValue("TimeoutSec");
                // A registry value outside 1..60 seconds becomes 10. A missing key, a missing
                // value or a non-integer value makes the method return 2.
                if ((value <= 0) || (value > 60)) value = 10;
                return value;
            }
            catch
            {
                return 2;
            }
        }
        private void InitUSDTab()
        {

            // The worker reports progress, but m_usd_worker_progress does nothing with it.
            m_usd_worker = new System.ComponentModel.BackgroundWorker();
            m_usd_worker.WorkerReportsProgress = true;
            m_usd_worker.DoWork += new System.ComponentModel.DoWorkEventHandler(m_usd_worker_threadproc);
            m_usd_worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(m_usd_worker_progress);
            m_usd_worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(m_usd_worker_finished);
            // The timeout is read before the cache check, so it is computed on both paths.
            int timeout = GetTimeoutValue();
            // When the domain cache is enabled, the list is read synchronously from disk and the
            // worker is never started. In that case the finished handler does not run, so it does
            // not re-enable the browse buttons.
            if (ADDomainSettings.GetDomainCache())
            {
                // Get list from disk cache
                UpdateCachedUSD();
            }
            else
            {
                m_usd_worker.RunWorkerAsync(timeout);
            }
        }

        /// <summary>
        /// Runs synchronously on the UI thread during construction. It does the list work of a
        /// successful worker run, but leaves out the browse-button, ReactOnItems and read-only
        /// steps.
        /// </summary>
        private void UpdateCachedUSD()
        {
            // Get list from disk cache
            DomainList list = ADDomainSettings.GetCachedDomainList();
            m_domainlist = list;
            // Distinguished names such as "DC=corp,DC=example". FillAddressResolutionList merges
            // them with the stored USD selection.
            string[] domains = list.GetDistinguishedNameArray();
            string usd = m_snapinhelper.GetObjectPrirozaAttribute("USD");
            FillAddressResolutionList(usd, domains);
            CheckUIS();
            // The wait panel is hidden as soon as the list is filled.
            m_wait_panel.Visible = false;
            // While UGC is checked, the domain list stays disabled.
            if (m_ugc.Checked == false)
            {
                m_usd_list.Enabled = true;
            }
            else
            {
                m_usd_list.Enabled = false;
            }
        }

        /// <summary>
        /// BackgroundWorker raises this through the UI thread's synchronization context, so
        /// controls can be changed here. It fires once, after m_usd_worker_threadproc has set
        /// e.Result.
        /// </summary>
        private void m_usd_worker_finished(object sender, RunWorkerCompletedEventArgs e)
        {
            // A null result means the domain lookup failed, because the thread procedure catches
            // every exception and returns null.
            DomainList list = (DomainList)e.Result;
            if (list != null)
            {
                m_domainlist = list;
                string[] domains = list.GetDistinguishedNameArray();
                string usd = m_snapinhelper.GetObjectPrirozaAttribute("USD");
                FillAddressResolutionList(usd, domains);
                CheckUIS();
                m_wait_panel.Visible = false;
                if (m_ugc.Checked == false)
                {
                    m_usd_list.Enabled = true;
                }
                else
                {
                    m_usd_list.Enabled = false;
                }
                // The browse buttons are enabled again only after a successful lookup.
                m_brs_pom.Enabled = m_brs_cfo.Enabled = m_brs_cfi.Enabled = m_brs_crd.Enabled =
                m_brs_msx.Enabled = m_brs_pfs.Enabled = true;
                ReactOnItems();
                // Read-only dialogs are disabled again because the lines above re-enabled the list
                // and the browse buttons. ResetModified then turns Apply off.
                if (m_readonly == true)
                {
                    DisableAll();
                    ResetModified();
                }
            }
            else
            {
                // On failure the domain list, the UGC box and the wait panel are all cleared away,
                // so the tab offers nothing to edit.
                m_wait_panel.Visible = false;
                m_usd_list.Enabled = false;
                m_ugc.Enabled = false;
                // With m_nodomain set, OnApply writes neither USD nor UGC, and ReactOnItems keeps
                // the PFS and CRD browse buttons disabled.
                m_nodomain = true;
                // With m_nodomain now set, ReactOnItems leaves the PFS and CRD browse buttons
                // disabled when it would otherwise enable them.
                ReactOnItems();
                if (m_readonly == true)
                {
                    DisableAll();
                    ResetModified();
                }
            }
        }

        private void m_usd_worker_progress(object sender, ProgressChangedEventArgs e)
        {

        }

        /// <summary>
        /// Runs on a worker thread. It touches no controls and only returns a DomainList, or null
        /// on any exception.
        /// </summary>
        private void m_usd_worker_threadproc(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The sender is the worker that raised DoWork. Progress is reported through it.
                BackgroundWorker worker = (BackgroundWorker)sender;
                ADDomainEx adex = new ADDomainEx();
                worker.ReportProgress(50);
                // The timeout in seconds comes from GetTimeoutValue, passed through
                // RunWorkerAsync.
                int timeout = (int)e.Argument;
                // The lookup blocks this worker thread, not the UI thread, for as long as
                // GetDomainList takes.
                DomainList ret = adex.GetDomainList(timeout);
                worker.ReportProgress(100);
                e.Result = ret;
            }
            catch (Exception ex)
            {
                // Only the message of the exception is logged. The caller sees just the null
                // result.
                CsLog.Log("USD Domains cannot be retrieved.");
                CsLog.Log(ex.Message);
                e.Result = null;
            }
        }

        private void DecodeIPM()
        {
            string ipm = m_snapinhelper.GetObjectPrirozaAttribute("IPM");
            // IPM has the form "mode:count" or "2:count:dn;dn". For example,
            // "2:3:DC=a,DC=b;DC=c,DC=d" selects entry 2, sets the count to 3 and loads two
            // domains. An empty value or "~E" means entry 0 with a count of 1.
            if ((ipm == "~E") || (ipm.Length == 0))
            {
                m_ipm.SetCurSel(0);
                m_ipm_2.Value = 1;
                return;
            }
            // Empty parts are dropped, so a value made only of ':' characters gives no parts and
            // takes the fallback below.
            string[] arr = ipm.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
            if (arr.Length == 0)
            {
                m_ipm.SetCurSel(0);
                m_ipm_2.Value = 1;
                return;
            }
            if (arr.Length > 1)
            {
                // Convert.ToDecimal parses the count text. m_ipm_2 has a range of 1..20, so "1:5"
                // sets 5.
                m_ipm_2.Value = Convert.ToDecimal(arr[1]);
            }
            else
            {
                m_ipm_2.Value = 1;
            }
            // The mode part selects the combo entry by index. "1:5" selects entry 1 after the
            // count of 5 was set above, and any unknown mode selects entry 0.
            switch (arr[0])
            {
                case "0":
                    m_ipm.SetCurSel(0);
                    break;
                case "1":
                    m_ipm.SetCurSel(1);
                    break;
                case "2":
                    m_ipm.SetCurSel(2);
                    // The domain list is read only for mode 2, and only when exactly three parts
                    // are present.
                    if (arr.Length == 3)
                    {
                        // A DN list such as "DC=a,DC=b;DC=c,DC=d" contains no ':', so it stays in
                        // the third part and is split on ';' by SetIPMdom.
                        SetIPMdom(arr[2]);
                    }
                    break;
                default:
                    m_ipm.SetCurSel(0);
                    break;
            }

        }
        /// <summary>
        /// Appends the domains to m_ipm_list, which starts empty in the constructor.
        /// </summary>
        private void SetIPMdom(string Domains)
        {
            // Empty entries from doubled or trailing ';' are dropped. No duplicate check is made
            // here.
            string[] domains = Domains.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string domain in domains)
            {
                m_ipm_list.Add(domain);
            }
        }
        private string SimpleDomain(string Domain)
        {
            // For example, "DC=corp,DC=example" becomes "corp.example".
            return Domain.Replace("DC=", "").Replace(",", ".");
        }
        private void FillTDMList(string[] TDMList)
        {
            if (TDMList == null)
            {
                return;
            }
            // Each stored entry becomes one list item, in stored order. A value repeated in the
            // stored string becomes two items.
            foreach (string server in TDMList)
            {
                TransferDomainItem item = new TransferDomainItem(server);

                // Groups are keyed and named by the upper-cased address type.
                if (m_tdm_list.Groups[item.AddressType] == null)
                {
                    m_tdm_list.Groups.Add(item.AddressType.ToUpper(), item.AddressType.ToUpper());
                }
                item.Group = m_tdm_list.Groups[item.AddressType.ToUpper()];
                m_tdm_list.Items.Add(item);
            }
            // SRS is read here as well, so m_srs_collection is set only when FillTDMList gets a
            // non-null array.
            m_srs_collection = GetSRSDomains();
        }

        private DefDomainCollection GetSRSDomains()
        {
            // SRS has the form "fax;sms;vox". A part equal to "~E" leaves that default unset.
            string srs = m_snapinhelper.GetObjectPrirozaAttribute("SRS");
            DefDomainCollection dom_collection = new DefDomainCollection();
            if (srs != "")
            {
                try
                {
                    // With fewer than three parts, the index access throws. The catch keeps the
                    // parts already assigned, so "a;b" sets fax and SMS only.
                    string[] sr_domain = srs.Split(new string[] { ";" }, StringSplitOptions.None);
                    if (sr_domain[0] != "~E")
                    {
                        dom_collection.DefaultFaxDomain = sr_domain[0];
                    }
                    if (sr_domain[1] != "~E")
                    {
                        dom_collection.DefaultSMSDomain = sr_domain[1];
                    }
                    if (sr_domain[2] != "~E")
                    {
                        dom_collection.DefaultVoxDomain = sr_domain[2];
                    }
                }
                catch
                {
                    ;
                }
            }
            // An empty SRS value gives a collection with no defaults set.
            return dom_collection;
        }

        /// <summary>
        /// Builds the domain list in up to three passes. First come the stored selections, in
        /// stored order and checked. Next, with no stored selection, come all discovered domains,
        /// checked. Finally, any discovered domain not listed yet is added unchecked. For
        /// discovered "DC=a" and "DC=b" and stored "DC=b;DC=x", the rows are b (checked domain), x
        /// (checked trust) and a (unchecked domain).
        /// </summary>
        private void FillAddressResolutionList(string USD, string[] Domains)
        {
            // With no discovered domains, a single empty entry stands in, so the loops below still
            // run once.
            if (Domains == null)
            {
                Domains = new string[1];
                Domains[0] = "";
            }
            string type = m_snapinhelper.GetResourceString("ids_domain_object");
            string type_2 = m_snapinhelper.GetResourceString("ids_domain_trust");
            // Any stored list except "~E" or an empty value; both of those mean all discovered
            // domains are selected.
            if ((USD != "~E") && (USD.Length != 0))
            {
                string[] usd = USD.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                for (int x = 0; x < usd.Length; x++)
                {
                    // Stored domains that are not among the discovered ones are shown as trusts.
                    // The comparison ignores case.
                    if (DomainMemberOfList(usd[x], Domains) == true)
                    {
                        AddressResolutionItem item = new
                            AddressResolutionItem(SimpleDomain(usd[x]), usd[x], type, DomainType.TypeDomain);
                        item.Checked = true;
                        m_usd_list.Items.Add(item);
                    }
                    else
                    {
                        AddressResolutionItem item = new
                           AddressResolutionItem(SimpleDomain(usd[x]), usd[x], type_2, DomainType.TypeDomainTrust);
                        item.Checked = true;
                        m_usd_list.Items.Add(item);
                    }
                }
            }
            else
            {
                // Alle Domains zugeordnet.
                for (int x = 0; x < Domains.Length; x++)
                {
                    AddressResolutionItem item = new
                        AddressResolutionItem(SimpleDomain(Domains[x]), Domains[x], type, DomainType.TypeDomain);
                    item.Checked = true;
                    m_usd_list.Items.Add(item);
                }
            }
            // Nun alle Domains hinzufügen, die noch nicht in der USD-List sind.
            for (int x = 0; x < Domains.Length; x++)
            {
                if (NotAlreadyInUSDList(Domains[x]) == true)
                {
                    AddressResolutionItem item = new
                        AddressResolutionItem(SimpleDomain(Domains[x]), Domains[x], type, DomainType.TypeDomain);
                    m_usd_list.Items.Add(item);
                }
            }
            // Preselecting the first row lets GetSelectedResolutionItem find a selection before
            // the user clicks.
            if (m_usd_list.Items.Count > 0) m_usd_list.Items[0].Selected = true;
        }

        /// <summary>
        /// Linear search over full distinguished names, ignoring case. An empty Domainlist returns
        /// false, so every stored entry would be shown as a trust.
        /// </summary>
        private bool DomainMemberOfList(string Domain, string[] Domainlist)
        {
            for (int x = 0; x < Domainlist.Length; x++)
            {
                if (Domain.ToLower() == Domainlist[x].ToLower())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Compares against each row's Path, the DN, not its display text, ignoring case. It
        /// returns true when the list is empty.
        /// </summary>
        private bool NotAlreadyInUSDList(string Domain)
        {
            for (int x = 0; x < m_usd_list.Items.Count; x++)
            {
                if (((AddressResolutionItem)m_usd_list.Items[x]).Path.ToLower() == Domain.ToLower())
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Used for read-only access and for missing base-node access. It also disables OK, so
        /// changes cannot be saved.
        /// </summary>
        private void DisableAll()
        {
            m_pom.Enabled = false;
            m_label_pom.Enabled = false;
            m_brs_pom.Enabled = false;
            m_cfi.Enabled = false;
            m_label_cfi.Enabled = false;
            m_brs_cfi.Enabled = false;
            m_cfo.Enabled = false;
            m_label_cfo.Enabled = false;
            m_brs_cfo.Enabled = false;
            m_pri.Enabled = false;
            m_label_pri.Enabled = false;
            m_brs_pri.Enabled = false;
            m_pro.Enabled = false;
            m_label_pro.Enabled = false;
            m_brs_pro.Enabled = false;
            m_omg.Enabled = false;
            m_label_omg.Enabled = false;
            m_brs_omg.Enabled = false;
            m_coc.Enabled = false;
            m_label_coc.Enabled = false;
            m_uir.Enabled = false;
            m_label_uir.Enabled = false;
            m_pim.Enabled = false;
            m_psm.Enabled = false;
            m_msx.Enabled = false;
            m_label_msx.Enabled = false;
            m_shd.Enabled = false;
            m_label_shd.Enabled = false;
            m_prt.Enabled = false;
            m_label_prt.Enabled = false;
            m_eip.Enabled = false;
            m_label_eip.Enabled = false;
            m_prt.Enabled = false;
            m_label_prt.Enabled = false;
            m_nlm.Enabled = false;
            m_label_nlm.Enabled = false;
            m_crd_0.Enabled = false;
            m_label_crd_0.Enabled = false;
            m_crd_1.Enabled = false;
            m_label_crd_1.Enabled = false;
            m_label_auth.Enabled = false;
            m_server_2003.Enabled = false;
            m_server_2007.Enabled = false;
            m_tls_1.Enabled = false;
            m_tls_2.Enabled = false;
            m_tls_3.Enabled = false;
            m_tls_4.Enabled = false;
            m_label_tls.Enabled = false;
            m_ewd_1.Enabled = false;
            m_label_ewd_1.Enabled = false;
            m_ewd_2.Enabled = false;
            m_label_ewd_2.Enabled = false;
            m_lcu_1.Enabled = false;
            m_label_lcu_1.Enabled = false;
            m_lcu_2.Enabled = false;
            m_label_lcu2.Enabled = false;
            m_lca.Enabled = false;
            m_label_lca.Enabled = false;
            m_tac.Enabled = false;
            m_label_tac.Enabled = false;
            m_eac.Enabled = false;
            m_label_eac.Enabled = false;
            m_epi.Enabled = false;
            m_label_epi.Enabled = false;
            m_addresses.Enabled = false;
            m_tdm_list.Enabled = false;
            m_uis.Enabled = false;
            m_adr_resolve_strip.Enabled = false;
            m_usd_list.Enabled = false;
            m_ugc.Enabled = false;
            m_swj.Enabled = false;
            m_ok.Enabled = false;
        }
        /// <summary>
        /// Six labels plus the form caption all show the same chapter name.
        /// </summary>
        private void SetHeadline(string Headline)
        {
            Text = Headline;
            m_headline_1.Text = Headline;
            m_headline_2.Text = Headline;
            m_headline_3.Text = Headline;
            m_headline_4.Text = Headline;
            m_headline_5.Text = Headline;
            m_headline_6.Text = Headline;
        }
        /// <summary>
        /// Returns the index of the first selected address, or -1 when none is selected. Callers do
        /// nothing on -1.
        /// </summary>
        private int GetSelectedTDMItem()
        {
            for (int x = 0; x < m_tdm_list.Items.Count; x++)
            {
                if (m_tdm_list.Items[x].Selected == true)
                {
                    return x;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the first selected row of the domain list, or -1. With several rows selected,
        /// only the first one is moved by the up and down handlers.
        /// </summary>
        private int GetSelectedResolutionItem()
        {
            for (int x = 0; x < m_usd_list.Items.Count; x++)
            {
                if (m_usd_list.Items[x].Selected == true)
                {
                    return x;
                }
            }
            return -1;
        }

        private void OnAddAddress(object sender, EventArgs e)
        {

            // The edit dialog is limited to SMTP and is given the current SRS defaults.
            AddrSpaceEdit new_addr = new AddrSpaceEdit("", "SMTP", 1, m_srs_collection);
            new_addr.Owner = this;
            new_addr.SetSMTPOnly();
            if (new_addr.ShowDialog(this) == DialogResult.OK)
            {
                // An empty address is ignored and nothing is marked as modified.
                if (new_addr.Address == "")
                    return;
                // Duplicates are checked only by address, ignoring case. The address type is not
                // compared.
                if (NotPresent(new_addr.AddressType, new_addr.Address) == true)
                {
                    // The new item is built from the address text alone. The group it joins comes
                    // from the AddressType the item reports.
                    TransferDomainItem item = new TransferDomainItem(new_addr.Address);
                    if (m_tdm_list.Groups[item.AddressType] == null)
                    {
                        m_tdm_list.Groups.Add(item.AddressType.ToUpper(), item.AddressType.ToUpper());
                    }
                    item.Group = m_tdm_list.Groups[item.AddressType.ToUpper()];
                    m_tdm_list.Items.Add(item);
                }
                else
                {
                    string caption = m_snapinhelper.GetResourceString("ids_addr_space");
                    MessageBox.Show(m_snapinhelper.GetResourceString("ids_addr_tdm_2"), caption,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // The SRS defaults returned by the dialog are taken over even when the address was
                // rejected as a duplicate.
                m_srs_collection = new_addr.SRS;
                SetModified();
            }
        }
        /// <summary>
        /// Returns true when no list item has the same address, ignoring case, so an empty list
        /// returns true. The AddressType argument takes no part in the comparison.
        /// </summary>
        private bool NotPresent(string AddressType, string Address)
        {
            for (int x = 0; x < m_tdm_list.Items.Count; x++)
            {
                if (((TransferDomainItem)m_tdm_list.Items[x]).Address.ToLower() == Address.ToLower())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A double-click on an address opens the same edit dialog as the edit button.
        /// </summary>
        private void OnDoubleClick(object sender, EventArgs e)
        {
            OnEditAddress(sender, e);
        }

        private void OnEditAddress(object sender, EventArgs e)
        {
            int x = GetSelectedTDMItem();
            if (x >= 0)
            {
                TransferDomainItem item = (TransferDomainItem)m_tdm_list.Items[x];
                // Edit mode on the same dialog. The SRS defaults it returns replace the current
                // ones.
                AddrSpaceEdit new_addr = new AddrSpaceEdit(item.Address, "SMTP", 1, m_srs_collection);
                new_addr.Owner = this;
                new_addr.SetEditMode();
                if (new_addr.ShowDialog(this) == DialogResult.OK)
                {
                    // The item is changed in place, so it keeps its position. OnApply joins the
                    // addresses in list order.
                    item.Address = new_addr.Address;
                    if (m_tdm_list.Groups[item.AddressType] == null)
                    {
                        m_tdm_list.Groups.Add(item.AddressType, item.AddressType);
                    }
                    item.Group = m_tdm_list.Groups[item.AddressType];
                    m_srs_collection = new_addr.SRS;
                    SetModified();
                }
            }
        }

        private void OnRemoveAddress(object sender, EventArgs e)
        {
            int x = GetSelectedTDMItem();
            if (x >= 0)
            {
                string caption = m_snapinhelper.GetResourceString("ids_addr_space");

                if (MessageBox.Show(m_snapinhelper.GetResourceString("ids_addr_tdm_1"), caption,
                    MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    TransferDomainItem item = (TransferDomainItem)m_tdm_list.Items[x];
                    // The address is removed from the SRS defaults first, then from the list.
                    m_srs_collection.Remove(item.Address);
                    m_tdm_list.Items[x].Remove();
                }
            }
            // SetModified runs even when nothing was selected or the user answered No.
            SetModified();
        }

        private void OnDomainUp(object sender, EventArgs e)
        {
            // Moving needs at least two items and cannot go above the first item.
            if (m_usd_list.Items.Count < 2)
            {
                return;
            }
            if (m_usd_list.Items[0].Selected)
            {
                return;
            }
            // For x = 2, rows 1 and 2 swap their contents, and the selection moves to row 1 so
            // that a second click moves the same domain up again.
            int x = GetSelectedResolutionItem();
            if (x < 0)
            {
                return;
            }

            // Swaps the image, text, check state, Info, Path and domain type of the two rows in
            // place. The item objects themselves stay in their positions.
            AddressResolutionItem up = (AddressResolutionItem)m_usd_list.Items[x - 1];
            int image_idx = up.ImageIndex;
            string up_text = up.Text;
            bool up_checked = up.Checked;
            string up_info = up.Info;
            string up_path = up.Path;
            DomainType up_type = up.DomainType;
            m_usd_list.Items[x - 1].ImageIndex = m_usd_list.Items[x].ImageIndex;
            m_usd_list.Items[x - 1].Text = m_usd_list.Items[x].Text;
            m_usd_list.Items[x - 1].Checked = m_usd_list.Items[x].Checked;
            ((AddressResolutionItem)m_usd_list.Items[x - 1]).Info = ((AddressResolutionItem)m_usd_list.Items[x]).Info;
            ((AddressResolutionItem)m_usd_list.Items[x - 1]).Path = ((AddressResolutionItem)m_usd_list.Items[x]).Path;
            ((AddressResolutionItem)m_usd_list.Items[x - 1]).DomainType = ((AddressResolutionItem)m_usd_list.Items[x]).DomainType;
            m_usd_list.Items[x].ImageIndex = image_idx;
            m_usd_list.Items[x].Text = up_text;
            m_usd_list.Items[x].Checked = up_checked;
            ((AddressResolutionItem)m_usd_list.Items[x]).Info = up_info;
            ((AddressResolutionItem)m_usd_list.Items[x]).Path = up_path;
            ((AddressResolutionItem)m_usd_list.Items[x]).DomainType = up_type;
            // The selection follows the moved contents. GetUSDValue writes the checked rows in
            // this new order.
            m_usd_list.Items[x].Selected = false;
            m_usd_list.Items[x - 1].Selected = true;
            SetModified();
        }

        private void OnDomainDown(object sender, EventArgs e)
        {
            if (m_usd_list.Items.Count < 2)
            {
                return;
            }
            // Moving down cannot go below the last item.
            if (m_usd_list.Items[m_usd_list.Items.Count - 1].Selected)
            {
                return;
            }
            int x = GetSelectedResolutionItem();
            if (x < 0)
            {
                return;
            }

            // Mirror of OnDomainUp. For x = 0, rows 0 and 1 swap their contents, and row 1 becomes
            // selected.
            AddressResolutionItem down = (AddressResolutionItem)m_usd_list.Items[x + 1];
            int image_idx = down.ImageIndex;
            string down_text = down.Text;
            bool down_checked = down.Checked;
            string down_info = down.Info;
            string down_path = down.Path;
            DomainType down_type = down.DomainType;
            m_usd_list.Items[x + 1].ImageIndex = m_usd_list.Items[x].ImageIndex;
            m_usd_list.Items[x + 1].Text = m_usd_list.Items[x].Text;
            m_usd_list.Items[x + 1].Checked = m_usd_list.Items[x].Checked;
            ((AddressResolutionItem)m_usd_list.Items[x + 1]).Info = ((AddressResolutionItem)m_usd_list.Items[x]).Info;
            ((AddressResolutionItem)m_usd_list.Items[x + 1]).Path = ((AddressResolutionItem)m_usd_list.Items[x]).Path;
            ((AddressResolutionItem)m_usd_list.Items[x + 1]).DomainType = ((AddressResolutionItem)m_usd_list.Items[x]).DomainType;
            m_usd_list.Items[x].ImageIndex = image_idx;
            m_usd_list.Items[x].Text = down_text;
            m_usd_list.Items[x].Checked = down_checked;
            ((AddressResolutionItem)m_usd_list.Items[x]).Info = down_info;
            ((AddressResolutionItem)m_usd_list.Items[x]).Path = down_path;
            ((AddressResolutionItem)m_usd_list.Items[x]).DomainType = down_type;
            m_usd_list.Items[x].Selected = false;
            m_usd_list.Items[x + 1].Selected = true;
            SetModified();
        }
        /// <summary>
        /// Apply being enabled is the only "modified" flag. OnApply saves only while it is enabled.
        /// </summary>
        private void SetModified()
        {
            m_apply.Enabled = true;
        }
        /// <summary>
        /// Called after loading and after each save, so Apply lights up only for changes made after
        /// that point.
        /// </summary>
        private void ResetModified()
        {
            m_apply.Enabled = false;
        }

        /// <summary>
        /// Returns the LOC attribute as stored. OnBrsPOM gives it to the component finder.
        /// </summary>
        private string GetMessagingServerName()
        {
            return m_snapinhelper.GetObjectPrirozaAttribute("LOC");
        }

        /// <summary>
        /// Picks the POM value. Like every browse handler in this form, it writes the result into
        /// item 1 of the combo box. If item 1 exists it is overwritten, otherwise a new item is
        /// added. Item 1 is then selected and Apply is enabled. Cancelling the browser changes
        /// nothing.
        /// </summary>
        private void OnBrsPOM(object sender, EventArgs e)
        {
            string title = m_snapinhelper.GetResourceString("ids_get_pom");
            string temp = "";

            // In native mode on an O365 connection, the recipient is picked from mailboxes and LOC
            // is passed to the mailbox browser. Every other case uses the directory browser.
            if ((m_snapinhelper.IsOffice365Connection() == true)
                && (m_mode == BCSConnectorWorkMode.BCSConnectorNative))
            {
                MailboxBrowser mb_browse = new MailboxBrowser(m_snapinhelper.GetOffice365Interface(),
                    ScopeObject.ScopeObjectMailbox, true,
                    m_snapinhelper.GetObjectPrirozaAttribute("LOC"));
                if (mb_browse.ShowDialog(this) == DialogResult.OK)
                {
                    SnapInBoxItem active = null;
                    try
                    {
                        // Item 1 is the single slot for a custom value. GetItem throws when it
                        // does not exist yet, and in that case the item is added instead.
                        active = m_pom.GetItem(1);
                    }
                    catch
                    {
                        active = null;
                    }
                    // The selection is stored as the value, and the display name is what the box
                    // shows.
                    temp = mb_browse.Selection;
                    if (active != null)
                    {

                        active.DisplayText = mb_browse.SelectionInfo.DisplayName;
                        active.TextValue = temp;
                        m_pom.SetItem(active, 1);
                        m_pom.SetCurSel(1);
                    }
                    else
                    {
                        m_pom.AddSnapInBoxItem(mb_browse.SelectionInfo.DisplayName, m_snapinhelper.GetDefaultFont(), 0,
                            0, 0, System.Drawing.Color.Black, temp, 0, 3, "", "");
                        m_pom.SetCurSel(1);
                    }
                    SetModified();
                }
            }
            else
            {
                ADsBrowser ads_browse = null;
                // OFFICE365 WORKAROUND
                if (m_credentials.ADSUsername != "")
                {
                    // With explicit directory credentials, the browser is bound to them, and the
                    // discovered domain list is not passed.
                    ads_browse = new ADsBrowser(m_credentials.ADSUsername, m_credentials.ADSPassword,
                        m_credentials.ADSDCList, m_credentials.ADSPort);
                }
                else
                {
                    ads_browse = new ADsBrowser();
                    // The domain list is passed only after the worker has finished, so a list
                    // still being built is never handed over.
                    if ((m_domainlist != null) && (m_usd_worker.IsBusy == false))
                    {
                        ads_browse.DomainList = m_domainlist;
                    }
                }
                ads_browse.Headline = title;
                ads_browse.Owner = this;
                // The component finder also allows picking a messaging server component instead of
                // a directory object.
                ads_browse.EnableComponentFinder(GetMessagingServerName());
                // The first filter lists what can be browsed, including organizational units and
                // containers for navigation. The second limits what can be picked to mail-enabled
                // users, public folders and groups. Both filters exclude contacts and names ending
                // in '$'.
                ads_browse.InitBrowser(ADRootType.rootDomain,
                   "(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=publicFolder)(proxyAddresses=SMTP:*))" +
                   "(&(objectClass=group)(proxyAddresses=SMTP:*))(objectClass=organizationalUnit)(objectClass=container))" +
                   "(!(objectClass=contact))(!(cn=*$)))",
                   "(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=group)(proxyAddresses=SMTP:*))" +
                   "(&(objectClass=publicFolder)(proxyAddresses=SMTP:*)))(!(objectClass=contact))(!(cn=*$)))",
                   "");
                ads_browse.SetFilterObjectClass("user", "publicFolder", "group");

                if (ads_browse.ShowDialog(this) == DialogResult.OK)
                {
                    SnapInBoxItem active = null;
                    try
                    {
                        active = m_pom.GetItem(1);
                    }
                    catch
                    {
                        active = null;
                    }
                    temp = ads_browse.GetObjectPath();

                    if (temp.Contains("LDAP://")) temp = temp.Substring(7);

                    if (active != null)
                    {
                        // A path containing "dc=" is a directory object and is shown by its cn.
                        // Any other path is a component name and is labelled as a component.
                        if (temp.ToLower().Contains("dc="))
                        {
                            active.DisplayText = ads_browse.GetObjectAttribute("cn");
                            active.TextValue = temp;
                            active.AdditionalInfoText = "";
                            active.Italic = 0;
                            m_pom.SetItem(active, 1);
                            m_pom.SetCurSel(1);
                        }
                        else
                        {
                            active.DisplayText = temp;
                            active.TextValue = temp;
                            active.AdditionalInfoText = m_snapinhelper.GetResourceString("ids_fmsrv_component");
                            active.Italic = 0;
                            m_pom.SetItem(active, 1);
                            m_pom.SetCurSel(1);
                        }
                    }
                    else
                    {
                        // A new item shows the cn and stores the path. The component label is set
                        // only in the replacement branch above.
                        m_pom.AddSnapInBoxItem(ads_browse.GetObjectAttribute("cn"),
                            m_snapinhelper.GetDefaultFont(), 0, 0, 0, System.Drawing.Color.Black, temp,
                            0, 1, "", "");
                        m_pom.SetCurSel(1);
                    }
                    SetModified();
                }
            }
        }

        /// <summary>
        /// Picks the OMG value, a group, with the same item-1 pattern as OnBrsPOM.
        /// </summary>
        private void OnBrowseOMG(object sender, EventArgs e)
        {
            string title = m_snapinhelper.GetResourceString("ids_get_omg");
            string temp = "";

            if ((m_snapinhelper.IsOffice365Connection() == true)
                && (m_mode == BCSConnectorWorkMode.BCSConnectorNative))
            {
                // Picks from groups rather than mailboxes.
                MailboxBrowser mb_browse = new MailboxBrowser(m_snapinhelper.GetOffice365Interface(),
                    ScopeObject.ScopeObjectGroup);
                // Of the mailbox browsers in this form, only this one gets the title text.
                mb_browse.Text = title;
                if (mb_browse.ShowDialog(this) == DialogResult.OK)
                {
                    SnapInBoxItem active = null;
                    try
                    {
                        active = m_omg.GetItem(1);
                    }
                    catch
                    {
                        active = null;
                    }
                    temp = mb_browse.Selection;
                    if (active != null)
                    {

                        active.DisplayText = mb_browse.SelectionInfo.DisplayName;
                        active.TextValue = temp;
                        m_omg.SetItem(active, 1);
                        m_omg.SetCurSel(1);
                    }
                    else
                    {
                        m_omg.AddSnapInBoxItem(mb_browse.SelectionInfo.DisplayName, m_snapinhelper.GetDefaultFont(), 0,
                            0, 0, System.Drawing.Color.Black, temp, 0, 3, "", "");
                        m_omg.SetCurSel(1);
                    }
                    SetModified();
                }
            }
            else
            {
                ADsBrowser ads_browse = null;
                // OFFICE365 WORKAROUND
                if (m_credentials.ADSUsername != "")
                {
                    // No domain list is passed to the directory browser here, even without
                    // credentials, unlike OnBrsPOM.
                    ads_browse = new ADsBrowser(m_credentials.ADSUsername, m_credentials.ADSPassword,
                    m_credentials.ADSDCList, m_credentials.ADSPort);
                }
                else
                {
                    ads_browse = new ADsBrowser();
                }
                ads_browse.Headline = title;
                ads_browse.Owner = this;
                // Only groups can be picked. Organizational units and containers are listed for
                // navigation only.
                ads_browse.InitBrowser(ADRootType.rootDomain,
                   "(&(|(objectClass=group)(objectClass=organizationalUnit)(objectClass=container))(!(objectClass=contact))(!(cn=*$)))",
                   "(&(|(objectClass=group)(objectClass=organizationalUnit)(objectClass=container))(!(objectClass=contact))(!(cn=*$)))",
                   "");
                ads_browse.SetFilterObjectClass("group");

                if (ads_browse.ShowDialog(this) == DialogResult.OK)
                {
                    SnapInBoxItem active = null;
                    try
                    {
                        active = m_omg.GetItem(1);
                    }
                    catch
                    {
                        active = null;
                    }
                    temp = ads_browse.GetObjectPath();
                    if (temp.Contains("LDAP://")) temp = temp.Substring(7);
                    if (active != null)
                    {
                        active.DisplayText = ads_browse.GetObjectAttribute("cn");
                        active.TextValue = temp;
                        m_omg.SetItem(active, 1);
                        m_omg.SetCurSel(1);
                    }
                    else
                    {
                        m_omg.AddSnapInBoxItem(ads_browse.GetObjectAttribute("cn"),
                            m_snapinhelper.GetDefaultFont(), 0, 0, 0, System.Drawing.Color.Black, temp,
                            0, 1, "", "");
                        m_omg.SetCurSel(1);
                    }
                    SetModified();
                }
            }

        }
        /// <summary>
        /// Picks the CFI value with the same item-1 pattern. Unlike POM and OMG, the directory
        /// filters here allow contacts.
        /// </summary>
        private void OnBrsCFI(object sender, EventArgs e)
        {
            string title = m_snapinhelper.GetResourceString("ids_get_cfi");
            string temp = "";

            if ((m_snapinhelper.IsOffice365Connection() == true)
                && (m_mode == BCSConnectorWorkMode.BCSConnectorNative))
            {
                // Mailbox scope without the LOC argument that OnBrsPOM passes.
                MailboxBrowser mb_browse = new MailboxBrowser(m_snapinhelper.GetOffice365Interface(),
                    ScopeObject.ScopeObjectMailbox);
                if (mb_browse.ShowDialog(this) == DialogResult.OK)
                {
                    SnapInBoxItem active = null;
                    try
                    {
                        active = m_cfi.GetItem(1);
                    }
                    catch
                    {
                        active = null;
                    }
                    temp = mb_browse.Selection;
                    if (active != null)
                    {

                        active.DisplayText = mb_browse.SelectionInfo.DisplayName;
                        active.TextValue = temp;
                        m_cfi.SetItem(active, 1);
                        m_cfi.SetCurSel(1);
                    }
                    else
                    {
                        m_cfi.AddSnapInBoxItem(mb_browse.SelectionInfo.DisplayName, m_snapinhelper.GetDefaultFont(), 0,
                            0, 0, System.Drawing.Color.Black, temp, 0, 3, "", "");
                        m_cfi.SetCurSel(1);
                    }
                    SetModified();
                }
            }
            else
            {
                ADsBrowser ads_browse = null;
                if (m_credentials.ADSUsername != "")
                {
                    ads_browse = new ADsBrowser(m_credentials.ADSUsername, m_credentials.ADSPassword,
                        m_credentials.ADSDCList, m_credentials.ADSPort);
                }
                else
                {
                    ads_browse = new ADsBrowser();
                    if ((m_domainlist != null) && (m_usd_worker.IsBusy == false))
                    {
                        ads_browse.DomainList = m_domainlist;
                    }
                }
                ads_browse.Headline = title;
                ads_browse.Owner = this;
                // Users, contacts and public folders with an SMTP proxy address can be picked.
                ads_browse.InitBrowser(ADRootType.rootDomain,
                   "(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=contact)(proxyAddresses=SMTP:*))(&(objectClass=publicFolder)(proxyAddresses=SMTP:*))(objectClass=organizationalUnit)(objectClass=container))(!(cn=*$)))",
                   "(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=contact)(proxyAddresses=SMTP:*))(&(objectClass=publicFolder)(proxyAddresses=SMTP:*)))(!(cn=*$)))",
                   "");
                ads_browse.SetFilterObjectClass("user", "publicFolder", "contact");

                if (ads_browse.ShowDialog(this) == DialogResult.OK)
                {
                    SnapInBoxItem active = null;
                    try
                    {
                        active = m_cfi.GetItem(1);
                    }
                    catch
                    {
                        active = null;
                    }
                    // The object's path, without the prefix, becomes the stored value. The cn is
                    // only the display text.
                    temp = ads_browse.GetObjectPath();
                    if (temp.Contains("LDAP://")) temp = temp.Substring(7);
                    if (active != null)
                    {
                        active.DisplayText = ads_browse.GetObjectAttribute("cn");
                        active.TextValue = temp;
                        m_cfi.SetItem(active, 1);
                        m_cfi.SetCurSel(1);
                    }
                    else
                    {
                        m_cfi.AddSnapInBoxItem(ads_browse.GetObjectAttribute("cn"),
                            m_snapinhelper.GetDefaultFont(), 0, 0, 0, System.Drawing.Color.Black, temp,
                            0, 1, "", "");
                        m_cfi.SetCurSel(1);
                    }
                    SetModified();
                }
            }
        }

        /// <summary>
        /// Same filters and storage as OnBrsCFI, but the result goes to m_cfo.
        /// </summary>
        private void OnBrsCFO(object sender, EventArgs e)
        {
            string title = m_snapinhelper.GetResourceString("ids_get_cfo");
            string temp = "";

            if ((m_snapinhelper.IsOffice365Connection() == true)
                && (m_mode == BCSConnectorWorkMode.BCSConnectorNative))
            {
                MailboxBrowser mb_browse = new MailboxBrowser(m_snapinhelper.GetOffice365Interface(),
                    ScopeObject.ScopeObjectMailbox);
                if (mb_browse.ShowDialog(this) == DialogResult.OK)
                {
                    SnapInBoxItem active = null;
                    try
                    {
                        active = m_cfo.GetItem(1);
                    }
                    catch
                    {
                        active = null;
                    }
                    temp = mb_browse.Selection;
                    if (active != null)
                    {

                        active.DisplayText = mb_browse.SelectionInfo.DisplayName;
                        active.TextValue = temp;
                        m_cfo.SetItem(active, 1);
                        m_cfo.SetCurSel(1);
                    }
                    else
                    {
                        m_cfo.AddSnapInBoxItem(mb_browse.SelectionInfo.DisplayName, m_snapinhelper.GetDefaultFont(), 0,
                            0, 0, System.Drawing.Color.Black, temp, 0, 3, "", "");
                        m_cfo.SetCurSel(1);
                    }
                    SetModified();
                }
            }
            else
            {
                ADsBrowser ads_browse = null;
                if (m_credentials.ADSUsername != "")
                {
                    ads_browse = new ADsBrowser(m_credentials.ADSUsername, m_credentials.ADSPassword,
                        m_credentials.ADSDCList, m_credentials.ADSPort);
                }
                else
                {
                    ads_browse = new ADsBrowser();
                    if ((m_domainlist != null) && (m_usd_worker.IsBusy == false))
                    {
                        ads_browse.DomainList = m_domainlist;
                    }
                }

                ads_browse.Headline = title;
                ads_browse.Owner = this;
                ads_browse.InitBrowser(ADRootType.rootDomain,
                   "(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=contact)(proxyAddresses=SMTP:*))(&(objectClass=publicFolder)(proxyAddresses=SMTP:*))(objectClass=organizationalUnit)(objectClass=container))(!(cn=*$)))",
                   "(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=contact)(proxyAddresses=SMTP:*))(&(objectClass=publicFolder)(proxyAddresses=SMTP:*)))(!(cn=*$)))",
                   "");
                ads_browse.SetFilterObjectClass("user", "publicFolder", "contact");

                if (ads_browse.ShowDialog(this) == DialogResult.OK)
                {
                    SnapInBoxItem active = null;
                    try
                    {
                        active = m_cfo.GetItem(1);
                    }
                    catch
                    {
                        active = null;
                    }
                    temp = ads_browse.GetObjectPath();
                    if (temp.Contains("LDAP://")) temp = temp.Substring(7);
                    if (active != null)
                    {
                        active.DisplayText = ads_browse.GetObjectAttribute("cn");
                        active.TextValue = temp;
                        m_cfo.SetItem(active, 1);
                        m_cfo.SetCurSel(1);
                    }
                    else
                    {
                        m_cfo.AddSnapInBoxItem(ads_browse.GetObjectAttribute("cn"),
                            m_snapinhelper.GetDefaultFont(), 0, 0, 0, System.Drawing.Color.Black, temp,
                            0, 1, "", "");
                        m_cfo.SetCurSel(1);
                    }
                    SetModified();
                }
            }
        }


        private void OnBrsPRI(object sender, EventArgs e)
        {
            string title = m_snapinhelper.GetResourceString("ids_get_printer");
            string temp = "";

            // The current custom printer, if any, is preselected in the browser.
            temp = "";
            try
            {
                SnapInBoxItem item = m_pri.GetItem(1);
                temp = item.TextValue;
            }
            catch
            {
                ;
            }
            // The browser starts from the current custom printer path. If item 1 does not exist
            // yet, it starts from an empty string.
            AdvPrinterBrowser printbrowse = new AdvPrinterBrowser(temp);
            printbrowse.Description = title;
            if (printbrowse.ShowDialog(this) == DialogResult.OK)
            {
                SnapInBoxItem active = null;
                try
                {
                    active = m_pri.GetItem(1);
                }
                catch
                {
                    active = null;
                }
                // The chosen printer path is both the display text and the stored value.
                temp = printbrowse.SelectedPath;
                if (active != null)
                {
                    active.DisplayText = temp;
                    active.TextValue = temp;
                    m_pri.SetItem(active, 1);
                    m_pri.SetCurSel(1);
                }
                else
                {
                    m_pri.AddSnapInBoxItem(temp, m_snapinhelper.GetDefaultFont(), 0, 0, 0,
                        System.Drawing.Color.Black, temp, 0, 1, "", "");
                    m_pri.SetCurSel(1);
                }
                SetModified();
            }
        }

        /// <summary>
        /// Same flow as OnBrsPRI, writing to m_pro.
        /// </summary>
        private void OnBrsPRO(object sender, EventArgs e)
        {
            string title = m_snapinhelper.GetResourceString("ids_get_pro");
            string temp = "";

            temp = "";
            try
            {
                SnapInBoxItem item = m_pro.GetItem(1);
                temp = item.TextValue;
            }
            catch
            {
                ;
            }
            AdvPrinterBrowser printbrowse = new AdvPrinterBrowser(temp);
            printbrowse.Description = title;
            if (printbrowse.ShowDialog(this) == DialogResult.OK)
            {
                SnapInBoxItem active = null;
                try
                {
                    active = m_pro.GetItem(1);
                }
                catch
                {
                    active = null;
                }
                temp = printbrowse.SelectedPath;
                if (active != null)
                {
                    active.DisplayText = temp;
                    active.TextValue = temp;
                    m_pro.SetItem(active, 1);
                    m_pro.SetCurSel(1);
                }
                else
                {
                    m_pro.AddSnapInBoxItem(temp, m_snapinhelper.GetDefaultFont(), 0, 0, 0,
                        System.Drawing.Color.Black, temp, 0, 1, "", "");
                    m_pro.SetCurSel(1);
                }
                SetModified();
            }
        }

        private void OnBrsMSX(object sender, EventArgs e)
        {
            // No server browsing is offered on an O365 connection. The button is also disabled in
            // the constructor.
            if (m_snapinhelper.IsOffice365Connection() == true)
            {
                return;
            }
            string title = m_snapinhelper.GetResourceString("ids_get_msx");
            string temp = "";

            ADsBrowser ads_browse = null;
            // OFFICE365 WORKAROUND
            if (m_credentials.ADSUsername != "")
            {
                ads_browse = new ADsBrowser(m_credentials.ADSUsername, m_credentials.ADSPassword,
                    m_credentials.ADSDCList, m_credentials.ADSPort);
            }
            else
            {
                ads_browse = new ADsBrowser();
                if ((m_domainlist != null) && (m_usd_worker.IsBusy == false))
                {
                    ads_browse.DomainList = m_domainlist;
                }
            }
            ads_browse.Owner = this;
            ads_browse.Headline = title;
            // The tree starts at the administrative groups root. Only msExchExchangeServer objects
            // can be picked, and the containers above them are for navigation.
            ads_browse.InitBrowser(ADRootType.rootAdmGroups,
               "(|(objectClass=msExchAdminGroupContainer)(objectClass=msExchAdminGroup)(objectClass=msExchServersContainer)" +
               "(objectClass=msExchExchangeServer))",
               "", "");
            ads_browse.SetFilterObjectClass("msExchExchangeServer");

            if (ads_browse.ShowDialog(this) == DialogResult.OK)
            {
                SnapInBoxItem active = null;
                try
                {
                    active = m_msx.GetItem(1);
                }
                catch
                {
                    active = null;
                }
                temp = ads_browse.GetObjectPath();
                if (temp.Contains("LDAP://")) temp = temp.Substring(7);
                if (active != null)
                {
                    // Only the server's cn is stored, not its path.
                    active.DisplayText = ads_browse.GetObjectAttribute("cn");
                    active.TextValue = ads_browse.GetObjectAttribute("cn");
                    m_msx.SetItem(active, 1);
                    m_msx.SetCurSel(1);
                }
                else
                {
                    m_msx.AddSnapInBoxItem(ads_browse.GetObjectAttribute("cn"),
                            m_snapinhelper.GetDefaultFont(), 0, 0, 0, System.Drawing.Color.Black, ads_browse.GetObjectAttribute("cn"),
                            0, 1, "", "");
                    m_msx.SetCurSel(1);
                }
                SetModified();
            }
        }

        /// <summary>
        /// Fills m_pfs_1, the folder combo, not the m_pfs check box. OnApply writes this value only
        /// while m_pfs is checked.
        /// </summary>
        private void OnBrsPFS(object sender, EventArgs e)
        {
            string title = m_snapinhelper.GetResourceString("ids_get_pfs");
            string temp = "";
            if ((m_snapinhelper.IsOffice365Connection() == true)
                && (m_mode == BCSConnectorWorkMode.BCSConnectorNative))
            {
                MailboxBrowser mb_browse = new MailboxBrowser(m_snapinhelper.GetOffice365Interface(),
                    ScopeObject.ScopeObjectMailbox);
                if (mb_browse.ShowDialog(this) == DialogResult.OK)
                {
                    SnapInBoxItem active = null;
                    try
                    {
                        active = m_pfs_1.GetItem(1);
                    }
                    catch
                    {
                        active = null;
                    }
                    temp = mb_browse.Selection;
                    if (active != null)
                    {
                        active.DisplayText = mb_browse.SelectionInfo.DisplayName;
                        active.TextValue = temp;
                        m_pfs_1.SetItem(active, 1);
                        m_pfs_1.SetCurSel(1);
                    }
                    else
                    {
                        m_pfs_1.AddSnapInBoxItem(mb_browse.SelectionInfo.DisplayName, m_snapinhelper.GetDefaultFont(), 0,
                            0, 0, System.Drawing.Color.Black, temp, 0, 3, "", "");
                        m_pfs_1.SetCurSel(1);
                    }
                    SetModified();
                }
            }
            else
            {
                ADsBrowser ads_browse = null;
                // OFFICE365 WORKAROUND
                if (m_credentials.ADSUsername != "")
                {
                    ads_browse = new ADsBrowser(m_credentials.ADSUsername, m_credentials.ADSPassword,
                        m_credentials.ADSDCList, m_credentials.ADSPort);
                }
                else
                {
                    ads_browse = new ADsBrowser();
                    if ((m_domainlist != null) && (m_usd_worker.IsBusy == false))
                    {
                        ads_browse.DomainList = m_domainlist;
                    }
                }
                ads_browse.Owner = this;
                ads_browse.Headline = title;
                ads_browse.InitBrowser(ADRootType.rootDomain,
                   "(&(|(&(objectClass=publicFolder)(proxyAddresses=SMTP:*))(objectClass=organizationalUnit)(objectClass=container))(!(objectClass=contact))(!(cn=*$)))",
                   "(&(|(&(objectClass=publicFolder)(proxyAddresses=SMTP:*)))(!(objectClass=contact))(!(cn=*$)))",
                   "");
                // Only public folders can be picked. Organizational units and containers are
                // listed for navigation.
                ads_browse.SetFilterObjectClass("publicFolder");
                if (ads_browse.ShowDialog(this) == DialogResult.OK)
                {
                    SnapInBoxItem active = null;
                    try
                    {
                        active = m_pfs_1.GetItem(1);
                    }
                    catch
                    {
                        active = null;
                    }
                    temp = ads_browse.GetObjectPath();
                    if (temp.Contains("LDAP://")) temp = temp.Substring(7);
                    if (active != null)
                    {
                        active.DisplayText = ads_browse.GetObjectAttribute("cn");
                        // For public folders, the cn is stored, not the path.
                        active.TextValue = ads_browse.GetObjectAttribute("cn");
                        m_pfs_1.SetItem(active, 1);
                        m_pfs_1.SetCurSel(1);
                    }
                    else
                    {
                        m_pfs_1.AddSnapInBoxItem(ads_browse.GetObjectAttribute("cn"),
                            m_snapinhelper.GetDefaultFont(), 0, 0, 0, System.Drawing.Color.Black, ads_browse.GetObjectAttribute("cn"),
                            0, 1, "", "");
                        m_pfs_1.SetCurSel(1);
                    }
                    SetModified();
                }
            }
        }

        /// <summary>
        /// Picks the CRD account. The directory branch stores an account name and not a path, so
        /// AddCredentialValueToCollect can pair it directly with the password.
        /// </summary>
        private void OnBrowseCRD(object sender, EventArgs e)
        {
            string title = m_snapinhelper.GetResourceString("ids_get_crd");
            if ((m_snapinhelper.IsOffice365Connection() == true)
                && (m_mode == BCSConnectorWorkMode.BCSConnectorNative))
            {
                MailboxBrowser mb_browse = new MailboxBrowser(m_snapinhelper.GetOffice365Interface(),
                    ScopeObject.ScopeObjectMailbox);
                if (mb_browse.ShowDialog(this) == DialogResult.OK)
                {
                    SnapInBoxItem active = null;
                    try
                    {
                        active = m_crd_0.GetItem(1);
                    }
                    catch
                    {
                        active = null;
                    }
                    string temp = mb_browse.Selection;
                    if (active != null)
                    {
                        active.DisplayText = mb_browse.SelectionInfo.DisplayName;
                        active.TextValue = temp;
                        m_crd_0.SetItem(active, 1);
                        m_crd_0.SetCurSel(1);
                    }
                    else
                    {
                        m_crd_0.AddSnapInBoxItem(mb_browse.SelectionInfo.DisplayName, m_snapinhelper.GetDefaultFont(), 0,
                            0, 0, System.Drawing.Color.Black, temp, 0, 3, "", "");
                        m_crd_0.SetCurSel(1);
                    }
                    SetModified();
                }
            }
            else
            {
                ADsBrowser ads_browse = null;
                if (m_credentials.ADSUsername != "")
                {
                    ads_browse = new ADsBrowser(m_credentials.ADSUsername, m_credentials.ADSPassword,
                        m_credentials.ADSDCList, m_credentials.ADSPort);
                }
                else
                {
                    ads_browse = new ADsBrowser();
                    if ((m_domainlist != null) && (m_usd_worker.IsBusy == false))
                    {
                        ads_browse.DomainList = m_domainlist;
                    }
                }
                ads_browse.Headline = title;
                ads_browse.Owner = this;
                ads_browse.InitBrowser(ADRootType.rootDomain,
                   "(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(objectClass=organizationalUnit)(objectClass=container))(!(objectClass=contact))(!(cn=*$)))",
                   "(&(|(&(objectClass=user)(proxyAddresses=SMTP:*)))(!(objectClass=contact))(!(cn=*$)))",
                   "");
                ads_browse.SetFilterObjectClass("user");

                if (ads_browse.ShowDialog(this) == DialogResult.OK)
                {
                    SnapInBoxItem active = null;
                    try
                    {
                        active = m_crd_0.GetItem(1);
                    }
                    catch
                    {
                        active = null;
                    }
                    // The account name is stored, not the directory path.
                    if (active != null)
                    {
                        // GetAccountName is called once for the display text and once for the
                        // value, so both get the same text.
                        active.DisplayText = ads_browse.GetAccountName();
                        active.TextValue = ads_browse.GetAccountName();
                        m_crd_0.SetItem(active, 1);
                        m_crd_0.SetCurSel(1);
                    }
                    else
                    {
                        m_crd_0.AddSnapInBoxItem(ads_browse.GetAccountName(), m_snapinhelper.GetDefaultFont(), 0, 0, 0, System.Drawing.Color.Black, ads_browse.GetAccountName(), 0, 1, "", "");
                        m_crd_0.SetCurSel(1);
                    }
                    SetModified();
                }
            }
        }
        private void OnPasswordChanged(object sender, EventArgs e)
        {
            // Ignores the placeholder and the handler's own text changes. Emptying the box clears
            // the stored password at once.
            if (m_ignore == true) return;
            if (m_crd_1.Text == m_default_password) return;
            // Typed text is not stored here. It is taken only when the box loses focus, in
            // OnKillFocusPassword.
            if (m_crd_1.Text.Length == 0)
            {
                m_password = "";
            }
        }
        private void OnKillFocusPassword(object sender, EventArgs e)
        {
            m_ignore = true;
            // On leaving the box, any real text becomes the new password. The placeholder is then
            // restored under the ignore flag, so this reset does not clear the password again.
            if ((m_crd_1.Text.Length > 0) && (m_crd_1.Text != m_default_password))
            {
                m_password = m_crd_1.Text;
                SetModified();
            }
            m_crd_1.Text = m_default_password;
            m_ignore = false;
        }
        private void OnSetFocusPassword(object sender, EventArgs e)
        {
            // The box is emptied on entry, so the user types a fresh password rather than editing
            // the placeholder.
            m_ignore = true;
            m_crd_1.Text = "";
            m_ignore = false;
        }

        private void OnChangeEWDPassword(object sender, EventArgs e)
        {
            // Same rules as the CRD password box.
            if (m_cwd_ignore == true) return;
            if (m_ewd_2.Text == m_default_password) return;
            if (m_ewd_2.Text.Length == 0)
            {
                m_cwd_password = "";
            }
        }
        /// <summary>
        /// Same as OnSetFocusPassword, for the CWD box m_ewd_2.
        /// </summary>
        private void OnSetCWDPasswordFocus(object sender, EventArgs e)
        {
            m_cwd_ignore = true;
            m_ewd_2.Text = "";
            m_cwd_ignore = false;
        }
        /// <summary>
        /// Same as OnKillFocusPassword. A new CWD password goes to m_cwd_password and enables
        /// Apply.
        /// </summary>
        private void OnLostCWDPasswordFocus(object sender, EventArgs e)
        {
            m_cwd_ignore = true;
            if ((m_ewd_2.Text.Length > 0) && (m_ewd_2.Text != m_default_password))
            {
                m_cwd_password = m_ewd_2.Text;
                SetModified();
            }
            m_ewd_2.Text = m_default_password;
            m_cwd_ignore = false;
        }

        private void OnChangeLcuPassword(object sender, EventArgs e)
        {
            // Same rules as the CRD password box.
            if (m_lcu_ignore == true) return;
            if (m_lcu_2.Text == m_default_password) return;
            if (m_lcu_2.Text.Length == 0)
            {
                m_lcu_password = "";
            }
        }
        /// <summary>
        /// Same as OnSetFocusPassword, for the LCU box m_lcu_2.
        /// </summary>
        private void OnSetLCUPasswordFocus(object sender, EventArgs e)
        {
            m_lcu_ignore = true;
            m_lcu_2.Text = "";
            m_lcu_ignore = false;
        }
        /// <summary>
        /// Same as OnKillFocusPassword. A new LCU password goes to m_lcu_password and enables
        /// Apply.
        /// </summary>
        private void OnLostLCUPasswordFocus(object sender, EventArgs e)
        {
            m_lcu_ignore = true;
            if ((m_lcu_2.Text.Length > 0) && (m_lcu_2.Text != m_default_password))
            {
                m_lcu_password = m_lcu_2.Text;
                SetModified();
            }
            m_lcu_2.Text = m_default_password;
            m_lcu_ignore = false;
        }
        /// <summary>
        /// Shared handler for combo selections. Enable states depend on the MAU, UMP, PRI, PRO and
        /// NLM selections, so they are worked out again before Apply is enabled.
        /// </summary>
        private void OnSelChange(object sender, EventArgs e)
        {
            ReactOnItems();
            SetModified();
        }

        /// <summary>
        /// Shared handler for check boxes and radio buttons that feed ReactOnItems, such as MCA,
        /// MCP, PFS, EAC and the schedule buttons.
        /// </summary>
        private void OnCheckBoxChange(object sender, EventArgs e)
        {
            ReactOnItems();
            SetModified();
        }

        /// <summary>
        /// Derives every dependent enable state from the current selections and checks, so it can
        /// run after any change. Several blocks write the same controls, and a later block wins.
        /// That is why the order of the blocks matters for PFS and TAC.
        /// </summary>
        private void ReactOnItems()
        {
            // Does nothing while the constructor is still filling the controls.
            if (m_init == true)
                return;
            // Entry 0 of MAU selects the first set of service account labels and allows browsing;
            // any other entry enables the tenant ID instead.
            if (m_mau.GetCurSel() == 0)
            {
                // The labels are swapped between two resource pairs, so the same two fields serve
                // both MAU modes.
                m_tid.Enabled = false;
                m_label_ewd_1.Text = m_snapinhelper.GetResourceString("ids_service_account_label_1");
                m_label_ewd_2.Text = m_snapinhelper.GetResourceString("ids_service_password_label_1");
                m_brs_ewd.Enabled = true;
            }
            else
            {
                m_tid.Enabled = true;
                m_label_ewd_1.Text = m_snapinhelper.GetResourceString("ids_service_account_label_2");
                m_label_ewd_2.Text = m_snapinhelper.GetResourceString("ids_service_password_label_2");
                m_brs_ewd.Enabled = false;
            }
            // Entry 0 of UMP disables the whole schedule, archive and IPM area.
            if (m_ump.GetCurSel() == 0)
            {
                m_mca.Enabled = false;
                m_mcp.Enabled = false;
                m_pfs.Enabled = false;
                m_pfs_1.Enabled = false;
                m_brs_pfs.Enabled = false;
                m_ump_1.Enabled = false;
                m_ump_1_1.Enabled = false;
                m_ump_1_2.Enabled = false;
                m_hour_1.Enabled = false;
                m_ump_2.Enabled = false;
                m_ump_2_1.Enabled = false;
                m_ump_2_2.Enabled = false;
                m_hour_2.Enabled = false;
                m_ump_3.Enabled = false;
                m_ump_3_1.Enabled = false;
                m_hour_3.Enabled = false;
                m_mca.Enabled = false;
                m_mcp.Enabled = false;
                m_pfs.Enabled = false;
                m_ipm.Enabled = false;
                m_ipm_1.Enabled = false;
                m_ipm_2.Enabled = false;
            }
            else
            {
                // Only the three radio buttons and MCA, MCP and PFS are enabled here. The fields
                // behind them follow the checks below.
                m_ump_1.Enabled = true;
                m_ump_2.Enabled = true;
                m_ump_3.Enabled = true;
                m_mca.Enabled = true;
                m_mcp.Enabled = true;
                m_pfs.Enabled = true;
                // IPM settings apply only while MCA is checked. The domain menu button is only
                // enabled for entry 2.
                if (m_mca.Checked == true)
                {
                    m_ipm.Enabled = true;
                    m_ipm_2.Enabled = true;
                    if (m_ipm.GetCurSel() == 2)
                    {
                        m_ipm_1.Enabled = true;
                    }
                    else
                    {
                        m_ipm_1.Enabled = false;
                    }
                }
                else
                {
                    m_ipm.Enabled = false;
                    m_ipm_2.Enabled = false;
                    m_ipm_1.Enabled = false;
                }
                // Only the time controls of the selected schedule radio button are enabled.
                if (m_ump_1.Checked == true)
                {
                    m_ump_1_1.Enabled = true;
                    m_ump_1_2.Enabled = true;
                    m_hour_1.Enabled = true;
                    m_ump_2_1.Enabled = false;
                    m_ump_2_2.Enabled = false;
                    m_hour_2.Enabled = false;
                    m_ump_3_1.Enabled = false;
                    m_hour_3.Enabled = false;
                }
                else if (m_ump_2.Checked == true)
                {
                    m_ump_1_1.Enabled = false;
                    m_ump_1_2.Enabled = false;
                    m_hour_1.Enabled = false;
                    m_ump_2_1.Enabled = true;
                    m_ump_2_2.Enabled = true;
                    m_hour_2.Enabled = true;
                    m_ump_3_1.Enabled = false;
                    m_hour_3.Enabled = false;
                }
                else
                {
                    m_ump_1_1.Enabled = false;
                    m_ump_1_2.Enabled = false;
                    m_hour_1.Enabled = false;
                    m_ump_2_1.Enabled = false;
                    m_ump_2_2.Enabled = false;
                    m_hour_2.Enabled = false;
                    m_ump_3_1.Enabled = true;
                    m_hour_3.Enabled = true;
                }
            }
            // PIM follows PRI: entry 0 of PRI disables PIM.
            if (m_pri.GetCurSel() == 0)
            {
                m_pim.Enabled = false;
            }
            else
            {
                m_pim.Enabled = true;
            }
            // PSM follows PRO in the same way.
            if (m_pro.GetCurSel() == 0)
            {
                m_psm.Enabled = false;
            }
            else
            {
                m_psm.Enabled = true;
            }
            // This runs after the UMP block and overrides the PFS enable state set there, so PFS
            // depends on MCP being checked.
            if (m_mcp.CheckState == CheckState.Checked)
            {
                m_pfs.Enabled = true;
            }
            else
            {
                m_pfs.Enabled = false;
            }
            // The PFS fields follow both PFS being checked and PFS being enabled. Browsing also
            // needs a successful domain lookup.
            if ((m_pfs.Checked == true) && (m_pfs.Enabled == true))
            {
                m_pfs_1.Enabled = true;
                if (m_nodomain == false)
                {
                    m_brs_pfs.Enabled = true;
                }
            }
            else
            {
                m_pfs_1.Enabled = false;
                m_brs_pfs.Enabled = false;
            }
            // Entry 0 of NLM means no credentials; OnApply then writes CRD as "~E".
            if (m_nlm.GetCurSel() == 0)
            {
                m_crd_0.Enabled = false;
                m_crd_1.Enabled = false;
                m_brs_crd.Enabled = false;
            }
            else
            {
                m_crd_0.Enabled = true;
                m_crd_1.Enabled = true;
                if (m_nodomain == false)
                {
                    m_brs_crd.Enabled = true;
                }
            }
            // With UGC checked, OnApply also skips its "no domain checked" validation.
            if (m_ugc.Checked == true)
            {
                m_usd_list.Enabled = false;
                m_adr_resolve_strip.Enabled = false;
            }
            else
            {
                m_usd_list.Enabled = true;
                m_adr_resolve_strip.Enabled = true;
            }
            // EAC gates all the mailbox transfer fields.
            if (m_eac.Checked == false)
            {
                m_brs_tac.Enabled = false;
                m_tac.Enabled = false;
                m_equ.Enabled = false;
                m_epi.Enabled = false;
            }
            else
            {
                m_brs_tac.Enabled = true;
                m_tac.Enabled = true;
                m_equ.Enabled = true;
                m_epi.Enabled = true;
            }

            // EQU overrides the EAC result and always disables TAC.
            if (m_equ.Checked == true)
            {
                m_tac.Enabled = false;
            }
        }

        private void OnUSDItemCheck(object sender, ItemCheckedEventArgs e)
        {
        }

        private void OnUSDClick(object sender, EventArgs e)
        {
            // Up and down are first disabled; every row but the last enables Down, every row but
            // the first enables Up. An empty selection makes SelectedIndices[0] throw, and the
            // catch leaves both buttons disabled.
            if (m_usd_list.Items.Count <= 1)
            {
                m_resolution_dn.Enabled = false;
                m_resolution_up.Enabled = false;
            }
            else
            {
                m_resolution_dn.Enabled = false;
                m_resolution_up.Enabled = false;
                try
                {
                    // SelectedIndices[0] is the first selected row. With three rows, row 0 enables
                    // only Down, row 1 enables both, and row 2 enables only Up.
                    int sel = m_usd_list.SelectedIndices[0];
                    if (sel < m_usd_list.Items.Count - 1)
                    {
                        m_resolution_dn.Enabled = true;
                        m_resolution_up.Enabled = (sel > 0);
                    }
                    if (sel >= m_usd_list.Items.Count - 1)
                    {
                        m_resolution_dn.Enabled = false;
                        m_resolution_up.Enabled = true;
                    }
                }
                catch
                {
                    ;
                }
            }
            // Any click in the list enables Apply, even when nothing changes.
            SetModified();
        }

        private void OnTimeChange(object sender, EventArgs e)
        {
            SetModified();
        }

        private void OnTDMChange(object sender, EventArgs e)
        {
            SetModified();
        }

        private void OnClickUIS(object sender, EventArgs e)
        {
            SetModified();
        }

        private void OnUGCChange(object sender, EventArgs e)
        {
            ReactOnItems();
            SetModified();
        }

        /// <summary>
        /// Only m_ipm_1 follows entry 2 here. ReactOnItems is not called, so the other IPM states
        /// stay as they are.
        /// </summary>
        private void OnIPMSelchange(object sender, EventArgs e)
        {
            if (m_ipm.GetCurSel() == 2)
            {
                m_ipm_1.Enabled = true;
            }
            else
            {
                m_ipm_1.Enabled = false;
            }
            SetModified();
        }

        private void OnIPMMenu(object sender, EventArgs e)
        {
            // The menu is built from Fadsi2.GetDomains, not from m_domainlist or the worker's
            // result.
            Fadsi2 ff = new Fadsi2();
            // The menu is rebuilt on each click, so its check marks always reflect m_ipm_list.
            string[] domains = ff.GetDomains();
            ContextMenuStrip context_menu = new ContextMenuStrip();
            ToolStripItem deselect_all = context_menu.Items.Add(m_snapinhelper.GetResourceString("ids_deselect_all"));
            deselect_all.Image = Properties.Resources.delete;
            deselect_all.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            deselect_all.ImageScaling = ToolStripItemImageScaling.None;
            deselect_all.ImageTransparentColor = Color.White;
            // The "deselect" tag is how OnIPMMenuItemClick tells this entry apart from the domain
            // entries, whose tags are DNs. The separator's Tag stays null, so clicks on it change
            // nothing in the list.
            deselect_all.Tag = "deselect";
            context_menu.Items.Add(new ToolStripSeparator());

            if (domains != null)
            {
                foreach (string domain in domains)
                {
                    string dom_name = domain.ToLower();
                    // For example, "DC=a,DC=b" becomes ".a,.b", then ".a.b", then "a.b".
                    dom_name = dom_name.Replace("dc=", ".");
                    dom_name = dom_name.Replace(",", "");
                    // Substring(1) drops the leading dot left by the first replacement.
                    dom_name = dom_name.Substring(1);
                    ToolStripMenuItem item = (ToolStripMenuItem)(context_menu.Items.Add(dom_name));
                    item.Image = Properties.Resources.domain;
                    item.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    item.ImageScaling = ToolStripItemImageScaling.None;
                    item.ImageTransparentColor = Color.White;
                    if (IsInIPMList(domain))
                    {
                        item.Checked = true;
                    }
                    // CheckOnClick is off; OnIPMMenuItemClick toggles the check mark and the list
                    // together.
                    item.CheckOnClick = false;
                    item.Text = dom_name;
                    // The Tag holds the full DN, which is what m_ipm_list stores and compares.
                    item.Tag = domain;
                }
            }
            context_menu.RenderMode = ToolStripRenderMode.System;
            context_menu.ShowCheckMargin = true;
            context_menu.ShowImageMargin = true;
            // Opens the menu just below and to the right of the button.
            Point pos = this.PointToScreen(m_ipm_1.Location);
            pos.X = pos.X + m_ipm_1.Width + 5;
            pos.Y = pos.Y + m_ipm_1.Height + 5;
            // All entries, the separator included, are enabled.
            foreach (object o in context_menu.Items)
            {
                ((ToolStripItem)(o)).Enabled = true;
            }
            // Each click builds a new menu and attaches a new handler to it.
            context_menu.ItemClicked += new ToolStripItemClickedEventHandler(OnIPMMenuItemClick);
            context_menu.Show(pos);
        }

        /// <summary>
        /// Case-insensitive linear search, so a stored "dc=a" marks the menu entry for "DC=a" as
        /// checked.
        /// </summary>
        private bool IsInIPMList(string DN)
        {
            foreach (string member in m_ipm_list)
            {
                if (DN.ToLower() == member.ToLower()) return true;
            }
            return false;
        }

        private void OnIPMMenuItemClick(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag != null)
            {
                // The "deselect" tag marks the "deselect all" entry. It empties the list; the open
                // menu's check marks are not updated until the menu is rebuilt.
                if ((string)e.ClickedItem.Tag == "deselect")
                {
                    m_ipm_list.Clear();
                }
                else if (((ToolStripMenuItem)(e.ClickedItem)).Checked == false)
                {
                    ToolStripMenuItem check = ((ToolStripMenuItem)(e.ClickedItem));
                    check.Checked = true;
                    // The Tag holds the DN, so m_ipm_list stores DNs, which is the form
                    // GetIPMValue writes.
                    m_ipm_list.Add(check.Tag);
                }
                else if (((ToolStripMenuItem)(e.ClickedItem)).Checked == true)
                {
                    ToolStripMenuItem check = ((ToolStripMenuItem)(e.ClickedItem));
                    check.Checked = false;
                    m_ipm_list.Remove(check.Tag);
                }
            }
            SetModified();
        }

        private string GetIPMValue()
        {
            // The value is "mode:count". Mode 2 with an empty domain list falls back to mode 0.
            // For example, two domains with a count of 3 give "2:3:DC=a,DC=b;DC=c,DC=d".
            string ipm = "0:1";
            if (m_ipm.GetCurSel() == 0)
            {
                ipm = String.Format("0:{0}", m_ipm_2.Value.ToString());
            }
            else if (m_ipm.GetCurSel() == 1)
            {
                ipm = String.Format("1:{0}", m_ipm_2.Value.ToString());
            }
            else if (m_ipm.GetCurSel() == 2)
            {
                if (m_ipm_list.Count == 0)
                {
                    ipm = String.Format("0:{0}", m_ipm_2.Value.ToString());
                }
                else
                {
                    ipm = String.Format("2:{0}:", m_ipm_2.Value.ToString());
                    // The first DN is appended right after the second ':', and each later DN is
                    // preceded by ';'.
                    for (int x = 0; x < m_ipm_list.Count; x++)
                    {
                        string temp = (string)m_ipm_list[x];
                        if (x == 0)
                        {
                            ipm += temp;
                        }
                        else
                        {
                            ipm = ipm + ";" + temp;
                        }
                    }
                }
            }
            return ipm;
        }
        private void OnOK(object sender, EventArgs e)
        {
            // OnApply may return early on a validation message; the dialog then stays open,
            // because Apply is still enabled.
            OnApply(sender, e);
            if (m_apply.Enabled == true)
            {
                return;
            }
            if (m_o365 != null)
            {
                // Ends the O365 session before the dialog closes.
                m_o365.ExitSession();
            }
            this.Close();
        }

        /// <summary>
        /// Closes without collecting or saving anything. Changes made since the last Apply are
        /// dropped.
        /// </summary>
        private void OnCancel(object sender, EventArgs e)
        {
            if (m_o365 != null)
            {
                m_o365.ExitSession();
            }
            this.Close();
        }

        /// <summary>
        /// Also returns true for an empty list.
        /// </summary>
        private bool USDNothingChecked()
        {
            foreach (AddressResolutionItem item in m_usd_list.Items)
            {
                if (item.Checked == true) return false;
            }
            return true;
        }

        /// <summary>
        /// Also returns true for an empty list, because no row fails the check.
        /// </summary>
        private bool USDAllChecked()
        {
            foreach (AddressResolutionItem item in m_usd_list.Items)
            {
                if (item.Checked == false) return false;
            }
            return true;
        }

        /// <summary>
        /// Only checked trusts count. An unchecked trust does not keep GetUSDValue from returning
        /// "~E".
        /// </summary>
        private bool USDDomainTrustsExistent()
        {
            foreach (AddressResolutionItem item in m_usd_list.Items)
            {
                if ((item.Checked == true) && (item.DomainType == DomainType.TypeDomainTrust))
                {
                    return true;
                }
            }
            return false;
        }
        private void AddTrustedDomain(object sender, EventArgs e)
        {
            ADSDomainTrustBrowser browse = new ADSDomainTrustBrowser();
            // The domain list is passed only after the worker has finished.
            if ((m_domainlist != null) && (m_usd_worker.IsBusy == false))
            {
                browse.DomainList = m_domainlist;
            }
            browse.Owner = this;
            if (browse.ShowDialog(this) == DialogResult.OK)
            {
                bool found = false;
                string type = m_snapinhelper.GetResourceString("ids_domain_trust");
                // The browser's chosen name becomes the row text and its path the stored Path.
                // OnApply writes the Path.
                AddressResolutionItem new_item = new AddressResolutionItem(browse.SelectedName, browse.SelectedPath,
                    type, DomainType.TypeDomainTrust);
                // Duplicates are found by display text, ignoring case. A new trust is inserted at
                // the top and checked.
                foreach (AddressResolutionItem item in m_usd_list.Items)
                {
                    if (item.Text.ToLower() == new_item.Text.ToLower())
                    {
                        found = true;
                        break;
                    }
                }
                if (found == false)
                {
                    new_item.Checked = true;
                    m_usd_list.Items.Insert(0, new_item);
                }
            }
            // SetModified runs even when the browser was cancelled or the domain was already
            // listed.
            SetModified();
        }
        private void RemoveTrustedDomain(object sender, EventArgs e)
        {
            if (m_usd_list.SelectedItems.Count > 0)
            {
                // Only trusts can be removed; OnUSDIndexChanged disables the button for discovered
                // domains.
                AddressResolutionItem item = (AddressResolutionItem)m_usd_list.SelectedItems[0];
                m_usd_list.Items.Remove(item);
                SetModified();
            }
        }

        /// <summary>
        /// Returns true when TAC names the same account as POM. OnApply refuses to save in that
        /// case.
        /// </summary>
        private bool TransferAccountPostmaster()
        {
            string pom = m_snapinhelper.GetDNComboBoxValue(m_pom);
            string tac = m_snapinhelper.GetComboBoxValue(m_tac);
            // Values containing '~' are markers, not addresses, and are skipped. Here the
            // postmaster and the transfer account are equal, ignoring case.
            if ((!pom.Contains("~")) && (pom != "") && (!tac.Contains("~")) &&
                (tac != "") && (pom.ToLower() == tac.ToLower()))
            {
                return true;
            }
            // For a directory postmaster, the account is also treated as equal when TAC matches
            // one of its "smtp:" proxy addresses, ignoring case.
            if (pom.ToLower().Contains("dc="))
            {
                // Fadsi2 gets explicit credentials and domain controllers only when a directory
                // user name is set. Otherwise it keeps its own defaults.
                Fadsi2 ads = new Fadsi2();
                if (m_credentials.ADSUsername != "")
                {
                    ads.SetCredentials(m_credentials.ADSUsername, m_credentials.ADSPassword);
                    ads.SetDomainControllers(m_credentials.ADSDCList);
                }
                if (ads.OpenObject(pom) == true)
                {
                    string[] proxies = ads.GetMultiValueAttributes("proxyAddresses");
                    foreach (string proxy in proxies)
                    {
                        // For TAC "a@x" and the proxy "SMTP:A@x", both sides lower to "smtp:a@x",
                        // so they match.
                        if (proxy.ToLower() == ("smtp:" + tac.ToLower()))
                        {
                            ads.CloseObject();
                            return true;
                        }
                    }
                    // CloseObject is called on both the match and the no-match path once
                    // OpenObject has succeeded.
                    ads.CloseObject();
                }
            }
            return false;
        }

        /// <summary>
        /// Validates first, then copies each control into the helper's collection under its
        /// attribute code, and saves once at the end. Many attributes are collected only under a
        /// condition, such as a non-empty value, an enabled field or a successful domain lookup. An
        /// attribute skipped that way is simply not collected in this pass.
        /// </summary>
        private void OnApply(object sender, EventArgs e)
        {
            string temp = "";
            int x = 0;

            // Unless the lookup failed or UGC is set, at least one domain must be checked.
            // Otherwise the tab is shown and nothing is saved.
            if ((m_nodomain == false) && (USDNothingChecked() == true) && (m_ugc.Checked == false))
            {
                m_tab.SelectedTab = m_tab_5;
                string cap = m_snapinhelper.GetResourceString("ids_usd_warning");
                string warn = m_snapinhelper.GetResourceString("ids_usd_warning_2");
                MessageBox.Show(this, warn, cap, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The transfer account must not be the postmaster. If it is, the TAC field is focused
            // and nothing is saved.
            if (TransferAccountPostmaster() == true)
            {
                string dat_1 = m_snapinhelper.GetResourceString("ids_bcs_tac_pom");
                string cap = m_snapinhelper.GetResourceString("ids_bcs_save");
                MessageBox.Show(dat_1, cap, MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_tab.SelectedTab = m_tab_2a;
                m_tac.Focus();
                return;
            }

            // DN combos give directory paths. An empty result is not collected.
            temp = m_snapinhelper.GetDNComboBoxValue(m_pom);
            if (temp.Length > 0)
                m_snapinhelper.AddValueToCollect("POM", temp);

            temp = m_snapinhelper.GetDNComboBoxValue(m_omg);
            if (temp.Length > 0)
                m_snapinhelper.AddValueToCollect("OMG", temp);

            temp = m_snapinhelper.GetDNComboBoxValue(m_cfi);
            if (temp.Length > 0)
                m_snapinhelper.AddValueToCollect("CFI", temp);

            temp = m_snapinhelper.GetDNComboBoxValue(m_cfo);
            if (temp.Length > 0)
                m_snapinhelper.AddValueToCollect("CFO", temp);

            temp = m_snapinhelper.GetComboBoxValue(m_pri);
            if (temp.Length > 0)
                m_snapinhelper.AddValueToCollect("PRI", temp);

            temp = m_snapinhelper.GetComboBoxValue(m_pro);
            if (temp.Length > 0)
                m_snapinhelper.AddValueToCollect("PRO", temp);

            temp = m_snapinhelper.GetComboBoxValue(m_coc);
            if (temp.Length > 0)
                m_snapinhelper.AddValueToCollect("COC", temp);

            temp = m_snapinhelper.GetListComboBoxValue(m_uir);
            if (temp.Length > 0)
                m_snapinhelper.AddValueToCollect("UIR", temp);

            temp = m_snapinhelper.GetListComboBoxValue(m_pim);
            if (temp.Length > 0)
                m_snapinhelper.AddValueToCollect("PIM", temp);

            temp = m_snapinhelper.GetListComboBoxValue(m_psm);
            if (temp.Length > 0)
                m_snapinhelper.AddValueToCollect("PSM", temp);

            temp = m_snapinhelper.GetComboBoxValue(m_shd);
            if (temp.Length > 0)
                m_snapinhelper.AddValueToCollect("SHD", temp);

            temp = m_snapinhelper.GetComboBoxValue(m_eip);
            if (temp.Length > 0) m_snapinhelper.AddValueToCollect("EIP", temp);

            temp = m_snapinhelper.GetComboBoxValue(m_prt);
            // An empty or non-integer port is saved as 25.
            try
            {
                // A number beyond the Int32 range, such as "99999999999", throws OverflowException
                // and is saved as 25 as well. Text such as "587" is collected unchanged.
                Convert.ToInt32(temp);
                if (temp.Length > 0)
                    m_snapinhelper.AddValueToCollect("PRT", temp);
            }
            catch
            {
                m_snapinhelper.AddValueToCollect("PRT", "25");
            }
            if (m_server_2003.Checked == true)
            {
                m_snapinhelper.AddValueToCollect("MXV", "1");
            }
            if (m_server_2007.Checked == true)
            {
                m_snapinhelper.AddValueToCollect("MXV", "3");
            }
            // TLS is written only while the group is enabled, as four characters Y or N in box
            // order. For example, boxes 1 and 2 checked give "YYNN".
            if (m_tls_1.Enabled == true)
            {
                temp = "";
                if (m_tls_1.Checked == true)
                {
                    temp += "Y";
                }
                else
                {
                    temp += "N";
                }
                if (m_tls_2.Checked == true)
                {
                    temp += "Y";
                }
                else
                {
                    temp += "N";
                }
                if (m_tls_3.Checked == true)
                {
                    temp += "Y";
                }
                else
                {
                    temp += "N";
                }
                if (m_tls_4.Checked == true)
                {
                    temp += "Y";
                }
                else
                {
                    temp += "N";
                }
                m_snapinhelper.AddValueToCollect("TLS", temp);
            }
            // NLM is always collected. When entry 0 is selected, CRD is forced to "~E" and
            // m_password is not written.
            temp = m_snapinhelper.GetListComboBoxValue(m_nlm);
            m_snapinhelper.AddValueToCollect("NLM", temp);
            if (m_nlm.GetCurSel() == 0)
            {
                m_snapinhelper.AddValueToCollect("CRD", "~E");
            }
            else
            {
                AddCredentialValueToCollect(m_crd_0, m_password, "CRD");
            }
            // CWD and LCU are always written in encoded form, even with an empty account or
            // password.
            AddCredentialValueToCollect(m_ewd_1, m_cwd_password, "CWD");
            AddCredentialValueToCollect(m_lcu_1, m_lcu_password, "LCU");
            temp = m_snapinhelper.GetComboBoxValue(m_lca);
            if (temp.Length > 0)
                m_snapinhelper.AddValueToCollect("LCA", temp);
            temp = m_snapinhelper.GetCheckBoxValue(m_eac);
            if (temp.Length > 0) m_snapinhelper.AddValueToCollect("EAC", temp);
            // EQU is collected whatever EAC says, while TAC and EPI below depend on EAC.
            temp = m_snapinhelper.GetCheckBoxValue(m_equ);
            if (temp.Length > 0) m_snapinhelper.AddValueToCollect("EQU", temp);
            temp = m_snapinhelper.GetComboBoxValue(m_tid);
            if (temp.Length > 0)
                m_snapinhelper.AddValueToCollect("TID", temp);
            // MAU is collected without checking whether the value is empty.
            temp = m_snapinhelper.GetListComboBoxValue(m_mau);

            m_snapinhelper.AddValueToCollect("MAU", temp);
            // EPI is written only while the field is enabled, which requires EAC.
            if (m_epi.Enabled == true)
            {
                temp = String.Format("{0}", m_epi.Value);
                if (temp.Length > 0)
                    m_snapinhelper.AddValueToCollect("EPI", temp);
            }
            if (m_eac.Checked == true)
            {
                temp = m_snapinhelper.GetComboBoxValue(m_tac);
                if (temp.Length > 0)
                    m_snapinhelper.AddValueToCollect("TAC", temp);
            }
            temp = m_snapinhelper.GetComboBoxValue(m_ump);
            if (temp.Length > 0)
            {
                // A name without ".mcss" gets the extension. For example, "default" is saved as
                // "default.mcss"; "~E" stays as it is.
                if ((temp.Contains(".mcss") == false) && (temp != "~E"))
                {
                    temp = temp + ".mcss";
                }
                m_snapinhelper.AddValueToCollect("UMP", temp);
            }

            temp = m_snapinhelper.GetCheckBoxValue(m_mca);
            if (temp.Length > 0)
                m_snapinhelper.AddValueToCollect("MCA", temp);
            temp = m_snapinhelper.GetCheckBoxValue(m_mcp);
            if (temp.Length > 0)
                m_snapinhelper.AddValueToCollect("MCP", temp);
            // GetIPMValue never returns an empty string, so IPM is always collected.
            temp = GetIPMValue();
            if (temp.Length > 0)
                m_snapinhelper.AddValueToCollect("IPM", temp);

            if (m_pfs.Checked == true)
            {
                temp = m_snapinhelper.GetComboBoxValue(m_pfs_1);
                // A checked PFS with no chosen folder is stored as "1".
                if (temp == "~E") temp = "1";
                m_snapinhelper.AddValueToCollect("PFS", temp);
            }
            else
            {
                m_snapinhelper.AddValueToCollect("PFS", "~E");
            }
            // One value holds the whole schedule, read from the same eight controls InitializeUMC
            // filled.
            temp = m_snapinhelper.GetUMCValue(m_ump_1, m_ump_1_1, m_ump_1_2,
                m_ump_2, m_ump_2_1, m_ump_2_2, m_ump_3, m_ump_3_1);
            if (temp.Length > 0)
                m_snapinhelper.AddValueToCollect("UMC", temp);
            // TDMList ausgeben
            temp = "";
            // Addresses are joined by ';' in list order. For example, "a@x" and "b@y" give
            // "a@x;b@y". An empty list leaves TDM uncollected.
            for (x = 0; x < m_tdm_list.Items.Count; x++)
            {
                TransferDomainItem item = (TransferDomainItem)m_tdm_list.Items[x];
                if (item != null)
                {
                    if (temp == "")
                    {
                        temp = item.Address;
                    }
                    else
                    {
                        temp = temp + ";" + item.Address;
                    }
                }
            }
            if (temp.Length > 0)
                m_snapinhelper.AddValueToCollect("TDM", temp);
            // SRS is always collected, using the defaults last returned by the address dialog.
            m_snapinhelper.AddValueToCollect("SRS", m_srs_collection.EncodedSRS);
            if (m_uis.Checked == true)
            {
                temp = "1";
            }
            else
            {
                temp = "0";
            }
            m_snapinhelper.AddValueToCollect("UIS", temp);

            // Inverted like the constructor: checked is saved as "0".
            if (m_swj.Checked == true)
            {
                temp = "0";
            }
            else
            {
                temp = "1";
            }
            m_snapinhelper.AddValueToCollect("SWJ", temp);

            // USD and UGC are skipped when domain discovery failed, so the stored values are kept.
            if (m_nodomain == false)
            {
                temp = GetUSDValue();
                m_snapinhelper.AddValueToCollect("USD", temp);
                temp = m_snapinhelper.GetCheckBoxValue(m_ugc);
                // An empty check box value is written as "0".
                if (temp.Length == 0) temp = "0";
                m_snapinhelper.AddValueToCollect("UGC", temp);
            }
            // Saves only when something was changed since the last save.
            if (m_apply.Enabled == true)
            {
                m_snapinhelper.SaveCollection();
            }
            // Turning Apply off is how OnOK learns that the save went through.
            ResetModified();
        }

        /// <summary>
        /// Takes the account from the item currently selected in the box, so a selection, not typed
        /// text, decides the account. With account "svc" and an empty password, the encoded text is
        /// "svc\r\n". The constructor splits that back into "svc" and an empty password.
        /// </summary>
        private void AddCredentialValueToCollect(fenrilin.SnapInCombobox Combobox, string SpecPassword, string AttributeName)
        {
            string login_name = Combobox.GetItem(Combobox.GetCurSel()).TextValue;
            string login_pass = SpecPassword;
            CSVarCrypt enc = new CSVarCrypt();
            // Stores "account CRLF password" encoded. The constructor splits it on the same CRLF.
            string login = enc.Encode(login_name + "\r\n" + login_pass);
            m_snapinhelper.AddValueToCollect(AttributeName, login);
        }

        private string GetUSDValue()
        {
            string usd = "";
            // "~E" stands for "all discovered domains" and is also used when nothing is checked.
            // Otherwise the checked paths are joined by ';' in list order, which is the order set
            // with up and down.
            if ((USDAllChecked() == true) && (USDDomainTrustsExistent() == false))
            {
                // Low Performance Mode, wenn alle Domains
                // und keine trusted domains ausgewaehlt
                // wurden.
                return "~E";
            }
            if (USDNothingChecked() == true)
            {
                // Low Performance Mode, wenn keine Domains
                // ausgewaehlt wurden.
                return "~E";
            }
            // Checked rows are joined in list order. For example, rows b (checked), x (checked
            // trust) and a (unchecked) give "DC=b;DC=x".
            for (int x = 0; x < m_usd_list.Items.Count; x++)
            {
                AddressResolutionItem item = (AddressResolutionItem)m_usd_list.Items[x];
                if (item != null)
                {
                    if (item.Checked == true)
                    {
                        if (usd.Length > 0)
                        {
                            usd = usd + ";" + item.Path;
                        }
                        else
                        {
                            usd = item.Path;
                        }
                    }
                }
            }
            if (usd.Length == 0) usd = "~E";
            return usd;
        }

        /// <summary>
        /// Shared handler for the four TLS boxes.
        /// </summary>
        private void TLSChanged(object sender, EventArgs e)
        {
            CheckTLS();
            SetModified();
        }
        /// <summary>
        /// Example: boxes 1 and 2 checked and box 3 unchecked. The first block enables boxes 2 and
        /// 3, then disables and clears box 4. The second block enables boxes 3 and 4, then disables
        /// box 4 again because box 3 is unchecked.
        /// </summary>
        private void CheckTLS()
        {
            // Box 1 is required for box 2. Box 3 is required for box 4.
            if (m_tls_1.Checked == true)
            {
                m_tls_2.Enabled = true;
                m_tls_3.Enabled = true;
                if (m_tls_3.Checked == true)
                {
                    m_tls_4.Enabled = true;
                }
                else
                {
                    m_tls_4.Enabled = false;
                    m_tls_4.Checked = false;
                }
            }
            else
            {
                m_tls_2.Enabled = false;
                m_tls_2.Checked = false;
                m_tls_3.Enabled = false;
                m_tls_4.Enabled = false;
            }
            // This runs after the first block and overrides it: boxes 3 and 4 also require box 2,
            // and are cleared when it is not checked.
            if (m_tls_2.Checked == true)
            {
                m_tls_3.Enabled = true;
                m_tls_4.Enabled = true;
                if (m_tls_3.Checked == true)
                {
                    m_tls_4.Enabled = true;
                }
                else
                {
                    m_tls_4.Enabled = false;
                }
            }
            else
            {
                m_tls_3.Checked = false;
                m_tls_4.Checked = false;
                m_tls_3.Enabled = false;
                m_tls_4.Enabled = false;
            }
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+F5 on the form, the tabs or the POM box opens the extended settings dialog.
            // Returning from it always marks the dialog as modified.
            if ((e.Control == true) && (e.KeyCode == System.Windows.Forms.Keys.F5))
            {
                OnCtrlF5();
            }
        }

        /// <summary>
        /// UMSConnectorEx receives this dialog's helper instance, not a new one.
        /// </summary>
        private void OnCtrlF5()
        {
            UMSConnectorEx ums = new UMSConnectorEx(m_commonname, m_snapinhelper);
            ums.ShowDialog(this);
            SetModified();
        }

        private void OnHelp(object sender, EventArgs e)
        {
        }

        private void OnUSDIndexChanged(object sender, EventArgs e)
        {
            // With no selection, the remove button keeps its last state.
            if (m_usd_list.SelectedItems.Count > 0)
            {
                // Discovered domains cannot be removed; only trusts can.
                if(((AddressResolutionItem)m_usd_list.SelectedItems[0]).DomainType == DomainType.TypeDomain)
                {
                    m_remove_domain.Enabled = false;
                }
                else
                {
                    m_remove_domain.Enabled = true;
                }
            }
        }

        private void OnChangePollingInterval(object sender, EventArgs e)
        {
            SetModified();
        }

        /// <summary>
        /// Neither call reads what the other sets, so their order here does not matter.
        /// </summary>
        private void OnChangeTransferMode(object sender, EventArgs e)
        {
            SetModified();
            ReactOnItems();
        }

        private void OnBrowseTac(object sender, EventArgs e)
        {

            string title = m_snapinhelper.GetResourceString("ids_get_tac");
            string temp = "";
            // Unlike the other browse handlers, the mailbox browser is used here in default mode
            // as well. The mail address is stored.
            if ((m_snapinhelper.IsOffice365Connection() == true)
                && ((m_mode == BCSConnectorWorkMode.BCSConnectorNative)
                || (m_mode == BCSConnectorWorkMode.BCSConnectorDefault)))
            {
                MailboxBrowser mb_browse = new MailboxBrowser(m_snapinhelper.GetOffice365Interface(),
                    ScopeObject.ScopeObjectMailbox);
                if (mb_browse.ShowDialog(this) == DialogResult.OK)
                {
                    SnapInBoxItem active = null;
                    try
                    {
                        active = m_tac.GetItem(1);
                    }
                    catch
                    {
                        active = null;
                    }
                    // The mail address is both the display text and the stored value.
                    temp = mb_browse.SelectionInfo.MailAddress;
                    if (active != null)
                    {
                        active.DisplayText = temp;
                        active.TextValue = temp;
                        m_tac.SetItem(active, 1);
                        m_tac.SetCurSel(1);
                    }
                    else
                    {
                        m_tac.AddSnapInBoxItem(mb_browse.SelectionInfo.MailAddress, m_snapinhelper.GetDefaultFont(), 0,
                            0, 0, System.Drawing.Color.Black, temp, 0, 3, "", "");
                        m_tac.SetCurSel(1);
                    }
                    SetModified();
                }
            }
            else
            {
                ADsBrowser ads_browse = null;
                if (m_credentials.ADSUsername != "")
                {
                    // Port 0 is passed here instead of ADSPort.
                    ads_browse = new ADsBrowser(m_credentials.ADSUsername, m_credentials.ADSPassword,
                        m_credentials.ADSDCList, (ushort)0);
                }
                else
                {
                    ads_browse = new ADsBrowser();
                    if ((m_domainlist != null) && (m_usd_worker.IsBusy == false))
                    {
                        ads_browse.DomainList = m_domainlist;
                    }
                }
                ads_browse.Headline = title;
                ads_browse.Owner = this;
                ads_browse.InitBrowser(ADRootType.rootDomain,
                   "(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=publicFolder)(proxyAddresses=SMTP:*))(objectClass=organizationalUnit)(objectClass=container))(!(objectClass=contact))(!(cn=*$)))",
                   "(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=publicFolder)(proxyAddresses=SMTP:*)))(!(objectClass=contact))(!(cn=*$)))",
                   "");
                ads_browse.SetFilterObjectClass("user", "publicFolder");
                if (ads_browse.ShowDialog(this) == DialogResult.OK)
                {
                    SnapInBoxItem active = null;
                    try
                    {
                        active = m_tac.GetItem(1);
                    }
                    catch
                    {
                        active = null;
                    }
                    temp = ads_browse.GetObjectPath();
                    if (temp.Contains("LDAP://")) temp = temp.Substring(7);
                    if (active != null)
                    {
                        // The mail attribute is stored, which is the form
                        // TransferAccountPostmaster compares against proxy addresses.
                        active.DisplayText = ads_browse.GetObjectAttribute("mail");
                        active.TextValue = active.DisplayText;
                        m_tac.SetItem(active, 1);
                        m_tac.SetCurSel(1);
                    }
                    else
                    {
                        string mail = ads_browse.GetObjectAttribute("mail");
                        m_tac.AddSnapInBoxItem(mail,
                            m_snapinhelper.GetDefaultFont(), 0, 0, 0, System.Drawing.Color.Black, mail,
                            0, 1, "", "");
                        m_tac.SetCurSel(1);
                    }
                    SetModified();
                }
            }
        }

        private void OnBrowseLcu(object sender, EventArgs e)
        {
            string title = m_snapinhelper.GetResourceString("ids_get_lcu");
            string temp = "";

            // Uses the mailbox browser in native mode only, unlike OnBrowseTac, which also uses it
            // in default mode.
            if ((m_snapinhelper.IsOffice365Connection() == true)
                && (m_mode == BCSConnectorWorkMode.BCSConnectorNative))
            {
                MailboxBrowser mb_browse = new MailboxBrowser(m_snapinhelper.GetOffice365Interface(),
                    ScopeObject.ScopeObjectMailbox);
                if (mb_browse.ShowDialog(this) == DialogResult.OK)
                {
                    SnapInBoxItem active = null;
                    try
                    {
                        active = m_lcu_1.GetItem(1);
                    }
                    catch
                    {
                        active = null;
                    }
                    // The user principal name is stored as the value. A newly added item shows the
                    // display name.
                    temp = mb_browse.SelectionInfo.UserPrincipalName;
                    if (active != null)
                    {
                        active.DisplayText = temp;
                        active.TextValue = temp;
                        m_lcu_1.SetItem(active, 1);
                        m_lcu_1.SetCurSel(1);
                    }
                    else
                    {
                        m_lcu_1.AddSnapInBoxItem(mb_browse.SelectionInfo.DisplayName, m_snapinhelper.GetDefaultFont(), 0,
                            0, 0, System.Drawing.Color.Black, temp, 0, 3, "", "");
                        m_lcu_1.SetCurSel(1);
                    }
                    SetModified();
                }
            }
            else
            {
                ADsBrowser ads_browse = null;
                if (m_credentials.ADSUsername != "")
                {
                    // Port 0 is passed, as in OnBrowseTac, instead of ADSPort.
                    ads_browse = new ADsBrowser(m_credentials.ADSUsername, m_credentials.ADSPassword,
                        m_credentials.ADSDCList, (ushort)0);
                }
                else
                {
                    ads_browse = new ADsBrowser();
                    if ((m_domainlist != null) && (m_usd_worker.IsBusy == false))
                    {
                        ads_browse.DomainList = m_domainlist;
                    }
                }
                ads_browse.Headline = title;
                ads_browse.Owner = this;
                ads_browse.InitBrowser(ADRootType.rootDomain,
                   "(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=publicFolder)(proxyAddresses=SMTP:*))(objectClass=organizationalUnit)(objectClass=container))(!(objectClass=contact))(!(cn=*$)))",
                   "(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=publicFolder)(proxyAddresses=SMTP:*)))(!(objectClass=contact))(!(cn=*$)))",
                   "");
                ads_browse.SetFilterObjectClass("user", "publicFolder");

                if (ads_browse.ShowDialog(this) == DialogResult.OK)
                {
                    SnapInBoxItem active = null;
                    try
                    {
                        active = m_lcu_1.GetItem(1);
                    }
                    catch
                    {
                        active = null;
                    }
                    temp = ads_browse.GetObjectPath();
                    if (temp.Contains("LDAP://")) temp = temp.Substring(7);
                    if (active != null)
                    {
                        // The user principal name is stored. A newly added item keeps the
                        // directory path as its value.
                        active.DisplayText = ads_browse.GetObjectAttribute("userPrincipalName");
                        active.TextValue = active.DisplayText;
                        m_lcu_1.SetItem(active, 1);
                        m_lcu_1.SetCurSel(1);
                    }
                    else
                    {
                        m_lcu_1.AddSnapInBoxItem(ads_browse.GetObjectAttribute("userPrincipalName"),
                            m_snapinhelper.GetDefaultFont(), 0, 0, 0, System.Drawing.Color.Black, temp,
                            0, 1, "", "");
                        m_lcu_1.SetCurSel(1);
                    }
                    SetModified();
                }
            }
        }

        /// <summary>
        /// Same flow as OnBrsMSX, but it fills m_lca and passes port 0 when explicit credentials
        /// are set.
        /// </summary>
        private void OnBrowseLca(object sender, EventArgs e)
        {
            // No server browsing is offered on an O365 connection. The button is also disabled in
            // the constructor.
            if (m_snapinhelper.IsOffice365Connection() == true)
            {
                return;
            }
            string title = m_snapinhelper.GetResourceString("ids_get_lca");
            string temp = "";

            ADsBrowser ads_browse = null;
            // OFFICE365 WORKAROUND
            if (m_credentials.ADSUsername != "")
            {
                ads_browse = new ADsBrowser(m_credentials.ADSUsername, m_credentials.ADSPassword,
                    m_credentials.ADSDCList, (ushort)0);
            }
            else
            {
                ads_browse = new ADsBrowser();
                if ((m_domainlist != null) && (m_usd_worker.IsBusy == false))
                {
                    ads_browse.DomainList = m_domainlist;
                }
            }
            ads_browse.Owner = this;
            ads_browse.Headline = title;
            ads_browse.InitBrowser(ADRootType.rootAdmGroups,
               "(|(objectClass=msExchAdminGroupContainer)(objectClass=msExchAdminGroup)(objectClass=msExchServersContainer)(objectClass=msExchExchangeServer))",
               "", "");
            ads_browse.SetFilterObjectClass("msExchExchangeServer");

            if (ads_browse.ShowDialog(this) == DialogResult.OK)
            {
                SnapInBoxItem active = null;
                try
                {
                    active = m_lca.GetItem(1);
                }
                catch
                {
                    active = null;
                }
                temp = ads_browse.GetObjectPath();
                if (temp.Contains("LDAP://")) temp = temp.Substring(7);
                if (active != null)
                {
                    active.DisplayText = ads_browse.GetObjectAttribute("cn");
                    active.TextValue = ads_browse.GetObjectAttribute("cn");
                    m_lca.SetItem(active, 1);
                    m_lca.SetCurSel(1);
                }
                else
                {
                    m_lca.AddSnapInBoxItem(ads_browse.GetObjectAttribute("cn"),
                            m_snapinhelper.GetDefaultFont(), 0, 0, 0, System.Drawing.Color.Black, ads_browse.GetObjectAttribute("cn"),
                            0, 1, "", "");
                    m_lca.SetCurSel(1);
                }
                SetModified();
            }

        }

        private void OnBrowseEWD(object sender, EventArgs e)
        {
            string title = m_snapinhelper.GetResourceString("ids_get_cwd");
            string temp = "";
            if ((m_snapinhelper.IsOffice365Connection() == true)
                && (m_mode == BCSConnectorWorkMode.BCSConnectorNative))
            {
                MailboxBrowser mb_browse = new MailboxBrowser(m_snapinhelper.GetOffice365Interface(),
                    ScopeObject.ScopeObjectMailbox);
                if (mb_browse.ShowDialog(this) == DialogResult.OK)
                {
                    SnapInBoxItem active = null;
                    try
                    {
                        active = m_ewd_1.GetItem(1);
                    }
                    catch
                    {
                        active = null;
                    }
                    // The user principal name is stored.
                    temp = mb_browse.SelectionInfo.UserPrincipalName;
                    if (active != null)
                    {
                        active.DisplayText = temp;
                        active.TextValue = temp;
                        m_ewd_1.SetItem(active, 1);
                        m_ewd_1.SetCurSel(1);
                    }
                    else
                    {
                        // A newly added item shows the UPN here, while OnBrowseLcu shows the
                        // display name.
                        m_ewd_1.AddSnapInBoxItem(mb_browse.SelectionInfo.UserPrincipalName, m_snapinhelper.GetDefaultFont(), 0,
                            0, 0, System.Drawing.Color.Black, temp, 0, 3, "", "");
                        m_ewd_1.SetCurSel(1);
                    }
                    SetModified();
                }
            }
            else
            {
                ADsBrowser ads_browse = null;
                // OFFICE365 WORKAROUND
                if (m_credentials.ADSUsername != "")
                {
                    // Port 0 is passed here as well, instead of ADSPort.
                    ads_browse = new ADsBrowser(m_credentials.ADSUsername, m_credentials.ADSPassword,
                        m_credentials.ADSDCList, (ushort)0);
                }
                else
                {
                    ads_browse = new ADsBrowser();
                    if ((m_domainlist != null) && (m_usd_worker.IsBusy == false))
                    {
                        ads_browse.DomainList = m_domainlist;
                    }
                }
                ads_browse.Headline = title;
                ads_browse.Owner = this;
                ads_browse.InitBrowser(ADRootType.rootDomain,
                   "(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=publicFolder)(proxyAddresses=SMTP:*))(objectClass=organizationalUnit)(objectClass=container))(!(objectClass=contact))(!(cn=*$)))",
                   "(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=publicFolder)(proxyAddresses=SMTP:*)))(!(objectClass=contact))(!(cn=*$)))",
                   "");
                ads_browse.SetFilterObjectClass("user", "publicFolder");

                if (ads_browse.ShowDialog(this) == DialogResult.OK)
                {
                    SnapInBoxItem active = null;
                    try
                    {
                        active = m_ewd_1.GetItem(1);
                    }
                    catch
                    {
                        active = null;
                    }
                    temp = ads_browse.GetObjectPath();
                    if (temp.Contains("LDAP://")) temp = temp.Substring(7);
                    if (active != null)
                    {
                        active.DisplayText = ads_browse.GetObjectAttribute("userPrincipalName");
                        active.TextValue = active.DisplayText;
                        m_ewd_1.SetItem(active, 1);
                        m_ewd_1.SetCurSel(1);
                    }
                    else
                    {
                        // As in OnBrowseLcu, a newly added item stores the path and shows the UPN.
                        // The replacement branch above stores the UPN.
                        m_ewd_1.AddSnapInBoxItem(ads_browse.GetObjectAttribute("userPrincipalName"),
                            m_snapinhelper.GetDefaultFont(), 0, 0, 0, System.Drawing.Color.Black, temp,
                            0, 1, "", "");
                        m_ewd_1.SetCurSel(1);
                    }
                    SetModified();
                }
            }
        }

        private void LogO365ServerConnection()
        {
            // Writes each debug entry of the connection to the log with a level prefix.
            foreach (_DebugInfo i in m_credentials.O365ServerConnection.GetDebugInfo())
            {
                // Entries of any other type are not logged.
                switch (i.DebugType)
                {
                    case _DebugType.Info:
                        CsLog.Log(@"INFO   : " + i.DebugText);
                        break;
                    case _DebugType.Error:
                        CsLog.Log(@"ERROR  : " + i.DebugText);
                        break;
                    case _DebugType.Warning:
                        CsLog.Log(@"WARNING: " + i.DebugText);
                        break;
                }
            }
        }


        private void OnGetTenantId(object sender, EventArgs e)
        {
            // The module is loaded before the ID is requested, and the debug output is logged
            // after each step. An empty ID leaves the box unchanged. The button is disabled in the
            // constructor when there is no server connection.
            m_credentials.O365ServerConnection.LoadAzureADModule();
            LogO365ServerConnection();
            string tid = m_credentials.O365ServerConnection.RetrieveTennantId();
            LogO365ServerConnection();
            // The ID is logged whether or not it is empty.
            CsLog.Log(@"id = " + tid);
            if (tid != "")
            {
                SnapInBoxItem active = null;
                try
                {
                    active = m_tid.GetItem(1);
                }
                catch
                {
                    active = null;
                }
                if (active != null)
                {
                    active.DisplayText = tid;
                    active.TextValue = tid;
                    m_tid.SetItem(active, 1);
                    m_tid.SetCurSel(1);
                }
                else
                {
                    // A new item shows the ID and stores it as its value.
                    m_tid.AddSnapInBoxItem(tid, m_snapinhelper.GetDefaultFont(), 0,
                        0, 0, System.Drawing.Color.Black, tid, 0, 1, "", "");
                    m_tid.SetCurSel(1);
                }
                SetModified();
            }
        }

        /// <summary>
        /// ReactOnItems applies EQU's override, which disables TAC while EQU is checked.
        /// </summary>
        private void OnChangeEQU(object sender, EventArgs e)
        {
            ReactOnItems();
            SetModified();
        }

    }
}
