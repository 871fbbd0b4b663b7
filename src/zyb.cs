/*
 * Reads and writes zyb_MealToHarmful rows, which link a group, batch, sex and harmful_id text to a
 * meal_id. It also resolves questionnaire items against a registration's kh_client_zyb record.
 * Lookups build SQL text from integer keys and run it through one OracleDataAccess instance.
 * Insert goes through a stored procedure whose p_flag output, when not "0", is turned into a
 * message by ErrorBF. zyb_MealToHarmfulBE carries the values Insert sends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Websharp.Data;

namespace CheckUpBF
{
    public class zybBF
    {
        /// <summary>
        /// Shared by all methods; only Insert opens and closes it explicitly.
        /// </summary>
        private OracleDataAccess oda = null;
        public zybBF()
        {
            oda = new OracleDataAccess();
        }

        public DataTable GetHarmfulByKey(int groupId,int batchId,int mealId,int sex_id)
        {
           // All four keys must match, so the result holds the harmful_id text of each mapping row
           // for that meal and sex.
           string sqlStr= string.Format(@" select t.harmful_id  from zyb_MealToHarmful t where t.group_id={0} and t.batch_id={1} and t.meal_id={2} and t.sex_id={3} ",groupId,batchId,mealId,sex_id);

            DataSet  ds = new DataSet();

            ds = oda.ExecuteDataset(CommandType.Text, sqlStr);

            return ds.Tables[0];
        }

        public string GetMealIdByHarmfulList(int groupId, int batchId, int sexId, string strHarmfulList)
        {
            // Single quotes are doubled because the list is embedded as one quoted literal.
            string safeHarmfulList = strHarmfulList == null ? string.Empty : strHarmfulList.Replace("'", "''");
            // harmful_id is compared as the whole stored text, so the list must be written exactly
            // as it was stored, same order and separators.
            string sqlStr = string.Format(@" select t.meal_id from  zyb_MealToHarmful t where t.group_id={0} and t.batch_id={1} and t.sex_id={2} and t.harmful_id='{3}' ", groupId, batchId, sexId, safeHarmfulList);
            DataTable dt = oda.ExecuteDataset(CommandType.Text, sqlStr).Tables[0];

            String mealId = string.Empty;
            if (dt.Rows.Count > 0)
            {
                // Only the first matching row is used; no match returns an empty string.
                mealId = dt.Rows[0][0].ToString().Trim();
            }

            return mealId;
        }

        public DataTable GetMealName(int groupId, int batchId)
        {
            // decode shows the sex name 不清楚 as 通用; the inner joins drop mapping rows whose meal or
            // sex is missing from tc_meal or jb_sex_lst.
            string sqlStr = @"  select  t.meal_id,tm.meal_name, t.harmful_id,t.sex_id, decode(jb_sex_lst.sex_name,'不清楚','通用',jb_sex_lst.sex_name) as sex_name 
                             from zyb_MealToHarmful t  inner join tc_meal tm on t.meal_id = tm.meal_id
                             inner join jb_sex_lst on t.sex_id = jb_sex_lst.sex_id " + string.Format(" where t.group_id = {0} and t.batch_id = {1} ",groupId,batchId);

            DataSet ds = new DataSet();

            ds = oda.ExecuteDataset(CommandType.Text, sqlStr);

            return ds.Tables[0];
        }

        /// <summary>
        /// 插入信息
        /// </summary>
        public void Insert(zyb_MealToHarmfulBE bean,ref string errString,int workID)
        {
            string flag = "0";
            QueryParameterCollection ps = new QueryParameterCollection();

            ps.Add("p_group_id", bean.GroupId, DbType.Int32);
            ps.Add("p_batch_id", bean.BatchId, DbType.Int32);
            ps.Add("p_meal_id", bean.MealId, DbType.Int32);
            // The harmful list is sent as one string, matching how GetMealIdByHarmfulList compares
            // harmful_id.
            ps.Add("p_harmful_id", bean.Harmful_idList, DbType.String);
            ps.Add("p_sex_id", bean.SexId, DbType.Int32);
            ps.Add("p_flag", flag, DbType.String);
            ps["p_flag"].Direction = ParameterDirection.Output;
            ps["p_flag"].Size = 100;
            oda.Open();
            int returnValue = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_zyb_MealToHarmful200729", ps);
            flag = ps["p_flag"].Value.ToString();
            oda.Close();

            // errString is written only on failure; on success it keeps whatever value the caller
            // passed in.
            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(),ref errString,workID);
            }
        }


        /// <summary>
        /// Returns every item of the questionnaire page with code 'ZYB', filling RealValue for
        /// items whose VALUE names a kh_client_zyb field, read from the registration's client
        /// record.
        /// </summary>
        public DataTable GetZybModuleResultValueSet(int reg_Id)
        {
            //1、获取答案类型对应的相应
            string sqlStr = @" select t.pageid as 问卷表id,t.moduleid as 模块表ID,t.groupid as 栏目表ID,t.name,t.id,t.code,t.value, '' as RealValue from Q_PAGE inner join Q_ITEM t on Q_PAGE.Id = t.Pageid
                            where Q_PAGE.code = 'ZYB' ";

            // RealValue starts as an empty literal column and is filled per item below.
            DataTable q_item_dt = oda.ExecuteDataset(sqlStr).Tables[0];//答案类型对应的想要 qValue

            //2、获取回答者的资料
            sqlStr = @" select t.workyears,t.harmfulyears,
                     (select name from wz_zdb where WZ_ZDFLB_ID = 10001 and WZ_ZDB_ID=t.workertype) as workertype,
                     (select name from wz_zdb where WZ_ZDFLB_ID = 10002 and WZ_ZDB_ID=t.workshop) as workshop,
                     (select name from wz_zdb where WZ_ZDFLB_ID = 10003 and WZ_ZDB_ID=t.industrytype) as industrytype,
                     t.harmfulfactors from kh_client_zyb t 
                     where t.regid = " + reg_Id;

            // Coded columns are replaced by their wz_zdb names through subqueries, so RealValue
            // receives names; harmfulfactors stays as raw id text and is resolved below.
            DataTable client_dt = oda.ExecuteDataset(sqlStr).Tables[0];

            // Lookup rows used to turn harmfulfactors ids into names by WZ_ZDB_ID.
            DataTable wzb_dt = new Wz_zdbBF().GetDateByWZ_ZDFLB_ID(10004, 2);

            string variable = string.Empty;

            for (int i = 0; i < q_item_dt.Rows.Count; i++)
            {
                variable = q_item_dt.Rows[i]["VALUE"].ToString().Trim();

                if (variable != string.Empty)
                {
                    // Items whose VALUE lacks this prefix keep an empty RealValue.
                    if (variable.Contains("kh_client_zyb."))
                    {
                        // The remainder must be one of the columns selected into client_dt,
                        // otherwise the column lookup further down throws.
                        string realField = variable.Replace("kh_client_zyb.", string.Empty).Trim();

                        if (realField.ToLower() == "harmfulfactors")
                        {
                            string harmful = client_dt.Rows.Count == 0 ? string.Empty : client_dt.Rows[0]["harmfulfactors"].ToString().Trim();

                            if (harmful != string.Empty)
                            {
                                // A list such as "3;5;9" where 5 has no lookup row yields
                                // "name3,name9": unmatched ids are skipped and the rest joined
                                // with commas.
                                if (harmful.Contains(";"))
                                {
                                    #region //;

                                    string temp1 = string.Empty;

                                    string[] harmfulArr = harmful.Split(';');

                                    for (int j = 0; j < harmfulArr.Length; j++)
                                    {
                                        DataRow[] drps = wzb_dt.Select(" WZ_ZDB_ID='" + harmfulArr[j] + "'");

                                        if (drps.Length == 0)
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            temp1 += drps[0]["NAME"].ToString();
                                            temp1 += ",";
                                        }
                                    }

                                    // If no id matched, RealValue stays empty.
                                    if (temp1 != string.Empty)//去掉最后一个,
                                    {
                                        temp1 = temp1.Remove(temp1.Length - 1);
                                        q_item_dt.Rows[i]["RealValue"] = client_dt.Rows.Count == 0 ? string.Empty : temp1.Trim();
                                    }

                                    #endregion
                                }
                                else if (!harmful.Contains("；"))
                                {
                                    #region //只有一个

                                    // Reached only when the value has neither ';' nor the
                                    // full-width '；', so it is treated as a single id; text
                                    // containing only '；' leaves RealValue empty.
                                    DataRow[] drps = wzb_dt.Select(" WZ_ZDB_ID='" + harmful + "'");

                                    if (drps.Length == 0)
                                    {
                                        // Moves on to the next item, leaving this one's RealValue
                                        // empty.
                                        continue;
                                    }

                                    else
                                    {
                                        q_item_dt.Rows[i]["RealValue"] = client_dt.Rows.Count == 0 ? string.Empty : drps[0]["NAME"].ToString().Trim();
                                    }

                                    #endregion
                                }

                            }
                        }
                        else
                        {
                            // Any other field copies the first client row's value; with no client
                            // row, RealValue is empty.
                            q_item_dt.Rows[i]["RealValue"] = client_dt.Rows.Count == 0 ? string.Empty : client_dt.Rows[0][realField].ToString().Trim();
                        }


                    }
                }
            }

            return q_item_dt;

        }
    }

    //危害因素表
    public class zyb_MealToHarmfulBE
    {
        public zyb_MealToHarmfulBE()
        {

        }

        public int GroupId { get; set; }
        public int BatchId { get; set; }
        public int MealId { get; set; }
        /// <summary>
        /// Sent whole as p_harmful_id by zybBF.Insert.
        /// </summary>
        public string Harmful_idList { get; set; }
        public int SexId { get; set; }
    }



}
