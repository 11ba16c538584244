/*
 * Saves a Configuration to a temp file and loads it back, checking the settings and the tenant
 * entries. A second test loads a hand-written minimal document to show what Load does with plain
 * passwords and with values that are missing.
 */
using System.IO;
using Microsoft.ManagementConsole.OfficeMaster.Core;
using Xunit;

public class ConfigurationTests
{
    [Fact]
    public void TenantListRoundTripsWithPasswordsEncodedOnDisk()
    {
        string file = Path.GetTempFileName();
        var config = new Configuration { ShowLogonDomainAsDefault = false, LogFile = "om.log" };
        // An ADS tenant with a port and one domain controller, alongside an O365 tenant with the
        // hybrid flag set.
        var ads = new MMCUserListItem { Type = MMCUserEntryType.MMCUserEntryTypeADS, DisplayName = "Directory", UniqueId = "id-ads", ADS_Username = "admin@corp.test", ADS_Password = "Secret-1", ADS_Port = 389 };
        ads.ADS_DC.Add("dc1.corp.test");
        var cloud = new MMCUserListItem { Type = MMCUserEntryType.MMCUserEntryTypeO365, DisplayName = "Cloud", UniqueId = "id-o365", O365_Username = "admin@omtest.onmicrosoft.com", O365_Password = "Cloud-2", O365_Hybrid = true };
        config.UserListTennants.Add(ads);
        config.UserListTennants.Add(cloud);
        config.Save(file);

        string xml = File.ReadAllText(file);
        // Both passwords must be absent from the saved XML text, while Load still restores them
        // below.
        Assert.DoesNotContain("Secret-1", xml);
        Assert.DoesNotContain("Cloud-2", xml);

        var loaded = new Configuration();
        loaded.Load(file);
        Assert.False(loaded.ShowLogonDomainAsDefault);
        Assert.Equal("om.log", loaded.LogFile);
        Assert.Equal(2, loaded.UserListTennants.Count);
        MMCUserListItem a = loaded.GetItemByUniqueId("id-ads"), c = loaded.GetItemByUniqueId("id-o365");
        Assert.Equal(MMCUserEntryType.MMCUserEntryTypeADS, a.Type);
        Assert.Equal("Secret-1", a.ADS_Password);
        Assert.Equal(389, a.ADS_Port);
        Assert.Equal(new[] { "dc1.corp.test" }, new[] { a.ADS_DC[0] });
        Assert.Equal(MMCUserEntryType.MMCUserEntryTypeO365, c.Type);
        Assert.Equal("Cloud-2", c.O365_Password);
        Assert.True(c.O365_Hybrid);
        // An unknown id gives null rather than throwing.
        Assert.Null(loaded.GetItemByUniqueId("missing"));
    }

    [Fact]
    public void PlainPasswordsAndMissingValuesLoadAsTheCodeSays()
    {
        string file = Path.GetTempFileName();
        // A password written in plain text, with no Type, no DC list and a MaxUsers of 40000.
        File.WriteAllText(file, "<Document><UserListTennants><UserListTennant><UniqueID>x</UniqueID><ADS_Password>plain</ADS_Password><MaxUsers>40000</MaxUsers></UserListTennant></UserListTennants></Document>");
        var loaded = new Configuration();
        loaded.Load(file);
        MMCUserListItem item = loaded.GetItemByUniqueId("x");
        // A plain password loads unchanged.
        Assert.Equal("plain", item.ADS_Password);
        // The stored 40000 loads as -1.
        Assert.Equal(-1, item.MaxUsers);
        // A missing Type loads as ushort.MaxValue cast to the enum, which is not one of the named
        // tenant types.
        Assert.Equal((MMCUserEntryType)ushort.MaxValue, item.Type);
        Assert.Empty(item.ADS_DC);
    }
}
