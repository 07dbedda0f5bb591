/*
 * Runs the queries behind a sidebar and account panel. These cover short lists of recent
 * web_infomation rows and advertisements, a paged web_infomation list, and per-category keyword
 * counts over the last seven days. They also include a profile completeness score and the lookup
 * of a member's subscription row. EscapeSql and QuoteIdList are shared helpers that this class and
 * the other DAL classes use to splice user values into SQL text. Every query method opens its own
 * connection, sets GB2312 first and closes in finally. Failures after Open are caught and turned
 * into null, false, zero or a partial string, while a failure in Open itself reaches the caller.
 */
using System;
using System.Data;
using MySQLDriverCS;  

namespace ObtaTo
{
    public class LeftPageDAL
    {
        //最新发布信息
        public static DataSet TjInfo()
        {
            // Six newest rows with ty=11 that are shown and not hidden, titles cut to 18
            // characters. Content is returned in full.
            DataSet ds = new DataSet();
            MySQLConnection tmpConn = MySqlData.MyConn();
            tmpConn.Open();
            try
            {
                MySQLCommand commd = new MySQLCommand("set names gb2312", tmpConn);
                commd.ExecuteNonQuery();
                String m_strSQL = String.Empty;
                m_strSQL = "select id,ty,case when char_length(title)>18 then substring(title,1,18) else title end title,content,isshow,ishidden from web_infomation where ty=11 and isshow=1 and ishidden=0 order by id DESC limit 6";
                MySQLDataAdapter msda = new MySQLDataAdapter(m_strSQL, tmpConn);
                DataTable table = new DataTable();
                msda.Fill(table);
                ds.Tables.Add(table);
            }
            catch
            {
                ds = null;
            }
            finally
            {
                tmpConn.Close();
            }
            return ds;
        }

        //最新法律法规
        public static DataSet CompanyYxclInfo()
        {
            // Four newest shown, unhidden ty=10 rows with titles cut to 20 characters and sendtime
            // as a date-only string. CompanyYxclPage pages through the same ty=10 set.
            DataSet ds = new DataSet();
            MySQLConnection tmpConn = MySqlData.MyConn();
            tmpConn.Open();
            try
            {
                MySQLCommand commd = new MySQLCommand("set names gb2312", tmpConn);
                commd.ExecuteNonQuery();
                String m_strSQL = String.Empty;
                m_strSQL = "select id,ty,case when char_length(title)>20 then substring(title,1,20) else title end title,content,cast(date(sendtime) as char) sendtime,isshow,ishidden from web_infomation where ty=10 and isshow=1 and ishidden=0 order by id desc limit 4";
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

        //按分页取信息列表
        public static DataSet CompanyYxclPage(int pagesize, int pageindex, ref int recordcount)
        {
            // Here Open also precedes the try, so a connection failure throws to the caller.
            // recordcount is set by the count before the page query runs.
            MySQLConnection conn = MySqlData.MyConn();
            conn.Open();
            DataSet ds = new DataSet();
            try
            {
                MySQLCommand commd = new MySQLCommand("set names gb2312", conn);
                commd.ExecuteNonQuery();
                String m_strSQL = String.Empty;
                m_strSQL = @"select count(1) from web_infomation where isshow=1 and ishidden=0 and ty=10";
                commd = new MySQLCommand(m_strSQL, conn);
                recordcount = Convert.ToInt32(commd.ExecuteScalar());
                // pageindex is 1-based: with pagesize 20 and pageindex 2 the query ends in 'limit
                // 20,20', the second block of twenty rows.
                if (pageindex == 1)
                    m_strSQL = "select id,case when char_length(title)>35 then substring(title,1,35) else title end title,cast(date(sendtime) as char) as sendtime,isshow,ishidden,ty from web_infomation where isshow=1 and ishidden=0 and ty=10" + " order by id desc limit " + pagesize;
                else
                    m_strSQL = "select id,case when char_length(title)>35 then substring(title,1,35) else title end title,cast(date(sendtime) as char) as sendtime,isshow,ishidden,ty from web_infomation where isshow=1 and ishidden=0 and ty=10" +
                                    " order by id desc limit " + (pageindex - 1) * pagesize + "," + pagesize;
                MySQLDataAdapter msda = new MySQLDataAdapter(m_strSQL, conn);
                DataTable table = new DataTable();
                msda.Fill(table);
                ds.Tables.Add(table);
            }
            catch
            {
                ds = null;
            }
            finally
            {
                conn.Close();
            }
            return ds;
        }

        //灰链广告
        public static DataSet AdsInfo()
        {
            // startdate and enddate are stored as Unix seconds, and FROM_UNIXTIME turns them into
            // 'yyyy-mm-dd' strings. This list takes the four lowest ids, ascending, with ty=17 and
            // isshow=1.
            DataSet ds = new DataSet();
            MySQLConnection tmpConn = MySqlData.MyConn();
            tmpConn.Open();
            try
            {
                MySQLCommand commd = new MySQLCommand("set names gb2312", tmpConn);
                commd.ExecuteNonQuery();
                String m_strSQL = String.Empty;
                m_strSQL = "select id,filename,linkurl,FROM_UNIXTIME(startdate,'%Y-%m-%d') as startdate ,FROM_UNIXTIME(enddate,'%Y-%m-%d') as enddate,isshow from web_ads where isshow=1 and ty=17 order by id limit 4";
                MySQLDataAdapter msda = new MySQLDataAdapter(m_strSQL, tmpConn);
                DataTable table = new DataTable();
                msda.Fill(table);
                ds.Tables.Add(table);
            }
            catch
            {
                ds = null;
            }
            finally
            {
                tmpConn.Close();
            }
            return ds;
        }

        /// <summary>
        /// Builds one line of four counts over the last seven days. The a-keywords search
        /// company_zbxx, b searches company_qgxx, c searches company_zbxx rows with typeid=20, and
        /// d searches company_njxx, all limited to provincelist when it is non-empty. The pieces
        /// are joined by two spaces in that fixed order, and each reads as a label, a number and a
        /// unit.
        /// </summary>
        public static string Summary(string a1, string a2, string a3, string a4, string a5,
            string b1, string b2, string b3, string b4, string b5,
            string c1, string c2, string c3, string c4, string c5,
            string d1, string d2, string d3, string d4, string d5, string provincelist)
        {
            string resultstr = string.Empty;
            MySQLConnection conn = MySqlData.MyConn();
            conn.Open();
            try
            {
                 
                MySQLCommand commd = new MySQLCommand("set names gb2312", conn);
                commd.ExecuteNonQuery();
                string strsql = string.Empty;
                //------------------------------汇总统计
                //招标汇总
                bool iscon = false;
                // iscon is reused. Here it is true only when all five a-values are null or empty,
                // and below it holds whether one keyword is present. Keywords are not trimmed, so
                // a value of spaces still adds a clause.
                iscon = String.IsNullOrEmpty(a1) && string.IsNullOrEmpty(a2) && string.IsNullOrEmpty(a3) && string.IsNullOrEmpty(a4) && string.IsNullOrEmpty(a5);
                if (iscon == false)
                {
                    // Because this block runs only when at least one keyword is non-empty, at
                    // least one 'or like' clause always follows '(0'. That is why no '(0 or 1)'
                    // guard is needed, unlike in CompanyNjxxDAL.
                    strsql = "select count(1) from company_zbxx where isshow=1 and ishidden=0 and addtime>= date_add(now(),interval -7 day) and (0";
                    iscon = !string.IsNullOrEmpty(a1);
                    if (iscon)
                        strsql += " or concat(title,content)  like  '%" + EscapeSql(a1) + "%'";

                    iscon = !string.IsNullOrEmpty(a2);
                    if (iscon)
                        strsql += " or concat(title,content)  like  '%" + EscapeSql(a2) + "%'";

                    iscon = !string.IsNullOrEmpty(a3);
                    if (iscon)
                        strsql += " or concat(title,content)  like  '%" + EscapeSql(a3) + "%'";

                    iscon = !string.IsNullOrEmpty(a4);
                    if (iscon)
                        strsql += " or concat(title,content)  like  '%" + EscapeSql(a4) + "%'";

                    iscon = !string.IsNullOrEmpty(a5);
                    if (iscon)
                        strsql += " or concat(title,content)  like  '%" + EscapeSql(a5) + "%'";


                    strsql += ")";
                    // provincelist is read without a null check. A null list throws, the outer
                    // catch swallows it, and the string built so far is returned.
                    iscon = provincelist.Length > 0;
                    if (iscon)
                        strsql += " and provinceid in(" + QuoteIdList(provincelist) + ")";

                    try
                    {
                    commd = new MySQLCommand(strsql, conn);

                    }
                    catch (Exception)
                    {
                 
                    }
               
                    // count(1) always yields one row, so ExecuteScalar returns a number to print.
                    resultstr = "招标" + commd.ExecuteScalar().ToString() + "条";
                }
                else
                {
                    // An all-empty group skips the query and reports zero, keeping the four-part
                    // shape of the result.
                    resultstr = "招标0条";
                }

                //求购汇总
                iscon = String.IsNullOrEmpty(b1) && string.IsNullOrEmpty(b2) && string.IsNullOrEmpty(b3) && string.IsNullOrEmpty(b4) && string.IsNullOrEmpty(b5);
                if (iscon == false)
                {
                    // Same pattern as the a-group, against company_qgxx, with a two-space
                    // separator before the new piece.
                    strsql = "select count(1) from company_qgxx where isshow=1 and ishidden=0 and addtime>= date_add(now(),interval -7 day) and (0";
                    iscon = !string.IsNullOrEmpty(b1);
                    if (iscon)
                        strsql += " or concat(title,content)  like  '%" + EscapeSql(b1) + "%'";

                    iscon = !string.IsNullOrEmpty(b2);
                    if (iscon)
                        strsql += " or concat(title,content)  like  '%" + EscapeSql(b2) + "%'";

                    iscon = !string.IsNullOrEmpty(b3);
                    if (iscon)
                        strsql += " or concat(title,content)  like  '%" + EscapeSql(b3) + "%'";

                    iscon = !string.IsNullOrEmpty(b4);
                    if (iscon)
                        strsql += " or concat(title,content)  like  '%" + EscapeSql(b4) + "%'";

                    iscon = !string.IsNullOrEmpty(b5);
                    if (iscon)
                        strsql += " or concat(title,content)  like  '%" + EscapeSql(b5) + "%'";
                    strsql += ")";
                    iscon = provincelist.Length > 0;
                    if (iscon)
                        strsql += " and provinceid in(" + QuoteIdList(provincelist) + ")";

                    try
                    {
                    commd = new MySQLCommand(strsql, conn);

                    }
                    catch (Exception)
                    {
                 
                    }
               
                    resultstr = resultstr + "  " + "求购信息" + commd.ExecuteScalar().ToString() + "条";

                }
                else
                {
                    resultstr += "  求购信息0条";
                }

                //中标汇总
                iscon = String.IsNullOrEmpty(c1) && string.IsNullOrEmpty(c2) && string.IsNullOrEmpty(c3) && string.IsNullOrEmpty(c4) && string.IsNullOrEmpty(c5);
                if (iscon == false)
                {
                    // The a-group count also takes in these typeid=20 rows, since it filters
                    // company_zbxx without any typeid.
                    strsql = "select count(1) from company_zbxx where isshow=1 and typeid=20 and ishidden=0 and addtime>= date_add(now(),interval -7 day) and (0";
                    iscon = !string.IsNullOrEmpty(c1);
                    if (iscon)
                        strsql += " or concat(title,content)  like  '%" + EscapeSql(c1) + "%'";

                    iscon = !string.IsNullOrEmpty(c2);
                    if (iscon)
                        strsql += " or concat(title,content)  like  '%" + EscapeSql(c2) + "%'";

                    iscon = !string.IsNullOrEmpty(c3);
                    if (iscon)
                        strsql += " or concat(title,content)  like  '%" + EscapeSql(c3) + "%'";

                    iscon = !string.IsNullOrEmpty(c4);
                    if (iscon)
                        strsql += " or concat(title,content)  like  '%" + EscapeSql(c4) + "%'";

                    iscon = !string.IsNullOrEmpty(c5);
                    if (iscon)
                        strsql += " or concat(title,content)  like  '%" + EscapeSql(c5) + "%'";
                    strsql += ")";
                    iscon = provincelist.Length > 0;
                    if (iscon)
                        strsql += " and provinceid in(" + QuoteIdList(provincelist) + ")";
                    try
                    {
                    commd = new MySQLCommand(strsql, conn);

                    }
                    catch (Exception)
                    {
                 
                    }
               
                    resultstr = resultstr + "  " + "中标信息" + commd.ExecuteScalar().ToString() + "条";

                }
                else
                {
                    resultstr += "  中标信息0条";
                }

                //拟建汇总
                iscon = String.IsNullOrEmpty(d1) && string.IsNullOrEmpty(d2) && string.IsNullOrEmpty(d3) && string.IsNullOrEmpty(d4) && string.IsNullOrEmpty(d5);
                if (iscon == false)
                {
                    // Same pattern against company_njxx, matching the filters CompanyNjxxPage
                    // applies to a member's subscription.
                    strsql = "select count(1) from company_njxx where isshow=1 and ishidden=0 and addtime>= date_add(now(),interval -7 day) and (0";
                    iscon = !string.IsNullOrEmpty(d1);
                    if (iscon)
                        strsql += " or  concat(title,content)  like  '%" + EscapeSql(d1) + "%'";

                    iscon = !string.IsNullOrEmpty(d2);
                    if (iscon)
                        strsql += " or concat(title,content)  like  '%" + EscapeSql(d2) + "%'";

                    iscon = !string.IsNullOrEmpty(d3);
                    if (iscon)
                        strsql += " or concat(title,content)  like  '%" + EscapeSql(d3) + "%'";

                    iscon = !string.IsNullOrEmpty(d4);
                    if (iscon)
                        strsql += " or concat(title,content)  like  '%" + EscapeSql(d4) + "%'";

                    iscon = !string.IsNullOrEmpty(d5);
                    if (iscon)
                        strsql += " or concat(title,content)  like  '%" + EscapeSql(d5) + "%'";
                    strsql += ")";
                    iscon = provincelist.Length > 0;
                    if (iscon)
                        strsql += " and provinceid in(" + QuoteIdList(provincelist) + ")";

                    try
                    {
                    commd = new MySQLCommand(strsql, conn);

                    }
                    catch (Exception)
                    {
                 
                    }
               
                    resultstr = resultstr + "  " + "拟建信息" + commd.ExecuteScalar().ToString() + "条";

                }
                else
                {
                    resultstr += "  拟建信息0条";
                }

            }
            catch (Exception)
            {
            }
            finally
            {
                conn.Close();
            }
            // On any failure the partly built string is returned, possibly empty, with no other
            // sign of the error.
            return resultstr;
        
        }

        //根据用户名查询出用户信息的完善程度
        public static int UserInfoSummary(string username)
        {
            // Scores how complete a member's profile is, from 0 to 100. name 8, linkname 8, phone
            // 10, tel 12, fax 12, qq 10, address 10, email 10, content 12 and provinceid 8 add up
            // to 100. For example, only name, phone and email filled gives 8+10+10 = 28.
            DataSet ds = new DataSet();
            int tmpresultint = 0;
            MySQLConnection tmpConn = MySqlData.MyConn();
            tmpConn.Open();
            try
            {
                MySQLCommand commd = new MySQLCommand("set names gb2312", tmpConn);
                commd.ExecuteNonQuery();
                String m_strSQL = String.Empty;
                // Only the first returned row is scored if the username matches more than one
                // member.
                m_strSQL = "select * from web_members where Username='" + EscapeSql(username) + "'";
                MySQLDataAdapter msda = new MySQLDataAdapter(m_strSQL, tmpConn);
                DataTable user = new DataTable();
                msda.Fill(user);
                ds.Tables.Add(user);
            }
            catch
            {
                ds = null;
            }
            finally
            {
                tmpConn.Close();
            }

            try
            {
                // If no member matched, Rows[0] throws and the catch leaves 0. If the query
                // failed, ds is null and the same catch applies. A missing column stops the
                // scoring part-way, and the points added so far are returned.
                if (ds.Tables[0].Rows[0]["name"].ToString().Trim().Length > 0)
                    tmpresultint += 8;
                if (ds.Tables[0].Rows[0]["linkname"].ToString().Trim().Length > 0)
                    tmpresultint += 8;

                if (ds.Tables[0].Rows[0]["phone"].ToString().Trim().Length > 0)
                    tmpresultint += 10;

                if (ds.Tables[0].Rows[0]["tel"].ToString().Trim().Length > 0)
                    tmpresultint += 12;

                if (ds.Tables[0].Rows[0]["fax"].ToString().Trim().Length > 0)
                    tmpresultint += 12;

                if (ds.Tables[0].Rows[0]["qq"].ToString().Trim().Length > 0)
                    tmpresultint += 10;

                if (ds.Tables[0].Rows[0]["address"].ToString().Trim().Length > 0)
                    tmpresultint += 10;

                if (ds.Tables[0].Rows[0]["email"].ToString().Trim().Length > 0)
                    tmpresultint += 10;

                if (ds.Tables[0].Rows[0]["content"].ToString().Trim().Length > 0)
                    tmpresultint += 12;

                if (ds.Tables[0].Rows[0]["provinceid"].ToString().Trim().Length > 0)
                    tmpresultint += 8;
            }
            catch
            { }

            return tmpresultint;
        }
        //根据用户名取用户定制信息
        public static bool GetDzByUserCode(string username, ref DataSet ds)
        {
            // Adds the company_dz rows for the named member's uid to the caller's DataSet, which
            // must be non-null. On failure the caller's variable is set to null. If the username
            // matches several members, MySQL rejects the scalar subquery and the result is false.
            MySQLConnection tmpConn = MySqlData.MyConn();
            tmpConn.Open();
            try
            {
                MySQLCommand commd = new MySQLCommand("set names gb2312", tmpConn);
                commd.ExecuteNonQuery();
                String m_strSQL = String.Empty;
                m_strSQL = "select * from company_dz where uid=(select uid from web_members where username='" + EscapeSql(username) + "')";
                MySQLDataAdapter msda = new MySQLDataAdapter(m_strSQL, tmpConn);
                DataTable user = new DataTable();
                msda.Fill(user);
                ds.Tables.Add(user);
            }
            catch
            {
                ds = null;
            }
            finally
            {
                tmpConn.Close();
            }

            // True means at least one row is present, which lets callers read Rows[0] without a
            // further check.
            if (ds != null && ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        //转义拼入SQL语句的字符串值
        internal static string EscapeSql(string value)
        {
            // Doubles backslashes and single quotes so a value fits inside a single-quoted MySQL
            // literal: O'Neil becomes O''Neil and a\b becomes a\\b. Percent and underscore are
            // left alone, so in the LIKE clauses they still act as wildcards. Null comes back as
            // null, which string concatenation inserts as nothing.
            if (value == null)
                return null;
            return value.Replace("\\", "\\\\").Replace("'", "''");
        }

        //将逗号分隔的编号列表转为带引号的SQL值列表
        internal static string QuoteIdList(string list)
        {
            // Turns a comma list into quoted SQL values: "1, '2',3" becomes "'1','2','3'" and
            // "1,,2" becomes "'1','','2'". Callers check Length first, and a null list would throw
            // here.
            string[] items = list.Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                string item = items[i].Trim();
                // The length test keeps a lone "'" from being stripped. Only one pair of outer
                // quotes is removed before the value is escaped and requoted.
                if (item.Length >= 2 && item.StartsWith("'") && item.EndsWith("'"))
                    item = item.Substring(1, item.Length - 2);
                items[i] = "'" + EscapeSql(item) + "'";
            }
            return String.Join(",", items);
        }
    }
}
