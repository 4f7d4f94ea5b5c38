/*
 * Lists candidates and exports the checked ones to a standalone Access file. Candidates are loaded
 * once, after construction, into bindingData, which is the list's ItemsSource and holds each row's
 * isSelected flag. The mouse and select-all/none handlers flip that flag and rebind. Export needs
 * at least one checked candidate and a zero failure count from DataCheckControl.check. It then
 * copies the .mdb from the application's base directory to a timestamped temp file, reworks that
 * copy with the selected UUIDs, and lets the user save it.
 */
using SYNOLOR.entity;
using SYNOLOR.util;
using SYNOLOR.Properties;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace SYNOLOR.views
{
    public partial class Data2DiskControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Fires only once, because the tick handler stops it before loading; the zero interval
        /// just defers getCandidateList until the dispatcher runs after the constructor.
        /// </summary>
        DispatcherTimer timer = new DispatcherTimer();
        private List<CandidateList> bindingData;

        public Data2DiskControl()
        {
            InitializeComponent();
            timer.Interval = new TimeSpan(0, 0, 0);
            timer.Tick += new EventHandler(Timer_Tick);
            timer.Start();
        }

        void Timer_Tick(object sender, EventArgs e)
        {
             
            timer.Stop();
            getCandidateList();
        }

        /// <summary>
        /// Rebuilds bindingData from scratch, so every checked flag is cleared. Each row of the
        /// candidate query becomes one CandidateList, keyed by the numeric ID column and the
        /// candidate UUID.
        /// </summary>
        private void getCandidateList()
        {
            bindingData = new List<CandidateList>();

            DataTable dt = Sql.getCandidateList(DBUTils.getCon().CreateCommand());
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                var dr = dt.Rows[i];
                CandidateList cl = new CandidateList();
                cl.ID = Convert.ToInt32(dr["ID"].ToString());
                cl.UUID = dr["候选人UUID"].ToString();
                cl.name = dr["姓名"].ToString();
                cl.gender = dr["性别"].ToString();
                cl.type = dr["证件类型"].ToString();
                cl.number = dr["证件号码"].ToString();
                cl.xuebu = dr["名称"].ToString();
                cl.qudaoName = dr["渠道"].ToString();
                bindingData.Add(cl);
            }
            list.ItemsSource = bindingData;
        }

        private void ToDisk_Click(object sender, RoutedEventArgs e)
        {
            // Covers a click that arrives before the deferred load has run; the empty list then
            // falls through to the "nothing selected" message.
            if (bindingData == null)
            {
                bindingData = new List<CandidateList>();
            }
            List<CandidateList> selected = bindingData.FindAll(t => t.isSelected);
            if (selected.Count == 0)
            {
                MsgUtils.showMyInfo("请选择要存盘的候选人", MsgUtils.INFO);
                return;
            }
            // Distinct IDs go to the validation check, and any nonzero "count" in its result
            // blocks the export.
            List<string> ids = selected.Select(t => t.ID.ToString()).Distinct().ToList();
            if (Convert.ToInt32(DataCheckControl.check(ids)["count"]) != 0)
            {
                MsgUtils.showMyInfo("存盘失败！（信息校验未通过，可在“数据交互=》数据校验”进行信息校验）", MsgUtils.INFO);
                return;
            }

            // Each UUID is wrapped in single quotes (abc becomes 'abc') and de-duplicated before
            // the list is passed to Sql.deleteData.
            List<string> UUIDs = selected.Select(t => "'" + t.UUID + "'").Distinct().ToList();
            OleDbConnection exportCon = null;
            try
            {

                // The temp name joins the temp folder, the database resource name and the current
                // time, so each export works on its own copy; File.Copy overwrites any file
                // already at that name.
                FileInfo tmpFileInfo = new FileInfo(StringUtils.tmpDic() + SYNOLOR.Properties.Resources.databasename + "-" + StringUtils.nowTimeStr() + ".mdb");
                if (!tmpFileInfo.Exists)
                {
                    Directory.CreateDirectory(tmpFileInfo.Directory.FullName);
                }
                File.Copy(AppDomain.CurrentDomain.BaseDirectory + "/" + SYNOLOR.Properties.Resources.databasename + ".mdb", tmpFileInfo.FullName, true);
                exportCon = DBUTils.customCon(tmpFileInfo.FullName);
                // Every constraint in the copy is removed first, using columns 4 and 7 of each
                // constraint row, before any table is dropped or handed to deleteData.
                DataTable cons = Sql.getConstraint(exportCon.CreateCommand());
                for (int i = 0; i < cons.Rows.Count; i++)
                {
                    Sql.deleteConstraint(exportCon.CreateCommand(), cons.Rows[i][4].ToString(), cons.Rows[i][7].ToString());
                }
                for (int i = 0; i < StringUtils.needDropTables.Length; i++)
                {
                    Sql.dropTable(exportCon.CreateCommand(), StringUtils.needDropTables[i]);
                }
                // Every entry of StringUtils.tables except the last three gets the UUID list.
                for (int i = 0; i < StringUtils.tables.Length - 3; i++)
                {
                    Sql.deleteData(exportCon.CreateCommand(), StringUtils.tables[i], UUIDs);
                }
                // Closed before the file is copied or deleted, since Access keeps the file locked
                // while it is open; on an exception the catch closes it.
                exportCon.Close();
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "access文件(*.mdb)|*.mdb";
                // With one distinct ID, the file is named qudaoName-xuebu-name. Otherwise the name
                // lists each channel once in first-seen order: channels A, B, A give "A-B-", which
                // becomes "A-B" once the trailing dash is cut. At least two candidates are
                // selected on that path, so p is never empty when it is cut.
                if (ids.Count == 1)
                {
                    sfd.FileName = selected[0].qudaoName + "-" + selected[0].xuebu + "-" + selected[0].name;
                }
                else
                {
                    String p = "";
                    List<string> existQudaoNames = new List<string>();
                    foreach (var s in selected)
                    {
                        if (!existQudaoNames.Contains(s.qudaoName))
                        {
                            existQudaoNames.Add(s.qudaoName);
                            p += s.qudaoName + "-";
                        }
                    }
                    p = p.Substring(0, p.Length - 1);
                    sfd.FileName = p;
                }
                sfd.Title = "数据导出";
                if (sfd.ShowDialog() == true)
                {
                    tmpFileInfo.CopyTo(sfd.FileName, true);
                    MsgUtils.showMyInfo("数据存盘成功(" + sfd.FileName + ")", MsgUtils.SUCCESS);
                }
                // The temp copy is deleted whether the dialog is confirmed or cancelled.
                tmpFileInfo.Delete();
            }
            catch (Exception)
            {
                if (exportCon != null)
                {
                    exportCon.Close();
                }
                MsgUtils.showMyInfo("数据存盘失败", MsgUtils.ERROR);
            }
        }

        /// <summary>
        /// Flips the clicked row's flag. ItemsSource is cleared and then reassigned because setting
        /// it to the same list again would not refresh the displayed rows.
        /// </summary>
        private void List_MouseUp(object sender, MouseButtonEventArgs e)
        {
            CandidateList cl = list.SelectedItem as CandidateList;
            if (cl != null)
            {
                cl.isSelected = !cl.isSelected;
                list.ItemsSource = null;
                list.ItemsSource = bindingData;
            }
        }

        private void All_Click(object sender, RoutedEventArgs e)
        {
            foreach (CandidateList cl in bindingData)
            {
                cl.isSelected = true;
            }
            list.ItemsSource = null;
            list.ItemsSource = bindingData;
        }

        private void No_Click(object sender, RoutedEventArgs e)
        {
            foreach (CandidateList cl in bindingData)
            {
                cl.isSelected = false;
            }
            list.ItemsSource = null;
            list.ItemsSource = bindingData;
        }
    }
}
