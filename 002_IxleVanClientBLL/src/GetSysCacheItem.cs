/*
 * Holds the key names of the shared system cache and static properties that read the logged-in
 * operator's details, permissions, global parameters and offline state. Most readers first check
 * GetSysAppConfigItem.IsInvokeOtherDll. When it is "1", values come from OfflineHelper's text or
 * XML stores; otherwise they come from the CacheDataBase fetched once for "system" and kept in
 * _sysCD. The operator properties return "" on any failure instead of throwing, so a missing login
 * record looks the same as an empty field. The login and global records have to be in the cache
 * before these properties are read.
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
	public class GetSysCacheItem
	{
		/// <summary>
		/// Set during static initialization, before any member of the class is first used; all
		/// cache reads and writes in this class go through this one instance.
		/// </summary>
		public static CacheDataBase _sysCD = CacheDataManager.GetCacheDataSafe("system");

		/// <summary>
		/// Holds the value ConfigurationHelper gave at type initialization; it is not read again
		/// afterwards.
		/// </summary>
		public static string DN_CalroraInvokeRegeditRoot = ConfigurationHelper.InvokeBasicSetupRegRoot;

		/// <summary>
		/// Builds the log path under the Windows system directory, for example
		/// C:\Windows\system32\CalroraAppLog.log when that is the system directory.
		/// </summary>
		public static string DN_CalroraLogFilePath = Environment.SystemDirectory + "\\CalroraAppLog.log";

		/// <summary>
		/// 委托传入的参数
		/// </summary>
		public const string DN_DPCPARAMS = "rec.IxleVan.DelecallParams";

		/// <summary>
		/// 操作人离线工作状态，
		/// </summary>
		public const string DN_OFFLINE = "var.IxleVan.Offline";

		/// <summary>
		/// 当前登录用户有效信息
		/// </summary>
		public const string DN_CALRORA_SYS_CZRY	= "tab.IxleVan.CALRORA_SYS_CZRY";

		/// <summary>
		/// 当前登录用户主菜单权限
		/// </summary>
		public const string DN_CALRORA_SYS_GNCD	= "tab.IxleVan.CALRORA_SYS_GNCD";

		/// <summary>
		/// 当前登录用户权限
		/// </summary>
		public const string DN_CALRORA_Current_User_Right	= "tab.IxleVan.CALRORA_Current_User_Right";

		/// <summary>
		/// 字典表
		/// </summary>
		public const string	DN_CALRORA_Dictionary			= "tab.IxleVan.CALRORA_Dictionary";
		/// <summary>
		/// 获取或设置当前角色属性
		/// </summary>
		public const string	DN_RoleProperty = "var.IxleVan.RoleProperty";

		/// <summary>
		/// 获取系统全局参数
		/// </summary>
		public const string	DN_GLOBALCACHE				= "tab.IxleVan.sys3_globalcache";

		/// <summary>
		/// 操作人离线登录的状态ID
		/// </summary>
		public const string DN_OfflineUserInfo = "tab.IxleVan.OfflineUserInfo";

		/// <summary>
		/// Each tab. key read in this class is cast to a DataSet or DataTable, and the var. key
		/// DN_OFFLINE holds a boolean; this key and the next are not read by any property here.
		/// </summary>
		public const string DN_CalroraStorageSysCzry = "tab.IxleVan.CalroraStorageSysCzry";

		public const string DN_CalroraStorageCompanyRight = "tab.IxleVan.CalroraStorageCompanyRight";

		/// <summary>
		/// WebService URL
		/// </summary>
		public const string DN_SQLWebServiceURL = "var.IxleVan.Sqlserver.WebServiceUrl";
		/// <summary>
		/// OracleWebServiceURL
		/// </summary>
		public const string DN_OracleWebServiceURL = "var.IxleVan.Oracle.WebServiceUrl";


		/// <summary>
		/// 操作人菜单权限
		/// </summary>
		public const string DN_MenuQX = "tab.IxleVan.MenuQX";
		

		#region 接口参数

		/// <summary>
		/// 调度客接口传入参数
		/// </summary>
		public const string DN_CalroraInvokeDpcParameter = "var.IxleVan.CalroraInvoke.DpcParameter";

		#endregion

		#region 以下是共用工具的属性方法

		/// <summary>
		/// 系统缓存管理接口
		/// </summary>
		public static CacheDataBase DataCache
		{
			// Returns the same instance as _sysCD, so writes made through it are seen by every
			// property in this class.
			get { return _sysCD; }
		}

		#region 操作人信息

		/// <summary>
		/// 操作人编码
		/// </summary>
		public static string RYBM
		{
			// Every operator property below follows this pattern. In invoke mode it reads one
			// value from the text store by a literal key. Otherwise it takes the named column from
			// the first row of the first table in the cached login DataSet. Any exception, such as
			// a missing cache entry, no rows or an absent column, is swallowed and "" is returned.
			get
			{
				string str = "";
				try
				{
					if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
					{
						// The text-store key begins with the constant's name
						// "DN_CALRORA_SYS_CZRY", not its value "tab.IxleVan.CALRORA_SYS_CZRY", so
						// the two modes use different keys for the same record.
						str =OfflineHelper.ReadDataFromTxt("DN_CALRORA_SYS_CZRY.Invoke.LoginUser.RYBM");
					}
					else
					{
						// Only row 0 is read, so any further rows in the cached table are ignored;
						// a DBNull cell gives "" through ToString.
						str = ((DataSet)_sysCD.GetCacheData(GetSysCacheItem.DN_CALRORA_SYS_CZRY)).Tables[0].Rows[0]["RYBM"].ToString();
					}
				}catch{}
				return str;
			}
		}

		/// <summary>
		/// 操作人账号
		/// </summary>
		public static string RYNM
		{
			get
			{
				string str = "";
				try
				{
					if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
					{
						str =OfflineHelper.ReadDataFromTxt("DN_CALRORA_SYS_CZRY.Invoke.LoginUser.RYNM");
					}
					else
					{
                        str = ((DataSet)_sysCD.GetCacheData(GetSysCacheItem.DN_CALRORA_SYS_CZRY)).Tables[0].Rows[0]["RYNM"].ToString();
					}
				}catch{}
				return str;
			}
		}

		/// <summary>
		/// 操作人姓名
		/// </summary>
		public static string RYXM
		{
			get
			{
				string str = "";
				try
				{
					if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
					{
						str =OfflineHelper.ReadDataFromTxt("DN_CALRORA_SYS_CZRY.Invoke.LoginUser.RYXM");
					}
					else
					{
						str = ((DataSet)_sysCD.GetCacheData(GetSysCacheItem.DN_CALRORA_SYS_CZRY)).Tables[0].Rows[0]["RYXM"].ToString();
					}
				}catch{}
				return str;
			}
		}

		/// <summary>
		/// 出生日期
		/// </summary>
		public static string CSRQ
		{
			get
			{
				string str = "";
				try
				{
					if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
					{
						str =OfflineHelper.ReadDataFromTxt("DN_CALRORA_SYS_CZRY.Invoke.LoginUser.CSRQ");
					}
					else
					{
						// The value is the cell's ToString text, so if the column holds a
						// DateTime, its form follows the current culture.
						str = ((DataSet)_sysCD.GetCacheData(GetSysCacheItem.DN_CALRORA_SYS_CZRY)).Tables[0].Rows[0]["CSRQ"].ToString();
					}
				}catch{}
				return str;
			}
		}

		/// <summary>
		/// 身份证号
		/// </summary>
		public static string SFZH
		{
			get
			{
				string str = "";
				try
				{
					if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
					{
						str =OfflineHelper.ReadDataFromTxt("DN_CALRORA_SYS_CZRY.Invoke.LoginUser.SFZH");
					}
					else
					{
						str = ((DataSet)_sysCD.GetCacheData(GetSysCacheItem.DN_CALRORA_SYS_CZRY)).Tables[0].Rows[0]["SFZH"].ToString();
					}
				}catch{}
				return str;
			}
		}

		/// <summary>
		/// 性别
		/// </summary>
		public static string XB
		{
			get
			{
				string str = "";
				try
				{
					if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
					{
						str =OfflineHelper.ReadDataFromTxt("DN_CALRORA_SYS_CZRY.Invoke.LoginUser.XB");
					}
					else
					{
						str = ((DataSet)_sysCD.GetCacheData(GetSysCacheItem.DN_CALRORA_SYS_CZRY)).Tables[0].Rows[0]["XB"].ToString();
					}
				}catch{}
				return str;
			}
		}

		/// <summary>
		/// 登录代码
		/// </summary>
		public static string DLDM
		{
			get
			{
				string str = "";
				try
				{
					if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
					{
						str =OfflineHelper.ReadDataFromTxt("DN_CALRORA_SYS_CZRY.Invoke.LoginUser.DLDM");
					}
					else
					{
						str = ((DataSet)_sysCD.GetCacheData(GetSysCacheItem.DN_CALRORA_SYS_CZRY)).Tables[0].Rows[0]["DLDM"].ToString();
					}
				}catch{}
				return str;
			}
		}

		/// <summary>
		/// 登录密码
		/// </summary>
		public static string DLMM
		{
			get
			{
				string str = "";
				try
				{
					if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
					{
						str =OfflineHelper.ReadDataFromTxt("DN_CALRORA_SYS_CZRY.Invoke.LoginUser.DLMM");
					}
					else
					{
						str = ((DataSet)_sysCD.GetCacheData(GetSysCacheItem.DN_CALRORA_SYS_CZRY)).Tables[0].Rows[0]["DLMM"].ToString();
					}
				}catch{}
				return str;
			}
		}

		/// <summary>
		/// 登录日期
		/// </summary>
		public static string DLRQ
		{
			get
			{
				string str = "";
				try
				{
					if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
					{
						str =OfflineHelper.ReadDataFromTxt("DN_CALRORA_SYS_CZRY.Invoke.LoginUser.DLRQ");
					}
					else
					{
						// As with CSRQ, the text form of a date or time column depends on the
						// current culture.
						str = ((DataSet)_sysCD.GetCacheData(GetSysCacheItem.DN_CALRORA_SYS_CZRY)).Tables[0].Rows[0]["DLRQ"].ToString();
					}
				}catch{}
				return str;
			}
		}

		/// <summary>
		/// 登录时间
		/// </summary>
		public static string DLSJ
		{
			get
			{
				string str = "";
				try
				{
					if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
					{
						str =OfflineHelper.ReadDataFromTxt("DN_CALRORA_SYS_CZRY.Invoke.LoginUser.DLSJ");
					}
					else
					{
						str = ((DataSet)_sysCD.GetCacheData(GetSysCacheItem.DN_CALRORA_SYS_CZRY)).Tables[0].Rows[0]["DLSJ"].ToString();
					}
				}catch{}
				return str;
			}
		}

		/// <summary>
		/// 机构编码
		/// </summary>
		public static string JGBM
		{
			get
			{
				string str = "";
				try
				{
					if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
					{
						str =OfflineHelper.ReadDataFromTxt("DN_CALRORA_SYS_CZRY.Invoke.LoginUser.JGBM");
					}
					else
					{
						str = ((DataSet)_sysCD.GetCacheData(GetSysCacheItem.DN_CALRORA_SYS_CZRY)).Tables[0].Rows[0]["JGBM"].ToString();
					}
				}catch{}
				return str;
			}
		}


		/// <summary>
		/// 机构名称
		/// </summary>
		public static string JGMC
		{
			get
			{
				string str = "";
				try
				{
					if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
					{
						str =OfflineHelper.ReadDataFromTxt("DN_CALRORA_SYS_CZRY.Invoke.LoginUser.JGMC");
					}
					else
					{
						str = ((DataSet)_sysCD.GetCacheData(GetSysCacheItem.DN_CALRORA_SYS_CZRY)).Tables[0].Rows[0]["JGMC"].ToString();
					}
				}catch{}
				return str;
			}
		}

		/// <summary>
		/// 机构类别
		/// </summary>
		public static string JGLB
		{
			get
			{
				string str = "";
				try
				{
					if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
					{
						str =OfflineHelper.ReadDataFromTxt("DN_CALRORA_SYS_CZRY.Invoke.LoginUser.JGLB");
					}
					else
					{
						str = ((DataSet)_sysCD.GetCacheData(GetSysCacheItem.DN_CALRORA_SYS_CZRY)).Tables[0].Rows[0]["JGLB"].ToString();
					}
				}catch{}
				return str;
			}
		}

		/// <summary>
		/// 机构类别名称
		/// </summary>
		public static string JGLBMC
		{
			get
			{
				string str = "";
				try
				{
					if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
					{
						str =OfflineHelper.ReadDataFromTxt("DN_CALRORA_SYS_CZRY.Invoke.LoginUser.JGLBMC");
					}
					else
					{
						str = ((DataSet)_sysCD.GetCacheData(GetSysCacheItem.DN_CALRORA_SYS_CZRY)).Tables[0].Rows[0]["JGLBMC"].ToString();
					}
				}catch{}
				return str;
			}
		}

		/// <summary>
		/// 上级机构编码
		/// </summary>
		public static string SJJGBM
		{
			get
			{
				string str = "";
				try
				{
					if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
					{
						str =OfflineHelper.ReadDataFromTxt("DN_CALRORA_SYS_CZRY.Invoke.LoginUser.SJJGBM");
					}
					else
					{
						str = ((DataSet)_sysCD.GetCacheData(GetSysCacheItem.DN_CALRORA_SYS_CZRY)).Tables[0].Rows[0]["SJJGBM"].ToString();
					}
				}catch{}
				return str;
			}
		}

		/// <summary>
		/// 上级机构名称
		/// </summary>
		public static string SJJGMC
		{
			get
			{
				string str = "";
				try
				{
					if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
					{
						str =OfflineHelper.ReadDataFromTxt("DN_CALRORA_SYS_CZRY.Invoke.LoginUser.SJJGMC");
					}
					else
					{
						str = ((DataSet)_sysCD.GetCacheData(GetSysCacheItem.DN_CALRORA_SYS_CZRY)).Tables[0].Rows[0]["SJJGMC"].ToString();
					}
				}catch{}
				return str;
			}
		}

		/// <summary>
		/// 角色编码
		/// </summary>
		public static string JSBM
		{
			get
			{
				string str = "";
				try
				{
					if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
					{
						str =OfflineHelper.ReadDataFromTxt("DN_CALRORA_SYS_CZRY.Invoke.LoginUser.JSBM");
					}
					else
					{
						str = ((DataSet)_sysCD.GetCacheData(GetSysCacheItem.DN_CALRORA_SYS_CZRY)).Tables[0].Rows[0]["JSBM"].ToString();
					}
				}catch{}
				return str;
			}
		}

		/// <summary>
		/// 角色名称
		/// </summary>
		public static string JSMC
		{
			get
			{
				string str = "";
				try
				{
					if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
					{
						str =OfflineHelper.ReadDataFromTxt("DN_CALRORA_SYS_CZRY.Invoke.LoginUser.JSMC");
					}
					else
					{
						str = ((DataSet)_sysCD.GetCacheData(GetSysCacheItem.DN_CALRORA_SYS_CZRY)).Tables[0].Rows[0]["JSMC"].ToString();
					}
				}catch{}
				return str;
			}
		}

		/// <summary>
		/// 科室编码
		/// </summary>
		public static string KSBM
		{
			get
			{
				string str = "";
				try
				{
					if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
					{
						str =OfflineHelper.ReadDataFromTxt("DN_CALRORA_SYS_CZRY.Invoke.LoginUser.KSBM");
					}
					else
					{
						str = ((DataSet)_sysCD.GetCacheData(GetSysCacheItem.DN_CALRORA_SYS_CZRY)).Tables[0].Rows[0]["KSBM"].ToString();
					}
				}catch{}
				return str;
			}
		}

		/// <summary>
		/// 科室名称
		/// </summary>
		public static string KSMC
		{
			get
			{
				string str = "";
				try
				{
					if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
					{
						str =OfflineHelper.ReadDataFromTxt("DN_CALRORA_SYS_CZRY.Invoke.LoginUser.KSMC");
					}
					else
					{
						str = ((DataSet)_sysCD.GetCacheData(GetSysCacheItem.DN_CALRORA_SYS_CZRY)).Tables[0].Rows[0]["KSMC"].ToString();
					}
				}catch{}
				return str;
			}
		}

		/// <summary>
		/// 人员类型
		/// </summary>
		public static string RYLX
		{
			get
			{
				string str = "";
				try
				{
					if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
					{
						str =OfflineHelper.ReadDataFromTxt("DN_CALRORA_SYS_CZRY.Invoke.LoginUser.RYLX");
					}
					else
					{
						str = ((DataSet)_sysCD.GetCacheData(GetSysCacheItem.DN_CALRORA_SYS_CZRY)).Tables[0].Rows[0]["RYLX"].ToString();
					}
				}catch{}
				return str;
			}
		}

		/// <summary>
		/// 启用状态
		/// </summary>
		public static string QYZT
		{
			get
			{
				string str = "";
				try
				{
					if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
					{
						str =OfflineHelper.ReadDataFromTxt("DN_CALRORA_SYS_CZRY.Invoke.LoginUser.QYZT");
					}
					else
					{
						str = ((DataSet)_sysCD.GetCacheData(GetSysCacheItem.DN_CALRORA_SYS_CZRY)).Tables[0].Rows[0]["QYZT"].ToString();
					}
				}catch{}
				return str;
			}
		}

		#endregion

		/// <summary>
		/// 获取全局参数
		/// </summary>
		public static DataSet GlobalCacheData
		{
			// Unlike the operator properties, this has no try/catch, so a missing cache entry or a
			// failing SysCacheData call reaches the caller.
			get 
			{
				if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
				{
                    // Invoke mode asks SysCacheData for the data of the current organization and
                    // operator through JGBM and RYBM, which read the text store and hand "" on if
                    // they fail. CalroraCommon.GetSysConfigGlobalValueForInvoke reads the XML
                    // store in this mode instead.
                    return new SysCacheData().GetGlobalData(GetSysCacheItem.JGBM, GetSysCacheItem.RYBM);
				}
				else
				{
					// Copy gives the caller a separate DataSet, so edits to it do not change the
					// cached one.
					return ((DataSet)_sysCD.GetCacheData(GetSysCacheItem.DN_GLOBALCACHE)).Copy();
				}
			}
		}

		/// <summary>
		/// 获取当前操作人的权限角色
		/// </summary>
		public static DataSet Current_User_Right
		{
			// Starts from an empty DataSet, which is what the caller gets when reading throws. A
			// null from the store is passed through by the cast without an exception, so callers
			// can still receive null.
			get
			{
				DataSet ds = new DataSet();
				try
				{
					if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
					{
						ds = OfflineHelper.ReadDataFromXML(DN_CALRORA_Current_User_Right);
					}
					else
					{
						ds = (DataSet)_sysCD.GetCacheData(DN_CALRORA_Current_User_Right);
					}
				}catch{}
				return ds;
			}
		}

		/// <summary>
		/// 获取或设置离线工作状态
		/// </summary>
		public static bool IsOffline
		{
			// Any read or parse failure leaves false. Convert.ToBoolean on text accepts "True" or
			// "false" in any letter case, while text such as "1" throws and falls back to false.
			get
			{
				bool I_Offline = false;
				try
				{
					if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
					{
						I_Offline = Convert.ToBoolean(OfflineHelper.ReadDataFromTxt(DN_OFFLINE));
					}
					else
					{
						I_Offline = Convert.ToBoolean(_sysCD.GetCacheData(DN_OFFLINE));
					}
				}catch{}
				
				return I_Offline; 
			}
			// The cache is written first and outside any try block, so a cache failure throws
			// before the text store is touched.
			set
			{
				// In invoke mode the getter reads the text store, so the value goes there as well.
				_sysCD.SetCacheData(DN_OFFLINE,value);
				if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
				{
					// bool.ToString gives "True" or "False", which the getter's Convert.ToBoolean
					// parses back to the same value.
					OfflineHelper.WriteDataToTxt(value.ToString(), DN_OFFLINE);
				}
			}
		}
		
		/// <summary>
		/// 操作人菜单优先权
		/// </summary>
		public static DataTable OpPriority
		{
			// No exception handling: a missing entry, or a cached value that is not a DataTable,
			// throws to the caller. Cache mode casts the entry to DataTable, while invoke mode
			// reads a DataSet from XML and takes its first table. Both results are copied, so
			// changes to them leave the source unchanged.
			get
			{
				DataTable dataTable = new DataTable();
				if(GetSysAppConfigItem.IsInvokeOtherDll == "1")
				{
					dataTable = OfflineHelper.ReadDataFromXML(DN_MenuQX).Tables[0].Copy();
				}
				else
				{
					dataTable= ((DataTable)_sysCD.GetCacheData(DN_MenuQX)).Copy();
				}
				return dataTable;
			}
		}

		/// <summary>
		/// 获取委托参数
		/// </summary>
		public static object DpcParams
		{
			// There is no invoke-mode branch: the value always comes from the cache, and any
			// exception gives null.
			get 
			{
				object I_Dpc = null;
				try
				{
					I_Dpc = _sysCD.GetCacheData(DN_DPCPARAMS);
				}catch{}
				return I_Dpc;
			}
		}

		#endregion

		/// <summary>
		/// 获取工作缓存数据
		/// </summary>
		public static object GetCacheData(string key)
		{
			// Turns exceptions from the shared cache into null, so callers cannot tell a failed
			// read from an entry that holds null.
			object cacheData = null;
			try
			{
				cacheData=_sysCD.GetCacheData(key);
			}
			catch{cacheData=null;}

			return cacheData;
		}
		/// <summary>
		/// 设置工作缓存数据
		/// </summary>
		public static void SetCacheData(string key, object val)
		{
			// Exceptions are swallowed, so the caller gets no sign that the write failed.
			try
			{
				_sysCD.SetCacheData(key,val);
			}
			catch{}
		}
	}
}
