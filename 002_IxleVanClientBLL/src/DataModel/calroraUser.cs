// The client's own data model, written for this project: the logged-in operator.
using System.Data;

namespace IxleVan.Common.DataModel
{
    /// <summary>
    /// 登录用户数据集
    /// </summary>
    public class calroraUser : DataSet
    {
        /// <summary>
        /// 登录用户表(22列)
        /// </summary>
        public DataTable twphUser;

        /// <summary>
        /// 建立登录用户表
        /// </summary>
        public calroraUser()
        {
            twphUser = Tables.Add("twphUser");
            foreach (string column in new string[] { "RYBM", "RYNM", "RYXM", "CSRQ", "SFZH", "XB", "DLDM", "DLMM", "JGBM", "JGMC", "SJJGBM", "SJJGMC", "JSBM", "JSMC", "KSBM", "KSMC", "RYLX", "QYZT", "JGLB", "JGLBMC", "DLRQ", "DLSJ" })
            {
                twphUser.Columns.Add(column, typeof(string));
            }
        }
    }
}
