/*
 * Checks which fields LprUnitInfoHelper.Equals weighs and the fixed text that Print gives for
 * units and errors. It checks that ConnectionResultHelper builds success and failure results. It
 * also checks how SystemErrorHelper builds errors from nothing, from an exception, or from a
 * SystemErrorException whose carried error overrides the arguments.
 */
using System;
using System.Collections.Generic;
using Lantedor.LicensePlateManagement.Contracts.DataContracts;
using Lantedor.LicensePlateManagement.Contracts.Enumerations;
using Xunit;

namespace Lantedor.LicensePlateManagement.ContractsHelper.Tests
{
    public class UnitAndErrorTests
    {
        /// <summary>
        /// The units built here share all fields except the name and the LPR camera list, so each
        /// check changes only one thing.
        /// </summary>
        private static LprUnitInfo NewUnit(string friendlyName, params string[] cameras)
        {
            return new LprUnitInfo
            {
                FriendlyName = friendlyName,
                MachineName = "LPR-01",
                IPAddress = "127.0.0.1",
                SerialNumber = "SN-1",
                FirmwareVersion = "3.1",
                SoftwareVersion = "6.2",
                WcfServicePort = 8001,
                Connected = true,
                Capabilities = 3,
                LprCameraNames = new List<string>(cameras),
                ContextCameraNames = new List<string> { "Context" }
            };
        }

        [Fact]
        public void LprUnitsAreComparedAndPrinted()
        {
            var unit = NewUnit("Front unit", "Left", "Right");
            // Equal although the names differ and the cameras come in the other order.
            Assert.True(LprUnitInfoHelper.Equals(unit, NewUnit("Other name", "Right", "Left")));
            Assert.False(LprUnitInfoHelper.Equals(unit, NewUnit("Front unit", "Left")));
            Assert.False(LprUnitInfoHelper.Equals(unit, null));
            var other = NewUnit("Front unit", "Left", "Right");
            other.WcfServicePort = 8002;
            Assert.False(LprUnitInfoHelper.Equals(unit, other));
            other = NewUnit("Front unit", "Left", "Right");
            // A null context list is unequal to a filled one on either side, and making the LPR
            // camera list null as well does not change that.
            other.ContextCameraNames = null;
            Assert.False(LprUnitInfoHelper.Equals(unit, other));
            Assert.False(LprUnitInfoHelper.Equals(other, unit));
            other.LprCameraNames = null;
            Assert.False(LprUnitInfoHelper.Equals(other, unit));

            unit.ComponentVersionsCompatiblity = new List<ComponentVersion>
            {
                new ComponentVersion { IsKnownComponent = true, IsVersionAcceptable = false, ComponentType = "Camera", ComponentId = "7", Version = "1.0", MinimumVersion = "2.0" }
            };
            // Print pads labels, prefixes the camera count and quotes each name, following every
            // name with a comma and a space. A component whose version is not acceptable shows as
            // BAD with "type-id", its version and the minimum in parentheses.
            var printed = unit.Print();
            Assert.Contains("FriendlyName:          Front unit", printed);
            Assert.Contains("2 LPR camera(s):       \"Left\", \"Right\", ", printed);
            Assert.Contains("    BAD - \"Camera-7\" 1.0 (2.0), ", printed);
        }

        [Fact]
        public void ConnectionResultsTellSuccessFromError()
        {
            var success = ConnectionResultHelper.Success();
            Assert.True(success.IsSuccessful);
            Assert.Null(success.Error);

            var error = SystemErrorHelper.GenerateSystemError();
            var failure = ConnectionResultHelper.Error(error);
            Assert.False(failure.IsSuccessful);
            Assert.Same(error, failure.Error);
        }

        [Fact]
        public void SystemErrorsAreMadePrintedAndThrown()
        {
            var plain = SystemErrorHelper.GenerateSystemError();
            // With no arguments the error has ResourceId -1, and with no origin Print shows
            // "Exception: None".
            Assert.Equal(-1, plain.ResourceId);
            Assert.Equal(ErrorType.Undefined, plain.ErrorType);
            Assert.Contains("Exception: None", plain.Print());

            var entity = Guid.NewGuid();
            var fromException = SystemErrorHelper.GenerateSystemError(ErrorType.Undefined, entity, new InvalidOperationException("boom"));
            Assert.Equal(entity, fromException.Guid);
            Assert.Contains("Exception: boom", fromException.Print());

            // The message begins with the given text, a newline and the entity Guid, and the inner
            // exception is the origin.
            var thrown = Assert.Throws<SystemErrorException>(() => fromException.ThrowException("Connecting"));
            Assert.StartsWith("Connecting" + Environment.NewLine + "Entity: " + entity, thrown.Message);
            Assert.Equal("boom", thrown.InnerException.Message);
            // The error built from the thrown exception takes its entity Guid from that exception,
            // even though Guid.Empty is passed.
            Assert.Equal(entity, SystemErrorHelper.GenerateSystemError(ErrorType.Undefined, Guid.Empty, thrown).Guid);

            var inner = new SystemError { ResourceId = 42, Guid = entity, GuidParam = Guid.NewGuid(), ResourceArguments = new[] { "a" }, Origin = new Exception("inner") };
            // The carried SystemError wins over the arguments: its ids and message are copied, and
            // its argument array is shared as the same instance.
            var copied = SystemErrorHelper.GenerateSystemError(ErrorType.Undefined, Guid.NewGuid(), new SystemErrorException(inner));
            Assert.Equal(42, copied.ResourceId);
            Assert.Equal(inner.Guid, copied.Guid);
            Assert.Equal(inner.GuidParam, copied.GuidParam);
            Assert.Same(inner.ResourceArguments, copied.ResourceArguments);
            Assert.Equal("inner", copied.ExceptionMessage);
        }
    }
}
