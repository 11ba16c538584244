/*
 * Hosts O365ServerDialog inside a console form view and routes action pane clicks to it. After
 * initialization the view keeps a reference to the dialog, matches each action's string tag to a
 * dialog method, and then passes every action on to the base class.
 */
using System;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.Advanced;
using Microsoft.ManagementConsole.OfficeMaster.Core;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Security.Principal;
using System.DirectoryServices;
using System.DirectoryServices.Protocols;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using UserControl = System.Windows.Forms.UserControl;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    public class O365ServerView : FormView
    {
        public O365ServerView()
        {
        }

        private O365ServerDialog serverdialog;
        protected override void OnInitialize(AsyncStatus status)
        {
            base.OnInitialize(status);
            // Control is built from the ControlType in the node's view description, so this cast
            // holds only while that type is O365ServerDialog, and both action handlers need this
            // field set first.
            serverdialog = (O365ServerDialog)Control;
            Refresh();
        }
        protected void Refresh()
        {
        }
        protected override void OnAction(Microsoft.ManagementConsole.Action action, AsyncStatus status)
        {
            switch ((string)((ActionsPaneItem)action).Tag)
            {
                case "addbcs":
                    serverdialog.AddBCSConfiguration();
                    break;
                case "cachedomains":
                    serverdialog.OpenDomainSettings();
                    break;
            }
            base.OnAction(action, status);
        }

        protected override void OnSelectionAction(Microsoft.ManagementConsole.Action action, AsyncStatus status)
        {
            // Selection actions map gatedel to 0 and conndel to 1 for DelegateControl, and any
            // other tag does nothing here.
            switch ((string)((ActionsPaneItem)action).Tag)
            {
                case "gatedel":
                    serverdialog.DelegateControl(0);
                    break;
                case "conndel":
                    serverdialog.DelegateControl(1);
                    break;
            }
            base.OnSelectionAction(action, status);
        }
    }
}
