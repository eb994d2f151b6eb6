/*
 * Provides the .NET side of COM connection-point events for the KTPCBizLib type library. For each
 * of twelve event source interfaces there is a pair of classes. One is a hidden sink helper that
 * implements the source interface and holds a cookie field. The other is an event provider that
 * wraps the COM object's IConnectionPointContainer. A provider's constructor only stores that
 * container, and Init must run before the connection point or the sink list is read, because both
 * stay null until Init finds the connection point for the interface's GUID and creates the list.
 * The last sink helper implements _IKTPCBizXEvents and forwards each of its fourteen callbacks to
 * a matching public delegate field, doing nothing when that field is null.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace KTPCBizLib
{

    /// <summary>
    /// It is hidden from type library browsers and has no generated class interface, so COM reaches
    /// this object only through _IKTDRecvPhoneEvents. It is sealed and its constructor is internal,
    /// so only code in this assembly can create one.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _IKTDRecvPhoneEvents_SinkHelper : _IKTDRecvPhoneEvents
	{
		/// <summary>
		/// Cookie field in the style of IConnectionPoint.Advise and Unadvise. It starts at 0 and is
		/// public, so any caller can overwrite it.
		/// </summary>
		public int m_dwCookie = 0;

		/// <summary>
		/// Does no setup, so m_dwCookie keeps its initial value of 0.
		/// </summary>
		internal _IKTDRecvPhoneEvents_SinkHelper()
		{
		}
	}
	internal sealed partial class _IKTDRecvPhoneEvents_EventProvider : _IKTDRecvPhoneEvents_Event, IDisposable
	{

		/// <summary>
		/// The only field set before Init runs; it is assigned from the constructor's cast.
		/// </summary>
		System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// Untyped list of sink helpers. It is null until Init creates it empty, so any code that
		/// adds to it has to run after Init.
		/// </summary>
		ArrayList m_aEventSinkHelpers;
		/// <summary>
		/// Connection point for this provider's event interface. It stays null until Init
		/// completes.
		/// </summary>
		System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Asks the container for the connection point matching this provider's interface id, then
		/// creates the sink list. FindConnectionPoint in ComTypes reports a failed lookup by
		/// throwing, so an unknown id leaves both fields unset.
		/// </summary>
		void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp = null;
			// Lookup key passed to FindConnectionPoint. It has to equal the id the COM object
			// publishes for this event interface, or the lookup fails.
			Guid g = new System.Guid(0x1d1efc3d, 0xd77d, 0x4c41, 0xa1, 0x27, 0x1a, 0xba, 0x99, 0x11, 0xef, 0x95);
            m_ConnectionPointContainer.FindConnectionPoint(ref g, out tmp);
			// The result goes into tmp first and is copied to the field only after the call
			// returns normally.
			m_ConnectionPoint = tmp;
			// A second call to Init replaces the list with a new empty one, and any helpers
			// recorded before are dropped.
			m_aEventSinkHelpers = new ArrayList();
		}

		/// <summary>
		/// The cast happens at once, so an object that lacks IConnectionPointContainer throws
		/// InvalidCastException here. A null container passes the cast and fails only when Init
		/// dereferences it.
		/// </summary>
		public _IKTDRecvPhoneEvents_EventProvider(Object container)
		{
			m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;

		}

		/// <summary>
		/// Runs Finalize directly, then calls GC.SuppressFinalize so the garbage collector does not
		/// run the finalizer again for this object.
		/// </summary>
		public void Dispose()
		{
            Finalize();
            GC.SuppressFinalize(this);
		}

	}
    /// <summary>
    /// Built like the other sink helpers, but COM sees it only as _IKTDFaxSendStatusInfoEvents.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _IKTDFaxSendStatusInfoEvents_SinkHelper : _IKTDFaxSendStatusInfoEvents
	{
		/// <summary>
		/// Starts at 0 and nothing here changes it.
		/// </summary>
		public int m_dwCookie = 0;

		internal _IKTDFaxSendStatusInfoEvents_SinkHelper()
		{
		}
	}
	internal sealed partial class _IKTDFaxSendStatusInfoEvents_EventProvider : _IKTDFaxSendStatusInfoEvents_Event, IDisposable
	{

		System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		ArrayList m_aEventSinkHelpers;
		System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Same two steps as every Init in this file: find the connection point, then create an
		/// empty sink list. Neither field is usable before this succeeds.
		/// </summary>
		void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp = null;
			// Each provider in this file passes a different id, and that id is what ties the
			// provider to its own event interface.
			Guid g = new System.Guid(0xfccb9149, 0x436e, 0x48b2, 0xa1, 0x62, 0x27, 0xf3, 0x55, 0xf4, 0xe3, 0x28);
            m_ConnectionPointContainer.FindConnectionPoint(ref g, out tmp);
			m_ConnectionPoint = tmp;
			m_aEventSinkHelpers = new ArrayList();
		}

		/// <summary>
		/// Stores the cast container only; no COM call is made until Init.
		/// </summary>
		public _IKTDFaxSendStatusInfoEvents_EventProvider(Object container)
		{
			m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;

		}

		/// <summary>
		/// SuppressFinalize comes after Finalize, so the cleanup runs once here and is not queued
		/// again.
		/// </summary>
		public void Dispose()
		{
            Finalize();
            GC.SuppressFinalize(this);
		}

	}
    /// <summary>
    /// COM sees this sink only as _IKTDFaxSendDetailInfoEvents; the attributes and sealing work as
    /// for the other helpers.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _IKTDFaxSendDetailInfoEvents_SinkHelper : _IKTDFaxSendDetailInfoEvents
	{
		public int m_dwCookie = 0;

		internal _IKTDFaxSendDetailInfoEvents_SinkHelper()
		{
		}
	}
	internal sealed partial class _IKTDFaxSendDetailInfoEvents_EventProvider : _IKTDFaxSendDetailInfoEvents_Event, IDisposable
	{

		System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		ArrayList m_aEventSinkHelpers;
		System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Throws if the container has no connection point for this id, leaving m_ConnectionPoint
		/// and the list null.
		/// </summary>
		void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp = null;
			Guid g = new System.Guid(0xbef1e9a9, 0x7ea0, 0x4a64, 0xbd, 0x14, 0xb0, 0xcd, 0xc8, 0x35, 0xbc, 0x25);
            m_ConnectionPointContainer.FindConnectionPoint(ref g, out tmp);
			m_ConnectionPoint = tmp;
			m_aEventSinkHelpers = new ArrayList();
		}

		/// <summary>
		/// An object that is not a connection-point container fails here, not in Init.
		/// </summary>
		public _IKTDFaxSendDetailInfoEvents_EventProvider(Object container)
		{
			m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;

		}

		public void Dispose()
		{
            Finalize();
            GC.SuppressFinalize(this);
		}

	}
    /// <summary>
    /// Sink helper for _IKTDFaxSendResultEvents. It adds no members beyond the cookie.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _IKTDFaxSendResultEvents_SinkHelper : _IKTDFaxSendResultEvents
	{
		public int m_dwCookie = 0;

		internal _IKTDFaxSendResultEvents_SinkHelper()
		{
		}
	}
	internal sealed partial class _IKTDFaxSendResultEvents_EventProvider : _IKTDFaxSendResultEvents_Event, IDisposable
	{

		System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		ArrayList m_aEventSinkHelpers;
		System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// The container must have been set by the constructor, otherwise the first line that uses
		/// it throws NullReferenceException.
		/// </summary>
		void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp = null;
			Guid g = new System.Guid(0x3d2e310f, 0xa48b, 0x43e8, 0x8d, 0x54, 0x3b, 0xc6, 0xea, 0xc3, 0x5d, 0x79);
            m_ConnectionPointContainer.FindConnectionPoint(ref g, out tmp);
			m_ConnectionPoint = tmp;
			m_aEventSinkHelpers = new ArrayList();
		}

		public _IKTDFaxSendResultEvents_EventProvider(Object container)
		{
			m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;

		}

		/// <summary>
		/// Disposing twice runs Finalize twice, because nothing here records that disposal already
		/// happened.
		/// </summary>
		public void Dispose()
		{
            Finalize();
            GC.SuppressFinalize(this);
		}

	}
    /// <summary>
    /// Sink helper exposed only through _IKTDFaxRecvDetailInfoEvents.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _IKTDFaxRecvDetailInfoEvents_SinkHelper : _IKTDFaxRecvDetailInfoEvents
	{
		public int m_dwCookie = 0;

		internal _IKTDFaxRecvDetailInfoEvents_SinkHelper()
		{
		}
    }
	internal sealed partial class _IKTDFaxRecvDetailInfoEvents_EventProvider : _IKTDFaxRecvDetailInfoEvents_Event, IDisposable
	{

		System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		ArrayList m_aEventSinkHelpers;
		System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Looks up the connection point for this provider's id and starts an empty helper list.
		/// </summary>
		void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp = null;
			Guid g = new System.Guid(0xef9756a4, 0xd09e, 0x4a5e, 0xbf, 0x51, 0xa2, 0x93, 0x5c, 0x59, 0x64, 0x2e);
            m_ConnectionPointContainer.FindConnectionPoint(ref g, out tmp);
			m_ConnectionPoint = tmp;
			m_aEventSinkHelpers = new ArrayList();
		}

		public _IKTDFaxRecvDetailInfoEvents_EventProvider(Object container)
		{
			m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;

		}

		public void Dispose()
		{
            Finalize();
            GC.SuppressFinalize(this);
		}

	}
    /// <summary>
    /// Sink helper exposed only through _IKTDSmsDataEvents.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _IKTDSmsDataEvents_SinkHelper : _IKTDSmsDataEvents
	{
		public int m_dwCookie = 0;

		internal _IKTDSmsDataEvents_SinkHelper()
		{
		}
    }
	internal sealed partial class _IKTDSmsDataEvents_EventProvider : _IKTDSmsDataEvents_Event, IDisposable
	{

		System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		ArrayList m_aEventSinkHelpers;
		System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Once this returns, both m_ConnectionPoint and m_aEventSinkHelpers are non-null.
		/// </summary>
		void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp = null;
			Guid g = new System.Guid(0x59b808d8, 0xcbde, 0x4443, 0x98, 0x2d, 0x85, 0xaa, 0xfb, 0x2e, 0x8e, 0xfd);
            m_ConnectionPointContainer.FindConnectionPoint(ref g, out tmp);
			m_ConnectionPoint = tmp;
			m_aEventSinkHelpers = new ArrayList();
		}

		public _IKTDSmsDataEvents_EventProvider(Object container)
		{
			m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;

		}

		public void Dispose()
		{
            Finalize();
            GC.SuppressFinalize(this);
		}

	}
    /// <summary>
    /// Sink helper exposed only through _IKTDFaxNumberEvents.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _IKTDFaxNumberEvents_SinkHelper : _IKTDFaxNumberEvents
	{
		public int m_dwCookie = 0;

		internal _IKTDFaxNumberEvents_SinkHelper()
		{
		}
    }
	internal sealed partial class _IKTDFaxNumberEvents_EventProvider : _IKTDFaxNumberEvents_Event, IDisposable
	{

		System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		ArrayList m_aEventSinkHelpers;
		System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Finds this provider's connection point by its own id; the list starts empty.
		/// </summary>
		void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp = null;
			Guid g = new System.Guid(0x6a092ae5, 0x9a63, 0x4bee, 0x83, 0x6e, 0x93, 0x57, 0x26, 0x80, 0x54, 0x2f);
            m_ConnectionPointContainer.FindConnectionPoint(ref g, out tmp);
			m_ConnectionPoint = tmp;
			m_aEventSinkHelpers = new ArrayList();
		}

		public _IKTDFaxNumberEvents_EventProvider(Object container)
		{
			m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;

		}

		public void Dispose()
		{
            Finalize();
            GC.SuppressFinalize(this);
		}

	}
    /// <summary>
    /// Sink helper exposed only through _IKTDFaxSendInfoEvents.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _IKTDFaxSendInfoEvents_SinkHelper : _IKTDFaxSendInfoEvents
	{
		public int m_dwCookie = 0;

		internal _IKTDFaxSendInfoEvents_SinkHelper()
		{
		}
    }
	internal sealed partial class _IKTDFaxSendInfoEvents_EventProvider : _IKTDFaxSendInfoEvents_Event, IDisposable
	{

		System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		ArrayList m_aEventSinkHelpers;
		System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Must follow construction, since it reads the container the constructor stored.
		/// </summary>
		void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp = null;
			Guid g = new System.Guid(0x2bf7a7b0, 0xd20a, 0x419b, 0xa8, 0xcb, 0xf2, 0xc5, 0x17, 0x96, 0xed, 0xad);
            m_ConnectionPointContainer.FindConnectionPoint(ref g, out tmp);
			m_ConnectionPoint = tmp;
			m_aEventSinkHelpers = new ArrayList();
		}

		public _IKTDFaxSendInfoEvents_EventProvider(Object container)
		{
			m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;

		}

		public void Dispose()
		{
            Finalize();
            GC.SuppressFinalize(this);
		}

	}
    /// <summary>
    /// Sink helper exposed only through _IKTDCallMemoEvents.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _IKTDCallMemoEvents_SinkHelper : _IKTDCallMemoEvents
	{
		public int m_dwCookie = 0;

		internal _IKTDCallMemoEvents_SinkHelper()
		{
		}
    }
	internal sealed partial class _IKTDCallMemoEvents_EventProvider : _IKTDCallMemoEvents_Event, IDisposable
	{

		System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		ArrayList m_aEventSinkHelpers;
		System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Finds the connection point for this provider's id and creates the sink list.
		/// </summary>
		void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp = null;
			Guid g = new System.Guid(0xc7a62fde, 0x04c9, 0x4b02, 0x80, 0x26, 0x4c, 0xb0, 0x4a, 0x1f, 0xa4, 0xc7);
            m_ConnectionPointContainer.FindConnectionPoint(ref g, out tmp);
			m_ConnectionPoint = tmp;
			m_aEventSinkHelpers = new ArrayList();
		}

		public _IKTDCallMemoEvents_EventProvider(Object container)
		{
			m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;

		}

		public void Dispose()
		{
            Finalize();
            GC.SuppressFinalize(this);
		}

	}
    /// <summary>
    /// Sink helper exposed only through _IKTDAddressGroupEvents.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _IKTDAddressGroupEvents_SinkHelper : _IKTDAddressGroupEvents
	{
		public int m_dwCookie = 0;

		internal _IKTDAddressGroupEvents_SinkHelper()
		{
		}
    }
	internal sealed partial class _IKTDAddressGroupEvents_EventProvider : _IKTDAddressGroupEvents_Event, IDisposable
	{

		System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		ArrayList m_aEventSinkHelpers;
		System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// A failed lookup throws before the sink list is created.
		/// </summary>
		void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp = null;
			Guid g = new System.Guid(0x3d4126d2, 0x9477, 0x44fb, 0x89, 0x75, 0x06, 0xdb, 0x17, 0x21, 0x47, 0x47);
            m_ConnectionPointContainer.FindConnectionPoint(ref g, out tmp);
			m_ConnectionPoint = tmp;
			m_aEventSinkHelpers = new ArrayList();
		}

		public _IKTDAddressGroupEvents_EventProvider(Object container)
		{
			m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;

		}

		public void Dispose()
		{
            Finalize();
            GC.SuppressFinalize(this);
		}

	}
    /// <summary>
    /// Sink helper exposed only through _IKTDFaxRecvInfoEvents.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _IKTDFaxRecvInfoEvents_SinkHelper : _IKTDFaxRecvInfoEvents
	{
		public int m_dwCookie = 0;

		internal _IKTDFaxRecvInfoEvents_SinkHelper()
		{
		}
    }
	internal sealed partial class _IKTDFaxRecvInfoEvents_EventProvider : _IKTDFaxRecvInfoEvents_Event, IDisposable
	{

		System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		ArrayList m_aEventSinkHelpers;
		System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Finds the connection point for this provider's id and creates the sink list.
		/// </summary>
		void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp = null;
			Guid g = new System.Guid(0xbe257ca0, 0x2fd0, 0x417b, 0xaa, 0xc6, 0x18, 0x10, 0x0b, 0x1b, 0xf0, 0xbd);
            m_ConnectionPointContainer.FindConnectionPoint(ref g, out tmp);
			m_ConnectionPoint = tmp;
			m_aEventSinkHelpers = new ArrayList();
		}

		public _IKTDFaxRecvInfoEvents_EventProvider(Object container)
		{
			m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;

		}

		public void Dispose()
		{
            Finalize();
            GC.SuppressFinalize(this);
		}

	}
    /// <summary>
    /// Sink helper exposed only through _IKTDAddressDataEvents.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _IKTDAddressDataEvents_SinkHelper : _IKTDAddressDataEvents
	{
		public int m_dwCookie = 0;

		internal _IKTDAddressDataEvents_SinkHelper()
		{
		}
    }
	internal sealed partial class _IKTDAddressDataEvents_EventProvider : _IKTDAddressDataEvents_Event, IDisposable
	{

		System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		ArrayList m_aEventSinkHelpers;
		System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// As in the other providers, the lookup result is stored only if FindConnectionPoint
		/// returns without throwing.
		/// </summary>
		void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp = null;
			Guid g = new System.Guid(0xdb89728b, 0x5c3d, 0x4c35, 0x98, 0xe3, 0x19, 0x4a, 0xf9, 0x6c, 0x87, 0x7f);
            m_ConnectionPointContainer.FindConnectionPoint(ref g, out tmp);
			m_ConnectionPoint = tmp;
			m_aEventSinkHelpers = new ArrayList();
		}

		public _IKTDAddressDataEvents_EventProvider(Object container)
		{
			m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;

		}

		public void Dispose()
		{
            Finalize();
            GC.SuppressFinalize(this);
		}

	}
    /// <summary>
    /// Unlike the other helpers, this one carries a delegate for each callback of _IKTPCBizXEvents.
    /// Each COM call is routed to whichever delegate has been assigned.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _IKTPCBizXEvents_SinkHelper : _IKTPCBizXEvents
	{
		/// <summary>
		/// Each of the fourteen fields starts null. A null field makes the matching callback return
		/// without doing anything.
		/// </summary>
		public _IKTPCBizXEvents_EventConnectEventHandler m_EventConnectDelegate = null;
		public _IKTPCBizXEvents_EventCIDEventHandler m_EventCIDDelegate = null;
		public _IKTPCBizXEvents_EventSMSEventHandler m_EventSMSDelegate = null;
		public _IKTPCBizXEvents_EventCTCEventHandler m_EventCTCDelegate = null;
		public _IKTPCBizXEvents_EventLoginEventHandler m_EventLoginDelegate = null;
		public _IKTPCBizXEvents_EventCONEventHandler m_EventCONDelegate = null;
		public _IKTPCBizXEvents_EventSyncCallMemoEventHandler m_EventSyncCallMemoDelegate = null;
		public _IKTPCBizXEvents_EventSyncAddressGroupEventHandler m_EventSyncAddressGroupDelegate = null;
		public _IKTPCBizXEvents_EventSyncAddressDataEventHandler m_EventSyncAddressDataDelegate = null;
		public _IKTPCBizXEvents_EventAddinCallEventHandler m_EventAddinCallDelegate = null;
		public _IKTPCBizXEvents_EventFaxRecvEventHandler m_EventFaxRecvDelegate = null;
		public _IKTPCBizXEvents_EventFaxSendDetailEventHandler m_EventFaxSendDetailDelegate = null;
		public _IKTPCBizXEvents_EventFaxRecvDetailEventHandler m_EventFaxRecvDetailDelegate = null;
		public _IKTPCBizXEvents_EventChangePasswdEventHandler m_EventChangePasswdDelegate = null;

		/// <summary>
		/// Cookie field; it starts at 0 and the delegates do not use it.
		/// </summary>
		public int m_dwCookie = 0;

		// event handler
		public void EventConnect(int dwCnt)
		{
			// Passes the count on unchanged. The null check stops an unassigned handler from
			// throwing NullReferenceException back into the COM caller.
			if (m_EventConnectDelegate != null) m_EventConnectDelegate(dwCnt);
			
			return;
		}
		// event handler
		public void EventCID(string rSrcTel, string rDstTel, string rTime, string rName, string rDSTWSec)
		{
			// Passes the five strings in the order COM delivered them; nothing is parsed or
			// checked here.
			if (m_EventCIDDelegate != null) m_EventCIDDelegate(rSrcTel, rDstTel, rTime, rName, rDSTWSec);
			
			return;
		}
		// event handler
		public void EventSMS(string rSrcTel, string rDstTel, string rDate, string rTime)
		{
			// Date and time arrive as separate strings and are handed on as they are.
			if (m_EventSMSDelegate != null) m_EventSMSDelegate(rSrcTel, rDstTel, rDate, rTime);
			
			return;
		}
		// event handler
		public void EventCTC(string rSrcTel, string rDstTel, string rMsg, string rTime)
		{
			// Forwards the four strings positionally, so the delegate's parameter order must match
			// this order.
			if (m_EventCTCDelegate != null) m_EventCTCDelegate(rSrcTel, rDstTel, rMsg, rTime);
			
			return;
		}
		// event handler
		public void EventLogin(int lResult)
		{
			// The login result integer goes through unconverted.
			if (m_EventLoginDelegate != null) m_EventLoginDelegate(lResult);
			
			return;
		}
		// event handler
		public void EventCON(string rCalling, string rCalled, string rDate,string rTime)
		{
			// Date and time again stay separate strings, as in EventSMS.
			if (m_EventCONDelegate != null) m_EventCONDelegate(rCalling, rCalled, rDate, rTime);
			
			return;
		}
		// event handler
		public void EventSyncCallMemo(int lSyncCode, short nGrade, string rDate, string rTime, string rCalling, string rCalled, string rMemo, string rCallType, string rCalledName, string rGroupName, string rUploadDate, string rUploadBoolean)
		{
			// Forwards twelve arguments by position. A delegate with two string parameters swapped
			// would still compile, so the order here has to match the delegate type exactly.
			if (m_EventSyncCallMemoDelegate != null) m_EventSyncCallMemoDelegate(lSyncCode, nGrade, rDate, rTime, rCalling, rCalled, rMemo, rCallType, rCalledName, rGroupName, rUploadDate, rUploadBoolean);
			
			return;
		}
		// event handler
		public void EventSyncAddressGroup(int lSyncCode, short nOrder, string rAuthSeq, string rGroupName, string rGroupType, string rUploadDate, string rUploadBoolean)
		{
			// Seven arguments are forwarded by position; only lSyncCode and nOrder are numeric.
			if (m_EventSyncAddressGroupDelegate != null) m_EventSyncAddressGroupDelegate(lSyncCode, nOrder, rAuthSeq, rGroupName, rGroupType, rUploadDate, rUploadBoolean);
			
			return;
		}
		// event handler
		public void EventSyncAddressData(int lSyncCode, short nOrder, string rAuthSeq, string rGroupName, string rGroupType, string rName, string rDivisionName, string rHomeTel, string rComTel, string rDirectTel, string rMobileTel, string rFaxTel, string rIPTel, string rPrefixTel, string rMailAddress, string rPosition, string rHomeCorpName, string rHomepage, string rComCand1, string rComCand2, string rMemo, string rUploadDate, string rUploadBoolean)
		{
			// Forwards twenty-three arguments straight through. lSyncCode is an int and nOrder a
			// short, and every other argument is a string.
			if (m_EventSyncAddressDataDelegate != null) m_EventSyncAddressDataDelegate(lSyncCode, nOrder, rAuthSeq, rGroupName, rGroupType, rName, rDivisionName, rHomeTel, rComTel, rDirectTel, rMobileTel, rFaxTel, rIPTel, rPrefixTel, rMailAddress, rPosition, rHomeCorpName, rHomepage, rComCand1, rComCand2, rMemo, rUploadDate, rUploadBoolean);
			
			return;
		}
		// event handler
		public void EventAddinCall(int lSyncCode, short lRetCode, short lRetCode2)
		{
			// lSyncCode is an int and both return codes are shorts; each is passed on unchanged.
			if (m_EventAddinCallDelegate != null) m_EventAddinCallDelegate(lSyncCode, lRetCode, lRetCode2);
			
			return;
		}
		// event handler
		public void EventFaxRecv(int lRecvState, string rDstFaxNum, string rDstTime, string rFilePath, short wFaxTotalPage)
		{
			// wFaxTotalPage is a short, so this callback cannot carry a page count above 32767.
			if (m_EventFaxRecvDelegate != null) m_EventFaxRecvDelegate(lRecvState, rDstFaxNum, rDstTime, rFilePath, wFaxTotalPage);
			
			return;
		}
		// event handler
		public void EventFaxSendDetail(short wFaxSendIndex, int lFaxIndex, int lFaxSendState, int lFaxFailReason, string rFaxAnyIndex, string rSrcName, string rDstFaxNum, int lDstFaxIndex, int lDstResult, string rDstResult2)
		{
			// Has the same ten-parameter list as EventFaxRecvDetail, but goes to its own delegate
			// field, so one handler can be set without the other.
			if (m_EventFaxSendDetailDelegate != null) m_EventFaxSendDetailDelegate(wFaxSendIndex, lFaxIndex, lFaxSendState, lFaxFailReason, rFaxAnyIndex, rSrcName, rDstFaxNum, lDstFaxIndex, lDstResult, rDstResult2);
			
			return;
		}
		// event handler
		public void EventFaxRecvDetail(short wFaxSendIndex, int lFaxIndex, int lFaxSendState, int lFaxFailReason, string rFaxAnyIndex, string rSrcName, string rDstFaxNum, int lDstFaxIndex, int lDstResult, string rDstResult2)
		{
			// Forwards the same ten parameters as the send-detail callback, in the same order.
			if (m_EventFaxRecvDetailDelegate != null) m_EventFaxRecvDetailDelegate(wFaxSendIndex, lFaxIndex, lFaxSendState, lFaxFailReason, rFaxAnyIndex, rSrcName, rDstFaxNum, lDstFaxIndex, lDstResult, rDstResult2);
			
			return;
		}
		// event handler
		public void EventChangePasswd(string rMsg)
		{
			// The message string goes through unchanged.
			if (m_EventChangePasswdDelegate != null) m_EventChangePasswdDelegate(rMsg);
			
			return;
		}

		/// <summary>
		/// Does nothing, so every delegate field starts null and m_dwCookie starts at 0 until
		/// assigned.
		/// </summary>
		internal _IKTPCBizXEvents_SinkHelper()
		{
		}

	}
}
