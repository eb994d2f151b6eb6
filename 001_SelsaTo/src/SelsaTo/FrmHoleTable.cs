/*
 * The hall table screen. RefreshHallTable rebuilds one HoleTable tile per table, and the table
 * number in nudTable decides which table's orders fill the bottom list. Clicking a tile only sets
 * nudTable, whose ValueChanged refills that list. Sending an order paper and settling a table both
 * go to the server; settling deletes the settled orders locally and redraws everything.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using SelsaTo.Entity;
using User_Control;

namespace SelsaTo
{
	/// <summary>
	/// 홀 테이블 화면: 테이블마다 HoleTable 하나, 고른 테이블의 주문 목록, 주문서 보내기와 계산.
	/// </summary>
	public class FrmHoleTable : FrmSubList
	{
		/// <summary>
		/// The smallest number of tiles drawn, even when there are no orders.
		/// </summary>
		private const int M_I_TABLE_COUNT = 12;

		private FlowLayoutPanel pnlTable;
		private NumericUpDown nudTable;
		private TextBox txtPaper;
		private TextBoxNumber txtPrice;

		public FrmHoleTable()
			: base("홀 테이블", "접수시간", "상태", "주문", "금액")
		{
			nudTable = new NumericUpDown();
			nudTable.Minimum = 1;
			nudTable.Maximum = 999;
			nudTable.ValueChanged += new EventHandler(nudTable_ValueChanged);
			AddControl("테이블", nudTable, 50);
			txtPaper = new TextBox();
			AddControl("주문", txtPaper, 240);
			txtPrice = new TextBoxNumber();
			AddControl("금액", txtPrice, 80);
			AddButton("주문서 보내기", new EventHandler(btnSend_Click));
			AddButton("계산", new EventHandler(btnAccount_Click));

			lvList.Dock = DockStyle.Bottom;
			lvList.Height = 160;
			pnlTable = new FlowLayoutPanel();
			pnlTable.Dock = DockStyle.Fill;
			pnlTable.AutoScroll = true;
			this.Controls.Add(pnlTable);
			// BringToFront puts the table panel first in the collection, so it is docked last and
			// fills the space the bottom list leaves.
			pnlTable.BringToFront();
		}

		/// <summary>
		/// 테이블을 다시 그린다: 1번부터 M_I_TABLE_COUNT 번까지 (주문이 있는 더 큰 번호까지).
		/// </summary>
		public void RefreshHallTable()
		{
			OrderListTbl orderTbl = new OrderListTbl();
			int nTableCount = M_I_TABLE_COUNT;
			foreach (SOrderList order in MainManager.Instance.OrderHallTableList)
			{
				// For example, an order on table 15 raises the count to 15, so tiles 1 to 15 are
				// drawn.
				nTableCount = Math.Max(nTableCount, order.m_nTable);
			}

			pnlTable.SuspendLayout();
			while (pnlTable.Controls.Count > 0)
			{
				// Disposing a control removes it from its parent, so index 0 always holds the next
				// tile to remove.
				pnlTable.Controls[0].Dispose();
			}
			for (int nTable = 1; nTable <= nTableCount; nTable++)
			{
				HoleTable hole = new HoleTable();
				hole.SetTable(nTable, orderTbl.SelectListbyTable(nTable));
				hole.HoleClick += new MyParentEventHandler(hole_HoleClick);
				pnlTable.Controls.Add(hole);
			}
			pnlTable.ResumeLayout();
			FillTableOrder();
		}

		private void hole_HoleClick(object sender, EventArgs e, HoleTable hole)
		{
			// Setting the number the box already shows raises no ValueChanged, so the list is not
			// refilled in that case.
			nudTable.Value = hole.m_nTable;
		}

		private void nudTable_ValueChanged(object sender, EventArgs e)
		{
			FillTableOrder();
		}

		private void FillTableOrder()
		{
			ArrayList arrRow = new ArrayList();
			foreach (SOrderList order in new OrderListTbl().SelectListbyTable((int)nudTable.Value))
			{
				arrRow.Add(new string[] { order.m_strAcceptDate, Define.ConvertHallStateToText(order.m_strLocalState),
					order.m_strOrderPaper, Define.setComma(order.m_strOrderMoney) });
			}
			FillList(arrRow);
		}

		/// <summary>
		/// 고른 테이블의 새 주문서 (6/88). 응답이 오면 QuickPacketProcess 가 홀 목록을 다시 받는다.
		/// </summary>
		private void btnSend_Click(object sender, EventArgs e)
		{
			SOrderList order = new SOrderList();
			order.m_strTableNo = nudTable.Value.ToString();
			order.m_strOrderPaper = txtPaper.Text;
			order.m_strOrderMoney = Define.atoi(txtPrice.Text).ToString();
			order.m_strLocalState = Define.M_ORDER_ACCEPT_STATE;
			order.m_strAcceptDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			// The reserve time is the same as the accept time, and the inputs are cleared only
			// when the send succeeds.
			order.m_strTimeReserve = order.m_strAcceptDate;
			order.m_strPoint = "0";
			order.m_strPayState = "0";
			if (QuickServerPacketManager.SendInsertOrderPaper(new OrderListTbl().Mapping(order), 0))
			{
				txtPaper.Text = "";
				txtPrice.Text = "";
			}
		}

		/// <summary>
		/// 고른 테이블의 주문마다 계산을 서버에 올리고, 올라간 주문은 테이블에서 지운다 (6/88 삭제).
		/// </summary>
		private void btnAccount_Click(object sender, EventArgs e)
		{
			OrderListTbl orderTbl = new OrderListTbl();
			foreach (SOrderList order in orderTbl.SelectListbyTable((int)nudTable.Value))
			{
				int nPrice = Define.atoi(order.m_strOrderMoney);
				// Only a result of 1 deletes the order locally; any other result leaves the order
				// on the table for another try.
				if (Util.jsonTableAccount("ins", MainManager.Instance.SpCode, order.m_strAddrMemo, order.m_strCustomerTel, nPrice, order.local_uid, order.m_strOrderPaper, nPrice) == 1)
				{
					orderTbl.DeleteHallLocalId(order.local_uid);
				}
			}
			RefreshHallTable();
		}
	}
}
