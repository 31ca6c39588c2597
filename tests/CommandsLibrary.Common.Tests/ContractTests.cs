/*
 * Checks that a MsgHandle subclass converts implicitly to int, yielding the value of its Handle
 * property.
 */
using Intel.DAL.Services.CommandsLibrary.Common;
using Xunit;

namespace CommandsLibrary.Common.Tests
{
    public class ContractTests
    {
        class FixedHandle : MsgHandle
        {
            public override int Handle => 42;
            public override bool IsValid => true;
        }

        [Fact]
        public void MessageHandleConvertsToItsHandle()
        {
            // Assigning to int compiles only through an implicit conversion defined on MsgHandle.
            int handle = new FixedHandle();

            Assert.Equal(42, handle);
        }
    }
}
