/*
 * Holds the loaded project: the world, the robots, the resources, the RRT planner for that world
 * and the CAN server. A project file (*.mrp) names the world, robots and resources documents that
 * lie beside it:
 *   <project><world file="..."/><robots file="..."/><resources file="..."/></project>
 * Texture and model files are named relative to the project's folder.
 */
using System.Drawing;
using System.IO;
using System.Xml;

using MobileRobot.Can.CanOpen;
using MobileRobot.Core.Resources;
using MobileRobot.Core.Rrt;
using MobileRobot.Core.World;

namespace MobileRobot.Core
{
    public class MobileRobotEngine
    {
        private string _projectFileName;
        private bool _isModelLoaded;
        private WorldModel _model;
        private RobotModel _robotModel;
        private ResourceLoader _resources;
        private RapidlyExploringRandomTree _rrt;
        private CanOpenServer _canServer;

        public string ProjectFileName
        {
            get { return _projectFileName; }
        }

        public bool IsModelLoaded
        {
            get { return _isModelLoaded; }
        }

        public WorldModel Model
        {
            get { return _model; }
        }

        public RobotModel RobotModel
        {
            get { return _robotModel; }
        }

        public ResourceLoader Resources
        {
            get { return _resources; }
        }

        public RapidlyExploringRandomTree RRT
        {
            get { return _rrt; }
        }

        public CanOpenServer CanServer
        {
            get { return _canServer; }
        }

        public MobileRobotEngine()
        {
            _canServer = new CanOpenServer();
        }

        /// <summary>
        /// A missing or corrupted file throws, and the engine is left with no model loaded.
        /// </summary>
        public void LoadProject(string fileName)
        {
            _isModelLoaded = false;
            _projectFileName = Path.GetFullPath(fileName);

            XmlDocument project = new XmlDocument();
            project.XmlResolver = null;
            project.Load(_projectFileName);

            using (Stream stream = OpenPart(project, "resources"))
                _resources = new ResourceLoader(stream, this);
            using (Stream stream = OpenPart(project, "world"))
                _model = new WorldModel(stream);
            using (Stream stream = OpenPart(project, "robots"))
                _robotModel = new RobotModel(stream);

            _rrt = new RapidlyExploringRandomTree(_model);
            _isModelLoaded = true;
        }

        /// <summary>
        /// Writes the world, robots and resources documents beside the project file (named after
        /// it), copies texture and model files into a new folder, and writes the project file.
        /// </summary>
        public void SaveProject(string fileName)
        {
            string oldFolder = Path.GetDirectoryName(_projectFileName);
            fileName = Path.GetFullPath(fileName);
            string folder = Path.GetDirectoryName(fileName);
            string name = Path.GetFileNameWithoutExtension(fileName);

            foreach (ResourceTexture texture in _resources.Textures)
                CopyFile(oldFolder, folder, texture.FileName);
            foreach (ResourceModel model in _resources.Models)
                CopyFile(oldFolder, folder, model.FileName);

            _model.GetXmlDocument().Save(Path.Combine(folder, name + ".world.xml"));
            _robotModel.GetXmlDocument().Save(Path.Combine(folder, name + ".robots.xml"));
            _resources.GetXmlDocument().Save(Path.Combine(folder, name + ".resources.xml"));

            XmlDocument project = new XmlDocument();
            project.AppendChild(project.CreateXmlDeclaration("1.0", "utf-8", ""));
            XmlNode root = project.AppendChild(project.CreateElement("project"));
            foreach (string part in new string[] { "world", "robots", "resources" })
                root.AppendChild(project.CreateElement(part)).Attributes.Append(project.CreateAttribute("file")).Value = name + "." + part + ".xml";
            project.Save(fileName);

            _projectFileName = fileName;
        }

        public Bitmap GetBitmap(string fileName)
        {
            return new Bitmap(GetPath(fileName));
        }

        public string GetXModel(string fileName)
        {
            return File.ReadAllText(GetPath(fileName));
        }

        /// <summary>
        /// Opens the document that the project file names for the part (world, robots, resources)
        /// </summary>
        private Stream OpenPart(XmlDocument project, string part)
        {
            return File.OpenRead(GetPath(project.SelectSingleNode("project/" + part + "/@file").InnerText));
        }

        private string GetPath(string fileName)
        {
            return Path.Combine(Path.GetDirectoryName(_projectFileName), fileName);
        }

        private static void CopyFile(string fromFolder, string toFolder, string fileName)
        {
            string target = Path.Combine(toFolder, fileName);
            if (!File.Exists(target))
                File.Copy(Path.Combine(fromFolder, fileName), target);
        }
    }
}
