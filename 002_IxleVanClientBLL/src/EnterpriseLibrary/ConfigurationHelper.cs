// The client's own configuration library, written for this project: appSettings of the
// program's .config and the current user's registry (Mono keeps it in ~/.mono/registry).
using System.Configuration;
using Microsoft.Win32;

namespace IxleVan.Common.EnterpriseLibrary.Configuration
{
    /// <summary>
    /// 配置文件与注册表读写
    /// </summary>
    public static class ConfigurationHelper
    {
        #region 注册表位置
        /// <summary>
        /// 登录信息(用户名、单位)在当前用户注册表中的根位置
        /// </summary>
        public static string CalroraLoginRegeditRoot
        {
            get { return @"Software\IxleVan\Login"; }
        }

        /// <summary>
        /// 被调用模块基本设置在当前用户注册表中的根位置
        /// </summary>
        public static string InvokeBasicSetupRegRoot
        {
            get { return @"Software\IxleVan\InvokeBasicSetup"; }
        }
        #endregion

        #region 配置文件
        /// <summary>
        /// 读取appSettings中的值，没有时返回""，从不抛出异常(静态初始化中调用)
        /// </summary>
        public static string GetAppConfig(string key)
        {
            try
            {
                return ConfigurationManager.AppSettings[key] ?? "";
            }
            catch
            {
                return "";
            }
        }
        #endregion

        #region 注册表
        /// <summary>
        /// 读取当前用户注册表keyPath下名为valueName的字符串值，没有时返回defaultValue
        /// </summary>
        public static string GetRegistryValue(string keyPath, string valueName, string defaultValue)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath))
            {
                object value = key == null ? null : key.GetValue(valueName);
                return value == null ? defaultValue : value.ToString();
            }
        }

        /// <summary>
        /// 写入当前用户注册表keyPath下名为valueName的字符串值，键不存在时创建
        /// </summary>
        public static void SetRegistryValue(string keyPath, string valueName, string value)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath))
                {
                    key.SetValue(valueName, value);
                }
            }
            catch { }
        }
        #endregion
    }
}
