using System.Xml;

namespace MobileRobot.Core.Resources
{
    /// <summary>
    /// A named resource that reads itself from an XML node and writes itself as a new element
    /// </summary>
    public interface IResourceObject
    {
        string Name { get; }

        void FromXml(XmlNode node, MobileRobotEngine engine);

        XmlNode ToXml(XmlDocument xmlDoc);
    }
}
