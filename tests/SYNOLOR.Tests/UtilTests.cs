/*
 * Exercises SYNOLOR.util one fact at a time: BoolUtils code mappings; the StringUtils dates, ids,
 * rank list and temp folder; the CheckUtils validators; and FileUtils zip, unzip and folder copy.
 * Archives are built with SYNOLOR.Properties.Resources.zippassword so FileUtils.unZipFile can open
 * them. One is written to a stream that cannot seek, and another has an entry name that climbs out
 * of tmp.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using SYNOLOR.util;
using Xunit;

namespace SYNOLOR.Tests
{
    public class UtilTests
    {
        [Fact]
        public void BoolUtils_maps_channels_and_form_codes()
        {
            Assert.Equal("0", BoolUtils.tmqd("1"));
            Assert.Equal("1", BoolUtils.tmqd("5"));
            Assert.Equal("3", BoolUtils.tmqd("6"));
            Assert.Equal("2", BoolUtils.tmqd("2"));
            // A null code gives the same "2" as the input "2".
            Assert.Equal("2", BoolUtils.tmqd(null));
            Assert.True(BoolUtils.lxbmShow("2") && BoolUtils.lxbmShow("5") && !BoolUtils.lxbmShow("1"));
            Assert.True(BoolUtils.workNeedHandInput("804") && BoolUtils.workNeedHandInput("805") && !BoolUtils.workNeedHandInput("304"));
            Assert.True(BoolUtils.isChina("1") && !BoolUtils.isChina("2"));
        }

        [Fact]
        public void StringUtils_parses_and_formats_dates()
        {
            DateTime d = StringUtils.parse("1965-03-07");
            Assert.Equal(new DateTime(1965, 3, 7), d);
            // Round-trips through the culture-dependent DateTime.ToString, so parse must accept
            // that format as well as yyyy-MM-dd.
            Assert.Equal(d, StringUtils.parse(d.ToString()));
            // The formats pad month and day to two digits, as 03 and 07 show.
            Assert.Equal("1965-03-07", StringUtils.format(d));
            Assert.Equal("1965年03月07日", StringUtils.format2(d));
            // parseTime2 keeps the time of day: its output parses back to 08:30:00 on the same
            // date.
            Assert.Equal(new DateTime(1965, 3, 7, 8, 30, 0), DateTime.Parse(StringUtils.parseTime2(new DateTime(1965, 3, 7, 8, 30, 0).ToString())));
            // Unparseable text throws instead of yielding a default date.
            Assert.Throws<FormatException>(() => StringUtils.parse("不是日期"));
        }

        [Fact]
        public void StringUtils_uuid_is_a_bare_guid()
        {
            string a = StringUtils.getUUID(), b = StringUtils.getUUID();
            Assert.NotEqual(a, b);
            // Stored as bound; callers quote it for "in (...)" and CandidateListControl splits "ID&UUID" on '&'.
            Assert.Matches("^[0-9a-f-]{36}$", a);
            Assert.True(Guid.TryParse(a, out _));
        }

        [Fact]
        public void StringUtils_tmp_folder_is_made_and_removed()
        {
            string dir = StringUtils.tmpDic();
            Assert.True(Directory.Exists(dir));
            Assert.False(dir.EndsWith("/") || dir.EndsWith("\\"));
            Assert.Equal("tmp", Path.GetFileName(dir));
            File.WriteAllText(Path.Combine(dir, "a.doc"), "x");
            // tmpDic returns no trailing separator, so dir + "beside.mdb" names a sibling file
            // next to tmp in its parent, not a file inside it.
            File.WriteAllText(dir + "beside.mdb", "x");
            using (File.OpenRead(dir + "beside.mdb"))
            {
                StringUtils.tmpDicDelete(); // never throws, even with a file open
            }
            // The first delete runs while beside.mdb is held open. The second runs after the file
            // is released and must leave neither the folder nor the sibling file.
            StringUtils.tmpDicDelete();
            Assert.False(Directory.Exists(dir));
            Assert.False(File.Exists(dir + "beside.mdb"));
        }

        [Fact]
        public void StringUtils_lists_ranks_tables_and_types()
        {
            // Index i holds rank i + 1 in Chinese numerals followed by 名; for example, 11 sits at
            // hz[10] as 十一名. Index 100 is the hand-filled entry, hence at least 101 items.
            string[] hz = StringUtils.createHZ();
            Assert.True(hz.Length >= 101);
            Assert.Equal("一名", hz[0]);
            Assert.Equal("十一名", hz[10]);
            Assert.Equal("二十名", hz[19]);
            Assert.Equal("五十名", hz[49]);
            Assert.Equal("九十九名", hz[98]);
            Assert.Equal("一百名", hz[99]);
            Assert.Equal("（手工填写）", hz[100]);
            string[] t = StringUtils.tables;
            // tables ends with 候选人 followed by the three 遴选 tables, which DataTests exempts from
            // the 候选人UUID column.
            Assert.Equal("候选人", t[t.Length - 4]);
            Assert.Equal(new[] { "遴选委员会成员", "遴选委员会", "遴选单位信息" }, t[(t.Length - 3)..]);
            // No table to drop may also appear in tables.
            Assert.Empty(Array.FindAll(StringUtils.needDropTables, x => Array.IndexOf(t, x) >= 0));
            Assert.Equal("发明专利", StringUtils.inventTypes()[0]);
            Assert.NotEqual(StringUtils.createCandidateTJDWYJTXM(), StringUtils.createCandidateTJDWYJTXM());
        }

        [Fact]
        public void CheckUtils_accepts_good_and_refuses_bad_values()
        {
            // Mobile numbers need eleven digits; ten is refused.
            Assert.True(CheckUtils.checkMobilePhone("13812345678"));
            Assert.False(CheckUtils.checkMobilePhone("1381234567"));
            Assert.True(CheckUtils.checkTelePhone("010-12345678-123"));
            // A blank telephone number or email address counts as valid.
            Assert.True(CheckUtils.checkTelePhone(""));
            Assert.False(CheckUtils.checkTelePhone("12ab"));
            Assert.True(CheckUtils.checkFax("02112345678"));
            Assert.False(CheckUtils.checkFax("传真"));
            Assert.True(CheckUtils.checkEmail("wang.li@example.com.cn"));
            Assert.True(CheckUtils.checkEmail(""));
            Assert.False(CheckUtils.checkEmail("wang@"));
            // The 18-digit form ends in a check character computed from the first seventeen, and
            // that character may be X. The 15-digit form is accepted too, while 17 digits is
            // refused.
            Assert.True(CheckUtils.checkIdCard("11010519491231002X"));
            Assert.True(CheckUtils.checkIdCard("110105491231002"));
            Assert.False(CheckUtils.checkIdCard("110105194912310021")); // wrong check digit
            Assert.False(CheckUtils.checkIdCard("110105194913310020")); // no 13th month
            Assert.False(CheckUtils.checkIdCard("11010519491231002"));
        }

        [Fact]
        public void FileUtils_zips_and_unzips_with_the_password()
        {
            string src = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".mdb");
            string zip = src + ".zip";
            byte[] data = new byte[10000];
            new Random(1).NextBytes(data);
            File.WriteAllBytes(src, data);
            // ZipFile reports success as a bool and must encrypt the entry; unZipFile returns the
            // extracted file as a FileInfo.
            Assert.True(FileUtils.ZipFile(src, zip));
            using (ZipFile z = new ZipFile(zip))
            {
                Assert.True(z[0].IsCrypted);
            }
            FileInfo back = FileUtils.unZipFile(zip);
            Assert.NotNull(back);
            Assert.Equal(data, File.ReadAllBytes(back.FullName));
            back.Delete();
            // A missing source yields false rather than an exception.
            Assert.False(FileUtils.ZipFile(src + ".missing", zip + "2"));
            // Written to a stream that cannot seek: the entry's size follows its data.
            using (ZipOutputStream s = new ZipOutputStream(new OneWayStream(zip)))
            {
                s.Password = SYNOLOR.Properties.Resources.zippassword;
                s.PutNextEntry(new ZipEntry("streamed.mdb"));
                s.Write(data, 0, data.Length);
            }
            back = FileUtils.unZipFile(zip);
            Assert.NotNull(back);
            Assert.Equal(data, File.ReadAllBytes(back.FullName));
            back.Delete();
        }

        /// <summary>
        /// A FileStream that reports CanSeek false, so ZipOutputStream cannot go back to patch the
        /// entry header.
        /// </summary>
        class OneWayStream : FileStream
        {
            public OneWayStream(string path) : base(path, FileMode.Create) { }
            public override bool CanSeek => false;
        }

        [Fact]
        public void FileUtils_unzip_refuses_a_path_outside_tmp()
        {
            string zip = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".zip");
            using (ZipOutputStream s = new ZipOutputStream(File.Create(zip)))
            {
                s.Password = SYNOLOR.Properties.Resources.zippassword;
                s.PutNextEntry(new ZipEntry("/../../evil.mdb"));
                s.Write(new byte[] { 1, 2, 3 }, 0, 3);
            }
            // An entry named /../../evil.mdb makes unZipFile return null, and nothing is written
            // two levels above the tmp folder.
            Assert.Null(FileUtils.unZipFile(zip));
            Assert.False(File.Exists(Path.GetFullPath(Path.Combine(StringUtils.tmpDic(), "../../evil.mdb"))));
        }

        [Fact]
        public void FileUtils_copies_a_tree()
        {
            string from = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string to = from + "-copy";
            Directory.CreateDirectory(Path.Combine(from, "a", "b"));
            File.WriteAllText(Path.Combine(from, "x.txt"), "1");
            File.WriteAllText(Path.Combine(from, "a", "b", "y.txt"), "2");
            FileUtils.CopyDir(from, to);
            Assert.Equal("1", File.ReadAllText(Path.Combine(to, "x.txt")));
            Assert.Equal("2", File.ReadAllText(Path.Combine(to, "a", "b", "y.txt")));
            File.WriteAllText(Path.Combine(from, "a", "b", "y.txt"), "3");
            // Copying again over an existing tree overwrites files already there, so y.txt changes
            // from 2 to 3.
            FileUtils.CopyDir(from, to);
            Assert.Equal("3", File.ReadAllText(Path.Combine(to, "a", "b", "y.txt")));
        }
    }
}
