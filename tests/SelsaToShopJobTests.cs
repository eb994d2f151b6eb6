/*
 * Runs the shop's own jobs end to end against the ShopServer fixture: card payment, point
 * transfers and PIN checks, password change, settings saved to INI files and the registry, driver
 * messages, board notices and the header poll. Tests act through private handlers called by
 * reflection (Call, Field, Rows). They deal with the modal forms those handlers open through the
 * fixture's Closing and Answering helpers, and they wait on server-driven changes with Pump. The
 * fixture's /admin endpoints push events such as point charges, driver messages and agency state
 * to the logged-in program. A second class, outside the ShopServer collection, checks the order
 * list's CSV and workbook export and its display settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using NPOI.HSSF.UserModel;
using SelsaTo;
using SolraVik;
using Xunit;

namespace Tests
{
    /// <summary>The shop's own jobs against the ShopServer stand-in: card payment, points, settings, driver messages, notices.</summary>
    [Collection("ShopServer")]
    public partial class SelsaToShopJobTests : IDisposable
    {
        readonly ShopServerFixture m_server;
        readonly MainManager m_manager = ShopServerFixture.Manager;
        readonly frmMain m_main = ShopServerFixture.NewMain();

        public SelsaToShopJobTests(ShopServerFixture server)
        {
            m_server = server;
        }

        /// <summary>A private handler or method of a form, called as its control would.</summary>
        internal static object Call(object target, string strMethod)
        {
            Type type = target.GetType();
            MethodInfo method;
            // DeclaredOnly finds only methods declared on that exact class, so the loop walks up
            // the base types. A name found nowhere ends in NullReferenceException once BaseType
            // reaches null.
            while ((method = type.GetMethod(strMethod, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)) == null)
                type = type.BaseType;
            // Methods without parameters are called bare. Any other method is treated as an event
            // handler and gets a null sender and EventArgs.Empty.
            return method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { null, EventArgs.Empty });
        }

        internal static T Field<T>(object target, string strField)
        {
            // GetField on the runtime type sees the class's own fields and non-private inherited
            // ones, but never a private field of a base class.
            return (T)target.GetType().GetField(strField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        internal static string[] Rows(FrmSubList frm)
        {
            // Each row is flattened to its sub-item texts joined by '|', so tests can compare
            // whole rows or match them with EndsWith.
            return Field<ListView>(frm, "lvList").Items.Cast<ListViewItem>()
                .Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
        }

        void LoginShop()
        {
            ShopServerFixture.LoginShop(m_main);
        }

        /// <summary>An order sent to the server as the order entry sends it, as it comes back in the delivery list.</summary>
        SOrderList PlaceOrder(string strTel)
        {
            // local_uid is a random number from 100 to 99999. It tells this order apart from
            // others with the same phone number left behind by earlier tests.
            var order = new SOrderList { local_uid = new Random().Next(100, 100000), m_strCustomerTel = strTel, m_strAddrMemo = "역삼동 825/3층",
                m_strLocalState = "2", m_strOrderMoney = "20000", m_strRestMoney = "20000" };
            SOrderList sent = null;
            ShopServerFixture.Closing<FormMessage>(() =>
            {
                Assert.True(Util.CallDelivery(order, false, "역삼동 825", "강남대로 396", true));
                // The order returned is the copy from the delivery list after the server's reply,
                // so m_uid, which later tests use, is the server's value.
                Assert.True(ShopServerFixture.Pump(() => (sent = m_manager.OrderDeliveryList.Cast<SOrderList>()
                    .FirstOrDefault(o => o.m_strCustomerTel == strTel && o.local_uid == order.local_uid)) != null));
            });
            return sent;
        }

        int ServerPoints()
        {
            string header = m_server.Get("/Shop/jsonShopCallCount5.php?sp_code=SLT0010001");
            // The balance is taken from the header's "points":"n" field, which may be negative. If
            // the field is missing, int.Parse throws FormatException.
            return int.Parse(System.Text.RegularExpressions.Regex.Match(header, "\"points\":\"(-?\\d+)\"").Groups[1].Value);
        }

        [Fact]
        public void CardPaymentIsRefusedAndNothingIsRecordedAsPaid()
        {
            LoginShop();
            SOrderList order = PlaceOrder("010-5151-6161");
            var frm = new frmCardPayment(order);
            frm.SetValue(1, "1234-5678-9012-3456");
            frm.SetValue(2, "2812");

            var shown = ShopServerFixture.Closing<FormMessageDialog>(() =>
            {
                // The approval and the cancel are both tried, and each must end in its own refusal
                // dialog, in this order.
                Call(frm, "btnOK_Click");
                Call(frm, "btnPayCancel_Click");
            });

            Assert.Equal(new[] { "카드 결제 카드 결제가 승인되지 않았습니다.", "카드 결제 카드 결제를 취소하지 못하였습니다. (9999)" }, shown);
            // DialogResult stays None, so the form does not close as if the payment went through.
            Assert.Equal(DialogResult.None, frm.DialogResult);
            Assert.Equal("", new INIFile("cardauth.ini").IniReadValue("cardauth", "rep_auth_no", ""));
            // The delivery list is reloaded so that the pay state checked below is the server's.
            Util.jsonShopDeliveryList();
            SOrderList again = m_manager.OrderDeliveryList.Cast<SOrderList>().Single(o => o.m_uid == order.m_uid);
            Assert.Equal("0", again.m_strPayState);
            Assert.Equal(0, again.m_bPay);
        }

        [Fact]
        public void PointTransferChangesTheBalanceThatThePointListShows()
        {
            LoginShop();
            FrmShopPoint points = m_main.FrmShopPoint;
            // The test waits for the point list to load so that SpPoints holds the loaded balance.
            Assert.True(ShopServerFixture.Pump(() => Rows(points).Length > 0));
            int iBefore = m_manager.SpPoints;

            ShopServerFixture.Answering<frmInput>(() => Call(points, "btnReal_Click"), f =>
            {
                // For btnReal's input form, slots 0, 1 and 2 take the amount, the memo and the
                // PIN.
                f.SetValue(0, "1000");
                f.SetValue(1, "정산 출금");
                f.SetValue(2, "1234");
                Call(f, "btnOK_Click");
            });

            // Worked example: with a balance of 51,000 the label must read 적립금 50,000원, and a row
            // must end with |정산 출금 -> 계좌|51,000|-1,000|50,000.
            string strAfter = (iBefore - 1000).ToString("#,##0");
            Assert.True(ShopServerFixture.Pump(() => Field<Label>(points, "lblPoint").Text == "적립금 " + strAfter + "원"));
            Assert.Contains(Rows(points), r => r.EndsWith("|정산 출금 -> 계좌|" + iBefore.ToString("#,##0") + "|-1,000|" + strAfter));
            Assert.Equal(iBefore - 1000, ServerPoints());

            // More than the balance: refused, nothing moves.
            var shown = new List<string>();
            ShopServerFixture.Answering<FormMessageDialog>(() =>
            {
                ShopServerFixture.Answering<frmInput>(() => Call(points, "btnSend_Click"), f =>
                {
                    // btnSend's input form uses other slots: 1 takes the amount, one more than the
                    // balance, and 3 takes the PIN.
                    f.SetValue(1, (iBefore + 1).ToString());
                    f.SetValue(3, "1234");
                    Call(f, "btnOK_Click");
                });
                // The outer Answering records the refusal dialog's lblMsg text and closes it. This
                // wait makes sure the dialog appeared before the outer scope ends.
                Assert.True(ShopServerFixture.Pump(() => shown.Count > 0));
            }, f => { shown.Add(Field<Label>(f, "lblMsg").Text); f.Close(); });
            Assert.Equal(new[] { "적립금이 부족합니다." }, shown);
            Assert.Equal(iBefore - 1000, ServerPoints());

            // A charge from outside (notice 26) shows at once.
            m_server.Get("/admin/points?amount=3000&msg=" + Uri.EscapeDataString("적립금 충전"));
            // The charge of 3000 adds to a balance already lowered by 1000, so the total is
            // iBefore + 2000. The new row runs from strAfter, through 3,000, to that total.
            string strCharged = (iBefore + 2000).ToString("#,##0");
            Assert.True(ShopServerFixture.Pump(() => Field<Label>(points, "lblPoint").Text == "적립금 " + strCharged + "원"
                && Rows(points).Any(r => r.EndsWith("|적립금 충전|" + strAfter + "|3,000|" + strCharged))));
        }

        [Fact]
        public void WrongPinIsRefusedCountedAndSendsNothing()
        {
            LoginShop();
            FrmShopPoint points = m_main.FrmShopPoint;
            // The server balance and the wrong-PIN counter are taken first, so the checks below
            // measure only this attempt.
            int iBefore = ServerPoints(), iWrong = m_manager.PinNumberWrong;
            bool bSent = true;

            var shown = ShopServerFixture.Closing<FormMessageDialog>(() =>
                ShopServerFixture.Answering<frmInput>(() => Call(points, "btnReal_Click"), f =>
                {
                    f.SetValue(0, "1000");
                    f.SetValue(2, "0000");
                    Call(f, "btnOK_Click");
                    // OK here would mean the PIN was accepted and the transfer went out. The
                    // result is recorded, then replaced with Cancel so nothing carries on.
                    bSent = f.DialogResult == DialogResult.OK;
                    f.DialogResult = DialogResult.Cancel;
                }));

            Assert.False(bSent);
            Assert.Equal(iWrong + 1, m_manager.PinNumberWrong);
            Assert.Contains("PIN 번호 PIN 번호가 틀렸습니다. (" + (iWrong + 1) + "회)", shown);
            Assert.Equal(iBefore, ServerPoints());
        }

        [Fact]
        public void PasswordChangeNeedsTheCurrentPassword()
        {
            LoginShop();
            var config = new frmConfig();
            // Slots 0 to 2 take the current password and then the new one twice.
            Action<string, string> change = (strNow, strNew) => ShopServerFixture.Answering<frmInput>(() => Call(config, "btnPassword_Click"), f =>
            {
                f.SetValue(0, strNow);
                f.SetValue(1, strNew);
                f.SetValue(2, strNew);
                Call(f, "btnOK_Click");
            });

            var shown = ShopServerFixture.Closing<FormMessageDialog>(() =>
            {
                change("9999", "2222");
                // The wait on ChangePwd lets the server's answer be handled before the stored
                // password is checked.
                Assert.True(ShopServerFixture.Pump(() => m_manager.ChangePwd == ""));
            });
            Assert.Equal(new[] { "비밀번호 변경 비밀번호가 틀렸습니다." }, shown);
            Assert.Equal("1111", m_manager.AdminConfig.m_strPwd);

            ShopServerFixture.Closing<frmMsgBox>(() =>
            {
                // The change is made and then undone, so the fixture's password is 1111 again for
                // later tests.
                change("1111", "2222");
                Assert.True(ShopServerFixture.Pump(() => m_manager.AdminConfig.m_strPwd == "2222"));
                change("2222", "1111");
                Assert.True(ShopServerFixture.Pump(() => m_manager.AdminConfig.m_strPwd == "1111"));
            });
        }

        /// <summary>Saving reopens the ports, as the start does: those that are not there (printer COM3, caller ID COM7)
        /// are reported and the program goes on, OpenCid's failure wiping the caller ID rows.</summary>
        [Fact]
        public void SettingsSavedReopenThePortsAndAreReadBackAtTheNextStart()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string[] files = { Path.Combine(bin, "adminconfig.ini"), Path.Combine(bin, "CidTbl.ini") };
            // A missing file is recorded as null, so the finally block knows to delete rather than
            // rewrite it.
            string[] saved = files.Select(f => File.Exists(f) ? File.ReadAllText(f) : null).ToArray();
            frmMain next = null;
            string strPortMsg = "포트 연결 COM3 포트를 열지 못하였습니다.\n환경설정에서 단말기가 연결되어있는지 확인해주세요.";
            try
            {
                LoginShop();
                var config = new frmConfig();
                Field<ComboBox>(config, "cbxSerialPort").Text = "COM3";
                Field<ComboBox>(config, "cbxSerialKind").Text = "T100";
                Field<ComboBox>(config, "cbxBaudRate").Text = "19200";
                // This sets the second caller ID port, at index 1.
                Field<ComboBox[]>(config, "m_arrCidPort")[1].Text = "COM7";
                Field<ComboBox>(config, "cbxViewKind").SelectedIndex = 1;
                Field<ComboBox>(config, "cbxFontSize").Text = "12";
                Field<CheckBox>(config, "chkIsOrderSound").Checked = false;
                var shown = ShopServerFixture.Closing<FormMessageDialog>(() => Call(config, "btnOK_Click"));
                // Saving shows the caller ID failure first and the COM3 printer port failure
                // second, and the form still ends with OK.
                Assert.Equal(2, shown.Count);
                Assert.StartsWith("Main Manager CID가 연결이 되지 않았습니다.", shown[0]);
                Assert.Equal(strPortMsg, shown[1]);
                Assert.Equal(DialogResult.OK, config.DialogResult);
                Assert.Equal(new[] { "시작 프로그램 윈도우를 시작할 때 프로그램이 실행되도록 등록하였습니다." },
                    ShopServerFixture.Closing<FormMessage>(() => Call(config, "btnStartUp_Click")));

                // A new frmMain stands in for the next start. The check below reads its settings
                // through the shared AdminConfig.
                next = new frmMain();
                SAdminConfig read = m_manager.AdminConfig;
                // COM3, T100 and 19200 come back as set. The virtual port reads 없음, view index 1
                // reads CUSTOMER, the font is 12, and the time view and the cleared order-sound
                // box both read 0.
                Assert.Equal(new[] { "COM3", "T100", "19200", "없음", "CUSTOMER", "12", "0", "0" },
                    new[] { read.m_strSerialPort, read.m_strSerialKind, read.m_strBaudRate, read.m_strSerialVirtual, read.m_strViewKind,
                        read.m_strFontSize, read.m_strTimeView, read.m_strIsOrderSound });
                m_manager.LoadCidList();
                // All three caller ID ports read back empty, including COM7 set above.
                Assert.Equal(new[] { "", "", "" }, m_manager.ArrCid.Cast<SCid>().Select(c => c.m_strCidPort));
                // At the next start only the printer port failure is reported.
                Assert.Equal(new[] { strPortMsg }, ShopServerFixture.Closing<FormMessageDialog>(next.StartShop));
                // Opening the Run key under HKLM for writing needs rights to that hive. The value
                // is removed once checked so the machine is left as before.
                using (RegistryKey run = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true))
                {
                    Assert.Equal(Application.ExecutablePath, run.GetValue("SelsaTo"));
                    run.DeleteValue("SelsaTo");
                }
            }
            finally
            {
                // Each INI file is restored to its saved text, or deleted if it did not exist
                // before the test.
                for (int i = 0; i < files.Length; i++)
                {
                    if (saved[i] == null)
                        File.Delete(files[i]);
                    else
                        File.WriteAllText(files[i], saved[i]);
                }
                if (next != null)
                    next.Dispose();
            }
        }

        [Fact]
        public void DriverMessageReachesTheStandInAndTheDriversComeBack()
        {
            LoginShop();
            SOrderList order = PlaceOrder("010-7272-8282");
            var frm = new frmDriverMsg(order);
            // The form is shown so that lstMsg fills as messages arrive. The finally block closes
            // it.
            frm.Show();
            try
            {
                Field<TextBox>(frm, "txtMsg").Text = "2분 뒤 나옵니다";
                Call(frm, "btnSend_Click");
                ListBox list = Field<ListBox>(frm, "lstMsg");
                // A sent line ends with " shop: " and the text. Whatever comes before it is not
                // checked.
                Assert.True(ShopServerFixture.Pump(() => list.Items.Cast<string>().Any(m => m.EndsWith(" shop: 2분 뒤 나옵니다"))));

                var shown = ShopServerFixture.Closing<frmMsgBox>(() =>
                {
                    // The fixture pushes a driver message for this order's m_uid. It must appear
                    // both in a frmMsgBox and in lstMsg.
                    m_server.Get("/admin/driver-msg?uid=" + order.m_uid + "&driver=김기사&msg=도착했습니다");
                    Assert.True(ShopServerFixture.Pump(() => Application.OpenForms.OfType<frmMsgBox>().Any()));
                });
                Assert.Equal(new[] { "김기사 기사 메시지 도착했습니다" }, shown);
                Assert.True(ShopServerFixture.Pump(() => list.Items.Cast<string>().Any(m => m.EndsWith(" 김기사: 도착했습니다"))));

                shown = ShopServerFixture.Closing<FormDriverArrive>(() =>
                {
                    // The arrival notice is pushed with sec=30, and it must open a
                    // FormDriverArrive.
                    m_server.Get("/admin/driver-arrive?uid=" + order.m_uid + "&driver=김기사&sec=30");
                    Assert.True(ShopServerFixture.Pump(() => Application.OpenForms.OfType<FormDriverArrive>().Any()));
                });
                Assert.Equal(new[] { "기사 도착 김기사 기사님이 도착하였습니다." }, shown);
            }
            finally
            {
                frm.Close();
            }
        }

        [Fact]
        public void BoardListShowsTheStandInsNoticesAndShopMessagesGoBothWays()
        {
            LoginShop();

            // Rows read number|title|date, as the fixture serves its two notices.
            Assert.Equal(new[] { "41|설 연휴 배달대행 운영 안내|2024-02-05", "42|[새 공지] 거리별 요금표 변경 안내|2024-03-01" }, Rows(m_main.FrmBoardList));

            Field<TextBox>(m_main.FrmBoardList, "txtMsg").Text = "오늘 30분 일찍 마감합니다";
            var shown = ShopServerFixture.Closing<frmMsgBox>(() =>
            {
                Call(m_main.FrmBoardList, "btnSend_Click");
                Assert.True(ShopServerFixture.Pump(() => Application.OpenForms.OfType<frmMsgBox>().Any()));
            });
            Assert.Equal(new[] { "메시지 대리점에 메시지를 보냈습니다." }, shown);

            // The agency's message is answered (4/40) when confirmed, not when it closes on its own timer.
            int iAnswered = m_server.Logged(" 4/40");
            // The message is confirmed with its 확인 button, and exactly one more 4/40 must follow.
            shown = ShopServerFixture.Answering<FormMessage>("확인", () =>
            {
                m_server.Get("/admin/msg?msg=비가 와서 배달이 늦어집니다&sec=60");
                Assert.True(ShopServerFixture.Pump(() => m_server.Logged(" 4/40") == iAnswered + 1));
            });
            Assert.Equal(new[] { "알림 비가 와서 배달이 늦어집니다" }, shown);
            // This message has a 1-second timer. The test waits for it to appear and then vanish
            // on its own.
            m_server.Get("/admin/msg?msg=" + Uri.EscapeDataString("곧 비가 그칩니다") + "&sec=1");
            Assert.True(ShopServerFixture.Pump(() => Application.OpenForms.OfType<FormMessage>().Any()));
            Assert.True(ShopServerFixture.Pump(() => !Application.OpenForms.OfType<FormMessage>().Any()));
            // For a further second no new 4/40 may arrive, so Pump must return false here.
            Assert.False(ShopServerFixture.Pump(() => m_server.Logged(" 4/40") > iAnswered + 1, 1000));
        }

        /// <summary>The header poll's agency delay shows its notice (with its sound, which cannot play here) and the program goes on;
        /// its surcharge code and dispatch link show on the order entry.</summary>
        [Fact]
        public void HeaderPollShowsTheAgencysDelaySurchargeCodeAndDispatchLink()
        {
            LoginShop();
            try
            {
                var shown = ShopServerFixture.Closing<FormMessage>(() =>
                {
                    // The fixture's agency state is set to a 10-minute delay, surcharge code 2 and
                    // the dispatch link on. SetHeaderText then polls it.
                    m_server.Get("/admin/agency-state?order_delay=10&code_extra=2&jalririx_link=1");
                    m_manager.SetHeaderText();
                    // The condition never holds, so Pump simply waits out its 1000 limit while the
                    // notice appears.
                    ShopServerFixture.Pump(() => false, 1000);
                });
                Assert.Equal(new[] { "알림 10분 콜처리 지연 알림" }, shown);
                Assert.Equal("할증 코드 2", Entry<Label>("lblCodeExtra").Text);
                Assert.Equal("대리점 배차 연동", Entry<Label>("lblJalririx").Text);
            }
            finally
            {
                // The agency state is reset and polled once more so later tests see no delay,
                // surcharge or link.
                m_server.Get("/admin/agency-state?order_delay=0&code_extra=0&jalririx_link=0");
                ShopServerFixture.Closing<FormMessage>(() => m_manager.SetHeaderText());
            }
        }

        public void Dispose()
        {
            ShopServerFixture.CloseMain(m_main);
        }
    }

    /// <summary>The order list: its export to a file chosen in the save dialog (answered as a user would), the settings it follows.</summary>
    public class SelsaToExportTests : IDisposable
    {
        readonly MainManager m_manager = ShopServerFixture.Manager;
        readonly frmMain m_main = new frmMain();
        /// <summary>
        /// Each test instance gets its own temp directory, which Dispose deletes with its contents.
        /// </summary>
        readonly string m_dir = Path.Combine(Path.GetTempPath(), "export-" + Guid.NewGuid().ToString("N"));

        public SelsaToExportTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        /// <summary>Runs action, typing strPath into the save dialog it opens and accepting Mono's prompts; returns the prompts' texts.</summary>
        static List<string> SaveAs(string strPath, Action action)
        {
            var prompts = new List<string>();
            ShopServerFixture.Answering<Form>(action, form =>
            {
                // The save dialog is recognised by its title. The path goes into its editable
                // combo box, and Save is pressed.
                if (form.Text == "Save As")
                {
                    form.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = strPath;
                    form.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
                }
                else if (form.GetType().FullName == "System.Windows.Forms.MessageBox+MessageBoxForm")
                {
                    prompts.Add(form.Text);
                    ((Button)form.AcceptButton).PerformClick();
                }
            });
            return prompts;
        }

        [Fact]
        public void ExportWritesTheListRowsToCsvAndWorkbook()
        {
            // Two orders are built from phone|address|money strings, all accepted now, in local
            // state 2 and for delivery.
            var orders = new[] { "010-1111-2222|서울 강남구 역삼동 825|20000", "010-3333-4444|서울 강남구 논현동 202|15000" }.Select(s => s.Split('|'))
                .Select(f => new SOrderList { m_strAcceptDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), m_strLocalState = "2", m_strHallorDelivery = "배달", m_strCustomerTel = f[0], m_strAddrMemo = f[1], m_strOrderMoney = f[2] });
            // The other two lists are emptied as well, so the order form shows only these two
            // rows.
            m_manager.OrderDeliveryApiList.Clear();
            m_manager.OrderDeliveryWait.Clear();
            m_manager.OrderDeliveryList.Clear();
            m_manager.OrderDeliveryList.AddRange(orders.ToList());
            m_main.FrmMainOrder.RefreshOrderList(false, false);
            string[] rows = SelsaToShopJobTests.Rows(m_main.FrmMainOrder);
            // The header is the column texts joined by '|', in the same form as the rows.
            string header = string.Join("|", SelsaToShopJobTests.Field<ListView>(m_main.FrmMainOrder, "lvList").Columns.Cast<ColumnHeader>().Select(c => c.Text));
            Assert.Equal(2, rows.Length);
            string csv = Path.Combine(m_dir, "orders.csv"), xls = Path.Combine(m_dir, "orders.xls");

            // Each export must raise exactly one message box, titled Save.
            Assert.Equal(new[] { "Save" }, SaveAs(csv, () => SelsaToShopJobTests.Call(m_main.FrmMainOrder, "btnCsv_Click")));
            Assert.Equal(new[] { "Save" }, SaveAs(xls, () => SelsaToShopJobTests.Call(m_main.FrmMainOrder, "btnExcel_Click")));

            // The CSV must hold the header and the rows with '|' turned into commas, and any field
            // containing a comma put in double quotes, so 20,000 becomes "20,000". The file is
            // read in the system default encoding.
            Assert.Equal(new[] { header }.Concat(rows).Select(r => string.Join(",", r.Split('|').Select(v => v.Contains(",") ? "\"" + v + "\"" : v))),
                File.ReadAllLines(csv, Encoding.Default));
            using (FileStream stream = File.OpenRead(xls))
            {
                // The workbook's sheet Sheet2 must hold the header and the rows, one string cell
                // per column, with nothing more.
                var sheet = new HSSFWorkbook(stream).GetSheet("Sheet2");
                Func<int, string> line = r => string.Join("|", sheet.GetRow(r).Cells.Select(c => c.StringCellValue));
                Assert.Equal(new[] { header }.Concat(rows), Enumerable.Range(0, sheet.LastRowNum + 1).Select(line));
            }
        }

        /// <summary>The font size and the time view of 환경설정: 차감 counts down to the request time.</summary>
        [Fact]
        public void TheOrderListFollowsTheFontSizeAndTimeView()
        {
            m_manager.OrderDeliveryList.Clear();
            // This order was accepted 5 minutes ago with a 20-minute request time.
            m_manager.OrderDeliveryList.Add(new SOrderList { m_strAcceptDate = DateTime.Now.AddMinutes(-5).ToString("yyyy-MM-dd HH:mm:ss"), m_byReqTime = 20,
                m_strLocalState = "2", m_strHallorDelivery = "배달", m_strCustomerTel = "010-1111-2222", m_strOrderMoney = "20000" });
            m_manager.AdminConfig.m_strFontSize = "14";
            // Time view 1 counts down, so the column must read 20 - 5 = 15, shown as 15분.
            m_manager.AdminConfig.m_strTimeView = "1";
            m_main.FrmMainOrder.RefreshOrderList(false, false);
            ListView list = SelsaToShopJobTests.Field<ListView>(m_main.FrmMainOrder, "lvList");
            int iColumn = list.Columns.Cast<ColumnHeader>().First(c => c.Text == "경과시간").Index;
            Assert.Equal("15분", list.Items[0].SubItems[iColumn].Text);
            Assert.Equal(14f, list.Font.Size);
        }

        public void Dispose()
        {
            // The shared manager's list is emptied so these rows do not reach other tests.
            m_manager.OrderDeliveryList.Clear();
            m_main.Dispose();
            Directory.Delete(m_dir, true);
        }
    }
}
