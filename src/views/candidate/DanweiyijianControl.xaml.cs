/*
 * Shows one candidate's view and saves the chosen type and a year text. At construction it reads
 * the candidate's row and branches on BoolUtils.tmqd of its 提名渠道ID. One branch shows tb and
 * savenew with the stored 单位附件密级 and 单位密级时限 values; the other shows ftb and hides sm. Changing the
 * inputs raises flag14 on CandidateListControl, and Savenew_Click writes the values and hides that
 * flag.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SYNOLOR.util;
using Aspose.Words;
using System.Data;

namespace SYNOLOR.views.candidate
{
    /// <summary>
    /// DanweiyijianControl.xaml 的交互逻辑
    /// </summary>
    public partial class DanweiyijianControl : UserControl
    {
        private string id;
        private string uuid;
        private CandidateListControl candidateListControl;

        public DanweiyijianControl(string ID, string UUID, CandidateListControl candidateListControl)
        {
            InitializeComponent();
            this.id = ID;
            this.uuid = UUID;
            getCandidateById();
            this.candidateListControl = candidateListControl;
            // The prompt appears each time the control is constructed.
            MsgUtils.showMyInfo("请阅读后在纸版提名书对应方框内划“√", MsgUtils.INFO);
        }

        private void getCandidateById()
        {
            DataTable dt = Sql.getCandidateByID(DBUTils.getCon().CreateCommand(), id);
            // Rows[0] is read without a count check, so the candidate row must exist. The
            // supplementary row is read only when tmqd returns "1", and it must exist too.
            if (BoolUtils.tmqd(dt.Rows[0]["提名渠道ID"].ToString()) == "1")
            {
                tb.Visibility = Visibility.Visible;
                savenew.Visibility = Visibility.Visible;
                DataTable dt1 = Sql.getCandidateBuchong(DBUTils.getCon().CreateCommand(), id);
                // A database null in these columns becomes an empty string through ToString.
                year.Text = dt1.Rows[0]["单位密级时限"] == null ? "" : dt1.Rows[0]["单位密级时限"].ToString();
                type.Text = dt1.Rows[0]["单位附件密级"] == null ? "" : dt1.Rows[0]["单位附件密级"].ToString();
            }
            else
            {
                ftb.Visibility = Visibility.Visible;
                sm.Visibility = Visibility.Hidden;
            }
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            
        }

        private void Type_LostFocus(object sender, RoutedEventArgs e)
        {
            
        }

        private void TextChanged(object sender, TextChangedEventArgs e)
        {
            // This is null while the constructor runs, so values filled in by getCandidateById do
            // not raise flag14.
            if (candidateListControl != null)
            {
                candidateListControl.flag14.Visibility = Visibility.Visible;
            }
        }

        private void Type_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (candidateListControl != null)
            {
                candidateListControl.flag14.Visibility = Visibility.Visible;
            }

            if (type.SelectedValue != null)
            {
                // Any value containing 不涉密 hides sm; every other selection shows it.
                if (type.SelectedValue.ToString().IndexOf("不涉密") > -1)
                {
                    sm.Visibility = Visibility.Hidden;
                }
                else
                {
                    sm.Visibility = Visibility.Visible;
                }
            }
        }

        private void Type_KeyUp(object sender, KeyEventArgs e)
        {
            if (candidateListControl != null)
            {
                candidateListControl.flag14.Visibility = Visibility.Visible;
            }
        }

        private void Savenew_Click(object sender, RoutedEventArgs e)
        {
            if (type.SelectedValue == null)
            {
                MsgUtils.showMyInfo("请选择密级", MsgUtils.INFO);
                return;
            }
            
           Dictionary<string, string> dic = new Dictionary<string, string>();
            // This compares the displayed text exactly, while the check above uses SelectedValue.
            // For 不涉密 the stored year is cleared first and c is sent empty.
            if(type.Text == "不涉密")
            {
                Sql.clearCandidateBuchongMJYear(DBUTils.getCon().CreateCommand(), id);
                dic.Add("b", id);
                dic.Add("a", type.Text);
                dic.Add("c", "");
            }
            else
            {
                // Any other type needs a year, and c then carries year.Text as typed.
                if(year.Text == "")
                {
                    MsgUtils.showMyInfo("请填写密级年限", MsgUtils.INFO);
                    return;
                }
                dic.Add("b", id);
                dic.Add("a", type.Text);
                dic.Add("c", year.Text);
            }
            //否则继续
            MsgUtils.enableFalse();
            // Both branches fill the same keys: b is id, a is the type text and c is the year or
            // an empty string.
            Sql.updateCandidateBuchongDWSHYJNew(DBUTils.getCon().CreateCommand(), dic);
            MsgUtils.showMyInfo("操作成功", MsgUtils.SUCCESS);
            MsgUtils.enableTrue();
            candidateListControl.flag14.Visibility=Visibility.Hidden;
        }
    }
}
