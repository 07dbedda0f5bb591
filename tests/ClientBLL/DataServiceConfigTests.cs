/*
 * Reads global system parameters in two ways: in mode "1" through the data service, and in mode
 * "0" from a global cache that the test fills from SysCacheData, as the host does. Quiet requires
 * that a found parameter raises no message box.
 */
using System.Data;
using IxleVan.Client.BLL;
using Xunit;
using static Tests.ClientBLL.DataServiceSession;

namespace Tests.ClientBLL
{
    /// <summary>
    /// J7: system parameters of SYS_CONFIG_GLOBAL through the data service (invoke mode) and from
    /// the host's cache.
    /// </summary>
    public class DataServiceConfigTests
    {
        [Fact]
        public void ParametersComeFromTheDataServiceInInvokeMode()
        {
            Mode("1");
            // The unfiltered global table lists parameter names in its CSMC column.
            DataTable all = new SysCacheData().GetGlobalData("0101", "000001").Tables[0];
            Assert.Contains("SysFormatUserName", Column(all, "CSMC"));
            Assert.Equal("superadmin", Quiet(() => CALRORA_Utility.GetSysConfigGlobalValue("SysFormatUserName")));
            // Passing "01" gives a different SystemTitle than the plain lookup later in this file.
            Assert.Equal("医院管理子系统", Quiet(() => CALRORA_Utility.GetSysConfigGlobalValue("SystemTitle", "01")));
            Assert.Equal("99", Quiet(() => CALRORA_Utility.GetSysConfigGlobalValueByTableField("SystemTitle", "SSXT")));
            Assert.Equal("2024-01-01 08:00:00", Quiet(() => CALRORA_Utility.GetConfigGlobalSynchroUpdateTime("SYS_CZRY")));
        }

        [Fact]
        public void MissingParameterIsReportedAndGivesEmpty()
        {
            Mode("0");
            // Cache mode reads only what was stored under DN_GLOBALCACHE, so the whole global set
            // is cached first.
            GetSysCacheItem.SetCacheData(GetSysCacheItem.DN_GLOBALCACHE, new SysCacheData().GetGlobalData("", ""));
            string value = null;
            // A missing name returns an empty string and shows exactly one box that names the
            // parameter.
            var boxes = MessageBoxes.Closing(() => value = CALRORA_Utility.GetSysConfigGlobalValue("NoSuchParameter"));
            Assert.Equal("", value);
            Assert.Contains("NoSuchParameter", Assert.Single(boxes));
            Assert.Equal("卫生信息系统", Quiet(() => CALRORA_Utility.GetSysConfigGlobalValue("SystemTitle")));
        }
    }
}
