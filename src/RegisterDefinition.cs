/*
 * Describes a named register by its bit size and start bit, optionally holding component
 * definitions that nest into a tree; the class is serializable, and nothing in it changes its
 * values after construction.
 */
using System;
using System.Collections.Generic;

namespace Intel.DAL.Services.CommandsLibrary.Common
{
    [Serializable]
    public class RegisterDefinition
    {
        string _name;
        uint _bitsize;
        uint _startBit;

        public uint BitSize   // in bits
        {
            get { return _bitsize; }
        }

        public uint StartBit  // in bits
        {
            get { return _startBit; }
        }

        public string Name
        {
            get { return _name; }
        }

        List<RegisterDefinition> _components = new List<RegisterDefinition>();
        public RegisterDefinition[] Components
        {
            // Builds a new array on each call, so callers editing it leave the stored components
            // untouched.
            get { return _components.ToArray(); }
        }

        public RegisterDefinition(string name, uint bitSize, uint startBit)
        {
            _name = name;
            _bitsize = bitSize;
            _startBit = startBit;
        }

        public RegisterDefinition(string name, uint bitSize, uint startBit, RegisterDefinition[] components)
        {
            _name = name;
            _bitsize = bitSize;
            _startBit = startBit;
            // A null components argument leaves the list empty, matching the shorter constructor.
            if (components != null)
                _components.AddRange(components);
        }
    }
}
