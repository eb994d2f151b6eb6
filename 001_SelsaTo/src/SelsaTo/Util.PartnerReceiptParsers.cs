/*
 * Turns raw receipt printer text from three ordering sources into one dispatch order each and
 * submits it. Each parser first rewrites marker sequences and dash runs into newline-separated
 * lines. It then walks the lines once with an integer state counter, where each state waits for
 * one label, fills an SOrderList field and moves on. The final state runs on the line after the
 * last label: it copies the total into the money fields, geocodes the collected address, makes up
 * to three send attempts and adds the order to the returned list. Each parser writes the
 * normalised text to its ref argument and logs it when no send succeeded; two of them return null
 * for orders older than 180 minutes and store the current time in the shared MainManager instance.
 * GetTimeGapDay is a separate helper that measures an age in whole days.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using System.Net.Json;
using System.Collections;
using Microsoft.Office.Interop.Excel;
using Hippo.Controls.Form;

namespace SelsaTo
{
    public partial class Util
    {
        /// <summary>
        /// Parses one receipt from the 먹깨비 printer text into a single order, geocodes it, and sends
        /// it to the dispatch server. strJson2 receives the normalised text, which is logged when
        /// the send fails. The returned list holds at most one order.
        /// </summary>
        public static System.Collections.ArrayList ParseMeogkkebi(string strJson, ref string strJson2)
        {
            // The longer marker must be replaced before its prefix. Otherwise the prefix match
            // leaves a stray trailing "E" on the line.
            strJson2 = strJson.Replace("2aE!MBE", "\n");
            strJson2 = strJson2.Replace("2aE!MB", "\n");

            // This marker also becomes a line break and the marker text itself is dropped, so
            // after these replacements the text is split on newline characters only.
            strJson2 = strJson2.Replace("!0Ea", "\n");
            // Dash runs are collapsed from longest to shortest so that any run of 5 to about 20
            // dashes becomes exactly five. For example, 12 dashes become 7 after the 10-dash step,
            // then 5 after the 7-dash step.
            strJson2 = strJson2.Replace("--------------------", "-----");
            strJson2 = strJson2.Replace("---------------", "-----");
            strJson2 = strJson2.Replace("----------", "-----");
            strJson2 = strJson2.Replace("---------", "-----");
            strJson2 = strJson2.Replace("--------", "-----");
            strJson2 = strJson2.Replace("-------", "-----");
            strJson2 = strJson2.Replace("------", "-----");
            // A collapsed separator followed directly by E or V loses that letter, so the
            // separator check sees only dashes.
            strJson2 = strJson2.Replace("-----E", "-----");
            strJson2 = strJson2.Replace("-----V", "-----");
            // This must run after the collapsing. Every five-dash separator then ends its own
            // line, so the menu states can detect it. Run earlier, a long run would split into
            // several separator lines.
            strJson2 = strJson2.Replace("-----", "-----\n");
            // A '!' directly before a carriage return becomes a line break together with that
            // carriage return, so neither character survives into the line.
            strJson2 = strJson2.Replace("!\r", "\n");
            // "@a!0" has to go before "a!", because the shorter pattern is contained in it.
            strJson2 = strJson2.Replace("@a!0", "\n");
            strJson2 = strJson2.Replace("a!", "\n");


            // This trims leading '!' characters only from the start of the whole text; each line
            // gets the same trim again inside the loop.
            strJson2 = strJson2.TrimStart('!');

            // bResult stays false unless a send returns nonzero, and it alone decides whether the
            // text is logged at the end.
            bool bResult = false;

            // Empty elements stay in the array; most states ignore them because no label matches,
            // but the address states append them as fragments.
            string[] astr = strJson2.Split('\n');
            if (astr.Length < 1)
                return null;

            ContainsNoSpace(strJson, "취소");


            System.Collections.ArrayList arrList = new System.Collections.ArrayList();
            strJson = strJson.Trim('\0');
            SOrderList orderInfo = new SOrderList();
            // nRead is the state counter. Each value waits for one label, and only the matching
            // branch moves it forward, so a label printed before its state is reached is never
            // seen again.
            int nRead = 0;
            int nTemp = -1;
            int nTemp2 = -1;
            // nTotalMon holds the total read from the sum line until the final state copies it
            // into the order.
            int nTotalMon = 0;
            string strTemp = "";
            string strTemp2 = "";
            // Default accept time, used when no delivery time line is found.
            orderInfo.m_strAcceptDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            foreach (string strLine in astr)
            {
                // Each line loses leading '!' characters and a trailing carriage return before any
                // label check.
                strTemp2 = strLine.TrimStart('!');
                strTemp2 = strTemp2.TrimEnd('\r');

                // State 0 takes the time from the "배달:" line. A "배달계산서" header instead keeps the
                // current time and still advances.
                if (nRead == 0)
                {
                    // Labels are matched against a copy with spaces removed, so spacing printed
                    // inside a label does not matter.
                    strTemp = strTemp2.Replace(" ", "");

                    nTemp = IndexOfNoSpace(strTemp, "배달:");
                    if (nTemp > -1)
                    {
                        // The index comes from the space-stripped copy while the time text is cut
                        // from strTemp2, so the two line up only when no spaces come before the
                        // label. The cut text is passed to YogiyoDateConvert, and its result
                        // becomes the accept date.
                        orderInfo.m_strAcceptDate = YogiyoDateConvert(strTemp2.Substring(nTemp + "배달:".Length).Trim().TrimEnd('\r'));
                        nRead++;
                    }
                    else
                    {
                        nTemp = IndexOfNoSpace(strTemp, "배달계산서");
                        if (nTemp > -1)
                        {
                            orderInfo.m_strAcceptDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                            // This sets the state to 1 directly, which equals an increment because
                            // this branch only runs in state 0.
                            nRead = 1;
                        }
                    }
                }
                else if (nRead == 1)
                {
                    strTemp = strTemp2.Replace(" ", "");

                    nTemp = IndexOfNoSpace(strTemp, "No:");
                    if (nTemp > -1)
                    {
                        orderInfo.m_strBaeminOrderNo = strTemp.Substring(nTemp + "No:".Length).Trim().TrimEnd('\r');
                        // The order number read from the "No:" line is immediately replaced by a
                        // value derived from the accept date. The dispatch key is therefore
                        // time-based.
                        orderInfo.m_strBaeminOrderNo = StringToDateTime(orderInfo.m_strAcceptDate).ToString();
                        nRead++;
                    }
                }
                else if (nRead == 2)
                {
                    strTemp = strTemp2.Replace(" ", "");
                    // State 2 ignores every line until the 전화: label appears.
                    nTemp = IndexOfNoSpace(strTemp, "전화:");
                    if (nTemp > -1)
                    {
                        // The phone number is cut from the space-stripped copy, so any spaces
                        // inside it are dropped: "010 1234 5678" is stored as "01012345678".
                        orderInfo.m_strCustomerTel =  strTemp.Substring(nTemp + "전화:".Length).Trim().TrimEnd('\r');
                        nRead++;
                    }
                }
                else if (nRead == 3)
                {
                    strTemp = strTemp2.Replace(" ", "");
                    nTemp = IndexOfNoSpace(strTemp, "주소: ");
                    if (nTemp > -1)
                    {
                        orderInfo.m_strAddrMemo = strTemp2.Substring(nTemp + "주소: ".Length).Trim().TrimEnd('\r');
                        nRead++;
                    }
                    else
                    {
                        // A 사업자정보 line ends the address without storing anything from that line
                        // itself.
                        nTemp2 = IndexOfNoSpace(strTemp, "사업자정보");
                        if (nTemp2 > -1)
                        {
                            nRead++;
                        }
                        else
                        {
                            // Until a terminating label appears, each unmatched line is treated as
                            // another address fragment and appended with a trailing space.
                            orderInfo.m_strAddrMemo = orderInfo.m_strAddrMemo + SetAddr(strTemp2.Replace('\r', ' ').Trim()) + " ";
                        }
                    }
                }
                else if (nRead == 4)
                {
                    strTemp = strTemp2.Replace(" ", "");
                    // Unlike the other labels, 매장: is searched in the unstripped line with plain
                    // IndexOf, so it matches only when written with the colon followed by a space.
                    nTemp = strTemp2.IndexOf("매장: ");
                    if (nTemp > -1)
                    {
                        orderInfo.m_strShopMemo = strTemp2.Substring(nTemp + "매장: ".Length).Trim().TrimEnd('\r');
                        nRead++;
                    }
                    else
                    {
                        // A "주문내역" line seen here jumps straight to state 6, skipping the wait in
                        // state 5.
                        nTemp = IndexOfNoSpace(strTemp, "주문내역");
                        if (nTemp > -1)
                        {
                            nRead = 6;
                        }
                        else
                        {
                            nTemp2 = IndexOfNoSpace(strTemp, "사업자정보");
                            if (nTemp2 > -1)
                            {
                                // A 사업자정보 line moves to state 5, which then waits for 주문내역 before
                                // the menu can start.
                                nRead++;
                            }
                            else
                            {
                                // Lines here are still treated as address fragments. This branch
                                // removes carriage returns instead of turning them into spaces.
                                orderInfo.m_strAddrMemo = orderInfo.m_strAddrMemo + SetAddr(strTemp2.Replace("\r", "").Trim()) + " ";
                            }
                        }
                    }
                }
                else if (nRead == 5)
                {
                    strTemp = strTemp2.Replace(" ", "");
                    // State 5 drops every line until 주문내역 appears.
                    nTemp = IndexOfNoSpace(strTemp, "주문내역");
                    if (nTemp > -1)
                    {
                        nRead++;
                    }
                }
                else if (nRead == 6)
                {
                    // After 주문내역, the menu starts only after a dash separator. Because of the
                    // normalisation, each separator sits at the end of its own line as exactly
                    // five dashes.
                    nTemp = strTemp2.IndexOf("-----");
                    if (nTemp > -1)
                    {
                        nRead++;
                    }
                }
                else if (nRead == 7)
                {
                    nTemp = strTemp2.IndexOf("=====");
                    if (nTemp > -1)
                    {
                        nRead++;
                    }
                    else
                    {
                        // Menu lines are gathered until the "=====" line. Empty lines are skipped.
                        if(strTemp2.Length > 0)
                            orderInfo.m_strOrderPaper = orderInfo.m_strOrderPaper + TrimNumberSpace(strTemp2) + " ";
                    }
                }
                else if (nRead == 8)
                {
                    strTemp = strTemp2.Replace(" ", "");
                    // State 8 skips every line until the 합계 line.
                    nTemp = IndexOfNoSpace(strTemp, "합계");
                    if (nTemp > -1)
                    {
                        // The total is the number following "합계" on the space-stripped line.
                        nTotalMon = atoi(strTemp.Substring(nTemp + "합계".Length).Trim().TrimEnd('\r'));
                        nRead++;
                    }
                }
                else if (nRead == 9)
                {
                    // State 9 checks a line in this order: shop memo, driver request, then payment
                    // kind. The first match wins, and the later checks do not run for that line.
                    nTemp = strTemp2.IndexOf("매장: ");
                    if (nTemp > -1)
                    {
                        // A 매장: line here replaces the memo from state 4 instead of appending to
                        // it.
                        orderInfo.m_strShopMemo = strTemp2.Substring(nTemp + "매장: ".Length).Trim().TrimEnd('\r');
                        nRead++;
                    }
                    else
                    {
                        nTemp = strTemp2.IndexOf("기사님 요청: ");
                        if (nTemp > -1)
                        {
                            // The offset uses the label length without its trailing space, so the
                            // cut text starts with that space, which Trim removes. The request is
                            // appended directly after any existing memo with no separator.
                            orderInfo.m_strShopMemo += strTemp2.Substring(nTemp + "기사님 요청:".Length).Trim().TrimEnd('\r');
                            nRead++;
                        }
                        else if (ContainsNoSpace(strTemp2, "결제완료"))
                        {
                            orderInfo.m_byPayType = 2;
                            nRead = 11;
                        }
                        else if (ContainsNoSpace(strTemp2, "만나서") && ContainsNoSpace(strTemp2, "카드") && ContainsNoSpace(strTemp2, "신용카드"))
                        {
                            orderInfo.m_byPayType = 1;
                            nRead = 11;
                        }
                        else if (ContainsNoSpace(strTemp2, "만나서") && ContainsNoSpace(strTemp2, "현금"))
                        {
                            orderInfo.m_byPayType = 0;
                            nRead = 11;
                        }
                        else
                        {
                            nTemp = strTemp2.IndexOf("기사님 요청: ");
                            if (nTemp > -1)
                            {
                                orderInfo.m_strShopMemo += strTemp2.Substring(nTemp + "기사님 요청:".Length).Trim().TrimEnd('\r');
                            }
                        }
                    }
                }
                else if (nRead == 10)
                {
                    // State 10 waits for the payment kind after a memo or driver request line.
                    // 결제완료 is checked first, so a line containing both 결제완료 and 만나서 gets pay type
                    // 2.
                    if (ContainsNoSpace(strTemp2, "결제완료"))
                    {
                        orderInfo.m_byPayType = 2;
                        nRead++;
                    }
                    else if (ContainsNoSpace(strTemp2, "만나서") && ContainsNoSpace(strTemp2, "카드"))
                    {
                        orderInfo.m_byPayType = 1;
                        nRead++;
                    }
                    else if (ContainsNoSpace(strTemp2, "만나서") && ContainsNoSpace(strTemp2, "현금"))
                    {
                        orderInfo.m_byPayType = 0;
                        nRead++;
                    }
                }
                else if (nRead > 10)
                {
                    // This branch runs on the line after the final state was entered, and that
                    // line's content is not used. The total is stored both as the order money and
                    // as the rest money, which is the amount actually sent.
                    orderInfo.m_strOrderMoney = nTotalMon.ToString();
                    orderInfo.m_strRestMoney = orderInfo.m_strOrderMoney;
                    // The parsed address, total and menu go to Output before geocoding extends the
                    // memo.
                    Output("주소: " + orderInfo.m_strAddrMemo);
                    Output("가격: " + orderInfo.m_strOrderMoney);
                    Output("메뉴: " + orderInfo.m_strOrderPaper);

                    if (orderInfo.m_strAddrRoad.Length > 0)
                    {
                        orderInfo.m_strAddr1 = orderInfo.m_strAddr1 + "," + orderInfo.m_strAddrRoad;
                    }

                    // Geocoding uses the collected address. Only the first result is used; its
                    // coordinates and road address are taken, and the road address is appended to
                    // the memo that gets sent.
                    string addr = orderInfo.m_strAddrMemo;
                    string strErrMsg = "";
                    // With no geocoding result, latitude and longitude stay at their defaults and
                    // are sent as they are.
                    System.Collections.ArrayList arrAddr = ConvertAddressToLatLngDaum("", addr, ref strErrMsg);
                    if (arrAddr != null && arrAddr.Count > 0)
                    {

                        foreach (SLatLngAddr latLngAddr in arrAddr)
                        {
                            orderInfo.m_dLat = latLngAddr.m_dLat;
                            orderInfo.m_dLng = latLngAddr.m_dLng;
                            // After this the memo reads as the collected address, a comma, then
                            // the road address, and that combined text is what RemoveSpaceAddr
                            // receives before the send.
                            orderInfo.m_strAddrMemo = orderInfo.m_strAddrMemo + "," + latLngAddr.m_strAddrRoad;
                            break;
                        }
                    }

                    // Up to three send attempts are made; a nonzero response counts as success.
                    // After three zero responses bResult stays false, and the raw text is logged
                    // below.
                    for (int i = 0; i < 3; i++)
                    {
                        // The arguments follow the server call's fixed order: the action "ins",
                        // the shop code from MainManager, the address, the phone, the amount as an
                        // integer, the pay type, the menu text, a fixed 0, the memo, the source
                        // label, the coordinates as strings and the order number.
                        int nRes = jsonOrderListCydaTo("ins", MainManager.Instance.SpCode, RemoveSpaceAddr(orderInfo.m_strAddrMemo),
                        orderInfo.m_strCustomerTel, atoi(orderInfo.m_strRestMoney), orderInfo.m_byPayType, orderInfo.m_strOrderPaper
                        , 0, orderInfo.m_strShopMemo, "먹깨비", orderInfo.m_dLat.ToString(), orderInfo.m_dLng.ToString(),
                        orderInfo.m_strBaeminOrderNo);
                        if (nRes != 0)
                        {
                            bResult = true;
                            break;
                        }
                        else
                        {
                            bResult = false;
                        }
                    }
                    // The order is added even when all three sends returned 0, so the returned
                    // list does not show whether the server stored it.
                    arrList.Add(orderInfo);
                    // One receipt yields one order, so the remaining lines are ignored.
                    break;
                }
            }

            // Logging also happens when the lines ran out before the final state. In that case the
            // list is empty and nothing was sent.
            if(!bResult)
                jsonLog(strJson2.TrimEnd('\0'), "먹깨비");
            return arrList;
        }


        /// <summary>
        /// Parses a 버거킹 receipt using the same state-counter scheme. The dash normalisation is
        /// identical, without the extra marker replacements.
        /// </summary>
        public static System.Collections.ArrayList ParseBurgerKing(string strJson, ref string strJson2)
        {
            // Only the marker and dash normalisation runs here. There is no !\r, @a!0 or a!
            // replacement and no leading '!' trim, so those sequences remain inside the lines.
            strJson2 = strJson.Replace("2aE!MBE", "\n");
            strJson2 = strJson2.Replace("2aE!MB", "\n");

            strJson2 = strJson2.Replace("!0Ea", "\n");
            strJson2 = strJson2.Replace("--------------------", "-----");
            strJson2 = strJson2.Replace("---------------", "-----");
            strJson2 = strJson2.Replace("----------", "-----");
            strJson2 = strJson2.Replace("---------", "-----");
            strJson2 = strJson2.Replace("--------", "-----");
            strJson2 = strJson2.Replace("-------", "-----");
            strJson2 = strJson2.Replace("------", "-----");
            strJson2 = strJson2.Replace("-----E", "-----");
            strJson2 = strJson2.Replace("-----V", "-----");
            strJson2 = strJson2.Replace("-----", "-----\n");

            bool bResult = false;

            string[] astr = strJson2.Split('\n');
            if (astr.Length < 1)
                return null;

            ContainsNoSpace(strJson, "취소");


            System.Collections.ArrayList arrList = new System.Collections.ArrayList();
            SOrderList orderInfo = new SOrderList();
            int nRead = 0;
            int nTemp = -1;
            int nTemp2 = -1;
            int nTotalMon = 0;
            string strTemp = "";
            // The default accept time has no seconds, unlike the first parser. It can survive to
            // the send when the order number is read in state 1 and state 2 then jumps ahead on
            // 고객배달지.
            orderInfo.m_strAcceptDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm");

            foreach (string strLine in astr)
            {
                // The order number may appear in state 0 or state 1; only its numeric value is
                // kept.
                if (nRead == 0)
                {
                    // Lines are not trimmed first. The label search uses a space-stripped copy,
                    // and the value is cut from that same copy.
                    strTemp = strLine.Replace(" ", "");
                    nTemp = IndexOfNoSpace(strTemp, "주문번호");
                    if (nTemp > -1)
                    {
                        orderInfo.m_strBaeminOrderNo = atoi(strTemp.Substring(nTemp + "주문번호".Length).Trim().TrimEnd('\r')).ToString();
                        nRead++;
                    }
                }
                else if (nRead == 1)
                {
                    // State 1 accepts either the order number, if state 0 missed it, or the order
                    // time, and whichever comes first advances the state.
                    strTemp = strLine.Replace(" ", "");
                    nTemp = IndexOfNoSpace(strTemp, "주문번호");
                    if (nTemp > -1)
                    {
                        orderInfo.m_strBaeminOrderNo = atoi(strTemp.Substring(nTemp + "주문번호".Length).Trim().TrimEnd('\r')).ToString();
                        nRead++;
                    }
                    else
                    {
                        // The label is searched in the original line, but the substring is taken
                        // from the space-stripped one. Both offsets agree only when no spaces come
                        // before the label.
                        nTemp = IndexOfNoSpace(strLine, "주문시간:");
                        if (nTemp > -1)
                        {
                            orderInfo.m_strAcceptDate = YogiyoDateConvert(strTemp.Substring(nTemp + "주문시간:".Length).Trim().TrimEnd('\r'));

                            // The parsed time is compared with the current time, which is also
                            // written to the shared MainManager.Instance.dtNow.
                            DateTime dt = DateTimeParse(orderInfo.m_strAcceptDate);
                            MainManager.Instance.dtNow = DateTime.Now;
                            TimeSpan ts = MainManager.Instance.dtNow.Subtract(dt);
                            // Orders older than three hours are dropped. For example, an order at
                            // 09:00 checked at 12:01 is 181 minutes old and returns null.
                            if (ts.TotalMinutes > 180)
                            {
                                // strJson2 is emptied and null is returned before the logging at
                                // the end, so an old order is neither sent nor logged.
                                strJson2 = "";
                                return null;
                            }
                            else
                                nRead++;
                        }
                    }
                }
                else if (nRead == 2)
                {
                    strTemp = strLine.Replace(" ", "");
                    // The payment time is searched in and cut from the same original line, so its
                    // index and substring agree even when spaces precede the label.
                    nTemp = IndexOfNoSpace(strLine, "결제일시:");
                    if (nTemp > -1)
                    {
                        orderInfo.m_strAcceptDate = YogiyoDateConvert(strLine.Substring(nTemp + "결제일시:".Length).Trim().TrimEnd('\r'));

                        DateTime dt = DateTimeParse(orderInfo.m_strAcceptDate);
                        MainManager.Instance.dtNow = DateTime.Now;
                        TimeSpan ts = MainManager.Instance.dtNow.Subtract(dt);
                        // The cutoff is strict: an order exactly 180 minutes old is still
                        // accepted, while 180.5 minutes is dropped.
                        if (ts.TotalMinutes > 180)
                        {
                            strJson2 = "";
                            return null;
                        }
                        else
                            nRead++;
                    }
                    else
                    {
                        // When there is no payment-time line, a "고객배달지" header jumps to state 4.
                        // The next line is then taken as the address.
                        nTemp = IndexOfNoSpace(strTemp, "고객배달지");
                        if (nTemp > -1)
                        {
                            nRead = 4;
                        }
                    }
                }
                else if (nRead == 3)
                {
                    strTemp = strLine.Replace(" ", "");
                    // State 3 is reached only after a payment time line, and it waits for a 배달지
                    // header before the address line.
                    nTemp = IndexOfNoSpace(strTemp, "배달지");
                    if (nTemp > -1)
                    {
                        nRead++;
                    }
                }
                else if (nRead == 4)
                {
                    // The whole line after the delivery header is the address, with no label
                    // check.
                    orderInfo.m_strAddrMemo = strLine.Trim().TrimEnd('\r');
                    nRead++;
                }
                else if (nRead == 5)
                {
                    strTemp = strLine.Replace(" ", "");
                    // Lines between the address and the 고객전화번호 header are skipped.
                    nTemp = IndexOfNoSpace(strTemp, "고객전화번호");
                    if (nTemp > -1)
                    {
                        nRead++;
                    }
                }
                else if (nRead == 6)
                {
                    // The whole line after the phone header is the phone number.
                    orderInfo.m_strCustomerTel = strLine.Trim().TrimEnd('\r');
                    nRead++;
                }
                else if (nRead == 7)
                {
                    // The first matching keyword decides the pay type, in the order 신용카드, 현금, 선결제.
                    // A line containing none of them leaves the state unchanged.
                    if (ContainsNoSpace(strLine, "신용카드"))
                    {
                        orderInfo.m_byPayType = 1;
                        nRead++;
                    }
                    else if (ContainsNoSpace(strLine, "현금"))
                    {
                        orderInfo.m_byPayType = 0;
                        nRead++;
                    }
                    else if (ContainsNoSpace(strLine, "선결제"))
                    {
                        orderInfo.m_byPayType = 2;
                        nRead++;
                    }
                }
                else if (nRead == 8)
                {
                    if (ContainsNoSpace(strLine, "고객요청"))
                    {
                        nRead++;
                    }
                }
                else if (nRead == 9)
                {
                    // Exactly one line after the "고객요청" header becomes the shop memo.
                    orderInfo.m_strShopMemo = "고객요청: " + strLine.Trim().TrimEnd('\r');
                    nRead++;
                }
                else if (nRead == 10)
                {
                    // The search for Delivery is case-sensitive and runs on the line as printed.
                    nTemp = strLine.IndexOf("Delivery");
                    if (nTemp > -1)
                    {
                        nRead++;
                    }
                }
                else if (nRead == 11)
                {
                    // Menu lines run from the "Delivery" line up to the next separator.
                    nTemp = strLine.IndexOf("-----");
                    if (nTemp > -1)
                        nRead++;
                    else
                    {
                        if (strLine.Length > 0)
                            orderInfo.m_strOrderPaper = orderInfo.m_strOrderPaper + TrimNumberSpace(strLine) + " ";
                    }
                }
                else if (nRead == 12)
                {
                    // The amount line can come right after the menu separator, or after a second
                    // separator in state 13. Finding "결제금액" here jumps to state 14 either way.
                    nTemp = strLine.IndexOf("-----");
                    if (nTemp > -1)
                        nRead++;
                    strTemp = strLine.Replace(" ", "");
                    nTemp = IndexOfNoSpace(strTemp, "결제금액");
                    if (nTemp > -1)
                    {
                        nTotalMon = atoi(strTemp.Substring(nTemp + "결제금액".Length).Trim().TrimEnd('\r'));
                        // Setting 14 directly overrides the increment made when a separator
                        // appears on the same line.
                        nRead = 14;
                    }
                }
                else if (nRead == 13)
                {
                    strTemp = strLine.Replace(" ", "");
                    nTemp = IndexOfNoSpace(strTemp, "결제금액");
                    if (nTemp > -1)
                    {
                        nTotalMon = atoi(strTemp.Substring(nTemp + "결제금액".Length).Trim().TrimEnd('\r'));
                        nRead++;
                    }
                }
                else if (nRead > 13)
                {

                    // As in the first parser, this runs one line after the amount was read and
                    // ignores that line.
                    orderInfo.m_strOrderMoney = nTotalMon.ToString();
                    orderInfo.m_strRestMoney = orderInfo.m_strOrderMoney;
                    Output("주소: " + orderInfo.m_strAddrMemo);
                    Output("가격: " + orderInfo.m_strOrderMoney);
                    Output("메뉴: " + orderInfo.m_strOrderPaper);

                    if (orderInfo.m_strAddrRoad.Length > 0)
                    {
                        orderInfo.m_strAddr1 = orderInfo.m_strAddr1 + "," + orderInfo.m_strAddrRoad;
                    }

                    // The geocoding and sending below follow the first parser step by step, and
                    // only the source label passed to the server differs.
                    string addr = orderInfo.m_strAddrMemo;
                    string strErrMsg = "";
                    System.Collections.ArrayList arrAddr = ConvertAddressToLatLngDaum("", addr, ref strErrMsg);
                    if (arrAddr != null && arrAddr.Count > 0)
                    {
                        foreach (SLatLngAddr latLngAddr in arrAddr)
                        {
                            orderInfo.m_dLat = latLngAddr.m_dLat;
                            orderInfo.m_dLng = latLngAddr.m_dLng;
                            orderInfo.m_strAddrMemo = orderInfo.m_strAddrMemo + "," + latLngAddr.m_strAddrRoad;
                            break;
                        }
                    }

                    // DB 저장

                    for (int i = 0; i < 3; i++)
                    {
                        int nRes = jsonOrderListCydaTo("ins", MainManager.Instance.SpCode, RemoveSpaceAddr(orderInfo.m_strAddrMemo),
                        orderInfo.m_strCustomerTel, atoi(orderInfo.m_strRestMoney), orderInfo.m_byPayType, orderInfo.m_strOrderPaper
                        , 0, orderInfo.m_strShopMemo, "버거킹", orderInfo.m_dLat.ToString(), orderInfo.m_dLng.ToString(), orderInfo.m_strBaeminOrderNo);
                        if (nRes != 0)
                        {
                            bResult = true;
                            break;
                        }
                        else
                        {
                            bResult = false;
                        }
                    }

                    // The order is returned even if every send failed, and the failure shows only
                    // through the log.
                    arrList.Add(orderInfo);
                    break;
                }
            }

            if (!bResult)
                jsonLog(strJson2.TrimEnd('\0'), "버거킹");

            return arrList;
        }

        /// <summary>
        /// Parses a 퓨즈포스 receipt. It returns null with strJson2 emptied when the order date is more
        /// than 180 minutes old. Otherwise it sends one order with up to three attempts.
        /// </summary>
        public static System.Collections.ArrayList ParseFusePos(string strJson, ref string strJson2)
        {
            strJson2 = strJson.Replace("2aE!MBE", "\n");
            strJson2 = strJson2.Replace("2aE!MB", "\n");

            strJson2 = strJson2.Replace("!0Ea", "\n");
            strJson2 = strJson2.Replace("--------------------", "-----");
            strJson2 = strJson2.Replace("---------------", "-----");
            strJson2 = strJson2.Replace("----------", "-----");
            strJson2 = strJson2.Replace("---------", "-----");
            strJson2 = strJson2.Replace("--------", "-----");
            strJson2 = strJson2.Replace("-------", "-----");
            strJson2 = strJson2.Replace("------", "-----");
            strJson2 = strJson2.Replace("-----E", "-----");
            strJson2 = strJson2.Replace("-----V", "-----");
            strJson2 = strJson2.Replace("-----", "-----\n");

            bool bResult = false;

            string[] astr = strJson2.Split('\n');
            if (astr.Length < 1)
                return null;

            ContainsNoSpace(strJson, "취소");


            System.Collections.ArrayList arrList = new System.Collections.ArrayList();
            SOrderList orderInfo = new SOrderList();
            int nRead = 0;
            int nTemp = -1;
            int nTemp2 = -1;
            int nTotalMon = 0;
            // Once bIgnoreMenu is set in state 3, no further lines are added to the shop memo for
            // the rest of that state.
            bool bIgnoreMenu = false;
            string strTemp = "";
            // strNoSpace is the space-stripped copy of the current line that the label searches
            // use.
            string strNoSpace = "";
            // State 0 only advances on a date label, so any order that reaches the send carries a
            // parsed date rather than this default.
            orderInfo.m_strAcceptDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm");

            foreach (string strLine in astr)
            {
                if (nRead == 0)
                {
                    strNoSpace = strLine.Replace(" ", "");
                    // Two spellings of the order date label are accepted. This one cuts the date
                    // from the stripped copy, so a date and a time printed with a space between
                    // them reach YogiyoDateConvert joined together.
                    nTemp = IndexOfNoSpace(strNoSpace, "주문일:");
                    if (nTemp > -1)
                    {
                        orderInfo.m_strAcceptDate = YogiyoDateConvert(strNoSpace.Substring(nTemp + "주문일:".Length).Trim().TrimEnd('\r'));
                        // The order number is derived from the parsed order date, not read from
                        // the receipt.
                        orderInfo.m_strBaeminOrderNo = StringToDateTime(orderInfo.m_strAcceptDate).ToString();

                        DateTime dt = DateTimeParse(orderInfo.m_strAcceptDate);
                        MainManager.Instance.dtNow = DateTime.Now;
                        TimeSpan ts = MainManager.Instance.dtNow.Subtract(dt);
                        // More than 180 minutes old empties strJson2 and returns null, skipping
                        // the log at the end.
                        if (ts.TotalMinutes > 180)
                        {
                            strJson2 = "";
                            return null;
                        }
                        else
                        {
                            nRead++;
                        }
                    }
                    else
                    {
                        nTemp = IndexOfNoSpace(strNoSpace, "주문 일시:");
                        if (nTemp > -1)
                        {
                            // Here the substring is taken from the original line using an index
                            // found in the space-stripped line. It lines up only when no spaces
                            // come before the label.
                            orderInfo.m_strAcceptDate = YogiyoDateConvert(strLine.Substring(nTemp + "주문 일시:".Length).Trim().TrimEnd('\r'));
                            orderInfo.m_strBaeminOrderNo = StringToDateTime(orderInfo.m_strAcceptDate).ToString();

                            DateTime dt = DateTimeParse(orderInfo.m_strAcceptDate);
                            MainManager.Instance.dtNow = DateTime.Now;
                            TimeSpan ts = MainManager.Instance.dtNow.Subtract(dt);
                            if (ts.TotalMinutes > 180)
                            {
                                strJson2 = "";
                                return null;
                            }
                            else
                            {
                                nRead++;
                            }
                        }
                    }
                }
                else if (nRead == 1)
                {
                    // While waiting for the contact and address, every line is also checked for a
                    // pay type. A later match overwrites an earlier one, and none of these checks
                    // advances the state.
                    if (ContainsNoSpace(strLine, "신용카드"))
                    {
                        orderInfo.m_byPayType = 1;
                    }
                    else if (ContainsNoSpace(strLine, "현금"))
                    {
                        orderInfo.m_byPayType = 0;
                    }
                    else if (ContainsNoSpace(strLine, "선불"))
                    {
                        orderInfo.m_byPayType = 2;
                    }

                    strNoSpace = strLine.Replace(" ", "");
                    nTemp2 = IndexOfNoSpace(strNoSpace, "연락처:");
                    // The phone and address can share one line. Each match advances the state, so
                    // both on one line moves two states at once.
                    if (nTemp2 > -1)
                    {
                        // The phone is cut from the stripped copy, so it never contains spaces.
                        orderInfo.m_strCustomerTel = strNoSpace.Substring(nTemp2 + "연락처:".Length).Trim().TrimEnd('\r');
                        nRead++;
                    }
                    nTemp = IndexOfNoSpace(strNoSpace, "배달지주소:");
                    if (nTemp > -1)
                    {
                        orderInfo.m_strAddrMemo = strLine.Substring(nTemp + "배달지주소:".Length).Trim().TrimEnd('\r');
                        nRead++;
                    }
                    else
                    {
                        nTemp = IndexOfNoSpace(strNoSpace, "배달 주소:");
                        if (nTemp > -1)
                        {
                            orderInfo.m_strAddrMemo = strLine.Substring(nTemp + "배달 주소:".Length).Trim().TrimEnd('\r');
                            nRead++;
                        }
                    }
                }
                else if (nRead == 2)
                {
                    // State 2 is reached after only one of phone and address was read, and the
                    // other label moves on to state 3. Unlabelled lines are appended to the
                    // address meanwhile, while a second address label replaces the address rather
                    // than appending.
                    strNoSpace = strLine.Replace(" ", "");
                    nTemp = IndexOfNoSpace(strNoSpace, "배달지주소:");
                    if (nTemp > -1)
                    {
                        orderInfo.m_strAddrMemo = strLine.Substring(nTemp + "배달지주소:".Length).Trim().TrimEnd('\r');
                        nRead++;
                    }
                    else
                    {
                        nTemp = IndexOfNoSpace(strNoSpace, "배달주소:");
                        if (nTemp > -1)
                        {
                            orderInfo.m_strAddrMemo = strLine.Substring(nTemp + "배달주소:".Length).Trim().TrimEnd('\r');
                            nRead++;
                        }
                        else
                        {
                            nTemp = IndexOfNoSpace(strNoSpace, "배달 주소:");
                            if (nTemp > -1)
                            {
                                orderInfo.m_strAddrMemo = strLine.Substring(nTemp + "배달 주소:".Length).Trim().TrimEnd('\r');
                                nRead++;
                            }
                            else
                            {
                                nTemp2 = IndexOfNoSpace(strNoSpace, "연락처:");
                                if (nTemp2 > -1)
                                {
                                    orderInfo.m_strCustomerTel = strNoSpace.Substring(nTemp2 + "연락처:".Length).Trim().TrimEnd('\r');
                                    nRead++;
                                }
                                else
                                {
                                    // Until a labelled line appears, unlabelled lines are appended
                                    // as address fragments.
                                    orderInfo.m_strAddrMemo = orderInfo.m_strAddrMemo + SetAddr(strLine.Replace("\r", "").Trim()) + " ";
                                }
                            }
                        }
                    }
                }
                else if (nRead == 3)
                {
                    strTemp += strLine.Trim().TrimEnd('\r');
                    strNoSpace = strLine.Replace(" ", "");

                    // Lines before the "상품명" or "메뉴명" header go into the shop memo. Once an "원산지"
                    // line is seen, bIgnoreMenu stays set and no further lines are added.
                    nTemp = strLine.IndexOf("상품명");
                    if (nTemp > -1)
                    {
                        nRead++;
                    }
                    else
                    {
                        nTemp = strLine.IndexOf("메뉴명");
                        if (nTemp > -1)
                        {
                            nRead++;
                        }
                        else
                        {
                            if (strNoSpace.Contains("원산지"))
                            {
                                bIgnoreMenu = true;
                            }
                            else if (strLine.Contains("원산지"))
                            {
                                bIgnoreMenu = true;
                            }

                            // A separator before either header also advances the state, to 4,
                            // which then waits for one more separator before the menu.
                            nTemp = strNoSpace.IndexOf("-----");
                            if (nTemp > -1)
                                nRead++;
                            else
                            {
                                if (!bIgnoreMenu)
                                    orderInfo.m_strShopMemo += strLine.Trim().TrimEnd('\r');
                            }
                        }
                    }
                }
                else if (nRead == 4)
                {
                    // After the header, the next separator opens the menu in state 5.
                    nTemp = strLine.IndexOf("-----");
                    if (nTemp > -1)
                        nRead++;
                }
                else if (nRead == 5)
                {
                    // Menu lines are collected between the two separators that follow the header.
                    nTemp = strLine.IndexOf("-----");
                    if (nTemp > -1)
                        nRead++;
                    else
                    {
                        if (strLine.Length > 0)
                            orderInfo.m_strOrderPaper = orderInfo.m_strOrderPaper + TrimNumberSpace(strLine) + " ";
                    }
                }
                else if (nRead == 6)
                {
                    strNoSpace = strLine.Replace(" ", "");
                    // Lines after the menu are skipped until a total line appears.
                    nTemp = IndexOfNoSpace(strNoSpace, "합계:");
                    if (nTemp > -1)
                    {
                        nTotalMon = atoi(strNoSpace.Substring(nTemp + "합계:".Length).Trim().TrimEnd('\r'));
                        nRead++;
                    }
                    else
                    {
                        // A "외부결제(선)" line serves as the total and also marks the order as
                        // prepaid.
                        nTemp = IndexOfNoSpace(strNoSpace, "외부결제(선)");
                        if (nTemp > -1)
                        {
                            orderInfo.m_byPayType = 2;
                            nTotalMon = atoi(strNoSpace.Substring(nTemp + "외부결제(선)".Length).Trim().TrimEnd('\r'));
                            nRead++;
                        }
                    }
                }
                else if (nRead == 7)
                {
                    // As in state 1, pay type keywords overwrite each other without advancing.
                    // Only an exact V line or a 메모: line moves to the final state.
                    if (ContainsNoSpace(strLine, "신용카드"))
                    {
                        orderInfo.m_byPayType = 1;
                    }
                    else if (ContainsNoSpace(strLine, "현금"))
                    {
                        orderInfo.m_byPayType = 0;
                    }
                    else if (ContainsNoSpace(strLine, "선불"))
                    {
                        orderInfo.m_byPayType = 2;
                    }
                    else if (strLine.Equals("V"))
                    {
                        nRead++;
                    }
                    else
                    {
                        strNoSpace = strLine.Replace(" ", "");
                        nTemp = IndexOfNoSpace(strNoSpace, "메모:");
                        if (nTemp > -1)
                        {
                            // The memo replaces, rather than appends to, the text gathered into
                            // the shop memo in state 3.
                            orderInfo.m_strShopMemo = strLine.Substring(nTemp + "메모:".Length).Trim().TrimEnd('\r');
                            nRead++;
                        }
                    }
                }
                else if (nRead > 7)
                {
                    // This runs on the line after the V or memo line, and that line itself is not
                    // read.
                    orderInfo.m_strOrderMoney = nTotalMon.ToString();
                    orderInfo.m_strRestMoney = orderInfo.m_strOrderMoney;
                    Output("주소: " + orderInfo.m_strAddrMemo);
                    Output("가격: " + orderInfo.m_strOrderMoney);
                    Output("메뉴: " + orderInfo.m_strOrderPaper);

                    if (orderInfo.m_strAddrRoad.Length > 0)
                    {
                        orderInfo.m_strAddr1 = orderInfo.m_strAddr1 + "," + orderInfo.m_strAddrRoad;
                    }

                    string addr = orderInfo.m_strAddrMemo;
                    string strErrMsg = "";
                    System.Collections.ArrayList arrAddr = ConvertAddressToLatLngDaum("", addr, ref strErrMsg);
                    if (arrAddr != null && arrAddr.Count > 0)
                    {
                        foreach (SLatLngAddr latLngAddr in arrAddr)
                        {
                            orderInfo.m_dLat = latLngAddr.m_dLat;
                            orderInfo.m_dLng = latLngAddr.m_dLng;
                            orderInfo.m_strAddrMemo = orderInfo.m_strAddrMemo + "," + latLngAddr.m_strAddrRoad;
                            break;
                        }
                    }

                    // DB 저장
                    for (int i = 0; i < 3; i++)
                    {
                        int nRes = jsonOrderListCydaTo("ins", MainManager.Instance.SpCode, RemoveSpaceAddr(orderInfo.m_strAddrMemo),
                        orderInfo.m_strCustomerTel, atoi(orderInfo.m_strRestMoney), orderInfo.m_byPayType, orderInfo.m_strOrderPaper
                        , 0, orderInfo.m_strShopMemo, "퓨즈포스", orderInfo.m_dLat.ToString(), orderInfo.m_dLng.ToString(), orderInfo.m_strBaeminOrderNo);
                        if (nRes != 0)
                        {
                            bResult = true;
                            break;
                        }
                        else
                        {
                            bResult = false;
                        }
                    }
                    // The order is added whether or not a send succeeded.
                    arrList.Add(orderInfo);
                    break;
                }
            }

            if (!bResult)
                jsonLog(strJson2.TrimEnd('\0'), "퓨즈포스");
            return arrList;
        }


        /// <summary>
        /// Returns the whole days elapsed from s1 until now; s2 is only checked for null. The
        /// result is 0 when either argument is null or s1 has 10 characters or fewer. TimeSpan.Days
        /// truncates, so 1 day 23 hours gives 1, and a future s1 gives a negative value.
        /// </summary>
        public static int GetTimeGapDay(string s1, string s2)
        {
            int nResult = 0;
            // A string of 10 characters or fewer, such as a date in yyyy-MM-dd form with no time
            // part, gives 0 without being parsed.
            if (s1 != null && s2 != null && s1.Length > 10)
            {
                DateTime dt = DateTime.Now;
                // How s1 is read is left to DateTimeParse, and the gap is measured from that
                // moment to the current local time.
                DateTime dtPrev = DateTimeParse(s1);
                TimeSpan ts = dt.Subtract(dtPrev);

                nResult = ts.Days;
            }

            return nResult;
        }
    }
}
