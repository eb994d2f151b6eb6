/*
 * Handles packets received from the order server. OnProcess reads the header through PacketMake
 * and routes by type to the member handler or the new-order handler, and each of those routes
 * again by subtype. Any type or subtype that matches no case is ignored. A login answer ends one
 * of three ways: it stores a value in MainManager.OrderCrc and starts the order timer, it starts
 * an updater and closes the main form, or it shows an error and disconnects. A new-order notice
 * reads a type and a serial number, passes the serial to OrderInternet, then plays a sound and
 * shows a popup.
 */
using System;

namespace SelsaTo
{

    /// <summary>
    /// Plain holder that pairs an integer code key with a message string.
    /// </summary>
    public class STranstion
    {
        public int m_iCodKey;
        public string m_strMsg;
    }  
    /// <summary>
    /// 서버로부터 받은 패킷을 처리하는 클래스.
    /// </summary>
    public class OrderPacketProcess
    {
        public void OnProcess(byte[] byPacket)
        {
            PacketMake packet = new PacketMake();
            packet.SetBuf(byPacket);

            short sLength = 0;
            byte byType = 0;
            byte bySubType = 0;
            // Only the subtype is passed on. Each handler builds its own PacketMake over the same
            // byte array, so where its reads begin depends on how SetBuf positions the reader.
            packet.GetHeader(ref sLength, ref byType, ref bySubType);

            if (byType == (byte)NetworkDef.TYPE.MEMBER)
            {
                ProcessMemeber(byPacket, bySubType);
            }
            if (byType == (byte)NetworkDef.TYPE.NEW_ORDER)
            {
                ProcessTranstion(byPacket, bySubType);
            }

        }

        public void ProcessMemeber(byte[] byPacket, byte byType)
        {
            switch (byType)
            {
                case (byte)NetworkDef.MEMBER.LOGIN:
                    {
                        OnAnswerMemeberLogin(byPacket);
                    }
                    break;
                default:
                    break;

            }
        }
        public void OnAnswerMemeberLogin(byte[] byPacket)
        {
            PacketMake packet = new PacketMake();
            packet.SetBuf(byPacket);

            // This first byte decides the outcome. Any value other than SUCCESS or FAIL_UPDATE is
            // handled as a failed connection.
            byte byErrCode = packet.GetByte();
            if (NetworkDef.SUCCESS == byErrCode)
            { 
                // The integer after the error byte is read only on success. The other branches
                // read nothing beyond the error byte.
                MainManager.Instance.OrderCrc = packet.GetInt();
                MainManager.Instance.OrderTimer.Start(); 				
            }
            else if (NetworkDef.FAIL_UPDATE == byErrCode)
            {
                Util.MessageBoxShow("프로그램 업데이트를 하기위해서 프로그램을 종료합니다.", "서버 연결");
                // Launches BranoVia.exe from the executable's folder and tries
                // UpdateSelsaTo.exe only if that start fails. The main form closes either
                // way.
                if (!Util.ProcessStart(System.IO.Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory) + @"\BranoVia.exe"))
                    Util.ProcessStart(System.IO.Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory) + @"\UpdateSelsaTo.exe");

                MainManager.Instance.FrmMain.Close();
            }
            else
            {
                Util.MessageBoxShow("웹투웹 서버에 접속하지 못했습니다.\n다시로그인 해주세요.", "서버 연결");
                MainManager.Instance.SocketOrder.DisConnet(false);
            }
        }

        private void ProcessTranstion(byte[] byPacket, byte byType)
        {
            switch (byType)
            {
                case (byte)NetworkDef.NEW_ORDER.SEND:
                    {
                        OnNotifyTranstionSend(byPacket);
                    }
                    break;
                default:
                    break;

            }
        }
        private void OnNotifyTranstionSend(byte[] byPacket)
        {
            PacketMake packet = new PacketMake();
            packet.SetBuf(byPacket);

            // The order of reads matters: the type comes first, then the serial number osrl, and
            // both are 32-bit integers.
            Int32 type = packet.GetInt();
            Int32 osrl = packet.GetInt();

            // The serial reaches OrderInternet as decimal text before the sound plays and the
            // popup opens.
            MainManager.Instance.OrderInternet(osrl.ToString());

            MainManager.Instance.SendSound();
            MainManager.Instance.ShowOrderPopup(type, osrl);
        }
    }
}
