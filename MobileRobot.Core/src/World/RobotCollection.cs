/*
 * Keeps robots in a list in insertion order, gives them out by zero-based index and enumerates
 * them in that same order; an index outside 0 to count minus one throws from the list.
 */
using System.Collections;
using System.Collections.Generic;

namespace MobileRobot.Core.World
{
    /// <summary>
    /// The robots of a robot model, in the order they were added
    /// </summary>
    public class RobotCollection : IEnumerable<Robot>
    {
        private List<Robot> _robots;

        public RobotCollection()
        {
            _robots = new List<Robot>();
        }

        public Robot this[int index]
        {
            get { return _robots[index]; }
        }

        /// <summary>
        /// Null entries and repeated robots are stored as given.
        /// </summary>
        public void Add(Robot item)
        {
            _robots.Add(item);
        }

        public IEnumerator<Robot> GetEnumerator()
        {
            return _robots.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _robots.GetEnumerator();
        }
    }
}
