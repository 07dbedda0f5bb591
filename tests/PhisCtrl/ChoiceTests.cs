/*
 * Drives the single-choice Phis editors through list setup, keyboard pop-ups and clearing, and
 * checks what each one shows and stores. Each test builds its control with UiThread.Make and shows
 * it on a form. It then runs every step and assertion inside UiThread.Run, so all of them happen
 * on the one message-loop thread. Key presses go through PhisUi.Press, and the open drop-down is
 * found with PhisUi.Popup.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using IxleVan.Common.PhisCtrl;
using Tests.Support;
using Xunit;

namespace Tests.PhisCtrl
{
    public class ChoiceTests
    {
        /// <summary>
        /// Every test reads this table and none changes it. Each row holds a code (dm), a name (mc)
        /// and a pinyin key (pym), in the column order that PhisUi.Table sets.
        /// </summary>
        private static readonly DataTable table = PhisUi.Table("01,张三,zs", "02,李四,ls", "03,王五,ww");

        [Fact]
        public void ComboBoxEditListsOneColumnWithABlankItemAndPutsTheCaretAtTheEnd()
        {
            PhisComboBoxEdit combo = UiThread.Make(() => new PhisComboBoxEdit());
            Form form = UiThread.Show(combo);
            UiThread.Run(() =>
            {
                combo.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
                combo.ZdyInitList(table, "mc");
                // With ZdyAllowNull left at its default, the list starts with a DBNull blank and
                // then gives the mc values in row order.
                Assert.Equal(new object[] { DBNull.Value, "张三", "李四", "王五" }, combo.Properties.Items);
                combo.ZdyAllowNull = false;
                // After ZdyAllowNull is turned off, running ZdyInitList again gives 3 items rather
                // than 4 plus 3, so the list is rebuilt, not appended to.
                combo.ZdyInitList(table, "mc");
                Assert.Equal(3, combo.Properties.Items.Count);

                PhisUi.Press(combo, Keys.Down);
                Assert.True(combo.IsPopupOpen);
                ListBox list = PhisUi.Popup<ListBox>();
                // Index 1 is the second row here because the blank item is gone.
                list.SelectedIndex = 1;
                PhisUi.Press(list, Keys.Enter);
                Assert.False(combo.IsPopupOpen);
                Assert.Equal("李四", combo.EditValue);
                // 2 is the length of the picked two-character text, so the caret sits after its
                // last character.
                Assert.Equal(2, combo.SelectionStart);
                combo.ZdyClearValue();
                // Clearing leaves an empty string, not DBNull.
                Assert.Equal("", combo.EditValue);
                form.Close();
            });
        }

        [Fact]
        public void ComboBoxListShowsTheTextOfTheCodeAndPicksByCode()
        {
            PhisComboBoxList combo = UiThread.Make(() => new PhisComboBoxList());
            Form form = UiThread.Show(combo);
            UiThread.Run(() =>
            {
                // Codes come from dm and the shown text from mc. The fourth item is the blank one
                // checked below.
                combo.ZdyInitList(table, "dm", "mc");
                Assert.Equal(4, combo.Properties.Items.Count);
                Assert.Equal("王五", combo.ZdyDataTable.Select("dm = '03'")[0]["mc"]);
                Assert.Equal(DBNull.Value, ((ImageComboBoxItem)combo.Properties.Items[0]).Value);
                combo.EditValue = "02";
                Assert.Equal("李四", combo.Text);

                // Up opens the list as well. Index 2 matches code "02" because the blank takes
                // index 0, so each row appears at its row index plus one.
                PhisUi.Press(combo, Keys.Up);
                ListBox list = PhisUi.Popup<ListBox>();
                Assert.Equal(2, list.SelectedIndex);
                // Index 3 is therefore the third row, code "03".
                list.SelectedIndex = 3;
                PhisUi.Press(list, Keys.Enter);
                Assert.Equal("03", combo.EditValue);
                Assert.Equal("王五", combo.Text);
                Assert.True(combo.Focused);
                combo.ZdyClearValue();
                Assert.Equal("", combo.EditValue);
                form.Close();
            });
        }

        [Fact]
        public void LookupEditSearchesThePinyinOrCodeColumnAndOffersABlankRow()
        {
            PhisLookupEdit lookup = UiThread.Make(() => new PhisLookupEdit());
            PhisTextEdit other = UiThread.Make(() => new PhisTextEdit());
            Form form = UiThread.Show(lookup, other);
            UiThread.Run(() =>
            {
                // Moves the second control off the first so each keeps its own place on the form.
                other.Top = 40;
                lookup.ZdyAllowNull = false;
                lookup.ZdyInitList(table, "dm", "mc");
                Assert.Equal(3, ((DataTable)lookup.Properties.DataSource).Rows.Count);
                lookup.Focus();
                // Typing a code while the control has focus sets the value at once. The name is
                // shown only after focus moves away.
                lookup.Text = "03";
                Assert.Equal("03", lookup.EditValue);
                other.Focus();
                Assert.Equal("王五", lookup.Text);

                lookup.ZdyAllowNull = true;
                lookup.ZdyPymColumnWidth = 20;
                lookup.ZdyInitList(table, "dm", "mc", "pym");
                DataTable shown = (DataTable)lookup.Properties.DataSource;
                // The blank row, with "" in dm, heads the shown table. The check on table below
                // shows the shared table still has its 3 rows.
                Assert.Equal(4, shown.Rows.Count);
                Assert.Equal("", shown.Rows[0]["dm"]);
                // The drop-down is sized to the 4 rows it shows.
                Assert.Equal(4, lookup.Properties.DropDownRows);
                Assert.Equal(3, table.Rows.Count);
                lookup.Focus();
                // "ls" matches the pym column, which picks code "02".
                lookup.Text = "ls";
                Assert.Equal("02", lookup.EditValue);

                PhisUi.Press(lookup, Keys.Down);
                DataGridView grid = PhisUi.Popup<DataGridView>();
                // Row 1 is the first real row, code "01", since row 0 is the blank.
                grid.CurrentCell = grid.Rows[1].Cells[0];
                PhisUi.Press(grid, Keys.Enter);
                Assert.False(lookup.IsPopupOpen);
                Assert.True(lookup.Focused);
                Assert.Equal("01", lookup.EditValue);
                Assert.Equal("张三", lookup.Text);
                lookup.ZdyClearValue();
                Assert.Equal("", lookup.EditValue);
                form.Close();
            });
        }

        [Fact]
        public void RadioGroupStartsEmptyAndHoldsStillWhenReadOnly()
        {
            PhisRadioGroup radio = UiThread.Make(() => new PhisRadioGroup());
            Form form = UiThread.Show(radio);
            UiThread.Run(() =>
            {
                radio.Properties.Items.AddRange(new[] { new RadioGroupItem("1", "是"), new RadioGroupItem("0", "否") });
                Assert.Equal("", radio.EditValue);
                // Controls[1] is taken to be the button for the second item, value "0".
                RadioButton no = (RadioButton)radio.Controls[1];
                PhisUi.Click(no);
                Assert.Equal("0", radio.EditValue);
                radio.ZdyReadOnly = true;
                // Once the group is read-only, clicking the other button leaves the value at "0".
                PhisUi.Click((RadioButton)radio.Controls[0]);
                Assert.Equal("0", radio.EditValue);
                form.Close();
            });
        }

        [Fact]
        public void CheckEditStartsEmptyTogglesOnClickAndHoldsStillWhenReadOnly()
        {
            PhisCheckEdit check = UiThread.Make(() => new PhisCheckEdit());
            Form form = UiThread.Show(check);
            UiThread.Run(() =>
            {
                // A new check edit starts with an empty-string value, not false.
                Assert.Equal("", check.EditValue);
                Assert.False(check.Checked);
                PhisUi.Click(check);
                // One click stores the boolean true.
                Assert.Equal(true, check.EditValue);
                check.ZdyReadOnly = true;
                PhisUi.Click(check);
                Assert.True(check.Checked);
                form.Close();
            });
        }
    }
}
