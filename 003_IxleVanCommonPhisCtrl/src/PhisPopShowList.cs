/*
 * A read-only DevExpress button editor that lets the user pick a row from a table in a modal list
 * dialog. The chosen text goes into the editor and the chosen code into a hidden child TextBox.
 * The table must be supplied through a ZdyInitList overload, which copies it and sets the ready
 * flag; until then the button falls through to the base handler. Pressing the button or Down opens
 * the dialog, and append mode builds "code/" and "text;" lists instead of replacing. Enabled is
 * combined with a permission flag, so either one can disable the control.
 */
using System;
using System.Data;
using System.Drawing;

using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.Utils;

namespace IxleVan.Common.PhisCtrl
{
		#region "  代码框类 "
    /// <summary>
    /// 文本编辑器，自定义编辑器，从列表中选择代码，返回代码和文字
    /// </summary>
    public class PhisPopShowList : DevExpress.XtraEditors.ButtonEdit
		{
            /// <summary>
            /// 列表初始化的方式，
            /// Dazb：直接读取答案专表的专项和问题
            /// Sql:直接用SQL语句初始化
            /// </summary>
            public enum EListInitType { Dazb, Sql }
            /// <summary>
            /// 保存的到数据内容格式
            /// OnlyText：只保存文字
            /// CodeAndText：保存代码|文字
            /// </summary>
            public enum ESaveType { OnlyText, CodeAndText }

            /// <summary>
            /// Holds the code half of the value; it is zero-sized and has no tab stop, and it is
            /// read and written by OnClickButton and ZdyClearValue.
            /// </summary>
            private TextBox txtCode;

            private EListInitType _ListInitType = EListInitType.Dazb;
            /// <summary>
            /// Read only in OnClickButton: with OnlyText the code box is never changed by a pick,
            /// and only the display text is updated.
            /// </summary>
            private ESaveType _SaveType = ESaveType.OnlyText;

            /// <summary>
            /// Starts as an empty table so the dialog always receives a non-null table; each
            /// ZdyInitList call replaces it with a copy of its input.
            /// </summary>
            private DataTable _DataTable = new DataTable();
            
            /// <summary>
            /// Together with a read-only editor, this enables Delete and Backspace clearing in
            /// OnKeyDown.
            /// </summary>
            private bool _AllowNull = true;
            /// <summary>
            /// OnClickButton opens the dialog only when this and _InitOk are both true; otherwise
            /// the base button handling runs.
            /// </summary>
            private bool _UseShowList = true;
            private bool _ListSort = false;
            /// <summary>
            /// Switches OnClickButton from replacing the value to appending each pick to slash- and
            /// semicolon-separated lists.
            /// </summary>
            private bool _AppendType = false;
            /// <summary>
            /// Set to true by either ZdyInitList overload.
            /// </summary>
            private bool _InitOk = false;

            private string _DazbDazx = "";
            private string _DazbWtbh = "";
            private string _InitSql = "";
            private string _CodeField = "";
            private string _DispField = "";
            /// <summary>
            /// Mirrors the code box after a confirmed pick and is emptied by ZdyClearValue.
            /// </summary>
            private string _DataCode = "";

            /// <summary>
            /// This caption and _OtherCode are handed to the dialog on every open.
            /// </summary>
            private string _OtherCaption = "";
            private string _OtherCode = "";
            
            /// <summary>
            /// Filled only by the three-argument ZdyInitList, with an empty entry at index 0 ahead
            /// of the row values, so 3 rows give arrays of length 4.
            /// </summary>
            private string[] _CodeList;
            private string[] _DispList;

            /// <summary>
            /// The control is enabled only while both this permission flag and _ZdyEnabled are
            /// true.
            /// </summary>
            private bool _ZdyRight = true;
            private bool _ZdyEnabled = true;
            private string _sZdyRightCode;

            /*-------------构造函数-------------------*/
            public PhisPopShowList()
            {
                // Layout is suspended while properties are set and the code box is added, then
                // resumed at the end of the constructor.
                this.SuspendLayout();


                // Starts with empty text, which append mode then extends with each pick.
                this.EditValue = "";
                // Read-only by default, so text comes only from the dialog, and Delete and
                // Backspace can clear the value.
                this.Properties.ReadOnly = true;
                this.Properties.Appearance.Font = new System.Drawing.Font("宋体", 11.25F,
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((System.Byte)(134)));
                this.Properties.Appearance.Options.UseFont = true;

                // On focus the handler asks PhisCtrlPubMethod to put the input method into
                // half-width mode.
                this.Enter += new EventHandler(PhisPopShowList_Enter);

                // The code box is added as a child control, with no size and no tab stop.
                this.txtCode = new System.Windows.Forms.TextBox();
                    this.Controls.Add(this.txtCode);
                    txtCode.Location = new System.Drawing.Point(0, 0);
                    txtCode.Name = "txtCode";
                    txtCode.Size = new System.Drawing.Size(0, 0);
                    txtCode.TabStop = false;

                this.ResumeLayout(false);

            }
            /// <summary>
            /// 弹出列表窗口选择
            /// </summary>
            /// <param name="sCode">返回的代码值</param>
            /// <param name="sDisp">返回的文字标签</param>
            /// <returns></returns>
            private bool ShowList(ref string sCode, ref string sDisp)
            {
                // Returns the dialog's ReturnOk flag. sCode and sDisp are overwritten with the
                // dialog's values whenever the dialog returns, even if the pick was cancelled.
                bool bReturnValue = false;
                frmShowList frmList = new frmShowList();
                try
                {
                    // The dialog receives the current table plus the caption and code of the extra
                    // entry.
                    frmList.DataTable = _DataTable;
                    frmList.OtherCaption = _OtherCaption;
                    frmList.OtherCode = _OtherCode;

                    // Blocks until the user closes the list.
                    frmList.ShowDialog();

                    sCode = frmList.ReturnCode;
                    sDisp = frmList.ReturnDisp;
                    bReturnValue = frmList.ReturnOk;
                }
                finally
                {
                    // Disposing in finally releases the form even when showing or reading it
                    // throws; the exception then propagates to the caller.
                    frmList.Dispose();
                }
                return bReturnValue;
            }

        #region "  控制控件获得焦点时，处于半角状态 "
            /// <summary>
            /// 控制控件获得焦点时，处于半角状态
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void PhisPopShowList_Enter(object sender, EventArgs e)
            {
                PhisCtrlPubMethod.SetImeHalf(sender);
            }
        #endregion

        #region "  当按下 Delete,Backspace,下箭头时 执行自定的操作，无返回值 "
            protected override void OnKeyDown(KeyEventArgs e)
            {
                // Down is routed through OnClickButton with the first button, so it obeys the same
                // ready and UseShowList checks. This requires the editor to have at least one
                // button.
                if (e.KeyCode == Keys.Down)
                    this.OnClickButton(new DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs(this.Properties.Buttons[0], this.Properties.Buttons[0].Appearance));
                else if ((_AllowNull && this.Properties.ReadOnly) && ((e.KeyCode == Keys.Delete) || (e.KeyCode == Keys.Back)))
                {
                    // Clearing applies only while the editor is read-only; an editable editor lets
                    // these keys edit the text normally.
                    this.ZdyClearValue();
                }
                // The key still reaches the base handler in every branch.
                base.OnKeyDown(e);
            }
        #endregion

        #region "  单击按钮 "
            protected override void OnClickButton(DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs buttonInfo)
            {
                if (this._UseShowList && this._InitOk)
                {
                    bool bSelected = false;
                    // Working copies start from the current values, so a cancelled dialog leaves
                    // both the code box and the text unchanged.
                    string oSaveCode = txtCode.Text;
                    string oSaveDisp = this.Text;
                    
                    string sCode="";
                    string sDisp="";

                    if (ShowList(ref sCode, ref sDisp))
                    {
                        bSelected = true;
                        if (!_AppendType)
                        {
                            // In replace mode the code is taken only when codes are saved, while
                            // the text is always replaced.
                            if (_SaveType != ESaveType.OnlyText)
                                oSaveCode = sCode;
                            oSaveDisp = sDisp;
                        }
                        else
                        {                            
                            if (_SaveType != ESaveType.OnlyText)
                            {
                                if (oSaveCode != null && oSaveCode != "")
                                {
                                    // Wrapping both sides in slashes matches whole codes only.
                                    // With stored "1/12/", picking "2" searches "/1/12/" for
                                    // "/2/", finds nothing, and appends to give "1/12/2/". Picking
                                    // "12" finds "/12/", so neither list changes.
                                    if (("/"+oSaveCode).IndexOf("/"+sCode+"/") == -1)
                                    {
                                        oSaveCode = oSaveCode + sCode + "/";
                                        oSaveDisp = oSaveDisp + sDisp + ";";
                                    }
                                }
                                else 
                                {
                                    // When there are no codes yet, the first pick starts both
                                    // lists; concatenating a null string in C# yields just the
                                    // appended text.
                                    oSaveCode = oSaveCode + sCode + "/";
                                    oSaveDisp = oSaveDisp + sDisp+ ";";
                                }
                            }
                            else  
                            {
                                // Text-only append has no duplicate check, so picking the same row
                                // twice adds its text twice.
                                oSaveDisp = oSaveDisp + sDisp + ";";
                            }                            
                        }
                    }

                    // Values are written back only after a confirmed pick; _DataCode and the code
                    // box are then kept identical.
                    if (bSelected)
                    {
                        this._DataCode = oSaveCode;
                        this.txtCode.Text = oSaveCode;
                        this.Text = oSaveDisp;
                    }

                    // The caret is moved to the end of the text when the control can take focus.
                    if (this.CanFocus)
                        this.Select(this.Text.Length, 0);
                }
                else
                    base.OnClickButton(buttonInfo);                
            }    
        #endregion


		/*-------------属性-------------------*/
             /// <summary>
             /// 代码TextBox
             /// </summary>
             [Category("自定义属性")]
             [Description("存代码的Box")]
             [Browsable(false)]
             [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
             public TextBox ZdyCodeBox
             {
                 get { return txtCode; }
                 // The setter only swaps the reference; later picks and clears use the new box,
                 // and the box added in the constructor remains a child control.
                 set { txtCode = value; }
             }

             [Category("自定义属性")]
             [Description("是否允许为空")]
             [DefaultValue(true)]
             public bool ZdyAllowNull
             {
                 get { return _AllowNull; }
                 set { _AllowNull = value; }
             }
            /// <summary>
            /// 追加模式
            /// 
            /// </summary>
             [Category("自定义属性")]
             [Description("是否追加模式")]
             [DefaultValue(false)]
             public bool ZdyAppendType
             {
                 get { return _AppendType; }
                 set { _AppendType = value; }
             }

             /// <summary>
             /// 该控件是否可以编辑值
             /// </summary>
             [Category("自定义属性")]
             [Description("控制是否允许编辑控件文本")]
             [DefaultValue(true)]
             public bool ZdyReadOnly
             {
                 // Maps straight to Properties.ReadOnly. Setting it to false turns off Delete and
                 // Backspace clearing, because OnKeyDown requires read-only.
                 get { return this.Properties.ReadOnly; }
                 set { this.Properties.ReadOnly = value; }
             }
             /// <summary>
             /// 列表初始化方式
             /// </summary>
             [Category("自定义属性")]
             [Description("初始化列表的方法")]
             [DefaultValue(EListInitType.Dazb)]
             public EListInitType ZdyListInitType
             {
                 get { return _ListInitType; }
                 set { _ListInitType = value; }
             }
             /// <summary>
             /// 排序
             /// </summary>
             [Category("自定义属性")]
             [Description("是否需要将列表数据的代码值转换为整型排序")]
             [DefaultValue(false)]
             public bool ZdyListSort
             {
                 get { return _ListSort; }
                 set { _ListSort = value; }
             }
             /// <summary>
             /// 专项编号
             /// </summary>
             [Category("自定义属性")]
             [Description("答案专表的专项编号")]
             [DefaultValue("")]
             public string ZdyListDazbDazx
             {
                 get { return _DazbDazx; }
                 set { _DazbDazx = value; }
             }
             /// <summary>
             /// 问题编号
             /// </summary>
             [Category("自定义属性")]
             [Description("答案专表的问题编号")]
             [DefaultValue("")]
             public string ZdyListDazbWtbh
             {
                 get { return _DazbWtbh; }
                 set { _DazbWtbh = value; }
             }
             /// <summary>
             /// SQL语句
             /// </summary>
             [Category("自定义属性")]
             [Description("初始化列表的SQL语句")]
             [DefaultValue("")]
             public string ZdyListInitSql
             {
                 get { return _InitSql; }
                 set { _InitSql = value; }
             }
             /// <summary>
             /// 是否显示选择列表
             /// </summary>
             [Category("自定义属性")]
             [Description("是否使用ShowList")]
             [DefaultValue(true)]
             public bool ZdyUseShowList
             {
                 get { return _UseShowList; }
                 set { _UseShowList = value; }
             }

             /// <summary>
             /// 允许输入框的标题
             /// </summary>
             [Category("自定义属性")]
             [Description("允许输入项的标题")]
             [DefaultValue("")]
             public string ZdyOtherCaption
             {
                 get { return _OtherCaption; }
                 set { _OtherCaption = value; }
             }
             /// <summary>
             /// 允许输入项代码
             /// </summary>
             [Category("自定义属性")]
             [Description("允许输入项的代码")]
             [DefaultValue("")]
             public string ZdyOtherCode
             {
                 get { return _OtherCode; }
                 set { _OtherCode = value; }
             }

             /// <summary>
             /// 列表代码字段名
             /// </summary>
             [Category("自定义属性")]
             [Description("代码字段名")]
             [DefaultValue("")]
             public string ZdyCodeField
             {
                 get { return _CodeField; }
                 set { _CodeField = value; }
             }
             /// <summary>
             /// 列表显示字段名
             /// </summary>
             [Category("自定义属性")]
             [Description("显示字段名")]
             [DefaultValue("")]
             public string ZdyDispField
             {
                 get { return _DispField; }
                 set { _DispField = value; }
             }
             /// <summary>
             /// 列表数据集
             /// </summary>
             [Category("自定义属性")]
             [Description("单选题列表数据集")]
             [Browsable(false)]
             public DataTable ZdyDataTable
             {
                 // Returns the control's internal copy, so rows changed through it are what the
                 // dialog shows next time.
                 get { return _DataTable; }
             }

             /// <summary>
             /// 保存模式
             /// </summary>
             [Category("自定义属性")]
             [Description("需要保存的数据种类")]
             [DefaultValue(ESaveType.OnlyText)]
             public ESaveType ZdySaveType
             {
                 get { return _SaveType; }
                 set { _SaveType = value; }
             }
             /// <summary>
             /// 初始化该控件使用的列表数据集
             /// </summary>
             /// <param name="dtInput">输入的数据集参数</param>
             /// <param name="CodeField">列表代码字段名</param>
             /// <param name="DispField">列表显示字段名</param>
             public void ZdyInitList(DataTable dtInput, string CodeField, string DispField)
             {
                 // DataTable.Copy duplicates structure and rows, so later changes to the caller's
                 // table do not reach the list.
                 _DataTable = dtInput.Copy();
                                
                 // One extra slot is reserved for the empty entry. Two rows A and B give a code
                 // array of {"", codeA, codeB}.
                 _CodeList = new string[_DataTable.Rows.Count + 1];
                 _DispList = new string[_DataTable.Rows.Count + 1];
                 _CodeList[0] = "";
                 _DispList[0] = "";
                 
                 // The ready flag is set before the loop. A column name missing from the table
                 // makes the row indexer throw after the table and flag are already set.
                 _InitOk = true;
                 int ic = 0;
                 foreach (DataRow dr in _DataTable.Rows)
                 {
                     // ToString turns a DBNull cell into an empty string.
                     _CodeList[ic + 1] = dr[CodeField].ToString();
                     _DispList[ic + 1] = dr[DispField].ToString();
                     ic++;
                 }
             }

             /// <summary>
             /// 用输入的数据集初始化该列表
             /// </summary>
             /// <param name="dtInput">输入的数据集参数</param>
             public void ZdyInitList(DataTable dtInput)
             {
                 // This overload leaves _CodeList and _DispList as they were, so they keep earlier
                 // contents or stay null.
                 _DataTable = dtInput.Copy();
                 _InitOk = true;
             }

            /// <summary>
            /// 清除该控件的值
            /// </summary>
             public void ZdyClearValue()
             {
                 // Clears the saved code, the code box and the display text. _AllowNull is not
                 // checked here, so callers can always clear.
                 this._DataCode = "";
                 if (txtCode.Text != "")
                 {
                     txtCode.Text = "";                    
                 }
                 if (this.Text != "")
                 {
                     this.Text = "";
                 }
             }

             #region "  控制权限 "
             /// <summary>
             /// 该控件的权限控制代码
             /// </summary>
             [Category("自定义属性")]
             [Description("控件权限控制代码")]
             [DefaultValue("")]
             public string ZdyRightCode
             {
                 get { return _sZdyRightCode; }
                 set { _sZdyRightCode = value; }
             }
             /// <summary>
             /// 控制该控件是否允许使用
             /// </summary>
             [Category("自定义属性")]
             [Description("控件权限控制")]
             [DefaultValue(true)]
             public bool ZdyRight
             {
                 get { return _ZdyRight; }
                 // Changing the permission re-evaluates the base Enabled immediately, but it
                 // raises neither change event.
                 set { _ZdyRight = value; setZdyEnable(); }
             }
            /// <summary>
            /// 设置控件的Enable
            /// </summary>
             protected void setZdyEnable()
             {
                 // Either flag being false disables the control. For example, ZdyRight false with
                 // Enabled true gives disabled, and setting ZdyRight back to true re-enables it
                 // without touching _ZdyEnabled.
                 base.Enabled = _ZdyRight && _ZdyEnabled;
             }

             /// <summary>
             /// 控制该控件是否允许使用
             /// </summary>
             [Category("自定义属性")]
             [Description("是否可以使用，控件权限控制影响")]
             [DefaultValue(true)]
             public new bool Enabled
             {
                 // Returns the combined state, so reading Enabled right after setting it true can
                 // still give false while the permission is off.
                 get { return base.Enabled; }
                 set
                 {
                     // Both events fire on every set of Enabled, even when the value does not
                     // change, with Changing before the flag update and Changed after.
                     if (this.ZdyRihgtChanging != null) ZdyRihgtChanging(this, new System.EventArgs());
                     _ZdyEnabled = value; setZdyEnable();  
                     if (this.ZdyRihgtChanged != null) ZdyRihgtChanged(this, new System.EventArgs());
                 }
             }

             /// <summary>
             /// 该控件权限发升变化后触发
             /// </summary>
             [Category("自定义事件")]
             [Description("控件权限发生变化后触发")]
             [ToolboxItem(true), Browsable(true)]
             public event EventHandler ZdyRihgtChanged;

             /// <summary>
             /// 该控件权限发升变化前触发
             /// </summary>
             [Category("自定义事件")]
             [Description("控件权限发升变化前触发")]
             [ToolboxItem(true), Browsable(true)]
             public event EventHandler ZdyRihgtChanging;
            #endregion
		}
		#endregion

		#region "  历史数据分页查询控件 "
    /// <summary>
    /// 用于引发分页事件的委托
    /// </summary>
    public delegate void EventPagingHandler(EventPageChangedArg e);
		#endregion
}
