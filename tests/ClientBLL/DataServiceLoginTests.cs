/*
 * Tests GetIxleVanLoginValidateUser against data-service seed users. The constructor resets shared
 * static state: it selects cache mode, caches the global parameters and clears the stored user
 * list. Successful online logins put the session user in the cache or the offline text store,
 * depending on the static _IsInvokeOtherDll flag. The company's user list is also stored in the
 * cache and the offline XML store. Offline logins are then checked against that stored list, so
 * the test that covers them first logs in online.
 */
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IxleVan.Client.BLL;
using IxleVan.Client.BLL.User;
using IxleVan.Common.EnterpriseLibrary.Offline;
using Xunit;
using static Tests.ClientBLL.DataServiceSession;

namespace Tests.ClientBLL
{
    /// <summary>
    /// J3: logins checked by the data service, the session user kept, the company's user list
    /// stored, and offline logins from it. Seed data: zhangsan and lisi (123456) in 0101, the
    /// built-in super user superadmin / Super@123.
    /// </summary>
    public class DataServiceLoginTests
    {
        /// <summary>
        /// The offline XML key that holds the company's user list, read here with
        /// OfflineHelper.ReadDataFromXML.
        /// </summary>
        private const string CompanyList = "tab.IxleVan.CalroraStorageSysCzry";

        /// <summary>The host's start: the system parameters cached from the data service.</summary>
        public DataServiceLoginTests()
        {
            Mode("0");
            GetSysCacheItem.SetCacheData(GetSysCacheItem.DN_GLOBALCACHE, new SysCacheData().GetGlobalData("", ""));
            GetSysCacheItem.SetCacheData(GetSysCacheItem.DN_OfflineUserInfo, null);
        }

        /// <summary>
        /// Wraps plain values in new WinForms controls, because the login routine reads them from
        /// controls. Quiet fails the test if any message box appears.
        /// </summary>
        private static bool Login(string name, string password, string company)
        {
            return Quiet(() => CALRORA_UserBLL.GetIxleVanLoginValidateUser(new TextBox { Text = name }, new TextBox { Text = password },
                new CheckBox(), new TextBox { Text = company }, new TextBox()));
        }

        [Fact]
        public void OnlineWithCompanyKeepsTheUserInTheCacheAndStoresTheCompanyList()
        {
            CALRORA_UserBLL._IsInvokeOtherDll = "0";
            // A wrong company and then a wrong password must both fail before the correct
            // combination succeeds.
            Assert.False(Login("zhangsan", "123456", "0102"));
            Assert.False(Login("zhangsan", "654321", "0101"));
            Assert.True(Login("zhangsan", "123456", "0101"));
            Assert.Equal("000001", GetSysCacheItem.RYBM);
            Assert.Equal("第一人民医院", GetSysCacheItem.JGMC);
            // After success, the cache and the XML store both hold the company's users in the same
            // order.
            Assert.Equal(new[] { "zhangsan", "lisi" }, Column((DataTable)GetSysCacheItem.GetCacheData(GetSysCacheItem.DN_OfflineUserInfo), "DLDM"));
            Assert.Equal(new[] { "zhangsan", "lisi" }, Column(OfflineHelper.ReadDataFromXML(CompanyList).Tables["SYS_CZRY"], "DLDM"));
        }

        [Fact]
        public void InvokedModuleKeepsTheUserInTheOfflineStore()
        {
            CALRORA_UserBLL._IsInvokeOtherDll = "1";
            // Clearing the stored name first means the later RYXM assertion can only pass if this
            // login wrote it.
            OfflineHelper.WriteDataToTxt("", "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.RYXM");
            try
            {
                Assert.True(Login("lisi", "123456", "0101"));
            }
            finally
            {
                // The flag is static, so it is reset even if the login throws.
                CALRORA_UserBLL._IsInvokeOtherDll = "0";
            }
            // Mode "1" makes GetSysCacheItem read RYXM from the offline store, where the
            // invoked-module login put it.
            Mode("1");
            Assert.Equal("李四", GetSysCacheItem.RYXM);
            Assert.Equal("lisi", OfflineHelper.ReadDataFromXML(GetSysCacheItem.DN_CALRORA_SYS_CZRY).Tables[0].Rows[0]["DLDM"]);
        }

        [Fact]
        public void WithoutCompanyKeepsTheUserInBothCacheAndOfflineStore()
        {
            // The three-editor overload takes no company, and the user's own organisation becomes
            // JGBM.
            bool ok = Quiet(() => CALRORA_UserBLL.GetIxleVanLoginValidateUser(new TextEdit { Text = "wangwu" }, new TextEdit { Text = "123456" }, new CheckEdit()));
            Assert.True(ok);
            Assert.Equal("010101", GetSysCacheItem.JGBM);
            Assert.Equal("王五", OfflineHelper.ReadDataFromTxt("DN_CALRORA_SYS_CZRY.Invoke.LoginUser.RYXM"));
            Assert.Equal(new[] { "wangwu" }, Column(OfflineHelper.ReadDataFromXML(CompanyList).Tables["SYS_CZRY"], "DLDM"));
        }

        [Fact]
        public void BuiltInSuperUserLogsInWithoutACompanyAndStoresNoCompanyList()
        {
            // The super user's login name is matched regardless of case, but the password is
            // case-sensitive.
            Assert.False(Login("superadmin", "super@123", ""));
            Assert.True(Login("SuperAdmin", "Super@123", ""));
            Assert.Equal("0000", GetSysCacheItem.JGBM);
            Assert.Equal("superadmin", GetSysCacheItem.DLDM);
            // The super user has no company, so no user list is cached.
            Assert.Null(GetSysCacheItem.GetCacheData(GetSysCacheItem.DN_OfflineUserInfo));
        }

        [Fact]
        public void OfflineLoginChecksTheStoredCompanyList()
        {
            Assert.True(Login("zhangsan", "123456", "0101"));
            GetSysCacheItem.IsOffline = true;
            try
            {
                // Offline, a user in the stored list passes with the right password; a wrong
                // password, or a user outside the list, fails.
                Assert.True(Login("lisi", "123456", ""));
                Assert.False(Login("lisi", "654321", ""));
                Assert.False(Login("wangwu", "123456", ""));
            }
            finally
            {
                GetSysCacheItem.IsOffline = false;
            }
            Assert.Equal("李四", GetSysCacheItem.RYXM);
        }
    }
}
