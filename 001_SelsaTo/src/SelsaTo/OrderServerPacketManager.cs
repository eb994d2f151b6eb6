/*
 * Sends the three order-server messages over the shared order socket. Each sender does nothing
 * when that socket is not connected. Otherwise it writes its body into a fresh 128-byte buffer
 * through PacketMake and only then calls SetHeaderOrder, because the header's size field and code
 * depend on how much body was written; the length it returns is what gets sent.
 */
namespace SelsaTo
{
    class OrderServerPacketManager
    {
        public static void SendLogin()
        {
            if (!MainManager.Instance.SocketOrder.IsConnect()) return;

            PacketMake pktCreate = new PacketMake();
            byte[] buff = new byte[128];
            pktCreate.SetBuf(buff);

            // Login body: a 2-byte value 29, then the ID and the password as length-prefixed text.
            // Under Order with Login, the header's code field stays 0.
            pktCreate.PutShort(29);
            pktCreate.PutText(MainManager.Instance.AdminConfig.m_strSpID);
            pktCreate.PutText("<order-server-password>");

            int iLen = pktCreate.SetHeaderOrder((byte)MainManager.PROCESS_TYPE_ORDER.Order, (byte)MainManager.ORDER.Login, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.OrderCrc);
            MainManager.Instance.SocketOrder.SendPacket(buff, iLen);
        }

        public static void SendNoticeAlive()
        {
            if (!MainManager.Instance.SocketOrder.IsConnect()) return;

            PacketMake pktCreate = new PacketMake();
            byte[] buff = new byte[128];
            pktCreate.SetBuf(buff);

            // There is no body, so the header carries size 0 and the packet is 8 bytes long.
            int iLen = pktCreate.SetHeaderOrder((byte)MainManager.PROCESS_TYPE_ORDER.Order, (byte)MainManager.ORDER.KeepAlive, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.OrderCrc);
            MainManager.Instance.SocketOrder.SendPacket(buff, iLen);
        }

        public static void SendTranstionResult(int iKey, int iCodStat)
        {
            if (!MainManager.Instance.SocketOrder.IsConnect()) return;

            PacketMake pktCreate = new PacketMake();
            byte[] buff = new byte[128];
            pktCreate.SetBuf(buff);

            pktCreate.PutInt(iKey);
            pktCreate.PutByte((byte)iCodStat);

            // Order_Alive falls outside the Order exemption in SetHeaderOrder, so a non-empty ID
            // gives this packet a computed code.
            int iLen = pktCreate.SetHeaderOrder((byte)MainManager.PROCESS_TYPE_ORDER.Order_Alive, (byte)MainManager.ORDER.Login, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.OrderCrc);
            MainManager.Instance.SocketOrder.SendPacket(buff, iLen);
        }
    }
}
