// Replacement for the MySQLDriverCS driver over MySqlConnector: its data adapter.
using System.Data;
using MySqlConnector;

namespace MySQLDriverCS
{
    /// <summary>
    /// 数据适配器
    /// </summary>
    public class MySQLDataAdapter
    {
        private readonly MySqlDataAdapter adapter;

        public MySQLDataAdapter(string selectCommandText, MySQLConnection connection)
        {
            adapter = new MySqlDataAdapter(selectCommandText, connection.Connection);
        }

        /// <summary>
        /// 填充数据表
        /// </summary>
        public int Fill(DataTable dataTable)
        {
            return adapter.Fill(dataTable);
        }
    }
}
