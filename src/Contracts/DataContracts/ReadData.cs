using System;

namespace Lantedor.LicensePlateManagement.Contracts.DataContracts
{
    /// <summary>
    /// A license plate read: where and when the plate was read, its number, state and images.
    /// </summary>
    public class ReadData
    {
        public Guid ReadId { get; set; }
        public DateTime TimestampUtc { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public double SnappedX { get; set; }
        public double SnappedY { get; set; }
        public string PlateNumber { get; set; }
        public string State { get; set; }
        public string AnalyticsInfos { get; set; }
        public byte[] LprImage { get; set; }
        public byte[] ContextImage { get; set; }
        public bool? HasValidWatermark { get; set; }
    }
}
