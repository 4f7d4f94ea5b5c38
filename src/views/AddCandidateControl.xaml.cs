/*
 * Provides a form for adding one candidate: it fills the faculty list from the database, validates
 * the entered fields, inserts the candidate and a supplementary row, then switches the HomeWindow
 * content to the candidate list's edit view for the new record. Save_Click keys the new row by a
 * fresh UUID, reads back its database id and uses both for the supplementary insert and the
 * navigation; if that sequence fails, the row is deleted by UUID. A zero-interval timer, started
 * on each selection change of the type box, clears the type text once the manual-entry item is
 * chosen.
 */
using SYNOLOR.util;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SYNOLOR.views
{
    /// <summary>
    /// AddCandidateControl.xaml 的交互逻辑
    /// </summary>
    public partial class AddCandidateControl : UserControl
    {
        /// <summary>
        /// Shared by Type_SelectionChanged, which starts it, and Timer_Tick, which stops it, so the
        /// clear runs on a later dispatcher pass instead of inside the selection event.
        /// </summary>
        System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer();
        public AddCandidateControl()
        {
            InitializeComponent();
            //添加学部选项
            initXuebu();
            //DatePicker中指定的日期不在指定范围内的边界终点
            birth.DisplayDateEnd=DateTime.Now;
            //防止点击无响应
            timer.Interval = new TimeSpan(0, 0, 0);
            timer.Tick += new EventHandler(Timer_Tick);
        }
        private void Timer_Tick(object sender, EventArgs e)
        {
            // Stopped first so the zero interval does not fire again. The check compares the
            // ComboBoxItem's ToString text, so the item content must stay exactly （手工填写） for the
            // clear to happen.
            timer.Stop();
            //当点击为第一项（手工填写）时清空文本
            if (type.SelectedValue != null && type.SelectedValue.ToString() == "System.Windows.Controls.ComboBoxItem: （手工填写）")
            {
                //自动清空为空
                type.Text = "";
            }
        }
        /// <summary>
        /// 添加学部选项
        /// </summary>
        private void initXuebu()
        {
            // Items are cleared before ItemsSource is set, since WPF rejects an ItemsSource while
            // the control still holds direct items.
            xuebu.Items.Clear();
            xuebu.ItemsSource = Sql.getValidXuebu(DBUTils.getCon().CreateCommand()).DefaultView;
            // SelectedValue yields the row's ID column, which Save_Click stores as xuebu; the 名称
            // column is what is shown and checked for emptiness.
            xuebu.SelectedValuePath = "ID";
            xuebu.DisplayMemberPath = "名称";
            xuebu.SelectedIndex = 0;
        }
        /// <summary>
        /// 保存事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Save_Click(object sender, RoutedEventArgs e)
        {
            string nameTmp = name.Text;
            string genderTmp = gender.Text;
            string birthTmp = birth.Text;
            string typeTmp = type.Text;
            string numberTmp = number.Text;
            string xuebuTmp = xuebu.Text;

            // All six fields are required; each control's text is checked, so a combo box counts
            // as filled whenever it shows any text.
            if (nameTmp.Length == 0 || genderTmp.Length == 0 || birthTmp.Length == 0 || typeTmp.Length == 0 || numberTmp.Length == 0 || xuebuTmp.Length == 0)
            {
                MsgUtils.showMyInfo("请将信息填写完整(带*号的项都为必填项)", MsgUtils.INFO);
                return;
            }
            string xuebuId = xuebu.SelectedValue.ToString();
            // The length limit on type is checked before any database work.
            if (typeTmp.Length > 10)
            {
                MsgUtils.showMyInfo("证件类型名称过长", MsgUtils.INFO);
                return;
            }
            System.Data.DataTable dt = Sql.getCandidateCountByTypeAndNumber(DBUTils.getCon().CreateCommand(), typeTmp, numberTmp);
            // Duplicates are matched on the pair of certificate type and number, so the same
            // number under another type is accepted.
            if (Convert.ToInt32(dt.Rows[0][0].ToString()) > 0)
            {
                MsgUtils.showMyInfo("证件号为:" + numberTmp + "的信息已存在，请勿重复添加", MsgUtils.ERROR);
                return;
            }
            // Only type 身份证 gets format checks: a length of 15 or 18, then CheckUtils.checkIdCard
            // on the raw box text.
            if (typeTmp == "身份证")
            {
                if (numberTmp.Length != 18 && numberTmp.Length != 15)
                {
                    MsgUtils.showMyInfo("请填写18位身份证号码", MsgUtils.INFO);
                    return;
                }
                if (!CheckUtils.checkIdCard(number.Text))
                {
                    MsgUtils.showMyInfo("身份证格式有误", MsgUtils.INFO);
                    return;
                }
            }
            // The earlier returns all happen before this call, so they need no matching
            // enableTrue.
            MsgUtils.enableFalse();//防止右下角弹层补消失期间，用户做其他操作，导致事件不正常
            // The UUID is made in code so the new row can be found, and deleted on failure,
            // without its database id.
            string uuid = StringUtils.getUUID();
            Dictionary<string, Object> data = new Dictionary<string, Object>();
            data.Add("uuid", uuid);
            data.Add("name", nameTmp);
            data.Add("gender", genderTmp);
            data.Add("birth", StringUtils.parse(birthTmp));
            data.Add("type", typeTmp);
            data.Add("number", numberTmp);
            data.Add("xuebu", xuebuId);
            string id = "";
            try
            {
                dt = Sql.getYear(DBUTils.getCon().CreateCommand());
                data.Add("year", dt.Rows[0][0]);
                dt = Sql.getLXBMID(DBUTils.getCon().CreateCommand());
                // Missing settings rows are stored as empty strings; a year query without a row
                // fails the add.
                data.Add("bmid", dt.Rows.Count > 0 ? dt.Rows[0][0] : "");
                dt = Sql.getTJDWMC(DBUTils.getCon().CreateCommand());
                data.Add("dwmc", dt.Rows.Count > 0 ? dt.Rows[0][0] : "");
                dt = Sql.getTJDWFZR(DBUTils.getCon().CreateCommand());
                data.Add("dmfzr", dt.Rows.Count > 0 ? dt.Rows[0][0] : "");
                dt = Sql.getLXBMLBID(DBUTils.getCon().CreateCommand());
                data.Add("lxbulb", dt.Rows.Count > 0 ? dt.Rows[0][0] : "");

                Sql.insertCandidate(DBUTils.getCon().CreateCommand(), data);
                dt = Sql.getCandidateByUUID(DBUTils.getCon().CreateCommand(), uuid);

                Dictionary<string, string> bdata = new Dictionary<string, string>();
                // The first column of the row found by UUID is taken as the database id; it is
                // used for the supplementary row and the edit view.
                id = dt.Rows[0][0].ToString();
                bdata.Add("a", id);
                bdata.Add("b", uuid);
                // The year is queried again here instead of reusing the value already stored in
                // data.
                bdata.Add("c", Sql.getYear(DBUTils.getCon().CreateCommand()).Rows[0][0].ToString());
                Sql.insertCandidateBuchong(DBUTils.getCon().CreateCommand(), bdata);

                clear();
                MsgUtils.showMyInfo("信息添加成功", MsgUtils.SUCCESS);
                //添加成功后跳转到候选人列表详情页面
                HomeWindow win = ((App.Current.MainWindow) as HomeWindow);
                // Sections 1 to 3 of the left menu are collapsed and section 0 is opened, then lv1
                // is highlighted to match the list page.
                win.setLeftClose(1);
                win.setLeftClose(2);
                win.setLeftClose(3);
                win.setLeftOpen(0);
                win.clearColor();
                (win.lv1.Content as TextBlock).Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#0491FF"));
                win.title.Content = "候选人列表/编辑候选人";
                CandidateListControl control = new CandidateListControl();
                // toInfo gets both the database id and the UUID, so the list control opens
                // directly on the new candidate.
                control.toInfo(id,uuid);
                win.content.Content = control;
            }
            catch (Exception e1)
            {
                // When any step after the insert fails, the candidate row is deleted by its uuid,
                // which is known even when id was not read yet.
                Sql.deleteCandidateNotDeleted(DBUTils.getCon().CreateCommand(), uuid);
                MsgUtils.showMyInfo("信息添加失败", MsgUtils.ERROR);
            }
            MsgUtils.enableTrue();
        }
        /// <summary>
        /// 初始化界面数据
        /// </summary>
        private void clear()
        {
            name.Text = "";
            number.Text = "";
            gender.Text = "男";
            // Defaults restored after a successful save: gender 男, birth 1956/01/01, type 身份证 and
            // the first faculty.
            birth.Text = "1956/01/01";
            type.Text = "身份证";
            xuebu.SelectedIndex = 0;
        }

        /// <summary>
        /// 防止点击无响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Type_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            timer.Start();
        }

        /// <summary>
        ///当为只读状态时，点击下拉框文本框无反应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Birth_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Opens the calendar on a click in the text part, so a date can be picked while the
            // text box is read-only. DisplayDateEnd, set in the constructor, keeps future dates
            // out of the calendar.
            DatePicker datePicker = sender as DatePicker;
            datePicker.IsDropDownOpen = true;
        }
    }
}
