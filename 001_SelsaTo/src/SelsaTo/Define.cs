/*
 * Holds the shared codes for orders, calls, payments, cost types and database operations, plus
 * static helpers that turn those codes into Korean labels and back. Codes are compared by value,
 * so names that share a value behave the same wherever they are tested. START_DATE and END_DATE
 * build a business-day window that runs from 06:00 to 06:00 by the clock. The phone, number and
 * SQL-text helpers reshape strings, and setComma and the pay-type conversions rely on atoi, a
 * lenient parser. InitReqTime and InitBtnTime read the request-time settings from MainManager to
 * fill controls from m_iReqTime, and InitReqTime also updates the main form's delay label.
 */
using System;
using System.Net.Json;
using System.Text.RegularExpressions;

namespace SelsaTo
{
    class Define
    {
        /// <summary>
        /// Returned as text by frmMain.WindowVersion, which StartShop sends to Util.jsonShopWinVer
        /// after login.
        /// </summary>
        public const int VERSION = 364;
        //주문상태
        public const int DS_RIDER_ASSIGNED = 0;			// 배차 
        public const int DS_PICKUP_COMPLETED = 1;		// 픽업 
        public const int DS_DELIVERY_COMPLETED = 2;	// 도착 

        public const bool TEST_YN = false; 
        public const string M_STR_CUSTOMER_VIEW = "CUSTOMER";
        public const string M_STR_QUICK_VIEW = "QUICK";

        /// <summary>
        /// START_DATE and END_DATE both append this same time of day, so the window they form
        /// always spans 24 hours, from 06:00 on one date to 06:00 on the next.
        /// </summary>
        private const string M_STR_START_DATE = "06:00";
        private const string M_STR_END_DATE = "06:00";

        //New Kakao
        public const string sDaumKey = "YOUR_DAUM_KEY";
        public const string sDaumGeoKey = "YOUR_DAUM_GEO_KEY";
        public const string KakaoRestKey = "YOUR_KAKAO_REST_KEY";
        //New Naver
        public const string sNaverClientID = "YOUR_NAVER_CLIENT_ID";
        public const string sNaverClientSecret = "YOUR_NAVER_CLIENT_SECRET";

        public const string SEP_ADDR_ROAD = ",";
        public const char CHAR_SEP_ROAD = ',';
        //콜상태
        public const string M_ORDER_NO_ACCEPT_STATE = "0";
        /// <summary>
        /// Several order-state names share one string, so a test against one also matches the
        /// others: "1" is also M_ORDER_API_WAIT_STATE; "2" is also STR_ORDER_ACCEPT; "4" is
        /// STR_ORDER_WAIT and M_ORDER_ORDER_STATE; "5" is M_ORDER_TABLE_WAIT and
        /// M_ORDER_ALLOCATE_STATE; "9" is M_ORDER_HOLE_STATE, M_ORDER_ARRIVING and
        /// M_ORDER_SHOP_SETTING; "10" is M_ORDER_COMPLETED and M_ORDER_SHOP_PAYMENT. The label
        /// methods below pick the text from the first branch whose constant matches.
        /// </summary>
        public const string M_ORDER_RESERVE_STATE = "1";
        public const string M_ORDER_API_WAIT_STATE = "1";
        public const string M_ORDER_ACCEPT_STATE = "2";
        public const string STR_ORDER_ACCEPT     = "2";
        public const string M_ORDER_HOLE_STATE = "9";
        public const string M_ORDER_ARRIVING = "9";
        public const string M_ORDER_ADD = "3";
        public const string STR_ORDER_WAIT = "4";
        public const string M_ORDER_TABLE_WAIT = "5";
        public const string M_ORDER_ORDER_STATE = "4";
        public const string M_ORDER_ALLOCATE_STATE = "5";
        public const string M_ORDER_PICKUP_STATE = "6";
        public const string M_ORDER_SHOP_PACKAGE_DELIVERY = "7";
        public const string M_ORDER_SHOP_PACKAGE_PICKUP = "8";
        public const string M_ORDER_SHOP_SETTING = "9";
        public const string M_ORDER_COMPLETED = "10";
        public const string M_ORDER_SHOP_PAYMENT = "10";
        public const string M_ORDER_SHOP_TABLE_CLEAN = "11";
        public const string M_ORDER_WAIT_STATE = "20";
        public const int ID_WAIT = 0;		// 대기 
        public const string M_ORDER_SHOP_CANCEL_STATE = "51";		// 가맹점취소
        public const string M_ORDER_DRIVER_CANCEL_STATE = "52";		// 기사취소
        public const string M_ORDER_NOT_STATE = "100";
        // 등록된 주문의 서버 상태 (접수대기중)
        public enum ORDER_STATE { REGIST = 0 }

        // 요금 형태 (SpCostType) 1:금차감, 2:콜비:접수형 3:월정액제 0:퀵기사
        public const int nNumCostPickType = 0;
        public const int nNumCostAbate = 1;
        public const int nNumCostAccept = 2;
        public const int nNumCostMonthly = 3;

        // decription Key 
        public const string M_DES_KEY    = "YOUR_DES_KEY";
        public const string M_DES_IV     = "YOUR_DES_IV";
        public const int M_DES_KEY1      = 12344328;
        public const int M_DES_IV1       = 12899;
        public const int M_DES_KEY2      = 9012345;
        public const int M_DES_IV2       = 67890;
        public const int M_DES_KEY3      = 67890123;
        public const int M_DES_IV3       = 123;
        public const int M_DES_KEY4      = 456789012;
        public const int M_DES_IV4       = 456;

        // 외부 배달 대행업체 (FSM_ORDER0020)
        public const int VISION_BAEMIN   = 0x01;

        // 외부 배달 대행업체 (FSM_SET0020)
        public const int LINK_YOGIYO     = 0x02;
        public const int LINK_BAETONG    = 0x04;
        /// <summary>
        /// 0x01 &lt;&lt; 3 evaluates to 8.
        /// </summary>
        public const int LINK_BAEMIN     = 0x01 << 3;
        public const int LINK_ANGELSOFT  = 0x02;
        public const int LINK_FORSPEED   = 0x03;
        public const int LINK_FOODTECH   = 0x04;
        public const int LINK_FTP_SEND_ONLY = 0x80;
        public const int LINK_GAGARO = 0x64;

        // 포인트 사용 
        public const int M_POINT_NOT     = 0;
        public const int M_POINT_USE     = 1;

        // 요금 시스템 
        public const int M_COST_DEFAULT     = 0;
        public const int M_COST_DONG        = 1;
        public const int M_COST_DIST        = 2;
        public const int M_COST_AREA        = 3;
        public const int M_COST_AREA_DIST   = 4;
        public const int M_COST_DIST_AREA   = 5;
        public const int M_COST_AREA_SELECT = 6;
        public const int M_COST_AREA_DONG   = 7;
        public const int M_COST_DONG_AREA   = 8;
        public const int M_COST_DONG_SELECT = 9;

        //DB 상태
        public const int DB_GETNEWID    = -1;
        /// <summary>
        /// DB_RESTOR and DB_UPDATE_TABLE share the value 4, so any comparison treats them as the
        /// same operation.
        /// </summary>
        public const int DB_INSERT      = 0;
        public const int DB_UPDATE      = 1;
        public const int DB_DELETE      = 2;
        public const int DB_SELECT      = 3;
        public const int DB_RESTOR      = 4;      //예약 Table Enable Set
        public const int DB_UPDATE_TABLE = 4;     // Table Select UPdate
        public const int DB_UPDATE_PAY_ALL   = 5;     // Table Select UPdate

        // Call state

        // 콜상태
        public const byte CALL_STATE_COUNT  = 8;  // 콜 상태 개수 
        /// <summary>
        /// Call-state bytes use the same numbers as the order-state strings above (2 accept, 6
        /// pickup, 51 and 52 cancel). Here too several names share a value: 1, 3, 4, 5, 8 and 10
        /// each have two or three names.
        /// </summary>
        public const byte CALL_DELIVERY_WAIT        = 1;// 배달대기 
        public const byte CALL_RESERVE_ACCEPT       = 1; // 예약접수
        public const byte CALL_ACCEPT               = 2;  // 접수 
        public const byte CALL_ALLOCATING           = 4;  // 배차중 
        public const byte CALL_ALLOCATED            = 5;  // 배차완료 
        public const byte CALL_TABLE_WAIT           = 5;  // 좌석대기 
        public const byte CALL_ORDER_ADD            = 3;  // 추가주문
        public const byte CALL_NO_REJECT            = 3;  // 거절리스트삭제
        public const byte HALL_ORDER_WAIT           = 4;  // 주문대기 
        public const byte CALL_REJECT               = 4;
        public const byte CALL_ORDER_ALLOC          = 5;  // 자동배차 
        public const byte CALL_PICKUP_STATE         = 6;  // 픽업중 
        public const byte CALL_PACKAGE_DELIVERY     = 7;  // 포장배달중 
        public const byte CALL_PACKAGE_PICKUP       = 8;  // 포장방문중 
        public const byte CALL_SETTING              = 9;  // 세팅완료
        public const byte CALL_RESERVE_TABLE        = 8;  // 좌석예약
        public const int  NO_DECISION_TABLE         = 255;// 좌석 미지정 
        public const byte CALL_ARRIVED              = 10; // 도착완료 
        public const byte CALL_PAYMENT              = 10; // 결제완료
        public const byte CALL_CLEAN                = 11; // 좌석청소
        public const byte CALL_WAIT                 = 20; // 광고대기 
        
        public const byte CALL_SHOP_CANCEL = 51;          // 가맹점 콜 취소 
        public const byte CALL_DRIVER_CANCEL = 52;          // 기사 콜 취소 

        // 결제방법 (클라이언트)
        public const string NUM_STR_PAY_TYPE_CLIENT_CASH_1 = "1";
        /// <summary>
        /// Client pay-type codes as text. Each equals the NUM_PAY_TYPE_CLIENT integer of the same
        /// name, and NumStringClientPayTypeToServerNum maps it to the server numbering.
        /// </summary>
        public const string NUM_STR_PAY_TYPE_CLIENT_CARD_3 = "3";
        public const string NUM_STR_PAY_TYPE_CLIENT_ADVANCE_10 = "10";
        public const string NUM_STR_PAY_TYPE_CLIENT_COUPON_5 = "5";
        /// <summary>
        /// The conversion methods have no branch for "11", so NumStringClientPayTypeToServerNum
        /// turns it into server code 0, the cash code.
        /// </summary>
        public const string NUM_STR_PAY_TYPE_CLIENNT_PART_11 = "11";

        // 결제상태 (서버)
        public const string STR_PAY_STATE_SERVER_NOT_PAY_0 = "0";
        /// <summary>
        /// Server pay-state codes as text, equal to the NUM_PAY_STATE_SERVER integers below.
        /// NumPayStateToString gives their labels.
        /// </summary>
        public const string STR_PAY_STATE_SERVER_CARD_1 = "1";
        public const string STR_PAY_STATE_SERVER_CARD_CANCEL_2 = "2";
        public const string STR_PAY_STATE_SERVER_CASH_3 = "3";
        public const string STR_PAY_STATE_SERVER_CASH_CANCEL_4 = "4";
        public const string STR_PAY_STATE_SERVER_ADVANCE_5 = "5";
        public const string STR_PAY_STATE_SERVER_COUPON_6 = "6";
        public const string STR_PAY_STATE_SERVER_RART_11 = "11";
        public const string STR_PAY_STATE_SERVER_PART_CANCEL_12 = "12";

        public const int NUM_PAY_STATE_SERVER_NOT_PAY_0 = 0;
        public const int NUM_PAY_STATE_SERVER_CARD_1 = 1;
        public const int NUM_PAY_STATE_SERVER_CARD_CANCEL_2 = 2;
        public const int NUM_PAY_STATE_SERVER_CASH_3 = 3;
        public const int NUM_PAY_STATE_SERVER_CASH_CANCEL_4 = 4;
        public const int NUM_PAY_STATE_SERVER_ADVANCE_5 = 5;
        public const int NUM_PAY_STATE_SERVER_COUPON_6 = 6;
        public const int NUM_PAY_STATE_SERVER_PART_11 = 11;
        public const int NUM_PAY_STATE_SERVER_PART_CANCEL_12 = 12;

        public const int NUM_PAY_TYPE_CLIENT_CASH_1 = 1;
        public const int NUM_PAY_TYPE_CLIENT_CARD_3 = 3;
        public const int NUM_PAY_TYPE_CLIENT_ADVANCE_10 = 10;
        public const int NUM_PAY_TYPE_CLIENT_COUPON_5 = 5;

        // 결제방법 (서버)
        public const int NUM_PAY_TYPE_SERVER_CASH_0 = 0;
        /// <summary>
        /// Server pay types renumber the client ones: client cash 1 becomes 0, card 3 becomes 1,
        /// advance 10 becomes 2 and coupon 5 becomes 3. NumStringClientPayTypeToServerNum and
        /// NumServerPayTypeToClientNumString convert between the two.
        /// </summary>
        public const int NUM_PAY_TYPE_SERVER_CARD_1 = 1;
        public const int NUM_PAY_TYPE_SERVER_ADVANCE_2 = 2;
        public const int NUM_PAY_TYPE_SERVER_COUPON_3 = 3;
        
        /// <summary>
        /// Start of the current business day as "yyyy-MM-dd 06:00". The day rolls over at 06:00
        /// rather than midnight, so anything after midnight still belongs to the day that began the
        /// previous morning.
        /// </summary>
        public static string START_DATE
        {
            get
            {
                string strDate ;
                // Before 06:00 yesterday's date is used: at 03:00 the result is yesterday's date
                // followed by 06:00, and at 14:00 it is today's. Formatting with "yyyy-MM-dd
                // HH:mm" and keeping the first ten characters leaves only the date part.
                if ( DateTime.Now.Hour < 6 )
                    strDate = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd HH:mm").Substring(0,10);
                else
                    strDate = DateTime.Today.ToString("yyyy-MM-dd HH:mm").Substring(0,10);
                return (strDate +" "+M_STR_START_DATE);
            }
        }
        public static string END_DATE
        {
            get
            {
                string strDate;
                // Mirrors START_DATE: before 06:00 the window ends today at 06:00, otherwise
                // tomorrow at 06:00.
                if (DateTime.Now.Hour < 6)
                    strDate = DateTime.Today.ToString("yyyy-MM-dd");
                else
                    strDate = DateTime.Today.AddDays(1).ToString("yyyy-MM-dd");

                return (strDate + " " + M_STR_END_DATE);
            }
        }

        /// <summary>
        /// frmMain's constructor replaces this and sServerPHP with the quick_ip and php entries of
        /// the [server] section of call.ini, passing these current values as the third argument of
        /// IniReadValue.
        /// </summary>
        public static string sServerIP = "www.shopserver.example";      // 서버 IP 추가 
        public static string sServerPHP = "api.shopserver.example";      // 서버 IP 추가 

        public static string datePass = "";

        private static string[] m_strAreaNum = { "02" };


        //예약시간
        private static int[] m_iReqTime = { 0, 5, 10, 15, 20, 25, 30, 35, 40, 45, 50, 55, 60
		                                         , 65, 70, 75, 80, 85, 90 };
        public static bool bAddressDown = false; //지번 다운로드 체크
        //지도 선택
        public enum enumMapSelect
        {
            DaumMap  = 0,//다음 지도
            NaverMap = 1,  //네이버 지도
            googleMap = 2,  //구글지도
        }
        /// <summary>
        /// Labels are in enumMapSelect order, so an enum value used as an index gives its label.
        /// </summary>
        public static string[] M_MAP_SELECT = { "다음 지도", "네이버 지도", "구글지도" };
        public static string[] M_TIME_VIEWITEM = { "증가", "차감" };

        /// <summary>
        /// Parses with atoi, which skips commas and spaces, then regroups the digits in threes.
        /// "1234567" and "1,234,567" both give "1,234,567". Null, empty or non-numeric text gives
        /// "0", because atoi returns 0 and the format ends in 0. The group separator comes from the
        /// current culture.
        /// </summary>
        public static string setComma(string strBuf)
        {
            string getComma = atoi(strBuf).ToString("###,###,###,###,##0");

            return getComma;
        }
        //전화번호 SET TEXT
        public static string GetTelText(string strTel)
        {
            string sR = "";
            // Removes every '-' by splitting on it and joining the pieces, so "02-123-4567" gives
            // "021234567". Other characters are kept. A null strTel throws, because Split is
            // called on it.
            string[] arrR = strTel.Split('-');
            foreach (string s in arrR)
            {
                sR = sR + s;
            }

            return sR;
        }
        /// <summary>
        /// Reformats a phone number with dashes, based on how many digits it has and what they
        /// start with. Null or empty input comes back as given. Any character other than a digit or
        /// '-' makes the result "", so "02 1234 5678" gives "". The digits are then split by a
        /// regex chosen for that length: a leading "02" takes a two-digit first group and "0505" a
        /// four-digit one. Each pattern consumes all the digits.
        /// </summary>
        public static string SetTelText(string phoneNumber)
        {
            if (string.IsNullOrEmpty(phoneNumber))
            {
                return phoneNumber;
            }

            string onlyNumber = "";
            // -, 숫자 외의 문자를 제거하고 숫자만으로 phoneNumber를 셋
            foreach (char ch in phoneNumber)
            {
                if ((ch >= '0') && (ch <= '9'))
                {
                    onlyNumber = onlyNumber + ch;
                }
                else if (ch == '-')
                {
                    continue;
                }
                else
                {
                    return "";
                }
            }

            Regex regex = null;
            string replacement = "";

            // 전화번호의 0~2번 문자가 "02"이면 지역번호 2자리 + 전화번호, 
            // 아니면 지역번호 3자리 + 전화번호로 구한다.
            switch (onlyNumber.Length)
            {
                // Lengths 5 to 8 cover numbers without a full area code: "12345" gives "123-45",
                // "0212345" gives "02-1234-5" and "12345678" gives "1234-5678".
                case 5:
                        if (onlyNumber.Substring(0, 2) == "02")
                        {
                            regex = new Regex(@"(\d{2})(\d{3})");
                            replacement = "$1-$2";
                        }
                        else
                        {
                            regex = new Regex(@"(\d{3})(\d{2})");
                            replacement = "$1-$2";
                        }
                    break;
                case 6:
                        if (onlyNumber.Substring(0, 2) == "02")
                        {
                            regex = new Regex(@"(\d{2})(\d{4})");
                            replacement = "$1-$2";
                        }
                        else
                        {
                            regex = new Regex(@"(\d{3})(\d{3})");
                            replacement = "$1-$2";
                        }
                    break;
                case 7:
                        if (onlyNumber.Substring(0, 2) == "02")
                        {
                            regex = new Regex(@"(\d{2})(\d{4})(\d{1})");
                            replacement = "$1-$2-$3";
                        }
                        else
                        {
                            regex = new Regex(@"(\d{3})(\d{4})");
                            replacement = "$1-$2";
                        }
                    break;
                case 8:
                        if (onlyNumber.Substring(0, 2) == "02")
                        {
                            regex = new Regex(@"(\d{2})(\d{4})(\d{2})");
                            replacement = "$1-$2-$3";
                        }
                        else
                        {
                            regex = new Regex(@"(\d{4})(\d{4})");
                            replacement = "$1-$2";
                        }
                    break;
                case 9:
                        if (onlyNumber.Substring(0, 2) == "02")
                        {
                            regex = new Regex(@"(\d{2})(\d{3})(\d{4})");
                            replacement = "$1-$2-$3";
                        }
                        else  if (onlyNumber.Substring(0, 4) == "0505")
                        {
                            // Nine digits with a 0505 prefix are split 4-4-1, so "050512345" gives
                            // "0505-1234-5". Other nine-digit numbers split 3-3-3, except that
                            // "021234567" gives "02-123-4567".
                            regex = new Regex(@"(\d{4})(\d{4})(\d{1})");
                            replacement = "$1-$2-$3";
                        }
                        else
                        {
                            regex = new Regex(@"(\d{3})(\d{3})(\d{3})");
                            replacement = "$1-$2-$3";
                        }
                    break;
                // Ten digits: "0212345678" gives "02-1234-5678" and "0311234567" gives
                // "031-123-4567".
                case 10:
                        if (onlyNumber.Substring(0, 2) == "02")
                        {
                            regex = new Regex(@"(\d{2})(\d{4})(\d{4})");
                            replacement = "$1-$2-$3";
                        }
                        else if (onlyNumber.Substring(0, 4) == "0505")
                        {
                            regex = new Regex(@"(\d{4})(\d{4})(\d{2})");
                            replacement = "$1-$2-$3";
                        }
                        else
                        {
                            regex = new Regex(@"(\d{3})(\d{3})(\d{4})");
                            replacement = "$1-$2-$3";
                        }
                    break;
                // Eleven digits have no "02" branch, so only a 0505 prefix changes the split:
                // "01012345678" gives "010-1234-5678" and "05051234567" gives "0505-1234-567".
                case 11:
                        if (onlyNumber.Substring(0, 4) == "0505")
                        {
                            regex = new Regex(@"(\d{4})(\d{4})(\d{3})");
                            replacement = "$1-$2-$3";
                        }
                        else
                        {
                            regex = new Regex(@"(\d{3})(\d{4})(\d{4})");
                            replacement = "$1-$2-$3";
                        }
                    break;
                // Twelve digits are always split 4-4-4, whatever the prefix.
                case 12:
                    regex = new Regex(@"(\d{4})(\d{4})(\d{4})");
                    replacement = "$1-$2-$3";
                    break;
                // Reached for fewer than 5 or more than 12 digits, including input made only of
                // dashes. The original text comes back with its dashes, so "1-2" stays "1-2".
                default:
                    // 넘어온 문자열이 전화번호와 무관하다고 보고 그냥 리턴
                    return phoneNumber;
            }

            // 전화번호 포맷을 생성하고 리턴.
            string number = regex.Replace(onlyNumber, replacement);
            return number;
        }
        /// <summary>
        /// Applies the same character check as SetTelText, then a fixed split of three digits, two
        /// digits and the rest. "1234567890" gives "123-45-67890" and "123456" gives "123-45-6".
        /// Only 5 to 10 digits are formatted; other lengths return the input unchanged.
        /// </summary>
        public static string SetCoText(string phoneNumber)
        {
            if (string.IsNullOrEmpty(phoneNumber))
            {
                return phoneNumber;
            }

            string onlyNumber = "";
            // -, 숫자 외의 문자를 제거하고 숫자만으로 phoneNumber를 셋
            foreach (char ch in phoneNumber)
            {
                if ((ch >= '0') && (ch <= '9'))
                {
                    onlyNumber = onlyNumber + ch;
                }
                else if (ch == '-')
                {
                    continue;
                }
                else
                {
                    return "";
                }
            }

            Regex regex = null;
            string replacement = "";

            switch (onlyNumber.Length)
                
            {
                case 5:
                   
                        regex = new Regex(@"(\d{3})(\d{2})");
                        replacement = "$1-$2";
                    
                    break;
                case 6:
                        regex = new Regex(@"(\d{3})(\d{2})(\d{1})");
                        replacement = "$1-$2-$3";
                    break;
                case 7:
                        regex = new Regex(@"(\d{3})(\d{2})(\d{2})");
                        replacement = "$1-$2-$3";
                    break;
                case 8:
                        regex = new Regex(@"(\d{3})(\d{2})(\d{3})");
                        replacement = "$1-$2-$3";
                    break;
                case 9:
                        regex = new Regex(@"(\d{3})(\d{2})(\d{4})");
                            replacement = "$1-$2-$3";
                    break;
                case 10:
                        regex = new Regex(@"(\d{3})(\d{2})(\d{5})");
                            replacement = "$1-$2-$3";
                    break;
               
                default:
                    // 넘어온 문자열이 전화번호와 무관하다고 보고 그냥 리턴
                    return phoneNumber;
            }

            // 전화번호 포맷을 생성하고 리턴.
            string number = regex.Replace(onlyNumber, replacement);
            return number;
        }
        /// <summary>
        /// Autocompletes a ComboBox while the user types, fed from its KeyPress event. It works out
        /// the text the key would produce and looks for the first item that starts with it. If one
        /// exists, it shows that item with the completed tail selected and marks the key handled so
        /// the box does not insert it again. With no match, the key is left to the box's default
        /// handling.
        /// </summary>
        public static void AutoComplete(System.Windows.Forms.ComboBox cb,
            System.Windows.Forms.KeyPressEventArgs e)
        {
            string findStr = "";

            // KeyChar 8 is the backspace character.
            if (e.KeyChar == 8) //delete
            {
                //한글자남았을땐 지나치자
                if (cb.SelectionStart <= 1)
                {
                    // With the caret at position 0 or 1, a backspace empties the box and returns
                    // without setting Handled, so the box still processes the key on its now empty
                    // text.
                    cb.Text = "";
                    return;
                }
                //뒤에서부터 한글자지울떈 전체에서 한글자 지우자
                if (cb.SelectionLength == 0)
                    findStr = cb.Text.Substring(0, cb.Text.Length - 1);
                else//문자만쭉배꼇을때는 남은것에서 한글자 지우자
                    findStr = cb.Text.Substring(0, cb.SelectionStart - 1);
            }
            else
            {
                // When nothing is selected, the typed key is appended to the whole text, even if
                // the caret sits mid-text. With a selection, everything from the selection start
                // onward is replaced by the key.
                if (cb.SelectionLength == 0)
                    findStr = cb.Text + e.KeyChar;
                else
                    findStr = cb.Text.Substring(0, cb.SelectionStart) + e.KeyChar;
            }

            int find = -1;

            // FindString matches items by prefix, ignoring case, and returns the first matching
            // index or -1.
            find = cb.FindString(findStr);//완성되는단어찾기

            if (find != -1)
            {
                // Clearing SelectedText and then selecting the item leaves the full item text in
                // the box. Starting the selection after the typed prefix highlights only the
                // completed part, so typing "Se" against the item "Seoul" shows "Seoul" with "oul"
                // selected.
                cb.SelectedText = "";
                cb.SelectedIndex = find;
                cb.SelectionStart = findStr.Length;
                cb.SelectionLength = cb.Text.Length;
                e.Handled = true;
            }
        } 
        /// <summary>
        /// Returns the Korean label for an order-state code, taken from the first matching branch.
        /// "9" becomes 도착 (arrived), both cancel codes become 취소, and unrecognised codes give "".
        /// </summary>
        public static string ConvertStateToText(string strOState,string strAccept)
        {
            string temp = "";
            if (strOState == M_ORDER_RESERVE_STATE )
            {
                temp = "예약" ;
            }
            else if (strOState == M_ORDER_ACCEPT_STATE )
            {
                temp = "접수" ;
            }
            else if (strOState == M_ORDER_ORDER_STATE )
            {
                temp = "접수중" ;
            }
            else if ( strOState == M_ORDER_ALLOCATE_STATE )
            {
                temp = "배차";
            }
            else if (strOState == M_ORDER_PICKUP_STATE )
            {
                temp = "픽업" ;
            }
            else if ( strOState == M_ORDER_HOLE_STATE )
            {
                temp = "도착";
            }
            else if (strOState == M_ORDER_DRIVER_CANCEL_STATE || strOState == M_ORDER_SHOP_CANCEL_STATE)
            {
                temp = "취소" ;
            }
            else if (strOState == M_ORDER_COMPLETED )
            {
                temp = "완료";
            }
            else if ( strOState == M_ORDER_NO_ACCEPT_STATE )
            {
                temp = "접수대기중" ;
            }
            else if (strOState == M_ORDER_WAIT_STATE )
            {
                temp = "대기";
            }
            // A non-empty strAccept is appended in parentheses after every 접수 is removed from it.
            // Code "2" with "전화접수" gives "접수(전화)", and an unknown code with "X" gives "(X)".
            // strAccept must not be null.
            if ( strAccept.Length > 0 )
            {
                string strTemp = strAccept.Replace("접수", "");

				return temp + "(" +strTemp + ")";
            }
            return temp;
        }
        /// <summary>
        /// Labels hall (table) orders with a mapping separate from ConvertStateToText. "3" is 추가주문,
        /// "4" 주문대기, "9" 세팅완료 and "10" 결제완료. Codes with no branch here, such as "0", "5" or "11",
        /// give "".
        /// </summary>
        public static string ConvertHallStateToText(string strOState)
        {
            string temp ="" ;
            if ( strOState == M_ORDER_RESERVE_STATE  )
            {
                temp = "예약";
            }
            else if ( strOState == M_ORDER_ACCEPT_STATE )
            {
                temp = "접수";
            }
            else if ( strOState == M_ORDER_ADD )
            {
                temp = "추가주문";
            }
            else if ( strOState == STR_ORDER_WAIT )
            {
                temp = "주문대기";
            }
            else if ( strOState == M_ORDER_PICKUP_STATE )
            {
                temp = "픽업";
            }
            else if ( strOState == M_ORDER_DRIVER_CANCEL_STATE || strOState == M_ORDER_SHOP_CANCEL_STATE)
            {
                temp = "취소";
            }
            else if ( strOState == M_ORDER_COMPLETED )
            {
                temp = "결제완료";
            }
            else if (strOState == M_ORDER_SHOP_PACKAGE_DELIVERY )
            {
                temp = "배달포장";
            }
            else if ( strOState == M_ORDER_WAIT_STATE )
            {
                temp = "대기";
            }
            else if (strOState == M_ORDER_SHOP_PACKAGE_PICKUP)
            {
                temp = "픽업포장";
            }
            else if (strOState == M_ORDER_SHOP_SETTING)
            {
                temp = "세팅완료";
            }
            return temp;
        }
        /// <summary>
        /// Reverses the label methods by substring search, so the order of the tests matters. 접수중
        /// and 접수대기중 are checked before 접수, because the shorter word is contained in each of them.
        /// A label with a parenthesised suffix, such as "접수(전화)", still matches. Text that matches
        /// nothing gives "".
        /// </summary>
        public static string ConvertTextToState(string strText)
        {
            string temp = "";
            if (strText.Contains("예약"))
            {
                temp = M_ORDER_RESERVE_STATE;
            }
            else if (strText.Contains("접수중"))
            {
                temp = M_ORDER_ORDER_STATE;
            }
            else if (strText.Contains("접수대기중"))
            {
                temp = M_ORDER_NO_ACCEPT_STATE;
            }
            else if (strText.Contains("접수"))
            {
                temp = M_ORDER_ACCEPT_STATE;
            }
            else if (strText.Contains("배차"))
            {
                temp = M_ORDER_ALLOCATE_STATE;
            }
            else if (strText.Contains("픽업"))
            {
                temp = M_ORDER_PICKUP_STATE;
            }
            else if(strText.Contains("세팅완료"))
            {
                // 세팅완료 is tested before 완료 because it contains it. It maps to the same "9" as 도착.
                temp = M_ORDER_HOLE_STATE; 
            }
            else if (strText.Contains("도착"))
            {
                temp = M_ORDER_HOLE_STATE; 
            }
            else if (strText.Contains("취소"))
            {
                // Every label containing 취소 maps to the shop-cancel code "51", whichever cancel
                // code produced it.
                temp = M_ORDER_SHOP_CANCEL_STATE;
            }
            else if (strText.Contains("완료") )
            {
                temp = M_ORDER_COMPLETED;
            }
            else if (strText.Contains("대기"))
            {
                temp = M_ORDER_WAIT_STATE;
            }

            return temp;
        }
        /// <summary>
        /// Replaces every single and double quote with a backtick, so It's becomes It`s. Nothing
        /// else changes.
        /// </summary>
        public static string ReplaceSqlText(string strText)
        {
            strText = strText.Replace('\'', '`');
            strText = strText.Replace('"', '`');
            return strText;
        }
        /// <summary>
        /// Works like ReplaceSqlText and also turns every '/' into '-', so "A/B" becomes "A-B".
        /// </summary>
        public static string ChangeSqlText(string strText)
        {
            strText = strText.Replace('\'', '`');
            strText = strText.Replace('"', '`');
            strText = strText.Replace('/', '-');
            return strText;
        }
        /// <summary>
        /// Drops existing commas, then inserts one every three characters counting from the right.
        /// "1234567" and "12,34567" both give "1,234,567". Three or fewer characters stay as they
        /// are.
        /// </summary>
        public static string SetTextNumber(string strNumber)
        {
            string sR = "";
            string[] arrR = strNumber.Split(',');
            foreach (string s in arrR)
            {
                sR = sR + s;
            }
            int i = 0;
            int iLen = sR.Length % 4;
            // i counts the commas already inserted, since each one shifts later positions. For
            // "1234567", j=3 puts a comma at index 4 ("1234,567"), then j=6 puts one at 8-6-1=1
            // ("1,234,567"). j=9 fails 9 < 9-2, which ends the loop.
            for (int j = 3; j < sR.Length - i; j += 3)
            {
                sR = sR.Insert(sR.Length - j - i, ",");
                i = i + 1;
            }
            return sR;
        }
        /// <summary>
        /// Fills cbxTime with the m_iReqTime minutes that are at least ShopOrderReqTime plus
        /// AgencyOrderDelayTime. It selects the entry equal to that sum and shows the sum on the
        /// main form through SetDelayTime. With a sum of 15, the list runs from "15" to "90" and
        /// "15" is selected.
        /// </summary>
        public static void InitReqTime(System.Windows.Forms.ComboBox cbxTime)
        {
            cbxTime.Items.Clear();
            foreach (int stime in Define.m_iReqTime)
            {
                if (stime >= MainManager.Instance.ShopOrderReqTime + MainManager.Instance.AgencyOrderDelayTime)
                {
                    cbxTime.Items.Add(stime.ToString());
                }
            }
            int iindex = MainManager.Instance.ShopOrderReqTime + MainManager.Instance.AgencyOrderDelayTime;
            // If the sum is not one of the listed values, say 12, FindStringExact returns -1 and
            // nothing is selected, while the list still starts at 15. A sum above 90 leaves the
            // list empty.
            cbxTime.SelectedIndex = cbxTime.FindStringExact(iindex.ToString());
            MainManager.Instance.FrmMain.SetDelayTime(iindex);
        }

        /// <summary>
        /// Shows up to three quick-pick buttons for the first allowed request times, using the same
        /// lower bound as InitReqTime. Buttons without a value stay hidden. A sum of 10 gives 10분,
        /// 15분 and 20분; a sum of 85 shows only 85분 and 90분.
        /// </summary>
        public static void InitBtnTime(System.Windows.Forms.Button btnTime1, System.Windows.Forms.Button btnTime2, System.Windows.Forms.Button btnTime3)
        {
            int icnt = 0;
            btnTime1.Visible = false;
            btnTime2.Visible = false;
            btnTime3.Visible = false;
            foreach (int stime in Define.m_iReqTime)
            {
                if (stime >= MainManager.Instance.ShopOrderReqTime + MainManager.Instance.AgencyOrderDelayTime)
                {
                    if (icnt == 0)
                    {
                        // m_iReqTime starts at 0 and rises, so 0 can only be the first allowed
                        // value. That is why only btnTime1 can ever show 즉시 (immediately).
                        if (stime == 0)
                        {
                            btnTime1.Text = "즉시";
                        }
                        else
                        {
                            btnTime1.Text = stime.ToString() + "분";
                        }
                        btnTime1.Visible = true;
                    }
                    else if (icnt == 1)
                    {
                        btnTime2.Text = stime.ToString() + "분";
                        btnTime2.Visible = true;
                    }
                    else if (icnt == 2)
                    {
                        btnTime3.Text = stime.ToString() + "분";
                        btnTime3.Visible = true;
                    }
                    icnt++;
                } 
            }
        }

        /// <summary>
        /// Labels client pay codes 1, 3, 10 and 5. Any other value, including 11, gives "".
        /// </summary>
        public static string NumClientPayTypeToString(int iPayType)
        {
            //0003(2) 결제방법(1.현금, 3.카드, 10.선불,5.쿠폰)
            string payType = "";
            if (iPayType == Define.NUM_PAY_TYPE_CLIENT_CARD_3)
            {
                payType = "카드";
            }
            else if (iPayType == Define.NUM_PAY_TYPE_CLIENT_CASH_1)
            {
                payType = "현금";
            }
            else if (iPayType == Define.NUM_PAY_TYPE_CLIENT_ADVANCE_10)
            {
                payType = "선불";
            }
            else if (iPayType == Define.NUM_PAY_TYPE_CLIENT_COUPON_5)
            {
                payType = "쿠폰";
            }
            return payType;
        }

        /// <summary>
        /// Starts from the cash label, so server code 0 and any value outside 1 to 3 both give 현금.
        /// </summary>
        public static string ServerPayTypeToString(int i)
        {
            string type = "현금";
            switch (i)
            {
                case NUM_PAY_TYPE_SERVER_CARD_1:
                    type = "카드";
                    break;
                case NUM_PAY_TYPE_SERVER_ADVANCE_2:
                    type = "선불";
                    break;
                case NUM_PAY_TYPE_SERVER_COUPON_3:
                    type = "쿠폰";
                    break;
                default:
                    break;
            }
            return type;
        }

        /// <summary>
        /// Labels server pay states 0 to 6, 11 and 12. Other values give "".
        /// </summary>
        public static string NumPayStateToString(int iPayState)
        {
            //0005(1)	결제상태(0.미결제, 1.카드, 2.카드취소, 3.현금, 4.현금취소, 5.선불(제주도선불처리),6.쿠폰)
            //     		    11.분할결제,12.분할결제취소 
            string state = "";
            if (iPayState == NUM_PAY_STATE_SERVER_NOT_PAY_0)
            {
                state = "미결제";
            }
            else if (iPayState == NUM_PAY_STATE_SERVER_CARD_1)
            {
                state = "카드";
            }
            else if (iPayState == NUM_PAY_STATE_SERVER_CARD_CANCEL_2)
            {
                state = "카드취소";
            }
            else if (iPayState == NUM_PAY_STATE_SERVER_CASH_3)
            {
                state = "현금";
            }
            else if (iPayState == NUM_PAY_STATE_SERVER_CASH_CANCEL_4)
            {
                state = "현금취소"; 
            }
            else if (iPayState == NUM_PAY_STATE_SERVER_ADVANCE_5)
            {
                //Advance
                state = "선불";
            }
            else if (iPayState == NUM_PAY_STATE_SERVER_COUPON_6)
            {
                //COUPON
                state = "쿠폰";
            }
            else if (iPayState == NUM_PAY_STATE_SERVER_PART_11)
            {
                state = "분할";
            }
            else if (iPayState == NUM_PAY_STATE_SERVER_PART_CANCEL_12)
            {
                state = "분할결제취소";
            }
            return state;
        }

        /// <summary>
        /// Maps client code text to the server numbering. Unknown text, "11" or null falls through
        /// to 0, the same result as cash.
        /// </summary>
        public static int NumStringClientPayTypeToServerNum(string strPayKind)
        {
            int payType = 0;
            if (strPayKind == NUM_STR_PAY_TYPE_CLIENT_CASH_1)
            {
                payType = NUM_PAY_TYPE_SERVER_CASH_0;
            }
            else if (strPayKind == NUM_STR_PAY_TYPE_CLIENT_CARD_3)
            {
                payType = NUM_PAY_TYPE_SERVER_CARD_1;
            }
            else if (strPayKind == NUM_STR_PAY_TYPE_CLIENT_ADVANCE_10)
            {
                payType = NUM_PAY_TYPE_SERVER_ADVANCE_2;
            }
            else if (strPayKind == NUM_STR_PAY_TYPE_CLIENT_COUPON_5)
            {
                payType = NUM_PAY_TYPE_SERVER_COUPON_3;
            }
            return payType;
        }

        /// <summary>
        /// Inverse of NumStringClientPayTypeToServerNum. It starts from "1", so an unknown server
        /// code is reported as client cash.
        /// </summary>
        public static string NumServerPayTypeToClientNumString(int iPayType)
        {
            String numString = NUM_STR_PAY_TYPE_CLIENT_CASH_1;
            if (iPayType == NUM_PAY_TYPE_SERVER_CASH_0)
            {
                numString = Define.NUM_STR_PAY_TYPE_CLIENT_CASH_1;
            }
            else if (iPayType == NUM_PAY_TYPE_SERVER_CARD_1)
            {
                numString = Define.NUM_STR_PAY_TYPE_CLIENT_CARD_3;
            }
            else if (iPayType == NUM_PAY_TYPE_SERVER_ADVANCE_2)
            {
                numString = Define.NUM_STR_PAY_TYPE_CLIENT_ADVANCE_10;
            }
            else if (iPayType == NUM_PAY_TYPE_SERVER_COUPON_3)
            {
                numString = Define.NUM_STR_PAY_TYPE_CLIENT_COUPON_5;
            }
            return numString;
        }

        /// <summary>
        /// Chains the conversions: "2" parses to 2, becomes client "10", parses to 10 and gives 선불.
        /// The middle step always yields one of the four known client codes, so the result is never
        /// empty. Non-numeric text parses to 0 and gives 현금.
        /// </summary>
        public static string ServerPayTypeToString(string strPayType)
        {
            return NumClientPayTypeToString(Define.atoi(NumServerPayTypeToClientNumString(Define.atoi(strPayType))));
        }

        /// <summary>
        /// Parses an integer leniently. Null or empty gives 0, and a leading '-' negates the
        /// result. Parsing stops at the first character that is not a digit, space or comma, so
        /// "1,234" gives 1234 and "12a3" gives 12.
        /// </summary>
        public static int atoi(string str)
        {
            if (str == null) return 0;
            if (str == "") return 0;
            //  Convert str to integer
            int len = str.Length;
            char[] ch = new char[len + 1];
            int i = 0;
            int iResult = 0;
            int iDigit = 0;
            bool bMinus = false;
            int start = 0;
            for (i = 0; i < len; i++)
            {
                ch[i] = str[i];
            }
            //  Is negative ?
            if (ch[0] == '-')
            {
                bMinus = true;
                start = 1;
            }
            //	Convert str to numerical value
            for (i = start; i < len; i++)
            {
                // Spaces and commas are skipped wherever they appear, so "1 000" gives 1000.
                if (ch[i] == ' ' || ch[i] == ',')
                {
                    continue;
                }
                if ((ch[i] < '0') || (ch[i] > '9'))
                {
                    break;
                }
                // Subtracting 48, the character code of '0', turns the digit character into its
                // value.
                iDigit = ch[i];
                iDigit -= 48;
                // When i is 0, iResult is still 0, so the skipped multiply changes nothing. There is
                // no overflow check, so more than about ten digits wrap around int.
                if (i > 0)
                {
                    iResult *= 10;
                }
                iResult += iDigit;
            }
            // The sign is applied once, at the end: "-1,2" accumulates 12 and returns -12, and "-"
            // alone returns 0.
            if (bMinus)
            {
                iResult = -(iResult);
            }
            return iResult;
        }
        /// <summary>
        /// Parses the same lenient way in base nBase, taking digit values from Uri.FromHex, so the
        /// letters a to f count in either case. atoi("ff", 16) gives 255, and atoi("102", 2) stops
        /// at '2' and gives 2.
        /// </summary>
        public static int atoi(string str, int nBase)
        {
            if (str == null) return 0;
            if (str == "") return 0;
            //  Convert str to integer
            int len = str.Length;
            char[] ch = new char[len + 1];
            int i = 0;
            int iResult = 0;
            int iDigit = 0;
            bool bMinus = false;
            int start = 0;
            for (i = 0; i < len; i++)
            {
                ch[i] = str[i];
            }
            //  Is negative ?
            if (ch[0] == '-')
            {
                bMinus = true;
                start = 1;
            }
            //	Convert str to numerical value
            for (i = start; i < len; i++)
            {
                // Unlike the one-argument atoi, a space ends the number here, so "12 34" gives 12.
                // nBase is the number base: atoi("0B", 16) gives 11.
                if (ch[i] == ' ') break;
                if (ch[i] == ',')
                {
                    continue;
                }
                // Only 0-9 and a-f are hex digits, so any base above 16 accepts the same digits as
                // base 16.
                if (!Uri.IsHexDigit(ch[i]) || Uri.FromHex(ch[i]) >= nBase)
                {
                    break;
                }
                iDigit = Uri.FromHex(ch[i]);
                if (i > 0)
                {
                    iResult *= nBase;
                }
                iResult += iDigit;
            }
            if (bMinus)
            {
                iResult = -(iResult);
            }
            return iResult;
        }
    }
}
