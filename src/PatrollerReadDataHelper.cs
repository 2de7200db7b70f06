/*
 * Turns a PatrollerReadData into a flat binary record and back through two extension methods that
 * must stay mirror images. Serialize writes the base read fields through ReadDataHelper, then four
 * Guids, two flag bytes, the civic number, street name, camera orientation, image and position
 * data. Deserialize reads the same fields in the same order. Nothing in the stream names a field,
 * so adding, removing or reordering a field in one method without the other makes every later
 * field read from the wrong bytes.
 */
using Lantedor.LicensePlateManagement.Contracts.DataContracts;
using System.IO;

namespace Lantedor.LicensePlateManagement.ContractsHelper
{
    /// <summary>
    /// PatrollerReadData Helper
    /// </summary>
    /// <remarks>
    /// The compiler will see it as a standard exension class;
    /// http://msdn.microsoft.com/en-us/library/bb383977.aspx
    /// </remarks>
    public static class PatrollerReadDataHelper
    {
        public static void Deserialize(this PatrollerReadData patrollerReadData, BinaryReader stream)
        {
            // The shared ReadData fields lead the record, so this call must stay ahead of the
            // patroller-specific reads.
            ReadDataHelper.Deserialize(patrollerReadData, stream);
            patrollerReadData.UserId = SerializationHelper.DeserializeGuid(stream);
            patrollerReadData.RuleId = SerializationHelper.DeserializeGuid(stream);
            patrollerReadData.LotId = SerializationHelper.DeserializeGuid(stream);
            patrollerReadData.PermitId = SerializationHelper.DeserializeGuid(stream);
            patrollerReadData.IsManualEntry = SerializationHelper.DeserializeBoolean(stream);
            patrollerReadData.IsProtected = SerializationHelper.DeserializeBoolean(stream);
            patrollerReadData.CivicNumber = SerializationHelper.DeserializeInt32(stream);
            patrollerReadData.StreetName = SerializationHelper.DeserializeString(stream);

            // The enum travels as its Int32 value, and any number casts without error, even one
            // with no named member.
            patrollerReadData.CameraOrientation = (Contracts.Enumerations.CameraOrientationType)SerializationHelper.DeserializeInt32(stream);
            patrollerReadData.OverviewOrTireImage = SerializationHelper.DeserializeByteArray(stream);

            // A null image is written as length 0 and read back as an empty array, so this turns
            // it back into null; an image written as a zero-length array also comes back as null.
            if (patrollerReadData.OverviewOrTireImage.Length == 0)
            {
                patrollerReadData.OverviewOrTireImage = null;
            }
            patrollerReadData.PositionData = new PositionData();
            PositionDataHelper.Deserialize(patrollerReadData.PositionData, stream);
        }

        public static void Serialize(this PatrollerReadData patrollerReadData, BinaryWriter stream)
        {
            ReadDataHelper.Serialize(patrollerReadData, stream);
            SerializationHelper.SerializeGuid(stream, patrollerReadData.UserId);
            SerializationHelper.SerializeGuid(stream, patrollerReadData.RuleId);
            SerializationHelper.SerializeGuid(stream, patrollerReadData.LotId);
            SerializationHelper.SerializeGuid(stream, patrollerReadData.PermitId);
            SerializationHelper.SerializeBoolean(stream, patrollerReadData.IsManualEntry);
            SerializationHelper.SerializeBoolean(stream, patrollerReadData.IsProtected);
            SerializationHelper.SerializeInt32(stream, patrollerReadData.CivicNumber);
            SerializationHelper.SerializeString(stream, patrollerReadData.StreetName);
            SerializationHelper.SerializeInt32(stream, (int)patrollerReadData.CameraOrientation);
            SerializationHelper.SerializeByteArray(stream, patrollerReadData.OverviewOrTireImage);
            // The reader always expects a position block, so a missing PositionData is replaced on
            // the object itself before writing, which leaves the caller's instance with a non-null
            // PositionData afterwards.
            patrollerReadData.PositionData = patrollerReadData.PositionData ?? new PositionData();
            PositionDataHelper.Serialize(patrollerReadData.PositionData, stream);
        }
    }
}
