/*
 * Maintains a candidate's list of up to five awards and writes it to the database. The constructor
 * starts a zero-interval timer, so the year, type and rank lists and the stored awards load after
 * construction on the dispatcher. Awards live in awardLists, each with a 1-based position xuhao
 * equal to its list index plus one. The field xuhao is -1 in add mode and otherwise holds the
 * position being edited. Save, delete and move go through saveFinal, which rewrites every stored
 * award in one transaction and reloads the list. flag9 on the parent CandidateListControl marks
 * unsaved changes: edits show it and a successful save hides it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace SYNOLOR.views.candidate
{
    /// <summary>
    /// AwardControl.xaml 的交互逻辑
    /// </summary>
    public partial class AwardControl : UserControl
    {
        private String id;
        private String uuid;
        /// <summary>
        /// -1 means the form adds a new award; any other value is the position of the award being
        /// edited.
        /// </summary>
        private int xuhao = -1;
        private List<SYNOLOR.entity.AwardList> awardLists = new List<SYNOLOR.entity.AwardList>();
        private CandidateListControl candidateListControl;
        private DispatcherTimer timer;


        public AwardControl(String id, String uuid,CandidateListControl candidateListControl)
        {
            InitializeComponent();
            this.id = id;
            this.uuid = uuid;
            timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 0);
            timer.Tick += Timer_Tick;
            timer.Start();
            this.candidateListControl = candidateListControl;
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            timer.Stop();

            initYears();
            initTypes();
            initPaiming();
            getCandidateAwardList();
        }

        private void getCandidateAwardList() 
        {
            awardLists = new List<SYNOLOR.entity.AwardList>();
            DataTable dt = Sql.getCandidateAwardList(DBUTils.getCon().CreateCommand(), this.id);

            for (int i = 0; i < dt.Rows.Count; i++) 
            {
                SYNOLOR.entity.AwardList a = new SYNOLOR.entity.AwardList();
                // Columns are read by index: 6 is the position, 7 to 15 the award fields. The
                // position must parse as an integer or Convert.ToInt32 throws.
                a.year = dt.Rows[i][7].ToString();
                a.name = dt.Rows[i][8].ToString();
                a.level = dt.Rows[i][9].ToString();
                a.type = dt.Rows[i][10].ToString();
                a.xuhao = Convert.ToInt32(dt.Rows[i][6].ToString());
                a.paiming = dt.Rows[i][11].ToString();
                a.zhengshu = dt.Rows[i][12].ToString();
                a.gongxian = dt.Rows[i][13].ToString();
                a.partner = dt.Rows[i][14].ToString();
                a.other = dt.Rows[i][15].ToString();

                awardLists.Add(a);
            }
            list.ItemsSource = awardLists;

            // Input is disabled at five awards; Edit_Click enables it again so an existing award
            // can still be changed.
            if (awardLists.Count >= 5)
            {
                input.IsEnabled = false;
            }
            else 
            {
                input.IsEnabled = true;
            }
        }

        private void initPaiming()
        {
            

            string[] hz = util.StringUtils.createHZ();
            List<String> dics = new List<string>();
            // Needs util.StringUtils.createHZ to return at least 50 entries, which become ranks 1
            // to 50.
            for (int i = 0; i < 50; i++) {
                dics.Add("第" + hz[i]);
            }
            dics.Add("第五十名后");
            dics.Add("（手工填写）");
            paiming.ItemsSource = dics;
            paiming.SelectionChanged += Paiming_SelectionChanged;


        }

        private void Paiming_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (candidateListControl != null)
            {
                candidateListControl.flag9.Visibility = Visibility.Visible;
            }

            // Choosing the manual-entry item clears both selection and text so the user can type a
            // rank.
            if (paiming.SelectedValue != null && paiming.SelectedValue.ToString() == "（手工填写）")
            {
                paiming.SelectedValue = null;
                paiming.Text = "";
            }
        }

        private void initTypes() {
            types.ItemsSource = Sql.getDicAward(DBUTils.getCon().CreateCommand()).DefaultView;
            types.SelectedValuePath = "名称";
            types.DisplayMemberPath = "名称";
        }

        private void initYears() //初始化年份列表
        {
            List<int> yearList = new List<int>();

            DateTime d = DateTime.Now;
            // Runs from next year down to 1949 inclusive, giving current year minus 1947 entries.
            for (int i = d.Year + 1; i >= 1949; i--)
            {
                yearList.Add(i);
            }

            years.ItemsSource = yearList;
        }

        private void Temp_Click(object sender, RoutedEventArgs e)
        {
            // Limits are 20 characters for type and 10 for level and rank.
            if (types.Text.Length > 20)
            {
                util.MsgUtils.showMyInfo("获奖类别名称过长", util.MsgUtils.INFO);
                return;
            }

            if (levels.Text.Length > 10) {
                util.MsgUtils.showMyInfo("获奖等级名称过长", util.MsgUtils.INFO);
                return;
            }
            if (paiming.Text.Length > 10) {
                util.MsgUtils.showMyInfo("排名名称过长", util.MsgUtils.INFO);
                return;
            }

            SYNOLOR.entity.AwardList award = new SYNOLOR.entity.AwardList();
            // New awards go to the end; in edit mode this is replaced below by the edited award's
            // own position.
            award.xuhao = awardLists.Count + 1;
            award.year = years.Text;
            award.name = name.Text;
            award.type = types.Text;
            award.level = levels.Text;
            award.zhengshu = zhengshu.Text;
            award.paiming = paiming.Text;
            award.partner = partner.Text;
            award.gongxian = gongxian.Text;
            award.other = other.Text;

            if (xuhao == -1)
            {
                if (awardLists.Count >= 5)
                {
                    util.MsgUtils.showMyInfo("最多只能添加5项奖项信息", util.MsgUtils.INFO);
                    return;
                }
                candidateListControl.flag9.Visibility = this.Visibility;
                awardLists.Add(award);
            }
            else 
            {
                candidateListControl.flag9.Visibility = this.Visibility;
                // Replaces the award at the edited position in place, keeping its position; if no
                // award has that position the list is unchanged.
                for (int i = 0; i < awardLists.Count; i++) {
                    if (awardLists[i].xuhao == xuhao) {
                        award.xuhao = xuhao;
                        awardLists[i] = award;
                        break;
                    }
                }
            }
            // A List does not notify the view of changes, so the source is detached and reattached
            // to make the list redraw.
            list.ItemsSource = null;
            list.ItemsSource = awardLists;
            clear();
        }

        /// <summary>
        /// Resets the form to add mode with level "一等奖", leaves flag9 as it was, and reapplies the
        /// five-award limit.
        /// </summary>
        private void clear() {
            Visibility flag = candidateListControl.flag9.Visibility;
            years.Text = "";
            name.Text = "";
            types.Text = "";
            levels.Text = "一等奖";
            zhengshu.Text = "";
            paiming.Text = "";
            partner.Text = "";
            gongxian.Text = "";
            other.Text = "";

            // Returns the form to add mode.
            xuhao = -1;

            // Emptying the fields above shows flag9; it is put back as it was, so clearing the
            // form alone neither shows nor hides it.
            candidateListControl.flag9.Visibility = flag;

            if (awardLists.Count >= 5)
            {
                input.IsEnabled = false;
            }
            else 
            {
                input.IsEnabled = true;
            }
        }

        private void Del_Click(object sender, RoutedEventArgs e)
        {
            if (list.SelectedItem == null)
            {
                util.MsgUtils.showMyInfo("请选择要删除的奖项信息", util.MsgUtils.INFO);
                return;
            }

            if (util.MsgUtils.showMyConfirm("确认删除选择的项") == util.MsgUtils.OK) 
            {
                candidateListControl.flag9.Visibility = this.Visibility;
                SYNOLOR.entity.AwardList award = (SYNOLOR.entity.AwardList)list.SelectedItem;
                awardLists.Remove(award);

                // Renumbers to 1..n so that every position again equals index plus one, which
                // Up_Click and Down_Click rely on.
                for(int i=0;i<awardLists.Count;i++){
                    awardLists[i].xuhao = i + 1;
                }
                saveFinal();

                // When an award was being edited, the form is reset because its position may now
                // belong to a different award after renumbering.
                if (award.xuhao == xuhao || xuhao != -1) {
                    clear();
                }
            }
        }

        private void Up_Click(object sender, RoutedEventArgs e)
        {
            if (list.SelectedItem == null)
            {
                util.MsgUtils.showMyInfo("请选择要上移的项", util.MsgUtils.INFO);
                return;
            }

            SYNOLOR.entity.AwardList award = (SYNOLOR.entity.AwardList)list.SelectedItem;
            if (award.xuhao == 1) 
            {
                util.MsgUtils.showMyInfo("该项为第一项，不能上移", util.MsgUtils.INFO);
                return;
            }
            candidateListControl.flag9.Visibility = this.Visibility;
            // Leaves edit mode before positions change, so the form cannot point at a moved award.
            clear();
            // Swaps with the previous entry by index. Example: position 3 (index 2) receives the
            // award from index 1, renumbered 3, and the selected award moves to index 1 as
            // position 2.
            awardLists[award.xuhao - 1] = awardLists[award.xuhao - 2];
            awardLists[award.xuhao - 1].xuhao = award.xuhao;
            awardLists[award.xuhao - 2] = award;
            awardLists[award.xuhao - 2].xuhao = award.xuhao - 1;
            saveFinal();
        }

        private void Down_Click(object sender, RoutedEventArgs e)
        {
            if (list.SelectedItem == null)
            {
                util.MsgUtils.showMyInfo("请选择要下移的项", util.MsgUtils.INFO);
                return;
            }

            SYNOLOR.entity.AwardList award = (SYNOLOR.entity.AwardList)list.SelectedItem;
            if (award.xuhao == awardLists.Count)
            {
                util.MsgUtils.showMyInfo("该项为最后一项，不能下移", util.MsgUtils.INFO);
                return;
            }
            candidateListControl.flag9.Visibility = this.Visibility;
            clear();
            // Swaps with the next entry. Example: position 2 (index 1) receives the award from
            // index 2, renumbered 2, and the selected award moves to index 2 as position 3.
            awardLists[award.xuhao - 1] = awardLists[award.xuhao];
            awardLists[award.xuhao - 1].xuhao = award.xuhao;
            awardLists[award.xuhao] = award;
            awardLists[award.xuhao].xuhao = award.xuhao + 1;
            saveFinal();
        }

        private void List_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (list.SelectedItem == null)
            {
                return;
            }
            SYNOLOR.entity.AwardList award = (SYNOLOR.entity.AwardList)list.SelectedItem;
            years.Text = award.year;
            name.Text = award.name;
            types.Text = award.type;
            levels.Text = award.level;
            zhengshu.Text = award.zhengshu;
            paiming.Text = award.paiming;
            partner.Text = award.partner;
            gongxian.Text = award.gongxian;
            other.Text = award.other;

            // Switches the form to edit mode for this award's position.
            xuhao = award.xuhao;

            // Filling the fields above raises the change handlers that show flag9, so it is hidden
            // afterwards; loading an award is not an unsaved change.
            if (candidateListControl != null) {
                candidateListControl.flag9.Visibility = Visibility.Hidden;
            }
        }


        /// <summary>
        /// Replaces all of the candidate's stored awards. They are deleted first, then re-inserted
        /// in list order with position i+1, all in one transaction. If any step fails, it is
        /// rolled back, the stored awards stay as they were and false is returned.
        /// </summary>
        private bool saveData()
        {
            // Paired with util.MsgUtils.enableTrue at the end of saveFinal, which runs whether or
            // not the save succeeded.
            util.MsgUtils.enableFalse();
            OleDbTransaction tran = null;
            object year;
            try
            {
                tran = DBUTils.getCon().BeginTransaction();
                OleDbCommand cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                Sql.deleteCandidateAward(cmd, this.id);

                cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                // First cell of Sql.getYear, written into key "a" of every inserted row.
                year = Sql.getYear(cmd).Rows[0][0];
            }
            catch (Exception)
            {
                tran?.Rollback();
                return false;
            }

            for (int i = 0; i < awardLists.Count; i++) {
                Dictionary<String, String> awardInsert = new Dictionary<string, string>();
                awardInsert.Add("a", year.ToString());
                awardInsert.Add("b", this.id);
                awardInsert.Add("c", this.uuid);
                // Stored positions come from list order, not from each award's xuhao.
                awardInsert.Add("d", (i + 1) + "");
                awardInsert.Add("e", awardLists[i].year);
                awardInsert.Add("f", awardLists[i].name);
                awardInsert.Add("g", awardLists[i].level);
                awardInsert.Add("h", awardLists[i].type);
                awardInsert.Add("i", awardLists[i].paiming);
                awardInsert.Add("j", awardLists[i].zhengshu);
                awardInsert.Add("k", awardLists[i].gongxian);
                awardInsert.Add("l", awardLists[i].partner);
                awardInsert.Add("m", awardLists[i].other);
                try
                {
                    OleDbCommand cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                    Sql.insertCandidateAward(cmd, awardInsert);
                }
                catch (Exception e)
                {
                    tran.Rollback();
                    return false;
                }
            }
            tran.Commit();
            return true;
        }

        /// <summary>
        /// On success the list is reloaded from the database, so awardLists holds the stored rows
        /// and positions.
        /// </summary>
        private void saveFinal(){
            if (saveData())
            {
                candidateListControl.flag9.Visibility = Visibility.Hidden;
                getCandidateAwardList();
                util.MsgUtils.showMyInfo("操作成功", util.MsgUtils.SUCCESS);
            }
            else {
                // Nothing was stored, so the list still differs from the database.
                candidateListControl.flag9.Visibility = Visibility.Visible;
                util.MsgUtils.showMyInfo("操作失败", util.MsgUtils.ERROR);
            }
            util.MsgUtils.enableTrue();
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            if (types.Text.Length > 20)
            {
                util.MsgUtils.showMyInfo("获奖类别名称过长", util.MsgUtils.INFO);
                return;
            }

            if (levels.Text.Length > 10)
            {
                util.MsgUtils.showMyInfo("获奖等级名称过长", util.MsgUtils.INFO);
                return;
            }
            if (paiming.Text.Length > 10)
            {
                util.MsgUtils.showMyInfo("排名名称过长", util.MsgUtils.INFO);
                return;
            }
            // Unlike Temp_Click, saving requires the year and the "other" field.
            if (years.Text == "" || other.Text == "")
            {
                util.MsgUtils.showMyInfo("请将必填项填写完整", util.MsgUtils.INFO);
                return;
            }

            SYNOLOR.entity.AwardList award = new SYNOLOR.entity.AwardList();
            award.xuhao = awardLists.Count + 1;
            award.year = years.Text;
            award.name = name.Text;
            award.type = types.Text;
            award.level = levels.Text;
            award.zhengshu = zhengshu.Text;
            award.paiming = paiming.Text;
            award.partner = partner.Text;
            award.gongxian = gongxian.Text;
            award.other = other.Text;

            if (xuhao == -1)
            {
                if (awardLists.Count >= 5)
                {
                    util.MsgUtils.showMyInfo("最多只能添加5项奖项信息", util.MsgUtils.INFO);
                    return;
                }
                candidateListControl.flag9.Visibility = this.Visibility;
                awardLists.Add(award);
            }
            else
            {
                candidateListControl.flag9.Visibility = this.Visibility;
                for (int i = 0; i < awardLists.Count; i++)
                {
                    if (awardLists[i].xuhao == xuhao)
                    {
                        award.xuhao = xuhao;
                        awardLists[i] = award;
                        break;
                    }
                }
            }
            // clear runs after saveFinal and keeps flag9 as saveFinal left it: hidden on success,
            // visible on failure.
            saveFinal();
            clear();
        }

        private void Reset_Click(object sender, RoutedEventArgs e)
        {
            clear();
            // clear keeps flag9 as it was, so discarding the form hides it here.
            candidateListControl.flag9.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Any text edit in the form marks the award list as having unsaved changes.
        /// </summary>
        private void TextChanged(object sender, TextChangedEventArgs e)
        {
            if (candidateListControl != null) 
            {
                candidateListControl.flag9.Visibility = Visibility.Visible;
            }
        }

        private void SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (candidateListControl != null)
            {
                candidateListControl.flag9.Visibility = Visibility.Visible;
            }
        }

        private void List_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Copies the wheel event as a MouseWheelEvent with this sender as source and raises it
            // on the list.
            MouseWheelEventArgs eventArg =
              new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            eventArg.RoutedEvent = Control.MouseWheelEvent;
            eventArg.Source = sender;
            list.RaiseEvent(eventArg);
        }

        private void Types_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (types.SelectedValue != null && types.SelectedValue.ToString() == "其他（手工填写）")
            {
                // The manual-entry type clears the selection, leaving the text for the user to
                // type.
                types.SelectedValue = null;
            }
            if (candidateListControl != null)
            {
                candidateListControl.flag9.Visibility = Visibility.Visible;
            }
        }

        private void Levels_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The level items are ComboBoxItems, so their value compares as the item's ToString
            // form with the type-name prefix.
            if (levels.SelectedValue != null && levels.SelectedValue.ToString() == "System.Windows.Controls.ComboBoxItem: 其他（手工填写）")
            {
                levels.Text = "";
            }
        }

        private void Edit_Click(object sender, RoutedEventArgs e)
        {
            if (list.SelectedItem == null)
            {
                util.MsgUtils.showMyInfo("请选择要编辑的项", util.MsgUtils.INFO);
                return;
            }
            // Enabled even at five awards, because editing replaces an existing award instead of
            // adding one.
            input.IsEnabled = true;


            SYNOLOR.entity.AwardList award = (SYNOLOR.entity.AwardList)list.SelectedItem;
            years.Text = award.year;
            name.Text = award.name;
            types.Text = award.type;
            levels.Text = award.level;
            zhengshu.Text = award.zhengshu;
            paiming.Text = award.paiming;
            partner.Text = award.partner;
            gongxian.Text = award.gongxian;
            other.Text = award.other;

            xuhao = award.xuhao;

            // Hidden after filling the fields, for the same reason as in List_MouseUp.
            if (candidateListControl != null)
            {
                candidateListControl.flag9.Visibility = Visibility.Hidden;
            }
        }
    }
}
