/*
 * Shows and edits a candidate's list of JianzhiList entries, each with dw, start, end and zw text
 * and a 1-based xuhao position, and stores them through Sql in an OleDb transaction. Rows are
 * loaded into jianzhiLists and bound to the list control. A form holds one entry: xuhao = -1 means
 * a save adds a new entry, and any other value replaces the entry with that xuhao. Save, delete
 * and move handlers change jianzhiLists in memory, then call saveFinal, which rewrites all stored
 * rows and reloads. The parent's flag6 is shown when the form or list changes and hidden after a
 * successful save or when an entry is loaded into the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using SYNOLOR.util;
using SYNOLOR.entity;
using System.Data.SqlClient;
using System.Data;
using System.Data.OleDb;

namespace SYNOLOR.views.candidate
{
    /// <summary>
    /// JianzhiControl.xaml 的交互逻辑
    /// </summary>
    public partial class JianzhiControl : UserControl
    {
        /// <summary>
        /// Key passed to the load and delete queries and written into each inserted row.
        /// </summary>
        private string id = "";
        /// <summary>
        /// Only written into inserted rows; nothing here reads it back.
        /// </summary>
        private string uuid = "";
        private CandidateListControl candidateListControl;
        /// <summary>
        /// candidateListControl is assigned last, so a TextChanged or SelectedDateChanged raised
        /// before that line finds it null; those handlers check for this.
        /// </summary>
        public JianzhiControl(string ID, String UUID, CandidateListControl candidateListControl)
        {
            InitializeComponent();
            this.id = ID;
            this.uuid = UUID;
            getCandidateJianzhiList();
            this.candidateListControl = candidateListControl;
        }

        #region

        /// <summary>
        /// Rebuilds jianzhiLists from the stored rows by column position: 6 is xuhao, 7 start, 8
        /// end, 9 dw, 10 zw. A new list instance is bound each time, so the control shows it
        /// without any change notification.
        /// </summary>
        private void getCandidateJianzhiList()
        {
            jianzhiLists = new List<JianzhiList>();
            DataTable jianzhiListsTable = Sql.getCandidateJianzhiList(DBUTils.getCon().CreateCommand(), id);
            for (int i = 0; i < jianzhiListsTable.Rows.Count; i++)
            {
                JianzhiList zhiwei = new JianzhiList();
                zhiwei.dw = jianzhiListsTable.Rows[i][9].ToString();
                zhiwei.start = jianzhiListsTable.Rows[i][7].ToString();
                zhiwei.end = jianzhiListsTable.Rows[i][8].ToString();
                // Column 6 must hold integer text; otherwise Convert.ToInt32 throws and the load
                // stops.
                zhiwei.xuhao = Convert.ToInt32(jianzhiListsTable.Rows[i][6].ToString());
                zhiwei.zw = jianzhiListsTable.Rows[i][10].ToString();
                jianzhiLists.Add(zhiwei);
            }
            list.ItemsSource = jianzhiLists;
            // With four or more entries the form is locked, so no new entry can be typed until one
            // is deleted or Edit_Click unlocks it.
            if (jianzhiLists.Count >= 4)
            {
                input.IsEnabled = false;
            }
            else
            {
                input.IsEnabled = true;
            }
        }

        /// <summary>
        /// Adds or replaces an entry in memory only, with nothing written to the database. The list
        /// keeps the change until saveFinal reloads from storage.
        /// </summary>
        private void Temp_Click(object sender, RoutedEventArgs e)
        {
            if (dw.Text == "")
            {
                MsgUtils.showMyInfo("带*的项为必填项", MsgUtils.INFO);
                return;
            }
            JianzhiList zhiwei = new JianzhiList();
            zhiwei.xuhao = jianzhiLists.Count + 1;
            zhiwei.dw = dw.Text;
            zhiwei.start = start.Text;
            zhiwei.end = end.Text;
            zhiwei.zw = zw.Text;
            // xuhao is -1 when the form holds a new entry; otherwise it is the position of the
            // entry loaded by List_MouseUp or Edit_Click.
            if (xuhao == -1)
            {
                if (jianzhiLists.Count >= 6)
                {
                    MsgUtils.showMyInfo("最多只能添加6项兼职信息", MsgUtils.INFO);
                    return;
                }
                else
                {
                    candidateListControl.flag6.Visibility = System.Windows.Visibility.Visible;
                    jianzhiLists.Add(zhiwei);
                }
            }
            else
            {
                candidateListControl.flag6.Visibility = System.Windows.Visibility.Visible;
                for (int i = 0; i < jianzhiLists.Count; i++)
                {
                    if (jianzhiLists[i].xuhao == xuhao)
                    {
                        // The replacement keeps the old position, overriding the Count + 1 set
                        // above.
                        zhiwei.xuhao = xuhao;
                        jianzhiLists[i] = zhiwei;
                        break;
                    }
                }
            }
            // List<T> raises no change events, so binding the same instance again would not
            // refresh the view; clearing ItemsSource first forces a rebind.
            list.ItemsSource = null;
            list.ItemsSource = jianzhiLists;
            clear();
        }

        /// <summary>
        /// Empties the form and sets xuhao back to -1, so the next save adds rather than replaces;
        /// it also re-applies the four-entry lock on input.
        /// </summary>
        private void clear()
        {
            System.Windows.Visibility flag = candidateListControl.flag6.Visibility;
            start.Text = "";
            end.Text = "";
            zw.Text = "";
            dw.Text = "";
            xuhao = -1;
            // This comes after the text resets because setting Text fires TextChanged, which shows
            // flag6; it is put back as it was, so clearing the form alone neither shows nor hides it.
            candidateListControl.flag6.Visibility = flag;
            if (jianzhiLists.Count >= 4)
            {
                input.IsEnabled = false;
            }
            else
            {
                input.IsEnabled = true;
            }
        }

        /// <summary>
        /// Deletes the selected entry after confirmation and then stores the whole list at once.
        /// </summary>
        private void Del_Click(object sender, RoutedEventArgs e)
        {
            if (list.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请选择要删除的兼职信息", MsgUtils.INFO);
                return;
            }
            if (MsgUtils.showMyConfirm("确认删除选择的项") == MsgUtils.OK)
            {
                candidateListControl.flag6.Visibility = System.Windows.Visibility.Visible;
                JianzhiList list = (JianzhiList)this.list.SelectedItem;
                jianzhiLists.Remove(list);
                // Renumbers the remaining entries 1..n so xuhao again equals list index + 1, which
                // Up_Click and Down_Click rely on.
                for (int i = 0; i < jianzhiLists.Count; i++)
                {
                    jianzhiLists[i].xuhao = i + 1;
                }
                saveFinal();
                if (list.xuhao == xuhao || xuhao != -1)
                {
                    clear();
                }
            }
        }

        /// <summary>
        /// Swaps the selected entry with the one above it, then stores the list. For a selected
        /// xuhao of 3, index 2 takes the former second entry with xuhao 3, and index 1 takes the
        /// selected entry with xuhao 2.
        /// </summary>
        private void Up_Click(object sender, RoutedEventArgs e)
        {
            if (list.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请选择要上移的项", MsgUtils.INFO);
                return;
            }
            JianzhiList jianzhiList = (JianzhiList)this.list.SelectedItem;
            if (jianzhiList.xuhao == 1)
            {
                MsgUtils.showMyInfo("该项为第一项，不能上移", MsgUtils.INFO);
                return;
            }
            else
            {
                candidateListControl.flag6.Visibility = System.Windows.Visibility.Visible;
                // Clearing comes before the swap so the form no longer points at an xuhao that is
                // about to change; flag6 was just made visible, and clear keeps it that way.
                clear();
                jianzhiLists[jianzhiList.xuhao - 1] = jianzhiLists[jianzhiList.xuhao - 2];
                jianzhiLists[jianzhiList.xuhao - 1].xuhao = jianzhiList.xuhao;
                jianzhiLists[jianzhiList.xuhao - 2] = jianzhiList;
                // The selected entry's xuhao is changed last, because the index expressions above
                // still need its old value.
                jianzhiLists[jianzhiList.xuhao - 2].xuhao = jianzhiList.xuhao - 1;
                saveFinal();
            }
        }

        /// <summary>
        /// Mirror of Up_Click: for a selected xuhao of 2, index 1 takes the former third entry with
        /// xuhao 2, and index 2 takes the selected entry with xuhao 3.
        /// </summary>
        private void Down_Click(object sender, RoutedEventArgs e)
        {
            if (list.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请选择要下移的项", MsgUtils.INFO);
                return;
            }
            JianzhiList jianzhiList = (JianzhiList)this.list.SelectedItem;
            if (jianzhiList.xuhao == jianzhiLists.Count)
            {
                MsgUtils.showMyInfo("该项为最后一项，不能下移", MsgUtils.INFO);
                return;
            }
            else
            {
                candidateListControl.flag6.Visibility = System.Windows.Visibility.Visible;
                clear();
                jianzhiLists[jianzhiList.xuhao - 1] = jianzhiLists[jianzhiList.xuhao];
                jianzhiLists[jianzhiList.xuhao - 1].xuhao = jianzhiList.xuhao;
                jianzhiLists[jianzhiList.xuhao] = jianzhiList;
                jianzhiLists[jianzhiList.xuhao].xuhao = jianzhiList.xuhao + 1;
                saveFinal();
            }
        }

        /// <summary>
        /// Loads the clicked entry into the form for editing. Setting xuhao makes the next save
        /// replace that entry instead of adding one.
        /// </summary>
        private void List_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (list.SelectedItem == null)
            {
                return;
            }
            JianzhiList jianzhiList = (JianzhiList)this.list.SelectedItem;
            dw.Text = jianzhiList.dw;
            start.Text = jianzhiList.start;
            // A stored end of 至今 is shown as empty, and Save_Click turns an empty end back into
            // 至今, so an unchanged entry saves the same value.
            end.Text = jianzhiList.end == "至今" ? "":jianzhiList.end;
            zw.Text = jianzhiList.zw;
            xuhao = jianzhiList.xuhao;
            if (candidateListControl != null)
            {
                // Comes after the text is set, because those assignments fire TextChanged, which
                // shows flag6.
                candidateListControl.flag6.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Disables input through MsgUtils.enableFalse; only saveFinal calls enableTrue, so this
        /// must be called through saveFinal.
        /// </summary>
        private bool saveData()
        {
            MsgUtils.enableFalse();
            // The whole list is replaced: all stored rows are deleted, then the entries are
            // re-inserted in list order, in one transaction. The stored position is i + 1, so it
            // follows the current order rather than each entry's xuhao.
            OleDbTransaction tran = null;
            String year;
            try
            {
                tran = DBUTils.getCon().BeginTransaction();
                OleDbCommand cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                Sql.deleteCandidateJianzhi(cmd, id);
                //获取年
                cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                // The first cell of the getYear result is written into every inserted row.
                year = Sql.getYear(cmd).Rows[0][0].ToString();
            }
            catch (Exception)
            {
                tran?.Rollback();
                return false;
            }
            for (int i = 0; i < jianzhiLists.Count; i++)
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("a", year);
                dic.Add("b", id);
                dic.Add("c", uuid);
                // The stored position is i + 1, so it follows the current order even if an entry's
                // xuhao differs.
                dic.Add("d", (i + 1) + "");
                dic.Add("e", jianzhiLists[i].start);
                dic.Add("f", jianzhiLists[i].end);
                dic.Add("g", jianzhiLists[i].dw);
                dic.Add("h", jianzhiLists[i].zw);
                try
                {
                    OleDbCommand cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                    Sql.insertCandidateJianzhi(cmd, dic);
                }
                catch (Exception)
                {
                    // Stops at the first failed insert and rolls back, so the stored rows stay as
                    // they were.
                    tran.Rollback();
                    return false;
                }
            }
            tran.Commit();
            return true;
        }

        /// <summary>
        /// On success, reloads from the database so jianzhiLists and every xuhao match the stored
        /// rows.
        /// </summary>
        private void saveFinal()
        {
            if (saveData())
            {
                candidateListControl.flag6.Visibility = System.Windows.Visibility.Hidden;
                getCandidateJianzhiList();
                MsgUtils.showMyInfo("操作成功", MsgUtils.SUCCESS);
            }
            else
            {
                // Nothing was stored, so the list still differs from the database.
                candidateListControl.flag6.Visibility = System.Windows.Visibility.Visible;
                MsgUtils.showMyInfo("操作失败", MsgUtils.ERROR);
            }
            MsgUtils.enableTrue();
        }

        /// <summary>
        /// Validates the form, adds or replaces the entry in memory, then stores the whole list. A
        /// new entry is refused once four exist.
        /// </summary>
        private void Save_Click(object sender, RoutedEventArgs e)
        {
            if (dw.Text == "")
            {
                MsgUtils.showMyInfo("请将必填项填写完整", MsgUtils.INFO);
                return;
            }
            JianzhiList zhiwei = new JianzhiList();
            zhiwei.xuhao = jianzhiLists.Count + 1;
            zhiwei.dw = dw.Text;
            zhiwei.start = start.Text;
            // An empty end is stored as 至今.
            zhiwei.end = end.Text == "" ? "至今" : end.Text;
            zhiwei.zw = zw.Text;

            if (zhiwei.start != "")
            {
                // DateTime.Parse throws if the text cannot be parsed. An empty end is compared
                // with the current time, so a start of 2020-05 with no end passes, while a start
                // later than now is refused.
                DateTime start = DateTime.Parse(this.start.Text);
                DateTime end = this.end.Text == "" ? DateTime.Now : DateTime.Parse(this.end.Text);
                if (DateTime.Compare(start, end) > 0)
                {
                    MsgUtils.showMyInfo("开始年月不能晚于结束年月", MsgUtils.INFO);
                    return;
                }
            }

            if (xuhao == -1)
            {
                if (jianzhiLists.Count >= 4)
                {
                    MsgUtils.showMyInfo("最多只能添加4项兼职信息", MsgUtils.INFO);
                    return;
                }
                else
                {
                    candidateListControl.flag6.Visibility = System.Windows.Visibility.Visible;
                    jianzhiLists.Add(zhiwei);
                }
            }
            else
            {
                candidateListControl.flag6.Visibility = System.Windows.Visibility.Visible;
                for (int i = 0; i < jianzhiLists.Count; i++)
                {
                    if (jianzhiLists[i].xuhao == xuhao)
                    {
                        zhiwei.xuhao = xuhao;
                        jianzhiLists[i] = zhiwei;
                        break;
                    }
                }
            }
            // saveFinal rebinds a new list, and clear then resets the form to add mode.
            saveFinal();
            clear();
        }

        private void Reset_Click(object sender, RoutedEventArgs e)
        {
            clear();
            // clear restores flag6 to its earlier state, so it is hidden here explicitly to show
            // that nothing is left pending.
            candidateListControl.flag6.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Any date or text change in the form marks the parent's flag6 as visible.
        /// </summary>
        private void SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (candidateListControl != null)
            {
                candidateListControl.flag6.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void TextChanged(object sender, TextChangedEventArgs e)
        {
            if (candidateListControl != null)
            {
                candidateListControl.flag6.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Opens the calendar on a click anywhere on the DatePicker, not only on its button.
        /// </summary>
        private void MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DatePicker d = sender as DatePicker;
            d.IsDropDownOpen = true;
        }

        /// <summary>
        /// Runs on Loaded, once the template exists, and replaces the watermark of the inner
        /// DatePickerTextBox. It returns silently if any template part is missing.
        /// </summary>
        private void End_Loaded(object sender, RoutedEventArgs e)
        {
            DatePicker dp = sender as DatePicker;
            if (dp == null)
                return;
            var datePickerTextBox = GetChildOfType<DatePickerTextBox>(dp);
            if (datePickerTextBox == null)
                return;
            var contentControl = datePickerTextBox.Template.FindName(
                "PART_Watermark", datePickerTextBox) as ContentControl;
            if (contentControl == null)
                return;
            contentControl.Content = "若不填写，默认为至今";
        }

        /// <summary>
        /// Depth-first search that checks each child before its descendants and returns the first
        /// match, or null if there is none.
        /// </summary>
        private static T GetChildOfType<T>(DependencyObject depObj)
       where T : DependencyObject
        {
            if (depObj == null)
                return null;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                var child = VisualTreeHelper.GetChild(depObj, i);
                var result = (child as T) ?? GetChildOfType<T>(child);
                if (result != null)
                    return result;
            }
            return null;
        }

        private void Start_Loaded(object sender, RoutedEventArgs e)
        {
            DatePicker dp = sender as DatePicker;
            if (dp == null)
                return;
            var datePickerTextBox = GetChildOfType<DatePickerTextBox>(dp);
            if (datePickerTextBox == null)
                return;
            var contentControl = datePickerTextBox.Template.FindName(
                "PART_Watermark", datePickerTextBox) as ContentControl;
            if (contentControl == null)
                return;
            contentControl.Content = "选择日期";
        }
        /// <summary>
        /// Like List_MouseUp, but it also unlocks the form, so an entry can be edited even when
        /// four or more exist.
        /// </summary>
        private void Edit_Click(object sender, RoutedEventArgs e)
        {
            if (list.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请选择要编辑的项", MsgUtils.INFO);
                return;
            }
            input.IsEnabled = true;
            JianzhiList jianzhiList = (JianzhiList)this.list.SelectedItem;
            dw.Text = jianzhiList.dw;
            start.Text = jianzhiList.start;
            end.Text = jianzhiList.end == "至今" ? "" : jianzhiList.end;
            zw.Text = jianzhiList.zw;
            xuhao = jianzhiList.xuhao;
            if (candidateListControl != null)
            {
                candidateListControl.flag6.Visibility = System.Windows.Visibility.Hidden;
            }
        }
        #endregion

        /// <summary>
        /// In-memory entries, kept so that xuhao equals index + 1 after each load, delete or move.
        /// </summary>
        private List<JianzhiList> jianzhiLists = new List<JianzhiList>();
        /// <summary>
        /// -1 means add mode; any other value is the xuhao of the entry being edited.
        /// </summary>
        private int xuhao = -1;

    }
}
