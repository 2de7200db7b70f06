/*
 * Test helpers used through a static import. One turns a write action into a reader placed at the
 * start of what it wrote; the other compares objects property by property.
 */
using System;
using System.IO;
using Lantedor.LicensePlateManagement.Contracts.DataContracts;
using Xunit;

namespace Lantedor.LicensePlateManagement.ContractsHelper.Tests
{
    /// <summary>
    /// Writes to a memory stream and reads it back, and compares data contracts property by property.
    /// </summary>
    internal static class Streams
    {
        public static BinaryReader WrittenBy(Action<BinaryWriter> write)
        {
            var memory = new MemoryStream();
            write(new BinaryWriter(memory));
            memory.Position = 0;
            return new BinaryReader(memory);
        }

        public static void AssertSameProperties(object expected, object actual)
        {
            Assert.NotNull(actual);
            foreach (var property in expected.GetType().GetProperties())
            {
                var expectedValue = property.GetValue(expected);
                // Non-null values whose type is in the data-contract namespace are compared
                // property by property. All other values, including arrays and enums, go to
                // Assert.Equal, which compares collections element by element.
                if (expectedValue != null && property.PropertyType.Namespace == typeof(ReadData).Namespace)
                    AssertSameProperties(expectedValue, property.GetValue(actual));
                else
                    Assert.Equal(expectedValue, property.GetValue(actual));
            }
        }
    }
}
