/*
 * Sets up and tears down a small directory tree of test recipients over LDAP, then drives the
 * configure wizard and the find-and-configure dialog against it. Each test either opens the
 * console's recipients node or builds the dialogs directly. It fills in their private controls,
 * answers their message boxes ahead of time and clicks through their pages. Afterwards it reads
 * each recipient's settings chain back from the directory to check what was written. Each test
 * class registers the snap-in and recreates the recipients per test instance, and undoes both in
 * Dispose.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.ManagementConsole.OfficeMaster;
using Microsoft.ManagementConsole.OfficeMaster.Core;
using Xunit;

/// <summary>
/// Recipients of the test's own under OU=i12b-Bulk (two users and a group of them, a user and a
/// contact one level down), made over LDAP and removed again; the logon domain's recipients node.
/// </summary>
public static class TestRecipients
{
    static readonly string Realm = (Environment.GetEnvironmentVariable("AD_REALM") ?? "OFFICEMASTER.TEST").ToLowerInvariant();
    public static readonly string Domain = "DC=" + Realm.Replace(".", ",DC=");
    public static readonly string Ou = "OU=i12b-Bulk," + Domain;
    public static readonly string One = "CN=i12b-Bulk One," + Ou, Two = "CN=i12b-Bulk Two," + Ou, Group = "CN=i12b-Bulk Group," + Ou, Empty = "CN=i12b-Bulk Empty," + Ou;
    public static readonly string Inner = "CN=i12b-Bulk Three,OU=Inner," + Ou, Contact = "CN=i12b-Bulk Contact,OU=Inner," + Ou;

    static string User(string dn, string mail, string settings)
    {
        // Takes the CN value between "CN=" and the first comma, so "CN=i12b-Bulk One,OU=..." gives
        // "i12b-Bulk One" and the account name "i12bbulkone".
        string cn = dn.Substring(3, dn.IndexOf(',') - 3);
        // Only a user created with settings gets the FAX proxy address, so One has a fax number
        // and Two and Three do not; the sender-id tests depend on this.
        return "dn: " + dn + "\nobjectClass: user\nsAMAccountName: " + cn.Replace(" ", "").Replace("-", "").ToLower() + "\ndisplayName: " + cn + "\nmail: " + mail + "\nproxyAddresses: SMTP:" + mail + (settings != null ? "\nproxyAddresses: FAX:+4930999001" : "")
            + (settings != null ? "\nextensionAttribute15: " + settings : "") + "\n\n";
    }

    public static void Create()
    {
        // Clears whatever an earlier run left behind before adding, so ldapadd does not meet
        // entries that already exist.
        Remove();
        // Entries are listed parents first (the OU before its users, OU=Inner before Three and
        // Contact), and the group's members before the group, in the order ldapadd adds them.
        string ldif = "dn: " + Ou + "\nobjectClass: organizationalUnit\n\n"
            + User(One, "i12b-one@officemaster.test", "VAS=de##BCO=1")
            + User(Two, "i12b-two@officemaster.test", null)
            + "dn: " + Group + "\nobjectClass: group\ngroupType: -2147483646\nsAMAccountName: i12bbulkgroup\ndisplayName: i12b-Bulk Group\nmember: " + One + "\nmember: " + Two + "\n\n"
            + "dn: " + Empty + "\nobjectClass: group\ngroupType: 2\nsAMAccountName: i12bbulkempty\n\n"
            + "dn: OU=Inner," + Ou + "\nobjectClass: organizationalUnit\n\n"
            + User(Inner, "i12b-three@officemaster.test", null)
            + "dn: " + Contact + "\nobjectClass: contact\ndisplayName: i12b-Bulk Contact\nmail: i12b-contact@partner.example\n\n";
        // Setup fails unless the ldapadd output begins with "0:".
        Assert.StartsWith("0:", Console.Ldap("ldapadd", "", ldif));
    }

    public static void Remove()
    {
        // Deletes the whole subtree under the test OU; the result is not checked.
        Console.Ldap("ldapdelete", "-r \"" + Ou + "\"");
    }

    /// <summary>A single-valued attribute as the directory holds it, "" when unset.</summary>
    public static string Attribute(string dn, string name)
    {
        // -s base reads only the entry itself, -LLL drops comments and the version line, and
        // ldif-wrap=no keeps a long value on one line so the prefix match below sees all of it.
        string output = Console.Ldap("ldapsearch", "-LLL -o ldif-wrap=no -s base -b \"" + dn + "\" (objectClass=*) " + name);
        string line = output.Split('\n').FirstOrDefault(l => l.StartsWith(name + ": "));
        // Strips the "name: " prefix, two characters longer than the attribute name.
        return line == null ? "" : line.Substring(name.Length + 2);
    }

    public static void SetAttribute(string dn, string name, string value)
    {
        // A replace modification overwrites every existing value of the attribute with the single
        // new one, and the call is asserted to report "0:".
        Assert.StartsWith("0:", Console.Ldap("ldapmodify", "", "dn: " + dn + "\nchangetype: modify\nreplace: " + name + "\n" + name + ": " + value + "\n\n"));
    }

    /// <summary>Registers the extension snap-in as the start command does.</summary>
    public static void Register(bool install)
    {
        string assembly = typeof(OfficeMasterSnapIn).Assembly.Location;
        // Runs installutil from the assembly's own folder with just the file name; "/u" turns the
        // install into an uninstall.
        StandaloneSnapInTests.Run("mono", "/usr/lib/mono/4.5/installutil.exe " + (install ? "" : "/u ") + Path.GetFileName(assembly), Path.GetDirectoryName(assembly));
    }

    /// <summary>Opens the logon domain's recipients node and returns its list.</summary>
    public static ListView OpenRecipients(Console console)
    {
        string local = Environment.UserDomainName;
        string[] nodes = console.Host.GetChildren(local);
        // Polls for up to 100 rounds of 100 ms, about ten seconds, until the logon domain node has
        // at least three children, since the third one is selected next.
        for (int i = 0; i < 100 && nodes.Length < 3; i++)
        {
            Console.Pump(100);
            nodes = console.Host.GetChildren(local);
        }
        // The child at index 2 is taken as the recipients node.
        console.Host.SelectNode("OfficeMaster", local, nodes[2]);
        Console.Pump();
        return Console.Field<ListView>(console.Host.ResultControl, "m_list");
    }

    public static void Select(ListView list, string text)
    {
        // Single throws when no row or more than one row carries that text, so a duplicate display
        // name fails the test here.
        list.Items.Cast<ListViewItem>().Single(i => i.Text == text).Selected = true;
        Console.Pump(100);
    }

    /// <summary>Answers the next message box; its text goes to shown.</summary>
    public static void Answer(DialogResult result, Action<string> shown = null)
    {
        // Must be called before the action that shows the box, since the box is modal and the
        // caller would otherwise block on it.
        Console.WhenOpen(f => f.GetType().Name.Contains("MessageBox"), box =>
        {
            // The text is read from the box's non-public msgbox_text field through reflection.
            if (shown != null) shown((string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(box));
            box.BeginInvoke((Action)(() => box.DialogResult = result)); // on the box's own thread
        });
    }
}

/// <summary>
/// E6: the configure wizard (AdminWizard) on a group and on containers, writing the collected
/// settings into each recipient's settings chain.
/// </summary>
public class BulkConfigureTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts with a fresh registration and
    /// a freshly created set of recipients.
    /// </summary>
    public BulkConfigureTests()
    {
        TestRecipients.Register(true);
        TestRecipients.Create();
    }

    public void Dispose()
    {
        TestRecipients.Remove();
        TestRecipients.Register(false);
    }

    static Configuration LogonDomain()
    {
        return new Configuration { ShowLogonDomainAsDefault = true, HideInitialConfigurationMessage = true };
    }

    /// <summary>Picks the list entry of that text in one of the wizard's settings boxes.</summary>
    static void Choose(AdminWizard wizard, string box, string text)
    {
        var combo = Console.Field<fenrilin.SnapInCombobox>(wizard, box);
        // The index is found by display text and Single requires exactly one match, so a missing
        // or repeated entry fails the test.
        combo.SetCurSel(Enumerable.Range(0, combo.GetCount()).Single(i => combo.GetItem(i).DisplayText == text));
    }

    /// <summary>Next through the pages, then Finish, confirmed; returns the log window's text.</summary>
    static string Finish(AdminWizard wizard)
    {
        Button next = Console.Find<Button>(wizard, "m_next");
        // Clicks Next at most ten times, stopping once the button reads "Finish"; if it never
        // does, the click below is still made.
        for (int i = 0; i < 10 && next.Text != "Finish"; i++) next.PerformClick();
        // The Yes answer is queued before the Finish click because that click raises a modal
        // confirmation.
        TestRecipients.Answer(DialogResult.Yes);
        next.PerformClick();
        return Console.Field<TextBox>(wizard, "m_logwindow").Text;
    }

    [Fact]
    public void ConfigureTheMembersOfAGroup()
    {
        string log = null;
        using (var console = new Console(LogonDomain()))
        {
            ListView list = TestRecipients.OpenRecipients(console);
            TestRecipients.Select(list, "i12b-Bulk Group");
            // The handler is in place before InvokeAction, because the action opens the wizard and
            // the test code would otherwise wait on it.
            Console.WhenOpen(f => f is AdminWizard, form =>
            {
                var wizard = (AdminWizard)form;
                // The group has two members, One and Two.
                Assert.Equal("2 objects", Console.Field<TextBox>(wizard, "m_group_objects").Text);
                Choose(wizard, "m_lan", "English");
                log = Finish(wizard);
                Console.Find<Button>(wizard, "m_cancel").PerformClick();
            });
            console.Host.InvokeAction("Configure...");
            Assert.True(console.Host.Errors.Count == 0, string.Join("\n", console.Host.Errors));
        }
        Assert.Contains("Object 2 of 2 done.", log);
        // One's existing chain "VAS=de##BCO=1" is kept and the new language entry is appended with
        // "##"; English is written as LAN=1.
        Assert.Equal("VAS=de##BCO=1##LAN=1", Chain(TestRecipients.One));
        Assert.Contains("LAN=1", Chain(TestRecipients.Two));
        // Three is not a group member, so its chain stays unset.
        Assert.Equal("", TestRecipients.Attribute(TestRecipients.Inner, "extensionAttribute15"));
    }

    static string Chain(string dn)
    {
        return TestRecipients.Attribute(dn, "extensionAttribute15");
        }

    static AdminWizard Open(string dn, string localConfigPath = "")
    {
        // Shown modelessly and pumped, so the test can reach its controls directly without a
        // WhenOpen handler.
        var wizard = new AdminWizard(dn, localConfigPath, false);
        wizard.Show();
        Console.Pump(100);
        return wizard;
    }

    [Fact]
    public void ContainerOneLevelOrSubtreeWithOrWithoutGroups()
    {
        using (AdminWizard wizard = Open(TestRecipients.Ou))
        {
            // The default run, one level without groups, writes to One and Two but leaves the
            // group, and Three below OU=Inner, unset.
            Assert.Equal("6 objects", Console.Field<TextBox>(wizard, "m_folder_objects").Text);
            Choose(wizard, "m_lan", "English");
            string log = Finish(wizard);
            Assert.Contains("Saving group i12b-Bulk Group...", log);
            Assert.Contains("Object 4 of 4 done.", log);
        }
        Assert.EndsWith("LAN=1", Chain(TestRecipients.One));
        Assert.EndsWith("LAN=1", Chain(TestRecipients.Two));
        Assert.Equal("", Chain(TestRecipients.Group));
        Assert.Equal("", Chain(TestRecipients.Inner));

        // Gives One a chain that already holds LAN, so the second run can show that an existing
        // entry is replaced in place rather than appended.
        TestRecipients.SetAttribute(TestRecipients.One, "extensionAttribute15", "BCO=7##LAN=1");
        using (AdminWizard wizard = Open(TestRecipients.Ou))
        {
            // The subtree option with groups included also reaches the group and the Inner
            // entries.
            Console.Field<RadioButton>(wizard, "m_folder_sublevel").Checked = true;
            Console.Field<CheckBox>(wizard, "m_folder_include_groups").Checked = true;
            Choose(wizard, "m_lan", "French");
            Assert.Contains("Object 6 of 6 done.", Finish(wizard));
        }
        // "BCO=7##LAN=1" becomes "BCO=7##LAN=2": French is written as LAN=2, keeping the entry's
        // place in the chain.
        Assert.Equal("BCO=7##LAN=2", Chain(TestRecipients.One));
        Assert.Equal("LAN=2", Chain(TestRecipients.Group));
        Assert.Equal("LAN=2", Chain(TestRecipients.Inner));
        Assert.Equal("LAN=2", Chain(TestRecipients.Contact));
    }

    [Fact]
    public void LocalBaseNodeFileNamesTheSettingsAttribute()
    {
        // A randomly named temp file, so parallel or repeated runs do not share a local
        // configuration.
        string file = Path.Combine(Path.GetTempPath(), "i12b-" + Path.GetRandomFileName() + ".cfg");
        var basenode = new ConfigurationPath(file);
        basenode.OpenSystemChapter();
        // The local base node names extensionAttribute14 as the settings attribute, and the wizard
        // is given this file's path.
        basenode.SetAttribute("UserAttributeType", "0##extensionAttribute14");
        try
        {
            using (AdminWizard wizard = Open(TestRecipients.Group, file))
            {
                Choose(wizard, "m_lan", "English");
                Finish(wizard);
            }
            // The setting lands in the named attribute, and the default extensionAttribute15 is
            // left unset.
            Assert.Equal("LAN=1", TestRecipients.Attribute(TestRecipients.Two, "extensionAttribute14"));
            Assert.Equal("", Chain(TestRecipients.Two));
        }
        finally
        {
            // The temp file is removed even when an assertion above fails.
            File.Delete(file);
        }
    }

    /// <summary>
    /// Runs the wizard with an individual sender id of four characters of each member's fax
    /// number, taken from the position the From box picks (0 the end, 2 the given position).
    /// </summary>
    static void IndividualSenderId(int from, int position)
    {
        using (AdminWizard wizard = Open(TestRecipients.Group))
        {
            // The handler fills the CSIDEx dialog that the m_brs_sid button opens; it is
            // registered first because that dialog blocks the click.
            Console.WhenOpen(f => f is CSIDEx, f =>
            {
                Console.Field<TextBox>(f, "m_prefix").Text = "+49 30 555";
                Console.Field<ComboBox>(f, "m_extension_index").SelectedIndex = 6;
                // The default extension "0" is what a member without a fax number gets.
                Console.Field<TextBox>(f, "m_default_extension").Text = "0";
                Console.Field<RadioButton>(f, "m_partly_extension").Checked = true;
                Console.Field<DomainUpDown>(f, "m_chars").SelectedIndex = 17;
                Console.Field<ComboBox>(f, "m_from").SelectedIndex = from;
                Console.Field<NumericUpDown>(f, "m_position").Value = position;
                Console.Field<Button>(f, "m_ok").PerformClick();
            });
            // Moves to the wizard's second page, where the sender-id button is.
            Console.Find<Button>(wizard, "m_next").PerformClick();
            Console.Field<Button>(wizard, "m_brs_sid").PerformClick();
            Finish(wizard);
        }
    }

    [Fact]
    public void IndividualSenderIdFromEachMembersFaxAddress()
    {
        IndividualSenderId(0, 1);
        // One's fax "+4930999001" read from the end gives "9001", appended after the prefix "+49
        // 30 555".
        Assert.Equal("VAS=de##BCO=1##SID=+49 30 5559001", Chain(TestRecipients.One));
        // Two has no FAX address and no earlier chain, so it gets the prefix plus the default
        // extension "0".
        Assert.Equal("SID=+49 30 5550", Chain(TestRecipients.Two));

        // Four characters from position 8 of "+4930999001" run past its end: the rest is taken.
        IndividualSenderId(2, 8);
        // The three remaining characters "001" follow the prefix, replacing the earlier SID entry
        // rather than adding a second one.
        Assert.Equal("VAS=de##BCO=1##SID=+49 30 555001", Chain(TestRecipients.One));
    }

    [Fact]
    public void PinProtectionHashesOnlyAPinThatIsThere()
    {
        // One's chain is replaced by a PIN in plain form, and Two has no PIN.
        TestRecipients.SetAttribute(TestRecipients.One, "extensionAttribute15", "VPN=1234");
        using (AdminWizard wizard = Open(TestRecipients.Group))
        {
            Choose(wizard, "m_pnc", "On");
            Finish(wizard);
        }
        // One's PIN is stored in a form beginning "VPN=HASH1" instead of "VPN=1234".
        Assert.StartsWith("VPN=HASH1", Chain(TestRecipients.One));
        // Two had no PIN to hash, so it gets only the protection switch and no VPN entry.
        Assert.Equal("PNC=1", Chain(TestRecipients.Two));
    }

    [Fact]
    public void NothingWrittenForAnEmptyGroupOrWithoutConfirmation()
    {
        using (AdminWizard wizard = Open(TestRecipients.Empty))
        {
            Assert.Equal("No objects", Console.Field<TextBox>(wizard, "m_group_objects").Text);
            // With no members the wizard cannot move past its first page.
            Assert.False(Console.Find<Button>(wizard, "m_next").Enabled);
        }
        using (AdminWizard wizard = Open(TestRecipients.Group))
        {
            Choose(wizard, "m_lan", "English");
            Button next = Console.Find<Button>(wizard, "m_next");
            for (int i = 0; i < 10 && next.Text != "Finish"; i++) next.PerformClick();
            // Answering No to the confirmation leaves the wizard open with Next still enabled, and
            // nothing is written.
            TestRecipients.Answer(DialogResult.No);
            next.PerformClick();
            Assert.True(next.Enabled);
        }
        // One keeps its chain from Create and Two stays unset.
        Assert.Equal("VAS=de##BCO=1", Chain(TestRecipients.One));
        Assert.Equal("", Chain(TestRecipients.Two));
    }
}

/// <summary>
/// E7: find recipients in the directory from the recipients node's Find button and configure
/// them (ADsFindAndConfigure).
/// </summary>
public class FindAndConfigureTests : IDisposable
{
    public FindAndConfigureTests()
    {
        TestRecipients.Register(true);
        TestRecipients.Create();
    }

    public void Dispose()
    {
        TestRecipients.Remove();
        TestRecipients.Register(false);
    }

    static string[] Find(ADsFindAndConfigure find, string text)
    {
        Console.Find<TextBox>(find, "m_name").Text = text;
        Console.Find<Button>(find, "m_find_button").PerformClick();
        // The names are sorted so the assertions do not depend on the order the directory returns
        // them.
        return Console.Find<ListView>(find, "m_result_list").Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t).ToArray();
    }

    /// <summary>
    /// Right-clicks the row (the menu opens on it) and picks the menu entry (none: -1); tells
    /// whether the wizard entry was offered.
    /// </summary>
    static bool Menu(ADsFindAndConfigure find, string row, int entry)
    {
        ListView list = Console.Find<ListView>(find, "m_result_list");
        ListViewItem item = list.Items.Cast<ListViewItem>().Single(i => i.Text == row);
        // A point 20 px right of and 2 px below the row's top-left corner, inside the row; the
        // real cursor is moved there as well because the menu acts on the row it opens on.
        var point = new System.Drawing.Point(item.Bounds.Left + 20, item.Bounds.Top + 2);
        list.Focus();
        Cursor.Position = list.PointToScreen(point);
        list.ContextMenuStrip.Show(list, point);
        Console.Pump(100);
        // Whether entry 0 is enabled is read while the menu is open, before it is closed or an
        // entry is clicked.
        bool wizard = list.ContextMenuStrip.Items[0].Enabled;
        if (entry < 0)
            list.ContextMenuStrip.Close();
        else
            list.ContextMenuStrip.Items[entry].PerformClick();
        return wizard;
    }

    [Fact]
    public void FindAGroupAndConfigureItsMembers()
    {
        string[] found = null;
        string log = null;
        bool userMenu = true;
        using (var console = new Console(new Configuration { ShowLogonDomainAsDefault = true, HideInitialConfigurationMessage = true }))
        {
            TestRecipients.OpenRecipients(console);
            Console.WhenOpen(f => f is ADsFindAndConfigure, form =>
            {
                var find = (ADsFindAndConfigure)form;
                found = Find(find, "i12b-Bulk");
                // Opens the menu on a user row only to see whether the wizard entry is offered,
                // then closes it.
                userMenu = Menu(find, "i12b-Bulk One", -1);
                Console.WhenOpen(f => f is AdminWizard, w =>
                {
                    var wizard = (AdminWizard)w;
                    var combo = Console.Field<fenrilin.SnapInCombobox>(wizard, "m_lan");
                    combo.SetCurSel(Enumerable.Range(0, combo.GetCount()).Single(i => combo.GetItem(i).DisplayText == "French"));
                    Button next = Console.Find<Button>(wizard, "m_next");
                    for (int i = 0; i < 10 && next.Text != "Finish"; i++) next.PerformClick();
                    TestRecipients.Answer(DialogResult.Yes);
                    next.PerformClick();
                    log = Console.Field<TextBox>(wizard, "m_logwindow").Text;
                    Console.Find<Button>(wizard, "m_cancel").PerformClick();
                });
                // Entry 0 on the group row opens the wizard, whose handler was registered just
                // above.
                Menu(find, "i12b-Bulk Group", 0);
                Console.Find<Button>(find, "m_ok").PerformClick();
            });
            // The first item of the result control's single ToolStrip opens the find dialog.
            console.Host.ResultControl.Controls.OfType<ToolStrip>().Single().Items[0].PerformClick();
            Assert.True(console.Host.Errors.Count == 0, string.Join("\n", console.Host.Errors));
        }
        // The search text "i12b-Bulk" matches all six test entries, users, groups and the contact
        // alike.
        Assert.Equal(new[] { "i12b-Bulk Contact", "i12b-Bulk Empty", "i12b-Bulk Group", "i12b-Bulk One", "i12b-Bulk Three", "i12b-Bulk Two" }, found);
        Assert.False(userMenu);
        Assert.Contains("Object 2 of 2 done.", log);
        // The wizard reached from the find dialog appends LAN=2 (French) to One's existing chain.
        Assert.Equal("VAS=de##BCO=1##LAN=2", TestRecipients.Attribute(TestRecipients.One, "extensionAttribute15"));
    }

    [Fact]
    public void SearchMatchesNamesAndAddressesInEitherScope()
    {
        var find = new ADsFindAndConfigure(null, "", "", new System.Collections.Specialized.StringCollection());
        // The filter takes users, contacts, groups and public folders but leaves out computers.
        find.InitBrowser(ADRootType.rootDomain, "(|(objectClass=user)(objectClass=contact)(objectClass=group)(objectClass=publicFolder))(!(objectClass=computer))", "");
        find.Show();
        ComboBox scope = Console.Find<ComboBox>(find, "m_scope");
        // Waits for up to about ten seconds until the scope box has at least two entries, since
        // index 1 is selected below.
        for (int i = 0; i < 100 && scope.Items.Count < 2; i++) Console.Pump(100);
        try
        {
            // Only One has the FAX address "+4930999001", so searching by its digits finds One
            // alone.
            Assert.Equal(new[] { "i12b-Bulk One" }, Find(find, "4930999001"));
            Assert.Equal(new[] { "i12b-Bulk Three", "i12b-Bulk Two" }, Find(find, "*i12b-Bulk T*"));
            // Parentheses in the search text cause no error and find nothing.
            Assert.Empty(Find(find, "i12b-Bulk (One)"));

            // The second scope is selected so that the same search is run in the other scope.
            scope.SelectedIndex = 1;
            Assert.Equal(new[] { "i12b-Bulk Two" }, Find(find, "i12b-Bulk Two"));
            ListView list = Console.Find<ListView>(find, "m_result_list");
            list.Items[0].Selected = true;
            Console.Find<Button>(find, "m_ok").PerformClick();
            // After OK, the dialog reports the selected entry's full distinguished name.
            Assert.Equal(TestRecipients.Two, find.GetObjectPath());
        }
        finally
        {
            find.Close();
        }
    }
}
