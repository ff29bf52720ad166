/*
 * Extends a block with a wall's zoom factor, thickness, height, layout flag and division value,
 * stored as a wall element that holds a properties child and a polygon child. The constructor
 * reads the outline from the polygon child through the base loader, and the extra values from the
 * properties child through the override. GetXml writes both children back in that shape.
 */
using System;
using System.Xml;

using MobileRobot.LinearAlgebra;

namespace MobileRobot.Core.World
{
	public class Wall : Block, IXmlObject
	{
		private double _zoomFactor;
		private double _wallThickness;
		private double _wallHeight;

		private bool _reverseLayout;
		private double _dxDivision;

		public double ZoomFactor
		{
			get { return _zoomFactor; }
			set { _zoomFactor = value;  }
		}

		public double WallThickness
		{
			get { return _wallThickness; }
			set { _wallThickness = value; }
		}

		public double WallHeight
		{
			get { return _wallHeight; }
			set { _wallHeight = value; }
		}

		public bool ReverseLayout
		{
			get { return _reverseLayout; }
			set { _reverseLayout = value;  }
		}

		public double DxDivision
		{
			get { return _dxDivision; }
			set { _dxDivision = value;  }
		}
		
		public Wall()
		{
		}

		/// <summary>
		/// The base loader is called by name because LoadFromXml is overridden here and would
		/// otherwise read the wall values. The parameterless Block constructor runs first and does
		/// nothing.
		/// </summary>
		public Wall(XmlNode node)
		{
			base.LoadFromXml(node.SelectSingleNode("polygon"));
			LoadFromXml(node.SelectSingleNode("properties"));
		}

		/// <summary>
		/// Expects the properties node. Each child's value attribute must exist and parse as a
		/// number with Utils.NumberProvider, except reverseLayout, which is true only for the exact
		/// text "true".
		/// </summary>
		public override void LoadFromXml(XmlNode node)
		{
			//load properties
			_zoomFactor = Convert.ToDouble(node.SelectSingleNode("zoomFactor/@value").InnerText, Utils.NumberProvider);
			_wallThickness = Convert.ToDouble(node.SelectSingleNode("wallThickness/@value").InnerText, Utils.NumberProvider);
			_wallHeight = Convert.ToDouble(node.SelectSingleNode("wallHeight/@value").InnerText, Utils.NumberProvider);
			_reverseLayout = node.SelectSingleNode("reverseLayout/@value").InnerText == "true";
			_dxDivision = Convert.ToDouble(node.SelectSingleNode("dxDivision/@value").InnerText, Utils.NumberProvider);
		}

		/// <summary>
		/// Each number is written with four decimals, so 1.5 becomes "1.5000" and any finer digits
		/// are rounded away when saved.
		/// </summary>
		public override XmlNode GetXml(XmlDocument xmlDoc)
		{
			XmlNode wallNode = xmlDoc.CreateElement("wall");
			
			XmlNode propertiesNode = wallNode.AppendChild(xmlDoc.CreateElement("properties"));
			// base.GetXml builds the polygon element with name, mapping and visible, matching what
			// the constructor feeds to the base loader.
			XmlNode polygonNode = wallNode.AppendChild(base.GetXml(xmlDoc));

			XmlNode zoomFactorNode = propertiesNode.AppendChild(xmlDoc.CreateElement("zoomFactor"));
			XmlAttribute zfValueAttribute = xmlDoc.CreateAttribute("value");
			zfValueAttribute.Value = _zoomFactor.ToString("F4", Utils.NumberProvider);
			zoomFactorNode.Attributes.Append(zfValueAttribute);

			XmlNode wallThicknessNode = propertiesNode.AppendChild(xmlDoc.CreateElement("wallThickness"));
			XmlAttribute wtValueAttribute = xmlDoc.CreateAttribute("value");
			wtValueAttribute.Value = _wallThickness.ToString("F4", Utils.NumberProvider);
			wallThicknessNode.Attributes.Append(wtValueAttribute);

			XmlNode wallHeightNode = propertiesNode.AppendChild(xmlDoc.CreateElement("wallHeight"));
			XmlAttribute whValueAttribute = xmlDoc.CreateAttribute("value");
			whValueAttribute.Value = _wallHeight.ToString("F4", Utils.NumberProvider);
			wallHeightNode.Attributes.Append(whValueAttribute);
			
			XmlNode reverseLayoutNode = propertiesNode.AppendChild(xmlDoc.CreateElement("reverseLayout"));
			XmlAttribute rlValueAttribute = xmlDoc.CreateAttribute("value");
			rlValueAttribute.Value = _reverseLayout ? "true" : "false";
			reverseLayoutNode.Attributes.Append(rlValueAttribute);
			
			XmlNode dxDivisionNode = propertiesNode.AppendChild(xmlDoc.CreateElement("dxDivision"));
			XmlAttribute ddValueAttribute = xmlDoc.CreateAttribute("value");
			ddValueAttribute.Value = _dxDivision.ToString("F4", Utils.NumberProvider);
			dxDivisionNode.Attributes.Append(ddValueAttribute);

			return wallNode;
		}
	}
}
