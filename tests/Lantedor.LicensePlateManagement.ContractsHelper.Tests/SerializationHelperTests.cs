/*
 * Exercises SerializationHelper's pairs of Serialize and Deserialize methods, with one stream for
 * each test. The binary format carries no field names, so each value must be read back with the
 * matching method in the order it was written. Objects and IP address collections have their own
 * pair of methods. Another pair turns an object into compact XML and back, yielding null on bad
 * input.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using System.Runtime.Serialization;
using System.Xml;
using Lantedor.LicensePlateManagement.Contracts.DataContracts;
using Xunit;
using static Lantedor.LicensePlateManagement.ContractsHelper.Tests.Streams;

namespace Lantedor.LicensePlateManagement.ContractsHelper.Tests
{
    public class SerializationHelperTests
    {
        /// <summary>
        /// Writes one value of each supported kind, including empty and null collections, then
        /// reads all of them back in the same order.
        /// </summary>
        [Fact]
        public void PrimitivesAndCollectionsRoundTrip()
        {
            var guid = Guid.NewGuid();
            // A Local kind is used so that the later check shows the kind is kept, not only the
            // ticks.
            var date = new DateTime(2026, 6, 1, 9, 30, 0, DateTimeKind.Local);
            var zone = TimeZoneInfo.CreateCustomTimeZone("Test Zone", TimeSpan.FromHours(-5), "Test Zone", "Test Zone");
            var reader = WrittenBy(s =>
            {
                SerializationHelper.SerializeBoolean(s, true);
                SerializationHelper.SerializeByteArray(s, new byte[] { 1, 2, 3 });
                SerializationHelper.SerializeDateTime(s, date);
                SerializationHelper.SerializeDouble(s, 2.5);
                SerializationHelper.SerializeGuid(s, guid);
                SerializationHelper.SerializeInt16(s, (short)-7);
                SerializationHelper.SerializeInt32(s, 123456);
                SerializationHelper.SerializeEnumList(s, new List<DayOfWeek> { DayOfWeek.Friday });
                SerializationHelper.SerializeEnumCollection(s, new Collection<DayOfWeek> { DayOfWeek.Monday });
                SerializationHelper.SerializeString(s, "plate");
                // Strings, nullables and collections each keep null apart from a value, so the
                // null cases are written right after the non-null ones.
                SerializationHelper.SerializeString(s, null);
                SerializationHelper.SerializeNullableBoolean(s, false);
                SerializationHelper.SerializeNullableBoolean(s, null);
                SerializationHelper.SerializeNullableDateTime(s, date);
                SerializationHelper.SerializeNullableDateTime(s, null);
                SerializationHelper.SerializeNullableGuid(s, guid);
                SerializationHelper.SerializeNullableGuid(s, null);
                SerializationHelper.SerializeNullableInt32(s, 5);
                SerializationHelper.SerializeNullableInt32(s, null);
                SerializationHelper.SerializeBoleanArray(s, new[] { true, false });
                // A null element inside a string array comes back as null.
                SerializationHelper.SerializeStringArray(s, new[] { "a", null });
                SerializationHelper.SerializeBooleanCollection(s, new Collection<bool> { true });
                // An empty collection reads back as empty, while the null collections written
                // after it read back as null.
                SerializationHelper.SerializeGuidCollection(s, new Collection<Guid>());
                SerializationHelper.SerializeInt16Collection(s, null);
                SerializationHelper.SerializeInt32Collection(s, new Collection<int> { 4, 5 });
                SerializationHelper.SerializeStringCollection(s, null);
                SerializationHelper.SerializeGuidList(s, null);
                SerializationHelper.SerializeInt16List(s, new List<short> { 6 });
                SerializationHelper.SerializeInt32List(s, new List<int>());
                SerializationHelper.SerializeStringList(s, new List<string> { "b" });
                // Both a null and an empty hash set are written, and the reads keep them apart in
                // that order.
                SerializationHelper.SerializeGuidHashSet(s, null);
                SerializationHelper.SerializeGuidHashSet(s, new HashSet<Guid>());
                SerializationHelper.SerializeTimeSpan(s, TimeSpan.FromMinutes(90));
                // A custom zone built from an id, an offset and names must compare equal after the
                // round trip.
                SerializationHelper.SerializeTimeZoneInfo(s, zone);
            });

            // The reads mirror the writes one for one; swapping two reads would misread every
            // value after them.
            Assert.True(SerializationHelper.DeserializeBoolean(reader));
            Assert.Equal(new byte[] { 1, 2, 3 }, SerializationHelper.DeserializeByteArray(reader));
            var readDate = SerializationHelper.DeserializeDateTime(reader);
            Assert.Equal(date, readDate);
            Assert.Equal(DateTimeKind.Local, readDate.Kind);
            Assert.Equal(2.5, SerializationHelper.DeserializeDouble(reader));
            Assert.Equal(guid, SerializationHelper.DeserializeGuid(reader));
            Assert.Equal(-7, SerializationHelper.DeserializeInt16(reader));
            Assert.Equal(123456, SerializationHelper.DeserializeInt32(reader));
            Assert.Equal(new List<DayOfWeek> { DayOfWeek.Friday }, SerializationHelper.DeserializeEnumList<DayOfWeek>(reader));
            Assert.Equal(new Collection<DayOfWeek> { DayOfWeek.Monday }, SerializationHelper.DeserializeEnumCollection<DayOfWeek>(reader));
            Assert.Equal("plate", SerializationHelper.DeserializeString(reader));
            Assert.Null(SerializationHelper.DeserializeString(reader));
            Assert.False(SerializationHelper.DeserializeNullableBoolean(reader));
            Assert.Null(SerializationHelper.DeserializeNullableBoolean(reader));
            Assert.Equal(date, SerializationHelper.DeserializeNullableDateTime(reader));
            Assert.Null(SerializationHelper.DeserializeNullableDateTime(reader));
            Assert.Equal(guid, SerializationHelper.DeserializeNullableGuid(reader));
            Assert.Null(SerializationHelper.DeserializeNullableGuid(reader));
            Assert.Equal(5, SerializationHelper.DeserializeNullableInt32(reader));
            Assert.Null(SerializationHelper.DeserializeNullableInt32(reader));
            Assert.Equal(new[] { true, false }, SerializationHelper.DeserializeBoleanArray(reader));
            Assert.Equal(new[] { "a", null }, SerializationHelper.DeserializeStringArray(reader));
            Assert.Equal(new[] { true }, SerializationHelper.DeserializeBooleanCollection(reader));
            Assert.Empty(SerializationHelper.DeserializeGuidCollection(reader));
            Assert.Null(SerializationHelper.DeserializeInt16Collection(reader));
            Assert.Equal(new[] { 4, 5 }, SerializationHelper.DeserializeInt32Collection(reader));
            Assert.Null(SerializationHelper.DeserializeStringCollection(reader));
            Assert.Null(SerializationHelper.DeserializeGuidList(reader));
            Assert.Equal(new short[] { 6 }, SerializationHelper.DeserializeInt16List(reader));
            Assert.Empty(SerializationHelper.DeserializeInt32List(reader));
            Assert.Equal(new[] { "b" }, SerializationHelper.DeserializeStringList(reader));
            Assert.Null(SerializationHelper.DeserializeGuidHashSet(reader));
            Assert.Empty(SerializationHelper.DeserializeGuidHashSet(reader));
            Assert.Equal(TimeSpan.FromMinutes(90), SerializationHelper.DeserializeTimeSpan(reader));
            Assert.Equal(zone, SerializationHelper.DeserializeTimeZoneInfo(reader));
            // Ending exactly at the stream's length shows that each reader consumed just the bytes
            // its writer produced.
            Assert.Equal(reader.BaseStream.Length, reader.BaseStream.Position);
        }

        [Fact]
        public void ObjectsAndIpAddressesGoThroughTheBinaryFormatter()
        {
            // One IPv4 and one IPv6 address, so both address families are written and read.
            var addresses = new Collection<IPAddress> { IPAddress.Parse("127.0.0.1"), IPAddress.Parse("::1") };
            var reader = WrittenBy(s =>
            {
                SerializationHelper.Serialize(s, new List<string> { "a", "b" });
                SerializationHelper.Serialize(s, null);
                SerializationHelper.SerializeIpAddressCollection(s, addresses);
                SerializationHelper.SerializeIpAddressCollection(s, null);
                // An Int32 sits where the final read expects an IP address collection, so that
                // read throws SerializationException instead of returning a wrong value.
                SerializationHelper.SerializeInt32(s, 1);
                SerializationHelper.Serialize(s, new List<string>());
            });

            // Serialize(null) reads back as null, so the caller needs no separate flag for a
            // missing object.
            Assert.Equal(new List<string> { "a", "b" }, SerializationHelper.Deserialize(reader));
            Assert.Null(SerializationHelper.Deserialize(reader));
            Assert.Equal(addresses, SerializationHelper.DeserializeIpAddressCollection(reader));
            Assert.Null(SerializationHelper.DeserializeIpAddressCollection(reader));
            Assert.Throws<SerializationException>(() => SerializationHelper.DeserializeIpAddressCollection(reader));
        }

        [Fact]
        public void ObjectsGoToCompactXmlAndBack()
        {
            var settings = new PrivacyDataSettings { TireImage = true };
            var xml = SerializationHelper.SerializeToCompactXml(settings, typeof(PrivacyDataSettings));
            // The XML begins directly with a root element named after the type, with no
            // declaration before it.
            Assert.StartsWith("<PrivacyDataSettings>", xml);
            AssertSameProperties(settings, SerializationHelper.Deserialize<PrivacyDataSettings>(xml));

            // Unclosed XML yields null rather than an exception.
            Assert.Null(SerializationHelper.Deserialize<PrivacyDataSettings>("<PrivacyDataSettings>"));
            // The object must be of the type given; a ReadData passed with PrivacyDataSettings
            // yields null.
            Assert.Null(SerializationHelper.SerializeToCompactXml(new ReadData(), typeof(PrivacyDataSettings)));

            string unknown = null;
            // The third argument handles elements the type does not define. It receives "Extra",
            // and the known ContextImage element is still read.
            var withExtra = SerializationHelper.Deserialize<PrivacyDataSettings>(
                "<PrivacyDataSettings><Extra /><ContextImage>true</ContextImage></PrivacyDataSettings>",
                null, (sender, e) => unknown = e.Element.Name, null);
            Assert.Equal("Extra", unknown);
            Assert.True(withExtra.ContextImage);
        }
    }
}
