/*
 * Runs the unread-message check through one cycle for operator 000003 of 010101: clear, send, mark
 * read, then send to the company. Each assertion depends on rows left by the steps before it.
 */
using IxleVan.Client.BLL;
using Tests.ObtaTo;
using Xunit;
using static Tests.ClientBLL.DataServiceSession;

namespace Tests.ClientBLL
{
    /// <summary>
    /// J11: the unread-message check and messages sent to users and to a company, for the seed
    /// operator wangwu (000003 of 010101).
    /// </summary>
    public class DataServiceMessageTests
    {
        [Fact]
        public void SentMessagesShowAsUnreadUntilRead()
        {
            User("000003", "010101");
            // Clears earlier messages so the first check starts with none unread.
            Db.Sql("DELETE FROM SYS_XX WHERE JS_RYBM = @p0", "000003");
            Assert.False(CALRORA_MessageHelper.MessageInitializeToShow());

            Assert.True(CALRORA_MessageHelper.SendMessageToUser(new[] { "000001", "000003" }, "通知", "下午开会", "1", "Y"));
            Assert.True(CALRORA_MessageHelper.MessageInitializeToShow());

            // With every row marked read, only the company send below can make the last check
            // true.
            Db.Sql("UPDATE SYS_XX SET YD_BZ = 'Y' WHERE JS_RYBM = @p0", "000003");
            Assert.False(CALRORA_MessageHelper.MessageInitializeToShow());

            Assert.True(CALRORA_MessageHelper.SendMessageToCompany("010101", "通知", "科室例会", "1", "Y"));
            Assert.True(CALRORA_MessageHelper.MessageInitializeToShow());
        }
    }
}
