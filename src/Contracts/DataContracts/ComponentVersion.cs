namespace Lantedor.LicensePlateManagement.Contracts.DataContracts
{
    /// <summary>
    /// The version of a component of an LPR unit, and whether it is acceptable.
    /// </summary>
    public class ComponentVersion
    {
        public bool IsKnownComponent { get; set; }
        public bool IsVersionAcceptable { get; set; }
        public string ComponentType { get; set; }
        public string ComponentId { get; set; }
        public string Version { get; set; }
        public string MinimumVersion { get; set; }
    }
}
