using Lantedor.LicensePlateManagement.Contracts.DataContracts;

namespace Lantedor.LicensePlateManagement.ContractsHelper
{
    /// <summary>
    /// Helper class for handling different method of serialization
    /// for the ConnectionResult data contract
    /// </summary>
    public static class ConnectionResultHelper
    {
        /// <summary>
        /// Creates a Successful connection result
        /// </summary>
        /// <returns>A new instance of the successful connection result</returns>
        public static ConnectionResult Success()
        {
            // Error is set to null so that callers can rely on IsSuccessful alone.
            return new ConnectionResult
            {
                IsSuccessful = true,
                Error = null
            };
        }

        /// <summary>
        /// Creates an error connection result containing the error
        /// </summary>
        /// <param name="error">The error details</param>
        /// <returns>A new instance of the error connection result</returns>
        public static ConnectionResult Error(SystemError error)
        {
            // The given error is stored as is, including null, so a failed result may carry no
            // error details.
            return new ConnectionResult
            {
                IsSuccessful = false,
                Error = error
            };
        }
    }
}
