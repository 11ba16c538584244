/*
 * Registers the snap-in assembly with Mono's installutil before each test and unregisters it with
 * /u afterwards. xUnit builds a new class instance for each test and calls Dispose when the test
 * ends. The test opens the console on the two-tenant configuration and waits until the logon
 * domain's node has three children. It then selects every child node under all three tenants,
 * expecting a result control for each one and no host errors.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.ManagementConsole.OfficeMaster;
using Xunit;

/// <summary>
/// The extension snap-in, registered with installutil as the start command does, under the
/// standalone snap-in's tenant nodes.
/// </summary>
public class ExtensionSnapInTests : IDisposable
{
    private static readonly string Assembly = typeof(OfficeMasterSnapIn).Assembly.Location;
    private const string InstallUtil = "/usr/lib/mono/4.5/installutil.exe ";

    public ExtensionSnapInTests()
    {
        StandaloneSnapInTests.Run("mono", InstallUtil + Path.GetFileName(Assembly), Path.GetDirectoryName(Assembly));
    }

    public void Dispose()
    {
        StandaloneSnapInTests.Run("mono", InstallUtil + "/u " + Path.GetFileName(Assembly), Path.GetDirectoryName(Assembly));
    }

    [Fact]
    public void NodesUnderEachTenantNode()
    {
        using (var console = new Console(StandaloneSnapInTests.TwoTenants(true)))
        {
            string local = Environment.UserDomainName;
            string[] nodes = console.Host.GetChildren(local);
            // The children appear after the console starts, so the loop polls up to 100 times,
            // pumping between reads, before the count is asserted.
            for (int i = 0; i < 100 && nodes.Length < 3; i++)
            {
                Console.Pump(100);
                nodes = console.Host.GetChildren(local);
            }
            Assert.Equal(3, nodes.Length);
            Assert.Single(console.Host.GetChildren("Corp directory"));
            Assert.Single(console.Host.GetChildren("Cloud tenant"));

            foreach (string[] path in new[] { new[] { local, nodes[0] }, new[] { local, nodes[1] }, new[] { local, nodes[2] },
                new[] { "Corp directory", console.Host.GetChildren("Corp directory")[0] }, new[] { "Cloud tenant", console.Host.GetChildren("Cloud tenant")[0] } })
            {
                // Node paths start at the root "OfficeMaster" node, followed by the tenant and
                // then the child node.
                console.Host.SelectNode(new[] { "OfficeMaster" }.Concat(path).ToArray());
                Console.Pump();
                Assert.NotNull(console.Host.ResultControl);
            }
            Assert.Empty(console.Host.Errors);
        }
    }
}
