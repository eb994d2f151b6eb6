using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SelsaTo;
using Xunit;

namespace Tests
{
    /// <summary>The tests that talk to the shop's servers: [Collection("ShopServer")] on the class.</summary>
    [CollectionDefinition("ShopServer")]
    public class ShopServerCollection : ICollectionFixture<ShopServerFixture>
    {
    }

    /// <summary>
    /// One stubs/ShopServer stand-in (ShopServer.exe beside the tests, with its shop.json) for the
    /// collection: its web API and Quick server on free ports, its order server on port 5000, which
    /// MainManager.ConnectOrderServer fixes (while another run holds 5000 it waits and retries, up to
    /// four minutes). SelsaTo is pointed at it: Define.sServerIP, Define.sServerPHP,
    /// QuickProtocol.SERVER_PORT and call.ini's [server] ip, quick_ip, php, geo_url, web_ip, push_url,
    /// pg_url and parse_url (restored at the end, when the server is stopped).
    /// </summary>
    public class ShopServerFixture : IDisposable
    {
        public const int OrderPort = 5000;
        public readonly int HttpPort = FreePort();
        public readonly int QuickPort = FreePort();
        readonly Process m_server;
        readonly string m_callIni = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "call.ini");
        readonly string m_callIniSaved;
        readonly List<string> m_log = new List<string>();

        public ShopServerFixture()
        {
            DateTime until = DateTime.Now.AddMinutes(4);
            while ((m_server = Start()) == null)
            {
                if (DateTime.Now > until)
                    throw new InvalidOperationException("ShopServer did not start: port " + OrderPort + " stayed busy");
                Thread.Sleep(3000);
            }
            m_callIniSaved = File.Exists(m_callIni) ? File.ReadAllText(m_callIni) : null;
            var ini = new INIFile("call.ini");
            ini.IniWriteValue("server", "ip", "127.0.0.1");
            ini.IniWriteValue("server", "quick_ip", "127.0.0.1");
            ini.IniWriteValue("server", "php", "127.0.0.1:" + HttpPort);
            ini.IniWriteValue("server", "geo_url", "http://127.0.0.1:" + HttpPort);
            ini.IniWriteValue("server", "web_ip", "127.0.0.1:" + HttpPort);
            ini.IniWriteValue("server", "push_url", "http://127.0.0.1:" + HttpPort);
            ini.IniWriteValue("server", "pg_url", "http://127.0.0.1:" + HttpPort);
            ini.IniWriteValue("server", "parse_url", "http://127.0.0.1:" + HttpPort);
            SetStatic("SelsaTo.Define", "sServerIP", "127.0.0.1");
            SetStatic("SelsaTo.Define", "sServerPHP", "127.0.0.1:" + HttpPort);
            SetStatic("SelsaTo.QuickProtocol", "SERVER_PORT", QuickPort);
        }

        /// <summary>The server, once its HTTP port answers; null when it exits first (a port taken).</summary>
        Process Start()
        {
            var info = new ProcessStartInfo("mono", string.Format("\"{0}\" --http {1} --quick {2} --order {3} --parent {4}",
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ShopServer.exe"), HttpPort, QuickPort, OrderPort, Process.GetCurrentProcess().Id));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            Process server = Process.Start(info);
            server.OutputDataReceived += (sender, e) => { lock (m_log) m_log.Add(e.Data); };
            server.ErrorDataReceived += delegate { };
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();
            for (int i = 0; i < 300 && !server.HasExited; i++)
            {
                try
                {
                    new TcpClient("127.0.0.1", HttpPort).Close();
                    return server;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            if (!server.HasExited)
                server.Kill();
            return null;
        }

        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static void SetStatic(string type, string field, object value)
        {
            typeof(MainManager).Assembly.GetType(type).GetField(field).SetValue(null, value);
        }

        /// <summary>How many lines of the stand-in's log end with strEnd (a Quick packet it got: " 4/40").</summary>
        public int Logged(string strEnd)
        {
            lock (m_log)
                return m_log.Count(l => l != null && l.EndsWith(strEnd));
        }

        /// <summary>A reply of the stand-in's web API, as text.</summary>
        public string Get(string pathAndQuery)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
                return client.DownloadString("http://127.0.0.1:" + HttpPort + pathAndQuery);
        }

        /// <summary>SelsaTo's MainManager.Instance (internal).</summary>
        public static MainManager Manager
        {
            get { return (MainManager)typeof(MainManager).GetProperty("Instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null, null); }
        }

        /// <summary>Runs this thread's window messages (socket packets reach the forms as BeginInvoke) until done, or false after the timeout.</summary>
        public static bool Pump(Func<bool> done, int timeoutMs = 15000)
        {
            DateTime until = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!done())
            {
                if (DateTime.Now > until)
                    return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>
        /// Runs action while a timer closes every open form of type T (modal dialogs such as
        /// Util.MessageBoxShow's included), or gives it to answer (which closes it, e.g. with a
        /// DialogResult); returns, one string per form, its caption and the texts of its labels.
        /// </summary>
        public static List<string> Closing<T>(Action action, Action<T> answer = null) where T : Form
        {
            return Answering<T>(null, action, answer);
        }

        /// <summary>
        /// As Closing, but the timer clicks the button captioned strButton of each open form of type T
        /// (forms without one are left alone).
        /// </summary>
        public static List<string> Answering<T>(string strButton, Action action, Action<T> answer = null) where T : Form
        {
            var texts = new List<string>();
            Func<Form, bool> answers = form => strButton == null || FindButton(form, strButton) != null;
            using (var timer = new System.Windows.Forms.Timer())
            {
                timer.Interval = 100;
                timer.Tick += delegate
                {
                    foreach (T form in Application.OpenForms.OfType<T>().Where(answers).ToList())
                    {
                        texts.Add(form.Text + " " + string.Join(" ", form.Controls.OfType<Label>().Select(l => l.Text)));
                        if (answer != null)
                            answer(form);
                        else if (strButton == null)
                            form.Close();
                        else
                            FindButton(form, strButton).PerformClick();
                    }
                };
                timer.Start();
                action();
                Pump(() => !Application.OpenForms.OfType<T>().Any(answers), 2000);
            }
            return texts;
        }

        /// <summary>The button captioned strText among parent's controls, at any depth (null if none).</summary>
        public static Button FindButton(Control parent, string strText)
        {
            foreach (Control control in parent.Controls)
            {
                Button button = control as Button;
                if (button == null || button.Text != strText)
                    button = FindButton(control, strText);
                if (button != null)
                    return button;
            }
            return null;
        }

        /// <summary>Raises a button's Click as a mouse click does (PerformClick needs a shown window; the tests' frmMain is not shown).</summary>
        public static void Click(Button button)
        {
            typeof(Button).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(button, new object[] { EventArgs.Empty });
        }

        /// <summary>A new main window (its handle made, for the sockets' BeginInvoke) with MainManager logged out.</summary>
        public static frmMain NewMain()
        {
            var main = new frmMain();
            IntPtr handle = main.Handle;
            Manager.SpCode = "";
            Manager.OrderCrc = 0;
            return main;
        }

        /// <summary>Logs out: both sockets closed, both keep-alive timers stopped, the window disposed.</summary>
        public static void CloseMain(frmMain main)
        {
            foreach (ClientSocket socket in new[] { Manager.SocketQuick, Manager.SocketOrder })
            {
                if (socket != null)
                    socket.DisConnet(false);
            }
            Manager.QuickTimer.Stop();
            Manager.OrderTimer.Stop();
            main.Dispose();
        }

        /// <summary>What the login window does for the shop of shop.json (shop01 / 1111): frmMain.ConnectServer, then both servers' answers.</summary>
        public static void LoginShop(frmMain main)
        {
            Login(main, "shop01", "1111");
            Assert.True(Pump(() => Manager.SpCode != "" && Manager.OrderCrc != 0));
        }

        /// <summary>What the login window does: the id and password into AdminConfig, then frmMain.ConnectServer.</summary>
        public static void Login(frmMain main, string strID, string strPwd)
        {
            Manager.AdminConfig.m_strSpID = strID;
            Manager.AdminConfig.m_strPwd = strPwd;
            Assert.True((bool)typeof(frmMain).GetMethod("ConnectServer", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null));
        }

        /// <summary>
        /// Runs action while a timer hands each form of type T that opens to answer, once, after the tick
        /// (so a modal dialog that the answer opens runs its own loop); waits until none is open.
        /// </summary>
        public static void Answering<T>(Action action, Action<T> answer) where T : Form
        {
            var answered = new HashSet<Form>();
            using (var timer = new System.Windows.Forms.Timer())
            {
                timer.Interval = 100;
                timer.Tick += delegate
                {
                    foreach (T form in Application.OpenForms.OfType<T>().Where(f => f.IsHandleCreated && answered.Add(f)).ToList())
                        form.BeginInvoke((MethodInvoker)delegate { answer(form); });
                };
                timer.Start();
                action();
                Pump(() => !Application.OpenForms.OfType<T>().Any(), 2000);
            }
        }

        public void Dispose()
        {
            if (!m_server.HasExited)
                m_server.Kill();
            if (m_callIniSaved != null)
                File.WriteAllText(m_callIni, m_callIniSaved);
        }
    }
}
