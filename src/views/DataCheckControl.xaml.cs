/*
 * Loads candidates into a WPF list, lets the user mark some of them, and runs a completeness check
 * on the marked candidates' records, showing a report for each one in the `result` text box. The
 * constructor starts a zero-interval DispatcherTimer. Its first tick stops the timer and loads the
 * rows, so loading runs once, after construction. Selection lives in the isSelected flag of the
 * CandidateList objects in bindingData; every click handler edits those flags and then rebinds the
 * list. Check_Click passes the marked IDs to the static check method, which queries each data
 * section per ID and appends a message for every empty field. It returns the number of failing
 * candidates together with the report builder.
 */
using SYNOLOR.entity;
using SYNOLOR.util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace SYNOLOR.views
{
    /// <summary>
    /// DataCheckControl.xaml 的交互逻辑
    /// </summary>
    public partial class DataCheckControl : UserControl
    {
        /// <summary>
        /// The timer fires only once, because Timer_Tick stops it before doing any work.
        /// </summary>
        DispatcherTimer timer = new DispatcherTimer();
        /// <summary>
        /// Holds the objects bound to `list` and, through their isSelected flags, the user's
        /// selection. It is null until the first timer tick has run getCandidateList, and each
        /// reload replaces it with new objects.
        /// </summary>
        private List<CandidateList> bindingData;

        public DataCheckControl()
        {
            InitializeComponent();
            // A zero interval makes the tick come as soon as the dispatcher handles timers.
            // Loading is therefore deferred until after the constructor returns instead of running
            // inline.
            timer.Interval = new TimeSpan(0, 0, 0);//参数顺序为小时，分钟，秒
            // The handler is attached before Start so that the first tick is not missed.
            timer.Tick += new EventHandler(Timer_Tick);
            timer.Start();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            timer.Stop();//让它停止，这样只执行一次。如果不想停改成循环定时事件
            // This is the only caller of getCandidateList in the code shown, so the list loads
            // once per control instance.
            getCandidateList();
        }

        /// <summary>
        /// Builds new CandidateList objects from scratch on each call, so a selection made on
        /// earlier objects does not carry over to the new list.
        /// </summary>
        private void getCandidateList()
        {
            bindingData = new List<CandidateList>();
            DataTable dt = Sql.getCandidateList(DBUTils.getCon().CreateCommand());
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                CandidateList candidate = new CandidateList();
                // The ID goes through text into an int; a value that is not integer text makes
                // Convert.ToInt32 throw. check later receives it converted back to a string.
                candidate.ID = Convert.ToInt32(dr["ID"].ToString());
                candidate.UUID = dr["候选人UUID"].ToString();
                candidate.name = dr["姓名"].ToString();
                candidate.gender = dr["性别"].ToString();
                candidate.type = dr["证件类型"].ToString();
                candidate.number = dr["证件号码"].ToString();
                // The xuebu property is filled from the column named "名称".
                candidate.xuebu = dr["名称"].ToString();
                bindingData.Add(candidate);
            }
            // A plain List<T> raises no change notifications, which is why the handlers below
            // rebind instead of relying on updates.
            list.ItemsSource = bindingData;
        }

        private void List_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The `as` cast gives null when nothing is selected or the item is not a
            // CandidateList, and the handler then does nothing.
            CandidateList candidate = (list.SelectedItem as CandidateList);
            if (candidate != null)
            {
                // Toggles the flag, so clicking the same row a second time unmarks it.
                candidate.isSelected = !candidate.isSelected;
                // Setting ItemsSource to null and then back to the same list makes the control
                // rebuild its items, so the changed flag is shown. Assigning the same reference
                // alone would not count as a change.
                list.ItemsSource = null;
                list.ItemsSource = bindingData;
            }

        }

        private void Check_Click(object sender, RoutedEventArgs e)
        {
            // Clears the old report first, so an early return below leaves the box empty rather
            // than showing a stale result.
            result.Text = "";
            // FindAll keeps bindingData's order, and that order becomes the order of the candidate
            // blocks in the report.
            List<CandidateList> candidates = bindingData.FindAll(t => t.isSelected == true);
            if(candidates.Count == 0)
            {
                // With nothing marked, an info message is shown and check is never called.
                MsgUtils.showMyInfo("请选择需要校验的候选人", MsgUtils.INFO);
                return;
            }
            // check takes string IDs, so the int IDs are turned back into text here.
            Dictionary<string,object> re = check(candidates.Select(t => t.ID.ToString()).ToList());
            // The "re" entry holds the StringBuilder that check filled; the `as` cast retrieves
            // the same builder, so appending here extends the returned report.
            StringBuilder sb = re["re"] as StringBuilder;
            // A non-zero "count" means at least one candidate failed. The warning is then appended
            // once, after all candidate blocks.
            if (Convert.ToInt32(re["count"]) != 0)
            {
                sb.Append("信息:以上数据不完整，请仔细核对。校验不通过不能存盘。");
            }
            result.Text = sb.ToString();
        }

        /// <summary>
        /// Static and free of UI state, so any caller can pass IDs directly. For each ID it runs a
        /// series of queries, collects that candidate's messages, and adds a success or failure
        /// line. It returns "count", the number of failing candidates as a boxed int, and "re", the
        /// combined StringBuilder. An empty ID list returns a count of 0 and an empty builder.
        /// </summary>
        public static Dictionary<string, object> check(List<string> IDS) { 
            // `result` collects the text for all candidates, while `re` holds only the current
            // candidate's messages.
            StringBuilder result = new StringBuilder();
            StringBuilder re = new StringBuilder();
            int count = 0;
            for (int q = 0; q < IDS.Count; q++)
            {
                // A fresh builder for each candidate lets the emptiness test at the end judge this
                // candidate alone.
                re = new StringBuilder();
                DataTable dt = Sql.getCandidateByID(DBUTils.getCon().CreateCommand(), IDS[q]);
                // Expects the query to return at least one row; only the first row is read.
                DataRow dr = dt.Rows[0];
                // The nomination channel is kept as raw text and mapped through BoolUtils.tmqd
                // further down.
                String tmqd = dr["提名渠道ID"].ToString();
                String xuebuId = dr["拟提名学部ID"].ToString();
                String name = dr["姓名"].ToString();
                // Turning the parsed date into a yyyyMMdd integer makes numeric order match date
                // order. For example, a birth date of 1960-03-15 becomes 19600315, which is at
                // least 19560701, so the three-nominator rule applies.
                int birthDate = Convert.ToInt32(StringUtils.parse(dr["出生日期"].ToString()).ToString("yyyyMMdd"));
                // This matches the 1956年7月1日 boundary quoted in the nominator messages below.
                int cutOff = 19560701;

                // Every field check writes "信息:", the name, two spaces, the section label, and the
                // field label, then a line break. The DataRow indexer returns DBNull.Value for
                // database nulls, and its ToString is "", so the == "" test also catches nulls.
                if(dr["民族ID"] == null || dr["民族ID"].ToString() =="" )
                {
                    re.Append("信息:");
                    re.Append(dr["姓名"].ToString());
                    re.Append("  ");
                    re.Append("未填写基本信息  ");
                    re.Append("民族");
                    re.AppendLine();
                }
                // The province is required only when BoolUtils.isChina returns true for the
                // native-place country ID; for other values this check is skipped.
                if (BoolUtils.isChina(dr["籍贯国家ID"].ToString()))
                {
                    if (dr["籍贯省市ID"] == null || dr["籍贯省市ID"].ToString() == "")
                    {
                        re.Append("信息:");
                        re.Append(dr["姓名"].ToString());
                        re.Append("  ");
                        re.Append("未填写基本信息  ");
                        re.Append("籍贯省市");
                        re.AppendLine();
                    }
                }
                // The same country value is tested again, this time gating the district field of
                // the native place.
                if (BoolUtils.isChina(dr["籍贯国家ID"].ToString()))
                {
                    if (dr["籍贯地区"] == null || dr["籍贯地区"].ToString() == "")
                    {
                        re.Append("信息:");
                        re.Append(dr["姓名"].ToString());
                        re.Append("  ");
                        re.Append("未填写基本信息  ");
                        re.Append("籍贯区县市");
                        re.AppendLine();
                    }
                }
                // The birthplace fields follow the same rule, gated on the birthplace country ID.
                if (BoolUtils.isChina(dr["出生地国家ID"].ToString()))
                {
                    if (dr["出生地省市ID"] == null || dr["出生地省市ID"].ToString() == "")
                    {
                        re.Append("信息:");
                        re.Append(dr["姓名"].ToString());
                        re.Append("  ");
                        re.Append("未填写基本信息  ");
                        re.Append("出生地省市");
                        re.AppendLine();
                    }
                }
                if (BoolUtils.isChina(dr["出生地国家ID"].ToString()))
                {
                    if (dr["出生地地区"] == null || dr["出生地地区"].ToString() == "")
                    {
                        re.Append("信息:");
                        re.Append(dr["姓名"].ToString());
                        re.Append("  ");
                        re.Append("未填写基本信息  ");
                        re.Append("出生地区县市");
                        re.AppendLine();
                    }
                }
                if(dr["党派"] == null || dr["党派"].ToString() =="")
                {
                    re.Append("信息:");
                    re.Append(dr["姓名"].ToString());
                    re.Append("  ");
                    re.Append("未填写基本信息  ");
                    re.Append("党派");
                    re.AppendLine();
                }
                // An empty title ID is reported here, and it is also still passed to
                // jingliJszcHandInput in the next block.
                if (dr["技术职称ID"] == null || dr["技术职称ID"].ToString() == "")
                {
                    re.Append("信息:");
                    re.Append(dr["姓名"].ToString());
                    re.Append("  ");
                    re.Append("未填写基本信息  ");
                    re.Append("专业技术职称");
                    re.AppendLine();
                }
                // The free-text title field is required only when BoolUtils.jingliJszcHandInput
                // returns true for the title ID.
                if (dr["技术职称ID"]!= null && BoolUtils.jingliJszcHandInput(dr["技术职称ID"].ToString()))
                {
                    if (dr["技术职称其他"] == null || dr["技术职称其他"].ToString() == "")
                    {
                        re.Append("信息:");
                        re.Append(dr["姓名"].ToString());
                        re.Append("  ");
                        re.Append("未填写基本信息  ");
                        re.Append("技术职称");
                        re.AppendLine();
                    }
                }
                if (dr["学科ID"] == null || dr["学科ID"].ToString() == "")
                {
                    re.Append("信息:");
                    re.Append(dr["姓名"].ToString());
                    re.Append("  ");
                    re.Append("未填写基本信息  ");
                    re.Append("学科");
                    re.AppendLine();
                }


                // dt and dr are reused for each later query. The name was captured earlier so that
                // messages can still use it after dr points at other tables.
                dt = Sql.getCandidateLXFS(DBUTils.getCon().CreateCommand(), IDS[q]);
                // With no contact row, one message without a field label is written and the field
                // checks below are skipped.
                if(dt.Rows.Count == 0)
                {
                    re.Append("信息:");
                    re.Append(name);
                    re.Append("  ");
                    re.Append("未填写联系信息  ");
                    re.AppendLine();
                }else{
                    // Only the first contact row is checked; any further rows are ignored.
                    dr = dt.Rows[0];
                    if(dr["移动电话"] == null || dr["移动电话"].ToString() =="" )
                    {
                        re.Append("信息:");
                        re.Append(name);
                        re.Append("  ");
                        re.Append("未填写联系信息  ");
                        re.Append("移动电话");
                        re.AppendLine();
                    }
                    if (dr["电子邮箱"] == null || dr["电子邮箱"].ToString() == "")
                    {
                        re.Append("信息:");
                        re.Append(name);
                        re.Append("  ");
                        re.Append("未填写联系信息  ");
                        re.Append("电子邮箱");
                        re.AppendLine();
                    }
                    if (dr["通讯地址"] == null || dr["通讯地址"].ToString() == "")
                    {
                        re.Append("信息:");
                        re.Append(name);
                        re.Append("  ");
                        re.Append("未填写联系信息  ");
                        re.Append("通讯地址");
                        re.AppendLine();
                    }
                    if (dr["邮政编码"] == null || dr["邮政编码"].ToString() == "")
                    {
                        re.Append("信息:");
                        re.Append(name);
                        re.Append("  ");
                        re.Append("未填写联系信息  ");
                        re.Append("邮政编码");
                        re.AppendLine();
                    }
                }

                // Work information follows the same pattern: a missing row produces one generic
                // message, and otherwise the first row's fields are checked one by one.
                dt = Sql.getCandidateWork(DBUTils.getCon().CreateCommand(),IDS[q]);
                if(dt.Rows.Count == 0)
                {
                    re.Append("信息:");
                    re.Append(name);
                    re.Append("  ");
                    re.Append("未填写工作信息  ");
                    re.AppendLine();
                }else
                {
                    dr = dt.Rows[0];
                     if(dr["全称"] == null ||  dr["全称"].ToString() =="")
                    {
                        re.Append("信息:");
                        re.Append(name);
                        re.Append("  ");
                        re.Append("未填写单位信息  ");
                        re.Append("全称");
                        re.AppendLine();
                    }
                    // Province is conditioned on the work country ID passing isChina, while 地区
                    // below is checked whatever the country.
                    if (BoolUtils.isChina(dr["国家ID"].ToString()))
                    {
                        if (dr["省市ID"] == null || dr["省市ID"].ToString() == "")
                        {
                            re.Append("信息:");
                            re.Append(name);
                            re.Append("  ");
                            re.Append("未填写单位信息  ");
                            re.Append("省市");
                            re.AppendLine();
                        }
                    }
                     if(dr["地区"] == null ||  dr["地区"].ToString() =="")
                    {
                        re.Append("信息:");
                        re.Append(name);
                        re.Append("  ");
                        re.Append("未填写单位信息  ");
                        re.Append("地区");
                        re.AppendLine();
                    }
                     if(dr["通讯地址"] == null || dr["通讯地址"].ToString() =="" )
                    {
                        re.Append("信息:");
                        re.Append(name);
                        re.Append("  ");
                        re.Append("未填写单位信息  ");
                        re.Append("通讯地址");
                        re.AppendLine();
                    }
                     if(dr["邮编"] == null || dr["邮编"].ToString() =="")
                    {
                        re.Append("信息:");
                        re.Append(name);
                        re.Append("  ");
                        re.Append("未填写单位信息  ");
                        re.Append("邮编");
                        re.AppendLine();
                    }
                    if (dr["电话"] == null || dr["电话"].ToString() == "")
                    {
                        re.Append("信息:");
                        re.Append(name);
                        re.Append("  ");
                        re.Append("未填写单位信息  ");
                        re.Append("电话");
                        re.AppendLine();
                    }
                    if (dr["单位性质ID"] == null || dr["单位性质ID"].ToString() == "")
                    {
                        re.Append("信息:");
                        re.Append(name);
                        re.Append("  ");
                        re.Append("未填写单位信息  ");
                        re.Append("单位性质");
                        re.AppendLine();
                    }
                    
                    if(dr["部门类别ID"] == null || dr["部门类别ID"].ToString() =="")
                    {
                        re.Append("信息:");
                        re.Append(name);
                        re.Append("  ");
                        re.Append("未填写单位信息  ");
                        re.Append("部门类别");
                        re.AppendLine();
                    }
                    if (dr["所属部门ID"] == null || dr["所属部门ID"].ToString() == "")
                    {
                        re.Append("信息:");
                        re.Append(name);
                        re.Append("  ");
                        re.Append("未填写单位信息  ");
                        re.Append("所属部门");
                        re.AppendLine();
                    }
                     // The "其他" department text is required only when BoolUtils.workGZY returns
                     // true for the department ID.
                     if(dr["所属部门ID"]!= null && BoolUtils.workGZY(dr["所属部门ID"].ToString()))
                     {
                         if(dr["所属部门其他"] == null || dr["所属部门其他"].ToString() == "")
                    {
                        re.Append("信息:");
                        re.Append(name);
                        re.Append("  ");
                        re.Append("未填写单位信息  ");
                        re.Append("所属部门其他");
                        re.AppendLine();
                    }
                     }
                    if (dr["是否中管干部"] == null || dr["是否中管干部"].ToString() == "")
                    {
                        re.Append("信息:");
                        re.Append(name);
                        re.Append("  ");
                        re.Append("未填写单位信息  ");
                        re.Append("是否中管干部");
                        re.AppendLine();
                    }
                }

                // Unlike the contact and work sections, this query has no branch for an empty
                // result. It expects at least one row, because Rows[0] is read straight away.
                dt = Sql.getCandidateBuchong(DBUTils.getCon().CreateCommand(),IDS[q]);
                dr = dt.Rows[0];
                if(dr["照片"] == null || dr["照片"].ToString() =="")
                {
                    re.Append("信息:");
                    re.Append(name);
                    re.Append("  ");
                    re.Append("未填写信息  ");
                    re.Append("照片");
                    re.AppendLine();
                }
                 if(dr["主要成就文档"] == null || dr["主要成就文档"].ToString() =="")
                {
                    re.Append("信息:");
                    re.Append(name);
                    re.Append("  ");
                    re.Append("未填写信息  ");
                    re.Append("主要成就文档");
                    re.AppendLine();
                }
                 // The two tmqd checks are complementary. When the mapped channel is "1", the
                 // attachment classification must be filled in.
                 if(BoolUtils.tmqd(tmqd) =="1")
                 {
                     if(dr["单位附件密级"] == null || dr["单位附件密级"].ToString() =="")
                    {
                        re.Append("信息:");
                        re.Append(name);
                        re.Append("  ");
                        re.Append("未填写信息  ");
                        re.Append("单位附件密级");
                        re.AppendLine();
                    }
                 }
                 // For any other channel value, a classification that is neither empty nor "不涉密"
                 // is reported as an extra entry.
                 if(BoolUtils.tmqd(tmqd) !="1")
                 {
                     if (dr["单位附件密级"] != null && dr["单位附件密级"].ToString() != "" && dr["单位附件密级"].ToString() != "不涉密")
                    {
                        re.Append("信息:");
                        re.Append(name);
                        re.Append("  ");
                        re.Append("多余信息填写  ");
                        re.Append("非“特别提名渠道”不需要填写单位附件密级，请删除(设置为不涉密)");
                        re.AppendLine();
                    }

                 }

                 // Each list section scans its rows and stops at the first incomplete one, so a
                 // section adds at most one message however many rows are incomplete. An empty
                 // list adds none.
                 dt = Sql.getCandidateZhuyaoxueliList(DBUTils.getCon().CreateCommand(), IDS[q]);
                for (int cind = 0; cind < dt.Rows.Count; cind++)
                {
                    if (dt.Rows[cind]["开始年月"] == null || dt.Rows[cind]["开始年月"].ToString() == "" ||
                        dt.Rows[cind]["国家ID"] == null || dt.Rows[cind]["国家ID"].ToString() == "" ||
                        dt.Rows[cind]["学校"] == null || dt.Rows[cind]["学校"].ToString() == ""
                        )
                    {
                        re.Append("信息:");
                        re.Append(name);
                        re.Append("  ");
                        re.Append("信息未填写完整  ");
                        re.Append("主要学历");
                        re.AppendLine();
                        break;
                    }
                }
                // Work-history rows need a start date, a country ID, and an organisation filled
                // in.
                dt = Sql.getCandidateJingliList(DBUTils.getCon().CreateCommand(), IDS[q]);
                for (int cind = 0; cind < dt.Rows.Count; cind++)
                {
                    if (dt.Rows[cind]["开始年月"] == null || dt.Rows[cind]["开始年月"].ToString() == "" ||
                         dt.Rows[cind]["国家ID"] == null || dt.Rows[cind]["国家ID"].ToString() == "" ||
                        dt.Rows[cind]["单位"] == null || dt.Rows[cind]["单位"].ToString() == ""
                        )
                    {
                        re.Append("信息:");
                        re.Append(name);
                        re.Append("  ");
                        re.Append("信息未填写完整  ");
                        re.Append("主要经历");
                        re.AppendLine();
                        break;
                    }
                }
                // Incomplete rows in this list are reported under the label "主要兼职".
                dt = Sql.getCandidateJianzhiList(DBUTils.getCon().CreateCommand(), IDS[q]);
                // Only the start date and organisation name are required here; no country is
                // checked.
                for (int cind = 0; cind < dt.Rows.Count; cind++)
                {
                    if (dt.Rows[cind]["开始年月"] == null || dt.Rows[cind]["开始年月"].ToString() == "" ||
                        
                        dt.Rows[cind]["单位名称"] == null || dt.Rows[cind]["单位名称"].ToString() == ""
                        )
                    {
                        re.Append("信息:");
                        re.Append(name);
                        re.Append("  ");
                        re.Append("信息未填写完整  ");
                        re.Append("主要兼职");
                        re.AppendLine();
                        break;
                    }
                }
                // Social-position rows also require a category (类别).
                dt = Sql.getCandidateShehuizhiwuList(DBUTils.getCon().CreateCommand(), IDS[q]);
                for (int cind = 0; cind < dt.Rows.Count; cind++)
                {
                    if (dt.Rows[cind]["开始年月"] == null || dt.Rows[cind]["开始年月"].ToString() == "" ||
                        dt.Rows[cind]["单位"] == null || dt.Rows[cind]["单位"].ToString() == "" ||
                        dt.Rows[cind]["类别"] == null || dt.Rows[cind]["类别"].ToString() == ""
                        )
                    {
                        re.Append("信息:");
                        re.Append(name);
                        re.Append("  ");
                        re.Append("信息未填写完整  ");
                        re.Append("社会职务");
                        re.AppendLine();
                        break;
                    }
                }
                dt = Sql.getCandidateAwardList(DBUTils.getCon().CreateCommand(), IDS[q]);
                for (int cind = 0; cind < dt.Rows.Count; cind++)
                {
                    // The award year is also tested after Trim, so a year containing only
                    // whitespace counts as missing. The description field gets no such trim.
                    if (dt.Rows[cind]["有关情况"] == null || dt.Rows[cind]["有关情况"].ToString() == "" ||
                        dt.Rows[cind]["获奖年份"] == null || dt.Rows[cind]["获奖年份"].ToString() == "" || dt.Rows[cind]["获奖年份"].ToString().Trim() == ""
                        )
                    {
                        re.Append("信息:");
                        re.Append(name);
                        re.Append("  ");
                        re.Append("信息未填写完整  ");
                        re.Append("科技奖项");
                        re.AppendLine();
                        break;
                    }
                }
                dt = Sql.getCandidateInventList(DBUTils.getCon().CreateCommand(), IDS[q]);
                for (int cind = 0; cind < dt.Rows.Count; cind++)
                {
                    // Patent rows need a name, a non-blank year, and a patent number.
                    if (dt.Rows[cind]["名称"] == null || dt.Rows[cind]["名称"].ToString() == "" ||
                        dt.Rows[cind]["年份"] == null || dt.Rows[cind]["年份"].ToString() == "" || dt.Rows[cind]["年份"].ToString().Trim() == "" ||
                        dt.Rows[cind]["专利号"] == null || dt.Rows[cind]["专利号"].ToString() == ""
                        )
                    {
                        re.Append("信息:");
                        re.Append(name);
                        re.Append("  ");
                        re.Append("信息未填写完整  ");
                        re.Append("发明专利");
                        re.AppendLine();
                        break;
                    }
                }
                dt = Sql.getCandidateEssayList(DBUTils.getCon().CreateCommand(), IDS[q]);
                for (int cind = 0; cind < dt.Rows.Count; cind++)
                {
                    // Paper and book rows need a title and a non-blank publication year.
                    if (dt.Rows[cind]["著作名称"] == null || dt.Rows[cind]["著作名称"].ToString() == "" ||
                        dt.Rows[cind]["发表年份"] == null || dt.Rows[cind]["发表年份"].ToString() == "" || dt.Rows[cind]["发表年份"].ToString().Trim() == ""
                        )
                    {
                        re.Append("信息:");
                        re.Append(name);
                        re.Append("  ");
                        re.Append("信息未填写完整  ");
                        re.Append("论文专著");
                        re.AppendLine();
                        break;
                    }
                }
                dt = Sql.getCandidateZhongyaochengguo(DBUTils.getCon().CreateCommand(), IDS[q]);
                for (int cind = 0; cind < dt.Rows.Count; cind++)
                {
                    // Achievement rows need a name, a summary, and a description of the personal
                    // contribution.
                    if (dt.Rows[cind]["成果名称"] == null || dt.Rows[cind]["成果名称"].ToString() == "" ||
                        dt.Rows[cind]["成果简介"] == null || dt.Rows[cind]["成果简介"].ToString() == "" ||
                        dt.Rows[cind]["个人主要贡献"] == null || dt.Rows[cind]["个人主要贡献"].ToString() == ""
                        )
                    {
                        re.Append("信息:");
                        re.Append(name);
                        re.Append("  ");
                        re.Append("信息未填写完整  ");
                        re.Append("主要成果");
                        re.AppendLine();
                        break;
                    }
                }

                // Nominator rules apply only when BoolUtils.tmqd maps the channel to "0"; other
                // channels skip this whole block.
                if (BoolUtils.tmqd(tmqd) == "0")
                {
                    // From here dt holds the nominator rows. They are used both for the existence
                    // lookups and for the count and department rules below.
                    dt = Sql.getTMYS(DBUTils.getCon().CreateCommand(), IDS[q]);
                    // Each nominator ID is looked up separately. Any number of unknown nominators
                    // produces a single message, since only whether unknownCount is non-zero matters.
                    if (dt.Rows.Count != 0)
                    {
                        int unknownCount = 0;
                        for (int cind = 0; cind < dt.Rows.Count; cind++)
                        {
                            // Runs one lookup query per nominator row. A nominator whose ID
                            // returns no rows counts as unknown.
                            if (Sql.getYuanshiById(DBUTils.getCon().CreateCommand(), dt.Rows[cind]["提名院士ID"].ToString()).Rows.Count == 0)
                            {
                                unknownCount += 1;
                            }
                        }
                        if (unknownCount != 0)
                        {
                            re.Append("信息:");
                            re.Append(name);
                            re.Append("  ");
                            re.Append("院士不存在（检测到数据中存在没有提名权限的院士）  ");
                            re.Append("院士意见");
                            re.AppendLine();
                        }
                    }



                    // Candidates born on or after the cutoff need exactly 3 nominators, and at
                    // least 2 of them must share the candidate's 拟提名学部ID. With the wrong count,
                    // only the count message is written and the department test is skipped.
                    if (birthDate >= cutOff)
                    {
                        if (dt.Rows.Count != 3)
                        {
                            re.Append("信息:");
                            re.Append(name);
                            re.Append("  ");
                            re.Append("提名院士人数不符合规定（您的出生日期晚于（包含）1956年7月1日，应为3位提名院士）  ");
                            re.Append("院士意见");
                            re.AppendLine();
                        }
                        else
                        {
                            // Department IDs are compared as strings. For example, with the
                            // candidate's ID "A" and nominators "A", "A", "B", the count is 2 and
                            // the rule passes; with "A", "B", "B" the count is 1 and a message is
                            // added.
                            int sameXuebuCount = 0;
                            for (int cind = 0; cind < dt.Rows.Count; cind++)
                            {
                                if (dt.Rows[cind]["提名院士所在学部ID"].ToString() == xuebuId)
                                {
                                    sameXuebuCount += 1;
                                }

                            }
                            if (sameXuebuCount < 2)
                            {
                                re.Append("信息:");
                                re.Append(name);
                                re.Append("  ");
                                re.Append("提名院士人数不符合规定（您的出生日期晚于（包含）1956年7月1日，至少需要2位本学部院士进行提名）  ");
                                re.Append("院士意见");
                                re.AppendLine();
                            }
                        }
                    }
                    else
                    {
                        // Candidates born before the cutoff need exactly 6 nominators, at least 4
                        // of them from the candidate's own department, and the same short-circuit
                        // on a wrong count applies.
                        if (dt.Rows.Count != 6)
                        {
                            re.Append("信息:");
                            re.Append(name);
                            re.Append("  ");
                            re.Append("提名院士人数不符合规定（您的出生日期早于1956年7月1日，应为6位提名院士）  ");
                            re.Append("院士意见");
                            re.AppendLine();
                        }
                        else
                        {
                            int sameXuebuCount = 0;
                            for (int cind = 0; cind < dt.Rows.Count; cind++)
                            {
                                if (dt.Rows[cind]["提名院士所在学部ID"].ToString() == xuebuId)
                                {
                                    sameXuebuCount += 1;
                                }
                            }
                            if (sameXuebuCount < 4)
                            {
                                re.Append("信息:");
                                re.Append(name);
                                re.Append("  ");
                                re.Append("提名院士人数不符合规定（您的出生日期早于1956年7月1日，至少需要4位本学部院士进行提名）  ");
                                re.Append("院士意见");
                                re.AppendLine();
                            }
                        }
                    }
                }

                // An empty builder means no check added a message, so the candidate passes. Only
                // failures increase count.
                if (re.ToString() == "")
                {
                    re.AppendLine("信息:" + name + "  数据校验成功");
                    // re already ends with a line break, so AppendLine leaves a blank line between
                    // candidate blocks.
                    result.AppendLine(re.ToString());
                }
                else
                {
                    count += 1;
                    re.AppendLine("信息:" + name + "  数据校验不成功");
                    result.AppendLine(re.ToString());
                }

            }
            // count is boxed as object, and the caller unboxes it with Convert.ToInt32.
            return new Dictionary<string, object> { { "count", count }, { "re", result } };

        }

        /// <summary>
        /// Marks every loaded candidate, then rebinds so the list shows the new flags. It expects
        /// bindingData to have been loaded already.
        /// </summary>
        private void All_Click(object sender, RoutedEventArgs e)
        {
            foreach (CandidateList candidate in bindingData)
            {
                candidate.isSelected = true;
            }
            list.ItemsSource = null;
            list.ItemsSource = bindingData;
        }

        /// <summary>
        /// Clears every candidate's flag and rebinds, the opposite of All_Click.
        /// </summary>
        private void No_Click(object sender, RoutedEventArgs e)
        {
            foreach (CandidateList candidate in bindingData)
            {
                candidate.isSelected = false;
            }
            list.ItemsSource = null;
            list.ItemsSource = bindingData;
        }

    }
}
