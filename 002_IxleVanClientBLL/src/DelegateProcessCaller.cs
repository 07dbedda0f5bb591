/*
 * Passes named values between a menu that opens another and the menu it opens, and opens such a
 * menu. Every getter and setter builds the same prefixed key and picks its store by
 * IsInvokeOtherDll: when it is "1", strings go to text and DataSets or DataTables to XML through
 * OfflineHelper; otherwise all go to the shared cache _sysCD. Both sides must see the same
 * setting, or a read looks in the other store. Invoke finds the function code in OpPriority and
 * hands that row's dll and proc_name to ProcessManagerHelper.
 */
using System;
using System.Data;
using System.Windows.Forms;
using IxleVan.Common.EnterpriseLibrary.Process;
using IxleVan.Common.EnterpriseLibrary.Offline;

namespace IxleVan.Client.BLL
{
    public class DelegateProcessCaller
    {
        /// <summary>
        /// A null cache entry gives null; an entry of any other type throws InvalidCastException.
        /// </summary>
        public static DpcParameter Parameters
        {
            get { return (DpcParameter)GetSysCacheItem.DpcParams; }
        }

        /// <summary>
        /// 提供给代打调用的获取共享参数
        /// </summary>
        public static string GetParameter(string ParName)
        {
            // Stays empty when the read throws, since the catch swallows every exception, so
            // callers cannot tell a failed read from an empty value.
            string result = "";
            try
            {
                if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
                {
                    // Every key gets the same prefix, so a name set by SetParameter is read here
                    // under the same key. For example, "X" is stored as
                    // "var.IxleVan.CalroraInvoke.DpcParameter.X".
                    result = OfflineHelper.ReadDataFromTxt("var.IxleVan.CalroraInvoke.DpcParameter." + ParName);
                }
                else
                {
                    // If the cached entry is not a string, such as a DataSet stored by
                    // SetParameterByDataSet, the cast throws and "" is returned.
                    result = (string)GetSysCacheItem._sysCD.GetCacheData("var.IxleVan.CalroraInvoke.DpcParameter." + ParName);
                }
            }
            catch
            { }
            return result;
        }

        /// <summary>
        /// 提供给代打调用的获取共享参数
        /// </summary>
        public static DataSet GetParameterByDataSet(string ParName)
        {
            DataSet ds = new DataSet();
            try
            {
                if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
                {
                    ds = OfflineHelper.ReadDataFromXML("var.IxleVan.CalroraInvoke.DpcParameter." + ParName);
                }
                else
                {
                    ds = (DataSet)GetSysCacheItem._sysCD.GetCacheData("var.IxleVan.CalroraInvoke.DpcParameter." + ParName);
                }

            }
            catch
            { }
            return ds;
        }

        /// <summary>
        /// 提供给代打调用的获取共享参数
        /// </summary>
        public static DataTable GetParameterByDataTable(string ParName)
        {
            DataTable dt = new DataTable();
            try
            {
                if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
                {
                    // The XML store holds a DataSet, so only its first table is kept; a DataSet
                    // with no tables throws on Tables[0] and the empty table above is returned.
                    dt = OfflineHelper.ReadDataFromXML("var.IxleVan.CalroraInvoke.DpcParameter." + ParName).Tables[0];
                }
                else
                {
                    // The cache keeps the object as stored, so a value written by
                    // SetParameterByDataSet fails this cast here.
                    dt = (DataTable)GetSysCacheItem._sysCD.GetCacheData("var.IxleVan.CalroraInvoke.DpcParameter." + ParName);
                }

            }
            catch
            { }
            return dt;
        }


        /// <summary>
        /// 提供给被代打调用的设置传出参数(也可以被代打调用)
        /// </summary>
        public static void SetParameter(string ParName, string ParValue)
        {
            try
            {
                if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
                {
                    // Value comes first and key second, the reverse of SetCacheData below.
                    OfflineHelper.WriteDataToTxt(ParValue, "var.IxleVan.CalroraInvoke.DpcParameter." + ParName);
                }
                else
                {
                    GetSysCacheItem._sysCD.SetCacheData("var.IxleVan.CalroraInvoke.DpcParameter." + ParName, ParValue);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// 提供给被代打调用的设置传出参数(也可以被代打调用)
        /// </summary>
        public static void SetParameterByDataSet(string ParName, DataSet ParDataSetValue)
        {
            try
            {
                if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
                {
                    OfflineHelper.WriteDataToXML(ParDataSetValue, "var.IxleVan.CalroraInvoke.DpcParameter." + ParName);
                }
                else
                {
                    GetSysCacheItem._sysCD.SetCacheData("var.IxleVan.CalroraInvoke.DpcParameter." + ParName, ParDataSetValue);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// 提供给被代打调用的设置传出参数(也可以被代打调用)
        /// </summary>
        public static void SetParameterByDataTable(string ParName, DataTable ParDataTableValue)
        {
            try
            {
                if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
                {
                    OfflineHelper.WriteDataToXML(ParDataTableValue, "var.IxleVan.CalroraInvoke.DpcParameter." + ParName);
                }
                else
                {
                    GetSysCacheItem._sysCD.SetCacheData("var.IxleVan.CalroraInvoke.DpcParameter." + ParName, ParDataTableValue);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// 提供给前台打开一个代打菜单
        /// </summary>
        public static void Invoke(string DelegateFuncName)
        {
            try
            {
                DataTable dtOP = GetSysCacheItem.OpPriority;
                // Takes the first row whose fcode equals the name; no match makes [0] throw, the
                // catch ignores it, and nothing opens.
                DataRow dr = dtOP.Select("fcode='" + EscapeFilterValue(DelegateFuncName) + "'")[0];
                ProcessManagerHelper.CreateMiInstanceForInvoke(dr["dll"].ToString(), dr["proc_name"].ToString());
            }
            catch
            { }
        }

        /// <summary>
        /// 提供给前台打开一个代打菜单
        /// </summary>
        public static void Invoke(string DelegateFuncName, string sGNDM, string sJGDM, string sJGMC, string sDLYH, string sDLMM, string sYWXML)
        {
            try
            {
                DataTable dtOP = GetSysCacheItem.OpPriority;
                DataRow dr = dtOP.Select("fcode='" + EscapeFilterValue(DelegateFuncName) + "'")[0];
                // Same lookup as the one-argument overload; the six extra strings go unchanged to
                // CreateMiInstanceForInvoke.
                ProcessManagerHelper.CreateMiInstanceForInvoke(dr["dll"].ToString(), dr["proc_name"].ToString(), sGNDM, sJGDM, sJGMC, sDLYH, sDLMM, sYWXML);
            }
            catch
            { }
        }

        private static string EscapeFilterValue(string value)
        {
            // Null becomes an empty string and each single quote is doubled, the DataTable filter
            // escape, so a'b becomes a''b and stays one literal.
            return (value ?? "").Replace("'", "''");
        }
    }
}
