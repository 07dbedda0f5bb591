/*
 * Fetches the global configuration DataSet for an organization code and a user code. It wraps both
 * in a small XML document and passes that, with the argument "1", to Sys_Common.
 */
using System.Data;
using IxleVan.Client.DataService.SystemManage;

namespace IxleVan.Client.BLL
{
    /// <summary>
    /// 系统缓冲数据
    /// </summary>
    public class SysCacheData
    {
        /// <summary>
        /// 得到系统配置数据
        /// </summary>
        /// <param name="_JGBM"></param>
        /// <param name="_RYBM"></param>
        /// <returns></returns>
        public DataSet GetGlobalData(string _JGBM, string _RYBM)
        {
            string xmlData = string.Empty;
            xmlData = xmlData + "<IxleVan>";
            xmlData = xmlData + "  <XmlDataTable>";
            xmlData = xmlData + "    <JGBM>" + _JGBM + "</JGBM>";
            xmlData = xmlData + "    <RYBM>" + _RYBM + "</RYBM>";
            xmlData = xmlData + "  </XmlDataTable>";
            xmlData = xmlData + "</IxleVan>";
            // The DataSet comes straight from Sys_Common; this class keeps no state between calls.
            return new Sys_Common().Sys_Common_GetGlobalConfigDataByXml(xmlData, "1");
        }
    }
}
