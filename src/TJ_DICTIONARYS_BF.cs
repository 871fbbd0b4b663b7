/*
 * Reads the code and name pairs of one dictionary type through QueryBF, sorted by code.
 */
using System;

namespace CheckUpBF
{
    public class TJ_DICTIONARYS_BF
    {
        public TJ_DICTIONARYS_BF()
        {

        }
        public System.Data.DataTable Get_TJ_DICTIONARYS(string DICTIONARYS_TYPE_CODE)
        {
            QueryBF querybf = new QueryBF();
            // A null type code becomes an empty string, and each single quote is doubled, so a'b
            // becomes a''b and stays inside the quoted literal.
            string typeCode = (DICTIONARYS_TYPE_CODE ?? string.Empty).Replace("'", "''");
            System.Data.DataTable datatable_dictionary = querybf.GetTable("select t.dictionarys_code,t.dictionarys_name from TJ_DICTIONARYS  t where t.dictionarys_type_code='" + typeCode + @"' order by t.dictionarys_code  ");
            return datatable_dictionary;
        }
    }
}
