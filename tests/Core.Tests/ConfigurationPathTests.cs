/*
 * Exercises ConfigurationPath on a fresh temp file. It covers attributes scoped to a chapter, the
 * "##"-joined settings value, cached writes that only land on FlushCache, and reading the file
 * back through a new instance.
 */
using System.IO;
using System.Linq;
using Microsoft.ManagementConsole.OfficeMaster.Core;
using Xunit;

public class ConfigurationPathTests
{
    [Fact]
    public void ConnectorFileChaptersAttributesAndChain()
    {
        string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".cfg");
        var cfg = new ConfigurationPath(file);
        // Writing fails until a chapter has been opened.
        Assert.False(cfg.SetAttribute("Conn", "x"));

        cfg.OpenChapter("Connector for BCS (SRV1)");
        Assert.True(cfg.SetAttribute("Conn", "BCS1"));
        Assert.True(cfg.SetPrirozaAttribute("MSX", "srv1"));
        Assert.True(cfg.SetPrirozaAttribute("LOC", "gw"));
        Assert.True(cfg.SetPrirozaAttribute("MSX", "srv2"));
        // Setting MSX again replaces its value in place, keeping the original order of the pairs.
        Assert.Equal("MSX=srv2##LOC=gw", cfg.GetRawData());
        // Name lookup ignores case, and a name that is not set gives an empty string, not null.
        Assert.Equal("srv2", cfg.GetPrirozaAttribute("msx"));
        Assert.Equal("", cfg.GetPrirozaAttribute("XYZ"));
        Assert.True(cfg.SetPrirozaAttribute("OC", "long"));
        Assert.Equal("MSX=srv2##LOC=gw##OC=long", cfg.GetRawData());
        Assert.Equal("long", cfg.GetPrirozaAttribute("OC"));
        Assert.Equal("gw", cfg.GetPrirozaAttribute("LOC"));

        cfg.OpenSystemChapter();
        cfg.ResetCache();
        cfg.CachePrirozaAttribute("VER", "1");
        // A cached value is not part of the raw data until FlushCache writes it.
        Assert.Equal("", cfg.GetRawData());
        Assert.True(cfg.FlushCache());
        Assert.Equal("1", cfg.GetPrirozaAttribute("VER"));

        var reread = new ConfigurationPath(file);
        // The system chapter is listed as "Basenode"; blank entries are filtered out before
        // comparing.
        Assert.Equal(new[] { "Connector for BCS (SRV1)", "Basenode" }, reread.GetChapters().Where(c => c.Trim() != ""));
        // Chapter names match without regard to case.
        reread.OpenChapter("connector for bcs (srv1)");
        Assert.Equal("BCS1", reread.GetAttribute("Conn"));
        Assert.Equal("", reread.GetAttribute("Missing"));

        reread.DeleteChapter("Basenode");
        Assert.Equal(new[] { "Connector for BCS (SRV1)" }, reread.GetChapters().Where(c => c.Trim() != ""));
        // A file that does not exist gives null, not an empty list.
        Assert.Null(new ConfigurationPath(file + ".none").GetChapters());
    }
}
