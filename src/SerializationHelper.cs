/*
 * Writes and reads values on a BinaryWriter/BinaryReader pair using framing rules shared by each
 * Serialize/Deserialize pair. Reference scalars get a leading flag byte, 1 for present and 0 for
 * null. Collections get a leading Int32 count, where NullValue (-1) marks null and 0 marks empty.
 * Fixed-size values are written raw. Every reader assumes its matching writer produced the bytes
 * in the same order, because the stream carries no type or field names. Objects without a
 * dedicated format go through BinaryFormatter behind a boolean flag, and two XML methods convert
 * objects to and from strings with XmlSerializer.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.IO;
using System.Globalization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;

namespace Lantedor.LicensePlateManagement.ContractsHelper
{
    /// <summary>
    /// Serialization Helper
    /// </summary>
    public static class SerializationHelper
    {
        /// <summary>
        /// Count written instead of a size to mark a null collection, so readers can tell null (-1)
        /// from empty (0); the byte-array and bool-array formats write 0 for null instead.
        /// </summary>
        private const Int32 NullValue = -1;

        /// <summary>
        /// Reads the flag written by Serialize(BinaryWriter, object); false means null and nothing
        /// more is read. When true, the object graph is read from the underlying stream, and the
        /// binder, when given, chooses which types the formatter may create.
        /// </summary>
        public static object Deserialize(BinaryReader stream, SerializationBinder binder = null)
        {
            if (stream.ReadBoolean())
            {
                var formatter = new BinaryFormatter { Binder = binder };
                return formatter.Deserialize(stream.BaseStream);
            }

            return null;
        }

        /// <summary>
        /// Deserialize an object of type T.
        /// </summary>
        /// <param name="xml">The string to deserialize</param>
        /// <returns>The deserialized object</returns>
        public static T Deserialize<T>(string xml) where T : class
        {
            // Shortcut with no handlers for unknown attributes, elements or nodes.
            return Deserialize<T>(xml, null, null, null);
        }

        /// <summary>
        /// Deserialize an object of type T.
        /// </summary>
        /// <param name="xml">The string to deserialize</param>
        /// <param name="attributeHandler">Function to call when an attribute is unknown</param>
        /// <param name="elementHandler">Function to call when an element is unknown</param>
        /// <param name="nodeHandler">Function to call when a node is unknown</param>
        /// <returns>The deserialized object</returns>
        public static T Deserialize<T>(string xml, XmlAttributeEventHandler attributeHandler, XmlElementEventHandler elementHandler, XmlNodeEventHandler nodeHandler) where T : class
        {
            var ser = new XmlSerializer(typeof(T));

            using (var sr = new StringReader(xml))
            {
                try
                {
                    // Handlers are attached to this serializer only for this call; the finally
                    // block detaches them whether deserializing succeeds or throws.
                    if (attributeHandler != null) ser.UnknownAttribute += attributeHandler;
                    if (elementHandler != null) ser.UnknownElement += elementHandler;
                    if (nodeHandler != null) ser.UnknownNode += nodeHandler;

                    // Any exception here, such as malformed XML or a root element that does not
                    // match T, is caught below and the method returns null, so callers see null
                    // rather than the exception.
                    return (T)ser.Deserialize(sr);
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (attributeHandler != null) ser.UnknownAttribute -= attributeHandler;
                    if (elementHandler != null) ser.UnknownElement -= elementHandler;
                    if (nodeHandler != null) ser.UnknownNode -= nodeHandler;
                }
            }

            return null;
        }

        /// <summary>
        /// Pairs with SerializeBoleanArray, which writes 0 for a null array, so null comes back as
        /// an empty array; any count of 0 or below yields an empty array and reads nothing more.
        /// </summary>
        public static bool[] DeserializeBoleanArray(BinaryReader stream)
        {
            var size = stream.ReadInt32();
            if (size > 0)
            {
                var booleans = new bool[size];
                for (int i = 0; i < size; i++)
                {
                    booleans[i] = stream.ReadBoolean();
                }

                return booleans;
            }

            return new bool[0];
        }

        /// <summary>
        /// Deserialize a boolean
        /// </summary>
        /// <param name="stream">Stream to read the data from</param>
        /// <returns>Boolean</returns>
        public static bool DeserializeBoolean(BinaryReader stream)
        {
            // Only byte 1 reads as true; 0 and every other value read as false, matching the 1/0
            // byte SerializeBoolean writes.
            return stream.ReadByte() == 1;
        }

        /// <summary>
        /// Deserialize a boolean collection
        /// </summary>
        /// <param name="stream">Stream to read the data from</param>
        /// <returns>Boolean collection</returns>
        public static Collection<bool> DeserializeBooleanCollection(BinaryReader stream)
        {
            // Stays null when the stream is null, so nothing is read; a count of NullValue returns
            // null, and any other negative count also ends with col still null.
            Collection<bool> col = null;

            if (stream != null)
            {
                Int32 count = stream.ReadInt32();
                if (count == NullValue)
                {
                    return null;
                }

                if (count >= 0)
                {
                    col = new Collection<bool>();
                    for (int i = 0; i < count; i++)
                    {
                        // One byte per element, as written by Write(bool) in
                        // SerializeBooleanCollection.
                        col.Add(stream.ReadBoolean());
                    }
                }
            }

            return col;
        }

        /// <summary>
        /// Deserialize a byte array
        /// </summary>
        /// <param name="stream">Stream to read the data from</param>
        /// <returns>Byte array</returns>
        public static byte[] DeserializeByteArray(BinaryReader stream)
        {
            // A size of 0 or below returns an empty array, so a null written by SerializeByteArray
            // reads back as empty; if the stream ends early, ReadBytes returns fewer than size
            // bytes instead of throwing.
            var size = stream.ReadInt32();
            if (size > 0)
            {
                return stream.ReadBytes(size);
            }
            return new byte[0];
        }

        /// <summary>
        /// Deserialize a date
        /// </summary>
        /// <param name="stream">Stream to read the data from</param>
        /// <returns>Date</returns>
        public static DateTime DeserializeDateTime(BinaryReader stream)
        {
            // Kind is read before ticks because SerializeDateTime writes them in that order.
            var kind = (DateTimeKind)stream.ReadInt32();
            var ticks = stream.ReadInt64();

            // Out-of-range ticks are clamped rather than passed to the DateTime constructor, which
            // would throw; for example -5 gives DateTime.MinValue. Clamped results, including a
            // stored DateTime.MaxValue, carry the Unspecified kind of MinValue/MaxValue, not the
            // stored kind.
            if (ticks <= DateTime.MinValue.Ticks)
            {
                return DateTime.MinValue;
            }
            if (ticks >= DateTime.MaxValue.Ticks)
            {
                return DateTime.MaxValue;
            }
            return new DateTime(ticks, kind);
        }

        /// <summary>
        /// Deserialize a double
        /// </summary>
        /// <param name="stream">Stream to read the data from</param>
        /// <returns>Double</returns>
        public static double DeserializeDouble(BinaryReader stream)
        {
            return stream.ReadDouble();
        }

        /// <summary>
        /// Each element is an Int32 turned back into T with Enum.ToObject, so numbers without a
        /// named member are kept; NullValue gives null, and 0 or any other negative count gives an
        /// empty collection.
        /// </summary>
        public static Collection<T> DeserializeEnumCollection<T>(BinaryReader stream)
        {
            var size = stream.ReadInt32();

            if (size == NullValue)
                return null;

            var col = new Collection<T>();
            if (size > 0)
            {
                for (int i = 0; i < size; i++)
                {
                    col.Add((T)Enum.ToObject(typeof(T), stream.ReadInt32()));
                }
            }

            return col;
        }

        /// <summary>
        /// Same byte format as DeserializeEnumCollection, producing a List.
        /// </summary>
        public static List<T> DeserializeEnumList<T>(BinaryReader stream)
        {
            var size = stream.ReadInt32();

            if (size == NullValue)
                return null;

            var lst = new List<T>();
            if (size > 0)
            {
                for (int i = 0; i < size; i++)
                {
                    lst.Add((T)Enum.ToObject(typeof(T), stream.ReadInt32()));
                }
            }

            return lst;
        }

        /// <summary>
        /// Deserialize a Guid
        /// </summary>
        /// <param name="stream">Stream to deserialize Guid from</param>
        /// <returns>Deserialized Guid</returns>
        public static Guid DeserializeGuid(BinaryReader stream)
        {
            // Reads the 16 bytes Guid.ToByteArray produced; a short read leaves fewer than 16
            // bytes and the Guid constructor throws ArgumentException.
            return new Guid(stream.ReadBytes(16));
        }

        /// <summary>
        /// Deserialize a Guid collection
        /// </summary>
        /// <param name="stream">Stream to deserialize Guid collection from</param>
        /// <returns>Deserialized Guid collection</returns>
        public static Collection<Guid> DeserializeGuidCollection(BinaryReader stream)
        {
            // NullValue gives null; 0 or any other negative count gives an empty collection and
            // reads nothing more.
            Int32 count = stream.ReadInt32();
            if (count == NullValue) return null;

            Collection<Guid> guids = new Collection<Guid>();
            if (count > 0)
            {
                for (Int32 i = 0; i < count; i++)
                {
                    guids.Add(new Guid(stream.ReadBytes(16)));
                }
            }

            return guids;
        }

        public static HashSet<Guid> DeserializeGuidHashSet(BinaryReader stream)
        {
            var count = stream.ReadInt32();
            if (count == NullValue)
                return null;

            // Duplicate Guids in the stream collapse into one entry, so the set can hold fewer
            // items than count says.
            var hashedTable = new HashSet<Guid>();
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    hashedTable.Add(new Guid(stream.ReadBytes(16)));
                }
            }

            return hashedTable;
        }

        public static List<Guid> DeserializeGuidList(BinaryReader stream)
        {
            var count = stream.ReadInt32();

            if (count == NullValue)
                return null;

            // Unlike the hash set, the list keeps stream order and duplicates.
            var guids = new List<Guid>();
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    guids.Add(new Guid(stream.ReadBytes(16)));
                }
            }

            return guids;
        }

        public static short DeserializeInt16(BinaryReader stream)
        {
            return stream.ReadInt16();
        }

        public static Collection<short> DeserializeInt16Collection(BinaryReader stream)
        {
            // Same null handling as DeserializeBooleanCollection; each element is 2 bytes read
            // with ReadInt16, matching SerializeInt16Collection.
            Collection<short> col = null;

            if (stream != null)
            {
                int count = stream.ReadInt32();
                if (count == NullValue)
                    return null;
                if (count >= 0)
                {
                    col = new Collection<short>();
                    for (int i = 0; i < count; i++)
                    {
                        col.Add(stream.ReadInt16());
                    }
                }
            }

            return col;
        }

        public static List<short> DeserializeInt16List(BinaryReader stream)
        {
            // Same format as DeserializeInt16Collection, producing a List.
            List<short> col = null;

            if (stream != null)
            {
                int count = stream.ReadInt32();
                if (count == NullValue)
                    return null;
                if (count >= 0)
                {
                    col = new List<short>();
                    for (int i = 0; i < count; i++)
                    {
                        col.Add(stream.ReadInt16());
                    }
                }
            }

            return col;
        }

        public static int DeserializeInt32(BinaryReader stream)
        {
            return stream.ReadInt32();
        }

        public static Collection<int> DeserializeInt32Collection(BinaryReader stream)
        {
            // Same null handling as the Int16 readers, with 4 bytes per element.
            Collection<int> col = null;

            if (stream != null)
            {
                var count = stream.ReadInt32();
                if (count == NullValue)
                    return null;
                if (count >= 0)
                {
                    col = new Collection<int>();
                    for (int i = 0; i < count; i++)
                    {
                        col.Add(stream.ReadInt32());
                    }
                }
            }

            return col;
        }

        public static List<int> DeserializeInt32List(BinaryReader stream)
        {
            // Same format as DeserializeInt32Collection, producing a List.
            List<int> col = null;

            if (stream != null)
            {
                var count = stream.ReadInt32();
                if (count == NullValue)
                    return null;
                if (count >= 0)
                {
                    col = new List<int>();
                    for (int i = 0; i < count; i++)
                    {
                        col.Add(stream.ReadInt32());
                    }
                }
            }

            return col;
        }

        /// <summary>
        /// Deserialize an IP adresses collection
        /// </summary>
        /// <param name="stream">Stream to deserialize IP adresses collection from</param>
        /// <returns>Deserialized IP adresses collection</returns>
        public static Collection<IPAddress> DeserializeIpAddressCollection(BinaryReader stream)
        {
            var count = DeserializeInt32(stream);
            if (count == NullValue)
                return null;

            var ips = new Collection<IPAddress>();
            // One binder serves every element. It lets the formatter build only IPAddress and
            // AddressFamily, so any other type name throws SerializationException and ends the
            // whole read; an element written as null comes back as a null entry.
            var binder = new IpAddressBinder();
            if (count > 0)
            {
                for (var i = 0; i < count; i++)
                {
                    ips.Add((IPAddress)Deserialize(stream, binder));
                }
            }

            return ips;
        }

        /// <summary>
        /// Deserialize a nullable boolean
        /// </summary>
        /// <param name="stream">Stream to read the data from</param>
        /// <returns>Nullable Boolean</returns>
        public static Nullable<bool> DeserializeNullableBoolean(BinaryReader stream)
        {
            // The flag byte is read first in the ternary, so reads follow stream order: flag 1 is
            // followed by a value byte that is true only when it is 1, and any other flag means
            // null with no second byte read.
            return stream.ReadByte() == 1 ? stream.ReadByte() == 1 : (Nullable<bool>)null;
        }

        /// <summary>
        /// Deserialize a nullable date
        /// </summary>
        /// <param name="stream">Stream to read the data from</param>
        /// <returns>Nullable date</returns>
        public static Nullable<DateTime> DeserializeNullableDateTime(BinaryReader stream)
        {
            // Flag byte 1 is followed by the 12-byte kind-and-ticks layout of DeserializeDateTime.
            return stream.ReadByte() == 1 ? DeserializeDateTime(stream) : (Nullable<DateTime>)null;
        }

        public static Nullable<Guid> DeserializeNullableGuid(BinaryReader stream)
        {
            // The flag goes through DeserializeBoolean, so only byte 1 counts as present; the
            // layout matches SerializeNullableGuid.
            return DeserializeBoolean(stream) ? DeserializeGuid(stream) : (Nullable<Guid>)null;
        }

        public static Nullable<int> DeserializeNullableInt32(BinaryReader stream)
        {
            return DeserializeBoolean(stream) ? DeserializeInt32(stream) : (Nullable<int>)null;
        }

        #region DeserializeString

        public static string DeserializeString(BinaryReader stream)
        {
            // Flag byte 1 is followed by BinaryReader's length-prefixed string; any other flag
            // means null and nothing more is read.
            return (stream.ReadByte() != 1) ? null : stream.ReadString();
        }

        /// <summary>
        /// Elements may be null because each goes through DeserializeString; NullValue or a null
        /// stream gives null.
        /// </summary>
        public static string[] DeserializeStringArray(BinaryReader stream)
        {
            string[] strings = null;

            if (stream != null)
            {
                Int32 count = stream.ReadInt32();
                if (count == NullValue) return null;

                if (count >= 0)
                {
                    strings = new string[count];
                    for (int i = 0; i < count; i++)
                    {
                        strings[i] = DeserializeString(stream);
                    }
                }
            }

            return strings;
        }

        /// <summary>
        /// NullValue gives null; otherwise a count of flagged strings follows, each possibly null.
        /// </summary>
        public static Collection<string> DeserializeStringCollection(BinaryReader stream)
        {
            Int32 count = stream.ReadInt32();
            if (count == NullValue) return null;

            Collection<string> strings = new Collection<string>();
            if (count > 0)
            {
                for (Int32 i = 0; i < count; i++)
                {
                    strings.Add(DeserializeString(stream));
                }
            }

            return strings;
        }

        /// <summary>
        /// Same format as DeserializeStringCollection, producing a List.
        /// </summary>
        public static List<string> DeserializeStringList(BinaryReader stream)
        {
            var count = stream.ReadInt32();
            if (count == NullValue) return null;

            var strings = new List<string>();
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    strings.Add(DeserializeString(stream));
                }
            }

            return strings;
        }

        #endregion

        public static TimeSpan DeserializeTimeSpan(BinaryReader stream)
        {
            // Parses the text SerializeTimeSpan wrote, such as "1.02:00:00" for one day and two
            // hours; a malformed string makes TimeSpan.Parse throw FormatException.
            return TimeSpan.Parse(stream.ReadString());
        }

        public static TimeZoneInfo DeserializeTimeZoneInfo(BinaryReader stream)
        {
            // Rebuilds the zone, adjustment rules included, from the string ToSerializedString
            // produced, without looking it up among the machine's zones.
            return TimeZoneInfo.FromSerializedString(stream.ReadString());
        }

        /// <summary>
        /// The flag goes out as one Write(bool) byte, which Deserialize reads with ReadBoolean. The
        /// object graph is then written to the underlying stream, and BinaryFormatter throws
        /// SerializationException if any type in the graph is not serializable.
        /// </summary>
        public static void Serialize(BinaryWriter stream, object o)
        {
            if (o == null)
            {
                stream.Write(false);
            }
            else
            {
                stream.Write(true);
                var formatter = new BinaryFormatter();
                formatter.Serialize(stream.BaseStream, o);
            }
        }

        /// <summary>
        /// Serialize a bolean array
        /// </summary>
        /// <param name="stream">Stream to write the data on</param>
        /// <param name="array">Bolean array to serialize</param>
        public static void SerializeBoleanArray(BinaryWriter stream, bool[] array)
        {
            // Null is written as length 0 with no elements and reads back as an empty array; this
            // format does not use NullValue.
            int length = 0;
            if (array != null)
            {
                length = array.Length;
            }
            stream.Write(length);
            if (array != null)
            {
                foreach (bool b in array)
                {
                    stream.Write(b);
                }
            }
        }

        /// <summary>
        /// Serialize a boolean
        /// </summary>
        /// <param name="stream">Stream to write the data on</param>
        /// <param name="data">Boolean to serialize</param>
        public static void SerializeBoolean(BinaryWriter stream, bool data)
        {
            // Writes an explicit 1 or 0 byte, the values DeserializeBoolean checks for.
            if (data)
            {
                stream.Write((byte)1);
            }
            else
            {
                stream.Write((byte)0);
            }
        }

        /// <summary>
        /// Serialize a boolean collection
        /// </summary>
        /// <param name="stream">Stream to write the data on</param>
        /// <param name="col">Boolean collection to serialize</param>
        public static void SerializeBooleanCollection(BinaryWriter stream, Collection<bool> col)
        {
            // With a null stream nothing is written; otherwise NullValue or the count is followed
            // by one byte per bool.
            if (stream != null)
            {
                if (col == null)
                {
                    stream.Write(NullValue);
                }
                else
                {
                    // Write the collection's size
                    stream.Write(col.Count);

                    // Write each bool
                    foreach (bool value in col)
                    {
                        stream.Write(value);
                    }
                }
            }
        }

        /// <summary>
        /// Serialize a byte array
        /// </summary>
        /// <param name="stream">Stream to write the data on</param>
        /// <param name="payload">Byte array to serialize</param>
        public static void SerializeByteArray(BinaryWriter stream, byte[] payload)
        {
            // A null payload is passed with length 0, so only the zero prefix is written.
            SerializeByteArray(stream, payload, payload == null ? 0 : payload.Length);
        }

        /// <summary>
        /// Serialize a byte array
        /// </summary>
        /// <param name="stream">Stream to write the data on</param>
        /// <param name="payload">Byte array to serialize</param>
        public static void SerializeByteArray(BinaryWriter stream, byte[] payload, Int32 length)
        {
            // Writes only the first length bytes, so a 1024-byte buffer with length 300 writes 300
            // followed by 300 bytes. A null payload writes 0 whatever length says, and a length
            // larger than the payload makes Write throw ArgumentException.
            Int32 size = 0;
            if (payload != null)
            {
                size = length;
            }
            stream.Write(size);
            if (payload != null)
            {
                stream.Write(payload, 0, length);
            }
        }

        /// <summary>
        /// Serialize a date
        /// </summary>
        /// <param name="stream">Stream to write the data on</param>
        /// <param name="date">Date to serialize</param>
        public static void SerializeDateTime(BinaryWriter stream, DateTime date)
        {
            // Kind as Int32, then ticks as Int64, 12 bytes in the order DeserializeDateTime reads
            // them.
            stream.Write((int)date.Kind);
            stream.Write(date.Ticks);
        }

        /// <summary>
        /// Serialize a double
        /// </summary>
        /// <param name="stream">Stream to write the data on</param>
        /// <param name="d">Double to serialize</param>
        public static void SerializeDouble(BinaryWriter stream, double d)
        {
            stream.Write(d);
        }

        /// <summary>
        /// ToInt32 with invariant formatting gives each enum member's numeric value, written as 4
        /// bytes after the count.
        /// </summary>
        public static void SerializeEnumCollection<T>(BinaryWriter stream, Collection<T> collection) where T : IConvertible
        {
            if (collection == null)
                stream.Write(NullValue);
            else
            {
                stream.Write(collection.Count);
                foreach (var e in collection)
                {
                    stream.Write(e.ToInt32(NumberFormatInfo.InvariantInfo));
                }
            }
        }

        public static void SerializeEnumList<T>(BinaryWriter stream, List<T> list) where T : IConvertible
        {
            if (list == null)
                stream.Write(NullValue);
            else
            {
                stream.Write(list.Count);
                foreach (var e in list)
                {
                    stream.Write(e.ToInt32(NumberFormatInfo.InvariantInfo));
                }
            }
        }

        /// <summary>
        /// Serialize a Guid
        /// </summary>
        /// <param name="stream">Stream to cerialize Guid to</param>
        /// <param name="guid">Guid to serialize</param>
        public static void SerializeGuid(BinaryWriter stream, Guid guid)
        {
            // Exactly 16 bytes with no prefix, which is what DeserializeGuid reads.
            stream.Write(guid.ToByteArray());
        }

        /// <summary>
        /// Serialize a Guid collection
        /// </summary>
        /// <param name="stream">Stream to cerialize Guid collection to</param>
        /// <param name="guids">Guid collection to serialize</param>
        public static void SerializeGuidCollection(BinaryWriter stream, Collection<Guid> guids)
        {
            if (guids == null)
            {
                stream.Write(NullValue);
            }
            else
            {
                // Write count
                stream.Write(guids.Count);

                // Write Guids
                foreach (Guid guid in guids)
                {
                    stream.Write(guid.ToByteArray());
                }
            }
        }

        /// <summary>
        /// Serialize an Hashtable of guids
        /// </summary>
        /// <param name="stream">Stream to cerialize HashSet to</param>
        /// <param name="hashTable">HashTable to cerialize</param>
        public static void SerializeGuidHashSet(BinaryWriter stream, HashSet<Guid> hashTable)
        {
            // HashSet enumeration order is not defined, so two sets with the same members may
            // produce different byte sequences.
            if (hashTable == null)
            {
                stream.Write(NullValue);
            }
            else
            {
                // Write count
                stream.Write(hashTable.Count);

                // Write Guids
                foreach (Guid guid in hashTable)
                {
                    stream.Write(guid.ToByteArray());
                }
            }
        }

        /// <summary>
        /// Serialize Guid list
        /// </summary>
        /// <param name="stream">Stream to cerialize Guids to</param>
        /// <param name="guids">Guids to cerialize</param>
        public static void SerializeGuidList(BinaryWriter stream, List<Guid> guids)
        {
            if (guids == null)
            {
                stream.Write(NullValue);
            }
            else
            {
                // Write count
                stream.Write(guids.Count);

                // Write Guids
                foreach (Guid guid in guids)
                {
                    stream.Write(guid.ToByteArray());
                }
            }
        }

        public static void SerializeInt16(BinaryWriter stream, Int16 n)
        {
            stream.Write(n);
        }

        /// <summary>
        /// With a null stream nothing is written; otherwise NullValue or the count is followed by 2
        /// bytes per value.
        /// </summary>
        public static void SerializeInt16Collection(BinaryWriter stream, Collection<Int16> col)
        {
            if (stream != null)
            {
                if (col == null)
                {
                    stream.Write(NullValue);
                }
                else
                {
                    // Write the collection's size
                    stream.Write(col.Count);

                    // Write each value
                    foreach (Int16 value in col)
                    {
                        stream.Write(value);
                    }
                }
            }
        }

        /// <summary>
        /// Same format as SerializeInt16Collection for a List.
        /// </summary>
        public static void SerializeInt16List(BinaryWriter stream, List<Int16> list)
        {
            if (stream != null)
            {
                if (list == null)
                {
                    stream.Write(NullValue);
                }
                else
                {
                    // Write the collection's size
                    stream.Write(list.Count);

                    // Write each value
                    foreach (Int16 value in list)
                    {
                        stream.Write(value);
                    }
                }
            }
        }

        public static void SerializeInt32(BinaryWriter stream, Int32 n)
        {
            stream.Write(n);
        }

        /// <summary>
        /// Same framing as SerializeInt16Collection, with 4 bytes per value.
        /// </summary>
        public static void SerializeInt32Collection(BinaryWriter stream, Collection<Int32> col)
        {
            if (stream != null)
            {
                if (col == null)
                {
                    stream.Write(NullValue);
                }
                else
                {
                    // Write the collection's size
                    stream.Write(col.Count);

                    // Write each value
                    foreach (int value in col)
                    {
                        stream.Write(value);
                    }
                }
            }
        }

        /// <summary>
        /// Same format as SerializeInt32Collection for a List.
        /// </summary>
        public static void SerializeInt32List(BinaryWriter stream, List<Int32> list)
        {
            if (stream != null)
            {
                if (list == null)
                {
                    stream.Write(NullValue);
                }
                else
                {
                    // Write the collection's size
                    stream.Write(list.Count);

                    // Write each value
                    foreach (int value in list)
                    {
                        stream.Write(value);
                    }
                }
            }
        }

        /// <summary>
        /// Serialize IP adresses collection
        /// </summary>
        /// <param name="stream">Stream to cerialize collection to</param>
        /// <param name="ipAddresses">IP adresses collection to serialize</param>
        public static void SerializeIpAddressCollection(BinaryWriter stream, Collection<IPAddress> ipAddresses)
        {
            // Each address becomes a flagged BinaryFormatter payload through Serialize(object), so
            // a null element is a single false flag and reads back as null.
            if (ipAddresses == null)
            {
                stream.Write(NullValue);
            }
            else
            {
                stream.Write(ipAddresses.Count);

                foreach (var ipAddress in ipAddresses)
                {
                    Serialize(stream, ipAddress);
                }
            }
        }

        /// <summary>
        /// Serialize a nullable boolean
        /// </summary>
        /// <param name="stream">Stream to write the data on</param>
        /// <param name="data">Nullable Boolean to serialize</param>
        public static void SerializeNullableBoolean(BinaryWriter stream, Nullable<bool> data)
        {
            // Two bytes (flag 1, then 1 or 0) when a value is present, one 0 byte when null.
            if (data != null)
            {
                stream.Write((byte)1);

                if (data.Value)
                {
                    stream.Write((byte)1);
                }
                else
                {
                    stream.Write((byte)0);
                }
            }
            else
            {
                stream.Write((byte)0);
            }
        }

        /// <summary>
        /// Serialize a nullable date
        /// </summary>
        /// <param name="stream">Stream to write the data on</param>
        /// <param name="data">Nullable date to serialize</param>
        public static void SerializeNullableDateTime(BinaryWriter stream, Nullable<DateTime> data)
        {
            // A present value takes 13 bytes (flag plus 12 for kind and ticks); null takes one 0
            // byte.
            if (data != null)
            {
                stream.Write((byte)1);

                SerializeDateTime(stream, data.Value);
            }
            else
            {
                stream.Write((byte)0);
            }
        }

        /// <summary>
        /// The flag goes through SerializeBoolean, giving the 1/0 byte that DeserializeNullableGuid
        /// expects ahead of the 16 Guid bytes.
        /// </summary>
        public static void SerializeNullableGuid(BinaryWriter stream, Nullable<Guid> data)
        {
            if (data.HasValue)
            {
                SerializeBoolean(stream, true);
                SerializeGuid(stream, data.Value);
            }
            else
            {
                SerializeBoolean(stream, false);
            }
        }

        /// <summary>
        /// Same flag-then-value layout as SerializeNullableGuid, with 4 bytes for the value.
        /// </summary>
        public static void SerializeNullableInt32(BinaryWriter stream, Nullable<int> data)
        {
            if (data.HasValue)
            {
                SerializeBoolean(stream, true);
                SerializeInt32(stream, data.Value);
            }
            else
            {
                SerializeBoolean(stream, false);
            }
        }

        #region SerializeString

        /// <summary>
        /// The flag byte lets the reader tell null from any string value; after it, BinaryWriter
        /// writes a 7-bit encoded byte length and the text in the writer's encoding.
        /// </summary>
        public static void SerializeString(BinaryWriter stream, string data)
        {
            if (data != null)
            {
                stream.Write((byte)1);
                stream.Write(data);
            }
            else
            {
                stream.Write((byte)0);
            }
        }

        /// <summary>
        /// With a null stream nothing is written; each element goes through SerializeString, so
        /// null elements are kept.
        /// </summary>
        public static void SerializeStringArray(BinaryWriter stream, string[] array)
        {
            if (stream != null)
            {
                if (array == null)
                {
                    stream.Write(NullValue);
                }
                else
                {
                    stream.Write(array.Length);
                    foreach (string s in array)
                    {
                        SerializeString(stream, s);
                    }
                }
            }
        }

        /// <summary>
        /// NullValue for null, otherwise the count followed by one flagged string per element.
        /// </summary>
        public static void SerializeStringCollection(BinaryWriter stream, Collection<string> strings)
        {
            if (strings == null)
            {
                stream.Write(NullValue);
            }
            else
            {
                // Write count
                stream.Write(strings.Count);

                // Write Strings
                foreach (string s in strings)
                {
                    SerializeString(stream, s);
                }
            }
        }

        /// <summary>
        /// Same format as SerializeStringCollection for a List.
        /// </summary>
        public static void SerializeStringList(BinaryWriter stream, List<string> strings)
        {
            if (strings == null)
            {
                stream.Write(NullValue);
            }
            else
            {
                // Write count
                stream.Write(strings.Count);

                // Write Strings
                foreach (string s in strings)
                {
                    SerializeString(stream, s);
                }
            }
        }

        #endregion

        public static void SerializeTimeSpan(BinaryWriter stream, TimeSpan time)
        {
            // ToString gives the constant format, for example "01:30:00" for 90 minutes, which
            // DeserializeTimeSpan parses back.
            stream.Write(time.ToString());
        }

        public static void SerializeTimeZoneInfo(BinaryWriter stream, TimeZoneInfo timeZone)
        {
            // The serialized string carries the id, offsets and adjustment rules that
            // DeserializeTimeZoneInfo needs to rebuild the zone.
            stream.Write(timeZone.ToSerializedString());
        }

        /// <summary>
        /// Lets an IP address stream create IP addresses only
        /// </summary>
        private class IpAddressBinder : SerializationBinder
        {
            /// <summary>
            /// Only full type names are compared, and the assembly name is ignored; any name other
            /// than these two throws, which makes the BinaryFormatter call in Deserialize fail.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(IPAddress).FullName) return typeof(IPAddress);
                if (typeName == typeof(AddressFamily).FullName) return typeof(AddressFamily);
                throw new SerializationException("Not an IP address: " + typeName);
            }
        }

        // This class writes indented XML without the XML document declaration.
        private class XmlTextWriterFormattedNoDeclaration : XmlTextWriter
        {
            /// <summary>
            /// Output is indented by two spaces per level.
            /// </summary>
            public XmlTextWriterFormattedNoDeclaration(TextWriter w) : base(w)
            {
                this.Formatting = Formatting.Indented;
                this.Indentation = 2;
            }

            /// <summary>
            /// Leaving this empty keeps the XML declaration out of the output.
            /// </summary>
            public override void WriteStartDocument()
            {
                // Do not write XML document declaration.
            }
        }

        /// <summary>
        /// Serialize a Configuration object to a string in XML format
        /// </summary>
        /// <param name="objectToSerialize">Object to be serialized</param>
        /// <param name="type">System type of the object to serialize</param>
        /// <returns>String with the object serialized as raw XML (without namespace), or null when it can't be serialized</returns>
        public static string SerializeToCompactXml(object objectToSerialize, Type type)
        {
            var ser = new XmlSerializer(type);

            var ns = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace keeps XmlSerializer from adding
            // xmlns:xsi and xmlns:xsd to the root element.
            ns.Add("", "");

            StringBuilder sb = new StringBuilder();

            using (var sw = new StringWriter(sb))
            using (var myWriter = new XmlTextWriterFormattedNoDeclaration(sw))
            {
                try
                {
                    // Any exception, such as a type that XmlSerializer cannot handle or an object
                    // not matching type, makes the method return null.
                    ser.Serialize(myWriter, objectToSerialize, ns);
                }
                catch (Exception)
                {
                    return null;
                }

                return sb.ToString();
            }
        }
    }
}
