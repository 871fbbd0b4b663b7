using System;
using System.Collections;
using CheckUpBE;
using CommonAccess;
using System.Data;
using Websharp.Data;

namespace CheckUpBF
{
    public class pjBF
    {
        Ex_paijianBF ex_paijianBF;
        Ex_paijianBE ex_paijianBE;
        Ex_paijian_detailBE detailBE;
        Ex_paijian_detailBF detailBF;
        OracleDataAccess oda;
        public pjBF()
        {
            this.ex_paijianBF = new Ex_paijianBF();
            this.detailBF = new Ex_paijian_detailBF();
            this.oda = new OracleDataAccess();
        }

        public void Add(DateTime start, DateTime end, int total, string groupName, int workID, string not1, string not2, string not3, string not4, string not5, string not6, string not7, string not8, string not9, string not10, ref string errString)
        {
            ex_paijianBE = new Ex_paijianBE();
            ex_paijianBE.Start_date = start;
            ex_paijianBE.End_date = end;
            ex_paijianBE.Total = total;
            ex_paijianBE.Group_name = groupName;
            ex_paijianBE.Create_by_id = workID;
            if (not1 == "")
            {
                ex_paijianBE.Not_include1 = DateTime.MinValue; ;
            }
            else { ex_paijianBE.Not_include1 = Convert.ToDateTime(not1); }

            if (not2 == "")
            {
                ex_paijianBE.Not_include2 = DateTime.MinValue; ;
            }
            else { ex_paijianBE.Not_include2 = Convert.ToDateTime(not2); }

            if (not3 == "")
            {
                ex_paijianBE.Not_include3 = DateTime.MinValue; ;
            }
            else { ex_paijianBE.Not_include3 = Convert.ToDateTime(not3); }

            if (not4 == "")
            {
                ex_paijianBE.Not_include4 = DateTime.MinValue; ;
            }
            else { ex_paijianBE.Not_include4 = Convert.ToDateTime(not4); }

            if (not5 == "")
            {
                ex_paijianBE.Not_include5 = DateTime.MinValue; ;
            }
            else { ex_paijianBE.Not_include5 = Convert.ToDateTime(not5); }

            if (not6 == "")
            {
                ex_paijianBE.Not_include6 = DateTime.MinValue; ;
            }
            else { ex_paijianBE.Not_include6 = Convert.ToDateTime(not6); }

            if (not7 == "")
            {
                ex_paijianBE.Not_include7 = DateTime.MinValue; ;
            }
            else { ex_paijianBE.Not_include7 = Convert.ToDateTime(not7); }

            if (not8 == "")
            {
                ex_paijianBE.Not_include8 = DateTime.MinValue; ;
            }
            else { ex_paijianBE.Not_include8 = Convert.ToDateTime(not8); }

            if (not9 == "")
            {
                ex_paijianBE.Not_include9 = DateTime.MinValue; ;
            }
            else { ex_paijianBE.Not_include9 = Convert.ToDateTime(not9); }

            if (not10 == "")
            {
                ex_paijianBE.Not_include10 = DateTime.MinValue; ;
            }
            else { ex_paijianBE.Not_include10 = Convert.ToDateTime(not10); }


            int pj_id = ex_paijianBF.Insert(ex_paijianBE, ref errString);

            ArrayList notList = new ArrayList();
            if (not1.ToString() != "")
            {
                notList.Add(not1);
            }
            if (not2.ToString() != "")
            {
                notList.Add(not2);
            }
            if (not3.ToString() != "")
            {
                notList.Add(not3);
            }
            if (not4.ToString() != "")
            {
                notList.Add(not4);
            }
            if (not5.ToString() != "")
            {
                notList.Add(not5);
            }
            if (not6.ToString() != "")
            {
                notList.Add(not6);
            }
            if (not7.ToString() != "")
            {
                notList.Add(not7);
            }
            if (not8.ToString() != "")
            {
                notList.Add(not8);
            }
            if (not9.ToString() != "")
            {
                notList.Add(not9);
            }
            if (not10.ToString() != "")
            {
                notList.Add(not10);
            }

            TimeSpan ts = end - start;
            int validDay = ts.Days - notList.Count + 1;//除去休息日剩余的预约天数。
            int rest = total % validDay;//平均之后剩余的数量。
            int average = (total - rest) / validDay;//每天平均数量


            for (int i = 0; i <= Convert.ToInt32(ts.Days); i++)
            {
                System.DateTime dt = start.AddDays(i);
                if (notList.Contains(dt.ToShortDateString()))
                    continue;
                detailBE = new Ex_paijian_detailBE();
                detailBE.Create_by_id = workID;
                detailBE.Day = dt.ToShortDateString();
                detailBE.Group_name = groupName;
                detailBE.Memo = "";
                if (rest != 0)
                {
                    detailBE.Num = average + 1;
                    rest--;
                }
                else
                {
                    if (average == 0)
                    {
                        continue;
                    }
                    detailBE.Num = average;
                }
                detailBE.Pj_id = pj_id;
                detailBF.Insert(detailBE, ref errString);

            }
        }

        public void Modify(int pjID, DateTime start, DateTime end, int total, string groupName, int workID, string not1, string not2, string not3, string not4, string not5, string not6, string not7, string not8, string not9, string not10, ref string errString)
        {
            ex_paijianBE = new Ex_paijianBE();
            ex_paijianBE.Start_date = start;
            ex_paijianBE.End_date = end;
            ex_paijianBE.Total = total;
            ex_paijianBE.Group_name = groupName;
            ex_paijianBE.Modify_by_id = workID;
            if (not1 == "")
            {
                ex_paijianBE.Not_include1 = DateTime.MinValue; ;
            }
            else { ex_paijianBE.Not_include1 = Convert.ToDateTime(not1); }

            if (not2 == "")
            {
                ex_paijianBE.Not_include2 = DateTime.MinValue; ;
            }
            else { ex_paijianBE.Not_include2 = Convert.ToDateTime(not2); }

            if (not3 == "")
            {
                ex_paijianBE.Not_include3 = DateTime.MinValue; ;
            }
            else { ex_paijianBE.Not_include3 = Convert.ToDateTime(not3); }

            if (not4 == "")
            {
                ex_paijianBE.Not_include4 = DateTime.MinValue; ;
            }
            else { ex_paijianBE.Not_include4 = Convert.ToDateTime(not4); }

            if (not5 == "")
            {
                ex_paijianBE.Not_include5 = DateTime.MinValue; ;
            }
            else { ex_paijianBE.Not_include5 = Convert.ToDateTime(not5); }

            if (not6 == "")
            {
                ex_paijianBE.Not_include6 = DateTime.MinValue; ;
            }
            else { ex_paijianBE.Not_include6 = Convert.ToDateTime(not6); }

            if (not7 == "")
            {
                ex_paijianBE.Not_include7 = DateTime.MinValue; ;
            }
            else { ex_paijianBE.Not_include7 = Convert.ToDateTime(not7); }

            if (not8 == "")
            {
                ex_paijianBE.Not_include8 = DateTime.MinValue; ;
            }
            else { ex_paijianBE.Not_include8 = Convert.ToDateTime(not8); }

            if (not9 == "")
            {
                ex_paijianBE.Not_include9 = DateTime.MinValue; ;
            }
            else { ex_paijianBE.Not_include9 = Convert.ToDateTime(not9); }

            if (not10 == "")
            {
                ex_paijianBE.Not_include10 = DateTime.MinValue; ;
            }
            else { ex_paijianBE.Not_include10 = Convert.ToDateTime(not10); }
            ex_paijianBE.Pj_id = pjID;
            ex_paijianBF.UpDate(ex_paijianBE, ref errString,workID);
            //清除预约明细
            string sql = "delete ex_paijian_detail where pj_id = " + pjID;
            this.oda.Open();
            int iResult = this.oda.ExecuteNonQuery(sql);
            this.oda.Close();

            ArrayList notList = new ArrayList();
            if (not1.ToString() != "")
            {
                notList.Add(not1);
            }
            if (not2.ToString() != "")
            {
                notList.Add(not2);
            }
            if (not3.ToString() != "")
            {
                notList.Add(not3);
            }
            if (not4.ToString() != "")
            {
                notList.Add(not4);
            }
            if (not5.ToString() != "")
            {
                notList.Add(not5);
            }
            if (not6.ToString() != "")
            {
                notList.Add(not6);
            }
            if (not7.ToString() != "")
            {
                notList.Add(not7);
            }
            if (not8.ToString() != "")
            {
                notList.Add(not8);
            }
            if (not9.ToString() != "")
            {
                notList.Add(not9);
            }
            if (not10.ToString() != "")
            {
                notList.Add(not10);
            }

            TimeSpan ts = end - start;
            int validDay = ts.Days - notList.Count + 1;//除去休息日剩余的预约天数。
            int rest = total % validDay;//平均之后剩余的数量。
            int average = (total - rest) / validDay;//每天平均数量


            for (int i = 0; i <= Convert.ToInt32(ts.Days); i++)
            {
                System.DateTime dt = start.AddDays(i);
                if (notList.Contains(dt.ToShortDateString()))
                    continue;
                detailBE = new Ex_paijian_detailBE();
                detailBE.Create_by_id = workID;
                detailBE.Day = dt.ToShortDateString();
                detailBE.Group_name = groupName;
                detailBE.Memo = "";
                if (rest != 0)
                {
                    detailBE.Num = average + 1;
                    rest--;
                }
                else
                {
                    if (average == 0)
                    {
                        continue;
                    }
                    detailBE.Num = average;
                }
                detailBE.Pj_id = pjID;
                detailBF.Insert(detailBE, ref errString);

            }
        }

        public System.Data.DataTable GetAllGroup()
        {
            string sql = "select distinct group_name from ex_paijian order by group_name";
            QueryBF objQBF = new QueryBF();
            return objQBF.GetTable(sql);
        }

    }
}
