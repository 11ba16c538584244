/*
 * These tests drive the clean-up tool through the console UI the way a user does, while AdStandIn
 * reads and changes the directory directly with the LDAP command-line tools to set up and check
 * state. RegisteredTool is the class fixture: xUnit builds it once before the first test of
 * CleanupToolTests, which registers the module with installutil, and disposes it after the last
 * test, which unregisters it. Opening the tool shows a modal dialog, so the call that opens it
 * does not return until the dialog closes. For that reason each test arms a WhenOpen timer first.
 * The timer callback runs the checks inside the dialog's message loop, stores any exception, and
 * clicks m_ok so the blocking call returns; the exception is rethrown afterwards.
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
/// Registers the clean-up tool with installutil (as the start command does) for the tests of
/// this class, and removes the registration afterwards.
/// </summary>
public sealed class RegisteredTool : IDisposable
{
    /// <summary>
    /// A bare file name with no folder, resolved against Folder, which is the working directory the
    /// constructor passes to installutil; ScanAndInspect joins the two to check IconIndirect.
    /// </summary>
    public const string Module = "Microsoft.ManagementConsole.OfficeMaster.CleanupTool.dll";
    /// <summary>
    /// Registry path that registration must create under LocalMachine; ScanAndInspect opens it and
    /// reads ExtensionType and IconIndirect.
    /// </summary>
    public const string Key = @"SOFTWARE\Microsoft\MMC\SnapIns\FX:{8c3e2a51-6f0b-4d7e-9a14-2b5c7d9e0f31}";
    /// <summary>
    /// Folder of the test assembly; the module is expected to sit beside it.
    /// </summary>
    public static readonly string Folder = Path.GetDirectoryName(typeof(CleanupToolTests).Assembly.Location);
    /// <summary>
    /// Run through mono, so this absolute path is an argument, not the program started.
    /// </summary>
    const string InstallUtil = "/usr/lib/mono/4.5/installutil.exe";

    /// <summary>
    /// Run asserts a zero exit code, so a failed registration throws here and every test in the
    /// class fails before it starts.
    /// </summary>
    public RegisteredTool()
    {
        // installutil reads a leading '/' as an option, so the assembly is named from its folder.
        AdStandIn.Run("mono", InstallUtil + " " + Module, Folder);
    }

    public void Dispose()
    {
        // The /u switch reverses the registration made in the constructor; it runs once, after all
        // tests of the class.
        AdStandIn.Run("mono", InstallUtil + " /u " + Module, Folder);
    }
}

/// <summary>The directory stand-in, read and changed with the LDAP tools, apart from the program.</summary>
public static class AdStandIn
{
    /// <summary>
    /// An unset variable and an empty one are treated alike: both give the fallback.
    /// </summary>
    static string Env(string name, string fallback)
    {
        string v = Environment.GetEnvironmentVariable(name);
        return string.IsNullOrEmpty(v) ? fallback : v;
    }

    /// <summary>
    /// Static initializers run in textual order, so Realm must stay above ConfigDN, and each
    /// following DN above the one built from it; otherwise a field would still be null when read.
    /// Example: a realm of CORP.TEST becomes corp.test, and ConfigDN becomes
    /// CN=Configuration,DC=corp,DC=test.
    /// </summary>
    static readonly string Realm = Env("AD_REALM", "OFFICEMASTER.TEST").ToLowerInvariant();
    public static readonly string ConfigDN = "CN=Configuration,DC=" + Realm.Replace(".", ",DC=");
    public static readonly string Exchange = "CN=Microsoft Exchange,CN=Services," + ConfigDN;
    public static readonly string AdminGroup = "CN=Exchange Administrative Group (FYDIBOHF23SPDLT),CN=Administrative Groups,CN=First Organization," + Exchange;
    public static readonly string Connections = "CN=Connections,CN=Exchange Routing Group (DWBGZMFD01QNBJR),CN=Routing Groups," + AdminGroup;

    /// <summary>
    /// Runs an LDAP tool bound as the realm's Administrator and returns its exit code, a colon,
    /// then stdout followed by stderr. Callers test for the prefix "0:", which only a zero exit
    /// code gives.
    /// </summary>
    static string Ldap(string tool, string arguments, string input = null)
    {
        // The -x option uses a simple bind, -H names the server URI, -D the bind identity and -w
        // its password, all taken from the environment with defaults.
        string bind = " -x -H ldap://" + Env("AD_SERVER", "127.0.0.1") + " -D Administrator@" + Realm + " -w " + Env("AD_ADMIN_PASSWORD", "OfficeMaster-Adm1n") + " ";
        var info = new ProcessStartInfo(tool, bind + arguments) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
        using (var p = Process.Start(info))
        {
            if (input != null) p.StandardInput.Write(input);
            // Stdin is closed even when there is no input, so a tool that reads LDIF from stdin
            // sees end of input instead of waiting.
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
            p.WaitForExit();
            return p.ExitCode + ":" + output;
        }
    }

    /// <summary>
    /// A base-scope search on the DN itself that asks for the attribute list 1.1, so only the exit
    /// code matters. Quotes in the DN are escaped because the DN sits inside a quoted argument.
    /// </summary>
    public static bool Exists(string dn)
    {
        return Ldap("ldapsearch", "-LLL -s base -b \"" + dn.Replace("\"", "\\\"") + "\" (objectClass=*) 1.1").StartsWith("0:");
    }

    /// <summary>
    /// Feeds the LDIF on stdin and asserts success, so adding an entry that already exists fails
    /// the test.
    /// </summary>
    public static void Add(string ldif)
    {
        Assert.StartsWith("0:", Ldap("ldapadd", "", ldif));
    }

    /// <summary>
    /// Checks Exists first, so deleting an absent entry does nothing; this lets the finally blocks
    /// call it after a test has already removed the entry or never created it.
    /// </summary>
    public static void Delete(string dn)
    {
        if (Exists(dn)) Assert.StartsWith("0:", Ldap("ldapdelete", "\"" + dn.Replace("\"", "\\\"") + "\""));
    }

    /// <summary>
    /// Output is not redirected. The call waits for the process and fails the test on any nonzero
    /// exit code.
    /// </summary>
    public static void Run(string file, string arguments, string folder)
    {
        var info = new ProcessStartInfo(file, arguments) { UseShellExecute = false, WorkingDirectory = folder };
        using (var p = Process.Start(info)) { p.WaitForExit(); Assert.Equal(0, p.ExitCode); }
    }
}

/// <summary>
/// All four tests share the one RegisteredTool instance that IClassFixture supplies.
/// </summary>
public class CleanupToolTests : IClassFixture<RegisteredTool>
{
    const string ToolName = "Directory Clean-up";
    const string ToolDialogType = "Microsoft.ManagementConsole.OfficeMaster.ToolDialog";

    /// <summary>
    /// Every test starts its console from this same configuration, which has an empty tenant list.
    /// </summary>
    static Configuration NoTenants()
    {
        return new Configuration { HideInitialConfigurationMessage = true };
    }

    // ---- reaching the tool as a user does ----

    /// <summary>Selects the Tools node and returns the tool's entry in its list.</summary>
    static PluginItem ToolEntry(Console console, out ListView list)
    {
        // Pump runs between selecting the node and searching for the list, so the lookup sees the
        // result control that the selection brought up.
        console.Host.SelectNode("Tools");
        Console.Pump();
        list = Console.Find<ListView>((ToolNodeDialog)console.Host.ResultControl, "m_plugin_list");
        // Single fails the test unless exactly one list item has the tool's name as its text.
        return (PluginItem)list.Items.Cast<ListViewItem>().Single(i => i.Text == ToolName);
    }

    /// <summary>
    /// Opens the tool by double-clicking its entry and runs the work on the open (modal) dialog,
    /// then closes it with its Close button.
    /// </summary>
    static void WithTool(Console console, Action<Form> work)
    {
        ListView list;
        // The entry must be selected before the double-click, just as a user's first click would
        // select it.
        PluginItem item = ToolEntry(console, out list);
        item.Selected = true;
        Exception failure = null;
        bool opened = false;
        // Armed before the double-click because that call blocks until the dialog closes.
        // Exceptions are caught here, since one thrown from a timer callback would not reach the
        // test method.
        WhenOpen(f => f.GetType().FullName == ToolDialogType, form =>
        {
            opened = true;
            try { work(form); }
            catch (Exception e) { failure = e; }
            finally { Console.Find<Button>(form, "m_ok").PerformClick(); }
        });
        Console.Invoke(list, "OnDoubleClick", EventArgs.Empty);
        // When opened is still false, no visible form of the dialog type appeared before the
        // double-click returned.
        Assert.True(opened, "the tool did not open (is MONO_IOMAP=all set?)");
        // Rethrown with the original as inner exception, so the assert message and stack from
        // inside the dialog are kept.
        if (failure != null) throw new Exception("in the tool: " + failure.Message, failure);
    }

    /// <summary>Runs the answer on the first open form that matches, as soon as it is visible.</summary>
    static void WhenOpen(Func<Form, bool> match, Action<Form> answer)
    {
        // A Windows Forms timer ticks on the UI thread, so it still fires while a modal dialog
        // runs its own message loop.
        var timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            // Only visible forms count, so a form that has been created but not yet shown is
            // picked up on a later tick.
            Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
            if (form == null) return;
            // Stopped before answer runs because answer may open its own modal loop, such as a
            // message box, and further ticks would otherwise run answer again.
            timer.Stop();
            answer(form);
        };
        timer.Start();
    }

    /// <summary>
    /// Pre-order, depth-first walk over every descendant control. It finds controls in common
    /// dialogs whose names are not known.
    /// </summary>
    static IEnumerable<Control> All(Control owner)
    {
        foreach (Control c in owner.Controls)
        {
            yield return c;
            foreach (Control d in All(c)) yield return d;
        }
    }

    static T Prop<T>(object owner, string name)
    {
        // Reads a public property by reflection from item types that the tests do not reference. A
        // missing property gives a NullReferenceException, and a wrong T gives an
        // InvalidCastException.
        return (T)owner.GetType().GetProperty(name).GetValue(owner);
    }

    static ListView Objects(Form tool) { return Console.Find<ListView>(tool, "m_objects"); }

    static ListViewItem ObjectAt(Form tool, string dn)
    {
        // Gives null when no item has that Path, and throws when more than one does.
        return Objects(tool).Items.Cast<ListViewItem>().SingleOrDefault(i => Prop<string>(i, "Path") == dn);
    }

    /// <summary>Selects an object as a click in the object list does; returns the info pane's rows.</summary>
    static string[] Select(Form tool, ListViewItem item)
    {
        item.Selected = true;
        // OnClick is raised after selecting, because the info pane is refreshed from the click and
        // not from the selection alone.
        Console.Invoke(Objects(tool), "OnClick", EventArgs.Empty);
        // Each row becomes its first column, a space, then its second column; for example "Base
        // directory:" and "\\MS1\FFACCESS\" make the string checked in ScanAndInspect.
        return Console.Find<ListView>(tool, "m_info").Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text).ToArray();
    }

    static string[] Log(Form tool)
    {
        // Only the first column is returned, so entries compare without the "Information: " level
        // prefix that the saved file shows in SaveTheLog.
        return Console.Find<ListView>(tool, "m_log").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
    }

    // ---- G1 ----

    [Fact]
    public void ScanAndInspect()
    {
        RegistryKey key = Registry.LocalMachine.OpenSubKey(RegisteredTool.Key);
        Assert.NotNull(key);
        // The value is compared as the string "1", so a number stored instead of a string would
        // not match.
        Assert.Equal("1", key.GetValue("ExtensionType"));
        // The expected value is the module's full path followed by ",0".
        Assert.Equal(Path.Combine(RegisteredTool.Folder, RegisteredTool.Module) + ",0", key.GetValue("IconIndirect"));

        // Expected objects in the seeded directory: a base node with its settings and one without,
        // a gateway whose settings are missing, a gateway whose connector is missing, and a
        // connector with no gateway.
        string baseNodeOk = "CN=Priroza electronic UMS," + Exchange;
        string baseNodeBroken = "CN=Priroza electronic UMS,CN=First Organization," + Exchange;
        string gatewayRepairable = "CN=Connector for SMS (EXSRV2),CN=EXSRV2,CN=Servers," + AdminGroup;
        string gatewayBroken = "CN=Connector for Voice (EXSRV2),CN=EXSRV2,CN=Servers," + AdminGroup;
        string orphan = "CN=Connector for SMS (EXOLD)," + Connections;

        using (var console = new Console(NoTenants()))
        {
            ListView list;
            PluginItem entry = ToolEntry(console, out list);
            Assert.Equal("Finds leftover OfficeMaster objects in Active Directory, repairs or removes them", entry.Description);
            // The entry must belong to the list's third group.
            Assert.Same(list.Groups[2], entry.Group);
            // The icon is the tool's own: its assembly loads from the registered path (the
            // fallback icon is used only when that fails).
            Type entryClass = Assembly.LoadFile(entry.Path).GetType("Microsoft.ManagementConsole.OfficeMaster.OfficeMasterSnapIn");
            // GetIcon is static, so it is invoked with a null target.
            Assert.NotNull(entryClass.GetMethod("GetIcon").Invoke(null, null));
            Assert.NotNull(entry.Icon);
            Assert.True(entry.ImageIndex > 0);

            // Open it as the actions pane does: click the entry, then "Open tool".
            bool opened = false;
            Exception failure = null;
            WhenOpen(f => f.GetType().FullName == ToolDialogType, tool =>
            {
                opened = true;
                try
                {
                    // Checked on the first tick after the dialog becomes visible, so the scan must
                    // already have finished by then.
                    Assert.Contains("Active Directory scan complete.", Log(tool));

                    ListViewItem item = ObjectAt(tool, baseNodeOk);
                    Assert.Equal("BaseNode", Prop<object>(item, "ItemType").ToString());
                    Assert.Equal("m_group_basenode", item.Group.Name);
                    Assert.True(Prop<bool>(item, "Settings_Exist"));
                    Assert.Contains(@"Base directory: \\MS1\FFACCESS\", Select(tool, item));
                    // Repair stays disabled for a base node whose settings exist, and becomes
                    // enabled for the broken one below.
                    Assert.False(Console.Find<Button>(tool, "m_repair").Enabled);

                    item = ObjectAt(tool, baseNodeBroken);
                    Assert.False(Prop<bool>(item, "Settings_Exist"));
                    Assert.Contains("Recommendation: Repair the object.", Select(tool, item));
                    Assert.True(Console.Find<Button>(tool, "m_repair").Enabled);

                    item = ObjectAt(tool, gatewayRepairable);
                    Assert.Equal("m_group_gatewaynode", item.Group.Name);
                    Assert.False(Prop<bool>(item, "Settings_Exist"));
                    Assert.True(Prop<bool>(item, "CorrespondExist"));
                    Assert.Contains("Information: The settings object is missing.", Select(tool, item));
                    Assert.True(Console.Find<Button>(tool, "m_repair").Enabled);

                    item = ObjectAt(tool, gatewayBroken);
                    Assert.True(Prop<bool>(item, "Settings_Exist"));
                    Assert.False(Prop<bool>(item, "CorrespondExist"));
                    string[] info = Select(tool, item);
                    Assert.Contains("Error: The corresponding connector is missing.", info);
                    Assert.Contains("Recommendation: Remove the object.", info);
                    // With only the connector missing, the tool recommends removal and does not
                    // offer repair.
                    Assert.False(Console.Find<Button>(tool, "m_repair").Enabled);

                    // The FAX gateway on the same server, found by replacing the type in the
                    // broken gateway's DN.
                    item = ObjectAt(tool, gatewayBroken.Replace("Voice", "FAX"));
                    Assert.Contains("Exchange Server: EXSRV2", Select(tool, item));

                    item = ObjectAt(tool, orphan);
                    Assert.Equal("m_group_connector", item.Group.Name);
                    Assert.Contains("Address spaces: SMS:*;1", Select(tool, item));

                    // Conflict leftovers are recognised by "CNF:" in their text, because their
                    // exact name is not fixed.
                    item = Objects(tool).Items.Cast<ListViewItem>().First(i => i.Text.Contains("CNF:"));
                    Assert.Equal("m_group_zombie", item.Group.Name);
                    Assert.Equal("Zombie", Prop<object>(item, "ItemType").ToString());
                    Assert.Contains("Information: This object is left over from a replication conflict.", Select(tool, item));

                    // Exactly three address-type items are expected from the seeded data.
                    Assert.Equal(3, Objects(tool).Items.Cast<ListViewItem>().Count(i => i.Group.Name == "m_group_addresstypes"));
                }
                catch (Exception e) { failure = e; }
                finally { Console.Find<Button>(tool, "m_ok").PerformClick(); }
            });
            // The actions pane works on the selected entry, so it must be selected and clicked
            // before the action is invoked.
            entry.Selected = true;
            Console.Invoke(list, "OnClick", EventArgs.Empty);
            // Blocks until the tool's dialog closes, like the double-click in WithTool.
            console.Host.InvokeAction("Open tool");
            Assert.True(opened, "the tool did not open (is MONO_IOMAP=all set?)");
            if (failure != null) throw new Exception("in the tool: " + failure.Message, failure);
            // The host must have recorded no errors during the whole visit.
            Assert.Empty(console.Host.Errors);
        }
    }

    // ---- G2 ----

    [Fact]
    public void RemoveOneObject()
    {
        // A replication-conflict leftover of the test's own, so the seeded one stays.
        string guid = Guid.NewGuid().ToString();
        // "\\0A" puts the DN hex escape \0A into the name ahead of CNF: and a fresh GUID, so the
        // leftover is unique to this run and the seeded one is left alone.
        string zombie = "CN=Connector for SMS (EXTEST)\\0ACNF:" + guid + "," + Connections;
        // The blank line at the end closes the LDIF record.
        AdStandIn.Add("dn: " + zombie + "\nobjectClass: top\nobjectClass: mailGateway\nroutingList: SMS:*;1\n\n");
        try
        {
            Assert.True(AdStandIn.Exists(zombie));
            using (var console = new Console(NoTenants()))
            {
                WithTool(console, tool =>
                {
                    ListViewItem item = Objects(tool).Items.Cast<ListViewItem>().Single(i => i.Text.Contains(guid));
                    Assert.Equal("Zombie", Prop<object>(item, "ItemType").ToString());
                    Select(tool, item);
                    // Armed before Remove is clicked, because the click blocks in the confirmation
                    // box; setting DialogResult on a modal form closes it with Yes.
                    WhenOpen(f => f.GetType().Name.Contains("MessageBox"), box => box.DialogResult = DialogResult.Yes);
                    Console.Find<Button>(tool, "m_remove").PerformClick();
                    Assert.Contains("Removal confirmed by user.", Log(tool));
                    Assert.Contains("Object successfully removed.", Log(tool));
                    Assert.DoesNotContain(Objects(tool).Items.Cast<ListViewItem>(), i => i.Text.Contains(guid));
                });
            }
            // Checked through LDAP after the console is disposed, so the removal has reached the
            // directory and not only the list.
            Assert.False(AdStandIn.Exists(zombie));
        }
        finally
        {
            // Does nothing when the test succeeded, because the entry is already gone.
            AdStandIn.Delete(zombie);
        }
    }

    // ---- G3 ----

    [Fact]
    public void RepairBaseNodeAndGatewayNode()
    {
        string baseNode = "CN=Priroza electronic UMS,CN=First Organization," + Exchange;
        string gateway = "CN=Connector for SMS (EXSRV2),CN=EXSRV2,CN=Servers," + AdminGroup;
        // The settings objects that repair is expected to create. They are deleted first so the
        // test starts from the broken state even if an earlier run left them behind.
        string[] created = { "CN=EnterpriseSettings," + baseNode, "CN=MSXEnterpriseSettings," + baseNode, "CN=Settings," + gateway };
        // The seeded state: both objects lack their settings.
        foreach (string dn in created) AdStandIn.Delete(dn);
        try
        {
            using (var console = new Console(NoTenants()))
            {
                WithTool(console, tool =>
                {
                    Button repair = Console.Find<Button>(tool, "m_repair");

                    Select(tool, ObjectAt(tool, baseNode));
                    Assert.True(repair.Enabled);
                    repair.PerformClick();
                    Assert.Contains("MSX Enterprise Settings set.", Log(tool));
                    // Assert.Contains on an array compares whole elements, so this entry does not
                    // match the MSX entry above it.
                    Assert.Contains("Enterprise Settings set.", Log(tool));
                    Assert.True(Prop<bool>(ObjectAt(tool, baseNode), "Settings_Exist"));
                    // The repaired base node's base directory is empty and repair turns off once
                    // settings exist.
                    Assert.Contains("Base directory: (empty)", Select(tool, ObjectAt(tool, baseNode)));
                    Assert.False(repair.Enabled);

                    Select(tool, ObjectAt(tool, gateway));
                    Assert.True(repair.Enabled);
                    repair.PerformClick();
                    Assert.Contains("Settings default values set.", Log(tool));
                    string[] info = Select(tool, ObjectAt(tool, gateway));
                    Assert.Contains("Exchange Server: EXSRV2", info);
                    Assert.Contains("Messaging Server: MS2", info);
                    // Repair writes default values for the gateway, and the info pane then shows
                    // both server names.
                    Assert.False(repair.Enabled);
                });
            }
            foreach (string dn in created) Assert.True(AdStandIn.Exists(dn), dn);

            // A fresh scan reads the repaired state back from the directory.
            var fad = new Fadsi2();
            // A new Fadsi2 instance reads the object straight from the directory, apart from the
            // tool's state.
            Assert.True(fad.OpenObject("CN=Settings," + gateway));
            string settings = fad.GetAttribute("serviceBindingInformation");
            // The stored value is a chain of KEY=value pairs joined by "##", here LOC, MSX and
            // ORG.
            Assert.Contains("##LOC=MS2##MSX=EXSRV2##ORG=First Organization##", settings);
        }
        finally
        {
            // Removes what repair created, so the directory returns to its seeded state for other
            // tests.
            foreach (string dn in created) AdStandIn.Delete(dn);
        }
    }

    // ---- G4 ----

    [Fact]
    public void SaveTheLog()
    {
        // A GUID in the name keeps runs from colliding in the shared temp folder.
        string file = Path.Combine(Path.GetTempPath(), "cleanup-" + Guid.NewGuid().ToString("N") + ".log");
        try
        {
            using (var console = new Console(NoTenants()))
            {
                WithTool(console, tool =>
                {
                    // The save dialog is recognised by a button labelled Save once the & mnemonic
                    // markers are stripped, so "&Save" also matches.
                    WhenOpen(f => All(f).OfType<Button>().Any(b => b.Text.Replace("&", "") == "Save"), dialog =>
                    {
                        // The file name box is the first control of exactly type ComboBox, which
                        // leaves out subclasses, with the editable DropDown style.
                        ComboBox name = All(dialog).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                        name.Text = file;
                        All(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
                    });
                    // Blocks in the save dialog until the watcher above fills in the name and
                    // presses Save.
                    Console.Find<Button>(tool, "m_save_log").PerformClick();
                });
            }
            Assert.True(File.Exists(file));
            string[] lines = File.ReadAllLines(file);
            // In the file, every line carries its level prefix, and the first line is exactly the
            // start message.
            Assert.Equal("Information: Program started.", lines[0]);
            Assert.Contains("Information: Active Directory scan complete.", lines);
        }
        finally
        {
            // File.Delete does not throw when the file is absent, so cleanup also works after a
            // failure.
            File.Delete(file);
        }
    }

    /// <summary>
    /// Shorthands so the tests can write the DNs without the AdStandIn prefix.
    /// </summary>
    static string Exchange { get { return AdStandIn.Exchange; } }
    static string AdminGroup { get { return AdStandIn.AdminGroup; } }
    static string Connections { get { return AdStandIn.Connections; } }
}
