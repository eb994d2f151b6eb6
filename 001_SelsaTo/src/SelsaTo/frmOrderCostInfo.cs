/*
 * Shows an order's address and the shop delivery cost computed by SetOrderCost. Enter in the
 * address box looks the location up again and recomputes the cost, overwriting any cost typed so
 * far. The order object is changed directly, so a lookup done with Enter stays in it even if the
 * dialog is cancelled. OK copies both address fields and the typed cost into it.
 */
using System;
using System.Windows.Forms;
using User_Control;

namespace SelsaTo
{
	/// <summary>
	/// 접수 전 주소와 배달요금 확인. 가게의 요금 형태로 요금을 매겨 보여주고, 주소칸의 Enter 로
	/// 위치를 다시 찾아 다시 매긴다. 확인하면 주소와 (고친) 요금을 주문에 넣는다. iMode 2 는 대기 주문.
	/// </summary>
	public class frmOrderCostInfo : FormMessage
	{
		private SOrderList m_order;
		private TextBoxEnter txtAddr1;
		private TextBox txtAddr2;
		private TextBoxNumber txtCost;

		public frmOrderCostInfo(SOrderList order, int iMode)
			: base(iMode == 2 ? "대기 주문 요금 확인" : "주문 요금 확인", "", 0)
		{
			m_order = order;
			QuickServerPacketManager.SetOrderCost(m_order);
			txtAddr1 = new TextBoxEnter();
			txtAddr1.Text = order.m_strAddr1;
			txtAddr1.TextBoxEnter_EnterDown += new MyKeyDownHandler(txtAddr1_EnterDown);
			txtAddr2 = new TextBox();
			txtAddr2.Text = order.m_strAddr2;
			txtCost = new TextBoxNumber();
			txtCost.Text = order.m_iCostShop.ToString();
			AddRow("주소", txtAddr1);
			AddRow("상세주소", txtAddr2);
			AddRow("배달요금", txtCost);
			btnOK.Click += new EventHandler(btnOK_Click);
			// Without an accept button, Enter in the address box reaches the lookup instead of
			// closing the dialog.
			this.AcceptButton = null;
			AddCancelButton();
			SetInfo();
		}

		private void SetInfo()
		{
			// A latitude or longitude below 1, such as 0, is shown as not found. Otherwise both
			// are shown with six decimals.
			setLabel(FormOrderConfirm.OrderText(m_order) + "\n위치: "
				+ (m_order.m_dLat < 1 || m_order.m_dLng < 1 ? "찾지 못함" : m_order.m_dLat.ToString("0.000000") + ", " + m_order.m_dLng.ToString("0.000000"))
				+ "\n거리: " + Define.setComma(m_order.m_iDist.ToString()) + "m");
		}

		private void txtAddr1_EnterDown(object sender, KeyEventArgs e)
		{
			// Suppressing the key stops the Enter from reaching the text box itself.
			e.SuppressKeyPress = true;
			frmMsgInput.FindLatLng(m_order, txtAddr1.Text);
			m_order.m_strAddr1 = txtAddr1.Text;
			QuickServerPacketManager.SetOrderCost(m_order);
			txtCost.Text = m_order.m_iCostShop.ToString();
			SetInfo();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			m_order.m_strAddr1 = txtAddr1.Text;
			m_order.m_strAddr2 = txtAddr2.Text;
			m_order.m_iCostShop = Define.atoi(txtCost.Text);
		}
	}
}
