/*
 * Runs a MySQL stored procedure with positional arguments on a fresh connection and returns the
 * first column of its first row, converted to int and boxed as object.
 */
using System;
using MySqlConnector;
using ObtaTo;

namespace FENREREN_Common
{
    /// <summary>
    ///  存储过程调用
    /// </summary>
    public class SqlDataProvider
    {
        #region 执行存储过程，返回第一行第一列
        public static object GetScalarByProc(string procName, params object[] args)
        {
            string[] names = new string[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                names[i] = "@p" + i;
            }
            using (MySqlConnection conn = new MySqlConnection(MySqlData.MyConn().ConnectionString))
            {
                conn.Open();
                // Two arguments give CALL procName(@p0,@p1). The values are bound as parameters,
                // while procName goes into the command text as given.
                MySqlCommand command = new MySqlCommand("CALL " + procName + "(" + string.Join(",", names) + ")", conn);
                for (int i = 0; i < args.Length; i++)
                {
                    command.Parameters.AddWithValue(names[i], args[i]);
                }
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }
        #endregion
    }
}
