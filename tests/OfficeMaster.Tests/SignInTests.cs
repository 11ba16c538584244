/*
 * Tests signing in and out through the console host, using a three-tenant Configuration. The
 * constructor copies tenant.json into a fresh temporary file, points O365_TENANT_FILE at it and
 * installs the snap-in assembly with installutil. Dispose undoes these steps in reverse order.
 * SignIn drives a tenant's Sign-in node, and SignInWindowAnswer uses a timer to answer the
 * service's window while a test pumps messages. Tests check which child nodes the tenant shows
 * afterwards, and three of the four also check that the host logged no errors.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.ManagementConsole.OfficeMaster;
using Microsoft.ManagementConsole.OfficeMaster.Core;
using Xunit;

/// <summary>
/// Signing in to a directory tenant, to a cloud or hybrid tenant (the cloud service asks the
/// password in its own window) and signing off, in the console host as a user does. Each test
/// uses a tenant file of its own, so the service has no account signed in yet.
/// </summary>
public class SignInTests : IDisposable
{
    /// <summary>
    /// The constructor and Dispose split this path into folder and bare file name, so installutil
    /// runs from the assembly's folder.
    /// </summary>
    private static readonly string Assembly = typeof(OfficeMasterSnapIn).Assembly.Location;
    /// <summary>
    /// The trailing space separates the executable from the file name appended after it; Dispose
    /// inserts "/u " here to uninstall.
    /// </summary>
    private const string InstallUtil = "/usr/lib/mono/4.5/installutil.exe ";
    /// <summary>
    /// GetTempFileName creates an empty file at once, and xUnit builds a new instance per test, so
    /// every test gets its own tenant file.
    /// </summary>
    private readonly string m_tenant = Path.GetTempFileName();

    public SignInTests()
    {
        // Overwrite must be true because the temporary file already exists; otherwise File.Copy
        // throws.
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tenant.json"), m_tenant, true);
        Environment.SetEnvironmentVariable("O365_TENANT_FILE", m_tenant);
        // Run asserts a zero exit code, so a failed install fails the test before it starts.
        StandaloneSnapInTests.Run("mono", InstallUtil + Path.GetFileName(Assembly), Path.GetDirectoryName(Assembly));
    }

    public void Dispose()
    {
        // Uninstalling happens first, while the assembly and tenant file are still in place; the
        // variable is cleared and the file deleted afterwards.
        StandaloneSnapInTests.Run("mono", InstallUtil + "/u " + Path.GetFileName(Assembly), Path.GetDirectoryName(Assembly));
        Environment.SetEnvironmentVariable("O365_TENANT_FILE", null);
        File.Delete(m_tenant);
    }

    /// <summary>
    /// With ShowLogonDomainAsDefault off, the tree holds only the tenants listed here. Their
    /// DisplayName values are the path segments that SignIn and GetChildren use. The hybrid entry
    /// carries both the cloud user and a directory user with a domain controller.
    /// </summary>
    private static Configuration Tenants()
    {
        var config = new Configuration { ShowLogonDomainAsDefault = false, HideInitialConfigurationMessage = true };
        var ads = new MMCUserListItem { Type = MMCUserEntryType.MMCUserEntryTypeADS, DisplayName = "i11-Directory", UniqueId = "11111111-0000-0000-0000-000000000011", ADS_Username = "Administrator@officemaster.test" };
        ads.ADS_DC.Add("127.0.0.1");
        config.UserListTennants.Add(ads);
        config.UserListTennants.Add(new MMCUserListItem { Type = MMCUserEntryType.MMCUserEntryTypeO365, DisplayName = "i11-Cloud", UniqueId = "22222222-0000-0000-0000-000000000011", O365_Username = "admin@omtest.onmicrosoft.com" });
        var hybrid = new MMCUserListItem { Type = MMCUserEntryType.MMCUserEntryTypeO365, DisplayName = "i11-Hybrid", UniqueId = "33333333-0000-0000-0000-000000000011", O365_Username = "admin@omtest.onmicrosoft.com", O365_Hybrid = true, O365_UseADSBasenode = true, ADS_Username = "Administrator@officemaster.test" };
        hybrid.ADS_DC.Add("127.0.0.1");
        config.UserListTennants.Add(hybrid);
        return config;
    }

    /// <summary>Opens the tenant's sign-in node, types the directory password (if any) and clicks Sign in.</summary>
    private static Control SignIn(Console console, string tenant, string adsPassword = null)
    {
        // The node path is root, tenant display name, then the Sign-in child.
        console.Host.SelectNode("OfficeMaster", tenant, "Sign-in");
        Console.Pump();
        // The dialog is captured before the click, so callers can still read its error fields
        // after a failed attempt.
        Control dialog = console.Host.ResultControl;
        // Cloud tenants pass no password here; their password is typed into the service window by
        // SignInWindowAnswer.
        if (adsPassword != null)
            Console.Find<TextBox>(dialog, "m_password_ad").Text = adsPassword;
        Console.Find<Button>(dialog, "m_authenticate").PerformClick();
        Console.Pump(1000);
        return dialog;
    }

    [Fact]
    public void DirectoryTenantSignIn()
    {
        using (var console = new Console(Tenants()))
        {
            SignIn(console, "i11-Directory", "OfficeMaster-Adm1n");
            // A successful sign-in replaces the lone Sign-in child with these three nodes, in this
            // order.
            Assert.Equal(new[] { "Configuration", "Servers", "Recipients" }, console.Host.GetChildren("OfficeMaster", "i11-Directory"));

            console.Host.SelectNode("OfficeMaster", "i11-Directory", "Recipients");
            Console.Pump();
            var recipients = (ADUserListDialog)console.Host.ResultControl;
            // The credentials typed during sign-in reach the Recipients dialog unchanged.
            Assert.Equal("Administrator@officemaster.test", recipients.Username);
            Assert.Equal("OfficeMaster-Adm1n", recipients.Password);
            Assert.Contains(Console.Field<ListView>(recipients, "m_list").Items.Cast<ListViewItem>(), i => i.Text == "Alice Archer");
            Assert.Empty(console.Host.Errors);
        }
    }

    [Fact]
    public void HybridTenantSignInWithTheServiceWindow()
    {
        using (var console = new Console(Tenants()))
        using (var window = new SignInWindowAnswer("Cloud-Pa55word"))
        {
            SignIn(console, "i11-Hybrid", "OfficeMaster-Adm1n");
            // The service window opened exactly once, even though the directory password was also
            // typed.
            Assert.Equal(1, window.Count);
            Assert.Equal(new[] { "Configuration", "Servers", "Recipients" }, console.Host.GetChildren("OfficeMaster", "i11-Hybrid"));

            console.Host.SelectNode("OfficeMaster", "i11-Hybrid", "Recipients");
            Console.Pump();
            var recipients = (O365UserListDialog)console.Host.ResultControl;
            Assert.Equal("OfficeMaster-Adm1n", recipients.GetO365Credentials().ADSPassword);
            Assert.Contains(Console.Field<ListView>(recipients, "m_list").Items.Cast<ListViewItem>(), i => i.Text == "Anna Berg");
            Assert.Empty(console.Host.Errors);
        }
    }

    [Fact]
    public void SignOffAndSignInAgain()
    {
        using (var console = new Console(Tenants()))
        using (var window = new SignInWindowAnswer("Cloud-Pa55word"))
        {
            SignIn(console, "i11-Cloud");
            // Sign out is invoked while a node of the signed-in tenant is selected.
            console.Host.SelectNode("OfficeMaster", "i11-Cloud", "Recipients");
            Console.Pump();
            console.Host.InvokeAction("Sign out");
            Console.Pump();
            Assert.Equal(new[] { "Sign-in" }, console.Host.GetChildren("OfficeMaster", "i11-Cloud"));

            // The same answerer handles the second window because it is a different Form from the
            // one stored in m_answered.
            SignIn(console, "i11-Cloud");
            Assert.Equal(new[] { "Configuration", "Servers", "Recipients" }, console.Host.GetChildren("OfficeMaster", "i11-Cloud"));
            Assert.Empty(console.Host.Errors);
        }
    }

    [Fact]
    public void WrongPasswordShowsTheErrorAndSwapsNothing()
    {
        using (var console = new Console(Tenants()))
        {
            Control dialog = SignIn(console, "i11-Directory", "Wrong-Pa55word");
            Assert.Contains("incorrect", Console.Find<Label>(dialog, "m_ad_error_text").Text);
            // A rejected password leaves the tree as it was, with Sign-in as the only child.
            Assert.Equal(new[] { "Sign-in" }, console.Host.GetChildren("OfficeMaster", "i11-Directory"));

            // Two cases: a wrong cloud password, expected to show "Access is denied", and null,
            // which clicks Cancel and is expected to show "cancelled". A fresh answerer per case
            // keeps Count at exactly 1.
            foreach (string password in new[] { "Wrong-Pa55word", null })
                using (var answer = new SignInWindowAnswer(password))
                {
                    dialog = SignIn(console, "i11-Cloud");
                    Assert.Equal(1, answer.Count);
                    Assert.Contains(password == null ? "cancelled" : "Access is denied", Console.Find<TextBox>(dialog, "m_o365_error_text").Text);
                    Assert.Equal(new[] { "Sign-in" }, console.Host.GetChildren("OfficeMaster", "i11-Cloud"));
                }
        }
    }
}

/// <summary>
/// Answers the cloud service's sign-in window each time it opens, as the user does: types the
/// password and clicks Sign in, or clicks Cancel for a null password.
/// </summary>
internal sealed class SignInWindowAnswer : IDisposable
{
    /// <summary>
    /// This is the Windows Forms Timer, whose Tick is raised through the creating thread's message
    /// loop, so answers happen only while the test pumps messages.
    /// </summary>
    private readonly Timer m_timer = new Timer { Interval = 100 };
    /// <summary>
    /// The window answered last. A window still visible on later ticks, 100 ms apart, is answered
    /// only once.
    /// </summary>
    private Form m_answered;
    /// <summary>
    /// The number of distinct windows answered.
    /// </summary>
    public int Count;

    public SignInWindowAnswer(string password)
    {
        m_timer.Tick += (s, e) =>
        {
            // Only a visible form named SignInWindow counts; the first match is taken.
            Form window = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "SignInWindow" && f.Visible);
            if (window == null || window == m_answered) return;
            m_answered = window;
            Count++;
            if (password != null)
                Console.Find<TextBox>(window, "m_password").Text = password;
            Console.Find<Button>(window, password != null ? "m_signin" : "m_cancel").PerformClick();
        };
        m_timer.Start();
    }

    /// <summary>
    /// Disposing the timer stops further ticks, so no window is answered after the using block
    /// ends.
    /// </summary>
    public void Dispose() { m_timer.Dispose(); }
}
