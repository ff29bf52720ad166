/*
 * Runs command scripts through the parser in two phases. Compile must report every bad line by its
 * zero-based index. Execute must turn valid lines into adapter frames and record run-time failures
 * without stopping.
 */
using MobileRobot.Can.CanOpen;
using MobileRobot.Core;
using Xunit;

namespace MobileRobot.Tests
{
    public class CommandTextParserTests
    {
        [Fact]
        public void CompileReportsBadLinesByZeroBasedIndex()
        {
            CommandTextParser parser = new CommandTextParser(new CanOpenServer());
            parser.SetSourceData("; a comment\nCAN.Init Baud_500 HighSpeed true\nNMT.Jump 5\n\nCAN.Send NO_SUCH 5 01\nCAN.Init Baud_500 Warp true\nNMT.StartRemoteNode 300\nSDO.Read 1\nCAN.Sleep 10", "\n");
            Assert.False(parser.Compile());
            Assert.Equal(new[] { 2, 4, 5, 6, 7 }, parser.CompileErrorLine);
        }

        [Fact]
        public void ScriptRunsThroughTheCanServer()
        {
            using (PtyPair pty = new PtyPair())
            {
                MobileRobotEngine engine = new MobileRobotEngine();
                CommandTextParser parser = new CommandTextParser(engine.CanServer);
                // Each argument here is one script line. A trailing "; comment", a whitespace-only
                // line and a comment-only line must all compile.
                parser.SetSourceData("CAN.Open " + pty.Port, "CAN.Init Baud_125 LowSpeed false", "NMT.StartRemoteNode 5", "CAN.Send R_PDO1 5 01 02", "CAN.Sleep 10", "NMT.ResetNode 7 ; reset node 7", "   ", "  ; only a comment");
                Assert.True(parser.Compile());
                Assert.True(parser.Execute());

                // Baud_125 gives timing bytes 3 0, and false gives type byte 0 instead of 16. The
                // checksum is 1+5+3+0+7+5+0 = 21.
                Assert.Equal(new byte[] { 250, 245, 1, 5, 3, 0, 7, 5, 0, 21, 175, 95 }, pty.Read(12));
                Assert.Equal(new byte[] { 250, 245, 12, 5, 0, 0, 2, 1, 5, 25, 175, 95 }, pty.Read(12));
                // Only the two data tokens follow, so the payload count is 2. The checksum is
                // 12+5+2+5+2+1+2 = 29.
                Assert.Equal(new byte[] { 250, 245, 12, 5, 2, 5, 2, 1, 2, 29, 175, 95 }, pty.Read(12));
                // CAN.Sleep writes no frame, so this fourth frame is the reset of node 7 (command
                // 129). The checksum is 12+5+0+0+2+129+7 = 155.
                Assert.Equal(new byte[] { 250, 245, 12, 5, 0, 0, 2, 129, 7, 155, 175, 95 }, pty.Read(12));
            }
        }

        [Fact]
        public void ExecuteRecordsFailingCommandsAndGoesOn()
        {
            CommandTextParser parser = new CommandTextParser(new CanOpenServer());
            // Opening a path that does not exist passes Compile and fails only when executed.
            // Index 1 is that line's zero-based position.
            parser.SetSourceData("CAN.Sleep 1", "CAN.Open /nonexistent/port", "CAN.Sleep 1");
            Assert.True(parser.Compile());
            Assert.False(parser.Execute());
            Assert.Equal(new[] { 1 }, parser.ExecuteErrorLine);
        }
    }
}
