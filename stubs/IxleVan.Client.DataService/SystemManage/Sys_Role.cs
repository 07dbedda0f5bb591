// Replacement for the remote data service's server, in process: the role service Sys_Role, menus
// for role editing from SYS_GNCD and the menu grants by organisation in SYS_JGCD.
using System.Data;

namespace IxleVan.Client.DataService.SystemManage
{
    /// <summary>
    /// 角色数据服务
    /// </summary>
    public class Sys_Role
    {
        #region 功能菜单

        /// <summary>
        /// 全部功能菜单
        /// </summary>
        public DataSet Sys_Role_GetGncdData()
        {
            return new Sys_Menu().Sys_Menu_GetAllMenuData();
        }

        /// <summary>
        /// 授予某机构的功能菜单
        /// </summary>
        public DataSet Sys_Role_GetGncdDataByJgbm(string JGBM)
        {
            return DataServiceDb.Answer(delegate
            {
                return DataServiceDb.Query("SELECT g.* FROM SYS_GNCD g JOIN SYS_JGCD j ON j.MCODE = g.MCODE WHERE j.JGBM=@p0 ORDER BY g.MCODE", JGBM);
            });
        }

        #endregion
    }
}
