/*
 * Hides an AbortableBackgroundWorker behind two events: its DoWork and RunWorkerCompleted are
 * relayed to DoWork and AfterWork, each skipped when no handler is attached. Start launches a run
 * only when idle, and Stop aborts and disposes only a busy worker.
 */
using System;
using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Registration.SeRegistration
{
    public class EasyBackgroundWorker
    {
        private readonly AbortableBackgroundWorker _worker;

        public EasyBackgroundWorker()
        {
            _worker = new AbortableBackgroundWorker();
            _worker.DoWork += WorkerOnDoWork;
            _worker.RunWorkerCompleted += WorkerOnRunWorkerCompleted;
        }

        public event EventHandler<DoWorkEventArgs> DoWork;

        private void WorkerOnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs runWorkerCompletedEventArgs)
        {
            if (AfterWork != null)
            {
                AfterWork(sender, runWorkerCompletedEventArgs);
            }
        }

        private void WorkerOnDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            if (DoWork != null)
            {
                DoWork(sender, doWorkEventArgs);
            }
        }

        public event EventHandler<RunWorkerCompletedEventArgs> AfterWork;

        public void Start()
        {
            // Skipping a busy worker keeps RunWorkerAsync from throwing for a second concurrent
            // run.
            if (!_worker.IsBusy)
            {
                _worker.RunWorkerAsync();
            }
        }

        public void Stop()
        {
            // The aborted run ends as cancelled, so AfterWork still fires.
            if (_worker.IsBusy)
            {
                _worker.Abord();
                _worker.Dispose();
            }
        }
    }
}
