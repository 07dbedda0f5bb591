/*
 * Checks posting into the four info tables, listing a user's own posts with their approval label,
 * editing and deleting them, and the newest-row lists behind the front-page blocks. Rows are
 * seeded through Db with fresh words and uids, so only this test's rows match the lookups. Where
 * the front-page blocks list all rows, each block is checked right after its row is posted so that
 * row is the newest.
 */
using System;
using System.Data;
using System.Linq;
using ObtaTo;
using Xunit;

namespace Tests.ObtaTo
{
    public class PostTests
    {
        [Fact]
        public void AddInfoPostsIntoTheFourTablesUnapproved()
        {
            int uid = Db.User(Db.Word());
            string title = "招标公告" + Db.Word();
            for (int t = 0; t < 4; t++)
            {
                // The last argument picks the table. In the order of the mine array, 0 to 3 are
                // tenders, trades, purchases and proposed projects.
                Assert.Equal(1, UserLoginDAL.AddInfo(uid, 11, 1101, 5, title + t, "内容 it's \\", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), t.ToString()));
            }
            Func<string, DataSet>[] mine = { MyxxDAL.MYZbxxInfo, MyxxDAL.MYJyxxInfo, MyxxDAL.MYQgxxInfo, MyxxDAL.MYNjxxInfo };
            for (int t = 0; t < 4; t++)
            {
                DataRow row = mine[t](uid.ToString()).Tables[0].Rows.Cast<DataRow>().Single();
                // New posts read back as 未审核 (unapproved), and the apostrophe and backslash in the
                // content survive.
                Assert.Equal(new object[] { title + t, "内容 it's \\", "未审核" }, new[] { row["title"], row["content"], row["isshowname"] });
            }
        }

        [Fact]
        public void MyPostsAreListedUpdatedAndDeleted()
        {
            int uid = Db.User(Db.Word());
            string w = Db.Word();
            Db.Post("company_zbxx", "招标" + w, uid: uid);
            // The hidden row is not listed, which Single below enforces.
            Db.Post("company_zbxx", "隐藏" + w, uid: uid, ishidden: 1);
            int qg = Db.Post("company_qgxx", "求购" + w, uid: uid, isshow: 0);
            Db.Post("company_jyxx", "交易" + w, uid: uid);
            int nj = Db.Post("company_njxx", "拟建" + w, uid: uid);
            DataRow zb = MyxxDAL.MYZbxxInfo(uid.ToString()).Tables[0].Rows.Cast<DataRow>().Single();
            // Rows with isshow 1 are labelled 已审核 (approved), and isshow 0 gives 未审核.
            Assert.Equal(new object[] { "招标" + w, "已审核" }, new[] { zb["title"], zb["isshowname"] });
            Assert.Equal("未审核", MyxxDAL.MYQgxxInfo(uid.ToString()).Tables[0].Rows[0]["isshowname"]);
            Assert.Equal("交易" + w, MyxxDAL.MYJyxxInfo(uid.ToString()).Tables[0].Rows[0]["title"]);

            Assert.Equal(1, MyxxDAL.UpdateInfo(qg, "改" + w, "新内容", "company_qgxx"));
            // Repeating the same update answers 0, so the result counts rows actually changed, not
            // rows matched.
            Assert.Equal(0, MyxxDAL.UpdateInfo(qg, "改" + w, "新内容", "company_qgxx"));
            DataRow qgRow = MyxxDAL.MYQgxxInfo(uid.ToString()).Tables[0].Rows[0];
            Assert.Equal(new object[] { "改" + w, "新内容" }, new[] { qgRow["title"], qgRow["content"] });

            Assert.Equal("拟建" + w, MyxxDAL.MYNjxxInfo(uid.ToString()).Tables[0].Rows[0]["title"]);
            // DelInfo runs the SQL it is given and answers true on success.
            Assert.True(MyxxDAL.DelInfo("delete from company_njxx where id=" + nj));
            Assert.Empty(MyxxDAL.MYNjxxInfo(uid.ToString()).Tables[0].Rows);
        }

        [Fact]
        public void FrontPageBlocksShowTheNewestVisibleRows()
        {
            string w = Db.Word();
            string longTitle = "二十个字以上的工程招标公告" + w;
            Db.Post("company_zbxx", longTitle);
            Db.Post("company_zbxx", "隐藏" + w, ishidden: 1);
            // The hidden row is newer but skipped, and titles are cut to their first 20
            // characters.
            Assert.Equal(longTitle.Substring(0, 20), CompanyZbxxDAL.CompanyZbxxInfo(0).Tables[0].Rows[0]["title"]);
            Db.Post("company_zbxx", "中标" + w, typeid: 20);
            Db.Post("company_zbxx", "招标" + w);
            // Argument 1 selects winning-bid rows, so the newer typeid-5 row is not first.
            Assert.Equal("中标" + w, CompanyZbxxDAL.CompanyZbxxInfo(1).Tables[0].Rows[0]["title"]);
            Db.Post("company_zbxx", "免费" + w, daysAgo: 10);
            // The free-info block takes rows older than the week, so the ten-day-old row leads.
            Assert.Equal("免费" + w, CompanyMfxxDAL.CompanyMfxxInfo().Tables[0].Rows[0]["title"]);
            Db.Post("company_qgxx", "求购" + w);
            Assert.Equal("求购" + w, CompanyQgxxDAL.CompanyQgxxInfo().Tables[0].Rows[0]["title"]);
            Db.Post("company_njxx", "拟建" + w);
            Assert.Equal("拟建" + w, CompanyNjxxDAL.CompanyNjxxInfo().Tables[0].Rows[0]["title"]);

            Db.Scalar("insert into web_infomation(ty,title,content) values(11,@p0,'内容'),(10,@p1,'内容')", "资讯" + w, "法规" + w);
            // TjInfo lists ty 11 entries, and CompanyYxclInfo lists ty 10 entries with sendtime
            // rendered as today's date text.
            Assert.Equal("资讯" + w, LeftPageDAL.TjInfo().Tables[0].Rows[0]["title"]);
            DataRow law = LeftPageDAL.CompanyYxclInfo().Tables[0].Rows[0];
            Assert.Equal(new[] { "法规" + w, Db.Scalar("select cast(curdate() as char)") }, new[] { law["title"], law["sendtime"] });

            // Start and end are stored as epoch seconds, and AdsInfo returns them formatted as
            // yyyy-MM-dd.
            Db.Scalar("insert into web_ads(filename,linkurl,startdate,enddate,ty) values(@p0,'http://127.0.0.1/',1699963200,1702555200,17)", "广告" + w);
            try
            {
                DataRow ad = LeftPageDAL.AdsInfo().Tables[0].Rows.Cast<DataRow>().Single(r => (string)r["filename"] == "广告" + w);
                Assert.Equal(new object[] { "2023-11-14", "2023-12-14" }, new[] { ad["startdate"], ad["enddate"] });
            }
            finally
            {
                // The fixed ad row is removed even if an assertion fails, so it does not linger in
                // web_ads.
                Db.Scalar("delete from web_ads where filename=@p0", "广告" + w);
            }
        }
    }
}
