// Stand-in for DevExpress (XtraGrid, XtraGrid.Export, XtraGrid.Views.Base, XtraTreeList, XtraTab,
// XtraCharts): data views on DataGridView, TreeView and TabControl that export what they show as
// tab-separated text.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraExport;
using DevExpress.XtraGrid.Export;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    #region 导出文本
    /// <summary>
    /// Writes lines of cells as GB2312 tab-separated text and leaves the stream open.
    /// </summary>
    internal static class TabText
    {
        internal static void Write(Stream stream, IEnumerable<string[]> lines)
        {
            StreamWriter writer = new StreamWriter(stream, Encoding.GetEncoding("gb2312"), 4096, true);
            foreach (string[] line in lines) writer.WriteLine(string.Join("\t", line));
            writer.Flush();
        }
    }
    #endregion

    /// <summary>
    /// A grid showing DataSource through a DataGridView.
    /// </summary>
    public class GridControl : DataGridView
    {
        private BaseView _MainView;

        public GridControl()
        {
            ReadOnly = true;
            AllowUserToAddRows = false;
        }

        /// <summary>The grid's font is the font of its cells and headers.</summary>
        protected override void OnFontChanged(EventArgs e)
        {
            DefaultCellStyle.Font = Font;
            ColumnHeadersDefaultCellStyle.Font = Font;
            base.OnFontChanged(e);
        }

        /// <summary>The view of this grid.</summary>
        public BaseView MainView
        {
            get { return _MainView ?? (_MainView = new BaseView(this)); }
        }

        /// <summary>The column headers and then every row as shown.</summary>
        internal IEnumerable<string[]> ShownLines()
        {
            List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
            foreach (DataGridViewColumn column in Columns)
                if (column.Visible) columns.Add(column);
            columns.Sort((a, b) => a.DisplayIndex.CompareTo(b.DisplayIndex));
            yield return columns.ConvertAll(c => c.HeaderText).ToArray();
            foreach (DataGridViewRow row in Rows)
            {
                if (row.IsNewRow) continue;
                yield return columns.ConvertAll(c => Convert.ToString(row.Cells[c.Index].FormattedValue)).ToArray();
            }
        }

        public void ExportToXls(Stream stream)
        {
            TabText.Write(stream, ShownLines());
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>
    /// The view of a GridControl.
    /// </summary>
    public class BaseView : Component
    {
        internal BaseView(GridControl grid) { GridControl = grid; }

        public GridControl GridControl { get; private set; }

        public BaseExportLink CreateExportLink(IExportProvider provider)
        {
            return new GridViewExportLink(this, provider);
        }
    }
}

namespace DevExpress.XtraGrid.Export
{
    /// <summary>
    /// Writes a view into an export provider.
    /// </summary>
    public class BaseExportLink
    {
        internal BaseExportLink(BaseView view, IExportProvider provider)
        {
            View = view;
            Provider = provider;
        }

        internal BaseView View { get; private set; }
        internal IExportProvider Provider { get; private set; }

        public bool ExportTo(bool createDefaultStyles)
        {
            TabText.Write(Provider.Stream, View.GridControl.ShownLines());
            return true;
        }
    }

    public class GridViewExportLink : BaseExportLink
    {
        internal GridViewExportLink(BaseView view, IExportProvider provider) : base(view, provider) { }

        public bool ExpandAll { get; set; }
    }
}

namespace DevExpress.XtraTreeList
{
    public class TreeListAppearanceCollection
    {
        internal TreeListAppearanceCollection(Control owner)
        {
            FooterPanel = new AppearanceObject();
            HeaderPanel = new AppearanceObject();
            Row = new AppearanceObject(f => owner.Font = f);
        }

        public AppearanceObject FooterPanel { get; private set; }
        public AppearanceObject HeaderPanel { get; private set; }
        public AppearanceObject Row { get; private set; }
    }

    /// <summary>
    /// A tree of nodes on a TreeView; the Row appearance is its font.
    /// </summary>
    public class TreeList : TreeView
    {
        public TreeList() { Appearance = new TreeListAppearanceCollection(this); }

        public new TreeListAppearanceCollection Appearance { get; private set; }

        /// <summary>Writes one line per node in tree order, indented by a tab per level.</summary>
        public void ExportToXls(Stream stream)
        {
            List<string[]> lines = new List<string[]>();
            AddLines(Nodes, 0, lines);
            DevExpress.XtraGrid.TabText.Write(stream, lines);
        }

        private static void AddLines(TreeNodeCollection nodes, int level, List<string[]> lines)
        {
            foreach (TreeNode node in nodes)
            {
                string[] line = new string[level + 1];
                for (int i = 0; i < level; i++) line[i] = "";
                line[level] = node.Text;
                lines.Add(line);
                AddLines(node.Nodes, level + 1, lines);
            }
        }
    }
}

namespace DevExpress.XtraTab
{
    public class PageAppearance
    {
        internal PageAppearance(Control owner) { Header = new AppearanceObject(f => owner.Font = f); }

        public AppearanceObject Header { get; private set; }
    }

    public class XtraTabControl : TabControl
    {
        public XtraTabControl()
        {
            Appearance = new AppearanceObject(f => Font = f);
            AppearancePage = new PageAppearance(this);
        }

        public new AppearanceObject Appearance { get; private set; }

        public PageAppearance AppearancePage { get; private set; }
    }
}

namespace DevExpress.XtraCharts
{
    /// <summary>
    /// A plain chart area; it has no series, so its export is empty.
    /// </summary>
    public class ChartControl : Control
    {
        public void ExportToXls(Stream stream)
        {
            DevExpress.XtraGrid.TabText.Write(stream, new string[0][]);
        }
    }
}
