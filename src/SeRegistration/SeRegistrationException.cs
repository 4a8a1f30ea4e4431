using System;
using System.Runtime.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Registration.SERegistration
{
    /// <summary>
    /// Serializable, with the serialization constructor, lets the exception cross application
    /// domain boundaries; subclasses carry no fields of their own, but each is marked and has the
    /// constructor too, as neither is inherited.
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

        protected SeRegistrationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public string ErrorMessage
        {
            get { return Message; }
        }
    }

    /// <summary>
    /// Raised when a registration brick cannot be created.
    /// </summary>
    [Serializable]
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

        protected CannotBeInstanciatedRegBrickException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
