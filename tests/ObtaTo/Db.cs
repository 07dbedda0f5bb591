using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySqlConnector;
using ObtaTo;

namespace Tests.ObtaTo
{
    /// <summary>
    /// Test rows, written with parameterised SQL on the connection ObtaTo makes from the settings.
    /// </summary>
    internal static class Db
    {
        /// <summary>Runs SQL with the values as @p0, @p1 …; a query's rows.</summary>
        public static DataTable Sql(string sql, params object[] values)
        {
            using (MySqlConnection conn = new MySqlConnection(MySqlData.MyConn().ConnectionString))
            {
                MySqlCommand cmd = new MySqlCommand(sql, conn);
                for (int i = 0; i < values.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                }
                DataTable table = new DataTable();
                new MySqlDataAdapter(cmd).Fill(table);
                return table;
            }
        }

        /// <summary>The first value of the first row, or null without rows.</summary>
        public static object Scalar(string sql, params object[] values)
        {
            DataTable table = Sql(sql, values);
            return table.Rows.Count > 0 ? table.Rows[0][0] : null;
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
            Scalar("insert into web_members(Username,Password) values(@p0,@p1)", name, pwd);
            return Convert.ToInt32(Scalar("select uid from web_members where Username=@p0", name));
        }

        /// <summary>Adds a row to a company_* table and answers its id.</summary>
        public static int Post(string table, string title, int typeid = 5, int daysAgo = 0, int ishidden = 0, int province = 11, int uid = 0, int isshow = 1)
        {
            Scalar("insert into " + table + "(uid,provinceid,typeid,title,content,addtime,isshow,ishidden) values(@p0,@p1,@p2,@p3,'内容',date_add(now(),interval -@p4 day),@p5,@p6)",
                   uid, province, typeid, title, daysAgo, isshow, ishidden);
            return Convert.ToInt32(Scalar("select max(id) from " + table + " where title=@p0", title));
        }

        /// <summary>
        /// Subscribes the user: word j becomes keyword j of each of the four groups (tenders, purchase requests,
        /// winning bids, proposed projects), with the group's number 0 to 3 appended.
        /// </summary>
        public static void Subscribe(int uid, string provinces, params string[] words)
        {
            string columns = "", marks = "";
            List<object> values = new List<object> { uid, provinces };
            for (int g = 0; g < 4; g++)
            {
                for (int j = 0; j < words.Length; j++)
                {
                    int n = g * 5 + j + 1;
                    columns += ",keywords" + (n == 1 ? "" : n.ToString());
                    marks += ",@p" + values.Count;
                    values.Add(words[j] + g);
                }
            }
            Scalar("insert into company_dz(uid,provinceid" + columns + ") values(@p0,@p1" + marks + ")", values.ToArray());
        }

        public static string[] Titles(DataTable table)
        {
            return table.Rows.Cast<DataRow>().Select(r => (string)r["title"]).ToArray();
        }
    }
}
