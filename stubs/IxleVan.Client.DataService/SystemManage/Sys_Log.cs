// Replacement for the remote data service's server, in process: the log service Sys_Log, which
// writes operation and exception logs into table WPH_LOG.
using System.Xml;

namespace IxleVan.Client.DataService.SystemManage
{
    /// <summary>
    /// 系统日志数据服务
    /// </summary>
    public class Sys_Log
    {
        #region 写日志

        /// <summary>
        /// 写一条日志，成功为 true
        /// </summary>
        public bool Sys_Log_InsertLogData(string RYBM, string JGBM, string IPDZ, string RZLX, string CKMC, string RZNR)
        {
            try
            {
                return DataServiceDb.Execute("INSERT INTO WPH_LOG (RYBM, JGBM, IPDZ, RZLX, CKMC, RZNR) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)", RYBM, JGBM, IPDZ, RZLX, CKMC, RZNR) == 1;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 按 XML 写一条日志（RZFL、RYBM、JGBM、IPDZ、RZLX、CKMC、RZNR、SZBM、GJZ）。operation "Insert"；成功为 true
        /// </summary>
        public bool Sys_Log_InsertLogDataByXml(string xml, string operation)
        {
            try
            {
                XmlElement r = DataServiceDb.Request(xml);
                return operation == "Insert" && DataServiceDb.Execute("INSERT INTO WPH_LOG (RZFL, RYBM, JGBM, IPDZ, RZLX, CKMC, RZNR, SZBM, GJZ) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                    DataServiceDb.Value(r, "RZFL"), DataServiceDb.Value(r, "RYBM"), DataServiceDb.Value(r, "JGBM"), DataServiceDb.Value(r, "IPDZ"), DataServiceDb.Value(r, "RZLX"),
                    DataServiceDb.Value(r, "CKMC"), DataServiceDb.Value(r, "RZNR"), DataServiceDb.Value(r, "SZBM"), DataServiceDb.Value(r, "GJZ")) == 1;
            }
            catch
            {
                return false;
            }
        }

        #endregion
    }
}
