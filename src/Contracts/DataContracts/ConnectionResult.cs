namespace Lantedor.LicensePlateManagement.Contracts.DataContracts
{
    /// <summary>
    /// The result of a connection, with the error when it failed.
    /// </summary>
    public class ConnectionResult
    {
        public bool IsSuccessful { get; set; }
        public SystemError Error { get; set; }
    }
}
