/*
 * Round-trips reads, positions and hits through the binary helpers. It also checks how named
 * values are kept as XML in a hit's AttributesXml and a read's AnalyticsInfos. Names match without
 * regard to case, and setting a name a second time replaces its value. ReadDataHelper can instead
 * match entries by a custom-field Guid.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Lantedor.LicensePlateManagement.Contracts.DataContracts;
using Lantedor.LicensePlateManagement.Contracts.Enumerations;
using Xunit;
using static Lantedor.LicensePlateManagement.ContractsHelper.Tests.Streams;

namespace Lantedor.LicensePlateManagement.ContractsHelper.Tests
{
    public class ReadAndHitTests
    {
        /// <summary>
        /// Fills each ReadData field from the seed, so reads built with different seeds differ. The
        /// seed is used as the day of the month, so it must be a valid day. For seed 3, X is 3.1
        /// and PlateNumber is "ABC3". HasValidWatermark is false, since only even seeds give true.
        /// </summary>
        private static void FillRead(ReadData read, int seed)
        {
            read.ReadId = Guid.NewGuid();
            read.TimestampUtc = new DateTime(2026, 3, seed, 10, 20, 30, DateTimeKind.Utc);
            read.X = seed + 0.1;
            read.Y = seed + 0.2;
            read.SnappedX = seed + 0.3;
            read.SnappedY = seed + 0.4;
            read.PlateNumber = "ABC" + seed;
            read.State = "QC" + seed;
            read.AnalyticsInfos = "<Attributes />";
            read.LprImage = new byte[] { 1, (byte)seed };
            read.ContextImage = new byte[] { 2, (byte)seed };
            read.HasValidWatermark = seed % 2 == 0;
        }

        /// <summary>
        /// The seed also gives the orientation cast and the position's seconds, so it must be a
        /// valid second as well as a valid day.
        /// </summary>
        private static PatrollerReadData NewPatrollerRead(int seed)
        {
            var read = new PatrollerReadData
            {
                UserId = Guid.NewGuid(),
                RuleId = Guid.NewGuid(),
                LotId = Guid.NewGuid(),
                PermitId = Guid.NewGuid(),
                IsManualEntry = true,
                IsProtected = false,
                CivicNumber = 100 + seed,
                StreetName = "Main " + seed,
                CameraOrientation = (CameraOrientationType)seed,
                OverviewOrTireImage = new byte[] { 3, (byte)seed },
                PositionData = new PositionData { PositionId = Guid.NewGuid(), TimestampUtc = new DateTime(2026, 3, 1, 0, 0, seed, DateTimeKind.Utc), X = 1.5, Y = 2.5, Heading = 90, Speed = 42 }
            };
            // Runs after the initializer to fill the inherited ReadData fields.
            FillRead(read, seed);
            return read;
        }

        [Fact]
        public void ReadDataRoundTrips()
        {
            var read = new ReadData();
            FillRead(read, 1);
            var back = new ReadData();
            back.Deserialize(WrittenBy(read.Serialize));
            AssertSameProperties(read, back);
        }

        [Fact]
        public void LprUnitReadDataRoundTrips()
        {
            var read = new LprUnitReadData { LprUnitSerialNumber = "SN-7", LprDeviceName = "Camera 7" };
            FillRead(read, 2);
            var back = new LprUnitReadData();
            back.Deserialize(WrittenBy(read.Serialize));
            AssertSameProperties(read, back);
        }

        [Fact]
        public void PatrollerReadDataRoundTripsWithItsPositionAndEmptyImageReadsBackAsNull()
        {
            var read = NewPatrollerRead(3);
            var back = new PatrollerReadData();
            back.Deserialize(WrittenBy(read.Serialize));
            AssertSameProperties(read, back);

            // A zero-length image reads back as null, so after a round trip an empty image and a
            // missing one look the same.
            read.OverviewOrTireImage = new byte[0];
            // Deserializing into the same instance overwrites the image read earlier.
            back.Deserialize(WrittenBy(read.Serialize));
            Assert.Null(back.OverviewOrTireImage);
        }

        [Fact]
        public void PositionDataRoundTrips()
        {
            var position = NewPatrollerRead(4).PositionData;
            var back = new PositionData();
            back.Deserialize(WrittenBy(position.Serialize));
            AssertSameProperties(position, back);
        }

        [Fact]
        public void HitDataRoundTripsWithAndWithoutRead2()
        {
            var hit = new HitData
            {
                HitId = Guid.NewGuid(),
                RuleId = Guid.NewGuid(),
                HitType = (HitType)2,
                HitUserAction = (HitUserAction)3,
                TimestampUtc = new DateTime(2026, 4, 1, 8, 0, 0, DateTimeKind.Utc),
                RejectReason = "Expired",
                DisplayPlateNumber = "ABC 123",
                HasValidWatermark = true,
                Read1 = NewPatrollerRead(5),
                Read2 = NewPatrollerRead(6)
            };
            hit.SetAttribute(HitDataHelper.ConfidenceAttributeName, "90");
            var back = new HitData();
            back.Deserialize(WrittenBy(hit.Serialize));
            AssertSameProperties(hit, back);

            // A null Read2 must read back as null; AssertSameProperties checks it with
            // Assert.Equal because the expected value is null.
            hit.Read2 = null;
            back = new HitData();
            back.Deserialize(WrittenBy(hit.Serialize));
            AssertSameProperties(hit, back);
        }

        [Fact]
        public void HitAttributesAreSetAndFoundIgnoringCase()
        {
            var hit = new HitData();
            hit.SetAttribute("Category", "A");
            hit.SetAttribute(HitDataHelper.PermitIdAttributeName, "P1");
            // Replaces the value stored under "Category" because names match without regard to
            // case, so the XML still has two elements.
            hit.SetAttribute("category", "B");
            var xml = hit.AttributesXml;
            // Neither a name with a space nor an empty name changes the XML, as the comparison
            // with the saved copy shows.
            hit.SetAttribute("State Name", "QC");
            hit.SetAttribute("", "x");

            Assert.Equal(xml, hit.AttributesXml);
            Assert.Equal(2, XElement.Parse(xml).Elements().Count());
            Assert.Equal("B", HitDataHelper.GetAttributeValueByName(xml, "CATEGORY"));
            Assert.Equal("P1", HitDataHelper.GetAttributeValueByName(xml, HitDataHelper.PermitIdAttributeName));
            // A name that is not found yields an empty string rather than null.
            Assert.Equal("", HitDataHelper.GetAttributeValueByName(xml, "Missing"));

            // Given a null element, SetAttribute creates a new root and adds the value to it.
            var element = HitDataHelper.SetAttribute((XElement)null, "Report", "R");
            Assert.Equal("R", HitDataHelper.GetAttributeValueByName(element.ToString(), "report"));
        }

        [Fact]
        public void ReadAnalyticsAreSetByNameOrByCustomFieldGuid()
        {
            var read = new ReadData();
            read.SetAnalyticsInfo("Color", "Red");
            read.SetAnalyticsInfo("color", "Blue");
            Assert.Equal("Blue", HitDataHelper.GetAttributeValueByName(read.AnalyticsInfos, "Color"));

            Guid first = Guid.NewGuid(), second = Guid.NewGuid();
            // All three entries share the name "Field", so matching is by Guid. The third call
            // replaces the first entry's value in place, and the order stays "3" then "2".
            var root = ReadDataHelper.SetAttribute(null, "Field", "1", first);
            ReadDataHelper.SetAttribute(root, "Field", "2", second);
            ReadDataHelper.SetAttribute(root, "Field", "3", first);
            Assert.Equal(new[] { "3", "2" }, root.Elements().Select(e => e.Value));
            Assert.Equal(second.ToString(), root.Elements().Last().Attribute(ReadDataHelper.AttributeCustomFieldAttribute).Value);
        }
    }
}
