// Stand-in for the data behind the shop's servers: the shop (login, profile), its fee tables,
// customers, menu, addresses and notices from shop.json, and all that the program sends (orders,
// app orders, hall papers, messages, points...), kept in memory. Every row is a set of string
// values under the names that the web API answers with; names starting with "_" stay inside.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace ShopServer
{
    class Row : Dictionary<string, string>
    {
        public new string this[string key]
        {
            get { string value; return TryGetValue(key, out value) ? value : ""; }
            set { base[key] = value; }
        }

        public int Int(string key) { return State.Int(this[key]); }

        public Row Public()
        {
            Row row = new Row();
            foreach (var pair in this)
                if (!pair.Key.StartsWith("_"))
                    row.Add(pair.Key, pair.Value);
            return row;
        }
    }

    static class State
    {
        public static readonly object Lock = new object();
        public static Row Shop;
        public static List<Row> DistCost, DongCost, AreaMst, AreaDtl, Addresses, Customers, MenuClasses, Products, Boards, PointLog;
        public static List<Row> Orders = new List<Row>();        // delivery orders (jsonShopDeliveryList2)
        public static List<Row> ApiOrders = new List<Row>();     // app orders and held orders (jsonShopDeliveryApiList)
        public static List<Row> HallPapers = new List<Row>();    // hall table papers (jsonShopHallTableList)
        public static List<Row> Internet = new List<Row>();      // internet orders posted to /admin/internet-order
        public static List<Row> Messages = new List<Row>();      // messages to the shop (notice 20) and from it (4/24)
        public static List<Row> DriverMsgs = new List<Row>();
        public static List<Row> Events = new List<Row>();        // customer event dates (4/86)
        public static List<Row> Records = new List<Row>();       // logs, pushes, versions, address errors
        public static List<QuickSession> QuickSessions = new List<QuickSession>();
        public static List<OrderSession> OrderSessions = new List<OrderSession>();
        static int s_nextUid = 1000;

        public static void Load(string path)
        {
            JObject root = JObject.Parse(File.ReadAllText(path, Encoding.UTF8));
            Shop = ToRow((JObject)root["shop"]);
            DistCost = Rows(root, "dist_cost");
            DongCost = Rows(root, "dong_cost");
            AreaMst = Rows(root, "area_mst");
            AreaDtl = Rows(root, "area_dtl");
            Addresses = Rows(root, "addresses");
            Customers = Rows(root, "customers");
            MenuClasses = Rows(root, "menu_classes");
            Products = Rows(root, "products");
            Boards = Rows(root, "boards");
            PointLog = Rows(root, "point_log");
            foreach (List<Row> list in new[] { Customers, MenuClasses, Products, Boards })
                foreach (Row row in list)
                    s_nextUid = Math.Max(s_nextUid, row.Int("uid") + 1);
        }

        static List<Row> Rows(JObject root, string name)
        {
            return root[name] == null ? new List<Row>() : root[name].Select(o => ToRow((JObject)o)).ToList();
        }

        static Row ToRow(JObject o)
        {
            Row row = new Row();
            foreach (JProperty p in o.Properties())
                row[p.Name] = p.Value.Type == JTokenType.Null ? null : (string)p.Value;
            return row;
        }

        public static int NewUid() { return s_nextUid++; }

        public static string Now() { return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); }

        public static int Int(string text)
        {
            int value;
            return int.TryParse((text ?? "").Replace(",", "").Trim(), out value) ? value : 0;
        }

        /// <summary>A double written by double.ToString() of any culture ("37.5" or "37,5").</summary>
        public static double Dbl(string text)
        {
            double value;
            return double.TryParse((text ?? "").Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        public static Row Find(List<Row> list, string key, string value)
        {
            return list.FirstOrDefault(r => r[key] == value);
        }

        /// <summary>Metres between two points (haversine); 0 when either has no coordinates.</summary>
        public static int Distance(double lat1, double lng1, double lat2, double lng2)
        {
            if (lat1 < 1 || lat2 < 1)
                return 0;
            double rad = Math.PI / 180, dLat = (lat2 - lat1) * rad, dLng = (lng2 - lng1) * rad;
            double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(lat1 * rad) * Math.Cos(lat2 * rad) * Math.Pow(Math.Sin(dLng / 2), 2);
            return (int)(6371000 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a)));
        }

        public static int DistanceFromShop(string lat, string lng)
        {
            return Distance(Dbl(Shop["lat"]), Dbl(Shop["lng"]), Dbl(lat), Dbl(lng));
        }

        /// <summary>The shop's fee for a distance: its band (plus add_cost) for the distance kinds, else the default.</summary>
        public static int CostFor(int dist)
        {
            int kind = Shop.Int("cost_kind");
            if (kind == 2 || (kind >= 4 && kind <= 6))
                foreach (Row band in DistCost)
                    if (band.Int("dist1") <= dist && dist <= band.Int("dist2"))
                        return band.Int("cost") + Shop.Int("add_cost");
            return Shop.Int("cost_default");
        }

        /// <summary>Changes the shop's point balance, logs it and tells the logged-in programs (notice 26).</summary>
        public static void AddPoints(int amount, string msg)
        {
            int now = Shop.Int("points");
            Shop["points"] = (now + amount).ToString();
            PointLog.Add(new Row { ["date"] = Now(), ["msg"] = msg, ["now_point"] = now.ToString(), ["point"] = amount.ToString(), ["end_point"] = Shop["points"] });
            QuickSession.Notify(26, new PacketWriter().Int(Shop.Int("points")));
        }

        public static void Record(string kind, string text)
        {
            Records.Add(new Row { ["kind"] = kind, ["date"] = Now(), ["text"] = text });
        }

        /// <summary>Orders of one customer phone number (its digits: the program sends it without dashes) that were not cancelled, for the list's counts.</summary>
        public static IEnumerable<Row> OrdersOf(string tel)
        {
            Func<string, string> digits = t => new string((t ?? "").Where(char.IsDigit).ToArray());
            return Orders.Where(o => digits(o["customer_tel"]) == digits(tel) && o.Int("o_state") < 51);
        }
    }
}
