/*
 * Declares the abstract property set of a device: board and serial number, port, chain and ID
 * numbers, naming and type strings, and enabled and visibility flags. Deriving from
 * MarshalByRefObject lets callers in another application domain use the object by reference.
 * Subclasses supply every property. Identifiers such as coreid, procid and threadid are nullable
 * so that they can be left unset, and alias is the only property writable from outside.
 */
using System;

namespace Intel.DAL.Services.CommandsLibrary.Common
{
    [Serializable]
    public abstract class Device : MarshalByRefObject
    {
        public abstract string board { get; protected set; }
        public abstract string serialnum { get; protected set; }
        public abstract uint debugport { get; protected set; }
        public abstract uint cp { get; protected set; }
        public abstract uint did { get; protected set; }
        public abstract uint tapport { get; protected set; }
        public abstract uint scanchain { get; protected set; }
        public abstract uint dieid { get; protected set; }
        public abstract uint? coreid { get; protected set; }
        public abstract uint? procid { get; protected set; }
        public abstract uint? threadid { get; protected set; }
        /// <summary>
        /// Reads and writes pass straight through to the abstract threadid property.
        /// </summary>
        public uint? threaded
        {
            get { return threadid; }
            protected set { threadid = value; }
        }
        public abstract string name { get; protected set; }
        public abstract string alias { get;  set; }
        public abstract string idcode { get; protected set; }
        public abstract uint irlength { get; protected set; }
        public abstract string stepping { get; protected set; }
        public abstract string devicetype { get; protected set; }
        public abstract bool isenabled { get; }
        public abstract bool isinvisible { get; }
        public abstract string bustype { get; protected set; }
        public abstract string arch { get; protected set; }
        public abstract uint? packageid { get; protected set; }
        public abstract uint? instanceid { get; protected set; }
    }
}
