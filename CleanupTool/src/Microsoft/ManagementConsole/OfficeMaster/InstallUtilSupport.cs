using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using Microsoft.Win32;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// RunInstaller makes InstallUtil run this class. The base installer writes the snap-in key
    /// (name, description, ApplicationBase, ModuleName) and the Tools node entry; this adds the two
    /// values only the Tools node reads.
    /// </summary>
    [RunInstaller(true)]
    public class InstallUtilSupport : SnapInInstaller
    {
        protected override void OnAfterInstall(IDictionary SavedState)
        {
            base.OnAfterInstall(SavedState);

            // Must match the SnapInSettings guid of OfficeMasterSnapIn.
            string SnapInKeyguid = "FX:{8c3e2a51-6f0b-4d7e-9a14-2b5c7d9e0f31}";

            RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\MMC\\SnapIns\\" + SnapInKeyguid, true);

            if (key != null)
            {
                // "1" lists the tool among the advanced tools; the icon itself comes from
                // OfficeMasterSnapIn.GetIcon, so IconIndirect names only the module and index.
                key.SetValue("ExtensionType", "1");
                key.SetValue("IconIndirect", GetType().Assembly.Location + ",0");
                key.Close();
            }
        }
    }
}
