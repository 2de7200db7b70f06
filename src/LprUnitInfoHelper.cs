/*
 * Gives LPR unit descriptions a field-by-field equality test and a readable multi-line text dump,
 * both as extension methods. Equals compares the scalar fields first, then compares the LPR and
 * context camera name collections as sets. Print builds its text in one StringBuilder, using "<Not
 * set>" for null strings and a count of 0 for null collections.
 */
using System.Linq;
using System.Text;
using Lantedor.LicensePlateManagement.Contracts.DataContracts;

namespace Lantedor.LicensePlateManagement.ContractsHelper
{
    /// <summary>
    /// Helper class for handling different method of serialization
    /// for the LprUnitInfo data contract
    /// </summary>
    public static class LprUnitInfoHelper
    {
        #region Equality members
        /// <summary>Equals test.</summary>
        /// <param name="o">The object to compare with this instance.</param>
        /// <returns>true if the objects are equals.</returns>
        public static bool Equals(this LprUnitInfo lprUnitInfo, LprUnitInfo o)
        {
            if (o == null) return false;
            // Any differing scalar field returns false before the camera collections are looked
            // at.
            if (!(lprUnitInfo.IPAddress == o.IPAddress &&
                lprUnitInfo.Connected == o.Connected &&
                lprUnitInfo.Capabilities == o.Capabilities &&
                lprUnitInfo.FirmwareVersion == o.FirmwareVersion &&
                lprUnitInfo.SoftwareVersion == o.SoftwareVersion &&
                lprUnitInfo.SerialNumber == o.SerialNumber &&
                lprUnitInfo.MachineName == o.MachineName &&
                lprUnitInfo.WcfServicePort == o.WcfServicePort))
            {
                return false;
            }

            // Camera names are compared as sets by running Except in both directions, so order and
            // duplicates are ignored: ["A","B","B"] equals ["B","A"]. Null matches only null, so
            // an empty list and null differ.
            if (lprUnitInfo.LprCameraNames == null)
            {
                if (o.LprCameraNames != null) return false;
            }
            else if (o.LprCameraNames == null ||
                    lprUnitInfo.LprCameraNames.Except(o.LprCameraNames).Any() ||
                    o.LprCameraNames.Except(lprUnitInfo.LprCameraNames).Any())
            {
                return false;
            }

            // This last comparison decides the result directly, so two null context lists make the
            // whole test true.
            if (lprUnitInfo.ContextCameraNames == null)
            {
                return o.ContextCameraNames == null;
            }

            // Uses the same two-way Except check as the LPR cameras, and needs both sides to be
            // non-null.
            return (o.ContextCameraNames != null &&
                lprUnitInfo.ContextCameraNames.Except(o.ContextCameraNames).Any() == false &&
                o.ContextCameraNames.Except(lprUnitInfo.ContextCameraNames).Any() == false);
        }
        #endregion Equality members

        /// <summary>
        /// Prints the information of the LPR unit as a formatted StringBuilder
        /// </summary>
        /// <param name="lprUnitInfo">The LPR unit information</param>
        /// <returns>The printed formatted string containing the information</returns>
        public static string Print(this LprUnitInfo lprUnitInfo)
        {
            StringBuilder retVal = new StringBuilder();
            retVal.AppendLine(string.Format("FriendlyName:          {0}", lprUnitInfo.FriendlyName ?? "<Not set>"));
            retVal.AppendLine(string.Format("MachineName:           {0}", lprUnitInfo.MachineName ?? "<Not set>"));
            retVal.AppendLine(string.Format("IPAddress:             {0}", lprUnitInfo.IPAddress ?? "<Not set>"));
            retVal.AppendLine(string.Format("WcfServicePort:        {0}", lprUnitInfo.WcfServicePort));
            retVal.AppendLine(string.Format("SerialNumber:          {0}", lprUnitInfo.SerialNumber ?? "<Not set>"));
            // AppendFormat adds no line break, so the count and the names share one line, which
            // the AppendLine below ends. For cameras "A" and "B" the line is `2 LPR camera(s):
            // "A", "B", ` with the trailing comma kept.
            retVal.AppendFormat("{0} LPR camera(s)", lprUnitInfo.LprCameraNames == null ? 0 : lprUnitInfo.LprCameraNames.Count);
            if (lprUnitInfo.LprCameraNames != null)
            {
                // The colon is only written when there is at least one name, so an empty list
                // prints just "0 LPR camera(s)".
                if (lprUnitInfo.LprCameraNames.Count > 0)
                {
                    retVal.Append(":       ");
                }

                foreach (string cameraName in lprUnitInfo.LprCameraNames)
                {
                    retVal.Append(string.Format("\"{0}\", ", cameraName));
                }
            }

            retVal.AppendLine();
            retVal.AppendFormat("{0} context camera(s)", lprUnitInfo.ContextCameraNames == null ? 0 : lprUnitInfo.ContextCameraNames.Count);
            if (lprUnitInfo.ContextCameraNames != null)
            {
                if (lprUnitInfo.ContextCameraNames.Count > 0)
                {
                    retVal.Append(":   ");
                }

                foreach (string cameraName in lprUnitInfo.ContextCameraNames)
                {
                    retVal.Append(string.Format("\"{0}\", ", cameraName));
                }
            }

            retVal.AppendLine();
            retVal.AppendLine(string.Format("Capabilities:          {0}", lprUnitInfo.Capabilities));
            retVal.AppendLine(string.Format("FirmwareVersion:       {0}", lprUnitInfo.FirmwareVersion ?? "<Not set>"));
            retVal.AppendLine(string.Format("SoftwareVersion:       {0}", lprUnitInfo.SoftwareVersion ?? "<Not set>"));
            // Unlike the camera lines, the ": " here ends its line, so each component entry below
            // goes on its own indented line.
            retVal.AppendFormat("{0} ComponentVersion(s)", lprUnitInfo.ComponentVersionsCompatiblity == null ? 0 : lprUnitInfo.ComponentVersionsCompatiblity.Count);
            if (lprUnitInfo.ComponentVersionsCompatiblity != null)
            {
                if (lprUnitInfo.ComponentVersionsCompatiblity.Count > 0)
                {
                    retVal.AppendLine(": ");
                }

                foreach (var componentVersion in lprUnitInfo.ComponentVersionsCompatiblity)
                {
                    // Status is "OK" or "BAD" for a known component, depending on whether its
                    // version is acceptable, and "UNKNOWN" otherwise. The quoted part is
                    // "Type-Id", followed by the version and then the minimum version in
                    // parentheses.
                    retVal.AppendLine(string.Format("        {0} - \"{1}\" {2} ({3}), ", componentVersion.IsKnownComponent ? (componentVersion.IsVersionAcceptable ? "     OK" : "    BAD") : "UNKNOWN", (componentVersion.ComponentType + "-" + componentVersion.ComponentId), componentVersion.Version, componentVersion.MinimumVersion));
                }
            }

            // With a null or empty component list, this ends the count line. Otherwise it adds a
            // blank line after the last entry.
            retVal.AppendLine();
            retVal.AppendLine(string.Format("PlateReaderInstanceId: {0}", lprUnitInfo.PlateReaderInstanceId));
            retVal.AppendLine(string.Format("Connected:             {0}", lprUnitInfo.Connected));

            return retVal.ToString();
        }
    }
}
