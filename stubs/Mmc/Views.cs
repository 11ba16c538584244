// Stand-in for the MMC 3.0 library (Microsoft.ManagementConsole), for this project's console host
// (stubs/MmcHost): the Windows Forms result view, its selection data and the status object.
using System;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole
{
    /// <summary>Implemented by the control a FormView hosts.</summary>
    public interface IFormViewControl
    {
        void Initialize(FormView view);
    }

    /// <summary>
    /// The result view of a node, hosting a control of the description's ControlType. The console
    /// creates the view and calls OnInitialize; the base OnInitialize creates the control and
    /// calls its IFormViewControl.Initialize, so overrides call it first and then use Control.
    /// </summary>
    public class FormView
    {
        private FormViewDescription description;

        public FormView()
        {
        }

        public Control Control { get; private set; }
        public ScopeNode ScopeNode { get; private set; }
        public SelectionData SelectionData { get; } = new SelectionData();
        public ActionsPaneItemCollection ActionsPaneItems { get; } = new ActionsPaneItemCollection();

        protected virtual void OnInitialize(AsyncStatus status)
        {
            Control = (Control)Activator.CreateInstance(description.ControlType);
            if (Control is IFormViewControl formViewControl)
                formViewControl.Initialize(this);
        }

        /// <summary>Called each time the view is shown in the result pane.</summary>
        protected virtual void OnShow()
        {
        }

        /// <summary>A view action (ActionsPaneItems) was clicked.</summary>
        protected virtual void OnAction(Action action, AsyncStatus status)
        {
        }

        /// <summary>A selection action (SelectionData.ActionsPaneItems) was clicked.</summary>
        protected virtual void OnSelectionAction(Action action, AsyncStatus status)
        {
        }

        internal void CallInitialize(ScopeNode node, FormViewDescription description)
        {
            ScopeNode = node;
            this.description = description;
            OnInitialize(new AsyncStatus());
        }

        internal void CallShow() { OnShow(); }
        internal void CallAction(Action action) { OnAction(action, new AsyncStatus()); }
        internal void CallSelectionAction(Action action) { OnSelectionAction(action, new AsyncStatus()); }
    }

    /// <summary>What is selected inside a view, and the actions for it.</summary>
    public sealed class SelectionData
    {
        private string displayName = "";

        internal SelectionData()
        {
            ActionsPaneItems.Changed += (s, e) => Changed?.Invoke(this, EventArgs.Empty);
        }

        public object SelectionObject { get; private set; }
        public ActionsPaneItemCollection ActionsPaneItems { get; } = new ActionsPaneItemCollection();

        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value ?? ""; Changed?.Invoke(this, EventArgs.Empty); }
        }

        /// <summary>A new selection; the console shows its actions under DisplayName.</summary>
        public void Update(object selectionObject, bool multiSelection, Guid[] uniqueNodeTypes, SharedData sharedData)
        {
            SelectionObject = selectionObject;
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Nothing selected: no selection object, name or actions.</summary>
        public void Clear()
        {
            SelectionObject = null;
            displayName = "";
            ActionsPaneItems.Clear();
            Changed?.Invoke(this, EventArgs.Empty);
        }

        internal event EventHandler Changed;
    }

    /// <summary>Passed to the asynchronous requests (OnInitialize, OnAction ...).</summary>
    public sealed class AsyncStatus
    {
        internal AsyncStatus()
        {
        }
    }
}
