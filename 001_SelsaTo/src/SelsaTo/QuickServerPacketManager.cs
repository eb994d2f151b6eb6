/*
 * Builds binary request packets for the quick server and sends them over
 * MainManager.Instance.SocketQuick. Most methods follow one pattern: return early when the socket
 * is null, fill a fixed-size byte array through PacketMake's Put calls in a set field order, call
 * SetHeaderQuick with a process code, a protocol code, the shop id and
 * MainManager.Instance.QuickCrc, then send the byte count it returns. Shared state lives on
 * MainManager.Instance: configuration, cost settings, the selected order and the selected
 * customer. SendInsertOrderList updates that selected customer, and SendCustomerInsertServerDB
 * later reads it. Some methods also call JSON helpers on Util, or read and write cardauth.ini so a
 * card payment record can be sent again.
 */
using System;
using System.Windows.Forms;
using System.Net.Json;

namespace SelsaTo
{
    /// <summary>
    /// Every method here is static and reads the socket, shop id and CRC from MainManager.Instance
    /// at call time, so whatever those hold when a method runs is what goes on the wire.
    /// </summary>
    class QuickServerPacketManager
    {
        private static int m_numbering_wait = 1;
        /// <summary>
        /// Sends the shop login in this order: protocol version, shop id and password as stored, an
        /// int 0, the main window's version text, then the same id and password passed through
        /// SEED.ENCRYPT_BASE64. A true result only means the packet was handed to SendPacket, not
        /// that the server accepted the login. With no socket it returns false silently, with no
        /// message box.
        /// </summary>
        public static bool SendLogin()
        {
            if (MainManager.Instance.SocketQuick == null)
            {
                return false;
            }

            PacketMake pack = new PacketMake();
            // PacketMake writes into this array after SetBuf, and the same array is then given to
            // SendPacket, so the two must stay the same object.
            byte[] buff = new byte[1024];
            pack.SetBuf(buff);

            pack.PutShort(Define.VERSION);
            pack.PutText(MainManager.Instance.AdminConfig.m_strSpID);
            pack.PutText(MainManager.Instance.AdminConfig.m_strPwd);
            pack.PutInt(0);
            pack.PutText(MainManager.Instance.FrmMain.WindowVersion);
            pack.PutText(SEED.ENCRYPT_BASE64(MainManager.Instance.AdminConfig.m_strSpID));
            pack.PutText(SEED.ENCRYPT_BASE64(MainManager.Instance.AdminConfig.m_strPwd));

            // SetHeaderQuick receives the process code, the protocol code, the shop id and the
            // CRC. Its return value is the number of bytes of buff that SendPacket transmits.
            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, QuickProtocol.REQUEST_SHOP_LOGIN, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);

            return true;
        }

        /// <summary>
        /// Same credentials as SendLogin under REQUEST_SHOP_MANAGER_LOGIN. It leaves out the int 0
        /// and the window version, so the receiver sees a shorter field list.
        /// </summary>
        public static bool SendLoginManager()
        {
            if (MainManager.Instance.SocketQuick == null)
            {
                return false;
            }

            PacketMake pack = new PacketMake();
            // Only 128 bytes here, so the two credentials, their encrypted forms and the header
            // all have to fit in that space.
            byte[] buff = new byte[128];
            pack.SetBuf(buff);

            pack.PutShort(Define.VERSION);
            pack.PutText(MainManager.Instance.AdminConfig.m_strSpID);
            pack.PutText(MainManager.Instance.AdminConfig.m_strPwd);
            pack.PutText(SEED.ENCRYPT_BASE64(MainManager.Instance.AdminConfig.m_strSpID));
            pack.PutText(SEED.ENCRYPT_BASE64(MainManager.Instance.AdminConfig.m_strPwd));

            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, QuickProtocol.REQUEST_SHOP_MANAGER_LOGIN, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);

            return true;
        }

        /// <summary>
        /// Answers an order: the uid, then status byte 3, or 4 when command equals "reject", then
        /// the elapsed time as one byte. After sending, it pushes the matching message and status
        /// to strEmail through Util.pushOrderInfo. Any command other than the exact string "reject"
        /// is treated as an accept.
        /// </summary>
        public static bool SendOrderListApi(string command, string strEmail, int uid, int tElapsed)
        {
            if (MainManager.Instance.SocketQuick == null)
                return false;

            PacketMake pack = new PacketMake();
            // The default message and the status 3 above cover every non-reject command. Only the
            // reject branch below replaces both.
            string strMsg = "주문이 접수되었습니다.";
            byte nStatus = 3;

            byte[] buff = new byte[128];
            pack.SetBuf(buff);
            
            pack.PutInt(uid);

            if (command == "reject")
            {
                nStatus = 4;
                strMsg = "주문이 거절되었습니다.";
            }
            
            pack.PutByte(nStatus);
            // The cast keeps only the low byte. For example, tElapsed 300 is sent as 44, because
            // 300 - 256 = 44.
            pack.PutByte((byte)tElapsed);

            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_APP_PROCESS, QuickProtocol.ORDER_LIST_API_ACCEPT_OR_REJECT, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);

            // The push goes out after SendPacket, whether or not the server handles the packet. It
            // uses the same status byte as the packet, so the two always agree.
            Util.pushOrderInfo(strEmail, "상점주문", strMsg, nStatus, @"order");  // 주문 완료 자동 팝업 발송
            return true;
        }

        /// <summary>
        /// Requests one page of the shop's order list. The page is a single byte, so only pages 0
        /// to 255 can be asked for. Unlike the login senders, a missing socket shows a message box
        /// before it returns false.
        /// </summary>
        public static bool SendOrderList(byte byPage)
        {
            if (MainManager.Instance.SocketQuick == null)
            {
                Util.MessageBoxShow("배달시대 서버에 접속이 되어있지 않습니다.\n배달시대 서버에 접속해주세요.", "서버 연결");
                return false;
            }

            PacketMake pack = new PacketMake();
            byte[] buff = new byte[32];
            pack.SetBuf(buff);

            pack.PutByte(byPage);
            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, QuickProtocol.REQUEST_SHOP_ORDER_LIST_04, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);
            return true;
        }

        /// <summary>
        /// Same one-byte page request as SendOrderList, but the protocol is given as the number 72
        /// instead of a named QuickProtocol constant.
        /// </summary>
        public static bool SendGetOrderList(byte byPage)
        {
            if (MainManager.Instance.SocketQuick == null)
            {
                Util.MessageBoxShow("배달시대 서버에 접속이 되어있지 않습니다.\n배달시대 서버에 접속해주세요.", "서버 연결");
                return false;
            }

            PacketMake pack = new PacketMake();
            byte[] buff = new byte[32];
            pack.SetBuf(buff);

            pack.PutByte(byPage);
            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, 72, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);

            return true;
        }


        /// <summary>
        /// Sends two ints, first the uid and then the local uid, so the receiver can link the two
        /// ids.
        /// </summary>
        public static bool SendUpdateLocalUid(int uid, int local_uid)
        {
            if (MainManager.Instance.SocketQuick == null)
            {
                Util.MessageBoxShow("배달시대 서버에 접속이 되어있지 않습니다.\n배달시대 서버에 접속해주세요.", "서버 연결");
                return false;
            }

            PacketMake pack = new PacketMake();
            byte[] buff = new byte[32];
            pack.SetBuf(buff);

            pack.PutInt(uid);
            pack.PutInt(local_uid);

            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, QuickProtocol.REQUEST_SHOP_UPDATE_LOCALUID, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);

            return true;
        }

        /// <summary>
        /// Notifies the server of a customer. It sends five text fields: phone, SIDO, m_strGu,
        /// building/road address and extra address, in that order.
        /// </summary>
        public static bool SendCustomerInsert(SolraVik.SCustomer customer)
        {
            if (MainManager.Instance.SocketQuick == null)
            {
                return false;
            }

            PacketMake pack = new PacketMake();
            byte[] buff = new byte[1024];
            pack.SetBuf(buff);

            pack.PutText(customer.m_strTel);
            pack.PutText(customer.SIDO);
            pack.PutText(customer.m_strGu);
            pack.PutText(customer.m_strAddrBuildingRoad);
            pack.PutText(customer.m_strAddrExtra);

            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, QuickProtocol.NOTIFY_SHOP_CUSTOMER_INSERT, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);

            return true;
        }

        /// <summary>
        /// Sends one product record. The operate byte comes first, then the shop code, menu uid,
        /// local uid, tree depth, name and the numeric fields. String fields holding numbers are
        /// converted with Util.atoi before PutInt.
        /// </summary>
        public static bool SendProductTransDB(SolraVik.SProduct product, byte operate)
        {
            if (MainManager.Instance.SocketQuick == null)
                return false;

            PacketMake pack = new PacketMake();
            byte[] buff = new byte[1024];
            pack.SetBuf(buff);
            pack.PutByte(operate);
            pack.PutText(MainManager.Instance.SpCode);

            pack.PutInt(product.m_iMenuUid);
            // With operate 0 the local uid slot always holds -1. Any other operate value sends
            // m_strLocalUid converted with Util.atoi.
            if (operate == 0)
                pack.PutInt(-1);
            else
                pack.PutInt(Util.atoi(product.m_strLocalUid));
            
            pack.PutInt(product.m_iTreeDepth);
            pack.PutText(product.m_strPName);
            pack.PutInt(Util.atoi(product.m_strPrice));
            pack.PutInt(Util.atoi(product.m_strPoint));
            pack.PutInt(Util.atoi(product.m_strLevelPoint));
            pack.PutInt(Util.atoi(product.m_strReadyTime));
            pack.PutInt(Util.atoi(product.m_strReadyTimeCount));
            pack.PutInt(Util.atoi(product.m_strOrderNum));
            pack.PutInt(Util.atoi(product.m_strBowl));
            pack.PutText(product.m_strTypeMenu);
            // The empty text still takes its place in the field list, so m_byTypeSale stays at the
            // position the receiver expects.
            pack.PutText(@"");
            pack.PutByte(product.m_byTypeSale);

            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, QuickProtocol.REQUEST_PDA_SHOP_PRODUCT_DB, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);

            return true;
        }

        /// <summary>
        /// Sends the customer in MainManager.Instance.m_customerSelect with operate 0. It returns
        /// false when no customer is selected. SendInsertOrderList sets or clears that selection.
        /// </summary>
        public static bool SendCustomerInsertServerDB()
        {
            bool result = false;

            if(MainManager.Instance.m_customerSelect != null)
            {
                result = SendCustomerTransServerDB(MainManager.Instance.m_customerSelect, 0);
            }

            return result;
        }

        /// <summary>
        /// Sends a full customer record. Before touching the socket, it logs and returns false when
        /// the phone is shorter than 4 characters or starts with "050". For example, "0501234567"
        /// is rejected, while "0101234567" goes on to the socket check.
        /// </summary>
        public static bool SendCustomerTransServerDB(SolraVik.SCustomer customer, byte operate)
        {
            if(customer.m_strTel.Length < 4)
            {
                Util.Output("전화번호 길이 :" + customer.m_strTel.Length.ToString());
                return false;
            }
            // The length check above guarantees at least 4 characters, so Substring(0, 3) cannot
            // go out of range here.
            string strTelPrefix = customer.m_strTel.Substring(0, 3);
            if (strTelPrefix.Equals("050"))
            {
                Util.Output("전화번호 050 안심번호");
                return false;
            }
            if (MainManager.Instance.SocketQuick == null)
                return false;

            PacketMake pack = new PacketMake();
            // The buffer is 2048 bytes because this record carries about a dozen text fields plus
            // several ints.
            byte[] buff = new byte[2048];
            pack.SetBuf(buff);
            pack.PutByte(operate);
            pack.PutText(MainManager.Instance.SpCode);

            pack.PutInt(Util.atoi(customer.m_strKeyLocalUid));         // 기존 로컬Uid 키값
            pack.PutText(customer.m_strTel);
            pack.PutText(customer.m_strPhone);
            pack.PutText(customer.m_strCardNo);
            pack.PutText(customer.SIDO);
            pack.PutText(customer.m_strGu);
            pack.PutText(customer.m_strAddrBuildingRoad);
            pack.PutText(customer.m_strAddrExtra);
            pack.PutText(customer.m_strSimpleAddr);
            // This writes the zip code on the caller's customer object itself, so after the call
            // that object holds "00000" too.
            customer.m_strZipCode = @"00000";
            pack.PutText(customer.m_strZipCode);
            pack.PutText(customer.m_strCMemo);      //고객메모      No.1-2
            pack.PutText(customer.m_strCName);			//고객명        No.31    
            pack.PutInt(Util.atoi(customer.m_strOrderMin));			//주문최소금액    No.39    
            pack.PutText(customer.m_strGubun);			//구분        No.49    
            pack.PutInt(Util.atoi(customer.m_strMonYesNo));			//월간주문연결    No.50    
            pack.PutText(customer.m_strEmail);			//이메일        No.51    
            pack.PutInt(Util.atoi(customer.m_strOrderTotalMoney));			//주문합      No.63    
            pack.PutInt(Util.atoi(customer.m_strOrderCount));			//주문횟수      No.64    
            pack.PutInt(Util.atoi(customer.m_strPoint));			//적립금       No.65    
            // Latitude and longitude go as the customer's stored text, not as numbers.
            pack.PutText(customer.m_strLat);
            pack.PutText(customer.m_strLng);

            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, QuickProtocol.REQUEST_SHOP_CUSTOMER_DB, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);

            return true;
        }

        /// <summary>
        /// Sends one customer event: the operate byte, the shop code, the customer uid converted
        /// with Util.atoi, then the event type, date type and event date as text.
        /// </summary>
        public static bool SendCustomerEventTransDB(SolraVik.SCustomerEvent customerEvent, byte operate)
        {
            if (MainManager.Instance.SocketQuick == null)
                return false;

            PacketMake pack = new PacketMake();
            byte[] buff = new byte[1024];
            pack.SetBuf(buff);
            pack.PutByte(operate);
            pack.PutText(MainManager.Instance.SpCode);

            pack.PutInt(Util.atoi(customerEvent.m_strCustomerUid));         // 기존 로컬Uid 키값
            pack.PutText(customerEvent.m_strEventType);
            pack.PutText(customerEvent.m_strDateType);
            pack.PutText(customerEvent.m_strEventDate);

            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, QuickProtocol.REQUEST_PDA_SHOP_CUSTOMER_EVENT_DB, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);

            return true;
        }

        /// <summary>
        /// Sends an order to the order API. It returns -1 after showing a message when there is no
        /// socket, and 1 once the packet is handed to SendPacket. The int result lets callers tell
        /// "not connected" apart from "sent".
        /// </summary>
        public static int SendOrderApi(SOrderList orderList)
        {
            if (MainManager.Instance.SocketQuick == null)
            {
                Util.MessageBoxShow("배달시대 서버에 접속이 되어있지 않습니다.\n배달시대 서버에 접속해주세요.", "서버 연결");
                return -1;
            }

            PacketMake pack = new PacketMake();
            byte[] buff = new byte[4096];
            pack.SetBuf(buff);

            int uid = 0;
            // A leading 0 goes ahead of the order's own uid, so the order's m_uid is the second
            // int in the packet.
            pack.PutInt(uid);

            pack.PutInt(orderList.m_uid);
            pack.PutText(MainManager.Instance.SpCode);
            pack.PutText(orderList.m_strAddrMemo);
            pack.PutText(orderList.m_strCustomerTel);
            pack.PutInt(Util.atoi(orderList.m_strRestMoney));			//거스름돈      No.12    
            pack.PutByte(orderList.m_byPayType);			//결재방식      No.13    
            pack.PutText(orderList.m_strOrderPaper);			//주문종이 맵핑       No.20    
            pack.PutText(orderList.m_strShopMemo);          //상점메모 맵핑       No.21    
            // Coordinates are sent as the text from double.ToString, not as binary numbers.
            pack.PutText(orderList.m_dLat.ToString());              //No.20    
            pack.PutText(orderList.m_dLng.ToString());              //No.21    
            pack.PutText(orderList.m_strBaeminOrderNo);  //No.22 baemin order no
            pack.PutText(orderList.m_strAcceptName); //No.25
            // Order paper and shop memo were already written with PutText above. They are written
            // again with PutTextShort, so each appears twice in the packet in two encodings.
            pack.PutTextShort(orderList.m_strOrderPaper);             //Text        No.30    
            pack.PutTextShort( orderList.m_strShopMemo);                //Text        No.39    

            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, QuickProtocol.REQUEST_ORDER_API, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);
            
            return 1;
        }

        /// <summary>
        /// 배달요금: 가게에서 주문 위치까지의 거리 (m_iDist) 와 거리/지역/동 요금 형태 (ShopCostKind 2-9) 에 따른
        /// 요금 (m_iCostShop). 요금 확인창 (frmOrderCostInfo) 도 이것으로 요금을 매긴다.
        /// </summary>
        public static void SetOrderCost(SOrderList orderList)
        {
            // strGubun exists only to receive GetAreaCost's ref output. Its value is not used
            // afterwards.
            string strGubun = "0";
            double mapX = orderList.m_dLat;
            double mapY = orderList.m_dLng;

            // Distance runs from the shop's stored coordinates (MainManager.Instance.Lat) to the
            // order's coordinates. The result of Util.GetDistance is turned into text and read
            // back as an int with Define.atoi.
            orderList.m_iDist = Define.atoi(Util.GetDistance(MainManager.Instance.Lat.m_dLat, MainManager.Instance.Lat.m_dLng, mapX, mapY).ToString());
            // The cost kind picks the formula. Distance-only and area-only kinds use one lookup
            // each. Mixed kinds first compute a distance or dong cost, then pass it as the last
            // argument to GetAreaCost, whose return value becomes the final cost. Kinds not listed
            // here leave m_iCostShop as it was.
            if (MainManager.Instance.ShopCostKind == Define.M_COST_DIST)
            {
                orderList.m_iCostShop = MainManager.Instance.GetOrderDistCost(orderList.m_iDist, MainManager.Instance.CostDefault, true);
            }
            else if (MainManager.Instance.ShopCostKind == Define.M_COST_AREA)
            {
                // GetAreaCost also writes the matched area name into orderList.m_strAreaName
                // through the ref parameter.
                orderList.m_iCostShop = MainManager.Instance.GetAreaCost(mapX, mapY, ref orderList.m_strAreaName, ref strGubun, MainManager.Instance.CostDefault);
            }
            else if (MainManager.Instance.ShopCostKind == Define.M_COST_AREA_DIST || MainManager.Instance.ShopCostKind == Define.M_COST_DIST_AREA || MainManager.Instance.ShopCostKind == Define.M_COST_AREA_SELECT)
            {
                orderList.m_iCostShop = MainManager.Instance.GetOrderDistCost(orderList.m_iDist, MainManager.Instance.CostDefault, true);
                orderList.m_iCostShop = MainManager.Instance.GetAreaCost(mapX, mapY, ref orderList.m_strAreaName, ref strGubun, orderList.m_iCostShop);
            }
            else if (MainManager.Instance.ShopCostKind == Define.M_COST_AREA_DONG || MainManager.Instance.ShopCostKind == Define.M_COST_DONG_AREA || MainManager.Instance.ShopCostKind == Define.M_COST_DONG_SELECT)
            {
                // The dong cost is looked up from the first address line, with CostDefault as the
                // second argument. The area step on the next line then replaces it.
                orderList.m_iCostShop = Util.jsonShopDongCost(orderList.m_strAddr1, MainManager.Instance.CostDefault);
                orderList.m_iCostShop = MainManager.Instance.GetAreaCost(mapX, mapY, ref orderList.m_strAreaName, ref strGubun, orderList.m_iCostShop);
            }
        }

        /// <summary>
        /// Registers a delivery order. In order, it checks the connection and the required phone
        /// number, sets the delivery cost (through the cost dialog or SetOrderCost), checks the
        /// point balance for immediate orders, and limits phone and address byte lengths. Wait
        /// orders then go only to the JSON API and return. Other orders may first update a pending
        /// local order, are then sent as a packet, update the selected customer, and clear the
        /// selected order. Any check that fails shows a message and returns false.
        /// </summary>
        public static bool SendInsertOrderList(SOrderList orderList, bool bWait, string building, string road, bool bPassMap)
        {
            // Reused for the latitude text and then for the longitude text while the packet is
            // built.
            string strDist = "";

            if (MainManager.Instance.SocketQuick == null)
            {
                Util.MessageBoxShow("배달시대 서버에 접속이 되어있지 않습니다.\n배달시대 서버에 접속해주세요.", "서버 연결");
                return false;
            }

            // When IsRequireTel is positive, phone numbers shorter than 5 characters stop the
            // order before any cost work.
            if (MainManager.Instance.IsRequireTel > 0)
            {
                if (orderList.m_strCustomerTel.Length < 5)
                {
                    Util.MessageBoxShow("고객 전화번호가 없습니다.", "대리점 설정", MessageBoxButtons.OK);
                    return false;
                }
            }


            
            // This branch covers the map option "1" and every distance, area and dong cost kind
            // except plain M_COST_DONG. Those cost kinds need coordinates.
            if (MainManager.Instance.AdminConfig.m_strIsMap == "1" || MainManager.Instance.ShopCostKind == Define.M_COST_DIST || MainManager.Instance.ShopCostKind == Define.M_COST_AREA 
                || MainManager.Instance.ShopCostKind == Define.M_COST_AREA_DIST || MainManager.Instance.ShopCostKind == Define.M_COST_DIST_AREA || MainManager.Instance.ShopCostKind == Define.M_COST_AREA_SELECT
                || MainManager.Instance.ShopCostKind == Define.M_COST_AREA_DONG || MainManager.Instance.ShopCostKind == Define.M_COST_DONG_AREA || MainManager.Instance.ShopCostKind == Define.M_COST_DONG_SELECT)
            {
                double mapX = 0;
                double mapY = 0;
                mapX = orderList.m_dLat;
                mapY = orderList.m_dLng;

                // && binds tighter than ||. The dialog opens when (bPassMap is false and the map
                // option is "1"), or when SpDistConfirm is 1 and either coordinate is below 1.
                // Example: bPassMap true, map option "1", SpDistConfirm 0, valid coordinates, so
                // the dialog is skipped and SetOrderCost runs.
                if (bPassMap == false && MainManager.Instance.AdminConfig.m_strIsMap == "1" ||
                    (MainManager.Instance.SpDistConfirm == 1 && (mapX < 1 || mapY < 1)))
                {
                    // Wait orders open the dialog in mode 2, and other orders in mode 0. Closing
                    // the dialog with anything but OK cancels the whole order.
                    frmOrderCostInfo frmOrderCost = new frmOrderCostInfo(orderList, bWait ? 2 : 0);
                    if (frmOrderCost.ShowDialog() != DialogResult.OK)
                    {
                        Util.MessageBoxShow("접수가 취소되었습니다.", "서버 연결");
                        return false;
                    }

                    // The dialog may still leave coordinates below 1. When distance confirmation
                    // is required, such an order is rejected here instead of being sent with no
                    // distance.
                    if (MainManager.Instance.SpDistConfirm == 1)
                    {
                        if (orderList.m_dLat < 1 || orderList.m_dLng < 1)
                        {
                            Util.MessageBoxShow(orderList.m_strAddr1 + "대한 주소거리를 잡지 못하였습니다. \n정확한 주소를 입력해주세요.", "Call Delivery");
                            return false;
                        }
                    }
                    // The 240-byte address check below measures this "addr1/addr2" memo. Both
                    // later branches then rebuild the memo from building and road.
                    orderList.m_strAddrMemo = orderList.m_strAddr1 + "/" + orderList.m_strAddr2;
                }
                else
                {
                    SetOrderCost(orderList);
                }
            }
            else if (MainManager.Instance.ShopCostKind == Define.M_COST_DONG)
            {
                // Plain dong pricing passes the order's current m_iCostShop as the second argument
                // of the dong lookup, not CostDefault.
                orderList.m_iCostShop = Util.jsonShopDongCost(orderList.m_strAddr1, orderList.m_iCostShop);
            }
            else
            {
                // Any cost kind not handled above gets the flat CostDefault.
                orderList.m_iCostShop = MainManager.Instance.CostDefault;
            }

            // The balance check applies only to immediate orders (bWait false) when IsPoint is 1
            // and SpCostType is below 3. Example: if GetVatWith returns 3300 and SpAddCost is 200,
            // a balance of 3000 is below 3500, so the order is refused.
            if (bWait == false)
            {
                if (MainManager.Instance.IsPoint == 1)
                {
                    //정액제 or vat제외지만 정액제+수수료 경우
                    if (MainManager.Instance.SpCostType < 3 && MainManager.Instance.SpPoints < Util.GetVatWith(orderList.m_iCostShop, orderList.m_iCostExtra) + MainManager.Instance.SpAddCost)
                    {
                        Util.MessageBoxShow("적립금이 부족합니다.", "서버 연결");
                        return false;
                    }

                    //정액제제 + 수수료
                    if (MainManager.Instance.IsPoint == 1 && MainManager.Instance.SpCostType < 3 && MainManager.Instance.SpCostType < 3 && MainManager.Instance.SpPoints < Util.GetVatWith(orderList.m_iCostShop, orderList.m_iCostExtra) + MainManager.Instance.SpAddCost)
                    {
                        Util.MessageBoxShow("남은 적립금 " + Define.setComma(MainManager.Instance.SpPoints.ToString()) + "원" + "\n" + "배달접수를 할 수 없습니다", "적립금 부족");
                        return false;
                    }
                }
            }

            // Length is counted in bytes of Encoding.Default, not in characters. For example,
            // "010-1234-5678" is 13 ASCII bytes and passes the 14-byte limit.
            if ((System.Text.Encoding.Default.GetBytes(orderList.m_strCustomerTel)).Length > 14)
            {
                Util.MessageBoxShow("전화번호가 올바르지 않습니다.", "서버 연결");
                return false;
            }

            // With an encoding that uses two bytes per Hangul character, 120 such characters fill
            // the 240-byte limit, which is the figure the message gives.
            if ((System.Text.Encoding.Default.GetBytes(orderList.m_strAddrMemo)).Length > 240)
            {
                Util.MessageBoxShow("주소는 한글 120자까지만 입력하실수 있습니다.", "서버 연결");
                return false;
            }

            // The selected local order id is read before the branches. The "set" call below uses
            // it, and the shared selection is cleared only at the end.
            int nLocalId = MainManager.Instance.SelectedID;
            // Wait orders never reach the socket. The memo, local state "20", reserve time and
            // combined shop-plus-customer cost are set on the order, then "inswait" is tried up to
            // three times. The method returns true whatever those calls return.
            if(bWait == true)
            {
                orderList.m_strAddrMemo = building + "," + road + "/" + orderList.m_strAddr2;

                orderList.m_strLocalState = @"20";
                orderList.m_strTimeReserve = orderList.m_strAcceptDate;
                orderList.m_iCostShop = orderList.m_iCostShop + orderList.m_iCostCustomer;
                orderList.m_strHallorDelivery = @"배달";

                for (int i = 0; i < 3; i++)
                {
                    // Here the sixth argument carries the pay type. In the "set" call below, the
                    // same position carries nLocalId.
                    int res = Util.jsonOrderListApi2("inswait", MainManager.Instance.SpCode, orderList.m_strAddrMemo,
                        orderList.m_strCustomerTel, Util.atoi(orderList.m_strRestMoney), orderList.m_byPayType, orderList.m_strOrderPaper,
                        0, orderList.m_strShopMemo, orderList.m_strAcceptName, orderList.m_dLat.ToString(),
                        orderList.m_dLng.ToString(), orderList.m_strBaeminOrderNo, orderList.m_byPayType);
                    // A result of 1 refreshes the API order list and stops. A result of -1 stops
                    // without refreshing. Any other result tries again, up to three attempts in
                    // total.
                    if (res == 1)
                    {
                        Util.jsonShopOrderApiList("");
                        break;
                    }
                    else if (res == -1)
                        break;
                }
                
                return true;
            } else
            {
                // When a local order in state 20 is selected, its record is first updated through
                // "set" with the same retry rules. The code then falls through and also sends the
                // socket packet below.
                if(MainManager.Instance.SelectedState ==20 && nLocalId > 0)
                {
                    for(int i=0;i<3;i++)
                    {
                        int res = Util.jsonOrderListApi2("set", MainManager.Instance.SpCode, orderList.m_strAddrMemo, orderList.m_strCustomerTel, Util.atoi(orderList.m_strRestMoney), nLocalId, orderList.m_strOrderPaper, 0, orderList.m_strShopMemo, orderList.m_strAcceptName, orderList.m_dLat.ToString(), orderList.m_dLng.ToString(), orderList.m_strBaeminOrderNo, orderList.m_byPayType);
                        if (res == 1)
                        {
                            // On success the refresh is given this order's m_strBaeminOrderNo,
                            // while the wait path above passes an empty string.
                            Util.jsonShopOrderApiList(orderList.m_strBaeminOrderNo);
                            break;
                        }
                        else if (res == -1)
                            break;

                        
                    }
                }
            }
            PacketMake pack = new PacketMake();
            byte[] buff = new byte[4096];
            pack.SetBuf(buff);

            // The order's own m_uid is reset to 0 here, so the caller's object leaves with uid 0
            // and the packet starts with 0.
            orderList.m_uid = 0;
            int uid = orderList.m_uid;
            pack.PutInt(uid);
            // The phone goes through Define.ReplaceSqlText before packing. The length check above
            // measured the raw value.
            pack.PutText(Define.ReplaceSqlText(orderList.m_strCustomerTel));
            // The address memo is rebuilt as "building,road/addr2", passed through
            // Util.ReplaceAddrSido, and stored back on the order. It is written with PutTextInt
            // rather than PutText.
            orderList.m_strAddrMemo = building + "," + road + "/" + orderList.m_strAddr2;
            orderList.m_strAddrMemo = Util.ReplaceAddrSido(orderList.m_strAddrMemo);
            pack.PutTextInt(Define.ReplaceSqlText(orderList.m_strAddrMemo)); //Text        No.9    
            pack.PutByte(orderList.m_byPayType);       //byte        No.10
            // Coordinates travel as text. When the text is empty, "0" is written instead, so the
            // slot is never left out.
            strDist = orderList.m_dLat.ToString();
            if (strDist.Length > 0)
                pack.PutText(strDist);
            else
                pack.PutText("0");
            strDist = orderList.m_dLng.ToString();
            if (strDist.Length > 0)
            {
                pack.PutText(strDist);
            }
            else
                pack.PutText("0");

            // Reserve flag, reserve time and requested time follow the coordinates, as one byte
            // each.
            pack.PutByte(orderList.m_byReserve);       //byte        No.17    
            pack.PutByte(orderList.m_byReserveTime);   //byte        No.18    
            pack.PutByte(orderList.m_byReqTime);       //byte        No.19    
            // A missing or empty rest-money string sends 0 instead of being passed to Util.atoi.
            if (orderList.m_strRestMoney == null || orderList.m_strRestMoney == "")
            {
                pack.PutInt(0);
            }
            else
            {
                pack.PutInt(Util.atoi(orderList.m_strRestMoney));			//거스름돈      No.12    
            }

            pack.PutText(orderList.m_strShopMemo);              //Text        No.21    
            pack.PutInt(orderList.m_iDist);           //int         No.26 
            // All three branches write the same m_iCostShop, so the VAT settings do not change the
            // cost sent in this packet.
            if (MainManager.Instance.SpVatRate == 1)
            {
                if (MainManager.Instance.SpIsVatInclude == 1)
                {
                    pack.PutInt(orderList.m_iCostShop);
                }
                else
                {
                    pack.PutInt(orderList.m_iCostShop);
                }
            }
            else
            {
                pack.PutInt(orderList.m_iCostShop);           //int         No.27 
            }
            pack.PutText(orderList.m_strOrderPaper);              //Text        No.30   
            pack.PutText(orderList.m_strBaeminOrderNo);  //No.31 baemin order no
            pack.PutText(orderList.m_strAcceptName); //No.32
            // As in SendOrderApi, shop memo and order paper are written a second time with
            // PutTextShort after their PutText copies.
            pack.PutTextShort(orderList.m_strShopMemo);                //Text        No.39 
            pack.PutTextShort(orderList.m_strOrderPaper);             //Text        No.30   

            // A non-empty phone keeps the selected customer when its phone matches. Otherwise a
            // new SCustomer with key local uid "-1" is created. Address, name, points, totals and
            // coordinates are then copied from this order. SendCustomerTransServerDB later sends
            // that "-1" through Util.atoi.
            if (orderList.m_strCustomerTel.Length > 0)
            {
                if (MainManager.Instance.m_customerSelect == null || MainManager.Instance.m_customerSelect.m_strTel != orderList.m_strCustomerTel)
                {
                    MainManager.Instance.m_customerSelect = new SolraVik.SCustomer();
                    MainManager.Instance.m_customerSelect.m_strKeyLocalUid = (-1).ToString();
                }
                MainManager.Instance.m_customerSelect.m_strAddrBuildingRoad = building + "," + road;
                MainManager.Instance.m_customerSelect.m_strAddrExtra = orderList.m_strAddr2;
                MainManager.Instance.m_customerSelect.m_strTel = orderList.m_strCustomerTel;
                MainManager.Instance.m_customerSelect.m_strPoint = orderList.m_strPoint;
                MainManager.Instance.m_customerSelect.m_strGu = orderList.m_strGu;
                MainManager.Instance.m_customerSelect.m_strOrderTotalMoney = orderList.m_strOrderMoney;
                MainManager.Instance.m_customerSelect.m_strCName = orderList.m_strCustomerName;
                MainManager.Instance.m_customerSelect.m_strLat = orderList.m_dLat.ToString();
                MainManager.Instance.m_customerSelect.m_strLng = orderList.m_dLng.ToString();
            }
            else
            {
                // With no phone the selection is cleared, so a following
                // SendCustomerInsertServerDB returns false.
                MainManager.Instance.m_customerSelect = null;
            }

            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, QuickProtocol.REQUEST_SHOP_INSERT_ORDER_LIST_NEW_04, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);

            // A pending local order in state 20 is deleted from OrderListTbl only after the packet
            // has been sent. The main order list is then redrawn.
            if (MainManager.Instance.SelectedState == 20 && MainManager.Instance.SelectedID > 0)
            {
                OrderListTbl orderDb = new OrderListTbl();
                orderDb.Delete(MainManager.Instance.SelectedID.ToString());
                MainManager.Instance.FrmMain.FrmMainOrder.RefreshOrderList(false, true);
            }

            // Clearing the selection stops the next order from taking the "set" update path again
            // with a stale id.
            MainManager.Instance.SelectedID = 0;
            MainManager.Instance.SelectedState = 0;

            var orderPaper = new SOrderPaper();
            orderPaper.m_iUid = 0;
            orderPaper.m_iLocalUid = 0;
            orderPaper.m_strOrderPaper = "";
            string strOrderPaper = orderList.m_strOrderPaper;
            char[] chSplit = { ',' };
            string[] strMenus = strOrderPaper.Split(chSplit);
            foreach(string strMenu in strMenus)
            {
                string strMenuTrim = strMenu.Trim();
                orderPaper.m_strOrderPaper += strMenu;
                orderPaper.m_strOrderPaper += "\n";
            }

            orderPaper.m_strPrice = orderList.m_strOrderMoney; ;
            orderPaper.m_iPrice = Util.atoi(orderList.m_strOrderMoney); ;
            orderPaper.m_strPoint = orderList.m_strPoint;
            orderPaper.m_iPoint = Util.atoi(orderList.m_strPoint);
            orderPaper.m_nTable = 0;
            orderPaper.m_strAcceptDate = orderList.m_strAcceptDate;
            orderPaper.m_strLocalState = orderList.m_strLocalState;
            orderPaper.m_iState = Util.atoi(orderList.m_strLocalState);
            orderPaper.m_strServerState = orderList.m_strServerState;
            orderPaper.m_strAcceptName = orderList.m_strAcceptName;
            orderPaper.m_strOrderKind1 = orderList.m_byReserve == 1 ? @"예약" : @"즉시";
            orderPaper.m_strHallorDelivery = @"배달";
            orderPaper.m_strOrderKind3 = @"입점";
            orderPaper.m_strCustomerName = "";
            orderPaper.m_nReserveMan = 0;
            orderPaper.m_strTimeReserve = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            orderPaper.m_iPayType = orderList.m_byPayType;
            orderPaper.m_strAddrMemo = orderList.m_strAddrMemo;
            orderPaper.m_strCustomerTel = orderList.m_strCustomerTel;
            orderPaper.m_byReserve = orderList.m_byReserve;
            if (orderPaper.m_byReserve == 1)
            {
                orderPaper.m_strTimeReserve = orderList.m_strTimeReserve;
                orderPaper.m_strCustomerName = orderList.m_strCustomerTel;
            }

            return true;
        }

        /// <summary>
        /// Sends an order sheet record under REQUEST_PDA_SHOP_HALL_TABLE_DB. byCmd comes first as a
        /// byte. Command 0 sends 0 as the local uid, and other commands send m_iLocalUid. After
        /// sending, command 2 also calls Util.jsonShopHallTableMirror with the local uid.
        /// </summary>
        public static bool SendInsertOrderPaper(SOrderPaper orderPaper, int byCmd)
        {
            if (MainManager.Instance.SocketQuick == null)
            {
                Util.MessageBoxShow("배달시대 서버에 접속이 되어있지 않습니다.\n배달시대 서버에 접속해주세요.", "서버 연결");
                return false;
            }

            // The phone limit is 14 bytes of Encoding.Default, the same as in SendInsertOrderList.
            if ((System.Text.Encoding.Default.GetBytes(orderPaper.m_strCustomerTel)).Length > 14)
            {
                Util.MessageBoxShow("전화번호가 올바르지 않습니다.", "서버 연결");
                return false;
            }

            // The address limit here is 250 bytes, not the 240 used in SendInsertOrderList.
            if ((System.Text.Encoding.Default.GetBytes(orderPaper.m_strAddrMemo)).Length > 250)
            {
                Util.MessageBoxShow("주소는 한글은 120자 영어는 250자까지입니다.", "서버 연결");
                return false;
            }

            PacketMake pack = new PacketMake();
            byte[] buff = new byte[4096];
            pack.SetBuf(buff);
            // The cast keeps the low byte only, so a byCmd of 258 goes out as 2 on the wire. The
            // switch and the mirror check below still see the int 258.
            pack.PutByte((byte)byCmd);
            pack.PutText(MainManager.Instance.SpCode);

            pack.PutInt(orderPaper.m_iUid);		//Text        No.1 

            switch (byCmd)
            {
                case 0:
                    pack.PutInt(0);		//Text        No.2 
                    break;
                default:
                    pack.PutInt(orderPaper.m_iLocalUid);		//Text        No.2 
                    break;
            }

            pack.PutInt(orderPaper.m_nTable);   //int         No.12
            pack.PutText(orderPaper.m_strOrderPaper);	//Text        No.13
            pack.PutInt(orderPaper.m_iState);		//int         No.14
            pack.PutText(orderPaper.m_strAcceptDate);	//Text        No.15
            pack.PutInt(orderPaper.m_iPrice);		//int         No.16
            pack.PutInt(orderPaper.m_iPoint);		//int         No.17
            pack.PutText(orderPaper.m_strCustomerName); //Text        No.18
            pack.PutText(orderPaper.m_strTimeReserve);  //Text        No.19
            pack.PutInt(orderPaper.m_iPayType); //Text        No.20
            pack.PutText(orderPaper.m_strAcceptName);   //Text        No.22
            pack.PutText(Define.ReplaceSqlText(orderPaper.m_strCustomerTel));   //Text        No.23
            pack.PutInt(orderPaper.m_nOrderDay);            //int         No.26
            pack.PutText(orderPaper.m_strShopMemo);         //Text        No.30 
            pack.PutInt(orderPaper.m_nReserveMan);  //int         No.32
            pack.PutByte(orderPaper.m_byReserve);           //int         No.40
            pack.PutByte(orderPaper.m_bPay);                //byte        No.41
            pack.PutByte(orderPaper.m_start_state);		//Text        No.42
            // Byte.Parse throws when m_strPayState is null, not a number, or outside 0 to 255. In
            // that case nothing is sent and the exception reaches the caller.
            byte nTempPayState = Byte.Parse(orderPaper.m_strPayState);
            pack.PutByte(nTempPayState);                //Text        No.43
            // Order paper and shop memo appear a second time with PutTextShort, after their
            // PutText fields.
            pack.PutTextShort(orderPaper.m_strOrderPaper);  //Text        No.30
            pack.PutTextShort(orderPaper.m_strShopMemo);    //Text        No.33 

            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_APP_PROCESS, QuickProtocol.REQUEST_PDA_SHOP_HALL_TABLE_DB, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);
            if(byCmd == 2)
            {
                Util.jsonShopHallTableMirror(orderPaper.m_iLocalUid);
            }
            return true;
        }


        /// <summary>
        /// Sends the uid and order cost, then pay state, then pay kind. The wire order is state
        /// before kind, which is the reverse of the parameter order.
        /// </summary>
        public static bool SendOrderCostPaymentUpdate(int iUid, int iOrderCost, int iPayKind, int iPayState)
        {
            if (MainManager.Instance.SocketQuick == null)
            {
                Util.MessageBoxShow("배달시대 서버에 접속이 되어있지 않습니다.\n배달시대 서버에 접속해주세요.", "서버 연결");
                return false;
            }

            PacketMake pack = new PacketMake();
            byte[] buff = new byte[32];
            pack.SetBuf(buff);

            pack.PutInt(iUid);
            pack.PutInt(iOrderCost);
            pack.PutInt(iPayState);
            pack.PutInt(iPayKind);

            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, QuickProtocol.REQUEST_SHOP_ORDER_COST_UPDATE, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);

            return true;
        }

        /// <summary>
        /// Updates an order's cost, payment, address, memo, coordinates, phone, extra cost, coupon
        /// code and order paper. After sending, it calls Util.jsonPospeedCallback for the uid up to
        /// three times, stopping at the first true. The method returns true whether or not any
        /// callback succeeds.
        /// </summary>
        public static bool SendOrderAddrUpdate(int iUid, int iOrderCost, int iPayKind, int iPayState, int iCost, string strAddr, 
            string strMemo, string strLat, string strLng, string strCustomerTel, string strCodeCoupon, string strOrderPaper, int iCostExtra)
        {
            if (MainManager.Instance.SocketQuick == null)
            {
                Util.MessageBoxShow("배달시대 서버에 접속이 되어있지 않습니다.\n배달시대 서버에 접속해주세요.", "서버 연결");
                return false;
            }

            PacketMake pack = new PacketMake();
            byte[] buff = new byte[2048];
            pack.SetBuf(buff);

            pack.PutInt(iUid);
            pack.PutInt(iOrderCost);
            pack.PutInt(iPayState);
            // The pay kind is turned into text and mapped by
            // Define.NumStringClientPayTypeToServerNum, so the server receives its own numbering,
            // not the client's.
            pack.PutInt(Define.NumStringClientPayTypeToServerNum(iPayKind.ToString()));
            strAddr = Util.ReplaceAddrSido(strAddr);
            pack.PutText(strAddr);
            pack.PutInt(iCost);
            pack.PutText(strMemo);
            pack.PutText(strLat);
            pack.PutText(strLng);
            pack.PutText(strCustomerTel);
            // The extra cost comes before the coupon code on the wire, although it is the last
            // parameter.
            pack.PutInt(iCostExtra);
            pack.PutText(strCodeCoupon);

            // The order paper is the only field written with PutTextShort, and it comes last.
            pack.PutTextShort(strOrderPaper);  //Text        No.30

            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, QuickProtocol.REQUEST_SHOP_ORDER_ADDR_UPDATE, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);
            for (int i = 0; i < 3; i++)
            {
                if(Util.jsonPospeedCallback(iUid) == true)
                {
                    break;
                }

            }
            return true;
        }

        /// <summary>
        /// Sends the bank code, bank and account holder name as three text fields in that order.
        /// </summary>
        public static bool SendBankInfo(string strBankCode, string strBank, string strBankName)
        {

            if (MainManager.Instance.SocketQuick == null)
            {
                Util.MessageBoxShow("배달시대 서버에 접속이 되어있지 않습니다.\n배달시대 서버에 접속해주세요.", "서버 연결");
                return false;
            }

            PacketMake pack = new PacketMake();
            byte[] buff = new byte[256];
            pack.SetBuf(buff);

            pack.PutText(strBankCode);
            pack.PutText(strBank);			//Text    No.61
            pack.PutText(strBankName);		//Text    No.62

            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, QuickProtocol.UPDATE_BANK_INFO, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);

            return true;
        }

        /// <summary>
        /// Cancels an order by sending its uid alone.
        /// </summary>
        public static bool SendCancelOrderList(int iUid)
        {
            if (MainManager.Instance.SocketQuick == null)
            {
                Util.MessageBoxShow("배달시대 서버에 접속이 되어있지 않습니다.\n배달시대 서버에 접속해주세요.", "서버 연결");
                return false;
            }

            PacketMake pack1 = new PacketMake();
            byte[] buff1 = new byte[32];
            pack1.SetBuf(buff1);
            pack1.PutInt(iUid);
            int nSize1 = pack1.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, QuickProtocol.REQUEST_SHOP_CANCEL_ORDER_LIST, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff1, nSize1);

            return true;
        }

        /// <summary>
        /// Sends one local uid under REQUEST_PDA_SHOP_ORDER_UPDATE.
        /// </summary>
        public static bool SendOrderUpdate(int iLocalUid)
        {
            if (MainManager.Instance.SocketQuick == null)
            {
                Util.MessageBoxShow("배달시대 서버에 접속이 되어있지 않습니다.\n배달시대 서버에 접속해주세요.", "서버 연결");
                return false;
            }

            PacketMake pack1 = new PacketMake();
            byte[] buff1 = new byte[32];
            pack1.SetBuf(buff1);
            pack1.PutInt(iLocalUid);
            int nSize1 = pack1.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, QuickProtocol.REQUEST_PDA_SHOP_ORDER_UPDATE, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff1, nSize1);

            return true;
        }

        public static bool SendUpdateShopInfo(string strPwd)
        {
            if (MainManager.Instance.SocketQuick == null)
            {
                return false;
            }

            if (MainManager.Instance.SocketQuick == null)
            {
                Util.MessageBoxShow("배달시대 서버에 접속이 되어있지 않습니다.\n배달시대 서버에 접속해주세요.", "서버 연결");
                return false;
            }

            PacketMake pack = new PacketMake();
            byte[] buff = new byte[128];
            pack.SetBuf(buff);

            // The new password goes through Define.ReplaceSqlText before it is packed. Without a
            // socket the method returns false with no message.
            pack.PutText(Define.ReplaceSqlText(strPwd));

            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, QuickProtocol.REQUEST_SHOP_UPDATE_SHOP_INFO, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);

            return true;
        }

        // 주문결과 가져오기
        public static bool SendInsertOrderList(int uid)
        {
            if (MainManager.Instance.SocketQuick == null)
            {
                return false;
            }

            PacketMake pack = new PacketMake();
            // Two ints, eight payload bytes, go into this 16-byte buffer under protocol number 10.
            byte[] buff = new byte[16];
            pack.SetBuf(buff);

            pack.PutInt(uid);
            pack.PutInt(0);

            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, 10, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);

            return true;
        }


        // 프로그램 체크 정보전송
        public static bool SendNoticeAlive(int nProcess, int nProtocol)
        {

            if (MainManager.Instance.SocketQuick == null)
            {
                return false;
            }

            PacketMake pack = new PacketMake();
            byte[] buff = new byte[32];
            pack.SetBuf(buff);

            // The alive notice is a leading int 0 followed by the caller's process and protocol
            // numbers.
            pack.PutInt(0);
            pack.PutInt(nProcess);
            pack.PutInt(nProtocol);

            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, QuickProtocol.NOTIFY_SHOP_ALIVE, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            // IsAlive is reset to 0 on every alive notice, before SendPacket is called.
            MainManager.Instance.IsAlive = 0;
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);

            return true;
        }

        public static bool SendNotifyErrorLatLng(string strAddr)
        {
            if (MainManager.Instance.SocketQuick == null)
            {
                return false;
            }

            PacketMake pack = new PacketMake();
            byte[] buff = new byte[512];
            pack.SetBuf(buff);

            // Reports the address text under NOTIFY_SHOP_EROOR_LATLNG. The buffer is 512 bytes.
            pack.PutText(strAddr);			//Text    No.8  

            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, QuickProtocol.NOTIFY_SHOP_EROOR_LATLNG, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);

            return true;

        }

        public static bool SendShopMsg(string strMsg)
        {
            if (MainManager.Instance.SocketQuick == null)
            {
                return false;
            }

            PacketMake pack = new PacketMake();
            byte[] buff = new byte[4096];
            pack.SetBuf(buff);

            // Free-form shop messages use PutTextShort and a 4096-byte buffer, so longer texts
            // fit.
            pack.PutTextShort(strMsg);			//Text    No.8  

            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, QuickProtocol.REQUEST_SHOP_SEND_MSG, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);

            return true;
        }

        public static bool SendShopPointList(byte byPage, string strDate1, string strDate2)
        {
            if (MainManager.Instance.SocketQuick == null)
            {
                return false;
            }

            PacketMake pack = new PacketMake();
            byte[] buff = new byte[128];
            pack.SetBuf(buff);

            // Both dates come before the page byte, and they are sent as given with no format
            // check.
            pack.PutText(strDate1);
            pack.PutText(strDate2);
            pack.PutByte(byPage);

            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, QuickProtocol.REQUEST_SHOP_POINT_LIST, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);

            return true;
        }

        public static bool SendShopAddrList(byte byPage)
        {
            if (MainManager.Instance.SocketQuick == null)
            {
                return false;
            }

            PacketMake pack = new PacketMake();
            byte[] buff = new byte[32];
            pack.SetBuf(buff);

            // Same one-byte page request shape as SendOrderList, under
            // REQUEST_SHOP_ADDR_LIST_NEW_04. A missing socket returns false with no message box.
            pack.PutByte(byPage);

            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, QuickProtocol.REQUEST_SHOP_ADDR_LIST_NEW_04, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);

            return true;
        }

        public static bool SendShopAddrLatList(byte byPage)
        {
            if (MainManager.Instance.SocketQuick == null)
            {
                return false;
            }

            PacketMake pack = new PacketMake();
            byte[] buff = new byte[32];
            pack.SetBuf(buff);

            // One-byte page request under REQUEST_SHOP_LAT_ADDR_LIST. Pages above 255 cannot be
            // expressed.
            pack.PutByte(byPage);

            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, QuickProtocol.REQUEST_SHOP_LAT_ADDR_LIST, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);

            return true;
        }

        public static bool SendMsgOK(int iPKey)
        {
            if (MainManager.Instance.SocketQuick == null)
            {
                return false;
            }

            PacketMake pack = new PacketMake();
            byte[] buff = new byte[32];
            pack.SetBuf(buff);

            // Confirms a message by sending its key alone under REQUEST_SHOP_MSG_OK.
            pack.PutInt(iPKey);

            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, QuickProtocol.REQUEST_SHOP_MSG_OK, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);

            return true;
        }

        public static bool SendAnswerNotice(int local_uid, int state, byte nProtocol)
        {
            if (MainManager.Instance.SocketQuick == null)
            {
                return false;
            }

            PacketMake pack = new PacketMake();
            byte[] buff = new byte[32];
            pack.SetBuf(buff);

            // The caller's protocol byte comes first, then the local uid, then the state cast to
            // one byte. The outer protocol number is fixed at 9.
            pack.PutByte(nProtocol);
            pack.PutInt(local_uid);
            pack.PutByte((byte)state);

            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, 9, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);

            return true;
        }

        public static void SendDriverNotifyMsg(int local_uid, string strMsg, int agent_uid) //210217
        {
            if (MainManager.Instance.SocketQuick == null)
                return;

            PacketMake pack = new PacketMake();
            byte[] buff = new byte[4096];
            pack.SetBuf(buff);

            // A local_uid of 0 puts agent_uid in the first slot instead. agent_uid is also sent
            // again as the last field. The method returns nothing, so callers cannot tell a
            // missing socket from a sent packet.
            if(local_uid == 0)
                pack.PutInt(agent_uid);
            else
                pack.PutInt(local_uid);
            pack.PutText(MainManager.Instance.AdminConfig.m_strSpID);
            pack.PutTextShort(strMsg);
            pack.PutInt(agent_uid);

            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, QuickProtocol.REQUEST_SHOP_ORDER_MSG, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);

            return;
        }

        public static void SendDriverMsgList(int local_uid, int agent_uid) //210217
        {
            if (MainManager.Instance.SocketQuick == null)
                return;

            PacketMake pack = new PacketMake();
            byte[] buff = new byte[4096];
            pack.SetBuf(buff);

            // Same id choice as SendDriverNotifyMsg: local_uid when it is non-zero, otherwise
            // agent_uid, followed by the shop id and agent_uid again.
            if (local_uid == 0)
                pack.PutInt(agent_uid);
            else
                pack.PutInt(local_uid);
            pack.PutText(MainManager.Instance.AdminConfig.m_strSpID);
            pack.PutInt(agent_uid);

            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, QuickProtocol.REQUEST_SHOP_ORDER_MSG_LIST, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);

            return;
        }

        //배민브라더스 배달요금 정산 위한 프로토콜 정의
        public static bool SendVirtualToVirtual(SVirtualLog virtualLog)
        {
            if (MainManager.Instance.SocketQuick == null)
            {
                return false;
            }

            PacketMake pack = new PacketMake();
            byte[] buff = new byte[128];
            pack.SetBuf(buff);

            // Field order is from id and class, transfer type, shop code, to id and class, amount,
            // memo. All of this must fit in 128 bytes together with the header.
            pack.PutText(virtualLog.from_id);
            pack.PutByte(virtualLog.from_class);
            pack.PutByte(virtualLog.virtual_type);
            pack.PutText(virtualLog.shop_code);
            pack.PutText(virtualLog.to_id);
            pack.PutByte(virtualLog.to_class);
            pack.PutInt(virtualLog.amount);
            pack.PutText(virtualLog.memo);

            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, QuickProtocol.SHOP_VIRTUAL_TO_VIRTUAL, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);

            return true;
        }

        public static bool SendPinNumber(string pin)
        {
            if (MainManager.Instance.SocketQuick == null)
            {
                return false;
            }

            PacketMake pack = new PacketMake();
            byte[] buff = new byte[128];
            pack.SetBuf(buff);

            // The PIN goes as one text field under SHOP_PIN_NUMBER.
            pack.PutText(pin);

            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, QuickProtocol.SHOP_PIN_NUMBER, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);

            return true;
        }

        public static bool SendPassword(string pin)
        {
            if (MainManager.Instance.SocketQuick == null)
            {
                return false;
            }

            PacketMake pack = new PacketMake();
            byte[] buff = new byte[128];
            pack.SetBuf(buff);

            // The parameter named pin is sent as the new password text under SHOP_CHANGE_PASSWORD.
            pack.PutText(pin);

            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, QuickProtocol.SHOP_CHANGE_PASSWORD, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);

            return true;
        }

        /// <summary>
        /// Resends a card payment saved in cardauth.ini. It returns 0 when there is no socket or no
        /// saved authorization number. Otherwise it raises the stored try count by one, writes it
        /// back, sends the record only when the saved command is 2, and returns the new count.
        /// Example: try "2" in the file becomes 3, is saved, and 3 is returned.
        /// </summary>
        public static int SendSaveCardPayment()
        {
            if (MainManager.Instance.SocketQuick == null)
                return 0;

            var card = new SCardPayment();
            INIFile card_ini = new INIFile("cardauth.ini");

            card.rep_auth_no = card_ini.IniReadValue("cardauth", "rep_auth_no", "");
            // An empty rep_auth_no means there is no saved record. The method returns 0 without
            // touching the try count.
            if (card.rep_auth_no.Length < 1)
                return 0;

            card.command = Define.atoi(card_ini.IniReadValue("cardauth", "command", "0"));
            card.rep_code = card_ini.IniReadValue("cardauth", "rep_code", "");
            card.rep_msg = card_ini.IniReadValue("cardauth", "rep_msg", "");
            card.iAmount = Define.atoi(card_ini.IniReadValue("cardauth", "iamount", "0"));
            card.tran_no = card_ini.IniReadValue("cardauth", "tran_no", "");
            card.etc_data = card_ini.IniReadValue("cardauth", "etc_data", "");
            card.card_no = card_ini.IniReadValue("cardauth", "card_no", "");
            card.goods_name = card_ini.IniReadValue("cardauth", "goods_name", "");
            card.card_isu_name = card_ini.IniReadValue("cardauth", "card_isu_name", "");
            card.card_name = card_ini.IniReadValue("cardauth", "card_name", "");
            card.tran_date = card_ini.IniReadValue("cardauth", "tran_date", "");
            card.card_code = card_ini.IniReadValue("cardauth", "card_code", "");
            card.tid = card_ini.IniReadValue("cardauth", "tid", "");
            card.authdate = card_ini.IniReadValue("cardauth", "authdate", "");
            card.card_acq_name = card_ini.IniReadValue("cardauth", "card_acq_name", "");
            card.install = card_ini.IniReadValue("cardauth", "install", "");
            card.card_isu_no = card_ini.IniReadValue("cardauth", "card_isu_no", "");
            card.card_acq_no = card_ini.IniReadValue("cardauth", "card_acq_no", "");
            card.storeid = card_ini.IniReadValue("cardauth", "storeid", "");

            // The try counter is read with a "0" default and saved before any send. Repeated calls
            // keep counting up even while the command is not 2.
            string strTryCnt = card_ini.IniReadValue("cardauth", "try", "0");
            int nTryCnt = Util.atoi(strTryCnt);
            nTryCnt++;


            // Only SendShopCardPayment resets this counter to "0", when it saves a new command-2
            // payment.
            card_ini.IniWriteValue("cardauth", "try", nTryCnt.ToString());

            if (card.command == 2)
            {
                PacketMake pack = new PacketMake();
                byte[] buff = new byte[1024];
                pack.SetBuf(buff);

                pack.PutInt(card.command);
                pack.PutText(card.rep_code);
                pack.PutText(card.rep_msg);
                pack.PutText(card.rep_auth_no);
                pack.PutInt(card.iAmount);

                if (card.command == 7 || card.command == 8)
                {
                    pack.PutText(card.tid);
                    pack.PutText(card.card_isu_name);
                    pack.PutText(card.rep_bank);
                }
                else
                {
                    pack.PutText(card.tran_no);
                    pack.PutText(card.etc_data);
                    pack.PutText(card.card_no);
                    pack.PutText(card.goods_name);
                    pack.PutText(card.card_isu_name);
                    pack.PutText(card.card_name);
                    pack.PutText(card.tran_date);
                    pack.PutText(card.card_code);
                    pack.PutText(card.tid);
                    pack.PutText(card.authdate);
                    pack.PutText(card.card_acq_name);
                    pack.PutText(card.install);
                    pack.PutText(card.card_isu_no);
                    pack.PutText(card.card_acq_no);
                    pack.PutText(card.storeid);
                }

                int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, QuickProtocol.SHOP_CARD_PAYMENT, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
                MainManager.Instance.SocketQuick.SendPacket(buff, nSize);
                
            }
            return nTryCnt;

        }


        /// <summary>
        /// Sends a card payment record. Commands 7 and 8 carry only tid, issuer name and bank.
        /// Every other command carries the full transaction field list. After sending, a command-2
        /// payment is saved to cardauth.ini with its try count set to "0", so SendSaveCardPayment
        /// can send it again later.
        /// </summary>
        public static bool SendShopCardPayment(SCardPayment card)
        {
            if (MainManager.Instance.SocketQuick == null)
                return false;

            PacketMake pack = new PacketMake();
            byte[] buff = new byte[1024];
            pack.SetBuf(buff);

            pack.PutInt(card.command);
            pack.PutText(card.rep_code);
            pack.PutText(card.rep_msg);
            pack.PutText(card.rep_auth_no);
            pack.PutInt(card.iAmount);

            // Whichever branch runs decides the packet layout. The receiver has to read the
            // command int first to know which field list follows.
            if (card.command == 7 || card.command == 8)
            {
                pack.PutText(card.tid);
                pack.PutText(card.card_isu_name);
                pack.PutText(card.rep_bank);
            }
            else
            {
                pack.PutText(card.tran_no);
                pack.PutText(card.etc_data);
                pack.PutText(card.card_no);
                pack.PutText(card.goods_name);
                pack.PutText(card.card_isu_name);
                pack.PutText(card.card_name);
                pack.PutText(card.tran_date);
                pack.PutText(card.card_code);
                pack.PutText(card.tid);
                pack.PutText(card.authdate);
                pack.PutText(card.card_acq_name);
                pack.PutText(card.install);
                pack.PutText(card.card_isu_no);
                pack.PutText(card.card_acq_no);
                pack.PutText(card.storeid);
            }

            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, QuickProtocol.SHOP_CARD_PAYMENT, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);

            // The save happens after SendPacket, whatever the server replies. Each later
            // SendSaveCardPayment call reads these keys back.
            if (card.command == 2)
            {
                INIFile card_ini = new INIFile("cardauth.ini");
                card_ini.IniWriteValue("cardauth", "command", card.command.ToString());
                card_ini.IniWriteValue("cardauth", "rep_code", card.rep_code);
                card_ini.IniWriteValue("cardauth", "rep_msg", card.rep_msg);
                card_ini.IniWriteValue("cardauth", "rep_auth_no", card.rep_auth_no);
                card_ini.IniWriteValue("cardauth", "iamount", card.iAmount.ToString());
                card_ini.IniWriteValue("cardauth", "tran_no", card.tran_no);
                card_ini.IniWriteValue("cardauth", "etc_data", card.etc_data);
                card_ini.IniWriteValue("cardauth", "card_no", card.card_no);
                card_ini.IniWriteValue("cardauth", "goods_name", card.goods_name);
                card_ini.IniWriteValue("cardauth", "card_isu_name", card.card_isu_name);
                card_ini.IniWriteValue("cardauth", "card_name", card.card_name);
                card_ini.IniWriteValue("cardauth", "tran_date", card.tran_date);
                card_ini.IniWriteValue("cardauth", "card_code", card.card_code);
                card_ini.IniWriteValue("cardauth", "tid", card.tid);
                card_ini.IniWriteValue("cardauth", "authdate", card.authdate);
                card_ini.IniWriteValue("cardauth", "card_acq_name", card.card_acq_name);
                card_ini.IniWriteValue("cardauth", "install", card.install);
                card_ini.IniWriteValue("cardauth", "card_isu_no", card.card_isu_no);
                card_ini.IniWriteValue("cardauth", "card_acq_no", card.card_acq_no);
                card_ini.IniWriteValue("cardauth", "storeid", card.storeid);
                card_ini.IniWriteValue("cardauth", "try", "0");

            }

            return true;
        }

        public static bool SendVirtualToReal(SVirtualLog virtualLog)
        {
            if (MainManager.Instance.SocketQuick == null)
            {
                return false;
            }

            PacketMake pack = new PacketMake();
            byte[] buff = new byte[128];
            pack.SetBuf(buff);

            // Sends the from id, class byte, amount and memo under SHOP_VIRTUAL_TO_REAL. There are
            // no to-side fields, unlike SendVirtualToVirtual.
            pack.PutText(virtualLog.from_id);
            pack.PutByte(virtualLog.from_class);
            pack.PutInt(virtualLog.amount);
            pack.PutText(virtualLog.memo);

            int nSize = pack.SetHeaderQuick(QuickProtocol.CLIENT_SHOP_PROCESS, QuickProtocol.SHOP_VIRTUAL_TO_REAL, MainManager.Instance.AdminConfig.m_strSpID, MainManager.Instance.QuickCrc);
            MainManager.Instance.SocketQuick.SendPacket(buff, nSize);

            return true;
        }
    }
}
