/*
 * Converts polygon outlines between XML and Polygon objects. GetPolygon reads each child node as
 * one point from its x and y attributes. GetXml builds one point element per vertex. Both
 * directions parse and format numbers with Utils.NumberProvider, so saved values read back the
 * same way.
 */
using System;
using System.Collections.Generic;
using MobileRobot.LinearAlgebra;
using System.Xml;

namespace MobileRobot.Core.World
{
    public class PolygonParser
    {
        public static Polygon GetPolygon(XmlNode node)
        {
            Polygon polygon = new Polygon();
            double x, y;
            // Every child counts as a point and must carry x and y attributes; if one is missing,
            // SelectSingleNode returns null and the InnerText access throws.
            foreach (XmlNode child in node.ChildNodes)
            {
                x = Convert.ToDouble(child.SelectSingleNode("@x").InnerText, Utils.NumberProvider);
                y = Convert.ToDouble(child.SelectSingleNode("@y").InnerText, Utils.NumberProvider);
                polygon.Add(new Point(x,y));
            }
            return polygon;
        }

        /// <summary>
        /// The returned elements are created by xmlDoc but not attached, so the caller must append
        /// them to a parent, keeping vertex order.
        /// </summary>
        public static XmlNode[] GetXml(XmlDocument xmlDoc, Polygon polygon)
        {
            List<XmlNode> nodes = new List<XmlNode>();
            XmlNode node;
            XmlAttribute attribute;
            foreach (Point point in polygon)
            {
                node = xmlDoc.CreateElement("point");
                attribute = node.Attributes.Append(xmlDoc.CreateAttribute("x"));
                // F4 rounds to four decimals, for example 1.23456 becomes "1.2346", so a save and
                // reload can move a coordinate by up to 0.00005.
                attribute.Value = point.X.ToString("F4", Utils.NumberProvider);
                attribute = node.Attributes.Append(xmlDoc.CreateAttribute("y"));
                attribute.Value = point.Y.ToString("F4", Utils.NumberProvider);
                nodes.Add(node);
            }
            return nodes.ToArray();
        }
    }
}
