/*
 * Assigns each candidate to a selection committee. After construction, a zero-interval timer first
 * loads the committees into the wyy combo box and wyhList, then loads the candidates into members,
 * resolving each committee UUID to a name through wyhList. Clicking a candidate enables wyy and
 * shows that candidate's committee. Picking another committee updates the candidate in memory, and
 * Save_Click writes every candidate's assignment to the database.
 */
using SYNOLOR.entity;
using SYNOLOR.util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace SYNOLOR.views
{
    /// <summary>
    /// WyyGroupControl.xaml 的交互逻辑
    /// </summary>
    public partial class WyyGroupControl : UserControl
    {
        /// <summary>
        /// Committee lookup of "uuid" and "name" pairs. It must be filled before getCandidateList
        /// runs, which fixes the call order in Timer_Tick.
        /// </summary>
        private List<Dictionary<string,string>> wyhList = new List<Dictionary<string, string>>();
        private List<CandidateList> candidateLists = new List<CandidateList>();
        System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer();

        public WyyGroupControl()
        {
            InitializeComponent();
            timer.Interval = new TimeSpan(0, 0, 0);
            timer.Tick += new EventHandler(Timer_Tick);
            timer.Start();
        }
        private void Timer_Tick(object sender, EventArgs e)
        {
            timer.Stop();
            // Committees are loaded first because getCandidateList looks up committee names in
            // wyhList.
            getLXWYHList();
            getCandidateList();
        }

        private void getCandidateList()
        {
            DataTable dt = Sql.getCandidateList(DBUTils.getCon().CreateCommand());
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                CandidateList c = new CandidateList();
                c.ID = Convert.ToInt32(dt.Rows[i]["ID"].ToString());
                c.name = dt.Rows[i]["姓名"].ToString();
                c.gender = dt.Rows[i]["性别"].ToString();
                c.xuebu = dt.Rows[i]["名称"].ToString();
                c.wyh = "";
                c.wyhId = "";
                // A DBNull committee UUID converts to an empty string, so that candidate keeps
                // empty wyh and wyhId. A UUID missing from wyhList keeps wyhId but leaves wyh
                // empty.
                if (dt.Rows[i]["遴选委员会UUID"].ToString() != null)
                {
                    if (dt.Rows[i]["遴选委员会UUID"].ToString() != "")
                    {
                        c.wyhId = dt.Rows[i]["遴选委员会UUID"].ToString();
                        var wyh = wyhList.Find(t => { return t["uuid"] == dt.Rows[i]["遴选委员会UUID"].ToString(); });
                        if (wyh != null)
                        {
                            c.wyh = wyh["name"];
                        }
                    }
                }
                candidateLists.Add(c);
            }
            this.members.ItemsSource = candidateLists;
        }

        private void getLXWYHList()
        {
            DataTable dt = Sql.getLXWYH(DBUTils.getCon().CreateCommand());
            this.wyy.ItemsSource = dt.DefaultView;
            // The combo's SelectedValue is the committee UUID, which lets Members_MouseUp select a
            // committee by a candidate's wyhId.
            this.wyy.SelectedValuePath = "遴选委员会UUID";
            this.wyy.DisplayMemberPath = "名称";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("uuid", dt.Rows[i]["遴选委员会UUID"].ToString());
                dic.Add("name", dt.Rows[i]["名称"].ToString());
                wyhList.Add(dic);
            }
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var conn = DBUTils.getCon();
                // Every candidate is written, changed or not, including empty wyhId values. One
                // failing update ends the loop, but earlier updates are not undone.
                for (int i = 0; i < candidateLists.Count; i++)
                {
                    Dictionary<string, string> pp = new Dictionary<string, string>();
                    pp.Add("a", candidateLists[i].ID.ToString());
                    pp.Add("b", candidateLists[i].wyhId);
                    Sql.updateCandidateWyh(conn.CreateCommand(), pp);
                }
                MsgUtils.showMyInfo("分组成功", MsgUtils.SUCCESS);
            }
            catch (Exception)
            {
                MsgUtils.showMyInfo("分组失败", MsgUtils.ERROR);
            }
        }

        private void Members_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Clearing first fires SelectionChanged with a null value, which returns early.
            // Setting SelectedValue to the candidate's own UUID then matches wyhId, so it returns
            // early as well. An empty wyhId matches no item and leaves the combo blank.
            this.wyy.SelectedIndex = -1;
            if (this.members.SelectedItem == null)
            {
                this.wyy.IsEnabled = false;
                return;
            }
            CandidateList clist = this.members.SelectedItem as CandidateList;
            this.wyy.IsEnabled = true;
            this.wyy.SelectedValue = clist.wyhId;

        }

        private void Wyy_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Showing the clicked candidate's own committee is not a change.
            if (this.wyy.SelectedValue == null || this.members.SelectedItem == null || this.wyy.SelectedValue.ToString() == (this.members.SelectedItem as CandidateList).wyhId)
            {
                return;
            }
            CandidateList clist = this.members.SelectedItem as CandidateList;
            // The selected item comes from candidateLists, so this lookup finds the same object by
            // ID.
            clist = candidateLists.Find(t => { return t.ID == clist.ID; });
            clist.wyhId = this.wyy.SelectedValue.ToString();
            // This lookup finds a name because the combo items and wyhList come from the same
            // query.
            clist.wyh = wyhList.Find(t => { return t["uuid"] == clist.wyhId; })["name"];
            this.members.ItemsSource = null;
            this.members.ItemsSource = candidateLists;
            // Clearing and disabling the combo means another row must be clicked before the next
            // change; the clear fires SelectionChanged with null, which returns early.
            this.wyy.SelectedIndex = -1;
            this.wyy.IsEnabled = false;
        }
    }
}
