/*
 * Holds the ambient, diffuse and specular colours of a surface as three settable properties. No
 * value is checked, so any Color, including Color.Empty, is kept as given.
 */
using System.Drawing;

namespace MobileRobot.Core.Resources
{
    /// <summary>
    /// The colours of a surface
    /// </summary>
    public class Material
    {
        private Color _ambient;
        private Color _diffuse;
        private Color _specular;

        public Color Ambient
        {
            get { return _ambient; }
            set { _ambient = value; }
        }

        public Color Diffuse
        {
            get { return _diffuse; }
            set { _diffuse = value; }
        }

        public Color Specular
        {
            get { return _specular; }
            set { _specular = value; }
        }
    }
}
