using System;

namespace SelsaTo
{
	/// <summary>
	/// 모달이 아닌 알림창. iKind 는 부른 쪽이 정한 종류 (가운데 알림은 1) 로, 이 창은 쓰지 않는다.
	/// </summary>
	public class frmMsgBox : FormMessage
	{
		public frmMsgBox(string strMsg)
			: this(strMsg, 0, "알림")
		{
		}

		public frmMsgBox(string strMsg, string strTitle)
			: this(strMsg, 0, strTitle)
		{
		}

		public frmMsgBox(string strMsg, int iKind)
			: this(strMsg, iKind, "알림")
		{
		}

		public frmMsgBox(string strMsg, int iKind, string strTitle)
			: base(strTitle, strMsg, 0)
		{
		}
	}
}
