/*
 * Manages the ex_hand_type list and two flag columns on ex_hand rows. Writes build SQL text and
 * wrap each ExecuteNonQuery in Open and Close on one OracleDataAccess; where a bool is returned,
 * it reports whether any row was affected. Reads and existence checks go through a QueryBF
 * instance. Text values pass through Esc before they are placed between quotes.
 */
using System;
using CheckUpBE;
using Websharp.Data;

namespace CheckUpBF
{
    public class HandBF
    {
        QueryBF query;
        private OracleDataAccess oda;
        public HandBF()
        {
            this.oda = new OracleDataAccess();
            query = new QueryBF();

        }

        /// <summary>
        /// Turns null into an empty string and doubles each single quote so the value stays one SQL
        /// literal; it's becomes it''s.
        /// </summary>
        private static string Esc(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        public bool Add(int workID, string typeName, string Key, int place, int isdefaultshow, string memo, int isShow)
        {
            // The id comes from SEQ_hand_type.Nextval, workID fills both CREATE_BY and MODIFY_BY,
            // and PYM is computed by getpym from the same name. Values follow the column list
            // rather than the parameter order, so isShow goes before isdefaultshow.
            string sql = @"insert into ex_hand_type(hand_TYPE_ID ,  CREATE_BY,MODIFY_BY ,   hand_TYPE_NAME ,  MEMO,  PLACE ,  PYM ,KEY,is_show, IS_DEFALT_SHOW) 
                                               values (SEQ_hand_type.Nextval," + workID + "," + workID + ",'" + Esc(typeName) + "','" + Esc(memo) + "'," + place + ",getpym('" + Esc(typeName) + "'),'" + Esc(Key) + "'," + isShow + "," + isdefaultshow + ")";
            this.oda.Open();
            int resualt = this.oda.ExecuteNonQuery(sql);
            this.oda.Close();
            if (resualt == 0)
            {
                return false;
            }
            return true;
        }

        public bool modify(int id, int workID, int useStateID, string typeName, string Key, int place, int isshow, int isdefaultshow, string memo)
        {
            // Rewrites every editable column of the row whose HAND_TYPE_ID is id, recomputes pym
            // from the new name and stamps MODIFY_TIME with server time. Returns false when no row
            // has that id.
            string sql = @"update ex_hand_type set MODIFY_BY = " + workID + ",USE_STATE_ID = " + useStateID + ",hand_TYPE_NAME ='" + Esc(typeName) + "',MEMO ='" + Esc(memo) + "',PLACE= " + place + ",pym = getpym('" + Esc(typeName) + "'),KEY = '" + Esc(Key) + "',MODIFY_TIME = sysdate ,IS_SHOW = " + isshow + ",IS_DEFALT_SHOW = " + isdefaultshow + "where HAND_TYPE_ID=" + id;
            this.oda.Open();
            int resualt = this.oda.ExecuteNonQuery(sql);
            this.oda.Close();
            if (resualt == 0)
            {
                return false;
            }
            return true;
        }

        public System.Data.DataTable GetAll()
        {
            string sql = @"select * from v_ex_hand_type order by place";
            return query.GetTable(sql);
        }

        public bool del(int id)
        {
            // Does not consult IsTypeUsed; returns false when no row has that id.
            string sql = "delete ex_hand_type where hand_type_id = " + id;
            this.oda.Open();
            int resualt = this.oda.ExecuteNonQuery(sql);
            this.oda.Close();
            if (resualt == 0)
            {
                return false;
            }
            return true;
        }

        public System.Data.DataTable GetUseIDAndName()
        {
            // Only types with use_state_id 1, ordered by place.
            string sql = @"select hand_type_id,hand_type_name,key,is_defalt_show,is_show  from ex_hand_type where use_state_id =1 order by place";
            return query.GetTable(sql);
        }

        public void ModifyState(int hand_id, int state)
        {
            // ModifyState and ModifyX return nothing, so a hand_id that matches no row passes
            // silently. Both stamp modify_time.
            string sql = @" update ex_hand set hand_state = " + state + ",modify_time = sysdate where hand_id = " + hand_id;
            this.oda.Open();
            this.oda.ExecuteNonQuery(sql);
            this.oda.Close();
        }

        public void ModifyX(int hand_id, int state)
        {
            string sql = @" update ex_hand set is_has_x = " + state + ",modify_time = sysdate where hand_id = " + hand_id;
            this.oda.Open();
            this.oda.ExecuteNonQuery(sql);
            this.oda.Close();
        }

        public bool isNameExist(string name)
        {
            string qry = @"select * from ex_hand_type where hand_type_name = '" + Esc(name) + "'";
            // Any GetInt result above zero is taken as a name already in use.
            System.Int32 count = query.GetInt(qry);
            if (count > 0)
            {
                return true;
            }
            return false;
        }

        public bool isNameExist(string name, int id)
        {
            // Leaves out the row with the given id, so a type keeping its own name is not counted
            // as a clash.
            string qry = @"select * from ex_hand_type where hand_type_name = '" + Esc(name) + "' and hand_type_id <> " + id;
            System.Int32 count = query.GetInt(qry);
            if (count > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 是否已经使用此体况标记
        /// </summary>
        /// <param name="hand_type_id"></param>
        /// <returns></returns>
        public bool IsTypeUsed(int hand_type_id)
        {
            string qry = @"select * From ex_hand where hand_type_id = " + hand_type_id;
            // True when GetInt on the ex_hand rows that refer to this type gives more than zero.
            System.Int32 count = query.GetInt(qry);
            if (count > 0)
            {
                return true;
            }
            return false;
        }
        public System.Data.DataTable GetUseIDAndName(int workID)
        {
            // Further narrows the active types to names listed as NAME_ON_CTRL for this worker
            // under FATHER_NAME 'FrmHand'. A worker with no such entries gets an empty list.
            string sql = @"select hand_type_id,hand_type_name,key,is_defalt_show,is_show  from ex_hand_type where use_state_id =1 and hand_type_name in (select   NAME_ON_CTRL  from v_worker_fun_group__role where FATHER_NAME = 'FrmHand' and worker_id= " + workID + ") order by place";
            return query.GetTable(sql);
        }

    }
}
