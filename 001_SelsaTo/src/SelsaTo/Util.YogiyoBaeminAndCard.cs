/*
 * Turns plain-text order receipts into SOrderList records, and wraps a few HTTP calls used for
 * card limits, prepayment checks and card cancellation. The first two receipt parsers read the
 * text line by line with an nStep counter, where each step waits for one label before filling one
 * field. When the total has been read, they geocode the address, send an insert request with up to
 * three tries, and return a list holding one order. The third parser can pull several orders from
 * one loosely formatted text and only collects them. All parsers share the static bJsonLog flag.
 * The HTTP helpers wrap each reply in brackets and read status, data or reply-code fields from its
 * first element.
 */
using System;
using System.Collections;
using System.Text;
using Microsoft.Win32;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Net.Json;
using System.Net;
using System.Security.Cryptography;


namespace SelsaTo
{
    public partial class Util
    {
        /// <summary>
        /// Returns null when the text lacks every source marker, is a cancellation, or is dated
        /// more than 180 minutes ago. Otherwise it returns a list holding at most one order. That
        /// list is empty if the text ends before the line that follows the total. strJson2 receives
        /// the normalized text that is actually split, or an empty string when the age check
        /// rejects the receipt.
        /// </summary>
        public static ArrayList ParseYogiyo(String strJson, ref String strJson2)
        {
            // The marker sequences are turned into line breaks first, so fields run together in
            // the raw text land on separate lines.
            strJson2 = strJson.Replace("2aE!MBE", "\n");
            strJson2 = strJson2.Replace("2aE!MB", "\n");
            strJson2 = strJson2.Replace("!0Ea", "\n");
            // Dash runs are shortened longest first, so any run of six to twenty dashes becomes
            // exactly five. For example, 12 dashes match the ten-dash rule and become 5 plus 2,
            // that is 7, which the seven-dash rule then turns into 5.
            strJson2 = strJson2.Replace("--------------------", "-----");
            strJson2 = strJson2.Replace("---------------", "-----");
            strJson2 = strJson2.Replace("----------", "-----");
            strJson2 = strJson2.Replace("---------", "-----");
            strJson2 = strJson2.Replace("--------", "-----");
            strJson2 = strJson2.Replace("-------", "-----");
            strJson2 = strJson2.Replace("------", "-----");
            // A letter stuck directly after a separator is dropped, so it is not left at the start
            // of the next line once separators get their own line.
            strJson2 = strJson2.Replace("-----E", "-----");
            strJson2 = strJson2.Replace("-----V", "-----");
            // After this step every five-dash separator ends its own line, which the '-----'
            // checks in steps 5, 6, 7 and 8 rely on.
            strJson2 = strJson2.Replace("-----", "-----\n");
            Boolean bCancel = false;
            String[] strs = strJson2.Split('\n');
            if (strs.Length < 1)
                return null;
            // The source check runs on the raw text, not the normalized copy, and it happens
            // before anything is logged or sent.
            if (!strJson.Contains("YoGiYo") && !strJson.Contains("YOGIYO") && !strJson.Contains("요기요"))
                return null;

            // Only the first accepted text is logged. The flag is shared by all parsers and is
            // cleared here, so no later text is logged until something sets the flag again.
            if (bJsonLog)
            {
                jsonLog(strJson.TrimEnd('\0'), "YOGIYO");
                bJsonLog = false;
            }
         
            // '취소' (cancel) anywhere in the text marks the whole receipt as a cancellation. It is
            // acted on once the order number is read.
            if (strJson.Contains("취소"))
                bCancel = true;

            ArrayList arOrders = new ArrayList();
            SOrderList orderList = new SOrderList();
            Int32 nStep = 0;
            Int32 nIndex = -1;
            Int32 nIndex2 = -1;
            Int32 total = 0;
            Boolean bOriginSeen = false;
            String strMenu = "";

            // The current time is the accept time unless a date line appears before the order
            // number.
            orderList.m_strAcceptDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
            foreach (String temp in strs)
            {
                // Step map: 0 reads the date and order number, 1 the payment type, 2 the address
                // label, 3 the address lines up to the contact line, 5 waits for the first
                // separator, 6 gathers the shop memo up to the menu header, 7 waits for a
                // separator, 8 reads the menu lines, 9 the total, and above 9 the order is sent.
                // Each line is handled by exactly one step.
                if (nStep == 0)
                {
                    nIndex = temp.IndexOf("일시:");
                    if (nIndex > -1)
                    {
                        // The text after '일시:' is converted to the accept-time format and then
                        // parsed back into a DateTime. This also refreshes the shared
                        // MainManager.Instance.dtNow as a side effect.
                        orderList.m_strAcceptDate = YogiyoDateConvert(temp.Substring(nIndex + "일시:".Length).Trim().TrimEnd('\r'));
                        DateTime dt = DateTimeParse(orderList.m_strAcceptDate);
                        MainManager.Instance.dtNow = DateTime.Now;
                        TimeSpan ds = MainManager.Instance.dtNow.Subtract(dt);
                        // Receipts more than three hours older than now are dropped. For example,
                        // an order dated 200 minutes ago returns null with strJson2 emptied.
                        if (ds.TotalMinutes > 180)
                        {
                            strJson2 = "";
                            return null;
                        }
                    }

                    nIndex = temp.IndexOf("번호:");
                    if (nIndex > -1)
                    {
                        // The text after '번호:' becomes the order number. It is the key sent with
                        // both insert and cancel requests.
                        orderList.m_strBaeminOrderNo = temp.Substring(nIndex + "번호:".Length).Trim().TrimEnd('\r');
                        nStep++;
                        if (bCancel)
                        {
                            // For a cancellation only the order number has been parsed at this
                            // point, so the other arguments still hold the values of a fresh
                            // SOrderList. Up to three 'can' requests are sent. The first non-zero
                            // return triggers the shop API call and the cancel on the main form.
                            // Null is returned whether or not any try succeeded.
                            for (Int32 l = 0; l < 3; l++)
                            {
                                int ret = jsonOrderListCydaTo("can", MainManager.Instance.SpCode, RemoveSpaceAddr(orderList.m_strAddrMemo),
                           orderList.m_strCustomerTel, atoi(orderList.m_strRestMoney), orderList.m_byPayType, orderList.m_strOrderPaper, 0,
                           orderList.m_strShopMemo, "요기요", orderList.m_dLat.ToString(), orderList.m_dLng.ToString(), orderList.m_strBaeminOrderNo);
                                if (ret != 0)
                                {
                                    jsonShopOrderApiList(orderList.m_strBaeminOrderNo);
                                    MainManager.Instance.FrmMain.FrmMainOrder.ProcessServerOrderCancel(orderList.m_strBaeminOrderNo);
                                    break;
                                }
                            }
                            return null;
                        }
                    }
                }
                else if (nStep == 1)
                {
                    // The pay type is reset to 1 on every line until a payment line matches. The
                    // checks run in order, so a line holding both '온라인' (online) and '결제' yields
                    // 2. Pay type 2 is online or already paid, 0 is cash and 1 is card; a bare
                    // '결제' line keeps 1.
                    orderList.m_byPayType = 1; // cash or card
                    if (temp.Contains("온라인"))
                    {
                        orderList.m_byPayType = 2;
                        nStep++;
                    }
                    else if (temp.Contains("결제완료"))
                    {
                        orderList.m_byPayType = 2;
                        nStep++;
                    }
                    else if (temp.Contains("현금"))
                    {
                        orderList.m_byPayType = 0;
                        nStep++;
                    }
                    else if (temp.Contains("카드"))
                    {
                        orderList.m_byPayType = 1;
                        nStep++;
                    }
                    else if (temp.Contains("결제"))
                    {
                        nStep++;
                    }
                }
                else if (nStep == 2)
                {
                    // Only the label line is consumed here. The address text itself is taken from
                    // the lines that follow it.
                    nIndex = temp.IndexOf("주소:");
                    if (nIndex > -1)
                        nStep++;
                }
                else if (nStep == 3)
                {
                    // Until the contact line appears, each line goes through SetAddr and is
                    // appended to the address memo. Finding the contact line jumps straight to
                    // step 5, passing over step 4.
                    nIndex2 = temp.IndexOf("연락처:");
                    if (nIndex2 > -1) //연락처가 없는경우가 있음
                    {
                        orderList.m_strCustomerTel = temp.Substring(nIndex2 + "연락처:".Length).Trim().TrimEnd('\r');
                        nStep++;
                        nStep++;
                    }
                    else
                        orderList.m_strAddrMemo += SetAddr(temp.Trim().TrimEnd('\r'));
                }
                else if (nStep == 4)
                {
                    nIndex = temp.IndexOf("연락처:");
                    if (nIndex > -1)
                    {
                        orderList.m_strCustomerTel = temp.Substring(nIndex + "연락처:".Length).Trim().TrimEnd('\r');
                        nStep++;
                    }
                }
                else if (nStep == 5)
                {
                    // Waits for the first separator after the customer block.
                    nIndex = temp.IndexOf("-----");
                    if (nIndex > -1)
                    {
                        nStep++;
                    }
                }
                else if (nStep == 6)
                {
                    // strMenu accumulates every line of this block, so an origin label split
                    // across lines is still caught by the Contains check below.
                    strMenu += temp.Trim().TrimEnd('\r');
                    nIndex = temp.IndexOf("메뉴명");
                    if (nIndex > -1)
                    {
                        nStep++;
                    }
                    else
                    {
                        // Once an origin-of-ingredients line ('원산지') has been seen, no later line
                        // goes into the shop memo. Separator lines are never added. The step ends
                        // at the line holding '메뉴명'.
                        if (temp.Contains("원산지"))
                            bOriginSeen = true;
                        else if (strMenu.Contains("원산지"))
                            bOriginSeen = true;

                        nIndex = temp.IndexOf("-----");
                        if (nIndex <= -1 && !bOriginSeen)
                            orderList.m_strShopMemo += temp.Trim().TrimEnd('\r');
                    }
                }
                else if (nStep == 7)
                {
                    // Skips the menu table header until its separator.
                    nIndex = temp.IndexOf("-----");
                    if (nIndex > -1)
                    {
                        nStep++;
                    }
                }
                else if (nStep == 8)
                {
                    // Menu lines are collected until the next separator.
                    nIndex = temp.IndexOf("-----");
                    if (nIndex > -1)
                    {
                        nStep++;
                    }
                    else
                    {
                        // Each menu line is appended with a leading space. For example, lines 'A
                        // 1' and 'B 2' give ' A 1 B 2'.
                        orderList.m_strOrderPaper += " " + temp.Trim().TrimEnd('\r');
                    }
                }
                else if (nStep == 9)
                {
                    // atoi reads the figure after '합계:' (total), which becomes the order amount.
                    nIndex = temp.IndexOf("합계:");
                    if (nIndex > -1)
                    {
                        total = atoi(temp.Substring(nIndex + "합계:".Length).Trim().TrimEnd('\r'));
                        nStep++;
                    }
                }
                else if (nStep > 9)
                {
                    // This branch runs on the line after the total line, so an order whose total
                    // is the very last line is never sent and the returned list is empty. The
                    // remaining amount is set equal to the order amount.
                    orderList.m_strOrderMoney = total.ToString();
                    orderList.m_strRestMoney = orderList.m_strOrderMoney;
                    Output("주소: " + orderList.m_strAddrMemo);
                    Output("가격: " + orderList.m_strOrderMoney);
                    Output("메뉴: " + orderList.m_strOrderPaper);

                    // m_strAddr1 is extended with the road address here, but the request below
                    // sends m_strAddrMemo.
                    if (orderList.m_strAddrRoad.Length > 0)
                        orderList.m_strAddr1 = orderList.m_strAddr1 + "," + orderList.m_strAddrRoad;

                    String straddr1 = orderList.m_strAddrMemo;
                    String bd_kdcode = "";
                    // Only the first geocoding result is used. Its coordinates fill the order and
                    // its road address is appended after a comma. With no result, the coordinates
                    // keep their initial values.
                    ArrayList alMarkList = ConvertAddressToLatLngDaum("", straddr1, bd_kdcode);
                    if (alMarkList != null && alMarkList.Count > 0)
                    {
                        foreach (SLatLngAddr latLngAddr in alMarkList)
                        {
                            orderList.m_dLat = latLngAddr.m_dLat;
                            orderList.m_dLng = latLngAddr.m_dLng;
                            orderList.m_strAddrMemo = orderList.m_strAddrMemo + "," + latLngAddr.m_strAddrRoad;
                            break;
                        }
                    }

                    // The insert is tried up to three times and stops at the first non-zero
                    // return. The order is added to the result list whether or not any try
                    // succeeded.
                    for (Int32 l = 0; l < 3; l++)
                    {
                        int ret = jsonOrderListCydaTo("ins", MainManager.Instance.SpCode, RemoveSpaceAddr(orderList.m_strAddrMemo),
                   orderList.m_strCustomerTel, atoi(orderList.m_strRestMoney), orderList.m_byPayType, orderList.m_strOrderPaper, 0,
                   orderList.m_strShopMemo, "요기요", orderList.m_dLat.ToString(), orderList.m_dLng.ToString(), orderList.m_strBaeminOrderNo);
                        if (ret != 0)
                            break;
                    }

                    arOrders.Add(orderList);
                    // Leaving the loop here stops any later lines from being parsed.
                    break;
                }
            }

         
            return arOrders;
        }

        /// <summary>
        /// A variant for receipts without the marker sequences. There is no normalization and no
        /// age check, and an empty string returns null.
        /// </summary>
        public static ArrayList ParseYogiyo2(string strJson)
        {
            if (strJson == "")
                return null;

            if (bJsonLog)
            {
                jsonLog(strJson, "YOGIYO2");
                bJsonLog = false;
            }

            String[] strs = strJson.Split('\n');
            if (strs.Length < 1)
                return null;
            if (!strJson.Contains("YoGiYo") && !strJson.Contains("YOGIYO") && !strJson.Contains("요기요"))
                return null;

            // Unlike ParseYogiyo, a cancel receipt is ignored here and never forwarded to the
            // server.
            if (strJson.Contains("취소"))
                return null;

            ArrayList arOrders = new ArrayList();
            SOrderList orderList = new SOrderList();
            Int32 nStep = 0;
            Int32 nIndex = -1;
            Int32 nIndex2 = -1;
            Int32 total = 0;
            Boolean bOriginSeen = false;
           
            orderList.m_strAcceptDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
            foreach (String temp in strs)
            {
                if (nStep == 0)
                {
                    nIndex = temp.IndexOf("번호:");
                    if (nIndex > -1)
                    {
                        orderList.m_strBaeminOrderNo = temp.Substring(nIndex + "번호:".Length).Trim().TrimEnd('\r');
                        nStep++;
                    }
                }
                else if (nStep == 1)
                {
                    // The check order differs from ParseYogiyo: '결제' is tested before '온라인'. So a
                    // line holding both keeps pay type 1 unless it also contains '결제완료' (payment
                    // complete).
                    orderList.m_byPayType = 1; // cash or card
                    if (temp.Contains("결제완료"))
                    {
                        orderList.m_byPayType = 2;
                        nStep++;
                    }
                    else if (temp.Contains("현금"))
                    {
                        orderList.m_byPayType = 0;
                        nStep++;
                    }
                    else if (temp.Contains("카드"))
                    {
                        orderList.m_byPayType = 1;
                        nStep++;
                    }
                    else if (temp.Contains("결제"))
                    {
                        nStep++;
                    }
                    else if (temp.Contains("온라인"))
                    {
                        orderList.m_byPayType = 2;
                        nStep++;
                    }
                }
                else if (nStep == 2)
                {
                    // Here the label line itself goes through SetAddr, so text on the same line as
                    // '배달 주소' (delivery address) is kept.
                    nIndex = temp.IndexOf("배달 주소");
                    if (nIndex > -1)
                    {
                        orderList.m_strAddrMemo += SetAddr(temp.Trim().TrimEnd('\r'));
                        nStep++;
                    }
                }
                else if (nStep == 3)
                {
                    nIndex2 = temp.IndexOf("연락처:");
                    if (nIndex2 > -1) //연락처가 없는경우가 있음
                    {
                        orderList.m_strCustomerTel = temp.Substring(nIndex2 + "연락처:".Length).Trim().TrimEnd('\r');
                        nStep++;
                        nStep++; 
                    }
                    else
                        orderList.m_strAddrMemo += SetAddr(temp.Trim().TrimEnd('\r'));
                }
                else if (nStep == 4)
                {
                    nIndex = temp.IndexOf("연락처:");
                    if (nIndex > -1)
                    {
                        orderList.m_strCustomerTel = temp.Substring(nIndex + "연락처:".Length).Trim().TrimEnd('\r');
                        nStep++;
                    }
                }
                else if (nStep == 5)
                {
                    nIndex = temp.IndexOf("-----");
                    if (nIndex > -1)
                    {
                        nStep++;
                    }
                }
                else if (nStep == 6)
                {
                    nIndex = temp.IndexOf("메뉴명");
                    if (nIndex > -1)
                    {
                        nStep++;
                    }
                    else
                    {
                        // Unlike ParseYogiyo, only the current line is checked for the origin
                        // label.
                        nIndex = temp.IndexOf("원산지");
                        if (nIndex > -1)
                            bOriginSeen = true;

                        nIndex = temp.IndexOf("-----");
                        if (nIndex <= -1 && !bOriginSeen)
                            orderList.m_strShopMemo += temp.Trim().TrimEnd('\r');
                    }
                }
                else if (nStep == 7)
                {
                    nIndex = temp.IndexOf("-----");
                    if (nIndex > -1)
                    {
                        nStep++;
                    }
                }
                else if (nStep == 8)
                {
                    nIndex = temp.IndexOf("-----");
                    if (nIndex > -1)
                    {
                        nStep++;
                    }
                    else
                    {
                        // The total may appear inside the menu block. When it does, the step jumps
                        // to 10, so the next line sends the order and no further menu lines are
                        // added.
                        nIndex = temp.IndexOf("합계:");
                        if (nIndex > -1)
                        {
                            total = atoi(temp.Substring(nIndex + "합계:".Length).Trim().TrimEnd('\r'));
                            nStep = 10;
                        }
                        else
                            orderList.m_strOrderPaper += " " + temp.Trim().TrimEnd('\r');
                    }
                }
                else if (nStep == 9)
                {
                    // Reached only when the menu block closed with a separator before any total
                    // line.
                    nIndex = temp.IndexOf("합계:");
                    if (nIndex > -1)
                    {
                        total = atoi(temp.Substring(nIndex + "합계:".Length).Trim().TrimEnd('\r'));
                        nStep++;
                    }
                }
                else if (nStep > 9)
                {
                    orderList.m_strOrderMoney = total.ToString();
                    orderList.m_strRestMoney = orderList.m_strOrderMoney;
                    Output("주소: " + orderList.m_strAddrMemo);
                    Output("가격: " + orderList.m_strOrderMoney);
                    Output("메뉴: " + orderList.m_strOrderPaper);

                    if (orderList.m_strAddrRoad.Length > 0)
                        orderList.m_strAddr1 = orderList.m_strAddr1 + "," + orderList.m_strAddrRoad;

                    String straddr1 = orderList.m_strAddrMemo;
                    String bd_kdcode = "";
                    ArrayList alMarkList = ConvertAddressToLatLngDaum("", straddr1, bd_kdcode);
                    if (alMarkList != null && alMarkList.Count > 0)
                    {
                        foreach (SLatLngAddr latLngAddr in alMarkList)
                        {
                            orderList.m_dLat = latLngAddr.m_dLat;
                            orderList.m_dLng = latLngAddr.m_dLng;
                            orderList.m_strAddrMemo = orderList.m_strAddrMemo + "," + latLngAddr.m_strAddrRoad;
                            break;
                        }
                    }

                    for (Int32 l = 0; l < 3; l++)
                    {
                        int ret = jsonOrderListCydaTo("ins", MainManager.Instance.SpCode, RemoveSpaceAddr(orderList.m_strAddrMemo),
                    orderList.m_strCustomerTel, atoi(orderList.m_strRestMoney), orderList.m_byPayType, orderList.m_strOrderPaper, 0,
                    orderList.m_strShopMemo, "요기요", orderList.m_dLat.ToString(), orderList.m_dLng.ToString(), orderList.m_strBaeminOrderNo);
                        if (ret != 0)
                            break;
                    }

                    arOrders.Add(orderList);
                    break;
                }
            }
            return arOrders;
        }

        /// <summary>
        /// Can return several orders from one text. Whenever the step passes 6, the current order
        /// is kept if its address and menu are each longer than three characters, and then the
        /// state resets for the next order. Amounts of 4000 or less are mostly treated as
        /// non-prices. Nothing is sent to the server, and the returned list is never null.
        /// </summary>
        private static ArrayList ParseBaeminVision(string strJson)
        {
            ArrayList arOrders = new ArrayList();
            String[] strs = strJson.Split('\n');
            if (strs.Length < 1)
                return arOrders;
            SOrderList orderList = new SOrderList();
            Int32 nStep = 0;
            Int32 nIndex = 0;
            Int32 total = 0;
            // Each order, including each one started after a reset, is stamped with the time it
            // began being parsed.
            orderList.m_strAcceptDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
            foreach (String temp in strs)
            {
                // Step 0 looks for the first price or menu line. The checks run in a fixed order,
                // and the first match advances one step and moves to the next line.
                if (nStep == 0)
                {
                    nIndex = temp.IndexOf("개]");
                    if (nIndex > -1)
                    {
                        // The number is read from two characters past the match, that is, right
                        // after '개]'.
                        total = atoi(temp.Substring(nIndex + 2));
                        nStep++;
                        continue;
                    }
                    else
                    {
                        // Reads after '개1' only when at least two more characters follow it, so a
                        // line ending in '개1' is skipped.
                        nIndex = temp.IndexOf("개1");
                        if (nIndex > -1 && temp.Length > (nIndex + 3))
                        {
                            total = atoi(temp.Substring(nIndex + 2));
                            nStep++;
                            continue;
                        }
                        else
                        {
                            // After '메뉴', the number is read from five characters past the match,
                            // and only when the line extends more than six characters past it. A
                            // value of 4000 or less is discarded and the step stays at 0. A short
                            // '메뉴' line falls through with nothing changed.
                            nIndex = temp.IndexOf("메뉴");
                            if (nIndex > -1)
                            {
                                if (temp.Length > (nIndex + 6))
                                {
                                    total = atoi(temp.Substring(nIndex + 5));
                                    if (total > 4000)
                                        nStep++;
                                    else
                                        total = 0;
                                    continue;
                                }
                            }
                            else
                            {
                                // The characters '계' and '게' are each tried in turn. The number is
                                // read right after the character, provided at least two characters
                                // follow it.
                                nIndex = temp.IndexOf("계");
                                if (nIndex > -1 && temp.Length > (nIndex + 2))
                                {
                                    total = atoi(temp.Substring(nIndex + 1));
                                    nStep++;
                                    continue;
                                }
                                else
                                {
                                    nIndex = temp.IndexOf("게");
                                    if (nIndex > -1 && temp.Length > (nIndex + 2))
                                    {
                                        total = atoi(temp.Substring(nIndex + 1));
                                        nStep++;
                                        continue;
                                    }
                                    else if (IsMenu(temp))
                                    {
                                        orderList.m_strOrderPaper = temp;
                                        nStep++;
                                        continue;
                                    }
                                    else if (IsAccount(temp) > 4000)
                                    {
                                        total = atoi(temp);
                                        nStep++;
                                        continue;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (nStep == 1)
                {
                    // In step 1, '인쇄' skips ahead to step 3. Otherwise a price is taken only when
                    // none was found yet, or a menu line is taken; either one advances a single
                    // step.
                    nIndex = temp.IndexOf("인쇄");
                    if (nIndex > -1)
                    {
                        nStep++; // 주문조회
                        nStep++;
                        continue;
                    }
                    else if (IsAccount(temp) > 4000 && total == 0)
                    {
                        total = atoi(temp);
                        nStep++;
                        continue;
                    }
                    else if (IsMenu(temp))
                    {
                        orderList.m_strOrderPaper = temp;
                        nStep++;
                        continue;
                    }
                }
                else if (nStep == 2)
                {
                    // 'new' jumps straight to step 5, and '인쇄' goes to step 3. An address line is
                    // stored and also lands on step 5.
                    nIndex = temp.IndexOf("new");
                    if (nIndex > -1)
                    {
                        nStep = 5;
                        continue;
                    }
                    else
                    {
                        nIndex = temp.IndexOf("인쇄");
                        if (nIndex > -1)
                        {
                            nStep++;
                            continue;
                        }
                        else if (IsAddr(temp))
                        {
                            orderList.m_strAddrMemo += SetAddr(temp);
                            nStep++;
                            nStep++;
                            nStep++;
                            continue;
                        }
                    }
                }
                else if (nStep == 3)
                {
                    // Steps 3 and 4 each consume one line without reading it. A line containing
                    // 'new' jumps to step 5 at once.
                    nStep++;
                    nIndex = temp.IndexOf("new");
                    if (nIndex > -1)
                        nStep = 5;
                }
                else if (nStep == 4)
                {
                    nStep++;
                    nIndex = temp.IndexOf("new");
                    if (nIndex > -1)
                        nStep = 5;
                }
                else if (nStep == 5)
                {
                    // The status words 'new' and '접수대기' are skipped only as whole lines. While no
                    // price is known, any positive IsAccount value is taken as the price and the
                    // line consumed; this check uses zero as its threshold, not 4000.
                    if (temp.Equals("new") || temp.Equals("접수대기"))
                        continue;
                    else if (total == 0)
                    {
                        total = IsAccount(temp);
                        if (total > 0)
                            continue;
                    }
                    // '처리중', with or without the inner space, adds two steps to reach 7, so the
                    // order is finalized on this same line. '주문표', an address, or a menu line when
                    // no menu is stored moves to step 6 instead.
                    nIndex = temp.IndexOf("처리중");
                    if (nIndex > -1)
                    {
                        nStep++; // 주문조회
                        nStep++;
                    }

                    else
                    {
                        nIndex = temp.IndexOf("처 리중");
                        if (nIndex > -1)
                        {
                            nStep++; // 주문조회
                            nStep++;
                        }
                        else
                        {
                            nIndex = temp.IndexOf("주문표");
                            if (nIndex > -1)
                            {
                                nStep++;
                                continue;
                            }
                            else if (IsAddr(temp))
                            {
                                orderList.m_strAddrMemo += SetAddr(temp);
                                nStep++;
                                continue;
                            }
                            else if (orderList.m_strOrderPaper.Length < 1 && IsMenu(temp))
                            {
                                orderList.m_strOrderPaper = temp;
                                nStep++;
                                continue;
                            }
                        }
                    }
                }
                else if (nStep == 6)
                {
                    // Step 6 skips known labels and time lines and may still pick up a price. Any
                    // other line advances to 7 and is stored as the address when IsAddr accepts
                    // it.
                    if (temp.Equals("new") || temp.Equals("접수대기") ||
                        temp.Equals("주문표") || temp.Equals("인쇄") || temp.Equals("B07VO") || IsTime(temp))
                        continue;
                    else if (total == 0)
                    {
                        total = IsAccount(temp);
                        if (total > 0)
                            continue;
                    }
                    nIndex = temp.IndexOf("처리중");
                    if (nIndex > -1)
                    {
                        nStep++;
                    }

                    else
                    {
                        nIndex = temp.IndexOf("처 리중");
                        if (nIndex > -1)
                        {
                            nStep++;
                        }
                        else
                        {
                            nIndex = temp.IndexOf("주문조회");
                            if (nIndex > -1)
                            {
                                nStep++;
                            }
                            else if (IsAddr(temp))
                            {
                                orderList.m_strAddrMemo += SetAddr(temp);
                                nStep++;
                            }
                            else
                            {
                                nStep++;
                            }
                        }
                    }
                }

                // Runs after every line that did not 'continue'. An order without an address and a
                // menu each longer than three characters is dropped silently, but the counters
                // reset either way.
                if (nStep > 6)
                {
                    if (orderList.m_strAddrMemo.Length > 3 && orderList.m_strOrderPaper.Length > 3)
                    {
                        orderList.m_strOrderMoney = total.ToString();
                        orderList.m_strRestMoney = orderList.m_strOrderMoney;
                        Output("주소: " + orderList.m_strAddrMemo);
                        Output("가격: " + orderList.m_strOrderMoney);
                        Output("메뉴: " + orderList.m_strOrderPaper);
                        arOrders.Add(orderList);
                    }
                    orderList = new SOrderList();
                    nStep = 0;
                    nIndex = 0;
                    total = 0;
                    orderList.m_strAcceptDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                }
            }

            // Handles the order still in progress when the text ends; here a positive total is
            // also required. If any condition fails, the partial fields and the whole input text
            // are written to the log instead.
            if (nStep < 7)
            {
                if (total > 0 && orderList.m_strAddrMemo.Length > 3 && orderList.m_strOrderPaper.Length > 3)
                {
                    orderList.m_strOrderMoney = total.ToString();
                    orderList.m_strRestMoney = orderList.m_strOrderMoney;
                    Output("가격: " + orderList.m_strOrderMoney);
                    Output("메뉴: " + orderList.m_strOrderPaper);
                    Output("주소: " + orderList.m_strAddrMemo);
                    Output("");
                    arOrders.Add(orderList);
                }
                else
                {
                    String strLog = "ParseBaemin:  가격: " + orderList.m_strRestMoney + "원 주소: " + orderList.m_strAddrMemo + " 메뉴: " + orderList.m_strOrderPaper + " " + strJson;
                    jsonLog(strLog, "baemin");
                }
            }
            return arOrders;
        } 
        
        /// <summary>
        /// Local time as 14 digits, from year through seconds, on a 24-hour clock.
        /// </summary>
        public static String GetTimeString()
        {
            DateTime d = System.DateTime.Now;
            String str = d.ToString("yyyyMMddHHmmss");
            return str;
        }
        /// <summary>
        /// Local date as six digits: two-digit year, then month and day.
        /// </summary>
        public static String GetYYMMDDString()
        {
            DateTime d = System.DateTime.Now;
            String str = d.ToString("yyMMdd");
            return str;
        }
        
        /// <summary>
        /// Returns its argument unchanged.
        /// </summary>
        public static string encoding_euckr(string s)
        {
            return s;
        }
        /// <summary>
        /// 한글인코딩(EUC-KR -> UTF-8)
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string encoding_utf8(string s)
        {
            // The text is encoded as UTF-8, and each byte is written as '%' plus lowercase hex
            // with no zero padding. For example, a newline (0x0A) becomes '%a' and 'é' becomes
            // '%c3%a9'.
            Encoding enc = Encoding.UTF8;
            byte[] eucBuffer = enc.GetBytes(s);
            string result = "";
            foreach (byte buffer in eucBuffer)
            {
                string hexString = Convert.ToString(buffer, 16);
                result += "%" + hexString;
            }
            return result;
        }


        /// <summary>
        /// Queries the shop server with cmd, the shop code and the given values, and returns the
        /// c_card field of the first data row as an integer. It returns 0 when the status is not
        /// '1', when data is empty, or when the request or parsing throws; the exception goes to
        /// the console.
        /// </summary>
        public static int jsonShopCFour(String cmd, String c_card, String min, String price)
        {
            int ret = 0;
            // The values are inserted into the query string as given, without URL encoding.
            String url = String.Format("http://" + Define.sServerPHP + "/Shop/jsonShopCFour.php?cmd={0}&sp_code={1}&c_card={2}&min={3}&price={4}", cmd, MainManager.Instance.SpCode, c_card, min, price);
            try
            {
                HttpWebRequest hwRequest = (HttpWebRequest)WebRequest.Create(url);
                hwRequest.Method = "GET";
                hwRequest.Credentials = System.Net.CredentialCache.DefaultCredentials;
                WebResponse hwResponse = hwRequest.GetResponse();
                Stream stResponse = hwResponse.GetResponseStream();
                System.Console.WriteLine(((HttpWebResponse)hwResponse).StatusDescription);
                Stream SendStream = hwResponse.GetResponseStream();
                StreamReader readStream = new StreamReader(SendStream);
                String strResult = readStream.ReadToEnd();
                readStream.Close();
                hwResponse.Close();
                JsonTextParser jsParser = new JsonTextParser();
                // Wrapping the reply in brackets lets a single JSON object parse as a one-element
                // array, so array[0] is the reply object.
                JsonObject jsObject = jsParser.Parse("[" + strResult + "]");
                JsonUtility.GenerateIndentedJsonText = false;
                JsonArrayCollection array = (JsonArrayCollection)jsObject;
                if (array.Count > 0)
                {
                    JsonObjectCollection c = (JsonObjectCollection)array[0];
                    if (c["status"].GetValue().Equals("1"))
                    {
                        JsonArrayCollection jarray = (JsonArrayCollection)c["data"];
                        int nCount = jarray.Count;
                        if (jarray.Count > 0)
                        {
                            JsonObjectCollection r = (JsonObjectCollection)jarray[0];
                            // Only the first data row is read; any further rows are ignored.
                            ret = atoi((String)r["c_card"].GetValue());
                        }
                    }
                }
            }
            catch (Exception e) 
            {
                System.Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
            }
            return ret;
        }

        /// <summary>
        /// 한글인코딩(UTF-8 -> EUC-KR)
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string to_euckr(string str)
        {
            // Input and output are echoed to the console with a 12-hour timestamp in milliseconds.
            DateTime dtt = DateTime.Now;
            Console.WriteLine(dtt.ToString("hh:mm:ss.fff") + ": " + str);

            // Code page 51949 is EUC-KR. Bytes below 128, other than space, are copied as
            // characters. A space and every byte of a Korean character become '%' plus uppercase
            // hex, so 'A B' gives 'A%20B' and each Hangul syllable gives two escapes.
            Encoding enc = Encoding.GetEncoding(51949);
            byte[] eucBuffer = enc.GetBytes(str);
            string encoded_euckr = "";
            int cnt = 0;
            foreach (byte buffer in eucBuffer)
            {
                if (buffer < 128 && 32 != buffer )
                {
                    encoded_euckr += Encoding.UTF8.GetString(eucBuffer, cnt, 1);
                }
                else
                {
                    encoded_euckr += "%";
                    encoded_euckr += String.Format("{0:X}", buffer);
                }
                cnt++;
            }
            Console.WriteLine(DateTime.Now.ToString("hh:mm:ss.fff") + ": -> " + encoded_euckr);
            
            return encoded_euckr;
        }

        /// <summary>
        /// Asks the server to check a card charge and returns the 'ret' value of the last data row.
        /// It returns 2 when the status is not '1', when there are no rows, or when the call
        /// throws.
        /// </summary>
        public static int PrePayment(int amount, string cardno, string dateValid, string memo)
        {
            int payment = 2;
            string sCard = "";
            // Card numbers longer than 12 characters are sent masked: the first four characters,
            // eight asterisks, then everything from position 12 on. For example,
            // '1111222233334444' becomes '1111********4444'. Shorter numbers send an empty cardno.
            if (cardno.Length > 12)
            {
                sCard = cardno.Substring(0, 4) + "********" + cardno.Substring(12, cardno.Length - 12);
            }
            // The shop name and memo are URL-encoded; the other values are inserted as given.
            String request = string.Format("http://" + Define.sServerPHP + "/Shop/limit_card.php?sp_code={0}&cardno={1}&date_valid={2}&sp_name={3}&sp_tel={4}&amount={5}&memo={6}"
            ,MainManager.Instance.SpCode, sCard, dateValid, WebUtility.UrlEncode(MainManager.Instance.SpName), MainManager.Instance.SpCmeTel, amount, WebUtility.UrlEncode(memo));

            try
            {
                HttpWebRequest hwRequest = (HttpWebRequest)WebRequest.Create(request);
                hwRequest.Method = "GET";
                hwRequest.Credentials = System.Net.CredentialCache.DefaultCredentials;
                WebResponse hwResponse = hwRequest.GetResponse();
                Stream stResponse = hwResponse.GetResponseStream();
                Output(((HttpWebResponse)hwResponse).StatusDescription);
                Stream SendStream = hwResponse.GetResponseStream();
                StreamReader readStream = new StreamReader(SendStream);
                String strResult = readStream.ReadToEnd();
                readStream.Close();
                hwResponse.Close();

                JsonTextParser jsParser = new JsonTextParser();
                JsonObject jsObject = jsParser.Parse("[" + strResult + "]");

                JsonUtility.GenerateIndentedJsonText = false;
                JsonArrayCollection array = (JsonArrayCollection)jsObject;
                if (array.Count > 0)
                {
                    JsonObjectCollection c = (JsonObjectCollection)array[0];
                    if (c["status"].GetValue().Equals("1"))
                    {
                        JsonArrayCollection jarray = (JsonArrayCollection)c["data"];
                        for (int i = 0; i < jarray.Count; i++)
                        {
                            JsonObjectCollection r = (JsonObjectCollection)jarray[i];
                            // Each row overwrites payment, so only the last row's 'ret' survives.
                            payment = atoi((String)r["ret"].GetValue());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Output("재시도하십시요." + e.ToString());
                return 2;
            }
            return payment;
        }

        /// <summary>
        /// Resets every field of the cardauth section in cardauth.ini to empty, and sets the try
        /// counter to 0.
        /// </summary>
        public static void CleanCardAuth()
        {
            INIFile _IniFile = new INIFile("cardauth.ini");
            _IniFile.IniWriteValue("cardauth", "command", "");
            _IniFile.IniWriteValue("cardauth", "rep_code", "");
            _IniFile.IniWriteValue("cardauth", "rep_msg", "");
            _IniFile.IniWriteValue("cardauth", "rep_auth_no", "");
            _IniFile.IniWriteValue("cardauth", "iamount", "");
            _IniFile.IniWriteValue("cardauth", "tran_no", "");
            _IniFile.IniWriteValue("cardauth", "etc_data", "");
            _IniFile.IniWriteValue("cardauth", "card_no", "");
            _IniFile.IniWriteValue("cardauth", "goods_name", "");
            _IniFile.IniWriteValue("cardauth", "card_isu_name", "");
            _IniFile.IniWriteValue("cardauth", "card_name", "");
            _IniFile.IniWriteValue("cardauth", "tran_date", "");
            _IniFile.IniWriteValue("cardauth", "card_code", "");
            _IniFile.IniWriteValue("cardauth", "tid", "");
            _IniFile.IniWriteValue("cardauth", "authdate", "");
            _IniFile.IniWriteValue("cardauth", "card_acq_name", "");
            _IniFile.IniWriteValue("cardauth", "install", "");
            _IniFile.IniWriteValue("cardauth", "card_isu_no", "");
            _IniFile.IniWriteValue("cardauth", "card_acq_no", "");
            _IniFile.IniWriteValue("cardauth", "storeid", "");
            _IniFile.IniWriteValue("cardauth", "try", "0");
        }
        /// <summary>
        /// Sends a cancel request for preCard's tid and returns the card record with the reply
        /// fields filled in. http_ok is 1 only when the reply parses into at least one element.
        /// command becomes 8, and the message, approval number and bank are copied, only when
        /// REP_CODE is '0000'. On any exception http_ok is 0 and the error is logged.
        /// </summary>
        public static SCardPayment payment_cancel(SCardPayment preCard)
        {
            SCardPayment card = new SCardPayment();
            card = preCard;
            card.http_ok = 0;
            try
            {             
                // The gateway base URL is read from the server/pg_url entry of call.ini on every
                // call, with a built-in default when the entry is missing. The cancel reason is
                // percent-encoded as EUC-KR by to_euckr, matching the charset declared below.
                String request = new INIFile("call.ini").IniReadValue("server", "pg_url", "http://pg.paynuri.com") + "/paymentgateway/cancelPayment.do?STOREID=YOUR_STORE_ID" +
"&TRAN_TYPE=MNUL&KIND=0420" +
                                "&TID=" + card.tid +
                                "&CANCEL_ID=YOUR_CANCEL_ID" +
                                "&CANCEL_CAUSE=" + to_euckr("결제취소");


                HttpWebRequest hwRequest = (HttpWebRequest)WebRequest.Create(request);
                hwRequest.ContentType = "application/x-www-form-urlencoded;charset=euc-kr";
                hwRequest.Method = "POST";
                hwRequest.ContentLength = 0;    // Mono 는 본문 없는 POST 에 길이를 붙이지 않는다
                hwRequest.Credentials = System.Net.CredentialCache.DefaultCredentials;
                WebResponse hwResponse = hwRequest.GetResponse();
                
                Stream SendStream = hwResponse.GetResponseStream();
                StreamReader readStream = new StreamReader(SendStream);
                String strResult = readStream.ReadToEnd();

                hwResponse.Close();
                JsonTextParser jsParser = new JsonTextParser();
                JsonObject jsObject = jsParser.Parse("[" + strResult + "]");

                JsonUtility.GenerateIndentedJsonText = false;
                JsonArrayCollection array = (JsonArrayCollection)jsObject;
                if (array.Count > 0)
                {
                    card.http_ok = 1;
                    JsonObjectCollection c = (JsonObjectCollection)array[0];
                    // REP_CODE is read before the success check, so a failed cancel still returns
                    // its reply code together with http_ok 1.
                    card.rep_code = (String)c["REP_CODE"].GetValue();
                    if (card.rep_code.Equals("0000"))
                    {
                        card.command = 8;
                        card.rep_msg = (String)c["REP_MSG"].GetValue();
                        card.rep_auth_no = (String)c["REP_AUTH_NO"].GetValue();
                        card.rep_bank = "";
                        // REP_BANK is copied only when its value is not null; otherwise rep_bank
                        // stays empty.
                        if ((String)c["REP_BANK"].GetValue() != null)
                            card.rep_bank = (String)c["REP_BANK"].GetValue();
                    }
                }
            }
            catch (Exception e)
            {
                card.http_ok = 0;               
                Output(e.ToString());
            }
            return card;
        }
    }
}
