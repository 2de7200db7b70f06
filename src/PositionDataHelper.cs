using Lantedor.LicensePlateManagement.Contracts.DataContracts;
using System.IO;

namespace Lantedor.LicensePlateManagement.ContractsHelper
{
    /// <summary>
    /// Helper class for handling different method of serialization
    /// for the PositionData data contract
    /// </summary>
    public static class PositionDataHelper
    {
        #region Deserialize Utils
        /// <summary>
        /// Deserializes a <see cref="PositionData"/> serialized using our custom serialization method.
        /// </summary>
        /// <param name="stream">The <see cref="BinaryReader"/> of the stream containing the serialized <see cref="PositionData"/>.</param>
        public static void Deserialize(this PositionData positionData, BinaryReader stream)
        {
            // Field order must match Serialize exactly, because nothing in the stream marks where
            // fields start or end.
            positionData.PositionId = SerializationHelper.DeserializeGuid(stream);
            positionData.TimestampUtc = SerializationHelper.DeserializeDateTime(stream);
            positionData.X = SerializationHelper.DeserializeDouble(stream);
            positionData.Y = SerializationHelper.DeserializeDouble(stream);
            positionData.Heading = SerializationHelper.DeserializeDouble(stream);
            positionData.Speed = SerializationHelper.DeserializeDouble(stream);
        }
        #endregion Deserialize Utils

        #region Serialize Utils
        /// <summary>
        /// This serialize a given PositionData using our custom serialization method that is taking advantage of the
        /// BinaryWriter built-in methods for the basic datatype.
        /// </summary>
        /// <param name="positionData">positionData to serialize.</param>
        /// <param name="stream">The stream in which we want to serialize.</param>
        public static void Serialize(this PositionData positionData, BinaryWriter stream)
        {
            // Position, heading and speed are written as doubles with no unit conversion, so they
            // read back exactly as stored.
            SerializationHelper.SerializeGuid(stream, positionData.PositionId);
            SerializationHelper.SerializeDateTime(stream, positionData.TimestampUtc);
            SerializationHelper.SerializeDouble(stream, positionData.X);
            SerializationHelper.SerializeDouble(stream, positionData.Y);
            SerializationHelper.SerializeDouble(stream, positionData.Heading);
            SerializationHelper.SerializeDouble(stream, positionData.Speed);
        }
        #endregion Serialize Utils
    }
}
