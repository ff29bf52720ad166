/*
 * Draws a robot as two parts sharing one pose: a prism extruded from the block's polygon, and a
 * mesh model read from a resource. InitVertexBuffer turns the polygon into side faces and a top
 * cap. Transform sets the pose used by both parts. SetModelScale, SetModelOffset and
 * SetModelRotation place the mesh relative to that pose. All four must be called before Draw,
 * since unset matrices are all zeros. LoadObject runs the base loading, then parses the mesh with
 * its materials and textures.
 */
using System;
using System.Collections.Generic;
using Direct3D = Microsoft.DirectX.Direct3D;
using MobileRobot.LinearAlgebra;
using Microsoft.DirectX;
using MobileRobot.Core;
using MobileRobot.Core.World;

namespace MobileRobot.Controls3d
{
    public class Robot3d:Control3d
    {
        private Direct3D.Mesh _mesh;
        private Direct3D.Texture[] _meshTextures;
        private Direct3D.Material[] _meshMaterials;

        private Matrix _meshTranslation;
        private Matrix _meshRotation;
        private Matrix _meshModelScale;
        private Matrix _meshModelRotation;
        private Matrix _meshModelTranslation;

        public Robot3d(Direct3D.Device device)
            : base(device)
        {
        }
        public override void InitVertexBuffer()
        {
            List<Direct3D.CustomVertex.PositionNormalTextured> verticesList =
                new List<Direct3D.CustomVertex.PositionNormalTextured>();
            // Clearing lets LockSubSet restart at vertex 0 on a rebuild. Subset 0 holds the side
            // faces and subset 1 the top, styled by submaps 0 and 1.
            _subSets.Clear();

            Polygon envPolygon = Polygon.SeparateLongSides( _polygon, _separateLongSides);

            foreach (Segment s in envPolygon.Sides)
                verticesList.AddRange(CreateFace(s.PointA, s.PointB));
            
            LockSubSet(verticesList.Count);

            // The top is a fan from each side to the polygon's center at _height; it covers the
            // polygon only when the center sees every side.
            foreach (Segment s in envPolygon.Sides)
                verticesList.AddRange(CreateTriangle(s.PointB, s.PointA, envPolygon.Center, true, _height));
            
            LockSubSet(verticesList.Count);

            CreateVertexBuffer(verticesList);
        }
        /// <summary>
        /// Matrix.Multiply applies its left operand first, so the prism is turned about Y and then
        /// moved to the robot's position.
        /// </summary>
        public override void Draw()
        {
            Matrix offset = Matrix.Identity;
            offset = Matrix.Multiply(offset, _meshRotation);
            offset = Matrix.Multiply(offset, _meshTranslation);
            _device.Transform.World = offset;
            
            base.Draw();
            
            // The mesh is scaled, rotated and offset in its own frame first, then given the same
            // rotation and translation as the prism.
            offset = Matrix.Identity;
            offset = Matrix.Multiply(offset, _meshModelScale);
            offset = Matrix.Multiply(offset, _meshModelRotation);
            offset = Matrix.Multiply(offset, _meshModelTranslation);
            offset = Matrix.Multiply(offset, _meshRotation);
            offset = Matrix.Multiply(offset, _meshTranslation);
            _device.Transform.World = offset;
                        
            // DrawSubset(i) draws the mesh faces tagged with material i; material and texture are
            // applied only in solid fill mode.
            for (int i = 0; _meshMaterials != null && i < _meshMaterials.Length; i++)
            {
                if (_device.RenderState.FillMode== Direct3D.FillMode.Solid)
                {
                    _device.Material = _meshMaterials[i];
                    _device.SetTexture(0, _meshTextures[i]);
                }
                _mesh.DrawSubset(i);
            }
        }
        public override void LoadObject(MobileRobotEngine engine, Block block)
        {
            // Returns without loading anything, base data included, when the device is missing or
            // disposed.
            if (_device == null || _device.Disposed) return;
            
            base.LoadObject(engine, block);
            // The block must be a Robot, because its XModel names the model resource.
            Robot robot=block as Robot;

            //load mesh
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            System.IO.StreamWriter writer = new System.IO.StreamWriter(stream);
            // The model resource is a string; it is written to memory so Mesh.FromStream can parse
            // it.
            writer.Write((string)engine.Resources.Models[robot.XModel.ModelName]);
            writer.Flush();
            stream.Seek(0, System.IO.SeekOrigin.Begin);

            Direct3D.ExtendedMaterial[] materials = null;
            _mesh = Direct3D.Mesh.FromStream(stream, Direct3D.MeshFlags.SystemMemory,
                _device, out materials);

            if (materials != null)
            {
                _meshTextures = new Direct3D.Texture[materials.Length];
                _meshMaterials = new Direct3D.Material[materials.Length];
                
                for (int i = 0; i < materials.Length; i++)
                {
                    _meshMaterials[i] = materials[i].Material3D;
                    // Ambient is set to the diffuse color so ambient light tints the mesh in its
                    // own color.
                    _meshMaterials[i].Ambient = _meshMaterials[i].Diffuse;

                    try
                    {
                        // TextureFilename is opened as a file path; a texture that fails to load
                        // leaves a null entry, and that subset is drawn untextured.
                        if (materials[i].TextureFilename != null)
                            _meshTextures[i] = Direct3D.TextureLoader.FromFile(_device, materials[i].TextureFilename);
                    }
                    catch { }
                }
            }
        }
        /// <summary>
        /// The plane position (x, y) maps to world X and Z, and angle turns about the vertical Y
        /// axis in radians.
        /// </summary>
        public void Transform(double x, double y, double angle)
        {
            _meshRotation = Matrix.RotationY((float)angle);
            _meshTranslation = Matrix.Translation((float)x, 0, (float)y);
        }
        public void SetModelScale(double x,double y, double z)
        {
            _meshModelScale = Matrix.Scaling((float)x, (float)y, (float)z);
        }
        public void SetModelOffset(double x, double y, double z)
        {
            _meshModelTranslation = Matrix.Translation((float)x, (float)y, (float)z);
        }
        public void SetModelRotation(double x, double y, double z)
        {
            // Rotations are applied in X, Y, Z order.
            _meshModelRotation = Matrix.Identity;
            _meshModelRotation = Matrix.Multiply(_meshModelRotation, Matrix.RotationX((float)x));
            _meshModelRotation = Matrix.Multiply(_meshModelRotation, Matrix.RotationY((float)y));
            _meshModelRotation = Matrix.Multiply(_meshModelRotation, Matrix.RotationZ((float)z));
        }
    }
}
