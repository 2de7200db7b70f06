using System.Collections.Generic;
using Lantedor.LicensePlateManagement.Contracts.Enumerations;

namespace Lantedor.LicensePlateManagement.Contracts.DataContracts
{
    /// <summary>
    /// An LPR unit of a patroller: the orientation of each camera and the unit's versions.
    /// </summary>
    public class PatrollerLprUnitInfo
    {
        public Dictionary<string, CameraOrientationType> LprCamerasOrientations { get; set; }
        public string SoftwareVersion { get; set; }
        public string FirmawareVersion { get; set; }
    }
}
