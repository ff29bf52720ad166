/*
 * Hosts a Direct3D device inside a WinForms control and renders Control3d objects, a HUD, an intro
 * and a test polyline. OnCreateControl prepares the object list and camera state, Reset builds the
 * device and its helpers, and setting EnableRender starts a lowest-priority thread that calls
 * Render in a loop. Mouse handlers turn drags into rotation, translation or zoom offsets, which
 * SetupMatrices folds into the view matrix each frame. Render sets up matrices, lights and fill
 * mode, then draws and presents under a lock on the control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace MobileRobot.Controls3d
{
    /// <summary> Class allowing the use of DirectX </summary>
    public class Viewport3d: ContainerControl
    {
        #region Fields

        /// <summary> Event raised when transforming the world </summary>
        public event EventHandler TransformWorld;

        /// <summary>
        /// Rebuilt on every device creation attempt.
        /// </summary>
        private PresentParameters _presentParameters;
        private Device _device;
        /// <summary>
        /// The render loop thread. It is aborted before a new one starts, on Reset, and when the
        /// device is disposed.
        /// </summary>
        private Thread _thread;

        /// <summary>
        /// _hud, _intro and _tree3d stay null until InitializeDevice succeeds.
        /// </summary>
        private Info3d _hud;
        private Intro3d _intro;
        private Tree3d _tree3d;

        private bool _showHud;
        private bool _showIntro;
        private bool _enableRender;
        /// <summary>
        /// Read at the start of each Render to choose wireframe or solid fill.
        /// </summary>
        private bool _wireStyle;
        
        /// <summary>
        /// Camera pull-back used by SetupMatrices. Set to 0 in OnCreateControl.
        /// </summary>
        private double _zoomFactor;

        /// <summary>
        /// Shapes drawn each frame in list order. Created in OnCreateControl and cleared by Reset.
        /// </summary>
        private List<Control3d> _objects;

        /// <summary>
        /// Drag mode flags. Mouse down sets one per pressed button and mouse up clears all of them.
        /// </summary>
        private bool _worldRotation = false;
        private bool _worldTranslation = false;
        private bool _worldZoom = false;
        private bool _worldManual = true;
        /// <summary>
        /// _worldAngle and _worldPos hold the live values during a drag. The matching Last fields
        /// hold the values committed when a drag ends, and the next drag starts from those.
        /// </summary>
        private Vector3 _worldAngle;
        private Vector3 _worldAngleLast;
        private Vector3 _worldPos;
        private Vector3 _worldPosLast;
        /// <summary>
        /// Mouse position where the current drag started.
        /// </summary>
        private PointF _worldPoint;
        #endregion

        #region Properties

        /// <summary> Enables the manual transformation of the world with the mouse </summary>
        [DefaultValue(true)]
        public bool EnableWorldManual
        {
            get { return _worldManual; }
            set
            {
                _worldManual = value;

                // When a device exists, this also makes the control visible exactly when the
                // device is not disposed.
                if (_device != null) Visible = !Device.Disposed;
            }
        }

        /// <summary> Indicates to enable the overlay information </summary>
        [DefaultValue(true)]
        public bool ShowHud
        {
            get { return _showHud; }
            set { _showHud = value; }
        }

        /// <summary> Enables the 3d intro </summary>
        [DefaultValue(true)]
        public bool ShowIntro
        {
            get { return _showIntro; }
            set { _showIntro = value; }
        }

        /// <summary> Indicates to draw in wireframe, not solid </summary>
        [DefaultValue(false)]
        public bool WireStyle
        {
            get { return _wireStyle; }
            set { _wireStyle = value; }
        }

        /// <summary> Return the shapes drawn </summary>
        public List<Control3d> Objects
        {
            get { return _objects; }
            set { _objects = value; }
        }

        /// <summary> Gets/sets the factor for the camera </summary>
        public double ZoomFactor
        {
            get { return _zoomFactor; }
            set { _zoomFactor = value; }
        }

        /// <summary> Get the 3d tree </summary>
        public Tree3d Tree3D
        {
            get { return _tree3d; }
        }

        /// <summary> Get the device </summary>
        public Device Device
        {
            get { return _device; }
        }

        /// <summary> Starts the thread </summary>
        [DefaultValue(false)]
        public bool EnableRender
        {
            get { return _enableRender; }
            set
            {
                _enableRender = value;

                // Any running render thread is aborted first. Turning rendering off stops the
                // loop, and turning it on again does not leave two loops from this setter.
                if ((_thread != null) && (_thread.IsAlive)) _thread.Abort();
                if (_enableRender)
                {
                    _thread = new Thread(OnRender);
                    // Lowest priority lets other threads, such as the UI thread, run ahead of the
                    // endless render loop.
                    _thread.Priority = ThreadPriority.Lowest;
                    _thread.Start();
                }
            }
        }

        /// <summary> Text in the left - top corner </summary>
        public List<String> Lines
        {
            // Returns the HUD's own list, so edits show on the next drawn frame.
            get { return _hud.Lines; }
        }

        /// <summary> Color of the left - top text </summary>
        public Color LinesColor
        {
            // Before a device exists there is no HUD, so the getter returns Color.Empty and the
            // setter drops the value.
            get { return (_hud == null) ? Color.Empty : _hud.LinesColor; }
            set { if (_hud != null) _hud.LinesColor = value; }
        }

        /// <summary> Indicates to show the text in the left - upper corner </summary>
        public bool LinesShow
        {
            // Reports false and ignores writes until the HUD exists.
            get { return (_hud != null) && _hud.LinesShow; }
            set { if (_hud != null) _hud.LinesShow = value; }
        }
        #endregion

        #region Mouse events

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            // Zeroes both the live and committed transforms, returning the camera to its starting
            // pose.
            _worldAngle = new Vector3();
            _worldAngleLast = new Vector3();
            _worldPos = new Vector3();
            _worldPosLast = new Vector3();

            if (TransformWorld != null) TransformWorld(this, EventArgs.Empty);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Left button rotates, middle translates and right zooms. The flag stays set until
            // mouse up.
            if (e.Button == MouseButtons.Left) _worldRotation = true;
            if (e.Button == MouseButtons.Middle) _worldTranslation = true;
            if (e.Button == MouseButtons.Right) _worldZoom = true;

            // Drag offsets are measured from this point.
            _worldPoint = e.Location;

            if (TransformWorld != null) TransformWorld(this, EventArgs.Empty);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // Offsets are start minus current, so dragging right or down gives a negative x or y.
            float x = _worldPoint.X - e.X, y = _worldPoint.Y - e.Y;

            // Commits the drag into the Last values with the same formulas as OnMouseMove, so the
            // final live pose and the committed pose agree.
            if (_worldRotation)
            {
                _worldAngleLast.X = y / 100 + _worldAngleLast.X;
                _worldAngleLast.Y = x / 100 + _worldAngleLast.Y;
            }
            if (_worldTranslation)
            {
                _worldPosLast.X = -x / 100 + _worldPosLast.X;
                _worldPosLast.Y = y / 100 + _worldPosLast.Y;
            }
            if (_worldZoom)
            {
                _worldPosLast.X = -x / 100 + _worldPosLast.X;
                _worldPosLast.Y = -y / 200 + _worldPosLast.Y;
                // Zoom mostly moves along Z. Dragging up 100 pixels (y = 100) adds 1 to Z and
                // takes 0.5 from Y.
                _worldPosLast.Z = y / 100 + _worldPosLast.Z;
            }

            _worldPoint = e.Location;
            // Clearing all flags ends the drag, so later moves with no button held change nothing.
            _worldRotation = _worldTranslation = _worldZoom = false;

            if (TransformWorld != null) TransformWorld(this, EventArgs.Empty);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            float x = _worldPoint.X - e.X, y = _worldPoint.Y - e.Y;

            if (_worldRotation)
            {
                // 100 pixels of drag equal 1 radian. Dragging 50 pixels right gives x = -50,
                // turning the Y angle by -0.5 from its committed value.
                _worldAngle.X = y / 100 + _worldAngleLast.X;
                _worldAngle.Y = x / 100 + _worldAngleLast.Y;
            }
            if (_worldTranslation)
            {
                // X is negated so the scene moves the same way as the cursor horizontally. Y
                // already matches, because screen Y grows downward and y is start minus current.
                _worldPos.X = -x / 100 + _worldPosLast.X;
                _worldPos.Y = y / 100 + _worldPosLast.Y;
            }
            if (_worldZoom)
            {
                _worldPos.X = -x / 100 + _worldPosLast.X;
                _worldPos.Y = -y / 200 + _worldPosLast.Y;
                _worldPos.Z = y / 100 + _worldPosLast.Z;
            }

            // Raised on every move, whether or not a drag is active.
            if (TransformWorld != null) TransformWorld(this, EventArgs.Empty);
        }
        #endregion

        #region Paint events

        /// <summary> We want to show something in the gui even if we are not loaded yet </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Only the designer gets a placeholder. At run time no background is painted.
            if (DesignMode)
            {
                e.Graphics.FillRectangle(Brushes.Black, ClientRectangle);
                e.Graphics.DrawString("Control3D (DirectX Window)", Font, Brushes.Yellow, 5, 5);
            }
        }
        #endregion

        #region Thread

        public void OnRender()
        {
            // Loops until the control's handle is gone or the device is missing or disposed. With
            // the 5 ms sleep inside Render, each pass waits at least 7 ms, capping the loop at
            // roughly 140 frames per second.
            while (Created)
            {
                Render();

                Thread.Sleep(2);

                if ((_device == null) || (_device.Disposed)) break;
            }
        }
        #endregion

        #region Load & Unload events

        /// <summary> On load event, called automatically by the framework (C#) </summary>
        protected override void OnCreateControl()
        {
            // Designer instances skip all runtime setup, so _objects stays null there.
            if (DesignMode) return;

            _objects = new List<Control3d>();
            
            Cursor = Cursors.Hand;

            // The camera starts unrotated and untranslated.
            _worldAngle = new Vector3();
            _worldAngleLast = new Vector3();
            _worldPos = new Vector3();
            _worldPosLast = new Vector3();

            _zoomFactor = 0.0;
        }

        /// <summary> Resets the device </summary>
        public void Reset()
        {
            if (DesignMode) return;

            // Written to the field, not the property, so no thread is started here. EnableRender
            // must be set again to resume drawing.
            _enableRender = false;

            // Objects are cleared, so callers have to add their shapes again after a reset.
            if (_objects != null) _objects.Clear();
            if ((_thread != null) && (_thread.IsAlive)) _thread.Abort();

            try
            {
                // Errors while disposing are ignored so the rebuild still runs.
                if ((_device != null) && (!_device.Disposed)) _device.Dispose();
            }
            catch { }

            // Pauses 200 ms between disposing the old device and creating the new one.
            Thread.Sleep(200);

            InitializeDevice();
        }
        #endregion

        #region D3D Prototypes

        private void InitializePresentParameters(bool simple)
        {
            _presentParameters = new PresentParameters();

            // The simple form is windowed with a discard swap and a 16-bit depth buffer, with
            // everything else at defaults. The other form sizes two back buffers to the control,
            // presents immediately and asks for an L16 depth format.
            if (simple)
            {
                _presentParameters.Windowed = true;
                _presentParameters.SwapEffect = SwapEffect.Discard;
                _presentParameters.EnableAutoDepthStencil = true;
                _presentParameters.AutoDepthStencilFormat = DepthFormat.D16;
            }
            else
            {
                _presentParameters.Windowed = true;
                _presentParameters.SwapEffect = SwapEffect.Discard;
                _presentParameters.MultiSampleQuality = 0;
                _presentParameters.PresentationInterval = PresentInterval.Immediate;
                _presentParameters.BackBufferCount = 2;
                _presentParameters.BackBufferFormat = Format.Unknown;
                _presentParameters.BackBufferHeight = Height;
                _presentParameters.BackBufferWidth = Width;
                _presentParameters.EnableAutoDepthStencil = true;
                _presentParameters.AutoDepthStencilFormat = DepthFormat.L16;
            }
        }

        private int CreateDevice(bool simple)
        {
            // Parameters are always built in the simple form. The simple argument here only
            // decides whether two-sample multisampling is requested on the first attempt.
            InitializePresentParameters(true);

            int mode = 0;

            //-- Hardware, HardwareVertexProcessing --------------
            try
            {
                // Each attempt throws on failure and the error is swallowed. The next attempt runs
                // only while _device is still null, and only a successful attempt sets mode.
                if (!simple) _presentParameters.MultiSample = MultiSampleType.TwoSamples;
                PresentParameters[] presents = new PresentParameters[1] { _presentParameters };
                _device = new Device(0, DeviceType.Hardware, this, CreateFlags.HardwareVertexProcessing, presents);
                mode = 1;
                Debug.WriteLine("Hardware, HardwareVertexProcessing");
            }
            catch
            {
            }

            //-- Hardware, SoftwareVertexProcessing --------------
            if (_device == null)
            {
                try
                {
                    if (!simple) _presentParameters.MultiSample = MultiSampleType.None;
                    PresentParameters[] presents = new PresentParameters[1] { _presentParameters };
                    _device = new Device(0, DeviceType.Hardware, this, CreateFlags.SoftwareVertexProcessing, presents);
                    mode = 2;
                    Debug.WriteLine("Hardware, SoftwareVertexProcessing");
                }
                catch
                {
                }
            }

            //-- Reference, SoftwareVertexProcessing --------------
            if (_device == null)
            {
                try
                {
                    if (!simple) _presentParameters.MultiSample = MultiSampleType.None;
                    PresentParameters[] presents = new PresentParameters[1] { _presentParameters };
                    // The reference device rasterizes in software and is tried last.
                    _device = new Device(0, DeviceType.Reference, this, CreateFlags.SoftwareVertexProcessing, presents);
                    mode = 3;
                    Debug.WriteLine("Reference, SoftwareVertexProcessing");
                }
                catch
                {
                }
            }

            return mode;//0=> none, 1=> Hardware, HardwareVertexProcessing, 2=> Hardware, SoftwareVertexProcessing ,3=> Reference, SoftwareVertexProcessing
        }

        private void InitializeDevice()
        {
            // Retries once. If both calls fail, the method returns before any handlers, lights,
            // HUD, intro or tree are set up.
            int mode = CreateDevice(true);

            if (mode == 0) mode = CreateDevice(true);
            if (mode == 0) return;

            // Disposing stops the render thread, resizing is refused, and a device reset triggers
            // a full Reset.
            _device.Disposing += new EventHandler(_device_Disposing);
            _device.DeviceResizing += new System.ComponentModel.CancelEventHandler(_device_DeviceResizing);
            _device.DeviceReset += new EventHandler(_device_DeviceReset);

            _device.RenderState.Lighting = true;
            // Culling is off so faces show from both sides whatever their winding.
            _device.RenderState.CullMode = Cull.None;
            _device.RenderState.PointSize = 4;
            //-- Has to be set for Depth buffer activation
            _device.RenderState.ZBufferEnable = true;

            //-- Sets up a light (to be viewed at night ;)
            SetupLights();

            //-- Create a overlay
            _hud = new Info3d(_device, _presentParameters, mode);
            // The HUD, intro and tree are created with this device, so every Reset builds new
            // ones.
            _intro = new Intro3d(_device);

            //-- Create a 3d tree as test
            _tree3d = new Tree3d(_device);

            //-- Add a generic material
            Material material = new Material();
            // The tree gets a single red ambient and diffuse material.
            material.Ambient = material.Diffuse = Color.Red;
            _tree3d.Materials.Add(material);
        }

        private void _device_DeviceReset(object sender, EventArgs e)
        {
            // A device reset rebuilds everything, including clearing Objects.
            Reset();
        }

        private void _device_Disposing(object sender, EventArgs e)
        {
            //-- Kill the render thread (if any)
            if ((_thread != null) && (_thread.IsAlive)) _thread.Abort();
            // Nulling the field means later EnableRender and Reset calls find no thread to abort.
            _thread = null;
        }

        /// <summary>
        /// Every resize request from the device is cancelled.
        /// </summary>
        private void _device_DeviceResizing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //-- Cannot resize the Device (because it is inside a docked window)
            e.Cancel = true;			
		}

        #endregion

        #region Lights

        private void SetupLights()
        {
            // c1 is the main light, c2 a faint fill and c3 black, so lights given c3 add nothing.
            // c4 is the global ambient. Six directional lights point along the positive and
            // negative axes.
            Color c1 = Color.FromArgb(50, 50, 50);
            Color c2 = Color.FromArgb(10, 10, 10);
            Color c3 = Color.FromArgb(00, 00, 00);
            Color c4 = Color.FromArgb(100, 100, 100);

            int i = 0;

            _device.Lights[i].Type = LightType.Directional;
            _device.Lights[i].Diffuse = c1;
            _device.Lights[i].Ambient = c1;
            // Direction (0,-1,0) means the main light travels downward and lights upward-facing
            // surfaces.
            _device.Lights[i].Direction = new Vector3(0, -1, 0);
            _device.Lights[i].Enabled = true; i++;

            _device.Lights[i].Type = LightType.Directional;
            _device.Lights[i].Diffuse = c3;
            _device.Lights[i].Ambient = c3;
            _device.Lights[i].Direction = new Vector3(0, 1, 0);
            _device.Lights[i].Enabled = true; i++;

            _device.Lights[i].Type = LightType.Directional;
            _device.Lights[i].Diffuse = c2;
            _device.Lights[i].Ambient = c2;
            _device.Lights[i].Direction = new Vector3(1, 0, 0);
            _device.Lights[i].Enabled = true; i++;

            _device.Lights[i].Type = LightType.Directional;
            _device.Lights[i].Diffuse = c3;
            _device.Lights[i].Ambient = c3;
            _device.Lights[i].Direction = new Vector3(0, 0, 1);
            _device.Lights[i].Enabled = true; i++;

            _device.Lights[i].Type = LightType.Directional;
            _device.Lights[i].Diffuse = c3;
            _device.Lights[i].Ambient = c3;
            _device.Lights[i].Direction = new Vector3(-1, 0, 0);
            _device.Lights[i].Enabled = true; i++;

            _device.Lights[i].Type = LightType.Directional;
            _device.Lights[i].Diffuse = c2;
            _device.Lights[i].Ambient = c2;
            _device.Lights[i].Direction = new Vector3(0, 0, -1);
            _device.Lights[i].Enabled = true;

            // The 100-gray ambient render state lights every surface evenly, on top of the
            // directional lights.
            _device.RenderState.Ambient = c4;
        }
        #endregion

        #region Matrixes

        private void SetupMatrices()
        {
            // The mouse transform is built as Y rotation, then X rotation, then translation, and
            // is folded into the view below. World itself is set to identity every frame, which
            // also undoes the intro's World change.
            Matrix world = Matrix.Identity;
            world.Multiply(Matrix.RotationY(_worldAngle.Y));
            world.Multiply(Matrix.RotationX(_worldAngle.X));
            world.Multiply(Matrix.Translation(_worldPos));
            _device.Transform.World = Matrix.Identity;

            Matrix view = Matrix.LookAtLH(new Vector3(0.0f, 2.0f, -3.0f),
                                          new Vector3(0.0f, 0.0f, 0.0f),
                                          new Vector3(0.0f, 1.0f, 0.0f));
            // Shifts the scene along +Z by the zoom factor and down by half of it before the
            // camera transform. For example, 2 gives (0, -1, 2), pushing the scene away from the
            // camera at (0, 2, -3).
            view = Matrix.Multiply(Matrix.Translation(0, (float)(-_zoomFactor) / 2, (float)(_zoomFactor)), view);
            // Mouse control applies only while the intro is hidden. Otherwise the view spins
            // around Y once every 50000 ms, the same period as the intro text.
            if ((_worldManual) && (!_showIntro))
            {
                _device.Transform.View = Matrix.Multiply(world, view);
            }
            else
            {
                //-- Get the aspect coordinates (to create the 'rotation' effect, to show that we are inside 3d)
                double angle = (Environment.TickCount * (2 * Math.PI)) / 50000;
                Matrix viewTick = Matrix.RotationY((float)angle);
                //-- Set the matrix to not alter over time
                _device.Transform.View = Matrix.Multiply(viewTick, view);
            }

            // Field of view is 0.9 rad and depth runs from 1 to 100. Math.Max keeps a zero-height
            // control from dividing by zero.
            _device.Transform.Projection = Matrix.PerspectiveFovLH(0.9f,
                                                                   (float)Width / Math.Max(Height, 1), 1.0f, 100.0f);
        }
        #endregion

        #region Rendering

        public void Render()
        {
            try
            {
                // Together with the 2 ms sleep in OnRender, this spaces out frames.
                System.Threading.Thread.Sleep(5);

                // Returning inside the try leaves Render entirely, so nothing is drawn without a
                // live device. Any other setup error is swallowed and drawing still goes ahead.
                if ((_device == null) || (_device.Disposed)) return;

                _device.Clear(ClearFlags.Target | ClearFlags.ZBuffer, Color.Black, 1.0f, 0);

                SetupMatrices();
                // Lights are reapplied every frame.
                SetupLights();

                //-- Set the render mode. Could be solid or wireframe
                if (_wireStyle) _device.RenderState.FillMode = FillMode.WireFrame;
                else _device.RenderState.FillMode = FillMode.Solid;
            }
            catch { }

            //-- Only one thread can draw in the same time
            lock (this)
            {
                //-- Draw the shapes
                try
                {
                    // EndScene sits in finally, so a failing draw never leaves the scene open.
                    // Present runs only after EndScene, and any error, such as a device that is
                    // not ready, just skips the frame.
                    _device.BeginScene();
                    try
                    {
                        DrawScene();

                        //-- Draw the overlay (if we want to)
                        if (_showHud) _hud.Draw();
                        // The intro draws last and changes the fill mode and world transform. The
                        // next frame's setup resets both.
                        if (_showIntro) _intro.Draw();
                    }
                    finally
                    {
                        _device.EndScene();
                    }
                    _device.Present();
                }
                catch { } //-- The scene is *dirty* because sometimes the device is not ready
            }
        }

        private void DrawScene()
        {
            // The test tree is shown or hidden together with the HUD flag.
            if (_showHud) _tree3d.Draw();//-- Draws the 3d tree

            // Objects draw in list order, after the tree.
            foreach (Control3d control in _objects) control.Draw();//-- Draw the control (individual shape)
        }
        #endregion
    }
}
