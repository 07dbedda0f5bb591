// Stand-in for DevExpress (DevExpress.Utils and the namespaces the code only imports): the
// appearance objects, tooltips and wait dialog that 002 and 003 use, on System.Windows.Forms.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    #region 外观
    /// <summary>
    /// A font setting that takes effect on its target once Options.UseFont is true.
    /// </summary>
    public class AppearanceObject
    {
        private Font _Font;
        private readonly Action<Font> _Apply;

        public AppearanceObject() : this(null) { }

        /// <summary>apply receives the font each time Font or UseFont changes while UseFont is on.</summary>
        public AppearanceObject(Action<Font> apply)
        {
            _Apply = apply;
            Options = new AppearanceOptions(this);
        }

        public Font Font
        {
            get { return _Font; }
            set { _Font = value; Changed(); }
        }

        public AppearanceOptions Options { get; private set; }

        internal void Changed()
        {
            if (_Apply != null && Options.UseFont && _Font != null)
                _Apply(_Font);
        }
    }

    /// <summary>
    /// The Use* switches of an appearance.
    /// </summary>
    public class AppearanceOptions
    {
        private readonly AppearanceObject _Owner;
        private bool _UseFont;

        internal AppearanceOptions(AppearanceObject owner) { _Owner = owner; }

        public bool UseFont
        {
            get { return _UseFont; }
            set { _UseFont = value; _Owner.Changed(); }
        }
    }

    public enum DefaultBoolean { True }
    #endregion

    #region 集合
    /// <summary>
    /// A list with AddRange that tells its owner of every change.
    /// </summary>
    public class ItemList<T> : Collection<T>
    {
        internal event EventHandler ListChanged;

        public void AddRange(T[] items)
        {
            foreach (T item in items) Items.Add(item);
            OnListChanged();
        }

        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); OnListChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); OnListChanged(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); OnListChanged(); }
        protected override void ClearItems() { base.ClearItems(); OnListChanged(); }

        private void OnListChanged()
        {
            if (ListChanged != null) ListChanged(this, EventArgs.Empty);
        }
    }
    #endregion

    #region 提示
    public class ToolTipItem
    {
        public string Text { get; set; }
    }

    public class ToolTipTitleItem : ToolTipItem { }

    public class ToolTipItemCollection : ItemList<ToolTipItem> { }

    /// <summary>
    /// A tooltip; its text is the text of its items.
    /// </summary>
    public class SuperToolTip
    {
        public SuperToolTip() { Items = new ToolTipItemCollection(); }

        public ToolTipItemCollection Items { get; private set; }

        internal string Text
        {
            get
            {
                List<string> lines = new List<string>();
                foreach (ToolTipItem item in Items) lines.Add(item.Text);
                return string.Join(Environment.NewLine, lines.ToArray());
            }
        }
    }
    #endregion

    #region 等待窗口
    /// <summary>
    /// A small window that shows itself when made and shows Caption until Close.
    /// </summary>
    public class WaitDialogForm : Form
    {
        private readonly Label labCaption;

        public WaitDialogForm(string caption, string title)
        {
            this.Text = title;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ShowInTaskbar = false;
            this.ControlBox = false;
            this.TopMost = true;
            this.Size = new Size(300, 80);
            labCaption = new Label();
            labCaption.Dock = DockStyle.Fill;
            labCaption.TextAlign = ContentAlignment.MiddleCenter;
            labCaption.Text = caption;
            this.Controls.Add(labCaption);
            this.Show();
            this.Refresh();
        }

        /// <summary>The text shown; it is painted at once, so it shows while the caller keeps the thread busy.</summary>
        public string Caption
        {
            get { return labCaption.Text; }
            set { labCaption.Text = value; labCaption.Refresh(); }
        }
    }
    #endregion
}

namespace DevExpress.XtraExport
{
    /// <summary>
    /// Where an export link writes: a stream the exported text goes to.
    /// </summary>
    public interface IExportProvider : IDisposable
    {
        Stream Stream { get; }
    }
}

#region 仅用于 using 的命名空间
namespace DevExpress.Accessibility { internal class Placeholder { } }
namespace DevExpress.Data { internal class Placeholder { } }
namespace DevExpress.XtraEditors.DXErrorProvider { internal class Placeholder { } }
namespace DevExpress.XtraEditors.Registrator { internal class Placeholder { } }
namespace DevExpress.XtraEditors.ViewInfo { internal class Placeholder { } }
namespace DevExpress.XtraGrid.Columns { internal class Placeholder { } }
namespace DevExpress.XtraGrid.Views.Grid { internal class Placeholder { } }
namespace DevExpress.XtraTreeList.Columns { internal class Placeholder { } }
#endregion
