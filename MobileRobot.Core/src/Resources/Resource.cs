/*
 * Scene resources that each pair a name with a loaded value and convert to and from XML elements.
 * The generic base reads the name attribute, and each subclass calls it before reading its own
 * attributes. Materials keep three colours inside a Material object. Textures and models store a
 * file name and ask the engine to load a Bitmap or model string from it. Implicit conversions let
 * each resource stand where its underlying value is expected.
 */
using System;
using System.Xml;
using System.Drawing;

namespace MobileRobot.Core.Resources
{	
	public abstract class ResourceObject<V> : IResourceObject
	{
		protected string _name;
		protected V _resource;

		public string Name { get { return _name; } set { _name = value; } }
		public V Resource { get { return _resource; } set {_resource = value; } }

		/// <summary>
		/// Overrides call this first so that _name is set; the name attribute must exist, or the
		/// Value access throws.
		/// </summary>
		public virtual void FromXml(XmlNode node, MobileRobotEngine engine)
		{
			_name = node.SelectSingleNode("@name").Value;
		}

		/// <summary>
		/// The base writes nothing and returns null; each subclass supplies its own element.
		/// </summary>
		public virtual XmlNode ToXml(XmlDocument xmlDoc)
		{
			return null;
		}
	}

	public class ResourceMaterial : ResourceObject<Material>, IResourceObject
	{

		/// <summary>
		/// These pass straight through to _resource, which is why both constructors create the
		/// Material before anything else.
		/// </summary>
		public Color Ambient { get { return _resource.Ambient; } set { _resource.Ambient = value; } }
		public Color Specular { get { return _resource.Specular; } set { _resource.Specular = value; } }
		public Color Diffuse { get { return _resource.Diffuse; } set { _resource.Diffuse = value; } }
		
		public ResourceMaterial()
		{
			_resource = new Material();
		}

		public ResourceMaterial(XmlNode node, MobileRobotEngine engine)
		{
			_resource = new Material();
			FromXml(node, engine);
		}

		/// <summary>
		/// The ambient, diffuse and specular attributes are all required.
		/// </summary>
		public override void FromXml(XmlNode node, MobileRobotEngine engine)
		{
			base.FromXml(node, engine);
			_resource.Ambient = GetColor(node.SelectSingleNode("@ambient").InnerXml);
			_resource.Diffuse  = GetColor(node.SelectSingleNode("@diffuse").InnerXml);
			_resource.Specular = GetColor(node.SelectSingleNode("@specular").InnerXml);
		}

		public override XmlNode ToXml(XmlDocument xmlDoc)
		{
			XmlNode node;
			XmlAttribute attribute;
			
			node = xmlDoc.CreateElement("material");
			
			attribute = node.Attributes.Append(xmlDoc.CreateAttribute("name"));
			attribute.Value = _name;
			
			attribute = node.Attributes.Append(xmlDoc.CreateAttribute("ambient"));
			attribute.Value = ToColor(_resource.Ambient);

			attribute = node.Attributes.Append(xmlDoc.CreateAttribute("diffuse"));
			attribute.Value = ToColor(_resource.Diffuse);

			attribute = node.Attributes.Append(xmlDoc.CreateAttribute("specular"));
			attribute.Value = ToColor(_resource.Specular);
			
			return node;
		}

		/// <summary>
		/// Text starting with "#" goes to ColorTranslator.FromHtml. Three comma-separated integers
		/// are read as R,G,B and four as A,R,G,B, so "128,0,255,0" gives half-transparent green.
		/// Any other count, such as a single name like "Red", falls through to Color.FromName. Any
		/// parse error gives Black.
		/// </summary>
		private Color GetColor(string color)
		{
			if (color.StartsWith("#"))
			{
				try
				{ return ColorTranslator.FromHtml(color); }
				catch { return Color.Black; }
			}
			else
			{
				try {
					string[] values = color.Split(',');
					if (values.Length == 3)
						return Color.FromArgb(Convert.ToInt32(values[0]),
												Convert.ToInt32(values[1]),
												Convert.ToInt32(values[2]));
					else if (values.Length == 4)
						return Color.FromArgb(Convert.ToInt32(values[0]),
												Convert.ToInt32(values[1]),
												Convert.ToInt32(values[2]),
												Convert.ToInt32(values[3]));
				}
				catch { return Color.Black; }

				try
				{ return Color.FromName(color); }
				catch { return Color.Black; }
			}
		}

		/// <summary>
		/// Alpha is left out when the colour is opaque, and otherwise comes first, matching the two
		/// forms GetColor reads; half-transparent red gives "128,255,0,0". Named and "#" colours
		/// are therefore saved as numbers.
		/// </summary>
		private string ToColor(Color color)
		{
			if (color.A == 255)
				return string.Format("{0},{1},{2}",  color.R, color.G, color.B);
			else
				return string.Format("{0},{1},{2},{3}", color.A, color.R, color.G, color.B);
		}

		public static implicit operator Material(ResourceMaterial resMaterial)
		{
			return resMaterial._resource;
		}

		public override string ToString()
		{
			return string.Format("Name={0} # Ambient={1} Diffuse={2} Specular={3}", Name, Ambient, Diffuse, Specular);
		}

	}

    public class ResourceTexture : ResourceObject<Bitmap>, IResourceObject
	{

		private string _fileName;
		public string FileName { get { return _fileName; } set { _fileName = value; } }

		/// <summary>
		/// This constructor leaves _resource null until Resource is set or FromXml runs.
		/// </summary>
		public ResourceTexture() { }

		public ResourceTexture(XmlNode node, MobileRobotEngine engine)
		{
			FromXml(node, engine);
		}

		/// <summary>
		/// Needs a file attribute and a non-null engine, which loads the bitmap from that file
		/// name.
		/// </summary>
		public override void FromXml(XmlNode node, MobileRobotEngine engine)
		{
			base.FromXml(node, engine);
			_fileName = node.SelectSingleNode("@file").InnerText;
			_resource = engine.GetBitmap(_fileName); 
		}

		/// <summary>
		/// Only the name and file name are written; the bitmap is loaded again from the file by
		/// FromXml.
		/// </summary>
		public override XmlNode ToXml(XmlDocument xmlDoc)
		{	
			XmlNode node;
			XmlAttribute attribute;

			node = xmlDoc.CreateElement("texture");
			
			attribute = node.Attributes.Append(xmlDoc.CreateAttribute("name"));
			attribute.Value = _name;

			attribute = node.Attributes.Append(xmlDoc.CreateAttribute("file"));
			attribute.Value = _fileName;

			return node;
		}

		public static implicit operator Bitmap(ResourceTexture resTexture)
		{
			return resTexture._resource;
		}

		public override string ToString()
		{
			return string.Format("Name={0} # file={1}", Name, FileName);
		}

	}

	public class ResourceModel : ResourceObject<string>, IResourceObject
	{

		private string _fileName;
		public string FileName { get { return _fileName; } set { _fileName = value; } }

		public ResourceModel() { }

		public ResourceModel(XmlNode node, MobileRobotEngine engine)
		{
			FromXml(node, engine);
		}

		public override void FromXml(XmlNode node, MobileRobotEngine engine)
		{
			base.FromXml(node, engine);
			_fileName = node.SelectSingleNode("@file").InnerText;
			// The model is kept as whatever string GetXModel returns for the file.
			_resource = engine.GetXModel(_fileName);
		}

		public override XmlNode ToXml(XmlDocument xmlDoc)
		{
			XmlNode node;
			XmlAttribute attribute;

			node = xmlDoc.CreateElement("model");
			
			attribute = node.Attributes.Append(xmlDoc.CreateAttribute("name"));
			attribute.Value = _name;

			attribute = node.Attributes.Append(xmlDoc.CreateAttribute("file"));
			attribute.Value = _fileName;

			return node;
		}

		/// <summary>
		/// Where a string is expected, a ResourceModel yields its loaded resource string, not its
		/// name or file name.
		/// </summary>
		public static implicit operator string(ResourceModel resModel)
		{
			return resModel._resource;
		}

		public override string ToString()
		{
			return string.Format("Name={0} # file={1}", Name, FileName);
		}

	}
}
