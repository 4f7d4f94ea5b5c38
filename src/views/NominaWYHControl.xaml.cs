/*
 * Lets the user keep a list of committees and, for the selected committee, an ordered list of
 * members. Both lists are held in memory, bound to two grids, and written back to the database
 * through Sql helpers. Committee changes go through saveWYH, which deletes stored rows missing
 * from the list, inserts entries without an id under a new UUID, updates the rest, and renumbers
 * all of them by list position. Member changes go through saveMember, which replaces the selected
 * committee's members inside one transaction. The Tmp handlers only stage changes in memory, and
 * the next save writes them because both save methods write the whole list. xuhao and mxuhao hold
 * the order number of the entry loaded in each form, with -1 meaning a new entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SYNOLOR.entity;
using SYNOLOR.util;

namespace SYNOLOR.views
{
    ///<summary>
    ///NominaWYHControl.xaml 的交互逻辑
    ///</summary>
    public partial class NominaWYHControl : UserControl
    {
        /// <summary>
        /// In-memory committee list bound to the list grid. Its order, not any stored xuhao,
        /// decides the order number saveWYH writes.
        /// </summary>
        private List<LxWyyList> lxWyyLists = new List<LxWyyList>();
        private List<LxWyyMemberList> lxWyyMemberLists = new List<LxWyyMemberList>();
        /// <summary>
        /// Order number of the committee loaded into the form, or -1 when the form holds a new one.
        /// Save and Tmp use it to find the entry to edit.
        /// </summary>
        private int xuhao = -1;
        private string lxId = "";
        private string lxUUID = "";
        /// <summary>
        /// Plays the role of xuhao for the member form: -1 makes Savem or Tmpm append, otherwise
        /// the member with this order number is edited.
        /// </summary>
        private int mxuhao = -1;

        /// <summary>
        /// Loads the title dictionary and the committee list. Members stay empty until a committee
        /// with an id is clicked.
        /// </summary>
        public NominaWYHControl()
        {
            InitializeComponent();
            initZhicheng();
            getLxWYYList();
        }

        private void initZhicheng()
        {
            // The combo shows the 名称 column and yields the ID column as its selected value. "121"
            // is the default, and clearm restores the same default.
            mzc.ItemsSource = Sql.getDicZhicheng(DBUTils.getCon().CreateCommand(), "是").DefaultView;
            mzc.SelectedValuePath = "ID";
            mzc.DisplayMemberPath = "名称";
            mzc.SelectedValue = "121";
        }

        ///<summary>
        ///获取遴选委员会名单
        ///</summary>
        private void getLxWYYList()
        {
            // Entries are rebuilt from the database, so order numbers run 1, 2, 3 in row order and
            // any staged, unsaved committee is dropped.
            lxWyyLists = new List<LxWyyList>();
            DataTable lxs = Sql.getLXWYH(DBUTils.getCon().CreateCommand());
            for (int i = 0; i < lxs.Rows.Count; i++)
            {
                LxWyyList lx = new LxWyyList();
                lx.id = lxs.Rows[i]["ID"].ToString();
                lx.xuhao = i + 1;
                lx.name = lxs.Rows[i]["名称"].ToString();
                lx.count = lxs.Rows[i]["投票人数"].ToString();
                lx.uuid = lxs.Rows[i]["遴选委员会UUID"].ToString();
                lxWyyLists.Add(lx);
            }

            // Clearing ItemsSource before reassigning it makes the grid redraw, since a plain List
            // raises no change notifications.
            list.ItemsSource = null;
            list.ItemsSource = lxWyyLists;
            // The member grid is emptied because nothing is selected after a reload.
            lxWyyMemberLists = new List<LxWyyMemberList>();
            members.ItemsSource = null;
        }
        /// <summary>
        /// Writes the whole committee list to the database and returns false if any step inside the
        /// try throws. It disables input through MsgUtils and leaves re-enabling to the caller.
        /// </summary>
        private bool saveWYH()
        {
            MsgUtils.enableFalse();
            // year and bmid come from the first row of their queries and are stamped only onto
            // inserted committees.
            string year = Sql.getYear(DBUTils.getCon().CreateCommand()).Rows[0][0].ToString();
            string bmid = Sql.getLXBMID(DBUTils.getCon().CreateCommand()).Rows[0][0].ToString();
            if (lxWyyLists.Count == 0)
            {
                //删除所有名单
                try
                {
                    // An empty list means every committee was removed, so both the committee table
                    // and the member table are cleared.
                    Sql.clearLXWYH(DBUTils.getCon().CreateCommand());
                    Sql.clearLXWYHMember(DBUTils.getCon().CreateCommand());
                    return true;

                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                //对中间的名单进行操作
                try
                {
                    // Committees removed from lxWyyLists have to be deleted from the database
                    // first. Every remaining id is passed to a delete-where-not-in call, and rows
                    // without an id are still new. If the list has no ids at all, every saved
                    // committee was removed, so the whole table is cleared.
                    List<string> ids =
                        lxWyyLists.FindAll(t => t.id != "" && t.id != null).Select(t => t.id).Distinct().ToList();
                    if (ids.Count != 0)
                    {
                        Sql.deleteLXWYHBYNOTIDS(DBUTils.getCon().CreateCommand(), ids);
                    }
                    else
                    {
                        Sql.clearLXWYH(DBUTils.getCon().CreateCommand());
                    }
                    // Members are kept or dropped by the committee UUID, not by the committee ID.
                    // A committee inserted in this same pass has no uuid in the list yet and no
                    // members yet. With no uuid left, all members are cleared.
                    ids = lxWyyLists.FindAll(t => t.uuid != null && t.uuid != "").Select(t => "'" + t.uuid + "'").Distinct().ToList();
                    if (ids.Count != 0)
                    {
                        Sql.deleteLXWYHMemberByNOTUUIDS(DBUTils.getCon().CreateCommand(), ids);
                    }
                    else
                    {
                        Sql.clearLXWYHMember(DBUTils.getCon().CreateCommand());
                    }
                    // Order numbers are rewritten from list position. For example, after the
                    // second of three committees is deleted, the former third is saved with xh 2.
                    for (int i = 0; i < lxWyyLists.Count; i++)
                    {
                        var id = lxWyyLists[i].id;
                        int xh = i + 1;
                        var name = lxWyyLists[i].name;
                        var count = lxWyyLists[i].count;
                        // An entry without an id was added in memory by Save or Tmp, so it is
                        // inserted with a fresh UUID. All other entries are updated by id.
                        if (id == null || id == "")
                        {
                            //新增
                            Dictionary<string, string> dicS = new Dictionary<string, string>();
                            dicS.Add("a", StringUtils.getUUID());
                            dicS.Add("b", year);
                            dicS.Add("c", bmid);
                            dicS.Add("d", xh.ToString());
                            dicS.Add("e", name);
                            dicS.Add("f", count);
                            Sql.insertLXWYH(DBUTils.getCon().CreateCommand(), dicS);
                        }
                        else
                        {
                            //修改
                            Dictionary<string, string> dicS = new Dictionary<string, string>();
                            dicS.Add("a", name);
                            dicS.Add("b", count);
                            dicS.Add("c", xh.ToString());
                            dicS.Add("d", id);
                            Sql.updateLXWYH(DBUTils.getCon().CreateCommand(), dicS);

                        }
                    }
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }

        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            // A committee needs a name. An empty count is stored as "0".
            if (mc.Text == "")
            {
                MsgUtils.showMyInfo("请填写名称", MsgUtils.INFO);
                return;
            }

            if (xuhao == -1)
            {
                //提交
                LxWyyList lx = new LxWyyList();
                lx.name = mc.Text.Trim();
                lx.count = count.Text == "" ? "0" : count.Text.Trim();
                // A new entry takes the next order number, so a later edit that looks up by xuhao
                // can find it before any save.
                lx.xuhao = lxWyyLists.Count + 1;
                lxWyyLists.Add(lx);
            }
            else
            {
                //修改
                LxWyyList lx = lxWyyLists.Find(t => t.xuhao == xuhao);
                lx.name = mc.Text.Trim();
                lx.count = count.Text == "" ? "0" : count.Text.Trim();
            }

            // On success the form is cleared. On failure only the list is reloaded, which discards
            // the in-memory change but keeps the typed values in the form.
            if (saveWYH())
            {
                clear();
                getLxWYYList();
                MsgUtils.showMyInfo("成功", MsgUtils.SUCCESS);
            }
            else
            {
                getLxWYYList();
                MsgUtils.showMyInfo("失败", MsgUtils.ERROR);
            }
            MsgUtils.enableTrue();
        }

        /// <summary>
        /// Stages the entry in memory only, without trimming. It reaches the database with the next
        /// Save or Delete, because saveWYH writes the whole list.
        /// </summary>
        private void Tmp_Click(object sender, RoutedEventArgs e)
        {
            if (mc.Text == "")
            {
                MsgUtils.showMyInfo("请填写名称", MsgUtils.INFO);
                return;
            }

            if (xuhao == -1)
            {
                //提交
                LxWyyList lx = new LxWyyList();
                lx.name = mc.Text;
                lx.count = count.Text == "" ? "0" : count.Text;
                lx.xuhao = lxWyyLists.Count + 1;
                lxWyyLists.Add(lx);
            }
            else
            {
                //修改
                LxWyyList lx = lxWyyLists.Find(t => t.xuhao == xuhao);
                lx.name = mc.Text;
                lx.count = count.Text == "" ? "0" : count.Text;
            }
            clear();
            list.ItemsSource = null;
            list.ItemsSource = lxWyyLists;
        }

        private void Del_Click(object sender, RoutedEventArgs e)
        {
            if (list.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请选择要删除的项", MsgUtils.INFO);
                return;
            }
            if (MsgUtils.showMyConfirm("确认删除选择项") == MsgUtils.OK)
            {
                LxWyyList lx = list.SelectedItem as LxWyyList;

                // Removing the entry from the list is the whole delete. saveWYH then drops the
                // stored committee by id and its members by uuid, and renumbers the rest.
                lxWyyLists.Remove(lx);
                if (saveWYH())
                {
                    clear();
                    MsgUtils.showMyInfo("成功", MsgUtils.SUCCESS);
                }
                else
                {
                    MsgUtils.showMyInfo("失败", MsgUtils.ERROR);
                }
                // The list is reloaded whether or not the save worked, so after a failure the
                // removed row reappears.
                getLxWYYList();
                MsgUtils.enableTrue();
            }
        }

        /// <summary>
        /// Resets the committee form to new-entry mode, with the count box showing "0".
        /// </summary>
        private void clear()
        {
            xuhao = -1;
            mc.Text = "";
            count.Text = "0";
            lxId = "";
            lxUUID = "";
        }

        private void clearm()
        {
            mxuhao = -1;
            mname.Text = "";
            munit.Text = "";
            mmajor.Text = "";
            mzc.SelectedValue = "121";
            // mzcother is enabled after the default selection is set, so it ends enabled whatever
            // Mzc_SelectionChanged decided for that value.
            mzcother.IsEnabled = true;

            mzw.Text = "";
            mzcother.Text = "";
        }

        private void List_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (list.SelectedItem == null)
            {
                return;
            }
            LxWyyList lx = list.SelectedItem as LxWyyList;
            // An unsaved committee has no id, so there are no members to load. lxId is blanked and
            // the member list and grid are emptied instead. The form keeps its previous xuhao, so
            // Save afterwards still targets the previously loaded committee.
            if (lx.id == "" || lx.id == null)
            {
                lxId = "";
                lxWyyMemberLists = new List<LxWyyMemberList>();
                members.ItemsSource = null;
                return;
            }
            // Loading the committee into the form switches Save to edit mode for this xuhao.
            xuhao = lx.xuhao;
            mc.Text = lx.name;
            count.Text = lx.count;
            lxId = lx.id;
            lxUUID = lx.uuid;
            //获取委员会members的列表
            getMembers();
            // Calling clearm after getMembers leaves the member form empty and in add mode for the
            // newly chosen committee.
            clearm();
        }

        /// <summary>
        /// Loads the members of the committee selected in the list grid and numbers them 1, 2, 3 in
        /// row order. Up and Down rely on each xuhao being its position plus one.
        /// </summary>
        private void getMembers()
        {
            lxWyyMemberLists = new List<LxWyyMemberList>();
            LxWyyList lx = list.SelectedItem as LxWyyList;
            DataTable lxs = Sql.getLXWYHMember(DBUTils.getCon().CreateCommand(), lx.id);
            for (int i = 0; i < lxs.Rows.Count; i++)
            {
                LxWyyMemberList lxm = new LxWyyMemberList();
                lxm.id = lxs.Rows[i]["ID"].ToString();
                lxm.xuhao = i + 1;
                lxm.name = lxs.Rows[i]["姓名"].ToString();
                lxm.unit = lxs.Rows[i]["工作单位"].ToString();
                lxm.major = lxs.Rows[i]["专业"].ToString();
                lxm.zcId = lxs.Rows[i]["技术职称ID"].ToString();
                // zc holds the free-text title from 技术职称其他, while zcmc holds the name of the title
                // picked by zcId.
                lxm.zc = lxs.Rows[i]["技术职称其他"].ToString();
                lxm.zw = lxs.Rows[i]["遴选委员会职务"].ToString();
                lxm.zcmc = lxs.Rows[i]["职称名称"].ToString();
                lxWyyMemberLists.Add(lxm);
            }

            members.ItemsSource = null;
            members.ItemsSource = lxWyyMemberLists;
        }

        /// <summary>
        /// A non-integer count, or one too large for Int32, is reset to "0" as soon as it is typed
        /// or focus leaves.
        /// </summary>
        private void Count_LostFocus(object sender, RoutedEventArgs e)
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
        /// Convert.ToInt32 throws on an empty box, so clearing the field resets it to "0" at the
        /// next key release. A lone "-" also resets, while "-5" passes.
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
        /// Rewrites the stored members of the committee selected in the list grid from
        /// lxWyyMemberLists and returns false on any failure. Callers re-enable input afterwards.
        /// </summary>
        private bool saveMember()
        {
            MsgUtils.enableFalse();
            string year = Sql.getYear(DBUTils.getCon().CreateCommand()).Rows[0][0].ToString();
            //先删除，后添加
            OleDbTransaction tran = DBUTils.getCon().BeginTransaction();
            try
            {
                LxWyyList lx = list.SelectedItem as LxWyyList;

                // The members of the selected committee are replaced wholesale: all are deleted,
                // then re-inserted in list order with order number i + 1, in one transaction, so
                // a failure partway through leaves the stored members as they were.
                OleDbCommand cmd = DBUTils.getCon().CreateCommand();
                cmd.Transaction = tran;
                Sql.deleteLXWYHMember(cmd, lx.id);
                //添加
                for (int i = 0; i < lxWyyMemberLists.Count; i++)
                {
                    Dictionary<string, string> dicS = new Dictionary<string, string>();
                    dicS.Add("a", year);
                    // Each member row stores both the committee id and its uuid. saveWYH later
                    // keeps or drops members by that uuid.
                    dicS.Add("b", lx.id);
                    dicS.Add("c", lx.uuid);
                    dicS.Add("d", (i + 1).ToString());
                    dicS.Add("e", lxWyyMemberLists[i].name);
                    dicS.Add("f", lxWyyMemberLists[i].unit);
                    dicS.Add("g", lxWyyMemberLists[i].major);
                    dicS.Add("h", lxWyyMemberLists[i].zcId);
                    dicS.Add("i", lxWyyMemberLists[i].zc);
                    dicS.Add("j", lxWyyMemberLists[i].zw);
                    cmd = DBUTils.getCon().CreateCommand();
                    cmd.Transaction = tran;
                    Sql.insertLXWYHMember(cmd, dicS);
                }
                tran.Commit();
                return true;
            }
            catch (Exception)
            {
                tran.Rollback();
                return false;
            }
        }

        private void Savem_Click(object sender, RoutedEventArgs e)
        {
            // Saving needs a stored committee, because saveMember writes that committee's id and
            // uuid onto every member row.
            if (list.SelectedItem == null || string.IsNullOrEmpty((list.SelectedItem as LxWyyList).id))
            {
                MsgUtils.showMyInfo("请先选择有效的委员会", MsgUtils.INFO);
                return;
            }
            if (mname.Text == "")
            {
                MsgUtils.showMyInfo("请填写姓名", MsgUtils.INFO);
                return;
            }

            LxWyyMemberList lxME = new LxWyyMemberList();
            lxME.name = mname.Text.Trim();
            lxME.unit = munit.Text.Trim();
            lxME.major = mmajor.Text.Trim();
            // zcId is the combo's ID value and zcmc its displayed name. When nothing is selected,
            // both are "".
            lxME.zcId = mzc.SelectedValue == null ? "" : mzc.SelectedValue.ToString();
            lxME.zw = mzw.Text.Trim();
            lxME.zc = mzcother.Text.Trim();
            lxME.zcmc = mzc.SelectedValue == null ? "" : mzc.Text.Trim();
            if (mxuhao == -1)
            {
                lxME.xuhao = lxWyyMemberLists.Count + 1;
                lxWyyMemberLists.Add(lxME);
            }
            else
            {
                LxWyyMemberList lxM = lxWyyMemberLists.Find(t => t.xuhao == mxuhao);
                lxM.name = lxME.name;
                lxM.unit = lxME.unit;
                lxM.major = lxME.major;
                lxM.zcId = lxME.zcId;
                lxM.zw = lxME.zw;
                lxM.zc = lxME.zc;
                lxM.zcmc = lxME.zcmc;

            }
            // Both outcomes reload from the database, so on failure the in-memory change is
            // dropped and the stored members reappear.
            if (saveMember())
            {
                clearm();
                getMembers();
                MsgUtils.showMyInfo("成功", MsgUtils.SUCCESS);
            }
            else
            {
                clearm();
                getMembers();
                MsgUtils.showMyInfo("失败", MsgUtils.ERROR);
            }
            MsgUtils.enableTrue();
        }

        private void Delm_Click(object sender, RoutedEventArgs e)
        {
            if (members.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请选择要删除的项", MsgUtils.INFO);
                return;
            }

            if (MsgUtils.showMyConfirm("确认删除选择的项") == MsgUtils.OK)
            {
                LxWyyMemberList lxm = members.SelectedItem as LxWyyMemberList;

                // Removing the member from the list and rewriting is the whole delete. The
                // remaining members are renumbered: deleting the first of three gives the others 1
                // and 2.
                lxWyyMemberLists.Remove(lxm);
                if (saveMember())
                {
                    clearm();
                    getMembers();
                    MsgUtils.showMyInfo("成功", MsgUtils.SUCCESS);
                }
                else
                {
                    clearm();
                    getMembers();
                    MsgUtils.showMyInfo("失败", MsgUtils.ERROR);
                }
                MsgUtils.enableTrue();
            }
        }

        /// <summary>
        /// Stages a member in memory without trimming. The next Save, Delete, Up or Down writes it
        /// along with the rest through saveMember. This handler checks only that a committee row is
        /// selected.
        /// </summary>
        private void Tmpm_Click(object sender, RoutedEventArgs e)
        {
            if (list.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请先选择有效的委员会", MsgUtils.INFO);
                return;
            }
            if (mname.Text == "")
            {
                MsgUtils.showMyInfo("请填写姓名", MsgUtils.INFO);
                return;
            }

            LxWyyMemberList lxME = new LxWyyMemberList();
            lxME.name = mname.Text;
            lxME.unit = munit.Text;
            lxME.major = mmajor.Text;
            lxME.zcId = mzc.SelectedValue == null ? "" : mzc.SelectedValue.ToString();
            lxME.zw = mzw.Text;
            lxME.zc = mzcother.Text;
            lxME.zcmc = mzc.SelectedValue == null ? "" : mzc.Text;
            if (mxuhao == -1)
            {
                lxME.xuhao = lxWyyMemberLists.Count + 1;
                lxWyyMemberLists.Add(lxME);
            }
            else
            {
                LxWyyMemberList lxM = lxWyyMemberLists.Find(t => t.xuhao == mxuhao);
                lxM.name = lxME.name;
                lxM.unit = lxME.unit;
                lxM.major = lxME.major;
                lxM.zcId = lxME.zcId;
                lxM.zw = lxME.zw;
                lxM.zc = lxME.zc;
                lxM.zcmc = lxME.zcmc;

            }
            clearm();
            members.ItemsSource = null;
            members.ItemsSource = lxWyyMemberLists;
        }

        private void Listm_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (members.SelectedItem == null)
            {
                return;
            }
            // The combo and the free-text box are reset first, so a member without a zcId shows no
            // title and a disabled box.
            mzc.SelectedIndex = -1;
            mzcother.IsEnabled = false;
            mzcother.Text = "";
            LxWyyMemberList lxM = members.SelectedItem as LxWyyMemberList;
            mxuhao = lxM.xuhao;
            mname.Text = lxM.name;
            munit.Text = lxM.unit;
            mmajor.Text = lxM.major;
            if (lxM.zcId != null && lxM.zcId != "")
            {
                mzc.SelectedValue = lxM.zcId;
                if (BoolUtils.jingliJszcHandInput(mzc.SelectedValue.ToString()))
                {
                    mzcother.IsEnabled = true;
                }
            }
            mzw.Text = lxM.zw;
            // The free text is set last because selecting a title above can fire
            // Mzc_SelectionChanged, which clears the box for titles that take no hand input.
            mzcother.Text = lxM.zc;
        }

        private void Up_Click(object sender, RoutedEventArgs e)
        {
            if (members.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请选择要上移的项", MsgUtils.INFO);
                return;
            }
            LxWyyMemberList l = (LxWyyMemberList) members.SelectedItem;
            if (l.xuhao == 1)
            {
                MsgUtils.showMyInfo("该项为第一项，不能上移", MsgUtils.INFO);
                return;
            }
            //不存在问题，直接进行操作即可
            lxWyyMemberLists[l.xuhao - 1] = lxWyyMemberLists[l.xuhao - 2];
            lxWyyMemberLists[l.xuhao - 1].xuhao = l.xuhao;
            lxWyyMemberLists[l.xuhao - 2] = l;
            lxWyyMemberLists[l.xuhao - 2].xuhao = l.xuhao - 1;
            // The swap is saved at once, since saveMember stores list positions as order numbers.
            if (saveMember())
            {
                clearm();
                getMembers();
                MsgUtils.showMyInfo("成功", MsgUtils.SUCCESS);
            }
            else
            {
                clearm();
                getMembers();
                MsgUtils.showMyInfo("失败", MsgUtils.ERROR);
            }
            MsgUtils.enableTrue();

        }

        private void Down_Click(object sender, RoutedEventArgs e)
        {
            if (members.SelectedItem == null)
            {
                MsgUtils.showMyInfo("请选择要下移的项", MsgUtils.INFO);
                return;
            }
            LxWyyMemberList l = (LxWyyMemberList)members.SelectedItem;
            if (l.xuhao == lxWyyMemberLists.Count)
            {
                MsgUtils.showMyInfo("该项为最后一项，不能下移", MsgUtils.INFO);
                return;
            }
            // clearm runs first, so mxuhao is back to -1 before the order changes.
            clearm();
            // Swaps with the next member. With xuhao 2, index 1 gets the former third member
            // renumbered 2, and index 2 gets the selected member renumbered 3.
            lxWyyMemberLists[l.xuhao - 1] = lxWyyMemberLists[l.xuhao];
            lxWyyMemberLists[l.xuhao - 1].xuhao = l.xuhao;
            lxWyyMemberLists[l.xuhao] = l;
            lxWyyMemberLists[l.xuhao].xuhao = l.xuhao + 1;
            if (saveMember())
            {
                clearm();
                getMembers();
                MsgUtils.showMyInfo("成功", MsgUtils.SUCCESS);
            }
            else
            {
                clearm();
                getMembers();
                MsgUtils.showMyInfo("失败", MsgUtils.ERROR);
            }
            MsgUtils.enableTrue();
        }

        /// <summary>
        /// Enables the free-text title box only for titles that BoolUtils.jingliJszcHandInput
        /// accepts, and clears it otherwise. A cleared selection leaves the box as it was.
        /// </summary>
        private void Mzc_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (mzc.SelectedValue != null)
            {
                if (BoolUtils.jingliJszcHandInput(mzc.SelectedValue.ToString()))
                {
                    mzcother.IsEnabled = true;
                }
                else
                {
                    mzcother.IsEnabled = false;
                    mzcother.Text = "";

                }
            }
        }

        /// <summary>
        /// Only the member form is cleared. Members staged with Tmpm stay in lxWyyMemberLists.
        /// </summary>
        private void Resetm_Click(object sender, RoutedEventArgs e)
        {
            clearm();
        }

        /// <summary>
        /// Only the committee form is cleared. Entries staged with Tmp stay in lxWyyLists.
        /// </summary>
        private void Reset_Click(object sender, RoutedEventArgs e)
        {
            clear();
        }
    }
}
