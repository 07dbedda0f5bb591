/*
 * Looks up one parameter value for a subsystem in the global configuration data. When
 * GetSysAppConfigItem.IsInvokeOtherDll is "1" the data comes from the offline XML store, and
 * otherwise from the system cache. The data is copied before filtering, and problems are shown in
 * message boxes before an empty string is returned.
 */
using System;
using System.Data;
using System.Windows.Forms;
using IxleVan.Common.EnterpriseLibrary.Data;
using IxleVan.Client.DataService.SystemManage;
using IxleVan.Common.EnterpriseLibrary.Configuration;
using IxleVan.Common.EnterpriseLibrary.Offline;
using IxleVan.Common.EnterpriseLibrary.Windows;

namespace IxleVan.Client.BLL
{
	public class CalroraCommon
	{
		public CalroraCommon()
		{}

		/// <summary>
		/// 获取“SYS_CONFIG_GLOBAL”表中的指定名称的子系统参数全局变量的值
		/// </summary>
		/// <param name="sCSMC">指定名称的参数</param>
		/// <param name="sSSXT">子系统编码</param>
		/// <returns></returns>
		public static string GetSysConfigGlobalValueForInvoke(string sCSMC, string sSSXT)
		{
			if(string.IsNullOrEmpty(sSSXT))
			{
				MessageBox.Show("系统错误，GetSysConfigGlobalValue方法中，子系统“" + sSSXT + "”传入值不能为空！请检查！");
			}
			string sGlobalValue = string.Empty;

			DataSet ds=null;

            if(GetSysAppConfigItem.IsInvokeOtherDll=="1")
			{
				ds = OfflineHelper.ReadDataFromXML(GetSysCacheItem.DN_GLOBALCACHE).Copy();
			}
			else
			{
				ds=((DataSet)GetSysCacheItem.DataCache.GetCacheData(GetSysCacheItem.DN_GLOBALCACHE)).Copy();
			}

			DataView dv = new DataView(ds.Tables[0]);
			// Single quotes are doubled before the filter is built, so SSXT "a'b" becomes
			// SSXT='a''b' and cannot end the string literal early.
			dv.RowFilter = "SSXT='" + (sSSXT ?? string.Empty).Replace("'", "''") + "' and CSMC='" + (sCSMC ?? string.Empty).Replace("'", "''") + "'";
			// Zero matching rows and several matching rows both lead to the message box and an
			// empty result.
			if (dv.Count == 1)
			{
				sGlobalValue = dv[0]["CSZ"].ToString().Trim();
			}
			else
			{
				MessageBox.Show("系统错误，数据库中表SYS_CONFIG_GLOBAL，子系统“" + sSSXT + "”的参数“" + sCSMC + "”没有记录，或者有重复记录！请检查！");
			}
			return sGlobalValue;
		}
	}
}
