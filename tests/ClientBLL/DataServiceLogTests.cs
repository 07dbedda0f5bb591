/*
 * Writes operation and exception logs through CALRORA_LogHelper and reads them back from WPH_LOG.
 * The constructor makes user 000001 of company 0101 the cached session user, so every row carries
 * that RYBM. When the service refuses a row, one message box appears and the entry is appended to
 * the local log file.
 */
using System;
using System.IO;
using IxleVan.Client.BLL;
using Tests.ObtaTo;
using Xunit;
using static Tests.ClientBLL.DataServiceSession;

namespace Tests.ClientBLL
{
    /// <summary>
    /// J10: operation and exception logs written to the data service's log table, and the local
    /// text file when the service refuses a log.
    /// </summary>
    public class DataServiceLogTests
    {
        public DataServiceLogTests()
        {
            User("000001", "0101");
        }

        [Fact]
        public void LogsReachTheLogTable()
        {
            // The unique mark lets the LIKE query find only this run's rows; ordering by RZID
            // keeps them in write order.
            string mark = Guid.NewGuid().ToString("N");
            Quiet(() =>
            {
                CALRORA_LogHelper.WriteLog(this, "登录", "登录成功" + mark);
                CALRORA_LogHelper.WriteLog(this, "修改", "改名'<&" + mark, "SYS_CZRY", "000002");
                CALRORA_LogHelper.WriteExceptionLog(this, new InvalidOperationException("出错" + mark));
                return 0;
            });
            var rows = Db.Sql("SELECT RYBM, JGBM, RZLX, CKMC, RZNR, SZBM, GJZ FROM WPH_LOG WHERE RZNR LIKE @p0 ORDER BY RZID", "%" + mark + "%");
            Assert.Equal(new[] { "登录", "修改", "系统错误记录" }, Column(rows, "RZLX"));
            Assert.Equal(new[] { "000001", "000001", "000001" }, Column(rows, "RYBM"));
            Assert.Equal(GetType().FullName, rows.Rows[2]["CKMC"]);
            // The ASCII apostrophe is stored as a full-width quote, while < and & are stored
            // unchanged.
            Assert.Equal("改名’<&" + mark, rows.Rows[1]["RZNR"]);
            // SZBM is filled only by the overload that takes a table name.
            Assert.Equal(new[] { "", "SYS_CZRY", "" }, Column(rows, "SZBM"));
        }

        [Fact]
        public void RefusedLogIsReportedAndWrittenToTheLocalFile()
        {
            // The temporary file replaces the local log path and is restored in finally, because
            // the path is static.
            string file = Path.GetTempFileName();
            string before = GetSysCacheItem.DN_CalroraLogFilePath;
            GetSysCacheItem.DN_CalroraLogFilePath = file;
            try
            {
                // A 101-character table name makes the service refuse the row.
                var boxes = MessageBoxes.Closing(() => CALRORA_LogHelper.WriteLog(this, "修改", "改名", new string('T', 101), "000002"));
                Assert.Equal("系统日志新增失败！请联系系统管理员！", Assert.Single(boxes));
                Assert.Contains("WPH_LOG", File.ReadAllText(file));
            }
            finally
            {
                GetSysCacheItem.DN_CalroraLogFilePath = before;
                File.Delete(file);
            }
        }
    }
}
