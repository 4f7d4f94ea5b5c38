/*
 * Shows candidate counts grouped by recommending unit and lists a chosen group's candidates. The
 * constructor reads all candidates from the main database once. It keeps every candidate in
 * candidateLists and one DeptList for each distinct combination of unit name, unit head and
 * channel ID in deptLists. Clicking a group filters candidateLists by those same three keys.
 */
using SYNOLOR.entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Controls;
using System.Windows.Input;

namespace SYNOLOR.views
{
    /// <summary>
    /// Interaction logic for DeptListControl.xaml
    /// </summary>
    public partial class DeptListControl : UserControl
    {
        private List<DeptList> deptLists = new List<DeptList>();
        private List<CandidateList> candidateLists = new List<CandidateList>();
        public DeptListControl()
        {
            InitializeComponent();
            getDeptList();
        }

        private void getDeptList()
        {
            DataTable dt = Sql.getCandidateList(DBUTils.getCon().CreateCommand());
            if (dt.Rows.Count == 0)
            {
                return;
            }
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                CandidateList candidate = new CandidateList();
                candidate.name = dt.Rows[i]["姓名"].ToString();
                candidate.gender = dt.Rows[i]["性别"].ToString();
                // Keeps only the text before the first space, which is the date part of a
                // date-and-time string.
                candidate.birth = dt.Rows[i]["出生日期"].ToString().Split(' ')[0];
                candidate.tjdwmc = dt.Rows[i]["推荐单位名称"].ToString();
                candidate.tjdwfzr = dt.Rows[i]["推荐单位负责人"].ToString();
                candidate.qudao = dt.Rows[i]["提名渠道ID"].ToString();
                candidateLists.Add(candidate);
                // Groups are keyed by all three fields. The channel name is looked up only when a
                // new group is created, and Rows[0] needs that channel ID to exist.
                DeptList dept = deptLists.Find(t => t.name == candidate.tjdwmc && t.fzr == candidate.tjdwfzr && t.qudaoId == candidate.qudao);
                if (dept == null)
                {
                    dept = new DeptList();
                    dept.name = candidate.tjdwmc;
                    dept.fzr = candidate.tjdwfzr;
                    dept.qudaoId = candidate.qudao;
                    dept.qudao = Sql.getQUDAOById(DBUTils.getCon().CreateCommand(), candidate.qudao).Rows[0]["名称"].ToString();
                    dept.count = 1;
                    deptLists.Add(dept);
                }
                else
                {
                    dept.count++;
                }
            }
            list.ItemsSource = deptLists;
        }


        /**
         * 调控列表
         * */
        private void List_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (list.SelectedItem != null)
            {
                DeptList tmp = list.SelectedItem as DeptList;
                mc.Text = tmp.name;
                fzr.Text = tmp.fzr;
                members.ItemsSource = null;
                // Uses the same three keys as the grouping, so the member list matches the group's
                // count.
                members.ItemsSource = candidateLists.FindAll(t => t.tjdwmc == tmp.name && t.tjdwfzr == tmp.fzr && tmp.qudaoId == t.qudao);

            }
        }
    }
}
