/*
 * Opens the registration brick and stops with exit code 1 if it did not initialize. Otherwise it
 * runs the command named by the first argument on an EasyBackgroundWorker while the main thread
 * waits on an event. The AfterWork handler records the job's error and then sets that event, so
 * Main disposes the brick only after the job has ended and then turns the outcome into exit code 0
 * or 1. Run prints every licence property when there are no arguments; otherwise it calls one
 * brick operation and prints its status through Describe.
 */
using System;
using System.Linq;
using System.Threading;
using JaldeMex.Automation.SoMachineBasic.Registration.SeRegistration;

namespace LicenseInfo
{
    /// <summary>
    /// Prints the licence's properties, or lowers its counter, reads a resource text or starts the
    /// registration wizard: LicenseInfo [decrement | resource ID | wizard [PARAMETERS]].
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            var brick = new SoRegBrick();
            if (!brick.IsInitialized)
            {
                Console.Error.WriteLine("The registration brick is not initialized: check the licence key's registry values.");
                return 1;
            }

            Exception error = null;
            var done = new ManualResetEvent(false);
            var worker = new EasyBackgroundWorker();
            worker.DoWork += (sender, e) => Run(brick, args);
            // The error is stored before the event is set, so Main reads it only after WaitOne has
            // returned.
            worker.AfterWork += (sender, e) => { error = e.Error; done.Set(); };
            worker.Start();
            // Blocks until AfterWork has run; without it the brick could be disposed while Run
            // still uses it.
            done.WaitOne();
            brick.Dispose();

            if (error != null)
            {
                Console.Error.WriteLine(error.Message);
                return 1;
            }

            return 0;
        }

        private static void Run(SoRegBrick brick, string[] args)
        {
            switch (args.FirstOrDefault())
            {
                case null:
                    foreach (SoRegBrick.Properties property in Enum.GetValues(typeof(SoRegBrick.Properties)))
                    {
                        Console.WriteLine("{0}: {1}", property, brick.GetValue(property));
                    }

                    break;

                case "decrement":
                    Console.WriteLine("DecrementExpirationNumber: {0}", Describe(brick.DecrementExpirationNumber()));
                    Console.WriteLine("ExpirationNumber: {0}", brick.GetExpirationNumber());
                    break;

                // Only the exact form "resource ID" matches; "resource" with no ID or with extra
                // arguments falls to the usage error, and uint.Parse throws on an ID that is not a
                // number.
                case "resource" when args.Length == 2:
                    string text = string.Empty;
                    Console.WriteLine("GetResourceText: {0}", Describe(brick.GetResourceText(uint.Parse(args[1]), ref text)));
                    Console.WriteLine("Text: {0}", text);
                    break;

                case "wizard":
                    // Each remaining argument gets a leading space, so "wizard -X -Y" passes " -X
                    // -Y"; the tests pass the same leading-space form.
                    Console.WriteLine("ShowWizard: {0}", Describe(brick.ShowWizard(false, string.Concat(args.Skip(1).Select(parameter => " " + parameter)))));
                    break;

                default:
                    throw new ArgumentException("Usage: LicenseInfo [decrement | resource ID | wizard [PARAMETERS]]");
            }
        }

        /// <summary>
        /// Only SoRegBrick.Succeed reads as "Succeed"; every other status code prints "Fail".
        /// </summary>
        private static string Describe(uint result)
        {
            return result == SoRegBrick.Succeed ? "Succeed" : "Fail";
        }
    }
}
