/*
 * Returns the id and name columns of the v_tj_zyb_jclb view as a DataTable, fetched through a
 * QueryBF created in the constructor.
 */
using Websharp.Data;
using System.Data;
using CheckUpBE;
using CheckUpInterFace;

namespace CheckUpBF
{
    public class Tj_zybBF
    {
        OracleDataAccess oda;
        ErrorBF errBF;
        QueryBF query;

        public Tj_zybBF()
        {
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        public DataTable GetAlljclb()
        {
            // With no filter or ORDER BY, every row comes back in whatever order the database
            // returns it.
            string sql = "select t.tj_zyb_jclbid,t.jclb_name from v_tj_zyb_jclb t";
            return query.GetTable(sql);
        }
    }
}
