/*
 * Runs the snap-in's Servers view as a user would and then checks what changed in the directory,
 * in connector files, in the registry or in the saved settings. Controls are found by name through
 * the Console helpers, and their protected handlers are raised by reflection. Dialogs are answered
 * by handlers (WhenOpen, AnswerFileDialog, AnswerMessageBoxes) that must be registered before the
 * action that opens them, and their results can only be checked after that action returns. The
 * constructor installs the snap-in assembly with installutil under mono and makes a private temp
 * folder; Dispose uninstalls it, removes registry entries that point into that folder and deletes
 * the folder. Tests that write a connector's directory settings read the value first and write it
 * back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.ManagementConsole.OfficeMaster;
using Microsoft.ManagementConsole.OfficeMaster.Core;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// Servers and connectors (jobs D1-D6, D12): the server node under the logon domain (and under the
/// stand-in Exchange server node), driven as a user drives it; the directory or file is checked
/// afterwards. Objects and files made here are named "i14-".
/// </summary>
public class ServerTests : IDisposable
{
    /// <summary>
    /// installutil is run in the assembly's own folder, so only the file name is passed to it.
    /// </summary>
    static readonly string SnapInAssembly = typeof(OfficeMasterSnapIn).Assembly.Location;
    /// <summary>
    /// The trailing space lets the assembly name, or "/u " and the name, be appended directly.
    /// </summary>
    const string InstallUtil = "/usr/lib/mono/4.5/installutil.exe ";
    /// <summary>
    /// Its serviceBindingInformation attribute holds the connector data as KEY=VALUE pairs joined
    /// by "##", which ReadSettings and WriteSettings read and write whole.
    /// </summary>
    const string FaxSettings = "CN=Settings,CN=Connector for FAX (EXSRV1),CN=EXSRV1,CN=Servers,CN=Exchange Administrative Group (FYDIBOHF23SPDLT),CN=Administrative Groups,CN=First Organization,CN=Microsoft Exchange,CN=Services,CN=Configuration,DC=officemaster,DC=test";
    /// <summary>
    /// Used both as the chapter heading and Conn value in connector files and as the connector name
    /// in the registry.
    /// </summary>
    const string Bcs = "Connector for BCS (i14)";
    /// <summary>
    /// xUnit creates a new instance for each test, so every test gets its own folder; the "N"
    /// format has no hyphens. UnregisterMine finds this test's registry entries by this path
    /// prefix.
    /// </summary>
    readonly string m_folder = Path.Combine(Path.GetTempPath(), "i14-" + Guid.NewGuid().ToString("N"));

    public ServerTests()
    {
        // Created before the install so that BcsFile and the backup paths have somewhere to write.
        Directory.CreateDirectory(m_folder);
        StandaloneSnapInTests.Run("mono", InstallUtil + Path.GetFileName(SnapInAssembly), Path.GetDirectoryName(SnapInAssembly));
    }

    public void Dispose()
    {
        // Uninstalls first, then clears the registry entries, then deletes the folder with
        // everything written into it.
        StandaloneSnapInTests.Run("mono", InstallUtil + "/u " + Path.GetFileName(SnapInAssembly), Path.GetDirectoryName(SnapInAssembly));
        UnregisterMine();
        Directory.Delete(m_folder, true);
    }

    // ---- helpers ----------------------------------------------------------------------------

    static Console OpenConsole()
    {
        // The logon domain is shown as the default node that Servers looks under, and the initial
        // configuration message is kept from showing.
        return new Console(new Configuration { ShowLogonDomainAsDefault = true, HideInitialConfigurationMessage = true });
    }

    /// <summary>Selects the Servers node under the logon domain and returns its view.</summary>
    static ServerDialog Servers(Console console)
    {
        string local = Environment.UserDomainName;
        // Waits up to 100 rounds of 100 ms for the domain node to list at least three children. It
        // moves on when that count is reached or the rounds run out, and it never fails by itself.
        for (int i = 0; i < 100 && console.Host.GetChildren(local).Length < 3; i++)
            Console.Pump(100);
        console.Host.SelectNode("OfficeMaster", local, "Servers");
        Console.Pump();
        // The cast throws if the selected node's result control is not a ServerDialog.
        return (ServerDialog)console.Host.ResultControl;
    }

    static ListView ServerList(ServerDialog d) { return Console.Find<ListView>(d, "m_server_list"); }
    static ListView ConnectorList(ServerDialog d) { return Console.Find<ListView>(d, "m_connector_list"); }

    /// <summary>Clicks a server in the server list; returns the connectors then listed.</summary>
    static List<ListViewItem> ClickServer(ServerDialog d, string server)
    {
        ListView list = ServerList(d);
        // Selected is set on every item, so only the named server stays selected, or none if it is
        // not listed.
        foreach (ListViewItem item in list.Items) item.Selected = item.Text == server;
        // OnClick is protected; raising it makes the dialog fill the connector list for the
        // selected server.
        Console.Invoke(list, "OnClick", EventArgs.Empty);
        // Copied into a list, so a later refresh of the view does not change what the caller
        // holds.
        return ConnectorList(d).Items.Cast<ListViewItem>().ToList();
    }

    /// <summary>Selects a connector and opens its context menu, as a right-click does.</summary>
    static void SelectConnector(ServerDialog d, string connector)
    {
        ListView list = ConnectorList(d);
        foreach (ListViewItem item in list.Items) item.Selected = item.Text == connector;
        // Single throws unless exactly one connector has that text.
        ListViewItem selected = list.SelectedItems.Cast<ListViewItem>().Single();
        // The point lies 5 pixels inside the item's left edge, at half its height: for bounds Y=20
        // and Height=17 it is (X+5, 28).
        var point = new System.Drawing.Point(selected.Bounds.X + 5, selected.Bounds.Y + selected.Bounds.Height / 2);
        Cursor.Position = list.PointToScreen(point);
        Console.Invoke(list, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, point.X, point.Y, 0));
        // Raising OnOpening runs the menu's opening handler, which sets the entries' Enabled state
        // that Menu then checks.
        Console.Invoke(Console.Field<ContextMenuStrip>(d, "connectorPropMenu"), "OnOpening", new CancelEventArgs());
    }

    static void Menu(ServerDialog d, string item)
    {
        // The menu entry is read from the dialog's field of that name, not looked up by its text.
        ToolStripMenuItem menu = Console.Field<ToolStripMenuItem>(d, item);
        Assert.True(menu.Enabled, item + " is disabled.");
        menu.PerformClick();
        // Gives the click's work 100 ms of message pumping before the caller checks the result.
        Console.Pump(100);
    }

    /// <summary>Answers the next message boxes in turn, noting each caption.</summary>
    static List<string> AnswerMessageBoxes(params DialogResult[] answers)
    {
        // The list is returned empty and filled later as the boxes open, so the caller must call
        // this before the triggering action and read the captions after it.
        var captions = new List<string>();
        var queue = new Queue<DialogResult>(answers);
        Action next = null;
        // Each handler registers the next one only after answering its own box, so the answers go
        // out in order. With (Yes, Yes), the first box gets Yes and arms the next handler, the
        // second gets Yes, and any later box is left unanswered.
        next = () => Console.WhenOpen(f => f.GetType().Name.Contains("MessageBox"), box =>
        {
            captions.Add(box.Text);
            // Setting DialogResult on the modal box closes it with that answer.
            box.DialogResult = queue.Dequeue();
            if (queue.Count > 0) next();
        });
        next();
        return captions;
    }

    static string ReadSettings(string dn)
    {
        var fadsi = new Fadsi2();
        // Fails the test if the DN cannot be opened, rather than returning a value for a missing
        // object.
        Assert.True(fadsi.OpenObject(dn));
        return fadsi.GetAttribute("serviceBindingInformation");
    }

    static void WriteSettings(string dn, string value)
    {
        var fadsi = new Fadsi2();
        Assert.True(fadsi.OpenObject(dn));
        Assert.True(fadsi.SetAttribute("serviceBindingInformation", value));
    }

    /// <summary>A local connector file with one BCS gateway chapter.</summary>
    string BcsFile(string data = "MSX=i14-BCSSRV##LOC=i14-LOC##DEL=20##MCI=IPM.Note##DIR=\\\\i14\\FF\\")
    {
        // Always the same file name, so a second call in one test overwrites the first file.
        string file = Path.Combine(m_folder, "connector.cfg");
        // One chapter in INI form with CRLF line ends. In the default data, MSX is the server the
        // Servers view lists (i14-BCSSRV) and LOC is the value shown as the connector's Server
        // (i14-LOC).
        File.WriteAllText(file, "[" + Bcs + "]\r\nType=Gatewaynode\r\nConn=" + Bcs + "\r\nGatewaynodeData=" + data + "\r\n");
        return file;
    }

    static string[] RegisteredGateways()
    {
        // A missing key gives an empty array. Only values named GatewayConfigurationPath_… are
        // returned, each as "path;connector;server".
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Priroza\mmc_config"))
            return key == null ? new string[0] : key.GetValueNames().Where(n => n.StartsWith("GatewayConfigurationPath_")).Select(n => (string)key.GetValue(n)).ToArray();
    }

    void UnregisterMine()
    {
        // Removes the registration only when some registered path lies inside this test's folder.
        if (RegisteredGateways().Any(v => v.StartsWith(m_folder)))
            new LocalConfig().RemoveConnectorFromReg(m_folder, Bcs);
    }

    static string Prop(object item, string name)
    {
        // Reads a public property of the item's own type by reflection; a null value becomes ""
        // through Convert.ToString.
        return Convert.ToString(item.GetType().GetProperty(name).GetValue(item));
    }

    /// <summary>Changes the directory stand-in with ldap-utils, as the admin account.</summary>
    static void Ldap(string command, string ldif, string argument = "")
    {
        // A non-empty argument is wrapped in double quotes because the DNs contain spaces; the
        // tool's reply must start with "0:" for the change to count.
        Assert.StartsWith("0:", Console.Ldap(command, argument == "" ? "" : "\"" + argument + "\"", ldif));
    }

    static ListViewItem Connector(ServerDialog d, string name)
    {
        // Throws unless exactly one connector in the current list has that name.
        return ConnectorList(d).Items.Cast<ListViewItem>().Single(i => i.Text == name);
    }

    // ---- D1 ---------------------------------------------------------------------------------

    [Fact]
    public void ServersAndConnectorsWithHealthCheckAndRefresh()
    {
        using (Console console = OpenConsole())
        {
            ServerDialog d = Servers(console);
            // Sub-item 1 holds the server roles and sub-item 2 the version text from serialNumber.
            ListViewItem srv1 = ServerList(d).Items.Cast<ListViewItem>().Single(i => i.Text == "EXSRV1");
            Assert.Equal("Hub transport, Client access, Mailbox", srv1.SubItems[1].Text);
            Assert.Equal("Version 15.2 (Build 1118.7)", srv1.SubItems[2].Text);

            // The connector assertions below need EXSRV2 selected, since the list only shows the
            // clicked server's connectors.
            ClickServer(d, "EXSRV2");
            ListViewItem fax = Connector(d, "Connector for FAX (EXSRV2)"), sms = Connector(d, "Connector for SMS (EXSRV2)");
            ListViewItem voice = Connector(d, "Connector for Voice (EXSRV2)"), ums = Connector(d, "Connector for UMS (EXSRV2)");
            Assert.Equal("FaxConnector", Prop(fax, "Type"));
            Assert.Equal("EXSRV2", Prop(fax, "ExchangeSrv"));
            Assert.Equal("MS2", Prop(fax, "Server"));
            // Fax connectors go in the list's first group and UMS connectors in the second.
            Assert.Same(ConnectorList(d).Groups[0], fax.Group);
            Assert.Equal("UMS_Connector", Prop(ums, "Type"));
            Assert.Same(ConnectorList(d).Groups[1], ums.Group);
            // the health check: no settings object (1), no send connector (2)
            Assert.Equal("ErrorConnector", Prop(sms, "Type"));
            Assert.Equal(d.GetString("ids_connector_error_1"), Prop(sms, "ErrorText"));
            Assert.Equal("ErrorConnector", Prop(voice, "Type"));
            Assert.Equal(d.GetString("ids_connector_error_2"), Prop(voice, "ErrorText"));
            // The answer is armed before the properties action: on an ErrorConnector that action
            // shows one message box, whose caption is the connector's name.
            List<string> shown = AnswerMessageBoxes(DialogResult.OK);
            SelectConnector(d, "Connector for Voice (EXSRV2)");
            Menu(d, "idm_connector_properties");
            Assert.Equal(new[] { "Connector for Voice (EXSRV2)" }, shown);

            // Refresh reads the directory again: a new server appears.
            const string dn = "CN=i14-EXSRV3,CN=Servers,CN=Exchange Administrative Group (FYDIBOHF23SPDLT),CN=Administrative Groups,CN=First Organization,CN=Microsoft Exchange,CN=Services,CN=Configuration,DC=officemaster,DC=test";
            // Adds a server object with LDIF lines separated by "\n"; the open list does not show
            // it until the refresh below.
            Ldap("ldapmodify", "dn: " + dn + "\nchangetype: add\nobjectClass: container\nobjectClass: msExchExchangeServer\nmsExchCurrentServerRoles: 2\nserialNumber: Version 15.2 (Build 1118.7)\n");
            try
            {
                Assert.DoesNotContain("i14-EXSRV3", ServerList(d).Items.Cast<ListViewItem>().Select(i => i.Text));
                // This toolbar button reloads both lists from the directory; the EXSRV1 fax
                // connector is still listed after it.
                Console.Field<ToolStripButton>(d, "m_filterbutton").PerformClick();
                Assert.Contains("i14-EXSRV3", ServerList(d).Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.Contains("Connector for FAX (EXSRV1)", ConnectorList(d).Items.Cast<ListViewItem>().Select(i => i.Text));
            }
            finally
            {
                // Removed in finally so that later tests list the same servers even if an
                // assertion fails.
                Ldap("ldapdelete", null, dn);
            }

            // the same list under the stand-in Exchange console's server node
            using (var host = new MmcHost.ConsoleHost(new BaseOfficeMasterSnapIn(), null, true))
            {
                host.Show();
                host.GetChildren("Microsoft Exchange (stand-in)", "Server Configuration");
                host.SelectNode("Microsoft Exchange (stand-in)", "Server Configuration", "Servers");
                Console.Pump();
                Assert.Contains("EXSRV2", ServerList((ServerDialog)host.ResultControl).Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.Empty(host.Errors);
                host.Close();
            }
            // The host collects errors raised while the view was driven; none may be left.
            Assert.Empty(console.Host.Errors);
        }
    }

    [Fact]
    public void ServersUnderSignedInTenants()
    {
        // The cloud tenant reads its connector from this file.
        string file = BcsFile();
        string tenantFile = Path.GetTempFileName();
        // The tenant file is copied to a temp path, so whatever the run does to it leaves the copy
        // in the output folder unchanged; the variable is cleared in finally.
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tenant.json"), tenantFile, true);
        Environment.SetEnvironmentVariable("O365_TENANT_FILE", tenantFile);
        var config = new Configuration { ShowLogonDomainAsDefault = false, HideInitialConfigurationMessage = true };
        var ads = new MMCUserListItem { Type = MMCUserEntryType.MMCUserEntryTypeADS, DisplayName = "i14-Directory", UniqueId = "11111111-0000-0000-0000-000000000014", ADS_Username = "Administrator@officemaster.test" };
        ads.ADS_DC.Add("127.0.0.1");
        config.UserListTennants.Add(ads);
        // A cloud tenant whose servers and connector come from the local connector file and
        // chapter name, not from the directory.
        config.UserListTennants.Add(new MMCUserListItem { Type = MMCUserEntryType.MMCUserEntryTypeO365, DisplayName = "i14-Cloud", UniqueId = "22222222-0000-0000-0000-000000000014", O365_Username = "admin@omtest.onmicrosoft.com", O365_Connector = file, O365_ConnectorName = Bcs });
        try
        {
            // SignInWindowAnswer answers the cloud sign-in window with the password given and is
            // disposed with the console.
            using (var console = new Console(config))
            using (var window = new SignInWindowAnswer("Cloud-Pa55word"))
            {
                // the signed-in directory tenant: its own credentials for the lists and the check
                console.Host.SelectNode("OfficeMaster", "i14-Directory", "Sign-in");
                Console.Pump();
                // The directory tenant signs in with the password typed into its form; the pump
                // then gives authentication a second to finish.
                Console.Find<TextBox>(console.Host.ResultControl, "m_password_ad").Text = "OfficeMaster-Adm1n";
                Console.Find<Button>(console.Host.ResultControl, "m_authenticate").PerformClick();
                Console.Pump(1000);
                console.Host.SelectNode("OfficeMaster", "i14-Directory", "Servers");
                Console.Pump();
                var d = (ServerDialog)console.Host.ResultControl;
                Assert.Contains("EXSRV1", ServerList(d).Items.Cast<ListViewItem>().Select(i => i.Text));
                ClickServer(d, "EXSRV2");
                Assert.Equal("ErrorConnector", Prop(Connector(d, "Connector for SMS (EXSRV2)"), "Type"));
                Assert.Equal("FaxConnector", Prop(Connector(d, "Connector for FAX (EXSRV2)"), "Type"));
                // The add-connector action must not be offered for a tenant node.
                Assert.DoesNotContain(d.GetString("ids_basenode_addbcs"), console.Host.ActionNames);

                // the cloud tenant lists its own connector file; saved to a backup from there
                console.Host.SelectNode("OfficeMaster", "i14-Cloud", "Sign-in");
                Console.Pump();
                Console.Find<Button>(console.Host.ResultControl, "m_authenticate").PerformClick();
                Console.Pump(1000);
                console.Host.SelectNode("OfficeMaster", "i14-Cloud", "Servers");
                Console.Pump();
                // A cloud tenant's Servers node shows an O365ServerDialog, so the ServerDialog
                // helpers cannot be used here.
                var cloud = (O365ServerDialog)console.Host.ResultControl;
                ListView servers = Console.Find<ListView>(cloud, "m_server_list"), connectors = Console.Find<ListView>(cloud, "m_connector_list");
                // The only server listed is the MSX value from the connector file.
                Assert.Equal(new[] { "i14-BCSSRV" }, servers.Items.Cast<ListViewItem>().Select(i => i.Text));
                ListViewItem connector = connectors.Items.Cast<ListViewItem>().Single();
                Assert.Equal(Bcs, connector.Text);
                string backup = Path.Combine(m_folder, "cloud.bak");
                // The same right-click steps as SelectConnector, written out for the cloud dialog.
                var point = new System.Drawing.Point(connector.Bounds.X + 5, connector.Bounds.Y + connector.Bounds.Height / 2);
                Cursor.Position = connectors.PointToScreen(point);
                Console.Invoke(connectors, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, point.X, point.Y, 0));
                Console.Invoke(Console.Field<ContextMenuStrip>(cloud, "connectorPropMenu"), "OnOpening", new CancelEventArgs());
                // The save dialog's answer is armed before the menu entry is clicked.
                Console.AnswerFileDialog(backup);
                Console.Field<ToolStripMenuItem>(cloud, "idm_connector_saveas").PerformClick();
                Console.Pump();
                // A backup holds Type, Conn and GatewaynodeData in that order, so index 1 is the
                // Conn line.
                Assert.Equal("Conn=" + Bcs, File.ReadAllLines(backup)[1]);
                Assert.Empty(console.Host.Errors);
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("O365_TENANT_FILE", null);
            File.Delete(tenantFile);
        }
    }

    // ---- D2, D3 -----------------------------------------------------------------------------

    [Fact]
    public void RegisterLocalConnectorFile()
    {
        string file = BcsFile();
        using (Console console = OpenConsole())
        {
            ServerDialog d = Servers(console);
            // Both the file dialog and the connector selection form are answered before the action
            // that opens them.
            Console.AnswerFileDialog(file);
            Console.WhenOpen(f => f is LocalConnectorSelection, f =>
            {
                // Checks the first connector found in the file, then confirms.
                Console.Find<ListView>(f, "m_connector_list").Items[0].Checked = true;
                Console.Find<Button>(f, "m_ok").PerformClick();
            });
            console.Host.InvokeAction(d.GetString("ids_basenode_addbcs"));
            Console.Pump();

            // The registry value joins the file path, the connector name and the MSX server with
            // ";".
            Assert.Contains(file + ";" + Bcs + ";i14-BCSSRV", RegisteredGateways());
            ListViewItem server = ServerList(d).Items.Cast<ListViewItem>().Single(i => i.Text == "i14-BCSSRV");
            // Sub-item 1 of a server from a local file shows the BCS connector text.
            Assert.Equal(d.GetString("ids_bcs_connector"), server.SubItems[1].Text);
            ListViewItem connector = ClickServer(d, "i14-BCSSRV").Single();
            Assert.Equal(Bcs, connector.Text);
            Assert.Equal("BCSConnector", Prop(connector, "Type"));
            Assert.Equal("i14-LOC", Prop(connector, "Server"));
            Assert.Empty(console.Host.Errors);
        }
    }

    [Fact]
    public void UnregisterLocalConnectorFile()
    {
        string file = BcsFile();
        // Registered directly, without the UI, with the file, then the server, then the connector
        // name.
        Assert.True(new LocalConfig().AddConnectorToReg(file, "i14-BCSSRV", Bcs));
        using (Console console = OpenConsole())
        {
            ServerDialog d = Servers(console);
            ClickServer(d, "i14-BCSSRV");
            SelectConnector(d, Bcs);
            Menu(d, "idm_connector_remove");

            // Removal clears the registry entry and the list, but the connector file itself is
            // kept.
            Assert.DoesNotContain(RegisteredGateways(), v => v.StartsWith(file));
            Assert.Empty(ConnectorList(d).Items);
            Assert.True(File.Exists(file));
            Assert.Empty(console.Host.Errors);
        }
    }

    // ---- D4, D5 -----------------------------------------------------------------------------

    [Fact]
    public void SaveConnectorToBackupFile()
    {
        string backup = Path.Combine(m_folder, "fax.bak");
        using (Console console = OpenConsole())
        {
            ServerDialog d = Servers(console);
            ClickServer(d, "EXSRV1");
            SelectConnector(d, "Connector for FAX (EXSRV1)");
            Console.AnswerFileDialog(backup);
            Menu(d, "idm_connector_saveas");
            Console.Pump();
            // The backup's data line is the directory attribute copied verbatim.
            Assert.Equal(new[] { "Type=Gatewaynode", "Conn=Connector for FAX (EXSRV1)", "GatewaynodeData=" + ReadSettings(FaxSettings) }, File.ReadAllLines(backup));
            Assert.Empty(console.Host.Errors);
        }
    }

    /// <summary>Restores a backup file onto the selected connector; returns the message boxes' captions.</summary>
    static List<string> Recover(ServerDialog d, string connector, string backup, int boxes)
    {
        SelectConnector(d, connector);
        // Answers exactly the given number of boxes with Yes; the count is checked after the
        // action.
        List<string> captions = AnswerMessageBoxes(Enumerable.Repeat(DialogResult.Yes, boxes).ToArray());
        Console.AnswerFileDialog(backup);
        Menu(d, "idm_connector_recover");
        Console.Pump();
        // Fails if fewer boxes than expected were shown.
        Assert.Equal(boxes, captions.Count);
        return captions;
    }

    [Fact]
    public void RecoverConnectorFromBackupFile()
    {
        // Saved first so that finally can write it back whatever the test changed.
        string original = ReadSettings(FaxSettings);
        string backup = Path.Combine(m_folder, "fax.bak");
        // The backup changes DEL and MCI, sets DIR and adds the new key I14.
        File.WriteAllLines(backup, new[] { "Type=Gatewaynode", "Conn=Connector for FAX (EXSRV1)", "GatewaynodeData=DEL=30##MCI=IPM.Note.i14##DIR=\\\\i14\\X\\##I14=1" });
        try
        {
            using (Console console = OpenConsole())
            {
                ServerDialog d = Servers(console);
                ClickServer(d, "EXSRV1");
                List<string> captions = Recover(d, "Connector for FAX (EXSRV1)", backup, 2);
                // The second box carries the rebuild title.
                Assert.Equal(d.GetString("ids_gatewaynode_rebuild_title"), captions[1]);
                string merged = ReadSettings(FaxSettings);
                // backup values win, in the current order; DIR is never restored; new keys are appended
                Assert.Equal(original.Replace("DEL=20", "DEL=30").Replace("MCI=IPM.Note;IPM.Note;IPM.Note.FFVoice", "MCI=IPM.Note.i14") + "##I14=1", merged);
                Assert.Empty(console.Host.Errors);
            }
        }
        finally
        {
            WriteSettings(FaxSettings, original);
        }
    }

    [Fact]
    public void RecoverRules()
    {
        string original = ReadSettings(FaxSettings);
        // Three backups: one from another connector, one that is not a gateway backup, and one for
        // the local BCS connector.
        string other = Path.Combine(m_folder, "sms.bak"), wrong = Path.Combine(m_folder, "wrong.bak"), local = Path.Combine(m_folder, "bcs.bak");
        File.WriteAllLines(other, new[] { "Type=Gatewaynode", "Conn=Connector for SMS (EXSRV1)", "GatewaynodeData=DEL=31##MCI=IPM.Note.SMS##ODC=1" });
        // Type=Basenode marks this file as something other than a connector backup.
        File.WriteAllLines(wrong, new[] { "Type=Basenode", "Conn=Connector for FAX (EXSRV1)", "GatewaynodeData=DEL=32" });
        File.WriteAllLines(local, new[] { "Type=Gatewaynode", "Conn=" + Bcs, "GatewaynodeData=DEL=40##MCI=IPM.X##DIR=\\\\x\\##I14=1" });
        string file = BcsFile();
        // The BCS connector is registered for the third case only.
        Assert.True(new LocalConfig().AddConnectorToReg(file, "i14-BCSSRV", Bcs));
        try
        {
            using (Console console = OpenConsole())
            {
                ServerDialog d = Servers(console);
                ClickServer(d, "EXSRV1");
                // a backup of another connector type: the channel keys stay, the rest is taken
                Recover(d, "Connector for FAX (EXSRV1)", other, 2);
                // DEL=20 becomes DEL=31 and ODC=1 is appended, but MCI keeps the fax value and is
                // not replaced by IPM.Note.SMS.
                Assert.Equal(original.Replace("DEL=20", "DEL=31") + "##ODC=1", ReadSettings(FaxSettings));
                // not a backup file: refused, nothing written
                WriteSettings(FaxSettings, original);
                // Both Yes answers are used up; the second box has the error caption, and the
                // settings stay as they were.
                Assert.Equal(d.GetString("ids_error"), Recover(d, "Connector for FAX (EXSRV1)", wrong, 2)[1]);
                Assert.Equal(original, ReadSettings(FaxSettings));
                // a local connector file: the protected keys are never taken from the backup
                ClickServer(d, "i14-BCSSRV");
                Recover(d, Bcs, local, 2);
                var config = new ConfigurationPath(file);
                config.OpenChapter(Bcs);
                // Against the file's "MSX=…##LOC=…##DEL=20##MCI=IPM.Note##DIR=\\i14\FF\", only
                // DEL=40 is taken and I14=1 appended; MSX, LOC, MCI and DIR keep the file's
                // values.
                Assert.Equal("MSX=i14-BCSSRV##LOC=i14-LOC##DEL=40##MCI=IPM.Note##DIR=\\\\i14\\FF\\##I14=1", config.GetRawData());
                Assert.Empty(console.Host.Errors);
            }
        }
        finally
        {
            WriteSettings(FaxSettings, original);
        }
    }

    // ---- D6 ---------------------------------------------------------------------------------

    static object SnapInSettings()
    {
        // The Settings type is looked up by name, and NonPublic is included in the flags when
        // reading its static Default property.
        Type type = typeof(OfficeMasterSnapIn).Assembly.GetType("Microsoft.ManagementConsole.OfficeMaster.Properties.Settings");
        return type.GetProperty("Default", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);
    }

    [Fact]
    public void DomainCache()
    {
        try
        {
            using (Console console = OpenConsole())
            {
                ServerDialog d = Servers(console);
                // Starts at -1 so the check below also fails if the form never opened.
                int listed = -1;
                Console.WhenOpen(f => f is ADDomainSettings, f =>
                {
                    // Turns the cache on, then asks for the domain list to be refreshed.
                    Console.Click(Console.Find<CheckBox>(f, "m_enable_cache"));
                    Press(f, "m_refresh_cache");
                    ListView list = Console.Find<ListView>(f, "m_list");
                    // Waits up to 300 rounds of 100 ms for OK to become enabled, then counts the
                    // domains listed.
                    for (int i = 0; i < 300 && !Console.Find<Button>(f, "m_ok").Enabled; i++) Console.Pump(100);
                    listed = list.Items.Count;
                    Press(f, "m_ok");
                });
                console.Host.InvokeAction(d.GetString("ids_domain_cache"));
                Console.Pump();
                Assert.True(listed > 0, "No domain was found.");

                // saved in the settings
                object settings = SnapInSettings();
                // Reload reads the stored values again, so the checks see what was saved rather
                // than values held in memory.
                settings.GetType().GetMethod("Reload").Invoke(settings, null);
                Assert.True(ADDomainSettings.GetDomainCache());
                // The saved entry holds "##"-joined fields that end with the domain's DN and its
                // DNS name.
                Assert.Contains("True##True##DC=officemaster,DC=test##officemaster.test", ((System.Collections.Specialized.StringCollection)settings.GetType().GetProperty("DomainCache").GetValue(settings)).Cast<string>());

                // the next directory search (the connector's search domains) takes the cache
                ClickServer(d, "EXSRV1");
                DomainList used = null;
                bool searching = true;
                List<string> trusts = null, chosen = null;
                // The UMS properties form is answered when it opens; its domain list and the
                // search worker's state are read at that moment.
                Console.WhenOpen(f => f is UMSConnector, f =>
                {
                    used = Console.Field<DomainList>(f, "m_domainlist");
                    // An idle worker when the form opens is taken as the sign that the domain list
                    // came from the cache and no search is running.
                    searching = Console.Field<BackgroundWorker>(f, "m_usd_worker").IsBusy;
                    // the trust browser lists the forest's domains and their trusts
                    Console.WhenOpen(b => b is ADSDomainTrustBrowser, b =>
                    {
                        TreeView tree = Console.Find<TreeView>(b, "m_tree");
                        // Waits up to 300 rounds of 100 ms for the root node to gain children,
                        // then collects every node's text.
                        for (int i = 0; i < 300 && tree.Nodes[0].Nodes.Count == 0; i++) Console.Pump(100);
                        trusts = Descendants(tree.Nodes).Select(n => n.Text).ToList();
                        // Picks the root's first child before OK, so the add step has a domain to
                        // take.
                        tree.SelectedNode = tree.Nodes[0].Nodes[0];
                        Press(b, "m_ok");
                    });
                    ToolStripButton add = Console.Field<ToolStripButton>(f, "m_add_domain");
                    // Walks up from the toolbar to each enclosing tab page and selects it, so the
                    // button sits on a visible page.
                    for (Control c = add.Owner; c != null; c = c.Parent)
                        if (c is TabPage) ((TabControl)c.Parent).SelectedTab = (TabPage)c;
                    Console.Pump(100);
                    add.PerformClick();
                    chosen = Console.Find<ListView>(f, "m_usd_list").Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
                    // Closed without OK; only what the form showed is checked.
                    f.Close();
                });
                SelectConnector(d, "Connector for UMS (EXSRV1)");
                Menu(d, "idm_connector_properties");
                Assert.False(searching);
                Assert.Equal("officemaster.test", used.Cast<DomainListItem>().Single(i => i.RootDomain).FQDN);
                Assert.Contains("officemaster.test", trusts);
                Assert.Contains("officemaster.test", chosen);
                Assert.Empty(console.Host.Errors);
            }
        }
        finally
        {
            object settings = SnapInSettings();
            // Turns the cache off and empties it, then saves, so later runs start without a cached
            // domain list.
            settings.GetType().GetProperty("DomainCacheEnabled").SetValue(settings, false);
            settings.GetType().GetProperty("DomainCache").SetValue(settings, new System.Collections.Specialized.StringCollection());
            settings.GetType().GetMethod("Save").Invoke(settings, null);
        }
    }

    // ---- D12 --------------------------------------------------------------------------------

    const string UmsSettings = "CN=Settings,CN=Connector for UMS (EXSRV1),CN=EXSRV1,CN=Servers,CN=Exchange Administrative Group (FYDIBOHF23SPDLT),CN=Administrative Groups,CN=First Organization,CN=Microsoft Exchange,CN=Services,CN=Configuration,DC=officemaster,DC=test";
    /// <summary>
    /// The container under EXSRV2 in which the failover receive connector is created and removed.
    /// </summary>
    const string Exsrv2Receive = "CN=SMTP Receive Connectors,CN=Protocols,CN=EXSRV2,CN=Servers,CN=Exchange Administrative Group (FYDIBOHF23SPDLT),CN=Administrative Groups,CN=First Organization,CN=Microsoft Exchange,CN=Services,CN=Configuration,DC=officemaster,DC=test";

    static bool Exists(string dn)
    {
        // True when the object at this DN can be opened.
        return new Fadsi2().OpenObject(dn);
    }

    /// <summary>Opens the connector's properties, presses Ctrl+F5 and runs the answer on the extended settings.</summary>
    static void Extended(ServerDialog d, string connector, Action<Form> answer)
    {
        // An exception thrown inside the answer would surface inside the dialog's code, so it is
        // stored and rethrown after the menu action returns.
        Exception failure = null;
        bool opened = false;
        Console.WhenOpen(f => f is UMSConnector, ums =>
        {
            // Armed before Ctrl+F5 is sent, because that key opens the extended settings form.
            Console.WhenOpen(f => f.GetType().Name == "UMSConnectorEx", ex =>
            {
                opened = true;
                try { answer(ex); }
                catch (Exception e) { failure = e; }
                finally { if (ex.Visible) ex.Close(); }
            });
            // OnKeyDown is protected, so it is invoked by reflection with Ctrl+F5 on the UMS form.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ums, new object[] { new KeyEventArgs(Keys.Control | Keys.F5) });
            // Confirms the UMS form once the extended form has closed.
            Console.Find<Button>(ums, "m_ok").PerformClick();
        });
        SelectConnector(d, connector);
        Menu(d, "idm_connector_properties");
        Assert.True(opened, "The extended settings did not open.");
        // The original exception stays attached as the inner exception.
        if (failure != null) throw new Exception("In the extended settings: " + failure.Message, failure);
    }

    /// <summary>
    /// Depth-first, each node before its children: for root A with child B and grandchild C the
    /// order is A, B, C.
    /// </summary>
    static IEnumerable<TreeNode> Descendants(TreeNodeCollection nodes)
    {
        foreach (TreeNode n in nodes)
        {
            yield return n;
            foreach (TreeNode c in Descendants(n.Nodes)) yield return c;
        }
    }

    /// <summary>Shows the tab page that holds the button, then clicks it.</summary>
    static void Press(Form form, string button)
    {
        Button b = Console.Find<Button>(form, button);
        // Every enclosing tab page is selected, including tabs nested inside other tabs.
        for (Control c = b; c != null; c = c.Parent)
            if (c is TabPage) ((TabControl)c.Parent).SelectedTab = (TabPage)c;
        Console.Pump(100);
        b.PerformClick();
    }

    /// <summary>Points at a failover server and clicks an entry of its context menu.</summary>
    static void ServerMenu(Form ex, ListViewItem server, string entry)
    {
        ListView chd = Console.Find<ListView>(ex, "m_chd");
        server.Selected = true;
        System.Drawing.Rectangle bounds = server.Bounds;
        // The cursor goes to the item's middle, as a right-click there would leave it.
        Cursor.Position = chd.PointToScreen(new System.Drawing.Point(bounds.X + 5, bounds.Y + bounds.Height / 2));
        // OnOpening sets the context menu entries' Enabled state for the selected server before
        // the entry is checked.
        Console.Invoke(Console.Field<ContextMenuStrip>(ex, "m_server_context_menu"), "OnOpening", new CancelEventArgs());
        ToolStripMenuItem item = Console.Field<ToolStripMenuItem>(ex, entry);
        Assert.True(item.Enabled, entry + " is disabled.");
        item.PerformClick();
    }

    [Fact]
    public void ExtendedConnectorSettings()
    {
        // Saved first so that finally can restore it after the failover list and attribute edits.
        string original = ReadSettings(UmsSettings);
        try
        {
            using (Console console = OpenConsole())
            {
                ServerDialog d = Servers(console);
                ClickServer(d, "EXSRV1");
                Extended(d, "Connector for UMS (EXSRV1)", ex =>
                {
                    // failover server picked in the directory browser
                    string browsed = "not opened";
                    // Any failure in the browser is stored as text and the browser closed, so the
                    // check after m_add reports it instead of leaving the dialog open.
                    Console.WhenOpen(f => f is ADsBrowser, browser =>
                    {
                        try
                        {
                            TreeView tree = Console.Find<TreeView>(browser, "m_tree");
                            TreeNodeCollection level = tree.Nodes;
                            TreeNode node = null;
                            // Each name is searched in the whole subtree of the current level;
                            // First throws if it is not found.
                            foreach (string name in new[] { "Exchange Administrative Group (FYDIBOHF23SPDLT)", "Servers", "EXSRV2" })
                            {
                                node = Descendants(level).First(n => n.Text == name);
                                // Expanded so that the next name can be found among its children.
                                node.Expand();
                                level = node.Nodes;
                            }
                            tree.SelectedNode = node;
                            Cursor.Position = tree.PointToScreen(new System.Drawing.Point(node.Bounds.X + 5, node.Bounds.Y + node.Bounds.Height / 2));
                            Console.Invoke(tree, "OnClick", EventArgs.Empty);
                            Press(browser, "m_open");
                            browsed = "opened";
                        }
                        catch (Exception e) { browsed = e.ToString(); browser.Close(); }
                    });
                    Press(ex, "m_add");
                    Assert.Equal("opened", browsed);
                    ListViewItem server = Console.Find<ListView>(ex, "m_chd").Items.Cast<ListViewItem>().Single();
                    Assert.Equal("EXSRV2", server.Text);
                    // The second column stays empty until a receive connector exists for the
                    // server.
                    Assert.Equal("", server.SubItems[1].Text);

                    // receive connector installed and removed through the native library
                    List<string> created = AnswerMessageBoxes(DialogResult.OK);
                    ServerMenu(ex, server, "m_create");
                    Console.Pump();
                    Assert.Equal(new[] { d.GetString("ids_conf") }, created);
                    Assert.Equal("Failover-localhost", server.SubItems[1].Text);
                    // Creating the receive connector both fills the second column and adds the
                    // object under EXSRV2.
                    Assert.True(Exists("CN=Failover-localhost," + Exsrv2Receive));
                    List<string> removed = AnswerMessageBoxes(DialogResult.OK);
                    ServerMenu(ex, server, "m_remove");
                    Console.Pump();
                    Assert.Equal(new[] { d.GetString("ids_conf") }, removed);
                    Assert.Equal("", server.SubItems[1].Text);
                    Assert.False(Exists("CN=Failover-localhost," + Exsrv2Receive));

                    // raw attribute editor: written at once
                    ComboBox attr = Console.Find<ComboBox>(ex, "m_attr_combo");
                    // Selecting DEL shows its current value, 20.
                    attr.SelectedItem = "DEL";
                    Assert.Equal("20", Console.Find<TextBox>(ex, "m_value").Text);
                    Console.Find<TextBox>(ex, "m_value").Text = "25";
                    // The new value is in the directory right after Set, before the form is
                    // confirmed.
                    Press(ex, "m_set");
                    Assert.Contains("##DEL=25##", ReadSettings(UmsSettings));
                    // a user/global attribute is refused; an unknown name is written and listed
                    List<string> refused = AnswerMessageBoxes(DialogResult.OK);
                    attr.Text = "SID";
                    Console.Find<TextBox>(ex, "m_value").Text = "i14";
                    Press(ex, "m_set");
                    Assert.Equal(new[] { d.GetString("ids_error") }, refused);
                    Assert.DoesNotContain("SID=", ReadSettings(UmsSettings));
                    attr.Text = "I14";
                    Console.Find<TextBox>(ex, "m_value").Text = "1";
                    Press(ex, "m_set");
                    Assert.EndsWith("##I14=1", ReadSettings(UmsSettings));
                    Assert.Contains("I14", attr.Items.Cast<string>());
                    Press(ex, "m_ok");
                });
                Console.Pump();
                // the failover list is saved with the connector
                Assert.Contains("CHD=EXSRV2", ReadSettings(UmsSettings).Split(new[] { "##" }, StringSplitOptions.None));
                Assert.Empty(console.Host.Errors);
            }
        }
        finally
        {
            WriteSettings(UmsSettings, original);
            // Deletes the receive connector if a failed run left it behind.
            if (Exists("CN=Failover-localhost," + Exsrv2Receive)) Ldap("ldapdelete", null, "CN=Failover-localhost," + Exsrv2Receive);
        }
    }
}
