/*
 * Shows and edits a property dialog for a directory container, either an organizational unit or a
 * plain folder, and lists the users, groups, public folders and contacts below it. The constructor
 * hands three Fadsi2 objects to a CSSnapinHelper. OnLoad then asks the helper about access and
 * read-only state, and fills the fields from m_object. It also fills the list with
 * OfficeMasterItem rows, each of which opens its own directory object to read fax, SMS and voice
 * addresses. Apply and OK write the description back, plus the street, l, st and postalCode
 * attributes when the object is an organizational unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.ManagementConsole.OfficeMaster.Core;
using Microsoft.ManagementConsole.OfficeMaster.Properties;
using System.Drawing;
using System.Diagnostics;
using System.Reflection;


namespace Microsoft.ManagementConsole.OfficeMaster
{
    public class FolderProperties : System.Windows.Forms.Form
    {
        CSSnapinHelper m_snapinhelper;
        /// <summary>
        /// Object whose attributes the dialog shows and writes; it is passed to the helper before
        /// any attribute is read from it.
        /// </summary>
        Fadsi2 m_object;
        Fadsi2 m_globalobject;
        Fadsi2 m_groupobject;
        ConfigurationPath m_localConfig;
        /// <summary>
        /// An empty LocalConfigPath selects the helper overload that takes m_globalobject and the
        /// domain-node flag. Any other path builds a ConfigurationPath instead, so m_localConfig
        /// stays null in the first case, which OnWizard relies on.
        /// </summary>
        public FolderProperties(string DN, string LocalConfigPath, bool DomainNode)
        {
            InitializeComponent();
            m_readonly = false;
            m_noaccess = false;
            m_ou = false;
            m_object = new Fadsi2();
            m_globalobject = new Fadsi2();
            m_groupobject = new Fadsi2();
            m_domain_node = DomainNode;
            if (LocalConfigPath == "")
            {
                m_snapinhelper = new CSSnapinHelper(CSUserSnapInType.SnapInTypeFolder, DN, m_globalobject, m_groupobject, m_object,
                    m_domain_node);
            }
            else
            {
                m_localConfig = new ConfigurationPath(LocalConfigPath);
                m_snapinhelper = new CSSnapinHelper(CSUserSnapInType.SnapInTypeFolder, DN, m_localConfig, m_groupobject, m_object);
            }

            m_snapinhelper.SetTipInfosResNames("ids_globaldefault", "ids_groupdefault", "");
            // OnLoad replaces this text with the assembly's file version.
            m_version.Text = m_snapinhelper.GetVersion();
        }

        #region event_handler
        private void OnLoad(object sender, EventArgs e)
        {
            if (m_snapinhelper.CheckBaseNode())
            {
                m_noaccess = false;
            }
            else
            {
                m_noaccess = true;
            }
            // A true result from CheckReadOnly leaves the dialog writable, and false makes
            // m_readonly true.
            if (m_snapinhelper.CheckReadOnly())
            {
                m_readonly = false;
            }
            else
            {
                m_readonly = true;
            }

            m_snapinhelper.DeleteCollection();

            FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            m_version.Text = "Version " + myFileVersionInfo.FileVersion.ToString();


            if (!m_noaccess)
            {
                // set dialog's text
                string prop_format = m_snapinhelper.GetResourceString("ids_prop_format");
		        this.Text = String.Format(prop_format, m_snapinhelper.GetAdsiObject().GetAttribute("name"));
		
		        // Organizational units keep the address fields; any other class hides them and
		        // their labels, and m_ou stays false so OnApply skips them.
		        if (GetObjectClass() == "organizationalUnit")
		        {
                    this.Icon = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.OrganizationalUnitIcon;
			        m_icon.Image = Resources.ou_big;
			        m_ou = true;
		        }
		        else
		        {
                    this.Icon = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.FolderIcon;
			        m_icon.Image = Resources.folder_big;
			        m_street.Visible		=m_label_street.Visible	=false;
			        m_l.Visible				=m_label_l.Visible		=false;
			        m_st.Visible			=m_label_st.Visible		=false;
			        m_postalCode.Visible	=m_label_postalCode.Visible =false;
			        m_co.Visible			=m_label_co.Visible		=false;
		        }


		        

                m_displayName.Text = m_object.GetAttribute("name");

		        m_description.Text	= m_object.GetAttribute("description");

                if (m_ou)
                {
			        m_street.Text		= m_object.GetAttribute("street");
                    m_l.Text			= m_object.GetAttribute("l");
			        m_st.Text			= m_object.GetAttribute("st");
			        m_postalCode.Text	= m_object.GetAttribute("postalCode");
			        m_co.Text			= m_object.GetAttribute("co");
		        }

		        // The image order must match the ImageIndex values chosen in OfficeMasterItem: 0
		        // user, 1 group, 2 public folder, 3 contact, 4 anything else.
		        ImageList imglist = new ImageList();
		        imglist.TransparentColor = Color.White;
                imglist.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.user);
                imglist.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.group);
                imglist.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.public_folder);
                imglist.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.contact);
                imglist.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.folder);

		        m_userlist.SmallImageList = imglist;		

		        SetOfficeMasterList();

		        if (m_readonly)
		        {
		        	DisableAll();
		        }

		        // Filling the text boxes above raises TextChanged, which reaches SetModified and
		        // enables Apply. This call runs last so the dialog opens with Apply disabled.
		        ResetModified();
            }
            else
	        {
		        // Without base-node access no field is filled, and DisableAll turns off the second
		        // tab as well.
		        this.DisableAll();
	        }
        }


        private void OnChanged(object sender, EventArgs e)
        {
	        SetModified();
        }

        /// <summary>
        /// Writes the fields even when nothing was changed, then closes with OK.
        /// </summary>
        private void OnOK(object sender, EventArgs e)
        {
	        OnApply();
	        this.DialogResult = DialogResult.OK;
	        this.Close();
        }

        private void OnCancel(object sender, EventArgs e)
        {
	        this.DialogResult = DialogResult.Cancel;
	        this.Close();
        }

        private void OnApply(object sender, EventArgs e)
        {
	        OnApply();
	        ResetModified();
        }

        private void OnHelp(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// An empty path is passed when no local configuration was given, mirroring the
        /// constructor's test against an empty string.
        /// </summary>
        private void OnWizard(object sender, EventArgs e)
        {
	        string localconfigpath =  "";

	        if (m_localConfig != null)
	        {
                localconfigpath = m_localConfig.Path;
	        }

	        AdminWizard wiz = new AdminWizard(m_object.GetAttribute("distinguishedName"), localconfigpath, m_domain_node);

	        // Offsets the wizard 20 pixels right and down so it does not cover this dialog
	        // exactly.
	        Point cur_loc = this.Location;
            cur_loc.X += 20;
            cur_loc.Y += 20;
	        wiz.Location = cur_loc;
            wiz.ShowDialog(this);
        }


        #endregion

        #region helper_function
        /// <summary>
        /// Takes the last objectClass value, for example {top, organizationalUnit} gives
        /// organizationalUnit. An empty array would throw IndexOutOfRangeException.
        /// </summary>
        String GetObjectClass()
        {
	        string[] val =	m_object.GetMultiValueAttributes("objectClass");
	        return val[val.Length-1];
        }


        /// <summary>
        /// In the read-only case only the wizard button stays usable on the second tab. With no
        /// access the whole tab is disabled.
        /// </summary>
        private void DisableAll()
        {
            m_ok.Enabled = false;
            m_apply.Enabled = false;
            tabPage1.Enabled = false;

	        if (m_noaccess)
	        {
		        tabPage6.Enabled=false;
	        }
	        else
	        {
		        foreach (Control c in tabPage6.Controls)
		        {
					if (c != m_wizard)
						c.Enabled = false;
					else
						c.Enabled = true;
		        }
	        }
        }

        private void ResetModified()
        {
            m_apply.Enabled = false;
        }

        private void SetModified()
        {
            m_apply.Enabled = true;
        }

        /// <summary>
        /// Searches the whole subtree below this object. The filter excludes computer accounts,
        /// which also carry objectClass user. With no results the wizard button is disabled.
        /// </summary>
        private void SetOfficeMasterList()
        {
	        Fadsi2 adsi = new Fadsi2();
	        string[] users = adsi.CreateSearchList(m_object.GetAttribute("distinguishedName"),"(&(|(objectClass=user)(objectClass=group)(objectClass=publicFolder)(objectClass=contact))(!(objectClass=computer)))",System.DirectoryServices.SearchScope.Subtree);
	        if(users.Length==0)
	        {
		        m_wizard.Enabled=false;
	        }
	        for(int cnt=0;cnt<users.Length;cnt++)
	        {
		        // Each row opens its directory object separately, so every result costs one more
		        // directory lookup.
		        OfficeMasterItem	user = new OfficeMasterItem(users[cnt]);
		        m_userlist.Items.Add(user);
	        }
        }

        /// <summary>
        /// Writes the description always and the four address attributes only for organizational
        /// units. m_co is read-only in the designer and is not written.
        /// </summary>
        private void OnApply()
        {

	        m_object.SetAttribute("description", m_description.Text);
	        if (m_ou)
	        {
		        m_object.SetAttribute("street",		m_street.Text);
		        m_object.SetAttribute("l",			m_l.Text);
		        m_object.SetAttribute("st",			m_st.Text);
		        m_object.SetAttribute("postalCode", m_postalCode.Text);
	        }
        }
        #endregion

        /// <summary>
        /// Set in OnLoad from the helper's answers; DisableAll reads m_noaccess to decide how much
        /// of the second tab to disable.
        /// </summary>
        bool m_readonly;
        bool m_noaccess;
        bool m_ou;
        bool m_domain_node;

        #region designer
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button m_help;
        private System.Windows.Forms.Button m_apply;
        private System.Windows.Forms.Button m_cancel;
        private System.Windows.Forms.Button m_ok;
        private System.Windows.Forms.TabControl m_main_tab;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TextBox m_displayName;
        private System.Windows.Forms.PictureBox m_icon;
        private System.Windows.Forms.Label m_version;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Button m_wizard;
        private System.Windows.Forms.Label m_label_street;
        private System.Windows.Forms.TextBox m_street;
        private System.Windows.Forms.Label m_label_description;
        private System.Windows.Forms.TextBox m_description;
        private System.Windows.Forms.Label m_label_co;
        private System.Windows.Forms.TextBox m_co;
        private System.Windows.Forms.Label m_label_postalCode;
        private System.Windows.Forms.TextBox m_postalCode;
        private System.Windows.Forms.Label m_label_st;
        private System.Windows.Forms.TextBox m_st;
        private System.Windows.Forms.Label m_label_l;
        private System.Windows.Forms.TextBox m_l;
        private System.Windows.Forms.ListView m_userlist;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ColumnHeader m_col_user;
        private System.Windows.Forms.ColumnHeader m_col_fax;
        private System.Windows.Forms.ColumnHeader m_col_sms;
        private System.Windows.Forms.ColumnHeader m_col_voice;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The editable text boxes route TextChanged to OnChanged, while m_co and m_displayName are
        /// read-only and raise no modification.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FolderProperties));
            this.m_help = new System.Windows.Forms.Button();
            this.m_apply = new System.Windows.Forms.Button();
            this.m_cancel = new System.Windows.Forms.Button();
            this.m_ok = new System.Windows.Forms.Button();
            this.m_main_tab = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.m_label_co = new System.Windows.Forms.Label();
            this.m_co = new System.Windows.Forms.TextBox();
            this.m_label_postalCode = new System.Windows.Forms.Label();
            this.m_postalCode = new System.Windows.Forms.TextBox();
            this.m_label_st = new System.Windows.Forms.Label();
            this.m_st = new System.Windows.Forms.TextBox();
            this.m_label_l = new System.Windows.Forms.Label();
            this.m_l = new System.Windows.Forms.TextBox();
            this.m_label_street = new System.Windows.Forms.Label();
            this.m_street = new System.Windows.Forms.TextBox();
            this.m_label_description = new System.Windows.Forms.Label();
            this.m_description = new System.Windows.Forms.TextBox();
            this.m_icon = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_displayName = new System.Windows.Forms.TextBox();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.label6 = new System.Windows.Forms.Label();
            this.m_userlist = new System.Windows.Forms.ListView();
            this.m_col_user = new System.Windows.Forms.ColumnHeader();
            this.m_col_fax = new System.Windows.Forms.ColumnHeader();
            this.m_col_sms = new System.Windows.Forms.ColumnHeader();
            this.m_col_voice = new System.Windows.Forms.ColumnHeader();
            this.m_wizard = new System.Windows.Forms.Button();
            this.m_version = new System.Windows.Forms.Label();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.m_main_tab.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_icon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabPage6.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_help
            // 
            this.m_help.AccessibleDescription = null;
            this.m_help.AccessibleName = null;
            resources.ApplyResources(this.m_help, "m_help");
            this.m_help.BackgroundImage = null;
            this.m_help.Font = null;
            this.m_help.Name = "m_help";
            this.m_help.UseVisualStyleBackColor = true;
            this.m_help.Click += new System.EventHandler(this.OnHelp);
            // 
            // m_apply
            // 
            this.m_apply.AccessibleDescription = null;
            this.m_apply.AccessibleName = null;
            resources.ApplyResources(this.m_apply, "m_apply");
            this.m_apply.BackgroundImage = null;
            this.m_apply.Font = null;
            this.m_apply.Name = "m_apply";
            this.m_apply.UseVisualStyleBackColor = true;
            this.m_apply.Click += new System.EventHandler(this.OnApply);
            // 
            // m_cancel
            // 
            this.m_cancel.AccessibleDescription = null;
            this.m_cancel.AccessibleName = null;
            resources.ApplyResources(this.m_cancel, "m_cancel");
            this.m_cancel.BackgroundImage = null;
            this.m_cancel.Font = null;
            this.m_cancel.Name = "m_cancel";
            this.m_cancel.UseVisualStyleBackColor = true;
            this.m_cancel.Click += new System.EventHandler(this.OnCancel);
            // 
            // m_ok
            // 
            this.m_ok.AccessibleDescription = null;
            this.m_ok.AccessibleName = null;
            resources.ApplyResources(this.m_ok, "m_ok");
            this.m_ok.BackgroundImage = null;
            this.m_ok.Font = null;
            this.m_ok.Name = "m_ok";
            this.m_ok.UseVisualStyleBackColor = true;
            this.m_ok.Click += new System.EventHandler(this.OnOK);
            // 
            // m_main_tab
            // 
            this.m_main_tab.AccessibleDescription = null;
            this.m_main_tab.AccessibleName = null;
            resources.ApplyResources(this.m_main_tab, "m_main_tab");
            this.m_main_tab.BackgroundImage = null;
            this.m_main_tab.Controls.Add(this.tabPage1);
            this.m_main_tab.Controls.Add(this.tabPage6);
            this.m_main_tab.Font = null;
            this.m_main_tab.Multiline = true;
            this.m_main_tab.Name = "m_main_tab";
            this.m_main_tab.SelectedIndex = 0;
            this.m_main_tab.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
            // 
            // tabPage1
            // 
            this.tabPage1.AccessibleDescription = null;
            this.tabPage1.AccessibleName = null;
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.BackgroundImage = null;
            this.tabPage1.Controls.Add(this.m_label_co);
            this.tabPage1.Controls.Add(this.m_co);
            this.tabPage1.Controls.Add(this.m_label_postalCode);
            this.tabPage1.Controls.Add(this.m_postalCode);
            this.tabPage1.Controls.Add(this.m_label_st);
            this.tabPage1.Controls.Add(this.m_st);
            this.tabPage1.Controls.Add(this.m_label_l);
            this.tabPage1.Controls.Add(this.m_l);
            this.tabPage1.Controls.Add(this.m_label_street);
            this.tabPage1.Controls.Add(this.m_street);
            this.tabPage1.Controls.Add(this.m_label_description);
            this.tabPage1.Controls.Add(this.m_description);
            this.tabPage1.Controls.Add(this.m_icon);
            this.tabPage1.Controls.Add(this.pictureBox1);
            this.tabPage1.Controls.Add(this.m_displayName);
            this.tabPage1.Font = null;
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // m_label_co
            // 
            this.m_label_co.AccessibleDescription = null;
            this.m_label_co.AccessibleName = null;
            resources.ApplyResources(this.m_label_co, "m_label_co");
            this.m_label_co.Font = null;
            this.m_label_co.Name = "m_label_co";
            // 
            // m_co
            // 
            this.m_co.AccessibleDescription = null;
            this.m_co.AccessibleName = null;
            resources.ApplyResources(this.m_co, "m_co");
            this.m_co.BackgroundImage = null;
            this.m_co.Font = null;
            this.m_co.Name = "m_co";
            this.m_co.ReadOnly = true;
            // 
            // m_label_postalCode
            // 
            this.m_label_postalCode.AccessibleDescription = null;
            this.m_label_postalCode.AccessibleName = null;
            resources.ApplyResources(this.m_label_postalCode, "m_label_postalCode");
            this.m_label_postalCode.Font = null;
            this.m_label_postalCode.Name = "m_label_postalCode";
            // 
            // m_postalCode
            // 
            this.m_postalCode.AccessibleDescription = null;
            this.m_postalCode.AccessibleName = null;
            resources.ApplyResources(this.m_postalCode, "m_postalCode");
            this.m_postalCode.BackgroundImage = null;
            this.m_postalCode.Font = null;
            this.m_postalCode.Name = "m_postalCode";
            this.m_postalCode.TextChanged += new System.EventHandler(this.OnChanged);
            // 
            // m_label_st
            // 
            this.m_label_st.AccessibleDescription = null;
            this.m_label_st.AccessibleName = null;
            resources.ApplyResources(this.m_label_st, "m_label_st");
            this.m_label_st.Font = null;
            this.m_label_st.Name = "m_label_st";
            // 
            // m_st
            // 
            this.m_st.AccessibleDescription = null;
            this.m_st.AccessibleName = null;
            resources.ApplyResources(this.m_st, "m_st");
            this.m_st.BackgroundImage = null;
            this.m_st.Font = null;
            this.m_st.Name = "m_st";
            this.m_st.TextChanged += new System.EventHandler(this.OnChanged);
            // 
            // m_label_l
            // 
            this.m_label_l.AccessibleDescription = null;
            this.m_label_l.AccessibleName = null;
            resources.ApplyResources(this.m_label_l, "m_label_l");
            this.m_label_l.Font = null;
            this.m_label_l.Name = "m_label_l";
            // 
            // m_l
            // 
            this.m_l.AccessibleDescription = null;
            this.m_l.AccessibleName = null;
            resources.ApplyResources(this.m_l, "m_l");
            this.m_l.BackgroundImage = null;
            this.m_l.Font = null;
            this.m_l.Name = "m_l";
            this.m_l.TextChanged += new System.EventHandler(this.OnChanged);
            // 
            // m_label_street
            // 
            this.m_label_street.AccessibleDescription = null;
            this.m_label_street.AccessibleName = null;
            resources.ApplyResources(this.m_label_street, "m_label_street");
            this.m_label_street.Font = null;
            this.m_label_street.Name = "m_label_street";
            // 
            // m_street
            // 
            this.m_street.AccessibleDescription = null;
            this.m_street.AccessibleName = null;
            resources.ApplyResources(this.m_street, "m_street");
            this.m_street.BackgroundImage = null;
            this.m_street.Font = null;
            this.m_street.Name = "m_street";
            this.m_street.TextChanged += new System.EventHandler(this.OnChanged);
            // 
            // m_label_description
            // 
            this.m_label_description.AccessibleDescription = null;
            this.m_label_description.AccessibleName = null;
            resources.ApplyResources(this.m_label_description, "m_label_description");
            this.m_label_description.Font = null;
            this.m_label_description.Name = "m_label_description";
            // 
            // m_description
            // 
            this.m_description.AccessibleDescription = null;
            this.m_description.AccessibleName = null;
            resources.ApplyResources(this.m_description, "m_description");
            this.m_description.BackgroundImage = null;
            this.m_description.Font = null;
            this.m_description.Name = "m_description";
            this.m_description.TextChanged += new System.EventHandler(this.OnChanged);
            // 
            // m_icon
            // 
            this.m_icon.AccessibleDescription = null;
            this.m_icon.AccessibleName = null;
            resources.ApplyResources(this.m_icon, "m_icon");
            this.m_icon.BackColor = System.Drawing.Color.Transparent;
            this.m_icon.BackgroundImage = null;
            this.m_icon.Font = null;
            this.m_icon.Image = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.mailbox_big;
            this.m_icon.ImageLocation = null;
            this.m_icon.Name = "m_icon";
            this.m_icon.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.AccessibleDescription = null;
            this.pictureBox1.AccessibleName = null;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackgroundImage = null;
            this.pictureBox1.Font = null;
            this.pictureBox1.Image = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
            this.pictureBox1.ImageLocation = null;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // m_displayName
            // 
            this.m_displayName.AccessibleDescription = null;
            this.m_displayName.AccessibleName = null;
            resources.ApplyResources(this.m_displayName, "m_displayName");
            this.m_displayName.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_displayName.BackgroundImage = null;
            this.m_displayName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_displayName.Font = null;
            this.m_displayName.Name = "m_displayName";
            this.m_displayName.ReadOnly = true;
            // 
            // tabPage6
            // 
            this.tabPage6.AccessibleDescription = null;
            this.tabPage6.AccessibleName = null;
            resources.ApplyResources(this.tabPage6, "tabPage6");
            this.tabPage6.BackgroundImage = null;
            this.tabPage6.Controls.Add(this.label6);
            this.tabPage6.Controls.Add(this.m_userlist);
            this.tabPage6.Controls.Add(this.m_wizard);
            this.tabPage6.Controls.Add(this.m_version);
            this.tabPage6.Font = null;
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AccessibleDescription = null;
            this.label6.AccessibleName = null;
            resources.ApplyResources(this.label6, "label6");
            this.label6.Font = null;
            this.label6.Name = "label6";
            // 
            // m_userlist
            // 
            this.m_userlist.AccessibleDescription = null;
            this.m_userlist.AccessibleName = null;
            resources.ApplyResources(this.m_userlist, "m_userlist");
            this.m_userlist.BackgroundImage = null;
            this.m_userlist.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_col_user,
            this.m_col_fax,
            this.m_col_sms,
            this.m_col_voice});
            this.m_userlist.Font = null;
            this.m_userlist.FullRowSelect = true;
            this.m_userlist.GridLines = true;
            this.m_userlist.MultiSelect = false;
            this.m_userlist.Name = "m_userlist";
            this.m_userlist.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_userlist.UseCompatibleStateImageBehavior = false;
            this.m_userlist.View = System.Windows.Forms.View.Details;
            // 
            // m_col_user
            // 
            resources.ApplyResources(this.m_col_user, "m_col_user");
            // 
            // m_col_fax
            // 
            resources.ApplyResources(this.m_col_fax, "m_col_fax");
            // 
            // m_col_sms
            // 
            resources.ApplyResources(this.m_col_sms, "m_col_sms");
            // 
            // m_col_voice
            // 
            resources.ApplyResources(this.m_col_voice, "m_col_voice");
            // 
            // m_wizard
            // 
            this.m_wizard.AccessibleDescription = null;
            this.m_wizard.AccessibleName = null;
            resources.ApplyResources(this.m_wizard, "m_wizard");
            this.m_wizard.BackgroundImage = null;
            this.m_wizard.Font = null;
            this.m_wizard.Name = "m_wizard";
            this.m_wizard.UseVisualStyleBackColor = true;
            this.m_wizard.Click += new System.EventHandler(this.OnWizard);
            // 
            // m_version
            // 
            this.m_version.AccessibleDescription = null;
            this.m_version.AccessibleName = null;
            resources.ApplyResources(this.m_version, "m_version");
            this.m_version.Font = null;
            this.m_version.Name = "m_version";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.AccessibleDescription = null;
            this.toolStripButton1.AccessibleName = null;
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.BackgroundImage = null;
            this.toolStripButton1.Name = "toolStripButton1";
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.AccessibleDescription = null;
            this.toolStripButton2.AccessibleName = null;
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            this.toolStripButton2.BackgroundImage = null;
            this.toolStripButton2.Name = "toolStripButton2";
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // FolderProperties
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.m_main_tab);
            this.Controls.Add(this.m_ok);
            this.Controls.Add(this.m_cancel);
            this.Controls.Add(this.m_apply);
            this.Controls.Add(this.m_help);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FolderProperties";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.OnLoad);
            this.m_main_tab.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_icon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabPage6.ResumeLayout(false);
            this.tabPage6.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }

    /// <summary>
    /// List row for one directory object: the cn as text, then the fax, SMS and voice sub-items in
    /// the order of the list's columns.
    /// </summary>
    public class OfficeMasterItem:ListViewItem
    {
        public OfficeMasterItem(string DN)
        {
	        Fadsi2 adsi = new Fadsi2();
	        // If the object cannot be opened, the row keeps no text, no sub-items and the default
	        // image index.
	        if(adsi.OpenObject(DN))
	        {
                Text = adsi.GetAttribute("cn");
		        //fax
		        string fax="";
		        //sms
		        string sms="";
		        //voice
		        string vox="";

		        // The proxyAddresses values are scanned for typed entries, and the last
		        // objectClass value picks the icon.
		        string[] users = adsi.GetMultiValueAttributes("proxyAddresses");
		        string[] temp_obj = adsi.GetMultiValueAttributes("objectClass");
		        String obj = temp_obj[temp_obj.Length-1];
		        for(int eacharray=0;eacharray<users.Length;eacharray++)
		        {
			        // The match is case-sensitive and may occur anywhere in the value, but
			        // Substring(4) always drops the first four characters, for example
			        // "FAX:5551234" gives "5551234". A later matching entry overwrites an earlier
			        // one.
			        if (users[eacharray].Contains("FAX:"))
			        {
				        fax=users[eacharray].Substring(4);		
			        }
			        if(users[eacharray].Contains("SMS:"))
			        {
				        sms=users[eacharray].Substring(4);
			        }
			        if(users[eacharray].Contains("VOX:"))
			        {
				        vox=users[eacharray].Substring(4);
			        }
		        }
			
		        // Exactly three sub-items are added, empty strings where no address was found, so
		        // the columns stay aligned.
		        SubItems.Add(fax);
		        SubItems.Add(sms);
		        SubItems.Add(vox);

				switch( obj )
				{
					case "user" :
						ImageIndex = 0;
						break;
					case "group" :
						ImageIndex = 1;
						break;
					case "publicFolder" :
						ImageIndex = 2;
						break;
					case "contact" :
						ImageIndex = 3;
						break;
					// Any other class, such as a nested organizational unit matched by the filter,
					// gets the folder image at index 4.
					default :
						ImageIndex = 4;
						break;
				}
	        }
        }
    }

}
