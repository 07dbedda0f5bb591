// Replacement for the remote data service's server, in process: the menu service Sys_Menu
// against table SYS_GNCD (MCODE, MCAPTION, PCODE; roots have PCODE '0').
using System.Data;

namespace IxleVan.Client.DataService.SystemManage
{
    /// <summary>
    /// 功能菜单数据服务
    /// </summary>
    public class Sys_Menu
    {
        #region 菜单

        /// <summary>
        /// 全部菜单
        /// </summary>
        public DataSet Sys_Menu_GetAllMenuData()
        {
            return DataServiceDb.Answer(delegate
            {
                return DataServiceDb.Query("SELECT * FROM SYS_GNCD ORDER BY MCODE");
            });
        }

        /// <summary>
        /// 全部父级菜单（有下级菜单的菜单）
        /// </summary>
        public DataSet Sys_Menu_GetAllParentMenuData()
        {
            return DataServiceDb.Answer(delegate
            {
                return DataServiceDb.Query("SELECT * FROM SYS_GNCD WHERE MCODE IN (SELECT PCODE FROM SYS_GNCD) ORDER BY MCODE");
            });
        }

        #endregion
    }
}
