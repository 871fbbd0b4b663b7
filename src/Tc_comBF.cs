/*
 * Reads and writes records keyed by com_id in Oracle. Insert, UpDate and Delete pass a Tc_comBE to
 * the stored procedures ins_tc_com, upd_tc_com and del_tc_com. Each reads the procedure's p_flag
 * output and, when it is not "0", has ErrorBF fill the caller's error text. The query methods
 * build SQL text against the view V_TC_COM_yl, the table tc_com, or the person views
 * v_person_meal_Info and V_PERSON_MEAL_INFO_Arrang, and return the first table of the result.
 * Every method uses the single OracleDataAccess created in the constructor, so one instance holds
 * one connection object for all its calls.
 */
using System;
using System.Linq;
using CheckUpBE;
using Websharp.Data;

namespace CheckUpBF
{
    public class Tc_comBF
    {
        /// <summary>
        /// Shared by every method of the instance; the write methods call Open before and Close
        /// after their procedure call on this same object.
        /// </summary>
        private OracleDataAccess oda;
        public Tc_comBF()
        {
            oda = new OracleDataAccess();
        }

        #region 添加、修改、删除
        /// <summary>
        /// Sends the bean's fields to ins_tc_com. No com_id or place is passed, so the procedure
        /// chooses those values. errString is changed only when the returned flag differs from "0".
        /// </summary>
        public void Insert(Tc_comBE bean, ref string errString, int workID)
        {
            //1:成功 -1:失败
            string strFlag = "0";
            // Each bean property is bound with an explicit DbType. Prices and discount go as
            // Decimal, the yes/no style fields as Int32, and the text fields as String.
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("p_com_type_id", bean.Com_type_id, System.Data.DbType.Int32);  
            parms.Add("p_create_by", bean.Create_by, System.Data.DbType.Int32);  
            parms.Add("p_use_state_id", bean.Use_state_id, System.Data.DbType.Int32);  
            parms.Add("p_com_name", bean.Com_name, System.Data.DbType.String);  
            parms.Add("p_com_price", bean.Com_price, System.Data.DbType.Decimal);  
            parms.Add("p_pay_price", bean.Pay_price, System.Data.DbType.Decimal);  
            parms.Add("p_discount", bean.Discount, System.Data.DbType.Decimal);  
            parms.Add("p_memo", bean.Memo, System.Data.DbType.String);  
            parms.Add("p_key", bean.Key, System.Data.DbType.String);  
            parms.Add("p_can_del", bean.Can_del, System.Data.DbType.Int32);  
            parms.Add("p_is_show", bean.Is_show, System.Data.DbType.Int32);  
            parms.Add("p_is_defalt_show", bean.Is_defalt_show, System.Data.DbType.Int32);
            parms.Add("p_is_before_eat", bean.Is_before_eat, System.Data.DbType.Int32);
            // strFlag starts as "0" and is given as the initial value of p_flag. The procedure is
            // expected to overwrite it through the output direction set below.
            parms.Add("p_flag", strFlag, System.Data.DbType.String);  
            parms["p_flag"].Direction = System.Data.ParameterDirection.Output;  
            // An output string parameter needs a buffer size; the flag text the procedure returns
            // must fit in 100 characters.
            parms["p_flag"].Size = 100;  
            oda.Open();
            int result = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure,"ins_tc_com",parms);
            // The flag is read from the parameter collection after execution, because the
            // procedure's output lands in the parameter object and not in the local string.
            // ToString gives the text form that is compared against "0".
            strFlag = parms["p_flag"].Value.ToString();  
            oda.Close();

            //更新错误信息
            if (strFlag != "0")
            {
                // Any flag other than "0", for example "-1", is handed with workID to
                // GetErrStrByCode, which writes into the caller's errString by reference.
                ErrorBF bfError = new ErrorBF();
                bfError.GetErrStrByCode(strFlag.ToString(), ref errString, workID);
            }
        }
        /// <summary>
        /// Same flow as Insert against upd_tc_com. It differs in the parameters: it adds p_com_id
        /// to identify the row, p_modify_by in place of p_create_by, and p_place, which Insert does
        /// not send.
        /// </summary>
        public void UpDate(Tc_comBE bean, ref string errString, int workID)
        {
            //1:成功 -1:失败
            string strFlag = "0";
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("p_com_id", bean.Com_id, System.Data.DbType.Int32);
            parms.Add("p_com_type_id", bean.Com_type_id, System.Data.DbType.Int32);  
            parms.Add("p_modify_by", bean.Modify_by, System.Data.DbType.Int32);  
            parms.Add("p_use_state_id", bean.Use_state_id, System.Data.DbType.Int32);  
            parms.Add("p_com_name", bean.Com_name, System.Data.DbType.String);  
            parms.Add("p_com_price", bean.Com_price, System.Data.DbType.Decimal);  
            parms.Add("p_pay_price", bean.Pay_price, System.Data.DbType.Decimal);  
            parms.Add("p_discount", bean.Discount, System.Data.DbType.Decimal);  
            parms.Add("p_memo", bean.Memo, System.Data.DbType.String);  
            parms.Add("p_place", bean.Place, System.Data.DbType.Int32);  
            parms.Add("p_key", bean.Key, System.Data.DbType.String);  
            parms.Add("p_can_del", bean.Can_del, System.Data.DbType.Int32);  
            parms.Add("p_is_show", bean.Is_show, System.Data.DbType.Int32); 
            parms.Add("p_is_defalt_show", bean.Is_defalt_show, System.Data.DbType.Int32);
            parms.Add("p_is_before_eat", bean.Is_before_eat, System.Data.DbType.Int32);
            parms.Add("p_flag", strFlag, System.Data.DbType.String);  
            parms["p_flag"].Direction = System.Data.ParameterDirection.Output;  
            parms["p_flag"].Size = 100;  
            oda.Open();
            int result = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_tc_com", parms);
            strFlag = parms["p_flag"].Value.ToString();  
            oda.Close();

            //更新错误信息
            if (strFlag != "0")
            {
                ErrorBF bfError = new ErrorBF();
                bfError.GetErrStrByCode(strFlag.ToString(), ref errString, workID);
            }
        } 
        /// <summary>
        /// Only com_id is sent to del_tc_com. The rest of the bean is ignored, so a bean with just
        /// Com_id set is enough.
        /// </summary>
        public void Delete(Tc_comBE bean, ref string errString, int workID)
        {
            //1:成功 -1:失败
            string strFlag = "0";
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("p_com_id", bean.Com_id, System.Data.DbType.Int32); 
            parms.Add("p_flag", strFlag, System.Data.DbType.String);  
            parms["p_flag"].Direction = System.Data.ParameterDirection.Output;  
            parms["p_flag"].Size = 100;  
            oda.Open();
            int result = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure,"del_tc_com",parms);
            strFlag = parms["p_flag"].Value.ToString();  
            oda.Close();

            //更新错误信息
            if (strFlag != "0")
            {
                ErrorBF bfError = new ErrorBF();
                bfError.GetErrStrByCode(strFlag.ToString(), ref errString, workID);
            }
        }
        #endregion

        #region 查询
        //获取所有信息
        public System.Data.DataTable GetAll()
        {
            // Returns every row of V_TC_COM_yl with the full column set, including view-only
            // columns such as com_type_name, pym and create_time that Insert does not send. There
            // is no WHERE or ORDER BY, so row order is whatever the database returns.
            string strSql = "select " +
                                       "  com_id  " +
                                       ", com_type_id " +
                                       ",com_type_name " +
                                       ", create_by  " +
                                       ", modify_by  " +
                                       ", use_state_id  " +
                                       ", com_name  " +
                                       ", com_price  " +
                                       ", pay_price  " +
                                       ", discount  " +
                                       ", is_before_eat " +
                                       ", memo  " +
                                       ", place  " +
                                       ", pym  " +
                                       ", key  " +
                                       ", can_del  " +
                                       ", is_show  " +
                                       ", is_defalt_show  " +
                                       ", create_time  " +
                                       ", modify_time" +
                                       ",Applysex,pro_name,m_price,is_web,com_code,is_private,is_barcodeprint,IsInBarGroup " +
                            "from V_TC_COM_yl ";
            System.Data.DataSet ds = new System.Data.DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }

        //20180611 增加查询方法  修改查询字段
        //获取所有信息
        public System.Data.DataTable GetAll2()
        {
            // A narrower version of GetAll. It returns only id, type, name, pym and com_code from
            // the same view, for callers that need a list without prices or flags.
            string strSql = "select " +
                                       "  com_id  " +
                                       ", com_type_id " +
                                       ",com_type_name " +                                      
                                       ", com_name  " +                                     
                                       ", pym  " +                             
                                        ",com_code " +
                            "from V_TC_COM_yl ";
            System.Data.DataSet ds = new System.Data.DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据指定条件，得到体检项目信息
        /// </summary>
        /// <param name="condtion"></param>
        /// <returns></returns>
        public System.Data.DataTable GetComInfoByCondtion(string condtion)
        {
            // condtion is appended right after "where 1=1". It must therefore be empty, which
            // returns all rows, or start with " and ", for example " and barcode='A1'". Columns
            // come back under Chinese aliases, so callers index the result by those header names.
            // Three database functions are evaluated per row from com_id to get the department
            // names.
            string strSql = "select name as 姓名,SEX_NAME as 性别,CLASS_NAME as 等级,barcode as 预约单号,Get_TopKsTypeName_ByComID(com_id) as 科室类型, Get_KsTypeName_ByComID(com_id) as 一级科室,  " +
                            " get_ksname_bycomid(com_id) as 科室名称,com_id as 组合编码,com_name as 组合名称 ,xc_barcode as 打印条码,is_checked_china as 检查状态, memo as 是否加项,group_name as 团体名称,curr_groupName as 子团体, " +
                            " reg_check_time as 体检时间 from v_person_meal_Info where 1=1 " + condtion;
            System.Data.DataSet ds = new System.Data.DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }
        //20181127 安排单打印
        public System.Data.DataTable GetComInfoByCondtion_Arrang(string condtion)
        {
            // Same column list and condtion rule as GetComInfoByCondtion, but it reads
            // V_PERSON_MEAL_INFO_Arrang instead of v_person_meal_Info.
            string strSql = "select name as 姓名,SEX_NAME as 性别,CLASS_NAME as 等级,barcode as 预约单号,Get_TopKsTypeName_ByComID(com_id) as 科室类型, Get_KsTypeName_ByComID(com_id) as 一级科室,  " +
                            " get_ksname_bycomid(com_id) as 科室名称,com_id as 组合编码,com_name as 组合名称 ,xc_barcode as 打印条码,is_checked_china as 检查状态, memo as 是否加项,group_name as 团体名称,curr_groupName as 子团体,reg_check_time as 体检时间 " +
                            " from V_PERSON_MEAL_INFO_Arrang where 1=1 " + condtion;
            System.Data.DataSet ds = new System.Data.DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }
        //联合tt_gr_batchl_reg表查询体检成功的指定批次人员信息
        // 20160906 后加条件
        public System.Data.DataTable GetComInfoByCondtion_Pici(string condtion,string strPiciList)
        {
            // Restricts results to people in the given batches by inner-joining tt_gr_batchl_reg
            // on Reg_Id. strPiciList goes verbatim inside IN(...) and must be a non-empty comma
            // list such as "4,7". A person matched by more than one listed batch appears once per
            // match. memo is qualified with the view name so it does not resolve against the
            // joined table. Unlike the non-batch query, the 子团体 column is not returned. condtion
            // follows the same leading " and " rule.
            string strSql = "select name as 姓名,SEX_NAME as 性别,CLASS_NAME as 等级,barcode as 预约单号,Get_TopKsTypeName_ByComID(com_id) as 科室类型, Get_KsTypeName_ByComID(com_id) as 一级科室,  " +
                            " get_ksname_bycomid(com_id) as 科室名称,com_id as 组合编码,com_name as 组合名称 ,xc_barcode as 打印条码,is_checked_china as 检查状态, v_person_meal_Info.memo as 是否加项,group_name as 团体名称,reg_check_time as 体检时间 from v_person_meal_Info " +
                            " inner join tt_gr_batchl_reg  on  v_person_meal_Info.Reg_Id = tt_gr_batchl_reg.Reg_Id " +
                            " where 1=1 " +
                            " and tt_gr_batchl_reg.gr_batch_id in(" + strPiciList + ") " + condtion;

            System.Data.DataSet ds = new System.Data.DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }
        //20181127安排单
        public System.Data.DataTable GetComInfoByCondtionArrang_Pici(string condtion, string strPiciList)
        {
            // Batch-filtered counterpart of GetComInfoByCondtion_Arrang. It uses the same join, IN
            // list and condtion rules as GetComInfoByCondtion_Pici, applied to
            // V_PERSON_MEAL_INFO_Arrang.
            string strSql = "select name as 姓名,SEX_NAME as 性别,CLASS_NAME as 等级,barcode as 预约单号,Get_TopKsTypeName_ByComID(com_id) as 科室类型, Get_KsTypeName_ByComID(com_id) as 一级科室,  " +
                            " get_ksname_bycomid(com_id) as 科室名称,com_id as 组合编码,com_name as 组合名称 ,xc_barcode as 打印条码,is_checked_china as 检查状态, V_PERSON_MEAL_INFO_Arrang.memo as 是否加项,group_name as 团体名称,reg_check_time as 体检时间 from V_PERSON_MEAL_INFO_Arrang " +
                            " inner join tt_gr_batchl_reg  on  V_PERSON_MEAL_INFO_Arrang.Reg_Id = tt_gr_batchl_reg.Reg_Id " +
                            " where 1=1 " +
                            " and tt_gr_batchl_reg.gr_batch_id in(" + strPiciList + ") " + condtion;

            System.Data.DataSet ds = new System.Data.DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }
        //通过ID获取信息
        public System.Data.DataTable GetDateByID(int com_id)
        {
            // The integer id is concatenated into the WHERE clause; for example 12 gives "where
            // com_id = 12". The result has the same columns as GetAll and is empty when no row
            // matches.
            string strSql = "select " +
                                       "  com_id  " +                                         
                                       ", com_type_id " +
                                       ",com_type_name " +
                                       ", create_by  " +
                                       ", modify_by  " +
                                       ", use_state_id  " +
                                       ", com_name  " +
                                       ", com_price  " +
                                       ", pay_price  " +
                                      ", discount  " +
                                      ", is_before_eat " +
                                       ", memo  " +
                                       ", place  " +
                                       ", pym  " +
                                       ", key  " +
                                       ", can_del  " +
                                       ", is_show  " +
                                       ", is_defalt_show  " +
                                       ", create_time  " +
                                       ", modify_time" +
                                       ",Applysex,pro_name,m_price,com_code,is_web,is_private,is_barcodeprint,IsInBarGroup " +
                            "from V_TC_COM_yl where com_id = " + com_id;
            System.Data.DataSet ds = new System.Data.DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }

        //通过拼音码获取信息
        public System.Data.DataTable GetDateByPYM(string pym)
        {
            // pym is upper-cased and each single quote is doubled, then wrapped in % signs for a
            // substring match. For example "ab" becomes like '%AB%', and "a'b" becomes '%A''B%'. A
            // null pym throws at ToUpper before any query runs. An empty pym gives '%%', which
            // matches every row with a non-null pym.
            string strSql = "select " +
                                       "  com_id  " +
                                       ", com_type_id " +
                                       ",com_type_name " +
                                       ", create_by  " +
                                       ", modify_by  " +
                                       ", use_state_id  " +
                                       ", com_name  " +
                                       ", com_price  " +
                                       ", pay_price  " +
                                       ", discount  " +
                                       ", is_before_eat " +
                                       ", memo  " +
                                       ", place  " +
                                       ", pym  " +
                                       ", key  " +
                                       ", can_del  " +
                                       ", is_show  " +
                                       ", is_defalt_show  " +
                                       ", create_time  " +
                                       ", modify_time" +
                                       ",Applysex,pro_name,m_price,is_web,com_code,is_private,is_barcodeprint,IsInBarGroup " +
                            "from V_TC_COM_yl where pym like '%" + pym.ToUpper().Replace("'", "''") + "%'";
            System.Data.DataSet ds = new System.Data.DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }
        #endregion

        #region 封装的查询方法

       

        //根据套餐id判断是否是私人套餐,查询套餐名称
        public System.Data.DataTable GetPrivateComList(string comIds)
        {
            // comIds is placed verbatim inside IN(...) and must hold at least one id, for example
            // "3,5". nvl turns a null is_private into 0, so only rows explicitly set to 1 come
            // back, with just id and name.
            string strSql = string.Format(" select t.com_id,t.com_name from tc_com t where  nvl(t.is_private,0)=1 and t.com_id in ({0})  ",comIds);
            System.Data.DataSet ds = new System.Data.DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }


        #endregion

        //根据套餐id查询价格
        public System.Data.DataTable GetComNewInfo(int com_id)
        {
            // Reads the price fields straight from tc_com for one id, renaming m_price to
            // com_m_price. It uses the ExecuteDataset overload that takes only the SQL text.
            string strSql = string.Format(" select  com_price,pay_price,m_price as com_m_price,discount from tc_com t where t.com_id={0} ", com_id);
              return oda.ExecuteDataset(strSql).Tables[0];
        }
    }
}
