using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.ManagementConsole.OfficeMaster;
using Xunit;

/// <summary>
/// The rules that decide what an import writes, through the tool's importer (ADImport) on objects
/// the tests create: which column goes to which attribute, replacing or adding addresses, and what
/// a malformed line does.
/// </summary>
public class ImportRulesTests
{
    const int Displayname = 0x0004, OMProps = 0x0008, SMTP = 0x0010, FAX = 0x0040, Names = 0x0200, Numbers = 0x0400, Append = 0x10000;

    /// <summary>Runs the importer on a file as the dialog does and returns its log.</summary>
    static List<Tuple<LogType, string>> Import(int options, params string[] lines)
    {
        string file = ImportExportToolTests.WriteCsv(lines);
        try
        {
            if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Type type = typeof(ToolDialog).Assembly.GetType("Microsoft.ManagementConsole.OfficeMaster.ADImport", true);
            object importer = Activator.CreateInstance(type, file, options);
            var log = new List<Tuple<LogType, string>>();
            bool done = false;
            type.GetProperty("FileEncoding").SetValue(importer, Encoding.GetEncoding(1252));
            type.GetProperty("Log").SetValue(importer, new AddLogTextType((t, text) => log.Add(Tuple.Create(t, text))));
            type.GetProperty("EnableCallBack").SetValue(importer, new EnableDialogType(enable => done |= enable));
            type.GetMethod("Import").Invoke(importer, null);
            Tool.WaitUntil(() => done);
            return log;
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void ColumnsAreMatchedByHeadingInAnyOrderAndCase()
    {
        using (var ou = new TestContainer())
        {
            string dn = ou.AddUser("Mapping User", "displayName", "Old", "extensionAttribute15", "SID=1##DFI=0##VLG=0");
            var log = Import(Displayname | Names | Numbers | OMProps,
                "ad_givenname;Unknown Column;AD_SURNAME;distinguishedname;ff_fileformat;FF_LANGUAGE;DisplayName;AD_MOBIL;FF_VOX_LOGCALLS",
                "Mary;whatever;\"Smith; Jr.\";" + dn + ";pdf;english;'0049 Mary;'0170 123;ignore");

            Assert.DoesNotContain(log, l => l.Item1 == LogType.LogTypeError);
            Assert.Equal("Mary", TestContainer.Value(dn, "givenName"));
            // A separator inside quotes stays in the value.
            Assert.Equal("Smith; Jr.", TestContainer.Value(dn, "sn"));
            // The apostrophe Excel needs before a leading 0 is dropped.
            Assert.Equal("0049 Mary", TestContainer.Value(dn, "displayName"));
            Assert.Equal("0170 123", TestContainer.Value(dn, "mobile"));
            // Setting keywords become the stored codes; "ignore" keeps the stored part; parts
            // without a column stay as they were.
            Assert.Equal("SID=1##DFI=7##VLG=0##LAN=1", TestContainer.Value(dn, "extensionAttribute15"));

            // The heading is split with the separator found in it, as the lines are.
            log = Import(Names, "distinguishedname,ad_givenname", "\"" + dn + "\",Maria");
            Assert.DoesNotContain(log, l => l.Item1 == LogType.LogTypeError);
            Assert.Equal("Maria", TestContainer.Value(dn, "givenName"));
        }
    }

    [Fact]
    public void OverwriteReplacesOnlyThePrimaryAddress()
    {
        using (var ou = new TestContainer())
        {
            string a = "a-" + ou.Name + "@officemaster.test";
            string dn = ou.AddUser("Overwrite User", "proxyAddresses", "SMTP:" + a, "proxyAddresses", "smtp:2" + a, "proxyAddresses", "FAX:+4930300001");
            Import(SMTP | FAX, "DistinguishedName;SMTP1;SMTP2;FAX1", dn + ";b" + a + ";c" + a + ";");

            Assert.Equal(new[] { "FAX:+4930300001", "smtp:2" + a, "SMTP:b" + a }, Sorted(TestContainer.Values(dn, "proxyAddresses")));
        }
    }

    [Fact]
    public void AppendAddsSecondaryAddressesWithoutDuplicates()
    {
        using (var ou = new TestContainer())
        {
            string a = "a-" + ou.Name + "@officemaster.test";
            string dn = ou.AddUser("Append User", "proxyAddresses", "SMTP:" + a, "proxyAddresses", "smtp:2" + a);
            Import(SMTP | FAX | Append, "DistinguishedName;SMTP1;SMTP2;SMTP3;FAX1", dn + ";b" + a + ";2" + a.ToUpper() + ";d" + a + ";+4930300002");

            // No FAX address yet: the first one becomes the primary (upper-case prefix).
            Assert.Equal(new[] { "FAX:+4930300002", "smtp:2" + a, "SMTP:" + a, "smtp:b" + a, "smtp:d" + a }, Sorted(TestContainer.Values(dn, "proxyAddresses")));
        }
    }

    [Fact]
    public void AnAddressOfAnotherObjectIsNotAdded()
    {
        using (var ou = new TestContainer())
        {
            string a = "a-" + ou.Name + "@officemaster.test";
            string other = ou.AddUser("Other User", "proxyAddresses", "SMTP:taken" + a);
            string dn = ou.AddUser("Append User", "proxyAddresses", "SMTP:" + a);
            var log = Import(SMTP | Append, "DistinguishedName;SMTP1;SMTP2", dn + ";taken" + a + ";free" + a);

            Assert.Equal(new[] { "SMTP:" + a, "smtp:free" + a }, Sorted(TestContainer.Values(dn, "proxyAddresses")));
            Assert.Contains(log, l => l.Item1 == LogType.LogTypeError && l.Item2 == "The address exists already on another object.");
            Assert.Equal(new[] { "SMTP:taken" + a }, TestContainer.Values(other, "proxyAddresses"));
        }
    }

    [Fact]
    public void MalformedLinesAreLoggedAndTheOthersAreImported()
    {
        using (var ou = new TestContainer())
        {
            string shortLine = ou.AddUser("Short Line", "displayName", "Short", "sn", "Before");
            string quoted = ou.AddUser("Quote Line", "displayName", "Quote", "sn", "Before");
            string good = ou.AddUser("Good Line", "displayName", "Good");
            var log = Import(Displayname | Names,
                "DistinguishedName;DisplayName;AD_SURNAME;AD_GIVENNAME",
                shortLine,
                quoted + ";\"Open quote;Line;Q",
                "CN=Missing User," + ou.Dn + ";X;Y;Z",
                good + ";Good Imported;Line;Good");

            // Too few columns: the missing fields are refused, nothing is written.
            Assert.Equal("Short", TestContainer.Value(shortLine, "displayName"));
            Assert.Equal("Before", TestContainer.Value(shortLine, "sn"));
            Assert.Contains(log, l => l.Item1 == LogType.LogTypeError && l.Item2 == "Displayname cannot be set. Invalid data.");
            Assert.Contains(log, l => l.Item1 == LogType.LogTypeError && l.Item2 == "AD_SURNAME cannot be set. Invalid data.");
            // An unclosed quote takes the rest of the line into one field.
            Assert.Equal("Open quote;Line;Q", TestContainer.Value(quoted, "displayName"));
            Assert.Equal("Before", TestContainer.Value(quoted, "sn"));
            // An object that is not there is logged and skipped.
            Assert.Contains(log, l => l.Item1 == LogType.LogTypeError && l.Item2 == "Object 'CN=Missing User...' cannot be opened.");
            Assert.Equal("Good Imported", TestContainer.Value(good, "displayName"));
            Assert.Equal("Line", TestContainer.Value(good, "sn"));
            Assert.Equal("Importing 4 objects.", log.Single(l => l.Item2.StartsWith("Importing")).Item2);
            Assert.Equal(3, log.Count(l => l.Item2 == "Object closed."));
        }
    }

    static string[] Sorted(string[] values)
    {
        return values.OrderBy(s => s, StringComparer.OrdinalIgnoreCase).ThenBy(s => s, StringComparer.Ordinal).ToArray();
    }
}
