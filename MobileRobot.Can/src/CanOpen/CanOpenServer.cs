using System;
using System.IO.Ports;
using System.Reflection;
using System.Threading;

namespace MobileRobot.Can.CanOpen
{
    /// <summary>
    /// CanOpen server: talks to the CAN adapter on a serial port. A frame is cSTART1 cSTART2,
    /// the control byte, the data length, the data, a checksum and cEND1 cEND2.
    /// </summary>
    public class CanOpenServer
    {
        private SerialPort _port;
        private NmtService _nmt;
        private CanOpenService _pdo;
        private CanOpenService _sdo;
        private CanOpenService _lmt;

        public NmtService NMT
        {
            get { return _nmt; }
        }

        public CanOpenService PDO
        {
            get { return _pdo; }
        }

        public CanOpenService SDO
        {
            get { return _sdo; }
        }

        public CanOpenService LMT
        {
            get { return _lmt; }
        }

        public CanOpenServer()
        {
            _nmt = new NmtService(this);
            _pdo = new CanOpenService(this);
            _sdo = new CanOpenService(this);
            _lmt = new CanOpenService(this);
        }

        /// <summary>
        /// Opens the serial port of the CAN adapter
        /// </summary>
        public void CanOpen(string portName)
        {
            if (_port != null && _port.IsOpen)
                _port.Close();
            _port = new SerialPort(portName);
            _port.Open();
        }

        /// <summary>
        /// Sets the port speed and initializes the CAN bus with the baud speed's second bit timing
        /// (the "x-0-7-5" column) and the CAN type.
        /// </summary>
        public void CanInit(BaudSpeed baudSpeed, PortSpeed portSpeed, bool extended)
        {
            _port.BaudRate = portSpeed == PortSpeed.HighSpeed ? 115200 : 9600;

            FieldInfo field = typeof(BaudSpeed).GetField(baudSpeed.ToString());
            BaudSpeedAttribute attribute = (BaudSpeedAttribute)Attribute.GetCustomAttribute(field, typeof(BaudSpeedAttribute));
            string[] timing = attribute.Timings[1].Split('-');

            byte[] data = new byte[timing.Length + 1];
            for (int i = 0; i < timing.Length; i++)
                data[i] = Byte.Parse(timing[i]);
            data[timing.Length] = (byte)(extended ? CanType.CAN20B : CanType.CAN20A);

            Write(Const.cInitCan, data);
        }

        public void CanSleep(int milliseconds)
        {
            Thread.Sleep(milliseconds);
        }

        /// <summary>
        /// Sends the message: COB-ID (high byte first), data length and data
        /// </summary>
        public void SendMessage(CanOpenMessage message)
        {
            byte[] data = new byte[3 + message.Data.Length];
            data[0] = (byte)(message.CobId >> 8);
            data[1] = (byte)message.CobId;
            data[2] = (byte)message.Data.Length;
            message.Data.CopyTo(data, 3);

            Write(Const.cCAN_TX, data);
        }

        /// <summary>
        /// Builds a frame; the checksum is the low byte of the sum of control, length and data bytes
        /// </summary>
        private static byte[] CreateFrame(byte control, byte[] data)
        {
            byte[] frame = new byte[Const.cMsgLENGTH + data.Length];
            frame[Const.cPosSTART1] = Const.cSTART1;
            frame[Const.cPosSTART2] = Const.cSTART2;
            frame[Const.cPosCONTROL] = control;
            frame[Const.cPosLENGTH] = (byte)data.Length;
            data.CopyTo(frame, Const.cPosData);

            byte crc = (byte)(control + data.Length);
            foreach (byte b in data)
                crc += b;
            frame[Const.cPosCRC + data.Length] = crc;
            frame[Const.cPosEND1 + data.Length] = Const.cEND1;
            frame[Const.cPosEND2 + data.Length] = Const.cEND2;
            return frame;
        }

        private void Write(byte control, byte[] data)
        {
            byte[] frame = CreateFrame(control, data);
            _port.Write(frame, 0, frame.Length);
        }
    }
}
