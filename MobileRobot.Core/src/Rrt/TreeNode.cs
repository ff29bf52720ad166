using System.Collections.Generic;

namespace MobileRobot.Core.Rrt
{
    /// <summary>
    /// A node of a tree: its data, its parent (null for the root) and its children
    /// </summary>
    public class TreeNode<T>
    {
        private T _data;
        private TreeNode<T> _parent;
        private List<TreeNode<T>> _next;

        public T Data
        {
            get { return _data; }
        }

        public TreeNode<T> Parent
        {
            get { return _parent; }
        }

        public List<TreeNode<T>> Next
        {
            get { return _next; }
        }

        public TreeNode(T data, TreeNode<T> parent)
        {
            _data = data;
            _parent = parent;
            _next = new List<TreeNode<T>>();
        }

        public static implicit operator T(TreeNode<T> node)
        {
            return node._data;
        }
    }
}
