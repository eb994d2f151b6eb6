namespace SelsaTo
{
    /// <summary>
    /// Quick 서버로부터 받은 패킷을 처리하는 클래스. 아직 헤더만 읽는다.
    /// </summary>
    public class QuickPacketProcess
    {
        public void OnProcess(byte[] byPacket)
        {
            PacketMake temp = new PacketMake();
            temp.SetBuf(byPacket);

            short sLength = 0;
            byte byProcess = 0;
            byte byType = 0;
            temp.GetHeader(ref sLength, ref byProcess, ref byType);

            Util.Output("QuickPacketProcess: " + byProcess.ToString() + "/" + byType.ToString());
        }
    }
}
