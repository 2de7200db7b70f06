namespace Lantedor.LicensePlateManagement.Contracts.Enumerations
{
    /// <summary>
    /// The type of a system error.
    /// </summary>
    public enum ErrorType
    {
        Undefined
    }
}
