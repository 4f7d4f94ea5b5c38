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
    /// XueliControl.xaml 的交互逻辑
    /// </summary>
    public partial class XueliControl : UserControl
    {
        private string id;
        private string uuid;
        /// <summary>
        /// -1 when the form adds a new entry; otherwise the 1-based position (xuhao) of the entry
        /// being edited, so the next save replaces it.
        /// </summary>
        private int xuhao = -1;
        /// <summary>
        /// Kept so that each entry's xuhao equals its index plus one; Up_Click and Down_Click
        /// index the list by xuhao.
        /// </summary>
        private List<XueliList> xueliLists = new List<XueliList>();
        private CandidateListControl candidateListControl;
        /// <summary>
        /// The printed book (WordUtilsNew.createWord42) has 6 lines for education.
        /// </summary>
        private const int MAX = 6;
        /// <summary>
        /// Zero-interval timer: clearing an editable ComboBox inside its own SelectionChanged
        /// would be overwritten, so the box named in toClear is emptied one dispatcher pass later.
        /// </summary>
        DispatcherTimer timer = new DispatcherTimer();
        ComboBox toClear;
        List<DropDownList> xueliDic;
        List<DropDownList> xueweiDic;

        /// <summary>
        /// Pick lists first, then the entries and the summary, and only then is
        /// candidateListControl kept, so the handlers fired while loading leave flag4 alone.
        /// </summary>
        public XueliControl(string ID, string UUID, CandidateListControl candidateListControl)
        {
            InitializeComponent();
            this.id = ID;
            this.uuid = UUID;
            timer.Interval = new TimeSpan(0, 0, 0);
            timer.Tick += Timer_Tick;
            initLists();
            getXueliList();
            getSummary();
            this.candidateListControl = candidateListControl;
        }

        private static List<DropDownList> toList(DataTable dt)
        {
            List<DropDownList> list = new List<DropDownList>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DropDownList d = new DropDownList();
                d.ID = dt.Rows[i]["ID"].ToString();
                d.名称 = dt.Rows[i]["名称"].ToString();
                list.Add(d);
            }
            return list;
        }

        private static void bind(ComboBox box, List<DropDownList> list)
        {
            // Each box gets its own list object, so boxes do not share one collection view.
            box.ItemsSource = new List<DropDownList>(list);
            box.SelectedValuePath = "ID";
            box.DisplayMemberPath = "名称";
        }

        private void initLists()
        {
            bind(country, toList(Sql.getCountry(DBUTils.getCon().CreateCommand())));
            xueliDic = toList(Sql.getDicXueli(DBUTils.getCon().CreateCommand()));
            xueweiDic = toList(Sql.getDicXuewei(DBUTils.getCon().CreateCommand()));
            bind(xueli, xueliDic);
            bind(dyxl, xueliDic);
            bind(zgxl, xueliDic);
            bind(xuewei, xueweiDic);
            bind(dyxw, xueweiDic);
            bind(zgxw, xueweiDic);
        }

        /// <summary>
        /// The boxes tagged "49" hold 学历 (hand input 49), those tagged "8" hold 学位 (hand
        /// input 8).
        /// </summary>
        private static bool isHand(ComboBox box, string dicId)
        {
            return box.Tag.ToString() == "49" ? BoolUtils.xueliHandInput(dicId) : BoolUtils.xueweiHandInput(dicId);
        }

        /// <summary>
        /// A picked entry keeps its ID; typed text with nothing picked is stored under the
        /// hand-input ID; nothing at all gives "".
        /// </summary>
        private static string handId(ComboBox box)
        {
            return box.SelectedValue == null ? (box.Text == "" ? "" : box.Tag.ToString()) : box.SelectedValue.ToString();
        }

        /// <summary>
        /// The text for the 其他 column: the typed text for the hand-input ID, else "".
        /// </summary>
        private static string handText(ComboBox box)
        {
            string dicId = handId(box);
            return isHand(box, dicId) ? box.Text : "";
        }

        private static void setHand(ComboBox box, string dicId, string other)
        {
            if (dicId == "" || isHand(box, dicId))
            {
                box.SelectedIndex = -1;
                box.Text = other;
            }
            else
            {
                box.SelectedValue = dicId;
            }
        }

        /// <summary>
        /// The text shown for a 学历/学位: the typed text when the ID is the hand-input code or
        /// empty, else the dictionary name, as the printed book and the Excel export print it.
        /// </summary>
        private static string display(string dicId, string other, bool hand, List<DropDownList> dic)
        {
            if (dicId == "" || hand)
            {
                return other;
            }
            DropDownList d = dic.Find(t => t.ID == dicId);
            return d == null ? other : d.名称;
        }

        private void getXueliList()
        {
            xueliLists = new List<XueliList>();
            DataTable dt = Sql.getCandidateZhuyaoxueliList(DBUTils.getCon().CreateCommand(), this.id);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                XueliList x = new XueliList();
                // Rows come ordered by 序号; numbering them 1..n keeps xuhao equal to index + 1.
                x.xuhao = i + 1;
                x.start = dr["开始年月"].ToString();
                x.end = dr["结束年月"].ToString() == "" ? "至今" : dr["结束年月"].ToString();
                x.country = dr["国家ID"].ToString();
                x.school = dr["学校"].ToString();
                x.major = dr["专业"].ToString();
                x.xueliId = dr["学历ID"].ToString();
                x.xueli = display(x.xueliId, dr["学历其他"].ToString(), BoolUtils.xueliHandInput(x.xueliId), xueliDic);
                x.xueweiId = dr["学位ID"].ToString();
                x.xuewei = display(x.xueweiId, dr["学位其他"].ToString(), BoolUtils.xueweiHandInput(x.xueweiId), xueweiDic);
                xueliLists.Add(x);
            }
            this.list.ItemsSource = null;
            this.list.ItemsSource = xueliLists;
            // At the limit the input area is disabled; Edit_Click enables it again so an existing
            // entry can still be changed.
            input.IsEnabled = xueliLists.Count < MAX;
        }

        private void getSummary()
        {
            DataTable dt = Sql.getCandidateByID(DBUTils.getCon().CreateCommand(), id);
            if (dt.Rows.Count == 0)
            {
                return;
            }
            DataRow dr = dt.Rows[0];
            bsh.SelectedValue = dr["是否有博士后经历"].ToString();
            setHand(dyxl, dr["第一学历ID"].ToString(), dr["第一学历其他"].ToString());
            setHand(dyxw, dr["第一学位ID"].ToString(), dr["第一学位其他"].ToString());
            setHand(zgxl, dr["最高学历ID"].ToString(), dr["最高学历其他"].ToString());
            setHand(zgxw, dr["最高学位ID"].ToString(), dr["最高学位其他"].ToString());
        }

        private void SaveSummary_Click(object sender, RoutedEventArgs e)
        {
            MsgUtils.enableFalse();
            Dictionary<string, string> d = new Dictionary<string, string>();
            d.Add("a", bsh.SelectedValue == null ? "" : bsh.SelectedValue.ToString());
            d.Add("b", handId(dyxl));
            d.Add("c", handText(dyxl));
            d.Add("d", handId(dyxw));
            d.Add("e", handText(dyxw));
            d.Add("f", handId(zgxl));
            d.Add("g", handText(zgxl));
            d.Add("h", handId(zgxw));
            d.Add("i", handText(zgxw));
            d.Add("j", id);
            try
            {
                Sql.updateCandidate4Xueli(DBUTils.getCon().CreateCommand(), d);
                this.candidateListControl.flag4.Visibility = Visibility.Hidden;
                MsgUtils.showMyInfo("学历学位保存成功", MsgUtils.SUCCESS);
            }
            catch (Exception)
            {
                MsgUtils.showMyInfo("学历学位保存失败", MsgUtils.ERROR);
            }
            MsgUtils.enableTrue();
        }

        /// <summary>
        /// Replaces every stored entry of this candidate: deletes them all, then inserts the list
        /// in order with 序号 = position + 1, in one transaction that is rolled back if any step
        /// fails, so the stored entries stay.
        /// </summary>
        private bool saveData()
        {
            OleDbTransaction tran = DBUTils.getCon().BeginTransaction();
            try
            {
                OleDbCommand cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                Sql.deleteCandidateXueli(cmd, id);
                cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                string YEAR = Sql.getYear(cmd).Rows[0][0].ToString();
                for (int i = 0; i < xueliLists.Count; i++)
                {
                    XueliList x = xueliLists[i];
                    Dictionary<string, string> d = new Dictionary<string, string>();
                    d.Add("a", YEAR);
                    d.Add("b", id);
                    d.Add("c", uuid);
                    d.Add("d", (i + 1) + "");
                    d.Add("e", x.start);
                    d.Add("f", x.end);
                    d.Add("g", x.country);
                    d.Add("h", x.school);
                    d.Add("i", x.major);
                    d.Add("j", x.xueliId);
                    // k is 学历其他 and m is 学位其他: the typed text when the ID is the hand-input
                    // code or empty.
                    d.Add("k", (x.xueliId == "" || BoolUtils.xueliHandInput(x.xueliId)) ? x.xueli : "");
                    d.Add("l", x.xueweiId);
                    d.Add("m", (x.xueweiId == "" || BoolUtils.xueweiHandInput(x.xueweiId)) ? x.xuewei : "");
                    cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                    Sql.insertCandidateXueli(cmd, d);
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
        /// Saves the list, then reloads it from the database either way, so the grid shows what
        /// is stored. flag4 is hidden only after a successful save.
        /// </summary>
        private bool saveFinal()
        {
            MsgUtils.enableFalse();
            bool ok = saveData();
            if (ok)
            {
                this.candidateListControl.flag4.Visibility = Visibility.Hidden;
                MsgUtils.showMyInfo("操作成功", MsgUtils.SUCCESS);
            }
            else
            {
                MsgUtils.showMyInfo("操作失败", MsgUtils.ERROR);
            }
            getXueliList();
            MsgUtils.enableTrue();
            return ok;
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            // Start date, country and school are required (the data check requires them too).
            if (this.start.Text == "" || this.country.SelectedValue == null || school.Text == "")
            {
                MsgUtils.showMyInfo("请将必填项填写完整", MsgUtils.INFO);
                return;
            }
            DateTime dtStart = DateTime.Parse(start.Text);
            DateTime dtEnd = end.Text == "" ? DateTime.Now : DateTime.Parse(end.Text);
            if (DateTime.Compare(dtStart, dtEnd) > 0)
            {
                MsgUtils.showMyInfo("开始年月不能晚于结束年月", MsgUtils.INFO);
                return;
            }
            XueliList x = new XueliList();
            x.xuhao = xueliLists.Count + 1;
            x.start = this.start.Text;
            // An empty end date means the entry runs to the present.
            x.end = this.end.Text == "" ? "至今" : this.end.Text;
            x.country = this.country.SelectedValue.ToString();
            x.school = this.school.Text;
            x.major = this.major.Text;
            x.xueliId = handId(xueli);
            x.xueli = display(x.xueliId, xueli.Text, BoolUtils.xueliHandInput(x.xueliId), xueliDic);
            x.xueweiId = handId(xuewei);
            x.xuewei = display(x.xueweiId, xuewei.Text, BoolUtils.xueweiHandInput(x.xueweiId), xueweiDic);
            // The limit applies only to new entries; editing replaces an entry in place.
            if (xuhao == -1)
            {
                if (xueliLists.Count >= MAX)
                {
                    MsgUtils.showMyInfo("主要学历最多为" + MAX + "项", MsgUtils.INFO);
                    return;
                }
                this.xueliLists.Add(x);
            }
            else
            {
                x.xuhao = xuhao;
                this.xueliLists[xuhao - 1] = x;
            }
            this.candidateListControl.flag4.Visibility = Visibility.Visible;
            if (this.saveFinal())
            {
                this.clear();
            }
        }

        private void clear()
        {
            this.start.Text = "";
            this.end.Text = "";
            this.country.SelectedIndex = -1;
            this.country.Text = "";
            this.school.Text = "";
            this.major.Text = "";
            this.xueli.SelectedIndex = -1;
            this.xueli.Text = "";
            this.xuewei.SelectedIndex = -1;
            this.xuewei.Text = "";
            // Back to add mode, so the next save appends instead of replacing.
            xuhao = -1;
            this.candidateListControl.flag4.Visibility = Visibility.Hidden;
            input.IsEnabled = xueliLists.Count < MAX;
        }

        private void Reset_Click(object sender, RoutedEventArgs e)
        {
            clear();
        }

        private void Edit_Click(object sender, RoutedEventArgs e)
        {
            if (this.list.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请选择要编辑的项", MsgUtils.INFO);
                return;
            }
            // Enabled even at the limit, so an existing entry can be edited.
            this.input.IsEnabled = true;
            XueliList x = (XueliList)this.list.SelectedItem;
            this.start.Text = x.start;
            this.end.Text = x.end == "至今" ? "" : x.end;
            this.country.SelectedValue = x.country;
            this.school.Text = x.school;
            this.major.Text = x.major;
            setHand(xueli, x.xueliId, x.xueli);
            setHand(xuewei, x.xueweiId, x.xuewei);
            this.xuhao = x.xuhao;
            this.candidateListControl.flag4.Visibility = Visibility.Hidden;
        }

        private void Del_Click(object sender, RoutedEventArgs e)
        {
            if (this.list.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请选择要删除的学历信息", MsgUtils.INFO);
                return;
            }
            if (MsgUtils.showMyConfirm("确认删除选择的项") == MsgUtils.OK)
            {
                this.candidateListControl.flag4.Visibility = Visibility.Visible;
                this.xueliLists.Remove((XueliList)this.list.SelectedItem);
                // Any edit in progress is dropped, since positions change.
                clear();
                this.saveFinal();
            }
        }

        private void Up_Click(object sender, RoutedEventArgs e)
        {
            if (this.list.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请选择要上移的项", MsgUtils.INFO);
                return;
            }
            XueliList x = (XueliList)this.list.SelectedItem;
            if (x.xuhao == 1)
            {
                MsgUtils.showMyInfo("该项为第一项，不能上移", MsgUtils.INFO);
                return;
            }
            clear();
            this.candidateListControl.flag4.Visibility = Visibility.Visible;
            // Swaps with the previous entry; saveData numbers the rows by position.
            this.xueliLists[x.xuhao - 1] = this.xueliLists[x.xuhao - 2];
            this.xueliLists[x.xuhao - 2] = x;
            this.saveFinal();
        }

        private void Down_Click(object sender, RoutedEventArgs e)
        {
            if (this.list.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请选择要下移的项", MsgUtils.INFO);
                return;
            }
            XueliList x = (XueliList)this.list.SelectedItem;
            if (x.xuhao == xueliLists.Count)
            {
                MsgUtils.showMyInfo("该项为最后一项，不能下移", MsgUtils.INFO);
                return;
            }
            clear();
            this.candidateListControl.flag4.Visibility = Visibility.Visible;
            this.xueliLists[x.xuhao - 1] = this.xueliLists[x.xuhao];
            this.xueliLists[x.xuhao] = x;
            this.saveFinal();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            timer.Stop();
            if (toClear != null)
            {
                toClear.SelectedIndex = -1;
                toClear.Text = "";
                toClear = null;
            }
        }

        /// <summary>
        /// Picking the hand-input entry (学历 49, 学位 8) empties the box so the text can be typed.
        /// </summary>
        private void Hand_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            mark();
            ComboBox box = sender as ComboBox;
            if (box.SelectedValue != null && isHand(box, box.SelectedValue.ToString()))
            {
                toClear = box;
                timer.Start();
            }
        }

        private void mark()
        {
            if (this.candidateListControl != null)
            {
                this.candidateListControl.flag4.Visibility = Visibility.Visible;
            }
        }

        private void SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            mark();
        }

        private void SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            mark();
        }

        private void TextChanged(object sender, TextChangedEventArgs e)
        {
            mark();
        }

        private void KeyUp(object sender, KeyEventArgs e)
        {
            // Text typed over a picked entry drops the pick, so it is saved as the 其他 value.
            ComboBox box = sender as ComboBox;
            if (box.SelectedItem != null && (box.SelectedItem as DropDownList).名称 != box.Text)
            {
                BaseInfoControl.dropPick(box);
            }
            mark();
        }

        private void MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            (sender as DatePicker).IsDropDownOpen = true;
        }

        private void Country_LostFocus(object sender, RoutedEventArgs e)
        {
            // Free text that matches no country is discarded.
            if (this.country.SelectedValue == null)
            {
                this.country.Text = "";
            }
        }

        private void Start_Loaded(object sender, RoutedEventArgs e)
        {
            setWatermark(sender as DatePicker, "选择日期");
        }

        private void End_Loaded(object sender, RoutedEventArgs e)
        {
            setWatermark(sender as DatePicker, "若不填写，默认为至今");
        }

        private static void setWatermark(DatePicker date, string text)
        {
            var dateTxt = GetChildOfType<DatePickerTextBox>(date);
            if (dateTxt == null) { return; }
            var watermark = dateTxt.Template.FindName("PART_Watermark", dateTxt) as ContentControl;
            if (watermark == null) { return; }
            watermark.Content = text;
        }

        /// <summary>
        /// Depth-first search of the visual tree that returns the first T found, or null.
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

        private void list_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            eventArg.RoutedEvent = MouseWheelEvent;
            eventArg.Source = sender;
            list.RaiseEvent(eventArg);
        }
    }
}
