using Lantedor.LicensePlateManagement.Contracts.DataContracts;
using Lantedor.LicensePlateManagement.Contracts.Enumerations;
using Lantedor.LicensePlateManagement.ContractsHelper;
using System.IO;

namespace Lantedor.LicensePlateManagement.ContractSerializationHelper
{
    /// <summary>
    /// Reads and writes PatrollerLprUnitInfo in the same field order: orientation count, then key
    /// and orientation pairs, then software and firmware version strings.
    /// </summary>
    public static class PatrollerLprUnitInfoHelper
    {
        #region Serialization and Deserialization without using protobuf.
        /// <summary>
        /// Deserializes a <see cref="PatrollerLprUnitInfo"/> serialized using our custom serialization method.
        /// </summary>
        /// <param name="stream">The <see cref="BinaryReader"/> of the stream containing the serialized <see cref="PatrollerLprUnitInfo"/>.</param>
        /// <returns>Returns the deserialized PatrollerLprUnitInfo class of this stream.</returns>
        public static PatrollerLprUnitInfo Deserialize(BinaryReader stream)
        {
            // The dictionary is always created, so a record written with a null dictionary comes
            // back as an empty one rather than null.
            var patrollerLprUnitInfo = new PatrollerLprUnitInfo
            {
                LprCamerasOrientations = new System.Collections.Generic.Dictionary<string, CameraOrientationType>()
            };
            //Specifying the number of _lprCamerasOrientations allow us to then deserialize each entry one by one.
            int numberOfMembers = SerializationHelper.DeserializeInt32(stream);
            for (int memberIndex = 0; memberIndex < numberOfMembers; memberIndex++)
            {
                string key = SerializationHelper.DeserializeString(stream);
                // The orientation travels as its Int32 value, so renumbering CameraOrientationType
                // members changes the meaning of stored records.
                var value = (CameraOrientationType)SerializationHelper.DeserializeInt32(stream);

                // Add throws on a duplicate key, so a stream with the same camera name twice fails
                // here.
                patrollerLprUnitInfo.LprCamerasOrientations.Add(key, value);
            }

            //Now we can deserialize the class members one by one.
            patrollerLprUnitInfo.SoftwareVersion = SerializationHelper.DeserializeString(stream);
            // The version strings follow the dictionary entries, so Serialize must write them in
            // this same order.
            patrollerLprUnitInfo.FirmawareVersion = SerializationHelper.DeserializeString(stream);

            return patrollerLprUnitInfo;
        }

        /// <summary>
        /// This serialize a given PatrollerLprUnitInfo using our custom serialization method that is taking advantage of the
        /// BinaryWriter built-in methods for the basic datatype.
        /// </summary>
        /// <param name="patrollerLprUnitInfo">PatrollerLprUnitInfo to serialize.</param>
        /// <param name="stream">The stream in which we want to serialize.</param>
        public static void Serialize(this PatrollerLprUnitInfo patrollerLprUnitInfo, BinaryWriter stream)
        {
            // A null dictionary is written as a count of zero and no entries, which Deserialize
            // turns into an empty dictionary.
            SerializationHelper.SerializeInt32(stream, patrollerLprUnitInfo.LprCamerasOrientations == null ? 0 : patrollerLprUnitInfo.LprCamerasOrientations.Count);
            if (patrollerLprUnitInfo.LprCamerasOrientations != null)
            {
                //Since the PatrollerLprUnitInfo contains a Dictionary, we need to serialize each entry.
                foreach (var cameraOrientation in patrollerLprUnitInfo.LprCamerasOrientations)
                {
                    SerializationHelper.SerializeString(stream, cameraOrientation.Key);
                    SerializationHelper.SerializeInt32(stream, (int)cameraOrientation.Value);
                }
            }
            SerializationHelper.SerializeString(stream, patrollerLprUnitInfo.SoftwareVersion);
            SerializationHelper.SerializeString(stream, patrollerLprUnitInfo.FirmawareVersion);
        }
        #endregion
    }
}
