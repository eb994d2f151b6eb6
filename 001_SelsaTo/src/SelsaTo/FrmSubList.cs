/*
 * Base form for list screens: a flow toolbar docked on top, a detail ListView filling the rest,
 * and helpers that add captioned controls and buttons and fill rows. Order screens use FillOrders,
 * which stores each SOrderList in its item's Tag for SelectedOrder. Other screens keep a parallel
 * ArrayList and use SelectedItem.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaTo
{
	/// <summary>
	/// 주 화면에 들어가는 화면의 바탕: 위쪽 도구줄과 목록.
	/// </summary>
	public class FrmSubList : Form
	{
		/// <summary>
		/// Matches the six cells FillOrders writes for each order, in the same order.
		/// </summary>
		protected static readonly string[] M_STR_ORDER_COLUMN = { "접수시간", "상태", "고객", "전화번호", "주소", "금액" };

		protected FlowLayoutPanel pnlTop;
		protected ListView lvList;
		protected ComboBox cbxReqTime;
		protected Button btnTime1;
		protected Button btnTime2;
		protected Button btnTime3;

		public FrmSubList(string strCaption, params string[] arrColumn)
		{
			this.Text = strCaption;

			lvList = new ListView();
			lvList.Dock = DockStyle.Fill;
			lvList.View = View.Details;
			lvList.FullRowSelect = true;
			lvList.GridLines = true;
			lvList.HideSelection = false;
			lvList.MultiSelect = false;
			foreach (string strColumn in arrColumn)
			{
				lvList.Columns.Add(strColumn, 130);
			}

			pnlTop = new FlowLayoutPanel();
			pnlTop.Dock = DockStyle.Top;
			pnlTop.AutoSize = true;

			// The list is added first so that the toolbar, docked from the later child, takes the
			// top before the list fills what is left.
			this.Controls.Add(lvList);
			this.Controls.Add(pnlTop);
		}

		protected Label AddLabel(string strText)
		{
			Label lbl = new Label();
			lbl.AutoSize = true;
			lbl.Margin = new Padding(6, 8, 6, 0);
			lbl.Text = strText;
			pnlTop.Controls.Add(lbl);
			return lbl;
		}

		protected void AddControl(string strCaption, Control ctrl, int iWidth)
		{
			// Each control gets its caption label placed just before it in the flow.
			AddLabel(strCaption);
			ctrl.Width = iWidth;
			pnlTop.Controls.Add(ctrl);
		}

		protected Button AddButton(string strText, EventHandler handler)
		{
			Button btn = new Button();
			btn.AutoSize = true;
			btn.Text = strText;
			btn.Click += handler;
			pnlTop.Controls.Add(btn);
			return btn;
		}

		/// <summary>
		/// 목록이 arrList 의 차례로 그려졌을 때 고른 줄의 항목. 고른 줄이 없으면 null.
		/// </summary>
		protected object SelectedItem(ArrayList arrList)
		{
			// Also returns null when the row index is past the end of arrList, which happens when
			// the list and arrList are out of step.
			if (lvList.SelectedIndices.Count < 1 || lvList.SelectedIndices[0] >= arrList.Count)
				return null;
			return arrList[lvList.SelectedIndices[0]];
		}

		/// <summary>
		/// 요청시간 선택과 빠른 시간 버튼 셋 (Define.InitReqTime / InitBtnTime 이 채운다).
		/// </summary>
		protected void AddReqTime()
		{
			cbxReqTime = new ComboBox();
			cbxReqTime.DropDownStyle = ComboBoxStyle.DropDownList;
			AddControl("요청시간", cbxReqTime, 60);
			btnTime1 = new Button();
			btnTime2 = new Button();
			btnTime3 = new Button();
			foreach (Button btn in new Button[] { btnTime1, btnTime2, btnTime3 })
			{
				btn.Size = new Size(60, 26);
				btn.Visible = false;
				pnlTop.Controls.Add(btn);
			}
		}

		/// <summary>
		/// arrRow 의 string[] 하나가 목록의 한 줄.
		/// </summary>
		protected void FillList(ArrayList arrRow)
		{
			// BeginUpdate and EndUpdate keep the list from repainting once for each added row.
			lvList.BeginUpdate();
			lvList.Items.Clear();
			foreach (string[] row in arrRow)
			{
				lvList.Items.Add(new ListViewItem(row));
			}
			lvList.EndUpdate();
		}

		/// <summary>
		/// 주문 목록의 글자 크기: 환경설정의 글자 크기 (m_strFontSize).
		/// </summary>
		protected void SetOrderFont()
		{
			// Define.atoi of the setting becomes the size. A size of 0 or less keeps the current
			// font, and an equal size skips making a new Font on each refresh.
			float fSize = Define.atoi(MainManager.Instance.AdminConfig.m_strFontSize);
			if (fSize > 0 && lvList.Font.Size != fSize)
			{
				lvList.Font = new Font(lvList.Font.FontFamily, fSize);
			}
		}

		protected void FillOrders(params ArrayList[] arrList)
		{
			SetOrderFont();
			ArrayList arrRow = new ArrayList();
			ArrayList arrOrder = new ArrayList();
			// Several lists are drawn one after another, in the order they are passed.
			foreach (ArrayList list in arrList)
			{
				foreach (SOrderList order in list)
				{
					arrOrder.Add(order);
					arrRow.Add(new string[] {
						order.m_strAcceptDate,
						Define.ConvertStateToText(order.m_strLocalState, order.m_strAcceptName),
						order.m_strCustomerName,
						Define.SetTelText(order.m_strCustomerTel),
						order.m_strAddrMemo,
						Define.setComma(order.m_strOrderMoney) });
				}
			}
			FillList(arrRow);
			// FillList adds one item per row in order, so item i matches arrOrder[i].
			for (int i = 0; i < arrOrder.Count; i++)
			{
				lvList.Items[i].Tag = arrOrder[i];
			}
		}

		/// <summary>
		/// 목록에서 고른 주문. 고르지 않았으면 알리고 null.
		/// </summary>
		protected SOrderList SelectedOrder()
		{
			if (lvList.SelectedItems.Count == 0)
			{
				Util.MessageBoxShow("주문을 선택해주세요.", this.Text);
				return null;
			}
			// Only items filled by FillOrders carry an SOrderList in Tag.
			return (SOrderList)lvList.SelectedItems[0].Tag;
		}
	}
}
