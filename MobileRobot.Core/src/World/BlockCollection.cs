/*
 * Holds world blocks in a dictionary keyed by each block's Name and exposes them as an
 * ICollection<Block>. Add, Remove and name lookup all go through that key, while enumeration,
 * copying and positional access walk the dictionary's values.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace MobileRobot.Core.World
{
    public class BlockCollection : ICollection<Block>
    {
        /// <summary>
        /// The key is the block's Name at the time of Add, so renaming a block after adding it
        /// leaves it under its old key.
        /// </summary>
        Dictionary<string, Block> _objects;

        public BlockCollection()
        {
            _objects = new Dictionary<string, Block>();
        }

        /// <summary>
        /// Walks the values counting up to index, so each call costs O(n), and it returns null for
        /// a negative or too-large index.
        /// </summary>
        public Block this[int index]
        {
            get
            {
                int i = 0;
                foreach (Block roboObject in _objects.Values)
                    if (i++ == index) return roboObject;
                return null;
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown name; check with Contains(string) first.
        /// </summary>
        public Block this[string name]
        {
            get { return _objects[name]; }
        }

        /// <summary>
        /// A duplicate name throws ArgumentException.
        /// </summary>
        public void Add(Block item)
        {
            _objects.Add(item.Name, item);
        }

		public void Clear()
		{
			_objects.Clear();
		}

        public bool Contains(string name)
        {
            return _objects.ContainsKey(name);
        }

        public bool Contains(Block item)
        {
            return _objects.ContainsValue(item);
        }

        public void CopyTo(Block[] array, int arrayIndex)
        {
            _objects.Values.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _objects.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Removes whatever block is stored under item's name, even if it is a different instance.
        /// </summary>
        public bool Remove(Block item)
        {
            return _objects.Remove(item.Name);
        }

        public IEnumerator<Block> GetEnumerator()
        {
            return _objects.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _objects.Values.GetEnumerator();
        }
    }
}
