/*
 * Checks the paging queries that list tender, purchase, winning-bid and proposed-project rows for
 * a user's subscription, plus the law and free-info pages and the weekly summary. Db.Subscribe
 * appends the group number to each keyword, so a row titled with word + i matches only group i's
 * page. The four pages are tested in a loop through the parallel arrays below, and every seeded
 * title carries a fresh word so only this test's rows can match.
 */
using System.Data;
using System.Linq;
using ObtaTo;
using Xunit;

namespace Tests.ObtaTo
{
    public class PageTests
    {
        private delegate DataSet Page(int pagesize, int pageindex, string username, ref int recordcount);

        private delegate DataSet PlainPage(int pagesize, int pageindex, ref int recordcount);

        // the four subscription pages, in the order of the keyword groups, with their table, the typeid of their rows and its label
        private static readonly Page[] pages = { CompanyZbxxDAL.CompanyZbxxPage, CompanyQgxxDAL.CompanyQgxxPage, CompanyZbxxDAL.CompanyZhongbxxPage, CompanyNjxxDAL.CompanyNjxxPage };
        /// <summary>
        /// Parallel to pages. Tender and winning-bid rows share company_zbxx and differ only by
        /// typeid 20.
        /// </summary>
        private static readonly string[] tables = { "company_zbxx", "company_qgxx", "company_zbxx", "company_njxx" };
        private static readonly int[] types = { 5, 5, 20, 5 };
        /// <summary>
        /// The expected TypeName label for each page. The purchase page is not checked.
        /// </summary>
        private static readonly string[] labels = { "[工程类]", null, "[中标类]", "[工程类]" };

        /// <summary>
        /// The count starts at -1 so a page method that never sets it is caught by the count
        /// assertions.
        /// </summary>
        private static DataTable List(Page page, int pagesize, int pageindex, string username, out int total)
        {
            int count = -1;
            DataTable table = page(pagesize, pageindex, username, ref count).Tables[0];
            total = count;
            return table;
        }

        private static void AssertLabels(int i, DataTable table)
        {
            if (labels[i] != null)
            {
                Assert.All(table.Rows.Cast<DataRow>(), r => Assert.Equal(labels[i], r["TypeName"]));
            }
        }

        [Fact]
        public void SubscribedPagesListTheMatchingRowsAndCountThem()
        {
            string name = Db.Word(), w = Db.Word();
            Db.Subscribe(Db.User(name), "11", w);
            for (int i = 0; i < 4; i++)
            {
                for (int n = 1; n <= 3; n++)
                {
                    // Three matching rows in province 11 per group, plus one in province 12 that
                    // must not be listed.
                    Db.Post(tables[i], "标题" + n + w + i, types[i]);
                }
                Db.Post(tables[i], "外省" + w + i, types[i], province: 12);
            }
            // A typeid-20 row matching group 0's keyword must stay off the tender page. It also
            // does not match the winning-bid page's keyword, which ends in 2.
            Db.Post("company_zbxx", "中标" + w + 0, 20);
            for (int i = 0; i < 4; i++)
            {
                int total;
                DataTable first = List(pages[i], 2, 1, name, out total);
                // With page size 2, the first page holds the two later-inserted rows and the total
                // still counts all three; page 2 holds the remaining one.
                Assert.Equal(new[] { "标题3" + w + i, "标题2" + w + i }, Db.Titles(first));
                Assert.Equal(3, total);
                AssertLabels(i, first);
                Assert.Equal(new[] { "标题1" + w + i }, Db.Titles(List(pages[i], 2, 2, name, out total)));
            }
        }

        [Fact]
        public void WithoutAMatchingSubscriptionPagesFallBackToTheWeekAndCountWhatTheyList()
        {
            // One user has no subscription, and the other has a keyword that matches nothing, so
            // both take the fallback listing.
            string none = Db.Word(), other = Db.Word(), w = Db.Word();
            Db.User(none);
            Db.Subscribe(Db.User(other), "11", Db.Word());
            for (int i = 0; i < 4; i++)
            {
                Db.Post(tables[i], "甲" + w + i, types[i]);
                Db.Post(tables[i], "乙" + w + i, types[i]);
            }
            for (int i = 0; i < 4; i++)
            {
                foreach (string user in new[] { none, other })
                {
                    int total;
                    // A page size far beyond the data lists everything, so the reported total must
                    // equal the rows listed.
                    DataTable all = List(pages[i], 100000, 1, user, out total);
                    Assert.Equal(total, all.Rows.Count);
                    // The row posted last, 乙, comes first, and with page size 1 the second page is
                    // the earlier row, 甲.
                    Assert.Equal("乙" + w + i, all.Rows[0]["title"]);
                    DataTable second = List(pages[i], 1, 2, user, out total);
                    Assert.Equal(new[] { "甲" + w + i }, Db.Titles(second));
                    AssertLabels(i, all);
                    AssertLabels(i, second);
                }
            }
        }

        [Fact]
        public void ASectionWithoutKeywordsListsTheSubscribedProvince()
        {
            string name = Db.Word(), w = Db.Word();
            int province = Db.Id();
            // Only keywords6 is set. By Db.Subscribe's numbering that is group 1's first keyword,
            // so groups 0, 2 and 3 have no keywords.
            Db.Scalar("insert into company_dz(uid,provinceid,keywords6) values(@p0,@p1,@p2)", Db.User(name), province.ToString(), Db.Word());
            for (int i = 0; i < 4; i++)
            {
                Db.Post(tables[i], "本省" + w + i, types[i], province: province);
                Db.Post(tables[i], "外省" + w + i, types[i]);
            }
            // These keyword-less groups list the subscribed province's rows. The province is a
            // fresh id, so exactly the one seeded row matches.
            foreach (int i in new[] { 0, 2, 3 })
            {
                int total;
                Assert.Equal(new[] { "本省" + w + i }, Db.Titles(List(pages[i], 10, 1, name, out total)));
                Assert.Equal(1, total);
            }
        }

        [Fact]
        public void KeywordTwoBringsInNoHiddenOrOlderRows()
        {
            string name = Db.Word(), k1 = Db.Word(), k2 = Db.Word();
            // k1 and k2 become keywords 1 and 2 of every group, for example columns keywords6 and
            // keywords7 for group 1.
            Db.Subscribe(Db.User(name), "11", k1, k2);
            for (int i = 0; i < 4; i++)
            {
                Db.Post(tables[i], "一" + k1 + i, types[i]);
                Db.Post(tables[i], "二" + k2 + i, types[i]);
                // These rows match k2 but are hidden, ten days old or in another province, so none
                // of them may appear.
                Db.Post(tables[i], "隐藏" + k2 + i, types[i], ishidden: 1);
                Db.Post(tables[i], "旧" + k2 + i, types[i], daysAgo: 10);
                Db.Post(tables[i], "外省" + k2 + i, types[i], province: 12);
            }
            for (int i = 0; i < 4; i++)
            {
                int total;
                Assert.Equal(new[] { "二" + k2 + i, "一" + k1 + i }, Db.Titles(List(pages[i], 10, 1, name, out total)));
                Assert.Equal(2, total);
            }
            // Summary takes five keywords per kind, in the group order, followed by the province.
            Assert.Equal("招标2条  求购信息2条  中标信息2条  拟建信息2条", LeftPageDAL.Summary(k1 + 0, k2 + 0, "", "", "", k1 + 1, k2 + 1, "", "", "",
                k1 + 2, k2 + 2, "", "", "", k1 + 3, k2 + 3, "", "", "", "11"));
        }

        [Fact]
        public void SummaryCountsTheWeeksRowsPerKind()
        {
            string w = Db.Word();
            Db.Post("company_zbxx", "招标" + w);
            // A row ten days old and a row from province 12 fall outside the count.
            Db.Post("company_zbxx", "招标" + w, daysAgo: 10);
            Db.Post("company_qgxx", "求购" + w);
            Db.Post("company_qgxx", "求购" + w, province: 12);
            // The typeid-20 row is counted as a winning bid, and no proposed-project keyword is
            // given, so that count is 0.
            Db.Post("company_zbxx", "中标" + w, typeid: 20);
            Db.Post("company_njxx", "拟建" + w);
            Assert.Equal("招标1条  求购信息1条  中标信息1条  拟建信息0条", LeftPageDAL.Summary("招标" + w, "", "", "", "", "求购" + w, "", "", "", "",
                "中标" + w, "", "", "", "", "", "", "", "", "", "11"));
        }

        [Fact]
        public void LawAndFreeInfoPagesListNewestFirstAndCountWhatTheyList()
        {
            string w = Db.Word();
            for (int n = 1; n <= 3; n++)
            {
                // Law rows are web_infomation entries with ty 10. Free-info rows are tender rows
                // ten days old.
                Db.Scalar("insert into web_infomation(ty,title) values(10,@p0)", "法规" + n + w);
                Db.Post("company_zbxx", "免费" + n + w, daysAgo: 10);
            }
            // A row added today must not reach the free-info page, which the first-page check
            // below confirms.
            Db.Post("company_zbxx", "新" + w);
            Db.Post("company_zbxx", "旧" + w, daysAgo: 40);
            PlainPage[] plain = { LeftPageDAL.CompanyYxclPage, CompanyMfxxDAL.CompanyMfxxPage };
            string[] prefix = { "法规", "免费" };
            for (int i = 0; i < 2; i++)
            {
                int total = -1;
                Assert.Equal(new[] { prefix[i] + 3 + w, prefix[i] + 2 + w }, Db.Titles(plain[i](2, 1, ref total).Tables[0]));
                // Only the first row of page 2 is checked, because rows from other tests can
                // follow it.
                Assert.Equal(new[] { prefix[i] + 1 + w }, Db.Titles(plain[i](2, 2, ref total).Tables[0]).Take(1));
                int listed = plain[i](100000, 1, ref total).Tables[0].Rows.Count;
                Assert.Equal(listed, total);
            }
        }
    }
}
