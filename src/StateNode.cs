using System;
using System.Collections.Generic;
using Intel.DAL.Common.IState;

namespace Intel.DAL.Services.CommandsLibrary.Common
{
    /// <summary>
    /// Although there is already a generic StateNode, this code specifically uses
    /// services from the IState interface that existing StateNode implementations
    /// may not provide.  Changing those other implementations, though, may break
    /// existing code that depends upon the prior behavior.  Until a final resolution
    /// is decided upon, we're keeping this unique StateNode to ensure the prior behavior
    /// as well as support the new StateNode generation using ISTate.
    /// </summary>
    [Serializable]
    public class StateNode
    {
        #region StateNode state
        /// <summary>
        /// Remains null when the node has no children, so callers must check for null before
        /// iterating.
        /// </summary>
        private StateNode[] _children;
        private string _name;
        private string _path;
        /// <summary>
        /// Set only for children whose vertex reports more than zero instances. Otherwise it stays
        /// 0.
        /// </summary>
        private ulong _arrayCount;
        /// <summary>
        /// Number of bit indices in the source node, or 0 when BitIndices is null.
        /// </summary>
        private int _dataSize;
        private bool _hasDynamicChildren;

        public int DataSize
        {
            get { return _dataSize; }
        }

        public IStateNav CachedStateNav
        {
            get;
            set;
        }
        
        #endregion
        public string Name
        {
            get { return _name; }
        }

        public string Path
        {
            get { return _path; }
        }

        public StateNode[] Children
        {
            get { return _children; }
        }
        
        public ulong ArrayCount
        {
            get { return _arrayCount; }
        }
        
        public bool HasDynamicChildren
        {
            get { return _hasDynamicChildren; }
        }

        /// <summary>
        /// Copies only this node's own attributes. Children are filled in by _ReadState.
        /// </summary>
        public StateNode(IStateNav self)
        {
            if (self == null) throw new ArgumentNullException("self");

            _name = self.Name;
            _path = self.Path;
            if(self.BitIndices != null)
                _dataSize = self.BitIndices.Count;
            _hasDynamicChildren = false;
            // Shorten name if has instances
            int pos = _name.IndexOf('[');
            // An instance suffix is cut off, for example "thread[2]" becomes "thread". Nodes that
            // differ only by index therefore share a name.
            if (pos != -1)
            {
                _name = _name.Substring(0, pos);
            }
        }

        /// <summary>
        /// Builds a snapshot of the whole subtree under the navigator's current position. The
        /// navigator is moved during the walk and returned to the same node before this method
        /// returns.
        /// </summary>
        public static StateNode _ReadState(IStateNav stateNav)
        {
            StateNode sn = new StateNode(stateNav);
            if (stateNav.ChildCount > 0)
            {
                IStateVertex[] childVertices = stateNav.Vertex.ChildVertices;
                if(childVertices != null)
                {
                    List<StateNode> childList = new List<StateNode>();
                    foreach (var childVertex in childVertices)
                    {
                        // Each child visit must be paired with MoveToParent. Otherwise the next
                        // sibling would be looked up from the wrong node.
                        stateNav.MoveToChild(childVertex.Name);
                        StateNode child = _ReadState(stateNav);
                        stateNav.MoveToParent();

                        // Instances.Last is taken as the element count. A value of 0 or less
                        // leaves ArrayCount at 0.
                        int count = childVertex.Instances.Last;
                        if (count > 0)
                            child._arrayCount = (ulong)count;

                        childList.Add(child);
                    }
                    sn._children = childList.ToArray();
                }
            }
            return sn;
        }
    }
}
