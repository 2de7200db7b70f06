using Lantedor.LicensePlateManagement.Contracts.DataContracts;
using System.IO;

namespace Lantedor.LicensePlateManagement.ContractsHelper
{
    /// <summary>
    /// Helper class for handling different method of serialization
    /// for the PrivacyDataSettings data contract
    /// </summary>
    public static class PrivacyDataSettingsHelper
    {
        #region Deserialize Utils

        /// <summary>Deserializes a <see cref="PrivacyDataSettings"/> serialized using our custom serialization method.</summary>
        /// <param name="stream">The <see cref="BinaryReader"/> of the stream containing the serialized <see cref="PrivacyDataSettings"/>.</param>
        public static void Deserialize(this PrivacyDataSettings privacyDataSettings, BinaryReader stream)
        {
            // Deserialization of the object
            privacyDataSettings.LicensePlateImage = SerializationHelper.DeserializeBoolean(stream);
            // The four flags are read in the same order Serialize writes them: plate image,
            // context image, tire image, plate number.
            privacyDataSettings.ContextImage = SerializationHelper.DeserializeBoolean(stream);
            privacyDataSettings.TireImage = SerializationHelper.DeserializeBoolean(stream);
            privacyDataSettings.LicensePlateNumber = SerializationHelper.DeserializeBoolean(stream);
        }
        #endregion Deserialize Utils

        #region Public types

        /// <summary>
        /// This method returns true if any data of privacy is enabled i.e. LPR image, Context Image, Tire Image or License plate number
        /// </summary>
        public static bool IsDataPrivacyEnabled(this PrivacyDataSettings privacyDataSettings)
        {
            // Return true of any of the data privacy option is enabled.
            return privacyDataSettings.LicensePlateImage || privacyDataSettings.ContextImage || privacyDataSettings.TireImage || privacyDataSettings.LicensePlateNumber;
        }
        #endregion Public types

        #region Public serialization functions
        /// <summary>Serializes the specified value in the form:
        /// LPR Image, Context Image, Tire Image, LPN.
        /// The stream should be converted at the end of the serialization.
        /// </summary>
        /// <param name="privacyDataSettings">privacyDataSettings to serialized</param>
        /// <param name="stream">The stream to write in.</param>
        public static void Serialize(this PrivacyDataSettings privacyDataSettings, BinaryWriter stream)
        {
            // The layout is four booleans in a fixed order, and reordering them would swap
            // settings in existing data.
            SerializationHelper.SerializeBoolean(stream, privacyDataSettings.LicensePlateImage);
            SerializationHelper.SerializeBoolean(stream, privacyDataSettings.ContextImage);
            SerializationHelper.SerializeBoolean(stream, privacyDataSettings.TireImage);
            SerializationHelper.SerializeBoolean(stream, privacyDataSettings.LicensePlateNumber);
        }
        #endregion Public serialization functions

        /// <summary>
        /// Sets all data privacy options to the provided value
        /// </summary>
        /// <param name="privacyDataSettings">Privacy settings to set</param>
        /// <param name="enabled">The enabled/disabled state of the data privacy</param>
        public static void SetAllData(this PrivacyDataSettings privacyDataSettings, bool enabled)
        {
            // Setting all four flags to false makes IsDataPrivacyEnabled return false.
            privacyDataSettings.LicensePlateImage = enabled;
            privacyDataSettings.ContextImage = enabled;
            privacyDataSettings.TireImage = enabled;
            privacyDataSettings.LicensePlateNumber = enabled;
        }
    }
}
