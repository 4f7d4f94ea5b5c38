/*
 * Opens and caches OleDb connections to a password-protected Jet .mdb file whose name and password
 * come from resources. The static constructor builds one connection string and opens the first
 * connection eagerly. getCon and getCon2 each keep their own shared connection and reopen it on
 * demand, and closeCon closes and clears both. customCon opens an uncached connection to another
 * .mdb path with the same password.
 */
using System;
using System.Data.OleDb;
using System.Windows;
using SYNOLOR.Properties;
using System.IO;


namespace SYNOLOR
{
    class DBUTils
    {
        private static OleDbConnection con;
        private static OleDbConnection con2;
        private static string conStr;
        static DBUTils()
        {
            // FileInfo resolves the relative name against the current working directory, so Data
            // Source gets an absolute path, e.g. name "data" becomes the full path of data.mdb
            // there.
            FileInfo file = new FileInfo(Resources.databasename + ".mdb");
            conStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + file.FullName + ";Jet OLEDB:Database Password=" + Resources.dbpwd;
            // Opening here shows the failure message as soon as the class is first used if the
            // database cannot be reached.
            getCon();
        }
        public static OleDbConnection getCon()
        {
            if (con == null || con.State != System.Data.ConnectionState.Open)
            {
                try
                {
                    // A connection that exists but is not open is replaced by a new object rather
                    // than reopened.
                    con = new OleDbConnection(conStr);
                    con.Open();
                }
                catch (Exception)
                {
                    // On failure null is returned, so callers must check for it; the next call
                    // tries again.
                    con = null;
                    MessageBox.Show("数据库连接失败", "提示", MessageBoxButton.OK);
                }
            }
            return con;
        }
        public static OleDbConnection getCon2()
        {
            if (con2 == null || con2.State != System.Data.ConnectionState.Open)
            {
                try
                {
                    // Same open-on-demand logic as getCon, held in a separate field so it can stay
                    // open alongside con.
                    con2 = new OleDbConnection(conStr);
                    con2.Open();
                }
                catch (Exception)
                {
                    con2 = null;
                    MessageBox.Show("数据库连接失败", "提示", MessageBoxButton.OK);
                }
            }
            return con2;
        }

        /// <summary>
        /// Clearing both fields makes the next getCon or getCon2 call open a fresh connection.
        /// </summary>
        public static void closeCon()
        {
            if (con != null)
            {
                if (con.State == System.Data.ConnectionState.Open)
                {
                    con.Close();
                }
                con = null;
            }
            if (con2 != null)
            {
                if (con2.State == System.Data.ConnectionState.Open)
                {
                    con2.Close();
                }
                con2 = null;
            }
        }
        public static OleDbConnection customCon(string filename)
        {
            // Unlike getCon, failure here returns null without a message, and the connection is
            // not cached, so the caller must close it.
            try
            {
                FileInfo file = new FileInfo(filename);
                OleDbConnection con3 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + file.FullName + ";Jet OLEDB:Database Password=" + Resources.dbpwd);
                con3.Open();
                return con3;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
