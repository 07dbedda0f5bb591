/*
 * Checks that Inter's control setters work when called from a thread that does not own the
 * controls, and also when called on the owning UI thread. The controls are created and shown on
 * the UI thread, a separate worker makes the calls, and the results are read back on the UI
 * thread.
 */
using System.Data;
using System.Threading;
using System.Windows.Forms;
using LoginDemo;
using Tests.Support;
using Xunit;

namespace Tests.LoginDemoTests
{
    public class InterTests
    {
        private readonly Inter inter = new Inter();

        /// <summary>
        /// Runs the action on a fresh thread and joins it, so the worker's calls have returned
        /// before the assertions read the controls.
        /// </summary>
        private static void OnWorker(System.Action action)
        {
            Thread worker = new Thread(() => action());
            worker.Start();
            worker.Join();
        }

        [Fact]
        public void ButtonsAndTextBoxesChangeFromAWorkerThread()
        {
            Button button = UiThread.Make(() => new Button());
            TextBox box = UiThread.Make(() => new TextBox { Multiline = true });
            Form form = UiThread.Show(button, box);
            OnWorker(() =>
            {
                // Confirms the button belongs to another thread, so the cross-thread path is what
                // gets exercised.
                Assert.True(button.InvokeRequired);
                inter.ButtonEnabled(button, false);
                inter.ButtonText(button, "确定");
                inter.TextBoxText(box, "a");
                inter.AppendText(box, "b");
            });
            Assert.False(UiThread.Run(() => button.Enabled));
            Assert.Equal("确定", UiThread.Run(() => button.Text));
            // AppendText puts a line break before the new text: "a" followed by "\r\nb".
            Assert.Equal("a\r\nb", UiThread.Run(() => box.Text));
            OnWorker(() =>
            {
                inter.TextBoxClear(box);
                inter.ButtonVisible(button, false);
                inter.TextBoxVisible(box, false);
            });
            // TextBoxClear leaves an empty string rather than null.
            Assert.Equal("", UiThread.Run(() => box.Text));
            Assert.False(UiThread.Run(() => button.Visible));
            Assert.False(UiThread.Run(() => box.Visible));
            UiThread.Run(() => form.Close());
        }

        [Fact]
        public void GridListLabelAndFormChangeFromAWorkerThread()
        {
            DataGrid grid = UiThread.Make(() => new DataGrid());
            ListBox list = UiThread.Make(() => new ListBox());
            Label label = UiThread.Make(() => new Label());
            Form form = UiThread.Show(grid, list, label);
            DataTable table = new DataTable();
            table.Columns.Add("name");
            table.Rows.Add("甲");
            ListViewItem item = new ListViewItem("x");
            OnWorker(() =>
            {
                inter.DataGridAdd(grid, table);
                inter.DataGridEnabled(grid, false);
                inter.ListBoxAdd(list, item);
                inter.LableVisible(label, false);
                inter.FormHide(form);
            });
            // DataGridAdd binds the table object itself as the DataSource.
            Assert.Same(table, UiThread.Run(() => grid.DataSource));
            Assert.False(UiThread.Run(() => grid.Enabled));
            // The list holds the very item passed in, not a copy.
            Assert.Same(item, UiThread.Run(() => list.Items[0]));
            Assert.False(UiThread.Run(() => label.Visible));
            // FormHide clears Visible, and FormShow later sets it again.
            Assert.False(UiThread.Run(() => form.Visible));
            OnWorker(() =>
            {
                inter.FormShow(form);
                inter.DataGridVisible(grid, false);
            });
            Assert.True(UiThread.Run(() => form.Visible));
            Assert.False(UiThread.Run(() => grid.Visible));
            UiThread.Run(() => form.Close());
        }

        [Fact]
        public void OnTheUiThreadTheValueIsSetDirectly()
        {
            Button button = UiThread.Make(() => new Button());
            // On the owning thread no marshalling is needed, and the value is still applied.
            UiThread.Run(() => inter.ButtonText(button, "直接"));
            Assert.Equal("直接", UiThread.Run(() => button.Text));
        }
    }
}
