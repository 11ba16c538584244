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
    private static readonly string Assembly = typeof(OfficeMasterSnapIn).Assembly.Location;
    private const string InstallUtil = "/usr/lib/mono/4.5/installutil.exe ";
    private const string Printer = "OfficeMasterPrinter";
    private static readonly Fadsi2 Admin = AdminConnection();
    private static readonly string Domain = Admin.GetCurrentDomain();
    private static readonly string Server = "CN=EXSRV2,CN=Servers,CN=Exchange Administrative Group (FYDIBOHF23SPDLT),CN=Administrative Groups,CN=First Organization,CN=Microsoft Exchange,CN=Services," + Admin.GetConfigurationContext();
    private static readonly string Connections = "CN=Connections,CN=Exchange Routing Group (DWBGZMFD01QNBJR),CN=Routing Groups,CN=Exchange Administrative Group (FYDIBOHF23SPDLT),CN=Administrative Groups,CN=First Organization,CN=Microsoft Exchange,CN=Services," + Admin.GetConfigurationContext();
    private static readonly string Dave = "CN=Dave Dawson,OU=Support,OU=OfficeMaster," + Domain;

    public ConnectorTests()
    {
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
        var entry = AdminConnection();
        Assert.True(entry.OpenObject(dn));
        return entry.GetMultiValueAttributes(attribute);
    }

    private static void Write(string dn, string attribute, string[] values)
    {
        var entry = AdminConnection();
        Assert.True(entry.OpenObject(dn));
        Assert.True(entry.SetMultiValueAttributes(attribute, values));
    }

    /// <summary>A value of the product's KEY=value chain on a connector's Settings object.</summary>
    private static string Setting(string connector, string key)
    {
        string chain = string.Join("##", Read("CN=Settings,CN=" + connector + "," + Server, "serviceBindingInformation"));
        return chain.Split(new[] { "##" }, StringSplitOptions.None).Where(p => p.StartsWith(key + "=")).Select(p => p.Substring(4)).FirstOrDefault();
    }

    /// <summary>Runs the job on a seeded directory connector and puts its settings back afterwards.</summary>
    private static void OnSeededConnector(string connector, Action<ServerDialog> job)
    {
        string settings = "CN=Settings,CN=" + connector + "," + Server, gateway = "CN=" + connector + "," + Connections;
        string[] saved = Read(settings, "serviceBindingInformation"), routing = Read(gateway, "routingList");
        try
        {
            using (var console = new Console(StandaloneSnapInTests.TwoTenants(true)))
            {
                job(Servers(console, "EXSRV2"));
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
        console.Host.SelectNode(new[] { "OfficeMaster", Environment.UserDomainName, "Servers" });
        Console.Pump();
        var dialog = (ServerDialog)console.Host.ResultControl;
        ListView servers = Console.Find<ListView>(dialog, "m_server_list");
        foreach (ListViewItem item in servers.Items) item.Selected = item.Text == server;
        Console.Click(servers);
        Console.Pump();
        return dialog;
    }

    /// <summary>Selects the connector in the server view and opens its properties as the context menu does.</summary>
    private static void Open<T>(ServerDialog dialog, string connector, Action<T> edit) where T : Form
    {
        ListView list = Console.Find<ListView>(dialog, "m_connector_list");
        foreach (ListViewItem item in list.Items) item.Selected = item.Text == connector;
        Assert.Single(list.SelectedItems);
        Exception failed = null;
        bool done = false;
        Console.WhenOpen<T>(form =>
        {
            try { edit(form); done = true; }
            catch (Exception e) { failed = e; foreach (Form open in Application.OpenForms.Cast<Form>().Reverse().ToArray()) if (open != form && open.Modal) open.Close(); form.Close(); }
        });
        typeof(ServerDialog).GetMethod("OnConnectorProperties", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { null, EventArgs.Empty });
        if (failed != null) throw new Exception("in " + typeof(T).Name, failed);
        Assert.True(done);
    }

    private static void Press(Form form, string button)
    {
        Console.Field<Button>(form, button).PerformClick();
        Console.Pump(100);
    }

    private static void PressItem(Form form, string item)
    {
        Console.Field<ToolStripItem>(form, item).PerformClick();
    }

    /// <summary>Answers the directory picker: finds the name and opens the first hit.</summary>
    private static void PickInDirectory(string name)
    {
        Console.WhenOpen<ADsBrowser>(browser =>
        {
            Console.Field<TabControl>(browser, "m_tabpages").SelectedIndex = 1;
            Console.Field<TextBox>(browser, "m_name").Text = name;
            Press(browser, "m_find_button");
            ListView hits = Console.Field<ListView>(browser, "m_result_list");
            hits.Items[0].Selected = true;
            Console.Click(hits);
            Press(browser, "m_open");
        });
    }

    /// <summary>Answers the printer picker: types the printer and chooses a tray by its name.</summary>
    private static void PickPrinter(string tray)
    {
        Console.WhenOpen<AdvPrinterBrowser>(browser =>
        {
            Console.Field<TextBox>(browser, "m_printer_path").Text = Printer;
            Console.Invoke(Console.Field<TextBox>(browser, "m_printer_path"), "OnLeave", EventArgs.Empty);
            ComboBox trays = Console.Field<ComboBox>(browser, "m_tray");
            trays.SelectedItem = trays.Items.Cast<PrinterItemData>().Single(t => t.Text == tray);
            Press(browser, "m_ok");
        });
    }

    /// <summary>Answers the address space editor with an address and a cost.</summary>
    private static void EnterAddressSpace(string address, int cost)
    {
        Console.WhenOpen<AddrSpaceEdit>(edit =>
        {
            Console.Field<TextBox>(edit, "m_address").Text = address;
            Console.Field<NumericUpDown>(edit, "m_cost").Value = cost;
            Press(edit, "m_ok");
        });
    }

    private static string Shown(Control combo)
    {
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
                PickInDirectory("Dave Dawson");
                Press(fax, "m_brs_pom");
                PickPrinter("Manual Feed");
                Press(fax, "m_brs_pri");
                EnterAddressSpace("+4930*", 2);
                PressItem(fax, "m_space_add");
                Press(fax, "m_ok");
            });
            Assert.Equal(Dave, Setting("Connector for FAX (EXSRV2)", "POM"));
            Assert.Equal(Printer + "//257", Setting("Connector for FAX (EXSRV2)", "PRI"));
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
}
