using System;
using System.Collections.Generic;

namespace SelsaTo
{
    // 배송 대행지 리스트 항목 정보
    public class SAgencyAddrLatLng
    {
        /// <summary>
        /// Coordinates are kept as strings, so callers must parse them before any distance or
        /// centre arithmetic.
        /// </summary>
        public string m_strAddrMemo;
        public string m_strLat;
        public string m_strLng;
    }

    // 가게별 비용 정보 (List Type, 동)
    public class SShopCostList
    {
        public string   m_strDong;                                            // 하단 법정동
        public int      m_iCost;                                                // 금액
    }

    // 가게별 비용 정보 (List Type , 지역)
    public class SShopCostList2
    {
        public string m_strDetail;                                          // 지역명
        public int m_iCost;                                                     // 금액
    }

    // 배송대행 비용 정보
    public class SAgencyCostList
    {
        /// <summary>
        /// Distance band for one fee row; nothing here checks that m_iDist1 is not greater than
        /// m_iDist2 or that bands do not overlap.
        /// </summary>
        public int m_iDist1;
        public int m_iDist2;
        public int m_iCost;
    }

    // 지역별 배송비 마스터 정보
    public class SAreaCostMaster
    {
        /// <summary>
        /// Cost is held as a string and must be parsed before it is compared with the integer costs
        /// of the other fee lists.
        /// </summary>
        public string m_strAreaSeq;
        public string m_strCost;
        public string m_strAreaName;
        public string m_strGubun;
    }

    // 지역별 배송비 상세 정보
    public class SAreaCostDetail
    {
        public string m_strAreaSeq;
        public string m_strCost;
        public string m_strAreaName;
        public string m_strLatLng;
    }

    // 가게 포인트 정보
    public class SShopPointLog
    {
        public string m_strDate;
        public string m_strMsg;
        /// <summary>
        /// Point balance before the change; m_iPoint is the change and m_iEndPoint the balance
        /// after it, and no relation between them is enforced here.
        /// </summary>
        public int m_iNowPoint;
        public int m_iPoint;
        public int m_iEndPoint;
    }

    /// <summary>
    /// Bounding box in degrees; no ordering between Left and Right or Top and Bottom is enforced,
    /// and the centre is the same either way.
    /// </summary>
    public class RectDouble
    {
        public double Left;
        public double Right;
        public double Top;
        public double Bottom;

        public double GetCenterLat()
        {
            // Top and Bottom are treated as latitudes, so the centre is their plain average; e.g.
            // Top 37.6 and Bottom 37.4 give 37.5. A box crossing the antimeridian is not handled.
            return (Top + Bottom) / 2.0;
        }

        public double GetCenterLng()
        {
            // Left and Right are treated as longitudes; e.g. Left 126.9 and Right 127.1 give
            // 127.0.
            return (Left + Right) / 2.0;
        }
    };

    /// <summary>
    /// 가게 사장님과 대표님의 송금내역
    /// </summary>
    public class SVirtualLog
    {
        /// <summary>
        /// 거래 주체 클래스
        /// 1 : Office
        /// 2 : Agency
        /// 3 : Shop
        /// </summary>
        public byte from_class;

        /// <summary>
        /// 거래 주체 아이디( OfficeID, AgencyCode or ShopCode )
        /// </summary>
        public string from_id;

        /// <summary>
        /// 머니 타입
        /// 1 : Recharge
        /// 2 : JalririxPay
        /// 9 : System
        /// </summary>
        public byte virtual_type;

        /// <summary>
        /// 입금자
        /// </summary>
        public string shop_code;

        /// <summary>
        /// 거래 상대방 클래스
        /// 1 : Office
        /// 2 : Agency
        /// 3 : Shop
        /// </summary>
        public byte to_class;

        /// <summary>
        /// 거래 상대방 아이디 ( OfficeID, AgencyCode or ShopCode )
        /// </summary>
        public string to_id;

        /// <summary>
        /// 금액
        /// </summary>
        public int amount;

        /// <summary>
        /// 입금자
        /// </summary>
        public string enter_id;

        /// <summary>
        /// 송금 성공 여부
        /// 0 : Enter Success
        /// 1 : Deposit_Insufficiency Fail
        /// 2 : Certificate Fail
        /// 3 : SQL Fail
        /// </summary>
        public uint ret_code;
        /// <summary>
        /// Free text with no default, so it is null unless assigned.
        /// </summary>
        public string memo;
    } 

    /// <summary>
    /// 배송지 정보
    /// </summary>
    public class SAddrNew
    {
        /// <summary>
        /// 가게 배송지 일련 번호
        /// </summary>
        public string m_strKey = "";

        /// <summary>
        /// 배송지 그룹명
        /// </summary>
        public string m_strGroupName = "";

        /// <summary>
        /// 주소 축약본
        /// </summary>
        public string m_strSimpleAddr = "";

        /// <summary>
        /// 상세 배송지 주소
        /// </summary>
        public string m_strDetailAddr = "";

        /// <summary>
        /// 배송지 우편번호
        /// </summary>
        public string m_strZipCode = "";

        /// <summary>
        /// 메모
        /// </summary>
        public string m_strCos = "";

        /// <summary>
        /// 배달대행 반영요율
        /// </summary>
        public string m_strOrderMin = "";

        /// <summary>
        /// 배송지 시도 (서울특별시)
        /// </summary>
        public string m_strSido = "";

        /// <summary>
        /// 배송지 구군(강남구)
        /// </summary>
        public string m_strDong = "";

        /// <summary>
        /// 배송지 좌표 Latitude
        /// </summary>
        public string m_strLat = "0";

        /// <summary>
        /// 배송지 좌표 Longitude
        /// </summary>
        public string m_strLng = "0";

        /// <summary>
        /// 배송지 NickName
        /// </summary>
        public string m_strNickAddr = "";

        /// <summary>
        /// 배송지 그룹ID
        /// </summary>
        public string m_strGroupID = "";

        /// <summary>
        /// 상세 도로명 주소
        /// </summary>
        public string m_strRoadAddr = "";

        /// <summary>
        /// 건물명
        /// </summary>
        public string m_strBuildingAddr = "";
    } // end of class SAddrNew

    /// <summary>
    /// Holds a coordinate as double, unlike the string coordinates kept in the address records.
    /// </summary>
    public class Loc { 
        private double lat, lng;

        public double Lg { get { return lng; } set {lng = value;} }
        public double Lt { get { return lat; } set { lat = value; } }

        /// <summary>
        /// The constructor takes latitude first, while the property order here is Lg then Lt, so
        /// callers must not swap the arguments.
        /// </summary>
        public Loc(double lat, double lng) {
            this.lat = lat;
            this.lng = lng;
        }
    }
}
