/*
 * Tests CALRORA_UserBLL's password hash, remembered login values, web-service checks and the
 * GetSysCacheItem operator fields. Remembered logins go to the current user's registry, and
 * controls are filled back from it only when "remember" was checked. The service checks call a
 * local HttpListener and expect one warning box once it stops answering. Operator fields come from
 * the session DataSet in mode "0" and from the offline text store in mode "1".
 */
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IxleVan.Client.BLL;
using IxleVan.Client.BLL.User;
using IxleVan.Common.EnterpriseLibrary.Offline;
using Microsoft.Win32;
using Tests.Support;
using Xunit;

namespace Tests.ClientBLL
{
    public class UserTests
    {
        [Fact]
        public void PasswordIsHashedAsUpperCaseSha1()
        {
            // The expected value is the SHA-1 digest of "123" written as uppercase hex.
            Assert.Equal("40616B7D0ACF4829AECCDB3C142BFB6F82E84B74", CALRORA_UserBLL.GetIxleVanEncryptPassword("123"));
        }

        [Fact]
        public void LoginNameAndCompanyAreRememberedInTheUsersRegistry()
        {
            UiThread.Run(() =>
            {
                // The login name is saved trimmed; the registry value name is spelled
                // "LogionName".
                CALRORA_UserBLL.SetIxleVanRigestLoginValue(new TextBox { Text = " wang " }, new CheckBox { Checked = true }, new TextBox { Text = "0101" }, new TextBox { Text = "一院" });
                Assert.Equal("wang", Registry.CurrentUser.OpenSubKey(@"Software\IxleVan\Login\LoginDemo").GetValue("LogionName"));
                TextEdit name = new TextEdit(), id = new TextEdit(), company = new TextEdit();
                CheckEdit check = new CheckEdit();
                // Reading back fills the name, company code and company name controls, ticks the
                // box and returns true.
                Assert.True(CALRORA_UserBLL.GetIxleVanRigestLoginValue(name, new TextEdit(), check, id, company));
                Assert.Equal(new[] { "wang", "0101", "一院" }, new[] { name.Text, id.Text, company.Text });
                Assert.True(check.Checked);

                // Saving with remember unchecked makes the next read return false, clear the name
                // box and untick the box.
                CALRORA_UserBLL.SetIxleVanRigestLoginValue(name, new CheckEdit { Checked = false }, id, company);
                TextBox box = new TextBox { Text = "x" };
                CheckBox tick = new CheckBox { Checked = true };
                Assert.False(CALRORA_UserBLL.GetIxleVanRigestLoginValue(box, new TextBox(), tick, new TextBox(), new TextBox()));
                Assert.Equal("", box.Text);
                Assert.False(tick.Checked);

                // The two-control overload saves and restores only the name and the remember flag.
                CALRORA_UserBLL.SetIxleVanRigestLoginValue(new TextEdit { Text = "zhao" }, new CheckEdit { Checked = true });
                Assert.True(CALRORA_UserBLL.GetIxleVanRigestLoginValue(name, new TextEdit(), check));
                Assert.Equal("zhao", name.Text);
                CALRORA_UserBLL.SetIxleVanRigestLoginValue(name, new CheckEdit());
                Assert.False(CALRORA_UserBLL.GetIxleVanRigestLoginValue(name, new TextEdit(), check));
                Assert.Equal("", name.Text);
            });
        }

        [Fact]
        public void WebServiceChecksAskTheUrlAndWarnWhenItDoesNotAnswer()
        {
            // Binding to port 0 and then stopping yields a free port for the HttpListener.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            HttpListener service = new HttpListener();
            service.Prefixes.Add("http://127.0.0.1:" + port + "/");
            service.Start();
            // Only one request is answered, with an empty response; after Close, the next check
            // gets no answer.
            service.BeginGetContext(ar => service.EndGetContext(ar).Response.Close(), null);
            GetSysCacheItem.SetCacheData(GetSysCacheItem.DN_SQLWebServiceURL, "http://127.0.0.1:" + port + "/IxleVanService.asmx");
            Assert.True(CALRORA_UserBLL.IxleVanWebServiceIsOK());
            service.Close();

            // The online check warns that the system will close, while the offline variant
            // suggests an offline login instead; each shows exactly one box.
            List<string> texts = MessageBoxes.Closing(() => Assert.False(CALRORA_UserBLL.IxleVanWebServiceIsOK()));
            Assert.Contains("系统即将关闭", Assert.Single(texts));
            texts = MessageBoxes.Closing(() => Assert.False(CALRORA_UserBLL.IxleVanWebServiceIsOK_Offline()));
            Assert.Contains("请尝试使用离线登录", Assert.Single(texts));
        }

        [Fact]
        public void OperatorFieldsComeFromTheSessionCacheOrTheOfflineStore()
        {
            DataSet user = new DataSet();
            user.Tables.Add().Columns.AddRange(new[] { new DataColumn("RYBM"), new DataColumn("JGMC") });
            user.Tables[0].Rows.Add("0001", "一院");
            GetSysCacheItem.SetCacheData(GetSysAppConfigItem.DN_IsInvokeOtherDll, "0");
            GetSysCacheItem.SetCacheData(GetSysCacheItem.DN_CALRORA_SYS_CZRY, user);
            Assert.Equal("0001", GetSysCacheItem.RYBM);
            Assert.Equal("一院", GetSysCacheItem.JGMC);
            // The session table has no KSBM column, so KSBM reads as an empty string.
            Assert.Equal("", GetSysCacheItem.KSBM);
            GetSysCacheItem.IsOffline = true;
            Assert.True(GetSysCacheItem.IsOffline);
            GetSysCacheItem.IsOffline = false;

            GetSysCacheItem.SetCacheData(GetSysAppConfigItem.DN_IsInvokeOtherDll, "1");
            OfflineHelper.WriteDataToTxt("0002", "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.RYBM");
            Assert.Equal("0002", GetSysCacheItem.RYBM);
            // The mode is shared static state, so it is set back to "0" for other tests.
            GetSysCacheItem.SetCacheData(GetSysAppConfigItem.DN_IsInvokeOtherDll, "0");
        }
    }
}
