using System;
using System.Reflection;
using System.Runtime.InteropServices.ComTypes;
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
			KtPhone phone = new KtPhone(typeof(_IKTDRecvPhoneEvents).GUID, typeof(_IKTPCBizXEvents).GUID);

			// Init is private: an imported assembly calls it from the event accessors, which the empty
			// event interfaces here do not have.
			_IKTDRecvPhoneEvents_EventProvider provider = new _IKTDRecvPhoneEvents_EventProvider(phone);
			typeof(_IKTDRecvPhoneEvents_EventProvider).GetMethod("Init", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(provider, null);

			_IKTPCBizXEvents_SinkHelper sink = new _IKTPCBizXEvents_SinkHelper();
			sink.m_EventCIDDelegate = (rSrcTel, rDstTel, rTime, rName, rDSTWSec) => Console.WriteLine("발신번호: " + rSrcTel);
			IConnectionPoint cp;
			Guid iid = typeof(_IKTPCBizXEvents).GUID;
			phone.FindConnectionPoint(ref iid, out cp);
			cp.Advise(sink, out sink.m_dwCookie);

			phone.Ring(strSrcTel, "0311234567");

			cp.Unadvise(sink.m_dwCookie);
			provider.Dispose();
		}
	}
}
