/*
 * A robot's pose: its location and its heading angle in radians, where the heading is the vector
 * new Vector(angle), that is (sin angle, cos angle). Read from and written to a configuration
 * element with x, y and angle attributes.
 */
using System;
using System.Xml;

using MobileRobot.LinearAlgebra;

namespace MobileRobot.Core.World
{
    public class RobotConfiguration : IXmlObject
    {
        private double _locationX;
        private double _locationY;
        private double _angle;

        public double LocationX
        {
            get { return _locationX; }
            set { _locationX = value; }
        }

        public double LocationY
        {
            get { return _locationY; }
            set { _locationY = value; }
        }

        public double Angle
        {
            get { return _angle; }
            set { _angle = value; }
        }

        /// <summary>
        /// Converts the stored radians to degrees, so π/2 gives 90.0. It has no setter, so changes
        /// go through Angle.
        /// </summary>
        public double AngleInDegree
        {
            get { return _angle * 180.0 / Math.PI; }
        }

        /// <summary>
        /// Each read builds a new Point, so changing the returned point leaves the configuration as
        /// it was. Assigning a Point sets both coordinates.
        /// </summary>
        public Point Location
        {
            get { return new Point(_locationX, _locationY); }
            set
            {
                _locationX = value.X;
                _locationY = value.Y;
            }
        }

        public RobotConfiguration(double locationX, double locationY, double angle)
        {
            _locationX = locationX;
            _locationY = locationY;
            _angle = angle;
        }

        /// <summary>
        /// Fills every field through LoadFromXml. An element lacking x, y or angle makes
        /// SelectSingleNode return null, and reading its InnerText then throws.
        /// </summary>
        public RobotConfiguration(XmlNode node)
        {
            LoadFromXml(node);
        }

        /// <summary>
        /// Copies the three values into a separate configuration, so edits to the copy leave this
        /// one unchanged.
        /// </summary>
        public RobotConfiguration Clone()
        {
            return new RobotConfiguration(_locationX, _locationY, _angle);
        }

        public void LoadFromXml(XmlNode node)
        {
            // Parsing and the formatting in GetXml both use Utils.NumberProvider, so numbers that
            // GetXml writes are read back with the same provider.
            _locationX = Convert.ToDouble(node.SelectSingleNode("@x").InnerText, Utils.NumberProvider);
            _locationY = Convert.ToDouble(node.SelectSingleNode("@y").InnerText, Utils.NumberProvider);
            _angle = Convert.ToDouble(node.SelectSingleNode("@angle").InnerText, Utils.NumberProvider);
        }

        public XmlNode GetXml(XmlDocument xmlDoc)
        {
            XmlNode node = xmlDoc.CreateElement("configuration");
            // F4 keeps four decimals, so saving and loading rounds the values: an angle of
            // 0.785398 is written as 0.7854.
            node.Attributes.Append(xmlDoc.CreateAttribute("x")).Value = _locationX.ToString("F4", Utils.NumberProvider);
            node.Attributes.Append(xmlDoc.CreateAttribute("y")).Value = _locationY.ToString("F4", Utils.NumberProvider);
            node.Attributes.Append(xmlDoc.CreateAttribute("angle")).Value = _angle.ToString("F4", Utils.NumberProvider);
            return node;
        }
    }
}
