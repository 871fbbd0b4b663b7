/*
 * Stores abnormal-result records through stored procedures and reads them back with plain SQL.
 * Insert keys the record by a registration id and InsertBarcode by a barcode, and both throw a
 * fixed MyException message when p_flag is not "0". GetAll and GetDateByID select the stored
 * columns of wz_result_yc, while GetDateByYCLXAndYCORILL_IDAndNR builds a filter that returns name
 * and contact columns from v_wz_hyb for registrations carrying every requested entry. All queries
 * share the oda instance and return the first table of the result.
 */
using System;
using System.Data;

using Websharp.Data;
using System.Collections;

namespace CheckUpBF
{
    public class Wz_result_ycBF
    {
        private OracleDataAccess oda = null;

        //定义构造函数
        public Wz_result_ycBF()
        {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// 插入一般结果
        /// </summary>
        /// <param name="p_wz_hy_reg_id"></param>
        /// <param name="p_yclx"></param>
        /// <param name="p_ycnr"></param>
        /// <param name="p_ysxm"></param>
        /// <param name="p_yszh"></param>
        /// <param name="p_memo"></param>
        /// <param name="p_YCORILL_ID"></param>
        public void Insert(int p_wz_hy_reg_id, int p_yclx, String p_ycnr, String p_ysxm, String p_yszh, String p_memo, String p_YCORILL_ID, string p_YCBZ)
        {

            //待写入的输出参数p_flag
            string op_p_flag = "0";
            //参数内存
            QueryParameterCollection tParamsC = new QueryParameterCollection();
            //为存储过程传递参数
            tParamsC.Add("p_wz_hy_reg_id", p_wz_hy_reg_id, DbType.Int32);
            tParamsC.Add("p_yclx", p_yclx, DbType.Int32);
            tParamsC.Add("p_ycnr", p_ycnr, DbType.String);
            tParamsC.Add("p_ysxm", p_ysxm, DbType.String);
            tParamsC.Add("p_yszh", p_yszh, DbType.String);
            tParamsC.Add("p_memo", p_memo, DbType.String);
            tParamsC.Add("p_YCORILL_ID", p_YCORILL_ID, DbType.String);
            tParamsC.Add("p_YCBZ", p_YCBZ, DbType.String);
            tParamsC.Add("p_flag", op_p_flag, DbType.String);

            tParamsC["p_flag"].Direction = ParameterDirection.Output;
            tParamsC["p_flag"].Size = 100;


            //调用存储过程写入
            oda.Open();
            // The procedure's own p_flag text is replaced by a fixed message, so callers do not
            // see the specific reason.
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_WZ_RESULT_YC", tParamsC);
            op_p_flag = tParamsC["p_flag"].Value.ToString();
            oda.Close();
            //获取返回参数
            if (op_p_flag != "0")
            {
                throw new MyException("保存异常结果失败！");
            }

        }

        public void InsertBarcode(string barcode, int p_yclx, String p_ycnr, String p_ysxm, String p_yszh, String p_memo, String p_YCORILL_ID, string p_YCBZ)
        {

            //待写入的输出参数p_flag
            string op_p_flag = "0";
            //参数内存
            QueryParameterCollection tParamsC = new QueryParameterCollection();
            //为存储过程传递参数
            tParamsC.Add("p_barcode", barcode, DbType.String);
            tParamsC.Add("p_yclx", p_yclx, DbType.Int32);
            tParamsC.Add("p_ycnr", p_ycnr, DbType.String);
            tParamsC.Add("p_ysxm", p_ysxm, DbType.String);
            tParamsC.Add("p_yszh", p_yszh, DbType.String);
            tParamsC.Add("p_memo", p_memo, DbType.String);
            tParamsC.Add("p_YCORILL_ID", p_YCORILL_ID, DbType.String);
            tParamsC.Add("p_YCBZ", p_YCBZ, DbType.String);
            tParamsC.Add("p_flag", op_p_flag, DbType.String);

            tParamsC["p_flag"].Direction = ParameterDirection.Output;
            tParamsC["p_flag"].Size = 100;


            //调用存储过程写入
            oda.Open();
            // Same parameters as Insert, except that the first is the barcode, passed as p_barcode
            // to ins_WZ_RESULT_YC_zyl.
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_WZ_RESULT_YC_zyl", tParamsC);
            op_p_flag = tParamsC["p_flag"].Value.ToString();
            oda.Close();
            //获取返回参数
            if (op_p_flag != "0")
            {
                throw new MyException("保存异常结果失败！");
            }

        }

        /// <summary>
        /// 获取信息结果数据记录
        /// </summary>
        /// <returns>结果数据记录</returns>
        public DataTable GetAll()
        {
            string strSql = "select " +
" WZ_RESULT_YC_ID " +
", WZ_HY_REG_ID " +
", YCLX " +
", YCNR " +
", YSXM " +
", YSZH " +
", YCRQ " +
", MEMO " +
 "from wz_result_yc";    //Wz_Result_Yc

            DataSet ds = new DataSet();
            // ExecuteDataset runs the text query, and the first table of the returned DataSet is
            // the result.
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据WZ_RESULT_YC：主键获取结果记录
        /// </summary>
        /// <param name="wz_result_yc_id">主键编号</param>
        /// <returns>结果数据记录</returns>
        public DataTable GetDateByID(int wz_result_yc_id)
        {
            // The id is an int, so concatenating it yields a plain number literal in the where
            // clause.
            string strSql = "select " +
" WZ_RESULT_YC_ID " +
", WZ_HY_REG_ID " +
", YCLX " +
", YCNR " +
", YSXM " +
", YSZH " +
", YCRQ " +
", MEMO " +
 "from wz_result_yc where WZ_RESULT_YC_ID = " + wz_result_yc_id;    //Wz_Result_Yc

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }


        /// <summary>
        /// 根据WZ_HY_REG：外周化验登记：及异常类型、内容获取结果记录
        /// </summary>
        /// <returns>结果数据记录</returns>
        public DataTable GetDateByYCLXAndYCORILL_IDAndNR(int type, ArrayList tm, ArrayList jg, int jgtype, String clintWherestr)
        {
            // labSql collects one AND condition per entry in tm, paired by index with jg, so jg
            // needs at least tm.Count entries; each condition requires a matching wz_result_yc row
            // for the same registration.
            string labSql = " ";

            for (int i = 0; i < tm.Count; i++)
            {

                // 代谢综合症 is always matched by exact text, whatever jgtype is, just as in the jgtype
                // 0 branch.
                if (tm[i].ToString() == "代谢综合症")
                {
                    labSql = labSql + " and (select count(y.wz_result_yc_id) from  wz_result_yc y where r.wz_hy_reg_id=y.wz_hy_reg_id"
                        + " and  y.yclx=" + type + " and  y.MEMO='" + tm[i].ToString().Replace("'", "''") + "' and YCNR='" + jg[i].ToString().Replace("'", "''") + "')>0";
                }
                else
                {
                    if (jgtype == 0)
                    {
                        labSql = labSql + " and (select count(y.wz_result_yc_id) from  wz_result_yc y where r.wz_hy_reg_id=y.wz_hy_reg_id"
                   + " and  y.yclx=" + type + " and  y.MEMO='" + tm[i].ToString().Replace("'", "''") + "' and YCNR='" + jg[i].ToString().Replace("'", "''") + "')>0";

                    }
                    else
                    {
                        // For other jgtype values, jg[i] is appended raw after to_number(YCNR) as
                        // a comparison; for example jg[i] "> 6.1" gives "to_number(YCNR) > 6.1".
                        // It must therefore be a complete SQL comparison, and YCNR must hold
                        // numbers for those rows.
                        labSql = labSql + " and (select count(y.wz_result_yc_id) from  wz_result_yc y where r.wz_hy_reg_id=y.wz_hy_reg_id"
                             + " and y.yclx=" + type + "    and  y.MEMO='" + tm[i].ToString().Replace("'", "''") + "' and to_number(YCNR)  " + jg[i].ToString() + ")>0";
                    }
                   
                }
             
            }
            // Only registrations with jglx 99 are searched.
            string p_jglx = "99";

            // clintWherestr is spliced in verbatim after 1=1 and is followed directly by "and"
            // with no space, so a non-empty value should begin with "and" and end with a space.
            string strSql = "select t.NAME,t.sex,  age,t.qy,t.YDDH,t.JTDH,t.GZDZ,t.EMAIL,t.ZZH from v_wz_hyb t where 1=1  " + clintWherestr + "and t.WZ_HYB_ID in(select "
                + " r.wz_hy_reg_id from wz_hy_reg r where  r.jglx=" + p_jglx + labSql + "    )";

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }

    }
}
