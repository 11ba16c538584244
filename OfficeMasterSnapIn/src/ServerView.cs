/*
 * Form view for the server node: after initialization it keeps the hosted ServerDialog and
 * forwards menu and selection actions to it by their string tags.
 */
#region "Directives"

using Microsoft.ManagementConsole.OfficeMaster.Core;
using System;
using System.DirectoryServices;
using System.Management.Automation;
using System.Management.Automation.Runspaces;


#endregion


namespace Microsoft.ManagementConsole.OfficeMaster
{
    public class ServerView : FormView
    {
        ServerDialog serverdialog;
        
        public ServerView()
        {
            

        }

        protected override void OnInitialize(AsyncStatus status)
        {
            base.OnInitialize(status);
            // The base initialization supplies the control of the type named in the view
            // description, so this cast holds; both action handlers depend on this field.
            serverdialog = (ServerDialog)base.Control;
            Refresh();
        }

        protected void Refresh()
        {
            
        }

        protected override void OnAction(Action action, AsyncStatus status)
        {
            // Dispatches on the action's string Tag; unknown tags do nothing here, and every
            // action still reaches the base handler.
            switch ((string)action.Tag)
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

        protected override void OnSelectionAction(Action action, AsyncStatus status)
        {
            // "gatedel" maps to DelegateControl(0) and "conndel" to DelegateControl(1).
            switch ((string)action.Tag)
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
