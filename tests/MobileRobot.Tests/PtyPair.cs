using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace MobileRobot.Tests
{
    /// <summary>
    /// A pty pair linked by socat: Port for the program, the other end read as the adapter's.
    /// The test process runs with LD_PRELOAD=stubs/ptyfix.so so that SerialPort opens a pty.
    /// </summary>
    public sealed class PtyPair : IDisposable
    {
        private readonly Process _socat;
        private readonly string _dir;
        private readonly FileStream _other;

        public string Port { get; private set; }

        public PtyPair()
        {
            _dir = Path.Combine(Path.GetTempPath(), "mr-pty-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_dir);
            Port = Path.Combine(_dir, "can");
            string other = Path.Combine(_dir, "adapter");
            _socat = Process.Start(new ProcessStartInfo("socat",
                string.Format("pty,raw,echo=0,link={0} pty,raw,echo=0,link={1}", Port, other)) { UseShellExecute = false });
            for (int i = 0; i < 100 && !(File.Exists(Port) && File.Exists(other)); i++) Thread.Sleep(50);
            _other = new FileStream(other, FileMode.Open, FileAccess.Read);
        }

        /// <summary>Reads exactly count bytes from the adapter's end, or fails after five seconds.</summary>
        public byte[] Read(int count)
        {
            Task<byte[]> read = Task.Run(() =>
            {
                byte[] buffer = new byte[count];
                int got = 0;
                while (got < count) got += _other.Read(buffer, got, count - got);
                return buffer;
            });
            if (!read.Wait(5000)) throw new TimeoutException("adapter end got no frame");
            return read.Result;
        }

        public void Dispose()
        {
            try { _socat.Kill(); } catch { }
            _other.Dispose();
            try { Directory.Delete(_dir, true); } catch { }
        }
    }
}
