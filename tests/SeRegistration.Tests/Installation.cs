/*
 * Builds, for one test, the licence key's registry values and the files they point to, all in a
 * new temp folder. Dispose removes them and resets CRegBrick's held licence. The static
 * constructor sends Mono's machine-wide registry to a temp folder. HoldLicense sets the licence a
 * new SoRegBrick will read, so a test must call it before it constructs the brick.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using RegBrickDotNetWrapper;
using Xunit;

// SoRegBrick keeps static state and every test shares the registry.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JaldeMex.Automation.SoMachineBasic.Registration.SeRegistration.Tests
{
    /// <summary>
    /// What the installer leaves for SoRegBrick: the licence key's values, the files they name, a
    /// rules file and a licence-manager script that writes its arguments to a file.
    /// </summary>
    internal sealed class Installation : IDisposable
    {
        internal const string LicenseKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\JaldeMex\SoMachineBasic\01.04\License";
        internal const string Language = @"Software\JaldeMex\SoMachineBasic\01.04\Language\Preferred";

        internal readonly string Folder = Path.Combine(Path.GetTempPath(), "SeRegistration.Tests." + Guid.NewGuid());

        /// <summary>
        /// Runs before any Installation instance writes to the registry, so every registry write in
        /// the tests goes to the same temp folder.
        /// </summary>
        static Installation()
        {
            // Mono keeps HKEY_LOCAL_MACHINE and HKEY_USERS in this folder.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "SeRegistration.Tests.registry"));
        }

        internal Installation()
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(PathOf("author.txt"), "author");
            File.WriteAllText(PathOf("eula.txt"), "eula");
            // Two rules of part number, variant, maximum trial count and demo flag; the PN-100
            // line gives the MaxTrial 30 and IsDemo true that the tests expect for the PN-100 part
            // number.
            File.WriteAllText(PathOf("rules.txt"), "PN-100 3 30 1\nPN-200 4 5 0\n");
            // The script writes its arguments to a .tmp file and then renames it to
            // manager.sh.args, so a test that finds the .args file reads it complete.
            File.WriteAllText(PathOf("manager.sh"), "#!/bin/sh\necho \"$@\" > \"$0.tmp\" && mv \"$0.tmp\" \"$0.args\"\n");
            // Waits for chmod so the script is executable before any test launches it.
            Process.Start("chmod", "+x " + PathOf("manager.sh")).WaitForExit();

            Registry.SetValue(LicenseKey, "PartNumber", "PN-100");
            Registry.SetValue(LicenseKey, "SerialNumber", "SN-42");
            Registry.SetValue(LicenseKey, "Author", PathOf("author.txt"));
            Registry.SetValue(LicenseKey, "EulaPath", PathOf("eula.txt"));
            // HelpPath and License name the folder itself, which exists, so they satisfy the rule
            // that every path must exist.
            Registry.SetValue(LicenseKey, "HelpPath", Folder);
            Registry.SetValue(LicenseKey, "License", Folder);
            Registry.SetValue(LicenseKey, "LicenseManager", PathOf("manager.sh"));
            Registry.SetValue(LicenseKey, "RulesManager", PathOf("rules.txt"));
        }

        internal string PathOf(string name)
        {
            return Path.Combine(Folder, name);
        }

        internal static void HoldLicense(SoRegBrick.LicenseState state, SoRegBrick.ExpirationPolicy policy, long count)
        {
            CRegBrick.HeldLicenseState = (int)state;
            CRegBrick.HeldExpirationPolicy = (int)policy;
            CRegBrick.HeldExpirationNumber = count;
        }

        public void Dispose()
        {
            // Puts back the Error state, None policy, zero count and empty licensee names, so a
            // held licence never carries over to the next test.
            HoldLicense(SoRegBrick.LicenseState.Error, SoRegBrick.ExpirationPolicy.None, 0);
            CRegBrick.HeldCompanyName = CRegBrick.HeldSurname = CRegBrick.HeldForename = string.Empty;
            // Clears all three places that tests write language or licence values; false means a
            // missing key is not an error.
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\JaldeMex", false);
            Registry.Users.DeleteSubKeyTree(@".DEFAULT\Software\JaldeMex", false);
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\JaldeMex", false);
            Directory.Delete(Folder, true);
        }
    }
}
