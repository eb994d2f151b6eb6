/*
 * The delivery order screen. Inputs for phone, address, detail address, order paper, amount,
 * payment and request time build an SOrderList, and Util.CallDelivery registers it with
 * coordinates and addresses from FindAddr. The list below shows orders in the states of
 * M_STR_LIST_STATE, using columns read once from orderview.ini. The selected order feeds the
 * cancel, address, cost, card, driver message and receipt actions, and activating a row copies it
 * back into the inputs. Caller-ID and printer data arrive on other threads and go through RunOnUi
 * before any control is touched.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using SolraVik;
using User_Control;

namespace SelsaTo
{
	/// <summary>
	/// 배달 접수 화면 (QUICK 보기): 전화번호, 주소, 주문, 금액, 결제, 요청시간을 넣어 배달을 접수하고,
	/// 배달 주문 목록에서 고른 주문을 취소하거나 주소, 금액을 바꾼다.
	/// </summary>
	public class FrmMainOrder : FrmSubList
	{
		// 결제 콤보의 순서 (서버 결제방식 0 현금, 1 카드, 2 선불, 3 쿠폰) 에 맞춘 Util.CallDelivery 의 결제 상태
		private static readonly string[] M_STR_PAY_STATE = { Define.STR_PAY_STATE_SERVER_CASH_3, Define.STR_PAY_STATE_SERVER_CARD_1,
			Define.STR_PAY_STATE_SERVER_ADVANCE_5, Define.STR_PAY_STATE_SERVER_COUPON_6 };
		/// <summary>
		/// Only orders in these states are listed by RefreshOrderList.
		/// </summary>
		private static readonly string[] M_STR_LIST_STATE = { Define.M_ORDER_NO_ACCEPT_STATE, Define.M_ORDER_RESERVE_STATE,
			Define.M_ORDER_ACCEPT_STATE, Define.M_ORDER_ORDER_STATE, Define.M_ORDER_ALLOCATE_STATE, Define.M_ORDER_PICKUP_STATE,
			Define.M_ORDER_ARRIVING, Define.M_ORDER_COMPLETED, Define.M_ORDER_SHOP_CANCEL_STATE, Define.M_ORDER_DRIVER_CANCEL_STATE };

		private TextBoxPonNumber txtTel;
		private ComboBox cbxAddr;
		private TextBox txtAddr2;
		private TextBox txtPaper;
		private TextBoxNumber txtPrice;
		private ComboBox cbxPayType;
		private CheckBox chkReserve;
		private CheckBox chkWait;
		private Button btnWait;
		private Label lblLoading;
		private Label lblCodeExtra;
		private Label lblJalririx;
		/// <summary>
		/// The last list GetAddrOrderBy returned; the combo is refilled only when a different list
		/// comes back.
		/// </summary>
		private ArrayList m_arrAddr;
		/// <summary>
		/// For each visible column, its index into the OrderValues array; built on the first
		/// RefreshOrderList call.
		/// </summary>
		private ArrayList m_arrColumn;
		private PrintDocument m_printDocument = new PrintDocument();
		/// <summary>
		/// Text for the next printed page, set by PrintString and drawn by the PrintPage handler.
		/// </summary>
		private string m_strPrint = "";

		public FrmMainOrder()
			: base("배달 접수")
		{
			txtTel = new TextBoxPonNumber();
			AddControl("전화번호", txtTel, 120);
			cbxAddr = new ComboBox();
			cbxAddr.KeyPress += new KeyPressEventHandler(cbxAddr_KeyPress);
			AddControl("주소", cbxAddr, 220);
			txtAddr2 = new TextBox();
			AddControl("상세주소", txtAddr2, 140);
			txtPaper = new TextBox();
			AddControl("주문", txtPaper, 200);
			txtPrice = new TextBoxNumber();
			AddControl("금액", txtPrice, 80);
			cbxPayType = new ComboBox();
			cbxPayType.DropDownStyle = ComboBoxStyle.DropDownList;
			// The pay combo gets as many items as M_STR_PAY_STATE has, so btnRegist_Click can use
			// its SelectedIndex to index that array.
			for (int i = 0; i < M_STR_PAY_STATE.Length; i++)
			{
				cbxPayType.Items.Add(Define.ServerPayTypeToString(i));
			}
			cbxPayType.SelectedIndex = 0;
			AddControl("결제", cbxPayType, 70);
			AddReqTime();
			foreach (Button btn in new Button[] { btnTime1, btnTime2, btnTime3 })
			{
				// The quick time buttons also register the order, through btnTime_Click.
				btn.Click += new EventHandler(btnTime_Click);
			}
			chkReserve = AddCheckBox("예약");
			chkWait = AddCheckBox("대기");
			AddButton("배달접수", new EventHandler(btnRegist_Click));
			AddButton("배달취소", new EventHandler(btnCancelOrder_Click));
			AddButton("주소변경", new EventHandler(btnAddrUpdate_Click));
			AddButton("금액변경", new EventHandler(btnCostUpdate_Click));
			btnWait = AddButton("대기 0건", new EventHandler(btnWait_Click));
			lblLoading = AddLabel("");
			lblCodeExtra = AddLabel("");
			lblJalririx = AddLabel("");
			lvList.ItemActivate += new EventHandler(lvList_ItemActivate);
			AddButton("카드결제", new EventHandler(btnCard_Click));
			AddButton("기사 메시지", new EventHandler(btnDriverMsg_Click));
			AddButton("CSV 저장", new EventHandler(btnCsv_Click));
			AddButton("엑셀 저장", new EventHandler(btnExcel_Click));
			AddButton("영수증 출력", new EventHandler(btnPrint_Click));
			m_printDocument.PrintPage += new PrintPageEventHandler(m_printDocument_PrintPage);
		}

		private CheckBox AddCheckBox(string strText)
		{
			CheckBox chk = new CheckBox();
			chk.Text = strText;
			chk.AutoSize = true;
			pnlTop.Controls.Add(chk);
			return chk;
		}

		public void setLoadingText(string strText)
		{
			lblLoading.Text = strText;
		}

		public void SetWaitNumber(int nWaitCount)
		{
			btnWait.Text = "대기 " + nWaitCount.ToString() + "건";
		}

		/// <summary>
		/// 배달 목록 (배달과 배달대기, OrderListTbl) 을 주문 보기 설정 (OrderViewSettingTbl) 의 열로 다시 그린다.
		/// bDelete 는 고른 대기 주문이 접수되어 지워졌을 때: 입력칸을 비운다.
		/// </summary>
		public void RefreshOrderList(bool bReload, bool bDelete)
		{
			if (m_arrColumn == null)
			{
				m_arrColumn = new ArrayList();
				foreach (SOrderViewSetting setting in new OrderViewSettingTbl().SelectOrderViewListRead("orderview.ini"))
				{
					// Only settings not marked "0" become columns, in the order the file lists
					// them, and m_strColNum picks the value. For example, column numbers 2, 1 and
					// 17 give accept time, address and order money.
					if (setting.m_strIsShow != "0")
					{
						lvList.Columns.Add(setting.m_strColName, Define.atoi(setting.m_strWidth));
						m_arrColumn.Add(Define.atoi(setting.m_strColNum));
					}
				}
			}
			if (bDelete)
			{
				InitControl();
			}

			// The selection is remembered by m_uid and restored on the matching row once the list
			// is rebuilt.
			SOrderList orderSelect = lvList.SelectedItems.Count > 0 ? (SOrderList)lvList.SelectedItems[0].Tag : null;
			SetOrderFont();
			lvList.BeginUpdate();
			lvList.Items.Clear();
			foreach (SOrderList order in new OrderListTbl().SelectListOrder(M_STR_LIST_STATE, "", true))
			{
				string[] arrValue = OrderValues(order);
				ListViewItem item = new ListViewItem(arrValue[(int)m_arrColumn[0]]);
				for (int i = 1; i < m_arrColumn.Count; i++)
				{
					item.SubItems.Add(arrValue[(int)m_arrColumn[i]]);
				}
				item.Tag = order;
				lvList.Items.Add(item).Selected = orderSelect != null && orderSelect.m_uid == order.m_uid;
			}
			lvList.EndUpdate();
		}

		/// <summary>
		/// 주문 한 건의 값, OrderViewSettingTbl 의 열 순서로.
		/// </summary>
		private static string[] OrderValues(SOrderList order)
		{
			// Whole minutes since acceptance; the int cast drops the fraction.
			int iElapsed = (int)(DateTime.Now - Util.DateTimeParse(order.m_strAcceptDate)).TotalMinutes;
			// 시간 보기 차감 (1): 요청시간까지 남은 분
			if (MainManager.Instance.AdminConfig.m_strTimeView == "1")
			{
				// For example, a 40-minute request accepted 25 minutes ago shows 15; past the
				// request time the value goes negative.
				iElapsed = order.m_byReqTime - iElapsed;
			}
			// Slots 3 and 19 are always empty strings, and the positions here are what m_strColNum
			// refers to.
			return new string[] {
				order.m_uid.ToString(),
				order.m_strAddrMemo,
				TimeText(order.m_strAcceptDate),
				"",
				Define.ConvertStateToText(order.m_strLocalState, order.m_strAcceptName),
				order.m_strDriveId,
				Define.SetTelText(order.m_strDriverTel),
				Define.SetTelText(order.m_strCustomerTel),
				Define.setComma(order.m_iCostShop.ToString()),
				Define.setComma(order.m_iCostCustomer.ToString()),
				Define.setComma(order.m_iCostExtra.ToString()),
				order.m_strLocalState,
				order.m_strAcceptDate,
				order.m_byReqTime.ToString() + "분",
				iElapsed.ToString() + "분",
				Define.ServerPayTypeToString(order.m_byPayType),
				Define.NumPayStateToString(Define.atoi(order.m_strPayState)),
				Define.setComma(order.m_strOrderMoney),
				Define.setComma(order.m_strRestMoney),
				"",
				order.m_strCardAuthNum,
				TimeText(order.m_strTimeCompleted) };
		}

		/// <summary>
		/// "yyyy-MM-dd HH:mm:ss" 의 시:분
		/// </summary>
		private static string TimeText(string strDate)
		{
			// Characters 11 to 15 are HH:mm; a string shorter than 16 characters comes back
			// unchanged.
			return strDate.Length >= 16 ? strDate.Substring(11, 5) : strDate;
		}

		/// <summary>
		/// 접수 취소가 서버에 알려진 주문을 가맹점취소로 표시한다.
		/// </summary>
		public void ProcessServerOrderCancel(string strBaeminOrderNo)
		{
			// If no order has that number, only the list is redrawn.
			SOrderList order = new OrderListTbl().SelectBaeminOrder(strBaeminOrderNo);
			if (order != null)
			{
				order.m_strLocalState = Define.M_ORDER_SHOP_CANCEL_STATE;
			}
			RefreshOrderList(false, false);
		}

		/// <summary>
		/// 대리점의 할증 코드 (MainManager.CodeExtra, 0 이면 없음).
		/// </summary>
		public void SetCodeExtra()
		{
			lblCodeExtra.Text = MainManager.Instance.CodeExtra != 0 ? "할증 코드 " + MainManager.Instance.CodeExtra.ToString() : "";
		}

		/// <summary>
		/// 대리점 배차 연동 (JalririxLink): 연동이면 보이고, 아니면 bShow 일 때만 "연동 안 함" 으로 보인다.
		/// </summary>
		public void ShowJalririxAPI(int iLink, bool bShow)
		{
			lblJalririx.Text = iLink != 0 ? "대리점 배차 연동" : "대리점 배차 연동 안 함";
			lblJalririx.Visible = iLink != 0 || bShow;
		}

		public void SetCbxReqTime()
		{
			Define.InitReqTime(cbxReqTime);
		}

		public void SetBtnTime()
		{
			Define.InitBtnTime(btnTime1, btnTime2, btnTime3);
		}

		/// <summary>
		/// 발신번호를 전화번호 칸에, 고객 목록에 있는 번호면 그 주소도 (발신장치의 수신 스레드에서 불린다).
		/// bPopup 이면 발신번호 알림창을 화면 오른쪽 아래에 쌓아 띄운다.
		/// </summary>
		public void SetCustomerMainOrderTel(string strTel, bool bPopup = true)
		{
			MainManager.Instance.FrmMain.RunOnUi(delegate
			{
				SCustomer customer = null;
				// A null CustomerList is treated as empty. Stored numbers lose their dashes before
				// comparing, so strTel must come without dashes; the first customer matching on
				// tel or phone wins.
				foreach (SCustomer item in MainManager.Instance.CustomerList ?? new ArrayList())
				{
					if (item.m_strTel.Replace("-", "") == strTel || item.m_strPhone.Replace("-", "") == strTel)
					{
						customer = item;
						break;
					}
				}
				txtTel.Text = strTel;
				txtTel.TextVer();
				// Only the part before the first comma of the stored address goes into the address
				// box.
				cbxAddr.Text = customer != null ? customer.m_strAddrBuildingRoad.Split(',')[0] : "";
				txtAddr2.Text = customer != null ? customer.m_strAddrExtra : "";
				if (bPopup)
				{
					frmMsgBox popup = new frmMsgBox(Define.SetTelText(strTel) + "\n" + (customer != null ? cbxAddr.Text + " " + txtAddr2.Text : "새 고객"), "발신번호");
					Rectangle rcScreen = Screen.PrimaryScreen.WorkingArea;
					popup.TopMost = true;
					popup.StartPosition = FormStartPosition.Manual;
					// Each open popup takes one slot upward: with two already open, the new one
					// sits three popup heights above the bottom of the working area. The count
					// goes back down through CidCountMinus when a popup closes.
					popup.Location = new Point(rcScreen.Right - popup.Width, rcScreen.Bottom - popup.Height * (MainManager.Instance.CidPopupCount + 1));
					MainManager.Instance.CidPopupCount++;
					popup.FormClosed += delegate { MainManager.Instance.CidCountMinus(); };
					popup.Show();
				}
			});
		}

		/// <summary>
		/// 프린터 포트가 없을 때 받은 영수증을 윈도우 프린터로 (가상 포트의 수신 스레드에서 불린다).
		/// </summary>
		public void PrintString(string strPrintable, byte[] byPrint)
		{
			MainManager.Instance.FrmMain.RunOnUi(delegate
			{
				m_strPrint = strPrintable;
				try
				{
					// A print failure is written with Util.Output and is not shown to the user.
					m_printDocument.Print();
				}
				catch (Exception ex)
				{
					Util.Output(ex.ToString());
				}
			});
		}

		private void m_printDocument_PrintPage(object sender, PrintPageEventArgs e)
		{
			using (Font font = new Font(FontFamily.GenericMonospace, 9f))
			{
				// Everything is drawn on one page from the top-left margin corner in a 9-point
				// monospaced font; HasMorePages is never set.
				e.Graphics.DrawString(m_strPrint, font, Brushes.Black, e.MarginBounds.Location);
			}
		}

		private void btnCard_Click(object sender, EventArgs e)
		{
			SOrderList order = SelectedOrder();
			if (order != null)
			{
				new frmCardPayment(order).ShowDialog(this);
			}
		}

		private void btnDriverMsg_Click(object sender, EventArgs e)
		{
			SOrderList order = SelectedOrder();
			if (order != null)
			{
				new frmDriverMsg(order).Show(this);
			}
		}

		/// <summary>
		/// 고른 주문의 영수증을 단말기 (R800, T100: SendTrans) 나 프린터 (ESC/POS: SendPrintMsgReal) 로,
		/// 프린터 포트가 없으면 윈도우 프린터로.
		/// </summary>
		private void btnPrint_Click(object sender, EventArgs e)
		{
			SOrderList order = SelectedOrder();
			if (order == null)
			{
				return;
			}
			string strMsg = "배달 주문서  " + order.m_strAcceptDate + "\n전화번호: " + Define.SetTelText(order.m_strCustomerTel)
				+ "\n주소: " + order.m_strAddrMemo + "\n주문: " + order.m_strOrderPaper + "\n요청: " + order.m_strShopMemo
				+ "\n결제: " + Define.ServerPayTypeToString(order.m_byPayType) + "\n합계: " + Define.setComma(order.m_strOrderMoney) + "원\n";
			MainManager manager = MainManager.Instance;
			SAdminConfig config = manager.AdminConfig;
			// The serial port is used only when one is configured. IsSerial is checked before
			// OpenSerial, so an open port is not reopened, and a failed open shows the port
			// message and sends nothing.
			if (MainManager.IsSerialComport() == false)
			{
				PrintString(strMsg, null);
			}
			else if (manager.IsSerial() == false && manager.OpenSerial(config.m_strSerialPort, config.m_strSerialKind, config.m_strBaudRate) == false)
			{
				frmMain.ShowPortMessage(config.m_strSerialPort);
			}
			else if (config.m_strSerialKind == "R800" || config.m_strSerialKind == "T100")
			{
				manager.SendTrans(strMsg);
			}
			else
			{
				manager.SendPrintMsgReal(strMsg);
			}
		}

		private void btnCsv_Click(object sender, EventArgs e)
		{
			Util.ListViewToCSV(lvList);
		}

		private void btnExcel_Click(object sender, EventArgs e)
		{
			Util.ListViewToExcel(lvList);
		}

		public void InitControlAddr()
		{
			cbxAddr.Text = "";
			txtAddr2.Text = "";
		}

		private void InitControl()
		{
			txtTel.Text = "";
			InitControlAddr();
			txtPaper.Text = "";
			txtPrice.Text = "";
			chkReserve.Checked = false;
			chkWait.Checked = false;
			MainManager.Instance.SelectedID = 0;
			MainManager.Instance.SelectedState = 0;
		}

		/// <summary>
		/// 주소 자동완성: 입력한 글자로 시작하는 동 (동별 요금 목록, MainManager.GetAddrOrderBy) 을 채운다.
		/// </summary>
		private void cbxAddr_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!char.IsControl(e.KeyChar))
			{
				// KeyPress fires before the character is inserted, so the prefix is the text
				// before the caret plus the typed key. For example, typing a third letter after
				// two gives a three-letter prefix.
				ArrayList arrAddr = MainManager.Instance.GetAddrOrderBy(cbxAddr.Text.Substring(0, cbxAddr.SelectionStart) + e.KeyChar);
				// Compared by reference: getting the same list object back means no refill.
				if (arrAddr != m_arrAddr)
				{
					m_arrAddr = arrAddr;
					// Text and caret are saved and put back around the refill of Items.
					string strText = cbxAddr.Text;
					int iStart = cbxAddr.SelectionStart;
					cbxAddr.Items.Clear();
					foreach (SShopCostList cost in arrAddr)
					{
						cbxAddr.Items.Add(cost.m_strDong);
					}
					cbxAddr.Text = strText;
					cbxAddr.SelectionStart = iStart;
				}
			}
			// Runs for every key, control keys included.
			Define.AutoComplete(cbxAddr, e);
		}

		/// <summary>
		/// 주소칸의 주소를 찾아 그 위치를 주문의 좌표로 하고, 찾은 지번, 도로명 주소를 strBuilding, strRoad 에
		/// (찾지 못하면 입력한 주소 그대로).
		/// </summary>
		private void FindAddr(SOrderList order, ref string strBuilding, ref string strRoad)
		{
			string strErrMsg = "";
			// Without a match both outputs stay as the trimmed input, and the order's coordinates
			// are left as they were.
			strBuilding = cbxAddr.Text.Trim();
			strRoad = strBuilding;
			ArrayList arrLatLng = Util.ConvertAddressToLatLngDaum(MainManager.Instance.Sido, strBuilding, ref strErrMsg);
			if (arrLatLng != null)
			{
				// Only the first match is used; an empty road address leaves strRoad as the input
				// text.
				SLatLngAddr latLng = (SLatLngAddr)arrLatLng[0];
				order.m_dLat = latLng.m_dLat;
				order.m_dLng = latLng.m_dLng;
				strBuilding = latLng.m_strAddr;
				if (latLng.m_strAddrRoad != "")
				{
					strRoad = latLng.m_strAddrRoad;
				}
			}
		}

		/// <summary>
		/// 입력한 주문을 배달대행에 접수한다 (대기면 대기 주문으로).
		/// </summary>
		private void btnRegist_Click(object sender, EventArgs e)
		{
			SOrderList order = new SOrderList();
			order.m_strCustomerTel = txtTel.Text;
			// Stored as address/detail; lvList_ItemActivate splits it back at the first slash.
			order.m_strAddrMemo = cbxAddr.Text.Trim() + "/" + txtAddr2.Text.Trim();
			order.m_strOrderPaper = txtPaper.Text;
			order.m_strOrderMoney = Define.atoi(txtPrice.Text).ToString();
			order.m_strRestMoney = order.m_strOrderMoney;
			order.m_strPayState = M_STR_PAY_STATE[cbxPayType.SelectedIndex];
			// The cast to byte keeps 0 to 255 minutes unchanged; larger values wrap around, so 300
			// becomes 44.
			order.m_byReqTime = (byte)Define.atoi(cbxReqTime.Text);
			order.m_strLocalState = chkReserve.Checked ? Define.M_ORDER_RESERVE_STATE : Define.M_ORDER_ACCEPT_STATE;
			order.m_strServerState = "-1";
			order.m_strAcceptDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			// 로컬 번호: 목록의 어느 주문도 갖지 않은 번호
			OrderListTbl orderListTbl = new OrderListTbl();
			// Starts one above the highest uid and steps up until IsExist reports no order with
			// that number.
			for (order.local_uid = orderListTbl.SelectMaxUID() + 1; orderListTbl.IsExist(order.local_uid.ToString()) > 0; order.local_uid++)
			{
			}

			string strBuilding = "";
			string strRoad = "";
			FindAddr(order, ref strBuilding, ref strRoad);
			// The inputs are cleared only when CallDelivery returns true, so a failed call keeps
			// them for another try.
			if (Util.CallDelivery(order, chkWait.Checked, strBuilding, strRoad, false))
			{
				InitControl();
			}
		}

		/// <summary>
		/// 빠른 요청시간 버튼: 그 시간으로 접수한다.
		/// </summary>
		private void btnTime_Click(object sender, EventArgs e)
		{
			// The button text is read as a number and looked up in the request time combo. If the
			// number is not there, FindStringExact gives -1 and the selection is cleared before
			// registering.
			cbxReqTime.SelectedIndex = cbxReqTime.FindStringExact(Define.atoi(((Button)sender).Text).ToString());
			btnRegist_Click(sender, e);
		}

		private void btnCancelOrder_Click(object sender, EventArgs e)
		{
			SOrderList order = SelectedOrder();
			if (order != null && Util.MessageBoxShow(order.m_strAddrMemo + "\n주문을 취소하시겠습니까?", "배달 취소", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				QuickServerPacketManager.SendCancelOrderList(order.m_uid);
			}
		}

		/// <summary>
		/// 고른 주문의 주소 (와 전화번호, 주문, 금액, 결제) 를 입력칸의 것으로 바꾸고 요금을 다시 매긴다.
		/// </summary>
		private void btnAddrUpdate_Click(object sender, EventArgs e)
		{
			SOrderList order = SelectedOrder();
			if (order == null)
			{
				return;
			}
			string strBuilding = "";
			string strRoad = "";
			FindAddr(order, ref strBuilding, ref strRoad);
			// m_strAddr1 and the coordinates from FindAddr are both set before SetOrderCost runs
			// on the order.
			order.m_strAddr1 = cbxAddr.Text.Trim();
			QuickServerPacketManager.SetOrderCost(order);
			// The address goes as building,road/detail, and the pay type is converted from the
			// combo index by NumServerPayTypeToClientNumString. Phone and order paper come from
			// the inputs, and the rest comes from the order.
			QuickServerPacketManager.SendOrderAddrUpdate(order.m_uid, Define.atoi(txtPrice.Text),
				Define.atoi(Define.NumServerPayTypeToClientNumString(cbxPayType.SelectedIndex)), Define.atoi(order.m_strPayState), order.m_iCostShop,
				strBuilding + "," + strRoad + "/" + txtAddr2.Text.Trim(), order.m_strShopMemo, order.m_dLat.ToString(), order.m_dLng.ToString(),
				txtTel.Text, order.m_strCodeCoupon, txtPaper.Text, order.m_iCostExtra);
		}

		private void btnCostUpdate_Click(object sender, EventArgs e)
		{
			SOrderList order = SelectedOrder();
			if (order != null)
			{
				// The combo index is sent as it is, together with the amount from the input and
				// the order's own pay state.
				QuickServerPacketManager.SendOrderCostPaymentUpdate(order.m_uid, Define.atoi(txtPrice.Text), cbxPayType.SelectedIndex, Define.atoi(order.m_strPayState));
			}
		}

		/// <summary>
		/// 고른 주문을 입력칸에 (대기 주문이면 접수하면 그 주문이 배달로 접수된다).
		/// </summary>
		private void lvList_ItemActivate(object sender, EventArgs e)
		{
			SOrderList order = SelectedOrder();
			// Everything after the first slash is the detail address, so further slashes survive:
			// A,B/101/2 puts A in the address box and 101/2 in the detail.
			string[] arrAddr = order.m_strAddrMemo.Split('/');
			txtTel.Text = order.m_strCustomerTel;
			txtTel.TextVer();
			cbxAddr.Text = arrAddr[0].Split(',')[0];
			txtAddr2.Text = arrAddr.Length > 1 ? order.m_strAddrMemo.Substring(arrAddr[0].Length + 1) : "";
			txtPaper.Text = order.m_strOrderPaper;
			txtPrice.Text = order.m_strOrderMoney;
			txtPrice.TextVer();
			// A pay type beyond the combo's items falls back to the first item.
			cbxPayType.SelectedIndex = order.m_byPayType < cbxPayType.Items.Count ? order.m_byPayType : 0;
			// SelectedID and SelectedState remember the loaded order until InitControl sets them
			// back to 0.
			MainManager.Instance.SelectedID = order.local_uid;
			MainManager.Instance.SelectedState = Define.atoi(order.m_strLocalState);
		}

		/// <summary>
		/// 대기 주문 확인: 접수 전의 앱 주문 (상태 1, 3) 의 접수창을 띄우고, 확인을 기다리는 홀 주문을 확인한다.
		/// </summary>
		private void btnWait_Click(object sender, EventArgs e)
		{
			foreach (SOrderList order in MainManager.Instance.OrderDeliveryApiList)
			{
				// Only the first API order in state 1 or 3 gets its window, and OrderConfirm runs
				// every time.
				if (order.m_strLocalState == "1" || order.m_strLocalState == "3")
				{
					Util.OrderApi(true, order, true);
					break;
				}
			}
			Util.OrderConfirm();
		}
	}
}
