/*
 * Shows and saves one candidate's recommending-unit opinion. The constructor shows tb when v is 1
 * or kx when v is 0, then fills opinion from the first row returned for id, if there is one.
 * Save_Click writes the text back keyed by id. The owner's flag16 (v is 0) or flag17 (any other v)
 * is shown on typing and hidden on save.
 */
using SYNOLOR.util;
using System;
using System.Collections.Generic;

namespace SYNOLOR.views.candidate
{
    /// <summary>
    /// 推荐单位意见以及信息
    /// </summary>
    public partial class TuijianOpinionControl : System.Windows.Controls.UserControl
    {
        private string id;
        private string uuid;
        /// <summary>
        /// 0 or 1 picks the extra section to show; any value other than 0 uses flag17.
        /// </summary>
        private int v;
        private CandidateListControl candidateListControl;
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="id">search所需要的参数</param>
        /// <param name="uuid">search所需要的参数</param>
        /// <param name="v">标记-0：党代表；1：人大代表</param>
        /// <param name="candidateListControl">流程化类</param>
        public TuijianOpinionControl(String id, string uuid,int v, CandidateListControl candidateListControl)
        {
            InitializeComponent();
            //记录数据
            this.id = id;
            this.uuid = uuid;
            this.v = v;
            //根据对应参数填充相关信息
            if (v == 1)
            {
                tb.Visibility = System.Windows.Visibility.Visible;
            }
            else if (v == 0)
            {
                kx.Visibility = System.Windows.Visibility.Visible;
            }
            //已保存的推荐单位意见
            System.Data.DataTable dt = Sql.getCandidateBuchong(DBUTils.getCon().CreateCommand(), id);
            if (dt.Rows.Count > 0)
            {
                // Setting Text raises Opinion_TextChanged before candidateListControl is assigned
                // below, which is why that handler checks for null.
                opinion.Text = dt.Rows[0]["推荐单位意见"].ToString();
            }
            this.candidateListControl = candidateListControl;
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Save_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            //更新对应维度的推荐单位意见
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("a", id);
            param.Add("b", opinion.Text);
            param.Add("c", StringUtils.createCandidateTJDWYJTXM());
            // An exception from this update leaves the marker showing and skips the success
            // message.
            Sql.updateCandidateBuchongTJDWYJ(DBUTils.getCon().CreateCommand(), param);
            if (v == 0)
            {
                candidateListControl.flag16.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                candidateListControl.flag17.Visibility = System.Windows.Visibility.Hidden; 
            }
            MsgUtils.showMyInfo("成功", MsgUtils.SUCCESS);
        }


        private void Opinion_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (candidateListControl!=null)
            {
                // Same v split as Save_Click, so the marker shown here is the one that a save
                // hides.
                if (v==0)
                {
                    candidateListControl.flag16.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    candidateListControl.flag17.Visibility = System.Windows.Visibility.Visible;
                }
            }
        }
    }
}
