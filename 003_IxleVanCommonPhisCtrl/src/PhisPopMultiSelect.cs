/*
 * A DevExpress popup editor that lets the user tick several items in a checked list and stores the
 * choice as a code string plus a display text. ZdyInitList fills the list and two arrays of codes
 * and display texts that share the list's item indexes. Opening the popup rebuilds the ticks from
 * the hidden code box and the editor text through _SetListValue. Closing it normally writes the
 * ticks back through _GetListValue, while Cancel clears _SelectOk so the old ticks are restored
 * instead. An optional "other" item carries free text, an exclusive item gives way when other
 * items are also ticked, and Enabled is combined with a rights flag.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace IxleVan.Common.PhisCtrl
{
    /// <summary>
    /// popPanel is the popup content, and txtCode is a zero-size child that keeps the code string
    /// between popups. txtCode.Text and the editor's Text together form the stored value that the
    /// popup reads and writes.
    /// </summary>
    public class PhisPopMultiSelect : PopupContainerEdit
    {
        /// <summary>
        /// 存代码值
        /// </summary>
        private TextBox txtCode;
        /// <summary>
        /// 列表框
        /// </summary>
        private PopupContainerControl popPanel;
        /// <summary>
        /// 选择列表
        /// </summary>
        private CheckedListBoxControl cklSelect;
        /// <summary>
        /// 列表框下面部分显示
        /// </summary>
        private Panel paBottom;
        /// <summary>
        /// 内部虚线
        /// </summary>
        private Panel paLine;
        /// <summary>
        /// 选择框
        /// </summary>
        private TextBox txtSelect;
        /// <summary>
        /// 选择
        /// </summary>
        private Label labSelect;
        /// <summary>
        /// 其它描述
        /// </summary>
        private TextBox txtQt;
        /// <summary>
        /// 其它
        /// </summary>
        private Label labQt;
        /// <summary>
        /// 取消
        /// </summary>
        private Button btCancel;
        /// <summary>
        /// 确定按扭
        /// </summary>
        private Button btOk;
        /// <summary>
        /// 索引对应列表代码值
        /// </summary>
        private string[] _CodeList;
        /// <summary>
        /// 索引对应列表内容
        /// </summary>
        private string[] _DispList;
        /// <summary>
        /// Backing field for ZdyRightCode. It starts as null, while the other string fields start
        /// as "".
        /// </summary>
        private string _sZdyRightCode;
        public enum EListInitType                       //调入列表集数据类型
        {
            Dazb,                       //使用答案专表
            Sql                         //SQL语法根里面
        }
        public enum EListSortType                       //列表排序类型
        {
            Not,                    //不排序
            Asc,                    //正序
            Desc                    //反序
        }
        //枚举类型
        /// <summary>
        /// 列表数据类型
        /// </summary>
        private EListInitType _ListInitType = EListInitType.Dazb;
        /// <summary>
        /// 列表数据的列表顺序
        /// </summary>
        private EListSortType _ListSortType = EListSortType.Not;
        /// <summary>
        /// 列表数据
        /// </summary>
        private DataTable _DataTable = new DataTable();
        //基础属性
        /// <summary>
        /// 是否允许为空
        /// </summary>
        private bool _AllowNull = true;
        /// <summary>
        /// 是否允许使用
        /// </summary>
        private bool _UseSelect = true;
        /// <summary>
        /// 是否需要排序
        /// </summary>
        private bool _ListSort = false;
        /// <summary>
        /// 选择是否可用
        /// </summary>
        private bool _SelectOk = true;
        //列表属性
        /// <summary>
        /// 问题代码
        /// </summary>
        private string _DazbDazx = "";
        /// <summary>
        /// 问题编号
        /// </summary>
        private string _DazbWtbh = "";
        /// <summary>
        /// 数据集查询SQL语句
        /// </summary>
        private string _InitSql = "";
        //字段分配
        /// <summary>
        /// 排他项目代码
        /// </summary>
        private string _ExcludeCode = "";
        /// <summary>
        /// 其它特定代码
        /// </summary>
        private string _OtherCode = "";
        /// <summary>
        /// 最大允许选择的个数
        /// </summary>
        private int _MaxSelectCount = 0;
        /// <summary>
        /// 代码字段名
        /// </summary>
        private string _CodeField = "";
        /// <summary>
        /// 显示字段名
        /// </summary>
        private string _DispField = "";
        /// <summary>
        /// 上一次的选择结果
        /// </summary>
        private string _DataCode = "";
        /// <summary>
        /// 上一次的选择结果
        /// </summary>
        private string _DataText = "";
        /// <summary>
        /// 控制权限
        /// </summary>
        private bool _ZdyRight = true;
        /// <summary>
        /// 是否可用
        /// </summary>
        private bool _ZdyEnabled = true;
        /// <summary>
        /// CreatePopControls runs before anything else, so popPanel and its children exist before
        /// the Layout handler first touches them.
        /// </summary>
        public PhisPopMultiSelect()
        {
            CreatePopControls();         //加载下拉选择列表
            this.SuspendLayout();        //开始创建控件
            // An empty text and an empty code box make _SetListValue treat the control as having
            // no earlier selection.
            this.EditValue = "";         //初始值为""
            this.Properties.Appearance.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Properties.Appearance.Options.UseFont = true;//选项使用字体
            this.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.Properties.ReadOnly = false;             //可编辑
            this.Properties.ShowPopupCloseButton = false;           //是否显示关闭按紐
            this.Properties.ShowPopupShadow = false;                //是否显示阴影
            // With HideTextEditor the user cannot type into the editor, so its text comes only
            // from _GetListValue. This is also the style in which the other-text box can be shown
            // and in which _GetListValue replaces the text rather than appending to it.
            this.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;//文本显示方式为不可编辑
            this.Size = new System.Drawing.Size(353, 20);        //大小
            // These handlers form the popup round trip: Popup rebuilds the ticks from the stored
            // value, and Closed either commits or restores them.
            this.Closed += new DevExpress.XtraEditors.Controls.ClosedEventHandler(popEdit_Closed);
            this.Popup += new EventHandler(popEdit_Popup);
            this.Layout += new LayoutEventHandler(this.PhisPopMultiSelect_Layout);
            this.Enter += new EventHandler(PhisPopMultiSelect_Enter);
            // The code box is zero-size and skipped by Tab, so it is never seen. It only holds the
            // '/'-joined codes that _GetListValue writes and _SetListValue reads, and ZdyCodeBox
            // exposes it.
            txtCode = new TextBox();                        //创建代码框
            this.Controls.Add(txtCode);
            txtCode.Location = new System.Drawing.Point(0, 0);
            txtCode.Name = "txtCode";
            txtCode.Size = new System.Drawing.Size(0, 0);
            txtCode.TabStop = false;
            this.ResumeLayout(false);                       //创建完成控件
        }
        /// <summary>
        /// Builds the popup: a multi-column checked list above a one-pixel separator and a bottom
        /// strip. The strip holds a code-entry box, the hidden other-text box, and the OK and
        /// Cancel buttons.
        /// </summary>
        private void CreatePopControls()
        {
            //初始化
            popPanel = new PopupContainerControl();
            cklSelect = new CheckedListBoxControl();
            paBottom = new Panel();
            paLine = new Panel();
            txtSelect = new TextBox();
            labSelect = new Label();
            txtQt = new TextBox();
            labQt = new Label();
            btCancel = new Button();
            btOk = new Button();
            ((System.ComponentModel.ISupportInitialize)(popPanel)).BeginInit();
            popPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cklSelect)).BeginInit();
            // The Fill list is added before the two Bottom-docked panels. WinForms docks the
            // last-added control first, so paBottom takes the very bottom, paLine sits above it,
            // and the list fills the rest.
            popPanel.Controls.Add(cklSelect);
            popPanel.Controls.Add(paLine);
            popPanel.Controls.Add(paBottom);
            popPanel.Location = new System.Drawing.Point(0, -10);
            popPanel.MinimumSize = new System.Drawing.Size(350, 200);
            popPanel.Name = "popPanel";
            popPanel.Size = new System.Drawing.Size(350, 200);
            //缺省列表选择项目
            cklSelect.BorderStyle = BorderStyles.NoBorder;
            // A single click toggles an item's tick, without first selecting it.
            cklSelect.CheckOnClick = true;
            cklSelect.Dock = DockStyle.Fill;
            cklSelect.Location = new System.Drawing.Point(0, 0);
            cklSelect.MultiColumn = true;
            cklSelect.Name = "cklSelect";
            cklSelect.TabIndex = 0;
            //水平分割线
            paLine.BorderStyle = BorderStyle.FixedSingle;
            paLine.Dock = DockStyle.Bottom;
            paLine.Location = new System.Drawing.Point(0, 166);
            paLine.Name = "paLine";
            // A one-pixel-high panel with a single border draws the horizontal separator line.
            paLine.Size = new System.Drawing.Size(350, 1);
            paLine.TabIndex = 2;
            //缺省操作区域
            paBottom.Controls.Add(txtSelect);
            paBottom.Controls.Add(labSelect);
            paBottom.Controls.Add(txtQt);
            paBottom.Controls.Add(labQt);
            paBottom.Controls.Add(btCancel);
            paBottom.Controls.Add(btOk);
            paBottom.Dock = DockStyle.Bottom;
            paBottom.ForeColor = System.Drawing.SystemColors.ControlText;
            paBottom.Location = new System.Drawing.Point(0, 167);
            paBottom.Name = "paBottom";
            paBottom.Size = new System.Drawing.Size(350, 33);
            paBottom.TabIndex = 1;
            txtSelect.Location = new System.Drawing.Point(45, 5);
            txtSelect.Name = "txtSelect";
            txtSelect.Size = new System.Drawing.Size(40, 24);
            txtSelect.TabIndex = 0;
            // Typing an item's code here and pressing Enter toggles that item, so the list can be
            // used from the keyboard.
            txtSelect.KeyDown += new KeyEventHandler(this.txtSelect_KeyDown);
            labSelect.AutoSize = false;
            labSelect.Location = new System.Drawing.Point(3, 9);
            labSelect.Name = "labSelect";
            labSelect.Size = new System.Drawing.Size(37, 15);
            labSelect.TabIndex = 4;
            labSelect.Text = "选择";
            labSelect.TextAlign = System.Drawing.ContentAlignment.TopRight;
            txtQt.Location = new System.Drawing.Point(134, 5);
            txtQt.Name = "txtQt";
            txtQt.Size = new System.Drawing.Size(125, 24);
            txtQt.TabIndex = 1;
            // The other-text box and its label start hidden. _SetQtxxVisible shows them only when
            // an other code is set and the text editor is hidden.
            txtQt.Visible = false;
            txtQt.KeyDown += new KeyEventHandler(this.txtQt_KeyDown);
            // The KeyPress handler refuses '(', ')' and ';', because those characters delimit the
            // display text that _SetListValue later parses.
            txtQt.KeyPress += new KeyPressEventHandler(this.txtQt_KeyPress);
            labQt.AutoSize = false;
            labQt.Location = new System.Drawing.Point(94, 9);
            labQt.Name = "labQt";
            labQt.Size = new System.Drawing.Size(37, 15);
            labQt.TabIndex = 2;
            labQt.Text = "其它";
            labQt.TextAlign = System.Drawing.ContentAlignment.TopRight;
            labQt.Visible = false;
            // Anchoring the buttons to the top-right keeps them at the right edge when the Layout
            // handler widens popPanel past 350.
            btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            btCancel.Location = new System.Drawing.Point(305, 5);
            btCancel.Name = "btCancel";
            btCancel.Size = new System.Drawing.Size(45, 25);
            btCancel.TabIndex = 3;
            btCancel.Text = "取消";
            btCancel.Click += new System.EventHandler(this.btCancel_Click);
            btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            btOk.Location = new System.Drawing.Point(260, 5);
            btOk.Name = "btOk";
            btOk.Size = new System.Drawing.Size(45, 25);
            btOk.TabIndex = 2;
            btOk.Text = "确定";
            btOk.Click += new System.EventHandler(this.btOk_Click);
            // ZdyUseSelect can set PopupControl to null and later restore popPanel.
            Properties.PopupControl = popPanel;      //是否为弹出列表
            Properties.PopupSizeable = false;            //列表项是否可大小调整
            this.Controls.Add(popPanel);
            ((System.ComponentModel.ISupportInitialize)(this.popPanel)).EndInit();
            this.popPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cklSelect)).EndInit();
        }
        //设置代码项
        private void _GetListValue()
        {
            // Turns the current ticks into the value. Each ticked code is followed by '/', and
            // each display text by ';'. For example, ticking codes 1 and 3 with texts A and C
            // gives the code "1/3/" and the text "A;C;".
            String sCode = "";
            String sText = "";
            int iCount = 0;
            int iExcludeIndex = 0;
            bool bExcludeChecked = false;
            // When other text has been typed, its delimiters are stripped first. If anything is
            // left, the other item is ticked automatically, so typed text is never dropped for
            // lack of a tick.
            if ((_OtherCode != "") && (txtQt.Text.Trim() != ""))
            {//特殊填写项目处理
                //参数检验
                if (txtQt.Text.IndexOf("(") >= 0)
                {
                    // The KeyPress filter only stops typed characters. Removing them here also
                    // covers pasted text and keeps the display text splittable on ';'.
                    txtQt.Text = txtQt.Text.Replace("(", "");
                }
                if (txtQt.Text.IndexOf(")") >= 0)
                {
                    txtQt.Text = txtQt.Text.Replace(")", "");
                }
                if (txtQt.Text.IndexOf(";") >= 0)
                {
                    txtQt.Text = txtQt.Text.Replace(";", "");
                }
                string sQtBefor = txtQt.Text.Trim();
                if (sQtBefor != "")
                {
                    for (int i = 0; i < cklSelect.Items.Count; i++)
                    {
                        // This matches against the first four characters of the item value, which
                        // hold the padded code from ZdyInitList. An other code longer than four
                        // characters therefore never matches here.
                        if (_OtherCode == cklSelect.Items[i].Value.ToString().Substring(0, 4).Trim())
                        {
                            cklSelect.Items[i].CheckState = CheckState.Checked;
                            break;
                        }
                    }
                }
            }
            // The comparison is greater than zero only for a non-empty exclusive code. Null sorts
            // before "", so a null code skips the check.
            if (String.Compare(_ExcludeCode, "") > 0)
            {//检查排他项目
                // This pass counts every ticked item, including the exclusive one, and remembers
                // where the exclusive item is.
                for (int i = 0; i < cklSelect.Items.Count; i++)
                {
                    if (cklSelect.Items[i].CheckState != CheckState.Checked)
                    {
                        continue;
                    }
                    iCount++;
                    if (_ExcludeCode == _CodeList[i])
                    {
                        iExcludeIndex = i;
                        bExcludeChecked = true;
                    }
                }
            }
            if (bExcludeChecked)
            {
                // If the exclusive item is the only tick, it stays, and any other text is cleared
                // unless the exclusive item is itself the other item. For example, with exclusive
                // plus two more ticked (iCount 3), the exclusive item is unticked and the other
                // two remain.
                if (iCount == 1)
                {
                    if (_ExcludeCode != _OtherCode)
                    {
                        txtQt.Text = "";
                    }
                }
                else
                {
                    cklSelect.Items[iExcludeIndex].CheckState = CheckState.Unchecked;
                    if (_ExcludeCode == _OtherCode)
                    {
                        txtQt.Text = "";
                    }
                }
            }
            // The counter is reused here to count ticks actually written, for the maximum check
            // below.
            iCount = 0;
            for (int i = 0; i < cklSelect.Items.Count; i++)
            {
                if (cklSelect.Items[i].CheckState != CheckState.Checked)
                {
                    continue;
                }
                iCount++;
                sCode = sCode + _CodeList[i] + "/";
                // Only the other item carries its typed text, in brackets. With display "Other"
                // and text "abc", the segment is "Other(abc);".
                if (((_OtherCode != "") && (txtQt.Text.Trim() != "")) && (_OtherCode == _CodeList[i]))
                {
                    sText = sText + _DispList[i] + "(" + txtQt.Text.Trim() + ");";
                }
                else
                {
                    sText = sText + _DispList[i] + ";";
                }
                // With a maximum of 2 and four items ticked, only the first two in list order are
                // written. The extra ticks stay visible until _SetListValue next rebuilds the
                // list.
                if ((_MaxSelectCount > 0) && (iCount >= _MaxSelectCount))
                {
                    break;
                }
            }
            if (_DataCode != sCode)
            {
                _DataCode = sCode;
            }
            // In Standard style the new display texts are appended to whatever text is already in
            // the editor, and the code box is left unchanged. Otherwise both the code box and the
            // text are replaced.
            if (this.Properties.TextEditStyle == TextEditStyles.Standard)
            {
                if (sText != "")
                {
                    this.Text = this.Text + sText;
                }
            }
            else
            {
                this.txtCode.Text = sCode;
                if (this.Text != sText)
                {
                    this.Text = sText;
                }
            }
            // This snapshot lets _SetListValue tell whether the text was changed from outside
            // since the last commit.
            _DataText = this.Text;
        }
        //显示代码项
        private void _SetListValue()
        {
            // Rebuilds the ticks and the other text from txtCode.Text and this.Text, the reverse
            // of _GetListValue.
            int i = 0;
            // In Standard style every popup starts with no ticks, which matches _GetListValue
            // appending the new choice to the existing text.
            if (this.Properties.TextEditStyle == TextEditStyles.Standard)
            {//不允许修改
                for (i = 0; i < cklSelect.Items.Count; i++)
                {
                    cklSelect.Items[i].CheckState = CheckState.Unchecked;
                }
            }
            else
            {
                // The shortcut applies only with no maximum while committing. It skips the rebuild
                // when nothing is stored, or when the code box and text still equal the last
                // snapshot, so the previous ticks stay as they are. After Cancel, or when a
                // maximum is set, the list is always rebuilt.
                if ((_MaxSelectCount == 0) && (_SelectOk))
                {
                    if (((_DataCode == null) || (_DataCode == "")) && (txtCode.Text == ""))
                    {
                        return;
                    }
                    if ((txtCode.Text == _DataCode) && (this.Text == _DataText))
                    {
                        return;
                    }
                }
                for (i = 0; i < cklSelect.Items.Count; i++)
                {
                    cklSelect.Items[i].CheckState = CheckState.Unchecked;
                }
                txtQt.Text = "";
                // The current value becomes the new snapshot before parsing, so later comparisons
                // use it.
                _DataCode = txtCode.Text;
                _DataText = this.Text;
                if ((_DataCode != null) && (_DataCode.Length > 0))
                {
                    // Every code ends with '/', so Split leaves one empty last element, and the
                    // loop stops before it. For example, "1/3/" splits into "1", "3" and "", and i
                    // runs from 0 to 1.
                    string[] sListValue = _DataCode.Split('/');
                    // The i-th text segment is taken to belong to the i-th code. That holds for
                    // values written by _GetListValue in HideTextEditor style, which emits both in
                    // the same order.
                    string[] sListText = this.Text.Split(';');
                    for (i = 0; i < sListValue.Length - 1; i++)
                    {
                        for (int j = 0; j < cklSelect.Items.Count; j++)
                        {
                            if (sListValue[i] == _CodeList[j])
                            {
                                cklSelect.Items[j].CheckState = CheckState.Checked;
                                if ((_OtherCode != "") && (_OtherCode == _CodeList[j])) //显示特殊填写的内容
                                {
                                    int iLen = _DispList[j].Length;
                                    if (sListText[i].Length > _DispList[j].Length)
                                    {
                                        // The bracketed text is cut out by position. With display
                                        // "Other" (iLen 5) and segment "Other(abc)" (length 10),
                                        // Substring(6, 3) gives "abc".
                                        txtQt.Text = sListText[i].Substring(iLen + 1, sListText[i].Length - iLen - 2).Trim();
                                    }
                                    else
                                    {
                                        txtQt.Text = "";
                                    }
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
        //设置其他的显示
        private void _SetQtxxVisible()
        {
            // While the control is read-only, visibility is left unchanged. Setting ZdyOtherCode
            // while read-only therefore keeps the box hidden until ZdyReadOnly or
            // ZdyTextEditStyles is set again with read-only off.
            if (this.Properties.ReadOnly)
            {
                return;
            }
            if ((this.Properties.TextEditStyle == TextEditStyles.HideTextEditor) && (_OtherCode != null && _OtherCode != ""))
            {
                labQt.Visible = true;
                txtQt.Visible = true;
            }
            else
            {
                labQt.Visible = false;
                txtQt.Visible = false;
            }
        }

        #region 公共方法
        /// <summary>
        /// The popup follows the editor's width once it is wider than 353, the constructor's
        /// default width; otherwise it drops back to its 350 minimum. Height is held at 200 or
        /// more, and the editor's font is copied to the popup parts on every layout.
        /// </summary>
        private void PhisPopMultiSelect_Layout(object sender, LayoutEventArgs e)
        {
            if (this.Width > 353)
            {
                popPanel.Width = this.Width;
            }
            else
            {
                popPanel.Width = popPanel.MinimumSize.Width;
            }
            if (popPanel.Height < 200)
            {
                popPanel.Height = 200;
            }
            //字体
            popPanel.Appearance.Font = this.Font;
            popPanel.Appearance.Options.UseFont = true;
            cklSelect.Appearance.Font = this.Font;
            cklSelect.Appearance.Options.UseFont = true;
            paBottom.Font = this.Font;
        }
        private void PhisPopMultiSelect_Enter(object sender, EventArgs e)
        {
            PhisCtrlPubMethod.SetImeHalf(sender);
        }
        //使用向下键显示列表
        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            // The Down arrow opens the popup if it is closed. The base handler still runs
            // afterwards.
            if (e.KeyCode == Keys.Down)
            {//显示列表缺省选择
                if (!this.IsPopupOpen)
                {
                    this.ShowPopup();
                }
            }
            base.OnPreviewKeyDown(e);
        }
        private void btOk_Click(object sender, EventArgs e)
        {
            // _SelectOk is still true from the Popup handler, so closing here makes popEdit_Closed
            // commit through _GetListValue.
            this.ClosePopup();
        }
        private void btCancel_Click(object sender, EventArgs e)
        {
            // Clearing the flag before closing makes popEdit_Closed restore the ticks instead of
            // committing them.
            _SelectOk = false;
            this.ClosePopup();
        }
        private void popEdit_Popup(Object sender, EventArgs e)
        {
            // The focus goes to the code-entry box so the user can type at once. Resetting
            // _SelectOk means any close other than Cancel, such as clicking outside the popup,
            // commits the ticks.
            txtSelect.Focus();
            _SelectOk = true;
            _SetListValue();
        }
        private void popEdit_Closed(object sender, DevExpress.XtraEditors.Controls.ClosedEventArgs e)
        {
            // In Standard style a cancelled popup is neither committed nor restored. Its ticks are
            // cleared on the next popup anyway.
            if (_SelectOk)
            {
                _GetListValue();
            }
            else if (this.Properties.TextEditStyle != TextEditStyles.Standard)
            {
                _SetListValue();
            }
            this.Focus();
            // The caret is placed after the last character of the text.
            Select(this.Text.Length, 0);
        }
        private void txtSelect_KeyDown(object sender, KeyEventArgs e)
        {
            // An empty entry moves the focus to OK. Otherwise the first item whose four-character
            // code prefix matches has its tick toggled and the entry is cleared. With no match the
            // entry stays for correction. Enter is marked handled either way.
            if (e.KeyCode == Keys.Enter)
            {
                string sInput = txtSelect.Text.Trim();
                if (sInput == "")
                {
                    btOk.Focus();
                }
                else
                {
                    for (int i = 0; i < cklSelect.Items.Count; i++)
                    {
                        if (sInput == cklSelect.Items[i].Value.ToString().Substring(0, 4).Trim())
                        {
                            if (cklSelect.Items[i].CheckState == CheckState.Unchecked)
                            {
                                cklSelect.Items[i].CheckState = CheckState.Checked;
                                // Ticking the other item by code moves the focus to its text box
                                // for typing.
                                if ((txtQt.Visible == true) && (_OtherCode == cklSelect.Items[i].Value.ToString().Substring(0, 4).Trim()))
                                {
                                    txtQt.Focus();
                                }
                            }
                            else
                            {
                                cklSelect.Items[i].CheckState = CheckState.Unchecked;
                                if ((txtQt.Visible == true) && (_OtherCode == cklSelect.Items[i].Value.ToString().Substring(0, 4).Trim()))
                                {
                                    // Unticking the other item by code also discards its typed
                                    // text.
                                    txtQt.Text = "";
                                }
                            }
                            txtSelect.Text = "";
                            break;
                        }
                    }
                }
                e.Handled = true;
            }
        }
        private void txtQt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter here only moves the focus to OK; the value is committed when the popup
                // closes.
                this.btOk.Focus();
                e.Handled = true;
            }
        }
        private void txtQt_KeyPress(object sender, KeyPressEventArgs e)
        {
            // These three characters delimit the display text, so they are refused as they are
            // typed.
            if ((e.KeyChar == '(') || (e.KeyChar == ')') || (e.KeyChar == ';'))
            {
                e.Handled = true;
            }
        }
        #endregion
        #region 属性定义
        /// <summary>
        /// The setter only swaps the field, and _GetListValue and _SetListValue then read and write
        /// the new box.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Description("存代码的Box"), Category("自定义属性"), Browsable(false)]
        public System.Windows.Forms.TextBox ZdyCodeBox
        {
            get { return this.txtCode; }
            set { this.txtCode = value; }
        }
        [DefaultValue(true), Description("是否允许为空"), Category("自定义属性")]
        public bool ZdyAllowNull
        {
            get { return this._AllowNull; }
            set
            {
                _AllowNull = value;
            }
        }
        /// <summary>
        /// The setter forwards to Properties.ReadOnly and then refreshes the other-text visibility.
        /// </summary>
        [DefaultValue(false), Description("控制是否允许编辑控件文本"), Category("自定义属性")]
        public bool ZdyReadOnly
        {
            get { return this.Properties.ReadOnly; }
            set
            {
                this.Properties.ReadOnly = value;
                _SetQtxxVisible();
            }
        }
        /// <summary>
        /// The setter also refreshes the other-text visibility, because only HideTextEditor can
        /// show that box.
        /// </summary>
        [DefaultValue(DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor),
        Description("编辑框编辑风格"), Category("自定义属性")]
        public DevExpress.XtraEditors.Controls.TextEditStyles ZdyTextEditStyles
        {
            get { return this.Properties.TextEditStyle; }
            set
            {
                this.Properties.TextEditStyle = value;
                _SetQtxxVisible();
            }
        }
        [DefaultValue(EListInitType.Dazb), Description("初始化列表的方法"), Category("自定义属性")]
        public EListInitType ZdyListInitType
        {
            get { return _ListInitType; }
            set { _ListInitType = value; }
        }
        [DefaultValue(""), Description("答案专表的专项编号"), Category("自定义属性")]
        public string ZdyListDazbDazx
        {
            get { return _DazbDazx; }
            set { _DazbDazx = value; }
        }
        [DefaultValue(""), Description("答案专表的问题编号"), Category("自定义属性")]
        public string ZdyListDazbWtbh
        {
            get { return _DazbWtbh; }
            set { _DazbWtbh = value; }
        }
        [DefaultValue(""), Description("初始化列表的SQL语句"), Category("自定义属性")]
        public string ZdyListInitSql
        {
            get { return _InitSql; }
            set { _InitSql = value; }
        }
        [DefaultValue(false), Description("是否需要将列表数据的代码值转换为整型排序"), Category("自定义属性")]
        public bool ZdyListSort
        {
            get { return _ListSort; }
            set { _ListSort = value; }
        }
        [DefaultValue(EListSortType.Not), Description("将列表数据的代码值转换为整型排序类型"),
        Category("自定义属性")]
        public EListSortType ZdyListSortType
        {
            get { return _ListSortType; }
            set { _ListSortType = value; }
        }
        /// <summary>
        /// Negative values are clamped to 0. Zero means no cap in _GetListValue and allows the
        /// no-rebuild shortcut in _SetListValue.
        /// </summary>
        [DefaultValue(0), Description("最大可选择项目个数"), Category("自定义属性")]
        public int ZdyMaxSelectCount
        {
            get { return _MaxSelectCount; }
            set
            {
                if (value < 0)
                {
                    value = 0;
                }
                _MaxSelectCount = value;
            }
        }
        /// <summary>
        /// This is compared with whole entries of _CodeList, not with the four-character item
        /// prefix.
        /// </summary>
        [DefaultValue(""), Description("排他项的代码"), Category("自定义属性")]
        public string ZdyExcludeCode
        {
            get { return _ExcludeCode; }
            set { _ExcludeCode = value; }
        }
        /// <summary>
        /// This is compared both with the four-character item prefix (auto-ticking and code entry)
        /// and with whole _CodeList entries. Both comparisons agree only for codes of four
        /// characters or fewer without spaces.
        /// </summary>
        [DefaultValue(""), Description("允许输入项的代码"), Category("自定义属性")]
        public string ZdyOtherCode
        {
            get { return _OtherCode; }
            set
            {
                _OtherCode = value;
                _SetQtxxVisible();
            }
        }
        /// <summary>
        /// False removes the popup control, so the combo button opens nothing. True puts popPanel
        /// back only if no popup control is set.
        /// </summary>
        [DefaultValue(true), Description("是否使用多选"), Category("自定义属性")]
        public bool ZdyUseSelect
        {
            get { return this._UseSelect; }
            set
            {
                this._UseSelect = value;
                if (_UseSelect)
                {
                    if (this.Properties.PopupControl == null)
                    {
                        this.Properties.PopupControl = popPanel;//放回弹出控件
                    }
                }
                else
                {
                    this.Properties.PopupControl = null;//不弹出控件
                }
            }
        }
        /// <summary>
        /// This is only stored and returned. ZdyInitList takes its field names as arguments
        /// instead.
        /// </summary>
        [DefaultValue(""), Description("代码字段名"), Category("自定义属性")]
        public string ZdyCodeField
        {
            get { return _CodeField; }
            set { _CodeField = value; }
        }
        [DefaultValue(""), Description("显示字段名"), Category("自定义属性")]
        public string ZdyDispField
        {
            get { return _DispField; }
            set { _DispField = value; }
        }
        /// <summary>
        /// Returns the copy made by ZdyInitList, or the empty table created with the field before
        /// any list is loaded.
        /// </summary>
        [Browsable(false), Description("单选题列表数据集"), Category("自定义属性")]
        public System.Data.DataTable ZdyDataTable
        {
            get { return _DataTable; }
        }
        #endregion
        #region 方法
        /// <summary>
        /// The input table is copied, so later changes to dtInput do not reach the list. The two
        /// arrays are sized to the row count, and index i in them always matches list item i. A
        /// null dtInput throws on Copy.
        /// </summary>
        public void ZdyInitList(DataTable dtInput, string CodeField, string DispField)
        {
            _DataTable = dtInput.Copy();
            this._CodeList = new String[_DataTable.Rows.Count];
            this._DispList = new String[_DataTable.Rows.Count];
            cklSelect.ColumnWidth = 1;
            cklSelect.Items.Clear();
            int i = 0;
            foreach (DataRow dr in _DataTable.Rows)
            {
                // Each item's value is the code padded with four spaces and cut to exactly 4
                // characters, then the display text; e.g. code "12" and text "Yes" give "12  Yes".
                // Code lookups elsewhere take Substring(0, 4).Trim() of this value, so codes
                // longer than 4 characters are cut short in the item, while _CodeList keeps them
                // whole.
                cklSelect.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem((dr[CodeField].ToString() + "    ").Substring(0, 4) + dr[DispField].ToString()));
                _CodeList[i] = dr[CodeField].ToString();
                _DispList[i] = dr[DispField].ToString();
                i++;
            }
            cklSelect.ColumnWidth = 0;
        }
        /// <summary>
        /// Clearing the snapshots makes the next popup take the empty-value shortcut. Ticks and
        /// other text are cleared only when the code box held a value.
        /// </summary>
        public void ZdyClearValue()
        {
            _DataCode = "";
            _DataText = "";
            if (txtCode.Text != "")
            {
                txtCode.Text = "";
                txtQt.Text = "";
                for (int i = 0; i < cklSelect.Items.Count; i++)
                {
                    cklSelect.Items[i].CheckState = CheckState.Unchecked;
                }
            }
            if (this.Text != "")
            {
                this.Text = "";
            }
        }
        #endregion
        #region 权限控制扩展
        [Description("控件权限控制代码"), Category("自定义属性"), DefaultValue("")]
        public string ZdyRightCode
        {
            get { return _sZdyRightCode; }
            set { _sZdyRightCode = value; }
        }
        /// <summary>
        /// The rights flag is combined with the Enabled value, so setting it false disables the
        /// control whatever Enabled was set to.
        /// </summary>
        [DefaultValue(true), Description("控件权限控制"), Category("自定义属性")]
        public bool ZdyRight
        {
            get { return _ZdyRight; }
            set
            {
                _ZdyRight = value;
                setZdyEnable();
            }
        }
        /// <summary>
        /// The base control is enabled only when both flags are true. For example, with ZdyRight
        /// false, setting Enabled to true leaves it disabled.
        /// </summary>
        protected void setZdyEnable()
        {
            base.Enabled = _ZdyRight && _ZdyEnabled;
        }
        /// <summary>
        /// The new keyword hides the base property only when the control is referenced as this
        /// type. Changing fires before the flag is stored and Changed after, on every set even if
        /// the value is the same.
        /// </summary>
        [Description("是否可以使用，控件权限控制影响"), Category("自定义属性"), DefaultValue(true)]
        public new bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                if (ZdyRihgtChanging != null)
                {
                    this.ZdyRihgtChanging(this, new EventArgs());
                }
                _ZdyEnabled = value;
                setZdyEnable();
                if (ZdyRihgtChanged != null)
                {
                    this.ZdyRihgtChanged(this, new EventArgs());
                }
            }
        }
        /// <summary>
        /// Raised after the Enabled setter has stored its value and reapplied the combined state.
        /// </summary>
        [Browsable(true), ToolboxItem(true), Description("控件权限发生变化后触发"), Category("自定义事件")]
        public event System.EventHandler ZdyRihgtChanged;
        /// <summary>
        /// Raised at the start of the Enabled setter, before the stored value changes.
        /// </summary>
        [Browsable(true), ToolboxItem(true), Description("控件权限发升变化前触发"), Category("自定义事件")]
        public event System.EventHandler ZdyRihgtChanging;
        #endregion
    }
}
