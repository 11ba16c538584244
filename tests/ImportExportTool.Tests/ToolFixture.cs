using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Microsoft.ManagementConsole.OfficeMaster;
using Microsoft.ManagementConsole.OfficeMaster.Core;
using Xunit;

/// <summary>
/// Registers the import/export tool with installutil, opens it from the console's Tools node as a
/// user does, and answers the file dialogs it opens.
/// </summary>
public static class Tool
{
    public const string SnapIn = "FX:{74b59e9e-679f-4d59-9f7e-05de8ae7aa0b}";
    const string InstallUtil = "/usr/lib/mono/4.5/installutil.exe";

    public static string AssemblyFile { get { return typeof(ToolDialog).Assembly.Location; } }

    // installutil reads a leading '/' as an option, so the assembly is named from its folder.
    public static void Register()
    {
        Run("mono", InstallUtil + " " + Path.GetFileName(AssemblyFile), Path.GetDirectoryName(AssemblyFile));
    }

    public static void Unregister()
    {
        Run("mono", InstallUtil + " /u " + Path.GetFileName(AssemblyFile), Path.GetDirectoryName(AssemblyFile));
    }

    static void Run(string file, string arguments, string folder)
    {
        var info = new System.Diagnostics.ProcessStartInfo(file, arguments) { UseShellExecute = false, WorkingDirectory = folder, RedirectStandardOutput = true };
        using (var p = System.Diagnostics.Process.Start(info)) { p.StandardOutput.ReadToEnd(); p.WaitForExit(); Assert.Equal(0, p.ExitCode); }
    }

    /// <summary>The tool's entry in the Tools node list of an open console.</summary>
    public static PluginItem Item(Console console)
    {
        console.Host.SelectNode("Tools");
        Console.Pump();
        ListView list = Console.Find<ListView>(console.Host.ResultControl, "m_plugin_list");
        PluginItem item = list.Items.OfType<PluginItem>().SingleOrDefault(i => i.GUID == SnapIn);
        Assert.True(item != null, "Not in the Tools node: " + string.Join(", ", list.Items.Cast<ListViewItem>().Select(i => i.GetType().Name + " " + (i as PluginItem)?.GUID + " " + i.Text)));
        return item;
    }

    /// <summary>
    /// Double-clicks the tool in the Tools node and runs the answer on its dialog; the dialog is
    /// closed afterwards if the answer left it open. Returns when the dialog is closed. The Tools
    /// node loads the tool with Assembly.LoadFile, a copy apart from the one the tests reference,
    /// so the dialog is found by its type's name.
    /// </summary>
    public static void Open(Console console, Action<Form> answer)
    {
        PluginItem item = Item(console);
        item.Selected = true;
        Exception failure = null;
        bool opened = false;
        var timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().FullName == typeof(ToolDialog).FullName);
            if (dialog == null) return;
            timer.Stop();
            opened = true;
            try { answer(dialog); }
            catch (Exception ex) { failure = ex; }
            finally { if (dialog.Visible) dialog.Close(); }
        };
        timer.Start();
        Console.Invoke(item.ListView, "OnDoubleClick", EventArgs.Empty);
        timer.Stop();
        Assert.True(opened, "The tool's dialog did not open.");
        if (failure != null)
            throw new Exception("In the tool's dialog: " + failure.Message, failure);
    }

    /// <summary>Types the file name into the next file dialog that opens and presses its Open/Save button.</summary>
    public static void AnswerFileDialog(string path)
    {
        var timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            if (form == null) return;
            timer.Stop();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            var owner = (FileDialog)form.GetType().GetField("owner", flags).GetValue(form);
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", flags).GetValue(owner)).Text = path;
            typeof(FileDialog).GetMethod("OnClickOpenSaveButton", flags).Invoke(owner, new object[] { null, EventArgs.Empty });
        };
        timer.Start();
    }

    public static void WaitUntil(Func<bool> condition, int ms = 30000)
    {
        var watch = System.Diagnostics.Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(watch.ElapsedMilliseconds < ms, "Timed out.");
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }
        Console.Pump(100);
    }

    /// <summary>Export button, file name, then waits until the export has finished.</summary>
    public static void Export(Form dialog, string file)
    {
        AnswerFileDialog(file);
        Console.Click(Console.Find<Button>(dialog, "m_doexport"));
        Assert.True(Console.Field<bool>(dialog, "m_export_pending"), "The export did not start.");
        WaitUntil(() => !Console.Field<bool>(dialog, "m_export_pending"));
    }

    /// <summary>Import button, file name, then waits until the import has finished.</summary>
    public static void Import(Form dialog, string file)
    {
        AnswerFileDialog(file);
        Console.Click(Console.Find<Button>(dialog, "m_doimport"));
        Assert.True(Console.Field<bool>(dialog, "m_import_pending"), "The import did not start.");
        WaitUntil(() => !Console.Field<bool>(dialog, "m_import_pending"));
    }

    /// <summary>The lines of a log list: image index (0 info, 1 warning, 2 error, 3 empty) and text.</summary>
    public static List<Tuple<int, string>> Log(Form dialog, string list)
    {
        return Console.Find<ListView>(dialog, list).Items.Cast<ListViewItem>().Select(i => Tuple.Create(i.ImageIndex, i.Text)).ToList();
    }

    /// <summary>Sets exactly the named check boxes of a tab and clears the others (disabled ones stay).</summary>
    public static void Check(Form dialog, string prefix, params string[] names)
    {
        foreach (string option in new[] { "groups", "publicfolders", "displayname", "names", "numbers", "smtp", "eum", "fax", "vox", "sms", "om", "pin" })
        {
            CheckBox box = Console.Find<CheckBox>(dialog, prefix + option);
            if (box.Enabled)
                box.Checked = names.Contains(option);
        }
    }

    /// <summary>The CSV file as the exporter wrote it (default choice: Western Europe code page).</summary>
    public static string[] ReadCsv(string file)
    {
        return File.ReadAllLines(file, Encoding.GetEncoding(1252));
    }

    public static string TempFile(string extension)
    {
        return Path.Combine(Path.GetTempPath(), "ietool-" + Guid.NewGuid().ToString("N") + extension);
    }
}

/// <summary>
/// An OU of its own under the seeded domain, with the users a test adds; removed with everything
/// in it when the test ends (the directory server is shared).
/// </summary>
public sealed class TestContainer : IDisposable
{
    public const string Domain = "DC=officemaster,DC=test";
    public readonly string Dn;
    public readonly string Name;

    public TestContainer()
    {
        Name = "ietest" + Guid.NewGuid().ToString("N").Substring(0, 8);
        using (var parent = new DirectoryEntry("LDAP://" + Domain))
        {
            DirectoryEntry ou = parent.Children.Add("OU=" + Name, "organizationalUnit");
            ou.CommitChanges();
        }
        Dn = "OU=" + Name + "," + Domain;
    }

    /// <summary>Adds a user; the attributes are name/value pairs, a name repeated for more values.</summary>
    public string AddUser(string cn, params string[] attributes)
    {
        using (var ou = new DirectoryEntry("LDAP://" + Dn))
        {
            DirectoryEntry user = ou.Children.Add("CN=" + cn, "user");
            user.Properties["sAMAccountName"].Value = Name.Substring(6) + cn.Replace(" ", "").ToLower().Substring(0, Math.Min(8, cn.Replace(" ", "").Length));
            for (int i = 0; i + 1 < attributes.Length; i += 2)
                user.Properties[attributes[i]].Add(attributes[i + 1]);
            user.CommitChanges();
        }
        return "CN=" + cn + "," + Dn;
    }

    public static string[] Values(string dn, string attribute)
    {
        using (var entry = new DirectoryEntry("LDAP://" + dn))
        {
            entry.RefreshCache();
            return entry.Properties[attribute].Cast<object>().Select(o => o.ToString()).ToArray();
        }
    }

    public static string Value(string dn, string attribute)
    {
        return Values(dn, attribute).SingleOrDefault();
    }

    public void Dispose()
    {
        using (var ou = new DirectoryEntry("LDAP://" + Dn))
            ou.DeleteTree();
    }
}
