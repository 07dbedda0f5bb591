// Replacement for the MySQLDriverCS driver over MySqlConnector: its connection.
using MySqlConnector;

namespace MySQLDriverCS
{
    /// <summary>
    /// 数据库连接
    /// </summary>
    public class MySQLConnection
    {
        internal readonly MySqlConnection Connection = new MySqlConnection();

        /// <summary>
        /// 连接字符串
        /// </summary>
        public string ConnectionString
        {
            get { return Connection.ConnectionString; }
            set { Connection.ConnectionString = value; }
        }

        /// <summary>
        /// 打开连接
        /// </summary>
        public void Open()
        {
            Connection.Open();
        }

        /// <summary>
        /// 关闭连接（未打开的连接也可关闭）
        /// </summary>
        public void Close()
        {
            Connection.Close();
        }
    }
}
