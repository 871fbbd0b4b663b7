/*
 * Reads and writes health service items, each stored with a name and a FATHER value. Insert and
 * Delete call stored procedures, read the p_flag output after the call and pass any value other
 * than "0" to ErrorBF. GetAll and GetDateByID read fw_healthserveritem directly and return the
 * first result table.
 */
using System;
using System.Data;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Fw_healthserveritemBF
    {
        /// <summary>
        /// Shared data-access object; Insert and Delete open and close it around each procedure
        /// call.
        /// </summary>
        OracleDataAccess oda;
        public Fw_healthserveritemBF() 
        {
            oda = new OracleDataAccess();
        }
        public void Insert(Fw_healthserveritemBE bean, ref string errString, int workID)
        {
            string rt = "0";
            QueryParameterCollection _par = new QueryParameterCollection();
            // No id is sent here, so Item_id comes from the database side; Delete and GetDateByID
            // then use it as the key.
            _par.Add("p_item_name", bean.Item_name,DbType.String);
            _par.Add("p_father", bean.Father,DbType.Int32);
            _par.Add("p_flag", rt, DbType.String);
            _par["p_flag"].Direction = ParameterDirection.Output;
            // The output string needs a buffer size, which limits a returned flag to 100
            // characters.
            _par["p_flag"].Size = 100;
            oda.Open();
            int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_healthserveritem", _par);
            // The flag only exists after the call returns, so it is read before the connection
            // closes.
            rt = _par["p_flag"].Value.ToString();
            oda.Close();
            // Only a flag other than "0" builds an error text; on success, errString is left
            // unchanged.
            if(rt!="0")
            {
                ErrorBF eBF = new ErrorBF();
                eBF.GetErrStrByCode(rt.ToString(), ref errString, workID);
            }
        }
        public void Delete(Fw_healthserveritemBE bean, ref string errString, int workID)
        {
            string rt = "0";
            QueryParameterCollection _par = new QueryParameterCollection();
            _par.Add("p_item_id", bean.Item_id,DbType.Int32);
            _par.Add("p_flag", rt, DbType.String);
            _par["p_flag"].Direction = ParameterDirection.Output;
            _par["p_flag"].Size = 100;
            oda.Open();
            int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_healthserveritem", _par);
            rt = _par["p_flag"].Value.ToString();
            oda.Close();
            if(rt!="0")
            {
                ErrorBF eBF = new ErrorBF();
                eBF.GetErrStrByCode(rt.ToString(), ref errString, workID);
            }
        }
        public DataTable GetAll()
        {
            // No filter and no ordering: every item comes back with its three columns.
            string qrySql = "select  ITEM_ID , ITEM_NAME , FATHER from fw_healthserveritem";
            DataSet Ds = new DataSet();
            Ds = this.oda.ExecuteDataset(CommandType.Text,qrySql);
            return Ds.Tables[0];
        }
        public DataTable GetDateByID(int item_id)
        {
            string qrySql = @"select  ITEM_ID , ITEM_NAME , FATHER from fw_healthserveritem where ITEM_ID = " + item_id;
            DataSet Ds = new DataSet();
            Ds = this.oda.ExecuteDataset(CommandType.Text, qrySql);
            return Ds.Tables[0];
        }

    }
}
