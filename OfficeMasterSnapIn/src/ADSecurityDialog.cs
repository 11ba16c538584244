/*
 * Edits the explicit allow permissions on one directory object in a modal dialog. The constructor
 * binds a DirectoryEntry to the given distinguished name, and InitializeList fills the list view
 * from that entry's security descriptor, grouping rules by trustee. Add, Remove and list clicks
 * change only the list items and enable Apply. OnApply compares the list with the descriptor in a
 * fixed order: it marks existing trustees, removes dropped rules, replaces changed single rules
 * and adds new ones. It then commits, or on any error reports it and reloads the list from a
 * freshly bound entry.
 */
using System;
using System.ComponentModel;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.Drawing;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// Lists the explicit allow entries on one directory object, grouped per trustee, and writes
    /// adds, removals and role changes back on Apply.
    /// </summary>
    public class ADSecurityDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Distinguished name kept so the entry can be bound again after a failed Apply.
        /// </summary>
        private string m_dn = "";
        /// <summary>
        /// Holds the cached security descriptor that all edits go into until CommitChanges; it is
        /// replaced after a failed Apply.
        /// </summary>
        private DirectoryEntry m_entry;
        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private PictureBox m_keys;
        private Label m_label1;
        private Label m_label2;
        private ListView m_account_list;
        private Button m_apply;
        private Button m_cancel;
        private Button m_ok;
        private PictureBox m_line_2;
        private PictureBox m_line_1;
        private ColumnHeader m_header_1;
        private ToolStrip m_accounts;
        private ToolStripButton m_account_add;
        private ToolStripButton m_account_remove;
        private ColumnHeader m_header_2;

        public ADSecurityDialog(string DN)
        {
            InitializeComponent();
            // The location is set after InitializeComponent so it overrides the position applied
            // from resources.
            m_accounts.Renderer = new SpecialToolStripRenderer();
            m_accounts.Location = new Point(13, 90);

            m_dn = DN;

            // The order of these Add calls fixes each image's index in the list's small image
            // list: user 0, group 1, computer 2, question 3.
            ImageList images = new ImageList();
            images.TransparentColor = Color.White;
            images.Images.Add(Properties.Resources.user);
            images.Images.Add(Properties.Resources.group);
            images.Images.Add(Properties.Resources.computer);
            images.Images.Add(Properties.Resources.question);
            m_account_list.SmallImageList = images;

            m_entry = new DirectoryEntry("LDAP://" + m_dn);
            // Sealing is added on top of the default authentication flags, so the security
            // descriptor is read and written encrypted.
            m_entry.AuthenticationType |= AuthenticationTypes.Sealing;
            InitializeList();

            // Apply starts disabled whatever the resources set; after this only SetModified
            // enables it.
            m_apply.Enabled = false;
        }

        /// <summary>
        /// Matches by account name without regard to case, so several rules for one trustee share
        /// one list item.
        /// </summary>
        private ADSecItem GetItemByACE(ActiveDirectoryAccessRule Ace)
        {
            foreach (ADSecItem lvi in m_account_list.Items)
            {
                if (Ace.IdentityReference.Value.ToLower() == lvi.Trustee.ToLower())
                {
                    return lvi;
                }
            }
            // A null result tells InitializeList to create a new item for this trustee.
            return null;
        }
        
        private void InitializeList()
        {
            // -1 selects the first item.
            InitializeList(-1);
        }

        /// <summary>
        /// Only explicit rules count, since inherited rules are excluded; allow rules granting only
        /// ExtendedRight are skipped in every pass.
        /// </summary>
        private void InitializeList(int sel)
        {
            try
            {
                // Identities come back as NTAccount names. The list is not cleared here, so
                // callers must start from an empty list or items would be duplicated.
                foreach (ActiveDirectoryAccessRule Ace in m_entry.ObjectSecurity.GetAccessRules(true, false, typeof(NTAccount)))
                {
                    if (Ace.AccessControlType == AccessControlType.Allow &&
                        Ace.ActiveDirectoryRights != ActiveDirectoryRights.ExtendedRight)
                    {
                        // Two allow rules for one account, such as ReadProperty and WriteProperty,
                        // end up as one item, with the second rule appended to its AceItems.
                        ADSecItem lvi = GetItemByACE(Ace);
                        if (lvi == null)
                        {
                            lvi = new ADSecItem(Ace);
                            m_account_list.Items.Add(lvi);
                        }
                        else
                        {
                            lvi.AceItems.Add(Ace);
                        }
                    }
                }
                m_account_list.Select();
                if (m_account_list.Items.Count > 0)
                {
                    m_account_remove.Enabled = true;
                    // The list sorts ascending, so indices refer to sorted positions, not to the
                    // order of the rules.
                    if (sel == -1)
                    {
                        m_account_list.Items[0].Selected = true;
                    }
                    else
                    {
                        // sel must be a valid index; an out-of-range value throws and lands in the
                        // catch, which disables all editing.
                        m_account_list.Items[sel].Selected = true;
                    }                    
                }
                // Called directly to set the Remove button from the new selection.
                OnListClick(null, null);
            }
            catch
            {
                m_account_remove.Enabled = false;
                m_account_add.Enabled = false;
                m_apply.Enabled = false;
                m_ok.Enabled = false;
            }
        }

        private void SetModified()
        {
            m_apply.Enabled = true;
        }

        private void OnAdd(object sender, EventArgs e)
        {
            // dlg.ACE is the rule built by the add dialog and is read only after it returns OK.
            AddSecAccount dlg = new AddSecAccount();
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                // A trustee that is already listed is rejected instead of merged, so each item
                // keeps a single new rule.
                if (TrusteeAlreadyPresent(dlg.ACE) == false)
                {
                    AddAccessRule(dlg.ACE);
                }
                else
                {
                    MessageBox.Show(GetResourceString("ids_trustee_present"), GetResourceString("ids_basenode_delegate"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Compares SIDs, not names, so one account typed in another form is still detected.
        /// </summary>
        private bool TrusteeAlreadyPresent(ActiveDirectoryAccessRule Ace)
        {
            // GetSid is called again on each pass; a trustee whose name can't be translated yields
            // "" every time.
            foreach (ADSecItem item in m_account_list.Items)
            {
                if (GetSid(Ace) == item.SID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// An identity that cannot be translated yields "", which never matches a stored SID unless
        /// that SID is also "".
        /// </summary>
        private string GetSid(ActiveDirectoryAccessRule Ace)
        {
            try
            {
                return Ace.IdentityReference.Translate(typeof(SecurityIdentifier)).Value;
            }
            catch {}
            return "";
        }

        private void AddAccessRule(ActiveDirectoryAccessRule Ace)
        {
            // The rule exists only in the list until OnApply, where its BoolTag decides whether it
            // is added.
            ADSecItem item = new ADSecItem(Ace);
            m_account_list.Items.Add(item);
            // This count is always positive after the add above.
            if (m_account_list.Items.Count > 0)
            {
                m_account_remove.Enabled = true;
            }
            SetModified();
        }

        private void OnRemove(object sender, EventArgs e)
        {
            try
            {
                // Throws when nothing is selected; the catch then just refreshes the Remove
                // button.
                int SelIndex = m_account_list.SelectedIndices[0];
                // MultiSelect is off, so this loop removes at most one item.
                foreach (ADSecItem item in m_account_list.SelectedItems)
                {
                    m_account_list.Items.Remove(item);
                    SetModified();
                }
                // After deleting the last row, selection moves to the new last row; otherwise the
                // row now at the same index is selected.
                if (SelIndex >= m_account_list.Items.Count)
                {
                    if (m_account_list.Items.Count > 0)
                    {
                        // For example, with three rows and the last (index 2) removed, 2 >= 2, so
                        // the new last row at index 1 is selected.
                        SelIndex = m_account_list.Items.Count - 1;
                        m_account_list.Items[SelIndex].Selected = true;
                    }
                }
                else
                {
                    m_account_list.Items[SelIndex].Selected = true;
                }
            }
            catch { }
            if (m_account_list.Items.Count == 0)
            {
                m_account_remove.Enabled = false;
            }
            // Runs after the catch as well, so the Remove button always reflects the final
            // selection.
            OnListClick(null, null);
        }

        private void OnListClick(object sender, EventArgs e)
        {
            if (m_account_list.SelectedItems.Count > 0)
            {
                // Only the first selected item matters because multi-selection is off.
                ADSecItem lvi = (ADSecItem)m_account_list.SelectedItems[0];
                // Built-in objects and trustees holding more than one rule cannot be removed here,
                // since one list item cannot stand for several rules.
                if (lvi.SystemObject || lvi.AceItems.Count > 1)
                {
                    m_account_remove.Enabled = false;
                }
                else
                {
                    m_account_remove.Enabled = true;
                }
            }
            else
            {
                m_account_remove.Enabled = false;
            }
        }

        private void OnOK(object sender, EventArgs e)
        {
            // Apply is enabled only when there are unsaved changes, so OK writes only then.
            if (m_apply.Enabled == true)
            {
                OnApply(sender, e);
            }
            // The dialog closes with OK after OnApply returns, whatever OnApply reported.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnCancel(object sender, EventArgs e)
        {
            // Nothing is written, and edits stay only in the entry's cached descriptor.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Clears BoolTag for every trustee already on the object, so only newly added items stay
        /// marked for adding.
        /// </summary>
        private void PrepareApply()
        {
            // This runs before any removal, so every trustee originally on the object is matched.
            foreach (ActiveDirectoryAccessRule Ace in m_entry.ObjectSecurity.GetAccessRules(true, false, typeof(NTAccount)))
            {
                if (Ace.AccessControlType == AccessControlType.Allow &&
                    Ace.ActiveDirectoryRights != ActiveDirectoryRights.ExtendedRight)
                {
                    string sid = GetSid(Ace);
                    foreach (ADSecItem item in m_account_list.Items)
                    {
                        if (sid == item.SID)
                        {
                            // An item keeps BoolTag only if no remaining rule has its SID.
                            item.BoolTag = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes each explicit allow rule whose trustee no longer has a list item; failures are
        /// collected as text, not thrown.
        /// </summary>
        private string RemoveACEs()
        {
            string strerr = "";
            ActiveDirectorySecurity sd = m_entry.ObjectSecurity;
            foreach (ActiveDirectoryAccessRule Ace in sd.GetAccessRules(true, false, typeof(NTAccount)))
            {
                if (Ace.AccessControlType == AccessControlType.Allow &&
                    Ace.ActiveDirectoryRights != ActiveDirectoryRights.ExtendedRight)
                {
                    bool removeace = false;
                    // The flag is set when some item still has this SID; the rule is removed only
                    // when it stays unset.
                    string sid = GetSid(Ace);
                    foreach (ADSecItem item in m_account_list.Items)
                    {
                        if (sid == item.SID)
                        {
                            removeace = true;
                        }
                    }
                    try
                    {
                        if (!removeace)
                        {
                            // Once a trustee's item is gone, every one of its rules that passes
                            // the filter goes, since each is checked on its own.
                            sd.RemoveAccessRule(Ace);
                        }
                    }
                    catch (Exception ex)
                    {
                        strerr += Ace.IdentityReference.Value + "cannot be removed.\r\n" + ex.Message + "\r\n\r\n"; 
                    }
                }
            }
            return strerr;
        }

        /// <summary>
        /// Order matters: PrepareApply must run before adds so existing trustees are not added
        /// twice, and removals run before role changes.
        /// </summary>
        private void OnApply(object sender, EventArgs e)
        {
            // Removals, replacements and adds all go into this descriptor, which is written only
            // by the later CommitChanges.
            ActiveDirectorySecurity sd = m_entry.ObjectSecurity;
            string strerr = "";
            PrepareApply();
            strerr = RemoveACEs();

            // The rules are read again after RemoveACEs, so only rules that remain are compared.
            foreach (ActiveDirectoryAccessRule Ace in sd.GetAccessRules(true, false, typeof(NTAccount)))
            {
                if (Ace.AccessControlType == AccessControlType.Allow &&
                    Ace.ActiveDirectoryRights != ActiveDirectoryRights.ExtendedRight)
                {
                    string sid = GetSid(Ace);
                    foreach (ADSecItem item in m_account_list.Items)
                    {
                        // Only single-rule trustees whose rights differ are replaced, so
                        // multi-rule trustees are never rewritten.
                        if (item.AceItems.Count == 1 && sid == item.SID && Ace.ActiveDirectoryRights != item.AceItems[0].ActiveDirectoryRights)
                        {
                            try
                            {
                                // For example, if a single-rule item now holds GenericRead while
                                // the object's rule grants GenericAll, the rights differ and the
                                // item's rule is set in its place. SetAccessRule replaces the
                                // trustee's rules of the same access type with this one.
                                sd.SetAccessRule(item.AceItems[0]);
                            }
                            catch (Exception ex)
                            {
                                strerr += item.ToolTipText + "cannot be modified.\r\n" + ex.Message + "\r\n\r\n";
                            }
                        }
                    }
                }
            }
            foreach (ADSecItem item in m_account_list.Items)
            {
                // BoolTag still set after PrepareApply means the trustee is not on the object yet.
                if (item.BoolTag && item.AceItems.Count == 1)
                {
                    try
                    {
                        sd.AddAccessRule(item.AceItems[0]);
                    }
                    catch (Exception ex)
                    {
                        strerr += item.ToolTipText + "cannot be added.\r\n" + ex.Message + "\r\n\r\n";
                    }
                }
            }

            // On any error nothing is committed and the list is reloaded from the object's current
            // descriptor, dropping unsaved edits.
            if (strerr != "")
            {
                MessageBox.Show(GetResourceString("ids_delegation_error") + "\r\n" + strerr, GetResourceString("ids_basenode_delegate"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // With nothing selected, the reload selects the first row.
                int SelIndex = 0;
                if (m_account_list.SelectedItems.Count > 0)
                {
                    SelIndex = m_account_list.SelectedIndices[0];
                }
                // Cleared first because InitializeList appends to the existing items.
                m_account_list.Items.Clear();
                // Binding a new entry drops the cached descriptor that holds the failed edits, so
                // the reload shows what the directory holds.
                m_entry.Dispose();
                m_entry = new DirectoryEntry("LDAP://" + m_dn);
                m_entry.AuthenticationType |= AuthenticationTypes.Sealing;
                InitializeList(SelIndex);
            }
            else
            {
                // Changes reach the directory only here; before this they exist only in the cached
                // security descriptor.
                m_entry.CommitChanges();
                // Nothing remains unsaved, so OK will not apply again.
                m_apply.Enabled = false;
            }
        }

        private string GetResourceString(string str)
        {
            // A new pair of managers is built on each call. The main manager is used only when the
            // satellite lookup throws, and "<?>" is returned only when both throw.
            System.Resources.ResourceManager satelliteManager = new System.Resources.ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", GetType().Assembly);
            System.Resources.ResourceManager mainManager = Properties.Resources.ResourceManager;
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

        /// <summary>
        /// Releases the designer components and then the form's own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The list sorts ascending, allows one selection and is wired only to
        /// Click, so the Remove button is refreshed on mouse clicks and on this class's direct
        /// OnListClick calls.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ADSecurityDialog));
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_label2 = new System.Windows.Forms.Label();
            this.m_label1 = new System.Windows.Forms.Label();
            this.m_keys = new System.Windows.Forms.PictureBox();
            this.m_account_list = new System.Windows.Forms.ListView();
            this.m_header_1 = new System.Windows.Forms.ColumnHeader();
            this.m_header_2 = new System.Windows.Forms.ColumnHeader();
            this.m_apply = new System.Windows.Forms.Button();
            this.m_cancel = new System.Windows.Forms.Button();
            this.m_ok = new System.Windows.Forms.Button();
            this.m_line_2 = new System.Windows.Forms.PictureBox();
            this.m_line_1 = new System.Windows.Forms.PictureBox();
            this.m_accounts = new System.Windows.Forms.ToolStrip();
            this.m_account_add = new System.Windows.Forms.ToolStripButton();
            this.m_account_remove = new System.Windows.Forms.ToolStripButton();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_keys)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_line_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_line_1)).BeginInit();
            this.m_accounts.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.m_label2);
            this.panel1.Controls.Add(this.m_label1);
            this.panel1.Controls.Add(this.m_keys);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // m_label2
            // 
            resources.ApplyResources(this.m_label2, "m_label2");
            this.m_label2.Name = "m_label2";
            // 
            // m_label1
            // 
            resources.ApplyResources(this.m_label1, "m_label1");
            this.m_label1.Name = "m_label1";
            // 
            // m_keys
            // 
            this.m_keys.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.keys;
            resources.ApplyResources(this.m_keys, "m_keys");
            this.m_keys.Name = "m_keys";
            this.m_keys.TabStop = false;
            // 
            // m_account_list
            // 
            this.m_account_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_header_1,
            this.m_header_2});
            this.m_account_list.FullRowSelect = true;
            this.m_account_list.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m_account_list.HideSelection = false;
            resources.ApplyResources(this.m_account_list, "m_account_list");
            this.m_account_list.MultiSelect = false;
            this.m_account_list.Name = "m_account_list";
            this.m_account_list.ShowItemToolTips = true;
            this.m_account_list.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_account_list.UseCompatibleStateImageBehavior = false;
            this.m_account_list.View = System.Windows.Forms.View.Details;
            this.m_account_list.Click += new System.EventHandler(this.OnListClick);
            // 
            // m_header_1
            // 
            resources.ApplyResources(this.m_header_1, "m_header_1");
            // 
            // m_header_2
            // 
            resources.ApplyResources(this.m_header_2, "m_header_2");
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
            // m_line_2
            // 
            this.m_line_2.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
            resources.ApplyResources(this.m_line_2, "m_line_2");
            this.m_line_2.Name = "m_line_2";
            this.m_line_2.TabStop = false;
            // 
            // m_line_1
            // 
            this.m_line_1.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
            resources.ApplyResources(this.m_line_1, "m_line_1");
            this.m_line_1.Name = "m_line_1";
            this.m_line_1.TabStop = false;
            // 
            // m_accounts
            // 
            this.m_accounts.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.m_accounts, "m_accounts");
            this.m_accounts.CanOverflow = false;
            this.m_accounts.GripMargin = new System.Windows.Forms.Padding(0);
            this.m_accounts.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_accounts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_account_add,
            this.m_account_remove});
            this.m_accounts.Name = "m_accounts";
            this.m_accounts.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // m_account_add
            // 
            resources.ApplyResources(this.m_account_add, "m_account_add");
            this.m_account_add.Name = "m_account_add";
            this.m_account_add.Click += new System.EventHandler(this.OnAdd);
            // 
            // m_account_remove
            // 
            resources.ApplyResources(this.m_account_remove, "m_account_remove");
            this.m_account_remove.Name = "m_account_remove";
            this.m_account_remove.Click += new System.EventHandler(this.OnRemove);
            // 
            // ADSecurityDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_accounts);
            this.Controls.Add(this.m_line_1);
            this.Controls.Add(this.m_line_2);
            this.Controls.Add(this.m_ok);
            this.Controls.Add(this.m_cancel);
            this.Controls.Add(this.m_apply);
            this.Controls.Add(this.m_account_list);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "ADSecurityDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_keys)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_line_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_line_1)).EndInit();
            this.m_accounts.ResumeLayout(false);
            this.m_accounts.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
