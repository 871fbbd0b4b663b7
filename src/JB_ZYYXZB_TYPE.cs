/*
 * Reads and writes rows of the JB_ZYYXZB_TYPE table, each a named type with a display order PLACE,
 * a use state, and the worker and time of the last change. Every statement is built by string
 * concatenation: integer arguments go in as digits, and string arguments pass through Quote first.
 * Each method creates its own QueryBF, so calls share no state.
 */
using System;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    /// <summary>
    /// 主要疑虑诊断
    /// </summary>
    public class JB_ZYYXZB_TYPE
    {
        public JB_ZYYXZB_TYPE()
        {

        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string Quote(string value)
        {
            // Doubles every single quote so the value can sit inside a SQL string literal; for
            // example, a'b becomes a''b. A null stays null, and once concatenated between quotes
            // it becomes the empty literal ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 疾病主要疑虑诊断_获取所有数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetAll()
        {
            // The LEFT JOIN keeps types whose MODIFY_BY has no worker row, and those rows get a
            // null WORKER_NAME. decode turns USE_STATE_ID 1 into 是 and any other value into 否.
            return new QueryBF().GetTable("SELECT T.JB_ZYYXZB_TYPE_ID,T.TYPE_NAME,T.PLACE,T.USE_STATE_ID,decode(t.USE_STATE_ID,1,'是','否') USE_STATE_NAME,T.MODIFY_BY  ,W.WORKER_NAME,T.MODIFY_TIME FROM JB_ZYYXZB_TYPE T  LEFT JOIN JB_WORKER_LST W ON T.MODIFY_BY = W.WORKER_ID ORDER BY T.PLACE");
        }

        /// <summary>
        /// 疾病主要疑虑诊断_获取所有可用数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetDataTable()
        {
            // Same columns and order as GetAll, limited to rows whose USE_STATE_ID is 1.
            return new QueryBF().GetTable("SELECT T.JB_ZYYXZB_TYPE_ID,T.TYPE_NAME,T.PLACE,T.USE_STATE_ID,decode(t.USE_STATE_ID,1,'是','否') USE_STATE_NAME,T.MODIFY_BY  ,W.WORKER_NAME,T.MODIFY_TIME FROM JB_ZYYXZB_TYPE T  LEFT JOIN JB_WORKER_LST W ON T.MODIFY_BY = W.WORKER_ID where t.USE_STATE_ID=1 ORDER BY T.PLACE");
        }

        /// <summary>
        /// 疾病主要疑虑诊断_获取所有可用数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetUseAllData()
        {
            // Renames the columns to group_id and group_name, and adds a constant empty pym and a
            // father of 0 on every row. The result therefore has a group-list shape rather than
            // the type columns.
            return new QueryBF().GetTable("SELECT T.JB_ZYYXZB_TYPE_ID as group_id,T.TYPE_NAME as group_name,'' as pym,0 as father FROM JB_ZYYXZB_TYPE T  where t.USE_STATE_ID=1 ORDER BY T.PLACE");
        }

        /// <summary>
        /// 疾病主要疑虑诊断_ID获取数据表
        /// </summary>
        /// <returns></returns>
        public DataTable GetDataByID(int id)
        {
            // Here the state text column is named CHECK_STATE_NAME, not USE_STATE_NAME as in
            // GetAll, so code reading the row must use this name. An unknown id gives a table with
            // no rows.
            return new QueryBF().GetTable("SELECT T.JB_ZYYXZB_TYPE_ID, T.TYPE_NAME, T.PLACE, T.USE_STATE_ID, decode(t.USE_STATE_ID,1,'是','否') CHECK_STATE_NAME, T.MODIFY_BY, W.WORKER_NAME,T.MODIFY_TIME FROM JB_ZYYXZB_TYPE T  LEFT JOIN JB_WORKER_LST W ON T.MODIFY_BY = W.WORKER_ID where t.JB_ZYYXZB_TYPE_ID = " + id);
        }

        /// <summary>
        /// 疾病主要疑虑诊断_添加
        /// </summary>
        /// <returns></returns>
        public void Add(string typeName, int use_state_id, int workID)
        {

            // Using nextval and currval of the same sequence in one row makes PLACE equal to the
            // new ID; for example, nextval 42 gives ID 42 and PLACE 42.
            new QueryBF().execSql("insert into JB_ZYYXZB_TYPE (JB_ZYYXZB_TYPE_ID, TYPE_NAME, USE_STATE_ID, PLACE, MODIFY_BY, MODIFY_TIME) values(seq_jb_zyyxzb_type.nextval, '" + Quote(typeName) + "', " + use_state_id + ",  seq_jb_zyyxzb_type.currval , " + workID + ", sysdate)");
        }

        /// <summary>
        ///疾病主要疑虑诊断_更新
        /// </summary>
        /// <returns></returns>
        public void Edit(int jb_zyyxzb_type_id, string typeName, int place, int use_state_id, int workID)
        {
            // Overwrites every editable column, including PLACE as supplied by the caller, and
            // sets MODIFY_TIME from the database clock.
            new QueryBF().execSql("update  JB_ZYYXZB_TYPE t set t.type_name='" + Quote(typeName) + "',t.use_state_id=" + use_state_id + ",t.place=" + place + ",t.modify_by=" + workID + ",t.modify_time=sysdate where t.jb_zyyxzb_type_id=" + jb_zyyxzb_type_id + "");
        }

        /// <summary>
        ///疾病主要疑虑诊断_删除
        /// </summary>
        /// <returns></returns>
        public void Del(int jb_zyyxzb_type_id)
        {
            new QueryBF().execSql("delete   JB_ZYYXZB_TYPE t  where t.jb_zyyxzb_type_id=" + jb_zyyxzb_type_id);
        }

        /// <summary>
        ///疾病主要疑虑诊断_名称获取数据表
        /// </summary>
        /// <returns></returns>
        public DataTable GetDataByTypeName(string typeName)
        {
            // Matches the whole name exactly, so a partial name finds nothing.
            return new QueryBF().GetTable("SELECT T.JB_ZYYXZB_TYPE_ID,T.TYPE_NAME,T.PLACE,T.USE_STATE_ID,decode(t.USE_STATE_ID,1,'是','否') CHECK_STATE_NAME,T.MODIFY_BY  ,W.WORKER_NAME,T.MODIFY_TIME FROM JB_ZYYXZB_TYPE T  LEFT JOIN JB_WORKER_LST W ON T.MODIFY_BY = W.WORKER_ID where t.type_name='" + Quote(typeName) + "'");
        }


    }
}
