/*
 * A fixed dialog that sets a new password for a cloud user, with an option to force a change at
 * the next logon. OK first checks that both entries match; a mismatch warns and contacts nothing.
 * It then uses the credentials' connection and loads the module only when no MSOnline runspace is
 * open yet. ResetPassword receives the user's name, the new password and the checkbox state. A
 * failure shows the connection's last error and keeps the dialog and its entries for another try.
 * Success confirms and closes with OK, and Cancel or Escape close with Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ManagementConsole.OfficeMaster.Core;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// Sets a new password for a cloud user through the signed-in connection's MSOnline session,
    /// optionally to be changed at the next logon.
    /// </summary>
    public class O365ResetPassword : Form
    {
        private string m_upn;
        private SnapInLogonCredentials m_credentials;
        private TextBox m_password = new TextBox();
        private TextBox m_confirm = new TextBox();
        private CheckBox m_change = new CheckBox();
        private Button m_ok = new Button();
        private Button m_cancel = new Button();

        public O365ResetPassword(string UPN, SnapInLogonCredentials Credentials)
        {
            m_upn = UPN;
            m_credentials = Credentials;
            this.Text = GetResourceString("ids_password_reset") + " - " + UPN;
            this.ClientSize = new Size(400, 150);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;

            // Rows sit at Y 12 and 42; AddRow adds each label and box to the form itself.
            AddRow("ids_new_password", m_password, 12);
            AddRow("ids_confirm_password", m_confirm, 42);
            // Masks both entries.
            m_password.UseSystemPasswordChar = true;
            m_confirm.UseSystemPasswordChar = true;
            m_change.Text = GetResourceString("ids_change_at_logon");
            m_change.SetBounds(12, 72, 376, 20);
            m_ok.Text = GetResourceString("ids_ok");
            m_ok.SetBounds(232, 112, 75, 25);
            m_ok.Click += new EventHandler(OnOK);
            m_cancel.Text = GetResourceString("ids_cancel");
            m_cancel.SetBounds(313, 112, 75, 25);
            m_cancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = m_ok;
            this.CancelButton = m_cancel;
            // The text boxes are not listed here because AddRow has already added them.
            this.Controls.AddRange(new Control[] { m_change, m_ok, m_cancel });
        }

        /// <summary>
        /// Places the label 3 pixels lower than its box so the text lines up, with the box starting
        /// at X 160.
        /// </summary>
        private void AddRow(string Label, TextBox Box, int Y)
        {
            Label label = new Label();
            label.Text = GetResourceString(Label);
            label.SetBounds(12, Y + 3, 140, 20);
            Box.SetBounds(160, Y, 228, 20);
            this.Controls.Add(label);
            this.Controls.Add(Box);
        }

        /// <summary>
        /// The two entries must match; the MSOnline session is opened on first use. A refusal
        /// shows the service's error and keeps the dialog open.
        /// </summary>
        private void OnOK(object sender, EventArgs e)
        {
            // An exact, case-sensitive comparison. Two empty entries count as a match and go on to
            // the service, whose answer decides.
            if (m_password.Text != m_confirm.Text)
            {
                MessageBox.Show(this, GetResourceString("ids_password_not_match"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Assumes the credentials hold a connection; if they do not, this throws.
            O365Connection connection = m_credentials.O365ServerConnection;
            this.Cursor = Cursors.WaitCursor;
            // Short-circuit: if no runspace is open and loading fails, ResetPassword is skipped
            // and done is false.
            bool done = (connection.MSOLRunspace != null || connection.LoadAzureADModule())
                && connection.ResetPassword(m_upn, m_password.Text, m_change.Checked);
            this.Cursor = Cursors.Default;
            if (!done)
            {
                // The service's own error text follows the localised message.
                MessageBox.Show(this, GetResourceString("ids_password_error") + "\n\n" + connection.GetLastErrorText(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            MessageBox.Show(this, GetResourceString("ids_password_ok"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            // DialogResult is set before Close so ShowDialog returns OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private string GetResourceString(string str)
        {
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", this.GetType().Assembly);
            System.Resources.ResourceManager rdm = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;

            try
            {
                return rm.GetString(str);
            }
            catch
            {
                try
                {
                    return rdm.GetString(str);
                }
                catch
                {
                    return "<?>";
                }
            }
        }
    }
}
