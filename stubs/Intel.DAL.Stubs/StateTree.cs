// Stand-in: replaces outside code that no registry serves (Intel.DAL.Common.IState), written from
// its callers in src/, with a small in-memory state tree whose navigator implements it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Intel.DAL.Common.IState
{
    public interface IStateNav
    {
        string Name { get; }
        string Path { get; }
        /// <summary>
        /// The bits of the current node's value, or null where the node holds no value.
        /// </summary>
        IList<int> BitIndices { get; }
        int ChildCount { get; }
        IStateVertex Vertex { get; }
        void MoveToChild(string name);
        void MoveToParent();
    }

    public interface IStateVertex
    {
        string Name { get; }
        IStateVertex[] ChildVertices { get; }
        StateInstances Instances { get; }
    }

    /// <summary>
    /// The instances that a vertex reports: Last is their number, 0 for a single node.
    /// </summary>
    public class StateInstances
    {
        public int Last { get; private set; }

        public StateInstances(int last)
        {
            Last = last;
        }
    }

    /// <summary>
    /// One node of an in-memory state tree.
    /// </summary>
    public class StateTreeNode : IStateVertex
    {
        private readonly StateTreeNode[] _children;

        public string Name { get; private set; }
        internal int BitCount { get; private set; }
        public StateInstances Instances { get; private set; }

        public IStateVertex[] ChildVertices
        {
            get { return _children; }
        }

        public StateTreeNode(string name, int bitCount, int instances, params StateTreeNode[] children)
        {
            Name = name;
            BitCount = bitCount;
            Instances = new StateInstances(instances);
            _children = children;
        }

        internal StateTreeNode Child(string name)
        {
            StateTreeNode child = _children.FirstOrDefault(c => c.Name == name);
            if (child == null) throw new ArgumentException("No child named " + name, "name");
            return child;
        }
    }

    /// <summary>
    /// Walks a StateTreeNode tree from its root; Path joins the names from the root with '.'.
    /// </summary>
    public class StateTreeNav : IStateNav
    {
        private readonly Stack<StateTreeNode> _parents = new Stack<StateTreeNode>();
        private StateTreeNode _current;

        public StateTreeNav(StateTreeNode root)
        {
            _current = root;
        }

        public string Name
        {
            get { return _current.Name; }
        }

        public string Path
        {
            get { return string.Join(".", _parents.Reverse().Append(_current).Select(n => n.Name)); }
        }

        public IList<int> BitIndices
        {
            get { return _current.BitCount > 0 ? Enumerable.Range(0, _current.BitCount).ToList() : null; }
        }

        public int ChildCount
        {
            get { return _current.ChildVertices.Length; }
        }

        public IStateVertex Vertex
        {
            get { return _current; }
        }

        public void MoveToChild(string name)
        {
            StateTreeNode child = _current.Child(name);
            _parents.Push(_current);
            _current = child;
        }

        public void MoveToParent()
        {
            _current = _parents.Pop();
        }
    }
}
