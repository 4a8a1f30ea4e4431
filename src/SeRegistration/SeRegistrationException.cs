using System;

namespace JaldeMex.Automation.SoMachineBasic.Registration.SERegistration
{
    /// <summary>
    /// Serializable lets the exception cross application domain boundaries; subclasses carry no
    /// fields of their own.
    /// </summary>
    [Serializable]
    public class SeRegistrationException : Exception
    {
        public SeRegistrationException()
        {
        }

        public SeRegistrationException(string errorMessage)
            : base(errorMessage)
        {
        }

        public SeRegistrationException(string errorMessage, Exception innerException)
            : base(errorMessage, innerException)
        {
        }

        public string ErrorMessage
        {
            // The message is returned as an invariant-culture string, so output does not depend on
            // the user's locale.
            get { return Message.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }
    }

    /// <summary>
    /// Raised when a registration brick cannot be created.
    /// </summary>
    public class CannotBeInstanciatedRegBrickException : SeRegistrationException
    {
        public CannotBeInstanciatedRegBrickException()
        {
        }

        public CannotBeInstanciatedRegBrickException(string errorMessage)
            : base(errorMessage)
        {
        }

        public CannotBeInstanciatedRegBrickException(string errorMessage, Exception innerException)
            : base(errorMessage, innerException)
        {
        }
    }
}
