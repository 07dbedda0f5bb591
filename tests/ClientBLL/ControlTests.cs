/*
 * Checks the client library's export, wait-dialog and data-binding helpers against real WinForms
 * and DevExpress controls, each created, shown and changed on the UI thread through UiThread. The
 * export test reuses one temporary file and checks it again after each export. Every helper call
 * needs a fresh table from Companies, because the combo helper changes the table it is given. Each
 * form is closed before the next control is shown, and MessageBoxes.Closing confirms that the
 * empty-control exports raise no message box.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraExport;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
using IxleVan.Client.BLL;
using Tests.Support;
using Xunit;

namespace Tests.ClientBLL
{
    public class ControlTests
    {
        /// <summary>
        /// Builds a new two-row CODE/NAME table on every call, so a helper that inserts rows into
        /// one table cannot affect the next assertion.
        /// </summary>
        private static DataTable Companies()
        {
            DataTable table = new DataTable();
            table.Columns.Add("CODE");
            table.Columns.Add("NAME");
            table.Rows.Add("01", "一院");
            table.Rows.Add("02", "二院");
            return table;
        }

        /// <summary>An export provider over a file, which it closes when disposed.</summary>
        private class FileProvider : IExportProvider
        {
            /// <summary>
            /// File.Create creates or truncates the file, so the grid export overwrites whatever
            /// the previous export left there.
            /// </summary>
            public FileProvider(string file) { Stream = File.Create(file); }

            public Stream Stream { get; private set; }

            public bool Disposed { get; private set; }

            /// <summary>
            /// Disposed is set only here, which lets the test prove that ExportTo disposes the
            /// provider it was handed.
            /// </summary>
            public void Dispose()
            {
                Stream.Dispose();
                Disposed = true;
            }
        }

        [Fact]
        public void GridTreeAndChartAreExportedToTheNamedFile()
        {
            // With AllowUserToAddRows off, the grid has no blank new-row line, so the export holds
            // exactly the header and two data lines.
            DataGridView grid = UiThread.Make(() => new DataGridView { AllowUserToAddRows = false });
            Form form = UiThread.Show(grid);
            UiThread.Run(() => grid.DataSource = Companies());
            // A GUID name keeps parallel or earlier runs from sharing the file; the content is
            // then read back as plain text lines.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");
            // The expected export is tab-separated text: one header line, then one line per row,
            // decoded as GB2312.
            string[] shown = new[] { "CODE\tNAME", "01\t一院", "02\t二院" };
            Assert.Equal(file, UiThread.Run(() => CALRORA_ExportToExcel.ExportDataGridViewToExcel(grid, file)));
            Assert.Equal(shown, File.ReadAllLines(file, Encoding.GetEncoding("gb2312")));
            UiThread.Run(() => form.Close());

            GridControl gridControl = UiThread.Make(() => new GridControl());
            form = UiThread.Show(gridControl);
            FileProvider provider = new FileProvider(file);
            UiThread.Run(() =>
            {
                gridControl.DataSource = Companies();
                CALRORA_Utility.ExportTo(provider, gridControl.MainView);
                form.Close();
            });
            // The provider is created off the UI thread, but it must be disposed by the time
            // ExportTo returns.
            Assert.True(provider.Disposed);
            Assert.Equal(shown, File.ReadAllLines(file, Encoding.GetEncoding("gb2312")));

            // Each export gets an empty control; the loop checks only that it returns the path and
            // creates the file.
            Func<string, string>[] exports =
            {
                f => CALRORA_ExportToExcel.ExportXtraGridToExcel(new GridControl(), f),
                f => CALRORA_ExportToExcel.ExportXtraTreeListToExcel(new TreeList(), f),
                f => CALRORA_ExportToExcel.ExportXtraChartToExcel(new ChartControl(), f),
            };
            foreach (Func<string, string> export in exports)
            {
                // Deleting first means File.Exists can only pass if this export created the file
                // again.
                File.Delete(file);
                Assert.Empty(MessageBoxes.Closing(() => Assert.Equal(file, export(file))));
                Assert.True(File.Exists(file));
            }
            File.Delete(file);
        }

        [Fact]
        public void WaitDialogShowsTheCaptionUntilClosed()
        {
            UiThread.Run(() =>
            {
                CALRORA_Utility.CreateWaitDialog();
                CALRORA_Utility.SetWaitDialogCaption("正在导出");
                // Single fails if the dialog was not opened or was opened twice.
                WaitDialogForm dialog = Application.OpenForms.OfType<WaitDialogForm>().Single();
                Assert.Equal("正在导出", dialog.Caption);
                CALRORA_Utility.CloseWaitDialog();
                Assert.Empty(Application.OpenForms.OfType<WaitDialogForm>());
            });
        }

        [Fact]
        public void DataIsBoundToComboLookupDateAndCheckControls()
        {
            ComboBox combo = UiThread.Make(() => new ComboBox());
            LookUpEdit lookup = UiThread.Make(() => new LookUpEdit());
            DateTimePicker picker = UiThread.Make(() => new DateTimePicker { Format = DateTimePickerFormat.Custom });
            DateEdit date = UiThread.Make(() => new DateEdit());
            CheckBox check = UiThread.Make(() => new CheckBox());
            CheckEdit checkEdit = UiThread.Make(() => new CheckEdit { Checked = true });
            Form form = UiThread.Show(combo, lookup, picker, date, check, checkEdit);
            UiThread.Run(() =>
            {
                DataTable table = Companies();
                // The helper inserts a placeholder row at index 0 of the given table, then selects
                // the row whose CODE is "02".
                CALRORA_Utility.ComboBoxToViewStandard(combo, "NAME", "CODE", table, "02");
                Assert.Equal("--请选择--", table.Rows[0]["NAME"]);
                Assert.Equal("二院", combo.Text);
                // A fresh table is needed because the previous call inserted the placeholder row
                // into the old one.
                table = Companies();
                CALRORA_Utility.LookUpEditToViewStandard(lookup, "NAME", "CODE", table, "", "1");
                // Assert.Same shows the lookup uses the caller's table rather than a copy; with an
                // empty selected value, EditValue stays DBNull and the text stays empty.
                Assert.Same(table, lookup.Properties.DataSource);
                Assert.Equal(3, lookup.Properties.DropDownRows);
                Assert.Equal(DBNull.Value, lookup.EditValue);
                Assert.Equal("", lookup.Text);
                CALRORA_Utility.DateTimePickerToViewStandard(picker, "2024-03-05");
                Assert.Equal(new DateTime(2024, 3, 5), picker.Value.Date);
                CALRORA_Utility.DateEditToViewStandard(date, "2024-03-05");
                Assert.Equal(new DateTime(2024, 3, 5), date.EditValue);
                // " y " against "Y" checks the box, so the comparison ignores case and surrounding
                // spaces; checkEdit starts checked, so "N" is shown to clear it.
                CALRORA_Utility.CheckBoxToViewStandard(check, "Y", " y ");
                CALRORA_Utility.CheckBoxToViewStandard(checkEdit, "Y", "N");
                Assert.True(check.Checked);
                Assert.False(checkEdit.Checked);
                form.Close();
            });
        }
    }
}
