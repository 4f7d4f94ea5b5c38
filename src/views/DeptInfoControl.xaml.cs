/*
 * Edits the single selection-unit record in the main database. The constructor loads its first row
 * into the text boxes and keeps column 0 in id. Save_Click trims and checks every field, then
 * inserts a new row when id is empty or updates the row with that id otherwise. After a successful
 * write the form is reloaded, so once a first insert succeeds, id is set and later saves update
 * that row.
 */
using SYNOLOR.util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace SYNOLOR.views
{
    /// <summary>
    /// Interaction logic for DeptInfoControl.xaml
    /// </summary>
    public partial class DeptInfoControl : UserControl
    {
        /// <summary>
        /// Key of the loaded record. It stays empty when the table has no row, which selects insert
        /// mode.
        /// </summary>
        string id = "";
        public DeptInfoControl()
        {
            InitializeComponent();
            //加载遴选单位信息
            getDeptInfo();
        }


        private void getDeptInfo()
        {
            DataTable dt = Sql.getLXDW(DBUTils.getCon().CreateCommand());
            if (dt.Rows.Count != 0)
            {
                id= dt.Rows[0][0].ToString();
                // Fields are read by column position, and the order differs from the form's: fax
                // is column 7 and email is column 8, address is column 9 and postcode is column
                // 10.
                lxr.Text = dt.Rows[0][3].ToString();
                dw.Text = dt.Rows[0][4].ToString();
                tel.Text = dt.Rows[0][5].ToString();
                mobile.Text = dt.Rows[0][6].ToString();
                email.Text = dt.Rows[0][8].ToString();
                cz.Text = dt.Rows[0][7].ToString();
                yb.Text = dt.Rows[0][10].ToString();
                dz.Text = dt.Rows[0][9].ToString();
            }
        }



        private void Save_Click(object sender, RoutedEventArgs e)
        {
            string lxrTmp = lxr.Text.Trim();
            string dwTmp = dw.Text.Trim();
            string telTmp = tel.Text.Trim();
            string mobileTmp = mobile.Text.Trim();
            string czTmp = cz.Text.Trim();
            string emailTmp = email.Text.Trim();
            string dzTmp = dz.Text.Trim();
            string ybTmp = yb.Text.Trim();

            //非空检查
            if (lxrTmp == "" || dwTmp == "" || telTmp == "" || mobileTmp == "" || czTmp == "" || emailTmp == "" || dzTmp == "" || ybTmp == "")
            {
                MsgUtils.showMyInfo("请将信息填写完整", MsgUtils.INFO);
                return;
            }
            if (!CheckUtils.checkTelePhone(telTmp))
            {
                MsgUtils.showMyInfo("固定电话格式有误", MsgUtils.INFO);
                return;
            }
            if (!CheckUtils.checkMobilePhone(mobileTmp))
            {
                MsgUtils.showMyInfo("手机号码格式有误", MsgUtils.INFO);
                return;
            }
            if (!CheckUtils.checkEmail(emailTmp))
            {
                MsgUtils.showMyInfo("邮箱格式有误", MsgUtils.INFO);
                return;
            }
            if (!CheckUtils.checkFax(czTmp))
            {
                MsgUtils.showMyInfo("传真格式有误", MsgUtils.INFO);
                return;
            }

            // Paired with enableTrue at the end of each branch, which runs after the write whether
            // it succeeded or failed.
            MsgUtils.enableFalse();
            //插入模式
            if (id == "")
            {
                // The new record's UUID and year come from the first cell of two lookups in the
                // main database.
                string uuid = Sql.getLXBMID(DBUTils.getCon().CreateCommand()).Rows[0][0].ToString();
                string year = Sql.getYear(DBUTils.getCon().CreateCommand()).Rows[0][0].ToString();


                Dictionary<string, string> par = new Dictionary<string, string>();
                // Keys a to h carry the form fields in a fixed order, and i and j carry the
                // looked-up UUID and year.
                par.Add("a", lxrTmp);
                par.Add("b", dwTmp);
                par.Add("c", telTmp);
                par.Add("d", mobileTmp);
                par.Add("e", czTmp);
                par.Add("f", emailTmp);
                par.Add("g", dzTmp);
                par.Add("h", ybTmp);
                par.Add("i", uuid);
                par.Add("j", year);
                try
                {
                    Sql.insertLXDW(DBUTils.getCon().CreateCommand(), par);
                    // Reloading reads the inserted row and sets id, so the next save takes the
                    // update path.
                    getDeptInfo();
                    MsgUtils.showMyInfo("遴选部门信息保存成功", MsgUtils.SUCCESS);
                }
                catch (Exception)
                {
                    MsgUtils.showMyInfo("遴选部门信息保存失败", MsgUtils.ERROR);
                }
                MsgUtils.enableTrue();
            }
            //更新模式
            else
            {
                Dictionary<string, string> par = new Dictionary<string, string>();
                par.Add("a", lxrTmp);
                par.Add("b", dwTmp);
                par.Add("c", telTmp);
                par.Add("d", mobileTmp);
                par.Add("e", czTmp);
                par.Add("f", emailTmp);
                par.Add("g", dzTmp);
                par.Add("h", ybTmp);
                // For an update, i holds the loaded record's id in place of a new UUID, and no
                // year is passed.
                par.Add("i", id);
                try
                {
                    Sql.updateLXDW(DBUTils.getCon().CreateCommand(), par);
                    getDeptInfo();
                    MsgUtils.showMyInfo("遴选部门信息更新成功", MsgUtils.SUCCESS);
                }
                catch (Exception)
                {
                    MsgUtils.showMyInfo("遴选部门信息更新失败", MsgUtils.ERROR);
                }
                MsgUtils.enableTrue();
            }
        }
    }
}
