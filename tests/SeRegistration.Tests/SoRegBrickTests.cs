/*
 * Tests SoRegBrick against a fresh Installation: xUnit builds the class anew for each test and
 * calls Dispose afterwards, which clears the registry and files and resets the held licence. The
 * tests cover when opening succeeds, how the language is taken from the default user, how the
 * unlicensed and held licences are reported, lowering the counter, reading resource texts,
 * starting the licence manager, and the values a closed brick reports.
 */
using System;
using System.IO;
using System.Threading;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using Microsoft.Win32;
using RegBrickDotNetWrapper;
using Xunit;
using Properties = JaldeMex.Automation.SoMachineBasic.Registration.SeRegistration.SoRegBrick.Properties;

namespace JaldeMex.Automation.SoMachineBasic.Registration.SeRegistration.Tests
{
    public class SoRegBrickTests : IDisposable
    {
        private readonly Installation _installation = new Installation();

        public void Dispose()
        {
            _installation.Dispose();
        }

        [Fact]
        public void OpensOnlyWhenEveryValueIsPresentAndEveryPathExists()
        {
            // With every value the installation wrote, opening succeeds; each step below breaks
            // exactly one requirement.
            Assert.True(new SoRegBrick().IsInitialized);

            Registry.SetValue(Installation.LicenseKey, "EulaPath", _installation.PathOf("missing.txt"));
            Assert.False(new SoRegBrick().IsInitialized);

            Registry.SetValue(Installation.LicenseKey, "EulaPath", _installation.PathOf("eula.txt"));
            // EulaPath is restored first, so only the missing SerialNumber makes this open fail.
            Registry.LocalMachine.OpenSubKey(@"SOFTWARE\JaldeMex\SoMachineBasic\01.04\License", true).DeleteValue("SerialNumber");
            Assert.False(new SoRegBrick().IsInitialized);
        }

        [Fact]
        public void CopiesTheDefaultUsersLanguageAndReadsItsTexts()
        {
            // The language is set only for the default user; opening copies it to the current
            // user, as checked below, and 1036 then selects the Resources\1036 subkey.
            Registry.SetValue(@"HKEY_USERS\.DEFAULT\" + Installation.Language, "LCID", 1036);
            Registry.SetValue(Installation.LicenseKey + @"\Resources\1036", "7", "Bonjour");

            var brick = new SoRegBrick();

            Assert.Equal(1036, Registry.GetValue(@"HKEY_CURRENT_USER\" + Installation.Language, "LCID", null));
            string text = null;
            Assert.Equal(SoRegBrick.Succeed, brick.GetResourceText(7, ref text));
            Assert.Equal("Bonjour", text);
        }

        [Fact]
        public void ReportsTheUnlicensedLicence()
        {
            var brick = new SoRegBrick();

            Assert.Equal("PN-100", brick.GetValue(Properties.PartNumber));
            Assert.Equal("SN-42", brick.GetValue(Properties.SerialNumber));
            // The 30 and true come from the PN-100 line of the installation's rules file.
            Assert.Equal(30, brick.GetValue(Properties.MaxTrial));
            Assert.Equal(true, brick.GetValue(Properties.IsDemo));
            // The default held state, Error, is reported as Expired with the error-raised meaning,
            // and the None policy has an empty meaning.
            Assert.Equal(SoRegBrick.LicenseState.Expired, brick.GetValue(Properties.LicenseState));
            Assert.Equal(LocalizationResources.LicenseStateErrorRaised, brick.GetValue(Properties.MeaningLicenseState));
            Assert.Equal(true, brick.GetValue(Properties.HasExpired));
            Assert.Equal(SoRegBrick.ExpirationPolicy.None, brick.GetValue(Properties.ExpirationPolicy));
            Assert.Equal(string.Empty, brick.GetValue(Properties.MeaningExpirationPolicy));
        }

        [Fact]
        public void ReportsAHeldLicenceAndReopensForTheCompanyName()
        {
            // The licence is held before the brick is constructed, because opening reads it.
            Installation.HoldLicense(SoRegBrick.LicenseState.Trial, SoRegBrick.ExpirationPolicy.NLaunchesBeforeReminder, 9);
            CRegBrick.HeldSurname = "Doe";
            CRegBrick.HeldForename = "Jane";
            var brick = new SoRegBrick();

            Assert.Equal(SoRegBrick.LicenseState.Trial, brick.GetValue(Properties.LicenseState));
            Assert.Equal(LocalizationResources.LicenseStateTrial, brick.GetValue(Properties.MeaningLicenseState));
            Assert.Equal(false, brick.GetValue(Properties.HasExpired));
            Assert.Equal(LocalizationResources.ExpirationPolicyPeriodic, brick.GetValue(Properties.MeaningExpirationPolicy));
            Assert.Equal(9L, brick.GetValue(Properties.ExpirationNumber));
            Assert.Equal("Doe", brick.GetValue(Properties.LicenseeSurname));
            Assert.Equal("Jane", brick.GetValue(Properties.LicenseeForename));

            // A change to the held licence after opening is not seen by LicenseState until reading
            // CompanyName reopens the brick; after that, Transferred reads as Expired.
            CRegBrick.HeldLicenseState = (int)SoRegBrick.LicenseState.Transferred;
            CRegBrick.HeldCompanyName = "Acme";
            Assert.Equal(SoRegBrick.LicenseState.Trial, brick.GetValue(Properties.LicenseState));
            Assert.Equal("Acme", brick.GetValue(Properties.CompanyName));
            Assert.Equal(SoRegBrick.LicenseState.Expired, brick.GetValue(Properties.LicenseState));
            Assert.Equal(LocalizationResources.LicenseStateTransfered, brick.GetValue(Properties.MeaningLicenseState));
        }

        [Fact]
        public void LowersOnlyALicenceWithLaunchesLeft()
        {
            // The unlicensed default has the None policy, so lowering fails.
            Assert.Equal(SoRegBrick.Fail, new SoRegBrick().DecrementExpirationNumber());

            // With NLaunchesRemaining and 3 launches left, one decrement leaves 2.
            Installation.HoldLicense(SoRegBrick.LicenseState.Trial, SoRegBrick.ExpirationPolicy.NLaunchesRemaining, 3);
            var brick = new SoRegBrick();

            Assert.Equal(SoRegBrick.Succeed, brick.DecrementExpirationNumber());
            Assert.Equal(2, brick.GetExpirationNumber());
        }

        [Fact]
        public void ReadsAResourceTextOnlyForAKnownId()
        {
            // Here the language is set for the current user directly, with no default-user copy
            // involved.
            Registry.SetValue(@"HKEY_CURRENT_USER\" + Installation.Language, "LCID", 1033);
            Registry.SetValue(Installation.LicenseKey + @"\Resources\1033", "12", "Register now");
            var brick = new SoRegBrick();
            string text = "unchanged";

            // An unknown ID fails and leaves the ref argument as it was.
            Assert.Equal(SoRegBrick.Fail, brick.GetResourceText(13, ref text));
            Assert.Equal("unchanged", text);
            Assert.Equal(SoRegBrick.Succeed, brick.GetResourceText(12, ref text));
            Assert.Equal("Register now", text);
        }

        [Fact]
        public void StartsTheLicenceManagerInTheForeground()
        {
            Assert.Equal(SoRegBrick.Succeed, new SoRegBrick().ShowWizard(false, " -X"));

            string arguments = _installation.PathOf("manager.sh.args");
            // The manager starts without waiting, so the test polls up to 100 times 100 ms, that
            // is 10 seconds, for the arguments file.
            for (int wait = 0; wait < 100 && !File.Exists(arguments); wait++)
            {
                Thread.Sleep(100);
            }

            // The brick puts -SET_IN_FOREGROUND before the given command line, and echo adds the
            // trailing newline.
            Assert.Equal("-SET_IN_FOREGROUND -X\n", File.ReadAllText(arguments));
        }

        [Fact]
        public void GivesClosedDefaultsAfterCloseOrDisposeAndReopens()
        {
            var brick = new SoRegBrick();
            brick.Close();
            AssertClosed(brick);
            // Repeated TryClose on a closed brick must not throw.
            brick.TryClose();
            brick.TryClose();

            // Open after Close reads the installation again, so the part number comes back.
            Assert.Equal(SoRegBrick.Succeed, brick.Open());
            Assert.Equal("PN-100", brick.GetPartNumber());

            brick.Dispose();
            AssertClosed(brick);
        }

        /// <summary>
        /// A closed brick reports an empty part number, -1 counts, the Error state, the
        /// NDaysRemaining policy and expiry, and lowering fails.
        /// </summary>
        private static void AssertClosed(SoRegBrick brick)
        {
            Assert.False(brick.IsInitialized);
            Assert.Equal(string.Empty, brick.GetPartNumber());
            Assert.Equal(-1, brick.GetMaximumTrial());
            Assert.Equal(SoRegBrick.LicenseState.Error, brick.GetLicenseState());
            Assert.Equal(SoRegBrick.ExpirationPolicy.NDaysRemaining, brick.GetExpirationPolicy());
            Assert.Equal(-1, brick.GetExpirationNumber());
            Assert.True(brick.HasExpired());
            Assert.Equal(SoRegBrick.Fail, brick.DecrementExpirationNumber());
        }
    }
}
