using System;

namespace Intel.DAL.Services.CommandsLibrary.Common
{
    /// <summary>
    /// The base of the exceptions that the Commands Library throws.
    /// </summary>
    [Serializable]
    public class CommandsBaseException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the CommandsBaseException class with a message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public CommandsBaseException(string message)
            : base(message)
        {

        }
        /// <summary>
        /// Initializes a new instance of the CommandsBaseException class with serialized data.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        protected CommandsBaseException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
    }

    /// <summary>
    /// The exception that is thrown when a Commands Library call cannot be carried out.
    /// </summary>
    [Serializable]
    public class CommandsErrorException : CommandsBaseException
    {
        /// <summary>
        /// Initializes a new instance of the CommandsErrorException class with a message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public CommandsErrorException(string message)
            : base(message)
        {

        }
    }
}
