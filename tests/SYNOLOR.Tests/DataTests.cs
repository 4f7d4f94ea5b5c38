/*
 * Checks db/schema.sql and the db/templates .docx files against names the program uses, finding
 * both from the folder that holds SYNOLOR.sln. Schema columns are parsed in order and checked at
 * fixed zero-based positions. Template bookmarks are scraped from WordUtilsNew.cs, and each one
 * must appear in every template.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using SYNOLOR.util;
using Xunit;

namespace SYNOLOR.Tests
{
    /// <summary>
    /// The database script and the print templates against what the program's code reads.
    /// </summary>
    public class DataTests
    {
        /// <summary>
        /// Climbs parent folders from the test output until one holds SYNOLOR.sln.
        /// </summary>
        static string root()
        {
            DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "SYNOLOR.sln")))
            {
                dir = dir.Parent;
            }
            return dir.FullName;
        }

        static Dictionary<string, List<string>> tables()
        {
            // Line comments are stripped first so commented-out columns cannot shift the positions
            // below.
            string sql = Regex.Replace(File.ReadAllText(Path.Combine(root(), "db", "schema.sql")), "--[^\n]*", "");
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();
            foreach (Match m in Regex.Matches(sql, @"CREATE TABLE (\S+) \(([^;]*)\)\s*;"))
            {
                // Each non-blank, non-CONSTRAINT line gives its first space-separated word, so "序号
                // int NOT NULL," yields 序号; columns must sit one per line for the indexes to hold.
                result[m.Groups[1].Value] = m.Groups[2].Value.Split('\n').Select(l => l.Trim()).Where(l => l != "" && !l.StartsWith("CONSTRAINT"))
                    .Select(l => l.Split(' ')[0]).ToList();
            }
            return result;
        }

        [Fact]
        public void Schema_puts_each_column_where_the_code_reads_it()
        {
            Dictionary<string, List<string>> t = tables();
            foreach (string name in new[] { "候选人科技奖项", "候选人论文专著", "候选人发明专利", "候选人主要经历", "候选人主要兼职", "候选人社会职务", "候选人主要成果", "候选人所属党派", "候选人提名院士" })
            {
                // Index 6 is the seventh column line of each table.
                Assert.Equal("序号", t[name][6]);
            }
            Assert.Equal("拟提名学部ID", t["候选人"][42]);
            Assert.Equal(new[] { "学风道德", "机关干部", "军队干部", "党政处分" }, new[] { t["候选人"][68], t["候选人"][70], t["候选人"][71], t["候选人"][73] });
            Assert.Equal("候选人ID", t["候选人补充信息"][0]);
            Assert.Equal("遴选委员会UUID", t["遴选委员会"][1]);
            Assert.Equal("遴选委员会ID", t["遴选委员会成员"][2]);
            Assert.Equal("内容", t["打印模板"][1]);
            Assert.Equal("姓名", t["院士"][2]);
            Assert.Equal("名称", t["字典学部"][1]);
            // Every table the program copies, deletes or drops by name exists; per-candidate tables carry 候选人UUID.
            string[] all = StringUtils.tables;
            // The last three entries of StringUtils.tables are exempt from the 候选人UUID check;
            // every earlier one must have that column.
            foreach (string name in all.Take(all.Length - 3))
            {
                Assert.Contains("候选人UUID", t[name]);
            }
            Assert.All(all.Concat(StringUtils.needDropTables), name => Assert.True(t.ContainsKey(name), name));
        }

        [Fact]
        public void Templates_hold_every_bookmark_the_books_write()
        {
            string words = File.ReadAllText(Path.Combine(root(), "src", "util", "WordUtilsNew.cs"));
            // Names passed as replace(doc, "name" form the set every template must hold. Names
            // starting with fm and the listed names are left out, and opinion or result is
            // required again below, depending on the template.
            string[] common = Regex.Matches(words, "replace\\(doc, \"(\\w+)\"").Select(m => m.Groups[1].Value)
                .Where(n => !n.StartsWith("fm") && n != "opinion" && n != "result" && n != "count" && n != "level" && n != "mjtype" && n != "mjYear").Distinct().ToArray();
            // Fails if the scrape finds nothing, which would otherwise let the loops below pass
            // vacuously.
            Assert.Contains("email", common);
            foreach (string file in new[] { "提名书-院士(完整版)", "提名书-科协(完整版)", "提名书-特别(完整版)", "提名书-补充(完整版)" })
            {
                string xml;
                // A .docx is a zip whose body is word/document.xml, where each bookmark shows as a
                // w:name attribute.
                using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(root(), "db", "templates", file + ".docx")))
                using (StreamReader r = new StreamReader(zip.GetEntry("word/document.xml").Open()))
                {
                    xml = r.ReadToEnd();
                }
                foreach (string name in common.Concat(new[] { "achievement", "ddncheck", "ddycheck", "cfncheck", "cfycheck", file.Contains("院士") ? "opinion" : "result" }))
                {
                    Assert.True(xml.Contains("w:name=\"" + name + "\""), file + ": " + name);
                }
                foreach (string region in new[] { "Xueli", "Jingli", "Jianzhi", "Award", "Invent", "Essay", "Essay1", "Chengguo" })
                {
                    // The trailing space keeps Essay from being satisfied by TableStart:Essay1.
                    Assert.Contains("TableStart:" + region + " ", xml);
                }
            }
        }
    }
}
