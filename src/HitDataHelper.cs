using Lantedor.LicensePlateManagement.Contracts.DataContracts;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Lantedor.LicensePlateManagement.ContractsHelper
{
    /// <summary>
    /// Helper class for handling different method of serialization
    /// for the HitData data contract
    /// </summary>
    public static class HitDataHelper
    {

        #region Attribute Constants
        /// <summary>
        /// These names are the keys matched, ignoring case, against the name attribute of each
        /// Attribute element in AttributesXml.
        /// </summary>
        public const string PlateStateAttributeName = "PlateState";
        public const string VehicleTypeAttributeName = "VehicleType";
        public const string ConfidenceAttributeName = "Confidence";
        public const string MatchPlateAttributeName = "MatchPlate";
        public const string PermitIdAttributeName = "PermitId";
        public const string MultipleHitAttributeName = "MultipleHit";
        public const string ReportAttributeName = "Report";
        public const string AcceptedReasonAttributeName = "AcceptedReason";
        public const string Read1FromStreetAttributeName = "Read1FromStreetName";
        public const string Read1ToStreetAttributeName = "Read1ToStreetName";
        public const string Read2FromStreetAttributeName = "Read2FromStreetName";
        public const string Read2ToStreetAttributeName = "Read2ToStreetName";
        public const string CategoryAttributeName = "Category";

        /// <summary>
        /// The expected shape is an Attributes root with Attribute children, each holding its value
        /// as text and its key in a name attribute.
        /// </summary>
        public const string AttributesRootElement = "Attributes";
        public const string AttributesAttributeElement = "Attribute";
        public const string AttributeNameAttribute = "name";
        #endregion Attribute Constants

        /// <summary>
        /// Deserializes a <see cref="HitData"/> serialized using our custom serialization method.
        /// </summary>
        /// <param name="stream">The <see cref="BinaryReader"/> of the stream containing the serialized <see cref="HitData"/>.</param>
        public static void Deserialize(this HitData hitData, BinaryReader stream)
        {
            // Field order must match Serialize exactly, because the format carries no field tags.
            hitData.HitId = SerializationHelper.DeserializeGuid(stream);
            hitData.HitType = (Contracts.Enumerations.HitType)SerializationHelper.DeserializeInt32(stream);
            hitData.HitUserAction = (Contracts.Enumerations.HitUserAction)SerializationHelper.DeserializeInt32(stream);
            hitData.RuleId = SerializationHelper.DeserializeGuid(stream);
            hitData.TimestampUtc = SerializationHelper.DeserializeDateTime(stream);
            hitData.RejectReason = SerializationHelper.DeserializeString(stream);
            hitData.AttributesXml = SerializationHelper.DeserializeString(stream);
            hitData.DisplayPlateNumber = SerializationHelper.DeserializeString(stream);
            hitData.HasValidWatermark = SerializationHelper.DeserializeNullableBoolean(stream);

            //Read1 (will be marked as obsolete after we do an entire streamlining of all contracts)
            hitData.Read1 = new PatrollerReadData();
            // Read1 is always read, so the writer must never leave it null; Serialize calls
            // Read1.Serialize with no null check.
            hitData.Read1.Deserialize(stream);
            // A boolean flag comes before Read2, and the record is only present when the flag is
            // true; otherwise Read2 keeps its previous value.
            bool read2Exists = SerializationHelper.DeserializeBoolean(stream);
            if (read2Exists)
            {
                hitData.Read2 = new PatrollerReadData();
                hitData.Read2.Deserialize(stream);
            }
        }

        /// <summary>
        /// This serialize a given HitData using our custom serialization method that is taking advantage of the
        /// BinaryWriter built-in methods for the basic datatype.
        /// </summary>
        /// <param name="hitData">HitData to serialize.</param>
        /// <param name="stream">The stream in which to serialize.</param>
        public static void Serialize(this HitData hitData, BinaryWriter stream)
        {
            SerializationHelper.SerializeGuid(stream, hitData.HitId);
            SerializationHelper.SerializeInt32(stream, (int)hitData.HitType);
            SerializationHelper.SerializeInt32(stream, (int)hitData.HitUserAction);
            SerializationHelper.SerializeGuid(stream, hitData.RuleId);
            SerializationHelper.SerializeDateTime(stream, hitData.TimestampUtc);
            SerializationHelper.SerializeString(stream, hitData.RejectReason);
            SerializationHelper.SerializeString(stream, hitData.AttributesXml);
            SerializationHelper.SerializeString(stream, hitData.DisplayPlateNumber);
            SerializationHelper.SerializeNullableBoolean(stream, hitData.HasValidWatermark);

            //Read1 (will be marked as obsolete after we do an entire streamlining of all contracts)
            hitData.Read1.Serialize(stream);
            // The presence flag lets Deserialize know whether a Read2 record follows.
            SerializationHelper.SerializeBoolean(stream, hitData.Read2 != null);
            if (hitData.Read2 != null)
            {
                hitData.Read2.Serialize(stream);
            }
        }
        /// <summary>Gets an attribute from a xml element by its name.</summary>
        /// <param name="attributesXml">Xml element from which to get the attribute</param>
        /// <param name="attributeName">Name of the attribute to retrieve</param>
        /// <remarks>If the attribute is not found, an empty string will be returned.</remarks>
        public static string GetAttributeValueByName(string attributesXml, string attributeName)
        {
            if (attributesXml != null)
            {
                // XElement.Parse throws on malformed XML; an empty string also fails to parse, and
                // only null is treated as having no attributes.
                var root = XElement.Parse(attributesXml);

                var xElements = root.Elements();
                // This looks at every child element whatever its name, unlike SetAttribute, which
                // only considers Attribute elements. The first match wins.
                foreach (var element in xElements)
                {
                    var nameAttr = element.Attribute(AttributeNameAttribute);
                    if (nameAttr != null && string.Equals(nameAttr.Value, attributeName, System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        return element.Value;
                    }
                }
            }

            // A missing attribute and an attribute with an empty value both give an empty string
            // here.
            return string.Empty;
        }

        /// <summary>Sets an attribute in the HitData by its name.</summary>
        /// <param name="name">Name of the attribute to retrieve</param>
        /// <param name="value">Value of the attribute to retrieve</param>
        public static void SetAttribute(this HitData hitData, string name, string value)
        {
            // A null or empty name is ignored, and "State Name" is never written, so AttributesXml
            // stays unchanged in those cases.
            if ((!string.IsNullOrEmpty(name)) &&
                (name != "State Name"))
            {
                XElement root = null;
                if (!string.IsNullOrEmpty(hitData.AttributesXml))
                {
                    root = XElement.Parse(hitData.AttributesXml);
                }

                root = SetAttribute(root, name, value);
                // SetAttribute never returns null, so in practice this always stores the
                // serialized XML.
                hitData.AttributesXml = (root == null) ? string.Empty : root.ToString();
            }
        }

        /// <summary>Sets an attribute by its name.</summary>
        /// <param name="inputElement">Input element</param>
        /// <param name="name">Name of the attribute to retrieve</param>
        /// <param name="value">Value of the attribute to retrieve</param>
        public static XElement SetAttribute(XElement inputElement, string name, string value)
        {
            // With no existing XML, a new empty Attributes root is created so the first attribute
            // can be added.
            if (inputElement == null)
            {
                inputElement = new XElement(AttributesRootElement);
            }

            XElement attributeFound = null;

            var attributes = inputElement.Elements();
            foreach (var attribute in attributes)
            {
                if (attribute.Name != AttributesAttributeElement)
                    continue;

                var nameAttribute = attribute.Attribute(AttributeNameAttribute);
                if (nameAttribute != null)
                {
                    // Matching ignores case, so setting "category" overwrites an existing
                    // "Category" rather than adding a second entry.
                    if (string.Equals(nameAttribute.Value, name, System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        attributeFound = attribute;
                        break;
                    }
                }
            }

            if (attributeFound != null)
            {
                attributeFound.Value = value;
            }
            else
            {
                // The value becomes the element text, for example <Attribute
                // name="Confidence">90</Attribute>.
                var newAttributeElement = new XElement(AttributesAttributeElement, value);
                newAttributeElement.Add(new XAttribute(AttributeNameAttribute, name));

                inputElement.Add(newAttributeElement);
            }

            return inputElement;
        }
    }


}
