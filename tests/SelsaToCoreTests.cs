/*
 * Tests three building blocks of the program. INIFile stores settings beside the test binaries.
 * ClientSocket rebuilds length-prefixed packets from a TCP stream, sends packets, and reports a
 * lost peer. AdminConfigTbl saves the admin settings. ExePath locates the files the first and last
 * tests create, and finally blocks delete them. The socket test uses a loopback TcpListener as the
 * remote peer.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using SelsaTo;
using SolraVik;
using Xunit;

namespace Tests
{
    public class SelsaToCoreTests
    {
        static string ExePath(string name)
        {
            // The INI and config files are written beside the test assembly, not into the current
            // directory, so the assertions read them from there.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
        }

        [Fact]
        public void IniFileReadsDefaultsWritesInPlaceAndKeepsValues()
        {
            string name = "test-" + Guid.NewGuid().ToString("N") + ".ini";
            try
            {
                var ini = new INIFile(name);
                // A missing key returns the default that was passed in. WriteRead with a null
                // value returns an empty string.
                Assert.Equal("def", ini.IniReadValue("server", "ip", "def"));
                Assert.Equal("", ini.WriteRead("server", "ip", null));

                ini.IniWriteValue("server", "ip", "10.0.0.1");
                ini.IniWriteValue("other", "ip", "x");
                // WriteRead stores the value and returns it. For a key that already exists it
                // overwrites the line in place, keeping the key's position within its section.
                Assert.Equal("9003", ini.WriteRead("server", "port", "9003"));
                Assert.Equal("127.0.0.1", ini.WriteRead("server", "ip", "127.0.0.1"));

                var again = new INIFile(name);
                Assert.Equal("127.0.0.1", again.WriteRead("server", "ip", null));
                Assert.Equal("x", again.IniReadValue("other", "ip", ""));
                // A second INIFile on the same name sees the values. Sections and keys stay in
                // first-written order, with CRLF line ends.
                Assert.Equal("[server]\r\nip=127.0.0.1\r\nport=9003\r\n[other]\r\nip=x\r\n", File.ReadAllText(ExePath(name)));
            }
            finally
            {
                File.Delete(ExePath(name));
            }
        }

        /// <summary>
        /// The 8-byte header holds the body length little-endian in bytes 0 and 1 and the packet
        /// type in byte 3; the other bytes are zero. For a body of 300 that gives 44 and 1. Body
        /// bytes count up from the type, so each packet's content differs.
        /// </summary>
        static byte[] MakePacket(byte type, int bodySize)
        {
            byte[] packet = new byte[8 + bodySize];
            packet[0] = (byte)bodySize;
            packet[1] = (byte)(bodySize >> 8);
            packet[3] = type;
            for (int i = 0; i < bodySize; i++)
                packet[8 + i] = (byte)(i + type);
            return packet;
        }

        [Fact]
        public void ClientSocketDeliversWholePacketsWhenSplitOrJoined()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var received = new BlockingCollection<byte[]>();
            var lost = new ManualResetEventSlim();
            var socket = new ClientSocket();
            socket.RecvEvent += p => received.Add(p);
            socket.DisConnectEvent += b => lost.Set();
            // Port 0 let the listener pick a free port, which is read back from LocalEndpoint.
            Assert.True(socket.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port));

            using (TcpClient server = listener.AcceptTcpClient())
            {
                server.NoDelay = true;
                NetworkStream stream = server.GetStream();
                byte[] a = MakePacket(1, 5), b = MakePacket(2, 0), c = MakePacket(3, 300);
                // a arrives in pieces cut inside its header and inside its body; b and c in one write.
                stream.Write(a, 0, 1);
                // The pauses make each piece arrive on its own. The first byte cuts the header.
                // Bytes 1 to 9 end two bytes into a's five-byte body, leaving three bytes for the
                // last write.
                Thread.Sleep(100);
                stream.Write(a, 1, 9);
                Thread.Sleep(100);
                byte[] rest = a.Skip(10).Concat(b).Concat(c).ToArray();
                stream.Write(rest, 0, rest.Length);

                // Each packet must arrive whole, header and body, and in order, including b with
                // its empty body.
                foreach (byte[] expected in new[] { a, b, c })
                {
                    byte[] got;
                    Assert.True(received.TryTake(out got, 5000));
                    Assert.Equal(expected, got);
                }

                // With a length of 20, only the first 20 bytes of c are sent. The loop keeps
                // reading until all 20 arrive, because one Read may return fewer.
                Assert.True(socket.SendPacket(c, 20));
                byte[] sent = new byte[20];
                for (int n = 0; n < sent.Length; )
                    n += stream.Read(sent, n, sent.Length - n);
                Assert.Equal(c.Take(20), sent);
            }
            listener.Stop();

            // Closing the accepted client and stopping the listener must raise DisConnectEvent and
            // leave the socket reporting no connection.
            Assert.True(lost.Wait(5000));
            Assert.False(socket.IsConnect());
        }

        [Fact]
        public void AdminConfigTblFreshStoreHasNoNullFieldsAndKeepsNoLogin()
        {
            string path = ExePath("adminconfig.ini");
            // Starting with no file makes SelectConfig build fresh settings.
            File.Delete(path);
            try
            {
                var tbl = new AdminConfigTbl();
                SAdminConfig config = tbl.SelectConfig();
                // Every public field of a fresh config is an empty string, never null.
                foreach (FieldInfo field in typeof(SAdminConfig).GetFields())
                    Assert.Equal("", field.GetValue(config));

                config.m_strSerialPort = "COM3";
                config.m_strSpID = "shop";
                config.m_strPwd = "secret";
                tbl.UpdateConfig(config);

                // The serial port persists, but the login ID and password come back empty, so
                // UpdateConfig does not keep them.
                SAdminConfig again = tbl.SelectConfig();
                Assert.Equal("COM3", again.m_strSerialPort);
                Assert.Equal("", again.m_strSpID);
                Assert.Equal("", again.m_strPwd);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
