// Stand-in for the MMC 3.0 library (Microsoft.ManagementConsole), for this project's console host
// (stubs/MmcHost): the items of the actions pane.
using System;
using System.Collections.ObjectModel;

namespace Microsoft.ManagementConsole
{
    public abstract class ActionsPaneItem
    {
        internal ActionsPaneItem()
        {
        }

        /// <summary>The snap-in's own value, handed back with the action.</summary>
        public object Tag { get; set; }
    }

    /// <summary>An entry of the actions pane; a click calls the view's OnAction or OnSelectionAction.</summary>
    public class Action : ActionsPaneItem
    {
        public Action()
        {
        }

        public Action(string displayName, string description, int imageIndex, object tag)
        {
            DisplayName = displayName;
            Description = description;
            ImageIndex = imageIndex;
            Tag = tag;
        }

        public string DisplayName { get; set; } = "";
        public string Description { get; set; } = "";
        public int ImageIndex { get; set; }
    }

    /// <summary>A line between actions.</summary>
    public sealed class ActionSeparator : ActionsPaneItem
    {
    }

    public sealed class ActionsPaneItemCollection : Collection<ActionsPaneItem>
    {
        internal ActionsPaneItemCollection()
        {
        }

        /// <summary>Raised after any change (on the caller's thread).</summary>
        internal event EventHandler Changed;

        protected override void InsertItem(int index, ActionsPaneItem item)
        {
            base.InsertItem(index, item);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void SetItem(int index, ActionsPaneItem item)
        {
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
}
