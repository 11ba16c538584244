namespace Microsoft.ManagementConsole.OfficeMaster
{
    partial class BCSConnector
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BCSConnector));
            this.m_tab = new System.Windows.Forms.TabControl();
            this.m_tab_1 = new System.Windows.Forms.TabPage();
            this.m_omg = new fenrilin.SnapInCombobox();
            this.m_brs_omg = new System.Windows.Forms.Button();
            this.m_label_omg = new System.Windows.Forms.Label();
            this.m_psm = new fenrilin.SnapInCombobox();
            this.m_pim = new fenrilin.SnapInCombobox();
            this.m_uir = new fenrilin.SnapInCombobox();
            this.m_label_uir = new System.Windows.Forms.Label();
            this.m_coc = new fenrilin.SnapInCombobox();
            this.m_pro = new fenrilin.SnapInCombobox();
            this.m_pri = new fenrilin.SnapInCombobox();
            this.m_cfo = new fenrilin.SnapInCombobox();
            this.m_cfi = new fenrilin.SnapInCombobox();
            this.m_pom = new fenrilin.SnapInCombobox();
            this.m_brs_pro = new System.Windows.Forms.Button();
            this.m_brs_pri = new System.Windows.Forms.Button();
            this.m_brs_cfo = new System.Windows.Forms.Button();
            this.m_brs_cfi = new System.Windows.Forms.Button();
            this.m_brs_pom = new System.Windows.Forms.Button();
            this.m_label_coc = new System.Windows.Forms.Label();
            this.m_label_pro = new System.Windows.Forms.Label();
            this.m_label_pri = new System.Windows.Forms.Label();
            this.m_label_cfo = new System.Windows.Forms.Label();
            this.m_label_cfi = new System.Windows.Forms.Label();
            this.m_label_pom = new System.Windows.Forms.Label();
            this.m_line1 = new System.Windows.Forms.PictureBox();
            this.m_headline_1 = new System.Windows.Forms.Label();
            this.m_pic_1 = new System.Windows.Forms.PictureBox();
            this.m_tab_2 = new System.Windows.Forms.TabPage();
            this.m_label_eip = new System.Windows.Forms.Label();
            this.m_label_crd_1 = new System.Windows.Forms.Label();
            this.m_crd_1 = new System.Windows.Forms.TextBox();
            this.m_brs_crd = new System.Windows.Forms.Button();
            this.m_label_nlm = new System.Windows.Forms.Label();
            this.m_label_crd_0 = new System.Windows.Forms.Label();
            this.m_tls_4 = new System.Windows.Forms.CheckBox();
            this.m_tls_2 = new System.Windows.Forms.CheckBox();
            this.m_tls_3 = new System.Windows.Forms.CheckBox();
            this.m_tls_1 = new System.Windows.Forms.CheckBox();
            this.m_label_tls = new System.Windows.Forms.Label();
            this.m_server_2007 = new System.Windows.Forms.RadioButton();
            this.m_label_shd = new System.Windows.Forms.Label();
            this.m_brs_msx = new System.Windows.Forms.Button();
            this.m_server_2003 = new System.Windows.Forms.RadioButton();
            this.m_label_auth = new System.Windows.Forms.Label();
            this.m_label_prt = new System.Windows.Forms.Label();
            this.m_label_msx = new System.Windows.Forms.Label();
            this.m_line2 = new System.Windows.Forms.PictureBox();
            this.m_headline_2 = new System.Windows.Forms.Label();
            this.m_pic_2 = new System.Windows.Forms.PictureBox();
            this.m_eip = new fenrilin.SnapInCombobox();
            this.m_nlm = new fenrilin.SnapInCombobox();
            this.m_crd_0 = new fenrilin.SnapInCombobox();
            this.m_shd = new fenrilin.SnapInCombobox();
            this.m_prt = new fenrilin.SnapInCombobox();
            this.m_msx = new fenrilin.SnapInCombobox();
            this.m_tab_2a = new System.Windows.Forms.TabPage();
            this.m_label_mau = new System.Windows.Forms.Label();
            this.m_mau = new fenrilin.SnapInCombobox();
            this.m_get_tid = new System.Windows.Forms.Button();
            this.m_label_tid = new System.Windows.Forms.Label();
            this.m_tid = new fenrilin.SnapInCombobox();
            this.m_equ = new System.Windows.Forms.CheckBox();
            this.m_brs_lca = new System.Windows.Forms.Button();
            this.m_label_lca = new System.Windows.Forms.Label();
            this.m_label_minutes = new System.Windows.Forms.Label();
            this.m_label_epi = new System.Windows.Forms.Label();
            this.m_epi = new System.Windows.Forms.NumericUpDown();
            this.m_label_eac = new System.Windows.Forms.Label();
            this.m_eac = new System.Windows.Forms.CheckBox();
            this.m_label_mailbox_transfer = new System.Windows.Forms.Label();
            this.m_brs_tac = new System.Windows.Forms.Button();
            this.m_label_tac = new System.Windows.Forms.Label();
            this.m_label_local_cas = new System.Windows.Forms.Label();
            this.m_label_lcu2 = new System.Windows.Forms.Label();
            this.m_lcu_2 = new System.Windows.Forms.TextBox();
            this.m_brs_lcu = new System.Windows.Forms.Button();
            this.m_label_lcu_1 = new System.Windows.Forms.Label();
            this.m_label_ewd_2 = new System.Windows.Forms.Label();
            this.m_ewd_2 = new System.Windows.Forms.TextBox();
            this.m_brs_ewd = new System.Windows.Forms.Button();
            this.m_label_ewd_1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_headline_6 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.m_lca = new fenrilin.SnapInCombobox();
            this.m_tac = new fenrilin.SnapInCombobox();
            this.m_lcu_1 = new fenrilin.SnapInCombobox();
            this.m_ewd_1 = new fenrilin.SnapInCombobox();
            this.m_tab_3 = new System.Windows.Forms.TabPage();
            this.m_ipm = new fenrilin.SnapInCombobox();
            this.m_ipm_label_2 = new System.Windows.Forms.Label();
            this.m_ipm_label = new System.Windows.Forms.Label();
            this.m_ipm_2 = new System.Windows.Forms.NumericUpDown();
            this.m_ipm_1 = new System.Windows.Forms.Button();
            this.m_ump_2_1 = new System.Windows.Forms.ComboBox();
            this.m_ump_1_1 = new System.Windows.Forms.ComboBox();
            this.m_hour_3 = new System.Windows.Forms.Label();
            this.m_hour_2 = new System.Windows.Forms.Label();
            this.m_hour_1 = new System.Windows.Forms.Label();
            this.m_ump_3_1 = new System.Windows.Forms.DateTimePicker();
            this.m_ump_2_2 = new System.Windows.Forms.DateTimePicker();
            this.m_ump_1_2 = new System.Windows.Forms.DateTimePicker();
            this.m_ump_3 = new System.Windows.Forms.RadioButton();
            this.m_ump_2 = new System.Windows.Forms.RadioButton();
            this.m_ump_1 = new System.Windows.Forms.RadioButton();
            this.m_label_repl = new System.Windows.Forms.Label();
            this.m_brs_pfs = new System.Windows.Forms.Button();
            this.m_pfs = new System.Windows.Forms.CheckBox();
            this.m_mcp = new System.Windows.Forms.CheckBox();
            this.m_mca = new System.Windows.Forms.CheckBox();
            this.m_label_ump = new System.Windows.Forms.Label();
            this.m_line3 = new System.Windows.Forms.PictureBox();
            this.m_headline_3 = new System.Windows.Forms.Label();
            this.m_pic_3 = new System.Windows.Forms.PictureBox();
            this.m_pfs_1 = new fenrilin.SnapInCombobox();
            this.m_ump = new fenrilin.SnapInCombobox();
            this.m_tab_4 = new System.Windows.Forms.TabPage();
            this.m_uis = new System.Windows.Forms.CheckBox();
            this.m_addresses = new System.Windows.Forms.ToolStrip();
            this.m_space_add = new System.Windows.Forms.ToolStripButton();
            this.m_space_mod = new System.Windows.Forms.ToolStripButton();
            this.m_space_remove = new System.Windows.Forms.ToolStripButton();
            this.m_tdm_list = new System.Windows.Forms.ListView();
            this.m_addr_type = new System.Windows.Forms.ColumnHeader();
            this.m_addr_addr = new System.Windows.Forms.ColumnHeader();
            this.m_desc_1 = new System.Windows.Forms.Label();
            this.m_line4 = new System.Windows.Forms.PictureBox();
            this.m_headline_4 = new System.Windows.Forms.Label();
            this.m_pic_4 = new System.Windows.Forms.PictureBox();
            this.m_tab_5 = new System.Windows.Forms.TabPage();
            this.m_swj = new System.Windows.Forms.CheckBox();
            this.m_wait_panel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar2 = new System.Windows.Forms.ProgressBar();
            this.m_ugc = new System.Windows.Forms.CheckBox();
            this.m_desc_2 = new System.Windows.Forms.Label();
            this.m_usd_list = new System.Windows.Forms.ListView();
            this.m_dom = new System.Windows.Forms.ColumnHeader();
            this.m_dom_type = new System.Windows.Forms.ColumnHeader();
            this.m_adr_resolve_strip = new System.Windows.Forms.ToolStrip();
            this.m_add_domain = new System.Windows.Forms.ToolStripButton();
            this.m_remove_domain = new System.Windows.Forms.ToolStripButton();
            this.m_resolution_up = new System.Windows.Forms.ToolStripButton();
            this.m_resolution_dn = new System.Windows.Forms.ToolStripButton();
            this.m_line5 = new System.Windows.Forms.PictureBox();
            this.m_headline_5 = new System.Windows.Forms.Label();
            this.m_pic_5 = new System.Windows.Forms.PictureBox();
            this.iList = new System.Windows.Forms.ImageList(this.components);
            this.m_ok = new System.Windows.Forms.Button();
            this.m_cancel = new System.Windows.Forms.Button();
            this.m_apply = new System.Windows.Forms.Button();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
            this.m_help = new System.Windows.Forms.Button();
            this.m_search_text = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.m_tab.SuspendLayout();
            this.m_tab_1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_line1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pic_1)).BeginInit();
            this.m_tab_2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_line2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pic_2)).BeginInit();
            this.m_tab_2a.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_epi)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.m_tab_3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_ipm_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_line3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pic_3)).BeginInit();
            this.m_tab_4.SuspendLayout();
            this.m_addresses.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_line4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pic_4)).BeginInit();
            this.m_tab_5.SuspendLayout();
            this.m_wait_panel.SuspendLayout();
            this.m_adr_resolve_strip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_line5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pic_5)).BeginInit();
            this.SuspendLayout();
            // 
            // m_tab
            // 
            resources.ApplyResources(this.m_tab, "m_tab");
            this.m_tab.Controls.Add(this.m_tab_1);
            this.m_tab.Controls.Add(this.m_tab_2);
            this.m_tab.Controls.Add(this.m_tab_2a);
            this.m_tab.Controls.Add(this.m_tab_3);
            this.m_tab.Controls.Add(this.m_tab_4);
            this.m_tab.Controls.Add(this.m_tab_5);
            this.m_tab.Multiline = true;
            this.m_tab.Name = "m_tab";
            this.m_tab.SelectedIndex = 0;
            this.m_tab.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
            this.m_tab.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            // 
            // m_tab_1
            // 
            resources.ApplyResources(this.m_tab_1, "m_tab_1");
            this.m_tab_1.Controls.Add(this.m_omg);
            this.m_tab_1.Controls.Add(this.m_brs_omg);
            this.m_tab_1.Controls.Add(this.m_label_omg);
            this.m_tab_1.Controls.Add(this.m_psm);
            this.m_tab_1.Controls.Add(this.m_pim);
            this.m_tab_1.Controls.Add(this.m_uir);
            this.m_tab_1.Controls.Add(this.m_label_uir);
            this.m_tab_1.Controls.Add(this.m_coc);
            this.m_tab_1.Controls.Add(this.m_pro);
            this.m_tab_1.Controls.Add(this.m_pri);
            this.m_tab_1.Controls.Add(this.m_cfo);
            this.m_tab_1.Controls.Add(this.m_cfi);
            this.m_tab_1.Controls.Add(this.m_pom);
            this.m_tab_1.Controls.Add(this.m_brs_pro);
            this.m_tab_1.Controls.Add(this.m_brs_pri);
            this.m_tab_1.Controls.Add(this.m_brs_cfo);
            this.m_tab_1.Controls.Add(this.m_brs_cfi);
            this.m_tab_1.Controls.Add(this.m_brs_pom);
            this.m_tab_1.Controls.Add(this.m_label_coc);
            this.m_tab_1.Controls.Add(this.m_label_pro);
            this.m_tab_1.Controls.Add(this.m_label_pri);
            this.m_tab_1.Controls.Add(this.m_label_cfo);
            this.m_tab_1.Controls.Add(this.m_label_cfi);
            this.m_tab_1.Controls.Add(this.m_label_pom);
            this.m_tab_1.Controls.Add(this.m_line1);
            this.m_tab_1.Controls.Add(this.m_headline_1);
            this.m_tab_1.Controls.Add(this.m_pic_1);
            this.m_tab_1.Name = "m_tab_1";
            this.m_tab_1.UseVisualStyleBackColor = true;
            // 
            // m_omg
            // 
            resources.ApplyResources(this.m_omg, "m_omg");
            this.m_omg.DefaultIndex = 0;
            this.m_omg.EmptyIndex = 0;
            this.m_omg.MaxEntries = 0;
            this.m_omg.Name = "m_omg";
            this.m_omg.ReadOnly = false;
            this.m_omg.Short = false;
            this.m_omg.OnModified += new System.EventHandler(this.OnSelChange);
            // 
            // m_brs_omg
            // 
            resources.ApplyResources(this.m_brs_omg, "m_brs_omg");
            this.m_brs_omg.Name = "m_brs_omg";
            this.m_brs_omg.UseVisualStyleBackColor = true;
            this.m_brs_omg.Click += new System.EventHandler(this.OnBrowseOMG);
            // 
            // m_label_omg
            // 
            resources.ApplyResources(this.m_label_omg, "m_label_omg");
            this.m_label_omg.Name = "m_label_omg";
            // 
            // m_psm
            // 
            resources.ApplyResources(this.m_psm, "m_psm");
            this.m_psm.DefaultIndex = 0;
            this.m_psm.EmptyIndex = 0;
            this.m_psm.MaxEntries = 0;
            this.m_psm.Name = "m_psm";
            this.m_psm.ReadOnly = false;
            this.m_psm.Short = false;
            this.m_psm.OnModified += new System.EventHandler(this.OnSelChange);
            // 
            // m_pim
            // 
            resources.ApplyResources(this.m_pim, "m_pim");
            this.m_pim.DefaultIndex = 0;
            this.m_pim.EmptyIndex = 0;
            this.m_pim.MaxEntries = 0;
            this.m_pim.Name = "m_pim";
            this.m_pim.ReadOnly = false;
            this.m_pim.Short = false;
            this.m_pim.OnModified += new System.EventHandler(this.OnSelChange);
            // 
            // m_uir
            // 
            resources.ApplyResources(this.m_uir, "m_uir");
            this.m_uir.DefaultIndex = 0;
            this.m_uir.EmptyIndex = 0;
            this.m_uir.MaxEntries = 0;
            this.m_uir.Name = "m_uir";
            this.m_uir.ReadOnly = false;
            this.m_uir.Short = false;
            this.m_uir.OnModified += new System.EventHandler(this.OnSelChange);
            // 
            // m_label_uir
            // 
            resources.ApplyResources(this.m_label_uir, "m_label_uir");
            this.m_label_uir.Name = "m_label_uir";
            // 
            // m_coc
            // 
            resources.ApplyResources(this.m_coc, "m_coc");
            this.m_coc.DefaultIndex = 0;
            this.m_coc.EmptyIndex = 0;
            this.m_coc.MaxEntries = 0;
            this.m_coc.Name = "m_coc";
            this.m_coc.ReadOnly = false;
            this.m_coc.Short = false;
            this.m_coc.OnModified += new System.EventHandler(this.OnSelChange);
            // 
            // m_pro
            // 
            resources.ApplyResources(this.m_pro, "m_pro");
            this.m_pro.DefaultIndex = 0;
            this.m_pro.EmptyIndex = 0;
            this.m_pro.MaxEntries = 0;
            this.m_pro.Name = "m_pro";
            this.m_pro.ReadOnly = false;
            this.m_pro.Short = false;
            this.m_pro.OnModified += new System.EventHandler(this.OnSelChange);
            // 
            // m_pri
            // 
            resources.ApplyResources(this.m_pri, "m_pri");
            this.m_pri.DefaultIndex = 0;
            this.m_pri.EmptyIndex = 0;
            this.m_pri.MaxEntries = 0;
            this.m_pri.Name = "m_pri";
            this.m_pri.ReadOnly = false;
            this.m_pri.Short = false;
            this.m_pri.OnModified += new System.EventHandler(this.OnSelChange);
            // 
            // m_cfo
            // 
            resources.ApplyResources(this.m_cfo, "m_cfo");
            this.m_cfo.DefaultIndex = 0;
            this.m_cfo.EmptyIndex = 0;
            this.m_cfo.MaxEntries = 0;
            this.m_cfo.Name = "m_cfo";
            this.m_cfo.ReadOnly = false;
            this.m_cfo.Short = false;
            this.m_cfo.OnModified += new System.EventHandler(this.OnSelChange);
            // 
            // m_cfi
            // 
            resources.ApplyResources(this.m_cfi, "m_cfi");
            this.m_cfi.DefaultIndex = 0;
            this.m_cfi.EmptyIndex = 0;
            this.m_cfi.MaxEntries = 0;
            this.m_cfi.Name = "m_cfi";
            this.m_cfi.ReadOnly = false;
            this.m_cfi.Short = false;
            this.m_cfi.OnModified += new System.EventHandler(this.OnSelChange);
            // 
            // m_pom
            // 
            resources.ApplyResources(this.m_pom, "m_pom");
            this.m_pom.DefaultIndex = 0;
            this.m_pom.EmptyIndex = 0;
            this.m_pom.MaxEntries = 0;
            this.m_pom.Name = "m_pom";
            this.m_pom.ReadOnly = false;
            this.m_pom.Short = false;
            this.m_pom.OnModified += new System.EventHandler(this.OnSelChange);
            this.m_pom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            // 
            // m_brs_pro
            // 
            resources.ApplyResources(this.m_brs_pro, "m_brs_pro");
            this.m_brs_pro.Name = "m_brs_pro";
            this.m_brs_pro.UseVisualStyleBackColor = true;
            this.m_brs_pro.Click += new System.EventHandler(this.OnBrsPRO);
            // 
            // m_brs_pri
            // 
            resources.ApplyResources(this.m_brs_pri, "m_brs_pri");
            this.m_brs_pri.Name = "m_brs_pri";
            this.m_brs_pri.UseVisualStyleBackColor = true;
            this.m_brs_pri.Click += new System.EventHandler(this.OnBrsPRI);
            // 
            // m_brs_cfo
            // 
            resources.ApplyResources(this.m_brs_cfo, "m_brs_cfo");
            this.m_brs_cfo.Name = "m_brs_cfo";
            this.m_brs_cfo.UseVisualStyleBackColor = true;
            this.m_brs_cfo.Click += new System.EventHandler(this.OnBrsCFO);
            // 
            // m_brs_cfi
            // 
            resources.ApplyResources(this.m_brs_cfi, "m_brs_cfi");
            this.m_brs_cfi.Name = "m_brs_cfi";
            this.m_brs_cfi.UseVisualStyleBackColor = true;
            this.m_brs_cfi.Click += new System.EventHandler(this.OnBrsCFI);
            // 
            // m_brs_pom
            // 
            resources.ApplyResources(this.m_brs_pom, "m_brs_pom");
            this.m_brs_pom.Name = "m_brs_pom";
            this.m_brs_pom.UseVisualStyleBackColor = true;
            this.m_brs_pom.Click += new System.EventHandler(this.OnBrsPOM);
            // 
            // m_label_coc
            // 
            resources.ApplyResources(this.m_label_coc, "m_label_coc");
            this.m_label_coc.Name = "m_label_coc";
            // 
            // m_label_pro
            // 
            resources.ApplyResources(this.m_label_pro, "m_label_pro");
            this.m_label_pro.Name = "m_label_pro";
            // 
            // m_label_pri
            // 
            resources.ApplyResources(this.m_label_pri, "m_label_pri");
            this.m_label_pri.Name = "m_label_pri";
            // 
            // m_label_cfo
            // 
            resources.ApplyResources(this.m_label_cfo, "m_label_cfo");
            this.m_label_cfo.Name = "m_label_cfo";
            // 
            // m_label_cfi
            // 
            resources.ApplyResources(this.m_label_cfi, "m_label_cfi");
            this.m_label_cfi.Name = "m_label_cfi";
            // 
            // m_label_pom
            // 
            resources.ApplyResources(this.m_label_pom, "m_label_pom");
            this.m_label_pom.Name = "m_label_pom";
            // 
            // m_line1
            // 
            resources.ApplyResources(this.m_line1, "m_line1");
            this.m_line1.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
            this.m_line1.Name = "m_line1";
            this.m_line1.TabStop = false;
            // 
            // m_headline_1
            // 
            resources.ApplyResources(this.m_headline_1, "m_headline_1");
            this.m_headline_1.Name = "m_headline_1";
            // 
            // m_pic_1
            // 
            resources.ApplyResources(this.m_pic_1, "m_pic_1");
            this.m_pic_1.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_for_BCS;
            this.m_pic_1.Name = "m_pic_1";
            this.m_pic_1.TabStop = false;
            // 
            // m_tab_2
            // 
            resources.ApplyResources(this.m_tab_2, "m_tab_2");
            this.m_tab_2.Controls.Add(this.m_label_eip);
            this.m_tab_2.Controls.Add(this.m_label_crd_1);
            this.m_tab_2.Controls.Add(this.m_crd_1);
            this.m_tab_2.Controls.Add(this.m_brs_crd);
            this.m_tab_2.Controls.Add(this.m_label_nlm);
            this.m_tab_2.Controls.Add(this.m_label_crd_0);
            this.m_tab_2.Controls.Add(this.m_tls_4);
            this.m_tab_2.Controls.Add(this.m_tls_2);
            this.m_tab_2.Controls.Add(this.m_tls_3);
            this.m_tab_2.Controls.Add(this.m_tls_1);
            this.m_tab_2.Controls.Add(this.m_label_tls);
            this.m_tab_2.Controls.Add(this.m_server_2007);
            this.m_tab_2.Controls.Add(this.m_label_shd);
            this.m_tab_2.Controls.Add(this.m_brs_msx);
            this.m_tab_2.Controls.Add(this.m_server_2003);
            this.m_tab_2.Controls.Add(this.m_label_auth);
            this.m_tab_2.Controls.Add(this.m_label_prt);
            this.m_tab_2.Controls.Add(this.m_label_msx);
            this.m_tab_2.Controls.Add(this.m_line2);
            this.m_tab_2.Controls.Add(this.m_headline_2);
            this.m_tab_2.Controls.Add(this.m_pic_2);
            this.m_tab_2.Controls.Add(this.m_eip);
            this.m_tab_2.Controls.Add(this.m_nlm);
            this.m_tab_2.Controls.Add(this.m_crd_0);
            this.m_tab_2.Controls.Add(this.m_shd);
            this.m_tab_2.Controls.Add(this.m_prt);
            this.m_tab_2.Controls.Add(this.m_msx);
            this.m_tab_2.Name = "m_tab_2";
            this.m_tab_2.UseVisualStyleBackColor = true;
            // 
            // m_label_eip
            // 
            resources.ApplyResources(this.m_label_eip, "m_label_eip");
            this.m_label_eip.Name = "m_label_eip";
            // 
            // m_label_crd_1
            // 
            resources.ApplyResources(this.m_label_crd_1, "m_label_crd_1");
            this.m_label_crd_1.Name = "m_label_crd_1";
            // 
            // m_crd_1
            // 
            resources.ApplyResources(this.m_crd_1, "m_crd_1");
            this.m_crd_1.Name = "m_crd_1";
            this.m_crd_1.UseSystemPasswordChar = true;
            this.m_crd_1.TextChanged += new System.EventHandler(this.OnPasswordChanged);
            this.m_crd_1.Enter += new System.EventHandler(this.OnSetFocusPassword);
            this.m_crd_1.Leave += new System.EventHandler(this.OnKillFocusPassword);
            // 
            // m_brs_crd
            // 
            resources.ApplyResources(this.m_brs_crd, "m_brs_crd");
            this.m_brs_crd.Name = "m_brs_crd";
            this.m_brs_crd.UseVisualStyleBackColor = true;
            this.m_brs_crd.Click += new System.EventHandler(this.OnBrowseCRD);
            // 
            // m_label_nlm
            // 
            resources.ApplyResources(this.m_label_nlm, "m_label_nlm");
            this.m_label_nlm.Name = "m_label_nlm";
            // 
            // m_label_crd_0
            // 
            resources.ApplyResources(this.m_label_crd_0, "m_label_crd_0");
            this.m_label_crd_0.Name = "m_label_crd_0";
            // 
            // m_tls_4
            // 
            resources.ApplyResources(this.m_tls_4, "m_tls_4");
            this.m_tls_4.Name = "m_tls_4";
            this.m_tls_4.UseVisualStyleBackColor = true;
            this.m_tls_4.Click += new System.EventHandler(this.TLSChanged);
            // 
            // m_tls_2
            // 
            resources.ApplyResources(this.m_tls_2, "m_tls_2");
            this.m_tls_2.Name = "m_tls_2";
            this.m_tls_2.UseVisualStyleBackColor = true;
            this.m_tls_2.Click += new System.EventHandler(this.TLSChanged);
            // 
            // m_tls_3
            // 
            resources.ApplyResources(this.m_tls_3, "m_tls_3");
            this.m_tls_3.Name = "m_tls_3";
            this.m_tls_3.UseVisualStyleBackColor = true;
            this.m_tls_3.Click += new System.EventHandler(this.TLSChanged);
            // 
            // m_tls_1
            // 
            resources.ApplyResources(this.m_tls_1, "m_tls_1");
            this.m_tls_1.Name = "m_tls_1";
            this.m_tls_1.UseVisualStyleBackColor = true;
            this.m_tls_1.Click += new System.EventHandler(this.TLSChanged);
            // 
            // m_label_tls
            // 
            resources.ApplyResources(this.m_label_tls, "m_label_tls");
            this.m_label_tls.Name = "m_label_tls";
            // 
            // m_server_2007
            // 
            resources.ApplyResources(this.m_server_2007, "m_server_2007");
            this.m_server_2007.Name = "m_server_2007";
            this.m_server_2007.TabStop = true;
            this.m_server_2007.UseVisualStyleBackColor = true;
            this.m_server_2007.Click += new System.EventHandler(this.OnCheckBoxChange);
            // 
            // m_label_shd
            // 
            resources.ApplyResources(this.m_label_shd, "m_label_shd");
            this.m_label_shd.Name = "m_label_shd";
            // 
            // m_brs_msx
            // 
            resources.ApplyResources(this.m_brs_msx, "m_brs_msx");
            this.m_brs_msx.Name = "m_brs_msx";
            this.m_brs_msx.UseVisualStyleBackColor = true;
            this.m_brs_msx.Click += new System.EventHandler(this.OnBrsMSX);
            // 
            // m_server_2003
            // 
            resources.ApplyResources(this.m_server_2003, "m_server_2003");
            this.m_server_2003.Name = "m_server_2003";
            this.m_server_2003.TabStop = true;
            this.m_server_2003.UseVisualStyleBackColor = true;
            this.m_server_2003.Click += new System.EventHandler(this.OnCheckBoxChange);
            // 
            // m_label_auth
            // 
            resources.ApplyResources(this.m_label_auth, "m_label_auth");
            this.m_label_auth.Name = "m_label_auth";
            // 
            // m_label_prt
            // 
            resources.ApplyResources(this.m_label_prt, "m_label_prt");
            this.m_label_prt.Name = "m_label_prt";
            // 
            // m_label_msx
            // 
            resources.ApplyResources(this.m_label_msx, "m_label_msx");
            this.m_label_msx.Name = "m_label_msx";
            // 
            // m_line2
            // 
            resources.ApplyResources(this.m_line2, "m_line2");
            this.m_line2.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
            this.m_line2.Name = "m_line2";
            this.m_line2.TabStop = false;
            // 
            // m_headline_2
            // 
            resources.ApplyResources(this.m_headline_2, "m_headline_2");
            this.m_headline_2.Name = "m_headline_2";
            // 
            // m_pic_2
            // 
            resources.ApplyResources(this.m_pic_2, "m_pic_2");
            this.m_pic_2.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_for_BCS;
            this.m_pic_2.Name = "m_pic_2";
            this.m_pic_2.TabStop = false;
            // 
            // m_eip
            // 
            resources.ApplyResources(this.m_eip, "m_eip");
            this.m_eip.DefaultIndex = 0;
            this.m_eip.EmptyIndex = 0;
            this.m_eip.MaxEntries = 0;
            this.m_eip.Name = "m_eip";
            this.m_eip.ReadOnly = false;
            this.m_eip.Short = false;
            this.m_eip.OnModified += new System.EventHandler(this.OnSelChange);
            // 
            // m_nlm
            // 
            resources.ApplyResources(this.m_nlm, "m_nlm");
            this.m_nlm.DefaultIndex = 0;
            this.m_nlm.EmptyIndex = 0;
            this.m_nlm.MaxEntries = 0;
            this.m_nlm.Name = "m_nlm";
            this.m_nlm.ReadOnly = false;
            this.m_nlm.Short = false;
            this.m_nlm.OnModified += new System.EventHandler(this.OnSelChange);
            // 
            // m_crd_0
            // 
            resources.ApplyResources(this.m_crd_0, "m_crd_0");
            this.m_crd_0.DefaultIndex = 0;
            this.m_crd_0.EmptyIndex = 0;
            this.m_crd_0.MaxEntries = 0;
            this.m_crd_0.Name = "m_crd_0";
            this.m_crd_0.ReadOnly = false;
            this.m_crd_0.Short = false;
            this.m_crd_0.OnModified += new System.EventHandler(this.OnSelChange);
            // 
            // m_shd
            // 
            resources.ApplyResources(this.m_shd, "m_shd");
            this.m_shd.DefaultIndex = 0;
            this.m_shd.EmptyIndex = 0;
            this.m_shd.MaxEntries = 0;
            this.m_shd.Name = "m_shd";
            this.m_shd.ReadOnly = false;
            this.m_shd.Short = false;
            this.m_shd.OnModified += new System.EventHandler(this.OnSelChange);
            // 
            // m_prt
            // 
            resources.ApplyResources(this.m_prt, "m_prt");
            this.m_prt.DefaultIndex = 0;
            this.m_prt.EmptyIndex = 0;
            this.m_prt.MaxEntries = 0;
            this.m_prt.Name = "m_prt";
            this.m_prt.ReadOnly = false;
            this.m_prt.Short = false;
            this.m_prt.OnModified += new System.EventHandler(this.OnSelChange);
            // 
            // m_msx
            // 
            resources.ApplyResources(this.m_msx, "m_msx");
            this.m_msx.DefaultIndex = 0;
            this.m_msx.EmptyIndex = 0;
            this.m_msx.MaxEntries = 0;
            this.m_msx.Name = "m_msx";
            this.m_msx.ReadOnly = false;
            this.m_msx.Short = false;
            this.m_msx.OnModified += new System.EventHandler(this.OnSelChange);
            // 
            // m_tab_2a
            // 
            resources.ApplyResources(this.m_tab_2a, "m_tab_2a");
            this.m_tab_2a.Controls.Add(this.m_label_mau);
            this.m_tab_2a.Controls.Add(this.m_mau);
            this.m_tab_2a.Controls.Add(this.m_get_tid);
            this.m_tab_2a.Controls.Add(this.m_label_tid);
            this.m_tab_2a.Controls.Add(this.m_tid);
            this.m_tab_2a.Controls.Add(this.m_equ);
            this.m_tab_2a.Controls.Add(this.m_brs_lca);
            this.m_tab_2a.Controls.Add(this.m_label_lca);
            this.m_tab_2a.Controls.Add(this.m_label_minutes);
            this.m_tab_2a.Controls.Add(this.m_label_epi);
            this.m_tab_2a.Controls.Add(this.m_epi);
            this.m_tab_2a.Controls.Add(this.m_label_eac);
            this.m_tab_2a.Controls.Add(this.m_eac);
            this.m_tab_2a.Controls.Add(this.m_label_mailbox_transfer);
            this.m_tab_2a.Controls.Add(this.m_brs_tac);
            this.m_tab_2a.Controls.Add(this.m_label_tac);
            this.m_tab_2a.Controls.Add(this.m_label_local_cas);
            this.m_tab_2a.Controls.Add(this.m_label_lcu2);
            this.m_tab_2a.Controls.Add(this.m_lcu_2);
            this.m_tab_2a.Controls.Add(this.m_brs_lcu);
            this.m_tab_2a.Controls.Add(this.m_label_lcu_1);
            this.m_tab_2a.Controls.Add(this.m_label_ewd_2);
            this.m_tab_2a.Controls.Add(this.m_ewd_2);
            this.m_tab_2a.Controls.Add(this.m_brs_ewd);
            this.m_tab_2a.Controls.Add(this.m_label_ewd_1);
            this.m_tab_2a.Controls.Add(this.pictureBox1);
            this.m_tab_2a.Controls.Add(this.m_headline_6);
            this.m_tab_2a.Controls.Add(this.pictureBox2);
            this.m_tab_2a.Controls.Add(this.m_lca);
            this.m_tab_2a.Controls.Add(this.m_tac);
            this.m_tab_2a.Controls.Add(this.m_lcu_1);
            this.m_tab_2a.Controls.Add(this.m_ewd_1);
            this.m_tab_2a.Name = "m_tab_2a";
            this.m_tab_2a.UseVisualStyleBackColor = true;
            // 
            // m_label_mau
            // 
            resources.ApplyResources(this.m_label_mau, "m_label_mau");
            this.m_label_mau.Name = "m_label_mau";
            // 
            // m_mau
            // 
            resources.ApplyResources(this.m_mau, "m_mau");
            this.m_mau.DefaultIndex = 0;
            this.m_mau.EmptyIndex = 0;
            this.m_mau.MaxEntries = 0;
            this.m_mau.Name = "m_mau";
            this.m_mau.ReadOnly = false;
            this.m_mau.Short = false;
            this.m_mau.OnModified += new System.EventHandler(this.OnSelChange);
            // 
            // m_get_tid
            // 
            resources.ApplyResources(this.m_get_tid, "m_get_tid");
            this.m_get_tid.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.info;
            this.m_get_tid.Name = "m_get_tid";
            this.m_get_tid.UseVisualStyleBackColor = true;
            this.m_get_tid.Click += new System.EventHandler(this.OnGetTenantId);
            // 
            // m_label_tid
            // 
            resources.ApplyResources(this.m_label_tid, "m_label_tid");
            this.m_label_tid.Name = "m_label_tid";
            // 
            // m_tid
            // 
            resources.ApplyResources(this.m_tid, "m_tid");
            this.m_tid.DefaultIndex = 0;
            this.m_tid.EmptyIndex = 0;
            this.m_tid.MaxEntries = 0;
            this.m_tid.Name = "m_tid";
            this.m_tid.ReadOnly = false;
            this.m_tid.Short = false;
            this.m_tid.OnModified += new System.EventHandler(this.OnSelChange);
            // 
            // m_equ
            // 
            resources.ApplyResources(this.m_equ, "m_equ");
            this.m_equ.Name = "m_equ";
            this.m_equ.UseVisualStyleBackColor = true;
            this.m_equ.CheckedChanged += new System.EventHandler(this.OnChangeEQU);
            // 
            // m_brs_lca
            // 
            resources.ApplyResources(this.m_brs_lca, "m_brs_lca");
            this.m_brs_lca.Name = "m_brs_lca";
            this.m_brs_lca.UseVisualStyleBackColor = true;
            this.m_brs_lca.Click += new System.EventHandler(this.OnBrowseLca);
            // 
            // m_label_lca
            // 
            resources.ApplyResources(this.m_label_lca, "m_label_lca");
            this.m_label_lca.Name = "m_label_lca";
            // 
            // m_label_minutes
            // 
            resources.ApplyResources(this.m_label_minutes, "m_label_minutes");
            this.m_label_minutes.Name = "m_label_minutes";
            // 
            // m_label_epi
            // 
            resources.ApplyResources(this.m_label_epi, "m_label_epi");
            this.m_label_epi.Name = "m_label_epi";
            // 
            // m_epi
            // 
            resources.ApplyResources(this.m_epi, "m_epi");
            this.m_epi.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.m_epi.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_epi.Name = "m_epi";
            this.m_epi.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_epi.ValueChanged += new System.EventHandler(this.OnChangePollingInterval);
            // 
            // m_label_eac
            // 
            resources.ApplyResources(this.m_label_eac, "m_label_eac");
            this.m_label_eac.Name = "m_label_eac";
            // 
            // m_eac
            // 
            resources.ApplyResources(this.m_eac, "m_eac");
            this.m_eac.Name = "m_eac";
            this.m_eac.UseVisualStyleBackColor = true;
            this.m_eac.CheckedChanged += new System.EventHandler(this.OnChangeTransferMode);
            // 
            // m_label_mailbox_transfer
            // 
            resources.ApplyResources(this.m_label_mailbox_transfer, "m_label_mailbox_transfer");
            this.m_label_mailbox_transfer.Name = "m_label_mailbox_transfer";
            // 
            // m_brs_tac
            // 
            resources.ApplyResources(this.m_brs_tac, "m_brs_tac");
            this.m_brs_tac.Name = "m_brs_tac";
            this.m_brs_tac.UseVisualStyleBackColor = true;
            this.m_brs_tac.Click += new System.EventHandler(this.OnBrowseTac);
            // 
            // m_label_tac
            // 
            resources.ApplyResources(this.m_label_tac, "m_label_tac");
            this.m_label_tac.Name = "m_label_tac";
            // 
            // m_label_local_cas
            // 
            resources.ApplyResources(this.m_label_local_cas, "m_label_local_cas");
            this.m_label_local_cas.Name = "m_label_local_cas";
            // 
            // m_label_lcu2
            // 
            resources.ApplyResources(this.m_label_lcu2, "m_label_lcu2");
            this.m_label_lcu2.Name = "m_label_lcu2";
            // 
            // m_lcu_2
            // 
            resources.ApplyResources(this.m_lcu_2, "m_lcu_2");
            this.m_lcu_2.Name = "m_lcu_2";
            this.m_lcu_2.UseSystemPasswordChar = true;
            this.m_lcu_2.TextChanged += new System.EventHandler(this.OnChangeLcuPassword);
            this.m_lcu_2.Enter += new System.EventHandler(this.OnSetLCUPasswordFocus);
            this.m_lcu_2.Leave += new System.EventHandler(this.OnLostLCUPasswordFocus);
            // 
            // m_brs_lcu
            // 
            resources.ApplyResources(this.m_brs_lcu, "m_brs_lcu");
            this.m_brs_lcu.Name = "m_brs_lcu";
            this.m_brs_lcu.UseVisualStyleBackColor = true;
            this.m_brs_lcu.Click += new System.EventHandler(this.OnBrowseLcu);
            // 
            // m_label_lcu_1
            // 
            resources.ApplyResources(this.m_label_lcu_1, "m_label_lcu_1");
            this.m_label_lcu_1.Name = "m_label_lcu_1";
            // 
            // m_label_ewd_2
            // 
            resources.ApplyResources(this.m_label_ewd_2, "m_label_ewd_2");
            this.m_label_ewd_2.Name = "m_label_ewd_2";
            // 
            // m_ewd_2
            // 
            resources.ApplyResources(this.m_ewd_2, "m_ewd_2");
            this.m_ewd_2.Name = "m_ewd_2";
            this.m_ewd_2.UseSystemPasswordChar = true;
            this.m_ewd_2.TextChanged += new System.EventHandler(this.OnChangeEWDPassword);
            this.m_ewd_2.Enter += new System.EventHandler(this.OnSetCWDPasswordFocus);
            this.m_ewd_2.Leave += new System.EventHandler(this.OnLostCWDPasswordFocus);
            // 
            // m_brs_ewd
            // 
            resources.ApplyResources(this.m_brs_ewd, "m_brs_ewd");
            this.m_brs_ewd.Name = "m_brs_ewd";
            this.m_brs_ewd.UseVisualStyleBackColor = true;
            this.m_brs_ewd.Click += new System.EventHandler(this.OnBrowseEWD);
            // 
            // m_label_ewd_1
            // 
            resources.ApplyResources(this.m_label_ewd_1, "m_label_ewd_1");
            this.m_label_ewd_1.Name = "m_label_ewd_1";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // m_headline_6
            // 
            resources.ApplyResources(this.m_headline_6, "m_headline_6");
            this.m_headline_6.Name = "m_headline_6";
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_for_BCS;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // m_lca
            // 
            resources.ApplyResources(this.m_lca, "m_lca");
            this.m_lca.DefaultIndex = 0;
            this.m_lca.EmptyIndex = 0;
            this.m_lca.MaxEntries = 0;
            this.m_lca.Name = "m_lca";
            this.m_lca.ReadOnly = false;
            this.m_lca.Short = false;
            this.m_lca.OnModified += new System.EventHandler(this.OnSelChange);
            // 
            // m_tac
            // 
            resources.ApplyResources(this.m_tac, "m_tac");
            this.m_tac.DefaultIndex = 0;
            this.m_tac.EmptyIndex = 0;
            this.m_tac.MaxEntries = 0;
            this.m_tac.Name = "m_tac";
            this.m_tac.ReadOnly = false;
            this.m_tac.Short = false;
            this.m_tac.OnModified += new System.EventHandler(this.OnSelChange);
            // 
            // m_lcu_1
            // 
            resources.ApplyResources(this.m_lcu_1, "m_lcu_1");
            this.m_lcu_1.DefaultIndex = 0;
            this.m_lcu_1.EmptyIndex = 0;
            this.m_lcu_1.MaxEntries = 0;
            this.m_lcu_1.Name = "m_lcu_1";
            this.m_lcu_1.ReadOnly = false;
            this.m_lcu_1.Short = false;
            this.m_lcu_1.OnModified += new System.EventHandler(this.OnSelChange);
            // 
            // m_ewd_1
            // 
            resources.ApplyResources(this.m_ewd_1, "m_ewd_1");
            this.m_ewd_1.DefaultIndex = 0;
            this.m_ewd_1.EmptyIndex = 0;
            this.m_ewd_1.MaxEntries = 0;
            this.m_ewd_1.Name = "m_ewd_1";
            this.m_ewd_1.ReadOnly = false;
            this.m_ewd_1.Short = false;
            this.m_ewd_1.OnModified += new System.EventHandler(this.OnSelChange);
            // 
            // m_tab_3
            // 
            resources.ApplyResources(this.m_tab_3, "m_tab_3");
            this.m_tab_3.Controls.Add(this.m_ipm);
            this.m_tab_3.Controls.Add(this.m_ipm_label_2);
            this.m_tab_3.Controls.Add(this.m_ipm_label);
            this.m_tab_3.Controls.Add(this.m_ipm_2);
            this.m_tab_3.Controls.Add(this.m_ipm_1);
            this.m_tab_3.Controls.Add(this.m_ump_2_1);
            this.m_tab_3.Controls.Add(this.m_ump_1_1);
            this.m_tab_3.Controls.Add(this.m_hour_3);
            this.m_tab_3.Controls.Add(this.m_hour_2);
            this.m_tab_3.Controls.Add(this.m_hour_1);
            this.m_tab_3.Controls.Add(this.m_ump_3_1);
            this.m_tab_3.Controls.Add(this.m_ump_2_2);
            this.m_tab_3.Controls.Add(this.m_ump_1_2);
            this.m_tab_3.Controls.Add(this.m_ump_3);
            this.m_tab_3.Controls.Add(this.m_ump_2);
            this.m_tab_3.Controls.Add(this.m_ump_1);
            this.m_tab_3.Controls.Add(this.m_label_repl);
            this.m_tab_3.Controls.Add(this.m_brs_pfs);
            this.m_tab_3.Controls.Add(this.m_pfs);
            this.m_tab_3.Controls.Add(this.m_mcp);
            this.m_tab_3.Controls.Add(this.m_mca);
            this.m_tab_3.Controls.Add(this.m_label_ump);
            this.m_tab_3.Controls.Add(this.m_line3);
            this.m_tab_3.Controls.Add(this.m_headline_3);
            this.m_tab_3.Controls.Add(this.m_pic_3);
            this.m_tab_3.Controls.Add(this.m_pfs_1);
            this.m_tab_3.Controls.Add(this.m_ump);
            this.m_tab_3.Name = "m_tab_3";
            this.m_tab_3.UseVisualStyleBackColor = true;
            // 
            // m_ipm
            // 
            resources.ApplyResources(this.m_ipm, "m_ipm");
            this.m_ipm.DefaultIndex = 0;
            this.m_ipm.EmptyIndex = 0;
            this.m_ipm.MaxEntries = 0;
            this.m_ipm.Name = "m_ipm";
            this.m_ipm.ReadOnly = false;
            this.m_ipm.Short = false;
            this.m_ipm.OnModified += new System.EventHandler(this.OnIPMSelchange);
            // 
            // m_ipm_label_2
            // 
            resources.ApplyResources(this.m_ipm_label_2, "m_ipm_label_2");
            this.m_ipm_label_2.Name = "m_ipm_label_2";
            // 
            // m_ipm_label
            // 
            resources.ApplyResources(this.m_ipm_label, "m_ipm_label");
            this.m_ipm_label.Name = "m_ipm_label";
            // 
            // m_ipm_2
            // 
            resources.ApplyResources(this.m_ipm_2, "m_ipm_2");
            this.m_ipm_2.Name = "m_ipm_2";
            // 
            // m_ipm_1
            // 
            resources.ApplyResources(this.m_ipm_1, "m_ipm_1");
            this.m_ipm_1.Name = "m_ipm_1";
            this.m_ipm_1.UseVisualStyleBackColor = true;
            this.m_ipm_1.Click += new System.EventHandler(this.OnIPMMenu);
            // 
            // m_ump_2_1
            // 
            resources.ApplyResources(this.m_ump_2_1, "m_ump_2_1");
            this.m_ump_2_1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_ump_2_1.FormattingEnabled = true;
            this.m_ump_2_1.Name = "m_ump_2_1";
            this.m_ump_2_1.SelectionChangeCommitted += new System.EventHandler(this.OnSelChange);
            // 
            // m_ump_1_1
            // 
            resources.ApplyResources(this.m_ump_1_1, "m_ump_1_1");
            this.m_ump_1_1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_ump_1_1.FormattingEnabled = true;
            this.m_ump_1_1.Name = "m_ump_1_1";
            this.m_ump_1_1.SelectionChangeCommitted += new System.EventHandler(this.OnSelChange);
            // 
            // m_hour_3
            // 
            resources.ApplyResources(this.m_hour_3, "m_hour_3");
            this.m_hour_3.Name = "m_hour_3";
            // 
            // m_hour_2
            // 
            resources.ApplyResources(this.m_hour_2, "m_hour_2");
            this.m_hour_2.Name = "m_hour_2";
            // 
            // m_hour_1
            // 
            resources.ApplyResources(this.m_hour_1, "m_hour_1");
            this.m_hour_1.Name = "m_hour_1";
            // 
            // m_ump_3_1
            // 
            resources.ApplyResources(this.m_ump_3_1, "m_ump_3_1");
            this.m_ump_3_1.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.m_ump_3_1.Name = "m_ump_3_1";
            this.m_ump_3_1.ShowUpDown = true;
            this.m_ump_3_1.ValueChanged += new System.EventHandler(this.OnTimeChange);
            // 
            // m_ump_2_2
            // 
            resources.ApplyResources(this.m_ump_2_2, "m_ump_2_2");
            this.m_ump_2_2.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.m_ump_2_2.Name = "m_ump_2_2";
            this.m_ump_2_2.ShowUpDown = true;
            this.m_ump_2_2.ValueChanged += new System.EventHandler(this.OnTimeChange);
            // 
            // m_ump_1_2
            // 
            resources.ApplyResources(this.m_ump_1_2, "m_ump_1_2");
            this.m_ump_1_2.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.m_ump_1_2.Name = "m_ump_1_2";
            this.m_ump_1_2.ShowUpDown = true;
            this.m_ump_1_2.ValueChanged += new System.EventHandler(this.OnTimeChange);
            // 
            // m_ump_3
            // 
            resources.ApplyResources(this.m_ump_3, "m_ump_3");
            this.m_ump_3.Name = "m_ump_3";
            this.m_ump_3.TabStop = true;
            this.m_ump_3.UseVisualStyleBackColor = true;
            this.m_ump_3.Click += new System.EventHandler(this.OnCheckBoxChange);
            // 
            // m_ump_2
            // 
            resources.ApplyResources(this.m_ump_2, "m_ump_2");
            this.m_ump_2.Name = "m_ump_2";
            this.m_ump_2.TabStop = true;
            this.m_ump_2.UseVisualStyleBackColor = true;
            this.m_ump_2.Click += new System.EventHandler(this.OnCheckBoxChange);
            // 
            // m_ump_1
            // 
            resources.ApplyResources(this.m_ump_1, "m_ump_1");
            this.m_ump_1.Name = "m_ump_1";
            this.m_ump_1.TabStop = true;
            this.m_ump_1.UseVisualStyleBackColor = true;
            this.m_ump_1.Click += new System.EventHandler(this.OnCheckBoxChange);
            // 
            // m_label_repl
            // 
            resources.ApplyResources(this.m_label_repl, "m_label_repl");
            this.m_label_repl.Name = "m_label_repl";
            // 
            // m_brs_pfs
            // 
            resources.ApplyResources(this.m_brs_pfs, "m_brs_pfs");
            this.m_brs_pfs.Name = "m_brs_pfs";
            this.m_brs_pfs.UseVisualStyleBackColor = true;
            this.m_brs_pfs.Click += new System.EventHandler(this.OnBrsPFS);
            // 
            // m_pfs
            // 
            resources.ApplyResources(this.m_pfs, "m_pfs");
            this.m_pfs.Name = "m_pfs";
            this.m_pfs.UseVisualStyleBackColor = true;
            this.m_pfs.Click += new System.EventHandler(this.OnCheckBoxChange);
            // 
            // m_mcp
            // 
            resources.ApplyResources(this.m_mcp, "m_mcp");
            this.m_mcp.Name = "m_mcp";
            this.m_mcp.UseVisualStyleBackColor = true;
            this.m_mcp.Click += new System.EventHandler(this.OnCheckBoxChange);
            // 
            // m_mca
            // 
            resources.ApplyResources(this.m_mca, "m_mca");
            this.m_mca.Name = "m_mca";
            this.m_mca.UseVisualStyleBackColor = true;
            this.m_mca.Click += new System.EventHandler(this.OnCheckBoxChange);
            // 
            // m_label_ump
            // 
            resources.ApplyResources(this.m_label_ump, "m_label_ump");
            this.m_label_ump.Name = "m_label_ump";
            // 
            // m_line3
            // 
            resources.ApplyResources(this.m_line3, "m_line3");
            this.m_line3.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
            this.m_line3.Name = "m_line3";
            this.m_line3.TabStop = false;
            // 
            // m_headline_3
            // 
            resources.ApplyResources(this.m_headline_3, "m_headline_3");
            this.m_headline_3.Name = "m_headline_3";
            // 
            // m_pic_3
            // 
            resources.ApplyResources(this.m_pic_3, "m_pic_3");
            this.m_pic_3.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_for_BCS;
            this.m_pic_3.Name = "m_pic_3";
            this.m_pic_3.TabStop = false;
            // 
            // m_pfs_1
            // 
            resources.ApplyResources(this.m_pfs_1, "m_pfs_1");
            this.m_pfs_1.DefaultIndex = 0;
            this.m_pfs_1.EmptyIndex = 0;
            this.m_pfs_1.MaxEntries = 0;
            this.m_pfs_1.Name = "m_pfs_1";
            this.m_pfs_1.ReadOnly = false;
            this.m_pfs_1.Short = false;
            this.m_pfs_1.OnModified += new System.EventHandler(this.OnSelChange);
            // 
            // m_ump
            // 
            resources.ApplyResources(this.m_ump, "m_ump");
            this.m_ump.DefaultIndex = 0;
            this.m_ump.EmptyIndex = 0;
            this.m_ump.MaxEntries = 0;
            this.m_ump.Name = "m_ump";
            this.m_ump.ReadOnly = false;
            this.m_ump.Short = false;
            this.m_ump.OnModified += new System.EventHandler(this.OnSelChange);
            // 
            // m_tab_4
            // 
            resources.ApplyResources(this.m_tab_4, "m_tab_4");
            this.m_tab_4.Controls.Add(this.m_uis);
            this.m_tab_4.Controls.Add(this.m_addresses);
            this.m_tab_4.Controls.Add(this.m_tdm_list);
            this.m_tab_4.Controls.Add(this.m_desc_1);
            this.m_tab_4.Controls.Add(this.m_line4);
            this.m_tab_4.Controls.Add(this.m_headline_4);
            this.m_tab_4.Controls.Add(this.m_pic_4);
            this.m_tab_4.Name = "m_tab_4";
            this.m_tab_4.UseVisualStyleBackColor = true;
            // 
            // m_uis
            // 
            resources.ApplyResources(this.m_uis, "m_uis");
            this.m_uis.Name = "m_uis";
            this.m_uis.UseVisualStyleBackColor = true;
            this.m_uis.CheckedChanged += new System.EventHandler(this.OnTDMChange);
            // 
            // m_addresses
            // 
            resources.ApplyResources(this.m_addresses, "m_addresses");
            this.m_addresses.BackColor = System.Drawing.Color.Transparent;
            this.m_addresses.CanOverflow = false;
            this.m_addresses.GripMargin = new System.Windows.Forms.Padding(0);
            this.m_addresses.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_addresses.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_space_add,
            this.m_space_mod,
            this.m_space_remove});
            this.m_addresses.Name = "m_addresses";
            this.m_addresses.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // m_space_add
            // 
            resources.ApplyResources(this.m_space_add, "m_space_add");
            this.m_space_add.Name = "m_space_add";
            this.m_space_add.Click += new System.EventHandler(this.OnAddAddress);
            // 
            // m_space_mod
            // 
            resources.ApplyResources(this.m_space_mod, "m_space_mod");
            this.m_space_mod.Name = "m_space_mod";
            this.m_space_mod.Click += new System.EventHandler(this.OnEditAddress);
            // 
            // m_space_remove
            // 
            resources.ApplyResources(this.m_space_remove, "m_space_remove");
            this.m_space_remove.Name = "m_space_remove";
            this.m_space_remove.Click += new System.EventHandler(this.OnRemoveAddress);
            // 
            // m_tdm_list
            // 
            resources.ApplyResources(this.m_tdm_list, "m_tdm_list");
            this.m_tdm_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_addr_type,
            this.m_addr_addr});
            this.m_tdm_list.FullRowSelect = true;
            this.m_tdm_list.HideSelection = false;
            this.m_tdm_list.Name = "m_tdm_list";
            this.m_tdm_list.UseCompatibleStateImageBehavior = false;
            this.m_tdm_list.View = System.Windows.Forms.View.Details;
            this.m_tdm_list.DoubleClick += new System.EventHandler(this.OnDoubleClick);
            // 
            // m_addr_type
            // 
            resources.ApplyResources(this.m_addr_type, "m_addr_type");
            // 
            // m_addr_addr
            // 
            resources.ApplyResources(this.m_addr_addr, "m_addr_addr");
            // 
            // m_desc_1
            // 
            resources.ApplyResources(this.m_desc_1, "m_desc_1");
            this.m_desc_1.Name = "m_desc_1";
            // 
            // m_line4
            // 
            resources.ApplyResources(this.m_line4, "m_line4");
            this.m_line4.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
            this.m_line4.Name = "m_line4";
            this.m_line4.TabStop = false;
            // 
            // m_headline_4
            // 
            resources.ApplyResources(this.m_headline_4, "m_headline_4");
            this.m_headline_4.Name = "m_headline_4";
            // 
            // m_pic_4
            // 
            resources.ApplyResources(this.m_pic_4, "m_pic_4");
            this.m_pic_4.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_for_BCS;
            this.m_pic_4.Name = "m_pic_4";
            this.m_pic_4.TabStop = false;
            // 
            // m_tab_5
            // 
            resources.ApplyResources(this.m_tab_5, "m_tab_5");
            this.m_tab_5.Controls.Add(this.m_swj);
            this.m_tab_5.Controls.Add(this.m_wait_panel);
            this.m_tab_5.Controls.Add(this.m_ugc);
            this.m_tab_5.Controls.Add(this.m_desc_2);
            this.m_tab_5.Controls.Add(this.m_usd_list);
            this.m_tab_5.Controls.Add(this.m_adr_resolve_strip);
            this.m_tab_5.Controls.Add(this.m_line5);
            this.m_tab_5.Controls.Add(this.m_headline_5);
            this.m_tab_5.Controls.Add(this.m_pic_5);
            this.m_tab_5.Name = "m_tab_5";
            this.m_tab_5.UseVisualStyleBackColor = true;
            // 
            // m_swj
            // 
            resources.ApplyResources(this.m_swj, "m_swj");
            this.m_swj.Name = "m_swj";
            this.m_swj.UseVisualStyleBackColor = true;
            this.m_swj.CheckedChanged += new System.EventHandler(this.OnCheckBoxChange);
            // 
            // m_wait_panel
            // 
            resources.ApplyResources(this.m_wait_panel, "m_wait_panel");
            this.m_wait_panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_wait_panel.Controls.Add(this.label1);
            this.m_wait_panel.Controls.Add(this.progressBar2);
            this.m_wait_panel.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.m_wait_panel.Name = "m_wait_panel";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // progressBar2
            // 
            resources.ApplyResources(this.progressBar2, "progressBar2");
            this.progressBar2.Name = "progressBar2";
            this.progressBar2.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // m_ugc
            // 
            resources.ApplyResources(this.m_ugc, "m_ugc");
            this.m_ugc.Name = "m_ugc";
            this.m_ugc.UseVisualStyleBackColor = true;
            this.m_ugc.CheckedChanged += new System.EventHandler(this.OnUGCChange);
            // 
            // m_desc_2
            // 
            resources.ApplyResources(this.m_desc_2, "m_desc_2");
            this.m_desc_2.Name = "m_desc_2";
            // 
            // m_usd_list
            // 
            resources.ApplyResources(this.m_usd_list, "m_usd_list");
            this.m_usd_list.CheckBoxes = true;
            this.m_usd_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_dom,
            this.m_dom_type});
            this.m_usd_list.FullRowSelect = true;
            this.m_usd_list.HideSelection = false;
            this.m_usd_list.MultiSelect = false;
            this.m_usd_list.Name = "m_usd_list";
            this.m_usd_list.UseCompatibleStateImageBehavior = false;
            this.m_usd_list.View = System.Windows.Forms.View.Details;
            this.m_usd_list.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.OnUSDItemCheck);
            this.m_usd_list.SelectedIndexChanged += new System.EventHandler(this.OnUSDIndexChanged);
            this.m_usd_list.Click += new System.EventHandler(this.OnUSDClick);
            // 
            // m_dom
            // 
            resources.ApplyResources(this.m_dom, "m_dom");
            // 
            // m_dom_type
            // 
            resources.ApplyResources(this.m_dom_type, "m_dom_type");
            // 
            // m_adr_resolve_strip
            // 
            resources.ApplyResources(this.m_adr_resolve_strip, "m_adr_resolve_strip");
            this.m_adr_resolve_strip.BackColor = System.Drawing.Color.Transparent;
            this.m_adr_resolve_strip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_adr_resolve_strip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_add_domain,
            this.m_remove_domain,
            this.m_resolution_up,
            this.m_resolution_dn});
            this.m_adr_resolve_strip.Name = "m_adr_resolve_strip";
            this.m_adr_resolve_strip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // m_add_domain
            // 
            resources.ApplyResources(this.m_add_domain, "m_add_domain");
            this.m_add_domain.Name = "m_add_domain";
            this.m_add_domain.Click += new System.EventHandler(this.AddTrustedDomain);
            // 
            // m_remove_domain
            // 
            resources.ApplyResources(this.m_remove_domain, "m_remove_domain");
            this.m_remove_domain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_remove_domain.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Remove;
            this.m_remove_domain.Name = "m_remove_domain";
            this.m_remove_domain.Click += new System.EventHandler(this.RemoveTrustedDomain);
            // 
            // m_resolution_up
            // 
            resources.ApplyResources(this.m_resolution_up, "m_resolution_up");
            this.m_resolution_up.Name = "m_resolution_up";
            this.m_resolution_up.Click += new System.EventHandler(this.OnDomainUp);
            // 
            // m_resolution_dn
            // 
            resources.ApplyResources(this.m_resolution_dn, "m_resolution_dn");
            this.m_resolution_dn.Name = "m_resolution_dn";
            this.m_resolution_dn.Click += new System.EventHandler(this.OnDomainDown);
            // 
            // m_line5
            // 
            resources.ApplyResources(this.m_line5, "m_line5");
            this.m_line5.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
            this.m_line5.Name = "m_line5";
            this.m_line5.TabStop = false;
            // 
            // m_headline_5
            // 
            resources.ApplyResources(this.m_headline_5, "m_headline_5");
            this.m_headline_5.Name = "m_headline_5";
            // 
            // m_pic_5
            // 
            resources.ApplyResources(this.m_pic_5, "m_pic_5");
            this.m_pic_5.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_for_BCS;
            this.m_pic_5.Name = "m_pic_5";
            this.m_pic_5.TabStop = false;
            // 
            // iList
            // 
            this.iList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iList.ImageStream")));
            this.iList.TransparentColor = System.Drawing.Color.Fuchsia;
            this.iList.Images.SetKeyName(0, "Add.PNG");
            this.iList.Images.SetKeyName(1, "Edit.PNG");
            this.iList.Images.SetKeyName(2, "remove.png");
            this.iList.Images.SetKeyName(3, "ArrowUpSmall.PNG");
            this.iList.Images.SetKeyName(4, "ArrowDnSmall.PNG");
            this.iList.Images.SetKeyName(5, "DomainSmall.PNG");
            this.iList.Images.SetKeyName(6, "quest.png");
            // 
            // m_ok
            // 
            resources.ApplyResources(this.m_ok, "m_ok");
            this.m_ok.Name = "m_ok";
            this.m_ok.UseVisualStyleBackColor = true;
            this.m_ok.Click += new System.EventHandler(this.OnOK);
            // 
            // m_cancel
            // 
            resources.ApplyResources(this.m_cancel, "m_cancel");
            this.m_cancel.Name = "m_cancel";
            this.m_cancel.UseVisualStyleBackColor = true;
            this.m_cancel.Click += new System.EventHandler(this.OnCancel);
            // 
            // m_apply
            // 
            resources.ApplyResources(this.m_apply, "m_apply");
            this.m_apply.Name = "m_apply";
            this.m_apply.UseVisualStyleBackColor = true;
            this.m_apply.Click += new System.EventHandler(this.OnApply);
            // 
            // toolStripButton4
            // 
            resources.ApplyResources(this.toolStripButton4, "toolStripButton4");
            this.toolStripButton4.Name = "toolStripButton4";
            // 
            // toolStripButton5
            // 
            resources.ApplyResources(this.toolStripButton5, "toolStripButton5");
            this.toolStripButton5.Name = "toolStripButton5";
            // 
            // toolStripButton6
            // 
            resources.ApplyResources(this.toolStripButton6, "toolStripButton6");
            this.toolStripButton6.Name = "toolStripButton6";
            // 
            // m_help
            // 
            resources.ApplyResources(this.m_help, "m_help");
            this.m_help.Name = "m_help";
            this.m_help.UseVisualStyleBackColor = true;
            this.m_help.Click += new System.EventHandler(this.OnHelp);
            // 
            // m_search_text
            // 
            resources.ApplyResources(this.m_search_text, "m_search_text");
            this.m_search_text.Name = "m_search_text";
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // BCSConnector
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_help);
            this.Controls.Add(this.m_apply);
            this.Controls.Add(this.m_cancel);
            this.Controls.Add(this.m_ok);
            this.Controls.Add(this.m_tab);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "BCSConnector";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            this.m_tab.ResumeLayout(false);
            this.m_tab_1.ResumeLayout(false);
            this.m_tab_1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_line1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pic_1)).EndInit();
            this.m_tab_2.ResumeLayout(false);
            this.m_tab_2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_line2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pic_2)).EndInit();
            this.m_tab_2a.ResumeLayout(false);
            this.m_tab_2a.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_epi)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.m_tab_3.ResumeLayout(false);
            this.m_tab_3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_ipm_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_line3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pic_3)).EndInit();
            this.m_tab_4.ResumeLayout(false);
            this.m_tab_4.PerformLayout();
            this.m_addresses.ResumeLayout(false);
            this.m_addresses.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_line4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pic_4)).EndInit();
            this.m_tab_5.ResumeLayout(false);
            this.m_tab_5.PerformLayout();
            this.m_wait_panel.ResumeLayout(false);
            this.m_wait_panel.PerformLayout();
            this.m_adr_resolve_strip.ResumeLayout(false);
            this.m_adr_resolve_strip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_line5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pic_5)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl m_tab;
        private System.Windows.Forms.TabPage m_tab_1;
        private System.Windows.Forms.TabPage m_tab_2;
        private System.Windows.Forms.TabPage m_tab_3;
        private System.Windows.Forms.TabPage m_tab_4;
        private System.Windows.Forms.TabPage m_tab_5;
        private System.Windows.Forms.Label m_headline_1;
        private System.Windows.Forms.PictureBox m_pic_1;
        private System.Windows.Forms.PictureBox m_line1;
        private System.Windows.Forms.Label m_label_pro;
        private System.Windows.Forms.Label m_label_pri;
        private System.Windows.Forms.Label m_label_cfo;
        private System.Windows.Forms.Label m_label_cfi;
        private System.Windows.Forms.Label m_label_pom;
        private System.Windows.Forms.Button m_ok;
        private System.Windows.Forms.Button m_cancel;
        private System.Windows.Forms.Button m_apply;
        private System.Windows.Forms.Button m_brs_pro;
        private System.Windows.Forms.Button m_brs_pri;
        private System.Windows.Forms.Button m_brs_cfo;
        private System.Windows.Forms.Button m_brs_cfi;
        private System.Windows.Forms.Button m_brs_pom;
        private System.Windows.Forms.Label m_label_coc;
        private System.Windows.Forms.Label m_label_prt;
        private System.Windows.Forms.Label m_label_msx;
        private System.Windows.Forms.PictureBox m_line2;
        private System.Windows.Forms.Label m_headline_2;
        private System.Windows.Forms.PictureBox m_pic_2;
        private System.Windows.Forms.PictureBox m_line3;
        private System.Windows.Forms.Label m_headline_3;
        private System.Windows.Forms.PictureBox m_pic_3;
        private System.Windows.Forms.PictureBox m_line4;
        private System.Windows.Forms.Label m_headline_4;
        private System.Windows.Forms.PictureBox m_pic_4;
        private System.Windows.Forms.PictureBox m_line5;
        private System.Windows.Forms.Label m_headline_5;
        private System.Windows.Forms.PictureBox m_pic_5;
        private System.Windows.Forms.ListView m_tdm_list;
        private System.Windows.Forms.Label m_desc_1;
        private System.Windows.Forms.ImageList iList;
        private System.Windows.Forms.ListView m_usd_list;
        private System.Windows.Forms.ColumnHeader m_dom;
        private System.Windows.Forms.ColumnHeader m_dom_type;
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
        private System.Windows.Forms.Label m_desc_2;
        private fenrilin.SnapInCombobox m_coc;
        private fenrilin.SnapInCombobox m_pro;
        private fenrilin.SnapInCombobox m_pri;
        private fenrilin.SnapInCombobox m_cfo;
        private fenrilin.SnapInCombobox m_cfi;
        private fenrilin.SnapInCombobox m_pom;
        private fenrilin.SnapInCombobox m_prt;
        private fenrilin.SnapInCombobox m_msx;
        private System.Windows.Forms.Button m_help;
        private System.Windows.Forms.ColumnHeader m_addr_type;
        private System.Windows.Forms.ColumnHeader m_addr_addr;
        private System.Windows.Forms.RadioButton m_server_2003;
        private System.Windows.Forms.Label m_label_auth;
        private System.Windows.Forms.Button m_brs_msx;
        private System.Windows.Forms.Label m_label_ump;
        private System.Windows.Forms.RadioButton m_ump_3;
        private System.Windows.Forms.RadioButton m_ump_2;
        private System.Windows.Forms.RadioButton m_ump_1;
        private System.Windows.Forms.Label m_label_repl;
        private System.Windows.Forms.Button m_brs_pfs;
        private fenrilin.SnapInCombobox m_pfs_1;
        private System.Windows.Forms.CheckBox m_pfs;
        private System.Windows.Forms.CheckBox m_mcp;
        private System.Windows.Forms.CheckBox m_mca;
        private fenrilin.SnapInCombobox m_ump;
        private System.Windows.Forms.Label m_hour_2;
        private System.Windows.Forms.Label m_hour_1;
        private System.Windows.Forms.DateTimePicker m_ump_3_1;
        private System.Windows.Forms.DateTimePicker m_ump_2_2;
        private System.Windows.Forms.DateTimePicker m_ump_1_2;
        private System.Windows.Forms.Label m_hour_3;
        private System.Windows.Forms.ComboBox m_ump_2_1;
        private System.Windows.Forms.ComboBox m_ump_1_1;
        private System.Windows.Forms.CheckBox m_ugc;
        private System.Windows.Forms.Label m_label_shd;
        private fenrilin.SnapInCombobox m_shd;
        private fenrilin.SnapInCombobox m_uir;
        private System.Windows.Forms.Label m_label_uir;
        private System.Windows.Forms.Label m_ipm_label;
        private System.Windows.Forms.NumericUpDown m_ipm_2;
        private System.Windows.Forms.Button m_ipm_1;
        private System.Windows.Forms.Label m_ipm_label_2;
        private fenrilin.SnapInCombobox m_ipm;
        private System.Windows.Forms.RadioButton m_server_2007;
        private System.Windows.Forms.Panel m_wait_panel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ProgressBar progressBar2;
        private System.Windows.Forms.Label m_search_text;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.CheckBox m_tls_4;
        private System.Windows.Forms.CheckBox m_tls_2;
        private System.Windows.Forms.CheckBox m_tls_3;
        private System.Windows.Forms.CheckBox m_tls_1;
        private System.Windows.Forms.Label m_label_tls;
        private fenrilin.SnapInCombobox m_nlm;
        private System.Windows.Forms.Button m_brs_crd;
        private System.Windows.Forms.Label m_label_nlm;
        private System.Windows.Forms.Label m_label_crd_0;
        private fenrilin.SnapInCombobox m_crd_0;
        private System.Windows.Forms.TextBox m_crd_1;
        private System.Windows.Forms.Label m_label_crd_1;
        private System.Windows.Forms.ToolStripButton m_add_domain;
        private System.Windows.Forms.ToolStripButton m_remove_domain;
        private fenrilin.SnapInCombobox m_psm;
        private fenrilin.SnapInCombobox m_pim;
        private System.Windows.Forms.CheckBox m_uis;
        private System.Windows.Forms.Label m_label_eip;
        private fenrilin.SnapInCombobox m_eip;
        private fenrilin.SnapInCombobox m_omg;
        private System.Windows.Forms.Button m_brs_omg;
        private System.Windows.Forms.Label m_label_omg;
        private System.Windows.Forms.TabPage m_tab_2a;
        private System.Windows.Forms.Label m_label_ewd_2;
        private System.Windows.Forms.TextBox m_ewd_2;
        private System.Windows.Forms.Button m_brs_ewd;
        private System.Windows.Forms.Label m_label_ewd_1;
        private fenrilin.SnapInCombobox m_ewd_1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label m_headline_6;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label m_label_eac;
        private System.Windows.Forms.CheckBox m_eac;
        private System.Windows.Forms.Label m_label_mailbox_transfer;
        private System.Windows.Forms.Button m_brs_tac;
        private System.Windows.Forms.Label m_label_tac;
        private fenrilin.SnapInCombobox m_tac;
        private System.Windows.Forms.Label m_label_local_cas;
        private System.Windows.Forms.Label m_label_lcu2;
        private System.Windows.Forms.TextBox m_lcu_2;
        private System.Windows.Forms.Button m_brs_lcu;
        private System.Windows.Forms.Label m_label_lcu_1;
        private fenrilin.SnapInCombobox m_lcu_1;
        private System.Windows.Forms.Label m_label_minutes;
        private System.Windows.Forms.Label m_label_epi;
        private System.Windows.Forms.NumericUpDown m_epi;
        private System.Windows.Forms.Button m_brs_lca;
        private System.Windows.Forms.Label m_label_lca;
        private fenrilin.SnapInCombobox m_lca;
        private System.Windows.Forms.Label m_label_mau;
        private fenrilin.SnapInCombobox m_mau;
        private System.Windows.Forms.Button m_get_tid;
        private System.Windows.Forms.Label m_label_tid;
        private fenrilin.SnapInCombobox m_tid;
        private System.Windows.Forms.CheckBox m_equ;
        private System.Windows.Forms.CheckBox m_swj;

    }
}
