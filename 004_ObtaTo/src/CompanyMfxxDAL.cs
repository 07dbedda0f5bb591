/*
 * Reads entries from company_zbxx whose addtime falls between 30 and 7 days before now, either as
 * a four-row teaser or as numbered pages with a total count. Both methods open a fresh connection,
 * switch the session to gb2312, run their SQL and close the connection in finally. Any exception
 * inside the try turns the result into null, while a failure in Open happens before the try and
 * reaches the caller.
 */
using System;
using System.Data;
using MySQLDriverCS;


namespace ObtaTo
{
    /// <summary>
    /// CompanyMfxxDAL 的摘要说明
    /// </summary>
    public class CompanyMfxxDAL
    {  
       
        public CompanyMfxxDAL()
        {
        }
        

        #region 取免费信息（4条记录）
        /// <summary>
        /// Returns one table with at most four rows, newest id first, with titles cut to 20
        /// characters and addtime formatted as a date string. An empty window gives an empty table,
        /// not null.
        /// </summary>
        public static DataSet CompanyMfxxInfo()
        {
            DataSet DS = new DataSet();
            MySQLConnection MyConn = MySqlData.MyConn();
            MyConn.Open();
            try
            {
                //设置字符集
                MySQLCommand MyCommand = new MySQLCommand("set names gb2312", MyConn);
                MyCommand.ExecuteNonQuery();
                string sql = string.Empty;

                //读取记录的SQL语句
                sql = "select id,case when char_length(title)>20 then substring(title,1,20) else title end title,cast(date(addtime) as char) addtime,isshow,ishidden from company_zbxx where isshow=1 and ishidden=0 and addtime>= date_add(now(),interval -30 day) and addtime<= date_add(now(),interval -7 day) order by id desc limit 4";
                MySQLDataAdapter MyAdapter = new MySQLDataAdapter(sql, MyConn);

                DataTable DT = new DataTable();
                MyAdapter.Fill(DT);
                DS.Tables.Add(DT);
            }
            catch (Exception)
            {
                DS = null;
            }
            finally
            {
                MyConn.Close();
            }
            return DS;
        }
        #endregion

        #region 取免费信息分页记录
        /// <summary>
        /// recordcount is written by the count query before the page query runs, so it keeps the
        /// total even when the page query then fails and null is returned. Both queries must keep
        /// the same where clause, or the count will not match the paged rows.
        /// </summary>
        public static DataSet CompanyMfxxPage(int pagesize, int pageindex, ref int recordcount)
        {
            DataSet DS = new DataSet();
            MySQLConnection MyConn = MySqlData.MyConn();
            MyConn.Open();
            try
            {
                //设置字符集
                MySQLCommand MyCommand = new MySQLCommand("set names gb2312", MyConn);
                MyCommand.ExecuteNonQuery();
                string sql = string.Empty;
                //取分页记录数
                sql = "select count(1) from company_zbxx where isshow=1 and ishidden=0 and addtime>= date_add(now(),interval -30 day) and addtime<= date_add(now(),interval -7 day)";
                MyCommand = new MySQLCommand(sql, MyConn);
                recordcount = Convert.ToInt32(MyCommand.ExecuteScalar());
                //读取记录的SQL语句
                if (pageindex == 1)
                {
                    // Titles are cut to 35 characters, and typeid 5, 6, 7 and 20 map to bracketed
                    // labels in TypeName; any other typeid leaves TypeName NULL because the CASE
                    // has no ELSE.
                    sql = "select id,case when char_length(title)>35 then substring(title,1,35) else title end title,cast(date(addtime) as char) addtime,isshow,ishidden,typeid,case when typeid=5 then '[工程类]' when typeid=6 then '[产品类]' when typeid=7 then '[服务类]' when typeid=20 then '[中标类]' end TypeName from company_zbxx where isshow=1 and ishidden=0 and addtime>= date_add(now(),interval -30 day) and addtime<= date_add(now(),interval -7 day) order by id desc limit " + pagesize;
                }
                else
                {
                    // LIMIT offset,count: pagesize 10 and pageindex 3 give "limit 20,10", which is
                    // rows 21 to 30. A pageindex below 1 gives a negative offset, which MySQL
                    // rejects, so the catch returns null.
                    sql = "select id,case when char_length(title)>35 then substring(title,1,35) else title end title,cast(date(addtime) as char) as addtime,isshow,ishidden,typeid,case when typeid=5 then '[工程类]' when typeid=6 then '[产品类]' when typeid=7 then '[服务类]' when typeid=20 then '[中标类]' end TypeName from company_zbxx where isshow=1 and ishidden=0 and addtime>= date_add(now(),interval -30 day) and addtime<= date_add(now(),interval -7 day) order by id desc limit " + ((pageindex - 1) * pagesize) + "," + pagesize;
                }
                MySQLDataAdapter MyAdapter = new MySQLDataAdapter(sql, MyConn);
                DataTable DT = new DataTable();
                MyAdapter.Fill(DT);
                DS.Tables.Add(DT);
            }
            catch
            {
                DS = null;
            }
            finally
            {
                MyConn.Close();
            }
            return DS;
        }
        #endregion
    }
}
