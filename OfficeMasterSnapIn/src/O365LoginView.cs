/*
 * Form view that hosts the login dialog and keeps a typed reference to it.
 */
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.OfficeMaster.Core;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// O365-Login-Ansicht.
    /// </summary>
    public class O365LoginView : FormView
    {
        private O365LoginNodeDialog dialog;

        public O365LoginView()
		{
		}

		protected override void OnInitialize(AsyncStatus status)
		{
			base.OnInitialize(status);
            // Assumes the hosted control is an O365LoginNodeDialog.
            dialog = (O365LoginNodeDialog)this.Control;
        }
    }
}
