/*
 * The customer screen: a list built from MainManager.CustomerList, inputs to add or change a
 * customer, and hosted order and event memo lists. Selecting a row stores that customer in
 * MainManager.m_customerSelect, which both the event memo list and SaveCustomer read, and points
 * the order list at the customer's phone. Saves go to the server without redrawing here. The
 * refresh button reloads customers from the server and redraws.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using User_Control;

namespace SelsaTo
{
	/// <summary>
	/// 고객 관리 화면 (CUSTOMER 보기): 고객 목록과 고객 추가/변경, 고른 고객의 주문 목록과 행사 메모.
	/// </summary>
	public class FrmMainCustomer : FrmSubList
	{
		private FrmOrderList m_frmOrderList = new FrmOrderList();
		private FrmEventMemoList m_frmEventMemoList = new FrmEventMemoList();
		private TextBoxPonNumber txtTel;
		private TextBox txtAddr;
		private TextBox txtAddr2;
		private TextBoxNumber txtPoint;

		public FrmMainCustomer()
			: base("고객 관리", "전화번호", "등급", "적립금", "주문수", "주소", "상세주소", "연락처", "최근주문")
		{
			txtTel = new TextBoxPonNumber();
			AddControl("전화번호", txtTel, 110);
			txtAddr = new TextBox();
			AddControl("주소", txtAddr, 220);
			txtAddr2 = new TextBox();
			AddControl("상세주소", txtAddr2, 100);
			txtPoint = new TextBoxNumber();
			AddControl("적립금", txtPoint, 70);
			AddButton("추가", new EventHandler(btnAdd_Click));
			AddButton("변경", new EventHandler(btnUpdate_Click));
			AddButton("새로고침", new EventHandler(btnRefresh_Click));
			lvList.SelectedIndexChanged += new EventHandler(lvList_SelectedIndexChanged);

			// HostForm is given each child form together with this form and a dock side, and the
			// sizes are set afterwards.
			frmMain.HostForm(m_frmOrderList, this, DockStyle.Bottom);
			frmMain.HostForm(m_frmEventMemoList, this, DockStyle.Right);
			m_frmOrderList.Height = 200;
			m_frmEventMemoList.Width = 320;
		}

		public FrmOrderList FrmOrderList
		{
			get
			{
				return m_frmOrderList;
			}
		}

		public FrmEventMemoList FrmEventMemoList
		{
			get
			{
				return m_frmEventMemoList;
			}
		}

		public void RefreshOrderList2()
		{
			m_frmOrderList.CallRefreshOrderList2();
		}

		/// <summary>
		/// 고객 목록을 다시 그린다. 등급은 적립금이 customerlevel.ini 의 기준 적립금에 닿은 마지막 등급.
		/// </summary>
		public void RefreshCustomerList()
		{
			ArrayList arrLevel = new SolraVik.CustomerLevelTbl().SelectList_();
			ArrayList arrRow = new ArrayList();
			foreach (SolraVik.SCustomer customer in MainManager.Instance.CustomerList)
			{
				string strGrade = "";
				// Every level is checked and the last one reached wins. With levels at 0, 1000 and
				// 5000 points listed in rising order, a customer with 3200 gets the 1000-point
				// grade. Levels with an empty grade are skipped, and a customer below all of them
				// shows no grade.
				foreach (SolraVik.SCustomerLevel level in arrLevel)
				{
					if (level.m_strGrade != "" && Define.atoi(customer.m_strPoint) >= Define.atoi(level.m_strPoint))
						strGrade = level.m_strGrade;
				}
				arrRow.Add(new string[] {
					Define.SetTelText(customer.m_strTel),
					strGrade,
					Define.setComma(customer.m_strPoint),
					customer.m_strOrderCount,
					customer.m_strAddrBuildingRoad,
					customer.m_strAddrExtra,
					Define.SetTelText(customer.m_strPhone),
					customer.m_strOrderEndDate });
			}
			FillList(arrRow);
		}

		private void lvList_SelectedIndexChanged(object sender, EventArgs e)
		{
			SolraVik.SCustomer customer = (SolraVik.SCustomer)SelectedItem(MainManager.Instance.CustomerList);
			if (customer == null)
				return;

			MainManager.Instance.m_customerSelect = customer;
			txtTel.Text = customer.m_strTel;
			txtAddr.Text = customer.m_strAddrBuildingRoad;
			txtAddr2.Text = customer.m_strAddrExtra;
			txtPoint.Text = customer.m_strPoint;
			m_frmOrderList.m_strCustomerTel = customer.m_strTel;
			m_frmOrderList.CallRefreshOrderList2();
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			SolraVik.SCustomer customer = new SolraVik.SCustomer();
			// Only adding takes the phone from the input; changing keeps the selected customer's
			// own phone.
			customer.m_strKeyLocalUid = (-1).ToString();
			customer.m_strTel = txtTel.Text;
			SaveCustomer(customer);
		}

		private void btnUpdate_Click(object sender, EventArgs e)
		{
			if (MainManager.Instance.m_customerSelect != null)
				SaveCustomer(MainManager.Instance.m_customerSelect);
		}

		/// <summary>
		/// 서버에 저장한다 (응답이 오면 QuickPacketProcess 가 목록을 다시 받는다).
		/// </summary>
		private void SaveCustomer(SolraVik.SCustomer customer)
		{
			customer.m_strAddrBuildingRoad = txtAddr.Text;
			customer.m_strAddrExtra = txtAddr2.Text;
			customer.m_strPoint = txtPoint.Text;
			// The send takes no argument, so the customer is put in m_customerSelect just before
			// it. The fields are written onto the object even when the send fails.
			MainManager.Instance.m_customerSelect = customer;
			if (QuickServerPacketManager.SendCustomerInsertServerDB() == false)
			{
				Util.MessageBoxShow("고객 전화번호가 없습니다.", "고객 관리");
			}
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			// The customer list is reloaded from the server before the rows are redrawn.
			Util.jsonShopCustomerList();
			RefreshCustomerList();
			m_frmOrderList.CallRefreshOrderList2();
		}
	}
}
