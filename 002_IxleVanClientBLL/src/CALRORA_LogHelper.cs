/*
 * Writes business and exception records to the system log table through Sys_Log. Each writer is
 * gated by an app config flag, IsWriteSystemLog or IsWriteExceptionLog, that must equal exactly
 * "1". Each writer gathers the caller's type name and the host's IP and name, each inside its own
 * swallowing try, and takes the user and organization codes from GetSysCacheItem. It passes the
 * text through GetSafeSQL and the 1000 length call, then inserts. When the insert reports false,
 * an error is shown and a fixed message goes to a local text log. The five-argument WriteLog sends
 * its fields as an XML document instead.
 */
using System;
using System.Security;
using System.Text;
using IxleVan.Common.EnterpriseLibrary.Configuration;
using IxleVan.Common.EnterpriseLibrary.Log;
using IxleVan.Common.EnterpriseLibrary.Net;
using IxleVan.Common.EnterpriseLibrary.Windows;
using IxleVan.Client.DataService.SystemManage;

namespace IxleVan.Client.BLL
{
    /// <summary>
    /// 系统日志处理类
    /// </summary>
    public class CALRORA_LogHelper
    {
        /// <summary>
        /// 写入业务数据日志
        /// </summary>
        /// <param name="sender">写入日志的对象，可以为null</param>
        /// <param name="_LogType">日志类型</param>
        /// <param name="_LogContent">日志内容</param>
        public static void WriteLog(object sender, string _LogType, string _LogContent)
        {
            //判断是否向系统日志表中记录日志
            if (ConfigurationHelper.GetAppConfig("IsWriteSystemLog") == "1")
            {
                // sender may be null. GetType then throws, the catch swallows it, and the caller
                // name stays empty.
                string fsender = string.Empty;
                try
                {
                    fsender = sender.GetType().FullName.ToString();
                }
                catch { }
                string TerminalDes = string.Empty;
                try
                {
                    // If the IP or host name cannot be obtained, the terminal text stays empty
                    // rather than aborting the log.
                    TerminalDes = "IP地址：" + NetHelper.IPAddress() + "主机名：" + NetHelper.HostName();
                }
                catch { }

                // The user and organization codes are read from the shared GetSysCacheItem state
                // at call time, not taken from the arguments.
                string paramRYBM = GetSysCacheItem.RYBM;
                string paramJGBM = GetSysCacheItem.JGBM;
                // Only GetSafeSQL is applied to the terminal text; the log type is passed on as
                // given.
                string paramIPDZ = GetSafeSQL(TerminalDes);
                string paramRZLX = _LogType;
                // Sanitizing runs before CALRORA_Utility.Left with 1000, so the substituted
                // characters are already in the text that call receives.
                string paramCKMC = CALRORA_Utility.Left(GetSafeSQL(fsender), 1000);
                string paramRZNR = CALRORA_Utility.Left(GetSafeSQL(_LogContent), 1000);

                // Exceptions thrown by the insert are not caught here; only a false return takes
                // the fallback path below.
                bool inserted = new Sys_Log().Sys_Log_InsertLogData(paramRYBM, paramJGBM, paramIPDZ, paramRZLX, paramCKMC, paramRZNR);

                if (!inserted)
                {
                    MessageProcess.ShowError("系统日志新增失败！请联系系统管理员！");

                    //写入本地日志文件
                    LogTxtHelper log = new LogTxtHelper(GetSysCacheItem.DN_CalroraLogFilePath);
                    // The local file path comes from GetSysCacheItem.DN_CalroraLogFilePath. The
                    // text lists checks to make on the WPH_LOG table.
                    log.WriteTxtLog("系统日志新增失败！请联系系统管理员！\n\n1.是不是没有建表WPH_LOG！\n2.是不是WPH_LOG中的自增的字段没有设置？\n3.是不是WPH_LOG所在的库被锁定？");
                }
            }
        }

        /// <summary>
        /// 写入业务数据日志
        /// </summary>
        /// <param name="sender">写入日志的对象，可以为null</param>
        /// <param name="_LogType">日志类型</param>
        /// <param name="_LogContent">日志内容</param>
        /// <param name="_TableName">日志对应的表名</param>
        /// <param name="_Keyword">日志对应的关键字</param>
        public static void WriteLog(object sender, string _LogType, string _LogContent, string _TableName, string _Keyword)
        {
            //判断是否向系统日志表中记录日志
            if (ConfigurationHelper.GetAppConfig("IsWriteSystemLog") == "1")
            {
                string fsender = string.Empty;
                try
                {
                    fsender = sender.GetType().FullName.ToString();
                }
                catch { }
                string TerminalDes = string.Empty;
                try
                {
                    TerminalDes = "IP地址：" + NetHelper.IPAddress() + "主机名：" + NetHelper.HostName();
                }
                catch { }

                string paramRYBM = GetSysCacheItem.RYBM;
                string paramJGBM = GetSysCacheItem.JGBM;
                string paramIPDZ = GetSafeSQL(TerminalDes);
                string paramRZLX = _LogType;
                string paramCKMC = CALRORA_Utility.Left(GetSafeSQL(fsender), 1000);
                string paramRZNR = CALRORA_Utility.Left(GetSafeSQL(_LogContent), 1000);
                // The table name and keyword skip GetSafeSQL and the length call; they are only
                // XML-escaped below.
                string paramSZBM = _TableName;
                string paramGJZ = _Keyword;

                // Values are XML-escaped, so a '<' or '&' in any field reaches the log as typed.
                System.Text.StringBuilder TabXML = new System.Text.StringBuilder();
                TabXML.Append("<IxleVan>");
                TabXML.Append("  <XmlDataTable>");
                //用日志暂时没有此字段
                TabXML.Append("   <RZFL></RZFL>");
                TabXML.Append("   <RYBM>" + SecurityElement.Escape(paramRYBM) + "</RYBM>");
                TabXML.Append("   <JGBM>" + SecurityElement.Escape(paramJGBM) + "</JGBM>");
                TabXML.Append("   <IPDZ>" + SecurityElement.Escape(paramIPDZ) + "</IPDZ>");
                TabXML.Append("   <RZLX>" + SecurityElement.Escape(paramRZLX) + "</RZLX>");
                TabXML.Append("   <CKMC>" + SecurityElement.Escape(paramCKMC) + "</CKMC>");
                TabXML.Append("   <RZNR>" + SecurityElement.Escape(paramRZNR) + "</RZNR>");
                TabXML.Append("   <SZBM>" + SecurityElement.Escape(paramSZBM) + "</SZBM>");
                TabXML.Append("   <GJZ>" + SecurityElement.Escape(paramGJZ) + "</GJZ>");
                TabXML.Append("  </XmlDataTable>");
                TabXML.Append("</IxleVan>");

                // Sent with the operation argument "Insert". A false return is handled exactly as
                // in the three-argument overload.
                bool inserted = new Sys_Log().Sys_Log_InsertLogDataByXml(TabXML.ToString(), "Insert");
                if (!inserted)
                {
                    MessageProcess.ShowError("系统日志新增失败！请联系系统管理员！");

                    //写入本地日志文件
                    LogTxtHelper log = new LogTxtHelper(GetSysCacheItem.DN_CalroraLogFilePath);
                    log.WriteTxtLog("系统日志新增失败！请联系系统管理员！\n\n1.是不是没有建表WPH_LOG！\n2.是不是WPH_LOG中的自增的字段没有设置？\n3.是不是WPH_LOG所在的库被锁定？");
                }
            }
        }

        /// <summary>
        /// 写入错误记录数据
        /// </summary>
        /// <param name="sender">写入日志的对象，可以为null</param>
        /// <param name="_Error">自定义错误信息</param>
        /// <param name="_ex">.Net 执行中产生的错误信息</param>
        public static void WriteExceptionLog(object sender, string _Error, Exception _ex)
        {
            // Uses a separate key from WriteLog, so exception logging can be on while business
            // logging is off, or the reverse.
            if (ConfigurationHelper.GetAppConfig("IsWriteExceptionLog") == "1")
            {
                string fsender = string.Empty;
                try
                {
                    fsender = sender.GetType().FullName.ToString();
                }
                catch { }
                string TerminalDes = string.Empty;
                try
                {
                    TerminalDes = "IP地址：" + NetHelper.IPAddress() + "主机名：" + NetHelper.HostName();
                }
                catch { }


                // _ex must not be null, since its members are read outside any try. Concatenation
                // calls ToString on TargetSite, Data and InnerException, and null members add
                // nothing. The whole text is sanitized and then passed to the 1000 length call
                // below.
                string errorstr = _Error + "■具体错误：" + _ex.Message + "；■错误的对象：" + _ex.Source + "；■异常的方法：" + _ex.TargetSite + "；■异常堆栈的位置：" + _ex.StackTrace + "；■异常对应键/值：" + _ex.Data + "；■导致此异常的实例：" + _ex.InnerException + "；■解决此异常的帮助链接：" + _ex.HelpLink + "；";

                string paramRYBM = GetSysCacheItem.RYBM;
                string paramJGBM = GetSysCacheItem.JGBM;
                string paramIPDZ = GetSafeSQL(TerminalDes);
                // The log type is fixed here rather than supplied by the caller, so exception rows
                // carry one constant type.
                string paramRZLX = "系统错误记录";
                string paramCKMC = CALRORA_Utility.Left(GetSafeSQL(fsender), 1000);
                string paramRZNR = CALRORA_Utility.Left(GetSafeSQL(errorstr), 1000);

                bool inserted = new Sys_Log().Sys_Log_InsertLogData(paramRYBM, paramJGBM, paramIPDZ, paramRZLX, paramCKMC, paramRZNR);

                if (!inserted)
                {
                    MessageProcess.ShowError("系统日志新增失败！请联系系统管理员！");

                    //写入本地日志文件
                    LogTxtHelper log = new LogTxtHelper(GetSysCacheItem.DN_CalroraLogFilePath);
                    log.WriteTxtLog("系统日志新增失败！请联系系统管理员！\n\n1.是不是没有建表WPH_LOG！\n2.是不是WPH_LOG中的自增的字段没有设置？\n3.是不是WPH_LOG所在的库被锁定？");
                }
            }
        }

        /// <summary>
        /// 写入错误记录数据
        /// </summary>
        /// <param name="sender">写入日志的对象，可以为null</param>
        /// <param name="_ex">.Net 执行中产生的错误信息</param>
        public static void WriteExceptionLog(object sender, Exception _ex)
        {
            if (ConfigurationHelper.GetAppConfig("IsWriteExceptionLog") == "1")
            {
                string fsender = string.Empty;
                try
                {
                    fsender = sender.GetType().FullName.ToString();
                }
                catch { }
                string TerminalDes = string.Empty;
                try
                {
                    TerminalDes = "IP地址：" + NetHelper.IPAddress() + "主机名：" + NetHelper.HostName();
                }
                catch { }


                // Builds the same text as the three-argument overload, without the caller's custom
                // prefix.
                string errorstr = "■具体错误：" + _ex.Message + "；■错误的对象：" + _ex.Source + "；■异常的方法：" + _ex.TargetSite + "；■异常堆栈的位置：" + _ex.StackTrace + "；■异常对应键/值：" + _ex.Data + "；■导致此异常的实例：" + _ex.InnerException + "；■解决此异常的帮助链接：" + _ex.HelpLink + "；";

                string paramRYBM = GetSysCacheItem.RYBM;
                string paramJGBM = GetSysCacheItem.JGBM;
                string paramIPDZ = GetSafeSQL(TerminalDes);
                string paramRZLX = "系统错误记录";
                string paramCKMC = CALRORA_Utility.Left(GetSafeSQL(fsender), 1000);
                string paramRZNR = CALRORA_Utility.Left(GetSafeSQL(errorstr), 1000);

                bool inserted = new Sys_Log().Sys_Log_InsertLogData(paramRYBM, paramJGBM, paramIPDZ, paramRZLX, paramCKMC, paramRZNR);

                if (!inserted)
                {
                    MessageProcess.ShowError("系统日志新增失败！请联系系统管理员！");

                    //写入本地日志文件
                    LogTxtHelper log = new LogTxtHelper(GetSysCacheItem.DN_CalroraLogFilePath);
                    log.WriteTxtLog("系统日志新增失败！请联系系统管理员！\n\n1.是不是没有建表WPH_LOG！\n2.是不是WPH_LOG中的自增的字段没有设置？\n3.是不是WPH_LOG所在的库被锁定？");
                }
            }
        }

        /// <summary>
        /// 得到安全的SQL值(过滤特殊符号)
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string GetSafeSQL(string str)
        {
            //去掉两边空格
            str = str.Trim();

            //单引号(')是编写SQL最终发生的问题
            str = str.Replace("'", "’");

            //分号隔开
            str = str.Replace(";", "；");
            // str must be non-null, because Trim is called on it. For example, " O'Neil; x "
            // becomes "O’Neil； x": the edges are trimmed, the ASCII apostrophe becomes the
            // typographic ’ and the semicolon becomes its full-width form. All other characters
            // pass unchanged.
            return str;
        }
    }
}
