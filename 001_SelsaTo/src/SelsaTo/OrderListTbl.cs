/*
 * Keeps the app's in-memory order records, which live in lists shared on MainManager.Instance
 * (delivery, delivery-wait, hall-table and an API list), and offers lookup, insert, update, delete
 * and filtered listing over them. The class holds no state of its own, so any new instance sees
 * the same data. Inserting goes through IsExist, then either UpdateOrderListAll, which merges
 * fields via UpdateSub, or routing into one list by order kind and state. The two Mapping
 * overloads convert between SOrderPaper and SOrderList, and deleting a hall order maps it back to
 * a paper and sends it through QuickServerPacketManager. Most lookups scan lists in a fixed order
 * and return the first match, so list order decides which record wins when keys repeat.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelsaTo
{
    /**
	 * 주문정보 저장 테이블 
	 */
    class OrderListTbl
    {
		/// <summary>
		/// Orders records by m_uid. The two Compare overloads run in opposite directions, so the
		/// result depends on which interface the sorting call uses.
		/// </summary>
		public class OrderListSort : IComparer<SOrderList>,IComparer
		{
			/// <summary>
			/// Ascending by m_uid: uid 3 against uid 8 gives a negative value, so 3 comes first.
			/// </summary>
			public int Compare(SOrderList x, SOrderList y)
			{
				return (x.m_uid.CompareTo(y.m_uid));
			}
			/// <summary>
			/// Swaps its arguments before delegating, which makes the non-generic comparer
			/// descending. ArrayList.Sort in SelectListOrder uses this overload, so uids 3 and 8
			/// come out as 8 then 3. An argument that is not an SOrderList makes the cast throw
			/// InvalidCastException.
			/// </summary>
			public int Compare(Object x, Object y)
			{
				SOrderList c1 = (SOrderList)y;
				SOrderList c2 = (SOrderList)x;
				return Compare(c1, c2);
			}
		}
		/// <summary>
		/// Finds a delivery-list order whose m_strBaeminOrderNo or m_strCodeCoupon equals the given
		/// string. The wait, hall and API lists are not searched, and null is returned when nothing
		/// matches.
		/// </summary>
		public SOrderList SelectBaeminOrder(String baemin_no)
		{
			Util.Output("baemin_no " + baemin_no);
			foreach (SOrderList order in MainManager.Instance.OrderDeliveryList)
		{
				if (order.m_strBaeminOrderNo == baemin_no || order.m_strCodeCoupon == baemin_no )
			{
					return order;
			}
		}
			return null;
		}
		/// <summary>
		/// Looks up by m_uid in the delivery list, then the API list, then the wait list, and
		/// returns the first hit or null. Hall-table orders are not searched here.
		/// </summary>
		public SOrderList SelectUid(String strOrderUid)
		{
			Util.Output("Select Uid " + strOrderUid);
			if (strOrderUid == "0")
			{
				Util.Output("Select Uid " + strOrderUid);
			}
			foreach (SOrderList order in MainManager.Instance.OrderDeliveryList)
			{
				if (order.m_uid == Define.atoi(strOrderUid))
				{
					return order;
				}
			}

			foreach (SOrderList order in MainManager.Instance.OrderDeliveryApiList)
			{
				if (order.m_uid == Define.atoi(strOrderUid))
				{
					return order;
				}
			}
			
			foreach (SOrderList order in MainManager.Instance.OrderDeliveryWait)
			{
				if (order.m_uid == Define.atoi(strOrderUid))
				{
					return order;
				}
			}
			return null;
		}
		public int IsExist(String localId)
		{
			int nExistUid = 0;
			// Null or non-positive ids short-circuit to 0, which InsertOrderList reads as "not
			// present".
			if (localId == null || Define.atoi(localId) < 1)
			{
				return 0;
			}
			// Each loop stops at its first match, but all three lists are still scanned. A match
			// stores the same value that was searched for, so the result is either 0 or the parsed
			// localId; for example, "42" found anywhere yields 42.
			foreach (SOrderList order in MainManager.Instance.OrderHallTableList)
			{
				if (order.local_uid == Define.atoi(localId))
				{
					nExistUid = order.local_uid;
					break;
				}
			}
			foreach (SOrderList order in MainManager.Instance.OrderDeliveryList)
			{
				if (order.local_uid == Define.atoi(localId))
				{
					nExistUid = order.local_uid;
					break;
				}
			}
			foreach (SOrderList order in MainManager.Instance.OrderDeliveryWait)
			{
				if (order.local_uid == Define.atoi(localId))
				{
					nExistUid = order.local_uid;
					break;
				}
			}
			return nExistUid;
		}

		/// <summary>
		/// Returns the largest m_uid across the delivery, hall and wait lists; the API list is not
		/// included. With uids 3 and 7 in delivery and 5 in wait the result is 7, and empty lists
		/// or only non-positive uids give 0.
		/// </summary>
		public int SelectMaxUID()
		{
            int nMaxUid = 0;
			
			foreach (SOrderList order in MainManager.Instance.OrderDeliveryList)
			{
				if (nMaxUid < order.m_uid)
				{
					nMaxUid = order.m_uid;
				}
			}
			foreach (SOrderList order in MainManager.Instance.OrderHallTableList)
			{
				if (nMaxUid < order.m_uid)
				{
					nMaxUid = order.m_uid;
				}
			}
			foreach (SOrderList order in MainManager.Instance.OrderDeliveryWait)
			{
				if (nMaxUid < order.m_uid)
				{
					nMaxUid = order.m_uid;
				}
			}
			return nMaxUid;
		}
		public SOrderList SelectApiList(int uid, String strIdLocal)
		{
			// This fresh, empty record is returned when both searches miss, so callers get a
			// non-null object rather than null on a miss. Null comes only from the guard checks
			// below.
			SOrderList order = new SOrderList();
			Util.Output("Select Local UID: " + uid + ", " + strIdLocal);

			if (strIdLocal == null)
			{
				return null;
			}

			int local_uid = Define.atoi(strIdLocal);
			// Both keys must be positive. The wait list is searched by m_uid first and only then
			// by local_uid, so a uid match takes priority over a local_uid match.
			if (uid <= 0)
			{
				return null;
			}
			if (local_uid <= 0)
			{
				return null;
			}
			foreach (SOrderList item in MainManager.Instance.OrderDeliveryWait)
			{
				if ( item.m_uid == uid )
				{
					order = item;
					return item;
				}

			}
			foreach (SOrderList item in MainManager.Instance.OrderDeliveryWait)
			{
				if ( item.local_uid == local_uid)
				{
					order = item;
					return item;
				}

			}
			return order;
		}
		public SOrderList SelectLocalID(int uid, String strIdLocal)
		{
			// As in SelectApiList, a miss returns this empty record. Null comes only from a null
			// id string or a non-positive local id.
			SOrderList order = new SOrderList();
			Util.Output("Select Local UID: " + uid + ", " + strIdLocal);

			if ( strIdLocal == null)
			{
				return null;
			}

			int local_uid = Define.atoi(strIdLocal);
			// Without a server uid, the delivery list is matched by local_uid. This runs before
			// the local id check below, so uid 0 with "0" can still return a delivery item whose
			// local_uid is 0.
			if (uid <= 0)
			{
				foreach (SOrderList item in MainManager.Instance.OrderDeliveryList)
				{
					if (item.local_uid == local_uid)
					{
						order = item;
						return item;
					}

				}
			}
			if (local_uid <= 0)
			{
				return null;
			}
			// With uid 5 and "15", the delivery list is matched on m_uid 5 only, and then hall and
			// wait are searched for local_uid 15. With uid 0, delivery was already searched by
			// local_uid above.
			if ( uid > 0 )
			{
				foreach (SOrderList item in MainManager.Instance.OrderDeliveryList)
				{
					if ( item.m_uid == uid )
					{
						order = item;
						return item;
					}

				}
			}
			foreach (SOrderList item in MainManager.Instance.OrderHallTableList)
			{
				if ( item.local_uid == local_uid)
				{
					order = item;
					return item;
				}

			}
			foreach (SOrderList item in MainManager.Instance.OrderDeliveryWait)
			{
				if ( item.local_uid == local_uid)
				{
					order = item;
					return item;
				}

			}
			return order;
		}
		
		/// <summary>
		/// Returns the m_strDriveId of the first delivery-list order whose local_uid matches. It
		/// returns an empty string for a null id, a negative id or no match.
		/// </summary>
		public String SelectDriver(String localId)
		{
			if (localId == null)
			{
				return "";
			}

			// Only negative values are rejected, so "0" still reaches the search. The check uses
			// Util.atoi while the match below uses Define.atoi.
			if (Util.atoi(localId) < 0)
			{
				return "";
			}

			foreach (SOrderList item in MainManager.Instance.OrderDeliveryList)
			{
				if (item.local_uid == Define.atoi(localId))
				{
					return item.m_strDriveId;
				}
			}
			return "";
        }

        //헬퍼
        public SOrderList SelectCodID(String strCodID)
        {
            // Searches the delivery list, then the hall list, by exact m_strCodID. Wait-list
            // orders are not considered, and null input or no match returns null.
            if (strCodID == null)
            {
                return null;
            }

            foreach (SOrderList item in MainManager.Instance.OrderDeliveryList)
            {
                if (item.m_strCodID == strCodID)
                {
                    return item;
                }
            }
            foreach (SOrderList item in MainManager.Instance.OrderHallTableList)
            {
                if (item.m_strCodID == strCodID)
                {
                    return item;
                }
            }
            return null;
		}
		/// <summary>
		/// Treats two records as the same order when local_uid, money, completion time, client pay
		/// type and pay state all match, searching hall, then delivery, then wait. orderList must
		/// not be null.
		/// </summary>
		public SOrderList SelectOrder(SOrderList orderList)
		{
			foreach (SOrderList item in MainManager.Instance.OrderHallTableList)
			{
				if (item.local_uid == orderList.local_uid && item.m_strOrderMoney == orderList.m_strOrderMoney && item.m_strTimeCompleted == orderList.m_strTimeCompleted && item.m_strNumClientPayType == orderList.m_strNumClientPayType && item.m_strPayState == orderList.m_strPayState)
				{
					return item;
				}
			}
			foreach (SOrderList item in MainManager.Instance.OrderDeliveryList)
			{
				if (item.local_uid == orderList.local_uid && item.m_strOrderMoney == orderList.m_strOrderMoney && item.m_strTimeCompleted == orderList.m_strTimeCompleted && item.m_strNumClientPayType == orderList.m_strNumClientPayType && item.m_strPayState == orderList.m_strPayState)
				{
					return item;
				}
			}
			foreach (SOrderList item in MainManager.Instance.OrderDeliveryWait)
			{
				if (item.local_uid == orderList.local_uid && item.m_strOrderMoney == orderList.m_strOrderMoney && item.m_strTimeCompleted == orderList.m_strTimeCompleted && item.m_strNumClientPayType == orderList.m_strNumClientPayType && item.m_strPayState == orderList.m_strPayState)
				{
					return item;
				}
			}
			return null;
		}
        //핼퍼
        public Boolean DeleteAll()
        {
			// Empties the three lists that the insert path fills and always reports true;
			// OrderDeliveryApiList is left as it is.
			MainManager.Instance.OrderDeliveryList.Clear();
			MainManager.Instance.OrderHallTableList.Clear();
			MainManager.Instance.OrderDeliveryWait.Clear();

			return true;

		}
        public Boolean Delete(String strKeyOrUid)
		{
			int nDeleteCount = 0;
			// Iterating a ToArray snapshot lets items be removed from the live list inside the
			// loop. The "홀" key removes every record of that kind from each list; any other key is
			// parsed as an m_uid and removes at most the first match per list.
			foreach (SOrderList item in MainManager.Instance.OrderDeliveryList.ToArray())
			{
				if (strKeyOrUid == "홀")
				{
					if (item.m_strHallorDelivery == "홀")
					{
						MainManager.Instance.OrderDeliveryList.Remove(item);
						nDeleteCount++;
					}

				} else
				{

					if (item.m_uid == Define.atoi(strKeyOrUid))
					{
						MainManager.Instance.OrderDeliveryList.Remove(item);
						nDeleteCount++;

						break;
					}
				}
			}
			foreach (SOrderList item in MainManager.Instance.OrderDeliveryWait.ToArray())
			{
				if (strKeyOrUid == "홀")
				{
					if (item.m_strHallorDelivery == "홀")
					{
						MainManager.Instance.OrderDeliveryWait.Remove(item);
						nDeleteCount++;
					}

				}
				else
				{

					if (item.m_uid == Define.atoi(strKeyOrUid))
					{
						MainManager.Instance.OrderDeliveryWait.Remove(item);
						nDeleteCount++;
						break;
					}
				}
			}
			
			
			// Only hall-list removals are reported out: each removed record is mapped back to a
			// paper, which also resets some of its fields, and sent with argument 2. Delivery and
			// wait removals send nothing.
			OrderListTbl tbl = new OrderListTbl();
			foreach (SOrderList item in MainManager.Instance.OrderHallTableList.ToArray())
			{
				if (strKeyOrUid == "홀")
				{
					if (item.m_strHallorDelivery == "홀")
					{
						MainManager.Instance.OrderHallTableList.Remove(item);
						nDeleteCount++;
						SOrderPaper paper = tbl.Mapping(item);
						QuickServerPacketManager.SendInsertOrderPaper(paper, 2);

					}

				}
				else
				{

					if (item.m_uid == Define.atoi(strKeyOrUid))
					{
						MainManager.Instance.OrderHallTableList.Remove(item);
						nDeleteCount++;
						SOrderPaper paper = tbl.Mapping(item);
						QuickServerPacketManager.SendInsertOrderPaper(paper, 2);
						break;
					}
				}
			}
			// True when at least one record left any list; for example, a uid found only in the
			// wait list still returns true.
			return (nDeleteCount > 0);
		}

		/// <summary>
		/// Removes at most one record with this local_uid from each of the delivery, wait and hall
		/// lists, sending the hall one as a paper as Delete does.
		/// </summary>
		public Boolean DeleteHallLocalId(int local_uid)
		{
			int nDeleteCount = 0;
			foreach (SOrderList item in MainManager.Instance.OrderDeliveryList)
			{

				if (item.local_uid == local_uid)
				{
					// The break right after Remove ends the enumeration of the live list, so the
					// loop never advances over the changed collection.
					MainManager.Instance.OrderDeliveryList.Remove(item);
					nDeleteCount++;

					break;
				}

			}

			foreach (SOrderList item in MainManager.Instance.OrderDeliveryWait)
			{
				if (item.local_uid == local_uid)
				{
					MainManager.Instance.OrderDeliveryWait.Remove(item);
					nDeleteCount++;
					break;
				}

			}


			OrderListTbl tbl = new OrderListTbl();
			foreach (SOrderList item in MainManager.Instance.OrderHallTableList)
			{
				if (item.local_uid == local_uid)
				{
					MainManager.Instance.OrderHallTableList.Remove(item);
					SOrderPaper paper = tbl.Mapping(item);
					QuickServerPacketManager.SendInsertOrderPaper(paper, 2);
					nDeleteCount++;
					break;

				}
			}
			return (nDeleteCount > 0);
		}
        public ArrayList SelectListOrder(String[] strArrState, String strStartDate, Boolean bSort)
        {
            // Collects delivery-kind orders from the delivery and wait lists and returns them
            // sorted by descending m_uid through OrderListSort's non-generic Compare.
            ArrayList arr = new ArrayList();
            String strWhere = "";
			foreach (SOrderList order in MainManager.Instance.OrderDeliveryList)
			{
				if (order.m_uid == 0)
                {
                    Util.Output("");
                }
                // A delivery-list order is added once per matching entry in strArrState, so a
                // state listed twice adds the order twice. Other kinds are only logged.
                if (order.m_strHallorDelivery == "배달")
                {
                    if (strArrState != null)
                    {
                        foreach (String item in strArrState)
                        {
                            if (item == order.m_strLocalState)
                            {
                                arr.Add(order);
                            }
                        }
                    }

                }
		        else
                { 
                    Util.Output(order.m_uid.ToString());
                }
				
			}
            foreach (SOrderList order in MainManager.Instance.OrderDeliveryWait)
			{
				if (order.m_strHallorDelivery == "배달")
				{
					if ( strArrState != null )
					{

						// Wait-list delivery orders are not checked against the states. Each is
						// added once as long as strArrState has at least one entry, since the
						// inner loop breaks after its first pass.
						foreach (String item in strArrState)
						{
							arr.Add(order);
							break;
						}
					}
				}
				
			}
			if (strArrState != null)
			{
				Boolean bFirst = true;
				foreach (String item in strArrState)
				{
					if (item != "") { 
						if (bFirst)
						{
							strWhere = strWhere + " and ( local_state = " + item;
							bFirst = false;
						}
						else
						{
							strWhere = strWhere + " or local_state = " + item;
						}
					}
		        }
            }

            // Sorting happens after both lists are merged, so wait and delivery orders are
            // interleaved by m_uid. For example, uid 4 from wait and uids 9 and 2 from delivery
            // come out as 9, 4, 2.
            arr.Sort(new OrderListSort());
			Util.Output(MainManager.Instance.OrderDeliveryList.Count + " + " + MainManager.Instance.OrderDeliveryWait.Count + " -> " + arr.Count );

			return arr;
		}
		/// <summary>
		/// Copies the server accept date and m_byReqTime onto the first delivery or hall record
		/// with the same m_uid. It returns false when none matches, and the wait list is not
		/// searched.
		/// </summary>
		public Boolean UpdateServerAcceptDate(SOrderList order)
		{
			foreach (SOrderList item in MainManager.Instance.OrderDeliveryList)
			{
				if (item.m_uid == order.m_uid)
				{
					if(item.m_uid == 0)
                    {
                        Util.Output("");
                    }
                    item.m_strServerAcceptDate = order.m_strServerAcceptDate;
					item.m_byReqTime = order.m_byReqTime;
					return true;
				}

			}
			foreach (SOrderList item in MainManager.Instance.OrderHallTableList)
			{
				if (item.m_uid == order.m_uid)
				{
					item.m_strServerAcceptDate = order.m_strServerAcceptDate;
					item.m_byReqTime = order.m_byReqTime;
					return true;
				}

			}
			return false;
		}
		//local_state를 기준으로 배열 값중에 있는거를 추출해서 array 리턴
		public ArrayList SelectListWithoutTable(String[] strArrState, String strStartDate, String order_kind2)
		{

			// Scans the delivery, wait and hall lists in that order, keeping orders whose
			// m_strHallorDelivery equals order_kind2 and whose m_strLocalState appears in
			// strArrState. strArrState must be non-null once any kind matches, since the inner
			// foreach reads it, and duplicate states add duplicate entries.
			ArrayList arr = new ArrayList();
			if (MainManager.Instance.OrderDeliveryList != null)
			{
				foreach (SOrderList order in MainManager.Instance.OrderDeliveryList)
				{
					if (order.m_strHallorDelivery == order_kind2)
					{
						foreach (String item in strArrState)
						{
							if (order.m_strLocalState == item)
							{
								arr.Add(order);
							}
						}
					}
				}
			}
			if (MainManager.Instance.OrderDeliveryWait != null)
			{
				foreach (SOrderList order in MainManager.Instance.OrderDeliveryWait)
				{
					if (order.m_strHallorDelivery == order_kind2)
					{
						foreach (String item in strArrState)
						{
							if (order.m_strLocalState == item)
							{
								arr.Add(order);
							}
						}
					}
				}
			}
			if (MainManager.Instance.OrderHallTableList != null)
			{
				foreach (SOrderList order in MainManager.Instance.OrderHallTableList)
				{
					if (order.m_strHallorDelivery == order_kind2)
					{
						foreach (String item in strArrState)
						{
							if (order.m_strLocalState == item)
							{
								arr.Add(order);
							}
						}
					}
				}
			}
			return arr;
		}
		/// <summary>
		/// Merges an incoming record (order) into a stored one (ol). Most reference fields are
		/// copied only when non-null, so a partial update leaves existing values in place, while
		/// numeric fields such as costs, distance and m_byReqTime are always overwritten.
		/// </summary>
		public void UpdateSub(SOrderList order, SOrderList ol)
		{

			// Dates are copied only when non-empty, so an empty string does not erase a stored
			// date.
			if (order.m_strAcceptDate != null && order.m_strAcceptDate.Length > 0)
			{
				ol.m_strAcceptDate = order.m_strAcceptDate;
			}
			if (order.m_strServerAcceptDate != null && order.m_strServerAcceptDate.Length > 0)
			{
				ol.m_strServerAcceptDate = order.m_strServerAcceptDate;
			}

			ol.m_byReqTime = order.m_byReqTime;
			if (order.m_strPoint != null)
			{
				ol.m_strPoint = order.m_strPoint;
			}
			if (order.m_strServerState != null)
			{
				ol.m_strServerState = order.m_strServerState;
			}
			if (order.m_strCustomerName != null)
			{
				ol.m_strCustomerName = order.m_strCustomerName;
			}
			ol.m_iCostShop = order.m_iCostShop;
			if (order.m_strODong != null)
			{
				ol.m_strODong = order.m_strODong;
			}
			// A null completion time is replaced by the current local time formatted as yyyy-MM-dd
			// HH:mm:ss. The else branch runs only for null, so an empty string is copied as is.
			if (order.m_strTimeCompleted != null)
			{
				ol.m_strTimeCompleted = order.m_strTimeCompleted;
			}
            else if (order.m_strTimeCompleted == null || order.m_strTimeCompleted == "")
            {
                ol.m_strTimeCompleted = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            }
            ol.m_strDiscountAmt = order.m_strDiscountAmt;
			ol.m_bPay = order.m_bPay;
			if (order.m_strTimeArrived != null)
			{
				ol.m_strTimeArrived = order.m_strTimeArrived;
			}

			if (order.m_strOrderPaper != null)
			{
				ol.m_strOrderPaper = order.m_strOrderPaper;
			}
			ol.m_iTotalCount = order.m_iTotalCount;
			if (order.m_strTotalSale != null)
			{
				ol.m_strTotalSale = order.m_strTotalSale;
			}
			if (order.m_strSale != null)
			{
				ol.m_strSale = order.m_strSale;
			}

			if (order.m_strDriverTel != null)
			{
				ol.m_strDriverTel = order.m_strDriverTel;
			}
			if (order.m_strDriveId != null)
			{
				ol.m_strDriveId = order.m_strDriveId;
			}
			if (order.m_strMemberUid != null)
			{
				ol.m_strMemberUid = order.m_strMemberUid;
			}
			if (order.m_strOrderKind1 != null)
			{
				ol.m_strOrderKind1 = order.m_strOrderKind1;
			}

			if (order.m_strHallorDelivery != null)
			{
				ol.m_strHallorDelivery = order.m_strHallorDelivery;
			}
			if (order.m_strOrderKind3 != null)
			{
				ol.m_strOrderKind3 = order.m_strOrderKind3;
			}
			// A state that parses to zero or less, including empty, leaves the stored state
			// unchanged. The incoming state, not the stored one, gates the pay fields below.
			if( Define.atoi(order.m_strLocalState) > 0)
            {
				ol.m_strLocalState = order.m_strLocalState;
            }

			if (order.m_strTableNo != null)
			{
				ol.m_strTableNo = order.m_strTableNo;
			}
			if (order.m_strRestMoney != null)
			{
				ol.m_strRestMoney = order.m_strRestMoney;
			}
			// Client pay type is taken only while the incoming state is below 10, and pay state
			// further down only when it is above 9, so the two never update together. State 9
			// updates the pay type; state 10 updates the pay state.
			if (order.m_strNumClientPayType != null && Define.atoi(order.m_strLocalState) < 10)
			{
				ol.m_strNumClientPayType = order.m_strNumClientPayType;
			}
			if (order.m_strCustomerTel != null)
			{
				ol.m_strCustomerTel = order.m_strCustomerTel;
			}
			if (order.m_strShopMemo != null)
			{
				ol.m_strShopMemo = order.m_strShopMemo;
			}
			if (order.m_strAcceptName != null)
			{
				ol.m_strAcceptName = order.m_strAcceptName;
			}
			if (order.m_strAddrMemo != null)
			{
				ol.m_strAddrMemo = order.m_strAddrMemo;
			}
			if (order.m_strOrderMoney != null)
			{
				ol.m_strOrderMoney = order.m_strOrderMoney;
			}

			// Chooses the reserve time by incoming state: above 10 with a cancel time uses the
			// cancel time, 10 or above with an arrival time uses the arrival time, otherwise the
			// pickup time if set, else the accept date. With state 10 and both times set, 10 is
			// not above 10, so the arrival time wins.
			if( Define.atoi(order.m_strLocalState) > 10 && order.m_strTimeCanceled != null && "".Equals( order.m_strTimeCanceled) == false)
            {
				ol.m_strTimeReserve = order.m_strTimeCanceled;
            } else if (Define.atoi(order.m_strLocalState) >= 10 && order.m_strTimeArrived != null && "".Equals(order.m_strTimeArrived) == false)
			{
				ol.m_strTimeReserve = order.m_strTimeArrived;
			}
			else if (order.m_strTimePickup != null && "".Equals(order.m_strTimePickup) == false)
            {
				ol.m_strTimeReserve = order.m_strTimePickup;
            } else
            {
				ol.m_strTimeReserve = order.m_strAcceptDate;
			}
			if ( order.m_strCodID != null && order.m_strCodID != "")
			{
				ol.m_strCodID = order.m_strCodID;
			}

			// Coordinates are copied only when positive, so zero or negative values keep the
			// stored location.
			if (order.m_dLat > 0.0)
			{
				ol.m_dLat = order.m_dLat;
			}
			if (order.m_dLng > 0.0)
			{
				ol.m_dLng = order.m_dLng;
			}
			if (order.m_strPayState != null && Define.atoi(order.m_strLocalState) > 9 )
			{
				ol.m_strPayState = order.m_strPayState;
			}
			if (order.m_strCardAuthDate != null)
			{
				ol.m_strCardAuthDate = order.m_strCardAuthDate;
			}
			if (order.m_strCardAuthNum != null)
			{
				ol.m_strCardAuthNum = order.m_strCardAuthNum;
			}
			ol.m_iDist = order.m_iDist;
			ol.m_byteTelOrder = order.m_byteTelOrder;
			if (order.m_strCodeCoupon != null)
			{
				ol.m_strCodeCoupon = order.m_strCodeCoupon;
			}
			if( order.m_strBaeminOrderNo != null)
            {
				ol.m_strBaeminOrderNo = order.m_strBaeminOrderNo;
			}
			ol.m_iCostShop = order.m_iCostShop;
			ol.m_iCostCustomer = order.m_iCostCustomer;
			ol.m_iCostExtra = order.m_iCostExtra;
			ol.m_vatRate = order.m_vatRate;
			ol.m_isVat = order.m_isVat;
			ol.m_iCostVat = order.m_iCostVat;
			ol.m_byteVatCalc = order.m_byteVatCalc;
			ol.m_iCostCallShop = order.m_iCostCallShop;
			ol.m_iExtraCode = order.m_iExtraCode;

		}

		/// <summary>
		/// Applies an incoming record to the first stored match: the wait list by m_uid, then the
		/// delivery list by local_uid, then the hall list by local_uid. It returns false when none
		/// matches.
		/// </summary>
		public Boolean UpdateOrderListAll(SOrderList order)
		{
			Boolean ret = false;
			foreach (SOrderList item in MainManager.Instance.OrderDeliveryWait)
			{

				// Wait-list items visited before the match get an empty kind filled with "배달";
				// items after the match are not visited.
				if (item.m_strHallorDelivery == "")
				{
					item.m_strHallorDelivery = "배달";
				}

				if (item.m_uid == order.m_uid)
				{
					UpdateSub(order, item);
					return true;
				}
			}
			foreach (SOrderList item in MainManager.Instance.OrderDeliveryList)
            {

				if (item.local_uid == order.local_uid)
				{

					if (order.m_uid == 0)
                    {
                        Util.Output("");
                    }
					UpdateSub(order, item);
					
					return true;
				}
			}
			
			foreach (SOrderList item in MainManager.Instance.OrderHallTableList)
			{
				if (item.local_uid == order.local_uid)
				{
					ret = true;
					UpdateSub(order, item);

					break;
				}
			} 
			return ret;
		}

		public int InsertOrderList(SOrderList order)
		{
			// Records need a positive local_uid; otherwise -1 is returned and nothing is stored.
			if (order.local_uid < 1)
			{
				Util.Output(order.m_uid.ToString() + " " + order.local_uid.ToString());
				return -1;
			}
			// An already-stored local_uid turns the insert into an update through
			// UpdateOrderListAll and returns 0, so a record is never added twice by local id.
			int nExistUid = IsExist(order.local_uid.ToString());
			if (nExistUid > 0)
			{
				order.local_uid = nExistUid;
				UpdateOrderListAll(order);
				return 0;
			}
			// "배달" orders with local state "20" go to the wait list, other "배달" orders go to the
			// delivery list, and every other kind, including null or empty, goes to the hall list.
			if (order.m_strHallorDelivery == "배달")
			{

				if (order.m_strLocalState == "20")
				{
					MainManager.Instance.OrderDeliveryWait.Add(order);
				}
				else
				{
					MainManager.Instance.OrderDeliveryList.Add(order);
				}
			} else
			{
				MainManager.Instance.OrderHallTableList.Add(order);
			}
			
			// Returns the total count of the three lists after the add; for example, 2 delivery, 1
			// wait and 3 hall give 6.
			return MainManager.Instance.OrderDeliveryList.Count + MainManager.Instance.OrderDeliveryWait.Count + MainManager.Instance.OrderHallTableList.Count;
		}

		//서버에서 내려오는 파퍼를 앱에서 사용하는 리스트로 바꾸는 로직
        public SOrderList Mapping(SOrderPaper paper)
        {
            // Builds a new SOrderList from a server paper. The paper key becomes m_uid,
            // m_strCustomerUid becomes local_uid, and pay type is converted through Define. Fields
            // the paper does not supply get fixed defaults, such as "0" amounts, m_strCodID "-1"
            // and zero coordinates.
            SOrderList order = new SOrderList();
			order.m_uid = Define.atoi(paper.m_strKey);
			order.local_uid = Define.atoi(paper.m_strCustomerUid);
            order.m_strAcceptDate = "";
            order.m_strAddrMemo = paper.m_strAddrMemo;
            order.m_strOrderMoney = paper.m_strPrice;
            order.m_strRestMoney = paper.m_strRestMoney;
            order.m_strNumClientPayType = Define.NumServerPayTypeToClientNumString(paper.m_iPayType);
            order.m_strCustomerTel = paper.m_strCustomerTel;
            order.m_strShopMemo = paper.m_strShopMemo;
            order.m_strAcceptName = paper.m_strAcceptName;
            order.m_strTableNo = paper.m_strTableNo;
            order.m_strOrderKind1 = paper.m_strOrderKind1;
            order.m_strHallorDelivery = paper.m_strHallorDelivery;
            order.m_strOrderKind3 = paper.m_strOrderKind3;
            order.m_strMemberUid = paper.m_strMemberUid;
			order.m_strLocalState = paper.m_strLocalState;
			order.m_strServerState = paper.m_strServerState;
			order.m_strDriveId = paper.m_strDriveId;
			order.m_strDiscountAmt = "0";			
			order.m_bPay = 0;
            order.m_strSale = "0";
			order.m_iDayCount = paper.m_nOrderDay;
			order.m_strTotalSale = paper.m_strTotalSale;
			order.m_strOrderPaper = paper.m_strOrderPaper;
			order.m_strTimeReserve = paper.m_strTimeReserve;
			order.m_iCostShop = paper.m_iCostShop;
			order.m_strCustomerName = paper.m_strCustomerName;
			order.m_strPoint = paper.m_strPoint;
			order.m_strCodID = "-1";
			order.m_strODong = "";
			order.m_strServerAcceptDate = paper.m_strAcceptDate;
			order.m_dLat = 0;
			order.m_dLng = 0;
			// The zero here is replaced by the paper's m_byReqTime a few lines below, so the paper
			// value is what the record keeps.
			order.m_byReqTime = 0;
			order.m_strPayState = "0";
			order.m_nTable = paper.m_nTable;
			order.m_strServerState = paper.m_strServerState;
			order.m_byPayType = (byte)paper.m_iPayType;
			order.m_byReserve = paper.m_byReserve;
			order.m_byReserveTime = paper.m_byReserveTime;
			order.m_byReqTime = paper.m_byReqTime;
			
			return order;
        }
		//리스트를 파퍼로 바꿔서 파퍼 리턴
		public SOrderPaper Mapping(SOrderList list)
		{
			// Builds a paper from a stored record and also rewrites fields on that record, so
			// calling it changes the caller's object. The paper key is taken from local_uid,
			// whereas the other Mapping reads the key as m_uid.
			SOrderPaper paper = new SOrderPaper();
			paper.m_strKey = list.local_uid.ToString();
			paper.m_strAcceptDate = list.m_strAcceptDate;
			paper.m_strAddrMemo = list.m_strAddrMemo;
			paper.m_strPrice = list.m_strOrderMoney;
			paper.m_strRestMoney = list.m_strRestMoney;
			paper.m_iPayType = Define.NumStringClientPayTypeToServerNum(list.m_strNumClientPayType);
			paper.m_strCustomerTel = list.m_strCustomerTel;
			paper.m_strShopMemo = list.m_strShopMemo;
			paper.m_strAcceptName = list.m_strAcceptName;
			paper.m_strTableNo = list.m_strTableNo;
			paper.m_strOrderKind1 = list.m_strOrderKind1;
			paper.m_strHallorDelivery = list.m_strHallorDelivery;
			paper.m_strOrderKind3 = list.m_strOrderKind3;
			// byte.Parse accepts only digit strings from 0 to 255 and throws otherwise, null
			// included, so an empty member uid is first replaced by "0" on the record.
			if (list.m_strMemberUid == "")
            {
				list.m_strMemberUid = "0";
			}
			paper.m_nReserveMan = byte.Parse(list.m_strMemberUid);
			paper.m_strLocalState = list.m_strLocalState;
			paper.m_strServerState = list.m_strServerState;			
			paper.m_bPay = list.m_bPay;
			paper.m_nOrderDay = list.m_iDayCount;
			paper.m_strTotalSale = list.m_strTotalSale;
			paper.m_strOrderPaper = list.m_strOrderPaper;
			paper.m_strTimeReserve = list.m_strTimeReserve;
			paper.m_byReserve = list.m_byteReserve;
			paper.m_strCustomerName = list.m_strCustomerName;
			paper.m_strDriveId = list.m_strDriveId;
			paper.m_strMemberUid = list.m_strMemberUid;
			paper.m_strPoint = list.m_strPoint;
			// Pay state reaches the paper before the record's own m_strPayState is reset to "0"
			// below, so the paper keeps the original value.
			paper.m_strPayState =  list.m_strPayState;
			list.m_strCodID = "-1";
			list.m_strODong = "";
			list.m_strServerAcceptDate = paper.m_strAcceptDate;
			list.m_dLat = 0;
			list.m_dLng = 0;
			// m_byReqTime is zeroed before the paper takes it below, so the paper always carries 0 for
			// it.
			list.m_byReqTime = 0;
			list.m_strPayState = "0";
			// The numeric table comes from parsing the table-number string already copied to the
			// paper.
			paper.m_nTable = Util.atoi(paper.m_strTableNo);

			paper.m_iState = Util.atoi(list.m_strLocalState);
			paper.m_iPrice = Util.atoi(list.m_strOrderMoney);
			paper.m_strServerState = list.m_strServerState;
			paper.m_iPoint = Util.atoi(list.m_strPoint);
			// This replaces the converted pay type set earlier, so the paper's m_iPayType ends up
			// as the record's m_byPayType.
			paper.m_iPayType = list.m_byPayType;
			paper.m_byReserveTime = list.m_byReserveTime;
			paper.m_byReqTime = list.m_byReqTime;
			// m_iLocalUid is parsed back from the key, so it equals the record's local_uid.
			paper.m_iLocalUid = Util.atoi(paper.m_strKey);
			return paper;

		}
		
		//테이블 넘버로 홀리스트에서 해당 테이블 주문 가져옴
		public ArrayList SelectListbyTable(int nTable)
		{
			// Returns hall-list orders whose table-number string equals nTable or whose m_nTable
			// equals it. Table 4 matches m_strTableNo "4" or m_nTable 4, while "04" matches only
			// through m_nTable.
			ArrayList arr = new ArrayList();
			foreach (SOrderList item in MainManager.Instance.OrderHallTableList)
			{
				if (item.m_strTableNo == nTable.ToString() || item.m_nTable == nTable)
				{
					arr.Add(item);
				}

			}
			return arr;
		}

    }
}
