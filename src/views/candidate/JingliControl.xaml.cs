/*
 * Edits one candidate's list of up to ten experience entries. The rows are read from the database
 * into jingliLists, the form is filled from a selected entry, and save, delete and move each
 * rewrite every stored row through saveFinal and then reload. The field xuhao holds the 1-based
 * position of the entry being edited, or -1 when the next save appends a new entry. The jszc and
 * country combo boxes filter their items after each key-up and get their full lists back when they
 * close or lose focus. Input changes show candidateListControl.flag5, and a successful save or a
 * reset hides it.
 */
using SYNOLOR.entity;
using SYNOLOR.util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace SYNOLOR.views.candidate
{
    /// <summary>
    /// JingliControl.xaml 的交互逻辑
    /// </summary>
    public partial class JingliControl : UserControl
    {
        /// <summary>
        /// Candidate key used to load the entries, to delete them, and as value "b" of each
        /// inserted row.
        /// </summary>
        private string id;
        /// <summary>
        /// Written as value "c" of each inserted row; nothing else reads it.
        /// </summary>
        private string uuid;
        /// <summary>
        /// 1-based position of the entry loaded into the form, or -1 so that the next save appends.
        /// clear() sets it back to -1.
        /// </summary>
        private int xuhao = -1;
        /// <summary>
        /// Kept in order so that element i has xuhao i+1 after each load, delete and move. Up_Click
        /// and Down_Click index the list by xuhao on that basis.
        /// </summary>
        private List<JingliList> jingliLists = new List<JingliList>();
        private CandidateListControl candidateListControl;
        /// <summary>
        /// Zero-interval timers. A key-up starts one, and its Tick stops it and filters once, so
        /// each key-up filters once, on a later dispatcher pass than the key event.
        /// </summary>
        DispatcherTimer timeout = new DispatcherTimer();
        DispatcherTimer timeout1 = new DispatcherTimer();
        /// <summary>
        /// list1 and list2 are the lists that filtering searches. listo1 and listo2 get the same
        /// item objects and are put back as ItemsSource when a box closes or loses focus.
        /// </summary>
        List<DropDownList> list1 = new List<DropDownList>();
        List<DropDownList> list2 = new List<DropDownList>();
        List<DropDownList> listo1 = new List<DropDownList>();
        List<DropDownList> listo2 = new List<DropDownList>();

        /// <summary>
        /// Entries and both dictionaries are loaded before candidateListControl is assigned, which
        /// is why the handlers test it for null.
        /// </summary>
        public JingliControl(string ID, string UUID, CandidateListControl candidateListControl)
        {
            this.InitializeComponent();
            this.id = ID;
            this.uuid = UUID;
            this.getCandidateJingliList();
            initCountry();
            initZhicheng();
            this.candidateListControl = candidateListControl;

            timeout.Interval = new TimeSpan(0, 0, 0);
            timeout.Tick += Timeout_Tick;
            timeout1.Interval = new TimeSpan(0, 0, 0);
            timeout1.Tick += Timeout1_Tick;
        }

        private void Timeout_Tick(object sender, EventArgs e)
        {
            timeout.Stop();
            // Matching is by substring on the trimmed text, so empty text keeps every item. For
            // example, the text "工程" keeps each name containing it. ItemsSource is cleared first
            // so the box rebinds to the new list.
            List<DropDownList> list_temp = list1.FindAll(delegate (DropDownList t) { return t.名称.Contains(this.jszc.Text.Trim()); });
            this.jszc.ItemsSource = null;
            this.jszc.ItemsSource = list_temp;
            this.jszc.IsDropDownOpen = true;
        }

        private void Timeout1_Tick(object sender, EventArgs e)
        {
            timeout1.Stop();
            List<DropDownList> list_temp = list2.FindAll(delegate (DropDownList t) { return t.名称.Contains(this.country.Text.Trim()); });
            this.country.ItemsSource = null;
            this.country.ItemsSource = list_temp;
            this.country.IsDropDownOpen = true;
        }

        /// <summary>
        /// Fills the country box with the dictionary rows. SelectedValuePath is "ID", so an entry
        /// stores the country ID, not its name.
        /// </summary>
        private void initCountry()
        {
            DataTable dt = Sql.getCountry(DBUTils.getCon().CreateCommand());
            list2 = new List<DropDownList>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DropDownList ctList = new DropDownList();
                ctList.ID = dt.Rows[i]["ID"].ToString();
                ctList.名称 = dt.Rows[i]["名称"].ToString();
                list2.Add((ctList));
                listo2.Add((ctList));
            }
            country.ItemsSource = list2;
            country.SelectedValuePath = "ID";
            country.DisplayMemberPath = "名称";
        }

        /// <summary>
        /// Builds the title dictionary the same way as initCountry, passing "" as the second query
        /// argument, and hooks the selection handler here.
        /// </summary>
        private void initZhicheng()
        {
            DataTable dt = Sql.getDicZhicheng(DBUTils.getCon().CreateCommand(), "");
            list1 = new List<DropDownList>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DropDownList cList = new DropDownList();
                cList.ID = dt.Rows[i]["ID"].ToString();
                cList.名称 = dt.Rows[i]["名称"].ToString();
                list1.Add(cList);
                listo1.Add(cList);
            }
            jszc.ItemsSource = list1;
            jszc.SelectedValuePath = "ID";
            jszc.DisplayMemberPath = "名称";
            jszc.SelectionChanged += Jszc_SelectionChanged;
        }

        /// <summary>
        /// Ignores a cleared selection. If BoolUtils.jingliJszcHandInput accepts the chosen ID, the
        /// selection and text are emptied so that the user types a title instead.
        /// </summary>
        private void Jszc_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (jszc.SelectedValue == null)
            {
                return;
            }
            if (candidateListControl != null)
            {
                candidateListControl.flag5.Visibility = Visibility.Visible;
            }
            if (BoolUtils.jingliJszcHandInput(jszc.SelectedValue.ToString()))
            {
                jszc.SelectedValue = null;
                jszc.Text = "";
            }
        }

        /// <summary>
        /// Rebuilds jingliLists from the database and rebinds the view. Columns 6 to 14 are read by
        /// position and the research-work column by name.
        /// </summary>
        private void getCandidateJingliList()
        {
            jingliLists = new List<JingliList>();
            DataTable dt = Sql.getCandidateJingliList(DBUTils.getCon().CreateCommand(), this.id);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                JingliList jingliList = new JingliList();
                // Convert.ToInt32 throws if the stored position is empty or not numeric.
                jingliList.xuhao = Convert.ToInt32(dt.Rows[i][6].ToString());
                jingliList.start = dt.Rows[i][7].ToString();
                jingliList.end = dt.Rows[i][8].ToString();
                jingliList.country = dt.Rows[i][9].ToString();
                jingliList.dw = dt.Rows[i][10].ToString();
                jingliList.xzzw = dt.Rows[i][11].ToString();
                jingliList.jszw = dt.Rows[i][12].ToString();
                jingliList.jszcId = dt.Rows[i][13].ToString();
                jingliList.jszcMc = dt.Rows[i][14].ToString();
                jingliList.kygz = dt.Rows[i]["主要科研工作"].ToString();
                // Display text: the stored name when the ID is a hand-input one, "" for an empty
                // ID, and otherwise column 2 of the dictionary row found by ID. That is one extra
                // query per entry, and it throws if the lookup returns no rows.
                jingliList.jszcV = BoolUtils.jingliJszcHandInput(jingliList.jszcId) ? jingliList.jszcMc : jingliList.jszcId == "" ? "" : Sql.getDicZhichengById(DBUTils.getCon().CreateCommand(), jingliList.jszcId).Rows[0][2].ToString();
                jingliLists.Add(jingliList);
            }
            this.list.ItemsSource = jingliLists;
            // At ten entries the input panel is disabled, the same limit Save_Click enforces.
            if (jingliLists.Count >= 10)
            {
                input.IsEnabled = false;
            }
            else
            {
                input.IsEnabled = true;
            }
        }

        /// <summary>
        /// Builds an entry like Save_Click does, but keeps a blank end date and uses a jszcV rule
        /// keyed on the ID "121". It changes only the in-memory list and never saves.
        /// </summary>
        private void Temp_Click(object sender, RoutedEventArgs e)
        {
            JingliList jingliList = new JingliList();
            // New entries take the next position. When editing, the position is overwritten with
            // xuhao further down.
            jingliList.xuhao = jingliLists.Count + 1;
            jingliList.start = this.start.Text;
            jingliList.end = this.end.Text;
            jingliList.country = this.country.SelectedValue == null ? "" : this.country.SelectedValue.ToString();
            jingliList.dw = this.dw.Text;
            jingliList.kygz = this.kygz.Text;
            jingliList.xzzw = this.xzzw.Text;
            jingliList.jszw = this.jszw.Text;
            jingliList.jszcId = this.jszc.SelectedValue == null ? "" : jszc.SelectedValue.ToString();
            jingliList.jszcMc = this.jszcMc.Text;
            jingliList.jszcV = jingliList.jszcId == "121" ? jingliList.jszcMc : jszc.Text;
            if (jingliList.start != "")
            {
                // DateTime.Parse throws on text it cannot read. A blank end date is compared as
                // the current time.
                DateTime dtStart = DateTime.Parse(start.Text);
                DateTime dtEnd = end.Text == "" ? DateTime.Now : DateTime.Parse(end.Text);
                if (DateTime.Compare(dtStart, dtEnd) > 0)
                {
                    MsgUtils.showMyInfo("开始年月不能晚于结束年月", MsgUtils.INFO);
                    return;
                }
            }
            // A value of -1 appends under the ten-entry limit. Any other value replaces the entry
            // whose xuhao matches, and does nothing if none matches.
            if (xuhao == -1)
            {
                if (jingliLists.Count >= 10)
                {
                    MsgUtils.showMyInfo("主要经历最多为10项", MsgUtils.INFO);
                    return;
                }
                this.candidateListControl.flag5.Visibility = Visibility.Visible;
                this.jingliLists.Add(jingliList);
            }
            else
            {
                this.candidateListControl.flag5.Visibility = Visibility.Visible;
                for (int i = 0; i < jingliLists.Count; i++)
                {
                    if (jingliLists[i].xuhao == xuhao)
                    {
                        jingliList.xuhao = xuhao;
                        this.jingliLists[i] = jingliList;
                        break;
                    }
                }
            }
            // ItemsSource is set to null first so the view rebinds to the same list object and
            // shows the change.
            this.list.ItemsSource = null;
            this.list.ItemsSource = jingliLists;
            clear();
        }

        /// <summary>
        /// Empties the inputs, hides the jszcMc boxes, returns to append mode and recomputes
        /// whether the panel is enabled from the current count.
        /// </summary>
        private void clear()
        {
            Visibility flag = this.candidateListControl.flag5.Visibility;
            this.jszc.SelectedIndex = -1;
            this.jszc.Text = "";
            this.country.SelectedIndex = -1;
            this.jszcMc.Visibility = Visibility.Hidden;
            this.jszcMcTxt.Visibility = Visibility.Hidden;
            this.xzzw.Text = "";
            this.jszw.Text = "";
            this.start.Text = "";
            this.end.Text = "";
            this.dw.Text = "";
            this.kygz.Text = "";
            xuhao = -1;
            // Emptying the fields above shows flag5; it is put back as it was, so clearing the
            // form alone neither shows nor hides it.
            this.candidateListControl.flag5.Visibility = flag;
            if (jingliLists.Count >= 10)
            {
                input.IsEnabled = false;
            }
            else
            {
                input.IsEnabled = true;
            }
        }

        /// <summary>
        /// After confirmation, removes the selected entry, renumbers the rest as 1..n and saves
        /// them all. For example, deleting position 2 of [1,2,3] leaves positions 1 and 2.
        /// </summary>
        private void Del_Click(object sender, RoutedEventArgs e)
        {
            if (this.list.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请选择要删除的经历信息", MsgUtils.INFO);
                return;
            }
            if (MsgUtils.showMyConfirm("确认删除选择的项") == MsgUtils.OK)
            {
                this.candidateListControl.flag5.Visibility = Visibility.Visible;
                JingliList jingliList = (JingliList)this.list.SelectedItem;
                this.jingliLists.Remove(jingliList);
                for (int i = 0; i < jingliLists.Count; i++)
                {
                    jingliLists[i].xuhao = i + 1;
                }
                this.saveFinal();
                // The removed object keeps its old xuhao. The form is cleared whenever an entry is
                // loaded for editing, because positions have just changed.
                if (jingliList.xuhao == xuhao || xuhao != -1)
                {
                    clear();
                }
            }
        }

        /// <summary>
        /// Replaces every stored entry of this candidate: deletes them all, then inserts the list
        /// in order, in one transaction that is rolled back if any step fails, so the stored
        /// entries stay. Row position d is i+1, not the entry's xuhao. Must be called through
        /// saveFinal, which calls MsgUtils.enableTrue after MsgUtils.enableFalse here.
        /// </summary>
        private bool saveData()
        {
            MsgUtils.enableFalse();
            // The transaction comes from the shared DBUTils connection, and every command below is
            // created on it and given tran.
            OleDbTransaction tran = DBUTils.getCon().BeginTransaction();
            try
            {
                OleDbCommand cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                Sql.deleteCandidateJingli(cmd, id);
                cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                // Read inside the transaction. Column 0 of the first row becomes value "a" on
                // every inserted row.
                string YEAR = Sql.getYear(cmd).Rows[0][0].ToString();

                for (int i = 0; i < jingliLists.Count; i++)
                {
                    // Keys "a" to "m" are the values Sql.insertCandidateJingli receives for one
                    // row.
                    Dictionary<string, string> d = new Dictionary<string, string>();
                    d.Add("a", YEAR);
                    d.Add("b", id);
                    d.Add("c", uuid);
                    d.Add("d", (i + 1) + "");
                    d.Add("e", jingliLists[i].start);
                    d.Add("f", jingliLists[i].end);
                    d.Add("g", jingliLists[i].country);
                    d.Add("h", jingliLists[i].dw);
                    d.Add("i", jingliLists[i].xzzw);
                    d.Add("j", jingliLists[i].jszw);
                    d.Add("k", jingliLists[i].jszcId);
                    d.Add("l", jingliLists[i].jszcMc);
                    d.Add("m", jingliLists[i].kygz);
                    cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                    Sql.insertCandidateJingli(cmd, d);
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
        /// On success, hides flag5 and reloads from the database, so the list and the input panel
        /// reflect what was stored. In both cases it shows a message and calls MsgUtils.enableTrue
        /// to undo enableFalse in saveData.
        /// </summary>
        private void saveFinal()
        {
            if (saveData())
            {
                this.candidateListControl.flag5.Visibility = Visibility.Hidden;
                getCandidateJingliList();
                MsgUtils.showMyInfo("操作成功", MsgUtils.SUCCESS);
            }
            else
            {
                MsgUtils.showMyInfo("操作失败", MsgUtils.ERROR);
            }
            MsgUtils.enableTrue();
        }

        /// <summary>
        /// Swaps the selected entry with the one above it and saves. For example, with xuhao 3,
        /// index 2 gets the entry from index 1 renumbered to 3, and the selected entry goes to
        /// index 1 renumbered to 2. clear() runs first, so the form no longer targets a position
        /// that is about to move.
        /// </summary>
        private void Up_Click(object sender, RoutedEventArgs e)
        {
            if (this.list.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请选择要上移的项", MsgUtils.INFO);
                return;
            }
            JingliList jingliList = (JingliList)this.list.SelectedItem;
            if (jingliList.xuhao == 1)
            {
                MsgUtils.showMyInfo("该项为第一项，不能上移", MsgUtils.INFO);
                return;
            }
            this.candidateListControl.flag5.Visibility = Visibility.Visible;
            clear();
            this.jingliLists[jingliList.xuhao - 1] = this.jingliLists[jingliList.xuhao - 2];
            this.jingliLists[jingliList.xuhao - 1].xuhao = jingliList.xuhao;
            this.jingliLists[jingliList.xuhao - 2] = jingliList;
            // This line changes jingliList.xuhao, so every index that uses it has to be computed
            // before this step.
            this.jingliLists[jingliList.xuhao - 2].xuhao = jingliList.xuhao - 1;
            this.saveFinal();
        }

        /// <summary>
        /// Mirror of Up_Click. With xuhao 2 of 4, index 1 gets the entry from index 2 renumbered to
        /// 2, and the selected entry goes to index 2 renumbered to 3.
        /// </summary>
        private void Down_Click(object sender, RoutedEventArgs e)
        {
            if (this.list.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请选择要下移的项", MsgUtils.INFO);
                return;
            }
            JingliList jingliList = (JingliList)this.list.SelectedItem;
            if (jingliList.xuhao == jingliLists.Count)
            {
                MsgUtils.showMyInfo("该项为最后一项，不能下移", MsgUtils.INFO);
                return;
            }
            this.candidateListControl.flag5.Visibility = Visibility.Visible;
            clear();
            this.jingliLists[jingliList.xuhao - 1] = this.jingliLists[jingliList.xuhao];
            this.jingliLists[jingliList.xuhao - 1].xuhao = jingliList.xuhao;
            this.jingliLists[jingliList.xuhao] = jingliList;
            // jingliList.xuhao still holds the old position here and is raised by one only by this
            // assignment.
            this.jingliLists[jingliList.xuhao].xuhao = jingliList.xuhao + 1;
            this.saveFinal();
        }

        /// <summary>
        /// Loads the selected entry into the form and sets xuhao, so the next save replaces that
        /// entry. Loading fires the change handlers that show flag5, which is why flag5 is hidden
        /// at the end.
        /// </summary>
        private void List_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (this.list.SelectedItem == null)
            {
                return;
            }
            JingliList jingliList = (JingliList)this.list.SelectedItem;
            if (jingliList.jszcId != "")
            {
                this.jszc.SelectedValue = jingliList.jszcId;
            }
            else
            {
                jszc.SelectedIndex = -1;
            }
            if (BoolUtils.jingliJszcHandInput(jingliList.jszcId))
            {
                jszc.Text = jingliList.jszcMc;
            }
            else
            {
                jszcMc.Visibility = Visibility.Hidden;
                jszcMcTxt.Visibility = Visibility.Hidden;
                jszcMc.Text = "";
            }
           
            this.start.Text = jingliList.start;
            // An end stored as "至今" is shown as a blank end date, the inverse of Save_Click.
            this.end.Text = jingliList.end == "至今" ? "" : jingliList.end;
            this.country.SelectedValue = jingliList.country;
            this.dw.Text = jingliList.dw;
            this.xzzw.Text = jingliList.xzzw;
            this.jszw.Text = jingliList.jszw;
            this.xuhao = jingliList.xuhao;
            this.kygz.Text = jingliList.kygz;
            if (candidateListControl != null)
            {
                this.candidateListControl.flag5.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Start date, country and dw are required.
        /// </summary>
        private void Save_Click(object sender, RoutedEventArgs e)
        {
            if (this.start.Text == "" || this.country.SelectedValue == null || dw.Text == "")
            {
                MsgUtils.showMyInfo("请将必填项填写完整", MsgUtils.INFO);
                return;
            }
            JingliList jingliList = new JingliList();
            jingliList.xuhao = jingliLists.Count + 1;
            jingliList.start = this.start.Text;
            // A blank end date is stored as "至今".
            jingliList.end = this.end.Text == "" ? "至今" : this.end.Text;
            jingliList.country = this.country.SelectedValue == null ? "" : this.country.SelectedValue.ToString();
            jingliList.dw = this.dw.Text;
            jingliList.kygz = this.kygz.Text;
            jingliList.xzzw = this.xzzw.Text;
            jingliList.jszw = this.jszw.Text;
            // Typed text with no selection is stored under the ID "121" with the text as jszcMc. A
            // selected title stores its ID, and stores jszcMc only when that ID is a hand-input
            // one. An empty box gives "" for both.
            jingliList.jszcId = this.jszc.SelectedValue == null ? ( jszc.Text == "" ? "" : "121" ) : jszc.SelectedValue.ToString();
            jingliList.jszcMc = this.jszc.SelectedValue == null ? jszc.Text : BoolUtils.jingliJszcHandInput(this.jszc.SelectedValue.ToString()) ? jszc.Text : "";
            jingliList.jszcV = jingliList.jszcId == "121" ? jingliList.jszcMc : jszc.Text;
            if (jingliList.start != "")
            {
                DateTime dtStart = DateTime.Parse(start.Text);
                DateTime dtEnd = end.Text == "" ? DateTime.Now : DateTime.Parse(end.Text);
                if (DateTime.Compare(dtStart, dtEnd) > 0)
                {
                    MsgUtils.showMyInfo("开始年月不能晚于结束年月", MsgUtils.INFO);
                    return;
                }
            }
            // Same append-or-replace rule as Temp_Click, followed by a full save.
            if (xuhao == -1)
            {
                if (jingliLists.Count >= 10)
                {
                    MsgUtils.showMyInfo("主要经历最多为10项", MsgUtils.INFO);
                    return;
                }
                this.candidateListControl.flag5.Visibility = Visibility.Visible;
                this.jingliLists.Add(jingliList);
            }
            else
            {
                this.candidateListControl.flag5.Visibility = Visibility.Visible;
                for (int i = 0; i < jingliLists.Count; i++)
                {
                    if (jingliLists[i].xuhao == xuhao)
                    {
                        jingliList.xuhao = xuhao;
                        this.jingliLists[i] = jingliList;
                        break;
                    }
                }
            }
            // Saves before clear(), so clear() sees the reloaded list. saveFinal hides flag5 only
            // when the save succeeds, and clear() keeps it as it is.
            this.saveFinal();
            this.clear();
        }

        /// <summary>
        /// clear() restores flag5 to its previous state, so the reset hides it explicitly.
        /// </summary>
        private void Reset_Click(object sender, RoutedEventArgs e)
        {
            clear();
            this.candidateListControl.flag5.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// This handler and the two below mark the form as changed by showing flag5.
        /// </summary>
        private void SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.candidateListControl != null)
            {
                this.candidateListControl.flag5.Visibility = Visibility.Visible;
            }
        }

        private void SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.candidateListControl != null)
            {
                this.candidateListControl.flag5.Visibility = Visibility.Visible;
            }
        }

        private void TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.candidateListControl != null)
            {
                this.candidateListControl.flag5.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Text that does not match a dictionary item is discarded, and the full list is restored.
        /// </summary>
        private void Jszc_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.jszc.SelectedValue == null)
            {
                this.jszc.Text = "";
            }
            this.jszc.ItemsSource = listo1;
        }

        /// <summary>
        /// Filtering runs in Timeout_Tick once this key event has finished.
        /// </summary>
        private void Jszc_KeyUp(object sender, KeyEventArgs e)
        {
            timeout.Start();
        }

        /// <summary>
        /// Clicking a DatePicker opens its calendar.
        /// </summary>
        private void MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            (sender as DatePicker).IsDropDownOpen = true;
        }

        private void Country_KeyUp(object sender, KeyEventArgs e)
        {
            timeout1.Start();
        }

        private void Country_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.country.SelectedValue == null)
            {
                this.country.Text = "";
            }
        }

        /// <summary>
        /// Puts back the full country list after a filtered drop-down closes.
        /// </summary>
        private void Country_DropDownClosed(object sender, EventArgs e)
        {
            this.country.ItemsSource = listo2;
        }

        private void Jszc_DropDownClosed(object sender, EventArgs e)
        {
            this.jszc.ItemsSource = listo1;
        }

        /// <summary>
        /// Sets the watermark of the inner DatePickerTextBox through its template part
        /// "PART_Watermark". It stops quietly if any of these parts is not found.
        /// </summary>
        private void End_Loaded(object sender, RoutedEventArgs e)
        {
            var _date = sender as DatePicker;
            if (_date == null) { return; }

            var _dateTxt = GetChildOfType<DatePickerTextBox>(_date);
            if (_dateTxt == null) { return; }

            var _watermark = _dateTxt.Template.FindName("PART_Watermark", _dateTxt) as ContentControl;
            if (_watermark == null) { return; }

            _watermark.Content = "若不填写，默认为至今";
        }

        /// <summary>
        /// Depth-first search of the visual tree. Each child is tested before its own subtree, and
        /// the first match of type T is returned, or null if there is none.
        /// </summary>
        private static T GetChildOfType<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj == null) { return null; }

            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                var child = VisualTreeHelper.GetChild(depObj, i);

                var result = (child as T) ?? GetChildOfType<T>(child);
                if (result != null) { return result; }
            }
            return null;
        }

        private void Start_Loaded(object sender, RoutedEventArgs e)
        {
            var _date = sender as DatePicker;
            if (_date == null) { return; }

            var _dateTxt = GetChildOfType<DatePickerTextBox>(_date);
            if (_dateTxt == null) { return; }

            var _watermark = _dateTxt.Template.FindName("PART_Watermark", _dateTxt) as ContentControl;
            if (_watermark == null) { return; }

            _watermark.Content = "选择日期";
        }

        /// <summary>
        /// Loads the selected entry like List_MouseUp does, but enables the input panel even at ten
        /// entries so an existing entry can be edited. It leaves the jszcMc boxes as they are.
        /// </summary>
        private void Edit_Click(object sender, RoutedEventArgs e)
        {
            if (this.list.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请选择要编辑的项", MsgUtils.INFO);
                return;
            }
            this.input.IsEnabled = true;
            JingliList jingliList = (JingliList)this.list.SelectedItem;
            if (jingliList.jszcId != "")
            {
                this.jszc.SelectedValue = jingliList.jszcId;
            }
            else
            {
                jszc.SelectedIndex = -1;
            }
            if (BoolUtils.jingliJszcHandInput(jingliList.jszcId))
            {
                jszc.Text = jingliList.jszcMc;
            }
            this.start.Text = jingliList.start;
            this.end.Text = jingliList.end == "至今" ? "" : jingliList.end;
            this.country.SelectedValue = jingliList.country;
            this.dw.Text = jingliList.dw;
            this.xzzw.Text = jingliList.xzzw;
            this.jszw.Text = jingliList.jszw;
            this.xuhao = jingliList.xuhao;
            this.kygz.Text = jingliList.kygz;
            if (candidateListControl != null)
            {
                this.candidateListControl.flag5.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Re-raises the wheel as a MouseWheel event from list with the same delta, so handlers
        /// above the list receive it.
        /// </summary>
        private void list_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            eventArg.RoutedEvent = MouseWheelEvent;
            eventArg.Source = sender;
            list.RaiseEvent(eventArg);
        }
    }
}
