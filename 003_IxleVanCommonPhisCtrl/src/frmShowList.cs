/*
 * A pick dialog built entirely in its constructor. Callers set DataTable, OtherCaption and
 * OtherCode before showing it; Load binds the table to the grid and shows the other box only when
 * OtherCode is set. OK, Enter or a double-click on a row fills ReturnCode, ReturnDisp and ReturnOk
 * and closes with DialogResult.OK. Cancel or Esc closes with Cancel and leaves them at "", "" and
 * false. OK is returned even when nothing was picked, so ReturnOk is the value to test.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace IxleVan.Common.PhisCtrl
{
    #region "  列表选择窗口 "
    /// <summary>
    /// Modal pick list opened by PhisPopShowList. It lists the rows of DataTable, whose first
    /// column is the code and second column the text, and returns the picked row, or the typed
    /// "other" text under OtherCode when OtherCode is set.
    /// </summary>
    public class frmShowList : Form
    {
        private DataGridView dgvList;
        private Panel paBottom;
        private Label labOther;
        private TextBox txtOther;
        private Button btOk;
        private Button btCancel;

        public frmShowList()
        {
            this.dgvList = new DataGridView();
            this.paBottom = new Panel();
            this.labOther = new Label();
            this.txtOther = new TextBox();
            this.btOk = new Button();
            this.btCancel = new Button();
            // Layout is suspended while the controls are set up and resumed at the end, so docking
            // and anchoring are applied once every setting is in place.
            this.paBottom.SuspendLayout();
            this.SuspendLayout();
            //列表
            this.dgvList.AllowUserToAddRows = false;
            this.dgvList.AllowUserToDeleteRows = false;
            // The grid is read-only and selects one full row, so CurrentRow is the row that OK
            // returns.
            this.dgvList.ReadOnly = true;
            this.dgvList.MultiSelect = false;
            this.dgvList.RowHeadersVisible = false;
            this.dgvList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvList.Dock = DockStyle.Fill;
            this.dgvList.Name = "dgvList";
            this.dgvList.TabIndex = 0;
            this.dgvList.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvList_CellDoubleClick);
            //其它
            this.labOther.AutoSize = false;
            this.labOther.Location = new Point(3, 9);
            this.labOther.Name = "labOther";
            this.labOther.Size = new Size(60, 15);
            this.labOther.TextAlign = ContentAlignment.TopRight;
            // The other label and box stay hidden until Load checks whether OtherCode is set.
            this.labOther.Visible = false;
            this.txtOther.Location = new Point(66, 5);
            this.txtOther.Name = "txtOther";
            this.txtOther.Size = new Size(150, 24);
            this.txtOther.TabIndex = 1;
            this.txtOther.Visible = false;
            //确定、取消
            this.btOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btOk.Location = new Point(240, 5);
            this.btOk.Name = "btOk";
            this.btOk.Size = new Size(60, 25);
            this.btOk.TabIndex = 2;
            this.btOk.Text = "确定";
            this.btOk.Click += new EventHandler(this.btOk_Click);
            this.btCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // Because DialogResult is set on the button, Cancel closes the dialog without a
            // handler and leaves the return values untouched.
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Location = new Point(305, 5);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(60, 25);
            this.btCancel.TabIndex = 3;
            this.btCancel.Text = "取消";
            this.paBottom.Controls.Add(this.labOther);
            this.paBottom.Controls.Add(this.txtOther);
            this.paBottom.Controls.Add(this.btOk);
            this.paBottom.Controls.Add(this.btCancel);
            this.paBottom.Dock = DockStyle.Bottom;
            this.paBottom.Name = "paBottom";
            this.paBottom.Size = new Size(370, 35);
            //窗口
            this.AcceptButton = this.btOk;
            this.CancelButton = this.btCancel;
            this.ClientSize = new Size(370, 300);
            // The grid is added before the panel. Docking starts from the last-added control, so
            // the panel takes the bottom 35 pixels and the grid fills the rest.
            this.Controls.Add(this.dgvList);
            this.Controls.Add(this.paBottom);
            this.Font = new Font("宋体", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmShowList";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "请选择";
            this.Load += new EventHandler(this.frmShowList_Load);
            this.paBottom.ResumeLayout(false);
            this.paBottom.PerformLayout();
            this.ResumeLayout(false);
        }

        #region "  属性 "
        /// <summary>
        /// Starts as an empty table, so Load has something to bind when the caller sets none.
        /// </summary>
        private DataTable _DataTable = new DataTable();
        /// <summary>
        /// 列表数据：第一列为代码，第二列为文字
        /// </summary>
        public DataTable DataTable
        {
            get { return _DataTable; }
            set { _DataTable = value; }
        }

        private string _OtherCaption = "";
        /// <summary>
        /// 其它项的标题
        /// </summary>
        public string OtherCaption
        {
            get { return _OtherCaption; }
            set { _OtherCaption = value; }
        }

        private string _OtherCode = "";
        /// <summary>
        /// 其它项的代码，不为空时可输入其它内容
        /// </summary>
        public string OtherCode
        {
            get { return _OtherCode; }
            set { _OtherCode = value; }
        }

        /// <summary>
        /// The three return values are read-only, and only btOk_Click changes them.
        /// </summary>
        private string _ReturnCode = "";
        /// <summary>
        /// 选中的代码
        /// </summary>
        public string ReturnCode
        {
            get { return _ReturnCode; }
        }

        private string _ReturnDisp = "";
        /// <summary>
        /// 选中的文字
        /// </summary>
        public string ReturnDisp
        {
            get { return _ReturnDisp; }
        }

        private bool _ReturnOk = false;
        /// <summary>
        /// 是否确定选择
        /// </summary>
        public bool ReturnOk
        {
            get { return _ReturnOk; }
        }
        #endregion

        #region "  事件 "
        private void frmShowList_Load(object sender, EventArgs e)
        {
            // The table is shown as given, so its first two columns are the code and the text.
            this.dgvList.DataSource = _DataTable;
            // The other box is offered only when an other code is set.
            bool bOther = (_OtherCode != null && _OtherCode != "");
            // A null or empty OtherCaption falls back to 其它.
            this.labOther.Text = (_OtherCaption == null || _OtherCaption == "") ? "其它" : _OtherCaption;
            this.labOther.Visible = bOther;
            this.txtOther.Visible = bOther;
        }

        private void dgvList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-clicks on the column header give RowIndex -1 and are ignored.
            if (e.RowIndex >= 0)
            {
                this.btOk_Click(sender, e);
            }
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            // Typed other text wins over the selected row; with neither, nothing is returned.
            if (this.txtOther.Visible && this.txtOther.Text.Trim() != "")
            {
                // E.g. OtherCode "99" and typed " abc " return code "99" and text "abc". The typed
                // text is not looked up in the table.
                _ReturnCode = _OtherCode;
                _ReturnDisp = this.txtOther.Text.Trim();
                _ReturnOk = true;
            }
            else if (this.dgvList.CurrentRow != null && _DataTable.Columns.Count > 0)
            {
                // When the grid is bound to a DataTable, each row's DataBoundItem is a DataRowView
                // of the table's default view, so Row is the underlying DataRow.
                DataRow dr = ((DataRowView)this.dgvList.CurrentRow.DataBoundItem).Row;
                _ReturnCode = dr[0].ToString();
                // With one column, code and text both come from column 0. With two or more, the
                // text comes from column 1, e.g. row (01, 男) returns 01 and 男.
                _ReturnDisp = dr[_DataTable.Columns.Count > 1 ? 1 : 0].ToString();
                _ReturnOk = true;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        #endregion
    }
    #endregion
}
