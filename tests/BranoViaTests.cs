extern alias BranoVia;
using System;
using System.IO;
using Xunit;
using Updater = BranoVia::BranoVia.Program;

namespace Tests
{
    /// <summary>BranoVia's update runs in the current directory: each test gives it an empty folder of its own.</summary>
    [Collection("ShopServer")]
    public class BranoViaTests : IDisposable
    {
        readonly ShopServerFixture m_server;
        /// <summary>
        /// The GUID suffix gives every test instance its own folder, so runs never see each other's
        /// files.
        /// </summary>
        readonly string m_dir = Path.Combine(Path.GetTempPath(), "BranoViaTests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// This is read when the field is initialised, before the constructor changes directory, so
        /// Dispose can restore the caller's directory.
        /// </summary>
        readonly string m_cwd = Environment.CurrentDirectory;

        public BranoViaTests(ShopServerFixture server)
        {
            m_server = server;
            Directory.CreateDirectory(m_dir);
            Environment.CurrentDirectory = m_dir;
        }

        public void Dispose()
        {
            // The test leaves the folder before the recursive delete removes it.
            Environment.CurrentDirectory = m_cwd;
            Directory.Delete(m_dir, true);
        }

        [Fact]
        public void UpdateReplacesTheFilesThatTheStandInLists()
        {
            File.WriteAllText(Path.Combine(m_dir, "UpdateNotice.txt"), "old");

            // A null report means Update raised no complaint. The expected copies of the three
            // files sit in the update folder under the test binaries.
            Assert.Null(Updater.Update("http://127.0.0.1:" + m_server.HttpPort + "/update"));

            string bin = AppDomain.CurrentDomain.BaseDirectory;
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

            // The report names the listed file whose content lacked what Update needed. The
            // downloaded UpdateFile.xml stays exactly as served, and the file it lists is never
            // fetched.
            Assert.Contains("(UpdateFile.xml)", report);
            Assert.Equal("<Root><File>UpdateNotice.txt</File></Root>", File.ReadAllText(Path.Combine(m_dir, "UpdateFile.xml")));
            Assert.False(File.Exists(Path.Combine(m_dir, "UpdateNotice.txt")));
        }
    }
}
