// Replacement for the MySQLDriverCS driver over MySqlConnector: its connection string, in the keys MySqlConnector reads.
namespace MySQLDriverCS
{
    /// <summary>
    /// 连接字符串
    /// </summary>
    public class MySQLConnectionString
    {
        /// <summary>
        /// 连接字符串
        /// </summary>
        public string AsString;

        public MySQLConnectionString(string server, string database, string login, string pass)
        {
            // UseAffectedRows: an update that changes nothing counts 0 rows, as with the old driver
            AsString = "Data Source=" + server + ";Database=" + database + ";User ID=" + login + ";Password=" + pass + ";UseAffectedRows=true";
        }
    }
}
