extern alias BranoVia;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;
using Updater = BranoVia::BranoVia.Program;

namespace Tests
{
    /// <summary>BranoVia's update runs in the current directory: each test gives it an empty folder of its own.</summary>
    public class BranoViaTests : IDisposable
    {
        readonly string m_dir = Path.Combine(Path.GetTempPath(), "BranoViaTests-" + Guid.NewGuid().ToString("N"));
        readonly string m_cwd = Environment.CurrentDirectory;

        public BranoViaTests()
        {
            Directory.CreateDirectory(m_dir);
            Environment.CurrentDirectory = m_dir;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = m_cwd;
            Directory.Delete(m_dir, true);
        }

        [Fact]
        public void UpdateReplacesTheFilesThatTheStandInLists()
        {
            File.WriteAllText(Path.Combine(m_dir, "UpdateNotice.txt"), "old");
            TcpListener[] free = Enumerable.Range(0, 3).Select(i => new TcpListener(IPAddress.Loopback, 0)).ToArray();
            Array.ForEach(free, l => l.Start());
            int[] ports = free.Select(l => ((IPEndPoint)l.LocalEndpoint).Port).ToArray();
            Array.ForEach(free, l => l.Stop());

            string bin = AppDomain.CurrentDomain.BaseDirectory;
            var start = new ProcessStartInfo(Path.Combine(bin, "ShopServer.exe"), $"--http {ports[0]} --quick {ports[1]} --order {ports[2]}")
                { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process server = Process.Start(start))
            {
                try
                {
                    while (!server.StandardOutput.ReadLine().Contains("listening")) { }
                    Assert.Null(Updater.Update("http://127.0.0.1:" + ports[0] + "/update"));
                }
                finally
                {
                    server.Kill();
                }
            }

            foreach (string name in new[] { "UpdateFile.xml", "UpdateNotice.txt", "UpdateHistory.txt" })
                Assert.Equal(File.ReadAllText(Path.Combine(bin, "update", name)), File.ReadAllText(Path.Combine(m_dir, name)));
        }

        [Fact]
        public void UpdateFileWithoutRootFilesIsReported()
        {
            string served = Path.Combine(m_dir, "served");
            Directory.CreateDirectory(served);
            File.WriteAllText(Path.Combine(served, "UpdateFile.xml"), "<Root><File>UpdateNotice.txt</File></Root>");

            // A file:// address also passes through WebDownload.
            string report = Updater.Update(new Uri(served).AbsoluteUri);

            Assert.Contains("(UpdateFile.xml)", report);
            Assert.Equal("<Root><File>UpdateNotice.txt</File></Root>", File.ReadAllText(Path.Combine(m_dir, "UpdateFile.xml")));
            Assert.False(File.Exists(Path.Combine(m_dir, "UpdateNotice.txt")));
        }
    }
}
