/*
 * Opens the connector property dialogs from the server view as a user does and checks what they
 * save. The snap-in assembly is installed for every test and uninstalled afterwards.
 * OnSeededConnector saves a connector's serviceBindingInformation and routingList and writes them
 * back afterwards. Open records a mouse position on the connector's row and calls the view's
 * properties handler through reflection. When, AnswerMessage and the Pick helpers start timers
 * that answer each window once visible, so they must start before the press that opens it. Saved
 * values are read back through Setting, routingList or the connector file, then from the reopened
 * dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.ManagementConsole.OfficeMaster;
using Microsoft.ManagementConsole.OfficeMaster.Core;
using Xunit;

/// <summary>
/// D7-D11: the connector dialogs opened from the server view on the seeded connectors of EXSRV2
/// (and a connector file for BCS), edited through their pickers and address space editor, saved,
/// and read back from the directory or the file and from the dialog opened again.
/// </summary>
public class ConnectorTests : IDisposable
{
    /// <summary>
    /// The file name of the snap-in's assembly is what installutil gets, and its folder is the
    /// working directory of both runs.
    /// </summary>
    private static readonly string Assembly = typeof(OfficeMasterSnapIn).Assembly.Location;
    private const string InstallUtil = "/usr/lib/mono/4.5/installutil.exe ";
    private const string Printer = "OfficeMasterPrinter";
    /// <summary>
    /// Static fields initialise in textual order, so Admin must come before Domain and the DNs
    /// built from its configuration context.
    /// </summary>
    private static readonly Fadsi2 Admin = AdminConnection();
    /// <summary>
    /// Used as the DN suffix of Dave's entry, so it holds the domain's distinguished name. The UMS
    /// check also expects the trust browser's picked path to equal it.
    /// </summary>
    private static readonly string Domain = Admin.GetCurrentDomain();
    private static readonly string ServersDn = "CN=Servers,CN=Exchange Administrative Group (FYDIBOHF23SPDLT),CN=Administrative Groups,CN=First Organization,CN=Microsoft Exchange,CN=Services," + Admin.GetConfigurationContext();
    private static readonly string Connections = "CN=Connections,CN=Exchange Routing Group (DWBGZMFD01QNBJR),CN=Routing Groups,CN=Exchange Administrative Group (FYDIBOHF23SPDLT),CN=Administrative Groups,CN=First Organization,CN=Microsoft Exchange,CN=Services," + Admin.GetConfigurationContext();
    /// <summary>
    /// The DN the directory picker stores in POM when Dave Dawson is chosen.
    /// </summary>
    private static readonly string Dave = "CN=Dave Dawson,OU=Support,OU=OfficeMaster," + Domain;

    public ConnectorTests()
    {
        // xUnit makes a new instance per test, so the assembly is installed before every test and
        // uninstalled after it by Dispose with /u.
        StandaloneSnapInTests.Run("mono", InstallUtil + Path.GetFileName(Assembly), Path.GetDirectoryName(Assembly));
    }

    public void Dispose()
    {
        StandaloneSnapInTests.Run("mono", InstallUtil + "/u " + Path.GetFileName(Assembly), Path.GetDirectoryName(Assembly));
    }

    private static Fadsi2 AdminConnection()
    {
        var admin = new Fadsi2();
        admin.SetCredentials("Administrator@officemaster.test", "OfficeMaster-Adm1n");
        return admin;
    }

    private static string[] Read(string dn, string attribute)
    {
        // Every read and write opens its own admin connection and fails at once if the object
        // cannot be opened.
        var entry = AdminConnection();
        Assert.True(entry.OpenObject(dn));
        return entry.GetMultiValueAttributes(attribute);
    }

    private static void Write(string dn, string attribute, string[] values)
    {
        var entry = AdminConnection();
        Assert.True(entry.OpenObject(dn));
        // The write is asserted, so a failed restore in OnSeededConnector fails the test instead
        // of silently leaving the seed changed.
        Assert.True(entry.SetMultiValueAttributes(attribute, values));
    }

    /// <summary>The Settings object of a seeded connector ("Connector for FAX (EXSRV2)" lives under EXSRV2).</summary>
    private static string SettingsOf(string connector)
    {
        // The server is the text inside the parentheses. For "Connector for SMS (EXSRV1)",
        // Substring gives "EXSRV1)" and TrimEnd leaves "EXSRV1".
        string server = connector.Substring(connector.IndexOf('(') + 1).TrimEnd(')');
        return "CN=Settings,CN=" + connector + ",CN=" + server + "," + ServersDn;
    }

    /// <summary>A value of the product's KEY=value chain on a connector's Settings object.</summary>
    private static string Setting(string connector, string key)
    {
        // The attribute may hold several values; joining them with ## makes one chain, which is
        // then split into KEY=value parts.
        string chain = string.Join("##", Read(SettingsOf(connector), "serviceBindingInformation"));
        // Substring(4) drops a three-letter key and its '='. Every key read here (POM, PRI, PRO,
        // USD, COC, BAG) has three letters, e.g. "COC=+43" gives "+43". A key that is absent
        // yields null.
        return chain.Split(new[] { "##" }, StringSplitOptions.None).Where(p => p.StartsWith(key + "=")).Select(p => p.Substring(4)).FirstOrDefault();
    }

    /// <summary>Runs the job on a seeded directory connector and puts its settings back afterwards.</summary>
    private static void OnSeededConnector(string connector, Action<ServerDialog> job)
    {
        // The gateway is the connector's own entry under the routing group's Connections
        // container, which keeps its address spaces in routingList.
        string settings = SettingsOf(connector), gateway = "CN=" + connector + "," + Connections;
        // Both attributes are captured before the console opens, so the finally block can put back
        // exactly what was seeded even when the job throws.
        string[] saved = Read(settings, "serviceBindingInformation"), routing = Read(gateway, "routingList");
        try
        {
            using (var console = new Console(StandaloneSnapInTests.TwoTenants(true)))
            {
                // Uses the same server derivation as SettingsOf, so the view opens on the server
                // that owns the connector.
                job(Servers(console, connector.Substring(connector.IndexOf('(') + 1).TrimEnd(')')));
                // Any error the host recorded during the job fails the run before the console is
                // disposed.
                Assert.Empty(console.Host.Errors);
            }
        }
        finally
        {
            Write(settings, "serviceBindingInformation", saved);
            Write(gateway, "routingList", routing);
        }
    }

    /// <summary>The server view under the logon domain, with the server chosen in its list.</summary>
    private static ServerDialog Servers(Console console, string server)
    {
        // Environment.UserDomainName serves as the tenant node's name; the cast holds only when
        // that node shows the directory server view.
        return (ServerDialog)Servers(console, Environment.UserDomainName, server);
    }

    internal static UserControl Servers(Console console, string tenant, string server)
    {
        console.Host.SelectNode(new[] { "OfficeMaster", tenant, "Servers" });
        Console.Pump();
        var dialog = (UserControl)console.Host.ResultControl;
        ListView servers = Console.Find<ListView>(dialog, "m_server_list");
        // Selects the named server and deselects every other row, so exactly one server is current
        // when the click is raised.
        foreach (ListViewItem item in servers.Items) item.Selected = item.Text == server;
        // The click is raised after selecting, so the view reacts to the new selection as it would
        // to a user's click.
        Console.Click(servers);
        Console.Pump();
        return dialog;
    }

    /// <summary>Selects the connector in the server view and opens its properties as the context menu does.</summary>
    private static void Open<T>(UserControl dialog, string connector, Action<T> edit) where T : Form
    {
        ListView list = Console.Find<ListView>(dialog, "m_connector_list");
        foreach (ListViewItem item in list.Items) item.Selected = item.Text == connector;
        // Fails unless exactly one row carries the connector's name.
        Assert.Single(list.SelectedItems);
        // the view takes the row under the last click it recorded: the user's click on this row
        System.Drawing.Rectangle row = list.SelectedItems[0].Bounds;
        // The stored point is 5 pixels in from the row's left edge and halfway down, in screen
        // coordinates. A row at X 0, Y 40, height 16 gives the client point (5, 48) before
        // PointToScreen.
        dialog.GetType().GetField("m_current_mouseProsition", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dialog, list.PointToScreen(new System.Drawing.Point(row.X + 5, row.Y + row.Height / 2)));
        Exception failed = null;
        bool done = false;
        When<T>(form =>
        {
            // done is set only when edit returns, so Assert.True(done) catches a dialog that never
            // opened or an edit that never finished.
            try { edit(form); done = true; }
            catch (Exception e) { failed = e; foreach (Form open in Application.OpenForms.Cast<Form>().Reverse().ToArray()) if (open != form && open.Modal) open.Close(); form.Close(); }
        });
        // The handler is called with a null sender and empty arguments, the way a context menu
        // click would reach it.
        dialog.GetType().GetMethod("OnConnectorProperties", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { null, EventArgs.Empty });
        // Wraps the captured failure with the dialog's type name, so the message tells which
        // dialog it happened in.
        if (failed != null) throw new Exception("in " + typeof(T).Name, failed);
        Assert.True(done);
    }

    /// <summary>Runs the answer on the visible dialog of type T as soon as it is open.</summary>
    private static void When<T>(Action<T> answer) where T : Form
    {
        // A Windows Forms timer ticks from the UI thread's message loop, so it also fires while a
        // modal window is open.
        var timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            // Only a visible form counts, so a form created but not yet shown is not answered
            // early.
            T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
            if (form == null) return;
            // Stopped and disposed before answer runs, because answer may open further windows and
            // pump, and a running timer would answer the same form again.
            timer.Stop();
            timer.Dispose();
            answer(form);
        };
        timer.Start();
    }

    /// <summary>Clicks a button of the form, bringing its tab to the front first as a user does.</summary>
    private static void Press(Form form, string button)
    {
        Button pressed = Console.Field<Button>(form, button);
        // Walks every ancestor and brings each enclosing tab page to the front, so a button on a
        // nested tab is shown before it is clicked.
        for (Control c = pressed.Parent; c != null; c = c.Parent)
            if (c is TabPage) ((TabControl)c.Parent).SelectedTab = (TabPage)c;
        pressed.PerformClick();
        Console.Pump(100);
    }

    private static void PressItem(Form form, string item)
    {
        // Tool strip items need no tab handling and are clicked directly.
        Console.Field<ToolStripItem>(form, item).PerformClick();
    }

    /// <summary>
    /// On the search domain page listing the trust partner.example before the directory's domain:
    /// the trust moved below the domain stays the one that can be removed.
    /// </summary>
    private static void TrustMovedBelowTheDomainStaysRemovable(Form connector)
    {
        // The search domain list lives on m_tab_5, which is brought to the front before its
        // buttons are used.
        Console.Field<TabControl>(connector, "m_tab").SelectedTab = Console.Field<TabPage>(connector, "m_tab_5");
        Console.Pump(100);
        ListView domains = Console.Field<ListView>(connector, "m_usd_list");
        Assert.Equal("partner.example", domains.Items[0].Text);
        // After m_resolution_dn, the directory's domain must come first and the trust second.
        PressItem(connector, "m_resolution_dn");
        Assert.Equal(new[] { "officemaster.test", "partner.example" }, domains.Items.Cast<ListViewItem>().Select(d => d.Text));
        Assert.True(Console.Field<ToolStripButton>(connector, "m_remove_domain").Enabled);
        domains.Items[0].Selected = true;
        // With the directory's domain selected, remove turns off: the domain itself cannot be
        // removed, while the trust moved below it can.
        Assert.False(Console.Field<ToolStripButton>(connector, "m_remove_domain").Enabled);
    }

    [Fact]
    public void UmsConnectorFindsTheComponentsOfItsMessagingServer()
    {
        // Both results are set inside the nested answers and checked only after the connector
        // dialog has closed.
        string server = null;
        string[] found = null;
        OnSeededConnector("Connector for UMS (EXSRV1)", servers =>
        {
            Open<UMSConnector>(servers, "Connector for UMS (EXSRV1)", ums =>
            {
                When<ADsBrowser>(browser =>
                {
                    // On the third page, the server box is expected to be filled with the
                    // connector's messaging server, localhost here.
                    Console.Field<TabControl>(browser, "m_tabpages").SelectedIndex = 2;
                    server = Console.Field<TextBox>(browser, "m_servername").Text;
                    // The login answer is registered before the find button, which asks for
                    // credentials.
                    When<WindowsLoginDialog>(login =>
                    {
                        Console.Field<TextBox>(login, "m_username").Text = "fmsrvadmin";
                        Console.Field<TextBox>(login, "m_password").Text = "Fmsrv-Pa55word";
                        Press(login, "m_ok");
                    });
                    Console.Click(Console.Field<Button>(browser, "m_fmsrv_find"));
                    found = Console.Field<ListView>(browser, "m_component_list").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                    // Cancel closes the picker with nothing chosen; OnSeededConnector restores the
                    // settings anyway.
                    Press(browser, "m_cancel");
                });
                Press(ums, "m_brs_pom");
                Press(ums, "m_cancel");
            });
        });
        Assert.Equal("localhost", server);
        Assert.Contains("msxbcs-localhost", found);

        // Under the administrative groups there is no find page, so the component page comes
        // second: Open returns the component picked there.
        When<ADsBrowser>(browser =>
        {
            Console.Field<TabControl>(browser, "m_tabpages").SelectedIndex = 1;
            // Cached credentials are turned off, and the login answer registered next supplies the
            // account.
            Console.Field<CheckBox>(browser, "m_use_cached_credentials").Checked = false;
            When<WindowsLoginDialog>(login =>
            {
                Console.Field<TextBox>(login, "m_username").Text = "fmsrvadmin";
                Console.Field<TextBox>(login, "m_password").Text = "Fmsrv-Pa55word";
                Press(login, "m_ok");
            });
            Console.Click(Console.Field<Button>(browser, "m_fmsrv_find"));
            ListView components = Console.Field<ListView>(browser, "m_component_list");
            components.Items.Cast<ListViewItem>().First(i => i.Text == "msxbcs-localhost").Selected = true;
            Console.Click(components);
            Press(browser, "m_open");
        });
        // This picker is built directly, outside the console. The answer registered above runs
        // once ShowDialog shows it, and GetObjectPath returns the component chosen there.
        using (var browser = new ADsBrowser())
        {
            browser.EnableComponentFinder("localhost");
            browser.InitBrowser(ADRootType.rootAdmGroups, "(objectClass=msExchAdminGroup)", "", "");
            browser.ShowDialog();
            Assert.Equal("msxbcs-localhost", browser.GetObjectPath());
        }
    }

    /// <summary>Answers the directory picker: finds the name and opens the first hit.</summary>
    private static void PickInDirectory(string name)
    {
        When<ADsBrowser>(browser =>
        {
            // Page 1 holds the name search. The first hit is taken, so the name must come first
            // among the hits.
            Console.Field<TabControl>(browser, "m_tabpages").SelectedIndex = 1;
            Console.Field<TextBox>(browser, "m_name").Text = name;
            Press(browser, "m_find_button");
            ListView hits = Console.Field<ListView>(browser, "m_result_list");
            hits.Items[0].Selected = true;
            Console.Click(hits);
            Press(browser, "m_open");
        });
    }

    /// <summary>
    /// Answers the printer picker: Browse, then the printer window's first printer (the only one
    /// CUPS lists) is clicked while the window holds this thread; chooses a tray by its name.
    /// </summary>
    private static void PickPrinter(string tray)
    {
        When<AdvPrinterBrowser>(browser =>
        {
            // Started before Browse, since the printer window holds this thread. The shell waits
            // up to 60 seconds for a visible xmessage window, then clicks 10 pixels in from its
            // left edge and 10 up from its bottom.
            System.Diagnostics.Process.Start("sh", "-c 'w=$(timeout 60 xdotool search --sync --onlyvisible --classname xmessage | head -1); eval $(xdotool getwindowgeometry --shell $w); xdotool mousemove --window $w 10 $((HEIGHT - 10)) click 1'");
            Press(browser, "m_browse");
            Assert.Equal(Printer, Console.Field<TextBox>(browser, "m_printer_path").Text);
            ComboBox trays = Console.Field<ComboBox>(browser, "m_tray");
            // Single fails unless exactly one tray carries that text.
            trays.SelectedItem = trays.Items.Cast<PrinterItemData>().Single(t => t.Text == tray);
            Press(browser, "m_ok");
        });
    }

    /// <summary>Answers the address space editor with an address and a cost.</summary>
    private static void EnterAddressSpace(string address, int cost)
    {
        When<AddrSpaceEdit>(edit =>
        {
            Console.Field<TextBox>(edit, "m_address").Text = address;
            Console.Field<NumericUpDown>(edit, "m_cost").Value = cost;
            Press(edit, "m_ok");
        });
    }

    private static string Shown(Control combo)
    {
        // Shown reads the display text of the current choice; the cast fails on any control that
        // is not a SnapInCombobox.
        var box = (fenrilin.SnapInCombobox)combo;
        return box.GetItem(box.GetCurSel()).DisplayText;
    }

    [Fact]
    public void FaxConnectorPickersAndAddressSpaceSaved()
    {
        OnSeededConnector("Connector for FAX (EXSRV2)", servers =>
        {
            Open<FaxConnector>(servers, "Connector for FAX (EXSRV2)", fax =>
            {
                // Each answer is registered before the press that opens its window: the directory
                // picker for m_brs_pom, the printer picker for m_brs_pri, the editor for
                // m_space_add.
                PickInDirectory("Dave Dawson");
                Press(fax, "m_brs_pom");
                PickPrinter("Manual Feed");
                Press(fax, "m_brs_pri");
                EnterAddressSpace("+4930*", 2);
                PressItem(fax, "m_space_add");
                Press(fax, "m_ok");
            });
            // POM holds the DN of the picked entry, while the reopened dialog shows its name.
            Assert.Equal(Dave, Setting("Connector for FAX (EXSRV2)", "POM"));
            Assert.Equal(Printer + "//257", Setting("Connector for FAX (EXSRV2)", "PRI"));
            // Entries have the form type:address;cost. Ordering by length puts the seeded
            // "FAX:*;1" (7 characters) before the new "FAX:+4930*;2" (12).
            Assert.Equal(new[] { "FAX:*;1", "FAX:+4930*;2" }, Read("CN=Connector for FAX (EXSRV2)," + Connections, "routingList").OrderBy(v => v.Length));

            Open<FaxConnector>(servers, "Connector for FAX (EXSRV2)", fax =>
            {
                Assert.Equal("Dave Dawson", Shown(Console.Field<Control>(fax, "m_pom")));
                Assert.Equal(Printer + "//257", Shown(Console.Field<Control>(fax, "m_pri")));
                Assert.Equal(2, Console.Field<ListView>(fax, "m_space_list").Items.Count);
                Press(fax, "m_cancel");
            });
        });
    }

    /// <summary>Answers the printer picker: types the printer and chooses a media type by its name.</summary>
    private static void PickPrinterMedia(string media)
    {
        When<AdvPrinterBrowser>(browser =>
        {
            Console.Field<TextBox>(browser, "m_printer_path").Text = Printer;
            // Raising OnLeave does what leaving the box after typing does, before the media types
            // are read.
            Console.Invoke(Console.Field<TextBox>(browser, "m_printer_path"), "OnLeave", EventArgs.Empty);
            ComboBox types = Console.Field<ComboBox>(browser, "m_media_type");
            types.SelectedItem = types.Items.Cast<PrinterItemData>().Single(t => t.Text == media);
            Press(browser, "m_ok");
        });
    }

    /// <summary>Answers the next message box (OK unless told) and hands back its caption.</summary>
    private static Func<string> AnswerMessage(DialogResult answer = DialogResult.OK)
    {
        string caption = null;
        var timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            // Only a visible form whose type name contains MessageBox is taken, so other open
            // dialogs are left alone.
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name.Contains("MessageBox"));
            if (box == null) return;
            timer.Stop();
            caption = box.Text;
            // Setting DialogResult on a modal form closes it with that result; the caption is
            // saved first.
            box.DialogResult = answer;
        };
        timer.Start();
        // The caption stays null until the box has shown, so the function is called only after the
        // press that brings it up.
        return () => caption;
    }

    private static string Resource(string name)
    {
        // Reading the snap-in's own resources ties the checks to the text the dialogs use, not to
        // a copy of it.
        return new System.Resources.ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Properties.Resources", typeof(OfficeMasterSnapIn).Assembly).GetString(name);
    }

    [Fact]
    public void UmsConnectorPickersSearchDomainAndAddressSpaceSaved()
    {
        OnSeededConnector("Connector for UMS (EXSRV2)", servers =>
        {
            Open<UMSConnector>(servers, "Connector for UMS (EXSRV2)", ums =>
            {
                PickInDirectory("Dave Dawson");
                Press(ums, "m_brs_pom");
                PickPrinterMedia("Glossy Paper");
                Press(ums, "m_brs_pro");
                EnterAddressSpace("+4940*", 3);
                PressItem(ums, "m_space_add");
                // the trust browser offers the forest's domain, which the search list already holds
                string picked = null;
                When<ADSDomainTrustBrowser>(browser =>
                {
                    TreeView tree = Console.Field<TreeView>(browser, "m_tree");
                    // Waits up to 300 rounds for the tree's first node to get children, then picks
                    // its first child.
                    for (int i = 0; i < 300 && tree.Nodes[0].Nodes.Count == 0; i++) Console.Pump(100);
                    tree.SelectedNode = tree.Nodes[0].Nodes[0];
                    picked = browser.SelectedPath;
                    Press(browser, "m_ok");
                });
                PressItem(ums, "m_add_domain");
                ListView domains = Console.Field<ListView>(ums, "m_usd_list");
                // Single asserts the forest's domain appears once: adding a domain already listed
                // must not duplicate it.
                ListViewItem domain = domains.Items.Cast<ListViewItem>().Single(d => d.Text == "officemaster.test");
                Assert.Equal(Domain, picked);
                Assert.True(domain.Checked);
                Press(ums, "m_ok");
            });
            string connector = "Connector for UMS (EXSRV2)";
            Assert.Equal(Dave, Setting(connector, "POM"));
            // The media choice is saved as the printer name followed by further //-separated
            // parts, and the reopened dialog must show the same string.
            Assert.Equal(Printer + "//0//260", Setting(connector, "PRO"));
            Assert.Equal("~E", Setting(connector, "USD"));
            Assert.Contains("FAX:+4940*;3", Read("CN=" + connector + "," + Connections, "routingList"));

            Open<UMSConnector>(servers, connector, ums =>
            {
                Assert.Equal("Dave Dawson", Shown(Console.Field<Control>(ums, "m_pom")));
                Assert.Equal(Printer + "//0//260", Shown(Console.Field<Control>(ums, "m_pro")));
                Assert.True(Console.Field<ListView>(ums, "m_usd_list").Items.Cast<ListViewItem>().Single(d => d.Text == "officemaster.test").Checked);
                Press(ums, "m_cancel");
            });

            // a trust moved below the directory's domain stays the one that can be removed
            Write(SettingsOf(connector), "serviceBindingInformation", Read(SettingsOf(connector), "serviceBindingInformation")
                .Select(v => System.Text.RegularExpressions.Regex.Replace(v, "(^|##)USD=[^#]*", "$1USD=DC=partner,DC=example;" + Domain)).ToArray());
            // The Write above rewrites each value's USD part. The regex keeps the start or the ##
            // before USD and replaces everything up to the next '#', so "A=x##USD=~E##B=y" becomes
            // "A=x##USD=DC=partner,DC=example;" plus Domain plus "##B=y". The trust now comes
            // before the domain.
            Open<UMSConnector>(servers, connector, ums =>
            {
                TrustMovedBelowTheDomainStaysRemovable(ums);
                Press(ums, "m_cancel");
            });
        });
    }

    /// <summary>
    /// The rules the address space and search domain editing rests on: the editor refuses an empty
    /// address and stays open, a connector refuses an address space it already has, and the UMS
    /// connector saves nothing while no search domain is ticked.
    /// </summary>
    [Fact]
    public void RefusedAddressSpacesAndEmptySearchList()
    {
        OnSeededConnector("Connector for FAX (EXSRV2)", servers =>
        {
            Open<FaxConnector>(servers, "Connector for FAX (EXSRV2)", fax =>
            {
                // Set inside the editor's answer while the editor is still open, and checked after
                // it has closed.
                bool stayedOpen = false;
                Func<string> refused = null;
                When<AddrSpaceEdit>(edit =>
                {
                    Console.Field<TextBox>(edit, "m_address").Text = "";
                    // Registered before OK, so the refusal's message box is answered and its
                    // caption kept for the check below.
                    refused = AnswerMessage();
                    Press(edit, "m_ok");
                    Console.Pump();
                    stayedOpen = edit.Visible;
                    Press(edit, "m_cancel");
                });
                // Opens the editor whose answer is registered above; it leaves only through
                // Cancel.
                PressItem(fax, "m_space_add");
                Assert.True(stayedOpen);
                Assert.Equal(Resource("ids_addr_space"), refused());

                // "*" is already the seeded address space, so adding it again is refused and the
                // list keeps one entry.
                EnterAddressSpace("*", 1);
                Func<string> duplicate = AnswerMessage();
                PressItem(fax, "m_space_add");
                Console.Pump();
                Assert.Equal(Resource("ids_addr_space"), duplicate());
                Assert.Single(Console.Field<ListView>(fax, "m_space_list").Items);
                Press(fax, "m_ok");
            });
            // OK after both refusals must leave routingList exactly as seeded.
            Assert.Equal(new[] { "FAX:*;1" }, Read("CN=Connector for FAX (EXSRV2)," + Connections, "routingList"));
        });
        OnSeededConnector("Connector for UMS (EXSRV2)", servers =>
        {
            Open<UMSConnector>(servers, "Connector for UMS (EXSRV2)", ums =>
            {
                EnterAddressSpace("+4950*", 1);
                PressItem(ums, "m_space_add");
                // Unticks every search domain, the case in which the UMS connector must refuse to
                // save.
                foreach (ListViewItem domain in Console.Field<ListView>(ums, "m_usd_list").Items) domain.Checked = false;
                Func<string> warning = AnswerMessage();
                Press(ums, "m_apply");
                Console.Pump();
                Assert.Equal(Resource("ids_usd_warning"), warning());
                // The refusal brings the search domain page to the front.
                Assert.Equal("m_tab_5", Console.Field<TabControl>(ums, "m_tab").SelectedTab.Name);
                Press(ums, "m_cancel");
            });
            // Cancel after the refused Apply keeps the new address space out of the directory.
            Assert.DoesNotContain("FAX:+4950*;1", Read("CN=Connector for UMS (EXSRV2)," + Connections, "routingList"));
        });
    }

    /// <summary>Types into a settings box and leaves it, as a user does.</summary>
    private static void Type(Form form, string box, string text)
    {
        // The settings box holds an inner text box named m_inplaceedit, and the text goes there.
        TextBox edit = Console.Find<TextBox>(Console.Field<Control>(form, box), "m_inplaceedit");
        edit.Text = text;
        // Raising OnLostFocus makes the box take the text the way leaving it does.
        Console.Invoke(edit, "OnLostFocus", EventArgs.Empty);
    }

    [Fact]
    public void SmsConnectorSettingsPickerAndAddressSpaceSaved()
    {
        const string connector = "Connector for SMS (EXSRV1)";
        OnSeededConnector(connector, servers =>
        {
            Open<SMSConnector>(servers, connector, sms =>
            {
                PickInDirectory("Dave Dawson");
                Press(sms, "m_brs_pom");
                // The country code is typed rather than picked, and it must read back unchanged as
                // "+43".
                Type(sms, "m_coc", "+43");
                EnterAddressSpace("+43*", 4);
                PressItem(sms, "m_space_add");
                Press(sms, "m_ok");
            });
            Assert.Equal(Dave, Setting(connector, "POM"));
            Assert.Equal("+43", Setting(connector, "COC"));
            // Length order puts "SMS:*;1" before "SMS:+43*;4".
            Assert.Equal(new[] { "SMS:*;1", "SMS:+43*;4" }, Read("CN=" + connector + "," + Connections, "routingList").OrderBy(v => v.Length));

            Open<SMSConnector>(servers, connector, sms =>
            {
                Assert.Equal("Dave Dawson", Shown(Console.Field<Control>(sms, "m_pom")));
                Assert.Equal("+43", Shown(Console.Field<Control>(sms, "m_coc")));
                Press(sms, "m_cancel");
            });
        });
    }

    [Fact]
    public void VoiceConnectorSettingsAndAddressSpacesSaved()
    {
        const string connector = "Connector for Voice (EXSRV1)";
        OnSeededConnector(connector, servers =>
        {
            Open<VoiceConnector>(servers, connector, voice =>
            {
                Type(voice, "m_bag", "VOICE-");
                ListView spaces = Console.Field<ListView>(voice, "m_space_list");
                // Selects only the +49* row, which the editor answer registered next changes to
                // cost 5.
                foreach (ListViewItem space in spaces.Items) space.Selected = space.SubItems[1].Text == "+49*";
                EnterAddressSpace("+49*", 5);
                PressItem(voice, "m_space_mod");
                foreach (ListViewItem space in spaces.Items) space.Selected = space.SubItems[1].Text == "*";
                // Yes confirms removing the "*" space, and the asked caption must equal the
                // address space resource.
                Func<string> asked = AnswerMessage(DialogResult.Yes);
                PressItem(voice, "m_space_remove");
                Assert.Equal(Resource("ids_addr_space"), asked());
                Press(voice, "m_ok");
            });
            Assert.Equal("VOICE-", Setting(connector, "BAG"));
            // Only the modified space remains, under type VOX with its new cost.
            Assert.Equal(new[] { "VOX:+49*;5" }, Read("CN=" + connector + "," + Connections, "routingList"));

            Open<VoiceConnector>(servers, connector, voice =>
            {
                Assert.Equal("VOICE-", Shown(Console.Field<Control>(voice, "m_bag")));
                // The third column holds the cost.
                Assert.Equal("5", Console.Field<ListView>(voice, "m_space_list").Items[0].SubItems[2].Text);
                Press(voice, "m_cancel");
            });
        });
    }

    [Fact]
    public void BcsConnectorFileSettingsSaved()
    {
        const string bcs = "Connector for BCS (i14b)";
        string folder = Path.Combine(Path.GetTempPath(), "i14b-" + Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        string file = Path.Combine(folder, "connector.cfg");
        // In USD, the chapter's GatewaynodeData chain lists the partner trust before the
        // directory's domain, which TrustMovedBelowTheDomainStaysRemovable needs on reopening.
        // Lines end in CRLF.
        File.WriteAllText(file, "[" + bcs + "]\r\nType=Gatewaynode\r\nConn=" + bcs + "\r\nGatewaynodeData=MSX=i14b-BCSSRV##LOC=i14b-LOC##VER=7100##COC=+49##USD=DC=partner,DC=example;" + Domain + "\r\n");
        // Registers the file under the server name i14b-BCSSRV, the server then chosen in the
        // view; the finally block removes the registration and the folder even on failure.
        Assert.True(new LocalConfig().AddConnectorToReg(file, "i14b-BCSSRV", bcs));
        try
        {
            using (var console = new Console(StandaloneSnapInTests.TwoTenants(true)))
            {
                ServerDialog servers = Servers(console, "i14b-BCSSRV");
                Open<BCSConnector>(servers, bcs, dialog =>
                {
                    PickInDirectory("Dave Dawson");
                    Press(dialog, "m_brs_pom");
                    PickPrinter("Envelope Feed");
                    Press(dialog, "m_brs_pri");
                    When<AddrSpaceEdit>(edit =>
                    {
                        Console.Field<TextBox>(edit, "m_address").Text = "bcs.i14b.test";
                        // a new SMTP address space starts as the default domain of all three types
                        Assert.True(Console.Field<CheckBox>(edit, "m_srs_fax").Checked);
                        // Only fax stays ticked, so SRS below keeps the address in its first slot
                        // and ~E in the other two.
                        Console.Field<CheckBox>(edit, "m_srs_sms").Checked = false;
                        Console.Field<CheckBox>(edit, "m_srs_voice").Checked = false;
                        Press(edit, "m_ok");
                    });
                    PressItem(dialog, "m_space_add");
                    Press(dialog, "m_ok");
                });
                var saved = new ConfigurationPath(file);
                saved.OpenChapter(bcs);
                Assert.Equal(Dave, saved.GetPrirozaAttribute("POM"));
                Assert.Equal(Printer + "//258", saved.GetPrirozaAttribute("PRI"));
                Assert.Equal("bcs.i14b.test", saved.GetPrirozaAttribute("TDM"));
                Assert.Equal("bcs.i14b.test;~E;~E", saved.GetPrirozaAttribute("SRS"));
                // The MSX value written into the file survives the save.
                Assert.Equal("i14b-BCSSRV", saved.GetPrirozaAttribute("MSX"));

                Open<BCSConnector>(servers, bcs, dialog =>
                {
                    Assert.Equal("Dave Dawson", Shown(Console.Field<Control>(dialog, "m_pom")));
                    Assert.Equal(Printer + "//258", Shown(Console.Field<Control>(dialog, "m_pri")));
                    Assert.Equal("bcs.i14b.test", Console.Field<ListView>(dialog, "m_tdm_list").Items[0].SubItems[1].Text);
                    TrustMovedBelowTheDomainStaysRemovable(dialog);
                    Press(dialog, "m_cancel");
                });
                Assert.Empty(console.Host.Errors);
            }
        }
        finally
        {
            new LocalConfig().RemoveConnectorFromReg(file, bcs);
            Directory.Delete(folder, true);
        }
    }

    /// <summary>
    /// D11 against the cloud tenant: the tenant's connector file opens from the cloud tenant's
    /// server view after sign-in, and "get tenant id" fetches the id the file keeps.
    /// </summary>
    [Fact]
    public void BcsConnectorOfTheCloudTenantGetsTheTenantId()
    {
        const string bcs = "Connector for BCS (i14b cloud)";
        string folder = Path.Combine(Path.GetTempPath(), "i14b-" + Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        string file = Path.Combine(folder, "connector.cfg"), tenant = Path.Combine(folder, "tenant.json");
        File.WriteAllText(file, "[" + bcs + "]\r\nType=Gatewaynode\r\nConn=" + bcs + "\r\nGatewaynodeData=MSX=i14b-CLOUDSRV##LOC=i14b-LOC##VER=7100##MAU=1##TID=~E##USD=~E\r\n");
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tenant.json"), tenant);
        // Process-wide, so the finally block clears it.
        Environment.SetEnvironmentVariable("O365_TENANT_FILE", tenant);
        var config = new Configuration { ShowLogonDomainAsDefault = false, HideInitialConfigurationMessage = true };
        // The tenant entry names the connector file and its chapter, and carries no password;
        // SignInWindowAnswer supplies it at sign-in.
        config.UserListTennants.Add(new MMCUserListItem { Type = MMCUserEntryType.MMCUserEntryTypeO365, DisplayName = "i14b-Cloud", UniqueId = "22222222-0000-0000-0000-0000000014b0", O365_Username = "admin@omtest.onmicrosoft.com", O365_Connector = file, O365_ConnectorName = bcs });
        try
        {
            // The console is created first and the answer second, so the answer is disposed before
            // the console.
            using (var console = new Console(config))
            using (new SignInWindowAnswer("Cloud-Pa55word"))
            {
                console.Host.SelectNode("OfficeMaster", "i14b-Cloud", "Sign-in");
                Console.Pump();
                Console.Find<Button>(console.Host.ResultControl, "m_authenticate").PerformClick();
                Console.Pump(1000);
                UserControl servers = Servers(console, "i14b-Cloud", "i14b-CLOUDSRV");
                // A cloud tenant's server view is an O365ServerDialog rather than the directory's
                // ServerDialog, which is why this Servers returns UserControl.
                Assert.IsType<O365ServerDialog>(servers);
                Open<BCSConnector>(servers, bcs, dialog =>
                {
                    // the postmaster comes from the tenant's mailboxes
                    When<MailboxBrowser>(browser =>
                    {
                        Console.Field<TextBox>(browser, "m_find_text").Text = "Anna";
                        Press(browser, "m_find");
                        ListView hits = Console.Field<ListView>(browser, "m_result_list");
                        // Waits until the hit list is enabled and not empty, for at most 100
                        // rounds.
                        for (int i = 0; i < 100 && !(hits.Enabled && hits.Items.Count > 0); i++) Console.Pump(100);
                        hits.Items[0].Selected = true;
                        Console.Pump(100);
                        Press(browser, "m_ok");
                    });
                    Press(dialog, "m_brs_pom");
                    // No answer is registered for m_get_tid, so fetching the id must not open a
                    // window.
                    Press(dialog, "m_get_tid");
                    Press(dialog, "m_ok");
                });
                var saved = new ConfigurationPath(file);
                saved.OpenChapter(bcs);
                // The fetched id replaces the ~E the file started with.
                Assert.Equal("5d2f1c7a-3b4e-4f60-9a81-2c7d9e0b4f13", saved.GetPrirozaAttribute("TID"));
                // POM holds the mailbox address, while the reopened dialog shows the display name.
                Assert.Equal("anna.berg@omtest.example", saved.GetPrirozaAttribute("POM"));

                Open<BCSConnector>(servers, bcs, dialog =>
                {
                    Assert.Equal("5d2f1c7a-3b4e-4f60-9a81-2c7d9e0b4f13", Shown(Console.Field<Control>(dialog, "m_tid")));
                    Assert.Equal("Anna Berg", Shown(Console.Field<Control>(dialog, "m_pom")));
                    Press(dialog, "m_cancel");
                });
                Assert.Empty(console.Host.Errors);
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("O365_TENANT_FILE", null);
            Directory.Delete(folder, true);
        }
    }
}
