/*
 * Checks with xUnit how Address reads text, builds from typed offsets, plain numbers, BitData and
 * selectors, prints itself, compares with numbers and other addresses, and does arithmetic. Each
 * test builds its own addresses, so no state is shared between tests and they may run in any
 * order. Text that is not an address form keeps its text but has no TargetAddress, so anything
 * needing an offset throws CommandsErrorException.
 */
using System;
using Intel.DAL.Builders;
using Intel.DAL.Common.BinaryUtilities;
using Intel.DAL.Services.CommandsLibrary.Common;
using Xunit;

namespace CommandsLibrary.Common.Tests
{
    public class AddressTests
    {
        /// <summary>
        /// Each text form, suffixed and segmented ones too, is expected to report
        /// Address.AddressType.implied, print back unchanged and give its last field as Offset; for
        /// example "0x1:10:2000" gives 0x2000.
        /// </summary>
        [Theory]
        [InlineData("0x1000", "0x1000", 0x1000UL)]
        [InlineData("0x1000L", "0x1000L", 0x1000UL)]
        [InlineData("0x1000P", "0x1000P", 0x1000UL)]
        [InlineData("0x1000gpa", "0x1000gpa", 0x1000UL)]
        [InlineData("0x10:2000", "0x10:2000", 0x2000UL)]
        [InlineData("0x1:10:2000", "0x1:10:2000", 0x2000UL)]
        public void TextFormsPrintAndEvaluate(string text, string printed, ulong offset)
        {
            var address = new Address(text);

            // Comparing one tuple checks all three values in one assertion and shows all of them
            // when it fails.
            Assert.Equal((printed, Address.AddressType.implied, offset), (address.ToString(), address.Type, address.Offset));
        }

        /// <summary>
        /// The one-field virtual kinds print the bare offset but keep their type, while
        /// twofieldvirtual given only an offset is expected to print bare and report implied.
        /// </summary>
        [Theory]
        [InlineData(Address.AddressType.linear, "0x1000L", Address.AddressType.linear)]
        [InlineData(Address.AddressType.physical, "0x1000P", Address.AddressType.physical)]
        [InlineData(Address.AddressType.guestphysical, "0x1000gpa", Address.AddressType.guestphysical)]
        [InlineData(Address.AddressType.onefieldcodevirtual, "0x1000", Address.AddressType.onefieldcodevirtual)]
        [InlineData(Address.AddressType.onefielddatavirtual, "0x1000", Address.AddressType.onefielddatavirtual)]
        [InlineData(Address.AddressType.onefieldstackvirtual, "0x1000", Address.AddressType.onefieldstackvirtual)]
        [InlineData(Address.AddressType.twofieldvirtual, "0x1000", Address.AddressType.implied)]
        public void TypedOffsetPrintsWithItsKind(Address.AddressType type, string printed, Address.AddressType expectedType)
        {
            var address = new Address(0x1000, type);

            Assert.Equal((printed, expectedType, 0x1000UL), (address.ToString(), address.Type, address.Offset));
        }

        [Fact]
        public void NumbersAndSegmentsBuildTheirForms()
        {
            Assert.Equal("0x1000", new Address(0x1000UL).ToString());
            // BitData passed typed or boxed as object must build the same address as the plain
            // number 0x1000.
            Assert.Equal("0x1000", new Address(new BitData(0x1000)).ToString());
            Assert.Equal("0x1000", new Address((object)new BitData(0x1000)).ToString());
            Assert.Equal(Address.AddressType.threefieldvirtual, new Address(1, 0x10, 0x2000).Type);
            // A null LDT selector gives the two-field form, so only the segment selector and
            // offset are printed.
            Assert.Equal("0x10:2000", new Address(null, 0x10, 0x2000).ToString());
            // A string boxed as object is not read as text; the constructor throws
            // InvalidCastException instead.
            Assert.Throws<InvalidCastException>(() => new Address((object)"0x1000"));
        }

        [Fact]
        public void ComparesWithNumbers()
        {
            var address = new Address(0x1000UL);

            // Each comparison operator is checked against both ulong and long operands of nearby
            // values.
            Assert.True(address < 0x1001UL && address > 0xfffL && address <= 0x1000L && address >= 0x1000UL);
            Assert.True(address == 0x1000UL && address == 0x1000L && address != 0x1001UL && address != 0x1001L);
            // A negative long compares as a huge unsigned value.
            Assert.True(address < -1L);
            Assert.False(address >= -1L);
            // -1L read as an unsigned 64-bit value is 0xffffffffffffffff, which is ulong.MaxValue,
            // so the two compare equal.
            Assert.True(new Address(ulong.MaxValue) == -1L);
        }

        [Fact]
        public void EqualsTakesStringsAddressesAndNumbers()
        {
            var address = new Address(0x1000, Address.AddressType.physical);

            // Equals takes text, another Address, int and ulong; the kind counts, so 0x1000P
            // differs from 0x1000L, and a double gives false rather than throwing.
            Assert.True(address.Equals("0x1000P"));
            Assert.True(address.Equals(new Address("0x1000P")));
            Assert.True(address.Equals(0x1000));
            Assert.True(address.Equals(0x1000UL));
            Assert.False(address.Equals(new Address("0x1000L")));
            Assert.False(address.Equals(0x2000));
            Assert.False(address.Equals(1.5));
        }

        [Fact]
        public void EqualityOperatorsHandleAddressesAndNull()
        {
            var address = new Address(0x1000, Address.AddressType.physical);
            Address none = null;

            Assert.True(address == new Address("0x1000P"));
            Assert.False(address != new Address("0x1000P"));
            Assert.True(address != new Address("0x2000P"));
            // Address itself may be null on either side of == and != without throwing.
            Assert.False(address == null);
            Assert.True(address != null);
            Assert.True(none == null);
            Assert.False(none != null);
            // A null Address never equals a number, even 0, so != with a number is true.
            Assert.False(none == 0UL);
            Assert.True(none != 0L);
        }

        [Fact]
        public void CopySharesTheParsedAddress()
        {
            var address = new Address("0x10:2000");
            var copy = new Address(address);

            // Assert.Same proves the copy holds the very same TargetAddress object rather than a
            // reparsed one.
            Assert.Same(address.TargetAddress, copy.TargetAddress);
            Assert.Equal(address, copy);
            // Copying from a null Address throws ArgumentNullException rather than making an
            // address with no target.
            Assert.Throws<ArgumentNullException>(() => new Address((Address)null));
        }

        [Fact]
        public void ArithmeticKeepsSelectorsAndType()
        {
            // Only the offset changes and the segment selector stays: 0x2000 + 0x10 gives 0x2010
            // printed as "0x10:2010".
            Assert.Equal("0x10:2010", (new Address("0x10:2000") + 0x10UL).ToString());
            Assert.Equal("0x1:10:1ff0", (new Address("0x1:10:2000") - 0x10L).ToString());
            // An LDT selector of 0 rebuilds the address in the two-field form.
            var fromZeroLdt = new Address("0x0:10:2000") & 0xff00UL;
            Assert.Equal(("0x10:2000", Address.AddressType.twofieldvirtual), (fromZeroLdt.ToString(), fromZeroLdt.Type));
            // A flat typed address keeps its kind through the operator: 0x1000 | 0x1 gives 0x1001
            // still printed with P.
            var flat = new Address(0x1000, Address.AddressType.physical) | 0x1L;
            Assert.Equal(("0x1001P", Address.AddressType.physical), (flat.ToString(), flat.Type));
            // 0x10 - 0x20 wraps in 64 bits to 0xfffffffffffffff0 and keeps the linear suffix.
            Assert.Equal("0xfffffffffffffff0L", (new Address(0x10, Address.AddressType.linear) - 0x20UL).ToString());
            Assert.Equal("0x1010", (new Address(0x1000UL) + 0x10L).ToString());
            // 0x1234 & 0xf000 keeps only the top hex digit, giving 0x1000.
            Assert.Equal("0x1000", (new Address(0x1234UL) & 0xf000L).ToString());
            Assert.Equal("0x10:2001", (new Address("0x10:2000") | 0x1UL).ToString());
        }

        [Fact]
        public void TextThatDoesNotParseHasNoOffset()
        {
            // Text that is not an address form is still accepted and kept for printing.
            var address = new Address("main+4");

            Assert.Null(address.TargetAddress);
            Assert.Equal("main+4", address.ToString());
            Assert.Throws<CommandsErrorException>(() => address.Offset);
            Assert.Throws<CommandsErrorException>(() => address + 1UL);
            // Empty text is refused at construction with ArgumentNullException, unlike other
            // unreadable text, which only fails when an offset is needed.
            Assert.Throws<ArgumentNullException>(() => new Address(""));
        }
    }
}
