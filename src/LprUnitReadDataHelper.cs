using Lantedor.LicensePlateManagement.Contracts.DataContracts;
using System.IO;

namespace Lantedor.LicensePlateManagement.ContractsHelper
{
    /// <summary>
    /// Helper class for handling different method of serialization
    /// for the LprUnitReadData data contract
    /// </summary>
    public static class LprUnitReadDataHelper
    {
        /// <summary>
        /// Deserializes a <see cref="LprUnitReadData"/> serialized using our custom serialization method.
        /// </summary>
        /// <param name="stream">The <see cref="BinaryReader"/> of the stream containing the serialized <see cref="LprUnitReadData"/>.</param>
        public static void Deserialize(this LprUnitReadData readData, BinaryReader stream)
        {
            // The base ReadData fields come first, so LprUnitReadData streams begin with a plain
            // ReadData record.
            ReadDataHelper.Deserialize(readData, stream);
            readData.LprUnitSerialNumber = SerializationHelper.DeserializeString(stream);
            readData.LprDeviceName = SerializationHelper.DeserializeString(stream);
        }

        /// <summary>
        /// This serialize a given LprUnitReadData using our custom serialization method that is taking advantage of the
        /// BinaryWriter built-in methods for the basic datatype.
        /// </summary>
        /// <param name="readData">The readData LprUnitReadData to serialize.</param>
        /// <param name="stream">The stream in which we want to serialize.</param>
        public static void Serialize(this LprUnitReadData readData, BinaryWriter stream)
        {
            // The order must stay the same as in Deserialize: the base record, then the serial
            // number, then the device name.
            ReadDataHelper.Serialize(readData, stream);

            SerializationHelper.SerializeString(stream, readData.LprUnitSerialNumber);
            SerializationHelper.SerializeString(stream, readData.LprDeviceName);
        }
    }
}
