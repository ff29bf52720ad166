using System.Xml;

namespace MobileRobot.Core.World
{
    /// <summary>
    /// An object that reads itself from an XML node and writes itself as a new element
    /// </summary>
    public interface IXmlObject
    {
        void LoadFromXml(XmlNode node);

        XmlNode GetXml(XmlDocument xmlDoc);
    }
}
