/*
 * Lists internet delivery orders: it keeps only those in the shared delivery list whose
 * m_strOrderKind3 is "인터넷" and draws them with the base order columns.
 */
using System;
using System.Collections;

namespace SelsaTo
{
	/// <summary>
	/// 인터넷 주문관리: 인터넷으로 들어온 배달 주문.
	/// </summary>
	public class FrmOrderMain : FrmSubList
	{
		public FrmOrderMain()
			: base("인터넷 주문관리", M_STR_ORDER_COLUMN)
		{
		}

		public void RefreshWeb()
		{
			ArrayList arrOrder = new ArrayList();
			foreach (SOrderList order in MainManager.Instance.OrderDeliveryList)
			{
				if (order.m_strOrderKind3 == "인터넷")
				{
					arrOrder.Add(order);
				}
			}
			FillOrders(arrOrder);
		}
	}
}
