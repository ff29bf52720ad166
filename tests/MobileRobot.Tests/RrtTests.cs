/*
 * Runs the RRT planner on the sample project and checks that the paths it finds can be driven.
 * AssertDrivable requires the path to start at the start pose and end within StepSize of the goal.
 * Every pose must keep the robot outline inside the wall and off all blocks, and each step must
 * stay within the turn and distance limits. The tree grows randomly, so tests that need a path
 * retry BuildTree up to three times. Other tests cover an unreachable goal, centre-only planning
 * and Abort.
 */
using System;
using System.Linq;
using MobileRobot.Core;
using MobileRobot.Core.Rrt;
using MobileRobot.Core.World;
using MobileRobot.LinearAlgebra;
using Xunit;

namespace MobileRobot.Tests
{
    public class RrtTests
    {
        private static double Turn(RobotConfiguration a, RobotConfiguration b)
        {
            // Wraps the heading change into [-π, π]. For example, from 3.0 to -3.0 the raw
            // difference of -6 becomes -6 + 2π ≈ 0.283.
            return Math.IEEERemainder(b.Angle - a.Angle, 2 * Math.PI);
        }

        private static void AssertDrivable(MobileRobotEngine engine, RapidlyExploringRandomTree rrt, Robot robot)
        {
            RobotPath path = rrt.Path;
            Assert.Equal(robot.ConfStart.Location.ToString(), path[0].Location.ToString());
            Assert.True(Point.Distance(path[path.Count - 1].Location, robot.ConfEnd.Location) <= rrt.StepSize);
            for (int i = 0; i < path.Count; i++)
            {
                Polygon outline = robot.PlacePolygon(path[i]);
                // Every corner of the placed outline must lie inside the wall polygon.
                Assert.All(outline.Points, p => Assert.True(CollisionDetection.IntersectPointPolygon(p, engine.Model.Wall.Polygon)));
                foreach (Block block in engine.Model.Objects)
                    Assert.False(CollisionDetection.IntersectPolygonPolygon(outline, block.Polygon) || CollisionDetection.IntersectPolygonPolygon(block.Polygon, outline));
                if (i > 0)
                {
                    // Turns must fall between -MaxTurnLeft and MaxTurnRight. The 1e-9 margin
                    // absorbs rounding.
                    Assert.InRange(Turn(path[i - 1], path[i]), -rrt.MaxTurnLeft - 1e-9, rrt.MaxTurnRight + 1e-9);
                    Assert.True(Point.Distance(path[i - 1].Location, path[i].Location) <= rrt.StepSize + 1e-9);
                }
            }
        }

        private static double Length(RobotPath path)
        {
            double length = 0;
            for (int i = 1; i < path.Count; i++) length += Point.Distance(path[i - 1].Location, path[i].Location);
            return length;
        }

        [Fact]
        public void BuildTreeFindsADrivablePathAndOptimalizeShortensIt()
        {
            MobileRobotEngine engine = Sample.Load();
            RapidlyExploringRandomTree rrt = engine.RRT;
            Robot robot = engine.RobotModel.Robots[0];
            int events = 0;
            // BuildingTree fires once per iteration. The counter is reset before each attempt, so
            // it only covers the last build.
            rrt.BuildingTree += sender => events++;
            rrt.LoadRobot(robot);
            for (int i = 0; i < 3 && !rrt.PathFinded; i++)
            {
                events = 0;
                rrt.BuildTree();
            }

            Assert.True(rrt.PathFinded);
            Assert.Equal(rrt.CurrentInteration, events);
            // The path's first pose is the same object as the tree root's Data, not a copy.
            Assert.Same(rrt.Tree.First.Data, rrt.Path[0]);
            AssertDrivable(engine, rrt, robot);

            double before = Length(rrt.Path);
            rrt.OptimalizePath();
            // OptimalizePath never makes the path longer, and the result is checked for
            // drivability again.
            Assert.True(Length(rrt.Path) <= before);
            AssertDrivable(engine, rrt, robot);

            RobotPath animation = rrt.CreateRobotPath(0.01);
            // Resampling at 0.01 gives floor(L / 0.01) + 1 poses. For example, L = 1.234 gives 123
            // + 1 = 124.
            Assert.Equal((int)(Length(rrt.Path) / 0.01) + 1, animation.Count);
            for (int i = 1; i < animation.Count; i++)
                Assert.True(Point.Distance(animation[i - 1].Location, animation[i].Location) <= 0.01 + 1e-9);

            rrt.Clear();
            Assert.False(rrt.PathFinded);
            // Clear empties both the tree and the path.
            Assert.Equal(0, rrt.Tree.Count + rrt.Path.Count);
        }

        [Fact]
        public void GoalInsideABlockIsNotFoundAndStopsAtMaxIterations()
        {
            MobileRobotEngine engine = Sample.Load();
            RapidlyExploringRandomTree rrt = engine.RRT;
            Robot robot = engine.RobotModel.Robots[0];
            // The goal is put at the centre of block1, so no collision-free pose can reach it.
            robot.ConfEnd.Location = engine.Model.Objects["block1"].Polygon.Center;
            rrt.MaxIterations = 300;
            rrt.LoadRobot(robot);
            rrt.BuildTree();

            Assert.False(rrt.PathFinded);
            // The search stops after exactly MaxIterations, leaving an empty path and a tree whose
            // nodes all lie inside the wall.
            Assert.Equal(300, rrt.CurrentInteration);
            Assert.Empty(rrt.Path);
            Assert.All(rrt.Tree, c => Assert.True(CollisionDetection.IntersectPointPolygon(c.Location, engine.Model.Wall.Polygon)));
        }

        [Fact]
        public void CentreOnlyPlanningWithEndRotationReachesTheEndHeading()
        {
            MobileRobotEngine engine = Sample.Load();
            RapidlyExploringRandomTree rrt = engine.RRT;
            Robot robot = engine.RobotModel.Robots[0];
            robot.ConfEnd.Angle = 0.8;
            // With UseRobotPolygon off, the assert at the end checks only the centre points
            // against the blocks.
            rrt.UseRobotPolygon = false;
            rrt.CheckEndRotation = true;
            rrt.MaxIterations = 20000;
            rrt.LoadRobot(robot);
            for (int i = 0; i < 3 && !rrt.PathFinded; i++)
                rrt.BuildTree();

            Assert.True(rrt.PathFinded);
            // With CheckEndRotation on, the last pose must be able to turn to the goal heading of
            // 0.8 within the turn limits.
            Assert.InRange(Turn(rrt.Path[rrt.Path.Count - 1], robot.ConfEnd), -rrt.MaxTurnLeft, rrt.MaxTurnRight);
            Assert.All(rrt.Path, c => Assert.All(engine.Model.Objects, b => Assert.False(CollisionDetection.IntersectPointPolygon(c.Location, b.Polygon))));
        }

        [Fact]
        public void AbortStopsBuildingAtOnce()
        {
            MobileRobotEngine engine = Sample.Load();
            RapidlyExploringRandomTree rrt = engine.RRT;
            rrt.LoadRobot(engine.RobotModel.Robots[0]);
            // Calling Abort from the handler at iteration 5 stops the build before any further
            // iteration.
            rrt.BuildingTree += sender => { if (sender.CurrentInteration == 5) sender.Abort(); };
            rrt.BuildTree();
            Assert.Equal(5, rrt.CurrentInteration);
            Assert.False(rrt.PathFinded);
        }
    }
}
