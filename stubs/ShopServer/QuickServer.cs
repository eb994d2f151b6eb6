// Stand-in for the "Quick" (shop) server, TCP port QuickProtocol.SERVER_PORT (9003). It reads every
// request that QuickServerPacketManager writes, keeps what they carry in State, and answers with the
// layouts below, which the program's reader (QuickPacketProcess) follows. The header code is not checked.
//
// ANSWER LAYOUTS (server -> program). Header: int16 body size, process (the request's: 4 shop,
// 6 shop app; notices 4), type = the answer code below, int32 code 0. Fields in order, written with
// PacketMake's writers: B PutByte, I PutInt, T PutText, TS PutTextShort. Results are QuickProtocol's
// bytes: SUCCESS_* 1, FAIL_INSERT/FAIL_DELETE/FAIL_UPDATE 0, FAIL_ALREADY 2, FAIL_ORDER 3,
// FAIL_PASSWORD 9, FAIL_LOGIN/FAIL_RESULT 255, FILE_UPDATE 0. A "page" counts from 1 (0 reads as 1);
// a list answer gives B page, B pages, B count, then count rows.
//
//  1  login (to 4/0)    B result: SUCCESS_LOGIN, FAIL_PASSWORD, FAIL_LOGIN (unknown id) or FILE_UPDATE
//                       (version below the shop's min_version). Only on SUCCESS_LOGIN, the profile:
//                       I QuickCrc, T SpCode, I SpUid, T SpName, T SpAgencyName, T SpCmeTel, T Sido,
//                       I CostDefault, B ShopCostKind, I SpAddCost, I SpCostCustomer,
//                       T Lat.m_dLat, T Lat.m_dLng, T ConfigLat.m_dLat, T ConfigLat.m_dLng (invariant "37.4979"),
//                       I ShopOrderReqTime, B IsPoint, I SpPoints, B SpDistConfirm, B ShowOrderCount,
//                       B AgencyState (0 open), B ExtraState (0 none), I ExtraCost,
//                       B SpVatRate, B SpIsVatInclude, B SpVatCalc (a char, 'M'), B AutoWait, B AutoLink,
//                       T PrintLinkPos, T PinNumber, T VBank, T VirtualAccount
//  31 manager login (to 4/30)   as 1
//  13 alive (to 4/13)           no fields
//  66 new delivery order (to 4/67)  B result (SUCCESS_INSERT; FAIL_INSERT: no address, no phone number when
//                       the shop requires one, or too few points), I uid, I shop cost, T accept date "yyyy-MM-dd HH:mm:ss"
//  18 app order registered (to 4/19)  B result, I uid of the delivery order, I uid of the app order
//  9  cancel (to 4/8)   B result (SUCCESS_DELETE; FAIL_DELETE unknown uid; FAIL_ALREADY already cancelled;
//                       FAIL_ORDER allocated/picked up without is_alloc_cancel/is_pickup_cancel, or done), I uid
//  10 order state (to 4/10, and a notice on every state change)  I uid, I local_uid, B o_state (Define's
//                       codes; 100 unknown uid), T agent "id/tel", T time of that state
//  8  new app order (notice)    I uid, T order_no
//  75 local uid (to 4/74)       B result, I uid, I local_uid
//  33 cost update (to 4/32)     B result, I uid
//  32 address update (to 4/33)  B result, I uid
//  88 hall paper (to 6/88)      B result, B command, I uid, I local_uid, I table
//  84 product (to 4/84)         B result, B operation, I uid, I local_uid
//  85 customer (to 4/85)        B result, B operation, I uid
//  86 customer event (to 4/86)  B result, B operation, I customer uid
//  87 order update (to 4/87)    B result, I local uid
//  12 shop info (to 4/11)       B result: SUCCESS_UPDATE when the password is the shop's, else FAIL_PASSWORD
//  25 shop message (to 4/24)    B result, I message key
//  28 points (to 4/27)  I balance, T bank code, T bank, T bank holder, then a page of 20 rows
//                       [T date, T text, I balance before, I change, I balance after] (SShopPointLog)
//  77 driver message (to 4/76)  B result, I the order's key as sent (its local uid, or the agent's uid)
//  80 driver messages (to 4/79) I key as sent, B count, count rows [T date, T from ("shop" or the driver), TS text];
//                       kept by the order's uid (the order whose local uid is the key)
//  90, 91 transfers (to 4/90, 4/91)  I ret_code (SVirtualLog: 0 done, 1 balance too low), I amount, I balance
//  92 password (to 4/92), 93 PIN (to 4/93)  B result (FAIL_UPDATE when empty)
//  101 card result (to 4/101)   B FAIL_RESULT (the card service refuses; nothing is recorded as paid), I command
// No answer: 6/25 (app order accepted 3 / rejected 4), 4/9, 4/12 (bank), 4/23, 4/29, 4/40.
// NOTICES (no request; sent to every logged-in program, after the answer of the request that caused them):
//  20 message           I key (answer with 4/40), B seconds to show, TS text
//  26 points            I balance
//  36 driver arrival    I order uid, T driver, I seconds
//  37 agency state      B state (0 open, else stopped), B extra (0 none), I extra cost
//  78 driver message    I order uid, T driver, TS text
//  8, 10                as above
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;

namespace ShopServer
{
    class QuickSession : Session
    {
        const byte SUCCESS = 1, FAIL = 0, FAIL_ALREADY = 2, FAIL_ORDER = 3, FAIL_PASSWORD = 9, FAIL_LOGIN = 255, FAIL_RESULT = 255;
        string m_id = "", m_answer = "";

        public QuickSession(TcpClient client) : base(client) { }

        public string Id { get { return m_id; } }

        static readonly List<KeyValuePair<byte, PacketWriter>> s_notices = new List<KeyValuePair<byte, PacketWriter>>();

        /// <summary>A notice (process 4) for every logged-in program, sent by Flush after the request's answer.</summary>
        public static void Notify(byte type, PacketWriter body)
        {
            s_notices.Add(new KeyValuePair<byte, PacketWriter>(type, body));
        }

        public static void Flush()
        {
            foreach (var notice in s_notices)
                foreach (QuickSession session in State.QuickSessions)
                    session.Send(4, notice.Key, notice.Value);
            s_notices.Clear();
        }

        protected override void OnClose() { State.QuickSessions.Remove(this); }

        void Answer(byte process, byte type, PacketWriter body, string note)
        {
            Send(process, type, body);
            m_answer = " -> " + type + " " + note;
        }

        protected override void OnPacket(byte process, byte type, PacketReader r)
        {
            m_answer = "";
            Handle(process, type, r);
            Program.Log("QUICK " + m_id + " " + process + "/" + type + m_answer);
        }

        void Handle(byte process, byte type, PacketReader r)
        {
            Row shop = State.Shop;
            switch (type)
            {
                case 0:
                case 30:
                    {
                        int version = r.Short();
                        string id = r.Text(), pwd = r.Text();
                        byte result = id != shop["id"] ? FAIL_LOGIN : pwd != shop["pwd"] ? FAIL_PASSWORD
                            : version < shop.Int("min_version") ? FAIL : SUCCESS;
                        PacketWriter w = new PacketWriter().Byte(result);
                        if (result == SUCCESS)
                        {
                            m_id = id;
                            if (!State.QuickSessions.Contains(this))
                                State.QuickSessions.Add(this);
                            w.Int(Environment.TickCount & 0x7fff | 1).Text(shop["sp_code"]).Int(shop.Int("sp_uid"))
                                .Text(shop["sp_name"]).Text(shop["agency_name"]).Text(shop["cme_tel"]).Text(shop["sido"])
                                .Int(shop.Int("cost_default")).Byte(shop.Int("cost_kind")).Int(shop.Int("add_cost")).Int(shop.Int("cost_customer"))
                                .Text(shop["lat"]).Text(shop["lng"]).Text(shop["config_lat"]).Text(shop["config_lng"])
                                .Int(shop.Int("order_req_time")).Byte(shop.Int("is_point")).Int(shop.Int("points"))
                                .Byte(shop.Int("dist_confirm")).Byte(shop.Int("show_order_count"))
                                .Byte(shop.Int("agency_state")).Byte(shop.Int("extra_state")).Int(shop.Int("extra_cost"))
                                .Byte(shop.Int("vat_rate")).Byte(shop.Int("vat_include")).Byte(shop["vat_calc"].FirstOrDefault())
                                .Byte(shop.Int("auto_wait")).Byte(shop.Int("auto_link"))
                                .Text(shop["print_link_pos"]).Text(shop["pin"]).Text(shop["vbank"]).Text(shop["virtual_account"]);
                        }
                        Answer(process, (byte)(type + 1), w, "login " + id + " result " + result);
                        break;
                    }
                case 13:
                    Send(process, 13, new PacketWriter());
                    break;
                case 67:
                    NewOrder(process, r);
                    break;
                case 19:
                    {
                        r.Int();
                        Row app = State.Find(State.ApiOrders, "uid", r.Int().ToString());
                        r.Text();
                        string addr = r.Text();
                        Row order = NewOrderRow(r.Text(), addr);
                        order["order_cost"] = r.Int().ToString();
                        order["pay_type"] = r.Byte().ToString();
                        r.Text();
                        r.Text();
                        order["lat"] = r.Text();
                        order["lng"] = r.Text();
                        order["c_code"] = r.Text();
                        order["accept_name"] = r.Text();
                        order["order_paper"] = r.TextShort();
                        order["sp_memo"] = r.TextShort();
                        order["is_tel_order"] = "0";
                        order["o_dist"] = State.DistanceFromShop(order["lat"], order["lng"]).ToString();
                        order["o_cost"] = State.CostFor(order.Int("o_dist")).ToString();
                        if (app != null)
                            app["o_state"] = "2";
                        Answer(process, 18, new PacketWriter().Byte(SUCCESS).Int(order.Int("uid")).Int(app == null ? 0 : app.Int("uid")),
                            "app order registered as " + order["uid"]);
                        break;
                    }
                case 25:
                    {
                        Row app = State.Find(State.ApiOrders, "uid", r.Int().ToString());
                        byte status = r.Byte();
                        if (app != null)
                        {
                            app["o_state"] = status == 3 ? "2" : "51";
                            app["time_reserve"] = r.Byte().ToString();
                        }
                        break;
                    }
                case 8:
                    Cancel(process, r.Int());
                    break;
                case 10:
                    Send(process, 10, StateOf(r.Int(), null));
                    break;
                case 9:
                    State.Record("ack", r.Byte() + " " + r.Int() + " " + r.Byte());
                    break;
                case 74:
                    {
                        int uid = r.Int(), local = r.Int();
                        Row order = State.Find(State.Orders, "uid", uid.ToString());
                        if (order != null)
                            order["local_uid"] = local.ToString();
                        Answer(process, 75, new PacketWriter().Byte(order != null ? SUCCESS : FAIL).Int(uid).Int(local), "local uid");
                        break;
                    }
                case 32:
                    {
                        int uid = r.Int();
                        Row order = State.Find(State.Orders, "uid", uid.ToString());
                        int cost = r.Int(), payState = r.Int(), payKind = r.Int();
                        if (order != null)
                        {
                            order["order_cost"] = cost.ToString();
                            order["is_card_auth"] = payState.ToString();
                            order["pay_type"] = payKind.ToString();
                        }
                        Answer(process, 33, new PacketWriter().Byte(order != null ? SUCCESS : FAIL).Int(uid), "cost update");
                        break;
                    }
                case 33:
                    {
                        int uid = r.Int();
                        Row order = State.Find(State.Orders, "uid", uid.ToString()) ?? new Row();
                        order["order_cost"] = r.Int().ToString();
                        order["is_card_auth"] = r.Int().ToString();
                        order["pay_type"] = r.Int().ToString();
                        order["o_addr"] = r.Text();
                        order["o_cost"] = r.Int().ToString();
                        order["sp_memo"] = r.Text();
                        order["lat"] = r.Text();
                        order["lng"] = r.Text();
                        order["customer_tel"] = r.Text();
                        order["extra_cost"] = r.Int().ToString();
                        order["c_code"] = r.Text();
                        order["order_paper"] = r.TextShort();
                        Answer(process, 32, new PacketWriter().Byte(order.ContainsKey("uid") ? SUCCESS : FAIL).Int(uid), "address update");
                        break;
                    }
                case 88:
                    HallPaper(process, r);
                    break;
                case 84:
                    Product(process, r);
                    break;
                case 85:
                    {
                        byte op = r.Byte();
                        r.Text();
                        r.Int();
                        Row customer = Customer(r.Text(), op);
                        customer["phone"] = r.Text();
                        customer["_card_no"] = r.Text();
                        customer["_sido"] = r.Text();
                        customer["_gu"] = r.Text();
                        customer["addr1"] = r.Text();
                        customer["addr2"] = r.Text();
                        customer["_simple_addr"] = r.Text();
                        r.Text();
                        customer["_memo"] = r.Text();
                        customer["_name"] = r.Text();
                        customer["_order_min"] = r.Int().ToString();
                        customer["_gubun"] = r.Text();
                        customer["_monthly"] = r.Int().ToString();
                        customer["_email"] = r.Text();
                        r.Int();
                        customer["order_count"] = r.Int().ToString();
                        customer["pt"] = r.Int().ToString();
                        customer["lat"] = r.Text();
                        customer["lng"] = r.Text();
                        Answer(process, 85, new PacketWriter().Byte(customer["tel"] != "" ? SUCCESS : FAIL).Byte(op).Int(customer.Int("uid")), "customer " + customer["tel"]);
                        break;
                    }
                case 29:
                    {
                        Row customer = Customer(r.Text(), 0);
                        customer["_sido"] = r.Text();
                        customer["_gu"] = r.Text();
                        customer["addr1"] = r.Text();
                        customer["addr2"] = r.Text();
                        break;
                    }
                case 86:
                    {
                        byte op = r.Byte();
                        r.Text();
                        int customer = r.Int();
                        string kind = r.Text();
                        State.Events.RemoveAll(e => e.Int("customer_uid") == customer && e["event_type"] == kind);
                        if (op != 2)
                            State.Events.Add(new Row { ["customer_uid"] = customer.ToString(), ["event_type"] = kind, ["date_type"] = r.Text(), ["event_date"] = r.Text() });
                        Answer(process, 86, new PacketWriter().Byte(SUCCESS).Byte(op).Int(customer), "customer event");
                        break;
                    }
                case 87:
                    {
                        int local = r.Int();
                        bool found = State.Find(State.HallPapers, "local_uid", local.ToString()) != null || State.Find(State.Orders, "local_uid", local.ToString()) != null;
                        Answer(process, 87, new PacketWriter().Byte(found ? SUCCESS : FAIL).Int(local), "order update");
                        break;
                    }
                case 11:
                    Answer(process, 12, new PacketWriter().Byte(r.Text() == shop["pwd"] ? SUCCESS : FAIL_PASSWORD), "shop info");
                    break;
                case 12:
                    shop["bank_code"] = r.Text();
                    shop["bank"] = r.Text();
                    shop["bank_name"] = r.Text();
                    break;
                case 23:
                    State.Record("latlng_error", r.Text());
                    break;
                case 24:
                    {
                        Row msg = new Row { ["key"] = State.NewUid().ToString(), ["from"] = "shop", ["date"] = State.Now(), ["text"] = r.TextShort() };
                        State.Messages.Add(msg);
                        Answer(process, 25, new PacketWriter().Byte(SUCCESS).Int(msg.Int("key")), "shop message");
                        break;
                    }
                case 27:
                    {
                        string from = r.Text(), to = r.Text();
                        PacketWriter w = new PacketWriter().Int(shop.Int("points")).Text(shop["bank_code"]).Text(shop["bank"]).Text(shop["bank_name"]);
                        List<Row> rows = State.PointLog.Where(p => InRange(p["date"], from, to)).ToList();
                        Page(w, rows, r.Byte(), 20, (p, x) => x.Text(p["date"]).Text(p["msg"]).Int(p.Int("now_point")).Int(p.Int("point")).Int(p.Int("end_point")));
                        Answer(process, 28, w, "points " + rows.Count);
                        break;
                    }
                case 40:
                    {
                        Row msg = State.Find(State.Messages, "key", r.Int().ToString());
                        if (msg != null)
                            msg["_read"] = State.Now();
                        break;
                    }
                case 76:
                    {
                        int key = r.Int();
                        r.Text();
                        State.DriverMsgs.Add(new Row { ["uid"] = OrderUid(key), ["date"] = State.Now(), ["from"] = "shop", ["text"] = r.TextShort(), ["agent"] = r.Int().ToString() });
                        Answer(process, 77, new PacketWriter().Byte(SUCCESS).Int(key), "driver message");
                        break;
                    }
                case 79:
                    {
                        int key = r.Int();
                        List<Row> rows = State.DriverMsgs.Where(m => m["uid"] == OrderUid(key)).ToList();
                        PacketWriter w = new PacketWriter().Int(key).Byte(rows.Count);
                        foreach (Row m in rows)
                            w.Text(m["date"]).Text(m["from"]).TextShort(m["text"]);
                        Answer(process, 80, w, "driver messages " + rows.Count);
                        break;
                    }
                case 90:
                case 91:
                    {
                        string from = r.Text();
                        byte fromClass = r.Byte();
                        string to = "";
                        if (type == 90)
                        {
                            r.Byte();
                            r.Text();
                            to = r.Text();
                            r.Byte();
                        }
                        int amount = r.Int();
                        string memo = r.Text();
                        bool fromShop = from == shop["sp_code"] || from == shop["id"];
                        int ret = fromShop && amount > shop.Int("points") ? 1 : 0;
                        if (ret == 0 && fromShop)
                            State.AddPoints(-amount, memo + " -> " + (type == 90 ? to : "계좌"));
                        else if (ret == 0 && (to == shop["sp_code"] || to == shop["id"]))
                            State.AddPoints(amount, memo + " <- " + from);
                        Answer(process, type, new PacketWriter().Int(ret).Int(amount).Int(shop.Int("points")), "transfer " + amount + " ret " + ret);
                        break;
                    }
                case 92:
                case 93:
                    {
                        string text = r.Text();
                        if (text != "")
                            shop[type == 92 ? "pwd" : "pin"] = text;
                        Answer(process, type, new PacketWriter().Byte(text != "" ? SUCCESS : FAIL), type == 92 ? "password" : "PIN");
                        break;
                    }
                case 101:
                    Answer(process, 101, new PacketWriter().Byte(FAIL_RESULT).Int(r.Int()), "card refused");
                    break;
                default:
                    m_answer = " unknown request";
                    break;
            }
        }

        /// <summary>Driver messages are kept by order uid: the program names the order by its local uid (the agent's uid when it has none).</summary>
        static string OrderUid(int key)
        {
            Row order = key == 0 ? null : State.Find(State.Orders, "local_uid", key.ToString());
            return order != null ? order["uid"] : key.ToString();
        }

        /// <summary>A new delivery order row, with a uid, in the state "accepted".</summary>
        static Row NewOrderRow(string tel, string addr)
        {
            Row shop = State.Shop;
            Row order = new Row();
            foreach (string key in HttpServer.DeliveryKeys)
                order[key] = "";
            order["uid"] = State.NewUid().ToString();
            order["local_uid"] = "0";
            order["o_state"] = "2";
            order["o_date"] = State.Now();
            order["customer_tel"] = tel;
            order["o_addr"] = addr;
            order["cost_customer"] = shop["cost_customer"];
            order["req_time"] = "0";
            order["is_card_auth"] = "0";
            order["is_tel_order"] = "1";
            bool extra = shop.Int("extra_state") != 0;
            order["is_extra"] = extra ? "1" : "0";
            order["extra_cost"] = extra ? shop["extra_cost"] : "0";
            order["is_ready"] = "0";
            order["o_account"] = "0";
            order["is_vat"] = shop["vat_include"];
            order["vat_rate"] = shop["vat_rate"];
            order["vat_calc"] = shop["vat_calc"];
            order["sp_call_cost"] = shop["sp_call_cost"];
            State.Orders.Add(order);
            return order;
        }

        void NewOrder(byte process, PacketReader r)
        {
            Row shop = State.Shop;
            r.Int();
            string tel = r.Text(), addr = r.TextInt();
            byte payType = r.Byte();
            string lat = r.Text(), lng = r.Text();
            byte reserve = r.Byte(), reserveTime = r.Byte(), reqTime = r.Byte();
            int price = r.Int();
            r.Text();
            int dist = r.Int(), cost = r.Int();
            r.Text();
            string orderNo = r.Text(), accept = r.Text(), memo = r.TextShort(), paper = r.TextShort();

            bool isPoint = shop.Int("is_point") == 1;
            string refusal = addr.Trim().Length < 2 ? "no address"
                : shop.Int("is_requir_tel") > 0 && tel.Length < 5 ? "no phone number"
                : isPoint && shop.Int("points") < cost + shop.Int("add_cost") ? "too few points" : null;
            if (refusal != null)
            {
                Answer(process, 66, new PacketWriter().Byte(FAIL).Int(0).Int(cost).Text(State.Now()), "refused: " + refusal);
                return;
            }
            Row order = NewOrderRow(tel, addr);
            // The program sets the reserve byte for every order with a request time (Util.CallDelivery): only a
            // reservation time makes a reserved order.
            order["o_state"] = reserveTime > 0 ? "1" : "2";
            order["_reserve"] = reserve.ToString();
            order["pay_type"] = payType.ToString();
            order["lat"] = lat;
            order["lng"] = lng;
            order["_reserve_time"] = reserveTime.ToString();
            order["req_time"] = reqTime.ToString();
            order["order_cost"] = price.ToString();
            order["o_dist"] = dist.ToString();
            order["o_cost"] = cost.ToString();
            order["c_code"] = orderNo;
            order["accept_name"] = accept;
            order["sp_memo"] = memo;
            order["order_paper"] = paper;
            int rate = shop.Int("vat_rate");
            order["sp_vat"] = (rate <= 0 ? 0 : shop.Int("vat_include") == 1 ? cost * rate / (100 + rate) : cost * rate / 100).ToString();
            Answer(process, 66, new PacketWriter().Byte(SUCCESS).Int(order.Int("uid")).Int(cost).Text(order["o_date"]), "order " + order["uid"] + " " + addr);
            if (isPoint)
                State.AddPoints(-(cost + shop.Int("add_cost")), "배달 접수 " + order["uid"]);
        }

        void Cancel(byte process, int uid)
        {
            Row shop = State.Shop;
            Row order = State.Find(State.Orders, "uid", uid.ToString());
            int state = order == null ? 0 : order.Int("o_state");
            byte result = order == null ? FAIL
                : state >= 51 ? FAIL_ALREADY
                : (state == 5 && shop.Int("is_alloc_cancel") == 0) || (state == 6 && shop.Int("is_pickup_cancel") == 0) || state == 9 || state == 10 ? FAIL_ORDER
                : SUCCESS;
            Answer(process, 9, new PacketWriter().Byte(result).Int(uid), "cancel " + uid + " result " + result);
            if (result == SUCCESS)
            {
                SetState(order, "51", "");
                if (shop.Int("is_point") == 1)
                    State.AddPoints(order.Int("o_cost") + shop.Int("add_cost"), "배달 취소 " + uid);
            }
        }

        /// <summary>Changes an order's state, stamps the state's time and tells the programs (notice 10).</summary>
        public static void SetState(Row order, string state, string agent)
        {
            order["o_state"] = state;
            if (agent != "")
            {
                order["agent"] = agent;
                order["o_agent_id"] = agent.Split('/')[0];
            }
            string timeKey = state == "6" ? "time_pickup" : state == "9" ? "time_arrived" : state == "10" ? "time_completed"
                : State.Int(state) >= 51 ? "cancel_time" : null;
            if (timeKey != null)
                order[timeKey] = State.Now();
            Notify(10, StateOf(order.Int("uid"), order));
        }

        static PacketWriter StateOf(int uid, Row order)
        {
            if (order == null)
                order = State.Find(State.Orders, "uid", uid.ToString()) ?? new Row { ["o_state"] = "100" };
            string time = new[] { order["cancel_time"], order["time_completed"], order["time_arrived"], order["time_pickup"], order["o_date"] }
                .FirstOrDefault(t => !string.IsNullOrEmpty(t)) ?? "";
            return new PacketWriter().Int(uid).Int(order.Int("local_uid")).Byte(order.Int("o_state")).Text(order["agent"]).Text(time);
        }

        static void Page(PacketWriter w, List<Row> rows, byte page, int size, Action<Row, PacketWriter> write)
        {
            int pages = Math.Max(1, (rows.Count + size - 1) / size);
            page = Math.Max(page, (byte)1);
            List<Row> part = rows.Skip((page - 1) * size).Take(size).ToList();
            w.Byte(page).Byte(pages).Byte(part.Count);
            foreach (Row row in part)
                write(row, w);
        }

        static bool InRange(string date, string from, string to)
        {
            string day = date.Length >= 10 ? date.Substring(0, 10) : date;
            return (from.Length < 8 || string.CompareOrdinal(day, from) >= 0) && (to.Length < 8 || string.CompareOrdinal(day, to.Substring(0, Math.Min(10, to.Length))) <= 0);
        }

        /// <summary>The customer with this phone number (added when new); operation 2 deletes it.</summary>
        static Row Customer(string tel, byte op)
        {
            Row customer = State.Find(State.Customers, "tel", tel);
            if (op == 2)
            {
                if (customer != null)
                    State.Customers.Remove(customer);
                return customer ?? new Row { ["tel"] = "" };
            }
            if (customer == null && tel != "")
            {
                customer = new Row { ["uid"] = State.NewUid().ToString(), ["tel"] = tel, ["order_count"] = "0", ["pt"] = "0", ["start_date"] = "", ["last_date"] = "", ["lat"] = "0", ["lng"] = "0" };
                State.Customers.Add(customer);
            }
            return customer ?? new Row { ["tel"] = "" };
        }

        void HallPaper(byte process, PacketReader r)
        {
            byte cmd = r.Byte();
            r.Text();
            int uid = r.Int(), local = r.Int();
            Row paper = cmd == 0 ? null : State.HallPapers.FirstOrDefault(p => uid > 0 ? p.Int("uid") == uid : p.Int("local_uid") == local);
            if (cmd == 0)
            {
                paper = new Row { ["uid"] = State.NewUid().ToString(), ["user_id"] = null, ["reserve_name"] = null, ["memo"] = "", ["discount_amt"] = "0" };
                paper["local_uid"] = paper["uid"];
                State.HallPapers.Add(paper);
            }
            if (paper == null)
            {
                Answer(process, 88, new PacketWriter().Byte(FAIL).Byte(cmd).Int(uid).Int(local).Int(0), "hall paper not found");
                return;
            }
            paper["table_num"] = r.Int().ToString();
            r.Text();
            paper["o_state"] = r.Int().ToString();
            paper["time_accept"] = r.Text();
            paper["order_price"] = paper["origin_price"] = r.Int().ToString();
            paper["order_point"] = r.Int().ToString();
            paper["o_name"] = r.Text();
            paper["time_reserve"] = r.Text();
            paper["pay_type"] = r.Int().ToString();
            paper["accept_name"] = r.Text();
            paper["customer_tel"] = r.Text();
            paper["order_day_count"] = r.Int().ToString();
            r.Text();
            paper["reserve_man"] = r.Int().ToString();
            paper["reserve_flag"] = r.Byte().ToString();
            paper["is_pay"] = r.Byte().ToString();
            paper["start_state"] = r.Byte().ToString();
            paper["_pay_state"] = r.Byte().ToString();
            paper["order_list"] = r.TextShort();
            paper["sp_memo"] = r.TextShort();
            if (cmd == 2)
                paper["_deleted"] = State.Now();
            Answer(process, 88, new PacketWriter().Byte(SUCCESS).Byte(cmd).Int(paper.Int("uid")).Int(paper.Int("local_uid")).Int(paper.Int("table_num")),
                "hall paper " + cmd + " table " + paper["table_num"]);
        }

        void Product(byte process, PacketReader r)
        {
            byte op = r.Byte();
            r.Text();
            int menuUid = r.Int(), local = r.Int();
            Row product = op == 0 ? null : State.Find(State.Products, "local_uid", local.ToString());
            if (op == 0)
            {
                product = new Row { ["uid"] = State.NewUid().ToString(), ["path_image"] = "" };
                product["local_uid"] = product["uid"];
                State.Products.Add(product);
            }
            if (product == null || op == 2)
            {
                if (product != null)
                    State.Products.Remove(product);
                Answer(process, 84, new PacketWriter().Byte(product != null ? SUCCESS : FAIL).Byte(op).Int(product == null ? 0 : product.Int("uid")).Int(local), "product " + op + " " + local);
                return;
            }
            product["menu_uid"] = menuUid.ToString();
            product["_depth"] = r.Int().ToString();
            product["c_name"] = r.Text();
            product["c_price"] = r.Int().ToString();
            product["pt"] = r.Int().ToString();
            product["level_point"] = r.Int().ToString();
            product["ready_time"] = r.Int().ToString();
            product["ready_time_count"] = r.Int().ToString();
            product["order_num"] = r.Int().ToString();
            product["_bowl"] = r.Int().ToString();
            product["gubun"] = r.Text();
            r.Text();
            product["type_sale"] = r.Byte().ToString();
            Answer(process, 84, new PacketWriter().Byte(SUCCESS).Byte(op).Int(product.Int("uid")).Int(product.Int("local_uid")), "product " + product["c_name"]);
        }
    }
}
