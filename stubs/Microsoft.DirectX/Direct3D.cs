/*
 * Stand-in for Managed DirectX's Direct3D (Microsoft.DirectX.Direct3D), a Windows renderer that no
 * registry serves and these machines can't run. It holds only what the 3D controls call: a device
 * that can be created and keeps its render states, lights and transforms; vertex buffers whose
 * Lock returns an array of the vertex type; meshes, textures, fonts and sprites made from what they
 * are given (a mesh from a stream comes with no materials). Drawing and presenting do nothing; until
 * the device is disposed, its render window paints itself, on its own thread, with the colour the
 * device was last cleared to.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{
    #region Enumerations

    public enum DeviceType { Hardware, Reference }
    public enum CreateFlags { SoftwareVertexProcessing, HardwareVertexProcessing }
    public enum SwapEffect { Discard }
    public enum DepthFormat { D16, L16 }
    public enum PresentInterval { Immediate }
    public enum Format { Unknown }
    public enum MultiSampleType { None, TwoSamples }
    // The callers combine these flags, so each has a bit of its own
    [Flags] public enum ClearFlags { Target = 1, ZBuffer = 2 }
    public enum LightType { Directional }
    public enum Cull { None, CounterClockwise }
    public enum Blend { InvSourceColor, BlendFactor }
    public enum BlendOperation { Add }
    public enum FillMode { Point, WireFrame, Solid }
    public enum PrimitiveType { LineStrip, TriangleList }
    [Flags] public enum VertexFormats { Position = 1, Normal = 2, Texture1 = 4 }
    public enum Usage { None }
    public enum Pool { Managed }
    public enum LockFlags { None }
    public enum MeshFlags { SystemMemory }
    [Flags] public enum SpriteFlags { AlphaBlend = 1, SortTexture = 2 }

    #endregion

    public class PresentParameters
    {
        public bool Windowed;
        public SwapEffect SwapEffect;
        public bool EnableAutoDepthStencil;
        public DepthFormat AutoDepthStencilFormat;
        public int MultiSampleQuality;
        public PresentInterval PresentationInterval;
        public int BackBufferCount;
        public Format BackBufferFormat;
        public int BackBufferHeight;
        public int BackBufferWidth;
        public MultiSampleType MultiSample;
    }

    public struct Material
    {
        public Color Ambient;
        public Color Diffuse;
        public Color Specular;
    }

    public struct ExtendedMaterial
    {
        public Material Material3D;
        public string TextureFilename;
    }

    public class Light
    {
        public LightType Type;
        public Color Diffuse;
        public Color Ambient;
        public Vector3 Direction;
        public bool Enabled;
    }

    public class RenderStates
    {
        public Cull CullMode;
        public bool AlphaBlendEnable;
        public Blend SourceBlend;
        public Blend DestinationBlend;
        public Color BlendFactor;
        public BlendOperation BlendOperation;
        public FillMode FillMode = FillMode.Solid;
        public bool Lighting;
        public float PointSize;
        public bool ZBufferEnable;
        public Color Ambient;
    }

    public class Transforms
    {
        public Matrix World = Matrix.Identity;
        public Matrix View = Matrix.Identity;
        public Matrix Projection = Matrix.Identity;
    }

    public class AdapterDetails
    {
        public string Description
        {
            // A fixed text in this stub, whereas Managed DirectX reports the installed adapter's
            // driver description.
            get { return "DirectX stand-in (no rendering)"; }
        }
    }

    public class AdapterInformation
    {
        public AdapterDetails Information
        {
            get { return new AdapterDetails(); }
        }
    }

    public static class Manager
    {
        public static AdapterInformation[] Adapters
        {
            // This stub always reports exactly one adapter, whereas Managed DirectX lists the
            // adapters actually present.
            get { return new AdapterInformation[] { new AdapterInformation() }; }
        }
    }

    /// <summary>
    /// Base of the stand-in's disposable objects
    /// </summary>
    public class Resource : IDisposable
    {
        private bool _disposed;

        public bool Disposed
        {
            get { return _disposed; }
        }

        public virtual void Dispose()
        {
            _disposed = true;
        }
    }

    public class Device : Resource
    {
        private RenderStates _renderState = new RenderStates();
        private Transforms _transform = new Transforms();
        private Light[] _lights = new Light[8];
        private Control _renderWindow;
        private Color _clearColor = Color.Black;

        public event EventHandler Disposing;
        public event CancelEventHandler DeviceResizing;
        public event EventHandler DeviceReset;

        public RenderStates RenderState { get { return _renderState; } }
        public Transforms Transform { get { return _transform; } }
        public Light[] Lights { get { return _lights; } }
        public VertexFormats VertexFormat { get; set; }
        public Material Material { get; set; }

        /// <summary>
        /// This stub ignores the adapter, device type, flags and present parameters. It always
        /// succeeds and only hooks the window's Paint, whereas Managed DirectX creates a real
        /// device and throws when it cannot.
        /// </summary>
        public Device(int adapter, DeviceType deviceType, Control renderWindow, CreateFlags behaviorFlags, PresentParameters[] presentationParameters)
        {
            _renderWindow = renderWindow;
            _renderWindow.Paint += OnRenderWindowPaint;
            for (int i = 0; i < _lights.Length; i++) _lights[i] = new Light();
        }

        public override void Dispose()
        {
            if (Disposing != null) Disposing(this, EventArgs.Empty);
            _renderWindow.Paint -= OnRenderWindowPaint;
            base.Dispose();
        }

        private void OnRenderWindowPaint(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(_clearColor);
        }

        public void SetStreamSource(int streamNumber, VertexBuffer streamData, int offsetInBytes) { }
        public void SetTexture(int stage, Texture texture) { }
        public void DrawPrimitives(PrimitiveType primitiveType, int startVertex, int primitiveCount) { }
        /// <summary>
        /// This stub only stores the colour for the window's next paint. It clears no target or
        /// depth buffer and ignores the flags.
        /// </summary>
        public void Clear(ClearFlags flags, Color color, float zdepth, int stencil) { _clearColor = color; }
        public void BeginScene() { }
        public void EndScene() { }

        public void Present() { }
    }

    public class VertexBuffer : Resource
    {
        private Array _data;

        public VertexBuffer(Type typeVertexType, int numVerts, Device device, Usage usage, VertexFormats vertexFormat, Pool pool)
        {
            _data = Array.CreateInstance(typeVertexType, numVerts);
        }

        /// <summary>
        /// This stub ignores the offset and returns the buffer's own whole array of the vertex type
        /// given at creation.
        /// </summary>
        public Array Lock(int offsetToLock, LockFlags flags)
        {
            return _data;
        }

        public void Unlock() { }
    }

    public class Texture : Resource
    {
        private Bitmap _bitmap;

        public Texture(Bitmap bitmap)
        {
            _bitmap = bitmap;
        }
    }

    public static class TextureLoader
    {
        public static Texture FromStream(Device device, Stream stream)
        {
            return new Texture(new Bitmap(stream));
        }

        public static Texture FromFile(Device device, string srcFile)
        {
            return new Texture(new Bitmap(srcFile));
        }
    }

    public class Mesh : Resource
    {
        public static Mesh Sphere(Device device, float radius, int slices, int stacks)
        {
            return new Mesh();
        }

        public static Mesh TextFromFont(Device device, System.Drawing.Font font, string text, float deviation, float extrusion)
        {
            return new Mesh();
        }

        public static Mesh FromStream(Stream stream, MeshFlags options, Device device, out ExtendedMaterial[] materials)
        {
            materials = new ExtendedMaterial[0];
            return new Mesh();
        }

        public void DrawSubset(int attributeID) { }
    }

    public class Sprite : Resource
    {
        public Sprite(Device device) { }
        public void Begin(SpriteFlags flags) { }
        public void End() { }
    }

    public class Font : Resource
    {
        public Font(Device device, System.Drawing.Font font) { }
        /// <summary>
        /// This stub draws nothing and always returns 0, whereas Direct3DX returns the height of
        /// the drawn text.
        /// </summary>
        public int DrawText(Sprite sprite, string text, int x, int y, Color color) { return 0; }
    }

    public static class CustomVertex
    {
        public struct PositionNormalTextured
        {
            public float X, Y, Z;
            public float Nx, Ny, Nz;
            public float Tu, Tv;

            public PositionNormalTextured(float xvalue, float yvalue, float zvalue, float nxvalue, float nyvalue, float nzvalue, float u, float v)
            {
                X = xvalue; Y = yvalue; Z = zvalue;
                Nx = nxvalue; Ny = nyvalue; Nz = nzvalue;
                Tu = u; Tv = v;
            }
        }
    }
}
