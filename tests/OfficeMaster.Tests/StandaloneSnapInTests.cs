/*
 * Tests of the standalone snap-in: the tenant lists and console tree, adding, editing and removing
 * directory and cloud tenants through their forms, and the logon-domain option. Further tests
 * cover the product link, the Tools node reading tools from the registry, and registration with
 * installutil. Most tests build a Console from a Configuration, drive controls by name, pump, then
 * compare Console.Saved() and console.Tree. Tests that change PATH, the registry or the installed
 * snap-in restore them in finally blocks. Run is shared with SignInTests.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.OfficeMaster;
using Microsoft.ManagementConsole.OfficeMaster.Core;
using Microsoft.Win32;
using Xunit;

public class StandaloneSnapInTests
{
    /// <summary>
    /// showLocal sets ShowLogonDomainAsDefault. When it is true, the tree begins with the logon
    /// domain, as the first test checks; when false, that node is absent. The directory entry has
    /// one domain controller, and the cloud entry has only a user name.
    /// </summary>
    internal static Configuration TwoTenants(bool showLocal)
    {
        var config = new Configuration { ShowLogonDomainAsDefault = showLocal, HideInitialConfigurationMessage = true };
        var ads = new MMCUserListItem { Type = MMCUserEntryType.MMCUserEntryTypeADS, DisplayName = "Corp directory", UniqueId = "11111111-0000-0000-0000-000000000001", ADS_Username = "Administrator@officemaster.test" };
        ads.ADS_DC.Add("127.0.0.1");
        config.UserListTennants.Add(ads);
        config.UserListTennants.Add(new MMCUserListItem { Type = MMCUserEntryType.MMCUserEntryTypeO365, DisplayName = "Cloud tenant", UniqueId = "22222222-0000-0000-0000-000000000002", O365_Username = "admin@omtest.onmicrosoft.com" });
        return config;
    }

    [Fact]
    public void TenantListAndConsoleTree()
    {
        using (var console = new Console(TwoTenants(true)))
        {
            // Tree order is the logon domain first, then tenants in list order, then Tools.
            Assert.Equal(new[] { Environment.UserDomainName, "Corp directory", "Cloud tenant", "Tools" }, console.Tree);
            // The directory list has one row, for the configured tenant only, although the tree
            // also shows the logon domain.
            Assert.Equal(1, Console.Find<ListView>(console.Dialog, "m_list_ad").Items.Count);
            // No URI is configured for the cloud tenant, so its second column shows this endpoint.
            Assert.Equal("outlook.office365.com", Console.Find<ListView>(console.Dialog, "m_list_cloud").Items[0].SubItems[1].Text);

            // Children run in tree order: logon domain, directory tenant, cloud tenant. Each kind
            // has its own node-type GUID; the three differ only in the last digit.
            ScopeNode[] nodes = console.SnapIn.RootNode.Children.ToArray();
            Assert.Equal(new Guid("4aef5564-ead1-43dd-9933-64f2469a4bf1"), nodes[0].NodeType);
            Assert.Equal(new Guid("4aef5564-ead1-43dd-9933-64f2469a4bf2"), nodes[1].NodeType);
            Assert.Equal(new Guid("4aef5564-ead1-43dd-9933-64f2469a4bf3"), nodes[2].NodeType);
#pragma warning disable 0618
            // Each tenant node publishes its UniqueId as ASCII bytes under a data-format name that
            // depends on the tenant kind.
            Assert.Equal("11111111-0000-0000-0000-000000000001", Encoding.ASCII.GetString(nodes[1].SharedData.GetItem("OMADSNodeClpBrd").GetData()));
            Assert.Equal("22222222-0000-0000-0000-000000000002", Encoding.ASCII.GetString(nodes[2].SharedData.GetItem("OMO365NodeClpBrd").GetData()));
#pragma warning restore 0618
            Assert.Empty(console.Host.Errors);
        }
    }

    [Fact]
    public void AddEditAndRemoveDirectoryTenant()
    {
        using (var console = new Console(new Configuration { HideInitialConfigurationMessage = true }))
        {
            // The handler is registered before the Add click that opens the form.
            Console.WhenOpen<ADSConfiguration>(form =>
            {
                Console.Find<TextBox>(form, "m_displayname").Text = "New directory";
                Console.Find<ListView>(form, "m_list_dc").Items.Add("127.0.0.1");
                Console.Find<TextBox>(form, "m_username").Text = "Administrator@officemaster.test";
                Console.Find<TextBox>(form, "m_password").Text = "OfficeMaster-Adm1n";
                Button next = Console.Find<Button>(form, "m_next");
                while (form.Visible) next.PerformClick();
            });
            Console.Field<ToolStripButton>(console.Dialog, "m_add_ad").PerformClick();
            Console.Pump();

            // Single fails the test if no entry, or more than one entry, has this name.
            MMCUserListItem saved = Console.Saved().UserListTennants.Cast<MMCUserListItem>().Single(i => i.DisplayName == "New directory");
            Assert.Equal(MMCUserEntryType.MMCUserEntryTypeADS, saved.Type);
            Assert.Equal("OfficeMaster-Adm1n", saved.ADS_Password);
            Assert.Equal("127.0.0.1", saved.ADS_DC[0]);
            // A UniqueId is assigned on save; it is used below to find the entry after the rename.
            Assert.NotEqual("", saved.UniqueId);
            Assert.Contains("New directory", console.Tree);

            ListView list = Console.Find<ListView>(console.Dialog, "m_list_ad");
            // Edit and Remove act on the selected row, so the row is selected first.
            list.Items[0].Selected = true;
            Console.WhenOpen<ADSConfiguration>(form =>
            {
                Console.Find<TextBox>(form, "m_displayname").Text = "Renamed directory";
                Console.Find<Button>(form, "m_ok").PerformClick();
            });
            Console.Field<ToolStripButton>(console.Dialog, "m_edit_ad").PerformClick();
            Console.Pump();
            MMCUserListItem edited = Console.Saved().GetItemByUniqueId(saved.UniqueId);
            Assert.Equal("Renamed directory", edited.DisplayName);
            // Renaming leaves the stored password intact.
            Assert.Equal("OfficeMaster-Adm1n", edited.ADS_Password);
            Assert.Contains("Renamed directory", console.Tree);

            list.Items[0].Selected = true;
            Console.Field<ToolStripButton>(console.Dialog, "m_remove_ad").PerformClick();
            Console.Pump();
            // Removing the only tenant leaves an empty list, and the tree drops its node.
            Assert.Empty(Console.Saved().UserListTennants);
            Assert.DoesNotContain("Renamed directory", console.Tree);
        }
    }

    [Fact]
    public void AddEditAndRemoveCloudTenant()
    {
        // With the logon domain hidden, the tree below holds exactly the new tenant and Tools.
        using (var console = new Console(new Configuration { ShowLogonDomainAsDefault = false, HideInitialConfigurationMessage = true }))
        {
            Console.WhenOpen<O365Configuration>(form =>
            {
                Console.Field<TextBox>(form, "m_displayname").Text = "Hybrid cloud";
                Console.Field<TextBox>(form, "m_username").Text = "admin@omtest.onmicrosoft.com";
                Console.Field<TextBox>(form, "m_password").Text = "Cloud-Pa55word";
                Console.Field<CheckBox>(form, "m_hybrid").Checked = true;
                Console.Field<CheckBox>(form, "m_ads_user").Checked = true;
                Console.Field<TextBox>(form, "m_dc").Text = "127.0.0.1, dc2";
                Button next = Console.Field<Button>(form, "m_next");
                while (form.Visible) next.PerformClick();
            });
            Console.Field<ToolStripButton>(console.Dialog, "m_add_cloud").PerformClick();
            Console.Pump();

            MMCUserListItem saved = Console.Saved().UserListTennants[0];
            Assert.Equal(MMCUserEntryType.MMCUserEntryTypeO365, saved.Type);
            Assert.Equal("Cloud-Pa55word", saved.O365_Password);
            // The m_ads_user box maps to O365_UseADSUserConfiguration, while O365_UseLocalADS
            // stays false.
            Assert.True(saved.O365_Hybrid && saved.O365_UseADSUserConfiguration && !saved.O365_UseLocalADS);
            Assert.Equal(new[] { "127.0.0.1", "dc2" }, saved.ADS_DC.Cast<string>());
            Assert.Equal(new[] { "Hybrid cloud", "Tools" }, console.Tree);

            Console.Find<ListView>(console.Dialog, "m_list_cloud").Items[0].Selected = true;
            Console.WhenOpen<O365Configuration>(form =>
            {
                Console.Field<TextBox>(form, "m_uri").Text = "mail.omtest.example";
                Console.Field<Button>(form, "m_ok").PerformClick();
            });
            Console.Field<ToolStripButton>(console.Dialog, "m_edit_cloud").PerformClick();
            Console.Pump();
            // Only the URI changed in the edit; the entry is found again by its UniqueId.
            Assert.Equal("mail.omtest.example", Console.Saved().GetItemByUniqueId(saved.UniqueId).O365_uri);

            Console.Find<ListView>(console.Dialog, "m_list_cloud").Items[0].Selected = true;
            Console.Field<ToolStripButton>(console.Dialog, "m_remove_cloud").PerformClick();
            Console.Pump();
            Assert.Empty(Console.Saved().UserListTennants);
            Assert.Equal(new[] { "Tools" }, console.Tree);
        }
    }

    [Fact]
    public void LogonDomainAsDefaultOrganisation()
    {
        using (var console = new Console(TwoTenants(true)))
        {
            // The box starts checked because TwoTenants(true) set ShowLogonDomainAsDefault.
            CheckBox showLocal = Console.Find<CheckBox>(console.Dialog, "m_show_local");
            Assert.True(showLocal.Checked);
            Console.Click(showLocal);
            Console.Pump();
            // Unchecking saves the option at once and removes the domain node from the tree, while
            // both tenants stay in the configuration.
            Assert.False(Console.Saved().ShowLogonDomainAsDefault);
            Assert.Equal(new[] { "Corp directory", "Cloud tenant", "Tools" }, console.Tree);
            Assert.Equal(2, Console.Saved().UserListTennants.Count);
        }
    }

    [Fact]
    public void ProductWebSiteOpensInTheBrowser()
    {
        string bin = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(bin);
        string opened = Path.Combine(bin, "opened");
        File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$@\" > " + opened + "\n");
        Run("chmod", "+x " + Path.Combine(bin, "xdg-open"));
        string iexplore = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/iexplore"));
        string path = Environment.GetEnvironmentVariable("PATH");
        // Prepending both folders means the stub programs are found before any system copies of
        // the same names.
        Environment.SetEnvironmentVariable("PATH", iexplore + ":" + bin + ":" + path);
        try
        {
            using (var console = new Console(TwoTenants(false)))
            {
                LinkLabel link = Console.Find<LinkLabel>(console.Dialog, "m_ferrari_link");
                // The protected OnLinkClicked is called with the label's first link, the way a
                // user click would raise it.
                Console.Invoke(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
                // Polls up to 50 times at 100 each until the stub has written the file.
                for (int i = 0; i < 50 && !File.Exists(opened); i++) Console.Pump(100);
                // The text handed to the opener equals the link's text.
                Assert.Equal(link.Text, File.ReadAllText(opened).Trim());
            }
        }
        finally
        {
            // PATH is restored even when an assertion fails.
            Environment.SetEnvironmentVariable("PATH", path);
        }
    }

    [Fact]
    public void ToolsNodeListsTheRegisteredTools()
    {
        const string tool = "FX:{4AEF5690-DA44-4466-886C-0108EADB84FF}";
        // These keys make a snap-in named "Test tool" and list it as a namespace extension of a
        // node type, which the Tools node reads.
        RegistryKey snapins = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\MMC\SnapIns\" + tool);
        snapins.SetValue("NameString", "Test tool");
        snapins.SetValue("Description", "A tool the test registers");
        snapins.SetValue("ExtensionType", "1");
        RegistryKey extensions = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\MMC\NodeTypes\{4aef5690-da44-4466-886c-0108eadb8410}\Extensions\NameSpace");
        extensions.SetValue(tool, "Test tool");
        try
        {
            using (var console = new Console(TwoTenants(false)))
            {
                console.Host.SelectNode("Tools");
                Console.Pump();
                var dialog = (ToolNodeDialog)console.Host.ResultControl;
                ListView list = Console.Find<ListView>(dialog, "m_plugin_list");
                // Items are PluginItem instances, and exactly one must have the registered name.
                PluginItem item = (PluginItem)list.Items.Cast<ListViewItem>().Single(i => i.Text == "Test tool");
                Assert.Equal("A tool the test registers", item.Description);
                // The registered extension lands in the list's third group.
                Assert.Same(list.Groups[2], item.Group);
                // The count label starts with the number of listed items.
                Assert.StartsWith(list.Items.Count.ToString(), Console.Find<Label>(dialog, "m_objectcount").Text);
                Assert.Contains("Refresh", console.Host.ActionNames);
            }
        }
        finally
        {
            // Removes the extension value and the snap-in key; the NodeTypes key path created
            // above stays.
            extensions.DeleteValue(tool);
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Microsoft\MMC\SnapIns\" + tool);
        }
    }

    [Fact]
    public void InstallUtilRegistersTheSnapIn()
    {
        string assembly = typeof(BaseOfficeMasterSnapIn).Assembly.Location;
        string installutil = "/usr/lib/mono/4.5/installutil.exe";
        // installutil reads a leading '/' as an option, so the assembly is named from its folder.
        Run("mono", installutil + " " + Path.GetFileName(assembly), Path.GetDirectoryName(assembly));
        try
        {
            // Installing creates the snap-in's key with its name, module file name, a Standalone
            // subkey and a node-type subkey.
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\MMC\SnapIns\FX:{4AEF5690-DA44-4466-886C-0108EADB8400}");
            Assert.NotNull(key);
            Assert.Equal("OfficeMaster", key.GetValue("NameString"));
            Assert.Equal(Path.GetFileName(assembly), key.GetValue("ModuleName"));
            Assert.NotNull(key.OpenSubKey("Standalone"));
            Assert.NotNull(key.OpenSubKey(@"NodeTypes\{4aef5690-da44-4466-886c-0108eadb8411}"));
        }
        finally
        {
            // Uninstalling runs in finally, so a failed assertion does not leave the snap-in
            // registered.
            Run("mono", installutil + " /u " + Path.GetFileName(assembly), Path.GetDirectoryName(assembly));
        }
    }

    /// <summary>
    /// Starts the program directly in the given folder, "/tmp" by default, waits for it to exit,
    /// and fails the calling test on any non-zero exit code.
    /// </summary>
    internal static void Run(string file, string arguments, string folder = "/tmp")
    {
        var info = new System.Diagnostics.ProcessStartInfo(file, arguments) { UseShellExecute = false, WorkingDirectory = folder };
        using (var p = System.Diagnostics.Process.Start(info)) { p.WaitForExit(); Assert.Equal(0, p.ExitCode); }
    }
}
