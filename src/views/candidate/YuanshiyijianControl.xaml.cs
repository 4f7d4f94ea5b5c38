/*
 * Edits one candidate's list of academician nomination opinions. Each entry is an academician
 * picked from a name dropdown, filtered by the chosen department, together with opinion text, and
 * a new entry is refused once the list holds six. Entries live in yuanshiyijianLists and are shown
 * in the list control. Temp_Click changes them only in memory, while Save, Delete, Up and Down go
 * through saveFinal, which rewrites every stored row for the candidate in one transaction and then
 * reloads the list from the database. The field xuhao marks whether the form is adding (-1) or
 * editing the entry with that sequence number, and ysIds keeps used academicians out of the name
 * dropdown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SYNOLOR.entity;
using SYNOLOR.util;

namespace SYNOLOR.views.candidate
{
    public partial class YuanshiyijianControl : UserControl
    {
        private string id; // 当前候选人ID
        private string uuid; // 当前轮次记录id
        private CandidateListControl candidateListControl;
        /// <summary>
        /// Sequence number of the entry loaded into the form for editing, or -1 when the form adds
        /// a new entry; List_MouseUp sets it and clear() resets it.
        /// </summary>
        private int xuhao = -1;

        /// <summary>
        /// In-memory entries in display order; Up_Click and Down_Click index it by xuhao - 1, so
        /// each entry's xuhao must equal its position plus one.
        /// </summary>
        List<YuanshiyijianList> yuanshiyijianLists = new List<YuanshiyijianList>();
        /// <summary>
        /// Academician IDs already in the list, passed to the dropdown query so the same
        /// academician cannot be picked twice; clear() and getYuanshiyijianList rebuild it.
        /// </summary>
        private List<string> ysIds = new List<string>();

        /// <summary>
        /// The parent control is assigned last, so until the constructor ends candidateListControl
        /// is null, which is why the selection and text handlers check it before touching flag15.
        /// </summary>
        public YuanshiyijianControl(string ID, string UUID, CandidateListControl candidateListControl)
        {
            InitializeComponent();
            this.id = ID;
            this.uuid = UUID;
            this.getYuanshiyijianList();
            this.initXuebu();
            this.candidateListControl = candidateListControl;
        }

        /// <summary>
        /// 加载学部下拉列表
        /// </summary>
        private void initXuebu()
        {
            // Binds the department dropdown to the query's DataView, so SelectedValue is the row's
            // ID and Text is its 名称 column.
            this.xuebuList.ItemsSource = Sql.getValidXuebu(DBUTils.getCon().CreateCommand()).DefaultView;
            this.xuebuList.SelectedValuePath = "ID";
            this.xuebuList.DisplayMemberPath = "名称";
            this.xuebuList.SelectionChanged += XuebuList_SelectionChanged;
        }

        /// <summary>
        /// Also fires when clear() sets SelectedIndex to -1; SelectedValue is then null, so the
        /// name list is not reloaded, but flag15 is still shown.
        /// </summary>
        private void XuebuList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.xuebuList.SelectedValue != null)
            {
                this.getYuanshi(this.xuebuList.SelectedValue.ToString());
            }
            if (this.candidateListControl != null)
            {
                this.candidateListControl.flag15.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 填充院士下拉框
        /// </summary>
        /// <param name="id"></param>
        private void getYuanshi(string id)
        {
            // 判断是否存在正在编辑的数据，如果有，则移除其中的院士数据
            if (this.list.SelectedItem != null)
            {
                YuanshiyijianList yuanshiyijianList = (YuanshiyijianList)this.list.SelectedItem;
                // The edited entry's own academician must stay selectable, otherwise List_MouseUp
                // could not reselect it in nameList; the ID stays out of ysIds until clear() or a
                // reload rebuilds the set.
                this.ysIds.Remove(yuanshiyijianList.yuanshiId);
            }

            List<DropDownList> list = new List<DropDownList>();
            DataTable dt;
            // With no used IDs the unfiltered query is used; otherwise already chosen academicians
            // are excluded from the department's names.
            if (this.ysIds.Count > 0)
            {
                dt = Sql.getYuanshiByXuebuId1(DBUTils.getCon().CreateCommand(), id, this.ysIds);
            }
            else { 
                dt = Sql.getYuanshiByXuebuId(DBUTils.getCon().CreateCommand(), id);
            }
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DropDownList commonObj = new DropDownList();
                commonObj.ID = dt.Rows[i]["ID"].ToString();
                commonObj.名称 = dt.Rows[i]["姓名"].ToString();
                list.Add(commonObj);
            }
            // Replacing ItemsSource drops the previous name selection, so callers set
            // nameList.SelectedValue only after this returns.
            this.nameList.ItemsSource = list;
            this.nameList.SelectedValuePath = "ID";
            this.nameList.DisplayMemberPath = "名称";
        }

        /// <summary>
        /// 加载院士提名信息
        /// </summary>
        private void getYuanshiyijianList()
        {
            // Counts entries whose academician lookup returned no row, so one message covers them
            // all after the loop.
            int index = 0;
            this.ysIds = new List<string>();
            this.yuanshiyijianLists = new List<YuanshiyijianList>();
            DataTable dt = Sql.getTMYS(DBUTils.getCon().CreateCommand(), this.id);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                YuanshiyijianList yuanshiyijianList = new YuanshiyijianList();
                // Columns are read by position from the query result: 7 academician ID, 8
                // department ID, 10 opinion, 6 sequence number.
                yuanshiyijianList.yuanshiId = dt.Rows[i][7].ToString(); // 院士ID
                yuanshiyijianList.xuebuId = dt.Rows[i][8].ToString(); // 学部ID
                yuanshiyijianList.yijian = dt.Rows[i][10].ToString(); // 意见
                yuanshiyijianList.xuhao = Convert.ToInt32(dt.Rows[i][6].ToString()); // 序号
                yuanshiyijianList.xuebu = Sql.getXuebuById(DBUTils.getCon().CreateCommand(), yuanshiyijianList.xuebuId).Rows[0][1].ToString(); // 学部

                DataTable dt_ys = Sql.getYuanshiById(DBUTils.getCon().CreateCommand(), yuanshiyijianList.yuanshiId);
                // An entry whose academician is not found keeps an empty name and is left out of
                // ysIds, but it still stays in the list and is written back on the next save.
                if (dt_ys.Rows.Count != 0)
                {
                    yuanshiyijianList.name = dt_ys.Rows[0][2].ToString(); // 姓名
                    this.ysIds.Add(yuanshiyijianList.yuanshiId);
                }
                else
                {
                    index++;
                }
                this.yuanshiyijianLists.Add(yuanshiyijianList);
            }
            // A new list object is assigned each time, so the bound control shows the reloaded
            // entries.
            this.list.ItemsSource = this.yuanshiyijianLists;
            if (index != 0)
            {
                MsgUtils.showMyInfo("检测到数据中存在没有提名权限的院士", MsgUtils.INFO);
            }
        }

        /// <summary>
        /// 暂存数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Temp_Click(object sender, RoutedEventArgs e)
        {
            if (this.xuebuList.SelectedValue == null || this.nameList.SelectedValue == null)
            {
                MsgUtils.showMyInfo("带*的项为必填项", MsgUtils.INFO);
                return;
            }
            // As in Save_Click, this limit applies only when a new entry is added.
            if (this.xuhao == -1 && this.yuanshiyijianLists.Count >= 6)
            {
                MsgUtils.showMyInfo("院士最多只能选择6位", MsgUtils.INFO);
                return;
            }
            this.candidateListControl.flag15.Visibility = Visibility.Visible;

            YuanshiyijianList list = new YuanshiyijianList();
            // A new entry gets the next number, e.g. with 3 entries it becomes 4; in edit mode it
            // is overwritten with the edited entry's number below.
            list.xuhao = this.yuanshiyijianLists.Count + 1;
            list.xuebu = this.xuebuList.Text;
            list.xuebuId = this.xuebuList.SelectedValue.ToString();
            list.yuanshiId = this.nameList.SelectedValue.ToString();
            list.name = this.nameList.Text;
            list.yijian = this.yijian.Text;

            if (this.xuhao == -1)
            {
                this.yuanshiyijianLists.Add(list);
            }
            else
            {
                // Edit mode replaces the entry whose number matches xuhao in place, keeping its
                // position and number.
                for (int i = 0; i < this.yuanshiyijianLists.Count; i++)
                {
                    if (this.yuanshiyijianLists[i].xuhao == this.xuhao)
                    {
                        list.xuhao = this.xuhao;
                        this.yuanshiyijianLists[i] = list;
                        break;
                    }
                }
            }
            // List<T> raises no change notifications, so the source is cleared and reassigned to
            // make the control redraw the added or replaced entry.
            this.list.ItemsSource = null;
            this.list.ItemsSource = this.yuanshiyijianLists;

            this.clear();
            // The staged entry is not stored yet, so flag15 is shown again after clear() hid it.
            this.candidateListControl.flag15.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 清空页面
        /// </summary>
        private void clear()
        {
            // Changing the selection here triggers XuebuList_SelectionChanged, which shows flag15;
            // the Hidden assignment at the end of this method comes later and wins.
            this.xuebuList.SelectedIndex = -1;
            this.nameList.ItemsSource = null;
            this.xuhao = -1;
            this.ysIds = new List<string>();
            // Rebuilt from every entry, including any whose academician was not found, which
            // undoes the removal made by getYuanshi while editing.
            for (int i = 0; i < this.yuanshiyijianLists.Count; i++)
            {
                this.ysIds.Add(this.yuanshiyijianLists[i].yuanshiId);
            }
            this.list.SelectedItem = null;
            this.candidateListControl.flag15.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Del_Click(object sender, RoutedEventArgs e)
        {
            if (this.list.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请选择要删除的院士提名意见信息", MsgUtils.INFO);
                return;
            }
            if (MsgUtils.showMyConfirm("确认删除选择的项") == MsgUtils.OK)
            {
                this.candidateListControl.flag15.Visibility = Visibility.Visible;

                YuanshiyijianList list = (YuanshiyijianList)this.list.SelectedItem;
                // Remaining entries are renumbered from 1, e.g. deleting number 2 of 4 turns the
                // old 3 and 4 into 2 and 3; saveFinal then stores the list and reloads it.
                this.yuanshiyijianLists.Remove(list);
                for (int i = 0; i < this.yuanshiyijianLists.Count; i++)
                {
                    this.yuanshiyijianLists[i].xuhao = i + 1;
                }
                this.saveFinal();
            }
        }

        /// <summary>
        /// 向上移
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Up_Click(object sender, RoutedEventArgs e)
        {
            if (this.list.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请选择要上移的项", MsgUtils.INFO);
                return;
            }
            YuanshiyijianList list = (YuanshiyijianList)this.list.SelectedItem;
            if (list.xuhao == 1)
            {
                MsgUtils.showMyInfo("该项为第一项，不能上移", MsgUtils.INFO);
                return;
            }
            this.candidateListControl.flag15.Visibility = Visibility.Visible;
            // clear() deselects the row, but the selected entry is already held in the local
            // variable, so the swap below still works.
            this.clear();
            // Swaps the selected entry with the one above and exchanges their numbers, e.g. for
            // xuhao 3 the entry at index 1 moves to index 2 as number 3 and the selected one moves
            // to index 1 as number 2.
            this.yuanshiyijianLists[list.xuhao - 1] = this.yuanshiyijianLists[list.xuhao - 2];
            this.yuanshiyijianLists[list.xuhao - 1].xuhao = list.xuhao;
            this.yuanshiyijianLists[list.xuhao - 2] = list;
            this.yuanshiyijianLists[list.xuhao - 2].xuhao = list.xuhao - 1;
            this.saveFinal();
        }

        /// <summary>
        /// 向下移
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Down_Click(object sender, RoutedEventArgs e)
        {
            if (this.list.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请选择要下移的项", MsgUtils.INFO);
                return;
            }
            YuanshiyijianList list = (YuanshiyijianList)this.list.SelectedItem;
            if (list.xuhao == this.yuanshiyijianLists.Count)
            {
                MsgUtils.showMyInfo("该项为最后一项，不能下移", MsgUtils.INFO);
                return;
            }
            this.candidateListControl.flag15.Visibility = Visibility.Visible;
            this.clear();
            // Mirror of Up_Click, e.g. for xuhao 2 of 3 the entry at index 2 moves to index 1 as
            // number 2 and the selected one moves to index 2 as number 3.
            this.yuanshiyijianLists[list.xuhao - 1] = this.yuanshiyijianLists[list.xuhao];
            this.yuanshiyijianLists[list.xuhao - 1].xuhao = list.xuhao;
            this.yuanshiyijianLists[list.xuhao] = list;
            this.yuanshiyijianLists[list.xuhao].xuhao = list.xuhao + 1;
            this.saveFinal();
        }

        /// <summary>
        /// 数据管理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void List_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (this.list.SelectedItem == null)
            {
                return;
            }
            YuanshiyijianList list = (YuanshiyijianList)this.list.SelectedItem;
            // Setting the department may fire its handler, but that does not reload names when the
            // department is unchanged, so getYuanshi is called directly; the entry is still
            // selected, so its academician is not filtered out.
            this.xuebuList.SelectedValue = list.xuebuId;
            this.getYuanshi(list.xuebuId);
            this.nameList.SelectedValue = list.yuanshiId;
            this.yijian.Text = list.yijian;
            // From here on, Temp and Save replace this entry instead of adding one.
            this.xuhao = list.xuhao;
            // Runs last because setting the department, name and opinion text above fire handlers
            // that show flag15.
            this.candidateListControl.flag15.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <returns></returns>
        private bool saveData()
        {
            // Paired with MsgUtils.enableTrue() at the end of saveFinal, which runs whether or not
            // saving succeeds.
            MsgUtils.enableFalse();
            // Every row for the candidate is deleted and the whole list is written again, in one
            // transaction that is rolled back if any step fails. An empty list therefore leaves no
            // rows.
            OleDbTransaction tran = DBUTils.getCon().BeginTransaction();
            try
            {
                OleDbCommand cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                Sql.deleteYuanshiyijian(cmd, this.id);

                cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                // The year is read once inside the transaction and written on every inserted row.
                string year = Sql.getYear(cmd).Rows[0][0].ToString();
                for (int i = 0; i < this.yuanshiyijianLists.Count; i++)
                {
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    dic.Add("a", year);
                    dic.Add("b", this.id);
                    dic.Add("c", this.uuid);
                    // The stored sequence number comes from list position, not the entry's xuhao,
                    // so saved rows are always numbered 1 to n.
                    dic.Add("d", (i + 1).ToString());
                    dic.Add("e", this.yuanshiyijianLists[i].yuanshiId);
                    dic.Add("f", this.yuanshiyijianLists[i].xuebuId);
                    dic.Add("g", this.yuanshiyijianLists[i].yijian);
                    dic.Add("h", this.yuanshiyijianLists[i].name);
                    cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                    Sql.insertYuanshiyijian(cmd, dic);
                }
                tran.Commit();
            }
            catch (Exception)
            {
                // Errors are turned into a false result; an exception thrown before the try, such
                // as from BeginTransaction, reaches the catch in saveFinal instead.
                tran.Rollback();
                return false;
            }
            return true;
        }

        /// <summary>
        /// 成功保存提示
        /// </summary>
        private void saveFinal()
        {
            try
            {
                // On failure clear() is skipped, so the form keeps its fields and edit mode, but
                // the list is still reloaded below.
                if (this.saveData())
                {
                    this.clear();
                    MsgUtils.showMyInfo("操作成功", MsgUtils.SUCCESS);
                }
                else
                {
                    MsgUtils.showMyInfo("操作失败", MsgUtils.ERROR);
                }
            }
            catch (Exception)
            {
                MsgUtils.showMyInfo("操作失败", MsgUtils.ERROR);
            }
            // Always reloads from the database, so after a failed save any staged or unsaved
            // in-memory changes are replaced by the stored rows.
            this.getYuanshiyijianList();
            MsgUtils.enableTrue();
        }

        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Save_Click(object sender, RoutedEventArgs e)
        {
            if (this.xuebuList.SelectedValue == null || this.nameList.SelectedValue == null)
            {
                MsgUtils.showMyInfo("带*的项为必填项", MsgUtils.INFO);
                return;
            }
            this.candidateListControl.flag15.Visibility = Visibility.Visible;

            YuanshiyijianList list = new YuanshiyijianList();
            list.xuhao = this.yuanshiyijianLists.Count + 1;
            list.xuebu = this.xuebuList.Text;
            list.xuebuId = this.xuebuList.SelectedValue.ToString();
            list.yuanshiId = this.nameList.SelectedValue.ToString();
            list.name = this.nameList.Text;
            list.yijian = this.yijian.Text;

            // The six-entry limit is checked only when adding; editing one of six entries is
            // allowed.
            if (this.xuhao == -1)
            {
                if (this.yuanshiyijianLists.Count >= 6)
                {
                    MsgUtils.showMyInfo("院士最多只能选择6位", MsgUtils.INFO);
                    return;
                }
                this.yuanshiyijianLists.Add(list);
            }
            else
            {
                for (int i = 0; i < this.yuanshiyijianLists.Count; i++)
                {
                    if (this.yuanshiyijianLists[i].xuhao == this.xuhao)
                    {
                        list.xuhao = this.xuhao;
                        this.yuanshiyijianLists[i] = list;
                        break;
                    }
                }
            }

            // Persists the whole list, so entries staged earlier with Temp_Click are saved here
            // too.
            this.saveFinal();
        }

        /// <summary>
        /// 重置按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Reset_Click(object sender, RoutedEventArgs e)
        {
            this.clear();
        }

        /// <summary>
        /// Any change to the name or opinion shows flag15; the null check covers events raised
        /// before the constructor has set the parent control.
        /// </summary>
        private void NameList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.candidateListControl != null)
            {
                this.candidateListControl.flag15.Visibility = Visibility.Visible;
            }
        }

        private void Yijian_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.candidateListControl != null)
            {
                this.candidateListControl.flag15.Visibility = Visibility.Visible;
            }
        }

    }
}
