using System;
using Lantedor.LicensePlateManagement.Contracts.Enumerations;

namespace Lantedor.LicensePlateManagement.Contracts.DataContracts
{
    /// <summary>
    /// A read made by a patroller, with the patrol context and the position of the vehicle.
    /// </summary>
    public class PatrollerReadData : ReadData
    {
        public Guid UserId { get; set; }
        public Guid RuleId { get; set; }
        public Guid LotId { get; set; }
        public Guid PermitId { get; set; }
        public bool IsManualEntry { get; set; }
        public bool IsProtected { get; set; }
        public int CivicNumber { get; set; }
        public string StreetName { get; set; }
        public CameraOrientationType CameraOrientation { get; set; }
        public byte[] OverviewOrTireImage { get; set; }
        public PositionData PositionData { get; set; }
    }
}
