/*
 * A console form view that, after base initialization, keeps its hosted control typed as the login
 * dialog.
 */
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    public class ADSLoginView : Microsoft.ManagementConsole.FormView
    {
        private ADSLoginNodeDialog dialog;

        public ADSLoginView()
            : base()
        {
        }

        protected override void OnInitialize(AsyncStatus status)
        {
            base.OnInitialize(status);

            // The cast throws if the hosted control is of any other type.
            dialog = (ADSLoginNodeDialog)this.Control;
        }
    }

}
