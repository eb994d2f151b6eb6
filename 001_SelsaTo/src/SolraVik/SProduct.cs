/*
 * Plain data holder for one menu product. Most values, the price included, are kept as strings.
 */
namespace SolraVik
{
    /// <summary>
    /// 메뉴 상품
    /// </summary>
    public class SProduct : SDB
    {
        /// <summary>
        /// These three value fields start at 0, while every string field starts as an empty string.
        /// </summary>
        public byte m_byTypeSale;
        public int m_iMenuUid;
        public int m_iTreeDepth;
        public string m_strLocalUid = "";
        public string m_strGubun = "";
        public string m_strTypeMenu = "";
        public string m_strPName = "";
        public string m_strPrice = "";
        public string m_strPoint = "";
        public string m_strLevelPoint = "";
        public string m_strReadyTime = "";
        public string m_strReadyTimeCount = "";
        public string m_strOrderNum = "";
        public string m_strBowl = "";
        public string m_strPathImage = "";
        public string m_strMenuName = "";
        public string m_strColorR = "";
        public string m_strColorG = "";
        public string m_strColorB = "";
    }
}
