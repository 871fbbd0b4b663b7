/*
 * Sends changes to a registration's company ids to an external hospital platform through an
 * ICheckUp object chosen at construction from a system parameter string. CheckInToHospitaInterface
 * collects the registration's com_id values and passes them to AddComToHospitaInterface. The add
 * and delete methods each place a new Tj_registBE on the shared interface object and call its
 * output method. They turn any non-empty reply into an exception that is logged and rethrown.
 */
using System;
using System.Data;
using System.Linq;
using CheckUpInterFace;
using CheckUpBE;

namespace CheckUpBF
{
    public class Hospital_InterfaceBF
    {
        private ICheckUp interface_check_up_info = null;

        public Hospital_InterfaceBF()
        {
            InterFaceConfig interface_config_info = new InterFaceConfig();
            //未开启接口时为null，设置体检接口类
            string interface_str = new Query_sys_para_lstBF().Get_Interface_CheckUp_Info();
                interface_check_up_info = interface_config_info.CheckUpConfig(interface_str);
        }

        public bool CheckInToHospitaInterface(int regID)
        {
            try
            {
                //查询当前报到登记包含的所有单位
                DataTable dt_persom_com = new QueryBF().GetTable("select t.com_id from tj_person_meal t where t.reg_id=" + regID);
                string comIds = "";
                foreach (DataRow dr in dt_persom_com.Rows)
                {
                    comIds = comIds + dr["com_id"] + ",";
                }
                return AddComToHospitaInterface(regID,comIds);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public bool AddComToHospitaInterface(int regID,string AddComIdStr)
        {
            try
            {
                Tj_registBE tj_regist_info = new Tj_registBE();

                tj_regist_info.Reg_id = regID;
                interface_check_up_info.Tj_regist = tj_regist_info;
                interface_check_up_info.Tj_regist.AddComIds = AddComIdStr;

                // An empty reply means success. Any other text becomes the exception message, so
                // the method either returns true or throws.
                string returnStr = interface_check_up_info.OutputPersonAddRegCom();
                if (returnStr != "")
                {
                    throw new Exception(returnStr);
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.LogerHelper.ExcepLog("加项发送医院平台接口失败！",ex);
                throw ex;//发送失败
            }
        }

        /// <summary>
        /// 减项接口
        /// </summary>
        /// <param name="regID"></param>
        /// <param name="DelComIdStr"></param>
        /// <returns></returns>
        public bool DelComToHospitaInterface(int regID, string DelComIdStr)
        {
            try
            {
                Tj_registBE tj_regist_info = new Tj_registBE();

                tj_regist_info.Reg_id = regID;
                // Tj_regist on the shared interface object is replaced on every call, so each
                // request carries only this call's reg id and list.
                interface_check_up_info.Tj_regist = tj_regist_info;
                interface_check_up_info.Tj_regist.DelComIds = DelComIdStr;
                // Modify_by is always set to 2965 on a delete, while AddComToHospitaInterface sets
                // no such field.
                interface_check_up_info.Tj_regist.Modify_by = 2965;
                string returnStr = interface_check_up_info.OutputPersonDelRegCom();
                if (returnStr != "")
                {
                    throw new Exception(returnStr);
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.LogerHelper.ExcepLog("减项发送医院平台接口失败！", ex);
                throw ex;//发送失败
            }
        }
    }
}
