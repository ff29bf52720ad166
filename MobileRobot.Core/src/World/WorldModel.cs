/*
 * The robot's world: a wall, the obstacle blocks inside it and the mappings that both name. Read
 * from its own XML document (root/mappings/mapping, root/wall, root/objects/polygon), in the
 * shapes that Mapping.GetXml, Wall.GetXml and Block.GetXml write, and written back the same way.
 */
using System.IO;
using System.Xml;

using MobileRobot.LinearAlgebra;

namespace MobileRobot.Core.World
{
    public class WorldModel
    {
        private MappingCollection _mappings;
        private Wall _wall;
        private BlockCollection _objects;

        public Wall Wall
        {
            get { return _wall; }
        }

        public BlockCollection Objects
        {
            get { return _objects; }
        }

        public WorldModel(Stream inStream)
        {
            _mappings = new MappingCollection();
            _objects = new BlockCollection();

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(inStream);

            foreach (XmlNode node in doc.SelectNodes("root/mappings/mapping"))
                _mappings.Add(new Mapping(node));

            _wall = new Wall(doc.SelectSingleNode("root/wall"));
            _wall.SetMapping(_mappings);

            foreach (XmlNode node in doc.SelectNodes("root/objects/polygon"))
            {
                Block block = new Block(node);
                block.SetMapping(_mappings);
                _objects.Add(block);
            }
        }

        /// <summary>
        /// Adds a visible block with a new name and the mapping of the first block (or of the
        /// wall when there is none), so that the 3D view finds one.
        /// </summary>
        public Block AddBlock(Polygon polygon)
        {
            Block block = new Block();
            int i = _objects.Count + 1;
            while (_objects.Contains("block" + i)) i++;
            block.Name = "block" + i;
            block.Visible = true;
            block.Polygon = polygon;
            block.Mapping = _objects.Count > 0 ? _objects[0].Mapping : _wall.Mapping;
            _objects.Add(block);
            return block;
        }

        public XmlDocument GetXmlDocument()
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", ""));
            XmlNode root = doc.AppendChild(doc.CreateElement("root"));

            root.AppendChild(doc.CreateComment(" Mappings "));
            XmlNode mappingList = root.AppendChild(doc.CreateElement("mappings"));
            foreach (Mapping mp in _mappings)
                mappingList.AppendChild(mp.GetXml(doc));

            root.AppendChild(doc.CreateComment(" Wall "));
            root.AppendChild(_wall.GetXml(doc));

            root.AppendChild(doc.CreateComment(" Objects "));
            XmlNode objectList = root.AppendChild(doc.CreateElement("objects"));
            foreach (Block block in _objects)
                objectList.AppendChild(block.GetXml(doc));

            return doc;
        }
    }
}
