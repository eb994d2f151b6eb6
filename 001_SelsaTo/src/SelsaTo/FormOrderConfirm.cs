using System;
using System.Windows.Forms;

namespace SelsaTo
{
	/// <summary>
	/// 앱 주문, 홀 주문 확인창. 모달로 열면 접수/취소를 돌려주고, 모달이 아닌 창은
	/// Util._formOrderConfirm 으로 하나만 띄운다 (앱 주문: 접수는 앱에 알리고 배달로 등록, 취소는 거절).
	/// </summary>
	public class FormOrderConfirm : FormMessage
	{
		public bool bActivated = false;
		private SOrderList m_order;

		public FormOrderConfirm()
			: base("주문 확인", "", 0)
		{
			btnOK.Text = "접수";
			btnOK.Click += new EventHandler(btnOK_Click);
			AddCancelButton();
			btnCancel.Click += new EventHandler(btnCancel_Click);
			this.TopMost = true;
		}

		public FormOrderConfirm(SOrderList order)
			: this()
		{
			SetOrder(order);
		}

		public void SetOrder(SOrderList order)
		{
			m_order = order;
			setLabel(OrderText(order));
		}

		/// <summary>
		/// 창이 떠 있는 동안 새 주문이 들어왔을 때.
		/// </summary>
		public void NewOrder(SOrderList order)
		{
			this.Text = "주문 확인 - 새 주문 (" + order.m_strAcceptName + ")";
		}

		/// <summary>
		/// 주문 한 건을 여러 줄의 글로 (주문 확인창, 반송창이 함께 쓴다).
		/// </summary>
		public static string OrderText(SOrderList order)
		{
			return "[" + order.m_strAcceptName + "] " + order.m_strCustomerName + " " + Define.SetTelText(order.m_strCustomerTel)
				+ "\n주소: " + order.m_strAddrMemo
				+ "\n금액: " + Define.setComma(order.m_strOrderMoney) + "원"
				+ "\n주문: " + order.m_strOrderPaper
				+ "\n메모: " + order.m_strShopMemo;
		}

		/// <summary>
		/// 앱 주문 접수: 요청시간과 함께 앱에 접수를 알리고 배달로 등록한다 (서버의 답에 목록을 다시 받는다).
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			if (this.Modal)
				return;
			QuickServerPacketManager.SendOrderListApi("accept", m_order.m_strCustomerTel, m_order.m_uid,
				MainManager.Instance.ShopOrderReqTime + MainManager.Instance.AgencyOrderDelayTime);
			QuickServerPacketManager.SendOrderApi(m_order);
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			if (this.Modal)
				return;
			QuickServerPacketManager.SendOrderListApi("reject", m_order.m_strCustomerTel, m_order.m_uid, 0);
			Util.jsonShopOrderApiList("");
			MainManager.Instance.FrmMain.FrmMainOrder.RefreshOrderList(false, false);
		}

		protected override void OnShown(EventArgs e)
		{
			bActivated = true;
			base.OnShown(e);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			bActivated = false;
			if (Util._formOrderConfirm == this)
				Util._formOrderConfirm = null;
			base.OnFormClosed(e);
		}
	}
}
