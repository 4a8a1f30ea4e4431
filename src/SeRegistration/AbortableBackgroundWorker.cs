using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace JaldeMex.Automation.SoMachineBasic.Registration.SeRegistration
{
    public class AbortableBackgroundWorker : BackgroundWorker
    {
        private Thread _workerThread;

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            ExceptionDispatchInfo error = null;
            try
            {
                // The thread is stored so another thread can abort it; it is only set while work is
                // running, inside this guarded block.
                _workerThread = Thread.CurrentThread;
                try
                {
                    base.OnDoWork(e);
                }
                catch (Exception exception) when (!(exception is ThreadAbortException))
                {
                    error = ExceptionDispatchInfo.Capture(exception);
                }

                // Abord takes the thread before it aborts it: when it is already taken, the abort
                // is on its way and is awaited here, so it never lands outside this block.
                if (Interlocked.Exchange(ref _workerThread, null) == null)
                {
                    Thread.Sleep(Timeout.Infinite);
                }
            }
            catch (ThreadAbortException)
            {
                e.Cancel = true;
                // ResetAbort stops the abort from rethrowing, so the worker still raises its
                // completion event, marked as cancelled.
                Thread.ResetAbort();
            }

            if (error != null)
            {
                error.Throw();
            }
        }

        public void Abord()
        {
            Thread workerThread = Interlocked.Exchange(ref _workerThread, null);
            if (workerThread != null)
            {
                workerThread.Abort();
            }
        }
    }
}
