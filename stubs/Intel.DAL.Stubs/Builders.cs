// Stand-in: replaces outside code that no registry serves (Intel.DAL.Builders), written from its
// callers in src/. Addresses are read from and printed as the text that Address builds.
using System;
using System.Globalization;

namespace Intel.DAL.Builders
{
    public enum EAddressType
    {
        Implied,
        Linear,
        Physical,
        GuestPhysical,
        TwoField,
        ThreeField,
        OneFieldCodeVirtual,
        OneFieldDataVirtual,
        OneFieldStackVirtual,
    }

    /// <summary>
    /// A target address: an offset of one kind, printed as hex with the kind's suffix.
    /// </summary>
    public class TargAddr
    {
        public ulong Offset { get; private set; }
        public EAddressType AddressType { get; private set; }

        protected TargAddr(ulong offset, EAddressType addressType)
        {
            Offset = offset;
            AddressType = addressType;
        }

        /// <summary>
        /// Reads "0x1000", "0x1000L", "0x1000P", "0x1000gpa", "0x10:2000" and "0x1:10:2000", every
        /// field hex; any other text throws FormatException.
        /// </summary>
        public static TargAddr FromString(string text)
        {
            if (!text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                throw new FormatException("An address starts with 0x: " + text);

            string body = text.Substring(2);
            string[] fields = body.Split(':');
            if (fields.Length == 2)
                return new TargAddr2FldVirtual(_Hex32(fields[0]), _Hex(fields[1]));
            if (fields.Length == 3)
                return new TargAddr3FldVirtual(_Hex32(fields[0]), _Hex32(fields[1]), _Hex(fields[2]));
            if (fields.Length != 1)
                throw new FormatException("Too many fields in address: " + text);

            if (body.EndsWith("gpa", StringComparison.OrdinalIgnoreCase))
                return new TargAddr(_Hex(body.Substring(0, body.Length - 3)), EAddressType.GuestPhysical);
            if (body.EndsWith("L", StringComparison.OrdinalIgnoreCase))
                return new TargAddr(_Hex(body.Substring(0, body.Length - 1)), EAddressType.Linear);
            if (body.EndsWith("P", StringComparison.OrdinalIgnoreCase))
                return new TargAddr(_Hex(body.Substring(0, body.Length - 1)), EAddressType.Physical);
            return new TargAddr(_Hex(body), EAddressType.Implied);
        }

        public override string ToString()
        {
            switch (AddressType)
            {
                case EAddressType.Linear: return string.Format("0x{0:x}L", Offset);
                case EAddressType.Physical: return string.Format("0x{0:x}P", Offset);
                case EAddressType.GuestPhysical: return string.Format("0x{0:x}gpa", Offset);
                default: return string.Format("0x{0:x}", Offset);
            }
        }

        private static ulong _Hex(string field)
        {
            return ulong.Parse(field, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
        }

        private static uint _Hex32(string field)
        {
            return uint.Parse(field, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
        }
    }

    public class TargAddr2FldVirtual : TargAddr
    {
        public uint SegSelector { get; private set; }

        public TargAddr2FldVirtual(uint segSelector, ulong offset)
            : base(offset, EAddressType.TwoField)
        {
            SegSelector = segSelector;
        }

        public override string ToString()
        {
            return string.Format("0x{0:x}:{1:x}", SegSelector, Offset);
        }
    }

    public class TargAddr3FldVirtual : TargAddr
    {
        public uint LdtSelector { get; private set; }
        public uint SegSelector { get; private set; }

        public TargAddr3FldVirtual(uint ldtSelector, uint segSelector, ulong offset)
            : base(offset, EAddressType.ThreeField)
        {
            LdtSelector = ldtSelector;
            SegSelector = segSelector;
        }

        public override string ToString()
        {
            return string.Format("0x{0:x}:{1:x}:{2:x}", LdtSelector, SegSelector, Offset);
        }
    }

    /// <summary>
    /// An offset in the code segment, printed as the bare offset.
    /// </summary>
    public class TargAddr1FldCodeVirtual : TargAddr
    {
        public TargAddr1FldCodeVirtual(ulong offset) : base(offset, EAddressType.OneFieldCodeVirtual) { }
    }

    public class TargAddr1FldDataVirtual : TargAddr
    {
        public TargAddr1FldDataVirtual(ulong offset) : base(offset, EAddressType.OneFieldDataVirtual) { }
    }

    public class TargAddr1FldStackVirtual : TargAddr
    {
        public TargAddr1FldStackVirtual(ulong offset) : base(offset, EAddressType.OneFieldStackVirtual) { }
    }

    public enum EHwBreakType
    {
        Exec,
        Access,
        Read,
        Write,
        Io,
    }

    /// <summary>
    /// A break set on the target at an address.
    /// </summary>
    public abstract class Break
    {
        public TargAddr BreakAddress { get; private set; }

        protected Break(TargAddr breakAddress)
        {
            BreakAddress = breakAddress;
        }
    }

    public class HardwareBreak : Break
    {
        public EHwBreakType BreakType { get; private set; }

        public HardwareBreak(TargAddr breakAddress, EHwBreakType breakType)
            : base(breakAddress)
        {
            BreakType = breakType;
        }
    }

    public class SoftwareBreak : Break
    {
        public SoftwareBreak(TargAddr breakAddress) : base(breakAddress) { }
    }
}
