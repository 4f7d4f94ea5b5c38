/*
 * Shows a startup window that displays a rules document and lets the user continue only after
 * ticking an acknowledgement box. The constructor first exits if another process from the same
 * executable path is running. When startup.txt is absent beside the executable, it copies two
 * bundled fonts into the Windows Fonts folder, registers them, creates startup.txt and restarts
 * the application. Once startup.txt exists the window stays open, and the enter button hides it
 * and opens one of two main windows, chosen by a value read from the database.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Xps.Packaging;
using MahApps.Metro.Controls;
using System.IO;
using System.Windows;
using SYNOLOR.util;
using SYNOLOR.Properties;
using System.Runtime.InteropServices;
using System.Windows.Media;
using System.Windows.Interop;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;

namespace SYNOLOR
{
    /// <summary>
    /// SplashScreen.xaml 的交互逻辑
    /// </summary>
    public partial class SplashScreen : MetroWindow
    {

        /// <summary>
        /// Imported so each copied font can be given an entry under the fonts section of the
        /// Windows profile.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int WriteProfileString(string lpszSection, string lpszKeyName, string lpszString);

        /// <summary>
        /// Makes a font file usable in the current session; it is paired with the profile entry
        /// after each copy.
        /// </summary>
        [DllImport("gdi32")]
        public static extern int AddFontResource(string lpFileName);

        public SplashScreen()
        {
            // Set before any window is created, so the whole process renders without hardware
            // acceleration.
            RenderOptions.ProcessRenderMode = RenderMode.SoftwareOnly;//强制使用软件渲染模式

            //获取当前服务器只允许打开一个窗口，如果检测到有相同的进程，则关闭当前进程
            Process process = Process.GetCurrentProcess();

            // Processes are matched first by name, then by Id to skip this process, then by full
            // executable path, so a copy started from another folder does not count.
            foreach (Process p in Process.GetProcessesByName(process.ProcessName))
            {
                if (p.Id != process.Id)
                {
                    if (p.MainModule.FileName == process.MainModule.FileName)
                    {
                        System.Windows.MessageBox.Show("程序已经运行！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);

                        // Exits before InitializeComponent, so no window of this copy is shown.
                        System.Environment.Exit(0);

                    }
                }
            }
            InitializeComponent();
            initContent();
            // Runs on every start, before the first-run branch; print_Click writes its document
            // copies into StringUtils.tmpDic().
            StringUtils.tmpDicDelete();//删除临时文件夹

            string currentPath = AppDomain.CurrentDomain.BaseDirectory;
            string fontsPath = Environment.GetEnvironmentVariable("windir") + "/Fonts";
            // startup.txt is the only first-run marker: while it is missing, the font setup and
            // restart below run on each start.
            FileInfo startupFile = new FileInfo(currentPath + "startup.txt");
            if (!startupFile.Exists)
            {
                //拷贝字体到Fonts文件夹
                try
                {
                    // Each copy and each registration sits in its own try with an empty catch, so
                    // an existing target file or denied access skips that step and the following
                    // steps still run.
                    System.IO.File.Copy(currentPath + "assets/字体文件/Wingdings 2.TTF", fontsPath + "/Wingdings 2.TTF");
                }
                catch (Exception ex)
                {

                }
                try
                {
                    AddFontResource(fontsPath + "/Wingdings 2.TTF");
                    // The key is the file name without extension plus (TrueType), and the value is
                    // the bare file name; both are taken from the bundled asset path, not the
                    // Fonts copy.
                    WriteProfileString("fonts", Path.GetFileNameWithoutExtension(currentPath + "assets/字体文件/Wingdings 2.TTF") + "(TrueType)", Path.GetFileName(currentPath + "assets/字体文件/Wingdings 2.TTF"));
                }
                catch (Exception ex)
                {

                }
                try
                {
                    System.IO.File.Copy(currentPath + "assets/字体文件/msyh.ttf", fontsPath + "/msyh.ttf");
                }
                catch (Exception ex)
                {

                }
                try
                {
                    AddFontResource(fontsPath + "/msyh.ttf");
                    WriteProfileString("fonts", Path.GetFileNameWithoutExtension(currentPath + "assets/字体文件/msyh.ttf") + "(TrueType)", Path.GetFileName(currentPath + "assets/字体文件/msyh.ttf"));
                }
                catch (Exception ex)
                {

                }
                // The marker is created whether or not the font steps succeeded, so the setup does
                // not run again on the next start.
                startupFile.Create().Close();
                //关闭重启
                System.Windows.Application.Current.Shutdown();
                // Shutdown only takes effect after this constructor returns, which would leave this
                // process running while the new copy starts; so it is ended right after the Windows
                // Forms restart, before the single-copy check in the new copy can see it.
                Thread.Sleep(2000);
                System.Windows.Forms.Application.Restart();
                System.Environment.Exit(0);
            }

        }

        /// <summary>
        /// 初始化规则内容
        /// </summary>
        private void initContent()
        {
            // The XPS package is opened read-only from the path held in the resource readContent,
            // and its fixed document sequence is shown in the viewer, scaled to the viewer's
            // width.
            XpsDocument doc = new XpsDocument(Properties.Resources.readContent, System.IO.FileAccess.Read);
            readContent.Document = doc.GetFixedDocumentSequence();
            readContent.FitToWidth();
        }

        /// <summary>
        /// Checking the acknowledgement box is the only way enter becomes enabled; unchecking it
        /// disables enter again.
        /// </summary>
        private void know_Checked(object sender, RoutedEventArgs e)
        {
            enter.IsEnabled = true;
        }

        private void know_Unchecked(object sender, RoutedEventArgs e)
        {
            enter.IsEnabled = false;
        }

        private void print_Click(object sender, RoutedEventArgs e)
        {
            // The file named by resource printContent1 is copied into the temp folder under a
            // fresh UUID name with a .doc extension, overwriting if needed, and that copy is
            // opened with its associated program.
            FileInfo mfile = new FileInfo(AppDomain.CurrentDomain.BaseDirectory + Properties.Resources.printContent1);
            FileInfo tmpFile = new FileInfo(StringUtils.tmpDic() + StringUtils.getUUID() + ".doc");
            mfile.CopyTo(tmpFile.FullName, true);
            System.Diagnostics.Process.Start(tmpFile.FullName);
        }

        private void enter_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
            // Reads the first cell of the first row from getLXBMLBID: the value -1 opens
            // NominaChannelWindow, and any other value opens HomeWindow at 1300 by 700. MainWindow
            // is set in both cases; AddCandidateControl casts App.Current.MainWindow to
            // HomeWindow.
            if (Sql.getLXBMLBID(DBUTils.getCon().CreateCommand()).Rows[0][0].ToString() == "-1")
            {
                NominaChannelWindow win = new NominaChannelWindow();

                System.Windows.Application.Current.MainWindow = win;
                win.Show();
            }
            else
            {
                HomeWindow win = new HomeWindow();

                System.Windows.Application.Current.MainWindow = win;
                win.Width = 1300;
                win.Height = 700;
                win.Show();
            }
        }
    }
}
