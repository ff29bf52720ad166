/*
 * Keeps Mapping objects in a dictionary keyed by each mapping's Name, so a block can look up its
 * mapping by the name it stores. Adding, removing and key lookup all go through that name.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using MobileRobot.LinearAlgebra;

namespace MobileRobot.Core.World
{
	public class MappingCollection : ICollection<Mapping> 
	{
		private Dictionary<string, Mapping> _mappings;

		public MappingCollection()
		{
			_mappings = new Dictionary<string, Mapping>();
		}

		public Mapping this[string key]
		{
			get { return _mappings[key]; }
		}

		#region ICollection Members

		/// <summary>
		/// Throws ArgumentException when a mapping with the same Name is already held.
		/// </summary>
		public void Add(Mapping item)
		{
			_mappings.Add(item.Name, item); 
		}

		public void Clear()
		{
			_mappings.Clear();
		}

		public bool Contains(string name)
		{
			return _mappings.ContainsKey(name);
		}

		public bool Contains(Mapping item)
		{
			return _mappings.ContainsValue(item);
		}

		public void CopyTo(Mapping[] array, int arrayIndex)
		{
			_mappings.Values.CopyTo(array, arrayIndex); 
		}

		public int Count
		{
			get { return _mappings.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// Removes by name, so any stored mapping that shares item's Name is removed, even if it is
		/// a different object.
		/// </summary>
		public bool Remove(Mapping item)
		{
			return _mappings.Remove(item.Name);
		}

		#endregion

		#region IEnumerable Members

		public IEnumerator<Mapping> GetEnumerator()
		{
			return _mappings.Values.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion
	}
}
