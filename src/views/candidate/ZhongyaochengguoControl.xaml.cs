/*
 * A WPF control that edits a list of at most five records for one candidate. Rows are loaded from
 * the database into chengguoLists, which backs the list box; the form fields either append a new
 * record or replace the one being edited. Delete, move up, move down and Save_Click rewrite every
 * stored row and then reload, while Temp_Click only changes the in-memory list. The field xuhao
 * switches the form between add and edit mode. The parent's flag12 element is shown on any unsaved
 * change and hidden after a reset, a successful save or loading an item into the form.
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
using System.Windows.Input;

namespace SYNOLOR.views.candidate
{
    public partial class ZhongyaochengguoControl : UserControl
    {
        /// <summary>
        /// Candidate key: used to load and delete rows, and stored with each inserted row.
        /// </summary>
        private string id;

        /// <summary>
        /// Only written into each inserted row; never read back here.
        /// </summary>
        private string uuid;

        private CandidateListControl control;

        /// <summary>
        /// -1 means the form adds a new record; otherwise it is the 1-based position of the record
        /// being edited. List_MouseUp and Edit_Click set it, and clear resets it.
        /// </summary>
        private int xuhao = -1;

        /// <summary>
        /// Each item's xuhao is meant to equal its index + 1: loading, deleting and moving all keep
        /// this, and Up_Click and Down_Click index the list by it.
        /// </summary>
        private List<ZhongyaochengguoList> chengguoLists = new List<ZhongyaochengguoList>();

        /// <summary>
        /// Loads stored rows at once, so the database connection must be usable when the control is
        /// built.
        /// </summary>
        public ZhongyaochengguoControl(string ID, string UUID, CandidateListControl control)

        {

            InitializeComponent();

            id = ID;

            uuid = UUID;

            this.control = control;

            getCandidateZhongyaochengguoList();

        }
        /// <summary>
        /// Builds a fresh list from the result columns by position: 7, 8 and 9 hold the text fields
        /// and 6 the position. A non-integer in column 6 makes Convert.ToInt32 throw.
        /// </summary>
        private void getCandidateZhongyaochengguoList()
        {
            chengguoLists = new List<ZhongyaochengguoList>();
            DataTable dt = Sql.getCandidateZhongyaochengguo(DBUTils.getCon().CreateCommand(), id);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                ZhongyaochengguoList one = new ZhongyaochengguoList();
                one.chengguo = dt.Rows[i][7].ToString();
                one.gongxian = dt.Rows[i][8].ToString();
                one.name = dt.Rows[i][9].ToString();
                one.xuhao = Convert.ToInt32(dt.Rows[i][6].ToString());
                chengguoLists.Add(one);
            }
            list.ItemsSource = chengguoLists;
            // At five or more records the input area is disabled, matching the five-item cap in
            // the add paths.
            if (chengguoLists.Count >= 5)
            {
                input.IsEnabled = false;
            }
            else
            {
                input.IsEnabled = true;
            }
        }

        /// <summary>
        /// Changes only the in-memory list, with nothing written to the database. Unlike
        /// Save_Click, name is not required here.
        /// </summary>
        private void Temp_Click(object sender, RoutedEventArgs e)
        {
            if (chengguo.Text == "" || gongxian.Text == "")
            {
                MsgUtils.showMyInfo("带*的项为必填项", MsgUtils.INFO);
                return;
            }
            ZhongyaochengguoList one = new ZhongyaochengguoList();
            // Provisional position: with 3 records a new one gets 4. In edit mode it is
            // overwritten with the edited position.
            one.xuhao = chengguoLists.Count + 1;
            one.chengguo = chengguo.Text;
            one.gongxian = gongxian.Text;
            one.name = name.Text;
            if (xuhao == -1)
            {
                if (chengguoLists.Count >= 5)
                {
                    MsgUtils.showMyInfo("最多只能添加5项成果信息", MsgUtils.INFO);
                    return;
                }
                control.flag12.Visibility = System.Windows.Visibility.Visible;
                chengguoLists.Add(one);
            }
            else
            {
                control.flag12.Visibility = System.Windows.Visibility.Visible;
                // Replaces the record whose position matches; if none matches, the list is left
                // unchanged.
                for (int i = 0; i < chengguoLists.Count; i++)
                {
                    if (chengguoLists[i].xuhao == xuhao)
                    {
                        one.xuhao = xuhao;
                        chengguoLists[i] = one;
                        break;
                    }
                }
            }
            // List<T> raises no change notifications, and setting the same instance again would
            // not refresh, so the source is cleared first.
            list.ItemsSource = null;
            list.ItemsSource = chengguoLists;
            clear();
        }
        /// <summary>
        /// Empties the form, returns to add mode and re-checks the five-item limit.
        /// </summary>
        private void clear()
        {
            Visibility flag = control.flag12.Visibility;
            chengguo.Text = "";
            gongxian.Text = "";
            xuhao = -1;
            name.Text = "";
            // The flag12 indicator on the parent list control is shown on any unsaved change and
            // hidden after a reset or a successful save. Emptying the boxes above shows it, so it
            // is put back as it was: clearing the form alone neither shows nor hides it.
            control.flag12.Visibility = flag;
            if (chengguoLists.Count >= 5)
            {
                input.IsEnabled = false;
            }
            else
            {
                input.IsEnabled = true;
            }
        }
        /// <summary>
        /// Removes the selected record, renumbers the rest, then rewrites the stored rows and
        /// reloads them.
        /// </summary>
        private void Del_Click(object sender, RoutedEventArgs e)
        {
            if (list.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请选择要删除的成果信息", MsgUtils.INFO);
                return;
            }
            if (MsgUtils.OK == MsgUtils.showMyConfirm("确认删除选择项"))
            {
                control.flag12.Visibility = System.Windows.Visibility.Visible;
                ZhongyaochengguoList one = (ZhongyaochengguoList)list.SelectedItem;
                chengguoLists.Remove(one);
                // Keeps positions contiguous: removing record 2 of 4 leaves records numbered 1, 2
                // and 3.
                for (int i = 0; i < chengguoLists.Count; i++)
                {
                    chengguoLists[i].xuhao = i + 1;
                }
                saveFinal();
                // The removed record keeps its old position. In practice the form is cleared
                // whenever it was in edit mode, since that position may now belong to another
                // record.
                if (one.xuhao == xuhao || xuhao != -1)
                {
                    clear();
                }

            }
        }

        private void Up_Click(object sender, RoutedEventArgs e)
        {
            if (list.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请选择要上移的项", MsgUtils.INFO);
                return;
            }
            ZhongyaochengguoList one = (ZhongyaochengguoList)list.SelectedItem;
            if (one.xuhao == 1)
            {
                MsgUtils.showMyInfo("该项为第一项，不能上移", MsgUtils.INFO);
                return;
            }
            control.flag12.Visibility = System.Windows.Visibility.Visible;
            // Leaves edit mode before the swap, so xuhao cannot point at a record that is about to
            // move.
            clear();
            // Swaps with the previous record. If the selected record is at 3, the record at index
            // 1 moves to index 2 and becomes 3, then the selected record goes to index 1 and
            // becomes 2. one.xuhao must stay unchanged until the last line because every index is
            // derived from it.
            chengguoLists[one.xuhao - 1] = chengguoLists[one.xuhao - 2];
            chengguoLists[one.xuhao - 1].xuhao = one.xuhao;
            chengguoLists[one.xuhao - 2] = one;
            chengguoLists[one.xuhao - 2].xuhao = one.xuhao - 1;
            saveFinal();
        }

        private void Down_Click(object sender, RoutedEventArgs e)
        {
            if (list.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请选择要下移的项", MsgUtils.INFO);
                return;
            }
            ZhongyaochengguoList one = (ZhongyaochengguoList)list.SelectedItem;
            if (one.xuhao == chengguoLists.Count)
            {
                MsgUtils.showMyInfo("该项为最后一项，不能下移", MsgUtils.INFO);
                return;
            }
            control.flag12.Visibility = System.Windows.Visibility.Visible;
            clear();
            // Swaps with the next record. If the selected record is at 2, the record at index 2
            // moves to index 1 and becomes 2, then the selected record goes to index 2 and becomes
            // 3.
            chengguoLists[one.xuhao - 1] = chengguoLists[one.xuhao];
            chengguoLists[one.xuhao - 1].xuhao = one.xuhao;
            chengguoLists[one.xuhao] = one;
            chengguoLists[one.xuhao].xuhao = one.xuhao + 1;
            saveFinal();
        }
        /// <summary>
        /// On success the list is reloaded, which replaces every item object, and the flag is
        /// hidden. On failure the edited in-memory list stays as it is and the flag stays shown.
        /// Either way enableTrue undoes the enableFalse call made at the start of saveData.
        /// </summary>
        private void saveFinal()
        {
            if (saveData())
            {
                getCandidateZhongyaochengguoList();
                control.flag12.Visibility = System.Windows.Visibility.Collapsed;
                MsgUtils.showMyInfo("操作成功", MsgUtils.SUCCESS);
            }
            else
            {
                MsgUtils.showMyInfo("操作失败", MsgUtils.ERROR);
            }
            MsgUtils.enableTrue();
        }
        private bool saveData()
        {
            MsgUtils.enableFalse();
            // Save deletes every stored row for this candidate and re-inserts the whole list in
            // one transaction; if any step throws, it is rolled back and the stored rows stay.
            OleDbTransaction tran = DBUTils.getCon().BeginTransaction();
            try
            {
                // OleDb requires every command on a connection with a pending transaction to have
                // that transaction set, so each new command is attached to it.
                OleDbCommand cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                Sql.deleteCandidateZhongyaochengguo(cmd, id);
                cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                // Uses the first row of the year query. An empty result throws, which rolls back
                // the transaction and returns false.
                string year = Sql.getYear(cmd).Rows[0][0].ToString();
                for (int i = 0; i < chengguoLists.Count; i++)
                {
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    dic.Add("a", year);
                    dic.Add("b", id);
                    dic.Add("c", uuid);
                    // The stored position comes from list order, not from the item's xuhao, so the
                    // order of the list alone decides the stored order.
                    dic.Add("d", "" + (i + 1));
                    dic.Add("e", chengguoLists[i].chengguo);
                    dic.Add("f", chengguoLists[i].gongxian);
                    dic.Add("g", chengguoLists[i].name);
                    cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                    Sql.insertCandidateZhongyaochengguo(cmd, dic);
                }
                tran.Commit();
            }
            catch (Exception)
            {
                tran.Rollback();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads the clicked record into the form and enters edit mode. Setting the text fires the
        /// TextChanged handlers, which show the flag, so it is hidden again last.
        /// </summary>
        private void List_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (list.SelectedItem == null)
            {
                return;
            }
            ZhongyaochengguoList one = (ZhongyaochengguoList)list.SelectedItem;
            chengguo.Text = one.chengguo;
            gongxian.Text = one.gongxian;
            name.Text = one.name;
            xuhao = one.xuhao;
            control.flag12.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Like Temp_Click, but name is also required, and the result is written at once. clear
        /// runs after the reload, so the restored flag reflects the save result.
        /// </summary>
        private void Save_Click(object sender, RoutedEventArgs e)
        {
            if (name.Text == "" || chengguo.Text == "" || gongxian.Text == "")
            {
                MsgUtils.showMyInfo("请将必填项填写完整", MsgUtils.INFO);
                return;
            }
            ZhongyaochengguoList one = new ZhongyaochengguoList();
            one.xuhao = chengguoLists.Count + 1;
            one.chengguo = chengguo.Text;
            one.name = name.Text;
            one.gongxian = gongxian.Text;
            if (xuhao == -1)
            {
                if (chengguoLists.Count >= 5)
                {
                    MsgUtils.showMyInfo("最多只能添加5项成果信息", MsgUtils.INFO);
                    return;
                }
                control.flag12.Visibility = System.Windows.Visibility.Visible;
                chengguoLists.Add(one);
            }
            else
            {
                control.flag12.Visibility = System.Windows.Visibility.Visible;
                for (int i = 0; i < chengguoLists.Count; i++)
                {
                    if (chengguoLists[i].xuhao == xuhao)
                    {
                        one.xuhao = xuhao;
                        chengguoLists[i] = one;
                        break;
                    }
                }
            }
            saveFinal();
            clear();
        }

        /// <summary>
        /// Any typing in a form field marks the data as unsaved. Name_TextChanged and
        /// Gongxian_TextChanged do the same.
        /// </summary>
        private void Chengguo_TextChanged(object sender, TextChangedEventArgs e)
        {
            control.flag12.Visibility = Visibility.Visible;
        }

        private void Gongxian_TextChanged(object sender, TextChangedEventArgs e)
        {
            control.flag12.Visibility = Visibility.Visible;
        }

        private void Reset_Click(object sender, RoutedEventArgs e)
        {
            clear();
            // clear keeps the flag as it was, so a reset must hide it explicitly.
            control.flag12.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void Name_TextChanged(object sender, TextChangedEventArgs e)
        {
            control.flag12.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Like List_MouseUp, but it also re-enables the input area, so a record can be edited even
        /// when five exist.
        /// </summary>
        private void Edit_Click(object sender, RoutedEventArgs e)
        {
            if (list.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请选择要编辑的项", MsgUtils.INFO);
                return;
            }

            input.IsEnabled = true;
            ZhongyaochengguoList one = (ZhongyaochengguoList)list.SelectedItem;
            chengguo.Text = one.chengguo;
            gongxian.Text = one.gongxian;
            name.Text = one.name;
            this.xuhao = one.xuhao;
            this.control.flag12.Visibility = System.Windows.Visibility.Collapsed;
        }
    }
}
