/*
 * Describes one control variable: its name, the value kinds it takes in and gives out, a
 * multi-value kind, whether it is read-only, the thread scope it can be overridden for, whether it
 * is supported, and a description. Every shorter constructor forwards to the full eight-argument
 * one, which sets all properties once. The private setters keep those properties fixed afterwards.
 * CompareTo orders definitions by name so that collections of them can be sorted.
 */
using System;

namespace Intel.DAL.Services.CommandsLibrary.Common
{
    [Serializable]
    public class ControlVariableDefinition : IComparable
    {
        #region Nested Enums

        public enum ValueKind
        {
            String,
            Integer,
            Bool,
            Address,
            None,
            /// <summary>
            /// Shares the value of None, so both names denote the same member and compare equal.
            /// </summary>
            None_ = None,
        }

        public enum ThreadOverride
        {
            None,
            Any,
            Thread,
            CoreGroup,
            None_ = None,
        }

        #endregion

        #region Properties

        public string Name { get; private set; }
        public ValueKind InValueType { get; private set; }
        public ValueKind OutValueType { get; private set; }
        public ValueKind MultiValueType { get; private set; }
        public bool IsReadOnly { get; private set; }
        public ThreadOverride ThreadAccess { get; private set; }
        public bool Supported { get; private set; }
        public string Description { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Uses one valueType for both input and output, and marks the variable as supported.
        /// </summary>
        public
            ControlVariableDefinition(string name,
                                      ValueKind valueType,
                                      ValueKind multiValueType,
                                      bool isReadOnly,
                                      ThreadOverride threadAccess,
                                      string description)
            : this(name, valueType, valueType, multiValueType, isReadOnly, threadAccess, description, true)
        {
        }

        /// <summary>
        /// Same as the constructor above, but with an explicit supported flag; input and output
        /// still share valueType.
        /// </summary>
        public
            ControlVariableDefinition(string name,
                                      ValueKind valueType,
                                      ValueKind multiValueType,
                                      bool isReadOnly,
                                      ThreadOverride threadAccess,
                                      bool supported,
                                      string description)
            : this(name, valueType, valueType, multiValueType, isReadOnly, threadAccess, description, supported)
        {
        }

        /// <summary>
        /// Takes separate input and output kinds and marks the variable as supported.
        /// </summary>
        public
            ControlVariableDefinition(string name,
                                      ValueKind inValueType,
                                      ValueKind outValueType,
                                      ValueKind multiValueType,
                                      bool isReadOnly,
                                      ThreadOverride threadAccess,
                                      string description)
            : this(name, inValueType, outValueType, multiValueType, isReadOnly, threadAccess, description, true)
        {
        }

        /// <summary>
        /// The other constructors chain to this one. Here description comes before supported, while
        /// the seven-argument overload that takes supported puts it before description.
        /// </summary>
        public
            ControlVariableDefinition(string name,
                                      ValueKind inValueType,
                                      ValueKind outValueType,
                                      ValueKind multiValueType,
                                      bool isReadOnly,
                                      ThreadOverride threadAccess,
                                      string description,
                                      bool supported)
        {
            Name = name;
            InValueType = inValueType;
            OutValueType = outValueType;
            MultiValueType = multiValueType;
            IsReadOnly = isReadOnly;
            ThreadAccess = threadAccess;
            // A null description is stored as an empty string, so code reading Description after
            // this constructor gets "" rather than null.
            Description = (description == null) ? "" : description;
            Supported = supported;
        }

        /// <summary>
        /// Copies every property from def; a null def fails with a NullReferenceException on the
        /// first member access.
        /// </summary>
        public ControlVariableDefinition(ControlVariableDefinition def)
        {
            Name = def.Name;
            InValueType = def.InValueType;
            OutValueType = def.OutValueType;
            MultiValueType = def.MultiValueType;
            IsReadOnly = def.IsReadOnly;
            ThreadAccess = def.ThreadAccess;
            Supported = def.Supported;
            Description = def.Description;
        }

        #endregion

        public override string ToString()
        {
            return Name;
        }

        #region IComparable Members

        /// <summary>
        /// Orders by Name using string.CompareTo, which is culture-sensitive. A null argument, or
        /// one of another type, throws instead of sorting. An other definition with a null Name
        /// sorts before this one, because comparing a string with null gives a positive result. A
        /// null Name on this side throws a NullReferenceException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (null == obj)
                throw new ArgumentNullException("obj");

            if (false == (obj is ControlVariableDefinition))
                throw new ArgumentException("'obj' is not of type ControlVariableDefinition");

            ControlVariableDefinition otherCvd = obj as ControlVariableDefinition;

            // sort on Names
            return Name.CompareTo(otherCvd.Name);
        }

        #endregion
    }
}
