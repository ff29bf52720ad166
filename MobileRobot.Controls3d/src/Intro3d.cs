/*
 * Draws a splash scene: a sphere of radius 10 rendered as 2-pixel points, and a 3D text mesh that
 * orbits the Y axis once every 50000 ms of Environment.TickCount. Both meshes are built once in
 * the constructor and released in Dispose. Draw leaves the fill mode, material and world transform
 * changed for whatever draws next.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
namespace MobileRobot.Controls3d
{
    /// <summary> Class to show the text & other items into 3d </summary>
    public class Intro3d : Component
    {
        #region Fields

        private Device _device;
        private Mesh _sphere;
        private Mesh _mesh3DText;
        private Material _sphereMaterial;
        #endregion

        #region Constructor

        public Intro3d(Device device)
        {
            _device = device;

            _sphere = Mesh.Sphere(_device, 10.0f, 24, 24);
            _sphereMaterial = new Material();
            _sphereMaterial.Ambient = Color.Red;
            _sphereMaterial.Diffuse = Color.White;
            _sphereMaterial.Specular = Color.Blue;

            //-- 3d Text test
            System.Drawing.Font gdiFont = new System.Drawing.Font(FontFamily.GenericSansSerif, 10.0f);
            _mesh3DText = Mesh.TextFromFont(_device, gdiFont, "Mobile robot studio", 0.0005f, 0.2f);
            // The GDI font is only needed while the text mesh is extruded, so it is released right
            // away.
            gdiFont.Dispose();
        }
        #endregion

        public void Draw()
        {
            _device.RenderState.PointSize = 2;
            _device.RenderState.FillMode = FillMode.Point;
            _device.Material = _sphereMaterial;
            _sphere.DrawSubset(0);

            _device.RenderState.FillMode = FillMode.Solid;
            // One full turn per 50000 ms. At TickCount 12500 the angle is π/2.
            double angle = (Environment.TickCount * (2 * Math.PI)) / 50000;

            Matrix matrix = Matrix.RotationY(-(float)angle);
            // Translation is first in the product, so the text is moved to (-3.5, -3, 6) and then
            // swung around the Y axis. It orbits rather than spinning in place.
            matrix = Matrix.Multiply(Matrix.Translation(-3.5f, -3, 6), matrix);
            _device.Transform.World = Matrix.Multiply(Matrix.Identity, matrix);
            _mesh3DText.DrawSubset(0);
        }

        protected override void Dispose(bool disposing)
        {
            // Any error while releasing the meshes is ignored.
            try
            {
                _sphere.Dispose();
                _mesh3DText.Dispose();
            }
            catch { }
        }
    }
}
