/*
 * Defines a record type for a service result and an abstract base class whose static factory picks
 * a concrete handler from an integer type code. It then provides the data-access class for time
 * rules. That class keeps one OracleDataAccess for its lifetime. Each write method fills a
 * QueryParameterCollection, adds an output flag p_flag, opens the connection, runs a named stored
 * procedure, reads the flag back and closes the connection. A flag other than "0" is passed with
 * workID to ErrorBF.GetErrStrByCode, which fills the caller's errString; a "0" leaves errString
 * untouched. The read methods run SQL text and return the first table of the resulting DataSet.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;
using CheckUpInterFace;

namespace CheckUpBF
{
    /// <summary>
    /// 功能:数据层处理----FW_SrvResult
    /// </summary>
    public class FW_SrvResultFatherBE
    {
        #region Model
        /// <summary>
        /// These are the backing fields for the Model properties below. Each property only stores
        /// and returns its field, with no checks, so a new instance holds 0, null or
        /// DateTime.MinValue until a value is set.
        /// </summary>
        private int srvcrerest_id;
        private int creresttype_id;
        private string resultbody;
        private string barcode;
        private string cid;
        private string groupcode;
        private string empcode;
        private DateTime create_time;
        private int printnums;
        /// <summary>
        /// Isuse, Isdel and Isdispose are held as int rather than bool, so any integer can be
        /// stored; this class gives no meaning to particular values.
        /// </summary>
        private int isuse;
        private int isdel;
        private int place;
        private int isdispose;
        /// <summary>
        /// 体检结果书编号
        /// </summary>
        public int Srvcrerest_id
        {
            set { srvcrerest_id = value; }
            get { return srvcrerest_id; }
        }
        /// <summary>
        /// 创建者类型id
        /// </summary>
        public int Creresttype_id
        {
            set { creresttype_id = value; }
            get { return creresttype_id; }
        }
        /// <summary>
        /// 体检结果书内容
        /// </summary>
        public string Resultbody
        {
            set { resultbody = value; }
            get { return resultbody; }
        }
        /// <summary>
        /// 次数条码
        /// </summary>
        public string Barcode
        {
            set { barcode = value; }
            get { return barcode; }
        }
        /// <summary>
        /// 客户编号
        /// </summary>
        public string Cid
        {
            set { cid = value; }
            get { return cid; }
        }
        /// <summary>
        /// 团体编号
        /// </summary>
        public string Groupcode
        {
            set { groupcode = value; }
            get { return groupcode; }
        }
        /// <summary>
        /// 个人编号
        /// </summary>
        public string Empcode
        {
            set { empcode = value; }
            get { return empcode; }
        }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime Create_time
        {
            set { create_time = value; }
            get { return create_time; }
        }
        /// <summary>
        /// 打印次数
        /// </summary>
        public int Printnums
        {
            set { printnums = value; }
            get { return printnums; }
        }
        /// <summary>
        /// 是否启用
        /// </summary>
        public int Isuse
        {
            set { isuse = value; }
            get { return isuse; }
        }
        /// <summary>
        /// 是否删除
        /// </summary>
        public int Isdel
        {
            set { isdel = value; }
            get { return isdel; }
        }
        /// <summary>
        /// 位置
        /// </summary>
        public int Place
        {
            set { place = value; }
            get { return place; }
        }
        /// <summary>
        /// 是否已处理
        /// </summary>
        public int Isdispose
        {
            set { isdispose = value; }
            get { return isdispose; }
        }
        #endregion Model

    }

    /// <summary>
    /// This is the base for the service-result handlers. Each concrete type supplies Insert, UpDate
    /// and Delete, which take the shared FW_SrvResultFatherBE record, a ref errString that receives
    /// a message, and a workID.
    /// </summary>
    public abstract class FW_SrvResultFatherBF
    {
        public abstract void Insert(FW_SrvResultFatherBE bean, ref string errString, int workID);
        public abstract void UpDate(FW_SrvResultFatherBE bean, ref string errString, int workID);
        public abstract void Delete(FW_SrvResultFatherBE bean, ref string errString, int workID);

        /// <summary>
        /// Maps a type code to a handler: 1 gives Fw_creresult500BF, 2 gives Fw_creresult2000BF, 3
        /// gives Fw_creresult4000BF, 4 gives Fw_srvcrerst_htmlBF and 5 gives Fw_srvcrerst_xmlBF.
        /// Any other code, such as 0 or 6, matches no case and returns null, so callers must check
        /// the result before using it. Each call creates a new handler.
        /// </summary>
        public static FW_SrvResultFatherBF GetInstance(int srvResultType)
        {
            FW_SrvResultFatherBF crest = null;
            switch (srvResultType)
            {
                case 1:
                    crest = new Fw_creresult500BF();
                    break;
                case 2:
                    crest = new Fw_creresult2000BF();
                    break;
                case 3:
                    crest = new Fw_creresult4000BF();
                    break;
                case 4:
                    crest = new Fw_srvcrerst_htmlBF();
                    break;
                case 5:
                    crest = new Fw_srvcrerst_xmlBF();
                    break;
            }
            return crest;
        }

        /// <summary>
        /// The constructor is protected, so outside code cannot construct this class directly and
        /// obtains handlers through GetInstance.
        /// </summary>
        protected FW_SrvResultFatherBF()
        { }
    }



    public  class Fw_timerule_nameBF
    {
        #region Fields
        private OracleDataAccess oda;
        #endregion
   
        #region Constructors
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public Fw_timerule_nameBF()
	    {
            // The connection object is created once here and reused by every method of this
            // instance; the write methods open and close it around each procedure call.
            oda = new OracleDataAccess();
	    }
	    #endregion

        #region Methods
        /// <summary>
        /// No rule id is sent; only the descriptive fields go to ins_fw_timerule_name. p_flag is
        /// seeded with "0" and marked as an output, so the procedure can return its result code in
        /// it.
        /// </summary>
        public void Insert(CheckUpBE.Fw_timerule_nameBE bean, ref string errString, int workID)
        {
            string errCode = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
		    qpc.Add("p_timetype_id", bean.Timetype_id, DbType.Int32);
            qpc.Add("p_timerule_name", bean.Timerule_name, DbType.String);
            qpc.Add("p_startdate", bean.Startdate, DbType.DateTime);
            qpc.Add("p_enddate", bean.Enddate, DbType.DateTime);
            qpc.Add("p_isbelate", bean.Isbelate, DbType.Int32);
            qpc.Add("p_belatedays", bean.Belatedays, DbType.Int32);
            qpc.Add("p_flag", errCode, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            // Size gives the output string room for up to 100 characters for the returned flag.
            qpc["p_flag"].Size = 100;
            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_timerule_name", qpc);
            // The flag is read only after ExecuteNonQuery returns, because the call is what fills
            // the output value; ToString gives the code that is compared with "0" below.
            errCode = qpc["p_flag"].Value.ToString();
            oda.Close();
            // Any code other than "0", for example "1", is turned into a message in errString for
            // this workID. The method returns nothing, so a caller learns of a reported failure
            // only by checking errString.
            if (errCode != "0")
            {
                ErrorBF er = new ErrorBF();
                er.GetErrStrByCode(errCode.ToString(), ref errString, workID);
            }
        }



        /// <summary>
        /// 新增(修改)套餐创建时间
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="errString"></param>
        /// <param name="workID"></param>
        public void InsUpdCreateSer(int serBody_Id, CheckUpBE.Fw_timerule_nameBE bean, ref string errString, int workID)
        {
            string errCode = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_serBody_Id", serBody_Id, DbType.Int32);
            qpc.Add("p_timetype_id", bean.Timetype_id, DbType.Int32);
            qpc.Add("p_timerule_name", bean.Timerule_name, DbType.String);
            qpc.Add("p_startdate", bean.Startdate, DbType.DateTime);
            qpc.Add("p_enddate", bean.Enddate, DbType.DateTime);
            qpc.Add("p_isbelate", bean.Isbelate, DbType.Int32);
            qpc.Add("p_belatedays", bean.Belatedays, DbType.Int32);
            qpc.Add("p_flag", errCode, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "insupd_FW_TIMERULE_NAME_CreSer", qpc);
            errCode = qpc["p_flag"].Value.ToString();
            oda.Close();
            if (errCode != "0")
            {
                ErrorBF er = new ErrorBF();
                er.GetErrStrByCode(errCode.ToString(), ref errString, workID);
            }

        }

        /// <summary>
        /// 新增(修改)套餐发送时间
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="errString"></param>
        /// <param name="workID"></param>
        public void InsUpdSendSer(int serBody_Id, CheckUpBE.Fw_timerule_nameBE bean, ref string errString, int workID)
        {
            string errCode = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_serBody_Id", serBody_Id, DbType.Int32);
            qpc.Add("p_timetype_id", bean.Timetype_id, DbType.Int32);
            qpc.Add("p_timerule_name", bean.Timerule_name, DbType.String);
            qpc.Add("p_startdate", bean.Startdate, DbType.DateTime);
            qpc.Add("p_enddate", bean.Enddate, DbType.DateTime);
            qpc.Add("p_isbelate", bean.Isbelate, DbType.Int32);
            qpc.Add("p_belatedays", bean.Belatedays, DbType.Int32);
            qpc.Add("p_flag", errCode, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "insOrupd_FW_TIMERULE_NAME", qpc);
            errCode = qpc["p_flag"].Value.ToString();
            oda.Close();
            if (errCode != "0")
            {
                ErrorBF er = new ErrorBF();
                er.GetErrStrByCode(errCode.ToString(), ref errString, workID);
            }
        }

	    /// <summary>
	    /// Unlike Insert, this sends bean.Timerule_name_id as p_timerule_name_id, so the bean must
	    /// carry the id of an existing rule before the call.
	    /// </summary>
	    public  void UpDate(CheckUpBE.Fw_timerule_nameBE bean, ref string errString, int workID)
        {
            string errCode = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_timerule_name_id", bean.Timerule_name_id, DbType.Int32);
            qpc.Add("p_timetype_id", bean.Timetype_id, DbType.Int32);
            qpc.Add("p_timerule_name", bean.Timerule_name, DbType.String);
            qpc.Add("p_startdate", bean.Startdate, DbType.DateTime);
            qpc.Add("p_enddate", bean.Enddate, DbType.DateTime);
            qpc.Add("p_isbelate", bean.Isbelate, DbType.Int32);
            qpc.Add("p_belatedays", bean.Belatedays, DbType.Int32);
            qpc.Add("p_flag", errCode, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_timerule_name", qpc);
            errCode = qpc["p_flag"].Value.ToString();
            oda.Close();
            if (errCode != "0")
            {
                ErrorBF er = new ErrorBF();
                er.GetErrStrByCode(errCode.ToString(), ref errString, workID);
            }
        }
    	
        /// <summary>
        /// Sends only the rule id; all other bean fields are ignored.
        /// </summary>
        public  void Delete(CheckUpBE.Fw_timerule_nameBE bean, ref string errString, int workID)
        {
            string errCode = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
		    qpc.Add("p_timerule_name_id", bean.Timerule_name_id, DbType.Int32);
		    qpc.Add("p_flag", errCode, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_timerule_name", qpc);
            errCode = qpc["p_flag"].Value.ToString();
            oda.Close();
            if (errCode != "0")
            {
                ErrorBF er = new ErrorBF();
                er.GetErrStrByCode(errCode.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 获取所有时间间隔规则信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetAll()
        {
            // Reads from the view VFW_TimeRule_Name, which supplies TIMETYPE_NAME alongside the
            // rule columns. The returned table may have no rows.
            string strSql = "select TIMERULE_NAME_ID,TIMERULE_NAME,TIMETYPE_ID,TIMETYPE_NAME,STARTDATE,ENDDATE,ISBELATE,BELATEDAYS from VFW_TimeRule_Name ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据时间间隔规则ID查找信息
        /// </summary>
        /// <param name="timerule_name_id">时间间隔规则编号</param>
        /// <returns></returns>
        public DataTable GetDateByID(int timerule_name_id)
        {
            // The integer id is appended straight into the SQL text; an id with no match yields an
            // empty table, not null.
            string strSql = "select TIMERULE_NAME_ID,TIMERULE_NAME,TIMETYPE_ID,TIMETYPE_NAME,STARTDATE,ENDDATE,ISBELATE,BELATEDAYS from VFW_TimeRule_Name where TIMERULE_NAME_ID = " + timerule_name_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }
     
        /// <summary>
        /// 根据套餐ID得到创建时间信息
        /// </summary>
        /// <param name="serBody_Id"></param>
        /// <returns></returns>
        public DataTable GetCreateTimeByBody_Id(int serBody_Id)
        {
            // Joins the link table A to the rule B, then through C and D to the body E. Although
            // these are left joins, the WHERE clause tests B.timetype_id = 21 and E.Body_Id, so
            // only rows that reach both a rule and the given body are kept. A body linked to
            // several such rules returns several rows.
            string strSql = @" select  B.TIMERULE_NAME,B.STARTDATE,B.ENDDATE,B.ISBELATE,B.BELATEDAYS  from fw_percretimerule_name  A "
                          + @"  left join fw_timerule_name  B on  A.TIMERULE_NAMEID = B.TIMERULE_NAME_ID "
                          + @"  left join fw_perscreaterule C on A.PERCRERULE_ID = C.PERCRERULE_ID "
                          + @"  left join FW_PerToSrvBody D on C.PERCRERULE_ID = D.PERCRERULE_ID "
                          + @"  left join fw_serverbodys E on D.Body_Id = E.BODY_ID "
                          + @"  where B.timetype_id=21 and  E.Body_Id = "+serBody_Id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据套餐ID得到发送体检结果时间规则信息
        /// </summary>
        /// <param name="serBody_Id"></param>
        /// <returns></returns>
        public DataTable GetSendTimeByBody_Id(int serBody_Id)
        {
            // Starts from the body A and follows fw_bodytotimerule to the rule C. The WHERE clause
            // on c.timetype_id = 22 drops bodies that have no linked rule of that type, so such a
            // body gives an empty table. Unlike the create-time query, this one also returns
            // TIMERULE_NAME_ID and TIMETYPE_ID.
            string strSql = @" select C.TIMERULE_NAME_ID,C.TIMETYPE_ID,C.TIMERULE_NAME,C.STARTDATE,c.enddate,c.isbelate,c.belatedays from fw_serverbodys A "
                          + @" left join  fw_bodytotimerule B on A.Body_Id = B.Body_Id "
                          + @" left join fw_timerule_name C on B.TIMERULE_NAME_ID = C.Timerule_Name_Id "
                          + @" where c.timetype_id=22 and A.Body_Id= " + serBody_Id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }


        /// <summary>
        /// 获取所有不重复的名称
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllDistinct()
        {
            // Leaves out the three fixed names listed in NOT IN and returns each remaining rule
            // name once.
            string strSql = @"  select distinct TIMERULE_NAME from VFW_TimeRule_Name where timerule_name not in('健康服务后','健康管理后','体检后') ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 判断某规则名称是否可以删除
        /// </summary>
        /// <param name="timeRule_Name"></param>
        /// <returns></returns>
        public bool IsCanDelete(string timeRule_Name)
        {
            // Counts rows in the table FW_TimeRule_Name, not the view, whose name matches exactly.
            // The argument is trimmed and bound as :p_timerule_name, so leading and trailing
            // spaces are ignored; a null argument throws at Trim.
            string strSql = " select count(TimeRule_Name) as counts from FW_TimeRule_Name where TimeRule_Name=:p_timerule_name   ";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_timerule_name", timeRule_Name.Trim(), DbType.String);
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql, qpc);
            // COUNT always yields one row, so Rows[0][0] exists even when no name matches.
            int count = Convert.ToInt32(ds.Tables[0].Rows[0][0]);
            // Returns true only when more than one row carries the name: a count of 2 gives true,
            // while 1 or 0 gives false.
            if (count > 1)
                return true;
            else
                return false;
        }
	    #endregion
    }
}
