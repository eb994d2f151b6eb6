/*
 * Builds the order-list column settings from an INI file and falls back to built-in defaults.
 * Three parallel arrays hold the default name, width and show flag for each of the 22 columns,
 * indexed by column number. Both Select methods read INI sections "0" through "21" with the keys
 * name, width and is_show. They replace any width below 1 with "5" and return an ArrayList of
 * SOrderViewSetting in column order.
 */
using System.Collections;

namespace SolraVik
{
    /// <summary>	주문리스트 화면설정 테이블
    /// 
    /// </summary>

    public class OrderViewSettingTbl
    {
        /// <summary>
        /// This must not exceed the lengths of COLUMNS, WIDTHS and SHOWS, because
        /// SelectCustomerViewList indexes all three from 0 up to colMax - 1.
        /// </summary>
        public const int colMax = 22;

        string[] COLUMNS = new string[] {	"주문번호",  "고객주소",   "접수",    "배차",     "상태",   
                                            "기사",     "기사전화",    "고객전화",    "수수료",
											"고객부담배달수수료",
											"할증수수료",      
											"상태값",   "기록시간", "요청시간", "경과시간", "결제방법",
                                            "입금",	"주문금액",	"결제금액",	"카드종류","승인번호","종료"};
        /// <summary>
        /// Default widths are stored as text. The "0" entries at indices 11 and 12 come back as "5"
        /// once read, since widths below 1 are replaced.
        /// </summary>
        string[] WIDTHS = new string[] {	"64",      "200",   "50",   "50",   "50",
                                            "54",	"80",	"80",	"60",   "60",
                                            "30",
                                            "0", "0", "81",   "84",   "60",   "60",
                                            "60",  "60",    "88",   "50",   "60" };

        /// <summary>
        /// Default is_show values, one per column. Indices 9, 11 and 12 default to "0" and all
        /// others default to "5".
        /// </summary>
        string[] SHOWS = new string[] {	"5",       "5",     "5",    "5",    "5",    
                                            "5",     "5",	"5",    "5",     "0", 
                                            "5",
											"0",   "0", "5",    "5",   "5",   "5", 
                                            "5",   "5",    "5",    "5",   "5"  };

        public bool Delete(SDB tbl)
        {
            return false;
        }



        /// <summary>
        /// 내리스트 셋팅 가져오기
        /// </summary>
        /// <param name="strIniFile">설정 파일</param>
        /// <returns>데이터</returns>
        public ArrayList SelectCustomerViewList(string strIniFile)
        {
            SelsaTo.INIFile iniFile = new SelsaTo.INIFile(strIniFile);

            ArrayList arrayList = new ArrayList();

            for (int i = 0; i < SolraVik.OrderViewSettingTbl.colMax; i++)
            {
                SOrderViewSetting sCustomerViewSetting = new SOrderViewSetting();
                // The column index serves as the INI section name, as the key and as the column
                // number.
                sCustomerViewSetting.m_strKey = i.ToString();
                sCustomerViewSetting.m_strColName = iniFile.IniReadValue(sCustomerViewSetting.m_strKey, "name", COLUMNS[i]);
                sCustomerViewSetting.m_strWidth = iniFile.IniReadValue(sCustomerViewSetting.m_strKey, "width", WIDTHS[i]);
                sCustomerViewSetting.m_strColNum = sCustomerViewSetting.m_strKey;
                // The check runs after the INI read, so a width of 0 or less stored in the file is
                // also replaced with "5". A missing width falls back to the WIDTHS default and is
                // then checked the same way.
                if (SelsaTo.Define.atoi(sCustomerViewSetting.m_strWidth) < 1)
                    sCustomerViewSetting.m_strWidth = "5";

                sCustomerViewSetting.m_strIsShow = iniFile.IniReadValue(sCustomerViewSetting.m_strKey, "is_show", SHOWS[i]);
                arrayList.Add(sCustomerViewSetting);
            }


            return arrayList;
        }

        /// <summary>
        /// Gives the same result as SelectCustomerViewList, but the loop count follows the length
        /// of COLUMNS rather than colMax. WIDTHS and SHOWS are still indexed by col, so each must
        /// be at least as long as COLUMNS.
        /// </summary>
        public ArrayList SelectOrderViewListRead(string strIniFile)
        {
            SelsaTo.INIFile iniFile = new SelsaTo.INIFile(strIniFile);

            ArrayList arrayList = new ArrayList();
            int col = 0;
            foreach (string strCol in COLUMNS)
            {
                SOrderViewSetting sCustomerViewSetting = new SOrderViewSetting();
                sCustomerViewSetting.m_strKey = col.ToString();
                sCustomerViewSetting.m_strColName = iniFile.IniReadValue(sCustomerViewSetting.m_strKey, "name", strCol);
                sCustomerViewSetting.m_strWidth = iniFile.IniReadValue(sCustomerViewSetting.m_strKey, "width", WIDTHS[col]);
                sCustomerViewSetting.m_strColNum = sCustomerViewSetting.m_strKey;
                if (SelsaTo.Define.atoi(sCustomerViewSetting.m_strWidth) < 1)
                    sCustomerViewSetting.m_strWidth = "5";

                sCustomerViewSetting.m_strIsShow = iniFile.IniReadValue(sCustomerViewSetting.m_strKey, "is_show", SHOWS[col]);
                arrayList.Add(sCustomerViewSetting);

                col++;
            }

            return arrayList;

        }

    }
}
