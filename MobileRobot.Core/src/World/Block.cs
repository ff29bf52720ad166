/*
 * Holds one named outline with a visibility flag and a surface mapping, and reads and writes it as
 * a polygon XML element. Loading keeps only the mapping's name; SetMapping must run later against
 * a MappingCollection to fill in the Mapping object.
 */
using System;
using System.Xml;

using MobileRobot.LinearAlgebra;

namespace MobileRobot.Core.World
{
	[Serializable]
	public class Block : IXmlObject
	{
		private string _name;
		private string _mapping;
		private Mapping _mappingObject;

		private bool _visible;
		private Polygon _polygon;

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public string MappingName
		{
			get { return _mapping; }
			set { _mapping = value; }
		}

		/// <summary>
		/// Setting the object also overwrites MappingName with its Name, so value must not be null.
		/// </summary>
		public Mapping Mapping
		{
			get { return _mappingObject; }
			set
			{
				_mappingObject = value;
				_mapping = _mappingObject.Name;
			}
		}

		public bool Visible
		{
			get { return _visible; }
			set { _visible = value; }
		}

		public Polygon Polygon
		{
			get { return _polygon; }
			set { _polygon = value; }
		}


		public Block()
		{
		}

		public Block(XmlNode node)
		{
			LoadFromXml(node);
		}

        /// <summary>
        /// Looks up the stored name; the dictionary indexer throws KeyNotFoundException if no
        /// mapping has that name.
        /// </summary>
        internal void SetMapping(MappingCollection mappings)
        {
            _mappingObject = mappings[_mapping];
        }

		public static implicit operator Polygon(Block obj)
		{
			return obj.Polygon;
		}

		#region IXmlObject Members

	    /// <summary>
	    /// The name, visible and mapping attributes must all be present. Visible is true only for
	    /// the exact text "true", so "True" reads as false.
	    /// </summary>
	    public virtual void LoadFromXml(XmlNode node)
	    {
	        _name = node.SelectSingleNode("@name").InnerText;
	        _visible = node.SelectSingleNode("@visible").InnerText == "true";
	        _polygon = PolygonParser.GetPolygon(node);
	        _mapping = node.SelectSingleNode("@mapping").InnerText;
	    }

		/// <summary>
		/// Writes the same three attributes that LoadFromXml reads, then the outline's child nodes.
		/// </summary>
		public virtual XmlNode GetXml(XmlDocument xmlDoc)
		{
			XmlNode polygonNode = xmlDoc.CreateElement("polygon");

			XmlAttribute nameAttribute = xmlDoc.CreateAttribute("name");
			nameAttribute.Value = _name;
			polygonNode.Attributes.Append(nameAttribute);

			XmlAttribute mappingAttribute = xmlDoc.CreateAttribute("mapping");
			mappingAttribute.Value = _mapping;
			polygonNode.Attributes.Append(mappingAttribute);

			XmlAttribute visibleAttribute = xmlDoc.CreateAttribute("visible");
			visibleAttribute.Value = _visible ? "true" : "false";
			polygonNode.Attributes.Append(visibleAttribute);
			
			//add segments

			foreach(XmlNode node in PolygonParser.GetXml(xmlDoc, _polygon))
                polygonNode.AppendChild(node);

			return polygonNode;
		}

		#endregion
	}
}
