/*
 * Drives the CSV import/export tool through the console the way a user does: a class fixture
 * registers the tool once for the whole class, and each test opens a console, opens the tool's
 * dialog with Tool.Open, sets controls found by their names and clicks buttons. Results are
 * checked in the exported CSV files, the dialog's logs, the directory entries an import changed
 * and the registry values the dialog saved. Exports go to temporary files that are read and then
 * deleted, and import files are written in code page 1252. G7 rewrites the current user's saved
 * location, so it snapshots that key first and restores it afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.ManagementConsole.OfficeMaster;
using Microsoft.ManagementConsole.OfficeMaster.Core;
using Microsoft.Win32;
using Xunit;

/// <summary>The tool registered with installutil for the tests of one class, unregistered after.</summary>
public sealed class RegisteredTool : IDisposable
{
    /// <summary>
    /// xUnit builds this fixture once before the first test of ImportExportToolTests and disposes
    /// it after the last, so every test finds the tool registered and the tool is unregistered once
    /// at the end.
    /// </summary>
    public RegisteredTool() { Tool.Register(); }
    public void Dispose() { Tool.Unregister(); }
}

/// <summary>Jobs G4-G7, run as a user runs them: console, Tools node, the tool's dialog.</summary>
public class ImportExportToolTests : IClassFixture<RegisteredTool>
{
    /// <summary>
    /// The subtree that most exports read. The users, groups, numbers and settings asserted below
    /// are the test directory's content under it, so changing that content means changing these
    /// assertions.
    /// </summary>
    const string OfficeMasterOu = "OU=OfficeMaster," + TestContainer.Domain;
    /// <summary>
    /// Under HKEY_CURRENT_USER. G7 deletes and rewrites this key, which is why SavedLocation and
    /// RestoreLocation bracket that test.
    /// </summary>
    const string LocationKey = @"Software\Priroza\mmc_config\exporter";

    static Console OpenConsole()
    {
        return new Console(new Configuration { HideInitialConfigurationMessage = true });
    }

    [Fact]
    public void InstallUtilListsTheToolInTheToolsNode()
    {
        // A null key here, meaning the tool is not registered, fails the test with a
        // NullReferenceException on the next line.
        using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\MMC\SnapIns\" + Tool.SnapIn))
        {
            Assert.Equal("0", key.GetValue("ExtensionType"));
            Assert.StartsWith(Tool.AssemblyFile, (string)key.GetValue("IconIndirect"));
        }
        using (var console = OpenConsole())
        {
            PluginItem item = Tool.Item(console);
            Assert.Equal("CSV Import/Export", item.DisplayName);
            Assert.Equal("Exports recipients and their settings to a CSV file and imports them back", item.Description);
            Assert.Same(item.ListView.Groups[1], item.Group);
            // Backslashes become slashes so a Windows-style path compares equal to the
            // forward-slash AssemblyFile.
            Assert.Equal(Tool.AssemblyFile, item.Path.Replace('\\', '/'));
            Assert.Equal(OfficeMasterSnapIn.GetIcon().Size, item.Icon.Size);
            Assert.Empty(console.Host.Errors);
        }
    }

    [Fact]
    public void G5_ExportsASubtreeWithEachOptionGroup()
    {
        // The first entry checks no option and each other entry checks one option. Each export is
        // stored under that option's name, and under "" for the empty set.
        string[][] groups = {
            new string[0], new[] { "groups" }, new[] { "displayname" }, new[] { "names" }, new[] { "numbers" },
            new[] { "smtp" }, new[] { "eum" }, new[] { "fax" }, new[] { "vox" }, new[] { "sms" }, new[] { "om" } };
        var csv = new Dictionary<string, string[]>();
        using (var console = OpenConsole())
        {
            Tool.Open(console, dialog =>
            {
                Console.Find<TextBox>(dialog, "m_root_context").Text = OfficeMasterOu;
                foreach (string[] group in groups)
                {
                    Tool.Check(dialog, "m_export_", group);
                    csv[group.FirstOrDefault() ?? ""] = Export(dialog);
                }
                Tool.Check(dialog, "m_export_", "fax");
                Console.Find<CheckBox>(dialog, "m_excel").Checked = true;
                csv["excel"] = Export(dialog);
                Console.Find<CheckBox>(dialog, "m_excel").Checked = false;

                Console.Find<TextBox>(dialog, "m_root_context").Text = "CN=Microsoft Exchange System Objects," + TestContainer.Domain;
                Tool.Check(dialog, "m_export_", "publicfolders", "fax");
                csv["publicfolders"] = Export(dialog);
            });
        }

        const string baseHead = "DistinguishedName;DisplayName;ObjClass;ObjAddress;AccountName";
        string alice = "CN=Alice Archer,OU=Sales," + OfficeMasterOu;

        // Users only, one row each, the five base columns.
        Assert.Equal(baseHead, csv[""][0]);
        // Column 4 is AccountName. Sorting makes the check independent of the row order in the
        // file.
        Assert.Equal(new[] { "alice", "bob", "carol", "dave" }, csv[""].Skip(1).Select(r => r.Split(';')[4]).OrderBy(s => s));
        Assert.Contains(alice + ";Alice Archer;user;officemaster.test/OfficeMaster/Sales/Alice Archer;alice", csv[""]);

        // Groups add the two groups of the subtree.
        Assert.Equal(7, csv["groups"].Length);
        Assert.Contains(csv["groups"], r => r.StartsWith("CN=Sales Team,") && r.Split(';')[2] == "group");

        Assert.Equal(baseHead + ";AD_SURNAME;AD_GIVENNAME", csv["names"][0]);
        Assert.EndsWith(";Archer;Alice", Row(csv["names"], alice));
        Assert.Equal(baseHead + ";AD_TELEPHONE;AD_PHONE;AD_PAGER;AD_MOBIL;AD_FAX;AD_IP", csv["numbers"][0]);
        // 11 = the five base columns + the six phone columns.
        Assert.Equal(11, Row(csv["numbers"], alice).Split(';').Length);

        Assert.Equal(baseHead + ";SMTP1;SMTP2;SMTP3", csv["smtp"][0]);
        string[] smtp = Row(csv["smtp"], alice).Split(';');
        // SMTP1..SMTP3 are columns 5..7. Lowercasing ignores the stored case, and SMTP3 is empty
        // because Alice has only two SMTP addresses.
        Assert.Equal("alice@officemaster.test", smtp[5].ToLower());
        Assert.Equal("alice.archer@officemaster.test", smtp[6].ToLower());
        Assert.Equal("", smtp[7]);
        Assert.Equal(baseHead + ";EUM1;EUM2;EUM3", csv["eum"][0]);
        Assert.EndsWith(";;;", Row(csv["eum"], alice));
        Assert.EndsWith(";+49301234001;;", Row(csv["fax"], alice));
        Assert.EndsWith(";+49301234001;;", Row(csv["vox"], alice));
        Assert.Equal(baseHead + ";SMS1;SMS2;SMS3", csv["sms"][0]);
        Assert.Equal(csv["sms"][0].Split(';').Length, Row(csv["sms"], alice).Split(';').Length);
        Assert.Contains(";+491701234501;", Row(csv["sms"], alice));
        // The fax export again, this time with m_excel checked: the same fax number
        // ";+49301234001;;" now has a leading apostrophe.
        Assert.EndsWith(";'+49301234001;;", Row(csv["excel"], alice));

        // The per-user settings: one column per mapped setting, read from extensionAttribute15.
        string[] omHead = csv["om"][0].Split(';');
        string[] om = Row(csv["om"], alice).Split(';');
        // 36 = the five base columns + 31 setting columns. The values are looked up by header
        // name, so the order of the setting columns does not matter.
        Assert.Equal(5 + 31, omHead.Length);
        Assert.Equal("+49 30 1234501", om[Array.IndexOf(omHead, "FF_CSID")]);
        Assert.Equal("4711", om[Array.IndexOf(omHead, "FF_BILLINGCODE")]);
        Assert.Equal("de", om[Array.IndexOf(omHead, "FF_VOX_AUDIOSELECT")]);
        Assert.Equal("DEFAULT", om[Array.IndexOf(omHead, "FF_LANGUAGE")]);

        Assert.Equal(new[] { "publicfolder", "publicfolder" }, csv["publicfolders"].Skip(1).Select(r => r.Split(';')[2]));
        Assert.Contains(csv["publicfolders"], r => r.StartsWith("CN=Sales Inbox,") && r.EndsWith(";+49301234590;;"));
    }

    /// <summary>
    /// Exports the dialog's current root and options and returns the file's lines. It also requires
    /// an "Export closed" log line, and the finally block deletes the temporary file even when an
    /// assertion fails.
    /// </summary>
    static string[] Export(Form dialog)
    {
        string file = Tool.TempFile(".csv");
        try
        {
            Tool.Export(dialog, file);
            Assert.Contains(Tool.Log(dialog, "m_log_export"), l => l.Item2.StartsWith("Export closed"));
            return Tool.ReadCsv(file);
        }
        finally
        {
            File.Delete(file);
        }
    }

    static string Row(string[] csv, string dn)
    {
        // The ";" after the DN stops a DN from also matching a longer DN that starts with it.
        // Single fails unless exactly one row matches.
        return csv.Single(r => r.StartsWith(dn + ";"));
    }

    [Fact]
    public void G6_ImportsACsvInOverwriteAndInAppendMode()
    {
        using (var ou = new TestContainer())
        {
            // AddUser takes attribute/value pairs, so proxyAddresses appears twice. Ian starts
            // with an extensionAttribute15 value that the overwrite import must replace.
            string ian = ou.AddUser("Ian Import", "proxyAddresses", "SMTP:ian-" + ou.Name + "@officemaster.test", "proxyAddresses", "FAX:+4930100001", "extensionAttribute15", "SID=old##LAN=0");
            string olga = ou.AddUser("Olga Append", "proxyAddresses", "SMTP:olga-" + ou.Name + "@officemaster.test", "proxyAddresses", "FAX:+4930100002");
            const string head = "DistinguishedName;DisplayName;AD_SURNAME;AD_GIVENNAME;AD_TELEPHONE;SMTP1;SMTP2;SMTP3;FAX1;FAX2;FAX3;FF_CSID;FF_LANGUAGE";
            // Per row: SMTP1 holds the new address, SMTP2 an alias and SMTP3 nothing; FAX1 holds a
            // new number; FF_CSID and FF_LANGUAGE fill the settings.
            string overwrite = WriteCsv(head, ian + ";Ian Muñoz;Import;Ian;+49 30 555;ian.new-" + ou.Name + "@officemaster.test;ian.alias-" + ou.Name + "@officemaster.test;;+4930200001;;;+49 30 999;ENGLISH");
            string append = WriteCsv(head, olga + ";Olga Appended;Append;Olga;+49 30 556;olga.new-" + ou.Name + "@officemaster.test;olga.alias-" + ou.Name + "@officemaster.test;;+4930200002;;;+49 30 998;FRENCH");
            try
            {
                using (var console = OpenConsole())
                {
                    Tool.Open(console, dialog =>
                    {
                        // Both imports use these options. Overwrite must be preselected, and the
                        // second import switches to append.
                        Tool.Check(dialog, "m_import_", "displayname", "names", "numbers", "smtp", "fax", "om");
                        Assert.True(Console.Find<RadioButton>(dialog, "m_import_overwrite").Checked);
                        Tool.Import(dialog, overwrite);
                        Console.Find<RadioButton>(dialog, "m_import_append").Checked = true;
                        Tool.Import(dialog, append);
                        // No log entry has level 2, the level that G7's "cannot be opened" entry
                        // carries.
                        Assert.DoesNotContain(Tool.Log(dialog, "m_log_import"), l => l.Item1 == 2);
                        Assert.Contains(Tool.Log(dialog, "m_log_import"), l => l.Item2 == "Object: 'Olga Append' opened.");

                        // Western European names are read and written back in their code page.
                        Console.Find<TextBox>(dialog, "m_root_context").Text = ou.Dn;
                        Tool.Check(dialog, "m_export_");
                        // Exporting the container again checks that "ñ", read from the 1252 file,
                        // comes back unchanged.
                        Assert.Contains(Export(dialog), r => r.StartsWith(ian + ";Ian Muñoz;"));
                    });
                }

                Assert.Equal("Ian Muñoz", TestContainer.Value(ian, "displayName"));
                Assert.Equal("Import", TestContainer.Value(ian, "sn"));
                Assert.Equal("Ian", TestContainer.Value(ian, "givenName"));
                Assert.Equal("+49 30 555", TestContainer.Value(ian, "telephoneNumber"));
                // Overwrite: the primary SMTP and FAX addresses are replaced; SMTP2 is not added.
                Assert.Equal(new[] { "FAX:+4930200001", "SMTP:ian.new-" + ou.Name + "@officemaster.test" }, TestContainer.Values(ian, "proxyAddresses").OrderBy(s => s));
                // The CSV gives FF_CSID "+49 30 999" and FF_LANGUAGE ENGLISH, which turns
                // "SID=old##LAN=0" into "SID=+49 30 999##LAN=1". For Olga, FRENCH gives LAN=2
                // below.
                Assert.Equal("SID=+49 30 999##LAN=1", TestContainer.Value(ian, "extensionAttribute15"));

                // The address list is sorted case-insensitively and then ordinally, so "FAX:" and
                // "fax:" entries have a fixed order whatever order the directory returns them in.
                Assert.Equal("Olga Appended", TestContainer.Value(olga, "displayName"));
                // Append: the existing addresses stay, the new ones come as secondary addresses.
                Assert.Equal(new[] {
                    "FAX:+4930100002", "fax:+4930200002",
                    "SMTP:olga-" + ou.Name + "@officemaster.test", "smtp:olga.alias-" + ou.Name + "@officemaster.test", "smtp:olga.new-" + ou.Name + "@officemaster.test" },
                    TestContainer.Values(olga, "proxyAddresses").OrderBy(s => s, StringComparer.OrdinalIgnoreCase).ThenBy(s => s, StringComparer.Ordinal));
                Assert.Equal("SID=+49 30 998##LAN=2", TestContainer.Value(olga, "extensionAttribute15"));
            }
            finally
            {
                File.Delete(overwrite);
                File.Delete(append);
            }
        }
    }

    internal static string WriteCsv(params string[] lines)
    {
        string file = Tool.TempFile(".csv");
        // Writes code page 1252, so "ñ" in G6 is the single byte that the import has to read in
        // that code page.
        File.WriteAllLines(file, lines, Encoding.GetEncoding(1252));
        return file;
    }

    [Fact]
    public void G7_OtherDomainControllerAndAccountAreSavedAndLoadedAndAWrongPasswordIsRefused()
    {
        const string user = "Administrator@officemaster.test", password = "OfficeMaster-Adm1n", dc = "127.0.0.1";
        // Null when the key does not exist, so RestoreLocation then only deletes the key.
        Dictionary<string, object> before = SavedLocation();
        try
        {
            // Passing false avoids an exception when the key is missing. The dialog therefore
            // opens with no saved location, which the first assertions rely on.
            Registry.CurrentUser.DeleteSubKeyTree(LocationKey, false);
            using (var console = OpenConsole())
            {
                Tool.Open(console, dialog =>
                {
                    Assert.False(Console.Find<CheckBox>(dialog, "m_chk_location").Checked);
                    Assert.False(Console.Find<TextBox>(dialog, "m_dc").Enabled);
                    Console.Find<TextBox>(dialog, "m_username").Text = user;
                    Console.Find<TextBox>(dialog, "m_password").Text = password;
                    Console.Find<TextBox>(dialog, "m_dc").Text = dc;
                    // Checking the box enables m_dc, as the next assertion shows.
                    Console.Find<CheckBox>(dialog, "m_chk_location").Checked = true;
                    Assert.True(Console.Find<TextBox>(dialog, "m_dc").Enabled);
                    Assert.True(Console.Find<CheckBox>(dialog, "m_export_om").Enabled);
                    Console.Find<TextBox>(dialog, "m_root_context").Text = OfficeMasterOu;
                    Tool.Check(dialog, "m_export_");
                    // 5 = one header + the four users, the same count as G5's export with no
                    // options checked.
                    Assert.Equal(5, Export(dialog).Length);
                    // OK saves the location. The second Open then has to load it.
                    Console.Click(Console.Find<Button>(dialog, "m_ok"));
                });

                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(LocationKey))
                {
                    Assert.Equal(1, key.GetValue("AD_useDC"));
                    Assert.Equal(dc, key.GetValue("AD_DC"));
                    Assert.Equal(user, key.GetValue("AD_Username"));
                    // The password is not stored as typed, but CSVarCrypt decodes the stored value
                    // back to it.
                    Assert.NotEqual(password, key.GetValue("AD_Password"));
                    Assert.Equal(password, new CSVarCrypt().Decode((string)key.GetValue("AD_Password")));
                }

                Tool.Open(console, dialog =>
                {
                    Assert.True(Console.Find<CheckBox>(dialog, "m_chk_location").Checked);
                    Assert.Equal(dc, Console.Find<TextBox>(dialog, "m_dc").Text);
                    Assert.Equal(user, Console.Find<TextBox>(dialog, "m_username").Text);
                    Assert.Equal(password, Console.Find<TextBox>(dialog, "m_password").Text);
                    Assert.DoesNotContain(Tool.Log(dialog, "m_log_export"), l => l.Item1 != 0);

                    // A wrong password: the directory refuses it, the export writes no object.
                    Console.Find<TextBox>(dialog, "m_password").Text = "Wrong-Pa55word";
                    // Unchecking and checking the box again makes the dialog use the changed
                    // password, which logs "Basenode not accessible." at level 1.
                    Console.Find<CheckBox>(dialog, "m_chk_location").Checked = false;
                    Console.Find<CheckBox>(dialog, "m_chk_location").Checked = true;
                    Assert.Contains(Tool.Log(dialog, "m_log_export"), l => l.Item1 == 1 && l.Item2 == "Basenode not accessible.");
                    Console.Find<TextBox>(dialog, "m_root_context").Text = OfficeMasterOu;
                    // A single line, the header, means no object was exported.
                    Assert.Single(Export(dialog));
                    Assert.Contains(Tool.Log(dialog, "m_log_export"), l => l.Item1 == 2 && l.Item2.EndsWith("cannot be opened."));
                    // Closed without OK: nothing is saved.
                });
                // Closing without OK leaves the password saved earlier in the registry.
                Assert.Equal(password, new CSVarCrypt().Decode((string)Registry.CurrentUser.OpenSubKey(LocationKey).GetValue("AD_Password")));
            }
        }
        finally
        {
            RestoreLocation(before);
        }
    }

    static Dictionary<string, object> SavedLocation()
    {
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(LocationKey))
            return key == null ? null : key.GetValueNames().ToDictionary(n => n, n => key.GetValue(n));
    }

    static void RestoreLocation(Dictionary<string, object> values)
    {
        // Deleting the key first removes any values written during the test before the old ones
        // are put back.
        Registry.CurrentUser.DeleteSubKeyTree(LocationKey, false);
        if (values == null) return;
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(LocationKey))
            foreach (var v in values) key.SetValue(v.Key, v.Value);
    }

    [Fact]
    public void G4_SavesTheExportAndTheImportLog()
    {
        string exportLog = Tool.TempFile(".log"), importLog = Tool.TempFile(".log");
        string missing = "CN=Nobody Here,OU=OfficeMaster," + TestContainer.Domain;
        string csv = WriteCsv("DistinguishedName;DisplayName", missing + ";Nobody");
        try
        {
            List<Tuple<int, string>> shownExport = null, shownImport = null;
            using (var console = OpenConsole())
            {
                Tool.Open(console, dialog =>
                {
                    // Only the Sales OU is exported, so the log holds Alice's entry but not the
                    // entries of users outside that OU.
                    Console.Find<TextBox>(dialog, "m_root_context").Text = "OU=Sales," + OfficeMasterOu;
                    Export(dialog);
                    // The file dialog's answer is set before the click that opens the dialog; the
                    // click then saves the log to that path.
                    Tool.AnswerFileDialog(exportLog);
                    Console.Click(Console.Find<Button>(dialog, "m_export_savelog"));
                    Tool.Import(dialog, csv);
                    Tool.AnswerFileDialog(importLog);
                    Console.Click(Console.Find<Button>(dialog, "m_import_savelog"));
                    // The logs are read after both saves, so each line count below compares a
                    // saved file with the entries shown in the dialog.
                    shownExport = Tool.Log(dialog, "m_log_export");
                    shownImport = Tool.Log(dialog, "m_log_import");
                });
            }

            string[] export = File.ReadAllLines(exportLog);
            Assert.Equal(shownExport.Count, export.Length);
            // Each saved line is the entry's level label followed by its text. Blank entries are
            // saved as empty lines, as the check for "" shows.
            Assert.Equal("Information: Initializing. Please wait...", export[0]);
            Assert.Contains("Information: Root: OU=Sales," + OfficeMasterOu, export);
            Assert.Contains("Information: Object: 'Alice Archer' exported.", export);
            Assert.Contains("", export);
            Assert.StartsWith("Information: Export closed ", export.Last());

            string[] import = File.ReadAllLines(importLog);
            Assert.Equal(shownImport.Count, import.Length);
            Assert.Contains("Information: Importing 1 objects.", import);
            // Error entries carry the "!!!Error!!!" label, and the long DN is shortened to
            // "CN=Nobody Here..." in the message.
            Assert.Contains("!!!Error!!!: Object 'CN=Nobody Here...' cannot be opened.", import);
            Assert.StartsWith("Information: Import closed ", import.Last());
        }
        finally
        {
            File.Delete(exportLog);
            File.Delete(importLog);
            File.Delete(csv);
        }
    }
}
