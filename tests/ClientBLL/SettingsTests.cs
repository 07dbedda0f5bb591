/*
 * Tests where app settings, synchronisation times, web-service URLs and inter-module parameters
 * come from. In mode "0" they come from the process-wide cache; in mode "1" they come from the
 * offline text store. Each test first sets the DN_IsInvokeOtherDll mode in the cache, because that
 * shared value decides the source. The last tests cover DelegateProcessCaller.Invoke, which finds
 * a menu row by function code, creates the named form type with six string arguments and hosts it
 * in the MDI main form of the cached ApplicationContext.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using IxleVan.Client.BLL;
using IxleVan.Common.EnterpriseLibrary.Offline;
using Tests.Support;
using Xunit;

namespace Tests.ClientBLL
{
    /// <summary>An entry form of a module, opened by its function code.</summary>
    public class EntryForm : Form
    {
        /// <summary>
        /// Records the constructor arguments so the test can check the order in which Invoke passed
        /// them.
        /// </summary>
        public string[] Args;

        public EntryForm(string GNDM, string JGDM, string JGMC, string DLYH, string DLMM, string YWXML)
        {
            Args = new[] { GNDM, JGDM, JGMC, DLYH, DLMM, YWXML };
        }
    }

    public class SettingsTests
    {
        [Fact]
        public void AppSettingsComeFromTheCacheOrTheOfflineStoreAndTheModeFromTheConfig()
        {
            GetSysCacheItem.SetCacheData(GetSysAppConfigItem.DN_IsInvokeOtherDll, "0");
            GetSysCacheItem.SetCacheData(GetSysAppConfigItem.DN_AppName, "门诊");
            GetSysCacheItem.SetCacheData(GetSysAppConfigItem.DN_SystemFontSize, "10.5");
            Assert.Equal("门诊", GetSysAppConfigItem.AppName);
            // In mode "0", the font size is parsed from the cached string "10.5".
            Assert.Equal(10.5f, GetSysAppConfigItem.SystemFontSize);

            GetSysCacheItem.SetCacheData(GetSysAppConfigItem.DN_IsInvokeOtherDll, "1");
            OfflineHelper.WriteDataToTxt("住院", GetSysAppConfigItem.DN_AppName);
            OfflineHelper.WriteDataToTxt("big", GetSysAppConfigItem.DN_SystemFontSize);
            Assert.Equal("住院", GetSysAppConfigItem.AppName);
            // In mode "1", values come from the offline store; the unparseable "big" gives a font
            // size of 0.
            Assert.Equal(0f, GetSysAppConfigItem.SystemFontSize);

            GetSysCacheItem.SetCacheData(GetSysAppConfigItem.DN_IsInvokeOtherDll, null);
            OfflineHelper.WriteDataToTxt("", GetSysAppConfigItem.DN_IsInvokeOtherDll);
            // With no cached mode and an empty stored mode, the default is "0".
            Assert.Equal("0", GetSysAppConfigItem.IsInvokeOtherDll);
        }

        [Fact]
        public void SynchronisationTimesAreKeptPerTableInTheOfflineStore()
        {
            // A GUID table name has no stored time, so the first read is empty; each later set
            // replaces the value.
            string table = "T" + Guid.NewGuid().ToString("N");
            Assert.Equal("", CALRORA_Utility.GetStorageSynchroUpdateTime(table));
            CALRORA_Utility.SetStorageSynchroUpdateTime(table, "2024-01-01 08:00:00");
            Assert.Equal("2024-01-01 08:00:00", CALRORA_Utility.GetStorageSynchroUpdateTime(table));
            CALRORA_Utility.SetStorageSynchroUpdateTime(table, "2024-02-02 09:00:00");
            Assert.Equal("2024-02-02 09:00:00", CALRORA_Utility.GetStorageSynchroUpdateTime(table));
        }

        [Fact]
        public void WebServiceUrlIsReadPlainOrDecrypted()
        {
            // Each key yields a full URL, whether the configuration holds it plainly or encrypted.
            Assert.Equal("http://127.0.0.1:1/IxleVanService.asmx", CALRORA_Utility.GetWebServiceURLConfigValue("IxleVanWebServiceURL"));
            Assert.Equal("http://127.0.0.1:1/IxleVanOrlService.asmx", CALRORA_Utility.GetWebServiceURLConfigValue("IxleVanOrlWebServiceURL"));
            Assert.Equal("https://127.0.0.1:1/IxleVanService.asmx", CALRORA_Utility.GetWebServiceURLConfigValue("IxleVanSecureWebServiceURL"));
            string url = null;
            // An unknown key shows one box that names it and returns an empty string.
            Assert.Contains("NoSuchUrl", Assert.Single(MessageBoxes.Closing(() => url = CALRORA_Utility.GetWebServiceURLConfigValue("NoSuchUrl"))));
            Assert.Equal("", url);
        }

        [Fact]
        public void ParametersPassBetweenModulesAndInvokeOpensTheEntryForm()
        {
            DataTable list = new DataTable("list");
            list.Columns.Add("BRID");
            list.Rows.Add("42");
            GetSysCacheItem.SetCacheData(GetSysAppConfigItem.DN_IsInvokeOtherDll, "0");
            DelegateProcessCaller.SetParameter("BRID", "42");
            DelegateProcessCaller.SetParameterByDataTable("list", list);
            Assert.Equal("42", DelegateProcessCaller.GetParameter("BRID"));
            // In mode "0", a table parameter comes back as the same instance.
            Assert.Same(list, DelegateProcessCaller.GetParameterByDataTable("list"));
            GetSysCacheItem.SetCacheData(GetSysAppConfigItem.DN_IsInvokeOtherDll, "1");
            DelegateProcessCaller.SetParameter("BRID", "43");
            DataSet set = new DataSet();
            set.Tables.Add(list.Copy());
            DelegateProcessCaller.SetParameterByDataSet("set", set);
            Assert.Equal("43", DelegateProcessCaller.GetParameter("BRID"));
            // A DataSet parameter in mode "1" is checked by value only, not by identity.
            Assert.Equal("42", DelegateProcessCaller.GetParameterByDataSet("set").Tables["list"].Rows[0]["BRID"]);
            DpcParameter shared = new DpcParameter();
            // The key is stored with spaces but read back as "BRID", and the int value keeps its
            // type.
            shared.Add(" BRID ", 44);
            GetSysCacheItem.SetCacheData(GetSysCacheItem.DN_DPCPARAMS, shared);
            Assert.Equal(44, DelegateProcessCaller.Parameters["BRID"]);

            DataTable menu = new DataTable();
            menu.Columns.AddRange(new[] { new DataColumn("fcode"), new DataColumn("dll"), new DataColumn("proc_name") });
            // The menu row maps function code F01 to this assembly and EntryForm's full type name,
            // which Invoke uses to create the form.
            menu.Rows.Add("F01", "Tests.dll", typeof(EntryForm).FullName);
            GetSysCacheItem.SetCacheData(GetSysAppConfigItem.DN_IsInvokeOtherDll, "0");
            GetSysCacheItem.SetCacheData(GetSysCacheItem.DN_MenuQX, menu);
            // The main form must be an MDI container and shown, because Invoke makes it the entry
            // form's MdiParent.
            Form main = UiThread.Run(() => { Form f = new Form { IsMdiContainer = true }; f.Show(); return f; });
            GetSysCacheItem.SetCacheData(ClientEnvironment.DN_APPCONTEXT, new ApplicationContext(main));
            EntryForm entry = UiThread.Run(() =>
            {
                DelegateProcessCaller.Invoke("F01", "GN01", "0101", "一院", "wang", "pwd", "<x/>");
                return Application.OpenForms.OfType<EntryForm>().Single();
            });
            Assert.Same(main, UiThread.Run(() => entry.MdiParent));
            Assert.Equal(new[] { "GN01", "0101", "一院", "wang", "pwd", "<x/>" }, entry.Args);
            UiThread.Run(() => main.Close());
        }

        [Fact]
        public void MainFormIsTheMdiContainerOfTheAppContext()
        {
            // With no app context, MainForm is null; it is also null once the context's form stops
            // being an MDI container.
            GetSysCacheItem.SetCacheData(ClientEnvironment.DN_APPCONTEXT, null);
            Assert.Null(ClientEnvironment.MainForm);
            Form main = UiThread.Make(() => new Form { IsMdiContainer = true });
            GetSysCacheItem.SetCacheData(ClientEnvironment.DN_APPCONTEXT, new ApplicationContext(main));
            Assert.Same(main, ClientEnvironment.MainForm);
            UiThread.Run(() => main.IsMdiContainer = false);
            Assert.Null(ClientEnvironment.MainForm);
            UiThread.Run(() => main.Dispose());
        }
    }
}
