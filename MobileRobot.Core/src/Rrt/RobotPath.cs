/*
 * Keeps a robot's path as an ordered sequence of RobotConfiguration values in one private list, so
 * list order is travel order. SaveAs writes the sequence to XML alongside the engine's project
 * file name, and ToPoints reduces it to each pose's Location.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using MobileRobot.Core.World;
using MobileRobot.LinearAlgebra;

namespace MobileRobot.Core.Rrt
{
    public class RobotPath : ICollection<RobotConfiguration>
    {
        /// <summary>
        /// Created in the constructor and never replaced, so members use it without a null check.
        /// </summary>
        private List<RobotConfiguration> _items = null;

        /// <summary>
        /// True once at least one configuration has been added; an empty path gives false.
        /// </summary>
        public bool IsExist
        {
            get { return _items.Count != 0; }
        }

        /// <summary>
        /// Read-only positional access; an index outside 0 to Count-1 throws from the underlying
        /// list.
        /// </summary>
        public RobotConfiguration this[int index]
        {
            get { return _items[index]; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RobotPath"/> class.
        /// </summary>
        public RobotPath()
        {
            _items = new List<RobotConfiguration>();
        }

        #region ICollection<RobotConfiguration> Members

        public void Add(RobotConfiguration item)
        {
            _items.Add(item);
        }

        public void Insert(int index, RobotConfiguration item)
        {
            _items.Insert(index, item);
        }

        public void Clear()
        {
            _items.Clear();
        }

        public bool Contains(RobotConfiguration item)
        {
            return _items.Contains(item);
        }

        public void CopyTo(RobotConfiguration[] array, int arrayIndex)
        {
            _items.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(RobotConfiguration item)
        {
            return _items.Remove(item);
        }

        public void RemoveAt(int index)
        {
            _items.RemoveAt(index);
        }

        #endregion

        #region IEnumerable<RobotConfiguration> Members

        public IEnumerator<RobotConfiguration> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Writes a root element holding a project element, whose fileName attribute records
        /// engine.ProjectFileName, then a path element with one child per configuration from its
        /// GetXml, in list order. Engine must not be null; XmlDocument.Save overwrites any existing
        /// file.
        /// </summary>
        public void SaveAs(string fileName, MobileRobotEngine engine)
        {
            XmlDocument xmlDoc = new XmlDocument();

            xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null));

            XmlNode rootNode = xmlDoc.AppendChild(xmlDoc.CreateElement("root"));

            XmlNode projectNode = rootNode.AppendChild(xmlDoc.CreateElement("project"));
            projectNode.Attributes.Append(xmlDoc.CreateAttribute("fileName")).Value = engine.ProjectFileName;

            XmlNode pathNode = rootNode.AppendChild(xmlDoc.CreateElement("path"));

            foreach (RobotConfiguration r in _items)
            {
                pathNode.AppendChild(r.GetXml(xmlDoc));
            }

            xmlDoc.Save(fileName);
        }

        /// <summary>
        /// The result has Count entries in path order; an empty path gives an empty array.
        /// </summary>
        public Point[] ToPoints()
        {
            Point[] points = new Point[Count];
            for (int i = 0; i < points.Length; i++) points[i] = this[i].Location;
            return points;
        }
    }
}
