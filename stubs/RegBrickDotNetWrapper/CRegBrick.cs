// Stand-in for the maker's registration brick, which cannot be had here. It holds no licence: the
// licence it reports starts unlicensed, and only a test's own call sets another.
using System;
using System.ComponentModel;
using System.Diagnostics;
using Microsoft.Win32;

namespace RegBrickDotNetWrapper
{
    public class CRegBrick : IDisposable
    {
        private const uint Done = 0;
        private const uint Failed = uint.MaxValue;

        // The held licence: Error state, None policy, no count and no licensee.
        internal static int HeldLicenseState = 10;
        internal static int HeldExpirationPolicy = 16;
        internal static long HeldExpirationNumber;
        internal static string HeldCompanyName = string.Empty;
        internal static string HeldSurname = string.Empty;
        internal static string HeldForename = string.Empty;

        private readonly string _licenseKey;
        private int _language;

        public string m_strOriginalPartNumber;
        public string m_strPartNumber;
        public string m_strSerialNumber;
        public int m_LicenseState;
        public int m_ExpirationPolicy;
        public long m_lExpirationNumber;
        public string m_strLicenseeCompanyName;
        public string m_strLicenseeSurname;
        public string m_strLicenseeForename;

        public CRegBrick(string name, string version)
        {
            _licenseKey = CBrickKernel32.LicenseKey(name, version);
        }

        /// <summary>
        /// Reads the part and serial numbers from the licence key and the held licence.
        /// </summary>
        /// <param name="language">The LCID whose resource texts GetResourceText reads.</param>
        /// <param name="option">Passed as false by its caller; not used here.</param>
        public uint Initialize(int language, bool option)
        {
            _language = language;
            m_strOriginalPartNumber = m_strPartNumber = Convert.ToString(Registry.GetValue(_licenseKey, "PartNumber", null));
            m_strSerialNumber = Convert.ToString(Registry.GetValue(_licenseKey, "SerialNumber", null));
            m_LicenseState = HeldLicenseState;
            m_ExpirationPolicy = HeldExpirationPolicy;
            m_lExpirationNumber = HeldExpirationNumber;
            m_strLicenseeCompanyName = HeldCompanyName;
            m_strLicenseeSurname = HeldSurname;
            m_strLicenseeForename = HeldForename;
            return Done;
        }

        /// <summary>
        /// Lowers the count of an N-launches (1) or N-days (2) licence that has some left.
        /// </summary>
        public uint DecrementLaunchCounter()
        {
            if ((HeldExpirationPolicy != 1 && HeldExpirationPolicy != 2) || HeldExpirationNumber <= 0)
            {
                return Failed;
            }

            HeldExpirationNumber--;
            m_lExpirationNumber--;
            return Done;
        }

        /// <summary>
        /// Reads a text of the licence key's Resources subkey of the language given to Initialize.
        /// </summary>
        public uint GetResourceText(uint resId, ref string resText)
        {
            var text = Registry.GetValue(_licenseKey + @"\Resources\" + _language, resId.ToString(), null) as string;
            if (text == null)
            {
                return Failed;
            }

            resText = text;
            return Done;
        }

        /// <summary>
        /// Starts the program that the licence key's LicenseManager value names, without waiting.
        /// </summary>
        public uint LaunchRegistrationWizard(bool reminder, string commandLine, object owner)
        {
            try
            {
                using (Process.Start(new ProcessStartInfo((string)Registry.GetValue(_licenseKey, "LicenseManager", null), commandLine) { UseShellExecute = false }))
                {
                    return Done;
                }
            }
            catch (Exception e) when (e is Win32Exception || e is InvalidOperationException)
            {
                return Failed;
            }
        }

        public void Dispose()
        {
        }
    }
}
