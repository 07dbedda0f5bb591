/*
 * Queries and sends messages through Sys_Message on behalf of the user cached in
 * GetSysCacheItem.RYBM. The startup check builds an XML filter with that user as JS_RYBM and
 * reports whether any row comes back. The two send methods pass the same user and the local IP
 * from NetHelper along with the recipients, title, body and type.
 */
using System.Data;
using System.Net;
using System.Windows.Forms;
using IxleVan.Common.EnterpriseLibrary.Configuration;
using IxleVan.Common.EnterpriseLibrary.Log;
using IxleVan.Common.EnterpriseLibrary.Net;
using IxleVan.Common.EnterpriseLibrary.Text;
using IxleVan.Client.DataService.SystemManage;
using IxleVan.Common.DataModel;
namespace IxleVan.Client.BLL
{
    /// <summary>
    /// 卫生系统--消息系统客户端类
    /// </summary>
    public class CALRORA_MessageHelper
    {
        #region 开机后，显示欢迎页面，并且提示有无没有阅读的消息
        public static bool MessageInitializeToShow()
        {
            string XmlData = string.Empty;
            DataSet ds = new DataSet();

            #region message
            // The sender, title and date elements are left empty, so only JS_RYBM and the three
            // flags narrow the query; the request asks for page 1 with up to 100 rows.
            XmlData = "<IxleVan>";
            XmlData += "  <XmlDataTable>";
            XmlData += "    <FS_RYBM></FS_RYBM>";
            XmlData += "    <XXBT></XXBT>";
            XmlData += "    <FS_SJBegin></FS_SJBegin>";
            XmlData += "    <FS_SJEnd></FS_SJEnd>";
            XmlData += "    <JS_RYBM>" + GetSysCacheItem.RYBM + "</JS_RYBM>";
            XmlData += "    <YD_BZ>N</YD_BZ>";
            XmlData += "    <FS_BZ>N</FS_BZ>";
            XmlData += "    <JS_BZ>Y</JS_BZ>";
            XmlData += "    <PageSize>100</PageSize>";
            XmlData += "    <PageIndex>1</PageIndex>";
            XmlData += "  </XmlDataTable>";
            XmlData += "</IxleVan>";

            ds = new Sys_Message().Sys_Message_GetMessageDataByXml(XmlData, "111");
            #endregion

            // This is the negation of CALRORA_Utility.isNull(DataSet): a result whose first cell
            // is "F" counts the same as no rows.
            if (ds != null && ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0][0].ToString() != "F")
            {
                return true;
            }
            else
            {
                return false;
            }
        }  
        #endregion

        #region 个人发个人
        public static bool SendMessageToUser(string[] arrJS_RYBM, string XXBT, string XXNR, string XXLX, string XT_YXYW)
        {
            // The sender is always the cached user and the IP is read at send time; the result is
            // whatever Sys_Message returns.
            return new Sys_Message().Sys_Message_InsertMessageToUser(GetSysCacheItem.RYBM, NetHelper.IPAddress(), XXLX, arrJS_RYBM, XXBT, XXNR, XT_YXYW);
        }  
        #endregion

        #region 个人发单位
        public static bool SendMessageToCompany(string JS_JGBM, string XXBT, string XXNR, string XXLX, string XT_YXYW)
        {
            return new Sys_Message().Sys_Message_InsertMessageToCompany(GetSysCacheItem.RYBM, NetHelper.IPAddress(), XXLX, JS_JGBM, XXBT, XXNR, XT_YXYW);
        } 
        #endregion
    }
}
