/*
 * Reads and changes a member's own posts. Four list methods run one projection against
 * company_zbxx, company_qgxx, company_jyxx and company_njxx for a given uid. That projection has a
 * constant type column of 0, titles cut to 50 characters, content cast to text, and a
 * review-status label derived from isshow. DelInfo executes a statement supplied by the caller,
 * and UpdateInfo rewrites title and content of one row in a named table. Each call opens and
 * closes its own connection, and a failure after Open gives null, false or -1.
 */
using System;
using System.Data;
using MySQLDriverCS;

namespace ObtaTo
{
    public class MyxxDAL
    {
        //我的中标信息
        public static DataSet MYZbxxInfo(string uid)
        {
            // Filters only on ishidden=0, so the owner also sees posts not yet approved, labelled
            // by the isshowname column. With no order by or limit, every matching row comes back
            // in whatever order MySQL returns.
            DataSet ds = new DataSet();
            MySQLConnection tmpConn = MySqlData.MyConn();
            tmpConn.Open();
            try
            {
                MySQLCommand commd = new MySQLCommand("set names gb2312", tmpConn);
                commd.ExecuteNonQuery();
                String m_strSQL = String.Empty;
                m_strSQL = "select 0 type,id,case when char_length(title)>50 then substring(title,1,50) else title end title,cast(date(addtime) as char) addtime,isshow,case when isshow=1 then '已审核' else '未审核' end isshowname ,ishidden,cast(content as char) content from company_zbxx where ishidden=0 and uid='" + LeftPageDAL.EscapeSql(uid) + "'";
               
                MySQLDataAdapter msda = new MySQLDataAdapter(m_strSQL, tmpConn);
                DataTable table = new DataTable();
                msda.Fill(table);
                ds.Tables.Add(table);
            }
            catch (Exception)
            {
                ds = null;
            }
            finally
            {
                tmpConn.Close();
            }
            return ds;
        }

        //我的求购信息
        public static DataSet MYQgxxInfo(string uid)
        {
            DataSet ds = new DataSet();
            MySQLConnection tmpConn = MySqlData.MyConn();
            tmpConn.Open();
            try
            {
                MySQLCommand commd = new MySQLCommand("set names gb2312", tmpConn);
                commd.ExecuteNonQuery();
                String m_strSQL = String.Empty;
                m_strSQL = "select 0 type,id,case when char_length(title)>50 then substring(title,1,50) else title end title,cast(date(addtime) as char) addtime,isshow,case when isshow=1 then '已审核' else '未审核' end isshowname ,ishidden,cast(content as char) content from company_qgxx where ishidden=0 and uid='" + LeftPageDAL.EscapeSql(uid) + "'";  
                MySQLDataAdapter msda = new MySQLDataAdapter(m_strSQL, tmpConn);
                DataTable table = new DataTable();
                msda.Fill(table);
                ds.Tables.Add(table);
            }
            catch (Exception)
            {
                ds = null;
            }
            finally
            {
                tmpConn.Close();
            }
            return ds;
        }
        //我的交易信息
        public static DataSet MYJyxxInfo(string uid)
        {
            DataSet ds = new DataSet();
            MySQLConnection tmpConn = MySqlData.MyConn();
            tmpConn.Open();
            try
            {
                MySQLCommand commd = new MySQLCommand("set names gb2312", tmpConn);
                commd.ExecuteNonQuery();
                String m_strSQL = String.Empty;
                m_strSQL = "select 0 type,id,case when char_length(title)>50 then substring(title,1,50) else title end title,cast(date(addtime) as char) addtime,isshow,case when isshow=1 then '已审核' else '未审核' end isshowname ,ishidden,cast(content as char) content from company_jyxx where ishidden=0 and uid='" + LeftPageDAL.EscapeSql(uid) + "'";
                MySQLDataAdapter msda = new MySQLDataAdapter(m_strSQL, tmpConn);
                DataTable table = new DataTable();
                msda.Fill(table);
                ds.Tables.Add(table);
            }
            catch (Exception)
            {
                ds = null;
            }
            finally
            {
                tmpConn.Close();
            }
            return ds;
        }
        //我的拟建信息
        public static DataSet MYNjxxInfo(string uid)
        {
            DataSet ds = new DataSet();
            MySQLConnection tmpConn = MySqlData.MyConn();
            tmpConn.Open();
            try
            {
                MySQLCommand commd = new MySQLCommand("set names gb2312", tmpConn);
                commd.ExecuteNonQuery();
                String m_strSQL = String.Empty;
                // Same projection as the other three plus endday, so this table has one more
                // column than theirs.
                m_strSQL = "select 0 type,id,case when char_length(title)>50 then substring(title,1,50) else title end title,cast(date(addtime) as char) addtime,isshow,case when isshow=1 then '已审核' else '未审核' end isshowname ,ishidden,endday,cast(content as char) content from company_njxx where ishidden=0 and uid='" + LeftPageDAL.EscapeSql(uid) + "'";
                MySQLDataAdapter msda = new MySQLDataAdapter(m_strSQL, tmpConn);
                DataTable table = new DataTable();
                msda.Fill(table);
                ds.Tables.Add(table);
            }
            catch (Exception)
            {
                ds = null;
            }
            finally
            {
                tmpConn.Close();
            }
            return ds;
        }


        //删除信息
        public static bool DelInfo(string sqlstr)
        {
            // True means the statement ran without an exception, whether or not any row was
            // affected. The text is executed exactly as given.
            bool resultbool = false;
            MySQLConnection tmpConn = MySqlData.MyConn();
            tmpConn.Open();
            try
            {
                MySQLCommand commd = new MySQLCommand("set names gb2312", tmpConn);
                commd.ExecuteNonQuery();
                commd = new MySQLCommand(sqlstr, tmpConn);
                commd.ExecuteNonQuery();
                resultbool = true;
            }
            catch (Exception)
            {
                resultbool = false;
            }
            finally
            {
                tmpConn.Close();
            }
            return resultbool;
        }

        //修改信息
        public static int UpdateInfo(int id, string title, string content, string tablename)
        {
            // Returns the affected-row count from ExecuteNonQuery, or -1 on any failure. Open sits
            // inside the try here, so a connection failure also yields -1 instead of throwing.
            int resultint = -1;
            MySQLConnection tmpConn = MySqlData.MyConn();
            try
            {
                tmpConn.Open();
                MySQLCommand commd = new MySQLCommand("set names gb2312", tmpConn);
                commd.ExecuteNonQuery();
                string m_strSQL = string.Empty;
                // The table name is wrapped in backticks with any embedded backtick doubled. Title
                // and content are escaped, and id is an int concatenated directly. A null title or
                // content becomes an empty string in the statement.
                m_strSQL = "update `" + tablename.Replace("`", "``") + "` set title='" + LeftPageDAL.EscapeSql(title) + "',content='" + LeftPageDAL.EscapeSql(content) + "' where id=" + id;
                commd = new MySQLCommand(m_strSQL, tmpConn);
                resultint = commd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                resultint = -1;
            }
            finally
            {
                tmpConn.Close();
            }
            return resultint;
        }

    }
}
