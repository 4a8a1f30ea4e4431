namespace JaldeMex.Automation.SoMachineBasic.Registration.SeRegistration
{
    using Microsoft.Win32;
    using RegBrickDotNetWrapper;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;
    using System.Threading;

    /// <summary>
    /// Class responsible of the license registration by using the registration brick.
    /// </summary>
    public class SoRegBrick : IDisposable
    {
        #region Constants
        /// <summary>
        /// Fail returned value.
        /// </summary>
        public static uint Fail = uint.MaxValue;

        /// <summary>
        /// Success returned value.
        /// </summary>
        public static uint Succeed = 0;

        /// <summary>
        /// Product name constant.
        /// </summary>
        private const string ProductRegistryName = "SoMachineBasic";

        /// <summary>
        /// Product version constant.
        /// </summary>
        private const string ProductRegistryVersion = "01.04";
        #endregion

        #region Enums
        /// <summary>
        /// Represents a licence status.
        /// </summary>
        public enum LicenseState
        {
            /// <summary>
            /// Invalid license status.
            /// </summary>
            Error = 10,

            /// <summary>
            /// Trial status.
            /// </summary>
            Trial = 11,

            /// <summary>
            /// Registered status.
            /// </summary>
            Registered = 13,

            /// <summary>
            /// Expired status.
            /// </summary>
            Expired = 14,

            /// <summary>
            /// Transfered status.
            /// </summary>
            Transferred = 15
        }

        /// <summary>
        /// Represents a license expiration policy.
        /// </summary>
        public enum ExpirationPolicy
        {
            /// <summary>
            /// None expiration policy.
            /// </summary>
            None = 16,

            /// <summary>
            /// N-days policy.
            /// </summary>
            NDaysRemaining = 2,

            /// <summary>
            /// N-counter policy.
            /// </summary>
            NLaunchesRemaining = 1,

            /// <summary>
            /// N-days policy before reminder.
            /// </summary>
            NDaysBeforeReminder = 6,

            /// <summary>
            /// N-counter policy before reminder.
            /// </summary>
            NLaunchesBeforeReminder = 5
        }

        /// <summary>
        /// Represents all the registration information's types.
        /// </summary>
        public enum Properties
        {
            /// <summary>
            /// Part number property.
            /// </summary>
            PartNumber = 0,

            /// <summary>
            /// Serial number property.
            /// </summary>
            SerialNumber, //1

            /// <summary>
            /// Maximum trial property.
            /// </summary>
            MaxTrial, //2

            /// <summary>
            /// License status property.
            /// </summary>
            LicenseState, //3

            /// <summary>
            /// Meaning license status property.
            /// </summary>
            MeaningLicenseState, //4

            /// <summary>
            /// Expiration policy property.
            /// </summary>
            ExpirationPolicy, //5

            /// <summary>
            /// Meaning expiration policy property.
            /// </summary>
            MeaningExpirationPolicy, //6

            /// <summary>
            /// Expiration number property.
            /// </summary>
            ExpirationNumber, //7

            /// <summary>
            /// Has expired property.
            /// </summary>
            HasExpired, //8

            /// <summary>
            /// Is a demo property.
            /// </summary>
            IsDemo, //9

            /// <summary>
            /// Licensee's company name property.
            /// </summary>
            CompanyName, //10

            /// <summary>
            /// Licensee's surname property.
            /// </summary>
            LicenseeSurname, //11

            /// <summary>
            /// Licensee's forename property.
            /// </summary>
            LicenseeForename // 12
        }
        #endregion

        #region Attributes

        #region Registry path/keys and language
        private readonly string _registryLocalMachineLicensePath;
        private readonly string _registryDefaultPreferredLanguagePath;
        private readonly string _registryUserPreferredLanguagePath;
        private readonly string _registryPreferredLanguageKey;
        private readonly List<string> _registryKeysVar;
        private readonly List<string> _registryKeysPath;
        private int _language;
        #endregion

        #region Product name/version
        /// <summary>
        /// Product registration name.
        /// </summary>
        private readonly string _productRegistryName;

        /// <summary>
        /// Product registration version.
        /// </summary>
        private readonly string _productRegistryVersion;
        #endregion

        #region Registration Brick attributes.
        /// <summary>
        /// Defines the registration kernel.
        /// </summary>
        private static CBrickKernel32 _kernel;

        /// <summary>
        /// Defines the static registration instance initialization status.
        /// </summary>
        private static bool _init;

        /// <summary>
        /// Defines the registration rules license manager wrapper.
        /// </summary>
        private readonly CBrickRMWrapper _rulesLicenseManagerWrapper;

        /// <summary>
        /// Defines the registration instance.
        /// </summary>
        private CRegBrick _registration;

        /// <summary>
        /// Defines the active opened object.
        /// </summary>
        private bool _open;
        #endregion
        #endregion

        #region Properties
        /// <summary>
        /// Gets a value indicating whether the registration object has been initialized or not.
        /// </summary>
        public bool IsInitialized
        {
            get
            {
                // Both flags must be set. The kernel can be initialized while this instance failed
                // to open its registration.
                return _init && _open;
            }
        }
        #endregion

        #region Constructors / destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="SoRegBrick"/> class.
        /// </summary>
        public SoRegBrick()
        {
            _language = 0;

            _productRegistryName = ProductRegistryName;
            _productRegistryVersion = ProductRegistryVersion;

            // The licence, default-language and user-language paths all include the product name
            // and version, so a different version reads a separate set of keys.
            _registryLocalMachineLicensePath = @"HKEY_LOCAL_MACHINE\SOFTWARE\JaldeMex\" + _productRegistryName + @"\" + _productRegistryVersion + @"\License";
            _registryDefaultPreferredLanguagePath = @"HKEY_USERS\.DEFAULT\Software\JaldeMex\" + _productRegistryName + @"\" + _productRegistryVersion + @"\Language\Preferred";
            _registryUserPreferredLanguagePath = @"HKEY_CURRENT_USER\Software\JaldeMex\" + _productRegistryName + @"\" + _productRegistryVersion + @"\Language\Preferred";
            _registryPreferredLanguageKey = "LCID";

            _registryKeysPath = new List<string> { "Author", "EulaPath", "HelpPath", "License", "LicenseManager", "RulesManager" };
            _registryKeysVar = new List<string> { "PartNumber", "SerialNumber" };

            // Both registry groups must pass before any kernel work starts. PartNumber and
            // SerialNumber only need to exist. The path-valued keys must also name an existing
            // file or directory. If either check fails, the shared init flag is cleared and the
            // rules wrapper stays null.
            if (!WinRegKeysAvailables(_registryLocalMachineLicensePath, _registryKeysVar) || !WinRegKeysAndPathesAvailables(_registryLocalMachineLicensePath, _registryKeysPath))
            {
                _init = false;
                return;
            }

            // The kernel and the init flag are static, so the kernel is created and its rules
            // library loaded only once per process. Later instances reuse it as long as the
            // registry check passes. A failed registry check clears the shared flag, and the next
            // instance that passes creates the kernel again.
            if (!_init)
            {
                _kernel = new CBrickKernel32(_productRegistryName, _productRegistryVersion);
                _kernel.LoadRulesLibrary(_productRegistryName, _productRegistryVersion);
                _init = _kernel.IsInitialized();
            }

            if (_init)
            {
                _rulesLicenseManagerWrapper = new CBrickRMWrapper();

                // Opening happens right after construction, so IsInitialized is true only when the
                // kernel initialized and a registration instance was created and initialized
                // successfully.
                _open = Open() == Succeed;
            }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="SoRegBrick"/> class.
        /// </summary>
        ~SoRegBrick()
        {
            Dispose(false);
        }
        #endregion

        /// <summary>
        /// Dispose object and all its sub-objects.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Dispose object and all its sub-objects.
        /// </summary>
        /// <param name="dispose">True if dispose have to be done.</param>
        protected virtual void Dispose(bool dispose)
        {
            // The dispose flag is not used. Finalization and explicit Dispose both close the
            // registration only when it is still open, and neither suppresses finalization.
            if (IsInitialized)
            {
                TryClose();
            }
        }

        /// <summary>
        /// Method that opens the registration brick. It is automatically called when the instantiation is done.
        /// </summary>
        /// <returns>
        /// Returns Succeed if the registration object is correctly initialized, Fail otherwise.
        /// </returns>
        public uint Open()
        {
            uint returnValue = Fail;

            if (_init)
            {
                // The result code is stored and also decides _open, so a failed re-open marks the
                // brick closed even if an earlier open succeeded.
                _open = (returnValue = CreateInstanceCRegBrick(out _registration)) == Succeed;
            }

            return returnValue;
        }

        /// <summary>
        /// Method that closes the registration brick. It should be called at the end of the session or when the registration object is no longer used.
        /// </summary>
        public void Close()
        {
            // This does nothing when the brick is not open, so calling it twice is harmless.
            // Unlike TryClose, any exception from Dispose leaves the instance marked open.
            if (_init && _open)
            {
                _registration.Dispose();
                _registration = null;
                _open = false;
            }
        }

        /// <summary>
        /// Method that closes the registration brick without raising any exception even if the registration brick is already closed.
        /// </summary>
        public void TryClose()
        {
            if (_init && _open)
            {
                // Only ThreadInterruptedException is swallowed. Even when it is, the instance is
                // marked closed, although _registration keeps its reference. Other exceptions
                // escape before _open is cleared.
                try
                {
                    _registration.Dispose();
                    _registration = null;
                }
                catch (ThreadInterruptedException)
                {
                }

                _open = false;
            }
        }

        /// <summary>
        /// Directly gets somes licence informations from the registration brick. Refer to the Properties enumeration for more informations.
        /// </summary>
        /// <param name="property">The property to get.</param>
        /// <returns>The property value.</returns>
        public object GetValue(Properties property)
        {
            switch (property)
            {
                case Properties.PartNumber:
                    return this.GetPartNumber();

                case Properties.SerialNumber:
                    return this.GetSerialNumber();

                case Properties.MaxTrial:
                    return this.GetMaximumTrial();

                case Properties.LicenseState:
                    return this.GetLicenseState();

                case Properties.MeaningLicenseState:
                    return this.GetMeaningOfLicenseState();

                case Properties.ExpirationPolicy:
                    return this.GetExpirationPolicy();

                case Properties.MeaningExpirationPolicy:
                    return this.GetMeaningOfExpirationPolicy();

                case Properties.ExpirationNumber:
                    return this.GetExpirationNumber();

                case Properties.HasExpired:
                    return this.HasExpired();

                case Properties.IsDemo:
                    return this.IsADemoVersion();

                case Properties.CompanyName:
                    string companyname = string.Empty;
                    // Unlike the other licensee fields, this one calls Open first. That creates
                    // and initializes a new registration instance and updates _open before the
                    // name is read. The result is an empty string when that open does not succeed.
                    if (Open() == Succeed)
                    {
                        companyname = _registration.m_strLicenseeCompanyName;
                    }

                    return companyname;

                case Properties.LicenseeSurname:
                    string surname = string.Empty;
                    // No reopen is done here, so an unopened brick returns an empty string.
                    if (_open)
                    {
                        surname = _registration.m_strLicenseeSurname;
                    }

                    return surname;

                case Properties.LicenseeForename:
                    string forename = string.Empty;
                    if (_open)
                    {
                        forename = _registration.m_strLicenseeForename;
                    }

                    return forename;

                // Returns null only for a value outside the Properties enum.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Indicates if the opened license is a demo.
        /// </summary>
        /// <returns>Returns true if it is a demo version, false otherwise.</returns>
        public bool IsADemoVersion()
        {
            bool returnValue = false;

            if (_open)
            {
                // Demo status is decided by the rules library from the part number held by the
                // open registration. Any non-Succeed result is reported as not a demo.
                uint findResult = _rulesLicenseManagerWrapper.Rules_IsDemo(_registration.m_strPartNumber, ref returnValue);

                if (findResult != Succeed)
                {
                    returnValue = false;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Gets the maximum number of launches that reminds the remaining count. Only applicable if the license expiration policy is NLaunchesBeforeReminder.
        /// </summary>
        /// <returns>
        /// The maximum number of launches, -1 if an error is raised.
        /// </returns>
        public int GetMaximumTrial()
        {
            int returnValue = -1;

            if (_open)
            {
                int variantReturnValue = 0;
                uint findResult;

                // Two steps are needed: the part number is first resolved to a variant, and the
                // maximum trial count is looked up from that variant. A failure at either step
                // returns -1.
                findResult = _rulesLicenseManagerWrapper.Rules_GetVariantFromRef(_registration.m_strPartNumber, ref variantReturnValue);

                if (findResult == Succeed)
                {
                    findResult = _rulesLicenseManagerWrapper.Rules_GetMaxTrialNumber(variantReturnValue, ref returnValue);

                    if (findResult != Succeed)
                    {
                        returnValue = -1;
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Gets the opened license state.
        /// </summary>
        /// <returns>The opened license state.</returns>
        public LicenseState GetLicenseState()
        {
            LicenseState licenseState = LicenseState.Error;

            if (_open)
            {
                // Error and Transferred are both reported as Expired, so callers never receive
                // Error or Transferred from this method; an unopened brick still yields Error. Any
                // other raw value, such as Trial or Registered, is cast through unchanged.
                switch ((LicenseState)_registration.m_LicenseState)
                {
                    case LicenseState.Error:
                    case LicenseState.Expired:
                    case LicenseState.Transferred:
                        licenseState = LicenseState.Expired;
                        break;

                    default:
                        licenseState = (LicenseState)_registration.m_LicenseState;
                        break;
                }
            }

            return licenseState;
        }

        /// <summary>
        /// Gets the readable license state to display to the user.
        /// </summary>
        /// <returns>A representation of the opened license state that can be displayed to the user.</returns>
        public string GetMeaningOfLicenseState()
        {
            string state = string.Empty;

            if (_open)
            {
                switch ((LicenseState)_registration.m_LicenseState)
                {
                    case LicenseState.Trial:
                        state = LocalizationResources.LicenseStateTrial;
                        break;

                    case LicenseState.Registered:
                        state = LocalizationResources.LicenseStateAuthorized;
                        break;

                    case LicenseState.Expired:
                        state = LocalizationResources.LicenseStateExpired;
                        break;

                    case LicenseState.Transferred:
                        state = LocalizationResources.LicenseStateTransfered;
                        break;

                    case LicenseState.Error:
                        state = LocalizationResources.LicenseStateErrorRaised;
                        break;

                    default:
                        break;
                }
            }

            return state;
        }

        /// <summary>
        /// Gets the opened license expiration policy.
        /// </summary>
        /// <returns>The opened license expiration policy.</returns>
        public ExpirationPolicy GetExpirationPolicy()
        {
            // When the brick is not open, NDaysRemaining is returned, not None, so callers cannot
            // tell a closed brick from an N-days licence by this value alone.
            ExpirationPolicy expirationPolicy = ExpirationPolicy.NDaysRemaining;

            if (_open)
            {
                expirationPolicy = (ExpirationPolicy)_registration.m_ExpirationPolicy;
            }

            return expirationPolicy;
        }

        /// <summary>
        /// Gets the readable license expiration policy to display to the user.
        /// </summary>
        /// <returns>A representation of the opened license expiration policy that can be displayed to the user.</returns>
        public string GetMeaningOfExpirationPolicy()
        {
            string policy = string.Empty;

            if (_open)
            {
                // None has no readable text, and neither does any value outside this enum, so both
                // produce an empty string.
                switch ((ExpirationPolicy)_registration.m_ExpirationPolicy)
                {
                    case ExpirationPolicy.NDaysRemaining:
                        policy = LocalizationResources.ExpirationPolicyDemo;
                        break;

                    case ExpirationPolicy.NLaunchesRemaining:
                        policy = LocalizationResources.ExpirationPolicyExecutionCount;
                        break;

                    case ExpirationPolicy.NLaunchesBeforeReminder:
                        policy = LocalizationResources.ExpirationPolicyPeriodic;
                        break;

                    case ExpirationPolicy.NDaysBeforeReminder:
                        policy = LocalizationResources.ExpirationPolicyShareware;
                        break;

                    default:
                        break;
                }
            }

            return policy;
        }

        /// <summary>
        /// Gets the the number of days remaining on a N-days expiration policy, or the number of remaining session on a N-counters expiration policy. Only applicable if the license expiration policy is NDaysRemaining, or NLaunchesRemaining.
        /// </summary>
        /// <returns>
        /// The remaining days or launch count, -1 if an error is raised.
        /// </returns>
        public long GetExpirationNumber()
        {
            long expirationNumber = -1;

            if (_open)
            {
                // The raw counter is returned as is, whatever the policy. When the brick is not
                // open, it is -1.
                expirationNumber = _registration.m_lExpirationNumber;
            }

            return expirationNumber;
        }

        /// <summary>
        /// Gets the license part number.
        /// </summary>
        /// <returns>The license part number, string.empty if an error is raised.</returns>
        public string GetPartNumber()
        {
            string partNumber = string.Empty;

            if (_open)
            {
                // This reads the original part number. The demo and trial checks use a different
                // member, m_strPartNumber.
                partNumber = _registration.m_strOriginalPartNumber;
            }

            return partNumber;
        }

        /// <summary>
        /// Gets the license serial number.
        /// </summary>
        /// <returns>The license serial number, string.empty if an error is raised.</returns>
        public string GetSerialNumber()
        {
            string serialNumber = string.Empty;

            if (_open)
            {
                serialNumber = _registration.m_strSerialNumber;
            }

            return serialNumber;
        }

        /// <summary>
        /// Gets a boolean indicating whether the license has expired or not.
        /// </summary>
        /// <returns>True if the license has expired, false otherwise.</returns>
        public bool HasExpired()
        {
            bool hasExpired = true;

            if (_open)
            {
                // Error, Expired and Transferred all count as expired, which matches the states
                // that GetLicenseState folds into Expired. An unopened brick keeps the default of
                // true, so it is treated as expired.
                hasExpired = (LicenseState)_registration.m_LicenseState == LicenseState.Expired ||
                             (LicenseState)_registration.m_LicenseState == LicenseState.Transferred ||
                             (LicenseState)_registration.m_LicenseState == LicenseState.Error;
            }

            return hasExpired;
        }

        /// <summary>
        /// Method that lowers the license validity.
        /// If the license is a N-days license, the validity is lowered by a day.
        /// If it is a N-Shot license, the number of remaining shots is lowered by 1.
        /// </summary>
        /// <returns>
        /// Returns Succeed if the counter is decremented, Fail otherwise.
        /// </returns>
        public uint DecrementExpirationNumber()
        {
            uint returnValue = Fail;

            if (_open)
            {
                // The brick's result code is passed straight through. If the brick is not open,
                // nothing is decremented and Fail is returned.
                returnValue = _registration.DecrementLaunchCounter();
            }

            return returnValue;
        }

        /// <summary>
        /// Gets a custom resource from the registration resource files.
        /// </summary>
        /// <param name="resId">Resource id.</param>
        /// <param name="resText">Resource.</param>
        /// <returns>
        /// Returns Succeed if the resource string was correctly retrieved, Fail otherwise.
        /// </returns>
        public uint GetResourceText(uint resId, ref string resText)
        {
            uint returnValue = Fail;

            if (_open)
            {
                returnValue = _registration.GetResourceText(resId, ref resText);
            }

            return returnValue;
        }

        /// <summary>
        /// Displays the registration wizard to launch an activation or deactivation.
        /// </summary>
        /// <param name="reminder">
        /// If true the wizard is launched immediatly if the policy type is 
        /// POLICY_REMINDER_COUNTERS or POLICY_REMINDER_DELAY. 
        /// If false the wizard is not displayed. Please refer to reminder methods.
        /// </param>
        /// <param name="additionalCommandLineParameters">
        /// This argument is optionnal. It allows to provide additional command line to RegBrick.
        /// </param>
        /// <returns>
        /// Succeed if the wizard was correctly displayed, Fail otherwise.
        /// </returns>
        public uint ShowWizard(bool reminder, string additionalCommandLineParameters=null)
        {
            uint returnValue = Fail;

            if (_open)
            {
                // The foreground switch is always sent first. Extra parameters are appended
                // directly after it, with no separator added, so they must begin with their own
                // leading space.
                string cmdLineParams = " -SET_IN_FOREGROUND" + (additionalCommandLineParameters ?? string.Empty);
                returnValue = _registration.LaunchRegistrationWizard(reminder, cmdLineParams, null);
            }

            return returnValue;
        }

        #region Internal methods

        /// <summary>
        /// Create the Registration/Activation Brick instance with user preferred language.
        /// </summary>
        /// <param name="registration">CRegBrick instance.</param>
        /// <returns>Succeed if RegBrick is created, Fail otherwise.</returns>
        private uint CreateInstanceCRegBrick(out CRegBrick registration)
        {
            // A new registration object is created on every call, so each Open replaces the
            // previous instance without disposing it.
            registration = new CRegBrick(this._productRegistryName, this._productRegistryVersion);

            try
            {
                try
                {
                    // The per-user LCID is read first. A missing value yields the default 0, which
                    // falls through to the machine-wide default under HKEY_USERS\.DEFAULT. If that
                    // default is non-zero, it is copied back to the current user so later reads
                    // find it directly.
                    this._language = int.Parse(Registry.GetValue(this._registryUserPreferredLanguagePath, this._registryPreferredLanguageKey, 0).ToString());

                    if (this._language == 0)
                    {
                        this._language = int.Parse(Registry.GetValue(this._registryDefaultPreferredLanguagePath, this._registryPreferredLanguageKey, 0).ToString());

                        if (this._language != 0)
                        {
                            Registry.SetValue(this._registryUserPreferredLanguagePath, this._registryPreferredLanguageKey, this._language);
                        }
                    }
                }
                catch
                {
                    // If the per-user read threw but no language had been set yet, the
                    // default-user value is tried once more. If this read also throws, the outer
                    // handler takes over.
                    if (this._language == 0)
                    {
                        this._language = int.Parse(Registry.GetValue(this._registryDefaultPreferredLanguagePath, this._registryPreferredLanguageKey, 0).ToString());

                        if (this._language != 0)
                        {
                            Registry.SetValue(this._registryUserPreferredLanguagePath, this._registryPreferredLanguageKey, this._language);
                        }
                    }
                }
            }
            catch // Corrupted registry
            {
                this._language = 0x0409; // en-US
            }

            try
            {
                // Any exception other than StackOverflowException thrown by Initialize leaves this
                // method and propagates to Open and the constructor.
                return registration.Initialize(this._language, false);
            }
            catch (System.StackOverflowException)
            {
                return SoRegBrick.Fail;
            }
        }

        /// <summary>
        /// Checks if the key(s) exist in the Windows registry.
        /// </summary>
        /// <param name="path">The path to search for the keys.</param>
        /// <param name="keys">The key(s) to search in the registry.</param>
        /// <returns>True if the key(s) was(were) found, false otherwise.</returns>
        private bool WinRegKeysAvailables(string path, IEnumerable<string> keys)
        {
            // A null or empty path or key list counts as unavailable, not as an error.
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            if (keys == null)
            {
                return false;
            }

            foreach (var key in keys)
            {
                // Only presence is checked here. Any non-null value, including an empty string,
                // counts as available. An empty key list returns true.
                if (Registry.GetValue(path, key, null) == null)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks if the key(s) exist in the Windows registry and if the directories or files they point to exist.
        /// </summary>
        /// <param name="path">The path to search for the keys.</param>
        /// <param name="keys">The key(s) to search in the registry.</param>
        /// <returns>True if the key(s) was(were) found and point to existing paths, false otherwise.</returns>
        private bool WinRegKeysAndPathesAvailables(string path, IEnumerable<string> keys)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            if (keys == null)
            {
                return false;
            }

            // The query is lazy, so each registry value is read while the loop runs. The loop
            // stops at the first key that is empty or missing, or whose value names neither an
            // existing directory nor an existing file.
            var usefullinfos = from key in keys
                               select (string)Registry.GetValue(path, key, null);

            foreach(var curPath in usefullinfos)
            {
                if(string.IsNullOrEmpty(curPath))
                    return false;

                if(!Directory.Exists(curPath) && !File.Exists(curPath))
                    return false;
            }

            return true;
        }
        #endregion
    }
}
