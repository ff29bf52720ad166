using System.Collections;
using System.Collections.Generic;

namespace MobileRobot.Core.Rrt
{
    /// <summary>
    /// A tree that keeps its nodes in the order they were added; it enumerates their data
    /// </summary>
    public class Tree<T> : IEnumerable<T>
    {
        private List<TreeNode<T>> _nodes;

        public TreeNode<T> First
        {
            get { return _nodes.Count > 0 ? _nodes[0] : null; }
        }

        public int Count
        {
            get { return _nodes.Count; }
        }

        public List<TreeNode<T>> Nodes
        {
            get { return _nodes; }
        }

        public Tree()
        {
            _nodes = new List<TreeNode<T>>();
        }

        /// <summary>
        /// Adds data under parent; a null parent makes it the root
        /// </summary>
        public TreeNode<T> Add(TreeNode<T> parent, T data)
        {
            TreeNode<T> node = new TreeNode<T>(data, parent);
            if (parent != null) parent.Next.Add(node);
            _nodes.Add(node);
            return node;
        }

        public void Clear()
        {
            _nodes.Clear();
        }

        public IEnumerator<T> GetEnumerator()
        {
            foreach (TreeNode<T> node in _nodes)
                yield return node.Data;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
