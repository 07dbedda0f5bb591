/*
 * Remembers login fields in the registry, checks a login against either a locally stored XML user
 * table or the data service, and tests whether the configured web service URL answers. Each screen
 * action has overloads for DevExpress editors and for plain WinForms controls. The Set and Get
 * methods share the registry location keyroot and the value names "LogionName", "CompanyID" and
 * "CompanyName", so a Set with the box unchecked blanks them and the next Get returns false. A
 * successful online login, with offline use enabled, writes the company's user table to the XML
 * store that a later offline login filters.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IxleVan.Common.DataModel;
using IxleVan.Common.EnterpriseLibrary.Configuration;
using IxleVan.Common.EnterpriseLibrary.Net;
using IxleVan.Common.EnterpriseLibrary.Offline;
using IxleVan.Common.EnterpriseLibrary.Text;
using IxleVan.Common.EnterpriseLibrary.Windows;
using IxleVan.Client.BLL;
using IxleVan.Client.DataService;
using IxleVan.Client.DataService.SystemManage;
using System.Web.Security;

namespace IxleVan.Client.BLL.User
{
    /// <summary>
    /// 说明：IxleVan用户BLL公共类。
    /// </summary>
    public class CALRORA_UserBLL
    {
        /// <summary>
        /// 用户名和登录单位记录在注册表的位置
        /// </summary>
        public static string keyroot = IxleVan.Common.EnterpriseLibrary.Configuration.ConfigurationHelper.CalroraLoginRegeditRoot + "\\" + IxleVan.Common.EnterpriseLibrary.Configuration.ConfigurationHelper.GetAppConfig("AppName");

        /// <summary>
        /// 是否是被调用的
        /// </summary>
        public static string _IsInvokeOtherDll = IxleVan.Common.EnterpriseLibrary.Configuration.ConfigurationHelper.GetAppConfig("IsInvokeOtherDll");

        /// <summary>
        /// 加密用户的密码(Form.FormsAuthentication)
        /// </summary>
        /// <param name="password">密码</param>
        /// <returns>加密的密码</returns>
        public static string GetIxleVanEncryptPassword(string password)
        {
            // FormsAuthentication hashes the string with SHA1 and returns the digest as
            // hexadecimal text, so the same input always gives the same string. The offline
            // RowFilter and the ordinary server requests both send DLMM in this form. Any change
            // to the algorithm here must match the form already held in the stored DLMM values.
            return FormsAuthentication.HashPasswordForStoringInConfigFile(password, "SHA1");
        }

        /// <summary>
        /// Saves or blanks the three remembered login values under keyroot, depending on the check
        /// box. Values are trimmed before saving, so "  abc " is stored as "abc".
        /// </summary>
        public static void SetIxleVanRigestLoginValue(TextEdit te_LoginName,CheckEdit chkE_RigestLoginNameAndCompanyID, TextEdit te_CompanyID, TextEdit te_CompanyName)
        {
            // An unchecked box writes empty strings instead of deleting the values. The Get
            // overloads read an empty value as nothing remembered.
            if (chkE_RigestLoginNameAndCompanyID.Checked)
            {
                // The value name "LogionName" must match the name the Get overloads read, or a
                // remembered name is never restored.
                ConfigurationHelper.SetRegistryValue(keyroot, "LogionName", te_LoginName.Text.Trim());
                ConfigurationHelper.SetRegistryValue(keyroot, "CompanyID", te_CompanyID.Text.Trim());
                ConfigurationHelper.SetRegistryValue(keyroot, "CompanyName", te_CompanyName.Text.Trim());
            }
            else
            {
                // Blanking all three values together keeps the Get rule consistent, because that
                // rule needs all three values to be non-empty.
                ConfigurationHelper.SetRegistryValue(keyroot, "LogionName", "");
                ConfigurationHelper.SetRegistryValue(keyroot, "CompanyID", "");
                ConfigurationHelper.SetRegistryValue(keyroot, "CompanyName", "");
            }
        }

        /// <summary>
        /// Same behaviour as the DevExpress overload above, for standard WinForms TextBox and
        /// CheckBox controls. Keep the two in step when the value names change.
        /// </summary>
        public static void SetIxleVanRigestLoginValue(TextBox tb_LoginName, CheckBox chk_RigestLoginNameAndCompanyID, TextBox tb_CompanyID, TextBox tb_CompanyName)
        {
            // Trimmed texts are written only while the box is checked. Otherwise the branch below
            // writes empty strings.
            if (chk_RigestLoginNameAndCompanyID.Checked)
            {
                ConfigurationHelper.SetRegistryValue(keyroot, "LogionName", tb_LoginName.Text.Trim());
                ConfigurationHelper.SetRegistryValue(keyroot, "CompanyID", tb_CompanyID.Text.Trim());
                ConfigurationHelper.SetRegistryValue(keyroot, "CompanyName", tb_CompanyName.Text.Trim());
            }
            else
            {
                // Blanks the same three value names as the DevExpress overload.
                ConfigurationHelper.SetRegistryValue(keyroot, "LogionName", "");
                ConfigurationHelper.SetRegistryValue(keyroot, "CompanyID", "");
                ConfigurationHelper.SetRegistryValue(keyroot, "CompanyName", "");
            }
        }

        /// <summary>
        /// Variant that remembers only the login name. It leaves the CompanyID and CompanyName
        /// values as they were. This matters because the five-argument Get overloads still require
        /// all three values.
        /// </summary>
        public static void SetIxleVanRigestLoginValue(TextEdit te_LoginName, CheckEdit chkE_RigestLoginNameAndCompanyID)
        {
            // Checked writes the trimmed name. Unchecked writes an empty string, which the
            // three-argument Get treats as nothing remembered.
            if (chkE_RigestLoginNameAndCompanyID.Checked)
            {
                ConfigurationHelper.SetRegistryValue(keyroot, "LogionName", te_LoginName.Text.Trim());
            }
            else
            {
                ConfigurationHelper.SetRegistryValue(keyroot, "LogionName", "");
            }
        }

        /// <summary>
        /// Fills the login form from the registry and returns whether remembered values were found.
        /// All three values must be non-empty. For example, a stored name with an empty CompanyID
        /// clears every field and unchecks the box.
        /// </summary>
        public static bool GetIxleVanRigestLoginValue(TextEdit te_LoginName, TextEdit te_LoginPassword, CheckEdit chkE_RigestLoginNameAndCompanyID, TextEdit te_CompanyID, TextEdit te_CompanyName)
        {
            try
            {
                string LoginNameValue = ConfigurationHelper.GetRegistryValue(keyroot, "LogionName", "");
                string CompanyIDValue = ConfigurationHelper.GetRegistryValue(keyroot, "CompanyID", "");
                string CompanyNameValue = ConfigurationHelper.GetRegistryValue(keyroot, "CompanyName", "");

                // A partial set counts as nothing remembered rather than filling only some of the
                // fields.
                if (!string.IsNullOrEmpty(LoginNameValue) && !string.IsNullOrEmpty(CompanyIDValue) && !string.IsNullOrEmpty(CompanyNameValue))
                {
                    // Setting the check box to true mirrors the state in which the values were
                    // saved, so the next SetIxleVanRigestLoginValue call keeps them.
                    te_LoginName.Text = LoginNameValue;
                    te_CompanyID.Text = CompanyIDValue;
                    te_CompanyName.Text = CompanyNameValue;
                    chkE_RigestLoginNameAndCompanyID.Checked = true;
                    return true;
                }
                else
                {
                    // Clearing here also wipes anything already typed into these editors. Calling
                    // this after the user has typed discards that input.
                    te_LoginName.Text = "";
                    te_CompanyID.Text = "";
                    te_CompanyName.Text = "";
                    chkE_RigestLoginNameAndCompanyID.Checked = false;
                    return false;
                }
            }
            catch
            {
                // Any exception from the registry reads falls back to the same empty state as a
                // miss. The caller only sees false, never the exception.
                te_LoginName.Text = "";
                te_CompanyID.Text = "";
                te_CompanyName.Text = "";
                chkE_RigestLoginNameAndCompanyID.Checked = false;
                return false;
            }
        }

        /// <summary>
        /// WinForms counterpart of the DevExpress overload above, with the same
        /// all-three-or-nothing rule and the same clearing on a miss or an exception.
        /// </summary>
        public static bool GetIxleVanRigestLoginValue(TextBox tb_LoginName, TextBox tb_LoginPassword, CheckBox chk_RigestLoginNameAndCompanyID, TextBox tb_CompanyID, TextBox tb_CompanyName)
        {
            try
            {
                string LoginNameValue = ConfigurationHelper.GetRegistryValue(keyroot, "LogionName", "");
                string CompanyIDValue = ConfigurationHelper.GetRegistryValue(keyroot, "CompanyID", "");
                string CompanyNameValue = ConfigurationHelper.GetRegistryValue(keyroot, "CompanyName", "");

                // Uses the same non-empty test on all three values as the DevExpress overload.
                if (!string.IsNullOrEmpty(LoginNameValue) && !string.IsNullOrEmpty(CompanyIDValue) && !string.IsNullOrEmpty(CompanyNameValue))
                {
                    tb_LoginName.Text = LoginNameValue;
                    tb_CompanyID.Text = CompanyIDValue;
                    tb_CompanyName.Text = CompanyNameValue;
                    chk_RigestLoginNameAndCompanyID.Checked = true;
                    return true;
                }
                else
                {
                    // Clears the name, ID and name fields and unchecks the box, so the form shows
                    // no partial memory.
                    tb_LoginName.Text = "";
                    tb_CompanyID.Text = "";
                    tb_CompanyName.Text = "";
                    chk_RigestLoginNameAndCompanyID.Checked = false;
                    return false;
                }
            }
            catch
            {
                // The exception path matches the miss path, so callers need to handle only the
                // false result.
                tb_LoginName.Text = "";
                tb_CompanyID.Text = "";
                tb_CompanyName.Text = "";
                chk_RigestLoginNameAndCompanyID.Checked = false;
                return false;
            }
        }

        /// <summary>
        /// Variant that restores only the login name. On a miss it keeps the current text in the
        /// name box when _IsInvokeOtherDll is "1", but it still unchecks the box. The exception
        /// path clears the name regardless of that setting.
        /// </summary>
        public static bool GetIxleVanRigestLoginValue(DevExpress.XtraEditors.TextEdit te_LoginName, DevExpress.XtraEditors.TextEdit te_LoginPassword, DevExpress.XtraEditors.CheckEdit chkE_RigestLoginNameAndCompanyID)
        {
            try
            {
                string LoginNameValue = ConfigurationHelper.GetRegistryValue(keyroot, "LogionName", "");

                // Only the name value is checked here, so this overload returns true even when the
                // company values are blank.
                if (!string.IsNullOrEmpty(LoginNameValue))
                {
                    te_LoginName.Text = LoginNameValue;
                    chkE_RigestLoginNameAndCompanyID.Checked = true;
                    return true;
                }

                // _IsInvokeOtherDll is compared with the exact string "1". Any other value,
                // including an unset one, clears the name box.
                if (_IsInvokeOtherDll != "1")
                {
                    te_LoginName.Text = "";
                }
                chkE_RigestLoginNameAndCompanyID.Checked = false;
                return false;
            }
            catch
            {
                // Unlike the miss path above, the exception path ignores _IsInvokeOtherDll and
                // always clears the name.
                te_LoginName.Text = "";
                chkE_RigestLoginNameAndCompanyID.Checked = false;
                return false;
            }
        }

        /// <summary>
        /// Validates the typed credentials and, on success, records the returned user row and
        /// returns true. It returns false when no row comes back or when the first column of the
        /// first row is "F". The cached "var.IxleVan.Offline" flag picks the source: the local XML
        /// store when set, otherwise the data service. The account named by SysFormatName gets its
        /// own request.
        /// </summary>
        public static bool GetIxleVanLoginValidateUser(TextEdit te_LoginName, TextEdit te_LoginPassword, CheckEdit chkE_RigestLoginNameAndCompanyID, TextEdit te_CompanyID, TextEdit te_CompanyName)
        {
            // Read once here and used only at the end, to decide whether to refresh the local user
            // store.
            string IsUseOffline = ConfigurationHelper.GetAppConfig("IsUseOffline");
            // SysFormatName stays empty on the offline path. The final condition never depends on
            // it there, because the offline flag already fails that condition.
            string SysFormatName = string.Empty;
            string SysFormatPwd = string.Empty;

            DataSet dsUserInfo = new DataSet();

            string strInputXmlData = string.Empty;

            // Convert.ToBoolean on a null object returns false, so a missing cache entry means
            // online.
            if (Convert.ToBoolean(GetSysCacheItem.DataCache.GetCacheData("var.IxleVan.Offline")))
            {
                DataSet dataSetTempSysCzry = new DataSet();
                DataTable dtTempSysCzry = new DataTable();

                // Reads the store that an online login writes near the end of this method under
                // the same name. Tables[0] is the single table written there as SYS_CZRY.
                OfflineHelper.ReadDataFromXML(dataSetTempSysCzry, "tab.IxleVan.CalroraStorageSysCzry");
                dtTempSysCzry = dataSetTempSysCzry.Tables[0];
                string tempRowFilter = string.Empty;
                // Matches both login name and hashed password. Single quotes in the name are
                // doubled so the filter literal stays valid; for example, a'b becomes 'a''b'. The
                // hash is hexadecimal, so it needs no escaping.
                tempRowFilter = "DLDM = '" + te_LoginName.Text.Trim().Replace("'", "''") + "' and DLMM='" + GetIxleVanEncryptPassword(te_LoginPassword.Text.Trim()) + "'";
                dtTempSysCzry.DefaultView.RowFilter = tempRowFilter;
                // ToTable copies only the rows that pass the filter. dsUserInfo therefore gets one
                // table, which is empty when nothing matched, and the common success test below
                // serves both paths.
                dsUserInfo.Tables.Add(dtTempSysCzry.DefaultView.ToTable());
            }
            else
            {
                // The SysFormatName account comes from global system configuration. Its password
                // is held encrypted there and decrypted here for a plain-text comparison.
                SysFormatName = CALRORA_Utility.GetSysConfigGlobalValue("SysFormatUserName");
                SysFormatPwd = SecurityHelper.Decrypt(CALRORA_Utility.GetSysConfigGlobalValue("SysFormatUserPassword"));

                // The name comparison ignores case, but the password comparison is exact. For
                // example, a typed "Abc" matches a configured "aBC", while the passwords must
                // agree character for character.
                if (te_LoginName.Text.Trim().ToLower() == SysFormatName.ToLower() && te_LoginPassword.Text.Trim() == SysFormatPwd)
                {
                    // For this account the request carries the configured plain password and the
                    // fixed JGBM 0000, with "3" as the second argument.
                    strInputXmlData = "<IxleVan>";
                    strInputXmlData += "  <XmlDataTable>";
                    strInputXmlData += "    <DLDM>" + SysFormatName + "</DLDM>";
                    strInputXmlData += "    <DLMM>" + SysFormatPwd + "</DLMM>";
                    strInputXmlData += "    <JGBM>0000</JGBM>";
                    strInputXmlData += "  </XmlDataTable>";
                    strInputXmlData += "</IxleVan>";

                    dsUserInfo = new Sys_User().Sys_User_GetUserDataByXml(strInputXmlData, "3");
                }
                else
                {
                    // Ordinary users are looked up by trimmed name, hashed password and the
                    // company ID typed on the form, with "2" as the second argument.
                    strInputXmlData = "<IxleVan>";
                    strInputXmlData += "  <XmlDataTable>";
                    strInputXmlData += "    <DLDM>" + te_LoginName.Text.Trim() + "</DLDM>";
                    strInputXmlData += "    <DLMM>" + GetIxleVanEncryptPassword(te_LoginPassword.Text.Trim()) + "</DLMM>";
                    strInputXmlData += "    <JGBM>" + te_CompanyID.Text.Trim() + "</JGBM>";
                    strInputXmlData += "  </XmlDataTable>";
                    strInputXmlData += "</IxleVan>";

                    dsUserInfo = new Sys_User().Sys_User_GetUserDataByXml(strInputXmlData, "2");

                }
            }


            // Success needs at least one row whose first column is not "F". Only row 0 is used
            // afterwards, so any extra rows are ignored.
            if (dsUserInfo != null && dsUserInfo.Tables[0] != null && dsUserInfo.Tables[0].Rows.Count > 0 && dsUserInfo.Tables[0].Rows[0][0].ToString() != "F")
            {
                //保存用户信息
                calroraUser tableLogin = new calroraUser();
                // Copies 22 named columns of row 0 into a new row of calroraUser.twphUser. Each
                // column must exist in the returned table, including the offline XML table, or the
                // DataRow indexer throws.
                DataRow drUserInfo = tableLogin.twphUser.NewRow();
                // BeginEdit and EndEdit group the 22 assignments into one edit. ToString turns
                // DBNull values into empty strings.
                drUserInfo.BeginEdit();
                drUserInfo["RYBM"] = dsUserInfo.Tables[0].Rows[0]["RYBM"].ToString();
                drUserInfo["RYNM"] = dsUserInfo.Tables[0].Rows[0]["RYNM"].ToString();
                drUserInfo["RYXM"] = dsUserInfo.Tables[0].Rows[0]["RYXM"].ToString();
                drUserInfo["CSRQ"] = dsUserInfo.Tables[0].Rows[0]["CSRQ"].ToString();
                drUserInfo["SFZH"] = dsUserInfo.Tables[0].Rows[0]["SFZH"].ToString();
                drUserInfo["XB"] = dsUserInfo.Tables[0].Rows[0]["XB"].ToString();
                drUserInfo["DLDM"] = dsUserInfo.Tables[0].Rows[0]["DLDM"].ToString();
                drUserInfo["DLMM"] = dsUserInfo.Tables[0].Rows[0]["DLMM"].ToString();
                drUserInfo["JGBM"] = dsUserInfo.Tables[0].Rows[0]["JGBM"].ToString();
                drUserInfo["JGMC"] = dsUserInfo.Tables[0].Rows[0]["JGMC"].ToString();
                drUserInfo["SJJGBM"] = dsUserInfo.Tables[0].Rows[0]["SJJGBM"].ToString();
                drUserInfo["SJJGMC"] = dsUserInfo.Tables[0].Rows[0]["SJJGMC"].ToString();
                drUserInfo["JSBM"] = dsUserInfo.Tables[0].Rows[0]["JSBM"].ToString();
                drUserInfo["JSMC"] = dsUserInfo.Tables[0].Rows[0]["JSMC"].ToString();
                drUserInfo["KSBM"] = dsUserInfo.Tables[0].Rows[0]["KSBM"].ToString();
                drUserInfo["KSMC"] = dsUserInfo.Tables[0].Rows[0]["KSMC"].ToString();
                drUserInfo["RYLX"] = dsUserInfo.Tables[0].Rows[0]["RYLX"].ToString();
                drUserInfo["QYZT"] = dsUserInfo.Tables[0].Rows[0]["QYZT"].ToString();
                drUserInfo["JGLB"] = dsUserInfo.Tables[0].Rows[0]["JGLB"].ToString();
                drUserInfo["JGLBMC"] = dsUserInfo.Tables[0].Rows[0]["JGLBMC"].ToString();
                drUserInfo["DLRQ"] = dsUserInfo.Tables[0].Rows[0]["DLRQ"].ToString();
                drUserInfo["DLSJ"] = dsUserInfo.Tables[0].Rows[0]["DLSJ"].ToString();
                drUserInfo.EndEdit();
                tableLogin.twphUser.Rows.Add(drUserInfo);

                //xml保存到Cache和默认目录
                if (_IsInvokeOtherDll == "1")
                {
                    // When _IsInvokeOtherDll is "1", the user set goes to the XML store and each
                    // field goes to its own text entry named
                    // DN_CALRORA_SYS_CZRY.Invoke.LoginUser.<column>. The in-memory cache is not
                    // written in this case.
                    OfflineHelper.WriteDataToXML(dsUserInfo, "tab.IxleVan.CALRORA_SYS_CZRY");

                    // One entry per column, in the same 22 columns and order as the row copy
                    // above. A new column has to be added in both places.
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["RYBM"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.RYBM");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["RYNM"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.RYNM");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["RYXM"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.RYXM");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["CSRQ"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.CSRQ");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["SFZH"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.SFZH");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["XB"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.XB");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["DLDM"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.DLDM");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["DLMM"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.DLMM");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["JGBM"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.JGBM");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["JGMC"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.JGMC");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["SJJGBM"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.SJJGBM");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["SJJGMC"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.SJJGMC");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["JSBM"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.JSBM");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["JSMC"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.JSMC");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["KSBM"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.KSBM");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["KSMC"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.KSMC");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["RYLX"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.RYLX");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["QYZT"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.QYZT");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["JGLB"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.JGLB");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["JGLBMC"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.JGLBMC");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["DLRQ"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.DLRQ");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["DLSJ"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.DLSJ");
                }
                else
                {
                    // Otherwise only the cache receives the user set, under the same key name that
                    // the XML path uses.
                    GetSysCacheItem.DataCache.SetCacheData("tab.IxleVan.CALRORA_SYS_CZRY", dsUserInfo);
                }


                //缓存当前单位的登陆人员信息
                if (IsUseOffline == "1" && !Convert.ToBoolean(GetSysCacheItem.DataCache.GetCacheData("var.IxleVan.Offline")) && te_LoginName.Text.Trim().ToLower() != SysFormatName.ToLower())
                {
                    // The refresh runs only when IsUseOffline is "1", the login was online, and
                    // the name differs from SysFormatName, so that account never rewrites the
                    // store. It fetches the users of the logged-in user's JGBM, which the offline
                    // branch later filters by name and hash.
                    DataTable dta_SysCzry = new DataTable();

                    strInputXmlData = "<IxleVan>";
                    strInputXmlData += "  <XmlDataTable>";
                    strInputXmlData += "    <JGBM>" + dsUserInfo.Tables[0].Rows[0]["JGBM"].ToString() + "</JGBM>";
                    strInputXmlData += "  </XmlDataTable>";
                    strInputXmlData += "</IxleVan>";

                    // Merge copies the schema and rows of the first returned table into the empty
                    // local table.
                    dta_SysCzry.Merge(new Sys_User().Sys_User_SelectCzryDataByXml(strInputXmlData, "1").Tables[0]);

                    if (dta_SysCzry != null)
                    {
                        // The table goes into the cache and, renamed SYS_CZRY, into the XML store
                        // that the offline branch at the top reads.
                        GetSysCacheItem.DataCache.SetCacheData("tab.IxleVan.OfflineUserInfo", dta_SysCzry);
                        dta_SysCzry.TableName = "SYS_CZRY";
                        OfflineHelper.WriteDataToXML(dta_SysCzry, "tab.IxleVan.CalroraStorageSysCzry");
                    }

                }

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// WinForms twin of the DevExpress overload above. The steps, keys and success test are the
        /// same, so a change to one should be mirrored in the other.
        /// </summary>
        public static bool GetIxleVanLoginValidateUser(TextBox tb_LoginName, TextBox tb_LoginPassword, CheckBox chk_RigestLoginNameAndCompanyID, TextBox tb_CompanyID, TextBox tb_CompanyName)
        {
            string IsUseOffline = ConfigurationHelper.GetAppConfig("IsUseOffline");
            string SysFormatName = string.Empty;
            string SysFormatPwd = string.Empty;

            DataSet dsUserInfo = new DataSet();

            string strInputXmlData = string.Empty;

            // A null cache entry converts to false, which selects the online branch below.
            if (Convert.ToBoolean(GetSysCacheItem.DataCache.GetCacheData("var.IxleVan.Offline")))
            {
                DataSet dataSetTempSysCzry = new DataSet();
                DataTable dtTempSysCzry = new DataTable();

                OfflineHelper.ReadDataFromXML(dataSetTempSysCzry, "tab.IxleVan.CalroraStorageSysCzry");
                dtTempSysCzry = dataSetTempSysCzry.Tables[0];
                string tempRowFilter = string.Empty;
                // Builds the same quote-doubled name filter and password hash as the DevExpress
                // overload.
                tempRowFilter = "DLDM = '" + tb_LoginName.Text.Trim().Replace("'", "''") + "' and DLMM='" + GetIxleVanEncryptPassword(tb_LoginPassword.Text.Trim()) + "'";
                dtTempSysCzry.DefaultView.RowFilter = tempRowFilter;
                // Adds the filtered copy as the only table, so the shared success test below reads
                // it at index 0.
                dsUserInfo.Tables.Add(dtTempSysCzry.DefaultView.ToTable());
            }
            else
            {
                SysFormatName = CALRORA_Utility.GetSysConfigGlobalValue("SysFormatUserName");
                SysFormatPwd = SecurityHelper.Decrypt(CALRORA_Utility.GetSysConfigGlobalValue("SysFormatUserPassword"));


                // Case-insensitive name test with an exact password test, as in the DevExpress
                // overload.
                if (tb_LoginName.Text.Trim().ToLower() == SysFormatName.ToLower() && tb_LoginPassword.Text.Trim() == SysFormatPwd)
                {
                    strInputXmlData = "<IxleVan>";
                    strInputXmlData += "  <XmlDataTable>";
                    strInputXmlData += "    <DLDM>" + SysFormatName + "</DLDM>";
                    strInputXmlData += "    <DLMM>" + SysFormatPwd + "</DLMM>";
                    strInputXmlData += "    <JGBM>0000</JGBM>";
                    strInputXmlData += "  </XmlDataTable>";
                    strInputXmlData += "</IxleVan>";

                    // The request uses the configured plain password, JGBM 0000, and "3" as the
                    // second argument.
                    dsUserInfo = new Sys_User().Sys_User_GetUserDataByXml(strInputXmlData, "3");
                }
                else
                {
                    strInputXmlData = "<IxleVan>";
                    strInputXmlData += "  <XmlDataTable>";
                    strInputXmlData += "    <DLDM>" + tb_LoginName.Text.Trim() + "</DLDM>";
                    strInputXmlData += "    <DLMM>" + GetIxleVanEncryptPassword(tb_LoginPassword.Text.Trim()) + "</DLMM>";
                    strInputXmlData += "    <JGBM>" + tb_CompanyID.Text.Trim() + "</JGBM>";
                    strInputXmlData += "  </XmlDataTable>";
                    strInputXmlData += "</IxleVan>";

                    // The request uses the hashed password and the company ID from the form, with
                    // "2" as the second argument.
                    dsUserInfo = new Sys_User().Sys_User_GetUserDataByXml(strInputXmlData, "2");

                }
            }


            // Rejection is an empty first table or an "F" in the first column of row 0.
            if (dsUserInfo != null && dsUserInfo.Tables[0] != null && dsUserInfo.Tables[0].Rows.Count > 0 && dsUserInfo.Tables[0].Rows[0][0].ToString() != "F")
            {
                //保存用户信息
                calroraUser tableLogin = new calroraUser();
                // Copies the same 22 columns of row 0 into a twphUser row. A missing column throws
                // here.
                DataRow drUserInfo = tableLogin.twphUser.NewRow();
                drUserInfo.BeginEdit();
                drUserInfo["RYBM"] = dsUserInfo.Tables[0].Rows[0]["RYBM"].ToString();
                drUserInfo["RYNM"] = dsUserInfo.Tables[0].Rows[0]["RYNM"].ToString();
                drUserInfo["RYXM"] = dsUserInfo.Tables[0].Rows[0]["RYXM"].ToString();
                drUserInfo["CSRQ"] = dsUserInfo.Tables[0].Rows[0]["CSRQ"].ToString();
                drUserInfo["SFZH"] = dsUserInfo.Tables[0].Rows[0]["SFZH"].ToString();
                drUserInfo["XB"] = dsUserInfo.Tables[0].Rows[0]["XB"].ToString();
                drUserInfo["DLDM"] = dsUserInfo.Tables[0].Rows[0]["DLDM"].ToString();
                drUserInfo["DLMM"] = dsUserInfo.Tables[0].Rows[0]["DLMM"].ToString();
                drUserInfo["JGBM"] = dsUserInfo.Tables[0].Rows[0]["JGBM"].ToString();
                drUserInfo["JGMC"] = dsUserInfo.Tables[0].Rows[0]["JGMC"].ToString();
                drUserInfo["SJJGBM"] = dsUserInfo.Tables[0].Rows[0]["SJJGBM"].ToString();
                drUserInfo["SJJGMC"] = dsUserInfo.Tables[0].Rows[0]["SJJGMC"].ToString();
                drUserInfo["JSBM"] = dsUserInfo.Tables[0].Rows[0]["JSBM"].ToString();
                drUserInfo["JSMC"] = dsUserInfo.Tables[0].Rows[0]["JSMC"].ToString();
                drUserInfo["KSBM"] = dsUserInfo.Tables[0].Rows[0]["KSBM"].ToString();
                drUserInfo["KSMC"] = dsUserInfo.Tables[0].Rows[0]["KSMC"].ToString();
                drUserInfo["RYLX"] = dsUserInfo.Tables[0].Rows[0]["RYLX"].ToString();
                drUserInfo["QYZT"] = dsUserInfo.Tables[0].Rows[0]["QYZT"].ToString();
                drUserInfo["JGLB"] = dsUserInfo.Tables[0].Rows[0]["JGLB"].ToString();
                drUserInfo["JGLBMC"] = dsUserInfo.Tables[0].Rows[0]["JGLBMC"].ToString();
                drUserInfo["DLRQ"] = dsUserInfo.Tables[0].Rows[0]["DLRQ"].ToString();
                drUserInfo["DLSJ"] = dsUserInfo.Tables[0].Rows[0]["DLSJ"].ToString();
                drUserInfo.EndEdit();
                tableLogin.twphUser.Rows.Add(drUserInfo);

                //xml保存到Cache和默认目录
                if (_IsInvokeOtherDll == "1")
                {
                    // With _IsInvokeOtherDll "1", this writes the XML store plus one text entry
                    // per column, matching the DevExpress overload's entry names.
                    OfflineHelper.WriteDataToXML(dsUserInfo, "tab.IxleVan.CALRORA_SYS_CZRY");

                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["RYBM"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.RYBM");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["RYNM"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.RYNM");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["RYXM"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.RYXM");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["CSRQ"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.CSRQ");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["SFZH"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.SFZH");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["XB"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.XB");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["DLDM"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.DLDM");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["DLMM"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.DLMM");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["JGBM"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.JGBM");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["JGMC"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.JGMC");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["SJJGBM"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.SJJGBM");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["SJJGMC"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.SJJGMC");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["JSBM"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.JSBM");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["JSMC"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.JSMC");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["KSBM"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.KSBM");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["KSMC"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.KSMC");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["RYLX"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.RYLX");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["QYZT"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.QYZT");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["JGLB"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.JGLB");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["JGLBMC"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.JGLBMC");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["DLRQ"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.DLRQ");
                    OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["DLSJ"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.DLSJ");
                }
                else
                {
                    // Cache-only storage when _IsInvokeOtherDll is anything other than "1".
                    GetSysCacheItem.DataCache.SetCacheData("tab.IxleVan.CALRORA_SYS_CZRY", dsUserInfo);
                }


                //缓存当前单位的登陆人员信息               
                if (IsUseOffline == "1" && !Convert.ToBoolean(GetSysCacheItem.DataCache.GetCacheData("var.IxleVan.Offline")) && tb_LoginName.Text.Trim().ToLower() != SysFormatName.ToLower())
                {
                    // Refreshes the local user store for this user's JGBM under the same three
                    // conditions as the DevExpress overload.
                    DataTable dta_SysCzry = new DataTable();

                    strInputXmlData = "<IxleVan>";
                    strInputXmlData += "  <XmlDataTable>";
                    strInputXmlData += "    <JGBM>" + dsUserInfo.Tables[0].Rows[0]["JGBM"].ToString() + "</JGBM>";
                    strInputXmlData += "  </XmlDataTable>";
                    strInputXmlData += "</IxleVan>";

                    dta_SysCzry.Merge(new Sys_User().Sys_User_SelectCzryDataByXml(strInputXmlData, "1").Tables[0]);

                    if (dta_SysCzry != null)
                    {
                        GetSysCacheItem.DataCache.SetCacheData("tab.IxleVan.OfflineUserInfo", dta_SysCzry);
                        dta_SysCzry.TableName = "SYS_CZRY";
                        // Writes the table under the store name that the offline filter at the top
                        // of this method reads.
                        OfflineHelper.WriteDataToXML(dta_SysCzry, "tab.IxleVan.CalroraStorageSysCzry");
                    }

                }

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Login overload that takes no company ID. Ordinary users are looked up with an empty JGBM
        /// and "1" as the second argument, so the request carries only name and password hash. On
        /// success it writes the cache, the XML store and the text entries, whatever the value of
        /// _IsInvokeOtherDll.
        /// </summary>
        public static bool GetIxleVanLoginValidateUser(DevExpress.XtraEditors.TextEdit te_LoginName, DevExpress.XtraEditors.TextEdit te_LoginPassword, DevExpress.XtraEditors.CheckEdit chkE_RigestLoginNameAndCompanyID)
        {
            string SysFormatName = string.Empty;
            string SysFormatPwd = string.Empty;
            string IsUseOffline = ConfigurationHelper.GetAppConfig("IsUseOffline");

            DataSet dsUserInfo = new DataSet();

            string strInputXmlData = string.Empty;

            // Offline selection works as in the other overloads: a true cached flag reads the
            // local store, while false or null goes online.
            if (Convert.ToBoolean(GetSysCacheItem.DataCache.GetCacheData("var.IxleVan.Offline")))
            {
                DataSet dataSetTempSysCzry = new DataSet();
                DataTable dtTempSysCzry = new DataTable();

                OfflineHelper.ReadDataFromXML(dataSetTempSysCzry, "tab.IxleVan.CalroraStorageSysCzry");
                dtTempSysCzry = dataSetTempSysCzry.Tables[0];
                string tempRowFilter = string.Empty;
                // The offline lookup also matches on name and hash only. The company plays no part
                // in it.
                tempRowFilter = "DLDM = '" + te_LoginName.Text.Trim().Replace("'", "''") + "' and DLMM='" + GetIxleVanEncryptPassword(te_LoginPassword.Text.Trim()) + "'";
                dtTempSysCzry.DefaultView.RowFilter = tempRowFilter;
                dsUserInfo.Tables.Add(dtTempSysCzry.DefaultView.ToTable());
            }
            else
            {
                SysFormatName = CALRORA_Utility.GetSysConfigGlobalValue("SysFormatUserName");
                SysFormatPwd = SecurityHelper.Decrypt(CALRORA_Utility.GetSysConfigGlobalValue("SysFormatUserPassword"));

                // Same test for the SysFormatName account: the name is compared without regard to
                // case and the password exactly.
                if (te_LoginName.Text.Trim().ToLower() == SysFormatName.ToLower() && te_LoginPassword.Text.Trim() == SysFormatPwd)
                {
                    strInputXmlData = "<IxleVan>";
                    strInputXmlData += "  <XmlDataTable>";
                    strInputXmlData += "    <DLDM>" + SysFormatName + "</DLDM>";
                    strInputXmlData += "    <DLMM>" + SysFormatPwd + "</DLMM>";
                    strInputXmlData += "    <JGBM>0000</JGBM>";
                    strInputXmlData += "  </XmlDataTable>";
                    strInputXmlData += "</IxleVan>";

                    dsUserInfo = new Sys_User().Sys_User_GetUserDataByXml(strInputXmlData, "3");
                }
                else
                {
                    strInputXmlData = "<IxleVan>";
                    strInputXmlData += "  <XmlDataTable>";
                    strInputXmlData += "    <DLDM>" + te_LoginName.Text.Trim() + "</DLDM>";
                    strInputXmlData += "    <DLMM>" + GetIxleVanEncryptPassword(te_LoginPassword.Text.Trim()) + "</DLMM>";
                    // JGBM is sent empty here, unlike the five-argument overloads, which send the
                    // typed company ID.
                    strInputXmlData += "    <JGBM></JGBM>";
                    strInputXmlData += "  </XmlDataTable>";
                    strInputXmlData += "</IxleVan>";

                    dsUserInfo = new Sys_User().Sys_User_GetUserDataByXml(strInputXmlData, "1");

                }
            }

            // Same success rule as the other overloads: a non-empty first table whose row 0 does
            // not start with "F".
            if (dsUserInfo != null && dsUserInfo.Tables[0] != null && dsUserInfo.Tables[0].Rows.Count > 0 && dsUserInfo.Tables[0].Rows[0][0].ToString() != "F")
            {
                //保存用户信息
                strInputXmlData = "<IxleVan>";
                strInputXmlData += "  <XmlDataTable>";
                strInputXmlData += "    <RYBM>" + te_LoginName.Text.Trim() + "</RYBM>";
                strInputXmlData += "    <IPDZ>" + GetIxleVanEncryptPassword(te_LoginPassword.Text.Trim()) + "</IPDZ>";
                strInputXmlData += "  </XmlDataTable>";
                strInputXmlData += "</IxleVan>";

                calroraUser tableLogin = new calroraUser();
                // Copies the same 22 columns of row 0 into a new twphUser row. Each column must be
                // present in the result table.
                DataRow drUserInfo = tableLogin.twphUser.NewRow();
                drUserInfo.BeginEdit();
                drUserInfo["RYBM"] = dsUserInfo.Tables[0].Rows[0]["RYBM"].ToString();
                drUserInfo["RYNM"] = dsUserInfo.Tables[0].Rows[0]["RYNM"].ToString();
                drUserInfo["RYXM"] = dsUserInfo.Tables[0].Rows[0]["RYXM"].ToString();
                drUserInfo["CSRQ"] = dsUserInfo.Tables[0].Rows[0]["CSRQ"].ToString();
                drUserInfo["SFZH"] = dsUserInfo.Tables[0].Rows[0]["SFZH"].ToString();
                drUserInfo["XB"] = dsUserInfo.Tables[0].Rows[0]["XB"].ToString();
                drUserInfo["DLDM"] = dsUserInfo.Tables[0].Rows[0]["DLDM"].ToString();
                drUserInfo["DLMM"] = dsUserInfo.Tables[0].Rows[0]["DLMM"].ToString();
                drUserInfo["JGBM"] = dsUserInfo.Tables[0].Rows[0]["JGBM"].ToString();
                drUserInfo["JGMC"] = dsUserInfo.Tables[0].Rows[0]["JGMC"].ToString();
                drUserInfo["SJJGBM"] = dsUserInfo.Tables[0].Rows[0]["SJJGBM"].ToString();
                drUserInfo["SJJGMC"] = dsUserInfo.Tables[0].Rows[0]["SJJGMC"].ToString();
                drUserInfo["JSBM"] = dsUserInfo.Tables[0].Rows[0]["JSBM"].ToString();
                drUserInfo["JSMC"] = dsUserInfo.Tables[0].Rows[0]["JSMC"].ToString();
                drUserInfo["KSBM"] = dsUserInfo.Tables[0].Rows[0]["KSBM"].ToString();
                drUserInfo["KSMC"] = dsUserInfo.Tables[0].Rows[0]["KSMC"].ToString();
                drUserInfo["RYLX"] = dsUserInfo.Tables[0].Rows[0]["RYLX"].ToString();
                drUserInfo["QYZT"] = dsUserInfo.Tables[0].Rows[0]["QYZT"].ToString();
                drUserInfo["JGLB"] = dsUserInfo.Tables[0].Rows[0]["JGLB"].ToString();
                drUserInfo["JGLBMC"] = dsUserInfo.Tables[0].Rows[0]["JGLBMC"].ToString();
                drUserInfo["DLRQ"] = dsUserInfo.Tables[0].Rows[0]["DLRQ"].ToString();
                drUserInfo["DLSJ"] = dsUserInfo.Tables[0].Rows[0]["DLSJ"].ToString();
                drUserInfo.EndEdit();
                tableLogin.twphUser.Rows.Add(drUserInfo);

                //xml保存到Cache和默认目录               
                GetSysCacheItem.DataCache.SetCacheData("tab.IxleVan.CALRORA_SYS_CZRY", dsUserInfo);
                // Unlike the other overloads, this one always writes both the cache and the XML
                // store, followed by the per-field text entries.
                IxleVan.Common.EnterpriseLibrary.Offline.OfflineHelper.WriteDataToXML(dsUserInfo, "tab.IxleVan.CALRORA_SYS_CZRY");

                // The entry names and column order match those written by the five-argument
                // overloads.
                IxleVan.Common.EnterpriseLibrary.Offline.OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["RYBM"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.RYBM");
                IxleVan.Common.EnterpriseLibrary.Offline.OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["RYNM"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.RYNM");
                IxleVan.Common.EnterpriseLibrary.Offline.OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["RYXM"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.RYXM");
                IxleVan.Common.EnterpriseLibrary.Offline.OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["CSRQ"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.CSRQ");
                IxleVan.Common.EnterpriseLibrary.Offline.OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["SFZH"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.SFZH");
                IxleVan.Common.EnterpriseLibrary.Offline.OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["XB"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.XB");
                IxleVan.Common.EnterpriseLibrary.Offline.OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["DLDM"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.DLDM");
                IxleVan.Common.EnterpriseLibrary.Offline.OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["DLMM"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.DLMM");
                IxleVan.Common.EnterpriseLibrary.Offline.OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["JGBM"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.JGBM");
                IxleVan.Common.EnterpriseLibrary.Offline.OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["JGMC"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.JGMC");
                IxleVan.Common.EnterpriseLibrary.Offline.OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["SJJGBM"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.SJJGBM");
                IxleVan.Common.EnterpriseLibrary.Offline.OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["SJJGMC"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.SJJGMC");
                IxleVan.Common.EnterpriseLibrary.Offline.OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["JSBM"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.JSBM");
                IxleVan.Common.EnterpriseLibrary.Offline.OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["JSMC"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.JSMC");
                IxleVan.Common.EnterpriseLibrary.Offline.OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["KSBM"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.KSBM");
                IxleVan.Common.EnterpriseLibrary.Offline.OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["KSMC"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.KSMC");
                IxleVan.Common.EnterpriseLibrary.Offline.OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["RYLX"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.RYLX");
                IxleVan.Common.EnterpriseLibrary.Offline.OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["QYZT"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.QYZT");
                IxleVan.Common.EnterpriseLibrary.Offline.OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["JGLB"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.JGLB");
                IxleVan.Common.EnterpriseLibrary.Offline.OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["JGLBMC"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.JGLBMC");
                IxleVan.Common.EnterpriseLibrary.Offline.OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["DLRQ"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.DLRQ");
                IxleVan.Common.EnterpriseLibrary.Offline.OfflineHelper.WriteDataToTxt(dsUserInfo.Tables[0].Rows[0]["DLSJ"].ToString(), "DN_CALRORA_SYS_CZRY.Invoke.LoginUser.DLSJ");

                //缓存当前单位的登陆人员信息
                if (IsUseOffline == "1" && !Convert.ToBoolean(GetSysCacheItem.DataCache.GetCacheData("var.IxleVan.Offline")) && te_LoginName.Text.Trim().ToLower() != SysFormatName.ToLower())
                {
                    // Refreshes the store for the user's JGBM, here taken from the returned row
                    // because no company ID was typed.
                    DataTable dta_SysCzry = new DataTable();

                    strInputXmlData = "<IxleVan>";
                    strInputXmlData += "  <XmlDataTable>";
                    strInputXmlData += "    <JGBM>" + dsUserInfo.Tables[0].Rows[0]["JGBM"].ToString() + "</JGBM>";
                    strInputXmlData += "  </XmlDataTable>";
                    strInputXmlData += "</IxleVan>";

                    dta_SysCzry.Merge(new Sys_User().Sys_User_SelectCzryDataByXml(strInputXmlData, "1").Tables[0]);

                    if (dta_SysCzry != null)
                    {
                        GetSysCacheItem.DataCache.SetCacheData("tab.IxleVan.OfflineUserInfo", dta_SysCzry);
                        dta_SysCzry.TableName = "SYS_CZRY";
                        // Saved under the store name that the offline branch at the top of this
                        // method filters.
                        IxleVan.Common.EnterpriseLibrary.Offline.OfflineHelper.WriteDataToXML(dta_SysCzry, "tab.IxleVan.CalroraStorageSysCzry");
                    }
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Checks that the SQL Server web service URL cached under
        /// "var.IxleVan.Sqlserver.WebServiceUrl" answers. Any other database type returns true
        /// without a check. On failure it shows an error that lists possible causes (no network,
        /// web server not working, framework not installed, wrong URL) and returns false. The
        /// message says the system will close, but any closing is left to the caller.
        /// </summary>
        public static bool IxleVanWebServiceIsOK()
        {
            // The type string is compared exactly, so any other spelling skips the check and
            // returns true.
            if (IxleVan.Client.DataService.IxleVanWebServiceHelper.IxleVanDatabaseType == "SQLSERVER")
            {
                // This reads the cache, so the cache entry must be set before this method is
                // called. The value is trimmed before use.
                string IxleVanWebServiceUrl = GetSysCacheItem.DataCache.GetCacheData("var.IxleVan.Sqlserver.WebServiceUrl").ToString().Trim();
                string str = string.Empty;
                if (!NetHelper.CheckReplicationUrl(IxleVanWebServiceUrl, "", ""))
                {
                    str = "错误！系统检查出框架的SqlServer Webservice URL访问错误！系统即将关闭！";
                    str += "\n\n可能有以下原因：";
                    str += "\n1、请检查当前计算机没有连接网络？";
                    str += "\n2、远端服务器可能是IIS没有正常工作？(实施人员)";
                    str += "\n3、检查当前计算机是否安装了Framework？(实施人员)";
                    str += "\n4、检查WebService的URL配置是否正确？(开发人员)";
                    MessageProcess.ShowError(str);
                    // Returns false only after the message box has been shown, so callers need not
                    // report the failure again.
                    return false;
                }
                else
                {
                    return true;
                }
            }

            // Reached only for database types other than "SQLSERVER".
            return true;

        }

        /// <summary>
        /// Variant for use before login. It takes the URL from the app config key
        /// "IxleVanWebServiceURL" instead of the cache, and its message suggests trying offline
        /// login rather than announcing shutdown. Non-"SQLSERVER" types return true without a
        /// check.
        /// </summary>
        public static bool IxleVanWebServiceIsOK_Offline()
        {
            string str = string.Empty;
            if (IxleVan.Client.DataService.IxleVanWebServiceHelper.IxleVanDatabaseType == "SQLSERVER")
            {
                // The URL comes from configuration, so this check works before anything has been
                // cached.
                if (!NetHelper.CheckReplicationUrl(ConfigurationHelper.GetAppConfig("IxleVanWebServiceURL"), "", ""))
                {
                    str = "你好，系统检查出框架的SqlServer Webservice URL访问错误！";
                    str += "\n\n可能有以下原因，请尝试使用离线登录！";
                    str += "\n\n1、请检查当前计算机没有连接网络？";
                    str += "\n2、远端服务器可能是Web服务没有正常工作？";
                    IxleVan.Common.EnterpriseLibrary.Windows.MessageProcess.ShowError(str);
                    return false;
                }

            }

            // Reached for a URL that answered and for every database type other than "SQLSERVER".
            return true;
        }
    }
}
