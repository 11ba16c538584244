// Stand-in for the MMC 3.0 library (Microsoft.ManagementConsole), for this project's console host
// (stubs/MmcHost): the attributes that SnapInInstaller reads when it registers a snap-in.
using System;

namespace Microsoft.ManagementConsole
{
    /// <summary>Marks a snap-in class: its guid, name and description.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class SnapInSettingsAttribute : Attribute
    {
        public SnapInSettingsAttribute(string snapInId)
        {
            SnapInId = new Guid(snapInId);
        }

        public Guid SnapInId { get; }
        public string DisplayName { get; set; } = "";
        public string Description { get; set; } = "";
    }

    /// <summary>A node type the snap-in publishes, set on a ScopeNode class.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class NodeTypeAttribute : Attribute
    {
        public NodeTypeAttribute(string nodeType)
        {
            NodeType = new Guid(nodeType);
        }

        public Guid NodeType { get; }
        public string Description { get; set; } = "";
    }

    /// <summary>A node type under which a namespace extension adds its nodes.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class ExtendsNodeTypeAttribute : Attribute
    {
        public ExtendsNodeTypeAttribute(string nodeType)
        {
            NodeType = new Guid(nodeType);
        }

        public Guid NodeType { get; }
    }
}
