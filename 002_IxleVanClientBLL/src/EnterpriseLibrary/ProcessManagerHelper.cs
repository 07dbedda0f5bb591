// The client's own process library, written for this project: opens a menu item's entry form
// from its module (an assembly beside the program), as an MDI child of the main form when the
// program has one.
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using IxleVan.Client.BLL;

namespace IxleVan.Common.EnterpriseLibrary.Process
{
    /// <summary>
    /// 打开功能模块
    /// </summary>
    public static class ProcessManagerHelper
    {
        /// <summary>
        /// 载入模块module(程序目录下的程序集)，创建入口窗体entry并显示
        /// </summary>
        public static void CreateMiInstanceForInvoke(string module, string entry)
        {
            Show((Form)Activator.CreateInstance(EntryType(module, entry)));
        }

        /// <summary>
        /// 同上，六个参数(功能代码、机构代码、机构名称、登录用户、登录密码、业务XML)按此顺序传给入口窗体的构造函数
        /// </summary>
        public static void CreateMiInstanceForInvoke(string module, string entry, string GNDM, string JGDM, string JGMC, string DLYH, string DLMM, string YWXML)
        {
            Show((Form)Activator.CreateInstance(EntryType(module, entry), GNDM, JGDM, JGMC, DLYH, DLMM, YWXML));
        }

        private static Type EntryType(string module, string entry)
        {
            return Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, module)).GetType(entry, true);
        }

        private static void Show(Form form)
        {
            form.MdiParent = ClientEnvironment.MainForm;
            form.Show();
        }
    }
}
