/*
 * Builds questionnaire data and printed-report answer data from Oracle views and tables, running
 * all SQL through QueryBF.GetTable. GetQuestionByEval_ID reads the question-and-option rows for
 * one questionnaire and one sort class. It splits them into two tables: one row per distinct
 * question, and one row per option. Get_PopleAnswer joins a registration, found by its code, to
 * its stored answers and to the question, class and subgroup details of those answers.
 */
using System;
using System.Data;
using System.Linq;
using Websharp.Data;
using CheckUpBE;
using System.Collections;
namespace CheckUpBF
{   
    public class QuestTemplet
    {
        private int eval_Qst_ID;

        private int per_SortCls_ID;
  //根据体检种类获取相应的题目(DataTable)
        public void GetQuestionByEval_ID(int per_Sortcls_Id, int eval_Qst_ID, ref DataTable questionDT,
            ref DataTable answerDT)
        {
            //新建数据表--------
            DataTable dt = new DataTable();
            // Both output tables hold every value as a string. dt becomes questionDT and dt1
            // becomes answerDT.
            dt.Columns.Add("QuestionID", typeof(string));
            dt.Columns.Add("QuestionContent", typeof(string));
            dt.Columns.Add("PageNameID", typeof(string));
            dt.Columns.Add("PageName", typeof(string));		
            dt.Columns.Add("AnswerTypeID", typeof(string));
            dt.Columns.Add("AnswerType", typeof(string));
            dt.Columns.Add("MustInPut", typeof(string));
            dt.Columns.Add("EVAL_SUBGRPTYP_ID", typeof(string));
            dt.Columns.Add("EVAL_SUBGRPTYP_NAME", typeof(string));
            dt.Columns.Add("SUBGRPTYP_STYLE", typeof(string));
            dt.Columns.Add("SUBGRPTYP_WIDTH", typeof(string));
            dt.Columns.Add("SUBGRPTYP_HEIGHT", typeof(string));
            dt.Columns.Add("Qst_Subject_PLACE", typeof(string));
            DataTable dt1 = new DataTable();
            // dt1 repeats the question id next to the option fields (AnswerContent, AnswserID,
            // FW_DOWN, FW_UP, EXTEND1), so each option row can be tied back to its question.
            // Callers must use the column name AnswserID as spelled.
            dt1.Columns.Add("QuestionID", typeof(string));
            dt1.Columns.Add("AnswerTypeID", typeof(string));
            dt1.Columns.Add("AnswerType", typeof(string));
            dt1.Columns.Add("AnswerContent", typeof(string));
            dt1.Columns.Add("AnswserID", typeof(string));
            dt1.Columns.Add("EVAL_SUBGRPTYP_ID", typeof(string));
            dt1.Columns.Add("EVAL_SUBGRPTYP_NAME", typeof(string));
            dt1.Columns.Add("SUBGRPTYP_STYLE", typeof(string));
            dt1.Columns.Add("SUBGRPTYP_WIDTH", typeof(string));
            dt1.Columns.Add("SUBGRPTYP_HEIGHT", typeof(string));
            dt1.Columns.Add("FW_DOWN", typeof(string));
            dt1.Columns.Add("FW_UP", typeof(string));
            dt1.Columns.Add("MustInPut", typeof(string));
            dt1.Columns.Add("EXTEND1", typeof(string));
            //答案集使用2个表来导入
            string questsql = "select QST_SUBJECT_ID ,QST_SUBJECT_NAME QST_SUBJECT_BODY ,"
                 + "SUBJECT_CLS_ID , SUBJECT_CLS_NAME ,"
                 + "ACS_MOD_TYPE_ID ,ACS_MOD_TYPE_NAME , ISMUST , MAYSELECT_ID ,"
                 + " ANSWER_BODY,EVAL_SUBGRPTYP_ID,EVAL_SUBGRPTYP_NAME,"
                 + "SUBGRPTYP_STYLE,"
                 + "SUBGRPTYP_WIDTH,"
                 + "SUBGRPTYP_HEIGHT,FW_UP,FW_DOWN,EXTEND1,Qst_Subject_PLACE  from V_JK_EVAL_QST_SUB where EVAL_QST_ID = " + eval_Qst_ID
                 +" and Per_Sortcls_Id="+ per_Sortcls_Id
                 + " order by Sub_Cls_PLACE, SUBGROUPTYPE_PLACE,Qst_Subject_PLACE ";


            // The query aliases QST_SUBJECT_NAME as QST_SUBJECT_BODY, which is the name the loop
            // reads. Each view row pairs one question with one answer option. Rows are filtered by
            // the two ids and ordered by class place, then subgroup place, then subject place, and
            // questions keep that order in questionDT.
            DataTable quesdt = new QueryBF().GetTable(questsql);

            // Holds the trimmed ids of questions already added, so each question's details are
            // written once however many option rows it has.
            ArrayList arr_QstID = new ArrayList();

            for (int i = 0; i < quesdt.Rows.Count; i++)
            {
                // The first row for an id adds one question row and one answer row; each later row
                // with that id adds only an answer row. For example, view rows Q1/A, Q1/B and Q2/C
                // give questionDT rows Q1 and Q2 and answerDT rows A, B and C. Ids are compared
                // after Trim, so "12 " and "12" count as the same question.
                if (!arr_QstID.Contains(quesdt.Rows[i]["QST_SUBJECT_ID"].ToString().Trim()))
                {
                    arr_QstID.Add(quesdt.Rows[i]["QST_SUBJECT_ID"].ToString().Trim());
                    DataRow dtRow = dt.NewRow();
                    // ToString on a database null gives an empty string, so missing values appear
                    // as "" rather than DBNull.
                    dtRow["QuestionID"] = quesdt.Rows[i]["QST_SUBJECT_ID"].ToString().Trim();
                    dtRow["QuestionContent"] = quesdt.Rows[i]["QST_SUBJECT_BODY"].ToString().Trim();
                    dtRow["PageNameID"] = quesdt.Rows[i]["SUBJECT_CLS_ID"].ToString().Trim();
                    dtRow["PageName"] = quesdt.Rows[i]["SUBJECT_CLS_NAME"].ToString().Trim();
                    dtRow["AnswerTypeID"] = quesdt.Rows[i]["ACS_MOD_TYPE_ID"].ToString().Trim();
                    dtRow["AnswerType"] = quesdt.Rows[i]["ACS_MOD_TYPE_NAME"].ToString().Trim();
                    dtRow["MustInPut"] = quesdt.Rows[i]["ISMUST"].ToString().Trim();
                    dtRow["EVAL_SUBGRPTYP_ID"] = quesdt.Rows[i]["EVAL_SUBGRPTYP_ID"].ToString().Trim();
                    dtRow["EVAL_SUBGRPTYP_NAME"] = quesdt.Rows[i]["EVAL_SUBGRPTYP_NAME"].ToString().Trim();
                    dtRow["SUBGRPTYP_STYLE"] = quesdt.Rows[i]["SUBGRPTYP_STYLE"].ToString().Trim();
                    dtRow["SUBGRPTYP_WIDTH"] = quesdt.Rows[i]["SUBGRPTYP_WIDTH"].ToString().Trim();
                    dtRow["SUBGRPTYP_HEIGHT"] = quesdt.Rows[i]["SUBGRPTYP_HEIGHT"].ToString().Trim();
                    dtRow["Qst_Subject_PLACE"] = quesdt.Rows[i]["Qst_Subject_PLACE"].ToString().Trim();
                    dt.Rows.Add(dtRow);
                    DataRow dtRow1 = dt1.NewRow();
                    dtRow1["QuestionID"] = quesdt.Rows[i]["QST_SUBJECT_ID"].ToString().Trim();
                    dtRow1["AnswerTypeID"] = quesdt.Rows[i]["ACS_MOD_TYPE_ID"].ToString().Trim();
                    dtRow1["AnswerType"] = quesdt.Rows[i]["ACS_MOD_TYPE_NAME"].ToString().Trim();
                    dtRow1["AnswerContent"] = quesdt.Rows[i]["ANSWER_BODY"].ToString().Trim();
                    dtRow1["AnswserID"] = quesdt.Rows[i]["MAYSELECT_ID"].ToString().Trim();
                    dtRow1["EVAL_SUBGRPTYP_ID"] = quesdt.Rows[i]["EVAL_SUBGRPTYP_ID"].ToString().Trim();
                    dtRow1["EVAL_SUBGRPTYP_NAME"] = quesdt.Rows[i]["EVAL_SUBGRPTYP_NAME"].ToString().Trim();
                    dtRow1["SUBGRPTYP_STYLE"] = quesdt.Rows[i]["SUBGRPTYP_STYLE"].ToString().Trim();
                    dtRow1["SUBGRPTYP_WIDTH"] = quesdt.Rows[i]["SUBGRPTYP_WIDTH"].ToString().Trim();
                    dtRow1["SUBGRPTYP_HEIGHT"] = quesdt.Rows[i]["SUBGRPTYP_HEIGHT"].ToString().Trim();
                    dtRow1["FW_DOWN"] = quesdt.Rows[i]["FW_DOWN"].ToString().Trim();
                    dtRow1["FW_UP"] = quesdt.Rows[i]["FW_UP"].ToString().Trim();
                    dtRow1["MustInPut"] = quesdt.Rows[i]["ISMUST"].ToString().Trim();
                    dtRow1["EXTEND1"] = quesdt.Rows[i]["EXTEND1"].ToString().Trim();
                    dt1.Rows.Add(dtRow1);
                  

                }
                else
                {
                    // This option mapping matches the one in the first-occurrence branch, and the
                    // two must change together.
                    DataRow dtRow1 = dt1.NewRow();
                    dtRow1["QuestionID"] = quesdt.Rows[i]["QST_SUBJECT_ID"].ToString().Trim();
                    dtRow1["AnswerTypeID"] = quesdt.Rows[i]["ACS_MOD_TYPE_ID"].ToString().Trim();
                    dtRow1["AnswerType"] = quesdt.Rows[i]["ACS_MOD_TYPE_NAME"].ToString().Trim();
                    dtRow1["AnswerContent"] = quesdt.Rows[i]["ANSWER_BODY"].ToString().Trim();
                    dtRow1["AnswserID"] = quesdt.Rows[i]["MAYSELECT_ID"].ToString().Trim();
                    dtRow1["EVAL_SUBGRPTYP_ID"] = quesdt.Rows[i]["EVAL_SUBGRPTYP_ID"].ToString().Trim();
                    dtRow1["EVAL_SUBGRPTYP_NAME"] = quesdt.Rows[i]["EVAL_SUBGRPTYP_NAME"].ToString().Trim();
                    dtRow1["SUBGRPTYP_STYLE"] = quesdt.Rows[i]["SUBGRPTYP_STYLE"].ToString().Trim();
                    dtRow1["SUBGRPTYP_WIDTH"] = quesdt.Rows[i]["SUBGRPTYP_WIDTH"].ToString().Trim();
                    dtRow1["SUBGRPTYP_HEIGHT"] = quesdt.Rows[i]["SUBGRPTYP_HEIGHT"].ToString().Trim();
                    dtRow1["FW_DOWN"] = quesdt.Rows[i]["FW_DOWN"].ToString().Trim();
                    dtRow1["FW_UP"] = quesdt.Rows[i]["FW_UP"].ToString().Trim();
                    dtRow1["MustInPut"] = quesdt.Rows[i]["ISMUST"].ToString().Trim();
                    dtRow1["EXTEND1"] = quesdt.Rows[i]["EXTEND1"].ToString().Trim();
                    dt1.Rows.Add(dtRow1);
                
                
                }
                
            }
            
          //输出
           questionDT = dt;
           // Both ref arguments are replaced with the new tables, so any table the caller passed
           // in is discarded, not filled. An empty view result gives two tables with columns but
           // no rows.
           answerDT = dt1;
        }
        //////////////////////////////////////////////
        //
        // 获取打印报告问题数据
        //
        //////////////////////////////////////////////
        public DataTable Get_PopleAnswer(string regCode)
        {
            // Joins the registration to its evaluation, its stored answers (cus_answ_body), its
            // registration type, the questionnaire, each question, the question class and the
            // subgroup type. All joins are equality conditions inside one parenthesised WHERE
            // group. The class, subgroup and answer place values come back as clsPlace, groupPlace
            // and place. There is no ORDER BY, so row order is not fixed and sorting is left to
            // the caller.
            string sql = @"SELECT jk_cus_register.REGISTER,jk_cus_register.REGISTER_CODE, jk_register_type.eval_type_name,
       jk_per_ill_eval.eval_ill_id, jk_pill_eval_qst_sub_answ.cus_answ_body,
       jk_ill_eval_qst.eval_qst_name, jk_ill_eval_qst.is_default_qst,
       jk_ill_eval_qst.eval_qst_id, jk_ill_eval_qst_sub.qst_subject_id,
       jk_ill_eval_qst_sub.qst_subject_name, 
       jk_ill_eval_qst_sub_cls.subject_cls_name,
       jk_eval_subgrouptype.eval_subgrptyp_name,
       jk_ill_eval_qst_sub_cls.place clsPlace, jk_eval_subgrouptype.place groupPlace,jk_pill_eval_qst_sub_answ.place
  FROM jk_cus_register,
       jk_per_ill_eval,
       jk_pill_eval_qst_sub_answ,
       jk_register_type,
       jk_ill_eval_qst,
       jk_ill_eval_qst_sub,
       jk_ill_eval_qst_sub_cls,
       jk_eval_subgrouptype
 WHERE (    (jk_cus_register.REGISTER = jk_per_ill_eval.REGISTER)
        AND (jk_register_type.eval_type_id = jk_cus_register.eval_type_id)
        AND (jk_ill_eval_qst.eval_qst_id = jk_register_type.eval_qst_id)
        AND (jk_pill_eval_qst_sub_answ.qst_subject_id =
                                            jk_ill_eval_qst_sub.qst_subject_id
            )
        AND (jk_pill_eval_qst_sub_answ.eval_ill_id =
                                                   jk_per_ill_eval.eval_ill_id
            )
        AND (jk_ill_eval_qst_sub_cls.subject_cls_id =
                                            jk_ill_eval_qst_sub.subject_cls_id
            )
        AND (jk_eval_subgrouptype.eval_subgrptyp_id =
                                         jk_ill_eval_qst_sub.eval_subgrptyp_id
            )
       )";
            // The registration-code filter is appended after that group. regCode is trimmed and
            // each single quote doubled, so "A'1 " becomes 'A''1'. A null regCode throws
            // NullReferenceException at Trim.
            sql = sql + " AND JK_CUS_REGISTER.REGISTER_CODE='" + regCode.Trim().Replace("'", "''") + "' ";
            // Each call creates a new QueryBF just to run GetTable.
            DataTable dt = new QueryBF().GetTable(sql);
            return dt;
        }


    }

}
