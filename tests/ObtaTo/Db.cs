using System;
using System.Data;
using System.Linq;
using MySQLDriverCS;
using ObtaTo;

namespace Tests.ObtaTo
{
    /// <summary>
    /// Test rows, written with plain SQL on the connection ObtaTo makes from the settings.
    /// </summary>
    internal static class Db
    {
        public static object Scalar(string sql)
        {
            MySQLConnection conn = MySqlData.MyConn();
            conn.Open();
            try
            {
                return new MySQLCommand(sql, conn).ExecuteScalar();
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>A word no other row holds.</summary>
        public static string Word()
        {
            return "w" + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        /// <summary>An id no other row is likely to hold.</summary>
        public static int Id()
        {
            return new Random(Guid.NewGuid().GetHashCode()).Next(1000000, 2000000000);
        }

        /// <summary>Adds a user and answers its uid.</summary>
        public static int User(string name, string pwd = "")
        {
            Scalar("insert into web_members(Username,Password) values('" + name + "','" + pwd + "')");
            return Convert.ToInt32(Scalar("select uid from web_members where Username='" + name + "'"));
        }

        /// <summary>Adds a row to a company_* table and answers its id.</summary>
        public static int Post(string table, string title, int typeid = 5, int daysAgo = 0, int ishidden = 0, int province = 11, int uid = 0, int isshow = 1)
        {
            Scalar("insert into " + table + "(uid,provinceid,typeid,title,content,addtime,isshow,ishidden) values(" + uid + "," + province + "," + typeid +
                   ",'" + title + "','内容',date_add(now(),interval -" + daysAgo + " day)," + isshow + "," + ishidden + ")");
            return Convert.ToInt32(Scalar("select max(id) from " + table + " where title='" + title + "'"));
        }

        /// <summary>
        /// Subscribes the user: word j becomes keyword j of each of the four groups (tenders, purchase requests,
        /// winning bids, proposed projects), with the group's number 0 to 3 appended.
        /// </summary>
        public static void Subscribe(int uid, string provinces, params string[] words)
        {
            string columns = "", values = "";
            for (int g = 0; g < 4; g++)
            {
                for (int j = 0; j < words.Length; j++)
                {
                    int n = g * 5 + j + 1;
                    columns += ",keywords" + (n == 1 ? "" : n.ToString());
                    values += ",'" + words[j] + g + "'";
                }
            }
            Scalar("insert into company_dz(uid,provinceid" + columns + ") values(" + uid + ",'" + provinces + "'" + values + ")");
        }

        public static string[] Titles(DataTable table)
        {
            return table.Rows.Cast<DataRow>().Select(r => (string)r["title"]).ToArray();
        }
    }
}
