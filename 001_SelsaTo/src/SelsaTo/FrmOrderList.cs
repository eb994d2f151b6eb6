using System;
using System.Collections;

namespace SelsaTo
{
	/// <summary>
	/// 고객 관리 화면의 주문 목록 (배달과 홀). 고객을 고르면 그 고객의 주문만.
	/// </summary>
	public class FrmOrderList : FrmSubList
	{
		public string m_strCustomerTel = "";

		public FrmOrderList()
			: base("주문 목록", M_STR_ORDER_COLUMN)
		{
		}

		public void CallRefreshOrderList2()
		{
			ArrayList arrOrder = new ArrayList();
			foreach (ArrayList list in new ArrayList[] { MainManager.Instance.OrderDeliveryList, MainManager.Instance.OrderHallTableList })
			{
				foreach (SOrderList order in list)
				{
					if (m_strCustomerTel == "" || order.m_strCustomerTel.Replace("-", "") == m_strCustomerTel.Replace("-", ""))
						arrOrder.Add(order);
				}
			}
			FillOrders(arrOrder);
		}
	}
}
