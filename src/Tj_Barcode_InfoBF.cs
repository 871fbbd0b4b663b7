using System;
using System.Linq;
using Websharp.Data;
using CheckUpBE;
using System.Data;
using Common;


namespace CheckUpBF
{
    /// <summary>
    /// An instance is stateful. Every builder result is the instance's own dtBarcodeInfo, so a
    /// caller that needs two results at once must copy the first (for example with DataTable.Copy)
    /// before the next call, or use separate instances.
    /// </summary>
    public class Tj_Barcode_InfoBF
    {
        /// <summary>
        /// Connection wrapper for the query helpers. Every helper except GetKeyByBarGroup calls
        /// Open before its single query and Close after it, while UpdateRegMemoByRegID goes through
        /// QueryBF instead of this object.
        /// </summary>
        OracleDataAccess oda;
        Common.Tools tools = new Tools();
        /// <summary>
        /// Holds the rows of the most recent view query. Each builder reassigns it to the table a
        /// query helper returns, so the Clear just before that assignment empties the previous
        /// query's table, not the new one.
        /// </summary>
        DataTable dtBarcodeTmp;
        /// <summary>
        /// The single output table shared by every builder method. Its 18 string columns come from
        /// BuildBarcodeInfoTable, and every builder clears it on entry and returns this same object
        /// rather than a new table.
        /// </summary>
        DataTable dtBarcodeInfo;
        /// <summary>
        /// Order matters here: the output table must exist before BuildBarcodeInfoTable adds
        /// columns to it, and those columns must exist before any builder calls NewRow or assigns a
        /// column by name.
        /// </summary>
        public Tj_Barcode_InfoBF()
        {
            oda = new OracleDataAccess();
            dtBarcodeInfo = new DataTable();
            dtBarcodeTmp = new DataTable();
            BuildBarcodeInfoTable();
        }

        #region 两图合一条码
        /// <summary>
        /// 获取客户端的
        /// </summary>
        /// <param name="clientBarcodeInfo"></param>
        /// <returns></returns>
        /// 
        public DataTable GetBarcodeInfoByDataTable(DataTable clientBarcodeInfo)//要检索的barcodetable
        {
            // Reads the barcode column of each client row, queries V_BARCODE_SHOW_Print for it and
            // appends one output row per view row, choosing the displayed id from the view's own
            // key column. Rows for all barcodes collect in one table in input order. An empty
            // client table gives an empty result, and a client table without a column named
            // barcode makes the row indexer throw.
            string barcode = "";
            // Clearing here drops the previous call's rows from the shared table, including rows a
            // caller may still be reading through an earlier returned reference.
            dtBarcodeInfo.Clear();

            for (int i = 0; i < clientBarcodeInfo.Rows.Count; i++)
            {
                // ToString turns a DBNull barcode into an empty string, which is still bound as
                // the query parameter and simply matches whatever rows have that value.
                barcode = clientBarcodeInfo.Rows[i]["barcode"].ToString();
                dtBarcodeTmp.Clear();
                dtBarcodeTmp = GetBarcodeInfoByBarcode(barcode);

                // When the query finds no rows for a barcode, this loop does not run and that
                // barcode adds nothing to the output.
                for (int j = 0; j < dtBarcodeTmp.Rows.Count; j++)
                {

                    // NewRow gives a row with this table's schema but does not attach it. It joins
                    // the table only at Rows.Add, so any column not assigned in between stays
                    // DBNull.
                    DataRow dr = dtBarcodeInfo.NewRow();

                    // The key comes from the view row and is trimmed, so " 2 " and "2" are treated
                    // alike. A DBNull key becomes an empty string and lands in the plain-barcode
                    // branch.
                    string key = dtBarcodeTmp.Rows[j]["key"].ToString().Trim();
                    // Worked cases: key "2" gives REG_BAR_GR_ID = outpatientno with ISBARCODE 2.
                    // Any other key except "1", including an empty one, gives the row's own
                    // barcode with 0. Key "1" goes on to the group checks.
                    if (key != "1")
                    {
                        if (key == "2")
                        {
                            // outpatientno is written in lower case while Oracle reports the
                            // unquoted column in upper case. DataRow lookup by name falls back to
                            // a case-insensitive match, so this spelling still resolves.
                            dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["outpatientno"].ToString();
                            dr["ISBARCODE"] = 2;
                        }
                        else
                        {
                            dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                            dr["ISBARCODE"] = 0;
                        }

                    }

                    else
                    {
                        // With key "1" but a blank or DBNull BAR_GR_ID, the row falls back to its
                        // barcode. The database function is consulted only when a group id is
                        // present.
                        if (dtBarcodeTmp.Rows[j]["BAR_GR_ID"].ToString().Trim().Equals(""))
                        {
                            dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                            dr["ISBARCODE"] = 0;
                        }
                        else
                        {
                            // isShowGrIDByBarcodeGroupID is true when the database function
                            // answers exactly "true" or returns no row. Only then does the row
                            // show its trimmed group registration id with ISBARCODE 1.
                            if (isShowGrIDByBarcodeGroupID(dtBarcodeTmp.Rows[j]["BAR_GR_ID"].ToString().Trim()))
                            {
                                dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["REG_BAR_GR_ID"].ToString().Trim();
                                dr["ISBARCODE"] = 1;
                            }
                            else
                            {
                                dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                                dr["ISBARCODE"] = 0;
                            }
                        }
                    }

                    // These fields are copied the same way whichever branch set REG_BAR_GR_ID.
                    // ToString maps DBNull to an empty string, so none of the columns assigned
                    // here end up DBNull.
                    dr["BARCODE"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                    dr["REG_AGE"] = dtBarcodeTmp.Rows[j]["REG_AGE"].ToString();
                    dr["CARD_CODE"] = dtBarcodeTmp.Rows[j]["CARD_CODE"].ToString();
                    dr["NAME"] = dtBarcodeTmp.Rows[j]["NAME"].ToString();
                    dr["SEX_NAME"] = dtBarcodeTmp.Rows[j]["SEX_NAME"].ToString();
                    dr["IDENTITY_CARD"] = dtBarcodeTmp.Rows[j]["IDENTITY_CARD"].ToString();
                    dr["MARRIAGE_TYPE_NAME"] = dtBarcodeTmp.Rows[j]["MARRIAGE_TYPE_NAME"].ToString();
                    dr["GROUP_NAME"] = dtBarcodeTmp.Rows[j]["GROUP_NAME"].ToString();
                    dr["COM_NAMES"] = dtBarcodeTmp.Rows[j]["COM_NAMES"].ToString();
                    // The query aliases COM_IDS as ITEMS, so COM_ITEMS receives the raw id list
                    // rather than names.
                    dr["COM_ITEMS"] = dtBarcodeTmp.Rows[j]["ITEMS"].ToString();
                    dr["CCODE"] = dtBarcodeTmp.Rows[j]["CCODE"].ToString();
                    dr["FATHER_NAME"] = dtBarcodeTmp.Rows[j]["FATHER_NAME"].ToString();
                    // CLASS_ID and GROUP_TYPE are filled here, but BAR_GR_ID and GROUP_FATHER_NAME
                    // are not, so those two stay DBNull in rows from this method.
                    dr["CLASS_ID"] = dtBarcodeTmp.Rows[j]["CLIENT_CLASS_ID"].ToString().Trim();
                    dr["GROUP_TYPE"] =dtBarcodeTmp.Rows[j]["BAR_GR_TYPE_ID"].ToString().Trim();

                    dtBarcodeInfo.Rows.Add(dr);

                }
            }
            return dtBarcodeInfo;
        }


        /// <summary>
        /// 影象科用－－－非检验项目
        /// </summary>
        /// <param name="clientBarcodeInfo"></param>
        /// <returns></returns>
        /// 
        public DataTable GetNoLisBarcodeInfoByDataTable(DataTable clientBarcodeInfo)//要检索的barcodetable
        {
            // Same per-barcode loop and key-driven choice as the first builder, but rows come from
            // GetNoLisBarcodeInfoByBarcode. That query drops rows whose bar_gr_type_id equals
            // GetBloodTypeID() or is null, so such rows never reach the output.
            string barcode = "";
            dtBarcodeInfo.Clear();

            for (int i = 0; i < clientBarcodeInfo.Rows.Count; i++)
            {
                barcode = clientBarcodeInfo.Rows[i]["barcode"].ToString();
                dtBarcodeTmp.Clear();
                // The helper returns a fresh table that replaces the one just cleared; the two
                // lines cannot swap order without clearing the new result.
                dtBarcodeTmp = GetNoLisBarcodeInfoByBarcode(barcode);

                for (int j = 0; j < dtBarcodeTmp.Rows.Count; j++)
                {

                    DataRow dr = dtBarcodeInfo.NewRow();

                    string key = dtBarcodeTmp.Rows[j]["key"].ToString().Trim();
                    if (key != "1")
                    {
                        if (key == "2")
                        {
                            dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["outpatientno"].ToString();
                            dr["ISBARCODE"] = 2;
                        }
                        else
                        {
                            dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                            dr["ISBARCODE"] = 0;
                        }
                    }

                    else
                    {
                        // Trim followed by Equals("") treats DBNull, empty and whitespace-only
                        // group ids alike, sending all three to the barcode fallback.
                        if (dtBarcodeTmp.Rows[j]["BAR_GR_ID"].ToString().Trim().Equals(""))
                        {
                            dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                            dr["ISBARCODE"] = 0;
                        }
                        else
                        {
                            // ISBARCODE 1 can only come from this call returning true. Every other
                            // key-"1" row shows its barcode with 0.
                            if (isShowGrIDByBarcodeGroupID(dtBarcodeTmp.Rows[j]["BAR_GR_ID"].ToString().Trim()))
                            {
                                    dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["REG_BAR_GR_ID"].ToString().Trim();
                                    dr["ISBARCODE"] = 1;
                            }
                            else
                            {
                                dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                                dr["ISBARCODE"] = 0;
                            }
                        }
                    }
                    

                    dr["BARCODE"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                    dr["REG_AGE"] = dtBarcodeTmp.Rows[j]["REG_AGE"].ToString();
                    dr["CARD_CODE"] = dtBarcodeTmp.Rows[j]["CARD_CODE"].ToString();
                    dr["NAME"] = dtBarcodeTmp.Rows[j]["NAME"].ToString();
                    dr["SEX_NAME"] = dtBarcodeTmp.Rows[j]["SEX_NAME"].ToString();
                    dr["IDENTITY_CARD"] = dtBarcodeTmp.Rows[j]["IDENTITY_CARD"].ToString();
                    dr["MARRIAGE_TYPE_NAME"] = dtBarcodeTmp.Rows[j]["MARRIAGE_TYPE_NAME"].ToString();
                    dr["GROUP_NAME"] = dtBarcodeTmp.Rows[j]["GROUP_NAME"].ToString();
                    dr["COM_NAMES"] = dtBarcodeTmp.Rows[j]["COM_NAMES"].ToString();
                    dr["COM_ITEMS"] = dtBarcodeTmp.Rows[j]["ITEMS"].ToString();
                    dr["CCODE"] = dtBarcodeTmp.Rows[j]["CCODE"].ToString();
                    // The copy list ends at FATHER_NAME, so CLASS_ID stays DBNull here even though
                    // the query selects client_class_id. GROUP_TYPE, BAR_GR_ID and
                    // GROUP_FATHER_NAME stay DBNull as well.
                    dr["FATHER_NAME"] = dtBarcodeTmp.Rows[j]["FATHER_NAME"].ToString();
                    dtBarcodeInfo.Rows.Add(dr);


                }
            }
            return dtBarcodeInfo;
        }
        /// <summary>
        /// 影象科用－－－非检验项目
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        /// 
        public DataTable GetNoLisBarcodeInfoBySingeBarcode(string barcode)//要检索的barcodetable
        {
            // Single-barcode form of GetNoLisBarcodeInfoByDataTable: one query, the same
            // key-driven choice, plus CLASS_ID from client_class_id. Because the shared table is
            // cleared first, the result holds only this barcode's rows.
            dtBarcodeInfo.Clear();
            dtBarcodeTmp.Clear();
            dtBarcodeTmp = GetNoLisBarcodeInfoByBarcode(barcode);
            for (int j = 0; j < dtBarcodeTmp.Rows.Count; j++)
            {

                DataRow dr = dtBarcodeInfo.NewRow();

                // Only rows with key "1" and a non-blank BAR_GR_ID cost an extra database round
                // trip per row; all other rows are decided from the view data alone.
                string key = dtBarcodeTmp.Rows[j]["key"].ToString().Trim();
                if (key != "1")
                {
                    if (key == "2")
                    {
                        dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["outpatientno"].ToString();
                        dr["ISBARCODE"] = 2;
                    }
                    else
                    {
                        dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                        dr["ISBARCODE"] = 0;
                    }
                }

                else
                {
                    if (dtBarcodeTmp.Rows[j]["BAR_GR_ID"].ToString().Trim().Equals(""))
                    {
                        dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                        dr["ISBARCODE"] = 0;
                    }
                    else
                    {
                        if (isShowGrIDByBarcodeGroupID(dtBarcodeTmp.Rows[j]["BAR_GR_ID"].ToString().Trim()))
                        {
                                dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["REG_BAR_GR_ID"].ToString().Trim();
                                dr["ISBARCODE"] = 1;
                        }
                        else
                        {
                            dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                            dr["ISBARCODE"] = 0;
                        }
                    }
                }


                dr["BARCODE"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                dr["REG_AGE"] = dtBarcodeTmp.Rows[j]["REG_AGE"].ToString();
                dr["CARD_CODE"] = dtBarcodeTmp.Rows[j]["CARD_CODE"].ToString();
                dr["NAME"] = dtBarcodeTmp.Rows[j]["NAME"].ToString();
                dr["SEX_NAME"] = dtBarcodeTmp.Rows[j]["SEX_NAME"].ToString();
                dr["IDENTITY_CARD"] = dtBarcodeTmp.Rows[j]["IDENTITY_CARD"].ToString();
                dr["MARRIAGE_TYPE_NAME"] = dtBarcodeTmp.Rows[j]["MARRIAGE_TYPE_NAME"].ToString();
                dr["GROUP_NAME"] = dtBarcodeTmp.Rows[j]["GROUP_NAME"].ToString();
                dr["COM_NAMES"] = dtBarcodeTmp.Rows[j]["COM_NAMES"].ToString();
                dr["COM_ITEMS"] = dtBarcodeTmp.Rows[j]["ITEMS"].ToString();
                dr["CCODE"] = dtBarcodeTmp.Rows[j]["CCODE"].ToString();
                dr["FATHER_NAME"] = dtBarcodeTmp.Rows[j]["FATHER_NAME"].ToString();
                // client_class_id is selected by GetNoLisBarcodeInfoByBarcode, so this read
                // resolves. A GROUP_TYPE copy would need bar_gr_type_id added to that query first,
                // since indexing a column the result lacks throws.
                dr["CLASS_ID"] = dtBarcodeTmp.Rows[j]["CLIENT_CLASS_ID"].ToString().Trim();
                dtBarcodeInfo.Rows.Add(dr);


            }
            return dtBarcodeInfo;
        }

        #endregion

        #region  合并条码功能，获取客户端的
        /// <summary>
        /// 获取客户端的
        /// </summary>
        /// <param name="clientBarcodeInfo"></param>
        /// <returns></returns>
        public DataTable GetBarcodeInfoByDataTable(DataTable clientBarcodeInfo, int code)//要检索的barcodetable
        {
            // Reads rows from v_single_barcode_show through GetBarcodeInfoAllByBarcode. Unlike the
            // key-driven builders, it decides the display id from the row's REG_BAR_GR_ID and from
            // the key stored for its group in cx_bar_group. Only the common fields are copied,
            // leaving CLASS_ID, GROUP_TYPE, BAR_GR_ID and GROUP_FATHER_NAME DBNull.
            string barcode = "";
            dtBarcodeInfo.Clear();

            for (int i = 0; i < clientBarcodeInfo.Rows.Count; i++)
            {
                barcode = clientBarcodeInfo.Rows[i]["barcode"].ToString();
                dtBarcodeTmp.Clear();
                dtBarcodeTmp = GetBarcodeInfoAllByBarcode(barcode);

                for (int j = 0; j < dtBarcodeTmp.Rows.Count; j++)
                {

                    DataRow dr = dtBarcodeInfo.NewRow();

                    // A blank registration group id short-circuits to the barcode with ISBARCODE 0
                    // before BAR_GR_ID is parsed. Rows without a group therefore never reach
                    // Convert.ToInt32.
                    if (dtBarcodeTmp.Rows[j]["REG_BAR_GR_ID"].ToString().Trim() == "")
                    {
                        dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                        dr["ISBARCODE"] = 0;
                    }
                    else
                    {
                        if (dtBarcodeTmp.Rows[j]["BAR_GR_ID"].ToString().Trim().Equals(""))
                        {
                            dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                            dr["ISBARCODE"] = 0;
                        }
                        else
                        {            
                            // BAR_GR_ID must parse as an integer here. A non-numeric value throws
                            // FormatException, ends the whole call and leaves the shared table
                            // holding only the rows built so far.
                            int grID = Convert.ToInt32(dtBarcodeTmp.Rows[j]["BAR_GR_ID"]);
                            // One cx_bar_group query per row. GetKeyByBarGroup returns an empty
                            // string when the group has no row there, and an empty key falls
                            // through to the display check below.
                            string key = GetKeyByBarGroup(grID);
                            // Trace: a group whose cx_bar_group key is "2" yields REG_BAR_GR_ID =
                            // OUTPATIENTNO with ISBARCODE 2 without asking
                            // isShowGrIDByBarcodeGroupID. Any other key, including empty, asks
                            // that function.
                            if ( key== "2")
                            {
                                dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["OUTPATIENTNO"].ToString();
                                dr["ISBARCODE"] = 2;
                            }
                            else
                            {
                                // The trimmed text form of BAR_GR_ID is passed here, while the
                                // parse above used the untrimmed value; both describe the same
                                // group.
                                if (isShowGrIDByBarcodeGroupID(dtBarcodeTmp.Rows[j]["BAR_GR_ID"].ToString().Trim()))
                                {
                                    dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["REG_BAR_GR_ID"].ToString().Trim();
                                    dr["ISBARCODE"] = 1;
                                }
                                else
                                {
                                    dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                                    dr["ISBARCODE"] = 0;
                                }
                            }
                        }
                    }


                    dr["BARCODE"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                    dr["REG_AGE"] = dtBarcodeTmp.Rows[j]["REG_AGE"].ToString();
                    dr["CARD_CODE"] = dtBarcodeTmp.Rows[j]["CARD_CODE"].ToString();
                    dr["NAME"] = dtBarcodeTmp.Rows[j]["NAME"].ToString();
                    dr["SEX_NAME"] = dtBarcodeTmp.Rows[j]["SEX_NAME"].ToString();
                    dr["IDENTITY_CARD"] = dtBarcodeTmp.Rows[j]["IDENTITY_CARD"].ToString();
                    dr["MARRIAGE_TYPE_NAME"] = dtBarcodeTmp.Rows[j]["MARRIAGE_TYPE_NAME"].ToString();
                    dr["GROUP_NAME"] = dtBarcodeTmp.Rows[j]["GROUP_NAME"].ToString();
                    dr["COM_NAMES"] = dtBarcodeTmp.Rows[j]["COM_NAMES"].ToString();
                    dr["COM_ITEMS"] = dtBarcodeTmp.Rows[j]["ITEMS"].ToString();
                    dr["CCODE"] = dtBarcodeTmp.Rows[j]["CCODE"].ToString();
                    dr["FATHER_NAME"] = dtBarcodeTmp.Rows[j]["FATHER_NAME"].ToString();
                    dtBarcodeInfo.Rows.Add(dr);
                }
            }
            return dtBarcodeInfo;
        }
        /// <summary>
        /// 获取客户端的
        /// </summary>
        /// <param name="clientBarcodeInfo"></param>
        /// <returns></returns>
        public DataTable GetAddBarcodeInfoByDataTable(DataTable clientBarcodeInfo)//要检索的barcodetable
        {
            // For each client barcode, keeps only those registration groups whose com_ids list
            // contains at least one com_id from the barcode's add rows (memo '+') in
            // v_tj_person_meal, and emits each such group once. A barcode with no add rows, or
            // whose view rows all lack REG_BAR_GR_ID, contributes nothing. Source rows come from
            // V_BARCODE_SHOW_Print, but the display id is chosen with the cx_bar_group key as in
            // the v_single_barcode_show builders.
            string barcode = "";
            dtBarcodeInfo.Clear();

            for (int i = 0; i < clientBarcodeInfo.Rows.Count; i++)
            {
                barcode = clientBarcodeInfo.Rows[i]["barcode"].ToString();
                dtBarcodeTmp.Clear();
                // The view rows give the candidate groups; the add list fetched inside the loop
                // decides which of them survive.
                dtBarcodeTmp = GetBarcodeInfoByBarcode(barcode);
                // regid records the group ids already emitted for the current barcode, each
                // followed by a dot. It is reset per barcode, so one group id can appear once for
                // each input barcode.
                string regid = "";
                for (int j = 0; j < dtBarcodeTmp.Rows.Count; j++)
                {
                    // The add list depends only on barcode but is fetched inside the row loop,
                    // once per view row. A barcode with three view rows therefore runs this query
                    // three times.
                    DataTable dtAdd = GetBarcodeInfoBytj_person_meal_Add(barcode);
                    for (int k = 0; k < dtAdd.Rows.Count; k++)
                    {
                        // A DBNull group id cannot be matched against com_ids, so such rows are
                        // skipped here, before Convert.ToInt32 would throw on them.
                        if (dtBarcodeTmp.Rows[j]["REG_BAR_GR_ID"] == DBNull.Value)
                            continue;
                        int reg_bar_gr_id = Convert.ToInt32(dtBarcodeTmp.Rows[j]["REG_BAR_GR_ID"]);
                        // One database query per pair of view row and add item. isAdd is true when
                        // that com_id is a whole element of the group's comma-separated com_ids.
                        bool isAdd = isComIDInfoByREG_BAR_GR_ID(reg_bar_gr_id, Convert.ToInt32(dtAdd.Rows[k]["com_id"]));
                        if (isAdd)
                        {

                            // Prefixing a dot makes every stored id dot-delimited on both sides.
                            // With regid "12.345.", checking 45 searches ".45." in ".12.345." and
                            // finds nothing, while checking 345 finds ".345." and skips. A group
                            // matched by several add items is thus emitted once.
                            if (("." + regid).IndexOf("." + reg_bar_gr_id.ToString() + ".", 0) > -1)
                                continue;
                            // The id is recorded before the row is built, so later add items for
                            // the same group hit the check above even within this inner loop.
                            regid += reg_bar_gr_id.ToString() + ".";
                            DataRow dr = dtBarcodeInfo.NewRow();

                            if (dtBarcodeTmp.Rows[j]["REG_BAR_GR_ID"].ToString().Trim() == "")
                            {
                                dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                                dr["ISBARCODE"] = 0;
                            }
                            else
                            {
                                if (dtBarcodeTmp.Rows[j]["BAR_GR_ID"].ToString().Trim().Equals(""))
                                {
                                    dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                                    dr["ISBARCODE"] = 0;
                                }
                                else
                                {
                                    int grID = Convert.ToInt32(dtBarcodeTmp.Rows[j]["BAR_GR_ID"]);
                                    string key = GetKeyByBarGroup(grID);
                                    if ( key == "2")
                                    {
                                        dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["OUTPATIENTNO"].ToString();
                                        dr["ISBARCODE"] = 2;
                                    }
                                    else
                                    {
                                        if (isShowGrIDByBarcodeGroupID(dtBarcodeTmp.Rows[j]["BAR_GR_ID"].ToString().Trim()))
                                        {
                                            dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["REG_BAR_GR_ID"].ToString().Trim();
                                            dr["ISBARCODE"] = 1;
                                        }
                                        else
                                        {
                                            dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                                            dr["ISBARCODE"] = 0;
                                        }
                                    }

                                    
                                }
                            }
                            dr["BARCODE"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                            dr["REG_AGE"] = dtBarcodeTmp.Rows[j]["REG_AGE"].ToString();
                            dr["CARD_CODE"] = dtBarcodeTmp.Rows[j]["CARD_CODE"].ToString();
                            dr["NAME"] = dtBarcodeTmp.Rows[j]["NAME"].ToString();
                            dr["SEX_NAME"] = dtBarcodeTmp.Rows[j]["SEX_NAME"].ToString();
                            dr["IDENTITY_CARD"] = dtBarcodeTmp.Rows[j]["IDENTITY_CARD"].ToString();
                            dr["MARRIAGE_TYPE_NAME"] = dtBarcodeTmp.Rows[j]["MARRIAGE_TYPE_NAME"].ToString();
                            dr["GROUP_NAME"] = dtBarcodeTmp.Rows[j]["GROUP_NAME"].ToString();
                            dr["COM_NAMES"] = dtBarcodeTmp.Rows[j]["COM_NAMES"].ToString();
                            dr["COM_ITEMS"] = dtBarcodeTmp.Rows[j]["ITEMS"].ToString();
                            dr["CCODE"] = dtBarcodeTmp.Rows[j]["CCODE"].ToString();
                            dr["FATHER_NAME"] = dtBarcodeTmp.Rows[j]["FATHER_NAME"].ToString();
                            // GROUP_TYPE comes from bar_gr_type_id, which GetBarcodeInfoByBarcode
                            // selects. CLASS_ID, BAR_GR_ID and GROUP_FATHER_NAME are left DBNull.
                            dr["GROUP_TYPE"] =dtBarcodeTmp.Rows[j]["BAR_GR_TYPE_ID"].ToString().Trim();
                            dtBarcodeInfo.Rows.Add(dr);
                        }
                    }

                }
            }
            return dtBarcodeInfo;
        }
        /// <summary>
        /// 加项自动打印功能
        /// </summary>
        /// <param name="clientBarcodeInfo"></param>
        /// <param name="dtBenCiBarcode"></param>
        /// <returns></returns>
        public DataTable GetBenCiAddBarcodeInfoByDataTable(DataTable clientBarcodeInfo, DataTable dtBenCiBarcode)//要检索的barcodetable
        {
            // Same filtering and dedup as GetAddBarcodeInfoByDataTable, but the add items come
            // from the caller's dtBenCiBarcode instead of the database. That table needs a com_id
            // column convertible to int. An empty dtBenCiBarcode yields an empty result, and the
            // same list is tested against every input barcode.
            string barcode = "";
            dtBarcodeInfo.Clear();

            for (int i = 0; i < clientBarcodeInfo.Rows.Count; i++)
            {
                barcode = clientBarcodeInfo.Rows[i]["barcode"].ToString();
                dtBarcodeTmp.Clear();
                dtBarcodeTmp = GetBarcodeInfoByBarcode(barcode);
                string regid = "";
                for (int j = 0; j < dtBarcodeTmp.Rows.Count; j++)
                {

                    // Every view row is checked against every supplied add item. The regid test
                    // below is what keeps a group from being added twice when several items match
                    // it.
                    for (int k = 0; k < dtBenCiBarcode.Rows.Count; k++)
                    {
                        if (dtBarcodeTmp.Rows[j]["REG_BAR_GR_ID"] == DBNull.Value)
                            continue;
                        int reg_bar_gr_id = Convert.ToInt32(dtBarcodeTmp.Rows[j]["REG_BAR_GR_ID"]);
                        // A DBNull com_id in dtBenCiBarcode makes Convert.ToInt32 throw
                        // InvalidCastException, and a non-numeric string throws FormatException.
                        bool isAdd = isComIDInfoByREG_BAR_GR_ID(reg_bar_gr_id, Convert.ToInt32(dtBenCiBarcode.Rows[k]["com_id"]));
                        if (isAdd)
                        {

                            if (("." + regid).IndexOf("." + reg_bar_gr_id.ToString() + ".", 0) > -1)
                                continue;
                            regid += reg_bar_gr_id.ToString() + ".";
                            DataRow dr = dtBarcodeInfo.NewRow();

                            if (dtBarcodeTmp.Rows[j]["REG_BAR_GR_ID"].ToString().Trim() == "")
                            {
                                dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                                dr["ISBARCODE"] = 0;
                            }
                            else
                            {
                                if (dtBarcodeTmp.Rows[j]["BAR_GR_ID"].ToString().Trim().Equals(""))
                                {
                                    dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                                    dr["ISBARCODE"] = 0;
                                }
                                else
                                {
                                    int grID = Convert.ToInt32(dtBarcodeTmp.Rows[j]["BAR_GR_ID"]);
                                    string key = GetKeyByBarGroup(grID);
                                    if (key == "2")
                                    {
                                        dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["OUTPATIENTNO"].ToString();
                                        dr["ISBARCODE"] = 2;
                                    }
                                    else
                                    {
                                        if (isShowGrIDByBarcodeGroupID(dtBarcodeTmp.Rows[j]["BAR_GR_ID"].ToString().Trim()))
                                        {
                                            dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["REG_BAR_GR_ID"].ToString().Trim();
                                            dr["ISBARCODE"] = 1;
                                        }
                                        else
                                        {
                                            dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                                            dr["ISBARCODE"] = 0;
                                        }
                                    }
                                }
                            }
                            dr["BARCODE"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                            dr["REG_AGE"] = dtBarcodeTmp.Rows[j]["REG_AGE"].ToString();
                            dr["CARD_CODE"] = dtBarcodeTmp.Rows[j]["CARD_CODE"].ToString();
                            dr["NAME"] = dtBarcodeTmp.Rows[j]["NAME"].ToString();
                            dr["SEX_NAME"] = dtBarcodeTmp.Rows[j]["SEX_NAME"].ToString();
                            dr["IDENTITY_CARD"] = dtBarcodeTmp.Rows[j]["IDENTITY_CARD"].ToString();
                            dr["MARRIAGE_TYPE_NAME"] = dtBarcodeTmp.Rows[j]["MARRIAGE_TYPE_NAME"].ToString();
                            dr["GROUP_NAME"] = dtBarcodeTmp.Rows[j]["GROUP_NAME"].ToString();
                            dr["COM_NAMES"] = dtBarcodeTmp.Rows[j]["COM_NAMES"].ToString();
                            dr["COM_ITEMS"] = dtBarcodeTmp.Rows[j]["ITEMS"].ToString();
                            dr["CCODE"] = dtBarcodeTmp.Rows[j]["CCODE"].ToString();
                            dr["FATHER_NAME"] = dtBarcodeTmp.Rows[j]["FATHER_NAME"].ToString();
                            dr["GROUP_TYPE"] =dtBarcodeTmp.Rows[j]["BAR_GR_TYPE_ID"].ToString().Trim();
                            dtBarcodeInfo.Rows.Add(dr);
                        }
                    }

                }
            }
            return dtBarcodeInfo;
        }
        /// <summary>
        /// 获取所有条码对应的所有项目
        /// </summary>
        /// <param name="clientBarcodeInfo"></param>
        /// <returns></returns>
        public DataTable GetBarcodeInfoAllByDataTable(DataTable clientBarcodeInfo)//要检索的barcodetable
        {
            // Builds rows for every barcode from v_single_barcode_show with the group-key
            // decision. Unlike the overload taking an int, it also copies BAR_GR_ID and
            // GROUP_FATHER_NAME. CLASS_ID and GROUP_TYPE stay DBNull because that query selects
            // neither client_class_id nor bar_gr_type_id.
            string barcode = "";
            dtBarcodeInfo.Clear();

            for (int i = 0; i < clientBarcodeInfo.Rows.Count; i++)
            {
                barcode = clientBarcodeInfo.Rows[i]["barcode"].ToString();
                dtBarcodeTmp.Clear();
                // Rows arrive ordered by modify_time, then reg_bar_gr_id descending, then place,
                // and are appended in that order after the previous barcode's rows.
                dtBarcodeTmp = GetBarcodeInfoAllByBarcode(barcode);
                for (int j = 0; j < dtBarcodeTmp.Rows.Count; j++)
                {
                    DataRow dr = dtBarcodeInfo.NewRow();

                    if (dtBarcodeTmp.Rows[j]["REG_BAR_GR_ID"].ToString().Trim() == "")
                    {
                        dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                        dr["ISBARCODE"] = 0;
                    }
                    else
                    {
                        if (dtBarcodeTmp.Rows[j]["BAR_GR_ID"].ToString().Trim().Equals(""))
                        {
                            dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                            dr["ISBARCODE"] = 0;
                        }
                        else
                        {
                            int grID = Convert.ToInt32(dtBarcodeTmp.Rows[j]["BAR_GR_ID"]);
                            string key = GetKeyByBarGroup(grID);
                            if (key == "2")
                            {
                                dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["OUTPATIENTNO"].ToString();
                                dr["ISBARCODE"] = 2;
                            }
                            else
                            {
                                if (isShowGrIDByBarcodeGroupID(dtBarcodeTmp.Rows[j]["BAR_GR_ID"].ToString().Trim()))
                                {
                                    dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["REG_BAR_GR_ID"].ToString().Trim();
                                    dr["ISBARCODE"] = 1;
                                }
                                else
                                {
                                    dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                                    dr["ISBARCODE"] = 0;
                                }
                            }
                        }

                        



                    }


                    dr["BARCODE"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                    dr["REG_AGE"] = dtBarcodeTmp.Rows[j]["REG_AGE"].ToString();
                    dr["CARD_CODE"] = dtBarcodeTmp.Rows[j]["CARD_CODE"].ToString();
                    dr["NAME"] = dtBarcodeTmp.Rows[j]["NAME"].ToString();
                    dr["SEX_NAME"] = dtBarcodeTmp.Rows[j]["SEX_NAME"].ToString();
                    dr["IDENTITY_CARD"] = dtBarcodeTmp.Rows[j]["IDENTITY_CARD"].ToString();
                    dr["MARRIAGE_TYPE_NAME"] = dtBarcodeTmp.Rows[j]["MARRIAGE_TYPE_NAME"].ToString();
                    dr["GROUP_NAME"] = dtBarcodeTmp.Rows[j]["GROUP_NAME"].ToString();
                    dr["COM_NAMES"] = dtBarcodeTmp.Rows[j]["COM_NAMES"].ToString();
                    // BAR_GR_ID is copied as is, so a row that fell back to its barcode, for
                    // example because REG_BAR_GR_ID was blank, still shows its group id when the
                    // view has one.
                    dr["BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BAR_GR_ID"].ToString();
                    dr["GROUP_FATHER_NAME"] = dtBarcodeTmp.Rows[j]["GROUP_FATHER_NAME"].ToString();
                    dr["COM_ITEMS"] = dtBarcodeTmp.Rows[j]["ITEMS"].ToString();
                    dr["CCODE"] = dtBarcodeTmp.Rows[j]["CCODE"].ToString();
                    dr["FATHER_NAME"] = dtBarcodeTmp.Rows[j]["FATHER_NAME"].ToString();
                    dtBarcodeInfo.Rows.Add(dr);


                }
            }
            return dtBarcodeInfo;
        }
        #endregion

        #region  合并条码功能，获取服务器

        /// <summary>
        /// 用在single print 界面来获取服务器的此条码和合并条码组的所有条码
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable GetBarcodeInfoByDataTable(string barcode)//要检索的barcodetable
        {
            // For one barcode, emits each V_BARCODE_SHOW_Print row as many times as its can_del
            // value says. It uses the group-key decision and fills every output column, including
            // CLASS_ID and GROUP_TYPE.
            dtBarcodeInfo.Clear();

            dtBarcodeTmp.Clear();
            dtBarcodeTmp = GetBarcodeInfoByBarcode(barcode);

            for (int j = 0; j < dtBarcodeTmp.Rows.Count; j++)
            {
                // Trace: can_del 3 adds three identical rows, while 0 or a negative value adds
                // none. DBNull makes Convert.ToInt32 throw InvalidCastException, and a non-numeric
                // string throws FormatException.
                int d = Convert.ToInt32(dtBarcodeTmp.Rows[j]["can_del"]);
                for (int k = 0; k < d; k++)
                {
                    // The display decision is recomputed inside the repeat loop. A grouped row
                    // with can_del 3 therefore runs the key and display queries three times and
                    // gets the same answer each time.
                    DataRow dr = dtBarcodeInfo.NewRow();

                    if (dtBarcodeTmp.Rows[j]["REG_BAR_GR_ID"].ToString().Trim() == "")
                    {
                        dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                        dr["ISBARCODE"] = 0;
                    }
                    else
                    {
                        if (dtBarcodeTmp.Rows[j]["BAR_GR_ID"].ToString().Trim().Equals(""))
                        {
                            dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                            dr["ISBARCODE"] = 0;
                        }
                        else
                        {
                            int grID = Convert.ToInt32(dtBarcodeTmp.Rows[j]["BAR_GR_ID"]);
                            string key = GetKeyByBarGroup(grID);
                            if ( key== "2")
                            {
                                dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["OUTPATIENTNO"].ToString();
                                dr["ISBARCODE"] = 2;
                            }
                            else
                            {
                                if (isShowGrIDByBarcodeGroupID(dtBarcodeTmp.Rows[j]["BAR_GR_ID"].ToString().Trim()))
                                {
                                    dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["REG_BAR_GR_ID"].ToString().Trim();
                                    dr["ISBARCODE"] = 1;
                                }
                                else
                                {
                                    dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                                    dr["ISBARCODE"] = 0;
                                }
                            }
                        }
                    }


                    dr["BARCODE"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                    dr["REG_AGE"] = dtBarcodeTmp.Rows[j]["REG_AGE"].ToString();
                    dr["CARD_CODE"] = dtBarcodeTmp.Rows[j]["CARD_CODE"].ToString();
                    dr["NAME"] = dtBarcodeTmp.Rows[j]["NAME"].ToString();
                    dr["SEX_NAME"] = dtBarcodeTmp.Rows[j]["SEX_NAME"].ToString();
                    dr["IDENTITY_CARD"] = dtBarcodeTmp.Rows[j]["IDENTITY_CARD"].ToString();
                    dr["MARRIAGE_TYPE_NAME"] = dtBarcodeTmp.Rows[j]["MARRIAGE_TYPE_NAME"].ToString();
                    dr["GROUP_NAME"] = dtBarcodeTmp.Rows[j]["GROUP_NAME"].ToString();
                    dr["COM_NAMES"] = dtBarcodeTmp.Rows[j]["COM_NAMES"].ToString();
                    dr["BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BAR_GR_ID"].ToString();
                    dr["GROUP_FATHER_NAME"] = dtBarcodeTmp.Rows[j]["GROUP_FATHER_NAME"].ToString();
                    dr["COM_ITEMS"] = dtBarcodeTmp.Rows[j]["ITEMS"].ToString();
                    dr["CCODE"] = dtBarcodeTmp.Rows[j]["CCODE"].ToString();
                    dr["FATHER_NAME"] = dtBarcodeTmp.Rows[j]["FATHER_NAME"].ToString();
                    // CLASS_ID and GROUP_TYPE resolve because GetBarcodeInfoByBarcode selects
                    // client_class_id and bar_gr_type_id. That query is the only one here
                    // selecting can_del, which this method also needs.
                    dr["CLASS_ID"] = dtBarcodeTmp.Rows[j]["CLIENT_CLASS_ID"].ToString().Trim();
                    dr["GROUP_TYPE"] =dtBarcodeTmp.Rows[j]["BAR_GR_TYPE_ID"].ToString().Trim();
                    dtBarcodeInfo.Rows.Add(dr);
                }


            }
            return dtBarcodeInfo;
        }
        /// <summary>
        /// 检验系统打印用的
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable GetLisBarcodeInfoByDataTable(string barcode,string getInStr)//要检索的barcodetable
        {
            // Queries one barcode with GetLisBarcodeInfoByBarcode, which adds a kind_id filter and
            // the caller's getInStr text to the WHERE clause, then maps each row once with the
            // group-key decision. CLASS_ID and GROUP_TYPE stay DBNull, since that query selects
            // neither source column.
            dtBarcodeInfo.Clear();

            dtBarcodeTmp.Clear();
            // getInStr is appended as SQL text between the kind_id condition and order by. It must
            // be empty or begin with a connector such as and, or the statement does not parse.
            dtBarcodeTmp = GetLisBarcodeInfoByBarcode(barcode,getInStr);

            for (int j = 0; j < dtBarcodeTmp.Rows.Count; j++)
            {

                DataRow dr = dtBarcodeInfo.NewRow();

                if (dtBarcodeTmp.Rows[j]["REG_BAR_GR_ID"].ToString().Trim() == "")
                {
                    dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                    dr["ISBARCODE"] = 0;
                }
                else
                {
                    if (dtBarcodeTmp.Rows[j]["BAR_GR_ID"].ToString().Trim().Equals(""))
                    {
                        dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                        dr["ISBARCODE"] = 0;
                    }
                    else
                    {
                        // That query has no key column, so the group key is always read from
                        // cx_bar_group through GetKeyByBarGroup here.
                        int grID = Convert.ToInt32(dtBarcodeTmp.Rows[j]["BAR_GR_ID"]);
                        string key = GetKeyByBarGroup(grID);
                        if (key == "2")
                        {
                            dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["OUTPATIENTNO"].ToString();
                            dr["ISBARCODE"] = 2;
                        }
                        else
                        {
                            if (isShowGrIDByBarcodeGroupID(dtBarcodeTmp.Rows[j]["BAR_GR_ID"].ToString().Trim()))
                            {
                                dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["REG_BAR_GR_ID"].ToString().Trim();
                                dr["ISBARCODE"] = 1;
                            }
                            else
                            {
                                dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                                dr["ISBARCODE"] = 0;
                            }
                        }
                    }
                }


                dr["BARCODE"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                dr["REG_AGE"] = dtBarcodeTmp.Rows[j]["REG_AGE"].ToString();
                dr["CARD_CODE"] = dtBarcodeTmp.Rows[j]["CARD_CODE"].ToString();
                dr["NAME"] = dtBarcodeTmp.Rows[j]["NAME"].ToString();
                dr["SEX_NAME"] = dtBarcodeTmp.Rows[j]["SEX_NAME"].ToString();
                dr["IDENTITY_CARD"] = dtBarcodeTmp.Rows[j]["IDENTITY_CARD"].ToString();
                dr["MARRIAGE_TYPE_NAME"] = dtBarcodeTmp.Rows[j]["MARRIAGE_TYPE_NAME"].ToString();
                dr["GROUP_NAME"] = dtBarcodeTmp.Rows[j]["GROUP_NAME"].ToString();
                dr["COM_NAMES"] = dtBarcodeTmp.Rows[j]["COM_NAMES"].ToString();
                dr["BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BAR_GR_ID"].ToString();
                dr["GROUP_FATHER_NAME"] = dtBarcodeTmp.Rows[j]["GROUP_FATHER_NAME"].ToString();
                dr["COM_ITEMS"] = dtBarcodeTmp.Rows[j]["ITEMS"].ToString();
                dr["CCODE"] = dtBarcodeTmp.Rows[j]["CCODE"].ToString();
                dr["FATHER_NAME"] = dtBarcodeTmp.Rows[j]["FATHER_NAME"].ToString();
                dtBarcodeInfo.Rows.Add(dr);


            }
            return dtBarcodeInfo;
        }
        /// <summary>
        /// 用在single print 界面来获取服务器的此条码和合并条码组的所有条码
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable GetNOLisBarcodeInfoByDataTable(string barcode)//要检索的barcodetable
        {
            // Single-barcode form over GetNoLisBarcodeInfoByBarcode, like
            // GetNoLisBarcodeInfoBySingeBarcode. It instead decides the display id from
            // REG_BAR_GR_ID and the cx_bar_group key, and also copies BAR_GR_ID and
            // GROUP_FATHER_NAME. Its name differs from GetNoLisBarcodeInfoByDataTable only in
            // letter case, which C# treats as a separate method.
            dtBarcodeInfo.Clear();

            dtBarcodeTmp.Clear();
            // Rows whose bar_gr_type_id equals GetBloodTypeID(), or is null, are already dropped
            // by the query and never reach the loop.
            dtBarcodeTmp = GetNoLisBarcodeInfoByBarcode(barcode);

            for (int j = 0; j < dtBarcodeTmp.Rows.Count; j++)
            {

                DataRow dr = dtBarcodeInfo.NewRow();

                if (dtBarcodeTmp.Rows[j]["REG_BAR_GR_ID"].ToString().Trim() == "")
                {
                    dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                    dr["ISBARCODE"] = 0;
                }
                else
                {
                    if (dtBarcodeTmp.Rows[j]["BAR_GR_ID"].ToString().Trim().Equals(""))
                    {
                        dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                        dr["ISBARCODE"] = 0;
                    }
                    else
                    {
                        int grID = Convert.ToInt32(dtBarcodeTmp.Rows[j]["BAR_GR_ID"]);
                        string key = GetKeyByBarGroup(grID);
                        if (key == "2")
                        {
                            dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["OUTPATIENTNO"].ToString();
                            dr["ISBARCODE"] = 2;
                        }
                        else
                        {
                            if (isShowGrIDByBarcodeGroupID(dtBarcodeTmp.Rows[j]["BAR_GR_ID"].ToString().Trim()))
                            {
                                dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["REG_BAR_GR_ID"].ToString().Trim();
                                dr["ISBARCODE"] = 1;
                            }
                            else
                            {
                                dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                                dr["ISBARCODE"] = 0;
                            }
                        }
                    }
                }


                dr["BARCODE"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                dr["REG_AGE"] = dtBarcodeTmp.Rows[j]["REG_AGE"].ToString();
                dr["CARD_CODE"] = dtBarcodeTmp.Rows[j]["CARD_CODE"].ToString();
                dr["NAME"] = dtBarcodeTmp.Rows[j]["NAME"].ToString();
                dr["SEX_NAME"] = dtBarcodeTmp.Rows[j]["SEX_NAME"].ToString();
                dr["IDENTITY_CARD"] = dtBarcodeTmp.Rows[j]["IDENTITY_CARD"].ToString();
                dr["MARRIAGE_TYPE_NAME"] = dtBarcodeTmp.Rows[j]["MARRIAGE_TYPE_NAME"].ToString();
                dr["GROUP_NAME"] = dtBarcodeTmp.Rows[j]["GROUP_NAME"].ToString();
                dr["COM_NAMES"] = dtBarcodeTmp.Rows[j]["COM_NAMES"].ToString();
                dr["BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BAR_GR_ID"].ToString();
                dr["GROUP_FATHER_NAME"] = dtBarcodeTmp.Rows[j]["GROUP_FATHER_NAME"].ToString();
                dr["COM_ITEMS"] = dtBarcodeTmp.Rows[j]["ITEMS"].ToString();
                dr["CCODE"] = dtBarcodeTmp.Rows[j]["CCODE"].ToString();
                dr["FATHER_NAME"] = dtBarcodeTmp.Rows[j]["FATHER_NAME"].ToString();
                // GROUP_TYPE stays DBNull here because GetNoLisBarcodeInfoByBarcode does not
                // select bar_gr_type_id.
                dr["CLASS_ID"] = dtBarcodeTmp.Rows[j]["CLIENT_CLASS_ID"].ToString().Trim();
                dtBarcodeInfo.Rows.Add(dr);


            }
            return dtBarcodeInfo;
        }
        /// <summary>
        /// 获取所有条码对应的所有项目
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable GetBarcodeInfoAllByDataTable(string barcode)//要检索的barcodetable
        {

            // Single-barcode counterpart of the DataTable overload over v_single_barcode_show. It
            // copies BAR_GR_ID but not GROUP_FATHER_NAME, which stays DBNull along with CLASS_ID
            // and GROUP_TYPE.
            dtBarcodeInfo.Clear();

            dtBarcodeTmp.Clear();
            // The row order is the helper's: modify_time, then reg_bar_gr_id descending, then
            // place. Callers that print in table order depend on it.
            dtBarcodeTmp = GetBarcodeInfoAllByBarcode(barcode);

            for (int j = 0; j < dtBarcodeTmp.Rows.Count; j++)
            {

                DataRow dr = dtBarcodeInfo.NewRow();

                if (dtBarcodeTmp.Rows[j]["REG_BAR_GR_ID"].ToString().Trim() == "")
                {
                    dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                    dr["ISBARCODE"] = 0;
                }
                else
                {
                    if (dtBarcodeTmp.Rows[j]["BAR_GR_ID"].ToString().Trim().Equals(""))
                    {
                        dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                        dr["ISBARCODE"] = 0;
                    }
                    else
                    {
                        int grID = Convert.ToInt32(dtBarcodeTmp.Rows[j]["BAR_GR_ID"]);
                        string key = GetKeyByBarGroup(grID);
                        if (key == "2")
                        {
                            dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["OUTPATIENTNO"].ToString();
                            dr["ISBARCODE"] = 2;
                        }
                        else
                        {
                            if (isShowGrIDByBarcodeGroupID(dtBarcodeTmp.Rows[j]["BAR_GR_ID"].ToString().Trim()))
                            {
                                dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["REG_BAR_GR_ID"].ToString().Trim();
                                dr["ISBARCODE"] = 1;
                            }
                            else
                            {
                                dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                                dr["ISBARCODE"] = 0;
                            }
                        }
                    }
                }


                dr["BARCODE"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                dr["REG_AGE"] = dtBarcodeTmp.Rows[j]["REG_AGE"].ToString();
                dr["CARD_CODE"] = dtBarcodeTmp.Rows[j]["CARD_CODE"].ToString();
                dr["NAME"] = dtBarcodeTmp.Rows[j]["NAME"].ToString();
                dr["SEX_NAME"] = dtBarcodeTmp.Rows[j]["SEX_NAME"].ToString();
                dr["IDENTITY_CARD"] = dtBarcodeTmp.Rows[j]["IDENTITY_CARD"].ToString();
                dr["MARRIAGE_TYPE_NAME"] = dtBarcodeTmp.Rows[j]["MARRIAGE_TYPE_NAME"].ToString();
                dr["GROUP_NAME"] = dtBarcodeTmp.Rows[j]["GROUP_NAME"].ToString();
                dr["COM_NAMES"] = dtBarcodeTmp.Rows[j]["COM_NAMES"].ToString();
                dr["BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BAR_GR_ID"].ToString();
                dr["COM_ITEMS"] = dtBarcodeTmp.Rows[j]["ITEMS"].ToString();
                dr["CCODE"] = dtBarcodeTmp.Rows[j]["CCODE"].ToString();
                dr["FATHER_NAME"] = dtBarcodeTmp.Rows[j]["FATHER_NAME"].ToString();
                dtBarcodeInfo.Rows.Add(dr);


            }
            return dtBarcodeInfo;
        }
        /// <summary>
        /// 获取条码对应的加项项目
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable GetBarcodeInfoAllAddByDataTable(string barcode)//要检索的barcodetable
        {

            // Maps the rows of V_SINGLE_BARCODE_MEALCOMS_ADD for one barcode with the group-key
            // decision. That query returns an empty literal for ITEMS and father_name, so
            // COM_ITEMS and FATHER_NAME are empty strings in every row. With no order by, row
            // order is whatever the database returns.
            dtBarcodeInfo.Clear();

            dtBarcodeTmp.Clear();
            // GetBarcodeInfoAddByBarcode uses the same column names as GetBarcodeInfoAllByBarcode,
            // which is why the mapping below matches the other v_single_barcode_show builders line
            // for line.
            dtBarcodeTmp = GetBarcodeInfoAddByBarcode(barcode);

            for (int j = 0; j < dtBarcodeTmp.Rows.Count; j++)
            {

                DataRow dr = dtBarcodeInfo.NewRow();

                if (dtBarcodeTmp.Rows[j]["REG_BAR_GR_ID"].ToString().Trim() == "")
                {
                    dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                    dr["ISBARCODE"] = 0;
                }
                else
                {
                    if (dtBarcodeTmp.Rows[j]["BAR_GR_ID"].ToString().Trim().Equals(""))
                    {
                        dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                        dr["ISBARCODE"] = 0;
                    }
                    else
                    {
                        int grID = Convert.ToInt32(dtBarcodeTmp.Rows[j]["BAR_GR_ID"]);
                        string key = GetKeyByBarGroup(grID);
                        if (key == "2")
                        {
                            dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["OUTPATIENTNO"].ToString();
                            dr["ISBARCODE"] = 2;
                        }
                        else
                        {
                            if (isShowGrIDByBarcodeGroupID(dtBarcodeTmp.Rows[j]["BAR_GR_ID"].ToString().Trim()))
                            {
                                dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["REG_BAR_GR_ID"].ToString().Trim();
                                dr["ISBARCODE"] = 1;
                            }
                            else
                            {
                                dr["REG_BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                                dr["ISBARCODE"] = 0;
                            }
                        }
                    }
                }


                dr["BARCODE"] = dtBarcodeTmp.Rows[j]["BARCODE"].ToString();
                dr["REG_AGE"] = dtBarcodeTmp.Rows[j]["REG_AGE"].ToString();
                dr["CARD_CODE"] = dtBarcodeTmp.Rows[j]["CARD_CODE"].ToString();
                dr["NAME"] = dtBarcodeTmp.Rows[j]["NAME"].ToString();
                dr["SEX_NAME"] = dtBarcodeTmp.Rows[j]["SEX_NAME"].ToString();
                dr["IDENTITY_CARD"] = dtBarcodeTmp.Rows[j]["IDENTITY_CARD"].ToString();
                dr["MARRIAGE_TYPE_NAME"] = dtBarcodeTmp.Rows[j]["MARRIAGE_TYPE_NAME"].ToString();
                dr["GROUP_NAME"] = dtBarcodeTmp.Rows[j]["GROUP_NAME"].ToString();
                dr["COM_NAMES"] = dtBarcodeTmp.Rows[j]["COM_NAMES"].ToString();
                dr["BAR_GR_ID"] = dtBarcodeTmp.Rows[j]["BAR_GR_ID"].ToString();
                dr["COM_ITEMS"] = dtBarcodeTmp.Rows[j]["ITEMS"].ToString();
                dr["CCODE"] = dtBarcodeTmp.Rows[j]["CCODE"].ToString();
                dr["FATHER_NAME"] = dtBarcodeTmp.Rows[j]["FATHER_NAME"].ToString();
        

                dtBarcodeInfo.Rows.Add(dr);


            }
            return dtBarcodeInfo;
        }
        #endregion

        /// <summary>
        /// Asks the database function is_Cx_RegBar_ID about one group id, bound as a string
        /// parameter. Among returned values, only an exact, case-sensitive "true" in the first
        /// column counts as true, so "TRUE", "1" or DBNull give false. An empty result set gives
        /// true.
        /// </summary>
        private bool isShowGrIDByBarcodeGroupID(string barcodeGroupID)
        {
            string sql = "select  is_Cx_RegBar_ID(:bar_gr_id) from dual";
            QueryParameterCollection para = new QueryParameterCollection();
            para.Add("bar_gr_id", barcodeGroupID, DbType.String);
            DataSet ds = new DataSet();
            // Open and Close bracket the single query. An exception from ExecuteDataset propagates
            // to the caller without reaching Close.
            oda.Open();
            if (para.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, para);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();

            if (ds.Tables[0].Rows.Count > 0)
            {
                // The first column of the first row is read through ToString, so a DBNull answer
                // becomes an empty string and takes the false branch.
                if (ds.Tables[0].Rows[0][0].ToString() == "true")//"显示此条码"
                {
                    return true;
                }
                else//不显示此条码
                {
                    return false;
                }
            }
            else
            {
                // No row at all is treated as show, so a group the function cannot answer for
                // displays its registration id.
                return true;
            }
 
        }

        /// <summary>
        /// Looks up the key of an integer group id in cx_bar_group. It returns the first row's
        /// value trimmed, or an empty string when no row matches or the value is DBNull. It calls
        /// the ExecuteDataset overload taking only SQL text, without Open or Close around it.
        /// </summary>
        private string GetKeyByBarGroup(int bar_gr_id)
        {
            string key = string.Empty;
            // bar_gr_id is an int, so string.Format writes it as plain digits; for example 15
            // gives where BAR_GR_ID =15.
            string sql1 = string.Format(" select key from cx_bar_group  where BAR_GR_ID ={0} ",bar_gr_id);
            DataTable dt = oda.ExecuteDataset(sql1).Tables[0];
            if (dt.Rows.Count != 0)
            {
                // Only the first row is read; further rows with the same BAR_GR_ID would not
                // affect the key.
                key = dt.Rows[0][0].ToString().Trim();
            }
            return key;
        }
        #region 条码数据查询
        /// <summary>
        /// v_barcode_show_print是体检条码打印中显示的内容
        /// order by place"是按输入项目顺序显示的
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        private DataTable GetBarcodeInfoByBarcode(string barcode)
        {
            // Returns the V_BARCODE_SHOW_Print rows for one barcode, including the key, can_del,
            // client_class_id, bar_gr_type_id and outpatientno columns the builders read by name.
            // Removing any of them from the select makes those builders throw when they index it.
            string sql = "select  REG_BAR_GR_ID,BARCODE , REG_AGE , CARD_CODE ,  NAME , SEX_NAME , IDENTITY_CARD , ADDRESS , MARRIAGE_TYPE_NAME , GROUP_NAME ,GROUP_FATHER_NAME,COM_NAMES,COM_IDS,COM_IDS as ITEMS,BAR_GR_ID,key,ccode,father_name,can_del,client_class_id,bar_gr_type_id,outpatientno" +
                " from V_BARCODE_SHOW_Print " +
                " where BARCODE = :barcode order by place"; ;

            QueryParameterCollection para = new QueryParameterCollection();
            // The barcode is bound as the :barcode parameter rather than written into the
            // statement text.
            para.Add("barcode", barcode, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (para.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, para);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();

            // The DataSet's first table is returned directly. It is a separate table from
            // dtBarcodeInfo, and the caller stores it in dtBarcodeTmp.
            return ds.Tables[0];
        }
        /// <summary>
        /// Same view and barcode parameter as GetBarcodeInfoByBarcode, further limited to rows
        /// whose kind_id equals Get_SysType_Item_Knd_ID() and to any condition in inStr. Its select
        /// list has no key, can_del, client_class_id or bar_gr_type_id, so only builders that skip
        /// those names can use it.
        /// </summary>
        private DataTable GetLisBarcodeInfoByBarcode(string barcode,string inStr)
        {
            string sql = "select  REG_BAR_GR_ID,BARCODE , REG_AGE , CARD_CODE ,  NAME , SEX_NAME , IDENTITY_CARD , ADDRESS , MARRIAGE_TYPE_NAME , GROUP_NAME ,GROUP_FATHER_NAME,COM_NAMES,COM_IDS,COM_IDS as ITEMS,BAR_GR_ID,key,ccode,father_name,OUTPATIENTNO" +
                " from V_BARCODE_SHOW_Print " +
                " where BARCODE = :barcode  and kind_id = Get_SysType_Item_Knd_ID() "+inStr + " order by place"; ;

            QueryParameterCollection para = new QueryParameterCollection();
            para.Add("barcode", barcode, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (para.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, para);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();

            return ds.Tables[0];
        }
        /// <summary>
        /// Selects from V_BARCODE_SHOW_Print for one barcode, dropping rows whose bar_gr_type_id
        /// equals GetBloodTypeID(). Under SQL comparison rules, a null bar_gr_type_id is dropped
        /// too. It keeps key and client_class_id but selects neither can_del nor bar_gr_type_id.
        /// </summary>
        private DataTable GetNoLisBarcodeInfoByBarcode(string barcode)
        {
            string sql = "select  REG_BAR_GR_ID,BARCODE , REG_AGE , CARD_CODE ,  NAME , SEX_NAME , IDENTITY_CARD , ADDRESS , MARRIAGE_TYPE_NAME , GROUP_NAME ,GROUP_FATHER_NAME,COM_NAMES,COM_IDS,COM_IDS as ITEMS,BAR_GR_ID,key,ccode,father_name,client_class_id,outpatientno" +
                " from V_BARCODE_SHOW_Print " +
                " where BARCODE = :barcode  and bar_gr_type_id <> GetBloodTypeID() order by place"; ;

            QueryParameterCollection para = new QueryParameterCollection();
            para.Add("barcode", barcode, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (para.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, para);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();

            return ds.Tables[0];
        }
        /// <summary>
        /// 获得体检加项的com_id
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        private DataTable GetBarcodeInfoBytj_person_meal_Add(string barcode)
        {
            // Returns only the com_id column of v_tj_person_meal rows for the barcode whose memo
            // is exactly '+', ordered by modify_time. Callers convert each com_id with
            // Convert.ToInt32, so a null com_id would throw there.
            string sql = "select com_id from v_tj_person_meal t where  memo ='+' and BARCODE = :barcode order by modify_time";
             

            QueryParameterCollection para = new QueryParameterCollection();
            para.Add("barcode", barcode, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (para.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, para);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close(); 
            return ds.Tables[0];
        }
        /// <summary>
        /// 判断通过REG_BAR_GR_ID是否能查到com_id
        /// </summary>
        /// <param name="REG_BAR_GR_ID"></param>
        /// <returns></returns>
        private Boolean isComIDInfoByREG_BAR_GR_ID(int REG_BAR_GR_ID,int com_id)
        {
            // Tests whether com_id is one element of the comma-separated com_ids of one
            // cx_reg_bar_group row. Wrapping both sides in commas makes the match whole-element:
            // with com_ids "12,34", com_id 34 finds ",34," in ",12,34,", but com_id 4 does not
            // find ",4,". Both ints go into the SQL text and the parameter collection stays empty.
            string sql = " select reg_bar_gr_id from cx_reg_bar_group t where reg_bar_gr_id= "
                    + REG_BAR_GR_ID + " and instr(','||com_ids||',',',"
                    + com_id + ",')>0";

            QueryParameterCollection para = new QueryParameterCollection();
            DataSet ds = new DataSet();
            oda.Open();
            if (para.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, para);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();
            // Any returned row means a match; how many rows come back does not change the answer.
            if (ds.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            else {
                return false;
            }
        }
        /// <summary>
        /// Reads v_single_barcode_show for one barcode, ordered by modify_time, then reg_bar_gr_id
        /// descending, then place. ITEMS is selected directly and there is no key column, so
        /// builders over this query get the key from GetKeyByBarGroup.
        /// </summary>
        private DataTable GetBarcodeInfoAllByBarcode(string barcode)
        {
            string sql = "select  REG_BAR_GR_ID,BARCODE , REG_AGE , CARD_CODE ,  NAME , SEX_NAME , IDENTITY_CARD , ADDRESS , MARRIAGE_TYPE_NAME , GROUP_NAME ,GROUP_FATHER_NAME,COM_NAMES,ITEMS,BAR_GR_ID,ccode,father_name,OUTPATIENTNO" +
                " from v_single_barcode_show " +
                " WHERE  BARCODE = :barcode order by modify_time, reg_bar_gr_id desc,place asc";

            QueryParameterCollection para = new QueryParameterCollection();
            para.Add("barcode", barcode, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (para.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, para);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 加项的数据
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        private DataTable GetBarcodeInfoAddByBarcode(string barcode)
        {
            // Reads V_SINGLE_BARCODE_MEALCOMS_ADD for one barcode under the same column names as
            // GetBarcodeInfoAllByBarcode, with empty literals standing in for ITEMS and
            // father_name. No order by is given.
            string sql = "select  REG_BAR_GR_ID,BARCODE , REG_AGE , CARD_CODE ,  NAME , SEX_NAME , IDENTITY_CARD , ADDRESS , MARRIAGE_TYPE_NAME , GROUP_NAME ,GROUP_FATHER_NAME,COM_NAMES"+
                        ",'' as ITEMS,BAR_GR_ID,ccode,'' as father_name,OUTPATIENTNO" +
            " from V_SINGLE_BARCODE_MEALCOMS_ADD " +
            " where BARCODE = :barcode";
 

            QueryParameterCollection para = new QueryParameterCollection();
            para.Add("barcode", barcode, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (para.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, para);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();
            return ds.Tables[0];
        }
        #endregion
        /// <summary>
        /// 构造条码表结构
        /// </summary>
        /// <returns></returns>
        private void BuildBarcodeInfoTable()
        {
            // Defines the 18 string columns of dtBarcodeInfo. It must run once per table, since
            // adding a name already present throws DuplicateNameException; the constructor is its
            // only caller.
            dtBarcodeInfo.Columns.Add("REG_BAR_GR_ID", typeof(string));
            dtBarcodeInfo.Columns.Add("BARCODE", typeof(string));
            dtBarcodeInfo.Columns.Add("REG_AGE", typeof(string));
            dtBarcodeInfo.Columns.Add("CARD_CODE", typeof(string));
            dtBarcodeInfo.Columns.Add("NAME", typeof(string));
            dtBarcodeInfo.Columns.Add("SEX_NAME", typeof(string));
            dtBarcodeInfo.Columns.Add("IDENTITY_CARD", typeof(string));
            dtBarcodeInfo.Columns.Add("MARRIAGE_TYPE_NAME", typeof(string));
            dtBarcodeInfo.Columns.Add("GROUP_NAME", typeof(string));
            dtBarcodeInfo.Columns.Add("COM_NAMES", typeof(string));
            // Builders assign integers 0, 1 or 2 to this string-typed column, so readers should
            // compare its text rather than expect an int.
            dtBarcodeInfo.Columns.Add("ISBARCODE", typeof(string));
            dtBarcodeInfo.Columns.Add("BAR_GR_ID", typeof(string));
            dtBarcodeInfo.Columns.Add("GROUP_FATHER_NAME", typeof(string));
            dtBarcodeInfo.Columns.Add("COM_ITEMS", typeof(string));
            dtBarcodeInfo.Columns.Add("CCODE", typeof(string));
            dtBarcodeInfo.Columns.Add("FATHER_NAME", typeof(string));
            // CLASS_ID is filled only by builders that copy client_class_id, and GROUP_TYPE only
            // by those that copy bar_gr_type_id. In rows from the other builders these columns
            // stay DBNull.
            dtBarcodeInfo.Columns.Add("CLASS_ID", typeof(string));
            dtBarcodeInfo.Columns.Add("GROUP_TYPE", typeof(string));
        }
        /// <summary>
        /// 根据预约登记ID获取登记信息，并返回
        /// </summary>
        /// <param name="reg_id"></param>
        public DataTable GetTj_BarcodeByReg_id(int reg_id)
        {
            // Reads the tj_regist row for one reg_id, bound as an Int32 parameter, and returns the
            // query's own table. It does not touch dtBarcodeInfo, so it does not clear a builder's
            // earlier result, and no match gives an empty table.
            string sql = "select  REG_ID , CID , BARCODE , CHECK_STATE_ID , PRINT_STATE_ID , AUDITING_STATE_ID , TRADE_TYPE_ID , GUIDE_B_STATE_ID , CREATE_BY , MODIFY_BY , CHECK_TIMES , DISCOUNT , PRINT_TIMES , REG_AGE , PLACE , MEMO , CREATE_TIME , MODIFY_TIME , CARD_CODE , ARRANGE_ID" +
                " from tj_regist " +
                " where REG_ID = :reg_id ";

            QueryParameterCollection para = new QueryParameterCollection();
            para.Add("reg_id", reg_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (para.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, para);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();

            return ds.Tables[0];
        }
        /// <summary>
        /// 将体检编码添加至回执表中---根据体检编码回传
        /// 
        /// </summary>
        /// <param name="reg_id"></param>
        /// <param name="reg_memo"></param>
        public void UpdateRegMemoByRegID(int reg_id, string reg_memo)
        {
            // Writes reg_memo, trimmed and with each single quote doubled, into tj_regist.memo for
            // reg_id, running the statement through a new QueryBF. Trace: " A'B " is stored from
            // the literal 'A''B'. A null reg_memo throws NullReferenceException at Trim before any
            // SQL runs.
            new QueryBF().execSql("update tj_regist t set t.memo = '" + reg_memo.Trim().Replace("'", "''")+"' where t.reg_id = "+reg_id);
        }
    }
}
