/*
 * Three DevExpress editors (a text box, an image combo box and a radio group) each get a fixed
 * display font and hand themselves to PhisCtrlPubMethod.SetImeHalf when they gain focus. All three
 * share one enable scheme: the real enabled state is the AND of a permission flag (ZdyRight) and a
 * hiding Enabled property, and only the Enabled setter raises a before event and an after event.
 * The combo box builds its items from a copy of a DataTable in ZdyInitList, with an optional blank
 * first item. Several list and sort settings on the combo box are only stored and returned;
 * nothing in this code reads them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;


namespace IxleVan.Common.PhisCtrl
{
    #region 文本框
  public class PhisTextEdit:DevExpress.XtraEditors.TextEdit
  {
    public PhisTextEdit()
    {
        // EditValue starts as an empty string, not null, so code that reads it before any input
        // gets "".
        this.EditValue="";
        this.Properties.Appearance.Font = new System.Drawing.  Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        // DevExpress ignores Appearance.Font unless UseFont is true, so this line is what makes
        // the font above take effect.
        this.Properties.Appearance.Options.UseFont = true;
        // The handler is attached once, in the constructor, so every instance calls SetImeHalf
        // each time it gains focus.
        this.Enter += new System.EventHandler(PhisTextEdit_Enter);
    }
    /// <summary>
    /// 控件进入事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void PhisTextEdit_Enter(object sender, EventArgs e)
    {
        PhisCtrlPubMethod.SetImeHalf(sender);
    }
    /// <summary>
    /// 最大输入长度
    /// </summary>
    [System.ComponentModel.DefaultValue(0)]
    [System.ComponentModel.Category("自定义属性")]
    [System.ComponentModel.Description("最大输入长度")]
    public int ZdyMaxLength
    {
        set
        {
            // This passes straight through to the DevExpress property. The designer default of 0
            // means DevExpress puts no limit on the length.
            Properties.MaxLength = value;
        }
        get
        {
            return Properties.MaxLength;
        }
    }
    /// <summary>
    /// 是否只读
    /// </summary>
    [System.ComponentModel.DefaultValue(false)]
    [System.ComponentModel.Category("自定义属性")]
    [System.ComponentModel.Description("是否只读")]
    public bool ZdyReadOnly
    {
        get
        {
            return this.Properties.ReadOnly;
        }
        set
        {
            Properties.ReadOnly = value;
        }
    }
    /// <summary>
    /// 清除值
    /// </summary>
    public void ZdyClearValue()
    {
        // Both Text and EditValue are reset. EditValue gets "" rather than null, the same value
        // the constructor sets.
        this.Text = "";
        this.EditValue = "";
    }
    /// <summary>
    /// 控件权限控制代码
    /// </summary>
    private string _sZdyRightCode;
    [System.ComponentModel.DefaultValue("")]
    [System.ComponentModel.Category("自定义属性")]
    [System.ComponentModel.Description("控件权限控制代码")]
    public string ZdyRightCode
    {
        get
        {
            return _sZdyRightCode;
        }
        set
        {
            // The value is only stored. Nothing in this class reads it to decide whether the
            // control is enabled.
            _sZdyRightCode = value;
        }
    }


    /// <summary>
    /// 控件权限控制
    /// </summary>
    bool _ZdyRight = true;
    [System.ComponentModel.DefaultValue(true)]
    [System.ComponentModel.Category("自定义属性")]
    [System.ComponentModel.Description("控件权限控制")]
    public bool ZdyRight
    {
        get
        {
            return _ZdyRight;
        }
        set
        {
            _ZdyRight = value;
            // Changing the permission recomputes the real enabled state, but unlike the Enabled
            // setter it raises neither ZdyRihgtChanging nor ZdyRihgtChanged.
            setZdyEnable();
        }
    }
    /// <summary>
    /// 禁用控件
    /// </summary>
    protected void setZdyEnable()
    {
        // Both flags must be true. For example, with ZdyRight false, setting Enabled to true
        // leaves base.Enabled false. Once ZdyRight becomes true again, the stored true from
        // Enabled takes effect without being set again.
        base.Enabled = _ZdyRight && _ZdyEnabled;
    }
    bool _ZdyEnabled = true;
    [System.ComponentModel.DefaultValue(true)]
    [System.ComponentModel.Category("自定义属性")]
    [System.ComponentModel.Description("是否可以使用，控件权限控制影响")]
    public new bool Enabled
    {
        set
        {
            // The before event fires while the old flag is still in place, and it fires even when
            // the value does not change.
            if (ZdyRihgtChanging != null)
                ZdyRihgtChanging(this, new System.EventArgs());
            _ZdyEnabled = value;
            setZdyEnable();
            if (ZdyRihgtChanged != null)
                ZdyRihgtChanged(this, new System.EventArgs());
        }
        get
        {
            // The getter returns the combined state, not the stored flag. After Enabled is set to
            // true while ZdyRight is false, reading Enabled gives false.
            return base.Enabled;
        }
    }
    /// <summary>
    /// 权限事件
    /// </summary>
    [Browsable(true), ToolboxItem(true),
            Category("自定义事件"), Description("控件权限发生变化后触发")]
    public event EventHandler ZdyRihgtChanged;
    [Browsable(true), ToolboxItem(true),
   Category("自定义事件"), Description("控件权限发升变化前触发")]
    public event EventHandler ZdyRihgtChanging;
  }
    #endregion 

    #region 单选下拉列表框
  public class PhisComboBoxList : DevExpress.XtraEditors.ImageComboBoxEdit
  {
    public PhisComboBoxList()
    {
        this.EditValue="";
       this.Properties.Appearance.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
     this.Properties.Appearance.Options.UseFont = true;
        this.Properties.AppearanceDropDown.Font = new   System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
         this.Properties.AppearanceDropDown.Options.UseFont = true;

         // This is the same focus hook as the text box, and it also runs once per instance.
         this.Enter += new System.EventHandler(PhisComboBoxList_Enter);
    }
    /// <summary>
    /// 控件进入
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void PhisComboBoxList_Enter(object sender, EventArgs e)
    {
        PhisCtrlPubMethod.SetImeHalf(sender);
    }
    /// <summary>
    /// 上下键展开列表
    /// </summary>
    /// <param name="e"></param>
    protected override void OnKeyDown(KeyEventArgs e)
    {
        // Up or Down opens a closed popup and marks the key handled. When the popup is already
        // open, the key passes on normally so the list can move its highlight.
        if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
        {
                if (!IsPopupOpen)
                {
                    ShowPopup();
                    e.Handled = true;
                }
        }
        // The base handler still runs, even for a key that has just been marked handled.
        base.OnKeyDown(e);
    }
    /// <summary>
    /// 列表是否能为空
    /// </summary>
    bool _AllowNull = true;
    [DefaultValue(true)]
    [Category("自定义属性")]
    [Description("是否允许为空")]
    public bool ZdyAllowNull
    {
        get
        {
            return _AllowNull;
        }
        set
        {
            _AllowNull = value;
        }
    }


    /// <summary>
    /// 是否只读
    /// </summary>
    [System.ComponentModel.DefaultValue(false)]
    [System.ComponentModel.Category("自定义属性")]
    [System.ComponentModel.Description("是否只读")]
    public bool ZdyReadOnly
    {
        get
        {
            return this.Properties.ReadOnly;
        }
        set
        {
            Properties.ReadOnly = value;
        }
    }

    /// <summary>
    /// 答案专表-专项
    /// </summary>
    string _DazbDazx = "";
    [DefaultValue("")]
    [Category("自定义属性")]
    [Description("答案专表的专项编号")]
    public string ZdyListDazbDazx
    {
        get
        {
            return _DazbDazx;
        }
        set
        {
            // This is stored and returned only. ZdyInitList does not use it.
            _DazbDazx = value;
        }
    }
    /// <summary>
    /// 答案专表-问题编号
    /// </summary>
    string _DazbWtbh = "";
    [DefaultValue("")]
    [Category("自定义属性")]
    [Description("答案专表的问题编号")]
    public string ZdyListDazbWtbh
    {
        get
        {
            return _DazbWtbh;
        }
        set
        {
            _DazbWtbh = value;
        }
    }

    /// <summary>
    /// 初始化列表的SQL语句
    /// </summary>
    private string _InitSql = "";
    [DefaultValue("")]
    [Category("自定义属性")]
    [Description("初始化列表的SQL语句")]
    public string ZdyListInitSql
    {
        get
        {
            return _InitSql;
        }
        set
        {
            // This is stored and returned only. Nothing here runs the statement.
            _InitSql = value;
        }
    }

    /// <summary>
    /// 初始化类型
    /// </summary>
    private EListInitType _ListInitType = EListInitType.Dazb;
    [DefaultValue(EListInitType.Dazb)]
    [Category("自定义属性")]
    [Description("初始化列表的方法")]
    public EListInitType ZdyListInitType
    {
        get
        {
            return _ListInitType;
        }
        set
        {
            // This setting and the two sort settings below are kept for callers to read.
            // ZdyInitList ignores them and adds rows in table order.
            _ListInitType = value;
        }
    }
    /// <summary>
    /// 是否将列表数据的代码值转换为整型排序
    /// </summary>
    private bool _ListSort = false;
    [DefaultValue(false)]
    [Category("自定义属性")]
    [Description("是否将列表数据的代码值转换为整型排序")]
    public bool ZdyListSort
    {
        get
        {
            return _ListSort;
        }
        set
        {
            _ListSort = value;
        }
    }
    /// <summary>
    /// 是否将列表数据的代码值转换为整型排序类型
    /// </summary>
    private EListSortType _ListSortType = EListSortType.Not;
    [DefaultValue(EListSortType.Not)]
    [Category("自定义属性")]
    [Description("将列表数据的代码值转换为整型排序类型")]
    public EListSortType ZdyListSortType
    {
        get
        {
            return _ListSortType;
        }
        set
        {
            _ListSortType = value;
        }
    }

    /// <summary>
    /// 代码字段
    /// </summary>
    private string _CodeField = "";
    [DefaultValue("")]
    [Category("自定义属性")]
    [Description("代码字段名")]
    public string ZdyCodeField
    {
        get
        {
            return _CodeField;
        }
        set
        {
            // This is separate from the CodeField argument of ZdyInitList and does not take its
            // place.
            _CodeField = value;
        }
    }

    /// <summary>
    /// 列表数据集
    /// </summary>
    DataTable _DataTable = new DataTable();
    /// <summary>
    /// The property is hidden from the property grid and has no setter. Until ZdyInitList runs, it
    /// returns an empty table with no columns.
    /// </summary>
    [Category("自定义属性")]
    [Browsable(false)]
    [Description("下拉列表数据集")]
    public DataTable ZdyDataTable
    {
        get
        {
            // The copy of its argument that ZdyInitList built the items from.
            return _DataTable;
        }
    }
    /// <summary>
    /// 初始化列表
    /// </summary>
    /// <param name="dtInput"></param>
    /// <param name="CodeField"></param>
    /// <param name="DispField"></param>
    public void ZdyInitList(DataTable dtInput, string CodeField, string DispField)
    {
        // The selection is cleared before the items are rebuilt, so no value from the previous
        // item set stays selected.
        this.EditValue="";
       // DataTable.Copy copies both the structure and the rows, so later changes to dtInput do not
       // show up in ZdyDataTable. A null dtInput throws at this call.
       DataTable dt = dtInput.Copy();
        _DataTable = dt;
        this.Properties.Items.Clear();
        // With the flag on, a blank item whose value is DBNull comes first. For example, 3 rows
        // give 4 items and the first one shows nothing.
        if (_AllowNull)
        {
            DevExpress.XtraEditors.Controls.ImageComboBoxItem item =
                new DevExpress.XtraEditors.Controls.ImageComboBoxItem();
            item.Value = DBNull.Value;
            item.Description = "";
            item.ImageIndex = -1;
            this.Properties.Items.Add(item);
        }
        foreach (DataRow dr in dt.Rows)
        {
            DevExpress.XtraEditors.Controls.ImageComboBoxItem item =
                new DevExpress.XtraEditors.Controls.ImageComboBoxItem();
            // Every code is stored as a string through ToString, so a null cell becomes "".
            // Setting EditValue to the integer 1 matches no item, while "1" does. A column name
            // that is not in the table makes the indexer throw.
            item.Value = dr[CodeField].ToString() ;
            item.Description = dr[DispField].ToString();
            item.ImageIndex = -1;
            this.Properties.Items.Add(item);
        }
    }

    /// <summary>
    /// 清除值
    /// </summary>
    public void ZdyClearValue()
    {
        // Clearing happens only when Text is non-empty. If the blank item is selected, its Text is
        // "", so EditValue keeps DBNull instead of becoming "".
        if (this.Text != "")
        {
            this.Text = "";
            this.EditValue = "";
        }
    }
    /// <summary>
    /// 控件权限控制代码
    /// </summary>
    private string _sZdyRightCode;
    [DefaultValue("")]
    [Category("自定义属性")]
    [Description("控件权限控制代码")]
    public string ZdyRightCode
    {
        get
        {
            return _sZdyRightCode;
        }
        set
        {
            _sZdyRightCode = value;
        }
    }

    /// <summary>
    /// 控件权限控制
    /// </summary>
    bool _ZdyRight = true;
    [DefaultValue(true)]
    [Category("自定义属性")]
    [Description("控件权限控制")]
    public bool ZdyRight
    {
        get
        {
            return _ZdyRight;
        }
        set
        {
            _ZdyRight = value;
            setZdyEnable();
        }
    }
    /// <summary>
    /// 禁用控件
    /// </summary>
    protected void setZdyEnable()
    {
        // This is the same AND rule as the text box: both the permission flag and the stored
        // Enabled flag must be true.
        base.Enabled = _ZdyRight && _ZdyEnabled;
    }
    bool _ZdyEnabled = true;
    [DefaultValue(true)]
    [Category("自定义属性")]
    [Description("是否可以使用，控件权限控制影响")]
    public new bool Enabled
    {
        set
        {
            // As in the text box, the before event runs with the old state and fires even if the
            // value is unchanged.
            if (ZdyRihgtChanging != null)
                ZdyRihgtChanging(this, new System.EventArgs());
            _ZdyEnabled = value;
            setZdyEnable();
            if (ZdyRihgtChanged != null)
                ZdyRihgtChanged(this, new System.EventArgs());
        }
        get
        {
            // The getter returns the combined state, not the stored Enabled flag.
            return base.Enabled;
        }
    }
    /// <summary>
    /// 权限事件
    /// </summary>
    [Browsable(true), ToolboxItem(true),
      Category("自定义事件"), Description("控件权限发生变化后触发")]
    public event EventHandler ZdyRihgtChanged;
    [Browsable(true), ToolboxItem(true),
    Category("自定义事件"), Description("控件权限发升变化前触发")]
    public event EventHandler ZdyRihgtChanging;
    #region 列表枚举类型
    /// <summary>
    /// These enums are nested in the combo box class, so outside code names them as
    /// PhisComboBoxList.EListInitType and PhisComboBoxList.EListSortType.
    /// </summary>
    public enum EListInitType
    {
        Dazb, Sql
    }
    public enum EListSortType
    {
        Not, Asc, Desc
    }
    #endregion
  }
    #endregion 

    #region 单选列表
  /// <summary>
  /// The radio group keeps the same font, focus hook and permission scheme, but has no
  /// list-building method of its own. Its items are set through Properties as usual.
  /// </summary>
  public class PhisRadioGroup : DevExpress.XtraEditors.RadioGroup
  {
    public PhisRadioGroup()
    {
        // The empty-string start value selects no radio button unless one of the items has "" as
        // its value.
        this.EditValue="";
        this.Properties.Appearance.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.Properties.Appearance.Options.UseFont = true;
        this.Enter +=new EventHandler(PhisRadioGroup_Enter);
    }
    /// <summary>
    /// 控件进入
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void PhisRadioGroup_Enter(object sender, EventArgs e)
    {
        PhisCtrlPubMethod.SetImeHalf(sender);
    }
    /// <summary>
    /// 是否只读
    /// </summary>
    [System.ComponentModel.DefaultValue(false)]
    [System.ComponentModel.Category("自定义属性")]
    [System.ComponentModel.Description("是否只读")]
    public bool ZdyReadOnly
    {
        get
        {
            return this.Properties.ReadOnly;
        }
        set
        {
            Properties.ReadOnly = value;
        }
    }
    /// <summary>
    /// 控件权限代码
    /// </summary>
    private string _sZdyRightCode;
    [DefaultValue("")]
    [Category("自定义属性")]
    [Description("控件权限控制代码")]
    public string ZdyRightCode
    {
        get
        {
            return _sZdyRightCode;
        }
        set
        {
            _sZdyRightCode = value;
        }
    }

    /// <summary>
    /// 控件权限控制
    /// </summary>
    bool _ZdyRight=true;
    [DefaultValue(true)]
    [Category("自定义属性")]
    [Description("控件权限控制")]
    public bool ZdyRight
    {
        get {
            return _ZdyRight;
        }
        set
        {
            _ZdyRight = value;
            // As with the other two controls, a permission change here updates base.Enabled
            // without raising either event.
            setZdyEnable();
        }
    }
    /// <summary>
    /// 禁用控件
    /// </summary>
    protected void setZdyEnable()
    {
        // The enabled state is true only when the permission flag and the stored Enabled flag are
        // both true.
        base.Enabled = _ZdyRight && _ZdyEnabled;
    }
    bool _ZdyEnabled = true;
    [DefaultValue(true)]
    [Category("自定义属性")]
    [Description("是否可以使用，控件权限控制影响")]
    public new bool Enabled
    {
        set
        {
            // The before event is raised prior to storing the new flag, and the after event only
            // once base.Enabled has been recomputed.
            if (ZdyRihgtChanging != null)
                ZdyRihgtChanging(this, new System.EventArgs());
            _ZdyEnabled = value;
            setZdyEnable();
            if (ZdyRihgtChanged != null)
                ZdyRihgtChanged(this, new System.EventArgs());
        }
        get
        {
            return base.Enabled;
        }
    }
    /// <summary>
    /// 权限事件
    /// </summary>
    [Browsable(true), ToolboxItem(true),
       Category("自定义事件"), Description("控件权限发生变化后触发")]
    public event EventHandler ZdyRihgtChanged;
    [Browsable(true), ToolboxItem(true),
    Category("自定义事件"), Description("控件权限发升变化前触发")]
    public event EventHandler ZdyRihgtChanging;
   }
    #endregion 
}
