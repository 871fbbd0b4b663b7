/*
 * Provides the business layer over IDBHelper for KH_CLIENT_ZYB records and builds the DataSet used
 * to print them. Most public methods pass models, where-clauses or raw SQL straight to the helper,
 * but AddOnly first deletes any record with the same Regid. ExistZybType and ExistWorkType find a
 * trade type by key, falling back to a name match and writing the key back. GetZYBPrintData fills
 * three fixed-shape tables from client, registration and ZYB rows, following PrintRelation
 * mappings flagged 'ZYB'. Each mapping group is routed by Type either to a direct column copy or
 * to page values read through Manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Checkup.DAL;
using CheckUpBE;
using System.Data;
using PageEditor.Model;
using PageEditor;

namespace CheckUpBF
{
    public class Kh_client_zybBF
    {
        /// <summary>
        /// Every method in the class goes through this one Oracle-backed helper, which is created
        /// with each instance.
        /// </summary>
        IDBHelper _dbHelper = new OracleDBHelper();
        /// <summary>
        /// This calls Exist, then DeleteByRegId, then Add, so a repeat call for the same Regid
        /// replaces the earlier record instead of adding a second one; it returns the helper's Add
        /// result.
        /// </summary>
        public int AddOnly(Kh_client_zybBE item) {
            if (Exist(item.Regid)) DeleteByRegId(item.Regid);
            return _dbHelper.Add<Kh_client_zybBE>(item);
        }
        public int UpdateOnly(Kh_client_zybBE item) {
            return _dbHelper.Update<Kh_client_zybBE>(item);
        }
        /// <summary>
        /// Returns true only when the helper's returned count is above zero.
        /// </summary>
        public bool AddList<T>(List<T> list) where T : new() {
            return _dbHelper.AddList<T>(list) > 0;
        }
        public bool Exist(int regid) {
            // A non-null model from the helper means at least one row matched the regid.
            Kh_client_zybBE zybBE = _dbHelper.Query<Kh_client_zybBE>(null, string.Format("regid={0}", regid));
            if (zybBE != null) return true;
            return false;
        }
        public List<T> GetList<T>(string where) where T : new() {
            return _dbHelper.QueryAll<T>(where);
        }
        public T GetModel<T>(string where) where T : new() {
            return _dbHelper.Query<T>(null, where);
        }
        public int Update<T>(T t) where T : new() {

            return _dbHelper.Update<T>(t);
        }
        /// <summary>
        /// The row is loaded first because the helper's Delete takes a model rather than a key; it
        /// returns 0 when no row matches.
        /// </summary>
        public int DeleteByRegId(int regid) {
            Kh_client_zybBE zybBE = GetModel<Kh_client_zybBE>(string.Format("REGID={0}", regid));
            if (zybBE != null) {
                return _dbHelper.Delete<Kh_client_zybBE>(zybBE);
            }
            return 0;
        }
        public DataTable GetTable(string sql) {
            return _dbHelper.Query(sql);
        }

        public int ExecuteNonQuery(string sql) {
            return _dbHelper.ExecuteNonQuery(sql);
        }
        /// <summary>
        /// Returns the trade_type_id whose key, compared case-insensitively, is 'ZYB'. Failing
        /// that, it matches by name and stamps key = 'ZYB' on that row so later calls succeed on
        /// the first query. It returns -1 when neither query finds a row, and only the first row is
        /// used when several match.
        /// </summary>
        public int ExistZybType() {
            string sql = "select trade_type_id,key,trade_type_name from tj_trade_type t where upper(t.key)='ZYB'";
            DataTable dt = _dbHelper.Query(sql);
            if (dt.Rows.Count > 0) {
                return int.Parse(dt.Rows[0]["TRADE_TYPE_ID"].ToString());
            } else {
                string sql2 = "select trade_type_id,key,trade_type_name from tj_trade_type t where t.trade_type_name='职业病'";
                DataTable dt2 = _dbHelper.Query(sql2);
                if (dt2.Rows.Count > 0) {
                    int typeid = int.Parse(dt2.Rows[0]["TRADE_TYPE_ID"].ToString());
                    string sql3 = string.Format("update tj_trade_type set key='ZYB' where trade_type_id={0}", typeid);
                    _dbHelper.ExecuteNonQuery(sql3);
                    return typeid;
                }
            }
            return -1;
        }

        /// <summary>
        /// This follows the same steps as ExistZybType for key 'JKZ', but the first key comparison
        /// here is case-sensitive, because no upper() is applied.
        /// </summary>
        public int ExistWorkType() {
            string sql = "select trade_type_id,key,trade_type_name from tj_trade_type t where t.key='JKZ'";
            DataTable dt = _dbHelper.Query(sql);
            if (dt.Rows.Count > 0) {
                return int.Parse(dt.Rows[0]["TRADE_TYPE_ID"].ToString());
            } else {
                string sql2 = "select trade_type_id,key,trade_type_name from tj_trade_type t where t.trade_type_name='健康证'";
                DataTable dt2 = _dbHelper.Query(sql2);
                if (dt2.Rows.Count > 0) {
                    int typeid = int.Parse(dt2.Rows[0]["TRADE_TYPE_ID"].ToString());
                    string sql3 = string.Format("update tj_trade_type set key='JKZ' where trade_type_id={0}", typeid);
                    _dbHelper.ExecuteNonQuery(sql3);
                    return typeid;
                }
            }
            return -1;
        }

        /// <summary>
        /// The left join keeps registrations that have no trade type; their KEY is empty, so they
        /// return false. It throws when reg_id matches no registration, and the match on "ZYB" is
        /// case-sensitive.
        /// </summary>
        public bool IsZYB(int regid) {
            string sql = string.Format(" select a.reg_id, a.TRADE_TYPE_ID ,b.key from tj_regist a left join Tj_trade_type b on a.TRADE_TYPE_ID = b.TRADE_TYPE_ID where a.reg_id = '{0}'", regid);
            DataTable dt = _dbHelper.Query(sql);
            if (dt.Rows.Count > 0) {
                if (dt.Rows[0]["KEY"].ToString() == "ZYB") {
                    return true;
                }
                return false;
            } else {
                throw new Exception("未找到登记号");
            }
        }

        /// <summary>
        /// Throws when typeid matches no row; otherwise it is true only for an exact KEY of "ZYB".
        /// </summary>
        public bool IsZYBType(int typeid) {
            string sql = string.Format("select * from Tj_trade_type where trade_type_id={0}", typeid);
            DataTable dt = _dbHelper.Query(sql);
            if (dt.Rows.Count > 0) {
                if (dt.Rows[0]["KEY"].ToString() == "ZYB") {
                    return true;
                }
                return false;
            } else {
                throw new Exception("未找到该类型");
            }
        }

        /// <summary>
        /// Collects the public properties of T that carry a DataFieldAttribute with Print set. Each
        /// becomes a (property name, Description) pair, in the order GetProperties returns them.
        /// </summary>
        public List<KeyValuePair<string,string>> GetPrintFields<T>() {
            Type type = typeof(T);
            List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
            type.GetProperties().Where(field => Attribute.GetCustomAttribute(field, typeof(DataFieldAttribute)) != null && ((DataFieldAttribute)Attribute.GetCustomAttribute(field, typeof(DataFieldAttribute))).Print).ToList().ForEach(t => {
                string desc = ((DataFieldAttribute)Attribute.GetCustomAttribute(t, typeof(DataFieldAttribute))).Description;
                KeyValuePair<string, string> keyValue = new KeyValuePair<string, string>(t.Name,desc);
                list.Add(keyValue);
            });
            return list;
        }


        /// <summary>
        /// 获取打印数据
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="regid"></param>
        /// <param name="userInfo"></param>

        public DataSet GetZYBPrintData(int cid, int regid, DataTable userInfo) {
            DataSet ds = new DataSet();
            DataTable zyb = create_zyb();
            DataTable zyb_zys = create_zyb_zys();
            DataTable zyb_zz = create_zyb_zz();
            ds.Tables.AddRange(new DataTable[] {zyb,zyb_zys,zyb_zz });

            // Whole rows are read, but getBaseData later uses only the first row of each table.
            DataTable clientDT = GetTable(string.Format("select * from KH_CLIENT where cid='{0}'", cid));
            DataTable regDT = GetTable(string.Format("select * from TJ_REGIST where reg_id='{0}'", regid));
            DataTable zybDT = GetTable(string.Format("select * from KH_CLIENT_ZYB where regid='{0}'", regid));
            // Each id list is replaced by its names, and five values go into userInfo row 0, so
            // userInfo must already have a row with columns UserInfo9 to UserInfo13. When several
            // ZYB rows exist, the last one's values are the ones left in userInfo.
            if (zybDT.Rows.Count > 0) {
                foreach (DataRow dr in zybDT.Rows) {
                    dr["WORKERTYPE"] = getDescByZDid(dr["WORKERTYPE"].ToString());
                    dr["WORKSHOP"] = getDescByZDid(dr["WORKSHOP"].ToString());
                    dr["INDUSTRYTYPE"] = getDescByZDid(dr["INDUSTRYTYPE"].ToString());
                    dr["HARMFULFACTORS"] = getDescByZDid(dr["HARMFULFACTORS"].ToString());
                    dr["TABOO"] = dr["TABOO"].ToString();

                    userInfo.Rows[0]["UserInfo9"] = dr["HARMFULFACTORS"];//接触有害因素.
                    userInfo.Rows[0]["UserInfo10"] = dr["INDUSTRYTYPE"];//行业类别
                    userInfo.Rows[0]["UserInfo11"] = dr["REMARK"];//职业病史
                    userInfo.Rows[0]["UserInfo12"] = dr["TABOO"];//职业禁忌证
                    userInfo.Rows[0]["UserInfo13"] = dr["RESULT"];//疑似职业病

                }
            }

            // The single zyb row gets 1 in column 0 and cid in column 1, and it is added before
            // filling; later writes through getdr still land in the table because the row object
            // is shared.
            DataRow getdr = zyb.NewRow();
            getdr[0] = 1;
            getdr[1] = cid;
            zyb.Rows.Add(getdr);
            // Relations are grouped by Type. The three entity type names copy columns from the
            // matching table loaded above. Any other type goes to getDataInPage, together with the
            // full relations list, which table-type groups need for column lookups.
            List<PrintRelation> relations = GetList<PrintRelation>("FLAG='ZYB'");
            relations.GroupBy(t=>t.Type).ToList().ForEach(group =>{
                switch (group.First().Type) {
                    case "Kh_clientBE":
                        getBaseData(clientDT, getdr, group.ToList());
                        break;
                    case "Tj_registBE":
                        getBaseData(regDT, getdr, group.ToList());
                        break;
                    case "Kh_client_zybBE":
                        getBaseData(zybDT, getdr, group.ToList());
                        break;
                    default:
                        getDataInPage(cid, regid, getdr, group.ToList(), relations, ds);
                        break;
              }
            });
            return ds;
        }

        /// <summary>
        /// 替代
        /// </summary>
        /// <param name="zdids"></param>
        /// <returns></returns>
        private string getDescByZDid(string zdids) {
            // Splits the value on ';', doubles any single quotes, and looks up each id's name in
            // wz_zdb. The names come back in query order, joined by ','; for example, "3;7"
            // becomes in ('3','7') and then "nameA,nameB". A blank value returns "" without
            // querying.
            string desc = "";
            if (!string.IsNullOrEmpty(zdids.Trim())) {
                string[] ids = zdids.Split(new char[] { ';' });
                string ids_value = string.Join("','", ids.Select(id => id.Replace("'", "''")));
                DataTable dt = GetTable("select name from wz_zdb where wz_zdb_id in ('" + ids_value + "')");
                if (dt.Rows.Count > 0) {
                    List<string> list = new List<string>();
                    foreach (DataRow dr in dt.Rows) {
                        list.Add(dr[0].ToString());
                    }
                    desc = string.Join(",", list);
                }
            }
            return desc;
        }

        /// <summary>
        /// Reads each relation's stored values from Manager by regid and Key and writes them
        /// according to the relation's Type. text and richtext copy the first value. radio and
        /// check replace Element ids with Element names, and table adds rows to the output table
        /// named by Relation.
        /// </summary>
        private void getDataInPage(int cid, int regid, DataRow row, List<PrintRelation> group, List<PrintRelation> relations, DataSet ds) {
            Manager mgr = new Manager();
            group.ForEach(item => {
                List<string> values = mgr.GetDescValue(regid, item.Key);
                // An empty value list leaves the target column unset.
                if (values != null && values.Count == 0)
                    return;
                if (item.Type == "text") {
                    row[item.Relation] = values[0];
                } else if (item.Type == "richtext") {
                    row[item.Relation] = values[0];
                } else if (item.Type == "radio") {
                    row[item.Relation] = mgr.GetModel<Element>("id='" + values[0].Replace("'", "''") + "'").Name;
                } else if (item.Type == "check") {
                    List<string> ids = values[0].Split(new char[] { ','}).ToList();
                    List<string> descs = new List<string>();
                    mgr.GetList<Element>("id in ('"+string.Join("','",ids.Select(id => id.Replace("'", "''")))+"')").ForEach(e => {
                        descs.Add(e.Name);
                    });
                    row[item.Relation] = string.Join(",", descs);
                } else if (item.Type == "table") {
                    // Each value is a JSON tempDataRow. The rows are sorted by id, and their
                    // dictionaries are turned into JSON and back into a DataTable, so each
                    // dictionary key becomes a column.
                    foreach (DataTable innerDt in ds.Tables) {
                        if (innerDt.TableName == item.Relation) {
                            List<tempDataRow> rows = new List<tempDataRow>();
                            values.ForEach(value => {
                                rows.Add(JsonHelper.ToObject<tempDataRow>(value));
                            });

                            if (rows.Count > 0) {
                                List<Dictionary<string, string>> dtList = new List<Dictionary<string, string>>();
                                rows.OrderBy(t => t.id).ToList().ForEach(t => {
                                    dtList.Add(t.dict);
                                });
                                DataTable dt = JsonHelper.ToObject<DataTable>(JsonHelper.ToJson(dtList));
                                if (dt.Rows.Count > 0) {
                                    int index = 1;
                                    foreach (DataRow dr in dt.Rows) {
                                        DataRow indr = innerDt.NewRow();
                                        
                                        bool isAdd = false;
                                        foreach (DataColumn col in dt.Columns) {
                                            // A column named "col_" plus a relation's Key is
                                            // copied into that relation's Relation column; the
                                            // search covers all relations, not only this group.
                                            // For example, Key "12" with Relation "C03" copies
                                            // col_12 into C03. Rows with no mapped column are
                                            // skipped, and only added rows are numbered from 1,
                                            // with cid in column 1.
                                            if (relations.Find(t => "col_" + t.Key == col.ColumnName) != null) {
                                                PrintRelation relation = relations.Find(t => "col_" + t.Key == col.ColumnName);
                                                indr[relation.Relation] = dr[col.ColumnName];
                                                isAdd = true;
                                            }
                                        }
                                        if (isAdd) {
                                            indr[0] = index;
                                            indr[1] = cid;
                                            innerDt.Rows.Add(indr);
                                            index++;
                                        }
                                    }
                                }
                            }

                        }
                    }

                }

            });
        }



        /// <summary>
        /// Copies each list entry's Key column from the table's first row into row's Relation
        /// column. A null or empty table leaves row unchanged, and a Key that is not a column of dt
        /// throws.
        /// </summary>
        private void getBaseData(DataTable dt, DataRow row, List<PrintRelation> list) {
            if (dt == null || dt.Rows.Count == 0)
                return;
            list.ForEach(t => {
                row[t.Relation] = dt.Rows[0][t.Key];
            });
        }


        /// <summary>
        /// Column 0 is the row number and column 1 the client id, both written by GetZYBPrintData;
        /// C01 to C40 are targets for PrintRelation.Relation. Columns added by name alone default
        /// to string type.
        /// </summary>
        private DataTable create_zyb() {
            DataTable zyb = new DataTable("zyb");
            zyb.Columns.Add("zyb_id");
            zyb.Columns.Add("UserId");
            zyb.Columns.Add("C01");
            zyb.Columns.Add("C02");
            zyb.Columns.Add("C03");
            zyb.Columns.Add("C04");
            zyb.Columns.Add("C05");
            zyb.Columns.Add("C06");
            zyb.Columns.Add("C07");
            zyb.Columns.Add("C08");
            zyb.Columns.Add("C09");
            zyb.Columns.Add("C10");
            zyb.Columns.Add("C11");
            zyb.Columns.Add("C12");
            zyb.Columns.Add("C13");
            zyb.Columns.Add("C14");
            zyb.Columns.Add("C15");
            zyb.Columns.Add("C16");
            zyb.Columns.Add("C17");
            zyb.Columns.Add("C18");
            zyb.Columns.Add("C19");
            zyb.Columns.Add("C20");
            zyb.Columns.Add("C21");
            zyb.Columns.Add("C22");
            zyb.Columns.Add("C23");
            zyb.Columns.Add("C24");
            zyb.Columns.Add("C25");
            zyb.Columns.Add("C26");
            zyb.Columns.Add("C27");
            zyb.Columns.Add("C28");
            zyb.Columns.Add("C29");
            zyb.Columns.Add("C30");
            zyb.Columns.Add("C31");
            zyb.Columns.Add("C32");
            zyb.Columns.Add("C33");
            zyb.Columns.Add("C34");
            zyb.Columns.Add("C35");
            zyb.Columns.Add("C36");
            zyb.Columns.Add("C37");
            zyb.Columns.Add("C38");
            zyb.Columns.Add("C39");
            zyb.Columns.Add("C40");
            return zyb;
        }
        /// <summary>
        /// The name "zyb_zys" must equal a table-type relation's Relation for getDataInPage to add
        /// rows here; zyb_zz below follows the same pattern.
        /// </summary>
        private DataTable create_zyb_zys() {
            DataTable zyb_zys = new DataTable("zyb_zys");
            zyb_zys.Columns.Add("zyb_zys_id");
            zyb_zys.Columns.Add("UserId");
            zyb_zys.Columns.Add("C01");
            zyb_zys.Columns.Add("C02");
            zyb_zys.Columns.Add("C03");
            zyb_zys.Columns.Add("C04");
            zyb_zys.Columns.Add("C05");
            zyb_zys.Columns.Add("C06");
            zyb_zys.Columns.Add("C07");
            zyb_zys.Columns.Add("C08");
            zyb_zys.Columns.Add("C09");
            zyb_zys.Columns.Add("C10");
            zyb_zys.Columns.Add("C11");
            zyb_zys.Columns.Add("C12");
            zyb_zys.Columns.Add("C13");
            zyb_zys.Columns.Add("C14");
            zyb_zys.Columns.Add("C15");
            zyb_zys.Columns.Add("C16");
            zyb_zys.Columns.Add("C17");
            zyb_zys.Columns.Add("C18");
            zyb_zys.Columns.Add("C19");
            zyb_zys.Columns.Add("C20");
            return zyb_zys;
        }
        private DataTable create_zyb_zz() {
            DataTable zyb_zz = new DataTable("zyb_zz");
            zyb_zz.Columns.Add("zyb_zz_id");
            zyb_zz.Columns.Add("UserId");
            zyb_zz.Columns.Add("C01");
            zyb_zz.Columns.Add("C02");
            zyb_zz.Columns.Add("C03");
            zyb_zz.Columns.Add("C04");
            zyb_zz.Columns.Add("C05");
            zyb_zz.Columns.Add("C06");
            zyb_zz.Columns.Add("C07");
            zyb_zz.Columns.Add("C08");
            zyb_zz.Columns.Add("C09");
            zyb_zz.Columns.Add("C10");
            zyb_zz.Columns.Add("C11");
            zyb_zz.Columns.Add("C12");
            zyb_zz.Columns.Add("C13");
            zyb_zz.Columns.Add("C14");
            zyb_zz.Columns.Add("C15");
            zyb_zz.Columns.Add("C16");
            zyb_zz.Columns.Add("C17");
            zyb_zz.Columns.Add("C18");
            zyb_zz.Columns.Add("C19");
            zyb_zz.Columns.Add("C20");
            return zyb_zz;
        }

        /// <summary>
        /// 查询职业病登记表
        /// </summary>
        /// <param name="reg_id"></param>
        /// <returns></returns>
        public DataTable GetDataByRegId(int reg_id) {
            // reg_id is an int, so it is written into the SQL as a plain number.
            string sql = string.Format(" select * from kh_client_zyb t where t.regid= {0}", reg_id);          
            return GetTable(sql);
        }

        /// <summary>
        /// 用在获取职业病问卷打印的时候
        /// </summary>
        class tempDataRow {
            public tempDataRow() { }
            /// <summary>
            /// id sets the order of table rows, and dict maps each column name to its value.
            /// </summary>
            public int id { get; set; }
            /// <summary>
            /// dict starts as an empty dictionary, so it is not null even when the JSON lacks the
            /// field.
            /// </summary>
            public Dictionary<string, string> dict { get; set; } = new Dictionary<string, string>();
        }
    }
}
