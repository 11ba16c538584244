// Stand-in for the MMC 3.0 library (Microsoft.ManagementConsole), for this project's console host
// (stubs/MmcHost): scope nodes, their children, view descriptions and shared data.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.ManagementConsole
{
    /// <summary>A node of the scope tree.</summary>
    public class ScopeNode
    {
        private string displayName = "";
        private int imageIndex;
        private int selectedImageIndex;
        private SnapInBase owner;

        public ScopeNode() : this(Guid.Empty, false)
        {
        }

        public ScopeNode(bool hideExpandIcon) : this(Guid.Empty, hideExpandIcon)
        {
        }

        /// <summary>Without a node type, the class's [NodeType] gives it (else Guid.Empty).</summary>
        public ScopeNode(Guid nodeType, bool hideExpandIcon)
        {
            if (nodeType == Guid.Empty)
            {
                object[] attrs = GetType().GetCustomAttributes(typeof(NodeTypeAttribute), false);
                if (attrs.Length > 0)
                    nodeType = ((NodeTypeAttribute)attrs[0]).NodeType;
            }
            NodeType = nodeType;
            HideExpandIcon = hideExpandIcon;
            Children = new ScopeNodeCollection(this, null);
        }

        public Guid NodeType { get; }
        public ScopeNodeCollection Children { get; }
        public ViewDescriptionCollection ViewDescriptions { get; } = new ViewDescriptionCollection();

        /// <summary>The data this node publishes to the extensions of its type.</summary>
        public SharedData SharedData { get; } = new SharedData();

        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value ?? ""; Changed?.Invoke(this, EventArgs.Empty); }
        }

        public int ImageIndex
        {
            get { return imageIndex; }
            set { imageIndex = value; Changed?.Invoke(this, EventArgs.Empty); }
        }

        public int SelectedImageIndex
        {
            get { return selectedImageIndex; }
            set { selectedImageIndex = value; Changed?.Invoke(this, EventArgs.Empty); }
        }

        internal bool HideExpandIcon { get; }
        internal ScopeNode Parent { get; set; }

        /// <summary>The snap-in whose images and views this node uses.</summary>
        internal SnapInBase Owner
        {
            get { return owner ?? Parent?.Owner; }
            set { owner = value; }
        }

        /// <summary>Raised when the name or an image index changes (on the caller's thread).</summary>
        internal event EventHandler Changed;
    }

    /// <summary>The extended node as a namespace extension sees it.</summary>
    public sealed class PrimaryScopeNode
    {
        internal PrimaryScopeNode(Guid nodeType, SharedData published, NamespaceExtension extension)
        {
            NodeType = nodeType;
            SharedData = new SharedData { Source = published };
            Children = new ScopeNodeCollection(null, extension);
        }

        public Guid NodeType { get; }

        /// <summary>The extension's nodes, shown under the extended node.</summary>
        public ScopeNodeCollection Children { get; }

        /// <summary>Items added here are read from the extended node's published data.</summary>
        public SharedData SharedData { get; }
    }

    /// <summary>Child nodes; the console follows additions and removals.</summary>
    public sealed class ScopeNodeCollection : Collection<ScopeNode>
    {
        private readonly ScopeNode parent;
        private readonly SnapInBase owner;

        internal ScopeNodeCollection(ScopeNode parent, SnapInBase owner)
        {
            this.parent = parent;
            this.owner = owner;
        }

        /// <summary>Raised after any change (on the caller's thread).</summary>
        internal event EventHandler Changed;

        protected override void InsertItem(int index, ScopeNode item)
        {
            item.Parent = parent;
            if (owner != null)
                item.Owner = owner;
            base.InsertItem(index, item);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void SetItem(int index, ScopeNode item)
        {
            item.Parent = parent;
            if (owner != null)
                item.Owner = owner;
            base.SetItem(index, item);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>The views a node offers; the console shows the one at DefaultIndex.</summary>
    public sealed class ViewDescriptionCollection : Collection<FormViewDescription>
    {
        internal ViewDescriptionCollection()
        {
        }

        public int DefaultIndex { get; set; }
    }

    /// <summary>A result-pane view hosting a Windows Forms control.</summary>
    public sealed class FormViewDescription
    {
        public string DisplayName { get; set; } = "";

        /// <summary>A FormView subclass.</summary>
        public Type ViewType { get; set; }

        /// <summary>A Control (usually implementing IFormViewControl).</summary>
        public Type ControlType { get; set; }
    }

    /// <summary>Data published by a node (or read by an extension), keyed by clipboard format id.</summary>
    public sealed class SharedData
    {
        private readonly List<SharedDataItem> items = new List<SharedDataItem>();

        /// <summary>For an extension's primary node: the extended node's published data.</summary>
        internal SharedData Source { get; set; }

        public void Add(SharedDataItem item)
        {
            item.Owner = this;
            items.Add(item);
        }

        /// <summary>The item with that id, or null.</summary>
        public SharedDataItem GetItem(string clipboardFormatId)
        {
            return items.Find(i => i.ClipboardFormatId == clipboardFormatId);
        }
    }

    public sealed class SharedDataItem
    {
        private byte[] data;

        public SharedDataItem(string clipboardFormatId)
        {
            ClipboardFormatId = clipboardFormatId;
        }

        public string ClipboardFormatId { get; }

        internal SharedData Owner { get; set; }

        /// <summary>The bytes set here, else those the extended node publishes under this id, else null.</summary>
        [Obsolete("Use the data as published by the node.")]
        public byte[] GetData()
        {
            if (data != null)
                return data;
            SharedDataItem published = Owner?.Source?.GetItem(ClipboardFormatId);
            return published?.data;
        }

        public void SetData(byte[] data)
        {
            this.data = data;
        }
    }
}
