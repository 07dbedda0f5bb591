/*
 * Reads supply-and-demand entries from company_qgxx, either as a four-row teaser of the latest
 * visible rows or as a paged list matched against a user's saved keywords and provinces. The paged
 * method asks LeftPageDAL.GetDzByUserCode for the user's record. It builds a count query and a
 * select query from the same OR-chain of LIKE clauses, and falls back to all rows of the last
 * seven days when there is no record or nothing matches. SqlSafe.Esc and SqlSafe.NumList, defined
 * beside UserLoginDAL, shape the values spliced into the SQL. An exception inside the try returns
 * null.
 */
using System;
using System.Data;
using MySQLDriverCS;

namespace ObtaTo
{
    /// <summary>
    /// CompanyQgxxDAL 的摘要说明
    /// </summary>
    public class CompanyQgxxDAL
    {   
        public CompanyQgxxDAL()
        {
        }
        

        #region 取供求信息（4条记录）
        /// <summary>
        /// Returns the latest four visible rows regardless of age, newest id first, with titles cut
        /// to 20 characters. When no row qualifies, the result is an empty table.
        /// </summary>
        public static DataSet CompanyQgxxInfo()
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
                sql = "select id,case when char_length(title)>20 then substring(title,1,20) else title end title,cast(date(addtime) as char) addtime,isshow,ishidden from company_qgxx where isshow=1 and ishidden=0 order by id desc limit 4";
                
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

        #region 取供求信息分页记录
        /// <summary>
        /// recordcount ends up as the count for whichever set of rows is paged: the
        /// keyword-filtered set, or the seven-day fallback when the filtered count is 0 or no user
        /// record is found. Pages use the same LIMIT arithmetic as CompanyMfxxPage, so pagesize 20
        /// and pageindex 2 give "limit 20,20".
        /// </summary>
        public static DataSet CompanyQgxxPage(int pagesize, int pageindex, string username, ref int recordcount)
        {
            DataSet DS = new DataSet();
            MySQLConnection MyConn = MySqlData.MyConn();
            MyConn.Open();
            try
            {
                MySQLCommand MyCommand = new MySQLCommand("set names gb2312", MyConn);
                MyCommand.ExecuteNonQuery();
                // GetDzByUserCode fills dzDS, and only row 0 of its first table is read. If that
                // row is absent, the indexer throws and the method returns null.
                DataSet dzDS = new DataSet();
                string sql = string.Empty;
                if (LeftPageDAL.GetDzByUserCode(username, ref dzDS))
                {
                    // The clause opens as "(0" so every keyword can be appended as " or ..."
                    // without tracking whether it is the first one.
                    sql = "select count(1) from company_qgxx where isshow=1 and ishidden=0 and addtime>= date_add(now(),interval -7 day) and (0";
                    // Only keywords6 to keywords10 take part, and blank or whitespace-only values
                    // are skipped. For example, keywords6 "pump" with the rest empty gives "(0 or
                    // concat(title,content) like '%pump%')", which matches the word anywhere in
                    // the title or content.
                    if (dzDS.Tables[0].Rows[0]["keywords6"].ToString().Trim().Length > 0)
                    {
                        sql += " or concat(title,content)  like  '%" + SqlSafe.Esc(dzDS.Tables[0].Rows[0]["keywords6"].ToString().Trim()) + "%'";
                    }
                    if (dzDS.Tables[0].Rows[0]["keywords7"].ToString().Trim().Length > 0)
                    {
                        sql += " or concat(title,content)  like  '%" + SqlSafe.Esc(dzDS.Tables[0].Rows[0]["keywords7"].ToString().Trim()) + "%'";
                    }
                    if (dzDS.Tables[0].Rows[0]["keywords8"].ToString().Trim().Length > 0)
                    {
                        sql += " or concat(title,content)  like  '%" + SqlSafe.Esc(dzDS.Tables[0].Rows[0]["keywords8"].ToString().Trim()) + "%'";
                    }
                    if (dzDS.Tables[0].Rows[0]["keywords9"].ToString().Trim().Length > 0)
                    {
                        sql += " or concat(title,content)  like  '%" + SqlSafe.Esc(dzDS.Tables[0].Rows[0]["keywords9"].ToString().Trim()) + "%'";
                    }
                    if (dzDS.Tables[0].Rows[0]["keywords10"].ToString().Trim().Length > 0)
                    {
                        sql += " or concat(title,content)  like  '%" + SqlSafe.Esc(dzDS.Tables[0].Rows[0]["keywords10"].ToString().Trim()) + "%'";
                    }
                    // Each appended clause ends in "%'", so the text still ends with "(0" only
                    // when no keyword was added. Closing it as "(0 or 1)" then lets every row
                    // through instead of none.
                    sql += sql.EndsWith("(0") ? " or 1)" : ")";
                    // The province list goes through NumList, which throws on any character other
                    // than digits, commas, spaces or hyphens, and the catch then returns null. A
                    // value of "3,12" gives "and provinceid in(3,12)".
                    if (dzDS.Tables[0].Rows[0]["provinceid"].ToString().Trim().Length > 0)
                    {
                        sql += " and provinceid in(" + SqlSafe.NumList(dzDS.Tables[0].Rows[0]["provinceid"].ToString().Trim()) + ")";
                    }
                    MyCommand = new MySQLCommand(sql, MyConn);
                    recordcount = Convert.ToInt32(MyCommand.ExecuteScalar());
                    //读取记录的SQL语句
                    if (recordcount > 0)
                    {
                        sql = "select id,case when char_length(title)>35 then substring(title,1,35) else title end title,cast(date(addtime) as char) as addtime,isshow,ishidden,endday,typeid from company_qgxx where isshow=1 and ishidden=0 and addtime>= date_add(now(),interval -7 day) and (0";
                        if (dzDS.Tables[0].Rows[0]["keywords6"].ToString().Trim().Length > 0)
                        {
                            sql += " or concat(title,content)  like  '%" + SqlSafe.Esc(dzDS.Tables[0].Rows[0]["keywords6"].ToString().Trim()) + "%'";
                        }
                        if (dzDS.Tables[0].Rows[0]["keywords7"].ToString().Trim().Length > 0)
                        {
                            sql += " or concat(title,content)  like  '%" + SqlSafe.Esc(dzDS.Tables[0].Rows[0]["keywords7"].ToString().Trim()) + "%'";
                        }
                        if (dzDS.Tables[0].Rows[0]["keywords8"].ToString().Trim().Length > 0)
                        {
                            sql += " or concat(title,content)  like  '%" + SqlSafe.Esc(dzDS.Tables[0].Rows[0]["keywords8"].ToString().Trim()) + "%'";
                        }
                        if (dzDS.Tables[0].Rows[0]["keywords9"].ToString().Trim().Length > 0)
                        {
                            sql += " or concat(title,content)  like  '%" + SqlSafe.Esc(dzDS.Tables[0].Rows[0]["keywords9"].ToString().Trim()) + "%'";
                        }
                        if (dzDS.Tables[0].Rows[0]["keywords10"].ToString().Trim().Length > 0)
                        {
                            sql += " or concat(title,content)  like  '%" + SqlSafe.Esc(dzDS.Tables[0].Rows[0]["keywords10"].ToString().Trim()) + "%'";
                        }
                        sql += sql.EndsWith("(0") ? " or 1)" : ")";
                        if (dzDS.Tables[0].Rows[0]["provinceid"].ToString().Trim().Length > 0)
                        {
                            sql += " and provinceid in(" + SqlSafe.NumList(dzDS.Tables[0].Rows[0]["provinceid"].ToString().Trim()) + ")";

                        }
                        if (pageindex == 1)
                        {
                            sql += " order by id desc limit " + pagesize;
                        }
                        else
                        {
                            sql += " order by id desc limit " + ((pageindex - 1) * pagesize) + "," + pagesize;
                        }
                    }
                    else
                    {
                        // No row matched the keywords, so recordcount is overwritten with the
                        // count of all visible rows from the last seven days, and those rows are
                        // paged instead.
                        sql = "select count(1) from company_qgxx where isshow=1 and ishidden=0 and addtime>= date_add(now(),interval -7 day)";
                        MyCommand = new MySQLCommand(sql, MyConn);
                        recordcount = Convert.ToInt32(MyCommand.ExecuteScalar());
                        if (pageindex == 1)
                        {
                            sql = "select id,case when char_length(title)>35 then substring(title,1,35) else title end title,cast(date(addtime) as char) as addtime,isshow,ishidden,endday,typeid from company_qgxx where isshow=1 and ishidden=0 and addtime>= date_add(now(),interval -7 day) order by id desc limit " + pagesize;
                        }
                        else
                        {
                            sql = "select id,case when char_length(title)>35 then substring(title,1,35) else title end title,cast(date(addtime) as char) as addtime,isshow,ishidden,endday,typeid from company_qgxx where isshow=1 and ishidden=0 and addtime>= date_add(now(),interval -7 day) order by id desc limit " + ((pageindex - 1) * pagesize) + "," + pagesize;
                        }
                    }
                }
                else//如果为空，则默认为读取最近七天的数据
                {
                    // Without a user record the same seven-day fallback runs. Unlike
                    // CompanyMfxxPage there is no upper age bound, so rows added today are
                    // included.
                    sql = "select count(1) from company_qgxx where isshow=1 and ishidden=0 and addtime>= date_add(now(),interval -7 day)";
                    MyCommand = new MySQLCommand(sql, MyConn);
                    recordcount = Convert.ToInt32(MyCommand.ExecuteScalar());
                    if (pageindex == 1)
                    {
                        sql = "select id,case when char_length(title)>35 then substring(title,1,35) else title end title,cast(date(addtime) as char) as addtime,isshow,ishidden,endday,typeid from company_qgxx where isshow=1 and ishidden=0 and addtime>= date_add(now(),interval -7 day) order by id desc limit " + pagesize;
                    }
                    else
                    {
                        sql = "select id,case when char_length(title)>35 then substring(title,1,35) else title end title,cast(date(addtime) as char) as addtime,isshow,ishidden,endday,typeid from company_qgxx where isshow=1 and ishidden=0 and addtime>= date_add(now(),interval -7 day) order by id desc limit " + ((pageindex - 1) * pagesize) + "," + pagesize;
                    }
                }
                // The adapter runs whichever select the branches left in sql; every branch returns
                // endday and typeid, which the teaser query does not.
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
