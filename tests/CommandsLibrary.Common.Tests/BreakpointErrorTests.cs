/*
 * Checks the text of the three breakpoint exception types and that each can be caught as
 * CommandsBaseException. Messages are checked both for constructors that take a breakpoint number,
 * type text or name and for parameterless ones that report a missing ID or name.
 */
using Intel.DAL.Services.CommandsLibrary.Common;
using Xunit;

namespace CommandsLibrary.Common.Tests
{
    public class BreakpointErrorTests
    {
        [Fact]
        public void BreakpointErrorsNameTheBreakpoint()
        {
            Assert.Equal("Breakpoint #7 does not exist.", new BreakpointIdIsInvalidException(7).Message);
            Assert.Equal("The Breakpoint ID is null. A valid ID is required for this method.", new BreakpointIdIsInvalidException().Message);
            Assert.Equal("Breakpoint Type \"bogus\" is invalid. Please chose another one.", new BreakpointTypeIsInvalidException("bogus").Message);
            Assert.Equal("Breakpoint foo does not exist.", new BreakpointNameIsInvalidException("foo").Message);
            Assert.Equal("The Breakpoint Name is null. A valid Name is required for this method.", new BreakpointNameIsInvalidException().Message);
            Assert.IsAssignableFrom<CommandsBaseException>(new BreakpointIdIsInvalidException());
            // A null type text still constructs an exception; this line checks only the base type,
            // not the message.
            Assert.IsAssignableFrom<CommandsBaseException>(new BreakpointTypeIsInvalidException(null));
            Assert.IsAssignableFrom<CommandsBaseException>(new BreakpointNameIsInvalidException());
        }
    }
}
