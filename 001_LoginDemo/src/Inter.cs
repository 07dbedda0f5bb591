/*
 * Lets worker threads change Windows Forms controls and forms without touching them off their
 * owning thread. Each method checks whether the control needs marshalling, and if so wraps itself
 * in a matching delegate and calls Invoke. The call then runs again on the UI thread, where the
 * check is false and the property or method is applied directly. The methods share no state, so
 * they can be called in any order from any thread.
 */
using System.Windows.Forms;
using System.Data;



namespace LoginDemo
{
    /// <summary>
    /// Holds no fields, so one instance can serve every form and thread.
    /// </summary>
    public class Inter
    {
        //button
        public delegate void delegateButtonEnabled(Button button, bool enabled);
        public void ButtonEnabled(Button button, bool enabled)
        {
            // InvokeRequired is true when the caller is not on the thread that created the
            // button's handle. If the handle does not exist yet it reports false, and the else
            // branch then runs on the calling thread.
            if (button.InvokeRequired)
            {
                // The delegate points back at this same method, so Invoke re-enters it on the UI
                // thread, where InvokeRequired is false and the else branch runs.
                delegateButtonEnabled de = new delegateButtonEnabled(ButtonEnabled);
                // Invoke is synchronous: the worker thread waits until the UI thread has run the
                // delegate. If the UI thread is itself blocked waiting on that worker, neither can
                // go on.
                button.Invoke(de, new object[] { button, enabled });
            }
            else
            {
                button.Enabled = enabled;
            }
        }

        //button
        public delegate void delegateButtonVisible(Button button, bool visible);
        /// <summary>
        /// Uses the same marshal-then-recurse pattern as ButtonEnabled.
        /// </summary>
        public void ButtonVisible(Button button, bool visible)
        {
            if (button.InvokeRequired)
            {
                delegateButtonVisible de = new delegateButtonVisible(ButtonVisible);
                button.Invoke(de, new object[] { button, visible });
            }
            else
            {
                button.Visible = visible;
            }
        }

        //TextBox
        public delegate void delegateTextBoxAppendText(TextBox textBox, string value);
        /// <summary>
        /// Each call adds the value as a new line after the existing text.
        /// </summary>
        public void AppendText(TextBox textBox, string value)
        {
            if (textBox.InvokeRequired)
            {
                delegateTextBoxAppendText de = new delegateTextBoxAppendText(AppendText);
                textBox.Invoke(de, new object[] { textBox, value });
            }
            else
            {
                // The separator comes before the value. For example, text "a" plus value "b" gives
                // "a\r\nb", while an empty box plus "b" gives "\r\nb", so the first line stays
                // blank. The whole Text string is rebuilt and reassigned on every call.
                textBox.Text += "\r\n" + value;
            }
        }

        //TextBox
        public delegate void delegateTextBoxClear(TextBox textBox);
        public void TextBoxClear(TextBox textBox)
        {
            if (textBox.InvokeRequired)
            {
                delegateTextBoxClear de = new delegateTextBoxClear(TextBoxClear);
                textBox.Invoke(de, new object[] { textBox });
            }
            else
            {
                // Sets the text to an empty string.
                textBox.Text = string.Empty;
            }
        }

        //TextBox
        public delegate void delegateTextBoxText(TextBox textBox, string value);
        public void TextBoxText(TextBox textBox, string value)
        {
            if (textBox.InvokeRequired)
            {
                delegateTextBoxText de = new delegateTextBoxText(TextBoxText);
                textBox.Invoke(de, new object[] { textBox, value });
            }
            else
            {
                // Replaces any text already there, unlike AppendText.
                textBox.Text = value;
            }
        }


        //TextBox
        public delegate void delegateTextBoxVisible(TextBox tx, bool visible);
        public void TextBoxVisible(TextBox tbx, bool visible)
        {
            if (tbx.InvokeRequired)
            {
                delegateTextBoxVisible de = new delegateTextBoxVisible(TextBoxVisible);
                tbx.Invoke(de, new object[] { tbx, visible });
            }
            else
            {
                tbx.Visible = visible;
            }
        }

        //button
        public delegate void delegateButtonText(Button button, string value);
        /// <summary>
        /// Sets the button caption from a worker thread.
        /// </summary>
        public void ButtonText(Button button, string value)
        {
            if (button.InvokeRequired)
            {
                delegateButtonText de = new delegateButtonText(ButtonText);
                button.Invoke(de, new object[] { button, value });
            }
            else
            {
                button.Text = value;
            }
        }


        //DATAGRID
        public delegate void delegateDataGrid(DataGrid dg, DataTable value);
        /// <summary>
        /// Binds a table to the grid on the UI thread.
        /// </summary>
        public void DataGridAdd(DataGrid dg, DataTable value)
        {
            if (dg.InvokeRequired)
            {
                delegateDataGrid de = new delegateDataGrid(DataGridAdd);
                dg.Invoke(de, new object[] { dg, value });
            }
            else
            {

                // Assigning DataSource replaces whatever was bound before; it does not merge rows
                // into the old source.
                dg.DataSource = value;

            }
        }


        //DataGrid
        public delegate void delegateDataGridEnabled(DataGrid dg, bool enabled);
        public void DataGridEnabled(DataGrid dg, bool enabled)
        {
            if (dg.InvokeRequired)
            {
                delegateDataGridEnabled de = new delegateDataGridEnabled(DataGridEnabled);
                dg.Invoke(de, new object[] { dg, enabled });
            }
            else
            {
                dg.Enabled = enabled;
            }
        }

        //DataGrid
        public delegate void delegateDataGridVisible(DataGrid dg, bool visible);
        public void DataGridVisible(DataGrid dg, bool visible)
        {
            if (dg.InvokeRequired)
            {
                delegateDataGridVisible de = new delegateDataGridVisible(DataGridVisible);
                dg.Invoke(de, new object[] { dg, visible });
            }
            else
            {
                dg.Visible = visible;
            }
        }

        //listbox
        public delegate void delegateListBoxAdd(ListBox listBox, ListViewItem item);
        /// <summary>
        /// The ListViewItem is stored as a plain object in the list box's item collection.
        /// </summary>
        public void ListBoxAdd(ListBox listBox, ListViewItem item)
        {
            if (listBox.InvokeRequired)
            {
                delegateListBoxAdd de = new delegateListBoxAdd(ListBoxAdd);
                listBox.Invoke(de, new object[] { listBox, item });
            }
            else
            {
                listBox.Items.Add(item);
            }
        }

        //label
        public delegate void delegateLabelVisible(Label label, bool visible);
        /// <summary>
        /// Shows or hides a label through the same marshalling.
        /// </summary>
        public void LableVisible(Label label, bool visible)
        {
            if (label.InvokeRequired)
            {
                delegateLabelVisible de = new delegateLabelVisible(LableVisible);
                label.Invoke(de, new object[] { label, visible });
            }
            else
            {
                label.Visible = visible;
            }
        }


        //v窗体无效
        public delegate void delegateFromHide(Form form);
        /// <summary>
        /// Hide only makes the form invisible. The same instance stays alive and can be shown again
        /// with FormShow.
        /// </summary>
        public void FormHide(Form form)
        {
            if (form.InvokeRequired)
            {
                delegateFromHide de = new delegateFromHide(FormHide);
                form.Invoke(de, new object[] { form });
            }
            else
            {
                form.Hide();
            }
        }

        //v窗体有效
        public delegate void delegateFromShow(Form form);
        /// <summary>
        /// Show displays the form modelessly, so the UI thread does not wait for it to close.
        /// </summary>
        public void FormShow(Form form)
        {
            if (form.InvokeRequired)
            {
                delegateFromShow de = new delegateFromShow(FormShow);
                form.Invoke(de, new object[] { form });
            }
            else
            {
                form.Show();
            }
        }



    }
}
