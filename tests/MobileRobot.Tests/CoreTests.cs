/*
 * Checks MobileRobotEngine on the sample project. It loads the project, saves a copy to another
 * directory and reloads it, and checks that failed loads leave no model. It also covers how blocks
 * are named when added, the XML written for a robot path, and SharpZipLib's BZip2 and GZip streams
 * checked against the framework's GZipStream.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml;
using MobileRobot.Core;
using MobileRobot.Core.Rrt;
using MobileRobot.Core.World;
using MobileRobot.LinearAlgebra;
using Xunit;

namespace MobileRobot.Tests
{
    public class CoreTests
    {
        [Fact]
        public void SampleSavedElsewhereLoadsTheSameProject()
        {
            // These counts and names come from the sample: three objects, block2 mapped to
            // "block", and two resources in all.
            MobileRobotEngine engine = Sample.Load();
            Assert.True(engine.IsModelLoaded);
            Assert.Equal(3, engine.Model.Objects.Count);
            Assert.Equal("block", engine.Model.Objects["block2"].Mapping.Name);
            Assert.Equal(2, engine.Resources.Textures.Count() + engine.Resources.Models.Count());

            // The copy goes into a new empty directory, so the reload must find the world, robot
            // and resources written next to copy.mrp.
            string dir = Path.Combine(Path.GetTempPath(), "mr-save-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                engine.SaveProject(Path.Combine(dir, "copy.mrp"));
                MobileRobotEngine copy = new MobileRobotEngine();
                copy.LoadProject(Path.Combine(dir, "copy.mrp"));

                Assert.True(copy.IsModelLoaded);
                Assert.Equal(engine.Model.Wall.WallHeight, copy.Model.Wall.WallHeight);
                Assert.Equal(engine.Model.Wall.Polygon.Points.Select(p => p.ToString()), copy.Model.Wall.Polygon.Points.Select(p => p.ToString()));
                Assert.Equal(engine.Model.Objects.Select(b => b.Name + b.Polygon.Count), copy.Model.Objects.Select(b => b.Name + b.Polygon.Count));
                Robot robot = copy.RobotModel.Robots[0];
                // These robot values come from the sample. They must survive the save and reload
                // unchanged.
                Assert.Equal(-1.6, robot.ConfStart.LocationX);
                Assert.Equal("robot", robot.XModel.ModelName);
                Assert.Equal(0.1, robot.XModel.ZoomY);
                // The model resource loads as a string, and it must contain "Mesh".
                Assert.Contains("Mesh", (string)copy.Resources.Models["robot"]);
                Assert.NotNull(copy.Resources.Textures["floor"].Resource);
            }
            finally
            {
                // Runs even when an assert fails, and removes the whole directory recursively.
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void MissingOrCorruptedProjectLeavesNoModel()
        {
            MobileRobotEngine engine = new MobileRobotEngine();
            // Loading a path that does not exist must throw, and must not mark a model as loaded.
            Assert.ThrowsAny<Exception>(() => engine.LoadProject("/nonexistent/x.mrp"));
            Assert.False(engine.IsModelLoaded);

            string file = Path.GetTempFileName();
            // A project whose world file cannot be found must also throw, even on the same engine
            // after the earlier failure.
            File.WriteAllText(file, "<project><world file='nothing.xml'/></project>");
            Assert.ThrowsAny<Exception>(() => engine.LoadProject(file));
            Assert.False(engine.IsModelLoaded);
            File.Delete(file);
        }

        [Fact]
        public void AddBlockGivesANewVisibleMappedBlock()
        {
            MobileRobotEngine engine = Sample.Load();
            Block block = engine.Model.AddBlock(Polygon.MakeSquare(0.2));
            // The sample holds block1 to block3, so the first added block is named block4.
            Assert.Equal("block4", block.Name);
            Assert.True(block.Visible);
            Assert.Equal("block", block.MappingName);
            Assert.Same(block, engine.Model.Objects["block4"]);

            engine.Model.Objects.Remove(engine.Model.Objects["block1"]);
            // After removing block1 there are three objects. The next name is block5, not count
            // plus one (which would repeat block4), and the freed name block1 is not reused.
            Assert.Equal("block5", engine.Model.AddBlock(Polygon.MakeSquare(0.2)).Name);
        }

        [Fact]
        public void RobotPathSaveAsWritesOnePosePerConfiguration()
        {
            MobileRobotEngine engine = Sample.Load();
            RobotPath path = new RobotPath();
            path.Add(new RobotConfiguration(1, 2, 0.5));
            path.Add(new RobotConfiguration(1.25, 2.5, -0.125));
            string file = Path.GetTempFileName();
            path.SaveAs(file, engine);

            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            File.Delete(file);
            // SaveAs stores the engine's project file name in root/project/@fileName.
            Assert.Equal(engine.ProjectFileName, doc.SelectSingleNode("root/project/@fileName").Value);
            XmlNodeList poses = doc.SelectNodes("root/path/configuration");
            Assert.Equal(2, poses.Count);
            // Coordinates are written with four decimals, so 1.25 becomes "1.2500".
            Assert.Equal("1.2500", poses[1].Attributes["x"].Value);
            // Reading the configuration element back gives -0.125 exactly, since that value fits
            // in four decimals.
            Assert.Equal(-0.125, new RobotConfiguration(poses[1]).Angle);
        }

        [Fact]
        public void BZip2AndGZipRoundTrip()
        {
            // The phrase is 20 characters repeated 200 times, so the input is 4000 repetitive
            // bytes.
            byte[] data = Encoding.ASCII.GetBytes(string.Concat(Enumerable.Repeat("mobile robot studio ", 200)));

            MemoryStream bzip = new MemoryStream();
            SharpZipLib.BZip2.BZip2.Compress(new MemoryStream(data), bzip, 9);
            MemoryStream plain = new MemoryStream();
            SharpZipLib.BZip2.BZip2.Decompress(new MemoryStream(bzip.ToArray()), plain);
            Assert.Equal(data, plain.ToArray());

            MemoryStream gzip = new MemoryStream();
            SharpZipLib.GZip.GZipOutputStream output = new SharpZipLib.GZip.GZipOutputStream(gzip);
            output.Write(data, 0, data.Length);
            output.Close();
            MemoryStream unzipped = new MemoryStream();
            // GZip written by SharpZipLib must be readable by System.IO.Compression's GZipStream.
            new GZipStream(new MemoryStream(gzip.ToArray()), CompressionMode.Decompress).CopyTo(unzipped);
            Assert.Equal(data, unzipped.ToArray());

            MemoryStream finished = new MemoryStream();
            output = new SharpZipLib.GZip.GZipOutputStream(finished);
            output.Write(data, 0, data.Length);
            output.Finish();
            output.Close();
            // Calling Finish before Close must give the same length as Close alone.
            Assert.Equal(gzip.ToArray().Length, finished.ToArray().Length);
        }
    }
}
