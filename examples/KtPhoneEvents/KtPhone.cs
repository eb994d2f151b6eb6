// Stand-in for the KT phone service, a COM server on Windows that can't be had here: a plain object
// offering one connection point per event interface it is given, which raises caller ID (EventCID)
// to every sink advised on its _IKTPCBizXEvents point.
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using KTPCBizLib;

namespace KtPhoneEvents
{
	public class KtPhone : IConnectionPointContainer
	{
		Hashtable m_htPoint = new Hashtable();

		public KtPhone(params Guid[] aIID)
		{
			foreach (Guid iid in aIID) m_htPoint[iid] = new KtConnectionPoint();
		}

		public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
		{
			ppCP = (IConnectionPoint)m_htPoint[riid];
			// CONNECT_E_NOCONNECTION, as a COM server answers for an interface it does not source
			if (ppCP == null) throw new COMException("no connection point " + riid, unchecked((int)0x80040200));
		}

		public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotImplementedException(); }

		public void Ring(string strSrcTel, string strDstTel)
		{
			KtConnectionPoint cp = (KtConnectionPoint)m_htPoint[typeof(_IKTPCBizXEvents).GUID];
			foreach (_IKTPCBizXEvents sink in new ArrayList(cp.m_htSink.Values))
				sink.EventCID(strSrcTel, strDstTel, DateTime.Now.ToString("yyyyMMddHHmmss"), "", "");
		}
	}

	public class KtConnectionPoint : IConnectionPoint
	{
		public Hashtable m_htSink = new Hashtable();
		int m_iCookie = 0;

		public void Advise(object pUnkSink, out int pdwCookie)
		{
			pdwCookie = ++m_iCookie;
			m_htSink[pdwCookie] = pUnkSink;
		}

		public void Unadvise(int dwCookie) { m_htSink.Remove(dwCookie); }

		public void GetConnectionInterface(out Guid pIID) { throw new NotImplementedException(); }
		public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { throw new NotImplementedException(); }
		public void EnumConnections(out IEnumConnections ppEnum) { throw new NotImplementedException(); }
	}
}
