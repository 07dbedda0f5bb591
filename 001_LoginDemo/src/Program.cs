/*
 * Starts the client in a fixed order: app.config settings into the system cache, global data with
 * empty codes, the modal login, global data again for the logged-in operator, and then the main
 * form run through an ApplicationContext. frmMain is built only after login succeeds, because its
 * layout reads the operator's name and organisation from the cache.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using IxleVan.Client.BLL;
using IxleVan.Common.EnterpriseLibrary.Configuration;

namespace LoginDemo
{
    /// <summary>
    /// 程序入口：应用配置放入系统缓存，登录，载入全局参数，运行主窗体
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// 应用程序的主入口点
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            LoadAppConfig();
            // 登录前校验超级用户要用到全局参数
            LoadGlobalData(string.Empty, string.Empty);
            frmLogin login = new frmLogin();
            if (login.ShowDialog() != DialogResult.OK)
            {
                // Any result other than OK ends Main, so the program exits without building the
                // main form.
                return;
            }
            // The codes are read from the cache after login, so this second load stores the
            // operator's organisation data under DN_GLOBALCACHE again.
            LoadGlobalData(GetSysCacheItem.JGBM, GetSysCacheItem.RYBM);
            Application.Run(CreateAppContext());
        }

        #region 系统缓存

        /// <summary>
        /// 把app.config中的应用配置按GetSysAppConfigItem的标识(var.IxleVan.AppConfig.名称)放入系统缓存
        /// </summary>
        public static void LoadAppConfig()
        {
            foreach (FieldInfo field in typeof(GetSysAppConfigItem).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                // Only constants (IsLiteral) whose names start with DN_ are keys; all other public
                // static fields are skipped.
                if (field.IsLiteral && field.Name.StartsWith("DN_"))
                {
                    string key = (string)field.GetValue(null);
                    // The appSettings name is the text after the last dot, e.g.
                    // var.IxleVan.AppConfig.X gives X. A key with no dot is used whole, because
                    // LastIndexOf returns -1 and the substring then starts at 0.
                    string name = key.Substring(key.LastIndexOf('.') + 1);
                    GetSysCacheItem.SetCacheData(key, ConfigurationHelper.GetAppConfig(name));
                }
            }
        }

        /// <summary>
        /// 载入操作人所在机构的全局参数(tab.IxleVan.sys3_globalcache)
        /// </summary>
        public static void LoadGlobalData(string _JGBM, string _RYBM)
        {
            DataSet ds = new SysCacheData().GetGlobalData(_JGBM, _RYBM);
            GetSysCacheItem.SetCacheData(GetSysCacheItem.DN_GLOBALCACHE, ds);
        }

        /// <summary>
        /// 建立主窗体的执行上下文，并存入系统缓存(var.sys.appcontext)
        /// </summary>
        public static ApplicationContext CreateAppContext()
        {
            ApplicationContext context = new ApplicationContext(new frmMain());
            GetSysCacheItem.SetCacheData(ClientEnvironment.DN_APPCONTEXT, context);
            return context;
        }

        #endregion
    }
}
