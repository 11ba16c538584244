/*
 * Tests the delegate actions of the snap-in in the console host against a live directory, plus the
 * registry switch for a diagnostic log. The constructor registers the snap-in with installutil and
 * recreates a trustee group under CN=Users, keeping its SID. Rights reads only the explicit allow
 * rules held by that SID, and Grant adds or takes off a GenericAll rule for it. Modal dialogs are
 * answered by timers armed with Console.WhenOpen before the action that opens them, because the
 * action returns only once the dialog closes. Finally blocks take the trustee's rules off again,
 * since the directory is shared.
 */
using System;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;
using Microsoft.ManagementConsole.OfficeMaster;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// Delegate control (X1) on the logon domain's seeded base node and connector, with a group of
/// this test's own as the trustee (its access rules are taken off again), and the diagnostic log
/// (H1) switched by the registry value.
/// </summary>
public class DelegateControlTests : IDisposable
{
    private static readonly string Assembly = typeof(OfficeMasterSnapIn).Assembly.Location;
    /// <summary>
    /// The trailing space lets the assembly file name be appended directly.
    /// </summary>
    private const string InstallUtil = "/usr/lib/mono/4.5/installutil.exe ";
    /// <summary>
    /// This must name the group created in the constructor, because it is typed into the
    /// add-trustee dialog.
    /// </summary>
    private const string Account = "OFFICEMASTER\\i16-delegates";
    private readonly string group;
    private readonly SecurityIdentifier sid;

    public DelegateControlTests()
    {
        // installutil runs in the assembly's folder and is given only the file name.
        StandaloneSnapInTests.Run("mono", InstallUtil + Path.GetFileName(Assembly), Path.GetDirectoryName(Assembly));
        // rootDSE's defaultNamingContext gives the domain's DN.
        string domain = (string)new DirectoryEntry("LDAP://rootDSE").Properties["defaultNamingContext"].Value;
        group = "CN=i16-delegates,CN=Users," + domain;
        // Deleting first keeps Add from failing when a group is left over from an interrupted run.
        Delete(group);
        DirectoryEntry entry = new DirectoryEntry("LDAP://CN=Users," + domain).Children.Add("CN=i16-delegates", "group");
        entry.Properties["sAMAccountName"].Value = "i16-delegates";
        entry.CommitChanges();
        // The SID is read from the objectSid bytes at offset 0. Rights and Trustee compare against
        // it.
        sid = new SecurityIdentifier((byte[])new DirectoryEntry("LDAP://" + group).Properties["objectSid"].Value, 0);
    }

    public void Dispose()
    {
        Delete(group);
        StandaloneSnapInTests.Run("mono", InstallUtil + "/u " + Path.GetFileName(Assembly), Path.GetDirectoryName(Assembly));
    }

    private static void Delete(string dn)
    {
        // Every exception is swallowed, so deleting an object that is not there is harmless.
        try { new DirectoryEntry("LDAP://" + dn).DeleteTree(); } catch (Exception) { }
    }

    /// <summary>The rights of the trustee's explicit allow rules on the object, 0 for none.</summary>
    private int Rights(string dn)
    {
        // Passing true, false returns explicit rules only, not inherited ones. The rights of the
        // trustee's matching rules are summed as an int.
        return new DirectoryEntry("LDAP://" + dn).ObjectSecurity.GetAccessRules(true, false, typeof(SecurityIdentifier))
            .Cast<ActiveDirectoryAccessRule>().Where(r => r.IdentityReference == sid).Sum(r => (int)r.ActiveDirectoryRights);
    }

    private void Grant(string dn, bool grant)
    {
        DirectoryEntry entry = new DirectoryEntry("LDAP://" + dn);
        // With ActiveDirectorySecurityInheritance.All, the rule also applies to every object below
        // the target.
        var rule = new ActiveDirectoryAccessRule(sid, ActiveDirectoryRights.GenericAll, AccessControlType.Allow, ActiveDirectorySecurityInheritance.All);
        if (grant) entry.ObjectSecurity.AddAccessRule(rule); else entry.ObjectSecurity.RemoveAccessRule(rule);
        entry.CommitChanges();
    }

    private static T Prop<T>(object owner, string name)
    {
        return (T)owner.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
    }

    /// <summary>
    /// The two-tenant configuration is saved before the host opens. The logon domain's node gets
    /// its children only while messages are pumped, so this waits up to 100 pumps of 100 ms for at
    /// least 3 of them.
    /// </summary>
    private static Console Open()
    {
        var console = new Console(StandaloneSnapInTests.TwoTenants(true));
        string local = Environment.UserDomainName;
        for (int i = 0; i < 100 && console.Host.GetChildren(local).Length < 3; i++)
            Console.Pump(100);
        return console;
    }

    /// <summary>Selects the list's item as a click on it does.</summary>
    private static void Pick(ListView list, ListViewItem item)
    {
        // Clearing first makes the given item the only selection. The click is raised afterwards
        // so the list's click handler sees it.
        list.SelectedItems.Clear();
        item.Selected = true;
        Console.Click(list);
        Console.Pump();
    }

    /// <summary>OK, or Cancel where the dialog left OK disabled.</summary>
    private static void Close(ADSecurityDialog dialog)
    {
        // If OK is disabled, PerformClick does nothing and the dialog stays visible, which is the
        // case Cancel handles.
        Console.Find<Button>(dialog, "m_ok").PerformClick();
        if (dialog.Visible) Console.Find<Button>(dialog, "m_cancel").PerformClick();
    }

    private ADSecItem Trustee(ADSecurityDialog dialog)
    {
        return Console.Find<ListView>(dialog, "m_account_list").Items.OfType<ADSecItem>().SingleOrDefault(i => i.SID == sid.Value);
    }

    [Fact]
    public void TrusteeAddedToBaseNodeIsInTheDirectoryAndListedAgain()
    {
        using (var console = Open())
        {
            console.Host.SelectNode("OfficeMaster", Environment.UserDomainName, "Configuration");
            Console.Pump();
            ListView list = Console.Find<ListView>(console.Host.ResultControl, "m_basenodelist");
            ListViewItem global = list.Items.Cast<ListViewItem>().First(i => Prop<string>(i, "Path").StartsWith("CN=MSXEnterpriseSettings,CN=Priroza electronic UMS,CN=Microsoft Exchange,", StringComparison.OrdinalIgnoreCase));
            // Dropping the first RDN leaves the parent container, which is where the dialog writes
            // its rules.
            string node = Prop<string>(global, "Path").Substring("CN=MSXEnterpriseSettings,".Length);
            Pick(list, global);
            try
            {
                // Both handlers are armed before the action or button that opens their dialog
                // modally. The add dialog's handler is nested because that dialog opens only from
                // the security dialog.
                Console.WhenOpen<ADSecurityDialog>(dialog =>
                {
                    Console.WhenOpen<AddSecAccount>(add =>
                    {
                        Console.Find<TextBox>(add, "m_trustee").Text = Account;
                        // As the asserts below show, role index 1 yields read-control,
                        // list-children and read-property rights, listed as "Read-only
                        // administrator".
                        Console.Find<ComboBox>(add, "m_role").SelectedIndex = 1;
                        Console.Find<Button>(add, "m_ok").PerformClick();
                    });
                    Console.Field<ToolStripButton>(dialog, "m_account_add").PerformClick();
                    Close(dialog);
                });
                console.Host.InvokeAction("Delegate control");
                Assert.Equal((int)(ActiveDirectoryRights.ReadControl | ActiveDirectoryRights.ListChildren | ActiveDirectoryRights.ReadProperty), Rights(node));

                string level = null;
                Console.WhenOpen<ADSecurityDialog>(dialog =>
                {
                    // The ?. leaves level null if the trustee is missing from the list, and the
                    // later assert then fails.
                    level = Trustee(dialog)?.SecurityType;
                    Console.Find<Button>(dialog, "m_cancel").PerformClick();
                });
                console.Host.InvokeAction("Delegate control");
                Assert.Equal("Read-only administrator", level);
                Assert.Empty(console.Host.Errors);
            }
            finally
            {
                // This runs even when an assertion fails, so the trustee's rule does not stay on
                // the shared node.
                Grant(node, false);
            }
        }
    }

    [Fact]
    public void TrusteeRemovedFromConnectorLeavesItsDescriptor()
    {
        using (var console = Open())
        {
            console.Host.SelectNode("OfficeMaster", Environment.UserDomainName, "Servers");
            Console.Pump();
            ListView list = Console.Field<ListView>(console.Host.ResultControl, "m_connector_list");
            ListViewItem ums = list.Items.Cast<ListViewItem>().First(i => i.Text.StartsWith("Connector for UMS"));
            // Dropping "CN=Settings," gives the connector object that carries the rules.
            string connector = Prop<string>(ums, "Path").Substring("CN=Settings,".Length);
            // The rule is granted first so the dialog has a trustee to remove. The null check
            // still lets the dialog close if it is not listed.
            Grant(connector, true);
            try
            {
                Pick(list, ums);
                Console.WhenOpen<ADSecurityDialog>(dialog =>
                {
                    ADSecItem trustee = Trustee(dialog);
                    if (trustee != null)
                    {
                        Pick(Console.Find<ListView>(dialog, "m_account_list"), trustee);
                        Console.Field<ToolStripButton>(dialog, "m_account_remove").PerformClick();
                    }
                    Close(dialog);
                });
                console.Host.InvokeAction("Delegate configuration");
                // 0 means that no explicit allow rule for the trustee is left on the connector.
                Assert.Equal(0, Rights(connector));

                // The send connector is the routing group's connection of the same name.
                string sendConnector = null;
                Console.WhenOpen<ADSecurityDialog>(dialog =>
                {
                    // m_dn is the DN of the object the dialog was opened for.
                    sendConnector = Console.Field<string>(dialog, "m_dn");
                    Console.Find<Button>(dialog, "m_cancel").PerformClick();
                });
                console.Host.InvokeAction("Delegate send connector");
                Assert.StartsWith("CN=" + ums.Text + ",CN=Connections,", sendConnector);
                Assert.Empty(console.Host.Errors);
            }
            finally
            {
                Grant(connector, false);
            }
        }
    }

    [Fact]
    public void DiagnosticLogWrittenOnlyWithTheRegistryValue()
    {
        // The start command's folder for drive C:, where MONO_IOMAP puts the code's c:\jalribex.log.
        Directory.CreateDirectory("c:");
        string log = Path.Combine("c:", "jalribex.log");
        // CreateSubKey opens the key if it already exists.
        RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Priroza");
        try
        {
            File.Delete(log);
            key.SetValue("mmcdebug", 1);
            // Opening and disposing the console is enough for the log line to be written while the
            // value is set.
            using (Open()) { }
            Assert.Contains("Getting Domains for Usernode...", File.ReadAllText(log));

            File.Delete(log);
            key.DeleteValue("mmcdebug");
            using (Open()) { }
            Assert.False(File.Exists(log));
        }
        finally
        {
            // Passing false keeps DeleteValue from throwing when the value is already gone.
            key.DeleteValue("mmcdebug", false);
            File.Delete(log);
        }
    }
}
