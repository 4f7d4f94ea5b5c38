/*
 * Lists candidates from the database and lets the user mark them for export or print them one at a
 * time. A zero-interval timer defers loading until after construction, and getCandidateList then
 * fills bindingData and binds it to list. Row clicks, All_Click and No_Click flip each
 * CandidateList.isSelected flag and rebind, and the export handlers read those flags. DOC_CLICK
 * hands the marked candidates to a BackgroundWorker that writes Word or PDF books. MDB_CLICK
 * copies the application's .mdb file, cuts it down to the marked candidates and saves it where the
 * user chooses, while Print_Click prints only the highlighted row.
 */
using SYNOLOR.entity;
using SYNOLOR.util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace SYNOLOR.views
{
    /// <summary>
    /// PrintBookControl.xaml 的交互逻辑
    /// </summary>
    public partial class PrintBookControl : UserControl
    {
        /// <summary>
        /// Backing list for list. Handlers change its items in place and then rebind, and the
        /// export handlers scan this list for isSelected.
        /// </summary>
        private List<CandidateList> bindingData = new List<CandidateList>();
        System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer();

        public PrintBookControl()
        {
            InitializeComponent();
            // A zero interval makes the first tick run on the next dispatcher pass, after the
            // constructor has returned; Timer_Tick stops the timer, so loading happens once.
            timer.Interval = new TimeSpan(0, 0, 0);
            timer.Tick += new EventHandler(Timer_Tick);
            timer.Start();
            timer1.Interval = new TimeSpan(0, 0, 0);
            timer1.Tick += new EventHandler(Timer1_Tick);
            timer2.Interval = new TimeSpan(0, 0, 0);
            timer2.Tick += new EventHandler(Timer2_Tick);
            list.PreviewMouseWheel += new MouseWheelEventHandler(List_PreviewMouseWheel);

        }
        /// <summary>
        /// When they tick, timer1 and timer2 each stop themselves first, then hide or show the
        /// loading indicator once.
        /// </summary>
        System.Windows.Threading.DispatcherTimer timer1 = new System.Windows.Threading.DispatcherTimer();
        System.Windows.Threading.DispatcherTimer timer2 = new System.Windows.Threading.DispatcherTimer();
        /// <summary>
        /// Export format read by Worker_DoWork; set from the clicked button's Tag before the worker
        /// starts, so only "doc" and "pdf" produce output and any other tag does nothing.
        /// </summary>
        private string exportFormat = "";
        private void Timer2_Tick(object sender, EventArgs e)
        {
            timer2.Stop();
            this.loading.Visibility = Visibility.Visible;
        }
        private void Timer1_Tick(object sender, EventArgs e)
        {
            timer1.Stop();
            this.loading.Visibility = Visibility.Hidden;
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            timer.Stop();
            getCandidateList();
        }

        private void List_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The preview event is marked handled and a fresh MouseWheelEvent is raised on list
            // itself. It bubbles upward from list, so elements inside list do not receive it, and
            // list and its ancestors do.
            var e2 = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            e2.RoutedEvent = UIElement.MouseWheelEvent;
            e2.Source = sender;
            e.Handled = true;
            list.RaiseEvent(e2);
        }

        private void getCandidateList()
        {
            // A fresh list on each call means a reload never duplicates rows. Convert.ToInt32
            // throws FormatException for a non-numeric ID, and nothing in this method catches it.
            bindingData = new List<CandidateList>();
            DataTable dt = Sql.getCandidateList(DBUTils.getCon().CreateCommand());
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow row = dt.Rows[i];
                CandidateList c = new CandidateList();
                c.ID = Convert.ToInt32(row["ID"].ToString());
                c.UUID = row["候选人UUID"].ToString();
                c.name = row["姓名"].ToString();
                c.gender = row["性别"].ToString();
                c.type = row["证件类型"].ToString();
                c.number = row["证件号码"].ToString();
                c.xuebu = row["名称"].ToString();
                c.qudao = row["提名渠道ID"].ToString();
                c.qudaoName = row["渠道"].ToString();
                bindingData.Add(c);
            }
            // The list is the same reference with no change notification, so it is set to null
            // first to force list to rebuild its rows.
            this.list.ItemsSource = null;
            this.list.ItemsSource = bindingData;
        }

        /// <summary>
        /// Each mouse-up on a row toggles that candidate's selection, so clicking the same row
        /// twice deselects it. The row stays highlighted after the rebind, for the print button.
        /// </summary>
        private void List_MouseUp(object sender, MouseButtonEventArgs e)
        {
            CandidateList c = this.list.SelectedItem as CandidateList;
            if (c != null)
            {
                c.isSelected = !c.isSelected;
                this.list.ItemsSource = null;
                this.list.ItemsSource = bindingData;
                this.list.SelectedItem = c;
            }
        }

        private void Print_Click(object sender, RoutedEventArgs e)
        {
            // Printing uses the highlighted row, not the isSelected flags, so nothing happens
            // until a row has been clicked.
            if (this.list.SelectedItem == null)
            {
                return;
            }
            CandidateList clist = this.list.SelectedItem as CandidateList;
            try
            {
                // The ID goes in as a string together with the candidate's nomination channel ID;
                // any exception is reported as a print failure.
                WordUtilsNew.printBook(clist.ID + "", clist.qudao);
            }
            catch (Exception)
            {
                MsgUtils.showMyInfo("打印失败", MsgUtils.ERROR);
            }
        }

        private void DOC_CLICK(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            // Only flagged candidates are exported, and with none flagged the user gets a prompt
            // and no worker starts.
            List<CandidateList> clist = bindingData.FindAll(t => { return t.isSelected; });
            if (clist.Count == 0)
            {
                MsgUtils.showMyInfo("请选择要导出的候选人", MsgUtils.INFO);
                return;
            }
            // One dictionary per candidate, keyed id, qudao, xuebu, number and name, is built
            // here; the list is the worker's argument.
            List<Dictionary<string, string>> ids = new List<Dictionary<string, string>>();
            foreach (var item in clist)
            {
                Dictionary<string, string> arg = new Dictionary<string, string>();
                arg.Add("id", item.ID + "");
                arg.Add("qudao", item.qudao);
                arg.Add("xuebu", item.xuebu);
                arg.Add("number", item.number);
                arg.Add("name", item.name);
                ids.Add(arg);
            }
            // The indicator shown here is hidden in Worker_RunWorkerCompleted, which
            // BackgroundWorker raises on the thread that created it, here the UI thread.
            this.loading.Visibility = Visibility.Visible;
            System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.DoWork += new System.ComponentModel.DoWorkEventHandler(Worker_DoWork);
            // exportFormat must be set before RunWorkerAsync, because Worker_DoWork reads it on the worker
            // thread.
            exportFormat = btn.Tag.ToString();
            worker.RunWorkerAsync(ids);
            worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(Worker_RunWorkerCompleted);
        }
        private void Worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            this.loading.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Runs on a worker thread. "doc" passes (true, false) and "pdf" passes (false, true) to
        /// exportMultiCandidateBook. Exceptions are caught here, so the worker still completes
        /// normally.
        /// </summary>
        private void Worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                List<Dictionary<string, string>> ids = e.Argument as List<Dictionary<string, string>>;
                if (exportFormat == "doc")
                {
                    WordUtilsNew.exportMultiCandidateBook(ids, true, false);
                }
                else if (exportFormat == "pdf")
                {
                    WordUtilsNew.exportMultiCandidateBook(ids, false, true);
                }
            }
            catch (Exception)
            {
                MsgUtils.showMyInfo("打印错误", MsgUtils.ERROR);
            }
        }

        private void All_Click(object sender, RoutedEventArgs e)
        {
            // Every candidate is flagged, then the list is rebound so the row display reflects the
            // changed flags; No_Click does the reverse.
            foreach (var item in bindingData)
            {
                item.isSelected = true;
            }
            this.list.ItemsSource = null;
            this.list.ItemsSource = bindingData;
        }

        private void No_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in bindingData)
            {
                item.isSelected = false;
            }
            this.list.ItemsSource = null;
            this.list.ItemsSource = bindingData;
        }

        private void MDB_CLICK(object sender, RoutedEventArgs e)
        {
            // Works in two phases: validation of the flagged candidates, then building a reduced
            // copy of the database and offering it to the user.
            var selected = bindingData.FindAll(t => { return t.isSelected; });
            if (selected.Count == 0)
            {
                MsgUtils.showMyInfo("请选择要存盘的候选人", MsgUtils.INFO);
                return;
            }
            // Distinct ID strings feed the validation check, and their count decides whether a
            // default file name is offered.
            var ids = selected.Select(t => { return t.ID.ToString(); }).Distinct().ToList();
            //生成存盘文件前先校验
            if (Convert.ToInt32(DataCheckControl.check(ids)["count"]) != 0)
            {
                MsgUtils.showMyInfo("存盘失败！（信息校验未通过，可在“数据交互=》数据校验”进行信息校验）", MsgUtils.INFO);
                return;
            }
            // Each UUID is wrapped in single quotes as a string literal before being passed to
            // Sql.deleteData.
            var uuids = selected.Select(t => { return "'" + t.UUID + "'"; }).Distinct().ToList();
            System.Data.OleDb.OleDbConnection conncopy = null;
            try
            {
                // The temporary name joins tmpDic(), the database name, "-", nowTimeStr() and
                // ".mdb".
                System.IO.FileInfo myFile = new System.IO.FileInfo(StringUtils.tmpDic() + Properties.Resources.databasename + "-" + StringUtils.nowTimeStr() + ".mdb");
                if (!myFile.Exists)
                {
                    // CreateDirectory does nothing if the folder already exists, so calling it
                    // whenever the file is absent is harmless.
                    System.IO.Directory.CreateDirectory(myFile.Directory.FullName);
                }
                // The database in the application directory is copied over any file with the same
                // temporary name.
                System.IO.File.Copy(AppDomain.CurrentDomain.BaseDirectory + "/" + Properties.Resources.databasename + ".mdb", myFile.FullName, true);

                conncopy = DBUTils.customCon(myFile.FullName);
                var constraints = Sql.getConstraint(conncopy.CreateCommand());
                // Constraints are removed before tables are dropped or rows deleted, since a
                // constraint can block either. Each constraint row supplies its columns 4 and 7.
                for (int i = 0; i < constraints.Rows.Count; i++)
                {
                    Sql.deleteConstraint(conncopy.CreateCommand(), constraints.Rows[i][4].ToString(), constraints.Rows[i][7].ToString());
                }
                for (int i = 0; i < StringUtils.needDropTables.Length; i++)
                {
                    Sql.dropTable(conncopy.CreateCommand(), StringUtils.needDropTables[i]);
                }
                // Every table in StringUtils.tables except the last three is passed to deleteData
                // with the quoted UUIDs.
                for (int i = 0; i < StringUtils.tables.Length - 3; i++)
                {
                    Sql.deleteData(conncopy.CreateCommand(), StringUtils.tables[i], uuids);
                }
                // The connection must be closed before the file is copied or deleted, or Access
                // may still hold a lock on it; on an exception the catch closes it.
                conncopy.Close();
                Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
                sfd.Filter = "access文件(*.mdb)|*.mdb";
                // With exactly one distinct ID every flagged row is that candidate, so the default
                // name becomes channel-name-xuebu-name; otherwise the dialog opens with no name.
                if(ids.Count == 1)
                {
                    sfd.FileName = selected[0].qudaoName + "-" + selected[0].xuebu + "-" + selected[0].name;
                }
                sfd.Title = "数据导出";
                if (sfd.ShowDialog() == true)
                {
                    myFile.CopyTo(sfd.FileName, true);
                    MsgUtils.showMyInfo("数据存盘成功(" + sfd.FileName + ")", MsgUtils.SUCCESS);
                }
                // The temporary copy is deleted whether or not the user saved. If an exception
                // occurs earlier, the catch skips this and the copy stays.
                myFile.Delete();
            }
            catch (Exception)
            {
                // conncopy is still null if the failure came before the connection was opened.
                if (conncopy != null)
                {
                    conncopy.Close();
                }
                MsgUtils.showMyInfo("数据存盘失败", MsgUtils.ERROR);
            }

        }
    }
}
