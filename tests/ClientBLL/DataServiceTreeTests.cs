/*
 * Builds organisation, operator and menu listings with CALRORA_Date_Handle from data-service seed
 * data, and checks their order and display text. The organisation trees list each parent before
 * its children. Display names get a "|" and one dash per level below the root. The menu listings
 * read a menu set that the test caches after logging in user 000001 of company 0101.
 */
using System.Data;
using IxleVan.Client.BLL;
using IxleVan.Client.DataService.SystemManage;
using Xunit;
using static Tests.ClientBLL.DataServiceSession;

namespace Tests.ClientBLL
{
    /// <summary>
    /// J14: organisation, user and menu trees of CALRORA_Date_Handle from the data service. Seed
    /// organisations: 01 市卫生局 > 0101 第一人民医院 > 010101 内科, and 01 > 0102 中医院.
    /// </summary>
    public class DataServiceTreeTests
    {
        /// <summary>
        /// Depth-first order: the root, the first hospital, its department, then the second
        /// hospital.
        /// </summary>
        private static readonly string[] FullTree = { "01", "0101", "010101", "0102" };

        [Fact]
        public void OrganisationAndUserTrees()
        {
            Assert.Equal(new[] { "市卫生局", "|—第一人民医院", "|——内科", "|—中医院" }, Column(Quiet(() => CALRORA_Date_Handle.TreeViewToCreate_JGBM("")), "JGMC"));
            // Starting at 0101 returns that organisation and its descendants, and nothing else.
            Assert.Equal(new[] { "0101", "010101" }, Column(Quiet(() => CALRORA_Date_Handle.Range_JGBM("0101")), "JGBM"));
            // This variant names its columns in Chinese, so the codes are read from 机构编码.
            Assert.Equal(FullTree, Column(Quiet(() => CALRORA_Date_Handle.Range_Chinese_JGBMNoTreeList("")), "机构编码"));
            // Operators are collected from 01 and from every organisation beneath it.
            Assert.Equal(new[] { "000001", "000002", "000003" }, Column(Quiet(() => CALRORA_Date_Handle.Range_JGBM_All_CZRY("01")), "RYBM"));
        }

        /// <summary>Slip at 463: the name was passed as the parent code, losing the third level.</summary>
        [Fact]
        public void ChineseTreeKeepsTheThirdLevelOfTheFullTree()
        {
            Assert.Equal(FullTree, Column(Quiet(() => CALRORA_Date_Handle.Range_Chinese_JGBM("")), "JGBM"));
        }

        /// <summary>Slip at 483: the recursion wrote 机构编码/机构名称 columns into the JGBM/JGMC table.</summary>
        [Fact]
        public void ChineseTreeOfOneOrganisationReachesTheThirdLevel()
        {
            DataTable tree = Quiet(() => CALRORA_Date_Handle.Range_Chinese_JGBM("01"));
            Assert.Equal(FullTree, Column(tree, "JGBM"));
            Assert.Equal("内科", tree.Rows[2]["JGMC"]);
        }

        [Fact]
        public void MenuTreeAndMenuListsForRoleAndCompanyEditing()
        {
            User("000001", "0101");
            DataSet menus = new Sys_Menu().Sys_Menu_GetAllMenuData();
            // The menu table gets this name before it is cached under DN_CALRORA_SYS_GNCD.
            menus.Tables[0].TableName = "CALRORA_SYS_GNCD";
            GetSysCacheItem.SetCacheData(GetSysCacheItem.DN_CALRORA_SYS_GNCD, menus);

            Assert.Equal(new[] { "外部系统", "系统管理", "|—用户管理", "|—日志查询", "业务管理", "|—门诊登记" },
                Column(Quiet(() => CALRORA_Date_Handle.TreeViewToCreate_SYS_GNCD()), "MCAPTION"));
            // Company 0101 receives only some menu codes, while "0000" receives every menu.
            Assert.Equal(new[] { "XT", "XT01", "YW", "YW01" }, Column(Quiet(() => CALRORA_Date_Handle.getRoleManageOfMenuData("0101")), "MCODE"));
            DataTable all = Quiet(() => CALRORA_Date_Handle.getRoleManageOfMenuData("0000"));
            // For "0000", each caption gets two spaces and then bracketed tags for flags such as
            // external, offline or hidden.
            Assert.Equal(new[] { "外部系统  --[外部系统菜单]", "系统管理  ", "用户管理  ", "日志查询  --[离线]--[隐藏]", "业务管理  ", "门诊登记  " }, Column(all, "MCAPTION"));
            // The company-edit list contains only the two top-level business menus, each padded
            // with three spaces.
            Assert.Equal(new[] { "系统管理   ", "业务管理   " }, Column(Quiet(() => CALRORA_Date_Handle.getCompanyEditOfMenuData()), "MCAPTION"));
        }
    }
}
