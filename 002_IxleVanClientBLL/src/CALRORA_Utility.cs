/*
 * Static helpers for a WinForms and DevExpress client: a shared wait dialog used around grid
 * export, binding of combo boxes, lookup edits, date pickers and check boxes from DataTables,
 * string, number and date conversions, permission checks against the cached user-rights data set,
 * system configuration lookups, and sync timestamps kept in an offline XML store. Most helpers
 * read process-wide state from GetSysCacheItem and GetSysAppConfigItem rather than taking it as
 * parameters. Configuration lookups report a missing or duplicated parameter with a message box
 * and a log line instead of throwing. The binding helpers insert a placeholder row into the table
 * they are given.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using System.Web.Caching;
using System.IO;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraExport;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Export;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using IxleVan.Common.EnterpriseLibrary.Configuration;
using IxleVan.Common.EnterpriseLibrary.Data;
using IxleVan.Common.EnterpriseLibrary.Log;
using IxleVan.Common.EnterpriseLibrary.Offline;
using IxleVan.Common.EnterpriseLibrary.Text;
using IxleVan.Client.DataService.SystemManage;

namespace IxleVan.Client.BLL
{
    /// <summary>
    /// 卫生系统客户端公共类
    /// </summary>
    public class CALRORA_Utility
    {
        #region wait dialog form
        /// <summary>
        /// One dialog shared by every caller in the process; CreateWaitDialog overwrites it without
        /// closing a previous one, and CloseWaitDialog closes the form but leaves the reference
        /// set, so the caption setter still targets the closed form until the next Create.
        /// </summary>
        private static WaitDialogForm waitDialog = null;
        public static void CreateWaitDialog()
        {
            // Shows the dialog with the default loading text; SetWaitDialogCaption can replace it
            // afterwards.
            waitDialog = new WaitDialogForm("", "数据加载中,请稍候...");
        }
        /// <summary>
        /// Does nothing when no dialog has been created yet.
        /// </summary>
        public static void SetWaitDialogCaption(string fCaption)
        {
            if (waitDialog != null)
                waitDialog.Caption = fCaption;
        }
        /// <summary>
        /// Does nothing when no dialog has been created yet.
        /// </summary>
        public static void CloseWaitDialog()
        {
            if (waitDialog != null)
                waitDialog.Close();
        }
        #endregion

        #region 打开导出后的文件
        //打开导出后的文件
        public static void OpenFile(string fileName)
        {
            // Only a Yes answer tries to open the file; the prompt text assumes an Excel export.
            DialogResult dr = MessageBox.Show("是不是要打开导出的Excel文件?", "导出成功", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dr == DialogResult.Yes)
            {
                try
                {
                    // A Process with a file name and the Open verb is started through the shell,
                    // so Windows picks the program registered for the file type; any failure to
                    // start, including no associated program, lands in the catch and shows a
                    // message instead of throwing.
                    System.Diagnostics.Process process = new System.Diagnostics.Process();
                    process.StartInfo.FileName = fileName;
                    process.StartInfo.Verb = "Open";
                    process.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                    process.Start();
                }
                catch
                {
                    MessageBox.Show("你的系统中没有找到可以打开Excel文件的程序.");
                }
            }
        }
    
        /// <summary>
        /// 保存文件对话框
        /// </summary>
        public static string ShowSaveFileDialog(string title, string filter)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            // The default name contains no dot, so LastIndexOf returns -1, pos becomes 0 and the
            // Substring step is skipped; the dialog opens with that name unchanged.
            string s = "RCMIS4";
            int pos = s.LastIndexOf(".") + 1;
            if (pos > 0)
                s = s.Substring(pos, s.Length - pos);
            dlg.Title = "导出至 " + title;
            dlg.FileName = s;
            dlg.Filter = filter;
            // Cancelling returns an empty string, so callers must check for it before exporting.
            if (dlg.ShowDialog() == DialogResult.OK)
                return dlg.FileName;
            else return "";
        }
        /// <summary>
        /// Wraps a grid export in the shared wait dialog and a wait cursor; the finally block
        /// restores the cursor, closes the dialog and disposes the provider even when the export
        /// throws, so the provider cannot be reused after this call.
        /// </summary>
        public static void ExportTo(IExportProvider provider, BaseView gv)
        {
            CALRORA_Utility.CreateWaitDialog();
            CALRORA_Utility.SetWaitDialogCaption("正在将数据转至Excel(可能需几分钟)");
            // The previous cursor is kept so the finally block can restore it rather than forcing
            // the default cursor.
            Cursor c = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The view must produce a GridViewExportLink; for any other link type the as-cast
                // gives null and setting ExpandAll throws a NullReferenceException, which still
                // runs the finally block.
                BaseExportLink link = gv.CreateExportLink(provider);
                (link as GridViewExportLink).ExpandAll = false;
                link.ExportTo(true);
            }
            finally
            {
                provider.Dispose();
                Cursor.Current = c;
                CALRORA_Utility.CloseWaitDialog();
            }
        }  
        #endregion

        #region 下拉框公共设置
        /// <summary>
        /// 下拉框显示标准化
        /// </summary>
        /// <param name="ObjName">控件名称</param>
        ///<param name="FieldText">控件显示的字段名</param>
        ///<param name="FieldValue">控件保存的字段名</param>
        /// <param name="dt">数据源</param>
        /// <param name="SelectValue">默认值</param>
        public static void ComboBoxToViewStandard(ComboBox ObjName, string FieldText, string FieldValue, DataTable dt, string SelectValue)
        {
            // The placeholder row goes into the caller's table itself, so calling this twice on
            // the same table adds two placeholders, and the FieldValue column must accept DBNull
            // or the assignment throws.
            DataRow dr = dt.NewRow();
            dr[FieldText] = "--请选择--";
            dr[FieldValue] = DBNull.Value;
            dt.Rows.InsertAt(dr, 0);
            ObjName.DataSource = dt;
            ObjName.DisplayMember = FieldText;
            ObjName.ValueMember = FieldValue;
            // An empty SelectValue selects index 0, which is the placeholder row.
            if (!string.IsNullOrEmpty(SelectValue))
            {
                ObjName.SelectedValue = SelectValue;
            }
            else
            {
                ObjName.SelectedIndex = 0;
            }
        }
        ///<summary>
        /// 自定义下拉框显示标准化
        /// </summary>
        /// <param name="ObjName">控件名称</param>
        /// <param name="FieldText">控件显示的字段名</param>
        /// <param name="FieldValue">控件保存的字段名</param>
        /// <param name="dt">数据源</param>
        /// <param name="SelectValue">默认值</param>
        /// <param name="AutoWidth">自动调整宽度(值1) </param>
        public static void LookUpEditToViewStandard(LookUpEdit ObjName, string FieldText, string FieldValue, DataTable dt, string SelectValue,string AutoWidth)
        {
            // As in ComboBoxToViewStandard, the placeholder is inserted at index 0 of the caller's
            // table and needs a FieldValue column that accepts DBNull.
            DataRow dr = dt.NewRow();
            dr[FieldText] = "--请选择--";
            dr[FieldValue] = DBNull.Value;
            dt.Rows.InsertAt(dr, 0);
            ObjName.Properties.DataSource = dt;
            ObjName.Properties.DisplayMember = FieldText;
            ObjName.Properties.ValueMember = FieldValue;
            // Any non-empty AutoWidth turns sizing on, not only the documented value 1.
            if (!string.IsNullOrEmpty(AutoWidth))
            {
                int width = 0;
                DataView dv;
                dv = new DataView(dt);
                if (dv.Count != 0)
                {
                    for (int i = 0; i < dv.Count; i++)
                    {
                        // Width is measured in bytes by StringLength, and the placeholder row is
                        // part of the view, so its text is measured too.
                        int length = StringLength(dv[i][FieldText].ToString());
                        if (length > width) width = length;
                    }
                    // Six pixels per byte plus six: a longest text of 10 bytes gives 66. The popup
                    // is only widened, never narrowed below its current width.
                    width = width * 6 + 6;
                    if (ObjName.Properties.PopupWidth < width)
                    {
                        ObjName.Properties.PopupWidth = width;
                    }
                    // The count includes the placeholder: 3 data rows give 4 visible rows, while 7
                    // data rows are capped at 5.
                    if (dv.Count >= 5)
                    {
                        ObjName.Properties.DropDownRows = 5;
                    }
                    else
                    {
                        ObjName.Properties.DropDownRows = dv.Count;
                    }
                }
            }
            if (!string.IsNullOrEmpty(SelectValue))
            {
                ObjName.EditValue = SelectValue;
            }
            else
            {
                // Without a SelectValue the editor is cleared to DBNull rather than pointing at
                // the placeholder row.
                ObjName.EditValue = DBNull.Value;
            }
        }

        /// <summary>
        /// 自定义下拉框显示标准化
        /// </summary>
        /// <param name="ObjName">控件名称</param>
        /// <param name="FieldText">控件显示的字段名</param>
        /// <param name="FieldValue">控件保存的字段名</param>
        /// <param name="dt">数据源</param>
        /// <param name="SelectValue">默认值</param>
        /// <param name="AutoWidth">自动调整宽度(值1)</param>
        public static void ComboBoxToViewStandard(ComboBox ObjName, string FieldText, string FieldValue, DataTable dt, string SelectValue, string AutoWidth)
        {
            DataRow dr = dt.NewRow();
            dr[FieldText] = "--请选择--";
            dr[FieldValue] = DBNull.Value;
            dt.Rows.InsertAt(dr, 0);
            ObjName.DataSource = dt;
            ObjName.DisplayMember = FieldText;
            ObjName.ValueMember = FieldValue;
            // Same byte-based sizing as the LookUpEdit overload; DropDownWidth is only increased,
            // and there is no limit on visible rows here.
            if (!string.IsNullOrEmpty(AutoWidth))
            {
                int width = 0;
                DataView dv;
                dv = new DataView(dt);
                if (dv.Count != 0)
                {
                    for (int i = 0; i < dv.Count; i++)
                    {
                        int length = StringLength(dv[i][FieldText].ToString());
                        if (length > width) width = length;
                    }
                    width = width * 6 + 6;
                    if (ObjName.DropDownWidth < width) ObjName.DropDownWidth = width;
                }
            }
            if (!string.IsNullOrEmpty(SelectValue))
            {
                ObjName.SelectedValue = SelectValue;
            }
            else
            {
                ObjName.SelectedIndex = 0;
            }
        }  
        #endregion

        #region 时间控件
        #region 显示到界面时转为日期型
        //显示到界面时转为日期型
        public static void DateTimePickerToViewStandard(DateTimePicker ObjName, string FieldValue)
        {
            // Builds a one-row DateTime table so the picker can be data-bound; the column rejects
            // DBNull, so only a parsed date is ever added.
            DataTable dt_DateTime = new DataTable();
            DataColumn dc_temp = new DataColumn();
            dc_temp.DataType = System.Type.GetType("System.DateTime");
            dc_temp.AllowDBNull = false;
            dc_temp.ColumnName = "CustomDateTime";
            dt_DateTime.Columns.Add(dc_temp);
            // A value that GetStandardStringTime cannot parse counts as empty, so the picker gets
            // a blank custom format and no binding instead of an exception from
            // GetStandardDateTime.
            if (string.IsNullOrEmpty(FieldValue) || string.IsNullOrEmpty(GetStandardStringTime(FieldValue)))
            {
                ObjName.CustomFormat = " ";
            }
            else
            {
                DataRow dr_temp = dt_DateTime.NewRow();
                // GetStandardDateTime keeps the time part; the yyyy-MM-dd format set below only
                // hides it.
                dr_temp["CustomDateTime"] = GetStandardDateTime(FieldValue);
                dt_DateTime.Rows.InsertAt(dr_temp, 0);
                //自定义时间格式
                ObjName.CustomFormat = "yyyy-MM-dd";
                // Adding a second binding for the same property throws, so the picker must not
                // already have a Value binding when this runs.
                ObjName.DataBindings.Add("Value", dt_DateTime, "CustomDateTime", true);
            }
        }
        public static void DateEditToViewStandard(DateEdit ObjName, string FieldValue)
        {
            DataTable dt_DateTime = new DataTable();
            DataColumn dc_temp = new DataColumn();
            dc_temp.DataType = System.Type.GetType("System.DateTime");
            dc_temp.AllowDBNull = false;
            dc_temp.ColumnName = "CustomDateTime";
            dt_DateTime.Columns.Add(dc_temp);
            // Only a parseable value is bound; empty or unparseable input leaves EditValue as it
            // was.
            if (!string.IsNullOrEmpty(FieldValue) && !string.IsNullOrEmpty(GetStandardStringTime(FieldValue)))
            {
                DataRow dr_temp = dt_DateTime.NewRow();
                dr_temp["CustomDateTime"] = GetStandardDateTime(FieldValue);
                dt_DateTime.Rows.InsertAt(dr_temp, 0);
                ObjName.DataBindings.Add("EditValue", dt_DateTime, "CustomDateTime", true);
            }
        } 
        #endregion
        #endregion

        #region 单选框公共设置
        #region 单选按钮初始化时赋值
        //单选按钮初始化时赋值
        public static void CheckBoxToViewStandard(CheckBox ObjName, string PresetValue, string NowValue)
        {
            // NowValue is trimmed and upper-cased but PresetValue is not, so PresetValue must be
            // upper case: "Y" matches " y ", while a lower-case PresetValue cannot match.
            if (!string.IsNullOrEmpty(NowValue) && PresetValue == NowValue.Trim().ToUpper())
            {
                ObjName.Checked = true;
            }
            else
            {
                ObjName.Checked = false;
            }
        }
        /// <summary>
        /// Same rule for the DevExpress CheckEdit.
        /// </summary>
        public static void CheckBoxToViewStandard(CheckEdit ObjName, string PresetValue, string NowValue)
        {
            if (!string.IsNullOrEmpty(NowValue) && PresetValue == NowValue.Trim().ToUpper())
            {
                ObjName.Checked = true;
            }
            else
            {
                ObjName.Checked = false;
            }
        } 
        #endregion
        #endregion
        #region 静态初始化方法
        /// <summary>
        /// 取DataTable中指定记录的某项值
        /// </summary>
        /// <param name="dt">DataSet</param>
        /// <param name="RowFilter">查询表达式，其中“{0}”处替换为查询值</param>
        /// <param name="FieldName">取值字段</param>
        /// <param name="FieldValue">查询值</param>
        /// <returns>取到的值</returns>
        public static string GetTableValue(DataTable dt, string RowFilter, string FieldName, string FieldValue)
        {
            string reStr = "";
            DataView dv = new DataView(dt);
            // RowFilter must contain a {0} placeholder, e.g. "JGBM = '{0}'", and the trimmed
            // FieldValue is substituted into it; a null FieldValue throws on Trim.
            dv.RowFilter = string.Format(RowFilter, FieldValue.Trim());
            // No match and several matches both give an empty string, so the caller cannot tell
            // them apart.
            if (dv.Count == 1)
            {
                reStr = dv[0][FieldName].ToString();
            }
            return reStr;
        }

        /// <summary>
        /// null转换为string/防止null 转换出错
        /// </summary>
        /// <param name="ob">值</param>
        /// <returns></returns>
        public static string isNull(object ob)
        {
            // Null input throws on ToString and the catch turns that into an empty string; DBNull
            // also gives an empty string because its ToString is empty.
            try
            {
                return ( string.IsNullOrEmpty(ob.ToString()) ? "" : ob.ToString() );
            }
            catch
            {
                return "";
            }
        }
        //空值判断
        public static bool isNull(DataSet _ds)
        {
            // True means empty: a null set, a first table without rows, or a first cell equal to
            // "F", which is treated the same as no data.
            if (_ds != null && _ds.Tables[0] != null && _ds.Tables[0].Rows.Count > 0 && _ds.Tables[0].Rows[0][0].ToString() != "F")
                return false;
            else return true;
        }
        //空值判断
        public static bool isNull(DataTable _dt)
        {
            // Same emptiness rule as the DataSet overload, applied to a single table.
            if (_dt != null && _dt.Rows.Count > 0 && _dt.Rows[0][0].ToString() != "F")
                return false;
            else return true;
        }
        /// <summary>
        ///获取规格化(yyyy-mm-dd)的日期字符串
        /// </summary>
        /// <param name="DateTimeStr">格式化前的日期数据</param>
        /// <returns></returns>
        public static string GetStandardStringTime(string DateTimeStr)
        {
            string rStr = "";
            try
            {
                // The time part is dropped; any input DateTime.Parse rejects, including null, is
                // swallowed and yields an empty string.
                rStr = (DateTimeStr == "") ? "" : DateTime.Parse(DateTimeStr).ToString("yyyy-MM-dd");
            }
            catch
            {
            }
            return rStr;
        }
        /// <summary>
        /// 获取与YYYYMMDD兼容的日期时间型
        /// </summary>
        /// <param name="DateTimeStr"></param>
        /// <returns></returns>
        public static DateTime GetStandardDateTime(string DateTimeStr)
        {
            DateTime returnDateTime;
            returnDateTime = new DateTime();
            try
            {
                // Convert.ToDateTime returns DateTime.MinValue for null instead of throwing; a
                // parse failure is rethrown as a plain Exception carrying only the original
                // message.
                returnDateTime = System.Convert.ToDateTime(DateTimeStr);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return returnDateTime;
        }    
        /// <summary>
        /// 获取字符串长度
        /// </summary>
        /// <param name="oString"></param>
        /// <returns></returns>
        public static int StringLength(string oString)
        {
            // Counts bytes in the system's default ANSI code page, so the same text can measure
            // differently on machines with different code pages; under a double-byte code page a
            // Chinese character counts 2.
            byte[] bytes = System.Text.Encoding.Default.GetBytes(oString);
            return bytes.Length;
        }
        /// <summary>
        /// 判断是否是正负整数
        /// </summary>
        /// <param name="tbstr"></param>
        /// <returns></returns>
        public static bool IsInt(String tbstr)
        {
            // Only the index found in charstr matters below, and '0' sits at index 9.
            String charstr = "1234567890",
            cht;
            int uncheckint = 0;
            // Empty input skips both branches and returns true, and null throws on Length; a
            // single character must be a digit, so "-" alone is false.
            if (tbstr.Length == 1)
            {
                int digitIndex;
                digitIndex = charstr.IndexOf(tbstr);
                if (digitIndex != -1)
                {
                    uncheckint = 0;
                }
                else
                {
                    uncheckint = 1;
                }
            }
            else if (tbstr.Length > 1)
            {
                int dot;
                // Any dot rejects the value outright.
                dot = tbstr.IndexOf(".");
                if (dot == -1)
                {
                    for (int n = 0; n <= (tbstr.Length - 1); n++)
                    {
                        cht = tbstr.Substring(n, 1);
                        int digitIndex;
                        digitIndex = charstr.IndexOf(cht);
                        if (n == 0)
                        {
                            if (digitIndex != -1)
                            {
                                // Index 9 is '0', so a leading zero is rejected: "05" is false,
                                // while "0" alone passes through the single-character branch.
                                if (digitIndex == 9)
                                {
                                    uncheckint = n + 1;
                                    break;
                                }
                                else
                                {
                                    uncheckint = 0;
                                    continue;
                                }
                            }
                            else if (cht == "-" ||
                              cht == "+")
                            {
                                // A leading sign is accepted, so "-12" and "+7" are true.
                                uncheckint = 0;
                                continue;
                            }
                            else
                            {
                                uncheckint = n + 1;
                                break;
                            }
                        }
                        // From the second character on every position must be a digit; the first
                        // character never reaches here because each of its paths ends in continue
                        // or break.
                        if (digitIndex != -1)
                        {
                            uncheckint = 0;
                        }
                        else
                        {
                            uncheckint = n + 1;
                            break;
                        }
                    }
                }
                else
                {
                    uncheckint = 1;
                }
            }
            // uncheckint stays 0 only when every check passed; any failure leaves it non-zero.
            if (uncheckint == 0)
            {
                return (true);
            }
            return (false);
        }
        /// <summary>
        /// 判断文本是否数字  
        /// </summary>
        /// <param name="oText"></param>
        /// <returns></returns>
        public static bool IsNumberic(string oText)
        {
            // Accepts unsigned digits with at most two decimal places: "12", "12.5" and "12.34"
            // pass, while "12.345", "-1", ".5" and "" fail.
            Regex regex = new Regex(@"^[0-9]+(\.[0-9]{1,2})?$");
            return regex.IsMatch(oText);
        }
        /// <summary>
        /// 返回字符串左边的字符
        /// </summary>
        /// <param name="sSource">原字符串</param>
        /// <param name="iLength">所取字符的数目</param>
        /// <returns></returns>
        public static string Left(string sSource, int iLength)
        {
            // The length is clamped to the string, so Left("abc", 5) gives "abc"; a negative
            // length throws.
            return sSource.Substring(0, iLength > sSource.Length ? sSource.Length : iLength);
        }
        /// <summary>
        /// 返回字符串右边的字符
        /// </summary>
        /// <param name="sSource">原字符串</param>
        /// <param name="iLength">所取字符的数目</param>
        /// <returns></returns>
        public static string Right(string sSource, int iLength)
        {
            //从sSource的右边返回iLength个字符
            return sSource.Substring(iLength > sSource.Length ? 0 : sSource.Length - iLength);
        }
        /// <summary>
        /// 返回字符串中间的字符
        /// </summary>
        /// <param name="sSource">原字符串</param>
        /// <param name="iStart">开始位置的索引</param>
        /// <param name="iLength">所取字符的数目</param>
        /// <returns></returns>
        public static string Mid(string sSource, int iStart, int iLength)
        {
            // The start is clamped to the length and the count to what remains: Mid("abcdef", 4,
            // 5) gives "ef", and a start past the end gives an empty string.
            int istartTemp = iStart > sSource.Length ? sSource.Length : iStart;
            return (sSource.Substring(istartTemp,
                istartTemp + iLength > sSource.Length ? sSource.Length - istartTemp : iLength));

        }

        /// <summary>
        /// 转换为实际长度
        /// </summary>
        /// <param name="strTmp">字符串流</param>
        /// <returns></returns>
        public static int GetByteCount(string strTmp)
        {
            int iCount = 0;
            for (int i = 0; i < strTmp.Length; i++)
            {
                // A char whose UTF-8 form takes 3 bytes counts as 2 and any other char as 1, so
                // "a中" gives 3, not its UTF-8 length of 4.
                if (System.Text.Encoding.UTF8.GetByteCount(strTmp.Substring(i, 1)) == 3)
                {
                    iCount += 2;
                }
                else
                {
                    iCount += 1;
                }
            }
            return iCount;
        }
        #endregion

        #region 其他
        public Image GetImageFromResource(string fileName)
        {
            // Resolves against the assembly of the runtime type, so a subclass reads its own
            // assembly's resources; the name must be the full manifest resource name, and a
            // missing resource yields a null stream that Image.FromStream rejects.
            System.IO.Stream imgStream = this.GetType().Assembly
                .GetManifestResourceStream(fileName);
            return Image.FromStream(imgStream);
        }

        public byte[] GetImageData(string fileName)
        {
            // Both the image and the stream are disposed here; the bytes are re-encoded as BMP
            // whatever the resource's own format.
            using (Image img = this.GetImageFromResource(fileName))
            using (MemoryStream mstream = new MemoryStream())
            {
                img.Save(mstream, ImageFormat.Bmp);
                return mstream.ToArray();
            }
        }    
        #endregion

        #region 根据机构编码获取机构名称
        public static String getJGMCbyJGBM(string JGBM)
        {
            Sys_Company company = new Sys_Company();
            // Delegates to the Sys_Company data service and returns its result as is.
            return company.Sys_Company_GetJGMCbyJGBM(JGBM);
        }
        #endregion

        #region 获得单个汉字拼音首字母

        public static string getPYM(string strHZ)
        {
            Sys_Common sys_Common = new Sys_Common();
            // Each call creates a new Sys_Common and passes the text straight through; getWBM
            // below does the same with Sys_Common_GetWBM.
            return sys_Common.Sys_Common_GetPYM(strHZ);

        }  
        #endregion

        #region 获得单个汉字五笔拼音首字母

        public static string getWBM(string strHZ)
        {
            Sys_Common sys_Common = new Sys_Common();
            return sys_Common.Sys_Common_GetWBM(strHZ);
        }  
        #endregion

        #region 检查当前操作员是否有此操作按钮的权限
        public static bool CheckUserControlIsExist(string strKJNM, string strMCODE)
        {
            DataTable dtRight = new DataTable();
            // The new DataTable is discarded; the check reads the CALRORA_User_Control_Right table
            // of the rights set cached in GetSysCacheItem.Current_User_Right.
            dtRight = GetSysCacheItem.Current_User_Right.Tables["CALRORA_User_Control_Right"];
            DataView dv = new DataView(dtRight);
            // A control right needs a row matching both KJNM and MCODE; the sort does not affect
            // the result, which only depends on at least one row matching.
            dv.RowFilter = "KJNM = '" + strKJNM + "' and MCODE = '" + strMCODE + "'";
            dv.Sort = "MCODE ASC";
            if (dv != null && dv.Table != null && dv.Table.Rows.Count > 0 && dv.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }        
        #endregion

        #region 检查当前操作员是否有菜单权限
        public static bool CheckUserMenuIsExist(string strMCODE)
        {
            DataTable dtRight = new DataTable();
            dtRight = GetSysCacheItem.Current_User_Right.Tables["CALRORA_User_Menu_Right"];
            DataView dv = new DataView(dtRight);
            // Same pattern for menu rights, matching on MCODE alone in CALRORA_User_Menu_Right.
            dv.RowFilter = "MCODE = '" + strMCODE + "'";
            dv.Sort = "MCODE ASC";
            if (dv != null && dv.Table != null && dv.Table.Rows.Count > 0 && dv.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region 检查当前操作员是否有子系统权限
        public static bool CheckSubSystemIsExist(string strMCODE)
        {
            DataTable dtRight = new DataTable();
            dtRight = GetSysCacheItem.Current_User_Right.Tables["CALRORA_User_SubSys_Right"];
            DataView dv = new DataView(dtRight);
            // Same pattern for subsystem rights in CALRORA_User_SubSys_Right.
            dv.RowFilter = "MCODE = '" + strMCODE + "'";
            dv.Sort = "MCODE ASC";
            if (dv != null && dv.Table != null && dv.Table.Rows.Count > 0 && dv.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region 根据开始时间计算执行时长
        /// <summary>
        /// 执行时长
        /// </summary>
        /// <param name="sTime"></param>
        /// <returns></returns>
        public static string TimeSpan(DateTime sTime)
        {
            string elapsedText = "耗时：";
            try
            {
                // Uses local time, so sTime should be local too; 1.23456 seconds elapsed gives
                // "耗时：1.235秒", and if anything fails the text becomes "耗时：秒".
                TimeSpan ts = System.DateTime.Now - sTime;
                elapsedText = elapsedText + Math.Round(ts.TotalSeconds, 3).ToString();
            }
            catch
            { }
            elapsedText = elapsedText + "秒";
            return elapsedText;
        }
        #endregion

        #region 获取卫生专网连通状态
        public static bool StatePing(string StrIp)
        {
            // Host names and IP literals pass; anything CheckHostName cannot classify returns
            // false before a shell is started.
            if (Uri.CheckHostName(StrIp) == UriHostNameType.Unknown)
            {
                return false;
            }
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            process.StartInfo.FileName = "cmd.exe";       //设定程序名
            process.StartInfo.UseShellExecute = false;    //关闭Shell的使用
            process.StartInfo.RedirectStandardError = true; //重定向标准错误
            process.StartInfo.RedirectStandardInput = true;//重定向标准输入
            process.StartInfo.RedirectStandardOutput = true;//重定向标准输出
            process.StartInfo.CreateNoWindow = true;      //设置不显示窗口
            process.Start();   //启动程序
            //向cmd窗口写入命令
            process.StandardInput.WriteLine("ping -n 1 " + StrIp);
            // The exit command ends the shell so that reading its output to the end can return;
            // without it the read would wait on the still-open shell.
            process.StandardInput.WriteLine("exit");

            //获取cmd窗口的输出信息
            string output = process.StandardOutput.ReadToEnd();

            process.Close();
            // Success is recognised only by the literal text "(0% loss)" in the output, so ping
            // output worded differently reports false even when the host answered.
            if (output.IndexOf("(0% loss)") != -1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region 获取系统配置

        /// <summary>
        /// 根据参数名称获取系统参数配置设置值
        /// </summary>
        /// <param name="sCSMC">参数名称（传入Column3）</param>
        /// <returns>系统参数配置设置值</returns>
        public static String GetSysConfigGlobalValue(String sCSMC)
        {
            String RtSZ = String.Empty;
            // With IsInvokeOtherDll equal to "1" the global table is fetched from SysCacheData for
            // the cached JGBM and RYBM; otherwise it comes from the data cache and is copied, so
            // the view is built on a separate instance rather than the cached one.
            DataSet sys3_globalcache = null;
            //区分数据来源
            if (GetSysAppConfigItem.IsInvokeOtherDll == "1")
            {
                SysCacheData olcache = new SysCacheData();
                sys3_globalcache = olcache.GetGlobalData(GetSysCacheItem.JGBM, GetSysCacheItem.RYBM);
            }
            else
            {
                sys3_globalcache = (DataSet)GetSysCacheItem.DataCache.GetCacheData("tab.IxleVan.sys3_globalcache");
                sys3_globalcache = sys3_globalcache.Copy();
            }
            DataView myDView = new DataView(sys3_globalcache.Tables[0]);
            // The subsystem is fixed to '99' in this overload; the three-argument overload takes
            // it as a parameter.
            myDView.RowFilter = "SSXT='99' and CSMC='" + sCSMC + "'";
            // Exactly one row is required; zero or duplicate rows show a message, write the same
            // text to the log file and return an empty string, so callers see a missing value and
            // an empty one alike.
            if (myDView.Count == 1)
            {
                RtSZ = myDView[0]["CSZ"].ToString().Trim();
            }
            else
            {
                MessageBox.Show("系统错误，数据库中配置表的参数“" + sCSMC + "”没有记录，或者有重复记录！请检查！");
                LogTxtHelper txtLog = new LogTxtHelper(GetSysCacheItem.DN_CalroraLogFilePath);
                txtLog.WriteTxtLog("系统错误，数据库中表SYS_CONFIG_GLOBAL的参数“" + sCSMC + "”没有记录，或者有重复记录！请检查！");
            }
            return RtSZ;
        }


        /// <summary>
        /// 根据参数名称获取系统参数配置中指定字段的值
        /// </summary>
        /// <param name="sCSMC">参数名称（传入Column3）</param>
        /// <param name="sTableField">取值字段</param>
        /// <returns>系统参数配置设置值</returns>
        public static String GetSysConfigGlobalValueByTableField(String sCSMC, String sTableField)
        {
            String RtSZ = String.Empty;
            DataSet sys3_globalcache = null;
            //区分数据来源
            if (GetSysAppConfigItem.IsInvokeOtherDll == "1")
            {
                SysCacheData olcache = new SysCacheData();
                sys3_globalcache = olcache.GetGlobalData(GetSysCacheItem.JGBM, GetSysCacheItem.RYBM);
            }
            else
            {
                sys3_globalcache = (DataSet)GetSysCacheItem.DataCache.GetCacheData("tab.IxleVan.sys3_globalcache");
                sys3_globalcache = sys3_globalcache.Copy();
            }
            DataView myDView = new DataView(sys3_globalcache.Tables[0]);
            myDView.RowFilter = "SSXT='99' and CSMC='" + sCSMC + "'";
            if (myDView.Count == 1)
            {
                // Same lookup as GetSysConfigGlobalValue, but returns the column named by
                // sTableField instead of CSZ.
                RtSZ = myDView[0][sTableField].ToString().Trim();
            }
            else
            {
                MessageBox.Show("系统错误，数据库中配置表的参数“" + sCSMC + "”没有记录，或者有重复记录！请检查！");
                LogTxtHelper txtLog = new LogTxtHelper(GetSysCacheItem.DN_CalroraLogFilePath);
                txtLog.WriteTxtLog("系统错误，数据库中表SYS_CONFIG_GLOBAL的参数“" + sCSMC + "”没有记录，或者有重复记录！请检查！");
            }
            return RtSZ;
        }

        #region GetSysConfigGlobalValue
        /// <summary>
        /// GetSysConfigGlobalValue
        /// </summary>
        /// <param name="sCSMC">sCSMC</param>
        /// <param name="sSSXT">sSSXT</param>
        /// <returns>string</returns>
        public static String GetSysConfigGlobalValue(String sCSMC, String sSSXT)
        {
            // An empty sSSXT only shows a message; the lookup still runs with SSXT='' and then
            // also reports the parameter as missing.
            if (string.IsNullOrEmpty(sSSXT))
            {
                MessageBox.Show("系统错误，GetSysConfigGlobalValue方法中，子系统“" + sSSXT + "”传入值不能为空！请检查！");
            }
            String RtSZ = String.Empty;
            DataSet sys3_globalcache = null;
            //区分数据来源
            if (GetSysAppConfigItem.IsInvokeOtherDll == "1")
            {
                SysCacheData olcache = new SysCacheData();
                sys3_globalcache = olcache.GetGlobalData(GetSysCacheItem.JGBM, GetSysCacheItem.RYBM);
            }
            else
            {
                sys3_globalcache = (DataSet)GetSysCacheItem.DataCache.GetCacheData("tab.IxleVan.sys3_globalcache");
                sys3_globalcache = sys3_globalcache.Copy();
            }
            DataView myDView = new DataView(sys3_globalcache.Tables[0]);
            myDView.RowFilter = "SSXT='" + sSSXT + "' and CSMC='" + sCSMC + "'";
            if (myDView.Count == 1)
            {
                RtSZ = myDView[0]["CSZ"].ToString().Trim();
            }
            else
            {
                MessageBox.Show("系统错误，数据库中配置表的子系统“" + sSSXT + "”的参数“" + sCSMC + "”没有记录，或者有重复记录！请检查！");
                LogTxtHelper txtLog = new LogTxtHelper(GetSysCacheItem.DN_CalroraLogFilePath);
                txtLog.WriteTxtLog("系统错误，数据库中表SYS_CONFIG_GLOBAL，子系统“" + sSSXT + "”的参数“" + sCSMC + "”没有记录，或者有重复记录！请检查！");
            }
            return RtSZ;
        }
        #endregion

        #region GetConfigGlobalSynchroUpdateTime
        public static string GetConfigGlobalSynchroUpdateTime(string sTableName)
        {
            string LastUpdateTime = string.Empty;
            DataSet ds = new DataSet();
            // Always reads fresh from SysCacheData whatever IsInvokeOtherDll is, and filters on
            // CSMC alone without SSXT.
            ds = new SysCacheData().GetGlobalData(GetSysCacheItem.JGBM, GetSysCacheItem.RYBM);
            DataTable dt = ds.Tables[0];
            DataRow[] dr = null;
            dr = dt.Select("CSMC = '" + sTableName + "'");
            // No match returns an empty string silently; only duplicates are reported.
            if (dr != null && dr.Length > 0)
            {
                if (dr.Length == 1)
                {
                    // The loop body runs once, since exactly one row matched.
                    foreach (DataRow dr1 in dr)
                    {
                        LastUpdateTime = dr1["CSZ"].ToString();
                    }
                }
                else
                {
                    MessageBox.Show("系统错误，数据库中配置表的参数“" + sTableName + "”有重复记录！请检查！");
                    LogTxtHelper txtLog = new LogTxtHelper(GetSysCacheItem.DN_CalroraLogFilePath);
                    txtLog.WriteTxtLog("系统错误，数据库中表SYS_CONFIG_GLOBAL的“" + sTableName + "”有重复记录！请检查！");
                }
            }
            return LastUpdateTime;
        }
        #endregion

        #region GetStorageSynchroUpdateTime
        public static string GetStorageSynchroUpdateTime(string sTableName)
        {
            string LastUpdateTime = string.Empty;
            DataSet ds = new DataSet();
            // Reads the sync table from the offline XML store; isNull treats a missing set, an
            // empty table or a first cell of "F" as no data, which gives an empty string.
            ds = OfflineHelper.ReadDataFromXML("CalroraStorage_SynchroTable");
            if (!CALRORA_Utility.isNull(ds))
            {
                DataTable dt = ds.Tables[0];
                DataRow[] dr = null;
                // Rows are matched by TableName; the stored table needs the TableName and
                // LastUpdateTime columns that SetStorageSynchroUpdateTime creates.
                dr = dt.Select("TableName = '" + sTableName + "'");
                if (dr != null && dr.Length > 0)
                {
                    if (dr.Length == 1)
                    {
                        foreach (DataRow dr1 in dr)
                        {
                            LastUpdateTime = dr1["LastUpdateTime"].ToString();
                        }
                    }
                    else
                    {
                        // Duplicates show a message but, unlike the global configuration lookups,
                        // are not logged.
                        MessageBox.Show("系统错误，独立存储区WphStorage_SynchroTable中“" + sTableName + "”有重复记录！");
                    }
                }
            }
            return LastUpdateTime;
        }
        #endregion

        #region SetSynchroUpdateTime
        /// <summary>
        /// Updates or inserts one TableName row in the offline sync table, then writes the whole
        /// set back to the XML store.
        /// </summary>
        public static void SetStorageSynchroUpdateTime(string sTableName, string sLastUpdateTime)
        {
            DataSet ds = new DataSet();
            ds = OfflineHelper.ReadDataFromXML("CalroraStorage_SynchroTable");
            DataTable dt = new DataTable();
            if (!CALRORA_Utility.isNull(ds))
            {
                dt = ds.Tables[0];
                DataRow[] dr = null;
                dr = dt.Select("TableName = '" + sTableName + "'");
                if (dr != null && dr.Length > 0)
                {
                    if (dr.Length == 1)
                    {
                        foreach (DataRow dr1 in dr)
                        {
                            dr1.BeginEdit();
                            dr1["TableName"] = sTableName;
                            dr1["LastUpdateTime"] = sLastUpdateTime;
                            dr1.EndEdit();
                        }
                        // dt is the set's own first table, so the edited row is already in ds;
                        // AcceptChanges and the Merge leave that edited data in the set that gets
                        // written.
                        dt.AcceptChanges();
                        ds.Merge(dt);  //--更新数据项--> 注意dataset加载频繁loaddata速度影响
                    }
                    else
                    {
                        MessageBox.Show("系统错误，独立存储区WphStorage_SynchroTable中“" + sTableName + "”有重复记录！");
                    }
                }
                else
                {
                    // A TableName not yet stored is appended as a new row.
                    DataRow drNew = null;
                    drNew = dt.NewRow();
                    drNew["TableName"] = sTableName;
                    drNew["LastUpdateTime"] = sLastUpdateTime;
                    dt.Rows.Add(drNew);
                    ds.Merge(dt);
                }
                // Runs for the update, duplicate and insert paths alike, so with duplicates the
                // set is written back unchanged.
                OfflineHelper.WriteDataToXML(ds, "CalroraStorage_SynchroTable");
            }
            else
            {
                // Also reached when the stored table's first cell is "F", since isNull counts that
                // as empty; the stored table is then replaced by this one-row table.
                DataColumn dc_TableName = new DataColumn();
                dc_TableName.DataType = System.Type.GetType("System.String");
                dc_TableName.Caption = "表名";
                dc_TableName.ColumnName = "TableName";
                dt.Columns.Add(dc_TableName);

                DataColumn dc_LastUpdateTime = new DataColumn();
                dc_LastUpdateTime.DataType = System.Type.GetType("System.String");
                dc_LastUpdateTime.Caption = "最新更新时间";
                dc_LastUpdateTime.ColumnName = "LastUpdateTime";
                dt.Columns.Add(dc_LastUpdateTime);

                DataRow ddr = null;
                ddr = dt.NewRow();
                ddr["TableName"] = sTableName;
                ddr["LastUpdateTime"] = sLastUpdateTime;
                dt.Rows.Add(ddr);

                // The new table is not part of any set yet, so it is merged into a fresh DataSet
                // before writing.
                DataSet ds_new = new DataSet();
                ds_new.Merge(dt);
                OfflineHelper.WriteDataToXML(ds_new, "CalroraStorage_SynchroTable");
            }
        }
        #endregion

        #region GetWebServiceURLConfigValue
        /// <summary>
        /// Reads the key from the application config and trims it; an empty value shows a message
        /// and returns an empty string.
        /// </summary>
        public static String GetWebServiceURLConfigValue(String sWebServiceURLKeyName)
        {
           //先获取Config中的参数
            string sWebServiceURLconfig = ConfigurationHelper.GetAppConfig(sWebServiceURLKeyName).Trim();
            string sWebServiceURL = string.Empty;
            if (string.IsNullOrEmpty(sWebServiceURLconfig))
            {
                MessageBox.Show("系统错误，Config文件中Key名为“" + sWebServiceURLKeyName + "”的值不能为空！");
                return sWebServiceURL;
            }
            if (sWebServiceURLconfig.IndexOf("http://") > -1 || sWebServiceURLconfig.IndexOf("HTTP://") > -1 || sWebServiceURLconfig.IndexOf("https://") > -1 || sWebServiceURLconfig.IndexOf("HTTPS://") > -1)
            { sWebServiceURL = sWebServiceURLconfig; }
            else
            {
                sWebServiceURL = SecurityHelper.Decrypt(sWebServiceURLconfig);
            }
            // The result is trimmed again, which also covers whitespace in decrypted text.
            return sWebServiceURL.Trim();
        }
        #endregion
        #endregion


    }


}
