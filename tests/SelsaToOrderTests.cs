using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SelsaTo;
using Xunit;

namespace Tests
{
    /// <summary>Orders through FrmMainOrder against the stand-in: entry, the list and its cancel, app orders, fees.</summary>
    public partial class SelsaToServerTests
    {
        FrmMainOrder Order
        {
            get { return m_main.FrmMainOrder; }
        }

        T Field<T>(string strName)
        {
            return Field<T>(typeof(FrmMainOrder), Order, strName);
        }

        /// <summary>Types an order into the entry panel and presses 배달접수, confirming the fee dialog and the
        /// notices; the captions and texts of the dialogs and message boxes that it showed.</summary>
        List<string> EnterOrder(string strTel, string strAddr, string strPaper = "후라이드치킨 1")
        {
            Field<TextBox>("txtTel").Text = strTel;
            Field<ComboBox>("cbxAddr").Text = strAddr;
            Field<TextBox>("txtPaper").Text = strPaper;
            Field<TextBox>("txtPrice").Text = "18000";
            var shown = new List<string>();
            shown.AddRange(ShopServerFixture.Answering<Form>("OK", () =>
                shown.AddRange(ShopServerFixture.Answering<FormMessage>("확인", () =>
                    ShopServerFixture.Click(ShopServerFixture.FindButton(Order, "배달접수"))))));
            return shown;
        }

        ListView List
        {
            get { return Field<ListView>("lvList"); }
        }

        /// <summary>The list's row of the customer's phone number (as the list shows it), once it is there.</summary>
        ListViewItem WaitForRow(string strTel)
        {
            Func<ListViewItem> row = () => List.Items.Cast<ListViewItem>().FirstOrDefault(i => Cell(i, "고객전화") == strTel);
            Assert.True(ShopServerFixture.Pump(() => row() != null));
            return row();
        }

        string Cell(ListViewItem row, string strColumn)
        {
            return row.SubItems[List.Columns.Cast<ColumnHeader>().First(c => c.Text == strColumn).Index].Text;
        }

        [Fact]
        public void AnOrderEnteredIsPricedByTheShopsFeeKindAndListedWithTheServersUid()
        {
            LoginShop();
            var cbxAddr = Field<ComboBox>("cbxAddr");
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cbxAddr, new object[] { new KeyPressEventArgs('삼') });
            Assert.Equal("삼성동", cbxAddr.Text);
            var shown = EnterOrder("01022223333", "삼성동 159");

            ListViewItem row = WaitForRow("010-2222-3333");
            Assert.Contains(shown, t => t.StartsWith("주문 요금 확인") && t.Contains("거리: 3,1"));
            // its own local number, which the server learns and the list brings back
            int iLocal = m_manager.RegistDeliveryLocalId;
            Assert.True(iLocal > 0);
            Assert.True(ShopServerFixture.Pump(() => ((SOrderList)WaitForRow("010-2222-3333").Tag).local_uid == iLocal));
            Assert.Single(m_manager.OrderDeliveryList.Cast<SOrderList>(), o => o.local_uid == iLocal);
            row = WaitForRow("010-2222-3333");
            Assert.Equal(m_manager.RegistDeliveryUid.ToString(), Cell(row, "주문번호"));
            Assert.Equal("5,000", Cell(row, "수수료"));
            Assert.Equal("접수", Cell(row, "상태"));
            Assert.Equal("강남구 삼성동 159,강남구 영동대로 513/", Cell(row, "고객주소"));
        }

        /// <summary>An order for a customer of the list (kept with dashes) counts in its order count and last order date; cancelled after.</summary>
        [Fact]
        public void AnOrderEnteredCountsForItsCustomer()
        {
            LoginShop();
            EnterOrder("01055556666", "삼성동 159");
            WaitForRow("010-5555-6666");

            Util.jsonShopCustomerList();
            m_main.FrmMainCustomer.RefreshCustomerList();
            string[] row = SelsaToShopJobTests.Rows(m_main.FrmMainCustomer).Single(r => r.StartsWith("010-5555-6666|")).Split('|');
            Assert.Equal(new[] { "1", DateTime.Today.ToString("yyyy-MM-dd") }, new[] { row[3], row[7] });
            m_server.Get("/admin/order-state?uid=" + m_manager.RegistDeliveryUid + "&state=51");   // the header's open orders as they were
        }

        [Fact]
        public void ACancelledOrderShowsCancelled()
        {
            LoginShop();
            EnterOrder("01044445555", "역삼동 825");
            IntPtr handle = List.Handle;    // Mono's ListView selects only once it has a window
            WaitForRow("010-4444-5555").Selected = true;

            var asked = ShopServerFixture.Answering<Form>("Yes", () => ShopServerFixture.Click(ShopServerFixture.FindButton(Order, "배달취소")));
            Assert.Contains(asked, t => t.StartsWith("배달 취소"));
            Assert.True(ShopServerFixture.Pump(() => Cell(WaitForRow("010-4444-5555"), "상태") == "취소"));
        }

        [Fact]
        public void AnAcceptedAppOrderLeavesTheWaitCountAndIsListedAsADelivery()
        {
            LoginShop();
            Button btnWait = Field<Button>("btnWait");
            string strBefore = btnWait.Text, strWaiting = "대기 " + (int.Parse(strBefore.Split(' ')[1].TrimEnd('건')) + 1) + "건";
            m_server.Get("/admin/app-order?tel=010-6666-7777&addr=" + Uri.EscapeDataString("역삼동 736-1/12층") + "&price=21000&paper="
                + Uri.EscapeDataString("양념치킨 1") + "&lat=37.5000&lng=127.0364&order_no=APP-1");
            Assert.True(ShopServerFixture.Pump(() => btnWait.Text == strWaiting && Application.OpenForms.OfType<FormOrderConfirm>().Any()));

            ShopServerFixture.Answering<FormOrderConfirm>("접수", () =>
                Assert.True(ShopServerFixture.Pump(() => btnWait.Text == strBefore)));
            Assert.Equal("접수(주문앱)", Cell(WaitForRow("010-6666-7777"), "상태"));
        }

        /// <summary>A waiting order goes to the server's API list and comes back to the waiting list, its paper whole ('&amp;' and all).</summary>
        [Fact]
        public void AWaitingOrderComesBackWithItsPaperWhole()
        {
            LoginShop();
            Field<CheckBox>("chkWait").Checked = true;
            EnterOrder("01012123434", "역삼동 825", "후라이드치킨 1 & 콜라 1");
            Assert.True(ShopServerFixture.Pump(() => m_manager.OrderDeliveryWait.Cast<SOrderList>().Any(o => o.m_strOrderPaper == "후라이드치킨 1 & 콜라 1")));
        }

        /// <summary>An address memo without a slash (as a hall table's order has it) is the address itself, and the order is registered.</summary>
        [Fact]
        public void AnAddressMemoWithoutASlashIsTheAddress()
        {
            LoginShop();
            var order = new SOrderList { m_strCustomerTel = "01077778888", m_strAddrMemo = "역삼동 825", m_strOrderMoney = "18000", m_strRestMoney = "18000", m_strServerState = "-1" };
            bool bSent = false;
            ShopServerFixture.Answering<Form>("OK", () => ShopServerFixture.Answering<FormMessage>("확인", () =>
                bSent = Util.CallDelivery(order, false, "역삼동 825", "역삼동 825", false)));
            Assert.True(bSent);
            Assert.Equal("역삼동 825", order.m_strAddr1);
            m_server.Get("/admin/order-state?uid=" + m_manager.RegistDeliveryUid + "&state=51");   // the header's open orders as they were
        }

        [Fact]
        public void AnEmptyPhoneNumberIsRefused()
        {
            LoginShop();
            int before = m_server.Get("/Shop/jsonShopDeliveryList2.php?sp_code=SLT0010001").Split(new[] { "\"uid\"" }, StringSplitOptions.None).Length;

            Assert.Contains(EnterOrder("", "역삼동 825"), t => t.StartsWith("대리점 설정"));
            Assert.Equal(before, m_server.Get("/Shop/jsonShopDeliveryList2.php?sp_code=SLT0010001").Split(new[] { "\"uid\"" }, StringSplitOptions.None).Length);
        }

        /// <summary>The fee of an order at 삼성동 159 (3.2 km from the shop, in the area 삼성역권 whose fee adds to
        /// the base) as SendInsertOrderList prices it by each fee kind, the map off: default 3000, dong 4000, area
        /// 3000 + 4000, and the mixes: distance then area, dong then area. On the map path (the map on, its dialog
        /// passed) kind 1 keeps the order's own cost.</summary>
        [Theory]
        [InlineData(0, "0", 3000)]
        [InlineData(1, "0", 4000)]
        [InlineData(1, "1", 2500)]
        [InlineData(3, "0", 7000)]
        [InlineData(4, "0", 9000)]
        [InlineData(7, "0", 8000)]
        public void EachFeeKindPricesByItsRule(int iKind, string strIsMap, int iCost)
        {
            m_server.Get("/admin/points?amount=10000");     // the order's fee, so that the balance of later tests stays
            LoginShop();
            m_manager.ShopCostKind = iKind;
            m_manager.AdminConfig.m_strIsMap = strIsMap;
            var order = new SOrderList { m_strCustomerTel = "01099990000", m_strAddr1 = "삼성동 159", m_dLat = 37.5115, m_dLng = 127.0595, m_iCostShop = 2500 };

            Assert.True((bool)typeof(MainManager).Assembly.GetType("SelsaTo.QuickServerPacketManager").GetMethod("SendInsertOrderList",
                new[] { typeof(SOrderList), typeof(bool), typeof(string), typeof(string), typeof(bool) })
                .Invoke(null, new object[] { order, false, "", "", true }));
            Assert.Equal(iCost, order.m_iCostShop);
        }
    }
}
