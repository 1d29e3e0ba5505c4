// Replacement of CommonTools' Node/NodeCollection (outside tree-list control, not served by a
// registry): a node holds the live object[] of its cells; column 0 is the tree column.
using System.Collections;
using System.Collections.Generic;

namespace CommonTools
{
    public class Node
    {
        private readonly object[] _data;

        public Node(object[] fields)
        {
            _data = fields;
            Nodes = new NodeCollection(this, null);
        }

        public object this[int index]
        {
            get { return index < _data.Length ? _data[index] : null; }
            set
            {
                _data[index] = value;
                if (View != null) View.Invalidate();
            }
        }

        /// <summary>The object[] given to the constructor; cell edits are stored in it.</summary>
        public object ObjData { get { return _data; } }

        public int ImageId { get; set; } = -1;

        public NodeCollection Nodes { get; private set; }

        public Node Parent { get; internal set; }

        internal NodeCollection Owner { get; set; }

        public bool Expanded { get; private set; }

        public void Expand()
        {
            Expanded = true;
            if (View != null) View.NodesChanged();
        }

        public void Collapse()
        {
            Expanded = false;
            if (View != null) View.NodesChanged();
        }

        internal TreeListView View { get { return Owner == null ? null : Owner.View; } }

        internal int Level { get { return Parent == null ? 0 : Parent.Level + 1; } }
    }

    public class NodeCollection : IEnumerable<Node>
    {
        private readonly List<Node> _nodes = new List<Node>();
        private readonly Node _ownerNode;
        private readonly TreeListView _ownerView;

        internal NodeCollection(Node ownerNode, TreeListView ownerView)
        {
            _ownerNode = ownerNode;
            _ownerView = ownerView;
        }

        public int Count { get { return _nodes.Count; } }

        public Node this[int index] { get { return _nodes[index]; } }

        public void Add(Node node)
        {
            node.Parent = _ownerNode;
            node.Owner = this;
            _nodes.Add(node);
            if (View != null) View.NodesChanged();
        }

        public void Clear()
        {
            _nodes.Clear();
            if (View != null) View.NodesChanged();
        }

        internal TreeListView View { get { return _ownerView ?? (_ownerNode == null ? null : _ownerNode.View); } }

        public IEnumerator<Node> GetEnumerator()
        {
            return _nodes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _nodes.GetEnumerator();
        }
    }
}
