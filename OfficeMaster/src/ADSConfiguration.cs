/*
 * A Windows Forms dialog that edits one directory-service entry: a display name, lists of DC and
 * GC server names, a port, a GC flag and credentials. Callers load an existing entry through the
 * ItemData setter, show the form, and read the edited entry back through the getter once the
 * dialog closes. OnOK gives a brand-new entry a GUID before closing with OK. EnableWizardMode
 * picks either a tabbed Back/Next/Finish flow or a plain OK/Cancel layout by moving controls and
 * shrinking the form. Each list's Edit and Remove buttons follow its selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Reflection;

using Microsoft.ManagementConsole.OfficeMaster.Core;

#pragma warning disable CA1416 // Windows Forms, Drawing classes

namespace Microsoft.ManagementConsole.OfficeMaster
{
    public partial class ADSConfiguration : System.Windows.Forms.Form
    {
        public ADSConfiguration()
        {
            InitializeComponent();
            // Back starts disabled. OnNext enables it once the user moves past the first page, and
            // OnBack disables it again on returning to index 0.
            this.m_back.Enabled = false;
            // The handler ignores its arguments, so nulls are passed just to set the DC
            // Edit/Remove buttons from the list's initial state.
            this.OnDCSelchange(null, null);
        }

        /// <summary>
        /// Enables/disables the wizard mode
        /// </summary>
        /// <param name="enable">true to enable the wizard mode, false to disable</param>
        public void EnableWizardMode(bool enable)
        {
            if (enable)
            {
                // All offsets are in pixels and are relative to the controls' current positions,
                // so each call shifts the layout again. The tab control moves up 30 and left 10,
                // and the form narrows by 20.
                int icon_removal_delta_horiz = 10;
                int icon_removal_delta_vertical = 30;
                int icon_removal_delta_size = 20;

                Point pt = m_tab.Location;
                pt.Y -= icon_removal_delta_vertical;
                pt.X -= icon_removal_delta_horiz;
                this.Width-=icon_removal_delta_size;
                m_tab.Location = pt;

                //relocate the buttons to the new space
                int horiz_space_between=20;
                // The three navigation buttons move up 25 and left 20 into the freed space, and
                // the form loses 55 pixels of height.
                int button_space_adjust = 25;
                int form_height_adjust = 55;
                pt = m_back.Location;
                pt.Y -= button_space_adjust;
                pt.X -= horiz_space_between;
                m_back.Location = pt;

                pt = m_next.Location;
                pt.Y -= button_space_adjust;
                pt.X -= horiz_space_between;
                m_next.Location = pt;

                pt = m_cancel_2.Location;
                pt.Y -= button_space_adjust;
                pt.X -= horiz_space_between;
                this.Height -= form_height_adjust;
                m_cancel_2.Location = pt;
            }
            else
            {
                // Without wizard mode the navigation buttons are hidden. OK and Cancel move up 25
                // with no horizontal shift, and the form shrinks by 25.
                this.m_back.Hide();
                this.m_next.Hide();
                this.m_cancel_2.Hide();

                int button_shift_right = 0;
                int button_shift_down = 25;
                int form_icon_removal_delta_size = 25;

                Point pt = m_ok.Location;
                pt.Y -= button_shift_down;
                pt.X -= button_shift_right;
                m_ok.Location = pt;

                pt = m_cancel.Location;
                pt.Y -= button_shift_down;
                pt.X -= button_shift_right;
                this.Height -= form_icon_removal_delta_size;
                m_cancel.Location = pt;
            }
        }

        //=== START MULTILANGUAGE SUPPORT ===

        /// <summary>
        /// returns a localized string
        /// </summary>
        /// <param name="str">the string ID</param>
        /// <returns>the localized string</returns>
        public String GetString(String str)
        {
            System.Resources.ResourceManager satelliteRM = new System.Resources.ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", this.GetType().Assembly);
            System.Resources.ResourceManager localRM = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;

            // ResourceManager.GetString returns null for an unknown key instead of throwing. The
            // fallback to the project resources therefore runs only when the satellite lookup
            // throws, for example when its resource set cannot be found. The placeholder is
            // returned only if both lookups throw.
            try
            {
                return satelliteRM.GetString(str);
            }
            catch
            {
                try
                {
                    return localRM.GetString(str);
                }
                catch
                {
                    return "<?>";
                }
            }
        }

        //=== END MULTILANGUAGE SUPPORT ===

        //=== START EVENTHANDLERS ===

        //DC
        private void OnDCSelchange(object sender, EventArgs e)
        {
            // Edit and Remove act on the selection, so they stay disabled while nothing is
            // selected.
            if (this.m_list_dc.SelectedItems.Count == 0 || this.m_list_dc.Items.Count == 0)
            {
                this.m_edit_ad.Enabled = false;
                this.m_remove_ad.Enabled = false;

            }
            else
            {
                this.m_edit_ad.Enabled = true;
                this.m_remove_ad.Enabled = true;
            }
        }

        private void OnDoubleClickDC(object sender, EventArgs e)
        {
            
        }


        //GC
        private void OnGCSelchange(object sender, EventArgs e)
        {
            if (this.m_list_gc.SelectedItems.Count == 0 || this.m_list_gc.Items.Count == 0)
            {
                this.m_edit_gc.Enabled = false;
                this.m_remove_gc.Enabled = false;
            }
            else
            {
                this.m_edit_gc.Enabled = true;
                this.m_remove_gc.Enabled = true;
            }
        }

        private void OnDoubleClickGC(object sender, EventArgs e)
        {
        }

        //NEXT

        private void OnBack(object sender, EventArgs e)
        {
            int tab_cnt = m_tab.TabPages.Count;
            int tab = m_tab.SelectedIndex;

            // Already on the first page, so there is nothing to go back to.
            if (tab == 0)
                return;

            tab--;

            m_back.Enabled = tab > 0;

            m_tab.SelectedIndex = tab;

            // Going back always leaves the last page, so the Finish label on the Next button
            // reverts to Next.
            m_next.Text = GetString("ids_next");
        }

        private void OnNext(object sender, EventArgs e)
        {
            int tab_cnt = m_tab.TabPages.Count;
            int tab = m_tab.SelectedIndex;

            /*
             * Close the window if it's the end of the tab
             * */
            if (tab == tab_cnt - 1)
            {
                OnOK(sender, e);
                return;
            }
            else
                this.m_back.Enabled = true;

            tab++;

            if (tab >= tab_cnt)
                return;

            // Example with 3 pages: moving from index 1 to index 2 relabels the button Finish.
            // Pressing it again on index 2 hits the branch above and closes the dialog.
            if (tab == tab_cnt - 1)
            {
                m_next.Text = GetString("ids_finish");
            }
            else
            {
                m_next.Text = GetString("ids_next");
            }

            m_tab.SelectedIndex = tab;
        }

        //CANCEL

        private void OnCancel(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void OnOK(object sender, EventArgs e)
        {
            // An empty id marks an entry that was never loaded through the setter. It gets a fresh
            // GUID string, which the getter then reports; loaded entries keep their id.
            if (m_UniqueID == "")
            {
                //new
                this.m_UniqueID = System.Guid.NewGuid().ToString();
            }

            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        //=== END EVENTHANDLERS ===

        //=== START ITEM DATA ===

        /// <summary>
        /// Returns the item data based on passed settings
        /// </summary>
        public MMCUserListItem ItemData
        {
            get
            {
                // Each read builds a new item from the current control values, so changes made to
                // the returned object do not flow back into the form.
                MMCUserListItem myItem = new MMCUserListItem();

                myItem.DisplayName = m_displayname.Text;
                myItem.Type = MMCUserEntryType.MMCUserEntryTypeADS;
                myItem.UniqueId = m_UniqueID;
                
                // The Contains check collapses duplicate server names, so a name entered twice
                // appears once.
                foreach (ListViewItem lvi in m_list_dc.Items)
                {
                    string itemstr = lvi.Text;

                    if (!myItem.ADS_DC.Contains(itemstr))
                        myItem.ADS_DC.Add(itemstr);
                }

                foreach (ListViewItem lvi in m_list_gc.Items)
                {
                    string itemstr = lvi.Text;

                    if (!myItem.ADS_GC.Contains(itemstr))
                        myItem.ADS_GC.Add(itemstr);
                }

                // Convert.ToUInt16 throws on empty, non-numeric or out-of-range text (e.g.
                // "70000"), and the port then falls back to 0.
                try
                {
                    myItem.ADS_Port = Convert.ToUInt16(m_port.Text);
                }
                catch
                {
                    myItem.ADS_Port = 0;
                }

                myItem.ADS_Use_GC = m_use_gc.Checked;
                myItem.ADS_Username = m_username.Text;
                myItem.ADS_Password = m_password.Text;
                // The base DN has no control on the form; the value from the setter passes through
                // unchanged.
                myItem.ADS_BaseDN = m_baseDN;

                return myItem;
            }
            set
            {
                m_displayname.Text = value.DisplayName;
                m_UniqueID = value.UniqueId;

                // Items are appended without clearing the lists, so assigning ItemData twice
                // stacks entries. The getter's Contains check removes the duplicates only on
                // output.
                foreach (string itemstr in value.ADS_DC)
                {
                    ListViewItem lvi = m_list_dc.Items.Add(itemstr);
                }

                foreach (string itemstr in value.ADS_GC)
                {
                    ListViewItem lvi = m_list_gc.Items.Add(itemstr);
                }

                // The port is written as plain decimal text, which the getter parses back with
                // Convert.ToUInt16.
                m_port.Text = String.Format("{0}", value.ADS_Port);
                m_use_gc.Checked = value.ADS_Use_GC;
                m_username.Text = value.ADS_Username;
                m_password.Text = value.ADS_Password;
                m_baseDN = value.ADS_BaseDN;
            }
        }

        /// <summary>
        /// An empty string means no id yet; OnOK relies on this to spot a new entry.
        /// </summary>
        private string m_UniqueID = "";
        private string m_baseDN = "";
        //=== END ITEM DATA ===

        private void OnAddDC(object sender, EventArgs e)
        {
            // A new DC entry starts with localized placeholder text and opens in-place label
            // editing so the user can type the real name.
            ListViewItem item = m_list_dc.Items.Add(GetString("ids_new_dc"));

            item.BeginEdit();
        }

        private void OnEditDC(object sender, EventArgs e)
        {
            try
            {
                // With no selection, SelectedItems[0] throws. The exception is swallowed, so the
                // click does nothing.
                m_list_dc.SelectedItems[0].BeginEdit();
            }
            catch { }
        }

        private void OnRemoveDC(object sender, EventArgs e)
        {
            // Every item currently marked Selected is removed from the DC list.
            foreach (ListViewItem item1 in m_list_dc.Items)
            {
                if (item1.Selected)
                {
                    m_list_dc.Items.Remove(item1);
                }
            }
        }

        private void AfterDCLabeling(object sender, LabelEditEventArgs e)
        {
            
        }

        private void AfterGCLabeling(object sender, LabelEditEventArgs e)
        {
            
        }

        private void OnAddGC(object sender, EventArgs e)
        {
            // This mirrors OnAddDC for the GC list, using its own localized placeholder.
            ListViewItem item = m_list_gc.Items.Add(GetString("ids_new_gc"));

            item.BeginEdit();
        }

        private void OnEditGC(object sender, EventArgs e)
        {
            try
            {
                // This mirrors OnEditDC: with no GC selection the click is silently ignored.
                m_list_gc.SelectedItems[0].BeginEdit();
            }
            catch { }
        }

        private void OnRemoveGC(object sender, EventArgs e)
        {
            // This mirrors OnRemoveDC, removing the selected GC entries.
            foreach (ListViewItem item1 in m_list_gc.Items)
            {
                if (item1.Selected)
                {
                    m_list_gc.Items.Remove(item1);
                }
            }
        }
    }
}
