/*
 * Loads a robot model from an XML stream and can write it back out as a fresh XML document. The
 * constructor reads all mappings first, then builds each robot and hands it the finished mapping
 * collection. GetXmlDocument writes the current collections under the same root, mappings and
 * robots elements.
 */
using System.IO;
using System.Xml;

namespace MobileRobot.Core.World
{
    public class RobotModel
    {
        private MappingCollection _mappings;
        private RobotCollection _robots;

        public MappingCollection Mappings
        {
            get { return _mappings; }
            // Replacing the mappings here does not call SetMapping on existing robots; only the
            // constructor links them.
            set { _mappings = value; }
        }

        public RobotCollection Robots
        {
            get { return _robots; }
            set { _robots = value; }
        }

        public RobotModel(Stream inStream)
        {
            _robots = new RobotCollection();
            _mappings = new MappingCollection();

            XmlDocument doc = new XmlDocument();
            // A null resolver stops the parser from fetching external DTDs or entities while
            // loading.
            doc.XmlResolver = null;
            doc.Load(inStream);

            // Mapping //
            XmlNodeList mappingL = doc.SelectNodes("root/mappings/mapping");
            // A missing section gives an empty node list, so the collection stays empty rather
            // than null.
            foreach (XmlNode child in mappingL)
            {
                _mappings.Add(new Mapping(child));
            }

            // Robot //
            XmlNodeList robotL = doc.SelectNodes("root/robots/robot");
            Robot rbt;
            foreach (XmlNode child in robotL)
            {
                rbt = new Robot(child);
                // The mapping loop must finish before this point so each robot sees the complete
                // collection.
                rbt.SetMapping(_mappings);

                _robots.Add(rbt);
            }
        }

        public XmlDocument GetXmlDocument()
        {
            XmlDocument doc = new XmlDocument();

            // XML declaration //
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", ""));

            // Root element for RobotModel //
            XmlNode root = doc.AppendChild(doc.CreateElement("root"));

            // Mapping //
            root.AppendChild(doc.CreateComment(" Mappings "));
            XmlNode mappingList = root.AppendChild(doc.CreateElement("mappings"));
            foreach (Mapping mp in _mappings)
            {
                mappingList.AppendChild(mp.GetXml(doc));
            }

            // Robot //
            root.AppendChild(doc.CreateComment(" Robots "));
            XmlNode robotList = root.AppendChild(doc.CreateElement("robots"));

            foreach (Robot rb in _robots)
            {
                robotList.AppendChild(rb.GetXml(doc));
            }

            return doc;
        }
    }
}
