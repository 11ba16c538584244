// Stand-in for the MMC 3.0 library (Microsoft.ManagementConsole), for this project's console host
// (stubs/MmcHost): the installer that registers a snap-in assembly with MMC when installutil runs.
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Reflection;
using Microsoft.ManagementConsole.Advanced;
using Microsoft.Win32;

namespace Microsoft.ManagementConsole
{
    /// <summary>
    /// Install writes, and Uninstall removes, for each snap-in class of the assembly holding the
    /// derived installer (classes with [SnapInSettings]):
    /// HKLM\SOFTWARE\Microsoft\MMC\SnapIns\FX:{guid} with NameString, Description, ApplicationBase,
    /// ModuleName, AssemblyName and Type; a Standalone subkey for a SnapIn; a NodeTypes\{guid}
    /// subkey for each [NodeType] node class of the assembly; and for each [ExtendsNodeType] the
    /// value FX:{guid} under HKLM\SOFTWARE\Microsoft\MMC\NodeTypes\{type}\Extensions\NameSpace.
    /// </summary>
    public class SnapInInstaller : Installer
    {
        public SnapInInstaller()
        {
        }

        private bool uninstalling;

        public override void Install(IDictionary stateSaver)
        {
            // Mono's installutil /u calls OnBeforeUninstall and then Install (not Uninstall).
            if (uninstalling)
            {
                Unregister();
                return;
            }
            Register();
            base.Install(stateSaver);
        }

        protected override void OnBeforeUninstall(IDictionary savedState)
        {
            uninstalling = true;
            base.OnBeforeUninstall(savedState);
        }

        public override void Uninstall(IDictionary savedState)
        {
            Unregister();
            base.Uninstall(savedState);
        }

        public override void Rollback(IDictionary savedState)
        {
            Unregister();
            base.Rollback(savedState);
        }

        private Assembly SnapInAssembly
        {
            get { return GetType().Assembly; }
        }

        private void Register()
        {
            Assembly asm = SnapInAssembly;
            foreach (Type type in asm.GetTypes())
            {
                SnapInSettingsAttribute settings = GetSettings(type);
                if (settings == null)
                    continue;

                string snapInKey = MmcRegistry.SnapInKey(settings.SnapInId);
                Context?.LogMessage("Registering snap-in " + type.FullName + " as " + snapInKey);
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(snapInKey))
                {
                    key.SetValue(MmcRegistry.NameString, settings.DisplayName);
                    key.SetValue(MmcRegistry.Description, settings.Description);
                    key.SetValue(MmcRegistry.ApplicationBase, Path.GetDirectoryName(asm.Location));
                    key.SetValue(MmcRegistry.ModuleName, Path.GetFileName(asm.Location));
                    key.SetValue(MmcRegistry.AssemblyName, asm.FullName);
                    key.SetValue(MmcRegistry.Type, type.AssemblyQualifiedName);

                    if (typeof(SnapIn).IsAssignableFrom(type))
                        key.CreateSubKey(MmcRegistry.Standalone).Close();

                    using (RegistryKey nodeTypes = key.CreateSubKey(MmcRegistry.NodeTypes))
                    {
                        foreach (Type nodeClass in asm.GetTypes())
                        {
                            foreach (NodeTypeAttribute nt in nodeClass.GetCustomAttributes(typeof(NodeTypeAttribute), false))
                            {
                                using (RegistryKey k = nodeTypes.CreateSubKey(MmcRegistry.GuidKey(nt.NodeType)))
                                    k.SetValue("", nt.Description);
                            }
                        }
                    }
                }

                foreach (ExtendsNodeTypeAttribute ext in type.GetCustomAttributes(typeof(ExtendsNodeTypeAttribute), false))
                {
                    using (RegistryKey key = Registry.LocalMachine.CreateSubKey(MmcRegistry.NameSpaceExtensionsKey(ext.NodeType)))
                        key.SetValue(MmcRegistry.SnapInKeyName(settings.SnapInId), settings.DisplayName);
                }
            }
        }

        private void Unregister()
        {
            foreach (Type type in SnapInAssembly.GetTypes())
            {
                SnapInSettingsAttribute settings = GetSettings(type);
                if (settings == null)
                    continue;

                Context?.LogMessage("Removing snap-in " + type.FullName);
                Registry.LocalMachine.DeleteSubKeyTree(MmcRegistry.SnapInKey(settings.SnapInId), false);

                foreach (ExtendsNodeTypeAttribute ext in type.GetCustomAttributes(typeof(ExtendsNodeTypeAttribute), false))
                {
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(MmcRegistry.NameSpaceExtensionsKey(ext.NodeType), true))
                        key?.DeleteValue(MmcRegistry.SnapInKeyName(settings.SnapInId), false);
                }
            }
        }

        private static SnapInSettingsAttribute GetSettings(Type type)
        {
            if (!typeof(SnapInBase).IsAssignableFrom(type) || type.IsAbstract)
                return null;
            object[] attrs = type.GetCustomAttributes(typeof(SnapInSettingsAttribute), false);
            return attrs.Length > 0 ? (SnapInSettingsAttribute)attrs[0] : null;
        }
    }
}
