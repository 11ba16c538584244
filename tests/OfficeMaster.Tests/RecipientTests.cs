/*
 * Tests the logon domain's recipients node against directory objects that the constructor seeds
 * with ldapmodify under a private OU, plus one public-folder entry. For every test, the new class
 * instance registers the snap-in, deletes leftovers and adds the objects; Dispose deletes them and
 * unregisters the snap-in again. Tests open the console with OpenRecipients, register dialog
 * handlers with WhenReady and trigger an action with Act. The handlers run later while the console
 * pumps, so their exceptions are collected in Failures and checked by Act. Results are read back
 * from the directory with Read, and some tests reopen a dialog to see the saved values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.ManagementConsole.OfficeMaster;
using Microsoft.ManagementConsole.OfficeMaster.Core;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// The directory recipients of the logon domain in the console (jobs E1-E5, E9, E12): the list,
/// its maximum, and the dialogs its actions open, on objects of an OU of these tests' own.
/// </summary>
public class RecipientTests : IDisposable
{
    private static readonly string Assembly = typeof(OfficeMasterSnapIn).Assembly.Location;
    private const string InstallUtil = "/usr/lib/mono/4.5/installutil.exe ";
    /// <summary>
    /// Read once, when the class is first used, from a fresh connection; every DN below is built on
    /// it.
    /// </summary>
    private static readonly string Domain = new Fadsi2().GetCurrentDomain();
    private static readonly string Ou = "OU=i12-recipients,OU=OfficeMaster," + Domain;
    /// <summary>
    /// Every one of these lies under Ou, so deleting Ou recursively removes them together with the
    /// contacts MoreContacts adds.
    /// </summary>
    private static readonly string User = "CN=i12-user," + Ou, Contact = "CN=i12-contact," + Ou, Group = "CN=i12-group," + Ou, Group2 = "CN=i12-group2," + Ou;
    /// <summary>
    /// The public folder lies outside Ou, so RemoveObjects deletes it separately.
    /// </summary>
    private static readonly string Folder = "CN=i12-folder,CN=Microsoft Exchange System Objects," + Domain;

    public RecipientTests()
    {
        StandaloneSnapInTests.Run("mono", InstallUtil + Path.GetFileName(Assembly), Path.GetDirectoryName(Assembly));
        // Clearing first removes objects left by a run that never reached Dispose, so the adds
        // below do not meet existing entries; Ldif asserts that each add succeeds.
        RemoveObjects();
        Ldif("add", Ou, "objectClass: organizationalUnit");
        // userAccountControl 514 is a normal account with the disabled flag set; the
        // password-reset test expects 512 once the account is enabled.
        Ldif("add", User, "objectClass: user", "sAMAccountName: i12-user", "displayName: i12 User", "mail: i12-user@officemaster.test",
            "proxyAddresses: SMTP:i12-user@officemaster.test", "userAccountControl: 514", "extensionAttribute15: PNC=1");
        Ldif("add", Contact, "objectClass: contact", "displayName: i12 Contact", "mail: i12-contact@partner.example",
            "proxyAddresses: SMTP:i12-contact@partner.example");
        // The group starts with the user as its only member, and the group test replaces that
        // member.
        Ldif("add", Group, "objectClass: group", "sAMAccountName: i12-group", "displayName: i12 Group", "member: " + User);
        Ldif("add", Group2, "objectClass: group", "sAMAccountName: i12-group2", "displayName: i12 Group2");
        Ldif("add", Folder, "objectClass: publicFolder", "displayName: i12 Folder", "mailNickname: i12-folder",
            "proxyAddresses: SMTP:i12-folder@officemaster.test");
    }

    /// <summary>
    /// Kept in a field so that Dispose can dispose of the timer Messages starts, instead of leaving
    /// it firing into later tests.
    /// </summary>
    private Timer messageTimer;

    public void Dispose()
    {
        if (messageTimer != null)
            messageTimer.Dispose();
        // Failures is static and shared by all tests, so it is cleared here to keep one test's
        // handler errors out of the next.
        Failures.Clear();
        RemoveObjects();
        StandaloneSnapInTests.Run("mono", InstallUtil + "/u " + Path.GetFileName(Assembly), Path.GetDirectoryName(Assembly));
    }

    private static void RemoveObjects()
    {
        // Each entry is opened first and deleted only when present, so a missing one is skipped.
        foreach (string dn in new[] { Ou, Folder })
        {
            Fadsi2 entry = Admin();
            if (entry.OpenObject(dn))
                entry.DeleteRecursive();
        }
    }

    private static Fadsi2 Admin()
    {
        var admin = new Fadsi2();
        admin.SetCredentials("Administrator@officemaster.test", "OfficeMaster-Adm1n");
        return admin;
    }

    /// <summary>Adds or changes an entry with ldapmodify, as the seed script does.</summary>
    private static void Ldif(string change, string dn, params string[] lines)
    {
        // The record is a dn line, a changetype line, the attribute lines and a blank line that
        // ends it; for example, Ldif("add", Ou, "objectClass: organizationalUnit") sends "dn:
        // OU=...\nchangetype: add\nobjectClass: organizationalUnit\n\n", and the reply must start
        // with "0:".
        Assert.StartsWith("0:", Console.Ldap("ldapmodify", "", "dn: " + dn + "\nchangetype: " + change + "\n" + string.Join("\n", lines) + "\n\n"));
    }

    private static string[] Read(string dn, string attribute)
    {
        Fadsi2 entry = Admin();
        Assert.True(entry.OpenObject(dn));
        // A null result becomes an empty array, so the assertions compare against an empty array
        // rather than null.
        return entry.GetMultiValueAttributes(attribute) ?? new string[0];
    }

    /// <summary>The console on the logon domain, its recipients node selected.</summary>
    private static Console OpenRecipients(out ADUserListDialog list)
    {
        var console = new Console(new Configuration { ShowLogonDomainAsDefault = true, HideInitialConfigurationMessage = true });
        string local = Environment.UserDomainName;
        // Waits until the logon domain's node has three children, so the Recipients node exists
        // before it is selected.
        for (int i = 0; i < 100 && console.Host.GetChildren(local).Length < 3; i++)
            Console.Pump(100);
        console.Host.SelectNode("OfficeMaster", local, "Recipients");
        Console.Pump();
        // The cast throws if the result pane holds any other control.
        list = (ADUserListDialog)console.Host.ResultControl;
        return console;
    }

    private static ListView Items(ADUserListDialog list)
    {
        return Console.Field<ListView>(list, "m_list");
    }

    /// <summary>Selects the entry of that name in the list and clicks its action.</summary>
    private static void Act(Console console, ADUserListDialog list, string name, string action)
    {
        ListViewItem item = Items(list).Items.Cast<ListViewItem>().First(i => i.Text == name);
        item.Selected = true;
        // The short pump lets the selection reach the list before the action runs, since the
        // action works on the selected item.
        Console.Pump(100);
        console.Host.InvokeAction(action);
        Console.Pump();
        // The WhenReady handlers have run during the pump above, so any exception they recorded
        // fails the test here.
        Assert.Empty(Failures);
    }

    private static readonly List<Exception> Failures = new List<Exception>();

    /// <summary>Answers the dialog of type T once its loading is done (its OK button enabled).</summary>
    private static void WhenReady<T>(Action<T> answer) where T : Form
    {
        Console.WhenOpen<T>(form =>
        {
            Button ok = Console.Find<Button>(form, "m_ok");
            // Waits up to 300 pumps for OK to be enabled; if it never is, the answer runs anyway.
            for (int i = 0; i < 300 && !ok.Enabled; i++)
                Console.Pump(100);
            try
            {
                answer(form);
            }
            catch (Exception ex)
            {
                // The form is closed so that a failed answer does not leave a modal dialog
                // blocking the console; Act then reports the exception.
                Failures.Add(ex);
                form.Close();
            }
        });
    }

    /// <summary>Collects the text of each message box that opens, and closes it with its button.</summary>
    private List<string> Messages()
    {
        var seen = new List<string>();
        var timer = messageTimer = new Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            // Each tick handles at most one visible box, so the list fills in the order the boxes
            // appear, which the tests compare by index.
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
            if (box == null) return;
            // The text comes from the box's private msgbox_text field, and clicking its first
            // button closes it.
            seen.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
            box.Controls.OfType<Button>().First().PerformClick();
        };
        timer.Start();
        return seen;
    }

    /// <summary>Adds an address through the dialog's Add button and the address editor.</summary>
    private static void AddAddress(Form dialog, string type, string address)
    {
        Console.WhenOpen<AddressEdit>(edit =>
        {
            Console.Find<ComboBox>(edit, "m_addresstype").Text = type;
            Console.Find<TextBox>(edit, "m_address").Text = address;
            Console.Find<Button>(edit, "m_ok").PerformClick();
            // An address the editor refuses leaves it open after OK, so Cancel closes it and the
            // dialog's address list stays unchanged.
            if (edit.Visible)
                Console.Find<Button>(edit, "m_cancel").PerformClick();
        });
        // The address list's tab is brought to the front before its Add button is clicked.
        Shown(Console.Find<ListView>(dialog, "m_list_proxyAddresses"));
        Console.Field<ToolStripButton>(dialog, "m_address_add").PerformClick();
        Console.Pump();
    }

    /// <summary>Picks an object in the directory browser by its name, through Find.</summary>
    private static void Browse(string name)
    {
        // Only registers the handler; the caller's Add click that follows opens the browser.
        Console.WhenOpen<ADsBrowser>(browser =>
        {
            Console.Field<TabControl>(browser, "m_tabpages").SelectedIndex = 1;
            Console.Pump(100);
            Console.Field<TextBox>(browser, "m_name").Text = name;
            Console.Field<Button>(browser, "m_find_button").PerformClick();
            // Waits up to 100 pumps for search results, then takes the first one; Items[0] throws
            // if nothing was found.
            for (int i = 0; i < 100 && Console.Field<ListView>(browser, "m_result_list").Items.Count == 0; i++)
                Console.Pump(100);
            Console.Field<ListView>(browser, "m_result_list").Items[0].Selected = true;
            Console.Click(Console.Field<ListView>(browser, "m_result_list"));
            Console.Field<Button>(browser, "m_open").PerformClick();
        });
    }

    /// <summary>Enough recipients that a maximum of 100 cuts the list.</summary>
    private static void MoreContacts()
    {
        // The 60 contacts are created under Ou, so Dispose removes them along with it.
        for (int n = 0; n < 60; n++)
            Ldif("add", "CN=i12-more-" + n + "," + Ou, "objectClass: contact");
    }

    [Fact]
    public void ListRefreshesUpToTheMaximum()
    {
        // CreateSubKey opens the key or creates it; the earlier MaxRecipients value is kept so the
        // finally block can restore it.
        RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Priroza\mmc_config");
        object saved = key.GetValue("MaxRecipients");
        ADUserListDialog list;
        using (Console console = OpenRecipients(out list))
        {
            try
            {
                ListViewItem user = Items(list).Items.Cast<ListViewItem>().Single(i => i.Text == "i12 User");
                // The columns are display name, recipient type and mail address.
                Assert.Equal(new[] { "i12 User", "User", "i12-user@officemaster.test" }, user.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                Assert.Contains(Items(list).Items.Cast<ListViewItem>(), i => i.Text == "i12 Contact" && i.SubItems[1].Text == "Contact");
                Assert.Contains(Items(list).Items.Cast<ListViewItem>(), i => i.Text == "i12 Group" && i.SubItems[1].Text == "Group");
                Assert.Contains(Items(list).Items.Cast<ListViewItem>(), i => i.Text == "i12 Folder" && i.SubItems[1].Text == "Public folder");

                MoreContacts();
                console.Host.InvokeAction("Refresh");
                Console.Pump();
                Assert.Contains(Items(list).Items.Cast<ListViewItem>(), i => i.Text == "i12-more-59");
                // More than 110 items shows that no limit of 100 applies before the maximum is
                // set.
                Assert.True(Items(list).Items.Count > 110);

                WhenReady<ADMaxItems>(form =>
                {
                    Console.Find<NumericUpDown>(form, "m_max").Value = 100;
                    Console.Find<Button>(form, "m_ok").PerformClick();
                });
                console.Host.InvokeAction("Maximum number of recipients...");
                Console.Pump();
                // The dialog's value is stored in the registry as the integer 100.
                Assert.Equal(100, key.GetValue("MaxRecipients"));
                // Setting the maximum alone does not reload the list; the count drops to exactly
                // 100 only after Refresh.
                Assert.True(Items(list).Items.Count > 110);
                console.Host.InvokeAction("Refresh");
                Console.Pump();
                Assert.Equal(100, Items(list).Items.Count);
                Assert.Equal("100", Console.Field<Label>(list, "m_count").Text);
                Assert.Empty(console.Host.Errors);
            }
            finally
            {
                // Restores the earlier state: the value is deleted if there was none, and passing
                // false avoids an exception when it is already absent.
                if (saved == null) key.DeleteValue("MaxRecipients", false); else key.SetValue("MaxRecipients", saved);
            }
        }
    }

    /// <summary>Brings the tab holding the control to the front, as a user's click on the tab does.</summary>
    private static T Shown<T>(T control) where T : Control
    {
        // Every TabPage ancestor is selected in its parent TabControl, so a control inside nested
        // tabs is brought fully to the front.
        for (Control c = control; c != null; c = c.Parent)
            if (c is TabPage)
                ((TabControl)c.Parent).SelectedTab = (TabPage)c;
        Console.Pump(100);
        return control;
    }

    private static string DN(ListViewItem item)
    {
        // DN is read by reflection from the item's runtime type; GetProperty returns null for a
        // type without a public DN property, and the call then throws.
        return (string)item.GetType().GetProperty("DN").GetValue(item);
    }

    [Fact]
    public void UserEditedInItsPropertiesAndDetails()
    {
        ADUserListDialog list;
        using (Console console = OpenRecipients(out list))
        {
            WhenReady<UserProperties>(form =>
            {
                Console.Find<TextBox>(form, "m_displayName").Text = "i12 User Edited";
                AddAddress(form, "FAX", "+4930555111");
                ListView memberOf = Shown(Console.Find<ListView>(form, "m_list_memberOf"));
                // The seeded group is chosen by DN and removed, then Browse registers the picker
                // so that the following Add click adds i12-group2.
                memberOf.Items.Cast<ListViewItem>().Single(i => DN(i) == Group).Selected = true;
                Console.Field<ToolStripButton>(form, "m_memberOf_remove").PerformClick();
                Browse("i12-group2");
                Console.Field<ToolStripButton>(form, "m_memberOf_add").PerformClick();
                Console.Find<TextBox>(form, "m_vpn").Text = "4711";
                // The details handler is registered inside the properties handler, before the
                // Details button opens that dialog.
                WhenReady<DetailsDialog>(details =>
                {
                    Console.Find<TextBox>(details, "m_cnr").Text = "+4930999";
                    Console.Find<Button>(details, "m_ok").PerformClick();
                });
                Shown(Console.Find<Button>(form, "m_details")).PerformClick();
                Console.Find<Button>(form, "m_ok").PerformClick();
            });
            Act(console, list, "i12 User", "Properties");

            Assert.Equal(new[] { "i12 User Edited" }, Read(User, "displayName"));
            Assert.Contains("FAX:+4930555111", Read(User, "proxyAddresses"));
            // memberOf holding only Group2 shows that both the removal and the addition were
            // saved.
            Assert.Equal(new[] { Group2 }, Read(User, "memberOf"));
            string chain = Read(User, "extensionAttribute15").Single();
            // extensionAttribute15 holds entries joined by "##", and one of them must be exactly
            // "CNR=+4930999".
            Assert.Contains("CNR=+4930999", chain.Split(new[] { "##" }, StringSplitOptions.None));
            // The user needs a PIN (PNC=1), so the PIN is kept hashed.
            string pin = chain.Split(new[] { "##" }, StringSplitOptions.None).Single(v => v.StartsWith("VPN="));
            Assert.StartsWith("VPN=HASH1", pin);
            Assert.DoesNotContain("4711", pin);

            string[] shown = null;
            WhenReady<UserProperties>(form =>
            {
                shown = new[] { Console.Find<TextBox>(form, "m_displayName").Text, Console.Find<ListView>(form, "m_list_memberOf").Items[0].Text }
                    .Concat(Console.Find<ListView>(form, "m_list_proxyAddresses").Items.Cast<ListViewItem>().Select(i => i.Text)).ToArray();
                Console.Find<Button>(form, "m_cancel").PerformClick();
            });
            // The list now shows the edited name, so the item is picked by "i12 User Edited".
            Act(console, list, "i12 User Edited", "Properties");
            Assert.Equal("i12 User Edited", shown[0]);
            Assert.Equal("i12-group2", shown[1]);
            // Contains searches the whole array of display name, first group and addresses for the
            // fax number.
            Assert.Contains("+4930555111", shown);
            Assert.Empty(console.Host.Errors);
        }
    }

    [Fact]
    public void ContactAndPublicFolderEditedInTheirProperties()
    {
        ADUserListDialog list;
        using (Console console = OpenRecipients(out list))
        {
            // Contacts and public folders open the same UserProperties dialog type as users.
            WhenReady<UserProperties>(form =>
            {
                Console.Find<TextBox>(form, "m_displayName").Text = "i12 Contact Edited";
                Console.Find<TextBox>(form, "m_l").Text = "Hamburg";
                AddAddress(form, "FAX", "+4940555999");
                Console.Find<Button>(form, "m_ok").PerformClick();
            });
            Act(console, list, "i12 Contact", "Properties");
            Assert.Equal(new[] { "i12 Contact Edited" }, Read(Contact, "displayName"));
            Assert.Equal(new[] { "Hamburg" }, Read(Contact, "l"));
            Assert.Contains("FAX:+4940555999", Read(Contact, "proxyAddresses"));

            WhenReady<UserProperties>(form =>
            {
                Console.Find<TextBox>(form, "m_mailNickname").Text = "i12-folder-edited";
                AddAddress(form, "VOX", "+4930555222");
                Console.Find<Button>(form, "m_ok").PerformClick();
            });
            Act(console, list, "i12 Folder", "Properties");
            Assert.Equal(new[] { "i12-folder-edited" }, Read(Folder, "mailNickname"));
            Assert.Contains("VOX:+4930555222", Read(Folder, "proxyAddresses"));
            Assert.Empty(console.Host.Errors);
        }
    }

    /// <summary>An empty address, one another recipient holds and one already in the list are refused.</summary>
    [Fact]
    public void EmptyTakenAndRepeatedAddressesAreRefused()
    {
        ADUserListDialog list;
        using (Console console = OpenRecipients(out list))
        {
            List<string> messages = Messages();
            int shownAddresses = -1;
            WhenReady<UserProperties>(form =>
            {
                // Three adds: an empty address, one another recipient already holds, and the
                // user's own existing SMTP address.
                AddAddress(form, "SMTP", "");
                AddAddress(form, "SMTP", "bob@officemaster.test");
                AddAddress(form, "SMTP", "i12-user@officemaster.test");
                shownAddresses = Console.Find<ListView>(form, "m_list_proxyAddresses").Items.Count;
                Console.Find<Button>(form, "m_ok").PerformClick();
            });
            Act(console, list, "i12 User", "Properties");
            // Each refused add shows exactly one message box, in the order the adds were made.
            Assert.Equal(3, messages.Count);
            Assert.Equal("The address is not valid. Enter an address in the form type:address.", messages[0]);
            Assert.StartsWith("The address is already used by Bob Baker", messages[1]);
            Assert.Equal("This address already exists.", messages[2]);
            // Only the seeded SMTP address is left in the list, and the OK click saves no new one.
            Assert.Equal(1, shownAddresses);
            Assert.Equal(new[] { "SMTP:i12-user@officemaster.test" }, Read(User, "proxyAddresses"));
        }
    }

    [Fact]
    public void GroupMembersAndAddressesEdited()
    {
        ADUserListDialog list;
        using (Console console = OpenRecipients(out list))
        {
            WhenReady<GroupProperties>(form =>
            {
                Console.Find<TextBox>(form, "m_displayName").Text = "i12 Group Edited";
                ListView members = Shown(Console.Find<ListView>(form, "m_list_member"));
                // The user is chosen by DN and removed; Browse then makes the following Add click
                // add the contact.
                members.Items.Cast<ListViewItem>().Single(i => DN(i) == User).Selected = true;
                Console.Field<ToolStripButton>(form, "m_member_remove").PerformClick();
                Browse("i12-contact");
                Console.Field<ToolStripButton>(form, "m_member_add").PerformClick();
                AddAddress(form, "SMTP", "i12-group@officemaster.test");
                Console.Find<Button>(form, "m_ok").PerformClick();
            });
            Act(console, list, "i12 Group", "Properties");
            Assert.Equal(new[] { "i12 Group Edited" }, Read(Group, "displayName"));
            // member holding only Contact shows that the group lost the user and gained the
            // contact.
            Assert.Equal(new[] { Contact }, Read(Group, "member"));
            Assert.Contains("SMTP:i12-group@officemaster.test", Read(Group, "proxyAddresses"));

            string[] shown = null;
            WhenReady<GroupProperties>(form =>
            {
                shown = Console.Find<ListView>(form, "m_list_member").Items.Cast<ListViewItem>().Select(DN).ToArray();
                Console.Find<Button>(form, "m_cancel").PerformClick();
            });
            Act(console, list, "i12 Group Edited", "Properties");
            Assert.Equal(new[] { Contact }, shown);
            Assert.Empty(console.Host.Errors);
        }
    }

    [Fact]
    public void ContainerEditedInItsProperties()
    {
        ADUserListDialog list;
        using (Console console = OpenRecipients(out list))
        {
            string[] listed = null;
            WhenReady<FolderProperties>(form =>
            {
                // The container's user list is captured before the edits and must include the
                // seeded user.
                listed = Console.Find<ListView>(form, "m_userlist").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                Console.Find<TextBox>(form, "m_description").Text = "i12 container";
                Console.Find<TextBox>(form, "m_l").Text = "Berlin";
                Console.Find<Button>(form, "m_ok").PerformClick();
            });
            // The OU is listed by its own name, "i12-recipients", not by a display name.
            Act(console, list, "i12-recipients", "Properties");
            Assert.Contains("i12-user", listed);
            Assert.Equal(new[] { "i12 container" }, Read(Ou, "description"));
            Assert.Equal(new[] { "Berlin" }, Read(Ou, "l"));

            string shown = null;
            WhenReady<FolderProperties>(form =>
            {
                shown = Console.Find<TextBox>(form, "m_description").Text;
                Console.Find<Button>(form, "m_cancel").PerformClick();
            });
            Act(console, list, "i12-recipients", "Properties");
            Assert.Equal("i12 container", shown);
            Assert.Empty(console.Host.Errors);
        }
    }

    /// <summary>Passwords that differ are refused; then the password is set and the disabled user enabled.</summary>
    [Fact]
    public void PasswordResetEnablesTheUser()
    {
        ADUserListDialog list;
        using (Console console = OpenRecipients(out list))
        {
            List<string> messages = Messages();
            WhenReady<ADResetPassword>(form =>
            {
                Console.Find<TextBox>(form, "m_pwd1").Text = "i12-Pa55word-1";
                Console.Find<TextBox>(form, "m_pwd2").Text = "i12-Pa55word-2";
                // Mismatched passwords show a message and the dialog stays open, so the second
                // field can be corrected and OK clicked again.
                Console.Find<Button>(form, "m_ok").PerformClick();
                Console.Pump();
                Console.Find<TextBox>(form, "m_pwd2").Text = "i12-Pa55word-1";
                Console.Find<CheckBox>(form, "m_unlock").Checked = true;
                Console.Find<Button>(form, "m_ok").PerformClick();
            });
            Act(console, list, "i12 User", "Reset password");
            Assert.Equal(new[] { "The passwords do not match." }, messages);
            // 512 is the normal-account value without the disabled flag, so the unlock box enabled
            // the user.
            Assert.Equal(new[] { "512" }, Read(User, "userAccountControl"));
            var user = new Fadsi2();
            user.SetCredentials(User, "i12-Pa55word-1");
            Assert.True(user.TestConnection());
        }
    }

    /// <summary>A signed-in directory tenant keeps its maximum in its console entry, and its dialogs use its account.</summary>
    [Fact]
    public void SignedInTenantKeepsItsOwnMaximum()
    {
        var config = new Configuration { ShowLogonDomainAsDefault = false, HideInitialConfigurationMessage = true };
        var tenant = new MMCUserListItem { Type = MMCUserEntryType.MMCUserEntryTypeADS, DisplayName = "i12-Directory", UniqueId = "11111111-0000-0000-0000-000000000012", ADS_Username = "Administrator@officemaster.test" };
        tenant.ADS_DC.Add("127.0.0.1");
        config.UserListTennants.Add(tenant);
        MoreContacts();
        // The global maximum is read beforehand to show later that the tenant's own setting leaves
        // it unchanged.
        object before = Registry.CurrentUser.CreateSubKey(@"Software\Priroza\mmc_config").GetValue("MaxRecipients");
        using (var console = new Console(config))
        {
            console.Host.SelectNode("OfficeMaster", "i12-Directory", "Sign-in");
            Console.Pump();
            Console.Find<TextBox>(console.Host.ResultControl, "m_password_ad").Text = "OfficeMaster-Adm1n";
            Console.Find<Button>(console.Host.ResultControl, "m_authenticate").PerformClick();
            // The longer pump gives the authentication time to finish before the Recipients node
            // is selected.
            Console.Pump(1000);
            console.Host.SelectNode("OfficeMaster", "i12-Directory", "Recipients");
            Console.Pump();
            var list = (ADUserListDialog)console.Host.ResultControl;
            // More than 110 items are listed because this tenant has no maximum of its own yet.
            Assert.True(Items(list).Items.Count > 110);

            WhenReady<UserProperties>(form =>
            {
                Console.Find<TextBox>(form, "m_telephoneNumber").Text = "+4930123";
                Console.Find<Button>(form, "m_ok").PerformClick();
            });
            Act(console, list, "i12 User", "Properties");
            Assert.Equal(new[] { "+4930123" }, Read(User, "telephoneNumber"));
            WhenReady<ADMaxItems>(form =>
            {
                Console.Find<NumericUpDown>(form, "m_max").Value = 100;
                Console.Find<Button>(form, "m_ok").PerformClick();
            });
            console.Host.InvokeAction("Maximum number of recipients...");
            Console.Pump();
            // The maximum is stored as MaxUsers in the tenant's saved entry, and the registry
            // value stays as it was.
            Assert.Equal(100, Console.Saved().GetItemByUniqueId(tenant.UniqueId).MaxUsers);
            Assert.Equal(before, Registry.CurrentUser.OpenSubKey(@"Software\Priroza\mmc_config").GetValue("MaxRecipients"));
            console.Host.InvokeAction("Refresh");
            Console.Pump();
            // Refresh then applies the tenant's maximum of 100.
            Assert.Equal(100, Items(list).Items.Count);

            Assert.Empty(console.Host.Errors);
        }
    }
}
