// The client's own text library, written for this project: number parsing and digit checks.
using System.Globalization;

namespace IxleVan.Common.EnterpriseLibrary.Text
{
    /// <summary>
    /// 字符处理
    /// </summary>
    public static class CharacterHelper
    {
        /// <summary>
        /// 字符串转为浮点数，不能转换时返回0
        /// </summary>
        public static float StrToFloat(string s)
        {
            float value;
            return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        /// <summary>
        /// 是否全部由数字0-9组成(空串为否)
        /// </summary>
        public static bool isAllNumeral(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return false;
            }
            foreach (char c in s)
            {
                if (c < '0' || c > '9')
                {
                    return false;
                }
            }
            return true;
        }
    }
}
