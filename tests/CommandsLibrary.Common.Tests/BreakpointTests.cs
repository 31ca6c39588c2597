/*
 * Exercises Breakpoint equality against other breakpoints and against HardwareBreak and
 * SoftwareBreak values built from TargAddr strings, then checks its ToString layout. A shared
 * helper builds a breakpoint at linear address 0x1000 with fixed other arguments and a chosen
 * type, so each assertion changes only one thing.
 */
using System;
using Intel.DAL.Builders;
using Intel.DAL.Services.CommandsLibrary.Common;
using Xunit;

namespace CommandsLibrary.Common.Tests
{
    public class BreakpointTests
    {
        static Breakpoint _Breakpoint(EBreakpointType type)
        {
            // The helper keeps every argument except the type fixed, so a failing comparison
            // points at the single value a test changed.
            return new Breakpoint(new Address(0x1000, Address.AddressType.linear), 3, "bp3", type, 1, true);
        }

        [Fact]
        public void EqualsItsCopyAndDiffersInAnyField()
        {
            var breakpoint = _Breakpoint(EBreakpointType.Exec_Global);
            // The copy gets BreakAddress set from the text "0x1000L", the same location as the
            // helper's linear 0x1000, and must still equal the original.
            var copy = breakpoint;
            copy.BreakAddress = new Address("0x1000L");

            Assert.True(breakpoint.Equals(copy));
            // Each following breakpoint changes exactly one constructor argument from the helper's
            // values, including a null in the fifth place, and each must compare unequal;
            // comparing with a plain string returns false instead of throwing.
            Assert.False(breakpoint.Equals(new Breakpoint(new Address("0x1001L"), 3, "bp3", EBreakpointType.Exec_Global, 1, true)));
            Assert.False(breakpoint.Equals(new Breakpoint(breakpoint.BreakAddress, 4, "bp3", EBreakpointType.Exec_Global, 1, true)));
            Assert.False(breakpoint.Equals(new Breakpoint(breakpoint.BreakAddress, 3, "bp4", EBreakpointType.Exec_Global, 1, true)));
            Assert.False(breakpoint.Equals(new Breakpoint(breakpoint.BreakAddress, 3, "bp3", EBreakpointType.Exec_Local, 1, true)));
            Assert.False(breakpoint.Equals(new Breakpoint(breakpoint.BreakAddress, 3, "bp3", EBreakpointType.Exec_Global, null, true)));
            Assert.False(breakpoint.Equals(new Breakpoint(breakpoint.BreakAddress, 3, "bp3", EBreakpointType.Exec_Global, 1, false)));
            Assert.False(breakpoint.Equals("bp3"));
        }

        [Theory]
        [InlineData(EHwBreakType.Exec, EBreakpointType.Exec_Global, EBreakpointType.Exec_Local)]
        [InlineData(EHwBreakType.Access, EBreakpointType.Access_Global, EBreakpointType.Access_Local)]
        [InlineData(EHwBreakType.Read, EBreakpointType.Read_Global, EBreakpointType.Read_Local)]
        [InlineData(EHwBreakType.Write, EBreakpointType.Write_Global, EBreakpointType.Write_Local)]
        [InlineData(EHwBreakType.Io, EBreakpointType.IO_Global, EBreakpointType.IO_Local)]
        public void EqualsHardwareBreakOfTheSameKind(EHwBreakType hwType, EBreakpointType global, EBreakpointType local)
        {
            // Each hardware break kind matches both the global and the local breakpoint type of
            // the same kind, so the global/local split does not affect this comparison; a software
            // type, a P-suffixed address or offset 0x1004 must not match.
            var hwBreak = new HardwareBreak(TargAddr.FromString("0x1000L"), hwType);

            Assert.True(_Breakpoint(global).Equals(hwBreak));
            Assert.True(_Breakpoint(local).Equals(hwBreak));
            Assert.False(_Breakpoint(EBreakpointType.Software).Equals(hwBreak));
            Assert.False(_Breakpoint(global).Equals(new HardwareBreak(TargAddr.FromString("0x1000P"), hwType)));
            Assert.False(_Breakpoint(global).Equals(new HardwareBreak(TargAddr.FromString("0x1004L"), hwType)));
        }

        [Fact]
        public void EqualsSoftwareBreakForSoftwareBreakpoint()
        {
            var swBreak = new SoftwareBreak(TargAddr.FromString("0x1000L"));

            // A software break matches only a breakpoint of the Software type, and an address
            // written without the L suffix counts as a different location.
            Assert.True(_Breakpoint(EBreakpointType.Software).Equals(swBreak));
            Assert.False(_Breakpoint(EBreakpointType.Exec_Global).Equals(swBreak));
            Assert.False(_Breakpoint(EBreakpointType.Software).Equals(new SoftwareBreak(TargAddr.FromString("0x1000"))));
            // A breakpoint set on the symbol text "main" does not equal the software break at
            // 0x1000L, even though its type is Software.
            Assert.False(new Breakpoint(new Address("main"), null, EBreakpointType.Software, null, true).Equals(swBreak));
        }

        [Fact]
        public void ToStringPrintsNullForAbsentFields()
        {
            // Built from an address alone, the breakpoint takes Exec_Global and enabled as
            // defaults; the other fields print as {null}, and the address prints as 0x1000 with no
            // suffix.
            var breakpoint = new Breakpoint(new Address(0x1000UL));
            string NL = Environment.NewLine;

            Assert.Equal("Breakpoint:" + NL + "  Name........ = {null}" + NL + "  BreakAddress = 0x1000" + NL
                       + "  BreakID..... = {null}" + NL + "  BreakType... = Exec_Global" + NL
                       + "  Dbreg....... = {null}" + NL + "  Enabled..... = True" + NL, breakpoint.ToString());
            // With the default Exec_Global type, IsSwBreak is false.
            Assert.False(breakpoint.IsSwBreak);
        }
    }
}
