/*
 * Holds a named, ordered list of texture, material and blend triples that can be read from and
 * written to XML. LoadFromXml expects an element with a name attribute whose children each carry
 * texture, material and blend attributes. GetXml writes that same shape with subset children, so
 * its output reloads to an equal list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Collections;

namespace MobileRobot.Core.World
{
    public class Mapping : IXmlObject, IEnumerable
    {
        /// <summary>
        /// Immutable once built: fields are set only in the constructor and exposed through
        /// getters.
        /// </summary>
        public struct SubMap
        {
            string _texture;
            string _material;
            int _blend;

            public string TextureName
            {
                get { return _texture; }
            }

            public string MaterialName
            {
                get { return _material; }
            }

            public int Blend
            {
                get { return _blend; }
            }

            public SubMap(string texture, string material, int blend)
            {
                _texture = texture;
                _material = material;
                _blend = blend;
            }

            public override string ToString()
            {
                return string.Format("Texture={0}, Material={1}, Blend={2}",
                    _texture, _material, _blend);
            }
        }

        private List<SubMap> _subMapList;
        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes made through it alter what GetXml writes.
        /// </summary>
        public List<SubMap> SubMapList
        {
            get { return _subMapList; }
        }

        public Mapping()
        {
            _subMapList = new List<SubMap>();
        }

        public Mapping(XmlNode node)
        {
            _subMapList = new List<SubMap>();
            LoadFromXml(node);
        }

        #region IXmlObject Members

        /// <summary>
        /// Clears first, so calling it again replaces entries rather than appending. Every child
        /// node must carry all three attributes: a missing one makes SelectSingleNode return null
        /// and the InnerText read throw. Blend text "2" becomes 2, while non-numeric text makes
        /// Convert.ToInt32 throw FormatException.
        /// </summary>
        public void LoadFromXml(XmlNode node)
        {
            _subMapList.Clear();

            _name = node.SelectSingleNode("@name").InnerText;

            foreach (XmlNode n in node.ChildNodes)
            {
                string texture = n.SelectSingleNode("@texture").InnerText;
                string material = n.SelectSingleNode("@material").InnerText;
                int blend = Convert.ToInt32(n.SelectSingleNode("@blend").InnerText);

                _subMapList.Add(new SubMap(texture, material, blend));
            }
        }

        public XmlNode GetXml(XmlDocument xmlDoc)
        {
            XmlNode node = xmlDoc.CreateElement("mapping");
            node.Attributes.Append(xmlDoc.CreateAttribute("name")).Value = _name;
            foreach (SubMap m in _subMapList)
            {
                XmlNode n = xmlDoc.CreateElement("subset");
                n.Attributes.Append(xmlDoc.CreateAttribute("texture")).Value = m.TextureName;
                n.Attributes.Append(xmlDoc.CreateAttribute("material")).Value = m.MaterialName;
                n.Attributes.Append(xmlDoc.CreateAttribute("blend")).Value = m.Blend.ToString();

                node.AppendChild(n);
            }

            return node;
        }

        #endregion

        public override string ToString()
        {
            return string.Format("Name={0}", Name);
        }

        #region IEnumerable Members
        /// <summary>
        /// Yields boxed SubMap values in list order, so foreach loops must declare or cast to
        /// SubMap.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return _subMapList.GetEnumerator();
        }
        #endregion
    }
}
