// Replacement for the remote data service's server, in process: the organisation service
// Sys_Company against table SYS_JGXX (JGBM, JGMC, SJJGBM; roots have SJJGBM '0').
using System.Data;

namespace IxleVan.Client.DataService.SystemManage
{
    /// <summary>
    /// 机构数据服务
    /// </summary>
    public class Sys_Company
    {
        #region 机构

        /// <summary>
        /// 机构名称，没有该机构时为""
        /// </summary>
        public string Sys_Company_GetJGMCbyJGBM(string JGBM)
        {
            return DataServiceDb.Scalar("SELECT JGMC FROM SYS_JGXX WHERE JGBM=@p0", JGBM);
        }

        /// <summary>
        /// 全部机构：JGBM、JGMC、SJJGBM
        /// </summary>
        public DataSet Sys_Company_GetAllCompanyData()
        {
            return DataServiceDb.Answer(delegate
            {
                return DataServiceDb.Query("SELECT JGBM, JGMC, SJJGBM FROM SYS_JGXX ORDER BY JGBM");
            });
        }

        /// <summary>
        /// 全部机构，供树列表：JGBM、JGMC、SJJGBM
        /// </summary>
        public DataSet Sys_Company_GetAllCompanyDataOfChnColumnWithTreeList()
        {
            return Sys_Company_GetAllCompanyData();
        }

        /// <summary>
        /// 全部机构，中文列名：机构编码、机构名称，以及 SJJGBM
        /// </summary>
        public DataSet Sys_Company_GetAllCompanyDataOfChnColumn()
        {
            return DataServiceDb.Answer(delegate
            {
                return DataServiceDb.Query("SELECT JGBM AS 机构编码, JGMC AS 机构名称, SJJGBM FROM SYS_JGXX ORDER BY JGBM");
            });
        }

        #endregion
    }
}
