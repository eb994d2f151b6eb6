/*
 * Plain data holders for coordinates and address text; SLatLng and SLatLngAddr fields start at 0
 * or "", so unassigned ones read as that, not null.
 */
using System;
// 위도, 경도
namespace SelsaTo
{
    public class SLatLng
    {
        public Double m_dLat = 0;
        public Double m_dLng = 0;
    }

    public class SLatLngAddr
    {
        public Double m_dLat = 0;
        public Double m_dLng = 0;
        public string m_strAddr = "";
        public string m_strAddrRest = "";

        public string m_strAddrBuilding = "";
        public string m_strAddrRoad = "";
    }

    public class AddrData
    {
        /// <summary>
        /// These three fields have no initializer, so they stay null until assigned.
        /// </summary>
        public string jibunAddr;
        public string roadNameAddr;
        public string detailAddr;
    }
}
