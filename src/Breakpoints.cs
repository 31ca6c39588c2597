using Intel.DAL.Common.BinaryUtilities;
using Intel.DAL.Common.IState;
using Intel.DAL.MasterFrame;
using Intel.DAL.Services.TargetTopology;
using System;
namespace Intel.DAL.Services.CommandsLibrary.Common
{
    /// <summary>
    /// The exception that is thrown when BreakpointID is invalid.
    /// </summary>
    [Serializable]
    public class BreakpointIdIsInvalidException : CommandsBaseException
    {
        /// <summary>
        /// Static because it is called inside the base(...) initializer, where instance members
        /// cannot be used yet.
        /// </summary>
        private static string _GenerateMsg(uint breakId)
        {
            // For example, breakId 7 gives "Breakpoint #7 does not exist."; being uint, the number
            // is never negative.
            return string.Format("Breakpoint #{0} does not exist.", breakId);
        }

        /// <summary>
        /// Takes no ID, so the message is fixed and carries no breakpoint number.
        /// </summary>
        public BreakpointIdIsInvalidException()
            : base("The Breakpoint ID is null. A valid ID is required for this method.")
        {

        }
        /// <summary>
        /// Initializes a new instance of the BreakpointIdIsInvalidException class.
        /// </summary>
        /// <param name="breakId"> Breakpoint ID is not valid.</param>
        public BreakpointIdIsInvalidException(uint breakId)
            : base(_GenerateMsg(breakId))
        {

        }
        /// <summary>
        /// Initializes a new instance of the BreakpointIdIsInvalidException class with serialized data.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        protected BreakpointIdIsInvalidException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }

    }

    /// <summary>
    /// The exception that is thrown when BreakpointType is invalid.
    /// </summary>
    [Serializable()]
    public class BreakpointTypeIsInvalidException : Common.CommandsBaseException
    {
        private static string _GenerateMsg(string breakType)
        {
            // The type is quoted, so a null or empty type still shows as "" in the message.
            return string.Format("Breakpoint Type \"{0}\" is invalid. Please chose another one.", breakType);
        }
        /// <summary>
        /// Initializes a new instance of the BreakpointTypeIsInvalidException class.
        /// </summary>
        /// <param name="breakType"> Breakpoint BreakType is not valid.</param>
        public BreakpointTypeIsInvalidException(string breakType)
            : base(_GenerateMsg(breakType))
        {

        }
        /// <summary>
        /// Initializes a new instance of the BreakpointTypeIsInvalidException class with serialized data.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        protected BreakpointTypeIsInvalidException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }

    }

    /// <summary>
    /// The exception that is thrown when Breakpoint Name is invalid.
    /// </summary>
    [Serializable()]
    public class BreakpointNameIsInvalidException : Common.CommandsBaseException
    {
        private static string _GenerateMsg(string breakName)
        {
            // Unlike the ID message, there is no '#' and no quotes; a name "foo" gives "Breakpoint
            // foo does not exist.", and a null name leaves a double space.
            return string.Format("Breakpoint {0} does not exist.", breakName);
        }

        /// <summary>
        /// Takes no name, so the message is fixed.
        /// </summary>
        public BreakpointNameIsInvalidException()
            : base("The Breakpoint Name is null. A valid Name is required for this method.")
        {

        }
        /// <summary>
        /// Initializes a new instance of the BreakpointNameIsInvalidException class.
        /// </summary>
        /// <param name="breakName"> Breakpoint Name is not valid.</param>
        public BreakpointNameIsInvalidException(string breakName)
            : base(_GenerateMsg(breakName))
        {

        }
        /// <summary>
        /// Initializes a new instance of the BreakpointNameIsInvalidException class with serialized data.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        protected BreakpointNameIsInvalidException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }

    }

    /// <summary>
    /// break Event Args
    /// </summary>
    [Serializable]
    public class BreakEventArgs : EventArgs
    {
        /// <summary>
        /// A public field rather than a property, so it is serialized with the args and handlers
        /// may overwrite it.
        /// </summary>
        public string message;

        /// <summary>
        /// Constructor
        /// </summary>
        public BreakEventArgs(string msg)
        {
            // Stored as passed; null is not rejected, so handlers must allow for it.
            this.message = msg;
        }
    }

    /// <summary>
    /// Error Event Args
    /// </summary>
    [Serializable]
    public class ErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Same shape as BreakEventArgs; the separate type lets error handlers be told apart.
        /// </summary>
        public string message;

        /// <summary>
        /// Constructor
        /// </summary>
        public ErrorEventArgs(string msg)
        {
            this.message = msg;
        }
    }

    /// <summary>
    /// MessageEventArgs Event Args
    /// </summary>
    [Serializable]
    public class MessageEventArgs : EventArgs
    {
        /// <summary>
        /// Carries informational text; null is stored as passed.
        /// </summary>
        public string message;

        /// <summary>
        /// Constructor
        /// </summary>
        public MessageEventArgs(string msg)
        {
            this.message = msg;
        }
    }
}
