using System;
using System.Collections.Generic;
using Lantedor.LicensePlateManagement.Contracts.DataContracts;
using System.IO;
using System.Text;
using Lantedor.LicensePlateManagement.Contracts.Enumerations;
using Lantedor.LicensePlateManagement.ContractSerializationHelper;

namespace Lantedor.LicensePlateManagement.ContractsHelper
{
    /// <summary>
    /// Helper class for handling different method of serialization
    /// for the PatrollerInfo data contract
    /// </summary>
    public static class PatrollerInfoHelper
    {
        #region Deserialize Utils
        /// <summary>
        /// Deserializes a <see cref="PatrollerInfo"/> serialized using our custom serialization method.
        /// </summary>
        /// <param name="stream">The <see cref="BinaryReader"/> of the stream containing the serialized <see cref="PatrollerInfo"/>.</param>
        /// <param name="streamingVersion">The version of the serialized stream.</param>
        public static PatrollerInfo Deserialize(BinaryReader stream, Version streamingVersion)
        {
            // The older fields come first in every stream version. The later ones are read only
            // when streamingVersion is high enough.
            PatrollerInfo patrollerInfo = new PatrollerInfo();
            patrollerInfo.Deserialize(stream);
            // From version 1.2 there is a presence flag before the privacy settings. If it is
            // false, the empty settings created by the private Deserialize are kept.
            if (streamingVersion >= new Version(1, 2) && SerializationHelper.DeserializeBoolean(stream))
            {
                patrollerInfo.PrivacySettings.Deserialize(stream);
            }

            // From version 1.3 the stream adds the LPR unit list and LastPatrollerNameUpdated.
            // Older streams leave an empty list and the default date.
            if (streamingVersion >= new Version(1, 3))
            {
                //Specifying the number of LprUnits allow us to then deserialize each entry one by one.
                int numberOfMembers = SerializationHelper.DeserializeInt32(stream);
                for (int memberIndex = 0; memberIndex < numberOfMembers; memberIndex++)
                {
                    patrollerInfo.LprUnits.Add(PatrollerLprUnitInfoHelper.Deserialize(stream));
                }

                patrollerInfo.LastPatrollerNameUpdated = SerializationHelper.DeserializeDateTime(stream);
            }

            return patrollerInfo;
        }

        /// <summary>
        /// This reads the fields that exist in every stream version and sets up empty
        /// PrivacySettings and LprUnits, which the public overload then fills.
        /// </summary>
        private static void Deserialize(this PatrollerInfo patrollerInfo, BinaryReader stream)
        {
            patrollerInfo.PatrollerId = SerializationHelper.DeserializeGuid(stream);
            patrollerInfo.PatrollerType = (PatrollerSubtype)SerializationHelper.DeserializeInt32(stream);
            patrollerInfo.PatrollerName = SerializationHelper.DeserializeString(stream);
            patrollerInfo.SoftwareVersion = SerializationHelper.DeserializeString(stream);
            patrollerInfo.TimeZoneId = SerializationHelper.DeserializeString(stream);
            patrollerInfo.PrivacySettings = new PrivacyDataSettings();
            patrollerInfo.LprUnits = new List<PatrollerLprUnitInfo>();
        }

        #endregion Deserialize Utils

        #region Serialize Utils

        /// <summary>
        /// This serialize a given patrollerInfo using our custom serialization method that is taking advantage of the
        /// BinaryWriter built-in methods for the basic datatype.
        /// </summary>
        /// <param name="patrollerInfo">patrollerInfo to serialize.</param>
        /// <param name="stream">The stream in which we want to serialize.</param>
        public static void Serialize(this PatrollerInfo patrollerInfo, BinaryWriter stream)
        {
            // This always writes the newest layout, with the privacy flag, the unit list and the
            // date. Readers must therefore pass a streamingVersion of at least 1.3.
            SerializationHelper.SerializeGuid(stream, patrollerInfo.PatrollerId);
            SerializationHelper.SerializeInt32(stream, (int)patrollerInfo.PatrollerType);
            SerializationHelper.SerializeString(stream, patrollerInfo.PatrollerName);
            SerializationHelper.SerializeString(stream, patrollerInfo.SoftwareVersion);
            SerializationHelper.SerializeString(stream, patrollerInfo.TimeZoneId);
            SerializationHelper.SerializeBoolean(stream, patrollerInfo.PrivacySettings != null);
            if (patrollerInfo.PrivacySettings != null)
            {
                patrollerInfo.PrivacySettings.Serialize(stream);
            }

            // A null LprUnits list is written as zero entries, which reads back as an empty list.
            SerializationHelper.SerializeInt32(stream, patrollerInfo.LprUnits == null ? 0 : patrollerInfo.LprUnits.Count);
            if (patrollerInfo.LprUnits != null)
            {
                foreach (var lprUnit in patrollerInfo.LprUnits)
                {
                    lprUnit.Serialize(stream);
                }
            }
            SerializationHelper.SerializeDateTime(stream, patrollerInfo.LastPatrollerNameUpdated);
        }
        #endregion Serialize Utils
        /// <summary>
        /// Prints the information of the PatrollerInfo as a formatted StringBuilder
        /// </summary>
        /// <param name="patrollerInfo">The PatrollerInfo</param>
        /// <returns>The printed formatted string containing the information</returns>
        public static string Print(this PatrollerInfo patrollerInfo)
        {
            StringBuilder retVal = new StringBuilder();
            retVal.AppendLine("PatrollerInfo");
            retVal.AppendLine(string.Format("\tIPAddress:                   {0}", patrollerInfo.IPAddress));
            retVal.AppendLine(string.Format("\tUnitName:                    {0}", patrollerInfo.PatrollerName));
            retVal.AppendLine(string.Format("\tLastPatrollerNameUpdated:    {0}", patrollerInfo.LastPatrollerNameUpdated));
            retVal.AppendLine(string.Format("\tUnitId:                      {0}", patrollerInfo.PatrollerId));
            retVal.AppendLine(string.Format("\tUnitType:                    {0}", patrollerInfo.PatrollerType));
            retVal.AppendLine(string.Format("\tTimeZoneId:                  {0}", patrollerInfo.TimeZoneId));
            retVal.AppendLine(string.Format("\tLprUnits number:             {0}", patrollerInfo.LprUnits == null ? 0 : patrollerInfo.LprUnits.Count));
            retVal.AppendLine(string.Format("\tSoftwareVersion:             {0}", patrollerInfo.SoftwareVersion));
            retVal.AppendLine(string.Format("\tMachineName:                 {0}", patrollerInfo.MachineName));
            retVal.AppendLine();

            return retVal.ToString();
        }
    }
}
