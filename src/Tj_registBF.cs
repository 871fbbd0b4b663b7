/*
 * Manages tj_regist registration records. Insert calls ins_tj_regist and, besides the string code
 * in p_flag, hands the new registration id and a discount back through ref parameters. UpDate
 * sends the full editable row to upd_tj_regist. GetAll and GetDateByID select from v_tj_regist.
 * The barcode methods build SQL text against tj_regist and v_tj_person_meal, passing every string
 * value through EscapeSql first. As in the sibling classes, one OracleDataAccess is opened and
 * closed around each write, and non-zero codes go to ErrorBF with the caller's errString.
 */
using System;
using System.Linq;
using Websharp.Data;
using CheckUpBE;
using System.Data;

namespace CheckUpBF
{
    public class Tj_registBF
    {
        private OracleDataAccess oda;
        private ErrorBF errBF;
        private QueryBF query;


        public Tj_registBF()
        {
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        /// <summary>
        /// Each single quote is doubled so the value stays inside its quoted SQL literal; for
        /// example, a'b becomes a''b. A null value is returned unchanged.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public void Insert(Tj_registBE bean, ref int newid,ref double discount , ref string errString, int workID)
        {
            //异常信息
            string flag = "0";

            //插入数据
            QueryParameterCollection p = new QueryParameterCollection();
            p.Add("p_cid", bean.Cid, DbType.Int32);
            p.Add("p_barcode", bean.Barcode, DbType.String);
            p.Add("p_check_state_id", bean.Check_state_id, DbType.Int32);
            p.Add("p_trade_type_id", bean.Trade_type_id, DbType.Int32);
            p.Add("p_create_by", bean.Create_by, DbType.Int32);
            p.Add("p_memo", bean.Memo, DbType.String);
            p.Add("p_card_code", bean.Card_code, DbType.String);
            p.Add("p_flag", flag, DbType.String);
            // The incoming newid and discount only seed these parameters. The Direction lines
            // below turn p_flag, p_new_reg_id and p_discount into outputs, and only p_flag, the
            // one string, gets a Size.
            p.Add("p_new_reg_id", newid, DbType.Int32);
            p.Add("p_discount", discount, DbType.Double);
            p["p_flag"].Direction = ParameterDirection.Output;
            p["p_new_reg_id"].Direction = ParameterDirection.Output;
            p["p_discount"].Direction = ParameterDirection.Output;
            p["p_flag"].Size = 100;

            oda.Open();
            int r = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tj_regist", p);
            flag = p["p_flag"].Value.ToString();
            newid = p["p_new_reg_id"].Value is DBNull ? newid : Convert.ToInt32((p["p_new_reg_id"].Value));
            discount = p["p_discount"].Value is DBNull ? discount : Convert.ToDouble(p["p_discount"].Value);
            oda.Close();

            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        public void UpDate(Tj_registBE bean, ref string errString, int workID)
        {
            string flag = "0";

             QueryParameterCollection p = new QueryParameterCollection();
            p.Add("p_reg_id", bean.Reg_id, DbType.Int32);
            p.Add("p_check_state_id", bean.Check_state_id, DbType.Int32);
            p.Add("p_print_state_id", bean.Print_state_id, DbType.Int32);
            p.Add("p_auditing_state_id", bean.Auditing_state_id, DbType.Int32);
            p.Add("p_trade_type_id", bean.Trade_type_id, DbType.Int32);
            p.Add("p_guide_b_state_id", bean.Guide_b_state_id, DbType.Int32);
            p.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            p.Add("p_check_times", bean.Check_times, DbType.Int32);
            // Discount is sent here as Decimal, while Insert reads it back as Double.
            p.Add("p_discount", bean.Discount, DbType.Decimal);
            p.Add("p_print_times", bean.Print_times, DbType.Int32);
            p.Add("p_reg_age", bean.Reg_age, DbType.Int32);
            p.Add("p_place", bean.Place, DbType.Int32);
            p.Add("p_memo", bean.Memo, DbType.String);
            p.Add("p_card_code", bean.Card_code, DbType.String);
            p.Add("p_arrange_id", bean.Arrange_id, DbType.Int32);
            p.Add("p_flag", flag, DbType.String);
            p["p_flag"].Direction = ParameterDirection.Output;
            p["p_flag"].Size = 100;

            oda.Open();
            int r = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tj_regist", p);
            flag = p["p_flag"].Value.ToString();
            oda.Close();

            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        public DataTable GetAll()
        {
            string commString = "select  reg_id , cid , barcode , check_state_id , print_state_id , auditing_state_id , trade_type_id , guide_b_state_id , modify_by , check_times , discount , print_times , reg_age , place , memo , create_time , modify_time , card_code , arrange_id,use_state_name,create_by_name,modify_by_name  from v_tj_regist";

            return query.GetTable(commString);
        }

        public DataTable GetDateByID(int reg_id)
        {
            string commString = "select  reg_id , cid , barcode , check_state_id , print_state_id , auditing_state_id , trade_type_id , guide_b_state_id , modify_by , check_times , discount , print_times , reg_age , place , memo , create_time , modify_time , card_code , arrange_id,use_state_name,create_by_name,modify_by_name  from v_tj_regist where reg_id = " + reg_id;
            return query.GetTable(commString);
        }



        /// <summary>
        /// 根据条码检索体检信息
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable GetDataByBarCode(string barcode)
        {
            // The price and discount columns are read straight from tj_regist rather than the
            // view, and every row with the barcode is returned.
            string commString = " select discount,book_meal_price,book_discont_price,MEMO from tj_regist where barcode='" + EscapeSql(barcode) + "' ";
            return query.GetTable(commString);
        }
        /// <summary>
        /// 修改实际金额和折扣
        /// </summary>
        /// <param name="barcode"></param>
        public void UpdatePriceAndDiscount(string price, string discount, string barcode,string memo)
        {
            // All four values, including price and discount, are written as quoted text. Every row
            // carrying the barcode is changed, and the affected count is ignored. Example: price
            // 90, discount 0.9, memo x and barcode A1 give set book_discont_price='90',
            // discount='0.9', memo='x' where barcode='A1'.
            string str = " update tj_regist set book_discont_price='" + EscapeSql(price) + "', discount='" + EscapeSql(discount) + "', memo='" + EscapeSql(memo) + "'  where barcode='" + EscapeSql(barcode) + "' ";
            oda.Open();
            oda.ExecuteNonQuery(str);
            oda.Close();
        }
        /// <summary>
        /// 是否补充体检
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public bool IsAdded(string barcode)
        {
            // Only rows for this barcode whose memo is not null are counted.
            string str = " select count(reg_id) from v_tj_person_meal where barcode='" + EscapeSql(barcode) + "' and  memo is not null ";
            DataTable dt = query.GetTable(str);
            // A count query yields one row with one cell, so Rows[0][0] is present. A count of 0
            // gives false, and any other count, such as 2, gives true.
            if (dt.Rows[0][0].ToString() == "0") 
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
