namespace Lantedor.LicensePlateManagement.Contracts.Enumerations
{
    /// <summary>
    /// The kind of a patroller.
    /// </summary>
    public enum PatrollerSubtype
    {
    }
}
