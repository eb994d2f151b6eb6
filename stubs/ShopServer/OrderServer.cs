// Stand-in for the order server (TCP port 5000, OrderServerPacketManager / OrderPacketProcess): the
// login (answer TYPE.MEMBER / MEMBER.LOGIN: byte SUCCESS, int crc; 255 for an id not logged in on the
// Quick server, unknown or refused for its password), the keep-alive, the NEW_ORDER / SEND push (int
// type 1, int cod id) of an internet order posted to /admin/internet-order, and the program's result
// for it (int cod id, byte state; 9 = accepted).
using System;
using System.Linq;
using System.Net.Sockets;
using System.Threading;

namespace ShopServer
{
    /// <summary>The header bytes of the order server: MainManager.PROCESS_TYPE_ORDER / ORDER and NetworkDef in SelsaTo.</summary>
    static class OrderDef
    {
        public const byte PROCESS_ORDER = 0, PROCESS_ORDER_ALIVE = 1;          // MainManager.PROCESS_TYPE_ORDER
        public const byte ORDER_LOGIN = 0, ORDER_KEEPALIVE = 1;                // MainManager.ORDER
        public const byte TYPE_MEMBER = 0, TYPE_NEW_ORDER = 1;                 // NetworkDef.TYPE
        public const byte MEMBER_LOGIN = 0, NEW_ORDER_SEND = 0;                // NetworkDef.MEMBER, NetworkDef.NEW_ORDER
        public const byte SUCCESS = 1, FAIL_UPDATE = 0, FAIL = 255;            // NetworkDef.SUCCESS, FAIL_UPDATE
        public const int NEW_ORDER_TYPE_INTERNET = 1;
    }

    class OrderSession : Session
    {
        string m_id = "";

        public OrderSession(TcpClient client) : base(client) { }

        protected override void OnClose() { State.OrderSessions.Remove(this); }

        public static void PushNewOrder(int codId)
        {
            foreach (OrderSession session in State.OrderSessions)
                session.Send(OrderDef.TYPE_NEW_ORDER, OrderDef.NEW_ORDER_SEND, new PacketWriter().Int(OrderDef.NEW_ORDER_TYPE_INTERNET).Int(codId));
        }

        protected override void OnPacket(byte process, byte type, PacketReader r)
        {
            if (process == OrderDef.PROCESS_ORDER && type == OrderDef.ORDER_LOGIN)
            {
                int version = r.Short();
                string id = r.Text();
                // The program sends the order server a fixed password, not the shop's: the shop's is checked by its Quick
                // login, which the program sends just before (waited for a little).
                for (int i = 0; i < 20 && !State.QuickSessions.Any(s => s.Id == id); i++)
                    Monitor.Wait(State.Lock, 100);
                byte result = !State.QuickSessions.Any(s => s.Id == id) ? OrderDef.FAIL : version < State.Shop.Int("order_min_version") ? OrderDef.FAIL_UPDATE : OrderDef.SUCCESS;
                PacketWriter w = new PacketWriter().Byte(result);
                if (result == OrderDef.SUCCESS)
                {
                    m_id = id;
                    w.Int(Environment.TickCount & 0x7fff | 1);
                    if (!State.OrderSessions.Contains(this))
                        State.OrderSessions.Add(this);
                }
                Send(OrderDef.TYPE_MEMBER, OrderDef.MEMBER_LOGIN, w);
                Program.Log("ORDER login " + id + " result " + result);
            }
            else if (process == OrderDef.PROCESS_ORDER && type == OrderDef.ORDER_KEEPALIVE)
                Program.Log("ORDER " + m_id + " keep-alive");
            else if (process == OrderDef.PROCESS_ORDER_ALIVE && type == OrderDef.ORDER_LOGIN)
            {
                int codId = r.Int();
                byte state = r.Byte();
                Row order = State.Find(State.Internet, "cod_id", codId.ToString());
                if (order != null)
                    order["status"] = state.ToString();
                Program.Log("ORDER " + m_id + " internet order " + codId + " state " + state + (order == null ? " (unknown)" : ""));
            }
            else
                Program.Log("ORDER " + m_id + " unknown " + process + "/" + type);
        }
    }
}
