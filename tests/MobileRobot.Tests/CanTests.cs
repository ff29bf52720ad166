using System;
using MobileRobot.Can;
using MobileRobot.Can.CanOpen;
using Xunit;

namespace MobileRobot.Tests
{
    public class CanTests
    {
        [Fact]
        public void NmtAndSendReachTheAdapterAsFrames()
        {
            using (PtyPair pty = new PtyPair())
            {
                CanOpenServer server = new CanOpenServer();
                server.CanOpen(pty.Port);

                server.NMT.StartRemoteNode(5);
                Assert.Equal(new byte[] { 250, 245, 12, 5, 0, 0, 2, 1, 5, 25, 175, 95 }, pty.Read(12));

                server.NMT.EnterPreOperational(3);
                Assert.Equal(new byte[] { 250, 245, 12, 5, 0, 0, 2, 128, 3, 150, 175, 95 }, pty.Read(12));

                server.SendMessage(CanOpenMessage.Parse(new[] { "r_pdo1", "5", "01", "0A" }));
                Assert.Equal(new byte[] { 250, 245, 12, 5, 2, 5, 2, 1, 10, 37, 175, 95 }, pty.Read(12));
            }
        }

        [Fact]
        public void CanInitSendsTheBaudSpeedTimingAndCanType()
        {
            using (PtyPair pty = new PtyPair())
            {
                CanOpenServer server = new CanOpenServer();
                server.CanOpen(pty.Port);
                server.CanInit(BaudSpeed.Baud_500, PortSpeed.HighSpeed, true);
                Assert.Equal(new byte[] { 250, 245, 1, 5, 0, 0, 7, 5, 16, 34, 175, 95 }, pty.Read(12));
            }
        }

        [Fact]
        public void ParseReadsObjectTypeNodeAndHexData()
        {
            CanOpenMessage message = CanOpenMessage.Parse(new[] { "T_SDO", "12", "FF", "00", "7f" });
            Assert.Equal(ObjectType.T_SDO, message.ObjectType);
            Assert.Equal(1408 + 12, message.CobId);
            Assert.Equal(new byte[] { 0xFF, 0x00, 0x7F }, message.Data);
        }

        [Fact]
        public void ParseRejectsBadTokens()
        {
            Assert.ThrowsAny<Exception>(() => CanOpenMessage.Parse(new[] { "NO_SUCH_TYPE", "5" }));
            Assert.ThrowsAny<Exception>(() => CanOpenMessage.Parse(new[] { "999", "5" }));
            Assert.ThrowsAny<Exception>(() => CanOpenMessage.Parse(new[] { "R_PDO1" }));
            Assert.ThrowsAny<Exception>(() => CanOpenMessage.Parse(new[] { "R_PDO1", "5", "ZZ" }));
            Assert.ThrowsAny<Exception>(() => CanOpenMessage.Parse(new[] { "R_PDO1", "5", "1", "2", "3", "4", "5", "6", "7", "8", "9" }));
        }
    }
}
