/*
 * Stores, deletes and searches photos tied to a registration. Insert passes the bean, with its
 * photo as a Blob, to ins_tj_dirbillphoto191220 through an OracleDB command. A nonzero "p_flag"
 * triggers c_error_get_string_and_ins_log through oda to fetch the error text into errString.
 * Delete removes every photo row for a registration and reports failure as text. The two search
 * methods append caller-built SQL to a select on V_DirBill_Photo, newest reg_date first.
 */
using System;
using CheckUpBE;
using System.Data;
using System.Data.OracleClient;
using Websharp.Data;

namespace CheckUpBF
{
    public class tj_dirbillphotoBF
    {
        /// <summary>
        /// Used by the error lookup, Delete and the searches; Insert's main procedure runs through
        /// its own OracleDB object.
        /// </summary>
        private OracleDataAccess oda;

        public tj_dirbillphotoBF()
        {
            oda = new OracleDataAccess();
        }

        public void Insert(tj_dirbillphotoBE bean, ref string errString,int workID)
        {
            string Flag = "0";
            OracleDB od = new OracleDB();
            od.SetParameters("p_reg_Id", bean.Reg_Id, OracleType.Int32);
            od.SetParameters("p_barcode", bean.BarCode, OracleType.VarChar);
            od.SetParameters("p_PHOTO", bean.Photo, OracleType.Blob);
            od.SetParameters("p_FILE_NAME", bean.File_Name, OracleType.VarChar);
            od.SetParameters("p_FTPCATALOGUE", bean.FtpCatalogue, OracleType.VarChar);
            od.SetParameters("p_FTPUSERID", bean.FtpUserId, OracleType.VarChar);
            od.SetParameters("p_FTPPASSWORD", bean.FtpPassWord, OracleType.VarChar);
            od.SetParameters("p_CREATE_BY", bean.Create_By, OracleType.Int32);
            od.SetParameters("p_SAVETYPE", bean.SaveType, OracleType.Int32);
            od.SetParameters("p_flag", Flag, OracleType.VarChar);
            od.OracleCmd.Parameters["p_flag"].Direction = ParameterDirection.Output;
            od.OracleCmd.Parameters["p_flag"].Size = 100;
            od.ExecuteParaProcedure("ins_tj_dirbillphoto191220");
            Flag = od.OracleCmd.Parameters["p_flag"].Value.ToString();
            // On a nonzero code, errString is sent in and then overwritten with the procedure's
            // output of up to 300 characters, looked up from the code and workID.
            if (Flag != "0")
            {
                QueryParameterCollection paramCollection2 = new QueryParameterCollection();
                paramCollection2.Add("p_error_code", Flag, DbType.String);
                paramCollection2.Add("p_error_String", errString, DbType.String);
                paramCollection2.Add("p_worker_id", workID, DbType.Int32);
                paramCollection2["p_error_String"].Direction = ParameterDirection.Output;
                paramCollection2["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", paramCollection2);
                oda.Close();
                errString = paramCollection2["p_error_String"].Value.ToString();
            }
        }

        /// <summary>
        /// Returns an empty string on success or the exception message on failure, so callers test
        /// the result instead of catching.
        /// </summary>
        public string Delete(int reg_id)
        {
            string errMessage = string.Empty;
            string strDelSQL = string.Format(@" delete from tj_dirbillphoto where reg_id={0} ", reg_id);

            // Despite its name, opened is true when the connection was closed. Only then is it
            // opened here and closed in finally, so a connection the caller already opened stays
            // open.
            bool opened = oda.IsClosed;
            if (opened)
                oda.Open();
            try
            {
                oda.ExecuteNonQuery(strDelSQL);
            }
            catch (Exception ex)
            {
                errMessage = ex.Message;
            }
            finally
            {
                if (opened)
                    oda.Close();
            }

            return errMessage;
        }
        /// <summary>
        /// 根据条件检索保单照片
        /// </summary>
        /// <param name="sqlCondtion"></param>
        /// <returns></returns>
        public DataTable GetPhotoByCondtion(string sqlCondtion)
        {
            // sqlCondtion is appended right after "where 1=1", so it must be empty or start with "
            // and ...".
            string sql = @" select photo_id,reg_id,barcode,photo,file_name,ftpcatalogue,ftpuserid,ftppassword,create_time,savetype from V_DirBill_Photo where 1=1 " + sqlCondtion
                + @" order by reg_date desc ";
            return oda.ExecuteDataset(sql).Tables[0];
        }
        /// <summary>
        /// 根据条件检索保单照片
        /// </summary>
        /// <param name="sqlCondtion"></param>
        /// <param name="strPiciList"></param>
        /// <returns></returns>
        public DataTable GetPhotoByCondtionPiCi(string sqlCondtion,string strPiciList)
        {
            // strPiciList goes inside "in (...)" as a comma-separated list of batch ids; an empty
            // list gives "in ()", which Oracle rejects. The inner join returns a photo once for
            // each listed batch its registration belongs to.
            string sql = @" select photo_id,V_DirBill_Photo.reg_id,barcode,photo,file_name,ftpcatalogue,ftpuserid,ftppassword,V_DirBill_Photo.create_time,savetype from V_DirBill_Photo  
                             inner join tt_gr_batchl_reg  on V_DirBill_Photo.Reg_Id = tt_gr_batchl_reg.Reg_Id   where 1=1  and tt_gr_batchl_reg.gr_batch_id in (" + strPiciList + ") " + sqlCondtion
                + @" order by reg_date desc ";
            return oda.ExecuteDataset(sql).Tables[0];
        }

   }

}
