/*
 * Stores and reads the descriptive results of an exam registration in the wz_result_bewrite table.
 * Single-row writes go through stored procedures that report through an output flag, and any value
 * other than "0" becomes a MyException. Reads use plain SQL on the shared oda connection and
 * return the first table of the result. Inster finds the registration by barcode and inserts one
 * row for each DataTable row. Update clears every row of a registration first and then re-inserts
 * them, so Delete must run before the inserts.
 */
using System;
using System.Linq;
using System.Data;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Wz_result_bewriteBF
    {
        /// <summary>
        /// Shared by Delete and both read methods; Insert uses its own access object instead.
        /// </summary>
        private OracleDataAccess oda;

        /// <summary>
        /// 构造函数
        /// </summary>
        public Wz_result_bewriteBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 插入数据
        /// </summary>
        public void Insert(int Wz_hy_reg_id, string Ztlxmc, string Nr, string Bz, string Lrr, string Xgr, string Lrrzh, string Xgrzh, int Lrrlx, int Xgrlx, string Tplj, int Sfyc, int Sfwc)
        {
            // A new ZylDataAccessOracle is made on each call, and no Open or Close is called on it
            // here, unlike the oda calls in Delete.
            ZylDataAccessOracle odaz = new ZylDataAccessOracle();
            string flag = "0";
            // Array positions matter: values are assigned by index below, so index 0..12 must stay
            // in step with the method arguments, and index 13 is the output flag.
            System.Data.OracleClient.OracleParameter[] paramters = 
            {
                new System.Data.OracleClient.OracleParameter("p_wz_hy_reg_id", System.Data.OracleClient.OracleType.Int32),
                new System.Data.OracleClient.OracleParameter("p_ztlxmc",System.Data.OracleClient.OracleType.NVarChar),
                new System.Data.OracleClient.OracleParameter("p_nr",System.Data.OracleClient.OracleType.Clob),
                new System.Data.OracleClient.OracleParameter("p_bz",System.Data.OracleClient.OracleType.NVarChar),
                new System.Data.OracleClient.OracleParameter("p_lrr",System.Data.OracleClient.OracleType.NVarChar),
                new System.Data.OracleClient.OracleParameter("p_xgr",System.Data.OracleClient.OracleType.NVarChar),                 
                new System.Data.OracleClient.OracleParameter("p_lrrzh",System.Data.OracleClient.OracleType.NVarChar),
                new System.Data.OracleClient.OracleParameter("p_xgrzh",System.Data.OracleClient.OracleType.NVarChar),
                new System.Data.OracleClient.OracleParameter("p_lrrlx",System.Data.OracleClient.OracleType.Int32),
                new System.Data.OracleClient.OracleParameter("p_xgrlx",System.Data.OracleClient.OracleType.Int32),
                new System.Data.OracleClient.OracleParameter("p_tplj",System.Data.OracleClient.OracleType.NVarChar),
                new System.Data.OracleClient.OracleParameter("p_sfyc",System.Data.OracleClient.OracleType.Int32),                 
                new System.Data.OracleClient.OracleParameter("p_sfwc",System.Data.OracleClient.OracleType.Int32), 
                new System.Data.OracleClient.OracleParameter("p_flag",System.Data.OracleClient.OracleType.NVarChar)
            };
            paramters[0].Value = Wz_hy_reg_id;
            paramters[1].Value = Ztlxmc;
            paramters[2].Value = Nr;
            paramters[3].Value = Bz;
            paramters[4].Value = Lrr;
            paramters[5].Value = Xgr;
            paramters[6].Value = Lrrzh;
            paramters[7].Value = Xgrzh;
            paramters[8].Value = Lrrlx;
            paramters[9].Value = Xgrlx;
            paramters[10].Value = Tplj;
            paramters[11].Value = Sfyc;
            paramters[12].Value = Sfwc;
            // The procedure writes its result code here; Size 100 gives the output string room to
            // come back.
            paramters[13].Direction = ParameterDirection.Output;
            paramters[13].Size = 100;
            int result = odaz.ExecuteNonQuery(CommandType.StoredProcedure, "ins_wz_result_bewrite", paramters);
            flag = paramters[13].Value.ToString();
            // Only "0" counts as success; for example, a returned "1" throws MyException and the
            // row is taken as not saved.
            if (flag != "0")
            {
                throw new MyException("保存描述性结果失败！");
            }
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        public void Delete(int Wz_hy_reg_id)
        {
            string flag = "0";	//成功与否标志
            QueryParameterCollection paras = new QueryParameterCollection();
            paras.Add("p_wz_hy_reg_id", Wz_hy_reg_id, DbType.Int32);
            // The initial "0" is only a placeholder, because the direction is switched to output
            // on the next line.
            paras.Add("p_flag", flag, DbType.String);
            paras["p_flag"].Direction = ParameterDirection.Output;
            paras["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_wz_result_bewrite", paras);
            // The flag is read before Close so the output value taken from the call is the one
            // checked.
            flag = paras["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                throw new MyException("删除描述性结果失败！");
            }
        }

        /// <summary>
        /// 检索所有数据，返回dataset 
        /// </summary>
        public DataTable GetAll()
        {
            string sql = @"select  WZ_RESULT_BEWRITE_ID , WZ_HY_REG_ID , ZTLXMC , NR , BZ , LRR , XGR , CJSJ , ZHXGSJ , LRRZH , XGRZH , LRRLX , XGRLX , PLACE , TPLJ , SFYC , SFWC from wz_result_bewrite";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            // Only the first table of the DataSet is returned; with no rows it is an empty table,
            // not null.
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据reg_id检索数据，返回dataset
        /// </summary>
        /// <param name="reg_id">序号</param>
        public DataTable GetDateByReg_ID(int reg_id)
        {
            // decode turns the type codes into labels (0 or 1 into the two text labels, anything
            // else into '') and keeps the raw code in the *id columns. For example, SFYC 1 gives
            // SFYC '异常' and SFYCid 1. Rows are sorted by place.
            string sql = @"select  WZ_RESULT_BEWRITE_ID , WZ_HY_REG_ID , ZTLXMC , NR , BZ , LRR , XGR , CJSJ , ZHXGSJ , LRRZH , XGRZH ,decode( LRRLX,0,'会员',1,'职员','' ) LRRLX,LRRLX LRRLXid,decode( XGRLX,0,'会员',1,'职员','' ) XGRLX,XGRLX XGRLXid , PLACE , TPLJ , decode( SFYC,0,'正常',1,'异常','' ) SFYC ,SFYC SFYCid, SFWC from wz_result_bewrite  where WZ_HY_REG_ID = " + reg_id+" order by place";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 日常体检-描述性
        /// </summary>
        public void Inster(int hyid, int jglx, string workname, string workcode, int llrlx, DataTable resultBewriteDT, int wktype, string barcode)
        {
            // Doubling single quotes keeps the barcode inside the string literal, and a null
            // barcode is searched as an empty one.
            int wz_hy_reg_id = new QueryBF().GetInt("select wz_hy_reg_id from Wz_hy_reg where barcode='" + (barcode ?? "").Replace("'", "''") + "'");
            string workname2, workcode2;
            if (llrlx == 0)
            {
                workname2 = workname;
                workcode2 = workcode;
            }
            else
            {
                workname2 = workname;
                workcode2 = workcode;

            }
            // Each row needs ZTLXMC, NR and sfyc columns. A DBNull sfyc makes Convert.ToInt32
            // throw. Sfwc is always stored as 1, Bz, Tplj and Xgr as empty, and llrlx as both
            // creator and modifier type.
            for (int i = 0; i < resultBewriteDT.Rows.Count; i++)
            {
                //保存描述性结果
                this.Insert(wz_hy_reg_id, resultBewriteDT.Rows[i]["ZTLXMC"].ToString(), resultBewriteDT.Rows[i]["NR"].ToString(), "",
                                             workname2, "", workcode2, workcode2, llrlx, llrlx, "", Convert.ToInt32(resultBewriteDT.Rows[i]["sfyc"]), 1);
            }
        }

        /// <summary>
        /// 日常体检-描述性结果
        /// </summary>
        public void Update(int reg_id, string workname, string workcode, int llrlx, DataTable resultBewriteDT, int hyid)
        {
            // Every row for reg_id is deleted before any insert. A failing flag throws before
            // anything is re-inserted.
            this.Delete(reg_id); 
          
            string workname2, workcode2;
            if (llrlx == 0)
            {
                 workname2 = workname;
                 workcode2 = workcode;
            } 
            else
            { 
                 workname2 =   workname;
                workcode2 = workcode; 

            }
            for (int i = 0; i < resultBewriteDT.Rows.Count; i++)
            {
                //更新描述性结果
                if (resultBewriteDT.Rows[i]["lrr"].ToString().Trim() == "")
                {
                    this.Insert(reg_id, resultBewriteDT.Rows[i]["ZTLXMC"].ToString(), resultBewriteDT.Rows[i]["NR"].ToString(), "",
                        workname2, workname2, workcode2, workcode2, llrlx, llrlx, "", Convert.ToInt32(resultBewriteDT.Rows[i]["sfyc"]), 1);
                }
                else
                {
                    // Keeps the row's own lrr, LRRZH and LRRLX as the creator and records the
                    // caller as modifier. For example, LRRLX "1" saved by a caller with llrlx 0
                    // gives Lrrlx 1 and Xgrlx 0. A non-numeric LRRLX throws FormatException.
                    this.Insert(reg_id, resultBewriteDT.Rows[i]["ZTLXMC"].ToString(), resultBewriteDT.Rows[i]["NR"].ToString(), "",
                                                resultBewriteDT.Rows[i]["lrr"].ToString(), workname2, resultBewriteDT.Rows[i]["LRRZH"].ToString(), workcode2,
                                               Convert.ToInt32(resultBewriteDT.Rows[i]["LRRLX"].ToString()), llrlx, "", Convert.ToInt32(resultBewriteDT.Rows[i]["sfyc"]), 1);
                }
            }
        }
    }
}
