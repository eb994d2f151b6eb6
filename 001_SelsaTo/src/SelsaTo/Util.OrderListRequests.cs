/*
 * Makes synchronous HTTP GET calls to the PHP server at Define.sServerPHP, keyed by the shop code.
 * Download methods wrap the reply text in brackets so the parser always yields an array whose
 * first element is the reply object; on status "1" they store typed arrays on MainManager and
 * refresh forms, and they report a count on the loading text even after a failure. Order senders
 * rewrite '#', '+' and backslashes in their text fields, URL-encode them into the query string,
 * and return 1 for HTTP 200, 0 on any exception and -1 for an address shorter than two characters.
 * jsonShopServer records an our_time flag in call.ini from the server's reply.
 */
using System;
using System.Net;
using System.IO;
using System.Net.Json;
using Excel = Microsoft.Office.Interop.Excel;

namespace SelsaTo
{
    public partial class Util
    {
        /// <summary>
        /// Sends one menu class row to the server. It returns true only when the reply's result
        /// parses to zero or more. Because status starts as "-1", a network error, an empty reply
        /// or a missing result key all give false.
        /// </summary>
        public static bool requestMenuClass(SMenu item)
        {
            string status = "-1";

            // Menu name and memo are URL-encoded. Shop code, order number, command and colour
            // values go in unencoded, so they must already be safe in a query string.
            string getUrl = string.Format("http://" + Define.sServerPHP + "/Shop/requestMenuClass2.php?sp_code={0}&menu_name={1}&order_num={2}&menu_memo={3}&cmd={4}&color_r={5}&color_g={6}&color_b={7}"
                , MainManager.Instance.SpCode, WebUtility.UrlEncode(item.m_strMenuName), item.m_strOrderNum, WebUtility.UrlEncode(item.m_strMenuMemo), item.m_strCommand, item.m_strColorR, item.m_strColorG, item.m_strColorB);

            try
            {
                HttpWebRequest thisRequest;
                thisRequest = (HttpWebRequest)WebRequest.Create(getUrl);

                thisRequest.Method = "GET";
                thisRequest.Credentials = CredentialCache.DefaultCredentials;

                WebResponse thisResponse = thisRequest.GetResponse();

                thisResponse.GetResponseStream();
                String ResponseStatus = ((HttpWebResponse)thisResponse).StatusDescription;
                System.Console.WriteLine(ResponseStatus);

                Stream ResponseStream = thisResponse.GetResponseStream();
                StreamReader Reader = new StreamReader(ResponseStream);
                String OutPut = Reader.ReadToEnd();

                Reader.Close();

                thisResponse.Close();

                JsonTextParser parser = new JsonTextParser();
                // The brackets make a single reply object parse as a one-element array, so the
                // same array code handles it.
                JsonObject obj = parser.Parse("[" + OutPut + "]");

                // This is set on the JsonUtility class, so it affects all later JSON text
                // generation, not only this call.
                JsonUtility.GenerateIndentedJsonText = false;

                JsonArrayCollection collectionList = (JsonArrayCollection)obj;

                if (collectionList.Count > 0)
                {
                    JsonObjectCollection firstItem = (JsonObjectCollection)collectionList[0];
                    // result must arrive as a JSON string. A numeric value fails the cast, is
                    // caught, and leaves status at "-1".
                    status = (string)firstItem["result"].GetValue();
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
            }

            // The loading text is updated whether or not the request succeeded.
            MainManager.Instance.FrmMain.FrmMainOrder.setLoadingText("대메뉴 불러오기 완료");
            return atoi(status) > -1;
        }

        /// <summary>
        /// Downloads the area cost master rows. Only a status of "1" replaces
        /// MainManager.AreaCostMaster and reloads the area cost form; any other status or an error
        /// leaves the previous array in place.
        /// </summary>
        public static void jsonShopAreaCostMst()
        {
            int nCnt = 0;

            string getUrl = string.Format("http://" + Define.sServerPHP + "/Shop/jsonShopAreaCostMst.php?sp_code={0}", MainManager.Instance.SpCode);

            try
            {
                HttpWebRequest thisRequest;
                thisRequest = (HttpWebRequest)WebRequest.Create(getUrl);

                thisRequest.Method = "GET";
                thisRequest.Credentials = CredentialCache.DefaultCredentials;

                WebResponse thisResponse = thisRequest.GetResponse();

                thisResponse.GetResponseStream();
                String ResponseStatus = ((HttpWebResponse)thisResponse).StatusDescription;
                System.Console.WriteLine(ResponseStatus);

                Stream ResponseStream = thisResponse.GetResponseStream();
                StreamReader Reader = new StreamReader(ResponseStream);
                String OutPut = Reader.ReadToEnd();

                Reader.Close();

                thisResponse.Close();

                JsonTextParser parser = new JsonTextParser();
                JsonObject obj = parser.Parse("[" + OutPut + "]");

                JsonUtility.GenerateIndentedJsonText = false;

                JsonArrayCollection collectionList = (JsonArrayCollection)obj;

                if (collectionList.Count > 0)
                {
                    JsonObjectCollection firstItem = (JsonObjectCollection)collectionList[0];
                    if (((string)firstItem["status"].GetValue()).Equals("1"))
                    {
                        JsonArrayCollection arrList = (JsonArrayCollection)firstItem["data"];

                        // The array is sized from the reply, so a new download fully replaces the
                        // old one. Seq, name, cost and gb are kept as text.
                        SAreaCostMaster[] list = new SAreaCostMaster[arrList.Count];

                        for (int i = 0; i < arrList.Count; i++)
                        {
                            JsonObjectCollection item = (JsonObjectCollection)arrList[i];

                            list[i] = new SAreaCostMaster();
                            list[i].m_strAreaSeq = (string)item["area_seq"].GetValue();
                            list[i].m_strAreaName = (string)item["area_nm"].GetValue();
                            list[i].m_strCost = (string)item["cost"].GetValue();
                            list[i].m_strGubun = (string)item["gb"].GetValue();

                            // nCnt counts parsed rows. If a row throws partway, the rows before it
                            // are counted, but the list is never stored, because storing happens
                            // only after the loop.
                            nCnt++;
                        }

                        MainManager.Instance.AreaCostMaster = list;
                        MainManager.Instance.FrmMain.FormCostArea.LoadList(list);
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
            }

            // The count is reported even after a failure. In that case it can be 0 or a partial
            // count from an interrupted loop.
            MainManager.Instance.FrmMain.FrmMainOrder.setLoadingText("권역별 요금 리스트 다운: " + nCnt.ToString());
        }


        /// <summary>
        /// Follows the same pattern for area cost detail rows. lat_lng is kept as one raw string,
        /// and only MainManager.AreaCostDetail is updated; no form is reloaded.
        /// </summary>
        public static void jsonShopAreaCostDtl()
        {
            int nCnt = 0;

            string getUrl = string.Format("http://" + Define.sServerPHP + "/Shop/jsonShopAreaCostDtl.php?sp_code={0}", MainManager.Instance.SpCode);

            try
            {
                HttpWebRequest thisRequest;
                thisRequest = (HttpWebRequest)WebRequest.Create(getUrl);

                thisRequest.Method = "GET";
                thisRequest.Credentials = CredentialCache.DefaultCredentials;

                WebResponse thisResponse = thisRequest.GetResponse();

                thisResponse.GetResponseStream();
                String ResponseStatus = ((HttpWebResponse)thisResponse).StatusDescription;
                System.Console.WriteLine(ResponseStatus);

                Stream ResponseStream = thisResponse.GetResponseStream();
                StreamReader Reader = new StreamReader(ResponseStream);
                String OutPut = Reader.ReadToEnd();

                Reader.Close();

                thisResponse.Close();

                JsonTextParser parser = new JsonTextParser();
                JsonObject obj = parser.Parse("[" + OutPut + "]");

                JsonUtility.GenerateIndentedJsonText = false;

                JsonArrayCollection collectionList = (JsonArrayCollection)obj;

                if (collectionList.Count > 0)
                {
                    JsonObjectCollection firstItem = (JsonObjectCollection)collectionList[0];
                    if (((string)firstItem["status"].GetValue()).Equals("1"))
                    {
                        JsonArrayCollection arrList = (JsonArrayCollection)firstItem["data"];

                        SAreaCostDetail[] list = new SAreaCostDetail[arrList.Count];

                        for (int i = 0; i < arrList.Count; i++)
                        {
                            JsonObjectCollection item = (JsonObjectCollection)arrList[i];

                            list[i] = new SAreaCostDetail();

                            list[i].m_strCost = (string)item["cost"].GetValue();
                            list[i].m_strAreaSeq = (string)item["area_seq"].GetValue();
                            list[i].m_strAreaName = (string)item["area_nm"].GetValue();
                            list[i].m_strLatLng = (string)item["lat_lng"].GetValue();

                            nCnt++;
                        }

                        // This is assigned only after every row parsed, so a bad row leaves the
                        // previous detail array in place.
                        MainManager.Instance.AreaCostDetail = list;
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
            }

            MainManager.Instance.FrmMain.FrmMainOrder.setLoadingText("권역별 요금 좌표 다운: " + nCnt.ToString());
        }

        /// <summary>
        /// Sends a table account record and returns 1 only when the response status is 200. The
        /// response body is never read. GetResponse throws for error statuses, so those end in the
        /// catch with 0.
        /// </summary>
        public static int jsonTableAccount(string strCmd, string strShopCode, string strAddr, string strCustomer, int nPrice, int varint, string strOrderPaper, int nAccount)
        {
            int retValue = 0;

            // '#' and '+' become the words "sharp" and "plus" before URL encoding, and backslashes
            // are doubled. For example, "101#2+B" is sent as "101sharp2plusB".
            strAddr = strAddr.Replace("#", "sharp");
            strAddr = strAddr.Replace("+", "plus");
            strAddr = strAddr.Replace("\\", "\\\\");

            // Only addr, customer and sp_memo are URL-encoded. cmd and sp_code are inserted as
            // given.
            string getUrl = string.Format("http://" + Define.sServerPHP + "/Shop/jsonTableAccount.php?cmd={0}&sp_code={1}&addr={2}&customer={3}&price={4}&varint={5}&sp_memo={6}&o_account={7}",
                                          strCmd, strShopCode, WebUtility.UrlEncode(strAddr), WebUtility.UrlEncode(strCustomer), nPrice, varint, WebUtility.UrlEncode(strOrderPaper), nAccount);
            try
            {
                HttpWebRequest thisRequest;
                thisRequest = (HttpWebRequest)WebRequest.Create(getUrl);

                thisRequest.Method = "GET";
                thisRequest.Credentials = CredentialCache.DefaultCredentials;

                WebResponse thisResponse = thisRequest.GetResponse();

                if (((HttpWebResponse)thisResponse).StatusCode == HttpStatusCode.OK)
                {
                    retValue = 1;
                    thisResponse.Close();
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
                retValue = 0;
            }

            return retValue;
        }

        /// <summary>
        /// Sends an order to the AngelSoft script. An address shorter than two characters returns
        /// -1 before any request is made.
        /// </summary>
        public static int jsonOrderListAngelSoft(string strCmd, string strShopCode, string strAddr, string strCustomer, int nPrice, int varint, string strOrderPaper, 
                                                 int nAccount, string strShopMemo, string strAccept, string sLat, string sLng, string sOrderNo)
        {
            int retValue = 0;

            if (strAddr.Length < 2)
            {
                Util.Output("주소 데이타 없음!~");
                return -1;
            }

            strAddr = strAddr.Replace("#", "sharp");
            strAddr = strAddr.Replace("+", "plus");

            strAddr = strAddr.Replace("\\", "\\\\");

            strOrderPaper = strOrderPaper.Replace("#", "sharp");
            strOrderPaper = strOrderPaper.Replace("+", "plus");

            strOrderPaper = strOrderPaper.Replace("\\", "\\\\");
            // Order paper turns backquotes into apostrophes, while the shop memo below turns
            // apostrophes into backquotes. The two fields are rewritten in opposite directions.
            strOrderPaper = strOrderPaper.Replace("`", "'");

            strShopMemo = strShopMemo.Replace("#", "sharp");
            strShopMemo = strShopMemo.Replace("+", "plus");

            strShopMemo = strShopMemo.Replace("\\", "\\\\");
            strShopMemo = strShopMemo.Replace("'", "`");

            // The 250-character cap is applied after the substitutions, so each '#' already counts
            // as five characters toward it.
            if (strOrderPaper.Length > 250)
            {
                strOrderPaper = strOrderPaper.Substring(0, 250);
            }

            // lat and lng are inserted unencoded. Here the order paper goes to order_paper and the
            // shop memo to shop_memo.
            string getUrl = string.Format("http://" + Define.sServerPHP + "/Shop/jsonOrderListAngelSoft2.php?cmd={0}&sp_code={1}&addr={2}&customer={3}&price={4}&varint={5}&order_paper={6}&o_account={7}&shop_memo={8}&accept={9}&lat={10}&lng={11}&order_no={12}"
                , strCmd, strShopCode, WebUtility.UrlEncode(strAddr), WebUtility.UrlEncode(strCustomer), nPrice, varint, WebUtility.UrlEncode(strOrderPaper), nAccount, WebUtility.UrlEncode(strShopMemo), WebUtility.UrlEncode(strAccept), sLat, sLng, WebUtility.UrlEncode(sOrderNo));
            try
            {
                HttpWebRequest thisRequest;
                thisRequest = (HttpWebRequest)WebRequest.Create(getUrl);

                thisRequest.Method = "GET";
                thisRequest.Credentials = CredentialCache.DefaultCredentials;

                WebResponse thisResponse = thisRequest.GetResponse();

                if (((HttpWebResponse)thisResponse).StatusCode == HttpStatusCode.OK)
                {
                    retValue = 1;
                    thisResponse.Close();
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
                retValue = 0;
            }

            return retValue;
        }


        /// <summary>
        /// Delegates to jsonOrderListPhp with the Baemin script name, so it has the same cleaning,
        /// field mapping and return codes.
        /// </summary>
        public static int jsonOrderListApiBaemin(string strCmd, string strShopCode, string strAddr, string strCustomer, int nPrice, int varint, string strOrderPaper,
                                         int nAccount, string strShopMemo, string strAccept, string sLat, string sLng, string sOrderNo)
        {
            return jsonOrderListPhp("jsonOrderListApiBaemin.php", strCmd, strShopCode, strAddr, strCustomer, nPrice, varint, strOrderPaper, nAccount, strShopMemo, strAccept, sLat, sLng, sOrderNo);
        }

        /// <summary>
        /// Same request and reply as jsonOrderListApiBaemin, to /Shop/jsonOrderListCydaTo.php.
        /// </summary>
        public static int jsonOrderListCydaTo(string strCmd, string strShopCode, string strAddr, string strCustomer, int nPrice, int varint, string strOrderPaper,
                                         int nAccount, string strShopMemo, string strAccept, string sLat, string sLng, string sOrderNo)
        {
            return jsonOrderListPhp("jsonOrderListCydaTo.php", strCmd, strShopCode, strAddr, strCustomer, nPrice, varint, strOrderPaper, nAccount, strShopMemo, strAccept, sLat, sLng, sOrderNo);
        }

        /// <summary>
        /// Shared sender for order scripts that use one parameter layout. The script file name is
        /// appended under /Shop/. It returns -1 for an address under two characters, 1 on HTTP 200
        /// and 0 on any exception.
        /// </summary>
        private static int jsonOrderListPhp(string strPhp, string strCmd, string strShopCode, string strAddr, string strCustomer, int nPrice, int varint, string strOrderPaper,
                                         int nAccount, string strShopMemo, string strAccept, string sLat, string sLng, string sOrderNo)
        {
            int retValue = 0;

            if (strAddr.Length < 2)
            {
                Util.Output("주소 데이타 없음!~");
                return -1;
            }

            strAddr = strAddr.Replace("#", "sharp");
            strAddr = strAddr.Replace("+", "plus");
            strAddr = strAddr.Replace("\\", "\\\\");      

            strOrderPaper = strOrderPaper.Replace("#", "sharp");
            strOrderPaper = strOrderPaper.Replace("+", "plus");
            strOrderPaper = strOrderPaper.Replace("\\", "\\\\");
            // Apostrophes become backquotes in both free-text fields. Unlike the AngelSoft sender,
            // the order paper has no length cap.
            strOrderPaper = strOrderPaper.Replace("'", "`");

            strShopMemo = strShopMemo.Replace("#", "sharp");
            strShopMemo = strShopMemo.Replace("+", "plus");
            strShopMemo = strShopMemo.Replace("\\", "\\\\");
            strShopMemo = strShopMemo.Replace("'", "`");
            
            // strOrderPaper is sent as shop_memo and strShopMemo as sp_memo. lat and lng go in
            // unencoded.
            string getUrl = string.Format("http://" + Define.sServerPHP + "/Shop/" + strPhp + "?cmd={0}&sp_code={1}&addr={2}&customer={3}&price={4}&varint={5}&shop_memo={6}&o_account={7}&sp_memo={8}&accept={9}&lat={10}&lng={11}&order_no={12}"
                , strCmd, strShopCode, WebUtility.UrlEncode(strAddr), WebUtility.UrlEncode(strCustomer), nPrice, varint, WebUtility.UrlEncode(strOrderPaper), nAccount, WebUtility.UrlEncode(strShopMemo), WebUtility.UrlEncode(strAccept), sLat, sLng, WebUtility.UrlEncode(sOrderNo));
           
            try
            {
                HttpWebRequest thisRequest;
                thisRequest = (HttpWebRequest)WebRequest.Create(getUrl);

                thisRequest.Method = "GET";
                thisRequest.Credentials = CredentialCache.DefaultCredentials;

                WebResponse thisResponse = thisRequest.GetResponse();

                if (((HttpWebResponse)thisResponse).StatusCode == HttpStatusCode.OK)
                {
                    retValue = 1;
                    thisResponse.Close();
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
                retValue = 0;
            }

            return retValue;
        }

        /// <summary>
        /// Uses the jsonOrderListPhp layout but targets jsonOrderListApiNew.php and appends
        /// pay_type. It logs a one-line summary before validating the address, so even rejected
        /// orders appear in the log.
        /// </summary>
        public static int jsonOrderListApi2(string strCmd, string strShopCode, string strAddr, string strCustomer, int nPrice, int varint, string strOrderPaper,
                                         int nAccount, string strShopMemo, string strAccept, string sLat, string sLng, string sOrderNo, int pay_type)
        {
            Output("jsonOrderListApi cmd: " + strCmd + " uid: " + varint.ToString() + " order_no: " + sOrderNo + " price: " + nPrice.ToString() + " account: " + nAccount.ToString());
            int retValue = 0;

            if (strAddr.Length < 2)
            {
                Util.Output("주소 데이타 없음!~");
                return -1;
            }

            strAddr = strAddr.Replace("#", "sharp");
            strAddr = strAddr.Replace("+", "plus");
            strAddr = strAddr.Replace("\\", "\\\\");

            strOrderPaper = strOrderPaper.Replace("#", "sharp");
            strOrderPaper = strOrderPaper.Replace("+", "plus");
            strOrderPaper = strOrderPaper.Replace("\\", "\\\\");
            strOrderPaper = strOrderPaper.Replace("'", "`");

            strShopMemo = strShopMemo.Replace("#", "sharp");
            strShopMemo = strShopMemo.Replace("+", "plus");
            strShopMemo = strShopMemo.Replace("\\", "\\\\");
            strShopMemo = strShopMemo.Replace("'", "`");

            // As in jsonOrderListPhp, the order paper goes to shop_memo and the shop memo to
            // sp_memo, followed by pay_type as a number.
            string getUrl = string.Format("http://" + Define.sServerPHP + "/Shop/jsonOrderListApiNew.php?cmd={0}&sp_code={1}&addr={2}&customer={3}&price={4}&varint={5}&shop_memo={6}&o_account={7}&sp_memo={8}&accept={9}&lat={10}&lng={11}&order_no={12}&pay_type={13}"
                , strCmd, strShopCode, WebUtility.UrlEncode(strAddr), WebUtility.UrlEncode(strCustomer), nPrice, varint, WebUtility.UrlEncode(strOrderPaper), nAccount, WebUtility.UrlEncode(strShopMemo), WebUtility.UrlEncode(strAccept), sLat, sLng, WebUtility.UrlEncode(sOrderNo), pay_type);

            try
            {
                HttpWebRequest thisRequest;
                thisRequest = (HttpWebRequest)WebRequest.Create(getUrl);

                thisRequest.Method = "GET";
                thisRequest.Credentials = CredentialCache.DefaultCredentials;

                WebResponse thisResponse = thisRequest.GetResponse();

                if (((HttpWebResponse)thisResponse).StatusCode == HttpStatusCode.OK)
                {
                    retValue = 1;
                    thisResponse.Close();
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
                retValue = 0;
            }

            return retValue;
        }


        /// <summary>
        /// Applies the same cleaning and return codes as jsonOrderListPhp, but sends to
        /// jsonOrderListApi.php.
        /// </summary>
        public static int jsonOrderListApi(string strCmd, string strShopCode, string strAddr, string strCustomer, int nPrice, int varint, string strOrderPaper,
                                         int nAccount, string strShopMemo, string strAccept, string sLat, string sLng, string sOrderNo)
        {
            int retValue = 0;

            if (strAddr.Length < 2)
            {
                Util.Output("주소 데이타 없음!~");
                return -1;
            }

            strAddr = strAddr.Replace("#", "sharp");
            strAddr = strAddr.Replace("+", "plus");
            strAddr = strAddr.Replace("\\", "\\\\");

            strOrderPaper = strOrderPaper.Replace("#", "sharp");
            strOrderPaper = strOrderPaper.Replace("+", "plus");
            strOrderPaper = strOrderPaper.Replace("\\", "\\\\");
            strOrderPaper = strOrderPaper.Replace("'", "`");

            strShopMemo = strShopMemo.Replace("#", "sharp");
            strShopMemo = strShopMemo.Replace("+", "plus");
            strShopMemo = strShopMemo.Replace("\\", "\\\\");
            strShopMemo = strShopMemo.Replace("'", "`");

            // Here shop_memo carries strShopMemo and sp_memo carries strOrderPaper, the reverse of
            // jsonOrderListPhp. Merging this method into that helper would swap the two fields.
            string getUrl = string.Format("http://" + Define.sServerPHP + "/Shop/jsonOrderListApi.php?cmd={0}&sp_code={1}&addr={2}&customer={3}&price={4}&varint={5}&shop_memo={6}&o_account={7}&sp_memo={8}&accept={9}&lat={10}&lng={11}&order_no={12}"
                , strCmd, strShopCode, WebUtility.UrlEncode(strAddr), WebUtility.UrlEncode(strCustomer), nPrice, varint, WebUtility.UrlEncode(strShopMemo), nAccount, WebUtility.UrlEncode(strOrderPaper), WebUtility.UrlEncode(strAccept), sLat, sLng, WebUtility.UrlEncode(sOrderNo));

            try
            {
                HttpWebRequest thisRequest;
                thisRequest = (HttpWebRequest)WebRequest.Create(getUrl);

                thisRequest.Method = "GET";
                thisRequest.Credentials = CredentialCache.DefaultCredentials;

                WebResponse thisResponse = thisRequest.GetResponse();

                if (((HttpWebResponse)thisResponse).StatusCode == HttpStatusCode.OK)
                {
                    retValue = 1;
                    thisResponse.Close();
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
                retValue = 0;
            }

            return retValue;
        }

        /// <summary>
        /// Sends to jsonOrderListApiTest.php with the same cleaning and the same field mapping as
        /// jsonOrderListApi.
        /// </summary>
        public static int jsonOrderListApiTest(string strCmd, string strShopCode, string strAddr, string strCustomer, int nPrice, int varint, string strOrderPaper,
                                int nAccount, string strShopMemo, string strAccept, string sLat, string sLng, string sOrderNo)
        {
            int retValue = 0;

            if (strAddr.Length < 2)
            {
                Util.Output("주소 데이타 없음!~");
                return -1;
            }

            strAddr = strAddr.Replace("#", "sharp");
            strAddr = strAddr.Replace("+", "plus");
            strAddr = strAddr.Replace("\\", "\\\\");

            strOrderPaper = strOrderPaper.Replace("#", "sharp");
            strOrderPaper = strOrderPaper.Replace("+", "plus");
            strOrderPaper = strOrderPaper.Replace("\\", "\\\\");
            strOrderPaper = strOrderPaper.Replace("'", "`");

            strShopMemo = strShopMemo.Replace("#", "sharp");
            strShopMemo = strShopMemo.Replace("+", "plus");
            strShopMemo = strShopMemo.Replace("\\", "\\\\");
            strShopMemo = strShopMemo.Replace("'", "`");

            string getUrl = string.Format("http://" + Define.sServerPHP + "/Shop/jsonOrderListApiTest.php?cmd={0}&sp_code={1}&addr={2}&customer={3}&price={4}&varint={5}&shop_memo={6}&o_account={7}&sp_memo={8}&accept={9}&lat={10}&lng={11}&order_no={12}"
                , strCmd, strShopCode, WebUtility.UrlEncode(strAddr), WebUtility.UrlEncode(strCustomer), nPrice, varint, WebUtility.UrlEncode(strShopMemo), nAccount, WebUtility.UrlEncode(strOrderPaper), WebUtility.UrlEncode(strAccept), sLat, sLng, WebUtility.UrlEncode(sOrderNo));

            try
            {
                HttpWebRequest thisRequest;
                thisRequest = (HttpWebRequest)WebRequest.Create(getUrl);

                thisRequest.Method = "GET";
                thisRequest.Credentials = CredentialCache.DefaultCredentials;

                WebResponse thisResponse = thisRequest.GetResponse();

                if (((HttpWebResponse)thisResponse).StatusCode == HttpStatusCode.OK)
                {
                    retValue = 1;
                    thisResponse.Close();
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
                retValue = 0;
            }

            return retValue;
        }

        /// <summary>
        /// Asks the server about the id and password pair, both URL-encoded, and records the
        /// outcome as the our_time key in call.ini. It returns false only when an exception is
        /// thrown. A status other than "1" or an empty data list still returns true and leaves
        /// call.ini unchanged.
        /// </summary>
        public static bool jsonShopServer(string id, string pw)
        {
            string strIP = Define.sServerIP;
            string getUrl = string.Format("http://" + Define.sServerPHP + "/Shop/jsonShopServer.php?id={0}&pw={1}", WebUtility.UrlEncode(id), WebUtility.UrlEncode(pw));

            try
            {
                HttpWebRequest thisRequest;
                thisRequest = (HttpWebRequest)WebRequest.Create(getUrl);

                thisRequest.Method = "GET";
                thisRequest.Credentials = CredentialCache.DefaultCredentials;

                WebResponse thisResponse = thisRequest.GetResponse();

                if (thisResponse != null)
                {
                    thisResponse.GetResponseStream();

                    String ResponseStatus = ((HttpWebResponse)thisResponse).StatusDescription;
                    System.Console.WriteLine(ResponseStatus);

                    Stream ResponseStream = thisResponse.GetResponseStream();
                    StreamReader Reader = new StreamReader(ResponseStream);
                    String OutPut = Reader.ReadToEnd();

                    Reader.Close();

                    thisResponse.Close();

                    JsonTextParser parser = new JsonTextParser();
                    JsonObject obj = parser.Parse("[" + OutPut + "]");

                    JsonUtility.GenerateIndentedJsonText = false;

                    JsonArrayCollection collectionList = (JsonArrayCollection)obj;

                    if (collectionList.Count > 0)
                    {
                        JsonObjectCollection firstItem = (JsonObjectCollection)collectionList[0];
                        // Only when status is "1" is the data list examined and call.ini written.
                        if (((string)firstItem["status"].GetValue()).Equals("1"))
                        {
                            JsonArrayCollection arrList = (JsonArrayCollection)firstItem["data"];

                            int nSize = arrList.Count;

                            for (int i = 0; i < nSize; i++)
                            {
                                JsonObjectCollection item = (JsonObjectCollection)arrList[i];

                                // strIP is replaced by the first data item's ip, and only the
                                // first item is ever read, because both branches below break.
                                strIP = (string)item["ip"].GetValue();
                                string sCnts = (string)item["counts"].GetValue();

                                INIFile ini = new INIFile(@"call.ini");

                                // our_time becomes "1" only when the ip contains the substring
                                // "pelmetra" and counts parses above zero. An ip containing that
                                // substring with counts "3" writes "1"; counts "0" writes "0".
                                if (strIP.Contains("pelmetra") && atoi(sCnts) > 0)
                                {
                                    ini.IniWriteValue("server", "our_time", "1");
                                    break;
                                }
                                else
                                {
                                    ini.IniWriteValue("server", "our_time", "0");
                                    break;
                                }
                            }                                                       
                        }
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
                return false;
            }

            // This prints the ip from the reply, or Define.sServerIP when no data item was read.
            System.Console.WriteLine(strIP);
            return true;
        }


        /// <summary>
        /// Downloads distance-based delivery fees as integer bands of dist1, dist2 and cost. Only a
        /// status of "1" replaces MainManager.CostList and reloads the agency cost form.
        /// </summary>
        public static void jsonAgencyCostList()
        {
            int nCnt = 0;
            string getUrl = string.Format("http://" + Define.sServerPHP + "/Shop/jsonAgencyCostList.php?sp_code={0}", MainManager.Instance.SpCode);

            try
            {
                HttpWebRequest thisRequest;
                thisRequest = (HttpWebRequest)WebRequest.Create(getUrl);

                thisRequest.Method = "GET";
                thisRequest.Credentials = CredentialCache.DefaultCredentials;

                WebResponse thisResponse = thisRequest.GetResponse();

                thisResponse.GetResponseStream();
                String ResponseStatus = ((HttpWebResponse)thisResponse).StatusDescription;
                System.Console.WriteLine(ResponseStatus);

                Stream ResponseStream = thisResponse.GetResponseStream();
                StreamReader Reader = new StreamReader(ResponseStream);
                String OutPut = Reader.ReadToEnd();

                Reader.Close();

                thisResponse.Close();

                JsonTextParser parser = new JsonTextParser();
                JsonObject obj = parser.Parse("[" + OutPut + "]");

                JsonUtility.GenerateIndentedJsonText = false;

                JsonArrayCollection collectionList = (JsonArrayCollection)obj;

                if (collectionList.Count > 0)
                {
                    JsonObjectCollection firstItem = (JsonObjectCollection)collectionList[0];
                    if (((string)firstItem["status"].GetValue()).Equals("1"))
                    {
                        JsonArrayCollection arrList = (JsonArrayCollection)firstItem["data"];

                        SAgencyCostList[] list = new SAgencyCostList[arrList.Count];

                        for (int i = 0; i < arrList.Count; i++)
                        {
                            JsonObjectCollection item = (JsonObjectCollection)arrList[i];

                            list[i] = new SAgencyCostList();

                            // The band limits and cost arrive as text and are converted with atoi
                            // before being stored.
                            list[i].m_iDist1 = atoi((string)item["dist1"].GetValue());
                            list[i].m_iDist2 = atoi((string)item["dist2"].GetValue());
                            list[i].m_iCost = atoi((string)item["cost"].GetValue());

                            nCnt++;
                        }

                        MainManager.Instance.CostList = list;
                        MainManager.Instance.FrmMain.FrmAgencyCostList.LoadList(list);
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
            }
            // The count is reported even when the download failed.
            MainManager.Instance.FrmMain.FrmMainOrder.setLoadingText("거리별 요금리스트 다운: " + nCnt.ToString());
        }

        /// <summary>
        /// Returns the shop cost to display. When a VAT rate is set and m_isVat is 0, the VAT
        /// amount is subtracted: a shop cost of 11000 with a VAT of 1000 gives 10000. Otherwise
        /// m_iCostShop is returned unchanged.
        /// </summary>
        private static int DisplayCost(SOrderList order)
        {
            if (order.m_vatRate > 0 && order.m_isVat == 0)
            {
                return order.m_iCostShop - order.m_iCostVat;
            }
            else
                return order.m_iCostShop;
        }
    }
}
