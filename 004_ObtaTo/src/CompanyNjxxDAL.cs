/*
 * Reads the company_njxx table for list pages: a four-row teaser, and a paged list of posts from
 * the last seven days. The paged method first asks LeftPageDAL.GetDzByUserCode for the member's
 * subscription row. It then builds a count query and a page query with the same keyword and
 * province filters, splicing values through LeftPageDAL.EscapeSql and QuoteIdList. It falls back
 * to the unfiltered seven-day list when there is no subscription row or the filters match nothing.
 * Each method opens its own connection, and a failure after the connection opens makes the method
 * return null.
 */
using System;
using System.Data;
using MySQLDriverCS;

namespace ObtaTo
{
    /// <summary>
    /// Stateless: both members are static and hold their connection only for the length of one
    /// call.
    /// </summary>
    public class CompanyNjxxDAL
    {
        //拟建项目表
        public static DataSet CompanyNjxxInfo()
        {
            // Returns the newest four rows that are shown and not hidden, newest id first. Titles
            // longer than 20 characters are cut to 20, and addtime comes back as a date-only
            // string. Open runs before the try, so a connection failure reaches the caller instead
            // of yielding null.
            DataSet ds = new DataSet();
            MySQLConnection tmpConn = MySqlData.MyConn();
            tmpConn.Open();
            try
            {
                // Sets the session character set to GB2312 before any query, so the Chinese text
                // on this connection is exchanged in that encoding. It is repeated per method
                // because every call gets a fresh connection.
                MySQLCommand commd = new MySQLCommand("set names gb2312", tmpConn);
                commd.ExecuteNonQuery();
                String m_strSQL = String.Empty;
                m_strSQL = "select id,case when char_length(title)>20 then substring(title,1,20) else title end title,cast(date(addtime) as char) addtime,isshow,ishidden,endday from company_njxx where isshow=1 and ishidden=0 order by id desc limit 4";
                MySQLDataAdapter msda = new MySQLDataAdapter(m_strSQL, tmpConn);
                DataTable table = new DataTable();
                msda.Fill(table);
                ds.Tables.Add(table);
            }
            catch (Exception)
            {
                // A failure in the query or the fill returns null rather than an empty DataSet, so
                // callers must test for null before reading Tables[0].
                ds = null;
            }
            finally
            {
                tmpConn.Close();
            }
            return ds;
        }


        //按分页模式取拟建信息
        public static DataSet CompanyNjxxPage(int pagesize, int pageindex, string username, ref int recordcount)
        {
            // pageindex is 1-based and recordcount receives the size of the set the page is cut
            // from. Titles are cut to 35 characters, and a TypeName label is derived from typeid.
            DataSet ds = new DataSet();
            MySQLConnection tmpConn = MySqlData.MyConn();
            tmpConn.Open();
            try
            {
                MySQLCommand commd = new MySQLCommand("set names gb2312", tmpConn);
                commd.ExecuteNonQuery();
                //------------取这个用户定制的关键字
                DataSet ds_gjz = new DataSet();
                string m_strSQL = string.Empty;
                // This returns true only when the subscription query produced at least one row, so
                // the Rows[0] reads below cannot run past the table. Only that first row is used.
                // A failed lookup also gives false and takes the unfiltered branch at the bottom.
                if (LeftPageDAL.GetDzByUserCode(username, ref ds_gjz))
                {
                    // The clause opens as '(0' so that each non-blank keyword can simply append '
                    // or concat(title,content) like ...'. Each keyword is trimmed and escaped, and
                    // it matches anywhere in title and content joined together.
                    m_strSQL = "select count(1) from company_njxx where isshow=1 and ishidden=0 and addtime>= date_add(now(),interval -7 day) and (0";

                    //------------------------------显示近七天发布的含有定制关键字的信息，关键字最多为五个
                    if (ds_gjz.Tables[0].Rows[0]["keywords16"].ToString().Trim().Length > 0)
                        m_strSQL = m_strSQL + " or concat(title,content)  like  '%" + LeftPageDAL.EscapeSql(ds_gjz.Tables[0].Rows[0]["keywords16"].ToString().Trim()) + "%'";

                    if (ds_gjz.Tables[0].Rows[0]["keywords17"].ToString().Trim().Length > 0)
                        m_strSQL = m_strSQL + " or concat(title,content)  like  '%" + LeftPageDAL.EscapeSql(ds_gjz.Tables[0].Rows[0]["keywords17"].ToString().Trim()) + "%'";

                    if (ds_gjz.Tables[0].Rows[0]["keywords18"].ToString().Trim().Length > 0)
                        m_strSQL = m_strSQL + " or concat(title,content)  like  '%" + LeftPageDAL.EscapeSql(ds_gjz.Tables[0].Rows[0]["keywords18"].ToString().Trim()) + "%'";

                    if (ds_gjz.Tables[0].Rows[0]["keywords19"].ToString().Trim().Length > 0)
                        m_strSQL = m_strSQL + " or concat(title,content)  like  '%" + LeftPageDAL.EscapeSql(ds_gjz.Tables[0].Rows[0]["keywords19"].ToString().Trim()) + "%'";

                    if (ds_gjz.Tables[0].Rows[0]["keywords20"].ToString().Trim().Length > 0)
                        m_strSQL = m_strSQL + " or concat(title,content)  like  '%" + LeftPageDAL.EscapeSql(ds_gjz.Tables[0].Rows[0]["keywords20"].ToString().Trim()) + "%'";
                    // If no keyword column was filled, the clause still ends in '(0' and becomes
                    // '(0 or 1)', which matches every row, so a subscription with only provinces
                    // still filters by province. Otherwise it closes as, for example, '(0 or like
                    // A or like B)'.
                    m_strSQL = m_strSQL + (m_strSQL.EndsWith("(0") ? " or 1)" : ")");
                        
                    //--------------------------关键字只发包含本省或全国范围的信息
                    if (ds_gjz.Tables[0].Rows[0]["provinceid"].ToString().Trim().Length > 0)
                        m_strSQL = m_strSQL + " and provinceid in(" + LeftPageDAL.QuoteIdList(ds_gjz.Tables[0].Rows[0]["provinceid"].ToString().Trim()) + ")";

                    commd = new MySQLCommand(m_strSQL, tmpConn);
                    // The count runs first so that recordcount describes the filtered set. The
                    // page query below must repeat exactly these filters, or the totals and the
                    // page contents drift apart.
                    recordcount = Convert.ToInt32(commd.ExecuteScalar());

                    if (recordcount > 0)
                    {
                        // Rebuilds the same filters for the row query. typeid 5, 6, 7 and 20 each
                        // get their own bracketed label, and any other value gets the catch-all
                        // label.
                        m_strSQL = "select id,case when char_length(title)>35 then substring(title,1,35) else title end title,cast(date(addtime) as char) as addtime,isshow,ishidden,typeid,case when typeid=5 then '[工程类]' when typeid=6 then '[产品类]' when typeid=7 then '[服务类]' when typeid=20 then '[中标类]' else '[其  它]' end TypeName from company_njxx where isshow=1 and ishidden=0 and addtime>= date_add(now(),interval -7 day) and (0";
                        //------------------------------显示近七天发布的含有定制关键字的信息，关键字最多为五个
                        if (ds_gjz.Tables[0].Rows[0]["keywords16"].ToString().Trim().Length > 0)
                            m_strSQL = m_strSQL + " or concat(title,content)  like  '%" + LeftPageDAL.EscapeSql(ds_gjz.Tables[0].Rows[0]["keywords16"].ToString().Trim()) + "%'";

                        if (ds_gjz.Tables[0].Rows[0]["keywords17"].ToString().Trim().Length > 0)
                            m_strSQL = m_strSQL + " or concat(title,content)  like  '%" + LeftPageDAL.EscapeSql(ds_gjz.Tables[0].Rows[0]["keywords17"].ToString().Trim()) + "%'";

                        if (ds_gjz.Tables[0].Rows[0]["keywords18"].ToString().Trim().Length > 0)
                            m_strSQL = m_strSQL + " or concat(title,content)  like  '%" + LeftPageDAL.EscapeSql(ds_gjz.Tables[0].Rows[0]["keywords18"].ToString().Trim()) + "%'";

                        if (ds_gjz.Tables[0].Rows[0]["keywords19"].ToString().Trim().Length > 0)
                            m_strSQL = m_strSQL + " or concat(title,content)  like  '%" + LeftPageDAL.EscapeSql(ds_gjz.Tables[0].Rows[0]["keywords19"].ToString().Trim()) + "%'";

                        if (ds_gjz.Tables[0].Rows[0]["keywords20"].ToString().Trim().Length > 0)
                            m_strSQL = m_strSQL + " or concat(title,content)  like  '%" + LeftPageDAL.EscapeSql(ds_gjz.Tables[0].Rows[0]["keywords20"].ToString().Trim()) + "%'";
                        m_strSQL = m_strSQL + (m_strSQL.EndsWith("(0") ? " or 1)" : ")");

                        //--------------------------关键字只发包含本省或全国范围的信息
                        if (ds_gjz.Tables[0].Rows[0]["provinceid"].ToString().Trim().Length > 0)
                            m_strSQL = m_strSQL + " and provinceid in(" + LeftPageDAL.QuoteIdList(ds_gjz.Tables[0].Rows[0]["provinceid"].ToString().Trim()) + ")";

                        // The first page needs no offset. With pagesize 10 and pageindex 3 the
                        // other branch produces 'limit 20,10', skipping rows 1 to 20.
                        if (pageindex == 1)
                            m_strSQL = m_strSQL + " order by id desc limit " + pagesize;
                        else
                            m_strSQL = m_strSQL + " order by id desc limit " + (pageindex - 1) * pagesize + "," + pagesize;
                    }
                    else
                    {
                        //如果按关键字按地区筛选后没有信息则取出近七天的最新信息
                        m_strSQL = "select count(1) from company_njxx where isshow=1 and ishidden=0 and addtime>= date_add(now(),interval -7 day)";
                        // Fallback when the filters match nothing. recordcount is overwritten with
                        // the seven-day total so that it matches the list actually returned.
                        commd = new MySQLCommand(m_strSQL, tmpConn);
                        recordcount = Convert.ToInt32(commd.ExecuteScalar());

                        if (pageindex == 1)
                            m_strSQL = "select id,case when char_length(title)>35 then substring(title,1,35) else title end title,cast(date(addtime) as char) as addtime,isshow,ishidden,typeid,case when typeid=5 then '[工程类]' when typeid=6 then '[产品类]' when typeid=7 then '[服务类]' when typeid=20 then '[中标类]' else '[其  它]' end TypeName from company_njxx where isshow=1 and ishidden=0 and addtime>= date_add(now(),interval -7 day) " + " order by id desc limit " + pagesize;
                        else
                            m_strSQL = "select id,case when char_length(title)>35 then substring(title,1,35) else title end title,cast(date(addtime) as char) as addtime,isshow,ishidden,typeid,case when typeid=5 then '[工程类]' when typeid=6 then '[产品类]' when typeid=7 then '[服务类]' when typeid=20 then '[中标类]' else '[其  它]' end TypeName from company_njxx where isshow=1 and ishidden=0 and addtime>= date_add(now(),interval -7 day) " +
                                            " order by id desc limit " + (pageindex - 1) * pagesize + "," + pagesize;
                    }
                }
                else //取近七天发布的最新拟建信息
                {
                        // No subscription row, or the lookup failed: list every visible post from
                        // the last seven days, newest first, with the same paging rule.
                        m_strSQL = "select count(1) from company_njxx where isshow=1 and ishidden=0 and addtime>= date_add(now(),interval -7 day)";
                        commd = new MySQLCommand(m_strSQL, tmpConn);
                        recordcount = Convert.ToInt32(commd.ExecuteScalar());

                        if (pageindex == 1)
                            m_strSQL = "select id,case when char_length(title)>35 then substring(title,1,35) else title end title,cast(date(addtime) as char) as addtime,isshow,ishidden,typeid,case when typeid=5 then '[工程类]' when typeid=6 then '[产品类]' when typeid=7 then '[服务类]' when typeid=20 then '[中标类]' else '[其  它]' end TypeName from company_njxx where isshow=1 and ishidden=0 and addtime>= date_add(now(),interval -7 day) order by id desc limit " + pagesize;
                        else
                            m_strSQL = "select id,case when char_length(title)>35 then substring(title,1,35) else title end title,cast(date(addtime) as char) as addtime,isshow,ishidden,typeid,case when typeid=5 then '[工程类]' when typeid=6 then '[产品类]' when typeid=7 then '[服务类]' when typeid=20 then '[中标类]' else '[其  它]' end TypeName from company_njxx where isshow=1 and ishidden=0 and addtime>= date_add(now(),interval -7 day) " +
                                                " order by id desc limit " + (pageindex - 1) * pagesize + "," + pagesize;
                }
                // Whichever branch ran, m_strSQL now holds the page query, and one fill produces
                // the single table returned.
                MySQLDataAdapter msda = new MySQLDataAdapter(m_strSQL, tmpConn);
                DataTable table = new DataTable();
                msda.Fill(table);
                ds.Tables.Add(table);
            }
            catch
            {
                // recordcount may already have been set by a count query even though null is
                // returned here, so callers should not trust it when ds is null.
                ds = null;
            }
            finally
            {
                tmpConn.Close();
            }
            return ds;
        }

    }
}
