/*
 * Lets the user choose a nomination channel and, for some channels, a department and an optional
 * group with its responsible person. It then stores the choice in the database, batch-updates the
 * candidate table and moves to the home window. init fills the channel list, and selecting a
 * channel runs Qudao_SelectionChanged, which reloads departments and shows or hides the group
 * controls. The checkbox handlers enable or clear the group fields, and Save_Click validates,
 * saves, syncs candidates and calls toHome.
 */
using SYNOLOR.util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using MahApps.Metro.Controls;
using SYNOLOR.util.password;

namespace SYNOLOR
{
    public partial class NominaChannelWindow : MetroWindow
    {
        public NominaChannelWindow()
        {
            InitializeComponent();
            init();
        }

        private void init()
        {
            // Takes the first cell of the first result row and appends the year suffix.
            year.Text = Sql.getYear(DBUTils.getCon().CreateCommand()).Rows[0][0].ToString()+"年";
            // The Blank setting from AppConfig chooses which of the two channel queries fills the
            // list.
            if (AppConfig.CurrentConfig.Blank == true)
            {
                qudao.ItemsSource = Sql.getDicNomation(DBUTils.getCon().CreateCommand()).DefaultView;
            }
            else {
                qudao.ItemsSource = Sql.getDicNomationNotBlank(DBUTils.getCon().CreateCommand()).DefaultView;
            }
           
            qudao.SelectedValuePath = "ID";
            qudao.DisplayMemberPath = "名称";
            // Selecting the first row raises SelectionChanged, so the department list is filled as
            // soon as the window opens.
            qudao.SelectedIndex = 0;
        }

        private void NominaWindow_N_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing this window ends the whole process; toHome hides it instead, so this handler
            // does not run when moving on.
            System.Environment.Exit(0);
        }

        private void Qudao_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // SelectedValue is null while nothing is selected, for example when the channel list
            // is empty.
            if (qudao.SelectedValue == null) return;
            buwei.ItemsSource = Sql.getDICBWByNomation(DBUTils.getCon().CreateCommand(),qudao.SelectedValue.ToString()).DefaultView;
            buwei.SelectedValuePath = "ID";
            buwei.DisplayMemberPath = "名称";

            // When lxbmShow accepts the channel ID, the department list and group controls are
            // shown with the first department selected; otherwise all three are collapsed.
            if (BoolUtils.lxbmShow(qudao.SelectedValue.ToString()))
            {
                buwei.SelectedIndex = 0;
                buwei.Visibility = Visibility.Visible;
                this.tuanti.Visibility = Visibility.Visible;
                this.hasTuanti.Visibility = Visibility.Visible;
            }
            else {
                buwei.Visibility = Visibility.Collapsed;
                this.tuanti.Visibility = Visibility.Collapsed;
                this.hasTuanti.Visibility = Visibility.Collapsed;
            }
            // Channel ID "2" labels the group as an academic society, and every other channel as a
            // recommending department.
            if (qudao.SelectedValue.ToString() == "2")
            {
                mcT.Text = "学术团体名称";
                hasTuanti.Content = "学术团体";
            }
            else {
                mcT.Text = "推荐部门(单位)名称";
                hasTuanti.Content = "推荐部门(单位)";
            }
        }

        private void HasTuanti_Checked(object sender, RoutedEventArgs e)
        {
            tuanti.IsEnabled = true;
            tuanti.Opacity = 1;
        }

        /// <summary>
        /// Clearing both fields means an unchecked box saves empty strings for the group name and
        /// responsible person.
        /// </summary>
        private void HasTuanti_Unchecked(object sender, RoutedEventArgs e)
        {
            tuanti.IsEnabled = false;
            tuanti.Opacity = 0.3;
            mc.Text = "";
            fzr.Text = "";
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            
            if (qudao.SelectedValue == null)
            {
                MsgUtils.showMyInfo("请选择提名渠道", MsgUtils.INFO);
                return;
            }
            // Channels that tmqd maps to "3" need a password. Cancelling, or an entry whose
            // SHA-256 hash differs from the stored resource hash, stops before anything is
            // written.
            if (BoolUtils.tmqd(qudao.SelectedValue.ToString()) == "3")
            {
                ConfirmPasswordWindow.Result r = ConfirmPasswordWindow.showDialog();
                if (r.status == ConfirmPasswordWindow.no) return;
                if (StringUtils.sha256(r.password) != Properties.Resources.qudaoPassword)
                {
                    MsgUtils.showMyInfo("密码错误，保存失败", MsgUtils.ERROR);
                    return;
                }
            }
            String qdId = qudao.SelectedValue.ToString();
            // "-1" is saved when no department is selected, such as when the department list is
            // collapsed.
            String bwId = buwei.SelectedValue == null ? "-1" : buwei.SelectedValue.ToString();
            String hasTuantiFlag = hasTuanti.IsChecked == true ? "1" : "0";
            String tuantiMc = mc.Text;
            String tuantiFzr = fzr.Text;
            // Only checked when the group controls are visible and the box is ticked; a name of "
            // " fails the Trim test and blocks saving.
            if (BoolUtils.lxbmShow(qdId) && hasTuantiFlag == "1")
            {
                if (tuantiMc == "" || tuantiFzr == "" || (tuantiMc.Trim() == "" || tuantiFzr.Trim() == ""))
                {
                    MsgUtils.showMyInfo("请填写完整各项信息", MsgUtils.INFO);
                    return;
                }
            }
            MsgUtils.enableFalse();
            try
            {
                // These seven updates are separate commands with no transaction, so a failure
                // midway leaves earlier ones saved before the error message.
                Sql.updateLXBMLBID(DBUTils.getCon().CreateCommand(), qdId);//保存联系部门类别ID
                Sql.updateLXBMID(DBUTils.getCon().CreateCommand(), bwId);//保存部位ID
                Sql.updateISTMDW(DBUTils.getCon().CreateCommand(), hasTuantiFlag);
                Sql.updateTJDWMC(DBUTils.getCon().CreateCommand(), tuantiMc);
                Sql.updateTJDWFZR(DBUTils.getCon().CreateCommand(), tuantiFzr);
                Sql.updateLXDWDept(DBUTils.getCon().CreateCommand(), bwId);
                Sql.updateLXWYHDept(DBUTils.getCon().CreateCommand(), bwId);
                MsgUtils.enableTrue();
            }
            catch (Exception)
            {
                MsgUtils.showMyInfo("提名渠道保存失败", MsgUtils.ERROR);
                MsgUtils.enableTrue();
                return;
            }
            MsgUtils.enableFalse();
            try
            {
                //批量更新候选人表
                Dictionary<String, String> al = new Dictionary<String, String>();
                // A ticked box updates candidates with keys a, b, c and d, including the group
                // name and responsible person. An unticked box sends only a and d through the
                // other statement.
                if (hasTuantiFlag == "1")
                {
                    al.Add("a", qdId);
                    al.Add("b", tuantiMc);
                    al.Add("c", tuantiFzr);
                    al.Add("d", bwId);
                    Sql.updateCandidate4Setting(DBUTils.getCon().CreateCommand(), al);
                }
                else
                {
                    al.Add("a", qdId);
                    al.Add("d", bwId);
                    Sql.updateCandidate4Setting1(DBUTils.getCon().CreateCommand(), al);
                }
                MsgUtils.enableTrue();
            }
            catch (Exception) {
                MsgUtils.showMyInfo("提名渠道同步到候选人失败", MsgUtils.ERROR);
                return;
            }
            MsgUtils.enableTrue();
            toHome();
        }

        private void toHome()
        {
            // Hiding rather than closing avoids the Closing handler that exits the process; the
            // new HomeWindow becomes the application's main window at 1300×700.
            Hide();
            HomeWindow w = new HomeWindow();
            App.Current.MainWindow = w;
            w.Width = 1300;
            w.Height = 700;
            w.Show();
        }
    }
}
