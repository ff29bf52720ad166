using System;
using System.Globalization;

namespace MobileRobot.Can.CanOpen
{
    /// <summary>
    /// CanOpen message: an object type sent to a node with up to 8 data bytes
    /// </summary>
    public class CanOpenMessage
    {
        private ObjectType _objectType;
        private byte _nodeId;
        private byte[] _data;

        /// <summary>
        /// COB-ID = object type value + node id
        /// </summary>
        public int CobId
        {
            get { return (int)_objectType + _nodeId; }
        }

        public byte[] Data
        {
            get { return _data; }
        }

        public CanOpenMessage(ObjectType objectType, byte nodeId, params byte[] data)
        {
            if (data.Length > 8)
                throw new ArgumentException("A CAN message holds at most 8 data bytes", "data");
            _objectType = objectType;
            _nodeId = nodeId;
            _data = data;
        }

        /// <summary>
        /// Parses "objectType nodeId [data bytes in hex...]", e.g. "R_PDO1 5 01 02".
        /// A bad token throws.
        /// </summary>
        public static CanOpenMessage Parse(string[] tokens)
        {
            if (tokens.Length < 2)
                throw new ArgumentException("Object type and node id expected", "tokens");

            ObjectType objectType = (ObjectType)Enum.Parse(typeof(ObjectType), tokens[0], true);
            if (!Enum.IsDefined(typeof(ObjectType), objectType))
                throw new ArgumentException("Unknown object type " + tokens[0], "tokens");

            byte[] data = new byte[tokens.Length - 2];
            for (int i = 0; i < data.Length; i++)
                data[i] = Byte.Parse(tokens[i + 2], NumberStyles.HexNumber);

            return new CanOpenMessage(objectType, Byte.Parse(tokens[1]), data);
        }
    }
}
