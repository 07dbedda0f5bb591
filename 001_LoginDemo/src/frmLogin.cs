/*
 * Builds the login dialog in code and hands its editors, not their text, to CALRORA_UserBLL: on
 * Load to fill them and on OK to check them. A passed check saves the remembered fields, writes a
 * log entry and sets DialogResult to OK, which closes the modal dialog and lets Program continue.
 * A failed check shows an error and leaves the dialog open.
 */
using System;
using System.Windows.Forms;
using IxleVan.Client.BLL;
using IxleVan.Client.BLL.User;
using IxleVan.Common.EnterpriseLibrary.Windows;
using IxleVan.Common.PhisCtrl;

namespace LoginDemo
{
    /// <summary>
    /// 登录窗体
    /// </summary>
    public class frmLogin : Form
    {
        #region 控件

        public PhisTextEdit txtLoginName = new PhisTextEdit();
        public PhisTextEdit txtPassword = new PhisTextEdit();
        public PhisTextEdit txtCompanyID = new PhisTextEdit();
        public PhisTextEdit txtCompanyName = new PhisTextEdit();
        public PhisCheckEdit chkRemember = new PhisCheckEdit();
        public PhisButton btnOK = new PhisButton();
        public PhisButton btnCancel = new PhisButton();

        #endregion

        public frmLogin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 布局
        /// </summary>
        private void InitializeComponent()
        {
            this.Text = "登录";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new System.Drawing.Size(300, 215);

            AddRow("登录名", txtLoginName, 15);
            AddRow("密码", txtPassword, 45);
            AddRow("单位编码", txtCompanyID, 75);
            AddRow("单位名称", txtCompanyName, 105);
            txtPassword.Properties.PasswordChar = '*';

            chkRemember.Text = "记住登录名和单位";
            chkRemember.SetBounds(90, 135, 190, 22);
            btnOK.Text = "确定";
            btnOK.SetBounds(90, 168, 80, 30);
            btnCancel.Text = "取消";
            btnCancel.SetBounds(190, 168, 80, 30);
            this.Controls.AddRange(new Control[] { chkRemember, btnOK, btnCancel });

            this.Load += new EventHandler(frmLogin_Load);
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Click += new EventHandler(btnCancel_Click);
        }

        /// <summary>
        /// Lays out one caption and editor row. The label sits 3 pixels lower than the editor, and
        /// the callers space rows 30 pixels apart (tops 15, 45, 75 and 105).
        /// </summary>
        private void AddRow(string caption, PhisTextEdit edit, int top)
        {
            PhisLabel label = new PhisLabel();
            label.Text = caption;
            label.SetBounds(15, top + 3, 70, 20);
            edit.SetBounds(90, top, 190, 22);
            this.Controls.Add(label);
            this.Controls.Add(edit);
        }

        private void frmLogin_Load(object sender, EventArgs e)
        {
            CALRORA_UserBLL.GetIxleVanRigestLoginValue(txtLoginName, txtPassword, chkRemember, txtCompanyID, txtCompanyName);
        }

        /// <summary>
        /// 校验登录，成功后记住登录信息并写操作日志
        /// </summary>
        public void btnOK_Click(object sender, EventArgs e)
        {
            if (CALRORA_UserBLL.GetIxleVanLoginValidateUser(txtLoginName, txtPassword, chkRemember, txtCompanyID, txtCompanyName))
            {
                // Runs only after a passed check, before the log entry and the OK result.
                CALRORA_UserBLL.SetIxleVanRigestLoginValue(txtLoginName, chkRemember, txtCompanyID, txtCompanyName);
                CALRORA_LogHelper.WriteLog(this, "登录", GetSysCacheItem.RYXM + "登录系统");
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageProcess.ShowError("登录名、密码或单位编码不正确！");
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel makes ShowDialog return Cancel, so Main returns.
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
