/*
 * Fills the distance cost list: each SAgencyCostList becomes a row with its range shown as
 * m_iDist1 ~ m_iDist2 and its comma-formatted cost.
 */
using System;
using System.Collections;

namespace SelsaTo
{
	/// <summary>
	/// 거리별 요금표.
	/// </summary>
	public class FrmAgencyCostList : FrmSubList
	{
		public FrmAgencyCostList()
			: base("거리별 요금", "거리(m)", "요금")
		{
		}

		public void LoadList(SAgencyCostList[] list)
		{
			ArrayList arrRow = new ArrayList();
			foreach (SAgencyCostList cost in list)
			{
				arrRow.Add(new string[] { cost.m_iDist1.ToString() + " ~ " + cost.m_iDist2.ToString(), Define.setComma(cost.m_iCost.ToString()) });
			}
			FillList(arrRow);
		}
	}
}
