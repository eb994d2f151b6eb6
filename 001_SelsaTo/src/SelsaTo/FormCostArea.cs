/*
 * Fills the area cost list: each SAreaCostMaster becomes a row of area name, comma-formatted cost
 * and gubun, which is handed to FillList.
 */
using System;
using System.Collections;

namespace SelsaTo
{
	/// <summary>
	/// 권역별 요금표.
	/// </summary>
	public class FormCostArea : FrmSubList
	{
		public FormCostArea()
			: base("권역별 요금", "권역", "요금", "구분")
		{
		}

		public void LoadList(SAreaCostMaster[] list)
		{
			ArrayList arrRow = new ArrayList();
			foreach (SAreaCostMaster cost in list)
			{
				arrRow.Add(new string[] { cost.m_strAreaName, Define.setComma(cost.m_strCost), cost.m_strGubun });
			}
			FillList(arrRow);
		}
	}
}
