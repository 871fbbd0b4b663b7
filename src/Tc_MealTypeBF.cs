/*
 * Reads the meal view with Chinese column aliases for the meal code, name and type, and returns
 * the first table of the dataset. The aliases become the DataTable column names, so consumers bind
 * to those headings.
 */
using System;
using System.Linq;
using Websharp.Data;

namespace CheckUpBF
{
    public class Tc_MealTypeBF
    {
        OracleDataAccess oda;//用于数据库操作

        public Tc_MealTypeBF() //构造函数
        {
            oda = new OracleDataAccess();
        }

        #region 获取tc_meal_type表数据
        public System.Data.DataTable GetMealType()
        {
            String strCmdText = @" select  meal_id 套餐编码 , meal_name 套餐名称, meal_type_name 套餐类型  from v_tc_meal ";

            System.Data.DataSet ds = new System.Data.DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strCmdText); //访问数据库，返回数据集

            //返回DataTable对象
            return ds.Tables[0];
        }
        #endregion
    }
}
