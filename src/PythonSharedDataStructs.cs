/*
 * Provides the Address and Breakpoint types. An Address keeps the text it was built from, an
 * AddressType tag and, when parsing succeeds, a DAL.Builders.TargAddr. ToString, equality and
 * hashing go through the text form, while comparisons with numbers and arithmetic use the parsed
 * Offset. Arithmetic builds a new Address that keeps the segment selectors of two- and three-field
 * virtual addresses. Breakpoint is a struct of mostly nullable fields that can be compared with
 * another Breakpoint or with a DAL.Builders.Break, matching address, address type and hardware or
 * software break kind.
 */
using System;
using System.Text;

namespace Intel.DAL.Services.CommandsLibrary.Common
{
    #region Address

    [Serializable]
    public class Address
    {
        #region Nested Enums

        /// <summary>
        /// Tags how an Address was built. implied is the default, and also the fallback when the
        /// numeric constructor gets a type it does not handle.
        /// </summary>
        public enum AddressType
        {
            implied,
            linear,
            physical,
            guestphysical,
            twofieldvirtual,
            threefieldvirtual,
            onefieldcodevirtual,
            onefielddatavirtual,
            onefieldstackvirtual,
        };

        #endregion

        #region Members

        /// <summary>
        /// Text the address was built from or formatted to, such as "0x1000" or "0x1000P".
        /// </summary>
        private string _address;
        private AddressType _type;
        /// <summary>
        /// Parsed form; it stays null when the string constructor fails to parse, and Offset then
        /// throws.
        /// </summary>
        private DAL.Builders.TargAddr _targetAddress;

        #endregion

        #region Properties

        /// <summary>
        /// Every operator with a numeric right side, and Equals with a number, reads this property,
        /// so all of them throw CommandsErrorException on an address that did not parse.
        /// </summary>
        public ulong Offset
        {
            get
            {
                if (null == _targetAddress)
                    throw new CommandsErrorException("The address cannot be evaluated to produce an offset.");
                else
                    return _targetAddress.Offset;
            }
        }

        public string RawAddress
        {
            get { return _address; }
        }

        public DAL.Builders.TargAddr TargetAddress
        {
            get { return _targetAddress; }
        }

        public AddressType Type
        {
            get { return _type; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The != test uses the overloaded operator, which compares ToString results. The three
        /// fields are copied only when that test reports a difference.
        /// </summary>
        public Address(Address other)
        {
            if (null == other)
                throw new ArgumentNullException("other");

            if (this != other)
            {
                _targetAddress = other._targetAddress;
                _address = other._address;
                _type = other._type;
            }
        }

        /// <summary>
        /// Keeps the raw text even when TargAddr.FromString rejects it. The exception is swallowed
        /// and _targetAddress stays null, so ToString returns the raw text and Offset throws.
        /// </summary>
        public Address(string address)
        {
            // Both null and empty input throw ArgumentNullException.
            if (true == string.IsNullOrEmpty(address))
                throw new ArgumentNullException("address");

            _address = address;
            _type = AddressType.implied;

            try
            {
                _targetAddress = DAL.Builders.TargAddr.FromString(address);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Formats the number as lowercase hex (4096 becomes "0x1000") and parses that text. Unlike
        /// the string constructor, a parse failure here propagates.
        /// </summary>
        public Address(ulong address)
        {
            _address = string.Format("0x{0:x}", address);
            _type = AddressType.implied;
            _targetAddress = DAL.Builders.TargAddr.FromString(_address);
        }

        /// <summary>
        /// Same as the ulong constructor, using the BitData's 64-bit value.
        /// </summary>
        public Address(DAL.Common.BinaryUtilities.BitData address)
        {
            _address = string.Format("0x{0:x}", address.ToUInt64());
            _type = AddressType.implied;
            _targetAddress = DAL.Builders.TargAddr.FromString(_address);
        }

        public Address(object address)
        {
            // The cast throws InvalidCastException when address is not a BitData, and a null
            // argument ends in a NullReferenceException.
            DAL.Common.BinaryUtilities.BitData data = (DAL.Common.BinaryUtilities.BitData)address;
            _address = string.Format("0x{0:x}", data.ToUInt64());
            _type = AddressType.implied;
            _targetAddress = DAL.Builders.TargAddr.FromString(_address);
        }

        /// <summary>
        /// For the flat kinds, appends a suffix before parsing: 0x1000 becomes "0x1000P" with
        /// physical, "0x1000L" with linear and "0x1000gpa" with guestphysical. The one-field
        /// virtual kinds build their TargAddr subtype directly from the number and leave the text
        /// unsuffixed.
        /// </summary>
        public Address(ulong address,
                       AddressType type)
        {
            _address = string.Format("0x{0:x}", address);
            _type = type;

            if ((AddressType.linear == type) || (AddressType.physical == type) || (AddressType.guestphysical == type))
            {
                if (AddressType.physical == type)
                    _address += "P";
                else if (AddressType.linear == type)
                    _address += "L";
                else if (AddressType.guestphysical == type)
                    _address += "gpa";

                _targetAddress = DAL.Builders.TargAddr.FromString(_address);
            }
            else if (AddressType.onefieldcodevirtual == type)
            {
                _targetAddress = new DAL.Builders.TargAddr1FldCodeVirtual(address);
            }
            else if (AddressType.onefielddatavirtual == type)
            {
                _targetAddress = new DAL.Builders.TargAddr1FldDataVirtual(address);
            }
            else if (AddressType.onefieldstackvirtual == type)
            {
                _targetAddress = new DAL.Builders.TargAddr1FldStackVirtual(address);
            }
            else
            {
                // Any other type, including twofieldvirtual and threefieldvirtual, is replaced by
                // implied, since this constructor takes no selectors; the three-argument
                // constructor builds those kinds.
                _type = AddressType.implied;
                _targetAddress = DAL.Builders.TargAddr.FromString(_address);
            }
        }

        /// <summary>
        /// Builds a segmented virtual address. With segment1 the text is
        /// "0x{segment1}:{segment2}:{segment3}", and without it "0x{segment2}:{segment3}". For
        /// example, null, 0x10, 0x2000 gives "0x10:2000", tagged twofieldvirtual.
        /// </summary>
        public Address(uint? segment1,
                       uint segment2,
                       ulong segment3)
        {
            if (null != segment1)
            {
                _address = string.Format("0x{0:x}:{1:x}:{2:x}", segment1.Value, segment2, segment3);
                _type = AddressType.threefieldvirtual;
            }
            else
            {
                _address = string.Format("0x{0:x}:{1:x}", segment2, segment3);
                _type = AddressType.twofieldvirtual;
            }

            _targetAddress = DAL.Builders.TargAddr.FromString(_address);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Hashes the display text, which Equals compares, so equal addresses hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        /// <summary>
        /// Strings and Addresses match when their ToString text is identical, using ordinal
        /// comparison, so case and formatting matter. Signed integers go through the long ==
        /// operator and unsigned ones through the ulong == operator, and both read Offset. Anything
        /// else falls back to reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is string)
                return (this.ToString() == obj.ToString());
            else if (obj is Address)
                return (this.ToString() == obj.ToString());
            else if ((obj is long) || (obj is int) || (obj is short) || (obj is char))
                return (this == Convert.ToInt64(obj));
            else if ((obj is ulong) || (obj is uint) || (obj is ushort) || (obj is byte))
                return (this == Convert.ToUInt64(obj));
            else
                return base.Equals(obj);
        }

        /// <summary>
        /// Prefers the parsed TargAddr's rendering and falls back to the raw text when parsing
        /// failed.
        /// </summary>
        public override string ToString()
        {
            if (null != _targetAddress)
                return _targetAddress.ToString();
            else
                return _address;
        }

        public string TypeAsString()
        {
            return _type.ToString();
        }

        /// <summary>
        /// Uses Python's representation-hook name and returns the same text as ToString.
        /// </summary>
        public string __repr__()
        {
            return ToString();
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Reports whether the parsed address is segmented and, if so, returns its selectors. A
        /// two-field address gives just the segment selector. A three-field address also gives the
        /// LDT selector, which is set to null when it is 0. Flat or unparsed addresses return
        /// false, with ldt null and selector 0.
        /// </summary>
        private bool _GetAddressSelectors(out uint? ldt, out uint selector)
        {
            bool status = false;
            ldt = null;
            selector = 0;

            if (null != _targetAddress)
            {
                if (DAL.Builders.EAddressType.TwoField == _targetAddress.AddressType)
                {
                    DAL.Builders.TargAddr2FldVirtual temp = (DAL.Builders.TargAddr2FldVirtual)_targetAddress;
                    selector = temp.SegSelector;
                    status = true;
                }
                else if (DAL.Builders.EAddressType.ThreeField == _targetAddress.AddressType)
                {
                    DAL.Builders.TargAddr3FldVirtual temp = (DAL.Builders.TargAddr3FldVirtual)_targetAddress;
                    ldt = temp.LdtSelector;

                    // Because 0 becomes null, operators rebuild such an address in the two-field
                    // form. For example, ldt 0, selector 0x10 and offset 0x2000, plus 4, becomes
                    // "0x10:2004".
                    if (ldt.Value == 0)
                        ldt = null;

                    selector = temp.SegSelector;
                    status = true;
                }
            }

            return status;
        }

        #endregion

        #region Relational Operators

        /// <summary>
        /// Relational operators compare only Offset and ignore the address type and selectors.
        /// </summary>
        public static bool operator <(Address left, ulong right)
        {
            return left.Offset < right;
        }

        /// <summary>
        /// The long overloads cast right to ulong, so a negative value becomes huge: -1 becomes
        /// 0xFFFFFFFFFFFFFFFF, and every offset below that maximum compares less than it.
        /// </summary>
        public static bool operator <(Address left, long right)
        {
            return left.Offset < (ulong)right;
        }

        public static bool operator >(Address left, ulong right)
        {
            return left.Offset > right;
        }

        public static bool operator >(Address left, long right)
        {
            return left.Offset > (ulong)right;
        }

        public static bool operator <=(Address left, ulong right)
        {
            return left.Offset <= right;
        }

        public static bool operator <=(Address left, long right)
        {
            return left.Offset <= (ulong)right;
        }

        public static bool operator >=(Address left, ulong right)
        {
            return left.Offset >= right;
        }

        public static bool operator >=(Address left, long right)
        {
            return left.Offset >= (ulong)right;
        }

        /// <summary>
        /// Casting left to object keeps the null test from calling this operator again. A null left
        /// equals only a null right; otherwise Equals decides.
        /// </summary>
        public static bool operator ==(Address left, object right)
        {
            bool result = (null == right);

            if (null != (object)left)
                result = left.Equals(right);

            return result;
        }

        /// <summary>
        /// A null left is never equal to a number. A non-null left reads Offset, so an unparsed
        /// address throws.
        /// </summary>
        public static bool operator ==(Address left, ulong right)
        {
            bool result = false;

            if (null != (object)left)
                result = (left.Offset == right);

            return result;
        }

        /// <summary>
        /// Compares Offset reinterpreted as a long, so an offset of 0xFFFFFFFFFFFFFFFF equals -1.
        /// </summary>
        public static bool operator ==(Address left, long right)
        {
            bool result = false;

            if (null != (object)left)
                result = ((long)left.Offset == right);

            return result;
        }

        /// <summary>
        /// Mirrors the object == operator: a null left differs from any non-null right.
        /// </summary>
        public static bool operator !=(Address left, object right)
        {
            bool result = (null != right);

            if (null != (object)left)
                result = !left.Equals(right);

            return result;
        }

        public static bool operator !=(Address left, ulong right)
        {
            bool result = true;

            if (null != (object)left)
                result = !(left.Offset == right);

            return result;
        }

        public static bool operator !=(Address left, long right)
        {
            bool result = true;

            if (null != (object)left)
                result = !((long)left.Offset == right);

            return result;
        }

        #endregion

        #region Arithmetic Operators

        /// <summary>
        /// Returns a new Address and leaves left unchanged. Segmented addresses keep their
        /// selectors; others are rebuilt from the new offset and left's Type, so 0x1000 physical
        /// plus 0x10 is rebuilt from "0x1010P". A null left throws NullReferenceException.
        /// </summary>
        public static Address operator +(Address left, ulong right)
        {
            Address result = null;
            uint? ldt = null;
            uint selector = 0;

            if (left._GetAddressSelectors(out ldt, out selector))
                result = new Address(ldt, selector, left.Offset + right);
            else
                result = new Address(left.Offset + right, left.Type);

            return result;
        }

        /// <summary>
        /// right is cast to ulong, so in the default unchecked context, adding -1 wraps around and
        /// acts as subtracting 1.
        /// </summary>
        public static Address operator +(Address left, long right)
        {
            Address result = null;
            uint? ldt = null;
            uint selector = 0;

            if (left._GetAddressSelectors(out ldt, out selector))
                result = new Address(ldt, selector, left.Offset + (ulong)right);
            else
                result = new Address(left.Offset + (ulong)right, left.Type);

            return result;
        }

        /// <summary>
        /// Subtracting past zero wraps in the default unchecked context; for example, 0x10 minus
        /// 0x20 gives 0xFFFFFFFFFFFFFFF0.
        /// </summary>
        public static Address operator -(Address left, ulong right)
        {
            Address result = null;
            uint? ldt = null;
            uint selector = 0;

            if (left._GetAddressSelectors(out ldt, out selector))
                result = new Address(ldt, selector, left.Offset - right);
            else
                result = new Address(left.Offset - right, left.Type);

            return result;
        }

        public static Address operator -(Address left, long right)
        {
            Address result = null;
            uint? ldt = null;
            uint selector = 0;

            if (left._GetAddressSelectors(out ldt, out selector))
                result = new Address(ldt, selector, left.Offset - (ulong)right);
            else
                result = new Address(left.Offset - (ulong)right, left.Type);

            return result;
        }

        /// <summary>
        /// Masks the offset, e.g. 0x1234 &amp; 0xFF00 gives 0x1200; the selectors of a segmented
        /// address carry over unchanged.
        /// </summary>
        public static Address operator &(Address left, ulong right)
        {
            Address result = null;
            uint? ldt = null;
            uint selector = 0;

            if (left._GetAddressSelectors(out ldt, out selector))
                result = new Address(ldt, selector, left.Offset & right);
            else
                result = new Address(left.Offset & right, left.Type);

            return result;
        }

        public static Address operator &(Address left, long right)
        {
            Address result = null;
            uint? ldt = null;
            uint selector = 0;

            if (left._GetAddressSelectors(out ldt, out selector))
                result = new Address(ldt, selector, left.Offset & (ulong)right);
            else
                result = new Address(left.Offset & (ulong)right, left.Type);

            return result;
        }

        /// <summary>
        /// Sets bits in the offset the same way, e.g. 0x1200 | 0x34 gives 0x1234.
        /// </summary>
        public static Address operator |(Address left, ulong right)
        {
            Address result = null;
            uint? ldt = null;
            uint selector = 0;

            if (left._GetAddressSelectors(out ldt, out selector))
                result = new Address(ldt, selector, left.Offset | right);
            else
                result = new Address(left.Offset | right, left.Type);

            return result;
        }

        public static Address operator |(Address left, long right)
        {
            Address result = null;
            uint? ldt = null;
            uint selector = 0;

            if (left._GetAddressSelectors(out ldt, out selector))
                result = new Address(ldt, selector, left.Offset | (ulong)right);
            else
                result = new Address(left.Offset | (ulong)right, left.Type);

            return result;
        }
 
        #endregion
    };

    #endregion

    #region Breakpoint

    /// <summary>
    /// Every field except the address and name is nullable. Being a struct, a copied Breakpoint has
    /// its own fields but shares the same Address object.
    /// </summary>
    [Serializable]
    public struct Breakpoint
    {        
        #region Constants

        public const uint MAX_DBREG = 4;
        /// <summary>
        /// Applied by the single-address constructor.
        /// </summary>
        public const EBreakpointType DefaultBreakpointType = EBreakpointType.Exec_Global;

        #endregion

        #region Members

        public Address BreakAddress;
        public uint? BreakID;
        public EBreakpointType? BreakType;
        public uint? Dbreg;
        public bool? Enabled;
        public string Name;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an enabled Exec_Global breakpoint with no ID, debug register or name.
        /// </summary>
        public Breakpoint(Address addr)
        {
            BreakID = null;
            Dbreg = null;

            BreakAddress = addr;
            BreakType = DefaultBreakpointType;
            Enabled = true;
            Name = null;
        }

        /// <summary>
        /// Sets every field except Name, which stays null.
        /// </summary>
        public Breakpoint(Address addr,
                          uint? brkID,
                          EBreakpointType? brkType,
                          uint? dbreg,
                          bool? enabled)
        {
            BreakAddress = addr;
            BreakID = brkID;
            Name = null;
            BreakType = brkType;
            Dbreg = dbreg;
            Enabled = enabled;
        }

        public Breakpoint(Address addr,
                          uint? brkID,
                          string brkName,
                          EBreakpointType? brkType,
                          uint? dbreg,
                          bool? enabled)
        {
            BreakAddress = addr;
            BreakID = brkID;
            Name = brkName;
            BreakType = brkType;
            Dbreg = dbreg;
            Enabled = enabled;
        }

        /// <summary>
        /// object.Equals boxes the nullable BreakType, so a null BreakType yields false rather than
        /// throwing.
        /// </summary>
        public bool IsSwBreak
        {
            get { return object.Equals(this.BreakType, EBreakpointType.Software); }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Against another Breakpoint, all six fields must match, with BreakAddress compared by
        /// text through Address's == operator. Against a DAL.Builders.Break, the address offset,
        /// address type and break kind must all match. Any other argument gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool result = false;

            if (obj is Breakpoint)
            {
                Breakpoint other = (Breakpoint)obj;

                result = (this.BreakAddress == other.BreakAddress);
                result &= (this.BreakID == other.BreakID);
                result &= (this.Dbreg == other.Dbreg);
                result &= (this.Enabled == other.Enabled);
                result &= (this.Name == other.Name);
                result &= (this.BreakType == other.BreakType);
            }
            else if (obj is DAL.Builders.Break)
            {
                bool sameAddr = false;
                bool sameAddrType = false;
                bool sameBpType = false;
                DAL.Builders.HardwareBreak hwBp = obj as DAL.Builders.HardwareBreak;
                DAL.Builders.SoftwareBreak swBp = obj as DAL.Builders.SoftwareBreak;
                DAL.Builders.TargAddr breakAddr = null;

                if (null != hwBp)
                {
                    breakAddr = hwBp.BreakAddress;

                    DAL.Builders.EHwBreakType hwBreakType = hwBp.BreakType;

                    // Each hardware kind accepts both the Global and Local variant; for example,
                    // Exec matches Exec_Global or Exec_Local. A hardware kind not listed below
                    // leaves sameBpType false.
                    if (DAL.Builders.EHwBreakType.Exec == hwBreakType)
                    {
                        if (((BreakType == EBreakpointType.Exec_Global)
                                || (BreakType == EBreakpointType.Exec_Local)))
                        {
                            sameBpType = true;
                        }
                    }

                    if (DAL.Builders.EHwBreakType.Access == hwBreakType)
                    {
                        if (((BreakType == EBreakpointType.Access_Global)
                                || (BreakType == EBreakpointType.Access_Local)))
                        {
                            sameBpType = true;
                        }
                    }

                    if (DAL.Builders.EHwBreakType.Read == hwBreakType)
                    {
                        if (((BreakType == EBreakpointType.Read_Global)
                                || (BreakType == EBreakpointType.Read_Local)))
                        {
                            sameBpType = true;
                        }
                    }

                    if (DAL.Builders.EHwBreakType.Write == hwBreakType)
                    {
                        if (((BreakType == EBreakpointType.Write_Global)
                                || (BreakType == EBreakpointType.Write_Local)))
                        {
                            sameBpType = true;
                        }
                    }

                    if (DAL.Builders.EHwBreakType.Io == hwBreakType)
                    {
                        if (((BreakType == EBreakpointType.IO_Global)
                                || (BreakType == EBreakpointType.IO_Local)))
                        {
                            sameBpType = true;
                        }
                    }
                }

                if (null != swBp)
                {
                    breakAddr = swBp.BreakAddress;

                    // A software break matches only when BreakType is Software.
                    if ((EBreakpointType.Software == BreakType))
                    {
                        sameBpType = true;
                    }
                }

                // With no address or no parsed address on either side, the addresses do not match,
                // so the result is false.
                if ((null != breakAddr) && (null != (object)BreakAddress) && (null != BreakAddress.TargetAddress))
                {
                    if (BreakAddress.TargetAddress.Offset == breakAddr.Offset)
                    {
                        sameAddr = true;
                    }

                    if (BreakAddress.TargetAddress.AddressType == breakAddr.AddressType)
                    {
                        sameAddrType = true;
                    }
                }

                // All three flags must hold; for example, the same offset and break kind with a
                // linear address against a physical one gives false.
                result = (sameAddr & sameAddrType & sameBpType);
            }

            return result;
        }

        /// <summary>
        /// Adds ValueType's own hash to each field's hash, with 0 for a null field; the sum wraps
        /// in the default unchecked context.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode() + _GetHashCode(this.BreakAddress) + _GetHashCode(this.BreakID)
                    + _GetHashCode(this.BreakType) + _GetHashCode(this.Dbreg) + _GetHashCode(this.Name) + _GetHashCode(this.Enabled);
        }

        /// <summary>
        /// Prints one labelled line per field and writes "{null}" for unset fields.
        /// </summary>
        public override string ToString()
        {
            string NL = Environment.NewLine;
            StringBuilder result = new StringBuilder();

            result.Append("Breakpoint:" + NL);
            result.Append(string.Format("  Name........ = {0}{1}", _ToString(Name), NL));
            result.Append(string.Format("  BreakAddress = {0}{1}", _ToString(BreakAddress), NL));
            result.Append(string.Format("  BreakID..... = {0}{1}", _ToString(BreakID), NL));
            result.Append(string.Format("  BreakType... = {0}{1}", _ToString(BreakType), NL));
            result.Append(string.Format("  Dbreg....... = {0}{1}", _ToString(Dbreg), NL));
            result.Append(string.Format("  Enabled..... = {0}{1}", _ToString(Enabled), NL));

            return result.ToString();
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// These null-tolerant helpers serve GetHashCode and ToString.
        /// </summary>
        static int _GetHashCode(object obj)
        {
            if (null != obj)
                return obj.GetHashCode();

            return 0;
        }

        static string _ToString(object obj)
        {
            if (null != obj)
                return obj.ToString();

            return "{null}";
        }

        #endregion
    }

    #endregion

    #region ItpDiscriminator and DalDiscriminator

    /// <summary>
    /// Both classes declare no members, so only their type identity distinguishes them.
    /// </summary>
    public class ItpDiscriminator
    { }

    public class DalDiscriminator
    { }

    #endregion
}
