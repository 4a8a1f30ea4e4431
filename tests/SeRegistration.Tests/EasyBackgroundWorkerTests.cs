/*
 * Checks three EasyBackgroundWorker behaviours. The Result set in DoWork reaches AfterWork. Stop
 * during a running job makes AfterWork see Cancelled. Stop after the job has finished, but before
 * its completion is handed on, keeps the result. Every wait has a ten-second limit, so a broken
 * worker fails the test instead of hanging it.
 */
using System.ComponentModel;
using System.Threading;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Registration.SeRegistration.Tests
{
    public class EasyBackgroundWorkerTests
    {
        [Fact]
        public void HandsTheResultOfDoWorkToAfterWork()
        {
            var worker = new EasyBackgroundWorker();
            RunWorkerCompletedEventArgs completed = null;
            var done = new ManualResetEventSlim();
            worker.DoWork += (sender, e) => e.Result = 42;
            worker.AfterWork += (sender, e) => { completed = e; done.Set(); };

            worker.Start();

            Assert.True(done.Wait(10000));
            Assert.Equal(42, completed.Result);
        }

        [Fact]
        public void StopAbortsALongJobAndAfterWorkSeesItCancelled()
        {
            var worker = new EasyBackgroundWorker();
            RunWorkerCompletedEventArgs completed = null;
            var started = new ManualResetEventSlim();
            var done = new ManualResetEventSlim();
            worker.DoWork += (sender, e) => { started.Set(); Thread.Sleep(60000); };
            worker.AfterWork += (sender, e) => { completed = e; done.Set(); };

            worker.Start();
            // Waiting for started makes Stop hit a job that is already running; the 60-second
            // sleep would outlast the 10-second wait below unless Stop cuts it short.
            Assert.True(started.Wait(10000));
            worker.Stop();

            Assert.True(done.Wait(10000));
            Assert.True(completed.Cancelled);
        }

        [Fact]
        public void StopAsTheJobFinishesLeavesItsResult()
        {
            var worker = new EasyBackgroundWorker();
            var context = new HeldCompletionContext();
            RunWorkerCompletedEventArgs completed = null;
            var done = new ManualResetEventSlim();
            worker.DoWork += (sender, e) => e.Result = 42;
            worker.AfterWork += (sender, e) => { completed = e; done.Set(); };

            var previous = SynchronizationContext.Current;
            // The test relies on the worker taking the context that is current at Start, so it
            // installs HeldCompletionContext just for that call and restores the previous context
            // right after.
            SynchronizationContext.SetSynchronizationContext(context);
            worker.Start();
            SynchronizationContext.SetSynchronizationContext(previous);
            // Once Posting is set, the job has run and the worker's thread is held inside Post, so
            // the Stop below lands between the end of the job and the delivery of the completion.
            Assert.True(context.Posting.Wait(10000));
            worker.Stop();
            context.Release.Set();

            Assert.True(done.Wait(10000));
            Assert.False(completed.Cancelled);
            Assert.Equal(42, completed.Result);
        }

        /// <summary>Holds the worker's thread as it hands on the completion, after the job has run.</summary>
        private class HeldCompletionContext : SynchronizationContext
        {
            public readonly ManualResetEventSlim Posting = new ManualResetEventSlim();
            public readonly ManualResetEventSlim Release = new ManualResetEventSlim();

            /// <summary>
            /// Blocks the posting thread until the test sets Release, then passes the callback to
            /// the base Post, which queues it on the thread pool.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state)
            {
                Posting.Set();
                Release.Wait();
                base.Post(d, state);
            }
        }
    }
}
