/*
 * Queues records in WX_SYNCHRONOUS_DATA, one row per task, each holding a data type id, a type
 * name and the primary key of the source record, with LINE_ID drawn from the
 * SEQ_WX_SYNCHRONOUS_DATA sequence. AddTJRegistTask forwards its arguments unchanged to AddTask,
 * which inserts through a new QueryBF using bound parameters.
 */
using System;
using Websharp.Data;
using System.Data;
using Common;

namespace CheckUpBF
{
    /// <summary>
    /// 将登记，项目结果，总检建议插入微信同步数据表
    /// 以便微信ADT进行数据转换和导入
    /// </summary>
    public class WX_SYNCHRONOUS_DATA_BF
    {
        public WX_SYNCHRONOUS_DATA_BF(){}
        //添加体检登记
        public void AddTJRegistTask(string DATA_TYPE_ID, string DATA_TYPE_NAME, string regid)
        {
            AddTask(DATA_TYPE_ID, DATA_TYPE_NAME, regid);
        
        }
        //添加微信数据任务
        public void AddTask(string DATA_TYPE_ID, string DATA_TYPE_NAME, string DATA_PRIMARY_KEY)
        {
            QueryBF bf = new QueryBF();
            QueryParameterCollection parms = new QueryParameterCollection();
            // Null arguments are bound as DBNull, so a missing value is stored as SQL NULL in that
            // column.
            parms.Add("data_type_id", (object)DATA_TYPE_ID ?? DBNull.Value, DbType.String);
            parms.Add("data_type_name", (object)DATA_TYPE_NAME ?? DBNull.Value, DbType.String);
            parms.Add("data_primary_key", (object)DATA_PRIMARY_KEY ?? DBNull.Value, DbType.String);
            bf.execSql("insert into WX_SYNCHRONOUS_DATA (LINE_ID, DATA_TYPE_ID, DATA_TYPE_NAME,  DATA_PRIMARY_KEY) values(SEQ_WX_SYNCHRONOUS_DATA.Nextval, :data_type_id, :data_type_name, :data_primary_key)", parms);
        }
    }
}
