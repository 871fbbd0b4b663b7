/*
 * Xm_item_bwBF maintains the part rows of an item in XM_ITEM_BW. Insert and Update run text SQL,
 * binding the name as :bwname and writing the numbers directly into the statement. Delete goes
 * through QueryBF.execSql. Any exception in these three methods is caught and replaced by a
 * MyException with a fixed message, so the underlying error does not reach the caller. The readers
 * return the first table of their query.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CheckUpBE;

namespace CheckUpBF {
    public class Xm_item_bwBF {
        private Websharp.Data.OracleDataAccess oda; //声明对象

        /// <summary>
        /// 构造函数
        /// </summary>
        public Xm_item_bwBF() {
            oda = new Websharp.Data.OracleDataAccess();  //实例化对象
        }

        /// <summary>
        /// 增加一条项目部位记录
        /// </summary>
        public void Insert(int itemid, string bwname, int place, int isshow, int workid) {
            try {
                Websharp.Data.QueryParameterCollection paras = new Websharp.Data.QueryParameterCollection();
                // A null name is stored as an empty string. The key comes from
                // seq_xm_item_bw.nextval, and TIME is set to the database's sysdate.
                paras.Add("bwname", bwname ?? "", DbType.String);
                oda.Open();
                oda.ExecuteNonQuery(CommandType.Text, "insert into XM_ITEM_BW ( XM_ITEM_BW_ID , ITEM_ID , BW_NAME , PLACE , ISSHOW , XGR , TIME ) "
                    + "values( seq_xm_item_bw.nextval , " + itemid + " , :bwname , " + place + " , " + isshow + " , " + workid + " , sysdate )", paras);
                oda.Close();
            }
            catch {
                throw new MyException("增加项目部位失败！");
            }
        } //end Insert()

        /// <summary>
        /// 更新指定的项目部位记录
        /// </summary>
        public void Update(int XM_ITEM_BW_ID, string bwname, int place, int ishow, int workid) {
            try {
                Websharp.Data.QueryParameterCollection paras = new Websharp.Data.QueryParameterCollection();
                // Update rewrites the name, place, display flag, modifier and time of the row with
                // this XM_ITEM_BW_ID. An id that matches no row updates nothing and raises no
                // error.
                paras.Add("bwname", bwname ?? "", DbType.String);
                oda.Open();
                oda.ExecuteNonQuery(CommandType.Text, "update XM_ITEM_BW set   BW_NAME = :bwname , PLACE = " + place + " , ISSHOW = " + ishow + " , XGR = " + workid + " , TIME = sysdate where XM_ITEM_BW_ID = " + XM_ITEM_BW_ID, paras);
                oda.Close();
            }
            catch {
                throw new MyException("修改项目部位失败！");
            }
        } //end UpDate()

        /// <summary>
        /// 删除指定的记录
        /// </summary>
        public void Delete(int XM_ITEM_BW_ID) {
            try {
                QueryBF qbf = new QueryBF();
                qbf.execSql("delete XM_ITEM_BW where XM_ITEM_BW_ID = " + XM_ITEM_BW_ID);
            }
            catch {
                throw new MyException("修改项目部位失败！");
            }
        } //end Delete()

        /// <summary>
        /// 得到所有
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable GetAll() {
            string sql = "select  XM_ITEM_BW_ID , ITEM_ID , BW_NAME , PLACE , ISSHOW , XGR , TIME from xm_item_bw";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }//end GetAll()

        /// <summary>
        /// 得到指定XM_ITEM_BW_ID的记录
        /// </summary>
        /// <param name="xm_item_bw_id">XM_ITEM_BW_ID</param>
        /// <returns>DataTable</returns>
        public DataTable GetDateByBWID(int xm_item_bw_id) {
            string sql = "select  XM_ITEM_BW_ID , ITEM_ID , BW_NAME , PLACE , ISSHOW , XGR , TIME from xm_item_bw where XM_ITEM_BW_ID = " + xm_item_bw_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }//end GetDateByBWID()

        /// <summary>
        /// 得到指定Item_id的记录
        /// </summary>
        /// <param name="itemid">Item_id</param>
        /// <returns>DataTable</returns>
        public DataTable GetDateByItemID(int itemid,int ishow) {
            string sql = "";
            // An ishow value of 2 drops the ISSHOW filter and returns all parts of the item, while
            // any other value returns only rows whose ISSHOW equals it.
            if (ishow != 2)
                sql = "select  XM_ITEM_BW_ID , ITEM_ID , BW_NAME , PLACE , ISSHOW , XGR , TIME from xm_item_bw where ITEM_ID = " + itemid + " and ISSHOW=" + ishow + "order by place";
            else
                sql = "select  XM_ITEM_BW_ID , ITEM_ID , BW_NAME , PLACE , ISSHOW , XGR , TIME from xm_item_bw where ITEM_ID = " + itemid + "order by place";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            // The Boolean BWChecked column exists only in the returned table, not in xm_item_bw,
            // and starts as false in every row.
            ds.Tables[0].Columns.Add("BWChecked", typeof(System.Boolean));
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++) {
                ds.Tables[0].Rows[i]["BWChecked"] = false;
            }
            return ds.Tables[0];
        }//end GetDateByItemID()
    } //end class
} //end namespace
