/*
 * Extends the DevExpress combo box with a fixed 11.25-point font on both the editor and its
 * drop-down, list loading from a DataTable column, opening of the popup from the keyboard, and a
 * permission gate on enabling. ZdyInitList copies the caller's table, keeps the copy for
 * ZdyDataTable, and refills Items, optionally starting with a DBNull entry. The control is enabled
 * only when both the ZdyRight flag and the value last given to the hiding Enabled property are
 * true. setZdyEnable recomputes that after either one changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace IxleVan.Common.PhisCtrl
{
    public class PhisComboBoxEdit : ComboBoxEdit
    {
        public enum EListInitType
        {
            Dazb, Sql
        };
        public enum EListSortType
        {
            Not,Asc,Desc
        };
        #region "定义变量"

        EListInitType _ListInitType = EListInitType.Dazb;
        EListSortType _ListSortType = EListSortType.Not;
        /// <summary>
        /// Starts as an empty table so ZdyDataTable never returns null before the first
        /// ZdyInitList; each call to ZdyInitList replaces it with the caller's copy.
        /// </summary>
        DataTable _DataTable = new DataTable();
        private bool _AllowNull = true;
        private bool _ListSort = false;
        private string _DazbDazx = "";
        private string _DazbWtbh = "";
        private string _Initsql = "";
        private string _DispField = "";
        private string _sZdyRightCode;
        private bool _ZdyRight = true;
        private bool _ZdyEnabled = true;

        #endregion

        public PhisComboBoxEdit():base()
        {
            // Starts with an empty-string value rather than null, the same value that ZdyInitList
            // and ZdyClearValue reset to.
            this.EditValue = "";
            this.Properties.ReadOnly = false;

            this.Properties.Appearance.Font = new Font("宋体", 11.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            this.Properties.Appearance.Options.UseFont = true;
            this.Properties.AppearanceDropDown.Font = new Font("宋体", 11.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            this.Properties.AppearanceDropDown.Options.UseFont = true;
            
            // Each time the editor gains focus, the control is passed to the shared IME helper.
            this.Enter += new EventHandler(PhisComboBoxEdit_Enter);
        }

        /// <summary>
        /// 鉴别控件内容输入法状态
        /// </summary>
        /// <param name="sender">控件内容</param>
        /// <param name="e"></param>
        private void PhisComboBoxEdit_Enter(object sender, EventArgs e)
        {
            PhisCtrlPubMethod.SetImeHalf(sender);
        }

        #region 事件

        #region "自定义属性"

        /// <summary>
        /// Read only by ZdyInitList, and only when the text editor is disabled; changing it later
        /// has no effect until the list is rebuilt.
        /// </summary>
        [Category("自定义属性"),Description("是否允许为空"), DefaultValue(true)]
        public bool ZdyAllowNull
        {
            get { return _AllowNull; }
            set { _AllowNull = value; }
        }

        [Category("自定义属性"),Description("是否只读"),DefaultValue(false)]
        public bool ZdyReadOnly
        {
            get
            {
                return this.Properties.ReadOnly;
            }
            set
            {
                this.Properties.ReadOnly = value;
            }
        }

        [Category("自定义属性"), Description("答案专表的专项编号"), DefaultValue("")]
        public string ZdyListDazbDazx
        {
            get { return _DazbDazx; }
            set { _DazbDazx = value; }
        }

        [Category("自定义属性"), Description("答案专表的问题编号"), DefaultValue("")]
        public string ZdyListDazbWtbh
        {
            get { return _DazbWtbh; }
            set { _DazbWtbh = value; }
        }

        [Category("自定义属性"), Description("初始化列表的SQL语句"), DefaultValue("")]
        public string ZdyListInitSql
        {
            get { return _Initsql; }
            set { _Initsql = value; }
        }

        [Category("自定义属性"), Description("初始化列表的方法"), DefaultValue(EListInitType.Dazb)]
        public EListInitType ZdyListInitType
        {
            get { return _ListInitType; }
            set { _ListInitType = value; }
        }

        [Category("自定义属性"), Description("是否需要将列表数据的代码值转换为整型排序"), DefaultValue(false)]
        public bool ZdyListSort
        {
            get { return _ListSort; }
            set { _ListSort = value; }
        }

        [Category("自定义属性"), Description("将列表数据的代码值转换为整型排序类型"), DefaultValue(EListSortType.Not)]
        public EListSortType ZdyListSortType
        {
            get { return _ListSortType; }
            set { _ListSortType = value; }
        }
        
        [Category("自定义属性"), Description("显示字段名"), DefaultValue("")]
        public string ZdyDispField
        {
            get { return _DispField; }
            set { _DispField = value; }
        }

        [Category("自定义属性"), Description("下拉列表数据集")]
        [Browsable(false)]
        public DataTable ZdyDataTable
        {
            get
            {
                return _DataTable;
            }
        }

        /// <summary>
        /// Rebuilds the item list from one column of a copy of dtInput, so later edits to dtInput
        /// do not reach this list; the value is reset to "" first. A FieldName missing from the
        /// table throws from the row indexer. ZdyDataTable returns the copy.
        /// </summary>
        public void ZdyInitList(DataTable dtInput, string FieldName)
        {
            this.EditValue = "";
            DataTable dt = dtInput.Copy();
            _DataTable = dt;

            this.Properties.Items.Clear();
            // A blank first item is added only when nulls are allowed and the user cannot type, so
            // a user who cannot type still has an item meaning no value.
            if (_AllowNull && this.Properties.TextEditStyle == DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor)
            {
                this.Properties.Items.Add(DBNull.Value); 
            }
            foreach (DataRow dr in dt.Rows)
            {
                // Each row gives one item, the text of its FieldName cell; a null cell yields an
                // empty-string item, and duplicate values are added as they stand.
                this.Properties.Items.Add(dr[FieldName].ToString());
            }
        }

        public void ZdyClearValue()
        {
            // Clears only when there is text, so an editor that is already empty keeps its current
            // EditValue untouched.
            if (this.Text != "")
            {
                this.Text = "";
                this.EditValue = "";
            }
        }

        #region "权限控制属性及事件"

        [Category("自定义属性"), Description("控件权限控制代码"), DefaultValue("")]
        public string ZdyRightCode
        {
            get { return _sZdyRightCode; }
            set { _sZdyRightCode = value; }
        }

        /// <summary>
        /// Setting this recomputes the effective enabled state but raises neither ZdyRihgtChanging
        /// nor ZdyRihgtChanged.
        /// </summary>
        [Category("自定义属性"), Description("控件权限控制"), DefaultValue(true)]
        public bool ZdyRight
        {
            get { return _ZdyRight; }
            set
            {
                _ZdyRight = value;
                setZdyEnable();
            }
        }

        protected void setZdyEnable()
        {
            // Enabled only when both the permission and the requested state allow it. For example,
            // ZdyRight=false with Enabled=true leaves the control disabled, and setting
            // ZdyRight=true later enables it without touching Enabled again.
            base.Enabled = _ZdyRight && _ZdyEnabled;
        }
        
        [Category("自定义属性"), Description("是否可以使用，控件权限控制影响"), DefaultValue(true)]
        public new bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                // The events fire around every assignment, even when the value does not change.
                if (ZdyRihgtChanging != null) ZdyRihgtChanging(this, new System.EventArgs());
                _ZdyEnabled = value;
                setZdyEnable();
                if (ZdyRihgtChanged != null) ZdyRihgtChanged(this, new System.EventArgs());
            }
        }

        [Category("自定义事件"), Description("控件权限发生变化后触发"), ToolboxItem(true), Browsable(true)]
        public event System.EventHandler ZdyRihgtChanged;

        [Category("自定义事件"), Description("控件权限发升变化前触发"), ToolboxItem(true), Browsable(true)]
        public event System.EventHandler ZdyRihgtChanging;

        #endregion

        #endregion

        #endregion

        #region 重载

        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            // Up or Down on a closed popup opens it and marks the key handled; once the popup is
            // open, these keys pass through unmarked. base.OnKeyDown still runs in both cases.
            if (e.KeyCode == System.Windows.Forms.Keys.Down || e.KeyCode == System.Windows.Forms.Keys.Up)
            {
                if (!this.IsPopupOpen)
                {
                    this.ShowPopup();
                    e.Handled = true;
                }
            }
            base.OnKeyDown(e);
        }

        protected override void ClosePopup(DevExpress.XtraEditors.PopupCloseMode closeMode)
        {
            base.ClosePopup(closeMode);
            // After the popup closes, the caret goes to the end of the text with nothing selected;
            // this is skipped when the control cannot take focus.
            if (this.CanSelect) this.Select(this.Text.Length, 0);
        }

        #endregion
    }
}
