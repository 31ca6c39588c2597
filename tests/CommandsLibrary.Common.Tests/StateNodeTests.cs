/*
 * Builds a three-level StateTreeNode tree, reads it through StateTreeNav with StateNode._ReadState
 * and checks the snapshot's names, dotted paths, data sizes, array counts and children.
 */
using Intel.DAL.Common.IState;
using Intel.DAL.Services.CommandsLibrary.Common;
using Xunit;

namespace CommandsLibrary.Common.Tests
{
    public class StateNodeTests
    {
        [Fact]
        public void ReadStateSnapshotsThreeLevels()
        {
            // StateTreeNode takes a name, a data size, an array count and then its children, as
            // the later assertions read back.
            var tree = new StateTreeNode("socket", 0, 0,
                new StateTreeNode("core[0]", 0, 2,
                    new StateTreeNode("eax", 32, 0),
                    new StateTreeNode("flags[1]", 8, 0)),
                new StateTreeNode("uncore", 64, 0));
            var nav = new StateTreeNav(tree);

            // Names drop any bracketed index, so core[0] becomes core and flags[1] becomes flags,
            // while Path keeps it, as in socket.core[0].
            StateNode root = StateNode._ReadState(nav);

            Assert.Equal(("socket", "socket", 0, 0UL), (root.Name, root.Path, root.DataSize, root.ArrayCount));
            Assert.Equal(2, root.Children.Length);
            StateNode core = root.Children[0];
            Assert.Equal(("core", "socket.core[0]", 2UL, 0), (core.Name, core.Path, core.ArrayCount, core.DataSize));
            Assert.Equal(new[] { "eax", "flags" }, System.Array.ConvertAll(core.Children, c => c.Name));
            Assert.Equal((32, 0UL), (core.Children[0].DataSize, core.Children[0].ArrayCount));
            // Leaf nodes carry null Children rather than an empty array.
            Assert.Null(core.Children[1].Children);
            StateNode uncore = root.Children[1];
            Assert.Equal(("uncore", 64, 0UL), (uncore.Name, uncore.DataSize, uncore.ArrayCount));
            Assert.Null(uncore.Children);
            // After the read, the navigator's Path is back at socket, where it started.
            Assert.Equal("socket", nav.Path);
        }
    }
}
