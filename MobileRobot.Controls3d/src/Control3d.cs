/*
 * Base class for Direct3D scene objects extruded from a 2D polygon: the polygon's X and Y become
 * world X and Z, and height runs along Y. LoadObject copies the block's polygon and visibility,
 * plus the model's wall height, thickness and side division. It then builds one material, texture
 * and blend entry per submap and calls the subclass's InitVertexBuffer. That method builds a
 * triangle-list vertex list with CreateFace and CreateTriangle, calls LockSubSet after each group
 * to record it, and ends with CreateVertexBuffer. Draw renders each subset with the material,
 * texture and blend whose index matches the subset's position.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Direct3D = Microsoft.DirectX.Direct3D;
using Microsoft.DirectX;
using MobileRobot.LinearAlgebra;
using MobileRobot.Core;
using MobileRobot.Core.Resources;
using Point = MobileRobot.LinearAlgebra.Point;

namespace MobileRobot.Controls3d
{
    public abstract class Control3d:System.ComponentModel.Component
    {
        /// <summary>
        /// Subclasses build their geometry here, register each triangle group with LockSubSet, then
        /// call CreateVertexBuffer. LoadObject calls this last, after the per-submap lists are
        /// filled.
        /// </summary>
        public abstract void InitVertexBuffer();

        /// <summary>
        /// One contiguous run of triangles in the vertex buffer, drawn with a single material,
        /// texture and blend setting.
        /// </summary>
        public class SubSet
        {
            protected Direct3D.Material _material;
            protected Direct3D.Texture _texture;
            /// <summary>
            /// Gray level used as the blend factor in Draw; zero or less turns alpha blending off
            /// for the run.
            /// </summary>
            protected int _blend;
             
            public Direct3D.Texture Texture
            {
                get { return (_texture); }
                set {_texture=value;}
            }
            public Direct3D.Material Material
            {
                get { return (_material); }
                set { _material = value; }
            }
            public int Blend
            {
                get { return (_blend); }
                set { _blend = value; }
            }
            /// <summary>
            /// Index of the run's first vertex in the shared vertex buffer.
            /// </summary>
            int _startVertex;
            public int StartVertex
            {
                get { return (_startVertex); }
                set { _startVertex = value; }
            }
            /// <summary>
            /// Number of triangles in the run, three vertices each.
            /// </summary>
            int _primitiveCount;
            public int PrimitiveCount   
            {
                get { return (_primitiveCount); }
                set { _primitiveCount = value; }
            }
        }

        protected Direct3D.Device _device;
        /// <summary>
        /// Indexed like _subSets: entry i is applied to the i-th subset created by LockSubSet.
        /// </summary>
        protected List<Direct3D.Material> _materials;
        public List<Direct3D.Material> Materials
        {
            get { return (_materials); }
            set { _materials = value; }
        }
        /// <summary>
        /// Same indexing as _materials; a null entry leaves that subset untextured.
        /// </summary>
        protected List<Direct3D.Texture> _textures;
        public List<Direct3D.Texture> Textures
        {
            get { return (_textures); }
            set { _textures = value; }
        }
        protected Direct3D.VertexBuffer _vertexBuffer;
        protected Direct3D.VertexFormats _vertexFormats;
        /// <summary>
        /// Running vertex total at the end of the last recorded subset, used by LockSubSet as the
        /// start of the next one.
        /// </summary>
        protected int _numPoints;
        protected bool _visible;
        public bool Visible
        {
            get { return (_visible); }
            set { _visible = value; }
        }
        /// <summary>
        /// Per-subset blend factors filled by LoadObject; a subset past the end of this list gets
        /// blend 0.
        /// </summary>
        protected List<int> _blends;
        public List<int> Blends
        {
            get { return (_blends); }
        }
        /// <summary>
        /// Defaults to 0.5 until LoadObject replaces it with the model's wall height; it is the top
        /// Y of faces.
        /// </summary>
        protected float _height;
        public float Height
        {
            get { return (_height); }
            set { _height = value; }
        }
        protected float _width;
        /// <summary>
        /// Division length that subclasses pass to Polygon.SeparateLongSides.
        /// </summary>
        protected float _separateLongSides;
        protected List<SubSet> _subSets;
        protected Polygon _polygon;
        public Polygon Polygon
        {
            get { return (_polygon); }
            set { _polygon = value; }
        }

        public Control3d(Direct3D.Device device)
            : base()
        {
            _device = device;
            _visible = true;
            _blends = new List<int>();
            _height = 0.5f;
            _textures = new List<Direct3D.Texture>();
            _materials = new List<Direct3D.Material>();
            _subSets = new List<SubSet>();
        }
        /// <summary>
        /// Records the vertices added since the previous call as a new subset. subSetCount is the
        /// running total, not the group size: with 24 vertices after the first group and 36 after
        /// the second, the subsets are start 0 with 8 triangles, then start 24 with 4. With no
        /// subset yet the count restarts at 0, so a subclass that clears _subSets rebuilds from
        /// vertex 0. Material, texture and blend are chosen by the new subset's index; a missing
        /// entry leaves the default material, a null texture or blend 0.
        /// </summary>
        protected void LockSubSet(int subSetCount)
        {
            SubSet s = new SubSet();
            if (_subSets.Count == 0) _numPoints = 0;
            s.StartVertex = _numPoints;
            s.PrimitiveCount = (subSetCount - _numPoints) / 3;
            if (_subSets.Count < _materials.Count)
                s.Material = _materials[_subSets.Count];
            if (_subSets.Count < _textures.Count)
                s.Texture = _textures[_subSets.Count];
            if (_subSets.Count < _blends.Count)
                s.Blend = _blends[_subSets.Count];
            _subSets.Add(s);
            _numPoints = subSetCount;
        }
        /// <summary>
        /// Counter-clockwise triangles are culled, so the vertex order used in CreateFace and
        /// CreateTriangle decides which side of each face shows. Format and stream source are set
        /// on every Draw because other drawing on the device in between can change them.
        /// </summary>
        protected void SetRenderState()
        {
            _device.RenderState.CullMode = Direct3D.Cull.CounterClockwise;
            _device.VertexFormat = _vertexFormats;
            _device.SetStreamSource(0, _vertexBuffer, 0);
        }
        public virtual void Draw()
        {
            if (!_visible) return;
            SetRenderState();
            foreach (SubSet s in _subSets)
            {
                // A positive blend mixes the run with what is already drawn: source color times
                // the gray factor, plus destination times one minus the source color.
                // Color.FromArgb rejects values outside 0 to 255.
                if (s.Blend > 0)
                {
                    _device.RenderState.AlphaBlendEnable = true;
                    _device.RenderState.SourceBlend = Direct3D.Blend.BlendFactor;
                    _device.RenderState.DestinationBlend = Direct3D.Blend.InvSourceColor;
                    _device.RenderState.BlendFactor = Color.FromArgb(s.Blend, s.Blend, s.Blend);
                    _device.RenderState.BlendOperation = Direct3D.BlendOperation.Add;
                }
                else
                    _device.RenderState.AlphaBlendEnable = false;
                
                _device.Material = s.Material;
                // Textures are bound only in solid fill mode.
                if (_device.RenderState.FillMode== Direct3D.FillMode.Solid)
                    _device.SetTexture(0, s.Texture);
                _device.DrawPrimitives(Direct3D.PrimitiveType.TriangleList,
                    s.StartVertex, s.PrimitiveCount);
            }
        }

        /// <summary>
        /// Builds a vertical rectangle over the edge pA to pB, from Y 0 to _height, as two
        /// triangles of six vertices. The normal is the cross product of the edge and a downward
        /// vector, which reduces to (dz, 0, -dx) normalized; for pA (0,0) and pB (1,0) it is
        /// (0,0,-1). Swapping pA and pB reverses both the winding and the normal, so the other side
        /// shows. U runs 0 to 1 along the edge and V 0 to 1 from bottom to top. A zero-length edge
        /// or zero height makes the cross product zero before normalizing.
        /// </summary>
        protected List<Direct3D.CustomVertex.PositionNormalTextured> CreateFace(
            Point pA, Point pB)
        {
            List<Direct3D.CustomVertex.PositionNormalTextured> verticesList =
                new List<Direct3D.CustomVertex.PositionNormalTextured>();
            
            float height = _height;
            Vector3 v = new Vector3(pB.FloatX - pA.FloatX, 0.0f, pB.FloatY - pA.FloatY);
            Vector3 f = new Vector3(0, -height, 0);
            Vector3 n = Vector3.Cross(v, f);
            n.Normalize();
            verticesList.Add(new Direct3D.CustomVertex.PositionNormalTextured(
                pA.FloatX, 0.0f, pA.FloatY, n.X, n.Y, n.Z, 0.0f, 0.0f));
            verticesList.Add(new Direct3D.CustomVertex.PositionNormalTextured(
                pA.FloatX, height, pA.FloatY, n.X, n.Y, n.Z, 0.0f, 1.0f));
            verticesList.Add(new Direct3D.CustomVertex.PositionNormalTextured(
                pB.FloatX, 0.0f, pB.FloatY, n.X, n.Y, n.Z, 1.0f, 0.0f));
            verticesList.Add(new Direct3D.CustomVertex.PositionNormalTextured(
                pB.FloatX, 0.0f, pB.FloatY, n.X, n.Y, n.Z, 1.0f, 0.0f));
            verticesList.Add(new Direct3D.CustomVertex.PositionNormalTextured(
                pA.FloatX, height, pA.FloatY, n.X, n.Y, n.Z, 0.0f, 1.0f));
            verticesList.Add(new Direct3D.CustomVertex.PositionNormalTextured(
                pB.FloatX, height, pB.FloatY, n.X, n.Y, n.Z, 1.0f, 1.0f));
            return (verticesList);
        }
        /// <summary>
        /// Builds one horizontal triangle at height h. With top set, the order is A, B, C with
        /// normal +Y; otherwise it is C, B, A with normal -Y, so under counter-clockwise culling
        /// the two versions show from opposite sides. Texture coordinates are the fixed corners
        /// (0,0), (1,1), (1,0), whatever the points' positions.
        /// </summary>
        protected List<Direct3D.CustomVertex.PositionNormalTextured> CreateTriangle(
            Point pA, Point pB, Point pC, bool top,float h)
        {
            List<Direct3D.CustomVertex.PositionNormalTextured> verticesList = 
                new List<Direct3D.CustomVertex.PositionNormalTextured>();
            if (top)
            {
                verticesList.Add(new Direct3D.CustomVertex.PositionNormalTextured(
                    pA.FloatX, h, pA.FloatY, 0.0f, 1.0f, 0.0f, 0.0f, 0.0f));
                verticesList.Add(new Direct3D.CustomVertex.PositionNormalTextured(
                    pB.FloatX, h, pB.FloatY, 0.0f, 1.0f, 0.0f, 1.0f, 1.0f));
                verticesList.Add(new Direct3D.CustomVertex.PositionNormalTextured(
                    pC.FloatX, h, pC.FloatY, 0.0f, 1.0f, 0.0f, 1.0f, 0.0f));
            }
            else
            {
                verticesList.Add(new Direct3D.CustomVertex.PositionNormalTextured(
                    pC.FloatX, h, pC.FloatY, 0.0f, -1.0f, 0.0f, 0.0f, 0.0f));
                verticesList.Add(new Direct3D.CustomVertex.PositionNormalTextured(
                    pB.FloatX, h, pB.FloatY, 0.0f, -1.0f, 0.0f, 1.0f, 1.0f));
                verticesList.Add(new Direct3D.CustomVertex.PositionNormalTextured(
                    pA.FloatX, h, pA.FloatY, 0.0f, -1.0f, 0.0f, 1.0f, 0.0f));
            }   
            return (verticesList);
        }
        /// <summary>
        /// Does nothing without a usable device, leaving the previous buffer and format in place.
        /// Otherwise the old buffer is released and a managed one sized exactly to the list is
        /// filled.
        /// </summary>
        protected void CreateVertexBuffer(List<Direct3D.CustomVertex.PositionNormalTextured> verticesList)
        {
            if (_device == null || _device.Disposed) return;

            _vertexFormats = 
                Direct3D.VertexFormats.Normal | 
                Direct3D.VertexFormats.Position |
                Direct3D.VertexFormats.Texture1;
            
            if (_vertexBuffer != null && !_vertexBuffer.Disposed)
                _vertexBuffer.Dispose();

            _vertexBuffer = new Direct3D.VertexBuffer(
                typeof(Direct3D.CustomVertex.PositionNormalTextured),
                verticesList.Count,
                _device,
                Direct3D.Usage.None,
                _vertexFormats,
                Direct3D.Pool.Managed);

            try
            {
                // Lock exposes the buffer as a vertex array to copy into; the finally block
                // unlocks it even if the copy throws.
                Direct3D.CustomVertex.PositionNormalTextured[] a =
                (Direct3D.CustomVertex.PositionNormalTextured[])
                    _vertexBuffer.Lock(0, Microsoft.DirectX.Direct3D.LockFlags.None);
                verticesList.CopyTo(a);
            }
            finally
            {
                _vertexBuffer.Unlock();
            }
        }

        /// <summary>
        /// Robot3d overrides this. Each submap adds one entry to _materials and one to _textures: a
        /// failed lookup or load adds a default material or a null texture, so the indexes stay
        /// aligned with the subsets.
        /// </summary>
        public virtual void LoadObject(MobileRobotEngine engine, Core.World.Block block)
        {
            _polygon = block.Polygon;
            _visible = block.Visible;
            _height = (float)engine.Model.Wall.WallHeight;
            _width = (float)engine.Model.Wall.WallThickness;
            _separateLongSides = (float)engine.Model.Wall.DxDivision;

            foreach (Core.World.Mapping.SubMap sm in block.Mapping.SubMapList)
            {
                try
                {
                    ResourceMaterial mat = engine.Resources.Materials[sm.MaterialName];
                    Direct3D.Material mat3d = new Microsoft.DirectX.Direct3D.Material();
                    mat3d.Ambient = mat.Ambient;
                    mat3d.Diffuse = mat.Diffuse;
                    mat3d.Specular = mat.Specular;
                    _materials.Add(mat3d);
                }
                catch { _materials.Add(new Microsoft.DirectX.Direct3D.Material()); }

                try
                {
                    ResourceTexture texture = engine.Resources.Textures[sm.TextureName];
                    Bitmap bmp = engine.GetBitmap(texture.FileName);
                    System.IO.MemoryStream stream = new System.IO.MemoryStream();
                    // The bitmap is re-encoded as BMP in memory so TextureLoader can read it from
                    // a stream.
                    bmp.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
                    stream.Seek(0, System.IO.SeekOrigin.Begin);
                    Direct3D.Texture tex = Direct3D.TextureLoader.FromStream(_device, stream);
                    _textures.Add(tex);
                }
                catch { _textures.Add(null); }
                try
                {
                    _blends.Add(sm.Blend);
                }
                catch { }
            }
            // Called last so the subclass sees the loaded polygon, dimensions and per-submap
            // lists.
            InitVertexBuffer();
        }
    }
}
