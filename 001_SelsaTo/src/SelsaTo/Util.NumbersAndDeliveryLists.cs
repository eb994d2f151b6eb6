/*
 * Turns loosely formatted numeric text into numbers, and fetches order, delivery and notice data
 * from the shop server over HTTP. atoi, atol, atof, SplitNumber and SplitNotNumber return 0 or
 * empty text for null or empty input, so the network methods can feed raw server strings through
 * them. Each network method builds a query URL from Define.sServerPHP and
 * MainManager.Instance.SpCode and reads the whole body. It wraps that body in brackets so the JSON
 * parser yields an array whose element 0 is the reply object, and treats a "status" of "1" as
 * success, with records under "data". The two list loaders clear and refill shared lists on
 * MainManager.Instance and then update the main order form, so that form must exist before they
 * are called. Exceptions inside each request are caught and logged, and any records added before
 * the failure stay in the lists.
 */
using System;
using System.Collections;
using System.Drawing.Text;
using System.IO;
using System.Net;
using System.Net.Json;
using System.Text;
using System.Windows.Forms;

namespace SelsaTo
{
    public partial class Util
    {
        /// <summary>
        /// Returns true when every character is a digit, space, '.' or ','; null and empty give
        /// false. No sign is accepted and the order of characters is not checked, so "1 234.5" and
        /// "..," both pass while "-5" fails. atof uses this as its only check before double.Parse.
        /// </summary>
        public static bool isNumberAll(string str)
        {
            if (str == null)
            {
                return false;
            }
            if (str == "")
            {
                return false;
            }

            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] < '0' || str[i] > '9')
                {
                    if ((str[i] != ' ') && (str[i] != '.') && (str[i] != ','))
                    {
                        return false;
                    }

                }
            }

            return true;
        }

        /// <summary>
        /// Checks only the text before the first space, which must be non-empty and made of digits,
        /// '-', '.' or ','. For "12-3 kg" the token "12-3" passes, while " 12" has an empty first
        /// token and gives false. Unlike isNumberAll, null is not checked, so the Split call throws
        /// NullReferenceException on it.
        /// </summary>
        public static bool isNumberAllToSpace(string str)
        {
            string[] s = str.Split(' ');
            if (s == null)
            {
                return false;
            }
            if (s[0] == null)
            {
                return false;
            }
            if (s[0] == "")
            {
                return false;
            }

            for (int i = 0; i < s[0].Length; i++)
            {
                if (s[0][i] < '0' || s[0][i] > '9')
                {
                    if ((s[0][i] != '-') && (s[0][i] != '.') && (s[0][i] != ','))
                    {
                        return false;
                    }

                }
            }

            return true;
        }

        /// <summary>
        /// Returns the first run of digits, '.' and ',' in the text, skipping anything before it
        /// and stopping at the first other character after it. Traced on "abc12.5kg3": a, b and c
        /// are skipped, "12.5" is collected, and k ends the run, so the result is "12.5" and the
        /// trailing 3 is never reached. Text with no digit, '.' or ',' gives an empty string.
        /// </summary>
        public static string SplitNumber(string str)
        {
            bool isNumber = false;
            string strOut = "";
            if (str == null)
            {
                return strOut;
            }
            if (str == "")
            {
                return strOut;
            }

            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] >= '0' && str[i] <= '9')
                {
                    strOut += str[i];
                    isNumber = true;
                }
                else if (str[i] == '.')
                {
                    strOut += str[i];
                    isNumber = true;
                }
                else if (str[i] == ',')
                {
                    strOut += str[i];
                    isNumber = true;
                }
                else
                {
                    // Non-numeric characters are skipped until a number has started, and after
                    // that the first one ends the scan.
                    if (isNumber)
                    {
                        return strOut;
                    }
                }
            }

            return strOut;
        }

        /// <summary>
        /// Returns every character that is not a digit, '.' or ',' and comes after the first such
        /// numeric character, joined together. For "abc12kg3m" the leading "abc" is dropped, and k,
        /// g and m are kept across the later 3, giving "kgm". Text without any numeric character
        /// gives an empty string.
        /// </summary>
        public static string SplitNotNumber(string str)
        {
            bool isNumber = false;
            string strOut = "";
            if (str == null)
            {
                return strOut;
            }
            if (str == "")
            {
                return strOut;
            }

            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] >= '0' && str[i] <= '9')
                {
                    isNumber = true;
                }
                else if (str[i] == '.')
                {
                    isNumber = true;
                }
                else if (str[i] == ',')
                {
                    isNumber = true;
                }
                else
                {
                    if (isNumber)
                    {
                        strOut += str[i];
                    }
                }
            }

            return strOut;
        }

        /// <summary>
        /// Calls double.Parse only when isNumberAll accepts the text and otherwise returns 0, so
        /// null, empty, "-1.5" and "12kg" all give 0. Passing the character check does not
        /// guarantee that double.Parse succeeds, and if it throws, the exception reaches the
        /// caller. Parsing follows the current culture's separators.
        /// </summary>
        public static double atof(string str)
        {
            double dValue = 0;
            if (Util.isNumberAll(str))
            {
                dValue = double.Parse(str);
            }

            return dValue;
        }

        /// <summary>
        /// Works in two passes. The first copies digits into cstr and drops commas; the second
        /// turns the copied characters into a value and stops at a space or any other non-digit. In
        /// the first pass, a non-digit other than a comma ends the scan only once two or more
        /// characters have been copied. So "1,234 won" gives 1234, and "a1b23" gives 123 because
        /// the early 'a' and 'b' are skipped.
        /// </summary>
        public static long atol(string str)
        {
            if (str == null)
            {
                return 0;
            }
            if (str == "")
            {
                return 0;
            }

            int len = str.Length;
            char[] cstr = new char[len + 1];
            int i = 0;
            long retval = 0;
            long temp = 0;

            bool bNegative = false;
            int iStart = 0;

            int j = 0;

            for (i = 0; i < len; i++)
            {
                if (str[i] >= '0' && str[i] <= '9')
                {
                    cstr[j++] = str[i];
                }
                else if (str[0] == '-')
                {
                    cstr[j++] = str[i];
                }
                else if (str[i] != ',')
                {
                    // Stray characters met before the second copied character are skipped rather
                    // than ending the scan.
                    if (j > 1)
                    {
                        break;
                    }
                }
            }

            // From here on, len counts the copied characters, not the length of the input.
            len = j;

            // If nothing was copied, cstr[0] is still '\0', so text without digits falls through
            // both loops to a result of 0.
            if (cstr[0] == '-')
            {
                bNegative = true;
                iStart = 1;
            }

            // Each digit shifts the total one decimal place. The i > 0 test only skips the
            // multiply on slot 0, where retval is still 0; for "-42" the loop starts at 1 and
            // builds 4, then 42, before the sign is applied.
            for (i = iStart; i < len; i++)
            {
                // Spaces and commas reach cstr only through the leading '-' branch: a space ends
                // the number and a comma is stepped over, so "-1,234" gives -1234.
                if (cstr[i] == ' ')
                {
                    break;
                }

                if (cstr[i] != ',')
                {
                    if ((cstr[i] < '0') || (cstr[i] > '9'))
                    {
                        break;
                    }
                    temp = (cstr[i] - '0');
                    if (i > 0)
                    {
                        retval *= 10;
                    }
                    retval += temp;
                }
            }

            if (bNegative)
            {
                retval = -1 * retval;
            }

            return retval;
        }

        /// <summary>
        /// Uses the same two-pass parse as atol with an int accumulator, so the same examples hold:
        /// "1,234 won" gives 1234 and "-12 34" gives -12. The loaders below run most numeric server
        /// fields through it, which is why empty fields become 0 instead of throwing.
        /// </summary>
        public static int atoi(string str)
        {
            if (str == null)
            {
                return 0;
            }
            if (str == "")
            {
                return 0;
            }

            int len = str.Length;
            char[] cstr = new char[len + 1];
            int i = 0;
            int retval = 0;
            int temp = 0;

            bool bNegative = false;
            int iStart = 0;

            int j = 0;

            for (i = 0; i < len; i++)
            {
                if (str[i] >= '0' && str[i] <= '9')
                {
                    cstr[j++] = str[i];
                }
                else if (str[0] == '-')
                {
                    cstr[j++] = str[i];
                }
                else if (str[i] != ',')
                {
                    if (j > 1)
                    {
                        break;
                    }
                }
            }

            len = j;

            if (cstr[0] == '-')
            {
                bNegative = true;
                iStart = 1;
            }

            for (i = iStart; i < len; i++)
            {
                if (cstr[i] == ' ')
                {
                    break;
                }

                if (cstr[i] != ',')
                {
                    if ((cstr[i] < '0') || (cstr[i] > '9'))
                    {
                        break;
                    }
                    temp = (cstr[i] - '0');
                    if (i > 0)
                    {
                        retval *= 10;
                    }
                    retval += temp; //이어주는 코드
                }
            }

            if (bNegative)
            {
                retval = -1 * retval;
            }

            return retval;
        }

        /// <summary>
        /// Sends a GET to jsonBoardLinkCount.php carrying the shop code and uid, and ignores the
        /// response body. A uid of 0 returns false without any request. True means GetResponse
        /// completed, which for HttpWebRequest means the server answered with a success status; a
        /// WebException for an error status or an unreachable host is logged and gives false.
        /// </summary>
        public static bool jsonBoardLinkCount(int uid)
        {
            bool bOk = false;
            if (uid == 0)
            {
                return bOk;
            }

            string urlConfig = String.Format("http://" + Define.sServerPHP + "/Shop/jsonBoardLinkCount.php?sp_code={0}&uid={1}",
                MainManager.Instance.SpCode, uid);

            try
            {
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(urlConfig);
                webRequest.Method = "GET";
                webRequest.Credentials = System.Net.CredentialCache.DefaultCredentials;
                System.Net.WebResponse Serviceresponse = webRequest.GetResponse();
                // Closing the response releases its connection, and without this, repeated calls
                // can use up the connection pool and block.
                Serviceresponse.Close();

                bOk = true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
            }

            return bOk;
        }

        //배민 가게 인터페이스 사용여부 결정
        public static bool jsonOrderApiUse(int flag)
        {
            // Sends flag as flag_link together with the shop code and, like jsonBoardLinkCount,
            // ignores the body. The result is true only when the request completes with a success
            // status. There is no guard value here, so 0 is sent like any other flag.
            bool bOk = false;

            string urlConfig = String.Format("http://" + Define.sServerPHP + "/Shop/jsonOrderApiUse.php?sp_code={0}&flag_link={1}",
                MainManager.Instance.SpCode, flag.ToString());

            try
            {
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(urlConfig);
                webRequest.Method = "GET";
                webRequest.Credentials = System.Net.CredentialCache.DefaultCredentials;
                System.Net.WebResponse Serviceresponse = webRequest.GetResponse();
                Serviceresponse.Close();

                bOk = true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
            }

            return bOk;
        }

        /// <summary>
        /// Rebuilds the API order lists from jsonShopDeliveryApiList.php and reports whether the
        /// order number unique appeared in the reply. Both OrderDeliveryApiList and
        /// OrderDeliveryWait are cleared first when they exist. After a failed request they stay
        /// empty, and after a failure partway through they hold only the records read so far.
        /// Records with o_state "5" go to OrderDeliveryWait through AddList; all others go to
        /// OrderDeliveryApiList.
        /// </summary>
        public static bool jsonShopOrderApiList(string unique)
        {
            int nWaitCount = 0;
            bool bNewOrder = false;
            if (MainManager.Instance.OrderDeliveryApiList != null)
            {
                MainManager.Instance.OrderDeliveryApiList.Clear();
            }

            if (MainManager.Instance.OrderDeliveryWait != null)
            {
                MainManager.Instance.OrderDeliveryWait.Clear();
            }

            string urlConfig = String.Format("http://" + Define.sServerPHP + "/Shop/jsonShopDeliveryApiList.php?sp_code={0}", MainManager.Instance.SpCode);

            try
            {
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(urlConfig);
                webRequest.Method = "GET";
                webRequest.Credentials = System.Net.CredentialCache.DefaultCredentials;
                System.Net.WebResponse Serviceresponse = webRequest.GetResponse();
                Serviceresponse.GetResponseStream();

                System.Console.WriteLine(((System.Net.HttpWebResponse)Serviceresponse).StatusDescription);
                System.IO.Stream resStream = Serviceresponse.GetResponseStream();
                System.IO.StreamReader reader = new System.IO.StreamReader(resStream);
                string results = reader.ReadToEnd();
                reader.Close();
                Serviceresponse.Close();
                JsonTextParser p = new JsonTextParser();
                // Wrapping the body in brackets makes the reply object element 0 of an array, the
                // shape every reader in this class expects.
                JsonObject total = p.Parse("[" + results + "]");
                // This is a static switch of the JSON library, so it turns off indented output for
                // every later serialization in the process, not just this call.
                JsonUtility.GenerateIndentedJsonText = false;
                JsonArrayCollection collect = (JsonArrayCollection)total;

                if (collect.Count > 0)
                {
                    JsonObjectCollection obj = (JsonObjectCollection)collect[0];
                    if (((string)obj["status"].GetValue()).Equals("1"))
                    {
                        JsonArrayCollection collectAPIList = (JsonArrayCollection)obj["data"];

                        if (collectAPIList.Count > 0)
                        {
                            if (MainManager.Instance.OrderDeliveryApiList == null)
                            {
                                MainManager.Instance.OrderDeliveryApiList = new ArrayList();
                            }

                            MainManager.Instance.OrderDeliveryApiList.Clear();

                            for (int i = 0; i < collectAPIList.Count; i++)
                            {
                                JsonObjectCollection objMessage = (JsonObjectCollection)collectAPIList[i];
                                SOrderList slist = new SOrderList();

                                slist.m_uid = atoi((string)objMessage["uid"].GetValue());

                                slist.m_strOrderPaper = (string)objMessage["sp_memo"].GetValue();
                                // Turns the words "sharp" and "plus" into '#' and '+', halves
                                // doubled backslashes and turns apostrophes into backticks; the
                                // same four steps run on shop_memo and o_addr below. The
                                // replacement is plain text, so "surplus" in a memo becomes
                                // "sur+".
                                slist.m_strOrderPaper = slist.m_strOrderPaper.Replace("sharp", "#");
                                slist.m_strOrderPaper = slist.m_strOrderPaper.Replace("plus", "+");
                                slist.m_strOrderPaper = slist.m_strOrderPaper.Replace("\\\\", "\\");
                                slist.m_strOrderPaper = slist.m_strOrderPaper.Replace("'", "`");

                                slist.m_strShopMemo = (string)objMessage["shop_memo"].GetValue();
                                slist.m_strShopMemo = slist.m_strShopMemo.Replace("sharp", "#");
                                slist.m_strShopMemo = slist.m_strShopMemo.Replace("plus", "+");
                                slist.m_strShopMemo = slist.m_strShopMemo.Replace("\\\\", "\\");
                                slist.m_strShopMemo = slist.m_strShopMemo.Replace("'", "`");

                                slist.m_strLocalState = (string)objMessage["o_state"].GetValue();

                                // States "1" and "3" both count toward the waiting number shown in
                                // the order form, but only "1" also sets m_byteReserve below.
                                if ((slist.m_strLocalState == "1") || (slist.m_strLocalState == "3"))
                                {
                                    nWaitCount++;
                                }
                                slist.m_strAddrMemo = (string)objMessage["o_addr"].GetValue();
                                slist.m_strAddrMemo = slist.m_strAddrMemo.Replace("sharp", "#");
                                slist.m_strAddrMemo = slist.m_strAddrMemo.Replace("plus", "+");
                                slist.m_strAddrMemo = slist.m_strAddrMemo.Replace("\\\\", "\\");
                                slist.m_strAddrMemo = slist.m_strAddrMemo.Replace("'", "`");

                                slist.m_byteReserve = (slist.m_strLocalState == "1") ? (byte)1 : (byte)0;
                                slist.m_strAcceptDate = (string)objMessage["o_date"].GetValue();
                                slist.m_strOrderMoney = (string)objMessage["order_cost"].GetValue();
                                slist.m_strCustomerTel = (string)objMessage["customer_tel"].GetValue();
                                // time_reserve and pay_type go through atoi, so empty or
                                // non-numeric values become 0 instead of throwing before the
                                // result is narrowed to a byte.
                                slist.m_byReqTime = (byte)atoi((string)objMessage["time_reserve"].GetValue());
                                slist.m_byPayType = (byte)atoi((string)objMessage["pay_type"].GetValue());
                                slist.m_strNumClientPayType = Define.NumServerPayTypeToClientNumString(slist.m_byPayType);
                                slist.m_strAcceptName = (string)objMessage["accept_name"].GetValue();
                                // double.Parse throws on an empty or malformed coordinate, unlike
                                // the atof used in jsonShopDeliveryList. The catch then ends the
                                // loop, and the records already added stay in the lists.
                                slist.m_dLat = double.Parse((string)objMessage["lat"].GetValue());
                                slist.m_dLng = double.Parse((string)objMessage["lng"].GetValue());
                                slist.m_strBaeminOrderNo = (string)objMessage["order_no"].GetValue();
                                // The first record whose order_no equals unique sets bNewOrder;
                                // the length test means an empty unique never matches, not even an
                                // empty order_no.
                                if (!bNewOrder && unique.Length > 0 && unique == slist.m_strBaeminOrderNo)
                                {
                                    bNewOrder = true;
                                }

                                slist.m_strMemberUid = "0";
                                slist.m_strDiscountAmt = "0";
                                slist.m_bPay = (atoi(slist.m_strPayState) > 0) ? (byte)1 : (byte)0;
                                slist.m_strServerState = "1";
                                slist.m_strRestMoney = slist.m_strOrderMoney;
                                slist.m_strTableNo = "0";
                                slist.m_strServerAcceptDate = slist.m_strAcceptDate;
                                slist.m_strOrderKind1 = "대기";
                                slist.m_strHallorDelivery = "배달대기";
                                slist.m_strOrderKind3 = "입점";
                                slist.m_strCodID = "0";
                                slist.m_strPoint = "0";
                                slist.m_strTimeReserve = slist.m_strAcceptDate;   //현재 자동접수는 이미 접수된 내역으로 처리 날자 위의 2개 필드를 동일하게 처리

                                // State "5" records copy their uid into local_uid before going to
                                // the wait list; records in every other state get no local_uid
                                // assignment here.
                                if (slist.m_strLocalState == "5")
                                {
                                    slist.local_uid = slist.m_uid;
                                    MainManager.Instance.AddList(MainManager.Instance.OrderDeliveryWait, slist);
                                }
                                else
                                {
                                    MainManager.Instance.OrderDeliveryApiList.Add(slist);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
            }

            // This runs after the try, so the form is updated even when the request failed, using
            // the count reached so far, or 0 if nothing was read.
            MainManager.Instance.FrmMain.FrmMainOrder.SetWaitNumber(nWaitCount);

            // A null unique would throw here, outside the try, so callers must pass at least an
            // empty string. An empty one always returns false, even after a successful fetch.
            if (unique.Length < 1)
            {
                return false;
            }

            return bNewOrder;
        }

        /// <summary>
        /// Sends makeInput to url as a form POST body when request is exactly "POST"; any other
        /// value sends a GET with makeInput appended as the query. It returns the parsed reply
        /// wrapped as an array, with the reply object at element 0. Any exception is logged and
        /// gives null, so callers must check for null before reading element 0. Checking the status
        /// field is left to the caller.
        /// </summary>
        public static JsonArrayCollection PhpToJson(string request, string url, string makeInput)
        {
            try
            {
                if (request == "POST")
                {
                    HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
                    // EscapeUriString leaves '&' and '=' in place, so the field separators of
                    // makeInput survive, and percent-encodes non-ASCII text. The bytes that follow
                    // are therefore ASCII, the UTF-8 to EUC-KR conversion leaves them as they are,
                    // and casting each char to a byte gives the same bytes for the body.
                    byte[] input = Encoding.UTF8.GetBytes(Uri.EscapeUriString(makeInput));
                    byte[] result = Encoding.Convert(Encoding.UTF8, Encoding.GetEncoding("euc-kr"), input);
                    char[] euckrResult = Encoding.GetEncoding("euc-kr").GetChars(result);
                    byte[] postInput = new byte[euckrResult.Length];
                    webRequest.ContentType = "application/x-www-form-urlencoded;charset=euc-kr";
                    webRequest.Method = "POST";
                    webRequest.Credentials = System.Net.CredentialCache.DefaultCredentials;
                    for (int i = 0; i < euckrResult.Length; i++)
                    {
                        postInput[i] = (byte)euckrResult[i];
                    }
                    // ContentLength has to be set before GetRequestStream is called, because
                    // HttpWebRequest rejects changes to it once the request stream is open.
                    webRequest.ContentLength = postInput.Length;
                    System.IO.Stream reqStream = webRequest.GetRequestStream();
                    System.Net.WebResponse Serviceresponse;
                    System.IO.Stream resStream;
                    System.IO.StreamReader reader;
                    string results;
                    JsonTextParser p;
                    JsonObject total;
                    JsonArrayCollection collect;
                    using (StreamWriter writer = new StreamWriter(webRequest.GetRequestStream()))
                    {
                        reqStream.Write(postInput, 0, postInput.Length);
                        reqStream.Flush();
                        reqStream.Close();
                    }
                    Serviceresponse = webRequest.GetResponse();
                    resStream = Serviceresponse.GetResponseStream();
                    reader = new System.IO.StreamReader(resStream);
                    results = reader.ReadToEnd();
                    Serviceresponse.Close();
                    p = new JsonTextParser();
                    total = p.Parse("[" + results + "]");
                    JsonUtility.GenerateIndentedJsonText = false;
                    collect = (JsonArrayCollection)total;
                    return collect;
                }
                else
                {
                    // makeInput is appended exactly as given on this path, with no escaping, so it
                    // must already be a valid query string.
                    HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url + "?" + makeInput);
                    webRequest.Method = "GET";
                    webRequest.Credentials = System.Net.CredentialCache.DefaultCredentials;
                    System.Net.WebResponse Serviceresponse = webRequest.GetResponse();
                    System.IO.Stream resStream = Serviceresponse.GetResponseStream();
                    System.IO.StreamReader reader = new System.IO.StreamReader(resStream);
                    string results = reader.ReadToEnd();
                    Serviceresponse.Close();
                    JsonTextParser p = new JsonTextParser();
                    JsonObject total = p.Parse("[" + results + "]");
                    JsonUtility.GenerateIndentedJsonText = false;
                    JsonArrayCollection collect = (JsonArrayCollection)total;
                    return collect;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
            }

            return null;
        }

        /// <summary>
        /// Asks the push service to send a notification and returns 1 when its reply has status
        /// "1", otherwise 0. An exception also gives 0 and is logged through Output. The base
        /// address is read through INIFile from call.ini, section server, key push_url, with the
        /// third argument as the fallback.
        /// </summary>
        public static int pushOrderInfo(string strEmail, string strTitle, string strMessage, int nState, string strKind)
        {
            int nResult = 0;
            try
            {
                // All five values are concatenated into the query string as given, without
                // escaping, and the request is then sent as a POST with no body.
                string newurl = new INIFile("call.ini").IniReadValue("server", "push_url", "https://m.order-push.example") + "/api/pushOrderInfo.json?userId=" + strEmail + "&title=" + strTitle + "&message=" + strMessage + "&oState=" + nState + "&pushKind=" + strKind;

                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(newurl);
                webRequest.ContentType = "application/json";
                webRequest.Method = "POST";
                webRequest.Credentials = System.Net.CredentialCache.DefaultCredentials;
                System.Net.WebResponse Serviceresponse = webRequest.GetResponse();
                System.IO.Stream resStream = Serviceresponse.GetResponseStream();
                System.IO.StreamReader reader = new System.IO.StreamReader(resStream);
                string results = reader.ReadToEnd();
                Serviceresponse.Close();
                JsonTextParser p = new JsonTextParser();
                JsonObject total = p.Parse("[" + results + "]");
                JsonUtility.GenerateIndentedJsonText = false;
                JsonArrayCollection collect = (JsonArrayCollection)total;

                if (collect.Count > 0)
                {
                    JsonObjectCollection obj = (JsonObjectCollection)collect[0];
                    if (((string)obj["status"].GetValue()).Equals("1"))
                    {
                        nResult = 1;
                    }
                }
            }
            catch (Exception e)
            {
                nResult = 0;
                Output(e.ToString());
            }

            return nResult;
        }

        /// <summary>
        /// Queries jsonBoardShopNotice.php with contents=lastid, passing the first nine characters
        /// of SpCode as agency_code, and returns a uid read from the data records, or 0 on failure.
        /// </summary>
        public static int jsonShopBoardList()
        {
            int nLastUid = 0;

            // Substring runs before the try, so an SpCode shorter than nine characters throws
            // ArgumentOutOfRangeException to the caller instead of returning 0.
            string urlConfig = String.Format("http://" + Define.sServerPHP + "/Shop/jsonBoardShopNotice.php?agency_code={0}&contents=lastid",
                    MainManager.Instance.SpCode.Substring(0, 9));

            try
            {
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(urlConfig);
                webRequest.Method = "GET";
                webRequest.Credentials = System.Net.CredentialCache.DefaultCredentials;
                System.Net.WebResponse Serviceresponse = webRequest.GetResponse();
                Serviceresponse.GetResponseStream();

                Output(((System.Net.HttpWebResponse)Serviceresponse).StatusDescription);
                System.IO.Stream resStream = Serviceresponse.GetResponseStream();
                System.IO.StreamReader reader = new System.IO.StreamReader(resStream);
                string results = reader.ReadToEnd();
                reader.Close();
                Serviceresponse.Close();
                JsonTextParser p = new JsonTextParser();
                JsonObject total = p.Parse("[" + results + "]");
                JsonUtility.GenerateIndentedJsonText = false;
                JsonArrayCollection collect = (JsonArrayCollection)total;

                if (collect.Count > 0)
                {
                    JsonObjectCollection obj = (JsonObjectCollection)collect[0];
                    if (((string)obj["status"].GetValue()).Equals("1"))
                    {
                        JsonArrayCollection collectMessage = (JsonArrayCollection)obj["data"];

                        // nLastUid ends as the uid of the last record in server order, and stays 0
                        // on failure or empty data.
                        for (int i = 0; i < collectMessage.Count; i++)
                        {
                            JsonObjectCollection objMessage = (JsonObjectCollection)collectMessage[i];
                            nLastUid = Util.atoi((string)objMessage["uid"].GetValue());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Output("재시도하십시요." + e.ToString());
            }
            return nLastUid;
        }

        /// <summary>
        /// Reloads OrderDeliveryList from jsonShopDeliveryList2.php and then refreshes the order
        /// views. The list is cleared and the loading text set before the request, so a failed
        /// request leaves the list empty, and the refresh at the end still shows that. Each record
        /// becomes an SOrderList with server state "7" and fixed kind labels, and numeric fields go
        /// through atoi and atof, so empty values read as 0.
        /// </summary>
        public static void jsonShopDeliveryList()
        {
            string strTemp = "";
            if (MainManager.Instance.OrderDeliveryList != null)
            {
                MainManager.Instance.OrderDeliveryList.Clear();
            }
            Output("jsonShopDeliveryList");
            MainManager.Instance.FrmMain.FrmMainOrder.setLoadingText("목록가져오는중...");

            string urlConfig = String.Format("http://" + Define.sServerPHP + "/Shop/jsonShopDeliveryList2.php?sp_code={0}", MainManager.Instance.SpCode);

            try
            {
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(urlConfig);
                webRequest.Method = "GET";
                webRequest.Credentials = System.Net.CredentialCache.DefaultCredentials;
                System.Net.WebResponse Serviceresponse = webRequest.GetResponse();
                Serviceresponse.GetResponseStream();

                System.Console.WriteLine(((System.Net.HttpWebResponse)Serviceresponse).StatusDescription);
                System.IO.Stream resStream = Serviceresponse.GetResponseStream();
                System.IO.StreamReader reader = new System.IO.StreamReader(resStream);
                string results = reader.ReadToEnd();
                reader.Close();
                Serviceresponse.Close();
                JsonTextParser p = new JsonTextParser();
                JsonObject total = p.Parse("[" + results + "]");
                JsonUtility.GenerateIndentedJsonText = false;
                JsonArrayCollection collect = (JsonArrayCollection)total;

                if (collect.Count > 0)
                {
                    JsonObjectCollection obj = (JsonObjectCollection)collect[0];
                    if (((string)obj["status"].GetValue()).Equals("1"))
                    {
                        JsonArrayCollection collectMessage = (JsonArrayCollection)obj["data"];

                        if (collectMessage.Count > 0)
                        {
                            if (MainManager.Instance.OrderDeliveryList == null)
                            {
                                MainManager.Instance.OrderDeliveryList = new ArrayList();
                            }

                            MainManager.Instance.OrderDeliveryList.Clear();
                            for (int i = 0; i < collectMessage.Count; i++)
                            {
                                JsonObjectCollection objMessage = (JsonObjectCollection)collectMessage[i];
                                SOrderList slist = new SOrderList();
                                slist.m_uid = atoi((string)objMessage["uid"].GetValue());
                                slist.local_uid = atoi((string)objMessage["local_uid"].GetValue());
                                slist.m_strOrderPaper = (string)objMessage["order_paper"].GetValue();
                                slist.m_strLocalState = (string)objMessage["o_state"].GetValue();
                                slist.m_strAddrMemo = (string)objMessage["o_addr"].GetValue();
                                slist.m_iCostShop = atoi((string)objMessage["o_cost"].GetValue());
                                slist.m_iDist = atoi((string)objMessage["o_dist"].GetValue());
                                strTemp = (string)objMessage["cost_customer"].GetValue();
                                slist.m_iCostCustomer = atoi((string)objMessage["cost_customer"].GetValue());
                                slist.m_byteReserve = (slist.m_strLocalState == "1") ? (byte)1 : (byte)0;
                                slist.m_strDriveId = (string)objMessage["agent"].GetValue();
                                // agent holds the driver id and, after a '/', the value stored as
                                // m_strDriverTel. For "abc/123" the id is "abc" and the tel is
                                // "123"; without a slash the whole value is the id and the tel
                                // stays empty, and parts after a second slash are dropped.
                                string[] strParser = slist.m_strDriveId.Split('/');
                                slist.m_strDriverTel = "";
                                if (strParser.Length > 1)
                                {
                                    slist.m_strDriverTel = strParser[1];
                                }
                                slist.m_strDriveId = strParser[0];
                                slist.m_strAcceptDate = (string)objMessage["o_date"].GetValue();
                                slist.m_strOrderMoney = (string)objMessage["order_cost"].GetValue();
                                slist.m_strTimeArrived = (string)objMessage["time_arrived"].GetValue();
                                Output("Time Arrived : " + slist.m_strTimeArrived);
                                slist.m_strTimeCompleted = (string)objMessage["time_completed"].GetValue();
                                slist.m_strTimePickup = (string)objMessage["time_pickup"].GetValue();
                                slist.m_strTimeCanceled = (string)objMessage["cancel_time"].GetValue();
                                slist.m_iDayCount = atoi((string)objMessage["order_day_count"].GetValue());
                                slist.m_iMonthCount = atoi((string)objMessage["order_month_count"].GetValue());
                                slist.m_iTotalCount = atoi((string)objMessage["order_total_count"].GetValue());
                                slist.m_strCustomerTel = (string)objMessage["customer_tel"].GetValue();
                                // byte.Parse of the atoi text throws OverflowException when
                                // req_time is below 0 or above 255, and the catch then ends the
                                // list load with only the earlier records kept.
                                slist.m_byReqTime = byte.Parse(atoi((string)objMessage["req_time"].GetValue()).ToString());
                                slist.m_strCardAuthDate = (string)objMessage["card_auth_date"].GetValue();
                                slist.m_strCardAuthNum = (string)objMessage["card_auth_num"].GetValue();
                                slist.m_strCustomerName = (string)objMessage["member_name"].GetValue();
                                slist.m_byPayType = (byte)atoi((string)objMessage["pay_type"].GetValue());
                                slist.m_strNumClientPayType = Define.NumServerPayTypeToClientNumString(slist.m_byPayType);
                                slist.m_strShopMemo = (string)objMessage["sp_memo"].GetValue();
                                slist.m_strAcceptName = (string)objMessage["accept_name"].GetValue();
                                slist.m_strPayState = (string)objMessage["is_card_auth"].GetValue();
                                strTemp = (string)objMessage["is_tel_order"].GetValue();
                                slist.m_byteTelOrder = (strTemp == "1") ? (byte)1 : (byte)0;
                                slist.m_iExtraCode = atoi((string)objMessage["is_extra"].GetValue());
                                slist.m_iCostExtra = atoi((string)objMessage["extra_cost"].GetValue());
                                slist.m_strCodeCoupon = (string)objMessage["c_code"].GetValue();
                                slist.m_strBaeminOrderNo = slist.m_strCodeCoupon;   //baeminOrderno와 겹치지 않기 때문에 합쳐서 씀
                                

                                slist.m_strMemberUid = "0";
                                slist.m_strDiscountAmt = "0";
                                slist.m_bPay = (atoi(slist.m_strPayState) > 0) ? (byte)1 : (byte)0;
                                slist.m_strServerState = "7";   // 7 = orderDelivery table의 결제완료+예약을 뜻한다.
                                slist.m_strRestMoney = slist.m_strOrderMoney;
                                slist.m_strTableNo = "0";
                                slist.m_strServerAcceptDate = slist.m_strAcceptDate;
                                slist.m_strOrderKind1 = "즉시";
                                slist.m_strHallorDelivery = "배달";
                                slist.m_strOrderKind3 = "입점";
                                slist.m_strCodID = "0";
                                slist.m_strPoint = "0";
                                slist.m_strTimeReserve = slist.m_strAcceptDate;   //예약은 신규일때의 값으로 초기화
                                // atof gives 0 for empty coordinates or ones containing characters
                                // other than digits, spaces, '.' and ','. Such records still load
                                // instead of ending the loop as they would in
                                // jsonShopOrderApiList.
                                slist.m_dLat = Util.atof((string)objMessage["lat"].GetValue());
                                slist.m_dLng = Util.atof((string)objMessage["lng"].GetValue());
                                slist.m_strIsReady = (string)objMessage["is_ready"].GetValue();
                                slist.m_strAccount = (string)objMessage["o_account"].GetValue();
                                //결제정보
                                slist.m_iCostVat = Util.atoi((string)objMessage["sp_vat"].GetValue());
                                slist.m_isVat = Util.atoi((string)objMessage["is_vat"].GetValue());
                                slist.m_vatRate = Util.atoi((string)objMessage["vat_rate"].GetValue());
                                strTemp = (string)objMessage["vat_calc"].GetValue();
                                // The first character of vat_calc is stored as its character code,
                                // so "Y" gives 89, and an empty field is stored as the code of a
                                // space, 32.
                                if (strTemp.Length > 0)
                                {
                                    slist.m_byteVatCalc = (byte)strTemp[0];
                                }
                                else
                                {
                                    slist.m_byteVatCalc = (byte)' ';
                                }
                                slist.m_iCostCallShop = atoi((string)objMessage["sp_call_cost"].GetValue());

                                // This overwrites the "0" assigned above, so m_strMemberUid always
                                // ends as the server's o_agent_id.
                                slist.m_strMemberUid = (string)objMessage["o_agent_id"].GetValue();

                                // State "0" records are also logged with their memo, shop cost and
                                // extra cost.
                                if (slist.m_strLocalState == "0")
                                {
                                    Output("Memo:" + slist.m_strShopMemo + " Cost:" + slist.m_iCostShop.ToString() + " Extra:" + slist.m_iCostExtra.ToString());
                                }

                                MainManager.Instance.OrderDeliveryList.Add(slist);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
            }

            // The refresh depends on m_strViewKind. "QUICK" redraws the order list, and "CUSTOMER"
            // redraws both the order list and the customer view, but only when the customer form
            // exists. Any other kind redraws nothing. Both checks run after the try, so they also
            // run after a failed load.
            if (MainManager.Instance.AdminConfig.m_strViewKind == "QUICK")
            {
                MainManager.Instance.FrmMain.FrmMainOrder.RefreshOrderList(true, false);
            }

            if (MainManager.Instance.AdminConfig.m_strViewKind == "CUSTOMER")
            {
                if (MainManager.Instance.FrmMain.FrmMainCustomer != null)
                {
                    MainManager.Instance.FrmMain.FrmMainOrder.RefreshOrderList(true, false);
                    MainManager.Instance.FrmMain.FrmMainCustomer.RefreshOrderList2();
                }
            }
            // This is set last, after any refresh, and runs even when the load failed.
            MainManager.Instance.FrmMain.FrmMainOrder.setLoadingText("주문목록 새로고침 완료");
        }
    }
}
