/*
 * Switches DevExpress v8.2 controls to Chinese display text by calling, through reflection, a
 * matching method in a separate localization assembly for each DevExpress library that is present.
 * DoChsInit scans the assemblies already loaded into the current domain.
 * CurrentDomain_AssemblyLoad checks one assembly at a time as it loads, if it is attached to
 * AppDomain.AssemblyLoad. Both send every match to ExcuteMethod, which loads the localization DLL
 * from the startup folder, creates an instance of the named type and invokes the named method. No
 * state is kept between calls, so each match calls LoadFrom again and creates a new instance.
 */
using DevExpress.XtraEditors;
using System;
using System.Windows.Forms;
using System.Reflection;

namespace IxleVan.Client.BLL
{
    /// <summary>
    /// Has only static members, so there is no per-instance state and no setup call is needed
    /// first.
    /// </summary>
    public class CALRORA_DevControlToCHS
    {
        /// <summary>
        /// 初始化设置dev各控件的中文显示，暂时开放到其外部调用
        /// </summary>
        public static void DoChsInit()
        {
            //为了稳妥，暂时不抛出异常，直接略过，因为这个功能仅仅是界面显示中文
            try
            {
                // Only assemblies loaded at the moment of the call are seen. Call this after the
                // DevExpress libraries it targets are loaded, or they are skipped.
                System.Reflection.Assembly[] AryAssembly = AppDomain.CurrentDomain.GetAssemblies();
                // Each assembly name goes through all eleven if tests. The names are distinct, so
                // one assembly triggers at most one localization call.
                for (int i = 0; i < AryAssembly.Length; i++)
                {
                    // Matching is exact and case-sensitive on the short name, version suffix
                    // included, so a library with a different suffix matches nothing and stays
                    // untranslated.
                    if (AryAssembly[i].GetName().Name == "DevExpress.XtraBars.v8.2")
                    {
                        // ExcuteMethod handles its own exceptions and returns false, and that
                        // result is dropped here. A missing localization DLL therefore shows one
                        // message box for each matched library, and the loop keeps going.
                        ExcuteMethod("IxleVan.Common.DevLocalizationCHS.dll", "IxleVan.Common.DevLocalizationCHS.DevControlToCHS"
                            , "XtraBarsToCHS");
                    }
                    if (AryAssembly[i].GetName().Name == "DevExpress.XtraGrid.v8.2")
                    {
                        ExcuteMethod("IxleVan.Common.DevLocalizationCHS.dll", "IxleVan.Common.DevLocalizationCHS.DevControlToCHS"
                            , "XtraGridToCHS");
                    }
                    if (AryAssembly[i].GetName().Name == "DevExpress.XtraCharts.v8.2")
                    {
                        ExcuteMethod("IxleVan.Common.DevLocalizationCHS.dll", "IxleVan.Common.DevLocalizationCHS.DevControlToCHS"
                            , "XtraChartsToCHS");
                    }
                    if (AryAssembly[i].GetName().Name == "DevExpress.XtraLayout.v8.2")
                    {
                        ExcuteMethod("IxleVan.Common.DevLocalizationCHS.dll", "IxleVan.Common.DevLocalizationCHS.DevControlToCHS"
                            , "XtraLayoutToCHS");
                    }
                    if (AryAssembly[i].GetName().Name == "DevExpress.XtraNavBar.v8.2")
                    {
                        ExcuteMethod("IxleVan.Common.DevLocalizationCHS.dll", "IxleVan.Common.DevLocalizationCHS.DevControlToCHS"
                            , "XtraNavBarToCHS");
                    }
                    if (AryAssembly[i].GetName().Name == "DevExpress.XtraPivotGrid.v8.2")
                    {
                        ExcuteMethod("IxleVan.Common.DevLocalizationCHS.dll", "IxleVan.Common.DevLocalizationCHS.DevControlToCHS"
                            , "XtraPivotGridToCHS");
                    }
                    if (AryAssembly[i].GetName().Name == "DevExpress.XtraPrinting.v8.2")
                    {
                        ExcuteMethod("IxleVan.Common.DevLocalizationCHS.dll", "IxleVan.Common.DevLocalizationCHS.DevControlToCHS"
                            , "XtraPrintingToCHS");
                    }
                    if (AryAssembly[i].GetName().Name == "DevExpress.XtraReports.v8.2")
                    {
                        ExcuteMethod("IxleVan.Common.DevLocalizationCHS.dll", "IxleVan.Common.DevLocalizationCHS.DevControlToCHS"
                            , "XtraReportsToCHS");
                    }
                    if (AryAssembly[i].GetName().Name == "DevExpress.XtraTreeList.v8.2")
                    {
                        ExcuteMethod("IxleVan.Common.DevLocalizationCHS.dll", "IxleVan.Common.DevLocalizationCHS.DevControlToCHS"
                            , "XtraTreeListToCHS");
                    }
                    if (AryAssembly[i].GetName().Name == "DevExpress.XtraScheduler.v8.2")
                    {
                        ExcuteMethod("IxleVan.Common.DevLocalizationCHS.dll", "IxleVan.Common.DevLocalizationCHS.DevControlToCHS"
                            , "XtraSchedulerToCHS");
                    }
                    if (AryAssembly[i].GetName().Name == "DevExpress.XtraVerticalGrid.v8.2")
                    {
                        ExcuteMethod("IxleVan.Common.DevLocalizationCHS.dll", "IxleVan.Common.DevLocalizationCHS.DevControlToCHS"
                            , "XtraVerticalGridToCHS");
                    }
                    if (AryAssembly[i].GetName().Name == "DevExpress.XtraEditors.v8.2")
                    {
                        ExcuteMethod("IxleVan.Common.DevLocalizationCHS.dll", "IxleVan.Common.DevLocalizationCHS.DevControlToCHS"
                            , "XtraEditorsToCHS");
                    }
                }
            }
            catch { }
        }

        //产生新的一个加载程序集的事件，这个事件并不能解决加载动态程序集，故这个方法暂不使用
        public static void CurrentDomain_AssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
            //为了稳妥，暂时不抛出异常，直接略过，因为这个功能仅仅是界面显示中文
            try
            {
                // Runs once per loaded assembly. It uses the same name-to-method table as
                // DoChsInit, so a library added to one list must also be added to the other.
                AssemblyName asmLoad = args.LoadedAssembly.GetName();
                if (asmLoad.Name == "DevExpress.XtraBars.v8.2")
                {
                    ExcuteMethod("IxleVan.Common.DevLocalizationCHS.dll", "IxleVan.Common.DevLocalizationCHS.DevControlToCHS"
                        , "XtraBarsToCHS");
                }
                if (asmLoad.Name == "DevExpress.XtraGrid.v8.2")
                {
                    ExcuteMethod("IxleVan.Common.DevLocalizationCHS.dll", "IxleVan.Common.DevLocalizationCHS.DevControlToCHS"
                        , "XtraGridToCHS");
                }
                if (asmLoad.Name == "DevExpress.XtraCharts.v8.2")
                {
                    ExcuteMethod("IxleVan.Common.DevLocalizationCHS.dll", "IxleVan.Common.DevLocalizationCHS.DevControlToCHS"
                        , "XtraChartsToCHS");
                }
                if (asmLoad.Name == "DevExpress.XtraLayout.v8.2")
                {
                    ExcuteMethod("IxleVan.Common.DevLocalizationCHS.dll", "IxleVan.Common.DevLocalizationCHS.DevControlToCHS"
                        , "XtraLayoutToCHS");
                }
                if (asmLoad.Name == "DevExpress.XtraNavBar.v8.2")
                {
                    ExcuteMethod("IxleVan.Common.DevLocalizationCHS.dll", "IxleVan.Common.DevLocalizationCHS.DevControlToCHS"
                        , "XtraNavBarToCHS");
                }
                if (asmLoad.Name == "DevExpress.XtraPivotGrid.v8.2")
                {
                    ExcuteMethod("IxleVan.Common.DevLocalizationCHS.dll", "IxleVan.Common.DevLocalizationCHS.DevControlToCHS"
                        , "XtraPivotGridToCHS");
                }
                if (asmLoad.Name == "DevExpress.XtraPrinting.v8.2")
                {
                    ExcuteMethod("IxleVan.Common.DevLocalizationCHS.dll", "IxleVan.Common.DevLocalizationCHS.DevControlToCHS"
                        , "XtraPrintingToCHS");
                }
                if (asmLoad.Name == "DevExpress.XtraReports.v8.2")
                {
                    ExcuteMethod("IxleVan.Common.DevLocalizationCHS.dll", "IxleVan.Common.DevLocalizationCHS.DevControlToCHS"
                        , "XtraReportsToCHS");
                }
                if (asmLoad.Name == "DevExpress.XtraTreeList.v8.2")
                {
                    ExcuteMethod("IxleVan.Common.DevLocalizationCHS.dll", "IxleVan.Common.DevLocalizationCHS.DevControlToCHS"
                        , "XtraTreeListToCHS");
                }
                if (asmLoad.Name == "DevExpress.XtraScheduler.v8.2")
                {
                    ExcuteMethod("IxleVan.Common.DevLocalizationCHS.dll", "IxleVan.Common.DevLocalizationCHS.DevControlToCHS"
                        , "XtraSchedulerToCHS");
                }
                if (asmLoad.Name == "DevExpress.XtraVerticalGrid.v8.2")
                {
                    ExcuteMethod("IxleVan.Common.DevLocalizationCHS.dll", "IxleVan.Common.DevLocalizationCHS.DevControlToCHS"
                        , "XtraVerticalGridToCHS");
                }
                if (asmLoad.Name == "DevExpress.XtraEditors.v8.2")
                {
                    ExcuteMethod("IxleVan.Common.DevLocalizationCHS.dll", "IxleVan.Common.DevLocalizationCHS.DevControlToCHS"
                        , "XtraEditorsToCHS");
                }
            }
            catch { }
        }

        /// <summary>
        /// 执行方法
        /// </summary>
        public static bool ExcuteMethod(string ImgPath, string TypeName, string MethodName)
        {
            // Stays false unless every step, up to and including Invoke, completes without an
            // exception.
            bool invoked = false;
            Type t;
            MethodInfo mi;
            System.Reflection.Assembly asm;
            object instance;
            try
            {
                // ImgPath is resolved against the executable's folder, not the current working
                // directory. GetFullPath normalises the joined "/" separator into a full path.
                string FullPath = System.IO.Path.GetFullPath(Application.StartupPath + "/" + ImgPath);
                // Throws if the file is missing or cannot be loaded. The exception is caught below
                // and the method returns false.
                asm = System.Reflection.Assembly.LoadFrom(FullPath);
                // GetType returns null when the type is not found. The GetMethod call then throws
                // and ends up in the catch, the same as any other failure.
                t = asm.GetType(TypeName);
                // The type needs a public parameterless constructor. The instance is the Invoke
                // target, so the method may be an instance method, and a static method would
                // ignore it.
                instance = asm.CreateInstance(TypeName);
                // Finds only a public method with this name. Overloads with the same name make
                // GetMethod throw. Passing null arguments to Invoke means the method must take no
                // parameters.
                mi = t.GetMethod(MethodName);
                mi.Invoke(instance, null);
                invoked = true;
            }
            catch (Exception ex)
            {
                // Unlike the callers' silent catches, this shows the failure to the user. It
                // happens once per failed call, and the method returns false.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Only clears local references. The loaded assembly stays in the application
                // domain for the rest of the process.
                asm = null;
                t = null;
                instance = null;
                mi = null;
            }
            // The caller gets true only when the target method ran to completion.
            return invoked;
        }

    }

}
