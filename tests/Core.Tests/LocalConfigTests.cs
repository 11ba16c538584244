/*
 * Tests LocalConfig's registry lists under the current user's key: connector entries added and
 * removed one at a time, and a base-file list saved as a whole, each read back by a new instance.
 * The key is deleted before and after the test so each run starts with no lists.
 */
using System.IO;
using Microsoft.ManagementConsole.OfficeMaster.Core;
using Microsoft.Win32;
using Xunit;

public class LocalConfigTests
{
    private const string Key = @"Software\Priroza\mmc_config";

    [Fact]
    public void RegistryListsOfBaseAndConnectorFiles()
    {
        Registry.CurrentUser.DeleteSubKeyTree(Key, false);
        try
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".cfg");
            // Both connectors are written as chapters of the same file.
            foreach (string conn in new[] { "FAX1", "SMS1" })
            {
                var path = new ConfigurationPath(file);
                path.OpenChapter(conn);
                path.SetAttribute("Conn", conn);
                path.SetPrirozaAttribute("MSX", "SRV1");
            }

            var config = new LocalConfig();
            Assert.True(config.AddConnectorToReg(file, "SRV1", "FAX1"));
            Assert.True(config.AddConnectorToReg(file, "SRV1", "SMS1"));
            // The same file, server and connector given in another letter case counts as a
            // duplicate and is refused.
            Assert.False(config.AddConnectorToReg(file.ToUpper(), "srv1", "fax1"));

            var loaded = new LocalConfig();
            Assert.True(loaded.LoadValues(false));
            Assert.Equal(2, loaded.Items.Count);
            // Entries load in the order they were added, and each is opened on its own chapter.
            Assert.Equal("SMS1", loaded.Items[1].GetCurrentChapter());

            Assert.True(loaded.RemoveConnectorFromReg(file, "FAX1"));
            var left = new LocalConfig();
            left.LoadValues(false);
            Assert.Single(left.Items);
            Assert.Equal("SMS1", left.Items[0].GetCurrentChapter());

            var bases = new LocalConfig();
            // Only the paths are stored, so the files do not need to exist.
            bases.Items.Add(new ConfigurationPath("/tmp/a.cfg"));
            bases.Items.Add(new ConfigurationPath("/tmp/b.cfg"));
            Assert.True(bases.SaveValues(true));
            var readBack = new LocalConfig();
            readBack.LoadValues(true);
            Assert.Equal(new[] { "/tmp/a.cfg", "/tmp/b.cfg" }, new[] { readBack.Items[0].Path, readBack.Items[1].Path });
        }
        finally
        {
            // Runs even after a failed assert, so no entries remain for the next run.
            Registry.CurrentUser.DeleteSubKeyTree(Key, false);
        }
    }
}
