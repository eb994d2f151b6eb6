using System;

namespace SelsaTo
{
	/// <summary>
	/// 고객 관리 화면의 행사 메모와 그 요청시간.
	/// </summary>
	public class FrmEventMemoList : FrmSubList
	{
		public FrmEventMemoList()
			: base("행사 메모", "고객", "행사", "날짜")
		{
			AddReqTime();
		}

		public void SetCbxReqTime()
		{
			Define.InitReqTime(cbxReqTime);
		}

		public void SetBtnTime()
		{
			Define.InitBtnTime(btnTime1, btnTime2, btnTime3);
		}
	}
}
