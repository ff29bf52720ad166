/*
 * The robot's DirectX model: the name of a model of the resources, and the offset, zoom and
 * rotation that place it on the robot's outline. Read from and written to an xmodel element.
 */
using System;
using System.Xml;

using MobileRobot.LinearAlgebra;

namespace MobileRobot.Core.World
{
    /// <summary>
    /// Holds ten attribute values of one xmodel element: the model name as plain text and nine
    /// numbers, which are offset, zoom and angle along X, Y and Z.
    /// </summary>
    public class XModel : IXmlObject
    {
        private string _modelName;
        private double _offsetX;
        private double _offsetY;
        private double _offsetZ;
        private double _zoomX;
        private double _zoomY;
        private double _zoomZ;
        private double _angleX;
        private double _angleY;
        private double _angleZ;

        public string ModelName
        {
            get { return _modelName; }
            set { _modelName = value; }
        }

        public double OffsetX
        {
            get { return _offsetX; }
            set { _offsetX = value; }
        }

        public double OffsetY
        {
            get { return _offsetY; }
            set { _offsetY = value; }
        }

        public double OffsetZ
        {
            get { return _offsetZ; }
            set { _offsetZ = value; }
        }

        public double ZoomX
        {
            get { return _zoomX; }
            set { _zoomX = value; }
        }

        public double ZoomY
        {
            get { return _zoomY; }
            set { _zoomY = value; }
        }

        public double ZoomZ
        {
            get { return _zoomZ; }
            set { _zoomZ = value; }
        }

        public double AngleX
        {
            get { return _angleX; }
            set { _angleX = value; }
        }

        public double AngleY
        {
            get { return _angleY; }
            set { _angleY = value; }
        }

        public double AngleZ
        {
            get { return _angleZ; }
            set { _angleZ = value; }
        }

        /// <summary>
        /// Loads every field at once, so the element must carry all ten attributes. A missing one
        /// makes SelectSingleNode return null, and reading its InnerText throws.
        /// </summary>
        public XModel(XmlNode node)
        {
            LoadFromXml(node);
        }

        /// <summary>
        /// Fields are overwritten in the order below. If an attribute is missing, the fields read
        /// before it already hold their new values when the exception leaves.
        /// </summary>
        public void LoadFromXml(XmlNode node)
        {
            // The name is taken as written, with no trimming; an empty attribute gives an empty
            // name.
            _modelName = node.SelectSingleNode("@model").InnerText;
            _offsetX = Read(node, "offsetX");
            _offsetY = Read(node, "offsetY");
            _offsetZ = Read(node, "offsetZ");
            _zoomX = Read(node, "zoomX");
            _zoomY = Read(node, "zoomY");
            _zoomZ = Read(node, "zoomZ");
            _angleX = Read(node, "angleX");
            _angleY = Read(node, "angleY");
            _angleZ = Read(node, "angleZ");
        }

        /// <summary>
        /// Writes the same ten attribute names that LoadFromXml reads, so the returned element
        /// loads back into equal values apart from the rounding that Write applies.
        /// </summary>
        public XmlNode GetXml(XmlDocument xmlDoc)
        {
            XmlNode node = xmlDoc.CreateElement("xmodel");
            node.Attributes.Append(xmlDoc.CreateAttribute("model")).Value = _modelName;
            Write(xmlDoc, node, "offsetX", _offsetX);
            Write(xmlDoc, node, "offsetY", _offsetY);
            Write(xmlDoc, node, "offsetZ", _offsetZ);
            Write(xmlDoc, node, "zoomX", _zoomX);
            Write(xmlDoc, node, "zoomY", _zoomY);
            Write(xmlDoc, node, "zoomZ", _zoomZ);
            Write(xmlDoc, node, "angleX", _angleX);
            Write(xmlDoc, node, "angleY", _angleY);
            Write(xmlDoc, node, "angleZ", _angleZ);
            return node;
        }

        private static double Read(XmlNode node, string name)
        {
            return Convert.ToDouble(node.SelectSingleNode("@" + name).InnerText, Utils.NumberProvider);
        }

        /// <summary>
        /// F4 keeps four decimal places, so a zoom of 1.23456 is stored as 1.2346 and a zoom of 2
        /// as 2.0000.
        /// </summary>
        private static void Write(XmlDocument xmlDoc, XmlNode node, string name, double value)
        {
            node.Attributes.Append(xmlDoc.CreateAttribute(name)).Value = value.ToString("F4", Utils.NumberProvider);
        }
    }
}
