/*
 * Subtype of SeRegistrationException that callers can catch apart from its siblings; it adds no
 * state, so every constructor passes its arguments straight to the matching base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Registration.SERegistration
{
    [Serializable]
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

        protected NotOpenedRegBrickException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
