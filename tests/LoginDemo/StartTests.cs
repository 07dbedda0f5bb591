/*
 * Drives the whole start-up sequence end to end. It seeds a tender row, loads the settings and the
 * global data without codes, rejects a wrong password, accepts the right one, reloads the global
 * data with the codes the login produced and builds the main form. It then waits for the first
 * tender page to load, because that page fills in after the form appears.
 */
using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using IxleVan.Client.BLL;
using LoginDemo;
using Tests.ClientBLL;
using Tests.ObtaTo;
using Tests.Support;
using Xunit;

namespace Tests.LoginDemoTests
{
    public class StartTests
    {
        [Fact]
        public void LoginThenTheMainFormShowsTheFirstTenderPage()
        {
            string title = Db.Word();
            Db.Post("company_zbxx", title);
            Program.LoadAppConfig();
            Assert.Equal("0", GetSysAppConfigItem.IsInvokeOtherDll);
            // Empty organisation and person codes are used, because no one has logged in yet.
            Program.LoadGlobalData(string.Empty, string.Empty);

            frmLogin login = UiThread.Make(() => new frmLogin());
            UiThread.Run(() => login.Show());
            UiThread.Run(() =>
            {
                login.txtLoginName.Text = "zhangsan";
                login.txtPassword.Text = "654321";
                login.txtCompanyID.Text = "0101";
            });
            // A wrong password shows exactly one message and leaves the login form open.
            var shown = MessageBoxes.Closing(() => login.btnOK_Click(login.btnOK, EventArgs.Empty));
            Assert.Equal(new[] { "登录名、密码或单位编码不正确！" }, shown);
            Assert.True(UiThread.Run(() => login.Visible));

            UiThread.Run(() => login.txtPassword.Text = "123456");
            Assert.Empty(MessageBoxes.Closing(() => login.btnOK_Click(login.btnOK, EventArgs.Empty)));
            Assert.Equal(DialogResult.OK, UiThread.Run(() => login.DialogResult));
            UiThread.Run(() => login.Close());
            // A successful login stores the person code in GetSysCacheItem.
            Assert.Equal("000001", GetSysCacheItem.RYBM);

            Program.LoadGlobalData(GetSysCacheItem.JGBM, GetSysCacheItem.RYBM);
            frmMain main = (frmMain)UiThread.Run(() => Program.CreateAppContext().MainForm);
            // Building the application context also registers the main form in ClientEnvironment.
            Assert.Same(main, ClientEnvironment.MainForm);
            Assert.Equal("张三 - 第一人民医院", UiThread.Run(() => main.Text));
            UiThread.Run(() => main.Show());
            // The expected count mirrors the main page's filter: shown, not hidden, not typeid 20,
            // and added within the last seven days.
            int expected = Convert.ToInt32(Db.Scalar("select count(1) from company_zbxx where isshow=1 and ishidden=0 and typeid!=20 and addtime>= date_add(now(),interval -7 day)"));
            // The page loads after the form is shown, so this polls up to 100 × 50 ms, about five
            // seconds, until the record count matches.
            for (int i = 0; i < 100 && UiThread.Run(() => main.pageSplit.ZdyRecordCount) != expected; i++)
            {
                Thread.Sleep(50);
            }
            Assert.Equal(expected, UiThread.Run(() => main.pageSplit.ZdyRecordCount));
            DataTable page = (DataTable)UiThread.Run(() => main.dgZbxx.DataSource);
            Assert.Contains(title, Db.Titles(page));
            UiThread.Run(() => main.Close());
        }
    }
}
