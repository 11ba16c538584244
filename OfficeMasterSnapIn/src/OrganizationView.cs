/*
 * Implements a form view that keeps a typed reference to its OrganizationNodeDialog control. It
 * sends two action-pane commands, matched by their Tag strings, to dialog methods, then passes
 * every action on to the base class.
 */
using System;
using System.CodeDom.Compiler;
using Microsoft.ManagementConsole;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    public class OrganizationView : FormView
    {
        private OrganizationNodeDialog orgdialog;
        
        public OrganizationView()
        {

        }

        protected override void OnInitialize(AsyncStatus status)
        {
            base.OnInitialize(status);
            // The cast relies on ConfigurationScopeNode registering OrganizationNodeDialog as this
            // view's control type. Both action handlers use this field, so it must be set before
            // any action arrives.
            orgdialog = (OrganizationNodeDialog)Control;

            Refresh();
        }

        protected void Refresh()
        {
        }

        protected override void OnAction(Action action, AsyncStatus status)
        {
            if ((string)((ActionsPaneItem)action).Tag == "addbcs")
            {
                orgdialog.AddConfigurationFile();
            }

            base.OnAction(action, status);
        }

        protected override void OnSelectionAction(Action action, AsyncStatus status)
        {
            if ((string)((ActionsPaneItem)action).Tag == "orgdel")
            {
                orgdialog.DelegateControl();
            }

            base.OnSelectionAction(action, status);
        }
    }
}
