/*
 * Creates a user under the OfficeMaster OU with an administrator connection and sets its password
 * by filling in and clicking the reset-password dialog. It then checks that a new connection with
 * that password succeeds and that one with another password fails. The finally block deletes the
 * user through a fresh administrator connection, so a failed assertion still leaves no test user
 * behind.
 */
using System;
using System.Windows.Forms;
using Microsoft.ManagementConsole.OfficeMaster;
using Xunit;

/// <summary>
/// A directory user's password set through the code's own dialog (Invoke("SetPassword") over the
/// directory stand-in), then used to log on.
/// </summary>
public class DirectoryPasswordTests
{
    [Fact]
    public void PasswordSetInTheDialogLogsOn()
    {
        var admin = new Fadsi2();
        admin.SetCredentials("Administrator@officemaster.test", "OfficeMaster-Adm1n");
        string parent = "OU=OfficeMaster," + admin.GetCurrentDomain();
        Assert.True(admin.OpenObject(parent));
        Assert.True(admin.CreateSimpleObject("user", "CN=Password Test"));
        string dn = "CN=Password Test," + parent;
        try
        {
            var dialog = new ADResetPassword(dn);
            dialog.Show();
            Console.Find<TextBox>(dialog, "m_pwd1").Text = "New-Pa55word-1";
            Console.Find<TextBox>(dialog, "m_pwd2").Text = "New-Pa55word-1";
            Console.Find<CheckBox>(dialog, "m_unlock").Checked = true;
            Console.Find<Button>(dialog, "m_ok").PerformClick();
            // The logon checks run only after this pump, so whatever the OK click queued on the
            // message loop has been processed first.
            Console.Pump();

            var user = new Fadsi2();
            user.SetCredentials(dn, "New-Pa55word-1");
            Assert.True(user.TestConnection());
            // A wrong password must fail, so the passing check above cannot come from a connection
            // that accepts any password.
            var wrong = new Fadsi2();
            wrong.SetCredentials(dn, "Other-Pa55word-1");
            Assert.False(wrong.TestConnection());
        }
        finally
        {
            var entry = new Fadsi2();
            entry.SetCredentials("Administrator@officemaster.test", "OfficeMaster-Adm1n");
            entry.OpenObject(dn);
            entry.DeleteRecursive();
        }
    }
}
