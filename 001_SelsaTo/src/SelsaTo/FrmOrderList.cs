using System;

namespace SelsaTo
{
	/// <summary>
	/// 고객 관리 화면의 주문 목록 (배달과 홀).
	/// </summary>
	public class FrmOrderList : FrmSubList
	{
		public FrmOrderList()
			: base("주문 목록", M_STR_ORDER_COLUMN)
		{
		}

		public void CallRefreshOrderList2()
		{
			FillOrders(MainManager.Instance.OrderDeliveryList, MainManager.Instance.OrderHallTableList);
		}
	}
}
