/*
 * Lists candidates, with each candidate's academician names and recommending unit, so the user can
 * mark them and export them to Excel. A zero-interval timer defers getCandidateList until after
 * construction. Row clicks and the select-all/none buttons toggle isSelected and rebind. The two
 * print handlers pass the distinct IDs of the marked candidates to ExcelExportUtils.
 */
using SYNOLOR.entity;
using SYNOLOR.util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace SYNOLOR.views
{
    /// <summary>
    /// PrintCandidateControl.xaml 的交互逻辑
    /// </summary>
    public partial class PrintCandidateControl : UserControl
    {
        private List<CandidateList> bindingData;
        System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer();


        public PrintCandidateControl()
        {
            InitializeComponent();
            // A zero interval makes the tick run on the next dispatcher pass; Timer_Tick stops it,
            // so the list loads once.
            timer.Interval = new TimeSpan(0, 0, 0);
            timer.Tick += new EventHandler(Timer_Tick);
            timer.Start();
            list.PreviewMouseWheel += new MouseWheelEventHandler(List_PreviewMouseWheel);
           
        }
        private void Timer_Tick(object sender, EventArgs e)
        {
            timer.Stop();
            getCandidateList();
        }
        private void List_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Re-raises the wheel as a MouseWheelEvent starting at list, so it bubbles to list and
            // its ancestors and not to elements inside list.
            var e2 = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            e2.RoutedEvent = UIElement.MouseWheelEvent;
            e2.Source = sender;
            e.Handled = true;
            list.RaiseEvent(e2);
        }
        //获取数据库数据
        private void getCandidateList()
        {
            bindingData = new List<CandidateList>();
            DataTable dt = Sql.getCandidateList(DBUTils.getCon().CreateCommand());
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow row = dt.Rows[i];
                CandidateList c = new CandidateList();
                c.ID = Convert.ToInt32(row["ID"].ToString());
                c.UUID = row["候选人UUID"].ToString();
                c.name = row["姓名"].ToString();
                c.gender = row["性别"].ToString();
                c.type = row["证件类型"].ToString();
                c.number = row["证件号码"].ToString();
                c.xuebu = row["名称"].ToString();
                c.qudao = row["提名渠道ID"].ToString();
                // One extra query runs per candidate to collect academician names.
                DataTable fmdata = Sql.getFMData(DBUTils.getCon().CreateCommand(), c.ID+"");
                string yuanshi = "";
                for (int j = 0; j < fmdata.Rows.Count; j++)
                {
                    // Names are joined with a trailing space, and the final space is then removed:
                    // rows "A" and "B" give "A B " and then "A B".
                    yuanshi += fmdata.Rows[j]["院士姓名"].ToString() + " ";
                }
                if(yuanshi.Length>0)
                {
                    yuanshi = yuanshi.Substring(0, yuanshi.Length-1);
                }
                c.yuanshi = yuanshi;
                c.tjdwmc = row["推荐单位名称"].ToString();
                
                bindingData.Add(c);
            }
            this.list.ItemsSource = bindingData;
        }
        private void Print_Click(object sender, RoutedEventArgs e)
        {
            // bindingData stays null until the timer has ticked; an empty list then leads to the
            // "nothing selected" prompt.
            if(bindingData == null)
            {
                bindingData = new List<CandidateList>();
            }
            List<CandidateList> selected = bindingData.FindAll(t => { return t.isSelected; });
            if(selected.Count == 0)
            {
                MsgUtils.showMyInfo("请选择要打印的候选人", MsgUtils.INFO);
                return;
            }
            var ids = selected.Select(t => { return t.ID; }).Distinct().ToList();
            // Entities are fetched by ID and passed to the exporter. No handler here catches
            // failures from either call.
            ExcelExportUtils.exportCandidateList(Sql.GetCandidateExportEntities(DBUTils.getCon().CreateCommand(), ids));
        }

        private void List_MouseUp(object sender, MouseButtonEventArgs e)
        {
            CandidateList c = this.list.SelectedItem as CandidateList;
            if (c != null)
            {
                c.isSelected = !c.isSelected;
                // Resetting ItemsSource forces the rows to redraw the changed flag. It also clears
                // the selection, so a later click on the same row selects it again and toggles
                // once more.
                this.list.ItemsSource = null;
                this.list.ItemsSource = bindingData;
            }
        }

        private void All_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in bindingData)
            {
                item.isSelected = true;
            }
            this.list.ItemsSource = null;
            this.list.ItemsSource = bindingData;
        }

        private void No_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in bindingData)
            {
                item.isSelected = false;
            }
            this.list.ItemsSource = null;
            this.list.ItemsSource = bindingData;
        }

        private void Print_New_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                List<CandidateList> selected = bindingData.FindAll(t => { return t.isSelected; });
                if (selected.Count == 0)
                {
                    MsgUtils.showMyInfo("请选择要打印的候选人", MsgUtils.INFO);
                    return;
                }
                var ids = selected.Select(t => { return t.ID; }).Distinct().ToList();
                // Unlike Print_Click, only the ID list is passed, and any exception is reported as
                // a print error.
                ExcelExportUtils.exportCandidateListNew(ids);
            }
            catch (Exception)
            {
                MsgUtils.showMyInfo("打印错误", MsgUtils.ERROR);
            }
        }
    }
}
