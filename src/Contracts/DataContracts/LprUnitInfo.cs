/*
 * Describes one LPR unit as plain settable properties, which LprUnitInfoHelper compares and
 * prints.
 */
using System;
using System.Collections.Generic;

namespace Lantedor.LicensePlateManagement.Contracts.DataContracts
{
    /// <summary>
    /// An LPR unit: where it is reached, its versions, cameras and component versions.
    /// </summary>
    public class LprUnitInfo
    {
        /// <summary>
        /// LprUnitInfoHelper.Equals ignores this name, so units that differ only here compare
        /// equal.
        /// </summary>
        public string FriendlyName { get; set; }
        public string MachineName { get; set; }
        public string IPAddress { get; set; }
        public string SerialNumber { get; set; }
        public string FirmwareVersion { get; set; }
        public string SoftwareVersion { get; set; }
        public int WcfServicePort { get; set; }
        public bool Connected { get; set; }
        public int Capabilities { get; set; }
        /// <summary>
        /// Compared without regard to order, and a null list never equals a filled one.
        /// </summary>
        public List<string> LprCameraNames { get; set; }
        public List<string> ContextCameraNames { get; set; }
        public List<ComponentVersion> ComponentVersionsCompatiblity { get; set; }
        public Guid PlateReaderInstanceId { get; set; }
    }
}
