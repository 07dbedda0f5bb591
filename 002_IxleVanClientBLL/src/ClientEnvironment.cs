/*
 * Exposes the running WinForms application's main window. It reads an ApplicationContext stored in
 * the system cache under DN_APPCONTEXT. Both getters swallow errors and return null instead.
 */
using System;
using System.Windows.Forms;

namespace IxleVan.Client.BLL
{
    /// <summary>
    /// 客户端环境变量
    /// </summary>
    public class ClientEnvironment
    {
        /// <summary>
        /// 字段：系统全局变量 var.sys.appcontext
        /// </summary>
        public const string DN_APPCONTEXT = "var.sys.appcontext";

        /// <summary>
        /// 应用程序执行上下文
        /// </summary>
        static System.Windows.Forms.ApplicationContext AppContext
        {
            get
            {
                ApplicationContext appcontext = null;
                try
                {
                    // A missing entry, or an object that is not an ApplicationContext, ends in
                    // null through the swallowed exception.
                    appcontext = (ApplicationContext)GetSysCacheItem.GetCacheData(DN_APPCONTEXT);
                }
                catch { }
                return appcontext;
            }
        }

        /// <summary>
        /// 应用程序的主窗体
        /// </summary>
        public static Form MainForm
        {
            get
            {
                Form mainform = null;
                try
                {
                    mainform = AppContext.MainForm;
                    // Only an MDI container counts as the main form. A null context throws on the
                    // line above and also ends in null.
                    if (mainform.IsMdiContainer==false)
                    {
                        mainform = null;
                    }
                }
                catch { }
                return mainform;
            }
        }
    }
}
