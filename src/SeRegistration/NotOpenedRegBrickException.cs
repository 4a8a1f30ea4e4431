using System;

namespace JaldeMex.Automation.SoMachineBasic.Registration.SERegistration
{
    /// <summary>
    /// Raised when a registration brick is used before it has been opened.
    /// </summary>
    public class NotOpenedRegBrickException : SeRegistrationException
    {
        public NotOpenedRegBrickException()
        {
        }

        public NotOpenedRegBrickException(string errorMessage)
            : base(errorMessage)
        {
        }

        public NotOpenedRegBrickException(string errorMessage, Exception innerException)
            : base(errorMessage, innerException)
        {
        }
    }
}
