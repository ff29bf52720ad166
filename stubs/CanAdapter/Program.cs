/*
 * Stand-in for the serial CAN adapter, a device these machines lack. It reads frames from a
 * serial device path (one end of a pty pair) and prints one line per frame: its type and what
 * it decoded from the bytes it read. A frame is 250 245, control, length, data, checksum (low
 * byte of the sum of control, length and data), 175 95. A bad frame prints an error line.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace CanAdapter
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: CanAdapter.exe <serial device>");
                return 2;
            }

            using (Stream stream = new FileStream(args[0], FileMode.Open, FileAccess.Read))
            {
                List<byte> frame = new List<byte>();
                int b;
                while ((b = stream.ReadByte()) != -1)
                {
                    if (frame.Count == 0 && b != 250) { Console.WriteLine("ERROR stray byte {0}", b); continue; }
                    if (frame.Count == 1 && b != 245) { Console.WriteLine("ERROR bad start bytes 250 {0}", b); frame.Clear(); continue; }
                    frame.Add((byte)b);
                    if (frame.Count >= 7 && frame.Count == 7 + frame[3])
                    {
                        Console.WriteLine(Decode(frame.ToArray()));
                        frame.Clear();
                    }
                }
            }
            return 0;
        }

        private static string Decode(byte[] frame)
        {
            int length = frame[3];
            byte sum = (byte)(frame[2] + length);
            for (int i = 0; i < length; i++) sum += frame[4 + i];

            if (frame[5 + length] != 175 || frame[6 + length] != 95)
                return "ERROR bad end bytes";
            if (frame[4 + length] != sum)
                return string.Format("ERROR bad checksum {0}, expected {1}", frame[4 + length], sum);

            byte[] data = new byte[length];
            Array.Copy(frame, 4, data, 0, length);

            switch (frame[2])
            {
                case 1:
                    if (length != 5) return "ERROR init frame with " + length + " data bytes";
                    return string.Format("INIT timing={0}-{1}-{2}-{3} type={4}", data[0], data[1], data[2], data[3],
                        data[4] == 16 ? "CAN20B" : data[4] == 0 ? "CAN20A" : "unknown(" + data[4] + ")");
                case 12:
                    if (length < 3 || data[2] != length - 3) return "ERROR message frame with a wrong data length";
                    return string.Format("TX cob-id={0} data=[{1}]", (data[0] << 8) | data[1],
                        length == 3 ? "" : BitConverter.ToString(data, 3, length - 3).Replace('-', ' '));
                default:
                    return string.Format("FRAME control={0} data=[{1}]", frame[2], BitConverter.ToString(data).Replace('-', ' '));
            }
        }
    }
}
