/*
 * Builds three named resource lists from an XML stream and can turn them back into a new XML
 * document. The constructor loads the document, then turns each root/material, root/texture and
 * root/model element into a resource object, passing the engine to each. GetXmlDocument writes
 * every list under a fresh root element. The Add methods create entries in code from colours or
 * files, so those entries also appear in later GetXmlDocument output.
 */
using System.IO;
using System.Xml;
using System.Drawing;

namespace MobileRobot.Core.Resources {
   public class ResourceLoader {

      public ResourceList<ResourceMaterial> Materials { get { return _materials; } }
      public ResourceList<ResourceTexture> Textures { get { return _textures; } }
      public ResourceList<ResourceModel> Models { get { return _models; } }

      private ResourceList<ResourceMaterial> _materials;
      private ResourceList<ResourceTexture> _textures;
      private ResourceList<ResourceModel> _models;
      private MobileRobotEngine _engine;
      private XmlDocument _xmlDocument;

      /// <summary>
      /// Loading throws if the stream is not well-formed XML. A repeated name within one kind of
      /// element makes that list's Add throw, which stops construction.
      /// </summary>
      public ResourceLoader(Stream inStream, MobileRobotEngine engine) {
         _engine = engine;
         _xmlDocument = new XmlDocument();
         _xmlDocument.Load(inStream);

         _materials = new ResourceList<ResourceMaterial>();
         foreach (XmlNode materialNode in _xmlDocument.SelectNodes("root/material")) {
            _materials.Add(new ResourceMaterial(materialNode, engine));
         }

         _textures = new ResourceList<ResourceTexture>();
         foreach (XmlNode textureNode in _xmlDocument.SelectNodes("root/texture")) {
            _textures.Add(new ResourceTexture(textureNode, engine));
         }

         _models = new ResourceList<ResourceModel>();
         foreach (XmlNode modelNode in _xmlDocument.SelectNodes("root/model")) {
            _models.Add(new ResourceModel(modelNode, engine));
         }
      }

      public XmlDocument GetXmlDocument() {
         XmlDocument doc = new XmlDocument();

         doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", ""));

         // Output order is textures, materials, then models, each group after a marking comment.
         // The constructor selects each kind by element name, so this order does not affect
         // reading.
         XmlNode root = doc.AppendChild(doc.CreateElement("root"));

         root.AppendChild(doc.CreateComment(" Textures "));
         foreach (ResourceTexture t in _textures)
            root.AppendChild(t.ToXml(doc));

         root.AppendChild(doc.CreateComment(" Materials "));
         foreach (ResourceMaterial m in _materials)
            root.AppendChild(m.ToXml(doc));

         root.AppendChild(doc.CreateComment(" Models "));
         foreach (ResourceModel m in _models)
            root.AppendChild(m.ToXml(doc));

         return doc;
      }

      public void AddTexture(string name, string fileName) {
         ResourceTexture texture = new ResourceTexture();
         texture.Name = name;
         // Only the file name part is kept, so C:\maps\floor.png is stored as floor.png, while the
         // bitmap itself is loaded from the full path.
         texture.FileName = Path.GetFileName(fileName);
         texture.Resource = new Bitmap(fileName);

         _textures.Add(texture);
      }

      public void AddMaterial(string name, Color ambient, Color specular, Color diffuse) {
         ResourceMaterial material = new ResourceMaterial();
         material.Name = name;
         material.Ambient = ambient;
         material.Specular = specular;
         material.Diffuse = diffuse;

         _materials.Add(material);
      }

      public void AddModel(string name, string fileName) {
         ResourceModel model = new ResourceModel();
         model.Name = name;
         model.FileName = Path.GetFileName(fileName);
         model.Resource = File.ReadAllText(fileName);

         _models.Add(model);
      }
   }
}
