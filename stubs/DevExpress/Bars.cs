// Stand-in for DevExpress (DevExpress.XtraBars): the bar manager, bar and bar items of a status bar,
// shown as a ToolStrip on the manager's Form.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    #region 枚举
    /// <summary>
    /// Each enum here has only the members listed. The DevExpress enums of these names have more,
    /// such as Top, Left and Right for the dock styles.
    /// </summary>
    public enum BarCanDockStyle { Bottom }
    public enum BarDockStyle { Bottom }
    public enum BarItemLinkAlignment { Default, Right }
    public enum BarItemPaintStyle { CaptionInMenu, CaptionGlyph }
    public enum BarItemVisibility { Always, Never }

    [Flags]
    public enum BarLinkUserDefines { PaintStyle = 1, Width = 2, KeyTip = 4 }
    #endregion

    #region 事件
    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }

        public BarItem Item { get; private set; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
    #endregion

    #region 栏目项
    /// <summary>
    /// An item of a bar, shown by a ToolStripItem.
    /// </summary>
    public abstract class BarItem : Component
    {
        private bool _Enabled = true;
        private BarItemVisibility _Visibility;
        private SuperToolTip _SuperTip;
        private Font _OwnFont;
        private bool _UseOwnFont;

        protected BarItem(ToolStripItem shown) { Shown = shown; }

        /// <summary>The tool strip item that shows this item.</summary>
        internal ToolStripItem Shown { get; private set; }

        public virtual string Caption
        {
            get { return Shown.Text; }
            set { Shown.Text = value; }
        }

        public bool Enabled
        {
            get { return _Enabled; }
            set { _Enabled = value; Shown.Enabled = value; }
        }

        public BarItemVisibility Visibility
        {
            get { return _Visibility; }
            set { _Visibility = value; Shown.Available = value == BarItemVisibility.Always; }
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public BarItemLinkAlignment Alignment { get; set; }

        public Image Glyph
        {
            get { return Shown.Image; }
            set { Shown.Image = value; }
        }

        public Font OwnFont
        {
            get { return _OwnFont; }
            set { _OwnFont = value; ApplyFont(); }
        }

        public bool UseOwnFont
        {
            get { return _UseOwnFont; }
            set { _UseOwnFont = value; ApplyFont(); }
        }

        private void ApplyFont()
        {
            if (_UseOwnFont && _OwnFont != null) Shown.Font = _OwnFont;
        }

        public BarItemPaintStyle PaintStyle { get; set; }

        public SuperToolTip SuperTip
        {
            get { return _SuperTip; }
            set { _SuperTip = value; Shown.ToolTipText = value == null ? null : value.Text; }
        }

        public event ItemClickEventHandler ItemClick;

        protected void OnItemClick()
        {
            if (ItemClick != null) ItemClick(this, new ItemClickEventArgs(this));
        }
    }

    public class BarStaticItem : BarItem
    {
        public BarStaticItem() : base(new ToolStripLabel()) { }

        public BorderStyles Border { get; set; }

        public StringAlignment TextAlignment { get; set; }
    }

    public class BarButtonItem : BarItem
    {
        public BarButtonItem() : base(new ToolStripButton())
        {
            Shown.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            Shown.Click += (s, e) => OnItemClick();
        }
    }

    /// <summary>
    /// An item holding a small text box; EditValue is what it holds.
    /// </summary>
    public class BarEditItem : BarItem
    {
        private object _EditValue;
        private bool _Syncing;
        private string _LastText = "";

        public BarEditItem() : base(new ToolStripControlHost(new TextBox()))
        {
            Shown.AvailableChanged += (s, e) => Box.Visible = Shown.Available;
            Box.TextChanged += (s, e) =>
            {
                if (_Syncing) return;
                decimal number;
                RepositoryItemSpinEdit spin = Edit as RepositoryItemSpinEdit;
                // Here a spin item refuses a minus sign and a decimal separator. A DevExpress spin
                // editor accepts negative and fractional numbers unless its own settings restrict
                // them.
                if (spin != null && !Regex.IsMatch(Box.Text, "^[0-9]*$"))
                {
                    // A spin edit takes digits only: other text is taken back.
                    ShowText(_LastText);
                    return;
                }
                _LastText = Box.Text;
                if (spin != null && decimal.TryParse(Box.Text, out number))
                    _EditValue = spin.Limit(number);
                else
                    _EditValue = Box.Text;
            };
        }

        private TextBox Box { get { return (TextBox)((ToolStripControlHost)Shown).Control; } }

        public override string Caption { get; set; }

        public RepositoryItem Edit { get; set; }

        public object EditValue
        {
            get { return _EditValue; }
            set
            {
                _EditValue = value;
                ShowText(Convert.ToString(value));
            }
        }

        private void ShowText(string text)
        {
            _Syncing = true;
            Box.Text = _LastText = text;
            Box.SelectionStart = text.Length;
            _Syncing = false;
        }

        internal void Prepare(int width)
        {
            if (width > 0) Box.MinimumSize = new Size(width, 0);
            RepositoryItemTextEdit text = Edit as RepositoryItemTextEdit;
            if (text != null && text.MaxLength > 0) Box.MaxLength = text.MaxLength;
            if (Edit != null && Edit.Appearance.Options.UseFont && Edit.Appearance.Font != null) Box.Font = Edit.Appearance.Font;
        }
    }
    #endregion

    #region 栏
    /// <summary>
    /// How an item is placed on a bar.
    /// </summary>
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }

        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        /// <summary>
        /// This stub drops userDefine and paintStyle. In DevExpress, LinkPersistInfo keeps the
        /// paint style given here and applies it to the link.
        /// </summary>
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, BarItemPaintStyle paintStyle) : this(item, false) { }

        /// <summary>
        /// Only beginGroup and width are kept; keyTip, mostRecentlyUsed and visible are dropped. In
        /// DevExpress, a link created with visible false is not shown, while here it is always put
        /// on the bar.
        /// </summary>
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string keyTip, bool beginGroup, bool mostRecentlyUsed, bool visible, int width)
            : this(item, beginGroup)
        {
            Width = width;
        }

        /// <summary>
        /// This stub also drops glyph, paintStyle and description, so the item keeps its own Glyph.
        /// DevExpress keeps these per link.
        /// </summary>
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string keyTip, bool beginGroup, bool mostRecentlyUsed, bool visible, int width,
            Image glyph, BarItemPaintStyle paintStyle, string description)
            : this(userDefine, item, keyTip, beginGroup, mostRecentlyUsed, visible, width)
        {
        }

        public BarItem Item { get; private set; }
        public bool BeginGroup { get; private set; }
        public int Width { get; private set; }
    }

    public class LinksInfo : ItemList<LinkPersistInfo> { }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; }
        public bool DisableClose { get; set; }
        public bool DisableCustomization { get; set; }
        public bool DrawDragBorder { get; set; }
        public bool UseWholeRow { get; set; }
    }

    /// <summary>
    /// A bar of items, shown as a ToolStrip.
    /// </summary>
    public class Bar
    {
        public Bar()
        {
            Strip = new ToolStrip();
            Strip.GripStyle = ToolStripGripStyle.Hidden;
            Strip.ShowItemToolTips = false;
            Appearance = new AppearanceObject(f => Strip.Font = f);
            LinksPersistInfo = new LinksInfo();
            OptionsBar = new BarOptions();
        }

        internal ToolStrip Strip { get; private set; }

        public AppearanceObject Appearance { get; private set; }
        public string BarName { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public LinksInfo LinksPersistInfo { get; private set; }
        public BarOptions OptionsBar { get; private set; }

        public string Text
        {
            get { return Strip.Text; }
            set { Strip.Text = value; }
        }

        /// <summary>Puts the items on the strip: left ones in order, right ones from the right edge.</summary>
        internal void Build()
        {
            Strip.Items.Clear();
            Strip.Dock = System.Windows.Forms.DockStyle.Bottom;
            for (int pass = 0; pass < 2; pass++)
            {
                for (int i = 0; i < LinksPersistInfo.Count; i++)
                {
                    LinkPersistInfo link = LinksPersistInfo[pass == 0 ? i : LinksPersistInfo.Count - 1 - i];
                    bool right = link.Item.Alignment == BarItemLinkAlignment.Right;
                    if (right != (pass == 1)) continue;
                    ToolStripItemAlignment alignment = right ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
                    BarEditItem edit = link.Item as BarEditItem;
                    if (edit != null) edit.Prepare(link.Width);
                    if (link.BeginGroup && !right) Strip.Items.Add(new ToolStripSeparator());
                    link.Item.Shown.Alignment = alignment;
                    Strip.Items.Add(link.Item.Shown);
                    if (link.BeginGroup && right) Strip.Items.Add(new ToolStripSeparator { Alignment = alignment });
                }
            }
        }
    }

    public class Bars : ItemList<Bar> { }
    #endregion

    #region 管理器
    public class BarDockControl : Control
    {
        public BarDockControl()
        {
            Size = Size.Empty;
            Appearance = new AppearanceObject(f => Font = f);
        }

        public AppearanceObject Appearance { get; private set; }
    }

    public class BarDockControls : ItemList<BarDockControl> { }

    public class BarItems : ItemList<BarItem> { }

    /// <summary>
    /// Puts its bars on Form when initialisation ends.
    /// </summary>
    public class BarManager : Component, ISupportInitialize
    {
        private bool _ShowScreenTipsInToolbars;

        public BarManager(IContainer container)
        {
            if (container != null) container.Add(this);
            Bars = new Bars();
            DockControls = new BarDockControls();
            Items = new BarItems();
            RepositoryItems = new RepositoryItemCollection();
        }

        public bool AllowCustomization { get; set; }
        public bool AllowMoveBarOnToolbar { get; set; }
        public bool AllowQuickCustomization { get; set; }
        public Bars Bars { get; private set; }
        public BarDockControls DockControls { get; private set; }
        public Font DockWindowTabFont { get; set; }
        public Control Form { get; set; }
        public BarItems Items { get; private set; }
        public int MaxItemId { get; set; }
        public RepositoryItemCollection RepositoryItems { get; private set; }
        public bool ShowFullMenusAfterDelay { get; set; }
        public Bar StatusBar { get; set; }
        public bool UseAltKeyForMenu { get; set; }
        public bool UseF10KeyForMenu { get; set; }

        public bool ShowScreenTipsInToolbars
        {
            get { return _ShowScreenTipsInToolbars; }
            set
            {
                _ShowScreenTipsInToolbars = value;
                foreach (Bar bar in Bars) bar.Strip.ShowItemToolTips = value;
            }
        }

        public void BeginInit() { }

        public void EndInit()
        {
            foreach (Bar bar in Bars)
            {
                bar.Build();
                bar.Strip.ShowItemToolTips = _ShowScreenTipsInToolbars;
                if (Form != null && bar.Strip.Parent != Form) Form.Controls.Add(bar.Strip);
            }
        }
    }
    #endregion
}
