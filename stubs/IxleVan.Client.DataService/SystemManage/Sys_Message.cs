// Replacement for the remote data service's server, in process: the message service Sys_Message
// against table SYS_XX (one row per receiver).
using System.Collections.Generic;
using System.Data;
using System.Xml;

namespace IxleVan.Client.DataService.SystemManage
{
    /// <summary>
    /// 消息数据服务
    /// </summary>
    public class Sys_Message
    {
        #region 查询

        /// <summary>
        /// 查询消息。type "111"：按请求中不为空的 FS_RYBM、JS_RYBM、YD_BZ、FS_BZ、JS_BZ、XXBT(包含)、
        /// FS_SJBegin、FS_SJEnd，分页 PageSize、PageIndex
        /// </summary>
        public DataSet Sys_Message_GetMessageDataByXml(string xml, string type)
        {
            return DataServiceDb.Answer(delegate
            {
                XmlElement r = DataServiceDb.Request(xml);
                if (type != "111")
                {
                    return null;
                }
                List<object> values = new List<object>();
                string sql = "SELECT * FROM SYS_XX WHERE 1=1";
                string[,] filters = { { "FS_RYBM", "FS_RYBM=" }, { "JS_RYBM", "JS_RYBM=" }, { "YD_BZ", "YD_BZ=" }, { "FS_BZ", "FS_BZ=" }, { "JS_BZ", "JS_BZ=" },
                    { "XXBT", "XXBT LIKE " }, { "FS_SJBegin", "FS_SJ>=" }, { "FS_SJEnd", "FS_SJ<=" } };
                for (int i = 0; i < filters.GetLength(0); i++)
                {
                    string value = DataServiceDb.Value(r, filters[i, 0]);
                    if (value != "")
                    {
                        sql += " AND " + filters[i, 1] + "@p" + values.Count;
                        values.Add(filters[i, 0] == "XXBT" ? "%" + value + "%" : value);
                    }
                }
                int size = int.Parse(DataServiceDb.Value(r, "PageSize"));
                values.Add(size);
                values.Add((int.Parse(DataServiceDb.Value(r, "PageIndex")) - 1) * size);
                sql += " ORDER BY FS_SJ DESC, XXID DESC LIMIT @p" + (values.Count - 2) + " OFFSET @p" + (values.Count - 1);
                return DataServiceDb.Query(sql, values.ToArray());
            });
        }

        #endregion

        #region 发送

        /// <summary>
        /// 个人发给个人：每个接收人一条，成功为 true
        /// </summary>
        public bool Sys_Message_InsertMessageToUser(string FS_RYBM, string IPDZ, string XXLX, string[] JS_RYBM, string XXBT, string XXNR, string XT_YXYW)
        {
            try
            {
                foreach (string receiver in JS_RYBM)
                {
                    DataServiceDb.Execute("INSERT INTO SYS_XX (FS_RYBM, IPDZ, XXLX, JS_RYBM, XXBT, XXNR, XT_YXYW) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)", FS_RYBM, IPDZ, XXLX, receiver, XXBT, XXNR, XT_YXYW);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 个人发给单位：该机构每个操作员一条，成功为 true
        /// </summary>
        public bool Sys_Message_InsertMessageToCompany(string FS_RYBM, string IPDZ, string XXLX, string JS_JGBM, string XXBT, string XXNR, string XT_YXYW)
        {
            try
            {
                DataServiceDb.Execute("INSERT INTO SYS_XX (FS_RYBM, IPDZ, XXLX, JS_RYBM, XXBT, XXNR, XT_YXYW) SELECT @p0, @p1, @p2, RYBM, @p3, @p4, @p5 FROM SYS_CZRY WHERE JGBM=@p6", FS_RYBM, IPDZ, XXLX, XXBT, XXNR, XT_YXYW, JS_JGBM);
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion
    }
}
