/*
 * Static format checks on phone, fax, email and ID card numbers; telephone, fax and email accept
 * an empty string, and only 18-character ID card numbers get a birth-date and check-digit test
 * beyond the regex.
 */
using System;
using System.Text.RegularExpressions;

namespace SYNOLOR.util
{
    /// <summary>
    /// 电话、传真、邮箱、身份证号的格式校验
    /// </summary>
    class CheckUtils
    {
        /// <summary>
        /// One weight for each of the first 17 ID card digits, multiplied position by position in
        /// checkIdCard.
        /// </summary>
        private static readonly int[] idCardWeights = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };

        public static bool checkMobilePhone(string str)
        {
            // Eleven digits: a leading 1, then 3 to 9, then nine more digits.
            return Regex.IsMatch(str, @"^1[3-9]\d{9}$");
        }

        /// <summary>
        /// 固定电话：可带区号和分机号，空值通过
        /// </summary>
        public static bool checkTelePhone(string str)
        {
            return str == "" || Regex.IsMatch(str, @"^(0\d{2,3}-?)?\d{7,8}(-\d{1,6})?$");
        }

        public static bool checkFax(string str)
        {
            return checkTelePhone(str);
        }

        /// <summary>
        /// 电子邮箱，空值通过
        /// </summary>
        public static bool checkEmail(string str)
        {
            return str == "" || Regex.IsMatch(str, @"^[\w.+-]+@[\w-]+(\.[\w-]+)+$");
        }

        /// <summary>
        /// 18位（出生日期有效且校验码正确，末位可为X）或15位数字
        /// </summary>
        public static bool checkIdCard(string str)
        {
            if (Regex.IsMatch(str, @"^\d{15}$"))
            {
                return true;
            }
            if (!Regex.IsMatch(str, @"^\d{17}[\dXx]$"))
            {
                return false;
            }
            DateTime birth;
            // Characters 6 to 13 must form a real date, so "19900230" is refused even though it
            // matches the digit pattern.
            if (!DateTime.TryParseExact(str.Substring(6, 8), "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out birth))
            {
                return false;
            }
            int sum = 0;
            for (int i = 0; i < 17; i++)
            {
                sum += (str[i] - '0') * idCardWeights[i];
            }
            // The weighted sum modulo 11 indexes the check-character string, e.g. sum 33 gives
            // index 0 and needs '1'; ToUpper lets a lowercase x pass.
            return "10X98765432"[sum % 11] == char.ToUpper(str[17]);
        }
    }
}
