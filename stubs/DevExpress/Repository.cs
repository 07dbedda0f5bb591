// Stand-in for DevExpress (DevExpress.XtraEditors.Repository, .Controls, .Mask and .Drawing): the
// editor settings objects, their items and enums, as far as 002 and 003 use them.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Controls
{
    #region 枚举
    /// <summary>
    /// These enums hold only a few members of the DevExpress ones. For example, DevExpress's
    /// ButtonPredefines also has Plus, Minus, Down and others, so code that names any other member
    /// will not compile against this stub.
    /// </summary>
    public enum BorderStyles { Default, NoBorder }
    public enum ButtonPredefines { Ellipsis, Close, Combo }
    public enum HeaderClickMode { AutoSearch }
    public enum SearchMode { AutoComplete }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    #endregion

    #region 按钮
    /// <summary>
    /// One button of a ButtonEdit.
    /// </summary>
    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }

        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
            Visible = true;
            Appearance = new AppearanceObject();
        }

        /// <summary>
        /// Only kind and visible are kept here. The caption, width, enabled, isLeft, imageLocation
        /// and image arguments are ignored, unlike DevExpress, where the button takes them on as
        /// its Caption, Width, Enabled, IsLeft, ImageLocation and Image.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            ImageLocation imageLocation, Image image) : this(kind)
        {
            Visible = visible;
        }

        public ButtonPredefines Kind { get; private set; }

        /// <summary>False keeps the button off the editor.</summary>
        internal bool Visible { get; private set; }

        public AppearanceObject Appearance { get; private set; }
    }

    public class EditorButtonCollection : ItemList<EditorButton> { }

    public class ClosedEventArgs : EventArgs
    {
        public ClosedEventArgs(PopupCloseMode closeMode) { CloseMode = closeMode; }

        public PopupCloseMode CloseMode { get; private set; }
    }

    public delegate void ClosedEventHandler(object sender, ClosedEventArgs e);
    #endregion

    #region 列表项
    public class ComboBoxItemCollection : ItemList<object> { }

    /// <summary>
    /// An item shown by its Description and standing for its Value.
    /// </summary>
    public class ImageComboBoxItem
    {
        public object Value { get; set; }
        public string Description { get; set; }
        public int ImageIndex { get; set; }

        public override string ToString() { return Description; }
    }

    public class ImageComboBoxItemCollection : ComboBoxItemCollection { }

    /// <summary>
    /// A checkable item; while it is in a CheckedListBoxControl its CheckState is the one shown.
    /// </summary>
    public class CheckedListBoxItem
    {
        private CheckState _CheckState;
        internal CheckedListBoxControl Owner;

        public CheckedListBoxItem(object value) { Value = value; }

        public object Value { get; private set; }

        public CheckState CheckState
        {
            get { return _CheckState; }
            set
            {
                _CheckState = value;
                if (Owner != null) Owner.ShowCheck(this);
            }
        }

        internal void SetState(CheckState state) { _CheckState = state; }

        public override string ToString() { return Convert.ToString(Value); }
    }

    public class CheckedListBoxItemCollection : ItemList<CheckedListBoxItem> { }

    /// <summary>
    /// A column of a LookUpEdit drop-down.
    /// </summary>
    public class LookUpColumnInfo
    {
        public LookUpColumnInfo(string fieldName, string caption, int width)
        {
            FieldName = fieldName;
            Caption = caption;
            Width = width;
        }

        public string FieldName { get; private set; }
        public string Caption { get; private set; }
        public int Width { get; private set; }
    }

    public class LookUpColumnInfoCollection : ItemList<LookUpColumnInfo> { }

    /// <summary>
    /// An item of a RadioGroup.
    /// </summary>
    public class RadioGroupItem
    {
        public RadioGroupItem(object value, string description)
        {
            Value = value;
            Description = description;
        }

        public object Value { get; private set; }
        public string Description { get; private set; }
    }

    public class RadioGroupItemCollection : ItemList<RadioGroupItem> { }
    #endregion
}

namespace DevExpress.XtraEditors.Mask
{
    /// <summary>
    /// Only RegEx is defined here, whereas DevExpress's MaskType also has None, Numeric, DateTime
    /// and other kinds.
    /// </summary>
    public enum MaskType { RegEx }

    /// <summary>
    /// The edit mask; with MaskType.RegEx, text that does not match EditMask is kept out.
    /// </summary>
    public class MaskProperties
    {
        public string EditMask { get; set; }
        public MaskType MaskType { get; set; }
    }
}

namespace DevExpress.XtraEditors.Drawing
{
    /// <summary>
    /// The button a click came from.
    /// </summary>
    public class EditorButtonObjectInfoArgs
    {
        public EditorButtonObjectInfoArgs(EditorButton button, AppearanceObject appearance)
        {
            Button = button;
        }

        public EditorButton Button { get; private set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    #region 基类
    /// <summary>
    /// The settings of an editor; Appearance fonts go to the editor that owns them.
    /// </summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        private bool _ReadOnly;

        public RepositoryItem()
        {
            Appearance = new AppearanceObject(f => { if (Owner != null) Owner.Font = f; });
        }

        /// <summary>The editor these settings belong to, if any.</summary>
        internal Control Owner;

        /// <summary>Raised when a setting the editor shows changes.</summary>
        internal event EventHandler PropertiesChanged;

        internal void OnPropertiesChanged()
        {
            if (PropertiesChanged != null) PropertiesChanged(this, EventArgs.Empty);
        }

        public AppearanceObject Appearance { get; private set; }

        public bool ReadOnly
        {
            get { return _ReadOnly; }
            set { _ReadOnly = value; OnPropertiesChanged(); }
        }

        public bool AutoHeight { get; set; }

        public string Name { get; set; }

        public void BeginInit() { }

        public void EndInit() { }
    }

    public class RepositoryItemCollection : ItemList<RepositoryItem> { }
    #endregion

    #region 文本
    public class RepositoryItemTextEdit : RepositoryItem
    {
        private int _MaxLength;
        private char _PasswordChar;

        public RepositoryItemTextEdit()
        {
            Mask = new MaskProperties();
            NullText = "";
        }

        public int MaxLength
        {
            get { return _MaxLength; }
            set { _MaxLength = value; OnPropertiesChanged(); }
        }

        public char PasswordChar
        {
            get { return _PasswordChar; }
            set { _PasswordChar = value; OnPropertiesChanged(); }
        }

        public MaskProperties Mask { get; private set; }

        public DefaultBoolean AllowNullInput { get; set; }

        public string NullText { get; set; }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit { }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private TextEditStyles _TextEditStyle;

        public RepositoryItemButtonEdit()
        {
            Buttons = new EditorButtonCollection();
            Buttons.Add(new EditorButton());
            Buttons.ListChanged += (s, e) => OnPropertiesChanged();
        }

        public EditorButtonCollection Buttons { get; private set; }

        public TextEditStyles TextEditStyle
        {
            get { return _TextEditStyle; }
            set { _TextEditStyle = value; OnPropertiesChanged(); }
        }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemSpinEdit() { Increment = 1; }

        public decimal Increment { get; set; }
        public decimal MaxValue { get; set; }
        public decimal MinValue { get; set; }

        /// <summary>The value pulled into MinValue..MaxValue; when both are 0 there is no limit.</summary>
        internal decimal Limit(decimal value)
        {
            if (MinValue == 0 && MaxValue == 0) return value;
            return Math.Max(MinValue, Math.Min(MaxValue, value));
        }
    }
    #endregion

    #region 下拉
    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public RepositoryItemPopupBase()
        {
            AppearanceDropDown = new AppearanceObject();
        }

        public AppearanceObject AppearanceDropDown { get; private set; }
        public int PopupWidth { get; set; }
        public bool ShowPopupShadow { get; set; }
        public bool ShowPopupCloseButton { get; set; }
        public bool PopupSizeable { get; set; }
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public RepositoryItemComboBox() { Items = CreateItems(); }

        protected virtual ComboBoxItemCollection CreateItems() { return new ComboBoxItemCollection(); }

        public ComboBoxItemCollection Items { get; private set; }
    }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        protected override ComboBoxItemCollection CreateItems() { return new ImageComboBoxItemCollection(); }

        public new ImageComboBoxItemCollection Items
        {
            get { return (ImageComboBoxItemCollection)base.Items; }
        }
    }

    public class RepositoryItemLookUpEdit : RepositoryItemPopupBase
    {
        private object _DataSource;

        public RepositoryItemLookUpEdit()
        {
            Columns = new LookUpColumnInfoCollection();
            AppearanceDropDownHeader = new AppearanceObject();
            DropDownRows = 7;
        }

        /// <summary>A DataTable whose rows the drop-down lists.</summary>
        public object DataSource
        {
            get { return _DataSource; }
            set { _DataSource = value; OnPropertiesChanged(); }
        }

        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public LookUpColumnInfoCollection Columns { get; private set; }
        public int DropDownRows { get; set; }
        public AppearanceObject AppearanceDropDownHeader { get; private set; }
        public int AutoSearchColumnIndex { get; set; }
        public HeaderClickMode HeaderClickMode { get; set; }
        public SearchMode SearchMode { get; set; }
        public bool ShowFooter { get; set; }

        internal bool FitColumns;

        /// <summary>Sizes the drop-down columns to their contents.</summary>
        public void BestFit() { FitColumns = true; }
    }

    public class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase
    {
        public PopupContainerControl PopupControl { get; set; }
    }
    #endregion

    #region 其它
    public class RepositoryItemCheckEdit : RepositoryItem { }

    public class RepositoryItemPictureEdit : RepositoryItem { }

    public class RepositoryItemProgressBar : RepositoryItem { }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RepositoryItemRadioGroup()
        {
            Items = new RadioGroupItemCollection();
            Items.ListChanged += (s, e) => OnPropertiesChanged();
        }

        public RadioGroupItemCollection Items { get; private set; }
    }
    #endregion
}
