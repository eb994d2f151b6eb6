using System;
using System.Windows.Forms;

namespace SelsaTo
{
	/// <summary>
	/// 주문의 카드 결제와 결제 취소. 결제는 카드 결제 서버(limit_card)가 승인(1)해야 주문에 결제로 남고,
	/// 승인 내역은 Quick 서버에 보낸다 (cardauth.ini 에 남아 다시 보낼 수 있다). 취소는 결제대행사에 한다.
	/// </summary>
	public class frmCardPayment : frmInput
	{
		private const string M_STR_DOUBLE_MIN = "10";

		private SOrderList m_order;

		public frmCardPayment(SOrderList order)
			: base("카드 결제", Define.SetTelText(order.m_strCustomerTel) + " " + order.m_strAddrMemo, "금액", "카드번호", "유효(YYMM)", "메모")
		{
			m_order = order;
			SetValue(0, Define.atoi(order.m_strOrderMoney).ToString());
			SetValue(3, order.m_strCustomerTel);
			btnOK.Text = "결제";
			btnCancel.Text = "닫기";
			AddButton("결제 취소", new EventHandler(btnPayCancel_Click));
		}

		/// <summary>
		/// 같은 카드(끝 네 자리)로 같은 금액을 방금 결제했으면 묻고, 카드 결제 서버의 승인을 받는다.
		/// </summary>
		protected override bool CheckInput()
		{
			int iAmount = Define.atoi(GetValue(0));
			string strCardNo = GetValue(1).Replace("-", "");
			string strFour = strCardNo.Length > 4 ? strCardNo.Substring(strCardNo.Length - 4) : strCardNo;

			if (Util.jsonShopCFour("chk", strFour, M_STR_DOUBLE_MIN, iAmount.ToString()) > 0
				&& Util.MessageBoxShow(M_STR_DOUBLE_MIN + "분 안에 같은 카드로 같은 금액을 결제하였습니다.\n다시 결제하시겠습니까?", "카드 결제", MessageBoxButtons.YesNo) != DialogResult.Yes)
			{
				return false;
			}
			if (Util.PrePayment(iAmount, strCardNo, GetValue(2), GetValue(3)) != 1)
			{
				Util.MessageBoxShow("카드 결제가 승인되지 않았습니다.", "카드 결제");
				return false;
			}

			SCardPayment card = new SCardPayment();
			card.command = 2;
			card.rep_code = "0000";
			card.iAmount = iAmount;
			card.card_no = strFour;
			card.goods_name = GetValue(3);
			card.authdate = DateTime.Now.ToString("yyyyMMddHHmmss");
			QuickServerPacketManager.SendShopCardPayment(card);
			QuickServerPacketManager.SendOrderCostPaymentUpdate(m_order.m_uid, iAmount, 1, 1);
			return true;
		}

		/// <summary>
		/// 주문의 카드 승인번호로 결제대행사에 취소를 한다. 취소되면 (command 8) 서버에 알리고 주문을 미결제로.
		/// </summary>
		private void btnPayCancel_Click(object sender, EventArgs e)
		{
			SCardPayment card = new SCardPayment();
			card.tid = m_order.m_strCardAuthNum;
			card.authdate = m_order.m_strCardAuthDate;
			card.iAmount = Define.atoi(GetValue(0));
			card = Util.payment_cancel(card);
			if (card.command != 8)
			{
				Util.MessageBoxShow("카드 결제를 취소하지 못하였습니다. (" + card.rep_code + ")", "카드 결제");
				return;
			}
			QuickServerPacketManager.SendShopCardPayment(card);
			QuickServerPacketManager.SendOrderCostPaymentUpdate(m_order.m_uid, card.iAmount, 1, 0);
			this.DialogResult = DialogResult.OK;
		}
	}
}
