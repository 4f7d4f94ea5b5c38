/*
 * Shows the candidate table and, for one chosen candidate, a detail view whose section list (info)
 * swaps per-section controls into oneInfo's Content. The table is loaded from the database one
 * dispatcher tick after construction, and again after each delete or clear. A candidate is opened
 * through toInfo, reached from the edit button or from a double-click followed by a 200 ms timer.
 * toInfo stores id and uuid, and goInfo passes them to each section control it builds. Most
 * section controls are kept in fields and reused on later clicks, and the static flag records
 * whether the list (0) or a detail view (1) was entered last.
 */
using SYNOLOR.entity;
using SYNOLOR.util;
using SYNOLOR.views.candidate;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace SYNOLOR.views
{
    /// <summary>
    /// CandidateListControl.xaml 的交互逻辑
    /// </summary>
    public partial class CandidateListControl : UserControl
    {
        /// <summary>
        /// Key pair of the candidate in the detail view, set by toInfo and Bianji_Click and handed
        /// to every section control goInfo creates.
        /// </summary>
        private string id;
        private string uuid;
        /// <summary>
        /// Zero-interval timer used once to defer the first list load until after construction.
        /// </summary>
        private DispatcherTimer timer = new DispatcherTimer();
        /// <summary>
        /// Started by a double-click; its tick opens the selected row 200 ms later.
        /// </summary>
        private DispatcherTimer clickTimer = new DispatcherTimer();
        /// <summary>
        /// Static, so one value is shared by all instances: 0 after construction, 1 once toInfo has
        /// run.
        /// </summary>
        public static int flag;
        /// <summary>
        /// Position of the last section chosen in goInfo, from 0 for base info to 18 for tmyj; -1
        /// until a section is clicked.
        /// </summary>
        private int selectedIndex = -1;
        private TextBlock title;
        /// <summary>
        /// The section controls below start null and are created by goInfo the first time their
        /// section is clicked.
        /// </summary>
        private BaseInfoControl baseInfoControl;
        private ContactInfoControl contactInfoControl;
        private WorkInfoControl workInfoControl;
        private DangpaiControl dangpaiControl;
        private XueliControl xueliControl;
        private JingliControl jingliControl;
        private JianzhiControl jianzhiControl;
        private ShehuiZhiwuControl shehuiZhiwuControl;
        private AchievementControl achievementControl;
        private AwardControl awardControl;
        private InventControl inventControl;
        private EssayControl essayControl;
        private ZhongyaochengguoControl zhongyaochengguoControl;
        private GerenshengmingControl gerenshengmingControl;
        private DanweiyijianControl danweiyijianControl;
        private YuanshiyijianControl yuanshiyijianControl;
        private TuijianOpinionControl tuijianOpinionControl;
        private TimingyijianControl timingyijianControl;

        public CandidateListControl()
        {
            // Every new instance resets the shared flag to list mode.
            flag = 0;
            InitializeComponent();
            // With a zero interval the first tick runs once the dispatcher gets to it after the
            // constructor returns, so the database read happens outside the constructor.
            this.timer.Interval = new TimeSpan(0,0,0);
            this.timer.Tick += new EventHandler(Timer_Tick);
            this.timer.Start();
            // 200 ms delay between a double-click and opening the candidate.
            this.clickTimer.Interval = new TimeSpan(0, 0, 0, 0, 200);
            this.clickTimer.Tick += new EventHandler(this.ClickTimer_Tick);
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes the tick run only once, so the list is not reloaded repeatedly.
            timer.Stop();
            getCandidateList();
        }

        private void getCandidateList()
        {
            List<CandidateList> candidateList = new List<CandidateList>();
            // Each call takes a fresh command from the shared connection helper.
            DataTable dt = Sql.getCandidateList(DBUTils.getCon().CreateCommand());
            for(int i=0;i<dt.Rows.Count;i++)
            {
                DataRow dr = dt.Rows[i];
                CandidateList cl = new CandidateList();
                // Display number is 1-based: the third row gets 3.
                cl.index = i+1;
                // The ID column is read as text and converted; a non-numeric value throws and ends
                // the load.
                cl.ID = Convert.ToInt32(dr["ID"].ToString());
                cl.UUID = dr["候选人UUID"].ToString();
                cl.name = dr["姓名"].ToString();
                cl.gender = dr["性别"].ToString();
                // DateTime.Parse throws on a birth date it cannot read, so one bad row stops the
                // whole list from loading.
                cl.birth = StringUtils.format(DateTime.Parse(dr["出生日期"].ToString()));
                cl.type = dr["证件类型"].ToString();
                cl.number = dr["证件号码"].ToString();
                cl.xuebu = dr["名称"].ToString();
                // Combined key in the form "ID&UUID", e.g. "12&u1", the same format Bianji_Click
                // splits on '&'.
                cl.param = cl.ID + "&" + cl.UUID;
                candidateList.Add(cl);
            }
            // Replaces the ItemsSource with a new list on every call instead of editing the old
            // one.
            list.ItemsSource = candidateList;
        }
        /// <summary>
        /// 前往指定候选人信息显示界面
        /// </summary>
        /// <param name="id">候选人编号</param>
        public void toInfo(string id, string uuid)
        {
            // Stored so later goInfo calls build section controls for this candidate.
            this.id = id;
            this.uuid = uuid;
            // Marks the shared flag as detail mode.
            flag = 1;
            baseTop.Visibility = Visibility.Collapsed;
            baseBottom.Visibility = Visibility.Visible;
            // Reads the nomination channel from the first row; if the ID matches no row, Rows[0]
            // throws.
            string tmqd = Sql.getCandidateByID(DBUTils.getCon().CreateCommand(), id).Rows[0]["提名渠道ID"].ToString();
            // All four opinion sections are hidden first, so sections from a previously opened
            // candidate do not stay visible; a channel value other than "0", "1" or "2" leaves all
            // four hidden.
            ys.Visibility = Visibility.Collapsed;
            dwtj.Visibility = Visibility.Collapsed;
            tmyj.Visibility = Visibility.Collapsed;
            tttj.Visibility = Visibility.Collapsed;
            // Channel "0" shows ys only, "1" shows dwtj and tmyj, "2" shows tttj and tmyj.
            if (BoolUtils.tmqd(tmqd) == "0")
            {
                ys.Visibility = Visibility.Visible;
            }
            else if (BoolUtils.tmqd(tmqd) == "1")
            {
                dwtj.Visibility = Visibility.Visible;
                tmyj.Visibility = Visibility.Visible;
            }
            else if (BoolUtils.tmqd(tmqd) == "2")
            {
                tttj.Visibility = Visibility.Visible;
                tmyj.Visibility = Visibility.Visible;
            }
            // The base info control is rebuilt on every open, replacing the cached one; the other
            // cached section fields are left as they are.
            baseInfoControl = new BaseInfoControl(id,this.uuid,this);
            oneInfo.Content = baseInfoControl;

            // The header takes the first section's text, with number and suffix cleared, and the
            // first section is highlighted and selected to match the base info shown.
            prefix.Text = (((ListViewItem)info.Items[0]).Content as TextBlock).Text;
            number.Text = "";
            suffix.Text = "";
            (((ListViewItem)info.Items[0]).Content as TextBlock).Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#0491FF"));
            ((ListViewItem)info.Items[0]).IsSelected = true;
            (System.Windows.Application.Current.MainWindow as HomeWindow).toList.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// 编辑按钮被点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Bianji_Click(object sender, RoutedEventArgs e)
        {
            // The button's Tag holds the "ID&UUID" key built in getCandidateList.
            Button btn = sender as Button;
            string param = btn.Tag.ToString();
            id = param.Split('&')[0];
            // A Tag without '&' makes index 1 out of range and throws.
            uuid = param.Split('&')[1];
            toInfo(id,uuid);
            
        }
        /// <summary>
        /// 信息切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void goInfo(object sender, MouseButtonEventArgs e)
        {
            ItemCollection items = info.Items;
            ListViewItem li = sender as ListViewItem;
            UserControl uc = null;
            TextBlock txt = li.Content as TextBlock;
            // Header text comes from the TextBlock's Tag, split on single spaces.
            string param = txt.Tag.ToString();
            prefix.Text = "";
            number.Text = "";
            suffix.Text = "";
            string[] p = param.Split(' ');
            // One part fills only the prefix; three parts fill all three, e.g. "A 5 B" gives
            // prefix "A", number "5", suffix "B"; any other count leaves all three empty.
            if (p.Length == 1)
            {
                prefix.Text = p[0];
            }else if (p.Length == 3)
            {
                prefix.Text = p[0];
                number.Text = p[1];
                suffix.Text = p[2];
            }   
            // Every section is reset to a transparent background; only the clicked one is
            // highlighted again after the switch.
            for (int i = 0; i < info.Items.Count; i++)
            {
                ((info.Items[i] as ListViewItem).Content as TextBlock).Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("transparent"));
            }
            // The section is chosen by the ListViewItem's own Tag, not the TextBlock's Tag used
            // for the header.
            switch (li.Tag.ToString())
            {
                case "baseInfo":
                    if (baseInfoControl == null)
                    {
                        baseInfoControl = new BaseInfoControl(id, this.uuid, this);
                    }
                    uc = baseInfoControl;
                    selectedIndex = 0;
                    break;
                case "contactInfo":
                    if (contactInfoControl == null)
                    {
                        contactInfoControl = new ContactInfoControl(id, this.uuid, this);
                    }
                    uc = contactInfoControl;
                    selectedIndex = 1;
                    break;
                case "workInfo":
                    if (workInfoControl == null)
                    {
                        workInfoControl = new WorkInfoControl(id, this.uuid, this);
                    }
                    uc = workInfoControl;
                    selectedIndex = 2;
                    break;
                case "dangpaiInfo":
                    if (dangpaiControl == null)
                    {
                        dangpaiControl = new DangpaiControl(id, this.uuid, this);
                    }
                    uc = dangpaiControl;
                    selectedIndex = 3;
                    break;
                case "xueliInfo":
                    if (xueliControl == null)
                    {
                        xueliControl = new XueliControl(id, this.uuid, this);
                    }
                    uc = xueliControl;
                    selectedIndex = 4;
                    break;
                case "jingliInfo":
                    if (jingliControl == null)
                    {
                        jingliControl = new JingliControl(id, this.uuid, this);
                    }
                    uc = jingliControl;
                    selectedIndex = 5;
                    break;
                case "jianzhiInfo":
                    if (jianzhiControl == null)
                    {
                        jianzhiControl = new JianzhiControl(id, this.uuid, this);
                    }
                    uc = jianzhiControl;
                    selectedIndex = 6;
                    break;
                case "zhiwuInfo":
                    if (shehuiZhiwuControl == null)
                    {
                        shehuiZhiwuControl = new ShehuiZhiwuControl(id, this.uuid, this);
                    }
                    uc = shehuiZhiwuControl;
                    selectedIndex = 7;
                    break;
                case "chengjiuInfo":
                    if (achievementControl == null)
                    {
                        // Unlike the other sections, this control is built without a reference to
                        // this list control.
                        achievementControl = new AchievementControl(id, this.uuid);
                    }
                    uc = achievementControl;
                    selectedIndex = 8;
                    break;
                case "jiangxiangInfo":
                    if (awardControl == null)
                    {
                        awardControl = new AwardControl(id, this.uuid, this);
                    }
                    uc = awardControl;
                    selectedIndex = 9;
                    break;
                case "zhuanliInfo":
                    if (inventControl == null)
                    {
                        inventControl = new InventControl(id, this.uuid, this);
                    }
                    uc = inventControl;
                    selectedIndex = 10;
                    break;
                case "lunwenInfo":
                    if (essayControl == null)
                    {
                        essayControl = new EssayControl(id, this.uuid,this);
                    }
                    uc = essayControl;
                    selectedIndex = 11;
                    break;
                case "chengguoInfo":
                    if (zhongyaochengguoControl == null)
                    {
                        zhongyaochengguoControl = new ZhongyaochengguoControl(id, this.uuid, this);
                    }
                    uc = zhongyaochengguoControl;
                    selectedIndex = 12;
                    break;
                case "shengmingInfo":
                    if (gerenshengmingControl == null)
                    {
                        gerenshengmingControl = new GerenshengmingControl(id, this.uuid, this);
                    }
                    uc = gerenshengmingControl;
                    selectedIndex = 13;
                    break;
                case "danweiyijianInfo":
                    if (danweiyijianControl == null)
                    {
                        danweiyijianControl = new DanweiyijianControl(id, this.uuid, this);
                    }
                    uc = danweiyijianControl;
                    selectedIndex = 14;
                    break;
                case "yijianInfo":
                    if (yuanshiyijianControl == null)
                    {
                        yuanshiyijianControl = new YuanshiyijianControl(id, this.uuid, this);
                    }
                    uc = yuanshiyijianControl;
                    selectedIndex = 15;
                    break;
                // Both recommendation tags share the tuijianOpinionControl field, so whichever tag
                // is clicked first fixes the 0 or 1 argument, and the other tag then reuses that
                // same instance.
                case "tjYijianInfo0":
                    if (tuijianOpinionControl == null)
                    {
                        tuijianOpinionControl = new TuijianOpinionControl(id, this.uuid, 0, this);
                    }
                    uc = tuijianOpinionControl;
                    selectedIndex = 16;
                    break;
                case "tjYijianInfo1":
                    if (tuijianOpinionControl == null)
                    {
                        tuijianOpinionControl = new TuijianOpinionControl(id, this.uuid, 1, this);
                    }
                    uc = tuijianOpinionControl;
                    selectedIndex = 17;
                    break;
                case "tmyj":
                    // This section is not cached: each click builds a new control and drops the
                    // previous one.
                    timingyijianControl = new TimingyijianControl(id, this.uuid, this);
                    uc = timingyijianControl;
                    selectedIndex = 18;
                    break;
            }
            // An unmatched tag leaves uc null, which clears the content area.
            oneInfo.Content = uc;
            txt.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#0491FF"));
        }

        /// <summary>
        /// 删除按钮被点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Shanchu_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            // Deletion runs only when the confirm dialog returns OK.
            if (MsgUtils.OK == MsgUtils.showMyConfirm("确定删除该条记录"))
            {
                try
                {
                    // The button's Tag is passed as the delete key, and the list is reloaded from
                    // the database so the display numbers are recomputed.
                    Sql.deleteCandidate(DBUTils.getCon().CreateCommand(), btn.Tag.ToString());
                    getCandidateList();
                    MsgUtils.showMyInfo("删除成功", MsgUtils.SUCCESS);
                }
                catch (Exception e1)
                {
                    // Any exception from the delete or the reload is reported as a failed delete.
                    MsgUtils.showMyInfo("删除失败", MsgUtils.ERROR);
                }
            }
        }

        private void ClearDB_Click(object sender, RoutedEventArgs e)
        {
            if (MsgUtils.OK == MsgUtils.showMyConfirm("确认清空所有候选人数据"))
            {
                // Input is disabled for the whole clear and enabled again only after the list has
                // been reloaded, also when a delete fails.
                MsgUtils.enableFalse();
                try
                {
                    // Tables are cleared in the order of StringUtils.tables; an exception stops
                    // the loop, so tables before the failing one stay empty and the rest keep
                    // their rows.
                    foreach(string s in StringUtils.tables)
                    {
                        Sql.deleteFromTable(DBUTils.getCon().CreateCommand(), s);
                    }
                    MsgUtils.showMyInfo("数据已清空", MsgUtils.SUCCESS);
                }
                catch (Exception)
                {
                    MsgUtils.showMyInfo("数据清空失败", MsgUtils.ERROR);
                }
                // Reloading after a partial failure shows whatever rows remain.
                this.getCandidateList();
                MsgUtils.enableTrue();
            }
        }

        private void List_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only a left-button double-click on a selected row starts the delayed open.
            if ((e.ChangedButton == MouseButton.Left) && list.SelectedItem != null)
            {
                // The open is deferred to ClickTimer_Tick, 200 ms later.
                clickTimer.Start();
            }
        }

        private void ClickTimer_Tick(object sender, EventArgs e)
        {
            // Stopped at once so one double-click opens the candidate once.
            this.clickTimer.Stop();
            // The selection is read when the timer fires, not when the double-click happened.
            CandidateList candidate = this.list.SelectedItem as CandidateList;
            // The integer ID is turned into a string by concatenation, since toInfo and the
            // section controls take text keys.
            this.toInfo(candidate.ID + "", candidate.UUID);
        }
    }
}
