// Stand-in for the MMC 3.0 console, for this project: reads the registrations that the library's
// SnapInInstaller writes (HKLM\SOFTWARE\Microsoft\MMC, Mono's file-based registry) and creates
// the registered snap-ins.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.Advanced;
using Microsoft.Win32;

namespace MmcHost
{
    public static class SnapInRegistry
    {
        /// <summary>Guids of the registered standalone snap-ins (those with a Standalone subkey).</summary>
        public static List<Guid> StandaloneSnapIns()
        {
            List<Guid> result = new List<Guid>();
            using (RegistryKey snapIns = Registry.LocalMachine.OpenSubKey(MmcRegistry.SnapIns))
            {
                if (snapIns == null)
                    return result;
                foreach (string name in snapIns.GetSubKeyNames())
                {
                    if (!name.StartsWith("FX:", StringComparison.OrdinalIgnoreCase))
                        continue;
                    using (RegistryKey standalone = snapIns.OpenSubKey(name + @"\" + MmcRegistry.Standalone))
                    {
                        if (standalone != null)
                            result.Add(new Guid(name.Substring(3)));
                    }
                }
            }
            return result;
        }

        /// <summary>The display name registered for a snap-in, or null.</summary>
        public static string DisplayName(Guid snapInId)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(MmcRegistry.SnapInKey(snapInId)))
                return key?.GetValue(MmcRegistry.NameString) as string;
        }

        /// <summary>Creates the snap-in registered under SnapIns\FX:{guid}.</summary>
        public static SnapInBase Create(Guid snapInId)
        {
            Type type = RegisteredType(snapInId);
            if (type == null || !typeof(SnapInBase).IsAssignableFrom(type))
                throw new InvalidOperationException("Snap-in " + MmcRegistry.SnapInKeyName(snapInId) + " has no snap-in class registered.");
            return (SnapInBase)Activator.CreateInstance(type);
        }

        /// <summary>
        /// Creates the namespace extension registered under SnapIns\FX:{guid}; null when that entry
        /// names no NamespaceExtension class (other entries, like the tools', may share the node type).
        /// </summary>
        public static NamespaceExtension CreateExtension(Guid snapInId)
        {
            Type type = RegisteredType(snapInId);
            if (type == null || !typeof(NamespaceExtension).IsAssignableFrom(type))
                return null;
            return (NamespaceExtension)Activator.CreateInstance(type);
        }

        /// <summary>Creates a snap-in from an assembly file and a type name.</summary>
        public static SnapInBase Create(string assemblyPath, string typeName)
        {
            Assembly asm = Assembly.LoadFrom(assemblyPath);
            Type type = asm.GetType(typeName, true);
            return (SnapInBase)Activator.CreateInstance(type);
        }

        /// <summary>The class named by the registration (ApplicationBase, ModuleName, Type), or null without a Type.</summary>
        private static Type RegisteredType(Guid snapInId)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(MmcRegistry.SnapInKey(snapInId)))
            {
                if (key == null)
                    throw new InvalidOperationException("Snap-in " + MmcRegistry.SnapInKeyName(snapInId) + " is not registered.");
                string type = key.GetValue(MmcRegistry.Type) as string;
                if (string.IsNullOrEmpty(type))
                    return null;
                string path = Path.Combine((string)key.GetValue(MmcRegistry.ApplicationBase, ""), (string)key.GetValue(MmcRegistry.ModuleName, ""));
                int comma = type.IndexOf(',');
                return Assembly.LoadFrom(path).GetType(comma > 0 ? type.Substring(0, comma) : type, true);
            }
        }

        /// <summary>Snap-in guids registered as namespace extensions of a node type.</summary>
        public static List<Guid> NameSpaceExtensions(Guid nodeType)
        {
            List<Guid> result = new List<Guid>();
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(MmcRegistry.NameSpaceExtensionsKey(nodeType)))
            {
                if (key == null)
                    return result;
                foreach (string name in key.GetValueNames())
                {
                    string guid = name.StartsWith("FX:", StringComparison.OrdinalIgnoreCase) ? name.Substring(3) : name;
                    Guid id;
                    if (Guid.TryParse(guid, out id))
                        result.Add(id);
                }
            }
            return result;
        }
    }
}
