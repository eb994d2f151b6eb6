/*
 * Handles delivery registration, hall-order confirmation, list downloads from the shop's PHP
 * server, and address and order-text helpers, all as static members sharing state through
 * MainManager.Instance. CallDelivery checks an order's phone, address memo and coordinates, remaps
 * its payment state, may ask for a reservation time, then sends it with
 * QuickServerPacketManager.SendInsertOrderList and writes it back through OrderListTbl.
 * OrderConfirm walks OrderHallTableList and, for each confirmed order in local state "4", either
 * routes it into CallDelivery or sends it as an order paper. jsonBoardList and
 * jsonShopHallTableList each clear a MainManager list, fetch JSON by a blocking HTTP GET, and turn
 * each row of the "data" array into a record. IsRoadAddress classifies an address by the suffixes
 * of its space-separated words, and ParseTable turns newline-separated text into SOrderList
 * records with a stage counter.
 */
using System;
using System.Collections;
using System.Net;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Net.Json;
using System.Data.Common;

namespace SelsaTo
{
    public partial class Util
    {
        public static bool CallDelivery(SOrderList orderList, bool bWait, string building
            , string road, bool bPassMap)
        {
            bool bResult = false;

            // An order whose hall/delivery field already holds the delivery label is refused, so
            // it is not registered a second time.
            if(orderList.m_strHallorDelivery == "배달")
            {
                Util.MessageBoxShow("이미 배달등록된 주문입니다.", "Call Delivery");
                return false;
            }

            // Lengths are counted in bytes of Encoding.Default, not in characters. ASCII digits
            // and dashes take one byte each, so "010-1234-5678" is 13 bytes and passes.
            if(Encoding.Default.GetBytes(orderList.m_strCustomerTel).Length > 14)
            {
                Util.MessageBoxShow("전화번호 길이가 맞지않습니다.", "Call Delivery");
                return false;
            }

            // Under a code page that stores each Hangul syllable in two bytes, 120 syllables make
            // 240 bytes, which matches the limit in the message.
            if(Encoding.Default.GetBytes(orderList.m_strAddrMemo).Length > 240)
            {
                Util.MessageBoxShow("주소는 한글 120자까지만 입력하실수 있습니다.", "Call Delivery");
                return false;
            }
            
            string[] strAddrs = orderList.m_strAddrMemo.Trim().Split('/');
            // Only the first '/' splits the address. Everything after it, including any later
            // slashes, goes into m_strAddr2. A slash at index 0 leaves m_strAddr1 empty.
            int ndx = orderList.m_strAddrMemo.IndexOf('/');
            if (ndx > -1)
            {
                orderList.m_strAddr1 = orderList.m_strAddrMemo.Substring(0, ndx);
                orderList.m_strAddr2 = orderList.m_strAddrMemo.Substring(ndx+1);
            }
            else
            {
                // With no slash, the whole memo is the address, so the byte check below tests it.
                orderList.m_strAddr1 = orderList.m_strAddrMemo;
            }

            // The part before the slash must be at least 6 bytes. Under a two-byte code page, a
            // two-syllable address (4 bytes) is refused and a three-syllable one (6 bytes) passes.
            if(Encoding.Default.GetBytes(orderList.m_strAddr1).Length < 6)
            {
                Util.MessageBoxShow("주소가 없으면 배달시대 등록을 할 수 없습니다.", "Call Delivery");
                return false;
            }

            // Only the part before the slash is kept as the lookup address; the detail after the
            // slash is left out.
            orderList.m_strFindAddr = orderList.m_strAddr1;

            {
                // A latitude or longitude below 1.0 counts as not yet known. Geocoding then uses
                // the region prefix plus the whole memo, slash part included, and only the first
                // result returned is kept.
                if (orderList.m_dLat < 1.0 || orderList.m_dLng < 1.0)
                {
                    ArrayList addrLatlongs = AiConvertAddressToLatLngDaum(
                        MainManager.Instance.Sido + " " + orderList.m_strAddrMemo, 1);

                    // A null result resets both coordinates to 0. A non-null but empty list leaves
                    // the earlier values, which are already below 1.
                    if (addrLatlongs != null)
                    {
                        foreach (SLatLngAddr addrLatlong in addrLatlongs)
                        {
                            orderList.m_dLat = addrLatlong.m_dLat;
                            orderList.m_dLng = addrLatlong.m_dLng;
                            break;
                        }
                    }
                    else
                    {
                        //주소가 틀릴경우.
                        orderList.m_dLat = 0;
                        orderList.m_dLng = 0;
                    }
                }
            }

            // When SpDistConfirm is 1 and the coordinates are still unknown, the user is warned
            // and frmMsgInput opens on the order. Only Cancel aborts; any other result goes on,
            // even with coordinates still below 1.
            if (MainManager.Instance.SpDistConfirm == 1)
            {
                if (orderList.m_dLat < 1 || orderList.m_dLng < 1)
                {
                    Util.MessageBoxShow(orderList.m_strAddrMemo + "대한 주소거리를 잡지 못하였습니다. \n주소는 번지까지만 입력해주세요."
                        , "Call Delivery");
                    frmMsgInput frmMsgInput = new frmMsgInput(orderList);
                    if (frmMsgInput.ShowDialog() == DialogResult.Cancel)
                    {
                        return false;
                    }
                }
            }

            
            // An order in local state "1" whose server state is "51" or "52" is refused here,
            // before the state gate below.
            if (orderList.m_strLocalState == "1")
            {
                if (orderList.m_strServerState == "52" || orderList.m_strServerState == "51")
                {
                    Util.MessageBoxShow("취소된 콜은 다시 예약을 받으실수 없습니다. 접수만 가능합니다.", "Call Delivery");
                    return false;
                }
            }

            // Registration goes ahead only for server state "-1" or "1", or local state "2", "4"
            // or "9". Any other combination shows a message and returns false without touching the
            // table.
            if (orderList.m_strServerState == "-1"
                || orderList.m_strServerState == "1"
                || orderList.m_strLocalState == "2"
                || orderList.m_strLocalState == "4"
                || orderList.m_strLocalState == "9" )
            {

                if (orderList.m_strPayState == "1")
                {
                    orderList.m_strNumClientPayType = 3.ToString();
                    orderList.m_strPayState = 1.ToString();	//카드
                }
                else
                if (orderList.m_strPayState == "5")
                {
                    orderList.m_strNumClientPayType = 10.ToString();
                    orderList.m_strPayState = 2.ToString();	//수표
                }
                else
                if (orderList.m_strPayState == "6")
                {
                    orderList.m_strNumClientPayType = 5.ToString();
                    orderList.m_strPayState = 3.ToString();	//계좌이체
                }
                else
                {
                    orderList.m_strPayState = 0.ToString();
                    orderList.m_strNumClientPayType = 1.ToString();
                }

                // To reach this point with local state "1", the server state must be "-1" or "1".
                // Cancelling the reservation dialog returns false before anything is sent or
                // saved.
                if ("1" == orderList.m_strLocalState)
                {
                    frmOrderReserveDlg frmReserve = new frmOrderReserveDlg(orderList);
                    if (frmReserve.ShowDialog() == DialogResult.OK)
                    {
                        orderList.m_strTimeReserve = frmReserve.ReserveDate;
                    }
                    else
                    {
                        return false;
                    }
                }

                OrderListTbl orderListTbl = new OrderListTbl();
                //주문서에 중복으로 데이타를 입력받으려 할때 
                //주문서를 다시 불러들이기 위해서 정보를 가지고 옮.
                orderList.m_byPayType = byte.Parse(orderList.m_strPayState);
                orderList.m_byReserveTime = 0;
                // With m_byReserveTime forced to 0, the reserve flag depends only on m_byReqTime:
                // 0 gives 0, and 15 gives 1 + 0 > 0, so 1. The sum is computed as an int, so it
                // cannot wrap.
                orderList.m_byReserve = (byte)(orderList.m_byReserveTime + orderList.m_byReqTime > 0 ? 1 : 0);

                // The discount is zeroed and the paid flag cleared before the order is sent.
                orderList.m_strDiscountAmt = "0";
                orderList.m_bPay = 0;

                //전화주소 콜센타도 배민 색상처리
                if (orderList.m_strAcceptName == "주문앱" || orderList.m_strAcceptName == "와따")
                {
                    // For the two listed accept names, the order's uid is also stored as text in
                    // m_strBaeminOrderNo.
                    orderList.m_strBaeminOrderNo = orderList.m_uid.ToString();
                }

                orderList.m_strServerState = ((byte)Define.ORDER_STATE.REGIST).ToString();

                // On success, the uid, local id and order paper are kept on MainManager as the
                // last registered delivery. The notice text depends on whether the local state is
                // "20".
                if (QuickServerPacketManager.SendInsertOrderList(orderList, bWait, building, road, bPassMap))
                {
                    MainManager.Instance.RegistDeliveryUid = orderList.m_uid;
                    MainManager.Instance.RegistDeliveryLocalId = orderList.local_uid;
                    MainManager.Instance.RegistDeliveryOrderPaper = orderList.m_strOrderPaper;
                    if (orderList.m_strLocalState == "20")
                    {
                        Util.ShowMsgBox("배달 대기 등록", "배달대행");
                    }
                    else
                    {
                        Util.ShowMsgBox("서버에서 접수중", "배달대행");
                    }
                    orderListTbl.UpdateServerAcceptDate(orderList);
                    bResult = true;
                }
                orderListTbl.UpdateOrderListAll(orderList);

            }
            else
            {
                Util.MessageBoxShow("배달시대 서버에 접수할 수 없습니다.", "Call Delivery");
            }
            return bResult;

        }

        /// <summary>
        /// The outer index i and the inner foreach, which stops at position i, together handle each
        /// hall-table entry once, in list order. Only entries in local state "4" whose confirm
        /// dialog returns OK are processed. The method always returns false.
        /// </summary>
        public static bool OrderConfirm()
        {
            OrderListTbl orderListTbl = new OrderListTbl();

            for (int i = 0; i < MainManager.Instance.OrderHallTableList.Count; i++)
            {
                int pos = 0;
                foreach (SOrderList orderList in MainManager.Instance.OrderHallTableList)
                {
                    if (i == pos)
                    {
                        if (orderList.m_strLocalState == "4")
                        {
                            FormOrderConfirm formOrderConfirm = new FormOrderConfirm(orderList);
                            if (formOrderConfirm.ShowDialog() == DialogResult.OK)
                            {
                                // Server state "7" or "1" sends the order to delivery. The
                                // pay-state string is rebuilt from the stored byte because
                                // CallDelivery reads and remaps m_strPayState.
                                if (orderList.m_strServerState == "7" || orderList.m_strServerState == "1")
                                {
                                    orderList.m_strPayState = orderList.m_byPayType.ToString();

                                    // Splits the first part of the address at its first comma.
                                    // "A,B" gives building "A" and road "B"; with no comma, both
                                    // get the whole string. This reads m_strAddr1 before
                                    // CallDelivery reassigns it from the memo.
                                    int ndx = orderList.m_strAddr1.IndexOf(",");
                                    string building = orderList.m_strAddr1;
                                    string road = orderList.m_strAddr1;
                                    if (ndx > -1)
                                    {
                                        building = orderList.m_strAddr1.Substring(0, ndx);
                                        road = orderList.m_strAddr1.Substring(ndx + 1);
                                    }

                                    // Called with bWait and bPassMap false; its return value is
                                    // not used, so a refusal only shows CallDelivery's own
                                    // message.
                                    CallDelivery(orderList, false, building, road, false);
                                }
                                else
                                {
                                    // Any other server state marks the order as local state "2"
                                    // and sends it as an order paper, stamped with the current
                                    // time in "yyyy-MM-dd HH:mm".
                                    orderList.m_strLocalState = "2";

                                    SOrderPaper orderPaper = new SOrderPaper();

                                    orderList.m_strAcceptDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                                    orderList.m_strTimeReserve = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                                    // Mapping's result replaces the empty SOrderPaper created
                                    // above, so that object only serves as an initial value.
                                    orderPaper = orderListTbl.Mapping(orderList);

                                    QuickServerPacketManager.SendInsertOrderPaper(orderPaper, 1);
                                }
                            }
                        }
                        // Stops the inner scan once position i has been handled, whatever the
                        // state or dialog result.
                        break;
                    }

                    pos++;
                }
            }
            return false;
        }

        /// <summary>
        /// A delay of 0 gives the immediate-notice text; for example, 5 gives "5분 콜처리 지연 알림". The
        /// sound plays first, then the message form opens without blocking the caller.
        /// </summary>
        public static void ShowMessageDelay(int nDelay)
        {
            string strMsg = nDelay.ToString() + "분 콜처리 지연 알림";
            if (nDelay == 0)
            {
                strMsg = "콜처리 즉시 알림";
            }

            CallPlaySound("msg.wav");

            FormMessage narmMsg = new FormMessage(strMsg, 180);
            narmMsg.Show();
        }

        /// <summary>
        /// BoardList is cleared before the request, so a failed request leaves it empty, and a
        /// failure partway through leaves only the rows added so far. Errors of any kind are
        /// written to the console and are not passed to the caller.
        /// </summary>
        public static void jsonBoardList()
        {
            if(MainManager.Instance.BoardList != null)
            {
                MainManager.Instance.BoardList.Clear(); 
            }

            string src;

            // Only {0} is a format placeholder; the server host is joined in by concatenation
            // before formatting.
            src = string.Format("http://" + Define.sServerPHP
                + "/Shop/jsonBoardList.php?sp_code={0}"
                , MainManager.Instance.SpCode);


            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(src);
                request.Method = "GET";
                request.Credentials = CredentialCache.DefaultCredentials;
                // GetResponse blocks the calling thread until the server answers. A failing HTTP
                // status raises a WebException, which the catch below handles.
                WebResponse response = request.GetResponse();
                Stream st = response.GetResponseStream();
                Console.WriteLine(((HttpWebResponse)response).StatusDescription);

                Stream stream = response.GetResponseStream();
                StreamReader sr = new StreamReader(stream);
                string sValue = sr.ReadToEnd();
                sr.Close();

                response.Close();

                // JSON Parser
                JsonTextParser parser = new JsonTextParser();
                // The body is wrapped in brackets so the parser always returns an array whose
                // first element is the response object. That is why items[0] is read next.
                JsonObject objectVal = parser.Parse("[" + sValue + "]");

                JsonUtility.GenerateIndentedJsonText = false;

                JsonArrayCollection items = (JsonArrayCollection)objectVal;
                if (items.Count > 0)
                {
                    JsonObjectCollection mitems = (JsonObjectCollection)items[0];
                    // Rows are read only when "status" is the string "1". A missing key or a value
                    // that is not a string makes the cast or lookup throw, which ends the method
                    // in the catch.
                    if (((string)mitems["status"].GetValue()).Equals("1"))
                    {
                        JsonArrayCollection jarray = (JsonArrayCollection)mitems["data"];

                        for (int i = 0; i < jarray.Count; i++)
                        {
                            JsonObjectCollection jTemp =
                                        (JsonObjectCollection)jarray[i];

                            SBoardList boardList = new SBoardList();
                            // Every field is read as a string; uid and valid are converted with
                            // atoi.
                            boardList.m_uid = atoi((string)jTemp["uid"].GetValue());
                            boardList.m_strTitle = (string)jTemp["title"].GetValue();
                            boardList.m_strUrl = (string)jTemp["url"].GetValue();
                            boardList.m_strLogDate = (string)jTemp["reg_date"].GetValue();
                            boardList.m_valid = atoi((string)jTemp["valid"].GetValue());

                            MainManager.Instance.BoardList.Add(boardList);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
            }
        }

        /// <summary>
        /// Same request and parse pattern as jsonBoardList, but each row becomes a hall SOrderList
        /// passed to OrderListTbl.InsertOrderList. The count log and the form refreshes after the
        /// try run even when the request or parsing failed.
        /// </summary>
        public static void jsonShopHallTableList()
        {
            if(MainManager.Instance.OrderHallTableList != null)
            {
                MainManager.Instance.OrderHallTableList.Clear(); 
            }

            string src;

            src = string.Format("http://" + Define.sServerPHP
                + "/Shop/jsonShopHallTableList.php?sp_code={0}"
                , MainManager.Instance.SpCode);


            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(src);
                request.Method = "GET";
                request.Credentials = CredentialCache.DefaultCredentials;
                WebResponse response = request.GetResponse();
                Stream st = response.GetResponseStream();
                Console.WriteLine(((HttpWebResponse)response).StatusDescription);

                Stream stream = response.GetResponseStream();
                StreamReader sr = new StreamReader(stream);
                string sValue = sr.ReadToEnd();
                sr.Close();

                response.Close();

                // JSON Parser
                JsonTextParser parser = new JsonTextParser();
                JsonObject objectVal = parser.Parse("[" + sValue + "]");

                JsonUtility.GenerateIndentedJsonText = false;

                JsonArrayCollection items = (JsonArrayCollection)objectVal;
                if (items.Count > 0)
                {
                    JsonObjectCollection mitems = (JsonObjectCollection)items[0];
                    if (((string)mitems["status"].GetValue()).Equals("1"))
                    {
                        JsonArrayCollection jarray = (JsonArrayCollection)mitems["data"];

                        OrderListTbl orderListTbl = new OrderListTbl();

                        for (int i = 0; i < jarray.Count; i++)
                        {
                            JsonObjectCollection jTemp =
                                        (JsonObjectCollection)jarray[i];

                            SOrderList orderList = new SOrderList();
                            orderList.m_uid = atoi((string)jTemp["uid"].GetValue());
                            orderList.local_uid = atoi((string)jTemp["local_uid"].GetValue());
                            orderList.m_strTableNo = (string)jTemp["table_num"].GetValue();
                            orderList.m_nTable = atoi(orderList.m_strTableNo);
                            orderList.m_strOrderPaper = (string)jTemp["order_list"].GetValue();
                            orderList.m_strLocalState = (string)jTemp["o_state"].GetValue();

                            orderList.m_strAcceptDate = (string)jTemp["time_accept"].GetValue();
                            orderList.m_strOrderMoney = (string)jTemp["order_price"].GetValue();

                            orderList.m_strPoint = (string)jTemp["order_point"].GetValue();
                            // The customer name falls back from user_id to reserve_name to o_name,
                            // and finally to an empty string, whenever the cast value is null.
                            orderList.m_strCustomerName = (string)jTemp["user_id"].GetValue();
                            if (orderList.m_strCustomerName == null)
                            {
                                orderList.m_strCustomerName = (string)jTemp["reserve_name"].GetValue();
                            }
                            if (orderList.m_strCustomerName == null)
                            {
                                orderList.m_strCustomerName = (string)jTemp["o_name"].GetValue();
                            }
                            if (orderList.m_strCustomerName == null)
                            {
                                orderList.m_strCustomerName = "";
                            }

                            orderList.m_strTimeReserve = (string)jTemp["time_reserve"].GetValue();
                            // pay_type goes through atoi and is then cast to byte; Define converts
                            // that server pay type into the client's number string.
                            orderList.m_byPayType = (byte)atoi((string)jTemp["pay_type"].GetValue());
                            orderList.m_strNumClientPayType = Define.NumServerPayTypeToClientNumString(orderList.m_byPayType);
                            orderList.m_strShopMemo = (string)jTemp["sp_memo"].GetValue();
                            orderList.m_strAcceptName = (string)jTemp["accept_name"].GetValue();
                            orderList.m_strCustomerTel = (string)jTemp["customer_tel"].GetValue();
                            orderList.m_iDayCount = atoi((string)jTemp["order_day_count"].GetValue());
                            orderList.m_strAddrMemo = (string)jTemp["memo"].GetValue();
                            orderList.m_strMemberUid = (string)jTemp["reserve_man"].GetValue();
                            // byte.Parse throws on null, non-numeric or values above 255. Such a
                            // row ends the loop in the catch, so the rows after it are not
                            // inserted.
                            orderList.m_byteReserve = byte.Parse((string)jTemp["reserve_flag"].GetValue());
                            orderList.m_bPay = byte.Parse((string)jTemp["is_pay"].GetValue());
                            orderList.m_strServerState = (string)jTemp["start_state"].GetValue();
                            orderList.m_strDiscountAmt = (string)jTemp["discount_amt"].GetValue();
                            orderList.m_strOrderMoney = (string)jTemp["origin_price"].GetValue();
                            orderList.m_strRestMoney = orderList.m_strOrderMoney;

                            // Rebuilding the string from m_nTable makes the stored table number
                            // the decimal text of atoi's result.
                            orderList.m_strTableNo = orderList.m_nTable.ToString();
                            orderList.m_strServerAcceptDate = orderList.m_strAcceptDate;
                            // Fixed values mark each row as an immediate hall order with pay state
                            // "0", no driver, and coordinates 0.
                            orderList.m_strOrderKind1 = "즉시";
                            orderList.m_strHallorDelivery = "홀";
                            orderList.m_strOrderKind3 = "입점";
                            // m_strSale is not assigned in this loop, so the total sale copies
                            // whatever a new SOrderList holds.
                            orderList.m_strTotalSale = orderList.m_strSale;
                            orderList.m_strDriveId = "";
                            orderList.m_strCodID = "0";
                            orderList.m_strPayState = "0";
                            orderList.m_byReqTime = 0;
                            orderList.m_dLat = 0;
                            orderList.m_dLng = 0;

                            // A negative insert result shows a message, and the loop goes on with
                            // the next row.
                            if (orderListTbl.InsertOrderList(orderList) < 0)
                            {
                                ShowMsgBox("서버에서 메뉴 읽기 실패");
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
            }
            Output("jsonShopHallTableList " + MainManager.Instance.OrderHallTableList.Count.ToString());
            if (MainManager.Instance.FrmMain.FrmHoleTable != null)
            {
                // The hall-table form refreshes only if it exists. In CUSTOMER view the customer
                // order list is refreshed as well.
                MainManager.Instance.FrmMain.FrmHoleTable.RefreshHallTable();
            }
            if (MainManager.Instance.AdminConfig.m_strViewKind == "CUSTOMER")
            {
                MainManager.Instance.FrmMain.FrmMainCustomer.FrmOrderList.CallRefreshOrderList2();
            }
        }




        //비교적 도로명 주소는 앞단에 구가 나온다.
        //사실 더 정확하게 보려면 동~숫재가 나오기 전까지 띄어쓰기가 없다.
        public static bool IsRoadAddress(string strAdrr)
        {
            // A small state machine over space-separated words. valid goes from 0 (nothing seen)
            // to 1 (city or province), 2 (district or county) and 3 (dong, eup or myeon), and only
            // moves to a deeper level. The first word ending in 로 or 길 returns true. Words that
            // match nothing leave the state as it is and scanning goes on.
            int valid = 0;
            if (strAdrr == null)
            {
                return false;
            }
            if (strAdrr.Length < 1)
            {
                return false;
            }

            // Splitting on single spaces gives empty entries for repeated spaces; the length check
            // below skips them.
            string[] szAdrrs = strAdrr.Split(' ');
            int nLenAdrr = 0;

            foreach (string szAdrr in szAdrrs)
            {
                nLenAdrr = szAdrr.Length;

                if (nLenAdrr > 0)
                {
                    Output(szAdrr);
                    // Example: "서울시 강남구 테헤란로 123" goes 시 to level 1, 구 to level 2, then 테헤란로
                    // returns true. "역삼동 123-4" reaches level 3 and ends false, because no word
                    // ends in 로 or 길.
                    if (valid == 0)
                    {
                        if (szAdrr.EndsWith("시")){
                            valid = 1;
                            continue;
                        }
                        else
                        if (szAdrr.EndsWith("도")){
                            valid = 1;
                            continue;
                        }
                        else
                        if (szAdrr.EndsWith("구")){
                            valid = 2;
                            continue;
                        }
                        else
                        if (szAdrr.EndsWith("군")){
                            valid = 2;
                            continue;
                        }
                        else
                        if (szAdrr.EndsWith("동")){
                            valid = 3;
                            continue;
                        }
                        else
                        if (szAdrr.EndsWith("읍")){
                            valid = 3;
                            continue;
                        }
                        else
                        if (szAdrr.EndsWith("로")){
                            return true;
                        }else
                        if (szAdrr.EndsWith("면")){
                            valid = 3;
                            continue;
                        }
                        else
                        if (szAdrr.EndsWith("길")){
                            return true;
                        }
                    }
                    else
                    if (valid == 1)
                    {
                        if (szAdrr.EndsWith("구")){
                            valid = 2;
                            continue;
                        }
                        else
                        if (szAdrr.EndsWith("군")){
                            valid = 2;
                            continue;
                        }
                        else
                        if (szAdrr.EndsWith("동")){
                            valid = 3;
                            continue;
                        }
                        else
                        if (szAdrr.EndsWith("읍")){
                            valid = 3;
                            continue;
                        }
                        else
                        if (szAdrr.EndsWith("로")){
                            return true;
                        }else
                        if (szAdrr.EndsWith("면")){
                            valid = 3;
                            continue;
                        }
                        else
                        if (szAdrr.EndsWith("길")){
                            return true;
                        }
                    }
                    else
                    if (valid == 2)
                    {
                        if (szAdrr.EndsWith("동")){
                            valid = 3;
                            continue;
                        }
                        else
                        if (szAdrr.EndsWith("읍")){
                            valid = 3;
                            continue;
                        }
                        else
                        if (szAdrr.EndsWith("로")){
                            return true;
                        }else
                        if (szAdrr.EndsWith("면")){
                            valid = 3;
                            continue;
                        }
                        else
                        if (szAdrr.EndsWith("길")){
                            return true;
                        }
                    }
                    else
                    if (valid == 3)
                    {
                        // At level 3, only road suffixes matter; a later word ending in 동 or 구 is
                        // ignored.
                        if (szAdrr.EndsWith("로")){
                            return true;
                        }else
                        if (szAdrr.EndsWith("길")){
                            return true;
                        }
                    }
                }
            }
            // Reached when no accepted word ends in 로 or 길, including a memo with only region
            // names and lot numbers.
            return false;
        }

        /// <summary>
        /// IndexOf with a start index of length - 1 looks only at the last character, so each test
        /// matches the same single-character suffix that EndsWith checks in IsRoadAddress.
        /// </summary>
        public static bool oldIsRoadAddress(string strAdrr)
        {
            int valid = 0;
            if (strAdrr == null)
            {
                return false;
            }
            if (strAdrr.Length < 1)
            {
                return false;
            }

            string[] szAdrrs = strAdrr.Split(' ');
            int ndx = 0;
            int nLenAdrr = 0;

            foreach (string szAdrr in szAdrrs)
            {
                nLenAdrr = szAdrr.Length;

                if (nLenAdrr > 0)
                {
                    Output(szAdrr);
                    if (valid == 0)
                    {
                        // Finding the suffix at the last position moves to the next level. The
                        // continue skips the checks that follow.
                        ndx = szAdrr.IndexOf("시", nLenAdrr - 1);
                        if (ndx > -1)
                        {
                            valid = 1;
                            continue;
                        }

                        ndx = szAdrr.IndexOf("도", nLenAdrr - 1);
                        if (ndx > -1)
                        {
                            valid = 1;
                            continue;
                        }

                        ndx = szAdrr.IndexOf("구", nLenAdrr - 1);
                        if (ndx > -1)
                        {
                            valid = 2;
                            continue;
                        }

                        ndx = szAdrr.IndexOf("군", nLenAdrr - 1);
                        if (ndx > -1)
                        {
                            valid = 2;
                            continue;
                        }

                        ndx = szAdrr.IndexOf("동", nLenAdrr - 1);
                        if (ndx > -1)
                        {
                            valid = 3;
                            continue;
                        }

                        ndx = szAdrr.IndexOf("읍", nLenAdrr - 1);
                        if (ndx > -1)
                        {
                            valid = 3;
                            continue;
                        }

                        ndx = szAdrr.IndexOf("면", nLenAdrr - 1);
                        if (ndx > -1)
                        {
                            valid = 3;
                            continue;
                        }

                        ndx = szAdrr.IndexOf("로", nLenAdrr - 1);
                        if (ndx > -1)
                        {
                            return true;
                        }

                        ndx = szAdrr.IndexOf("길", nLenAdrr - 1);
                        if (ndx > -1)
                        {
                            return true;
                        }
                    }
                    else
                    if (valid == 1)
                    {
                        ndx = szAdrr.IndexOf("구", nLenAdrr - 1);
                        if (ndx > -1)
                        {
                            valid = 2;
                            continue;
                        }

                        ndx = szAdrr.IndexOf("군", nLenAdrr - 1);
                        if (ndx > -1)
                        {
                            valid = 2;
                            continue;
                        }

                        ndx = szAdrr.IndexOf("동", nLenAdrr - 1);
                        if (ndx > -1)
                        {
                            valid = 3;
                            continue;
                        }

                        ndx = szAdrr.IndexOf("읍", nLenAdrr - 1);
                        if (ndx > -1)
                        {
                            valid = 3;
                            continue;
                        }

                        ndx = szAdrr.IndexOf("면", nLenAdrr - 1);
                        if (ndx > -1)
                        {
                            valid = 3;
                            continue;
                        }

                        ndx = szAdrr.IndexOf("로", nLenAdrr - 1);
                        if (ndx > -1)
                        {
                            return true;
                        }

                        ndx = szAdrr.IndexOf("길", nLenAdrr - 1);
                        if (ndx > -1)
                        {
                            return true;
                        }
                    }
                    else
                    if (valid == 2)
                    {
                        ndx = szAdrr.IndexOf("동", nLenAdrr - 1);
                        if (ndx > -1)
                        {
                            valid = 3;
                            continue;
                        }

                        ndx = szAdrr.IndexOf("읍", nLenAdrr - 1);
                        if (ndx > -1)
                        {
                            valid = 3;
                            continue;
                        }

                        ndx = szAdrr.IndexOf("면", nLenAdrr - 1);
                        if (ndx > -1)
                        {
                            valid = 3;
                            continue;
                        }

                        ndx = szAdrr.IndexOf("로", nLenAdrr - 1);
                        if (ndx > -1)
                        {
                            return true;
                        }

                        ndx = szAdrr.IndexOf("길", nLenAdrr - 1);
                        if (ndx > -1)
                        {
                            return true;
                        }
                    }
                    else
                    if (valid == 3)
                    {
                        // Unlike IsRoadAddress, the first word at level 3 without a road suffix
                        // ends the scan. "역삼동 123 테헤란로" therefore gives false here but true in
                        // IsRoadAddress.
                        ndx = szAdrr.IndexOf("로", nLenAdrr - 1);
                        if (ndx > -1)
                        {
                            return true;
                        }

                        ndx = szAdrr.IndexOf("길", nLenAdrr - 1);
                        if (ndx > -1)
                        {
                            return true;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true as soon as any region key appears anywhere in str. For example, "경기 성남시"
        /// matches "경기". A null str throws on IndexOf.
        /// </summary>
        private static bool IsAddr(string str)
        {
            bool bFlag = false;
            string[] szKeys = new string[] { "서울", "경기", "충청남도", "충청북도"
                                        , "인천", "부산", "충남", "충북", "전남", "전북"
                                        , "경남", "경북", "강원", "세종", "제주" };

            foreach (string key in szKeys)
            {
                int ndx = str.IndexOf(key);
                if (ndx > -1)
                {
                    bFlag = true;
                    break;
                }
            }

            return bFlag;
        }

        /// <summary>
        /// Reads text line by line and uses tpos to track how far the current record has got:
        /// stages 0 and 1 look for a price or a menu line, stages 2 to 4 skip or catch an address,
        /// and stages 5 and 6 collect the remaining money, address or menu. Once tpos passes 6, the
        /// record is kept if its address and menu text are each longer than 3 characters, and the
        /// state resets for the next record.
        /// </summary>
        private static ArrayList ParseTable(string strJson)
        {
            ArrayList alist = new ArrayList();

            string[] szTables = strJson.Split('\n');
            if (szTables.Length < 1)
            {
                return alist;
            }

            SOrderList cur = new SOrderList();
            int tpos = 0;
            int ndx = 0;
            int nMoney = 0;
            // Each record is stamped with the current time when it is started, not when the line
            // is read.
            cur.m_strAcceptDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
            foreach (string szmenu in szTables)
            {
                if (tpos == 0)
                {
                    // A price follows the two-character marker. In a line like "1개]7000",
                    // Substring(ndx + 2) hands "7000" to atoi.
                    ndx = szmenu.IndexOf("개]");
                    if (ndx > -1)
                    {
                        nMoney = atoi(szmenu.Substring(ndx + 2));
                        tpos++;
                    }
                    else
                    {
                        ndx = szmenu.IndexOf("개1");
                        // The marker plus at least two more characters must be present. The text
                        // after the marker's second character is read as the price.
                        if (ndx > -1 && szmenu.Length > ndx + 3)
                        {
                            nMoney = atoi(szmenu.Substring(ndx + 2));
                            tpos++;
                        }
                        else
                        {
                            ndx = szmenu.IndexOf("메뉴");
                            if (ndx > -1)
                            {
                                // The price is read from 5 characters past "메뉴" and is kept only
                                // above 4000, so small figures on the same line, such as counts,
                                // are discarded.
                                if (szmenu.Length > ndx + 6)
                                {
                                    nMoney = atoi(szmenu.Substring(ndx + 5));
                                    if (nMoney > 4000)
                                    {
                                        tpos++;
                                    }
                                    else
                                    {
                                        nMoney = 0;
                                    }
                                }
                            }
                            else if (IsMenu(szmenu))
                            {
                                cur.m_strOrderPaper = szmenu;
                                tpos++;
                            }
                            else if (IsAccount(szmenu) > 4000)
                            {
                                nMoney = atoi(szmenu);
                                tpos++;
                            }
                        }
                    }
                }
                else if (tpos == 1)
                {
                    // "인쇄" skips straight to stage 3. An amount is taken only if no price has been
                    // found yet.
                    ndx = szmenu.IndexOf("인쇄");
                    if (ndx > -1)
                    {
                        tpos++;
                        tpos++;
                    }
                    else if (IsAccount(szmenu) > 4000 && nMoney == 0)
                    {
                        nMoney = atoi(szmenu);
                        tpos++;
                    }
                    else if (IsMenu(szmenu))
                    {
                        cur.m_strOrderPaper = szmenu;
                        tpos++;
                    }
                }
                else if (tpos == 2)
                {
                    // "new" jumps to stage 5, skipping the lines that stages 3 and 4 would
                    // consume.
                    ndx = szmenu.IndexOf("new");
                    if (ndx > -1)
                    {
                        tpos = 5;
                    }
                    else
                    {
                        ndx = szmenu.IndexOf("인쇄");
                        if (ndx > -1)
                        {
                            tpos++;
                        }
                        else if (IsAddr(szmenu))
                        {
                            // Finding an address at stage 2 jumps directly to stage 5.
                            cur.m_strAddrMemo += SetAddr(szmenu);
                            tpos++;
                            tpos++;
                            tpos++;
                        }
                    }
                }
                else if (tpos == 3)
                {
                    // Stages 3 and 4 each consume one line whatever it holds, unless it contains
                    // "new", which jumps to stage 5.
                    tpos++;
                    ndx = szmenu.IndexOf("new");
                    if (ndx > -1)
                    {
                        tpos = 5;
                    }
                }
                else if (tpos == 4)
                {
                    tpos++;
                    ndx = szmenu.IndexOf("new");
                    if (ndx > -1)
                    {
                        tpos = 5;
                    }
                }
                else if (tpos == 5)
                {
                    // Status words are skipped. A missing price is filled from the first line
                    // IsAccount rates above 0, and that line is then skipped.
                    if (szmenu.Equals("new") || szmenu.Equals("접수대기"))
                    {
                        continue;
                    }
                    if (nMoney == 0)
                    {
                        nMoney = IsAccount(szmenu);
                        if (nMoney > 0)
                        {
                            continue;
                        }
                    }
                    // A processing marker, with or without the inner space, jumps two stages to 7
                    // and finishes the record.
                    ndx = szmenu.IndexOf("처리중");
                    if (ndx > -1)
                    {
                        tpos++;
                        tpos++;
                    }
                    else
                    {
                        ndx = szmenu.IndexOf("처 리중");
                        if (ndx > -1)
                        {
                            tpos++;
                            tpos++;
                        }
                        else
                        {
                            ndx = szmenu.IndexOf("주문표");
                            if (ndx > -1)
                            {
                                tpos++;
                            }
                            else if (IsAddr(szmenu))
                            {
                                cur.m_strAddrMemo += SetAddr(szmenu);
                                tpos++;
                            }
                            else if (cur.m_strOrderPaper.Length < 1 && IsMenu(szmenu))
                            {
                                cur.m_strOrderPaper = szmenu;
                                tpos++;
                            }
                        }
                    }
                }
                else if (tpos == 6)
                {
                    // Status labels, an order code and time lines are skipped at this stage
                    // without advancing.
                    if (szmenu.Equals("new") || szmenu.Equals("접수대기") ||
                        szmenu.Equals("주문표") || szmenu.Equals("인쇄") || szmenu.Equals("B07VO") || (IsTime(szmenu)))
                    {
                        continue;
                    }
                    if (nMoney == 0)
                    {
                        nMoney = IsAccount(szmenu);
                        if (nMoney > 0)
                        {
                            continue;
                        }
                    }
                    ndx = szmenu.IndexOf("처리중");
                    if (ndx > -1)
                    {
                        tpos++;
                    }
                    else
                    {
                        ndx = szmenu.IndexOf("처 리중");
                        if (ndx > -1)
                        {
                            tpos++;
                        }
                        else
                        {
                            ndx = szmenu.IndexOf("주문조회");
                            if (ndx > -1)
                            {
                                tpos++;
                            }
                            else if (IsAddr(szmenu))
                            {
                                cur.m_strAddrMemo += SetAddr(szmenu);
                                tpos++;
                            }
                            else
                            {
                                // At the last stage, an unrecognised line is still attached to the
                                // address after a " ?" marker, and the record closes.
                                cur.m_strAddrMemo = cur.m_strAddrMemo + " ?" + szmenu;
                                tpos++;
                            }
                        }
                    }
                }

                // Records finished inside the loop do not require a price above 0; only the
                // address and menu lengths are checked.
                if (tpos > 6)
                {
                    if (cur.m_strAddrMemo.Length > 3 && cur.m_strOrderPaper.Length > 3)
                    {
                        cur.m_strOrderMoney = nMoney.ToString();
                        cur.m_strRestMoney = cur.m_strOrderMoney;
                        Output("주소: " + cur.m_strAddrMemo);
                        Output("가격: " + cur.m_strOrderMoney);
                        Output("메뉴: " + cur.m_strOrderPaper);
                        alist.Add(cur);
                    }

                    cur = new SOrderList();
                    tpos = 0;
                    ndx = 0;
                    nMoney = 0;
                    cur.m_strAcceptDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                }
            }

            // Trailing lines that never reached stage 7 still form a record when a price, an
            // address and a menu were all found. Otherwise the partial values and the whole input
            // are logged under the "baeman" tag.
            if (tpos < 7)
            {
                if (nMoney > 0 && cur.m_strAddrMemo.Length > 3 && cur.m_strOrderPaper.Length > 3)
                {
                    cur.m_strOrderMoney = nMoney.ToString();
                    cur.m_strRestMoney = cur.m_strOrderMoney;
                    Output("가격: " + cur.m_strOrderMoney);
                    Output("메뉴: " + cur.m_strOrderPaper);
                    Output("주소: " + cur.m_strAddrMemo);
                    Output("");
                    alist.Add(cur);
                }
                else
                {
                    jsonLog("ParseBaemin:  가격: " + cur.m_strRestMoney + "원 주소: "
                        + cur.m_strAddrMemo + " 메뉴: " + cur.m_strOrderPaper
                        + " " + strJson, "baeman");
                }
            }

            return alist;
        }

        /// <summary>
        /// Null input, or text shorter than 13 characters (the length of "2020-1-2 7:34"), returns
        /// the current time after a console message. Longer text goes to DateTime.Parse under the
        /// current culture, and a FormatException from it is not caught here.
        /// </summary>
        public static DateTime DateTimeParse(string date)
        {
            DateTime now = DateTime.Now;
            
            if (date == null)
            {
                Console.WriteLine("Util.DateTimeParse null");
            }
            else if (date.Length < "2020-1-2 7:34".Length)
            {
                Console.WriteLine("Util.DateTimeParse Error: " + date);
            }
            else
            {
                now = DateTime.Parse(date);
            }

            return now;
        }

        public static bool IsDotNet4()
        {
            // True when the stored framework string contains "4.", for example "4.8".
            return MainManager.Instance.NetFramework4.Contains("4.");
        }

        /// <summary>
        /// Returns the number of processes killed. exe must be a process name without ".exe",
        /// because GetProcessesByName matches that form. An exception from Kill, for example when
        /// the process has already exited, reaches the caller and the count is lost.
        /// </summary>
        public static int KillProgram(string exe)
        {
            int nResult = 0;

            // 현재는 *.exe 를 포함하는 오른쪽 부분을 제거한 짧은 이름(short name)으로 넘김
            // 이를 정식 exe 명으로 변경
            Process[] processList = Process.GetProcessesByName(exe);

            foreach (Process process in processList)
            {
                // The case-insensitive name check is repeated before each kill; only matching
                // processes are counted.
                if (process.ProcessName.ToLower() == exe.ToLower())
                {
                    process.Kill();
                    nResult++;
                }
            }

            return nResult;
        }

        /// <summary>
        /// Tokens longer than one character are joined with no separator. When SplitNumber's part
        /// of a token is above 50, that number goes first, then a newline, then the token's
        /// non-number part. A run of empty or one-character tokens adds a single space. For
        /// example, "짜장면  짬뽕" gives "짜장면 짬뽕" when neither token has a number above 50.
        /// </summary>
        public static string SplitOrderPaper(string paper)
        {
            bool bStatus = true;
            string[] szList = paper.Split(' ');
            string result = "";
            foreach (string szmenu in szList)
            {
                if (szmenu.Length > 1)
                {
                    //맨뒤에 500,000 숫자를 제거.
                    string szRight = SplitNumber(szmenu);
                    if (Util.atoi(szRight) > 50)
                    {
                        result += szRight;
                        result += "\n";
                        result += SplitNotNumber(szmenu);
                    }
                    else
                    {
                        result += szmenu;
                    }

                    bStatus = true;
                }
                else if (bStatus)
                {
                    result += " ";
                    bStatus = false;
                }
            }
            // Only trailing newlines are removed; a trailing space is kept.
            return result.TrimEnd('\n');
        }

        //whei gi chun dong 390-15
        //390-1520 whei gi chun dong
        //390-1520 weil 번지 숫자-숫자 에 숫자만 붙어 있으면 space로 띄움.
        public static string RemoveSpaceAddr2(string start)
        {
            // At most one space is dropped: the first space between a digit or '-' and a digit or
            // '-' for which isNumberAllToSpace accepts the rest of the string. bBreak then stays
            // false, so later spaces are copied.
            bool bStatus = true;
            bool bBeforeDigit = false;
            bool bBreak = true;
            string result = "";

            for (int i = 0; i < start.Length; i++)
            {
                bStatus = false;
                // bStatus records whether this character is a digit or '-'. It becomes
                // bBeforeDigit only when the character is copied, so a dropped space leaves the
                // previous digit flag in place.
                if ((start[i] >= '0' && start[i] <= '9') || start[i] == '-')
                {
                    bStatus = true;
                }
                if (bBreak && start[i] == ' ')
                {
                    if (bBeforeDigit && i + 1 < start.Length
                        && ((start[i + 1] >= '0' && start[i + 1] <= '9') || start[i + 1] == '-')
                        )
                    {
                        // For example, "390 1520 동" becomes "3901520 동" when isNumberAllToSpace
                        // accepts "1520 동".
                        if (isNumberAllToSpace(start.Substring(i + 1)))
                        {
                            bBreak = false;
                            continue;
                        }
                    }
                }
                result += start[i];
                bBeforeDigit = bStatus;
            }
            return result;
        }

        public static string RemoveSpaceAddr(string start)
        {

            // Returns the argument unchanged.
            return start;
        }

        public static bool ContainsNoSpace(string strs, string str)
        {
            // Only ASCII spaces are removed from both strings, so "서울 강남구" contains "강남 구" (both
            // compare as "서울강남구" and "강남구"). An empty or all-space str always matches, and either
            // argument being null throws.
            string token1 = strs.Replace(" ", "");
            string token2 = str.Replace(" ", "");

            return token1.Contains(token2);
        }
    }
}
