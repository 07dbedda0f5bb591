// The client's own text library, written for this project: the PRC resident ID number
// (GB 11643: 15 digits, or 17 digits and a check character, with a real birth date).
using System;
using System.Globalization;

namespace IxleVan.Common.EnterpriseLibrary.Text
{
    /// <summary>
    /// 身份证号校验
    /// </summary>
    public static class CIDHelper
    {
        private static readonly int[] weights = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };

        /// <summary>
        /// 15位(全数字，出生日期19yyMMdd)或18位(前17位数字，出生日期yyyyMMdd，末位校验码0-9或X)
        /// </summary>
        public static bool validate(string idNumber)
        {
            DateTime birth;
            if (idNumber == null || !CharacterHelper.isAllNumeral(idNumber.Substring(0, Math.Min(idNumber.Length, 17))))
            {
                return false;
            }
            if (idNumber.Length == 15)
            {
                return DateTime.TryParseExact("19" + idNumber.Substring(6, 6), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out birth);
            }
            if (idNumber.Length != 18 || !DateTime.TryParseExact(idNumber.Substring(6, 8), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out birth) || birth > DateTime.Today)
            {
                return false;
            }
            int sum = 0;
            for (int i = 0; i < 17; i++)
            {
                sum += (idNumber[i] - '0') * weights[i];
            }
            return char.ToUpper(idNumber[17]) == "10X98765432"[sum % 11];
        }
    }
}
