/*
 * Exercises the COM event plumbing in KTPCBizLib. Sink helpers forward each interface call to a
 * delegate field of their own. Event providers find a connection point on a container, advise
 * sinks on it and release them on Dispose. KtPhone plays the container, and the m_htSink table of
 * KtConnectionPoint shows which sinks are currently advised. Private members such as Init and the
 * provider fields are reached through reflection with the Private flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.InteropServices;
using KTPCBizLib;
using KtPhoneEvents;
using Xunit;

namespace Tests
{
    public class KtPhoneEventsTests
    {
        const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        [Fact]
        public void SinkHelperPassesEachEventToItsOwnDelegate()
        {
            var got = new List<object[]>();
            var sink = new _IKTPCBizXEvents_SinkHelper();
            // Every public delegate field gets a compiled lambda matching its own signature. The
            // lambda appends the field's name and its boxed arguments to got.
            foreach (FieldInfo f in sink.GetType().GetFields().Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)))
            {
                // each delegate records its field's name and the arguments it received
                var ps = f.FieldType.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType)).ToArray();
                var args = new Expression[] { Expression.Constant(f.Name) }.Concat(ps.Select(p => Expression.Convert(p, typeof(object))));
                var add = Expression.Call(Expression.Constant(got), "Add", null, Expression.NewArrayInit(typeof(object), args));
                f.SetValue(sink, Expression.Lambda(f.FieldType, add, ps).Compile());
            }

            // A helper with no delegates assigned must accept every call without throwing or
            // recording anything.
            var unset = new _IKTPCBizXEvents_SinkHelper();
            int n = 0;
            foreach (MethodInfo m in typeof(_IKTPCBizXEvents).GetMethods())
            {
                // Each argument is a distinct counter value in the parameter's type: strings get
                // "s" plus the counter, shorts get it cast, and other parameters get the int. The
                // sink must record exactly these values, tagged with the field named m_, the
                // method name, then Delegate.
                object[] args = m.GetParameters().Select(p => p.ParameterType == typeof(string) ? "s" + ++n
                    : p.ParameterType == typeof(short) ? (object)(short)++n : ++n).ToArray();
                m.Invoke(unset, args);
                m.Invoke(sink, args);
                Assert.Equal(new object[] { "m_" + m.Name + "Delegate" }.Concat(args), got.Last());
            }
            // There is one recorded call per interface method, fourteen in all, which confirms the
            // unset helper added none.
            Assert.Equal(14, got.Count);
        }

        static IEnumerable<Type> Providers()
        {
            return typeof(_IKTPCBizXEvents).Assembly.GetTypes().Where(t => t.Name.EndsWith("_EventProvider"));
        }

        [Fact]
        public void ProviderInitFindsItsConnectionPointAndDisposeReleasesIt()
        {
            // Thirteen provider types are expected in the interop assembly.
            Assert.Equal(13, Providers().Count());
            foreach (Type t in Providers())
            {
                // Each provider implements one event interface whose ComEventInterface attribute
                // points back to the provider. The attribute's source interface supplies the GUID
                // the container is built with.
                var ev = t.GetInterfaces().Select(i => i.GetCustomAttribute<ComEventInterfaceAttribute>()).Single(a => a != null);
                Assert.Equal(t, ev.EventProvider);
                var provider = (IDisposable)Activator.CreateInstance(t, new KtPhone(ev.SourceInterface.GUID));
                // Init looks up the connection point for that GUID and stores it in
                // m_ConnectionPoint.
                t.GetMethod("Init", Private).Invoke(provider, null);
                FieldInfo cpField = t.GetField("m_ConnectionPoint", Private);
                var cp = (KtConnectionPoint)cpField.GetValue(provider);

                // a sink helper advised on the point, as the event accessors of an imported assembly do
                Type helperType = t.Assembly.GetType(t.FullName.Replace("_EventProvider", "_SinkHelper"));
                // The matching sink helper implements exactly the source interface and nothing
                // else.
                Assert.Equal(ev.SourceInterface, helperType.GetInterfaces().Single());
                object helper = Activator.CreateInstance(helperType, true);
                int cookie;
                // The cookie from Advise is stored on the helper, and the helper is listed in
                // m_aEventSinkHelpers, so Dispose has a sink to unadvise.
                cp.Advise(helper, out cookie);
                helperType.GetField("m_dwCookie").SetValue(helper, cookie);
                ((ArrayList)t.GetField("m_aEventSinkHelpers", Private).GetValue(provider)).Add(helper);

                // Dispose must unadvise every listed helper, which empties m_htSink, and must
                // clear the connection point field.
                provider.Dispose();
                Assert.Empty(cp.m_htSink);
                Assert.Null(cpField.GetValue(provider));
            }
        }

        [Fact]
        public void EventCIDHandlerAddedThroughTheProviderGetsTheNumberRaised()
        {
            var phone = new KtPhone(typeof(_IKTPCBizXEvents).GUID);
            Guid iid = typeof(_IKTPCBizXEvents).GUID;
            System.Runtime.InteropServices.ComTypes.IConnectionPoint cp;
            // The point is fetched straight from the container, so the test can inspect the same
            // point the provider will advise on.
            phone.FindConnectionPoint(ref iid, out cp);
            var got = new List<string>();
            _IKTPCBizXEvents_EventCIDEventHandler handler = (rSrcTel, rDstTel, rTime, rName, rDSTWSec) => got.Add(rSrcTel + " " + rDstTel);
            _IKTPCBizXEvents_Event provider = new _IKTPCBizXEvents_EventProvider(phone);

            // Adding the first handler advises a single sink, and removing it unadvises that sink.
            // The second Ring therefore reaches no handler, and only the first call is recorded.
            provider.EventCID += handler;
            Assert.Single(((KtConnectionPoint)cp).m_htSink.Values);
            phone.Ring("01099998888", "0311234567");
            provider.EventCID -= handler;
            Assert.Empty(((KtConnectionPoint)cp).m_htSink);
            phone.Ring("0212345678", "0311234567");
            Assert.Equal(new[] { "01099998888 0311234567" }, got);
        }

        [Fact]
        public void ProviderInitFailsOnAContainerWithoutItsPoint()
        {
            // The container is built for a different event interface's GUID, so Init finds no
            // point. Reflection wraps the resulting COMException in a TargetInvocationException.
            var provider = new _IKTDRecvPhoneEvents_EventProvider(new KtPhone(typeof(_IKTDSmsDataEvents).GUID));
            var e = Assert.Throws<TargetInvocationException>(() => provider.GetType().GetMethod("Init", Private).Invoke(provider, null));
            Assert.IsType<COMException>(e.InnerException);
            // Dispose still completes after Init has failed.
            provider.Dispose();
        }
    }
}
