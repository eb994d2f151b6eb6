using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaTo.Entity
{
	/// <summary>
	/// 홀 테이블 하나. 클릭과 마우스 누름을 테이블과 함께 알린다.
	/// </summary>
	public class HoleTable : UserControl
	{
		public string m_strTableNo = "";
		public SOrderList m_order = null;

		public event MyParentEventHandler HoleClick;
		public event MyHoleEventHandler HoleMouseDown;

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

			this.Controls.Add(lblOrder);
			this.Controls.Add(lblTable);
			foreach (Control ctrl in new Control[] { this, lblTable, lblOrder })
			{
				ctrl.Click += new EventHandler(HoleTable_Click);
				ctrl.MouseDown += new MouseEventHandler(HoleTable_MouseDown);
			}
		}

		public void SetOrder(SOrderList order)
		{
			m_order = order;
			m_strTableNo = order.m_strTableNo;
			lblTable.Text = "테이블 " + m_strTableNo;
			lblOrder.Text = Define.ConvertHallStateToText(order.m_strLocalState) + "\n" + order.m_strOrderPaper + "\n" + Define.setComma(order.m_strOrderMoney) + "원";
		}

		private void HoleTable_Click(object sender, EventArgs e)
		{
			if (HoleClick != null)
				HoleClick(sender, e, this);
		}

		private void HoleTable_MouseDown(object sender, MouseEventArgs e)
		{
			if (HoleMouseDown != null)
				HoleMouseDown(sender, e, this);
		}
	}
}
