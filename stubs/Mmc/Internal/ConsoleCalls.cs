// Stand-in for the MMC 3.0 library (Microsoft.ManagementConsole), for this project's console host
// (stubs/MmcHost): the calls the console makes into snap-ins. The host reaches these and the other
// internal members (change events, owners, image lists) through InternalsVisibleTo.
using System;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("MmcHost")]

namespace Microsoft.ManagementConsole.Internal
{
    internal static class ConsoleCalls
    {
        /// <summary>Calls OnInitialize (for an extension, after SetPrimaryNode).</summary>
        public static void InitializeSnapIn(SnapInBase snapIn)
        {
            snapIn.CallInitialize();
        }

        /// <summary>Hands the extension the extended node: its type, children and published data.</summary>
        public static void SetPrimaryNode(NamespaceExtension extension, ScopeNode extended)
        {
            extension.PrimaryNode = new PrimaryScopeNode(extended.NodeType, extended.SharedData, extension);
        }

        /// <summary>
        /// Creates the node's default FormView and initializes it: OnInitialize, whose base creates
        /// the control and calls IFormViewControl.Initialize. Null when the node has no form view.
        /// </summary>
        public static FormView CreateView(ScopeNode node)
        {
            ViewDescriptionCollection views = node.ViewDescriptions;
            if (views.Count == 0)
                return null;
            FormViewDescription description = views[views.DefaultIndex >= 0 && views.DefaultIndex < views.Count ? views.DefaultIndex : 0];
            if (description.ViewType == null || description.ControlType == null)
                return null;
            FormView view = (FormView)Activator.CreateInstance(description.ViewType);
            view.CallInitialize(node, description);
            return view;
        }

        public static void Show(FormView view) { view.CallShow(); }
        public static void Action(FormView view, Action action) { view.CallAction(action); }
        public static void SelectionAction(FormView view, Action action) { view.CallSelectionAction(action); }
    }
}
