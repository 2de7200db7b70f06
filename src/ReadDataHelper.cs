using Lantedor.LicensePlateManagement.Contracts.DataContracts;
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Lantedor.LicensePlateManagement.ContractsHelper
{
    /// <summary>
    /// Helper class for handling different method of serialization
    /// for the ReadData data contract
    /// </summary>
    public static class ReadDataHelper
    {
        /// <summary>
        /// These values match the HitDataHelper constants, so both helpers produce the same
        /// Attributes and Attribute XML shape.
        /// </summary>
        public const string AttributesRootElement = "Attributes";
        public const string AttributesAttributeElement = "Attribute";
        public const string AttributeNameAttribute = "name";
        /// <summary>
        /// A custom field attribute is identified by its Guid in this attribute instead of by its
        /// name.
        /// </summary>
        public const string AttributeCustomFieldAttribute = "customFieldGuid";

        /// <summary>
        /// Deserializes a <see cref="ReadData"/> serialized using our custom serialization method.
        /// </summary>
        /// <param name="stream">The <see cref="BinaryReader"/> of the stream containing the serialized <see cref="ReadData"/>.</param>
        public static void Deserialize(this ReadData readData, BinaryReader stream)
        {
            // Deserialization of the object
            readData.ReadId = SerializationHelper.DeserializeGuid(stream);
            // The order matches Serialize exactly. LprUnitReadData adds its own fields after
            // AnalyticsInfos.
            readData.TimestampUtc = SerializationHelper.DeserializeDateTime(stream);
            readData.X = SerializationHelper.DeserializeDouble(stream);
            readData.Y = SerializationHelper.DeserializeDouble(stream);
            readData.SnappedX = SerializationHelper.DeserializeDouble(stream);
            readData.SnappedY = SerializationHelper.DeserializeDouble(stream);
            readData.PlateNumber = SerializationHelper.DeserializeString(stream);
            readData.State = SerializationHelper.DeserializeString(stream);
            readData.LprImage = SerializationHelper.DeserializeByteArray(stream);
            readData.ContextImage = SerializationHelper.DeserializeByteArray(stream);
            readData.HasValidWatermark = SerializationHelper.DeserializeNullableBoolean(stream);
            readData.AnalyticsInfos = SerializationHelper.DeserializeString(stream);
        }

        /// <summary>
        /// This serialize a given ReadData using our custom serialization method that is taking advantage of the
        /// BinaryWriter built-in methods for the basic datatype.
        /// </summary>
        /// <param name="readData">readData to serialize.</param>
        /// <param name="stream">The stream in which to serialize.</param>
        public static void Serialize(this ReadData readData, BinaryWriter stream)
        {
            SerializationHelper.SerializeGuid(stream, readData.ReadId);
            SerializationHelper.SerializeDateTime(stream, readData.TimestampUtc);
            SerializationHelper.SerializeDouble(stream, readData.X);
            SerializationHelper.SerializeDouble(stream, readData.Y);
            SerializationHelper.SerializeDouble(stream, readData.SnappedX);
            SerializationHelper.SerializeDouble(stream, readData.SnappedY);
            SerializationHelper.SerializeString(stream, readData.PlateNumber);
            SerializationHelper.SerializeString(stream, readData.State);
            SerializationHelper.SerializeByteArray(stream, readData.LprImage);
            SerializationHelper.SerializeByteArray(stream, readData.ContextImage);
            SerializationHelper.SerializeNullableBoolean(stream, readData.HasValidWatermark);
            SerializationHelper.SerializeString(stream, readData.AnalyticsInfos);
        }

        /// <summary>Sets an attribute in the ReadData by its name.</summary>
        /// <param name="name">Name of the attribute to retrieve</param>
        /// <param name="value">Value of the attribute to retrieve</param>
        public static void SetAnalyticsInfo(this ReadData readData, string name, string value)
        {
            // A null or empty name and "State Name" are ignored, as in HitDataHelper.SetAttribute.
            if ((!string.IsNullOrEmpty(name)) &&
                (name != "State Name"))
            {
                XElement root = null;
                if (!string.IsNullOrEmpty(readData.AnalyticsInfos))
                {
                    root = XElement.Parse(readData.AnalyticsInfos);
                }

                // Passing Guid.Empty makes the lookup use the name attribute.
                root = SetAttribute(root, name, value, Guid.Empty);
                readData.AnalyticsInfos = (root == null) ? string.Empty : root.ToString();
            }
        }

        /// <summary>Sets an attribute by its name or it's customfield guid.</summary>
        /// <param name="inputElement">Input element</param>
        /// <param name="name">Name of the attribute to retrieve</param>
        /// <param name="value">Value of the attribute to retrieve</param>
        /// <param name="customFieldGuid">If this attribute is a custom field, then we need it's guid</param>
        public static XElement SetAttribute(XElement inputElement, string name, string value, Guid customFieldGuid)
        {
            if (inputElement == null)
            {
                inputElement = new XElement(AttributesRootElement);
            }

            string stringToSearch;
            string attributeElement;
            // A non-empty Guid switches matching to customFieldGuid, so two fields with the same
            // name but different Guids stay separate.
            if (customFieldGuid != Guid.Empty)
            {
                stringToSearch = customFieldGuid.ToString();
                attributeElement = AttributeCustomFieldAttribute;
            }
            else
            {
                stringToSearch = name;
                attributeElement = AttributeNameAttribute;
            }

            var foundAttribute = inputElement.Elements().Where(attribute => attribute.Name == AttributesAttributeElement)
                                        .Select(attribute => new { attribute, customFieldAttribute = attribute.Attribute(attributeElement) })
                                        .Where(d => d.customFieldAttribute != null && string.Compare(d.customFieldAttribute.Value, stringToSearch, StringComparison.OrdinalIgnoreCase) == 0)
                                        .Select(d => d.attribute)
                                        .FirstOrDefault();

            if (foundAttribute != null)
            {
                foundAttribute.Value = value;
            }
            else
            {
                var newAttributeElement = new XElement(AttributesAttributeElement, value);
                newAttributeElement.Add(new XAttribute(AttributeNameAttribute, name));
                // New elements always get a customFieldGuid attribute, which holds the all-zero
                // Guid text when matching was done by name.
                newAttributeElement.Add(new XAttribute(AttributeCustomFieldAttribute, customFieldGuid.ToString()));

                inputElement.Add(newAttributeElement);
            }

            return inputElement;
        }
    }
}
