// Stand-in for the hospital system (HIS) and its check-up interface, which InterFaceConfig gives when system parameter
// interface_kh_tj_info names an interface type. The hospital system cannot be had here: this keeps in memory, for the
// life of the program, the clients sent to it, the registrations it is told of (each given an order code of its own)
// and the combos added to and removed from them, and refuses a registration of a client or combos of a registration
// it does not know. It implements CheckUpInterFace.ICheckUp, so it is compiled into CheckUpBF beside that interface.
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CheckUpBE;
using CheckUpBF;
using Websharp.Data;

namespace CheckUpInterFace
{
    public class HisCheckUpInterFace : ICheckUp
    {
        public class HisClient { public string Ccode, Name, Mobile, Identity_card; }
        public class HisOrder { public int Cid; public string OrderCode, Worker; public List<string> Combos = new List<string>(), Removed = new List<string>(); }

        static readonly Dictionary<int, HisClient> clients = new Dictionary<int, HisClient>();
        static readonly Dictionary<int, HisOrder> orders = new Dictionary<int, HisOrder>();
        static int lastOrder;

        public Kh_clientBE Kh_client { get; set; }
        public Kh_client_infoBE Kh_client_info { get; set; }
        public string Worker_name { get; set; }
        public Tj_registBE Tj_regist { get; set; }

        public void InitBaseInfo() { }

        public string OutputPersonBaseInfo2()
        {
            clients[Kh_client.Cid] = new HisClient { Ccode = Kh_client.Ccode, Name = Kh_client.Name, Mobile = Kh_client.Mobile_code, Identity_card = Kh_client_info?.Identity_card };
            return "";
        }

        /// <summary>Sends the client's current code, name, mobile and identity card from the check-up database.</summary>
        public string UpdateClient(int cid)
        {
            if (!clients.ContainsKey(cid)) return "医院系统中没有该客户：" + cid;
            QueryParameterCollection p = new QueryParameterCollection();
            p.Add("cid", cid, DbType.Int32);
            DataRow r = new QueryBF().GetTable("select k.ccode, k.name, k.mobile_code, i.identity_card from kh_client k left join kh_client_info i on i.cid = k.cid where k.cid = :cid", p).Rows[0];
            clients[cid] = new HisClient { Ccode = r["ccode"].ToString(), Name = r["name"].ToString(), Mobile = r["mobile_code"].ToString(), Identity_card = r["identity_card"].ToString() };
            return "";
        }

        public string SendClinetManager(string cid, string regId)
        {
            int client, reg;
            if (!int.TryParse(cid, out client) || !clients.ContainsKey(client)) return "医院系统中没有该客户：" + cid;
            if (!int.TryParse(regId, out reg)) return "登记号不正确：" + regId;
            if (!orders.ContainsKey(reg)) orders[reg] = new HisOrder { Cid = client, OrderCode = "HIS" + (++lastOrder).ToString("D8"), Worker = Worker_name };
            return "";
        }

        public string OutputPersonAddRegCom()
        {
            HisOrder order;
            if (!orders.TryGetValue(Tj_regist.Reg_id, out order)) return "医院系统中没有该登记：" + Tj_regist.Reg_id;
            order.Combos.AddRange(ComIds(Tj_regist.AddComIds).Except(order.Combos));
            return "";
        }

        public string OutputPersonDelRegCom()
        {
            HisOrder order;
            if (!orders.TryGetValue(Tj_regist.Reg_id, out order)) return "医院系统中没有该登记：" + Tj_regist.Reg_id;
            foreach (string id in ComIds(Tj_regist.DelComIds)) { order.Combos.Remove(id); order.Removed.Add(id); }
            return "";
        }

        static IEnumerable<string> ComIds(string ids) { return (ids ?? "").Split(',').Select(i => i.Trim()).Where(i => i != ""); }

        /// <summary>The client the hospital system keeps, null when none was sent.</summary>
        public static HisClient Client(int cid) { HisClient c; return clients.TryGetValue(cid, out c) ? c : null; }

        /// <summary>A registration's order in the hospital system, null when it was not told of it.</summary>
        public static HisOrder Order(int regId) { HisOrder o; return orders.TryGetValue(regId, out o) ? o : null; }

        /// <summary>The order code of the latest registration of the client with this identity card; empty when none.</summary>
        public static string OrderCodeOf(string identityCard)
        {
            return orders.Values.Where(o => clients[o.Cid].Identity_card == identityCard).Select(o => o.OrderCode).OrderBy(c => c).LastOrDefault() ?? "";
        }
    }
}
