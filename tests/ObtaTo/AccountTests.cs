/*
 * Checks ObtaTo's account data access against the configured MySQL database: the connection
 * settings, the login-session table, the user-login result codes, user profile update and scoring,
 * area and category lookup by parent, and subscription add and update. Each test works on rows
 * keyed by a fresh Db.Word or Db.Id value, so tests do not see one another's data.
 */
using System.Configuration;
using System.Data;
using System.Linq;
using MySQLDriverCS;
using ObtaTo;
using Xunit;

namespace Tests.ObtaTo
{
    public class AccountTests
    {
        [Fact]
        public void ConnectionComesFromTheSettings()
        {
            MySQLConnection conn = MySqlData.MyConn();
            conn.Open();
            Assert.Equal(ConfigurationManager.AppSettings["dataname"], new MySQLCommand("select database()", conn).ExecuteScalar());
            // user() returns "name@host", so only the name part before the @ is compared.
            Assert.StartsWith(ConfigurationManager.AppSettings["user"] + "@", (string)new MySQLCommand("select user()", conn).ExecuteScalar());
            conn.Close();
        }

        [Fact]
        public void LoginTableRecordsTheUserOnceAndDropsIt()
        {
            string name = Db.Word();
            // The first call records the name and answers 0. Later calls answer 1 until kickUser
            // removes it. kickUser answers 1 when it removes a row and 0 when there is none.
            Assert.Equal(0, UserLoginDAL.loginExists(name));
            Assert.Equal(1, UserLoginDAL.loginExists(name));
            Assert.Equal(1, UserLoginDAL.kickUser(name));
            Assert.Equal(0, UserLoginDAL.kickUser(name));
            Assert.Equal(0, UserLoginDAL.loginExists(name));
        }

        [Fact]
        public void UserLoginAnswersNoUserWrongPasswordOrRightWithUid()
        {
            string name = "用户" + Db.Word();
            int uid = Db.User(name, "密码a");
            string got = null;
            // Result codes are 1 for an unknown user, 2 for a wrong password and 3 for success.
            // The password comparison is case-sensitive, since "密码A" fails against "密码a".
            Assert.Equal(1, UserLoginDAL.userLogin("无" + name, "密码a", ref got));
            Assert.Equal(2, UserLoginDAL.userLogin(name, "密码A", ref got));
            // The ref value is left untouched on failure and receives the uid only on success.
            Assert.Null(got);
            Assert.Equal(3, UserLoginDAL.userLogin(name, "密码a", ref got));
            Assert.Equal(uid.ToString(), got);
        }

        [Fact]
        public void UserInfoIsUpdatedReadAndScored()
        {
            string name = Db.Word();
            Db.User(name);
            // The profile score is 0 for a bare user and 100 once every profile field is filled.
            Assert.Equal(0, LeftPageDAL.UserInfoSummary(name));
            Assert.Equal(1, UserLoginDAL.UpDateUserInfo(name, "某某建设公司", "张三", "13800000000", "010-1", "010-2", "12345", "北京路1号",
                "a@b.cn", "http://127.0.0.1/", "公司简介 it's \\", "11", "1101"));
            DataRow row = UserLoginDAL.GetUserInfo(name).Tables[0].Rows[0];
            Assert.Equal("某某建设公司", row["name"]);
            // An apostrophe and a backslash in the text come back unchanged.
            Assert.Equal("公司简介 it's \\", row["content"]);
            Assert.Equal("1101", row["cityid"]);
            Assert.Equal(100, LeftPageDAL.UserInfoSummary(name));
        }

        [Fact]
        public void AreasAndCategoriesComeByTheirParent()
        {
            int p = Db.Id();
            // One province row with pid 0 and two child rows under it, all with fresh ids.
            Db.Scalar("insert into type_city(id,pid,name) values(@p0,0,'河北省'),(@p1,@p0,'石家庄'),(@p2,@p0,'唐山')", p, p + 1, p + 2);
            DataRow[] provinces = UserLoginDAL.GetArea("0").Tables[0].Rows.Cast<DataRow>().ToArray();
            // Asking for parent "0" returns only top-level rows.
            Assert.All(provinces, r => Assert.Equal(0, r["pid"]));
            Assert.Contains(provinces, r => (int)r["id"] == p && (string)r["name"] == "河北省");
            // Names are sorted so the check does not depend on the order the rows come back.
            Assert.Equal(new[] { "唐山", "石家庄" }, UserLoginDAL.GetArea(p.ToString()).Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["name"]).OrderBy(n => n));
            // The category row's pid equals its own id, and GetCartegory finds it by that value.
            Db.Scalar("insert into type_other(id,pid,name) values(@p0,@p0,'工程类')", p);
            Assert.Equal("工程类", UserLoginDAL.GetCartegory(p.ToString()).Tables[0].Rows[0]["name"]);
        }

        [Fact]
        public void SubscriptionIsAddedUpdatedAndFoundByUserName()
        {
            string name = Db.Word();
            int uid = Db.User(name);
            // The first keyword argument lands in column keywords and the last one in keywords20.
            Assert.Equal(1, UserLoginDAL.AddDZInfo(uid, "11,12", "a@b.cn", 1, "钢材", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "水泥"));
            DataRow row = UserLoginDAL.SelectDZInfo(uid).Tables[0].Rows[0];
            Assert.Equal(new object[] { "11,12", "钢材", "水泥" }, new[] { row["provinceid"], row["keywords"], row["keywords20"] });
            // An update overwrites every keyword column, so keywords becomes "" and only keywords2
            // holds a value.
            Assert.Equal(1, UserLoginDAL.UpDateDZInfo(uid, "13", "a@b.cn", 1, "", "玻璃", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ""));
            DataSet ds = new DataSet();
            // Lookup goes by user name through to the subscription. It answers true when found and
            // false for an unknown name.
            Assert.True(LeftPageDAL.GetDzByUserCode(name, ref ds));
            row = ds.Tables[0].Rows[0];
            Assert.Equal(new object[] { "13", "", "玻璃", "" }, new[] { row["provinceid"], row["keywords"], row["keywords2"], row["keywords20"] });
            ds = new DataSet();
            Assert.False(LeftPageDAL.GetDzByUserCode("无" + name, ref ds));
        }
    }
}
