/*
 * Edits a candidate's list of party memberships in memory and writes the whole list to the
 * database on Save. The constructor loads the stored rows into dangpaiLists and binds the party
 * combo box. Clicking a row copies it into the form and sets xuhao, so the next Temp_Click
 * replaces that row instead of appending. Del, Up and Down reorder the list and renumber xuhao,
 * and each in-memory change raises flag3 on CandidateListControl until a committed save hides it.
 * Up and Down index the list by xuhao, so each item's xuhao must equal its position plus one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using SYNOLOR.entity;
using SYNOLOR.util;
using System.Data;
using System.Data.OleDb;
using Aspose.Words;

namespace SYNOLOR.views.candidate
{
    /// <summary>
    /// DangpaiControl.xaml 的交互逻辑
    /// </summary>
    public partial class DangpaiControl : UserControl
    {
        /// <summary>
        /// -1 means the form adds a new entry. Any other value is the xuhao of the entry being
        /// edited; List_MouseUp sets it and clear resets it.
        /// </summary>
        private int xuhao = -1;
        private string id;
        private string uuid;
        /// <summary>
        /// Bound to list as a plain List, which raises no change notices. That is why ItemsSource
        /// is set to null and back after each change.
        /// </summary>
        private List<DangpaiList> dangpaiLists = new List<DangpaiList>();
        private CandidateListControl candidateListControl;

        public DangpaiControl(string ID, string UUID, CandidateListControl candidateListControl)
        {
            InitializeComponent();
            this.id = ID;
            this.uuid = UUID;
            getCandidateDangpaiList();
            initDangpai();
            this.candidateListControl = candidateListControl;
        }

        private void initDangpai()
        {
            // Items come from the 名称 and ID columns of the returned table. SelectedValue is the ID
            // string that dangpaiNeedHandInput and dpId use.
            dangpaiList.ItemsSource = Sql.getDicDangpai(DBUTils.getCon().CreateCommand(), "0").DefaultView;
            dangpaiList.SelectedValuePath = "ID";
            dangpaiList.DisplayMemberPath = "名称";
            dangpaiList.SelectionChanged += DangpaiList_SelectionChanged;
        }

        private void DangpaiList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The value is null when clear sets SelectedIndex to -1, which also raises this event.
            if (dangpaiList.SelectedValue == null) return;

            // Types for which dangpaiNeedHandInput is true show the dpmc box. For other types it
            // is hidden and emptied so no old name is saved with them.
            if (BoolUtils.dangpaiNeedHandInput(dangpaiList.SelectedValue.ToString()))
            {
                dpmctxt.Visibility = Visibility.Visible;
                dpmc.Visibility = Visibility.Visible;
            }
            else
            {
                dpmctxt.Visibility = Visibility.Hidden;
                dpmc.Visibility = Visibility.Hidden;
                dpmc.Text = "";
            }
        }

        private void getCandidateDangpaiList()
        {
            DataTable dt = Sql.getCandidateDangpaiList(DBUTils.getCon().CreateCommand(), id);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DangpaiList dpl = new DangpaiList();
                dpl.dpId = dt.Rows[i][7].ToString();
                dpl.dpmc = dt.Rows[i][8].ToString();
                dpl.start = dt.Rows[i][11].ToString();
                // An empty end column becomes 至今, the same value Temp_Click uses for an empty end
                // box. A database null also ends here, because its ToString is empty.
                dpl.end = (dt.Rows[i][12] == null || dt.Rows[i][12].ToString()=="")?"至今":dt.Rows[i][12].ToString();
                // xuhao is taken from column 6 as stored and rows are listed in returned order. Up
                // and Down therefore work only if the rows come back numbered 1, 2, 3 in that
                // order.
                dpl.xuhao = Convert.ToInt32(dt.Rows[i][6].ToString());
                dpl.zw = dt.Rows[i][9].ToString();
                dangpaiLists.Add(dpl);
            }
            list.ItemsSource = dangpaiLists;
        }

        private void Temp_Click(object sender, RoutedEventArgs e)
        {
            // The party and the start date are required, and dpmc is also required for hand-input
            // types.
            if (dangpaiList.SelectedValue == null || start.Text == "")
            {
                MsgUtils.showMyInfo("带*的项为必填项", MsgUtils.INFO);
                return;
            }
            else if (BoolUtils.dangpaiNeedHandInput(dangpaiList.SelectedValue.ToString()) && dpmc.Text=="")
            {
                MsgUtils.showMyInfo("带*的项为必填项", MsgUtils.INFO);
                return;
            }

            candidateListControl.flag3.Visibility = Visibility.Visible;
            DangpaiList dpl = new DangpaiList();
            // Count+1 appends at the end. In edit mode it is replaced by the edited entry's xuhao,
            // so the position does not change. Example: editing entry 2 of 3 writes the new item
            // to index 1 with xuhao 2.
            dpl.xuhao = dangpaiLists.Count + 1;
            dpl.dpId = dangpaiList.SelectedValue.ToString();
            // For hand-input types the name is the typed dpmc; otherwise it is the combo box's
            // display text.
            dpl.dpmc = !BoolUtils.dangpaiNeedHandInput(dangpaiList.SelectedValue.ToString()) ? dangpaiList.Text : dpmc.Text;
            dpl.zw = zw.Text;
            dpl.start = start.Text;
            dpl.end = (end.Text == "") ? "至今" : end.Text;
            
            if (xuhao == -1)
            {
                dangpaiLists.Add(dpl);
            }
            else
            {
                // If no entry carries that xuhao, the edit is dropped without a message.
                for (int i = 0; i < dangpaiLists.Count; i++)
                {
                    if (dangpaiLists[i].xuhao == xuhao)
                    {
                        dpl.xuhao = xuhao;
                        dangpaiLists[i] = dpl;
                        break;
                    }
                }
            }

            // Clearing ItemsSource first makes the list rebuild from the same List instance.
            list.ItemsSource = null;
            list.ItemsSource = dangpaiLists;

            clear();
        }

        private void clear()
        {
            dangpaiList.SelectedIndex = -1;
            dpmctxt.Visibility = Visibility.Hidden;
            dpmc.Visibility = Visibility.Hidden;
            dpmc.Text = "";
            start.Text = "";
            end.Text = "";
            zw.Text = "";
            // This also leaves edit mode, so the next Temp_Click appends.
            xuhao = -1;
        }

        private void Del_Click(object sender, RoutedEventArgs e)
        {
            if (list.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请选择要删除的党派信息", MsgUtils.INFO);
                return;
            }

            candidateListControl.flag3.Visibility = Visibility.Visible;
            DangpaiList dl = (DangpaiList)list.SelectedItem;
            dangpaiLists.Remove(dl);
            // The remaining entries are renumbered 1..n so positions and xuhao match again.
            // Removing entry 2 of 4 turns entries 3 and 4 into 2 and 3.
            for (int i = 0; i < dangpaiLists.Count; i++)
            {
                dangpaiLists[i].xuhao = i + 1;
            }
            list.ItemsSource = null;
            list.ItemsSource = dangpaiLists;
            clear();
        }

        private void Up_Click(object sender, RoutedEventArgs e)
        {
            if (list.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请选择要上移的项", MsgUtils.INFO);
                return;
            }

            DangpaiList dl = (DangpaiList)list.SelectedItem;
            if (dl.xuhao == 1)
            {
                MsgUtils.showMyInfo("该项为第一项，不能上移", MsgUtils.INFO);
                return;
            }

            candidateListControl.flag3.Visibility = Visibility.Visible;
            // clear runs before the swap to leave edit mode, since a stored xuhao would afterwards
            // point at a different entry.
            clear();
            // Swaps with the previous position. For xuhao 3, index 2 takes the entry from index 1
            // and renumbers it 3, then dl goes to index 1 as 2.
            dangpaiLists[dl.xuhao - 1] = dangpaiLists[dl.xuhao - 2];
            dangpaiLists[dl.xuhao - 1].xuhao = dl.xuhao;
            dangpaiLists[dl.xuhao - 2] = dl;
            dangpaiLists[dl.xuhao - 2].xuhao = dl.xuhao - 1;
            list.ItemsSource = null;
            list.ItemsSource = dangpaiLists;
        }

        private void Down_Click(object sender, RoutedEventArgs e)
        {
            if (list.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请选择要下移的项", MsgUtils.INFO);
                return;
            }

            DangpaiList dl = (DangpaiList)list.SelectedItem;
            // Under the numbering rule the last entry's xuhao equals Count.
            if (dl.xuhao == dangpaiLists.Count)
            {
                MsgUtils.showMyInfo("该项为最后一项，不能下移", MsgUtils.INFO);
                return;
            }

            candidateListControl.flag3.Visibility = Visibility.Visible;
            clear();
            // Mirror of Up_Click. For xuhao 1 of 3, index 0 takes the entry from index 1 as 1, and
            // dl moves to index 1 as 2.
            dangpaiLists[dl.xuhao - 1] = dangpaiLists[dl.xuhao];
            dangpaiLists[dl.xuhao - 1].xuhao = dl.xuhao;
            dangpaiLists[dl.xuhao] = dl;
            dangpaiLists[dl.xuhao].xuhao = dl.xuhao + 1;
            list.ItemsSource = null;
            list.ItemsSource = dangpaiLists;
        }

        private void List_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (list.SelectedItem == null) return;

            DangpaiList dl = (DangpaiList)list.SelectedItem;
            // Setting SelectedValue raises DangpaiList_SelectionChanged, which already sets
            // visibility. The branch below repeats that and also fills dpmc with the stored name.
            dangpaiList.SelectedValue = dl.dpId;
            if (BoolUtils.dangpaiNeedHandInput(dl.dpId))
            {
                dpmctxt.Visibility = Visibility.Visible;
                dpmc.Visibility = Visibility.Visible;
                dpmc.Text = dl.dpmc;
            }
            else
            {
                dpmctxt.Visibility = Visibility.Hidden;
                dpmc.Visibility = Visibility.Hidden;
                dpmc.Text = "";
            }
            start.Text = dl.start;
            end.Text = dl.end;
            zw.Text = dl.zw;
            // Enters edit mode: the next Temp_Click replaces this entry rather than adding one.
            xuhao = dl.xuhao;
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            MsgUtils.enableFalse();
            // All of the candidate's rows are deleted and the list is reinserted in order, so an
            // empty list removes every membership. All of it runs in one transaction: on the first
            // failure it is rolled back, the stored rows stay, and flag3 stays visible.
            OleDbTransaction tran = null;
            string year;
            try
            {
                tran = DBUTils.getCon().BeginTransaction();
                OleDbCommand cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                Sql.deleteCandidateDangpai(cmd, id);
                cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                // The year is read with a command on the same transaction, after the delete.
                year = Sql.getYear(cmd).Rows[0][0].ToString();
            }
            catch (Exception)
            {
                tran?.Rollback();
                MsgUtils.showMyInfo("党派信息保存失败", MsgUtils.ERROR);
                MsgUtils.enableTrue();
                return;
            }
            // Each entry is inserted with its current xuhao, so the stored order is the on-screen
            // order.
            for (int i = 0; i < dangpaiLists.Count; i++)
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("a", year);
                dic.Add("b", id);
                dic.Add("c", uuid);
                dic.Add("d", dangpaiLists[i].xuhao.ToString());
                dic.Add("e", dangpaiLists[i].dpId);
                dic.Add("f", dangpaiLists[i].dpmc);
                dic.Add("g", dangpaiLists[i].zw);
                dic.Add("h", dangpaiLists[i].start);
                dic.Add("i", dangpaiLists[i].end);

                try
                {
                    OleDbCommand cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                    Sql.insertCandidateDangpai(cmd, dic);
                }
                catch (Exception)
                {
                    // tran is set here, because reaching the loop means the first try completed.
                    tran.Rollback();
                    MsgUtils.showMyInfo("党派信息保存失败", MsgUtils.ERROR);
                    MsgUtils.enableTrue();
                    return;
                }
            }
            tran.Commit();
            MsgUtils.showMyInfo("党派信息保存成功", MsgUtils.SUCCESS);
            // clear also ends any edit that was open when Save was pressed.
            clear();
            candidateListControl.flag3.Visibility = Visibility.Hidden;
            MsgUtils.enableTrue();
        }
    }
}
