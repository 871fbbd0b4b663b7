using System.Collections;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    /// <summary>
    /// Control templates (jb_ctrl_model) read as entities.
    /// </summary>
    public class JbCtrlModelBF
    {
        /// <summary>
        /// The templates whose ids are listed in idString (comma separated), as Jb_ctrl_modelBE.
        /// </summary>
        public ArrayList GetAllByString(string idString)
        {
            ArrayList list = new ArrayList();
            if (string.IsNullOrEmpty(idString.Trim(','))) return list;
            DataTable dt = new QueryBF().GetTable("select ctrl_mdl_id, name_on_ctrl, ctrl_name, father, place, memo from jb_ctrl_model where ctrl_mdl_id in (" + idString.Trim(',') + ")");
            foreach (DataRow row in dt.Rows)
            {
                list.Add(Common.DataSet2Entity.ConvertToEntity<Jb_ctrl_modelBE>(dt, row));
            }
            return list;
        }
    }
}
