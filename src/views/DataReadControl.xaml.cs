/*
 * Imports candidate records from one or more chosen .mdb files into the main database. File_Click
 * opens a connection for each file, keeps one command per file in cmds, and fills bindingData with
 * one row per candidate; each row remembers the command of its source file. The user marks rows
 * with isSelected. In_Click then runs handLX to copy selection-unit and committee data from the
 * file held in tmpCon, and handleCandidate to copy each marked candidate's rows table by table
 * under a new UUID. The shared columns and values fields carry the rows being built between
 * fillRow and the insert calls, so they are reset before each table.
 */
using SYNOLOR.entity;
using SYNOLOR.util;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace SYNOLOR.views
{
    /// <summary>
    /// Interaction logic for DataReadControl.xaml
    /// </summary>
    public partial class DataReadControl : System.Windows.Controls.UserControl
    {
        //数据库
        private OleDbConnection tmpCon;
        //文件   
        private FileInfo fileInfo;
        //数据相关
        private List<CandidateList> bindingData = new List<CandidateList>();



        /// <summary>
        /// Parallel per-row buffers: entry i of columns and entry i of values describe one row to
        /// insert, with names and values at matching positions.
        /// </summary>
        private List<List<string>> columns = new List<List<string>>();
        private List<List<object>> values = new List<List<object>>();
        /// <summary>
        /// One command per opened import file. Their connections are closed when a new selection is
        /// made and after an import.
        /// </summary>
        private List<OleDbCommand> cmds = new List<OleDbCommand>();

        public DataReadControl()
        {
            InitializeComponent();
            // Wheel input over the list is rerouted so that it does not stay inside the list.
            list.PreviewMouseWheel += List_PreviewMouseWheel;
        }

        
        /// <summary>
        /// Marks the preview event handled and raises a new MouseWheel event on the list itself.
        /// Because that event starts at the list rather than at the element under the pointer, it
        /// bubbles to the list's ancestors without reaching the list's inner scroll viewer, so an
        /// enclosing scroll area scrolls instead.
        /// </summary>
        private void List_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            MouseWheelEventArgs arg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            arg.RoutedEvent = UIElement.MouseWheelEvent;
            arg.Source = sender;
            e.Handled = true;
            list.RaiseEvent(arg); 
        }
       
        

        /**
         * 用于处理多个文件的同时导入
         * */
        private void getCandidateListMulti(List<OleDbCommand> cmds)
        {
            // Starts from an empty list, so rows from an earlier selection are dropped; rows from
            // every command are appended in the order of cmds.
            bindingData = new List<CandidateList>();
            foreach (OleDbCommand cmd in cmds)
            {
                DataTable dt = Sql.getCandidateListNotXuebu(cmd);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    CandidateList data = new CandidateList();
                    // ID is parsed from its string form. An empty or non-numeric value makes
                    // Convert.ToInt32 throw out of this method, and nothing catches it in
                    // File_Click.
                    data.ID = Convert.ToInt32(dr["ID"].ToString());
                    data.UUID = dr["候选人UUID"].ToString();
                    data.name = dr["姓名"].ToString();
                    data.gender = dr["性别"].ToString();
                    data.type = dr["证件类型"].ToString();
                    data.number = dr["证件号码"].ToString();
                    // Each record keeps the command of its own file, so handleCandidate later
                    // reads that candidate's tables from the correct file.
                    data.ownCmd = cmd;
                    // Department name is looked up in the main database; it is left empty when the
                    // ID is missing there.
                    DataTable xb = Sql.getXuebuById(DBUTils.getCon().CreateCommand(), dr["拟提名学部ID"].ToString());
                    data.xuebu = xb.Rows.Count > 0 ? xb.Rows[0]["名称"].ToString() : "";
                    bindingData.Add(data);
                }
            }
        }

        /**
        * 用于处理但文件的导入
        * */
        private void getCandidateList(OleDbCommand cmd)
        {
            // Same row mapping as getCandidateListMulti, but for a single command, which every
            // record receives.
            bindingData = new List<CandidateList>();
            DataTable dt = Sql.getCandidateListNotXuebu(cmd);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                CandidateList data = new CandidateList();
                data.ID = Convert.ToInt32(dr["ID"].ToString());
                data.UUID = dr["候选人UUID"].ToString();
                data.name = dr["姓名"].ToString();
                data.gender = dr["性别"].ToString();
                data.type = dr["证件类型"].ToString();
                data.number = dr["证件号码"].ToString();
                data.ownCmd = cmd;
                // Left empty if the department ID from the file is absent in the main database.
                DataTable xb = Sql.getXuebuById(DBUTils.getCon().CreateCommand(), dr["拟提名学部ID"].ToString());
                data.xuebu = xb.Rows.Count > 0 ? xb.Rows[0]["名称"].ToString() : "";
                bindingData.Add(data);
            }
        }



        private void File_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog od = new OpenFileDialog();
            od.Filter = "access文件(*.mdb)|*.mdb";
            // Several files may be chosen; picking one file and picking many files take separate
            // branches below.
            od.Multiselect = true;
            if (od.ShowDialog() == true)
            {
                // A new selection closes the earlier commands' connections before discarding them.
                cmds.ForEach(c => c.Connection.Close());
                cmds = new List<OleDbCommand>();
                // Single-file path: the connection is kept in tmpCon and the list is built from
                // that file alone.
                if (od.FileNames.Length == 1)
                {
                    fileInfo = new FileInfo(od.FileName);
                    if (fileInfo == null)
                    {
                        MsgUtils.showMyInfo("文件操作失败", MsgUtils.ERROR);
                        return;
                    }
                    // A null connection ends the handler with an error; cmds is already empty at
                    // that point and the list keeps its old rows.
                    tmpCon = DBUTils.customCon(fileInfo.FullName);
                    if (tmpCon == null)
                    {
                        MsgUtils.showMyInfo("文件操作失败", MsgUtils.ERROR);
                        return;
                    }
                    cmds.Add(tmpCon.CreateCommand());
                    getCandidateList(cmds[0]);
                    // ItemsSource is cleared and set again because bindingData is a plain List
                    // that raises no change notifications, so the list must rebuild from the
                    // current contents; the other handlers repeat this pattern.
                    list.ItemsSource = null;
                    list.ItemsSource = bindingData;
                }
                else
                {
                    OleDbCommand cmd = DBUTils.getCon().CreateCommand();
                    // Each file gets its own connection and command. If one file fails, the
                    // handler returns with the earlier files' commands already in cmds and the
                    // list unchanged.
                    for (int i = 0; i < od.FileNames.Length; i++)
                    {
                        FileInfo tmp = new FileInfo(od.FileNames[i]);
                        if (tmp == null)
                        {
                            MsgUtils.showMyInfo("文件" + od.FileNames[i] + "读取失败", MsgUtils.ERROR);
                            return;
                        }
                        tmpCon = DBUTils.customCon(tmp.FullName);
                        if (tmpCon == null)
                        {
                            MsgUtils.showMyInfo("文件" + od.FileNames[i] + "读取失败", MsgUtils.ERROR);
                            return;
                        }
                        cmds.Add(tmpCon.CreateCommand());
                    }
                    // After the loop, tmpCon refers to the last file opened, which is the one
                    // handLX later reads.
                    getCandidateListMulti(cmds);
                    list.ItemsSource = null;
                    list.ItemsSource = bindingData;
                }
            }
        }

        private void List_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            CandidateList data = list.SelectedItem as CandidateList;
            if (data != null)
            {
                // A click flips the row's mark, so clicking the same row a second time clears it.
                data.isSelected = !data.isSelected;
                list.ItemsSource = null;
                list.ItemsSource = bindingData;
            }
        }

        private void All_Click(object sender, RoutedEventArgs e)
        {
            // Marks every loaded row for import; No_Click below clears every mark in the same way.
            foreach (CandidateList data in bindingData)
            {
                data.isSelected = true;
            }
            list.ItemsSource = null;
            list.ItemsSource = bindingData;
        }

        private void No_Click(object sender, RoutedEventArgs e)
        {
            foreach (CandidateList data in bindingData)
            {
                data.isSelected = false;
            }
            list.ItemsSource = null;
            list.ItemsSource = bindingData;
        }

        private void In_Click(object sender, RoutedEventArgs e)
        {

            DataTable dt = null;
            // The import does nothing unless at least one row is marked.
            if (bindingData.FindAll(t => t.isSelected).Count == 0)
            {
                MsgUtils.showMyInfo("请选择要导入的候选人", MsgUtils.INFO);
                return;
            }
            //获取主落库数据库连接
            OleDbCommand cmd = DBUTils.getCon().CreateCommand();
            List<CandidateList> selected = null;
            try
            {
                //加载选定的导入数据
                selected = bindingData.FindAll(t => t.isSelected);
                //遴选单位信息、遴选委员会及其成员
                handLX(dt);
                //遍历数据，处理数据
                List<CandidateList> imported = handleCandidate(cmd, selected, dt);
                //完成后关闭数据库连接
                cmds.ForEach(c =>
                {
                    // Each close is attempted on its own, so one failing connection does not stop
                    // the rest from closing or skip the success message.
                    try
                    {
                        c.Connection.Close();
                    }
                    catch (Exception)
                    {
                    }
                });
                //如果存在成功的数据，提示信息，绑定最新数据源，清空已完成的修改
                if (imported.Count > 0)
                {
                    MsgUtils.showMyInfo("数据导入成功", MsgUtils.SUCCESS);
                    // Imported rows leave the list. Rows skipped because the user declined a
                    // replacement stay marked and can be imported again.
                    imported.ForEach(c => bindingData.Remove(c));
                    list.ItemsSource = null;
                    list.ItemsSource = bindingData;
                }
            }
            catch (Exception)
            {
                // Any exception from handLX, handleCandidate or the inserts ends here. In that
                // case the list is not updated and the close step above is not reached.
                MsgUtils.showMyInfo("读取失败", MsgUtils.ERROR);
            }
        }



        /**
         * 处理数据
         * */
        private void handLX(DataTable dt)
        {
            //获取数据遴选单位信息，遴选委员会，遴选委员会成员
            dt = Sql.getLXDW(tmpCon.CreateCommand());
            //删除遴选单位信息，遴选委员会，遴选委员会成员
            Sql.clearLXDW(DBUTils.getCon().CreateCommand());
            // Rows are copied from the file into the main database after the destination tables
            // are cleared; the file is read first, so a failed read leaves them as they were.
            values = new List<List<object>>();
            // Quoted committee UUIDs read from the file, used to remove the matching committees
            // and members from the main database before the file's rows are inserted.
            List<string> uuids;

            //写入遴选单位
            if (dt.Rows.Count != 0)
            {
                // Only the first unit row is copied, and column 0 is left out of the insert.
                columns.Add(new List<string>());
                values.Add(new List<object>());
                columns[0] = new List<string>();
                values[0] = new List<object>();
                for (int j = 1; j < dt.Columns.Count; j++)
                {
                    columns[0].Add(dt.Columns[j].ToString());
                    values[0].Add(dt.Rows[0][dt.Columns[j]]);
                }
                Sql.inInsert(DBUTils.getCon().CreateCommand(), "遴选单位信息", columns[0], values[0]);
            }

            //删除遴选委员会
            uuids = new List<string>();
            dt = Sql.getLXWYH(tmpCon.CreateCommand());
            if (dt.Rows.Count != 0)
            {
                // Reset so that index i of columns and values lines up with committee row i.
                columns = new List<List<string>>();
                values = new List<List<object>>();
                //写入遴选委员会
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    columns.Add(new List<string>());
                    values.Add(new List<object>());
                    columns[i] = new List<string>();
                    values[i] = new List<object>();
                    for (int j = 1; j < dt.Columns.Count; j++)
                    {
                        // Integer cells are copied when their text is non-empty; every other cell,
                        // DBNull included, is copied as it is.
                        if (dt.Rows[i][dt.Columns[j]] is int)
                        {
                            if (dt.Rows[i][dt.Columns[j]].ToString() != "")
                            {
                                columns[i].Add(dt.Columns[j].ToString());
                                values[i].Add(dt.Rows[i][dt.Columns[j]]);
                            }
                        }
                        else
                        {
                            columns[i].Add(dt.Columns[j].ToString());
                            values[i].Add(dt.Rows[i][dt.Columns[j]]);
                        }
                    }
                    // Column 1 is taken as the committee UUID and wrapped in single quotes for the
                    // batch delete and the member lookup calls below.
                    uuids.Add("'" + dt.Rows[i][1].ToString() + "'");

                }
                // Committees with these UUIDs are removed first, then the file's committee rows
                // are inserted one by one.
                Sql.deleteWyhBatch(DBUTils.getCon().CreateCommand(), uuids);
                for (int i = 0; i < columns.Count; i++)
                {
                    Sql.inInsert(DBUTils.getCon().CreateCommand(), "遴选委员会", columns[i], values[i]);
                }
                //写入遴选委员会成员
                Sql.deleteLXWYHMemberByUUID(DBUTils.getCon().CreateCommand(), uuids);
                // Members are read from the file by the same committee UUIDs, after the matching
                // members were removed from the main database.
                dt = Sql.getLXWYHMemberByUUID(tmpCon.CreateCommand(), uuids);
                columns = new List<List<string>>();
                values = new List<List<object>>();
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        columns.Add(new List<string>());
                        values.Add(new List<object>());
                        columns[i] = new List<string>();
                        values[i] = new List<object>();
                        for (int j = 1; j < dt.Columns.Count; j++)
                        {
                            if (dt.Rows[i][dt.Columns[j]] is int)
                            {
                                // Column 2 of a member row, when it holds an integer, is replaced
                                // with the first cell of the main-database committee row found by
                                // 遴选委员会UUID. This works only because the committees were inserted
                                // above; Rows[0] throws if no committee row is found.
                                if (j == 2)
                                {
                                    columns[i].Add(dt.Columns[j].ToString());
                                    values[i].Add(Sql.getLXWYHBYUUID(DBUTils.getCon().CreateCommand(), dt.Rows[i]["遴选委员会UUID"].ToString()).Rows[0][0].ToString());
                                    continue;
                                }

                                if (dt.Rows[i][dt.Columns[j]].ToString() != "")
                                {
                                    columns[i].Add(dt.Columns[j].ToString());
                                    values[i].Add(dt.Rows[i][dt.Columns[j]]);
                                }
                            }
                            else
                            {
                                columns[i].Add(dt.Columns[j].ToString());
                                values[i].Add(dt.Rows[i][dt.Columns[j]]);
                            }
                        }
                        Sql.inInsert(DBUTils.getCon().CreateCommand(), "遴选委员会成员", columns[i], values[i]);
                    }
                }

            }
        }


        /**
         * 生成sql
         * */
        private void fillRow(int startIndex, DataTable dt, int m, CandidateList t, string uuid)
        {
            // Fills columns[m] and values[m] from row m of dt, starting at startIndex so the first
            // column can be skipped. Both lists at index m must exist before the call.
            for (int j = startIndex; j < dt.Columns.Count; j++)
            {
                // 候选人ID is not copied from the file. It becomes the first cell of the
                // main-database candidate row stored under the new uuid, so the candidate's own
                // row must already be inserted, or Rows[0] throws.
                if (dt.Columns[j].ToString() == "候选人ID")
                {
                    columns[m].Add(dt.Columns[j].ToString());
                    values[m].Add(Convert.ToInt32(Sql.getCandidateByUUID(DBUTils.getCon().CreateCommand(), uuid).Rows[0][0].ToString()));

                }
                else if (dt.Columns[j].ToString() == "候选人UUID")
                {
                    // The file's UUID is replaced with the newly generated one, which links every
                    // copied row to the new candidate.
                    columns[m].Add(dt.Columns[j].ToString());
                    values[m].Add(uuid);
                }
                else if (dt.Rows[m][dt.Columns[j]] is int)
                {
                    if (dt.Rows[m][dt.Columns[j]].ToString() != "")
                    {
                        columns[m].Add(dt.Columns[j].ToString());
                        values[m].Add(dt.Rows[m][dt.Columns[j]]);
                    }
                }
                else
                {
                    // DBNull cells are skipped, so their columns are left out of the insert.
                    // Date-time cells are passed to StringUtils.parseTime2 in their string form.
                    if (!(dt.Rows[m][dt.Columns[j]] is DBNull))
                    {
                        if (dt.Rows[m][dt.Columns[j]] is DateTime)
                        {
                            columns[m].Add(dt.Columns[j].ToString());
                            string times = dt.Rows[m][dt.Columns[j]].ToString();
                            values[m].Add(StringUtils.parseTime2(times));
                        }
                        else
                        {
                            columns[m].Add(dt.Columns[j].ToString());
                            values[m].Add(dt.Rows[m][dt.Columns[j]]);
                        }
                    }
                }
            }
        }

        /**
         * 处理推荐人数据
         * **/
        private List<CandidateList> handleCandidate(OleDbCommand cmd, List<CandidateList> bd, DataTable dt)
        {
            // Collects the candidates that were actually copied; In_Click removes these from the
            // list.
            List<CandidateList> cl = new List<CandidateList>();

            for (int i = 0; i < bd.Count; i++)
            {
                int flag = 1;
                CandidateList t = bd[i];
                // Each imported candidate gets a new UUID; the file's t.UUID is used only to read
                // that candidate's rows.
                string uuid = StringUtils.getUUID();
                // An existing candidate is matched by document type and number. A match whose 是否删除
                // is anything other than 否 is ignored, so that candidate is imported without a
                // prompt.
                dt = Sql.getCandidateByTypeAndNumber(DBUTils.getCon().CreateCommand(), t.type, t.number);
                if (dt.Rows.Count > 0 && dt.Rows[0]["是否删除"].ToString() == "否")
                {
                    flag = 0;

                    // If the user declines, flag stays 0, the candidate is skipped, and it stays
                    // in the list.
                    if (MsgUtils.showMyConfirm("候选人" + t.name + "[证件号码:" + t.number + "]的信息已存在，是否替换现有数据") == MsgUtils.OK)
                    {
                        //执行删除
                        flag = 1;
                        // The bound Length-3 deletes indices 0 through Length-4 for the existing
                        // candidate's UUID, the same tables copied below. For example, with 10
                        // entries, indices 0 to 6 are cleared and the last three entries are
                        // untouched.
                        for (int p = 0; p < StringUtils.tables.Length - 3; p++)
                        {
                            Sql.del(DBUTils.getCon().CreateCommand(), StringUtils.tables[p], dt.Rows[0]["候选人UUID"].ToString());
                        }
                    }
                }
                if (flag == 1)
                {
                    // Walks backwards from index Length-4, the candidate table, so its row is
                    // inserted first; fillRow depends on that row to resolve 候选人ID.
                    for (int s = StringUtils.tables.Length - 4; s >= 0; s--)
                    {
                        columns = new List<List<string>>();
                        values = new List<List<object>>();
                        dt = Sql.get(t.ownCmd, StringUtils.tables[s], t.UUID);
                        // The first column is skipped for every table except 候选人补充信息, whose rows
                        // are copied from column 0.
                        int startIndex = 1;
                        if (StringUtils.tables[s] == "候选人补充信息")
                        {
                            startIndex = 0;
                        }
                        for (int k = 0; k < dt.Rows.Count; k++)
                        {
                            columns.Add(new List<string>());
                            values.Add(new List<object>());
                            columns[k] = new List<string>();
                            values[k] = new List<object>();
                            fillRow(startIndex, dt, k, t, uuid);

                            // Inserts go through the single main-database command passed in from
                            // In_Click, while reads use the candidate's own file command.
                            Sql.inInsert(cmd, StringUtils.tables[s], columns[k], values[k]);

                        }
                    }
                    cl.Add(t);
                }
            }
            return cl;
        }
    }
}
