using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SelsaTo;
using Xunit;

namespace Tests
{
    /// <summary>Logging in and what follows it, against the ShopServer stand-in (its shop.json).</summary>
    [Collection("ShopServer")]
    public class SelsaToServerTests : IDisposable
    {
        readonly ShopServerFixture m_server;
        readonly MainManager m_manager = ShopServerFixture.Manager;
        readonly frmMain m_main = new frmMain();

        public SelsaToServerTests(ShopServerFixture server)
        {
            m_server = server;
            IntPtr handle = m_main.Handle;
            m_manager.SpCode = "";
            m_manager.OrderCrc = 0;
            m_manager.QuickTimer.Stop();
            m_manager.OrderTimer.Stop();
        }

        /// <summary>What the login window does: the id and password into AdminConfig, then frmMain.ConnectServer.</summary>
        void Login(string strID, string strPwd)
        {
            m_manager.AdminConfig.m_strSpID = strID;
            m_manager.AdminConfig.m_strPwd = strPwd;
            Assert.True((bool)typeof(frmMain).GetMethod("ConnectServer", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m_main, null));
        }

        void LoginShop()
        {
            Login("shop01", "1111");
            Assert.True(ShopServerFixture.Pump(() => m_manager.SpCode != "" && m_manager.OrderCrc != 0));
        }

        string LabelText(string strField)
        {
            return ((Label)typeof(frmMain).GetField(strField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_main)).Text;
        }

        [Fact]
        public void LoginSetsTheShopProfileAndStartsBothKeepAlives()
        {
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

        [Theory]
        [InlineData("shop01", "0000", "비밀번호가 틀렸습니다.")]
        [InlineData("nobody", "1111", "등록되지 않은 아이디입니다.")]
        public void RefusedLoginShowsItsReasonAndDropsTheConnection(string strID, string strPwd, string strReason)
        {
            var shown = ShopServerFixture.Closing<FormMessageDialog>(() =>
            {
                Login(strID, strPwd);
                Assert.True(ShopServerFixture.Pump(() => m_manager.SocketQuick == null || !m_manager.SocketQuick.IsConnect()));
            });

            Assert.Contains(shown, t => t.Contains(strReason));
            Assert.Equal("", m_manager.SpCode);
            Assert.False(m_manager.QuickTimer.Enabled);
        }

        [Fact]
        public void HeaderPollShowsTheServersCountsOfAnOrderSentByTheProgram()
        {
            LoginShop();
            var order = new SOrderList();
            order.local_uid = 77;
            order.m_strCustomerTel = "010-7777-8888";
            order.m_strAddrMemo = "역삼동 825/3층";
            order.m_strLocalState = "2";
            order.m_strOrderMoney = "20000";
            order.m_strRestMoney = "20000";

            ShopServerFixture.Closing<FormMessage>(() =>
            {
                Assert.True(Util.CallDelivery(order, false, "역삼동 825", "강남대로 396", true));
                Assert.True(ShopServerFixture.Pump(() => m_manager.OrderDeliveryList.Cast<SOrderList>().Any(o => o.m_strCustomerTel == order.m_strCustomerTel)));
            });
            m_manager.SetHeaderText();

            string header = m_server.Get("/Shop/jsonShopCallCount5.php?sp_code=SLT0010001");
            Func<string, string> value = key => Regex.Match(header, "\"" + key + "\":\"([^\"]*)\"").Groups[1].Value;
            Assert.NotEqual("0", value("stat2"));
            Assert.Equal("접수 " + value("stat2") + "콜 / 진행중 " + value("stat56") + "콜", LabelText("lblPoint"));
            Assert.Equal("원활", LabelText("lblState"));
            Assert.Equal(37.4980, order.m_dLat);
        }

        [Fact]
        public void StartupLoadsFillTheDistanceFeeList()
        {
            m_manager.CostList = null;
            LoginShop();

            Assert.Equal(new[] { "0-1000:3000", "1001-2000:3500", "2001-3000:4000", "3001-5000:5000" },
                m_manager.CostList.Select(c => c.m_iDist1 + "-" + c.m_iDist2 + ":" + c.m_iCost));
        }

        public void Dispose()
        {
            foreach (ClientSocket socket in new[] { m_manager.SocketQuick, m_manager.SocketOrder })
            {
                if (socket != null)
                    socket.DisConnet(false);
            }
            m_main.Dispose();
        }
    }
}
