/*
 * Tests the pager's toolstrip: the page count, the record range raised with each page change, the
 * go-to box, and the options that hide parts of the strip. The captions and states of the items
 * are read directly from the ToolStrip found under the control.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IxleVan.Common.PhisCtrl;
using Tests.Support;
using Xunit;

namespace Tests.PhisCtrl
{
    public class PageSplitTests
    {
        [Fact]
        public void ButtonsTurnPagesAndRaisePageChangedWithTheRecordRange()
        {
            PhisPageSplit split = UiThread.Make(() => new PhisPageSplit());
            Form form = UiThread.Show(split);
            UiThread.Run(() =>
            {
                ToolStrip strip = PhisUi.Find<ToolStrip>(split);
                ToolStripItem[] items = strip.Items.Cast<ToolStripItem>().ToArray();
                // First throws when no item has the caption, so the NotNull checks below pass only
                // if the caption exists.
                System.Func<string, ToolStripItem> item = text => items.First(i => i.Text == text);
                List<string> pages = new List<string>();
                split.ZdyPageChanged += e => pages.Add(split.ZdyRecordBeginIno + "-" + split.ZdyRecordEndIno);

                split.ZdyPageSize = 10;
                split.ZdyRecordCount = 35;
                // 35 records at 10 per page need 4 pages, the last of them partial.
                Assert.Equal(4, split.ZdyPageCount);
                Assert.NotNull(item("1/4页"));
                Assert.NotNull(item("共35条"));
                Assert.NotNull(item("每页10条"));
                Assert.False(item("首页").Enabled);
                Assert.False(item("上页").Enabled);
                // Setting the page size and record count raises no page change.
                Assert.Empty(pages);

                item("下页").PerformClick();
                item("末页").PerformClick();
                Assert.False(item("下页").Enabled);
                item("上页").PerformClick();
                item("首页").PerformClick();
                Control box = ((ToolStripControlHost)items.First(i => i is ToolStripControlHost)).Control;
                Assert.Equal(62, box.Width);
                box.Text = "3";
                box.Text = "3a";
                item("转入").PerformClick();
                // Next gives page 2 (11-20), last gives page 4 (31-40), previous gives page 3 and
                // first gives page 1. Go-to then gives page 3 again: "3a" is not taken, so the box
                // still holds "3".
                Assert.Equal(new[] { "11-20", "31-40", "21-30", "1-10", "21-30" }, pages);
                Assert.Equal(3, split.ZdyPageNumber);

                split.ZdyShowQueryAll = true;
                Assert.True(item("全部").Available);
                item("全部").PerformClick();
                // Show-all raises one range that covers every record, 1 to 35, and leaves no next
                // page.
                Assert.Equal("1-35", pages.Last());
                Assert.False(item("下页").Enabled);

                split.ZdyRecordCount = 35;
                Assert.Equal(1, split.ZdyPageNumber);
                // Setting the count again returns to page 1 without a new event, so the log stays
                // at 6 entries.
                Assert.Equal(6, pages.Count);

                split.ZdyShowBtnGoto = false;
                split.ZdyShowLabPageSize = false;
                Assert.False(item("转入").Available);
                Assert.False(item("第").Available);
                Assert.False(box.Visible);
                Assert.False(item("每页10条").Available);
                split.ZdyShowBtnCaption = false;
                // With captions off, the first button shows no text, while item tooltips stay on.
                Assert.Equal("", items.OfType<ToolStripButton>().First().Text);
                Assert.True(strip.ShowItemToolTips);
                form.Close();
            });
        }
    }
}
