/*
 * Edits a candidate's list of up to five patent entries (InventList), keyed by id, in a form
 * backed by the inventLists list. Temp_Click only adds or replaces an entry in memory, while
 * Save_Click, Del_Click, Up_Click and Down_Click change the list and then persist the whole of it
 * through saveFinal, which rewrites the stored rows and reloads the list. The field xuhao switches
 * the form between adding (-1) and replacing the entry loaded by List_MouseUp or Edit_Click.
 * candidateListControl.flag10 acts as an unsaved-changes marker: edits show it, while a successful
 * save, a reset or loading an entry into the form hides it. candidateListControl is assigned only
 * after the init and load calls, so handlers that may fire during construction check it for null.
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
using System.Windows.Documents;
using System.Windows.Input;

namespace SYNOLOR.views.candidate
{
    /// <summary>
    /// InventControl.xaml 的交互逻辑
    /// </summary>
    public partial class InventControl : UserControl
    {
        /// <summary>
        /// Candidate key passed to the load, delete and insert queries.
        /// </summary>
        string id;
        /// <summary>
        /// Stored as column "c" of every inserted row.
        /// </summary>
        string uuid;
        /// <summary>
        /// Entries bound to list. Each entry's xuhao equals its index + 1 after a load, delete or
        /// move, and Up_Click and Down_Click depend on that.
        /// </summary>
        List<InventList> inventLists = new List<InventList>();
        private CandidateListControl candidateListControl;
        /// <summary>
        /// -1 means the form adds a new entry. Otherwise it holds the xuhao of the entry loaded
        /// into the form, which Temp_Click and Save_Click then replace.
        /// </summary>
        private int xuhao = -1;
        public InventControl(string id, string uuid, CandidateListControl candidateListControl)
        {
            InitializeComponent();
            this.id = id;
            this.uuid = uuid;
            initYears();
            initInventType();
            initPaiming();
            getCandidateInventList();
            this.candidateListControl = candidateListControl;
        }

        /// <summary>
        /// Rebuilds inventLists from the stored rows and rebinds list. Because a new list object is
        /// created, any reference to the old list goes stale.
        /// </summary>
        private void getCandidateInventList()
        {
            inventLists = new List<InventList>();
            DataTable dt = Sql.getCandidateInventList(DBUTils.getCon().CreateCommand(), id);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                InventList inventList = new InventList();
                // Columns are read by position, 6 to 15. Column 6 must hold an integer, or
                // Convert.ToInt32 throws.
                inventList.year = dt.Rows[i][7].ToString();
                inventList.name = dt.Rows[i][8].ToString();
                inventList.number = dt.Rows[i][9].ToString();
                inventList.type = dt.Rows[i][10].ToString();
                inventList.xuhao = Convert.ToInt32(dt.Rows[i][6].ToString());
                inventList.owner = dt.Rows[i][11].ToString();
                inventList.partner = dt.Rows[i][12].ToString();
                inventList.paiming = dt.Rows[i][13].ToString();
                inventList.other = dt.Rows[i][14].ToString();
                inventList.gongxian = dt.Rows[i][15].ToString();
                inventLists.Add(inventList);
            }
            list.ItemsSource = inventLists;
            // With five or more entries the input area is disabled, so no further entry can be
            // typed. Edit_Click re-enables it to allow edits.
            if (inventLists.Count >= 5)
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
            List<string> paimings = new List<string>();
            string[] paimingArr = StringUtils.createHZ();
            // Reads the first ten elements of StringUtils.createHZ and prefixes each with 第. The
            // array must have at least ten elements.
            for (int i = 0; i < 10; i++)
            {
                paimings.Add("第" + paimingArr[i]);
            }
            // Extra last option, handled in Paiming_SelectionChanged.
            paimings.Add("（手工填写）");
            paiming.ItemsSource = paimings;
            paiming.SelectionChanged += Paiming_SelectionChanged;
        }

        private void Paiming_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (candidateListControl != null)
            {
                candidateListControl.flag10.Visibility = Visibility.Visible;
            }
            // Picking the last option clears the selection and the text, so the user can type the
            // ranking freely. paiming.Text is limited to 10 characters on submit.
            if (paiming.SelectedValue != null && paiming.SelectedValue.ToString() == "（手工填写）")
            {
                paiming.SelectedValue = null;
                paiming.Text = "";
            }
        }

        private void initInventType()
        {
            List<string> inventTypes = new List<string>();
            string[] inventTypeArr = StringUtils.inventTypes();
            for (int i = 0; i < inventTypeArr.Length; i++)
            {
                inventTypes.Add(inventTypeArr[i]);
            }
            types.ItemsSource = inventTypes;
            // Selects the first type, which fires SelectionChanged before candidateListControl is
            // assigned.
            types.SelectedIndex = 0;
        }

        private void initYears()
        {
            List<int> years = new List<int>();
            DateTime dateTime = DateTime.Now;
            // If the current year is Y, the list runs from Y+1 down to 1960, newest first.
            for (int i = dateTime.Year + 1; i >= 1960; i--)
            {
                years.Add(i);
            }
            this.years.ItemsSource = years;
        }

        private void Temp_Click(object sender, RoutedEventArgs e)
        {
            // Checks the required fields. Save_Click omits the types check here.
            if (this.years.Text == "" || this.name.Text == "" || this.types.Text == "" || this.number.Text == "")
            {
                MsgUtils.showMyInfo("带*的项为必填项",MsgUtils.INFO);
                return;
            }
            if (this.types.Text.Length > 20)
            {
                MsgUtils.showMyInfo("专利类型名称过长",MsgUtils.INFO);
                return;
            }
            if (this.paiming.Text.Length > 10)
            {
                MsgUtils.showMyInfo("排名名称过长", MsgUtils.INFO);
                return;
            }
            InventList inventList = new InventList();
            // A new entry gets the next position, for example 4 when three exist. Edit mode
            // overwrites this with the edited entry's xuhao.
            inventList.xuhao = inventLists.Count + 1;
            inventList.year = this.years.Text;
            inventList.name = this.name.Text;
            inventList.type = this.types.Text;
            inventList.number = this.number.Text;
            inventList.paiming = this.paiming.Text;
            inventList.owner = this.owner.Text;
            inventList.partner = this.partner.Text;
            inventList.gongxian = this.gongxian.Text; 
            inventList.other = this.other.Text;
            // Add mode enforces the five-entry cap. Replacing an entry is allowed at any count.
            if (xuhao == -1)
            {
                if (inventLists.Count >= 5)
                {
                    MsgUtils.showMyInfo("最多只能添加5项专利信息", MsgUtils.INFO);
                    return;
                }
                candidateListControl.flag10.Visibility = Visibility.Visible;
                inventLists.Add(inventList);
            }
            else
            {
                candidateListControl.flag10.Visibility = Visibility.Visible;
                // If no entry has the stored xuhao, nothing is replaced and the typed values are
                // dropped by clear().
                for (int i = 0; i < inventLists.Count; i++)
                {
                    if (inventLists[i].xuhao == xuhao)
                    {
                        inventList.xuhao = xuhao;
                        inventLists[i] = inventList;
                        break;
                    }
                }
            }
            // List<T> raises no change notifications, so ItemsSource is reset to make list show
            // the added or replaced entry. Nothing is stored here, so the marker stays shown.
            list.ItemsSource = null;
            list.ItemsSource = inventLists;
            this.clear();
        }

        /*清空录入信息*/
        private void clear()
        {
            // Saved first, because resetting the fields below changes the marker.
            Visibility flag = candidateListControl.flag10.Visibility;
            this.years.Text = "";
            this.name.Text = "";
            this.types.SelectedIndex = 0;
            this.number.Text = "";
            this.paiming.Text = "";
            this.owner.Text = "";
            this.partner.Text = "";
            this.gongxian.Text = "";
            this.other.Text = "";
            // Returns the form to add mode.
            xuhao = -1;
            // Emptying the fields above shows the marker; it is put back as it was, since the
            // list may still hold unsaved entries.
            candidateListControl.flag10.Visibility = flag;
            // Re-checks the five-entry cap against the current count.
            if (inventLists.Count >= 5)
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
                MsgUtils.showMyInfo("请选择要删除的专利信息",MsgUtils.INFO);
                return;
            }
            if (MsgUtils.showMyConfirm("确认删除选择的项") == MsgUtils.OK)
            {
                candidateListControl.flag10.Visibility = Visibility.Visible;
                InventList inventList = (InventList)(list.SelectedItem);
                // The removed entry keeps its old xuhao; the remaining entries are renumbered
                // 1..Count.
                inventLists.Remove(inventList);
                for (int i = 0; i < inventLists.Count; i++)
                {
                    inventLists[i].xuhao = i + 1;
                }
                // Persists the shorter list right away. On success the list is reloaded from the
                // database.
                saveFinal();
                // A removed entry's xuhao is always at least 1, so this clears the form whenever
                // an entry is loaded for editing. That stops the form's xuhao from pointing at a
                // renumbered entry.
                if (inventList.xuhao == xuhao || xuhao != -1)
                {
                    this.clear();
                }
            }
        }

        private void Up_Click(object sender, RoutedEventArgs e)
        {
            if (list.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请选择要上移的项",MsgUtils.INFO);
                return;
            }
            InventList inventList = (InventList)(list.SelectedItem);
            if(inventList.xuhao == 1)
            {
                MsgUtils.showMyInfo("该项为第一项，不能上移", MsgUtils.INFO);
                return;
            }
            candidateListControl.flag10.Visibility = Visibility.Visible;
            // Runs before the swap, so the form leaves edit mode.
            this.clear();
            // Swap by position, for example selected xuhao 3: index 2 takes the entry from index
            // 1, and that entry is renumbered 3. The selected entry moves to index 1 as xuhao 2.
            // Its own xuhao is changed last because the earlier indexes are computed from it.
            this.inventLists[inventList.xuhao - 1] = this.inventLists[inventList.xuhao - 2];
            this.inventLists[inventList.xuhao - 1].xuhao = inventList.xuhao;
            this.inventLists[inventList.xuhao - 2] = inventList;
            this.inventLists[inventList.xuhao - 2].xuhao = inventList.xuhao - 1;
            saveFinal();
        }

        private void Down_Click(object sender, RoutedEventArgs e)
        {
            if (list.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请选择要下移的项",MsgUtils.INFO);
                return;
            }
            InventList inventList = (InventList)(list.SelectedItem);
            if (inventList.xuhao == inventLists.Count)
            {
                MsgUtils.showMyInfo("该项为最后一项，不能下移", MsgUtils.INFO);
                return;
            }
            candidateListControl.flag10.Visibility = Visibility.Visible;
            this.clear();
            // Mirror of Up_Click, for example selected xuhao 2: index 1 takes the entry from index
            // 2, which becomes xuhao 2. The selected entry moves to index 2 as xuhao 3. Again its
            // xuhao is updated last.
            this.inventLists[inventList.xuhao - 1] = this.inventLists[inventList.xuhao];
            this.inventLists[inventList.xuhao - 1].xuhao = inventList.xuhao;
            this.inventLists[inventList.xuhao] = inventList;
            this.inventLists[inventList.xuhao].xuhao = inventList.xuhao + 1;
            saveFinal();
        }

        private void List_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if(list.SelectedItem == null)
            {
                return;
            }
            InventList inventList = (InventList)(list.SelectedItem);
            // Copies the selected entry into the form and switches to edit mode.
            this.years.Text = inventList.year;
            this.name.Text = inventList.name;
            this.types.Text = inventList.type;
            this.number.Text = inventList.number;
            this.owner.Text = inventList.owner;
            this.paiming.Text = inventList.paiming;
            this.partner.Text = inventList.partner;
            this.gongxian.Text = inventList.gongxian;
            this.other.Text = inventList.other;
            this.xuhao = inventList.xuhao;
            // Hidden last, because the text assignments above can show the marker. The form now
            // matches a list entry, so nothing is pending.
            if(candidateListControl != null)
            {
                candidateListControl.flag10.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// The candidate's rows are replaced, not updated. All existing rows are deleted, then the
        /// list is inserted in its current order with positions i+1, in one transaction. If any
        /// step fails, it is rolled back, the stored rows stay as they were and false is returned.
        /// The control disabled here is re-enabled only by saveFinal, so call this through
        /// saveFinal.
        /// </summary>
        private bool saveData()
        {
            MsgUtils.enableFalse();
            OleDbTransaction tran = null;
            string year;
            try
            {
                tran = DBUTils.getCon().BeginTransaction();
                // The delete and the year lookup share the transaction with the later inserts, so
                // a failure leaves the stored rows untouched.
                OleDbCommand cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                Sql.deleteCandidateInvent(cmd, id);
                cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                // The first cell of Sql.getYear is stored as column "a" of every inserted row.
                year = Sql.getYear(cmd).Rows[0][0].ToString();
            }
            catch (Exception)
            {
                // tran is still null if BeginTransaction itself threw.
                tran?.Rollback();
                return false;
            }
            // With an empty list only the delete runs, so after the commit the candidate has no
            // stored rows.
            for (int i = 0; i < inventLists.Count; i++)
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("a", year);
                dic.Add("b", id);
                dic.Add("c", uuid);
                // Positions come from list order, so a move or delete is stored as the new
                // numbering.
                dic.Add("d", (i + 1).ToString());
                dic.Add("e", inventLists[i].year);
                dic.Add("f", inventLists[i].name);
                dic.Add("g", inventLists[i].number);
                dic.Add("h", inventLists[i].type);
                dic.Add("i", inventLists[i].owner);
                dic.Add("j", inventLists[i].partner);
                dic.Add("k", inventLists[i].paiming);
                dic.Add("l", inventLists[i].other);
                dic.Add("m", inventLists[i].gongxian);
                try
                {
                    OleDbCommand cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                    Sql.insertCandidateInvent(cmd, dic);
                }catch(Exception)
                {
                    tran.Rollback();
                    return false;
                }
            }
            tran.Commit();
            return true;
        }

        private void saveFinal()
        {
            if (saveData())
            {
                candidateListControl.flag10.Visibility = Visibility.Hidden;
                // On success, reloading replaces inventLists with the stored state.
                getCandidateInventList();
                MsgUtils.showMyInfo("操作成功", MsgUtils.SUCCESS);
            }
            else
            {
                // Nothing was stored, so the list still differs from the database.
                candidateListControl.flag10.Visibility = Visibility.Visible;
                MsgUtils.showMyInfo("操作失败", MsgUtils.ERROR);
            }
            // Runs on both paths, matching the enableFalse call at the start of saveData.
            MsgUtils.enableTrue();
        }
        private void Save_Click(object sender, RoutedEventArgs e)
        {
            // Unlike Temp_Click, types is not required here.
            if (this.years.Text == "" || this.name.Text == "" || this.number.Text == "")
            {
                MsgUtils.showMyInfo("请将必填项填写完整", MsgUtils.INFO);
                return;
            }
            if (this.types.Text.Length > 20)
            {
                MsgUtils.showMyInfo("专利类型名称过长(应小于等于20字)", MsgUtils.INFO);
                return;
            }
            if (this.paiming.Text.Length > 10)
            {
                MsgUtils.showMyInfo("排名名称过长(应小于等于10字)", MsgUtils.INFO);
                return;
            }
            InventList inventList = new InventList();
            inventList.xuhao = inventLists.Count + 1;
            inventList.year = this.years.Text;
            inventList.name = this.name.Text;
            inventList.type = this.types.Text;
            inventList.number = this.number.Text;
            inventList.paiming = this.paiming.Text;
            inventList.owner = this.owner.Text;
            inventList.partner = this.partner.Text;
            inventList.gongxian = this.gongxian.Text;
            inventList.other = this.other.Text;
            if (xuhao == -1)
            {
                if (inventLists.Count >= 5)
                {
                    MsgUtils.showMyInfo("最多只能添加5项专利信息", MsgUtils.INFO);
                    return;
                }
                candidateListControl.flag10.Visibility = Visibility.Visible;
                inventLists.Add(inventList);
            }
            else
            {
                candidateListControl.flag10.Visibility = Visibility.Visible;
                for (int i = 0; i < inventLists.Count; i++)
                {
                    if (inventLists[i].xuhao == xuhao)
                    {
                        inventList.xuhao = xuhao;
                        inventLists[i] = inventList;
                        break;
                    }
                }
            }
            // The add or replace is persisted immediately. If the save fails, the in-memory change
            // stays in the list and the marker stays shown.
            saveFinal();
            // Runs after saveFinal, which may already have reloaded the list.
            this.clear();
        }

        private void Reset_Click(object sender, RoutedEventArgs e)
        {
            this.clear();
            // clear() restores the marker as it was, so it is hidden explicitly here to drop the
            // pending state.
            candidateListControl.flag10.Visibility = Visibility.Hidden;
        }

        private void TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any edit marks the form as changed. The null check covers events raised during
            // construction.
            if (candidateListControl != null)
            {
                candidateListControl.flag10.Visibility = Visibility.Visible;
            }
        }

        private void SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (candidateListControl != null)
            {
                candidateListControl.flag10.Visibility = Visibility.Visible;
            }
        }

        private void List_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Re-raises the wheel input as an ordinary MouseWheel event from list, with the same
            // device, time and delta, so it reaches list's ancestors.
            MouseWheelEventArgs eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            eventArg.RoutedEvent = MouseWheelEvent;
            eventArg.Source = sender;
            list.RaiseEvent(eventArg);
        }

        private void Edit_Click(object sender,RoutedEventArgs e)
        {
            if(list.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请选择要编辑的项", MsgUtils.INFO);
                return;
            }
            // Unlike List_MouseUp, this enables the input even when five entries exist, so a full
            // list can still be edited.
            input.IsEnabled = true;
            InventList inventList = (InventList)(list.SelectedItem);
            this.years.Text = inventList.year;
            this.name.Text = inventList.name;
            this.types.Text = inventList.type;
            this.number.Text = inventList.number;
            this.owner.Text = inventList.owner;
            this.paiming.Text = inventList.paiming;
            this.partner.Text = inventList.partner;
            this.gongxian.Text = inventList.gongxian;
            this.other.Text = inventList.other;
            this.xuhao = inventList.xuhao;
            // Hidden after the fields are filled, for the same reason as in List_MouseUp.
            if (candidateListControl != null)
            {
                candidateListControl.flag10.Visibility = Visibility.Hidden;
            }
        }
    }
}
