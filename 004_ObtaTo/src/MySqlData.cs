/*
 * Creates MySQL connections whose settings come from the appSettings keys server, dataname, user
 * and pwd. The connection is returned unopened, so callers open and close it themselves.
 */
using MySQLDriverCS;

namespace ObtaTo
{
    /// <summary>
    ///  实例化连接语句
    /// </summary>
    public class MySqlData
    {
        /// <summary>
        ///  连接方法
        /// </summary>
        /// <returns></returns>
        public static MySQLConnection MyConn()
        {
            MySQLConnection Conn = new MySQLConnection();
            string server = System.Configuration.ConfigurationSettings.AppSettings.Get("server");
            string dataname = System.Configuration.ConfigurationSettings.AppSettings.Get("dataname");
            string user = System.Configuration.ConfigurationSettings.AppSettings.Get("user");
            string pwd = System.Configuration.ConfigurationSettings.AppSettings.Get("pwd");
            // MySQLConnectionString combines the four values, and AsString gives the text assigned
            // to the connection.
            Conn.ConnectionString = new MySQLConnectionString(server, dataname, user, pwd).AsString;
            return Conn;
        }
    }
}
