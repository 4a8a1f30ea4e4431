using System.ComponentModel;
using System.Threading;

namespace JaldeMex.Automation.SoMachineBasic.Registration.SeRegistration
{
    public class AbortableBackgroundWorker : BackgroundWorker
    {
        private Thread _workerThread;

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            // The thread is stored so another thread can abort it; it is only set while work is
            // running.
            _workerThread = Thread.CurrentThread;
            try
            {
                base.OnDoWork(e);
            }
            catch (ThreadAbortException)
            {
                e.Cancel = true;
                // ResetAbort stops the abort from rethrowing, so the worker still raises its
                // completion event, marked as cancelled.
                Thread.ResetAbort();
            }
        }

        public void Abord()
        {
            if (_workerThread != null)
            {
                _workerThread.Abort();
                _workerThread = null;
            }
        }
    }
}
