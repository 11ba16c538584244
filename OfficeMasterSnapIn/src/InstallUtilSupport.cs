/*
 * Runs during installer-based registration. After the base snap-in installer finishes, it looks
 * under the machine's MMC SnapIns key for the NodeTypes key of two snap-ins. Where that key
 * exists, it writes three node type guids beneath it, each with a readable default value. These
 * are three of the guids that OfficeMasterSnapIn lists in its ExtendsNodeType attributes.
 */
using System.ComponentModel;
using System.Collections;
using System.Configuration.Install;
using Microsoft.Win32;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    [RunInstaller(true)]
    public class InstallUtilSupport : SnapInInstaller
    {
        protected override void OnAfterInstall(IDictionary SavedState)
        {
            // The base installer runs first, and the node type publishing is added after it.
            base.OnAfterInstall(SavedState);

            // Also publish node types for extension snapin
            string SnapInKeyguid = "FX:{76dd58f7-54ba-42e3-a2e0-dbf4b674539f}";

            // The key is opened writable because PublishNodeTypes creates subkeys under it. A null
            // result means the key does not exist, and that snap-in is skipped.
            RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\MMC\\SnapIns\\" + SnapInKeyguid + "\\NodeTypes", true);

            if (key != null)
            {
                PublishNodeTypes(key);
            }

            SnapInKeyguid = "FX:{A5406CA3-6393-48a0-8827-CF06F0C94C55}";

            key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\MMC\\SnapIns\\" + SnapInKeyguid + "\\NodeTypes", true);

            if (key != null)
            {
                PublishNodeTypes(key);
            }
        }

        /// <summary>
        /// CreateSubKey also opens a subkey that already exists, so running the install again
        /// rewrites the same default values instead of failing.
        /// </summary>
        protected void PublishNodeTypes(RegistryKey key)
        {
            string nodename  = "Organization Node";
            string servnode  = "Server Node";
            string mboxnode  = "Mailbox Node";
                
            if (key != null)
            {
                RegistryKey newkey1 = key.CreateSubKey("{4aba5290-f3ee-4811-bfd0-3cec21b9414f}");
                RegistryKey newkey2 = key.CreateSubKey("{55098a5b-68b2-4549-bfdd-1b7997dc4caa}");
                RegistryKey newkey3 = key.CreateSubKey("{1b436c44-2fa1-49ae-86d8-1120410f160d}");

                if (newkey1 != null)
                {
                    // An empty value name writes the key's default value.
                    newkey1.SetValue("", nodename);
                }

                if (newkey2 != null)
                {
                    newkey2.SetValue("", servnode);
                }

                if (newkey3 != null)
                {
                    newkey3.SetValue("", mboxnode);
                }
            }
        }
    }
}
