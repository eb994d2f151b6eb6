using System;
using System.Windows.Forms;

namespace SelsaTo
{
	/// <summary>
	/// 고객 관리 화면 (CUSTOMER 보기): 주문 목록과 행사 메모.
	/// </summary>
	public class FrmMainCustomer : Form
	{
		private FrmOrderList m_frmOrderList = new FrmOrderList();
		private FrmEventMemoList m_frmEventMemoList = new FrmEventMemoList();

		public FrmMainCustomer()
		{
			this.Text = "고객 관리";
			frmMain.HostForm(m_frmOrderList, this, DockStyle.Fill);
			frmMain.HostForm(m_frmEventMemoList, this, DockStyle.Right);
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
	}
}
