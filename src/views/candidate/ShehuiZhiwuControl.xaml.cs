/*
 * Lets the user view, add, edit, delete and reorder one candidate's social-position entries, which
 * are held in shehuizhiwuLists and shown in list. Every change goes through saveFinal. It has
 * saveData delete all stored rows for id and reinsert the whole list in one transaction, then
 * reloads from the database so that each entry's xuhao again equals its 1-based position.
 * Save_Click reads the form fields, and the xuhao field tells it whether to append (-1) or to
 * replace the entry loaded by Edit_Click. Field handlers show the owner's flag7 to mark unsaved
 * input, and a successful save or a clear hides it.
 */
using SYNOLOR.entity;

using SYNOLOR.util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;


namespace SYNOLOR.views.candidate
{
    /// <summary>
    /// 候选人社会职务面板
    /// </summary>
    public partial class ShehuiZhiwuControl : UserControl
    {
        /// <summary>
        /// Candidate key: it selects the rows that are loaded and deleted, and it is written into
        /// every inserted row.
        /// </summary>
        private string id;
        /// <summary>
        /// Written unchanged into each inserted row.
        /// </summary>
        private string uuid;
        /// <summary>
        /// -1 while the form adds a new entry; otherwise it is the 1-based position of the entry
        /// loaded by Edit_Click, which Save_Click replaces.
        /// </summary>
        private int xuhao = -1;
        /// <summary>
        /// Bound to list. Entry i is expected to carry xuhao i+1, and Up_Click and Down_Click rely
        /// on that when they index by xuhao.
        /// </summary>
        private List<ShehuizhiwuList> shehuizhiwuLists = new List<ShehuizhiwuList>();
        /// <summary>
        /// Owner panel; its flag7 marks unsaved changes on this panel.
        /// </summary>
        private CandidateListControl candidateListControl;
        /// <summary>
        /// 结构方法
        /// </summary>
        /// <param name="ID">CandidateControl的参数</param>
        /// <param name="UUID">CandidateControl的参数</param>
        public ShehuiZhiwuControl(String ID, String UUID, CandidateListControl candidateListControl)
        {
            InitializeComponent();
            this.id = ID;
            this.uuid = UUID;
            getCandidateShehuizhiwuList();
            initProvince();
            initDangpaiMZ();
            // Assigned last, so handlers that fire while the fields and dropdowns are filled see
            // null and skip the flag.
            this.candidateListControl = candidateListControl;
        }

        /// <summary>
        /// 初始化民主党派下拉框
        /// </summary>
        private void initDangpaiMZ()
        {
            // Party names are both the value and the display text, so lb1.Text is the name that an
            // entry stores as lb.
            lb1.ItemsSource = Sql.getDicDangpai(DBUTils.getCon().CreateCommand(),"1").DefaultView;
            lb1.SelectedValuePath = "名称";
            lb1.DisplayMemberPath = "名称";
        }

        /// <summary>
        /// 初始化省市地区
        /// </summary>
        private void initProvince()
        {
            // The selected value is the region ID, which Save_Click stores as province and
            // Edit_Click uses to reselect the region.
            province.ItemsSource = Sql.getProvinceCityByJibie(DBUTils.getCon().CreateCommand(), "1").DefaultView;
            province.SelectedValuePath = "ID";
            province.DisplayMemberPath = "名称";
        }

        /// <summary>
        /// 通过id，获得候选人社会职务
        /// </summary>
        private void getCandidateShehuizhiwuList()
        {
            // A fresh list replaces the old entry objects. Reassigning ItemsSource is what
            // refreshes list, because a List raises no change notifications.
            shehuizhiwuLists = new List<ShehuizhiwuList>();
            DataTable dataTable = Sql.getCandidateShehuizhiwuList(DBUTils.getCon().CreateCommand(), id);
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                ShehuizhiwuList shehuizhiwuList = new ShehuizhiwuList();
                // Columns are read by position: 6 position, 7 start, 8 end, 9 dw, 10 lb, 11
                // province, 12 zw.
                shehuizhiwuList.dw = dataTable.Rows[i][9].ToString();
                shehuizhiwuList.lb = dataTable.Rows[i][10].ToString();
                shehuizhiwuList.start = dataTable.Rows[i][7].ToString();
                shehuizhiwuList.end = dataTable.Rows[i][8].ToString();
                // Stored positions come from saveData's 1..n numbering, so after a reload xuhao
                // matches list order.
                shehuizhiwuList.xuhao = Convert.ToInt32(dataTable.Rows[i][6].ToString());
                shehuizhiwuList.zw = dataTable.Rows[i][12].ToString();
                shehuizhiwuList.province = dataTable.Rows[i][11].ToString();
                shehuizhiwuLists.Add(shehuizhiwuList);
            }
            list.ItemsSource = shehuizhiwuLists;
        }

        /// <summary>
        /// 清空信息
        /// </summary>
        private void clear()
        {
            dw.Text = "";
            lb.Text = "";
            // Save_Click reads province.SelectedValue whether or not it is visible, so hiding the
            // region row also clears its selection to keep a stale region from being saved.
            provincetxt.Visibility = System.Windows.Visibility.Hidden;
            province.Visibility = System.Windows.Visibility.Hidden;
            province.SelectedIndex = -1;
            lb1.SelectedIndex = -1;
            start.Text = "";
            end.Text = "";
            zw.Text = "";
            xuhao = -1;
            // An empty form counts as nothing pending, so the unsaved marker is hidden.
            candidateListControl.flag7.Visibility = System.Windows.Visibility.Hidden;
        }
        /// <summary>
        /// 删除信息
        /// </summary>
        private void Del_Click(object sender, RoutedEventArgs e)
        {
            if (list.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请选择要删除的社会职务信息", MsgUtils.INFO);
                return;
            }

            if (MsgUtils.showMyConfirm("确认删除选择的项") == MsgUtils.OK)
            {
                // saveFinal hides the marker again only on success. A failed save leaves it
                // showing while the in-memory list already lacks the item.
                candidateListControl.flag7.Visibility = System.Windows.Visibility.Visible;
                ShehuizhiwuList shehuizhiwuList = (ShehuizhiwuList)list.SelectedItem;
                shehuizhiwuLists.Remove(shehuizhiwuList);
                // Renumbers the remaining entries 1..n; for example, deleting position 2 of 4
                // turns 3 and 4 into 2 and 3.
                for (int i = 0; i < shehuizhiwuLists.Count; i++)
                {
                    shehuizhiwuLists[i].xuhao = i + 1;
                }
                saveFinal();
                // An in-progress edit is dropped, because after renumbering its stored position
                // may point at a different entry.
                if (shehuizhiwuList.xuhao == xuhao || xuhao != -1)
                {
                    clear();
                }
            }
        }

        /// <summary>
        /// 上移
        /// </summary>
        private void Up_Click(object sender, RoutedEventArgs e)
        {
            if (list.SelectedItem == null)
            {

                MsgUtils.showMyInfo("请选择要上移的项", MsgUtils.INFO);
                return;
            }
            ShehuizhiwuList shehuizhi = (ShehuizhiwuList)list.SelectedItem;
            // Positions are 1-based, so 1 is the top entry.
            if (shehuizhi.xuhao == 1)
            {
                MsgUtils.showMyInfo("该项为第一项，不能上移", MsgUtils.INFO);
                return;
            }
            candidateListControl.flag7.Visibility = System.Windows.Visibility.Visible;
            // Any half-finished edit is discarded, since its xuhao would address the wrong entry
            // after the swap.
            clear();

            // Swaps with the entry above. The selected item's own xuhao changes last because the
            // lines before index with it. For example, with xuhao 3, index 1's entry moves to
            // index 2 with xuhao 3, then the selected entry goes to index 1 with xuhao 2.
            shehuizhiwuLists[shehuizhi.xuhao - 1] = shehuizhiwuLists[shehuizhi.xuhao - 2];
            shehuizhiwuLists[shehuizhi.xuhao - 1].xuhao = shehuizhi.xuhao;
            shehuizhiwuLists[shehuizhi.xuhao - 2] = shehuizhi;
            shehuizhiwuLists[shehuizhi.xuhao - 2].xuhao = shehuizhi.xuhao - 1;
            saveFinal();
        }
        /// <summary>
        /// 下移
        /// </summary>
        private void Down_Click(object sender, RoutedEventArgs e)
        {
            if (list.SelectedItem == null)
            {

                MsgUtils.showMyInfo("请选择要下移的项", MsgUtils.INFO);
                return;
            }
            ShehuizhiwuList shehuizhi = (ShehuizhiwuList)list.SelectedItem;
            // The last entry has xuhao equal to Count.
            if (shehuizhi.xuhao == shehuizhiwuLists.Count)
            {
                MsgUtils.showMyInfo("该项为最后一项，不能下移", MsgUtils.INFO);
                return;
            }
            candidateListControl.flag7.Visibility = System.Windows.Visibility.Visible;
            clear();
            // Mirror of Up_Click. For example, with xuhao 2 of 3, index 2's entry moves to index 1
            // with xuhao 2, then the selected entry goes to index 2 with xuhao 3.
            shehuizhiwuLists[shehuizhi.xuhao - 1] = shehuizhiwuLists[shehuizhi.xuhao];
            shehuizhiwuLists[shehuizhi.xuhao - 1].xuhao = shehuizhi.xuhao;
            shehuizhiwuLists[shehuizhi.xuhao] = shehuizhi;
            shehuizhiwuLists[shehuizhi.xuhao].xuhao = shehuizhi.xuhao + 1;
            saveFinal();
        }

        /// <summary>
        /// Replaces every stored row for id with the current list. It deletes first, then inserts
        /// with positions 1..n taken from list order, not from each item's xuhao, in one
        /// transaction. Any failure rolls it back, leaving the stored rows as they were, and
        /// returns false. Input is disabled here and re-enabled in saveFinal, so this is called
        /// through saveFinal.
        /// </summary>
        private bool saveData()
        {
            MsgUtils.enableFalse();
            OleDbTransaction tran = null;
            string year;
            try
            {
                tran = DBUTils.getCon().BeginTransaction();
                OleDbCommand cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                Sql.deleteCandidateShehuizhiwu(cmd, id);
                cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                // The year is read once inside the transaction and written into every row. An
                // empty result throws, which the catch turns into a rollback and false.
                year = Sql.getYear(cmd).Rows[0][0].ToString();
            }
            catch (Exception)
            {
                // tran is still null if BeginTransaction itself threw, hence the null-conditional
                // call.
                tran?.Rollback();
                return false;
            }
            for (int i = 0; i < shehuizhiwuLists.Count; i++)
            {
                // A new dictionary per row, since Add throws on a repeated key.
                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("a", year);
                param.Add("b", id);
                param.Add("c", uuid);
                param.Add("d", (i + 1) + "");
                param.Add("e", shehuizhiwuLists[i].start);
                param.Add("f", shehuizhiwuLists[i].end);
                param.Add("g", shehuizhiwuLists[i].dw);
                param.Add("h", shehuizhiwuLists[i].lb);
                param.Add("i", shehuizhiwuLists[i].province);
                param.Add("j", shehuizhiwuLists[i].zw);
                try
                {
                    OleDbCommand cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                    Sql.insertCandidateShehuizhiwu(cmd, param);
                }
                catch (Exception)
                {
                    tran.Rollback();
                    return false;
                }
            }
            tran.Commit();
            return true;
        }

        /// <summary>
        /// Runs saveData and reports the outcome. On success it hides flag7 and reloads list from
        /// the database, replacing every entry object; on failure the in-memory list keeps the
        /// unsaved change. Input disabled by saveData is re-enabled at the end on both paths.
        /// </summary>
        private void saveFinal()
        {
            if (saveData())
            {
                candidateListControl.flag7.Visibility = System.Windows.Visibility.Hidden;
                getCandidateShehuizhiwuList();
                MsgUtils.showMyInfo("操作成功", MsgUtils.SUCCESS);
            }
            else
            {
                MsgUtils.showMyInfo("操作失败", MsgUtils.ERROR);
            }
            MsgUtils.enableTrue();
        }
        /// <summary>
        /// 社会职务-1.3保存数据按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Save_Click(object sender, RoutedEventArgs e)
        {

            // Start and dw are required, plus whichever category box is visible: lb normally, lb1
            // when dw is 民主党派. && binds tighter than ||, so each visibility test pairs with its
            // own box.
            if (start.Text == "" || dw.Text == "" || (lb.Visibility == System.Windows.Visibility.Visible && lb.Text == "" || lb1.Visibility == System.Windows.Visibility.Visible && lb1.Text == ""))
            {
                MsgUtils.showMyInfo("请将必填项填写完整", MsgUtils.INFO);
                return;
            }
            candidateListControl.flag7.Visibility = System.Windows.Visibility.Visible;
            ShehuizhiwuList shehuizhi = new ShehuizhiwuList();
            // Appended at the end unless the form is editing, in which case the loop below gives
            // it the edited xuhao.
            shehuizhi.xuhao = shehuizhiwuLists.Count + 1;
            shehuizhi.start = start.Text;
            // An empty end means ongoing and is stored as 至今; Edit_Click turns it back into an
            // empty field.
            shehuizhi.end = end.Text == "" ? "至今" : end.Text;
            shehuizhi.dw = dw.Text;
            shehuizhi.lb = lb1.Visibility == System.Windows.Visibility.Visible ? lb1.Text : lb.Text;
            shehuizhi.zw = zw.Text;
            // Region ID, or empty when no region is chosen.
            shehuizhi.province = province.SelectedValue==null?"":province.SelectedValue.ToString();
            if (shehuizhi.start != "")
            {
                DateTime start = DateTime.Parse(this.start.Text);
                // Ongoing entries are compared against now, so a start later than today with no
                // end is rejected.
                DateTime end = this.end.Text == "" ? DateTime.Now : DateTime.Parse(this.end.Text);
                if (DateTime.Compare(start, end) > 0)
                {
                    MsgUtils.showMyInfo("开始年月不能晚于结束年月", MsgUtils.INFO);
                    // Returns before saving, so the form keeps its values for correction and flag7
                    // stays visible.
                    return;
                }
            }
            if (xuhao == -1)
            {
                shehuizhiwuLists.Add(shehuizhi);
            }
            else
            {
                // Replaces the entry whose xuhao matches the one loaded by Edit_Click, keeping its
                // position.
                for (int i = 0; i < shehuizhiwuLists.Count; i++)
                {
                    if (shehuizhiwuLists[i].xuhao == xuhao)
                    {
                        shehuizhi.xuhao = xuhao;
                        shehuizhiwuLists[i] = shehuizhi;
                        break;
                    }
                }
            }
            saveFinal();
            // The form is cleared whether or not the save succeeded.
            clear();
        }

        private void Lb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // lb holds ComboBoxItems. A null selection, as after a reset, returns before anything
            // else happens.
            ComboBoxItem item = lb.SelectedItem as ComboBoxItem;
            if (item == null)
            {
                return;
            }
            if (candidateListControl != null)
            {
                candidateListControl.flag7.Visibility = System.Windows.Visibility.Visible;
            }
            // Categories for which shehuizhiwuIsSSZZQ is true need a region, so the region row is
            // shown.
            if (BoolUtils.shehuizhiwuIsSSZZQ(item.Content.ToString()))
            {
                provincetxt.Visibility = System.Windows.Visibility.Visible;
                province.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                provincetxt.Visibility = System.Windows.Visibility.Hidden;
                province.Visibility = System.Windows.Visibility.Hidden;
                // Clearing the selection keeps a hidden region from being saved.
                province.SelectedIndex = -1;
            }
        }

        private void Reset_Click(object sender, RoutedEventArgs e)
        {
            clear();
        }

        private void SelectedDateChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Any date change marks the panel unsaved. The null check covers events raised before
            // the constructor assigns the owner.
            if (candidateListControl != null)
            {
                candidateListControl.flag7.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (candidateListControl != null)
            {
                candidateListControl.flag7.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void Zw_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (candidateListControl != null)
            {
                candidateListControl.flag7.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void Dw_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (candidateListControl != null)
            {
                candidateListControl.flag7.Visibility = System.Windows.Visibility.Visible;
            }
            // A new dw invalidates the chosen category, so both category boxes and the region row
            // are reset.
            province.Visibility = System.Windows.Visibility.Hidden;
            provincetxt.Visibility = System.Windows.Visibility.Hidden;
            lb.SelectedIndex = -1;
            lb1.SelectedIndex = -1;
            // dw's items are ComboBoxItems with no value path, so SelectedValue is the item
            // itself. Its string form is the type name, a colon and its content.
            if (dw.SelectedValue != null && dw.SelectedValue.ToString() == "System.Windows.Controls.ComboBoxItem: 民主党派")
            {
                // Party entries pick from lb1 and all others from lb; Save_Click reads whichever
                // box is visible.
                title.Text = "所属党派*";
                lb.Visibility = System.Windows.Visibility.Hidden;
                lb1.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                title.Text = "类别*";
                lb.Visibility = System.Windows.Visibility.Visible;
                lb1.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        private void MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var dp = sender as DatePicker;
            // Opens the calendar when the picker is clicked anywhere, not only on its button.
            dp.IsDropDownOpen = true;
        }

        private void End_Loaded(object sender, RoutedEventArgs e)
        {
            var dp = sender as DatePicker;
            if (dp == null) return;
            // The watermark lives in the template of the inner DatePickerTextBox, so it is reached
            // only once templates are applied at Loaded. Each null check quits quietly if a part
            // is missing.
            var dptxtbox = GetChildOfType<DatePickerTextBox>(dp);
            if (dptxtbox == null) return;
            var wm = dptxtbox.Template.FindName("PART_Watermark", dptxtbox) as ContentControl;
            if (wm == null) return;
            // Matches Save_Click, which stores an empty end as 至今.
            wm.Content = "若不填写，默认为至今";
        }

        /// <summary>
        /// Depth-first search of the visual tree. Each child is tested first, then its subtree is
        /// searched before the next sibling, and the first match in that order is returned. Returns
        /// null when there is no match or depObj is null.
        /// </summary>
        private static T GetChildOfType<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj == null) return null;

            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                var child = System.Windows.Media.VisualTreeHelper.GetChild(depObj, i);

                var result = (child as T) ?? GetChildOfType<T>(child);
                if (result != null) return result;
            }
            return null;
        }

        private void Start_Loaded(object sender, RoutedEventArgs e)
        {
            var dp = sender as DatePicker;
            if (dp == null) return;
            var dptxtbox = GetChildOfType<DatePickerTextBox>(dp);
            if (dptxtbox == null) return;
            var wm = dptxtbox.Template.FindName("PART_Watermark", dptxtbox) as ContentControl;
            if (wm == null) return;
            wm.Content = "选择日期";
        }

        private void Edit_Click(object sender, RoutedEventArgs e)
        {
            if (list.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请选择要编辑的项", MsgUtils.INFO);
                return;
            }
            ShehuizhiwuList shehuizhi = (ShehuizhiwuList)list.SelectedItem;
            // lb is set again in the branches below, after dw, because Dw_SelectionChanged, when
            // it runs for dw's change, clears lb and lb1.
            lb.Text = shehuizhi.lb;
            dw.Text = shehuizhi.dw;
            if (dw.Text == "民主党派")
            {
                // Party entries keep the party name in lb, so it goes into lb1.
                lb1.Text = shehuizhi.lb;
                provincetxt.Visibility = System.Windows.Visibility.Hidden;
                province.Visibility = System.Windows.Visibility.Hidden;
                province.SelectedIndex = -1;
            }
            else if (BoolUtils.shehuizhiwuIsSSZZQ(shehuizhi.lb))
            {
                provincetxt.Visibility = System.Windows.Visibility.Visible;
                province.Visibility = System.Windows.Visibility.Visible;
                lb.Text = shehuizhi.lb;
                if (shehuizhi.province != "")
                {
                    // The region is reselected by ID, matching province's value path.
                    province.SelectedValue = shehuizhi.province;
                }
            }
            else
            {
                provincetxt.Visibility = System.Windows.Visibility.Hidden;
                province.Visibility = System.Windows.Visibility.Hidden;
                province.SelectedIndex = -1;
                lb.Text = shehuizhi.lb;
            }
            start.Text = shehuizhi.start;
            // 至今 becomes an empty end again, the form's way of saying ongoing.
            end.Text = shehuizhi.end == "至今" ? "" : shehuizhi.end;
            zw.Text = shehuizhi.zw;
            // Switches Save_Click to replace mode for this position.
            xuhao = shehuizhi.xuhao;
            if (candidateListControl != null)
            {
                // Loading the fields fires the change handlers that show flag7, so the marker is
                // hidden once loading is done.
                candidateListControl.flag7.Visibility = System.Windows.Visibility.Hidden;
            }
        }
    }
}
