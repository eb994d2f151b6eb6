using System;
using System.Windows.Forms;

namespace SelsaTo
{
	/// <summary>
	/// 앱 주문, 홀 주문 확인창. 모달로 열면 접수/취소를 돌려주고, 모달이 아닌 창은
	/// Util._formOrderConfirm 으로 하나만 띄운다.
	/// </summary>
	public class FormOrderConfirm : FormMessage
	{
		public bool bActivated = false;
		private SOrderList m_order;

		public FormOrderConfirm()
			: base("주문 확인", "", 0)
		{
			btnOK.Text = "접수";
			AddCancelButton();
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
