/*
 * A results-pane form view that hosts an organization dialog: on initialization it keeps the
 * hosted control as that dialog type and calls Refresh, and it hands each action and selection
 * action to the base view after reading the action's tag as a string.
 */
namespace Microsoft.ManagementConsole.OfficeMaster
{
    using Microsoft.ManagementConsole;
    using OfficeMaster;
    using System;
    using System.Security.Cryptography;
    using System.Windows.Forms;


    /// <summary>
    /// This FormView is used to display the organization dialog in the results pane. 
    /// </summary>
    public class O365OrganizationView : Microsoft.ManagementConsole.FormView
    {
        /// <summary>
        /// Set in OnInitialize from the view's Control; null until then.
        /// </summary>
        O365OrganizationNodeDialog orgdialog;
        public O365OrganizationView()
        {
        }

        protected override void OnInitialize(Microsoft.ManagementConsole.AsyncStatus status)
        {
            base.OnInitialize(status);
            // Runs after base initialization; the cast throws InvalidCastException if the hosted
            // control is any other type.
            orgdialog = (O365OrganizationNodeDialog)this.Control; 

            Refresh();
        }

        protected void Refresh()
        {
            
        }
      
       
         
        protected override void OnAction(Microsoft.ManagementConsole.Action action, Microsoft.ManagementConsole.AsyncStatus status)
        {
            // The tag must be a string or null, or the cast throws before the base handler runs.
            string TaskTag = (string)action.Tag;

            base.OnAction(action, status);
        }
        protected override void OnSelectionAction(Microsoft.ManagementConsole.Action action, Microsoft.ManagementConsole.AsyncStatus status)
        {
            // The same cast as in OnAction: a non-string tag throws before the base handler runs.
            string TaskTag = (string)action.Tag;

            base.OnSelectionAction(action, status);
        }
       
       
    }
}
