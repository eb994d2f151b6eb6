/*
 * Runs the program's login and order flows against the shared ShopServer fixture. The MainManager
 * is shared through the fixture, each test gets a new frmMain, and HTTP calls to the server
 * inspect or inject data. The constructor stops both keep-alive timers so each test starts with
 * them idle; Dispose disconnects any remaining socket and disposes the form. Waits on the program
 * go through ShopServerFixture.Pump, and dialogs the program opens are captured by Closing, which
 * returns their texts.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Hippo.Controls.Form;
using SelsaTo;
using Xunit;

namespace Tests
{
    /// <summary>Logging in and what follows it, against the ShopServer stand-in (its shop.json).</summary>
    [Collection("ShopServer")]
    public partial class SelsaToServerTests : IDisposable
    {
        readonly ShopServerFixture m_server;
        /// <summary>
        /// The manager is a static on the fixture and outlives each test, so its state carries over
        /// unless a test resets it.
        /// </summary>
        readonly MainManager m_manager = ShopServerFixture.Manager;
        readonly frmMain m_main = ShopServerFixture.NewMain();

        public SelsaToServerTests(ShopServerFixture server)
        {
            m_server = server;
            // Stopping the timers here lets the login tests show that logging in is what starts
            // them again.
            m_manager.QuickTimer.Stop();
            m_manager.OrderTimer.Stop();
        }

        void Login(string strID, string strPwd)
        {
            ShopServerFixture.Login(m_main, strID, strPwd);
        }

        void LoginShop()
        {
            ShopServerFixture.LoginShop(m_main);
        }

        static T Field<T>(Type type, object obj, string strField)
        {
            // GetField returns null for a wrong name, and the call then throws
            // NullReferenceException.
            return (T)type.GetField(strField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);
        }

        string LabelText(string strField)
        {
            return Field<Label>(typeof(frmMain), m_main, strField).Text;
        }

        [Fact]
        public void LoginSetsTheShopProfileAndStartsBothKeepAlives()
        {
            // The profile values come from the server's shop data. A non-zero QuickCrc and both
            // timers running show that login finished on both connections.
            LoginShop();

            Assert.Equal("SLT0010001", m_manager.SpCode);
            Assert.Equal("셀사토치킨 역삼점", m_manager.SpName);
            Assert.Equal(2, m_manager.ShopCostKind);
            Assert.Equal(3000, m_manager.CostDefault);
            Assert.Equal(37.4979, m_manager.Lat.m_dLat);
            Assert.Equal(126.9780, m_manager.ConfigLat.m_dLng);
            Assert.Equal(20, m_manager.ShopOrderReqTime);
            Assert.Equal(1, m_manager.IsPoint);
            Assert.Equal('M', m_manager.SpVatCalc);
            Assert.Equal("123-456-7890", m_manager.VirtualAccount);
            Assert.NotEqual(0, m_manager.QuickCrc);
            Assert.True(m_manager.QuickTimer.Enabled);
            Assert.True(m_manager.OrderTimer.Enabled);
            Assert.Equal("SelsaTo - 셀사토치킨 역삼점", m_main.Text);
        }

        [Fact]
        public void RefusedLoginShowsItsReasonAndDropsTheConnection()
        {
            // With a wrong password the program shows the refusal and a connection failure
            // message. Pump waits until both sockets have been released.
            var shown = ShopServerFixture.Closing<FormMessageDialog>(() =>
            {
                Login("shop01", "0000");
                Assert.True(ShopServerFixture.Pump(() => m_manager.SocketQuick == null && m_manager.SocketOrder == null));
            });

            Assert.Contains(shown, t => t.Contains("비밀번호가 틀렸습니다."));
            Assert.Contains(shown, t => t.Contains("웹투웹 서버에 접속하지 못했습니다."));
            // No shop code is kept, and neither keep-alive timer runs.
            Assert.Equal("", m_manager.SpCode);
            Assert.False(m_manager.QuickTimer.Enabled);
            Assert.False(m_manager.OrderTimer.Enabled);
        }

        [Fact]
        public void HeaderPollShowsTheServersCountsOfAnOrderSentByTheProgram()
        {
            LoginShop();
            EnterOrder("01077778888", "역삼동 825");
            WaitForRow("010-7777-8888");
            // The header is polled directly instead of waiting for a timer tick.
            m_manager.SetHeaderText();

            string header = m_server.Get("/Shop/jsonShopCallCount5.php?sp_code=SLT0010001");
            // Pulls a string value out of the JSON reply by key. stat2 and stat56 are the two
            // counts shown in the point label.
            Func<string, string> value = key => Regex.Match(header, "\"" + key + "\":\"([^\"]*)\"").Groups[1].Value;
            // A non-zero stat2 keeps the label check from passing merely because both sides read
            // zero.
            Assert.NotEqual("0", value("stat2"));
            Assert.Equal("접수 " + value("stat2") + "콜 / 진행중 " + value("stat56") + "콜", LabelText("lblPoint"));
            Assert.Equal("원활", LabelText("lblState"));
        }

        [Fact]
        public void StartupLoadsFillTheDistanceFeeList()
        {
            // The list is cleared first, so the assertion sees what this login loads and not a
            // list left by an earlier test.
            m_manager.CostList = null;
            LoginShop();

            // Each entry is a distance range and its fee, in the order the server sends them.
            Assert.Equal(new[] { "0-1000:3000", "1001-2000:3500", "2001-3000:4000", "3001-5000:5000" },
                m_manager.CostList.Select(c => c.m_iDist1 + "-" + c.m_iDist2 + ":" + c.m_iCost));
        }

        /// <summary>An internet order paid by card, its menus as the order paper; the new-order sound (to the terminal) is off.</summary>
        [Fact]
        public void InternetOrderPushedByTheOrderServerLandsInTheOrderList()
        {
            LoginShop();
            // frmMain on screen, its login window answered, as in the running program.
            ShopServerFixture.Closing<frmLogin>(() => { m_main.Show(); Application.DoEvents(); }, login => login.DialogResult = DialogResult.OK);
            string strCodID = "";
            // With the order sound off, the serial wire acting as the terminal must receive no
            // bytes.
            m_manager.AdminConfig.m_strIsOrderSound = "0";
            SerialWire terminal = SerialWire.AsPrinter(true);
            try
            {
                var shown = ShopServerFixture.Closing<FormMessage>(() =>
                {
                    // The admin call makes the server push an order and replies with its cod_id.
                    // Pump waits until the order list holds that ID.
                    string reply = m_server.Get("/admin/internet-order?tel=010-4545-5656&price=21000&kind=" + Uri.EscapeDataString("카드") + "&addr="
                        + Uri.EscapeDataString("서울특별시 강남구 역삼동 825") + "&menus=" + Uri.EscapeDataString("후라이드치킨:1:18000,콜라:1:2000"));
                    strCodID = Regex.Match(reply, "\"cod_id\":\"(\\d+)\"").Groups[1].Value;
                    Assert.True(ShopServerFixture.Pump(() => m_manager.OrderDeliveryList.Cast<SOrderList>().Any(o => o.m_strCodID == strCodID)));
                });
                // Exactly one notice is shown, and it names the order number.
                Assert.Contains("주문번호: " + strCodID, Assert.Single(shown));
                Assert.Empty(terminal.Written);
            }
            finally
            {
                // The serial port is closed even when an assertion above fails.
                m_manager.CloseSerial();
            }

            SOrderList order = m_manager.OrderDeliveryList.Cast<SOrderList>().Single(o => o.m_strCodID == strCodID);
            Assert.Equal("010-4545-5656", order.m_strCustomerTel);
            Assert.Equal("21000", order.m_strOrderMoney);
            Assert.Equal(37.4980, order.m_dLat);
            // Each name:count:price item of the menus string becomes one line of the order paper.
            Assert.Equal("후라이드치킨 1개 18000원\n콜라 1개 2000원\n", order.m_strOrderPaper);
            Assert.Equal("카드", Cell(WaitForRow("010-4545-5656"), "결제방법"));
            ListView list = (ListView)typeof(FrmSubList).GetField("lvList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_main.FrmOrderMain);
            // The matching list row shows the money with separators in column 5 and the order's
            // non-empty accept date in column 0.
            Assert.Contains(list.Items.Cast<ListViewItem>(), i => i.SubItems[5].Text == "21,000" && i.SubItems[0].Text == order.m_strAcceptDate && i.SubItems[0].Text != "");
        }

        /// <summary>What a partner program sends with WM_COPYDATA reaches frmMain.WndProc; the order it registers comes back as an app order,
        /// its memo whole ('&amp;' and all).</summary>
        [Theory]
        [InlineData("OrderNo:B7001_._BuildingAddress:서울특별시 강남구 역삼동 825_._RoadNameAddress:강남대로 396_._AddressDetail:3층_._PhoneNo:010-3030-4040"
            + "_._Latitude:37.4980_._Longitude:127.0276_._Title:양념치킨_._Quantity:2_._Amount:38000_._PT:카드_._AMemo:문 앞에 두세요 & 벨", "010-3030-4040", "38000", "배민연동", "문 앞에 두세요 & 벨")]
        [InlineData("{\"comp_name\":\"엔젤소프트\",\"target_phone\":\"010-5050-6060\",\"target_addr\":\"서울특별시 강남구 역삼동 825\",\"target_doro_addr\":\"강남대로 396\","
            + "\"target_detail_addr\":\"3층\",\"target_gps_x\":\"127.0276\",\"target_gps_y\":\"37.4980\",\"order_amt\":\"21000\",\"order_payment\":\"현금\","
            + "\"order_data\":\"후라이드치킨#18000#1/콜라#2000#1\",\"order_memo\":\"벨 누르지 마세요 & 노크\"}", "010-5050-6060", "21000", "엔젤소프트", "벨 누르지 마세요 & 노크")]
        public void PartnerTextBecomesARegisteredOrder(string strText, string strTel, string strPrice, string strAccept, string strMemo)
        {
            LoginShop();
            // The text goes in as Encoding.Default bytes with no terminating zero; its length
            // travels separately as cbData.
            byte[] byText = Encoding.Default.GetBytes(strText);
            IntPtr pText = Marshal.AllocHGlobal(byText.Length);
            // This block holds a COPYDATASTRUCT, with dwData, cbData and lpData each given a
            // pointer-sized slot. That puts cbData at IntPtr.Size and lpData at twice that,
            // matching the 32-bit and 64-bit layouts alike.
            IntPtr pCopyData = Marshal.AllocHGlobal(3 * IntPtr.Size);
            try
            {
                Marshal.Copy(byText, 0, pText, byText.Length);
                Marshal.WriteIntPtr(pCopyData, IntPtr.Zero);
                Marshal.WriteInt32(pCopyData, IntPtr.Size, byText.Length);
                Marshal.WriteIntPtr(pCopyData, 2 * IntPtr.Size, pText);
                // WndProc is not public, so it is invoked by reflection with message 0x004A, whose
                // LParam points at the structure.
                typeof(frmMain).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(m_main, new object[] { Message.Create(m_main.Handle, 0x004A, IntPtr.Zero, pCopyData) });
            }
            finally
            {
                // Both blocks are freed only after the synchronous call returns, once WndProc has
                // finished reading them.
                Marshal.FreeHGlobal(pCopyData);
                Marshal.FreeHGlobal(pText);
            }

            Func<SOrderList, bool> sent = o => o.m_strCustomerTel == strTel;
            // The partner order reaches the API order list only after a round trip to the server,
            // so Pump waits for a row carrying the sender's phone.
            Assert.True(ShopServerFixture.Pump(() => m_manager.OrderDeliveryApiList.Cast<SOrderList>().Any(sent)));
            SOrderList order = m_manager.OrderDeliveryApiList.Cast<SOrderList>().First(sent);
            Assert.Equal(strPrice, order.m_strOrderMoney);
            Assert.Equal(strAccept, order.m_strAcceptName);
            Assert.Equal(strMemo, order.m_strShopMemo);
            // The address memo joins the building address, road address and detail in the form
            // building,road/detail.
            Assert.Equal("서울특별시 강남구 역삼동 825,강남대로 396/3층", order.m_strAddrMemo);
        }

        /// <summary>The day chart and customer list of two orders; a year with no orders charts as zero.</summary>
        [Fact]
        public void ReportFormChartsTheDaySumOfOrdersSentByTheProgram()
        {
            LoginShop();
            using (var form = new FrmOrderReport())
            {
                form.Show();
                // Day rows in the chart are labelled with the day number plus a suffix; today's
                // row is where new orders show up.
                string strToday = DateTime.Today.Day + "일";
                // Each call clicks Search, then reads the 매출 value of the row whose 기간 label
                // matches.
                Func<string, int> sum = strCol =>
                {
                    Field<Button>(typeof(FrmOrderReport), form, "btnSearch").PerformClick();
                    DataTable table = Field<hHippoChart>(typeof(FrmOrderReport), form, "chartOrder").DataSource;
                    return int.Parse((string)table.Select("기간 = '" + strCol + "'")[0]["매출"]);
                };
                Func<int> load = () => sum(strToday);
                int iBefore = load();

                EnterOrder("01081000001", "역삼동 825");
                EnterOrder("01081000002", "역삼동 825");
                WaitForRow("010-8100-0002");

                // Two orders of 18,000 each add 36000 to today's total. Measuring from iBefore
                // keeps orders from earlier tests out of the check.
                Assert.Equal(iBefore + 36000, load());
                var rows = Field<ListView>(typeof(FrmSubList), form, "lvList").Items.Cast<ListViewItem>()
                    .Select(item => string.Join(" ", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(sub => sub.Text)));
                Assert.Contains("010-8100-0001 " + strToday + " 18,000", rows);
                Assert.Contains("010-8100-0002 " + strToday + " 18,000", rows);

                Field<DateTimePicker>(typeof(FrmOrderReport), form, "dtpStart").Value = new DateTime(2000, 1, 1);
                Field<DateTimePicker>(typeof(FrmOrderReport), form, "dtpEnd").Value = new DateTime(2000, 12, 31);
                // Index 0 of the unit box charts by year. A range that holds no orders still
                // yields a row, and its sum is zero.
                Field<ComboBox>(typeof(FrmOrderReport), form, "cbxUnit").SelectedIndex = 0;
                Assert.Equal(0, sum("2000년"));
            }
        }

        public void Dispose()
        {
            // Either socket may already be null, for example after a refused login.
            foreach (ClientSocket socket in new[] { m_manager.SocketQuick, m_manager.SocketOrder })
            {
                if (socket != null)
                    socket.DisConnet(false);
            }
            m_main.Dispose();
        }
    }
}
