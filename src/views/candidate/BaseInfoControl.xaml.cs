using Microsoft.Win32;
using SYNOLOR.entity;
using SYNOLOR.util;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace SYNOLOR.views.candidate
{
    /// <summary>
    /// BaseInfoControl.xaml 的交互逻辑
    /// </summary>
    public partial class BaseInfoControl : UserControl
    {
        private string id;
        private string uuid;
        private CandidateListControl candidateListControl;
        /// <summary>
        /// True once a photo is shown, either loaded from 候选人补充信息 or just stored.
        /// </summary>
        private bool hasPhoto = false;
        /// <summary>
        /// Zero-interval timer: clearing an editable ComboBox inside its own SelectionChanged
        /// would be overwritten, so the box named in toClear is emptied one dispatcher pass later.
        /// </summary>
        DispatcherTimer timer = new DispatcherTimer();
        ComboBox toClear;

        /// <summary>
        /// Pick lists are filled first, then the record is loaded, and only then is
        /// candidateListControl kept, so the handlers fired while loading leave flag0 alone.
        /// </summary>
        public BaseInfoControl(string ID, string UUID, CandidateListControl candidateListControl)
        {
            InitializeComponent();
            this.id = ID;
            this.uuid = UUID;
            timer.Interval = new TimeSpan(0, 0, 0);
            timer.Tick += Timer_Tick;
            birth.DisplayDateEnd = DateTime.Now;
            initLists();
            getCandidate();
            getPhoto();
            this.candidateListControl = candidateListControl;
        }

        /// <summary>
        /// Turns a dictionary table into ID/名称 items with string IDs, so SelectedValue can be set
        /// from the text of a stored ID.
        /// </summary>
        private static List<DropDownList> toList(DataTable dt, string idColumn, string nameColumn)
        {
            List<DropDownList> list = new List<DropDownList>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DropDownList d = new DropDownList();
                d.ID = dt.Rows[i][idColumn].ToString();
                d.名称 = dt.Rows[i][nameColumn].ToString();
                list.Add(d);
            }
            return list;
        }

        private static void bind(ItemsControl box, List<DropDownList> list)
        {
            box.ItemsSource = list;
            box.DisplayMemberPath = "名称";
            if (box is Selector)
            {
                (box as Selector).SelectedValuePath = "ID";
            }
        }

        private void initLists()
        {
            bind(xuebu, toList(Sql.getValidXuebu(DBUTils.getCon().CreateCommand()), "ID", "名称"));
            bind(national, toList(Sql.getDicNational(DBUTils.getCon().CreateCommand()), "ID", "名称"));
            List<DropDownList> countries = toList(Sql.getCountry(DBUTils.getCon().CreateCommand()), "ID", "名称");
            // Each box gets its own list object, so the two do not share one collection view.
            bind(jgCountry, countries);
            bind(csCountry, new List<DropDownList>(countries));
            List<DropDownList> provinces = toList(Sql.getProvinceCityByJibie(DBUTils.getCon().CreateCommand(), "1"), "ID", "名称");
            bind(jgProvince, provinces);
            bind(csProvince, new List<DropDownList>(provinces));
            bind(zhicheng, toList(Sql.getDicZhicheng(DBUTils.getCon().CreateCommand(), ""), "ID", "名称"));
            bind(dangpai, toList(Sql.getDicDangpai(DBUTils.getCon().CreateCommand(), "0"), "ID", "名称"));
            bind(synolorYear, toList(Sql.getDicSynolorYear(DBUTils.getCon().CreateCommand()), "年", "年"));
            bind(casitYear, toList(Sql.getDicCasitYear(DBUTils.getCon().CreateCommand()), "年", "年"));
            // Subscribed after the sources are set; the cascades run while loading too, only the
            // marker waits for candidateListControl.
            xuebu.SelectionChanged += Xuebu_SelectionChanged;
            xk1.SelectionChanged += Xk1_SelectionChanged;
            xk2.SelectionChanged += Xk2_SelectionChanged;
            jgCountry.SelectionChanged += Country_SelectionChanged;
            csCountry.SelectionChanged += Country_SelectionChanged;
            jgProvince.SelectionChanged += Province_SelectionChanged;
            csProvince.SelectionChanged += Province_SelectionChanged;
            // Without a stored country the first one is shown, as in WorkInfoControl, so a
            // country is always saved (the printed book looks the country up when it is not China).
            jgCountry.SelectedIndex = 0;
            csCountry.SelectedIndex = 0;
        }

        /// <summary>
        /// Reads the 候选人 row by column name. Each pick list is set from its stored ID; the
        /// SelectionChanged cascades then fill the dependent lists (学科 levels, 地区).
        /// </summary>
        private void getCandidate()
        {
            DataTable dt = Sql.getCandidateByID(DBUTils.getCon().CreateCommand(), id);
            if (dt.Rows.Count == 0)
            {
                return;
            }
            DataRow dr = dt.Rows[0];
            name.Text = dr["姓名"].ToString();
            gender.SelectedValue = dr["性别"].ToString();
            if (dr["出生日期"].ToString() != "")
            {
                birth.SelectedDate = StringUtils.parse(dr["出生日期"].ToString());
            }
            national.SelectedValue = dr["民族ID"].ToString();
            type.Text = dr["证件类型"].ToString();
            number.Text = dr["证件号码"].ToString();
            setPlace(jgCountry, jgProvince, jgCounty, dr["籍贯国家ID"].ToString(), dr["籍贯省市ID"].ToString(), dr["籍贯地区"].ToString());
            setPlace(csCountry, csProvince, csCounty, dr["出生地国家ID"].ToString(), dr["出生地省市ID"].ToString(), dr["出生地地区"].ToString());
            selectIds(dangpai, dr["党派"].ToString());
            // A hand-input title (121) is shown as its typed text with nothing selected.
            string zcId = dr["技术职称ID"].ToString();
            if (BoolUtils.jingliJszcHandInput(zcId))
            {
                zhicheng.Text = dr["技术职称其他"].ToString();
            }
            else if (zcId != "")
            {
                zhicheng.SelectedValue = zcId;
            }
            xuebu.SelectedValue = dr["拟提名学部ID"].ToString();
            xk1.SelectedValue = dr["一级学科ID"].ToString();
            xk2.SelectedValue = dr["二级学科ID"].ToString();
            xk3.SelectedValue = dr["三级学科ID"].ToString();
            zyzc.Text = dr["专业专长"].ToString();
            selectIds(synolorYear, dr["工程院提名历史"].ToString());
            selectIds(casitYear, dr["科学院提名历史"].ToString());
            bqw.SelectedValue = dr["百千万人才工程"].ToString();
            cjxz.SelectedValue = dr["长江学者"].ToString();
            jq.SelectedValue = dr["杰青"].ToString();
        }

        private void setPlace(ComboBox country, ComboBox province, ComboBox county, string countryId, string provinceId, string area)
        {
            if (countryId != "")
            {
                country.SelectedValue = countryId;
            }
            if (BoolUtils.isChina(countryId) && provinceId != "")
            {
                province.SelectedValue = provinceId;
            }
            county.Text = area;
        }

        /// <summary>
        /// Selects in a multi-select list every item whose ID is in a comma-separated list.
        /// </summary>
        private static void selectIds(ListBox box, string ids)
        {
            List<string> l = new List<string>(ids.Split(','));
            box.SelectedItems.Clear();
            foreach (DropDownList d in box.Items)
            {
                if (l.Contains(d.ID))
                {
                    box.SelectedItems.Add(d);
                }
            }
        }

        /// <summary>
        /// The selected IDs in list order, joined by commas without spaces, e.g. "1,3": the
        /// printed book and the Excel export paste the value into "ID in (...)".
        /// </summary>
        private static string joinIds(ListBox box)
        {
            List<string> l = new List<string>();
            foreach (DropDownList d in box.Items)
            {
                if (box.SelectedItems.Contains(d))
                {
                    l.Add(d.ID);
                }
            }
            return string.Join(",", l);
        }

        private void getPhoto()
        {
            DataTable dt = Sql.getCandidateBuchong(DBUTils.getCon().CreateCommand(), id);
            if (dt.Rows.Count == 0)
            {
                return;
            }
            byte[] bt = dt.Rows[0]["照片"] as byte[];
            if (bt == null || bt.Length == 0)
            {
                return;
            }
            try
            {
                photo.Source = toImage(bt);
                hasPhoto = true;
            }
            catch (Exception)
            {
                // Stored bytes that are no image leave the frame empty.
            }
        }

        private static BitmapImage toImage(byte[] bt)
        {
            BitmapImage image = new BitmapImage();
            using (MemoryStream ms = new MemoryStream(bt))
            {
                image.BeginInit();
                // OnLoad reads the whole stream now, so it can be closed right after.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = ms;
                image.EndInit();
            }
            image.Freeze();
            return image;
        }

        /// <summary>
        /// Stores the chosen picture at once in 候选人补充信息.照片 (the data check requires it),
        /// after checking that it decodes as an image.
        /// </summary>
        private void ChoosePhoto_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog od = new OpenFileDialog();
            od.Filter = "图片文件(*.jpg;*.jpeg;*.png;*.bmp)|*.jpg;*.jpeg;*.png;*.bmp";
            if (od.ShowDialog() != true)
            {
                return;
            }
            byte[] bt;
            BitmapImage image;
            try
            {
                bt = File.ReadAllBytes(od.FileName);
                image = toImage(bt);
            }
            catch (Exception)
            {
                MsgUtils.showMyInfo("照片格式有误", MsgUtils.INFO);
                return;
            }
            MsgUtils.enableFalse();
            try
            {
                Sql.updateCandidateBuchongHeadImg(DBUTils.getCon().CreateCommand(), bt, id);
                photo.Source = image;
                hasPhoto = true;
                MsgUtils.showMyInfo("照片保存成功", MsgUtils.SUCCESS);
            }
            catch (Exception)
            {
                MsgUtils.showMyInfo("照片保存失败", MsgUtils.ERROR);
            }
            MsgUtils.enableTrue();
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

        private void clearLater(ComboBox box)
        {
            toClear = box;
            timer.Start();
        }

        private void Xuebu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            mark();
            xk2.ItemsSource = null;
            xk3.ItemsSource = null;
            if (xuebu.SelectedValue == null)
            {
                xk1.ItemsSource = null;
                return;
            }
            // Only first-level subjects of the 学部 (no parent) go into the first list.
            DataTable dt = Sql.getDicXuekeByXuebu(DBUTils.getCon().CreateCommand(), xuebu.SelectedValue.ToString());
            List<DropDownList> list = new List<DropDownList>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string parent = dt.Rows[i]["父学科ID"].ToString();
                if (parent == "" || parent == "0")
                {
                    DropDownList d = new DropDownList();
                    d.ID = dt.Rows[i]["ID"].ToString();
                    d.名称 = dt.Rows[i]["名称"].ToString();
                    list.Add(d);
                }
            }
            bind(xk1, list);
        }

        private void Xk1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            mark();
            xk3.ItemsSource = null;
            bind(xk2, xk1.SelectedValue == null ? null : toList(Sql.getDicXuekeByParentID(DBUTils.getCon().CreateCommand(), xk1.SelectedValue.ToString()), "ID", "名称"));
        }

        private void Xk2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            mark();
            bind(xk3, xk2.SelectedValue == null ? null : toList(Sql.getDicXuekeByParentID(DBUTils.getCon().CreateCommand(), xk2.SelectedValue.ToString()), "ID", "名称"));
        }

        /// <summary>
        /// Province and 地区 are kept only for China; for any other country they are cleared and
        /// locked, as in WorkInfoControl.
        /// </summary>
        private void Country_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox country = sender as ComboBox;
            if (country.SelectedValue == null)
            {
                return;
            }
            mark();
            ComboBox province = country == jgCountry ? jgProvince : csProvince;
            ComboBox county = country == jgCountry ? jgCounty : csCounty;
            if (!BoolUtils.isChina(country.SelectedValue.ToString()))
            {
                province.SelectedIndex = -1;
                province.IsEnabled = false;
                county.Text = "";
                county.IsEnabled = false;
                return;
            }
            province.IsEnabled = true;
            county.IsEnabled = true;
        }

        /// <summary>
        /// Leaving a country box with no match falls back to the first country.
        /// </summary>
        private void Country_LostFocus(object sender, RoutedEventArgs e)
        {
            ComboBox country = sender as ComboBox;
            if (country.SelectedValue == null)
            {
                country.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 地区 items carry only a name, which is what is stored; the trailing "（手工填写）" entry
        /// empties the box for typing.
        /// </summary>
        private void Province_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox province = sender as ComboBox;
            ComboBox county = province == jgProvince ? jgCounty : csCounty;
            mark();
            county.Text = "";
            if (province.SelectedValue == null)
            {
                county.ItemsSource = null;
                return;
            }
            DataTable dt = Sql.getProvinceCityByParentID(DBUTils.getCon().CreateCommand(), province.SelectedValue.ToString());
            List<DropDownList> list = toList(dt, "ID", "名称");
            DropDownList hand = new DropDownList();
            hand.名称 = "（手工填写）";
            list.Add(hand);
            county.ItemsSource = list;
            county.SelectedValuePath = "名称";
            county.DisplayMemberPath = "名称";
        }

        private void County_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox county = sender as ComboBox;
            mark();
            if (county.SelectedValue != null && county.SelectedValue.ToString() == "（手工填写）")
            {
                clearLater(county);
            }
        }

        private void Type_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            mark();
            if (type.SelectedValue != null && type.SelectedValue.ToString() == "System.Windows.Controls.ComboBoxItem: （手工填写）")
            {
                clearLater(type);
            }
        }

        /// <summary>
        /// Picking the hand-input title (121) empties the box so the title can be typed, as in
        /// JingliControl.
        /// </summary>
        private void Zhicheng_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            mark();
            if (zhicheng.SelectedValue != null && BoolUtils.jingliJszcHandInput(zhicheng.SelectedValue.ToString()))
            {
                clearLater(zhicheng);
            }
        }

        private void Birth_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            (sender as DatePicker).IsDropDownOpen = true;
        }

        private void mark()
        {
            if (candidateListControl != null)
            {
                candidateListControl.flag0.Visibility = Visibility.Visible;
            }
        }

        private void TextChanged(object sender, TextChangedEventArgs e)
        {
            mark();
        }

        private void SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            mark();
        }

        private void KeyUp(object sender, KeyEventArgs e)
        {
            // Text typed over a picked 职称 drops the pick, so it is saved as the 其他 value.
            if (sender == zhicheng && zhicheng.SelectedItem != null && (zhicheng.SelectedItem as DropDownList).名称 != zhicheng.Text)
            {
                dropPick(zhicheng);
            }
            mark();
        }

        /// <summary>
        /// Clears the pick of an editable box and keeps its typed text and caret.
        /// </summary>
        internal static void dropPick(ComboBox box)
        {
            TextBox input = box.Template.FindName("PART_EditableTextBox", box) as TextBox;
            int caret = input.CaretIndex;
            string text = box.Text;
            box.SelectedIndex = -1;
            box.Text = text;
            input.CaretIndex = caret;
        }

        private static string value(Selector box)
        {
            return box.SelectedValue == null ? "" : box.SelectedValue.ToString();
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            string nameTmp = name.Text;
            string genderTmp = value(gender);
            string birthTmp = birth.Text;
            string typeTmp = type.Text;
            string numberTmp = number.Text;
            string xuebuId = value(xuebu);
            if (nameTmp.Length == 0 || genderTmp.Length == 0 || birthTmp.Length == 0 || typeTmp.Length == 0 || numberTmp.Length == 0 || xuebuId.Length == 0)
            {
                MsgUtils.showMyInfo("请将信息填写完整(带*号的项都为必填项)", MsgUtils.INFO);
                return;
            }
            if (typeTmp.Length > 10)
            {
                MsgUtils.showMyInfo("证件类型名称过长", MsgUtils.INFO);
                return;
            }
            if (typeTmp == "身份证")
            {
                if (numberTmp.Length != 18 && numberTmp.Length != 15)
                {
                    MsgUtils.showMyInfo("请填写18位身份证号码", MsgUtils.INFO);
                    return;
                }
                if (!CheckUtils.checkIdCard(numberTmp))
                {
                    MsgUtils.showMyInfo("身份证格式有误", MsgUtils.INFO);
                    return;
                }
            }
            // The same type and number on another live candidate is refused.
            if (Sql.getCandidateByTypeAndNumberAndNotId(DBUTils.getCon().CreateCommand(), id, typeTmp, numberTmp).Rows.Count > 0)
            {
                MsgUtils.showMyInfo("证件号为:" + numberTmp + "的信息已存在", MsgUtils.ERROR);
                return;
            }
            if (jgCounty.Text.Length > 20 || csCounty.Text.Length > 20)
            {
                MsgUtils.showMyInfo("地区名称过长(应小于等于20字)", MsgUtils.INFO);
                return;
            }

            // Title: a picked entry keeps its ID; typed text with nothing picked is stored as the
            // hand-input ID 121 with the text in 技术职称其他.
            string zcId = zhicheng.SelectedValue == null ? (zhicheng.Text == "" ? "" : "121") : zhicheng.SelectedValue.ToString();
            string zcMc = BoolUtils.jingliJszcHandInput(zcId) ? zhicheng.Text : "";
            // 学科ID is the deepest level chosen.
            string xk = value(xk3) != "" ? value(xk3) : (value(xk2) != "" ? value(xk2) : value(xk1));
            bool jgChina = BoolUtils.isChina(value(jgCountry));
            bool csChina = BoolUtils.isChina(value(csCountry));

            // The fields views/DataCheckControl requires: saving without them is allowed after a
            // confirmation, but 数据存盘 refuses the candidate until they are filled.
            if (value(national) == "" || (jgChina && (value(jgProvince) == "" || jgCounty.Text == "")) || (csChina && (value(csProvince) == "" || csCounty.Text == "")) || dangpai.SelectedItems.Count == 0 || zcId == "" || (BoolUtils.jingliJszcHandInput(zcId) && zcMc == "") || xk == "" || !hasPhoto)
            {
                if (MsgUtils.showMyConfirm("有必填项未填，是否保存") == MsgUtils.Cancel)
                {
                    return;
                }
            }

            MsgUtils.enableFalse();
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("a", nameTmp);
            dic.Add("b", xuebuId);
            dic.Add("c", genderTmp);
            dic.Add("d", birthTmp);
            dic.Add("e", value(national));
            dic.Add("f", typeTmp);
            dic.Add("g", numberTmp);
            dic.Add("h", value(jgCountry));
            dic.Add("i", jgChina ? value(jgProvince) : "");
            dic.Add("j", jgChina ? jgCounty.Text : "");
            dic.Add("k", value(csCountry));
            dic.Add("l", csChina ? value(csProvince) : "");
            dic.Add("m", csChina ? csCounty.Text : "");
            dic.Add("n", zcId);
            dic.Add("o", zcMc);
            dic.Add("p", value(xk1));
            dic.Add("q", value(xk2));
            dic.Add("r", value(xk3));
            dic.Add("s", zyzc.Text);
            dic.Add("t", joinIds(synolorYear));
            dic.Add("u", joinIds(casitYear));
            dic.Add("v", xk);
            dic.Add("w", id);
            dic.Add("x", joinIds(dangpai));
            dic.Add("y", value(bqw));
            dic.Add("z", value(cjxz));
            dic.Add("A0", value(jq));
            try
            {
                Sql.updateCandidate(DBUTils.getCon().CreateCommand(), dic);
                candidateListControl.flag0.Visibility = Visibility.Hidden;
                MsgUtils.showMyInfo("基本信息保存成功", MsgUtils.SUCCESS);
            }
            catch (Exception)
            {
                MsgUtils.showMyInfo("基本信息保存失败", MsgUtils.ERROR);
            }
            MsgUtils.enableTrue();
        }
    }
}
