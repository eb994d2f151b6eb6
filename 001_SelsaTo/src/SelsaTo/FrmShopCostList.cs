/*
 * Shows the per-dong delivery cost table from SShopCostList items handed in by the caller, with
 * each cost comma-formatted.
 */
using System;
using System.Collections;

namespace SelsaTo
{
	/// <summary>
	/// 동별 요금표.
	/// </summary>
	public class FrmShopCostList : FrmSubList
	{
		public FrmShopCostList()
			: base("동별 요금", "동", "요금")
		{
		}

		public void LoadDongCostList(ArrayList arrDongCost)
		{
			ArrayList arrRow = new ArrayList();
			foreach (SShopCostList cost in arrDongCost)
			{
				arrRow.Add(new string[] { cost.m_strDong, Define.setComma(cost.m_iCost.ToString()) });
			}
			FillList(arrRow);
		}
	}
}
