// Stand-in for the cloud service's own (modern) sign-in: a logon that comes with an empty password
// shows this small window of the service's, asking that account's password. The tenant file checks
// it; a signed-in account is then remembered for the rest of the process, per tenant file, as a
// token cache does, so later logons of that account with an empty password go through.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace System.Management.Automation
{
    internal class SignInWindow : Form
    {
        private static readonly HashSet<string> SignedIn = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        private readonly TextBox m_password = new TextBox { Name = "m_password", UseSystemPasswordChar = true, Location = new Point(16, 64), Width = 300 };

        private SignInWindow(string account)
        {
            Name = "SignInWindow";
            Text = "Sign in to your account";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(332, 140);
            Button signIn = new Button { Name = "m_signin", Text = "Sign in", DialogResult = DialogResult.OK, Location = new Point(160, 100) };
            Button cancel = new Button { Name = "m_cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(241, 100) };
            Controls.Add(new Label { Text = account, AutoSize = true, Location = new Point(16, 16) });
            Controls.Add(new Label { Text = "Enter password", AutoSize = true, Location = new Point(16, 42) });
            Controls.AddRange(new Control[] { m_password, signIn, cancel });
            AcceptButton = signIn;
            CancelButton = cancel;
            ActiveControl = m_password;
        }

        /// <summary>
        /// Signs the account in with the password it asks for, unless already signed in to this
        /// tenant; check throws as the service refuses a wrong password. Cancel refuses too.
        /// </summary>
        public static void SignIn(string tenant, string account, string server, Action<string> check)
        {
            string key = tenant + "|" + account;
            if (SignedIn.Contains(key))
                return;
            using (SignInWindow window = new SignInWindow(account))
            {
                if (window.ShowDialog(Form.ActiveForm) != DialogResult.OK)
                    throw new Remoting.PSRemotingTransportException(string.Format("Connecting to remote server {0} failed with the following error message : The user cancelled the sign-in.", server));
                check(window.m_password.Text);
            }
            SignedIn.Add(key);
        }
    }
}
