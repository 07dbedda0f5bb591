// Replacement for the remote data service's server, in process: the operator service Sys_User
// (logins and operator lists) against table SYS_CZRY and the built-in super user of SYS_CONFIG_GLOBAL.
using System;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace IxleVan.Client.DataService.SystemManage
{
    /// <summary>
    /// 操作人员数据服务
    /// </summary>
    public class Sys_User
    {
        #region 登录验证

        /// <summary>
        /// 登录验证。type "1"：登录代码+密码；"2"：登录代码+密码+机构编码；"3"：内置超级用户（明文密码）。
        /// 成功时 Tables[0] 为该操作员的一行，失败时为 "F"
        /// </summary>
        public DataSet Sys_User_GetUserDataByXml(string xml, string type)
        {
            return DataServiceDb.Answer(delegate
            {
                XmlElement request = DataServiceDb.Request(xml);
                string dldm = DataServiceDb.Value(request, "DLDM");
                string dlmm = DataServiceDb.Value(request, "DLMM");
                DataSet ds = null;
                if (type == "1")
                {
                    ds = DataServiceDb.Query("SELECT * FROM SYS_CZRY WHERE DLDM=@p0 AND DLMM=@p1", dldm, dlmm);
                }
                else if (type == "2")
                {
                    ds = DataServiceDb.Query("SELECT * FROM SYS_CZRY WHERE DLDM=@p0 AND DLMM=@p1 AND JGBM=@p2", dldm, dlmm, DataServiceDb.Value(request, "JGBM"));
                }
                else if (type == "3")
                {
                    ds = SuperUser(dldm, dlmm);
                }
                return ds != null && ds.Tables[0].Rows.Count > 0 ? ds : null;
            });
        }

        /// <summary>
        /// 内置超级用户：与系统参数 SysFormatUserName、SysFormatUserPassword(加密) 相符时给出机构 "0000" 的操作员行
        /// </summary>
        private static DataSet SuperUser(string dldm, string dlmm)
        {
            string sql = "SELECT CSZ FROM SYS_CONFIG_GLOBAL WHERE SSXT='99' AND CSMC=@p0";
            string name = DataServiceDb.Scalar(sql, "SysFormatUserName");
            string password = Decrypt(DataServiceDb.Scalar(sql, "SysFormatUserPassword"));
            if (name == "" || dldm.ToLower() != name.ToLower() || dlmm != password)
            {
                return null;
            }
            DataSet ds = DataServiceDb.Query("SELECT * FROM SYS_CZRY WHERE 1=0");
            DataRow row = ds.Tables[0].NewRow();
            foreach (DataColumn column in ds.Tables[0].Columns)
            {
                row[column] = "";
            }
            row["RYBM"] = "0000";
            row["RYNM"] = name;
            row["RYXM"] = "超级用户";
            row["DLDM"] = name;
            row["JGBM"] = "0000";
            row["JGMC"] = "全部机构";
            row["QYZT"] = "1";
            ds.Tables[0].Rows.Add(row);
            return ds;
        }

        /// <summary>
        /// 解密系统参数中的密码：AES-128-CBC、PKCS7，Base64 密文，UTF-8 明文
        /// </summary>
        private static string Decrypt(string text)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform decryptor = aes.CreateDecryptor(Encoding.ASCII.GetBytes("IxleVanSecureKey"), Encoding.ASCII.GetBytes("IxleVanSecureIV!")))
            {
                byte[] data = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        #endregion

        #region 操作人员列表

        /// <summary>
        /// 某机构的全部操作员。type "1"：按请求中的 JGBM
        /// </summary>
        public DataSet Sys_User_SelectCzryDataByXml(string xml, string type)
        {
            return DataServiceDb.Answer(delegate
            {
                if (type != "1")
                {
                    return null;
                }
                return DataServiceDb.Query("SELECT * FROM SYS_CZRY WHERE JGBM=@p0 ORDER BY RYBM", DataServiceDb.Value(DataServiceDb.Request(xml), "JGBM"));
            });
        }

        /// <summary>
        /// 全部操作员
        /// </summary>
        public DataSet Sys_User_GetAllUserData()
        {
            return DataServiceDb.Answer(delegate
            {
                return DataServiceDb.Query("SELECT * FROM SYS_CZRY ORDER BY JGBM, RYBM");
            });
        }

        #endregion
    }
}
