using System;

namespace SelsaTo
{
	/// <summary>
	/// 인터넷 주문 알림. 접수하면 주문 서버에 알리고 인터넷 주문관리 화면을 앞으로 가져온다.
	/// </summary>
	public class frmOrderPopup : FormMessage
	{
		private int m_iCodID;

		public frmOrderPopup(int iUid, int iCodID)
			: base("인터넷 주문", "인터넷 주문이 들어왔습니다.\n주문번호: " + iCodID.ToString(), 0)
		{
			m_iCodID = iCodID;
			btnOK.Text = "접수";
			btnOK.Click += new EventHandler(btnOK_Click);
			this.TopMost = true;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			MainManager.Instance.SendWebTransResult(m_iCodID);
			MainManager.Instance.FrmMain.DockingForm("인터넷 주문관리");
		}
	}
}
