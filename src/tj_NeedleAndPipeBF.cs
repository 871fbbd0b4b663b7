/*
 * Returns, as one DataTable, each bar group joined to its type and to its cx_bar_gr_com rows,
 * filtered by the type key.
 */
using System.Linq;
using System.Data;

namespace CheckUpBF
{
    public class tj_NeedleAndPipeBF
    {
        private Websharp.Data.OracleDataAccess oda;
        public tj_NeedleAndPipeBF()
        {
            this.oda = new Websharp.Data.OracleDataAccess();
        }

   
        #region 抽血管
 
      /// <summary>
      /// 获取管的提示
      /// </summary>
      /// <returns></returns>
        public DataTable GetCXPipeFlagDT()
        {
            // The inner joins keep only groups that have a type and at least one cx_bar_gr_com
            // row, giving one row per such link. In LIKE the underscore matches any single
            // character, so 'TYPE_%' accepts any key that starts with TYPE and has at least one
            // more character.
            string CX_PIPE_SQLTEXT =
    @"   select cx_bar_group.bar_gr_id,cx_bar_group.bar_gr_name,
                                 cx_bar_gr_type.bar_gr_type_id,cx_bar_gr_type.bar_gr_type_name
                                 ,cx_bar_gr_type.key,cx_bar_gr_com.com_id
                          from cx_bar_group inner join cx_bar_gr_type on cx_bar_group.bar_gr_type_id = cx_bar_gr_type.bar_gr_type_id
                          inner join cx_bar_gr_com on cx_bar_gr_com.bar_gr_id = cx_bar_group.bar_gr_id
                          where cx_bar_gr_type.key like 'TYPE_%' "; //采血管的key

            return oda.ExecuteDataset(CX_PIPE_SQLTEXT).Tables[0];
        }
  
        #endregion
    }
}
