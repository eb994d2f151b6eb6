using System;

namespace SelsaTo
{
	/// <summary>
	/// 대리점 영업 시작/중지, 할증요금 알림.
	/// </summary>
	public class frmMsg : FormMessage
	{
		public frmMsg(string strMsg)
			: base("대리점 알림", strMsg, 0)
		{
			this.TopMost = true;
		}
	}
}
