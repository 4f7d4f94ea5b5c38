/*
 * Shared helpers for table name lists, the tmp folder under the program directory, GUID keys,
 * SHA-256 hex, date text and Chinese count labels. tmpDic creates the folder on demand, and
 * tmpDicDelete removes it together with tmp* files beside it, ignoring every error.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SYNOLOR.util
{
    /// <summary>
    /// 字符串、日期、临时文件夹和表名等公共方法
    /// </summary>
    class StringUtils
    {
        /// <summary>
        /// 候选人数据表（均有候选人UUID列），子表在前，候选人在倒数第四；最后三项为遴选委员会相关表。
        /// </summary>
        public static string[] tables = { "候选人补充信息", "候选人联系信息", "候选人工作单位", "候选人所属党派", "候选人主要学历", "候选人主要经历", "候选人主要兼职", "候选人社会职务", "候选人科技奖项", "候选人发明专利", "候选人论文专著", "候选人主要成果", "候选人提名院士", "候选人", "遴选委员会成员", "遴选委员会", "遴选单位信息" };

        /// <summary>
        /// 导出的数据库副本中不需要的表（字典、院士、打印模板）
        /// </summary>
        public static string[] needDropTables = { "字典学部", "字典提名渠道", "字典部委", "字典省市地区", "字典国家", "字典民族", "字典学科", "字典职称", "字典学历", "字典学位", "字典党派", "字典单位性质", "字典产业性质", "字典单位部门", "字典奖别", "字典工程院提名年份", "字典科学院提名年份", "院士", "打印模板" };

        /// <summary>
        /// Index 0 is empty so that multiples of ten end without a trailing digit, e.g. 20 gives
        /// "二十".
        /// </summary>
        private static readonly string[] digits = { "", "一", "二", "三", "四", "五", "六", "七", "八", "九" };

        /// <summary>
        /// 程序目录下的tmp文件夹（末尾不带分隔符），不存在则创建
        /// </summary>
        public static string tmpDic()
        {
            DirectoryInfo dir = new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tmp"));
            if (!dir.Exists)
            {
                dir.Create();
            }
            return dir.FullName;
        }

        /// <summary>
        /// 删除tmp文件夹及其旁边的tmp*临时文件，出错时忽略
        /// </summary>
        public static void tmpDicDelete()
        {
            try
            {
                DirectoryInfo dir = new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tmp"));
                if (dir.Exists)
                {
                    dir.Delete(true);
                }
                // dir.Parent is the program directory; each file there whose name starts with tmp
                // gets its own try, so one locked file does not stop the others.
                foreach (FileInfo file in dir.Parent.GetFiles("tmp*"))
                {
                    try
                    {
                        file.Delete();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 新的唯一键（不带引号的GUID），按参数存入；拼入 in (...) 时由调用处加单引号
        /// </summary>
        public static string getUUID()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// 字符串（UTF-8）的SHA-256值，小写十六进制；程序只保存口令的此值
        /// </summary>
        public static string sha256(string str)
        {
            using (SHA256 sha = SHA256.Create())
            {
                // BitConverter yields dash-separated uppercase pairs; removing the dashes and
                // lowering gives 64 lowercase hex characters.
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(str))).Replace("-", "").ToLower();
            }
        }

        public static DateTime parse(string str)
        {
            // DateTime.Parse uses the current culture and throws FormatException on text that is
            // no date.
            return DateTime.Parse(str);
        }

        public static string format(DateTime time)
        {
            return time.ToString("yyyy-MM-dd");
        }

        public static string format2(DateTime time)
        {
            return time.ToString("yyyy年MM月dd日");
        }

        /// <summary>
        /// 导入数据库中的日期文本，转为日期参数的值
        /// </summary>
        public static string parseTime2(string str)
        {
            // Throws on text that is no date; the result carries seconds, e.g. "2020-05-01
            // 00:00:00".
            return DateTime.Parse(str).ToString("yyyy-MM-dd HH:mm:ss");
        }

        public static string nowTimeStr()
        {
            // Fourteen digits, so these strings sort in time order.
            return DateTime.Now.ToString("yyyyMMddHHmmss");
        }

        /// <summary>
        /// [0..99]为“一名”到“一百名”，[100]为“（手工填写）”
        /// </summary>
        public static string[] createHZ()
        {
            string[] hz = new string[101];
            for (int i = 1; i <= 100; i++)
            {
                // Tens digit only from 20 upward, "十" from 10 upward: 7 gives "七", 15 gives "十五",
                // 42 gives "四十二", and 100 is its own case.
                string s = i == 100 ? "一百" : (i >= 20 ? digits[i / 10] : "") + (i >= 10 ? "十" : "") + digits[i % 10];
                // Stored at i - 1, so index 0 holds "一名" and index 99 holds "一百名".
                hz[i - 1] = s + "名";
            }
            hz[100] = "（手工填写）";
            return hz;
        }

        public static string[] inventTypes()
        {
            return new string[] { "发明专利", "实用新型专利", "外观设计专利" };
        }

        /// <summary>
        /// 推荐单位意见条形码
        /// </summary>
        public static string createCandidateTJDWYJTXM()
        {
            // A 14-digit local timestamp followed by the first 8 uppercase hex digits of a new
            // GUID, 22 characters in all.
            return DateTime.Now.ToString("yyyyMMddHHmmss") + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
        }
    }
}
