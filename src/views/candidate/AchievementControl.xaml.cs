/*
 * Lets a candidate edit their stored main-achievement Word document through Word automation and
 * writes the result back to the database. Edit_Click writes the stored bytes, or a blank template,
 * to a temporary file and opens it in a shared Word instance. When that document closes,
 * wordApp_DocumentBeforeClose reformats it, counts characters and pages, and either keeps it open
 * if it is over the limit or stores the file. The close handler passes its result to the UI
 * through the fields resultCode, fontCountV and pageCountV and two zero-interval timers.
 * Clear_Click empties the stored document.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using Microsoft.Office.Interop.Word;
using System.Windows.Threading;

namespace SYNOLOR.views.candidate
{
    /// <summary>
    /// AchievementControl.xaml 的交互逻辑
    /// </summary>
    public partial class AchievementControl : UserControl
    {
        string id;
        string uuid;
        string file = "";
        string randomName = "";
        string baseDir = util.StringUtils.tmpDic();
        DispatcherTimer timer;
        /// <summary>
        /// Character and page counts taken when the document closes; both timer ticks show them in
        /// the count panel.
        /// </summary>
        int fontCountV, pageCountV;
        FileStream fs;
        DispatcherTimer insertTimer;
        /// <summary>
        /// Outcome message from the close handler for InsertTimer_Tick; only the exact value "成功"
        /// counts as success.
        /// </summary>
        string resultCode;
        private Microsoft.Office.Interop.Word.Application app;
        /// <summary>
        /// Document opened by the latest Edit_Click; the close handler compares names with it to
        /// ignore other documents in the same Word instance.
        /// </summary>
        private Microsoft.Office.Interop.Word.Document doc;

        public AchievementControl(string ID, string UUID)
        {
            InitializeComponent();
            this.id = ID;
            this.uuid = UUID;


            // DispatcherTimer ticks run on the dispatcher the timer was created on, here the UI
            // thread, so the Word event handler defers its UI updates through these timers.
            timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 0);
            timer.Tick += Timer_Tick;

            insertTimer = new DispatcherTimer();
            insertTimer.Interval = new TimeSpan(0, 0, 0);
            insertTimer.Tick += InsertTimer_Tick;

            
        }

        private void InsertTimer_Tick(object sender, EventArgs e)
        {
            insertTimer.Stop();
            util.MsgUtils.closeWindow();
            // Over-limit and failed stores both land here; edit and clear then stay disabled as
            // Edit_Click left them.
            if (resultCode != "成功") 
            {
                util.MsgUtils.showMyInfo(resultCode, util.MsgUtils.ERROR);

                count.Visibility = Visibility.Visible;

                return;
            }
            util.MsgUtils.showMyInfo(resultCode, util.MsgUtils.SUCCESS);

            count.Visibility = Visibility.Visible;
            fontCount.Text = fontCountV.ToString();
            pageCount.Text = pageCountV.ToString();
            edit.IsEnabled = true;
            clear.IsEnabled = true;
        
        }

        void Timer_Tick(object sender, EventArgs e)
        {
            timer.Stop();

            count.Visibility = Visibility.Visible;
            fontCount.Text = fontCountV.ToString();
            pageCount.Text = pageCountV.ToString();
        }
        private void wordApp_DocumentBeforeClose(Document Doc, ref bool Cancel)
        {
            // Only the document this control opened is processed; closing any other Word document
            // passes through unchanged.
            if (doc.Name != Doc.Name)
            {
                return;
            }

            string file = Doc.FullName;
            // The fixed font and exact 24-point line spacing are applied before saving and
            // counting, so the page count reflects this layout rather than the user's.
            Doc.Content.Font.Size = 14;
            Doc.Content.Font.NameFarEast = "宋体";
            Doc.Content.Font.NameAscii = "Times New Roman";
            Doc.Content.Font.NameOther = "Times New Roman";

            foreach (Paragraph paragraph in Doc.Paragraphs) 
            {
                paragraph.Format.LineSpacingRule = WdLineSpacing.wdLineSpaceExactly;
                paragraph.Format.LineSpacing = 24;
                paragraph.Format.SpaceBeforeAuto = 0;
                paragraph.Format.SpaceBefore = 0.1f;
                paragraph.Format.SpaceAfterAuto = 0;
                paragraph.Format.SpaceAfter = 0.1f;
            }

            Doc.Save(); 

            fontCountV = Doc.ComputeStatistics(Microsoft.Office.Interop.Word.WdStatistic.wdStatisticCharacters);
            pageCountV = Doc.ComputeStatistics(Microsoft.Office.Interop.Word.WdStatistic.wdStatisticPages);
            Doc.ComputeStatistics(Microsoft.Office.Interop.Word.WdStatistic.wdStatisticParagraphs);

            // For example, 3200 characters on 3 pages is rejected. Setting Cancel keeps the
            // document open in Word, so the user can shorten it and close again, which runs this
            // handler again.
            if (fontCountV > 3000 || pageCountV > 4)
            {
                Cancel = true;
                resultCode = "文档字数不能多余3000字，页数不能大于4页(当前字数：" + fontCountV + "，页面数量" + pageCountV + ")";
                insertTimer.Start();
                return;
            }

            // Shows the counts as soon as the limits pass, before the file is stored.
            timer.Start();

            try 
            {
                Doc.Close();
                // Releases the handle that Edit_Click opened on the temporary file.
                fs.Close();
                // Word is quit only when this instance has no other open documents; clearing app
                // makes the next Edit_Click start a new instance and attach the handler again.
                if (app.Documents.Count == 0)
                {
                    app.Visible = false; ;
                    app.Quit();
                    app = null;
                }

                // Reads back the file Word just saved, with the enforced formatting, as the bytes
                // to store.
                FileStream docFile = new FileStream(file, FileMode.Open, FileAccess.Read);
                byte[] docData = new byte[docFile.Length];
                docFile.Read(docData, 0, (int)docFile.Length);
                docFile.Close();


                Sql.updateCandidateBuchongAchievement(DBUTils.getCon().CreateCommand(), this.id, docData);

                resultCode = "成功";
                insertTimer.Start();
            }
            catch (Exception ee) {
                // A failure while closing, reading or storing is reported as a generic error and
                // the temporary file is not stored.
                resultCode = "error";
                insertTimer.Start();
            }
        }

        /// <summary>
        /// Writes the stored document, or the blank template when there is none, to a temporary
        /// file and opens it in Word; wordApp_DocumentBeforeClose stores it when it is closed.
        /// </summary>
        private void Edit_Click(object sender, RoutedEventArgs e)
        {
            System.Data.DataTable dt = Sql.getCandidateBuchong(DBUTils.getCon().CreateCommand(), this.id);
            // Null when the candidate has no row or the column holds no bytes, since the as-cast
            // yields null for a non-byte value.
            byte[] data = dt.Rows.Count > 0 ? dt.Rows[0]["主要成就文档"] as byte[] : null;
            if (data == null || data.Length == 0)
            {
                data = Sql.getPrintTemplate(DBUTils.getCon().CreateCommand(), Sql.TMSZYCJ);
            }
            // Each edit gets a fresh file name in the temporary folder.
            randomName = util.StringUtils.getUUID() + ".doc";
            file = System.IO.Path.Combine(baseDir, randomName);
            File.WriteAllBytes(file, data);
            // Held open until the document is stored; Word may still read and write the file.
            fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            // One Word instance is reused while it lives, so the close handler is attached only
            // once per instance.
            if (app == null)
            {
                app = new Microsoft.Office.Interop.Word.Application();
                app.DocumentBeforeClose += wordApp_DocumentBeforeClose;
            }
            doc = app.Documents.Open(file);
            app.Visible = true;
            // Both buttons stay disabled until InsertTimer_Tick reports a successful store.
            edit.IsEnabled = false;
            clear.IsEnabled = false;
            util.MsgUtils.showMyInfo("请在Word中编辑主要成就，关闭文档后自动保存", util.MsgUtils.INFO);
        }

        private void Clear_Click(object sender, RoutedEventArgs e)
        {
            if (util.MsgUtils.showMyConfirm("确认清空当前文档") == util.MsgUtils.OK)
            {
                try 
                {
                    // Only the stored document is cleared; any copy open in Word is left alone.
                    Sql.clearCandidateBuchongAchievement(DBUTils.getCon().CreateCommand(), this.id);
                    count.Visibility = Visibility.Hidden;
                    util.MsgUtils.showMyInfo("主要成就文档清除成功", util.MsgUtils.SUCCESS);
                }
                catch (Exception ee) 
                {
                    util.MsgUtils.showMyInfo("主要成就文档清除失败", util.MsgUtils.ERROR);
                }

            }
        }
    }
}
