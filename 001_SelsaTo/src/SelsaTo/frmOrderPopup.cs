using System;

namespace SelsaTo
{
	/// <summary>
	/// 인터넷 주문 알림. 주문 보기는 인터넷 주문관리 화면을 앞으로 가져온다.
	/// </summary>
	public class frmOrderPopup : FormMessage
	{
		public frmOrderPopup(int iUid, int iCodID)
			: base("인터넷 주문", "인터넷 주문이 들어왔습니다.\n주문번호: " + iCodID.ToString(), 0)
		{
			btnOK.Text = "주문 보기";
			btnOK.Click += new EventHandler(btnOK_Click);
			this.TopMost = true;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			MainManager.Instance.FrmMain.DockingForm("인터넷 주문관리");
		}
	}
}
