// Stand-in for the shop's web API (http://<Define.sServerPHP>/Shop/*.php) and the outside web
// services that SelsaTo calls: the order push (/api/pushOrderInfo.json), the card gateway's cancel
// (/paymentgateway/cancelPayment.do), the geocoder (/v2/local/search/address.json, Kakao's reply shape,
// from the data file's addresses) and the internet-order fetch (a POST with cod_id= to any other path).
// Answers are JSON whose values are strings, computed from State; the card services refuse.
// /admin/* are the stand-in's own commands (README): they post orders and push the servers' notices.
// Query strings arrive as the program writes them (not URL-encoded, or WebUtility.UrlEncode'd);
// percent escapes are UTF-8, except the card gateway's euc-kr.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Newtonsoft.Json;

namespace ShopServer
{
    static class HttpServer
    {
        public static readonly string[] DeliveryKeys = ("uid local_uid order_paper o_state o_addr o_cost o_dist cost_customer agent o_date order_cost "
            + "time_arrived time_completed time_pickup cancel_time order_day_count order_month_count order_total_count customer_tel req_time "
            + "card_auth_date card_auth_num member_name pay_type sp_memo accept_name is_card_auth is_tel_order is_extra extra_cost c_code lat lng "
            + "is_ready o_account sp_vat is_vat vat_rate vat_calc sp_call_cost o_agent_id").Split(' ');

        /// <summary>Serves the port; logs the line once it listens (a waiting test reads it).</summary>
        public static void Run(int port, string started)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Program.Log(started);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        static void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath;
            if (ServeUpdateFile(context, path))
                return;
            int code = 200;
            object reply;
            try
            {
                Row q = Params(request, path);
                lock (State.Lock)
                {
                    reply = Dispatch(path, q, ref code);
                    QuickSession.Flush();
                }
            }
            catch (Exception e)
            {
                code = 500;
                reply = new Row { ["status"] = "0", ["error"] = e.Message };
            }
            byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply));
            try
            {
                context.Response.StatusCode = code;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (ObjectDisposedException)
            {
                // Mono's HttpListener has already answered 411 to a POST without a length (Mono's
                // HttpWebRequest sends a POST with no body so; the order push does).
                code = 411;
            }
            string url = request.RawUrl.Length > 160 ? request.RawUrl.Substring(0, 160) + "..." : request.RawUrl;
            Program.Log("HTTP " + request.HttpMethod + " " + url + " -> " + code);
        }

        /// <summary>The updater's files: /update/&lt;name&gt; is the file of that name in the update folder beside the exe, as it is (404 if none).</summary>
        static bool ServeUpdateFile(HttpListenerContext context, string path)
        {
            if (!path.StartsWith("/update/"))
                return false;
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "update", Path.GetFileName(path));
            byte[] body = File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
            context.Response.StatusCode = File.Exists(file) ? 200 : 404;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
            Program.Log("HTTP " + context.Request.HttpMethod + " " + path + " -> " + context.Response.StatusCode);
            return true;
        }

        /// <summary>The query and form fields; '+' reads as a space, as PHP reads it.</summary>
        static Row Params(HttpListenerRequest request, string path)
        {
            Encoding enc = path.EndsWith("cancelPayment.do") ? Encoding.GetEncoding(949) : Encoding.UTF8;
            string raw = request.RawUrl.Contains("?") ? request.RawUrl.Substring(request.RawUrl.IndexOf('?') + 1) : "";
            if (request.HasEntityBody)
                using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    raw += "&" + reader.ReadToEnd();
            Row q = new Row();
            foreach (string pair in raw.Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0)
                    q[HttpUtility.UrlDecode(pair.Substring(0, eq), enc)] = HttpUtility.UrlDecode(pair.Substring(eq + 1), enc);
            }
            q["_method"] = request.HttpMethod;
            return q;
        }

        static object Ok(IEnumerable<Row> rows) { return new Dictionary<string, object> { ["status"] = "1", ["data"] = rows.Select(r => r.Public()).ToList() }; }
        static object Ok(Row row) { return Ok(new[] { row }); }
        static object Refuse() { return new Dictionary<string, object> { ["status"] = "0", ["data"] = new object[0] }; }
        static object Status(ref int code, int value) { code = value; return new Row { ["status"] = value == 200 ? "1" : "0" }; }

        static object Dispatch(string path, Row q, ref int code)
        {
            Row shop = State.Shop;
            string spCode = q.ContainsKey("sp_code") ? q["sp_code"] : q.ContainsKey("shop_code") ? q["shop_code"] : shop["sp_code"];
            if (spCode != shop["sp_code"] && !path.StartsWith("/admin/"))
            {
                code = 403;
                return Refuse();
            }
            switch (path)
            {
                case "/Shop/jsonShopCallCount5.php": return Ok(Header());
                case "/Shop/jsonShopDeliveryList2.php": return Ok(State.Orders.Select(DeliveryRow));
                case "/Shop/jsonShopDeliveryApiList.php": return Ok(State.ApiOrders);
                case "/Shop/jsonShopHallTableList.php": return Ok(State.HallPapers.Where(p => !p.ContainsKey("_deleted")));
                case "/Shop/jsonOrderListApiNew.php":
                case "/Shop/jsonOrderListApiBaemin.php":
                case "/Shop/jsonOrderListCydaTo.php": return ApiOrder(q, q["shop_memo"], q["sp_memo"], ref code);
                case "/Shop/jsonOrderListAngelSoft2.php": return ApiOrder(q, q["order_paper"], q["shop_memo"], ref code);
                case "/Shop/jsonTableAccount.php":
                    {
                        Row paper = State.Find(State.HallPapers, "local_uid", q["varint"]);
                        if (paper == null)
                            return Status(ref code, 404);
                        paper["is_pay"] = "1";
                        paper["o_state"] = "10";
                        paper["_account"] = q["o_account"];
                        return Ok(paper);
                    }
                case "/Shop/Post/jsonShopOrderParsing1.php": return ParseBill(q["order_data"], q["partner_code"]);
                case "/Shop/jsonShopCustomerList.php":
                    {
                        int page = Math.Max(1, q.Int("page"));
                        object reply = Ok(State.Customers.Skip((page - 1) * 500).Take(500).Select(CustomerRow));
                        ((Dictionary<string, object>)reply)["totalCount"] = State.Customers.Count.ToString();
                        return reply;
                    }
                case "/Shop/jsonShopProductList2.php": return Ok(State.Products.Select(ProductRow));
                case "/Shop/jsonShopMenuClass2.php": return Ok(State.MenuClasses);
                case "/Shop/requestMenuClass2.php": return new Row { ["result"] = MenuClass(q) };
                case "/Shop/jsonShopAreaCostMst.php": return Ok(State.AreaMst);
                case "/Shop/jsonShopAreaCostDtl.php": return Ok(State.AreaDtl);
                case "/Shop/jsonAgencyCostList.php": return Ok(State.DistCost);
                case "/Shop/jsonShopDongCostList.php": return Ok(State.DongCost);
                case "/Shop/jsonShopCallLimit.php": return new Row { ["result"] = CallLimit() };
                case "/v2/local/search/address.json": return Geocode(q["query"], q.ContainsKey("size") ? q.Int("size") : 10);
                case "/Shop/jsonAgencyIsExtra.php": return new Row { ["code"] = shop.Int("extra_state") != 0 ? shop["extra_cost"] : "0" };
                case "/Shop/jsonAgencyExtraCost.php": return new Row { ["cost"] = (q.Int("cost") + (shop.Int("extra_state") != 0 ? shop.Int("extra_cost") : 0)).ToString() };
                case "/Shop/jsonShopHallTableMirror.php":
                    {
                        Row paper = State.Find(State.HallPapers, "local_uid", q["local_uid"]);
                        if (paper != null)
                            paper["_mirrored"] = State.Now();
                        return new Row { ["result"] = paper != null ? "1" : "-1" };
                    }
                case "/Shop/jsonBoardList.php": return Ok(State.Boards);
                case "/Shop/jsonBoardShopNotice.php":
                    return shop["sp_code"].StartsWith(q["agency_code"]) && q["agency_code"].Length > 0 ? Ok(State.Boards.Where(b => b["valid"] == "1")) : Refuse();
                case "/Shop/jsonBoardLinkCount.php":
                    {
                        Row board = State.Find(State.Boards, "uid", q["uid"]);
                        if (board == null)
                            return Status(ref code, 404);
                        board["_clicks"] = (board.Int("_clicks") + 1).ToString();
                        return Status(ref code, 200);
                    }
                case "/Shop/jsonShopReportChartStatic.php": return Ok(Report(q, false));
                case "/Shop/jsonShopReportCustomerStatic.php": return Ok(Report(q, true));
                case "/Shop/jsonShopCFour.php": return Ok(new Row { ["c_card"] = "0" });
                case "/Shop/limit_card.php": return Ok(new Row { ["ret"] = "2" });
                case "/paymentgateway/cancelPayment.do":
                    return new Row { ["REP_CODE"] = "9999", ["REP_MSG"] = "거래거절", ["REP_AUTH_NO"] = "", ["REP_BANK"] = "" };
                case "/Shop/jsonLog.php": State.Record("log", q["filename"] + ": " + q["log"]); return Status(ref code, 200);
                case "/Shop/jsonShopWinVer.php": shop["win_ver"] = q["win_ver"]; return Status(ref code, 200);
                case "/Shop/jsonOrderApiUse.php": shop["order_api_use"] = q["flag_link"]; return Status(ref code, 200);
                case "/trans/hellowd/Callback.php": return Status(ref code, State.Find(State.Orders, "uid", q["ORDER_UID"]) != null ? 200 : 404);
                case "/api/pushOrderInfo.json":
                    State.Record("push", q["userId"] + " " + q["title"] + " " + q["message"] + " " + q["oState"]);
                    return new Row { ["status"] = q["userId"] != "" ? "1" : "0" };
            }
            if (path.StartsWith("/admin/"))
                return Admin(path.Substring(7), q, ref code);
            if (q.ContainsKey("cod_id"))
                return InternetOrder(q["cod_id"]);
            return Status(ref code, 404);
        }

        /// <summary>The shop's call limits: L001 when today's orders reach day_limit, L002 when this month's reach month_limit (0: none), else L000.</summary>
        static string CallLimit()
        {
            Row shop = State.Shop;
            List<Row> orders = State.Orders.Where(o => o.Int("o_state") < 51).ToList();
            Func<string, string, bool> reached = (limit, prefix) => shop.Int(limit) > 0 && orders.Count(o => o["o_date"].StartsWith(DateTime.Now.ToString(prefix))) >= shop.Int(limit);
            return reached("day_limit", "yyyy-MM-dd") ? "L001" : reached("month_limit", "yyyy-MM") ? "L002" : "L000";
        }

        /// <summary>The geocoder (Kakao's address search): the addresses whose lot words (after the sido and gu), road words
        /// or building name all stand among the query's words (the part before '/', split at spaces and commas).</summary>
        static object Geocode(string query, int size)
        {
            string[] words = query.Split('/')[0].Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            Func<string, bool> within = key => key.Length > 0 && key.Split(' ').Skip(2).All(words.Contains);
            var documents = State.Addresses.Where(a => within(a["addr"]) || within(a["road"]) || (a["building"] != "" && words.Contains(a["building"]))).Take(size)
                .Select(a => new Dictionary<string, object>
                {
                    ["address_name"] = a["addr"], ["x"] = a["lng"], ["y"] = a["lat"],
                    ["road_address"] = a["road"] == "" ? null : new Row { ["address_name"] = a["road"], ["building_name"] = a["building"] },
                });
            // The reply holds only documents. Kakao's address search also returns a meta object
            // (total_count, pageable_count, is_end) and refuses a request that lacks its KakaoAK
            // Authorization header, but this code never reads request headers and also ignores the
            // page parameter.
            return new Dictionary<string, object> { ["documents"] = documents.ToList() };
        }

        /// <summary>The header poll: counts of the orders, the agency's load and the shop's settings.</summary>
        static Row Header()
        {
            Row shop = State.Shop;
            List<int> states = State.Orders.Select(o => o.Int("o_state")).ToList();
            int open = states.Count(s => s == 2 || s == 5 || s == 6), agents = shop.Int("agents");
            List<int> minutes = State.Orders.Where(o => o["time_completed"] != "")
                .Select(o => (int)(DateTime.Parse(o["time_completed"]) - DateTime.Parse(o["o_date"])).TotalMinutes).ToList();
            Row row = new Row
            {
                ["tcount"] = states.Count(s => s < 51).ToString(),
                ["stat2"] = states.Count(s => s == 2).ToString(),
                ["stat56"] = states.Count(s => s == 5 || s == 6).ToString(),
                ["agents"] = shop["agents"],
                ["stat"] = (agents == 0 || open <= agents ? 1 : open <= 2 * agents ? 2 : 3).ToString(),
                ["points"] = shop["points"],
                ["totalCount"] = states.Count.ToString(),
                ["stateAll"] = open.ToString(),
                ["stateSum"] = (states.Sum() + State.ApiOrders.Sum(o => o.Int("o_state"))).ToString(),
                ["ver"] = shop["ver"],
                ["memo"] = shop["ver_memo"],
                ["server_time"] = State.Now(),
                ["rt"] = minutes.Count.ToString(),
                ["elapsed"] = minutes.Count > 0 ? ((int)minutes.Average()).ToString() : "0",
                ["elapmin"] = minutes.Count > 0 ? minutes.Min().ToString() : "0",
                ["elapmax"] = minutes.Count > 0 ? minutes.Max().ToString() : "0",
            };
            foreach (string key in ("jalririx_link dist_rate dist_display_type is_alloc_cancel is_pickup_cancel is_requir_tel order_delay is_dong_extra "
                + "code_extra call_center_tel baemin_key virtualcomport shop_limit sp_detail_addr c_card elapavg").Split(' '))
                row[key] = shop[key];
            return row;
        }

        static Row DeliveryRow(Row order)
        {
            Row row = order.Public();
            DateTime now = DateTime.Now;
            List<Row> same = State.OrdersOf(order["customer_tel"]).ToList();
            row["order_total_count"] = same.Count.ToString();
            row["order_month_count"] = same.Count(o => o["o_date"].StartsWith(now.ToString("yyyy-MM"))).ToString();
            row["order_day_count"] = same.Count(o => o["o_date"].StartsWith(now.ToString("yyyy-MM-dd"))).ToString();
            return row;
        }

        /// <summary>A customer with its order count and first/last order dates taken from the orders too.</summary>
        static Row CustomerRow(Row customer)
        {
            Row row = new Row();
            foreach (string key in "uid tel phone addr1 addr2 order_count pt start_date last_date lat lng".Split(' '))
                row[key] = customer[key];
            List<string> dates = State.OrdersOf(customer["tel"]).Select(o => o["o_date"].Substring(0, 10)).ToList();
            row["order_count"] = (customer.Int("order_count") + dates.Count).ToString();
            if (dates.Count > 0)
            {
                row["start_date"] = customer["start_date"] != "" ? customer["start_date"] : dates.Min();
                row["last_date"] = dates.Max();
            }
            return row;
        }

        static Row ProductRow(Row product)
        {
            Row row = product.Public();
            Row menu = State.Find(State.MenuClasses, "uid", product["menu_uid"]) ?? new Row();
            row["menu_name"] = menu["menu_name"];
            foreach (string key in new[] { "color_r", "color_g", "color_b" })
                row[key] = menu[key] != "" ? menu[key] : "0";
            return row;
        }

        /// <summary>requestMenuClass2: by name, cmd 0 adds (or changes), 1 changes, 2 deletes; the class uid, or -1.</summary>
        static string MenuClass(Row q)
        {
            Row menu = State.Find(State.MenuClasses, "menu_name", q["menu_name"]);
            string cmd = q["cmd"];
            if (q["menu_name"] == "" || (menu == null && cmd != "0"))
                return "-1";
            if (cmd == "2")
            {
                State.MenuClasses.Remove(menu);
                return menu["uid"];
            }
            if (menu == null)
            {
                menu = new Row { ["uid"] = State.NewUid().ToString(), ["menu_name"] = q["menu_name"] };
                State.MenuClasses.Add(menu);
            }
            foreach (string key in new[] { "order_num", "menu_memo", "color_r", "color_g", "color_b" })
                menu[key] = q[key];
            return menu["uid"];
        }

        /// <summary>The app-order scripts: ins (a new app order, notice 8), inswait (a held order),
        /// set (registered), wait (held), can (cancelled); varint is the order's uid, but the pay type for
        /// ins and inswait (pay_type, where sent, comes first).</summary>
        static object ApiOrder(Row q, string paper, string memo, ref int code)
        {
            string cmd = q["cmd"];
            Row order;
            if (cmd == "ins" || cmd == "inswait")
            {
                order = new Row { ["uid"] = State.NewUid().ToString(), ["o_date"] = State.Now(), ["time_reserve"] = "0" };
                order["o_state"] = cmd == "ins" ? "3" : "5";
                order["pay_type"] = q.ContainsKey("pay_type") ? q["pay_type"] : q.Int("varint").ToString();
                order["order_no"] = q["order_no"];
                State.ApiOrders.Add(order);
            }
            else if ((order = State.Find(State.ApiOrders, "uid", q["varint"])) == null || !"set wait can".Split(' ').Contains(cmd))
                return Status(ref code, order == null ? 404 : 400);
            if (cmd != "ins" && cmd != "inswait")
                order["o_state"] = cmd == "set" ? "2" : cmd == "wait" ? "4" : "51";
            if (cmd != "wait" && cmd != "can")
            {
                order["o_addr"] = q["addr"];
                order["customer_tel"] = q["customer"];
                order["order_cost"] = q["price"];
                order["sp_memo"] = paper;
                order["shop_memo"] = memo;
                order["accept_name"] = q["accept"];
                order["lat"] = State.Dbl(q["lat"]).ToString(CultureInfo.InvariantCulture);
                order["lng"] = State.Dbl(q["lng"]).ToString(CultureInfo.InvariantCulture);
            }
            if (cmd == "ins")
                QuickSession.Notify(8, new PacketWriter().Int(order.Int("uid")).Text(order["order_no"]));
            return Ok(new Row { ["uid"] = order["uid"] });
        }

        /// <summary>Chart sums of the order prices per year/month/weekday/day (qtype), optionally per customer.</summary>
        static IEnumerable<Row> Report(Row q, bool byCustomer)
        {
            string type = q["qtype"];
            string period(DateTime d) => (type == "yy" ? d.Year : type == "mon" ? d.Month : type == "weeks" ? (int)d.DayOfWeek : d.Day).ToString();
            DateTime from, to;
            bool hasFrom = DateTime.TryParse(q["sdate"], out from), hasTo = DateTime.TryParse(q["edate"], out to);
            return State.Orders.Where(o => o.Int("o_state") < 51)
                .Select(o => new { o, date = DateTime.Parse(o["o_date"]) })
                .Where(x => (!hasFrom || x.date.Date >= from.Date) && (!hasTo || x.date.Date <= to.Date))
                .GroupBy(x => (byCustomer ? x.o["customer_tel"] : "") + "|" + period(x.date))
                .Select(g =>
                {
                    Row row = new Row { [type] = period(g.First().date), ["sums"] = g.Sum(x => x.o.Int("order_cost")).ToString() };
                    if (byCustomer)
                        row["customer_tel"] = g.First().o["customer_tel"];
                    return row;
                }).ToList();
        }

        /// <summary>The receipt parser: phone number, address (a labelled line or a known address), total,
        /// pay kind, order number, request and the priced menu lines of a POS receipt's text.</summary>
        static object ParseBill(string text, string partner)
        {
            string[] lines = text.Replace("sharp", "#").Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim('!', ' ')).ToArray();
            Func<string[], string> labelled = labels => lines.Where(l => labels.Any(l.StartsWith))
                .Select(l => l.Substring(l.IndexOfAny(new[] { ':', ' ' }) + 1).Trim()).FirstOrDefault() ?? "";
            Func<string, string> local = a => string.Join(" ", a.Split(' ').Skip(2));
            Match tel = Regex.Match(text, @"0\d{1,3}[- ]?\d{3,4}[- ]?\d{4}");
            Row place = State.Addresses.FirstOrDefault(a => new[] { a["addr"], local(a["addr"]), local(a["road"]), a["building"] }.Any(k => k.Length > 4 && text.Contains(k)));
            string addr = labelled(new[] { "주소", "배달주소", "배송지" });
            if (addr == "" && place != null)
                addr = place["addr"];
            if (!tel.Success && addr == "")
                return Refuse();
            string total = Regex.Match(labelled(new[] { "합계", "결제금액", "총" }), @"[\d,]+").Value.Replace(",", "");
            Regex price = new Regex(@"\s*(\d{1,3}(,\d{3})+|\d+)\s*원?$");
            IEnumerable<string> menu = lines.Where(l => price.IsMatch(l) && !l.Contains(":") && !Regex.IsMatch(l, "^(합계|결제|총|배달|할인|전화|연락처|주문번호)") && (!tel.Success || !l.Contains(tel.Value)))
                .Select(l => price.Replace(l, ""));
            Row data = new Row
            {
                ["order_address"] = addr,
                ["order_tel"] = tel.Value.Replace(" ", "-"),
                ["order_total"] = total == "" ? "0" : total,
                ["pay_type"] = text.Contains("카드") ? "1" : text.Contains("선결제") || text.Contains("선불") ? "2" : "0",
                ["order_menu"] = string.Join(", ", menu),
                ["order_time"] = State.Now(),
                ["shop_memo"] = labelled(new[] { "요청", "요청사항", "메모" }),
                ["order_no"] = labelled(new[] { "주문번호" }),
                ["accept_name"] = partner,
                ["X"] = place != null ? place["lng"] : "0",
                ["Y"] = place != null ? place["lat"] : "0",
            };
            return new Dictionary<string, object> { ["status"] = "1", ["data"] = data };
        }

        /// <summary>The fetch of an internet order: tel, addr1, memo, price, kind and its menus.</summary>
        static object InternetOrder(string codId)
        {
            Row order = State.Find(State.Internet, "cod_id", codId);
            if (order == null)
                return new Row { ["status"] = "0" };
            var menus = order["menus"].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(m => m.Split(':'))
                .Select(m => new Row { ["name"] = m[0], ["count"] = m.Length > 1 ? m[1] : "1", ["price"] = m.Length > 2 ? m[2] : "0" });
            return new Dictionary<string, object>
            {
                ["tel"] = order["tel"], ["addr1"] = order["addr1"], ["memo"] = order["memo"], ["price"] = order["price"], ["kind"] = order["kind"],
                ["menus"] = menus.ToList(),
            };
        }

        /// <summary>The stand-in's commands: orders that come from outside, and the servers' notices.</summary>
        static object Admin(string command, Row q, ref int code)
        {
            Row shop = State.Shop;
            switch (command)
            {
                case "internet-order":
                    {
                        Row order = new Row { ["cod_id"] = State.NewUid().ToString(), ["tel"] = q["tel"], ["addr1"] = q["addr"], ["memo"] = q["memo"],
                            ["price"] = q["price"], ["kind"] = q["kind"] != "" ? q["kind"] : "현금", ["menus"] = q["menus"], ["status"] = "0" };
                        State.Internet.Add(order);
                        OrderSession.PushNewOrder(order.Int("cod_id"));
                        return Ok(new Row { ["cod_id"] = order["cod_id"], ["pushed"] = State.OrderSessions.Count.ToString() });
                    }
                case "app-order":
                    q["cmd"] = "ins";
                    q["customer"] = q["tel"];
                    if (!q.ContainsKey("accept"))
                        q["accept"] = "주문앱";
                    return ApiOrder(q, q["paper"], q["memo"], ref code);
                case "order-state":
                    {
                        Row order = State.Find(State.Orders, "uid", q["uid"]);
                        if (order == null || q["state"] == "")
                            return Status(ref code, 404);
                        QuickSession.SetState(order, q["state"], q["agent"]);
                        return Ok(DeliveryRow(order));
                    }
                case "agency-state":
                    foreach (string key in new[] { "agency_state", "extra_state", "extra_cost", "order_delay", "agents", "code_extra", "jalririx_link" })
                        if (q.ContainsKey(key))
                            shop[key] = q[key];
                    QuickSession.Notify(37, new PacketWriter().Byte(shop.Int("agency_state")).Byte(shop.Int("extra_state")).Int(shop.Int("extra_cost")));
                    return Ok(Header());
                case "driver-arrive":
                    QuickSession.Notify(36, new PacketWriter().Int(q.Int("uid")).Text(q["driver"]).Int(q.ContainsKey("sec") ? q.Int("sec") : 10));
                    return Status(ref code, 200);
                case "driver-msg":
                    State.DriverMsgs.Add(new Row { ["uid"] = q["uid"], ["date"] = State.Now(), ["from"] = q["driver"], ["text"] = q["msg"] });
                    QuickSession.Notify(78, new PacketWriter().Int(q.Int("uid")).Text(q["driver"]).TextShort(q["msg"]));
                    return Status(ref code, 200);
                case "msg":
                    {
                        Row msg = new Row { ["key"] = State.NewUid().ToString(), ["from"] = "agency", ["date"] = State.Now(), ["text"] = q["msg"] };
                        State.Messages.Add(msg);
                        QuickSession.Notify(20, new PacketWriter().Int(msg.Int("key")).Byte(q.ContainsKey("sec") ? q.Int("sec") : 10).TextShort(msg["text"]));
                        return Ok(msg);
                    }
                case "points":
                    State.AddPoints(q.Int("amount"), q["msg"] != "" ? q["msg"] : "충전");
                    return Ok(State.PointLog.Last());
            }
            return Status(ref code, 404);
        }
    }
}
