using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using User_Control;

namespace SelsaTo
{
	/// <summary>
	/// 배달 접수 화면 (QUICK 보기): 전화번호, 주소, 요청시간과 배달 주문 목록.
	/// </summary>
	public class FrmMainOrder : FrmSubList
	{
		private TextBoxPonNumber txtTel;
		private TextBoxEnter txtAddr;
		private TextBox txtAddr2;
		private Label lblWait;
		private Label lblLoading;
		private PrintDocument m_printDocument = new PrintDocument();
		private string m_strPrint = "";

		public FrmMainOrder()
			: base("배달 접수", M_STR_ORDER_COLUMN)
		{
			txtTel = new TextBoxPonNumber();
			AddControl("전화번호", txtTel, 120);
			txtAddr = new TextBoxEnter();
			AddControl("주소", txtAddr, 220);
			txtAddr2 = new TextBox();
			AddControl("상세주소", txtAddr2, 140);
			AddReqTime();
			lblWait = AddLabel("대기 0건");
			lblLoading = AddLabel("");
			m_printDocument.PrintPage += new PrintPageEventHandler(m_printDocument_PrintPage);
		}

		public void setLoadingText(string strText)
		{
			lblLoading.Text = strText;
		}

		public void SetWaitNumber(int nWaitCount)
		{
			lblWait.Text = "대기 " + nWaitCount.ToString() + "건";
		}

		public void RefreshOrderList(bool bReload, bool bDelete)
		{
			FillOrders(MainManager.Instance.OrderDeliveryApiList, MainManager.Instance.OrderDeliveryWait, MainManager.Instance.OrderDeliveryList);
		}

		/// <summary>
		/// 접수 취소가 서버에 알려진 주문을 가맹점취소로 표시한다.
		/// </summary>
		public void ProcessServerOrderCancel(string strBaeminOrderNo)
		{
			SOrderList order = new OrderListTbl().SelectBaeminOrder(strBaeminOrderNo);
			if (order != null)
			{
				order.m_strLocalState = Define.M_ORDER_SHOP_CANCEL_STATE;
			}
			RefreshOrderList(false, false);
		}

		public void SetCodeExtra()
		{
		}

		public void ShowJalririxAPI(int iLink, bool bShow)
		{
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
		/// 발신번호를 전화번호 칸에 (발신장치의 수신 스레드에서 불린다).
		/// </summary>
		public void SetCustomerMainOrderTel(string strTel, bool bPopup = true)
		{
			MainManager.Instance.FrmMain.RunOnUi(delegate
			{
				txtTel.Text = strTel;
				txtTel.TextVer();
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
				e.Graphics.DrawString(m_strPrint, font, Brushes.Black, e.MarginBounds.Location);
			}
		}

		public void InitControlAddr()
		{
			txtAddr.Text = "";
			txtAddr2.Text = "";
		}
	}
}
