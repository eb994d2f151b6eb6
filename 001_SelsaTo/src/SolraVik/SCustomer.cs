/*
 * Plain data holders for a customer row and a customer anniversary, with every value kept as a
 * string.
 */
namespace SolraVik
{
    /// <summary>
    /// 고객 정보
    /// </summary>
    public class SCustomer : SDB
    {
        /// <summary>
        /// Every field starts as an empty string, so an unset value compares equal to "" rather
        /// than being null.
        /// </summary>
        public string SIDO = "";
        public string m_strGu = "";
        public string m_strTel = "";
        public string m_strPhone = "";
        public string m_strCardNo = "";
        public string m_strAddrBuildingRoad = "";
        public string m_strAddrExtra = "";
        public string m_strSimpleAddr = "";
        public string m_strZipCode = "";
        public string m_strCMemo = "";
        public string m_strCName = "";
        public string m_strOrderMin = "";
        public string m_strGubun = "";
        public string m_strMonYesNo = "";
        public string m_strEmail = "";
        public string m_strOrderTotalMoney = "";
        public string m_strOrderCount = "";
        public string m_strPoint = "";
        public string m_strLat = "";
        public string m_strLng = "";
        public string m_strUid = "";
        public string m_strKeyLocalUid = "";
        public string m_strOrderStartDate = "";
        public string m_strOrderEndDate = "";
        public string m_strSangHo = "";
    }

    /// <summary>
    /// 고객 기념일
    /// </summary>
    public class SCustomerEvent
    {
        /// <summary>
        /// Dates and types here are plain strings and are not parsed or checked by this class.
        /// </summary>
        public string m_strCustomerUid = "";
        public string m_strEventType = "";
        public string m_strDateType = "";
        public string m_strEventDate = "";
    }
}
