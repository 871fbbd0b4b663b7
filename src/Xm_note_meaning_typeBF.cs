/*
 * Returns the id and name of each xm_note_meaning_type row whose use_state_id and is_show both
 * equal 1, read straight from the table through QueryBF.
 */
using System.Data;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
	/// <summary>
	/// 标记类BF层
	/// </summary>
	public class Xm_note_meaning_typeBF
	{
		OracleDataAccess oda;
		ErrorBF errBF;
		QueryBF query;
		
		public Xm_note_meaning_typeBF()
		{
			oda      = new OracleDataAccess();
			errBF    = new ErrorBF();
			query    = new QueryBF();
		}
		
	    /// <summary>
	    /// 获取标记
		/// </summary>
		/// <returns></returns>
		public DataTable getAllForCmb()
		{
			string querystring = "select note_meaning_type_id,note_meaning_type_name from xm_note_meaning_type where use_state_id = 1 and is_show = 1";
		    return query.GetTable(querystring);
		}
	}
}
