/*
 * Shows and stores a candidate's personal statement: four answers read by column position from the
 * candidate's row and written back with Sql.updateCandidateGRSM. Two sections use a pair of
 * checkboxes (kxdd_y/kxdd_n and cf_y/cf_n) that clear each other. Choosing "无" writes "无" into the
 * text box and locks and dims it. The other two sections each have a single box, ticked on load
 * when the stored text is neither empty nor "无". Edits show flag13 on the parent control, and a
 * successful save reloads the values and hides it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

/// <summary>
/// 候选人填写的个人声明
/// </summary>
namespace SYNOLOR.views.candidate
{
    /// <summary>
    /// 个人声明内容控制类
    /// </summary>
    public partial class GerenshengmingControl : UserControl
    {
        /// <summary>
        /// Candidate id, used to load the row and as the update key "e".
        /// </summary>
        private String id;
        private String uuid;
        private CandidateListControl candidateListControl;

        /// <summary>
        /// getGRSM runs before candidateListControl is assigned, so any change handler raised while
        /// loading finds it null and leaves flag13 unchanged.
        /// </summary>
        public GerenshengmingControl(String ID, String UUID, CandidateListControl candidateListControl)
        {
            InitializeComponent();
            this.id = ID;
            this.uuid = UUID;
            //设置初始化默认值
            getGRSM();
            this.candidateListControl = candidateListControl;
        }

        /// <summary>
        /// 本人承诺选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Renzhi_Checked(Object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 本人承诺取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Renzhi_Unchecked(Object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 广泛公示选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Gb_Checked(Object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 广泛公示取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Gb_Unchecked(Object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 考试舞弊
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Kxdd_Checked(Object sender, RoutedEventArgs e)
        {
            // Checking either box of the pair marks the statement as changed.
            if (this.candidateListControl != null)
            {
                this.candidateListControl.flag13.Visibility = Visibility.Visible;
            }
            // The "kxdd_n" box means "无"; any other sender is treated as the "有" box.
            if ((sender as CheckBox).Name == "kxdd_n")
            {//无
                // The sibling controls are null-checked because this handler can run while
                // InitializeComponent is still assigning the named fields.
                if (this.kxdd_y != null)
                {
                    this.kxdd_y.IsChecked = false;
                }
                if (this.kxddV != null)
                {
                    // Selecting "无" fills in "无", then makes the box read-only and dims it to 0.3.
                    this.kxddV.Text = "无";
                    this.kxddV.IsReadOnly = true;
                    this.kxddV.Opacity = 0.3;
                }
            }
            else
            {//有
                if (this.kxdd_n != null)
                {
                    this.kxdd_n.IsChecked = false;
                }
                if (this.kxddV != null)
                {
                    // Selecting "有" clears the text, so a previous answer is not kept.
                    this.kxddV.Text = "";
                    this.kxddV.IsReadOnly = false;
                    this.kxddV.Opacity = 1;
                }
            }
        }

        /// <summary>
        /// 处分
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cf_Checked(Object sender, RoutedEventArgs e)
        {
            if (this.candidateListControl != null)
            {
                this.candidateListControl.flag13.Visibility = Visibility.Visible;
            }
            // Uses the same pair logic as Kxdd_Checked, for the cf boxes and cfV.
            if ((sender as CheckBox).Name == "cf_n")
            {//无
                if (this.cf_y != null)
                {
                    this.cf_y.IsChecked = false;
                }
                if (this.cfV != null)
                {
                    this.cfV.Text = "无";
                    this.cfV.IsReadOnly = true;
                    this.cfV.Opacity = 0.3;
                }
            }
            else
            {//有
                if (this.cf_n != null)
                {
                    this.cf_n.IsChecked = false;
                }
                if (this.cfV != null)
                {
                    this.cfV.Text = "";
                    this.cfV.IsReadOnly = false;
                    this.cfV.Opacity = 1;
                }
            }
        }

        /// <summary>
        /// 保存个人声明
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Save_Click(Object sender, RoutedEventArgs e)
        {
            // Each answer defaults to "无". It takes the box text only when its box is ticked and
            // the text is neither empty nor "无".
            String renzhi_s = "无";
            if (this.renzhi.IsChecked == true && this.renzhiV.Text != "" && this.renzhiV.Text != "无")
            {
                renzhi_s = this.renzhiV.Text;
            }
            String gb_s = "无";
            if (this.gb.IsChecked == true && this.gbV.Text != "" && this.gbV.Text != "无")
            {
                gb_s = this.gbV.Text;
            }
            String kxdd_s = "无";
            if (this.kxdd_y.IsChecked == true && this.kxddV.Text != "" && this.kxddV.Text != "无")
            {
                kxdd_s = this.kxddV.Text;
            }
            String cf_s = "无";
            if (this.cf_y.IsChecked == true && this.cfV.Text != "" && this.cfV.Text != "无")
            {
                cf_s = this.cfV.Text;
            }
            // A ticked "有" box with an empty or "无" text blocks saving. renzhi and gb have no such
            // check, so an empty one is simply stored as "无".
            if (this.kxdd_y.IsChecked == true && (this.kxddV.Text == "" || this.kxddV.Text == "无" )
                || this.cf_y.IsChecked == true && (this.cfV.Text == "" || this.cfV.Text == "无"))
            {
                util.MsgUtils.showMyInfo("有此类情况的，请在对应情况下方填写相应信息", util.MsgUtils.INFO);
                return;
            }
            //禁用确认框的弹窗
            util.MsgUtils.enableFalse();
            //修改
            Dictionary<String, String> map = new Dictionary<String, String>();
            // Keys "a" to "e" map to kxdd, renzhi, gb, cf and the id in that order.
            map.Add("a", kxdd_s);
            map.Add("b", renzhi_s);
            map.Add("c", gb_s);
            map.Add("d", cf_s);
            map.Add("e", this.id);
            try
            {
                Sql.updateCandidateGRSM(DBUTils.getCon().CreateCommand(), map);
                util.MsgUtils.showMyInfo("个人声明保存成功", util.MsgUtils.SUCCESS);
                // Reloads the stored values into the form; the marker is then hidden.
                getGRSM();
                this.candidateListControl.flag13.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                // The prompt is turned back on after this block, whether or not the save failed.
                util.MsgUtils.showMyInfo("个人声明保存失败", util.MsgUtils.ERROR);
            }
            //恢复弹窗功能
            util.MsgUtils.enableTrue();
        }

        /// <summary>
        /// 获取个人声明内容
        /// </summary>
        private void getGRSM()
        {
            // Takes the first row for the id, and throws if the candidate has no row.
            System.Data.DataRow row = (Sql.getCandidateByID(DBUTils.getCon().CreateCommand(), this.id).Rows[0]);
            // Columns 68, 70, 71 and 73 hold the four answers.
            String kxdd = row[68].ToString();
            String renzhi = row[70].ToString();
            String gb = row[71].ToString();
            String cf = row[73].ToString();
            // Any stored value other than "无", including an empty string, selects the "有" box.
            if (kxdd == "无")
            {
                this.kxdd_n.IsChecked = true;
                this.kxddV.IsReadOnly = true;
                this.kxddV.Opacity = 0.3;
            }
            else
            {
                this.kxdd_y.IsChecked = true;
                this.kxddV.IsReadOnly = false;
                this.kxddV.Opacity = 1;
            }
            if (cf == "无")
            {
                this.cf_n.IsChecked = true;
                this.cfV.IsReadOnly = true;
                this.cfV.Opacity = 0.3;
            }
            else
            {
                this.cf_y.IsChecked = true;
                this.cfV.IsReadOnly = false;
                this.cfV.Opacity = 1;
            }
            // A stored text other than "无" or empty means the box was ticked when saved.
            this.renzhi.IsChecked = renzhi != "" && renzhi != "无";
            this.gb.IsChecked = gb != "" && gb != "无";
            // The texts are set last because the Checked handlers raised above overwrite kxddV and
            // cfV. Setting them afterwards keeps the stored answers.
            this.kxddV.Text = kxdd;
            this.gbV.Text = gb;
            this.cfV.Text = cf;
            this.renzhiV.Text = renzhi;
        }

        /// <summary>
        /// Any text edit marks the statement as changed.
        /// </summary>
        private void TextChanged(Object sender, TextChangedEventArgs e)
        {
            if (this.candidateListControl != null)
            {
                this.candidateListControl.flag13.Visibility = Visibility.Visible;
            }
        }
    }
}
