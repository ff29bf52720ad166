/*
 * Finds the sample project by searching from the test assembly's directory upward, and loads it
 * into a new engine.
 */
using System.IO;
using MobileRobot.Core;

namespace MobileRobot.Tests
{
    /// <summary>The sample project shipped in examples/.</summary>
    public static class Sample
    {
        public static string ProjectFile
        {
            get
            {
                // Climbs one parent directory at a time to the root, and throws
                // FileNotFoundException if no examples/sample.mrp is found.
                for (DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(typeof(Sample).Assembly.Location)); dir != null; dir = dir.Parent)
                {
                    string file = Path.Combine(dir.FullName, "examples", "sample.mrp");
                    if (File.Exists(file)) return file;
                }
                throw new FileNotFoundException("examples/sample.mrp");
            }
        }

        /// <summary>
        /// Each call returns its own engine, so changes one test makes never reach another.
        /// </summary>
        public static MobileRobotEngine Load()
        {
            MobileRobotEngine engine = new MobileRobotEngine();
            engine.LoadProject(ProjectFile);
            return engine;
        }
    }
}
