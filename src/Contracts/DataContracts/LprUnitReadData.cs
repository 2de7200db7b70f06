namespace Lantedor.LicensePlateManagement.Contracts.DataContracts
{
    /// <summary>
    /// A read made by an LPR unit, with the unit's serial number and device name.
    /// </summary>
    public class LprUnitReadData : ReadData
    {
        public string LprUnitSerialNumber { get; set; }
        public string LprDeviceName { get; set; }
    }
}
