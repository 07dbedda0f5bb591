using System.Data;
using IxleVan.Common.EnterpriseLibrary.Data;
using IxleVan.Common.EnterpriseLibrary.Configuration;
using IxleVan.Common.EnterpriseLibrary.Text;
using IxleVan.Client.DataService.SystemManage;

namespace IxleVan.Client.BLL
{
/// <summary>
/// 功能权限管理类
/// </summary>
	public class PriorityManager
	{
		public const string DN_CODE = "menu";
		public const string DN_PARENTCODE = "menu_parent";
		public const string DN_FUNCCODE="fcode";
		public const string DN_FUNCTYPE="ftype";
		public const string DN_MENUCAPTON = "menu_name";
		public const string DN_MODULE = "dll";
		public const string DN_ENTRY = "proc_name";
		public const string DN_MENUORDER = "miorder";
		public const string DN_ICON = "icon";
		//得到子功能
		public DataTable GetSubFun(string FilterField,string KeyCode)
		{
			// Returns null when nothing matches or when any step throws, because the exception is
			// swallowed.
			DataTable dtRt=null;
			string sMenuCode="";
			try
			{
				DataView myDView=new DataView(GetSysCacheItem.OpPriority);
				myDView.RowFilter=string.Format("{0} = '{1}'",FilterField,KeyCode);
				if(myDView.Count>=1)
				{
					sMenuCode=myDView[0][DN_CODE].ToString();
					// For an entry whose ftype is not "0", the code climbs to an ftype-0 ancestor
					// with an fcode whose menu code is a prefix of this one. With ascending sort
					// the shortest prefix comes first. For example, "0102" resolves to "01". Without
					// such an ancestor the entry keeps its own code.
					if("0"!=myDView[0][DN_FUNCTYPE].ToString())
					{
						myDView.RowFilter = string.Format("ISNULL({0},'9') = '0' AND ('{1}' LIKE {2}+'*' AND ISNULL({3},'')<>'')",DN_FUNCTYPE,sMenuCode,DN_CODE,DN_FUNCCODE);
						myDView.Sort = "menu ASC";
						if(myDView.Count>=1)
						{
							sMenuCode=myDView[0][DN_CODE].ToString();
						}
					}
					// Returns every entry whose menu code starts with the resolved code, including
					// that entry itself.
					myDView.RowFilter = string.Format("{0} LIKE '{1}*'",DN_CODE,sMenuCode);
					dtRt=myDView.ToTable();
				}
			}
			catch
			{
			}
			return dtRt;
		}
	}
}
