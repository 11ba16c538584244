/*
 * Exercises the local messaging server both through the console and directly. Two tests drive the
 * first-start offer: AnswerOffer registers handlers for the message box and the connector
 * selection before the console pumps. The tests then poll the saved configuration until an
 * accepted import adds a tenant, or a declined one sets the hide flag. The component-finder test
 * registers the snap-in and a connector for EXSRV1, then nests WhenOpen handlers so each dialog is
 * answered in the order the chain opens them. The last two tests check that a wrong password lists
 * nothing and that FmsrvConnection needs a login before it returns components.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.ManagementConsole.OfficeMaster;
using Microsoft.ManagementConsole.OfficeMaster.Core;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// The messaging server on this machine (stubs/fmsrv, started by tests/run): the first-start offer
/// to import its connector (A5) and the component finder (F1).
/// </summary>
public class MessagingServerTests
{
    /// <summary>
    /// Account used for every sign-in to the messaging server in these tests; the wrong-password
    /// test changes only the password.
    /// </summary>
    const string User = "fmsrvadmin", Password = "Fmsrv-Pa55word";

    /// <summary>The connector file the stand-in wrote, named by the registry value the console reads.</summary>
    static string ConnectorFile
    {
        // A missing value yields the "" default, which leaves only the relative file path.
        get { return (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Ferrari\Fmsrv", "FFUMS_APPDATA", "") + "fmsrv/data/exchange/connectorconfiguration.cfg"; }
    }

    static string ConnectorName
    {
        // GetChapters can yield blank names, so the first non-blank one is taken; First throws if
        // there is none.
        get { return new ConfigurationPath(ConnectorFile).GetChapters().First(c => c.Trim() != ""); }
    }

    /// <summary>Answers the first-start offer; its dialogs open on the timer's thread, so the answer runs there.</summary>
    static void AnswerOffer(bool accept, bool dontAskAgain)
    {
        Console.WhenOpen<AdvancedMessagebox>(box => box.BeginInvoke((Action)(() =>
        {
            Console.Find<CheckBox>(box, "m_checkbox").Checked = dontAskAgain;
            Console.Find<Button>(box, accept ? "m_ok" : "m_cancel").PerformClick();
        })));
        // Declining never opens the connector selection, so its handler is registered only when
        // the offer is accepted.
        if (accept)
            Console.WhenOpen<LocalConnectorSelection>(lcs => lcs.BeginInvoke((Action)(() =>
            {
                Console.Find<ListView>(lcs, "m_connector_list").Items[0].Checked = true;
                Console.Find<Button>(lcs, "m_ok").PerformClick();
            })));
    }

    [Fact]
    public void FirstStartOfferImportsTheLocalConnector()
    {
        using (var console = new Console(new Configuration { ShowLogonDomainAsDefault = true }))
        {
            AnswerOffer(true, false);
            // The offer is answered on the message loop, so the saved configuration is polled up
            // to 100 times until a tenant appears.
            for (int i = 0; i < 100 && Console.Saved().UserListTennants.Count == 0; i++) Console.Pump(100);

            MMCUserListItem tenant = Console.Saved().UserListTennants.Cast<MMCUserListItem>().Single();
            Assert.Equal(MMCUserEntryType.MMCUserEntryTypeO365, tenant.Type);
            Assert.Equal(ConnectorName, tenant.DisplayName);
            Assert.Equal(ConnectorName, tenant.O365_ConnectorName);
            Assert.True(File.Exists(tenant.O365_Connector));
            Assert.False(tenant.O365_Hybrid);
            // Accepting clears ShowLogonDomainAsDefault, which this test set to true, while the
            // hide flag stays false because the check box was left unchecked.
            Assert.False(Console.Saved().ShowLogonDomainAsDefault);
            Assert.False(Console.Saved().HideInitialConfigurationMessage);
            // The tree then holds only the imported connector's node and Tools; the logon domain
            // node is gone.
            Assert.Equal(new[] { ConnectorName, "Tools" }, console.Tree);
            Assert.Empty(console.Host.Errors);
        }
    }

    [Fact]
    public void DeclinedOfferWithDontAskAgainIsNotShownAgain()
    {
        Configuration saved;
        using (var console = new Console(new Configuration { ShowLogonDomainAsDefault = true }))
        {
            AnswerOffer(false, true);
            // Polls until the declined offer's don't-ask-again choice reaches the saved
            // configuration.
            for (int i = 0; i < 100 && !Console.Saved().HideInitialConfigurationMessage; i++) Console.Pump(100);
            Assert.True(Console.Saved().HideInitialConfigurationMessage);
            Assert.Empty(Console.Saved().UserListTennants);
            saved = Console.Saved();
        }
        // The second console starts from the configuration the first one saved, so the hide flag
        // carries over.
        using (var console = new Console(saved))
        {
            // The check runs only after a long pump, so an offer that was still going to open
            // would already be among the open forms.
            Console.Pump(6500);
            Assert.Empty(Application.OpenForms.OfType<AdvancedMessagebox>());
        }
    }

    /// <summary>Logon domain → servers → the messaging server's connector registered for EXSRV1 →
    /// BCS connector → postmaster browser → components tab → Find → sign-in → component list.</summary>
    [Fact]
    public void ComponentFinderListsTheServersComponents()
    {
        string assembly = typeof(OfficeMasterSnapIn).Assembly.Location, installUtil = "/usr/lib/mono/4.5/installutil.exe ";
        // Registers the snap-in the same way ExtensionSnapInTests does; the finally block
        // unregisters it and removes the connector entry.
        StandaloneSnapInTests.Run("mono", installUtil + Path.GetFileName(assembly), Path.GetDirectoryName(assembly));
        // Local connectors are listed in Mono's user registry, which other developers share.
        new LocalConfig().AddConnectorToReg(ConnectorFile, "EXSRV1", ConnectorName);
        try
        {
            using (var console = new Console(StandaloneSnapInTests.TwoTenants(true)))
            {
                // the logon domain's servers, EXSRV1 clicked (the directory lists them in no fixed order)
                Control servers = ConnectorTests.Servers(console, Environment.UserDomainName, "EXSRV1");
                ListView connectors = Console.Find<ListView>(servers, "m_connector_list");
                ListViewItem bcsItem = connectors.Items.Cast<ListViewItem>().Single(i => i.Text == ConnectorName);
                bcsItem.Selected = true;
                // The properties menu opens the connector under the point of the last right-click.
                var click = connectors.PointToScreen(new System.Drawing.Point(bcsItem.Bounds.X + 5, bcsItem.Bounds.Y + bcsItem.Bounds.Height / 2));
                // The point lies five pixels into the connector's item and halfway down it, in
                // screen coordinates, and is written into the private field that a right-click
                // would have set.
                servers.GetType().GetField("m_current_mouseProsition", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(servers, click);

                string[] found = null;
                string server = null;
                // Each handler registers the next dialog's handler before the click that opens
                // that dialog, so the connector dialog, the browser and the sign-in dialog are
                // each answered as they appear.
                Console.WhenOpen<BCSConnector>(bcs =>
                {
                    Console.WhenOpen<ADsBrowser>(browser =>
                    {
                        Console.Find<TabControl>(browser, "m_tabpages").SelectedIndex = 2;
                        // The server name is read before Find and is later expected to be
                        // localhost.
                        server = Console.Find<TextBox>(browser, "m_servername").Text;
                        Console.WhenOpen<WindowsLoginDialog>(login =>
                        {
                            Console.Find<TextBox>(login, "m_username").Text = User;
                            Console.Find<TextBox>(login, "m_password").Text = Password;
                            Console.Find<Button>(login, "m_ok").PerformClick();
                        });
                        Console.Click(Console.Find<Button>(browser, "m_fmsrv_find"));
                        // Each component becomes name@second column, for example
                        // "msxbcs-localhost@localhost".
                        found = Console.Find<ListView>(browser, "m_component_list").Items.Cast<ListViewItem>().Select(i => i.Text + "@" + i.SubItems[1].Text).ToArray();
                        Console.Find<Button>(browser, "m_cancel").PerformClick();
                        Console.Find<Button>(bcs, "m_cancel").PerformClick();
                    });
                    Console.Find<Button>(bcs, "m_brs_pom").PerformClick();
                });
                // Nothing has opened yet; calling the private properties handler with a null
                // sender starts the whole chain of dialogs.
                servers.GetType().GetMethod("OnConnectorProperties", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(servers, new object[] { null, EventArgs.Empty });
                Console.Pump();

                Assert.Equal("localhost", server);
                Assert.Equal(new[] { "msxbcs-localhost@localhost", "filegw-localhost@localhost", "printgw-localhost@localhost" }, found);
                Assert.Empty(console.Host.Errors);
            }
        }
        finally
        {
            // Runs even when an assertion failed, so the shared registry entry and the snap-in
            // registration are always undone.
            new LocalConfig().RemoveConnectorFromReg(ConnectorFile, ConnectorName);
            StandaloneSnapInTests.Run("mono", installUtil + "/u " + Path.GetFileName(assembly), Path.GetDirectoryName(assembly));
        }
    }

    [Fact]
    public void WrongPasswordIsRefusedAndNothingListed()
    {
        // The browser is opened on its own, without a console, against localhost.
        var browser = new MailboxBrowser(null, ScopeObject.ScopeObjectMailbox, true, "localhost");
        browser.Show();
        string message = null;
        Console.WhenOpen<WindowsLoginDialog>(login =>
        {
            Console.Find<TextBox>(login, "m_username").Text = User;
            Console.Find<TextBox>(login, "m_password").Text = "Wrong-Pa55word";
            // The error box appears during the OK click; this 100 ms timer keeps firing inside
            // that box's modal loop, so it can read the box and dismiss it.
            var box = new Timer { Interval = 100 };
            box.Tick += (s, e) =>
            {
                Form shown = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (shown == null) return;
                box.Stop();
                // All private string fields of the box are joined with "|", so the assertion finds
                // the text whichever field holds it.
                message = string.Join("|", shown.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(shown)));
                shown.Controls.OfType<Button>().First().PerformClick();
            };
            box.Start();
            Console.Find<Button>(login, "m_ok").PerformClick();
        });
        Console.Click(Console.Find<Button>(browser, "m_fmsrv_find"));

        Assert.Contains("Invalid username or password", message);
        Assert.Empty(Console.Find<ListView>(browser, "m_component_list").Items);
        // After the refused login, the stored user name is left empty.
        Assert.Equal("", Console.Field<string>(browser, "m_fmsrv_username"));
        browser.Close();
    }

    [Fact]
    public void ComponentListIsFilteredAndNeedsASession()
    {
        var connection = new FmsrvConnection("localhost", User, Password);
        // Before Login, the request gets a null Response, which shows that a session is needed.
        Assert.Null(connection.GetRegisteredComponents(new[] { "InOut" }).Response);
        Assert.True(connection.Login().success);
        FmsrvConnectionRegCompMessage none = connection.GetRegisteredComponents(new[] { "NoSuchType" });
        // A type that no component has gives Result 0 and an empty list rather than null.
        Assert.Equal(0, none.Response.Result);
        Assert.Empty(none.Response.RegListComp);
        Assert.Contains("CFGPROXY", connection.GetRegisteredComponents(new[] { "InOut" }).Response.RegListComp.Select(c => c.RegName));
    }
}
