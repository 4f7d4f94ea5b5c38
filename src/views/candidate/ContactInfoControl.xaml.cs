/*
 * Loads one candidate's contact row into the text boxes when the control is built. On Save it
 * checks the edited values, then stores them by deleting the old rows and inserting one new row
 * inside a transaction. lxID keeps the key of the loaded row so the save can delete it, and id and
 * uuid go into the inserted row. Any text edit raises flag1 on the owning CandidateListControl,
 * and a committed save hides it again.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using SYNOLOR.util;
using System.Data;
using System.Data.OleDb;

namespace SYNOLOR.views.candidate
{
    /// <summary>
    /// ContactInfoControl.xaml 的交互逻辑
    /// </summary>
    public partial class ContactInfoControl : UserControl
    {
        private string id;
        private string uuid;
        /// <summary>
        /// Key of the row read in getLXFS, taken from column 0. It stays empty when the candidate
        /// has no contact row, and Save_Click then skips the delete by this key.
        /// </summary>
        private string lxID = "";
        private CandidateListControl candidateListControl;

        public ContactInfoControl(string ID, string UUID, CandidateListControl candidateListControl)
        {
            InitializeComponent();
            this.id = ID;
            this.uuid = UUID;
            // getLXFS runs before candidateListControl is assigned, so any TextChanged it triggers
            // sees that field still null.
            getLXFS();
            this.candidateListControl = candidateListControl;
        }

        private void getLXFS()
        {
            // Only the first returned row is used. The boxes are filled from fixed column
            // positions 7 to 17, so a change in the result's column order shifts every box.
            DataTable dt = Sql.getCandidateLXFS(DBUTils.getCon().CreateCommand(), id);
            if (dt.Rows.Count != 0)
            {
                lxID = dt.Rows[0][0].ToString();
                yddd.Text = dt.Rows[0][7].ToString();
                gddd.Text = dt.Rows[0][8].ToString();
                cz.Text = dt.Rows[0][9].ToString();
                dzyx.Text = dt.Rows[0][10].ToString();
                txdz.Text = dt.Rows[0][11].ToString();
                yzbm.Text = dt.Rows[0][12].ToString();
                poxm.Text = dt.Rows[0][13].ToString();
                jtdz.Text = dt.Rows[0][14].ToString();
                jtyzbm.Text = dt.Rows[0][15].ToString();
                lxr.Text = dt.Rows[0][16].ToString();
                lxdh.Text = dt.Rows[0][17].ToString();
            }
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            string ydddTmp = yddd.Text;
            string gdddTmp = gddd.Text;
            string czTmp = cz.Text;
            string dzyxTmp = dzyx.Text;
            string txdzTmp = txdz.Text;
            string yzbmTmp = yzbm.Text;
            string poxmTmp = poxm.Text;
            string jtdzTmp = jtdz.Text;
            string jtyzbmTmp = jtyzbm.Text;
            string lxrTmp = lxr.Text;
            string lxdhTmp = lxdh.Text;

            // Missing required fields only ask for confirmation. After OK the format checks below
            // still run and can stop the save.
            if (ydddTmp=="" || dzyxTmp =="" || txdzTmp == "" || yzbmTmp == "")
            {
                if (MsgUtils.showMyConfirm("有必填项未填，是否保存") == MsgUtils.Cancel)
                {
                    return;
                }
            }

            // The mobile number and fax are checked only when filled. The fixed phone and email go
            // to their checks even when empty, so whether those two may be blank depends on
            // CheckUtils.
            if (ydddTmp!="" && (!CheckUtils.checkMobilePhone(ydddTmp)))
            {
                MsgUtils.showMyInfo("移动电话格式错误", MsgUtils.INFO);
                return;
            }

            if (!CheckUtils.checkTelePhone(gdddTmp))
            {
                MsgUtils.showMyInfo("固定电话格式错误", MsgUtils.INFO);
                return;
            }

            if (czTmp!="" && (!CheckUtils.checkFax(czTmp)))
            {
                MsgUtils.showMyInfo("传真格式错误", MsgUtils.INFO);
                return;
            }

            if (!CheckUtils.checkEmail(dzyxTmp))
            {
                MsgUtils.showMyInfo("电子邮箱格式错误", MsgUtils.INFO);
                return;
            }

            // Input stays disabled until enableTrue at the end, which both the success path and
            // the failure path reach.
            MsgUtils.enableFalse();
            // Keys a to k carry the eleven boxes in screen order and m and n the two ids. Key l is
            // added inside the try.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("a", ydddTmp);
            dic.Add("b", gdddTmp);
            dic.Add("c",czTmp);
            dic.Add("d", dzyxTmp);
            dic.Add("e", txdzTmp);
            dic.Add("f", yzbmTmp);
            dic.Add("g", poxmTmp);
            dic.Add("h", jtdzTmp);
            dic.Add("i", jtyzbmTmp);
            dic.Add("j", lxrTmp);
            dic.Add("k", lxdhTmp);
            dic.Add("m", id);
            dic.Add("n", uuid);

            OleDbTransaction tran = null;
            try
            {
                // The year comes from the database, not the local clock. A failed lookup ends in
                // the failure message, which re-enables input.
                dic.Add("l", Sql.getYear(DBUTils.getCon().CreateCommand()).Rows[0][0].ToString());
                // The save replaces rather than updates. It removes the row loaded at startup and
                // any remaining rows for this candidate, then inserts one fresh row, all in one
                // transaction, so a failed insert leaves the stored row as it was.
                tran = DBUTils.getCon().BeginTransaction();
                OleDbCommand cmd;
                // lxID is empty when nothing was loaded, so in that case only the delete by
                // candidate id runs.
                if (lxID != "")
                {
                    cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                    Sql.deleteCandidateLXFS(cmd, lxID);
                }
                cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                Sql.deleteCandidateLXFSByUser(cmd, id);
                cmd = DBUTils.getCon().CreateCommand(); cmd.Transaction = tran;
                Sql.insertCandidateLXFS(cmd, dic);
                tran.Commit();
                // flag1 is hidden only after Commit, so after a failure it stays as the edits left
                // it.
                candidateListControl.flag1.Visibility = Visibility.Hidden;
                MsgUtils.showMyInfo("联系方式保存成功", MsgUtils.SUCCESS);
            }
            catch(Exception)
            {
                // tran is still null if the year lookup throws before BeginTransaction, hence the
                // null-conditional call.
                tran?.Rollback();
                MsgUtils.showMyInfo("联系方式保存失败", MsgUtils.ERROR);
            }
            MsgUtils.enableTrue();
        }

        private void TextChanged(object sender, TextChangedEventArgs e)
        {
            // This is null during construction, so filling the boxes with stored values does not
            // raise flag1.
            if (candidateListControl != null)
            {
                candidateListControl.flag1.Visibility = Visibility.Visible;
            }
        }
    }
}
