/*
 * Reads rows of the company_zbxx table from MySQL and returns them as a DataSet holding one table,
 * or null when a step after Open throws. Each public method takes a new connection from
 * MySqlData.MyConn, opens it, sets the gb2312 character set, builds SQL text, fills a DataTable
 * and closes the connection in finally. The paging methods count matching rows into recordcount
 * before selecting the page. Their filter comes from a user row that LeftPageDAL.GetDzByUserCode
 * fills, and they fall back to an unfiltered seven-day list when that lookup fails or the filtered
 * count is zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using MySQLDriverCS;

namespace ObtaTo
{
    /// <summary>
    ///  企业资讯数据
    /// </summary>
    public class CompanyZbxxDAL
    {
        /// <summary>
        ///  企业资讯
        /// </summary>
        /// <returns></returns>
        public static DataSet CompanyZbxxInfo(int type)
        {
            // Returns the four newest visible rows (isshow=1, ishidden=0) by descending id. When
            // type is 0 it takes any typeid; any other value restricts the rows to typeid 20 and
            // adds the typeid column. The connection is opened before the try, so a failure in
            // MyConn or Open reaches the caller instead of yielding null.
            MySQLConnection Conn = MySqlData.MyConn();
            Conn.Open();
            DataSet dataSet = new DataSet();
            try
            {
                // Sets the session character set to gb2312 before any query, so text columns are
                // exchanged in that encoding. It has to run on the same open connection as the
                // select that follows.
                MySQLCommand command1 = new MySQLCommand("set names gb2312", Conn);
                command1.ExecuteNonQuery();
                string Sql = string.Empty;
                if (type == 0)
                {
                    // Titles longer than 20 characters are cut to their first 20 (char_length
                    // counts characters, not bytes), and addtime is reduced to its date part and
                    // returned as text.
                    Sql = "select id,case when char_length(title)>20 then substring(title,1,20) else title end title,cast(date(addtime) as char) addtime,isshow,ishidden from company_zbxx where isshow=1 and ishidden=0 " +
                     " order by id desc limit 4";
                }
                else
                {
                    // Same projection as the type 0 query plus the typeid column, limited to rows
                    // whose typeid is 20.
                    Sql = "select id,case when char_length(title)>20 then substring(title,1,20) else title end title,cast(date(addtime) as char) addtime,isshow,ishidden,typeid from company_zbxx where isshow=1 and ishidden=0 and typeid = 20 " +
                     " order by id desc limit 4";
                }
                MySQLDataAdapter adapter = new MySQLDataAdapter(Sql, Conn);
                DataTable table = new DataTable();
                // Fill runs the select on the already open connection and loads the rows into the
                // new table, which becomes the only table in the returned DataSet.
                adapter.Fill(table);
                dataSet.Tables.Add(table);

            }
            catch (Exception)
            {
                // Any exception after Open, including a failing character set statement, makes the
                // method return null. Callers must test for null before reading Tables[0].
                dataSet = null;
            }
            finally
            {
                // Runs on success and on failure, so the connection does not stay open after the
                // method returns.
                Conn.Close();
            }
            return dataSet;

        }

        /// <summary>
        /// 将省份ID列表整理为逗号分隔的整数
        /// </summary>
        private static string ProvinceIdList(string value)
        {
            // Builds the province filter by splitting on commas, trimming each piece and keeping
            // only the pieces int.TryParse accepts, written back in their parsed form. For
            // example, " 3, x,012" gives "3,12". If nothing parses, the result is the text NULL,
            // so the caller's "provinceid in(NULL)" matches no row instead of producing an empty
            // IN list.
            List<string> ids = new List<string>();
            foreach (string part in value.Split(','))
            {
                int id;
                if (int.TryParse(part.Trim(), out id))
                {
                    ids.Add(id.ToString());
                }
            }
            return ids.Count > 0 ? string.Join(",", ids.ToArray()) : "NULL";
        }

        /// <summary>
        /// 分页企业资讯数据
        /// </summary>
        /// <param name="pagesize">每页数</param>
        /// <param name="pageindex">页数</param>
        /// <param name="recordcount">总条数</param>
        /// <returns></returns>
        public static DataSet CompanyZbxxPage(int pagesize, int pageindex,string username, ref int recordcount)
        {
            // Pages through visible rows added in the last seven days whose typeid is not 20.
            // recordcount receives the count for whichever filter is finally used, and the
            // returned DataSet holds only the requested page, or is null on failure.
            DataSet dataSet = new DataSet();
            MySQLConnection Conn = MySqlData.MyConn();
            Conn.Open();
            try
            {
                // Same gb2312 session setting as in CompanyZbxxInfo. It is needed before both the
                // count query and the page query.
                MySQLCommand command1 = new MySQLCommand("set names gb2312", Conn);
                command1.ExecuteNonQuery();
                // userDs is filled by GetDzByUserCode. The branches below read only the first row
                // of its first table.
                DataSet userDs = new DataSet();
                string Sql = string.Empty;
                //根据用户获取用户的推送信息
                if (LeftPageDAL.GetDzByUserCode(username, ref userDs))
                {
                    //该条件查看所有数据总条数
                    Sql = @"select count(1) from company_zbxx where isshow=1 and ishidden=0 and typeid!=20 and addtime>= date_add(now(),interval -7 day) and (0";
                    // Each non-empty keyword column (keywords, keywords2 to keywords5) adds an
                    // OR'ed LIKE test against title and content joined together. The value is
                    // wrapped in %, so it may appear anywhere in the text, and it passes through
                    // LeftPageDAL.EscapeSql first.
                    if (userDs.Tables[0].Rows[0]["keywords"].ToString().Trim().Length > 0)
                    {
                       Sql+=" or concat(title,content)  like  '%" + LeftPageDAL.EscapeSql(userDs.Tables[0].Rows[0]["keywords"].ToString().Trim()) + "%'";
                    }
                    if (userDs.Tables[0].Rows[0]["keywords2"].ToString().Trim().Length > 0)
                    {
                        Sql += " or concat(title,content)  like  '%" + LeftPageDAL.EscapeSql(userDs.Tables[0].Rows[0]["keywords2"].ToString().Trim()) + "%'";
                    }
                    if (userDs.Tables[0].Rows[0]["keywords3"].ToString().Trim().Length > 0)
                    {
                        Sql += " or concat(title,content)  like  '%" + LeftPageDAL.EscapeSql(userDs.Tables[0].Rows[0]["keywords3"].ToString().Trim()) + "%'";
                    }
                    if (userDs.Tables[0].Rows[0]["keywords4"].ToString().Trim().Length > 0)
                    {
                        Sql += " or concat(title,content)  like  '%" + LeftPageDAL.EscapeSql(userDs.Tables[0].Rows[0]["keywords4"].ToString().Trim()) + "%'";
                    }
                    if (userDs.Tables[0].Rows[0]["keywords5"].ToString().Trim().Length > 0)
                    {
                        Sql += " or concat(title,content)  like  '%" + LeftPageDAL.EscapeSql(userDs.Tables[0].Rows[0]["keywords5"].ToString().Trim()) + "%'";
                    }
                    // The clause opens as "and (0". If no keyword was added, the text still ends
                    // with "(0" and becomes "(0 or 1)", which is always true, so a user with no
                    // keywords gets no keyword filter. Otherwise ")" closes the OR list, for
                    // example "(0 or concat(title,content) like '%pump%')".
                    Sql += Sql.EndsWith("(0") ? " or 1)" : ")";
                    // The province restriction is added only when the stored list is non-empty,
                    // and ProvinceIdList reduces that list to integers.
                    if (userDs.Tables[0].Rows[0]["provinceid"].ToString().Trim().Length > 0)
                    {
                        Sql += " and provinceid in(" + ProvinceIdList(userDs.Tables[0].Rows[0]["provinceid"].ToString().Trim()) + ")";
                    }
                    command1 = new MySQLCommand(Sql, Conn);
                    // ExecuteScalar returns the count(1) value, and Convert.ToInt32 turns it into
                    // recordcount. That number decides between the filtered page and the
                    // unfiltered fallback.
                    recordcount = Convert.ToInt32(command1.ExecuteScalar());
                    if (recordcount > 0)
                    {
                        //查询条件
                        Sql = @"select id,case when char_length(title)>35 then substring(title,1,35) else title end title,cast(date(addtime) as char) as addtime,isshow,ishidden,typeid,case when typeid=5 then '[工程类]'  when typeid=6 then '[产品类]' when typeid=7 then '[服务类]'  else '[其它]' end TypeName from company_zbxx where isshow=1 and ishidden=0 and typeid!=20 and addtime>= date_add(now(),interval -7 day) and (0";
                        // The page query repeats the count query's WHERE text, so the page and
                        // recordcount describe the same rows. Titles are cut at 35 characters, and
                        // TypeName labels typeid 5, 6 and 7, with every other typeid getting the
                        // catch-all label.
                        if (userDs.Tables[0].Rows[0]["keywords"].ToString().Trim().Length > 0)
                        {
                            Sql += " or concat(title,content)  like  '%" + LeftPageDAL.EscapeSql(userDs.Tables[0].Rows[0]["keywords"].ToString().Trim()) + "%'";
                        }
                        if (userDs.Tables[0].Rows[0]["keywords2"].ToString().Trim().Length > 0)
                        {
                            Sql += " or concat(title,content)  like  '%" + LeftPageDAL.EscapeSql(userDs.Tables[0].Rows[0]["keywords2"].ToString().Trim()) + "%'";
                        }
                        if (userDs.Tables[0].Rows[0]["keywords3"].ToString().Trim().Length > 0)
                        {
                            Sql += " or concat(title,content)  like  '%" + LeftPageDAL.EscapeSql(userDs.Tables[0].Rows[0]["keywords3"].ToString().Trim()) + "%'";
                        }
                        if (userDs.Tables[0].Rows[0]["keywords4"].ToString().Trim().Length > 0)
                        {
                            Sql += " or concat(title,content)  like  '%" + LeftPageDAL.EscapeSql(userDs.Tables[0].Rows[0]["keywords4"].ToString().Trim()) + "%'";
                        }
                        if (userDs.Tables[0].Rows[0]["keywords5"].ToString().Trim().Length > 0)
                        {
                            Sql += " or concat(title,content)  like  '%" + LeftPageDAL.EscapeSql(userDs.Tables[0].Rows[0]["keywords5"].ToString().Trim()) + "%'";
                        }
                        Sql += Sql.EndsWith("(0") ? " or 1)" : ")";
                        if (userDs.Tables[0].Rows[0]["provinceid"].ToString().Trim().Length > 0)
                        {
                            Sql += "  and provinceid in(" + ProvinceIdList(userDs.Tables[0].Rows[0]["provinceid"].ToString().Trim()) + ")";
                        }
                        // Page 1 uses a plain limit. Later pages use MySQL's "limit offset,count"
                        // with offset (pageindex-1)*pagesize; for example, pagesize 10 and
                        // pageindex 3 give "limit 20,10", which is rows 21 to 30.
                        if (pageindex == 1)
                        {
                            Sql += " order by id desc limit " + pagesize;
                        }
                        else
                        {
                            Sql += "order by id desc limit " + (pageindex - 1) * pagesize + "," + pagesize;
                        }
                    }
                    else
                    {
                        // No row matched the user's filter, so recordcount is recomputed without
                        // keyword or province filters. The page is then taken from all visible
                        // rows of the last seven days, and the caller sees the unfiltered total.
                        Sql = @"select count(1) from company_zbxx where isshow=1 and ishidden=0 and typeid!=20 and addtime>= date_add(now(),interval -7 day) ";
                        command1 = new MySQLCommand(Sql, Conn);
                        recordcount = Convert.ToInt32(command1.ExecuteScalar());
                        if (pageindex == 1)
                        {
                            Sql = @"select id,case when char_length(title)>35 then substring(title,1,35) else title end title,cast(date(addtime) as char) as addtime,isshow,ishidden,typeid,case when typeid=5 then '[工程类]'  when typeid=6 then '[产品类]' when typeid=7 then '[服务类]'  else '[其它]' end TypeName from company_zbxx where isshow=1 and ishidden=0 and typeid!=20 and addtime>= date_add(now(),interval -7 day) order by id desc limit " + pagesize;
                        }
                        else
                        {
                            Sql = @"select id,case when char_length(title)>35 then substring(title,1,35) else title end title,cast(date(addtime) as char) as addtime,isshow,ishidden,typeid,case when typeid=5 then '[工程类]'  when typeid=6 then '[产品类]' when typeid=7 then '[服务类]'  else '[其它]' end TypeName from company_zbxx where isshow=1 and ishidden=0 and typeid!=20 and addtime>= date_add(now(),interval -7 day) order by id desc limit " + ((pageindex - 1) * pagesize) + "," + pagesize;
                        }
                    }
                }
                else
                {
                    // When GetDzByUserCode returns false, the same unfiltered seven-day count and
                    // page are used as in the zero-match case.
                    Sql = @"select count(1) from company_zbxx where isshow=1 and ishidden=0 and typeid!=20 and addtime>= date_add(now(),interval -7 day) ";
                    command1 = new MySQLCommand(Sql, Conn);
                    recordcount = Convert.ToInt32(command1.ExecuteScalar());
                    if (pageindex == 1)
                    {
                        Sql = @"select id,case when char_length(title)>35 then substring(title,1,35) else title end title,cast(date(addtime) as char) as addtime,isshow,ishidden,typeid,case when typeid=5 then '[工程类]'  when typeid=6 then '[产品类]' when typeid=7 then '[服务类]'  else '[其它]' end TypeName from company_zbxx where isshow=1 and ishidden=0 and typeid!=20 and addtime>= date_add(now(),interval -7 day) order by id desc limit " + pagesize;
                    }
                    else
                    {
                        Sql = @"select id,case when char_length(title)>35 then substring(title,1,35) else title end title,cast(date(addtime) as char) as addtime,isshow,ishidden,typeid,case when typeid=5 then '[工程类]'  when typeid=6 then '[产品类]' when typeid=7 then '[服务类]'  else '[其它]' end TypeName from company_zbxx where isshow=1 and ishidden=0 and typeid!=20 and addtime>= date_add(now(),interval -7 day) order by id desc limit " + ((pageindex - 1) * pagesize) + "," + pagesize;
                    }
                }
                // Whichever branch ran, Sql now holds the page select, which is run here and added
                // as the DataSet's only table.
                MySQLDataAdapter adapter = new MySQLDataAdapter(Sql, Conn);
                DataTable table = new DataTable();
                adapter.Fill(table);
                dataSet.Tables.Add(table);
            }
            catch
            {
                // Any exception inside the try, including one from the user lookup or the count,
                // gives a null result. recordcount may already hold a count by that point.
                dataSet = null;
            }
            finally
            {
                // Closes the connection on every path once Open has succeeded.
                Conn.Close();
            }
            return dataSet;

        }

        /// <summary>
        /// 分页中企采购数据
        /// </summary>
        /// <param name="pagesize">每页数</param>
        /// <param name="pageindex">页数</param>
        /// <param name="recordcount">总条数</param>
        /// <returns></returns>
        public static DataSet CompanyZhongbxxPage(int pagesize, int pageindex, string username, ref int recordcount)
        {
            // Works like CompanyZbxxPage but for rows whose typeid is 20. The keyword columns read
            // are keywords11 to keywords15, and the TypeName case also labels typeid 20. Counting,
            // the "(0" keyword clause, the province filter, paging and the fallback when the
            // filtered count is zero or the user lookup fails all work the same way.
            DataSet dataSet = new DataSet();
            MySQLConnection Conn = MySqlData.MyConn();
            Conn.Open();
            try
            {
                MySQLCommand command1 = new MySQLCommand("set names gb2312", Conn);
                command1.ExecuteNonQuery();
                DataSet userDs = new DataSet();
                string Sql = string.Empty;
                //根据用户获取用户的推送信息
                if (LeftPageDAL.GetDzByUserCode(username, ref userDs))
                {
                    //该条件查看所有数据总条数
                    Sql = @"select count(1) from company_zbxx where isshow=1 and ishidden=0 and typeid=20 and addtime>= date_add(now(),interval -7 day) and (0";
                    // Reads keywords11 to keywords15 rather than the columns used by
                    // CompanyZbxxPage, so each user row holds a separate keyword set for this
                    // list.
                    if (userDs.Tables[0].Rows[0]["keywords11"].ToString().Trim().Length > 0)
                    {
                        Sql += " or concat(title,content)  like  '%" + LeftPageDAL.EscapeSql(userDs.Tables[0].Rows[0]["keywords11"].ToString().Trim()) + "%'";
                    }
                    if (userDs.Tables[0].Rows[0]["keywords12"].ToString().Trim().Length > 0)
                    {
                        Sql += " or concat(title,content)  like  '%" + LeftPageDAL.EscapeSql(userDs.Tables[0].Rows[0]["keywords12"].ToString().Trim()) + "%'";
                    }
                    if (userDs.Tables[0].Rows[0]["keywords13"].ToString().Trim().Length > 0)
                    {
                        Sql += " or concat(title,content)  like  '%" + LeftPageDAL.EscapeSql(userDs.Tables[0].Rows[0]["keywords13"].ToString().Trim()) + "%'";
                    }
                    if (userDs.Tables[0].Rows[0]["keywords14"].ToString().Trim().Length > 0)
                    {
                        Sql += " or concat(title,content)  like  '%" + LeftPageDAL.EscapeSql(userDs.Tables[0].Rows[0]["keywords14"].ToString().Trim()) + "%'";
                    }
                    if (userDs.Tables[0].Rows[0]["keywords15"].ToString().Trim().Length > 0)
                    {
                        Sql += " or concat(title,content)  like  '%" + LeftPageDAL.EscapeSql(userDs.Tables[0].Rows[0]["keywords15"].ToString().Trim()) + "%'";
                    }
                    // Closes the OR list the same way. With none of keywords11 to keywords15 set,
                    // the clause is "(0 or 1)" and every typeid 20 row in the window counts.
                    Sql += Sql.EndsWith("(0") ? " or 1)" : ")";
                    if (userDs.Tables[0].Rows[0]["provinceid"].ToString().Trim().Length > 0)
                    {
                        Sql += " and provinceid in(" + ProvinceIdList(userDs.Tables[0].Rows[0]["provinceid"].ToString().Trim()) + ")";
                    }
                    command1 = new MySQLCommand(Sql, Conn);
                    // A recordcount above 0 keeps the filtered result, while zero switches to the
                    // unfiltered typeid 20 list below.
                    recordcount = Convert.ToInt32(command1.ExecuteScalar());
                    if (recordcount > 0)
                    {
                        //查询条件
                        Sql = @"select id,case when char_length(title)>35 then substring(title,1,35) else title end title,cast(date(addtime) as char) as addtime,isshow,ishidden,typeid,case when typeid=5 then '[工程类]'  when typeid=6 then '[产品类]' when typeid=7 then '[服务类]'  when typeid=20 then '[中标类]' else '[其它]' end TypeName from company_zbxx where isshow=1 and ishidden=0 and typeid=20 and addtime>= date_add(now(),interval -7 day) and (0";
                        if (userDs.Tables[0].Rows[0]["keywords11"].ToString().Trim().Length > 0)
                        {
                            Sql += " or concat(title,content)  like  '%" + LeftPageDAL.EscapeSql(userDs.Tables[0].Rows[0]["keywords11"].ToString().Trim()) + "%'";
                        }
                        if (userDs.Tables[0].Rows[0]["keywords12"].ToString().Trim().Length > 0)
                        {
                            Sql += " or concat(title,content)  like  '%" + LeftPageDAL.EscapeSql(userDs.Tables[0].Rows[0]["keywords12"].ToString().Trim()) + "%'";
                        }
                        if (userDs.Tables[0].Rows[0]["keywords13"].ToString().Trim().Length > 0)
                        {
                            Sql += " or concat(title,content)  like  '%" + LeftPageDAL.EscapeSql(userDs.Tables[0].Rows[0]["keywords13"].ToString().Trim()) + "%'";
                        }
                        if (userDs.Tables[0].Rows[0]["keywords14"].ToString().Trim().Length > 0)
                        {
                            Sql += " or concat(title,content)  like  '%" + LeftPageDAL.EscapeSql(userDs.Tables[0].Rows[0]["keywords14"].ToString().Trim()) + "%'";
                        }
                        if (userDs.Tables[0].Rows[0]["keywords15"].ToString().Trim().Length > 0)
                        {
                            Sql += " or concat(title,content)  like  '%" + LeftPageDAL.EscapeSql(userDs.Tables[0].Rows[0]["keywords15"].ToString().Trim()) + "%'";
                        }
                        Sql += Sql.EndsWith("(0") ? " or 1)" : ")";
                        if (userDs.Tables[0].Rows[0]["provinceid"].ToString().Trim().Length > 0)
                        {
                            Sql += "  and provinceid in(" + ProvinceIdList(userDs.Tables[0].Rows[0]["provinceid"].ToString().Trim()) + ")";
                        }
                        // Same offset rule as the other paging method: pageindex 2 with pagesize
                        // 15 yields "limit 15,15".
                        if (pageindex == 1)
                        {
                            Sql += " order by id desc limit " + pagesize;
                        }
                        else
                        {
                            Sql += "order by id desc limit " + (pageindex - 1) * pagesize + "," + pagesize;
                        }
                    }
                    else
                    {
                        // The fallback count over all visible typeid 20 rows of the last seven
                        // days replaces the zero filtered count.
                        Sql = @"select count(1) from company_zbxx where isshow=1 and ishidden=0 and typeid=20 and addtime>= date_add(now(),interval -7 day) ";
                        command1 = new MySQLCommand(Sql, Conn);
                        recordcount = Convert.ToInt32(command1.ExecuteScalar());
                        if (pageindex == 1)
                        {
                            Sql = @"select id,case when char_length(title)>35 then substring(title,1,35) else title end title,cast(date(addtime) as char) as addtime,isshow,ishidden,typeid,case when typeid=5 then '[工程类]'  when typeid=6 then '[产品类]' when typeid=7 then '[服务类]'  when typeid=20 then '[中标类]' else '[其它]' end TypeName from company_zbxx where isshow=1 and ishidden=0 and typeid=20 and addtime>= date_add(now(),interval -7 day) order by id desc limit " + pagesize;
                        }
                        else
                        {
                            Sql = @"select id,case when char_length(title)>35 then substring(title,1,35) else title end title,cast(date(addtime) as char) as addtime,isshow,ishidden,typeid,case when typeid=5 then '[工程类]'  when typeid=6 then '[产品类]' when typeid=7 then '[服务类]'  when typeid=20 then '[中标类]' else '[其它]' end TypeName from company_zbxx where isshow=1 and ishidden=0 and typeid=20 and addtime>= date_add(now(),interval -7 day) order by id desc limit " + ((pageindex - 1) * pagesize) + "," + pagesize;
                        }
                    }
                }
                else
                {
                    // The user lookup failed, so the method lists all visible typeid 20 rows from
                    // the last seven days.
                    Sql = @"select count(1) from company_zbxx where isshow=1 and ishidden=0 and typeid=20 and addtime>= date_add(now(),interval -7 day) ";
                    command1 = new MySQLCommand(Sql, Conn);
                    recordcount = Convert.ToInt32(command1.ExecuteScalar());
                    if (pageindex == 1)
                    {
                        Sql = @"select id,case when char_length(title)>35 then substring(title,1,35) else title end title,cast(date(addtime) as char) as addtime,isshow,ishidden,typeid,case when typeid=5 then '[工程类]'  when typeid=6 then '[产品类]' when typeid=7 then '[服务类]'  when typeid=20 then '[中标类]' else '[其它]' end TypeName from company_zbxx where isshow=1 and ishidden=0 and typeid=20 and addtime>= date_add(now(),interval -7 day) order by id desc limit " + pagesize;
                    }
                    else
                    {
                        Sql = @"select id,case when char_length(title)>35 then substring(title,1,35) else title end title,cast(date(addtime) as char) as addtime,isshow,ishidden,typeid,case when typeid=5 then '[工程类]'  when typeid=6 then '[产品类]' when typeid=7 then '[服务类]'  when typeid=20 then '[中标类]' else '[其它]' end TypeName from company_zbxx where isshow=1 and ishidden=0 and typeid=20 and addtime>= date_add(now(),interval -7 day) order by id desc limit " + ((pageindex - 1) * pagesize) + "," + pagesize;
                    }
                }
                MySQLDataAdapter adapter = new MySQLDataAdapter(Sql, Conn);
                DataTable table = new DataTable();
                adapter.Fill(table);
                dataSet.Tables.Add(table);
            }
            catch
            {
                // Returns null on any failure after Open, the same as the other methods.
                dataSet = null;
            }
            finally
            {
                Conn.Close();
            }
            return dataSet;

        }
    }
}
