namespace Lantedor.LicensePlateManagement.Contracts.Enumerations
{
    /// <summary>
    /// The type of a hit.
    /// </summary>
    public enum HitType
    {
    }
}
