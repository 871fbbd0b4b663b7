/*
 * Maintains checkup business (trade) types. Insert, update and delete go through stored
 * procedures, while reads and reordering use SQL text. Each write procedure returns a p_flag code,
 * and anything other than "0" is passed with errString and workID to ErrorBF, whose ref parameter
 * can rewrite errString. Reads go through QueryBF.GetTable, and both key lookups trim and
 * lowercase the stored key. UpDatePlace writes place and modifier directly and reports whether
 * exactly one row changed.
 */
using CheckUpBE;
using System;
using System.Data;
using System.Linq;
using Websharp.Data;

namespace CheckUpBF
{
    public class Tj_trade_typeBF
    {
        OracleDataAccess oda;
        /// <summary>
        /// errBF receives non-zero flags from the write methods; query runs every select in this
        /// class.
        /// </summary>
        ErrorBF errBF;
        QueryBF query;


        public Tj_trade_typeBF()
        {
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }


        /// <summary>
        /// Insert sends neither a p_trade_type_id nor a p_place, so the bean's values for those two
        /// fields are not passed.
        /// </summary>
        public void Insert(Tj_trade_typeBE bean, ref string errString,int workID)
        {
            string flag = "0";
            QueryParameterCollection list = new QueryParameterCollection();
            list.Add("p_create_by", bean.Create_by, DbType.Int32);
            list.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            list.Add("p_trade_type_name", bean.Trade_type_name, DbType.String);
            list.Add("p_memo", bean.Memo, DbType.String);
            list.Add("p_key", bean.Key, DbType.String);
            list.Add("p_can_del", bean.Can_del, DbType.Int32);
            list.Add("p_is_show", bean.Is_show, DbType.Int32);
            list.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            list.Add("p_flag", flag, DbType.String);
            // p_flag returns the procedure's result code as text of up to 100 characters; "0"
            // means success.
            list["p_flag"].Direction = ParameterDirection.Output;
            list["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tj_trade_type", list);
            flag = list["p_flag"].Value.ToString();
            oda.Close();

            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }


        /// <summary>
        /// Sends the bean's id together with all of its editable fields, including place and
        /// modifier, in a single procedure call.
        /// </summary>
        public void UpDate(Tj_trade_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection list = new QueryParameterCollection();
            list.Add("p_trade_type_id", bean.Trade_type_id, DbType.Int32);
            list.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            list.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            list.Add("p_trade_type_name", bean.Trade_type_name, DbType.String);
            list.Add("p_memo", bean.Memo, DbType.String);
            list.Add("p_place", bean.Place, DbType.Int32);
            list.Add("p_key", bean.Key, DbType.String);
            list.Add("p_can_del", bean.Can_del, DbType.Int32);
            list.Add("p_is_show", bean.Is_show, DbType.Int32);
            list.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            list.Add("p_flag", flag, DbType.String);
            list["p_flag"].Direction = ParameterDirection.Output;
            list["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tj_trade_type", list);
            flag = list["p_flag"].Value.ToString();
            oda.Close();

            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }


        /// <summary>
        /// Only Trade_type_id is read from the bean, so its other fields can be left unset.
        /// </summary>
        public void Delete(Tj_trade_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection list = new QueryParameterCollection();
            list.Add("p_trade_type_id", bean.Trade_type_id, DbType.Int32);
            list.Add("p_flag", flag, DbType.String);
            list["p_flag"].Direction = ParameterDirection.Output;
            list["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_tj_trade_type", list);
            flag = list["p_flag"].Value.ToString();
            oda.Close();

            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 获取所有体检业务类型
        /// </summary>
        /// <returns></returns>
        public DataTable GetAll()
        {
            // There is no filter and no ORDER BY, so rows come back in whatever order the view
            // returns them.
            string strSql = "select " +
"    trade_type_id , " +
"    create_by , " +
"    modify_by , " +
"    use_state_id , " +
"    trade_type_name , " +
"    memo , " +
"    place , " +
"    pym , " +
"    key , " +
"    can_del , " +
"    is_show , " +
"    is_defalt_show ," +
"    create_time , " +
"    modify_time," +
"    use_state_name, " +
"    create_by_name," +
"modify_by_name " +
"from v_tj_trade_type";

            return query.GetTable(strSql);
        }

        /// <summary>
        /// 依据ID查询体检业务类型
        /// </summary>
        /// <param name="trade_type_id">业务类别ID</param>
        /// <returns></returns>
        public DataTable GetDateByID(int trade_type_id)
        {
            // trade_type_id is an int, so it is concatenated into the SQL text as plain digits.
            string strSql = "select " +
            "    trade_type_id , " +
        "    create_by , " +
       "    modify_by , " +
       "    use_state_id , " +
       "    trade_type_name , " +
       "    memo , " +
       "    place , " +
       "    pym , " +
"    key , " +
"    can_del , " +
"    is_show , " +
"    is_defalt_show ," +
       "    create_time , " +
       "    modify_time," +
       "    use_state_name,create_by_name,modify_by_name  " +
   "from v_tj_trade_type where trade_type_id = " + trade_type_id;
            return query.GetTable(strSql);
        }

        /// <summary>
        /// 调整次序
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="place">Place</param>
        /// <returns></returns>
        public bool UpDatePlace(int id, int place, int workID)
        {
            // Example: id 5, place 3 and workID 12 produce "update tj_trade_type set place = 3,
            // modify_by = 12 where trade_type_id  = 5".
            string strSql = "update tj_trade_type set place = " + place + ", modify_by = "+workID+" where trade_type_id  = " + id;
            oda.Open();
            int result = oda.ExecuteNonQuery(strSql);
            oda.Close();
            // Returns true only when exactly one row was updated. An unknown id (0 rows) and any
            // count above 1 both return false.
            if (result == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 依据体检业类别ID查询对应的KEY英文唯一标识
        /// </summary>
        /// <param name="trade_type_id">体检业务类别ID</param>
        /// <returns></returns>
        public string GetKeyById(int trade_type_id)
        {
            string strSql = string.Format(" select key from tj_trade_type t where t.trade_type_id={0} ", trade_type_id);
            DataTable dt = query.GetTable(strSql);
            // Rows[0] throws when no type has this id. A NULL key converts through DBNull to an
            // empty string, which is returned unchanged; any other key is trimmed and lowercased,
            // so " Abc " becomes "abc".
            string keyStr = dt.Rows[0][0].ToString().Trim();
            if (keyStr!=string.Empty)
            {
                keyStr = keyStr.ToLower();
            }
            return keyStr;
        }
        /// <summary>
        /// 依据登记ID查询对应的体检业务类别标识
        /// </summary>
        /// <param name="reg_Id"></param>
        /// <returns></returns>
        public string GetKeyByRegId(int reg_Id)
        {
            // The inner select maps the registration to its trade type. If the registration does
            // not exist, the inner select yields NULL, the outer comparison matches no row, and
            // Rows[0] below throws. Trimming and lowercasing then work as in GetKeyById.
            string strSql = string.Format(" select key from tj_trade_type t where t.trade_type_id=(select trade_type_id from tj_regist t where t.reg_id={0}) ", reg_Id);
            DataTable dt = query.GetTable(strSql);
            string keyStr = dt.Rows[0][0].ToString().Trim();
            if (keyStr != string.Empty)
            {
                keyStr = keyStr.ToLower();
            }
            return keyStr;
        }
    }
}
