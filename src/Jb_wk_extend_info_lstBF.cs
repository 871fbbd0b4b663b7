/*
 * Writes and reads jb_wk_extend_info_lst rows, each linking a worker to an info type and its
 * content text. Writes go through stored procedures that report through a string output p_flag. A
 * value other than "0" goes to one ErrorBF made with the instance, and its text reaches the caller
 * through errString. p_wor_worker_id is filled from the workID argument rather than the bean, so
 * the caller's id is sent with each insert and update. InsOrUpd picks Insert or UpDate from the
 * bean's key.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    public class Jb_wk_extend_info_lstBF
    {
        OracleDataAccess oda;
        /// <summary>
        /// Built once in the constructor and shared by Insert, UpDate and Delete, instead of a new
        /// ErrorBF per failure.
        /// </summary>
        private ErrorBF errBF;
        public Jb_wk_extend_info_lstBF()
        {
            this.oda = new OracleDataAccess();
            this.errBF = new ErrorBF();
        }

        public void Insert(CheckUpBE.Jb_wk_extend_info_lstBE bean, ref string errString, int workID)
        {
            string flag = "0";

            QueryParameterCollection qpc = new QueryParameterCollection();

            qpc.Add("p_worker_id", bean.Worker_id, DbType.Int32);

            qpc.Add("p_info_type_id", bean.Info_type_id, DbType.Int32);

            qpc.Add("p_info_content", bean.Info_content, DbType.String);

            // The workID argument, not a bean value, fills p_wor_worker_id; the same workID also
            // goes to ErrorBF when p_flag is not "0".
            qpc.Add("p_wor_worker_id", workID, DbType.Int32);

            qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            // The procedure reports its result code through this output parameter, which needs a
            // buffer size of up to 100 characters.
            qpc["p_flag"].Size = 100;

            oda.Open();


            int count = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_jb_wk_extend_info_lst", qpc);
            flag = qpc["p_flag"].Value.ToString();
        
            oda.Close();

            // Only the exact text "0" skips the error lookup; every other value, empty included,
            // is looked up.
            if (flag != "0")
            {


               errBF.GetErrStrByCode(flag.ToString(), ref errString,workID);
               
            }
        }

        public void UpDate(CheckUpBE.Jb_wk_extend_info_lstBE bean, ref string errString, int workID)
        {
            string flag = "0";

            QueryParameterCollection qpc = new QueryParameterCollection();

            qpc.Add("p_worker_extend_info_id", bean.Worker_extend_info_id, DbType.Int32);

            qpc.Add("p_worker_id", bean.Worker_id, DbType.Int32);

            qpc.Add("p_info_type_id", bean.Info_type_id, DbType.Int32);

            qpc.Add("p_info_content", bean.Info_content, DbType.String);

            qpc.Add("p_wor_worker_id", workID, DbType.Int32);

            qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;

            oda.Open();


            int count = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_jb_wk_extend_info_lst", qpc);
            flag = qpc["p_flag"].Value.ToString();
        
            oda.Close();

            if (flag != "0")
            {

                errBF.GetErrStrByCode(flag.ToString(), ref errString,workID);
               
            }
        }

        public void Delete(CheckUpBE.Jb_wk_extend_info_lstBE bean, ref string errString, int workID)
        {
            string flag = "0";

            QueryParameterCollection qpc = new QueryParameterCollection();

            // Only the key is sent. workID is not passed to the procedure here and is used only
            // for the error lookup.
            qpc.Add("p_worker_extend_info_id", bean.Worker_extend_info_id, DbType.Int32);

            qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;

            oda.Open();


            int count = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "del_jb_wk_extend_info_lst", qpc);
            flag = qpc["p_flag"].Value.ToString();

            oda.Close();

            if (flag != "0")
            {

                errBF.GetErrStrByCode(flag.ToString(), ref errString,workID);
               
            }
        }

        public DataTable GetAll()
        {
            string SQL = "select  worker_extend_info_id , worker_id , info_type_id , info_content , wor_worker_id , create_time from jb_wk_extend_info_lst";
            DataSet ds = new DataSet();
            ds = this.oda.ExecuteDataset(System.Data.CommandType.Text, SQL);
            return ds.Tables[0];
        }

        public DataTable GetDateByID(int worker_extend_info_id)
        {
            // The key is appended as integer text, so id 9 gives "... where worker_extend_info_id
            // = 9".
            string SQL = "select  worker_extend_info_id , worker_id , info_type_id , info_content , wor_worker_id , create_time from jb_wk_extend_info_lst where worker_extend_info_id = " + worker_extend_info_id;
            DataSet ds = new DataSet();
            ds = this.oda.ExecuteDataset(System.Data.CommandType.Text, SQL);
            return ds.Tables[0];
        }
        /// <summary>
        /// A key of 0 marks a bean not yet stored, so id 0 runs ins_jb_wk_extend_info_lst, while id
        /// 17 runs upd_jb_wk_extend_info_lst for row 17. Any nonzero key, negative included, goes
        /// to UpDate. errString and workID pass straight through.
        /// </summary>
        public void InsOrUpd(CheckUpBE.Jb_wk_extend_info_lstBE bean, ref string errString, int workID)
        {
                if (bean.Worker_extend_info_id == 0)
                {
                    this.Insert(bean, ref errString, workID);
                }
                else
                {
                    this.UpDate(bean, ref errString,workID);
                }
        }
    }
}
