using System;
using Lantedor.LicensePlateManagement.Contracts.Enumerations;

namespace Lantedor.LicensePlateManagement.Contracts.DataContracts
{
    /// <summary>
    /// A hit raised by a rule, with the user's action, its attributes XML and the reads behind it.
    /// </summary>
    public class HitData
    {
        public Guid HitId { get; set; }
        public Guid RuleId { get; set; }
        public HitType HitType { get; set; }
        public HitUserAction HitUserAction { get; set; }
        public DateTime TimestampUtc { get; set; }
        public string RejectReason { get; set; }
        public string AttributesXml { get; set; }
        public string DisplayPlateNumber { get; set; }
        public bool? HasValidWatermark { get; set; }
        public PatrollerReadData Read1 { get; set; }
        public PatrollerReadData Read2 { get; set; }
    }
}
