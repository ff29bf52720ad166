/*
 * Builds a read-only text report of the engine's project when the dialog is constructed, and shows
 * it in a scrollable, non-wrapping box with a Close button. The report always starts with the
 * project file name. Only when a model is loaded does it go on to the world size and wall, each
 * obstacle, each robot's start and end poses and model, and the names of the loaded textures,
 * materials and models. The text is a snapshot, so later changes to the engine do not show until a
 * new dialog is made.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MobileRobot.Core;
using MobileRobot.Core.Resources;
using MobileRobot.Core.World;

namespace MobileRobot.Studio
{
   // Summary: Shows the loaded project's file, world size, obstacles, robot and resources
   public class ProjectInfo : Form
   {
      private TextBox txtInfo;
      private Button btnClose;

      public ProjectInfo(MobileRobotEngine engine)
      {
         InitializeComponent();
         txtInfo.Lines = GetInfo(engine).ToArray();
      }

      // Summary: The lines that describe the project
      private static List<string> GetInfo(MobileRobotEngine engine)
      {
         List<string> lines = new List<string>();
         lines.Add("Project: " + engine.ProjectFileName);
         // Without a model the report is this single line, and the engine's model, robots and
         // resources are never touched.
         if (!engine.IsModelLoaded)
            return lines;

         Wall wall = engine.Model.Wall;
         // F2 keeps two decimals, so a width of 3 shows as "3.00".
         lines.Add(String.Format("World: {0:F2} x {1:F2}, wall height {2:F2}, thickness {3:F2}",
                                 wall.Polygon.Width, wall.Polygon.Height, wall.WallHeight, wall.WallThickness));
         lines.Add("Obstacles: " + engine.Model.Objects.Count);
         foreach (Block block in engine.Model.Objects)
            lines.Add(String.Format("   {0}: {1} points{2}", block.Name, block.Polygon.Count, block.Visible ? "" : ", hidden"));
         foreach (Robot robot in engine.RobotModel.Robots)
            lines.Add(String.Format("Robot {0}: start ({1:F2}; {2:F2}; {3:F0}°), end ({4:F2}; {5:F2}; {6:F0}°), model {7}",
                                    robot.Name, robot.ConfStart.LocationX, robot.ConfStart.LocationY, robot.ConfStart.AngleInDegree,
                                    robot.ConfEnd.LocationX, robot.ConfEnd.LocationY, robot.ConfEnd.AngleInDegree, robot.XModel.ModelName));
         // An empty resource list still gives the line, for example "Textures: " with nothing
         // after it.
         lines.Add("Textures: " + String.Join(", ", Names(engine.Resources.Textures)));
         lines.Add("Materials: " + String.Join(", ", Names(engine.Resources.Materials)));
         lines.Add("Models: " + String.Join(", ", Names(engine.Resources.Models)));
         return lines;
      }

      /// <summary>
      /// Keeps the order of the collection and collects one name per resource.
      /// </summary>
      private static List<string> Names(IEnumerable<IResourceObject> resources)
      {
         List<string> names = new List<string>();
         foreach (IResourceObject resource in resources)
            names.Add(resource.Name);
         return names;
      }

      private void InitializeComponent()
      {
         txtInfo  = new TextBox();
         btnClose = new Button();
         SuspendLayout();
         txtInfo.Anchor     = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
         txtInfo.Location   = new System.Drawing.Point(12, 12);
         txtInfo.Multiline  = true;
         txtInfo.ReadOnly   = true;
         txtInfo.ScrollBars = ScrollBars.Both;
         txtInfo.WordWrap   = false;
         txtInfo.Size       = new Size(460, 200);
         btnClose.Anchor       = AnchorStyles.Bottom | AnchorStyles.Right;
         btnClose.DialogResult = DialogResult.OK;
         btnClose.Location     = new System.Drawing.Point(397, 222);
         btnClose.Size         = new Size(75, 23);
         btnClose.Text         = "Close";
         AcceptButton  = btnClose;
         CancelButton  = btnClose;
         ClientSize    = new Size(484, 257);
         Controls.Add(txtInfo);
         Controls.Add(btnClose);
         MinimizeBox   = false;
         ShowInTaskbar = false;
         Text          = "Project info";
         ResumeLayout(false);
         PerformLayout();
      }
   }
}
