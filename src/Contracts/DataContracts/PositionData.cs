using System;

namespace Lantedor.LicensePlateManagement.Contracts.DataContracts
{
    /// <summary>
    /// A position of the vehicle, with its heading and speed.
    /// </summary>
    public class PositionData
    {
        public Guid PositionId { get; set; }
        public DateTime TimestampUtc { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Heading { get; set; }
        public double Speed { get; set; }
    }
}
