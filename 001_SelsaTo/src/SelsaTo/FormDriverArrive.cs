using System;

namespace SelsaTo
{
	/// <summary>
	/// 기사 도착 알림. nSecond 초 뒤에 스스로 닫힌다.
	/// </summary>
	public class FormDriverArrive : FormMessage
	{
		public FormDriverArrive(string strDriver, int nSecond)
			: base("기사 도착", strDriver + " 기사님이 도착하였습니다.", nSecond)
		{
			this.TopMost = true;
		}
	}
}
