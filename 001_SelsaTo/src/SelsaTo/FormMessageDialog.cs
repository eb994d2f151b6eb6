using System;

namespace SelsaTo
{
	/// <summary>
	/// Util.MessageBoxShow 의 모달 알림창 (ShowDialog 의 결과를 돌려준다).
	/// </summary>
	public class FormMessageDialog : FormMessage
	{
		public FormMessageDialog(string strCaption, string strMsg)
			: base(strCaption, strMsg, 0)
		{
		}
	}
}
