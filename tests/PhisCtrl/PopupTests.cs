/*
 * Tests the two pop-up pickers: the multi-select drop-down and the show-list dialog. Both write
 * codes into ZdyCodeBox, each followed by "/", and write texts into Text, each followed by ";".
 * The show-list tests answer the dialog through a timer, because the call that opens the dialog
 * returns only after it closes.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IxleVan.Common.PhisCtrl;
using Tests.Support;
using Xunit;

namespace Tests.PhisCtrl
{
    public class PopupTests
    {
        [Fact]
        public void MultiSelectStoresCodesAndTextsAndCancelPutsTheTicksBack()
        {
            PhisPopMultiSelect pop = UiThread.Make(() => new PhisPopMultiSelect());
            Form form = UiThread.Show(pop);
            UiThread.Run(() =>
            {
                pop.ZdyInitList(PhisUi.Table("01,张三,zs", "02,李四,ls", "03,其它,qt"), "dm", "mc");
                // Code "03" becomes the "other" entry. Its text carries whatever is typed in
                // txtQt, in parentheses.
                pop.ZdyOtherCode = "03";
                Control panel = pop.Properties.PopupControl;
                CheckedListBoxControl list = PhisUi.Find<CheckedListBoxControl>(panel);
                Func<string, Control> named = name => PhisUi.Find<Control>(panel, name);

                PhisUi.Press(pop, Keys.Down);
                Assert.True(pop.IsPopupOpen);
                list.SetItemChecked(0, true);
                // Only row 0 is ticked, yet the result below also holds "03", so typing other text
                // adds the other entry.
                named("txtQt").Text = "自填";
                ((Button)named("btOk")).PerformClick();
                Assert.False(pop.IsPopupOpen);
                Assert.Equal("01/03/", pop.ZdyCodeBox.Text);
                Assert.Equal("张三;其它(自填);", pop.Text);

                PhisUi.Press(pop, Keys.Down);
                named("txtSelect").Text = "02";
                // Typing a code into txtSelect and pressing Enter ticks the matching row, here row
                // 1.
                PhisUi.Press(named("txtSelect"), Keys.Enter);
                Assert.True(list.GetItemChecked(1));
                ((Button)named("btCancel")).PerformClick();
                Assert.Equal("01/03/", pop.ZdyCodeBox.Text);
                // Cancel restores the ticks held when the list opened: row 1 is off again and the
                // other entry is still on.
                Assert.False(list.GetItemChecked(1));
                Assert.True(list.GetItemChecked(2));

                pop.ZdyExcludeCode = "02";
                PhisUi.Press(pop, Keys.Down);
                list.SetItemChecked(1, true);
                ((Button)named("btOk")).PerformClick();
                // The excluded code "02" is left out even though its row is ticked.
                Assert.Equal("01/03/", pop.ZdyCodeBox.Text);

                pop.ZdyMaxSelectCount = 1;
                PhisUi.Press(pop, Keys.Down);
                ((Button)named("btOk")).PerformClick();
                // With at most one selection allowed, OK keeps only the first code and its text.
                Assert.Equal("01/", pop.ZdyCodeBox.Text);
                Assert.Equal("张三;", pop.Text);
                pop.ZdyClearValue();
                Assert.Equal("", pop.ZdyCodeBox.Text + pop.Text);
                form.Close();
            });
        }

        /// <summary>Answers the next pick list: picks the row (or types other text) and presses OK, or Cancel on row -1.</summary>
        private static void Answer(int row, string other = "")
        {
            // The timer is made inside UiThread.Run, so it ticks on the UI thread's loop while the
            // pick list is up. It checks every 50 ms until the list is visible.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms)
                {
                    frmShowList list = open as frmShowList;
                    if (list == null || !list.Visible) continue;
                    // The timer is disposed before it answers, so each call answers one list only.
                    timer.Dispose();
                    DataGridView grid = PhisUi.Find<DataGridView>(list);
                    if (row >= 0) grid.CurrentCell = grid.Rows[row].Cells[0];
                    PhisUi.Find<TextBox>(list, "txtOther").Text = other;
                    // Presses OK when a row or other text was given, otherwise Cancel.
                    PhisUi.Find<Button>(list, row >= 0 || other != "" ? "btOk" : "btCancel").PerformClick();
                    return;
                }
            };
            timer.Start();
        }

        [Fact]
        public void ShowListSavesCodeAndTextAppendsOtherAndClearsOnDelete()
        {
            PhisPopShowList pop = UiThread.Make(() => new PhisPopShowList());
            Form form = UiThread.Show(pop);
            UiThread.Run(() =>
            {
                pop.ZdyInitList(PhisUi.Table("01,张三,zs", "02,李四,ls"), "dm", "mc");
                pop.ZdySaveType = PhisPopShowList.ESaveType.CodeAndText;
                int keys = 0;
                pop.KeyDown += (s, e) => keys++;
                Answer(1);
                PhisUi.Press(pop, Keys.Down);
                Assert.Equal("02", pop.ZdyCodeBox.Text);
                Assert.Equal("李四", pop.Text);
                Answer(-1);
                PhisUi.Press(pop, Keys.Down);
                // Cancel leaves the saved text as it was.
                Assert.Equal("李四", pop.Text);

                PhisUi.Press(pop, Keys.Delete);
                Assert.Equal("", pop.ZdyCodeBox.Text + pop.Text);
                // All three presses so far reached KeyDown, including the Delete that cleared both
                // code and text.
                Assert.Equal(3, keys);
                pop.ZdyAppendType = true;
                pop.ZdyOtherCode = "09";
                pop.ZdyOtherCaption = "其它";
                Button button = PhisUi.Find<Button>(pop);
                Answer(0);
                button.PerformClick();
                Answer(1);
                button.PerformClick();
                Answer(0);
                button.PerformClick();
                Answer(-1, "自填");
                button.PerformClick();
                // In append mode each pick adds on, duplicates included. Other text typed with no
                // row picked saves the other code 09 and the typed text.
                Assert.Equal("01/02/09/", pop.ZdyCodeBox.Text);
                Assert.Equal("张三;李四;自填;", pop.Text);

                pop.ZdyAppendType = false;
                pop.ZdySaveType = PhisPopShowList.ESaveType.OnlyText;
                Answer(0);
                button.PerformClick();
                Assert.Equal("01/02/09/", pop.ZdyCodeBox.Text);
                // With append off and only text saved, the new pick replaces the text while the
                // code box is left as it was.
                Assert.Equal("张三", pop.Text);
                form.Close();
            });
        }
    }
}
