/*
 * Keeps a candidate's list of up to ten paper and monograph entries in memory in essayLists, shows
 * it in the list control, and stores it in the database. The constructor fills the year and rank
 * pickers, then loads the stored rows for the candidate id. The form either adds a new entry or
 * replaces the one whose position is held in xuhao. Save, Delete, Up and Down then call saveFinal,
 * which rewrites every stored row for the candidate in one transaction and reloads the list.
 * Deleting and reordering index the list by each entry's xuhao, so they rely on it equalling the
 * entry's 1-based position. The parent's flag11 element is shown whenever the form or list may
 * differ from what was last stored.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace SYNOLOR.views.candidate
{
    /// <summary>
    /// 论文专著界面
    /// </summary>
    public partial class EssayControl : UserControl
    {
        /// <summary>
        /// Candidate id, used to load and delete this candidate's rows and written into every
        /// inserted row.
        /// </summary>
        private String id;
        /// <summary>
        /// Written into every inserted row as field "c"; not otherwise used here.
        /// </summary>
        private String uuid;
        /// <summary>
        /// Parent list control whose flag11 element marks unsaved changes. The change handlers
        /// check it for null, but the button handlers and clear use it directly, so those assume it
        /// is set.
        /// </summary>
        private CandidateListControl control;
        /// <summary>
        /// 1-based position of the entry loaded into the form for editing, or -1 when the form
        /// holds a new entry.
        /// </summary>
        private int xuhao = -1;
        /// <summary>
        /// In-memory entries in display order; each entry's xuhao is its position in this list.
        /// </summary>
        private List<entity.EssayList> essayLists = new List<entity.EssayList>();

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="id"></param>
        /// <param name="uuid"></param>
        public EssayControl(String id, String uuid, CandidateListControl control)
        {
            // Must run first, because the init methods and the list load set properties on the
            // named controls it creates.
            InitializeComponent();
            this.id = id;
            this.uuid = uuid;
            this.control = control;
            initYears();
            initPaiming();
            getCandidateEssayList();
        }

        /// <summary>
        /// 绑定表格
        /// </summary>
        private void getCandidateEssayList()
        {
            //清空列表
            essayLists = new List<entity.EssayList>();
            //读取数据
            System.Data.DataTable dt = Sql.getCandidateEssayList(DBUTils.getCon().CreateCommand(), id);
            // Reads columns by position: column 6 is the sequence number and columns 7 to 15 are
            // the entry fields. Convert.ToInt32 throws if column 6 does not hold an integer
            // string.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                entity.EssayList essay = new entity.EssayList();
                essay.year = dt.Rows[i][7].ToString();
                essay.name = dt.Rows[i][8].ToString();
                essay.paiming = dt.Rows[i][9].ToString();
                essay.partner = dt.Rows[i][10].ToString();
                essay.xuhao = Convert.ToInt32(dt.Rows[i][6].ToString());
                essay.tongxun = dt.Rows[i][11].ToString();
                essay.first = dt.Rows[i][12].ToString();
                essay.kanwu = dt.Rows[i][13].ToString();
                essay.other = dt.Rows[i][14].ToString();
                essay.gongxian = dt.Rows[i][15].ToString();
                essayLists.Add(essay);
            }
            // A new list instance is assigned here, so the view always rebinds to the reloaded
            // entries.
            list.ItemsSource = essayLists;
            // At ten entries the input panel is disabled so nothing more can be added. Edit_Click
            // enables it again, because an edit replaces an entry rather than adding one.
            if (essayLists.Count >= 10)
            {
                input.IsEnabled = false;
            }
            else
            {
                input.IsEnabled = true;
            }
        }

        /// <summary>
        /// 初始化名次
        /// </summary>
        private void initPaiming()
        {
            // Builds 100 choices by prefixing "第" to the first 100 strings from createHZ, then
            // appends element 100 without the prefix. createHZ must return at least 101 strings or
            // the indexing throws.
            String[] hzList = util.StringUtils.createHZ();
            List<String> zimuList = new List<string>();
            for (int i = 0; i < 100; i++)
            {
                zimuList.Add("第" + hzList[i]);
            }
            zimuList.Add(hzList[100]);
            paiming.ItemsSource = zimuList;
            //添加选择项切换监听
            this.paiming.SelectionChanged += Paiming_SelectionChanged;
        }

        /// <summary>
        /// 排名输入框选择监听
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Paiming_SelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            // Any rank selection marks the form as changed.
            if (this.control != null)
            {
                this.control.flag11.Visibility = Visibility.Visible;
            }
            //判断是否选择 手工填写
            if (this.paiming.SelectedValue!=null &&  this.paiming.SelectedValue.ToString() == "（手工填写）")
            {
                // Choosing "（手工填写）" clears both the selection and the text, so the editable box is
                // left empty for the user to type a rank.
                this.paiming.SelectedValue = null;
                this.paiming.Text = "";
            }
        }

        /// <summary>
        /// 初始化年份
        /// </summary>
        private void initYears()
        {
            List<int> yearList = new List<int>();
            DateTime dt = DateTime.Now;
            // Lists years from next year down to 1949 in descending order, which gives Year - 1947
            // items for the current year.
            for (int i = dt.Year + 1; i >= 1949; i--)
            {
                yearList.Add(i);
            }
            years.ItemsSource = yearList;
        }

        /// <summary>
        /// 添加论文专著信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Temp_Click(Object sender, RoutedEventArgs e)
        {
            // Year and title are required, as in Save_Click.
            if (this.years.Text == "" || this.name.Text == "")
            {
                util.MsgUtils.showMyInfo("请将必填项填写完整", util.MsgUtils.INFO);
                return;
            }
            // The rank text is limited to 10 characters.
            if (this.paiming.Text.Length > 10)
            {
                util.MsgUtils.showMyInfo("排名名称过长", util.MsgUtils.INFO);
                return;
            }
            // A new entry takes the next position, Count + 1. When an entry is being edited, the
            // loop below overwrites this with the edited entry's xuhao.
            entity.EssayList temp = new entity.EssayList();
            //确定序号
            temp.xuhao = this.essayLists.Count + 1;
            //组合对象
            temp.year = this.years.Text;
            temp.name = this.name.Text;
            temp.kanwu = this.kanwu.Text;
            temp.paiming = this.paiming.Text;
            temp.partner = this.partner.Text;
            temp.tongxun = this.tongxun.Text;
            temp.first = this.first.Text;
            temp.gongxian = this.gongxian.Text;
            temp.other = this.other.Text;
            // With xuhao at -1 the form adds an entry; otherwise it replaces the entry at that
            // position. Nothing is saved to the database here.
            if (xuhao == -1)
            {
                //添加
                if (essayLists.Count >= 10)
                {
                    util.MsgUtils.showMyInfo("最多只能添加10项论文著作信息", util.MsgUtils.INFO);
                    return;
                }
                this.control.flag11.Visibility = Visibility.Visible;
                this.essayLists.Add(temp);
            }
            else
            {
                //修改
                this.control.flag11.Visibility = Visibility.Visible;
                // Finds the edited entry by xuhao and puts the new object in its slot, keeping its
                // position. The loop stops at the first match.
                for (int i = 0; i < essayLists.Count; i++)
                {
                    if (essayLists[i].xuhao == xuhao)
                    {
                        temp.xuhao = xuhao;
                        essayLists[i] = temp;
                        break;
                    }
                }
            }
            // ItemsSource is set to null first because List<T> raises no change notifications.
            // Assigning the same instance again would not refresh the view.
            list.ItemsSource = null;
            list.ItemsSource = essayLists;
            // Resets the form and xuhao, and checks the ten-entry limit again.
            clear();
        }

        /// <summary>
        /// 重置
        /// </summary>
        private void clear()
        {
            // Setting Text in the lines below raises the change handlers, so the marker's current
            // state is kept here and put back afterwards.
            Visibility flag = this.control.flag11.Visibility;
            this.years.Text = "";
            this.name.Text = "";
            this.kanwu.Text = "";
            this.kanwu.Text = "";
            // The flag box returns to "否" rather than to empty.
            this.tongxun.Text = "否";
            this.paiming.Text = "";
            this.partner.Text = "";
            this.gongxian.Text = "";
            this.other.Text = "";
            this.first.Text = "";
            // -1 makes the next submission add a new entry.
            xuhao = -1;
            // Setting the Text properties above has raised the change handlers that show the
            // unsaved-changes marker; it is put back as it was, so clearing the form alone neither
            // shows nor hides it.
            this.control.flag11.Visibility = flag;
            // Applies the same ten-entry rule as getCandidateEssayList.
            if (essayLists.Count >= 10)
            {
                input.IsEnabled = false;
            }
            else
            {
                input.IsEnabled = true;
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Del_Click(Object sender, RoutedEventArgs e)
        {
            // A list item must be selected before it can be deleted.
            if (this.list.SelectedItem == null)
            {
                util.MsgUtils.showMyInfo("请选择要删除的论文专著信息", util.MsgUtils.INFO);
                return;
            }
            //弹窗二次确认
            if (util.MsgUtils.showMyConfirm("确认删除选择项") == util.MsgUtils.OK)
            {
                this.control.flag11.Visibility = Visibility.Visible;
                entity.EssayList temp = (entity.EssayList)this.list.SelectedItem;
                // Removes the selected object itself, by reference.
                this.essayLists.Remove(temp);
                //修订序号
                for (int i = 0; i < this.essayLists.Count; i++)
                {
                    // Renumbers so that each xuhao equals its index + 1. For example, deleting
                    // entry 2 of 4 turns entries 3 and 4 into 2 and 3.
                    this.essayLists[i].xuhao = i + 1;
                }
                //删除完毕即保存
                saveFinal();
                if (temp.xuhao == this.xuhao || this.xuhao != -1)
                {
                    clear();
                }
            }
        }

        /// <summary>
        /// 上移
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Up_Click(Object sender, RoutedEventArgs e)
        {
            if (this.list.SelectedItem == null)
            {
                util.MsgUtils.showMyInfo("请选择要上移的项", util.MsgUtils.INFO);
                return;
            }
            entity.EssayList temp = (entity.EssayList)this.list.SelectedItem;
            // The first entry cannot move up.
            if (temp.xuhao == 1)
            {
                util.MsgUtils.showMyInfo("该项为第一项，不能上移", util.MsgUtils.INFO);
                return;
            }
            this.control.flag11.Visibility = Visibility.Visible;
            // Clearing first resets xuhao, so the form no longer points at a position that is
            // about to change.
            clear();
            //开始变序
            this.essayLists[temp.xuhao - 1] = this.essayLists[temp.xuhao - 2];
            this.essayLists[temp.xuhao - 1].xuhao = temp.xuhao;
            this.essayLists[temp.xuhao - 2] = temp;
            this.essayLists[temp.xuhao - 2].xuhao = (temp.xuhao - 1);
            saveFinal();
        }

        /// <summary>
        /// 下移
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Down_Click(Object sender, RoutedEventArgs e)
        {
            if (this.list.SelectedItem == null)
            {
                util.MsgUtils.showMyInfo("请选择要下移的项", util.MsgUtils.INFO);
                return;
            }
            entity.EssayList temp = (entity.EssayList)this.list.SelectedItem;
            // The last entry cannot move down.
            if (temp.xuhao == this.essayLists.Count)
            {
                util.MsgUtils.showMyInfo("该项为最后一项，不能下移", util.MsgUtils.INFO);
                return;
            }
            this.control.flag11.Visibility = Visibility.Visible;
            clear();
            // With temp.xuhao = 2, the entry at index 2 moves to index 1 and is renumbered 2, and
            // temp moves to index 2 as 3.
            this.essayLists[temp.xuhao - 1] = this.essayLists[temp.xuhao];
            this.essayLists[temp.xuhao - 1].xuhao = temp.xuhao;
            this.essayLists[temp.xuhao] = temp;
            this.essayLists[temp.xuhao].xuhao = (temp.xuhao + 1);
            saveFinal();
        }

        /// <summary>
        /// 列表鼠标抬起事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void List_MouseUp(Object sender, MouseButtonEventArgs e)
        {
            // Clicking an entry loads it into the form for editing.
            if (this.list.SelectedItem == null)
            {
                return;
            }
            entity.EssayList temp = (entity.EssayList)this.list.SelectedItem;
            this.years.Text = temp.year;
            this.name.Text = temp.name;
            this.first.Text = temp.first;
            this.tongxun.Text = temp.tongxun;
            this.kanwu.Text = temp.kanwu;
            this.paiming.Text = temp.paiming;
            this.partner.Text = temp.partner;
            this.gongxian.Text = temp.gongxian;
            this.other.Text = temp.other;
            this.xuhao = temp.xuhao;
            // Loading the form raised the change handlers, so the marker is collapsed afterwards.
            // A freshly loaded entry counts as unchanged.
            this.control.flag11.Visibility = Visibility.Collapsed;
        }


        /// <summary>
        /// 将数据保存进数据库
        /// </summary>
        /// <returns></returns>
        private Boolean saveData()
        {
            //禁用确认提示框
            util.MsgUtils.enableFalse();
            // The delete and the inserts run in one transaction, so a failure leaves the stored
            // rows as they were.
            OleDbTransaction tran = null;
            String year;
            try
            {
                // Every command below is enlisted in this transaction through cmd.Transaction.
                tran = DBUTils.getCon().BeginTransaction();
                //根据候选人ID先删除该候选人的论文专著信息
                OleDbCommand cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                // Deletes all of the candidate's stored entries first, then inserts the whole list
                // again, so the stored order matches the list order.
                Sql.deleteCandidateEssay(cmd, this.id);
                cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                // Reads the value in the first row and first column of Sql.getYear; it is written
                // into every row as field "a".
                year = Sql.getYear(cmd).Rows[0][0].ToString();
            }
            catch (Exception)
            {
                // tran is still null if BeginTransaction itself threw.
                tran?.Rollback();
                return false;
            }
            for (int i = 0; i < this.essayLists.Count; i++)
            {
                Dictionary<string, string> map = new Dictionary<string, string>();
                map.Add("a", year);
                map.Add("b", this.id);
                map.Add("c", this.uuid);
                // Field "d" is the list position i + 1, not the entry's xuhao field. With an empty
                // list nothing is inserted, and the commit leaves the candidate with no entries.
                map.Add("d", ((i + 1).ToString()));
                map.Add("e", this.essayLists[i].year);
                map.Add("f", this.essayLists[i].name);
                map.Add("g", this.essayLists[i].paiming);
                map.Add("h", this.essayLists[i].partner);
                map.Add("i", this.essayLists[i].tongxun);
                map.Add("j", this.essayLists[i].first);
                map.Add("k", this.essayLists[i].kanwu);
                map.Add("l", this.essayLists[i].other);
                map.Add("m", this.essayLists[i].gongxian);
                try
                {
                    OleDbCommand cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                    Sql.insertCandidateEssay(cmd, map);
                }
                catch (Exception ex)
                {
                    // Rolling back restores the rows deleted above and drops those inserted so far.
                    tran.Rollback();
                    return false;
                }
            }
            // Commits only after every insert has succeeded.
            tran.Commit();
            return true;
        }

        /// <summary>
        /// 保存操作的最终步骤
        /// </summary>
        private void saveFinal()
        {
            // saveData turns the confirmation prompt off and never turns it back on. That is done
            // by enableTrue at the end of this method, on both outcomes. On success the list is
            // reloaded from the stored rows.
            if (saveData())
            {
                //重新加载刷新list
                getCandidateEssayList();
                // The stored rows now match the list, so the marker is hidden.
                this.control.flag11.Visibility = Visibility.Collapsed;
                util.MsgUtils.showMyInfo("操作成功", util.MsgUtils.SUCCESS);
            }
            else
            {
                // Nothing was stored, so the list still differs from the database.
                this.control.flag11.Visibility = Visibility.Visible;
                util.MsgUtils.showMyInfo("操作失败", util.MsgUtils.ERROR);
            }
            //开启确认框弹窗
            util.MsgUtils.enableTrue();
        }

        /// <summary>
        /// 保存单个候选人论文专著信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Save_Click(Object sender, RoutedEventArgs e)
        {
            // Uses the same checks and the same add or replace logic as Temp_Click, but stores the
            // result with saveFinal.
            if (this.years.Text == "" || this.name.Text == "" )
            {
                util.MsgUtils.showMyInfo("请将必填项填写完整", util.MsgUtils.INFO);
                return;
            }
            if (this.paiming.Text.Length > 10)
            {
                util.MsgUtils.showMyInfo("排名名称过长(应小于等于10字)", util.MsgUtils.INFO);
                return;
            }
            entity.EssayList temp = new entity.EssayList();
            //确定序号
            temp.xuhao = this.essayLists.Count + 1;
            //组合对象
            temp.year = this.years.Text;
            temp.name = this.name.Text;
            temp.kanwu = this.kanwu.Text;
            temp.paiming = this.paiming.Text;
            temp.partner = this.partner.Text;
            temp.tongxun = this.tongxun.Text;
            temp.first = this.first.Text;
            temp.gongxian = this.gongxian.Text;
            temp.other = this.other.Text;
            if (xuhao == -1)
            {
                //添加
                if (essayLists.Count >= 10)
                {
                    util.MsgUtils.showMyInfo("最多只能添加10项论文著作信息", util.MsgUtils.INFO);
                    return;
                }
                this.control.flag11.Visibility = Visibility.Visible;
                this.essayLists.Add(temp);
            }
            else
            {
                //修改
                this.control.flag11.Visibility = Visibility.Visible;
                for (int i = 0; i < essayLists.Count; i++)
                {
                    if (essayLists[i].xuhao == xuhao)
                    {
                        temp.xuhao = xuhao;
                        essayLists[i] = temp;
                        break;
                    }
                }
            }
            // Stores the list and reloads it, then resets the form to add mode.
            saveFinal();
            clear();
        }

        /// <summary>
        /// INPUT监听
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextChanged(Object sender, TextChangedEventArgs e)
        {
            // Any text edit marks the form as changed.
            if (this.control != null)
            {
                this.control.flag11.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// COMBO监听
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            // Any picker selection marks the form as changed.
            if (this.control != null)
            {
                this.control.flag11.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 排名输入框按键监听
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Paiming_KeyUp(Object sender, KeyEventArgs e)
        {
            // Key presses in the rank box also mark the form as changed.
            if (this.control != null)
            {
                this.control.flag11.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 重置按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Reset_Click(Object sender, RoutedEventArgs e)
        {
            // clear puts the marker back as it was, so Reset collapses it explicitly afterwards.
            clear();
            this.control.flag11.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 解决滚轮被吃
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void List_PreviewMouseWheel(Object sender, MouseWheelEventArgs e)
        {
            // Copies the wheel event and raises it again on list as a MouseWheel event, with the
            // sender as its source.
            var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            eventArg.RoutedEvent = UIElement.MouseWheelEvent;
            eventArg.Source = sender;
            list.RaiseEvent(eventArg);
        }

        /// <summary>
        /// 编辑按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Edit_Click(Object sender, RoutedEventArgs e)
        {
            if (this.list.SelectedItem == null)
            {
                util.MsgUtils.showMyInfo("请选择要编辑的项", util.MsgUtils.INFO);
                return;
            }
            // Enabled even at ten entries, because an edit replaces an entry and does not add one.
            this.input.IsEnabled = true;
            entity.EssayList temp = (entity.EssayList)this.list.SelectedItem;
            this.years.Text = temp.year;
            this.name.Text = temp.name;
            this.first.Text = temp.first;
            this.tongxun.Text = temp.tongxun;
            this.kanwu.Text = temp.kanwu;
            this.paiming.Text = temp.paiming;
            this.partner.Text = temp.partner;
            this.gongxian.Text = temp.gongxian;
            this.other.Text = temp.other;
            // Records the position that Save_Click and Temp_Click will replace.
            this.xuhao = temp.xuhao;
            this.control.flag11.Visibility = Visibility.Collapsed;
        }
    }
}
