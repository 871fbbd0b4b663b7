/*
 * Creates, updates and reads wz_zdflb dictionary categories, each holding bs, name, memo, place
 * and sjbh. Writes call ins_wz_zdflb or upd_wz_zdflb and read back the p_flag output. Unlike
 * G_xmdyhcBF, any flag other than "0" throws MyException with a fixed message and nothing is
 * logged. The overloads without sjbh send 0 in its place. Reads run plain SQL and return the first
 * table.
 */
using CheckUpBE;
using System;
using System.Linq;
using System.Data;
using Websharp.Data;
using log4net;
namespace CheckUpBF
{
    public class Wz_zdflbBF
    {
        private OracleDataAccess oda;

        public Wz_zdflbBF()
        {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// 新建一个字典类别
        /// </summary>
        public void Insert(string bs, string name, string memo,int sjbh)
        {
            string strResult = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_bs", bs, DbType.String);
            qpc.Add("p_name", name, DbType.String);
            qpc.Add("p_memo", memo, DbType.String);
            // sjbh is an int but is bound with DbType.String, the same type the shorter overload
            // uses for its fixed 0.
            qpc.Add("p_sjbh", sjbh, DbType.String);
            qpc.Add("p_flag", strResult, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int rowCount = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_wz_zdflb", qpc);
            strResult = qpc["p_flag"].Value.ToString();
            oda.Close();

            if (strResult != "0")//判断oracle是否返回错误，strResult若不等于“0”，则含有错误信息
            {
                // The flag text itself is discarded, so callers see only this fixed message.
                throw new MyException("增加字典类别失败！");
            }
        }

        public void Insert(string bs, string name, string memo)
        {
            string strResult = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_bs", bs, DbType.String);
            qpc.Add("p_name", name, DbType.String);
            qpc.Add("p_memo", memo, DbType.String);
            // This is the same procedure call with sjbh fixed at 0, so a category created here is
            // among those GetDateBysjbh(0) returns.
            qpc.Add("p_sjbh", 0, DbType.String);
            qpc.Add("p_flag", strResult, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int rowCount = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_wz_zdflb", qpc);
            strResult = qpc["p_flag"].Value.ToString();
            oda.Close();

            if (strResult != "0")//判断oracle是否返回错误，strResult若不等于“0”，则含有错误信息
            {
                throw new MyException("增加字典类别失败！");
            }
        }

        /// <summary>
        /// 更新序号相符的那条记录
        /// </summary>
        public void UpDate(int Wz_zdflb_id, string Bs, string Name, string Memo, int Place, int sjbh)
        {
            string strResult = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_wz_zdflb_id", Wz_zdflb_id, DbType.Int32);
            qpc.Add("p_bs", Bs, DbType.String);
            qpc.Add("p_name", Name, DbType.String);
            qpc.Add("p_memo", Memo, DbType.String);
            // UpDate sends place, which neither Insert overload does, and it matches the row by
            // Wz_zdflb_id.
            qpc.Add("p_place", Place, DbType.Int32);
            qpc.Add("p_sjbh", sjbh, DbType.String);
            qpc.Add("p_flag", strResult, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int rowCount = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_wz_zdflb", qpc);
            strResult = qpc["p_flag"].Value.ToString();
            oda.Close();
            // MyException is thrown only after the connection has been closed, so a failed update
            // leaves no open connection behind.
            if (strResult != "0")
            {
                throw new MyException("修改字典类别失败！");
            }
        }

        public void UpDate(int Wz_zdflb_id, string Bs, string Name, string Memo, int Place)
        {
            string strResult = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_wz_zdflb_id", Wz_zdflb_id, DbType.Int32);
            qpc.Add("p_bs", Bs, DbType.String);
            qpc.Add("p_name", Name, DbType.String);
            qpc.Add("p_memo", Memo, DbType.String);
            qpc.Add("p_place", Place, DbType.Int32);
            // This overload sends 0 for sjbh rather than leaving the parameter out.
            qpc.Add("p_sjbh", 0, DbType.String);
            qpc.Add("p_flag", strResult, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int rowCount = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_wz_zdflb", qpc);
            strResult = qpc["p_flag"].Value.ToString();
            oda.Close();
            if (strResult != "0")
            {
                throw new MyException("修改字典类别失败！");
            }
        }
        public DataTable GetAll()
        {
            // Rows are ordered by PLACE, the value UpDate writes.
            string strSql = "select  WZ_ZDFLB_ID , BS , NAME , MEMO , PLACE,sjbh from wz_zdflb order by PLACE";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);

            return ds.Tables[0];
        }

        public DataTable GetDateByID(int wz_zdflb_id)
        {
            string strSql = "select  WZ_ZDFLB_ID , BS , NAME , MEMO , PLACE ,sjbh from wz_zdflb where WZ_ZDFLB_ID = " + wz_zdflb_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);

            return ds.Tables[0];
        }

        public DataTable GetDataForWPGL()
        {
            // Returns only categories whose ids lie from 85 to 93 inclusive.
            string strSql = "select  WZ_ZDFLB_ID , BS , NAME , MEMO , PLACE ,sjbh from wz_zdflb where WZ_ZDFLB_ID >= 85 and wz_zdflb_id <= 93";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);

            return ds.Tables[0];
        }

        public DataTable GetDateBysjbh(int sjbh)
        {
            // zdbcount is the number of wz_zdb rows in each category, and nameAndCount appends
            // that count to the name in parentheses, for example "X(3)".
            string strSql = "select  WZ_ZDFLB_ID , BS , NAME , MEMO , PLACE ,sjbh,(select count(wz_zdb_id) from wz_zdb where wz_zdflb.wz_zdflb_id=wz_zdb.wz_zdflb_id ) zdbcount,name ||'('|| (select count(wz_zdb_id) from wz_zdb where wz_zdflb.wz_zdflb_id=wz_zdb.wz_zdflb_id )||')' nameAndCount from wz_zdflb where sjbh = " + sjbh+" order by place";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            // Empty categories are relabelled with the bare name, so a category "X" with no
            // entries shows "X" rather than "X(0)". The change is made only in the returned table
            // and is never written back.
            for (int index = 0; index < ds.Tables[0].Rows.Count; index++)
            {
                if (ds.Tables[0].Rows[index]["zdbcount"].ToString() == "0")
                {
                    ds.Tables[0].Rows[index]["nameAndCount"] = ds.Tables[0].Rows[index]["NAME"].ToString();
                }
            }
            return ds.Tables[0];
        }
    }
}
