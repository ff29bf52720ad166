/*
 * Each service keeps the server it was created with. NmtService turns each node state command into
 * a two-byte message and passes it to the server's SendMessage, which frames the message and
 * writes it to the serial port. The message holds the command specifier and then the target node.
 */
namespace MobileRobot.Can.CanOpen
{
    /// <summary>
    /// A CanOpen service that sends its messages through the server
    /// </summary>
    public class CanOpenService
    {
        protected CanOpenServer _server;

        public CanOpenService(CanOpenServer server)
        {
            _server = server;
        }
    }

    /// <summary>
    /// Network management: node state commands sent as NMT service messages
    /// </summary>
    public class NmtService : CanOpenService
    {
        public NmtService(CanOpenServer server) : base(server)
        {
        }

        private void Send(CommandSpecifier command, byte nodeId)
        {
            // Node id 0 makes the COB-ID the NMT_service value alone. The addressed node travels
            // in the second data byte, not in the COB-ID.
            _server.SendMessage(new CanOpenMessage(ObjectType.NMT_service, 0, (byte)command, nodeId));
        }

        public void StartRemoteNode(byte nodeId)
        {
            Send(CommandSpecifier.StartRemoteNode, nodeId);
        }

        public void StopRemoteNode(byte nodeId)
        {
            Send(CommandSpecifier.StopRemoteNode, nodeId);
        }

        public void EnterPreOperational(byte nodeId)
        {
            Send(CommandSpecifier.EnterPreOperational, nodeId);
        }

        public void ResetNode(byte nodeId)
        {
            Send(CommandSpecifier.ResetNode, nodeId);
        }

        public void ResetCommunication(byte nodeId)
        {
            Send(CommandSpecifier.ResetCommunication, nodeId);
        }
    }
}
