/*
 * Shows and saves the nomination channel settings: channel, department, and an optional
 * recommending group with its name and responsible person. init reads each stored value with its
 * own query and sets the controls. change rebuilds the department list and decides which controls
 * show whenever a channel is selected. Save_Click validates the input, may ask for a password for
 * one kind of channel, writes seven settings, and on confirmation copies the channel and
 * department to all candidates.
 */
using SYNOLOR.entity;
using SYNOLOR.util;
using SYNOLOR.util.password;
using Microsoft.Win32;
using System;

using System.Data.OleDb;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using SYNOLOR.Properties;

namespace SYNOLOR.views
{
    public partial class NominaSettingControl : System.Windows.Controls.UserControl
    {
        public NominaSettingControl()
        {
            InitializeComponent();
            init();
        }

        private void init()
        {
            // Each setting query is read at row 0, column 0, so init depends on every one of them
            // returning a row.
            year.Text = Sql.getYear(DBUTils.getCon().CreateCommand()).Rows[0][0].ToString() + "年";
            // Blank in the current config chooses between two channel queries; both bind ID as the
            // value and 名称 as the display text.
            if (AppConfig.CurrentConfig.Blank)
            {
                qudao.ItemsSource = Sql.getDicNomation(DBUTils.getCon().CreateCommand()).DefaultView;
            }
            else
            {
                qudao.ItemsSource = Sql.getDicNomationNotBlank(DBUTils.getCon().CreateCommand()).DefaultView;
            }
            qudao.SelectedValuePath = "ID";
            qudao.DisplayMemberPath = "名称";

            string lxbmlbid = Sql.getLXBMLBID(DBUTils.getCon().CreateCommand()).Rows[0][0].ToString();
            // "-1" is the stored marker for no channel and leaves the combo box empty.
            if (lxbmlbid == "-1")
            {
                qudao.SelectedIndex = -1;
            }
            else
            {
                qudao.SelectedValue = lxbmlbid;
            }
            // With no channel selected, SelectedValue is null and change() is not called.
            if (qudao.SelectedValue != null)
            {
                change();
            }
            // change() picks the first department; the stored one is shown instead.
            buwei.SelectedValue = Sql.getLXBMID(DBUTils.getCon().CreateCommand()).Rows[0][0].ToString();

            string istmdw = Sql.getISTMDW(DBUTils.getCon().CreateCommand()).Rows[0][0].ToString();
            // Only "1" checks the group box and loads the stored group name and responsible
            // person; for any other value the box and fields are left unchanged.
            if (istmdw == "1")
            {
                hasTuanti.IsChecked = true;
                tuanti.IsEnabled = true;
                tuanti.Opacity = 1;
                mc.Text = Sql.getTJDWMC(DBUTils.getCon().CreateCommand()).Rows[0][0].ToString();
                fzr.Text = Sql.getTJDWFZR(DBUTils.getCon().CreateCommand()).Rows[0][0].ToString();
            }
        }

        private void change()
        {
            // Departments are filtered by the selected channel ID. Callers must make sure a
            // channel is selected, since SelectedValue is dereferenced here.
            buwei.ItemsSource = Sql.getDICBWByNomation(DBUTils.getCon().CreateCommand(), qudao.SelectedValue.ToString()).DefaultView;
            buwei.SelectedValuePath = "ID";
            buwei.DisplayMemberPath = "名称";
            // Collapsing hides the department, group panel and checkbox but keeps their values,
            // and Save_Click still reads buwei's selection and the checkbox state.
            if (BoolUtils.lxbmShow(qudao.SelectedValue.ToString()))
            {
                buwei.SelectedIndex = 0;
                buwei.Visibility = Visibility.Visible;

                tuanti.Visibility = Visibility.Visible;

                hasTuanti.Visibility = Visibility.Visible;
            }
            else
            {
                buwei.Visibility = Visibility.Collapsed;

                tuanti.Visibility = Visibility.Collapsed;

                hasTuanti.Visibility = Visibility.Collapsed;
            }

            // Channel "2" switches the name label and checkbox text to the academic-society
            // wording; every other channel uses the recommending department wording.
            if (qudao.SelectedValue.ToString() == "2")
            {
                mcT.Text = "学术团体名称";
                hasTuanti.Content = "学术团体";
            }
            else
            {
                mcT.Text = "推荐部门(单位)名称";
                hasTuanti.Content = "推荐部门(单位)";
            }
        }

        private void Qudao_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the selection fires this with a null value, which would make change()
            // throw.
            if (qudao.SelectedValue == null)
            {
                return;
            }
            change();
        }

        private void HasTuanti_Checked(object sender, RoutedEventArgs e)
        {
            tuanti.IsEnabled = true;
            tuanti.Opacity = 1;
        }

        /// <summary>
        /// Clearing the name and responsible person here means a later save writes empty strings
        /// for both.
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
            // For channels where tmqd returns "3", the SHA-256 of the entered password must equal
            // the hash stored in resources. Cancelling the dialog exits without any message.
            if (BoolUtils.tmqd(qudao.SelectedValue.ToString()) == "3")
            {
                ConfirmPasswordWindow.Result result = ConfirmPasswordWindow.showDialog();
                if (result.status == ConfirmPasswordWindow.no)
                {
                    return;
                }
                if (StringUtils.sha256(result.password) != SYNOLOR.Properties.Resources.qudaoPassword)
                {
                    MsgUtils.showMyInfo("密码错误，保存失败", MsgUtils.ERROR);
                    return;
                }
            }
            string vQUDAO = qudao.SelectedValue.ToString();
            // "-1" marks no department, the same marker init uses for no channel.
            string vBUWEI = buwei.SelectedValue == null ? "-1" : buwei.SelectedValue.ToString();
            string vISTMDW = hasTuanti.IsChecked == true ? "1" : "0";

            string vTUANTIMC = mc.Text;
            string vTUANTIFZR = fzr.Text;

            // Name and responsible person are required only when the group controls are shown and
            // checked; Trim also rejects whitespace-only entries such as "  ".
            if (BoolUtils.lxbmShow(vQUDAO) && vISTMDW == "1")
            {
                if (vTUANTIMC == "" || vTUANTIFZR == "" || vTUANTIMC.Trim() == ""
                    || vTUANTIFZR.Trim() == "")
                {
                    MsgUtils.showMyInfo("请填写完整各项信息", MsgUtils.INFO);
                    return;
                }
            }
            MsgUtils.enableFalse();
            try
            {
                // These seven updates are separate commands with no transaction. If one fails, the
                // earlier ones stay written.
                Sql.updateLXBMLBID(DBUTils.getCon().CreateCommand(), vQUDAO);
                Sql.updateLXBMID(DBUTils.getCon().CreateCommand(), vBUWEI);
                Sql.updateISTMDW(DBUTils.getCon().CreateCommand(), vISTMDW);
                Sql.updateTJDWMC(DBUTils.getCon().CreateCommand(), vTUANTIMC);
                Sql.updateTJDWFZR(DBUTils.getCon().CreateCommand(), vTUANTIFZR);
                Sql.updateLXDWDept(DBUTils.getCon().CreateCommand(), vBUWEI);
                Sql.updateLXWYHDept(DBUTils.getCon().CreateCommand(), vBUWEI);
                MsgUtils.enableTrue();
            }
            catch (Exception ex)
            {
                MsgUtils.showMyInfo("提名渠道保存失败", MsgUtils.ERROR);
                MsgUtils.enableTrue();
                // Returning here skips the sync prompt, so candidates are left unchanged after a
                // failed settings save.
                return;
            }
            if (MsgUtils.showMyConfirm("将信息同步到所有候选人") == MsgUtils.OK)
            {
                MsgUtils.enableFalse();
                try
                {
                    Dictionary<string, string> condition = new Dictionary<string, string>();
                    // With the group checked, keys a, b, c and d carry the channel, group name,
                    // responsible person and department to updateCandidate4Setting. Otherwise only
                    // the channel and department go to updateCandidate4Setting1.
                    if (vISTMDW == "1")
                    {
                        condition.Add("a", vQUDAO);
                        condition.Add("b", vTUANTIMC);
                        condition.Add("c", vTUANTIFZR);
                        condition.Add("d", vBUWEI);
                        Sql.updateCandidate4Setting(DBUTils.getCon().CreateCommand(), condition);
                    }
                    else
                    {
                        condition.Add("a", vQUDAO);
                        condition.Add("d", vBUWEI);
                        Sql.updateCandidate4Setting1(DBUTils.getCon().CreateCommand(), condition);
                    }
                    MsgUtils.enableTrue();
                    MsgUtils.showMyInfo("提名渠道保存成功，同时所有人已设置为当前渠道（" + qudao.Text + "）提名", MsgUtils.SUCCESS);
                }
                catch (Exception ex)
                {
                    // The settings written above stay saved even when this sync fails.
                    MsgUtils.showMyInfo("提名渠道同步到候选人失败", MsgUtils.ERROR);
                    MsgUtils.enableTrue();
                }
                MsgUtils.enableTrue();
            }
            else
            {
                // Declining the prompt still counts as a successful save of the settings
                // themselves.
                MsgUtils.showMyInfo("提名渠道保存成功，系统已有候选人的提名渠道不受影响", MsgUtils.SUCCESS);
            }

        }
    }
}
