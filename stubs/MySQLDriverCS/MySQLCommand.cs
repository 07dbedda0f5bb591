// Replacement for the MySQLDriverCS driver over MySqlConnector: its command.
using System;
using MySqlConnector;

namespace MySQLDriverCS
{
    /// <summary>
    /// SQL命令
    /// </summary>
    public class MySQLCommand
    {
        private readonly MySqlCommand command;

        public MySQLCommand(string cmdText, MySQLConnection connection)
        {
            // MySqlConnector always speaks utf8mb4, so "set names <code page>" sets utf8mb4
            if (cmdText.Trim().StartsWith("set names ", StringComparison.OrdinalIgnoreCase))
            {
                cmdText = "set names utf8mb4";
            }
            command = new MySqlCommand(cmdText, connection.Connection);
        }

        /// <summary>
        /// 执行命令，返回影响的行数
        /// </summary>
        public int ExecuteNonQuery()
        {
            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// 执行查询，返回第一行第一列
        /// </summary>
        public object ExecuteScalar()
        {
            return command.ExecuteScalar();
        }
    }
}
