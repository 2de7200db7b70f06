/*
 * Builds SystemError records, formats them as text and carries them inside SystemErrorException so
 * the record survives a throw. ThrowException wraps an error in that exception.
 * GenerateSystemError copies the carried error back out when given that exception as origin, and
 * otherwise builds a fresh error with ResourceId -1.
 */
using System;
using Lantedor.LicensePlateManagement.Contracts.DataContracts;
using Lantedor.LicensePlateManagement.Contracts.Enumerations;

namespace Lantedor.LicensePlateManagement.ContractsHelper
{
    public class SystemErrorException : Exception
    {
        public SystemError SystemError { get { return m_error; } }

        private readonly SystemError m_error;

        /// <summary>
        /// The message is built by error.Print in the chained constructor before the body stores
        /// error.
        /// </summary>
        public SystemErrorException(SystemError error) : this(error.Print())
        {
            m_error = error;
        }

        internal SystemErrorException(string message) : this(message, null) { }

        /// <summary>
        /// The error is optional, so an exception built from a message alone has a null
        /// SystemError.
        /// </summary>
        internal SystemErrorException(string message, Exception innerException, SystemError error = null) : base(message, innerException)
        {
            m_error = error;
        }
    }
    public static class SystemErrorHelper
    {
        public static SystemError GenerateSystemError()
        {
            return new SystemError { ResourceId = -1, ErrorType = ErrorType.Undefined };
        }

        public static SystemError GenerateSystemError(ErrorType errorType, Guid guid, Exception origin)
        {
            // When origin carries a SystemError, the errorType and guid arguments are ignored and
            // that error's fields are copied instead.
            var systemErrorException = origin as SystemErrorException;

            if (systemErrorException != null)
            {
                var innerSystemError = systemErrorException.SystemError;
                return new SystemError
                {
                    ResourceId = innerSystemError.ResourceId,
                    ErrorType = innerSystemError.ErrorType,
                    Guid = innerSystemError.Guid,
                    GuidParam = innerSystemError.GuidParam,
                    Origin = innerSystemError.Origin,
                    ResourceArguments = innerSystemError.ResourceArguments
                };
            }

            return new SystemError
                {
                    ResourceId = -1,
                    ErrorType = errorType,
                    Guid = guid,
                    Origin = origin
                };
        }

        public static string Print(this SystemError systemError)
        {
            // Yields five labelled lines; Description shows the numeric ResourceId, and an empty
            // or null ExceptionMessage prints as "None".
            return $"Entity: {systemError.Guid}{Environment.NewLine}Parameter: {systemError.GuidParam}{Environment.NewLine}Error code: {systemError.ErrorType}{Environment.NewLine}Description: {systemError.ResourceId}{Environment.NewLine}Exception: {(string.IsNullOrEmpty(systemError.ExceptionMessage) ? "None" : systemError.ExceptionMessage)}{Environment.NewLine}";
        }

        public static void ThrowException(this SystemError systemError, string prefixMessage)
        {
            // A null prefix adds nothing, and any other prefix goes on its own line ahead of the
            // Print text. Passing systemError to the exception lets GenerateSystemError recover it
            // later.
            throw new SystemErrorException((prefixMessage == null ? string.Empty : prefixMessage + Environment.NewLine) + systemError.Print(), new Exception(systemError.ExceptionMessage), systemError);
        }
    }
}
