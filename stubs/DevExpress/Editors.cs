// Stand-in for DevExpress (DevExpress.XtraEditors): the editors and containers that 002 and 003
// use, each built on the nearest System.Windows.Forms control.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { MiddleCenter }

    public enum PopupCloseMode { Normal, Cancel, Immediate }

    #region 文本编辑
    /// <summary>
    /// A text box whose value is EditValue; Text shows it and typing changes it.
    /// </summary>
    public class TextEdit : TextBox
    {
        private RepositoryItemTextEdit _Properties;
        private object _EditValue;
        private bool _Syncing;
        private string _LastText = "";

        public TextEdit()
        {
            _Properties = CreateProperties();
            _Properties.Owner = this;
            _Properties.PropertiesChanged += (s, e) => OnPropertiesChanged();
            OnPropertiesChanged();
        }

        protected virtual RepositoryItemTextEdit CreateProperties() { return new RepositoryItemTextEdit(); }

        internal RepositoryItemTextEdit PropertiesCore { get { return _Properties; } }

        public RepositoryItemTextEdit Properties { get { return _Properties; } }

        /// <summary>True while the text may not be typed in whatever ReadOnly says.</summary>
        protected virtual bool TextLocked { get { return false; } }

        /// <summary>Brings the box in line with its settings.</summary>
        protected virtual void OnPropertiesChanged()
        {
            base.ReadOnly = _Properties.ReadOnly || TextLocked;
            // A MaxLength of 0 falls back to 32767, the TextBox default, so this stub caps the
            // text at that length. In DevExpress, a MaxLength of 0 sets no limit.
            base.MaxLength = _Properties.MaxLength > 0 ? _Properties.MaxLength : 32767;
            base.PasswordChar = _Properties.PasswordChar;
        }

        [Bindable(true)]
        public virtual object EditValue
        {
            get { return _EditValue; }
            set
            {
                _EditValue = value;
                ShowValue();
            }
        }

        /// <summary>Shows EditValue as text.</summary>
        protected void ShowValue()
        {
            _Syncing = true;
            try
            {
                base.Text = FormatEditValue(_EditValue);
                _LastText = base.Text;
            }
            finally
            {
                _Syncing = false;
            }
        }

        protected virtual string FormatEditValue(object value)
        {
            return value == null || value is DBNull ? "" : Convert.ToString(value);
        }

        /// <summary>The value that typed text stands for; current is the value before.</summary>
        protected virtual object ParseEditText(string text, object current) { return text; }

        private bool MaskAllows(string text)
        {
            MaskProperties mask = _Properties.Mask;
            if (string.IsNullOrEmpty(mask.EditMask)) return true;
            // This stub reads every EditMask as a regular expression that must match the whole
            // text; for example, [0-9]{0,4} allows up to four digits and an empty box. In
            // DevExpress, the mask type decides whether EditMask is read as a numeric, date-time,
            // simple or regular-expression mask.
            return Regex.IsMatch(text, "^(?:" + mask.EditMask + ")$");
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (!_Syncing)
            {
                if (!MaskAllows(base.Text))
                {
                    // Text the mask refuses is taken back, with the caret where the refused key went.
                    int caret = Math.Max(0, SelectionStart - 1);
                    _Syncing = true;
                    base.Text = _LastText;
                    _Syncing = false;
                    Select(Math.Min(caret, _LastText.Length), 0);
                    return;
                }
                _LastText = base.Text;
                _EditValue = ParseEditText(base.Text, _EditValue);
            }
            base.OnTextChanged(e);
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            Multiline = true;
            AcceptsReturn = true;
            ScrollBars = ScrollBars.Vertical;
        }

        protected override RepositoryItemTextEdit CreateProperties() { return new RepositoryItemMemoEdit(); }

        public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)PropertiesCore; } }
    }

    /// <summary>
    /// A text box with the buttons of Properties.Buttons at its right; a click calls OnClickButton.
    /// </summary>
    public class ButtonEdit : TextEdit
    {
        private readonly List<EditorButton> _Shown = new List<EditorButton>();
        private readonly List<Button> _ButtonControls = new List<Button>();

        protected override RepositoryItemTextEdit CreateProperties() { return new RepositoryItemButtonEdit(); }

        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)PropertiesCore; } }

        protected override bool TextLocked
        {
            // Any style other than Standard only makes the text read-only here. In DevExpress,
            // HideTextEditor hides the text area and leaves only the buttons.
            get { return ((RepositoryItemButtonEdit)PropertiesCore).TextEditStyle != TextEditStyles.Standard; }
        }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            EditorButtonCollection buttons = ((RepositoryItemButtonEdit)PropertiesCore).Buttons;
            bool same = buttons.Count == _Shown.Count;
            for (int i = 0; same && i < buttons.Count; i++) same = buttons[i] == _Shown[i];
            if (same) return;
            foreach (Button old in _ButtonControls)
            {
                Controls.Remove(old);
                old.Dispose();
            }
            _ButtonControls.Clear();
            _Shown.Clear();
            foreach (EditorButton button in buttons)
            {
                EditorButton info = button;
                Button control = new Button();
                control.Dock = DockStyle.Right;
                control.Width = 18;
                control.TabStop = false;
                control.Cursor = Cursors.Default;
                // Only Combo and Close get a sign of their own here, and every other kind shows an
                // ellipsis. DevExpress draws a separate glyph for each predefined kind.
                control.Text = info.Kind == ButtonPredefines.Combo ? "▼" : info.Kind == ButtonPredefines.Close ? "×" : "…";
                control.Visible = info.Visible;
                control.Click += (s, e) => OnClickButton(new EditorButtonObjectInfoArgs(info, info.Appearance));
                Controls.Add(control);
                _ButtonControls.Add(control);
                _Shown.Add(info);
            }
        }

        /// <summary>Called for every click on one of the buttons.</summary>
        protected virtual void OnClickButton(EditorButtonObjectInfoArgs buttonInfo) { }
    }

    /// <summary>
    /// A decimal Value kept between MinValue and MaxValue; EditValue may also be DBNull.
    /// </summary>
    public class SpinEdit : ButtonEdit
    {
        protected override RepositoryItemTextEdit CreateProperties() { return new RepositoryItemSpinEdit(); }

        public new RepositoryItemSpinEdit Properties { get { return (RepositoryItemSpinEdit)PropertiesCore; } }

        public decimal Value
        {
            get
            {
                object value = EditValue;
                return value is decimal ? (decimal)value : 0m;
            }
            set { EditValue = value; }
        }

        public override object EditValue
        {
            get { return base.EditValue; }
            set
            {
                decimal number;
                if (value != null && !(value is DBNull) && decimal.TryParse(Convert.ToString(value, CultureInfo.CurrentCulture), out number))
                    value = Properties.Limit(number);
                base.EditValue = value;
            }
        }

        protected override object ParseEditText(string text, object current)
        {
            decimal number;
            return decimal.TryParse(text, out number) ? number : current;
        }

        protected override void OnLeave(EventArgs e)
        {
            // A typed number outside the limits is pulled back when the box is left.
            decimal number;
            if (decimal.TryParse(Text, out number) && Properties.Limit(number) != number)
                EditValue = number;
            base.OnLeave(e);
        }

        protected override void OnClickButton(EditorButtonObjectInfoArgs buttonInfo)
        {
            // Only stepping up is offered: a click on the first button adds Increment, so 5
            // becomes 6 with an Increment of 1. A DevExpress spin editor has up and down buttons
            // and steps both ways.
            if (!Properties.ReadOnly && buttonInfo.Button == Properties.Buttons[0])
                EditValue = Value + Properties.Increment;
            base.OnClickButton(buttonInfo);
        }
    }
    #endregion

    #region 下拉编辑
    /// <summary>
    /// A button editor that drops down a window; every close goes through ClosePopup(PopupCloseMode).
    /// </summary>
    public class PopupBaseEdit : ButtonEdit
    {
        private Form _PopupForm;
        private int _ClosedAt;

        protected override RepositoryItemTextEdit CreateProperties() { return new RepositoryItemPopupBase(); }

        public new RepositoryItemPopupBase Properties { get { return (RepositoryItemPopupBase)PropertiesCore; } }

        public bool IsPopupOpen { get; private set; }

        public event EventHandler Popup;

        public event ClosedEventHandler Closed;

        /// <summary>The control the drop-down shows, made ready for showing; null shows nothing.</summary>
        protected virtual Control GetPopupContent() { return null; }

        /// <summary>The size of the drop-down for the content.</summary>
        protected virtual Size GetPopupSize(Control content)
        {
            return new Size(Math.Max(Width, Properties.PopupWidth), content.Height);
        }

        /// <summary>The drop-down font when AppearanceDropDown sets one.</summary>
        protected Font DropDownFont
        {
            get { return Properties.AppearanceDropDown.Options.UseFont && Properties.AppearanceDropDown.Font != null ? Properties.AppearanceDropDown.Font : Font; }
        }

        public void ShowPopup()
        {
            if (IsPopupOpen || Properties.ReadOnly) return;
            Control content = GetPopupContent();
            if (content == null) return;
            if (_PopupForm == null)
            {
                _PopupForm = new Form();
                _PopupForm.FormBorderStyle = FormBorderStyle.None;
                _PopupForm.ShowInTaskbar = false;
                _PopupForm.StartPosition = FormStartPosition.Manual;
                _PopupForm.KeyPreview = true;
                _PopupForm.KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) ClosePopup(PopupCloseMode.Cancel); };
                _PopupForm.Deactivate += (s, e) => { if (IsPopupOpen) ClosePopup(PopupCloseMode.Immediate); };
            }
            Size size = GetPopupSize(content);
            if (content.Parent != _PopupForm)
            {
                content.Parent = _PopupForm;
                content.Dock = DockStyle.Fill;
            }
            content.Visible = true;
            _PopupForm.Owner = FindForm();
            _PopupForm.ClientSize = size;
            _PopupForm.Location = PointToScreen(new Point(0, Height));
            IsPopupOpen = true;
            _PopupForm.Show();
            OnPopupShown();
            if (Popup != null) Popup(this, EventArgs.Empty);
        }

        /// <summary>Called once the drop-down shows.</summary>
        protected virtual void OnPopupShown() { }

        public void ClosePopup()
        {
            ClosePopup(PopupCloseMode.Normal);
        }

        protected virtual void ClosePopup(PopupCloseMode closeMode)
        {
            if (!IsPopupOpen) return;
            IsPopupOpen = false;
            _ClosedAt = Environment.TickCount;
            _PopupForm.Hide();
            if (closeMode != PopupCloseMode.Immediate)
            {
                // The drop-down is a window of its own: the keyboard goes back to the editor's form.
                Form form = FindForm();
                if (form != null) form.Activate();
                Focus();
            }
            if (Closed != null) Closed(this, new ClosedEventArgs(closeMode));
        }

        protected override void OnClickButton(EditorButtonObjectInfoArgs buttonInfo)
        {
            // A click that just closed the drop-down by leaving it does not open it again.
            if (IsPopupOpen)
                ClosePopup(PopupCloseMode.Normal);
            else if (Environment.TickCount - _ClosedAt > 300)
                ShowPopup();
            base.OnClickButton(buttonInfo);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (!e.Handled && IsPopupOpen && e.KeyCode == Keys.Escape)
                ClosePopup(PopupCloseMode.Cancel);
            base.OnKeyDown(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _PopupForm != null) _PopupForm.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Drops down Properties.Items; a picked item becomes EditValue.
    /// </summary>
    public class ComboBoxEdit : PopupBaseEdit
    {
        private ListBox _List;

        protected override RepositoryItemTextEdit CreateProperties() { return new RepositoryItemComboBox(); }

        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)PropertiesCore; } }

        private static object ValueOf(object item)
        {
            ImageComboBoxItem image = item as ImageComboBoxItem;
            return image != null ? image.Value : item;
        }

        protected override string FormatEditValue(object value)
        {
            foreach (object item in Properties.Items)
            {
                ImageComboBoxItem image = item as ImageComboBoxItem;
                if (image != null && Equals(image.Value, value)) return image.Description;
            }
            return base.FormatEditValue(value);
        }

        protected override object ParseEditText(string text, object current)
        {
            foreach (object item in Properties.Items)
            {
                ImageComboBoxItem image = item as ImageComboBoxItem;
                if (image != null && image.Description == text) return image.Value;
            }
            return text;
        }

        protected override Control GetPopupContent()
        {
            if (_List == null)
            {
                _List = new ListBox();
                _List.IntegralHeight = false;
                _List.MouseClick += (s, e) => Pick();
                _List.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) Pick(); };
            }
            _List.Font = DropDownFont;
            _List.Items.Clear();
            foreach (object item in Properties.Items)
            {
                _List.Items.Add(item);
                if (Equals(ValueOf(item), EditValue)) _List.SelectedIndex = _List.Items.Count - 1;
            }
            // The list is sized for the item count clamped to 1 through 7 rows, so 12 items give 7
            // item heights plus 4 pixels and an empty list gives one. In DevExpress, the combo's
            // DropDownRows setting, 7 by default, decides this.
            _List.Height = Math.Max(1, Math.Min(_List.Items.Count, 7)) * _List.ItemHeight + 4;
            return _List;
        }

        private void Pick()
        {
            if (_List.SelectedIndex >= 0) EditValue = ValueOf(_List.SelectedItem);
            ClosePopup(PopupCloseMode.Normal);
        }
    }

    public class ImageComboBoxEdit : ComboBoxEdit
    {
        protected override RepositoryItemTextEdit CreateProperties() { return new RepositoryItemImageComboBox(); }

        public new RepositoryItemImageComboBox Properties { get { return (RepositoryItemImageComboBox)PropertiesCore; } }
    }

    /// <summary>
    /// EditValue is a ValueMember value of the DataSource rows and the text its DisplayMember;
    /// typing finds the first row whose search column starts with the text.
    /// </summary>
    public class LookUpEdit : PopupBaseEdit
    {
        private DataGridView _Grid;

        protected override RepositoryItemTextEdit CreateProperties() { return new RepositoryItemLookUpEdit(); }

        public new RepositoryItemLookUpEdit Properties { get { return (RepositoryItemLookUpEdit)PropertiesCore; } }

        private DataTable Table
        {
            get
            {
                DataView view = Properties.DataSource as DataView;
                return view != null ? view.Table : Properties.DataSource as DataTable;
            }
        }

        private DataRow FindRow(object value)
        {
            DataTable table = Table;
            if (table == null || value == null || value is DBNull || string.IsNullOrEmpty(Properties.ValueMember)) return null;
            foreach (DataRow row in table.Rows)
                if (Convert.ToString(row[Properties.ValueMember]) == Convert.ToString(value)) return row;
            return null;
        }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (Properties != null) ShowValue();
        }

        protected override string FormatEditValue(object value)
        {
            DataRow row = FindRow(value);
            if (row != null && !string.IsNullOrEmpty(Properties.DisplayMember)) return Convert.ToString(row[Properties.DisplayMember]);
            return value == null || value is DBNull ? Properties.NullText : "";
        }

        protected override object ParseEditText(string text, object current)
        {
            DataTable table = Table;
            if (text == "") return DBNull.Value;
            if (table == null) return current;
            int index = Properties.AutoSearchColumnIndex;
            string field = index < Properties.Columns.Count ? Properties.Columns[index].FieldName : Properties.DisplayMember;
            foreach (DataRow row in table.Rows)
            {
                if (Convert.ToString(row[field]).StartsWith(text, StringComparison.OrdinalIgnoreCase)
                    || Convert.ToString(row[Properties.DisplayMember]) == text)
                    return row[Properties.ValueMember];
            }
            return current;
        }

        protected override void OnLeave(EventArgs e)
        {
            // On leaving, the text becomes the display text of the row found.
            ShowValue();
            base.OnLeave(e);
        }

        protected override Control GetPopupContent()
        {
            DataTable table = Table;
            if (table == null) return null;
            if (_Grid == null)
            {
                _Grid = new DataGridView();
                _Grid.ReadOnly = true;
                _Grid.AllowUserToAddRows = false;
                _Grid.RowHeadersVisible = false;
                _Grid.MultiSelect = false;
                _Grid.AutoGenerateColumns = false;
                _Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                _Grid.CellClick += (s, e) => { if (e.RowIndex >= 0) Pick(); };
                _Grid.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { e.Handled = true; Pick(); } };
            }
            _Grid.DefaultCellStyle.Font = DropDownFont;
            if (Properties.AppearanceDropDownHeader.Options.UseFont && Properties.AppearanceDropDownHeader.Font != null)
                _Grid.ColumnHeadersDefaultCellStyle.Font = Properties.AppearanceDropDownHeader.Font;
            _Grid.DataSource = null;
            _Grid.Columns.Clear();
            _Grid.AutoSizeColumnsMode = Properties.FitColumns ? DataGridViewAutoSizeColumnsMode.AllCells : DataGridViewAutoSizeColumnsMode.Fill;
            if (Properties.Columns.Count == 0)
            {
                foreach (DataColumn column in table.Columns)
                    Properties.Columns.Add(new LookUpColumnInfo(column.ColumnName, column.ColumnName, 0));
            }
            foreach (LookUpColumnInfo info in Properties.Columns)
            {
                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                column.DataPropertyName = info.FieldName;
                column.HeaderText = info.Caption;
                column.FillWeight = Math.Max(1, info.Width);
                column.Visible = info.Width > 0 || Properties.FitColumns;
                _Grid.Columns.Add(column);
            }
            _Grid.DataSource = table;
            int rows = Math.Max(1, Math.Min(Properties.DropDownRows, table.Rows.Count));
            _Grid.Height = _Grid.ColumnHeadersHeight + rows * _Grid.RowTemplate.Height + 4;
            return _Grid;
        }

        protected override void OnPopupShown()
        {
            DataRow current = FindRow(EditValue);
            foreach (DataGridViewRow row in _Grid.Rows)
                if (((DataRowView)row.DataBoundItem).Row == current) row.Selected = true;
        }

        private void Pick()
        {
            if (_Grid.CurrentRow != null) EditValue = ((DataRowView)_Grid.CurrentRow.DataBoundItem).Row[Properties.ValueMember];
            ClosePopup(PopupCloseMode.Normal);
        }
    }

    /// <summary>
    /// Drops down Properties.PopupControl.
    /// </summary>
    public class PopupContainerEdit : PopupBaseEdit
    {
        protected override RepositoryItemTextEdit CreateProperties() { return new RepositoryItemPopupContainerEdit(); }

        public new RepositoryItemPopupContainerEdit Properties { get { return (RepositoryItemPopupContainerEdit)PropertiesCore; } }

        protected override Control GetPopupContent() { return Properties.PopupControl; }

        protected override Size GetPopupSize(Control content)
        {
            return new Size(Math.Max(content.Width, content.MinimumSize.Width), Math.Max(content.Height, content.MinimumSize.Height));
        }
    }

    /// <summary>
    /// A date; the drop-down is a calendar.
    /// </summary>
    public class DateEdit : PopupBaseEdit
    {
        /// <summary>
        /// This class does not override CreateProperties, so its Properties is a plain
        /// RepositoryItemPopupBase. In DevExpress, a DateEdit has RepositoryItemDateEdit settings
        /// such as MinValue and MaxValue.
        /// </summary>
        private MonthCalendar _Calendar;

        protected override string FormatEditValue(object value)
        {
            // Dates always show as year-month-day with a four-digit year here. In DevExpress, the
            // display format and mask settings decide, with the culture's short date pattern by
            // default.
            return value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd") : base.FormatEditValue(value);
        }

        protected override object ParseEditText(string text, object current)
        {
            DateTime date;
            if (text == "") return DBNull.Value;
            return DateTime.TryParse(text, out date) ? date : current;
        }

        protected override Control GetPopupContent()
        {
            if (_Calendar == null)
            {
                _Calendar = new MonthCalendar();
                _Calendar.MaxSelectionCount = 1;
                _Calendar.DateSelected += (s, e) => { EditValue = e.Start; ClosePopup(PopupCloseMode.Normal); };
            }
            if (EditValue is DateTime) _Calendar.SetDate((DateTime)EditValue);
            return _Calendar;
        }

        protected override Size GetPopupSize(Control content) { return content.Size; }
    }

    /// <summary>
    /// Holds the control a PopupContainerEdit drops down; hidden until then.
    /// </summary>
    public class PopupContainerControl : PanelControl, ISupportInitialize
    {
        public PopupContainerControl() { Visible = false; }

        public void BeginInit() { }

        public void EndInit() { }
    }
    #endregion

    #region 其它编辑
    /// <summary>
    /// A check box whose EditValue true means checked.
    /// </summary>
    public class CheckEdit : CheckBox
    {
        private object _EditValue;
        private bool _Syncing;

        public CheckEdit()
        {
            Properties = new RepositoryItemCheckEdit();
            Properties.Owner = this;
            Properties.PropertiesChanged += (s, e) => AutoCheck = !Properties.ReadOnly;
        }

        public RepositoryItemCheckEdit Properties { get; private set; }

        [Bindable(true)]
        public object EditValue
        {
            get { return _EditValue; }
            set
            {
                _EditValue = value;
                _Syncing = true;
                // Only a boxed true checks the box, and anything else, including null, unchecks
                // it. DevExpress compares EditValue with Properties.ValueChecked and
                // ValueUnchecked, which default to true and false, and can show a grayed state.
                Checked = value is bool && (bool)value;
                _Syncing = false;
            }
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            if (!_Syncing) _EditValue = Checked;
            base.OnCheckedChanged(e);
        }
    }

    /// <summary>
    /// A picture box that takes focus; EditValue is an Image or the bytes of one.
    /// </summary>
    public class PictureEdit : PictureBox
    {
        private object _EditValue;

        public PictureEdit()
        {
            SetStyle(ControlStyles.Selectable, true);
            TabStop = true;
            // Pictures are always zoomed to fit here. In DevExpress, Properties.SizeMode decides
            // this and defaults to Clip.
            SizeMode = PictureBoxSizeMode.Zoom;
            Properties = new RepositoryItemPictureEdit();
            Properties.Owner = this;
        }

        public RepositoryItemPictureEdit Properties { get; private set; }

        [Bindable(true)]
        public object EditValue
        {
            get { return _EditValue; }
            set
            {
                _EditValue = value;
                byte[] bytes = value as byte[];
                Image = bytes != null ? Image.FromStream(new MemoryStream(bytes)) : value as Image;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
        }
    }

    /// <summary>
    /// A row of radio buttons, one per item of Properties.Items; EditValue is the checked item's Value.
    /// </summary>
    public class RadioGroup : FlowLayoutPanel
    {
        private object _EditValue;

        public RadioGroup()
        {
            Properties = new RepositoryItemRadioGroup();
            Properties.Owner = this;
            Properties.PropertiesChanged += (s, e) => ShowItems();
        }

        public RepositoryItemRadioGroup Properties { get; private set; }

        [Bindable(true)]
        public object EditValue
        {
            get { return _EditValue; }
            set
            {
                _EditValue = value;
                foreach (RadioButton radio in Controls)
                    radio.Checked = Equals(((RadioGroupItem)radio.Tag).Value, value);
            }
        }

        private void ShowItems()
        {
            // The buttons are rebuilt only when the item count changes, so items replaced by the
            // same number of others keep the old buttons and captions here. DevExpress shows the
            // new items.
            if (Controls.Count != Properties.Items.Count)
            {
                Controls.Clear();
                foreach (RadioGroupItem item in Properties.Items)
                {
                    RadioButton radio = new RadioButton();
                    radio.AutoSize = true;
                    radio.Text = item.Description;
                    radio.Tag = item;
                    radio.Checked = Equals(item.Value, _EditValue);
                    radio.CheckedChanged += (s, e) =>
                    {
                        // A read-only group puts back the checked item at once.
                        RadioButton r = (RadioButton)s;
                        if (!r.Checked || Equals(_EditValue, ((RadioGroupItem)r.Tag).Value)) return;
                        EditValue = Properties.ReadOnly ? _EditValue : ((RadioGroupItem)r.Tag).Value;
                    };
                    Controls.Add(radio);
                }
            }
        }
    }
    #endregion

    #region 显示与容器
    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
            Appearance = new AppearanceObject(f => Font = f);
        }

        public AppearanceObject Appearance { get; private set; }
    }

    public class SimpleButton : Button
    {
        public SimpleButton() { Appearance = new AppearanceObject(f => Font = f); }

        public AppearanceObject Appearance { get; private set; }
    }

    public class PanelControl : Panel
    {
        public PanelControl() { Appearance = new AppearanceObject(f => Font = f); }

        public AppearanceObject Appearance { get; private set; }
    }

    /// <summary>
    /// A panel with its Text as a caption across the top.
    /// </summary>
    public class GroupControl : PanelControl
    {
        private Font _CaptionFont;

        public GroupControl()
        {
            AppearanceCaption = new AppearanceObject(f => { _CaptionFont = f; Invalidate(); });
            SetStyle(ControlStyles.ResizeRedraw, true);
            if (ShowsCaption) Padding = new Padding(2, 22, 2, 2);
        }

        public AppearanceObject AppearanceCaption { get; private set; }

        protected virtual bool ShowsCaption { get { return true; } }

        [Browsable(true)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!ShowsCaption) return;
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, 20, Width, 20);
            TextRenderer.DrawText(e.Graphics, Text, _CaptionFont ?? Font, new Rectangle(4, 0, Width - 8, 20), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }

    public class SplitGroupPanel : GroupControl
    {
        protected override bool ShowsCaption { get { return false; } }
    }

    /// <summary>
    /// Two panels side by side with a splitter between them.
    /// </summary>
    public class SplitContainerControl : GroupControl
    {
        public SplitContainerControl()
        {
            Panel1 = new SplitGroupPanel();
            Panel2 = new SplitGroupPanel();
            Splitter splitter = new Splitter();
            Panel1.Dock = DockStyle.Left;
            Panel1.Width = 100;
            splitter.Dock = DockStyle.Left;
            Panel2.Dock = DockStyle.Fill;
            Controls.Add(Panel2);
            Controls.Add(splitter);
            Controls.Add(Panel1);
        }

        protected override bool ShowsCaption { get { return false; } }

        public SplitGroupPanel Panel1 { get; private set; }

        public SplitGroupPanel Panel2 { get; private set; }
    }

    public class SplitterControl : Splitter
    {
        public SplitterControl() { Appearance = new AppearanceObject(f => Font = f); }

        public AppearanceObject Appearance { get; private set; }
    }

    public class XtraScrollableControl : ScrollableControl
    {
        public XtraScrollableControl()
        {
            AutoScroll = true;
            Appearance = new AppearanceObject(f => Font = f);
        }

        public AppearanceObject Appearance { get; private set; }
    }

    public class XtraUserControl : UserControl
    {
        public XtraUserControl() { Appearance = new AppearanceObject(f => Font = f); }

        public AppearanceObject Appearance { get; private set; }
    }

    public class ProgressBarControl : ProgressBar
    {
        public ProgressBarControl()
        {
            Properties = new RepositoryItemProgressBar();
            Properties.Owner = this;
        }

        public RepositoryItemProgressBar Properties { get; private set; }
    }
    #endregion

    #region 列表
    public class ListBoxControl : ListBox
    {
        public ListBoxControl()
        {
            IntegralHeight = false;
            Appearance = new AppearanceObject(f => Font = f);
        }

        public AppearanceObject Appearance { get; private set; }
    }

    /// <summary>
    /// A checked list whose items are CheckedListBoxItems; their CheckState is the one shown.
    /// </summary>
    public class CheckedListBoxControl : CheckedListBox, ISupportInitialize
    {
        private bool _Showing;

        public CheckedListBoxControl()
        {
            IntegralHeight = false;
            Appearance = new AppearanceObject(f => Font = f);
            Items = new CheckedListBoxItemCollection();
            Items.ListChanged += (s, e) => ShowItems();
        }

        public AppearanceObject Appearance { get; private set; }

        public new CheckedListBoxItemCollection Items { get; private set; }

        public new BorderStyles BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Default; }
            set { base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.Fixed3D; }
        }

        private void ShowItems()
        {
            _Showing = true;
            BeginUpdate();
            base.Items.Clear();
            foreach (CheckedListBoxItem item in Items)
            {
                item.Owner = this;
                base.Items.Add(item, item.CheckState);
            }
            EndUpdate();
            _Showing = false;
        }

        internal void ShowCheck(CheckedListBoxItem item)
        {
            int index = base.Items.IndexOf(item);
            if (index < 0 || _Showing) return;
            _Showing = true;
            SetItemCheckState(index, item.CheckState);
            _Showing = false;
        }

        protected override void OnItemCheck(ItemCheckEventArgs ice)
        {
            CheckedListBoxItem item = base.Items[ice.Index] as CheckedListBoxItem;
            if (item != null) item.SetState(ice.NewValue);
            base.OnItemCheck(ice);
        }

        public void BeginInit() { }

        public void EndInit() { }
    }
    #endregion
}
