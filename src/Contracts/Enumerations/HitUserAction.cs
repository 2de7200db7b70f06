namespace Lantedor.LicensePlateManagement.Contracts.Enumerations
{
    /// <summary>
    /// The action a user took on a hit.
    /// </summary>
    public enum HitUserAction
    {
    }
}
