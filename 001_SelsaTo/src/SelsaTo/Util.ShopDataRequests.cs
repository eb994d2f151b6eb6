/*
 * Sends HTTP GET requests to the shop's PHP server and turns the JSON replies into the
 * application's shared data. It also has helpers that strip ESC and GS control sequences and other
 * control bytes from a byte buffer, and helpers that compute VAT. Each request URL starts from
 * Define.sServerPHP, and most also carry MainManager.Instance.SpCode. The loaders read the whole
 * reply body and wrap it in brackets, so JsonTextParser returns a one-element array whose top
 * object holds fields such as status, data, code or result. The customer, product and menu-class
 * loaders write into lists held by MainManager.Instance, and several methods report progress
 * through the main order form's loading text, so that state must exist before they run. Request
 * and parse failures inside each try block are printed to the console, and the method then returns
 * its default or partly filled result instead of throwing.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Json;

namespace SelsaTo
{
    public partial class Util
    {
        /// <summary>
        /// Copies bs into a new buffer of the same length. It keeps text bytes (including those at
        /// 0x80 and above), tab, CR and LF, and drops the ESC and GS sequences handled below and
        /// every other byte under 0x20. The count k of kept bytes is not returned, so the buffer
        /// past the kept bytes stays zero and callers get an array as long as the input. Example:
        /// {0x41, 0x1B, 0x21, 0x08, 0x42, 0x0A} gives {0x41, 0x42, 0x0A, 0, 0, 0}, because ESC, !
        /// and its parameter byte are all skipped.
        /// </summary>
        public static byte[] ByteToPrintableNew(byte[] bs, int len)
        {
            // Write position in re; it advances only when a byte is kept, so it always equals the
            // number of bytes copied so far.
            int k = 0;
            byte[] re = new byte[bs.Length];

            // Branches that consume a command or parameter byte advance i themselves; the loop's
            // own increment then steps past the last consumed byte.
            for (int i = 0; i < bs.Length; i++)
            {
                // The i + 1 check means a lone ESC as the final byte falls through to the
                // control-byte branch and is dropped like any other byte below 0x20.
                if (bs[i] == 0x1B && i + 1 < bs.Length)//ESC
                {
                    // Moves onto the command byte. An ESC followed by a command not listed here
                    // drops just those two bytes.
                    i++;
                    // ESC 2 takes no parameter, so only ESC and the command byte are consumed.
                    if (bs[i] == 0x32)//32
                    {
                        //무시해야함

                    }
                    else if (bs[i] == 0x21)
                    {
                        // Skips the single parameter byte, so ESC ! n uses three bytes in all. If
                        // the parameter would lie past the end, the loop condition simply ends the
                        // scan.
                        i++;
                        //[ESC] [!] 대화 형식
                    }
                    else if (bs[i] == 0x61)
                    {
                        // Same three-byte pattern: the parameter after ESC a is skipped.
                        i++;
                        //[ESC] [a] 정렬
                    }
                    else if (bs[i] == 0x42)
                    {
                        // Same three-byte pattern for ESC B.
                        i++;
                        //[ESC] [B] 진하게
                    }
                    else if (bs[i] == 0x45)
                    {
                        // Same three-byte pattern for ESC E.
                        i++;
                        //[ESC] [E] 압축 모드
                    }
                    else if (bs[i] == 0x4D)
                    {
                        // Same three-byte pattern for ESC M.
                        i++;
                        //[ESC] [M]
                    }
                }
                else if (bs[i] == 0x1D && i + 1 < bs.Length)//GS
                {
                    // Moves onto the command byte after GS. Unlisted GS commands drop just GS and
                    // that byte.
                    i++;
                    if (bs[i] == 0x42)
                    {
                        // Skips the parameter n of GS B.
                        i++;
                        //[GS] [B] n
                        //0위2아3아4아
                    }
                    else if (bs[i] == 0x56)//86
                    {
                        // Steps onto the m byte. The break below then ends the whole scan, so
                        // nothing after a GS V command reaches the output, including any text that
                        // follows it.
                        i++;
                        //[GS] [V] m
                        //0 |48|커트
                        //1 |49|
                        //2 |50|
                        //3 |51|
                        //4 |52|
                        //5 |53|
                        //6 |54|
                        //7 |55|
                        //8 |56|
                        //9 |57|커트
                        break;
                    }
                }
                else if (bs[i] == 0x09)
                    re[k++] = 0x09;
                else if (bs[i] == 0x0d)
                    re[k++] = 0x0d;
                else if (bs[i] == 0x0a)
                    re[k++] = 0x0a;
                else if (bs[i] < 0x20)
                {
                }
                else
                    re[k++] = bs[i];
            }


            return re;
        }

        /// <summary>
        /// Simpler filter that keeps only bytes at or above 0x20. Unlike ByteToPrintableNew it also
        /// drops tab, CR and LF, and it gives ESC or GS no special handling, so a parameter byte of
        /// 0x20 or more survives as text. The result has the input's length, with zeros after the
        /// kept bytes. Example: {0x1B, 0x61, 0x01, 0x41} gives {0x61, 0x41, 0, 0}.
        /// </summary>
        public static byte[] ByteToPrintableOld(byte[] bs, int len)
        {
            int k = 0;
            byte[] re = new byte[bs.Length];

            for (int i = 0; i < bs.Length; i++)
            {
                if (bs[i] >= 0x20)
                    re[k++] = bs[i];
            }

            return re;
        }

        /// <summary>
        /// Sends one log text and a file name to jsonLog.php as GET query values, after rewriting
        /// the text to make it shorter. The reply body is never read. Any failure, including a
        /// non-success HTTP status that makes GetResponse throw a WebException, is printed to the
        /// console and the log text is not sent again.
        /// </summary>
        public static void jsonLog(string strLog, string fileName)
        {
            // Replaces &, ' and # with other characters before URL encoding, so those characters
            // never reach the server inside the log text.
            string strConv = strLog.Replace("&", "_");
            strConv = strConv.Replace("'", "`");
            strConv = strConv.Replace("#", "sharp");
            strConv = strConv.Replace("#", "sharp");

            // Doubles every backslash. This runs before the run shortening below, which only
            // touches dashes and spaces.
            strConv = strConv.Replace("\\", "\\\\");

            // Runs are shortened longest pattern first, so each later Replace works on what the
            // earlier ones left. Example: 12 dashes become 5 + 2 = 7 after the ten-dash rule, then
            // the seven-dash rule turns those into 5.
            strConv = strConv.Replace("--------------------", "-----");
            strConv = strConv.Replace("---------------", "-----");
            strConv = strConv.Replace("----------", "-----");
            strConv = strConv.Replace("---------", "-----");
            strConv = strConv.Replace("--------", "-----");
            strConv = strConv.Replace("-------", "-----");
            strConv = strConv.Replace("------", "-----");

            // Same longest-first shortening for spaces, except that the last rule maps six spaces
            // to a single space. Example: 12 spaces become 7 after the ten-space rule, then 5
            // after the seven-space rule, while a run of exactly 6 becomes one space.
            strConv = strConv.Replace("                    ", "     ");
            strConv = strConv.Replace("               ", "     ");
            strConv = strConv.Replace("          ", "     ");
            strConv = strConv.Replace("         ", "     ");
            strConv = strConv.Replace("        ", "     ");
            strConv = strConv.Replace("       ", "     ");
            strConv = strConv.Replace("      ", " ");

            // Only the log text and the file name are URL encoded; the shop code is inserted into
            // the query as it is.
            string strPageUrl = string.Format("http://" + Define.sServerPHP + "/Shop/jsonLog.php?shop_code={0}&log={1}&filename={2}", MainManager.Instance.SpCode, WebUtility.UrlEncode(strConv), WebUtility.UrlEncode(fileName));

            try
            {
                HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(strPageUrl);
                Request.Method = "GET";
                Request.Credentials = CredentialCache.DefaultCredentials;
                System.Net.WebResponse Response = Request.GetResponse();

                Response.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
            }
        }

        /// <summary>
        /// Sends a GET to the cancelByAgent endpoint with order_uid set to uid. Returns true once
        /// the request gets a response and false when anything throws. The body is not read, so the
        /// content of the server's reply does not affect the result.
        /// </summary>
        public static bool jsonCallbackKonaCancel(int uid)
        {
            Console.WriteLine("jsonCallbackKonaCancel: " + uid.ToString());
            string strPageUrl;
            strPageUrl = string.Format("http://" + Define.sServerPHP + "/cona/delivery/cancelByAgent/?order_uid={0}", uid);
            try
            {
                HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(strPageUrl);
                Request.Method = "GET";
                Request.Credentials = CredentialCache.DefaultCredentials;
                System.Net.WebResponse Response = Request.GetResponse();
                if (Response == null)
                {
                    return false;
                }

                Response.Close();
            }
            catch (Exception e)
            {
                // Non-success HTTP statuses also land here, because GetResponse throws a
                // WebException for them, so false covers both network errors and server errors.
                Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same pattern as jsonCallbackKonaCancel, but against Callback.php with ORDER_UID in the
        /// query. True means only that the request returned a response without throwing.
        /// </summary>
        public static bool jsonPospeedCallback(int uid)
        {
            Console.WriteLine("jsonPospeedCallback: " + uid.ToString());
            string strPageUrl;
            strPageUrl = string.Format("http://" + Define.sServerPHP + "/trans/hellowd/Callback.php?ORDER_UID={0}", uid);
            try
            {
                HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(strPageUrl);
                Request.Method = "GET";
                Request.Credentials = CredentialCache.DefaultCredentials;
                System.Net.WebResponse Response = Request.GetResponse();
                if (Response == null)
                {
                    return false;
                }

                Response.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reports strVer and strBaemin for this shop through a GET to jsonShopWinVer.php. The
        /// response is closed unread and failures are only printed, so callers get no signal either
        /// way.
        /// </summary>
        public static void jsonShopWinVer(string strVer, string strBaemin)
        {
            string strPageUrl = string.Format("http://" + Define.sServerPHP + "/Shop/jsonShopWinVer.php?shop_code={0}&win_ver={1}&baemin={2}", MainManager.Instance.SpCode, WebUtility.UrlEncode(strVer), WebUtility.UrlEncode(strBaemin));

            try
            {
                HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(strPageUrl);
                Request.Method = "GET";
                Request.Credentials = CredentialCache.DefaultCredentials;
                System.Net.WebResponse Response = Request.GetResponse();

                Response.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
                return;
            }
        }

        /// <summary>
        /// Fetches report rows for the shop between two dates. The element type of the returned
        /// ArrayList depends on strType. For "mon", "weeks" and "d" it holds SOrderChart buckets.
        /// For "yy" it holds plain strings in year, sum, year, sum order. For any other value it
        /// stays empty.
        /// </summary>
        public static ArrayList jsonLoadOrderChart(string strStartDate, string strEndDate, string strType)
        {
            string strPageUrl = string.Format("http://" + Define.sServerPHP + "/Shop/jsonShopReportChartStatic.php?sp_code={0}&sdate={1}&edate={2}&qtype={3}", MainManager.Instance.SpCode, WebUtility.UrlEncode(strStartDate), WebUtility.UrlEncode(strEndDate), WebUtility.UrlEncode(strType));

            ArrayList list = new ArrayList();
            try
            {
                HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(strPageUrl);
                Request.Method = "GET";
                Request.Credentials = CredentialCache.DefaultCredentials;
                System.Net.WebResponse Response = Request.GetResponse();

                Stream ReceiveStream = Response.GetResponseStream();
                Console.WriteLine(((HttpWebResponse)Response).StatusDescription);
                Stream receiveStream = Response.GetResponseStream();
                StreamReader readStream = new StreamReader(receiveStream);

                string strResult = readStream.ReadToEnd();

                readStream.Close();

                Response.Close();
                JsonTextParser parser = new JsonTextParser();
                // Wrapping the body in brackets makes the parser return an array whose first
                // element is the server's top-level object, which is why collection[0] is read
                // below.
                JsonObject obj = parser.Parse("[" + strResult + "]");

                // This is a static JsonUtility setting, so turning off indented output here also
                // applies to later JSON text produced through that library elsewhere in the
                // program.
                JsonUtility.GenerateIndentedJsonText = false;

                JsonArrayCollection collection = (JsonArrayCollection)obj;

                // Seeds one zero-valued bucket for every possible column before any row is read,
                // so periods with no sales still appear. For "mon" that means 12 buckets labelled
                // 1 to 12.
                if (strType == "mon")
                {
                    for (int i = 1; i < 13; i++)
                    {
                        SOrderChart chart = new SOrderChart();

                        chart.m_strCol = i.ToString();
                        chart.m_strVal = "0";

                        list.Add(chart);
                    }
                }
                else if (strType == "weeks")
                {
                    // Seven buckets labelled 0 to 6.
                    for (int i = 0; i < 7; i++)
                    {
                        SOrderChart chart = new SOrderChart();

                        chart.m_strCol = i.ToString();
                        chart.m_strVal = "0";

                        list.Add(chart);
                    }
                }
                else if (strType == "d")
                {
                    // Thirty-one buckets labelled 1 to 31, whatever the actual length of the
                    // month.
                    for (int i = 1; i < 32; i++)
                    {
                        SOrderChart chart = new SOrderChart();

                        chart.m_strCol = i.ToString();
                        chart.m_strVal = "0";

                        list.Add(chart);
                    }
                }

                // An empty reply, or a status other than "1", returns the seeded buckets unchanged
                // with value "0". Seeding happens only after the request and parse succeed, so a
                // failed request returns an empty list.
                if (collection.Count > 0)
                {
                    JsonObjectCollection c = (JsonObjectCollection)collection[0];

                    if (c["status"].GetValue().Equals("1"))
                    {
                        JsonArrayCollection jArrayOrder = (JsonArrayCollection)c["data"];

                        OrderListTbl orderTbl = new OrderListTbl();
                        string strCol = "";

                        for (int i = 0; i < jArrayOrder.Count; i++)
                        {
                            JsonObjectCollection rCollection = (JsonObjectCollection)(jArrayOrder[i]);

                            switch (strType)
                            {
                                case "yy":
                                    // Year rows are appended flat, so callers must read "yy"
                                    // results two strings at a time.
                                    list.Add((string)rCollection[strType].GetValue());
                                    list.Add((string)rCollection["sums"].GetValue());

                                    break;
                                case "mon":
                                case "weeks":
                                case "d":
                                    // Rows are matched to buckets by exact string equality, so a
                                    // column like "03" would not match bucket "3" and is dropped,
                                    // as is any column outside the seeded range. A later row with
                                    // the same column overwrites the earlier value. Example: the
                                    // "mon" row {mon: "3", sums: "15000"} sets the third bucket's
                                    // value to "15000".
                                    strCol = (string)rCollection[strType].GetValue();

                                    foreach (SOrderChart chart in list)
                                    {
                                        if (strCol == chart.m_strCol)
                                        {
                                            chart.m_strVal = (string)rCollection["sums"].GetValue();
                                            break;
                                        }
                                    }

                                    break;

                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Returns whatever was collected so far, so a failure partway through the rows
                // leaves the earlier buckets filled and the rest at "0".
                Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
                return list;
            }

            return list;
        }


        /// <summary>
        /// Returns one SOrderReport per data row. The name comes from customer_tel, the column from
        /// the field named by strType, and the value from sums. Unlike jsonLoadOrderChart nothing
        /// is pre-seeded, so the list holds only what the server sends, in the server's order.
        /// </summary>
        public static ArrayList LoadOrderCustomer(string strStartDate, string strEndDate, string strType)
        {
            string strPageUrl = string.Format("http://" + Define.sServerPHP + "/Shop/jsonShopReportCustomerStatic.php?sp_code={0}&sdate={1}&edate={2}&qtype={3}", MainManager.Instance.SpCode, WebUtility.UrlEncode(strStartDate), WebUtility.UrlEncode(strEndDate), WebUtility.UrlEncode(strType));

            ArrayList list = new ArrayList();
            try
            {
                HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(strPageUrl);
                Request.Method = "GET";
                Request.Credentials = CredentialCache.DefaultCredentials;
                System.Net.WebResponse Response = Request.GetResponse();

                Stream ReceiveStream = Response.GetResponseStream();
                Console.WriteLine(((HttpWebResponse)Response).StatusDescription);
                Stream receiveStream = Response.GetResponseStream();
                StreamReader readStream = new StreamReader(receiveStream);

                string strResult = readStream.ReadToEnd();

                readStream.Close();

                Response.Close();
                JsonTextParser parser = new JsonTextParser();
                JsonObject obj = parser.Parse("[" + strResult + "]");

                JsonUtility.GenerateIndentedJsonText = false;

                JsonArrayCollection collection = (JsonArrayCollection)obj;

                // Only a status of "1" produces rows; any other status returns an empty list.
                if (collection.Count > 0)
                {
                    JsonObjectCollection c = (JsonObjectCollection)collection[0];

                    if (c["status"].GetValue().Equals("1"))
                    {
                        JsonArrayCollection jArrayOrder = (JsonArrayCollection)c["data"];

                        OrderListTbl orderTbl = new OrderListTbl();

                        for (int i = 0; i < jArrayOrder.Count; i++)
                        {
                            JsonObjectCollection rCollection = (JsonObjectCollection)(jArrayOrder[i]);

                            SOrderReport report = new SOrderReport();

                            report.m_strName = (string)rCollection["customer_tel"].GetValue();
                            report.m_strCol = (string)rCollection[strType].GetValue();
                            report.m_strVal = (string)rCollection["sums"].GetValue();

                            list.Add(report);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Rows read before the exception stay in the returned list.
                Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
                return list;
            }

            return list;
        }

        /// <summary>
        /// Reloads all customers of the shop into MainManager.Instance.CustomerList. It fetches
        /// jsonShopCustomerList.php one page at a time until the reported totalCount is covered,
        /// then updates the loading text on the main order form. It returns at once, without
        /// touching the list, when SpCode is null or empty.
        /// </summary>
        public static void jsonShopCustomerList()
        {
            if (MainManager.Instance.SpCode == null)
                return;

            if (MainManager.Instance.SpCode.Length < 1)
                return;

            int nPage = 1;
            // This starting value matters only if the first page fails before totalCount is read;
            // any successful page replaces it with the server's count. With 500, a failing first
            // page still leads to one attempt at page 2 before the loop stops.
            int nTotalCount = 500;

            // Local numbers run 1, 2, 3 and so on across all pages in arrival order. They restart
            // on every call, because the list is cleared first, and they are separate from the
            // server uid.
            int nLocalUid = 1;

            // Cleared up front, so if every page fails an existing list ends up empty rather than
            // keeping old customers.
            if (MainManager.Instance.CustomerList != null)
                MainManager.Instance.CustomerList.Clear();

            // The loop continues while (nTotalCount + 500) / (nPage * 500) is at least 1 in
            // integer division, that is, while the number of pages fetched times 500 does not
            // exceed totalCount. Example: totalCount 1200 fetches pages 1, 2 and 3, then stops
            // when nPage is 4, because 1700 / 2000 is 0.
            do
            {
                // nPage++ puts the current page number into the URL and leaves nPage pointing at
                // the next page, which the loop condition relies on.
                string strPageUrl = string.Format("http://" + Define.sServerPHP + "/Shop/jsonShopCustomerList.php?sp_code={0}&page={1}", MainManager.Instance.SpCode, nPage++);

                try
                {
                    HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(strPageUrl);
                    Request.Method = "GET";
                    Request.Credentials = CredentialCache.DefaultCredentials;
                    System.Net.WebResponse Response = Request.GetResponse();

                    Stream ReceiveStream = Response.GetResponseStream();
                    Console.WriteLine(((HttpWebResponse)Response).StatusDescription);
                    Stream receiveStream = Response.GetResponseStream();
                    StreamReader readStream = new StreamReader(receiveStream);

                    string strResult = readStream.ReadToEnd();

                    readStream.Close();

                    Response.Close();
                    JsonTextParser parser = new JsonTextParser();
                    JsonObject obj = parser.Parse("[" + strResult + "]");

                    JsonUtility.GenerateIndentedJsonText = false;

                    JsonArrayCollection collection = (JsonArrayCollection)obj;

                    if (collection.Count > 0)
                    {
                        // The list is created only when a reply arrives, so it is still null after
                        // this method if it started null and every request failed.
                        if (MainManager.Instance.CustomerList == null)
                            MainManager.Instance.CustomerList = new ArrayList();

                        JsonObjectCollection c = (JsonObjectCollection)collection[0];
                        // totalCount is read before status is checked, so a reply whose status is
                        // not "1" still decides how many pages are fetched.
                        nTotalCount = atoi((string)c["totalCount"].GetValue());

                        if (c["status"].GetValue().Equals("1"))
                        {
                            JsonArrayCollection jArrayOrder = (JsonArrayCollection)c["data"];

                            for (int i = 0; i < jArrayOrder.Count; i++)
                            {
                                JsonObjectCollection rCollection = (JsonObjectCollection)(jArrayOrder[i]);
                                SolraVik.SCustomer customer = new SolraVik.SCustomer();

                                customer.m_strUid = (string)rCollection["uid"].GetValue();

                                customer.m_strKeyLocalUid = nLocalUid.ToString();
                                nLocalUid++;
                                // The key mirrors the local number; the server uid is kept
                                // separately in m_strUid.
                                customer.m_strKey = customer.m_strKeyLocalUid;
                                customer.m_strTel = (string)rCollection["tel"].GetValue();
                                customer.m_strPhone = (string)rCollection["phone"].GetValue();
                                customer.m_strAddrBuildingRoad = (string)rCollection["addr1"].GetValue();
                                customer.m_strAddrExtra = (string)rCollection["addr2"].GetValue();

                                customer.m_strOrderCount = (string)rCollection["order_count"].GetValue();
                                customer.m_strPoint = (string)rCollection["pt"].GetValue();
                                customer.m_strOrderStartDate = (string)rCollection["start_date"].GetValue();
                                customer.m_strOrderEndDate = (string)rCollection["last_date"].GetValue();
                                customer.m_strLat = (string)rCollection["lat"].GetValue();
                                customer.m_strLng = (string)rCollection["lng"].GetValue();

                                // Fields the server does not send are set to fixed values, so none
                                // of them is left null.
                                customer.m_strOrderMin = "0";
                                customer.m_strCardNo = "";
                                customer.m_strZipCode = "";
                                customer.m_strCMemo = "";
                                customer.m_strCName = "";
                                customer.m_strSimpleAddr = "";
                                customer.m_strGubun = "";
                                customer.m_strMonYesNo = "0";
                                customer.m_strEmail = "";
                                customer.m_strGu = "";
                                customer.SIDO = "";
                                customer.m_strSangHo = "";

                                MainManager.Instance.CustomerList.Add(customer);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failed page is not retried. nPage has already advanced, and the last known
                    // total decides whether to continue.
                    Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
                }
            }
            while ((nTotalCount + 500) / (nPage * 500) > 0);

            // Runs even after failed pages, so FrmMain and its FrmMainOrder must exist whenever
            // this method is called with a shop code.
            MainManager.Instance.FrmMain.FrmMainOrder.setLoadingText("고객정보 불러오기 완료");
        }

        /// <summary>
        /// Prints str to the console with a time prefix. A null str becomes empty, so the prefix
        /// still prints. "hh" is the 12-hour clock, so 13:05:07.250 prints as 01:05:07.250.
        /// </summary>
        public static void Output(string str)
        {
            if (str == null)
                str = "";

            Console.WriteLine(DateTime.Now.ToString("hh:mm:ss.fff") + ": " + str);
        }

        /// <summary>
        /// Replaces MainManager.Instance.ProductList with the shop's products from
        /// jsonShopProductList2.php, then shows the product count in the loading text. The list is
        /// cleared only after a reply with status "1" arrives, so a failed request keeps the
        /// previous products and the count reflects them. An exception partway through leaves a
        /// partly rebuilt list.
        /// </summary>
        public static void jsonShopProductList()
        {
            string strPageUrl = string.Format("http://" + Define.sServerPHP + "/Shop/jsonShopProductList2.php?sp_code={0}", MainManager.Instance.SpCode);

            try
            {
                HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(strPageUrl);
                Request.Method = "GET";
                Request.Credentials = CredentialCache.DefaultCredentials;
                System.Net.WebResponse Response = Request.GetResponse();

                Stream ReceiveStream = Response.GetResponseStream();
                Console.WriteLine(((HttpWebResponse)Response).StatusDescription);
                Stream receiveStream = Response.GetResponseStream();
                StreamReader readStream = new StreamReader(receiveStream);

                string strResult = readStream.ReadToEnd();

                readStream.Close();

                Response.Close();
                JsonTextParser parser = new JsonTextParser();
                JsonObject obj = parser.Parse("[" + strResult + "]");

                JsonUtility.GenerateIndentedJsonText = false;

                JsonArrayCollection collection = (JsonArrayCollection)obj;

                if (collection.Count > 0)
                {
                    JsonObjectCollection c = (JsonObjectCollection)collection[0];

                    if (c["status"].GetValue().Equals("1"))
                    {
                        JsonArrayCollection jArrayOrder = (JsonArrayCollection)c["data"];

                        MainManager.Instance.ProductList.Clear();

                        for (int i = 0; i < jArrayOrder.Count; i++)
                        {
                            JsonObjectCollection rCollection = (JsonObjectCollection)(jArrayOrder[i]);
                            SolraVik.SProduct product = new SolraVik.SProduct();

                            // m_strKey holds menu_uid only long enough to parse it into
                            // m_iMenuUid; the next line overwrites it with the product's own uid.
                            product.m_strKey = (string)rCollection["menu_uid"].GetValue();
                            product.m_iMenuUid = atoi(product.m_strKey);
                            product.m_strKey = (string)rCollection["uid"].GetValue();
                            product.m_strLocalUid = (string)rCollection["local_uid"].GetValue();
                            product.m_strGubun = (string)rCollection["gubun"].GetValue();
                            // The menu type is set to the same gubun value.
                            product.m_strTypeMenu = product.m_strGubun;
                            product.m_strPName = (string)rCollection["c_name"].GetValue();
                            string tmp = (string)rCollection["c_price"].GetValue();
                            // Price and points go through atoi and back to text, so they are
                            // stored as plain integer strings.
                            int nPrice = atoi(tmp);
                            product.m_strPrice = nPrice.ToString();
                            tmp = (string)rCollection["pt"].GetValue();
                            nPrice = atoi(tmp);
                            product.m_strPoint = nPrice.ToString();
                            // type_sale is narrowed to a byte, so only values from 0 to 255 fit.
                            product.m_byTypeSale = (byte)atoi((string)rCollection["type_sale"].GetValue());
                            product.m_strLevelPoint = (string)rCollection["level_point"].GetValue();
                            product.m_strReadyTime = (string)rCollection["ready_time"].GetValue();
                            product.m_strReadyTimeCount = (string)rCollection["ready_time_count"].GetValue();
                            product.m_strOrderNum = (string)rCollection["order_num"].GetValue();
                            product.m_strPathImage = (string)rCollection["path_image"].GetValue();
                            product.m_strMenuName = (string)rCollection["menu_name"].GetValue();
                            product.m_strColorR = (string)rCollection["color_r"].GetValue();
                            product.m_strColorG = (string)rCollection["color_g"].GetValue();
                            product.m_strColorB = (string)rCollection["color_b"].GetValue();

                            MainManager.Instance.ProductList.Add(product);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
            }

            // Runs after success and failure alike and reads ProductList.Count, so ProductList
            // must not be null here.
            MainManager.Instance.FrmMain.FrmMainOrder.setLoadingText("메뉴 불러오기 완료 " + MainManager.Instance.ProductList.Count);
        }

        /// <summary>
        /// Rebuilds MainManager.Instance.MenuClassList from jsonShopMenuClass2.php, with one SMenu
        /// per row. Like the product loader, it clears the list only once a reply with status "1"
        /// is in hand, so a failure keeps the old classes. It sets no loading text.
        /// </summary>
        public static void jsonShopMenuClass()
        {
            string strPageUrl = string.Format("http://" + Define.sServerPHP + "/Shop/jsonShopMenuClass2.php?sp_code={0}", MainManager.Instance.SpCode);

            try
            {
                HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(strPageUrl);
                Request.Method = "GET";
                Request.Credentials = CredentialCache.DefaultCredentials;
                System.Net.WebResponse Response = Request.GetResponse();

                Stream ReceiveStream = Response.GetResponseStream();
                Console.WriteLine(((HttpWebResponse)Response).StatusDescription);
                Stream receiveStream = Response.GetResponseStream();
                StreamReader readStream = new StreamReader(receiveStream);

                string strResult = readStream.ReadToEnd();

                readStream.Close();

                Response.Close();
                JsonTextParser parser = new JsonTextParser();
                JsonObject obj = parser.Parse("[" + strResult + "]");

                JsonUtility.GenerateIndentedJsonText = false;

                JsonArrayCollection collection = (JsonArrayCollection)obj;

                if (collection.Count > 0)
                {
                    JsonObjectCollection c = (JsonObjectCollection)collection[0];

                    if (c["status"].GetValue().Equals("1"))
                    {
                        JsonArrayCollection jArrayOrder = (JsonArrayCollection)c["data"];

                        MainManager.Instance.MenuClassList.Clear();

                        for (int i = 0; i < jArrayOrder.Count; i++)
                        {
                            JsonObjectCollection rCollection = (JsonObjectCollection)(jArrayOrder[i]);
                            SMenu menu = new SMenu();

                            menu.m_strKey = (string)rCollection["uid"].GetValue();
                            menu.m_strMenuName = (string)rCollection["menu_name"].GetValue();
                            menu.m_strOrderNum = (string)rCollection["order_num"].GetValue();
                            menu.m_strMenuMemo = (string)rCollection["menu_memo"].GetValue();
                            menu.m_strColorR = (string)rCollection["color_r"].GetValue();
                            menu.m_strColorG = (string)rCollection["color_g"].GetValue();
                            menu.m_strColorB = (string)rCollection["color_b"].GetValue();

                            MainManager.Instance.MenuClassList.Add(menu);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
                return;
            }
        }

        /// <summary>
        /// 할증 있으면 해당 할증값을 리턴(0) 은 할증 아님
        /// -1 지역아님 -2 돈 다 채워짐 -3 주문수량 다 채워짐
        /// </summary>
        /// <param name="nPrice"></param>
        /// <param name="nCost"></param>
        /// <param name="strAddr"></param>
        /// <returns></returns>
        public static int jsonAgencyIsExtra(int nPrice, int nCost, string strAddr, string strOrderUid)
        {
            // Stays 0 unless a reply arrives with a code field, so a failed request or an empty
            // reply returns 0.
            int nHwazeung = 0;
            string strAddrConv = strAddr;

            // strAddr must not be null, because its Length is read before the try block and a null
            // address would throw to the caller. Addresses longer than 50 characters are cut to
            // their first 50 before URL encoding.
            if (strAddrConv.Length > 50)
            {
                strAddrConv = strAddrConv.Substring(0, 50);
            }

            string strPageUrl = string.Format("http://" + Define.sServerPHP + "/Shop/jsonAgencyIsExtra.php?sp_code={0}&price={1}&cost={2}&o_addr={3}&order_uid={4}", MainManager.Instance.SpCode, nPrice, nCost, WebUtility.UrlEncode(strAddrConv), WebUtility.UrlEncode(strOrderUid));

            //  이 페이지를 가져오기위한 HttpWebRequest생성
            try
            {
                HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(strPageUrl);
                Request.Method = "GET";
                Request.Credentials = CredentialCache.DefaultCredentials;
                System.Net.WebResponse Response = Request.GetResponse();

                Stream ReceiveStream = Response.GetResponseStream();
                Console.WriteLine(((HttpWebResponse)Response).StatusDescription);
                Stream receiveStream = Response.GetResponseStream();
                StreamReader readStream = new StreamReader(receiveStream);

                string strResult = readStream.ReadToEnd();

                readStream.Close();

                Response.Close();
                JsonTextParser parser = new JsonTextParser();
                JsonObject obj = parser.Parse("[" + strResult + "]");

                JsonUtility.GenerateIndentedJsonText = false;

                JsonArrayCollection collection = (JsonArrayCollection)obj;

                if (collection.Count > 0)
                {
                    JsonObjectCollection c = (JsonObjectCollection)collection[0];

                    // Only the code field of the reply is used; price, cost and address travel to
                    // the server in the query alone.
                    nHwazeung = atoi((string)c["code"].GetValue());
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
                return nHwazeung;
            }
            return nHwazeung;
        }

        /// <summary>
        /// Returns the VAT share inside a VAT-inclusive amount: one eleventh, plus 0.55, truncated.
        /// Example: 11000 gives 1000.55, so 1000; 10999 gives 999.909 + 0.55, also 1000. A fraction
        /// of 0.45 or more therefore rounds up.
        /// </summary>
        public static int GetVat(int iCost)
        {
            return (int)(0.55 + ((double)iCost / 11.0));
        }

        /// <summary>
        /// Returns the VAT to add on top of a net amount: 110 percent plus 0.55, truncated, minus
        /// the amount itself. Example: 10000 gives 11000.55, so 11000 - 10000 = 1000; 1234 gives
        /// 1357.4 + 0.55, so 1357 - 1234 = 123.
        /// </summary>
        public static int GetVatInclude(int iCost)
        {
            return (int)(0.55 + ((double)iCost * 1.1)) - iCost;
        }

        /// <summary>
        /// Cost plus extra, with 10% VAT added when the shop pays VAT that is not already included.
        /// </summary>
        public static int GetVatWith(int iCost, int iExtra)
        {
            int iTotal = iCost + iExtra;
            // VAT is added only when the rate is 1 and SpIsVatInclude is not 1; in every other
            // setting the sum is returned as it is. Example: cost 10000 and extra 2000 give 12000,
            // then 12000 + 1200 = 13200.
            if (MainManager.Instance.SpVatRate == 1 && MainManager.Instance.SpIsVatInclude != 1)
            {
                iTotal += GetVatInclude(iTotal);
            }
            return iTotal;
        }

        /// <summary>
        /// Asks jsonAgencyExtraCost.php for this order's delivery cost and returns only the part
        /// above nCost, never negative. Example: a server cost of 4500 with nCost 3000 returns
        /// 1500, and a server cost of 2500 returns 0. Failures return 0. As in jsonAgencyIsExtra,
        /// strAddr must not be null and is cut to 50 characters.
        /// </summary>
        public static int jsonAgencyExtraCost(int nPrice, int nCost, string strAddr, string strOrderUid)
        {
            int nHwazeung = 0;
            string strAddrConv = strAddr;

            if (strAddrConv.Length > 50)
            {
                strAddrConv = strAddrConv.Substring(0, 50);
            }

            string strPageUrl = string.Format("http://" + Define.sServerPHP + "/Shop/jsonAgencyExtraCost.php?sp_code={0}&price={1}&cost={2}&o_addr={3}&order_uid={4}", MainManager.Instance.SpCode, nPrice, nCost, WebUtility.UrlEncode(strAddrConv), WebUtility.UrlEncode(strOrderUid));

            //  이 페이지를 가져오기위한 HttpWebRequest생성
            try
            {
                HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(strPageUrl);
                Request.Method = "GET";
                Request.Credentials = CredentialCache.DefaultCredentials;
                System.Net.WebResponse Response = Request.GetResponse();

                Stream ReceiveStream = Response.GetResponseStream();
                Console.WriteLine(((HttpWebResponse)Response).StatusDescription);
                Stream receiveStream = Response.GetResponseStream();
                StreamReader readStream = new StreamReader(receiveStream);

                string strResult = readStream.ReadToEnd();

                readStream.Close();

                Response.Close();
                JsonTextParser parser = new JsonTextParser();
                JsonObject obj = parser.Parse("[" + strResult + "]");

                JsonUtility.GenerateIndentedJsonText = false;

                JsonArrayCollection collection = (JsonArrayCollection)obj;

                if (collection.Count > 0)
                {
                    JsonObjectCollection c = (JsonObjectCollection)collection[0];

                    nHwazeung = atoi((string)c["cost"].GetValue());

                    nHwazeung -= nCost;		// 사장님이 받는 기본 금액은 빼고 할증료만 표시
                    // Clamping stops a server cost below nCost from showing up as a negative
                    // surcharge.
                    if (nHwazeung < 0)
                    {
                        nHwazeung = 0;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
                return nHwazeung;
            }
            return nHwazeung;
        }

        /// <summary>
        /// Sends local_uid to jsonShopHallTableMirror.php and returns true when the reply's result
        /// field, read through atoi, is 0 or more. Because result starts at "-1", a failed request
        /// or an empty reply returns false. The loading text is set in every case, before the
        /// result is checked.
        /// </summary>
        public static bool jsonShopHallTableMirror(int local_uid)
        {
            string result = "-1";
            string strPageUrl = string.Format("http://" + Define.sServerPHP + "/Shop/jsonShopHallTableMirror.php?sp_code={0}&local_uid={1}",
                MainManager.Instance.SpCode, local_uid);

            try
            {
                HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(strPageUrl);
                Request.Method = "GET";
                Request.Credentials = CredentialCache.DefaultCredentials;
                System.Net.WebResponse Response = Request.GetResponse();

                Stream ReceiveStream = Response.GetResponseStream();
                Console.WriteLine(((HttpWebResponse)Response).StatusDescription);
                Stream receiveStream = Response.GetResponseStream();
                StreamReader readStream = new StreamReader(receiveStream);

                string strResult = readStream.ReadToEnd();

                readStream.Close();

                Response.Close();
                JsonTextParser parser = new JsonTextParser();
                JsonObject obj = parser.Parse("[" + strResult + "]");

                JsonUtility.GenerateIndentedJsonText = false;

                JsonArrayCollection collection = (JsonArrayCollection)obj;

                if (collection.Count > 0)
                {
                    JsonObjectCollection c = (JsonObjectCollection)collection[0];

                    result = (string)c["result"].GetValue();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
            }

            MainManager.Instance.FrmMain.FrmMainOrder.setLoadingText("대메뉴 불러오기 완료");
            if (atoi(result) <= -1)
                return false;

            return true;
        }

        //jsonShopOrderPaper.php?sp_code=%s&local_uid=%d&order_paper=%s
        public static bool jsonShopOrderPaper(int local_uid, string strPaper)
        {
            // Starting at "-1" makes a failed request, or a reply without a result, return false.
            // strPaper is URL encoded into order_paper, while the shop code and local_uid go into
            // the query as they are. As with jsonShopHallTableMirror, it returns true only for a
            // result of 0 or more and sets the loading text regardless.
            string result = "-1";
            string strPageUrl = string.Format("http://" + Define.sServerPHP + "/Shop/jsonShopOrderPaper.php?sp_code={0}&local_uid={1}&order_paper={2}",
                MainManager.Instance.SpCode, local_uid, WebUtility.UrlEncode(strPaper));

            try
            {
                HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(strPageUrl);
                Request.Method = "GET";
                Request.Credentials = CredentialCache.DefaultCredentials;
                System.Net.WebResponse Response = Request.GetResponse();

                Stream ReceiveStream = Response.GetResponseStream();
                Console.WriteLine(((HttpWebResponse)Response).StatusDescription);
                Stream receiveStream = Response.GetResponseStream();
                StreamReader readStream = new StreamReader(receiveStream);

                string strResult = readStream.ReadToEnd();

                readStream.Close();

                Response.Close();
                JsonTextParser parser = new JsonTextParser();
                JsonObject obj = parser.Parse("[" + strResult + "]");

                JsonUtility.GenerateIndentedJsonText = false;

                JsonArrayCollection collection = (JsonArrayCollection)obj;

                if (collection.Count > 0)
                {
                    JsonObjectCollection c = (JsonObjectCollection)collection[0];

                    result = (string)c["result"].GetValue();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString() + "\n재시도하세요.\n");
            }

            MainManager.Instance.FrmMain.FrmMainOrder.setLoadingText("대메뉴 불러오기 완료");
            if (atoi(result) <= -1)
                return false;

            return true;
        }
    }
}
