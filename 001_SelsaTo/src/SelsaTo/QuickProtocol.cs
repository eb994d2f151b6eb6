/*
 * Defines an order record and a table of named numbers for a message protocol, plus one column
 * setting for an order view. SOrder holds no logic: callers fill and read its public fields
 * directly, and some byte fields sit beside the string they describe. QuickProtocol holds no
 * instance state and exposes a port, an FTP endpoint, list sizes, packet sizes, process ids,
 * message codes and result codes. Many codes share a value with another code, so a byte received
 * alone can only be matched to a meaning once the surrounding message is known. SOrderViewSetting
 * keeps one column's display choices as text.
 */
using System.Windows.Forms;

namespace SelsaTo
{
    /// <summary>
    /// All fields are public and unchecked, so nothing here keeps a length byte such as
    /// m_byCustomerTelLen equal to the length of its string; whoever fills the record must keep
    /// each pair in step.
    /// </summary>
    public class SOrder
    {
       //‘0’ : 사용자 ‘1’ : 조리/제조중 ‘2’ : 배달,포장,픽업중 ‘3’ 절취선/예약
       //‘4’ : 완료 ‘5’ : 강제 배정,배송 시작 ‘6’ : 주문 대기 '7' 주문 취소,(삭제),항목 이상 
       public byte m_byOState;
       /// <summary>
       /// A byte holds 0 to 255, so a number longer than 255 characters cannot have its length
       /// recorded here.
       /// </summary>
       public byte m_byDriverTelLen;   //1 라이더번호 길이  ,오토콜은 대행사 번호 대행사 와 완료 일때 알수 있음 
       public byte m_byDriverIDLen;     //1라이더아이디 길이 ,아이디 또는 스마트폰 고유번호 
       /// <summary>
       /// The three int amounts carry no unit or currency here; callers decide how to read them.
       /// </summary>
       public int m_iOrderCallCost;  //호출 요금 
       public int m_iPayType; //결재 
       public int m_iOrderCost;
       public string m_strDriverTel;    //라이더 번호 , 오토콜 은 대행사 번호 
       public string m_strDriveId;      //라이더 아이디 또는 스마트폰 번호 
       /// <summary>
       /// At 14 fixed digits, these timestamps sort in time order when compared as strings, for
       /// example 20240105093000 comes before 20240105101500.
       /// </summary>
       public string m_strReqTime;    //'        주문시간     ==>         yyyymmddhhMMss
       public string m_strTimeReserve;    //예약시간 yyyymmddhhMMss
       public string m_strCustomerTel;    //고객 전화 번호
       public byte m_byCustomerTelLen;    //고객 전화번호 길이
       public byte m_byCompletedTimeLen;  //완료 시간 길이
       public string m_strCompletedTime;  // yyyymmddhhMMss
       /// <summary>
       /// Despite the name, the comment and the byte type make this the address length, so
       /// addresses over 255 characters cannot be described.
       /// </summary>
       public byte m_byOAddr;     //'        고객 주소 길이
       public string m_strOAddr;  //'        고객 주소
       
       public int m_iUid;         //주문 순서 
       public int m_iPayState;    //결제 상태 
       /// <summary>
       /// These three strings start as empty text, unlike the other strings, which stay null until
       /// set.
       /// </summary>
       public string m_strAuthNum = "";  
       public string m_strAuthdate = "";  
       public string m_strUniqNum = "";  
       public byte m_byTypeMessage;    //메시지 표시 
    }

    /// <summary>
    /// No access modifier is given, so the class is internal to its assembly.
    /// </summary>
    class QuickProtocol
    {
        /// <summary>
        /// Unlike its neighbours this is static and not const, so code can change the port at run
        /// time; const values are compiled into every caller and cannot.
        /// </summary>
        public static int SERVER_PORT = 9003;
        public const string FTP_IP = "files.example";
        /// <summary>
        /// The FTP port is kept as text, so it must be parsed before use as a number.
        /// </summary>
        public const string FTP_PORT = "7021";

        /// <summary>
        /// These counts cap how many rows of each kind are handled per list.
        /// </summary>
        public const int SHOP_ADDR_LIST = 10;
        public const int SHOP_ADDR_LAT_LIST = 10;
        public const int SHOP_ORDER_LIST_COUNT = 20;
        public const int MENU_LIST_COUNT = 30;
        public const int CUSTOMER_LIST_COUNT = 30;
        public const int HALL_TABLE_LIST_COUNT = 40;
        public const int DELIVERY_LIST_COUNT= 15;

        /// <summary>
        /// Both buffers are 1024*4 = 4096 bytes; the header takes 8 of them.
        /// </summary>
        public const int HEAD_SIZE = 8;
        public const int RECV_PACKET_SIZE = 1024*4;
        public const int SEND_PACKET_SIZE = 1024*4;

        /// <summary>
        /// Server and client share the same process id in each pair, 4, 6 and 0.
        /// </summary>
        public const byte SERVER_SHOP_PROCESS = 4;
        public const byte CLIENT_SHOP_PROCESS = 4;

        public const byte SERVER_SHOP_APP_PROCESS = 6;
        public const byte CLIENT_SHOP_APP_PROCESS = 6;

        public const byte SERVER_MEMBER_PROCESS = 0;
        public const byte CLIENT_MEMBER_PROCESS = 0;


        public const byte REQUEST_SHOP_LOGIN = 0x00;
        public const byte ANSWER_SHOP_LOGIN = 0x01;
        public const byte REQUEST_SHOP_LOGOUT = 0x02;
        public const byte REQUEST_SHOP_ORDER_LIST = 0x03;
        public const byte ANSWER_SHOP_ORDER_LIST = 0x04;
        public const byte ANSWER_SHOP_ORDER_LISTD = 0x05; //주문 내역 

        public const byte REQUEST_SHOP_INSERT_ORDER_LIST = 0x06;
        public const byte ANSWER_SHOP_INSERT_ORDER_LIST = 0x07;

        public const byte NOTIFY_SHOP_ORDER_LIST_API = 0x08;
        /// <summary>
        /// This shares 0x08 with NOTIFY_SHOP_ORDER_LIST_API, so one switch on the code byte cannot
        /// list both as separate case labels.
        /// </summary>
        public const byte REQUEST_SHOP_CANCEL_ORDER_LIST = 0x08;
        public const byte ANSWER_SHOP_CANCEL_ORDER_LIST = 0x09;

        /// <summary>
        /// The notify and its answer both use 10, so direction has to be known to tell them apart.
        /// </summary>
        public const byte NOTIFY_SHOP_UPDATE_ORDER_LIST = 10;
        public const byte ANSWER_NOTIFY_SHOP_UPDATE_ORDER = 10;

        public const byte REQUEST_SHOP_UPDATE_SHOP_INFO = 11;
        public const byte ANSWER_SHOP_UPDATE_SHOP_INFO = 12;

        /// <summary>
        /// UPDATE_BANK_INFO reuses 12, the value of ANSWER_SHOP_UPDATE_SHOP_INFO.
        /// </summary>
        public const byte UPDATE_BANK_INFO = 12;

        public const byte NOTIFY_SHOP_ALIVE = 13;


        public const byte REQUEST_SHOP_UPDATE_ORDER_LIST_ADDR = 14;
        public const byte ANSWER_SHOP_UPDATE_ORDER_LIST_ADDR = 15;

        public const byte REQUEST_SHOP_UPDATE_ORDER_LIST_CARD = 16;
        public const byte ANSWER_SHOP_UPDATE_ORDER_LIST_CARD = 17;

        public const byte REQUEST_SHOP_COST_LIST = 18;
        public const byte REQUEST_ORDER_API = 19;
        /// <summary>
        /// The order API pair uses 19 for the request and 18 for the answer, the same two values
        /// the cost list pair uses the other way round.
        /// </summary>
        public const byte ANSWER_ORDER_API = 18;

        public const byte ANSWER_SHOP_COST_LIST = 19;

        public const byte NOTIFY_SHOP_MSG = 20;

        public const byte REQUEST_SHOP_AGENCY_COST_LIST = 21;
        public const byte ANSWER_SHOP_AGENCY_COST_LIST = 22;

        public const byte NOTIFY_SHOP_EROOR_LATLNG = 23;

        public const byte REQUEST_SHOP_SEND_MSG = 24;
        public const byte ANSWER_SHOP_SEND_MSG = 25;
        public const byte ORDER_LIST_API_ACCEPT_OR_REJECT = 25;
       
        public const byte ANSWER_SHOP_NOTIFY_POINT = 26;

        public const byte REQUEST_SHOP_POINT_LIST = 27;
        public const byte ANSWER_SHOP_POINT_LIST = 28;

        //지점의 고객 정보 입력시 서버에 알림 
        public const byte NOTIFY_SHOP_CUSTOMER_INSERT = 29;

        public const byte REQUEST_SHOP_MANAGER_LOGIN = 30; //지점 관리자 로그인
        public const byte ANSWER_SHOP_MANAGER_LOGIN = 31; //지점 관리자 로그인 응답
        public const byte REQUEST_SHOP_ORDER_COST_UPDATE = 32; //주문+ 요금 변경 
        public const byte ANSWERT_SHOP_ORDER_COST_UPDATE = 33;

        /// <summary>
        /// The address update pair takes 33 and 32, swapping the values of the cost update pair.
        /// </summary>
        public const byte REQUEST_SHOP_ORDER_ADDR_UPDATE = 33; //주문+ 주소 변경 
        public const byte ANSWERT_SHOP_ORDER_ADDR_UPDATE = 32;

        public const byte NOTIFY_SHOP_ORDER_CARD = 34; //신용(삼성)결재 내역 알림 

        public const byte SEND_PICKUP_REMAIN_MINUTE = 35;
        public const byte NOTIFY_PICKUP_REMAIN_SECOND = 36;
        public const byte NOTIFY_SHOP_AGENCY_STATE = 37; //대행사 상태 알림 


        public const byte REQUEST_SHOP_ADDR_LIST = 38; 

        //서버 ==> 클라이언트 주소  과 주소 위도경도 테이블 
        public const byte ANSWER_SHOP_ADDR_LIST = 39;
        public const byte REQUEST_SHOP_MSG_OK = 40; //지점 메시지 확인 

        public const byte NOTIFY_SHOP_ORDER_DELAY = 41; //지연주문등록 

        public const byte REQUEST_SHOP_LAT_ADDR_LIST = 42;
        public const byte ANSWER_SHOP_LAT_ADDR_LIST = 43;
        //카드(푸른,엑티브,신한)  승인/취소 내역 요금
        public const byte REQUEST_SHOP_CARD_PAYMENT_LIST = 44;
        public const byte ANSWER_SHOP_CARD_PAYMENT_LIST = 45;

        //통합버전   주문 입력 
        public const byte REQUEST_SHOP_INSERT_ORDER_LIST_NEW  = 46;
        public const byte ANSWER_SHOP_INSERT_ORDER_LIST_NEW  = 47;
        public const byte REQUEST_SHOP_COST_LIST_NEW = 48;
        public const byte ANSWER_SHOP_COST_LIST_NEW = 49;

        public const byte REQUEST_SHOP_ADDR_LIST_NEW = 50;
        public const byte ANSWER_SHOP_ADDR_LIST_NEW = 51;

        public const byte REQUEST_SHOP_ORDER_LIST_02 = 52;
        public const byte ANSWER_SHOP_ORDER_LIST_02 = 53;
        public const byte ANSWER_SHOP_ORDER_LISTD_02 = 54; 

        public const byte REQUEST_SHOP_ADDR_LIST_NEW_02 = 55;
        public const byte ANSWER_SHOP_ADDR_LIST_NEW_02 = 56;

        public const byte REQUEST_SHOP_CARD_PAYMENT_LIST_02 = 57;
        public const byte ANSWER_SHOP_CARD_PAYMENT_LIST_02 = 58;

        public const byte REQUEST_SHOP_ORDER_LIST_03 = 59;
        public const byte ANSWER_SHOP_ORDER_LIST_03 = 60;
        public const byte ANSWER_SHOP_ORDER_LISTD_03 = 61; 

        //call_type 정산 만 정보 가저오기 
        public const byte REQUEST_SHOP_ORDER_LIST_04 = 62;
        public const byte ANSWER_SHOP_ORDER_LIST_04 = 63;

        public const byte REQUEST_SHOP_ADDR_LIST_NEW_03 = 64;
        public const byte ANSWER_SHOP_ADDR_LIST_NEW_03 = 65;

        /// <summary>
        /// The NEW_02 and NEW_04 insert pairs reuse 66 and 67, each request sharing a value with
        /// the other pair's answer.
        /// </summary>
        public const byte REQUEST_SHOP_INSERT_ORDER_LIST_NEW_02 = 66;
        public const byte REQUEST_SHOP_INSERT_ORDER_LIST_NEW_04 = 67;
        public const byte ANSWER_SHOP_INSERT_ORDER_LIST_NEW_02 = 67;
        public const byte ANSWER_SHOP_INSERT_ORDER_LIST_NEW_04 = 66;

        public const byte REQUEST_SHOP_ADDR_LIST_NEW_04 = 68;
        public const byte ANSWER_SHOP_ADDR_LIST_NEW_04 = 69;


        public const byte  NOTIFY_SHOP_ORDER_CASH	= 70;

        public const byte REQUEST_SHOP_INSERT_ORDER_LIST_NEW_03 = 72;
        public const byte ANSWER_SHOP_INSERT_ORDER_LIST_NEW_03 = 73;
        public const byte REQUEST_SHOP_UPDATE_LOCALUID = 74;
        public const byte ANSWER_SHOP_UPDATE_LOCALUID = 75;

        public const byte REQUEST_SHOP_ORDER_MSG = 76;
        public const byte ANSWER_SHOP_ORDER_MSG = 77;
        public const byte NOTIFY_SHOP_ORDER_MSG = 78;

        public const byte REQUEST_SHOP_ORDER_MSG_LIST = 79;
        public const byte ANSWER_SHOP_ORDER_MSG_LIST = 80;

        public const byte REQUEST_SHOP_GET_ORDER_LIST_DTL = 81;
        public const byte ANSWER_SHOP_GET_ORDER_LIST_DTL = 82;
        public const byte NOTIFY_SHOP_INSERT_ORDER_LIST = 83;
        public const byte REQUEST_PDA_SHOP_PRODUCT_DB = 84; //PDA get product db 
        public const byte REQUEST_SHOP_CUSTOMER_DB = 85; //PDA get customer db(주문에서 전화번호로 검색)
        public const byte REQUEST_PDA_SHOP_CUSTOMER_EVENT_DB = 86; //PDA get customer event db 
        public const byte REQUEST_PDA_SHOP_ORDER_UPDATE = 87; //PDA order update 
        public const byte REQUEST_PDA_SHOP_HALL_TABLE_DB = 88; //PDA hall table 
        public const byte REQUEST_PDA_SHOP_KITCHEN_ORDER_DB = 89; //PDA kitchen order 
        public const byte SHOP_VIRTUAL_TO_VIRTUAL = 90;
        public const byte SHOP_VIRTUAL_TO_REAL = 91;
        public const byte SHOP_CHANGE_PASSWORD = 92;
        public const byte SHOP_PIN_NUMBER = 93;
        public const byte REQUEST_PDA_SHOP_HALL_TABLE_LIST = 94; 
        public const byte ANSWER_PDA_SHOP_HALL_TABLE_LIST = 95; 
        public const byte REQUEST_PDA_SHOP_KITCHEN_ORDER_LIST = 96;
        public const byte ANSWER_PDA_SHOP_KITCHEN_ORDER_LIST = 97; 
        public const byte NOTIFY_PDA_SHOP_ORDER_PAPER_INSERT = 98;
        /// <summary>
        /// Card payment sits at 101; 99 and 100 are not defined in this table.
        /// </summary>
        public const byte SHOP_CARD_PAYMENT = 101;



        public const byte FAIL_PASSWORD = 0x9; //비밀번호 틀림 

        /// <summary>
        /// 0x00ff is 255, the largest byte value; FAIL_RESULT uses the same value.
        /// </summary>
        public const byte FAIL_LOGIN = 0x00ff; 
        public const byte SUCCESS_LOGIN = 0x01;

        public const byte FAIL_RESULT = 0x00ff;
        public const byte FILE_UPDATE = 0x00;

        //==>팩스대행사  로그인  추가 
        public const byte FAIL_USE_DATE = 5; //사용기간  종료 
        public const byte FAIL_TIME = 4;//접근 시간 차단 
        public const byte FAIL_AGENCY_STOP = 5;//대행사 정지 
        public const byte FAIL_AGENCY_POINT = 6;//대행사 포인트 0
        public const byte FAIL_SHOP_POINT = 7;//지점 포인트 0
        public const byte FAIL_PORT = 6;

        /// <summary>
        /// Insert, delete and update results all use 0 for failure and 1 for success.
        /// </summary>
        public const byte FAIL_INSERT = 0x00;
        public const byte SUCCESS_INSERT = 0x01;
        public const byte FAIL_DELETE = 0x00;
        public const byte SUCCESS_DELETE = 0x01;
        public const byte FAIL_UPDATE = 0x00;
        public const byte SUCCESS_UPDATE = 0x01;

        public const byte FAIL_STOP = 3;
        /// <summary>
        /// FAIL_ALREADY and FAIL_EXIST are both 2, and FAIL_STOP and FAIL_ORDER are both 3.
        /// </summary>
        public const byte FAIL_ALREADY = 0x02;
        public const byte FAIL_EXIST = 0x02;
        public const byte FAIL_ORDER = 3;
        

    }
}

namespace SolraVik
{
    // 주문 조회 세팅
    public class SOrderViewSetting : SDB
    {
        /// <summary>
        /// Width, column number and visibility are kept as strings starting empty, so callers must
        /// parse them and handle empty text before treating them as numbers or flags.
        /// </summary>
        public string m_strColName = "";
        public string m_strWidth = "";
        public string m_strColNum = "";
        public string m_strIsShow = "";       
    }
}
