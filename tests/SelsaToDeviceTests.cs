using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SelsaTo;
using Xunit;

namespace Tests
{
    /// <summary>
    /// An open SerialPort whose device is this object (Mono cannot open a pseudo-terminal): what the program
    /// writes is kept in Written, its reads take the bytes given, then time out as a port does.
    /// </summary>
    class SerialWire : RealProxy
    {
        public readonly SerialPort Port = new SerialPort();
        public readonly List<byte> Written = new List<byte>();
        readonly Queue<byte> m_toRead;

        public SerialWire(params byte[] read)
            : base(typeof(SerialPort).Assembly.GetType("System.IO.Ports.ISerialStream"))
        {
            m_toRead = new Queue<byte>(read);
            typeof(SerialPort).GetField("stream", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Port, GetTransparentProxy());
            typeof(SerialPort).GetField("is_open", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Port, true);
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            object[] args = call.Args;
            Type type = ((MethodInfo)call.MethodBase).ReturnType;
            object result = type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
            if (call.MethodName == "Write")
                Written.AddRange(((byte[])args[0]).Skip((int)args[1]).Take((int)args[2]));
            else if (call.MethodName == "get_BytesToRead")
                result = m_toRead.Count;
            else if (call.MethodName == "Read" && m_toRead.Count == 0)
                return new ReturnMessage(new TimeoutException(), call);
            else if (call.MethodName == "Read")
            {
                int n = 0;
                for (; n < (int)args[2] && m_toRead.Count > 0; n++)
                    ((byte[])args[0])[(int)args[1] + n] = m_toRead.Dequeue();
                result = n;
            }
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }

        /// <summary>MainManager's printer or terminal port as OpenSerial leaves it (for T100, with its framer).</summary>
        public static SerialWire AsPrinter(bool bT100, params byte[] read)
        {
            var wire = new SerialWire(read);
            MainManager manager = ShopServerFixture.Manager;
            typeof(MainManager).GetField("m_serialPort", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(manager, wire.Port);
            typeof(MainManager).GetField("m_packet", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(manager,
                bT100 ? Activator.CreateInstance(typeof(MainManager).Assembly.GetType("SelsaTo.PacketT100"), true) : null);
            return wire;
        }
    }

    public class SelsaToDeviceTests
    {
        [Fact]
        public void KFontWritesKoreanAsKsc5601AndAsciiAsItIs()
        {
            byte[] bySrc = Encoding.Default.GetBytes("치킨 A1");
            byte[] byDst = new byte[bySrc.Length];

            typeof(MainManager).Assembly.GetType("SelsaTo.KFont").GetMethod("FormatTextData").Invoke(null, new object[] { bySrc, byDst });

            Assert.Equal(new byte[] { 0xC4, 0xA1, 0xC5, 0xB2, 0x20, 0x41, 0x31 }, byDst.Take(7));
            Assert.All(byDst.Skip(7), b => Assert.Equal(0, b));
        }

        /// <summary>SendTrans to a T100: STX, type 0x10, length (low byte first), the text in KS C 5601 (the bytes
        /// left of Encoding.Default's length zero), ETX, the XOR of the bytes after STX; a reply other than ACK is reported.</summary>
        [Fact]
        public void T100TerminalGetsTheTextFramedAndAMissingAckIsReported()
        {
            MainManager manager = ShopServerFixture.Manager;
            try
            {
                SerialWire wire = SerialWire.AsPrinter(true, 0x06);
                Assert.True(manager.SendTrans("A가"));
                Assert.Equal(new byte[] { 0x02, 0x10, 0x04, 0x00, 0x41, 0xB0, 0xA1, 0x00, 0x03, 0x10 ^ 0x04 ^ 0x41 ^ 0xB0 ^ 0xA1 ^ 0x03 }, wire.Written);

                SerialWire.AsPrinter(true, 0x15);
                bool bSent = true;
                var shown = ShopServerFixture.Closing<FormMessageDialog>(() => bSent = manager.SendTrans("A가"));
                Assert.False(bSent);
                Assert.Equal(new[] { "Main Manager 단말기로 데이터를 출력하는데 실패하였습니다.\n환경설정에서 단말기가 연결되어있는지 확인해주세요." }, shown);
            }
            finally
            {
                manager.CloseSerial();
            }
        }
    }

    /// <summary>The devices' bytes through the program, logged in to the stand-in: caller ID, receipts printed and captured.</summary>
    public partial class SelsaToShopJobTests
    {
        T Entry<T>(string strField)
        {
            return Field<T>(m_main.FrmMainOrder, strField);
        }

        /// <summary>Runs a serial port's DataReceived handler on a thread of its own, as the port does.</summary>
        static void Received(Action handler)
        {
            var thread = new Thread(() => handler());
            thread.Start();
            thread.Join();
        }

        /// <summary>A caller ID box's "I&lt;number&gt; " fills the entry without a popup; the terminal's frame (after "02", the digit
        /// count and each digit's code, in hex) also shows a popup, counted while it is open; an unknown number
        /// leaves the address empty. A box's text without a space after the number is dropped.</summary>
        [Fact]
        public void ACallersNumberFillsTheOrderEntryFromTheCustomerList()
        {
            LoginShop();
            var cid = new SerialWire(Encoding.Default.GetBytes("I01011112222 \r\n"));
            MethodInfo cidReceived = typeof(MainManager).GetMethod("m_serialCid_DataReceived", BindingFlags.NonPublic | BindingFlags.Instance);
            Received(() => cidReceived.Invoke(m_manager, new object[] { cid.Port, null }));
            Assert.True(ShopServerFixture.Pump(() => Entry<TextBox>("txtTel").Text == "01011112222"));
            Assert.Equal("서울특별시 강남구 역삼동 736-1", Entry<ComboBox>("cbxAddr").Text);
            Assert.Equal("12층", Entry<TextBox>("txtAddr2").Text);
            Assert.Empty(Application.OpenForms.OfType<frmMsgBox>());
            cidReceived.Invoke(m_manager, new object[] { new SerialWire(Encoding.Default.GetBytes("I01033334444\r\n")).Port, null });
            Assert.Equal("01011112222", Entry<TextBox>("txtTel").Text);

            try
            {
                SerialWire.AsPrinter(false, Encoding.Default.GetBytes("02 0B 30 31 30 35 35 35 35 36 36 36 36 03 "));
                var shown = ShopServerFixture.Closing<frmMsgBox>(() =>
                {
                    Received(() => typeof(frmMain).GetMethod("serialPort_DataReceived", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m_main, new object[] { null, null }));
                    Assert.True(ShopServerFixture.Pump(() => m_manager.CidPopupCount == 1));
                });
                Assert.Equal(new[] { "발신번호 010-5555-6666\n서울특별시 강남구 삼성동 159 B1" }, shown);
                Assert.Equal("01055556666", Entry<TextBox>("txtTel").Text);
                Assert.Equal(0, m_manager.CidPopupCount);

                m_main.FrmMainOrder.SetCustomerMainOrderTel("01098765432", false);
                Assert.Equal(new[] { "01098765432", "", "" }, new[] { Entry<TextBox>("txtTel").Text, Entry<ComboBox>("cbxAddr").Text, Entry<TextBox>("txtAddr2").Text });
            }
            finally
            {
                m_manager.CloseSerial();
            }
        }

        /// <summary>The print button on an order: framed for a T100 terminal, ESC/POS (init, bold, normal size ... cut) for a printer.
        /// The order is cancelled after, so that the stand-in's open orders (which its header counts) stay as they were.</summary>
        [Fact]
        public void AnOrdersReceiptGoesToTheTerminalOrThePrinter()
        {
            LoginShop();
            SOrderList order = PlaceOrder("010-8383-9393");
            FrmMainOrder frm = m_main.FrmMainOrder;
            frm.RefreshOrderList(false, false);
            ListView list = Entry<ListView>("lvList");
            IntPtr handle = list.Handle;
            list.Items.Cast<ListViewItem>().Single(i => ((SOrderList)i.Tag).m_uid == order.m_uid).Selected = true;
            m_manager.AdminConfig.m_strSerialPort = "COM5";
            try
            {
                m_manager.AdminConfig.m_strSerialKind = "T100";
                SerialWire wire = SerialWire.AsPrinter(true, 0x06);
                ShopServerFixture.Click(ShopServerFixture.FindButton(frm, "영수증 출력"));
                byte[] frame = wire.Written.ToArray();
                int iLength = frame[2] | (frame[3] << 8);
                Assert.Equal(new byte[] { 0x02, 0x10, 0x03 }, new[] { frame[0], frame[1], frame[4 + iLength] });
                string strText = Encoding.GetEncoding(949).GetString(frame, 4, iLength);
                Assert.Contains("전화번호: 010-8383-9393\n주소: 역삼동 825,강남대로 396/3층\n", strText);
                Assert.Contains("합계: 20,000원\n", strText);

                m_manager.AdminConfig.m_strSerialKind = "일반";
                wire = SerialWire.AsPrinter(false);
                ShopServerFixture.Click(ShopServerFixture.FindButton(frm, "영수증 출력"));
                byte[] job = wire.Written.ToArray();
                Assert.Equal(new byte[] { 0x1B, 0x40, 0x1B, 0x45, 0x31, 0x1B, 0x21, 0x00 }, job.Take(8));
                Assert.Equal(new byte[] { 0x1B, 0x69 }, job.Skip(job.Length - 2));
                Assert.Contains("전화번호: 010-8383-9393\n", Encoding.Default.GetString(job));
            }
            finally
            {
                m_manager.AdminConfig.m_strSerialPort = "";
                m_manager.AdminConfig.m_strSerialKind = "";
                m_manager.CloseSerial();
                m_server.Get("/admin/order-state?uid=" + order.m_uid + "&state=51");
            }
        }

        /// <summary>Runs action, then waits until the app order confirmation (the server's notice of a registered order) opens;
        /// the texts of those that opened, closed.</summary>
        static List<string> Confirmed(Action action)
        {
            bool bOpened = false;
            var shown = ShopServerFixture.Closing<FormOrderConfirm>(() =>
            {
                action();
                Assert.True(ShopServerFixture.Pump(() => bOpened));
            }, f => { bOpened = true; f.Close(); });
            return shown;
        }

        /// <summary>A POS's print job as the virtual port receives it goes to the server's parser and is registered as an
        /// app order (the confirmation opens) with its pay type (card); a 요기요 receipt is read by ParseYogiyo2 itself.</summary>
        [Fact]
        public void ACapturedReceiptIsReadAndRegisteredAsAnOrder()
        {
            LoginShop();
            byte[] job = new byte[] { 0x1B, 0x40, 0x1B, 0x21, 0x10 }.Concat(Encoding.Default.GetBytes(
                "주문번호: POS-77\n주소: 서울특별시 강남구 역삼동 736-1 12층\n전화: 010-2468-1357\n------------\n후라이드치킨 1  18,000\n"
                + "------------\n합계: 18,000원\n결제: 카드\n")).Concat(new byte[] { 0x1D, 0x56, 0x00 }).ToArray();
            SerialPort port = new SerialWire(job).Port;
            MethodInfo received = typeof(MainManager).GetMethod("portVirtual_DataReceived", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.Single(Confirmed(() => Received(() => received.Invoke(m_manager, new object[] { port, null }))));
            string strApi = m_server.Get("/Shop/jsonShopDeliveryApiList.php?sp_code=SLT0010001");
            Assert.Contains("\"customer_tel\":\"010-2468-1357\"", strApi);
            Assert.Contains("\"o_addr\":\"서울특별시 강남구 역삼동 736-1 12층,", strApi);
            Assert.Contains("\"order_cost\":\"18000\"", strApi);
            Assert.Equal(1, m_manager.OrderDeliveryApiList.Cast<SOrderList>().Last(o => o.m_strCustomerTel == "010-2468-1357").m_byPayType);

            ArrayList orders = null;
            Assert.Single(Confirmed(() => orders = Util.ParseYogiyo2("요기요 주문\n주문번호: YGY-12\n현금 결제\n배달 주소 서울특별시 강남구 논현동 202\n"
                + "연락처: 010-1357-2468\n-----\n문 앞에 두세요\n메뉴명 수량 금액\n-----\n양념치킨 1 20000\n콜라 1 3000\n-----\n합계: 23000\n감사합니다\n")));
            SOrderList order = (SOrderList)orders[0];
            Assert.Equal(new[] { "010-1357-2468", "23000" }, new[] { order.m_strCustomerTel, order.m_strOrderMoney });
            Assert.Contains("서울특별시 강남구 논현동 202", order.m_strAddrMemo);
        }
    }
}
