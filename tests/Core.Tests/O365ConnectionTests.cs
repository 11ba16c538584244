/*
 * Exercises O365Connection against a tenant held in a JSON file. The constructor copies
 * tenant.json from the test output folder into a temp file and points O365_TENANT_FILE at that
 * copy. Every write a test makes, such as mailbox values, group members or passwords, lands in the
 * copy and never in the shipped file. Dispose clears the variable again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.ManagementConsole.OfficeMaster;
using Xunit;

public class O365ConnectionTests : IDisposable
{
    /// <summary>
    /// GetTempFileName creates an empty file. xUnit builds a new instance for each test, so each
    /// test gets its own copy.
    /// </summary>
    private readonly string m_tenant = Path.GetTempFileName();

    public O365ConnectionTests()
    {
        // Overwrite must be true because GetTempFileName has already created the target file.
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tenant.json"), m_tenant, true);
        // This has to be set before any O365Connection is constructed in a test.
        Environment.SetEnvironmentVariable("O365_TENANT_FILE", m_tenant);
    }

    /// <summary>
    /// The environment variable is process-wide, so it is cleared here.
    /// </summary>
    public void Dispose() { Environment.SetEnvironmentVariable("O365_TENANT_FILE", null); }

    [Fact]
    public void WrongPasswordIsRefused()
    {
        var conn = new O365Connection();
        // A refused sign-in leaves the connection unauthenticated, and mailbox queries then return
        // null instead of throwing.
        Assert.False(conn.Authenticate("admin@omtest.onmicrosoft.com", "wrong", 0));
        Assert.False(conn.IsAuthenticated());
        Assert.Contains("Access is denied", conn.GetLastErrorText());
        Assert.Null(conn.GetUserMailboxes(null, 10));
    }

    [Fact]
    public void SignInReadAndSetValuesRoundTrip()
    {
        var conn = new O365Connection();
        Assert.True(conn.Authenticate("admin@omtest.onmicrosoft.com", "Cloud-Pa55word", 3));
        Assert.Equal("omtest.onmicrosoft.com", conn.GetOrganizationName());
        Assert.False(conn.IsDehydrated());
        Assert.Equal("omtest.example", conn.GetPrimaryDomain());

        List<O365Item> boxes = conn.GetUserMailboxes(null, 10);
        Assert.Equal(new[] { "Carl Doe", "Anna Berg" }, boxes.ConvertAll(b => b.Displayname));
        Assert.Contains("FAX:+49401234910", boxes[1].EmailAddresses);
        Assert.Equal("user", boxes[1].ObjectClass);
        // With a type and a value, the search matches the address of that type; with only one
        // argument, a name fragment is enough.
        Assert.Single(conn.FindMailbox("fax", "+49401234910"));
        Assert.Single(conn.FindMailbox("nna"));

        Assert.True(conn.SetValues("Set-Mailbox", "anna.berg@omtest.example", new List<O365ValueItem> {
            new O365ValueItem("HiddenFromAddressListsEnabled", true),
            new O365ValueItem("EmailAddresses", new[] { "SMTP:anna.berg@omtest.example", "SMS:+491701234" }) }));
        // A second, separately signed-in connection proves that SetValues persisted the change
        // through the tenant file and did not just cache it.
        var again = new O365Connection();
        Assert.True(again.Authenticate("admin@omtest.onmicrosoft.com", "Cloud-Pa55word"));
        var box = again.GetMailboxInfo("anna.berg@omtest.example");
        Assert.True((bool)box.Members["HiddenFromAddressListsEnabled"].Value);
        Assert.Equal(new[] { "SMTP:anna.berg@omtest.example", "SMS:+491701234" }, again.GetMultivalueAttribute(box.Members["EmailAddresses"].Value, ""));
        Assert.Null(again.GetMailboxInfo("nobody@omtest.example"));
    }

    [Fact]
    public void GroupMembersAndMsolCalls()
    {
        var conn = new O365Connection();
        Assert.True(conn.Authenticate("admin@omtest.onmicrosoft.com", "Cloud-Pa55word"));
        Assert.True(conn.AddMemberToGroup("sales.team@omtest.example", "carl.doe@omtest.example"));
        // Adding a member who is already in the group reports false.
        Assert.False(conn.AddMemberToGroup("sales.team@omtest.example", "carl.doe@omtest.example"));
        Assert.True(conn.RemoveMemberFromGroup("sales.team@omtest.example", "anna.berg@omtest.example"));
        // The group is looked up by display name, and its Members value lists display names.
        Assert.Equal(new[] { "Carl Doe" }, conn.GetMultivalueAttribute(conn.GetADSGroupInfo("Sales Team").Members["Members"].Value, ""));

        // Until LoadAzureADModule has run, the tenant id reads empty. The order of these asserts
        // depends on that.
        Assert.False(conn.ResetPassword("anna.berg@omtest.example", "New-Pa55", false));
        Assert.Equal("", conn.RetrieveTennantId());
        Assert.True(conn.LoadAzureADModule());
        Assert.Equal("5d2f1c7a-3b4e-4f60-9a81-2c7d9e0b4f13", conn.RetrieveTennantId());
        Assert.True(conn.ResetPassword("anna.berg@omtest.example", "New-Pa55", true));
        Assert.False(conn.ResetPasswordRotation("nobody@omtest.example", true));
        Assert.Contains("User Not Found", conn.GetLastErrorText());
        // The reset password is written into the tenant file copy.
        Assert.Contains("\"Password\": \"New-Pa55\"", File.ReadAllText(m_tenant));
    }
}
