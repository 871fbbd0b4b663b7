/*
 * Reads examination items and the goods rows linked to them from Oracle. Each method builds fixed
 * SQL text, runs it with ExecuteDataset on the one OracleDataAccess created in the constructor,
 * and returns the first table of the result.
 */
using System.Data;
using CheckUpBE;
using Websharp.Data;

namespace CheckUpBF
{
    public class G_XM_ItemBF
    {
        private OracleDataAccess oda;

        public G_XM_ItemBF()
        {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// 获取所有体检项目及科室
        /// </summary>
        /// <returns></returns>
        public DataTable GetALL()
        {
            string strSql = "select item_id,item_name,father from xm_item";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }


        /// <summary>
        /// 获取科室及单据类型不等于9的体检项目
        /// </summary>
        /// <returns></returns>
        public DataTable GetKS()
        {
            // Returns the same columns as GetALL but leaves out rows whose note_type_id is 9. Rows
            // with a null note_type_id are also left out, because a comparison with null is never
            // true in SQL.
            string strSql = "select item_id,item_name,father from xm_item where note_type_id <> 9";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }

        public DataTable GetWpByXm(int item_id)
        {
            // g_wp is joined twice, once on Wpbh and once on Ycwpbh, which is why the aliases come
            // in pairs (wpbh1/wpmc1 and wpbh2/wpmc2). The wz_zdb category tests sit in the ON
            // clauses, so a row with no matching dictionary entry is still returned, with null
            // names.
            string strSql = " select G_XMDYHC_ID,xmbh,B.wpbh as wpbh1,B.Wpmc as wpmc1,A.JLDW,e.Name as DW1, A.Syjl,A.Ksl,C.Wpbh as wpbh2,C.wpmc as wpmc2,A.YCJLDW,F.name as DW2,  A.YCSYJL,A.Sygzlx,D.Name,A.Place,A.RC" +
                                " from g_xmdyhc A " +
                                " left join g_wp B on A.Wpbh = B.Wpbh  " +
                                " left join g_wp C on A.Ycwpbh = C.Wpbh " +
                                " left join wz_zdb D " +
                                " on A.SYGZLX = D.Wz_Zdb_Id and D.Wz_Zdflb_Id=88 " +
                                " left join wz_zdb E on A.JLDW = E.Wz_Zdb_Id and E.Wz_Zdflb_Id=93 " +
                                " left join wz_zdb F on A.YCJLDW = F.Wz_Zdb_Id and F.Wz_Zdflb_Id=93 " +
                                " where xmbh= "+item_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);

            return ds.Tables[0];
        }


    }
}
