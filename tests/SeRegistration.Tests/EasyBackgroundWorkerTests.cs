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
            Assert.True(started.Wait(10000));
            worker.Stop();

            Assert.True(done.Wait(10000));
            Assert.True(completed.Cancelled);
        }
    }
}
