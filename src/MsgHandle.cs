using System;

namespace Intel.DAL.Services.CommandsLibrary.Common
{
    /// <summary>
    /// A handle to a message that can be passed across application domains.
    /// </summary>
    public abstract class MsgHandle : MarshalByRefObject
    {
        /// <summary>
        /// Identifier of the message. It is read across the application-domain boundary through the
        /// MarshalByRefObject proxy.
        /// </summary>
        public abstract int Handle
        {
            get;
        }

        public abstract bool IsValid
        {
            get;
        }

        /// <summary>
        /// Lets a handle be used where an int is expected. A null handle throws
        /// NullReferenceException here.
        /// </summary>
        public static implicit operator int(MsgHandle h)
        {
            return h.Handle;
        }

        protected MsgHandle()
        {
        }
    }
}
