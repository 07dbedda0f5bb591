// Part of the replacement for the remote data service's server, in process: the connection to
// MariaDB (appSettings server, dataname, user, pwd), parameterised SQL, the XML request and the
// "F" failure answer shared by the Sys_* classes.
using System;
using System.Configuration;
using System.Data;
using System.Xml;
using MySqlConnector;

namespace IxleVan.Client.DataService.SystemManage
{
    /// <summary>
    /// 数据服务公共方法：数据库连接、参数化SQL、XML请求和失败标记"F"
    /// </summary>
    internal static class DataServiceDb
    {
        #region 数据库

        /// <summary>
        /// 连接串，取自配置文件的 server、dataname、user、pwd
        /// </summary>
        private static string ConnectionString
        {
            get
            {
                MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder();
                builder.Server = ConfigurationManager.AppSettings["server"];
                builder.Database = ConfigurationManager.AppSettings["dataname"];
                builder.UserID = ConfigurationManager.AppSettings["user"];
                builder.Password = ConfigurationManager.AppSettings["pwd"];
                builder.CharacterSet = "utf8mb4";
                return builder.ConnectionString;
            }
        }

        /// <summary>
        /// 生成命令，参数依次为 @p0、@p1 …
        /// </summary>
        private static MySqlCommand Command(MySqlConnection conn, string sql, object[] values)
        {
            MySqlCommand cmd = new MySqlCommand(sql, conn);
            for (int i = 0; i < values.Length; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            }
            return cmd;
        }

        /// <summary>
        /// 查询，结果放在 Tables[0]
        /// </summary>
        public static DataSet Query(string sql, params object[] values)
        {
            DataSet ds = new DataSet();
            using (MySqlConnection conn = new MySqlConnection(ConnectionString))
            {
                new MySqlDataAdapter(Command(conn, sql, values)).Fill(ds);
            }
            return ds;
        }

        /// <summary>
        /// 取第一行第一列，没有时为""
        /// </summary>
        public static string Scalar(string sql, params object[] values)
        {
            using (MySqlConnection conn = new MySqlConnection(ConnectionString))
            {
                conn.Open();
                object value = Command(conn, sql, values).ExecuteScalar();
                return value == null ? "" : value.ToString();
            }
        }

        /// <summary>
        /// 执行增删改，返回影响行数
        /// </summary>
        public static int Execute(string sql, params object[] values)
        {
            using (MySqlConnection conn = new MySqlConnection(ConnectionString))
            {
                conn.Open();
                return Command(conn, sql, values).ExecuteNonQuery();
            }
        }

        #endregion

        #region 请求与应答

        /// <summary>
        /// 请求 &lt;IxleVan&gt;&lt;XmlDataTable&gt;…&lt;/XmlDataTable&gt;&lt;/IxleVan&gt; 的数据节点
        /// </summary>
        public static XmlElement Request(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return (XmlElement)doc.SelectSingleNode("/IxleVan/XmlDataTable");
        }

        /// <summary>
        /// 请求中某字段的值，没有时为""
        /// </summary>
        public static string Value(XmlElement request, string name)
        {
            XmlElement field = request[name];
            return field == null ? "" : field.InnerText.Trim();
        }

        /// <summary>
        /// 失败应答：Tables[0].Rows[0][0] 为 "F"
        /// </summary>
        public static DataSet Fail()
        {
            DataSet ds = new DataSet();
            ds.Tables.Add().Columns.Add("RESULT");
            ds.Tables[0].Rows.Add("F");
            return ds;
        }

        /// <summary>
        /// 执行服务端工作；出错或工作给出 null 时为失败应答
        /// </summary>
        public static DataSet Answer(Func<DataSet> work)
        {
            try
            {
                DataSet ds = work();
                return ds != null && ds.Tables.Count > 0 ? ds : Fail();
            }
            catch
            {
                return Fail();
            }
        }

        #endregion
    }
}
