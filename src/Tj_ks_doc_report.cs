/*
 * Supplies an empty table schema of fourteen string columns, named from userbarcode to type, for
 * check-result report rows; the constructor taking a table calls an empty builder.
 */
using System.Data;

namespace CheckUpBF
{
    public class Tj_ks_doc_report
    {
        public Tj_ks_doc_report()
        {
        }

        public Tj_ks_doc_report(DataTable tjDt)
        {
            BuildTJInfoTable();
        }

        private void BuildTJInfoTable()
        {
        }

        /// <summary>
        /// Each call returns a new table with no rows. Every column, age and checkdate included, is
        /// typed string, so callers must store these values as text.
        /// </summary>
        public DataTable BuildTJResultTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("userbarcode", typeof(string));
            dt.Columns.Add("username", typeof(string));
            dt.Columns.Add("usersex", typeof(string));
            dt.Columns.Add("userage", typeof(string));
            dt.Columns.Add("userno", typeof(string));
            dt.Columns.Add("ksname", typeof(string));
            dt.Columns.Add("itemname", typeof(string));
            dt.Columns.Add("checkresult", typeof(string));
            dt.Columns.Add("zhengduan", typeof(string));
            dt.Columns.Add("jianyi", typeof(string));
            dt.Columns.Add("errorstate", typeof(string));
            dt.Columns.Add("checkdoc", typeof(string));
            dt.Columns.Add("checkdate", typeof(string));
            dt.Columns.Add("type", typeof(string));
            return dt;
        }
    }
}
