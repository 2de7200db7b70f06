namespace Lantedor.LicensePlateManagement.Contracts.DataContracts
{
    /// <summary>
    /// Which read data is kept private.
    /// </summary>
    public class PrivacyDataSettings
    {
        public bool LicensePlateImage { get; set; }
        public bool ContextImage { get; set; }
        public bool TireImage { get; set; }
        public bool LicensePlateNumber { get; set; }
    }
}
