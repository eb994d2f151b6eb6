/*
 * Turns raw receipt printouts into delivery orders and registers them with a server. ParseBill and
 * ParseEdiya clean the text, then walk its lines with a stage counter that moves forward as each
 * expected label appears. ParseBillServer cleans the text and hands it to GetOrderApiPost, which
 * gets the fields back from a remote parser. Each path then geocodes the address with
 * ConvertAddressToLatLngDaum when it can and tries jsonOrderListCydaTo up to three times.
 * ParseBill and ParseEdiya read and write MainManager.Instance.dtNow for the age check, and
 * ParseBill hands some receipts to other parsers based on MainManager.Instance.PrintLinkPos.
 */
using System;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Net.Json;
using System.IO.Ports;
using System.Collections;
using System.Web;
using System.Drawing.Text;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using Hippo;

using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;

namespace SelsaTo
{
	public partial class Util
    {
	    /// <summary>
	    /// Sends the bill text to a remote parsing script and copies the returned fields into
	    /// order. Returns true only when the first element of the reply has status "1". Any
	    /// exception is printed and gives false, but fields assigned before the failure stay in
	    /// order.
	    /// </summary>
	    static public bool GetOrderApiPost(string strBill, ref SOrderList order) 
        {
		    bool bRslt = false;
		    // The partner code is normally the configured print-link POS, but a bill that contains
		    // "요기요" is always sent with that partner code instead.
		    string strPartner = MainManager.Instance.PrintLinkPos;
		    if (strBill.Contains("요기요"))
		    {
			    strPartner = "요기요";
		    }

		    try{
			    // The base URL is read from the parse_url key in the [server] section of call.ini,
			    // and falls back to https plus Define.sServerPHP. The body is form-style key=value
			    // pairs with the bill text placed unencoded as the last value.
			    JsonArrayCollection arJson = PhpToJson("POST",
				    new INIFile("call.ini").IniReadValue("server", "parse_url", "https://" + Define.sServerPHP) + "/Shop/Post/jsonShopOrderParsing1.php",
				    "shop_code=" + MainManager.Instance.SpCode + "&partner_code=" + strPartner + "&order_data=" + strBill);
			    if (arJson.Count > 0)
			    {
				    JsonObjectCollection objRow = (JsonObjectCollection)arJson[0];
				    // Only the first element of the reply is read. A reply that is present but has
				    // a status other than "1" leaves order untouched and returns false.
				    if (objRow["status"].GetValue().Equals("1"))
				    {
					    JsonObjectCollection objData = (JsonObjectCollection)objRow["data"];
					    order.m_strAddrBuilding = (string)objData["order_address"].GetValue();
					    // The returned address fills both the building field and the memo field,
					    // and the memo copy is the one later geocoded and sent on insert.
					    order.m_strAddrMemo = order.m_strAddrBuilding;
					    order.m_strCustomerTel = (string)objData["order_tel"].GetValue();
					    order.m_strOrderMoney = (string)objData["order_total"].GetValue();
					    // The remaining amount starts equal to the order total, so these orders
					    // are registered as owing the full total.
					    order.m_strRestMoney = order.m_strOrderMoney;
					    // pay_type arrives as text and is converted with atoi, then narrowed to a
					    // byte.
					    order.m_byPayType = (byte)atoi((string)objData["pay_type"].GetValue());
					    order.m_strOrderPaper = (string)objData["order_menu"].GetValue();
					    order.m_strAcceptDate = (string)objData["order_time"].GetValue();
					    order.m_strShopMemo = (string)objData["shop_memo"].GetValue();
					    order.m_strBaeminOrderNo = (string)objData["order_no"].GetValue();
					    order.m_strAcceptName = (string)objData["accept_name"].GetValue();
					    // The server sends X as longitude and Y as latitude.
					    order.m_dLng = atof((string)objData["X"].GetValue());
					    order.m_dLat = atof((string)objData["Y"].GetValue());
					    bRslt = true;
				    }
			    }
		    }
		    catch (Exception inEx)
		    {
			    string msg = inEx.ToString() + "\n재시도하세요.\n";
			    Console.WriteLine(msg);
		    }
		    return bRslt;
	    }
	    /// <summary>
	    /// Cleans a receipt, has the server parse it, and inserts the resulting order. Returns true
	    /// only if the server parse succeeded and one of up to three insert attempts returned
	    /// nonzero. strJson2 receives the text after the marker replacement and '!' trimming, but
	    /// before the 'G' trimming that is applied to the copy sent to the server.
	    /// </summary>
	    static public bool ParseBillServer(string strJson, ref string strJson2) {
		    bool bRslt = false;

		    ArrayList vOrder = new ArrayList();
		    SOrderList order1;

		    // These marker sequences are replaced with line breaks. The longer "2aE!MBE" must be
		    // replaced before "2aE!MB", or a trailing "E" would be left behind.
		    strJson2 = strJson.Replace("2aE!MBE", "\n");
		    strJson2 = strJson2.Replace("2aE!MB", "\n");
		    strJson2 = strJson2.Replace("!0Ea", "\n");
		    // Dash runs are shortened to exactly five, longest pattern first. For example, 12
		    // dashes: the 10-dash rule leaves 5+2=7, and the 7-dash rule then turns that into 5.
		    // Every later separator test looks for "-----".
		    strJson2 = strJson2.Replace("--------------------","-----");
		    strJson2 = strJson2.Replace("---------------","-----");
		    strJson2 = strJson2.Replace("----------","-----");
		    strJson2 = strJson2.Replace("---------","-----");
		    strJson2 = strJson2.Replace("--------","-----");
		    strJson2 = strJson2.Replace("-------","-----");
		    strJson2 = strJson2.Replace("------","-----");
		    // A letter stuck to the end of a separator is dropped so the separator stands alone.
		    strJson2 = strJson2.Replace("-----E","-----");
		    strJson2 = strJson2.Replace("-----V","-----");
		    strJson2 = strJson2.Replace("@a!0", "\n");
		    // '&' would split the order_data value into extra form fields in the POST body, so it
		    // is spelled out before sending.
		    strJson2 = strJson2.Replace("&", "and");
		    strJson2 = strJson2.Replace("a!", "\n");
		    strJson2 = strJson2.Replace("#", "sharp");
		    // 시작 "!" 제거
		    strJson2 = strJson2.TrimStart(new char[] {'!'});
		    // Trailing NUL characters are removed.
		    strJson2 = strJson2.TrimEnd(new char[] {'\0'});

		    char[] mySplitter1 = new char[] {'\r', '\n'};
		    // Splitting on both '\r' and '\n' turns each CRLF into an extra empty entry. The loop
		    // below rejoins everything with '\n', so these empties become doubled newlines that
		    // are folded later.
		    string[] arPaper1 = strJson2.Split(mySplitter1);
		    if (arPaper1.Length < 1) return bRslt;
        
		    string str = "";
		    string strLine = "";
		    // Leading and trailing '!' are stripped from every line, and each line is followed by
		    // a single '\n'.
		    foreach (string str1 in arPaper1)
		    {
			    strLine = str1.TrimStart(new char[] {'!'});
			    strLine = strLine.TrimEnd(new char[] {'!'});
			    str += strLine + "\n";
		    }
		    strJson2 = str;
		    str = "";

		    char[] mySplitter = new char[] {'\n'};
		    string[] arPaper = strJson2.Split(mySplitter);
		    if (arPaper.Length < 1) return bRslt;
        
		    // A leading 'G' is stripped from every line. A trailing 'G' is stripped too, except on
		    // lines containing "주문번호", which keep their end unchanged.
		    foreach (string str2 in arPaper)
		    {
			    strLine = str2.TrimStart(new char[] {'G'});
			    if (strLine.Contains("주문번호"))
			    {//한줄개행..2015-12-20
				    strLine = strLine;
			    }
			    else
			    {
				    strLine = strLine.TrimEnd(new char[] {'G'});
			    }
			    str += strLine + "\n";
		    }
		    // Pairs of newlines, left over from the earlier CRLF split, become a single CRLF.
		    str = str.Replace("\n\n", "\r\n");

		    vOrder = new ArrayList();
		    order1 = new SOrderList();

		    // This default is overwritten by the server's order_time when the parse succeeds.
		    order1.m_strAcceptDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

		    // The G-trimmed text in str is what the server sees, not strJson2.
		    if (Util.GetOrderApiPost(str, ref order1)) {
			    // When the server gives no usable order number (under 3 characters), one is made
			    // from the current time through StringToDateTime, and the accept date is reset to
			    // now to match it.
			    if (order1.m_strBaeminOrderNo.Length < 3) 
			    {
				    order1.m_strAcceptDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
				    order1.m_strBaeminOrderNo = Util.StringToDateTime(order1.m_strAcceptDate).ToString();
			    }

			    Util.Output("주소: "+order1.m_strShopMemo);
			    Util.Output("가격: "+order1.m_strOrderMoney);
			    Util.Output("메뉴: "+order1.m_strOrderPaper);

			    // A road address, if one is already set, is appended to m_strAddr1 after a comma.
			    if (order1.m_strAddrRoad.Length > 0)
			    {
				    order1.m_strAddr1 += ","+order1.m_strAddrRoad;
			     }

				    string extraInputAddr = order1.m_strAddrMemo;
				    string extraOutputAddr = "";

				    //지번 주소가 있으면
				    ArrayList arAddr = Util.ConvertAddressToLatLngDaum("", extraInputAddr, extraOutputAddr);

				    // Only the first geocoding result is used: its coordinates replace the
				    // server's X/Y, and its road address is appended to the memo after a comma.
				    // With no results the server coordinates stay.
				    if (arAddr != null && arAddr.Count > 0)
				    {
					    foreach (SLatLngAddr latlngaddr in arAddr)
					    {
						    order1.m_dLat = latlngaddr.m_dLat;
						    order1.m_dLng = latlngaddr.m_dLng;
                            order1.m_strAddrMemo += "," + latlngaddr.m_strAddrRoad;
						    break;
					    }
				    }
			    // Up to three inserts are tried, with spaces removed from the phone number first.
			    // Any nonzero return counts as success and ends the loop.
			    for (int n = 0; n < 3; n++)
			    {
				    order1.m_strCustomerTel = order1.m_strCustomerTel.Replace(" ", "");
				    int ret = jsonOrderListCydaTo(	
					    "ins", 
					    MainManager.Instance.SpCode,
					    Util.RemoveSpaceAddr(order1.m_strAddrMemo),
					    order1.m_strCustomerTel,
					    atoi(order1.m_strRestMoney),
					    order1.m_byPayType,
					    order1.m_strOrderPaper,
					    0,
					    order1.m_strShopMemo,
					    order1.m_strAcceptName,
					    order1.m_dLat.ToString(),
					    order1.m_dLng.ToString(),
					    order1.m_strBaeminOrderNo
			    );
				    if (ret != 0) 
				    {
					    bRslt = true;
					    break;
				    }
				    else
					    bRslt = false;
			    }
				    // This list is local and is not returned; only the boolean reports the
				    // outcome.
				    vOrder.Add(order1);
		    }
		    return bRslt;
	    }
	    /// <summary>
	    /// Parses a receipt line by line into at most one order and inserts it. Returns null for
	    /// stale receipts and for cancellations, an empty list when the text never reaches the
	    /// stage after the total, and otherwise a list with the one parsed order. Some POS types
	    /// and partners are handed to their own parsers with the raw text.
	    /// </summary>
	    static public ArrayList ParseBill(string strJson, ref string strJson2) {
		    strJson2 = strJson.Replace("2aE!MBE", "\n");
		    strJson2 = strJson2.Replace("2aE!MB", "\n");
		    strJson2 = strJson2.Replace("!0Ea", "\n");
		    strJson2 = strJson2.Replace("--------------------","-----");
		    strJson2 = strJson2.Replace("---------------","-----");
		    strJson2 = strJson2.Replace("----------","-----");
		    strJson2 = strJson2.Replace("---------","-----");
		    strJson2 = strJson2.Replace("--------","-----");
		    strJson2 = strJson2.Replace("-------","-----");
		    strJson2 = strJson2.Replace("------","-----");
		    strJson2 = strJson2.Replace("-----E","-----");
		    strJson2 = strJson2.Replace("-----V","-----");
		    // Ending every separator with a newline puts each separator on its own line, which the
		    // stage tests below depend on.
		    strJson2 = strJson2.Replace("-----","-----\n");

		    bool bCancel = false;
		    string[] arLines = strJson2.Split(new char[]{'\n'});
		    if (arLines.Length < 1) return null;
        
		    // The dispatch checks run in this order, so the POS setting wins over text-based
		    // detection. Each target parser gets the raw strJson and does its own cleaning.
		    if (MainManager.Instance.PrintLinkPos.Contains("퓨즈포스"))
		    {
			    return ParseFusePos(strJson, ref strJson2);
		    }
		    if (MainManager.Instance.PrintLinkPos.Contains("버거킹"))
		    {
			    return ParseBurgerKing(strJson, ref strJson2);
		    }
		    if (MainManager.Instance.PrintLinkPos.Contains("먹깨비"))
		    {
			    return ParseMeogkkebi(strJson, ref strJson2);
		    }
		    if (MainManager.Instance.PrintLinkPos.Contains("이디야"))
		    {
			    return ParseEdiya(strJson, ref strJson2);
		    }
		    if (strJson.Contains("YoGiYo") || strJson.Contains("요기요"))
		    {
			    return ParseYogiyo(strJson, ref strJson2);
		    }
		    // A "취소" anywhere in the raw text marks the whole receipt as a cancellation.
		    if (strJson.Contains("취소")) bCancel = true;

		    ArrayList vOrder = new ArrayList();
		    SOrderList order = new SOrderList();

		    // nArray is the stage counter. Each line is tested only against the current stage's
		    // label, and the stage only moves forward.
		    int nArray = 0;
		    int nn = -1;
		    int mm = -1;
		    int hh = 0;
		    bool enter = false;
		    string strtemp = "";

		    // Default accept date when no "일시:" line is found.
		    order.m_strAcceptDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm");

		    foreach (string str in arLines)
		    {
			    if (nArray == 0)
			    {
				    // The date after "일시:" is normalized and compared with now. A receipt more
				    // than 180 minutes old clears strJson2 and yields null, so old reprints are
				    // not registered.
				    nn = str.IndexOf("일시:");
				    if (nn > -1)
				    {
					    order.m_strAcceptDate = YogiyoDateConvert(str.Substring(nn+"일시:".Length).Trim().TrimEnd(new char[]{'\r'}));
					    DateTime tNow = DateTimeParse(order.m_strAcceptDate);
					    MainManager.Instance.dtNow = DateTime.Now;
					    TimeSpan t = MainManager.Instance.dtNow.Subtract(tNow);
					    if (t.TotalMinutes > (3*(60)))
					    {
						    strJson2 = "";
						    return null;
					    }
				    }

				    // A "번호:" line can be the same line as the date line. The order number comes
				    // from GetNumberString(str, 14), and the stage advances.
				    nn = str.IndexOf("번호:");
				    if (nn > -1)
				    {
					    order.m_strBaeminOrderNo = GetNumberString(str, 14);
					    nArray++;
					    if (bCancel)
					    {
						    // A cancellation is sent as soon as the number is known, so every
						    // field except the number and date is still at its default. On the
						    // first nonzero return the shop order list is refreshed and the main
						    // form cancels the order locally.
						    for (int n = 0; n < 3; n++)
						    {
							    int ret = jsonOrderListCydaTo(	
								    "can", 
								    MainManager.Instance.SpCode,
								    Util.RemoveSpaceAddr(order.m_strAddrMemo),
								    order.m_strCustomerTel,
								    atoi(order.m_strRestMoney),
								    order.m_byPayType,
								    order.m_strOrderPaper,
								    0,
								    order.m_strShopMemo,
                                    "요기요",
								    order.m_dLat.ToString(),
								    order.m_dLng.ToString(),
								    order.m_strBaeminOrderNo
							    );
							    if (ret != 0) 
							    {
								    jsonShopOrderApiList(order.m_strBaeminOrderNo);

								    MainManager.Instance.FrmMain.FrmMainOrder.ProcessServerOrderCancel(order.m_strBaeminOrderNo);
								    break;
							    }
						    }
						    // A cancellation never produces an order, whether or not the server
						    // accepted it.
						    return null;
					    }
				    }
			    }
			    else if (nArray == 1)
			    {
				    // Every line in this stage resets the pay type to 1 until a payment keyword is
				    // found. The checks run in order, so "결제완료" (2) is tested before the broader
				    // "결제", which advances without changing the type.
				    order.m_byPayType = 1;
				    if (str.Contains("온라인"))
				    {
					    order.m_byPayType = 2;
					    nArray++;
				    }
				    else if (str.Contains("결제완료"))
				    {
					    order.m_byPayType = 2;
					    nArray++;
				    }
				    else if (str.Contains("현금"))
				    {
					    order.m_byPayType = 0;
					    nArray++;
				    }
				    else if (str.Contains("카드"))
				    {
					    order.m_byPayType = 1;
					    nArray++;
				    }
				    else if (str.Contains("결제"))
				    {
					    nArray++;
				    }
			    }
			    else if (nArray == 2)
			    {
				    // The "주소:" label line only moves the stage on; its own text is not stored.
				    mm = str.IndexOf("주소:");
				    if (mm > -1)
				    {
					    nArray++;
				    }
			    }
			    else if (nArray == 3)
			    {
				    // Lines until "연락처:" are address continuation lines. The contact line sets the
				    // phone number and jumps straight to stage 5.
				    hh = str.IndexOf("연락처:");
				    if (hh > -1)
				    {
					    order.m_strCustomerTel = str.Substring(hh+"연락처:".Length).Trim().TrimEnd(new char[]{'\r'});
					    nArray++;
					    nArray++;
				    }
				    else
				    {
					    // Each address line goes through SetAddr before being appended, which may
					    // join two number tokens that follow a 동/리 word.
					    order.m_strAddrMemo += SetAddr(str.Trim().TrimEnd(new char[]{'\r'}));
				    }
			    }
			    else if (nArray == 4)
			    {
				    hh = str.IndexOf("연락처:");
				    if (hh > -1)
				    {
					    order.m_strCustomerTel = str.Substring(hh+"연락처:".Length).Trim().TrimEnd(new char[]{'\r'});
					    nArray++;
				    }
			    }
			    else if (nArray == 5)
			    {
				    // After the contact, the parser waits for the next dash separator.
				    nn = str.IndexOf("-----");
				    if (nn > -1)
				    {
					    nArray++;
				    }
			    }
			    else if (nArray == 6)
			    {
				    // strtemp collects every line of this stage. Once "원산지" has appeared, enter
				    // stays true, and no later line of the stage is added to the shop memo.
				    strtemp += str.Trim().TrimEnd(new char[]{'\r'});
				    nn = str.IndexOf("메뉴명");
				    if (nn > -1)
				    {
					    nArray++;
				    }
				    else
				    {
					    if (str.Contains("원산지"))
					    {
						    enter = true;
					    }
					    else if (strtemp.Contains("원산지"))
					    {
						    enter = true;
					    }
					    // Separator lines are never copied into the shop memo. The stage ends at
					    // the line containing "메뉴명".
					    nn = str.IndexOf("-----");
					    if (nn <= -1 && !enter)
					    {
						    order.m_strShopMemo += str.Trim().TrimEnd(new char[]{'\r'});
					    }
				    }
			    }
			    else if (nArray == 7)
			    {
				    nn = str.IndexOf("-----");
				    if (nn > -1)
				    {
					    nArray++;
				    }
			    }
			    else if (nArray == 8)
			    {
				    nn = str.IndexOf("-----");
				    if (nn > -1)
				    {
					    nArray++;
				    }
				    else
				    {
					    // Menu lines are joined, each prefixed with a space, until the next
					    // separator.
					    order.m_strOrderPaper += " "+str.Trim().TrimEnd(new char[]{'\r'});
				    }
			    }
			    else if (nArray == 9)
			    {
				    // hh is reused to hold the total read after "합계:".
				    nn = str.IndexOf("합계:");
				    if (nn > -1)
				    {
					    hh = atoi(str.Substring(nn + "합계:".Length).Trim()
						    .TrimEnd(new char[]{'\r'}));
					    nArray++;
				    }
			    }
			    else if (nArray > 9)
			    {
				    // This stage runs on the first line after the total, so a receipt whose total
				    // line is the last line returns an empty list without inserting.
				    order.m_strOrderMoney = hh.ToString();
				    order.m_strRestMoney = order.m_strOrderMoney;
				    Util.Output("주소: "+order.m_strAddrMemo);
				    Util.Output("가격: "+order.m_strOrderMoney);
				    Util.Output("메뉴: "+order.m_strOrderPaper);

				    if (order.m_strAddrRoad.Length > 0)
				    {
					    order.m_strAddr1 += ","+order.m_strAddrRoad;
				    }

				    string extraInputAddr = order.m_strAddrMemo;
				    string extraOutputAddr = "";

				    //지번 주소가 있으면
				    ArrayList arAddr = Util.ConvertAddressToLatLngDaum("", extraInputAddr, extraOutputAddr);

				    // The first geocoding hit supplies the coordinates and adds its road address
				    // to the memo.
				    if (arAddr != null && arAddr.Count > 0)
				    {
					    foreach (SLatLngAddr latlngaddr in arAddr)
					    {
						    order.m_dLat = latlngaddr.m_dLat;
						    order.m_dLng = latlngaddr.m_dLng;
                            order.m_strAddrMemo  += "," + latlngaddr.m_strAddrRoad;
						    break;
					    }
				    }
				    // Up to three insert attempts, all tagged with the partner "요기요". The order is
				    // added to the result whether or not an attempt succeeded.
				    for (int n = 0; n < 3; n++)
				    {
					    int ret = jsonOrderListCydaTo(	
						    "ins", 
						    MainManager.Instance.SpCode,
						    Util.RemoveSpaceAddr(order.m_strAddrMemo),
						    order.m_strCustomerTel,
						    atoi(order.m_strRestMoney),
						    order.m_byPayType,
						    order.m_strOrderPaper,
						    0,
						    order.m_strShopMemo,
						    "요기요",
						    order.m_dLat.ToString(),
						    order.m_dLng.ToString(),
						    order.m_strBaeminOrderNo
					    );
					    if (ret != 0) 
						    break;
				    }
				    vOrder.Add(order);
				    // Only one order is read per receipt; the loop ends here.
				    break;
			    }
		    }
		    return vOrder;
	    }

        /// <summary>
        /// Collapses repeated spaces in a menu line, drops trailing spaces and line breaks, and,
        /// when the last token is a positive number, rebuilds the line with single spaces. Example:
        /// "Latte   2" becomes "Latte  2", then "Latte 2"; the last token "2" is positive, so the
        /// result is "Latte 2".
        /// </summary>
        static public string TrimNumberSpace(string src)
        {
            char[] cSeperator = { ' ', '\r', '\n' };
            string cStr = src.Replace("  "," ").TrimEnd(cSeperator);
            src = cStr.Replace("  "," ");
            string[] arStr = src.Split(cSeperator);
            // Each Replace pass halves a space run, so runs of up to four spaces end as one. When
            // the last token is not a positive number, the text after only the first pass is
            // returned.
            if (arStr.Length > 0 && 0 < atoi(arStr[arStr.Length - 1]))
            {
                cStr = "";
                for (int n = 0; n < arStr.Length; n++)
                {
                    cStr += arStr[n] + " ";
                }
                cStr = cStr.TrimEnd(new char[] { ' ' });
            }
            return cStr;
        }
        //이디야 주문..2017-06-21
        static public ArrayList ParseEdiya(string strJson, ref string strJson2) {
            // Ediya receipts: same cleaning as ParseBill, then a stage walk over date, menu,
            // subtotal and delivery details. Stale receipts (over 180 minutes) return null.
            // Otherwise the result is a list with the order once the order-message line and one
            // more line are seen, or an empty list. When no insert succeeded, the cleaned text is
            // logged.
            strJson2 = strJson.Replace("2aE!MBE", "\n");
            strJson2 = strJson2.Replace("2aE!MB", "\n");
            strJson2 = strJson2.Replace("!0Ea", "\n");
            strJson2 = strJson2.Replace("--------------------","-----");
            strJson2 = strJson2.Replace("---------------","-----");
            strJson2 = strJson2.Replace("----------","-----");
            strJson2 = strJson2.Replace("---------","-----");
            strJson2 = strJson2.Replace("--------","-----");
            strJson2 = strJson2.Replace("-------","-----");
            strJson2 = strJson2.Replace("------","-----");
            strJson2 = strJson2.Replace("-----E","-----");
            strJson2 = strJson2.Replace("-----V","-----");
            strJson2 = strJson2.Replace("-----","-----\n");

            bool bRslt = false;
            string[] arLines = strJson2.Split(new char[]{'\n'});
            if (arLines.Length < 1) return null;

            ArrayList vOrder = new ArrayList();
            SOrderList order = new SOrderList();

            int nArray = 0;
            int nn = -1;
            int mm = -1;
            int hh = 0;
            string strTemp = "";

            order.m_strAcceptDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm");

            foreach (string str in arLines)
            {
                if (nArray == 0)
                {
                    strTemp = str.Replace(" ", "");
                    // The "일자:" label is matched ignoring spaces, so label spacing can vary. When
                    // it is absent but a "고객배달지" line appears, the menu stages are skipped and the
                    // walk goes to stage 4.
                    nn = IndexOfNoSpace(str, "일자:");
                    if (nn > -1)
                    {
                        order.m_strAcceptDate = YogiyoDateConvert(str.Substring(nn + "일자:".Length).Trim().TrimEnd(new char[] { '\r' }));
                        // This receipt type prints no order number, so one is derived from the
                        // accept date through StringToDateTime.
                        order.m_strBaeminOrderNo = Util.StringToDateTime(order.m_strAcceptDate).ToString();
                        DateTime tNow = DateTimeParse(order.m_strAcceptDate);
                        MainManager.Instance.dtNow = DateTime.Now;
                        TimeSpan t = MainManager.Instance.dtNow.Subtract(tNow);
                        if (t.TotalMinutes > (3 * (60)))
                        {
                            strJson2 = "";
                            return null;
                        }
                        nArray++;
                    }
                    else if (IndexOfNoSpace(strTemp, "고객배달지") > -1)
                    {
                        nArray = 4;
                    }
                }
                else if (nArray == 1)
                {
                    // Stages 1 to 3 wait for the "품명" header, then a separator, then collect menu
                    // lines until the next separator.
                    nn = str.IndexOf("품명");
                    if (nn > -1)
                    {
                        nArray++;
                    }
                }
                else if (nArray == 2)
                {
                    nn = str.IndexOf("-----");
                    if (nn > -1)
                    {
                        nArray++;
                    }
                }
                else if (nArray == 3)
                {
                    nn = str.IndexOf("-----");
                    if (nn > -1)
                    {
                        nArray++;
                    }
                    else if (str.Length > 0)
                    {
                        // Each non-empty menu line is tidied by TrimNumberSpace and added with a
                        // trailing space.
                        order.m_strOrderPaper += TrimNumberSpace(str) + " ";
                    }
                }
                else if (nArray == 4)
                {
                    strTemp = str.Replace(" ", "");
                    // The amount after "소계:" is read from the space-stripped line and becomes the
                    // order total.
                    nn = IndexOfNoSpace(strTemp, "소계:");
                    if (nn > -1)
                    {
                        hh = atoi(strTemp.Substring(nn + "소계:".Length).Trim().TrimEnd(new char[] { '\r' }));
                        nArray++;
                    }
                }
                else if (nArray == 5)
                {
                    strTemp = str.Replace(" ", "");
                    // Each line in stage 5 is tested against one label, in this order: card amount
                    // (positive means pay type 1), prepaid (2), phone, road address, lot-number
                    // address, order message. The lot-number address also becomes the memo that is
                    // geocoded.
                    nn = IndexOfNoSpace(strTemp, "신용카드:");
                    if (nn > -1)
                    {
                        int ntmp = atoi(strTemp.Substring(nn + "신용카드:".Length).Trim().TrimEnd(new char[] { '\r' }));
                        if (ntmp > 0)
                            order.m_byPayType = 1;//신용
                    }
                    else
                    {
                        nn = IndexOfNoSpace(strTemp, "결제여부:선결제");
                        if (nn > -1)
                            order.m_byPayType = 2;//선결제
                        else
                        {
                            nn = IndexOfNoSpace(strTemp, "전화번호:");
                            if (nn > -1)
                                order.m_strCustomerTel = strTemp.Substring(nn + "전화번호:".Length).Trim().TrimEnd(new char[] { '\r' });
                            else
                            {
                                nn = IndexOfNoSpace(strTemp, "도로명주소:");
                                if (nn > -1)
                                    order.m_strAddrRoad = str.Substring(nn + "도로명 주소 :".Length).Trim().TrimEnd(new char[] { '\r' });
                                else
                                {
                                    nn = IndexOfNoSpace(strTemp, "지번주소:");
                                    if (nn > -1)
                                    {
                                        order.m_strAddr1 = str.Substring(nn + "지번 주소 :".Length).Trim().TrimEnd(new char[] { '\r' });
                                        order.m_strAddrMemo = order.m_strAddr1;
                                    }
                                    else
                                    {
                                        nn = IndexOfNoSpace(strTemp, "주문메시지:");
                                        if (nn > -1)
                                        {
                                            order.m_strShopMemo = str.Substring(nn + "주문메시지 :".Length).Trim().TrimEnd(new char[] { '\r' });
                                            // The order-message line ends the detail section by
                                            // jumping to stage 14, so any labels after it are
                                            // ignored.
                                            nArray = 14;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (nArray > 13)
                {
                    // Runs on the line after the order message: sets total and remaining amount,
                    // adds a road address to m_strAddr1 after a comma, and geocodes the memo.
                    order.m_strOrderMoney = hh.ToString();
                    order.m_strRestMoney = order.m_strOrderMoney;
                    Util.Output("주소: " + order.m_strAddrMemo);
                    Util.Output("가격: " + order.m_strOrderMoney);
                    Util.Output("메뉴: " + order.m_strOrderPaper);

                    if (order.m_strAddrRoad.Length > 0)
                    {
                        order.m_strAddr1 += "," + order.m_strAddrRoad;
                    }

                    string extraInputAddr = order.m_strAddrMemo;
                    string extraOutputAddr = "";

                    //지번 주소가 있으면
                    ArrayList arAddr = Util.ConvertAddressToLatLngDaum("", extraInputAddr, extraOutputAddr);

                    if (arAddr != null && arAddr.Count > 0)
                    {
                        foreach (SLatLngAddr latlngaddr in arAddr)
                        {
                            order.m_dLat = latlngaddr.m_dLat;
                            order.m_dLng = latlngaddr.m_dLng;
                            order.m_strAddrMemo += "," + latlngaddr.m_strAddrRoad;
                            break;
                        }
                    }
                    // Up to three inserts tagged "퓨즈포스". bRslt records whether one succeeded.
                    for (int n = 0; n < 3; n++)
                    {
                        int ret = jsonOrderListCydaTo(
                            "ins",
                            MainManager.Instance.SpCode,
                            Util.RemoveSpaceAddr(order.m_strAddrMemo),
                            order.m_strCustomerTel,
                            atoi(order.m_strRestMoney),
                            order.m_byPayType,
                            order.m_strOrderPaper,
                            0,
                            order.m_strShopMemo,
                            "퓨즈포스",
                            order.m_dLat.ToString(),
                            order.m_dLng.ToString(),
                            order.m_strBaeminOrderNo
                        );
                        if (ret != 0)
                        {
                            bRslt = true;
                            break;
                        }
                        else
                            bRslt = false;
                    }
                    vOrder.Add(order);
                    break;
                }
            }
            // No successful insert, including a receipt that never reached stage 14, sends the
            // cleaned text to jsonLog with NULs trimmed.
            if (!bRslt)
            {
                jsonLog(strJson2.TrimEnd(new char[] { '\0' }), "버거킹");
            }
            return vOrder;
        }
           	/// <summary>
           	/// True when the text is at least 4 characters long and made only of digits and ':'.
           	/// For example, "12:30" and "1230" pass, and "12:3a" fails.
           	/// </summary>
           	static private bool IsTime(String str){
		    if(str.Length < 4)
			    return false;
		    if(str == null)
			    return false;
		    if(str == "")
			    return false;

		    int index = 0;

		    foreach(char c in str)
		    {
			    if( c >= '0' && c <= '9' )
				    index++;
			    else if(c == ':')
				    index++;
		    }

		    return index == str.Length;
	    }

	    /// <summary>
	    /// True when the text is at least 4 characters long and contains "개".
	    /// </summary>
	    static private bool IsMenu(string str)
	    {
		    if(str.Length < 4)
			    return false;

		    int nn = str.IndexOf("개");

		    if(nn > -1)
			    return true;

		    return false;
	    }
	    /// <summary>
	    /// Walks the space-separated tokens. After a token ending in "동" or "리", if the next two
	    /// tokens are both accepted by isPhoneNumber, they are written joined with no space between
	    /// them. If that full pattern is never completed, the input is returned unchanged;
	    /// otherwise the rebuilt string is returned.
	    /// </summary>
	    static public string SetAddr(string str)
	    {
		    int nn = 0;
		    string strAddr = "";
		    string strAddrBackup = "";
		    string[] arTemp = str.Split(new char[]{' '});
		    foreach(string str2 in arTemp)
		    {
			    Util.Output(str2);
			    if(nn == 0)
			    {
				    if(str2.EndsWith("동"))
				    {
					    nn++;
				    }
				    else if(str2.EndsWith("리"))
				    {
					    nn++;
				    }
				    strAddr += str2+" ";
			    }
			    else if(nn == 1)
			    {
				    // In state 1 the first candidate token is held back rather than written. A
				    // token that fails the test resets the state to 0 and is written as is.
				    if(isPhoneNumber(str2))
				    {
					    nn++;
					    strAddrBackup = str2;
				    }
				    else
				    {
					    nn = 0;
					    strAddr += str2+" ";
				    }
			    }
			    else if(nn == 2)
			    {
				    if(isPhoneNumber(str2))
				    {
					    nn++;
					    // The held token and the current one are written as a single token, and
					    // every remaining token is copied as is.
					    strAddr += strAddrBackup + str2 + " ";
				    }
				    else
				    {
					    nn = 0;
					    strAddr += str2+" ";
				    }
			    }
			    else
				    strAddr += str2+" ";
			    Util.Output(strAddr);
		    }

		    // nn is 3 only when the full 동/리, number, number pattern was seen.
		    if(nn == 3)
		    {
			    strAddr.TrimEnd(new char[]{' '});
		    }
		    else
		    {
			    return str;
		    }

		    return strAddr;
	    }
	    /// <summary>
	    /// Normalizes a Korean date string to "yyyy-MM-dd HH:mm:ss", and falls back to the current
	    /// time when the cleaned text is 15 characters or shorter or the time can't be read. For
	    /// example, "2017년06월21일 오후03:05" cleans to "2017-06-21 03:05" (16 characters); the PM flag
	    /// makes the hour 15, giving "2017-06-21 15:05:00".
	    /// </summary>
	    static public string YogiyoDateConvert(string strYogiyo) {
		    string strDate = strYogiyo.Replace("년", "-");
		    strDate = strDate.Replace("월", "-");
		    strDate = strDate.Replace("일", "");
		    strDate = strDate.Replace("화", "");
		    strDate = strDate.Replace("수", "");
		    strDate = strDate.Replace("목", "");
		    strDate = strDate.Replace("금", "");
		    strDate = strDate.Replace("토", "");
		    // Because 월 and 일 were already replaced, a Monday tag "(월)" has become "(-)" and a
		    // Sunday tag "(일)" has become "()", so both are removed here along with the emptied
		    // weekday brackets.
		    strDate = strDate.Replace("(-)", "");
		    strDate = strDate.Replace("()", "");
		    // The PM flag is taken before the meridiem words are removed.
		    bool bAfterMeridiem = strDate.Contains("오후");
		    strDate = strDate.Replace("오전", "");
		    strDate = strDate.Replace("오후", "");
		    // Anything from a '(' after the first character onward is cut off.
		    int nn = strDate.IndexOf('(');
		    if (nn > 0)
		    {
			    strDate = strDate.Substring(0, nn);
		    }
		    // The time is expected to be the second space-separated token.
		    if (strDate.Length > 15)
		    {
			    string[] timeAr = strDate.Split(new char[]{' '});

			    if (timeAr.Length > 1)
			    {
				    string[] time = timeAr[1].Split(new char[]{':'});
				    if (time.Length > 1)
				    {
					    int nHour = atoi(time[0]);
					    // PM adds 12 only to hours below 12, so "오후 12:10" stays 12.
					    if (bAfterMeridiem && nHour < 12)
					    {
						    nHour += 12;
					    }
					    int nSecond = 0;
					    if (time.Length > 2)
						    nSecond = atoi(time[2]);
					    int nMinute = atoi(time[1]);
					    // Seconds are optional and default to 0. An hour of 24 or more, or minutes
					    // of 60 or more, fall back to the current time.
					    if ((nHour < 24) && (nMinute < 60))
					    {
						    string strTime = String.Format("{0:D2}:{1:D2}:{2:D2}", nHour%24,nMinute%60,nSecond%60);
						    strDate = timeAr[0] + " " + strTime;
					    }
					    else
						    strDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
				    }
				    else
					    strDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			    }
			    else
				    strDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		    }
		    else
		    {
			    strDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		    }

		    return strDate;
	    }

        /// <summary>
        /// Searches with all spaces removed from both strings. The returned index counts positions
        /// in the space-stripped text, not in the original.
        /// </summary>
        public static int IndexOfNoSpace(string strs, string str)
        {
            string strs2 = strs.Replace(" ","");
            string str2 = str.Replace(" ","");
            return strs2.IndexOf(str2);
        }
    }
}
