using System;
using Lantedor.LicensePlateManagement.Contracts.Enumerations;

namespace Lantedor.LicensePlateManagement.Contracts.DataContracts
{
    /// <summary>
    /// An error of the system: its type, the entities it concerns and the exception it comes from.
    /// </summary>
    public class SystemError
    {
        private Exception m_origin;

        public int ResourceId { get; set; }
        public ErrorType ErrorType { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidParam { get; set; }
        public string[] ResourceArguments { get; set; }
        public string ExceptionMessage { get; set; }

        /// <summary>
        /// The exception the error comes from; setting it sets ExceptionMessage to its message.
        /// </summary>
        public Exception Origin
        {
            get { return m_origin; }
            set
            {
                m_origin = value;
                ExceptionMessage = value?.Message;
            }
        }
    }
}
