/*
 * Xm_itemBF reads and writes item records in an Oracle database through one data-access object
 * created in the constructor. Insert, UpDate and Delete call stored procedures that return a
 * status string in the output parameter p_flag. Any non-zero status is passed with the worker id
 * to ErrorBF.GetErrStrByCode, which fills errString by reference. The read methods run text
 * queries against the v_items and V_ITEMS_yl views and return the first table of the resulting
 * DataSet. The name and pinyin searches run in two steps: GetItemfatherLst first builds a
 * comma-separated list of item ids from the fatherLst column with duplicates removed, and the
 * caller then places that list in an IN clause.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CheckUpBE;
using CheckUpBF;

namespace CheckUpBF {
    public class Xm_itemBF {
        /// <summary>
        /// Every method of an instance uses this object, so each command opens it, runs, and then
        /// closes it before the next command.
        /// </summary>
        private Websharp.Data.OracleDataAccess oda; //声明对象

        /// <summary>
        /// 构造函数
        /// </summary>
        public Xm_itemBF() {
            oda = new Websharp.Data.OracleDataAccess();  //实例化对象
        }

        /// <summary>
        /// 增加一条记录，返回主健。
        /// </summary>
        /// <param name="bean">实体Bean</param>
        /// <returns>主健</returns>
        public int Insert( Xm_itemBE bean,ref string errString, int workID) {

            // Insert sends the bean's fields to ins_xm_item_yl_3 and reads back two outputs.
            // p_flag is "0" on success, and p_new_Item_id holds the key of the new row, which is
            // returned as an int. The flag starts as "0" so the output parameter has an initial
            // value; the procedure's value replaces it after the call.
            string flag = "0";
            string p_new_item_id = "";

            Websharp.Data.QueryParameterCollection paras = new Websharp.Data.QueryParameterCollection();
            paras.Add( "p_note_type_id" , bean.Note_type_id , DbType.Int32 );
            paras.Add( "p_item_kind_id" , bean.Item_kind_id , DbType.Int32 );
            paras.Add( "p_window_type_id" , bean.Window_type_id , DbType.Int32 );
            paras.Add( "p_right_key_type_id" , bean.Right_key_type_id , DbType.Int32 );
            paras.Add( "p_result_type_id" , bean.Result_type_id , DbType.Int32 );
            paras.Add( "p_create_by" , bean.Create_by , DbType.Int32 );
            paras.Add( "p_item_name" , bean.Item_name , DbType.String );
            paras.Add( "p_item_code" , bean.Item_Code , DbType.String );
            paras.Add( "p_father" , bean.Father , DbType.Int32 );
            paras.Add( "p_unit" , bean.Unit , DbType.String );
            paras.Add( "p_price" , bean.Price , DbType.Decimal );
            paras.Add( "p_discount" , bean.Discount , DbType.Decimal );
            paras.Add( "p_pro_name" , bean.Pro_name , DbType.String );
            paras.Add( "p_short_name" , bean.Short_name , DbType.String );
            paras.Add( "p_is_result_uncon" , bean.Is_result_uncon , DbType.Int32 );
            paras.Add( "p_precision_value" , bean.Precision_value , DbType.Int32 );
            paras.Add( "p_defaul_value" , bean.Defaul_value , DbType.String );
            paras.Add( "p_memo" , bean.Memo , DbType.String );
            paras.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paras.Add("p_is_before_eat", bean.Is_before_eat, DbType.Int32);
            paras.Add( "p_after_report" , bean.After_report , DbType.String );
            paras.Add("p_is_important_flag", bean.Is_Important_Flag, DbType.Int32);
            paras.Add( "p_flag" , flag , DbType.String );
            // The new-id parameter is declared with 0 and is switched to output below, so after
            // the call it holds the procedure's value.
            paras.Add("p_new_Item_id", 0, DbType.Int32);
            // Only p_flag gets a Size, because a string output needs room for the returned status
            // text while the integer output does not.
            paras["p_flag"].Direction = ParameterDirection.Output;
            paras["p_new_Item_id"].Direction = ParameterDirection.Output;
            paras["p_flag"].Size = 100;

            oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_xm_item_yl_3", paras);

            // Both outputs are read before Close. If the procedure leaves p_new_Item_id null,
            // ToString gives an empty string, and the Convert.ToInt32 at the end then throws a
            // FormatException.
            flag = paras["p_flag"].Value.ToString();
            p_new_item_id = paras["p_new_Item_id"].Value.ToString();

            oda.Close();
            // On a non-zero flag, errString is filled from ErrorBF first. The codes "-50" and
            // "-100" then throw with a fixed message. For example, "-100" fills errString and then
            // throws the duplicate-code message. Any other non-zero code does not throw, and the
            // id read above is still returned, so callers must also check errString.
            if (flag != "0") {
                ErrorBF errorbf = new ErrorBF();
                errorbf.GetErrStrByCode(flag.ToString(), ref errString, workID);
                if (flag.Equals("-50")) {
                    throw new Exception("相同科室下不能增加相同名称的项目");
                }
                if (flag.Equals("-100")) {
                    throw new Exception("项目编码不能重复，请重新输入");
                }
            } 
            return Convert.ToInt32( p_new_item_id );
        } //end Insert()

        /// <summary>
        /// 更新实体bean所对应的记录
        /// </summary>
        /// <param name="bean">实体bean</param>
        public void UpDate( Xm_itemBE bean, ref string errString, int workID) {

            // UpDate sends the bean to upd_xm_item_yl_3, including the place, window_place and
            // report_place fields that Insert does not send. It returns nothing, so the caller
            // learns the outcome only through errString.
            string flag = "0";

            Websharp.Data.QueryParameterCollection paras = new Websharp.Data.QueryParameterCollection();
            paras.Add( "p_item_id" , bean.Item_id , DbType.Int32 );
            paras.Add( "p_note_type_id" , bean.Note_type_id , DbType.Int32 );
            paras.Add( "p_item_kind_id" , bean.Item_kind_id , DbType.Int32 );
            paras.Add( "p_window_type_id" , bean.Window_type_id , DbType.Int32 );
            paras.Add( "p_right_key_type_id" , bean.Right_key_type_id , DbType.Int32 );
            paras.Add( "p_result_type_id" , bean.Result_type_id , DbType.Int32 );
            paras.Add( "p_modify_by" , bean.Modify_by , DbType.Int32 );
            paras.Add( "p_item_name" , bean.Item_name , DbType.String );
            paras.Add( "p_item_code" , bean.Item_Code , DbType.String );
            paras.Add( "p_father" , bean.Father , DbType.Int32 );
            paras.Add( "p_unit" , bean.Unit , DbType.String );
            paras.Add( "p_price" , bean.Price , DbType.Decimal );
            paras.Add( "p_discount" , bean.Discount , DbType.Decimal );
            paras.Add( "p_pro_name" , bean.Pro_name , DbType.String );
            paras.Add( "p_short_name" , bean.Short_name , DbType.String );
            paras.Add( "p_window_place" , bean.Window_place , DbType.Int32 );
            paras.Add( "p_report_place" , bean.Report_place , DbType.Int32 );
            paras.Add( "p_is_result_uncon" , bean.Is_result_uncon , DbType.Int32 );
            paras.Add( "p_precision_value" , bean.Precision_value , DbType.Int32 );
            paras.Add( "p_defaul_value" , bean.Defaul_value , DbType.String );
            paras.Add( "p_memo" , bean.Memo , DbType.String );
            paras.Add( "p_place" , bean.Place , DbType.Int32 );
            paras.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paras.Add("p_is_before_eat", bean.Is_before_eat, DbType.Int32);
            paras.Add( "p_after_report" , bean.After_report , DbType.String );
            paras.Add("p_is_important_flag", bean.Is_Important_Flag, DbType.Int32);
            paras.Add( "p_flag" , flag , DbType.String );
            paras["p_flag"].Direction = ParameterDirection.Output;
            paras["p_flag"].Size = 100;

            oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_xm_item_yl_3", paras);

            flag = paras["p_flag"].Value.ToString();

            oda.Close();
            // Unlike Insert, the codes "-50" and "-100" do not throw here. Instead they overwrite
            // the text ErrorBF put in errString with a fixed message.
            if (flag != "0") {
                ErrorBF errorbf = new ErrorBF();
                errorbf.GetErrStrByCode(flag.ToString(), ref errString, workID);
                if (flag.Equals("-50")) {
                    errString = "相同科室下不能增加相同名称的项目";
                }
                if (flag.Equals("-100")) {
                    errString = "项目编码不能重复，请重新输入";
                }
            }
        } //end UpDate()

        /// <summary>
        /// 删除指定的记录
        /// </summary>
        /// <param name="bean">实体bean</param>
        public void Delete( Xm_itemBE bean,ref string errString, int workID) {

            // Delete passes only the bean's Item_id to del_xm_item; the other fields of the bean
            // are not used.
            string flag = "0";

            Websharp.Data.QueryParameterCollection paras = new Websharp.Data.QueryParameterCollection();
            paras.Add( "p_item_id" , bean.Item_id , DbType.Int32 );
            paras.Add( "p_flag" , flag , DbType.String );
            paras["p_flag"].Direction = ParameterDirection.Output;
            paras["p_flag"].Size = 100;

            oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_xm_item", paras);

            flag = paras["p_flag"].Value.ToString();

            oda.Close();
            // A non-zero flag only fills errString and no exception is raised, so a caller that
            // ignores errString cannot tell a failed delete from a successful one.
            if (flag != "0") {
                ErrorBF errorbf = new ErrorBF();
                errorbf.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        } //end Delete()

        /// <summary>
        /// 得到所有
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable GetAll() {
            // GetAll returns every row of v_items, including note_type_name, with no filter on use
            // state.
            string sql = "select  item_id , note_type_id ,note_type_name, item_kind_id , window_type_id , right_key_type_id , result_type_id , create_by , modify_by , use_state_id , item_name , father , unit , price , discount , pro_name , short_name , window_place , report_place , is_result_uncon , pym , precision_value , defaul_value , place , memo , create_time , modify_time , is_before_eat,is_important_flag from v_items";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset( CommandType.Text , sql );
            return ds.Tables[0];
        }//end GetAll()

        public DataTable GetAllByAdd() {
            // GetAllByAdd keeps only rows with use_state_id = 1. It also adds a lis_ids column,
            // which the database function get_xm_lis_lst computes for each item_id.
            string sql = "select  item_id , note_type_id ,note_type_name, item_kind_id , window_type_id , right_key_type_id , result_type_id , create_by , modify_by , use_state_id , item_name , father , unit , price , discount , pro_name , short_name , window_place , report_place , is_result_uncon , pym , precision_value , defaul_value , place , memo , create_time , modify_time , is_before_eat,get_xm_lis_lst(v_items.item_id) as lis_ids,is_important_flag from v_items  where use_state_id= 1";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset( CommandType.Text , sql );
            return ds.Tables[0];
        }//end GetAllByAdd()

        /// <summary>
        /// 得到科室下的项目
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable GetDateByID( int item_id ) {
            // The id is matched inside the comma-delimited fatherlst column. The pattern '%,12,%'
            // finds 12 only where it sits between two commas, so entries such as 112 or 120 do not
            // match.
            string sql = "select  item_id , note_type_id , item_kind_id , window_type_id , right_key_type_id , result_type_id , create_by , modify_by , use_state_id , item_name , father , unit , price , discount , pro_name , short_name , window_place , report_place , is_result_uncon , pym , precision_value , defaul_value , place , memo , create_time , modify_time , is_before_eat,is_important_flag from v_items where fatherlst like '%," + item_id + ",%'";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset( CommandType.Text , sql );
            return ds.Tables[0];
        }//end GetDateByID()

        /// <summary>
        /// 得到指定的项目
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable GetItemByID( int item_id ) {
            // GetItemByID reads from V_ITEMS_yl instead of v_items. It is the only query here that
            // returns after_report and item_code, the two fields the Insert and UpDate beans also
            // carry.
            string sql = "select  item_id , note_type_id , item_kind_id , window_type_id , right_key_type_id , result_type_id , create_by , modify_by , use_state_id , item_name , father , unit , price , discount , pro_name , short_name , window_place , report_place , is_result_uncon , pym , precision_value , defaul_value , place , memo , create_time , modify_time , is_before_eat,after_report,is_important_flag,item_code from V_ITEMS_yl where item_id=" + item_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset( CommandType.Text , sql );
            return ds.Tables[0];
        }//end GetItemByID()

        /// <summary>
        /// 得到科室下的项目
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable Getxm_itemByKsNameid( int ksNameId ) {
            // The department id is bound as :father and compared with the father column only,
            // unlike GetDateByID, which matches the id anywhere in fatherlst.
            string sql = "select  item_id , note_type_id , item_kind_id , window_type_id , right_key_type_id , result_type_id , create_by , modify_by , use_state_id , item_name , father , unit , price , discount , pro_name , short_name , window_place , report_place , is_result_uncon , pym , precision_value , defaul_value , place , memo , create_time , modify_time , is_before_eat , result_type_name , note_type_name , use_state_name , window_type_name , item_kind_name , xm_note_type_place,is_important_flag from v_items where father = :father";

            Websharp.Data.QueryParameterCollection pars = new Websharp.Data.QueryParameterCollection();
            pars.Add( "father" , ksNameId , DbType.Int32 );

            DataSet ds = new DataSet();
            oda.Open();
            // pars always holds one entry at this point, so the parameterized overload is the
            // branch that runs.
            if( pars.Count > 0 )
            {
                ds = oda.ExecuteDataset( CommandType.Text , sql , pars );
            }
            else
            {
                ds = oda.ExecuteDataset( CommandType.Text , sql );
            }
            oda.Close();
            return ds.Tables[0];
        }//end Getxm_itemByKsNameid()

        /// <summary>
        /// 通过拼音得到所对应的dataTable
        /// </summary>
        /// <param name="pym">拼音码</param>
        /// <returns>DataTable</returns>
        public DataTable GetItemByPYM(string pym) {
            // Type 2 selects the pinyin branch of GetItemfatherLst, since any type other than 1
            // matches pym.
            string fatherCol = GetItemfatherLst(pym,2);
            // An empty id list returns an empty DataTable with no columns instead of running a
            // query with an empty IN ().
            if (fatherCol.Trim() != "")
            {
                // The id list is written into the IN clause as text, and the matching rows come
                // back sorted by place.
                string sql = "select  item_id , note_type_id ,note_type_name, item_kind_id , window_type_id , right_key_type_id , result_type_id , create_by , modify_by , use_state_id , item_name , father , unit , price , discount , pro_name , short_name , window_place , report_place , is_result_uncon , pym , precision_value , defaul_value , place , memo , create_time , modify_time , is_before_eat,is_important_flag from v_items  where item_id in(" + fatherCol + ") order by place";

                Websharp.Data.QueryParameterCollection pars = new Websharp.Data.QueryParameterCollection();

                DataSet ds = new DataSet();
                oda.Open();
                // pars is never filled here, so the plain text overload is the one that runs.
                if (pars.Count > 0)
                {
                    ds = oda.ExecuteDataset(CommandType.Text, sql, pars);
                }
                else
                {
                    ds = oda.ExecuteDataset(CommandType.Text, sql);
                }
                oda.Close();
                return ds.Tables[0];
            }
            else
                return new DataTable();

            
        }//end GetItemByPYM()
        
        /// <summary>
        /// 通过名称得到所对应的dataTable
        /// </summary>
        /// <param name="name">名称</param>
        /// <returns>DataTable</returns>
         public DataTable GetItemByName(string name) {
             // This works the same way as GetItemByPYM but uses type 1, which matches item_name
             // instead of pym.
             string fatherCol = GetItemfatherLst(name, 1);
             if (fatherCol.Trim() != "")
             {
                 string sql = "select  item_id , note_type_id ,note_type_name, item_kind_id , window_type_id , right_key_type_id , result_type_id , create_by , modify_by , use_state_id , item_name , father , unit , price , discount , pro_name , short_name , window_place , report_place , is_result_uncon , pym , precision_value , defaul_value , place , memo , create_time , modify_time , is_before_eat,is_important_flag from v_items  where item_id in(" + fatherCol + ") order by place";

                 Websharp.Data.QueryParameterCollection pars = new Websharp.Data.QueryParameterCollection();

                 DataSet ds = new DataSet();
                 oda.Open();
                 if (pars.Count > 0)
                 {
                     ds = oda.ExecuteDataset(CommandType.Text, sql, pars);
                 }
                 else
                 {
                     ds = oda.ExecuteDataset(CommandType.Text, sql);
                 }
                 oda.Close();
                 return ds.Tables[0];
             }
             else
                 return new DataTable();

             
         }//end GetItemByName()

        /// <summary>
        /// 通过名称或拼音得到所对应的上级项目列表
        /// </summary>
        /// <param name="value">名称或拼音码</param>
        /// <param name="type">1：名称；其他：拼音码</param>
        /// <returns>以逗号分隔的项目编号</returns>
         public string GetItemfatherLst(string value,int type)
         {
             string sql;
             Websharp.Data.QueryParameterCollection pars = new Websharp.Data.QueryParameterCollection();
             DataSet ds = new DataSet();
             // Type 1 matches item_name as typed. Any other type matches pym after upper-casing
             // the value, so "xdt" searches for "%XDT%". In both cases the value is wrapped in %
             // so it matches anywhere in the column.
             if (type == 1)
             {
                 sql = "SELECT v_items.fatherLst FROM v_items where item_name like :keyword";
                 pars.Add("keyword", "%" + value + "%", DbType.String);
                 oda.Open();
                 if (pars.Count > 0)
                 {
                     ds = oda.ExecuteDataset(CommandType.Text, sql, pars);
                 }
                 else
                 {
                     ds = oda.ExecuteDataset(CommandType.Text, sql);
                 }
                 oda.Close();
             }
             else
             {
                 sql = "SELECT v_items.fatherLst FROM v_items where pym  like :keyword";
                 pars.Add("keyword", "%" + value.ToUpper() + "%", DbType.String);
                 oda.Open();
                 if (pars.Count > 0)
                 {
                     ds = oda.ExecuteDataset(CommandType.Text, sql, pars);
                 }
                 else
                 {
                     ds = oda.ExecuteDataset(CommandType.Text, sql);
                 }
                 oda.Close();
             }

             // Each row's fatherLst is split on commas, and its ids are merged into resultlst in
             // the order they are first seen. sa stores each id wrapped in commas, so Contains
             // compares whole ids. For example, rows whose lists hold 1,5 and 1,7 give "1,5,7".
             DataTable dt = ds.Tables[0];
             string[] fatherlst;
            Common.Tools DataTool = new Common.Tools();
            string resultlst = "";
            System.Collections.ArrayList sa = new System.Collections.ArrayList();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                fatherlst = DataTool.GetSplitString(",", dt.Rows[i][0].ToString());
                for (int j = 0; j < fatherlst.Length; j++)
                {
                    if (!sa.Contains("," + fatherlst[j].ToString().Trim() + ","))
                    {
                        // Blank pieces, such as those produced by leading or trailing commas, are
                        // skipped and never added to either list.
                        if (fatherlst[j].ToString().Trim() != "")
                        {
                            // The first id starts the list and each later id is appended after a
                            // comma, so the result never begins or ends with a comma.
                            if (resultlst.Trim() != "")
                            {
                                resultlst = resultlst + "," + fatherlst[j].ToString().Trim();
                                sa.Add("," + fatherlst[j].ToString().Trim() + ",");
                            }
                            else
                            {
                                resultlst = fatherlst[j].ToString().Trim();
                                sa.Add("," + fatherlst[j].ToString().Trim() + ",");
                            }
                        }
                    }
                }
            }
             // An empty string means no row matched; both search methods test for this before
             // building their IN clause.
             return resultlst;

         }//end GetItemfatherLst()

    } //end class
} //end namespace
