/*
 * Handles each packet from the Quick server. OnProcess reads the header, switches on the type
 * byte, and reads the rest of the body in the fixed order the server writes it, because PacketMake
 * returns fields one after another. Most answers end by reloading a list through the Util json
 * calls and refreshing a screen, by updating MainManager state, or by sending a follow-up request.
 * Some exchanges span several packets: an order insert followed by its local uid, the two-step
 * password change, and the paged point history.
 */
using System;
using System.Collections;
using System.Globalization;

namespace SelsaTo
{
    /// <summary>
    /// Quick 서버로부터 받은 패킷을 처리하는 클래스. 응답과 알림의 내용은 stubs/ShopServer/QuickServer.cs 맨 위의 표를 따른다.
    /// </summary>
    public class QuickPacketProcess
    {
        public void OnProcess(byte[] byPacket)
        {
            // The buffer is read with a cursor, so each GetByte, GetInt or GetText consumes one
            // field, and a missed read shifts every field after it.
            PacketMake packet = new PacketMake();
            packet.SetBuf(byPacket);

            short sLength = 0;
            byte byProcess = 0;
            byte byType = 0;
            // Only byType chooses the handler; byProcess is only written to the log.
            packet.GetHeader(ref sLength, ref byProcess, ref byType);

            Util.Output("QuickPacketProcess: " + byProcess.ToString() + "/" + byType.ToString());

            switch (byType)
            {
                // Both login kinds share one reader, so their bodies must share one layout.
                case QuickProtocol.ANSWER_SHOP_LOGIN:
                case QuickProtocol.ANSWER_SHOP_MANAGER_LOGIN:
                    OnAnswerShopLogin(packet);
                    break;
                case QuickProtocol.NOTIFY_SHOP_ALIVE:
                    // Records that the server's alive notice arrived.
                    MainManager.Instance.IsAlive = 1;
                    break;
                case QuickProtocol.ANSWER_SHOP_INSERT_ORDER_LIST_NEW_04:
                    OnAnswerInsertOrder(packet);
                    break;
                case QuickProtocol.ANSWER_ORDER_API:
                    if (OnResult(packet, QuickProtocol.SUCCESS_INSERT, "배달시대 서버에 접수할 수 없습니다."))
                    {
                        // On success both the app order list and the delivery list are reloaded.
                        Util.jsonShopOrderApiList("");
                        Util.jsonShopDeliveryList();
                    }
                    break;
                case QuickProtocol.ANSWER_SHOP_CANCEL_ORDER_LIST:
                    OnAnswerCancelOrder(packet);
                    break;
                // This is the answer to the SendUpdateLocalUid sent from OnAnswerInsertOrder; its
                // body is not read, and the delivery list is reloaded.
                case QuickProtocol.ANSWER_SHOP_UPDATE_LOCALUID:
                    Util.jsonShopDeliveryList();
                    break;
                case QuickProtocol.ANSWERT_SHOP_ORDER_COST_UPDATE:
                case QuickProtocol.ANSWERT_SHOP_ORDER_ADDR_UPDATE:
                    if (OnResult(packet, QuickProtocol.SUCCESS_UPDATE, "주문을 변경하지 못하였습니다."))
                    {
                        Util.jsonShopDeliveryList();
                    }
                    break;
                case QuickProtocol.NOTIFY_SHOP_UPDATE_ORDER_LIST:
                    {
                        // The first int is read only to move past it.
                        packet.GetInt();
                        int iLocalUid = packet.GetInt();
                        byte byState = packet.GetByte();
                        Util.jsonShopDeliveryList();
                        // After the reload, the local uid, the state and this type are sent back
                        // with SendAnswerNotice.
                        QuickServerPacketManager.SendAnswerNotice(iLocalUid, byState, QuickProtocol.NOTIFY_SHOP_UPDATE_ORDER_LIST);
                    }
                    break;
                case QuickProtocol.NOTIFY_SHOP_ORDER_LIST_API:
                    // 새 앱 주문: 소리를 내고 접수창을 띄운다 (자동 대기/연동이면 바로 등록).
                    int iApiUid = packet.GetInt();
                    // The uid is read before the text to match the body order. The sound and the
                    // order dialog follow only when jsonShopOrderApiList returns true, and the
                    // main order list is refreshed either way.
                    if (Util.jsonShopOrderApiList(packet.GetText()))
                    {
                        MainManager.Instance.SendSound();
                        Util.OrderApi(true, new OrderListTbl().SelectUid(iApiUid.ToString()), false);
                    }
                    MainManager.Instance.FrmMain.FrmMainOrder.RefreshOrderList(false, false);
                    break;
                case QuickProtocol.REQUEST_PDA_SHOP_HALL_TABLE_DB:
                    // These answers carry only a result byte, and SUCCESS_INSERT triggers a reload
                    // of the matching list.
                    if (packet.GetByte() == QuickProtocol.SUCCESS_INSERT)
                    {
                        Util.jsonShopHallTableList();
                    }
                    break;
                case QuickProtocol.REQUEST_SHOP_CUSTOMER_DB:
                    if (packet.GetByte() == QuickProtocol.SUCCESS_INSERT)
                    {
                        // The customer screen is refreshed after the list reload, so it draws the
                        // new data.
                        Util.jsonShopCustomerList();
                        MainManager.Instance.FrmMain.FrmMainCustomer.RefreshCustomerList();
                    }
                    break;
                case QuickProtocol.REQUEST_PDA_SHOP_PRODUCT_DB:
                    if (packet.GetByte() == QuickProtocol.SUCCESS_INSERT)
                    {
                        Util.jsonShopProductList();
                        MainManager.Instance.FrmMain.FrmMainMenu.RefreshProductList();
                    }
                    break;
                case QuickProtocol.NOTIFY_SHOP_MSG:
                    {
                        int iKey = packet.GetInt();
                        byte bySecond = packet.GetByte();
                        FormMessage frm = new FormMessage(packet.GetTextShort(), bySecond);
                        // Show is modeless, so packet handling goes on while the message is open.
                        // The handler keeps iKey and sends SendMsgOK only when the form closes
                        // with OK.
                        frm.FormClosed += delegate
                        {
                            if (frm.DialogResult == System.Windows.Forms.DialogResult.OK)
                                QuickServerPacketManager.SendMsgOK(iKey);
                        };
                        frm.Show();
                    }
                    break;
                case QuickProtocol.ANSWER_SHOP_NOTIFY_POINT:
                    // The new balance is stored, then page 1 of the history is requested, which
                    // refills the point screen.
                    MainManager.Instance.SpPoints = packet.GetInt();
                    MainManager.Instance.FrmMain.FrmShopPoint.RequestPointList(1);
                    break;
                case QuickProtocol.ANSWER_SHOP_POINT_LIST:
                    OnAnswerPointList(packet);
                    break;
                case QuickProtocol.SHOP_VIRTUAL_TO_VIRTUAL:
                case QuickProtocol.SHOP_VIRTUAL_TO_REAL:
                    OnAnswerVirtual(packet);
                    break;
                case QuickProtocol.ANSWER_SHOP_UPDATE_SHOP_INFO:
                    // 비밀번호 변경: 지금 비밀번호가 맞으면 새 비밀번호를 보낸다.
                    if (packet.GetByte() == QuickProtocol.SUCCESS_UPDATE && MainManager.Instance.ChangePwd != "")
                    {
                        QuickServerPacketManager.SendPassword(MainManager.Instance.ChangePwd);
                    }
                    else
                    {
                        MainManager.Instance.ChangePwd = "";
                        Util.MessageBoxShow("비밀번호가 틀렸습니다.", "비밀번호 변경");
                    }
                    break;
                case QuickProtocol.SHOP_CHANGE_PASSWORD:
                    if (OnResult(packet, QuickProtocol.SUCCESS_UPDATE, "비밀번호를 변경하지 못하였습니다."))
                    {
                        // Only a confirmed change updates the saved password in AdminConfig.
                        MainManager.Instance.AdminConfig.m_strPwd = MainManager.Instance.ChangePwd;
                        Util.ShowMsgBox("비밀번호를 변경하였습니다.", "비밀번호 변경");
                    }
                    // Cleared whatever the result, so a later check answer falls into the error
                    // branch instead of sending the password again.
                    MainManager.Instance.ChangePwd = "";
                    break;
                case QuickProtocol.SHOP_PIN_NUMBER:
                    if (OnResult(packet, QuickProtocol.SUCCESS_UPDATE, "PIN 번호를 변경하지 못하였습니다."))
                    {
                        Util.ShowMsgBox("PIN 번호를 변경하였습니다.", "PIN 번호 변경");
                    }
                    break;
                case QuickProtocol.ANSWER_SHOP_SEND_MSG:
                    if (OnResult(packet, QuickProtocol.SUCCESS_INSERT, "대리점에 메시지를 보내지 못하였습니다."))
                    {
                        Util.ShowMsgBox("대리점에 메시지를 보냈습니다.", "메시지");
                    }
                    break;
                case QuickProtocol.ANSWER_SHOP_ORDER_MSG:
                    if (OnResult(packet, QuickProtocol.SUCCESS_INSERT, "기사에게 메시지를 보내지 못하였습니다."))
                    {
                        frmDriverMsg.RequestMsgList();
                    }
                    break;
                case QuickProtocol.ANSWER_SHOP_ORDER_MSG_LIST:
                    {
                        int iKey = packet.GetInt();
                        // The count is one byte, so a page holds at most 255 messages. Each
                        // message is built from two texts and a short text as "a b: c".
                        byte byCount = packet.GetByte();
                        ArrayList arrMsg = new ArrayList();
                        for (int i = 0; i < byCount; i++)
                        {
                            arrMsg.Add(packet.GetText() + " " + packet.GetText() + ": " + packet.GetTextShort());
                        }
                        frmDriverMsg.LoadMsgList(iKey, arrMsg);
                    }
                    break;
                case QuickProtocol.NOTIFY_PICKUP_REMAIN_SECOND:
                    {
                        // The order key ahead of the driver name is read and dropped.
                        packet.GetInt();
                        string strDriver = packet.GetText();
                        Util.ShowDriverArrive(strDriver, packet.GetInt());
                    }
                    break;
                case QuickProtocol.NOTIFY_SHOP_AGENCY_STATE:
                    {
                        byte byState = packet.GetByte();
                        byte byExtra = packet.GetByte();
                        // ExtraCost is stored before the header text is rebuilt from the state and
                        // extra bytes.
                        MainManager.Instance.ExtraCost = packet.GetInt();
                        MainManager.Instance.SetHeaderTextOpenClose(byState, byExtra);
                    }
                    break;
                case QuickProtocol.NOTIFY_SHOP_ORDER_MSG:
                    {
                        packet.GetInt();
                        string strDriver = packet.GetText();
                        Util.ShowMsgBox(packet.GetTextShort(), strDriver + " 기사 메시지");
                        // After the driver's message is shown, the message list is requested
                        // again.
                        frmDriverMsg.RequestMsgList();
                    }
                    break;
                case QuickProtocol.SHOP_CARD_PAYMENT:
                    // 카드 결제 내역이 서버에 저장되면 다시 보낼 내역을 지운다.
                    if (packet.GetByte() != QuickProtocol.FAIL_RESULT)
                    {
                        Util.CleanCardAuth();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 로그인 응답: 성공이면 가게 정보를 받고 연결 유지 타이머를 돌린 뒤 주 화면을 시작한다.
        /// 실패면 그 까닭을 보여주고 연결을 끊는다 (로그인 창에서 다시 한다).
        /// </summary>
        private void OnAnswerShopLogin(PacketMake packet)
        {
            MainManager manager = MainManager.Instance;
            string strMsg;

            // The result byte comes first. Only SUCCESS_LOGIN carries shop fields, and they must
            // be read in exactly this order.
            switch (packet.GetByte())
            {
                case QuickProtocol.SUCCESS_LOGIN:
                    manager.QuickCrc = packet.GetInt();
                    manager.SpCode = packet.GetText();
                    manager.SpUid = packet.GetInt();
                    manager.SpName = packet.GetText();
                    manager.SpAgencyName = packet.GetText();
                    manager.SpCmeTel = packet.GetText();
                    manager.Sido = packet.GetText();
                    manager.CostDefault = packet.GetInt();
                    manager.ShopCostKind = packet.GetByte();
                    manager.SpAddCost = packet.GetInt();
                    manager.SpCostCustomer = packet.GetInt();
                    // Each point is two texts, latitude then longitude.
                    manager.Lat = GetLatLng(packet);
                    manager.ConfigLat = GetLatLng(packet);
                    manager.ShopOrderReqTime = packet.GetInt();
                    manager.IsPoint = packet.GetByte();
                    manager.SpPoints = packet.GetInt();
                    manager.SpDistConfirm = packet.GetByte();
                    manager.ShowOrderCount = packet.GetByte();
                    manager.AgencyState = packet.GetByte();
                    manager.ExtraState = packet.GetByte();
                    manager.ExtraCost = packet.GetInt();
                    manager.SpVatRate = packet.GetByte();
                    manager.SpIsVatInclude = packet.GetByte();
                    // SpVatCalc arrives as a byte and is kept as a char.
                    manager.SpVatCalc = (char)packet.GetByte();
                    manager.AutoWait = packet.GetByte();
                    manager.AutoLink = packet.GetByte();
                    manager.PrintLinkPos = packet.GetText();
                    manager.PinNumber = packet.GetText();
                    manager.VBank = packet.GetText();
                    manager.VirtualAccount = packet.GetText();

                    // The timer and the main screen start only after every field is stored, so
                    // StartShop sees the full shop state.
                    manager.QuickTimer.Start();
                    manager.FrmMain.StartShop();
                    return;
                case QuickProtocol.FILE_UPDATE:
                    // An update request returns before the disconnect below; UpdateStart receives
                    // the notice text.
                    manager.FrmMain.UpdateStart("프로그램 업데이트를 하기위해서 프로그램을 종료합니다.");
                    return;
                case QuickProtocol.FAIL_PASSWORD:
                    strMsg = "비밀번호가 틀렸습니다.";
                    break;
                case QuickProtocol.FAIL_LOGIN:
                    strMsg = "등록되지 않은 아이디입니다.";
                    break;
                case QuickProtocol.FAIL_TIME:
                    strMsg = "지금은 접속할 수 없는 시간입니다.";
                    break;
                case QuickProtocol.FAIL_USE_DATE:
                    strMsg = "사용기간이 끝났거나 대리점이 영업을 중지하였습니다.";
                    break;
                case QuickProtocol.FAIL_AGENCY_POINT:
                    strMsg = "대리점 포인트가 없거나 접속할 수 없는 포트입니다.";
                    break;
                case QuickProtocol.FAIL_SHOP_POINT:
                    strMsg = "지점 포인트가 없습니다.";
                    break;
                default:
                    strMsg = "로그인하지 못하였습니다.";
                    break;
            }
            // Every failure, including unknown codes, shows its reason and then calls
            // DisConnet(false).
            Util.MessageBoxShow(strMsg + "\n다시 로그인 해주세요.", "로그인");
            manager.SocketQuick.DisConnet(false);
        }

        private SLatLng GetLatLng(PacketMake packet)
        {
            SLatLng latLng = new SLatLng();
            // InvariantCulture reads '.' as the decimal point whatever the system locale is; text
            // that is not a number throws FormatException.
            latLng.m_dLat = double.Parse(packet.GetText(), CultureInfo.InvariantCulture);
            latLng.m_dLng = double.Parse(packet.GetText(), CultureInfo.InvariantCulture);
            return latLng;
        }

        /// <summary>
        /// 결과 바이트가 byOK 가 아니면 strFail 을 보여주고 false.
        /// </summary>
        private bool OnResult(PacketMake packet, byte byOK, string strFail)
        {
            // The result byte is consumed either way, so callers can read further fields right
            // after it.
            if (packet.GetByte() == byOK)
            {
                return true;
            }
            Util.MessageBoxShow(strFail, "배달대행");
            return false;
        }

        /// <summary>
        /// 배달 접수 응답: 서버 주문번호를 마지막 접수 주문의 것으로 두고, 그 주문의 로컬 번호를 서버에 알린다 (목록은 그 응답 75 에
        /// 다시 받는다). 로컬 번호가 없으면 바로 목록을 다시 받는다.
        /// </summary>
        private void OnAnswerInsertOrder(PacketMake packet)
        {
            if (!OnResult(packet, QuickProtocol.SUCCESS_INSERT, "배달시대 서버에 접수할 수 없습니다."))
            {
                return;
            }
            MainManager.Instance.RegistDeliveryUid = packet.GetInt();
            // A local id of 0 or less means there is nothing to link, so the delivery list is
            // reloaded at once.
            if (MainManager.Instance.RegistDeliveryLocalId > 0)
            {
                QuickServerPacketManager.SendUpdateLocalUid(MainManager.Instance.RegistDeliveryUid, MainManager.Instance.RegistDeliveryLocalId);
            }
            else
            {
                Util.jsonShopDeliveryList();
            }
        }

        private void OnAnswerCancelOrder(PacketMake packet)
        {
            string strMsg;
            switch (packet.GetByte())
            {
                // Success needs no message; the reload shows the order's new state.
                case QuickProtocol.SUCCESS_DELETE:
                    Util.jsonShopDeliveryList();
                    return;
                case QuickProtocol.FAIL_ALREADY:
                    strMsg = "이미 취소된 주문입니다.";
                    break;
                case QuickProtocol.FAIL_ORDER:
                    strMsg = "배차되었거나 배달중인 주문은 취소할 수 없습니다.";
                    break;
                default:
                    strMsg = "주문을 취소하지 못하였습니다.";
                    break;
            }
            Util.MessageBoxShow(strMsg, "배달 취소");
        }

        /// <summary>
        /// 목록 한 쪽의 머리: 쪽, 쪽 수, 줄 수. 첫 쪽이면 목록을 비운다. 다음 쪽 번호를 돌려준다 (마지막 쪽이면 0).
        /// </summary>
        private byte GetPage(PacketMake packet, ArrayList arrList, ref byte byCount)
        {
            byte byPage = packet.GetByte();
            byte byPages = packet.GetByte();
            byCount = packet.GetByte();
            // Page 0 or 1 starts a new list. With 3 pages, page 1 returns 2, page 2 returns 3 and
            // page 3 returns 0; byCount is set for the caller's loop.
            if (byPage <= 1)
            {
                arrList.Clear();
            }
            return byPage < byPages ? (byte)(byPage + 1) : (byte)0;
        }

        /// <summary>
        /// 적립금 내역 한 쪽: 적립금, 출금 계좌 (은행 코드, 은행, 예금주), 내역 줄들. 적립금 화면이 다음 쪽을 묻는다.
        /// </summary>
        private void OnAnswerPointList(PacketMake packet)
        {
            FrmShopPoint frm = MainManager.Instance.FrmMain.FrmShopPoint;
            // The balance and bank fields come before the page header, so they are read first;
            // SetBankInfo takes the code, the bank and the holder.
            MainManager.Instance.SpPoints = packet.GetInt();
            string strBankCode = packet.GetText();
            string strBank = packet.GetText();
            frm.SetBankInfo(strBankCode, strBank, packet.GetText());
            byte byCount = 0;
            // The rows go into the form's shared PointList, which GetPage clears on the first
            // page.
            byte byNext = GetPage(packet, frm.PointList, ref byCount);
            for (int i = 0; i < byCount; i++)
            {
                SShopPointLog log = new SShopPointLog();
                log.m_strDate = packet.GetText();
                log.m_strMsg = packet.GetText();
                log.m_iNowPoint = packet.GetInt();
                log.m_iPoint = packet.GetInt();
                log.m_iEndPoint = packet.GetInt();
                frm.PointList.Add(log);
            }
            // LoadPointList redraws the list and requests byNext when it is not 0.
            frm.LoadPointList(byNext);
        }

        /// <summary>
        /// 송금/출금 결과 (SVirtualLog.ret_code): 0 이면 적립금 내역을 다시 받고, 아니면 그 까닭을 보여준다.
        /// </summary>
        private void OnAnswerVirtual(PacketMake packet)
        {
            int iRet = packet.GetInt();
            // The int between the result code and the balance is skipped.
            packet.GetInt();
            // The balance is stored for every result code.
            MainManager.Instance.SpPoints = packet.GetInt();
            switch (iRet)
            {
                case 0:
                    // Success asks for page 1 again, so both the history and the balance label
                    // update.
                    MainManager.Instance.FrmMain.FrmShopPoint.RequestPointList(1);
                    return;
                case 1:
                    Util.MessageBoxShow("적립금이 부족합니다.", "적립금");
                    break;
                case 2:
                    Util.MessageBoxShow("인증에 실패하였습니다.", "적립금");
                    break;
                default:
                    Util.MessageBoxShow("송금하지 못하였습니다.", "적립금");
                    break;
            }
        }
    }
}
