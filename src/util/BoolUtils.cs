/*
 * Each static method compares its argument with one or two literal strings and returns whether it
 * matches, except tmqd, which maps one code string to another; no state is shared between them.
 */
namespace SYNOLOR.util
{
    class BoolUtils
    {
        /// <summary>
        /// 国籍是否是中国
        /// </summary>
        public static bool isChina(string id)
        {
            return id == "1";
        }
        public static bool isCompany(string id)
        {
            return id == "4";
        }
        public static bool workNeedHandInput(string id)
        {
            // True for exactly these two codes; null or any other string gives false, as with
            // every == test in this class.
            return id == "804" || id == "805";
        }
        public static bool workGZY(string id)
        {
            return id == "304";
        }
        public static bool workisHospital(string id)
        {
            return id == "8";
        }
        public static bool shehuizhiwuIsSSZZQ(string title)
        {
            return title == "省市自治区";
        }
        public static bool dangpaiNeedHandInput(string id)
        {
            return id == "99";
        }
        public static bool jingliJszcHandInput(string id)
        {
            return id == "121";
        }
        public static bool xueliHandInput(string id)
        {
            return id == "49";
        }
        public static bool xueweiHandInput(string id)
        {
            return id == "8";
        }
        public static bool lxbmShow(string id)
        {
            return id == "2"||id=="5";
        }
        /// <summary>
        /// Any code not listed, null included, falls through to "2". For example "5" gives "1", "6"
        /// gives "3" and "7" gives "2".
        /// </summary>
        public static string tmqd(string id)
        {
            if (id == "1")
            {
                return "0";
            }
            else if (id == "5")
            {
                return "1";
            }
            else if (id == "6")
            {
                return "3";
            }
            return "2";
        }
    }
}
