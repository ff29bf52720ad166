/*
 * Stores resources in a dictionary keyed by each resource's Name and enumerates the stored objects
 * in whatever order the dictionary yields them. The indexer casts a looked-up entry to the list's
 * element type T. From outside, entries can only be added through Add.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

namespace MobileRobot.Core.Resources {
   public class ResourceList<T> : IEnumerable<IResourceObject> {

      private Dictionary<string, IResourceObject> _list;

      public ResourceList() {
         _list = new Dictionary<string, IResourceObject>();
      }

      public void Add(IResourceObject resource) {
         // Dictionary.Add throws on a duplicate or null Name, so each name can be added only once.
         _list.Add(resource.Name, resource);
      }

      private void Remove(string key) {
         _list.Remove(key);
      }

      private void Clear() {
         _list.Clear();
      }

      public override string ToString() {
         return string.Format("Count = {0}", _list.Count);
      }

      public T this[string name] {
         get {
            // A missing name or an entry that is not a T throws inside the try, so the indexer
            // returns default(T) instead.
            try {
               return (T)(object)_list[name];
            }
            catch {
               return default(T);
            }
         }
      }

      #region IEnumerable<IResourceObject> Members

      public IEnumerator<IResourceObject> GetEnumerator() {
         return _list.Values.GetEnumerator();
      }

      #endregion

      #region IEnumerable Members

      IEnumerator IEnumerable.GetEnumerator() {
         return _list.Values.GetEnumerator();
      }
      #endregion
   }
}
