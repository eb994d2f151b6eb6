/*
 * Holds the shop client's shared state in one process-wide object and connects it to the outside:
 * the status PHP endpoint, the quick and order socket servers, serial devices (terminal printer,
 * caller-ID boxes, a virtual print port) and the internet-order web host. InitSerialPort has to
 * run first, because it stores the main form and loads the admin config that most other members
 * read. SetHeaderText polls the server, copies the reply into fields and onto the form; the area
 * and distance cost methods then price orders from the cost tables kept here. Orders arriving as
 * copied text, JSON, virtual-port print jobs or web replies become SOrderList records and go to
 * Util or the order table, and the form views are refreshed afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Text;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Net.Json;
using Microsoft.Win32;
using SolraVik;
using Hippo;

namespace SelsaTo
{
	/// <summary>
	/// Reached through Instance: the static field builds the single object when the type is first
	/// used, so every caller shares the same lists, timers, sockets and ports, and m_frmMain stays
	/// null until InitSerialPort stores the form.
	/// </summary>
	public class MainManager
	{
		/// <summary>
		/// Default host for OrderInternet, used when call.ini has no web_ip entry in its server
		/// section.
		/// </summary>
		private const string WEB_SERVER_IP = "web-server.example";
		/// <summary>
		/// Form content-type header; OrderInternet trims the trailing CRLF before adding it to the
		/// request headers.
		/// </summary>
		public const string HEADER = "Content-Type: application/x-www-form-urlencoded\r\n";
		/// <summary>
		/// Command numbers handed to Packet.SendPacket: 16 carries print data from the SendTrans
		/// methods, 3 sets the terminal mode in SendSerialMode, and 170 is both the command and the
		/// single payload byte of SendSound.
		/// </summary>
		public const int TIMERAL_TRANS_RESULT = 255;
		public const int TIMERAL_SERIAL_MODE_RESULT = 254;
		public const int TIMERAL_SERIAL_TRNASTION = 16;
		public const int TIMERAL_SERIAL_SERAIL_MODE = 3;
		public const int TIMERAL_SERIAL_SOUND = 170;

		// Quick 서버 헤더의 process / type (QuickProtocol: 4 지점, 0 로그인, 13 알림). Ping 은
		// QuickProtocol 이 쓰지 않는 번호.
		public enum PROTOCOL_TYPE : byte { Service = QuickProtocol.CLIENT_SHOP_PROCESS }
		public enum SERVICE : byte { Login = QuickProtocol.REQUEST_SHOP_LOGIN, KeepAlive = QuickProtocol.NOTIFY_SHOP_ALIVE, Ping = 99 }
		// 주문 서버 헤더의 process / type. 서버는 같은 번호로 답한다 (NetworkDef).
		public enum PROCESS_TYPE_ORDER : byte { Order = 0, Order_Alive = 1 }
		public enum ORDER : byte { Login = 0, KeepAlive = 1, Ping = 2 }

		public string CallCenterTel = "";
		public string NetFramework4 = "";
		
		public int CardPointLimit = 10000;

		/// <summary>
		/// Mirrors the Win32 SYSTEMTIME layout of eight 16-bit fields in this order; sequential
		/// layout keeps that order for the by-ref call to SetLocalTime, so the fields must not be
		/// reordered.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct SystemTime
		{
			public ushort wYear;
			public ushort wMonth;
			public ushort wDayOfWeek;
			public ushort wDay;
			public ushort wHour;
			public ushort wMinute;
			public ushort wSecond;
			public ushort wMilliseconds;
		};

		/// <summary>
		/// Sets the machine clock from a local time; SetHeaderText uses it to follow the server
		/// clock. SetLastError lets a caller read the Win32 error with Marshal.GetLastWin32Error
		/// when it returns false.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool SetLocalTime(ref SystemTime time);

		/// <summary>
		/// WinForms timers, so their Tick handlers run on the UI thread. ConnectQuickServer and
		/// ConnectOrderServer set intervals and attach handlers; the DisConnect methods stop the
		/// timers and detach the handlers again.
		/// </summary>
		System.Windows.Forms.Timer m_timerQuick       = new System.Windows.Forms.Timer();
		System.Windows.Forms.Timer m_timerQuickOrderCount = new System.Windows.Forms.Timer();
		System.Windows.Forms.Timer m_timerOrder       = new System.Windows.Forms.Timer();

		
		/// <summary>
		/// Set by ParseAngelsoft when the sender's company name contains its marker text.
		/// </summary>
		public bool m_bAngelSoft = false;


		/// <summary>
		/// Minutes between server and local clock as computed by SetHeaderText, truncated and then
		/// increased by 1.
		/// </summary>
		public int ServerTimeGap = 0;
		public int DongExtraCost = 0;
        public int CodeExtra = 0;
		/// <summary>
		/// Delivery-time average in minutes, rounded up to a multiple of 5 by SetHeaderText.
		/// </summary>
		public int JalririxAverage = 0;

		/// <summary>
		/// Band boundaries for sorting addresses: CompareAddr returns the band index a string falls
		/// in, and InitAddrList creates one ArrayList per entry, so indexes 0 to 14 are all valid
		/// buckets.
		/// </summary>
		public static string[] M_STR_ADDR_ORDER_BY =
		{
			"*", 
			"ㄱ", "ㄴ", "ㄷ", "ㄹ", "ㅁ", "ㅂ", "ㅅ", "ㅇ", 
			"ㅈ", "ㅊ", "ㅋ", "ㅌ", "ㅍ", "ㅎ"
		};

		private string m_strSpName = "";
		private string m_strVirtualAccount = "";
		private string m_strBaeminOrderWin = "BaeminOrderWin";
		/// <summary>
		/// Number of open caller-ID popups; CidCountMinus keeps it from going below zero.
		/// </summary>
		private int m_iCidPopupCount = 0;

		public bool m_checkArea = true;
		public int AutoCard = 0;
		
		public string	PinNumber = "000000";
		public int		PinNumberWrong = 0;
		public int		IsCheckBoxFilter = 0;

		public ArrayList ProductList		= new ArrayList();
		public ArrayList MenuClassList		= new ArrayList();
		public ArrayList OrderDeliveryApiList		= new ArrayList();
		public ArrayList OrderDeliveryList		= new ArrayList();
		public ArrayList OrderDeliveryWait		= new ArrayList();
		public ArrayList OrderHallTableList	= new ArrayList();
		public ArrayList BoardList			= new ArrayList();
		public ArrayList OrderAllList		= new ArrayList();
		public ArrayList CustomerList		= new ArrayList();

		private int m_iQuickCrc	= 0;
		private int m_iOrderCrc	= 0;

		private int     m_iShopCostKind = 0;
		private int 	m_iSpAddCost = 0;

		private SLatLng m_lat;
		private SLatLng m_configLat;

		ArrayList m_arrAddrLatList = new ArrayList();

		/// <summary>
		/// Cost tables filled through the properties below. GetOrderDistCost and the area methods
		/// read them, treating a null m_costList or m_areaCostDetail as having no rules.
		/// </summary>
		SAgencyCostList[] m_costList;
		SAreaCostMaster[] m_areaCostMaster;
		SAreaCostDetail[] m_areaCostDetail;
		public ArrayList m_addrDongCostList = new ArrayList();
		SAddrNew[] m_addrNewList;

		/// <summary>
		/// When 1, LoadAddrListOrderBy and GetAddrOrderBy take the newer address path (region
		/// refresh, dong cost list loading).
		/// </summary>
		public int m_fAddrNew = 1;
		/// <summary>
		/// Multiplier applied to a distance before GetOrderDistCost looks up its range;
		/// SetHeaderText reloads it from dist_rate on each poll.
		/// </summary>
		public double DistRate = 1.0d;

		string m_strSido = "";

		SAddrNew[] m_addrSelectList;
		SAddrNew[] m_addrNewGroup;
		
		public SAddrNew[] m_addrAlphabet;

// element
		public SolraVik.SCustomer m_customerSelect = null;
		private int m_iPoint = 0;
		private int m_iIsPoint = 0;
		private int m_iSpUid = 0;

		private int m_iSpDistConfirm = 0;
		private int m_iCallWaitCount = 0;
		private int m_iAgencyState = 0;
		private int m_iExtraState = 0;
		private int m_iExtraCost = 0;
		private int m_iShowOrderCount = 0;
		private int m_iSpOrderReqTime = 0;
		private int m_iOrderDelayTime = 0;
		private int m_iIsVirtual = 0;

		ArrayList m_arrCoupon = new ArrayList();

		public int 	DistRateType = 0;
		private string m_strVBank = "";
		public ArrayList[] m_arrAddrList;
		public ArrayList[] m_arrDongCost;

		public string m_strStartupPath = "";
		
		/// <summary>
		/// Framing for the terminal port, chosen by OpenSerial from the device kind; the
		/// packet-based send methods do nothing or fail when it is null.
		/// </summary>
		private Packet        m_packet;
		private SerialPort    m_serialPort;
		private SerialPort    m_serialTest;
		private SerialPort 	  m_serialVirtual;
		/// <summary>
		/// One port per caller-ID entry, created by LoadCidList and configured and opened by
		/// OpenCid; with five slots, at most five CID entries can be loaded.
		/// </summary>
		private SerialPort[]  m_serialCid = new SerialPort[5];

		/// <summary>
		/// Replaced by ConnectQuickServer and ConnectOrderServer and set to null on a failed
		/// connect or a disconnect, so every user of these sockets must check for null.
		/// </summary>
		private ClientSocket m_socketQuick		= new ClientSocket();
		private ClientSocket m_socketOrder		= new ClientSocket();
		/// <summary>
		/// RecvQuickPacket and RecvOrderPacket hand every received packet to these processors.
		/// </summary>
		private QuickPacketProcess m_quickPacketProcess = new QuickPacketProcess();
		private OrderPacketProcess m_orderPacketProcess = new OrderPacketProcess();
		
		ArrayList m_arrTransList = new ArrayList();

		public DateTime dtNow;
		
		private frmMain m_frmMain;
		
		SolraVik.SAdminConfig m_adminConfig = null;
		
		ArrayList m_arrCid = null;

		string m_strChangePwd = "";
		
		/// <summary>
		/// Source strings from which GetFtpID and GetFtpPwd pick characters at fixed positions.
		/// </summary>
		private string m_strFtpID = "FTP_ID_PLACEHOLDER_000000000000000000000";
		private string m_strFtpPwd = "FTP_PASSWORD_PLACEHOLDER_00000";


		public int NUM_PAGE_MIN = 40;

		public bool bWidget = true;
		public int  PrintAuto = 0;
		public int  PrinterUSB = 0;
		public string PrintLinkPos = "";
		
		private int  m_iShopAgencyDelay    = 0;
		private bool m_bBackgroudStop  = false;
		public int  optGuDong = 1;
		public int  AutoWait = 0;
		public int  AutoLink = 0;
		public int  CostDefault = 0;
		private int m_iStateSum = 0;
		public char m_byteCouponUse;
		public char m_byteCouponView = 'N';
		public int  IsAlive = 0;

		private int m_iJalririxLink		= 0;
		private int m_isPickupCancel  = 0;
		private int m_isAllocCancel   = 0;
		private int m_isRequireTel	  = 0;
		public int  SpCallCost      = 0;

		private int m_iRegistDeliveryUid = 0;

		private int m_SelectedID = 0;
		private int m_SelectedState = 0;

		public string m_strOrderPaper = "";
		public int m_iRegistDeliveryLocalId = 0;

		private int m_iCostMonthly = 0;
		public int SpCostType   = 0;
		private int m_iVatType = 0;
		private int m_iIsVatInclude = 0;
		public byte m_bCashLimit = 0;

		private int m_iCostCustomer = 0;
		public int SpCostCustomer = 0;

		public string SpCode = "";
		public string m_strSpAgencyName = "";
		public string m_strCmeTel = "";
		public string AgencyBank = "";
		public string CardNo4 = "";
		public string ShopAddress = "";
		public char m_byteVatCalc = 'M';
		public bool bTimeFirst = true;
		private static bool bOnceVer = true;
		public string m_strBaeminKey = "BAEMIN_KEY_PLACEHOLDER";
		/// <summary>
		/// Receive buffer for portVirtual_DataReceived, sized for 16000 bytes per print job. After
		/// each receive _byWrite refers to the same array, and _iToWrite counts the bytes still to
		/// be sent to the terminal.
		/// </summary>
		private byte[] _byPass = new byte[16000];
		private byte[] _byWrite = new byte[16000];
		private int _iToRead = 0;
		private int _iToWrite = 0;
		
		/// <summary>
		/// SetHeaderText resets this to zero at the start of every call.
		/// </summary>
		public ushort m_dwTimerCheckSum = 0;
		
		/// <summary>
		/// Builds the form body id=&lt;shop id&gt;&amp;pwd=... from the loaded admin config, so
		/// InitSerialPort must have run; the id is inserted as it is, without URL encoding.
		/// </summary>
		private string PostLoginData
		{
			get
			{
				string strResult = "";
				strResult = "id=" + m_adminConfig.m_strSpID + "&pwd=PASSWORD_PLACEHOLDER";

				return strResult;
			}
		}
		
		/// <summary>
		/// Encoding.Default is the system ANSI code page on .NET Framework, so non-ASCII characters
		/// are sent in that code page.
		/// </summary>
		public byte [] PostLoginDataByte
		{
			get
			{
				return Encoding.Default.GetBytes(PostLoginData);
			}
		}

		public string StrBaeminOrderWin
		{
			get
			{
				return m_strBaeminOrderWin;
			}
			set
			{
				m_strBaeminOrderWin = value;
			}
		}

    
		public bool BackgroudStop
		{
			get
			{
				return m_bBackgroudStop;
			}
			set
			{
				m_bBackgroudStop = value;
			}
		}

		public int SpDistConfirm
		{
			get
			{
				return m_iSpDistConfirm;
			}
			set
			{
				m_iSpDistConfirm = value;
			}
		}

		public ArrayList AddrLatList
		{
			get
			{
				return m_arrAddrLatList;
			}
			set
			{
				m_arrAddrLatList = value;
			}
		}

		public ArrayList CouponList
		{
			get
			{
				return m_arrCoupon;
			}
			set
			{
				m_arrCoupon = value;
			}
		}

		public int ShopOrderReqTime
		{
			get
			{
				return m_iSpOrderReqTime;
			}
			set
			{
				m_iSpOrderReqTime = value;
			}
		}

		public int AgencyOrderDelayTime
		{
			get
			{
				return m_iOrderDelayTime;
			}
			set
			{
				m_iOrderDelayTime = value;
			}
		}

        /// <summary>
        /// Holds the agency average from SetHeaderText's no-history branch between polls so a
        /// change can be shown as old-&gt;new; the other two branches reset it to 0.
        /// </summary>
        public int prevDelayAgency = 0;  // 배대 평균 배달시간 처리
    
		public int ShopAgencyDelay
		{
			get
			{
				return m_iShopAgencyDelay;
			}
			set
			{
				m_iShopAgencyDelay = value;
			}
		}

    	public int IsVirtualCard
		{
			get
			{
				return m_iIsVirtual;
			}
			set
			{
				m_iIsVirtual = value;
			}
		}

		public int CallWaitCount
		{
			get
			{
				return m_iCallWaitCount;
			}
			set
			{
				m_iCallWaitCount = value;
			}
		}

		public int StateSum
		{
			get
			{
				return m_iStateSum;
			}
			set
			{
				m_iStateSum = value;
			}
		}

		public int ShowOrderCount
		{
			get
			{
				return m_iShowOrderCount;
			}
			set
			{
				m_iShowOrderCount = value;
			}
		}
	
		public string Sido
		{
			get
			{
				return m_strSido;
			}
			set
			{
				m_strSido = value;
			}
		}

		public SAddrNew[] AddrNewGroup
		{
			get
			{
				return m_addrNewGroup;
			}
			set
			{
				m_addrNewGroup = value;
			}
		}

		public string VBank
		{
			get
			{
				return m_strVBank;
			}
			set
			{
				m_strVBank = value;
			}
		}

		public int AgencyState
		{
			get
			{
				return m_iAgencyState;
			}
			set
			{
				m_iAgencyState = value;
			}
		}

		public int ExtraState
		{
			get
			{
				return m_iExtraState;
			}
			set
			{
				m_iExtraState = value;
			}
		}

		public int ExtraCost
		{
			get
			{
				return m_iExtraCost;
			}
			set
			{
				m_iExtraCost = value;
			}
		}

		public char SpCouponUse
		{
			get
			{
				return m_byteCouponUse;
			}
			set
			{
				m_byteCouponUse = value;
			}
		}

		public char SpCouponView
		{
			get
			{
				return m_byteCouponView;
			}
			set
			{
				m_byteCouponView = value;
			}
		}

		public int SpPoints
		{
			get
			{
				return m_iPoint;
			}
			set
			{
				m_iPoint = value;
			}
		}

		public int JalririxLink
		{
			get
			{
				return m_iJalririxLink;
			}
			set
			{
				m_iJalririxLink = value;
			}
		}

		public int IsPickupCancel
		{
			get
			{
				return m_isPickupCancel;
			}
			set
			{
				m_isPickupCancel = value;
			}
		}

		public int IsAllocCancel
		{
			get
			{
				return m_isAllocCancel;
			}
			set
			{
				m_isAllocCancel = value;
			}
		}

		public int IsRequireTel
		{
			get
			{
				return m_isRequireTel;
			}
			set
			{
				m_isRequireTel = value;
			}
		}

		public string SpName
		{
			get
			{
				return m_strSpName;
			}
			set
			{
				m_strSpName = value;
			}
		}
	
		public string SpAgencyName
		{
			get
			{
				return m_strSpAgencyName;
			}
			set
			{
				m_strSpAgencyName = value;
			}
		}
	
		public string SpCmeTel
		{
			get
			{
				return m_strCmeTel;
			}
			set
			{
				m_strCmeTel = value;
			}
		}

		public string VirtualAccount
		{
			get
			{
				return m_strVirtualAccount;
			}
			set
			{
				m_strVirtualAccount = value;
			}
		}

		public int SpUid
		{
			get
			{
				return m_iSpUid;
			}
			set
			{
				m_iSpUid = value;
			}
		}

		public int SpAddCost
		{
			get
			{
				return m_iSpAddCost;
			}
			set
			{
				m_iSpAddCost = value;
			}
		}
		
		public ArrayList ArrCid
		{
			get
			{
				return m_arrCid;
			}
			set
			{
				m_arrCid = value;
			}
		}

		public int CidPopupCount
		{
			get
			{
				return m_iCidPopupCount;
			}
			set
			{
				m_iCidPopupCount = value;
			}
		}

		public SAgencyCostList[] CostList
		{
			get
			{
				return m_costList;
			}
			set
			{
				m_costList = value;
			}
		}
	
		public SAreaCostMaster[] AreaCostMaster
		{
			get
			{
				return m_areaCostMaster;
			}
			set
			{
				m_areaCostMaster = value;
			}
		}
	
		public SAreaCostDetail[] AreaCostDetail
		{
			get
			{
				return m_areaCostDetail;
			}
			set
			{
				m_areaCostDetail = value;
			}
		}

		public SAddrNew[] AddrNewList
		{
			get
			{
				return m_addrNewList;
			}
			set
			{
				m_addrNewList = value;
			}
		}
		public SAddrNew[] AddrSelectList
		{
			get
			{
				return m_addrSelectList;
			}
			set
			{
				m_addrSelectList = value;
			}
		}
	
		public System.Windows.Forms.Timer QuickTimer
		{
			get
			{
				return m_timerQuick;
			}
		}

		public System.Windows.Forms.Timer QuickOrderCountTimer
		{
			get
			{
				return m_timerQuickOrderCount;
			}
		}
	
		public System.Windows.Forms.Timer OrderTimer
		{
			get
			{
				return m_timerOrder;
			}
		}
		public SolraVik.SAdminConfig AdminConfig
		{
			get
			{
				return m_adminConfig;
			}
			set
			{
				m_adminConfig = value;
			}
		}
    
		public string ChangePwd
		{
			get
			{
				return m_strChangePwd;
			}
			set
			{
				m_strChangePwd = value;
			}
		}

		public frmMain FrmMain
		{
			get
			{
				return m_frmMain;
			}
		}

		static MainManager m_manager    = new MainManager();
		internal static MainManager Instance
		{
			get
			{
				return m_manager;
			}
		}

		public ClientSocket SocketQuick
		{
			get
			{
				return m_socketQuick;
			}
			set
			{
				m_socketQuick = value;
			}
		}
	
		public ClientSocket SocketOrder
		{
			get
			{
				return m_socketOrder;
			}
			set
			{
				m_socketOrder = value;
			}
		}

		public SLatLng Lat
		{
			get
			{
				return m_lat;
			}
			set
			{
				m_lat = value;
			}
		}
		
		public SLatLng ConfigLat
		{
			get
			{
				return m_configLat;
			}
			set
			{
				m_configLat = value;
			}
		}

		public int QuickCrc
		{
			get
			{
				return m_iQuickCrc;
			}
			set
			{
				m_iQuickCrc = value;
			}
		}

		public int ShopCostKind
		{
			get
			{
				return m_iShopCostKind;
			}
			set
			{
				m_iShopCostKind = value;
			}
		}

		public int IsPoint
		{
			get
			{
				return m_iIsPoint;
			}
			set
			{
				m_iIsPoint = value;
			}
		}

		public int RegistDeliveryUid
		{
			get
			{
				return m_iRegistDeliveryUid;
			}
			set
			{
				m_iRegistDeliveryUid = value;
			}
		}

		public int SelectedID
		{
			get
			{
				return m_SelectedID;
			}
			set
			{
				m_SelectedID = value;
			}
		}

		public int SelectedState
		{
			get
			{
				return m_SelectedState;
			}
			set
			{
				m_SelectedState = value;
			}
		}

		public string RegistDeliveryOrderPaper
		{
			get
			{
				return m_strOrderPaper;
			}
			set
			{
				m_strOrderPaper = value;
			}
		}

		public int RegistDeliveryLocalId
		{
			get
			{
				return m_iRegistDeliveryLocalId;
			}
			set
			{
				m_iRegistDeliveryLocalId = value;
			}
		}

		/// <summary>
		/// The cod id is inserted as given, so callers must pass a value that needs no URL
		/// encoding.
		/// </summary>
		public byte [] PostInternetOrderData(string strCodID)
		{
			byte[] byResult = Encoding.Default.GetBytes("cod_id=" + strCodID);
		
			return byResult;
		}

		/// <summary>
		/// Same form-body pattern for a password change; the password is sent without URL encoding.
		/// </summary>
		public byte [] PostInternetChangePwd(string strPwd)
		{
			byte[] byResult = Encoding.Default.GetBytes("pwd=" + strPwd);
		
			return byResult;
		}

        public int OrderCrc
        {
            get
            {
                return m_iOrderCrc;
            }
            set
            {
                m_iOrderCrc = value;
            }
        }

		public int SpCostMonthly
		{
			get
			{
				return m_iCostMonthly;
			}
			set
			{
				m_iCostMonthly = value;
			}
		}

		public int SpVatRate
		{
			get
			{
				return m_iVatType;
			}
			set
			{
				m_iVatType = value;
			}
		}
	
		public int SpIsVatInclude
		{
			get
			{
				return m_iIsVatInclude;
			}
			set
			{
				m_iIsVatInclude = value;
			}
		}

		public char SpVatCalc
		{
			get
			{
				return m_byteVatCalc;
			}
			set
			{
				m_byteVatCalc = value;
			}
		}

		public byte SpCashLimit
		{
			get
			{
				return m_bCashLimit;
			}
			set
			{
				m_bCashLimit = value;
			}
		}
                         
        #region 헤더 텍스트
        
		/// <summary>
		/// Fetches the shop's counts and settings from jsonShopCallCount5.php, copies them into
		/// this object and the form, may reset the PC clock, then redraws the status header.
		/// Returns iTotalCount + 10 × iStateAllCount + iStateSumCount as one number summarizing the
		/// counts: 12, 3 and 5 give 12 + 30 + 5 = 47. If the request fails or the status is not 1,
		/// the counters stay 0 and the header is built from the initial values.
		/// </summary>
		public int SetHeaderText()
		{
			string strResult  = "";
			string strAcceptText = "";
			string strProgressText = "";
			string strStateText = "원활";
			Color colTextBg = Color.LimeGreen;
			Color colTextFg = Color.Black;
			int iTotalCount = 0;
			int iStateAllCount = 0;
			int iStateSumCount = 0;
			int iOrderDelayTime = 0;
			int iVerNew = Define.VERSION;
			string strNoticeUpdate = "";
			
			m_dwTimerCheckSum = 0;
#region DBRead
			Util.Output("SetHeaderText");

			string strTotalCount		= "";
			string strStateAllCount		= "";
			string strProgressCount		= "";
			string strAgentCount		= "";
			string strAgencyState		= "1";

			JsonArrayCollection array = Util.PhpToJson(
				"GET",
				"http://" + Define.sServerPHP + "/Shop/jsonShopCallCount5.php",
				string.Format("sp_code={0}", SpCode));
			// A missing key or bad cast inside a row throws into the catch below, which only logs,
			// so fields assigned before the failing key keep their new values and later ones keep
			// the old.
			try
			{
				if (array.Count > 0)
				{
					JsonObjectCollection obj = (JsonObjectCollection)array[0];
					// Only status "1" is read; any other status leaves every field unchanged.
					string strStatus = (string)obj["status"].GetValue();
				
					if(strStatus.Equals("1") == true)
					{
						JsonArrayCollection data = (JsonArrayCollection)obj["data"];
						// Each row writes the same fields, so with several rows the last one wins.
						for(int i = 0 ; i < data.Count ; ++i)
						{	
							JsonObjectCollection list = (JsonObjectCollection)data[i];
							strTotalCount = (string)list["tcount"].GetValue();
							strStateAllCount = (string)list["stat2"].GetValue();
							strProgressCount = (string)list["stat56"].GetValue();
							strAgentCount = (string)list["agents"].GetValue();
							strAgencyState = (string)list["stat"].GetValue();
							SpPoints = Define.atoi((string)list["points"].GetValue());
							JalririxLink = Define.atoi((string)list["jalririx_link"].GetValue());	//대리점 배차 연동여부
							DistRate = Util.atof((string)list["dist_rate"].GetValue());
							DistRateType = Util.atoi((string)list["dist_display_type"].GetValue());
							IsAllocCancel = Define.atoi((string)list["is_alloc_cancel"].GetValue());		// 접수 후 배차 취소 허용여부
							IsPickupCancel = Define.atoi((string)list["is_pickup_cancel"].GetValue());		// 배달중 배차 취소 허용여부
							IsRequireTel = Define.atoi((string)list["is_requir_tel"].GetValue());			// 전화번호 필수 여부
							iTotalCount = Util.atoi((string)list["totalCount"].GetValue());
							iStateAllCount = Util.atoi((string)list["stateAll"].GetValue());
							iStateSumCount = Util.atoi((string)list["stateSum"].GetValue());
							iVerNew = Util.atoi((string)list["ver"].GetValue());
							strNoticeUpdate = (string)list["memo"].GetValue();
							iOrderDelayTime = Util.atoi((string)list["order_delay"].GetValue());
                            DongExtraCost = Util.atoi((string)list["is_dong_extra"].GetValue());    // 동단위 할증기능 여부
                           CodeExtra = Util.atoi((string)list["code_extra"].GetValue());
                            // SetCodeExtra runs right after CodeExtra is assigned, so the order
                            // form picks up the new value within the same row.
                            FrmMain.FrmMainOrder.SetCodeExtra();

							CallCenterTel = (string)(list["call_center_tel"].GetValue());
							string strTimeNow = (string)(list["server_time"].GetValue());
						    m_strBaeminKey = (string)(list["baemin_key"].GetValue());
							
							string strVirtualPort;
							strVirtualPort = (string)list["virtualcomport"].GetValue();
							// A non-empty virtualcomport overrides the configured virtual port in
							// memory only; this method does not save it, and an empty value keeps
							// the local setting.
							if(strVirtualPort != null && strVirtualPort.Length > 0)
							{
								m_adminConfig.m_strSerialVirtual = strVirtualPort;
							}
							
							// The limit is cast to byte, so a value above 255 wraps: 300 becomes
							// 44.
							SpCashLimit = (byte)(Util.atoi((string)list["shop_limit"].GetValue()));
							ShopAddress = (string)(list["sp_detail_addr"].GetValue());
							CardNo4 = (string)(list["c_card"].GetValue());

							string strAnalyzeCount, strAvgAll, strAvgMin, strAvgMax;

							strAnalyzeCount = (string)(list["rt"].GetValue());
							strAvgAll = (string)(list["elapsed"].GetValue());
							// rt is the count shown in the button label: more than one shows a
							// min~max range with the average, exactly one shows that single time,
							// and zero falls back to the agency-wide elapavg.
							if(Util.atoi(strAnalyzeCount) > 1)
							{
								strAvgMin = (string)(list["elapmin"].GetValue());
								strAvgMax = (string)(list["elapmax"].GetValue());

								int iAvgMax = Define.atoi(strAvgMax);
								JalririxAverage = Util.atoi(strAvgAll);
                                // Rounds the average up to the next multiple of 5 (23 becomes 25,
                                // 25 stays), then caps the displayed maximum at average + 10, so
                                // an average of 25 with a maximum of 40 shows 35.
                                while (JalririxAverage % 5 != 0)
								{
									JalririxAverage = JalririxAverage + 1;
								}
								if(iAvgMax > (JalririxAverage + 10))
								{
									iAvgMax = JalririxAverage + 10;
								}
								FrmMain.SetBtnDeliveryTime("최근" + strAnalyzeCount + "건 배달시간\n" + strAvgMin + "~" + iAvgMax.ToString() + "분(" + JalririxAverage.ToString() + "분)");
								prevDelayAgency = 0;
							}
							else if(Util.atoi(strAnalyzeCount) == 1)
							{
								JalririxAverage = Util.atoi(strAvgAll);
								FrmMain.SetBtnDeliveryTime("최근1건 배달시간\n" + strAvgAll + "분");
								prevDelayAgency = 0;
							}
							else
							{
								string strAgencyAvg = (string)(list["elapavg"].GetValue());
								if(strAgencyAvg == "0")
								{
									FrmMain.SetBtnDeliveryTime("");
									prevDelayAgency = 0;
								}
								else
								{
                                    // When the agency average moved since the previous poll the
                                    // button shows both, e.g. 30->35; prevDelayAgency is updated
                                    // just after, so a following poll with the same value shows
                                    // only 35.
                                    if (prevDelayAgency > 0 && prevDelayAgency != Define.atoi(strAgencyAvg))
									{
										FrmMain.SetBtnDeliveryTime("배대평균 배달시간\n" + prevDelayAgency.ToString() + "->" + strAgencyAvg + "분");
									}
									else
									{
										FrmMain.SetBtnDeliveryTime("배대평균 배달시간\n" + strAgencyAvg + "분");
									}
								}
                                prevDelayAgency = Util.atoi(strAgencyAvg);
                                JalririxAverage = prevDelayAgency;
							}
							// Rounds again for all branches, because the single-run and agency
							// values have not been rounded yet; this also rounds the value read in
							// the first branch a second time, which leaves it unchanged.
							while(JalririxAverage % 5 != 0)
							{
								JalririxAverage = JalririxAverage + 1;
							}
							
							DateTime dtNow = System.DateTime.Now;
							// server_time is parsed by Util.DateTimeParse and compared with the
							// local clock read just before.
							DateTime dt = Util.DateTimeParse(strTimeNow);
							TimeSpan tsGap = dt.Subtract(dtNow);
							
							// minute
							ServerTimeGap = (int)tsGap.TotalMinutes + 1;
							
							// ShowJalririxAPI receives the freshly read link flag on every poll.
							FrmMain.FrmMainOrder.ShowJalririxAPI(JalririxLink, false);

							// ServerTimeGap truncates the gap toward zero and adds 1, so the clock
							// stays untouched for gaps from just over -3 minutes to just under +1
							// minute: a server 30 s ahead gives 0 + 1 = 1, and one 2.5 minutes
							// behind gives -2 + 1 = -1. Outside that window the local clock is set
							// to the server time to the second, with milliseconds and day of week
							// left at 0.
							if(ServerTimeGap > 1 || ServerTimeGap < -1)
							{
								SystemTime sysTime = new SystemTime();
								
								sysTime.wYear = (ushort)dt.Year;
								sysTime.wMonth = (ushort)dt.Month;
								sysTime.wDay = (ushort)dt.Day;
								sysTime.wHour = (ushort)dt.Hour;
								sysTime.wMinute = (ushort)dt.Minute;
								sysTime.wSecond = (ushort)dt.Second;

								SetLocalTime(ref sysTime);
								// bTimeFirst is cleared only when the clock was actually changed.
								bTimeFirst = false;
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				System.Console.WriteLine(ex.ToString() + "\n" + "재시도하세요.\n");
			}
#endregion

			int iAgentCount				= Util.atoi(strAgentCount);
			Color colorText, colorBack;
			// No online agents overrides the agency status code and shows the stopped state;
			// otherwise stat 1 means smooth, 2 busy and any other value delayed.
			if(iAgentCount == 0)
			{
				strStateText = "중지";
				colorBack = Color.DimGray;
				colorText = Color.White;
			}
			else
			{
				int iCode = Util.atoi(strAgencyState);
				switch(iCode)
				{
					case 1:
						strStateText = "원활";
						colorBack = Color.Lime;
						colorText = Color.Black;
						break;
					case 2:
						strStateText = "분주";
						colorBack = Color.DarkKhaki;
						colorText = Color.Black;
						break;
					default:
						strStateText = "지체";
						colorBack = Color.Red;
						colorText = Color.White;
						break;
				}
			}

			// With ShowOrderCount at 1 the accepted and in-progress counts are shown; otherwise
			// the label gets dashes.
			if(ShowOrderCount == 1)
			{
				strResult = "접수" + strStateAllCount + "콜 / 진행중 " + strProgressCount + "콜 " + strStateText;
				strAcceptText = strStateAllCount;
				strProgressText = strProgressCount;
			}
			else
			{
				strResult = "접수" + strStateAllCount + "콜 / " + strStateText;
				strAcceptText = "-";
				strProgressText = "-";
			}
			
			// A closed agency replaces the whole text, and the surcharge notice is appended after
			// that, so both can appear together.
			if(AgencyState != 0)
			{
				strResult = "현재 대리점이 영업중지 상태입니다.";
			}
			if(ExtraState != 0)
			{
				strResult += "  [현재 할증요금( " + ExtraCost.ToString() + "원)을 적용한 상태입니다.]";
			}
			FrmMain.SetLblPoint(strStateText, strProgressText, strAcceptText);

			// The default is the threshold itself, so an update starts only when the server
			// reports a higher version. bOnceVer is static, so this happens at most once per
			// process.
			if(bOnceVer == true && (iVerNew > Define.VERSION))
			{
				bOnceVer = false;
				FrmMain.UpdateStart(iVerNew, strNoticeUpdate);
			}
			int delayTime = ShopOrderReqTime + AgencyOrderDelayTime;
			// The delay widgets and notice are refreshed only when the server value differs from
			// the stored one, so polls that repeat the same value do not raise the notice again.
			if(AgencyOrderDelayTime != iOrderDelayTime)
			{
				AgencyOrderDelayTime = iOrderDelayTime;
				FrmMain.FrmMainOrder.SetCbxReqTime();
				FrmMain.FrmMainOrder.SetBtnTime();
				FrmMain.FrmMainCustomer.FrmEventMemoList.SetCbxReqTime();
				FrmMain.FrmMainCustomer.FrmEventMemoList.SetBtnTime();
                Util.ShowMessageDelay(iOrderDelayTime);     // 대리점설정에서 변경시 알림창 표시
				FrmMain.SetDelayTime(delayTime);
			}

			return iTotalCount + (iStateAllCount * 10) + iStateSumCount;
		}
        #endregion

        /// <summary>
        /// Adds item unless an entry whose m_uid equals item.local_uid is already present,
        /// returning 0 in that case. Otherwise it rewrites item in place first: state "20", uid
        /// from local_uid, reserve time from the accept date, and the shop cost folded with the
        /// extra and customer costs, e.g. 3000 + 500 + 1000 = 4500. Adding the same object twice is
        /// caught by the uid check; every element must be an SOrderList.
        /// </summary>
        public int AddList(ArrayList arrays, SOrderList item)
		{
			foreach(SOrderList orderlist in arrays)
			{
				if(orderlist.m_uid == item.local_uid)
				{
					return 0;
				}
			}

			item.m_strLocalState = "20";
			item.m_uid = item.local_uid;
			item.m_strTimeReserve = item.m_strAcceptDate;
			item.m_iCostShop = item.m_iCostShop + item.m_iCostExtra + item.m_iCostCustomer;
			item.m_strHallorDelivery = "배달";
		
			arrays.Add(item);

			return 1;
		}
		/// <summary>
		/// 대리점 영업 중지/시작에 대한 정보를 변경해준다.
		/// </summary>
		/// <param name="byState"></param>
		public void SetHeaderTextOpenClose(byte byState, byte byExtra)
		{
			// A message appears only when a value changes, so repeated notices with the same state
			// stay silent.
			if(AgencyState != byState)
			{
				if(byState == 0)
				{
					frmMsg frm = new frmMsg("대리점에서 영업을 시작하였습니다.");
					frm.Show();
				}
				else
				{
					frmMsg frm = new frmMsg("대리점에서 영업을 중지하였습니다.");
					frm.Show();
				}
			}
			
			AgencyState = byState;

			if(ExtraState != byExtra)
			{
				if(byExtra == 0)
				{
					frmMsg frm = new frmMsg("대리점에서 할증요금을 해제하였습니다.");
					frm.Show();
				}
				else
				{
					frmMsg frm = new frmMsg("대리점에서 할증요금을 적용하였습니다.");
					frm.Show();
				}
			}

			ExtraState = byExtra;

			// Both states are stored before this call, so the rebuilt header reads the new values.
			SetHeaderText();
		}

		/// <summary>
		/// Top and Bottom become the highest and lowest latitude, Left and Right the lowest and
		/// highest longitude. The first point seeds all four edges so a box away from the origin is
		/// not stretched to zero; an empty list returns an all-zero box.
		/// </summary>
		public RectDouble getBound(List<Loc> poly)
		{
			RectDouble rect = new RectDouble();
			rect.Left = 0;
			rect.Right = 0;
			rect.Top = 0;
			rect.Bottom = 0;
			int i;
			for (i = 0; i < poly.Count; i++)
			{
				if (i == 0)
				{
					// 맨 처음
					rect.Top = (float)poly[i].Lt;
					rect.Bottom = (float)poly[i].Lt;
					rect.Left = (float)poly[i].Lg;
					rect.Right = poly[i].Lg;
				}
				else
				{
					rect.Top = poly[i].Lt > rect.Top ? poly[i].Lt : rect.Top;
					rect.Bottom = poly[i].Lt < rect.Bottom ? poly[i].Lt : rect.Bottom;
					rect.Left = poly[i].Lg < rect.Left ? poly[i].Lg : rect.Left;
					rect.Right = poly[i].Lg > rect.Right ? poly[i].Lg : rect.Right;
				}
			}
			return rect;
		}

		/// <summary>
		/// Parses copied order text whose records are separated by "_._", looking for labels such
		/// as OrderNo:, Latitude: and PT:. Each label is taken from the first line that contains
		/// it; later lines with the same label are ignored because its index is then no longer
		/// negative. The value is the rest of that line after the label's last occurrence, with a
		/// trailing CR removed.
		/// </summary>
		public bool ParseBaeminOrder(string strCopyData)
		{
			bool bResult = false;
			SOrderList orderlist = new SOrderList();
			try
			{
				string strData = strCopyData.Replace(System.Environment.NewLine, "");
				strData = strData.Replace('\r', ' ');

				strData = strCopyData.Replace("_._", "\n");
				string [] strList = strData.Split('\n');
				int iBaeminOrderNo = -1;			int iAddrRoad = -1;
				int iAddrBuilding = -1;			int iAddrMemo = -1;
				int iCustomerTel = -1;			int iOrderLat = -1;
				int iOrderLng = -1;			int iOrderPaper = -1;
				int iQuantity = -1;			int iRestMoney = -1;
				int iClientPayType = -1;			int iAMemo = -1;
				foreach(string strLine in strList)
				{
					if(iBaeminOrderNo < 0)
					{
						iBaeminOrderNo = strLine.LastIndexOf("OrderNo:");
						if(iBaeminOrderNo > -1)
						{
							orderlist.m_strBaeminOrderNo	= 
							strLine.Substring(iBaeminOrderNo + "OrderNo:".Length).TrimEnd('\r');
						}
					}
					if(iAddrRoad < 0)
					{
						iAddrRoad = strLine.LastIndexOf("RoadNameAddress:");
						if(iAddrRoad > -1)
						{
							orderlist.m_strAddrRoad		= 
							strLine.Substring(iAddrRoad + "RoadNameAddress:".Length).TrimEnd('\r');
						}
					}
					if(iAddrBuilding < 0)
					{
						iAddrBuilding = strLine.LastIndexOf("BuildingAddress:");
						if(iAddrBuilding > -1)
						{
							orderlist.m_strAddrBuilding	= 
							strLine.Substring(iAddrBuilding + "BuildingAddress:".Length).TrimEnd('\r');
							orderlist.m_strAddr1	= orderlist.m_strAddrBuilding;
						}
					}
					if(iAddrMemo < 0)
					{
						iAddrMemo = strLine.LastIndexOf("AddressDetail:");
						if(iAddrMemo > -1)
						{
							orderlist.m_strAddrMemo		= 
							strLine.Substring(iAddrMemo + "AddressDetail:".Length).TrimEnd('\r');
							orderlist.m_strAddr2	= orderlist.m_strAddrMemo;
						}
					}
					if(iCustomerTel < 0)
					{
						iCustomerTel = strLine.LastIndexOf("PhoneNo:");
						if(iCustomerTel > -1)
						{
							orderlist.m_strCustomerTel	= 
							strLine.Substring(iCustomerTel + "PhoneNo:".Length).TrimEnd('\r');
						}
					}
					if(iOrderLat < 0)
					{
						iOrderLat = strLine.LastIndexOf("Latitude:");
						if(iOrderLat > -1)
						{
							orderlist.m_dLat	= 
							Util.atof(strLine.Substring(iOrderLat + "Latitude:".Length).TrimEnd('\r'));
						}
					}
					if(iOrderLng < 0)
					{
						iOrderLng = strLine.LastIndexOf("Longitude:");
						if(iOrderLng > -1)
						{
							orderlist.m_dLng	= 
							Util.atof(strLine.Substring(iOrderLng + "Longitude:".Length).TrimEnd('\r'));
						}
					}
					if(iOrderPaper < 0)
					{
						iOrderPaper = strLine.LastIndexOf("Title:");
						if(iOrderPaper > -1)
						{
							orderlist.m_strOrderPaper	= 
							strLine.Substring(iOrderPaper + "Title:".Length).TrimEnd('\r');
						}
					}
					if(iQuantity < 0)
					{
						iQuantity = strLine.LastIndexOf("Quantity:");
						if(iQuantity > -1)
						{
							orderlist.m_strOrderPaper	+= 
							strLine.Substring(iQuantity + "Quantity:".Length).TrimEnd('\r');
						}
					}

					if(iRestMoney < 0)
					{
						iRestMoney = strLine.LastIndexOf("Amount:");
						if(iRestMoney > -1)
						{
							orderlist.m_strRestMoney		= 
							strLine.Substring(iRestMoney + "Amount:".Length).TrimEnd('\r');
						}
					}
					// Unknown payment text keeps the default 1, the same code as card; cash gives
					// 0 and prepaid gives 2.
					if(iClientPayType < 0)
					{
						iClientPayType = strLine.LastIndexOf("PT:");
						if(iClientPayType> -1)
						{
							string strPayType	= strLine.Substring(iClientPayType + "PT:".Length).TrimEnd('\r');
							orderlist.m_byPayType	= 1;
							if(strPayType == "현금")
							{
								orderlist.m_byPayType	= 0;
							}
							else if(strPayType == "카드")
							{
								orderlist.m_byPayType	= 1;
							}
							else if(strPayType == "선결제")
							{
								orderlist.m_byPayType	= 2;
							}
						}
					}
					if(iAMemo < 0)
					{
						iAMemo = strLine.LastIndexOf("AMemo:");
						if(iAMemo> -1)
						{
							orderlist.m_strShopMemo	= 
							strLine.Substring(iAMemo + "AMemo:".Length).TrimEnd('\r');
						}
					}
					
				}

				// The accept name is fixed for every order parsed here, and bResult is set before
				// the insert so that the retry loop decides the final result.
				orderlist.m_strAcceptName = "배달의민족";
				bResult = true;

				#region 여기부터 ORDERLIST TABLE Insert
				if(bResult == true)
				{
					// The stored address becomes building,road/detail, e.g. building "B 1", road
					// "R 2" and detail "101" give "B 1,R 2/101"; without a road the comma part is
					// left out.
					if(orderlist.m_strAddrRoad.Length > 0)
					{
						orderlist.m_strAddr1	= orderlist.m_strAddr1 + "," + orderlist.m_strAddrRoad;
					}
					orderlist.m_strAddrMemo = orderlist.m_strAddr1 + "/" + orderlist.m_strAddr2;
					// The insert is tried up to three times; any non-zero result counts as success
					// and ends the retries, and after three zeros the address and amount are
					// logged.
					for(int i = 0; i < 3; ++i)
					{
						int iResult = Util.jsonOrderListApiBaemin("ins", MainManager.Instance.SpCode, 
							orderlist.m_strAddrMemo,
							orderlist.m_strCustomerTel,
							Util.atoi(orderlist.m_strRestMoney),
							orderlist.m_byPayType,
							orderlist.m_strOrderPaper,
							0,
							orderlist.m_strShopMemo,
							"배민연동",
							orderlist.m_dLat.ToString(),
							orderlist.m_dLng.ToString(),
							orderlist.m_strBaeminOrderNo);
				
						if(iResult != 0)
						{
							bResult = true;
							break;
						}
						else
						{
							bResult = false;
						}
					}
				}				
				#endregion
				if(bResult == false)
				{
					Util.jsonLog("Addr: " + orderlist.m_strAddrMemo, "배민연동");
					Util.jsonLog("Account: " + orderlist.m_strRestMoney, "배민연동");
				}
			}
			catch(Exception ex)
			{
				System.Console.WriteLine(ex.ToString() + "\n" + "재시도하세요.\n");
			}
			return bResult;
		}

		/// <summary>
		/// Parses one JSON order object by wrapping it in brackets so the parser returns a
		/// one-element array, then inserts it the same way as ParseBaeminOrder but through
		/// Util.jsonOrderListAngelSoft. Returns false for an empty parse, a null comp_name, three
		/// failed inserts, or any exception while reading keys.
		/// </summary>
		public bool ParseAngelsoft(string strCopyData)
		{
			bool bResult = false;
			Util.Output("COPYDATA: " + strCopyData);
			SOrderList orderlist = new SOrderList();
			try
			{
				JsonTextParser parser = new JsonTextParser();
			
				JsonObject obj = parser.Parse("[" + strCopyData + "]");
				JsonUtility.GenerateIndentedJsonText = false;
				JsonArrayCollection array = (JsonArrayCollection)obj;
				if (array.Count > 0)
				{
					JsonObjectCollection list	= (JsonObjectCollection)array[0];

					// A JSON null for comp_name ends the parse with false before anything is
					// stored.
					if((string)list["comp_name"].GetValue() == null)
					{
						return false;
					}
					orderlist.m_strAcceptName	= (string)list["comp_name"].GetValue();
					Console.WriteLine(orderlist.m_strAcceptName);
					// This method only ever sets m_bAngelSoft to true.
					if(orderlist.m_strAcceptName.IndexOf("엔젤소프트") > -1)
					{
						m_bAngelSoft	= true;
					}
					orderlist.m_strCustomerTel	= (string)list["target_phone"].GetValue();
					orderlist.m_strAddr1		= (string)list["target_addr"].GetValue();
					orderlist.m_strAddrRoad		= (string)list["target_doro_addr"].GetValue();
					orderlist.m_strAddr2		= (string)list["target_detail_addr"].GetValue();
                    // target_gps_x is read as longitude and target_gps_y as latitude.
                    orderlist.m_dLng = Util.atof((string)list["target_gps_x"].GetValue());
                    orderlist.m_dLat = Util.atof((string)list["target_gps_y"].GetValue());
					orderlist.m_strRestMoney	= (string)list["order_amt"].GetValue();

					string strClientPayType		= (string)list["order_payment"].GetValue();
					orderlist.m_byPayType	= 1;
					if(strClientPayType == "현금")
					{
						orderlist.m_byPayType	= 0;
					}
					else if(strClientPayType == "선결제")
					{
						orderlist.m_byPayType	= 2;
					}
					orderlist.m_strOrderPaper	= (string)list["order_data"].GetValue();
					// order_data lists items as name#price#count joined by '/'; each item with at
					// least three fields becomes "name count개 price원" plus a newline, e.g.
					// "Tea#3000#2" gives "Tea 2개 3000원". Items with fewer fields produce nothing,
					// and a fourth field is ignored.
					string [] strOrderList = orderlist.m_strOrderPaper.Split('/');
					if(strOrderList != null)
					{
						orderlist.m_strOrderPaper	= "";
						foreach(string strOrder in strOrderList)
						{
							string [] strProduce = strOrder.Split('#');
							if(strProduce != null)
							{
								for(int i = 0; i < strProduce.Length; ++i)
								{
									switch(i)
									{
										case 0:
											break;
										case 1:
											break;
										case 2:
											orderlist.m_strOrderPaper	+= strProduce[0] + " " + strProduce[2] + "개 " + strProduce[1] + "원\n";
											break;
										case 3:
											break;
									}
								}
							}
						}
					}
					orderlist.m_strShopMemo		= (string)list["order_memo"].GetValue();

					bResult = true;	

					#region 여기부터 ORDERLIST TABLE Insert
					if(bResult == true)
					{
						if(orderlist.m_strAddrRoad.Length > 0)
						{
							orderlist.m_strAddr1	= orderlist.m_strAddr1 + "," + orderlist.m_strAddrRoad;
						}
						orderlist.m_strAddrMemo = orderlist.m_strAddr1 + "/" + orderlist.m_strAddr2;
						for(int i = 0; i < 3; ++i)
						{
							int iResult = Util.jsonOrderListAngelSoft("ins", MainManager.Instance.SpCode, 
								orderlist.m_strAddrMemo,
								orderlist.m_strCustomerTel,
								Util.atoi(orderlist.m_strRestMoney),
								orderlist.m_byPayType,
								orderlist.m_strOrderPaper,
								0,
								orderlist.m_strShopMemo,
								"엔젤소프트",
								orderlist.m_dLat.ToString(),
								orderlist.m_dLng.ToString(),
								"");
				
							if(iResult != 0)
							{
								bResult = true;
								break;
							}
							else
							{
								bResult = false;
							}
						}
					}				
					#endregion
					if(bResult == false)
					{
						Util.jsonLog("Addr: " + orderlist.m_strAddrMemo, "angel");
						Util.jsonLog("Account: " + orderlist.m_strRestMoney, "angel");
					}
				}
			}
			catch(Exception ex)
			{
				System.Console.WriteLine(ex.ToString() + "\n" + "재시도하세요.\n");
			}
			return bResult;
		}
		/// <summary>
		/// Largest m_iCost in m_costList, or 0 when the table is null or empty; GetOrderAreaSelect
		/// passes it as the default distance cost.
		/// </summary>
		public int GetOrderDistCostMax()
		{
			int iResult = 0;
			if(m_costList != null)
			{
				foreach(SAgencyCostList cost in m_costList)
				{
					if(iResult < cost.m_iCost)
					{
						iResult = cost.m_iCost;
					}
				}
			}
			return iResult;
		}
		/// <summary>
		/// Scales iDist by DistRate, truncates, and returns the cost of the first entry whose
		/// inclusive m_iDist1..m_iDist2 range holds the result, plus SpAddCost. Example: 1500 × 1.2
		/// = 1800 falls in 1501..2000 costing 4000, and SpAddCost 500 gives 4500. Without a match
		/// iDefault is returned, except that bMax true lets every visited entry overwrite the
		/// result, so a miss returns the last entry's cost without SpAddCost.
		/// </summary>
		public int GetOrderDistCost(int iDist, int iDefault, bool bMax)
		{
			int iResult = iDefault;
			if(m_costList != null)
			{
				int iIntDist = (int)(iDist * DistRate);
				foreach(SAgencyCostList cost in m_costList)
				{
					if(bMax == true)
					{
						iResult = cost.m_iCost;
					}
					if(cost.m_iDist1 <= iIntDist && cost.m_iDist2 >= iIntDist)
					{
						iResult = cost.m_iCost;
						iResult += SpAddCost;			// 상점거리비 추가
						
						break;
					}
				}
			}
			return iResult;
		}
		/// <summary>
		/// Checks every area polygon containing (lat, lng) and keeps the highest cost above
		/// iCostDefault, with strAreaName taken from that area. Example: default 3000 and
		/// containing areas costing 2500 and 3500 give 3500 and the second area's name; if only
		/// 2500 matched, the result stays 3000 and the name stays the no-area label.
		/// </summary>
		public int GetAreaCostWithDistOld(double lat, double lng, ref string strAreaName, int iCostDefault, int iDist)
		{
			int iResult = iCostDefault;
			// iSelectRate is fixed at 1, so the lowest-cost branches are never taken and the
			// highest cost wins; the same holds in the three area methods below.
			int iSelectRate = 1;
			int iCostMin = Instance.CostDefault;
			bool bResult = false;
			string strAreaGubun = "0";

			if(iSelectRate == 0)
			{
				iResult = iCostMin;
			}
	
			strAreaName = "권역없음";
			if(m_areaCostDetail != null)
			{
				foreach(SAreaCostDetail detail in m_areaCostDetail)
				{
					List<Loc> locs	= new List<Loc>();
					// m_strLatLng holds vertices as "lng,lat" pairs joined by '/', read into Loc
					// as (lat, lng) to match p2. Areas with fewer than three vertices are skipped;
					// a vertex without a comma or with non-numeric text throws out of the method.
					string[] arrPos = detail.m_strLatLng.Split('/');
					if(arrPos.Length > 2)
					{
						for (int i = 0; i <= arrPos.Length - 1; ++i)
						{
							string str = arrPos[i];
							string[] res = str.Split(',');
							Loc p = new Loc(Convert.ToDouble(res[1]), Convert.ToDouble(res[0]));
							
							locs.Add(p);
						}

						Loc p2 = new Loc(lat, lng);
						int iAreaCost = Define.atoi(detail.m_strCost);
						if(iCostMin > iAreaCost)
						{
							iCostMin = iAreaCost;
						}

						// Util.IsPointInPolygon decides containment; a point inside several
						// overlapping areas is compared against each of them.
						if (Util.IsPointInPolygon(locs, p2) == true)
						{
							int iDistCost = 0;
							strAreaGubun = "0";
							if(m_areaCostMaster != null)
							{
								foreach(SAreaCostMaster master in m_areaCostMaster)
								{
									if(detail.m_strAreaSeq == master.m_strAreaSeq)
									{
										strAreaGubun = master.m_strGubun;
										break;
									}
								}
							}
							// Only areas whose master row has gubun "1" add
							// GetOrderDistCost(iDist, 0, true); without a matching master row the
							// gubun stays "0".
							if(strAreaGubun == "1")
							{
								iDistCost = GetOrderDistCost(iDist, 0, true);
							}
							iAreaCost += iDistCost;
							bResult = true;
							if(iSelectRate == 0)
							{
								if(iResult > iAreaCost)
								{
									iResult = iAreaCost;
									strAreaName = detail.m_strAreaName;
								}
							}
							else
							{
								if(iResult < iAreaCost)
								{
									iResult = iAreaCost;
									strAreaName = detail.m_strAreaName;
								}
							}
						}
					}
				}
			}
			if(bResult == false)
			{
				iResult = iCostDefault;
			}
			return iResult;
		}
		/// <summary>
		/// Same highest-cost search as GetAreaCostWithDistOld but without any distance cost.
		/// strGubun is set from the master row of each containing area in turn, so it reports the
		/// last containing area in m_areaCostDetail order, which need not be the area whose cost
		/// and name were returned.
		/// </summary>
		public int GetAreaCostWithDong(double lat, double lng, ref string strAreaName, int iCostDefault, string strAddr, ref string strGubun)
		{
			int iResult = iCostDefault;
			int iSelectRate = 1;
			int iCostMin = Instance.CostDefault;
			bool bResult = false;
			strGubun = "0";
			
			if(iSelectRate == 0)
			{
				iResult = iCostMin;
			}
	
			strAreaName = "권역없음";
			if(m_areaCostDetail != null)
			{
				foreach(SAreaCostDetail detail in m_areaCostDetail)
				{
					List<Loc> locs	= new List<Loc>();
					string[] arrPos = detail.m_strLatLng.Split('/');
					if(arrPos.Length > 2)
					{
						for (int i = 0; i <= arrPos.Length - 1; ++i)
						{
							string str = arrPos[i];
							string[] res = str.Split(',');
							Loc p = new Loc(Convert.ToDouble(res[1]), Convert.ToDouble(res[0]));
							
							locs.Add(p);
						}

						Loc p2 = new Loc(lat, lng);
						int iAreaCost = Define.atoi(detail.m_strCost);
						if(iCostMin > iAreaCost)
						{
							iCostMin = iAreaCost;
						}

						if (Util.IsPointInPolygon(locs, p2) == true)
						{
							bResult = true;
							if(iSelectRate == 0)
							{
								if(iResult > iAreaCost)
								{
									iResult = iAreaCost;
									strAreaName = detail.m_strAreaName;
								}
							}
							else
							{
								if(iResult < iAreaCost)
								{
									iResult = iAreaCost;
									strAreaName = detail.m_strAreaName;
								}
							}
							if(m_areaCostMaster != null)
							{
								foreach(SAreaCostMaster master in m_areaCostMaster)
								{
									if(detail.m_strAreaSeq == master.m_strAreaSeq)
									{
										strGubun = master.m_strGubun;
										break;
									}
								}
							}
						}
					}
				}
			}
			if(bResult == false)
			{
				iResult = iCostDefault;
			}
			return iResult;
		}
		/// <summary>
		/// Like GetAreaCostWithDistOld, except that a gubun "1" area passes GetOrderDistCostMax as
		/// GetOrderDistCost's default.
		/// </summary>
		public int GetOrderAreaSelect(double lat, double lng, ref string strAreaName, int iCostDefault, int iDist)
		{
		
			int iResult = iCostDefault;
			int iSelectRate = 1;
			int iCostMin = Instance.CostDefault;
			bool bResult = false;
			string strAreaGubun = "0";
			
			if(iSelectRate == 0)
			{
				iResult = iCostMin;
			}
	
			strAreaName = "권역없음";
			if(m_areaCostDetail != null)
			{
				foreach(SAreaCostDetail detail in m_areaCostDetail)
				{
					List<Loc> locs	= new List<Loc>();
					string[] arrPos = detail.m_strLatLng.Split('/');
					if(arrPos.Length > 2)
					{
						for (int i = 0; i <= arrPos.Length - 1; ++i)
						{
							string str = arrPos[i];
							string[] res = str.Split(',');
							Loc p = new Loc(Convert.ToDouble(res[1]), Convert.ToDouble(res[0]));
							
							locs.Add(p);
						}

						Loc p2 = new Loc(lat, lng);
						int iAreaCost = Define.atoi(detail.m_strCost);
						if(iCostMin > iAreaCost)
						{
							iCostMin = iAreaCost;
						}

						if (Util.IsPointInPolygon(locs, p2) == true)
						{
							int iDistCost = 0;
							strAreaGubun = "0";
							int iDistCostMax = GetOrderDistCostMax();
							if(m_areaCostMaster != null)
							{
								foreach(SAreaCostMaster master in m_areaCostMaster)
								{
									if(detail.m_strAreaSeq == master.m_strAreaSeq)
									{
										strAreaGubun = master.m_strGubun;
										break;
									}
								}
							}
							if(strAreaGubun == "1")
							{
								iDistCost = GetOrderDistCost(iDist, iDistCostMax, true);
							}
							iAreaCost += iDistCost;
							bResult = true;
							if(iSelectRate == 0)
							{
								if(iResult > iAreaCost)
								{
									iResult = iAreaCost;
									strAreaName = detail.m_strAreaName;
								}
							}
							else
							{
								if(iResult < iAreaCost)
								{
									iResult = iAreaCost;
									strAreaName = detail.m_strAreaName;
								}
							}
						}
					}
				}
			}
			if(bResult == false)
			{
				iResult = iCostDefault;
			}
			return iResult;
		}
		/// <summary>
		/// Returns the highest candidate among containing areas: gubun "0" areas offer their own
		/// cost, other gubun values offer iCostDefault plus the area cost, e.g. 3000 + 500 = 3500,
		/// and strGubun and strAreaName follow the winner. The running result starts at 0, so any
		/// positive candidate wins; with no containing area the result is iCostDefault with
		/// strGubun empty. A containing area with no master row offers nothing, so if it is the
		/// only match the result is 0.
		/// </summary>
		public int GetAreaCost(double lat, double lng, ref string strAreaName, ref string strGubun, int iCostDefault)
		{
			int iResult = 0;
			int iSelectRate = 1;
			int iCostMin = Instance.CostDefault;
			bool bResult = false;
			strGubun = "";

			if(iSelectRate == 0)
			{
				iResult = iCostMin;
			}
			strAreaName = "권역없음";
			if(m_areaCostDetail != null)
			{
				foreach(SAreaCostDetail detail in m_areaCostDetail)
				{
					List<Loc> locs	= new List<Loc>();
					string[] arrPos = detail.m_strLatLng.Split('/');
					if(arrPos.Length > 2)
					{
						for (int i = 0; i <= arrPos.Length - 1; ++i)
						{
							string str = arrPos[i];
							string[] res = str.Split(',');
							Loc p = new Loc(Convert.ToDouble(res[1]), Convert.ToDouble(res[0]));
							
							locs.Add(p);
						}
						Loc p2 = new Loc(lat, lng);
						int iAreaCost = Define.atoi(detail.m_strCost);
						if(iCostMin > iAreaCost)
						{
							iCostMin = iAreaCost;
						}
						if (Util.IsPointInPolygon(locs, p2) == true)
						{
							bResult = true;
							if(iSelectRate == 0)
							{
								foreach(SAreaCostMaster master in m_areaCostMaster)
								{
									if(detail.m_strAreaSeq == master.m_strAreaSeq)
									{
										if(master.m_strGubun == "0")
										{
											if(iResult > iAreaCost)
											{
												iResult = iAreaCost;
												strGubun = master.m_strGubun;
												strAreaName = detail.m_strAreaName;
											}
											break;
										}
										else
										{
											if(iResult > (iCostDefault + iAreaCost))
											{
												iResult = (iCostDefault + iAreaCost);
												strGubun = master.m_strGubun;
												strAreaName = detail.m_strAreaName;
											}
											break;
										}
									}
								}
							}
							else
							{
								foreach(SAreaCostMaster master in m_areaCostMaster)
								{
									if(detail.m_strAreaSeq == master.m_strAreaSeq)
									{
										if(master.m_strGubun == "0")
										{
											if(iResult < iAreaCost)
											{
												iResult = iAreaCost;
												strGubun = master.m_strGubun;
												strAreaName = detail.m_strAreaName;
											}
											break;
										}
										else
										{
											if(iResult < (iCostDefault + iAreaCost))
											{
												iResult = (iCostDefault + iAreaCost);
												strGubun = master.m_strGubun;
												strAreaName = detail.m_strAreaName;
											}
											break;
										}
									}
								}
							}
						}
					}
				}
			}
			if(bResult == false)
			{
				iResult = iCostDefault;
			}
			return iResult;
		}
		
		/// <summary>
		/// True only when the terminal port object exists and is open.
		/// </summary>
		public bool IsSerial()
		{
			if(m_serialPort == null)
			{
				return false;
			}
			return m_serialPort.IsOpen;
		}
		/// <summary>
		/// Decrements the popup counter but never below zero.
		/// </summary>
		public void CidCountMinus()
		{
			m_iCidPopupCount--;
			if(m_iCidPopupCount < 0)
			{
				m_iCidPopupCount = 0;
			}
		}

		public string [] CallLoginPage()
		{
			string[] result = null;
			
			return result;
		}
		/// <summary>
		/// Needs LoadCidList to have created a port for each CID entry. Each port is closed if open
		/// and reopened at 19200 baud 8N1 when its entry names a port other than the none label or
		/// empty. Any failure clears the kind and port of every CID entry, saves them through
		/// CidTbl and reports it, so later calls skip all of them until they are set up again.
		/// </summary>
		public bool OpenCid()
		{
			bool bResult = true;
			try
			{
				for(int i = 0 ; i < m_arrCid.Count ; ++i)
				{
					if(m_serialCid[i].IsOpen == true)
					{
						m_serialCid[i].Close();
					}
					SolraVik.SCid cid = (SolraVik.SCid)m_arrCid[i];
					if(cid.m_strCidPort != "없음" && cid.m_strCidPort != "")
					{
						m_serialCid[i].BaudRate 		= 19200;
						m_serialCid[i].DataBits = 8;
						m_serialCid[i].DiscardNull = false;
						m_serialCid[i].DtrEnable = false;
						m_serialCid[i].Handshake = System.IO.Ports.Handshake.None;
						m_serialCid[i].Parity = System.IO.Ports.Parity.None;
						m_serialCid[i].ParityReplace = ((byte)(63));
						m_serialCid[i].ReadBufferSize = 1024;
						// The 100 ms read timeout is what ends the read loop in
						// m_serialCid_DataReceived.
						m_serialCid[i].ReadTimeout = 100;
						m_serialCid[i].ReceivedBytesThreshold = 1;
						m_serialCid[i].RtsEnable = false;
						m_serialCid[i].StopBits = System.IO.Ports.StopBits.One;
						m_serialCid[i].WriteBufferSize = 1024;
						m_serialCid[i].PortName = cid.m_strCidPort;
						m_serialCid[i].DataReceived += new SerialDataReceivedEventHandler(m_serialCid_DataReceived);
						m_serialCid[i].Open();
					}
				}
				
			}
			catch(Exception ex)
			{
				CidTbl tbl = new CidTbl();
				foreach(SCid cid in ArrCid)
				{
					cid.m_strCidKind		= "";
					cid.m_strCidPort		= "";
					tbl.Update(cid);
				}
				Util.MessageBoxShow("CID가 연결이 되지 않았습니다.\n메인화면의 환경설정 버튼에서 발신장치 설정에서 다시 세팅해주세요." + ex.ToString(), "Main Manager");
				bResult = false;
			}
			return bResult;
		}

		/// <summary>
		/// Reads until Read returns 0 or throws. A 100 ms read timeout ends the loop by throwing.
		/// The phone number is the text between the first 'I' and the first space after it.
		/// </summary>
		private void m_serialCid_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
		{
			byte[] cBuff = new byte[1024];
			SerialPort sPort = (SerialPort)sender;
			int iReadedSize = 0;
			int iReadTotalSize = 0;
			// The previous read is added to the total before reading again; once the buffer is
			// full the requested count is 0, Read returns 0 and the loop stops. The whole
			// 1024-byte buffer is decoded afterwards, including zero bytes past the received data.
			do
			{
				iReadTotalSize += iReadedSize;
				try
				{
					iReadedSize = sPort.Read(cBuff, iReadTotalSize, cBuff.Length - iReadTotalSize);
				}
				catch(Exception exTemp)
				{
					Util.Output(exTemp.ToString());
					break;
				}
			}
			while(iReadedSize > 0);

			string str = System.Text.Encoding.Default.GetString(cBuff);
			string strDelim = "I";
			// Example: text "xxI12345 y" puts idx on '1' and yields the number 12345.
			int idx = str.IndexOf(strDelim) + 1;
			if(idx <= 0)
			{
				sPort.DiscardInBuffer();
				return;
			}
			strDelim = " ";
			// Without a space after the marker, the number is empty and the input is dropped.
			int length = Math.Max(str.IndexOf(strDelim, idx) - idx, 0);
			string strTel = str.Substring(idx, length);
			
			if(strTel != "")
			{
				FrmMain.FrmMainOrder.SetCustomerMainOrderTel(strTel, false);
			}
			sPort.DiscardInBuffer();
		}

		/// <summary>
		/// Drops any connected quick socket, then creates a new one whose packets go to the main
		/// form's RecvQuickPacketEvent, so InitSerialPort must have stored the form. On connect it
		/// sets a 5 s interval, attaches the keep-alive Tick handler and sends the delivery or
		/// manager login; the timer is not started here. On failure m_socketQuick is null. Each
		/// successful call attaches one more Tick handler, and DisConnectQuickEvent detaches one.
		/// </summary>
		public bool ConnectQuickServer(bool bDelivery, int nPort)
		{
            // 만일, 연결된 퀵 서버가 있으면 끊고 시작
            if (m_socketQuick != null && m_socketQuick.IsConnect())
				{
                m_socketQuick.DisConnet(true);         // 접속종료
                m_socketQuick = null;
            }
            // 퀵 소켓 생성
            m_socketQuick = new ClientSocket();
            m_socketQuick.RecvEvent += new RecvClientEventHandler(m_frmMain.RecvQuickPacketEvent);

			// 소켓 연결
			bool bResult = m_socketQuick.ConnectPort(nPort);
			if (bResult == true)
			{
				// 연결된 소켓 로긴
				m_timerQuick.Interval = 5000;
				m_timerQuick.Tick += new EventHandler(m_timerQuick_Tick);
                if (bDelivery)
                {
                    QuickServerPacketManager.SendLogin();
                }
                else
                {
                    QuickServerPacketManager.SendLoginManager();
                }
			}
			else
			{
                m_socketQuick = null;
			}
			return bResult;
		}

		/// <summary>
		/// Reads the order server host from the server section of call.ini and connects to it; on
		/// success the host is written back, so the built-in default is saved after the first
		/// successful connect. The keep-alive timer gets a 61 s interval and a Tick handler but is
		/// not started here; on failure m_socketOrder becomes null.
		/// </summary>
		public bool ConnectOrderServer()
		{
			if(m_socketOrder != null && m_socketOrder.IsConnect())
			{
				m_socketOrder.DisConnet(true);
			}
			m_socketOrder = new ClientSocket();
			m_socketOrder.RecvEvent += new RecvClientEventHandler(m_frmMain.RecvOrderPacketEvent);

			///////////////////////////////////////
			// read ini..
			INIFile ini = new INIFile("call.ini");
			
			string strIp				= ini.IniReadValue("server", "ip", "www.order-server.example");
			bool bResult				= m_socketOrder.Connect(strIp, 5000);
			if (bResult == true)
			{
				ini.IniWriteValue("server", "ip", strIp);

				m_timerOrder.Interval = 61000;
				m_timerOrder.Tick += new EventHandler(m_timerOrder_Tick);
				OrderServerPacketManager.SendLogin();
			}
			else
			{
				m_socketOrder = null;
			}
			return bResult;
		}
		
		/// <summary>
		/// Undoes ConnectQuickServer's timer setup: both quick timers are stopped, reset to 5 s and
		/// detached. A new delegate instance removes the earlier one because delegates to the same
		/// method and target compare equal. The socket reference is only dropped here, not closed.
		/// </summary>
		public void DisConnectQuickEvent()
		{
			m_timerQuick.Stop();
			m_timerQuick.Interval = 5000;
			m_timerQuick.Tick -= new EventHandler(m_timerQuick_Tick);
			m_timerQuickOrderCount.Stop();
			m_timerQuickOrderCount.Interval = 5000;
			m_timerQuickOrderCount.Tick -= new EventHandler(m_timerQuickOrderCount_Tick);
			m_socketQuick = null;
		}

		/// <summary>
		/// Same teardown for the order keep-alive timer and socket reference.
		/// </summary>
		public void DisConnectOrderEvent()
		{
			m_timerOrder.Stop();
			m_timerOrder.Interval = 5000;
			m_timerOrder.Tick -= new EventHandler(m_timerOrder_Tick);
			m_socketOrder = null;
		}

		/// <summary>
		/// 시리얼 포트를 초기화 하고 폼을 초기화 한다.
		/// </summary>
		public void InitSerialPort(frmMain main, SerialPort port)
		{
			// Must run before most other members: it stores the main form used by FrmMain and the
			// socket and serial handlers, loads the admin config, fills blank settings and saves
			// them, and reads SpCostType. The given port is only stored; OpenSerial replaces it
			// with a port it creates itself.
			m_strStartupPath = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);

			m_frmMain = main;

			string strDesktopPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "원격_배달시대.exe");
			string strSrcFile;
			// When the desktop lacks the named executable but the program folder has it, the file
			// is copied to the desktop and removed from the folder, along with the second
			// executable; once the desktop copy exists nothing happens.
			if (!File.Exists(strDesktopPath))
			{
				strSrcFile = System.IO.Path.Combine(m_strStartupPath, "원격_배달시대.exe");
				if (File.Exists(strSrcFile))
				{
					File.Copy(strSrcFile, strDesktopPath);
					File.Delete(strSrcFile);

					strSrcFile = System.IO.Path.Combine(m_strStartupPath, "원격_우리사이.exe");
					if (File.Exists(strSrcFile))
					{
						File.Delete(strSrcFile);
					}
				}
			}

			AdminConfigTbl tbl = new AdminConfigTbl();
			m_adminConfig = tbl.SelectConfig();
			// Blank settings get their defaults, and the filled config is saved back below, so
			// later loads read the defaults instead of blanks.
			if (m_adminConfig.m_strKtIsConn == "")
			{
				m_adminConfig.m_strKtIsConn = "0";
			}
			if (m_adminConfig.m_strIsPstn == "")
			{
				m_adminConfig.m_strIsPstn = "0";
			}
			if (m_adminConfig.m_strIsOrder == "")
			{
				m_adminConfig.m_strIsOrder = "1";
			}
			if (m_adminConfig.m_strIsOrderSound == "")
			{
				m_adminConfig.m_strIsOrderSound = "1";
			}
			if (m_adminConfig.m_strIsMap == "")
			{
				m_adminConfig.m_strIsMap = "1";
			}
			if (m_adminConfig.m_strBaudRate == "")
			{
				m_adminConfig.m_strBaudRate = "9600";
			}
			if (m_adminConfig.m_strFontSize == "")
			{
				m_adminConfig.m_strFontSize = "10";
			}
			if (m_adminConfig.m_strAddrSelect == "")
			{
				m_adminConfig.m_strAddrSelect = "1";
			}
			if (m_adminConfig.m_strMapSelect == "")
			{
				m_adminConfig.m_strMapSelect = "1";
			}
			if (m_adminConfig.m_strTimeView == "")
			{
				m_adminConfig.m_strTimeView = "0";
			}
			if (m_adminConfig.m_strViewKind == "")
			{
				m_adminConfig.m_strViewKind = "QUICK";
			}
			tbl.UpdateConfig(m_adminConfig);

            SpCostType = Define.atoi(m_adminConfig.m_strCostType);
			m_serialPort = port;
		}
		
		public void InitAddrList()
		{
			m_arrAddrList = new ArrayList[M_STR_ADDR_ORDER_BY.Length];
			// One empty bucket per band, then LoadAddrListOrderBy; GetAddrOrderBy indexes these
			// buckets with CompareAddr's result.
			for (int i = 0; i < m_arrAddrList.Length; ++i)
			{
				m_arrAddrList[i] = new ArrayList();
			}
			LoadAddrListOrderBy();
		}

		/// <summary>
		/// With m_fAddrNew at 1 it refreshes the region choice on the form, and when ShopCostKind
		/// is also 1 it loads m_addrDongCostList into the shop cost list.
		/// </summary>
		public void LoadAddrListOrderBy()
		{
			AddrNew addrNew = new AddrNew();
			if(m_fAddrNew == 1)
			{
				FrmMain.SetSido();
			}
			
			if((MainManager.Instance.ShopCostKind == 1) && (m_fAddrNew == 1))
			{
				FrmMain.FrmShopCostList.LoadDongCostList(m_addrDongCostList);
			}

			addrNew = null;
		}

		/// <summary>
		/// Returns the first index i where M_STR_ADDR_ORDER_BY[i] &lt;= strAddr &lt;
		/// M_STR_ADDR_ORDER_BY[i + 1] by culture-aware string.Compare; when no earlier band fits,
		/// the loop reaches the last entry and returns 14, so the result is always a valid bucket
		/// index.
		/// </summary>
		public int CompareAddr(string strAddr)
		{
			int iResult = 0;
			
			for (iResult = 0; iResult < M_STR_ADDR_ORDER_BY.Length; ++iResult)
			{
				if (iResult + 1 < M_STR_ADDR_ORDER_BY.Length)
				{
					if(string.Compare(strAddr, M_STR_ADDR_ORDER_BY[iResult]) > -1)
					{
						if(string.Compare(strAddr, M_STR_ADDR_ORDER_BY[iResult + 1]) < 0)
						{
							return iResult;
						}
					
					}
				}
				else
				{
					return iResult;
				}
			}

			return iResult;
		}
		
		public ArrayList GetAddrOrderBy(string strAddr)
		{
			if (m_arrAddrList == null)
			{
				// Shows a wait cursor while the dong cost list is loaded on demand; indexing
				// afterwards needs m_arrAddrList to have been set by then, for example by
				// InitAddrList.
				FrmMain.Cursor = System.Windows.Forms.Cursors.WaitCursor;
				if(m_fAddrNew == 1)
				{
                    Util.jsonShopDongCostList(false); // 자동로딩
				}
				FrmMain.Cursor = System.Windows.Forms.Cursors.Default;
			}
			int iIndex = CompareAddr(strAddr);
			return m_arrAddrList[iIndex];
		}
		/// <summary>
		/// Assembles the value from characters at fixed positions of m_strFtpID, so that string
		/// must be at least 30 characters long; GetFtpPwd does the same with m_strFtpPwd and needs
		/// at least 20.
		/// </summary>
		private string GetFtpID()
		{
			string strResult = 
				(m_strFtpID[4]).ToString() + 
				(m_strFtpID[0]).ToString() + 
				(m_strFtpID[14]).ToString() + 
				(m_strFtpID[29]).ToString() + 
				(m_strFtpID[20]).ToString() + 
				(m_strFtpID[13]).ToString() + 
				(m_strFtpID[16]).ToString() + 
				(m_strFtpID[17]).ToString();
			return strResult;
		}
		private string GetFtpPwd()
		{
			string strResult = 
				(m_strFtpPwd[3]).ToString() + 
				(m_strFtpPwd[11]).ToString() + 
				(m_strFtpPwd[7]).ToString() + 
				(m_strFtpPwd[18]).ToString() + 
				(m_strFtpPwd[19]).ToString() + 
				(m_strFtpPwd[0]).ToString() + 
				(m_strFtpPwd[14]).ToString() + 
				(m_strFtpPwd[14]).ToString() + 
				(m_strFtpPwd[8]).ToString() + 
				(m_strFtpPwd[19]).ToString();
			return strResult;
		}

		/// <summary>
		/// DB접속 후 CID 리스트를 읽어들인다.
		/// </summary>
		public void LoadCidList()
		{
			// Creates a new, unopened SerialPort for each CID entry for OpenCid to configure; more
			// than five entries overflow m_serialCid and throw IndexOutOfRangeException.
			SolraVik.CidTbl tbl = new SolraVik.CidTbl();
			m_arrCid = tbl.SelectList_();
			for(int i = 0 ; i < m_arrCid.Count ; ++i)
			{
				m_serialCid[i] = new SerialPort();
			}

		}

		private static bool _bSkipAcceptBell = false;  
		/// <summary>
		/// 신규주문 벨소리를 스킵하는지 여부
		/// </summary>
		public bool SkipAcceptBell(bool bSet)
		{
			// Swaps in the new flag and returns the old one, so SkipAcceptBell(true) followed by
			// SkipAcceptBell(false) returns true the second time; the flag is static and shared by
			// all callers.
			bool ret = _bSkipAcceptBell;
			_bSkipAcceptBell = bSet;
			return ret;
		}
		
		/// <summary>
		/// 레지스트리 추가 부분.
		/// </summary>
		/// <param name="ProgramName"></param>
		/// <param name="ProgramPath"></param>
		public void RegistrySetStartUp(string ProgramName, string ProgramPath)
		{
			// Writes under HKLM, which needs administrator rights. Mono keeps its own registry, where
			// the key may not exist yet, so it is created when missing.
			RegistryKey Key = Registry.LocalMachine.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run");
			Key.SetValue(ProgramName, ProgramPath);
			Key.Close();
		}

		/// <summary>
		/// 시리얼 포트를 닫는다.
		/// </summary>
		public void CloseSerial()
		{
			if (m_serialPort != null)
			{
				if (m_serialPort.IsOpen == true)
				{
					m_serialPort.Close();
				}
				m_serialPort = null;
			}
		}
		
		/// <summary>
		/// Any value containing COM counts as a port; otherwise null, the none label and empty mean
		/// no port, and every other value counts as one.
		/// </summary>
		public static bool IsSerialComport()
		{
			if(Instance.AdminConfig.m_strSerialPort.Contains("COM") == true)
			{
				return true;
			}
			if(Instance.AdminConfig.m_strSerialPort == null)
			{
				return false;
			}
			if(Instance.AdminConfig.m_strSerialPort == "없음")
			{
				return false;
			}
			if(Instance.AdminConfig.m_strSerialPort == "")
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Null, the none label and empty mean no virtual port; any other value counts as
		/// configured.
		/// </summary>
		public static bool IsSerialVirtual()
		{
			if(Instance.AdminConfig.m_strSerialVirtual == null)
			{
				return false;
			}
			if(Instance.AdminConfig.m_strSerialVirtual == "없음")
			{
				return false;
			}
			if(Instance.AdminConfig.m_strSerialVirtual == "")
			{
				return false;
			}
			return true;
		}
		

		public void CloseSerialVirtual()
		{
			if(m_serialVirtual != null)
			{
				if(m_serialVirtual.IsOpen == true)
				{
					m_serialVirtual.Close();
				}
				m_serialVirtual = null;
			}
		}

		/// <summary>
		/// 테스트용 시리얼 포트를 닫는다.
		/// </summary>
		public void CloseSerialTest()
		{
			// Unlike CloseSerial, the port object is kept after closing.
			if(m_serialTest != null && m_serialTest.IsOpen == true)
			{
				m_serialTest.Close();
			}
		}

		/// <summary>
		/// CID 포트들을 닫는다.
		/// </summary>
		public void CloseCid()
		{
			foreach(SerialPort port in m_serialCid)
			{
				if(port != null && port.IsOpen == true)
				{
					port.Close();
				}
			}
		}
		/// <summary>
		/// 시리얼 포트를 연다.
		/// </summary>
		/// <param name="strSerialPort">시리얼 포트 번호(COM1, COM2등)</param>
		/// <param name="strSerialKind">시리얼 송신 포맷 - "R800" , "T100", null 가능</param>
		/// <param name="strBaudRate">시리얼 BaudRate</param>
		/// <returns>성공 여부</returns>
		public bool OpenSerial(string strSerialPort, string strSerialKind, string strBaudRate)
		{
			m_strStartupPath = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);
			if (m_serialPort != null && m_serialPort.IsOpen == true)
			{
				CloseSerial();
			}
			bool bIsOpen = false;
			// Names shorter than four characters are refused, so "COM1" passes and "COM" alone
			// does not.
			if(strSerialPort.Length < 4)
			{
				return bIsOpen;
			}
			
			try
			{
				m_serialPort = new SerialPort();
				// Received data goes to the main form's handler, so InitSerialPort must have
				// stored the form.
				m_serialPort.DataReceived += new SerialDataReceivedEventHandler(m_frmMain.serialPort_DataReceived);
				if (m_serialPort != null && m_serialPort.IsOpen == false)
				{
					m_serialPort.PortName	= strSerialPort;
					m_serialPort.WriteTimeout = 500;
					m_serialPort.ReadTimeout = 500;

					// R800 and T100 terminals get a fixed baud rate, their own framing and a mode
					// command right after opening; any other kind uses strBaudRate with 8N1 and
					// leaves m_packet as it was, so the packet-based send methods use whichever
					// framing was set before.
					if(strSerialKind == "R800")
					{
						m_serialPort.BaudRate = 115200;
						m_packet = new PacketR800();
						m_serialPort.Open();
						SendSerialMode();
					}
					else if(strSerialKind == "T100")
					{
						m_serialPort.BaudRate = 9600;
						m_packet = new PacketT100();
						m_serialPort.Open();
						SendSerialMode();
					}
					else
					{
						m_serialPort.BaudRate	= Util.atoi(strBaudRate);
						m_serialPort.DataBits	= 8;
						m_serialPort.Parity	= Parity.None;
						m_serialPort.StopBits	= StopBits.One;
						m_serialPort.Open();
					}
					bIsOpen	= true;
				}
			}
			catch (Exception _ex)
			{
				// After a failure the new, unopened port stays in m_serialPort, so IsSerial
				// reports false.
				Util.Output(_ex.ToString());
			}

			return bIsOpen;
		}
		
		/// <summary>
		/// 테스트용 시리얼 포트를 연다.
		/// </summary>
		/// <param name="strSerialPort"></param>
		/// <param name="strSerialKind"></param>
		/// <param name="strBaudRate"></param>
		/// <returns></returns>
		public bool OpenSerialTest(string strSerialPort, string strSerialKind, string strBaudRate)
		{
			m_strStartupPath = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);
			// Opening the test port first closes the main terminal port.
			if (m_serialPort != null && m_serialPort.IsOpen == true)
			{
				CloseSerial();
			}
			bool bIsOpen = false;
			if(strSerialPort.Length < 4)
			{
				return bIsOpen;
			}
			
			try
			{
				if(m_serialTest != null && m_serialTest.IsOpen == true)
				{
					m_serialTest.Close();
				}
				m_serialTest = new SerialPort();
				m_serialTest.WriteTimeout = 500;
				m_serialTest.ReadTimeout = 500;
				m_serialTest.BaudRate = Define.atoi(strBaudRate);

				m_serialTest.PortName	= strSerialPort;
				m_serialTest.BaudRate	= Util.atoi(strBaudRate);
				m_serialTest.DataBits	= 8;
				m_serialTest.Parity	= Parity.None;
				m_serialTest.StopBits	= StopBits.One;
				m_serialTest.Open();
				bIsOpen	= true;
			}
			catch (Exception _ex)
			{
				Util.Output(_ex.ToString());
			}

			return bIsOpen;
		}
		
		/// <summary>
		/// 가상 시리얼 포트를 연다.
		/// </summary>
		/// <param name="strSerialPort"></param>
		/// <param name="strSerialKind"></param>
		/// <param name="strBaudRate"></param>
		/// <returns></returns>
		public bool OpenSerialVirtual(string strSerialPort, string strSerialKind, string strBaudRate)
		{
			// With no virtual port configured there is nothing to open, which counts as success.
			if(IsSerialVirtual() == false)
			{
				return true;
			}
			m_strStartupPath = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);
			if (m_serialPort != null && m_serialPort.IsOpen == true)
			{
				CloseSerial();
			}
			bool bIsOpen = false;
			if(strSerialPort.Length < 4)
			{
				return bIsOpen;
			}
			
			try
			{
				if(m_serialVirtual != null && m_serialVirtual.IsOpen == true)
				{
					m_serialVirtual.Close();
				}
				m_serialVirtual = new SerialPort();
				// The code-page encoding only affects string reads and writes; the handler
				// attached below reads raw bytes.
				m_serialVirtual.Encoding = System.Text.Encoding.GetEncoding("ks_c_5601-1987");
				m_serialVirtual.BaudRate = Define.atoi(strBaudRate);

				m_serialVirtual.PortName	= strSerialPort;
				m_serialVirtual.BaudRate	= Util.atoi(strBaudRate);
				m_serialVirtual.DataBits	= 8;
				m_serialVirtual.Parity	= Parity.None;
				m_serialVirtual.StopBits	= StopBits.One;
				m_serialVirtual.DtrEnable	= true;
				m_serialVirtual.RtsEnable	= true;
				m_serialVirtual.WriteTimeout = 1000;
                m_serialVirtual.ReadTimeout = 1000;
				m_serialVirtual.Handshake	= Handshake.None;
				m_serialVirtual.Open();
				m_serialVirtual.DataReceived += new SerialDataReceivedEventHandler(portVirtual_DataReceived);
				bIsOpen	= true;
			}
			catch (Exception _ex)
			{
				Util.Output(_ex.ToString());
			}

			return bIsOpen;
		}
		
		/// <summary>
		/// Receives a print job from the virtual port, saves it to jalririx.bin, forwards it to the
		/// printer, and then tries to parse it as an order.
		/// </summary>
		private void portVirtual_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
		{
			SerialPort port = (SerialPort) sender;
			int iToRead = port.BytesToRead;
			int i = 0;
			int iReadres = 0;
			_iToRead = 0;
			try
			{
				// Reads exactly the bytes that were waiting when the event fired into _byPass;
				// anything arriving later waits for the next event.
				while(_iToRead < iToRead)
				{
					iReadres	= port.Read(_byPass, _iToRead, iToRead - _iToRead);
					if(iReadres < 1)
					{
						break;
					}
					_iToRead += iReadres;
					i++;
				}
			}
			catch(Exception ex)
			{
				Util.Output(ex.ToString());
			}
			// _byWrite now refers to the same array as _byPass, not a copy.
			_byWrite		= _byPass;
			_iToWrite		= _iToRead;
			
			if(_iToWrite < 1)
			{
				return;
			}
			
			int iPrintTotal = _iToWrite;
			string strPath = Instance.m_strStartupPath + "\\jalririx.bin";
			try
			{
				File.WriteAllBytes(strPath, _byWrite);
			}
			catch(Exception)
			{
			}
			string strPrintable = Encoding.Default.GetString(Util.ByteToPrintableNew(_byWrite, _iToRead));
			// Without a terminal port configured the job is printed through the order form;
			// otherwise the terminal port is reopened, the raw bytes are written one at a time and
			// the port is closed again.
			if(AdminConfig.m_strSerialPort.Length < 1)
			{
				Instance.FrmMain.FrmMainOrder.PrintString(strPrintable, _byWrite);
			}
			else
			{
				if(OpenSerial(AdminConfig.m_strSerialPort, AdminConfig.m_strSerialKind, AdminConfig.m_strBaudRate) == true)
				{
					
					for(i = 0; i < iPrintTotal; ++i)
					{
						try
						{
							m_serialPort.Write(_byWrite, i, 1);
							// A 1 ms pause after every third byte (indexes 0, 3, 6 and so on)
							// paces the output: a 300-byte job gets 100 pauses of at least 1 ms
							// each.
							if(i % 3 == 0)
							{
								System.Threading.Thread.Sleep(1);
							}
                        }
                    catch (TimeoutException ex)
							{
						Util.Output(ex.ToString());
						}
					}

					_iToWrite = 0;
				}
				CloseSerial();
			}
			_iToWrite		= 0;
			string strPrintOutput = Encoding.Default.GetString(Util.ByteToPrintableNew(_byWrite, _iToRead));
			string strPrintResult = "";

			// The printable text goes to Util.ParseBillServer first; only when that returns false
			// is its result text passed to Util.ParseYogiyo2.
			if(Util.ParseBillServer(strPrintOutput, ref strPrintResult) == false)
			{
				Util.ParseYogiyo2(strPrintResult);
			}		
		}
		
		/// <summary>
		/// Sends the pending _byWrite bytes to the terminal port with the same pacing as
		/// portVirtual_DataReceived; that handler zeroes _iToWrite once it has sent, so this method
		/// only has work while the count is still non-zero.
		/// </summary>
		public void PrintWriteThread()
		{
			if(_iToWrite < 1)
			{
				return;
			}
			int iPrintTotal = _iToWrite;
			if(OpenSerial(AdminConfig.m_strSerialPort, AdminConfig.m_strSerialKind, AdminConfig.m_strBaudRate) == true)
			{
				
				for(int i = 0; i < iPrintTotal; ++i)
				{
					try
					{
						m_serialPort.Write(_byWrite, i, 1);
						if(i % 3 == 0)
						{
							System.Threading.Thread.Sleep(1);
						}
                    }
                    catch (TimeoutException ex)
							{
						Util.Output(ex.ToString());
						}
				}
				_iToWrite = 0;
				CloseSerial();
			}
			_iToWrite		= 0;
		}

		/// <summary>
		/// 시리얼 단말의 콜백식별을 변경해준다. 주로 초기화 용도.
		/// </summary>
		public void SendSerialMode()
		{
			// Sends command 3 with the one-byte payload 3 through the current framing; does
			// nothing when either the framing or the port is missing.
			byte[] byMsg = new byte[1];

			byMsg[0]	= 3;
			if (this.m_packet == null)
			{
				return;
			}
			if (this.m_serialPort == null)
			{
				return;
			}
			m_packet.SendPacket(this.m_serialPort
				, TIMERAL_SERIAL_SERAIL_MODE
				, byMsg.Length
				, byMsg);
		}
		
		/// <summary>
		/// 시리얼 단말의 사운드 부분. 현금영수증일 시에 처리. 주문 알림음 설정이 꺼져 있으면 울리지 않는다.
		/// </summary>
		public void SendSound()
		{
			// Only the config value "1" enables the sound; any other value, blank included, keeps
			// it silent.
			if (m_adminConfig.m_strIsOrderSound != "1")
			{
				return;
			}
			byte[] byMsg = new byte[1];

			byMsg[0] = (byte)TIMERAL_SERIAL_SOUND;
			
			if (this.m_packet == null)
			{
				return;
			}
			if (this.m_serialPort == null)
			{
				return;
			}
			m_packet.SendPacket(this.m_serialPort
				, TIMERAL_SERIAL_SOUND
				, byMsg.Length
				, byMsg);
		}

		/// <summary>
		/// USB 프린터를 이용하여 출력하는 루틴. P7 its pos에 해당한다.
		/// </summary>
		/// <param name="printable"></param>
		/// <param name="byMsg"></param>
		public bool SendTransUsb(string printable, byte[] byMsg)
		{
			// KFont.FormatTextData converts into a buffer of the same length as the input. A
			// SendPacket result of 0 counts as failure and shows a message; a missing framing
			// returns false without one.
			if(m_serialPort == null)
			{
				return false;
			}

			bool bResult = true;
			byte[] byFormat = new byte[byMsg.Length];
			
			KFont.FormatTextData(byMsg, byFormat);
			if (this.m_packet == null)
			{
				bResult = false;
			}
			else if(this.m_packet.SendPacket(this.m_serialPort
				, TIMERAL_SERIAL_TRNASTION
				, byFormat.Length
				, byFormat) == 0)
			{
				Util.MessageBoxShow("단말기로 데이터를 출력하는데 실패하였습니다.\n환경설정에서 단말기가 연결되어있는지 확인해주세요.", "Main Manager");
				bResult = false;
			}
			return bResult;
		}

		/// <summary>
		/// 일반 프린터를 이용하여 출력하는 루틴.SIMPOS 등에 해당한다.
		/// </summary>
		/// <param name="strMsg"></param>
		public bool SendTrans(string strMsg)
		{
			if (this.m_serialPort == null)
			{
				return false;	
			}
			bool bResult = true;
			// KSC5601로 변환하는 코드.
			byte[] byBefore = System.Text.Encoding.Default.GetBytes(strMsg);
			byte[] byFormat = new byte[byBefore.Length];
			
			KFont.FormatTextData(byBefore, byFormat);
			if (this.m_packet == null)
			{
				bResult = false;
			}
			else if(this.m_packet.SendPacket(this.m_serialPort
				, TIMERAL_SERIAL_TRNASTION
				, byFormat.Length
				, byFormat) == 0)
			{
				Util.MessageBoxShow("단말기로 데이터를 출력하는데 실패하였습니다.\n환경설정에서 단말기가 연결되어있는지 확인해주세요.", "Main Manager");
				bResult = false;
			}
			return bResult;
		}
		
		/// <summary>
		/// The formatter fills a fixed 4098-byte buffer and returns the length to send; unlike the
		/// other send methods, failure is not reported back to the caller.
		/// </summary>
		public void SendTransChina(string strMsg)
		{
			byte[] byMsg = new byte[4098];
			int iSize = KFont.FormatTextDataChina(strMsg, ref byMsg);
			if (this.m_packet == null)
			{
				return;
			}

			if (this.m_serialPort == null)
			{
				return;	
			}
			if (this.m_packet.SendPacket(this.m_serialPort
				, TIMERAL_SERIAL_TRNASTION
				, iSize
				, byMsg) == 0)
			{
				Util.MessageBoxShow("단말기로 데이터를 출력하는데 실패하였습니다.\n환경설정에서 단말기가 연결되어있는지 확인해주세요.", "Main Manager");
			}
		}

		/// <summary>
		/// 프린터로 메시지를 한 번에 출력한다.
		/// </summary>
		/// <param name="strMsg"></param>
		/// <returns></returns>
		public bool SendPrintMsgTest(string strMsg)
		{
		  	   
			// Ten line feeds go on each side so the control bytes written next overwrite only
			// padding: the first 8 bytes replace 8 leading newlines, leaving 2 before the text,
			// and the last 2 replace trailing newlines, leaving 8 after it. A line feed is one
			// byte in the default encoding, which keeps these offsets inside the padding.
			byte[] nullLine = new byte[10] ;
			for(int i = 0; i < nullLine.Length; i++)
			{
				nullLine[i] = 0x0a;				
			}

			strMsg = Encoding.Default.GetString(nullLine) + strMsg + Encoding.Default.GetString(nullLine);
			
			byte[] byteArray = System.Text.Encoding.Default.GetBytes(strMsg);
			byteArray[0] = 0x1b;	// Init
			byteArray[1] = 0x40;
			byteArray[2] = 0x1b;	// Language 
			byteArray[3] = 0x45;
			byteArray[4] = 0x31;
			byteArray[5] = 0x1b;	// Normal Char Set 
			byteArray[6] = 0x21;
			byteArray[7] = 0x00;
			byteArray[byteArray.Length - 2] = 0x1b;
			byteArray[byteArray.Length - 1] = 0x69;	// Cutter
			
			// The whole buffer goes to the test port in one write; false means OpenSerialTest
			// never created that port.
			if(m_serialTest != null)
			{
				m_serialTest.Write (byteArray, 0, byteArray.Length);
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// 프린터로 메시지를 한 바이트씩 출력한다.
		/// </summary>
		/// <param name="strMsg"></param>
		/// <returns></returns>
		public bool SendPrintMsgReal(string strMsg)
		{
		  	   
			byte[] nullLine = new byte[10] ;
			for(int i = 0; i < nullLine.Length; i++)
			{
				nullLine[i] = 0x0a;				
			}

			strMsg = Encoding.Default.GetString(nullLine) + strMsg + Encoding.Default.GetString(nullLine);
			
			byte[] byteArray = System.Text.Encoding.Default.GetBytes(strMsg);
			byteArray[0] = 0x1b;	// Init
			byteArray[1] = 0x40;
			byteArray[2] = 0x1b;	// Language 
			byteArray[3] = 0x45;
			byteArray[4] = 0x31;
			byteArray[5] = 0x1b;	// Normal Char Set 
			byteArray[6] = 0x21;
			byteArray[7] = 0x00;
			byteArray[byteArray.Length - 2] = 0x1b;
			byteArray[byteArray.Length - 1] = 0x69;	// Cutter

			int iTotal = byteArray.Length;
			
			// Writes the same framed bytes to the terminal port one at a time with the same pacing
			// as the virtual-port path, and stops with false at the first write timeout.
			for(int i = 0; i < iTotal; ++i)
			{
				try
				{
					m_serialPort.Write(byteArray, i, 1);
					if(i % 3 == 0)
					{
						System.Threading.Thread.Sleep(1);
					}
                }
                catch (TimeoutException ex)
						{
                    Util.Output(ex.ToString());
                    return false;
					}
				}
			return true;
		}
		
		/// <summary>
		/// 시리얼 포트로 들어오는 이벤트를 처리해주는 부분.
		/// 전화번호를 처리해준다.
		/// </summary>
		public void RecvSerialEvent()
		{
			// Reads until ReadByte throws, which the 500 ms read timeout set by OpenSerial makes
			// happen, or until 1024 bytes arrive; fewer than 10 bytes are ignored.
			byte[] recvBytes = new byte[1024];
			int idx = 0;
			for(; idx < recvBytes.Length; ++idx)
			{
				try
				{
					recvBytes[idx] = (byte)m_serialPort.ReadByte();
				}
				catch
				{
					break;
				}
			}
			if(m_serialPort == null)
			{
				return;
			}
			if(m_serialPort.IsOpen == false)
			{
				return;
			}
			if(idx < 10)
			{
				return;
			}
			m_serialPort.DiscardInBuffer();		// 받은 데이터 버림
			
			string strPrintTxt = Encoding.Default.GetString(recvBytes);
			// The text is split on spaces. The token after the first "02" is read as a hex count,
			// and that many following tokens form the number, each converted as Util.atoi plus
			// 0x12. Example: tokens x 02 0A ... give iTelStart 3 and iTotal 10, so tokens 3 to 12
			// are converted, and a token "31" becomes 31 + 18 = 49, the character '1'. Without
			// "02" the count stays 0 and nothing is reported.
			string [] strPrintList = strPrintTxt.Split(' ');

			bool bIsStx = false;
			int iTelStart = 0;
			int iTotal = 0;
		
			foreach(string strPrint in strPrintList)
			{
				++iTelStart;
				if(strPrint == "02")
				{
					bIsStx = true;
				}
				else
				{
					if(bIsStx == true)
					{
						iTotal = Define.atoi(strPrint, 16);
						break;
					}
                }
            }

			string strTel = "";
			for(int i = iTelStart; i < iTotal + iTelStart; ++i)
			{
				try
				{
					// A count larger than the available tokens throws here, which shows the
					// failure message and stops.
					strTel += ((char)(Util.atoi(strPrintList[i]) + 0x12)).ToString();
				}
				catch (Exception ex)
				{
					Util.MessageBoxShow("전화번호를 읽어들이는데 실패하였습니다." + ex.ToString(), "Main Manager");
					return;
				}
			}
			if(strTel == "")
			{
				return;
			}
			FrmMain.FrmMainOrder.SetCustomerMainOrderTel(strTel);
		}


		/// <summary>
		/// QUICK 소켓으로 들어오는 패킷을 받는 이벤트 핸들러
		/// </summary>
		/// <param name="byPacket">패킷 버퍼, 헤더가 존재함.</param>
		public void RecvQuickPacket(byte[] byPacket)
		{
			m_quickPacketProcess.OnProcess(byPacket);
		}

		public void RecvOrderPacket(byte[] byPacket)
		{
			m_orderPacketProcess.OnProcess(byPacket);
		}

		/// <summary>
		/// Reports state 9 for the given order key to the order server.
		/// </summary>
		public void SendWebTransResult(int iKey)
		{
			// 상점 배달시대 서버로 접수완료 부분을 송신해준다.
			OrderServerPacketManager.SendTranstionResult(iKey, (byte)9);

			string strUrl = string.Format("?cod_key={0}&state={1}", iKey, (byte)9);
			byte[] byBuf = Encoding.Default.GetBytes(strUrl);
		}
		
		/// <summary>
		/// 배달 주문서 접수 팝업을 출력한다.
		/// </summary>
		public void ShowOrderPopup(int iUid, int iCodID)
		{
			// The main window is maximized and activated before the modeless popup opens, so the
			// popup appears over it.
			FrmMain.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			FrmMain.Show();
			FrmMain.Activate();
			frmOrderPopup popup = new frmOrderPopup(iUid, iCodID);
			popup.Show();
		}

		/// <summary>
		/// QUICK 소켓이 포트에 잘 연결되어있는지 검사
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		public void m_timerQuick_Tick(object sender, EventArgs e)
		{
			// IsAlive is cleared on every tick, even when the socket is down and no keep-alive is
			// sent.
			Instance.IsAlive	= 0;
			if(m_socketQuick == null || m_socketQuick.IsConnect() == false)
			{
				return;
			}
			QuickServerPacketManager.SendNoticeAlive(0, 0);
		}

		/// <summary>
		/// 주문서버 연결 유지 루틴.
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		public void m_timerOrder_Tick(object sender, EventArgs e)
		{
			if(m_socketOrder == null || m_socketOrder.IsConnect() == false)
			{
				return;
			}
			OrderServerPacketManager.SendNoticeAlive();
		}

		public void m_timerQuickOrderCount_Tick(object sender, EventArgs e)
		{
			if(m_socketQuick != null)
			{
				m_socketQuick.IsConnect();
			}
		}

		/// <summary>
		/// 대리점에서 대행비를 받아오는 루틴.
		/// </summary>
		/// <param name="iCost">콜비</param>
		/// <returns></returns>
		public ArrayList GetCostShop(int iCost)
		{
			// Splits a call fee into [rest, client pay], boxed ints in that order. With
			// SpCostCustomer 3000 and a fee of 5000: deduction gives pay 2000 and rest 3000 (a fee
			// under 3000 gives pay 0); acceptance gives pay 3000 and rest 2000 (a fee under 3000
			// gives pay the whole fee and rest 0); pickup keeps rest 5000 and pay 0; monthly moves
			// all 5000 to pay. Unknown types behave like pickup.
			ArrayList arrList = new ArrayList(2);

			int iRest		= iCost;
			int iClientPay	= 0;

			switch (Instance.SpCostType)
			{
				// 1:금차감, 2:콜비:접수형 3:월정액제 0:퀵기사
				case Define.nNumCostAbate:		// 금차감이면 금액에서 대행비를 뺀 것이 기사가 가지고 있는 금액
					if (iRest < Instance.SpCostCustomer)
					{
						iClientPay = 0;
					}
					else
					{
						iClientPay = iRest - Instance.SpCostCustomer;
					}

					iRest -= iClientPay;
					break;
				case Define.nNumCostAccept:	// 접수형이면 접수형 대행비가 기사의 매출로 잡힌다.
					if (iRest < Instance.SpCostCustomer)
					{
						iClientPay = iRest;
					}
					else
					{
						iClientPay = Instance.SpCostCustomer;
					}

					iRest -= iClientPay;
					break;
				case Define.nNumCostPickType:	// 픽업형(퀵기사) 기사가 받는 금액이 없음 
					iClientPay = 0;
					break;
				case Define.nNumCostMonthly:	// 월정액제라도 기사가 받는 금액이 없음.
					iClientPay = iRest;
					iRest = 0;
					break;
				default:
					iClientPay = 0;
					break;
			}
			arrList.Add(iRest);
			arrList.Add(iClientPay);
			return arrList;
		}
		
		/// <summary>
		/// Fetches one internet order by cod id from the web host in call.ini (server section,
		/// web_ip, defaulting to WEB_SERVER_IP) and stores it as a new local order. A reply with
		/// fewer than two keys is ignored without notice; any exception, a missing key included,
		/// shows the error and opens the internet-order screen.
		/// </summary>
		public void OrderInternet(string strCodID)
		{
            try
            {
                JsonTextParser parser = new JsonTextParser();

                System.Net.WebClient client = new System.Net.WebClient();
                // Trim drops the trailing CRLF so the header is added as a bare name: value pair.
                client.Headers.Add(HEADER.Trim());
                string strResult = Encoding.Default.GetString(client.UploadData("http://" + new INIFile("call.ini").IniReadValue("server", "web_ip", WEB_SERVER_IP) + "/", "POST", PostInternetOrderData(strCodID)));
                JsonObjectCollection obj = (JsonObjectCollection)parser.Parse(strResult);
                if (obj.Count < 2)
                {
                    return;
                }
                SOrderList orderList = new SOrderList();
                orderList.m_strCustomerTel = (string)obj["tel"].GetValue();
                orderList.m_strAddrMemo = (string)obj["addr1"].GetValue();
                orderList.m_strShopMemo = (string)obj["memo"].GetValue();
                orderList.m_strOrderMoney = (string)obj["price"].GetValue();
                orderList.m_strNumClientPayType = Util.ClientPayTypeToNumString((string)obj["kind"].GetValue());
                orderList.m_byPayType = (byte)Define.NumStringClientPayTypeToServerNum(orderList.m_strNumClientPayType);
                orderList.m_strCodID = strCodID;
                orderList.m_strOrderKind1 = "즉시";
                orderList.m_strHallorDelivery = "배달";
                orderList.m_strOrderKind3 = "인터넷";
                orderList.m_strRestMoney = orderList.m_strOrderMoney;
                orderList.m_strTableNo = "-1";
                orderList.m_strLocalState = "2";
                orderList.m_strSale = "0";
                orderList.m_strTotalSale = "0";
                orderList.m_strDiscountAmt = "0";
                orderList.m_bPay = 0;
                orderList.m_strTimeReserve = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                orderList.m_strAcceptDate = orderList.m_strTimeReserve;
                orderList.m_strCustomerName = "인터넷주문자";
                orderList.m_strPoint = "0";

                // The cod id doubles as local_uid, so the same order fetched twice carries the
                // same id.
                orderList.local_uid = Define.atoi(strCodID);
                /////////////////////////////////////////////////
                // 주문서 목록


                JsonArrayCollection arrMenu = (JsonArrayCollection)obj["menus"];

                orderList.m_strOrderPaper = "";
                // Each menu becomes "name count개 price원" plus a newline.
                for (int i = 0; i < arrMenu.Count; ++i)
                {
                    JsonObjectCollection menu = (JsonObjectCollection)arrMenu[i];
                    orderList.m_strOrderPaper += (string)menu["name"].GetValue() + " " + (string)menu["count"].GetValue() + "개 " + (string)menu["price"].GetValue() + "원\n";
                }

                /////////////////////////////////////////////////////////
                // 위도, 경도
                ArrayList arrLatLng = Util.AiConvertAddressToLatLngDaum(orderList.m_strAddrMemo, 1);
                // Only the first geocoded match is used; a null result places the order at 0,0,
                // while an empty list leaves the coordinates unset here.
                if (arrLatLng != null)
                {
                    foreach (SLatLngAddr latLng in arrLatLng)
                    {
                        orderList.m_dLat = latLng.m_dLat;
                        orderList.m_dLng = latLng.m_dLng;
                        break;
                    }
                }
                else
                {
                    orderList.m_dLat = 0;
                    orderList.m_dLng = 0;
                }
                OrderListTbl orderListTbl = new OrderListTbl();
                // A failed insert shows the failure message and opens the internet-order screen.
                if (orderListTbl.InsertOrderList(orderList) < 0)
                {
                    Util.MessageBoxShow("인터넷으로 주문이 들어온 데이터를 추가하지 못하였습니다.", "Main Manager");
                    FrmMain.DockingForm("인터넷 주문관리");
                }
                // The views are refreshed whether or not the insert succeeded.
                FrmMain.FrmMainCustomer.RefreshOrderList2();
                FrmMain.FrmMainOrder.RefreshOrderList(false, false);
                FrmMain.FrmOrderMain.RefreshWeb();
            }
            catch (Exception ex)
            {
                Util.MessageBoxShow("인터넷 주문의 데이터를 받아오지 못하였습니다.\n에러내용 : " + ex.ToString(), "Main Manager");
                FrmMain.DockingForm("인터넷 주문관리");
            }
        }
	}
}
