/*
 * Provides member-side data access: login checks, reading and updating a profile, area and
 * category lookups, posting new entries into the info tables, and reading and writing a user's
 * subscription record in company_dz. Each method that talks to MySQL directly opens a new
 * connection, sets gb2312, and builds one statement with text values passed through SqlSafe.Esc
 * and id lists through SqlSafe.NumList. The connection is closed in finally. Two methods call
 * stored procedures through SqlDataProvider instead. Failures come back as null, -1 or login code
 * 4, except in SelectDZInfo.
 */
using System;
using System.Data;
using MySQLDriverCS;

using FENREREN_Common;

namespace ObtaTo
{
    /// <summary>
    /// UserLoginDAL 的摘要说明
    /// </summary>
    public class UserLoginDAL
    {
        #region 插入登录表记录信息
        /// <summary>
        /// Returns the scalar produced by stored procedure FindUserTable for username. The unboxing
        /// cast requires that scalar to be a boxed int and throws otherwise; errors are not caught
        /// here.
        /// </summary>
        public static int loginExists(string username)
        {
            return (int)SqlDataProvider.GetScalarByProc("FindUserTable", username);
        }
        #endregion

        #region 删除登录表记录信息
        /// <summary>
        /// Uses the same pattern with stored procedure DropUserTable, and its exceptions also reach
        /// the caller.
        /// </summary>
        public static int kickUser(string username)
        {
            return (int)SqlDataProvider.GetScalarByProc("DropUserTable", username);
        }
        #endregion

        #region 用户登陆
        /// <summary>
        /// Result codes are 1 for no member with this Username, 2 for a password mismatch, 3 for a
        /// match with uid set from the row, and 4 for an exception during the query. uid is left
        /// untouched for every code except 3. Open runs before the try, so a connection failure
        /// throws instead of returning 4.
        /// </summary>
        public static int userLogin(string username, string userpwd, ref string uid)
        {
            MySQLConnection MyConn = MySqlData.MyConn();
            MyConn.Open();
            int result = 1;
            try
            {
                //设置字符集
                MySQLCommand MyCommand = new MySQLCommand("set names gb2312", MyConn);
                MyCommand.ExecuteNonQuery();
                string sql = string.Empty;
                sql = "select  Password,uid from web_members where Username='" + SqlSafe.Esc(username) + "'";
                MySQLDataAdapter MyAdapter = new MySQLDataAdapter(sql, MyConn);
                DataTable DT = new DataTable();
                MyAdapter.Fill(DT);
                if (DT != null && DT.Rows.Count > 0)
                {
                    // This is an exact string equality against the stored Password column, so
                    // userpwd must arrive in the same form as stored. If several rows share a
                    // Username, only the first returned row is checked.
                    if (userpwd == DT.Rows[0][0].ToString())
                    {
                        uid = DT.Rows[0][1].ToString();
                        result = 3;
                    }
                    else
                    {
                        result = 2;
                    }
                }
                else
                {
                    result = 1;
                }
            }
            catch
            {
                result = 4;
            }
            finally
            {
                MyConn.Close();
            }
            return result;
        }
        #endregion

        #region 根据用户登录名得到用户信息
        /// <summary>
        /// Returns one table whose columns include the password. A missing user gives an empty
        /// table rather than null, so callers must check Rows.Count.
        /// </summary>
        public static DataSet GetUserInfo(string username)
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
                // content is cast to char so the column comes back as a character string.
                sql = "select uid,Username,name,provinceid,cityid,linkname,phone,tel,fax,qq,address,email,linkurl,cast(content as char) content,password from web_members where Username='" + SqlSafe.Esc(username) + "'";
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

        #region 根据父id得到地区表
        /// <summary>
        /// A pid of "0" selects top-level areas, and any other pid selects the rows whose parent is
        /// pid. pid passes through NumList, so letters throw and the method returns null. An empty
        /// or null pid leaves "pid=" with no value, so the query fails and null is returned.
        /// </summary>
        public static DataSet GetArea(string pid)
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
                if (pid == "0")
                {
                    sql = "select * from type_city where pid=0";
                }
                else
                {
                    sql = "select * from type_city where pid<>0 and pid=" + SqlSafe.NumList(pid);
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

        #region 根据父id得到所有其他类型表
        /// <summary>
        /// Returns the rows of type_other whose pid equals type, with the same NumList check and
        /// null-on-failure as GetArea.
        /// </summary>
        public static DataSet GetCartegory(string type)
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
                sql = "select * from type_other where pid=" + SqlSafe.NumList(type);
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


        #region 更新数据记录信息
        /// <summary>
        /// Overwrites every listed profile column of the member named username. It returns the
        /// affected-row count from ExecuteNonQuery, or -1 on error. provinceid and cityid are
        /// written as quoted strings rather than numbers.
        /// </summary>
        public static int UpDateUserInfo(string username, string dwmc, string linkname, string phone, string tel, string fax, string qq, string address, string email, string linkurl, string content, string provinceid, string cityid)
        {
            int rows = -1;
            MySQLConnection MyConn = MySqlData.MyConn();
            MyConn.Open();
            try
            {

                //设置字符集
                MySQLCommand MyCommand = new MySQLCommand("set names gb2312", MyConn);
                MyCommand.ExecuteNonQuery();
                string sql = "update web_members set name='" + SqlSafe.Esc(dwmc) + "',linkname='" + SqlSafe.Esc(linkname) + "',phone='" + SqlSafe.Esc(phone) +
                             "',tel='" + SqlSafe.Esc(tel) + "',provinceid='" + SqlSafe.Esc(provinceid) + "',cityid='" + SqlSafe.Esc(cityid) + "',fax='" + SqlSafe.Esc(fax) + "',qq='" + SqlSafe.Esc(qq) +
                             "',address='" + SqlSafe.Esc(address) + "',email='" + SqlSafe.Esc(email) + "',linkurl='" + SqlSafe.Esc(linkurl) + "',content='"+SqlSafe.Esc(content) +
                             "' where Username='" + SqlSafe.Esc(username) + "'";
                MyCommand = new MySQLCommand(sql, MyConn);
                rows = MyCommand.ExecuteNonQuery();
            }
            catch
            {
                rows = -1;
            }
            finally
            {
                MyConn.Close();
            }
            return rows;
        }
        #endregion


        #region 增加记录
        /// <summary>
        /// Open runs inside the try here, so unlike the methods above a failed Open returns -1
        /// instead of throwing. On success it returns the inserted row count.
        /// </summary>
        public static int AddInfo(int uid, int provinceID, int cityID, int cartegoryID, string title, string content, string datestr,string type)
        {
            int rows = -1;
            MySQLConnection myConn = MySqlData.MyConn();
            try
            {
                myConn.Open();
                //设置字符集
                MySQLCommand MyCommand = new MySQLCommand("set names gb2312", myConn);
                MyCommand.ExecuteNonQuery();
                string sql = string.Empty;
                // type picks the table: "0" (company_zbxx) and "1" (company_jyxx) take typeid from
                // cartegoryID, while "2" (company_qgxx) and "3" (company_njxx) have no typeid
                // column here, so cartegoryID is dropped. Only these four values produce a
                // statement.
                switch (type)
                {
                    case "0":
                        // datestr becomes addtime, which decides when CompanyMfxxDAL shows the
                        // row: an entry dated today appears there only after 7 days and drops out
                        // after 30. isshow and ishidden are left to the table defaults, and both
                        // readers filter on them.
                        sql = "insert into company_zbxx(uid,provinceid,cityid,typeid,title,content,addtime) values(" + uid + "," + provinceID + "," + cityID + "," + cartegoryID + ",'" + SqlSafe.Esc(title) + "','" + SqlSafe.Esc(content) + "','" + SqlSafe.Esc(datestr) + "')";
                        break;
                    case "1":
                        sql = "insert into company_jyxx(uid,provinceid,cityid,typeid,title,content,addtime) values(" + uid + "," + provinceID + "," + cityID + "," + cartegoryID + ",'" + SqlSafe.Esc(title) + "','" + SqlSafe.Esc(content) + "','" + SqlSafe.Esc(datestr) + "')";
                        break;
                    case "2":
                        sql = "insert into company_qgxx(uid,provinceid,cityid,title,content,addtime) values(" + uid + "," + provinceID + "," + cityID + ",'" + SqlSafe.Esc(title) + "','" + SqlSafe.Esc(content) + "','" + SqlSafe.Esc(datestr) + "')";
                        break;
                    case "3":
                        sql = "insert into company_njxx(uid,provinceid,cityid,title,content,addtime) values(" + uid + "," + provinceID + "," + cityID + ",'" + SqlSafe.Esc(title) + "','" + SqlSafe.Esc(content) + "','" + SqlSafe.Esc(datestr) + "')";
                        break;
                }
                MyCommand = new MySQLCommand(sql, myConn);
                rows = MyCommand.ExecuteNonQuery();
            }
            catch
            {
                rows = -1;
            }
            finally
            {
                myConn.Close();
            }
            return rows;
        }
        #endregion


        #region 增加订制记录
        /// <summary>
        /// Inserts one subscription row, with t1 filling column keywords and t2 to t20 filling
        /// keywords2 to keywords20. provinceID is stored as one quoted text value, so a list such
        /// as "3,12" is kept whole. It returns the inserted row count, or -1 on error.
        /// </summary>
        public static int AddDZInfo(int userid,string provinceID,string email,int isshow,string t1,string t2,string t3,string t4,string t5,string t6,string t7,string t8,string t9,string t10,string t11,string t12,string t13,string t14,string t15,string t16,string t17,string t18,string t19,string t20)
        {
            int rows = -1;
            MySQLConnection myConn = MySqlData.MyConn();
            try
            {
                myConn.Open();
                //设置字符集
                MySQLCommand MyCommand = new MySQLCommand("set names gb2312", myConn);
                MyCommand.ExecuteNonQuery();
                string sql = string.Empty;
                // Editing an existing record goes through UpDateDZInfo, which matches on uid.
                sql = "insert into company_dz(uid,provinceid,email,isshow,keywords,keywords2,keywords3,keywords4,keywords5,keywords6,keywords7,keywords8,keywords9,keywords10,keywords11,keywords12,keywords13,keywords14,keywords15,keywords16,keywords17,keywords18,keywords19,keywords20) values(" + userid + ",'" + SqlSafe.Esc(provinceID) + "','" + SqlSafe.Esc(email) + "'," + isshow + ",'" + SqlSafe.Esc(t1) + "','" + SqlSafe.Esc(t2) + "','" + SqlSafe.Esc(t3) + "','" + SqlSafe.Esc(t4) + "','" + SqlSafe.Esc(t5) + "','" + SqlSafe.Esc(t6) + "','" + SqlSafe.Esc(t7) + "','" + SqlSafe.Esc(t8) + "','" + SqlSafe.Esc(t9) + "','" + SqlSafe.Esc(t10) + "','" + SqlSafe.Esc(t11) + "','" + SqlSafe.Esc(t12) + "','" + SqlSafe.Esc(t13) + "','" + SqlSafe.Esc(t14) + "','" + SqlSafe.Esc(t15) + "','" + SqlSafe.Esc(t16) + "','" + SqlSafe.Esc(t17) + "','" + SqlSafe.Esc(t18) + "','" + SqlSafe.Esc(t19) + "','" + SqlSafe.Esc(t20) + "')";
                MyCommand = new MySQLCommand(sql, myConn);
                rows = MyCommand.ExecuteNonQuery();
            }
            catch
            {
                rows = -1;
            }
            finally
            {
                myConn.Close();
            }
            return rows;
        }
        #endregion

        #region 更新订制记录
        /// <summary>
        /// Overwrites provinceid, email, isshow and all 20 keyword columns of the row with this
        /// uid. A return of 0 can mean no row has this uid, and -1 means an exception occurred.
        /// </summary>
        public static int UpDateDZInfo(int userid, string provinceID, string email, int isshow, string t1, string t2, string t3, string t4, string t5, string t6, string t7, string t8, string t9, string t10, string t11, string t12, string t13, string t14, string t15, string t16, string t17, string t18, string t19, string t20)
        {
            int rows = -1;
            MySQLConnection myConn = MySqlData.MyConn();
            try
            {
                myConn.Open();
                //设置字符集
                MySQLCommand MyCommand = new MySQLCommand("set names gb2312", myConn);
                MyCommand.ExecuteNonQuery();
                string sql = string.Empty;
                sql = "update company_dz set provinceid='" + SqlSafe.Esc(provinceID) + "',email='" + SqlSafe.Esc(email) + "',isshow=" + isshow + ",keywords='" + SqlSafe.Esc(t1) + "',keywords2='" + SqlSafe.Esc(t2) + "',keywords3='" + SqlSafe.Esc(t3) + "',keywords4='" + SqlSafe.Esc(t4) + "',keywords5='" + SqlSafe.Esc(t5) + "',keywords6='" + SqlSafe.Esc(t6) + "',keywords7='" + SqlSafe.Esc(t7) + "',keywords8='" + SqlSafe.Esc(t8) + "',keywords9='" + SqlSafe.Esc(t9) + "',keywords10='" + SqlSafe.Esc(t10) + "',keywords11='" + SqlSafe.Esc(t11) + "',keywords12='" + SqlSafe.Esc(t12) + "',keywords13='" + SqlSafe.Esc(t13) + "',keywords14='" + SqlSafe.Esc(t14) + "',keywords15='" + SqlSafe.Esc(t15) + "',keywords16='" + SqlSafe.Esc(t16) + "',keywords17='" + SqlSafe.Esc(t17) + "',keywords18='" + SqlSafe.Esc(t18) + "',keywords19='" + SqlSafe.Esc(t19) + "',keywords20='" + SqlSafe.Esc(t20) + "' where uid=" + userid + "";
                MyCommand = new MySQLCommand(sql, myConn);
                rows = MyCommand.ExecuteNonQuery();
            }
            catch
            {
                rows = -1;
            }
            finally
            {
                myConn.Close();
            }
            return rows;
        }
        #endregion

        #region 查询订制记录
        /// <summary>
        /// The catch is empty, so on failure the DataSet comes back non-null but possibly without
        /// any table. Callers reading Tables[0] must check Tables.Count first.
        /// </summary>
        public static DataSet SelectDZInfo(int userid)
        {
            DataSet DS = new DataSet();
            MySQLConnection MyConn = MySqlData.MyConn();
            try
            {
                MyConn.Open();
                //设置字符集
                MySQLCommand MyCommand = new MySQLCommand("set names gb2312", MyConn);
                MyCommand.ExecuteNonQuery();
                string sql = string.Empty;
                sql = "select uid,provinceid,email,isshow,keywords,keywords2,keywords3,keywords4,keywords5,keywords6,keywords7,keywords8,keywords9,keywords10,keywords11,keywords12,keywords13,keywords14,keywords15,keywords16,keywords17,keywords18,keywords19,keywords20 from company_dz where uid=" + userid + "";
                MySQLDataAdapter MyAdapter = new MySQLDataAdapter(sql, MyConn);
                DataTable DT = new DataTable();
                MyAdapter.Fill(DT);
                DS.Tables.Add(DT);
            }
            catch
            {
            }
            finally
            {
                MyConn.Close();
            }
            return DS;
        }
        #endregion
    }

    /// <summary>
    /// 拼接SQL时对取值进行转义和校验
    /// </summary>
    internal static class SqlSafe
    {
        /// <summary>
        /// Returns null or empty input unchanged. Otherwise it doubles each backslash and then puts
        /// a backslash before each single quote, so it's becomes it\'s and a\b becomes a\\b. The
        /// order matters: escaping quotes first would let the second pass double the backslash just
        /// added and leave the quote bare.
        /// </summary>
        public static string Esc(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        /// Returns the value unchanged when every character is a digit, comma, space or hyphen, and
        /// throws ArgumentException at the first other character; null and empty pass through. For
        /// example, "3, 12" passes and "3;12" throws. The callers in this document rely on their
        /// catch blocks to turn that exception into null.
        /// </summary>
        public static string NumList(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                foreach (char ch in value)
                {
                    if ((ch < '0' || ch > '9') && ch != ',' && ch != ' ' && ch != '-')
                    {
                        throw new ArgumentException("value");
                    }
                }
            }
            return value;
        }
    }
}
