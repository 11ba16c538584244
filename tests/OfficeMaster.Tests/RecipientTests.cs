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
    private static readonly string Domain = new Fadsi2().GetCurrentDomain();
    private static readonly string Ou = "OU=i12-recipients,OU=OfficeMaster," + Domain;
    private static readonly string User = "CN=i12-user," + Ou, Contact = "CN=i12-contact," + Ou, Group = "CN=i12-group," + Ou;
    private static readonly string Folder = "CN=i12-folder,CN=Microsoft Exchange System Objects," + Domain;

    public RecipientTests()
    {
        StandaloneSnapInTests.Run("mono", InstallUtil + Path.GetFileName(Assembly), Path.GetDirectoryName(Assembly));
        RemoveObjects();
        Ldif("add", Ou, "objectClass: organizationalUnit");
        Ldif("add", User, "objectClass: user", "sAMAccountName: i12-user", "displayName: i12 User", "mail: i12-user@officemaster.test",
            "proxyAddresses: SMTP:i12-user@officemaster.test", "userAccountControl: 514");
        Ldif("add", Contact, "objectClass: contact", "displayName: i12 Contact", "mail: i12-contact@partner.example",
            "proxyAddresses: SMTP:i12-contact@partner.example");
        Ldif("add", Group, "objectClass: group", "sAMAccountName: i12-group", "displayName: i12 Group", "member: " + User);
        Ldif("add", Folder, "objectClass: publicFolder", "displayName: i12 Folder", "mailNickname: i12-folder",
            "proxyAddresses: SMTP:i12-folder@officemaster.test");
    }

    public void Dispose()
    {
        RemoveObjects();
        StandaloneSnapInTests.Run("mono", InstallUtil + "/u " + Path.GetFileName(Assembly), Path.GetDirectoryName(Assembly));
    }

    private static void RemoveObjects()
    {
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
        var info = new ProcessStartInfo("ldapmodify", "-x -H ldap://127.0.0.1 -D Administrator@officemaster.test -w OfficeMaster-Adm1n")
        { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
        using (Process p = Process.Start(info))
        {
            p.StandardInput.Write("dn: " + dn + "\nchangetype: " + change + "\n" + string.Join("\n", lines) + "\n\n");
            p.StandardInput.Close();
            p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
        }
    }

    private static string[] Read(string dn, string attribute)
    {
        Fadsi2 entry = Admin();
        Assert.True(entry.OpenObject(dn));
        return entry.GetMultiValueAttributes(attribute) ?? new string[0];
    }

    /// <summary>The console on the logon domain, its recipients node selected.</summary>
    private static Console OpenRecipients(out ADUserListDialog list)
    {
        var console = new Console(new Configuration { ShowLogonDomainAsDefault = true, HideInitialConfigurationMessage = true });
        string local = Environment.UserDomainName;
        for (int i = 0; i < 100 && console.Host.GetChildren(local).Length < 3; i++)
            Console.Pump(100);
        console.Host.SelectNode("OfficeMaster", local, "Recipients");
        Console.Pump();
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
        Console.Pump(100);
        console.Host.InvokeAction(action);
        Console.Pump();
    }

    /// <summary>Answers the dialog of type T once its loading is done (its OK button enabled).</summary>
    private static void WhenReady<T>(Action<T> answer) where T : Form
    {
        Console.WhenOpen<T>(form =>
        {
            Button ok = Console.Field<Button>(form, "m_ok");
            for (int i = 0; i < 300 && !ok.Enabled; i++)
                Console.Pump(100);
            answer(form);
        });
    }

    /// <summary>Collects the text of each message box that opens, and closes it with its button.</summary>
    private static List<string> Messages()
    {
        var seen = new List<string>();
        var timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
            if (box == null) return;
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
            if (edit.Visible)
                Console.Find<Button>(edit, "m_cancel").PerformClick();
        });
        Console.Field<ToolStripButton>(dialog, "m_address_add").PerformClick();
        Console.Pump();
    }

    /// <summary>Picks an object in the directory browser by its name, through Find.</summary>
    private static void Browse(string name)
    {
        Console.WhenOpen<ADsBrowser>(browser =>
        {
            Console.Field<TextBox>(browser, "m_name").Text = name;
            Console.Field<Button>(browser, "m_find_button").PerformClick();
            for (int i = 0; i < 100 && Console.Field<ListView>(browser, "m_result_list").Items.Count == 0; i++)
                Console.Pump(100);
            Console.Field<TabControl>(browser, "m_tabpages").SelectedIndex = 1;
            Console.Field<ListView>(browser, "m_result_list").Items[0].Selected = true;
            Console.Field<Button>(browser, "m_open").PerformClick();
        });
    }

    [Fact]
    public void ListRefreshesUpToTheMaximum()
    {
        RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Priroza\mmc_config");
        object saved = key.GetValue("MaxRecipients");
        ADUserListDialog list;
        using (Console console = OpenRecipients(out list))
        {
            try
            {
                ListViewItem user = Items(list).Items.Cast<ListViewItem>().Single(i => i.Text == "i12 User");
                Assert.Equal(new[] { "i12 User", "User", "i12-user@officemaster.test" }, user.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                Assert.Contains(Items(list).Items.Cast<ListViewItem>(), i => i.Text == "i12 Contact" && i.SubItems[1].Text == "Contact");
                Assert.Contains(Items(list).Items.Cast<ListViewItem>(), i => i.Text == "i12 Group" && i.SubItems[1].Text == "Group");
                Assert.Contains(Items(list).Items.Cast<ListViewItem>(), i => i.Text == "i12 Folder" && i.SubItems[1].Text == "Public folder");

                for (int n = 0; n < 60; n++)
                    Ldif("add", "CN=i12-more-" + n + "," + Ou, "objectClass: contact");
                console.Host.InvokeAction("Refresh");
                Console.Pump();
                Assert.Contains(Items(list).Items.Cast<ListViewItem>(), i => i.Text == "i12-more-59");
                Assert.True(Items(list).Items.Count > 110);

                WhenReady<ADMaxItems>(form =>
                {
                    Console.Find<NumericUpDown>(form, "m_max").Value = 100;
                    Console.Find<Button>(form, "m_ok").PerformClick();
                });
                console.Host.InvokeAction("Maximum number of recipients...");
                Console.Pump();
                Assert.Equal(100, key.GetValue("MaxRecipients"));
                Assert.True(Items(list).Items.Count > 110);
                console.Host.InvokeAction("Refresh");
                Console.Pump();
                Assert.Equal(100, Items(list).Items.Count);
                Assert.Equal("100", Console.Field<Label>(list, "m_count").Text);
                Assert.Empty(console.Host.Errors);
            }
            finally
            {
                if (saved == null) key.DeleteValue("MaxRecipients", false); else key.SetValue("MaxRecipients", saved);
            }
        }
    }
}
