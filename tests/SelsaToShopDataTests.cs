/*
 * Drives the customer, hall-table and menu-class forms of one main window the way a user would: it
 * fills toolbar text boxes through reflection and raises button clicks, then checks the ListView,
 * the manager's lists and the ShopServer fixture. Each test first logs the window in and waits
 * until the title carries the shop name. Server effects arrive asynchronously, so every check that
 * depends on them polls through Pump. Dispose drops the shared manager's sockets and disposes the
 * window, so each test starts with a fresh window.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SelsaTo;
using SelsaTo.Entity;
using Xunit;

namespace Tests
{
    /// <summary>Customers, hall tables and menu classes through their forms, against the ShopServer stand-in.</summary>
    [Collection("ShopServer")]
    public class SelsaToShopDataTests : IDisposable
    {
        /// <summary>
        /// Selects private and protected instance members. Get reads the toolbar panel and the list
        /// view with it, and Press uses it to reach Button's protected OnClick.
        /// </summary>
        const BindingFlags Field = BindingFlags.NonPublic | BindingFlags.Instance;
        readonly ShopServerFixture m_server;
        readonly MainManager m_manager = ShopServerFixture.Manager;
        /// <summary>
        /// xUnit builds one instance per test, so each test gets its own main window while the
        /// manager is the fixture's shared one.
        /// </summary>
        readonly frmMain m_main = ShopServerFixture.NewMain();

        public SelsaToShopDataTests(ShopServerFixture server)
        {
            m_server = server;
            // Login completes asynchronously. The title holds SpName only once the shop data has
            // arrived, and presses made before that would act on an unloaded form.
            ShopServerFixture.LoginShop(m_main);
            Assert.True(ShopServerFixture.Pump(() => m_main.Text.Contains(m_manager.SpName)));
        }

        static T Get<T>(object form, Type type, string name)
        {
            // The field is looked up on the type passed in rather than on form.GetType(), so
            // fields declared on FrmSubList can be read through a derived form. A wrong name gives
            // null from GetField, and GetValue then throws NullReferenceException.
            return (T)type.GetField(name, Field).GetValue(form);
        }

        /// <summary>The form's toolbar: its text boxes take values in order, then the button with that text is clicked.</summary>
        static void Press(FrmSubList form, string button, params string[] values)
        {
            Control top = Get<Control>(form, typeof(FrmSubList), "pnlTop");
            // Boxes are filled in pnlTop's Controls order. More values than boxes throws
            // IndexOutOfRangeException, and boxes beyond values.Length keep their current text.
            TextBox[] boxes = top.Controls.OfType<TextBox>().ToArray();
            for (int i = 0; i < values.Length; i++)
                boxes[i].Text = values[i];
            Button btn = top.Controls.OfType<Button>().First(b => b.Text == button);
            // Raising OnClick directly runs the Click handlers the same way whether or not the
            // form is shown.
            typeof(Button).GetMethod("OnClick", Field).Invoke(btn, new object[] { EventArgs.Empty });
        }

        static string[][] Rows(FrmSubList form)
        {
            // Each row becomes its sub-item texts in column order, so index 0 is the first column,
            // which is the phone number in the customer list.
            return Get<ListView>(form, typeof(FrmSubList), "lvList").Items.Cast<ListViewItem>()
                .Select(item => item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray();
        }

        [Fact]
        public void CustomerAddedComesBackInTheCustomerListWithItsGrade()
        {
            // The phone number is typed as bare digits. The list below shows it with hyphens.
            Press(m_main.FrmMainCustomer, "추가", "01024681357", "서울특별시 강남구 역삼동 825", "3층", "1500");

            // The row appears only after the server round trip, so the test waits for it.
            // 01024681357 comes back formatted as 010-2468-1357.
            Assert.True(ShopServerFixture.Pump(() => Rows(m_main.FrmMainCustomer).Any(r => r[0] == "010-2468-1357")));
            string[] row = Rows(m_main.FrmMainCustomer).First(r => r[0] == "010-2468-1357");
            // Columns 1 to 5 hold the grade 우수, the amount 1500 formatted as 1,500, a 0 column,
            // the address and its detail.
            Assert.Equal(new[] { "우수", "1,500", "0", "서울특별시 강남구 역삼동 825", "3층" }, row.Skip(1).Take(5));
            // A customer that the fixture already holds, 010-1111-2222, must still be listed with
            // its own grade 단골 after the add.
            Assert.Equal("단골", Rows(m_main.FrmMainCustomer).First(r => r[0] == "010-1111-2222")[1]);
        }

        [Fact]
        public void CustomerWithoutPhoneNumberIsRefused()
        {
            // The server's list is captured first so that comparing the whole response afterwards
            // proves the refused add sent nothing.
            string before = m_server.Get("/Shop/jsonShopCustomerList.php?sp_code=SLT0010001&page=1");

            var shown = ShopServerFixture.Closing<FormMessageDialog>(() => Press(m_main.FrmMainCustomer, "추가", "", "서울특별시 강남구 역삼동 825", "", "0"));

            Assert.Contains(shown, t => t.Contains("고객 전화번호가 없습니다."));
            Assert.Equal(before, m_server.Get("/Shop/jsonShopCustomerList.php?sp_code=SLT0010001&page=1"));
        }

        [Fact]
        public void HallPaperSentComesBackUnderItsTableAndLeavesItWhenSettled()
        {
            FrmHoleTable form = m_main.FrmHoleTable;
            // Press fills only text boxes, so the table number must be set on the toolbar's first
            // NumericUpDown beforehand.
            Get<Control>(form, typeof(FrmSubList), "pnlTop").Controls.OfType<NumericUpDown>().First().Value = 5;
            Press(form, "주문서 보내기", "짜장면 2, 탕수육 1", "32000");

            // The manager's hall list is re-read on every call, because it changes as server
            // notices arrive.
            Func<SOrderList[]> table5 = () => m_manager.OrderHallTableList.Cast<SOrderList>().Where(o => o.m_nTable == 5).ToArray();
            Assert.True(ShopServerFixture.Pump(() => table5().Length == 1));
            Assert.Equal(new[] { "짜장면 2, 탕수육 1", "32000" }, new[] { table5()[0].m_strOrderPaper, table5()[0].m_strOrderMoney });
            // The tile for table 5 in pnlTable must show the order paper in one of its labels.
            HoleTable hole = Get<FlowLayoutPanel>(form, typeof(FrmHoleTable), "pnlTable").Controls.OfType<HoleTable>().First(h => h.m_nTable == 5);
            Assert.Contains("짜장면 2, 탕수육 1", string.Join("\n", hole.Controls.OfType<Label>().Select(l => l.Text)));
            // The form's list must hold exactly one row. After the first column come the state,
            // the paper and the money 32000 formatted as 32,000.
            Assert.Equal(new[] { "접수", "짜장면 2, 탕수육 1", "32,000" }, Rows(form).Single().Skip(1));

            // With no values, Press only clicks the button.
            Press(form, "계산");
            // The server must drop the order first, and then the local list must no longer hold
            // anything for table 5.
            Assert.True(ShopServerFixture.Pump(() => !m_server.Get("/Shop/jsonShopHallTableList.php?sp_code=SLT0010001").Contains("짜장면")));
            Assert.Empty(table5());
        }

        [Fact]
        public void MenuClassAddedComesBackInTheClassList()
        {
            // Unlike the other adds, the row is checked without Pump, so the list must already be
            // updated when Press returns.
            Press(m_main.FrmMainMenu, "추가", "피자", "4", "화덕");

            Assert.Contains(new[] { "피자", "4", "화덕" }, Rows(m_main.FrmMainMenu));
            // The class must also be in the manager's list with a non-empty m_strKey.
            Assert.Contains(m_manager.MenuClassList.Cast<SMenu>(), m => m.m_strMenuName == "피자" && m.m_strKey != "");
        }

        public void Dispose()
        {
            // Either socket may still be null if login never reached it. Both are disconnected so
            // the shared manager does not carry this window's connections into the next test.
            foreach (ClientSocket socket in new[] { m_manager.SocketQuick, m_manager.SocketOrder })
            {
                if (socket != null)
                    socket.DisConnet(false);
            }
            m_main.Dispose();
        }
    }
}
