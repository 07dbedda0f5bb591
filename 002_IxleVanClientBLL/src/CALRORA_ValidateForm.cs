/*
 * Static input checks for WinForms and DevExpress edit controls. Each check reads a control's
 * text, a string passed in, or a selected value. If that value is empty, the check returns true;
 * otherwise it tests one rule. When the rule fails, the check pumps pending window messages, moves
 * focus to the control, shows an error through MessageProcess.ShowError and returns false. The
 * class keeps no state, so the checks are independent and can run in any order. Length counting
 * comes from CALRORA_Utility.StringLength, and the IP checks delegate to the public IsValidIP,
 * which has no UI side effects.
 */
using System;
using System.Text.RegularExpressions;

using System.Web;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using IxleVan.Common.EnterpriseLibrary.Windows;
using IxleVan.Common.EnterpriseLibrary.Text;

namespace IxleVan.Client.BLL
{
    /// <summary>
    /// Contains only static methods and no fields, so nothing carries over from one check to the
    /// next.
    /// </summary>
    public class CALRORA_ValidateForm
    {
        #region  校验界面输入框中字符的长度
        /// <summary>
        /// 校验界面输入框中字符的长度
        /// </summary>
        /// <param name="ob">验证对象</param>
        /// <param name="len">限制长度</param>
        /// <returns>验证结果</returns>
        public static bool CheckInPutLength(TextBox ob, int len)
        {
            // An empty box passes here, so a required field also needs CheckTextBoxEmpty. A box
            // holding only spaces is not empty by this test and is measured.
            if (ob.Text.Length != 0)
            {
                // Length is measured by CALRORA_Utility.StringLength, not by Text.Length, so len
                // is in that helper's units. The emptiness test above still uses the raw character
                // count.
                int length = CALRORA_Utility.StringLength(ob.Text);
                // The limit is inclusive: with len 10, a StringLength result of 10 passes and 11
                // fails.
                if (length > len)
                {
                    // Application.DoEvents lets queued Windows messages be handled before focus
                    // moves and the modal error box opens.
                    Application.DoEvents();
                    // Focus is set before the message is shown, so the offending control already
                    // holds focus when the user dismisses the error.
                    ob.Focus();
                    MessageProcess.ShowError("输入的字符长度不能超过" + len + "个字符！");
                    // The method returns only after ShowError has shown its message, so a caller
                    // sees false after the user has been told.
                    return false;
                }
                else
                    return true;
            }
            else
                return true;
        }
        /// <summary>
        /// 校验界面输入框中字符的长度
        /// </summary>
        /// <param name="ob">验证对象</param>
        /// <param name="len">限制长度</param>
        /// <returns>验证结果</returns>
        public static bool CheckInPutLength(MemoEdit ob, int len)
        {
            // Same rule as the TextBox overload, applied to the Text of a DevExpress MemoEdit.
            if (ob.Text.Length != 0)
            {
                int length = CALRORA_Utility.StringLength(ob.Text);
                if (length > len)
                {
                    Application.DoEvents();
                    ob.Focus();
                    MessageProcess.ShowError("输入的字符长度不能超过" + len + "个字符！");
                    return false;
                }
                else
                    return true;
            }
            else
                return true;
        }
        /// <summary>
        /// 校验界面输入框中字符的长度
        /// </summary>
        /// <param name="ob">验证对象</param>
        /// <param name="len">限制长度</param>
        /// <returns>验证结果</returns>
        public static bool CheckInPutLength(TextEdit ob, int len)
        {
            // Same rule as the TextBox overload, applied to the Text of a DevExpress TextEdit.
            if (ob.Text.Length != 0)
            {
                int length = CALRORA_Utility.StringLength(ob.Text);
                if (length > len)
                {
                    Application.DoEvents();
                    ob.Focus();
                    MessageProcess.ShowError("输入的字符长度不能超过" + len + "个字符！");
                    return false;
                }
                else
                    return true;
            }
            else
                return true;
        }
        /// <summary>
        /// 校验界面输入框中字符的长度
        /// </summary>
        /// <param name="ob">验证对象</param>
        /// <param name="len">限制长度</param>
        /// <returns>验证结果</returns>
        public static bool CheckInPutLength(RichTextBox ob, int len)
        {
            // Same rule as the TextBox overload, applied to the plain Text of a RichTextBox, so
            // formatting is not counted.
            if (ob.Text.Length != 0)
            {
                int length = CALRORA_Utility.StringLength(ob.Text);
                if (length > len)
                {
                    Application.DoEvents();
                    ob.Focus();
                    MessageProcess.ShowError("输入的字符长度不能超过" + len + "个字符！");
                    return false;
                }
                else
                    return true;
            }
            else
                return true;
        }
        /// <summary>
        /// 校验界面下拉框中字符的长度
        /// </summary>
        /// <param name="ob">验证对象</param>
        /// <param name="_str">需要验证的字符串</param>
        /// <param name="len">限制长度</param>
        /// <returns>验证结果</returns>
        public static bool CheckInPutLength(CheckBox ob, string _str, int len)
        {
            // The string measured is _str, not anything read from the control; ob is used only to
            // receive focus on failure. A null _str throws NullReferenceException here, because
            // this overload has no try block.
            if (_str.Length != 0)
            {
                int length = CALRORA_Utility.StringLength(_str);
                if (length > len)
                {
                    Application.DoEvents();
                    ob.Focus();
                    MessageProcess.ShowError("输入的字符长度不能超过" + len + "个字符！");
                    return false;
                }
                else
                    return true;
            }
            else
                return true;
        }

        /// <summary>
        /// 校验界面下拉框中字符的长度
        /// </summary>
        /// <param name="ob">验证对象</param>
        /// <param name="_str">需要验证的字符串</param>
        /// <param name="len">限制长度</param>
        /// <returns>验证结果</returns>
        public static bool CheckInPutLength(CheckEdit ob, string _str, int len)
        {
            // Same as the CheckBox overload: _str is measured, and the CheckEdit only takes focus
            // when the limit is exceeded.
            if (_str.Length != 0)
            {
                int length = CALRORA_Utility.StringLength(_str);
                if (length > len)
                {
                    Application.DoEvents();
                    ob.Focus();
                    MessageProcess.ShowError("输入的字符长度不能超过" + len + "个字符！");
                    return false;
                }
                else
                    return true;
            }
            else
                return true;
        }

        /// <summary>
        /// 校验界面下拉框中字符的长度
        /// </summary>
        /// <param name="ob">验证对象</param>
        /// <param name="len">限制长度</param>
        /// <returns>验证结果</returns>
        public static bool CheckInPutLength(ComboBox ob, int len)
        {
            // The try block makes any exception in reading or measuring the selection count as a
            // pass.
            try
            {
                // With no selection, SelectedValue is null and ToString throws, which the catch
                // turns into true. The value is trimmed, so surrounding spaces are not counted and
                // a blank value passes.
                if (!string.IsNullOrEmpty(ob.SelectedValue.ToString().Trim()))
                {
                    int length = CALRORA_Utility.StringLength(ob.SelectedValue.ToString().Trim());
                    if (length > len)
                    {
                        Application.DoEvents();
                        ob.Focus();
                        // The wording differs from the text-box overloads because a selected
                        // item's value is measured, not typed text.
                        MessageProcess.ShowError("所选项值的长度不能超过" + len + "个字符！");
                        return false;
                    }
                    else
                        return true;
                }
                else
                    return true;
            }
            catch
            {
                // Any exception, not only a missing selection, yields true, and no message is
                // shown.
                return true;
            }

        }

        /// <summary>
        /// 校验下拉框中所选项值的长度
        /// </summary>
        /// <param name="ob">验证对象</param>
        /// <param name="len">限制长度</param>
        /// <returns>验证结果</returns>
        public static bool CheckInPutLength(LookUpEdit ob, int len)
        {
            try
            {
                // EditValue is trimmed before both the emptiness test and the length count. A null
                // EditValue throws on ToString and lands in the catch, so it passes. A DBNull
                // value turns into an empty string and passes through the else branch.
                if (!string.IsNullOrEmpty(ob.EditValue.ToString().Trim()))
                {
                    int length = CALRORA_Utility.StringLength(ob.EditValue.ToString().Trim());
                    if (length > len)
                    {
                        Application.DoEvents();
                        ob.Focus();
                        MessageProcess.ShowError("所选项值的长度不能超过" + len + "个字符！");
                        return false;
                    }
                    else
                        return true;
                }
                else
                    return true;
            }
            catch
            {
                // Exceptions pass silently, as in the ComboBox overload.
                return true;
            }

        }
        #endregion
        #region  校验日期

        /// <summary>
        /// 校验一个输入框中的内容是否为日期
        /// </summary>
        public static bool CheckTextBoxIsDate(TextBox ob)
        {
            // Only the raw length is tested, so a box holding only spaces goes on to parsing and
            // fails there.
            if (ob.Text.Length != 0)
            {
                try
                {
                    // Convert.ToDateTime parses with the current culture and accepts any form it
                    // understands, not only the yyyy-mm-dd shown in the message. The parsed value
                    // is discarded; only whether parsing succeeds matters.
                    Convert.ToDateTime(ob.Text);
                    return true;
                }
                catch
                {
                    // Every exception from the conversion is treated as "not a date" and produces
                    // the same message.
                    Application.DoEvents();
                    ob.Focus();
                    MessageProcess.ShowError("请输入日期!格式为(yyyy-mm-dd)   \n例(2008-08-01)！");
                    return false;
                }
            }
            else
                return true;
        }
        #endregion
        #region  校验是否为空(整数，数字，非空)

        /// <summary>
        /// 校验是否为空(整数，数字，非空)
        /// </summary>
        public static bool CheckTextBoxIsInt(TextBox ob)
        {
            if (ob.Text.Length != 0)
            {
                // Whether a value counts as an integer is decided by CALRORA_Utility.IsInt.
                if (CALRORA_Utility.IsInt(ob.Text))
                    return true;
                else
                {
                    Application.DoEvents();
                    ob.Focus();
                    // The message asks for a positive integer, but the rule actually applied is
                    // whatever CALRORA_Utility.IsInt accepts.
                    MessageProcess.ShowError("请输入正整数！");
                    return false;
                }
            }
            else
                return true;
        }
        /// <summary>
        /// 校验是否为空(整数，数字，非空)
        /// </summary>
        public static bool CheckTextBoxIsInt(TextEdit ob)
        {
            // Same as the TextBox overload, applied to a DevExpress TextEdit.
            if (ob.Text.Length != 0)
            {
                if (CALRORA_Utility.IsInt(ob.Text))
                    return true;
                else
                {
                    Application.DoEvents();
                    ob.Focus();
                    MessageProcess.ShowError("请输入正整数！");
                    return false;
                }
            }
            else
                return true;
        }
        /// <summary>
        /// 校验是否为空(整数，数字，非空)
        /// </summary>
        public static bool CheckTextBoxIsNumberic(TextBox ob)
        {
            if (ob.Text.Length != 0)
            {
                // Whether a value counts as a number is decided by CALRORA_Utility.IsNumberic.
                // The two-decimal hint in the message is not checked here; the FrontLen/BehindLen
                // overload enforces digit counts.
                if (CALRORA_Utility.IsNumberic(ob.Text))
                    return true;
                else
                {
                    Application.DoEvents();
                    ob.Focus();
                    MessageProcess.ShowError("请输入数字!如小数请保持点后两位. 例(18.65)！");
                    return false;
                }
            }
            else
                return true;
        }

        /// <summary>
        /// 校验数字
        /// </summary>
        public static bool CheckTextBoxIsNumberic(TextBox ob, int FrontLen, int BehindLen)
        {
            // The text is not trimmed, so leading or trailing spaces make the pattern below fail.
            string str = ob.Text;
            if (str.Length != 0)
            {
                // The pattern accepts one or more digits, optionally followed by a dot and one or
                // more digits. "18.65" and "7" match, while "-1", ".5", "18." and "1e3" do not. In
                // .NET, \d also matches non-ASCII Unicode decimal digits.
                Regex rg = new Regex(@"^\d+(\.\d+)?$");
                if (!rg.IsMatch(str))
                {
                    Application.DoEvents();
                    ob.Focus();
                    MessageProcess.ShowError("请输入正实数！例(18.65)！");
                    return false;
                }
                else
                {
                    // The pattern guarantees at least one digit before any dot, so the dot is
                    // never at index 0. A result above 0 means there is a fraction part, and -1
                    // means the value is a whole number.
                    if (str.IndexOf('.') > 0)
                    {
                        // For "123.456" with FrontLen 2, sFront is "123"; its length 3 exceeds 2,
                        // so the check fails before the fraction is examined.
                        string sFront = str.Substring(0, str.IndexOf('.'));
                        if (sFront.Length > FrontLen)
                        {
                            Application.DoEvents();
                            ob.Focus();
                            MessageProcess.ShowError("小数点前不大于" + FrontLen + "，请检查后重新输入！");
                            return false;
                        }
                        // For "12.345" with BehindLen 2, sBehind is "345"; its length 3 exceeds 2
                        // and the check fails. Trailing zeros count, so "1.500" has three fraction
                        // digits.
                        string sBehind = str.Substring(str.IndexOf('.') + 1);
                        if (sBehind.Length > BehindLen)
                        {
                            Application.DoEvents();
                            ob.Focus();
                            MessageProcess.ShowError("小数点后不大于" + BehindLen + "，请检查后重新输入！");
                            return false;
                        }
                    }
                    else
                    {
                        // With no dot, the whole string is the integer part. Leading zeros count,
                        // so "007" is three digits and fails when FrontLen is 2.
                        if (str.Length > FrontLen)
                        {
                            Application.DoEvents();
                            ob.Focus();
                            MessageProcess.ShowError("小数点前不大于" + FrontLen + "，请检查后重新输入！");
                            return false;
                        }
                    }
                    // Reached only when the pattern matched and neither part exceeded its limit.
                    return true;
                }
            }
            else
                return true;
        }
        /// <summary>
        /// 校验是否为空(整数，数字，非空)
        /// </summary>
        public static bool CheckTextBoxEmpty(TextBox ob)
        {
            // Unlike the other checks, this one trims first, so text made only of spaces or tabs
            // is treated as empty and rejected.
            if (ob.Text.Trim().Length == 0)
            {
                Application.DoEvents();
                ob.Focus();
                MessageProcess.ShowError("该项不能为空，请输入！");
                return false;

            }
            else
                return true;
        }
        #endregion

        #region 验证身份证格式

        /// <summary>
        /// 验证身份证格式
        /// </summary>
        /// <param name="ob">验证对象</param>
        public static bool CheckTextBoxIsCID(TextBox ob)
        {
            string str = ob.Text;
            if (str.Length != 0)
            {
                // Which identity-number forms pass is decided entirely by CIDHelper.validate; this
                // method only handles the empty case and the error display.
                if (!CIDHelper.validate(str))
                {
                    Application.DoEvents();
                    ob.Focus();
                    MessageProcess.ShowError("身份证号错误，请检查后重新输入！");
                    return false;
                }
                else
                    return true;

            }
            else
                return true;
        }
        /// <summary>
        /// 验证身份证格式
        /// </summary>
        /// <param name="ob">验证对象</param>
        public static bool CheckTextBoxIsCID(TextEdit ob)
        {
            // Same as the TextBox overload, applied to a DevExpress TextEdit.
            string str = ob.Text;
            if (str.Length != 0)
            {
                if (!CIDHelper.validate(str))
                {
                    Application.DoEvents();
                    ob.Focus();
                    MessageProcess.ShowError("身份证号错误，请检查后重新输入！");
                    return false;
                }
                else
                    return true;

            }
            else
                return true;
        }
        #endregion

        #region  校验电子邮件

        /// <summary>
        /// 校验电子邮件
        /// </summary>
        public static bool CheckTextBoxIsEmail(TextBox ob)
        {
            string str = ob.Text;
            if (str.Length != 0)
            {
                Regex rg = new Regex(@"^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$");
                if (!rg.IsMatch(str))
                {
                    Application.DoEvents();
                    ob.Focus();
                    MessageProcess.ShowError("电子邮箱错误，请重新输入（如：someone@mail.example）！");
                    return false;
                }
                else
                    return true;
            }
            else
                return true;
        }
        /// <summary>
        /// 校验电子邮件
        /// </summary>
        public static bool CheckTextBoxIsEmail(TextEdit ob)
        {
            string str = ob.Text;
            if (str.Length != 0)
            {
                // Same pattern and message as the TextBox overload, applied to a DevExpress
                // TextEdit.
                Regex rg = new Regex(@"^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$");
                if (!rg.IsMatch(str))
                {
                    Application.DoEvents();
                    ob.Focus();
                    MessageProcess.ShowError("电子邮箱错误，请重新输入（如：someone@mail.example）！");
                    return false;
                }
                else
                    return true;
            }
            else
                return true;
        }
        #endregion

        #region  电子电话格式
        /// <summary>
        /// 电子电话格式
        /// </summary>
        public static bool CheckTextBoxIsPhoneNumber(TextBox ob)
        {
            string str = ob.Text;
            if (str.Length != 0)
            {
                // The whole text must be either three digits, a hyphen and eight digits, or four digits, a
                // hyphen and seven digits. "010-12345678" matches the first form.
                Regex rg = new Regex(@"^(\d{3}-\d{8}|\d{4}-\d{7})$");
                if (!rg.IsMatch(str))
                {
                    Application.DoEvents();
                    ob.Focus();
                    MessageProcess.ShowError("国内电话号码错误，请重新输入（如：010-12345678）！");
                    return false;
                }
                else
                    return true;
            }
            else
                return true;
        }
        /// <summary>
        /// 电子电话格式
        /// </summary>
        public static bool CheckTextBoxIsPhoneNumber(TextEdit ob)
        {
            string str = ob.Text;
            if (str.Length != 0)
            {
                // Same fixed-width landline pattern as the TextBox overload. Spaces, parentheses
                // and other digit counts, such as "0755-12345678", are rejected.
                Regex rg = new Regex(@"^(\d{3}-\d{8}|\d{4}-\d{7})$");
                if (!rg.IsMatch(str))
                {
                    Application.DoEvents();
                    ob.Focus();
                    MessageProcess.ShowError("国内电话号码错误，请重新输入（如：010-12345678）！");
                    return false;
                }
                else
                    return true;
            }
            else
                return true;
        }
        /// <summary>
        /// 校验电话号码格式或手机号码格式
        /// </summary>
        public static bool CheckTextBoxIsPhoneOrMPNumber(TextBox ob)
        {
            string str = ob.Text;
            if (str.Length != 0)
            {
                // A third form is added: exactly eleven digits with no separators. "13000000000"
                // matches, while "130-0000-0000" and "+8613000000000" do not.
                Regex rg = new Regex(@"^(\d{3}-\d{8}|\d{4}-\d{7}|\d{11})$");
                if (!rg.IsMatch(str))
                {
                    Application.DoEvents();
                    ob.Focus();
                    MessageProcess.ShowError("国内电话号码错误，请重新输入（如：010-12345678或13000000000）！");
                    return false;
                }
                else
                    return true;
            }
            else
                return true;
        }
        /// <summary>
        /// 校验电话号码格式或手机号码格式
        /// </summary>
        public static bool CheckTextBoxIsPhoneOrMPNumber(TextEdit ob)
        {
            string str = ob.Text;
            if (str.Length != 0)
            {
                // Same three-form pattern as the TextBox overload, applied to a DevExpress
                // TextEdit.
                Regex rg = new Regex(@"^(\d{3}-\d{8}|\d{4}-\d{7}|\d{11})$");
                if (!rg.IsMatch(str))
                {
                    Application.DoEvents();
                    ob.Focus();
                    MessageProcess.ShowError("国内电话号码错误，请重新输入（如：010-12345678或13000000000）！");
                    return false;
                }
                else
                    return true;
            }
            else
                return true;
        }
        /// <summary>
        /// 验证邮政编码
        /// </summary>
        public static bool CheckTextBoxIsPostalcode(TextBox ob)
        {
            string str = ob.Text;
            if (str.Length != 0)
            {
                // The whole text must be six digits whose first digit is 1 to 9. "100080" matches;
                // "012345" and "a100080" do not.
                Regex rg = new Regex(@"^[1-9]\d{5}$");
                if (!rg.IsMatch(str))
                {
                    Application.DoEvents();
                    ob.Focus();
                    MessageProcess.ShowError("邮政编码错误，请重新输入！");
                    return false;
                }
                else
                    return true;
            }
            else
                return true;
        }
        /// <summary>
        /// 验证邮政编码
        /// </summary>
        public static bool CheckTextBoxIsPostalcode(TextEdit ob)
        {
            string str = ob.Text;
            if (str.Length != 0)
            {
                // Same six-digit pattern as the TextBox overload, applied to a DevExpress
                // TextEdit.
                Regex rg = new Regex(@"^[1-9]\d{5}$");
                if (!rg.IsMatch(str))
                {
                    Application.DoEvents();
                    ob.Focus();
                    MessageProcess.ShowError("邮政编码错误，请重新输入！");
                    return false;
                }
                else
                    return true;
            }
            else
                return true;
        }
        /// <summary>
        /// 验证IP
        /// </summary>
        public static bool CheckTextBoxIsIpAddress(TextBox ob)
        {
            string str = ob.Text;
            if (str.Length != 0)
            {
                // The format decision is delegated to IsValidIP; this method only handles the
                // empty case and the error display.
                if (!IsValidIP(str))
                {
                    Application.DoEvents();
                    ob.Focus();
                    MessageProcess.ShowError("IP地址错误，请重新输入！");
                    return false;
                }
                else
                    return true;
            }
            else
                return true;
        }
        /// <summary>
        /// 验证IP
        /// </summary>
        public static bool CheckTextBoxIsIpAddress(TextEdit ob)
        {
            string str = ob.Text;
            if (str.Length != 0)
            {
                // Same delegation to IsValidIP as the TextBox overload.
                if (!IsValidIP(str))
                {
                    Application.DoEvents();
                    ob.Focus();
                    MessageProcess.ShowError("IP地址错误，请重新输入！");
                    return false;
                }
                else
                    return true;
            }
            else
                return true;
        }
        public static bool IsValidIP(string ip)
        {
            // The whole text must first be a dotted four-number shape. After that, the pieces are
            // split and range-checked, because the pattern accepts any one to three digits, such
            // as 999.
            if (Regex.IsMatch(ip, @"^[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}$"))
            {
                string[] ips = ip.Split('.');
                // The pattern lets only four pieces through, and each is parsed and range-checked.
                if (ips.Length == 4)
                {
                    int ip0, ip1, ip2, ip3;
                    if (int.TryParse(ips[0], out ip0) && int.TryParse(ips[1], out ip1) && int.TryParse(ips[2], out ip2) && int.TryParse(ips[3], out ip3)
                        && ip0 < 256 && ip1 < 256 & ip2 < 256 & ip3 < 256)
                        return true; 
                    else
                        return false;
                }
                else
                    return false;
            } 
            else
                return false;
        }
        #endregion
    }
}
