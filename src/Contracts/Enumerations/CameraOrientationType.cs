namespace Lantedor.LicensePlateManagement.Contracts.Enumerations
{
    /// <summary>
    /// The orientation of a camera on the vehicle.
    /// </summary>
    public enum CameraOrientationType
    {
    }
}
