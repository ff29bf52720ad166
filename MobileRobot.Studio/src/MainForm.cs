/*
 * Hosts a 3D robot-path studio window: it loads a project into the engine, builds 3D objects for
 * the wall, the blocks and the robot, and plays a planned path frame by frame. Menu items and
 * toolbar buttons are wired to the same handlers, so each command runs through one method
 * whichever control invokes it. LoadProject enables the planning, simulation, zoom and reload
 * controls only when the engine reports a loaded model. Starting a simulation turns the engine's
 * found RRT path into a RobotPath. After that, each SimulationControl update moves the robot to
 * the current frame's configuration, refreshes the HUD text and sets which playback controls are
 * enabled for the new state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MobileRobot.Core;
using MobileRobot.Controls3d;
using MobileRobot.Studio.Editors;
using MobileRobot.Core.World;
using System.IO;
using MobileRobot.LinearAlgebra;
using MobileRobot.Core.Rrt;

namespace MobileRobot.Studio
{ 
   // Summary: Main form
   public class MainForm : Form
   {
      /// <summary>
      /// Created in the constructor after InitializeComponent and shared by every handler. It holds
      /// the loaded project, the model, the robot model and the RRT. Editors and dialogs opened
      /// from this form receive this same instance or its project file name.
      /// </summary>
      MobileRobotEngine _engine; // Mobile robot engine
      /// <summary>
      /// Assigned only in LoadProject, and only when the viewport has a device. simControl_OnUpdate
      /// later moves it to each frame's configuration, so playback relies on a successful load
      /// having run first.
      /// </summary>
      Robot3d           _robot;  // Robot 3d object
      private IContainer components = null;
      /// <summary>
      /// Built by ts_simStart_Click from the engine's found path. simControl_OnUpdate indexes it
      /// with simControl.CurrentFrame, and its Count sets the number of frames given to
      /// simControl.Init.
      /// </summary>
      RobotPath _robotPath = null; // Robot path

      /// <summary>
      /// Render target for the scene. LoadProject fills its Objects with the wall, the blocks and
      /// the robot, and its Lines collection holds the HUD text written during load and on every
      /// simulation update.
      /// </summary>
      private Viewport3d viewport3d;
      private MenuStrip menuStrip1;
      private ToolStripMenuItem fileToolStripMenuItem;
      private ToolStripMenuItem miLoad;
      private StatusStrip statusStrip1;
      private ToolStrip tss_Main;
      private ToolStripButton tsLoad;
      /// <summary>
      /// Constructed with the components container so it is disposed along with that container; its
      /// ParentForm is set to this form in InitializeComponent.
      /// </summary>
      private MobileRobot.Controls.FormViewState viewState;
      private ToolStripSeparator toolStripSeparator1;
      private ToolStripMenuItem exitToolStripMenuItem;
      private ToolStripMenuItem viewToolStripMenuItem;
      private ToolStripMenuItem mi_Wire;
      private ToolStripMenuItem mi_Manual;
      private ToolStripMenuItem toolsToolStripMenuItem;
      private ToolStripMenuItem miWorldEditor;
      private ToolStripMenuItem miCommandEditor;
      private ToolStripMenuItem miPlanning;
      private ToolStripMenuItem miBuildRRT;
      private ToolStripMenuItem miClearRRT;
      private ToolStripSeparator toolStripSeparator3;
      private ToolStripMenuItem miSave;
      private ToolStripMenuItem miSimulation;
      private ToolStripMenuItem mi_simStart;
      private ToolStripMenuItem mi_simStop;
      private ToolStripMenuItem mi_simPause;
      private ToolStripSeparator toolStripSeparator6;
      /// <summary>
      /// Drives playback by frame index. InitializeComponent subscribes OnUpdate, OnStart and
      /// OnStop to this form, and ts_simStart_Click calls Init with the path length before Start.
      /// </summary>
      private SimulationControl simControl;
      private ToolStripButton tsWorldEditor;
      private ToolStripSeparator toolStripSeparator8;
      private ToolStripMenuItem mi_simFrame;
      private ToolStripMenuItem mi_simFirst;
      private ToolStripMenuItem mi_simPrevious;
      private ToolStripMenuItem mi_simNext;
      private ToolStripMenuItem mi_simLast;
      private ToolStripMenuItem miReload;
      private ToolStripMenuItem mi_Hud;
      private ToolStripContainer toolStripContainer;
      private ToolStripSeparator toolStripSeparator9;
      private ToolStripMenuItem miProjectInfo;
      private ToolStripButton tsCommandEditor;
      private ToolStripStatusLabel tsFileName;
      private ToolStripButton tsRefresh;
      private ToolStripButton ts_Hud;
      private ToolStripButton ts_Wire;
      private ToolStripButton ts_manual;
      private ToolStripSeparator toolStripSeparator7;
      private ToolStripButton tsBuildRRT;
      private ToolStripSeparator toolStripSeparator11;
      private ToolStripButton ts_simFirst;
      private ToolStripButton ts_simPrevious;
      private ToolStripButton ts_simNext;
      private ToolStripButton ts_simLast;
      private ToolStripButton ts_simStart;
      private ToolStripButton ts_simPause;
      private ToolStripButton ts_simStop;
      private ToolStripButton ts_simRepeat;
      /// <summary>
      /// Its Tag holds the current interval as a string. ts_simStart_Click parses that Tag, and
      /// ts_simSpeed_Click replaces it with the Tag of the chosen speed item.
      /// </summary>
      private ToolStripSplitButton ts_simSpeed;
      private ToolStripMenuItem ts_simSpeed1;
      private ToolStripMenuItem ts_simSpeed2;
      private ToolStripMenuItem ts_simSpeed3;
      private ToolStripMenuItem ts_simSpeed4;
      private ToolStripMenuItem ts_simSpeed5;
      private ToolStripMenuItem ts_simSpeed6;
      private ToolStripMenuItem ts_simSpeed7;
      private ToolStripSeparator toolStripSeparator4;
      private ToolStripMenuItem miZoomMinus;
      private ToolStripMenuItem miZoomPlus;
      private ToolStripSeparator toolStripSeparator2;
      private ToolStripButton tsZoomMinus;
      private ToolStripButton tsZoomPlus;
      private ToolStripMenuItem speedToolStripMenuItem;
      private ToolStripMenuItem miSpeed1;
      private ToolStripMenuItem miSpeed2;
      private ToolStripMenuItem miSpeed3;
      private ToolStripMenuItem miSpeed4;
      private ToolStripMenuItem miSpeed5;
      private ToolStripMenuItem miSpeed6;
      private ToolStripMenuItem miSpeed7;
      /// <summary>
      /// Menu counterpart of ts_simRepeat. Both share ts_simRepeat_Click, which keeps their Checked
      /// states equal to simControl.Repeat.
      /// </summary>
      private ToolStripMenuItem miRepeat;
      private ToolStripMenuItem helpToolStripMenuItem;
      private ToolStripMenuItem miAbout;

      // Summary: Constructor
      public MainForm()
      {
         // Controls must exist before the engine is created. No handler can use _engine until
         // OnShown or a user action, and both come after the constructor returns.
         InitializeComponent();
         _engine = new MobileRobotEngine();         
      }            

      /// <summary>
      /// Disposes the designer container, which also disposes viewState because viewState was
      /// registered with it. Any exception thrown during disposal, including one from base.Dispose,
      /// is caught and discarded, so closing the form does not fail because of a throwing
      /// component.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         try
         {
            // components is null only if InitializeComponent never ran. The check keeps a
            // finalizer-path call with disposing false from touching managed components.
            if (disposing && (components != null))
            {
               components.Dispose();
            }
            base.Dispose(disposing);
         }
         catch { }
      }
      // Summary: Designer code
      private void InitializeComponent ()
      {
         // Container that owns non-visual components: viewState is passed this container at
         // construction so it is released in Dispose.
         this.components                     = new Container ();                 
         // Used only to read the form icon at the end of this method; the key "$this.Icon" must
         // match the form's resource file.
         ComponentResourceManager resources  = new ComponentResourceManager (typeof(MainForm));
         menuStrip1                          = new MenuStrip ();
         fileToolStripMenuItem               = new ToolStripMenuItem ();
         miLoad                              = new ToolStripMenuItem ();
         miReload                            = new ToolStripMenuItem ();
         toolStripSeparator9                 = new ToolStripSeparator ();
         miProjectInfo                       = new ToolStripMenuItem ();
         toolStripSeparator1                 = new ToolStripSeparator ();
         exitToolStripMenuItem               = new ToolStripMenuItem ();
         viewToolStripMenuItem               = new ToolStripMenuItem ();
         mi_Hud                              = new ToolStripMenuItem ();
         mi_Wire                             = new ToolStripMenuItem ();
         mi_Manual                           = new ToolStripMenuItem ();
         toolStripSeparator4                 = new ToolStripSeparator ();
         miZoomMinus                         = new ToolStripMenuItem ();
         miZoomPlus                          = new ToolStripMenuItem ();
         miPlanning                          = new ToolStripMenuItem ();
         miBuildRRT                          = new ToolStripMenuItem ();
         miClearRRT                          = new ToolStripMenuItem ();
         toolStripSeparator3                 = new ToolStripSeparator ();
         miSave                              = new ToolStripMenuItem ();
         miSimulation                        = new ToolStripMenuItem ();
         mi_simStart                         = new ToolStripMenuItem ();
         mi_simStop                          = new ToolStripMenuItem ();
         mi_simPause                         = new ToolStripMenuItem ();
         mi_simFrame                         = new ToolStripMenuItem ();
         mi_simFirst                         = new ToolStripMenuItem ();
         mi_simPrevious                      = new ToolStripMenuItem ();
         mi_simNext                          = new ToolStripMenuItem ();
         mi_simLast                          = new ToolStripMenuItem ();
         speedToolStripMenuItem              = new ToolStripMenuItem ();
         miSpeed1                            = new ToolStripMenuItem ();
         miSpeed2                            = new ToolStripMenuItem ();
         miSpeed3                            = new ToolStripMenuItem ();
         miSpeed4                            = new ToolStripMenuItem ();
         miSpeed5                            = new ToolStripMenuItem ();
         miSpeed6                            = new ToolStripMenuItem ();
         miSpeed7                            = new ToolStripMenuItem ();
         miRepeat                            = new ToolStripMenuItem ();
         toolsToolStripMenuItem               = new ToolStripMenuItem ();
         miWorldEditor                       = new ToolStripMenuItem ();
         miCommandEditor                     = new ToolStripMenuItem ();
         helpToolStripMenuItem               = new ToolStripMenuItem ();
         miAbout                             = new ToolStripMenuItem ();
         statusStrip1                        = new StatusStrip ();
         tsFileName                          = new ToolStripStatusLabel ();
         tss_Main                            = new ToolStrip ();
         tsLoad                              = new ToolStripButton ();
         tsRefresh                           = new ToolStripButton ();
         toolStripSeparator8                 = new ToolStripSeparator ();
         ts_Hud                              = new ToolStripButton ();
         ts_Wire                             = new ToolStripButton ();
         ts_manual                           = new ToolStripButton ();
         toolStripSeparator7                 = new ToolStripSeparator ();
         tsBuildRRT                          = new ToolStripButton ();
         toolStripSeparator6                 = new ToolStripSeparator ();
         tsWorldEditor                    = new ToolStripButton ();
         tsCommandEditor                    = new ToolStripButton ();
         toolStripSeparator11                = new ToolStripSeparator ();
         ts_simFirst                         = new ToolStripButton ();
         ts_simPrevious                      = new ToolStripButton ();
         ts_simNext                          = new ToolStripButton ();
         ts_simLast                          = new ToolStripButton ();
         ts_simStart                         = new ToolStripButton ();
         ts_simPause                         = new ToolStripButton ();
         ts_simStop                          = new ToolStripButton ();
         ts_simSpeed                         = new ToolStripSplitButton ();
         ts_simSpeed1                        = new ToolStripMenuItem ();
         ts_simSpeed2                        = new ToolStripMenuItem ();
         ts_simSpeed3                        = new ToolStripMenuItem ();
         ts_simSpeed4                        = new ToolStripMenuItem ();
         ts_simSpeed5                        = new ToolStripMenuItem ();
         ts_simSpeed6                        = new ToolStripMenuItem ();
         ts_simSpeed7                        = new ToolStripMenuItem ();
         ts_simRepeat                        = new ToolStripButton ();
         toolStripSeparator2                 = new ToolStripSeparator ();
         tsZoomMinus                         = new ToolStripButton ();
         tsZoomPlus                          = new ToolStripButton ();
         toolStripContainer                  = new ToolStripContainer ();
         // Passing this.components ties the lifetime of viewState to the form's Dispose, unlike
         // the visual controls, which are disposed through the Controls collection.
         viewState                           = new MobileRobot.Controls.FormViewState(this.components);
         viewport3d                          = new MobileRobot.Controls3d.Viewport3d();
         simControl                          = new SimulationControl ();
         // Layout is suspended on every strip, on the container panels and on the form, so that
         // the many property changes below trigger a single layout pass. Each Suspend is paired
         // with a ResumeLayout at the end of the method.
         menuStrip1.SuspendLayout ();
         statusStrip1.SuspendLayout ();
         tss_Main.SuspendLayout ();
         toolStripContainer.ContentPanel.SuspendLayout ();
         toolStripContainer.TopToolStripPanel.SuspendLayout ();
         toolStripContainer.SuspendLayout ();
         SuspendLayout ();          
         //
         // menuStrip1
         //
         menuStrip1.Items.AddRange (new ToolStripItem[] {fileToolStripMenuItem, viewToolStripMenuItem, miPlanning, miSimulation, toolsToolStripMenuItem, helpToolStripMenuItem});
         // The top menu holds File, View, Planning, Simulation, Tools and Help. Planning and
         // Simulation start disabled and are enabled by LoadProject once a model loads.
         menuStrip1.Location = new System.Drawing.Point (0, 0);
         menuStrip1.Name     = "menuStrip1";
         menuStrip1.Size     = new System.Drawing.Size (492, 24);
         menuStrip1.TabIndex = 4;
         menuStrip1.Text     = "menuStrip1";
         //
         // fileToolStripMenuItem
         //
         fileToolStripMenuItem.DropDownItems.AddRange (new ToolStripItem[] {miLoad, miReload, 
                                                       toolStripSeparator9, miProjectInfo,
                                                       toolStripSeparator1, exitToolStripMenuItem});
         fileToolStripMenuItem.Name = "fileToolStripMenuItem";
         fileToolStripMenuItem.Size = new System.Drawing.Size (35, 20);
         fileToolStripMenuItem.Text = "File";
         //
         // miLoad
         //
         miLoad.Image         = global::MobileRobot.Studio.Properties.Resources.open;
         miLoad.Name          = "miLoad";
         miLoad.ShortcutKeys  = ((Keys)((Keys.Control | Keys.O)));
         miLoad.Size          = new System.Drawing.Size (197, 22);
         miLoad.Text          = "Load project...";
         // Shares tsLoad_Click with the toolbar Load button, so Ctrl+O and the button both open
         // the same file dialog.
         miLoad.Click        += new EventHandler (this.tsLoad_Click);
         //
         // miReload
         //
         miReload.Enabled        = false;
         // miReload starts disabled because there is no project file to reload until LoadProject
         // succeeds and sets Enabled from IsModelLoaded.
         miReload.Image          = global::MobileRobot.Studio.Properties.Resources.refresh;
         miReload.Name           = "miReload";
         miReload.ShortcutKeys   = ((Keys)((Keys.Control | Keys.R)));
         miReload.Size           = new System.Drawing.Size (197, 22);
         miReload.Text           = "Reload project";
         // Shares miReload_Click with the toolbar Refresh button; both reload
         // _engine.ProjectFileName.
         miReload.Click         += new EventHandler (this.miReload_Click);
         //
         // toolStripSeparator9
         //
         toolStripSeparator9.Name = "toolStripSeparator9";
         toolStripSeparator9.Size = new System.Drawing.Size (194, 6);
         //
         // miProjectInfo
         //
         miProjectInfo.Enabled       = false;
         miProjectInfo.Image         = global::MobileRobot.Studio.Properties.Resources.help;
         miProjectInfo.Name          = "miProjectInfo";
         miProjectInfo.ShortcutKeys  = ((Keys)((Keys.Control | Keys.I)));
         miProjectInfo.Size          = new System.Drawing.Size (197, 22);
         miProjectInfo.Text          = "Project info...";
         // Disabled until a model is loaded, because ProjectInfo is built from the engine's
         // current state.
         miProjectInfo.Click        += new EventHandler (this.miProjectInfo_Click);
         //
         // toolStripSeparator1
         //
         toolStripSeparator1.Name = "toolStripSeparator1";
         toolStripSeparator1.Size = new System.Drawing.Size(194, 6);
         //
         // exitToolStripMenuItem
         //
         exitToolStripMenuItem.Image         = global::MobileRobot.Studio.Properties.Resources.delete;
         exitToolStripMenuItem.Name          = "exitToolStripMenuItem";
         // Alt+F4 is also bound here so that the menu shows the shortcut; the handler simply calls
         // Close.
         exitToolStripMenuItem.ShortcutKeys  = ((Keys)((Keys.F4 | Keys.Alt)));
         exitToolStripMenuItem.Size          = new System.Drawing.Size(197, 22);
         exitToolStripMenuItem.Text          = "Exit";
         exitToolStripMenuItem.Click        += new EventHandler (this.exitToolStripMenuItem_Click);
         //
         // viewToolStripMenuItem
         //
         viewToolStripMenuItem.DropDownItems.AddRange (new ToolStripItem[] {mi_Hud, mi_Wire,
                                                       mi_Manual, toolStripSeparator4, miZoomMinus, miZoomPlus});
         viewToolStripMenuItem.Name       = "viewToolStripMenuItem";
         viewToolStripMenuItem.Size       = new System.Drawing.Size (41, 20);
         viewToolStripMenuItem.Text       = "View";
         //
         // mi_Hud
         //
         mi_Hud.Checked      = true;
         // The HUD menu item starts checked. ts_Hud_Click overwrites Checked with
         // viewport3d.ShowHud on every toggle, so after the first click the check mark always
         // follows the viewport.
         mi_Hud.CheckState   = CheckState.Checked;
         mi_Hud.Image        = global::MobileRobot.Studio.Properties.Resources.info;
         mi_Hud.Name         = "mi_Hud";
         mi_Hud.Size         = new System.Drawing.Size (195, 22);
         mi_Hud.Text         = "Show DirectX info";
         // The menu item and ts_Hud share one toggle handler, which keeps the two check marks in
         // step.
         mi_Hud.Click       += new EventHandler (this.ts_Hud_Click);
         //
         // mi_Wire
         //
         mi_Wire.Image          = global::MobileRobot.Studio.Properties.Resources.wire;
         mi_Wire.Name           = "mi_Wire";
         mi_Wire.ShortcutKeys   = Keys.F11;
         mi_Wire.Size           = new System.Drawing.Size (195, 22);
         mi_Wire.Text           = "Wire model";
         // Shares ts_Wire_Click with the toolbar button; the handler toggles viewport3d.WireStyle
         // and mirrors the new value onto both check marks.
         mi_Wire.Click         += new EventHandler (this.ts_Wire_Click);
         //
         // mi_Manual
         //
         mi_Manual.Image         = global::MobileRobot.Studio.Properties.Resources.manual;
         mi_Manual.Name          = "mi_Manual";
         mi_Manual.ShortcutKeys  = Keys.F12;
         mi_Manual.Size          = new System.Drawing.Size (195, 22);
         mi_Manual.Text          = "Manual projection";
         // Shares ts_Manual_Click with ts_manual; the handler toggles EnableWorldManual on the
         // viewport.
         mi_Manual.Click        += new EventHandler (this.ts_Manual_Click);
         //
         // toolStripSeparator4
         //
         toolStripSeparator4.Name = "toolStripSeparator4";
         toolStripSeparator4.Size = new System.Drawing.Size (192, 6);
         //
         // miZoomMinus
         //
         miZoomMinus.Enabled         = false;
         // Zoom items start disabled and are enabled together with the toolbar zoom buttons when a
         // model loads.
         miZoomMinus.Image           = global::MobileRobot.Studio.Properties.Resources.zoom_minus;
         miZoomMinus.Name            = "miZoomMinus";
         miZoomMinus.ShortcutKeys    = Keys.W | Keys.Control;
         miZoomMinus.Size            = new System.Drawing.Size (195, 22);
         miZoomMinus.Text            = "Zoom -";
         miZoomMinus.Click          += new EventHandler (this.tsZoomMinus_Click);
         //
         // miZoomPlus
         //
         miZoomPlus.Enabled          = false;
         miZoomPlus.Image            = global::MobileRobot.Studio.Properties.Resources.zoom_plus;
         miZoomPlus.Name             = "miZoomPlus";
         miZoomPlus.ShortcutKeys     = Keys.Q | Keys.Control;
         miZoomPlus.Size             = new System.Drawing.Size (195, 22);
         miZoomPlus.Text             = "Zoom +";
         // Both zoom menu items route to the same handlers as the toolbar zoom buttons, which
         // change viewport3d.ZoomFactor in steps of 0.1.
         miZoomPlus.Click           += new EventHandler (this.tsZoomPlus_Click);
         //
         // miPlanning
         //
         miPlanning.DropDownItems.AddRange (new ToolStripItem[] {miBuildRRT, miClearRRT, toolStripSeparator3, miSave});
         // The whole Planning menu, including Build, Clear and Save, stays unavailable until
         // LoadProject enables it from IsModelLoaded.
         miPlanning.Enabled          = false;
         miPlanning.Name             = "miPlanning";
         miPlanning.Size             = new System.Drawing.Size (59, 20);
         miPlanning.Text             = "Planning";
         //
         // miBuildRRT
         //
         miBuildRRT.Image            = global::MobileRobot.Studio.Properties.Resources.rrts;
         miBuildRRT.Name             = "miBuildRRT";
         miBuildRRT.ShortcutKeys     = Keys.F9;
         miBuildRRT.Size             = new System.Drawing.Size(161, 22);
         miBuildRRT.Text             = "Build RRT...";
         // Shares miBuildRRT_Click with tsBuildRRT. ts_simStart_Click also calls that handler
         // directly when the user agrees to build a missing path.
         miBuildRRT.Click           += new EventHandler (this.miBuildRRT_Click);
         //
         // miClearRRT
         //
         miClearRRT.Enabled          = false;
         // Clear starts disabled. miBuildRRT_Click enables it when the RRT editor opens, and
         // miClearRRT_Click disables it again after clearing.
         miClearRRT.Name             = "miClearRRT";
         miClearRRT.Size             = new System.Drawing.Size (161, 22);
         miClearRRT.Text             = "Clear RRT";
         miClearRRT.Click           += new EventHandler (this.miClearRRT_Click);
         //
         // toolStripSeparator3
         //
         toolStripSeparator3.Name = "toolStripSeparator3";
         toolStripSeparator3.Size = new System.Drawing.Size (158, 6);
         //
         // miSave
         //
         miSave.Image            = global::MobileRobot.Studio.Properties.Resources.save;
         miSave.Name             = "miSave";
         miSave.Size             = new System.Drawing.Size (161, 22);
         miSave.Text             = "Save solution...";
         // Saves the engine's current RRT path to the XML file the user picks.
         miSave.Click           += new EventHandler(this.miSave_Click);
         //
         // miSimulation
         //
         miSimulation.DropDownItems.AddRange (new ToolStripItem[] {mi_simStart, mi_simStop,
                                              mi_simPause, mi_simFrame, speedToolStripMenuItem, miRepeat});
         // Simulation commands need a loaded model, so the menu is enabled only by LoadProject.
         miSimulation.Enabled    = false;
         miSimulation.Name       = "miSimulation";
         miSimulation.Size       = new System.Drawing.Size (67, 20);
         miSimulation.Text       = "Simulation";
         //
         // mi_simStart
         //
         mi_simStart.Image         = global::MobileRobot.Studio.Properties.Resources.ico_play;
         mi_simStart.Name          = "mi_simStart";
         mi_simStart.ShortcutKeys  = Keys.F5;
         mi_simStart.Size          = new System.Drawing.Size(133, 22);
         mi_simStart.Text          = "Start";
         // Menu Start and the toolbar Start button share ts_simStart_Click, which builds the robot
         // path before playing.
         mi_simStart.Click        += new EventHandler (this.ts_simStart_Click);
         //
         // mi_simStop
         //
         mi_simStop.Image          = global::MobileRobot.Studio.Properties.Resources.ico_stop;
         mi_simStop.Name           = "mi_simStop";
         mi_simStop.ShortcutKeys   = Keys.F6;
         mi_simStop.Size           = new System.Drawing.Size(133, 22);
         mi_simStop.Text           = "Stop";
         mi_simStop.Click         += new EventHandler (this.ts_simStop_Click);
         //
         // mi_simPause
         //
         mi_simPause.Image         = global::MobileRobot.Studio.Properties.Resources.ico_pause;
         mi_simPause.Name          = "mi_simPause";
         mi_simPause.ShortcutKeys  = Keys.F7;
         mi_simPause.Size          = new System.Drawing.Size(133, 22);
         mi_simPause.Text          = "Pause";
         mi_simPause.Click        += new EventHandler (this.ts_simPause_Click);
         //
         // mi_simFrame
         //
         mi_simFrame.DropDownItems.AddRange (new ToolStripItem[] {mi_simFirst, mi_simPrevious, mi_simNext, mi_simLast});
         mi_simFrame.Name          = "mi_simFrame";
         mi_simFrame.Size          = new System.Drawing.Size(133, 22);
         // Frame stepping is grouped under one submenu. simControl_OnUpdate enables the submenu
         // only in the Pause state.
         mi_simFrame.Text          = "Frame";
         //
         // mi_simFirst         
         //
         mi_simFirst.Image          = global::MobileRobot.Studio.Properties.Resources.ico_first;
         mi_simFirst.Name           = "mi_simFirst";
         mi_simFirst.ShortcutKeys   = ((Keys)((((((((Keys.LButton | Keys.MButton) 
                                    | Keys.Space) | Keys.Shift) 
                                    | Keys.Control))))));
         mi_simFirst.Size           = new System.Drawing.Size (192, 22);
         mi_simFirst.Text           = "First";
         // Each frame-step item calls the same handler as its toolbar button, which forwards to
         // simControl.
         mi_simFirst.Click         += new EventHandler (this.ts_simFirst_Click);
         //
         // mi_simPrevious
         //
         mi_simPrevious.Image       = global::MobileRobot.Studio.Properties.Resources.ico_rew;
         mi_simPrevious.Name        = "mi_simPrevious";
         mi_simPrevious.ShortcutKeys= ((Keys)((((((Keys.LButton | Keys.MButton) 
                                    | Keys.Space) | Keys.Control)))));
         mi_simPrevious.Size        = new System.Drawing.Size (192, 22);
         mi_simPrevious.Text        = "Previous";
         mi_simPrevious.Click      += new EventHandler (this.ts_simPrevious_Click);
         //
         // mi_simNext
         //
         mi_simNext.Image           = global::MobileRobot.Studio.Properties.Resources.ico_ff;
         mi_simNext.Name            = "mi_simNext";
         mi_simNext.ShortcutKeys    = ((Keys)((((((((Keys.LButton | Keys.RButton) 
                                    | Keys.MButton) | Keys.Space) 
                                    | Keys.Control))))));
         mi_simNext.Size            = new System.Drawing.Size (192, 22);
         mi_simNext.Text            = "Next";
         mi_simNext.Click          += new EventHandler (this.ts_simNext_Click);
         //
         // mi_simLast
         //
         mi_simLast.Image           = global::MobileRobot.Studio.Properties.Resources.ico_last;
         mi_simLast.Name            = "mi_simLast";
         mi_simLast.ShortcutKeys    = ((Keys)((((((((Keys.LButton | Keys.RButton) 
                                    | Keys.MButton) | Keys.Space) 
                                    | Keys.Shift) | Keys.Control)))));
         mi_simLast.Size            = new System.Drawing.Size (192, 22);
         mi_simLast.Text            = "Last";
         mi_simLast.Click          += new EventHandler (this.ts_simLast_Click);
         //
         // speedToolStripMenuItem
         //
         speedToolStripMenuItem.DropDownItems.AddRange (new ToolStripItem[] {miSpeed1, miSpeed2, miSpeed3, miSpeed4, miSpeed5, miSpeed6, miSpeed7});
         speedToolStripMenuItem.Name = "speedToolStripMenuItem";
         speedToolStripMenuItem.Size = new Size (133, 22);
         speedToolStripMenuItem.Text = "Speed";
         //
         // miSpeed1
         //
         miSpeed1.Image = global::MobileRobot.Studio.Properties.Resources.progressbar8;
         miSpeed1.Name = "miSpeed1";
         miSpeed1.Size = new Size (158, 22);
         // Tag is the interval handed to simControl as a string. The labels pair 10 with 100 fps
         // and 200 with 5 fps, so a smaller Tag goes with a higher frame rate shown.
         miSpeed1.Tag = "10";
         miSpeed1.Text = "100 fps (quick)";
         // All seven menu speed items and all seven toolbar speed items share ts_simSpeed_Click.
         // That handler reads the Tag and Image from whichever item sent the click.
         miSpeed1.Click += new EventHandler (this.ts_simSpeed_Click);
         //
         // miSpeed2
         //
         miSpeed2.Image = global::MobileRobot.Studio.Properties.Resources.progressbar7;
         miSpeed2.Name = "miSpeed2";
         miSpeed2.Size = new Size (158, 22);
         miSpeed2.Tag = "12";
         miSpeed2.Text = "80 fps";
         miSpeed2.Click += new EventHandler (this.ts_simSpeed_Click);
         //
         // miSpeed3
         //
         miSpeed3.Image = global::MobileRobot.Studio.Properties.Resources.progressbar6;
         miSpeed3.Name = "miSpeed3";
         miSpeed3.Size = new Size (158, 22);
         miSpeed3.Tag = "17";
         miSpeed3.Text = "60 fps";
         miSpeed3.Click += new EventHandler (this.ts_simSpeed_Click);
         //
         // miSpeed4
         //
         miSpeed4.Image = global::MobileRobot.Studio.Properties.Resources.progressbar5;
         miSpeed4.Name = "miSpeed4";
         miSpeed4.Size = new Size (158, 22);
         miSpeed4.Tag = "25";
         miSpeed4.Text = "40 fps (normal)";
         miSpeed4.Click += new EventHandler (this.ts_simSpeed_Click);
         //
         // miSpeed5
         //
         miSpeed5.Image = global::MobileRobot.Studio.Properties.Resources.progressbar4;
         miSpeed5.Name = "miSpeed5";
         miSpeed5.Size = new Size (158, 22);
         miSpeed5.Tag = "40";
         miSpeed5.Text = "25 fps";
         miSpeed5.Click += new EventHandler (this.ts_simSpeed_Click);
         //
         // miSpeed6
         //
         miSpeed6.Image = global::MobileRobot.Studio.Properties.Resources.progressbar3;
         miSpeed6.Name = "miSpeed6";
         miSpeed6.Size = new Size (158, 22);
         miSpeed6.Tag = "67";
         miSpeed6.Text = "15 fps";
         miSpeed6.Click += new EventHandler (this.ts_simSpeed_Click);
         //
         // miSpeed7
         //
         miSpeed7.Image = global::MobileRobot.Studio.Properties.Resources.progressbar2;
         miSpeed7.Name = "miSpeed7";
         miSpeed7.Size = new Size (158, 22);
         miSpeed7.Tag = "200";
         miSpeed7.Text = "5 fps (slow)";
         miSpeed7.Click += new EventHandler (this.ts_simSpeed_Click);
         //
         // miRepeat
         //
         miRepeat.Image = global::MobileRobot.Studio.Properties.Resources.rotate;
         miRepeat.Name = "miRepeat";
         miRepeat.Size = new Size (133, 22);
         miRepeat.Text = "Repeat";
         // Repeat in the menu toggles the same simControl.Repeat flag as the toolbar button.
         miRepeat.Click += new EventHandler (this.ts_simRepeat_Click);
         //
         // toolsToolStripMenuItem
         //
         toolsToolStripMenuItem.DropDownItems.AddRange (new ToolStripItem[] {miWorldEditor, miCommandEditor});
         toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
         toolsToolStripMenuItem.Size = new System.Drawing.Size (44, 20);
         toolsToolStripMenuItem.Text = "Tools";
         //
         // miWorldEditor
         //
         miWorldEditor.Image         = global::MobileRobot.Studio.Properties.Resources.rrt;
         miWorldEditor.Name          = "miWorldEditor";
         miWorldEditor.ShortcutKeys  = Keys.W | Keys.Control;
         miWorldEditor.Size          = new System.Drawing.Size (214, 22);
         miWorldEditor.Text          = "World editor...";
         // Opens a WorldEditor on the engine's current project file name; this item is not
         // disabled before a load.
         miWorldEditor.Click        += new EventHandler (this.miWorldEditor_Click);
         //
         // miCommandEditor
         //
         miCommandEditor.Image         = global::MobileRobot.Studio.Properties.Resources.compile;
         miCommandEditor.Name          = "miCommandEditor";
         miCommandEditor.ShortcutKeys  = Keys.C | Keys.Control;
         miCommandEditor.Size          = new System.Drawing.Size(214, 22);
         miCommandEditor.Text          = "Command editor...";
         // Opens a CommandEditor on the engine's CanServer.
         miCommandEditor.Click        += new EventHandler(this.miCommandEditor_Click);
         //
         // helpToolStripMenuItem
         //
         helpToolStripMenuItem.DropDownItems.AddRange (new ToolStripItem[] {miAbout});
         helpToolStripMenuItem.Name = "helpToolStripMenuItem";
         helpToolStripMenuItem.Size = new System.Drawing.Size (40, 20);
         helpToolStripMenuItem.Text = "Help";
         //
         // miAbout
         //
         miAbout.Image = global::MobileRobot.Studio.Properties.Resources.help;
         miAbout.Name = "miAbout";
         miAbout.Size = new System.Drawing.Size(126, 22);
         miAbout.Text = "About...";
         // Shows the About dialog modally and disposes it when it closes.
         miAbout.Click += new System.EventHandler(miAbout_Click);
         //
         // statusStrip1
         //
         statusStrip1.Items.AddRange (new ToolStripItem[] {tsFileName});
         statusStrip1.Location  = new System.Drawing.Point (0, 344);
         statusStrip1.Name      = "statusStrip1";
         statusStrip1.Size      = new System.Drawing.Size (492, 22);
         statusStrip1.TabIndex  = 5;
         statusStrip1.Text      = "statusStrip1";
         //
         // tsFileName
         //
         tsFileName.Name = "tsFileName";
         tsFileName.Size = new System.Drawing.Size(129, 17);
         // Initial status text; LoadProject replaces it with the project file name once a model
         // loads.
         tsFileName.Text = "Intro Mobile Robot Studio";
         //
         // tss_Main
         //
         tss_Main.Dock = DockStyle.None;
         // Toolbar order: file actions, view toggles, planning, editors, frame stepping, playback,
         // speed, repeat and zoom. Separators split these groups.
         tss_Main.Items.AddRange (new ToolStripItem[] {tsLoad, tsRefresh, toolStripSeparator8, ts_Hud, ts_Wire,
                                  ts_manual, toolStripSeparator7, tsBuildRRT, toolStripSeparator6, tsWorldEditor, 
                                  tsCommandEditor, toolStripSeparator11, ts_simFirst,ts_simPrevious, ts_simNext,
                                  ts_simLast, ts_simStart, ts_simPause, ts_simStop, ts_simSpeed, ts_simRepeat,
                                  toolStripSeparator2, tsZoomMinus, tsZoomPlus});
         tss_Main.Location = new System.Drawing.Point (3, 0);
         tss_Main.Name     = "tss_Main";
         tss_Main.Size     = new Size (500, 25);
         tss_Main.TabIndex = 6;
         tss_Main.Text     = "toolStrip1";
         //
         // tsLoad
         //                           
         tsLoad.DisplayStyle = ToolStripItemDisplayStyle.Image;
         tsLoad.Image = global::MobileRobot.Studio.Properties.Resources.open;
         tsLoad.ImageTransparentColor = System.Drawing.Color.Magenta;
         tsLoad.Name = "tsLoad";
         tsLoad.Size = new System.Drawing.Size (23, 22);
         tsLoad.Text = "Load project";
         tsLoad.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
         tsLoad.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
         tsLoad.ToolTipText = "Load...";
         // The toolbar Load button and miLoad share this handler.
         tsLoad.Click        += new EventHandler (this.tsLoad_Click);
         //                          
         // tsRefresh
         //                           
         tsRefresh.DisplayStyle = ToolStripItemDisplayStyle.Image;
         tsRefresh.Image = global::MobileRobot.Studio.Properties.Resources.refresh;
         tsRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
         tsRefresh.Name = "tsRefresh";
         tsRefresh.Size = new System.Drawing.Size (23, 22);
         tsRefresh.Text = "Reload project";
         // Reload from the toolbar is not disabled at startup. If no project has loaded,
         // miReload_Click still calls LoadProject, and LoadProject takes its missing-file branch
         // when the name does not exist.
         tsRefresh.Click     += new EventHandler (this.miReload_Click);
         //
         // toolStripSeparator8
         //
         toolStripSeparator8.Name = "toolStripSeparator8";
         toolStripSeparator8.Size = new System.Drawing.Size(6, 25);
         //                          
         // ts_Hud
         //                            
         ts_Hud.DisplayStyle     = ToolStripItemDisplayStyle.Image;
         ts_Hud.Image            = global::MobileRobot.Studio.Properties.Resources.info;
         ts_Hud.ImageTransparentColor = System.Drawing.Color.Magenta;
         ts_Hud.Name             = "ts_Hud";
         ts_Hud.Size             = new System.Drawing.Size(23, 22);
         ts_Hud.Text             = "Show DirectX info";
         ts_Hud.Click           += new EventHandler (this.ts_Hud_Click);
         //                          
         // ts_Wire
         //                            
         ts_Wire.DisplayStyle    = ToolStripItemDisplayStyle.Image;
         ts_Wire.Image           = global::MobileRobot.Studio.Properties.Resources.wire;
         ts_Wire.ImageTransparentColor = System.Drawing.Color.Magenta;
         ts_Wire.Name            = "ts_Wire";
         ts_Wire.Size            = new System.Drawing.Size (23, 22);
         ts_Wire.Text            = "Wire model";
         ts_Wire.Click          += new EventHandler (this.ts_Wire_Click);
         //                          
         // ts_manual
         //                            
         ts_manual.DisplayStyle  = ToolStripItemDisplayStyle.Image;
         ts_manual.Image         = global::MobileRobot.Studio.Properties.Resources.manual;
         ts_manual.ImageTransparentColor = System.Drawing.Color.Magenta;
         ts_manual.Name          = "ts_manual";
         ts_manual.Size          = new System.Drawing.Size (23, 22);
         ts_manual.Text          = "Manual projection";
         ts_manual.Click        += new EventHandler (this.ts_Manual_Click);
         //
         // toolStripSeparator7
         //
         toolStripSeparator7.Name = "toolStripSeparator7";
         toolStripSeparator7.Size = new System.Drawing.Size (6, 25);
         //                          
         // tsBuildRRT
         //                            
         tsBuildRRT.DisplayStyle = ToolStripItemDisplayStyle.Image;
         // Disabled until LoadProject sets it from IsModelLoaded, matching the Planning menu.
         tsBuildRRT.Enabled      = false;
         tsBuildRRT.Image        = global::MobileRobot.Studio.Properties.Resources.rrts;
         tsBuildRRT.ImageTransparentColor = System.Drawing.Color.Magenta;
         tsBuildRRT.Name         = "tsBuildRRT";
         tsBuildRRT.Size         = new System.Drawing.Size (23, 22);
         tsBuildRRT.Text         = "Build RRT...";
         tsBuildRRT.Click       += new EventHandler (this.miBuildRRT_Click);
         //
         // toolStripSeparator6
         //
         toolStripSeparator6.Name = "toolStripSeparator6";
         toolStripSeparator6.Size = new System.Drawing.Size (6, 25);
         //                          
         // tsWorldEditor
         //                            
         tsWorldEditor.DisplayStyle = ToolStripItemDisplayStyle.Image;
         tsWorldEditor.Image = global::MobileRobot.Studio.Properties.Resources.rrt;
         tsWorldEditor.ImageTransparentColor = System.Drawing.Color.Magenta;
         tsWorldEditor.Name = "tsWorldEditor";
         tsWorldEditor.Size = new System.Drawing.Size(23, 22);
         tsWorldEditor.Text = "World editor...";
         tsWorldEditor.TextAlign = ContentAlignment.BottomCenter;
         tsWorldEditor.TextImageRelation = TextImageRelation.ImageAboveText;
         // The toolbar World editor button reuses the menu handler.
         tsWorldEditor.Click += new System.EventHandler(this.miWorldEditor_Click);
         //                          
         // tsCommandEditor
         //                            
         tsCommandEditor.DisplayStyle = ToolStripItemDisplayStyle.Image;
         tsCommandEditor.Image = global::MobileRobot.Studio.Properties.Resources.compile;
         tsCommandEditor.ImageTransparentColor = System.Drawing.Color.Magenta;
         tsCommandEditor.Name = "tsCommandEditor";
         tsCommandEditor.Size = new System.Drawing.Size(23, 22);
         tsCommandEditor.Text = "Command editor...";
         tsCommandEditor.TextAlign = ContentAlignment.BottomCenter;
         tsCommandEditor.TextImageRelation = TextImageRelation.ImageAboveText;
         // The toolbar Command editor button reuses the menu handler.
         tsCommandEditor.Click += new System.EventHandler(this.miCommandEditor_Click);
         //
         // toolStripSeparator11
         //
         toolStripSeparator11.Name = "toolStripSeparator11";
         toolStripSeparator11.Size = new System.Drawing.Size(6, 25);
         //                          
         // ts_simFirst
         //                            
         ts_simFirst.DisplayStyle    = ToolStripItemDisplayStyle.Image;
         // Frame-step buttons start disabled. simControl_OnUpdate enables them only in the Pause
         // state and disables them in Play and Stop.
         ts_simFirst.Enabled         = false;
         ts_simFirst.Image           = global::MobileRobot.Studio.Properties.Resources.ico_first;
         ts_simFirst.ImageTransparentColor = System.Drawing.Color.Magenta;
         ts_simFirst.Name            = "ts_simFirst";
         ts_simFirst.Size            = new System.Drawing.Size (23, 22);
         ts_simFirst.Text            = "First";
         ts_simFirst.TextAlign       = ContentAlignment.BottomCenter;
         ts_simFirst.TextImageRelation = TextImageRelation.ImageAboveText;
         ts_simFirst.Click          += new EventHandler (this.ts_simFirst_Click);
         //                          
         // ts_simPrevious
         //                            
         ts_simPrevious.DisplayStyle = ToolStripItemDisplayStyle.Image;
         ts_simPrevious.Enabled      = false;
         ts_simPrevious.Image        = global::MobileRobot.Studio.Properties.Resources.ico_rew;
         ts_simPrevious.ImageTransparentColor = System.Drawing.Color.Magenta;
         ts_simPrevious.Name         = "ts_simPrevious";
         ts_simPrevious.Size         = new System.Drawing.Size (23, 22);
         ts_simPrevious.Text         = "Prev.";
         ts_simPrevious.TextAlign    = ContentAlignment.BottomCenter;
         ts_simPrevious.TextImageRelation = TextImageRelation.ImageAboveText;
         ts_simPrevious.Click       += new EventHandler (this.ts_simPrevious_Click);
         //                          
         // ts_simNext
         //                            
         ts_simNext.DisplayStyle     = ToolStripItemDisplayStyle.Image;
         ts_simNext.Enabled          = false;
         ts_simNext.Image            = global::MobileRobot.Studio.Properties.Resources.ico_ff;
         ts_simNext.ImageTransparentColor = System.Drawing.Color.Magenta;
         ts_simNext.Name             = "ts_simNext";
         ts_simNext.Size             = new System.Drawing.Size (23, 22);
         ts_simNext.Text             = "Next";
         ts_simNext.TextAlign        = ContentAlignment.BottomCenter;
         ts_simNext.TextImageRelation = TextImageRelation.ImageAboveText;
         ts_simNext.Click           += new EventHandler (this.ts_simNext_Click);
         //                          
         // ts_simLast
         //                            
         ts_simLast.DisplayStyle     = ToolStripItemDisplayStyle.Image;
         ts_simLast.Enabled          = false;
         ts_simLast.Image            = global::MobileRobot.Studio.Properties.Resources.ico_last;
         ts_simLast.ImageTransparentColor = System.Drawing.Color.Magenta;
         ts_simLast.Name             = "ts_simLast";
         ts_simLast.Size             = new System.Drawing.Size (23, 22);
         ts_simLast.Text             = "Last";
         ts_simLast.TextAlign        = ContentAlignment.BottomCenter;
         ts_simLast.TextImageRelation = TextImageRelation.ImageAboveText;
         ts_simLast.Click           += new EventHandler (this.ts_simLast_Click);
         //                          
         // ts_simStart
         //                            
         ts_simStart.DisplayStyle   = ToolStripItemDisplayStyle.Image;
         ts_simStart.Image          = global::MobileRobot.Studio.Properties.Resources.ico_play;
         ts_simStart.ImageTransparentColor = System.Drawing.Color.Magenta;
         ts_simStart.Name           = "ts_simStart";
         ts_simStart.Size           = new System.Drawing.Size(23, 22);
         ts_simStart.Text           = "Start";
         ts_simStart.TextAlign      = ContentAlignment.BottomCenter;
         ts_simStart.TextImageRelation = TextImageRelation.ImageAboveText;
         // Start is the only playback button enabled at startup. Its handler checks for a found
         // path itself and offers to build one if none exists.
         ts_simStart.Click         += new EventHandler (this.ts_simStart_Click);
         //                          
         // ts_simPause
         //                            
         ts_simPause.DisplayStyle   = ToolStripItemDisplayStyle.Image;
         ts_simPause.Enabled        = false;
         ts_simPause.Image          = global::MobileRobot.Studio.Properties.Resources.ico_pause;
         ts_simPause.ImageTransparentColor = System.Drawing.Color.Magenta;
         ts_simPause.Name           = "ts_simPause";
         ts_simPause.Size           = new System.Drawing.Size(23, 22);
         ts_simPause.Text           = "Pause";
         ts_simPause.TextAlign      = ContentAlignment.BottomCenter;
         ts_simPause.TextImageRelation = TextImageRelation.ImageAboveText;
         // Pause starts disabled and becomes enabled once simControl reports Play or Pause.
         ts_simPause.Click         += new EventHandler (this.ts_simPause_Click);
         //                          
         // ts_simStop
         //                            
         ts_simStop.DisplayStyle    = ToolStripItemDisplayStyle.Image;
         ts_simStop.Enabled         = false;
         ts_simStop.Image           = global::MobileRobot.Studio.Properties.Resources.ico_stop;
         ts_simStop.ImageTransparentColor = System.Drawing.Color.Magenta;
         ts_simStop.Name            = "ts_simStop";
         ts_simStop.Size            = new System.Drawing.Size(23, 22);
         ts_simStop.Text            = "Stop";
         ts_simStop.TextAlign       = ContentAlignment.BottomCenter;
         ts_simStop.TextImageRelation = TextImageRelation.ImageAboveText;
         // Stop is enabled only while playing or paused, as set in simControl_OnUpdate.
         ts_simStop.Click          += new EventHandler (this.ts_simStop_Click);
         //                          
         // ts_simSpeed
         //                            
         ts_simSpeed.DisplayStyle    = ToolStripItemDisplayStyle.Image;
         ts_simSpeed.DropDownItems.AddRange (new ToolStripItem[] {ts_simSpeed1, ts_simSpeed2, ts_simSpeed3, ts_simSpeed4, ts_simSpeed5, ts_simSpeed6, ts_simSpeed7});
         ts_simSpeed.Image           = global::MobileRobot.Studio.Properties.Resources.progressbar5;
         ts_simSpeed.ImageTransparentColor = System.Drawing.Color.Magenta;
         ts_simSpeed.Name            = "ts_simSpeed";
         ts_simSpeed.Size            = new Size (32, 22);
         // The initial interval is "100", which none of the speed items carries. ts_simStart_Click
         // uses it until the user picks a speed.
         ts_simSpeed.Tag             = "100";
         ts_simSpeed.Text            = "Speed of animation";
         //
         // ts_simSpeed1
         //
         ts_simSpeed1.Image = global::MobileRobot.Studio.Properties.Resources.progressbar8;
         ts_simSpeed1.Name = "ts_simSpeed1";
         ts_simSpeed1.Size = new Size (158, 22);
         ts_simSpeed1.Text = "100 fps (quick)";
         ts_simSpeed1.Tag = "10";
         // Toolbar speed items carry the same Tag values as the menu speed items, so either list
         // sets the same interval.
         ts_simSpeed1.Click += new EventHandler (this.ts_simSpeed_Click);
         //
         // ts_simSpeed2
         //
         ts_simSpeed2.Image = global::MobileRobot.Studio.Properties.Resources.progressbar7;
         ts_simSpeed2.Name = "ts_simSpeed2";
         ts_simSpeed2.Size = new Size (158, 22);
         ts_simSpeed2.Text = "80 fps";
         ts_simSpeed2.Tag = "12";
         ts_simSpeed2.Click += new EventHandler (this.ts_simSpeed_Click);
         //
         // ts_simSpeed3
         //
         ts_simSpeed3.Image = global::MobileRobot.Studio.Properties.Resources.progressbar6;
         ts_simSpeed3.Name = "ts_simSpeed3";
         ts_simSpeed3.Size = new Size (158, 22);
         ts_simSpeed3.Text = "60 fps";
         ts_simSpeed3.Tag = "17";
         ts_simSpeed3.Click += new EventHandler (this.ts_simSpeed_Click);
         //
         // ts_simSpeed4
         //
         ts_simSpeed4.Image = global::MobileRobot.Studio.Properties.Resources.progressbar5;
         ts_simSpeed4.Name = "ts_simSpeed4";
         ts_simSpeed4.Size = new Size (158, 22);
         ts_simSpeed4.Text = "40 fps (normal)";
         ts_simSpeed4.Tag = "25";
         ts_simSpeed4.Click += new EventHandler (this.ts_simSpeed_Click);
         //
         // ts_simSpeed5
         //
         ts_simSpeed5.Image = global::MobileRobot.Studio.Properties.Resources.progressbar4;
         ts_simSpeed5.Name = "ts_simSpeed5";
         ts_simSpeed5.Size = new Size (158, 22);
         ts_simSpeed5.Text = "25 fps";
         ts_simSpeed5.Tag = "40";
         ts_simSpeed5.Click += new EventHandler (this.ts_simSpeed_Click);
         //
         // ts_simSpeed6
         //
         ts_simSpeed6.Image = global::MobileRobot.Studio.Properties.Resources.progressbar3;
         ts_simSpeed6.Name = "ts_simSpeed6";
         ts_simSpeed6.Size = new Size (158, 22);
         ts_simSpeed6.Text = "15 fps";
         ts_simSpeed6.Tag = "67";
         ts_simSpeed6.Click += new EventHandler (this.ts_simSpeed_Click);
         //
         // ts_simSpeed7
         //
         ts_simSpeed7.Image = global::MobileRobot.Studio.Properties.Resources.progressbar2;
         ts_simSpeed7.Name = "ts_simSpeed7";
         ts_simSpeed7.Size = new Size (158, 22);
         ts_simSpeed7.Text = "5 fps (slow)";
         ts_simSpeed7.Tag = "200";
         ts_simSpeed7.Click += new EventHandler (this.ts_simSpeed_Click);
         //                          
         // ts_simRepeat
         //                            
         ts_simRepeat.CheckOnClick   = true;
         ts_simRepeat.DisplayStyle   = ToolStripItemDisplayStyle.Image;
         ts_simRepeat.Image          = global::MobileRobot.Studio.Properties.Resources.rotate;
         ts_simRepeat.ImageTransparentColor = System.Drawing.Color.Magenta;
         ts_simRepeat.Name           = "ts_simRepeat";
         ts_simRepeat.Size           = new System.Drawing.Size (23, 22);
         ts_simRepeat.Text           = "Repeat animation";
         // CheckOnClick flips Checked before Click is raised. The handler then assigns Checked
         // from the toggled simControl.Repeat, so both sources end up on the same value.
         ts_simRepeat.Click         += new EventHandler (this.ts_simRepeat_Click);
         //
         // toolStripSeparator2
         //
         toolStripSeparator2.Name = "toolStripSeparator2";
         toolStripSeparator2.Size = new System.Drawing.Size (6, 25);
         //                          
         // tsZoomMinus
         //                            
         tsZoomMinus.DisplayStyle    = ToolStripItemDisplayStyle.Image;
         // Toolbar zoom buttons start disabled along with the zoom menu items.
         tsZoomMinus.Enabled         = false;
         tsZoomMinus.Image           = global::MobileRobot.Studio.Properties.Resources.zoom_minus;
         tsZoomMinus.ImageTransparentColor = System.Drawing.Color.Magenta;
         tsZoomMinus.Name            = "tsZoomMinus";
         tsZoomMinus.Size            = new System.Drawing.Size (23, 22);
         tsZoomMinus.Text            = "Zoom -";
         tsZoomMinus.Click          += new EventHandler (this.tsZoomMinus_Click);
         //                          
         // tsZoomPlus
         //                            
         tsZoomPlus.DisplayStyle     = ToolStripItemDisplayStyle.Image;
         tsZoomPlus.Enabled          = false;
         tsZoomPlus.Image            = global::MobileRobot.Studio.Properties.Resources.zoom_plus;
         tsZoomPlus.ImageTransparentColor = System.Drawing.Color.Magenta;
         tsZoomPlus.Name             = "tsZoomPlus";
         tsZoomPlus.Size             = new System.Drawing.Size (23, 22);
         tsZoomPlus.Text             = "Zoom +";
         // Zoom + lowers ZoomFactor and Zoom - raises it, each by 0.1; see the two handlers.
         tsZoomPlus.Click           += new EventHandler (this.tsZoomPlus_Click);                          
         //
         // toolStripContainer
         //
         toolStripContainer.BottomToolStripPanelVisible = false;
         // 
         // toolStripContainer.ContentPanel
         // 
         toolStripContainer.ContentPanel.Controls.Add (viewport3d);
         // The viewport fills the content panel of the tool strip container, which itself docks to
         // fill the form below the menu.
         toolStripContainer.ContentPanel.Size = new System.Drawing.Size (492, 295);
         toolStripContainer.Dock = DockStyle.Fill;
         // Only the top tool strip panel stays visible; the left, right and bottom panels are
         // hidden so the toolbar cannot be docked there.
         toolStripContainer.LeftToolStripPanelVisible = false;
         toolStripContainer.Location = new System.Drawing.Point (0, 24);
         toolStripContainer.Name = "toolStripContainer";
         toolStripContainer.RightToolStripPanelVisible = false;
         toolStripContainer.Size = new Size(492, 320);
         toolStripContainer.TabIndex = 0;
         toolStripContainer.Text = "toolStripContainer1";
         //
         // toolStripContainer.TopToolStripPanel
         //
         toolStripContainer.TopToolStripPanel.Controls.Add (tss_Main);
         // viewState is given this form as its ParentForm.
         viewState.ParentForm = this;
         //                          
         // viewport3d
         //                            
         viewport3d.Dock        = DockStyle.Fill;
         viewport3d.Location    = new System.Drawing.Point (0, 0);
         viewport3d.Name        = "viewport3d";
         // Objects starts null here. LoadProject calls viewport3d.Reset before it adds to Objects,
         // and no objects are added in the designer.
         viewport3d.Objects     = null;
         // HUD and intro start off here; OnShown turns both on for the empty view, and LoadProject
         // turns the intro off once a model is shown.
         viewport3d.ShowHud     = false;
         viewport3d.ShowIntro   = false;
         viewport3d.Size        = new System.Drawing.Size (492, 295);
         viewport3d.TabIndex    = 2;
         viewport3d.Text        = "viewport3d1";
         // ZoomFactor starts at 0.0. Each zoom click moves it by 0.1, so one Zoom - click gives
         // 0.1 and one Zoom + click gives -0.1 from here.
         viewport3d.ZoomFactor  = 0.0;
         //
         // simControl
         //
         simControl.Interval   = 100;
         // PauseOnEnd starts false and is set true on each start, so playback stops on the last
         // frame in the paused state.
         simControl.PauseOnEnd = false;
         simControl.Repeat     = false;
         // OnUpdate moves the robot and refreshes the controls; OnStart and OnStop show and hide
         // the path polyline in the viewport.
         simControl.OnUpdate  += new UpdateSimulationHandler (this.simControl_OnUpdate);
         simControl.OnStart   += new UpdateSimulationHandler (this.simControl_OnStart);
         simControl.OnStop    += new UpdateSimulationHandler (this.simControl_OnStop);
         //
         // MainForm
         //
         AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
         AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         // Client area of 492 by 366 holds the menu (24 high), the container (320) and the status
         // strip (22).
         ClientSize = new System.Drawing.Size(492, 366);
         Controls.Add (toolStripContainer);
         Controls.Add (statusStrip1);
         Controls.Add (menuStrip1);
         Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
         // The form is an MDI container.
         IsMdiContainer = true;
         MainMenuStrip = menuStrip1;
         // Minimum window size stops the viewport and toolbar from shrinking below 500 by 400.
         MinimumSize = new System.Drawing.Size(500, 400);
         Name = "MainForm";
         Text = "Mobile robot studio";
         // Each ResumeLayout(false) undoes one SuspendLayout from the start of the method without
         // forcing layout. The following PerformLayout calls then lay out each strip once.
         menuStrip1.ResumeLayout(false);
         menuStrip1.PerformLayout();
         statusStrip1.ResumeLayout(false);
         statusStrip1.PerformLayout();
         tss_Main.ResumeLayout (false);
         tss_Main.PerformLayout ();
         toolStripContainer.ContentPanel.ResumeLayout (false);
         toolStripContainer.TopToolStripPanel.ResumeLayout (false);
         toolStripContainer.TopToolStripPanel.PerformLayout ();
         toolStripContainer.ResumeLayout (false);
         toolStripContainer.PerformLayout ();
         ResumeLayout(false);
         PerformLayout();
      }
      #region Navigation
      // Summary: Action. Use on form show event.
      protected override void OnShown (EventArgs e)
      {
         // GetCommandLineArgs returns the executable path first, so a length of 2 means exactly
         // one argument was given, and that argument is taken as the project file.
         string[] commands = System.Environment.GetCommandLineArgs();
         if (commands.Length == 2)
         {
            String fileName = commands[1];                        
            // A file passed on the command line is loaded immediately. LoadProject shows an error
            // and the intro view itself if the file does not exist.
            LoadProject (fileName);
         }
         else
         {
            #region Initialize empty view
            // With no argument, or with more than one, the viewport is reset to the intro screen
            // with rendering and the HUD on and manual world control off.
            viewport3d.Reset     ();
            viewport3d.EnableRender    = true;
            viewport3d.ShowHud         = true;
            viewport3d.ShowIntro       = true;
            viewport3d.EnableWorldManual = false;
            #endregion
         }
      }
      #endregion
      #region Editors
      // Summary: Action. Initialize and show sub-editor
      private void miWorldEditor_Click (object sender, EventArgs e)
      {
         // The editor receives only the file name, so it reads the project on its own instead of
         // sharing _engine. LoadProject must be called before Show.
         WorldEditor worldEditor = new WorldEditor (_engine.ProjectFileName);
         worldEditor.StartPosition = FormStartPosition.CenterParent;
         //--------------------------------------------------------------------------
         worldEditor.LoadProject ();               
         // Shown modeless, so the main form stays usable. Changes made in the editor reach this
         // form only if the user reloads the project.
         worldEditor.Show ();         
      }
      // Summary: Action. Initialize and show sub-editor
      private void miCommandEditor_Click(object sender, EventArgs e)
      {
         // The command editor is also modeless and is given the engine's CanServer.
         CommandEditor commandEditor = new CommandEditor (_engine.CanServer);
         commandEditor.StartPosition = FormStartPosition.CenterParent;
         //------------------------------------------------------------------------
         commandEditor.Show ();
      }
      #endregion
      #region Simulation control
      /// <summary>
      /// Each frame-step handler only forwards to simControl. The resulting OnUpdate moves the
      /// robot and updates the HUD.
      /// </summary>
      private void ts_simFirst_Click(object sender, EventArgs e)
      {
         simControl.First ();         
      }
      private void ts_simPrevious_Click(object sender, EventArgs e)
      {
         simControl.Previous ();         
      }
      private void ts_simNext_Click(object sender, EventArgs e)
      {
         simControl.Next ();         
      }
      private void ts_simLast_Click(object sender, EventArgs e)
      {
         simControl.Last ();         
      }
      private void ts_simStart_Click(object sender, EventArgs e)
      {         
         // Playback needs a found RRT path. Without one the user is offered to build the RRT
         // instead.
         if (_engine.RRT.PathFinded)
         {
            // The path is rebuilt on every start from the engine's current RRT. The argument is
            // the wall polygon's diagonal length divided by 500; for example, a diagonal of 10
            // gives 0.02, so the value scales with the size of the world.
            _robotPath = _engine.RRT.CreateRobotPath( _engine.Model.Wall.Polygon.DiagonalLength / 500 );               
            //--------------------------------------------------
            simControl.Init (_robotPath.Count);
            // The frame count comes from the new path's Count, so CurrentFrame stays within the
            // list that simControl_OnUpdate indexes.
            simControl.PauseOnEnd = true;
            // The interval comes from the speed button's Tag, which is "100" until a speed item
            // has been chosen.
            simControl.Interval   = Convert.ToInt32 (ts_simSpeed.Tag);                        
            //--------------------------------------------------
            simControl.Start ();
            // Focus is returned to the viewport after each playback command, so keyboard input
            // goes to the 3D view rather than the toolbar.
            this.viewport3d.Focus();
         }
         else
         {
            // Shown when the engine reports no found path, for example before any RRT has been
            // built or after Clear RRT.
            DialogResult answer = MessageBox.Show ("Path is not exist! Build RRT?", this.Text, 
                                                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            // Yes opens the RRT editor through the same handler as the Build RRT command. The
            // simulation does not start by itself; the user must press Start again.
            if (answer == DialogResult.Yes)
               miBuildRRT_Click (miBuildRRT, EventArgs.Empty);
         }
      }
      /// <summary>
      /// Pausing is handled by simControl, which then reports the Pause state through OnUpdate and
      /// enables the frame-step controls.
      /// </summary>
      private void ts_simPause_Click(object sender, EventArgs e)
      {
         simControl.Pause ();
         this.viewport3d.Focus();
      }
      /// <summary>
      /// After Stop, simControl raises OnStop, whose handler removes the path polyline from the
      /// viewport.
      /// </summary>
      private void ts_simStop_Click(object sender, EventArgs e)
      {
         simControl.Stop ();
         this.viewport3d.Focus();
      }
      /// <summary>
      /// Any sender that is not a menu item, or whose Tag does not convert to an integer, makes the
      /// block throw. The catch then drops the change and leaves the previous speed in place.
      /// </summary>
      private void ts_simSpeed_Click(object sender, EventArgs e)
      {
         try
         {
            // Works for both the menu speed items and the toolbar speed items, since all of them
            // are ToolStripMenuItem instances.
            ToolStripMenuItem elem = sender as ToolStripMenuItem;
            // Copying the Tag and Image to the split button makes the next Start use this speed
            // and shows the chosen bar icon on the toolbar.
            ts_simSpeed.Tag = elem.Tag;
            ts_simSpeed.Image = elem.Image;
            // The interval also changes at once on the running simulation, so speed can be changed
            // during playback.
            simControl.Interval = Convert.ToInt32 (elem.Tag);
            this.viewport3d.Focus();
         }
         catch { }
      }
      /// <summary>
      /// simControl.Repeat holds the repeat setting; the toolbar and menu check marks are set from
      /// it after toggling.
      /// </summary>
      private void ts_simRepeat_Click(object sender, EventArgs e)
      {
         simControl.Repeat = !simControl.Repeat;
         ts_simRepeat.Checked = simControl.Repeat;
         miRepeat.Checked = simControl.Repeat;
         this.viewport3d.Focus();
      }
      /// <summary>
      /// Called by simControl for each frame and each state change. It updates control
      /// availability, moves the robot, and rewrites the HUD lines.
      /// </summary>
      private void simControl_OnUpdate(SimulationControl simControl, SimulationState state)
      {
         try {
            
            // Play locks out frame stepping and Start; Pause enables every control; Stop leaves
            // only Start enabled. Any other state leaves the enabled flags as they were.
            switch (state)
            {
               // While paused, Start is enabled again so playback can resume from the current
               // frame.
               case SimulationState.Pause:
                  #region Pause
                  ts_simFirst.Enabled    = true;
                  ts_simLast.Enabled     = true;
                  ts_simNext.Enabled     = true;
                  ts_simPause.Enabled    = true;
                  ts_simPrevious.Enabled = true;
                  ts_simStart.Enabled    = true;
                  ts_simStop.Enabled     = true;
                  mi_simPause.Enabled    = true;
                  mi_simStart.Enabled    = true;
                  mi_simStop.Enabled     = true;
                  mi_simFrame.Enabled    = true;               
                  #endregion
                  break;
               // While playing, only Pause and Stop remain usable.
               case SimulationState.Play:
                  #region Play
                  ts_simFirst.Enabled    = false;
                  ts_simLast.Enabled     = false;
                  ts_simNext.Enabled     = false;
                  ts_simPause.Enabled    = true;
                  ts_simPrevious.Enabled = false;
                  ts_simStart.Enabled    = false;
                  ts_simStop.Enabled     = true;
                  mi_simPause.Enabled    = true;
                  mi_simStart.Enabled    = false;
                  mi_simStop.Enabled     = true;
                  mi_simFrame.Enabled    = false;                     
                  #endregion
                  break;
               // After Stop, Start is the only playback command left, along with the speed and
               // repeat controls, which are never disabled here.
               case SimulationState.Stop:
                  #region Stop
                  ts_simFirst.Enabled    = false;
                  ts_simLast.Enabled     = false;
                  ts_simNext.Enabled     = false;
                  ts_simPause.Enabled    = false;
                  ts_simPrevious.Enabled = false;
                  ts_simStart.Enabled    = true;
                  ts_simStop.Enabled     = false;
                  mi_simPause.Enabled    = false;
                  mi_simStart.Enabled    = true;
                  mi_simStop.Enabled     = false;
                  mi_simFrame.Enabled    = false;               
                  #endregion
                  break;
            }
            
            // The current frame indexes the path built at start. An exception here, such as a path
            // that has not been built yet, is swallowed by the catch below.
            RobotConfiguration conf = _robotPath[simControl.CurrentFrame];
            // The robot is placed from the configuration's X and Y location and its angle.
            _robot.Transform (conf.LocationX, conf.LocationY, conf.Angle);

            // The HUD text is rebuilt from scratch each frame, which replaces the
            // start-configuration lines written by LoadProject.
            viewport3d.Lines.Clear ();            
            viewport3d.Lines.Add(String.Format ("Loc.X: {0:F4}", conf.LocationX));
            viewport3d.Lines.Add(String.Format ("Loc.Y: {0:F4}", conf.LocationY));
            viewport3d.Lines.Add(String.Format ("Angle: {0:F4} ( {1:F0}° )", conf.Angle, conf.AngleInDegree));
            viewport3d.Lines.Add ("");
            // The frame shown is CurrentFrame + 1, so the first frame reads as 1 of N. The
            // progress value follows as a percentage.
            viewport3d.Lines.Add(String.Format (" {0} / {1} frame   {2}%", simControl.CurrentFrame+1, simControl.Frames, simControl.Progress));
            // Draws a 25-cell bar from Progress by integer division. At Progress 50 that gives
            // 50/4 = 12 filled cells and 25 - 12 = 13 empty cells, and at 100 all 25 cells are
            // filled.
            viewport3d.Lines.Add (("").PadLeft(simControl.Progress/4, '■') + ("").PadRight (25-simControl.Progress/4, '□'));            
         }          
         catch { }

         // DoEvents runs even when the block above threw. It lets the UI repaint and take clicks
         // such as Pause or Stop between frames.
         Application.DoEvents ();
      }
      /// <summary>
      /// Clears the drawn path when playback stops, so the polyline shows only during a run.
      /// </summary>
      private void simControl_OnStop  (SimulationControl simControl, SimulationState state)
      {
         // Setting the polyline to null removes it from the tree display.
         viewport3d.Tree3D.PolyLine = null;         
      }
      /// <summary>
      /// Draws the found path as a polyline when playback starts; with no found path nothing is
      /// drawn.
      /// </summary>
      private void simControl_OnStart (SimulationControl simControl, SimulationState state)
      {
         if (_engine.RRT.PathFinded)
            viewport3d.Tree3D.PolyLine = _engine.RRT.Path.ToPoints ();
      }
      #endregion 
      #region Project
      // Summary: Load project from file
      private void LoadProject(string fileName)
      {           
         #region Check file
         // A missing file shows an error and resets to the intro screen. _engine is left
         // untouched, so a project loaded earlier stays in the engine.
         if (!File.Exists (fileName))
         {
            MessageBox.Show ("File \"" + fileName + "\" is not exist!", this.Text, 
                              MessageBoxButtons.OK, MessageBoxIcon.Error);
            // Same reset as the empty view in OnShown. It also clears whatever scene was shown
            // before.
            viewport3d.Reset     ();
            viewport3d.EnableRender    = true;
            viewport3d.ShowHud         = true;
            viewport3d.ShowIntro       = true;
            viewport3d.EnableWorldManual = false;
         }
#endregion
         else
         {
            // Rendering is paused while the engine loads and the scene is rebuilt, so no frame
            // draws with half-built objects. It is turned back on below, whatever the load result.
            viewport3d.EnableRender = false;
            //------------------------------------------------------
            #region Load project
            try
            {
               // A load failure is reported but not rethrown. The rest of the method then relies
               // on IsModelLoaded to decide what to enable and draw.
               _engine.LoadProject (fileName);
            }
            catch (Exception ex)
            {
               // The exception text is appended to the message so the user sees why the engine
               // rejected the file.
               MessageBox.Show ("File \"" + fileName + "\" is corupted! " + ex.Message, this.Text, 
                                 MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            #endregion
            //------------------------------
            #region Form status
            // Menu items
            miZoomMinus.Enabled     = _engine.IsModelLoaded;
            // Every model-dependent command is enabled or disabled from the same flag, so a failed
            // load disables again what an earlier load had enabled.
            miZoomPlus.Enabled      = _engine.IsModelLoaded;
            tsZoomMinus.Enabled     = _engine.IsModelLoaded;
            tsZoomPlus.Enabled      = _engine.IsModelLoaded;
            miSimulation.Enabled    = _engine.IsModelLoaded;
            miPlanning.Enabled      = _engine.IsModelLoaded;
            // Reload becomes available only once a model is loaded, since it reuses
            // _engine.ProjectFileName.
            miReload.Enabled        = _engine.IsModelLoaded;            
            miProjectInfo.Enabled   = _engine.IsModelLoaded;
            // Toolbar items
            tsBuildRRT.Enabled      = _engine.IsModelLoaded;                     
            // fileName
            if (_engine.IsModelLoaded) tsFileName.Text = _engine.ProjectFileName;
#endregion
            //------------------------------                        
            if (_engine.IsModelLoaded)
            {
               #region Configure viewport3d
               // The viewport is reset before any object is added, so objects from an earlier
               // project are not left in the scene.
               viewport3d.Reset ();               
               // A null Device means the 3D objects cannot be created. In that case an error is
               // shown and the scene stays empty.
               if (viewport3d.Device != null)
               {                  
                  // The intro is hidden only when there is a device to show the model with.
                  viewport3d.ShowIntro       = false;                  
                  //---------------------------------------------------                  
                  // Wall
                  Wall3d wall3D = new Wall3d (viewport3d.Device);
                         // The wall is loaded from the engine's model. It is added to Objects
                         // after all the blocks.
                         wall3D.LoadObject (_engine, _engine.Model.Wall);
                  // One Block3D is created per model block, each loaded through the engine and
                  // added to the viewport in model order.
                  foreach (Block block in _engine.Model.Objects)
                  {
                     Block3D block3D = new Block3D (viewport3d.Device);
                             block3D.LoadObject (_engine, block);
                     viewport3d.Objects.Add (block3D);
                  }
               viewport3d.Objects.Add (wall3D);
                  // Robot                                       
                  _robot = new Robot3d (viewport3d.Device);
                  // Only the first robot in the robot model is shown and animated. A robot model
                  // with no robots makes this index throw.
                  Robot robot = _engine.RobotModel.Robots[ 0 ];
                  _robot.LoadObject (_engine, robot);
               // The robot is added last, after the wall, so it follows the blocks and the wall in
               // Objects.
               viewport3d.Objects.Add (_robot);
               //----------------------------------                  
               _robot.SetModelOffset (robot.XModel.OffsetX, robot.XModel.OffsetY, robot.XModel.OffsetZ);
               // Offset, scale and rotation come from the robot's XModel settings. Transform then
               // places the robot at its start configuration.
               _robot.SetModelScale (robot.XModel.ZoomX, robot.XModel.ZoomY, robot.XModel.ZoomZ);
               _robot.SetModelRotation (robot.XModel.AngleX, robot.XModel.AngleY, robot.XModel.AngleZ);
               // Placing the robot at ConfStart makes the first view match the HUD lines written
               // further down.
               _robot.Transform (robot.ConfStart.LocationX, robot.ConfStart.LocationY, robot.ConfStart.Angle);
               }
               else
               { 
                  // Shown when the viewport has no device. _robot is not reassigned in that case.
                  MessageBox.Show ("DirectX Error", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
               }

               // Once a model is loaded the HUD is shown and manual world control and wire style
               // are turned off. The toolbar and menu check marks are not updated here.
               viewport3d.ShowHud = true;               
               viewport3d.EnableWorldManual = false;
               viewport3d.WireStyle   = false;
               #endregion
            }

            // Rendering is turned back on whether the load succeeded or failed.
            viewport3d.EnableRender = true;

            #region Configure viewport3d
            if (_engine.IsModelLoaded)
            {
               // The HUD starts with the robot's start location and angle; playback later replaces
               // these lines.
               viewport3d.LinesShow = true;
               viewport3d.Lines.Clear ();
               // The start configuration is read again from the engine, so these lines appear even
               // when the device check above failed.
               RobotConfiguration conf = _engine.RobotModel.Robots[0].ConfStart;
               viewport3d.Lines.Add ( String.Format ("Loc.X: {0:F4}", conf.LocationX) );
               viewport3d.Lines.Add ( String.Format ("Loc.Y: {0:F4}", conf.LocationY) );
               viewport3d.Lines.Add ( String.Format ("Angle: {0:F4} ( {1:F0}° )", conf.Angle, conf.AngleInDegree) );

               // A path already found for this project is drawn right after loading, so the user
               // sees it before pressing Start.
               if (_engine.RRT.PathFinded)
                  viewport3d.Tree3D.PolyLine = _engine.RRT.Path.ToPoints ();
            }
            #endregion
         }         
      }
      #region File
      // Summary: Action. Load project
      private void tsLoad_Click(object sender, EventArgs e)
      {                  
         // The dialog result decides everything: on Cancel nothing is loaded and the current
         // project stays.
         OpenFileDialog ofd = new OpenFileDialog ();
         ofd.Title          = "Open mobile robot project";
         ofd.Filter         = "Mobile robot project(*.mrp)|*mrp";
         // Only a confirmed selection calls LoadProject. Its missing-file and load-failure
         // branches handle bad picks.
         if (ofd.ShowDialog () == DialogResult.OK)
         {
            LoadProject(ofd.FileName);            
         }
         // Focus returns to the viewport whether or not a file was chosen.
         viewport3d.Focus ();
      }
      // Summary: Action. Reload project
      private void miReload_Click(object sender, EventArgs e)
      {         
         // Reloads from the engine's stored file name, so changes saved in the world editor become
         // visible after a reload.
         LoadProject (_engine.ProjectFileName);                     
         viewport3d.Focus ();
      }
      // Summary: Action. Open project info
      private void miProjectInfo_Click(object sender, EventArgs e)
      {
         // ProjectInfo is given the engine itself and shown modally. It is disposed right after it
         // closes, since ShowDialog does not dispose the form.
         ProjectInfo projectInfo = new ProjectInfo (_engine);
         projectInfo.StartPosition = FormStartPosition.CenterParent;
         projectInfo.ShowDialog();
         projectInfo.Dispose();
      }
      // Summary: Action. Close the application window
      private void exitToolStripMenuItem_Click(object sender, EventArgs e)
      {
         // Closing the main form runs Dispose, which releases the designer components.
         Close ();
      }
      #endregion
      #endregion
      #region View
      // Summary: Action. Toggle manual projection
      private void ts_Manual_Click(object sender, EventArgs e)
      {
         // The viewport's EnableWorldManual holds the state; the toolbar and menu check marks are
         // copied from it after toggling.
         viewport3d.EnableWorldManual = !viewport3d.EnableWorldManual;
         ts_manual.Checked = viewport3d.EnableWorldManual;
         mi_Manual.Checked = viewport3d.EnableWorldManual;
      }
      // Summary: Action. Set model style to wire
      private void ts_Wire_Click(object sender, EventArgs e)
      {
         // Toggles wire drawing on the viewport and copies the new value to both check marks.
         viewport3d.WireStyle = !viewport3d.WireStyle;
         ts_Wire.Checked      = viewport3d.WireStyle;
         mi_Wire.Checked      = viewport3d.WireStyle;
      }
      // Summary: Action. Set hud visible property
      private void ts_Hud_Click (object sender, EventArgs e)
      {
         // Toggles the HUD. Both check marks follow ShowHud, which also corrects the menu item's
         // initial checked state on the first click.
         viewport3d.ShowHud = !viewport3d.ShowHud;
         ts_Hud.Checked     = viewport3d.ShowHud;
         mi_Hud.Checked     = viewport3d.ShowHud;
      }
      #endregion
      #region Planning      
      // Summary: Action. Builds RRT's
      private void miBuildRRT_Click(object sender, EventArgs e)
      {
         // The RRT editor works on the shared engine, so a path it builds is the one
         // ts_simStart_Click later reads through _engine.RRT.
         RrtsEditor rrtsEditor = new RrtsEditor (_engine);                                       
         // Clear is enabled as soon as the editor opens, before any tree is built.
         miClearRRT.Enabled   = true;
                                    

         // Shown modeless, so this handler returns at once and the user can keep working while the
         // editor is open.
         rrtsEditor.Show ();
      }
      // Summary: Action. Clears RRT's
      private void miClearRRT_Click(object sender, EventArgs e)
      {
         // Disables Clear until the next Build. The engine's RRT is then cleared, so PathFinded no
         // longer reports a path for Start.
         miClearRRT.Enabled   = false;
         _engine.RRT.Clear    ();
         // Initializing the simulation with 0 frames resets playback to an empty run after the
         // path is gone.
         simControl.Init      (0);
      }
      // Summary: Action. Save path
      private void miSave_Click(object sender, EventArgs e)
      {
         // Saves the engine's current path through its own SaveAs, which is given the engine as
         // well as the chosen file name.
         SaveFileDialog sfd      = new SaveFileDialog ();
         // With DefaultExt "xml" and AddExtension true, a name typed without an extension gets
         // ".xml" appended.
         sfd.DefaultExt          = "xml";
         sfd.Title               = "Save mobile robot path";
         sfd.Filter              = "Xml file(*.xml)|*.xml";
         sfd.AddExtension        = true;
         // Nothing is written if the dialog is cancelled.
         if (sfd.ShowDialog () == DialogResult.OK)
         {
            _engine.RRT.Path.SaveAs (sfd.FileName, _engine);
         }
      }
     #endregion
      #region Viewport3d functions
      // Summary: Action. Change zoom factor
      private void tsZoomMinus_Click(object sender, EventArgs e)
      {
         // Zoom - raises ZoomFactor by 0.1 and Zoom + lowers it by 0.1. From the initial 0.0, two
         // Zoom - clicks give 0.2.
         viewport3d.ZoomFactor += 0.1;
         viewport3d.Focus ();
      }
      // Summary: Action. Change zoom factor
      private void tsZoomPlus_Click(object sender, EventArgs e)
      {
         // Lowers ZoomFactor by 0.1 per click; no lower limit is applied here, so repeated clicks
         // can take it below zero.
         viewport3d.ZoomFactor -= 0.1;
         viewport3d.Focus ();
      }
      #endregion      
      // Summary: Action. Display program information
      void miAbout_Click(object sender, EventArgs e)
      {         
         // About is shown modally and disposed after it closes, like ProjectInfo.
         About about = new About ();         
         about.ShowDialog ();
         about.Dispose ();
      }
   }
}
