/*
 * Turns a free-text address into a list of coordinate and address records through the geocoding
 * endpoint configured in call.ini. It also downloads per-dong delivery fees into MainManager and
 * looks them up by address word, and holds small helpers for call limits, numeric order keys, pay
 * type codes, sounds and launching programs. Every address overload ends in SearchAddressDaum,
 * which returns null on no hit or on any error and puts the reason in strErrMsg. jsonShopDongCost
 * fills the shared m_addrDongCostList through jsonShopDongCostList whenever that list is empty, so
 * the two depend on the same shared list. Network and parse errors are logged through Output and
 * never rethrown.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Json;

namespace SelsaTo
{
    public partial class Util
    {
        public static bool bJsonLog = true;     // 첫 영수증만 서버 로그로 남긴다
        public static bool busy = false;
        internal static FormOrderConfirm _formOrderConfirm = null;
        internal static frmMsgBox _formCenterMsg = null;

        /// <summary>
        /// 주소 → 위도, 경도 (카카오 로컬 주소 검색 형식). 주소는 call.ini [server] geo_url.
        ///   GET {geo_url}/v2/local/search/address.json?size={n}&amp;query={UrlEncode 주소}
        ///   Authorization: KakaoAK {Define.KakaoRestKey}
        ///   답: {"documents":[{"address_name":"..","x":"경도","y":"위도",
        ///        "road_address":{"address_name":"..","building_name":".."} 또는 null}]}
        /// 결과가 없거나 실패하면 null.
        /// </summary>
        public static ArrayList AiConvertAddressToLatLngDaum(string strAddr, int nMax)
        {
            string strErrMsg = "";
            // The error text is discarded here, so a caller of this overload learns of failure
            // only through a null result.
            return SearchAddressDaum(strAddr, nMax, ref strErrMsg);
        }

        public static ArrayList ConvertAddressToLatLngDaum(string strSido, string strAddr, string strOut)
        {
            string strErrMsg = "";
            return ConvertAddressToLatLngDaum(strSido, strAddr, ref strErrMsg);
        }

        public static ArrayList ConvertAddressToLatLngDaum(string strSido, string strAddr, ref string strErrMsg)
        {
            // Sido and address are joined with one space and trimmed, so an empty sido leaves just
            // the address: "" and "역삼동 1" give "역삼동 1". This path always asks for up to 10 hits.
            return SearchAddressDaum((strSido + " " + strAddr).Trim(), 10, ref strErrMsg);
        }

        private static ArrayList SearchAddressDaum(string strAddr, int nMax, ref string strErrMsg)
        {
            try
            {
                // The base URL is read from call.ini on every call, with a loopback default on
                // port 8080 when the key is missing. The address is URL-encoded so spaces and
                // Hangul survive the query string, and nMax is sent as the page size.
                string strUrl = new INIFile("call.ini").IniReadValue("server", "geo_url", "http://127.0.0.1:8080")
                    + "/v2/local/search/address.json?size=" + nMax.ToString() + "&query=" + WebUtility.UrlEncode(strAddr);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strUrl);
                request.Headers.Add("Authorization", "KakaoAK " + Define.KakaoRestKey);

                string strResult;
                // Both using blocks close the response and its stream even when reading throws.
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    strResult = reader.ReadToEnd();
                }

                // The casts assume a top-level object holding a "documents" array. Any other shape
                // throws, and the catch turns that into a null result with the exception message.
                JsonArrayCollection documents = (JsonArrayCollection)((JsonObjectCollection)new JsonTextParser().Parse(strResult))["documents"];
                ArrayList list = new ArrayList();
                // nMax caps the result even if the server sends more documents. An nMax of zero or
                // less gives an empty list and falls to the not-found message.
                for (int i = 0; i < documents.Count && i < nMax; i++)
                {
                    JsonObjectCollection document = (JsonObjectCollection)documents[i];
                    SLatLngAddr latLngAddr = new SLatLngAddr();
                    latLngAddr.m_strAddr = (string)document["address_name"].GetValue();
                    // The reply's y text becomes latitude and its x text becomes longitude.
                    latLngAddr.m_dLat = atof((string)document["y"].GetValue());
                    latLngAddr.m_dLng = atof((string)document["x"].GetValue());
                    // The as cast gives null when road_address is JSON null or not an object, so
                    // the road and building fields keep their defaults.
                    JsonObjectCollection road = document["road_address"] as JsonObjectCollection;
                    if (road != null)
                    {
                        latLngAddr.m_strAddrRoad = (string)road["address_name"].GetValue();
                        latLngAddr.m_strAddrBuilding = (string)road["building_name"].GetValue();
                    }
                    list.Add(latLngAddr);
                }
                // An empty documents array is not an exception. It falls through to the not-found
                // message and a null result.
                if (list.Count > 0)
                    return list;

                strErrMsg = "주소를 찾을 수 없습니다: " + strAddr;
            }
            catch (Exception e)
            {
                strErrMsg = e.Message;
                Output(e.ToString());
            }
            return null;
        }

        /// <summary>
        /// 동별 배달요금 (SShopCostList) 을 받아 MainManager.m_addrDongCostList 에 두고, 동 이름
        /// 순서의 m_arrAddrList 에도 나눠 담는다.
        ///   GET /Shop/jsonShopDongCostList.php?sp_code=
        ///   답: {"status":"1","data":[{"dong":"역삼동","cost":"3000"}]}
        /// </summary>
        public static void jsonShopDongCostList(bool bShowMsg)
        {
            // The shared list is cleared in place before the request. After a failure it keeps
            // only the rows added before the error, possibly none, and an empty list makes
            // jsonShopDongCost download again on its next call.
            ArrayList list = MainManager.Instance.m_addrDongCostList;
            list.Clear();

            JsonArrayCollection array = PhpToJson("GET", "http://" + Define.sServerPHP + "/Shop/jsonShopDongCostList.php",
                "sp_code=" + MainManager.Instance.SpCode);
            try
            {
                // The reply is used as an array whose first element is the reply object. A missing
                // or malformed reply throws here and is only logged.
                JsonObjectCollection obj = (JsonObjectCollection)array[0];
                // Any status other than "1" leaves the list empty without raising an error.
                if (((string)obj["status"].GetValue()).Equals("1"))
                {
                    JsonArrayCollection data = (JsonArrayCollection)obj["data"];
                    for (int i = 0; i < data.Count; i++)
                    {
                        JsonObjectCollection item = (JsonObjectCollection)data[i];
                        SShopCostList cost = new SShopCostList();
                        cost.m_strDong = (string)item["dong"].GetValue();
                        cost.m_iCost = atoi((string)item["cost"].GetValue());
                        list.Add(cost);
                    }
                }
            }
            catch (Exception e)
            {
                Output(e.ToString());
            }

            // This runs whether or not the download succeeded. Each fee row is then added to the
            // m_arrAddrList slot whose index CompareAddr returns for its dong name.
            MainManager.Instance.InitAddrList();
            foreach (SShopCostList cost in list)
            {
                MainManager.Instance.m_arrAddrList[MainManager.Instance.CompareAddr(cost.m_strDong)].Add(cost);
            }

            // The count is shown in a message box when bShowMsg is true. Otherwise it goes to the
            // main order form's loading text, which is how jsonShopDongCost calls it.
            string strMsg = "동별 요금 리스트 다운: " + list.Count.ToString();
            if (bShowMsg)
                ShowMsgBox(strMsg);
            else
                MainManager.Instance.FrmMain.FrmMainOrder.setLoadingText(strMsg);
        }

        /// <summary>
        /// 주소의 한 단어가 동별 요금의 동과 같으면 그 요금, 아니면 nDefault.
        /// </summary>
        public static int jsonShopDongCost(string strAddr, int nDefault)
        {
            // The list is loaded on first use. If the server has no rows, every call downloads
            // again.
            if (MainManager.Instance.m_addrDongCostList.Count < 1)
                jsonShopDongCostList(false);

            // The address is split on single spaces and each dong must match a whole word. For "서울
            // 강남구 역삼동 123", the word "역삼동" matches a row for 역삼동 and returns its cost, such as
            // 3000. The first matching row in list order wins.
            string[] words = strAddr.Split(' ');
            foreach (SShopCostList cost in MainManager.Instance.m_addrDongCostList)
            {
                if (Array.IndexOf(words, cost.m_strDong) > -1)
                    return cost.m_iCost;
            }
            return nDefault;
        }

        /// <summary>
        /// 접수 콜수 제한: "L001" 1일 제한, "L002" 월간 제한, 그 밖에는 제한 없음 (실패하면 "").
        ///   GET /Shop/jsonShopCallLimit.php?sp_code=
        ///   답: {"result":"L000"}
        /// </summary>
        public static string jsonShopCallLimit()
        {
            JsonArrayCollection array = PhpToJson("GET", "http://" + Define.sServerPHP + "/Shop/jsonShopCallLimit.php",
                "sp_code=" + MainManager.Instance.SpCode);
            try
            {
                // The server's result code is returned unchanged. A missing reply, a missing key
                // or a non-string value throws and ends in "".
                return (string)((JsonObjectCollection)array[0])["result"].GetValue();
            }
            catch (Exception e)
            {
                Output(e.ToString());
            }
            return "";
        }

        /// <summary>
        /// "yyyy-MM-dd HH:mm:ss" → yyyyMMddHHmmss 숫자 (주문번호로 쓴다)
        /// </summary>
        public static long StringToDateTime(string strDate)
        {
            // Formatting to 14 digits gives a number that fits easily in a long. A time of
            // 13:05:09 makes 130509 the last six digits.
            return long.Parse(DateTimeParse(strDate).ToString("yyyyMMddHHmmss"));
        }

        /// <summary>
        /// NumClientPayTypeToString 의 반대: 현금 "1", 카드 "3", 선불 "10", 쿠폰 "5" (모르면 현금).
        /// </summary>
        public static string ClientPayTypeToNumString(string strPayType)
        {
            // Each candidate code is turned back into its display text and compared with
            // strPayType. The first match wins, and any other text, including the cash label,
            // falls through to the cash code.
            foreach (string strNum in new string[] { Define.NUM_STR_PAY_TYPE_CLIENT_CARD_3, Define.NUM_STR_PAY_TYPE_CLIENT_ADVANCE_10, Define.NUM_STR_PAY_TYPE_CLIENT_COUPON_5 })
            {
                if (Define.NumClientPayTypeToString(atoi(strNum)) == strPayType)
                    return strNum;
            }
            return Define.NUM_STR_PAY_TYPE_CLIENT_CASH_1;
        }

        /// <summary>
        /// 실행 파일 폴더의 wav 파일을 제 스레드에서 재생한다: 재생하지 못해도 (파일, 소리 장치) 알리기만 한다.
        /// </summary>
        public static void CallPlaySound(string strFile)
        {
            // The sound plays on a thread-pool worker, so PlaySync blocks that worker and not the
            // caller. A missing file or a failing sound device is only logged.
            System.Threading.ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    // The file name is resolved against the application base directory, not the
                    // current working directory.
                    new System.Media.SoundPlayer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, strFile)).PlaySync();
                }
                catch (Exception e)
                {
                    Output(e.ToString());
                }
            });
        }

        /// <summary>
        /// Returns false only when Process.Start throws, after logging it. Otherwise it returns
        /// true.
        /// </summary>
        public static bool ProcessStart(string strPath)
        {
            try
            {
                // 경로의 '\' 는 Mono 에서 '/' 로 바꿔야 띄운 프로그램이 제 폴더를 안다.
                Process.Start(strPath.Replace('\\', Path.DirectorySeparatorChar));
            }
            catch (Exception e)
            {
                Output(e.ToString());
                return false;
            }
            return true;
        }
    }
}
