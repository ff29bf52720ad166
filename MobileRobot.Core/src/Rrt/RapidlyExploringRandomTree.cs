/*
 * Plans a path for a car-like robot, which moves forward and turns by a limited angle each step,
 * among the wall and the visible obstacle blocks of a world, with a rapidly exploring random tree.
 * BuildTree grows the tree from the start configuration until a pose lies within one step of the
 * end configuration; Path then holds the poses from start to goal. OptimalizePath shortens the
 * path, and CreateRobotPath resamples it for the animation.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using MobileRobot.Core.World;
using MobileRobot.LinearAlgebra;

namespace MobileRobot.Core.Rrt
{
    /// <summary>
    /// Raised by the planner while it works
    /// </summary>
    public delegate void RrtEventHandler(RapidlyExploringRandomTree sender);

    public class RapidlyExploringRandomTree
    {
        #region Fields

        private WorldModel _world;
        private Robot _robot;
        private Tree<RobotConfiguration> _tree;
        private RobotPath _path;
        private bool _pathFinded;
        private bool _abort;
        private int _currentInteration;
        private long _currentTime;
        private Random _random;

        private double _maxTurnLeft = 0.3;
        private double _maxTurnRight = 0.3;
        private double _stepSize = 0.1;
        private int _maxTime = 30000;
        private int _maxIterations = 5000;
        private bool _useModifyVector = true;
        private int _useModifyVectorScale = 3;
        private bool _useRobotPolygon = true;
        private int _useRobotPolygonPrecision = 3;
        private bool _checkEndRotation = false;
        private bool _useOverrideRandomPoint = true;

        #endregion

        #region Events and properties

        public event RrtEventHandler BuildingTree;
        public event RrtEventHandler OptimalizingPath;

        /// <summary>
        /// Largest heading change to the left in one step, radians
        /// </summary>
        public double MaxTurnLeft
        {
            get { return _maxTurnLeft; }
            set { _maxTurnLeft = value; }
        }

        /// <summary>
        /// Largest heading change to the right in one step, radians
        /// </summary>
        public double MaxTurnRight
        {
            get { return _maxTurnRight; }
            set { _maxTurnRight = value; }
        }

        /// <summary>
        /// Distance of one step
        /// </summary>
        public double StepSize
        {
            get { return _stepSize; }
            set { _stepSize = value; }
        }

        /// <summary>
        /// Time limit of BuildTree, ms
        /// </summary>
        public int MaxTime
        {
            get { return _maxTime; }
            set { _maxTime = value; }
        }

        /// <summary>
        /// Iteration limit of BuildTree
        /// </summary>
        public int MaxIterations
        {
            get { return _maxIterations; }
            set { _maxIterations = value; }
        }

        /// <summary>
        /// Pull the random direction toward the goal
        /// </summary>
        public bool UseModifyVector
        {
            get { return _useModifyVector; }
            set { _useModifyVector = value; }
        }

        /// <summary>
        /// Weight of that pull, 1 to 10
        /// </summary>
        public int UseModifyVectorScale
        {
            get { return _useModifyVectorScale; }
            set { _useModifyVectorScale = value; }
        }

        /// <summary>
        /// Check the robot's outline, not only its centre
        /// </summary>
        public bool UseRobotPolygon
        {
            get { return _useRobotPolygon; }
            set { _useRobotPolygon = value; }
        }

        /// <summary>
        /// Poses checked along a step, 1 to 10
        /// </summary>
        public int UseRobotPolygonPrecision
        {
            get { return _useRobotPolygonPrecision; }
            set { _useRobotPolygonPrecision = value; }
        }

        /// <summary>
        /// The goal counts only when the heading is within one turn of the end angle
        /// </summary>
        public bool CheckEndRotation
        {
            get { return _checkEndRotation; }
            set { _checkEndRotation = value; }
        }

        /// <summary>
        /// Now and then sample the goal itself
        /// </summary>
        public bool UseOverrideRandomPoint
        {
            get { return _useOverrideRandomPoint; }
            set { _useOverrideRandomPoint = value; }
        }

        public Tree<RobotConfiguration> Tree
        {
            get { return _tree; }
        }

        public RobotPath Path
        {
            get { return _path; }
        }

        public bool PathFinded
        {
            get { return _pathFinded; }
        }

        public int CurrentInteration
        {
            get { return _currentInteration; }
        }

        /// <summary>
        /// Milliseconds spent by the running BuildTree or OptimalizePath
        /// </summary>
        public long CurrentTime
        {
            get { return _currentTime; }
        }

        #endregion

        public RapidlyExploringRandomTree(WorldModel world)
        {
            _world = world;
            _tree = new Tree<RobotConfiguration>();
            _path = new RobotPath();
            _random = new Random();
        }

        #region Public methods

        /// <summary>
        /// The robot whose outline and start and end configurations BuildTree uses
        /// </summary>
        public void LoadRobot(Robot robot)
        {
            _robot = robot;
        }

        public void Clear()
        {
            _tree.Clear();
            _path.Clear();
            _pathFinded = false;
        }

        public void Abort()
        {
            _abort = true;
        }

        public void BuildTree()
        {
            Clear();
            _abort = false;
            _currentInteration = 0;
            _currentTime = 0;
            RobotConfiguration goal = _robot.ConfEnd;
            Stopwatch watch = Stopwatch.StartNew();

            _tree.Add(null, _robot.ConfStart.Clone());
            while (!_pathFinded && !_abort && _currentInteration < _maxIterations && watch.ElapsedMilliseconds < _maxTime)
            {
                _currentInteration++;

                Point target = RandomPoint(goal);
                TreeNode<RobotConfiguration> nearest = Nearest(target);
                RobotConfiguration next = Step(nearest.Data, target, goal);
                if (IsClear(nearest.Data, next))
                {
                    TreeNode<RobotConfiguration> node = _tree.Add(nearest, next);
                    if (IsGoal(next, goal))
                    {
                        for (; node != null; node = node.Parent)
                            _path.Insert(0, node.Data);
                        _pathFinded = true;
                    }
                }

                _currentTime = watch.ElapsedMilliseconds;
                if (BuildingTree != null) BuildingTree(this);
            }
        }

        /// <summary>
        /// Replaces runs of poses with shorter clear connections that keep the turn limits, from
        /// each pose to the farthest later pose that such a connection reaches.
        /// </summary>
        public void OptimalizePath()
        {
            if (!_pathFinded) return;
            _abort = false;
            Stopwatch watch = Stopwatch.StartNew();

            for (int i = 0; i < _path.Count - 2 && !_abort; i++)
            {
                for (int j = _path.Count - 1; j > i + 1; j--)
                {
                    List<RobotConfiguration> connection = Connect(_path[i], _path[j], Length(i, j));
                    if (connection != null)
                    {
                        for (int k = j - 1; k > i; k--)
                            _path.RemoveAt(k);
                        for (int k = 0; k < connection.Count; k++)
                            _path.Insert(i + 1 + k, connection[k]);
                        break;
                    }
                }

                _currentInteration = i;
                _currentTime = watch.ElapsedMilliseconds;
                if (OptimalizingPath != null) OptimalizingPath(this);
            }
        }

        /// <summary>
        /// The path resampled with a pose every step units along it, from its first pose on
        /// </summary>
        public RobotPath CreateRobotPath(double step)
        {
            RobotPath robotPath = new RobotPath();
            if (_path.Count == 0) return robotPath;

            robotPath.Add(_path[0].Clone());
            double next = step;
            for (int i = 1; i < _path.Count; i++)
            {
                double length = Point.Distance(_path[i - 1].Location, _path[i].Location);
                for (; next <= length; next += step)
                    robotPath.Add(Interpolate(_path[i - 1], _path[i], next / length));
                next -= length;
            }
            return robotPath;
        }

        #endregion

        #region Planning steps

        private Point RandomPoint(RobotConfiguration goal)
        {
            if (_useOverrideRandomPoint && _random.NextDouble() < 0.1)
                return goal.Location;

            Polygon wall = _world.Wall.Polygon;
            return new Point(wall.MinX + _random.NextDouble() * wall.Width, wall.MinY + _random.NextDouble() * wall.Height);
        }

        private TreeNode<RobotConfiguration> Nearest(Point target)
        {
            TreeNode<RobotConfiguration> nearest = null;
            double distance = double.MaxValue;
            foreach (TreeNode<RobotConfiguration> node in _tree.Nodes)
            {
                double d = Point.Distance(node.Data.Location, target);
                if (d < distance)
                {
                    distance = d;
                    nearest = node;
                }
            }
            return nearest;
        }

        /// <summary>
        /// One step of StepSize from the pose toward the target, its heading change clamped to the
        /// turn limits (a positive change turns right, toward +X from +Y)
        /// </summary>
        private RobotConfiguration Step(RobotConfiguration from, Point target, RobotConfiguration goal)
        {
            Vector direction = new Vector(from.Location, target);
            if (_useModifyVector)
            {
                Vector toGoal = new Vector(from.Location, goal.Location);
                direction.Normalize();
                toGoal.Normalize();
                direction = direction + toGoal * (_useModifyVectorScale / 10.0);
            }

            double turn = NormalizeAngle(Math.Atan2(direction.X, direction.Y) - from.Angle);
            double angle = NormalizeAngle(from.Angle + Math.Max(-_maxTurnLeft, Math.Min(_maxTurnRight, turn)));
            Vector heading = new Vector(angle);
            return new RobotConfiguration(from.LocationX + heading.X * _stepSize, from.LocationY + heading.Y * _stepSize, angle);
        }

        private bool IsGoal(RobotConfiguration configuration, RobotConfiguration goal)
        {
            return Point.Distance(configuration.Location, goal.Location) <= _stepSize &&
                (!_checkEndRotation || IsTurnAllowed(configuration, goal));
        }

        private bool IsTurnAllowed(RobotConfiguration from, RobotConfiguration to)
        {
            double turn = NormalizeAngle(to.Angle - from.Angle);
            return turn >= -_maxTurnLeft && turn <= _maxTurnRight;
        }

        /// <summary>
        /// Poses steered from one pose to within a step of another, ending with a turn into it
        /// that the limits allow, each step clear and all shorter than maxLength; else null
        /// </summary>
        private List<RobotConfiguration> Connect(RobotConfiguration from, RobotConfiguration to, double maxLength)
        {
            List<RobotConfiguration> poses = new List<RobotConfiguration>();
            RobotConfiguration last = from;
            double length = 0;
            while (Point.Distance(last.Location, to.Location) > _stepSize)
            {
                RobotConfiguration next = Step(last, to.Location, to);
                length += _stepSize;
                if (length >= maxLength || !IsClear(last, next)) return null;
                poses.Add(next);
                last = next;
            }
            length += Point.Distance(last.Location, to.Location);
            if (length >= maxLength || !IsTurnAllowed(last, to) || !IsClear(last, to)) return null;
            return poses;
        }

        private double Length(int from, int to)
        {
            double length = 0;
            for (int i = from; i < to; i++)
                length += Point.Distance(_path[i].Location, _path[i + 1].Location);
            return length;
        }

        #endregion

        #region Collision checks

        /// <summary>
        /// Whether the move stays inside the wall and clear of every visible block: the robot's
        /// outline at UseRobotPolygonPrecision poses along it, or else the line of its centre
        /// </summary>
        private bool IsClear(RobotConfiguration from, RobotConfiguration to)
        {
            if (!_useRobotPolygon)
                return IsFree(new Polygon(new Point[] { from.Location, to.Location }));

            for (int i = 1; i <= _useRobotPolygonPrecision; i++)
                if (!IsFree(_robot.PlacePolygon(Interpolate(from, to, (double)i / _useRobotPolygonPrecision))))
                    return false;
            return true;
        }

        private bool IsFree(Polygon shape)
        {
            Polygon wall = _world.Wall.Polygon;
            foreach (Point point in shape)
                if (!CollisionDetection.IntersectPointPolygon(point, wall))
                    return false;
            foreach (Segment side in shape.Sides)
                foreach (Segment wallSide in wall.Sides)
                    if (CollisionDetection.IntersectSegmentSegment(side, wallSide))
                        return false;

            foreach (Block block in _world.Objects)
            {
                if (!block.Visible) continue;
                foreach (Segment side in shape.Sides)
                    if (CollisionDetection.IntersectSegmentPolygon(side, block.Polygon))
                        return false;
                if (shape.Count > 2 && CollisionDetection.IntersectPointPolygon(block.Polygon[0], shape))
                    return false;
            }
            return true;
        }

        #endregion

        #region Utilities

        private static RobotConfiguration Interpolate(RobotConfiguration from, RobotConfiguration to, double t)
        {
            return new RobotConfiguration(
                from.LocationX + (to.LocationX - from.LocationX) * t,
                from.LocationY + (to.LocationY - from.LocationY) * t,
                NormalizeAngle(from.Angle + NormalizeAngle(to.Angle - from.Angle) * t));
        }

        /// <summary>
        /// The same angle between -PI and PI
        /// </summary>
        private static double NormalizeAngle(double angle)
        {
            return Math.IEEERemainder(angle, 2 * Math.PI);
        }

        #endregion
    }
}
