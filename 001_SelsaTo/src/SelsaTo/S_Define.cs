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

    /// <summary>
    /// 주문 리스트 항목 (배달, 배달대기, 홀)
    /// </summary>
    public class SOrderList
    {
        public int m_uid;                                   // 서버 주문번호
        public int local_uid;
        public int m_nTable;
        public int m_iDist;                                 // 거리(m)
        public int m_iCostShop;
        public int m_iCostCustomer;
        public int m_iCostExtra;
        public int m_iCostVat;
        public int m_iCostCallShop;
        public int m_iExtraCode;
        public int m_iDayCount;
        public int m_iMonthCount;
        public int m_iTotalCount;
        public int m_isVat;
        public int m_vatRate;

        public byte m_byPayType;                            // 0 현금, 1 카드, 2 선불, 3 쿠폰
        public byte m_byReqTime;                            // 요청시간(분)
        public byte m_byReserve;
        public byte m_byReserveTime;
        public byte m_byteReserve;
        public byte m_bPay;
        public byte m_byteTelOrder;
        public byte m_byteVatCalc;

        public double m_dLat;
        public double m_dLng;

        public string m_strAcceptDate = "";
        public string m_strAcceptName = "";
        public string m_strAccount = "";
        public string m_strAddr1 = "";
        public string m_strAddr2 = "";
        public string m_strAddrBuilding = "";
        public string m_strAddrMemo = "";
        public string m_strAddrRoad = "";
        public string m_strAreaName = "";
        public string m_strBaeminOrderNo = "";
        public string m_strCardAuthDate = "";
        public string m_strCardAuthNum = "";
        public string m_strCodID = "";
        public string m_strCodeCoupon = "";
        public string m_strCustomerName = "";
        public string m_strCustomerTel = "";
        public string m_strDiscountAmt = "";
        public string m_strDriveId = "";
        public string m_strDriverTel = "";
        public string m_strFindAddr = "";
        public string m_strGu = "";
        public string m_strHallorDelivery = "";             // 배달, 홀, 배달대기
        public string m_strIsReady = "";
        public string m_strLocalState = "";
        public string m_strMemberUid = "";
        public string m_strNumClientPayType = "";
        public string m_strODong = "";
        public string m_strOrderKind1 = "";
        public string m_strOrderKind3 = "";
        public string m_strOrderMoney = "";
        public string m_strOrderPaper = "";
        public string m_strPayState = "";
        public string m_strPoint = "";
        public string m_strRestMoney = "";
        public string m_strSale = "";
        public string m_strServerAcceptDate = "";
        public string m_strServerState = "";
        public string m_strShopMemo = "";
        public string m_strTableNo = "";
        public string m_strTimeArrived = "";
        public string m_strTimeCanceled = "";
        public string m_strTimeCompleted = "";
        public string m_strTimePickup = "";
        public string m_strTimeReserve = "";
        public string m_strTotalSale = "";
    }

    /// <summary>
    /// 홀 주문서 (서버와 주고받는 주문서)
    /// </summary>
    public class SOrderPaper
    {
        public byte m_bPay;
        public byte m_byReqTime;
        public byte m_byReserve;
        public byte m_byReserveTime;
        public byte m_start_state;

        public int m_iCostShop;
        public int m_iLocalUid;
        public int m_iPayType;
        public int m_iPoint;
        public int m_iPrice;
        public int m_iState;
        public int m_iUid;
        public int m_nOrderDay;
        public int m_nReserveMan;
        public int m_nTable;

        public string m_strKey = "";
        public string m_strAcceptDate = "";
        public string m_strAcceptName = "";
        public string m_strAddrMemo = "";
        public string m_strCustomerName = "";
        public string m_strCustomerTel = "";
        public string m_strCustomerUid = "";
        public string m_strDriveId = "";
        public string m_strHallorDelivery = "";
        public string m_strLocalState = "";
        public string m_strMemberUid = "";
        public string m_strOrderKind1 = "";
        public string m_strOrderKind3 = "";
        public string m_strOrderPaper = "";
        public string m_strPayState = "";
        public string m_strPoint = "";
        public string m_strPrice = "";
        public string m_strRestMoney = "";
        public string m_strServerState = "";
        public string m_strShopMemo = "";
        public string m_strTableNo = "";
        public string m_strTimeReserve = "";
        public string m_strTotalSale = "";
    }

    /// <summary>
    /// 카드 결제 결과 (cardauth.ini 에 같은 이름으로 저장)
    /// </summary>
    public class SCardPayment
    {
        public int command;                                 // 2 승인, 8 취소
        public int iAmount;
        public int http_ok;
        public string rep_code = "";                        // "0000" 성공
        public string rep_msg = "";
        public string rep_auth_no = "";
        public string rep_bank = "";
        public string tran_no = "";
        public string etc_data = "";
        public string card_no = "";
        public string goods_name = "";
        public string card_isu_name = "";
        public string card_name = "";
        public string tran_date = "";
        public string card_code = "";
        public string tid = "";
        public string authdate = "";
        public string card_acq_name = "";
        public string install = "";
        public string card_isu_no = "";
        public string card_acq_no = "";
        public string storeid = "";
    }

    // 공지사항 게시판 항목
    public class SBoardList
    {
        public int m_uid;
        public int m_valid;
        public string m_strTitle = "";
        public string m_strUrl = "";
        public string m_strLogDate = "";
    }

    // 통계 차트 항목
    public class SOrderChart
    {
        public string m_strCol = "";
        public string m_strVal = "";
    }

    // 통계 리포트 항목
    public class SOrderReport
    {
        public string m_strName = "";
        public string m_strCol = "";
        public string m_strVal = "";
    }
}
