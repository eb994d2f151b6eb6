/*
 * Declares the COM event interfaces of KTPCBizLib and the providers that connect .NET handlers to
 * them, and lets the Tests and KtPhoneEvents assemblies reach the internal types. Twelve
 * dispinterfaces declare no methods. Their providers here carry only a Finalize that delegates to
 * EventProviderTeardown.Release. _IKTPCBizXEvents lists fourteen events by DispId, each with its
 * own delegate type and event. Its provider looks up the connection point when the first handler
 * is added and advises a new sink helper for every handler. It releases the point when the last
 * helper is removed or Dispose runs. A call travels from the COM object through the connection
 * point to a sink helper and its delegate.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

[assembly: InternalsVisibleTo("Tests")]
[assembly: InternalsVisibleTo("KtPhoneEvents")]

namespace KTPCBizLib
{
	/// <summary>
	/// An empty dispinterface; its Guid is what identifies it to COM.
	/// </summary>
	[ComImport, Guid("1d1efc3d-d77d-4c41-a127-1aba9911ef95"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _IKTDRecvPhoneEvents
	{
	}
	/// <summary>
	/// Ties the source interface to its provider type, so the runtime builds that provider when
	/// handlers are attached through this _Event interface.
	/// </summary>
	[ComEventInterface(typeof(_IKTDRecvPhoneEvents), typeof(_IKTDRecvPhoneEvents_EventProvider))]
	public interface _IKTDRecvPhoneEvents_Event
	{
	}
	internal sealed partial class _IKTDRecvPhoneEvents_EventProvider
	{
		/// <summary>
		/// Passes the connection point by ref and a lambda that reads the cookie from this
		/// provider's own sink helper type. Release returns at once when the point was never looked
		/// up.
		/// </summary>
		public void Finalize()
		{
			EventProviderTeardown.Release(this, ref m_ConnectionPoint, m_aEventSinkHelpers, o => ((_IKTDRecvPhoneEvents_SinkHelper)o).m_dwCookie);
		}
	}

	[ComImport, Guid("fccb9149-436e-48b2-a162-27f355f4e328"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _IKTDFaxSendStatusInfoEvents
	{
	}
	[ComEventInterface(typeof(_IKTDFaxSendStatusInfoEvents), typeof(_IKTDFaxSendStatusInfoEvents_EventProvider))]
	public interface _IKTDFaxSendStatusInfoEvents_Event
	{
	}
	internal sealed partial class _IKTDFaxSendStatusInfoEvents_EventProvider
	{
		public void Finalize()
		{
			// The lambda casts to this provider's own SinkHelper type, so the list handed over
			// must hold only helpers of that type.
			EventProviderTeardown.Release(this, ref m_ConnectionPoint, m_aEventSinkHelpers, o => ((_IKTDFaxSendStatusInfoEvents_SinkHelper)o).m_dwCookie);
		}
	}

	[ComImport, Guid("bef1e9a9-7ea0-4a64-bd14-b0cdc835bc25"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _IKTDFaxSendDetailInfoEvents
	{
	}
	[ComEventInterface(typeof(_IKTDFaxSendDetailInfoEvents), typeof(_IKTDFaxSendDetailInfoEvents_EventProvider))]
	public interface _IKTDFaxSendDetailInfoEvents_Event
	{
	}
	internal sealed partial class _IKTDFaxSendDetailInfoEvents_EventProvider
	{
		public void Finalize()
		{
			// Because m_ConnectionPoint goes by ref, Release sets this provider's field to null,
			// and a second call finds nothing to release.
			EventProviderTeardown.Release(this, ref m_ConnectionPoint, m_aEventSinkHelpers, o => ((_IKTDFaxSendDetailInfoEvents_SinkHelper)o).m_dwCookie);
		}
	}

	[ComImport, Guid("3d2e310f-a48b-43e8-8d54-3bc6eac35d79"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _IKTDFaxSendResultEvents
	{
	}
	[ComEventInterface(typeof(_IKTDFaxSendResultEvents), typeof(_IKTDFaxSendResultEvents_EventProvider))]
	public interface _IKTDFaxSendResultEvents_Event
	{
	}
	internal sealed partial class _IKTDFaxSendResultEvents_EventProvider
	{
		public void Finalize()
		{
			// Release locks on the provider passed as its first argument, here this instance.
			EventProviderTeardown.Release(this, ref m_ConnectionPoint, m_aEventSinkHelpers, o => ((_IKTDFaxSendResultEvents_SinkHelper)o).m_dwCookie);
		}
	}

	[ComImport, Guid("ef9756a4-d09e-4a5e-bf51-a2935c59642e"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _IKTDFaxRecvDetailInfoEvents
	{
	}
	[ComEventInterface(typeof(_IKTDFaxRecvDetailInfoEvents), typeof(_IKTDFaxRecvDetailInfoEvents_EventProvider))]
	public interface _IKTDFaxRecvDetailInfoEvents_Event
	{
	}
	internal sealed partial class _IKTDFaxRecvDetailInfoEvents_EventProvider
	{
		public void Finalize()
		{
			// The helper list is enumerated only after the connection point check, so a list that
			// was never created is not touched.
			EventProviderTeardown.Release(this, ref m_ConnectionPoint, m_aEventSinkHelpers, o => ((_IKTDFaxRecvDetailInfoEvents_SinkHelper)o).m_dwCookie);
		}
	}

	[ComImport, Guid("59b808d8-cbde-4443-982d-85aafb2e8efd"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _IKTDSmsDataEvents
	{
	}
	[ComEventInterface(typeof(_IKTDSmsDataEvents), typeof(_IKTDSmsDataEvents_EventProvider))]
	public interface _IKTDSmsDataEvents_Event
	{
	}
	internal sealed partial class _IKTDSmsDataEvents_EventProvider
	{
		public void Finalize()
		{
			// Each helper still in the list is unadvised with the cookie this lambda returns
			// before the point itself is released.
			EventProviderTeardown.Release(this, ref m_ConnectionPoint, m_aEventSinkHelpers, o => ((_IKTDSmsDataEvents_SinkHelper)o).m_dwCookie);
		}
	}

	[ComImport, Guid("6a092ae5-9a63-4bee-836e-93572680542f"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _IKTDFaxNumberEvents
	{
	}
	[ComEventInterface(typeof(_IKTDFaxNumberEvents), typeof(_IKTDFaxNumberEvents_EventProvider))]
	public interface _IKTDFaxNumberEvents_Event
	{
	}
	internal sealed partial class _IKTDFaxNumberEvents_EventProvider
	{
		public void Finalize()
		{
			EventProviderTeardown.Release(this, ref m_ConnectionPoint, m_aEventSinkHelpers, o => ((_IKTDFaxNumberEvents_SinkHelper)o).m_dwCookie);
		}
	}

	[ComImport, Guid("2bf7a7b0-d20a-419b-a8cb-f2c51796edad"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _IKTDFaxSendInfoEvents
	{
	}
	[ComEventInterface(typeof(_IKTDFaxSendInfoEvents), typeof(_IKTDFaxSendInfoEvents_EventProvider))]
	public interface _IKTDFaxSendInfoEvents_Event
	{
	}
	internal sealed partial class _IKTDFaxSendInfoEvents_EventProvider
	{
		public void Finalize()
		{
			EventProviderTeardown.Release(this, ref m_ConnectionPoint, m_aEventSinkHelpers, o => ((_IKTDFaxSendInfoEvents_SinkHelper)o).m_dwCookie);
		}
	}

	[ComImport, Guid("c7a62fde-04c9-4b02-8026-4cb04a1fa4c7"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _IKTDCallMemoEvents
	{
	}
	[ComEventInterface(typeof(_IKTDCallMemoEvents), typeof(_IKTDCallMemoEvents_EventProvider))]
	public interface _IKTDCallMemoEvents_Event
	{
	}
	internal sealed partial class _IKTDCallMemoEvents_EventProvider
	{
		public void Finalize()
		{
			// Release does not empty the helper list; only the connection point field is cleared.
			EventProviderTeardown.Release(this, ref m_ConnectionPoint, m_aEventSinkHelpers, o => ((_IKTDCallMemoEvents_SinkHelper)o).m_dwCookie);
		}
	}

	[ComImport, Guid("3d4126d2-9477-44fb-8975-06db17214747"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _IKTDAddressGroupEvents
	{
	}
	[ComEventInterface(typeof(_IKTDAddressGroupEvents), typeof(_IKTDAddressGroupEvents_EventProvider))]
	public interface _IKTDAddressGroupEvents_Event
	{
	}
	internal sealed partial class _IKTDAddressGroupEvents_EventProvider
	{
		public void Finalize()
		{
			EventProviderTeardown.Release(this, ref m_ConnectionPoint, m_aEventSinkHelpers, o => ((_IKTDAddressGroupEvents_SinkHelper)o).m_dwCookie);
		}
	}

	[ComImport, Guid("be257ca0-2fd0-417b-aac6-18100b1bf0bd"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _IKTDFaxRecvInfoEvents
	{
	}
	[ComEventInterface(typeof(_IKTDFaxRecvInfoEvents), typeof(_IKTDFaxRecvInfoEvents_EventProvider))]
	public interface _IKTDFaxRecvInfoEvents_Event
	{
	}
	internal sealed partial class _IKTDFaxRecvInfoEvents_EventProvider
	{
		public void Finalize()
		{
			EventProviderTeardown.Release(this, ref m_ConnectionPoint, m_aEventSinkHelpers, o => ((_IKTDFaxRecvInfoEvents_SinkHelper)o).m_dwCookie);
		}
	}

	[ComImport, Guid("db89728b-5c3d-4c35-98e3-194af96c877f"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _IKTDAddressDataEvents
	{
	}
	[ComEventInterface(typeof(_IKTDAddressDataEvents), typeof(_IKTDAddressDataEvents_EventProvider))]
	public interface _IKTDAddressDataEvents_Event
	{
	}
	internal sealed partial class _IKTDAddressDataEvents_EventProvider
	{
		public void Finalize()
		{
			EventProviderTeardown.Release(this, ref m_ConnectionPoint, m_aEventSinkHelpers, o => ((_IKTDAddressDataEvents_SinkHelper)o).m_dwCookie);
		}
	}

	/// <summary>
	/// The events of the KTPCBizX control, in the order of its SinkHelper. The type library's IID is not in
	/// this source, so the interface carries no Guid; the DispIds follow that order.
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface _IKTPCBizXEvents
	{
		/// <summary>
		/// These DispIds are the ids the COM side calls through, so they must stay as listed, from
		/// 1 for EventConnect to 14 for EventChangePasswd.
		/// </summary>
		[DispId(1)] void EventConnect(int dwCnt);
		[DispId(2)] void EventCID(string rSrcTel, string rDstTel, string rTime, string rName, string rDSTWSec);
		[DispId(3)] void EventSMS(string rSrcTel, string rDstTel, string rDate, string rTime);
		[DispId(4)] void EventCTC(string rSrcTel, string rDstTel, string rMsg, string rTime);
		[DispId(5)] void EventLogin(int lResult);
		[DispId(6)] void EventCON(string rCalling, string rCalled, string rDate, string rTime);
		/// <summary>
		/// The parameter types and order must match the delegate of the same name below, since the
		/// handler receives the arguments in this order.
		/// </summary>
		[DispId(7)] void EventSyncCallMemo(int lSyncCode, short nGrade, string rDate, string rTime, string rCalling, string rCalled, string rMemo, string rCallType, string rCalledName, string rGroupName, string rUploadDate, string rUploadBoolean);
		[DispId(8)] void EventSyncAddressGroup(int lSyncCode, short nOrder, string rAuthSeq, string rGroupName, string rGroupType, string rUploadDate, string rUploadBoolean);
		[DispId(9)] void EventSyncAddressData(int lSyncCode, short nOrder, string rAuthSeq, string rGroupName, string rGroupType, string rName, string rDivisionName, string rHomeTel, string rComTel, string rDirectTel, string rMobileTel, string rFaxTel, string rIPTel, string rPrefixTel, string rMailAddress, string rPosition, string rHomeCorpName, string rHomepage, string rComCand1, string rComCand2, string rMemo, string rUploadDate, string rUploadBoolean);
		[DispId(10)] void EventAddinCall(int lSyncCode, short lRetCode, short lRetCode2);
		[DispId(11)] void EventFaxRecv(int lRecvState, string rDstFaxNum, string rDstTime, string rFilePath, short wFaxTotalPage);
		[DispId(12)] void EventFaxSendDetail(short wFaxSendIndex, int lFaxIndex, int lFaxSendState, int lFaxFailReason, string rFaxAnyIndex, string rSrcName, string rDstFaxNum, int lDstFaxIndex, int lDstResult, string rDstResult2);
		[DispId(13)] void EventFaxRecvDetail(short wFaxSendIndex, int lFaxIndex, int lFaxSendState, int lFaxFailReason, string rFaxAnyIndex, string rSrcName, string rDstFaxNum, int lDstFaxIndex, int lDstResult, string rDstResult2);
		[DispId(14)] void EventChangePasswd(string rMsg);
	}

	/// <summary>
	/// Each delegate repeats the signature of the interface method of the same name. A handler of
	/// that type is what the matching event accepts.
	/// </summary>
	public delegate void _IKTPCBizXEvents_EventConnectEventHandler(int dwCnt);
	public delegate void _IKTPCBizXEvents_EventCIDEventHandler(string rSrcTel, string rDstTel, string rTime, string rName, string rDSTWSec);
	public delegate void _IKTPCBizXEvents_EventSMSEventHandler(string rSrcTel, string rDstTel, string rDate, string rTime);
	public delegate void _IKTPCBizXEvents_EventCTCEventHandler(string rSrcTel, string rDstTel, string rMsg, string rTime);
	public delegate void _IKTPCBizXEvents_EventLoginEventHandler(int lResult);
	public delegate void _IKTPCBizXEvents_EventCONEventHandler(string rCalling, string rCalled, string rDate, string rTime);
	public delegate void _IKTPCBizXEvents_EventSyncCallMemoEventHandler(int lSyncCode, short nGrade, string rDate, string rTime, string rCalling, string rCalled, string rMemo, string rCallType, string rCalledName, string rGroupName, string rUploadDate, string rUploadBoolean);
	public delegate void _IKTPCBizXEvents_EventSyncAddressGroupEventHandler(int lSyncCode, short nOrder, string rAuthSeq, string rGroupName, string rGroupType, string rUploadDate, string rUploadBoolean);
	public delegate void _IKTPCBizXEvents_EventSyncAddressDataEventHandler(int lSyncCode, short nOrder, string rAuthSeq, string rGroupName, string rGroupType, string rName, string rDivisionName, string rHomeTel, string rComTel, string rDirectTel, string rMobileTel, string rFaxTel, string rIPTel, string rPrefixTel, string rMailAddress, string rPosition, string rHomeCorpName, string rHomepage, string rComCand1, string rComCand2, string rMemo, string rUploadDate, string rUploadBoolean);
	public delegate void _IKTPCBizXEvents_EventAddinCallEventHandler(int lSyncCode, short lRetCode, short lRetCode2);
	public delegate void _IKTPCBizXEvents_EventFaxRecvEventHandler(int lRecvState, string rDstFaxNum, string rDstTime, string rFilePath, short wFaxTotalPage);
	public delegate void _IKTPCBizXEvents_EventFaxSendDetailEventHandler(short wFaxSendIndex, int lFaxIndex, int lFaxSendState, int lFaxFailReason, string rFaxAnyIndex, string rSrcName, string rDstFaxNum, int lDstFaxIndex, int lDstResult, string rDstResult2);
	public delegate void _IKTPCBizXEvents_EventFaxRecvDetailEventHandler(short wFaxSendIndex, int lFaxIndex, int lFaxSendState, int lFaxFailReason, string rFaxAnyIndex, string rSrcName, string rDstFaxNum, int lDstFaxIndex, int lDstResult, string rDstResult2);
	public delegate void _IKTPCBizXEvents_EventChangePasswdEventHandler(string rMsg);

	[ComEventInterface(typeof(_IKTPCBizXEvents), typeof(_IKTPCBizXEvents_EventProvider))]
	public interface _IKTPCBizXEvents_Event
	{
		/// <summary>
		/// Events on this interface are served by _IKTPCBizXEvents_EventProvider, which the
		/// ComEventInterface attribute above names.
		/// </summary>
		event _IKTPCBizXEvents_EventConnectEventHandler EventConnect;
		event _IKTPCBizXEvents_EventCIDEventHandler EventCID;
		event _IKTPCBizXEvents_EventSMSEventHandler EventSMS;
		event _IKTPCBizXEvents_EventCTCEventHandler EventCTC;
		event _IKTPCBizXEvents_EventLoginEventHandler EventLogin;
		event _IKTPCBizXEvents_EventCONEventHandler EventCON;
		event _IKTPCBizXEvents_EventSyncCallMemoEventHandler EventSyncCallMemo;
		event _IKTPCBizXEvents_EventSyncAddressGroupEventHandler EventSyncAddressGroup;
		event _IKTPCBizXEvents_EventSyncAddressDataEventHandler EventSyncAddressData;
		event _IKTPCBizXEvents_EventAddinCallEventHandler EventAddinCall;
		event _IKTPCBizXEvents_EventFaxRecvEventHandler EventFaxRecv;
		event _IKTPCBizXEvents_EventFaxSendDetailEventHandler EventFaxSendDetail;
		event _IKTPCBizXEvents_EventFaxRecvDetailEventHandler EventFaxRecvDetail;
		event _IKTPCBizXEvents_EventChangePasswdEventHandler EventChangePasswd;
	}

	/// <summary>
	/// Each handler added gets its own sink helper advised on the container's _IKTPCBizXEvents
	/// connection point; removing the handler unadvises that helper.
	/// </summary>
	internal sealed class _IKTPCBizXEvents_EventProvider : _IKTPCBizXEvents_Event, IDisposable
	{
		/// <summary>
		/// Set once in the constructor; the connection point is looked up from it later, in Init.
		/// </summary>
		IConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// Null until Init runs, and Init replaces it with a new list each time the connection
		/// point is looked up again.
		/// </summary>
		ArrayList m_aEventSinkHelpers;
		/// <summary>
		/// Null before the first handler is added and again after Release. Both Remove and Release
		/// check it first.
		/// </summary>
		IConnectionPoint m_ConnectionPoint;

		void Init()
		{
			IConnectionPoint tmp = null;
			Guid g = typeof(_IKTPCBizXEvents).GUID;
			// The point is looked up by the Guid of the _IKTPCBizXEvents type.
			m_ConnectionPointContainer.FindConnectionPoint(ref g, out tmp);
			m_ConnectionPoint = tmp;
			m_aEventSinkHelpers = new ArrayList();
		}

		public _IKTPCBizXEvents_EventProvider(Object container)
		{
			// The cast happens here, so a container that does not implement
			// IConnectionPointContainer fails at construction rather than on the first add.
			m_ConnectionPointContainer = (IConnectionPointContainer)container;
		}

		void Add(Action<_IKTPCBizXEvents_SinkHelper> setDelegate)
		{
			// The lock serializes adding, removing and teardown, since Release locks the same
			// provider object.
			lock (this)
			{
				// The first handler, or the first one after a release, triggers the lookup.
				if (m_ConnectionPoint == null) Init();
				_IKTPCBizXEvents_SinkHelper helper = new _IKTPCBizXEvents_SinkHelper();
				// The delegate is stored in the helper before Advise, so a call that arrives as
				// soon as the helper is advised already finds its handler.
				setDelegate(helper);
				// Advise writes the cookie into the helper, and Unadvise needs that cookie later.
				m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
				m_aEventSinkHelpers.Add(helper);
			}
		}

		/// <summary>
		/// Unadvises the first helper holding the handler; with the last one gone the connection
		/// point is released, and the next handler added looks it up again.
		/// </summary>
		void Remove(Delegate handler, Converter<_IKTPCBizXEvents_SinkHelper, Delegate> getDelegate)
		{
			lock (this)
			{
				// When the point is null nothing is advised, so removing a handler does nothing.
				if (m_ConnectionPoint == null) return;
				foreach (_IKTPCBizXEvents_SinkHelper helper in m_aEventSinkHelpers)
				{
					// Helpers made for other events hold null in this slot and are skipped.
					// Delegate Equals compares target and method, so an equal delegate created
					// again still matches.
					if (getDelegate(helper) == null || !getDelegate(helper).Equals(handler)) continue;
					// The list changes inside the foreach, so the return right after is needed;
					// continuing the loop would make the ArrayList enumerator throw.
					m_aEventSinkHelpers.Remove(helper);
					m_ConnectionPoint.Unadvise(helper.m_dwCookie);
					// Finalize runs inside this lock, and Release locks the same object again,
					// which Monitor allows on the same thread.
					if (m_aEventSinkHelpers.Count == 0) Finalize();
					return;
				}
			}
		}

		public event _IKTPCBizXEvents_EventConnectEventHandler EventConnect
		{
			// Each add makes a new helper with only this one delegate set. Subscribing EventCID
			// and EventSMS, or the same handler twice, advises two helpers with two cookies, and
			// each removal takes away one helper.
			add { Add(h => h.m_EventConnectDelegate = value); }
			remove { Remove(value, h => h.m_EventConnectDelegate); }
		}
		public event _IKTPCBizXEvents_EventCIDEventHandler EventCID
		{
			add { Add(h => h.m_EventCIDDelegate = value); }
			remove { Remove(value, h => h.m_EventCIDDelegate); }
		}
		public event _IKTPCBizXEvents_EventSMSEventHandler EventSMS
		{
			add { Add(h => h.m_EventSMSDelegate = value); }
			remove { Remove(value, h => h.m_EventSMSDelegate); }
		}
		public event _IKTPCBizXEvents_EventCTCEventHandler EventCTC
		{
			add { Add(h => h.m_EventCTCDelegate = value); }
			remove { Remove(value, h => h.m_EventCTCDelegate); }
		}
		public event _IKTPCBizXEvents_EventLoginEventHandler EventLogin
		{
			add { Add(h => h.m_EventLoginDelegate = value); }
			remove { Remove(value, h => h.m_EventLoginDelegate); }
		}
		public event _IKTPCBizXEvents_EventCONEventHandler EventCON
		{
			add { Add(h => h.m_EventCONDelegate = value); }
			remove { Remove(value, h => h.m_EventCONDelegate); }
		}
		public event _IKTPCBizXEvents_EventSyncCallMemoEventHandler EventSyncCallMemo
		{
			add { Add(h => h.m_EventSyncCallMemoDelegate = value); }
			remove { Remove(value, h => h.m_EventSyncCallMemoDelegate); }
		}
		public event _IKTPCBizXEvents_EventSyncAddressGroupEventHandler EventSyncAddressGroup
		{
			add { Add(h => h.m_EventSyncAddressGroupDelegate = value); }
			remove { Remove(value, h => h.m_EventSyncAddressGroupDelegate); }
		}
		public event _IKTPCBizXEvents_EventSyncAddressDataEventHandler EventSyncAddressData
		{
			add { Add(h => h.m_EventSyncAddressDataDelegate = value); }
			remove { Remove(value, h => h.m_EventSyncAddressDataDelegate); }
		}
		public event _IKTPCBizXEvents_EventAddinCallEventHandler EventAddinCall
		{
			add { Add(h => h.m_EventAddinCallDelegate = value); }
			remove { Remove(value, h => h.m_EventAddinCallDelegate); }
		}
		public event _IKTPCBizXEvents_EventFaxRecvEventHandler EventFaxRecv
		{
			add { Add(h => h.m_EventFaxRecvDelegate = value); }
			remove { Remove(value, h => h.m_EventFaxRecvDelegate); }
		}
		public event _IKTPCBizXEvents_EventFaxSendDetailEventHandler EventFaxSendDetail
		{
			add { Add(h => h.m_EventFaxSendDetailDelegate = value); }
			remove { Remove(value, h => h.m_EventFaxSendDetailDelegate); }
		}
		public event _IKTPCBizXEvents_EventFaxRecvDetailEventHandler EventFaxRecvDetail
		{
			add { Add(h => h.m_EventFaxRecvDetailDelegate = value); }
			remove { Remove(value, h => h.m_EventFaxRecvDetailDelegate); }
		}
		public event _IKTPCBizXEvents_EventChangePasswdEventHandler EventChangePasswd
		{
			add { Add(h => h.m_EventChangePasswdDelegate = value); }
			remove { Remove(value, h => h.m_EventChangePasswdDelegate); }
		}

		/// <summary>
		/// Unadvises whatever helpers remain and releases the connection point. Remove calls it
		/// when the list empties, and Dispose calls it too.
		/// </summary>
		public void Finalize()
		{
			EventProviderTeardown.Release(this, ref m_ConnectionPoint, m_aEventSinkHelpers, o => ((_IKTPCBizXEvents_SinkHelper)o).m_dwCookie);
		}

		public void Dispose()
		{
			// After this, a later Remove returns at once because the point is null. A later Add
			// looks the point up again and starts a new list.
			Finalize();
			GC.SuppressFinalize(this);
		}
	}

	/// <summary>
	/// The teardown of every EventProvider's Finalize(): unadvises each sink helper from the connection
	/// point, then releases the point. Nothing to do when Init has not run.
	/// </summary>
	internal static class EventProviderTeardown
	{
		internal static void Release(object provider, ref IConnectionPoint cp, ArrayList aSinkHelpers, Converter<object, int> cookie)
		{
			lock (provider)
			{
				// A null point means Init never ran or the point was already released. A second
				// call is then a no-op, and a null helper list is never enumerated.
				if (cp == null) return;
				// The list itself is left as it is; only the point is cleared below.
				foreach (object helper in aSinkHelpers) cp.Unadvise(cookie(helper));
				// ReleaseComObject is called only for a runtime callable wrapper, since it rejects
				// objects that are not COM objects.
				if (Marshal.IsComObject(cp)) Marshal.ReleaseComObject(cp);
				// cp is the caller's field passed by ref, so this clears the provider's own
				// reference.
				cp = null;
			}
		}
	}
}
