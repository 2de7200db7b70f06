/*
 * Builds a patroller with one LPR unit and writes it to a MemoryStream with the helpers' binary
 * Serialize. It reads the patroller back with PatrollerInfoHelper.Deserialize and prints it. It
 * then stores two named values in a new hit's AttributesXml and reads one back by name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Lantedor.LicensePlateManagement.Contracts.DataContracts;
using Lantedor.LicensePlateManagement.Contracts.Enumerations;
using Lantedor.LicensePlateManagement.ContractsHelper;

namespace Lantedor.LicensePlateManagement.Example
{
    /// <summary>
    /// Writes a PatrollerInfo and reads it back, then sets and gets hit attributes.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var patroller = new PatrollerInfo
            {
                PatrollerId = Guid.NewGuid(),
                PatrollerName = "Patroller 12",
                SoftwareVersion = "6.2.0",
                TimeZoneId = "Eastern Standard Time",
                PrivacySettings = new PrivacyDataSettings { LicensePlateImage = true },
                LprUnits = new List<PatrollerLprUnitInfo>
                {
                    new PatrollerLprUnitInfo
                    {
                        LprCamerasOrientations = new Dictionary<string, CameraOrientationType> { { "Front", (CameraOrientationType)1 } },
                        SoftwareVersion = "6.2.0",
                        FirmawareVersion = "3.1"
                    }
                },
                LastPatrollerNameUpdated = DateTime.UtcNow
            };

            var memory = new MemoryStream();
            patroller.Serialize(new BinaryWriter(memory));
            // The writer and the reader share this stream, so without rewinding the reader would
            // start at the end of what was written.
            memory.Position = 0;
            // The version decides which fields are read. PatrollerTests show that 1.3 is needed to
            // get back the privacy settings, the LPR units and LastPatrollerNameUpdated.
            var readBack = PatrollerInfoHelper.Deserialize(new BinaryReader(memory), new Version(1, 3));
            Console.Write(readBack.Print());

            var hit = new HitData();
            hit.SetAttribute(HitDataHelper.ConfidenceAttributeName, "90");
            hit.SetAttribute(HitDataHelper.CategoryAttributeName, "Permit");
            // The lookup parses the XML string again, and a name that is not present yields an
            // empty string.
            Console.WriteLine("Confidence: " + HitDataHelper.GetAttributeValueByName(hit.AttributesXml, HitDataHelper.ConfidenceAttributeName));
        }
    }
}
