namespace SelsaTo
{
    /// <summary>
    /// 주문 서버가 보내는 패킷의 헤더 process / type 과 결과 코드. 로그인 답은 요청과 같은
    /// 번호 (MainManager.PROCESS_TYPE_ORDER.Order / ORDER.Login), 주문 결과는 알림과 같은 번호로
    /// 보낸다 (Order_Alive / Login).
    /// </summary>
    class NetworkDef
    {
        public enum TYPE : byte { MEMBER = 0, NEW_ORDER = 1 }
        public enum MEMBER : byte { LOGIN = 0 }
        public enum NEW_ORDER : byte { SEND = 0 }

        public const byte SUCCESS = QuickProtocol.SUCCESS_LOGIN;
        public const byte FAIL_UPDATE = QuickProtocol.FAIL_UPDATE;
    }
}
