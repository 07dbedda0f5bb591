/*
 * Builds flat DataTables that stand for organization and menu hierarchies, so a list or tree
 * control can show parent-child order from plain rows. Each organization builder reloads the
 * shared static dsMain from Sys_Company and picks its start rows. It then walks down by matching
 * each row's JGBM against child rows' SJJGBM through GetModuleDataSet_JGBM and a recursive helper,
 * adding rows depth-first so every node sits directly above its descendants. The menu builder does
 * the same over Sys_Menu data keyed by MCODE and PCODE, and the two menu-detail methods join a
 * database menu list against the cached CALRORA_SYS_GNCD table. The child lookups read dsMain
 * rather than a parameter, so the recursive helpers give correct rows only after a builder has
 * loaded the matching data.
 */
namespace IxleVan.Client.BLL
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using IxleVan.Client.DataService.SystemManage;
    using IxleVan.Common.EnterpriseLibrary.Text;

    /// <summary>
    /// 将字典结构数据装载到DataTable
    /// </summary>
    public class CALRORA_Date_Handle
    {
        /// <summary>
        /// Shared by every method here. The builders replace it, and GetModuleDataSet_JGBM and
        /// GetModuleDataSet_GNCD filter its first table, so a child lookup always reads whatever
        /// the last builder loaded, whether company data or menu data.
        /// </summary>
        public static DataSet dsMain = new DataSet();

        /// <summary>
        /// 通过表运算生成DataTable(部门树)
        /// </summary>
        /// <param name="_JGBM"></param>
        /// <returns></returns>
        public static DataTable TreeViewToCreate_JGBM(string _JGBM)
        {
            // Reloaded on each call. The recursive helper below filters this same table, so the
            // load must come before any child lookup.
            dsMain = new Sys_Company().Sys_Company_GetAllCompanyData();

            DataTable dtReturn = new DataTable();

            // The result has two string columns, JGBM and JGMC. Below the start level, JGMC holds
            // the name with a SpaceMark indent prefix.
            DataColumn column3 = new DataColumn();
            column3.DataType = Type.GetType("System.String");
            column3.Caption = "机构编码";
            column3.ColumnName = "JGBM";
            dtReturn.Columns.Add(column3);
            DataColumn column4 = new DataColumn();
            column4.DataType = Type.GetType("System.String");
            column4.Caption = "机构名称";
            column4.ColumnName = "JGMC";
            dtReturn.Columns.Add(column4);

            DataRow nw = null;

            // rows holds the head row for a specific code and rows_SJ holds the roots for the
            // whole tree. Only one of them is set here, and rows is reused later to hold children.
            DataRow[] rows = null;
            DataRow[] rows_SJ = null;

            // Null, empty and "0000" all fetch the root organizations, whose SJJGBM is '0'. Any
            // other code fetches only the row whose JGBM equals it.
            if (String.IsNullOrEmpty(_JGBM) || _JGBM == "0000")
            {
                rows_SJ = dsMain.Tables[0].Select("SJJGBM='0'");
            }
            else
            {
                rows = dsMain.Tables[0].Select("JGBM='" + _JGBM + "'");
            }

            //如果取的是子集机构树
            if (rows != null && rows.Length > 0)
            {
                //先将上层节点绑上
                foreach (DataRow dr in rows)
                {
                    // A specific start organization is added first and unindented, so it heads the
                    // list. If the code matches no row, nothing is added here, and the list starts
                    // directly with any children found below.
                    nw = dtReturn.NewRow();
                    nw["JGBM"] = dr["JGBM"].ToString();
                    nw["JGMC"] = dr["JGMC"].ToString();
                    dtReturn.Rows.Add(nw);
                }
            }

            // Only the walk is guarded: an exception inside it is shown in a MessageBox and the
            // partly filled table is still returned. The Select calls above run outside the guard,
            // so a missing table or column throws to the caller.
            try
            {
                //如果取的是全部机构树
                if (String.IsNullOrEmpty(_JGBM))
                {
                    // Whole-tree case, taken only for null or empty _JGBM. Each root is added
                    // unindented, its direct children at level 1, and deeper rows through the
                    // recursive helper from level 2. Example: root A with child B and grandchild C
                    // gives rows A, "|—B", "|——C".
                    foreach (DataRow dr in rows_SJ)
                    {
                        nw = dtReturn.NewRow();
                        nw["JGBM"] = dr["JGBM"].ToString();
                        nw["JGMC"] = dr["JGMC"].ToString();
                        dtReturn.Rows.Add(nw);

                        // GetModuleDataSet_JGBM returns null rather than an empty array when a
                        // root has no children, hence the null check before the loop.
                        rows = GetModuleDataSet_JGBM(dr["JGBM"].ToString());
                        if (rows != null && rows.Length > 0)
                        {
                            //先将上层节点绑上
                            foreach (DataRow dr2 in rows)
                            {
                                nw = dtReturn.NewRow();
                                nw["JGBM"] = dr2["JGBM"].ToString();
                                nw["JGMC"] = SpaceMark(1) + dr2["JGMC"].ToString();
                                dtReturn.Rows.Add(nw);

                                //然后进行递归绑定子集节点
                                RecursionTreeViewBind_JGBM(dtReturn, dr2["JGBM"].ToString(), 2);
                            }
                        }
                    }
                }
                else //如果取的是子集机构树
                {
                    // Subtree case, also taken for "0000" because the branch above tests only
                    // IsNullOrEmpty. Children are those whose SJJGBM equals _JGBM. For "0000" this
                    // lists organizations whose SJJGBM is "0000" with no head row, since rows was
                    // not set. For another code, they follow the head row added above.
                    rows = GetModuleDataSet_JGBM(_JGBM);

                    if (rows != null && rows.Length > 0)
                    {
                        //先将上层节点绑上
                        foreach (DataRow dr in rows)
                        {
                            nw = dtReturn.NewRow();
                            nw["JGBM"] = dr["JGBM"].ToString();
                            nw["JGMC"] = SpaceMark(1) + dr["JGMC"].ToString();
                            dtReturn.Rows.Add(nw);

                            //然后进行递归绑定子集节点
                            RecursionTreeViewBind_JGBM(dtReturn, dr["JGBM"].ToString(), 2);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            // Returned even when empty, for example when no row matches the start filter.
            return dtReturn;
        }

        /// <summary>
        /// 获取某机构的子集机构 
        /// </summary>
        /// <param name="sSJJGBM">某机构的SJJGBM值</param>
        /// <returns>当前子集机构数组</returns>
        public static DataRow[] GetModuleDataSet_JGBM(string sSJJGBM)
        {
            // Filters the shared dsMain by SJJGBM as text, so the result depends on which builder
            // last loaded it. It returns null instead of an empty array when there are no
            // children, which is how each recursive helper detects a leaf.
            DataRow[] rows = dsMain.Tables[0].Select("SJJGBM='" + sSJJGBM + "'");

            if (rows != null && rows.Length > 0)
            {
                return rows;
            }

            return null;
        }

        /// <summary>
        /// 递归构建TreeView树
        /// </summary>
        public static void RecursionTreeViewBind_JGBM(DataTable dt, string sJGBM, int i)
        {
            DataRow nw = dt.NewRow();

            // Recursion stops at a leaf, where the lookup returns null. Each child row is added
            // and its whole subtree follows before the next sibling, so parents always precede
            // their descendants. The walk relies on the SJJGBM links forming a tree, since a row
            // that is its own ancestor would recurse without end.
            DataRow[] rows = GetModuleDataSet_JGBM(sJGBM);
            if (rows != null && rows.Length > 0)
            {
                foreach (DataRow dr in rows)
                {
                    nw = dt.NewRow();
                    nw["JGBM"] = dr["JGBM"].ToString();
                    // The level i sets the prefix length, so a node at level 3 shows as
                    // "|———Name".
                    nw["JGMC"] = SpaceMark(i) + dr["JGMC"].ToString();
                    dt.Rows.Add(nw);

                    //递归绑节点
                    RecursionTreeViewBind_JGBM(dt, dr["JGBM"].ToString(), i + 1);
                }
            }
        }

        /// <summary>
        /// 生成缩进符
        /// </summary>
        /// <param name="i">缩进层级</param>
        /// <returns></returns>
        public static string SpaceMark(int i)
        {
            string space = string.Empty;
            // Produces "|" followed by i dashes: SpaceMark(1) is "|—" and SpaceMark(2) is "|——". A
            // zero or negative i skips the loop and yields just "|".
            space = "|";
            for (int j = 0; j < i; j++)
            {
                space += "—";
            }
            return space;
        }

        /// <summary>
        /// 生成部门树
        /// </summary>
        /// <param name="_JGBM"></param>
        /// <returns></returns>
        public static DataTable Range_JGBM(string _JGBM)
        {
            // Uses the same start-row choice, walk and row order as TreeViewToCreate_JGBM, but
            // names are copied without indent prefixes. Range_JGBM_All_CZRY uses this result as
            // its list of organization codes.
            dsMain = new Sys_Company().Sys_Company_GetAllCompanyData();

            DataTable dtReturn = new DataTable();

            DataColumn col = new DataColumn();
            col.DataType = Type.GetType("System.String");
            col.Caption = "机构编码";
            col.ColumnName = "JGBM";
            dtReturn.Columns.Add(col);
            DataColumn col2 = new DataColumn();
            col2.DataType = Type.GetType("System.String");
            col2.Caption = "机构名称";
            col2.ColumnName = "JGMC";
            dtReturn.Columns.Add(col2);

            DataRow nw = null;

            DataRow[] rows = null;
            DataRow[] rows_SJ = null;

            // As in the other builders, null, empty or "0000" fetch the roots with SJJGBM '0'.
            // Another code fetches its own row, which is added first below.
            if (String.IsNullOrEmpty(_JGBM) || _JGBM == "0000")
            {
                rows_SJ = dsMain.Tables[0].Select("SJJGBM='0'");
            }
            else
            {
                rows = dsMain.Tables[0].Select("JGBM='" + _JGBM + "'");
            }

            //如果取的是子集机构树
            if (rows != null && rows.Length > 0)
            {
                //先将上层节点绑上
                foreach (DataRow dr in rows)
                {
                    nw = dtReturn.NewRow();
                    nw["JGBM"] = dr["JGBM"].ToString();
                    nw["JGMC"] = dr["JGMC"].ToString();
                    dtReturn.Rows.Add(nw);
                }
            }

            try
            {
                //如果取的是全部机构树
                if (String.IsNullOrEmpty(_JGBM))
                {
                    // Whole-tree case for null or empty _JGBM: each root is added, then its
                    // children, then deeper rows through RecursionBind_JGBM, with each parent
                    // directly before its descendants.
                    foreach (DataRow dr in rows_SJ)
                    {
                        nw = dtReturn.NewRow();
                        nw["JGBM"] = dr["JGBM"].ToString();
                        nw["JGMC"] = dr["JGMC"].ToString();
                        dtReturn.Rows.Add(nw);

                        rows = GetModuleDataSet_JGBM(dr["JGBM"].ToString());
                        if (rows != null && rows.Length > 0)
                        {
                            //先将上层节点绑上
                            foreach (DataRow dr2 in rows)
                            {
                                nw = dtReturn.NewRow();
                                nw["JGBM"] = dr2["JGBM"].ToString();
                                nw["JGMC"] = dr2["JGMC"].ToString();
                                dtReturn.Rows.Add(nw);

                                //然后进行递归绑定子集节点
                                RecursionBind_JGBM(dtReturn, dr2["JGBM"].ToString(), 2);
                            }
                        }
                    }
                }
                else //如果取的是子集机构树
                {
                    // Taken for "0000" and for specific codes. It lists the descendants of _JGBM,
                    // and for "0000" no head row precedes them because rows was left null.
                    rows = GetModuleDataSet_JGBM(_JGBM);

                    if (rows != null && rows.Length > 0)
                    {
                        //先将上层节点绑上
                        foreach (DataRow dr in rows)
                        {
                            nw = dtReturn.NewRow();
                            nw["JGBM"] = dr["JGBM"].ToString();
                            nw["JGMC"] = dr["JGMC"].ToString();
                            dtReturn.Rows.Add(nw);

                            //然后进行递归绑定子集节点
                            RecursionBind_JGBM(dtReturn, dr["JGBM"].ToString(), 2);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            return dtReturn;
        }

        /// <summary>
        /// 递归构建树
        /// </summary>
        public static void RecursionBind_JGBM(DataTable dt, string sJGBM, int i)
        {
            DataRow nw = dt.NewRow();

            // Follows the same depth-first walk as RecursionTreeViewBind_JGBM, but JGMC is copied
            // unchanged. The rows therefore carry no depth marker, and only their order reflects
            // the hierarchy.
            DataRow[] rows = GetModuleDataSet_JGBM(sJGBM);
            if (rows != null && rows.Length > 0)
            {
                foreach (DataRow dr in rows)
                {
                    nw = dt.NewRow();
                    nw["JGBM"] = dr["JGBM"].ToString();
                    nw["JGMC"] = dr["JGMC"].ToString();
                    dt.Rows.Add(nw);

                    //递归绑节点
                    RecursionBind_JGBM(dt, dr["JGBM"].ToString(), i + 1);
                }
            }
        }

        /// <summary>
        /// 按机构表筛选原数据表
        /// </summary>
        /// <param name="dt_Old">原数据表</param>
        /// <param name="dt_Filter">机构表</param>
        /// <returns></returns>
        public static DataTable RangeAll_JGBM(DataTable dt_Old,DataTable dt_Filter)
        {
            // Copy followed by Rows.Clear keeps dt_Old's columns and types but starts with no
            // rows, so the result has the same shape as the input.
            DataTable dt_Result = dt_Old.Copy();
            dt_Result.Rows.Clear();
            int columnCount = dt_Result.Columns.Count;
            //创建视图
            DataView dvFiltered = new DataView(dt_Filter);

            // An empty dt_Filter yields an empty table that still has dt_Old's columns.
            if (dvFiltered != null && dvFiltered.Count > 0)
            {
                for (int j = 0; j < dvFiltered.Count; j++)
                {
                    string sJGBM = dvFiltered[j]["JGBM"].ToString();
                    DataRow nw = null;
                    // Rows are gathered per filter code in dt_Filter's order, so the output is
                    // grouped by organization in tree order, not in dt_Old's order. A code listed
                    // twice in dt_Filter copies its rows twice, and a code with no match adds
                    // nothing.
                    DataRow[] DataRowArray_Old = dt_Old.Select("JGBM = '" + sJGBM + "'");

                    foreach (DataRow dr in DataRowArray_Old)
                    {
                        nw = dt_Result.NewRow();
                        for (int k = 0; k < columnCount; k++)
                        {
                            // Every value is assigned as its ToString() text, so each target
                            // column must accept that text converted back to its type. A DBNull
                            // value arrives as an empty string.
                            nw[k] = dr[k].ToString();//遍历每一个列
                        }
                        dt_Result.Rows.Add(nw);
                    }
                }
            }

            // The returned rows are new rows in a separate table, so editing them does not change
            // dt_Old.
            return dt_Result;
        }

        /// <summary>
        /// 生成部门树(中文列)
        /// </summary>
        /// <param name="_JGBM"></param>
        /// <returns></returns>
        public static DataTable Range_Chinese_JGBM(string _JGBM)
        {
            // Loads company data through the TreeList variant of the Chinese-column query, yet the
            // filters and copies below still use JGBM, JGMC and SJJGBM. That data must therefore
            // carry those column names. The walk and output match Range_JGBM.
            dsMain = new Sys_Company().Sys_Company_GetAllCompanyDataOfChnColumnWithTreeList();

            DataTable dtReturn = new DataTable();

            DataColumn col = new DataColumn();
            col.DataType = Type.GetType("System.String");
            col.Caption = "机构编码";
            col.ColumnName = "JGBM";
            dtReturn.Columns.Add(col);
            DataColumn col2 = new DataColumn();
            col2.DataType = Type.GetType("System.String");
            col2.Caption = "机构名称";
            col2.ColumnName = "JGMC";
            dtReturn.Columns.Add(col2);

            DataRow nw = null;

            DataRow[] rows = null;
            DataRow[] rows_SJ = null;

            if (String.IsNullOrEmpty(_JGBM) || _JGBM == "0000")
            {
                // Roots are still found by SJJGBM '0', and GetModuleDataSet_JGBM also filters on
                // SJJGBM, over this newly loaded data.
                rows_SJ = dsMain.Tables[0].Select("SJJGBM='0'");
            }
            else
            {
                rows = dsMain.Tables[0].Select("JGBM='" + _JGBM + "'");
            }

            //如果取的是子集机构树
            if (rows != null && rows.Length > 0)
            {
                //先将上层节点绑上
                foreach (DataRow dr in rows)
                {
                    nw = dtReturn.NewRow();
                    nw["JGBM"] = dr["JGBM"].ToString();
                    nw["JGMC"] = dr["JGMC"].ToString();
                    dtReturn.Rows.Add(nw);
                }
            }

            try
            {
                //如果取的是全部机构树
                if (String.IsNullOrEmpty(_JGBM))
                {
                    foreach (DataRow dr in rows_SJ)
                    {
                        nw = dtReturn.NewRow();
                        nw["JGBM"] = dr["JGBM"].ToString();
                        nw["JGMC"] = dr["JGMC"].ToString();
                        dtReturn.Rows.Add(nw);

                        rows = GetModuleDataSet_JGBM(dr["JGBM"].ToString());
                        if (rows != null && rows.Length > 0)
                        {
                            //先将上层节点绑上
                            foreach (DataRow dr2 in rows)
                            {
                                nw = dtReturn.NewRow();
                                nw["JGBM"] = dr2["JGBM"].ToString();
                                nw["JGMC"] = dr2["JGMC"].ToString();
                                dtReturn.Rows.Add(nw);

                                //然后进行递归绑定子集节点
                                RecursionBind_JGBM(dtReturn, dr2["JGBM"].ToString(), 2);
                            }
                        }
                    }
                }
                else //如果取的是子集机构树
                {
                    rows = GetModuleDataSet_JGBM(_JGBM);

                    if (rows != null && rows.Length > 0)
                    {
                        //先将上层节点绑上
                        foreach (DataRow dr in rows)
                        {
                            nw = dtReturn.NewRow();
                            nw["JGBM"] = dr["JGBM"].ToString();
                            nw["JGMC"] = dr["JGMC"].ToString();
                            dtReturn.Rows.Add(nw);

                            //然后进行递归绑定子集节点
                            RecursionBind_JGBM(dtReturn, dr["JGBM"].ToString(), 2);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            return dtReturn;
        }

        /// <summary>
        /// 生成部门树(中文列名)
        /// </summary>
        /// <param name="_JGBM"></param>
        /// <returns></returns>
        public static DataTable Range_Chinese_JGBMNoTreeList(string _JGBM)
        {
            // Loads the Chinese-column company data. Code and name are read from 机构编码 and 机构名称,
            // but the parent link is still matched on SJJGBM, both in the root filter and inside
            // GetModuleDataSet_JGBM.
            dsMain = new Sys_Company().Sys_Company_GetAllCompanyDataOfChnColumn();

            DataTable dtReturn = new DataTable();

            // The output columns are named 机构编码 and 机构名称, so callers must read those names rather
            // than JGBM and JGMC.
            DataColumn col = new DataColumn();
            col.DataType = Type.GetType("System.String");
            col.Caption = "机构编码";
            col.ColumnName = "机构编码";
            dtReturn.Columns.Add(col);
            DataColumn col2 = new DataColumn();
            col2.DataType = Type.GetType("System.String");
            col2.Caption = "机构名称";
            col2.ColumnName = "机构名称";
            dtReturn.Columns.Add(col2);

            DataRow nw = null;

            DataRow[] rows = null;
            DataRow[] rows_SJ = null;

            if (String.IsNullOrEmpty(_JGBM) || _JGBM == "0000")
            {
                rows_SJ = dsMain.Tables[0].Select("SJJGBM='0'");
            }
            else
            {
                // A specific code is matched against 机构编码 to find the head row.
                rows = dsMain.Tables[0].Select("机构编码='" + _JGBM + "'");
            }

            //如果取的是子集机构树
            if (rows != null && rows.Length > 0)
            {
                //先将上层节点绑上
                foreach (DataRow dr in rows)
                {
                    nw = dtReturn.NewRow();
                    nw["机构编码"] = dr["机构编码"].ToString();
                    nw["机构名称"] = dr["机构名称"].ToString();
                    dtReturn.Rows.Add(nw);
                }
            }

            try
            {
                //如果取的是全部机构树
                if (String.IsNullOrEmpty(_JGBM))
                {
                    foreach (DataRow dr in rows_SJ)
                    {
                        nw = dtReturn.NewRow();
                        nw["机构编码"] = dr["机构编码"].ToString();
                        nw["机构名称"] = dr["机构名称"].ToString();
                        dtReturn.Rows.Add(nw);

                        // The child lookup passes the 机构编码 value, which GetModuleDataSet_JGBM
                        // compares with SJJGBM. SJJGBM must therefore hold parent codes in the
                        // same form as 机构编码.
                        rows = GetModuleDataSet_JGBM(dr["机构编码"].ToString());
                        if (rows != null && rows.Length > 0)
                        {
                            //先将上层节点绑上
                            foreach (DataRow dr2 in rows)
                            {
                                nw = dtReturn.NewRow();
                                nw["机构编码"] = dr2["机构编码"].ToString();
                                nw["机构名称"] = dr2["机构名称"].ToString();
                                dtReturn.Rows.Add(nw);

                                //然后进行递归绑定子集节点
                                RecursionBind_Chinese_JGBM(dtReturn, dr2["机构编码"].ToString(), 2);
                            }
                        }
                    }
                }
                else //如果取的是子集机构树
                {
                    rows = GetModuleDataSet_JGBM(_JGBM);

                    if (rows != null && rows.Length > 0)
                    {
                        //先将上层节点绑上
                        foreach (DataRow dr in rows)
                        {
                            nw = dtReturn.NewRow();
                            nw["机构编码"] = dr["机构编码"].ToString();
                            nw["机构名称"] = dr["机构名称"].ToString();
                            dtReturn.Rows.Add(nw);

                            //然后进行递归绑定子集节点
                            RecursionBind_Chinese_JGBM(dtReturn, dr["机构编码"].ToString(), 2);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            return dtReturn;
        }

        /// <summary>
        /// 递归构建树
        /// </summary>
        public static void RecursionBind_Chinese_JGBM(DataTable dt, string sJGBM, int i)
        {
            DataRow nw = dt.NewRow();

            // Walks depth-first like RecursionBind_JGBM but reads and writes the Chinese column
            // names. dt must already have 机构编码 and 机构名称 columns, or the assignments throw.
            DataRow[] rows = GetModuleDataSet_JGBM(sJGBM);
            if (rows != null && rows.Length > 0)
            {
                foreach (DataRow dr in rows)
                {
                    nw = dt.NewRow();
                    nw["机构编码"] = dr["机构编码"].ToString();
                    nw["机构名称"] = dr["机构名称"].ToString();
                    dt.Rows.Add(nw);

                    //递归绑节点
                    RecursionBind_Chinese_JGBM(dt, dr["机构编码"].ToString(), i + 1);
                }
            }
        }

        /// <summary>
        /// 生成操作人员数据表
        /// </summary>
        /// <param name="_JGBM"></param>
        /// <returns></returns>
        public static DataTable Range_JGBM_All_CZRY(string _JGBM)
        {
            // All users are loaded once. The organization list comes from Range_JGBM, which also
            // replaces dsMain as a side effect of this call.
            DataTable dtValue = new Sys_User().Sys_User_GetAllUserData().Tables[0];
            // Copying then clearing gives an empty result with the user table's columns. The loop
            // below repeats RangeAll_JGBM's logic with the user table as the source.
            DataTable dt_Result = dtValue.Copy();
            dt_Result.Rows.Clear();
            int columnCount = dt_Result.Columns.Count;
            //创建视图
            DataView dvFiltered = new DataView(CALRORA_Date_Handle.Range_JGBM(_JGBM));

            if (dvFiltered != null && dvFiltered.Count > 0)
            {
                for (int j = 0; j < dvFiltered.Count; j++)
                {
                    string sJGBM = dvFiltered[j]["JGBM"].ToString();
                    DataRow nw = null;
                    // Users are grouped by organization in tree order, and users whose JGBM is
                    // outside the tree under _JGBM are left out. Example: a tree with A above B,
                    // user u1 in B and user u2 in A gives u2 then u1.
                    DataRow[] DataRowArray_Old = dtValue.Select("JGBM = '" + sJGBM + "'");

                    foreach (DataRow dr in DataRowArray_Old)
                    {
                        nw = dt_Result.NewRow();
                        for (int k = 0; k < columnCount; k++)
                        {
                            nw[k] = dr[k].ToString();//遍历每一个列
                        }
                        dt_Result.Rows.Add(nw);
                    }
                }
            }

            return dt_Result;
        }

        /// <summary>
        /// 通过表运算生成DataTable(功能菜单)
        /// </summary>
        /// <returns></returns>
        public static DataTable TreeViewToCreate_SYS_GNCD()
        {
            // Replaces the shared dsMain with menu data. GetModuleDataSet_GNCD reads it, so this
            // load must precede every menu child lookup, and the organization helpers would see
            // menu rows until a company builder runs again.
            dsMain = new Sys_Menu().Sys_Menu_GetAllMenuData();

            DataTable dtReturn = new DataTable();

            // The result has MCODE and MCAPTION, and captions below the roots carry SpaceMark
            // prefixes.
            DataColumn column3 = new DataColumn();
            column3.DataType = Type.GetType("System.String");
            column3.Caption = "菜单编码";
            column3.ColumnName = "MCODE";
            dtReturn.Columns.Add(column3);
            DataColumn column4 = new DataColumn();
            column4.DataType = Type.GetType("System.String");
            column4.Caption = "菜单名称";
            column4.ColumnName = "MCAPTION";
            dtReturn.Columns.Add(column4);

            DataRow nw = null;

            DataRow[] rows = null;

            // Unlike the organization builders, the root Select is inside the guard, so a failure
            // there is also shown in a message box and an empty table is returned.
            try
            {
                //树根
                rows = dsMain.Tables[0].Select("PCODE='0'");

                if (rows != null && rows.Length > 0)
                {
                    //先将上层节点绑上
                    foreach (DataRow dr in rows)
                    {
                        // Roots with PCODE '0' are unindented and their children start at level 1.
                        // Example: root M1 with child M11 and grandchild M111 gives M1, "|—M11",
                        // "|——M111".
                        nw = dtReturn.NewRow();
                        nw["MCODE"] = dr["MCODE"].ToString();
                        nw["MCAPTION"] = dr["MCAPTION"].ToString();
                        dtReturn.Rows.Add(nw);

                        //然后进行递归绑定子集节点
                        RecursionTreeViewBind_GNCD(dtReturn, dr["MCODE"].ToString(), 1);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            return dtReturn;
        }

        /// <summary>
        /// 获取功能菜单的子集
        /// </summary>
        /// <param name="sPCODE">父级菜单编码</param>
        /// <returns>当前子集菜单数组</returns>
        public static DataRow[] GetModuleDataSet_GNCD(string sPCODE)
        {
            // Matches children by PCODE in the shared dsMain. It returns null when a menu has no
            // children, which ends the recursion.
            DataRow[] rows = dsMain.Tables[0].Select("PCODE='" + sPCODE + "'");

            if (rows != null && rows.Length > 0)
            {
                return rows;
            }

            return null;
        }

        /// <summary>
        /// 递归构建TreeView树(功能菜单)
        /// </summary>
        public static void RecursionTreeViewBind_GNCD(DataTable dt, string sMCODE, int i)
        {
            DataRow nw = dt.NewRow();

            // Each menu's subtree is added before its next sibling, and level i sets the SpaceMark
            // prefix.
            DataRow[] rows = GetModuleDataSet_GNCD(sMCODE);
            if (rows != null && rows.Length > 0)
            {
                foreach (DataRow dr in rows)
                {
                    nw = dt.NewRow();
                    nw["MCODE"] = dr["MCODE"].ToString();
                    nw["MCAPTION"] = SpaceMark(i) + dr["MCAPTION"].ToString();
                    dt.Rows.Add(nw);

                    //递归绑节点
                    RecursionTreeViewBind_GNCD(dt, dr["MCODE"].ToString(), i + 1);
                }
            }
        }

        #region 获取部门下的功能授权菜单
        /// <summary>
        /// 获取部门下的功能授权菜单
        /// </summary>
        /// <returns></returns>
        public static DataTable getRoleManageOfMenuData(string sJGBM)
        {
            // dtMenu only decides which menus appear and in what order. dtMenu_Clone receives the
            // output, with fifteen string columns built below.
            DataTable dtMenu = new DataTable();
            DataTable dtMenu_Clone = new DataTable();

            DataColumn column3 = new DataColumn();
            column3.DataType = Type.GetType("System.String");
            column3.Caption = "菜单编码";
            column3.ColumnName = "MCODE";
            dtMenu_Clone.Columns.Add(column3);
            DataColumn column4 = new DataColumn();
            column4.DataType = Type.GetType("System.String");
            column4.Caption = "菜单编码2";
            column4.ColumnName = "MCODE2";
            dtMenu_Clone.Columns.Add(column4);
            DataColumn column5 = new DataColumn();
            column5.DataType = Type.GetType("System.String");
            column5.Caption = "菜单名称";
            column5.ColumnName = "MCAPTION";
            dtMenu_Clone.Columns.Add(column5);
            DataColumn column6 = new DataColumn();
            column6.DataType = Type.GetType("System.String");
            column6.Caption = "父级代码";
            column6.ColumnName = "PCODE";
            dtMenu_Clone.Columns.Add(column6);
            DataColumn column7 = new DataColumn();
            column7.DataType = Type.GetType("System.String");
            column7.Caption = "父级代码2";
            column7.ColumnName = "PCODE2";
            dtMenu_Clone.Columns.Add(column7);
            DataColumn column8 = new DataColumn();
            column8.DataType = Type.GetType("System.String");
            column8.Caption = "功能代码";
            column8.ColumnName = "FCODE";
            dtMenu_Clone.Columns.Add(column8);
            DataColumn column9 = new DataColumn();
            column9.DataType = Type.GetType("System.String");
            column9.Caption = "程序模块";
            column9.ColumnName = "MODULE";
            dtMenu_Clone.Columns.Add(column9);
            DataColumn column10 = new DataColumn();
            column10.DataType = Type.GetType("System.String");
            column10.Caption = "程序入口";
            column10.ColumnName = "ENTRY";
            dtMenu_Clone.Columns.Add(column10);
            DataColumn column11 = new DataColumn();
            column11.DataType = Type.GetType("System.String");
            column11.Caption = "菜单组别";
            column11.ColumnName = "MIGROUP";
            dtMenu_Clone.Columns.Add(column11);
            DataColumn column12 = new DataColumn();
            column12.DataType = Type.GetType("System.String");
            column12.Caption = "菜单组顺序";
            column12.ColumnName = "MIORDER";
            dtMenu_Clone.Columns.Add(column12);
            DataColumn column13 = new DataColumn();
            column13.DataType = Type.GetType("System.String");
            column13.Caption = "菜单顺序";
            column13.ColumnName = "MGORDER";
            dtMenu_Clone.Columns.Add(column13);
            DataColumn column14 = new DataColumn();
            column14.DataType = Type.GetType("System.String");
            column14.Caption = "是否离线";
            column14.ColumnName = "OFFLINE";
            dtMenu_Clone.Columns.Add(column14);
            DataColumn column15 = new DataColumn();
            column15.DataType = Type.GetType("System.String");
            column15.Caption = "可用";
            column15.ColumnName = "ACTIVE";
            dtMenu_Clone.Columns.Add(column15);
            DataColumn column16 = new DataColumn();
            column16.DataType = Type.GetType("System.String");
            column16.Caption = "可见";
            column16.ColumnName = "VISIBLE";
            dtMenu_Clone.Columns.Add(column16);
            DataColumn column17 = new DataColumn();
            column17.DataType = Type.GetType("System.String");
            column17.Caption = "图标";
            column17.ColumnName = "ICON";
            // ICON is not assigned below, so it stays DBNull in every returned row.
            dtMenu_Clone.Columns.Add(column17);

            // sJGBM must not be null because Trim is called on it. "0000" after trimming loads the
            // full GNCD list, and any other code loads the list for that trimmed code.
            if (sJGBM.Trim() == "0000")
            {
                dtMenu = new Sys_Role().Sys_Role_GetGncdData().Tables[0];
            }
            else
            {
                dtMenu = new Sys_Role().Sys_Role_GetGncdDataByJgbm(sJGBM.Trim()).Tables[0];
            }

            #region "按菜单顺序获取"
            DataRow[] rows = null;
            // Select() with no filter returns every row of dtMenu, and the output follows this
            // sequence.
            rows = dtMenu.Select();
            #endregion

            // The menu details come from the cached CALRORA_SYS_GNCD table, not from dtMenu.
            // dtMenu only supplies which MCODEs appear and in what order. If the cache item is
            // missing or is not a DataSet, this line throws outside the try block.
            DataTable dtCachedMenu = ((DataSet)GetSysCacheItem.DataCache.GetCacheData("tab.IxleVan.CALRORA_SYS_GNCD")).Tables["CALRORA_SYS_GNCD"];

            DataRow[] rows_new = null;
            DataRow nw = null;

            string sMCaption = string.Empty;

            try
            {
                #region "按菜单级次遍历"
                foreach (DataRow dr in rows)
                {
                    // Each cached row with the same MCODE becomes one output row. A code missing
                    // from the cache adds nothing, and a code present twice adds two rows.
                    rows_new = dtCachedMenu.Select("MCODE='" + dr["MCODE"] + "'");
                    if (rows_new != null && rows_new.Length > 0)
                    {
                        foreach (DataRow dr2 in rows_new)
                        {
                            nw = dtMenu_Clone.NewRow();
                            nw["MCODE"] = dr2["MCODE"].ToString();
                            // MCODE2, and PCODE2 below, hold the same values as MCODE and PCODE,
                            // so each row carries two copies of its keys.
                            nw["MCODE2"] = dr2["MCODE"].ToString();
                            // The caption gets two trailing spaces, then tags in a fixed order.
                            // The offline tag is added when OFFLINE is "Y", the hidden tag when
                            // VISIBLE is "N", and the external tag when
                            // CharacterHelper.isAllNumeral accepts the trimmed MCODE. Example:
                            // "Sales" with OFFLINE "Y" and VISIBLE "N" becomes "Sales
                            // --[离线]--[隐藏]".
                            sMCaption = dr2["MCAPTION"].ToString() + "  ";

                            if (dr2["OFFLINE"].ToString().Trim() == "Y")
                            {
                                sMCaption = sMCaption + "--[离线]";
                            }
                            if (dr2["VISIBLE"].ToString().Trim() == "N")
                            {
                                sMCaption = sMCaption + "--[隐藏]";
                            }
                            if (CharacterHelper.isAllNumeral(dr2["MCODE"].ToString().Trim()))
                            {
                                sMCaption = sMCaption + "--[外部系统菜单]";
                            }

                            nw["MCAPTION"] = sMCaption;
                            nw["PCODE"] = dr2["PCODE"].ToString();
                            nw["PCODE2"] = dr2["PCODE"].ToString();
                            nw["FCODE"] = dr2["FCODE"].ToString();
                            nw["MODULE"] = dr2["MODULE"].ToString();
                            nw["ENTRY"] = dr2["ENTRY"].ToString();
                            nw["MIGROUP"] = dr2["MIGROUP"].ToString();
                            nw["MIORDER"] = dr2["MIORDER"].ToString();
                            nw["MGORDER"] = dr2["MGORDER"].ToString();
                            nw["OFFLINE"] = dr2["OFFLINE"].ToString();
                            nw["ACTIVE"] = dr2["ACTIVE"].ToString();
                            nw["VISIBLE"] = dr2["VISIBLE"].ToString();
                            dtMenu_Clone.Rows.Add(nw);
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // An exception mid-loop is shown, and the rows added before it remain in the
                // returned table.
                MessageBox.Show(ex.Message);
            }

            return dtMenu_Clone;
        }
        #endregion

        #region 生成机构内存中已设置的系统菜单数据
        /// <summary>
        /// 生成机构内存中已设置的系统菜单数据
        /// </summary>
        /// <returns></returns>
        public static DataTable getCompanyEditOfMenuData()
        {
            // Works like getRoleManageOfMenuData, but with thirteen columns (no MCODE2 or PCODE2).
            // Its menu list comes from Sys_Menu_GetAllParentMenuData, with no organization filter.
            DataTable dtMenu = new DataTable();
            DataTable dtMenu_Clone = new DataTable();

            DataColumn column3 = new DataColumn();
            column3.DataType = Type.GetType("System.String");
            column3.Caption = "菜单编码";
            column3.ColumnName = "MCODE";
            dtMenu_Clone.Columns.Add(column3);
            DataColumn column4 = new DataColumn();
            column4.DataType = Type.GetType("System.String");
            column4.Caption = "菜单名称";
            column4.ColumnName = "MCAPTION";
            dtMenu_Clone.Columns.Add(column4);
            DataColumn column6 = new DataColumn();
            column6.DataType = Type.GetType("System.String");
            column6.Caption = "父级代码";
            column6.ColumnName = "PCODE";
            dtMenu_Clone.Columns.Add(column6);
            DataColumn column8 = new DataColumn();
            column8.DataType = Type.GetType("System.String");
            column8.Caption = "功能代码";
            column8.ColumnName = "FCODE";
            dtMenu_Clone.Columns.Add(column8);
            DataColumn column9 = new DataColumn();
            column9.DataType = Type.GetType("System.String");
            column9.Caption = "程序模块";
            column9.ColumnName = "MODULE";
            dtMenu_Clone.Columns.Add(column9);
            DataColumn column10 = new DataColumn();
            column10.DataType = Type.GetType("System.String");
            column10.Caption = "程序入口";
            column10.ColumnName = "ENTRY";
            dtMenu_Clone.Columns.Add(column10);
            DataColumn column11 = new DataColumn();
            column11.DataType = Type.GetType("System.String");
            column11.Caption = "菜单组别";
            column11.ColumnName = "MIGROUP";
            dtMenu_Clone.Columns.Add(column11);
            DataColumn column12 = new DataColumn();
            column12.DataType = Type.GetType("System.String");
            column12.Caption = "菜单组顺序";
            column12.ColumnName = "MIORDER";
            dtMenu_Clone.Columns.Add(column12);
            DataColumn column13 = new DataColumn();
            column13.DataType = Type.GetType("System.String");
            column13.Caption = "菜单顺序";
            column13.ColumnName = "MGORDER";
            dtMenu_Clone.Columns.Add(column13);
            DataColumn column14 = new DataColumn();
            column14.DataType = Type.GetType("System.String");
            column14.Caption = "是否离线";
            column14.ColumnName = "OFFLINE";
            dtMenu_Clone.Columns.Add(column14);
            DataColumn column15 = new DataColumn();
            column15.DataType = Type.GetType("System.String");
            column15.Caption = "可用";
            column15.ColumnName = "ACTIVE";
            dtMenu_Clone.Columns.Add(column15);
            DataColumn column16 = new DataColumn();
            column16.DataType = Type.GetType("System.String");
            column16.Caption = "可见";
            column16.ColumnName = "VISIBLE";
            dtMenu_Clone.Columns.Add(column16);
            DataColumn column17 = new DataColumn();
            column17.DataType = Type.GetType("System.String");
            column17.Caption = "图标";
            column17.ColumnName = "ICON";
            dtMenu_Clone.Columns.Add(column17);

            //取得所有的父级菜单
            dtMenu = new Sys_Menu().Sys_Menu_GetAllParentMenuData().Tables[0];

            #region "按菜单顺序获取"
            DataRow[] rows = null;
            rows = dtMenu.Select();
            #endregion

            // This cache read runs outside the guard, like the one in getRoleManageOfMenuData, so
            // a missing cache entry reaches the caller as an exception.
            DataTable dtCachedMenu = ((DataSet)GetSysCacheItem.DataCache.GetCacheData("tab.IxleVan.CALRORA_SYS_GNCD")).Tables["CALRORA_SYS_GNCD"];

            DataRow[] rows_new = null;
            DataRow nw = null;

            string sMCaption = string.Empty;

            try
            {
                #region "按菜单级次遍历"
                foreach (DataRow dr in rows)
                {
                    // Each dtMenu row selects its cached rows by MCODE. The output order follows
                    // dtMenu, and duplicate cached codes give duplicate rows.
                    rows_new = dtCachedMenu.Select("MCODE='" + dr["MCODE"] + "'");
                    if (rows_new != null && rows_new.Length > 0)
                    {
                        foreach (DataRow dr2 in rows_new)
                        {
                            nw = dtMenu_Clone.NewRow();
                            nw["MCODE"] = dr2["MCODE"].ToString();
                            // The padding here is three spaces before the same status tags. For
                            // example, "Sales" with VISIBLE "N" becomes "Sales   --[隐藏]".
                            sMCaption = dr2["MCAPTION"].ToString() + "   ";

                            if (dr2["OFFLINE"].ToString().Trim() == "Y")
                            {
                                sMCaption = sMCaption + "--[离线]";
                            }
                            if (dr2["VISIBLE"].ToString().Trim() == "N")
                            {
                                sMCaption = sMCaption + "--[隐藏]";
                            }
                            if (CharacterHelper.isAllNumeral(dr2["MCODE"].ToString().Trim()))
                            {
                                sMCaption = sMCaption + "--[外部系统菜单]";
                            }

                            nw["MCAPTION"] = sMCaption;
                            nw["PCODE"] = dr2["PCODE"].ToString();
                            nw["FCODE"] = dr2["FCODE"].ToString();
                            nw["MODULE"] = dr2["MODULE"].ToString();
                            nw["ENTRY"] = dr2["ENTRY"].ToString();
                            nw["MIGROUP"] = dr2["MIGROUP"].ToString();
                            nw["MIORDER"] = dr2["MIORDER"].ToString();
                            nw["MGORDER"] = dr2["MGORDER"].ToString();
                            nw["OFFLINE"] = dr2["OFFLINE"].ToString();
                            nw["ACTIVE"] = dr2["ACTIVE"].ToString();
                            nw["VISIBLE"] = dr2["VISIBLE"].ToString();
                            dtMenu_Clone.Rows.Add(nw);
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            // ICON stays DBNull. After a mid-loop failure, the rows built so far are returned.
            return dtMenu_Clone;
        }
        #endregion
    }
}
