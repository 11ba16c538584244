/*
 * Drives the configuration list of the product's console in a hosted console window, with the
 * extension assembly registered through installutil and a test configuration holding a directory
 * tenant and a cloud tenant. The constructor registers the assembly, saves and clears the registry
 * list of local configuration files, writes the configuration file and opens the host; Dispose
 * undoes these steps in reverse order. Each test selects a node path, then works the list through
 * the helpers: Menu right-clicks a row and clicks a menu item, and WhenMessage, Properties and
 * Recover answer the message boxes and dialogs that open. Timers that answer dialogs are started
 * before the click that opens them, because the click blocks in a modal loop until the dialog
 * closes. Directory values a test changes are read first and written back in a finally block.
 */
using System;
using System.Diagnostics;
using System.DirectoryServices;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.ManagementConsole.OfficeMaster;
using Microsoft.ManagementConsole.OfficeMaster.Core;
using MmcHost;
using Xunit;

/// <summary>
/// Jobs C1-C7: the base nodes under the configuration node, in the console host with the
/// extension snap-in registered, under the logon domain and the stand-in Exchange organisation
/// node. The directory's base nodes are shared with other tests: what a test changes is put back.
/// </summary>
public class BaseNodeTests : IDisposable
{
    /// <summary>
    /// Builds the domain name from AD_REALM; for example "OFFICEMASTER.TEST" becomes
    /// "officemaster.test", then "officemaster,DC=test", then "DC=officemaster,DC=test". Env also
    /// returns the fallback when the variable is empty.
    /// </summary>
    static readonly string Domain = "DC=" + Env("AD_REALM", "OFFICEMASTER.TEST").ToLowerInvariant().Replace(".", ",DC=");
    /// <summary>
    /// The list shows these two nodes through their MSXEnterpriseSettings child, whose
    /// serviceBindingInformation values the tests read and restore.
    /// </summary>
    static readonly string GlobalNode = "CN=Priroza electronic UMS,CN=Microsoft Exchange,CN=Services,CN=Configuration," + Domain;
    static readonly string DomainNode = "CN=Priroza electronic UMS,CN=System," + Domain;
    /// <summary>
    /// Console path to the configuration node under the logon domain; its second part follows the
    /// machine's Environment.UserDomainName.
    /// </summary>
    static readonly string[] LocalOrg = { "OfficeMaster", Environment.UserDomainName, "Configuration" };
    static readonly string[] ExchangeOrg = { "Microsoft Exchange (stand-in)", "Organization Configuration", "Configuration" };
    /// <summary>
    /// These must match the DisplayName of the tenants written in the constructor, because nodes
    /// are selected by their text.
    /// </summary>
    const string DirectoryTenant = "i13 directory", CloudTenant = "i13 cloud";

    readonly string assembly = typeof(OfficeMasterSnapIn).Assembly.Location;
    /// <summary>
    /// Registry list as it was before the test; the constructor clears it and Dispose writes it
    /// back as strings.
    /// </summary>
    readonly object[] savedFiles;
    readonly ConsoleHost host;
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own folder, and Dispose
    /// deletes it.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), "i13-basenodes-" + Guid.NewGuid().ToString("N"));

    public BaseNodeTests()
    {
        // Registers the assembly by file name from its own folder before the host opens; Run fails
        // the test on a nonzero exit code.
        StandaloneSnapInTests.Run("mono", "/usr/lib/mono/4.5/installutil.exe " + Path.GetFileName(assembly), Path.GetDirectoryName(assembly));
        savedFiles = RegisteredFiles();
        // With no arguments this saves an empty list, so each test starts with no local
        // configuration files and registers its own.
        SetRegisteredFiles();
        Directory.CreateDirectory(folder);
        var config = new Configuration { ShowLogonDomainAsDefault = true, HideInitialConfigurationMessage = true };
        // No password is stored for this tenant; BaseNodesOfSignedInDirectoryTenant types it into
        // the result pane to sign in.
        var ads = new MMCUserListItem { Type = MMCUserEntryType.MMCUserEntryTypeADS, DisplayName = DirectoryTenant, UniqueId = "13131313-0000-0000-0000-000000000001", ADS_Username = "Administrator@officemaster.test" };
        ads.ADS_DC.Add("127.0.0.1");
        // The cloud tenant names cloud.cfg in the test folder as its local file and also reads the
        // directory nodes, so it lists all three kinds of rows.
        var cloud = new MMCUserListItem { Type = MMCUserEntryType.MMCUserEntryTypeO365, DisplayName = CloudTenant, UniqueId = "13131313-0000-0000-0000-000000000002", O365_Username = "admin@omtest.onmicrosoft.com",
                                          O365_UseADSBasenode = true, ADS_Username = "Administrator@officemaster.test", ADS_Password = "OfficeMaster-Adm1n", O365_Basenode = Path.Combine(folder, "cloud.cfg") };
        cloud.ADS_DC.Add("127.0.0.1");
        config.UserListTennants.Add(ads);
        config.UserListTennants.Add(cloud);
        // Written before the host is created, so the snap-in finds the two tenants when it loads.
        config.Save(Console.ConfigFile);
        host = new ConsoleHost(new BaseOfficeMasterSnapIn(), null, true);
        host.Show();
        // Lets the host finish loading and drawing before a test selects nodes.
        Console.Pump();
    }

    public void Dispose()
    {
        // The host is closed before its configuration file is deleted and the registry list is put
        // back.
        host.Close();
        host.Dispose();
        File.Delete(Console.ConfigFile);
        SetRegisteredFiles(savedFiles.Cast<string>().ToArray());
        Directory.Delete(folder, true);
        // Unregistering comes last, after everything that used the registered assembly is gone.
        StandaloneSnapInTests.Run("mono", "/usr/lib/mono/4.5/installutil.exe /u " + Path.GetFileName(assembly), Path.GetDirectoryName(assembly));
    }

    // ---- C1 ----

    [Fact]
    public void ListAndRefreshBaseNodes()
    {
        string file = BaseFile("listed.cfg", "2");
        string versionless = Path.Combine(folder, "versionless.cfg");
        // A registered file with a Type line but no Version line; listing removes it from the
        // registry list.
        File.WriteAllText(versionless, "[Basenode]\nType=Basenode\n");
        // The versionless file comes first, so only the second entry survives the listing.
        SetRegisteredFiles(versionless, file);

        // Both console paths show the same three rows: global and domain from the directory, then
        // the one local file.
        foreach (string[] node in new[] { LocalOrg, ExchangeOrg })
        {
            UserControl dialog = Open(node);
            Assert.Equal(new[] { "Global configuration|Organisation|1.0.0.0|CN=MSXEnterpriseSettings," + GlobalNode,
                                 "Domain configurations|Domain|1.0.0.0|CN=MSXEnterpriseSettings," + DomainNode,
                                 "Local configurations|Local|2.0.0.0|" + file }, Rows(dialog));
            // The count label follows the rows: two directory nodes plus one local file give "3
            // objects".
            Assert.Equal("3 objects", Console.Find<Label>(dialog, "m_objectcount").Text);
            // a listed file without a version is dropped from the registry list
            Assert.Equal(new[] { file }, RegisteredFiles());
        }

        // The file's version is changed outside the console, so only a refresh can show it.
        UserControl shown = Open(LocalOrg);
        var cfg = new ConfigurationPath(file);
        cfg.OpenSystemChapter();
        Assert.True(cfg.SetAttribute("Version", "3"));
        Menu(shown, 2, "idm_menu_refresh");
        Assert.Equal("3.0.0.0", Items(shown)[2].SubItems[2].Text);
        Assert.Equal(3, Items(shown).Length);
        Assert.Empty(host.Errors);
    }

    // ---- C2 ----

    [Fact]
    public void AddLocalBaseNodeFile()
    {
        // An empty file: adding it asks a question, and answering Yes fills it with the base node
        // defaults checked below.
        string empty = Path.Combine(folder, "new.cfg");
        File.WriteAllText(empty, "");
        UserControl dialog = Open(LocalOrg);
        Assert.Contains("Add BCS configuration file", host.ActionNames);

        string question = null;
        // Started before the action because the action shows the message box modally and does not
        // return until it is answered.
        WhenMessage(text => { question = text; return DialogResult.Yes; });
        Console.AnswerFileDialog(empty);
        host.InvokeAction("Add BCS configuration file");
        Console.Pump();
        Assert.NotNull(question);
        var cfg = new ConfigurationPath(empty);
        cfg.OpenSystemChapter();
        Assert.Equal("Basenode", cfg.GetAttribute("Type"));
        Assert.Equal("0##extensionAttribute15", cfg.GetAttribute("UserAttributeType"));
        Assert.Equal("1", cfg.GetAttribute("Version"));
        Assert.Equal("9999", cfg.GetPrirozaAttribute("SOY"));
        Assert.Equal(new[] { empty }, RegisteredFiles());
        // Rows are ordered global, domain, local, so the added file is at index 2.
        Assert.Equal("Local configurations|Local|1.0.0.0|" + empty, Rows(dialog)[2]);

        // the same file again, through the list's menu: refused
        string error = null;
        WhenMessage(text => { error = text; return DialogResult.OK; });
        Console.AnswerFileDialog(empty);
        // Row -1 right-clicks below the rows, so the add item comes from the list's own menu with
        // no row selected.
        Menu(dialog, -1, "m_idm_menu_addbcs");
        Assert.Equal("This configuration file is already in the list.", error);

        // a file of another type without a version: refused as damaged, nothing registered
        string foreign = Path.Combine(folder, "gateway.cfg");
        // Another type and no version: the add is refused and the registry list keeps only the
        // earlier file.
        File.WriteAllText(foreign, "[Basenode]\nType=Gatewaynode\n");
        WhenMessage(text => { error = text; return DialogResult.OK; });
        Console.AnswerFileDialog(foreign);
        Menu(dialog, -1, "m_idm_menu_addbcs");
        Assert.Equal("The local configuration file is damaged and cannot be used.", error);
        Assert.Equal(new[] { empty }, RegisteredFiles());
        Assert.Equal(3, Items(dialog).Length);
        Assert.Empty(host.Errors);
    }

    // ---- C3 ----

    [Fact]
    public void RemoveBaseNodes()
    {
        // Both files are registered, so the list has the rows global, domain, first and second.
        string first = BaseFile("first.cfg", "1"), second = BaseFile("second.cfg", "1");
        SetRegisteredFiles(first, second);
        UserControl dialog = Open(LocalOrg);
        WhenMessage(text => DialogResult.Yes);
        // Removing the first local row unregisters it but keeps the file on disk; the second file
        // moves up, so the list still has three rows.
        Menu(dialog, 2, "idm_menu_remove");
        Assert.Equal(new[] { second }, RegisteredFiles());
        Assert.True(File.Exists(first));
        Assert.Equal(3, Items(dialog).Length);

        // the domain base node: its whole subtree is deleted, then put back for the other tests
        string saved = Console.Ldap("ldapsearch", "-LLL -o ldif-wrap=no -b \"" + DomainNode + "\" (objectClass=*) objectClass serviceBindingInformation");
        Assert.StartsWith("0:", saved);
        try
        {
            WhenMessage(text => DialogResult.Yes);
            // Removing the domain row deletes the directory subtree, while the global node stays.
            Menu(dialog, 1, "idm_menu_remove");
            Assert.False(Exists(DomainNode));
            Assert.True(Exists(GlobalNode));
            Assert.Equal(new[] { "Organisation", "Local" }, Items(dialog).Select(i => i.SubItems[1].Text));
        }
        finally
        {
            // When the subtree is gone, the saved LDIF is split into entries at blank lines and
            // added with parents first, ordering each entry by the number of commas in its dn
            // line, which is its depth.
            if (!Exists(DomainNode))
                Assert.StartsWith("0:", Console.Ldap("ldapadd", "", string.Join("\n\n", saved.Substring(2).Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries)
                                                                      .OrderBy(e => e.Split('\n')[0].Split(',').Length)) + "\n"));
        }
        Assert.Empty(host.Errors);
    }

    // ---- C4 ----

    [Fact]
    public void SaveBaseNodeToBackupFile()
    {
        // The local file holds "SOY=1##LAN=2" as its data, so its backup can be told apart from
        // the directory's.
        string file = BaseFile("saved.cfg", "1", "SOY=1##LAN=2");
        SetRegisteredFiles(file);
        UserControl dialog = Open(ExchangeOrg);

        string backup = Path.Combine(folder, "global.bak");
        Console.AnswerFileDialog(backup);
        // Save as on row 0 writes four lines; the data line is the single value of the global data
        // entry.
        Menu(dialog, 0, "idm_menu_saveas");
        Assert.Equal(new[] { "Type=Basenode", "BasenodeData=" + Values("CN=MSXEnterpriseSettings," + GlobalNode).Single(),
                             "UserAttributeType=0##extensionAttribute15", "Version=1" }, File.ReadAllLines(backup));

        string local = Path.Combine(folder, "local.bak");
        Console.AnswerFileDialog(local);
        // For a local row the data line comes from the file's BasenodeData.
        Menu(dialog, 2, "idm_menu_saveas");
        Assert.Equal(new[] { "Type=Basenode", "BasenodeData=SOY=1##LAN=2", "UserAttributeType=0##extensionAttribute15", "Version=1" }, File.ReadAllLines(local));
        Assert.Empty(host.Errors);
    }

    // ---- C5 ----

    [Fact]
    public void RecoverBaseNodeFromBackupFile()
    {
        string file = BaseFile("recovered.cfg", "1", "SOY=1");
        SetRegisteredFiles(file);
        UserControl dialog = Open(LocalOrg);

        // A complete backup with data, user attribute and version 1, used for both a local row and
        // the domain row.
        string backup = Backup("good.bak", "Type=Basenode", "BasenodeData=SOY=7##LAN=1", "UserAttributeType=0##extensionAttribute14", "Version=1");
        Recover(dialog, 2, backup);
        var cfg = new ConfigurationPath(file);
        cfg.OpenSystemChapter();
        // The local file takes data, user attribute and version from the backup.
        Assert.Equal(new[] { "SOY=7##LAN=1", "0##extensionAttribute14", "1" }, new[] { cfg.GetAttribute("BasenodeData"), cfg.GetAttribute("UserAttributeType"), cfg.GetAttribute("Version") });

        // into the directory: the data is replaced, the core values keep the node's own type
        string data = "CN=MSXEnterpriseSettings," + DomainNode, core = "CN=EnterpriseSettings," + DomainNode;
        // Read before anything is restored, so the finally block can write back the seeded values.
        string[] dataBefore = Values(data), coreBefore = Values(core);
        try
        {
            Assert.Equal("The configuration was restored.", Recover(dialog, 1, backup));
            Assert.Equal(new[] { "SOY=7##LAN=1" }, Values(data));
            // Sorted because the order of an attribute's values in the directory is not fixed.
            Assert.Equal(new[] { "MSXSystemAttributeType=5##" + data + "##serviceBindingInformation", "UserAttributeType=0##extensionAttribute14", "Version=1" },
                         Values(core).OrderBy(v => v));
            // Put back between cases, so each case starts from the seeded values.
            SetValues(data, dataBefore);
            SetValues(core, coreBefore);

            // another version: the data is written, the core values are refused
            Assert.Equal("The backup was made with a version that is not supported.",
                         Recover(dialog, 1, Backup("v2.bak", "Type=Basenode", "BasenodeData=SOY=8", "UserAttributeType=0##mail", "Version=2")));
            // With version 2 the data is still written, but the core values stay as they were.
            Assert.Equal(new[] { "SOY=8" }, Values(data));
            Assert.Equal(coreBefore.OrderBy(v => v), Values(core).OrderBy(v => v));
            SetValues(data, dataBefore);

            // a foreign backup (a connector's), an unreadable one and one cut short change nothing
            foreach (string bad in new[] { Backup("connector.bak", "Type=Gatewaynode", "Conn=FAX1", "GatewaynodeData=MSX=SRV1"), Backup("binary.bak", "\u0001\u0002\u0000"),
                                           Backup("short.bak", "Type=Basenode", "BasenodeData=SOY=5") })
            {
                // Each bad backup is tried on the domain row and on the local row, and both must
                // refuse it with the same message.
                Assert.Equal("The file does not have the expected format.", Recover(dialog, 1, bad));
                Assert.Equal("The file does not have the expected format.", Recover(dialog, 2, bad));
            }
            // the backup Save as writes for an unreadable object (empty type and version lines)
            Assert.Equal("The file does not have the expected format.", Recover(dialog, 2, Backup("unreadable.bak", "Type=Basenode", "BasenodeData=SOY=6", "", "")));
            // After all the refused backups the directory data is still the seeded one and the
            // local file keeps the good backup's data.
            Assert.Equal(dataBefore, Values(data));
            Assert.Equal("SOY=7##LAN=1", cfg.GetAttribute("BasenodeData"));
        }
        finally
        {
            // Runs even after a failed assertion; writing the same values again does no harm
            // because SetValues replaces them.
            SetValues(data, dataBefore);
            SetValues(core, coreBefore);
        }
        Assert.Empty(host.Errors);
    }

    // ---- C6 ----

    [Fact]
    public void EditGlobalSettings()
    {
        // Row 1 shows this domain entry, whose LAN setting the loop changes.
        string data = "CN=MSXEnterpriseSettings," + DomainNode;
        string[] before = Values(data);
        // The local file starts with LAN=0 and SOY=9999; SOY must survive the edit.
        string file = BaseFile("settings.cfg", "1", "SOY=9999##LAN=0");
        SetRegisteredFiles(file);
        UserControl dialog = Open(LocalOrg);
        try
        {
            // Row 1 is the domain node and row 2 the local file; both are edited the same way.
            foreach (int row in new[] { 1, 2 })
            {
                // Properties also records the folder message, which the next assertion checks for
                // each row.
                GlobalSettings settings = Properties(dialog, row);
                // the seeded domain node's DIR is the messaging server's share, the local file has none
                Assert.Equal(row == 1 ? null : "The folder  cannot be accessed.", folderMessage);
                // The conversion list holds "sample.rtf" only for the domain row, whose folder can
                // be read.
                Assert.Equal(row == 1, Combo(settings, "m_cvt").Items.Cast<object>().Any(i => i.ToString() == "sample.rtf"));
                // Choosing index 1 and pressing OK writes LAN=1; reopening the dialog checks that
                // the value was saved.
                Combo(settings, "m_lan").SelectedIndex = 1;
                Console.Click(Console.Find<Button>(settings, "m_ok"));
                Console.Pump();

                settings = Properties(dialog, row);
                Assert.Equal(1, Combo(settings, "m_lan").SelectedIndex);
                Console.Click(Console.Find<Button>(settings, "m_cancel"));
            }
            // The domain data is one value of "##"-separated settings, and one of them must now be
            // LAN=1.
            Assert.Contains("LAN=1", Values(data).Single().Split(new[] { "##" }, StringSplitOptions.None));
            var cfg = new ConfigurationPath(file);
            cfg.OpenSystemChapter();
            Assert.Equal("1", cfg.GetPrirozaAttribute("LAN"));
            // Only LAN was changed; the other settings of the local file stay as they were.
            Assert.Equal("9999", cfg.GetPrirozaAttribute("SOY"));
        }
        finally
        {
            SetValues(data, before);
        }
        Assert.Empty(host.Errors);
    }

    // ---- C7 ----

    [Fact]
    public void ExtendedGlobalSettingsAndUserAttribute()
    {
        string data = "CN=MSXEnterpriseSettings," + DomainNode, core = "CN=EnterpriseSettings," + DomainNode;
        string[] dataBefore = Values(data), coreBefore = Values(core);
        // The local file has no RBM setting, so its check box starts cleared, while the domain
        // row's starts set.
        string file = BaseFile("extended.cfg", "1", "SOY=9999");
        SetRegisteredFiles(file);
        UserControl dialog = Open(LocalOrg);
        try
        {
            foreach (int row in new[] { 1, 2 })
            {
                GlobalSettings settings = Properties(dialog, row);
                string error = null;
                bool opened = false;
                // Registered before SendCtrlF5 because the extended dialog opens modally inside
                // the key handler.
                Console.WhenOpen<GlobalEx>(ex =>
                {
                    opened = true;
                    Assert.Equal(row == 1, Console.Find<CheckBox>(ex, "m_rbm").Checked);
                    // The check box is toggled, so the domain ends with RBM=0 and the local file
                    // with RBM=1.
                    Console.Find<CheckBox>(ex, "m_rbm").Checked = row != 1;
                    Console.Find<ComboBox>(ex, "m_user_attr").Text = "extensionAttribute14";
                    ComboBox attr = Console.Find<ComboBox>(ex, "m_attr_combo");
                    attr.Text = "BCO";
                    Console.Find<TextBox>(ex, "m_value").Text = "4711";
                    // BCO=4711 is a valid base node setting and is kept in both places.
                    Console.Click(Console.Find<Button>(ex, "m_set"));
                    // a connector's setting is not taken on a base node
                    attr.Text = "COC";
                    Console.Find<TextBox>(ex, "m_value").Text = "+41";
                    WhenMessage(text => { error = text; return DialogResult.OK; });
                    // COC is refused with a message that the timer records, and nothing is stored
                    // for it.
                    Console.Click(Console.Find<Button>(ex, "m_set"));
                    Console.Pump();
                    Console.Click(Console.Find<Button>(ex, "m_ok"));
                });
                // Ctrl+F5 on the settings form opens the extended dialog.
                SendCtrlF5(settings);
                Console.Pump();
                Assert.True(opened, "GlobalEx did not open");
                Assert.Equal("This setting is not valid for the global configuration.", error);
                Console.Click(Console.Find<Button>(settings, "m_cancel"));
            }

            string[] chain = Values(data).Single().Split(new[] { "##" }, StringSplitOptions.None);
            Assert.Contains("RBM=0", chain);
            Assert.Contains("BCO=4711", chain);
            Assert.DoesNotContain(chain, v => v.StartsWith("COC="));
            Assert.Contains("UserAttributeType=0##extensionAttribute14", Values(core));
            var cfg = new ConfigurationPath(file);
            cfg.OpenSystemChapter();
            // The refused COC reads back as an empty string from the file.
            Assert.Equal(new[] { "1", "4711", "" }, new[] { cfg.GetPrirozaAttribute("RBM"), cfg.GetPrirozaAttribute("BCO"), cfg.GetPrirozaAttribute("COC") });
            Assert.Equal("0##extensionAttribute14", cfg.GetAttribute("UserAttributeType"));

            // read back when the dialog opens again
            GlobalSettings again = Properties(dialog, 1);
            // Reopening row 1 must show the stored RBM and user attribute.
            Console.WhenOpen<GlobalEx>(ex =>
            {
                Assert.False(Console.Find<CheckBox>(ex, "m_rbm").Checked);
                Assert.Equal("extensionAttribute14", Console.Find<ComboBox>(ex, "m_user_attr").Text);
                Console.Click(Console.Find<Button>(ex, "m_cancel"));
            });
            SendCtrlF5(again);
            Console.Click(Console.Find<Button>(again, "m_cancel"));
        }
        finally
        {
            SetValues(data, dataBefore);
            SetValues(core, coreBefore);
        }
        Assert.Empty(host.Errors);
    }

    // ---- the jobs under a signed-in directory tenant and the cloud tenant ----

    [Fact]
    public void BaseNodesOfSignedInDirectoryTenant()
    {
        // The tenant node has a single child, its sign-in page, which shows the password box.
        host.SelectNode("OfficeMaster", DirectoryTenant, host.GetChildren("OfficeMaster", DirectoryTenant).Single());
        Console.Pump();
        Console.Find<TextBox>(host.ResultControl, "m_password_ad").Text = "OfficeMaster-Adm1n";
        Console.Click(Console.Find<Button>(host.ResultControl, "m_authenticate"));
        Console.Pump();
        // After signing in, the tenant gets its Configuration node.
        Assert.Contains("Configuration", host.GetChildren("OfficeMaster", DirectoryTenant));

        UserControl dialog = Open(new[] { "OfficeMaster", DirectoryTenant, "Configuration" });
        // Only the two directory rows appear, because the registry list was cleared in the
        // constructor.
        Assert.Equal(new[] { "Global configuration|Organisation|1.0.0.0|CN=MSXEnterpriseSettings," + GlobalNode,
                             "Domain configurations|Domain|1.0.0.0|CN=MSXEnterpriseSettings," + DomainNode }, Rows(dialog));
        string backup = Path.Combine(folder, "tenant.bak");
        Console.AnswerFileDialog(backup);
        Menu(dialog, 1, "idm_menu_saveas");
        // The backup's second line is the data line, taken from the domain entry.
        Assert.Equal("BasenodeData=" + Values("CN=MSXEnterpriseSettings," + DomainNode).Single(), File.ReadAllLines(backup)[1]);

        GlobalSettings settings = Properties(dialog, 0);
        // The settings dialog signs in with the tenant's directory user name.
        Assert.Equal("Administrator@officemaster.test", Console.Field<string>(settings, "m_username"));
        // The expected index follows the current global data: 1 if it contains "LAN=1", otherwise
        // 0.
        Assert.Equal(Values("CN=MSXEnterpriseSettings," + GlobalNode).Single().Contains("LAN=1") ? 1 : 0, Combo(settings, "m_lan").SelectedIndex);
        Console.Click(Console.Find<Button>(settings, "m_cancel"));
        Assert.Empty(host.Errors);
    }

    [Fact]
    public void BaseNodesOfCloudTenant()
    {
        // This is the file the cloud tenant names in the constructor; it must exist before the
        // list is opened.
        string file = BaseFile("cloud.cfg", "1", "SOY=1##LAN=0");
        host.SelectNode("OfficeMaster", CloudTenant, host.GetChildren("OfficeMaster", CloudTenant).Single());
        Console.Pump();
        // Answers the sign-in window, found by its Name, that opens while the authenticate click
        // is running.
        var timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            Form signIn = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Name == "SignInWindow");
            if (signIn == null) return;
            timer.Stop();
            Console.Find<TextBox>(signIn, "m_password").Text = "Cloud-Pa55word";
            Console.Find<Button>(signIn, "m_signin").PerformClick();
        };
        timer.Start();
        Console.Click(Console.Find<Button>(host.ResultControl, "m_authenticate"));
        Console.Pump();
        // Stopped also when no sign-in window appeared, so it cannot answer a later form.
        timer.Stop();
        Assert.Contains("Configuration", host.GetChildren("OfficeMaster", CloudTenant));

        UserControl dialog = Open(new[] { "OfficeMaster", CloudTenant, "Configuration" });
        // For the cloud tenant the version column shows the tenant name instead of a version
        // number.
        Assert.Equal(new[] { "Global configuration|Organisation|" + CloudTenant + "|CN=MSXEnterpriseSettings," + GlobalNode,
                             "Domain configurations|Domain|" + CloudTenant + "|CN=MSXEnterpriseSettings," + DomainNode,
                             "Local configurations|Local|" + CloudTenant + "|" + file }, Rows(dialog));

        string backup = Path.Combine(folder, "cloud.bak");
        Console.AnswerFileDialog(backup);
        Menu(dialog, 2, "idm_menu_saveas");
        Assert.Equal("BasenodeData=SOY=1##LAN=0", File.ReadAllLines(backup)[1]);
        // A good backup on the cloud tenant's file shows no message after the confirmation, so
        // Recover returns null.
        Assert.Null(Recover(dialog, 2, Backup("cloud-new.bak", "Type=Basenode", "BasenodeData=SOY=2##LAN=1", "UserAttributeType=0##extensionAttribute13", "Version=1")));
        var cfg = new ConfigurationPath(file);
        cfg.OpenSystemChapter();
        Assert.Equal("The file does not have the expected format.", Recover(dialog, 2, Backup("cloud-unreadable.bak", "Type=Basenode", "BasenodeData=SOY=3", "", "")));
        // The unreadable backup is refused and the file keeps the data of the previous restore.
        Assert.Equal("SOY=2##LAN=1", cfg.GetAttribute("BasenodeData"));

        GlobalSettings settings = Properties(dialog, 2);
        // LAN=1 from the restored data selects index 1.
        Assert.Equal(1, Combo(settings, "m_lan").SelectedIndex);
        Console.Click(Console.Find<Button>(settings, "m_cancel"));

        // removing the tenant's own file only reloads the list
        WhenMessage(text => DialogResult.Yes);
        // The tenant's own file stays on disk and in the list: it is not taken from the registry
        // list.
        Menu(dialog, 2, "idm_menu_remove");
        Assert.Equal(3, Items(dialog).Length);
        Assert.True(File.Exists(file));
        Assert.Empty(host.Errors);
    }

    // ---- helpers: the console ----

    UserControl Open(string[] path)
    {
        host.SelectNode(path);
        Console.Pump();
        // The selected node's result pane is the configuration list control.
        return (UserControl)host.ResultControl;
    }

    static ListViewItem[] Items(UserControl dialog)
    {
        return Console.Field<ListView>(dialog, "m_basenodelist").Items.Cast<ListViewItem>().ToArray();
    }

    static string[] Rows(UserControl dialog)
    {
        return Items(dialog).Select(i => i.Group.Header + "|" + i.SubItems[1].Text + "|" + i.SubItems[2].Text + "|" +
                                         i.GetType().GetProperty("Path").GetValue(i)).ToArray();
    }

    /// <summary>Right-clicks the row (-1: below the rows) and clicks the menu item, as a user does.</summary>
    static void Menu(UserControl dialog, int row, string item)
    {
        ListView list = Console.Field<ListView>(dialog, "m_basenodelist");
        // For -1 the point is 20 pixels in from the left and 10 above the bottom of the client
        // area; for a row it is 20 pixels in and 4 down from the row's top.
        Point at = row < 0 ? new Point(20, list.ClientSize.Height - 10) : new Point(list.Items[row].Bounds.X + 20, list.Items[row].Bounds.Y + 4);
        if (row >= 0) list.Items[row].Selected = true;
        // Selects the row and moves the mouse pointer to the point before the menu opens, as a
        // right-click would.
        Cursor.Position = list.PointToScreen(at);
        Console.Pump(100);
        Console.Field<ContextMenuStrip>(dialog, "m_basenode_menu").Show(list, at);
        Console.Pump(100);
        ToolStripMenuItem menuItem = Console.Field<ToolStripMenuItem>(dialog, item);
        // Fails with the item's name instead of clicking a disabled item.
        Assert.True(menuItem.Enabled, item + " is not enabled.");
        menuItem.PerformClick();
        Console.Pump();
    }

    /// <summary>
    /// Set by Properties and read by EditGlobalSettings: the text of the box shown while the
    /// settings open, or null when none showed.
    /// </summary>
    static string folderMessage;

    static GlobalSettings Properties(UserControl dialog, int row)
    {
        folderMessage = null;   // the product's folder (DIR), unreachable when unset
        // A box may show while the dialog opens; the timer is stopped afterwards so it cannot
        // answer a later box.
        Timer answering = WhenMessage(text => { folderMessage = text; return DialogResult.OK; });
        Menu(dialog, row, "idm_menu_properties");
        answering.Stop();
        // The settings dialog is modeless here, so it is found among the open forms after Menu
        // returns.
        GlobalSettings settings = Application.OpenForms.OfType<GlobalSettings>().Single(f => f.Visible);
        Assert.True(Console.Find<Button>(settings, "m_ok").Enabled);
        return settings;
    }

    static ComboBox Combo(Form form, string name)
    {
        // The named field is a wrapper control, and the combo box sits in its m_combobox field.
        return Console.Field<ComboBox>(Console.Field<Control>(form, name), "m_combobox");
    }

    /// <summary>Recover from backup: confirms the warning, names the file, returns the message shown after it, if any.</summary>
    static string Recover(UserControl dialog, int row, string backup)
    {
        var shown = new System.Collections.Generic.List<string>();
        // Answers every box until stopped: the first, the confirmation, with Yes and any later
        // ones with OK, keeping each text.
        Timer answering = WhenMessage(text => { shown.Add(text); return shown.Count == 1 ? DialogResult.Yes : DialogResult.OK; }, true);
        Console.AnswerFileDialog(backup);
        Menu(dialog, row, "idm_menu_rebuild");
        Console.Pump();
        answering.Stop();
        Assert.Equal("Restoring replaces the current configuration with the contents of the backup file. Do you want to continue?", shown[0]);
        // The last message after the confirmation, or null when the restore showed none.
        return shown.Skip(1).LastOrDefault();
    }

    /// <summary>Ctrl+F5 as the form's key preview hands it on (an X display without a window manager gives no key focus to the test).</summary>
    static void SendCtrlF5(Form form)
    {
        // The form must have key preview on, or the key would not reach its handler.
        Assert.True(form.KeyPreview);
        // Calls Control.OnKeyDown through reflection, which raises the form's KeyDown with
        // Ctrl+F5.
        typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(KeyEventArgs) }, null)
                       .Invoke(form, new object[] { new KeyEventArgs(Keys.Control | Keys.F5) });
        Console.Pump();
    }

    /// <summary>Answers the next message box (or, with all, each one until stopped) and hands its text to the answer.</summary>
    static Timer WhenMessage(Func<string, DialogResult> answer, bool all = false)
    {
        var timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            // Polls every 100 ms for a visible message box form.
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name.Contains("MessageBox"));
            // Skips a box that has already been answered but not yet closed, so with all it is not
            // answered twice.
            if (box == null || box.DialogResult != DialogResult.None) return;
            if (!all) timer.Stop();
            // The text is read from Mono's private msgbox_text field; setting DialogResult closes
            // the modal box with that answer.
            box.DialogResult = answer((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
        };
        timer.Start();
        return timer;
    }

    // ---- helpers: files, registry, directory ----

    string BaseFile(string name, string version, string data = "SOY=9999")
    {
        string file = Path.Combine(folder, name);
        // Writes a base node file with "\n" line endings; the version and data vary, the user
        // attribute is fixed.
        File.WriteAllText(file, "[Basenode]\nType=Basenode\nBasenodeData=" + data + "\nUserAttributeType=0##extensionAttribute15\nVersion=" + version + "\n");
        return file;
    }

    string Backup(string name, params string[] lines)
    {
        string file = Path.Combine(folder, name);
        // Each argument becomes one line; empty strings give the empty lines of an unreadable
        // object's backup.
        File.WriteAllLines(file, lines);
        return file;
    }

    static object[] RegisteredFiles()
    {
        var config = new LocalConfig();
        config.LoadValues(true);
        // Returns the registered paths as objects; the constructor keeps this array to restore it
        // later.
        return config.Items.Cast<ConfigurationPath>().Select(p => (object)p.Path).ToArray();
    }

    static void SetRegisteredFiles(params string[] files)
    {
        // A new list with only the given files, so saving replaces the whole registry list.
        var config = new LocalConfig();
        foreach (string file in files)
            config.Items.Add(new ConfigurationPath(file));
        config.SaveValues(true);
    }

    static string Env(string name, string fallback)
    {
        string v = Environment.GetEnvironmentVariable(name);
        return string.IsNullOrEmpty(v) ? fallback : v;
    }

    static string[] Values(string dn)
    {
        using (var entry = new DirectoryEntry("LDAP://" + dn))
        {
            entry.RefreshCache();
            // Every value of the attribute as a string; an entry without it gives an empty array.
            return entry.Properties["serviceBindingInformation"].Cast<object>().Select(o => o.ToString()).ToArray();
        }
    }

    static void SetValues(string dn, string[] values)
    {
        // Replaces all values at once, base64-encoded (the "::" form) so any characters pass; "-"
        // ends the change, and an empty array leaves the attribute with no values.
        string ldif = "dn: " + dn + "\nchangetype: modify\nreplace: serviceBindingInformation\n" +
                      string.Concat(values.Select(v => "serviceBindingInformation:: " + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(v)) + "\n")) + "-\n";
        Assert.StartsWith("0:", Console.Ldap("ldapmodify", "", ldif));
    }

    static bool Exists(string dn)
    {
        // A base-scope search that asks for no attributes ("1.1"); status 0 means the entry
        // exists.
        return Console.Ldap("ldapsearch", "-LLL -s base -b \"" + dn + "\" (objectClass=*) 1.1").StartsWith("0:");
    }
}
