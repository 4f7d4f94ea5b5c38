/*
 * Edits each candidate's department opinion and vote count, grouped by selection committee. The
 * constructor hides op when the stored LXBMLBID value is "5", loads every candidate into
 * candidateLists and binds the committee list. Clicking a committee shows only the candidates
 * whose wyhId equals its UUID. Save_Click checks the count against the committee's voter count,
 * writes the count and opinion to the database, then reloads candidateLists and filters again.
 * Tmp_Click runs the same checks but changes only the in-memory item.
 */
using SYNOLOR.entity;
using SYNOLOR.util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SYNOLOR.views
{
    /// <summary>
    /// NominaOpinionControl.xaml 的交互逻辑
    /// </summary>
    public partial class NominaOpinionControl : UserControl
    {
        /// <summary>
        /// Holds the full candidate set from the last getCandidate call; the candidates grid is fed
        /// only with filtered subsets of it.
        /// </summary>
        List<CandidateList> candidateLists = new List<CandidateList>();
        public NominaOpinionControl()
        {
            InitializeComponent();
            getSetting();
            getCandidate();
            getWyhList();
        }
        private void getSetting()
        {
            if (Sql.getLXBMLBID(DBUTils.getCon().CreateCommand()).Rows[0][0].ToString() == "5")
            {
                op.Visibility = Visibility.Hidden;

            }
        }
        private void getWyhList()
        {
            List<LxWyyList> bindingData = new List<LxWyyList>();
            DataTable dt = Sql.getLXWYH(DBUTils.getCon().CreateCommand());
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                LxWyyList  lxWyyList  = new LxWyyList();
                // 序号 must hold an integer. count stays a string and may be empty, which the save
                // paths treat as a limit of zero.
                lxWyyList.xuhao = Convert.ToInt32(dt.Rows[i]["序号"].ToString());
                lxWyyList.uuid = dt.Rows[i]["遴选委员会UUID"].ToString();
                lxWyyList.name = dt.Rows[i]["名称"].ToString();
                lxWyyList.count = dt.Rows[i]["投票人数"].ToString();
                bindingData.Add(lxWyyList);
            }
            groups.ItemsSource = bindingData;
        }
        private void Group_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (groups.SelectedItem == null)
            {
                return;
            }
            // A committee whose UUID matches no candidate gives an empty grid.
            LxWyyList lw = groups.SelectedItem as LxWyyList;
            candidates.ItemsSource = null;
            candidates.ItemsSource = candidateLists.FindAll(t => t.wyhId == lw.uuid);
        }

        private void getCandidate()
        {
            candidateLists = new List<CandidateList>();
 
            DataTable dt = Sql.getCandidateListWithOpinion(DBUTils.getCon().CreateCommand());
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                var dr = dt.Rows[i];
                CandidateList cl = new CandidateList();
                // index is the 1-based row position in the query result, so the third row gets 3.
                cl.index = i + 1;
                cl.ID = Convert.ToInt32(dr["ID"].ToString());
                cl.name = dr["姓名"].ToString();
                cl.gender = dr["性别"].ToString();
                cl.xuebu = dr["名称"].ToString();
                cl.wyhId = dr["遴选委员会UUID"].ToString();
                cl.opinion = dr["遴选部门意见"].ToString();
                // A DBNull vote count gives an empty string from ToString, so it becomes 0 just
                // like a blank one; "12" becomes 12.
                cl.count = dr["遴选得票数"] == null || dr["遴选得票数"].ToString() == "" ? 0 : Convert.ToInt32(dr["遴选得票数"].ToString());
                candidateLists.Add(cl);
            }
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            if (candidates.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请先选择一条候选人信息", MsgUtils.INFO);
                return;
            }
            if (count.Text == "")
            {
                MsgUtils.showMyInfo("请填写提名得票数", MsgUtils.INFO);
                return;
            }
            // An empty voter count is set to "0" on the committee object itself, so the allowed
            // range stays 0 to 0 for later saves too.
            LxWyyList l = groups.SelectedItem as LxWyyList;
            if (l.count == null || l.count == "")
            {
                l.count = "0";
            }
            // The bounds are inclusive: with 15 voters, 0 through 15 pass and 16 is rejected with
            // the range message.
            if (Convert.ToInt32(count.Text) < 0 || Convert.ToInt32(count.Text) > Convert.ToInt32(l.count))
            {
                MsgUtils.showMyInfo("提名得票数应该在0-" + l.count + "之间", MsgUtils.INFO);
                return;
            }
            
            // The item is updated and the boxes are cleared before the write, so on failure the
            // typed values are gone and only the reload below shows what the database holds.
            CandidateList m = candidates.SelectedItem as CandidateList;
            m.opinion = opinion.Text;
            m.count = Convert.ToInt32(count.Text);
            opinion.Text = "";
            count.Text = "";
            MsgUtils.enableFalse();
            try
            {
                // Both updates receive the same keys: a is the candidate ID, b the vote count and
                // c the opinion. They are separate commands, so the count can be written even if
                // the opinion update fails.
                Dictionary<string, string> condition = new Dictionary<string, string>();
                condition.Add("a", m.ID.ToString());
                condition.Add("b", m.count.ToString());
                condition.Add("c", m.opinion);
                Sql.updateCandidateTicketCount(DBUTils.getCon().CreateCommand(), condition);
                Sql.updateCandidateBuchongLxOpinion(DBUTils.getCon().CreateCommand(), condition);

                MsgUtils.showMyInfo("保存成功", MsgUtils.SUCCESS);
                MsgUtils.enableTrue();
            }
            catch (Exception)
            {
                MsgUtils.showMyInfo("保存失败", MsgUtils.ERROR);
                MsgUtils.enableTrue();
            }
            // Runs after both success and failure. The reload replaces every CandidateList object,
            // including any edits held only in memory by Tmp_Click.
            getCandidate();
            candidates.ItemsSource = null;
            candidates.ItemsSource = candidateLists.FindAll(t => t.wyhId == l.uuid);
        }

        private void Candidate_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (candidates.SelectedItem == null)
            {
                return;
            }
            // Copies the clicked candidate's opinion and count into the edit boxes, where
            // Save_Click or Tmp_Click will check them.
            CandidateList m = candidates.SelectedItem as CandidateList;
            opinion.Text = m.opinion;
            count.Text = m.count.ToString();
        }

        /// <summary>
        /// Any non-integer, including an empty box or a value too large for Int32, is reset to "0"
        /// when focus leaves.
        /// </summary>
        private void Count_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                Convert.ToInt32(count.Text);
            }
            catch(Exception)
            {
                count.Text = "0";
            }
        }

        /// <summary>
        /// Runs on every key release, so clearing the box, typing a sign on its own or a value too
        /// large for Int32 turns it into "0" at once.
        /// </summary>
        private void Count_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                Convert.ToInt32(count.Text);
            }
            catch (Exception)
            {
                count.Text = "0";
            }
        }

        /// <summary>
        /// Runs the same checks as Save_Click but stores the result only on the in-memory item and
        /// rebinds. Nothing is written to the database here, and the next getCandidate reload
        /// replaces the edited item.
        /// </summary>
        private void Tmp_Click(object sender, RoutedEventArgs e)
        {
            if (candidates.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请先选择一条候选人信息", MsgUtils.INFO);
                return;
            }
            if (count.Text == "")
            {
                MsgUtils.showMyInfo("请填写提名得票数", MsgUtils.INFO);
                return;
            }
            LxWyyList l = groups.SelectedItem as LxWyyList;

            if (l.count == null || l.count == "")
            {
                l.count = "0";
            }
            if (Convert.ToInt32(count.Text) < 0 || Convert.ToInt32(count.Text) > Convert.ToInt32(l.count))
            {
                MsgUtils.showMyInfo("提名得票数应该在0-" + l.count + "之间", MsgUtils.INFO);
                return;
            }

            CandidateList m = candidates.SelectedItem as CandidateList;
            m.opinion = opinion.Text;
            m.count = Convert.ToInt32(count.Text);

            candidates.ItemsSource = null;
            candidates.ItemsSource = candidateLists.FindAll(t => t.wyhId == l.uuid);
            opinion.Text = "";
            count.Text = "";
        }

    }
}
