/*
 * Fills Word templates with one candidate's database data through Aspose.Words, then either opens
 * the result or saves it for export. tmqd turns a channel id into one of four form-type codes ("0"
 * to "3"), and that code picks a template, read as bytes by Sql.getPrintTemplate and written to a
 * temporary .doc by createDocFileByBytes. On that same Document a cover filler runs first, then
 * the shared createWord1_10 sections, then a closing section. Single values are written at named
 * bookmarks through replace, and repeating tables are filled by MailMerge.ExecuteWithRegions from
 * a DataTable whose name and columns match a template region. printBook saves one document to the
 * temporary folder and launches it, while exportMultiCandidateBook writes .doc and/or .pdf files
 * for many candidates into one folder and copies them out through a save dialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Reporting;
using MahApps.Metro.Controls;
using ICSharpCode.SharpZipLib.Zip;
using System.Diagnostics;
using Microsoft.Win32;

namespace SYNOLOR.util
{
    /// <summary>
    /// All members are static and the class keeps no per-document state. Each filler method gets
    /// the Document and the candidate id from its caller and runs its own database queries.
    /// </summary>
    class WordUtilsNew
    {
        /// <summary>
        /// Written at a checkbox bookmark right after the font is set to Wingdings 2, and these
        /// characters only show as box marks in that font. In each checkbox pair one bookmark gets
        /// checkedTxt and the other gets unCheckedTxt.
        /// </summary>
        static string checkedTxt = "R";
        /// <summary>
        /// Counterpart of checkedTxt. Every pair in createWord410 and createWord4DWCheck4YSTM gets
        /// one of each, so exactly one box of a pair shows the marked form.
        /// </summary>
        static string unCheckedTxt = "£";
        /// <summary>
        /// Set by docSaveAndOpen to the temporary file it has just saved and launched. Each print
        /// replaces the value, so it only ever points at the latest file.
        /// </summary>
        static FileInfo fileNew;

        /**
         * 打印
         * */
        public static void printBook(string candidateId, string qudaoId)
        {
            // A code other than "0" to "3" matches no case below, so nothing is built and no
            // message is shown.
            String type = BoolUtils.tmqd(qudaoId);
            // Any exception thrown while building, saving or launching is caught here, so nothing
            // reaches the caller. That includes Rows[0] on an empty query result, which throws
            // IndexOutOfRangeException.
            try
            {
                // Code "0" ends with the per-nominator signature blocks of
                // createWord4Opinion4YSTM. Codes "1", "2" and "3" end by writing the nominee name
                // at the result bookmark, and they differ only in template and cover fields.
                switch (type)
                {
                    case "0":
                        createWord4YSTM(candidateId); break;
                    case "1":
                        createWord4TBTDTM(candidateId); break;
                    case "2":
                        createWord4KXTM(candidateId); break;
                    case "3":
                        createWord4BCTM(candidateId); break;
                }
            }
            catch (Exception ex)
            {
                // The dialog shows a fixed text. Only the exception message goes to the console.
                MsgUtils.showMyInfo("打印失败", MsgUtils.ERROR);
                Console.WriteLine("打印失败:" + ex.Message);
            }
        }

        /*
         * 多人导出
         * */
        public static void exportMultiCandidateBook(List<Dictionary<string, string>> keys, bool createDoc, bool createPdf)
        {
            // Every generated file is written into a new folder under the temporary folder first, so
            // it holds this export's files alone. It is later either copied to the chosen path (one
            // candidate) or copied as a folder (several candidates).
            string path = Directory.CreateDirectory(Path.Combine(StringUtils.tmpDic(), StringUtils.getUUID())).FullName;
            // Wraps the folder path only to reuse its FullName, both for the folder copy and as
            // the base of the sibling .zip name.
            FileInfo dirInfo = new FileInfo(path);

            // Each entry must have the keys qudao, id, xuebu, name and number, which are read
            // here, in the save methods and in save. A missing key throws KeyNotFoundException,
            // nothing in this method catches it, and files already written stay in the folder.
            foreach (var item in keys)
            {
                // Uses the same code mapping as printBook. An entry whose code matches no case
                // writes no file.
                switch (BoolUtils.tmqd(item["qudao"]))
                {
                    case "0":
                        saveYSTM(item, path, createDoc, createPdf); break;
                    case "1":
                        saveTBTM(item, path, createDoc, createPdf); break;
                    case "2":
                        saveKXTM(item, path, createDoc, createPdf); break;
                    case "3":
                        saveBCTM(item, path, createDoc, createPdf); break;
                }
            }
            // Exactly one candidate leads to a save dialog for that single file. Zero entries and
            // more than one entry both take the folder branch below.
            if (keys.Count == 1)
            {
                // Rebuilds the name that save used: xuebu "X", name "Y" and number "12" with
                // createDoc give "X-Y-12.doc". When both formats were made, .doc wins and only the
                // Word file is offered. When neither was made, the extension is empty and the name
                // matches no written file.
                FileInfo pathTmp = new FileInfo(path + "/" + keys[0]["xuebu"] + "-" + keys[0]["name"] + "-" + keys[0]["number"] + (createDoc ? ".doc" : (createPdf ? ".pdf" : "")));
                // The dialog is created and shown through the WPF dispatcher, so this method can
                // run off the UI thread. The property assignments in between run on the calling
                // thread.
                SaveFileDialog sfd = System.Windows.Application.Current.Dispatcher.Invoke(() => new SaveFileDialog());
                // Filter text has the form "label|pattern". With createDoc it becomes
                // "word(*.doc)|*.doc", and with only createPdf it becomes "word(*.pdf)|*.pdf".
                sfd.Filter = "word(*" + (createDoc ? ".doc" : (createPdf ? ".pdf" : "")) + ")|*" + (createDoc ? ".doc" : (createPdf ? ".pdf" : ""));
                sfd.FileName = pathTmp.Name;
                // ShowDialog returns bool?, so the comparison with true treats a cancel (false)
                // and null the same way: nothing is copied and the temporary folder stays.
                if (System.Windows.Application.Current.Dispatcher.Invoke(() => sfd.ShowDialog()) == true)
                {
                    try
                    {
                        // Overwrites an existing target. The temporary copy stays in the export
                        // folder afterwards.
                        pathTmp.CopyTo(sfd.FileName, true);
                        // Opens the copy with the program the shell associates with its extension.
                        // If no such program exists, the call throws into the catch below, which
                        // is the second cause listed in its message.
                        System.Diagnostics.Process.Start(sfd.FileName);
                    }
                    catch (Exception ex) { MsgUtils.showMyInfo("导出失败,可能原因有：\n  1：计算机已经打开一个同名文件\n  2：计算机不支持查看此类型文件", MsgUtils.ERROR); }
                }
            }
            else
            {
                //压缩文件
                ZipOutputStream s = null;
                // A .zip next to this export's folder is created and then left empty. The export
                // below copies the folder itself, not an archive.
                using (FileStream fsOut = new FileStream(new FileInfo(dirInfo.FullName + ".zip").FullName, System.IO.FileMode.Create))
                {
                    using (s = new ZipOutputStream(fsOut))
                    {
                        // This dialog sets no filter and no default name. The path the user types
                        // is used as a destination folder by CopyDir, not as a file name.
                        SaveFileDialog sfd = System.Windows.Application.Current.Dispatcher.Invoke(() => new SaveFileDialog());
                        // Cancelling copies nothing and leaves the temporary folder and the empty
                        // .zip in place.
                        if (System.Windows.Application.Current.Dispatcher.Invoke(() => sfd.ShowDialog()) == true)
                        {
                            try
                            {
                                // This export's folder is copied to the path typed in the
                                // dialog, and that path is then opened, which normally shows it in
                                // Explorer.
                                FileUtils.CopyDir(dirInfo.FullName, sfd.FileName);
                                System.Diagnostics.Process.Start(sfd.FileName);
                            }
                            catch (Exception ex) { MsgUtils.showMyInfo("导出失败,可能原因有：\n  1：计算机已经打开一个同名文件\n  2：计算机不支持查看此类型文件", MsgUtils.ERROR); }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the filled document into dir under the base name xuebu-name-number, once for each
        /// requested format. Both flags true give two files and both false give none. The
        /// one-argument Save takes the format from the .doc extension, while the PDF call names its
        /// format explicitly.
        /// </summary>
        static void save(Document doc, Dictionary<string, string> candidate, string dir, bool createDoc, bool createPdf)
        {
            if (createDoc)
            {
                // For xuebu "X", name "Y" and number "12" this is "<dir>/X-Y-12.doc".
                // exportMultiCandidateBook builds the same name again to find the file.
                FileInfo pathTmp = new FileInfo(dir + "/" + candidate["xuebu"] + "-" + candidate["name"] + "-" + candidate["number"] + ".doc");
                doc.Save(pathTmp.FullName);
            }

            if (createPdf)
            {
                FileInfo pathTmp = new FileInfo(dir + "/" + candidate["xuebu"] + "-" + candidate["name"] + "-" + candidate["number"] + ".pdf");
                doc.Save(pathTmp.FullName, Aspose.Words.SaveFormat.Pdf);
            }
        }

        /// <summary>
        /// Export for code "0". It runs the same steps in the same order as createWord4YSTM but
        /// ends in save instead of opening the file.
        /// </summary>
        static void saveYSTM(Dictionary<string, string> candidate, string dir, bool createDoc, bool createPdf)
        {
            // Each call opens a new command from DBUTils.getCon() and writes the template bytes to
            // a new hidden temporary .doc. The Document is loaded from that file and the file is
            // left in the temporary folder.
            Document doc = new Document(createDocFileByBytes(Sql.getPrintTemplate(DBUTils.getCon().CreateCommand(), Sql.TMSYSNEW)).FullName);
            createWord4FM4YSTM(candidate["id"], doc);
            createWord1_10(candidate["id"], doc);
            createWord4Opinion4YSTM(candidate["id"], doc);
            save(doc, candidate, dir, createDoc, createPdf);
        }

        /// <summary>
        /// Export for code "2": the KX template and cover, the common sections, and then only the
        /// nominee name at the result bookmark.
        /// </summary>
        static void saveKXTM(Dictionary<string, string> candidate, string dir, bool createDoc, bool createPdf)
        {
            Document doc = new Document(createDocFileByBytes(Sql.getPrintTemplate(DBUTils.getCon().CreateCommand(), Sql.TMSKXNEW)).FullName);
            createWord4FM4KXTM(candidate["id"], doc);
            createWord1_10(candidate["id"], doc);
            createWord4TMOpinion(candidate["id"], doc);
            save(doc, candidate, dir, createDoc, createPdf);
        }

        /// <summary>
        /// Export for code "1". This cover also writes the classification fields that the other
        /// covers do not have.
        /// </summary>
        static void saveTBTM(Dictionary<string, string> candidate, string dir, bool createDoc, bool createPdf)
        {
            Document doc = new Document(createDocFileByBytes(Sql.getPrintTemplate(DBUTils.getCon().CreateCommand(), Sql.TMSTBNEW)).FullName);
            createWord4FM4TBTDTM(candidate["id"], doc);
            createWord1_10(candidate["id"], doc);
            createWord4TMOpinion(candidate["id"], doc);
            save(doc, candidate, dir, createDoc, createPdf);
        }

        /// <summary>
        /// Export for code "3": the BC template with the smallest cover.
        /// </summary>
        static void saveBCTM(Dictionary<string, string> candidate, string dir, bool createDoc, bool createPdf)
        {
            Document doc = new Document(createDocFileByBytes(Sql.getPrintTemplate(DBUTils.getCon().CreateCommand(), Sql.TMSBCNEW)).FullName);
            createWord4FM4BCTM(candidate["id"], doc);
            createWord1_10(candidate["id"], doc);
            createWord4TMOpinion(candidate["id"], doc);
            save(doc, candidate, dir, createDoc, createPdf);
        }

        /**
         * 创建科协提名单文档
         * */
        static void createWord4KXTM(string candidateId)
        {
            // Print version of saveKXTM. The filled document goes to docSaveAndOpen instead of
            // save.
            Document doc = new Document(createDocFileByBytes(Sql.getPrintTemplate(DBUTils.getCon().CreateCommand(), Sql.TMSKXNEW)).FullName);
            createWord4FM4KXTM(candidateId, doc);
            createWord1_10(candidateId, doc);
            createWord4TMOpinion(candidateId, doc);
            docSaveAndOpen(doc);
        }
        /**
         * 创建同行推荐单文档
         * */
        static void createWord4TBTDTM(string candidateId)
        {
            // Print version of saveTBTM, with the same fill order.
            Document doc = new Document(createDocFileByBytes(Sql.getPrintTemplate(DBUTils.getCon().CreateCommand(), Sql.TMSTBNEW)).FullName);
            createWord4FM4TBTDTM(candidateId, doc);
            createWord1_10(candidateId, doc);
            createWord4TMOpinion(candidateId, doc);
            docSaveAndOpen(doc);
        }
        /**
         * 创建班长提名表
         * */
        static void createWord4BCTM(string candidateId)
        {
            // Print version of saveBCTM, with the same fill order.
            Document doc = new Document(createDocFileByBytes(Sql.getPrintTemplate(DBUTils.getCon().CreateCommand(), Sql.TMSBCNEW)).FullName);
            createWord4FM4BCTM(candidateId, doc);
            createWord1_10(candidateId, doc);
            createWord4TMOpinion(candidateId, doc);
            docSaveAndOpen(doc);
        }

        /**
         * 生成院士提名单
         * */
        static void createWord4YSTM(string candidateId)
        {
            // Print version of saveYSTM. The nominator signature blocks are written last, after
            // the shared sections.
            Document doc = new Document(createDocFileByBytes(Sql.getPrintTemplate(DBUTils.getCon().CreateCommand(), Sql.TMSYSNEW)).FullName);
            createWord4FM4YSTM(candidateId, doc);
            createWord1_10(candidateId, doc);
            createWord4Opinion4YSTM(candidateId, doc);
            docSaveAndOpen(doc);
        }

        //封面
        static void createWord4FM4YSTM(string userId, Document doc)
        {
            // getFMData may return several rows for one candidate. Single-value fields come from
            // row 0, and every row adds its 院士姓名 value to fmYs. An empty result throws at Rows[0].
            DataTable candidateTable = Sql.getFMData(DBUTils.getCon().CreateCommand(), userId);

            String name = candidateTable.Rows[0]["姓名"].ToString();

            String jszw = ""; 
            // A database NULL comes back as DBNull, whose ToString is "", so the empty-string test
            // is what handles it. With an ID present, the title is the 技术职称 text, or the free-text
            // 技术职称其他 column when jingliJszcHandInput is true for that ID.
            if (candidateTable.Rows[0]["技术职称ID"] != null && candidateTable.Rows[0]["技术职称ID"].ToString() != "")
            {
                jszw = candidateTable.Rows[0]["技术职称"].ToString();
                if(BoolUtils.jingliJszcHandInput(candidateTable.Rows[0]["技术职称ID"].ToString()))
                {
                    jszw = candidateTable.Rows[0]["技术职称其他"].ToString();
                }
            }
            // Specialty text joins subject and specialty. Subject "A" with specialty "B" gives
            // "A(B)", an empty specialty leaves "A", and an empty subject with specialty "B" gives
            // "(B)".
            String xk = (candidateTable.Rows[0]["学科"] == null || candidateTable.Rows[0]["学科"].ToString() == "") ? "" : candidateTable.Rows[0]["学科"].ToString();
            String recProfessionalSkill = candidateTable.Rows[0]["专业专长"] == null ? "" : candidateTable.Rows[0]["专业专长"].ToString();
            recProfessionalSkill = (recProfessionalSkill == "") ? xk : xk + "(" + recProfessionalSkill + ")";

            //提名人增加院士名字
            string ysmc = "";
            // Appends each name followed by one space, so rows X and Y give "X Y ". The trailing
            // space is cut below, and with no rows ysmc stays empty and the cut is skipped.
            for (int i = 0; i < candidateTable.Rows.Count; i++)
            {
                ysmc = ysmc + candidateTable.Rows[i]["院士姓名"].ToString()+" ";
            }   
            if (ysmc.Length>0)
            {
                ysmc = ysmc.Substring(0,ysmc.Length - 1);
            }
          
           

            //学部
            String xuebu = candidateTable.Rows[0]["学部"].ToString();

            // A two-character name gets a space between its characters ("AB" becomes "A B"). Names
            // of any other length are written unchanged.
            replace(doc, "fmName", name.Length == 2 ? string.Join(" ", name.ToCharArray()) : name);
            replace(doc, "fmZw", jszw);
            replace(doc, "fmZc", recProfessionalSkill);
            replace(doc, "fmXb", xuebu);
            replace(doc, "fmYs", ysmc);
        }

        /**
         * 科学院提名单封面信息
         * */
        static void createWord4FM4KXTM(string userId, Document doc)
        {
            // Same cover rules as the code "0" cover, but without the nominator list and with the
            // recommending unit name written at fmDw.
            DataTable candidateTable = Sql.getFMData(DBUTils.getCon().CreateCommand(), userId);

            String name = candidateTable.Rows[0]["姓名"].ToString();

            String jszw = "";
            if (candidateTable.Rows[0]["技术职称ID"] != null && candidateTable.Rows[0]["技术职称ID"].ToString() != "")
            {
                jszw = candidateTable.Rows[0]["技术职称"].ToString();
                if (BoolUtils.jingliJszcHandInput(candidateTable.Rows[0]["技术职称ID"].ToString()))
                {
                    jszw = candidateTable.Rows[0]["技术职称其他"].ToString();
                }
            }
            String xk = (candidateTable.Rows[0]["学科"] == null || candidateTable.Rows[0]["学科"].ToString() == "") ? "" : candidateTable.Rows[0]["学科"].ToString();
            String recProfessionalSkill = candidateTable.Rows[0]["专业专长"] == null ? "" : candidateTable.Rows[0]["专业专长"].ToString();
            recProfessionalSkill = (recProfessionalSkill == "") ? xk : xk + "(" + recProfessionalSkill + ")";
            String recUnitName = candidateTable.Rows[0]["推荐单位名称"] == null ? "" : candidateTable.Rows[0]["推荐单位名称"].ToString();
            String xuebu = candidateTable.Rows[0]["学部"].ToString();



            replace(doc, "fmName", name.Length == 2 ? string.Join(" ", name.ToCharArray()) : name);
            replace(doc, "fmZw", jszw);
            replace(doc, "fmZc", recProfessionalSkill);
            replace(doc, "fmXb", xuebu);
            replace(doc, "fmDw", recUnitName);

        }

        /**
         * 同行提名单封面信息
         * */
        static void createWord4FM4TBTDTM(string userId, Document doc)
        {
            // Same fields as the KX cover. It then queries the supplementary data for the
            // classification bookmarks mjtype and mjYear.
            DataTable candidateTable = Sql.getFMData(DBUTils.getCon().CreateCommand(), userId);

            String name = candidateTable.Rows[0]["姓名"].ToString();

            String jszw = "";
            if (candidateTable.Rows[0]["技术职称ID"] != null && candidateTable.Rows[0]["技术职称ID"].ToString() != "")
            {
                jszw = candidateTable.Rows[0]["技术职称"].ToString();
                if (BoolUtils.jingliJszcHandInput(candidateTable.Rows[0]["技术职称ID"].ToString()))
                {
                    jszw = candidateTable.Rows[0]["技术职称其他"].ToString();
                }
            }
            String xk = (candidateTable.Rows[0]["学科"] == null || candidateTable.Rows[0]["学科"].ToString() == "") ? "" : candidateTable.Rows[0]["学科"].ToString();
            String recProfessionalSkill = candidateTable.Rows[0]["专业专长"] == null ? "" : candidateTable.Rows[0]["专业专长"].ToString();
            recProfessionalSkill = (recProfessionalSkill == "") ? xk : xk + "(" + recProfessionalSkill + ")";
            String recUnitName = candidateTable.Rows[0]["推荐单位名称"] == null ? "" : candidateTable.Rows[0]["推荐单位名称"].ToString();
            String xuebu = candidateTable.Rows[0]["学部"].ToString();

            replace(doc, "fmName", name.Length == 2 ? string.Join(" ", name.ToCharArray()) : name);
            replace(doc, "fmZw", jszw);
            replace(doc, "fmZc", recProfessionalSkill);
            replace(doc, "fmXb", xuebu);
            replace(doc, "fmDw", recUnitName);

            // candidateTable is reused, so from here on Rows[0] is the supplementary row and no
            // longer the cover row.
            candidateTable = Sql.getCandidateBuchong(DBUTils.getCon().CreateCommand(), userId);
            replace(doc, "mjtype", candidateTable.Rows[0]["单位附件密级"] == null ? "" : candidateTable.Rows[0]["单位附件密级"].ToString());
            // An empty value or the exact value 不涉密 prints nothing. Any other value gets the 年
            // suffix, so "5" prints "5年".
            replace(doc, "mjYear", (candidateTable.Rows[0]["单位密级时限"] == null || candidateTable.Rows[0]["单位密级时限"].ToString() == "" || candidateTable.Rows[0]["单位密级时限"].ToString() == "不涉密") ? "" : candidateTable.Rows[0]["单位密级时限"].ToString() + "年");

        }

        /**
         * 班长提名单封面信息
         * */
        static void createWord4FM4BCTM(string userId, Document doc)
        {
            // Smallest cover: it writes only name, title, specialty and division, and no unit or
            // nominator bookmark.
            DataTable candidateTable = Sql.getFMData(DBUTils.getCon().CreateCommand(), userId);

            String name = candidateTable.Rows[0]["姓名"].ToString();

            String jszw = "";
            if (candidateTable.Rows[0]["技术职称ID"] != null && candidateTable.Rows[0]["技术职称ID"].ToString() != "")
            {
                jszw = candidateTable.Rows[0]["技术职称"].ToString();
                if (BoolUtils.jingliJszcHandInput(candidateTable.Rows[0]["技术职称ID"].ToString()))
                {
                    jszw = candidateTable.Rows[0]["技术职称其他"].ToString();
                }
            }
            String xk = (candidateTable.Rows[0]["学科"] == null || candidateTable.Rows[0]["学科"].ToString() == "") ? "" : candidateTable.Rows[0]["学科"].ToString();
            String recProfessionalSkill = candidateTable.Rows[0]["专业专长"] == null ? "" : candidateTable.Rows[0]["专业专长"].ToString();
            recProfessionalSkill = (recProfessionalSkill == "") ? xk : xk + "(" + recProfessionalSkill + ")";
            String xuebu = candidateTable.Rows[0]["学部"].ToString();

            replace(doc, "fmName", name.Length == 2 ? string.Join(" ", name.ToCharArray()) : name);
            replace(doc, "fmZw", jszw);
            replace(doc, "fmZc", recProfessionalSkill);
            replace(doc, "fmXb", xuebu);
        }

        /**
         * 共通内容
         * */
        static void createWord1_10(string candidateId, Document doc)
        {
            // Runs every shared section on the same Document in a fixed order. Each step opens its
            // own database command and fills its own bookmarks or merge region. createWord45
            // inserts a whole attached document, and createWord410 writes the checkbox pairs.
            createWord41(candidateId, doc);
            createWord42(candidateId, doc);
            createWord43(candidateId, doc);
            createWord44(candidateId, doc);
            createWord45(candidateId, doc);
            createWord46(candidateId, doc);
            createWord47(candidateId, doc);
            createWord48(candidateId, doc);
            createWord49(candidateId, doc);
            createWord410(candidateId, doc);
        }

        //1.基本信息
        static void createWord41(string userId, Document doc)
        {
            // Reads the candidate row once. Nation, birthplace, subject, title, party, hometown
            // and department are each looked up in a separate dictionary query whose Rows[0] is
            // used, so an ID with no dictionary row throws.
            DataTable candidateTable = Sql.getCandidateByID(DBUTils.getCon().CreateCommand(), userId);
            // 候选人基本信息
            replace(doc, "name", candidateTable.Rows[0]["姓名"].ToString());
            //性别
            replace(doc, "sex", candidateTable.Rows[0]["性别"].ToString());
            //出生日期
            replace(doc, "birth", StringUtils.format2(StringUtils.parse(candidateTable.Rows[0]["出生日期"].ToString())));
            //民族
            replace(doc, "national", (candidateTable.Rows[0]["民族ID"] == null || candidateTable.Rows[0]["民族ID"].ToString() == "") ? "" : Sql.getDicNational(DBUTils.getCon().CreateCommand(), candidateTable.Rows[0]["民族ID"].ToString()).Rows[0]["名称"].ToString());

            //出生地
            if (!BoolUtils.isChina(candidateTable.Rows[0]["出生地国家ID"].ToString()))
            {
                // Outside China the birthplace is only the country name. Inside China it is the
                // province name plus the free-text area with no separator (province "P" and area
                // "Q" give "PQ"). With no province ID an empty string is written.
                replace(doc, "birthPlace", Sql.getCountryById(DBUTils.getCon().CreateCommand(), candidateTable.Rows[0]["出生地国家ID"].ToString()).Rows[0]["名称"].ToString());
            }
            else if (candidateTable.Rows[0]["出生地省市ID"] != null && candidateTable.Rows[0]["出生地省市ID"].ToString() != "")
            {
                String province = Sql.getProvinceByID(DBUTils.getCon().CreateCommand(), candidateTable.Rows[0]["出生地省市ID"].ToString()).Rows[0]["名称"].ToString();
                String area = candidateTable.Rows[0]["出生地地区"] == null ? "" : candidateTable.Rows[0]["出生地地区"].ToString();

                replace(doc, "birthPlace", province+area);
            }
            else
            {
                replace(doc, "birthPlace", "");
            }

            //专业专长
            String xueke = (candidateTable.Rows[0]["学科ID"] == null || candidateTable.Rows[0]["学科ID"].ToString() == "") ? "" : Sql.getDicXuekeByID(DBUTils.getCon().CreateCommand(), candidateTable.Rows[0]["学科ID"].ToString()).Rows[0]["名称"].ToString();
            // Same "subject(specialty)" rule as the covers, but here the subject name comes from
            // the dictionary via 学科ID rather than from a text column.
            String zyzc = candidateTable.Rows[0]["专业专长"] == null ? "" : candidateTable.Rows[0]["专业专长"].ToString();
            zyzc = (zyzc == "") ? xueke : xueke + "(" + zyzc + ")";
            replace(doc, "zyzc", zyzc);
            //技术职称
            replace(doc, "jszc", (candidateTable.Rows[0]["技术职称ID"] == null || candidateTable.Rows[0]["技术职称ID"].ToString() == "") ? "" :(BoolUtils.jingliJszcHandInput(candidateTable.Rows[0]["技术职称ID"].ToString()) ? candidateTable.Rows[0]["技术职称其他"].ToString() : Sql.getDicZhichengById(DBUTils.getCon().CreateCommand(), candidateTable.Rows[0]["技术职称ID"].ToString()).Rows[0]["名称"].ToString()));

            //工程院提名历史
            replace(doc, "synolorYear", candidateTable.Rows[0]["工程院提名历史"] == null ? "" : candidateTable.Rows[0]["工程院提名历史"].ToString());
            //科学院提名历史
            replace(doc, "casitYear", candidateTable.Rows[0]["科学院提名历史"] == null ? "" : candidateTable.Rows[0]["科学院提名历史"].ToString());
            //党派
            String political = "";
            // The party column is passed whole to getDicDangpaiByIds, and the returned names are
            // joined with commas, so rows A and B give "A,B".
            if (candidateTable.Rows[0]["党派"] != null && candidateTable.Rows[0]["党派"].ToString() != "")
            {
                DataTable dpTable = Sql.getDicDangpaiByIds(DBUTils.getCon().CreateCommand(), candidateTable.Rows[0]["党派"].ToString());
                for (int i = 0; i < dpTable.Rows.Count; i++)
                {
                    political = political + dpTable.Rows[i]["名称"].ToString() + ",";
                }
                // Guards the last-comma cut when the lookup returns no rows.
                if (political != "")
                {
                    political = political.Substring(0, political.Length - 1);
                }
            }
            replace(doc, "political", political);
            //籍贯
            if (!BoolUtils.isChina(candidateTable.Rows[0]["籍贯国家ID"].ToString()))
            {
                // Same country/province rule as the birthplace. An in-China record without a
                // province has no else branch here, so the hometown bookmark is not written at
                // all.
                replace(doc, "hometown", Sql.getCountryById(DBUTils.getCon().CreateCommand(), candidateTable.Rows[0]["籍贯国家ID"].ToString()).Rows[0]["名称"].ToString());
            }
            else if (candidateTable.Rows[0]["籍贯省市ID"] != null && candidateTable.Rows[0]["籍贯省市ID"].ToString() != "")
            {
                var province = Sql.getProvinceByID(DBUTils.getCon().CreateCommand(), candidateTable.Rows[0]["籍贯省市ID"].ToString()).Rows[0]["名称"].ToString();
                var area = candidateTable.Rows[0]["籍贯地区"] == null ? "" : candidateTable.Rows[0]["籍贯地区"].ToString();
                replace(doc, "hometown", province + area);
            }
            //证件类型
            replace(doc, "idType", candidateTable.Rows[0]["证件类型"].ToString());
            //证件号码
            replace(doc, "idNumber", candidateTable.Rows[0]["证件号码"].ToString());
            //目前工作单位信息
            DataTable workTable = Sql.getCandidateWork(DBUTils.getCon().CreateCommand(), userId);
            // With no work row every unit bookmark is left as the template has it. With several
            // rows only row 0 is used.
            if (workTable.Rows.Count != 0)
            {
                //单位名称
                replace(doc, "unit", workTable.Rows[0]["全称"].ToString());
                //行政职务
                replace(doc, "xzzw", workTable.Rows[0]["行政职务"].ToString());
                //技术职务
                replace(doc, "jszw", workTable.Rows[0]["技术职务"].ToString());
                //传真
                replace(doc, "cz", workTable.Rows[0]["传真"] == null ? "" : workTable.Rows[0]["传真"].ToString());
                //所属部门
                if (workTable.Rows[0]["所属部门ID"] != null && workTable.Rows[0]["所属部门ID"].ToString() != "")
                {
                    //判断是否需要手动输入
                    if (BoolUtils.workNeedHandInput(workTable.Rows[0]["所属部门ID"].ToString()))
                    {
                        // Department text is chosen in order. Hand-input IDs print 所属部门其他, workGZY
                        // IDs look up that same column as a getDICBWBYId key, ID "8888" prints
                        // fixed text, and everything else is looked up by category.
                        replace(doc, "unitDept", workTable.Rows[0]["所属部门其他"].ToString());
                    }
                    //判断是否国防单位
                    else if (BoolUtils.workGZY(workTable.Rows[0]["所属部门ID"].ToString()))
                    {
                        // Here the 所属部门其他 value is used as a dictionary key, not as display text.
                        replace(doc, "unitDept", Sql.getDICBWBYId(DBUTils.getCon().CreateCommand(), workTable.Rows[0]["所属部门其他"].ToString()).Rows[0]["名称"].ToString());
                    }
                    //中国人名解放军
                    else if (workTable.Rows[0]["所属部门ID"].ToString() == "8888")
                    {
                        replace(doc, "unitDept", "中国人民解放军");
                    }
                    else
                    {
                        //判断是否省级
                        string depttype = workTable.Rows[0]["部门类别ID"].ToString();
                        DataTable dp = null;
                        // Category "1" looks the department ID up among provinces. Any other
                        // category, including an empty one, uses the getDICBWBYId dictionary.
                        if (depttype == "1")
                        {
                            dp = Sql.getProvinceByID(DBUTils.getCon().CreateCommand(), workTable.Rows[0]["所属部门ID"].ToString());
                        }
                        else
                        {
                            dp = Sql.getDICBWBYId(DBUTils.getCon().CreateCommand(), workTable.Rows[0]["所属部门ID"].ToString());
                        }

                        replace(doc, "unitDept", dp.Rows[0]["名称"].ToString());
                    }
                }
                //省市
                if (BoolUtils.isChina(workTable.Rows[0]["国家ID"].ToString()))
                {
                    // Inside China with a province, unitAddress is province + area + postal
                    // address and city is province + area, with no separators. Inside China
                    // without a province, neither bookmark is written.
                    if (workTable.Rows[0]["省市ID"] != null && workTable.Rows[0]["省市ID"].ToString() != "")
                    {
                        replace(doc, "unitAddress", Sql.getProvinceByID(DBUTils.getCon().CreateCommand(), workTable.Rows[0]["省市ID"].ToString()).Rows[0]["名称"].ToString() + (workTable.Rows[0]["地区"] == null ? "" : workTable.Rows[0]["地区"].ToString()) + (workTable.Rows[0]["通讯地址"] == null ? "" : workTable.Rows[0]["通讯地址"].ToString()));
                        replace(doc, "city", Sql.getProvinceByID(DBUTils.getCon().CreateCommand(), workTable.Rows[0]["省市ID"].ToString()).Rows[0]["名称"].ToString() + (workTable.Rows[0]["地区"] == null ? "" : workTable.Rows[0]["地区"].ToString()));
                    }
                }
                else
                {
                    // Outside China, unitAddress is the country name followed by the postal
                    // address, and city is the country name alone.
                    replace(doc, "unitAddress", Sql.getCountryById(DBUTils.getCon().CreateCommand(), workTable.Rows[0]["国家ID"].ToString()).Rows[0]["名称"].ToString() + (workTable.Rows[0]["通讯地址"] == null ? "" : workTable.Rows[0]["通讯地址"].ToString()));
                    replace(doc, "city", Sql.getCountryById(DBUTils.getCon().CreateCommand(), workTable.Rows[0]["国家ID"].ToString()).Rows[0]["名称"].ToString());
                }
                //邮编
                replace(doc, "yb", workTable.Rows[0]["邮编"] == null ? "" : workTable.Rows[0]["邮编"].ToString());
                //单位电话
                replace(doc, "unitTel", workTable.Rows[0]["电话"] == null ? "" : workTable.Rows[0]["电话"].ToString());
            }
            //联系方式
            DataTable lxfsTable = Sql.getCandidateLXFS(DBUTils.getCon().CreateCommand(), userId);
            // mobile and email are written only when a contact row exists, taken from row 0.
            if (lxfsTable.Rows.Count > 0)
            {
                //手机号
                replace(doc, "mobile", lxfsTable.Rows[0]["移动电话"] == null ? "" : lxfsTable.Rows[0]["移动电话"].ToString());
                //邮箱
                replace(doc, "email", lxfsTable.Rows[0]["电子邮箱"] == null ? "" : lxfsTable.Rows[0]["电子邮箱"].ToString());
            }
        }
        //2.教育背景
        static void createWord42(string userId, Document doc)
        {
            // The table name Xueli must match the merge region in the template, and the column
            // names below must match its field names.
            DataTable table = new DataTable("Xueli");

            DataTable xueli = Sql.getCandidateZhuyaoxueliList(DBUTils.getCon().CreateCommand(), userId);
            //命名列
            table.Columns.Add("time");
            table.Columns.Add("school");
            table.Columns.Add("major");
            table.Columns.Add("bachelor");
            //返回table
            for (int i = 0; i < 6; i++)
            {
                // The table always gets exactly six rows. Entries after the sixth are dropped and
                // missing ones become blank rows, so 2 records give 2 filled rows and 4 blank
                // ones.
                if (xueli.Rows.Count <= i)
                {
                    table.Rows.Add("", "", "", "");
                }
                else
                {
                    var time1 = xueli.Rows[i]["开始年月"].ToString();
                    var time2 = xueli.Rows[i]["结束年月"].ToString();
                    var school = xueli.Rows[i]["学校"].ToString();
                    var major = xueli.Rows[i]["专业"].ToString();
                    // An empty or hand-input degree ID prints the free-text 学位其他. Otherwise the
                    // dictionary name for the ID is used.
                    var xuewei = (xueli.Rows[i]["学位ID"] == null || xueli.Rows[i]["学位ID"].ToString() == "" || BoolUtils.xueweiHandInput(xueli.Rows[i]["学位ID"].ToString())) ? xueli.Rows[i]["学位其他"].ToString() : Sql.getDicXueweiById(DBUTils.getCon().CreateCommand(), xueli.Rows[i]["学位ID"].ToString()).Rows[0]["名称"].ToString();
                    // The time cell is "start-end", built from the two month fields with no
                    // further formatting.
                    table.Rows.Add(time1 + "-" + time2, school, major, xuewei);
                }

            }
            // Repeats the Xueli region once per table row and fills each merge field from the
            // column of the same name.
            doc.MailMerge.ExecuteWithRegions(table);
        }

        // 历任主要职务
        static void createWord43(string userId, Document doc)
        {
            // Work-history region Jingli, with ten rows. It follows the same fill-or-blank pattern
            // as the education table.
            DataTable table = new DataTable("Jingli");

            DataTable jingli = Sql.getCandidateJingliList(DBUTils.getCon().CreateCommand(), userId);
            //命名列
            table.Columns.Add("time");
            table.Columns.Add("unit");
            table.Columns.Add("keyan");
            //返回table
            for (int i = 0; i < 10; i++)
            {
                if (jingli.Rows.Count <= i)
                {
                    table.Rows.Add("", "", "");
                }
                else
                {
                    var time1 = jingli.Rows[i]["开始年月"].ToString();
                    var time2 = jingli.Rows[i]["结束年月"].ToString();
                    var unit = jingli.Rows[i]["单位"].ToString();
                    var xzzw = jingli.Rows[i]["行政职务"] == null ? "" : jingli.Rows[i]["行政职务"].ToString();
                    var jszw = jingli.Rows[i]["技术职务"] == null ? "" : jingli.Rows[i]["技术职务"].ToString();
                    // Same title rule as elsewhere: empty ID gives empty text, hand-input IDs use
                    // 职称其他, and other IDs use the dictionary name.
                    var jszc = (jingli.Rows[i]["职称ID"] == null || jingli.Rows[i]["职称ID"].ToString() == "") ? "" : (BoolUtils.jingliJszcHandInput(jingli.Rows[i]["职称ID"].ToString()) ? (jingli.Rows[i]["职称其他"] == null ? "" : jingli.Rows[i]["职称其他"].ToString()) : Sql.getDicZhichengById(DBUTils.getCon().CreateCommand(), jingli.Rows[i]["职称ID"].ToString()).Rows[0]["名称"].ToString());
                    var keyan = jingli.Rows[i]["主要科研工作"] == null ? "" : jingli.Rows[i]["主要科研工作"].ToString();
                    // The time cell breaks the line after the dash. The unit cell joins unit,
                    // admin post, tech post and title with slashes and keeps a slash for every
                    // empty part, so unit U with only title T gives "U///T".
                    table.Rows.Add(time1 + "-\r\n" + time2, unit + "/" + xzzw + "/" + jszw + "/" + jszc, keyan);
                }

            }
            doc.MailMerge.ExecuteWithRegions(table);
        }

        //兼职情况
        static void createWord44(string userId, Document doc)
        {
            // Part-time region Jianzhi, with four rows and the same fill-or-blank pattern.
            DataTable table = new DataTable("Jianzhi");
            DataTable jianzhi = Sql.getCandidateJianzhiList(DBUTils.getCon().CreateCommand(), userId);
            //命名列
            table.Columns.Add("time");
            table.Columns.Add("ttmc");
            table.Columns.Add("zw");
            //返回table
            for (int i = 0; i < 4; i++)
            {
                if (jianzhi.Rows.Count <= i)
                {
                    table.Rows.Add("", "", "");
                }
                else
                {
                    var time1 = jianzhi.Rows[i]["开始年月"].ToString();
                    var time2 = jianzhi.Rows[i]["结束年月"].ToString();
                    var unit = jianzhi.Rows[i]["单位名称"].ToString();
                    var zw = jianzhi.Rows[i]["职务"] == null ? "" : jianzhi.Rows[i]["职务"].ToString();
                    table.Rows.Add(time1 + "-" + time2, unit, zw);
                }

            }
            doc.MailMerge.ExecuteWithRegions(table);
        }

        //重点成果
        static void createWord45(string userId, Document doc)
        {
            // An empty attachment column writes "" at the achievement bookmark and returns.
            // Otherwise the stored bytes become a temporary .doc whose body is spliced into the
            // document at that bookmark.
            DataTable candidate = Sql.getCandidateBuchong(DBUTils.getCon().CreateCommand(), userId);

            if (candidate.Rows[0]["主要成就文档"] == null || candidate.Rows[0]["主要成就文档"].ToString() == "")
            {
                replace(doc, "achievement", "");
                return;
            }
            //生成附件word
            FileInfo fileZhuyaochengjiu = createDocFileByBytes(candidate.Rows[0]["主要成就文档"] as byte[]);

            // Reads the page count by saving a copy to a new temporary .doc and loading it again.
            // The copy stays in the temporary folder.
            FileInfo filetemp = new FileInfo(StringUtils.tmpDic() + StringUtils.getUUID() + ".doc");
            doc.Save(filetemp.FullName);
            var docPagecount4 = new Document(filetemp.FullName).PageCount;

            Document zhuyaochengguoDoc = new Document(fileZhuyaochengjiu.FullName);
            // The target is the paragraph that holds the bookmark start. InsertDocument places the
            // attachment's blocks in order just ahead of that paragraph.
            InsertDocument(getBookmark(doc, "achievement").BookmarkStart.ParentNode, zhuyaochengguoDoc);

            // Same save-and-reload step after the insertion, giving the page count with the
            // attachment included.
            filetemp = new FileInfo(StringUtils.tmpDic() + StringUtils.getUUID() + ".doc");
            doc.Save(filetemp.FullName);
            var docPagecount5 = new Document(filetemp.FullName).PageCount;
        }

        //重要奖励
        static void createWord46(string userId, Document doc)
        {
            // Award region, with five rows numbered 1 to 5.
            DataTable table = new DataTable("Award");

            DataTable award = Sql.getCandidateAwardList(DBUTils.getCon().CreateCommand(), userId);
            //命名列
            table.Columns.Add("index");
            table.Columns.Add("info");
            table.Columns.Add("gongxian");
            //返回table
            for (int i = 0, j = 1; i < 5; i++, j++)
            {
                // j is the 1-based number in the index column and is written on blank rows too, so
                // the printed list always reads 1 to 5.
                if (award.Rows.Count <= i)
                {
                    table.Rows.Add(j + "", "", "");
                }
                else
                {
                    var youguan = award.Rows[i]["有关情况"] == null ? "" : award.Rows[i]["有关情况"].ToString();
                    var mingcheng = award.Rows[i]["奖项名称"] == null ? "" : award.Rows[i]["奖项名称"].ToString();
                    var leibie = award.Rows[i]["获奖类别"] == null ? "" : award.Rows[i]["获奖类别"].ToString();
                    var dengji = award.Rows[i]["获奖等级"] == null ? "" : award.Rows[i]["获奖等级"].ToString();
                    var paiming = award.Rows[i]["排名"] == null ? "" : award.Rows[i]["排名"].ToString();
                    var nianfen = award.Rows[i]["获奖年份"] == null ? "" : award.Rows[i]["获奖年份"].ToString();
                    var hao = award.Rows[i]["证书号码"] == null ? "" : award.Rows[i]["证书号码"].ToString();
                    var zuozhe = award.Rows[i]["主要合作者"] == null ? "" : award.Rows[i]["主要合作者"].ToString();
                    var gongxian = award.Rows[i]["主要贡献"] == null ? "" : award.Rows[i]["主要贡献"].ToString();
                    // 有关情况, 奖项名称 and the year are always included, even when empty. The optional
                    // parts follow in a fixed order. For example, "A", "B", grade "D", rank "2"
                    // and year Y give "A,B,D,排名：2,Y年。".
                    var content = youguan + "," + mingcheng;
                    if (leibie != "")
                    {
                        content += "," + leibie;
                    }
                    if (dengji != "")
                    {
                        content += "," + dengji;
                    }
                    if (paiming != "")
                    {
                        content += ",排名：" + paiming;
                    }
                    content += "," + nianfen + "年";
                    if (hao != "")
                    {
                        content += ",证书号码：" + hao;
                    }
                    if (zuozhe != "")
                    {
                        content += ",主要合作者：" + zuozhe;
                    }
                    // A full stop is added only when the text lacks one, so an existing 。 is not
                    // doubled. An empty contribution becomes just "。".
                    if (!content.EndsWith("。"))
                    {
                        content += "。";
                    }
                    if (!gongxian.EndsWith("。"))
                    {
                        gongxian += "。";
                    }
                    table.Rows.Add(j + "", content, gongxian);
                }

            }
            doc.MailMerge.ExecuteWithRegions(table);
        }

        //重点专利
        static void createWord47(string userId, Document doc)
        {
            // Patent region Invent, with five rows numbered 1 to 5.
            DataTable table = new DataTable("Invent");

            DataTable invent = Sql.getCandidateInventList(DBUTils.getCon().CreateCommand(), userId);
            //命名列
            table.Columns.Add("index");
            table.Columns.Add("info");
            table.Columns.Add("gongxian");
            //返回table
            for (int i = 0, j = 1; i < 5; i++, j++)
            {
                if (invent.Rows.Count <= i)
                {
                    table.Rows.Add(j + "", "", "");
                }
                else
                {
                    var mingcheng = invent.Rows[i]["名称"] == null ? "" : invent.Rows[i]["名称"].ToString();
                    var leixing = invent.Rows[i]["专利类型"] == null ? "" : invent.Rows[i]["专利类型"].ToString();
                    var paiming = invent.Rows[i]["排名"] == null ? "" : invent.Rows[i]["排名"].ToString();
                    var nianfen = invent.Rows[i]["年份"] == null ? "" : invent.Rows[i]["年份"].ToString();
                    var hao = invent.Rows[i]["专利号"] == null ? "" : invent.Rows[i]["专利号"].ToString();
                    var inventor = invent.Rows[i]["发明人"] == null ? "" : invent.Rows[i]["发明人"].ToString();
                    var zuozhe = invent.Rows[i]["主要合作者"] == null ? "" : invent.Rows[i]["主要合作者"].ToString();
                    var gongxian = invent.Rows[i]["主要贡献"] == null ? "" : invent.Rows[i]["主要贡献"].ToString();
                    // Name, year and patent number are always included, so empty values still
                    // leave ",年" and ",专利号：". Inventor, rank and collaborators are added only when
                    // non-empty, in that order.
                    var content = mingcheng + "," + nianfen + "年" + ",专利号：" + hao;
                    if (inventor != "")
                    {
                        content += ",发明（设计）人：" + inventor;
                    }

                    if (paiming != "")
                    {
                        content += ",排名：" + paiming;
                    }
                    if (zuozhe != "")
                    {
                        content += ",主要合作者：" + zuozhe;
                    }
                    if (!content.EndsWith("。"))
                    {
                        content += "。";
                    }
                    if (!gongxian.EndsWith("。"))
                    {
                        gongxian += "。";
                    }
                    table.Rows.Add(j + "", content,gongxian);
                }

            }
            doc.MailMerge.ExecuteWithRegions(table);
        }

        //重要论文（一）
        static void createWord48(string userId, Document doc)
        {
            // Paper region Essay holds papers one to five. A second region, Essay1, below holds
            // papers six to ten.
            DataTable table = new DataTable("Essay");

            DataTable essay = Sql.getCandidateEssayList(DBUTils.getCon().CreateCommand(), userId);
            //命名列
            table.Columns.Add("index");
            table.Columns.Add("info");
            table.Columns.Add("gongxian");
            //返回table
            for (int i = 0, j = 1; i < 5; i++, j++)
            {
                if (essay.Rows.Count <= i)
                {
                    table.Rows.Add(j + "", "", "");
                }
                else
                {
                    var mingcheng = essay.Rows[i]["著作名称"] == null ? "" : essay.Rows[i]["著作名称"].ToString();
                    var kanwu = essay.Rows[i]["发表刊物"] == null ? "" : essay.Rows[i]["发表刊物"].ToString();
                    var paiming = essay.Rows[i]["排名"] == null ? "" : essay.Rows[i]["排名"].ToString();
                    var nianfen = essay.Rows[i]["发表年份"] == null ? "" : essay.Rows[i]["发表年份"].ToString();
                    var zuozhe = essay.Rows[i]["主要合作者"] == null ? "" : essay.Rows[i]["主要合作者"].ToString();
                    var gongxian = essay.Rows[i]["主要贡献"] == null ? "" : essay.Rows[i]["主要贡献"].ToString();
                    var tongxunzuozhe = essay.Rows[i]["通讯作者"] == null ? "" : essay.Rows[i]["通讯作者"].ToString();
                    // Title and year come first, then rank, collaborators and journal when each is
                    // non-empty.
                    var content = mingcheng + "," + nianfen + "年";
                    if (paiming != "")
                    {
                        content += ",排名：" + paiming;
                    }
                    if (zuozhe != "")
                    {
                        content += ",主要合作者：" + zuozhe;
                    }
                    if (kanwu != "")
                    {
                        content += ",发表刊物（出版社）：" + kanwu;
                    }

                    // Only the exact value 是 adds the corresponding-author note.
                    if (tongxunzuozhe == "是")
                    {
                        content += ",是通讯作者";
                    }
                    if (!content.EndsWith("。"))
                    {
                        content += "。";
                    }
                    if (!gongxian.EndsWith("。"))
                    {
                        gongxian += "。";
                    }
                    table.Rows.Add(j + "", content, gongxian);
                }

            }

            // The first region must be merged before table is reassigned to the second region.
            doc.MailMerge.ExecuteWithRegions(table);

            //重要论文（二）
            table = new DataTable("Essay1");
            // Essay1 reuses the same column names and the same text rules, for i = 5 to 9 numbered
            // 6 to 10. Papers after the tenth are not printed.
            table.Columns.Add("index");
            table.Columns.Add("info");
            table.Columns.Add("gongxian");
            //返回table
            for (int i = 5, j = 6; i < 10; i++, j++)
            {
                if (essay.Rows.Count <= i)
                {
                    table.Rows.Add(j + "", "", "");
                }
                else
                {
                    var mingcheng = essay.Rows[i]["著作名称"] == null ? "" : essay.Rows[i]["著作名称"].ToString();
                    var kanwu = essay.Rows[i]["发表刊物"] == null ? "" : essay.Rows[i]["发表刊物"].ToString();
                    var paiming = essay.Rows[i]["排名"] == null ? "" : essay.Rows[i]["排名"].ToString();
                    var nianfen = essay.Rows[i]["发表年份"] == null ? "" : essay.Rows[i]["发表年份"].ToString();
                    var zuozhe = essay.Rows[i]["主要合作者"] == null ? "" : essay.Rows[i]["主要合作者"].ToString();
                    var gongxian = essay.Rows[i]["主要贡献"] == null ? "" : essay.Rows[i]["主要贡献"].ToString();
                    var tongxunzuozhe = essay.Rows[i]["通讯作者"] == null ? "" : essay.Rows[i]["通讯作者"].ToString();
                    var content = mingcheng + "," + nianfen + "年";
                    if (paiming != "")
                    {
                        content += ",排名：" + paiming;
                    }
                    if (zuozhe != "")
                    {
                        content += ",主要合作者：" + zuozhe;
                    }
                    if (kanwu != "")
                    {
                        content += ",发表刊物（出版社）：" + kanwu;
                    }

                    if (tongxunzuozhe == "是")
                    {
                        content += ",是通讯作者";
                    }
                    if (!content.EndsWith("。"))
                    {
                        content += "。";
                    }
                    if (!gongxian.EndsWith("。"))
                    {
                        gongxian += "。";
                    }
                    table.Rows.Add(j + "", content, gongxian);
                }

            }
            
            doc.MailMerge.ExecuteWithRegions(table);
        }

        //重要成果
        static void createWord49(string userId, Document doc)
        {
            // Result region Chengguo, with five rows numbered 1 to 5.
            DataTable table = new DataTable("Chengguo");

            DataTable chengguo = Sql.getCandidateZhongyaochengguo(DBUTils.getCon().CreateCommand(), userId);
            //命名列
            table.Columns.Add("index");
            table.Columns.Add("jianjie");
            table.Columns.Add("gongxian");
            //返回table
            for (int i = 0, j = 1; i < 5; i++, j++)
            {
                if (chengguo.Rows.Count <= i)
                {
                    table.Rows.Add(j + "", "", "");
                }
                else
                {
                    var mingcheng = chengguo.Rows[i]["成果名称"] == null ? "" : chengguo.Rows[i]["成果名称"].ToString();
                    var jianjie = chengguo.Rows[i]["成果简介"] == null ? "" : chengguo.Rows[i]["成果简介"].ToString();
                    var gongxian = chengguo.Rows[i]["个人主要贡献"] == null ? "" : chengguo.Rows[i]["个人主要贡献"].ToString();
                    if (!jianjie.EndsWith("。"))
                    {
                        jianjie += "。";
                    }
                    if (!gongxian.EndsWith("。"))
                    {
                        gongxian += "。";
                    }
                    // A non-empty name is put before the summary with a full-width colon, so name
                    // N and summary S give "N：S。". With no name only the summary is printed.
                    table.Rows.Add(j + "", mingcheng == "" ? jianjie : mingcheng + "：" + jianjie, gongxian);
                }

            }
            doc.MailMerge.ExecuteWithRegions(table);
        }

        //其他与遴选有关的重要情况(访问页面10的匹配)
        static void createWord410(string userId, Document doc)
        {
            // Same save-and-reload page count as in createWord45, taken before the checkbox
            // section is written.
            FileInfo filetemp = new FileInfo(StringUtils.tmpDic() + StringUtils.getUUID() + ".doc");
            doc.Save(filetemp.FullName);
            var docPagecount = new Document(filetemp.FullName).PageCount;

            DataTable candidate = Sql.getCandidateByID(DBUTils.getCon().CreateCommand(), userId);

            // All four values come from the candidate row. Empty and the exact value 无 are treated
            // alike below.
            var rzqk = candidate.Rows[0]["机关干部"] == null ? "" : candidate.Rows[0]["机关干部"].ToString();
            var jdqk = candidate.Rows[0]["军队干部"] == null ? "" : candidate.Rows[0]["军队干部"].ToString();
            var ddqk = candidate.Rows[0]["学风道德"] == null ? "" : candidate.Rows[0]["学风道德"].ToString();
            var cfqk = candidate.Rows[0]["党政处分"] == null ? "" : candidate.Rows[0]["党政处分"].ToString();
            // One builder is shared by all four checkbox writes. The font is set before every
            // Write because these characters show as marks only in Wingdings 2.
            DocumentBuilder b = new DocumentBuilder(doc);
            //判断任职是否无
            if (rzqk == "" || rzqk == "无")
            {
                // An empty value or 无 prints 无, and any other text is printed as stored.
                replace(doc, "rzval", "无");
            }
            else
            {
                replace(doc, "rzval", rzqk);
            }
            //判断简单是否无
            if (jdqk == "" || jdqk == "无")
            {
                replace(doc, "jdval", "无");
            }
            else
            {
                replace(doc, "jdval", jdqk);
            }
            //判断道德是否无
            if (ddqk == "" || ddqk == "无")
            {
                // Nothing recorded: the no-box (ddncheck) gets the marked character, the yes-box
                // gets the unmarked one, and the detail bookmark gets 20 spaces.
                b.MoveToBookmark("ddncheck");
                b.Font.Name = "Wingdings 2";
                b.Font.Size = 16.3;
                b.Font.Italic = false;
                b.Write(checkedTxt);
                b.MoveToBookmark("ddycheck");
                b.Font.Name = "Wingdings 2";
                b.Font.Size = 16.3;
                b.Font.Italic = false;
                b.Write(unCheckedTxt);
                //防止后面填写超出范围
                string blank = "";
                for (int i = 0; i < 20; i++)
                {
                    blank = blank + " ";
                }

                replace(doc, "ddyval", blank);
            }
            else
            {
                // Something recorded: the marks are swapped and the stored text goes to ddyval.
                b.MoveToBookmark("ddncheck");
                b.Font.Name = "Wingdings 2";
                b.Font.Size = 16.3;
                b.Font.Italic = false;
                b.Write(unCheckedTxt);
                b.MoveToBookmark("ddycheck");
                b.Font.Name = "Wingdings 2";
                b.Font.Size = 16.3;
                b.Font.Italic = false;
                b.Write(checkedTxt);
                replace(doc, "ddyval", ddqk);
            }
            //判断处分是否无
            if (cfqk == "" || cfqk == "无")
            {
                // Same pattern for the disciplinary record, using the cf bookmark pair and cfyval.
                b.MoveToBookmark("cfncheck");
                b.Font.Name = "Wingdings 2";
                b.Font.Size = 16.3;
                b.Font.Italic = false;
                b.Write(checkedTxt);
                b.MoveToBookmark("cfycheck");
                b.Font.Name = "Wingdings 2";
                b.Font.Size = 16.3;
                b.Font.Italic = false;
                b.Write(unCheckedTxt);
                string blank = "";
                for (int i = 0; i < 20; i++)
                {
                    blank = blank + " ";
                }
                replace(doc, "cfyval", blank);
            }
            else
            {
                // Something recorded: marks are swapped and the stored text goes to cfyval.
                b.MoveToBookmark("cfncheck");
                b.Font.Name = "Wingdings 2";
                b.Font.Size = 16.3;
                b.Font.Italic = false;
                b.Write(unCheckedTxt);
                b.MoveToBookmark("cfycheck");
                b.Font.Name = "Wingdings 2";
                b.Font.Size = 16.3;
                b.Font.Italic = false;
                b.Write(checkedTxt);
                replace(doc, "cfyval", cfqk);
            }

            // Page count after the checkbox writes, taken by the same save-and-reload step.
            filetemp = new FileInfo(StringUtils.tmpDic() + StringUtils.getUUID() + ".doc");
            doc.Save(filetemp.FullName);
            var docPagecount2 = new Document(filetemp.FullName).PageCount;

        }

        //提名关键页面
        static void createWord4DWCheck4YSTM(string userId, Document doc)
        {
            // Checkbox pair dwncheck/dwycheck, driven by one column of the supplementary row.
            DocumentBuilder b = new DocumentBuilder(doc);

            //技术保密勾选
            DataTable candidate = Sql.getCandidateBuchong(DBUTils.getCon().CreateCommand(), userId);
            // The column is read by position 9, not by name, so the result depends on the column
            // order that getCandidateBuchong returns. An empty value marks the no-box and any
            // value marks the yes-box.
            if (candidate.Rows[0][9] == null || candidate.Rows[0][9].ToString() == "")
            {
                b.MoveToBookmark("dwncheck");
                b.Font.Name = "Wingdings 2";
                b.Font.Size = 16.3;
                b.Font.Italic = false;
                b.Write(checkedTxt);
                b.MoveToBookmark("dwycheck");
                b.Font.Name = "Wingdings 2";
                b.Font.Size = 16.3;
                b.Font.Italic = false;
                b.Write(unCheckedTxt);
                return;

            }
            else
            {
                b.MoveToBookmark("dwncheck");
                b.Font.Name = "Wingdings 2";
                b.Font.Size = 16.3;
                b.Font.Italic = false;
                b.Write(unCheckedTxt);
                b.MoveToBookmark("dwycheck");
                b.Font.Name = "Wingdings 2";
                b.Font.Size = 16.3;
                b.Font.Italic = false;
                b.Write(checkedTxt);
            }
        }


        /// <summary>
        /// Writes column 9 (the same positional column as above) at dwopinion, the classification
        /// text at level, and the recommending unit's opinion at tjopinion.
        /// </summary>
        static void createWord4DWCheckAndTj4TMTDTM(string userId, Document doc)
        {
            DataTable candidate = Sql.getCandidateBuchong(DBUTils.getCon().CreateCommand(), userId);

            DocumentBuilder b = new DocumentBuilder(doc);
            b.MoveToBookmark("dwopinion");
            b.Write(candidate.Rows[0][9] == null ? "" : candidate.Rows[0][9].ToString());


            //保密等级
            replace(doc, "level", candidate.Rows[0]["单位附件密级"] == null ? "" : candidate.Rows[0]["单位附件密级"].ToString());


            //单位推荐意见
            b.MoveToBookmark("tjopinion");
            b.Write(candidate.Rows[0]["推荐单位意见"] == null ? "" : candidate.Rows[0]["推荐单位意见"].ToString());

        }

        //提名人列表 
        static void createWord4Opinion4YSTM(string userId, Document doc)
        {
            // Writes one signing block per row returned by getTMYS, starting at the opinion
            // bookmark. Each block is a statement paragraph, a signature line indented 220 points
            // and a date line. With no rows nothing is written.
            DataTable ysTable = Sql.getTMYS(DBUTils.getCon().CreateCommand(), userId);
            //更改提名人
            DocumentBuilder b = new DocumentBuilder(doc);
            b.MoveToBookmark("opinion");
            for (int i = 0; i < ysTable.Rows.Count; i++)
            {
                // Formatting is reapplied at the start of every block because the separator step
                // below changes font size, alignment and spacing on the same builder. With the
                // Multiple rule, 18 means one and a half lines.
                b.ParagraphFormat.LineSpacingRule = LineSpacingRule.Multiple;
                b.ParagraphFormat.Alignment = ParagraphAlignment.Justify;
                b.ParagraphFormat.LineSpacing = 18f;
                b.ParagraphFormat.SpaceBefore = 54;
                b.ParagraphFormat.SpaceAfterAuto = true;
                b.Font.Name = "黑体";
                b.Font.Size = 14f;
                // Blocks i = 3, 6, … start with 70 points before them instead of 54. Block 0 keeps
                // 54.
                if (i != 0 && i % 3 == 0)
                {
                    b.ParagraphFormat.SpaceBefore = 70;
                }
                var trTitle = "    本人了解被提名人的学术成就和学术水平，对“在工程科技方面的主要成就和贡献”内容的真实性负审核责任，愿意提名。";

                b.ParagraphFormat.LeftIndent = 0f;
                b.Writeln(trTitle);
                b.ParagraphFormat.SpaceBefore = 3.1;
                b.ParagraphFormat.SpaceAfterAuto = true;
                trTitle = "提名人签名：";
                b.ParagraphFormat.LeftIndent = 220f;
                b.Writeln(trTitle);
                b.ParagraphFormat.SpaceBefore = 3.1;
                b.ParagraphFormat.SpaceAfterAuto = true;
                // Only the date line of the last block gets single spacing, which is 12 under the
                // Multiple rule.
                if (i == ysTable.Rows.Count - 1)
                {
                    b.ParagraphFormat.LineSpacing = 12;
                }
                trTitle = "    年  月  日";
                b.Writeln(trTitle);


                // A dotted separator follows blocks 0 and 1 of each group of three, unless the
                // block is the last one. With four rows, separators follow blocks 0 and 1, and
                // none follows 2 or 3.
                if ((i + 1) % 3 != 0 && i != ysTable.Rows.Count - 1)
                {
                    b.ParagraphFormat.LeftIndent = 0f;
                    b.Font.Name = "黑体";
                    b.Font.Size = 9f;
                    b.ParagraphFormat.SpaceBefore = 18f;
                    b.ParagraphFormat.SpaceAfter = 0f;
                    b.ParagraphFormat.LineSpacing = 12;
                    b.ParagraphFormat.Alignment = ParagraphAlignment.Distributed;
                    b.Writeln("...........................................................................................................");
                }
            }

        }

        //推荐单位意见
        static void createWord4TTTJOpinion(string userId, Document doc)
        {

            // Writes the recommending unit's opinion at the ttopinion bookmark. An empty column
            // writes "".
            DataTable candidate = Sql.getCandidateBuchong(DBUTils.getCon().CreateCommand(), userId);

            var yjsTjOpinion = candidate.Rows[0]["推荐单位意见"] == null ? "" : candidate.Rows[0]["推荐单位意见"].ToString();

            DocumentBuilder b = new DocumentBuilder(doc);
            b.MoveToBookmark("ttopinion");
            b.Write(yjsTjOpinion);
        }

        //被提名人姓名
        static void createWord4TMOpinion(string userId, Document doc)
        {
            // Closing section for codes "1" to "3": the nominee's name is written at the result
            // bookmark.
            DataTable candidate = Sql.getCandidateByID(DBUTils.getCon().CreateCommand(), userId);

            var memberName = candidate.Rows[0]["姓名"].ToString();
            //替换
            replace(doc, "result", memberName);
        }
        //遴选委员会审议
        static void createWord4TJWYHOpinion(string userId, Document doc)
        {
            DataTable candidate = Sql.getCandidateByID(DBUTils.getCon().CreateCommand(), userId);
            // A database NULL becomes "" here, so it takes the first branch below.
            string uuid = candidate.Rows[0]["遴选委员会UUID"].ToString();
            if (uuid == null || uuid == "")
            {
                // Without a committee UUID, one blank wy row is merged so the region prints a
                // single empty line, and count and result get empty text.
                DataTable wyTable = new DataTable("wy");
                candidate = Sql.getLXWYHMemberByUUID(DBUTils.getCon().CreateCommand(), uuid);
                //命名列
                wyTable.Columns.Add("name");
                wyTable.Columns.Add("zw");
                wyTable.Columns.Add("unitName");
                //返回ROW
                wyTable.Rows.Add("", "", "");
                
                doc.MailMerge.ExecuteWithRegions(wyTable);
                replace(doc, "count", "");
                replace(doc, "result", "");
            }
            else
            {
                // If no committee record exists, a message is shown and the method returns before
                // the opinion bookmark is written.
                candidate = Sql.getLXWYHBYUUID(DBUTils.getCon().CreateCommand(), uuid);
                if (candidate.Rows.Count == 0)
                {
                    MsgUtils.showMyInfo("获取委员会信息失败", MsgUtils.ERROR);
                    return;
                }
                //投票人数
                string tpeopleCount = (candidate.Rows[0]["投票人数"] == null || (candidate.Rows[0]["投票人数"].ToString() == "")) ? "0" : candidate.Rows[0]["投票人数"].ToString();
                //替换内容
                string result = "";
                //获取委员会审议页面的候选人
                StringBuilder stringBuilder = new StringBuilder();
                // Each candidate adds "name(N票)  ", with an empty vote count shown as 0. Two
                // candidates give "A(5票)  B(0票)  ", trailing spaces included.
                candidate = Sql.getCandidateByWyhUUIDOrder(DBUTils.getCon().CreateCommand(), uuid);
                //遍历本院候选人
                for (int i = 0; i < candidate.Rows.Count; i++)
                {
                    stringBuilder.Append(candidate.Rows[i]["姓名"].ToString());
                    stringBuilder.Append("(");
                    stringBuilder.Append((candidate.Rows[i]["遴选得票数"] == null || (candidate.Rows[i]["遴选得票数"].ToString() == "")) ? "0" : candidate.Rows[i]["遴选得票数"].ToString());
                    stringBuilder.Append("票");
                    stringBuilder.Append(")" + "  ");
                }
                //封装得票结果
                result = stringBuilder.ToString();
                //整理委员会信息
                DataTable wyTable = new DataTable("wy");
                candidate = Sql.getLXWYHMemberByUUID(DBUTils.getCon().CreateCommand(), uuid);
                //命名列
                wyTable.Columns.Add("name");
                wyTable.Columns.Add("zw");
                wyTable.Columns.Add("unitName");
                //返回ROW
                if (candidate.Rows.Count == 0)
                {
                    wyTable.Rows.Add("", "", "");
                }
                else
                {
                    for (int i = 0; i < candidate.Rows.Count; i++)
                    {
                        var name = candidate.Rows[i]["姓名"].ToString();
                        // Empty ID gives an empty title. Hand-input IDs use 技术职称其他, and all others
                        // use the 名称 column from the same row.
                        var zw = candidate.Rows[i]["ID"] == null || candidate.Rows[i]["ID"].ToString() == "" ? "" : (BoolUtils.jingliJszcHandInput(candidate.Rows[i]["ID"].ToString()) ? candidate.Rows[i]["技术职称其他"].ToString() : candidate.Rows[i]["名称"].ToString());
                        var unitName = candidate.Rows[i]["工作单位"] == null ? "" : candidate.Rows[i]["工作单位"].ToString();
                        wyTable.Rows.Add(name, zw, unitName);
                    }
                }
                doc.MailMerge.ExecuteWithRegions(wyTable);
                replace(doc, "count", tpeopleCount);
                replace(doc, "result", result);
            }

            // The opinion text comes from the supplementary row and is written in both branches.
            candidate = Sql.getCandidateBuchong(DBUTils.getCon().CreateCommand(), userId);

            var wyhYjsTjOpinion = candidate.Rows[0]["遴选部门意见"] == null ? "" : candidate.Rows[0]["遴选部门意见"].ToString();

            //封装部门意见
            replace(doc, "opinion", wyhYjsTjOpinion);
        }
        /**
         * 根据二进制数据建立临时doc文件
         * 返回FileInfo
         * */
        public static FileInfo createDocFileByBytes(byte[] bt)
        {
            //进行文件操作生成doc文件
            FileInfo fileUtil = new FileInfo(StringUtils.tmpDic() + StringUtils.getUUID() + ".doc");
            // FileMode.CreateNew throws IOException when a file of that name already exists, so
            // each call depends on a fresh name. A null bt throws at bt.Length.
            Stream stream = new FileStream(fileUtil.FullName, FileMode.CreateNew, FileAccess.ReadWrite);
            stream.Write(bt, 0, bt.Length);
            // The hidden attribute is set while the stream is still open. The file is not deleted
            // here, and callers open it again by FullName.
            fileUtil.Attributes = FileAttributes.Hidden;
            stream.Close();
            return fileUtil;
        }

        /**
         * word替换方法
         * doc:文档
         * key:标记名称
         * value:替换内容
         * */
        static void replace(Document doc, string key, string value)
        {
            // A new builder is made on each call. Write inserts at the bookmark position and
            // leaves any text already inside the bookmark after the new text.
            DocumentBuilder b = new DocumentBuilder(doc);
            b.MoveToBookmark(key);
            b.Write(value);
        }

        /**
         * 保存传输word文档,并打开文档
         * */
        static void docSaveAndOpen(Document doc)
        {
            // Each print gets a new temporary file name, so earlier printed files are not
            // overwritten.
            fileNew = new FileInfo(StringUtils.tmpDic() + StringUtils.getUUID() + ".doc");
            doc.Save(fileNew.FullName);
            // Launches the saved file with its associated program. Errors here reach the catch in
            // printBook.
            Process.Start(fileNew.FullName);
        }

        /**
         * 得到指定word文档中的 bookmark
         * */
        private static Bookmark getBookmark(Document doc, string bookmarkName)
        {
            // The collection indexer returns null for an unknown name, and createWord45 then
            // throws when it reads BookmarkStart.
            return doc.Range.Bookmarks[bookmarkName];
        }

        /// <summary> 
        /// 插入Word文档 
        /// .NET中不支持直接插入外部word文件,该方法实现该功能 
        /// </summary> 
        /// <param name="insertAfterNode">插入点节点</param> 
        /// <param name="srcDoc">要插入的Word文档</param> 
        private static void InsertDocument(Node insertAfterNode, Document srcDoc)
        {
            // 插入点节点的父节点 
            CompositeNode dstStory = insertAfterNode.ParentNode;

            // 导入要插入文档的格式 
            NodeImporter importer = new NodeImporter(srcDoc, insertAfterNode.Document, ImportFormatMode.KeepSourceFormatting);

            // Counts sections and blocks only to detect the very first imported block, which is
            // the one inserted before the target node.
            int sectionIdx = 0;
            // Only body nodes of each source section are imported, so the source's headers,
            // footers and section settings are not carried over.
            foreach (Section srcSection in srcDoc.Sections)
            {
                // 循环遍历每一个节 
                int blockIdx = 0;
                foreach (Node srcNode in srcSection.Body)
                {
                    //判断是不是段落分节符 
                    if (srcNode.NodeType == NodeType.Paragraph)
                    {
                        Paragraph para = (Paragraph)srcNode;
                        // Skips an empty paragraph that closes a section, so section ends in the
                        // source do not add blank paragraphs.
                        if (para.IsEndOfSection && !para.HasChildNodes)
                            continue;
                    }

                    // 导入节点 
                    Node newNode = importer.ImportNode(srcNode, true);

                    // 插入节点到指定位置 
                    if (sectionIdx == 0 && blockIdx == 0)
                        dstStory.InsertBefore(newNode, insertAfterNode);
                    else
                        dstStory.InsertAfter(newNode, insertAfterNode);

                    // The first block goes before the target paragraph and each later block goes
                    // after the previous import. Source order is kept, and all imported content
                    // ends up ahead of the paragraph that holds the bookmark.
                    insertAfterNode = newNode;
                    blockIdx++;
                }
                sectionIdx++;
            }
        }


    }
}
