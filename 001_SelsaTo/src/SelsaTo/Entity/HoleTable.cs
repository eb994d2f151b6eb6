/*
 * A hall-table tile. SetTable shows the table number, the first order's state, each order paper
 * and the money total, and tints the tile when the table has orders. A click anywhere on the tile
 * raises HoleClick with the tile itself, so the host can read m_nTable.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaTo.Entity
{
	/// <summary>
	/// 홀 테이블 하나와 그 주문들. 클릭을 테이블과 함께 알린다.
	/// </summary>
	public class HoleTable : UserControl
	{
		/// <summary>
		/// Set only by SetTable and zero until then.
		/// </summary>
		public int m_nTable = 0;

		public event MyParentEventHandler HoleClick;

		private Label lblTable;
		private Label lblOrder;

		public HoleTable()
		{
			this.Size = new Size(160, 110);
			this.Margin = new Padding(6);
			this.BorderStyle = BorderStyle.FixedSingle;
			this.BackColor = Color.White;

			lblTable = new Label();
			lblTable.Dock = DockStyle.Top;
			lblTable.Height = 24;
			lblTable.BackColor = Color.SteelBlue;
			lblTable.ForeColor = Color.White;
			lblTable.TextAlign = ContentAlignment.MiddleCenter;

			lblOrder = new Label();
			lblOrder.Dock = DockStyle.Fill;
			lblOrder.Padding = new Padding(4);

			// lblOrder is added before lblTable, so the top-docked title is laid out first and the
			// Fill label gets the space left below it.
			this.Controls.Add(lblOrder);
			this.Controls.Add(lblTable);
			// A click on a child label does not reach the UserControl's Click, so all three
			// controls are wired to the handler.
			foreach (Control ctrl in new Control[] { this, lblTable, lblOrder })
				ctrl.Click += new EventHandler(HoleTable_Click);
		}

		/// <summary>
		/// 테이블 번호와 그 주문들 (OrderListTbl.SelectListbyTable): 첫 주문의 상태, 주문서들, 합계.
		/// </summary>
		public void SetTable(int nTable, ArrayList arrOrder)
		{
			m_nTable = nTable;
			lblTable.Text = "테이블 " + nTable.ToString();
			string strText = "";
			int nSum = 0;
			// Only the first order supplies the state line. For example, orders of 12000 and 8000
			// give a line for each paper and a total built from 20000.
			foreach (SOrderList order in arrOrder)
			{
				if (strText == "")
					strText = Define.ConvertHallStateToText(order.m_strLocalState);
				strText += "\n" + order.m_strOrderPaper;
				nSum += Define.atoi(order.m_strOrderMoney);
			}
			if (arrOrder.Count > 0)
				strText += "\n" + Define.setComma(nSum.ToString()) + "원";
			lblOrder.Text = strText;
			this.BackColor = arrOrder.Count > 0 ? Color.LightYellow : Color.White;
		}

		private void HoleTable_Click(object sender, EventArgs e)
		{
			if (HoleClick != null)
				HoleClick(sender, e, this);
		}
	}
}
