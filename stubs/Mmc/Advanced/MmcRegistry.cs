// Stand-in for the MMC 3.0 library (Microsoft.ManagementConsole), for this project's console host
// (stubs/MmcHost): where MMC keeps snap-in registrations (HKLM, Mono's file-based registry here).
// Shared by SnapInInstaller, which writes these keys, and the host, which reads them.
using System;

namespace Microsoft.ManagementConsole.Advanced
{
    internal static class MmcRegistry
    {
        public const string SnapIns = @"SOFTWARE\Microsoft\MMC\SnapIns";
        public const string NodeTypesRoot = @"SOFTWARE\Microsoft\MMC\NodeTypes";

        // Value names under SnapIns\FX:{guid} (the standalone snap-in's ToolNodeView reads
        // NameString, Description, ApplicationBase and ModuleName; IconIndirect and ExtensionType
        // are the tools' own).
        public const string NameString = "NameString";
        public const string Description = "Description";
        public const string ApplicationBase = "ApplicationBase";
        public const string ModuleName = "ModuleName";
        public const string AssemblyName = "AssemblyName";
        public const string Type = "Type";

        // Subkeys under SnapIns\FX:{guid}.
        public const string Standalone = "Standalone";
        public const string NodeTypes = "NodeTypes";

        /// <summary>"{guid}" in lower case, as the project's code writes node type keys.</summary>
        public static string GuidKey(Guid guid)
        {
            return "{" + guid.ToString("D") + "}";
        }

        /// <summary>"FX:{guid}": a managed snap-in's key name, and its value name under Extensions.</summary>
        public static string SnapInKeyName(Guid snapIn)
        {
            return "FX:" + GuidKey(snapIn);
        }

        public static string SnapInKey(Guid snapIn)
        {
            return SnapIns + @"\" + SnapInKeyName(snapIn);
        }

        public static string NameSpaceExtensionsKey(Guid nodeType)
        {
            return NodeTypesRoot + @"\" + GuidKey(nodeType) + @"\Extensions\NameSpace";
        }
    }
}
