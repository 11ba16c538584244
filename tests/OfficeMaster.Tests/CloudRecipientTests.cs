/*
 * Runs the console host against a cloud tenant kept as a JSON file. The constructor copies
 * tenant.json to a temp file and points O365_TENANT_FILE and EWS_CONFIG_STORE at that copy and at
 * a private settings folder. Each test signs in through SignIn and then drives the recipients list
 * or the finder by control name. Every dialog or message is answered by a handler registered
 * before the action that brings it up, through Console.WhenOpen or TestRecipients.Answer. Results
 * are checked on screen, by reopening a dialog, and on disk through Recipient. Dispose clears both
 * variables and deletes the copies.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.ManagementConsole.OfficeMaster;
using Microsoft.ManagementConsole.OfficeMaster.Core;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// The cloud tenant's recipients in the console host, signed in as a user does: a tenant file and
/// a store of mailbox settings of the test's own.
/// </summary>
public class CloudRecipientTests : IDisposable
{
    /// <summary>
    /// GetTempFileName already creates an empty file, which is why the constructor's copy passes
    /// overwrite true. Each test instance gets its own tenant that it may change freely.
    /// </summary>
    private readonly string m_tenant = Path.GetTempFileName();
    /// <summary>
    /// Only a name is made here and nothing creates the folder. Dispose therefore deletes it only
    /// if it exists, and the last test relies on it staying absent or empty when every settings
    /// read is refused.
    /// </summary>
    private readonly string m_store = Path.Combine(Path.GetTempPath(), "i12b-ews-" + Path.GetRandomFileName());

    public CloudRecipientTests()
    {
        // Copying from the output folder keeps edits made through ChangeTenant or the dialogs away
        // from the shared tenant.json.
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tenant.json"), m_tenant, true);
        // Environment variables are process-wide, so Dispose sets both back to null; left set,
        // they would point later code at a deleted file.
        Environment.SetEnvironmentVariable("O365_TENANT_FILE", m_tenant);
        Environment.SetEnvironmentVariable("EWS_CONFIG_STORE", m_store);
        // Paired with Register(false) in Dispose, so the registration lasts exactly one test
        // instance.
        TestRecipients.Register(true);
    }

    public void Dispose()
    {
        TestRecipients.Register(false);
        Environment.SetEnvironmentVariable("O365_TENANT_FILE", null);
        Environment.SetEnvironmentVariable("EWS_CONFIG_STORE", null);
        File.Delete(m_tenant);
        if (Directory.Exists(m_store)) Directory.Delete(m_store, true);
    }

    /// <summary>
    /// The display name is the node name SignIn selects, and the password matches the one SignIn
    /// hands to the sign-in window answer; changing either here means changing it there too.
    /// </summary>
    internal static Configuration CloudTenant()
    {
        var config = new Configuration { ShowLogonDomainAsDefault = false, HideInitialConfigurationMessage = true };
        config.UserListTennants.Add(new MMCUserListItem { Type = MMCUserEntryType.MMCUserEntryTypeO365, DisplayName = "i12b-Cloud", UniqueId = "22222222-0000-0000-0000-0000000012b0", O365_Username = "admin@omtest.onmicrosoft.com", O365_Password = "Cloud-Pa55word" });
        return config;
    }

    /// <summary>Signs in to the cloud tenant (the service's window asks the password) and opens its recipients.</summary>
    internal static O365UserListDialog SignIn(Console console)
    {
        // The answer object is disposed as soon as the sign-in click has been pumped, before the
        // recipients node is selected.
        using (new SignInWindowAnswer("Cloud-Pa55word"))
        {
            console.Host.SelectNode("OfficeMaster", "i12b-Cloud", "Sign-in");
            Console.Pump();
            // The button is looked up by name inside the result control the Sign-in node shows.
            Console.Find<Button>(console.Host.ResultControl, "m_authenticate").PerformClick();
            Console.Pump(1000);
        }
        console.Host.SelectNode("OfficeMaster", "i12b-Cloud", "Recipients");
        Console.Pump();
        // The cast throws if the Recipients node shows any other control, so a sign-in that did
        // not lead to the list fails here.
        return (O365UserListDialog)console.Host.ResultControl;
    }

    static ListView List(O365UserListDialog dialog)
    {
        return Console.Field<ListView>(dialog, "m_list");
    }

    static string[] Names(O365UserListDialog dialog)
    {
        // Each row becomes its text and second column joined by a bar, e.g. "Eva Field|Contact".
        // Rows are sorted so comparisons do not depend on list order, and a row without a second
        // column throws.
        return List(dialog).Items.Cast<ListViewItem>().Select(i => i.Text + "|" + i.SubItems[1].Text).OrderBy(n => n).ToArray();
    }

    JObject Recipient(string name)
    {
        // Re-reads the file on each call, so it sees what the console saved. It matches on Name,
        // not DisplayName, so a renamed recipient is still found; Single throws when the name is
        // missing or repeated.
        return JObject.Parse(File.ReadAllText(m_tenant))["Recipients"].Cast<JObject>().Single(r => (string)r["Name"] == name);
    }

    void ChangeTenant(Action<JObject> change)
    {
        // The whole file is parsed, changed in memory and written back behind the console's back,
        // so the console only sees the change on its next read, such as a Refresh.
        JObject data = JObject.Parse(File.ReadAllText(m_tenant));
        change(data);
        File.WriteAllText(m_tenant, data.ToString());
    }

    // ---- E1 ----

    [Fact]
    public void BrowseAndRefreshTheCloudRecipients()
    {
        using (var console = new Console(CloudTenant()))
        {
            O365UserListDialog recipients = SignIn(console);
            // The expected names are listed in sorted order because Names sorts.
            Assert.Equal(new[] { "Anna Berg|User", "Carl Doe|User", "Eva Field|Contact", "Support Folder|Public folder" }, Names(recipients));

            // Only DisplayName changes, yet the row then shows the new text. Row text therefore
            // follows DisplayName, while Recipient still finds the entry by Name.
            ChangeTenant(t => t["Recipients"].Cast<JObject>().Single(r => (string)r["Name"] == "Carl Doe")["DisplayName"] = "Carl Doe-Renamed");
            console.Host.InvokeAction("Refresh");
            Console.Pump();
            Assert.Contains("Carl Doe-Renamed|User", Names(recipients));
            // The host's collected errors become the failure message, so a failing run shows what
            // the console reported.
            Assert.True(console.Host.Errors.Count == 0, string.Join("\n", console.Host.Errors));
        }
    }

    /// <summary>Selects the entry and runs its selection action; answer works the dialog it opens.</summary>
    static void Act<T>(Console console, O365UserListDialog recipients, string name, string action, Action<T> answer) where T : Form
    {
        // Single throws unless exactly one row carries the name. The pump lets the selection reach
        // the console before the action is invoked.
        List(recipients).Items.Cast<ListViewItem>().Single(i => i.Text == name).Selected = true;
        Console.Pump(100);
        // The handler is registered first because the dialog opens during InvokeAction.
        Console.WhenOpen(f => f is T, f => answer((T)f));
        console.Host.InvokeAction(action);
        Console.Pump();
    }

    static void ResetPassword(O365ResetPassword dialog, string password, string confirm, Action<string> shown)
    {
        Console.Field<TextBox>(dialog, "m_password").Text = password;
        Console.Field<TextBox>(dialog, "m_confirm").Text = confirm;
        // Ticking this box is what the later check on ForceChangePassword reads back.
        Console.Field<CheckBox>(dialog, "m_change").Checked = true;
        // Registered before OK, so the message the click shows is answered and its text handed to
        // shown.
        TestRecipients.Answer(DialogResult.OK, shown);
        Console.Field<Button>(dialog, "m_ok").PerformClick();
    }

    // ---- E10, E11 ----

    [Fact]
    public void ResetACloudUsersPassword()
    {
        string shown = null;
        using (var console = new Console(CloudTenant()))
        {
            O365UserListDialog recipients = SignIn(console);
            Act<O365ResetPassword>(console, recipients, "Anna Berg", "Reset password", dialog => ResetPassword(dialog, "New-Pa55word-1", "New-Pa55word-1", t => shown = t));
            Assert.True(console.Host.Errors.Count == 0, string.Join("\n", console.Host.Errors));
        }
        // Checked after the console is disposed: shown was set by the answer during the run, and
        // the tenant file holds what was saved.
        Assert.Equal("The password was set.", shown);
        Assert.Equal("New-Pa55word-1", (string)Recipient("Anna Berg")["Password"]);
        Assert.True((bool)Recipient("Anna Berg")["ForceChangePassword"]);
    }

    [Fact]
    public void RotateACloudUsersPassword()
    {
        string shown = null;
        using (var console = new Console(CloudTenant()))
        {
            O365UserListDialog recipients = SignIn(console);
            Act<O365PasswordRotation>(console, recipients, "Carl Doe", "Password rotation", dialog =>
            {
                Console.Field<CheckBox>(dialog, "m_never_expires").Checked = true;
                TestRecipients.Answer(DialogResult.OK, t => shown = t);
                Console.Field<Button>(dialog, "m_ok").PerformClick();
            });
            Assert.True(console.Host.Errors.Count == 0, string.Join("\n", console.Host.Errors));
        }
        Assert.Equal("The password rotation was set up.", shown);
        Assert.True((bool)Recipient("Carl Doe")["PasswordNeverExpires"]);
    }

    [Fact]
    public void EnableACloudUser()
    {
        string shown = null;
        using (var console = new Console(CloudTenant()))
        {
            O365UserListDialog recipients = SignIn(console);
            List(recipients).Items.Cast<ListViewItem>().Single(i => i.Text == "Carl Doe").Selected = true;
            Console.Pump(100);
            TestRecipients.Answer(DialogResult.OK, t => shown = t);
            console.Host.InvokeAction("Enable user");
            Console.Pump();
            Assert.True(console.Host.Errors.Count == 0, string.Join("\n", console.Host.Errors));
        }
        Assert.Equal("The user was enabled.", shown);
        Assert.False((bool)Recipient("Carl Doe")["BlockCredential"]);
    }

    [Fact]
    public void PasswordDialogsKeepUnmatchedOrRefusedChangesOpen()
    {
        var shown = new System.Collections.Generic.List<string>();
        using (var console = new Console(CloudTenant()))
        {
            O365UserListDialog recipients = SignIn(console);
            Act<O365ResetPassword>(console, recipients, "Anna Berg", "Reset password", dialog =>
            {
                // A different confirmation is refused with the mismatch message before anything is
                // saved, and the dialog stays visible.
                ResetPassword(dialog, "New-Pa55word-1", "New-Pa55word-2", shown.Add);
                Console.Pump();
                Assert.True(dialog.Visible);
                // Removing Anna from the tenant while the dialog is open makes the next, matching
                // attempt fail with the tenant's not-found text. Her list row stays because
                // nothing refreshes it.
                ChangeTenant(t => t["Recipients"].Cast<JObject>().Single(r => (string)r["Name"] == "Anna Berg").Remove());
                ResetPassword(dialog, "New-Pa55word-1", "New-Pa55word-1", shown.Add);
                Console.Pump();
                Assert.True(dialog.Visible);
                Console.Field<Button>(dialog, "m_cancel").PerformClick();
            });
            // The row still shows Anna, so rotation is tried on a user the tenant no longer has
            // and is refused the same way.
            Act<O365PasswordRotation>(console, recipients, "Anna Berg", "Password rotation", dialog =>
            {
                TestRecipients.Answer(DialogResult.OK, shown.Add);
                Console.Field<Button>(dialog, "m_ok").PerformClick();
                Console.Pump();
                Assert.True(dialog.Visible);
                Console.Field<Button>(dialog, "m_cancel").PerformClick();
            });
            // Eva Field is a contact, and selecting a contact must drop Reset password from the
            // offered actions.
            List(recipients).Items.Cast<ListViewItem>().Single(i => i.Text == "Eva Field").Selected = true;
            Console.Pump(100);
            Assert.DoesNotContain("Reset password", console.Host.ActionNames);
            Assert.True(console.Host.Errors.Count == 0, string.Join("\n", console.Host.Errors));
        }
        // One message per refused attempt, in order: the mismatch, the failed reset and the failed
        // rotation.
        Assert.Equal(3, shown.Count);
        Assert.Equal("The passwords do not match.", shown[0]);
        Assert.StartsWith("The password could not be set.", shown[1]);
        Assert.Contains("User Not Found.", shown[1]);
        Assert.StartsWith("The password rotation could not be set up.", shown[2]);
        Assert.Contains("User Not Found.", shown[2]);
    }

    // ---- E3 (cloud contact and public folder from the list) ----

    [Fact]
    public void ChangeACloudContactAndPublicFolderFromTheList()
    {
        var readBack = new System.Collections.Generic.List<string>();
        using (var console = new Console(CloudTenant()))
        {
            O365UserListDialog recipients = SignIn(console);
            // Each recipient is paired with the box its change goes into: the contact's m_l ends
            // up as City, the public folder's m_mailNickname as Alias.
            foreach (var c in new[] { new { Name = "Eva Field", Field = "m_l" }, new { Name = "Support Folder", Field = "m_mailNickname" } })
            {
                Act<UserProperties>(console, recipients, c.Name, "Properties", p =>
                {
                    Console.Field<TextBox>(p, c.Field).Text = "changed";
                    Console.Field<Button>(p, "m_ok").PerformClick();
                });
                // Opening Properties again reads the value back from what was saved; Cancel leaves
                // it unchanged.
                Act<UserProperties>(console, recipients, c.Name, "Properties", p =>
                {
                    readBack.Add(Console.Field<TextBox>(p, c.Field).Text);
                    Console.Field<Button>(p, "m_cancel").PerformClick();
                });
            }
            Assert.True(console.Host.Errors.Count == 0, string.Join("\n", console.Host.Errors));
        }
        Assert.Equal(new[] { "changed", "changed" }, readBack);
        Assert.Equal("changed", (string)Recipient("Eva Field")["City"]);
        Assert.Equal("changed", (string)Recipient("Support Folder")["Alias"]);
    }

    // ---- E8, E4 (cloud group), jalribexad ----

    /// <summary>Opens Find on the recipients node; work runs on the finder once it is open.</summary>
    static void Find(Console console, Action<MailboxFindAndConfigure> work)
    {
        Console.WhenOpen(f => f is MailboxFindAndConfigure, f => work((MailboxFindAndConfigure)f));
        // The recipients control must hold exactly one tool strip, and its first item opens the
        // finder.
        console.Host.ResultControl.Controls.OfType<ToolStrip>().Single().Items[0].PerformClick();
    }

    /// <summary>Searches and double-clicks the found entry; returns the dialog that opens for it.</summary>
    static T Open<T>(MailboxFindAndConfigure find, string text, string name) where T : Form
    {
        Console.Field<TextBox>(find, "m_find_text").Text = text;
        Button button = Console.Field<Button>(find, "m_find");
        button.PerformClick();
        // Waits until the Find button is enabled, for at most 100 rounds of Pump(100), then
        // carries on either way.
        for (int i = 0; i < 100 && !button.Enabled; i++) Console.Pump(100);
        ListView list = Console.Field<ListView>(find, "m_result_list");
        list.Items.Cast<ListViewItem>().Single(i => i.Text == name).Selected = true;
        // Raises the list's double-click as a user would, opening the properties of the selected
        // hit.
        Console.Invoke(list, "OnDoubleClick", EventArgs.Empty);
        Console.Pump();
        // Single fails if no form of that type opened, or if an earlier one was left open.
        return Application.OpenForms.OfType<T>().Single();
    }

    static void ChooseVoiceLog(UserProperties properties, string text)
    {
        var tabs = Console.Field<TabControl>(properties, "m_main_tab");
        tabs.SelectedTab = Console.Field<TabPage>(properties, "m_tab_om");
        Console.Pump();
        var combo = Console.Field<fenrilin.SnapInCombobox>(properties, "m_vlg");
        // Looks up the index whose display text matches, e.g. "Only messages"; Single throws if no
        // entry, or more than one, has that text.
        combo.SetCurSel(Enumerable.Range(0, combo.GetCount()).Single(i => combo.GetItem(i).DisplayText == text));
    }

    [Fact]
    public void FindAMailboxAndConfigureIt()
    {
        string readBack = null;
        using (var console = new Console(CloudTenant()))
        {
            SignIn(console);
            Find(console, find =>
            {
                UserProperties properties = Open<UserProperties>(find, "Anna", "Anna Berg");
                ChooseVoiceLog(properties, "Only messages");
                Console.Field<Button>(properties, "m_ok").PerformClick();
                Console.Pump();

                // Opened a second time to read the choice back from what was saved, not from the
                // first dialog.
                properties = Open<UserProperties>(find, "Anna", "Anna Berg");
                Console.Field<TabControl>(properties, "m_main_tab").SelectedTab = Console.Field<TabPage>(properties, "m_tab_om");
                Console.Pump();
                var combo = Console.Field<fenrilin.SnapInCombobox>(properties, "m_vlg");
                readBack = combo.GetItem(combo.GetCurSel()).DisplayText;
                Console.Field<Button>(properties, "m_cancel").PerformClick();
                Console.Field<Button>(find, "m_ok").PerformClick();
            });
            Assert.True(console.Host.Errors.Count == 0, string.Join("\n", console.Host.Errors));
        }
        // The store keeps a file named after the mailbox address, and the choice made on the page
        // is saved there as VLG=1.
        Assert.Contains("VLG=1", File.ReadAllText(Path.Combine(m_store, "anna.berg@omtest.example")));
        Assert.Equal("Only messages", readBack);

        // The tenant's settings in the directory's domain base node: the cloud helper opens it
        // with no directory object of its own.
        var domainNode = new CSSnapinHelper(CSUserSnapInType.SnapInTypeUser, "anna.berg@omtest.example", new Fadsi2(), true, null, new EWSCredentials());
        Assert.True(domainNode.CheckBaseNode());
    }

    [Fact]
    public void ChangeACloudGroupsMembers()
    {
        using (var console = new Console(CloudTenant()))
        {
            SignIn(console);
            Find(console, find =>
            {
                GroupProperties group = Open<GroupProperties>(find, "Sales", "Sales Team");
                Console.Field<TabControl>(group, "m_main_tab").SelectedTab = Console.Field<TabPage>(group, "m_tab_member");
                // Waits up to 50 rounds of Pump(100) for the member list to get its first row once
                // the tab is shown.
                for (int i = 0; i < 50 && Console.Field<ListView>(group, "m_list_member").Items.Count == 0; i++) Console.Pump(100);
                ListView members = Console.Field<ListView>(group, "m_list_member");
                Assert.Equal(new[] { "Anna Berg" }, members.Items.Cast<ListViewItem>().Select(m => m.Text));
                // Registered before the add button, so the mailbox picker opened from it gets
                // answered. It waits up to 100 rounds for search hits and takes the first one.
                Console.WhenOpen(f => f is MailboxBrowser, f =>
                {
                    Console.Field<TextBox>(f, "m_find_text").Text = "Carl";
                    Console.Field<Button>(f, "m_find").PerformClick();
                    ListView found = Console.Field<ListView>(f, "m_result_list");
                    for (int i = 0; i < 100 && found.Items.Count == 0; i++) Console.Pump(100);
                    found.Items[0].Selected = true;
                    Console.Pump(100);
                    Console.Field<Button>(f, "m_ok").PerformClick();
                });
                Console.Field<ToolStripButton>(group, "m_member_add").PerformClick();
                Console.Pump();
                // Anna Berg is selected only after Carl Doe was added, so remove takes her and
                // leaves Carl as the sole member.
                members.Items.Cast<ListViewItem>().Single(m => m.Text == "Anna Berg").Selected = true;
                Console.Field<ToolStripButton>(group, "m_member_remove").PerformClick();
                Console.Field<TextBox>(group, "m_displayName").Text = "Sales Team (EU)";
                Console.Field<TextBox>(group, "m_info").Text = "Sales in Europe";
                Console.Field<Button>(group, "m_ok").PerformClick();
                Console.Pump();
                find.Close();
            });
            Assert.True(console.Host.Errors.Count == 0, string.Join("\n", console.Host.Errors));
        }
        Assert.Equal(new[] { "Carl Doe" }, Recipient("Sales Team")["Members"].Select(m => (string)m));
        // DisplayName and Notes come from the display name and info boxes; the entry is still
        // found by its unchanged Name.
        Assert.Equal(new[] { "Sales Team (EU)", "Sales in Europe" }, new[] { (string)Recipient("Sales Team")["DisplayName"], (string)Recipient("Sales Team")["Notes"] });
    }

    /// <summary>
    /// The mailbox settings service refuses a wrong service password, a wrong tenant (OAuth) and an
    /// address that is no mailbox; the settings helper shows the service's text and reads nothing.
    /// </summary>
    [Fact]
    public void MailboxSettingsRefusedForAWrongAccountTenantOrMailbox()
    {
        var shown = new System.Collections.Generic.List<string>();
        // The cases are a wrong service password, OAuth with an unknown tenant id, and an address
        // with no mailbox; each must produce one message.
        var cases = new[]
        {
            new { Address = "anna.berg@omtest.example", Ews = new EWSCredentials { EWSServer = "outlook.office365.com", EWSServiceUser = "admin@omtest.onmicrosoft.com", EWSPassword = "Wrong-Pa55word" } },
            new { Address = "anna.berg@omtest.example", Ews = new EWSCredentials { EWSServer = "outlook.office365.com", EWSServiceUser = "admin@omtest.onmicrosoft.com", EWSPassword = "Cloud-Pa55word", EWSUseOAuth2 = true, EWSTenantId = "00000000-0000-0000-0000-000000000000" } },
            new { Address = "nobody@omtest.example", Ews = new EWSCredentials { EWSServer = "outlook.office365.com", EWSServiceUser = "admin@omtest.onmicrosoft.com", EWSPassword = "Cloud-Pa55word" } },
        };
        foreach (var c in cases)
        {
            var helper = new CSSnapinHelper(CSUserSnapInType.SnapInTypeUser, c.Address, new Fadsi2(), false, null, c.Ews);
            // The answer is registered for each case, so the refusal messages are collected in
            // case order.
            TestRecipients.Answer(DialogResult.OK, shown.Add);
            // A refused read returns the empty string instead of a value.
            Assert.Equal("", helper.GetObjectPrirozaValue("VLG"));
            Console.Pump();
        }
        Assert.Equal(3, shown.Count);
        Assert.Contains("401", shown[0]);
        Assert.Contains("Tenant '00000000-0000-0000-0000-000000000000' not found", shown[1]);
        Assert.Contains("has no mailbox", shown[2]);
        // Passes when the store folder was never created or holds no files, meaning no refused
        // read wrote settings.
        Assert.False(Directory.Exists(m_store) && Directory.GetFiles(m_store).Length > 0);
    }
}
