/*
 * Exercises the free-entry Phis editors: text, memo, number and spin. It sets their length, range
 * and read-only properties, then feeds in text or values, including blank, out-of-range and zero
 * input. Each test works on the UI thread and moves focus to a second text edit to set off the
 * leave handling.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using IxleVan.Common.PhisCtrl;
using Tests.Support;
using Xunit;

namespace Tests.PhisCtrl
{
    public class EntryTests
    {
        [Fact]
        public void TextAndMemoTakeLengthReadOnlyAndClear()
        {
            PhisTextEdit text = UiThread.Make(() => new PhisTextEdit());
            PhisMemoEdit memo = UiThread.Make(() => new PhisMemoEdit());
            Form form = UiThread.Show(text, memo);
            UiThread.Run(() =>
            {
                // Both editors start with an empty string as their value.
                Assert.Equal("", text.EditValue);
                Assert.Equal("", memo.EditValue);
                text.ZdyMaxLength = 3;
                memo.ZdyMaxLength = 200;
                // Read through the TextBox view of each control, the Zdy length shows up as
                // MaxLength.
                Assert.Equal(3, ((TextBox)text).MaxLength);
                Assert.Equal(200, ((TextBox)memo).MaxLength);
                text.ZdyReadOnly = true;
                memo.ZdyReadOnly = true;
                Assert.True(((TextBox)text).ReadOnly);
                Assert.True(((TextBox)memo).ReadOnly);
                // Code can still set Text while the control is read-only.
                text.Text = "abc";
                memo.Text = "第一行\r\n第二行";
                Assert.Equal("abc", text.EditValue);
                Assert.Equal("第一行\r\n第二行", memo.EditValue);
                text.ZdyClearValue();
                memo.ZdyClearValue();
                Assert.Equal("", text.Text + memo.Text);
                Assert.Equal("", text.EditValue);
                Assert.Equal("", memo.EditValue);
                form.Close();
            });
        }

        [Fact]
        public void NumberEditMasksByLengthsLimitsAndNullsBlankOrZero()
        {
            PhisNumberEdit number = UiThread.Make(() => new PhisNumberEdit());
            PhisTextEdit other = UiThread.Make(() => new PhisTextEdit());
            Form form = UiThread.Show(number, other);
            UiThread.Run(() =>
            {
                other.Top = 40;
                // By default, no visible child shows the "×" glyph.
                Assert.DoesNotContain(number.Controls.Cast<Control>(), c => c.Visible && c.Text == "×");
                // The default mask allows 4 integer digits and no decimals.
                number.Text = "1234";
                // A fifth integer digit is refused and the text stays "1234". The value is the
                // decimal 1234.
                number.Text = "12345";
                Assert.Equal("1234", number.Text);
                Assert.Equal(1234m, number.EditValue);
                number.ZdyIntegerLen = 6;
                number.ZdyDecimalLen = 2;
                number.Text = "-123.45";
                // With 6 integer places and 2 decimal places, a third decimal is refused and the
                // text stays "-123.45".
                number.Text = "-123.456";
                Assert.Equal("-123.45", number.Text);
                number.ZdyIntegerLen = 25;
                // Once ZdyIntegerLen is set to 25, "12" is not taken and the earlier text stays.
                number.Text = "12";
                Assert.Equal("-123.45", number.Text);

                number.ZdyMinValue = 10;
                number.ZdyMaxValue = 100;
                // Values are clamped into the range 10 to 100: 500 reads back as 100, and 5 reads
                // back as 10.
                number.EditValue = 500m;
                Assert.Equal(100m, number.Value);
                number.EditValue = 5m;
                Assert.Equal(10m, number.Value);

                number.Focus();
                // A lone "." left in the box when focus leaves turns the value into DBNull.
                number.Text = ".";
                other.Focus();
                Assert.Equal(DBNull.Value, number.EditValue);

                number.ZdyMinValue = 0;
                number.EditValue = 0m;
                // With the minimum at 0, a zero value becomes DBNull with blank text once the
                // control takes focus.
                number.Focus();
                Assert.Equal(DBNull.Value, number.EditValue);
                Assert.Equal("", number.Text);
                number.ZdyClearValue();
                // Clearing gives DBNull here, whereas the text editors clear to "".
                Assert.Equal(DBNull.Value, number.EditValue);
                form.Close();
            });
        }

        [Fact]
        public void SpinEditKeepsItsLimitsAndNullsBlankOnLeave()
        {
            PhisSpinEdit spin = UiThread.Make(() => new PhisSpinEdit());
            PhisTextEdit other = UiThread.Make(() => new PhisTextEdit());
            Form form = UiThread.Show(spin, other);
            UiThread.Run(() =>
            {
                other.Top = 40;
                spin.ZdyMinValue = 1;
                spin.ZdyMaxValue = 9;
                spin.Focus();
                // "12" is above the maximum of 9, so it is clamped to 9 when focus leaves.
                spin.Text = "12";
                other.Focus();
                Assert.Equal(9m, spin.EditValue);
                Assert.Equal("9", spin.Text);

                spin.Focus();
                // Blank text gives DBNull when focus leaves.
                spin.Text = "";
                other.Focus();
                Assert.Equal(DBNull.Value, spin.EditValue);

                spin.EditValue = 3m;
                spin.ZdyReadOnly = true;
                Assert.True(((TextBox)spin).ReadOnly);
                spin.ZdyClearValue();
                Assert.Equal(DBNull.Value, spin.EditValue);
                form.Close();
            });
        }
    }
}
