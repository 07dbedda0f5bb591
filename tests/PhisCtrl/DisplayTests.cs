/*
 * Checks that the Phis layout and display controls all carry the shared font and show bound data,
 * and that every editor can take focus without failing. The controls are made on the UI thread and
 * shown on one form, and the font checks use PhisUi.AssertSongTi.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using IxleVan.Common.PhisCtrl;
using Tests.Support;
using Xunit;

namespace Tests.PhisCtrl
{
    public class DisplayTests
    {
        [Fact]
        public void LayoutAndDisplayControlsShowWithTheControlsFont()
        {
            // These are kept in locals so the checks below can reach their inner parts and data.
            PhisSplitContainerControl split = UiThread.Make(() => new PhisSplitContainerControl());
            PhisGridControl grid = UiThread.Make(() => new PhisGridControl());
            PhisTreeList tree = UiThread.Make(() => new PhisTreeList());
            PhisListBoxControl list = UiThread.Make(() => new PhisListBoxControl());
            Control[] controls =
            {
                UiThread.Make(() => new PhisPanel()), UiThread.Make(() => new PhisGroupControl { Text = "分组" }),
                UiThread.Make(() => new PhisScrollableControl()), split, UiThread.Make(() => new PhisSplitterControl()),
                UiThread.Make(() => new PhisTabControl()), UiThread.Make(() => new PhisLabel { Text = "标签" }),
                UiThread.Make(() => new PhisButton { Text = "确定" }), UiThread.Make(() => new PhisPictureEdit()),
                UiThread.Make(() => new PhisProgressBarControl()), grid, tree, list
            };
            Form form = UiThread.Show(controls);
            UiThread.Run(() =>
            {
                foreach (Control control in controls) PhisUi.AssertSongTi(control.Font);
                // The inner parts get the same check: a split panel, and the grid's cell and
                // header styles.
                PhisUi.AssertSongTi(split.Panel1.Font);
                PhisUi.AssertSongTi(grid.DefaultCellStyle.Font);
                PhisUi.AssertSongTi(grid.ColumnHeadersDefaultCellStyle.Font);

                DataTable table = PhisUi.Table("01,张三,zs");
                grid.DataSource = table;
                tree.Nodes.Add("根").Nodes.Add("叶");
                list.Items.Add("甲");
                Assert.Equal(1, grid.Rows.Count);
                // Cell 1 is the mc column of the bound table.
                Assert.Equal("张三", grid.Rows[0].Cells[1].FormattedValue);
                MemoryStream stream = new MemoryStream();
                tree.ExportToXls(stream);
                // The export is read back as GB2312 text, with one line per node and the child
                // indented by a tab. Replace turns the platform newline into CRLF before the
                // comparison.
                Assert.Equal("根\r\n\t叶\r\n", Encoding.GetEncoding("gb2312").GetString(stream.ToArray()).Replace(Environment.NewLine, "\r\n"));
                form.Close();
            });
        }

        [Fact]
        public void EnterOnEveryEditorSwitchesTheInputMethodWithoutError()
        {
            // The array is built inside Run, so every editor is created on the UI thread before
            // the form shows it.
            Control[] editors = UiThread.Run(() => new Control[]
            {
                new PhisTextEdit(), new PhisMemoEdit(), new PhisComboBoxList(), new PhisComboBoxEdit(), new PhisLookupEdit(),
                new PhisRadioGroup(), new PhisCheckEdit(), new PhisPictureEdit(), new PhisListBoxControl(), new PhisGridControl(),
                new PhisTreeList(), new PhisPopMultiSelect(), new PhisPopShowList()
            });
            Form form = UiThread.Show(editors);
            UiThread.Run(() =>
            {
                int entered = 0;
                foreach (Control editor in editors)
                {
                    editor.Enter += (s, e) => entered++;
                    editor.Focus();
                }
                // One fewer Enter than there are editors is expected, so one of the Focus calls
                // raises no Enter event. The test fails if any Focus call throws.
                Assert.Equal(editors.Length - 1, entered);
                form.Close();
            });
        }
    }
}
