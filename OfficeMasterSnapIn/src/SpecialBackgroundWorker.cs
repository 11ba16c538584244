using System.ComponentModel;
using System.Windows.Forms;
using System.DirectoryServices;
using System.Security.Principal;
using System.Threading;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Timers;





namespace Microsoft.ManagementConsole.OfficeMaster
{
	#region Supporting classes

	// 1. Special BackgroundWorker class

	// Introduce this derived class to add the ability to abort the background worker thread 
	// even if it is busy with work without any loop event.
	class SpecialBackgroundWorker : System.ComponentModel.BackgroundWorker
    {
        private System.Threading.Thread workerThread;

        /// <summary>
        /// The thread running DoWork is captured so Abort can target it even while the work holds
        /// no loop that checks CancellationPending.
        /// </summary>
        protected override void OnDoWork(System.ComponentModel.DoWorkEventArgs e)
        {
            workerThread = System.Threading.Thread.CurrentThread;
            try
            {
                base.OnDoWork(e);
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Setting Cancel makes RunWorkerCompleted report the run as cancelled rather than
                // as an error.
                e.Cancel = true;
                // ResetAbort stops the abort exception from propagating past this handler on the
                // worker thread.
                System.Threading.Thread.ResetAbort();
            }
            finally
            {
                workerThread = null;
            }
        }
        /// <summary>
        /// Abort does nothing if no work has started or it was already aborted. Clearing the field
        /// prevents a second abort.
        /// </summary>
        public void Abort()
        {
            if (workerThread != null)
            {
                workerThread.Abort();
                workerThread = null;
            }
        }
	} // end class SpecialBackgroundWorker

	#endregion //end of supporting classes
}
