// The client's own data-service settings, written for this project (in the BLL assembly; the
// data-service classes of IxleVan.Client.DataService.SystemManage are in another assembly).
using IxleVan.Common.EnterpriseLibrary.Configuration;

namespace IxleVan.Client.DataService
{
    /// <summary>
    /// 公共库数据服务设置
    /// </summary>
    public static class IxleVanWebServiceHelper
    {
        /// <summary>
        /// 数据服务的数据库类型(appSettings中的IxleVanDatabaseType，如SQLSERVER)
        /// </summary>
        public static string IxleVanDatabaseType
        {
            get { return ConfigurationHelper.GetAppConfig("IxleVanDatabaseType"); }
        }
    }
}
