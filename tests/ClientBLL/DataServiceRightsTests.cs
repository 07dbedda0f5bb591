/*
 * Tests right checks against a rights DataSet put in the cache by hand, and
 * PriorityManager.GetSubFun against a MenuQX table built from the menu service's rows. Each right
 * table is a single-column or two-column table named as the utility expects.
 */
using System.Data;
using IxleVan.Client.BLL;
using IxleVan.Client.DataService.SystemManage;
using Xunit;
using static Tests.ClientBLL.DataServiceSession;

namespace Tests.ClientBLL
{
    /// <summary>
    /// J12: the current user's rights as the host caches them after login, with the menus of the
    /// data service.
    /// </summary>
    public class DataServiceRightsTests
    {
        /// <summary>
        /// With a null set it returns a standalone named table; otherwise it adds the table to the
        /// set.
        /// </summary>
        private static DataTable Table(DataSet set, string name, params string[] columns)
        {
            DataTable table = set == null ? new DataTable(name) : set.Tables.Add(name);
            foreach (string column in columns)
            {
                table.Columns.Add(column);
            }
            return table;
        }

        [Fact]
        public void ControlMenuAndSubsystemRightsAndSubFunctions()
        {
            User("000001", "0101");
            DataSet right = new DataSet();
            // A control right pairs the control name with a menu code, so the same control under
            // XT02 is refused.
            Table(right, "CALRORA_User_Control_Right", "KJNM", "MCODE").Rows.Add("btnSave", "XT01");
            Table(right, "CALRORA_User_Menu_Right", "MCODE").Rows.Add("XT01");
            Table(right, "CALRORA_User_SubSys_Right", "MCODE").Rows.Add("XT");
            GetSysCacheItem.SetCacheData(GetSysCacheItem.DN_CALRORA_Current_User_Right, right);

            Assert.True(CALRORA_Utility.CheckUserControlIsExist("btnSave", "XT01"));
            Assert.False(CALRORA_Utility.CheckUserControlIsExist("btnSave", "XT02"));
            Assert.True(CALRORA_Utility.CheckUserMenuIsExist("XT01"));
            Assert.False(CALRORA_Utility.CheckUserMenuIsExist("YW01"));
            Assert.True(CALRORA_Utility.CheckSubSystemIsExist("XT"));
            Assert.False(CALRORA_Utility.CheckSubSystemIsExist("YW"));

            DataTable menuQX = Table(null, "MenuQX", "menu", "menu_parent", "fcode", "ftype", "menu_name", "dll", "proc_name", "miorder", "icon");
            foreach (DataRow menu in new Sys_Menu().Sys_Menu_GetAllMenuData().Tables[0].Rows)
            {
                // ftype is "0" for top-level menus, whose PCODE is "0", and "1" for all others.
                menuQX.Rows.Add(menu["MCODE"], menu["PCODE"], menu["FCODE"], menu["PCODE"].ToString() == "0" ? "0" : "1", menu["MCAPTION"], menu["MODULE"], menu["ENTRY"], menu["MIORDER"], "");
            }
            // Only the second menu row's fcode is overwritten; the following GetSubFun assertions
            // are built on this change.
            menuQX.Rows[1]["fcode"] = "F_XT";
            GetSysCacheItem.SetCacheData(GetSysCacheItem.DN_MenuQX, menuQX);

            PriorityManager priority = new PriorityManager();
            Assert.Equal(new[] { "XT", "XT01", "XT02" }, Column(priority.GetSubFun("fcode", "F_LOG"), "menu"));
            Assert.Equal(new[] { "YW", "YW01" }, Column(priority.GetSubFun("menu", "YW"), "menu"));
            // A code with no match gives null rather than an empty table.
            Assert.Null(priority.GetSubFun("fcode", "F_NONE"));
        }
    }
}
