// Stand-in for the shop's servers that SelsaTo talks to (the web API, the Quick server, the order
// server) and the outside web services it calls. Starts all three on 127.0.0.1 with the state read
// from shop.json; this file also holds the TCP framing and PacketMake's wire format shared by the
// two TCP servers (8-byte header: int16 body size LE, process, type, int32 code; then the body).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ShopServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            int httpPort = 8080, quickPort = 9003, orderPort = 5000;
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "shop.json");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--http": httpPort = int.Parse(args[i + 1]); break;
                    case "--quick": quickPort = int.Parse(args[i + 1]); break;
                    case "--order": orderPort = int.Parse(args[i + 1]); break;
                    case "--data": data = args[i + 1]; break;
                    case "--parent": ExitWith(int.Parse(args[i + 1])); break;
                }
            }
            new Thread(WriteLog) { IsBackground = true }.Start();
            State.Load(data);
            Listen(quickPort, c => new QuickSession(c));
            Listen(orderPort, c => new OrderSession(c));
            HttpServer.Run(httpPort, "listening on 127.0.0.1: http " + httpPort + ", quick " + quickPort + ", order " + orderPort + "; shop " + State.Shop["id"]);
        }

        /// <summary>Ends the stand-in when the process that started it (a test run) is gone.</summary>
        static void ExitWith(int parent)
        {
            new Thread(() =>
            {
                while (true)
                {
                    Thread.Sleep(1000);
                    // Gone, or a zombie nobody reaps (Linux: state Z in /proc/<pid>/stat).
                    string stat = "/proc/" + parent + "/stat";
                    try { Process.GetProcessById(parent); }
                    catch (ArgumentException) { Environment.Exit(0); }
                    if (File.Exists(stat) && File.ReadAllText(stat).Split(')')[1].Trim().StartsWith("Z"))
                        Environment.Exit(0);
                }
            }) { IsBackground = true }.Start();
        }

        static readonly BlockingCollection<string> s_log = new BlockingCollection<string>();

        /// <summary>
        /// A line to standard output, written by a thread of its own: where nothing reads the output (a full
        /// pipe), the log waits, not the answers (the callers log while they hold State.Lock).
        /// </summary>
        public static void Log(string line)
        {
            s_log.Add(DateTime.Now.ToString("HH:mm:ss") + " " + line);
        }

        static void WriteLog()
        {
            foreach (string line in s_log.GetConsumingEnumerable())
            {
                try { Console.WriteLine(line); }
                catch (IOException) { }
            }
        }

        static void Listen(int port, Func<TcpClient, Session> make)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Thread thread = new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    Session session = make(client);
                    new Thread(session.Run) { IsBackground = true }.Start();
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }
    }

    /// <summary>One client connection: cuts the stream into packets by the body size in bytes 0-1.</summary>
    abstract class Session
    {
        readonly TcpClient m_client;
        readonly NetworkStream m_stream;

        protected Session(TcpClient client)
        {
            m_client = client;
            m_stream = client.GetStream();
        }

        protected abstract void OnPacket(byte process, byte type, PacketReader body);

        protected virtual void OnClose() { }

        public void Run()
        {
            try
            {
                byte[] head;
                while ((head = Read(8)) != null)
                {
                    byte[] body = Read((short)(head[0] | head[1] << 8));
                    if (body == null)
                        break;
                    lock (State.Lock)
                    {
                        try
                        {
                            OnPacket(head[2], head[3], new PacketReader(body));
                        }
                        catch (Exception e)
                        {
                            Program.Log(GetType().Name + " " + head[2] + "/" + head[3] + " failed: " + e.Message);
                        }
                        QuickSession.Flush();
                    }
                }
            }
            catch (Exception e)
            {
                Program.Log(GetType().Name + " closed: " + e.Message);
            }
            lock (State.Lock)
                OnClose();
            m_client.Close();
        }

        byte[] Read(int size)
        {
            if (size < 0)
                return null;
            byte[] buf = new byte[size];
            for (int got = 0, n; got < size; got += n)
                if ((n = m_stream.Read(buf, got, size - got)) <= 0)
                    return null;
            return buf;
        }

        public void Send(byte process, byte type, PacketWriter body)
        {
            byte[] data = body.ToArray();
            byte[] packet = new byte[8 + data.Length];
            packet[0] = (byte)data.Length;
            packet[1] = (byte)(data.Length >> 8);
            packet[2] = process;
            packet[3] = type;
            Buffer.BlockCopy(data, 0, packet, 8, data.Length);
            try
            {
                lock (m_stream)
                    m_stream.Write(packet, 0, packet.Length);
            }
            catch (Exception e)
            {
                Program.Log(GetType().Name + " send failed: " + e.Message);
            }
        }
    }

    /// <summary>PacketMake's readers: texts are [length n+1][n bytes][00], Encoding.Default; a short body reads as zeros.</summary>
    class PacketReader
    {
        readonly byte[] m_buf;
        int m_pos;

        public PacketReader(byte[] buf) { m_buf = buf; }

        byte Next() { return m_pos < m_buf.Length ? m_buf[m_pos++] : (byte)0; }

        public byte Byte() { return Next(); }
        public short Short() { return (short)(Next() | Next() << 8); }
        public int Int() { return Next() | Next() << 8 | Next() << 16 | Next() << 24; }
        public string Text() { return Chars(Byte()); }
        public string TextShort() { return Chars(Short()); }
        public string TextInt() { return Chars(Int()); }

        string Chars(int size)
        {
            size = Math.Min(size, m_buf.Length - m_pos);
            if (size < 1)
                return "";
            string text = Encoding.Default.GetString(m_buf, m_pos, size - 1);
            m_pos += size;
            return text;
        }
    }

    /// <summary>PacketMake's writers (PutByte, PutShort, PutInt, PutText, PutTextShort, PutTextInt).</summary>
    class PacketWriter
    {
        readonly MemoryStream m_buf = new MemoryStream();

        public PacketWriter Byte(int value) { m_buf.WriteByte((byte)value); return this; }
        public PacketWriter Short(int value) { return Byte(value).Byte(value >> 8); }
        public PacketWriter Int(int value) { return Short(value).Short(value >> 16); }

        /// <summary>Like PutText: cut by characters until the bytes and the terminator fit in 254.</summary>
        public PacketWriter Text(string text)
        {
            text = text ?? "";
            if (text.Length > 254)
                text = text.Substring(0, 254);
            while (Encoding.Default.GetByteCount(text) + 1 > 254)
                text = text.Substring(0, text.Length - 1);
            byte[] bytes = Encoding.Default.GetBytes(text);
            return Byte(bytes.Length + 1).Bytes(bytes);
        }

        public PacketWriter TextShort(string text)
        {
            byte[] bytes = Encoding.Default.GetBytes(text ?? "");
            return Short(bytes.Length + 1).Bytes(bytes);
        }

        public PacketWriter TextInt(string text)
        {
            byte[] bytes = Encoding.Default.GetBytes(text ?? "");
            return Int(bytes.Length + 1).Bytes(bytes);
        }

        PacketWriter Bytes(byte[] bytes)
        {
            m_buf.Write(bytes, 0, bytes.Length);
            return Byte(0);
        }

        public byte[] ToArray() { return m_buf.ToArray(); }
    }
}
