/*
 * Loads the sample world and builds the 3D controls on a shown form. It checks the vertices that
 * the wall, a block and the tree put into their buffers, and the world transform that drawing a
 * robot leaves on the device. A final Render only has to complete without throwing.
 */
using System.Linq;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using MobileRobot.Controls3d;
using MobileRobot.Core;
using MobileRobot.Core.World;
using MobileRobot.LinearAlgebra;
using Xunit;

namespace MobileRobot.Tests
{
    public class Controls3dTests
    {
        private static CustomVertex.PositionNormalTextured[] Vertices(Control3d control)
        {
            // Reads the control's private vertex buffer. The cast assumes that Lock returns an
            // array of PositionNormalTextured vertices.
            return (CustomVertex.PositionNormalTextured[])WinForms.Field<VertexBuffer>(control, "_vertexBuffer").Lock(0, LockFlags.None);
        }

        [Fact]
        public void SampleWorldLoadsIntoTheViewport()
        {
            MobileRobotEngine engine = Sample.Load();
            using (Form form = new Form())
            {
                Viewport3d viewport = new Viewport3d();
                form.Controls.Add(viewport);
                form.Show();
                // before there is a device the view stays shown and its HUD lines read as off
                viewport.EnableWorldManual = false;
                Assert.True(viewport.Visible);
                Assert.False(viewport.LinesShow);
                viewport.Reset();
                // The device exists only after Reset, and the controls below need it in their
                // constructors.
                Assert.NotNull(viewport.Device);

                Wall3d wall = new Wall3d(viewport.Device);
                wall.LoadObject(engine, engine.Model.Wall);
                // The sample wall is expected to yield six materials.
                Assert.Equal(6, wall.Materials.Count);
                Assert.NotEmpty(Vertices(wall));

                Block block = engine.Model.Objects["block2"];
                Block3D block3d = new Block3D(viewport.Device);
                block3d.LoadObject(engine, block);
                CustomVertex.PositionNormalTextured[] vertices = Vertices(block3d);
                // its sides of 0.6 to 0.67 are cut in two at the world's 0.5 division
                Assert.Equal(6 * 6 + 6 * 3, vertices.Length);
                // The tolerance of 1e-6 allows for float rounding at the polygon's edges.
                Assert.All(vertices, v => Assert.InRange(v.X, block.Polygon.MinX - 1e-6, block.Polygon.MaxX + 1e-6));
                // The block's top sits at 0.3, compared to five decimal places.
                Assert.Equal(0.3f, vertices.Max(v => v.Y), 5);

                Robot robot = engine.RobotModel.Robots[0];
                Robot3d robot3d = new Robot3d(viewport.Device);
                robot3d.LoadObject(engine, robot);
                robot3d.SetModelOffset(robot.XModel.OffsetX, robot.XModel.OffsetY, robot.XModel.OffsetZ);
                robot3d.SetModelScale(robot.XModel.ZoomX, robot.XModel.ZoomY, robot.XModel.ZoomZ);
                robot3d.SetModelRotation(robot.XModel.AngleX, robot.XModel.AngleY, robot.XModel.AngleZ);
                // Places the robot at plane position (1.5, -0.5) with angle 0.
                robot3d.Transform(1.5, -0.5, 0);
                viewport.Objects.Add(robot3d);
                robot3d.Draw();
                Matrix world = viewport.Device.Transform.World;
                // Row 3 holds the translation, since the matrix works on row vectors. Plane X
                // stays on X, the plane's second coordinate lands on Z, and Y is expected to be
                // 0.1.
                Assert.Equal(1.5f, world[3, 0], 5);
                Assert.Equal(0.1f, world[3, 1], 5);
                Assert.Equal(-0.5f, world[3, 2], 5);

                viewport.Tree3D.PolyLine = new[] { new Point(0, 0), new Point(1, 1), new Point(2, 0) };
                // A polyline of three points must give exactly three vertices.
                Assert.Equal(3, Vertices(viewport.Tree3D).Length);
                viewport.Render();
            }
        }
    }
}
