// Stand-in for the MMC 3.0 library (Microsoft.ManagementConsole), for this project's console host
// (stubs/MmcHost): the snap-in classes and their image lists.
using System.Collections.Generic;
using System.Drawing;

namespace Microsoft.ManagementConsole
{
    /// <summary>What a standalone snap-in and a namespace extension share.</summary>
    public abstract class SnapInBase
    {
        internal SnapInBase()
        {
        }

        public SnapInImageList SmallImages { get; } = new SnapInImageList();
        public SnapInImageList LargeImages { get; } = new SnapInImageList();

        /// <summary>Called by the console once, after the snap-in is created.</summary>
        protected virtual void OnInitialize()
        {
        }

        internal void CallInitialize()
        {
            OnInitialize();
        }
    }

    /// <summary>A standalone snap-in: it owns the root of its scope tree.</summary>
    public abstract class SnapIn : SnapInBase
    {
        private ScopeNode rootNode;

        protected SnapIn()
        {
        }

        public ScopeNode RootNode
        {
            get { return rootNode; }
            set
            {
                rootNode = value;
                if (value != null)
                    value.Owner = this;
            }
        }
    }

    /// <summary>Adds nodes under another snap-in's node of a type it extends.</summary>
    public abstract class NamespaceExtension : SnapInBase
    {
        protected NamespaceExtension()
        {
        }

        /// <summary>The extended node, as the console hands it to the extension.</summary>
        public PrimaryScopeNode PrimaryNode { get; internal set; }
    }

    /// <summary>The images that the snap-in's nodes and actions refer to by index.</summary>
    public sealed class SnapInImageList
    {
        internal SnapInImageList()
        {
        }

        internal List<Image> Images { get; } = new List<Image>();

        public void Add(Icon icon)
        {
            Images.Add(icon.ToBitmap());
        }

        public void Add(Image image)
        {
            Images.Add(image);
        }
    }
}
