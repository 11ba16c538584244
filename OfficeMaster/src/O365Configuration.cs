/*
 * Builds a three-page tenant form and moves one MMCUserListItem between it and its controls. Set
 * ItemData before showing the form: the setter fills the controls, keeps the item and syncs the
 * directory fields with the hybrid check. After the form closes with OK, read ItemData: the getter
 * writes every control back into that same item. OnOK gives a new tenant its id before closing.
 * EnableWizardMode picks which button row is shown; Back and Next then step through the tab pages.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ManagementConsole.OfficeMaster.Core;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// The cloud twin of ADSConfiguration: edits the Office 365 fields of a tenant, and for hybrid
    /// tenants the directory it uses. As a wizard it pages with Back and Next; as a dialog it shows
    /// OK and Cancel.
    /// </summary>
    public class O365Configuration : Form
    {
        private TabControl m_tab = new TabControl();
        private TextBox m_displayname = new TextBox();
        private TextBox m_uri = new TextBox();
        private TextBox m_port = new TextBox();
        private CheckBox m_ssl = new CheckBox();
        private CheckBox m_cert = new CheckBox();
        private TextBox m_username = new TextBox();
        private TextBox m_password = new TextBox();
        private TextBox m_connector = new TextBox();
        private TextBox m_connectorname = new TextBox();
        private TextBox m_basenode = new TextBox();
        private CheckBox m_hybrid = new CheckBox();
        private CheckBox m_local_ads = new CheckBox();
        private CheckBox m_ads_user = new CheckBox();
        private CheckBox m_ads_basenode = new CheckBox();
        private TextBox m_dc = new TextBox();
        private TextBox m_gc = new TextBox();
        private TextBox m_ads_port = new TextBox();
        private TextBox m_ads_username = new TextBox();
        private TextBox m_ads_password = new TextBox();
        private Button m_back = new Button();
        private Button m_next = new Button();
        private Button m_ok = new Button();
        private Button m_cancel = new Button();
        /// <summary>
        /// Replaced by the ItemData setter; the getter writes into this same object, so the id that
        /// OnOK assigns stays with the item that is returned.
        /// </summary>
        private MMCUserListItem m_item = new MMCUserListItem();

        public O365Configuration()
        {
            this.Text = "Cloud organisation";
            this.ClientSize = new Size(470, 400);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;

            // The tab ends at y 350, which leaves room for the button row placed at y 362 inside
            // the 400-pixel client area.
            m_tab.SetBounds(10, 10, 450, 340);
            m_tab.TabPages.Add(Page("General",
                "Display name", m_displayname, "Server address", m_uri, "Administrator", m_username, "Password", m_password));
            m_tab.TabPages.Add(Page("Connector",
                "Connector file", m_connector, "Connector name", m_connectorname, "Base node file", m_basenode,
                "Port", m_port, "", m_ssl, "", m_cert));
            // The Directory page has nine rows; the last one lands at y 12 + 8 * 30 = 252, within
            // the 340-pixel tab.
            m_tab.TabPages.Add(Page("Directory",
                "", m_hybrid, "", m_local_ads, "", m_ads_user, "", m_ads_basenode, "Domain controllers", m_dc,
                "Global catalogs", m_gc, "Port", m_ads_port, "User name", m_ads_username, "Password", m_ads_password));
            m_ssl.Text = "Use SSL";
            m_cert.Text = "Verify the server certificate";
            m_hybrid.Text = "Hybrid mode (cloud and directory)";
            m_local_ads.Text = "Use the local directory";
            m_ads_user.Text = "Take the user configuration from the directory";
            m_ads_basenode.Text = "Take the base node from the directory";
            m_password.UseSystemPasswordChar = true;
            m_ads_password.UseSystemPasswordChar = true;
            // The ItemData setter also calls this handler directly, so the directory fields match
            // the loaded hybrid flag even when Checked does not change.
            m_hybrid.CheckedChanged += new EventHandler(OnHybridChanged);

            m_back.Text = "< Back";
            // The Next/Finish label comes from resources, as OnBack and OnNext switch it; OK, Back
            // and Cancel are fixed text.
            m_next.Text = GetString("ids_next");
            m_ok.Text = "OK";
            m_cancel.Text = "Cancel";
            m_back.SetBounds(140, 362, 75, 25);
            m_next.SetBounds(220, 362, 75, 25);
            m_ok.SetBounds(300, 362, 75, 25);
            m_cancel.SetBounds(385, 362, 75, 25);
            m_back.Click += new EventHandler(OnBack);
            m_next.Click += new EventHandler(OnNext);
            m_ok.Click += new EventHandler(OnOK);
            m_cancel.DialogResult = DialogResult.Cancel;
            this.CancelButton = m_cancel;
            this.Controls.AddRange(new Control[] { m_tab, m_back, m_next, m_ok, m_cancel });
        }

        /// <summary>
        /// A tab page with one row a field: its label (none for a check box) and its control.
        /// </summary>
        private static TabPage Page(string Title, params object[] Fields)
        {
            TabPage page = new TabPage(Title);
            // Fields alternate label and control, so i steps by two; the third pair (i = 4) lands
            // at y = 12 + 2 * 30 = 72.
            for (int i = 0; i < Fields.Length; i += 2)
            {
                Control control = (Control)Fields[i + 1];
                int y = 12 + i / 2 * 30;
                // An empty label means a check box, which carries its own text and so spans the
                // whole row from x 10.
                if ((string)Fields[i] != "")
                {
                    Label label = new Label();
                    label.Text = (string)Fields[i];
                    label.SetBounds(10, y + 3, 130, 20);
                    page.Controls.Add(label);
                    control.SetBounds(145, y, 280, 20);
                }
                else
                {
                    control.SetBounds(10, y, 415, 20);
                }
                page.Controls.Add(control);
            }
            return page;
        }

        /// <summary>
        /// Enables/disables the wizard mode
        /// </summary>
        /// <param name="enable">true to enable the wizard mode, false to disable</param>
        public void EnableWizardMode(bool enable)
        {
            m_back.Visible = enable;
            m_next.Visible = enable;
            m_ok.Visible = !enable;
            // Back starts disabled on the assumption that the first page is the one showing.
            m_back.Enabled = false;
        }

        public String GetString(String str)
        {
            // A failed lookup gives "<?>" instead of an exception, so a missing text cannot stop
            // the form from being built.
            try
            {
                return Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager.GetString(str);
            }
            catch
            {
                return "<?>";
            }
        }

        private void OnHybridChanged(object sender, EventArgs e)
        {
            // Disabling only blocks editing; the getter still writes these fields whatever the
            // hybrid state.
            foreach (Control c in new Control[] { m_local_ads, m_ads_user, m_ads_basenode, m_dc, m_gc, m_ads_port, m_ads_username, m_ads_password })
            {
                c.Enabled = m_hybrid.Checked;
            }
        }

        private void OnBack(object sender, EventArgs e)
        {
            // On the first page Back does nothing, so SelectedIndex never goes below zero.
            if (m_tab.SelectedIndex == 0)
                return;
            m_tab.SelectedIndex--;
            m_back.Enabled = m_tab.SelectedIndex > 0;
            // Any step back leaves the last page, so the label returns to Next.
            m_next.Text = GetString("ids_next");
        }

        private void OnNext(object sender, EventArgs e)
        {
            // Next on the last page finishes the wizard.
            if (m_tab.SelectedIndex == m_tab.TabPages.Count - 1)
            {
                OnOK(sender, e);
                return;
            }
            m_tab.SelectedIndex++;
            m_back.Enabled = true;
            // With three pages, Next from page 0 goes to 1 and keeps Next; from 1 it goes to 2 and
            // shows Finish; Next on 2 runs OnOK.
            m_next.Text = GetString(m_tab.SelectedIndex == m_tab.TabPages.Count - 1 ? "ids_finish" : "ids_next");
        }

        private void OnOK(object sender, EventArgs e)
        {
            // A new tenant gets a GUID string as its id, while an edited one keeps its own;
            // RootNode keys its tenant nodes by this id, so changing it would make the tenant look
            // new.
            if (m_item.UniqueId == "")
            {
                //new
                m_item.UniqueId = System.Guid.NewGuid().ToString();
            }

            // Setting DialogResult is what tells the caller of ShowDialog that the values are to
            // be saved; Cancel returns through the button's own DialogResult.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// The edited tenant; fields this form does not show keep the values they were given.
        /// </summary>
        public MMCUserListItem ItemData
        {
            get
            {
                // Each read copies all controls again, and Type is always set to the cloud kind,
                // whatever type the item was loaded with.
                m_item.Type = MMCUserEntryType.MMCUserEntryTypeO365;
                m_item.DisplayName = m_displayname.Text;
                m_item.O365_uri = m_uri.Text;
                m_item.O365_Port = ToPort(m_port.Text);
                m_item.O365_SSL = m_ssl.Checked;
                m_item.O365_Cert = m_cert.Checked;
                m_item.O365_Username = m_username.Text;
                m_item.O365_Password = m_password.Text;
                m_item.O365_Connector = m_connector.Text;
                m_item.O365_ConnectorName = m_connectorname.Text;
                m_item.O365_Basenode = m_basenode.Text;
                m_item.O365_Hybrid = m_hybrid.Checked;
                m_item.O365_UseLocalADS = m_local_ads.Checked;
                m_item.O365_UseADSUserConfiguration = m_ads_user.Checked;
                m_item.O365_UseADSBasenode = m_ads_basenode.Checked;
                // ToList turns the comma-separated text into a collection, the reverse of the
                // joining in the setter.
                m_item.ADS_DC = ToList(m_dc.Text);
                m_item.ADS_GC = ToList(m_gc.Text);
                m_item.ADS_Port = ToPort(m_ads_port.Text);
                m_item.ADS_Username = m_ads_username.Text;
                m_item.ADS_Password = m_ads_password.Text;
                return m_item;
            }
            set
            {
                m_item = value;
                m_displayname.Text = value.DisplayName;
                m_uri.Text = value.O365_uri;
                // A port of 0, as ToPort gives for bad input, shows as "0".
                m_port.Text = String.Format("{0}", value.O365_Port);
                m_ssl.Checked = value.O365_SSL;
                m_cert.Checked = value.O365_Cert;
                m_username.Text = value.O365_Username;
                m_password.Text = value.O365_Password;
                m_connector.Text = value.O365_Connector;
                m_connectorname.Text = value.O365_ConnectorName;
                m_basenode.Text = value.O365_Basenode;
                m_hybrid.Checked = value.O365_Hybrid;
                m_local_ads.Checked = value.O365_UseLocalADS;
                m_ads_user.Checked = value.O365_UseADSUserConfiguration;
                m_ads_basenode.Checked = value.O365_UseADSBasenode;
                // Joined with ", " so that ToList splits the text back into the same servers.
                m_dc.Text = String.Join(", ", ToArray(value.ADS_DC));
                m_gc.Text = String.Join(", ", ToArray(value.ADS_GC));
                m_ads_port.Text = String.Format("{0}", value.ADS_Port);
                m_ads_username.Text = value.ADS_Username;
                m_ads_password.Text = value.ADS_Password;
                // The arguments are null because the handler ignores them; it only reads m_hybrid.
                OnHybridChanged(null, null);
            }
        }

        /// <summary>
        /// A missing or non-numeric port, or one above 65535, gives 0.
        /// </summary>
        private static ushort ToPort(string Text)
        {
            try
            {
                // Surrounding spaces are accepted, so " 389 " gives 389; an empty box or "-1"
                // throws and ends as 0.
                return Convert.ToUInt16(Text);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Servers are written separated by commas; "dc1, dc2" gives dc1 and dc2.
        /// </summary>
        private static System.Collections.Specialized.StringCollection ToList(string Text)
        {
            System.Collections.Specialized.StringCollection list = new System.Collections.Specialized.StringCollection();
            foreach (string s in Text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Entries are trimmed, blanks dropped and repeats skipped: "dc1, ,dc1,dc2" gives
                // dc1 and dc2. Contains compares case-sensitively, so "DC1" and "dc1" are both
                // kept.
                if (s.Trim() != "" && !list.Contains(s.Trim()))
                    list.Add(s.Trim());
            }
            return list;
        }

        private static string[] ToArray(System.Collections.Specialized.StringCollection List)
        {
            // A plain array is needed because String.Join takes a string array, not a
            // StringCollection.
            string[] array = new string[List.Count];
            List.CopyTo(array, 0);
            return array;
        }
    }
}
