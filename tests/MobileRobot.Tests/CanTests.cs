/*
 * Checks the exact bytes that the CANopen server writes to a pseudo-terminal for NMT commands, for
 * a parsed message and for adapter initialisation. It also checks that message parsing rejects
 * malformed token lists. Each frame read back is twelve bytes: 250 245, a control byte, a length
 * of 5, five data bytes, a checksum, then 175 95.
 */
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
                // Control 12 carries a message. The data is 0 0 (identifier), 2 (payload bytes),
                // then command 1 and node 5. The checksum is the low byte of 12+5+0+0+2+1+5 = 25.
                Assert.Equal(new byte[] { 250, 245, 12, 5, 0, 0, 2, 1, 5, 25, 175, 95 }, pty.Read(12));

                server.NMT.EnterPreOperational(3);
                // Same frame shape with command 128 and node 3: 12+5+0+0+2+128+3 = 150.
                Assert.Equal(new byte[] { 250, 245, 12, 5, 0, 0, 2, 128, 3, 150, 175, 95 }, pty.Read(12));

                // The type token is matched without regard to case, and the data tokens are hex,
                // so "0a" becomes 10.
                server.SendMessage(CanOpenMessage.Parse(new[] { "r_pdo1", "5", "01", "0a" }));
                // The identifier bytes 2 and 5 come from the R_PDO1 type and node 5. The checksum
                // is 12+5+2+5+2+1+10 = 37.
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
                // Control 1 is initialisation. Baud_500 gives timing bytes 0 0, and the true flag
                // gives type byte 16. The checksum is 1+5+0+0+7+5+16 = 34.
                Assert.Equal(new byte[] { 250, 245, 1, 5, 0, 0, 7, 5, 16, 34, 175, 95 }, pty.Read(12));
            }
        }

        [Fact]
        public void ParseRejectsBadTokens()
        {
            Assert.ThrowsAny<Exception>(() => CanOpenMessage.Parse(new[] { "NO_SUCH_TYPE", "5" }));
            // An unknown name and an out-of-range number as the type both fail.
            Assert.ThrowsAny<Exception>(() => CanOpenMessage.Parse(new[] { "999", "5" }));
            Assert.ThrowsAny<Exception>(() => CanOpenMessage.Parse(new[] { "R_PDO1" }));
            // The rejected cases are a missing node, a data token that is not hex, and nine data
            // bytes, one more than a CAN frame can carry.
            Assert.ThrowsAny<Exception>(() => CanOpenMessage.Parse(new[] { "R_PDO1", "5", "ZZ" }));
            Assert.ThrowsAny<Exception>(() => CanOpenMessage.Parse(new[] { "R_PDO1", "5", "1", "2", "3", "4", "5", "6", "7", "8", "9" }));
        }
    }
}
