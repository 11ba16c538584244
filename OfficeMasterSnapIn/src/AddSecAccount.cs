/*
 * Shows a dialog that picks a directory user or group and a role, then turns them into an Active
 * Directory access rule. The constructor fills the role list and disables OK. Browsing fills the
 * read-only trustee box, and that box's text change turns OK on or off. Changing the role updates
 * its description. On OK, OnApply maps the role index to a set of rights and stores an allow rule,
 * which callers read through ACE.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    public class AddSecAccount : Form
    {
        /// <summary>
        /// Stays null until OnApply succeeds; a failed apply leaves the previous value in place.
        /// </summary>
        private System.DirectoryServices.ActiveDirectoryAccessRule m_Ace;
        private IContainer components;
        private TabControl m_maintab;
        private TabPage m_mainpage;
        private GroupBox m_role_group;
        private ComboBox m_role;
        private Label m_label_1;
        private Button m_browse;
        private TextBox m_trustee;
        private Button m_cancel;
        private Button m_ok;
        private Label m_role_desc;

        public AddSecAccount()
        {
            InitializeComponent();

            // Item order matters: indexes 0, 1 and 2 are matched by the switches in
            // OnSelChangeRole and OnApply.
            m_role.Items.Add(GetResourceString("ids_admin"));
            m_role.Items.Add(GetResourceString("ids_admin_readonly"));
            m_role.Items.Add(GetResourceString("ids_admin_full"));
            m_role_desc.Text = GetResourceString("ids_admin_desc");
            // Moving from no selection to index 0 raises SelectedIndexChanged, so OnSelChangeRole
            // sets the description again.
            m_role.SelectedIndex = 0;
            // Enabled only once the trustee box gets text through OnChangeTrustee.
            m_ok.Enabled = false;
        }

        public System.DirectoryServices.ActiveDirectoryAccessRule ACE => m_Ace;

        private string GetResourceString(string str)
        {
            // Both resource managers are built again on every lookup.
            System.Resources.ResourceManager satelliteManager = new System.Resources.ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", GetType().Assembly);
            System.Resources.ResourceManager mainManager = Properties.Resources.ResourceManager;
            // The main resources are tried only if the satellite lookup throws; a null result from
            // the satellite is returned as it is.
            try
            {
                return satelliteManager.GetString(str);
            }
            catch
            {
                try
                {
                    return mainManager.GetString(str);
                }
                catch
                {
                    return "<?>";
                }
            }
        }

        private void OnBrowse(object sender, EventArgs e)
        {
            string caption = GetResourceString("ids_get_trustee");
            ADsBrowser dlg = new ADsBrowser();
            dlg.Headline = caption;
            dlg.Owner = this;
            // The filter matches users, groups, organizational units and containers, excluding
            // contacts and common names ending in "$".
            dlg.InitBrowser(ADRootType.rootDomain, "(&(|(objectClass=user)(objectClass=group)(objectClass=organizationalUnit)(objectClass=container))(!(objectClass=contact))(!(cn=*$)))", "(&(|(objectClass=user)(objectClass=group)(objectClass=organizationalUnit)(objectClass=container))(!(objectClass=contact))(!(cn=*$)))", "");
            // Only users and groups can be chosen; the other classes in the filter stay browsable.
            dlg.SetFilterObjectClass("user", "group");

            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                // Setting the text raises TextChanged, which enables OK through OnChangeTrustee.
                m_trustee.Text = dlg.GetAccountName();
            }
        }

        private void OnChangeTrustee(object sender, EventArgs e)
        {
            if (m_trustee.Text.Equals(""))
            {
                m_ok.Enabled = false;
                return;
            }
            m_ok.Enabled = true;
        }

        private void OnSelChangeRole(object sender, EventArgs e)
        {
            // The default branch also covers -1 (no selection), which shows the description for
            // index 0.
            switch (m_role.SelectedIndex)
            {
                case 0:
                default:
                    m_role_desc.Text = GetResourceString("ids_admin_desc");
                    break;
                case 1:
                    m_role_desc.Text = GetResourceString("ids_admin_readonly_desc");
                    break;
                case 2:
                    m_role_desc.Text = GetResourceString("ids_admin_full_desc");
                    break;
            }
        }

        private bool OnApply()
        {
            try
            {
                // Any failure, such as an empty or unresolvable name, is caught below and makes
                // the method return false.
                System.Security.Principal.NTAccount account = new System.Security.Principal.NTAccount(m_trustee.Text);

                // If the index is none of 0, 1 or 2, these read-and-list rights stay in force, the
                // same as case 1.
                System.DirectoryServices.ActiveDirectoryRights ar = System.DirectoryServices.ActiveDirectoryRights.ReadControl | System.DirectoryServices.ActiveDirectoryRights.ListChildren | System.DirectoryServices.ActiveDirectoryRights.ReadProperty;
                System.Security.AccessControl.AccessControlType act = System.Security.AccessControl.AccessControlType.Allow;

                switch (m_role.SelectedIndex)
                {
                    case 0:
                        // Index 0 grants broad read, write, create and delete-tree rights but not
                        // GenericAll; index 2 grants GenericAll.
                        ar = System.DirectoryServices.ActiveDirectoryRights.ReadControl | System.DirectoryServices.ActiveDirectoryRights.WriteOwner |
                             System.DirectoryServices.ActiveDirectoryRights.CreateChild | System.DirectoryServices.ActiveDirectoryRights.ListChildren | 
                             System.DirectoryServices.ActiveDirectoryRights.Self | System.DirectoryServices.ActiveDirectoryRights.ReadProperty | 
                             System.DirectoryServices.ActiveDirectoryRights.WriteProperty | System.DirectoryServices.ActiveDirectoryRights.DeleteTree | 
                             System.DirectoryServices.ActiveDirectoryRights.ListObject | System.DirectoryServices.ActiveDirectoryRights.ExtendedRight;
                        break;
                    case 1:
                        ar = System.DirectoryServices.ActiveDirectoryRights.ReadControl | System.DirectoryServices.ActiveDirectoryRights.ListChildren | System.DirectoryServices.ActiveDirectoryRights.ReadProperty;
                        break;
                    case 2:
                        ar = System.DirectoryServices.ActiveDirectoryRights.GenericAll;
                        break;
                }

                // Inheritance All applies the rule to the object itself and to all its
                // descendants.
                m_Ace = new System.DirectoryServices.ActiveDirectoryAccessRule(account, ar, act, System.DirectoryServices.ActiveDirectorySecurityInheritance.All);

                return true;
            }
            catch
            { }
            return false;
        }

        private void OnCancel(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void OnOK(object sender, EventArgs e)
        {
            // If OnApply fails, DialogResult is not set to OK, but the form still closes.
            if (OnApply())
            {
                DialogResult = DialogResult.OK;
            }
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components and may be null.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddSecAccount));
            this.m_maintab = new System.Windows.Forms.TabControl();
            this.m_mainpage = new System.Windows.Forms.TabPage();
            this.m_role_group = new System.Windows.Forms.GroupBox();
            this.m_role_desc = new System.Windows.Forms.Label();
            this.m_role = new System.Windows.Forms.ComboBox();
            this.m_label_1 = new System.Windows.Forms.Label();
            this.m_browse = new System.Windows.Forms.Button();
            this.m_trustee = new System.Windows.Forms.TextBox();
            this.m_cancel = new System.Windows.Forms.Button();
            this.m_ok = new System.Windows.Forms.Button();
            this.m_maintab.SuspendLayout();
            this.m_mainpage.SuspendLayout();
            this.m_role_group.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_maintab
            // 
            this.m_maintab.AccessibleDescription = null;
            this.m_maintab.AccessibleName = null;
            resources.ApplyResources(this.m_maintab, "m_maintab");
            this.m_maintab.BackgroundImage = null;
            this.m_maintab.Controls.Add(this.m_mainpage);
            this.m_maintab.Name = "m_maintab";
            this.m_maintab.SelectedIndex = 0;
            // 
            // m_mainpage
            // 
            this.m_mainpage.AccessibleDescription = null;
            this.m_mainpage.AccessibleName = null;
            resources.ApplyResources(this.m_mainpage, "m_mainpage");
            this.m_mainpage.BackgroundImage = null;
            this.m_mainpage.Controls.Add(this.m_role_group);
            this.m_mainpage.Controls.Add(this.m_role);
            this.m_mainpage.Controls.Add(this.m_label_1);
            this.m_mainpage.Controls.Add(this.m_browse);
            this.m_mainpage.Controls.Add(this.m_trustee);
            this.m_mainpage.Name = "m_mainpage";
            this.m_mainpage.UseVisualStyleBackColor = true;
            // 
            // m_role_group
            // 
            this.m_role_group.AccessibleDescription = null;
            this.m_role_group.AccessibleName = null;
            resources.ApplyResources(this.m_role_group, "m_role_group");
            this.m_role_group.BackgroundImage = null;
            this.m_role_group.Controls.Add(this.m_role_desc);
            this.m_role_group.Font = null;
            this.m_role_group.Name = "m_role_group";
            this.m_role_group.TabStop = false;
            // 
            // m_role_desc
            // 
            this.m_role_desc.AccessibleDescription = null;
            this.m_role_desc.AccessibleName = null;
            resources.ApplyResources(this.m_role_desc, "m_role_desc");
            this.m_role_desc.Font = null;
            this.m_role_desc.Name = "m_role_desc";
            // 
            // m_role
            // 
            this.m_role.AccessibleDescription = null;
            this.m_role.AccessibleName = null;
            resources.ApplyResources(this.m_role, "m_role");
            this.m_role.BackgroundImage = null;
            this.m_role.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_role.Font = null;
            this.m_role.FormattingEnabled = true;
            this.m_role.Name = "m_role";
            this.m_role.SelectedIndexChanged += new System.EventHandler(this.OnSelChangeRole);
            // 
            // m_label_1
            // 
            this.m_label_1.AccessibleDescription = null;
            this.m_label_1.AccessibleName = null;
            resources.ApplyResources(this.m_label_1, "m_label_1");
            this.m_label_1.Font = null;
            this.m_label_1.Name = "m_label_1";
            // 
            // m_browse
            // 
            this.m_browse.AccessibleDescription = null;
            this.m_browse.AccessibleName = null;
            resources.ApplyResources(this.m_browse, "m_browse");
            this.m_browse.BackgroundImage = null;
            this.m_browse.Name = "m_browse";
            this.m_browse.UseVisualStyleBackColor = true;
            this.m_browse.Click += new System.EventHandler(this.OnBrowse);
            // 
            // m_trustee
            // 
            this.m_trustee.AccessibleDescription = null;
            this.m_trustee.AccessibleName = null;
            resources.ApplyResources(this.m_trustee, "m_trustee");
            this.m_trustee.BackgroundImage = null;
            this.m_trustee.Font = null;
            this.m_trustee.Name = "m_trustee";
            this.m_trustee.ReadOnly = true;
            this.m_trustee.TextChanged += new System.EventHandler(this.OnChangeTrustee);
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
            // AddSecAccount
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.m_ok);
            this.Controls.Add(this.m_cancel);
            this.Controls.Add(this.m_maintab);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "AddSecAccount";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.m_maintab.ResumeLayout(false);
            this.m_mainpage.ResumeLayout(false);
            this.m_mainpage.PerformLayout();
            this.m_role_group.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
