using System;
using System.Windows.Forms;
using SelsaTo.Entity;

namespace SelsaTo
{
	/// <summary>
	/// 홀 테이블 화면: 홀 주문마다 테이블 하나.
	/// </summary>
	public class FrmHoleTable : Form
	{
		private FlowLayoutPanel pnlTable;

		public FrmHoleTable()
		{
			this.Text = "홀 테이블";
			pnlTable = new FlowLayoutPanel();
			pnlTable.Dock = DockStyle.Fill;
			pnlTable.AutoScroll = true;
			this.Controls.Add(pnlTable);
		}

		public void RefreshHallTable()
		{
			pnlTable.SuspendLayout();
			while (pnlTable.Controls.Count > 0)
			{
				pnlTable.Controls[0].Dispose();
			}
			foreach (SOrderList order in MainManager.Instance.OrderHallTableList)
			{
				HoleTable hole = new HoleTable();
				hole.SetOrder(order);
				pnlTable.Controls.Add(hole);
			}
			pnlTable.ResumeLayout();
		}
	}
}
