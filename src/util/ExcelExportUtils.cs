/*
 * Builds .xls workbooks of nomination candidates with NPOI and lets the user save each one through
 * a save-file dialog. exportCandidateList takes candidate entities that are already loaded and
 * splits them by their qudao value into three sheets. For each sheet, createSheet lays out titles,
 * headers and styles, and setData then writes one row per candidate. exportCandidateListNew takes
 * only candidate IDs and creates ten header-only sheets from a name-to-columns map. It then runs
 * one Sql query per sheet and writes the rows, resolving dictionary IDs through further lookups;
 * the serial numbers assigned on the cover sheet are reused in the first column of every other
 * sheet.
 */
using SYNOLOR.entity;
using Microsoft.Win32;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using System;
using System.Collections.Generic;
using System.Data;
using SYNOLOR.util;
using Aspose.Words;
using System.Windows.Controls;

namespace SYNOLOR.util
{
    /// <summary>
    /// Has no fields. Every workbook, style, dialog and map is local to a single export call.
    /// </summary>
    class ExcelExportUtils
    {
        #region 第一版 创建组合sheet
        /// <summary>
        /// Adds one styled sheet to wb for the nomination channel given by type, and returns it
        /// with its two data-cell styles under the keys "sheet", "content" and "contentlast". The
        /// content and contentlast arguments are overwritten with newly created styles on entry, so
        /// the values the caller passes have no effect. The caller has to read the styles back from
        /// the dictionary, as exportCandidateList does. Types "1" and "2" each have their own
        /// labels; any other value falls into the special-channel label.
        /// </summary>
        private static Dictionary<string, object> createSheet(HSSFWorkbook wb, string type,ICellStyle content,ICellStyle contentlast)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            // Seven styles are created on each call, so each sheet gets its own style objects. cs1
            // is the large title, cs the channel subtitle, cs4 the blank third row, cs2 the header
            // cells and cs3 the last header cell; content and contentlast are for data cells.
            ICellStyle cs1 = wb.CreateCellStyle();
            ICellStyle cs = wb.CreateCellStyle();
            ICellStyle cs2 = wb.CreateCellStyle();
            ICellStyle cs3 = wb.CreateCellStyle();
            ICellStyle cs4 = wb.CreateCellStyle();
            content = wb.CreateCellStyle();
            contentlast = wb.CreateCellStyle();
            IFont font = wb.CreateFont();
            font.FontName = "黑体";
            // NPOI font heights are in twentieths of a point, so 22 * 20 = 440 gives a 22-point
            // title font. The 9, 12 and 10.5 multiples below work the same way.
            font.FontHeight = 22 * 20;
            cs1.SetFont(font);
            cs1.Alignment = HorizontalAlignment.Center;
            cs1.VerticalAlignment = VerticalAlignment.Center;
            IFont font1 = wb.CreateFont();
            font1.FontName = "宋体";
            font1.FontHeight = 9 * 20;
            cs.SetFont(font1);
            cs.Alignment = HorizontalAlignment.Center;
            cs.VerticalAlignment = VerticalAlignment.Center;
            IFont font2 = wb.CreateFont();
            font2.FontName = "黑体";
            font2.FontHeight = 12 * 20;
            cs2.SetFont(font2);
            cs2.Alignment = HorizontalAlignment.Center;
            cs2.VerticalAlignment = VerticalAlignment.Center;
            // Header cells get medium top and bottom borders and thin side borders. cs3 differs
            // only by a medium right border, so the rightmost header column closes the table edge.
            cs2.BorderBottom = NPOI.SS.UserModel.BorderStyle.Medium;
            cs2.BorderTop = NPOI.SS.UserModel.BorderStyle.Medium;
            cs2.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            cs2.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
            cs3.SetFont(font2);
            cs3.Alignment = HorizontalAlignment.Center;
            cs3.VerticalAlignment = VerticalAlignment.Center;
            cs3.BorderBottom = NPOI.SS.UserModel.BorderStyle.Medium;
            cs3.BorderTop = NPOI.SS.UserModel.BorderStyle.Medium;
            cs3.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            cs3.BorderRight = NPOI.SS.UserModel.BorderStyle.Medium;
            IFont font3 = wb.CreateFont();
            font3.FontName = "宋体";
            font3.FontHeight = 9 * 20;
            cs4.SetFont(font3);
            // cs4 is right-aligned, unlike the other styles, and is applied only to the empty
            // merged row 2.
            cs4.Alignment = HorizontalAlignment.Right;
            cs4.VerticalAlignment = VerticalAlignment.Center;
            IFont font4 = wb.CreateFont();
            font4.FontName = "宋体";
            // 10.5 * 20 = 210 twentieths, which is a 10.5-point font shared by both data styles.
            font4.FontHeight = 10.5 * 20;
            content.SetFont(font4);
            content.Alignment = HorizontalAlignment.Center;
            content.VerticalAlignment = VerticalAlignment.Center;
            content.BorderBottom = NPOI.SS.UserModel.BorderStyle.Medium;
            content.BorderTop = NPOI.SS.UserModel.BorderStyle.Medium;
            content.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            content.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;


            // contentlast mirrors content except for its medium right border, which matches cs3 so
            // the last column keeps a heavy right edge down the data rows.
            contentlast.SetFont(font4);
            contentlast.Alignment = HorizontalAlignment.Center;
            contentlast.VerticalAlignment = VerticalAlignment.Center;
            contentlast.BorderBottom = NPOI.SS.UserModel.BorderStyle.Medium;
            contentlast.BorderTop = NPOI.SS.UserModel.BorderStyle.Medium;
            contentlast.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            contentlast.BorderRight = NPOI.SS.UserModel.BorderStyle.Medium;
            // The sheet name and the subtitle in row 1 use the same three-way choice: "1" gives
            // 院士提名, "2" gives 有关学术团体提名, and every other type gives the third label.
            ISheet sheet = wb.CreateSheet(type == "1" ? "院士提名" : (type == "2" ? "有关学术团体提名" : "特别通道提名"));
            // Widths are in 1/256 of a character, so 8 * 256 is about eight characters wide. Nine
            // columns (0–8) are sized, matching the nine header cells of row 3 and the nine cells
            // setData writes per row.
            sheet.SetColumnWidth(0, 8 * 256);
            sheet.SetColumnWidth(1, 16 * 256);
            sheet.SetColumnWidth(2, 8 * 256);
            sheet.SetColumnWidth(3, 8 * 256);
            sheet.SetColumnWidth(4, 20 * 256);
            sheet.SetColumnWidth(5, 50 * 256);
            sheet.SetColumnWidth(6, 33 * 256);
            sheet.SetColumnWidth(7, 28 * 256);
            sheet.SetColumnWidth(8, 28 * 256);
            // ShrinkToFit lets long values in data cells shrink to fit instead of overflowing; the
            // header styles do not set it.
            content.ShrinkToFit = true;
            contentlast.ShrinkToFit = true;
            IRow row0 = sheet.CreateRow(0);
            // Row heights are in twentieths of a point, so 50 * 20 = 1000 gives a 50-point title
            // row and 19.5 * 20 = 390 a 19.5-point row. The cast to short is needed below because
            // that product is a double.
            row0.Height = 50 * 20;
            ICell cell10 = row0.CreateCell(0);
            cell10.SetCellValue("示例学会院士候选人名单");
            // The title spans columns 0–8 as a merged region. Only cell 0 is created and carries
            // the value and style, and the merged area displays that cell.
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 8));
            cell10.CellStyle = cs1;
            IRow row1 = sheet.CreateRow(1);
            row1.Height = (short)(19.5 * 20);
            ICell cell11 = row1.CreateCell(0);
            cell11.SetCellValue("(" + (type == "1" ? "院士提名" : (type == "2" ? "有关学术团体提名" : "特别通道提名")) + "候选人)");
            sheet.AddMergedRegion(new CellRangeAddress(1, 1, 0, 8));
            cell11.CellStyle = cs;
            IRow row2 = sheet.CreateRow(2);
            row2.Height = (short)(19.5 * 20);
            ICell cell20 = row2.CreateCell(0);
            // Row 2 is a blank merged spacer. With title, subtitle, spacer and header in rows 0–3,
            // data rows start at row 4, which setData relies on.
            cell20.SetCellValue("");
            sheet.AddMergedRegion(new CellRangeAddress(2, 2, 0, 8));
            cell20.CellStyle = cs4;
            IRow row3 = sheet.CreateRow(3);
            row3.Height = (short)(19.5 * 20);
            ICell cell30 = row3.CreateCell(0);
            cell30.SetCellValue("序号");
            cell30.CellStyle = cs2;
            ICell cell31 = row3.CreateCell(1);
            cell31.SetCellValue("姓名");
            cell31.CellStyle = cs2;
            ICell cell32 = row3.CreateCell(2);
            cell32.SetCellValue("性别");
            cell32.CellStyle = cs2;
            ICell cell33 = row3.CreateCell(3);
            cell33.SetCellValue("民族");
            cell33.CellStyle = cs2;
            ICell cell34 = row3.CreateCell(4);
            cell34.SetCellValue("出生年月");
            cell34.CellStyle = cs2;
            ICell cell35 = row3.CreateCell(5);
            cell35.SetCellValue("工作单位");
            cell35.CellStyle = cs2;
            ICell cell36 = row3.CreateCell(6);
            cell36.SetCellValue("专业专长");
            cell36.CellStyle = cs2;
            ICell cell37 = row3.CreateCell(7);
            cell37.SetCellValue("拟提名学部");
            cell37.CellStyle = cs2;
            ICell cell38 = row3.CreateCell(8);
            // The last header changes with the channel. setData fills that column with cee.yuanshi
            // for type "1" and with cee.dept otherwise.
            cell38.SetCellValue(type == "1" ? "提名院士" : (type == "2" ? "推荐学术团体" : "推荐部门"));
            cell38.CellStyle = cs3;
            // The styles are returned with the sheet because reassigning content and contentlast
            // above does not change the caller's own variables.
            result.Add("sheet", sheet);
            result.Add("content", content);
            result.Add("contentlast", contentlast);
            return result;
        }
        #endregion
        #region 第一版 写入数据
        /// <summary>
        /// Writes one row per entity starting at sheet row 4, directly under the header row built
        /// by createSheet, so both methods must agree on that offset. Column 0 holds the 1-based
        /// position in the list, so the first entity gets 1 on row 4. Columns 1–7 copy entity
        /// fields, and column 8 picks its field by type. An empty list leaves the sheet with only
        /// its headers.
        /// </summary>
        private static void setData(ISheet sheet, List<CandidateExportEntity> candidateExportEntities, string type, ICellStyle content, ICellStyle contentlast)
        {
            for (int i = 0; i < candidateExportEntities.Count; i++)
            {
                CandidateExportEntity cee = candidateExportEntities[i];
                IRow rownew = sheet.CreateRow(i + 4);
                rownew.Height = (short)(19.5 * 20);
                ICell cell0 = rownew.CreateCell(0);
                // Passing an int stores a numeric cell, unlike the text fields next to it.
                cell0.SetCellValue(i + 1);
                cell0.CellStyle = content;
                ICell cell1 = rownew.CreateCell(1);
                cell1.SetCellValue(cee.name);
                cell1.CellStyle = content;
                ICell cell2 = rownew.CreateCell(2);
                cell2.SetCellValue(cee.sex);
                cell2.CellStyle = content;
                ICell cell3 = rownew.CreateCell(3);
                cell3.SetCellValue(cee.national);
                cell3.CellStyle = content;
                ICell cell4 = rownew.CreateCell(4);
                cell4.SetCellValue(cee.birth);
                cell4.CellStyle = content;
                ICell cell5 = rownew.CreateCell(5);
                cell5.SetCellValue(cee.dw);
                cell5.CellStyle = content;
                ICell cell6 = rownew.CreateCell(6);
                cell6.SetCellValue(cee.skill);
                cell6.CellStyle = content;
                ICell cell7 = rownew.CreateCell(7);
                cell7.SetCellValue(cee.xuebu);
                cell7.CellStyle = content;
                ICell cell8 = rownew.CreateCell(8);
                // Only type "1" reads yuanshi; types "2" and "5" both read dept, which matches the
                // header text createSheet chose for them.
                cell8.SetCellValue(type == "1" ? cee.yuanshi : cee.dept);
                cell8.CellStyle = contentlast;
            }
        }
        #endregion

        #region 第一版 导出方法
        /* 1、院士提名
         * 2、有关学术团体提名
         * 5、特别通道提名
         */
        public static void exportCandidateList(List<CandidateExportEntity> candidateExportEntities)
        {
            // Builds the three-sheet list workbook for qudao codes "1", "2" and "5". Entities with
            // any other qudao value are not exported. The workbook is written to disk only after
            // the user confirms the save dialog.
            HSSFWorkbook wb = new HSSFWorkbook();
            // Both start as null and are replaced by the styles createSheet returns. The values
            // passed into each createSheet call have no effect on that call.
            ICellStyle content = null;
            ICellStyle contentlast = null;
            Dictionary<string, object> sheetMap1 = createSheet(wb, "1",content,contentlast);
            ISheet sheet1 = sheetMap1["sheet"] as ISheet;
            content = sheetMap1["content"] as ICellStyle;
            contentlast = sheetMap1["contentlast"] as ICellStyle;
            // FindAll returns a new list of the entities whose qudao equals "1", keeping their
            // input order. Numbering restarts at 1 on every sheet.
            List<CandidateExportEntity> ywwd = candidateExportEntities.FindAll(t => t.qudao == "1");
            setData(sheet1, ywwd, "1", content, contentlast);

            // Each channel repeats the same three steps: create the sheet, read back the sheet and
            // its styles, then fill the rows. sheet1 and ywwd are reused as plain locals for the
            // current channel.
            Dictionary<string, object> sheetMap2 = createSheet(wb, "2",content,contentlast);
            ywwd = candidateExportEntities.FindAll(t => t.qudao == "2");
            sheet1 = sheetMap2["sheet"] as ISheet;
            content = sheetMap2["content"] as ICellStyle;
            contentlast = sheetMap2["contentlast"] as ICellStyle;
            setData(sheet1, ywwd, "2", content, contentlast);

            // createSheet receives "5", which matches neither of its explicit cases, so it uses
            // the special-channel labels. setData writes dept to the last column for this sheet.
            Dictionary<string, object> sheetMap3 = createSheet(wb, "5",content,contentlast);
            ywwd = candidateExportEntities.FindAll(t => t.qudao == "5");
            sheet1 = sheetMap3["sheet"] as ISheet;
            content = sheetMap3["content"] as ICellStyle;
            contentlast = sheetMap3["contentlast"] as ICellStyle;
            setData(sheet1, ywwd, "5", content, contentlast);

            // This is the Microsoft.Win32 dialog, whose ShowDialog returns a nullable bool.
            // Comparing with true treats both cancel and null as "do not save", and the built
            // workbook is then simply dropped.
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.Filter = "Excel表格(*.xls)|*.xls";
            fileDialog.FileName = "示例学会院士候选人名单";
            if (fileDialog.ShowDialog() == true)
            {
                try
                {
                    // FileMode.Create overwrites any existing file of that name. The using block
                    // still disposes the stream if Write throws partway.
                    using (System.IO.FileStream fileSW = new System.IO.FileStream(fileDialog.FileName, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite))
                    {
                        wb.Write(fileSW);
                        // The workbook is closed right after it is written, so it cannot be
                        // written again after this point.
                        wb.Close();
                        fileSW.Close();
                    }
                }
                catch(Exception e1)
                {
                    // Any exception from opening or writing the file is reported with this single
                    // message, which asks the user to close the file at that path. The exception
                    // itself is not shown.
                    MsgUtils.showMyInfo("请先关闭当前已经打开的文件：" + fileDialog.FileName, MsgUtils.ERROR);
                }
            }
        }
        #endregion
        #region 第二版导出
        /// <summary>
        /// Builds the ten-sheet detail workbook for the given candidate IDs. The cover query runs
        /// first and fills both candidateIdMap and newIds. Every later sheet depends on those two,
        /// so the cover section must stay ahead of the others. If the cover query returns no rows,
        /// an info message is shown and the method returns without opening a save dialog.
        /// </summary>
        public static void exportCandidateListNew(List<int> candidateIds)
        {
            // Maps a candidate ID, as text, to the zero-padded serial shown in column 0 of every
            // sheet. A lookup below throws KeyNotFoundException for any ID that never got a cover
            // row.
            Dictionary<string, string> candidateIdMap = new Dictionary<string, string>();
            List<int> newIds = new List<int>();
            // Each entry is a sheet name and its header row. The header arrays also fix the column
            // indices that the data code writes to, so reordering or inserting a header changes
            // what the cells beneath it mean.
            Dictionary<string, string[]> columnMap = new Dictionary<string, string[]>();
            columnMap.Add("封面信息", new string[] 
            {   "id",
                "被提名人姓名",
                "专业技术职称",
                "专业或专长",
                "拟提名学部",
                "推荐学术团体"
            });
            // These 24 headers take indices 0–23, and the base-info loop writes each cell at the
            // matching index. For example, mobile is at 17, fax at 18 and email at 19.
            columnMap.Add("基本信息", new string[]
            {
                "id",
                "姓名",
                "性别",
                "出生年月日（公历）",
                "民族",
                "出生地",
                "党派",
                "籍贯",
                "身份证件名称",
                "证件编号",
                "工作单位",
                "行政职务",
                "单位所属部门、省、自治区、直辖市",
                "单位通讯地址",
                "单位所在地",
                "邮政编码",
                "单位电话",
                "手机",
                "传真",
                "电子信箱",
                "专业或专长",
                "技术职称",
                "曾被提名、推荐为院士候选人情况-年度（示例学会）",
                "曾被提名、推荐为院士候选人情况-年度（科学院）"
            });
            columnMap.Add("主要学历", new string[]
            {
               "id",
               "起止年月",
               "校（院）及系名称",
               "专业",
               "学位"
            });
            columnMap.Add("主要经历", new string[]
            {
               "id",
               "起止年月",
               "工作单位及行政职务/技术职务/职称",
               "主要科研工作"
            });
            columnMap.Add("主要学术团体兼职", new string[]
            {
               "id",
               "起止年月",
               "学术团体名称",
               "兼职职务"
            });
            // This sheet has only two columns, and its text comes from stored Word documents
            // rather than plain fields.
            columnMap.Add("在工程科技方面的主要成就和贡献", new string[]
            {
               "id",
               "主要成就和贡献（限3000字）"
            });
            // The award, patent and paper sheets share the same four headers. In each of them,
            // column 2 is a sentence assembled from several query fields.
            columnMap.Add("科技奖项", new string[]
            {
               "id",
               "序号",
               "基本信息",
               "被提名人的作用和主要贡献（限100字）"
            });
            columnMap.Add("发明专利情况", new string[]
            {
               "id",
               "序号",
               "基本信息",
               "被提名人的作用和主要贡献（限100字）"
            });
            columnMap.Add("论文和著作", new string[]
            {
               "id",
               "序号",
               "基本信息",
               "被提名人的作用和主要贡献（限100字）"
            });
            columnMap.Add("工程设计、建设、运行、管理方面的重要成果", new string[]
            {
               "id",
               "序号",
               "成果简介",
               "被提名人的作用和主要贡献（限100字）"
            });
            // The array is sized for exactly the ten entries added to columnMap; an eleventh entry
            // would overflow it in the loop below. The data sections reach sheets by index 0–9 and
            // expect index 0 to be the cover sheet, index 1 the base-info sheet, and so on in the
            // order the entries were added.
            string[] sheetNames = new string[10];//sheet页名称分别对应前文

            HSSFWorkbook wb = new HSSFWorkbook();
            // j counts sheets as they are created and serves as the index into sheetNames.
            int j = 0;
            //工作簿单元格样式
            ICellStyle cellstyleContent = wb.CreateCellStyle();
            // One shared style, created once, is used for every header and data cell in all ten
            // sheets. It uses a 10.5-point font (10.5 * 20 twentieths), wraps text and centres
            // vertically, and has no borders.
            IFont font = wb.CreateFont();
            font.FontName = "等线";
            font.FontHeight = 10.5 * 20;
            cellstyleContent.SetFont(font);
            cellstyleContent.WrapText = true;//自动换行
            cellstyleContent.VerticalAlignment = VerticalAlignment.Center;
            foreach (KeyValuePair<string, string[]> kvp in columnMap)
            {
                // Each sheet gets only its header row here. Data rows are added later by looking
                // the sheet up by name through sheetNames.
                ISheet sheet = wb.CreateSheet(kvp.Key);
                sheetNames[j++] = kvp.Key;
                IRow rownew = sheet.CreateRow(0);
                int m = 0;
                // m is the column index of the current header. It advances when the cell is
                // created, after the width for that same index has been set.
                foreach (string column in kvp.Value)
                {
                    // Column 0 is always the serial column and gets width 10. Every other column
                    // starts at 28 characters, and the checks below can override that, with the
                    // last matching check winning. For example, "出生年月日（公历）" contains the
                    // full-width "（" and ends at 38, while "性别" ends at 5.
                    if (m == 0)
                    {
                        sheet.SetColumnWidth(0, 10 * 256);
                    }
                    else
                    {
                        sheet.SetColumnWidth(m, 28 * 256);
                        if (column == "序号")
                        {
                            sheet.SetColumnWidth(m, 6 * 256);
                        }
                        if (column == "姓名" || column == "民族")
                        {
                            sheet.SetColumnWidth(m, 10 * 256);
                        }
                        if (column == "性别")
                        {
                            sheet.SetColumnWidth(m, 5 * 256);
                        }
                        // Headers containing the full-width opening parenthesis, such as those
                        // with a word limit, are widened to 38 characters.
                        if (column.IndexOf("（") >= 0)
                        {
                            sheet.SetColumnWidth(m, 38 * 256);
                        }
                    }
                    ICell cellnew = rownew.CreateCell(m++);
                    cellnew.SetCellValue(column);
                    cellnew.CellStyle = cellstyleContent;
                }
            }

            // These locals are reused by every section below. Each section reassigns sheet1 and
            // dataTable1 before writing, and data rows always start at index 1, under the header.
            ISheet sheet1 = null;
            IRow rownew1 = null;
            ICell cellnew1 = null;
            DataTable dataTable1 = null;
            sheet1 = wb.GetSheet(sheetNames[0]);
            // The cover query takes the caller's candidateIds directly. As with every query below,
            // a new command is created from DBUTils.getCon() for it.
            dataTable1 = Sql.getKXExcelFM(DBUTils.getCon().CreateCommand(), candidateIds);
            // With no cover rows the workbook is abandoned: no detail sheet is filled and no save
            // dialog opens.
            if (dataTable1.Rows.Count == 0)
            {
                MsgUtils.showMyInfo("未查询到科协提名相关候选人", MsgUtils.INFO);
                return;
            }
            for (int i = 0; i < dataTable1.Rows.Count; i++)
            {
                rownew1 = sheet1.CreateRow(i + 1);
                DataRow dataRow = dataTable1.Rows[i];
                cellnew1 = rownew1.CreateCell(0);
                cellnew1.CellStyle = cellstyleContent;
                // Serials are zero-padded to three digits. Row i = 0 gives "001", i = 11 gives
                // "012" and i = 149 gives "150", and from 1000 on the number is written unpadded.
                // The same expression is repeated when storing into candidateIdMap, so both must
                // change together.
                cellnew1.SetCellValue(i + 1 < 10 ? "00" + (i + 1) : (i + 1 < 100 ? "0" + (i + 1) : (i + 1) + ""));
                cellnew1 = rownew1.CreateCell(1);
                cellnew1.CellStyle = cellstyleContent;
                cellnew1.SetCellValue(dataRow["姓名"].ToString());
                cellnew1 = rownew1.CreateCell(2);
                cellnew1.CellStyle = cellstyleContent;
                // Technical title: an empty ID leaves the cell blank. An ID for which
                // jingliJszcHandInput is true uses the free-text 技术职称其他 column, and any other ID
                // uses the joined 名称 column.
                if (dataRow["技术职称ID"] == null || dataRow["技术职称ID"].ToString() == "")
                {
                    cellnew1.SetCellValue("");
                }
                else if (BoolUtils.jingliJszcHandInput(dataRow["技术职称ID"].ToString()))
                {
                    cellnew1.SetCellValue(dataRow["技术职称其他"].ToString());
                }
                else
                {
                    cellnew1.SetCellValue(dataRow["名称"].ToString());
                }
                cellnew1 = rownew1.CreateCell(3);
                cellnew1.CellStyle = cellstyleContent;
                // The specialty combines 学科 and 专业专长. "A" with an empty specialty gives "A", and
                // "A" with "B" gives "A(B)". An empty 学科 leaves the cell blank even when 专业专长 has
                // a value.
                if (dataRow["学科"] == null || dataRow["学科"].ToString() == "")
                {
                    cellnew1.SetCellValue("");
                }
                else if (dataRow["专业专长"].ToString() == "")
                {
                    cellnew1.SetCellValue(dataRow["学科"].ToString());
                }
                else
                {
                    cellnew1.SetCellValue(dataRow["学科"].ToString() + "(" + dataRow["专业专长"].ToString() + ")");
                }
                cellnew1 = rownew1.CreateCell(4);
                cellnew1.CellStyle = cellstyleContent;
                cellnew1.SetCellValue(dataRow["学部"].ToString());
                cellnew1 = rownew1.CreateCell(5);
                cellnew1.CellStyle = cellstyleContent;
                // A database NULL in 推荐单位名称 becomes DBNull, whose ToString is empty, so such cells
                // come out blank.
                cellnew1.SetCellValue(dataRow["推荐单位名称"] == null ? "" : dataRow["推荐单位名称"].ToString());
                // Add throws ArgumentException if the cover query returns the same ID twice, which
                // ends the export before anything is saved.
                candidateIdMap.Add(dataRow["ID"].ToString(), i + 1 < 10 ? "00" + (i + 1) : (i + 1 < 100 ? "0" + (i + 1) : (i + 1) + ""));
                // Every later query takes newIds, not candidateIds, so the detail sheets only ever
                // hold candidates that got a row on the cover sheet.
                newIds.Add(Convert.ToInt32(dataRow["ID"].ToString()));
            }

            //基本信息
            sheet1 = wb.GetSheet(sheetNames[1]);
            // Rows are written in the order the base-info query returns them. The serial in column
            // 0 is looked up rather than recomputed, so it always matches the cover sheet.
            dataTable1 = Sql.getKXExcelBaseInfo(DBUTils.getCon().CreateCommand(), newIds);
            for (int i = 0; i < dataTable1.Rows.Count; i++)
            {
                rownew1 = sheet1.CreateRow(i + 1);
                DataRow dataRow = dataTable1.Rows[i];
                //1.序号
                cellnew1 = rownew1.CreateCell(0);
                cellnew1.CellStyle = cellstyleContent;
                cellnew1.SetCellValue(candidateIdMap[dataRow["ID"].ToString()]);
                //2.姓名
                cellnew1 = rownew1.CreateCell(1);
                cellnew1.CellStyle = cellstyleContent;
                cellnew1.SetCellValue(dataRow["姓名"].ToString());
                //3.性别
                cellnew1 = rownew1.CreateCell(2);
                cellnew1.CellStyle = cellstyleContent;
                cellnew1.SetCellValue(dataRow["性别"].ToString());
                //4.出生年月日（公历）
                cellnew1 = rownew1.CreateCell(3);
                cellnew1.CellStyle = cellstyleContent;
                // DateTime.Parse uses the current culture and throws on an empty or unparsable
                // birth date. A parsed 1965-03-07 is written as "1965年3月7日", because M and d drop
                // leading zeros.
                cellnew1.SetCellValue(DateTime.Parse(dataRow["出生日期"].ToString()).ToString("yyyy年M月d日"));
                //5.民族
                cellnew1 = rownew1.CreateCell(4);
                cellnew1.CellStyle = cellstyleContent;
                cellnew1.SetCellValue(dataRow["民族"].ToString());
                //6.出生地
                cellnew1 = rownew1.CreateCell(5);
                cellnew1.CellStyle = cellstyleContent;
                // Birthplace: outside China, the country name is written. In China, the province
                // name is followed by 出生地地区; in China with no province ID, the cell is created but
                // left empty. Each lookup reads Rows[0], so a lookup that finds nothing throws
                // IndexOutOfRangeException.
                if (!BoolUtils.isChina(dataRow["出生地国家ID"].ToString()))
                {
                    cellnew1.SetCellValue(Sql.getCountryById(DBUTils.getCon().CreateCommand(), dataRow["出生地国家ID"].ToString()).Rows[0]["名称"].ToString());
                }
                else if (dataRow["出生地省市ID"] != null && dataRow["出生地省市ID"].ToString() != "")
                {
                    cellnew1.SetCellValue(Sql.getProvinceByID(DBUTils.getCon().CreateCommand(), dataRow["出生地省市ID"].ToString()).Rows[0]["名称"].ToString() + dataRow["出生地地区"].ToString());
                }
                //7.党派
                cellnew1 = rownew1.CreateCell(6);
                cellnew1.CellStyle = cellstyleContent;
                string dangpaistr = "";
                if (dataRow["党派"] != null && dataRow["党派"].ToString() != "")
                {
                    // The whole 党派 value is passed to getDicDangpaiByIds, and the names of all
                    // returned rows are joined with commas. Two rows give "A,B" with no trailing
                    // comma; no rows give an empty string.
                    DataTable dangpaicode = Sql.getDicDangpaiByIds(DBUTils.getCon().CreateCommand(), dataRow["党派"].ToString());
                    for (int l = 0; l < dangpaicode.Rows.Count; l++)
                    {
                        dangpaistr += dangpaicode.Rows[l]["名称"].ToString();
                        if (l != dangpaicode.Rows.Count - 1)
                        {
                            dangpaistr += ",";
                        }
                    }
                }
                cellnew1.SetCellValue(dangpaistr);
                //8.籍贯
                cellnew1 = rownew1.CreateCell(7);
                cellnew1.CellStyle = cellstyleContent;
                // Native place follows the same three cases as birthplace, using the 籍贯 columns
                // instead.
                if (!BoolUtils.isChina(dataRow["籍贯国家ID"].ToString()))
                {
                    cellnew1.SetCellValue(Sql.getCountryById(DBUTils.getCon().CreateCommand(), dataRow["籍贯国家ID"].ToString()).Rows[0]["名称"].ToString());
                }
                else if (dataRow["籍贯省市ID"] != null && dataRow["籍贯省市ID"].ToString() != "")
                {
                    cellnew1.SetCellValue(Sql.getProvinceByID(DBUTils.getCon().CreateCommand(), dataRow["籍贯省市ID"].ToString()).Rows[0]["名称"].ToString() + dataRow["籍贯地区"].ToString());
                }
                //9.身份证件名称
                cellnew1 = rownew1.CreateCell(8);
                cellnew1.CellStyle = cellstyleContent;
                cellnew1.SetCellValue(dataRow["证件类型"].ToString());
                //10.证件编号
                cellnew1 = rownew1.CreateCell(9);
                cellnew1.CellStyle = cellstyleContent;
                cellnew1.SetCellValue(dataRow["证件号码"].ToString());
                //工作单位、行政职务、所属部门、通讯地址、所在地、邮政编码、单位电话、传真
                DataTable worktable = Sql.getCandidateWork(DBUTils.getCon().CreateCommand(), dataRow["ID"].ToString());
                // Only the first work row is used. When the query returns none, columns 10–16 and
                // 18 are never created for this candidate.
                if (worktable.Rows.Count != 0)
                {
                    cellnew1 = rownew1.CreateCell(10);
                    cellnew1.CellStyle = cellstyleContent;
                    cellnew1.SetCellValue(worktable.Rows[0]["全称"].ToString());
                    cellnew1 = rownew1.CreateCell(11);
                    cellnew1.CellStyle = cellstyleContent;
                    cellnew1.SetCellValue(worktable.Rows[0]["行政职务"].ToString());
                    // Cells are addressed by index, so creating 18 (fax) before 12 does no harm.
                    // What matters is that each index matches its header in columnMap.
                    cellnew1 = rownew1.CreateCell(18);
                    cellnew1.CellStyle = cellstyleContent;
                    cellnew1.SetCellValue(worktable.Rows[0]["传真"].ToString());
                    cellnew1 = rownew1.CreateCell(12);
                    cellnew1.CellStyle = cellstyleContent;
                    // Department, column 12: a hand-input ID shows 所属部门其他 as text. For IDs where
                    // workGZY is true, 所属部门其他 itself serves as the ID passed to getDICBWBYId. ID
                    // "8888" writes a fixed name. Otherwise, 部门类别ID "1" looks the ID up as a
                    // province, and any other category looks it up with getDICBWBYId. An empty
                    // department ID leaves the cell empty.
                    if (worktable.Rows[0]["所属部门ID"] != null && worktable.Rows[0]["所属部门ID"].ToString() != "")
                    {
                        if (BoolUtils.workNeedHandInput(worktable.Rows[0]["所属部门ID"].ToString()))
                        {
                            cellnew1.SetCellValue(worktable.Rows[0]["所属部门其他"].ToString());
                        }
                        else if (BoolUtils.workGZY(worktable.Rows[0]["所属部门ID"].ToString()))
                        {
                            cellnew1.SetCellValue(Sql.getDICBWBYId(DBUTils.getCon().CreateCommand(), worktable.Rows[0]["所属部门其他"].ToString()).Rows[0]["名称"].ToString());
                        }
                        else if (worktable.Rows[0]["所属部门ID"].ToString() == "8888")
                        {
                            cellnew1.SetCellValue("中国人民解放军");
                        }
                        else
                        {
                            string type = worktable.Rows[0]["部门类别ID"].ToString();
                            DataTable bwdt = null;
                            if (type == "1")
                            {
                                bwdt = Sql.getProvinceByID(DBUTils.getCon().CreateCommand(), worktable.Rows[0]["所属部门ID"].ToString());
                            }
                            else
                            {
                                bwdt = Sql.getDICBWBYId(DBUTils.getCon().CreateCommand(), worktable.Rows[0]["所属部门ID"].ToString());
                            }
                            cellnew1.SetCellValue(bwdt.Rows[0]["名称"].ToString());
                        }
                    }
                    //单位通信地址
                    if (BoolUtils.isChina(worktable.Rows[0]["国家ID"].ToString()))
                    {
                        if (worktable.Rows[0]["省市ID"] != null && worktable.Rows[0]["省市ID"].ToString() != "")
                        {
                            cellnew1 = rownew1.CreateCell(13);
                            cellnew1.CellStyle = cellstyleContent;
                            cellnew1.SetCellValue(Sql.getProvinceByID(DBUTils.getCon().CreateCommand(), worktable.Rows[0]["省市ID"].ToString()).Rows[0]["名称"].ToString() + (worktable.Rows[0]["地区"] == null ? "" : worktable.Rows[0]["地区"].ToString()) + (worktable.Rows[0]["通讯地址"] == null ? "" : worktable.Rows[0]["通讯地址"].ToString()));
                            //单位所在地
                            cellnew1 = rownew1.CreateCell(14);
                            cellnew1.CellStyle = cellstyleContent;
                            cellnew1.SetCellValue(Sql.getProvinceByID(DBUTils.getCon().CreateCommand(), worktable.Rows[0]["省市ID"].ToString()).Rows[0]["名称"].ToString() + (worktable.Rows[0]["地区"] == null ? "" : worktable.Rows[0]["地区"].ToString()));
                        }
                    }
                    else
                    {
                        cellnew1 = rownew1.CreateCell(13);
                        cellnew1.CellStyle = cellstyleContent;
                        cellnew1.SetCellValue(Sql.getCountryById(DBUTils.getCon().CreateCommand(), worktable.Rows[0]["国家ID"].ToString()).Rows[0]["名称"].ToString() + (worktable.Rows[0]["通讯地址"] == null ? "" : worktable.Rows[0]["通讯地址"].ToString()));
                        cellnew1 = rownew1.CreateCell(14);
                        cellnew1.CellStyle = cellstyleContent;
                        cellnew1.SetCellValue(Sql.getCountryById(DBUTils.getCon().CreateCommand(), worktable.Rows[0]["国家ID"].ToString()).Rows[0]["名称"].ToString());
                    }
                    // Postal code and phone are written whenever a work row exists, whatever the
                    // country.
                    cellnew1 = rownew1.CreateCell(15);
                    cellnew1.CellStyle = cellstyleContent;
                    cellnew1.SetCellValue(worktable.Rows[0]["邮编"] == null ? "" : worktable.Rows[0]["邮编"].ToString());
                    cellnew1 = rownew1.CreateCell(16);
                    cellnew1.CellStyle = cellstyleContent;
                    cellnew1.SetCellValue(worktable.Rows[0]["电话"] == null ? "" : worktable.Rows[0]["电话"].ToString());
                }
                //手机、电子邮箱
                DataTable lxfsdt = Sql.getCandidateLXFS(DBUTils.getCon().CreateCommand(), dataRow["ID"].ToString());
                // Mobile (column 17) and email (column 19) come from the first contact row. With
                // no contact row, neither cell exists.
                if (lxfsdt.Rows.Count > 0)
                {
                    cellnew1 = rownew1.CreateCell(17);
                    cellnew1.CellStyle = cellstyleContent;
                    cellnew1.SetCellValue(lxfsdt.Rows[0]["移动电话"] == null ? "" : lxfsdt.Rows[0]["移动电话"].ToString());
                    cellnew1 = rownew1.CreateCell(19);
                    cellnew1.CellStyle = cellstyleContent;
                    cellnew1.SetCellValue(lxfsdt.Rows[0]["电子邮箱"] == null ? "" : lxfsdt.Rows[0]["电子邮箱"].ToString());
                }
                //专业专长
                cellnew1 = rownew1.CreateCell(20);
                cellnew1.CellStyle = cellstyleContent;
                // Same 学科(专业专长) rule as on the cover sheet: 学科 must be non-empty for anything to
                // be written.
                if (dataRow["学科"] != null && dataRow["学科"].ToString() != "")
                {
                    if (dataRow["专业专长"] == null || dataRow["专业专长"].ToString() == "")
                    {
                        cellnew1.SetCellValue(dataRow["学科"].ToString());
                    }
                    else
                    {
                        cellnew1.SetCellValue(dataRow["学科"].ToString() + "(" + dataRow["专业专长"].ToString() + ")");
                    }
                }
                //技术职称
                cellnew1 = rownew1.CreateCell(21);
                cellnew1.CellStyle = cellstyleContent;
                // Uses the same hand-input test as the cover sheet, but the fallback column here
                // is 职称 rather than 名称.
                if (dataRow["技术职称ID"] != null && dataRow["技术职称ID"].ToString() != "")
                {
                    if (BoolUtils.jingliJszcHandInput(dataRow["技术职称ID"].ToString()))
                    {
                        cellnew1.SetCellValue(dataRow["技术职称其他"].ToString());
                    }
                    else
                    {
                        cellnew1.SetCellValue(dataRow["职称"].ToString());
                    }
                }
                cellnew1 = rownew1.CreateCell(22);
                cellnew1.CellStyle = cellstyleContent;
                // Both nomination-history columns are copied exactly as the base-info query
                // returns them.
                cellnew1.SetCellValue(dataRow["工程院提名历史"].ToString());
                cellnew1 = rownew1.CreateCell(23);
                cellnew1.CellStyle = cellstyleContent;
                cellnew1.SetCellValue(dataRow["科学院提名历史"].ToString());
            }

            //教育
            sheet1 = wb.GetSheet(sheetNames[2]);
            // From here on, each section writes one row per query row. A candidate with several
            // records gets several rows carrying the same serial.
            dataTable1 = Sql.getKXExcelEdu(DBUTils.getCon().CreateCommand(), newIds);
            for (int i = 0; i < dataTable1.Rows.Count; i++)
            {
                rownew1 = sheet1.CreateRow(i + 1);
                DataRow dataRow = dataTable1.Rows[i];
                cellnew1 = rownew1.CreateCell(0);
                cellnew1.CellStyle = cellstyleContent;
                cellnew1.SetCellValue(candidateIdMap[dataRow["候选人ID"].ToString()]);
                cellnew1 = rownew1.CreateCell(1);
                cellnew1.CellStyle = cellstyleContent;
                // A value like "2001.09" becomes "2001年09月": the dot turns into 年 and 月 is
                // appended. An end value of "至今" is kept as is, so the cell reads, for example,
                // "2001年09月-2005年07月". A value without a dot just gets 月 appended. The same
                // conversion is repeated for experience and society posts.
                string ksny = dataRow["开始年月"].ToString().Replace('.', '年') + "月";
                string jsny = dataRow["结束年月"].ToString() == "至今" ? "至今" : dataRow["结束年月"].ToString().Replace('.', '年') + "月";
                cellnew1.SetCellValue(ksny + "-" + jsny);
                cellnew1 = rownew1.CreateCell(2);
                cellnew1.CellStyle = cellstyleContent;
                cellnew1.SetCellValue(dataRow["学校"].ToString());
                cellnew1 = rownew1.CreateCell(3);
                cellnew1.CellStyle = cellstyleContent;
                cellnew1.SetCellValue(dataRow["专业"].ToString());
                //学位
                cellnew1 = rownew1.CreateCell(4);
                cellnew1.CellStyle = cellstyleContent;
                // xueweiHandInput chooses between the free-text 学位其他 and the joined 名称 column.
                cellnew1.SetCellValue(BoolUtils.xueweiHandInput(dataRow["学位ID"].ToString()) ? dataRow["学位其他"].ToString() : dataRow["名称"].ToString());

            }
            sheet1 = wb.GetSheet(sheetNames[3]);
            //经历
            dataTable1 = Sql.getKXExcelJingli(DBUTils.getCon().CreateCommand(), newIds);
            for (int i = 0; i < dataTable1.Rows.Count; i++)
            {
                rownew1 = sheet1.CreateRow(i + 1);
                DataRow dataRow = dataTable1.Rows[i];
                cellnew1 = rownew1.CreateCell(0);
                cellnew1.CellStyle = cellstyleContent;
                cellnew1.SetCellValue(candidateIdMap[dataRow["候选人ID"].ToString()]);
                cellnew1 = rownew1.CreateCell(1);
                cellnew1.CellStyle = cellstyleContent;
                string ksny = dataRow["开始年月"].ToString().Replace('.', '年') + "月";
                string jsny = dataRow["结束年月"].ToString() == "至今" ? "至今" : dataRow["结束年月"].ToString().Replace('.', '年') + "月";
                cellnew1.SetCellValue(ksny + "-" + jsny);
                cellnew1 = rownew1.CreateCell(2);
                cellnew1.CellStyle = cellstyleContent;
                // Unit, administrative post and technical post are joined with "/" and always
                // followed by a trailing "/". The title, hand-input or named, is appended only
                // when 职称ID is set, giving "U/P/T/" without a title and "U/P/T/N" with one.
                string cellcontent = dataRow["单位"].ToString() + "/" + dataRow["行政职务"].ToString() + "/" + dataRow["技术职务"].ToString() + "/";
                if (dataRow["职称ID"] != null && dataRow["职称ID"].ToString() != "")
                {
                    cellcontent += BoolUtils.jingliJszcHandInput(dataRow["职称ID"].ToString()) ? dataRow["职称其他"].ToString() : dataRow["名称"].ToString();
                }
                cellnew1.SetCellValue(cellcontent);
                cellnew1 = rownew1.CreateCell(3);
                cellnew1.CellStyle = cellstyleContent;
                cellnew1.SetCellValue(dataRow["主要科研工作"].ToString());
            }
            //学会信息
            sheet1 = wb.GetSheet(sheetNames[4]);
            // Society posts: each record's period, society name and post fill one row.
            dataTable1 = Sql.getKXExcelJianzhi(DBUTils.getCon().CreateCommand(), newIds);
            for (int i = 0; i < dataTable1.Rows.Count; i++)
            {
                rownew1 = sheet1.CreateRow(i + 1);
                DataRow dataRow = dataTable1.Rows[i];
                cellnew1 = rownew1.CreateCell(0);
                cellnew1.CellStyle = cellstyleContent;
                cellnew1.SetCellValue(candidateIdMap[dataRow["候选人ID"].ToString()]);
                cellnew1 = rownew1.CreateCell(1);
                cellnew1.CellStyle = cellstyleContent;
                string ksny = dataRow["开始年月"].ToString().Replace('.', '年') + "月";
                string jsny = dataRow["结束年月"].ToString() == "至今" ? "至今" : dataRow["结束年月"].ToString().Replace('.', '年') + "月";
                cellnew1.SetCellValue(ksny + "-" + jsny);
                cellnew1 = rownew1.CreateCell(2);
                cellnew1.CellStyle = cellstyleContent;
                cellnew1.SetCellValue(dataRow["单位名称"].ToString());
                cellnew1 = rownew1.CreateCell(3);
                cellnew1.CellStyle = cellstyleContent;
                cellnew1.SetCellValue(dataRow["职务"].ToString());
            }
            //成就
            sheet1 = wb.GetSheet(sheetNames[5]);
            // Achievements arrive as stored Word document bytes, one query row per record.
            dataTable1 = Sql.getKXExcelAchievement(DBUTils.getCon().CreateCommand(), newIds);
            // rownewSize advances only when a row is written, so records without a document leave
            // no gap. For example, three records with the middle one empty fill rows 1 and 2.
            int rownewSize = 1;
            for (int i = 0; i < dataTable1.Rows.Count; i++)
            {
                DataRow dataRow = dataTable1.Rows[i];
                if (dataRow["主要成就文档"] != null && dataRow["主要成就文档"].ToString() != "")
                {
                    rownew1 = sheet1.CreateRow(rownewSize++);
                    cellnew1 = rownew1.CreateCell(0);
                    cellnew1.CellStyle = cellstyleContent;
                    cellnew1.SetCellValue(candidateIdMap[dataRow["候选人ID"].ToString()]);
                    
                    cellnew1 = rownew1.CreateCell(1);
                    cellnew1.CellStyle = cellstyleContent;

                    // The bytes go to WordUtilsNew.createDocFileByBytes, and Aspose.Words opens
                    // the path from its FullName. Only the paragraphs in the first section's body
                    // are read, and their GetText results are concatenated into the single cell.
                    Document document = new Document(WordUtilsNew.createDocFileByBytes(dataRow["主要成就文档"] as byte[]).FullName);
                    string text = "";
                    // A first section with no paragraphs leaves text empty, and an empty cell is
                    // written.
                    if (document.FirstSection.Body.Paragraphs.Count > 0)
                    {
                        ParagraphCollection pc = document.FirstSection.Body.Paragraphs;
                        for (var k = 0; k < pc.Count; k++)
                        {
                            text += pc[k].GetText();
                        }
                    }
                    cellnew1.SetCellValue(text);
                }


            }
            //奖项
            sheet1 = wb.GetSheet(sheetNames[6]);
            // Awards: column 1 copies 序号 from the query, and column 2 is one sentence assembled
            // from the award fields.
            dataTable1 = Sql.getKXExcelAward(DBUTils.getCon().CreateCommand(), newIds);
            for (int i = 0; i < dataTable1.Rows.Count; i++)
            {
                rownew1 = sheet1.CreateRow(i + 1);
                DataRow dataRow = dataTable1.Rows[i];
                cellnew1 = rownew1.CreateCell(0);
                cellnew1.CellStyle = cellstyleContent;
                cellnew1.SetCellValue(candidateIdMap[dataRow["候选人ID"].ToString()]);

                cellnew1 = rownew1.CreateCell(1);
                cellnew1.CellStyle = cellstyleContent;
                cellnew1.SetCellValue(dataRow["序号"].ToString());
                cellnew1 = rownew1.CreateCell(2);
                cellnew1.CellStyle = cellstyleContent;
                string xmsl = dataTable1.Rows[i]["有关情况"] == null ? "" : dataTable1.Rows[i]["有关情况"].ToString();
                string jxmc = dataTable1.Rows[i]["奖项名称"] == null ? "" : dataTable1.Rows[i]["奖项名称"].ToString();
                string hjlb = dataTable1.Rows[i]["获奖类别"] == null ? "" : dataTable1.Rows[i]["获奖类别"].ToString();
                string hjdj = dataTable1.Rows[i]["获奖等级"] == null ? "" : dataTable1.Rows[i]["获奖等级"].ToString();
                string pm = dataTable1.Rows[i]["排名"] == null ? "" : dataTable1.Rows[i]["排名"].ToString();
                string hjnf = dataTable1.Rows[i]["获奖年份"] == null ? "" : dataTable1.Rows[i]["获奖年份"].ToString();
                string zsph = dataTable1.Rows[i]["证书号码"] == null ? "" : dataTable1.Rows[i]["证书号码"].ToString();
                string zyhzz = dataTable1.Rows[i]["主要合作者"] == null ? "" : dataTable1.Rows[i]["主要合作者"].ToString();
                // Sentence order: 有关情况 and 奖项名称 always come first, then category, grade and rank
                // if non-empty, then the year with 年 always. Certificate and collaborators follow
                // when present. For example, "X", "Y", grade "一等奖", rank "2" and year "2010" give
                // "X,Y,一等奖,排名：2,2010年。".
                string content = xmsl + "," + jxmc;
                if (hjlb != "")
                {
                    content += "," + hjlb;
                }
                if (hjdj != "")
                {
                    content += "," + hjdj;
                }
                if (pm != "")
                {
                    content += ",排名：" + pm;
                }
                content += "," + hjnf + "年";
                if (zsph != "")
                {
                    content += ",证书号码：" + zsph;
                }
                if (zyhzz != "")
                {
                    content += ",主要合作者：" + zyhzz;
                }
                // The closing 。 is added only when the sentence does not already end with one. A
                // certificate or collaborator value that itself ends with 。 therefore does not get
                // a second one.
                if (!content.EndsWith("。"))
                {
                    content += "。";
                }

                cellnew1.SetCellValue(content);
                cellnew1 = rownew1.CreateCell(3);
                cellnew1.CellStyle = cellstyleContent;
                cellnew1.SetCellValue(dataRow["主要贡献"].ToString());

            }
            //发明专利
            sheet1 = wb.GetSheet(sheetNames[7]);
            // Patents: name, year and patent number always appear, while inventors, rank and
            // collaborators appear only when non-empty. For example, "Z", year "2015", number "N"
            // and rank "1" give "Z,2015年,专利号：N,排名：1。".
            dataTable1 = Sql.getKXExcelInvent(DBUTils.getCon().CreateCommand(), newIds);
            for (int i = 0; i < dataTable1.Rows.Count; i++)
            {
                rownew1 = sheet1.CreateRow(i + 1);
                DataRow dataRow = dataTable1.Rows[i];
                cellnew1 = rownew1.CreateCell(0);
                cellnew1.CellStyle = cellstyleContent;
                cellnew1.SetCellValue(candidateIdMap[dataRow["候选人ID"].ToString()]);
                cellnew1 = rownew1.CreateCell(1);
                cellnew1.CellStyle = cellstyleContent;
                cellnew1.SetCellValue(dataRow["序号"].ToString());
                cellnew1 = rownew1.CreateCell(2);
                cellnew1.CellStyle = cellstyleContent;
                string zlmc = dataTable1.Rows[i]["名称"] == null ? "" : dataTable1.Rows[i]["名称"].ToString();
                string zllx = dataTable1.Rows[i]["专利类型"] == null ? "" : dataTable1.Rows[i]["专利类型"].ToString();
                string pm = dataTable1.Rows[i]["排名"] == null ? "" : dataTable1.Rows[i]["排名"].ToString();
                string zlnf = dataTable1.Rows[i]["年份"] == null ? "" : dataTable1.Rows[i]["年份"].ToString();
                string zlh = dataTable1.Rows[i]["专利号"] == null ? "" : dataTable1.Rows[i]["专利号"].ToString();
                string fmr = dataTable1.Rows[i]["发明人"] == null ? "" : dataTable1.Rows[i]["发明人"].ToString();
                string zyhzz = dataTable1.Rows[i]["主要合作者"] == null ? "" : dataTable1.Rows[i]["主要合作者"].ToString();
                string content = zlmc + "," + zlnf + "年,专利号：" + zlh;
                if (fmr != "")
                {
                    content += ",发明（设计）人：" + fmr;
                }
                if (pm != "")
                {
                    content += ",排名：" + pm;
                }
                if (zyhzz != "")
                {
                    content += ",主要合作者：" + zyhzz;
                }
                if (!content.EndsWith("。"))
                {
                    content += "。";
                }

                cellnew1.SetCellValue(content);
                cellnew1 = rownew1.CreateCell(3);
                cellnew1.CellStyle = cellstyleContent;
                cellnew1.SetCellValue(dataRow["主要贡献"].ToString());
            }
            //著作
            sheet1 = wb.GetSheet(sheetNames[8]);
            // Papers and books: title and year always appear, then rank, collaborators and journal
            // or publisher when present. For example, "T", year "2012" and journal "J" give
            // "T,2012年,发表刊物（出版社）：J。".
            dataTable1 = Sql.getKXExcelEssay(DBUTils.getCon().CreateCommand(), newIds);
            for (int i = 0; i < dataTable1.Rows.Count; i++)
            {
                rownew1 = sheet1.CreateRow(i + 1);
                DataRow dataRow = dataTable1.Rows[i];
                cellnew1 = rownew1.CreateCell(0);
                cellnew1.CellStyle = cellstyleContent;
                cellnew1.SetCellValue(candidateIdMap[dataRow["候选人ID"].ToString()]);
                cellnew1 = rownew1.CreateCell(1);
                cellnew1.CellStyle = cellstyleContent;
                cellnew1.SetCellValue(dataRow["序号"].ToString());
                cellnew1 = rownew1.CreateCell(2);
                cellnew1.CellStyle = cellstyleContent;
                string zzmc = dataTable1.Rows[i]["著作名称"] == null ? "" : dataTable1.Rows[i]["著作名称"].ToString();
                string fbkw = dataTable1.Rows[i]["发表刊物"] == null ? "" : dataTable1.Rows[i]["发表刊物"].ToString();
                string pm = dataTable1.Rows[i]["排名"] == null ? "" : dataTable1.Rows[i]["排名"].ToString();
                string fbnf = dataTable1.Rows[i]["发表年份"] == null ? "" : dataTable1.Rows[i]["发表年份"].ToString();
                string zyhzz = dataTable1.Rows[i]["主要合作者"] == null ? "" : dataTable1.Rows[i]["主要合作者"].ToString();
                string content = zzmc + "," + fbnf + "年";
                if (pm != "")
                {
                    content += ",排名：" + pm;
                }
                if (zyhzz != "")
                {
                    content += ",主要合作者：" + zyhzz;
                }
                if (fbkw != "")
                {
                    content += ",发表刊物（出版社）：" + fbkw;
                }
                if (!content.EndsWith("。"))
                {
                    content += "。";
                }

                cellnew1.SetCellValue(content);
                cellnew1 = rownew1.CreateCell(3);
                cellnew1.CellStyle = cellstyleContent;
                cellnew1.SetCellValue(dataRow["主要贡献"].ToString());
            }
            //成果
            sheet1 = wb.GetSheet(sheetNames[9]);
            // Results: name and summary are joined by a comma, or the summary is used alone when
            // the name is empty. The contribution column here reads 个人主要贡献 instead of 主要贡献.
            dataTable1 = Sql.getKXExcelChengguo(DBUTils.getCon().CreateCommand(), newIds);
            for (int i = 0; i < dataTable1.Rows.Count; i++)
            {
                rownew1 = sheet1.CreateRow(i + 1);
                DataRow dataRow = dataTable1.Rows[i];
                cellnew1 = rownew1.CreateCell(0);
                cellnew1.CellStyle = cellstyleContent;
                cellnew1.SetCellValue(candidateIdMap[dataRow["候选人ID"].ToString()]);
                cellnew1 = rownew1.CreateCell(1);
                cellnew1.CellStyle = cellstyleContent;
                cellnew1.SetCellValue(dataRow["序号"].ToString());
                cellnew1 = rownew1.CreateCell(2);
                cellnew1.CellStyle = cellstyleContent;
                string cgmc = dataTable1.Rows[i]["成果名称"] == null ? "" : dataTable1.Rows[i]["成果名称"].ToString();
                string cgjj = dataTable1.Rows[i]["成果简介"] == null ? "" : dataTable1.Rows[i]["成果简介"].ToString();
                cellnew1.SetCellValue((cgmc == "" ? cgjj : (cgmc + "," + cgjj)));
                cellnew1 = rownew1.CreateCell(3);
                cellnew1.CellStyle = cellstyleContent;
                cellnew1.SetCellValue(dataRow["个人主要贡献"].ToString());
            }
            // Saving works as in exportCandidateList: nothing is written unless the dialog is
            // confirmed, an existing file is overwritten, and any exception is shown as the
            // close-the-file message.
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.Filter = "Excel表格(*.xls)|*.xls";
            fileDialog.FileName = "示例学会院士候选人详细信息";
            if (fileDialog.ShowDialog() == true)
            {
                try
                {
                    using (System.IO.FileStream fileSW = new System.IO.FileStream(fileDialog.FileName, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite))
                    {
                        wb.Write(fileSW);
                        wb.Close();
                        fileSW.Close();
                    }
                }
                catch (Exception e1)
                {
                    MsgUtils.showMyInfo("请先关闭当前已经打开的文件：" + fileDialog.FileName, MsgUtils.ERROR);
                }
            }
        }
        #endregion
    }
}
