/*
 * A fixed dialog with one checkbox that sets whether a cloud user's password never expires. OK
 * uses the connection held by the credentials and loads the module only when no MSOnline runspace
 * is open yet. It then passes the user's name and the checkbox state to ResetPasswordRotation. A
 * failure shows the connection's last error and leaves the dialog open for another try. Success
 * shows a confirmation and closes with OK. Cancel and Escape close with Cancel without contacting
 * the service.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ManagementConsole.OfficeMaster.Core;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// Turns the password expiry of a cloud user off or on through the signed-in connection's
    /// MSOnline session.
    /// </summary>
    public class O365PasswordRotation : Form
    {
        /// <summary>
        /// The user principal name passed to the service and shown in the title.
        /// </summary>
        private string m_upn;
        private SnapInLogonCredentials m_credentials;
        /// <summary>
        /// Starts unchecked, so OK without a change sends false.
        /// </summary>
        private CheckBox m_never_expires = new CheckBox();
        private Button m_ok = new Button();
        private Button m_cancel = new Button();

        public O365PasswordRotation(string UPN, SnapInLogonCredentials Credentials)
        {
            m_upn = UPN;
            m_credentials = Credentials;
            this.Text = GetResourceString("ids_password_rotation") + " - " + UPN;
            this.ClientSize = new Size(400, 90);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;

            m_never_expires.Text = GetResourceString("ids_password_never_expires");
            m_never_expires.SetBounds(12, 15, 376, 20);
            m_ok.Text = GetResourceString("ids_ok");
            m_ok.SetBounds(232, 52, 75, 25);
            m_ok.Click += new EventHandler(OnOK);
            m_cancel.Text = GetResourceString("ids_cancel");
            m_cancel.SetBounds(313, 52, 75, 25);
            // Setting DialogResult lets Cancel and Escape close the form with no handler.
            m_cancel.DialogResult = DialogResult.Cancel;
            // Enter runs OnOK, so it goes through the same checks as a click.
            this.AcceptButton = m_ok;
            this.CancelButton = m_cancel;
            this.Controls.AddRange(new Control[] { m_never_expires, m_ok, m_cancel });
        }

        /// <summary>
        /// The MSOnline session is opened on first use. A refusal shows the service's error and
        /// keeps the dialog open.
        /// </summary>
        private void OnOK(object sender, EventArgs e)
        {
            // Assumes the credentials hold a connection; if they do not, this throws.
            O365Connection connection = m_credentials.O365ServerConnection;
            this.Cursor = Cursors.WaitCursor;
            // Short-circuit: with a runspace open, LoadAzureADModule is skipped. If loading fails,
            // ResetPasswordRotation is not called and done is false.
            bool done = (connection.MSOLRunspace != null || connection.LoadAzureADModule())
                && connection.ResetPasswordRotation(m_upn, m_never_expires.Checked);
            this.Cursor = Cursors.Default;
            if (!done)
            {
                MessageBox.Show(this, GetResourceString("ids_passwordrotation_error") + "\n\n" + connection.GetLastErrorText(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            MessageBox.Show(this, GetResourceString("ids_passwordrotation_ok"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            // DialogResult is set before Close so ShowDialog returns OK to the caller.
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
