using System;
using KTPCBizLib;

namespace KtPhoneEvents
{
	// Caller ID through Interop.KTPCBizLib, with KtPhone standing in for the phone service:
	// mono KtPhoneEvents.exe [caller's number]
	class Program
	{
		static void Main(string[] args)
		{
			string strSrcTel = args.Length > 0 ? args[0] : "0212345678";
			KtPhone phone = new KtPhone(typeof(_IKTPCBizXEvents).GUID);

			_IKTPCBizXEvents_EventProvider provider = new _IKTPCBizXEvents_EventProvider(phone);
			_IKTPCBizXEvents_EventCIDEventHandler handler = (rSrcTel, rDstTel, rTime, rName, rDSTWSec) => Console.WriteLine("발신번호: " + rSrcTel);
			provider.EventCID += handler;

			phone.Ring(strSrcTel, "0311234567");

			provider.EventCID -= handler;
			provider.Dispose();
		}
	}
}
