/*
 * Checks that privacy flags survive a binary round trip and that any one flag turns privacy on. It
 * also checks that a unit's camera orientations survive. A PatrollerInfo written once reads back
 * with more fields as the version passed to the reader rises from 1.1 to 1.3. Each stream is built
 * by Streams.WrittenBy and compared with Streams.AssertSameProperties.
 */
using System;
using System.Collections.Generic;
using Lantedor.LicensePlateManagement.Contracts.DataContracts;
using Lantedor.LicensePlateManagement.Contracts.Enumerations;
using Lantedor.LicensePlateManagement.ContractSerializationHelper;
using Xunit;
using static Lantedor.LicensePlateManagement.ContractsHelper.Tests.Streams;

namespace Lantedor.LicensePlateManagement.ContractsHelper.Tests
{
    public class PatrollerTests
    {
        /// <summary>
        /// Two cameras, so both the dictionary's length and each key-value pair are checked on the
        /// way back; the orientation values are plain casts.
        /// </summary>
        private static PatrollerLprUnitInfo NewUnit()
        {
            return new PatrollerLprUnitInfo
            {
                LprCamerasOrientations = new Dictionary<string, CameraOrientationType> { { "Front", (CameraOrientationType)1 }, { "Rear", (CameraOrientationType)2 } },
                SoftwareVersion = "6.2",
                FirmawareVersion = "3.1"
            };
        }

        [Fact]
        public void PrivacySettingsRoundTripAndAnyFlagEnablesPrivacy()
        {
            var settings = new PrivacyDataSettings { ContextImage = true, LicensePlateNumber = true };
            var back = new PrivacyDataSettings();
            // Deserialize fills an existing instance rather than returning a new one.
            back.Deserialize(WrittenBy(settings.Serialize));
            AssertSameProperties(settings, back);

            Assert.False(new PrivacyDataSettings().IsDataPrivacyEnabled());
            Assert.True(new PrivacyDataSettings { LicensePlateImage = true }.IsDataPrivacyEnabled());
            Assert.True(new PrivacyDataSettings { ContextImage = true }.IsDataPrivacyEnabled());
            Assert.True(new PrivacyDataSettings { TireImage = true }.IsDataPrivacyEnabled());
            Assert.True(new PrivacyDataSettings { LicensePlateNumber = true }.IsDataPrivacyEnabled());

            // SetAllData sets all four flags to the same value, so passing false turns privacy off
            // again.
            settings.SetAllData(true);
            Assert.True(settings.LicensePlateImage && settings.ContextImage && settings.TireImage && settings.LicensePlateNumber);
            settings.SetAllData(false);
            Assert.False(settings.IsDataPrivacyEnabled());
        }

        [Fact]
        public void PatrollerLprUnitInfoRoundTripsAndNullOrientationsReadBackEmpty()
        {
            var unit = NewUnit();
            AssertSameProperties(unit, PatrollerLprUnitInfoHelper.Deserialize(WrittenBy(unit.Serialize)));

            unit.LprCamerasOrientations = null;
            // A null dictionary reads back as an empty one, not as null.
            Assert.Empty(PatrollerLprUnitInfoHelper.Deserialize(WrittenBy(unit.Serialize)).LprCamerasOrientations);
        }

        [Fact]
        public void PatrollerInfoIsReadBackAsEachStreamVersionHoldsItAndPrinted()
        {
            var patroller = new PatrollerInfo
            {
                PatrollerId = Guid.NewGuid(),
                PatrollerType = (PatrollerSubtype)2,
                PatrollerName = "Patroller 12",
                SoftwareVersion = "6.2",
                TimeZoneId = "UTC",
                PrivacySettings = new PrivacyDataSettings { TireImage = true },
                LprUnits = new List<PatrollerLprUnitInfo> { NewUnit() },
                LastPatrollerNameUpdated = new DateTime(2026, 5, 1, 12, 0, 0, DateTimeKind.Utc)
            };

            // The same bytes are written for each version, and only the version given to
            // Deserialize decides which fields are read. With 1.1 only the id, type, name,
            // software version and time zone come back. Privacy stays off, the units are empty and
            // the name-update time is the default.
            var v11 = PatrollerInfoHelper.Deserialize(WrittenBy(patroller.Serialize), new Version(1, 1));
            Assert.Equal(patroller.PatrollerId, v11.PatrollerId);
            Assert.Equal(patroller.PatrollerType, v11.PatrollerType);
            Assert.Equal(patroller.PatrollerName, v11.PatrollerName);
            Assert.Equal(patroller.SoftwareVersion, v11.SoftwareVersion);
            Assert.Equal(patroller.TimeZoneId, v11.TimeZoneId);
            Assert.False(v11.PrivacySettings.IsDataPrivacyEnabled());
            Assert.Empty(v11.LprUnits);
            Assert.Equal(default(DateTime), v11.LastPatrollerNameUpdated);

            // Version 1.2 adds the privacy settings but still gives no units.
            var v12 = PatrollerInfoHelper.Deserialize(WrittenBy(patroller.Serialize), new Version(1, 2));
            Assert.True(v12.PrivacySettings.TireImage);
            Assert.Empty(v12.LprUnits);

            var v13 = PatrollerInfoHelper.Deserialize(WrittenBy(patroller.Serialize), new Version(1, 3));
            AssertSameProperties(patroller.PrivacySettings, v13.PrivacySettings);
            AssertSameProperties(patroller.LprUnits[0], Assert.Single(v13.LprUnits));
            Assert.Equal(patroller.LastPatrollerNameUpdated, v13.LastPatrollerNameUpdated);

            // Print pads each label to a fixed column, so these checks depend on the exact
            // spacing.
            var printed = v13.Print();
            Assert.Contains("UnitName:                    Patroller 12", printed);
            Assert.Contains("LprUnits number:             1", printed);
        }
    }
}
