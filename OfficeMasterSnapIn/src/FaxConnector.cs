/*
 * A Windows Forms property dialog for one connector object. The constructor loads its values from
 * three places: a CSGlobalSnapinHelper, the object's routingList attribute, and a registry key on
 * the remote machine named by the LOC attribute. It then fills seven tab pages. The editing
 * handlers only change controls and enable Apply through SetModified. OnApply runs from Apply or
 * OK and writes the registry values, routingList and the helper's collection, saving the
 * collection only while Apply is enabled. Objects at version 7000 or higher lose tabs 2 and 3, and
 * loading and saving skip those fields by the same check.
 */
namespace Microsoft.ManagementConsole.OfficeMaster
{
    using fenrilin;
    using Microsoft.ManagementConsole;
    using Microsoft.Win32;
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;

	/// <summary>
	/// The form keeps every control as a field and holds its shared state in the helper, the
	/// password and the directory path. The constructor must call InitializeComponent before
	/// touching any control, because every control field is null until then.
	/// </summary>
	public class FaxConnector : Form
    {
        /// <summary>
        /// Built in the constructor over a Fadsi2 object for Path. It supplies resource strings,
        /// loads and reads combo boxes, holds the attribute collection that OnApply saves, reports
        /// the object version and writes log lines.
        /// </summary>
        private CSGlobalSnapinHelper m_snapinhelper;
        /// <summary>
        /// Set when CheckBaseNode fails. The constructor then disables inputs and returns before
        /// reading any value.
        /// </summary>
        private bool m_noaccess;
        /// <summary>
        /// Set from the negation of CheckReadOnly. When true, values still load, but DisableAll
        /// leaves them view-only.
        /// </summary>
        private bool m_readonly;
        private IContainer components;
        private TabControl m_tab;
        private TabPage m_tab_1;
        private TabPage m_tab_2;
        private TabPage m_tab_3;
        private TabPage m_tab_4;
        private TabPage m_tab_5;
        private TabPage m_tab_6;
        private TabPage m_tab_7;
        private Label m_headline_1;
        private PictureBox m_pic_1;
        private PictureBox m_line1;
        private Label m_label_pro;
        private Label m_label_pri;
        private Label m_label_cfo;
        private Label m_label_cfi;
        private Label m_label_pom;
        private Button m_ok;
        private Button m_cancel;
        private Button m_apply;
        private Label m_label_cus;
        private Button m_brs_pro;
        private Button m_brs_pri;
        private Button m_brs_cfo;
        private Button m_brs_cfi;
        private Button m_brs_pom;
        private Label m_label_cut;
        private Label m_label_bag;
        private Label m_label_coc;
        private Label m_label_stp;
        private Label m_label_dpr;
        private Label m_label_nps;
        private Label m_label_fup;
        private Label m_label_fun;
        private Label m_label_fsn;
        private PictureBox m_line2;
        private Label m_headline_2;
        private PictureBox m_pic_2;
        private PictureBox m_line3;
        private Label m_headline_3;
        private PictureBox m_pic_3;
        private PictureBox m_line4;
        private Label m_headline_4;
        private PictureBox m_pic_4;
        private PictureBox m_line5;
        private Label m_headline_5;
        private PictureBox m_pic_5;
        private PictureBox m_line6;
        private Label m_headline_6;
        private PictureBox m_pic_6;
        private PictureBox m_line7;
        private Label m_headline_7;
        private PictureBox m_pic_7;
        private GroupBox m_label_group_convapps;
        private CheckBox m_winword;
        private GroupBox m_label_doc;
        private GroupBox m_label_rtf;
        private Label m_label_adobe;
        private Button m_brs_adobe;
        private Label m_label_qvp;
        private Button m_brs_qvp;
        private CheckBox m_visio;
        private CheckBox m_ppt;
        private CheckBox m_excel;
        private GroupBox m_label_xls;
        private RadioButton m_xls_qvp;
        private RadioButton m_xls_excel;
        private RadioButton m_doc_qvp;
        private RadioButton m_doc_word;
        private RadioButton m_rtf_qvp;
        private RadioButton m_rtf_word;
        private RadioButton m_rtf_intern;
        private ListView m_space_list;
        private Label m_desc_1;
        private ListView m_usd_list;
        private ColumnHeader m_dom;
        private ColumnHeader m_dom_type;
        private ListView m_mst_in_list;
        private ColumnHeader m_from;
        private ColumnHeader m_subject;
        private ColumnHeader m_sent;
        private ListView m_mts_out_list;
        private ColumnHeader m_from2;
        private ColumnHeader m_subject2;
        private ColumnHeader m_sent2;
        private ToolStrip m_addresses;
        private ToolStripButton m_space_add;
        private ToolStripButton m_space_mod;
        private ToolStripButton m_space_remove;
        private ToolStripButton toolStripButton4;
        private ToolStripButton toolStripButton5;
        private ToolStripButton toolStripButton6;
        private ToolStrip m_adr_resolve_strip;
        private ToolStripButton m_resolution_up;
        private ToolStripButton m_resolution_dn;
        private ToolStrip m_mts_in_strip;
        private ToolStripButton m_edit_1;
        private ToolStripButton m_delete1;
        private ToolStrip m_mts_out_strip;
        private ToolStripButton m_edit2;
        private ToolStripButton m_delete2;
        private Label m_desc_3;
        private Label m_desc_2;
        private Label m_desc_4;
        private SnapInCombobox m_adobe;
        private SnapInCombobox m_qvp;
        private SnapInCombobox m_coc;
        private SnapInCombobox m_pro;
        private SnapInCombobox m_pri;
        private SnapInCombobox m_cfo;
        private SnapInCombobox m_cfi;
        private SnapInCombobox m_pom;
        private SnapInCombobox m_stp;
        private SnapInCombobox m_dpr;
        private SnapInCombobox m_nps;
        private TextBox m_fup;
        private SnapInCombobox m_fun;
        private SnapInCombobox m_fsn;
        private SnapInCombobox m_cus;
        private SnapInCombobox m_cut;
        private SnapInCombobox m_bag;
        private Button m_help;
        private Label m_label_aus;
        private SnapInCombobox m_aus;
        private SnapInCombobox m_aur;
        private Label m_label_aur;
        private ColumnHeader m_addr_type;
        private ColumnHeader m_addr_addr;
        private ColumnHeader m_addr_cost;
        private ImageList iList;
        /// <summary>
        /// Connector name from the constructor. It becomes every headline and, once escaped, the cn
        /// in the directory search that sets m_objpath.
        /// </summary>
        private string m_commonname = "";
        private string m_path = "";
        /// <summary>
        /// Directory path found by the cn search in the constructor. OnApply reopens it to write
        /// routingList. It stays empty when the constructor returned early for lack of access.
        /// </summary>
        private string m_objpath = "";
        /// <summary>
        /// Plain form of the FUP attribute. XORPass decodes the stored value on load and encodes it
        /// again on save, and OnKillFocusFUP replaces it with newly typed text.
        /// </summary>
        private string m_password = "";
        /// <summary>
        /// Placeholder shown in m_fup instead of the real password. OnKillFocusFUP compares the
        /// typed text against it, so leaving the box unchanged does not overwrite m_password.
        /// </summary>
        private string m_default_password = "#################";

        /// <summary>
        /// Loading runs in a fixed order: controls, then helper and access checks, then
        /// helper-backed combo boxes, then version-dependent fields and registry converters. After
        /// that come the routingList address space, the USD domain list, tab removal, read-only
        /// disabling, and finally ResetModified.
        /// </summary>
        public FaxConnector(string CommonName, string Path)
        {
            InitializeComponent();
            // Each strip gets its own renderer instance. All four strips are then placed at (9,
            // 83), each on its own tab page.
            m_addresses.Renderer = new SpecialToolStripRenderer();
            m_adr_resolve_strip.Renderer = new SpecialToolStripRenderer();
            m_mts_in_strip.Renderer = new SpecialToolStripRenderer();
            m_mts_out_strip.Renderer = new SpecialToolStripRenderer();
            m_commonname = CommonName;
            m_path = Path;
            // Runs before the access check, so the title and headlines show the name even when the
            // form opens disabled.
            SetHeadline(CommonName);
            var adsi = new Fadsi2();
            m_snapinhelper = new CSGlobalSnapinHelper(CSSnapInType.TypeConnector, Path, adsi);
            m_noaccess = !m_snapinhelper.CheckBaseNode();
            m_readonly = !m_snapinhelper.CheckReadOnly();
            m_addresses.Location = new Point(9, 83);
            m_adr_resolve_strip.Location = new Point(9, 83);
            m_mts_in_strip.Location = new Point(9, 83);
            m_mts_out_strip.Location = new Point(9, 83);
            // Without base access nothing is read. DisableAll turns off OK and ResetModified turns
            // off Apply, leaving Cancel to close the form.
            if (m_noaccess)
            {
                DisableAll();
                ResetModified();
                return;
            }

            // The three DN boxes hold directory objects picked by the browse handlers, which put
            // their choice into item slot 1. OnApply reads them back through GetDNComboBoxValue
            // under the same attribute keys.
            m_snapinhelper.InitializeDNComboBox(m_pom, "ids_pom", "POM");
            m_snapinhelper.InitializeDNComboBox(m_cfi, "ids_cfi", "CFI");
            m_snapinhelper.InitializeDNComboBox(m_cfo, "ids_cfo", "CFO");
            m_snapinhelper.InitializeComboBox(m_pri, "ids_pri", "PRI");
            m_snapinhelper.InitializeComboBox(m_pro, "ids_pro", "PRO");
            m_snapinhelper.InitializeComboBox(m_coc, "ids_coc", "COC");
            m_snapinhelper.InitializeComboBox(m_bag, "ids_bag", "BAG");
            m_snapinhelper.InitializeComboBox(m_cut, "ids_cut", "CUT");
            m_snapinhelper.InitializeComboBox(m_cus, "ids_cus", "CUS");
            // The tab 2 fields and the registry-backed tab 3 settings load only below version
            // 7000. OnApply checks the same bound before saving them, and at higher versions both
            // tabs are removed further down.
            if (m_snapinhelper.GetObjectVersion() < 7000)
            {
                // NPS is the only box loaded with an explicit list of resource keys. OnApply reads
                // it back through GetListComboBoxValue rather than GetComboBoxValue.
                var npsKeys = new string[] { "ids_nps0", "ids_nps1", "ids_nps2", "ids_nps3" };
                m_snapinhelper.InitializeComboBox(m_fsn, "ids_fsn", "FSN");
                m_snapinhelper.InitializeComboBox(m_fun, "ids_fun", "FUN");
                m_snapinhelper.InitializeComboBox(m_nps, "ids_nps", "NPS", npsKeys);
                m_snapinhelper.InitializeComboBox(m_dpr, "ids_dpr", "DPR");
                m_snapinhelper.InitializeComboBox(m_stp, "ids_stp", "STP");
                m_snapinhelper.InitializeComboBox(m_aur, "ids_aur", "AUR");
                m_snapinhelper.InitializeComboBox(m_aus, "ids_aus", "AUS");
                // The stored FUP value is XOR-decoded into m_password, while the text box itself
                // only ever shows the placeholder.
                m_password = m_snapinhelper.GetAdsiObject().GetPrirozaAttribute("FUP");
                m_password = XORPass(m_password);
                m_fup.Text = m_default_password;
                try
                {
                    // Any failure in this block lands in the catch, which disables the converter
                    // groups. Failures include a missing key (OpenSubKey returns null), a value
                    // that is not an Int32 (the cast throws), or a missing Converter_1 or
                    // Converter_2 (ToString on null). Settings applied before the failing line
                    // stay on the controls.
                    var location = m_snapinhelper.GetAdsiObject().GetPrirozaAttribute("LOC");
                    var key = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, location).OpenSubKey("Software\\Priroza\\FFaxConverter");
                    // Missing values fall back to 1 for the three format selections and 0 for the
                    // installed mask. OnApply starts from the same defaults.
                    var rtf = 1;
                    var doc = 1;
                    var xls = 1;
                    var installed = 0;
                    if (key.GetValue("RTF_DCX") != null)
                    {
                        rtf = (int)key.GetValue("RTF_DCX");
                    }
                    if (key.GetValue("DOC_DCX") != null)
                    {
                        doc = (int)key.GetValue("DOC_DCX");
                    }
                    if (key.GetValue("XLS_DCX") != null)
                    {
                        xls = (int)key.GetValue("XLS_DCX");
                    }
                    if (key.GetValue("InstalledConverter") != null)
                    {
                        installed = (int)key.GetValue("InstalledConverter");
                    }
                    // Bits 1, 2, 16 and 32 of InstalledConverter drive m_winword, m_excel, m_ppt
                    // and m_visio. Bits 4 and 8, which OnApply sets from the converter paths, are
                    // not read back. Example: 19 = 16 + 2 + 1 checks m_ppt, m_excel and m_winword.
                    if ((installed & 1) == 1)
                    {
                        m_winword.CheckState = CheckState.Checked;
                    }
                    if ((installed & 2) == 2)
                    {
                        m_excel.CheckState = CheckState.Checked;
                    }
                    if ((installed & 16) == 16)
                    {
                        m_ppt.CheckState = CheckState.Checked;
                    }
                    if ((installed & 32) == 32)
                    {
                        m_visio.CheckState = CheckState.Checked;
                    }
                    // Each stored value selects at most one radio button. These negative ints are
                    // the bit patterns OnApply writes as unsigned constants; for example,
                    // (int)2147483649u is -2147483647. A value matching none of them leaves that
                    // group's radios as InitializeComponent set them.
                    if (rtf == -2147483647)
                    {
                        m_rtf_intern.Checked = true;
                    }
                    if (rtf == -2147483645)
                    {
                        m_rtf_word.Checked = true;
                    }
                    if (rtf == 1)
                    {
                        m_rtf_qvp.Checked = true;
                    }
                    if (doc == -2147483645)
                    {
                        m_doc_word.Checked = true;
                    }
                    if (doc == 1)
                    {
                        m_doc_qvp.Checked = true;
                    }
                    if (xls == -2147483644)
                    {
                        m_xls_excel.Checked = true;
                    }
                    if (xls == 1)
                    {
                        m_xls_qvp.Checked = true;
                    }
                    // The stored paths fill m_qvp and m_adobe. OnApply writes "~" into these
                    // values when a box is empty.
                    var qvpPath = key.GetValue("Converter_1").ToString();
                    m_snapinhelper.InitializePathComboBox(m_qvp, "ids_qvp", qvpPath);
                    var adobePath = key.GetValue("Converter_2").ToString();
                    m_snapinhelper.InitializePathComboBox(m_adobe, "ids_adobe", adobePath);
                }
                catch
                {
                    // Only the group boxes are disabled, which also disables their child controls.
                    // OnApply still attempts its registry write and logs its own failure.
                    m_label_group_convapps.Enabled = false;
                    m_label_rtf.Enabled = false;
                    m_label_doc.Enabled = false;
                    m_label_xls.Enabled = false;
                }
            }

            // A separate Fadsi2 instance opens the connector object itself, apart from the
            // helper's ADSI object.
            var fadsi2 = new Fadsi2();
            var configurationContext = fadsi2.GetConfigurationContext();
            // Searches by cn among the two object classes in the filter. The name is escaped
            // first, so the parentheses in "Fax (main)" are searched as \28 and \29 rather than
            // closing the filter.
            m_objpath = fadsi2.FindSingleObject(configurationContext, "(&(|(objectClass=mailgateway)(objectClass=msExchRoutingSMTPConnector))(cn=" + EscapeLdapFilterValue(m_commonname) + "))");
            // When the object can't be opened, the address-space page is disabled. OnApply logs
            // the same failure instead of writing routingList.
            if (fadsi2.OpenObject(m_objpath))
            {
                var routingList = fadsi2.GetMultiValueAttributes("routingList");
                FillAddressSpace(routingList);
            }
            else
            {
                m_space_list.Enabled = false;
                m_addresses.Enabled = false;
            }
            // USD holds the saved domain order and check state. GetDomains supplies the current
            // domains it is merged with.
            var usd = m_snapinhelper.GetAdsiObject().GetPrirozaAttribute("USD");
            var domains = m_snapinhelper.GetAdsiObject().GetDomains();
            FillAddressResolutionList(usd, domains);
            // Tabs are removed only after all loading, so their controls still exist and
            // DisableAll can still set them.
            if (m_snapinhelper.GetObjectVersion() >= 7000)
            {
                m_tab.TabPages.Remove(m_tab_2);
                m_tab.TabPages.Remove(m_tab_3);
            }
            // Read-only mode keeps loaded values visible but disables editing and OK.
            if (m_readonly)
            {
                DisableAll();
            }
            // Clears Apply last, after any SetModified that OnModified events raised while boxes
            // were filled, so the form opens with nothing marked changed.
            ResetModified();
        }

        /// <summary>
        /// Escapes the characters that have meaning in an LDAP filter value as a backslash plus two
        /// hex digits; all other characters pass through. Example: "a*b" becomes a\2ab, so a
        /// literal asterisk is matched instead of a wildcard. Null or empty input is returned as it
        /// is.
        /// </summary>
        private static string EscapeLdapFilterValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            var builder = new StringBuilder();
            foreach (var ch in value)
            {
                switch (ch)
                {
                    case '\\': builder.Append("\\5c"); break;
                    case '*': builder.Append("\\2a"); break;
                    case '(': builder.Append("\\28"); break;
                    case ')': builder.Append("\\29"); break;
                    case '\0': builder.Append("\\00"); break;
                    default: builder.Append(ch); break;
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Turns a distinguished name into dotted form for display: "DC=corp,DC=example" gives
        /// "corp.example". The replace is case-sensitive, so a lowercase "dc=" stays in the text,
        /// and commas inside other components also become dots.
        /// </summary>
        private string SimpleDomain(string Domain)
        {
            return Domain.Replace("DC=", "").Replace(",", ".");
        }

        /// <summary>
        /// Builds the domain order list. Saved USD entries come first, in saved order: checked when
        /// they match a current domain, shown as unknown and unchecked otherwise. Current domains
        /// not yet listed follow, unchecked. Example: USD "DC=a,DC=com;DC=old,DC=net" with domains
        /// DC=a,DC=com and DC=b,DC=com lists a.com checked, old.net unknown, then b.com unchecked.
        /// </summary>
        private void FillAddressResolutionList(string USD, string[] Domains)
        {
            var domainObject = m_snapinhelper.GetResourceString("ids_domain_object");
            var domainUnknown = m_snapinhelper.GetResourceString("ids_domain_unknown");
            // "~E" is what OnApply writes when no domain is checked, so it contributes no saved
            // entries. Empty entries from doubled semicolons are dropped by the split.
            if (USD != "~E" || USD.Length == 0)
            {
                var entries = USD.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                for (var i = 0; i < entries.Length; i++)
                {
                    // Case-insensitive matching decides whether a saved entry is a known, checked
                    // domain or an unknown one.
                    if (DomainMemberOfList(entries[i], Domains))
                    {
                        var item = new AddressResolutionItem(SimpleDomain(entries[i]), entries[i], domainObject, DomainType.TypeDomain);
                        item.Checked = true;
                        m_usd_list.Items.Add(item);
                    }
                    else
                    {
                        var item = new AddressResolutionItem(SimpleDomain(entries[i]), entries[i], domainUnknown, DomainType.UnknownDomain);
                        m_usd_list.Items.Add(item);
                    }
                }
            }
            // Matching against the list uses Path and ignores case, so a domain already taken from
            // USD is not added a second time.
            for (var i = 0; i < Domains.Length; i++)
            {
                if (NotAlreadyInUSDList(Domains[i]))
                {
                    var item = new AddressResolutionItem(SimpleDomain(Domains[i]), Domains[i], domainObject, DomainType.TypeDomain);
                    m_usd_list.Items.Add(item);
                }
            }
            // With fewer than two domains there is nothing to reorder, so the list is disabled and
            // no row is preselected.
            if (Domains.Length < 2)
            {
                m_usd_list.Enabled = false;
                return;
            }
            // Preselects the second row, giving the up and down buttons a starting target.
            if (m_usd_list.Items.Count > 0)
            {
                m_usd_list.Items[1].Selected = true;
            }
        }

        /// <summary>
        /// Exact match of a domain DN against the list, ignoring case. Returns false for an empty
        /// list.
        /// </summary>
        private bool DomainMemberOfList(string Domain, string[] Domainlist)
        {
            for (var i = 0; i < Domainlist.Length; i++)
            {
                if (Domain.ToLower() == Domainlist[i].ToLower())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns false as soon as any listed item has this Path, ignoring case.
        /// </summary>
        private bool NotAlreadyInUSDList(string Domain)
        {
            for (var i = 0; i < m_usd_list.Items.Count; i++)
            {
                if (((AddressResolutionItem)m_usd_list.Items[i]).Path.ToLower() == Domain.ToLower())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// XORs each character's low byte with 15, so applying it twice returns the input: 'A' (65)
        /// gives 'N' (78), and 'N' gives 'A' again. Characters above 255 lose their high byte in
        /// the byte cast. Empty input returns an empty string.
        /// </summary>
        private string XORPass(string Password)
        {
            if (Password.Length > 0)
            {
                var result = new char[Password.Length];
                var source = Password.ToCharArray();
                // The loop stops at the first null character, and later positions of the result
                // stay '\0'.
                for (var i = 0; i < Password.Length && source[i] != 0; i++)
                {
                    result[i] = (char)((byte)source[i] ^ 15);
                }
                return new string(result);
            }
            return "";
        }

        /// <summary>
        /// Disables every input together with its label and browse button, the converter groups,
        /// all four lists, the address and domain strips, and OK. Tab pages, Apply, Cancel and Help
        /// are left as they are, so values can still be viewed.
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
            m_coc.Enabled = false;
            m_label_coc.Enabled = false;
            m_bag.Enabled = false;
            m_label_bag.Enabled = false;
            m_cut.Enabled = false;
            m_label_cut.Enabled = false;
            m_cus.Enabled = false;
            m_label_cus.Enabled = false;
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
            m_stp.Enabled = false;
            m_label_stp.Enabled = false;
            m_aur.Enabled = false;
            m_label_aur.Enabled = false;
            m_aus.Enabled = false;
            m_label_aus.Enabled = false;
            m_label_group_convapps.Enabled = false;
            m_label_rtf.Enabled = false;
            m_label_doc.Enabled = false;
            m_label_xls.Enabled = false;
            m_addresses.Enabled = false;
            m_space_list.Enabled = false;
            m_adr_resolve_strip.Enabled = false;
            m_usd_list.Enabled = false;
            m_mst_in_list.Enabled = false;
            m_mts_out_list.Enabled = false;
            m_ok.Enabled = false;
        }

        /// <summary>
        /// The same name goes to the window title and to the headline label on each of the seven
        /// tabs.
        /// </summary>
        private void SetHeadline(string Headline)
        {
            this.Text = Headline;
            m_headline_1.Text = Headline;
            m_headline_2.Text = Headline;
            m_headline_3.Text = Headline;
            m_headline_4.Text = Headline;
            m_headline_5.Text = Headline;
            m_headline_6.Text = Headline;
            m_headline_7.Text = Headline;
        }

        /// <summary>
        /// Fills the address-space list from routingList values. Each value is parsed by
        /// AddressSpaceItem and placed in a group named by its address type, created on first use.
        /// The first row is selected afterwards.
        /// </summary>
        private void FillAddressSpace(string[] RoutingList)
        {
            // A null list, an empty list or an empty first value all mean there are no address
            // spaces to show.
            if (RoutingList == null || RoutingList.Length == 0 || RoutingList[0].Length == 0)
            {
                return;
            }
            for (var i = 0; i < RoutingList.Length; i++)
            {
                var item = new AddressSpaceItem(RoutingList[i]);
                if (m_space_list.Groups[item.AddressType] == null)
                {
                    m_space_list.Groups.Add(item.AddressType, item.AddressType);
                }
                m_space_list.Items.Add(item).Group = m_space_list.Groups[item.AddressType];
            }
            if (m_space_list.Items.Count > 0)
            {
                m_space_list.Items[0].Selected = true;
            }
        }

        /// <summary>
        /// Index of the first selected row, or -1 when none is selected. Edit and remove act on
        /// this row.
        /// </summary>
        private int GetSelectedSpaceItem()
        {
            for (var i = 0; i < m_space_list.Items.Count; i++)
            {
                if (m_space_list.Items[i].Selected)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Index of the selected domain row, or -1. The list disallows multiple selection, so this
        /// is the single row the move buttons act on.
        /// </summary>
        private int GetSelectedResolutionItem()
        {
            for (var i = 0; i < m_usd_list.Items.Count; i++)
            {
                if (m_usd_list.Items[i].Selected)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Opens the address dialog with address "*", type FAX and cost 1 as defaults. The result
        /// is added unless a row with the same type and address already exists.
        /// </summary>
        void OnAddAddress(object sender, EventArgs ev)
        {
            var addrSpaceEdit = new AddrSpaceEdit("*", "FAX", 1);
            addrSpaceEdit.Owner = this;
            if (addrSpaceEdit.ShowDialog(this) == DialogResult.OK)
            {
                if (NotPresent(addrSpaceEdit.AddressType, addrSpaceEdit.Address))
                {
                    // Builds the item from the same type:address;cost text that routingList values
                    // are parsed from, for example "FAX:*;1".
                    var item = new AddressSpaceItem(addrSpaceEdit.AddressType + ":" + addrSpaceEdit.Address + ";" + addrSpaceEdit.Cost.ToString());
                    if (m_space_list.Groups[item.AddressType] == null)
                    {
                        m_space_list.Groups.Add(item.AddressType, item.AddressType);
                    }
                    item.Group = m_space_list.Groups[item.AddressType];
                    m_space_list.Items.Add(item);
                }
                else
                {
                    var caption = m_snapinhelper.GetResourceString("ids_addr_space");
                    MessageBox.Show(m_snapinhelper.GetResourceString("ids_addr_space_2"), caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                // Reached on both branches once the dialog returns OK, so a rejected duplicate
                // also enables Apply.
                SetModified();
            }
        }

        /// <summary>
        /// Compares type and address ignoring case, and ignores cost. With FAX:* listed, adding
        /// fax:* at cost 5 counts as already present.
        /// </summary>
        private bool NotPresent(string AddressType, string Address)
        {
            for (var i = 0; i < m_space_list.Items.Count; i++)
            {
                var item = (AddressSpaceItem)m_space_list.Items[i];
                if (item.AddressType.ToLower() == AddressType.ToLower() && item.Address.ToLower() == Address.ToLower())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Double-clicking a row goes through the same path as the edit button.
        /// </summary>
        private void OnDoubleClick(object sender, EventArgs e)
        {
            this.OnEditAddress(sender, e);
        }

        /// <summary>
        /// Edits the selected row in place. On OK the item takes the new address, type and cost,
        /// and moves into the group for its possibly changed type, which is created when missing.
        /// </summary>
        void OnEditAddress(object sender, EventArgs ev)
        { 
            var selected = GetSelectedSpaceItem();
            if (selected >= 0)
            {
                var content = (AddressSpaceItem)m_space_list.Items[selected];
                AddrSpaceEdit addrSpaceEdit = new AddrSpaceEdit(content.Address, content.AddressType, content.Cost);
                addrSpaceEdit.Owner = this;
                addrSpaceEdit.SetEditMode();
                if (addrSpaceEdit.ShowDialog(this) == DialogResult.OK) {
                    content.AddressType = addrSpaceEdit.AddressType;
                    content.Address = addrSpaceEdit.Address;
                    content.Cost = addrSpaceEdit.Cost;
                    if (m_space_list.Groups[content.AddressType] == null)
                    {
                        m_space_list.Groups.Add(content.AddressType, content.AddressType);
                    }
                    content.Group = m_space_list.Groups[content.AddressType];
                    SetModified();
                }
            }
        }

        /// <summary>
        /// Asks for confirmation before removing the selected row. SetModified runs even when
        /// nothing was selected or the answer was No.
        /// </summary>
        private void OnRemoveAddress(object sender, EventArgs e)
        {
            var selectedSpaceItem = this.GetSelectedSpaceItem();
            if (selectedSpaceItem >= 0)
            {
                var resourceString = this.m_snapinhelper.GetResourceString("ids_addr_space");
                if (MessageBox.Show(
                        this.m_snapinhelper.GetResourceString("ids_addr_space_1"),
                        resourceString,
                        MessageBoxButtons.YesNo
                    ) == DialogResult.Yes)
                {
                    this.m_space_list.Items[selectedSpaceItem].Remove();
                }
            }

            this.SetModified();
        }

        /// <summary>
        /// Moves the selected domain one row up by swapping contents with the row above rather than
        /// moving ListViewItem objects. ImageIndex, Text, Checked, Info and Path are exchanged,
        /// then the selection follows. Example: selected row 2 swaps with row 1, and row 1 becomes
        /// selected. List order is the order OnApply writes to USD.
        /// </summary>
        private void OnDomainUp(object sender, EventArgs e)
        {
            if (this.m_usd_list.Items.Count < 2)
            {
                return;
            }

            // A selected first row has nothing above it. This check keeps index - 1 from falling
            // below 0.
            if (this.m_usd_list.Items[0].Selected)
            {
                return;
            }

            var selectedResolutionItem = this.GetSelectedResolutionItem();
            if (selectedResolutionItem < 0)
            {
                return;
            }
            // The row above is copied to locals first, because its fields are overwritten before
            // being written into the selected row.
            var item1 = (AddressResolutionItem)this.m_usd_list.Items[selectedResolutionItem - 1];
            var imageIndex = item1.ImageIndex;
            var text = item1.Text;
            var @checked = item1.Checked;
            var info = item1.Info;
            var path = item1.Path;

            this.m_usd_list.Items[selectedResolutionItem - 1].ImageIndex =
                this.m_usd_list.Items[selectedResolutionItem].ImageIndex;
            this.m_usd_list.Items[selectedResolutionItem - 1].Text =
                this.m_usd_list.Items[selectedResolutionItem].Text;
            this.m_usd_list.Items[selectedResolutionItem - 1].Checked =
                this.m_usd_list.Items[selectedResolutionItem].Checked;
            ((AddressResolutionItem)this.m_usd_list.Items[selectedResolutionItem - 1]).Info =
                ((AddressResolutionItem)this.m_usd_list.Items[selectedResolutionItem]).Info;
            ((AddressResolutionItem)this.m_usd_list.Items[selectedResolutionItem - 1]).Path =
                ((AddressResolutionItem)this.m_usd_list.Items[selectedResolutionItem]).Path;
            this.m_usd_list.Items[selectedResolutionItem].ImageIndex = imageIndex;
            this.m_usd_list.Items[selectedResolutionItem].Text = text;
            this.m_usd_list.Items[selectedResolutionItem].Checked = @checked;
            ((AddressResolutionItem)this.m_usd_list.Items[selectedResolutionItem]).Info = info;
            ((AddressResolutionItem)this.m_usd_list.Items[selectedResolutionItem]).Path = path;
            // The selection moves with the content, so repeated clicks keep moving the same
            // domain.
            this.m_usd_list.Items[selectedResolutionItem].Selected = false;
            this.m_usd_list.Items[selectedResolutionItem - 1].Selected = true;
            this.SetModified();
        }

        /// <summary>
        /// Mirror of OnDomainUp toward the end of the list. The last-row check keeps index + 1
        /// inside the list.
        /// </summary>
        private void OnDomainDown(object sender, EventArgs e)
        {
            if (this.m_usd_list.Items.Count < 2)
            {
                return;
            }

            if (this.m_usd_list.Items[this.m_usd_list.Items.Count - 1].Selected)
            {
                return;
            }

            var selectedResolutionItem = this.GetSelectedResolutionItem();
            if (selectedResolutionItem < 0)
            {
                return;
            }
            var item1 = (AddressResolutionItem)this.m_usd_list.Items[selectedResolutionItem + 1];
            var imageIndex = item1.ImageIndex;
            var text = item1.Text;
            var @checked = item1.Checked;
            var info = item1.Info;
            var path = item1.Path;

            this.m_usd_list.Items[selectedResolutionItem + 1].ImageIndex =
                this.m_usd_list.Items[selectedResolutionItem].ImageIndex;
            this.m_usd_list.Items[selectedResolutionItem + 1].Text =
                this.m_usd_list.Items[selectedResolutionItem].Text;
            this.m_usd_list.Items[selectedResolutionItem + 1].Checked =
                this.m_usd_list.Items[selectedResolutionItem].Checked;
            ((AddressResolutionItem)this.m_usd_list.Items[selectedResolutionItem + 1]).Info =
                ((AddressResolutionItem)this.m_usd_list.Items[selectedResolutionItem]).Info;
            ((AddressResolutionItem)this.m_usd_list.Items[selectedResolutionItem + 1]).Path =
                ((AddressResolutionItem)this.m_usd_list.Items[selectedResolutionItem]).Path;
            this.m_usd_list.Items[selectedResolutionItem].ImageIndex = imageIndex;
            this.m_usd_list.Items[selectedResolutionItem].Text = text;
            this.m_usd_list.Items[selectedResolutionItem].Checked = @checked;
            ((AddressResolutionItem)this.m_usd_list.Items[selectedResolutionItem]).Info = info;
            ((AddressResolutionItem)this.m_usd_list.Items[selectedResolutionItem]).Path = path;
            this.m_usd_list.Items[selectedResolutionItem].Selected = false;
            this.m_usd_list.Items[selectedResolutionItem + 1].Selected = true;
            this.SetModified();
        }

        /// <summary>
        /// The enabled state of Apply is the form's only change flag. OnApply saves the helper's
        /// collection only while it is set.
        /// </summary>
        private void SetModified()
        {
            this.m_apply.Enabled = true;
        }

        /// <summary>
        /// Called after loading and at the end of every OnApply.
        /// </summary>
        private void ResetModified()
        {
            m_apply.Enabled = false;
        }

        /// <summary>
        /// Attached to OnModified of every SnapInCombobox.
        /// </summary>
        private void OnSelChange(object sender, EventArgs e)
        {
            this.SetModified();
        }

        /// <summary>
        /// Picks a user or public folder with an SMTP proxy address, excluding contacts and names
        /// ending in $. The pick is stored in item slot 1 of m_pom, with the cn as display text and
        /// the path as value.
        /// </summary>
        private void OnBrsPOM(object sender, EventArgs e)
        {
            var resourceString = this.m_snapinhelper.GetResourceString("ids_get_pom");
            var text = string.Empty;

            var adsBrowser = new ADsBrowser();
            adsBrowser.Owner = this;
            adsBrowser.Headline = resourceString;
            // Two filters are passed. The first also admits organizationalUnit and container
            // objects; the second lists only the user and publicFolder matches.
            adsBrowser.InitBrowser(
                ADRootType.rootDomain,
                "(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=publicFolder)(proxyAddresses=SMTP:*))(objectClass=organizationalUnit)(objectClass=container))(!(objectClass=contact))(!(cn=*$)))",
                "(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=publicFolder)(proxyAddresses=SMTP:*)))(!(objectClass=contact))(!(cn=*$)))",
                ""
            );
            adsBrowser.SetFilterObjectClass("user", "publicFolder");
            if (adsBrowser.ShowDialog(this) == DialogResult.OK)
            {
                // A throw from GetItem(1) is taken to mean the slot does not exist yet, and the
                // else branch below adds it.
                SnapInBoxItem comboBoxItem = null;
                try
                {
                    comboBoxItem = this.m_pom.GetItem(1);
                }
                catch
                {
                    comboBoxItem = null;
                }

                text = adsBrowser.GetObjectPath();
                if (text.Contains("LDAP://"))
                {
                    text = text.Substring(7);
                }

                // An existing slot 1 is overwritten; otherwise a new entry with the same display
                // text and value is appended. Either way, index 1 becomes the current selection.
                if (comboBoxItem != null)
                {
                    comboBoxItem.DisplayText = adsBrowser.GetObjectAttribute("cn");
                    comboBoxItem.TextValue = text;
                    this.m_pom.SetItem(comboBoxItem, 1);
                    this.m_pom.SetCurSel(1);
                }
                else
                {
                    this.m_pom.AddSnapInBoxItem(
                        adsBrowser.GetObjectAttribute("cn"),
                        this.m_snapinhelper.GetDefaultFont(),
                        0,
                        0,
                        0,
                        Color.Black,
                        text,
                        0,
                        1,
                        "",
                        ""
                    );
                    this.m_pom.SetCurSel(1);
                }

                this.SetModified();
            }
        }

        /// <summary>
        /// Same flow as OnBrsPOM for m_cfi, except that contacts with an SMTP proxy address can be
        /// chosen as well.
        /// </summary>
        private void OnBrsCFI(object sender, EventArgs e)
        {
            var resourceString = this.m_snapinhelper.GetResourceString("ids_get_pom");
            var text = string.Empty;

            var adsBrowser = new ADsBrowser();
            adsBrowser.Headline = resourceString;
            adsBrowser.Owner = this;
            adsBrowser.InitBrowser(
                ADRootType.rootDomain,
                "(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=contact)(proxyAddresses=SMTP:*))(&(objectClass=publicFolder)(proxyAddresses=SMTP:*))(objectClass=organizationalUnit)(objectClass=container))(!(cn=*$)))",
                "(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=contact)(proxyAddresses=SMTP:*))(&(objectClass=publicFolder)(proxyAddresses=SMTP:*)))(!(cn=*$)))",
                ""
            );
            adsBrowser.SetFilterObjectClass("user", "publicFolder", "contact");
            if (adsBrowser.ShowDialog(this) == DialogResult.OK)
            {
                SnapInBoxItem comboBoxItem = null;
                try
                {
                    comboBoxItem = this.m_cfi.GetItem(1);
                }
                catch
                {
                    comboBoxItem = null;
                }

                text = adsBrowser.GetObjectPath();
                if (text.Contains("LDAP://"))
                {
                    text = text.Substring(7);
                }

                if (comboBoxItem != null)
                {
                    comboBoxItem.DisplayText = adsBrowser.GetObjectAttribute("cn");
                    comboBoxItem.TextValue = text;
                    this.m_cfi.SetItem(comboBoxItem, 1);
                    this.m_cfi.SetCurSel(1);
                }
                else
                {
                    this.m_cfi.AddSnapInBoxItem(
                        adsBrowser.GetObjectAttribute("cn"),
                        this.m_snapinhelper.GetDefaultFont(),
                        0,
                        0,
                        0,
                        Color.Black,
                        text,
                        0,
                        1,
                        "",
                        ""
                    );
                    this.m_cfi.SetCurSel(1);
                }

                this.SetModified();
            }
        }

        /// <summary>
        /// Same flow as OnBrsCFI, writing the pick to m_cfo.
        /// </summary>
        private void OnBrsCFO(object sender, EventArgs e)
        {
            var resourceString = this.m_snapinhelper.GetResourceString("ids_get_pom");
            var text = string.Empty;

            var adsBrowser = new ADsBrowser();
            adsBrowser.Headline = resourceString;
            adsBrowser.Owner = this;
            adsBrowser.InitBrowser(
                ADRootType.rootDomain,
                "(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=contact)(proxyAddresses=SMTP:*))(&(objectClass=publicFolder)(proxyAddresses=SMTP:*))(objectClass=organizationalUnit)(objectClass=container))(!(cn=*$)))",
                "(&(|(&(objectClass=user)(proxyAddresses=SMTP:*))(&(objectClass=contact)(proxyAddresses=SMTP:*))(&(objectClass=publicFolder)(proxyAddresses=SMTP:*)))(!(cn=*$)))",
                ""
            );
            adsBrowser.SetFilterObjectClass("user", "publicFolder", "contact");
            if (adsBrowser.ShowDialog(this) == DialogResult.OK)
            {
                SnapInBoxItem comboBoxItem = null;
                try
                {
                    comboBoxItem = this.m_cfo.GetItem(1);
                }
                catch
                {
                    comboBoxItem = null;
                }

                text = adsBrowser.GetObjectPath();
                if (text.Contains("LDAP://"))
                {
                    text = text.Substring(7);
                }

                if (comboBoxItem != null)
                {
                    comboBoxItem.DisplayText = adsBrowser.GetObjectAttribute("cn");
                    comboBoxItem.TextValue = text;
                    this.m_cfo.SetItem(comboBoxItem, 1);
                    this.m_cfo.SetCurSel(1);
                }
                else
                {
                    this.m_cfo.AddSnapInBoxItem(
                        adsBrowser.GetObjectAttribute("cn"),
                        this.m_snapinhelper.GetDefaultFont(),
                        0,
                        0,
                        0,
                        Color.Black,
                        text,
                        0,
                        1,
                        "",
                        ""
                    );
                    this.m_cfo.SetCurSel(1);
                }

                this.SetModified();
            }
        }

        /// <summary>
        /// Printer browser for m_pri. It opens on the current slot 1 value, and the chosen path
        /// becomes both display text and value of that slot.
        /// </summary>
        private void OnBrsPRI(object sender, EventArgs e)
        {
            var description = this.m_snapinhelper.GetResourceString("ids_get_printer");
            var text = string.Empty;
            // When slot 1 doesn't exist and GetItem throws, the browser starts from an empty
            // string.
            try
            {
                text = this.m_pri.GetItem(1).TextValue;
            }
            catch
            {
            }

            var advPrinterBrowser = new AdvPrinterBrowser(text);
            advPrinterBrowser.Description = description;
            if (advPrinterBrowser.ShowDialog(this) == DialogResult.OK)
            {
                SnapInBoxItem comboBoxItem = null;
                try
                {
                    comboBoxItem = this.m_pri.GetItem(1);
                }
                catch
                {
                    comboBoxItem = null;
                }

                text = advPrinterBrowser.SelectedPath;
                if (comboBoxItem != null)
                {
                    comboBoxItem.DisplayText = text;
                    comboBoxItem.TextValue = text;
                    this.m_pri.SetItem(comboBoxItem, 1);
                    this.m_pri.SetCurSel(1);
                }
                else
                {
                    this.m_pri.AddSnapInBoxItem(
                        text,
                        this.m_snapinhelper.GetDefaultFont(),
                        0,
                        0,
                        0,
                        Color.Black,
                        text,
                        0,
                        1,
                        "",
                        ""
                    );
                    this.m_pri.SetCurSel(1);
                }

                this.SetModified();
            }
        }

        /// <summary>
        /// Same printer flow as OnBrsPRI, for m_pro.
        /// </summary>
        private void OnBrsPRO(object sender, EventArgs e)
        {
            var description = this.m_snapinhelper.GetResourceString("ids_get_pro");
            var text = string.Empty;
            try
            {
                text = this.m_pro.GetItem(1).TextValue;
            }
            catch
            {
            }

            var advPrinterBrowser = new AdvPrinterBrowser(text);
            advPrinterBrowser.Description = description;
            if (advPrinterBrowser.ShowDialog(this) == DialogResult.OK)
            {
                SnapInBoxItem comboBoxItem = null;
                try
                {
                    comboBoxItem = this.m_pro.GetItem(1);
                }
                catch
                {
                    comboBoxItem = null;
                }

                text = advPrinterBrowser.SelectedPath;
                if (comboBoxItem != null)
                {
                    comboBoxItem.DisplayText = text;
                    comboBoxItem.TextValue = text;
                    this.m_pro.SetItem(comboBoxItem, 1);
                    this.m_pro.SetCurSel(1);
                }
                else
                {
                    this.m_pro.AddSnapInBoxItem(
                        text,
                        this.m_snapinhelper.GetDefaultFont(),
                        0,
                        0,
                        0,
                        Color.Black,
                        text,
                        0,
                        1,
                        "",
                        ""
                    );
                    this.m_pro.SetCurSel(1);
                }

                this.SetModified();
            }
        }

        /// <summary>
        /// Picks the executable for m_qvp. The file must exist, and its full path becomes both
        /// display text and value of slot 1.
        /// </summary>
        private void OnBrsQVP(object sender, EventArgs e)
        {
            var openFileDialog = new OpenFileDialog();
            openFileDialog.Title = this.m_snapinhelper.GetResourceString("ids_get_qvp");
            openFileDialog.CheckFileExists = true;
            openFileDialog.ReadOnlyChecked = true;
            // The filter pattern is an exact file name, so only files with that name are listed.
            openFileDialog.Filter = "Quick View Plus|qvp32.exe";
            openFileDialog.DefaultExt = "exe";
            openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                SnapInBoxItem comboBoxItem = null;
                try
                {
                    comboBoxItem = this.m_qvp.GetItem(1);
                }
                catch
                {
                    comboBoxItem = null;
                }

                var fileName = openFileDialog.FileName;
                if (comboBoxItem != null)
                {
                    comboBoxItem.DisplayText = fileName;
                    comboBoxItem.TextValue = fileName;
                    this.m_qvp.SetItem(comboBoxItem, 1);
                    this.m_qvp.SetCurSel(1);
                }
                else
                {
                    this.m_qvp.AddSnapInBoxItem(
                        fileName, this.m_snapinhelper.GetDefaultFont(), 0, 0, 0,
                        Color.Black, fileName, 0, 1, "", ""
                    );
                    this.m_qvp.SetCurSel(1);
                }

                this.SetModified();
            }
        }

        /// <summary>
        /// Same flow as OnBrsQVP, for m_adobe with its own file name filter.
        /// </summary>
        private void OnBrsAdobe(object sender, EventArgs e)
        {
            var openFileDialog = new OpenFileDialog();
            openFileDialog.Title = this.m_snapinhelper.GetResourceString("ids_adobe");
            openFileDialog.CheckFileExists = true;
            openFileDialog.ReadOnlyChecked = true;
            openFileDialog.Filter = "Adobe Acrobat Reader|acrord32.exe";
            openFileDialog.DefaultExt = "exe";
            openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                SnapInBoxItem comboBoxItem = null;
                try
                {
                    comboBoxItem = this.m_adobe.GetItem(1);
                }
                catch
                {
                    comboBoxItem = null;
                }

                var fileName = openFileDialog.FileName;
                if (comboBoxItem != null)
                {
                    comboBoxItem.DisplayText = fileName;
                    comboBoxItem.TextValue = fileName;
                    this.m_adobe.SetItem(comboBoxItem, 1);
                    this.m_adobe.SetCurSel(1);
                }
                else
                {
                    this.m_adobe.AddSnapInBoxItem(
                        fileName, this.m_snapinhelper.GetDefaultFont(), 0, 0, 0,
                        Color.Black, fileName, 0, 1, "", ""
                    );
                    this.m_adobe.SetCurSel(1);
                }

                this.SetModified();
            }
        }

        /// <summary>
        /// Click handler shared by the four converter checkboxes and every format radio button.
        /// </summary>
        private void OnCheckBoxChange(object sender, EventArgs e)
        {
            this.SetModified();
        }

        /// <summary>
        /// On leaving the password box, non-empty text that differs from the placeholder becomes
        /// the new password. The box then shows the placeholder again. Leaving it empty keeps the
        /// previous password, so this box alone cannot clear it.
        /// </summary>
        private void OnKillFocusFUP(object sender, EventArgs e)
        {
            if (this.m_fup.Text.Length > 0 && this.m_fup.Text != this.m_default_password)
            {
                this.m_password = this.m_fup.Text;
                this.SetModified();
            }

            this.m_fup.Text = this.m_default_password;
        }

        /// <summary>
        /// Clears the placeholder on entry, so typing starts in an empty box.
        /// </summary>
        private void OnSetFocusFUP(object sender, EventArgs e)
        {
            m_fup.Text = "";
        }
         
        /// <summary>
        /// Apply runs before Close, so OK saves exactly what Apply would.
        /// </summary>
        private void OnOK(object sender, EventArgs e)
        {
            this.OnApply(sender, e);
            this.Close();
        }

        /// <summary>
        /// Closes without applying, dropping any edits not yet applied.
        /// </summary>
        private void OnCancel(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Collects helper-backed fields into the collection, writes converter settings to the
        /// remote registry, writes routingList to the directory, then adds USD. The collection is
        /// saved only when Apply was enabled.
        /// </summary>
        private void OnApply(object sender, EventArgs e)
        {
            // Runs before any AddValueToCollect in this pass. Fields whose value is empty add
            // nothing below.
            this.m_snapinhelper.DeleteCollection();

            var text1 = this.m_snapinhelper.GetDNComboBoxValue(this.m_pom);
            if (text1.Length > 0)
            {
                this.m_snapinhelper.AddValueToCollect("POM", text1);
            }

            var text2 = this.m_snapinhelper.GetDNComboBoxValue(this.m_cfi);
            if (text2.Length > 0)
            {
                this.m_snapinhelper.AddValueToCollect("CFI", text2);
            }

            var text3 = this.m_snapinhelper.GetDNComboBoxValue(this.m_cfo);
            if (text3.Length > 0)
            {
                this.m_snapinhelper.AddValueToCollect("CFO", text3);
            }

            var comboBoxValue1 = this.m_snapinhelper.GetComboBoxValue(this.m_pri);
            if (comboBoxValue1.Length > 0)
            {
                this.m_snapinhelper.AddValueToCollect("PRI", comboBoxValue1);
            }

            var comboBoxValue2 = this.m_snapinhelper.GetComboBoxValue(this.m_pro);
            if (comboBoxValue2.Length > 0)
            {
                this.m_snapinhelper.AddValueToCollect("PRO", comboBoxValue2);
            }

            var comboBoxValue3 = this.m_snapinhelper.GetComboBoxValue(this.m_coc);
            if (comboBoxValue3.Length > 0)
            {
                this.m_snapinhelper.AddValueToCollect("COC", comboBoxValue3);
            }

            var comboBoxValue4 = this.m_snapinhelper.GetComboBoxValue(this.m_bag);
            if (comboBoxValue4.Length > 0)
            {
                this.m_snapinhelper.AddValueToCollect("BAG", comboBoxValue4);
            }

            var comboBoxValue5 = this.m_snapinhelper.GetComboBoxValue(this.m_cut);
            if (comboBoxValue5.Length > 0)
            {
                this.m_snapinhelper.AddValueToCollect("CUT", comboBoxValue5);
            }

            var comboBoxValue6 = this.m_snapinhelper.GetComboBoxValue(this.m_cus);
            if (comboBoxValue6.Length > 0)
            {
                this.m_snapinhelper.AddValueToCollect("CUS", comboBoxValue6);
            }

            // Same version bound as the constructor, so fields on removed tabs are neither read
            // nor written.
            if (this.m_snapinhelper.GetObjectVersion() < 7000)
            {
                var comboBoxValue7 = this.m_snapinhelper.GetComboBoxValue(this.m_fsn);
                if (comboBoxValue7.Length > 0)
                {
                    this.m_snapinhelper.AddValueToCollect("FSN", comboBoxValue7);
                }

                var comboBoxValue8 = this.m_snapinhelper.GetComboBoxValue(this.m_fun);
                if (comboBoxValue8.Length > 0)
                {
                    this.m_snapinhelper.AddValueToCollect("FUN", comboBoxValue8);
                }

                var listComboBoxValue = this.m_snapinhelper.GetListComboBoxValue(this.m_nps);
                if (listComboBoxValue.Length > 0)
                {
                    this.m_snapinhelper.AddValueToCollect("NPS", listComboBoxValue);
                }

                var comboBoxValue9 = this.m_snapinhelper.GetComboBoxValue(this.m_dpr);
                if (comboBoxValue9.Length > 0)
                {
                    this.m_snapinhelper.AddValueToCollect("DPR", comboBoxValue9);
                }

                var comboBoxValue10 = this.m_snapinhelper.GetComboBoxValue(this.m_stp);
                if (comboBoxValue10.Length > 0)
                {
                    this.m_snapinhelper.AddValueToCollect("STP", comboBoxValue10);
                }

                var comboBoxValue11 = this.m_snapinhelper.GetComboBoxValue(this.m_aur);
                if (comboBoxValue11.Length > 0)
                {
                    this.m_snapinhelper.AddValueToCollect("AUR", comboBoxValue11);
                }

                var comboBoxValue12 = this.m_snapinhelper.GetComboBoxValue(this.m_aus);
                if (comboBoxValue12.Length > 0)
                {
                    this.m_snapinhelper.AddValueToCollect("AUS", comboBoxValue12);
                }

                // An empty password is stored as "~E". Otherwise it is XOR-encoded, reversing the
                // decode done on load.
                var comboBoxValue13 = this.m_password;
                if (comboBoxValue13.Length == 0)
                {
                    comboBoxValue13 = "~E";
                }
                else
                {
                    comboBoxValue13 = this.XORPass(this.m_password);
                }

                this.m_snapinhelper.AddValueToCollect("FUP", comboBoxValue13);

                try
                {
                    var location = this.m_snapinhelper.GetAdsiObject().GetPrirozaAttribute("LOC");
                    // Opened writable on the machine named by LOC. A failure anywhere in this
                    // block is logged and skips the remaining registry writes. The directory
                    // writes below still run.
                    var key = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, location).OpenSubKey("Software\\Priroza\\FFaxConverter", true);
                    // Defaults used when no radio in a group is checked; they match the
                    // constructor's read defaults.
                    uint rTF_DCX = 1u;
                    uint dOC_DCX = 1u;
                    uint xLS_DCX = 1u;
                    uint pDF_DCX = 2u;
                    uint zero = 0u;
                    // Builds the InstalledConverter mask: bits 1, 2, 16 and 32 come from the
                    // checkboxes, and 4 and 8 from non-empty converter paths. Example: m_winword
                    // and m_excel checked plus a qvp path gives 1|2|4 = 7.
                    if (this.m_winword.Checked)
                    {
                        zero |= 1u;
                    }

                    if (this.m_excel.Checked)
                    {
                        zero |= 2u;
                    }

                    if (this.m_ppt.Checked)
                    {
                        zero |= 16u;
                    }

                    if (this.m_visio.Checked)
                    {
                        zero |= 32u;
                    }

                    // An empty value or "~E" is written as "~" and leaves bit 4 clear. The adobe
                    // path below follows the same rule for bit 8.
                    var converterPath = this.m_snapinhelper.GetComboBoxValue(this.m_qvp);
                    if (converterPath.Length == 0 || converterPath == "~E")
                    {
                        converterPath = "~";
                    }
                    else
                    {
                        zero |= 4u;
                    }
                    key.SetValue("Converter_1", converterPath, RegistryValueKind.String);

                    converterPath = this.m_snapinhelper.GetComboBoxValue(this.m_adobe);
                    if (converterPath.Length == 0 || converterPath == "~E")
                    {
                        converterPath = "~";
                    }
                    else
                    {
                        zero |= 8u;
                        pDF_DCX = 2u;
                    }
                    key.SetValue("Converter_2", converterPath, RegistryValueKind.String);
                    // Written as Int32 for a DWord value. The mask only uses low bits, so the cast
                    // keeps its number unchanged.
                    key.SetValue("InstalledConverter", (int)zero, RegistryValueKind.DWord);

                    // Radios in one group are exclusive, so at most one assignment per group takes
                    // effect. The unsigned constants cast to the negative ints the constructor
                    // compares against, for example 2147483651u to -2147483645.
                    if (this.m_rtf_intern.Checked)
                    {
                        rTF_DCX = 2147483649u;
                    }

                    if (this.m_rtf_word.Checked)
                    {
                        rTF_DCX = 2147483651u;
                    }

                    if (this.m_rtf_qvp.Checked)
                    {
                        rTF_DCX = 1u;
                    }

                    if (this.m_doc_word.Checked)
                    {
                        dOC_DCX = 2147483651u;
                    }

                    if (this.m_doc_qvp.Checked)
                    {
                        dOC_DCX = 1u;
                    }

                    if (this.m_xls_excel.Checked)
                    {
                        xLS_DCX = 2147483652u;
                    }

                    if (this.m_xls_qvp.Checked)
                    {
                        xLS_DCX = 1u;
                    }

                    key.SetValue("RTF_DCX", (int)rTF_DCX, RegistryValueKind.DWord);
                    key.SetValue("DOC_DCX", (int)dOC_DCX, RegistryValueKind.DWord);
                    // DOT_DCX always receives the same value as DOC_DCX.
                    key.SetValue("DOT_DCX", (int)dOC_DCX, RegistryValueKind.DWord);
                    key.SetValue("XLS_DCX", (int)xLS_DCX, RegistryValueKind.DWord);
                    key.SetValue("PDF_DCX", (int)pDF_DCX, RegistryValueKind.DWord);
                    key.Close();
                }
                catch
                {
                    this.m_snapinhelper.Log("Central Converter Admin: Error occured while writing converter keys.");
                }
            }

            // Reopens the connector found in the constructor and writes the list back in displayed
            // order.
            var fadsi2 = new Fadsi2();
            if (fadsi2.OpenObject(this.m_objpath))
            {
                // One routingList value per row, in the order the rows appear.
                var array = new string[this.m_space_list.Items.Count];
                for (var i = 0; i < this.m_space_list.Items.Count; i++)
                {
                    var items = (AddressSpaceItem)this.m_space_list.Items[i];
                    if (items != null)
                    {
                        // AddrTypeOrganization rows are written as TYPE:address;cost; other rows
                        // get a Local: prefix. The type is uppercased, so type fax, address * and
                        // cost 1 give "FAX:*;1" or "Local:FAX:*;1".
                        if (items.Type == AddressSpaceType.AddrTypeOrganization)
                        {
                            array[i] = items.AddressType.ToUpper() + ":" + items.Address + ";" + items.Cost.ToString();
                        }
                        else
                        {
                            array[i] = "Local:" + items.AddressType.ToUpper() + ":" + items.Address + ";" + items.Cost.ToString();
                        }
                    }
                    else
                    {
                        array[i] = "";
                    }
                }

                // Every written value is logged with a counter starting at 1, but only when the
                // write reports success.
                if (fadsi2.SetMultiValueAttributes("routingList", array))
                {
                    var num = 1;
                    this.m_snapinhelper.Log("Address Spave Values saved:");
                    foreach (var text2b in array)
                    {
                        this.m_snapinhelper.Log(string.Format("Address Space Value #{0} --> {1}", num, text2b));
                        num++;
                    }
                }
            }
            else
            {
                this.m_snapinhelper.Log("Address Space: The Object Path '" + this.m_objpath + "' cannot be opened.");
            }

            // Joins the Paths of checked domains with ';' in list order, so the up and down
            // buttons decide the saved order. Example: checked b then a gives
            // "DC=b,DC=com;DC=a,DC=com".
            var empty = string.Empty;
            for (var j = 0; j < this.m_usd_list.Items.Count; j++)
            {
                var addressResolutionItem = (AddressResolutionItem)this.m_usd_list.Items[j];
                if (addressResolutionItem != null && addressResolutionItem.Checked)
                {
                    if (empty.Length > 0)
                    {
                        empty = empty + ";" + addressResolutionItem.Path;
                    }
                    else
                    {
                        empty = addressResolutionItem.Path;
                    }
                }
            }

            // No checked domain is stored as "~E", which FillAddressResolutionList skips on the
            // next load.
            if (empty.Length == 0)
            {
                empty = "~E";
            }

            this.m_snapinhelper.AddValueToCollect("USD", empty);
            // Only the collection save depends on Apply being enabled. The registry and
            // routingList writes above happen on every call, including OK with no changes.
            if (this.m_apply.Enabled)
            {
                this.m_snapinhelper.SaveCollection();
            }

            // Apply is cleared even when the save was skipped.
            this.ResetModified();
        }

        private void OnHelp(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Disposes the designer container, which owns iList. The child controls are disposed by
        /// the base Form.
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
        /// Creates the seven tab pages and the dialog buttons, applying sizes and texts from the
        /// form's resources, with layout suspended until the end. It wires OnModified of every
        /// SnapInCombobox to OnSelChange, and the converter checkboxes and format radios to
        /// OnCheckBoxChange. It also wires Enter and Leave on the password box, the browse buttons,
        /// the address and domain strip buttons, and OK, Cancel, Apply and Help.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(FaxConnector));
            m_tab = new TabControl();
            m_tab_1 = new TabPage();
            m_cus = new SnapInCombobox();
            m_cut = new SnapInCombobox();
            m_bag = new SnapInCombobox();
            m_coc = new SnapInCombobox();
            m_pro = new SnapInCombobox();
            m_pri = new SnapInCombobox();
            m_cfo = new SnapInCombobox();
            m_cfi = new SnapInCombobox();
            m_pom = new SnapInCombobox();
            m_label_cus = new Label();
            m_brs_pro = new Button();
            m_brs_pri = new Button();
            m_brs_cfo = new Button();
            m_brs_cfi = new Button();
            m_brs_pom = new Button();
            m_label_cut = new Label();
            m_label_bag = new Label();
            m_label_coc = new Label();
            m_label_pro = new Label();
            m_label_pri = new Label();
            m_label_cfo = new Label();
            m_label_cfi = new Label();
            m_label_pom = new Label();
            m_line1 = new PictureBox();
            m_headline_1 = new Label();
            m_pic_1 = new PictureBox();
            m_tab_2 = new TabPage();
            m_label_aus = new Label();
            m_aus = new SnapInCombobox();
            m_aur = new SnapInCombobox();
            m_label_aur = new Label();
            m_stp = new SnapInCombobox();
            m_dpr = new SnapInCombobox();
            m_nps = new SnapInCombobox();
            m_fup = new TextBox();
            m_fun = new SnapInCombobox();
            m_fsn = new SnapInCombobox();
            m_label_stp = new Label();
            m_label_dpr = new Label();
            m_label_nps = new Label();
            m_label_fup = new Label();
            m_label_fun = new Label();
            m_label_fsn = new Label();
            m_line2 = new PictureBox();
            m_headline_2 = new Label();
            m_pic_2 = new PictureBox();
            m_tab_3 = new TabPage();
            m_label_xls = new GroupBox();
            m_xls_qvp = new RadioButton();
            m_xls_excel = new RadioButton();
            m_label_doc = new GroupBox();
            m_doc_qvp = new RadioButton();
            m_doc_word = new RadioButton();
            m_label_rtf = new GroupBox();
            m_rtf_qvp = new RadioButton();
            m_rtf_word = new RadioButton();
            m_rtf_intern = new RadioButton();
            m_label_group_convapps = new GroupBox();
            m_adobe = new SnapInCombobox();
            m_qvp = new SnapInCombobox();
            m_label_adobe = new Label();
            m_brs_adobe = new Button();
            m_label_qvp = new Label();
            m_brs_qvp = new Button();
            m_visio = new CheckBox();
            m_ppt = new CheckBox();
            m_excel = new CheckBox();
            m_winword = new CheckBox();
            m_line3 = new PictureBox();
            m_headline_3 = new Label();
            m_pic_3 = new PictureBox();
            m_tab_4 = new TabPage();
            m_addresses = new ToolStrip();
            m_space_add = new ToolStripButton();
            m_space_mod = new ToolStripButton();
            m_space_remove = new ToolStripButton();
            m_space_list = new ListView();
            m_addr_type = new ColumnHeader();
            m_addr_addr = new ColumnHeader();
            m_addr_cost = new ColumnHeader();
            m_desc_1 = new Label();
            m_line4 = new PictureBox();
            m_headline_4 = new Label();
            m_pic_4 = new PictureBox();
            m_tab_5 = new TabPage();
            m_desc_2 = new Label();
            m_adr_resolve_strip = new ToolStrip();
            m_resolution_up = new ToolStripButton();
            m_resolution_dn = new ToolStripButton();
            m_usd_list = new ListView();
            m_dom = new ColumnHeader();
            m_dom_type = new ColumnHeader();
            m_line5 = new PictureBox();
            m_headline_5 = new Label();
            m_pic_5 = new PictureBox();
            m_tab_6 = new TabPage();
            m_desc_3 = new Label();
            m_mts_in_strip = new ToolStrip();
            m_edit_1 = new ToolStripButton();
            m_delete1 = new ToolStripButton();
            m_mst_in_list = new ListView();
            m_from = new ColumnHeader();
            m_subject = new ColumnHeader();
            m_sent = new ColumnHeader();
            m_line6 = new PictureBox();
            m_headline_6 = new Label();
            m_pic_6 = new PictureBox();
            m_tab_7 = new TabPage();
            m_desc_4 = new Label();
            m_mts_out_strip = new ToolStrip();
            m_edit2 = new ToolStripButton();
            m_delete2 = new ToolStripButton();
            m_mts_out_list = new ListView();
            m_from2 = new ColumnHeader();
            m_subject2 = new ColumnHeader();
            m_sent2 = new ColumnHeader();
            m_line7 = new PictureBox();
            m_headline_7 = new Label();
            m_pic_7 = new PictureBox();
            m_ok = new Button();
            m_cancel = new Button();
            m_apply = new Button();
            toolStripButton4 = new ToolStripButton();
            toolStripButton5 = new ToolStripButton();
            toolStripButton6 = new ToolStripButton();
            m_help = new Button();
            iList = new ImageList(components);
            m_tab.SuspendLayout();
            m_tab_1.SuspendLayout();
            ((ISupportInitialize)m_line1).BeginInit();
            ((ISupportInitialize)m_pic_1).BeginInit();
            m_tab_2.SuspendLayout();
            ((ISupportInitialize)m_line2).BeginInit();
            ((ISupportInitialize)m_pic_2).BeginInit();
            m_tab_3.SuspendLayout();
            m_label_xls.SuspendLayout();
            m_label_doc.SuspendLayout();
            m_label_rtf.SuspendLayout();
            m_label_group_convapps.SuspendLayout();
            ((ISupportInitialize)m_line3).BeginInit();
            ((ISupportInitialize)m_pic_3).BeginInit();
            m_tab_4.SuspendLayout();
            m_addresses.SuspendLayout();
            ((ISupportInitialize)m_line4).BeginInit();
            ((ISupportInitialize)m_pic_4).BeginInit();
            m_tab_5.SuspendLayout();
            m_adr_resolve_strip.SuspendLayout();
            ((ISupportInitialize)m_line5).BeginInit();
            ((ISupportInitialize)m_pic_5).BeginInit();
            m_tab_6.SuspendLayout();
            m_mts_in_strip.SuspendLayout();
            ((ISupportInitialize)m_line6).BeginInit();
            ((ISupportInitialize)m_pic_6).BeginInit();
            m_tab_7.SuspendLayout();
            m_mts_out_strip.SuspendLayout();
            ((ISupportInitialize)m_line7).BeginInit();
            ((ISupportInitialize)m_pic_7).BeginInit();
            this.SuspendLayout();
            // 
            // m_tab
            // 
            resources.ApplyResources(m_tab, "m_tab");
            m_tab.Controls.Add(m_tab_1);
            m_tab.Controls.Add(m_tab_2);
            m_tab.Controls.Add(m_tab_3);
            m_tab.Controls.Add(m_tab_4);
            m_tab.Controls.Add(m_tab_5);
            m_tab.Controls.Add(m_tab_6);
            m_tab.Controls.Add(m_tab_7);
            m_tab.Multiline = true;
            m_tab.Name = "m_tab";
            m_tab.SelectedIndex = 0;
            m_tab.SizeMode = TabSizeMode.FillToRight;
            // 
            // m_tab_1
            // 
            resources.ApplyResources(m_tab_1, "m_tab_1");
            m_tab_1.Controls.Add(m_cus);
            m_tab_1.Controls.Add(m_cut);
            m_tab_1.Controls.Add(m_bag);
            m_tab_1.Controls.Add(m_coc);
            m_tab_1.Controls.Add(m_pro);
            m_tab_1.Controls.Add(m_pri);
            m_tab_1.Controls.Add(m_cfo);
            m_tab_1.Controls.Add(m_cfi);
            m_tab_1.Controls.Add(m_pom);
            m_tab_1.Controls.Add(m_label_cus);
            m_tab_1.Controls.Add(m_brs_pro);
            m_tab_1.Controls.Add(m_brs_pri);
            m_tab_1.Controls.Add(m_brs_cfo);
            m_tab_1.Controls.Add(m_brs_cfi);
            m_tab_1.Controls.Add(m_brs_pom);
            m_tab_1.Controls.Add(m_label_cut);
            m_tab_1.Controls.Add(m_label_bag);
            m_tab_1.Controls.Add(m_label_coc);
            m_tab_1.Controls.Add(m_label_pro);
            m_tab_1.Controls.Add(m_label_pri);
            m_tab_1.Controls.Add(m_label_cfo);
            m_tab_1.Controls.Add(m_label_cfi);
            m_tab_1.Controls.Add(m_label_pom);
            m_tab_1.Controls.Add(m_line1);
            m_tab_1.Controls.Add(m_headline_1);
            m_tab_1.Controls.Add(m_pic_1);
            m_tab_1.Name = "m_tab_1";
            m_tab_1.UseVisualStyleBackColor = true;
            // 
            // m_cus
            // 
            resources.ApplyResources(m_cus, "m_cus");
            m_cus.DefaultIndex = 0;
            m_cus.EmptyIndex = 0;
            m_cus.MaxEntries = 0;
            m_cus.MaximumSize = new Size(500, 22);
            m_cus.MinimumSize = new Size(40, 23);
            m_cus.Name = "m_cus";
            m_cus.ReadOnly = false;
            m_cus.Short = false;
            m_cus.OnModified += new EventHandler(OnSelChange);
            // 
            // m_cut
            // 
            resources.ApplyResources(m_cut, "m_cut");
            m_cut.DefaultIndex = 0;
            m_cut.EmptyIndex = 0;
            m_cut.MaxEntries = 0;
            m_cut.MaximumSize = new Size(500, 22);
            m_cut.MinimumSize = new Size(40, 23);
            m_cut.Name = "m_cut";
            m_cut.ReadOnly = false;
            m_cut.Short = false;
            m_cut.OnModified += new EventHandler(OnSelChange);
            // 
            // m_bag
            // 
            resources.ApplyResources(m_bag, "m_bag");
            m_bag.DefaultIndex = 0;
            m_bag.EmptyIndex = 0;
            m_bag.MaxEntries = 0;
            m_bag.MaximumSize = new Size(500, 22);
            m_bag.MinimumSize = new Size(40, 23);
            m_bag.Name = "m_bag";
            m_bag.ReadOnly = false;
            m_bag.Short = false;
            m_bag.OnModified += new EventHandler(OnSelChange);
            // 
            // m_coc
            // 
            resources.ApplyResources(m_coc, "m_coc");
            m_coc.DefaultIndex = 0;
            m_coc.EmptyIndex = 0;
            m_coc.MaxEntries = 0;
            m_coc.MaximumSize = new Size(500, 22);
            m_coc.MinimumSize = new Size(40, 23);
            m_coc.Name = "m_coc";
            m_coc.ReadOnly = false;
            m_coc.Short = false;
            m_coc.OnModified += new EventHandler(OnSelChange);
            // 
            // m_pro
            // 
            resources.ApplyResources(m_pro, "m_pro");
            m_pro.DefaultIndex = 0;
            m_pro.EmptyIndex = 0;
            m_pro.MaxEntries = 0;
            m_pro.MaximumSize = new Size(500, 22);
            m_pro.MinimumSize = new Size(40, 23);
            m_pro.Name = "m_pro";
            m_pro.ReadOnly = false;
            m_pro.Short = false;
            m_pro.OnModified += new EventHandler(OnSelChange);
            // 
            // m_pri
            // 
            resources.ApplyResources(m_pri, "m_pri");
            m_pri.DefaultIndex = 0;
            m_pri.EmptyIndex = 0;
            m_pri.MaxEntries = 0;
            m_pri.MaximumSize = new Size(500, 22);
            m_pri.MinimumSize = new Size(40, 23);
            m_pri.Name = "m_pri";
            m_pri.ReadOnly = false;
            m_pri.Short = false;
            m_pri.OnModified += new EventHandler(OnSelChange);
            // 
            // m_cfo
            // 
            resources.ApplyResources(m_cfo, "m_cfo");
            m_cfo.DefaultIndex = 0;
            m_cfo.EmptyIndex = 0;
            m_cfo.MaxEntries = 0;
            m_cfo.MaximumSize = new Size(500, 22);
            m_cfo.MinimumSize = new Size(40, 23);
            m_cfo.Name = "m_cfo";
            m_cfo.ReadOnly = false;
            m_cfo.Short = false;
            m_cfo.OnModified += new EventHandler(OnSelChange);
            // 
            // m_cfi
            // 
            resources.ApplyResources(m_cfi, "m_cfi");
            m_cfi.DefaultIndex = 0;
            m_cfi.EmptyIndex = 0;
            m_cfi.MaxEntries = 0;
            m_cfi.MaximumSize = new Size(500, 22);
            m_cfi.MinimumSize = new Size(40, 23);
            m_cfi.Name = "m_cfi";
            m_cfi.ReadOnly = false;
            m_cfi.Short = false;
            m_cfi.OnModified += new EventHandler(OnSelChange);
            // 
            // m_pom
            // 
            resources.ApplyResources(m_pom, "m_pom");
            m_pom.DefaultIndex = 0;
            m_pom.EmptyIndex = 0;
            m_pom.MaxEntries = 0;
            m_pom.MaximumSize = new Size(500, 22);
            m_pom.MinimumSize = new Size(40, 23);
            m_pom.Name = "m_pom";
            m_pom.ReadOnly = false;
            m_pom.Short = false;
            m_pom.OnModified += new EventHandler(OnSelChange);
            // 
            // m_label_cus
            // 
            resources.ApplyResources(m_label_cus, "m_label_cus");
            m_label_cus.Name = "m_label_cus";
            // 
            // m_brs_pro
            // 
            resources.ApplyResources(m_brs_pro, "m_brs_pro");
            m_brs_pro.Name = "m_brs_pro";
            m_brs_pro.UseVisualStyleBackColor = true;
            m_brs_pro.Click += new EventHandler(OnBrsPRO);
            // 
            // m_brs_pri
            // 
            resources.ApplyResources(m_brs_pri, "m_brs_pri");
            m_brs_pri.Name = "m_brs_pri";
            m_brs_pri.UseVisualStyleBackColor = true;
            m_brs_pri.Click += new EventHandler(OnBrsPRI);
            // 
            // m_brs_cfo
            // 
            resources.ApplyResources(m_brs_cfo, "m_brs_cfo");
            m_brs_cfo.Name = "m_brs_cfo";
            m_brs_cfo.UseVisualStyleBackColor = true;
            m_brs_cfo.Click += new EventHandler(OnBrsCFO);
            // 
            // m_brs_cfi
            // 
            resources.ApplyResources(m_brs_cfi, "m_brs_cfi");
            m_brs_cfi.Name = "m_brs_cfi";
            m_brs_cfi.UseVisualStyleBackColor = true;
            m_brs_cfi.Click += new EventHandler(OnBrsCFI);
            // 
            // m_brs_pom
            // 
            resources.ApplyResources(m_brs_pom, "m_brs_pom");
            m_brs_pom.Name = "m_brs_pom";
            m_brs_pom.UseVisualStyleBackColor = true;
            m_brs_pom.Click += new EventHandler(OnBrsPOM);
            // 
            // m_label_cut
            // 
            resources.ApplyResources(m_label_cut, "m_label_cut");
            m_label_cut.Name = "m_label_cut";
            // 
            // m_label_bag
            // 
            resources.ApplyResources(m_label_bag, "m_label_bag");
            m_label_bag.Name = "m_label_bag";
            // 
            // m_label_coc
            // 
            resources.ApplyResources(m_label_coc, "m_label_coc");
            m_label_coc.Name = "m_label_coc";
            // 
            // m_label_pro
            // 
            resources.ApplyResources(m_label_pro, "m_label_pro");
            m_label_pro.Name = "m_label_pro";
            // 
            // m_label_pri
            // 
            resources.ApplyResources(m_label_pri, "m_label_pri");
            m_label_pri.Name = "m_label_pri";
            // 
            // m_label_cfo
            // 
            resources.ApplyResources(m_label_cfo, "m_label_cfo");
            m_label_cfo.Name = "m_label_cfo";
            // 
            // m_label_cfi
            // 
            resources.ApplyResources(m_label_cfi, "m_label_cfi");
            m_label_cfi.Name = "m_label_cfi";
            // 
            // m_label_pom
            // 
            resources.ApplyResources(m_label_pom, "m_label_pom");
            m_label_pom.Name = "m_label_pom";
            // 
            // m_line1
            // 
            resources.ApplyResources(m_line1, "m_line1");
            m_line1.Image = Properties.Resources.line;
            m_line1.Name = "m_line1";
            m_line1.TabStop = false;
            // 
            // m_headline_1
            // 
            resources.ApplyResources(m_headline_1, "m_headline_1");
            m_headline_1.Name = "m_headline_1";
            // 
            // m_pic_1
            // 
            resources.ApplyResources(m_pic_1, "m_pic_1");
            m_pic_1.Image = Properties.Resources.Connector_FAX;
            m_pic_1.Name = "m_pic_1";
            m_pic_1.TabStop = false;
            // 
            // m_tab_2
            // 
            resources.ApplyResources(m_tab_2, "m_tab_2");
            m_tab_2.Controls.Add(m_label_aus);
            m_tab_2.Controls.Add(m_aus);
            m_tab_2.Controls.Add(m_aur);
            m_tab_2.Controls.Add(m_label_aur);
            m_tab_2.Controls.Add(m_stp);
            m_tab_2.Controls.Add(m_dpr);
            m_tab_2.Controls.Add(m_nps);
            m_tab_2.Controls.Add(m_fup);
            m_tab_2.Controls.Add(m_fun);
            m_tab_2.Controls.Add(m_fsn);
            m_tab_2.Controls.Add(m_label_stp);
            m_tab_2.Controls.Add(m_label_dpr);
            m_tab_2.Controls.Add(m_label_nps);
            m_tab_2.Controls.Add(m_label_fup);
            m_tab_2.Controls.Add(m_label_fun);
            m_tab_2.Controls.Add(m_label_fsn);
            m_tab_2.Controls.Add(m_line2);
            m_tab_2.Controls.Add(m_headline_2);
            m_tab_2.Controls.Add(m_pic_2);
            m_tab_2.Name = "m_tab_2";
            m_tab_2.UseVisualStyleBackColor = true;
            // 
            // m_label_aus
            // 
            resources.ApplyResources(m_label_aus, "m_label_aus");
            m_label_aus.Name = "m_label_aus";
            // 
            // m_aus
            // 
            resources.ApplyResources(m_aus, "m_aus");
            m_aus.DefaultIndex = 0;
            m_aus.EmptyIndex = 0;
            m_aus.MaxEntries = 0;
            m_aus.MaximumSize = new Size(500, 22);
            m_aus.MinimumSize = new Size(40, 23);
            m_aus.Name = "m_aus";
            m_aus.ReadOnly = false;
            m_aus.Short = false;
            m_aus.OnModified += new EventHandler(OnSelChange);
            // 
            // m_aur
            // 
            resources.ApplyResources(m_aur, "m_aur");
            m_aur.DefaultIndex = 0;
            m_aur.EmptyIndex = 0;
            m_aur.MaxEntries = 0;
            m_aur.MaximumSize = new Size(500, 22);
            m_aur.MinimumSize = new Size(40, 23);
            m_aur.Name = "m_aur";
            m_aur.ReadOnly = false;
            m_aur.Short = false;
            m_aur.OnModified += new EventHandler(OnSelChange);
            // 
            // m_label_aur
            // 
            resources.ApplyResources(m_label_aur, "m_label_aur");
            m_label_aur.Name = "m_label_aur";
            // 
            // m_stp
            // 
            resources.ApplyResources(m_stp, "m_stp");
            m_stp.DefaultIndex = 0;
            m_stp.EmptyIndex = 0;
            m_stp.MaxEntries = 0;
            m_stp.MaximumSize = new Size(500, 22);
            m_stp.MinimumSize = new Size(40, 23);
            m_stp.Name = "m_stp";
            m_stp.ReadOnly = false;
            m_stp.Short = false;
            m_stp.OnModified += new EventHandler(OnSelChange);
            // 
            // m_dpr
            // 
            resources.ApplyResources(m_dpr, "m_dpr");
            m_dpr.DefaultIndex = 0;
            m_dpr.EmptyIndex = 0;
            m_dpr.MaxEntries = 0;
            m_dpr.MaximumSize = new Size(500, 22);
            m_dpr.MinimumSize = new Size(40, 23);
            m_dpr.Name = "m_dpr";
            m_dpr.ReadOnly = false;
            m_dpr.Short = false;
            m_dpr.OnModified += new EventHandler(OnSelChange);
            // 
            // m_nps
            // 
            resources.ApplyResources(m_nps, "m_nps");
            m_nps.DefaultIndex = 0;
            m_nps.EmptyIndex = 0;
            m_nps.MaxEntries = 0;
            m_nps.MaximumSize = new Size(500, 22);
            m_nps.MinimumSize = new Size(40, 23);
            m_nps.Name = "m_nps";
            m_nps.ReadOnly = false;
            m_nps.Short = false;
            m_nps.OnModified += new EventHandler(OnSelChange);
            // 
            // m_fup
            // 
            resources.ApplyResources(m_fup, "m_fup");
            m_fup.Name = "m_fup";
            m_fup.UseSystemPasswordChar = true;
            m_fup.Leave += new EventHandler(OnKillFocusFUP);
            m_fup.Enter += new EventHandler(OnSetFocusFUP);
            // 
            // m_fun
            // 
            resources.ApplyResources(m_fun, "m_fun");
            m_fun.DefaultIndex = 0;
            m_fun.EmptyIndex = 0;
            m_fun.MaxEntries = 0;
            m_fun.MaximumSize = new Size(500, 22);
            m_fun.MinimumSize = new Size(40, 23);
            m_fun.Name = "m_fun";
            m_fun.ReadOnly = false;
            m_fun.Short = false;
            m_fun.OnModified += new EventHandler(OnSelChange);
            // 
            // m_fsn
            // 
            resources.ApplyResources(m_fsn, "m_fsn");
            m_fsn.DefaultIndex = 0;
            m_fsn.EmptyIndex = 0;
            m_fsn.MaxEntries = 0;
            m_fsn.MaximumSize = new Size(500, 22);
            m_fsn.MinimumSize = new Size(40, 23);
            m_fsn.Name = "m_fsn";
            m_fsn.ReadOnly = false;
            m_fsn.Short = false;
            m_fsn.OnModified += new EventHandler(OnSelChange);
            // 
            // m_label_stp
            // 
            resources.ApplyResources(m_label_stp, "m_label_stp");
            m_label_stp.Name = "m_label_stp";
            // 
            // m_label_dpr
            // 
            resources.ApplyResources(m_label_dpr, "m_label_dpr");
            m_label_dpr.Name = "m_label_dpr";
            // 
            // m_label_nps
            // 
            resources.ApplyResources(m_label_nps, "m_label_nps");
            m_label_nps.Name = "m_label_nps";
            // 
            // m_label_fup
            // 
            resources.ApplyResources(m_label_fup, "m_label_fup");
            m_label_fup.Name = "m_label_fup";
            // 
            // m_label_fun
            // 
            resources.ApplyResources(m_label_fun, "m_label_fun");
            m_label_fun.Name = "m_label_fun";
            // 
            // m_label_fsn
            // 
            resources.ApplyResources(m_label_fsn, "m_label_fsn");
            m_label_fsn.Name = "m_label_fsn";
            // 
            // m_line2
            // 
            resources.ApplyResources(m_line2, "m_line2");
            m_line2.Image = Properties.Resources.line;
            m_line2.Name = "m_line2";
            m_line2.TabStop = false;
            // 
            // m_headline_2
            // 
            resources.ApplyResources(m_headline_2, "m_headline_2");
            m_headline_2.Name = "m_headline_2";
            // 
            // m_pic_2
            // 
            resources.ApplyResources(m_pic_2, "m_pic_2");
            m_pic_2.Image = Properties.Resources.Connector_FAX;
            m_pic_2.Name = "m_pic_2";
            m_pic_2.TabStop = false;
            // 
            // m_tab_3
            // 
            resources.ApplyResources(m_tab_3, "m_tab_3");
            m_tab_3.Controls.Add(m_label_xls);
            m_tab_3.Controls.Add(m_label_doc);
            m_tab_3.Controls.Add(m_label_rtf);
            m_tab_3.Controls.Add(m_label_group_convapps);
            m_tab_3.Controls.Add(m_line3);
            m_tab_3.Controls.Add(m_headline_3);
            m_tab_3.Controls.Add(m_pic_3);
            m_tab_3.Name = "m_tab_3";
            m_tab_3.UseVisualStyleBackColor = true;
            // 
            // m_label_xls
            // 
            resources.ApplyResources(m_label_xls, "m_label_xls");
            m_label_xls.Controls.Add(m_xls_qvp);
            m_label_xls.Controls.Add(m_xls_excel);
            m_label_xls.Name = "m_label_xls";
            m_label_xls.TabStop = false;
            // 
            // m_xls_qvp
            // 
            resources.ApplyResources(m_xls_qvp, "m_xls_qvp");
            m_xls_qvp.Name = "m_xls_qvp";
            m_xls_qvp.UseVisualStyleBackColor = true;
            m_xls_qvp.Click += new EventHandler(OnCheckBoxChange);
            // 
            // m_xls_excel
            // 
            resources.ApplyResources(m_xls_excel, "m_xls_excel");
            m_xls_excel.Name = "m_xls_excel";
            m_xls_excel.UseVisualStyleBackColor = true;
            m_xls_excel.Click += new EventHandler(OnCheckBoxChange);
            // 
            // m_label_doc
            // 
            resources.ApplyResources(m_label_doc, "m_label_doc");
            m_label_doc.Controls.Add(m_doc_qvp);
            m_label_doc.Controls.Add(m_doc_word);
            m_label_doc.Name = "m_label_doc";
            m_label_doc.TabStop = false;
            // 
            // m_doc_qvp
            // 
            resources.ApplyResources(m_doc_qvp, "m_doc_qvp");
            m_doc_qvp.Name = "m_doc_qvp";
            m_doc_qvp.UseVisualStyleBackColor = true;
            m_doc_qvp.Click += new EventHandler(OnCheckBoxChange);
            // 
            // m_doc_word
            // 
            resources.ApplyResources(m_doc_word, "m_doc_word");
            m_doc_word.Name = "m_doc_word";
            m_doc_word.UseVisualStyleBackColor = true;
            m_doc_word.Click += new EventHandler(OnCheckBoxChange);
            // 
            // m_label_rtf
            // 
            resources.ApplyResources(m_label_rtf, "m_label_rtf");
            m_label_rtf.Controls.Add(m_rtf_qvp);
            m_label_rtf.Controls.Add(m_rtf_word);
            m_label_rtf.Controls.Add(m_rtf_intern);
            m_label_rtf.Name = "m_label_rtf";
            m_label_rtf.TabStop = false;
            // 
            // m_rtf_qvp
            // 
            resources.ApplyResources(m_rtf_qvp, "m_rtf_qvp");
            m_rtf_qvp.Name = "m_rtf_qvp";
            m_rtf_qvp.UseVisualStyleBackColor = true;
            m_rtf_qvp.Click += new EventHandler(OnCheckBoxChange);
            // 
            // m_rtf_word
            // 
            resources.ApplyResources(m_rtf_word, "m_rtf_word");
            m_rtf_word.Name = "m_rtf_word";
            m_rtf_word.UseVisualStyleBackColor = true;
            m_rtf_word.Click += new EventHandler(OnCheckBoxChange);
            // 
            // m_rtf_intern
            // 
            resources.ApplyResources(m_rtf_intern, "m_rtf_intern");
            m_rtf_intern.Name = "m_rtf_intern";
            m_rtf_intern.UseVisualStyleBackColor = true;
            m_rtf_intern.Click += new EventHandler(OnCheckBoxChange);
            // 
            // m_label_group_convapps
            // 
            resources.ApplyResources(m_label_group_convapps, "m_label_group_convapps");
            m_label_group_convapps.Controls.Add(m_adobe);
            m_label_group_convapps.Controls.Add(m_qvp);
            m_label_group_convapps.Controls.Add(m_label_adobe);
            m_label_group_convapps.Controls.Add(m_brs_adobe);
            m_label_group_convapps.Controls.Add(m_label_qvp);
            m_label_group_convapps.Controls.Add(m_brs_qvp);
            m_label_group_convapps.Controls.Add(m_visio);
            m_label_group_convapps.Controls.Add(m_ppt);
            m_label_group_convapps.Controls.Add(m_excel);
            m_label_group_convapps.Controls.Add(m_winword);
            m_label_group_convapps.Name = "m_label_group_convapps";
            m_label_group_convapps.TabStop = false;
            // 
            // m_adobe
            // 
            resources.ApplyResources(m_adobe, "m_adobe");
            m_adobe.DefaultIndex = 0;
            m_adobe.EmptyIndex = 0;
            m_adobe.MaxEntries = 0;
            m_adobe.MaximumSize = new Size(500, 22);
            m_adobe.MinimumSize = new Size(40, 23);
            m_adobe.Name = "m_adobe";
            m_adobe.ReadOnly = false;
            m_adobe.Short = false;
            m_adobe.OnModified += new EventHandler(OnSelChange);
            // 
            // m_qvp
            // 
            resources.ApplyResources(m_qvp, "m_qvp");
            m_qvp.DefaultIndex = 0;
            m_qvp.EmptyIndex = 0;
            m_qvp.MaxEntries = 0;
            m_qvp.MaximumSize = new Size(500, 22);
            m_qvp.MinimumSize = new Size(40, 23);
            m_qvp.Name = "m_qvp";
            m_qvp.ReadOnly = false;
            m_qvp.Short = false;
            m_qvp.OnModified += new EventHandler(OnSelChange);
            // 
            // m_label_adobe
            // 
            resources.ApplyResources(m_label_adobe, "m_label_adobe");
            m_label_adobe.Name = "m_label_adobe";
            // 
            // m_brs_adobe
            // 
            resources.ApplyResources(m_brs_adobe, "m_brs_adobe");
            m_brs_adobe.Name = "m_brs_adobe";
            m_brs_adobe.UseVisualStyleBackColor = true;
            m_brs_adobe.Click += new EventHandler(OnBrsAdobe);
            // 
            // m_label_qvp
            // 
            resources.ApplyResources(m_label_qvp, "m_label_qvp");
            m_label_qvp.Name = "m_label_qvp";
            // 
            // m_brs_qvp
            // 
            resources.ApplyResources(m_brs_qvp, "m_brs_qvp");
            m_brs_qvp.Name = "m_brs_qvp";
            m_brs_qvp.UseVisualStyleBackColor = true;
            m_brs_qvp.Click += new EventHandler(OnBrsQVP);
            // 
            // m_visio
            // 
            resources.ApplyResources(m_visio, "m_visio");
            m_visio.Name = "m_visio";
            m_visio.UseVisualStyleBackColor = true;
            m_visio.Click += new EventHandler(OnCheckBoxChange);
            // 
            // m_ppt
            // 
            resources.ApplyResources(m_ppt, "m_ppt");
            m_ppt.Name = "m_ppt";
            m_ppt.UseVisualStyleBackColor = true;
            m_ppt.Click += new EventHandler(OnCheckBoxChange);
            // 
            // m_excel
            // 
            resources.ApplyResources(m_excel, "m_excel");
            m_excel.Name = "m_excel";
            m_excel.UseVisualStyleBackColor = true;
            m_excel.Click += new EventHandler(OnCheckBoxChange);
            // 
            // m_winword
            // 
            resources.ApplyResources(m_winword, "m_winword");
            m_winword.Name = "m_winword";
            m_winword.UseVisualStyleBackColor = true;
            m_winword.Click += new EventHandler(OnCheckBoxChange);
            // 
            // m_line3
            // 
            resources.ApplyResources(m_line3, "m_line3");
            m_line3.Image = Properties.Resources.line;
            m_line3.Name = "m_line3";
            m_line3.TabStop = false;
            // 
            // m_headline_3
            // 
            resources.ApplyResources(m_headline_3, "m_headline_3");
            m_headline_3.Name = "m_headline_3";
            // 
            // m_pic_3
            // 
            resources.ApplyResources(m_pic_3, "m_pic_3");
            m_pic_3.Image = Properties.Resources.Connector_FAX;
            m_pic_3.Name = "m_pic_3";
            m_pic_3.TabStop = false;
            // 
            // m_tab_4
            // 
            resources.ApplyResources(m_tab_4, "m_tab_4");
            m_tab_4.Controls.Add(m_addresses);
            m_tab_4.Controls.Add(m_space_list);
            m_tab_4.Controls.Add(m_desc_1);
            m_tab_4.Controls.Add(m_line4);
            m_tab_4.Controls.Add(m_headline_4);
            m_tab_4.Controls.Add(m_pic_4);
            m_tab_4.Name = "m_tab_4";
            m_tab_4.UseVisualStyleBackColor = true;
            // 
            // m_addresses
            // 
            resources.ApplyResources(m_addresses, "m_addresses");
            m_addresses.BackColor = Color.Transparent;
            m_addresses.CanOverflow = false;
            m_addresses.GripMargin = new Padding(0);
            m_addresses.GripStyle = ToolStripGripStyle.Hidden;
            m_addresses.Items.AddRange(new ToolStripItem[] { m_space_add, m_space_mod, m_space_remove });
            m_addresses.Name = "m_addresses";
            m_addresses.RenderMode = ToolStripRenderMode.Professional;
            // 
            // m_space_add
            // 
            resources.ApplyResources(m_space_add, "m_space_add");
            m_space_add.Name = "m_space_add";
            m_space_add.Click += new EventHandler(OnAddAddress);
            // 
            // m_space_mod
            // 
            resources.ApplyResources(m_space_mod, "m_space_mod");
            m_space_mod.Name = "m_space_mod";
            m_space_mod.Click += new EventHandler(OnEditAddress);
            // 
            // m_space_remove
            // 
            resources.ApplyResources(m_space_remove, "m_space_remove");
            m_space_remove.Name = "m_space_remove";
            m_space_remove.Click += new EventHandler(OnRemoveAddress);
            // 
            // m_space_list
            // 
            resources.ApplyResources(m_space_list, "m_space_list");
            m_space_list.Columns.AddRange(new ColumnHeader[] { m_addr_type, m_addr_addr, m_addr_cost });
            m_space_list.FullRowSelect = true;
            m_space_list.HideSelection = false;
            m_space_list.Name = "m_space_list";
            m_space_list.UseCompatibleStateImageBehavior = false;
            m_space_list.View = View.Details;
            m_space_list.DoubleClick += new EventHandler(OnDoubleClick);
            // 
            // m_addr_type, m_addr_addr, m_addr_cost
            // 
            resources.ApplyResources(m_addr_type, "m_addr_type");
            resources.ApplyResources(m_addr_addr, "m_addr_addr");
            resources.ApplyResources(m_addr_cost, "m_addr_cost");
            // 
            // m_desc_1
            // 
            resources.ApplyResources(m_desc_1, "m_desc_1");
            m_desc_1.Name = "m_desc_1";
            // 
            // m_line4
            // 
            resources.ApplyResources(m_line4, "m_line4");
            m_line4.Image = Properties.Resources.line;
            m_line4.Name = "m_line4";
            m_line4.TabStop = false;
            // 
            // m_headline_4
            // 
            resources.ApplyResources(m_headline_4, "m_headline_4");
            m_headline_4.Name = "m_headline_4";
            // 
            // m_pic_4
            // 
            resources.ApplyResources(m_pic_4, "m_pic_4");
            m_pic_4.Image = Properties.Resources.Connector_FAX;
            m_pic_4.Name = "m_pic_4";
            m_pic_4.TabStop = false;
            // 
            // m_tab_5
            // 
            resources.ApplyResources(m_tab_5, "m_tab_5");
            m_tab_5.Controls.Add(m_desc_2);
            m_tab_5.Controls.Add(m_adr_resolve_strip);
            m_tab_5.Controls.Add(m_usd_list);
            m_tab_5.Controls.Add(m_line5);
            m_tab_5.Controls.Add(m_headline_5);
            m_tab_5.Controls.Add(m_pic_5);
            m_tab_5.Name = "m_tab_5";
            m_tab_5.UseVisualStyleBackColor = true;
            // 
            // m_desc_2
            // 
            resources.ApplyResources(m_desc_2, "m_desc_2");
            m_desc_2.Name = "m_desc_2";
            // 
            // m_adr_resolve_strip
            // 
            resources.ApplyResources(m_adr_resolve_strip, "m_adr_resolve_strip");
            m_adr_resolve_strip.BackColor = Color.Transparent;
            m_adr_resolve_strip.GripStyle = ToolStripGripStyle.Hidden;
            m_adr_resolve_strip.Items.AddRange(new ToolStripItem[] { m_resolution_up, m_resolution_dn });
            m_adr_resolve_strip.Name = "m_adr_resolve_strip";
            m_adr_resolve_strip.RenderMode = ToolStripRenderMode.Professional;
            // 
            // m_resolution_up
            // 
            resources.ApplyResources(m_resolution_up, "m_resolution_up");
            m_resolution_up.Name = "m_resolution_up";
            m_resolution_up.Click += new EventHandler(OnDomainUp);
            // 
            // m_resolution_dn
            // 
            resources.ApplyResources(m_resolution_dn, "m_resolution_dn");
            m_resolution_dn.Name = "m_resolution_dn";
            m_resolution_dn.Click += new EventHandler(OnDomainDown);
            // 
            // m_usd_list
            // 
            resources.ApplyResources(m_usd_list, "m_usd_list");
            m_usd_list.CheckBoxes = true;
            m_usd_list.Columns.AddRange(new ColumnHeader[] { m_dom, m_dom_type });
            m_usd_list.FullRowSelect = true;
            m_usd_list.HideSelection = false;
            m_usd_list.MultiSelect = false;
            m_usd_list.Name = "m_usd_list";
            m_usd_list.UseCompatibleStateImageBehavior = false;
            m_usd_list.View = View.Details;
            // 
            // m_dom, m_dom_type
            // 
            resources.ApplyResources(m_dom, "m_dom");
            resources.ApplyResources(m_dom_type, "m_dom_type");
            // 
            // m_line5
            // 
            resources.ApplyResources(m_line5, "m_line5");
            m_line5.Image = Properties.Resources.line;
            m_line5.Name = "m_line5";
            m_line5.TabStop = false;
            // 
            // m_headline_5
            // 
            resources.ApplyResources(m_headline_5, "m_headline_5");
            m_headline_5.Name = "m_headline_5";
            // 
            // m_pic_5
            // 
            resources.ApplyResources(m_pic_5, "m_pic_5");
            m_pic_5.Image = Properties.Resources.Connector_FAX;
            m_pic_5.Name = "m_pic_5";
            m_pic_5.TabStop = false;
            // 
            // m_tab_6
            // 
            resources.ApplyResources(m_tab_6, "m_tab_6");
            m_tab_6.Controls.Add(m_desc_3);
            m_tab_6.Controls.Add(m_mts_in_strip);
            m_tab_6.Controls.Add(m_mst_in_list);
            m_tab_6.Controls.Add(m_line6);
            m_tab_6.Controls.Add(m_headline_6);
            m_tab_6.Controls.Add(m_pic_6);
            m_tab_6.Name = "m_tab_6";
            m_tab_6.UseVisualStyleBackColor = true;
            // 
            // m_desc_3
            // 
            resources.ApplyResources(m_desc_3, "m_desc_3");
            m_desc_3.Name = "m_desc_3";
            // 
            // m_mts_in_strip
            // 
            resources.ApplyResources(m_mts_in_strip, "m_mts_in_strip");
            m_mts_in_strip.BackColor = Color.Transparent;
            m_mts_in_strip.GripStyle = ToolStripGripStyle.Hidden;
            m_mts_in_strip.Items.AddRange(new ToolStripItem[] { m_edit_1, m_delete1 });
            m_mts_in_strip.Name = "m_mts_in_strip";
            m_mts_in_strip.RenderMode = ToolStripRenderMode.Professional;
            // 
            // m_edit_1
            // 
            resources.ApplyResources(m_edit_1, "m_edit_1");
            m_edit_1.Name = "m_edit_1";
            // 
            // m_delete1
            // 
            resources.ApplyResources(m_delete1, "m_delete1");
            m_delete1.Name = "m_delete1";
            // 
            // m_mst_in_list
            // 
            resources.ApplyResources(m_mst_in_list, "m_mst_in_list");
            m_mst_in_list.Columns.AddRange(new ColumnHeader[] { m_from, m_subject, m_sent });
            m_mst_in_list.Name = "m_mst_in_list";
            m_mst_in_list.UseCompatibleStateImageBehavior = false;
            m_mst_in_list.View = View.Details;
            // 
            // m_from, m_subject, m_sent
            // 
            resources.ApplyResources(m_from, "m_from");
            resources.ApplyResources(m_subject, "m_subject");
            resources.ApplyResources(m_sent, "m_sent");
            // 
            // m_line6
            // 
            resources.ApplyResources(m_line6, "m_line6");
            m_line6.Image = Properties.Resources.line;
            m_line6.Name = "m_line6";
            m_line6.TabStop = false;
            // 
            // m_headline_6
            // 
            resources.ApplyResources(m_headline_6, "m_headline_6");
            m_headline_6.Name = "m_headline_6";
            // 
            // m_pic_6
            // 
            resources.ApplyResources(m_pic_6, "m_pic_6");
            m_pic_6.Image = Properties.Resources.Connector_FAX;
            m_pic_6.Name = "m_pic_6";
            m_pic_6.TabStop = false;
            // 
            // m_tab_7
            // 
            resources.ApplyResources(m_tab_7, "m_tab_7");
            m_tab_7.Controls.Add(m_desc_4);
            m_tab_7.Controls.Add(m_mts_out_strip);
            m_tab_7.Controls.Add(m_mts_out_list);
            m_tab_7.Controls.Add(m_line7);
            m_tab_7.Controls.Add(m_headline_7);
            m_tab_7.Controls.Add(m_pic_7);
            m_tab_7.Name = "m_tab_7";
            m_tab_7.UseVisualStyleBackColor = true;
            // 
            // m_desc_4
            // 
            resources.ApplyResources(m_desc_4, "m_desc_4");
            m_desc_4.Name = "m_desc_4";
            // 
            // m_mts_out_strip
            // 
            resources.ApplyResources(m_mts_out_strip, "m_mts_out_strip");
            m_mts_out_strip.BackColor = Color.Transparent;
            m_mts_out_strip.CanOverflow = false;
            m_mts_out_strip.GripStyle = ToolStripGripStyle.Hidden;
            m_mts_out_strip.Items.AddRange(new ToolStripItem[] { m_edit2, m_delete2 });
            m_mts_out_strip.Name = "m_mts_out_strip";
            m_mts_out_strip.RenderMode = ToolStripRenderMode.Professional;
            // 
            // m_edit2
            // 
            resources.ApplyResources(m_edit2, "m_edit2");
            m_edit2.Name = "m_edit2";
            // 
            // m_delete2
            // 
            resources.ApplyResources(m_delete2, "m_delete2");
            m_delete2.Name = "m_delete2";
            // 
            // m_mts_out_list
            // 
            resources.ApplyResources(m_mts_out_list, "m_mts_out_list");
            m_mts_out_list.Columns.AddRange(new ColumnHeader[] { m_from2, m_subject2, m_sent2 });
            m_mts_out_list.Name = "m_mts_out_list";
            m_mts_out_list.UseCompatibleStateImageBehavior = false;
            m_mts_out_list.View = View.Details;
            // 
            // m_from2, m_subject2, m_sent2
            // 
            resources.ApplyResources(m_from2, "m_from2");
            resources.ApplyResources(m_subject2, "m_subject2");
            resources.ApplyResources(m_sent2, "m_sent2");
            // 
            // m_line7
            // 
            resources.ApplyResources(m_line7, "m_line7");
            m_line7.Image = Properties.Resources.line;
            m_line7.Name = "m_line7";
            m_line7.TabStop = false;
            // 
            // m_headline_7
            // 
            resources.ApplyResources(m_headline_7, "m_headline_7");
            m_headline_7.Name = "m_headline_7";
            // 
            // m_pic_7
            // 
            resources.ApplyResources(m_pic_7, "m_pic_7");
            m_pic_7.Image = Properties.Resources.Connector_FAX;
            m_pic_7.Name = "m_pic_7";
            m_pic_7.TabStop = false;
            // 
            // m_ok
            // 
            resources.ApplyResources(m_ok, "m_ok");
            m_ok.Name = "m_ok";
            m_ok.UseVisualStyleBackColor = true;
            m_ok.Click += new EventHandler(OnOK);
            // 
            // m_cancel
            // 
            resources.ApplyResources(m_cancel, "m_cancel");
            m_cancel.Name = "m_cancel";
            m_cancel.UseVisualStyleBackColor = true;
            m_cancel.Click += new EventHandler(OnCancel);
            // 
            // m_apply
            // 
            resources.ApplyResources(m_apply, "m_apply");
            m_apply.Name = "m_apply";
            m_apply.UseVisualStyleBackColor = true;
            m_apply.Click += new EventHandler(OnApply);
            // 
            // toolStripButton4
            // 
            resources.ApplyResources(toolStripButton4, "toolStripButton4");
            toolStripButton4.Name = "toolStripButton4";
            // 
            // toolStripButton5
            // 
            resources.ApplyResources(toolStripButton5, "toolStripButton5");
            toolStripButton5.Name = "toolStripButton5";
            // 
            // toolStripButton6
            // 
            resources.ApplyResources(toolStripButton6, "toolStripButton6");
            toolStripButton6.Name = "toolStripButton6";
            // 
            // m_help
            // 
            resources.ApplyResources(m_help, "m_help");
            m_help.Name = "m_help";
            m_help.UseVisualStyleBackColor = true;
            m_help.Click += new EventHandler(OnHelp);
            // 
            // iList
            // 
            iList.ImageStream = (ImageListStreamer)resources.GetObject("iList.ImageStream");
            iList.TransparentColor = Color.Fuchsia;
            iList.Images.SetKeyName(0, "Add.PNG");
            iList.Images.SetKeyName(1, "Edit.PNG");
            iList.Images.SetKeyName(2, "remove.png");
            iList.Images.SetKeyName(3, "ArrowUpSmall.PNG");
            iList.Images.SetKeyName(4, "ArrowDnSmall.PNG");
            iList.Images.SetKeyName(5, "DomainSmall.PNG");
            iList.Images.SetKeyName(6, "quest.png");
            // 
            // FaxConnector
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(m_help);
            this.Controls.Add(m_apply);
            this.Controls.Add(m_cancel);
            this.Controls.Add(m_ok);
            this.Controls.Add(m_tab);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FaxConnector";
            this.SizeGripStyle = SizeGripStyle.Hide;
            m_tab.ResumeLayout(false);
            m_tab_1.ResumeLayout(false);
            m_tab_1.PerformLayout();
            ((ISupportInitialize)m_line1).EndInit();
            ((ISupportInitialize)m_pic_1).EndInit();
            m_tab_2.ResumeLayout(false);
            m_tab_2.PerformLayout();
            ((ISupportInitialize)m_line2).EndInit();
            ((ISupportInitialize)m_pic_2).EndInit();
            m_tab_3.ResumeLayout(false);
            m_tab_3.PerformLayout();
            m_label_xls.ResumeLayout(false);
            m_label_xls.PerformLayout();
            m_label_doc.ResumeLayout(false);
            m_label_doc.PerformLayout();
            m_label_rtf.ResumeLayout(false);
            m_label_rtf.PerformLayout();
            m_label_group_convapps.ResumeLayout(false);
            m_label_group_convapps.PerformLayout();
            ((ISupportInitialize)m_line3).EndInit();
            ((ISupportInitialize)m_pic_3).EndInit();
            m_tab_4.ResumeLayout(false);
            m_tab_4.PerformLayout();
            m_addresses.ResumeLayout(false);
            m_addresses.PerformLayout();
            ((ISupportInitialize)m_line4).EndInit();
            ((ISupportInitialize)m_pic_4).EndInit();
            m_tab_5.ResumeLayout(false);
            m_tab_5.PerformLayout();
            m_adr_resolve_strip.ResumeLayout(false);
            m_adr_resolve_strip.PerformLayout();
            ((ISupportInitialize)m_line5).EndInit();
            ((ISupportInitialize)m_pic_5).EndInit();
            m_tab_6.ResumeLayout(false);
            m_tab_6.PerformLayout();
            m_mts_in_strip.ResumeLayout(false);
            m_mts_in_strip.PerformLayout();
            ((ISupportInitialize)m_line6).EndInit();
            ((ISupportInitialize)m_pic_6).EndInit();
            m_tab_7.ResumeLayout(false);
            m_tab_7.PerformLayout();
            m_mts_out_strip.ResumeLayout(false);
            m_mts_out_strip.PerformLayout();
            ((ISupportInitialize)m_line7).EndInit();
            ((ISupportInitialize)m_pic_7).EndInit();
            this.ResumeLayout(false);
        }
    }
}
