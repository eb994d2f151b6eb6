/*
 * Main window that hosts every screen as a tab under a status header and shows the login dialog
 * when it is first displayed. StartShop closes that dialog, loads the shop's starting data and
 * opens the devices. Socket and serial callbacks arrive on other threads; RunOnUi hands packet and
 * disconnect work to MainManager on the UI thread. A timer redraws the header every ten seconds
 * and fetches the delivery list again whenever the value SetHeaderText returns changes.
 * WM_COPYDATA messages from other programs are passed to MainManager as order text.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace SelsaTo
{
	#region Local SP Delegate
	/// <summary>
	/// The disconnect handlers in frmMain receive bException but do not use it.
	/// </summary>
	public delegate void DIsConnectClientEventHandler(bool bException);
	public delegate void RecvClientEventHandler(byte[] byPacket);
	#endregion

	/// <summary>
	/// 주 화면: 대리점 상태 머리줄과, 탭마다 하나씩 들어가는 화면들. 보이면 로그인 창을 띄운다.
	/// </summary>
	public class frmMain : Form
	{
		private System.ComponentModel.IContainer components;
		private SerialPort serialPort;
		private Panel pnlHeader;
		private Label lblState;
		private Label lblPoint;
		private Label lblDelayTime;
		private Button btnDeliveryTime;
		private TabControl tabMain;
		private Timer m_timerHeader;
		/// <summary>
		/// Last value returned by SetHeaderText. StartShop sets it as the baseline, and each timer
		/// tick compares against it.
		/// </summary>
		private int m_iHeaderCheck = 0;
		/// <summary>
		/// Set only while OnShown's login dialog is open. StartShop and UpdateStart end that dialog
		/// through its DialogResult while it is non-null.
		/// </summary>
		private frmLogin m_frmLogin;

		/// <summary>
		/// The ten screens are created along with the form. InitializeComponent makes each one a
		/// tab, and the properties below return these same instances.
		/// </summary>
		private FrmMainOrder m_frmMainOrder = new FrmMainOrder();
		private FrmMainCustomer m_frmMainCustomer = new FrmMainCustomer();
		private FrmHoleTable m_frmHoleTable = new FrmHoleTable();
		private FrmMainMenu m_frmMainMenu = new FrmMainMenu();
		private FrmOrderMain m_frmOrderMain = new FrmOrderMain();
		private FrmAgencyCostList m_frmAgencyCostList = new FrmAgencyCostList();
		private FormCostArea m_formCostArea = new FormCostArea();
		private FrmShopCostList m_frmShopCostList = new FrmShopCostList();
		private FrmShopPoint m_frmShopPoint = new FrmShopPoint();
		private FrmBoardList m_frmBoardList = new FrmBoardList();

		public frmMain()
		{
			InitializeComponent();
			// Must follow InitializeComponent, which creates serialPort.
			MainManager.Instance.InitSerialPort(this, serialPort);

			// Read after the defaults are in place, so entries in call.ini replace
			// Define.sServerIP and sServerPHP for the later connections.
			INIFile ini = new INIFile("call.ini");
			Define.sServerIP = ini.IniReadValue("server", "quick_ip", Define.sServerIP);
			Define.sServerPHP = ini.IniReadValue("server", "php", Define.sServerPHP);
		}

		/// <summary>
		/// Builds the header strip and one tab per screen, each captioned with its form's Text,
		/// which DockingForm later matches. The header timer ticks every 10 seconds but is started
		/// only by StartShop. tabMain is added before pnlHeader because WinForms docks the
		/// last-added control first, so the header takes the top strip and the tabs fill the rest.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			serialPort = new SerialPort(components);
			serialPort.DataReceived += new SerialDataReceivedEventHandler(serialPort_DataReceived);
			m_timerHeader = new Timer(components);
			m_timerHeader.Interval = 10000;
			m_timerHeader.Tick += new EventHandler(m_timerHeader_Tick);

			lblState = new Label();
			lblState.AutoSize = false;
			lblState.Size = new Size(80, 40);
			lblState.TextAlign = ContentAlignment.MiddleCenter;
			lblState.Font = new Font(this.Font.FontFamily, 14f, FontStyle.Bold);
			lblPoint = new Label();
			lblPoint.AutoSize = true;
			lblPoint.Margin = new Padding(10, 14, 10, 0);
			btnDeliveryTime = new Button();
			btnDeliveryTime.Size = new Size(170, 40);
			btnDeliveryTime.Visible = false;
			lblDelayTime = new Label();
			lblDelayTime.AutoSize = true;
			lblDelayTime.Margin = new Padding(10, 14, 10, 0);
			Button btnConfig = new Button();
			btnConfig.Size = new Size(90, 40);
			btnConfig.Text = "환경설정";
			btnConfig.Click += delegate { new frmConfig().ShowDialog(this); };
			Button btnReport = new Button();
			btnReport.Size = new Size(90, 40);
			btnReport.Text = "매출 통계";
			btnReport.Click += delegate { new FrmOrderReport().Show(this); };

			FlowLayoutPanel pnlFlow = new FlowLayoutPanel();
			pnlFlow.Dock = DockStyle.Fill;
			pnlFlow.Controls.AddRange(new Control[] { lblState, lblPoint, btnDeliveryTime, lblDelayTime, btnConfig, btnReport });
			pnlHeader = new Panel();
			pnlHeader.Dock = DockStyle.Top;
			pnlHeader.Height = 50;
			pnlHeader.Controls.Add(pnlFlow);

			tabMain = new TabControl();
			tabMain.Dock = DockStyle.Fill;
			foreach (Form frm in new Form[] { m_frmMainOrder, m_frmMainCustomer, m_frmHoleTable, m_frmMainMenu, m_frmOrderMain,
				m_frmAgencyCostList, m_formCostArea, m_frmShopCostList, m_frmShopPoint, m_frmBoardList })
			{
				TabPage page = new TabPage(frm.Text);
				tabMain.TabPages.Add(page);
				HostForm(frm, page, DockStyle.Fill);
			}

			this.Controls.Add(tabMain);
			this.Controls.Add(pnlHeader);
			this.ClientSize = new Size(1024, 700);
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "SelsaTo";
		}

		/// <summary>
		/// 폼을 창이 아닌 컨트롤로 parent 안에 넣는다.
		/// </summary>
		internal static void HostForm(Form frm, Control parent, DockStyle dock)
		{
			// TopLevel must be false before the form is added to parent, because WinForms does not
			// accept a top-level form as a child control.
			frm.TopLevel = false;
			frm.FormBorderStyle = FormBorderStyle.None;
			frm.Dock = dock;
			parent.Controls.Add(frm);
			// An embedded form stays hidden until Show is called.
			frm.Show();
		}

		public FrmMainOrder FrmMainOrder
		{
			get
			{
				return m_frmMainOrder;
			}
		}

		public FrmMainCustomer FrmMainCustomer
		{
			get
			{
				return m_frmMainCustomer;
			}
		}

		public FrmHoleTable FrmHoleTable
		{
			get
			{
				return m_frmHoleTable;
			}
		}

		public FrmMainMenu FrmMainMenu
		{
			get
			{
				return m_frmMainMenu;
			}
		}

		public FrmOrderMain FrmOrderMain
		{
			get
			{
				return m_frmOrderMain;
			}
		}

		public FrmAgencyCostList FrmAgencyCostList
		{
			get
			{
				return m_frmAgencyCostList;
			}
		}

		public FormCostArea FormCostArea
		{
			get
			{
				return m_formCostArea;
			}
		}

		public FrmShopCostList FrmShopCostList
		{
			get
			{
				return m_frmShopCostList;
			}
		}

		public FrmShopPoint FrmShopPoint
		{
			get
			{
				return m_frmShopPoint;
			}
		}

		public FrmBoardList FrmBoardList
		{
			get
			{
				return m_frmBoardList;
			}
		}

		public string WindowVersion
		{
			get
			{
				return Define.VERSION.ToString();
			}
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			m_frmLogin = new frmLogin();
			// ShowDialog blocks here, but the UI thread keeps pumping messages. Packet work posted
			// by RunOnUi therefore runs meanwhile and can call StartShop or UpdateStart, which end
			// the dialog by setting its DialogResult.
			DialogResult result = m_frmLogin.ShowDialog(this);
			m_frmLogin.Dispose();
			m_frmLogin = null;
			// Any other result, including a cancel or Cancel from UpdateStart, closes the main
			// window.
			if (result != DialogResult.OK)
			{
				this.Close();
			}
		}

		/// <summary>
		/// 서버가 로그인을 받아들인 뒤 (QuickPacketProcess): 로그인 창을 닫고, 제목에 가게 이름을 두고,
		/// 머리줄을 그리고, 시작 자료를 받은 뒤 머리줄 타이머를 돌린다.
		/// </summary>
		public void StartShop()
		{
			if (m_frmLogin != null)
			{
				// Setting DialogResult on a modal form closes it, so the ShowDialog call in
				// OnShown returns OK.
				m_frmLogin.DialogResult = DialogResult.OK;
			}
			this.Text = "SelsaTo - " + MainManager.Instance.SpName;
			// This baseline lets the first timer tick fetch the delivery list only if the value
			// has changed since login.
			m_iHeaderCheck = MainManager.Instance.SetHeaderText();
			m_frmMainOrder.SetCbxReqTime();
			m_frmMainOrder.SetBtnTime();

			Util.jsonShopCustomerList();
			Util.jsonShopProductList();
			Util.jsonShopMenuClass();
			Util.jsonAgencyCostList();
			Util.jsonShopAreaCostMst();
			Util.jsonShopAreaCostDtl();
			Util.jsonShopDongCostList(false);
			Util.jsonShopHallTableList();
			Util.jsonShopOrderApiList("");
			Util.jsonShopDeliveryList();
			Util.jsonBoardList();
			m_frmBoardList.LoadBoardList(Util.jsonShopBoardList());
			Util.jsonShopWinVer(WindowVersion, "");
			m_frmMainCustomer.RefreshCustomerList();
			m_frmMainCustomer.FrmEventMemoList.SetCbxReqTime();
			m_frmMainCustomer.FrmEventMemoList.SetBtnTime();
			m_frmMainMenu.RefreshMenuClassList();
			QuickServerPacketManager.SendSaveCardPayment();
			m_frmShopPoint.RequestPointList(1);
			m_timerHeader.Start();
			// Runs last, after the data loads and the timer start.
			OpenDevices();
		}

		/// <summary>
		/// 발신장치 (CidTbl 의 포트들), 가상 포트 (영수증 받기), 프린터나 단말기를 (다시) 연다.
		/// 열지 못한 포트는 알리고 넘어간다.
		/// </summary>
		internal void OpenDevices()
		{
			MainManager manager = MainManager.Instance;
			SolraVik.SAdminConfig config = manager.AdminConfig;
			// Closing first means a repeated call does not leave the previous ports open before
			// LoadCidList reads the list again.
			manager.CloseCid();
			manager.LoadCidList();
			manager.OpenCid();
			if (manager.OpenSerialVirtual(config.m_strSerialVirtual, config.m_strSerialKind, config.m_strBaudRate) == false)
			{
				ShowPortMessage(config.m_strSerialVirtual);
			}
			// && skips OpenSerial when IsSerialComport returns false, so the physical port is
			// opened, and its failure reported, only in that mode.
			if (MainManager.IsSerialComport() && manager.OpenSerial(config.m_strSerialPort, config.m_strSerialKind, config.m_strBaudRate) == false)
			{
				ShowPortMessage(config.m_strSerialPort);
			}
		}

		internal static void ShowPortMessage(string strPort)
		{
			Util.MessageBoxShow(strPort + " 포트를 열지 못하였습니다.\n환경설정에서 단말기가 연결되어있는지 확인해주세요.", "포트 연결");
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// Releases every port opened by OpenDevices before the form goes away.
			MainManager.Instance.CloseSerial();
			MainManager.Instance.CloseSerialVirtual();
			MainManager.Instance.CloseCid();
			base.OnFormClosed(e);
		}

		/// <summary>
		/// 머리줄을 다시 그리고, 서버의 주문 수가 바뀌었으면 배달 목록을 다시 받는다.
		/// </summary>
		private void m_timerHeader_Tick(object sender, EventArgs e)
		{
			int iCheck = MainManager.Instance.SetHeaderText();
			if (iCheck != m_iHeaderCheck)
			{
				m_iHeaderCheck = iCheck;
				Util.jsonShopDeliveryList();
			}
		}

		/// <summary>
		/// Quick 서버와 주문 서버에 접속한다. 접속이 끊기면 MainManager 에 알린다.
		/// </summary>
		internal bool ConnectServer()
		{
			// The order server is tried only if the Quick connection succeeds, and each disconnect
			// handler is attached only after its socket has connected. False means one of the two
			// connections failed.
			if (MainManager.Instance.ConnectQuickServer(true, QuickProtocol.SERVER_PORT) == false)
			{
				return false;
			}
			MainManager.Instance.SocketQuick.DisConnectEvent += new DIsConnectClientEventHandler(QuickDisConnectEvent);
			if (MainManager.Instance.ConnectOrderServer() == false)
			{
				return false;
			}
			MainManager.Instance.SocketOrder.DisConnectEvent += new DIsConnectClientEventHandler(OrderDisConnectEvent);
			return true;
		}

		/// <summary>
		/// 소켓이나 시리얼 스레드에서 온 일을 화면 스레드에서 한다.
		/// </summary>
		internal void RunOnUi(MethodInvoker method)
		{
			if (this.InvokeRequired)
			{
				// BeginInvoke returns at once without waiting, and the posted calls run on the UI
				// thread in the order they were posted.
				this.BeginInvoke(method);
			}
			else
			{
				method();
			}
		}

		public void RecvQuickPacketEvent(byte[] byPacket)
		{
			RunOnUi(delegate { MainManager.Instance.RecvQuickPacket(byPacket); });
		}

		public void RecvOrderPacketEvent(byte[] byPacket)
		{
			RunOnUi(delegate { MainManager.Instance.RecvOrderPacket(byPacket); });
		}

		private void QuickDisConnectEvent(bool bException)
		{
			RunOnUi(new MethodInvoker(MainManager.Instance.DisConnectQuickEvent));
		}

		private void OrderDisConnectEvent(bool bException)
		{
			RunOnUi(new MethodInvoker(MainManager.Instance.DisConnectOrderEvent));
		}

		internal void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
		{
			// SerialPort raises DataReceived on a secondary thread, and RecvSerialEvent is called
			// directly there rather than through RunOnUi.
			MainManager.Instance.RecvSerialEvent();
		}

		private const int WM_COPYDATA = 0x004A;

		[StructLayout(LayoutKind.Sequential)]
		private struct COPYDATASTRUCT
		{
			public IntPtr dwData;
			public int cbData;
			public IntPtr lpData;
		}

		/// <summary>
		/// 협력 프로그램이 WM_COPYDATA 로 넘긴 주문: JSON 이면 ParseAngelsoft, 아니면 ParseBaeminOrder.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_COPYDATA)
			{
				// lpData points into the sender's memory and is valid only while this message is
				// being handled, so cbData bytes are copied out first.
				COPYDATASTRUCT cds = (COPYDATASTRUCT)m.GetLParam(typeof(COPYDATASTRUCT));
				byte[] byData = new byte[cds.cbData];
				Marshal.Copy(cds.lpData, byData, 0, cds.cbData);
				// Encoding.Default decodes with the system code page. Trailing NUL characters are
				// trimmed, and TrimStart lets leading whitespace come before the '{' that marks
				// JSON.
				string strData = Encoding.Default.GetString(byData).TrimEnd('\0');
				if (strData.TrimStart().StartsWith("{"))
					MainManager.Instance.ParseAngelsoft(strData);
				else
					MainManager.Instance.ParseBaeminOrder(strData);
				// A result of 1 tells the sender the message was handled, and returning here keeps
				// it from base.WndProc.
				m.Result = (IntPtr)1;
				return;
			}
			base.WndProc(ref m);
		}

		/// <summary>
		/// 대리점 상태 (원활/분주/지체/중지), 진행중 콜수, 접수 콜수.
		/// </summary>
		public void SetLblPoint(string strState, string strProgress, string strAccept)
		{
			lblState.Text = strState;
			lblPoint.Text = "접수 " + strAccept + "콜 / 진행중 " + strProgress + "콜";
		}

		public void SetBtnDeliveryTime(string strText)
		{
			btnDeliveryTime.Text = strText;
			// An empty string hides the button.
			btnDeliveryTime.Visible = (strText != "");
		}

		public void SetDelayTime(int iMinute)
		{
			// Define.InitReqTime passes the sum of ShopOrderReqTime and AgencyOrderDelayTime.
			lblDelayTime.Text = "최소 요청시간 " + iMinute.ToString() + "분";
		}

		/// <summary>
		/// 새 버전의 안내를 보여주고 업데이트 프로그램을 띄운 뒤 닫는다.
		/// </summary>
		public void UpdateStart(int iVerNew, string strNotice)
		{
			UpdateStart(strNotice + "\n\n새 버전(" + iVerNew.ToString() + ")으로 업데이트하기 위해서 프로그램을 종료합니다.");
		}

		public void UpdateStart(string strMsg)
		{
			Util.MessageBoxShow(strMsg, "프로그램 업데이트");
			// If ProcessStart reports that the first updater did not start, the second one is
			// tried.
			if (!Util.ProcessStart(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BranoVia.exe")))
				Util.ProcessStart(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpdateSelsaTo.exe"));

			if (m_frmLogin != null)
			{
				// Cancel ends a still-open login dialog, and OnShown then closes the window as
				// well.
				m_frmLogin.DialogResult = DialogResult.Cancel;
			}
			this.Close();
		}

		/// <summary>
		/// 주소 검색 앞에 붙는 시/도: 가게 주소의 첫 낱말.
		/// </summary>
		public void SetSido()
		{
			// An empty ShopAddress gives "", since Split returns a single empty element.
			MainManager.Instance.Sido = MainManager.Instance.ShopAddress.Split(' ')[0];
		}

		public void DockingForm(string strCaption)
		{
			// Tab captions are the hosted forms' Text values. If several tabs match, the last
			// match stays selected.
			foreach (TabPage page in tabMain.TabPages)
			{
				if (page.Text == strCaption)
				{
					tabMain.SelectedTab = page;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			// components owns serialPort and m_timerHeader, so disposing it releases both.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
