/*
 * Holds a patroller's identity and settings, which PatrollerInfoHelper reads back according to a
 * stream version.
 */
using System;
using System.Collections.Generic;
using Lantedor.LicensePlateManagement.Contracts.Enumerations;

namespace Lantedor.LicensePlateManagement.Contracts.DataContracts
{
    /// <summary>
    /// A patroller: its identity, versions, privacy settings and LPR units.
    /// </summary>
    public class PatrollerInfo
    {
        public Guid PatrollerId { get; set; }
        public PatrollerSubtype PatrollerType { get; set; }
        public string PatrollerName { get; set; }
        public string SoftwareVersion { get; set; }
        public string TimeZoneId { get; set; }
        public string IPAddress { get; set; }
        public string MachineName { get; set; }
        /// <summary>
        /// Read back only from stream version 1.2 on; version 1.1 leaves privacy off.
        /// </summary>
        public PrivacyDataSettings PrivacySettings { get; set; }
        /// <summary>
        /// Read back only from version 1.3, together with LastPatrollerNameUpdated; earlier
        /// versions give an empty list.
        /// </summary>
        public List<PatrollerLprUnitInfo> LprUnits { get; set; }
        public DateTime LastPatrollerNameUpdated { get; set; }
    }
}
