/*
 * Edits and saves one candidate's work record in a WPF form. The constructor fills each combo box
 * from database lookups and loads any stored record into the controls. Only then does it keep the
 * parent list control, so the selections made while loading reach handlers that see a null parent
 * and leave its flag2 marker alone. Later edits show flag2, and a successful save hides it again.
 * The country, ssbm and ssbmw1 boxes filter their items as the user types, through zero-interval
 * timers, and get a full item list back when their drop-down closes.
 */
using SYNOLOR.entity;
using SYNOLOR.util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SYNOLOR.views.candidate
{
    /// <summary>
    /// WorkInfoControl.xaml 的交互逻辑
    /// </summary>
    public partial class WorkInfoControl : UserControl
    {
        private String id;
        private String uuid;
        /// <summary>
        /// Filled from the first column of the loaded record, and stays empty when the candidate
        /// has none.
        /// </summary>
        private String workId = "";
        CandidateListControl candidateListControl;
        /// <summary>
        /// Each timer has a zero interval and is stopped in its own Tick, so one Start runs its
        /// handler once. That run comes on a later dispatcher pass, after the key or selection
        /// event that started it has finished. timer serves qylb; the other three filter country,
        /// ssbm and ssbmw1.
        /// </summary>
        System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer();
        System.Windows.Threading.DispatcherTimer timeout = new System.Windows.Threading.DispatcherTimer();
        System.Windows.Threading.DispatcherTimer timeout1 = new System.Windows.Threading.DispatcherTimer();
        System.Windows.Threading.DispatcherTimer timeoutx = new System.Windows.Threading.DispatcherTimer();
        /// <summary>
        /// Each searchable box keeps two lists holding the same item objects. The first is bound at
        /// setup, and the second (suffix o or 1) is rebound when the drop-down closes. Filtering
        /// builds new lists with FindAll, so neither list is ever shrunk.
        /// </summary>
        List<DropDownList> list = new List<DropDownList>();
        List<DropDownList> listo = new List<DropDownList>();
        List<DropDownList> listx;
        List<DropDownList> listx1;
        List<DropDownList> list1 = new List<DropDownList>();
        List<DropDownList> list1o = new List<DropDownList>();
        /// <summary>
        /// The init calls must run before getWorkInfo, which selects values in the boxes they fill
        /// and depends on the SelectionChanged handlers they subscribe. The timers are wired
        /// afterwards, but only later user input starts them.
        /// </summary>
        public WorkInfoControl(String ID, String UUID, CandidateListControl candidateListControl)
        {
            InitializeComponent();
            this.id = ID;
            this.uuid = UUID;
            initCountry();
            this.initProvince();
            this.initDWXZItems();
            this.initCYXZItems();
            this.initBMLBItems();
            this.initGZY();
            this.getCandidate();
            this.getWorkInfo();
            this.candidateListControl = candidateListControl;
            timer.Interval = new TimeSpan(0, 0, 0);
            timeout.Interval = new TimeSpan(0, 0, 0);
            timeout.Tick += Timeout_Tick;
            timer.Tick += Timer_Tick;
            timeout1.Interval = new TimeSpan(0, 0, 0);
            timeout1.Tick += Timeout1_Tick;
            timeoutx.Interval = new TimeSpan(0, 0, 0);
            timeoutx.Tick += Timeoutx_Tick;
        }

        /// <summary>
        /// Keeps the countries whose name contains the trimmed typed text; an empty box matches
        /// every item, since Contains with an empty string is true. ItemsSource is cleared before
        /// the new list is set so the box rebinds, and the drop-down is opened to show the matches.
        /// </summary>
        private void Timeoutx_Tick(object sender, EventArgs e)
        {
            timeoutx.Stop();
            List<DropDownList> listz = listx.FindAll(t => t.名称.Contains(this.country.Text.Trim()));
            country.ItemsSource = null;
            country.ItemsSource = listz;
            country.IsDropDownOpen = true;
        }

        /// <summary>
        /// Same filtering as Timeoutx_Tick, over the items initSSBM last built for ssbm.
        /// </summary>
        private void Timeout_Tick(object sender, EventArgs e)
        {
            timeout.Stop();
            List<DropDownList> listz = list.FindAll(t => t.名称.Contains(this.ssbm.Text.Trim()));
            ssbm.ItemsSource = null;
            ssbm.ItemsSource = listz;
            ssbm.IsDropDownOpen = true;
        }
        /// <summary>
        /// Same filtering again, over the ssbmw1 items from initGZY.
        /// </summary>
        private void Timeout1_Tick(object sender, EventArgs e)
        {
            timeout1.Stop();
            List<DropDownList> listz = list1.FindAll(t => t.名称.Contains(this.ssbmw1.Text.Trim()));
            ssbmw1.ItemsSource = null;
            ssbmw1.ItemsSource = listz;
            ssbmw1.IsDropDownOpen = true;
        }

        /// <summary>
        /// Loads the dictionary rows for code "304" into both ssbmw1 lists. The box stays hidden
        /// until an ssbm value passes BoolUtils.workGZY.
        /// </summary>
        private void initGZY()
        {
            DataTable dataTable = Sql.getDICBW(DBUTils.getCon().CreateCommand(), "304");
            this.list1 = new List<DropDownList>();
            this.list1o = new List<DropDownList>();
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                DropDownList t = new DropDownList();
                t.ID = dataTable.Rows[i]["ID"].ToString();
                t.名称 = dataTable.Rows[i]["名称"].ToString();
                this.list1.Add(t);
                this.list1o.Add(t);
            }
            this.ssbmw1.ItemsSource = this.list1;
            this.ssbmw1.SelectedValuePath = "ID";
            this.ssbmw1.DisplayMemberPath = "名称";
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            timer.Stop();
            // A ComboBoxItem's ToString is its type name, a colon and its content, so this matches
            // the hand-entry item of qylb. Clearing it here, from the timer, runs after the
            // selection change has been fully processed, which leaves the box empty for typing.
            if (this.qylb.SelectedValue != null && this.qylb.SelectedValue.ToString() == "System.Windows.Controls.ComboBoxItem: 其他（手工填写）")
            {
                this.qylb.Text = "";
            }
        }

        /// <summary>
        /// Reads only the first row of the candidate's stored record, by column position; with no
        /// row the form keeps its defaults. Setting SelectedValue raises the handlers the init
        /// calls subscribed, so the order of assignments below matters.
        /// </summary>
        private void getWorkInfo()
        {
            DataTable candidateWork = Sql.getCandidateWork(DBUTils.getCon().CreateCommand(), this.id);
            if (candidateWork.Rows.Count == 0)
            {
                return;
            }
            this.workId = candidateWork.Rows[0][0].ToString();
            this.qc.Text = candidateWork.Rows[0][7].ToString();
            this.jszw.Text = candidateWork.Rows[0][9].ToString();
            this.xzzw.Text = candidateWork.Rows[0][10].ToString();
            this.road.Text = candidateWork.Rows[0][11].ToString();
            this.yb.Text = candidateWork.Rows[0][12].ToString();
            this.gddh.Text = candidateWork.Rows[0][13].ToString();
            this.cz.Text = candidateWork.Rows[0][14].ToString();
            // Raises Country_SelectionChanged, which enables or disables province and county for
            // this value before they are filled below.
            this.country.SelectedValue = candidateWork.Rows[0][15].ToString();
            if (SYNOLOR.util.BoolUtils.isChina(candidateWork.Rows[0][15].ToString()))
            {
                if (candidateWork.Rows[0][16].ToString() != "")
                {
                    this.province.SelectedValue = candidateWork.Rows[0][16].ToString();
                    // Province_SelectionChanged also rebuilds the county list when the selection
                    // changes. In either case the list exists before the county text is set below.
                    this.initCounty(candidateWork.Rows[0][16].ToString());
                }
            }
            else
            {
                this.province.IsEnabled = false;
                this.county.IsEnabled = false;
            }
            this.county.Text = candidateWork.Rows[0][17].ToString();
            if (candidateWork.Rows[0][18].ToString() != "")
            {
                this.dwxz.SelectedValue = candidateWork.Rows[0][18].ToString();
            }
            if (SYNOLOR.util.BoolUtils.isCompany(candidateWork.Rows[0][18].ToString()))
            {
                this.qylbtxt.Visibility = Visibility.Visible;
                this.qylb.Visibility = Visibility.Visible;
            }
            if (candidateWork.Rows[0][20].ToString() != "")
            {
                this.bmlb.SelectedValue = candidateWork.Rows[0][20].ToString();
                // initSSBM empties ssbm.Text and rebinds its items, so it must run before the
                // stored ssbm value and text are applied.
                this.initSSBM(candidateWork.Rows[0][20].ToString());
            }
            if (candidateWork.Rows[0][21].ToString() != "")
            {
                // This raises Ssbm_SelectionChanged. For a value where workNeedHandInput returns
                // true, that handler clears the selection and text, which is why column 22 is
                // written back as text just after.
                this.ssbm.SelectedValue = candidateWork.Rows[0][21].ToString();
            }
            if (SYNOLOR.util.BoolUtils.workNeedHandInput(candidateWork.Rows[0][21].ToString()))
            {
                this.ssbm.Text = candidateWork.Rows[0][22].ToString();
            }
            else if (SYNOLOR.util.BoolUtils.workGZY(candidateWork.Rows[0][21].ToString()))
            {
                this.ssbmwtxt1.Visibility = Visibility.Visible;
                this.ssbmw1.Visibility = Visibility.Visible;
                // For workGZY values, column 22 holds an ssbmw1 item ID rather than free text.
                this.ssbmw1.SelectedValue = candidateWork.Rows[0][22].ToString();
            }
            this.qylb.Text = candidateWork.Rows[0][23].ToString();
            this.yy.Text = candidateWork.Rows[0][24].ToString();
            this.zggb.Text = candidateWork.Rows[0][25].ToString();
        }

        private void getCandidate()
        {
            // Expects the candidate row to exist, since Rows[0] is read with no count check. yy is
            // shown only when workisHospital returns true for column 42. Save_Click requires a yy
            // selection only while yy is visible.
            if (SYNOLOR.util.BoolUtils.workisHospital(Sql.getCandidateByID(DBUTils.getCon().CreateCommand(), this.id).Rows[0][42].ToString()))
            {
                this.yytxt.Visibility = Visibility.Visible;
                this.yy.Visibility = Visibility.Visible;
                return;
            }
            this.yytxt.Visibility = Visibility.Hidden;
            this.yy.Visibility = Visibility.Hidden;
        }

        private void initProvince()
        {
            // The rows getProvinceCityByJibie returns for level "1" fill the province box, and its
            // handler then builds the county list for the chosen province.
            this.province.ItemsSource = Sql.getProvinceCityByJibie(DBUTils.getCon().CreateCommand(), "1").DefaultView;
            this.province.SelectedValuePath = "ID";
            this.province.DisplayMemberPath = "名称";
            this.province.SelectionChanged += Province_SelectionChanged;
        }

        private void Province_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared province, as Country_SelectionChanged sets for non-China values, also
            // empties the county items.
            if (this.province.SelectedValue == null)
            {
                this.county.ItemsSource = null;
                return;
            }
            if (candidateListControl != null)
            {
                this.candidateListControl.flag2.Visibility = System.Windows.Visibility.Visible;
            }
            String provinceId = this.province.SelectedValue.ToString();
            this.initCounty(provinceId);
        }

        /// <summary>
        /// Items carry only a name, and SelectedValuePath is 名称, so a county's selected value is
        /// its name. A placeholder item goes last, and County_SelectionChanged clears the box when
        /// it is picked. Example: a province with 3 child rows gives 4 items.
        /// </summary>
        private void initCounty(String parentId)
        {
            DataTable provinceCityByParentID = Sql.getProvinceCityByParentID(DBUTils.getCon().CreateCommand(), parentId);
            List<DropDownList> list = new List<DropDownList>();
            for (int i = 0; i < provinceCityByParentID.Rows.Count; i++)
            {
                DropDownList dropDownList = new DropDownList();
                dropDownList.名称 = provinceCityByParentID.Rows[i]["名称"].ToString();
                list.Add(dropDownList);
            }
            var hand = new DropDownList();
            hand.名称 = "（手工填写）";
            list.Add(hand);
            // Setting null first makes the box drop the old items before binding the new list.
            this.county.ItemsSource = null;
            this.county.ItemsSource = list;
            this.county.SelectedValuePath = "名称";
            this.county.DisplayMemberPath = "名称";
        }

        private void initCountry()
        {
            DataTable country = Sql.getCountry(DBUTils.getCon().CreateCommand());
            this.listx = new List<DropDownList>();
            this.listx1 = new List<DropDownList>();
            for (int i = 0; i < country.Rows.Count; i++)
            {
                DropDownList t = new DropDownList();
                t.ID = country.Rows[i]["ID"].ToString();
                t.名称 = country.Rows[i]["名称"].ToString();
                this.listx.Add(t);
                this.listx1.Add(t);
            }
            this.country.ItemsSource = this.listx;
            this.country.SelectedValuePath = "ID";
            this.country.DisplayMemberPath = "名称";
            // SelectedIndex 0 is set before SelectionChanged is subscribed, so this default
            // selection does not run Country_SelectionChanged. Country_LostFocus falls back to
            // this same first item.
            this.country.SelectedIndex = 0;
            this.country.SelectionChanged += Country_SelectionChanged;
        }

        private void Country_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.country.SelectedValue == null)
            {
                return;
            }
            if (candidateListControl != null)
            {
                this.candidateListControl.flag2.Visibility = System.Windows.Visibility.Visible;
            }
            // For a country that is not China, the province selection and county text are cleared
            // and both boxes are disabled. A China value enables them again.
            if (!SYNOLOR.util.BoolUtils.isChina(this.country.SelectedValue.ToString()))
            {
                this.province.SelectedIndex = -1;
                this.province.IsEnabled = false;
                this.county.Text = "";
                this.county.IsEnabled = false;
                return;
            }
            this.province.IsEnabled = true;
            this.county.IsEnabled = true;
        }

        private void initBMLBItems()
        {
            this.bmlb.ItemsSource = Sql.getDICDWBM(DBUTils.getCon().CreateCommand()).DefaultView;
            this.bmlb.SelectedValuePath = "ID";
            this.bmlb.DisplayMemberPath = "名称";
            this.bmlb.SelectionChanged += Bmlb_SelectionChanged;
        }

        /// <summary>
        /// Rebuilds ssbm's items for the chosen bmlb ID. "1" reuses the level-1 query from
        /// initProvince, and "3" needs no list and sets fixed, read-only text. Any other ID loads
        /// the dictionary rows for that ID. For "3", list and listo keep their old contents, and
        /// Ssbm_DropDownClosed does not rebind them.
        /// </summary>
        private void initSSBM(String dwbmId)
        {
            DataTable dataTable = null;
            this.ssbm.IsEnabled = true;
            this.ssbm.Text = "";
            if (dwbmId == "1")
            {
                dataTable = Sql.getProvinceCityByJibie(DBUTils.getCon().CreateCommand(), "1");
            }
            else if (dwbmId == "3")
            {
                this.ssbm.Text = "中国人民解放军";
                this.ssbm.IsEnabled = false;
                return;
            }
            else
            {
                dataTable = Sql.getDICBW(DBUTils.getCon().CreateCommand(), dwbmId);
            }
            this.list = new List<DropDownList>();
            this.listo = new List<DropDownList>();
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                DropDownList t = new DropDownList();
                t.ID = dataTable.Rows[i]["ID"].ToString();
                t.名称 = dataTable.Rows[i]["名称"].ToString();
                this.list.Add(t);
                this.listo.Add(t);
            }
            this.ssbm.ItemsSource = this.list;
            this.ssbm.SelectedValuePath = "ID";
            this.ssbm.DisplayMemberPath = "名称";
            // Removed first so that the handler stays subscribed once, however often this runs.
            this.ssbm.SelectionChanged -= Ssbm_SelectionChanged;
            this.ssbm.SelectionChanged += Ssbm_SelectionChanged;
        }

        /// <summary>
        /// Chooses which secondary input follows ssbm. A null value, as when a filter rebinds the
        /// items, hides and clears both ssbmw and ssbmw1.
        /// </summary>
        private void Ssbm_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.ssbm.SelectedValue == null)
            {
                this.ssbmwtxt.Visibility = Visibility.Hidden;
                this.ssbmw.Visibility = Visibility.Hidden;
                this.ssbmw.Text = "";
                this.ssbmwtxt1.Visibility = Visibility.Hidden;
                this.ssbmw1.Visibility = Visibility.Hidden;
                this.ssbmw1.SelectedIndex = -1;
                return;
            }
            if (candidateListControl != null)
            {
                this.candidateListControl.flag2.Visibility = System.Windows.Visibility.Visible;
            }
            String pcaId = this.ssbm.SelectedValue.ToString();
            if (SYNOLOR.util.BoolUtils.workNeedHandInput(pcaId))
            {
                this.ssbmwtxt1.Visibility = Visibility.Hidden;
                this.ssbmw1.Visibility = Visibility.Hidden;
                // Dropping the selection re-enters this handler with a null value. That pass hides
                // and clears the secondary inputs, leaving ssbm empty for typed text.
                this.ssbm.SelectedValue = null;
                this.ssbm.Text = "";
                return;
            }
            // ssbmw1 is shown with no selection, so a fresh item must be picked for each new ssbm
            // value.
            if (SYNOLOR.util.BoolUtils.workGZY(pcaId))
            {
                this.ssbmwtxt1.Visibility = Visibility.Visible;
                this.ssbmw1.Visibility = Visibility.Visible;
                this.ssbmw1.SelectedIndex = -1;
                return;
            }
            this.ssbmwtxt.Visibility = Visibility.Hidden;
            this.ssbmw.Visibility = Visibility.Hidden;
            this.ssbmw.Text = "";
            this.ssbmwtxt1.Visibility = Visibility.Hidden;
            this.ssbmw1.Visibility = Visibility.Hidden;
            this.ssbmw1.SelectedIndex = -1;
        }

        /// <summary>
        /// Every bmlb change rebuilds ssbm through initSSBM, which discards any earlier ssbm choice
        /// or text.
        /// </summary>
        private void Bmlb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.bmlb.SelectedValue == null)
            {
                return;
            }
            if (candidateListControl != null)
            {
                this.candidateListControl.flag2.Visibility = System.Windows.Visibility.Visible;
            }
            String dwbmId = this.bmlb.SelectedValue.ToString();
            this.initSSBM(dwbmId);
        }

        private void initCYXZItems()
        {
            this.cyxz.ItemsSource = Sql.getDICCYXZ(DBUTils.getCon().CreateCommand()).DefaultView;
            this.cyxz.SelectedValuePath = "ID";
            this.cyxz.DisplayMemberPath = "名称";
        }

        private void initDWXZItems()
        {
            this.dwxz.ItemsSource = Sql.getDICDWXZ(DBUTils.getCon().CreateCommand()).DefaultView;
            this.dwxz.SelectedValuePath = "ID";
            this.dwxz.DisplayMemberPath = "名称";
            this.dwxz.SelectionChanged += Dwxz_SelectionChanged;
        }

        private void Dwxz_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.dwxz.SelectedValue == null)
            {
                return;
            }
            if (candidateListControl != null)
            {
                this.candidateListControl.flag2.Visibility = System.Windows.Visibility.Visible;
            }
            // When isCompany returns false for the dwxz value, qylb is hidden and its selection
            // dropped, so a stale qylb value is not stored.
            if (SYNOLOR.util.BoolUtils.isCompany(this.dwxz.SelectedValue.ToString()))
            {
                this.qylbtxt.Visibility = Visibility.Visible;
                this.qylb.Visibility = Visibility.Visible;
                return;
            }
            this.qylbtxt.Visibility = Visibility.Hidden;
            this.qylb.Visibility = Visibility.Hidden;
            this.qylb.SelectedIndex = -1;
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            // Missing required fields only raise a confirmation; any answer other than Cancel
            // saves anyway. A county text over 20 characters always blocks the save. The checks on
            // yy, ssbmw and ssbmw1 apply only while those controls are visible.
            if (this.qc.Text == "" || this.yb.Text == "" || this.gddh.Text == "" || this.dwxz.SelectedValue == null || this.bmlb.SelectedValue == null || (this.bmlb.SelectedValue.ToString() != "3" && this.ssbm.SelectedValue == null) || this.zggb.SelectedValue == null || (SYNOLOR.util.BoolUtils.isChina(this.country.SelectedValue.ToString()) && this.province.SelectedValue == null) || (SYNOLOR.util.BoolUtils.isCompany(this.dwxz.SelectedValue.ToString()) && this.qylb.Text == "") || (this.yy.Visibility == Visibility.Visible && this.yy.SelectedValue == null) || (this.ssbmw.Visibility == Visibility.Visible && this.ssbmw.Text == "") || (this.ssbmw1.Visibility == Visibility.Visible && this.ssbmw1.SelectedValue == null))
            {
                if (MsgUtils.showMyConfirm("有必填项未填，是否保存") == MsgUtils.Cancel)
                {
                    return;
                }
            }
            if (this.county.Text.Length > 20)
            {
                MsgUtils.showMyInfo("地区名称过长(应小于等于20字)", MsgUtils.INFO);
                return;
            }
            // Pairs with enableTrue at the end. Both early returns above happen before this call.
            MsgUtils.enableFalse();
            Dictionary<String, Object> keyValuePairs = new Dictionary<String, Object>();
            keyValuePairs.Add("b", this.id);
            keyValuePairs.Add("c", this.uuid);
            keyValuePairs.Add("d", this.qc.Text);
            keyValuePairs.Add("e", "");
            keyValuePairs.Add("f", this.jszw.Text);
            keyValuePairs.Add("g", this.xzzw.Text);
            keyValuePairs.Add("h", this.road.Text);
            keyValuePairs.Add("i", this.yb.Text);
            keyValuePairs.Add("j", this.gddh.Text);
            keyValuePairs.Add("k", this.cz.Text);
            keyValuePairs.Add("l", this.country.SelectedValue == null ? "" : this.country.SelectedValue.ToString());
            // m holds the province only when the country value is "1"; otherwise it is empty even
            // if a province is selected.
            keyValuePairs.Add("m", this.country.SelectedValue == null ? "" : (this.country.SelectedValue.ToString() == "1" ? (this.province.SelectedValue == null ? "" : this.province.SelectedValue.ToString()) : ""));
            keyValuePairs.Add("n", this.county.Text);
            keyValuePairs.Add("o", this.dwxz.SelectedValue == null ? "" : this.dwxz.SelectedValue.ToString());
            keyValuePairs.Add("q", this.bmlb.SelectedValue == null ? "" : this.bmlb.SelectedValue.ToString());
            // r: bmlb "3" always gives "8888". Otherwise the selected ssbm ID is used. With no
            // selection but typed text, bmlb "2" gives "805" and any other bmlb gives "". Example:
            // bmlb "2" with unmatched typed text gives "805".
            keyValuePairs.Add("r", this.bmlb.SelectedValue == null ? "" : (this.bmlb.SelectedValue.ToString() == "3" ? "8888" : (this.ssbm.SelectedValue == null ? (this.ssbm.Text == "" ? "" : (this.bmlb.SelectedValue.ToString() == "2" ? "805" : "")) : this.ssbm.SelectedValue.ToString())));
            // While ssbmw1 is visible, s takes its selected ID. Otherwise s takes ssbm's text,
            // which is how hand-entered ssbm text is stored.
            keyValuePairs.Add("s", this.ssbmw1.Visibility == Visibility.Visible ? (this.ssbmw1.SelectedValue == null ? "" : this.ssbmw1.SelectedValue.ToString()) : this.ssbm.Text);
            keyValuePairs.Add("t", this.qylb.Text);
            keyValuePairs.Add("u", this.yy.Text);
            keyValuePairs.Add("v", this.zggb.Text);
            // OleDb requires each command on a connection with a pending transaction to be
            // enlisted in it, hence the Transaction assignment on every command below.
            OleDbTransaction tran = DBUTils.getCon().BeginTransaction();
            try
            {
                OleDbCommand cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                // a comes from the first cell of getYear's result and is read inside the same
                // transaction.
                keyValuePairs.Add("a", Sql.getYear(cmd).Rows[0][0].ToString());
                // The existing record for this id is deleted before the insert, so each candidate
                // keeps at most one work row. Both run in one transaction; any exception in the
                // three calls rolls it back, keeping the stored row, and shows the failure message.
                cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                Sql.deleteCandidateWorkByUser(cmd, this.id);
                cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                Sql.insertCandidateWork(cmd, keyValuePairs);
                tran.Commit();
                // flag2 is hidden only after Commit, so it stays shown if the save fails.
                this.candidateListControl.flag2.Visibility = System.Windows.Visibility.Hidden;
                MsgUtils.showMyInfo("工作信息保存成功", MsgUtils.SUCCESS);
            }
            catch (Exception)
            {
                tran.Rollback();
                MsgUtils.showMyInfo("工作信息保存失败", MsgUtils.ERROR);
            }
            // Runs after both success and a caught failure, pairing with enableFalse.
            MsgUtils.enableTrue();
        }

        /// <summary>
        /// This handler, KeyUp and SelectionChanged below do nothing but mark the form as changed
        /// by showing flag2.
        /// </summary>
        private void TextChanged(object sender, TextChangedEventArgs e)
        {
            if (candidateListControl != null)
            {
                this.candidateListControl.flag2.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void KeyUp(object sender, KeyEventArgs e)
        {
            if (candidateListControl != null)
            {
                this.candidateListControl.flag2.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (candidateListControl != null)
            {
                this.candidateListControl.flag2.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void Qylb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (candidateListControl != null)
            {
                this.candidateListControl.flag2.Visibility = System.Windows.Visibility.Visible;
            }
            // Starts timer so that Timer_Tick checks the new qylb selection after this event
            // completes.
            timer.Start();
        }

        private void Ssbm_KeyUp(object sender, KeyEventArgs e)
        {
            // Each key release schedules one filtering pass in Timeout_Tick, which runs after the
            // typed character reaches the text.
            timeout.Start();
        }

        private void Ssbm_LostFocus(object sender, RoutedEventArgs e)
        {
            // With bmlb "1", text that matches no item is dropped when focus leaves, so only
            // listed items remain. Other bmlb values keep typed text, which Save_Click stores
            // through s.
            if (this.ssbm.SelectedValue == null && this.bmlb.SelectedValue != null && this.bmlb.SelectedValue.ToString() == "1")
            {
                this.ssbm.SelectedValue = null;
                this.ssbm.Text = "";
            }
        }

        private void Ssbm_DropDownClosed(object sender, EventArgs e)
        {
            // Restores the full list after filtering. This is skipped for bmlb "3", where ssbm
            // holds fixed text and no list was built.
            if (this.bmlb.SelectedValue != null && this.bmlb.SelectedValue.ToString() != "3")
            {
                this.ssbm.ItemsSource = this.listo;
            }
        }

        private void Ssbmw1_KeyUp(object sender, KeyEventArgs e)
        {
            timeout1.Start();
        }

        private void Ssbmw1_LostFocus(object sender, RoutedEventArgs e)
        {
            // Text that matches no ssbmw1 item is dropped when focus leaves, since only a selected
            // ID is saved.
            if(this.ssbmw1.SelectedValue == null)
            {
                this.ssbmw1.Text = "";
            }
        }

        private void Ssbmw1_DropDownClosed(object sender, EventArgs e)
        {
            // Rebinds the full ssbmw1 list after a filtered drop-down closes.
            this.ssbmw1.ItemsSource = list1o;
        }

        private void Country_KeyUp(object sender, KeyEventArgs e)
        {
            timeoutx.Start();
        }

        private void Country_LostFocus(object sender, RoutedEventArgs e)
        {
            // An unmatched country entry falls back to the first item, so country always keeps a
            // value for Save_Click's checks.
            if(this.country.SelectedValue == null)
            {
                this.country.SelectedIndex = 0;
            }
        }

        private void Country_DropDownClosed(object sender, EventArgs e)
        {
            // Rebinds the full country list after a filtered drop-down closes.
            this.country.ItemsSource = this.listx1;
        }

        private void County_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (candidateListControl != null)
            {
                this.candidateListControl.flag2.Visibility = System.Windows.Visibility.Visible;
            }
            // Picking the placeholder appended by initCounty clears both selection and text,
            // leaving the box empty for a typed county name.
            if (this.county.SelectedValue != null && this.county.SelectedValue.ToString() == "（手工填写）")
            {
                this.county.Text = "";
                this.county.SelectedValue = null;
            }
        }
    }
}
