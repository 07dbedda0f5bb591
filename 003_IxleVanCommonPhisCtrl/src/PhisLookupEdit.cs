/*
 * A DevExpress lookup editor that fills its dropdown from a DataTable and gates its enabled state
 * on a permission flag. The constructor fixes the fonts, allows empty input and shows a blank for
 * it. ZdyInitList rebuilds the columns, copies the caller's table, optionally puts a blank row
 * first, and hands the result to ApplyDataSource, which sizes the popup and records the table. Up
 * and Down open a closed popup, and focus entry passes the control to
 * PhisCtrlPubMethod.SetImeHalf.
 */
namespace IxleVan.Common.PhisCtrl
{
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class PhisLookupEdit : LookUpEdit
    {
        public PhisLookupEdit()
        {
            // Starts empty, and because NullText is also empty, an unset value shows as a blank
            // rather than placeholder text.
            base.EditValue = "";
            base.Properties.AllowNullInput = DefaultBoolean.True;
            // Ten rows is the same cap that ApplyDataSource applies once a list is bound.
            base.Properties.DropDownRows = 10;
            base.Properties.NullText = "";
            base.Properties.SearchMode = SearchMode.AutoComplete;
            base.Properties.ShowFooter = false;
            base.Properties.ShowPopupShadow = false;
            base.Properties.Appearance.Font = new Font("宋体", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 134);
            base.Properties.Appearance.Options.UseFont = true;
            base.Properties.AppearanceDropDown.Font = new Font("宋体", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 134);
            base.Properties.AppearanceDropDown.Options.UseFont = true;
            base.Properties.AppearanceDropDownHeader.Font = new Font("宋体", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 134);
            base.Properties.AppearanceDropDownHeader.Options.UseFont = true;
            base.Enter += PhisLookupEdit_Enter;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Up or Down on a closed popup opens it and marks the key handled, so the first press
            // does not also change the value; with the popup open, the keys go to the base
            // handling unchanged.
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
            {
                if (!base.IsPopupOpen)
                {
                    base.ShowPopup();
                    e.Handled = true;
                }
            }
            // Runs in both cases, so base handlers still see the event, with Handled set when the
            // popup was just opened.
            base.OnKeyDown(e);
        }

        private void PhisLookupEdit_Enter(object sender, EventArgs e)
        {
            PhisCtrlPubMethod.SetImeHalf(sender);
        }

        /// <summary>
        /// Only ZdyInitList reads this, so changing it affects the next list build, not the current
        /// one.
        /// </summary>
        [Description("是否允许为空")]
        [Category("自定义属性")]
        [DefaultValue(true)]
        public bool ZdyAllowNull
        {
            get { return _AllowNull; }
            set { _AllowNull = value; }
        }

        [Category("自定义属性")]
        [DefaultValue(false)]
        [Description("是否只读")]
        public bool ZdyReadOnly
        {
            get { return base.Properties.ReadOnly; }
            set { base.Properties.ReadOnly = value; }
        }

        /// <summary>
        /// This setting and the following list settings through ZdyListSortType are only stored; no
        /// method here reads them, so setting them alone does not change the list.
        /// </summary>
        [DefaultValue("")]
        [Category("自定义属性")]
        [Description("答案专表的专项编号")]
        public string ZdyListDazbDazx
        {
            get { return _DazbDazx; }
            set { _DazbDazx = value; }
        }

        [DefaultValue("")]
        [Category("自定义属性")]
        [Description("答案专表的问题编号")]
        public string ZdyListDazbWtbh
        {
            get { return _DazbWtbh; }
            set { _DazbWtbh = value; }
        }

        [Category("自定义属性")]
        [DefaultValue("")]
        [Description("初始化列表的SQL语句")]
        public string ZdyListInitSql
        {
            get { return _InitSql; }
            set { _InitSql = value; }
        }

        [Category("自定义属性")]
        [DefaultValue(EListInitType.Dazb)]
        [Description("初始化列表的方法")]
        public EListInitType ZdyListInitType
        {
            get { return _ListInitType; }
            set { _ListInitType = value; }
        }

        [DefaultValue(false)]
        [Category("自定义属性")]
        [Description("是否需要将列表数据的代码值转换为整型排序")]
        public bool ZdyListSort
        {
            get { return _ListSort; }
            set { _ListSort = value; }
        }

        [Category("自定义属性")]
        [DefaultValue(EListSortType.Not)]
        [Description("将列表数据的代码值转换为整型排序类型")]
        public EListSortType ZdyListSortType
        {
            get { return _ListSortType; }
            set { _ListSortType = value; }
        }

        /// <summary>
        /// Each width setter clamps negatives to zero, so -5 is stored as 0. ZdyInitList reads the
        /// widths when it builds columns, so set them before calling it.
        /// </summary>
        [Description("下拉列表代码列宽")]
        [Category("自定义属性")]
        [DefaultValue(15)]
        [Localizable(true)]
        public short ZdyCodeColumnWidth
        {
            get { return _CodeColumnWidth; }
            set
            {
                if (value < 0)
                {
                    value = 0;
                }
                _CodeColumnWidth = value;
            }
        }

        [Localizable(true)]
        [Category("自定义属性")]
        [DefaultValue(85)]
        [Description("下拉列表名称列宽")]
        public short ZdyDispColumnWidth
        {
            get { return _DispColumnWidth; }
            set
            {
                if (value < 0)
                {
                    value = 0;
                }
                _DispColumnWidth = value;
            }
        }

        [Category("自定义属性")]
        [Localizable(true)]
        [Description("下拉列表拼音码列宽")]
        [DefaultValue(20)]
        public short ZdyPymColumnWidth
        {
            get { return _PymColumnWidth; }
            set
            {
                if (value < 0)
                {
                    value = 0;
                }
                _PymColumnWidth = value;
            }
        }

        /// <summary>
        /// Only stored; ZdyInitList takes its code field name as an argument instead.
        /// </summary>
        [DefaultValue("")]
        [Category("自定义属性")]
        [Description("代码字段名")]
        public string ZdyCodeField
        {
            get { return _CodeField; }
            set { _CodeField = value; }
        }

        /// <summary>
        /// The table that the last ZdyInitList bound, with its blank row when nulls are allowed.
        /// </summary>
        [Category("自定义属性")]
        [Browsable(false)]
        [Description("下拉列表数据集")]
        public DataTable ZdyDataTable
        {
            get { return _DataTable; }
        }

        /// <summary>
        /// Builds a two-column list keyed on CodeField and shown by DispField. It clears any prior
        /// value first so that value cannot refer to a row of the old table. Header clicks search
        /// by the code column.
        /// </summary>
        public void ZdyInitList(DataTable dtInput, string CodeField, string DispField)
        {
            base.EditValue = "";
            base.Properties.Columns.Clear();
            base.Properties.Columns.AddRange(new LookUpColumnInfo[]
            {
                new LookUpColumnInfo(CodeField, "代码", _CodeColumnWidth),
                new LookUpColumnInfo(DispField, "名称", _DispColumnWidth)
            });
            base.Properties.DisplayMember = DispField;
            base.Properties.ValueMember = CodeField;
            base.Properties.HeaderClickMode = HeaderClickMode.AutoSearch;
            base.Properties.AutoSearchColumnIndex = 0;
            // BestFit runs only when both the code and name widths are zero, which a caller
            // reaches by setting both to 0 or to any negative value.
            if (_CodeColumnWidth == 0 && _DispColumnWidth == 0)
            {
                base.Properties.BestFit();
            }
            // Works on a copy, so the blank row never lands in the caller's table.
            DataTable source = dtInput.Copy();
            if (_AllowNull)
            {
                // Clone gives the schema without rows; the blank is added first and the data
                // merged after, so the blank row heads the list.
                DataTable listTable = source.Clone();
                // Values go in by column position, so the table's first two columns receive empty
                // strings and the blank row's code matches the empty edit value.
                listTable.Rows.Add(new object[] { "", "" });
                listTable.Merge(source);
                ApplyDataSource(listTable);
            }
            else
            {
                ApplyDataSource(source);
            }
        }

        /// <summary>
        /// Works like the two-column overload with an added pinyin column; its blank row fills
        /// three leading columns.
        /// </summary>
        public void ZdyInitList(DataTable dtInput, string CodeField, string DispField, string PymField)
        {
            base.EditValue = "";
            base.Properties.Columns.Clear();
            base.Properties.Columns.AddRange(new LookUpColumnInfo[]
            {
                new LookUpColumnInfo(CodeField, "代码", _CodeColumnWidth),
                new LookUpColumnInfo(DispField, "名称", _DispColumnWidth),
                new LookUpColumnInfo(PymField, "拼音", _PymColumnWidth)
            });
            base.Properties.DisplayMember = DispField;
            base.Properties.ValueMember = CodeField;
            base.Properties.HeaderClickMode = HeaderClickMode.AutoSearch;
            // Header auto-search uses the third column only when its width is positive; at the
            // starting width of 0 it uses the code column.
            base.Properties.AutoSearchColumnIndex = _PymColumnWidth > 0 ? 2 : 0;
            if (_CodeColumnWidth == 0 && _DispColumnWidth == 0)
            {
                base.Properties.BestFit();
            }
            DataTable source = dtInput.Copy();
            if (_AllowNull)
            {
                DataTable listTable = source.Clone();
                listTable.Rows.Add(new object[] { "", "", "" });
                listTable.Merge(source);
                ApplyDataSource(listTable);
            }
            else
            {
                ApplyDataSource(source);
            }
        }

        /// <summary>
        /// Shrinks the dropdown to the row count when under 10, e.g. 4 rows give a 4-row popup;
        /// with 10 or more it shows the 10 rows set in the constructor.
        /// </summary>
        private void ApplyDataSource(DataTable table)
        {
            // A table with no rows gives DropDownRows 0; 12 source rows plus the blank row make
            // 13, which is capped at 10.
            if (table.Rows.Count < 10)
            {
                base.Properties.DropDownRows = table.Rows.Count;
            }
            else
            {
                base.Properties.DropDownRows = 10;
            }
            // Recorded before binding so ZdyDataTable returns exactly the bound table, blank row
            // included.
            _DataTable = table;
            base.Properties.DataSource = table;
        }

        public void ZdyClearValue()
        {
            // Acts only when text is shown; it clears both Text and EditValue so the displayed
            // text and the bound value agree.
            if (base.Text != "")
            {
                base.Text = "";
                base.EditValue = "";
            }
        }

        [Category("自定义属性")]
        [Description("控件权限控制代码")]
        [DefaultValue("")]
        public string ZdyRightCode
        {
            get { return _sZdyRightCode; }
            set { _sZdyRightCode = value; }
        }

        /// <summary>
        /// Setting this raises no change events; only the Enabled setter raises them.
        /// </summary>
        [Category("自定义属性")]
        [Description("控件权限控制")]
        [DefaultValue(true)]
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
        /// Both flags must be true: ZdyRight false with Enabled true keeps the editor disabled, and
        /// the Enabled getter reports false.
        /// </summary>
        protected void setZdyEnable()
        {
            base.Enabled = _ZdyRight && _ZdyEnabled;
        }

        /// <summary>
        /// Hides the base property, so code holding a LookUpEdit or Control reference sets the base
        /// value directly and skips the stored flag and both events; a later ZdyRight set
        /// recomputes from the stored flag.
        /// </summary>
        [Category("自定义属性")]
        [DefaultValue(true)]
        [Description("是否可以使用，控件权限控制影响")]
        public new bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                // Both events fire on every set, even when the value is unchanged; changing
                // handlers see the old base state.
                EventHandler changing = ZdyRihgtChanging;
                if (changing != null)
                {
                    changing(this, new EventArgs());
                }
                _ZdyEnabled = value;
                setZdyEnable();
                EventHandler changed = ZdyRihgtChanged;
                if (changed != null)
                {
                    changed(this, new EventArgs());
                }
            }
        }

        [Category("自定义事件")]
        [ToolboxItem(true)]
        [Browsable(true)]
        [Description("控件权限发生变化后触发")]
        public event EventHandler ZdyRihgtChanged;

        [Browsable(true)]
        [ToolboxItem(true)]
        [Description("控件权限发升变化前触发")]
        [Category("自定义事件")]
        public event EventHandler ZdyRihgtChanging;

        private bool _AllowNull = true;

        private short _CodeColumnWidth = 15;

        private string _CodeField = "";

        /// <summary>
        /// Starts as an empty table so ZdyDataTable is not null before any ZdyInitList call.
        /// </summary>
        private DataTable _DataTable = new DataTable();

        private short _DispColumnWidth = 85;

        private string _DazbDazx = "";

        private string _DazbWtbh = "";

        private bool _ZdyEnabled = true;

        private string _InitSql = "";

        private EListInitType _ListInitType = EListInitType.Dazb;

        private bool _ListSort = false;

        private EListSortType _ListSortType = EListSortType.Not;

        /// <summary>
        /// Starts at zero, so the three-column list searches the code column unless a positive
        /// width is set.
        /// </summary>
        private short _PymColumnWidth = 0;

        private bool _ZdyRight = true;

        private string _sZdyRightCode;

        /// <summary>
        /// Held by ZdyListInitType; nothing in this class branches on it.
        /// </summary>
        public enum EListInitType
        {
            Dazb,
            Sql
        }

        public enum EListSortType
        {
            Not,
            Asc,
            Desc
        }
    }
}
