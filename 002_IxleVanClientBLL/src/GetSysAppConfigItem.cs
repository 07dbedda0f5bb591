/*
 * Reads application settings as text from one of two stores, chosen on each call by
 * IsInvokeOtherDll. When that flag is exactly "1", a property reads a text store through
 * OfflineHelper.ReadDataFromTxt; otherwise it reads GetSysCacheItem._sysCD. Both reads are keyed
 * by the matching DN_ constant. IsInvokeOtherDll itself reads the cache first, then falls back to
 * the text store, then app config, then "1". Every getter swallows exceptions, so a read that
 * throws returns an empty string, or 0 for SystemFontSize. Nothing is memoized: each access
 * repeats the flag lookup and the read.
 */
using System;
using IxleVan.Common.EnterpriseLibrary.Net;
using IxleVan.Common.EnterpriseLibrary.Offline;
using IxleVan.Common.EnterpriseLibrary.Text;
using IxleVan.Common.EnterpriseLibrary.Configuration;

namespace IxleVan.Client.BLL
{
    /// <summary>
    /// 描述：得到系统缓存中的应用信息值
    /// </summary>
    public class GetSysAppConfigItem
    {
        #region===》应用信息
        /// <summary>
        /// 标识：系统默认系统的应用信息(根据此字段赋于当前系统的缺省权限)
        /// </summary>
        public const string DN_applicationId = "var.IxleVan.AppConfig.applicationId";
        /// <summary>
        /// 系统默认系统的应用信息(根据此字段赋于当前系统的缺省权限)
        /// </summary>
        public static string applicationId
        {
            get
            {
                string rTxt = string.Empty;
                try
                {
                    // The comparison is an exact ordinal match, so " 1" or "true" selects the
                    // cache branch. Only the flag getter trims, and only for its app config
                    // fallback.
                    if (IsInvokeOtherDll == "1")
                    {
                        rTxt = OfflineHelper.ReadDataFromTxt(DN_applicationId);
                    }
                    else
                    {
                        // The cast assumes the cached object is a string. Any other type throws,
                        // the catch keeps rTxt empty, and the caller gets "" for the application
                        // id.
                        rTxt = (string)GetSysCacheItem._sysCD.GetCacheData(DN_applicationId);
                    }
                }
                catch { }

                return rTxt;
            }
        }


        /// <summary>
        /// 标识：系统是否脱机使用
        /// </summary>
        public const string DN_IsUseOffline = "var.IxleVan.AppConfig.IsUseOffline";
        /// <summary>
        /// 系统是否脱机使用
        /// </summary>
        public static string IsUseOffline
        {
            get
            {
                string rTxt = string.Empty;
                try
                {
                    // Whether the client works offline is read from one of the two stores. The
                    // store is picked by IsInvokeOtherDll, not by this value.
                    if (IsInvokeOtherDll == "1")
                    {
                        rTxt = OfflineHelper.ReadDataFromTxt(DN_IsUseOffline);
                    }
                    else
                    {
                        // If the cache lookup returns null, the cast passes it through and the
                        // getter returns null, not empty. A caller comparing with "1" treats both
                        // the same.
                        rTxt = (string)GetSysCacheItem._sysCD.GetCacheData(DN_IsUseOffline);
                    }
                }
                catch { }

                return rTxt;
            }
        }


        /// <summary>
        /// 标识：系统是否写系统日志表
        /// </summary>
        public const string DN_IsWriteSystemLog = "var.IxleVan.AppConfig.IsWriteSystemLog";
        /// <summary>
        /// 系统是否写系统日志表
        /// </summary>
        public static string IsWriteSystemLog
        {
            get
            {
                string rTxt = string.Empty;
                try
                {
                    // CALRORA_LogHelper.WriteLog does not consult this property. It reads the
                    // IsWriteSystemLog key from app config through ConfigurationHelper, so the
                    // value here matters only to code that calls this getter.
                    if (IsInvokeOtherDll == "1")
                    {
                        rTxt = OfflineHelper.ReadDataFromTxt(DN_IsWriteSystemLog);
                    }
                    else
                    {
                        rTxt = (string)GetSysCacheItem._sysCD.GetCacheData(DN_IsWriteSystemLog);
                    }
                }
                catch { }

                return rTxt;
            }
        }


        /// <summary>
        /// 标识：是否检查本机网络正常
        /// </summary>
        public const string DN_IsCheckNetWorkState = "var.IxleVan.AppConfig.IsCheckNetWorkState";
        /// <summary>
        /// 是否检查本机网络正常
        /// </summary>
        public static string IsCheckNetWorkState
        {
            get
            {
                string rTxt = string.Empty;
                try
                {
                    // Each key is the fixed prefix var.IxleVan.AppConfig plus the property name.
                    // The same key serves both stores, so the value has to sit under it in
                    // whichever store is active.
                    if (IsInvokeOtherDll == "1")
                    {
                        rTxt = OfflineHelper.ReadDataFromTxt(DN_IsCheckNetWorkState);
                    }
                    else
                    {
                        rTxt = (string)GetSysCacheItem._sysCD.GetCacheData(DN_IsCheckNetWorkState);
                    }
                }
                catch { }

                return rTxt;
            }
        }


        /// <summary>
        /// 标识：启动时是否根据服务器时间更新本机时间
        /// </summary>
        public const string DN_IsUpdateLocalDateTime = "var.IxleVan.AppConfig.IsUpdateLocalDateTime";
        /// <summary>
        /// 启动时是否根据服务器时间更新本机时间
        /// </summary>
        public static string IsUpdateLocalDateTime
        {
            get
            {
                string rTxt = string.Empty;
                try
                {
                    // Each access calls IsInvokeOtherDll anew, which may reach the cache, the text
                    // store and app config before this read. Reading several settings in a row
                    // repeats that lookup every time.
                    if (IsInvokeOtherDll == "1")
                    {
                        rTxt = OfflineHelper.ReadDataFromTxt(DN_IsUpdateLocalDateTime);
                    }
                    else
                    {
                        rTxt = (string)GetSysCacheItem._sysCD.GetCacheData(DN_IsUpdateLocalDateTime);
                    }
                }
                catch { }

                return rTxt;
            }
        }


        /// <summary>
        /// 标识：系统是否写错误记录到系统日志表
        /// </summary>
        public const string DN_IsWriteExceptionLog = "var.IxleVan.AppConfig.IsWriteExceptionLog";
        /// <summary>
        /// 系统是否写错误记录到系统日志表
        /// </summary>
        public static string IsWriteExceptionLog
        {
            get
            {
                string rTxt = string.Empty;
                try
                {
                    // Like IsWriteSystemLog, this getter is not what
                    // CALRORA_LogHelper.WriteExceptionLog checks; that method reads the
                    // IsWriteExceptionLog app config key directly.
                    if (IsInvokeOtherDll == "1")
                    {
                        rTxt = OfflineHelper.ReadDataFromTxt(DN_IsWriteExceptionLog);
                    }
                    else
                    {
                        rTxt = (string)GetSysCacheItem._sysCD.GetCacheData(DN_IsWriteExceptionLog);
                    }
                }
                catch { }

                return rTxt;
            }
        }


        /// <summary>
        /// 标识：系统是否通过USBKey验证登陆
        /// </summary>
        public const string DN_IsUSB_Key = "var.IxleVan.AppConfig.IsUSB_Key";
        /// <summary>
        /// 系统是否通过USBKey验证登陆
        /// </summary>
        public static string IsUSB_Key
        {
            get
            {
                string rTxt = string.Empty;
                try
                {
                    // Returned as text; nothing here parses it, so reading it as on or off is left
                    // to the caller.
                    if (IsInvokeOtherDll == "1")
                    {
                        rTxt = OfflineHelper.ReadDataFromTxt(DN_IsUSB_Key);
                    }
                    else
                    {
                        rTxt = (string)GetSysCacheItem._sysCD.GetCacheData(DN_IsUSB_Key);
                    }
                }
                catch { }

                return rTxt;
            }
        }


        /// <summary>
        /// 标识：权限子系统在申请权限表(AUD_EXP)中的缺省前缀
        /// </summary>
        public const string DN_PopedomFrontCode = "var.IxleVan.AppConfig.PopedomFrontCode";
        /// <summary>
        /// 权限子系统在申请权限表(AUD_EXP)中的缺省前缀
        /// </summary>
        public static string PopedomFrontCode
        {
            // Returned unchanged and untrimmed, so any spaces stored around the prefix reach the
            // caller.
            get
            {
                string rTxt = string.Empty;
                try
                {
                    if (IsInvokeOtherDll == "1")
                    {
                        rTxt = OfflineHelper.ReadDataFromTxt(DN_PopedomFrontCode);
                    }
                    else
                    {
                        rTxt = (string)GetSysCacheItem._sysCD.GetCacheData(DN_PopedomFrontCode);
                    }
                }
                catch { }

                return rTxt;
            }
        }


        /// <summary>
        /// 标识：登陆用户名的唯一性(Local本地计算机内唯一 Net网络内唯一 None不唯一);(默认 Local)
        /// </summary>
        public const string DN_LoginNameUnicityType = "var.IxleVan.AppConfig.LoginNameUnicityType";
        /// <summary>
        /// 登陆用户名的唯一性(Local本地计算机内唯一 Net网络内唯一 None不唯一);(默认 Local)
        /// </summary>
        public static string LoginNameUnicityType
        {
            get
            {
                string rTxt = string.Empty;
                try
                {
                    // No default is applied here. When the key is absent or the read throws, the
                    // result is empty (or null from the cache), not Local.
                    if (IsInvokeOtherDll == "1")
                    {
                        rTxt = OfflineHelper.ReadDataFromTxt(DN_LoginNameUnicityType);
                    }
                    else
                    {
                        rTxt = (string)GetSysCacheItem._sysCD.GetCacheData(DN_LoginNameUnicityType);
                    }
                }
                catch { }

                return rTxt;
            }
        }


        /// <summary>
        /// 标识：同步数据的连接名(目前没有使用)
        /// </summary>
        public const string DN_SynchroDataConnName = "var.IxleVan.AppConfig.SynchroDataConnName";
        /// <summary>
        /// 同步数据的连接名(目前没有使用)
        /// </summary>
        public static string SynchroDataConnName
        {
            get
            {
                string rTxt = string.Empty;
                try
                {
                    // Read the same way as the other settings; nothing in this class uses the
                    // value.
                    if (IsInvokeOtherDll == "1")
                    {
                        rTxt = OfflineHelper.ReadDataFromTxt(DN_SynchroDataConnName);
                    }
                    else
                    {
                        rTxt = (string)GetSysCacheItem._sysCD.GetCacheData(DN_SynchroDataConnName);
                    }
                }
                catch { }

                return rTxt;
            }
        }


        /// <summary>
        /// 标识：系统是否可以改变皮肤
        /// </summary>
        public const string DN_IsChangeSkinType = "var.IxleVan.AppConfig.IsChangeSkinType";
        /// <summary>
        /// 系统是否可以改变皮肤
        /// </summary>
        public static string IsChangeSkinType
        {
            get
            {
                string rTxt = string.Empty;
                try
                {
                    // Errors from either store are swallowed by the catch below, so a text store
                    // that cannot be read looks the same to the caller as an unset flag.
                    if (IsInvokeOtherDll == "1")
                    {
                        rTxt = OfflineHelper.ReadDataFromTxt(DN_IsChangeSkinType);
                    }
                    else
                    {
                        rTxt = (string)GetSysCacheItem._sysCD.GetCacheData(DN_IsChangeSkinType);
                    }
                }
                catch { }

                return rTxt;
            }
        }


        /// <summary>
        /// 标识：是否办公自动化内通信检查新消息
        /// </summary>
        public const string DN_IsCheckNewMessage = "var.IxleVan.AppConfig.IsCheckNewMessage";
        /// <summary>
        /// 是否办公自动内通信检查新消息
        /// </summary>
        public static string IsCheckNewMessage
        {
            get
            {
                string rTxt = string.Empty;
                try
                {
                    // A cached entry that is not a string, such as a boxed bool, throws
                    // InvalidCastException in the else branch. The getter then yields "" rather
                    // than that value.
                    if (IsInvokeOtherDll == "1")
                    {
                        rTxt = OfflineHelper.ReadDataFromTxt(DN_IsCheckNewMessage);
                    }
                    else
                    {
                        rTxt = (string)GetSysCacheItem._sysCD.GetCacheData(DN_IsCheckNewMessage);
                    }
                }
                catch { }

                return rTxt;
            }
        }


        /// <summary>
        /// 标识：是否启动时检查Web服务URL是否正确
        /// </summary>
        public const string DN_IsStartCheckWebServiceUrl = "var.IxleVan.AppConfig.IsStartCheckWebServiceUrl";
        /// <summary>
        /// 是否启动时检查Web服务URL是否正确
        /// </summary>
        public static string IsStartCheckWebServiceUrl
        {
            get
            {
                string rTxt = string.Empty;
                try
                {
                    // Both branches assign rTxt only after the read finishes, so on an exception
                    // rTxt keeps its initial empty value.
                    if (IsInvokeOtherDll == "1")
                    {
                        rTxt = OfflineHelper.ReadDataFromTxt(DN_IsStartCheckWebServiceUrl);
                    }
                    else
                    {
                        rTxt = (string)GetSysCacheItem._sysCD.GetCacheData(DN_IsStartCheckWebServiceUrl);
                    }
                }
                catch { }

                return rTxt;
            }
        }


        /// <summary>
        /// 标识：是否启动时检查数据库是否正确
        /// </summary>
        public const string DN_IsStartCheckDatabaseOk = "var.IxleVan.AppConfig.IsStartCheckDatabaseOk";
        /// <summary>
        /// 是否启动时检查数据库是否正确
        /// </summary>
        public static string IsStartCheckDatabaseOk
        {
            get
            {
                string rTxt = string.Empty;
                try
                {
                    // IsInvokeOtherDll handles its own exceptions and returns "" at worst. In that
                    // case this getter takes the cache branch, not the text store.
                    if (IsInvokeOtherDll == "1")
                    {
                        rTxt = OfflineHelper.ReadDataFromTxt(DN_IsStartCheckDatabaseOk);
                    }
                    else
                    {
                        rTxt = (string)GetSysCacheItem._sysCD.GetCacheData(DN_IsStartCheckDatabaseOk);
                    }
                }
                catch { }

                return rTxt;
            }
        }


        /// <summary>
        /// 标识：应用程序的名称
        /// </summary>
        public const string DN_AppName = "var.IxleVan.AppConfig.AppName";
        /// <summary>
        /// 应用程序的名称
        /// </summary>
        public static string AppName
        {
            get
            {
                string rTxt = string.Empty;
                try
                {
                    if (IsInvokeOtherDll == "1")
                    {
                        rTxt = OfflineHelper.ReadDataFromTxt(DN_AppName);
                    }
                    else
                    {
                        rTxt = (string)GetSysCacheItem._sysCD.GetCacheData(DN_AppName);
                    }
                }
                catch { }

                return rTxt;
            }
        }


        /// <summary>
        /// 标识：应用程序的版本
        /// </summary>
        public const string DN_Version = "var.IxleVan.AppConfig.Version";
        /// <summary>
        /// 应用程序的版本
        /// </summary>
        public static string Version
        {
            // The version is a plain string from the store, not a System.Version. No parsing is
            // done, so any text stored under the key is returned.
            get
            {
                string rTxt = string.Empty;
                try
                {
                    if (IsInvokeOtherDll == "1")
                    {
                        rTxt = OfflineHelper.ReadDataFromTxt(DN_Version);
                    }
                    else
                    {
                        rTxt = (string)GetSysCacheItem._sysCD.GetCacheData(DN_Version);
                    }
                }
                catch { }

                return rTxt;
            }
        }


        /// <summary>
        /// 标识：公司的名称
        /// </summary>
        public const string DN_CompanyName = "var.IxleVan.AppConfig.CompanyName";
        /// <summary>
        /// 公司的名称
        /// </summary>
        public static string CompanyName
        {
            get
            {
                string rTxt = string.Empty;
                try
                {
                    // An empty result means either unset or unreadable; the return value cannot
                    // tell the two cases apart.
                    if (IsInvokeOtherDll == "1")
                    {
                        rTxt = OfflineHelper.ReadDataFromTxt(DN_CompanyName);
                    }
                    else
                    {
                        rTxt = (string)GetSysCacheItem._sysCD.GetCacheData(DN_CompanyName);
                    }
                }
                catch { }

                return rTxt;
            }
        }


        /// <summary>
        /// 标识：应用程序的版权
        /// </summary>
        public const string DN_Copyright = "var.IxleVan.AppConfig.Copyright";
        /// <summary>
        /// 应用程序的版权
        /// </summary>
        public static string Copyright
        {
            get
            {
                string rTxt = string.Empty;
                try
                {
                    if (IsInvokeOtherDll == "1")
                    {
                        rTxt = OfflineHelper.ReadDataFromTxt(DN_Copyright);
                    }
                    else
                    {
                        rTxt = (string)GetSysCacheItem._sysCD.GetCacheData(DN_Copyright);
                    }
                }
                catch { }

                return rTxt;
            }
        }


        /// <summary>
        /// 标识：数据库的类型
        /// </summary>
        public const string DN_DatabaseType = "var.IxleVan.AppConfig.DatabaseType";
        /// <summary>
        /// 数据库的类型
        /// </summary>
        public static string DatabaseType
        {
            get
            {
                string rTxt = string.Empty;
                try
                {
                    // The database type for the main data and IxleVanDatabaseType for the shared
                    // library database use separate keys, so each can name a different kind.
                    if (IsInvokeOtherDll == "1")
                    {
                        rTxt = OfflineHelper.ReadDataFromTxt(DN_DatabaseType);
                    }
                    else
                    {
                        rTxt = (string)GetSysCacheItem._sysCD.GetCacheData(DN_DatabaseType);
                    }
                }
                catch { }

                return rTxt;
            }
        }


        /// <summary>
        /// 标识：公共库数据库的类型
        /// </summary>
        public const string DN_IxleVanDatabaseType = "var.IxleVan.AppConfig.IxleVanDatabaseType";
        /// <summary>
        /// 公共库数据库的类型
        /// </summary>
        public static string IxleVanDatabaseType
        {
            get
            {
                string rTxt = string.Empty;
                try
                {
                    if (IsInvokeOtherDll == "1")
                    {
                        rTxt = OfflineHelper.ReadDataFromTxt(DN_IxleVanDatabaseType);
                    }
                    else
                    {
                        rTxt = (string)GetSysCacheItem._sysCD.GetCacheData(DN_IxleVanDatabaseType);
                    }
                }
                catch { }

                return rTxt;
            }
        }


        /// <summary>
        /// 标识：是否调用其他WebService(0调用本地的WebService/1调用其他的WebService)
        /// </summary>
        public const string DN_IsInvokeOtherDll = "var.IxleVan.AppConfig.IsInvokeOtherDll";
        /// <summary>
        /// 是否调用其他WebService(0调用本地的WebService/1调用其他的WebService)
        /// </summary>
        public static string IsInvokeOtherDll
        {
            get
            {
                string rTxt = string.Empty;
                try
                {
                    // Unlike the other getters, this one reads the cache first whatever the mode,
                    // since this value decides the mode. A non-string entry throws here, and the
                    // outer catch returns "" without trying the fallbacks.
                    rTxt = (string)GetSysCacheItem._sysCD.GetCacheData(DN_IsInvokeOtherDll);

                    #region 兼容单机使用的方式

                    // The fallbacks run only when the cache gives null or empty; a cached "0" is
                    // used as it is.
                    if (string.IsNullOrEmpty(rTxt))
                    {
                        try
                        {
                            // Example: the cache is empty, the text store is empty and app config
                            // holds " 0 ". Trim gives "0", so the other getters then read from the
                            // cache.
                            rTxt = OfflineHelper.ReadDataFromTxt(DN_IsInvokeOtherDll);
                        }
                        catch { }
                        if (string.IsNullOrEmpty(rTxt))
                        {
                            try
                            {
                                // Trim applies only to this source; a value from the cache or the
                                // text store is returned untrimmed.
                                rTxt = ConfigurationHelper.GetAppConfig("IsInvokeOtherDll").Trim();
                            }
                            catch { }
                        }
                        if (string.IsNullOrEmpty(rTxt))
                        {
                            // With nothing found anywhere, the mode defaults to "1", so the other
                            // getters read the text store through OfflineHelper.
                            rTxt = "1";
                        } 
                    }

                    #endregion
                }
                catch { }

                return rTxt;
            }
        }


        /// <summary>
        /// 标识：系统的字体大小
        /// </summary>
        public const string DN_SystemFontSize = "var.IxleVan.AppConfig.SystemFontSize";
        /// <summary>
        /// 系统的字体大小
        /// </summary>
        public static float SystemFontSize
        {
            get
            {
                // 0 is returned when no value could be read or converted, which marks the size as
                // unset.
                float ret = 0;
                try
                {
                    if (IsInvokeOtherDll == "1")
                    {
                        // CharacterHelper.StrToFloat does the text-to-number conversion; what it
                        // returns for text that is not a number is decided there.
                        ret = CharacterHelper.StrToFloat(OfflineHelper.ReadDataFromTxt(DN_SystemFontSize));
                    }
                    else
                    {
                        // ToString throws if GetCacheData returns null, and the catch then leaves
                        // ret at 0. A cached entry that is not a string, such as a boxed float, is
                        // accepted here through ToString, unlike the string casts in the other
                        // getters.
                        ret = CharacterHelper.StrToFloat(GetSysCacheItem._sysCD.GetCacheData(DN_SystemFontSize).ToString());
                    }
                }
                catch { }

                return ret;
            }
        }


        /// <summary>
        /// 标识：系统的字体名称
        /// </summary>
        public const string DN_SystemFontFamilyName = "var.IxleVan.AppConfig.SystemFontFamilyName";
        /// <summary>
        /// 系统的字体名称
        /// </summary>
        public static string SystemFontFamilyName
        {
            get
            {
                string rTxt = string.Empty;
                try
                {
                    // Returned as stored; whether the name matches an installed font is not
                    // checked here.
                    if (IsInvokeOtherDll == "1")
                    {
                        rTxt = OfflineHelper.ReadDataFromTxt(DN_SystemFontFamilyName);
                    }
                    else
                    {
                        rTxt = (string)GetSysCacheItem._sysCD.GetCacheData(DN_SystemFontFamilyName);
                    }
                }
                catch { }

                return rTxt;
            }
        }


        /// <summary>
        /// 标识： 是否显示系统的状态栏
        /// </summary>
        public const string DN_IsShowStatusBar = "var.IxleVan.AppConfig.IsShowStatusBar";
        /// <summary>
        /// 是否显示系统的状态栏
        /// </summary>
        public static string IsShowStatusBar
        {
            get
            {
                string rTxt = string.Empty;
                try
                {
                    // Read fresh on each access like the rest, so a change in the active store
                    // shows up on the next read.
                    if (IsInvokeOtherDll == "1")
                    {
                        rTxt = OfflineHelper.ReadDataFromTxt(DN_IsShowStatusBar);
                    }
                    else
                    {
                        rTxt = (string)GetSysCacheItem._sysCD.GetCacheData(DN_IsShowStatusBar);
                    }
                }
                catch { }

                return rTxt;
            }
        }


        /// <summary>
        /// 标识： 公共库数据服务(DS)的URL
        /// </summary>
        public const string DN_IxleVanWebServiceURL = "var.IxleVan.AppConfig.IxleVanWebServiceURL";
        /// <summary>
        /// 公共库数据服务(DS)的URL
        /// </summary>
        public static string IxleVanWebServiceURL
        {
            get
            {
                string rTxt = string.Empty;
                try
                {
                    if (IsInvokeOtherDll == "1")
                    {
                        // The URL is returned as text without validation. An empty result means
                        // the chosen store gave no value or the read threw.
                        rTxt = OfflineHelper.ReadDataFromTxt(DN_IxleVanWebServiceURL);
                    }
                    else
                    {
                        rTxt = (string)GetSysCacheItem._sysCD.GetCacheData(DN_IxleVanWebServiceURL);
                    }
                }
                catch { }

                return rTxt;
            }
        }


        /// <summary>
        /// 标识： 公共库数据服务(DS)的URL
        /// </summary>
        public const string DN_IxleVanOrlWebServiceURL = "var.IxleVan.AppConfig.IxleVanOrlWebServiceURL";
        /// <summary>
        /// 公共库数据服务(DS)的URL
        /// </summary>
        public static string IxleVanOrlWebServiceURL
        {
            // Same source logic as IxleVanWebServiceURL but a separate key, so the two URLs can
            // differ.
            get
            {
                string rTxt = string.Empty;
                try
                {
                    if (IsInvokeOtherDll == "1")
                    {
                        rTxt = OfflineHelper.ReadDataFromTxt(DN_IxleVanOrlWebServiceURL);
                    }
                    else
                    {
                        rTxt = (string)GetSysCacheItem._sysCD.GetCacheData(DN_IxleVanOrlWebServiceURL);
                    }
                }
                catch { }

                return rTxt;
            }
        }
        #endregion

    }
}
