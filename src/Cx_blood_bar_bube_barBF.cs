/*
 * Inserts and updates a record that holds a Blood_bar value and a Bube_bar value by calling two
 * Oracle stored procedures, each of which reports its status through an output flag. Both methods
 * copy bean fields into a parameter collection and open the shared data-access object. They then
 * run the procedure, read the flag back and close the connection. When the flag is anything but
 * "0", they hand it to ErrorBF together with workID to fill errString.
 */
using System;
using System.Data;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Cx_blood_bar_bube_barBF
    {
        /// <summary>
        /// One data-access object is shared by both methods, and each method opens it just before
        /// its procedure call and closes it right after.
        /// </summary>
        private OracleDataAccess oda;
        private ErrorBF errBF;
        private QueryBF query;

        public Cx_blood_bar_bube_barBF()
        {
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        /// <summary>
        /// errString is passed to ErrorBF only when the procedure returns a flag other than "0";
        /// otherwise it keeps whatever the caller put in it.
        /// </summary>
        public void Insert(Cx_blood_bar_bube_barBE bean, ref String errString,int workID)
         {
             string flag="0";
             QueryParameterCollection parameters=new QueryParameterCollection();
             parameters.Add("p_reg_id",bean.Reg_id,DbType.Int32);
             parameters.Add("p_create_by",bean.Create_by,DbType.Int32);
             parameters.Add("p_blood_bar",bean.Blood_bar,DbType.String);
             parameters.Add("p_bube_bar",bean.Bube_bar,DbType.String);
             parameters.Add("p_flag",flag,DbType.String);
                 // p_flag must be an output parameter with a size so the procedure can write its
                 // status back; the "0" passed in is only its starting value.
                 parameters["p_flag"].Direction=ParameterDirection.Output;
                 parameters["p_flag"].Size=100;
             oda.Open();
             //执行
             int objs = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_cx_blood_bar_bube_bar", parameters);
             flag = parameters["p_flag"].Value.ToString();
             oda.Close();
             if (flag != "0")
             {
                 errBF.GetErrStrByCode(flag.ToString(), ref errString,workID);
             }
         }

        /// <summary>
        /// Unlike Insert, this sends no p_reg_id or p_create_by; only p_modify_by and the two bar
        /// values reach upd_cx_blood_bar_bube_bar.
        /// </summary>
        public void UpDate(Cx_blood_bar_bube_barBE bean, ref String errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            parameters.Add("p_blood_bar", bean.Blood_bar, DbType.String);
            parameters.Add("p_bube_bar", bean.Bube_bar, DbType.String);
            parameters.Add("p_flag", flag, DbType.String);
                parameters["p_flag"].Direction=ParameterDirection.Output;
                parameters["p_flag"].Size=100;
            oda.Open();
            //执行
            int objs = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_cx_blood_bar_bube_bar", parameters);
            flag = parameters["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
    }
}
