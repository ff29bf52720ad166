/*
 * The robot: a block whose outline sits at the origin, with its start and end configurations and
 * its DirectX model. Stored as a robot element holding the polygon child that Block reads, two
 * configuration children (type start and end) and an xmodel child.
 */
using System;
using System.Xml;

using MobileRobot.LinearAlgebra;

namespace MobileRobot.Core.World
{
    public class Robot : Block, IXmlObject
    {
        private RobotConfiguration _confStart;
        private RobotConfiguration _confEnd;
        private XModel _xModel;

        public RobotConfiguration ConfStart
        {
            get { return _confStart; }
        }

        public RobotConfiguration ConfEnd
        {
            get { return _confEnd; }
        }

        public XModel XModel
        {
            get { return _xModel; }
        }

        /// <summary>
        /// The outline placed at the start configuration
        /// </summary>
        public Polygon PolygonStart
        {
            get { return PlacePolygon(_confStart); }
        }

        /// <summary>
        /// The outline placed at the end configuration
        /// </summary>
        public Polygon PolygonEnd
        {
            get { return PlacePolygon(_confEnd); }
        }

        /// <summary>
        /// Like Wall, the base loader reads the polygon child and the override the rest.
        /// </summary>
        public Robot(XmlNode node)
        {
            base.LoadFromXml(node.SelectSingleNode("polygon"));
            LoadFromXml(node);
        }

        /// <summary>
        /// A copy of the outline moved to the configuration's location and turned to its heading
        /// </summary>
        public Polygon PlacePolygon(RobotConfiguration configuration)
        {
            Polygon polygon = Polygon.Clone();
            polygon.MoveTo(configuration.Location);
            polygon.Rotate(-configuration.Angle);
            return polygon;
        }

        /// <summary>
        /// Expects the robot node.
        /// </summary>
        public override void LoadFromXml(XmlNode node)
        {
            _confStart = new RobotConfiguration(node.SelectSingleNode("configuration[@type='start']"));
            _confEnd = new RobotConfiguration(node.SelectSingleNode("configuration[@type='end']"));
            _xModel = new XModel(node.SelectSingleNode("xmodel"));
        }

        public override XmlNode GetXml(XmlDocument xmlDoc)
        {
            XmlNode robotNode = xmlDoc.CreateElement("robot");
            robotNode.AppendChild(base.GetXml(xmlDoc));

            XmlNode startNode = robotNode.AppendChild(_confStart.GetXml(xmlDoc));
            startNode.Attributes.Append(xmlDoc.CreateAttribute("type")).Value = "start";
            XmlNode endNode = robotNode.AppendChild(_confEnd.GetXml(xmlDoc));
            endNode.Attributes.Append(xmlDoc.CreateAttribute("type")).Value = "end";

            robotNode.AppendChild(_xModel.GetXml(xmlDoc));
            return robotNode;
        }
    }
}
