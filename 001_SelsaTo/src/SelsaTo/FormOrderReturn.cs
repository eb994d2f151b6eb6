using System;

namespace SelsaTo
{
	/// <summary>
	/// 아직 접수되지 않은 (상태 0) 주문앱/와따 주문을 보여준다.
	/// </summary>
	public class FormOrderReturn : FormMessage
	{
		public FormOrderReturn(SOrderList order)
			: base("앱 주문 반송", FormOrderConfirm.OrderText(order), 0)
		{
			this.TopMost = true;
		}
	}
}
