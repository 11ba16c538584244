/*
 * Runs Fadsi2 against the live test directory: signing in, the chain of global settings, search
 * lists over LDAP and GC paths, and recursive deletion. Each Connect builds a new instance, so
 * reads in a second instance come from the directory and not from the first instance's state.
 */
using System;
using System.DirectoryServices;
using System.Linq;
using Xunit;

/// <summary>
/// Fadsi2 against the directory stand-in that stubs/ad/samba-ad.sh starts (its default settings).
/// </summary>
public class DirectoryTests
{
    /// <summary>
    /// Unlike AdStandIn.Env, the ?? operator only replaces an unset variable; an empty one is used
    /// as it is.
    /// </summary>
    private static readonly string AdminUser = "Administrator@" + (Environment.GetEnvironmentVariable("AD_REALM") ?? "OFFICEMASTER.TEST").ToLower();
    private static readonly string AdminPassword = Environment.GetEnvironmentVariable("AD_ADMIN_PASSWORD") ?? "OfficeMaster-Adm1n";

    private static Fadsi2 Connect(string Password)
    {
        var f = new Fadsi2();
        f.SetCredentials(AdminUser, Password);
        f.SetDomainControllers(Environment.GetEnvironmentVariable("AD_SERVER") ?? "127.0.0.1");
        return f;
    }

    [Fact]
    public void SignInWithGoodAndWrongPassword()
    {
        Assert.True(Connect(AdminPassword).TestConnection());
        Fadsi2 wrong = Connect("wrong");
        Assert.False(wrong.TestConnection());
        // After the failed bind, GetLastError keeps the specific error code that the test expects.
        Assert.Equal(unchecked((int)0x8007052E), wrong.GetLastError());
    }

    [Fact]
    public void GlobalBaseNodeChainIsWrittenAndReadBack()
    {
        Fadsi2 node = Connect(AdminPassword);
        Assert.True(node.OpenPrirozaGlobalSystemObject());
        Assert.Equal("1", node.GetPrirozaSystemAttribute("Version"));
        // The settings type is read from the system object, and it decides which settings object
        // the attributes go to; the address check below proves that choice.
        node.SetPrirozaAttributeType(node.GetPrirozaSystemAttribute("MSXSystemAttributeType"));
        Assert.Contains("CN=MSXEnterpriseSettings", node.GetPrirozaAttributeAddress());
        // The current value is kept so the finally block can restore the shared object for other
        // runs.
        string before = node.GetPrirozaAttribute("TST");
        try
        {
            // The value holds '#' and '\', characters that could clash with the "##" separator, so
            // the round trip shows they are kept.
            Assert.True(node.SetPrirozaAttribute("TST", @"a#b\c"));
            // A name that ends another one, and is not three letters long, is a setting of its own.
            Assert.True(node.SetPrirozaAttribute("ST", "two"));
            Fadsi2 again = Connect(AdminPassword);
            again.OpenPrirozaGlobalSystemObject();
            again.SetPrirozaAttributeType(again.GetPrirozaSystemAttribute("MSXSystemAttributeType"));
            Assert.Equal(@"a#b\c", again.GetPrirozaAttribute("TST"));
            Assert.Equal("two", again.GetPrirozaAttribute("ST"));
        }
        finally
        {
            // ST is cleared by setting it empty, and TST is put back to its earlier value.
            node.SetPrirozaAttribute("ST", "");
            node.SetPrirozaAttribute("TST", before);
        }
    }

    [Fact]
    public void SearchListsOverLdapAndGlobalCatalog()
    {
        Fadsi2 f = Connect(AdminPassword);
        string[] servers = f.CreateSearchList(f.GetConfigurationContext(), "(objectClass=msExchExchangeServer)", SearchScope.Subtree);
        // The seeded configuration holds exactly two server objects.
        Assert.Equal(2, servers.Length);
        Assert.All(servers, s => Assert.StartsWith("LDAP://", s));
        string[] viaGC = f.CreateSearchList("GC:", "(&(objectClass=user)(proxyAddresses=FAX:*))", SearchScope.Subtree, "GC://", 100);
        Assert.NotEmpty(viaGC);
        Assert.All(viaGC, s => Assert.StartsWith("GC://", s));
        Assert.Contains(f.GetCurrentDomain(), f.GetDomains());
    }

    [Fact]
    public void SubtreeIsCreatedThenDeletedRecursively()
    {
        Fadsi2 f = Connect(AdminPassword);
        string parent = "OU=OfficeMaster," + f.GetCurrentDomain();
        Assert.True(f.OpenObject(parent));
        // The OU must not already exist; this assertion fails if an earlier run left it behind.
        Assert.True(f.CreateSimpleObject("organizationalUnit", "OU=CleanupTest"));
        Fadsi2 tree = Connect(AdminPassword);
        Assert.True(tree.OpenObject("OU=CleanupTest," + parent));
        Assert.True(tree.CreateSimpleObject("container", "CN=Child"));
        // Reports the class of the object that was opened, not of the child just created under it.
        Assert.Equal("organizationalUnit", tree.GetMainObjectClass());
        Assert.True(tree.DeleteRecursive());
        // After the recursive delete, opening the OU fails, so both the child and the OU are gone.
        Assert.False(Connect(AdminPassword).OpenObject("OU=CleanupTest," + parent));
    }
}
