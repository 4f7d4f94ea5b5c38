/*
 * Runs the main window: the constructor deletes a startup.txt marker in the application base
 * directory, shows the clock and the database version, starts a one-second clock timer and a
 * one-shot timer, and loads WelcomeControl. A left-menu click goes to go2View, which clears all
 * highlights through clearColor, may block leaving an editing candidate list, swaps in a new view
 * and title, and stores the chosen index in flag so the matching listViewItems entry is
 * highlighted again. The four collapsible menu groups are toggled with setLeftOpen and
 * setLeftClose, and the group header handlers leave at most one group open. The theme and skin
 * buttons save AppConfig and restyle through App.ChangeStyle. Both close paths ask for
 * confirmation, then delete temporary data and end the process.
 */
using SYNOLOR.util;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace SYNOLOR
{
    /// <summary>
    /// HomeWindow.xaml 的交互逻辑
    /// </summary>
    public partial class HomeWindow : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// One-shot timer: change stops it on its first tick, so its work runs once, after the
        /// constructor has returned and the dispatcher is processing.
        /// </summary>
        private DispatcherTimer timer1;
        /// <summary>
        /// Menu items in index order; filled in the constructor, walked by clearColor and indexed
        /// by go2View through flag.
        /// </summary>
        private ListViewItem[] listViewItems = null;
        /// <summary>
        /// Index into listViewItems of the current view. It is -1 until a go2View case sets it.
        /// </summary>
        int flag = -1;
        public HomeWindow()
        {
            InitializeComponent();
            // The marker path is the base directory string joined to the file name. A failed
            // delete is only written to the console, so the window still opens.
            FileInfo fileInfo = new FileInfo(AppDomain.CurrentDomain.BaseDirectory + "startup.txt");
            if (fileInfo.Exists)
            {
                try
                {
                    fileInfo.Delete();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            // The array order is the index contract: position N must be the menu item whose
            // go2View case sets flag = N. clearColor walks the whole array, so adding a menu
            // item means extending this array and the switch together.
            listViewItems = new ListViewItem[] {lv0,lv1,lv2,lv3,lv4,lv5,lv6,lv7,lv8,lv9,lv10,lv11,lv12 };
            // Set once here so the label is not blank until the first one-second tick.
            time.Text = getCurrTimeStr();
            // The content height depends on Application.Current.MainWindow, which must already
            // exist when this runs.
            setSize();
            // The version comes from a database query, so opening the window needs a working
            // connection.
            version.Text = "软件版本：" + getCurrVersion();
            // This clock timer lives only in a local; once started it calls getCurrTime every
            // second on the UI thread.
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 1);
            timer.Tick += new EventHandler(getCurrTime);
            timer.Start();

            timer1 = new DispatcherTimer();
            // A zero interval makes the tick fire at the dispatcher's next opportunity, not at
            // once inside the constructor.
            timer1.Interval = new TimeSpan(0, 0, 0);
            timer1.Tick += new EventHandler(change);
            timer1.Start();
            // The welcome view stays until the first menu click replaces it.
            content.Content = new SYNOLOR.views.WelcomeControl();
        }
        /// <summary>
        /// 定时器执行方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void change(object sender, EventArgs e)
        {
            // Stopping first keeps this a single run; otherwise a zero-interval timer would fire
            // again and again.
            timer1.Stop();
            // The saved dark theme needs the left menu transparent, as RadioButton_Background_Click sets it.
            if (AppConfig.CurrentConfig.Background == "BaseDark")
            {
                // #00ffffff has alpha 00, so the menu background is fully transparent, as
                // RadioButton_Background_Click sets it for the dark theme.
                left.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#00ffffff"));
            }
        }
        /// <summary>
        /// 获取当前软件版本
        /// </summary>
        /// <returns></returns>
        private string getCurrVersion()
        {
            // Takes row 0, column 0 of the table from Sql.getVersion, run on a new command from
            // DBUTils.getCon(). If the table has no rows, Rows[0] throws, and since this is called
            // from the constructor, the window fails to build.
            return Sql.getVersion(DBUTils.getCon().CreateCommand()).Rows[0][0].ToString();
        }
        /// <summary>
        /// 定时器执行函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void getCurrTime(object sender,EventArgs e)
        {
            // DispatcherTimer ticks on the UI thread, so the TextBlock can be set directly with no
            // Dispatcher.Invoke.
            time.Text = getCurrTimeStr();
        }
        /// <summary>
        /// 获取当前时间字符串
        /// </summary>
        /// <returns></returns>
        private string getCurrTimeStr()
        {
            // The pattern gives a zero-padded date and a 24-hour time to the second, after the
            // fixed label prefix.
            return "当前时间:"+System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
        /// <summary>
        /// 设置tabControl内容区高度
        /// </summary>
        private void setSize()
        {
            // Uses the application's main window height, which is not necessarily this window's,
            // minus 32 units for the area above the content.
            content_outer.Height = System.Windows.Application.Current.MainWindow.ActualHeight - 32;
        }
        /// <summary>
        /// 退出时提示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HomeWindow_N_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only OK exits. The temporary data is deleted before Environment.Exit(0) ends the
            // whole process.
            if (MsgUtils.showMyConfirm("确认退出系统") == MsgUtils.OK)
            {
                StringUtils.tmpDicDelete();
                System.Environment.Exit(0);
            }
            else
            {
                // Any other answer cancels the close, and the window stays open.
                e.Cancel = true;
            }
        }
        /// <summary>
        /// 尺寸变化时修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HomeWindow_N_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The content height is recomputed on every resize, and the max/max1 icons follow the
            // state: max shows in Normal, max1 in Maximized or Minimized.
            setSize();
            if (this.WindowState == WindowState.Normal)
            {
                max1.Visibility = Visibility.Hidden;
                max.Visibility = Visibility.Visible;
            }
            else
            {
                max.Visibility = Visibility.Hidden;
                max1.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// 清除选中
        /// </summary>
        public void clearColor()
        {
            // Every item is unselected and made transparent, so a caller must highlight the wanted
            // item afterward, as go2View does.
            for (int i = 0; i < listViewItems.Length; i++)
            {
                listViewItems[i].IsSelected = false;
                (listViewItems[i].Content as TextBlock).Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("transparent"));
            }
        }
        /// <summary>
        /// 点击左侧菜单跳转至指定视图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void go2View(object sender, MouseButtonEventArgs e)
        {
            // Clearing first means that after the switch only one item, the one at flag, is
            // highlighted.
            clearColor();
            // Assumes the handler is attached only to ListViewItem elements whose Tag holds one of
            // the case strings below.
            ListViewItem listViewItem = sender as ListViewItem;
            // The guard applies only while the shown view is a CandidateListControl and that
            // class's static flag is 1. The || short-circuits, so clicking the candidate list item
            // itself never shows the prompt and only reselects it.
            if (content.Content is SYNOLOR.views.CandidateListControl && SYNOLOR.views.CandidateListControl.flag==1) {
                if (listViewItem.Tag.ToString()=="candidateList" || MsgUtils.showMyConfirm("确认离开信息编辑页面")==MsgUtils.Cancel){
                    // Staying on the list: the clicked item is unselected and lv1, index 1 for
                    // candidateList, is highlighted again before returning, so content and flag
                    // stay unchanged.
                    listViewItem.IsSelected = false;
                    lv1.IsSelected = true;
                    (lv1.Content as TextBlock).Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#0491FF"));
                    return;
                }
            }
            // The back-to-list button is hidden on every completed navigation. ToList_Click hides
            // it too.
            toList.Visibility = Visibility.Hidden;
            // Each case creates a new control, so nothing from an earlier visit to that view is
            // kept. For example, Tag "deptList" sets flag 3, loads DeptListControl, and then
            // listViewItems[3], which is lv3, is highlighted.
            switch (listViewItem.Tag as string)
            {
                
                case "addCandidate":
                    flag = 0;
                    content.Content = new SYNOLOR.views.AddCandidateControl();
                    title.Content = "新增候选人";
                    break;
                case "candidateList":
                    flag = 1;
                    content.Content = new SYNOLOR.views.CandidateListControl();
                    title.Content = "候选人列表/编辑候选人";
                    break;
                case "setting":
                    flag = 2;
                    content.Content = new SYNOLOR.views.NominaSettingControl();
                    title.Content = "提名设置";
                    break;
                case "deptList":
                    flag = 3;
                    content.Content = new SYNOLOR.views.DeptListControl();
                    title.Content = "学术团体、推荐部门（单位）列表";
                    break;
                case "deptInfo":
                    flag = 4;
                    content.Content = new SYNOLOR.views.DeptInfoControl();
                    title.Content = "遴选部门信息";
                    break;
                case "tmwyh":
                    flag = 5;
                    content.Content = new SYNOLOR.views.NominaWYHControl();
                    title.Content = "提名（推荐）委员会";
                    break;
                case "whyGroup":
                    flag = 6;
                    content.Content = new SYNOLOR.views.WyyGroupControl();
                    title.Content = "委员会分组";
                    break;
                case "opinion":
                    flag = 7;
                    content.Content = new SYNOLOR.views.NominaOpinionControl();
                    title.Content = "提名意见";
                    break;
                case "printList":
                    flag = 8;
                    content.Content = new SYNOLOR.views.PrintCandidateControl();
                    title.Content = "打印候选人名单";
                    break;
                case "printBook":
                    flag = 9;
                    content.Content = new SYNOLOR.views.PrintBookControl();
                    title.Content = "打印提名书";
                    break;
                case "data2Disk":
                    flag = 10;
                    content.Content = new SYNOLOR.views.Data2DiskControl();
                    title.Content = "数据存盘";
                    break;
                case "dataRead":
                    flag = 11;
                    content.Content = new SYNOLOR.views.DataReadControl();
                    title.Content = "数据读取";
                    break;
                case "dataCheck":
                    flag = 12;
                    content.Content = new SYNOLOR.views.DataCheckControl();
                    title.Content = "数据校验";
                    break;
                // An unknown Tag changes neither the content nor flag, so the item from the
                // previous navigation is highlighted again.
                default:
                    break;
            }
            // flag must match the array order fixed in the constructor, or the wrong item is
            // highlighted.
            listViewItems[flag].IsSelected = true;
            (listViewItems[flag].Content as TextBlock).Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#0491FF"));
        }
        /// <summary>
        /// 样式修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton_Background_Click(object sender, RoutedEventArgs e)
        {
            // The theme name is the text of the first Label in the button's StackPanel, for
            // example "BaseDark". That same text is stored in the config and passed to
            // ChangeStyle.
            Label content = ((sender as RadioButton).Content as StackPanel).Children[0] as Label;
            // Clicking the current theme does nothing. Save persists the choice, which change()
            // reads again on the next start.
            if (content.Content.ToString()!= AppConfig.CurrentConfig.Background)
            {
                AppConfig.CurrentConfig.Background = content.Content.ToString();
                AppConfig.CurrentConfig.Save();
                ((App)App.Current).ChangeStyle(AppConfig.CurrentConfig.Background, AppConfig.CurrentConfig.Skin);
                //改变左侧菜单颜色
                if (AppConfig.CurrentConfig.Background == "BaseDark")
                {
                    // The dark theme needs a transparent left menu, the same brush change()
                    // applies at startup.
                    left.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#00ffffff"));
                }
                else
                {
                    // Every other theme name gets a white left menu.
                    left.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("white"));
                }
            }
            
        }
        /// <summary>
        /// 修改皮肤
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton_Skin_Click(object sender, RoutedEventArgs e)
        {
            
            // The skin name is read from the same Label position used for the theme buttons.
            Label content = ((sender as RadioButton).Content as StackPanel).Children[0] as Label;
            if (content.Content.ToString() != AppConfig.CurrentConfig.Skin)
            {
                AppConfig.CurrentConfig.Skin = content.Content.ToString();
                AppConfig.CurrentConfig.Save();
                // The scroll offset is saved before ChangeStyle and restored after it, so the skin
                // list stays where the user clicked.
                double ofs = ScrollViewer_Skin.VerticalOffset;
                Console.WriteLine(AppConfig.CurrentConfig.Background);
                ((App)App.Current).ChangeStyle(AppConfig.CurrentConfig.Background, AppConfig.CurrentConfig.Skin);
                ScrollViewer_Skin.ScrollToVerticalOffset(ofs);
            }
        }
        /// <summary>
        /// 返回列表视图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToList_Click(object sender, RoutedEventArgs e)
        {
            // Loads a new candidate list without changing flag or the menu highlight.
            toList.Visibility = Visibility.Hidden;
            content.Content = new SYNOLOR.views.CandidateListControl();
        }
        /// <summary>
        /// 最小化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Min_Click(object sender, RoutedEventArgs e)
        {
            // The max/max1 icons are not changed here; HomeWindow_N_SizeChanged updates them for
            // non-Normal states.
            this.WindowState = WindowState.Minimized;
        }
        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Close_Click(object sender, RoutedEventArgs e)
        {
            // Same exit sequence as HomeWindow_N_Closing. Cancel simply returns, and the window
            // stays open.
            if (MsgUtils.showMyConfirm("确认退出系统") == MsgUtils.OK) {
                SYNOLOR.util.StringUtils.tmpDicDelete();
                System.Environment.Exit(0);
            }
        }
        /// <summary>
        /// 拖动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void drag(object sender, MouseButtonEventArgs e)
        {
            // DragMove only works while the left mouse button is down, so this handler must be
            // wired to a left-button-down event.
            this.DragMove();
        }
        /// <summary>
        /// 关闭左侧边框
        /// </summary>
        /// <param name="index"></param>
        public void setLeftClose(int index)
        {
            // Index 0 to 3 picks a group. A closed group shows its closed icon and hides its open
            // icon and item list. Any other index matches no case and changes nothing.
            switch (index)
            {
                case 0:
                    left0Close.Visibility = Visibility.Visible;
                    left0Open.Visibility = Visibility.Hidden;
                    left0List.Visibility = Visibility.Hidden;
                    break;
                case 1:
                    left1Close.Visibility = Visibility.Visible;
                    left1Open.Visibility = Visibility.Hidden;
                    left1List.Visibility = Visibility.Hidden;
                    break;
                case 2:
                    left2Close.Visibility = Visibility.Visible;
                    left2Open.Visibility = Visibility.Hidden;
                    left2List.Visibility = Visibility.Hidden;
                    break;
                case 3:
                    left3Close.Visibility = Visibility.Visible;
                    left3Open.Visibility = Visibility.Hidden;
                    left3List.Visibility = Visibility.Hidden;
                    break;
                
            }
        }
        /// <summary>
        /// 打开左侧边框
        /// </summary>
        /// <param name="index"></param>
        public void setLeftOpen(int index)
        {
            // Mirror of setLeftClose for the same indexes: the open icon and item list are shown
            // and the closed icon is hidden.
            switch (index)
            {
                case 0:
                    left0Close.Visibility = Visibility.Hidden;
                    left0Open.Visibility = Visibility.Visible;
                    left0List.Visibility = Visibility.Visible;
                    break;
                case 1:
                    left1Close.Visibility = Visibility.Hidden;
                    left1Open.Visibility = Visibility.Visible;
                    left1List.Visibility = Visibility.Visible;
                    break;
                case 2:
                    left2Close.Visibility = Visibility.Hidden;
                    left2Open.Visibility = Visibility.Visible;
                    left2List.Visibility = Visibility.Visible;
                    break;
                case 3:
                    left3Close.Visibility = Visibility.Hidden;
                    left3Open.Visibility = Visibility.Visible;
                    left3List.Visibility = Visibility.Visible;
                    break;

            }
        }

        private void Left0Menu_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Clicking an open group's header closes all four groups. Clicking a closed one opens
            // it and closes the rest. For example, with group 2 open, clicking header 0 opens
            // group 0 and closes groups 1 to 3.
            if (left0List.Visibility==Visibility.Visible)
            {
                setLeftClose(0);
                setLeftClose(1);
                setLeftClose(2);
                setLeftClose(3);
            }
            else
            {
                setLeftOpen(0);
                setLeftClose(1);
                setLeftClose(2);
                setLeftClose(3);
            }
        }

        /// <summary>
        /// Same accordion rule for group 1: an open group 1 closes all, otherwise group 1 opens
        /// alone.
        /// </summary>
        private void Left1Menu_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (left1List.Visibility == Visibility.Visible)
            {
                setLeftClose(0);
                setLeftClose(1);
                setLeftClose(2);
                setLeftClose(3);
            }
            else
            {
                setLeftOpen(1);
                setLeftClose(0);
                setLeftClose(2);
                setLeftClose(3);
            }
        }

        /// <summary>
        /// Same accordion rule for group 2, with groups 0, 1 and 3 closed when it opens.
        /// </summary>
        private void Left2Menu_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (left2List.Visibility == Visibility.Visible)
            {
                setLeftClose(0);
                setLeftClose(1);
                setLeftClose(2);
                setLeftClose(3);
            }
            else
            {
                setLeftOpen(2);
                setLeftClose(1);
                setLeftClose(0);
                setLeftClose(3);
            }
        }

        /// <summary>
        /// Same accordion rule for group 3, with groups 0, 1 and 2 closed when it opens.
        /// </summary>
        private void Left3Menu_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (left3List.Visibility == Visibility.Visible)
            {
                setLeftClose(0);
                setLeftClose(1);
                setLeftClose(2);
                setLeftClose(3);
            }
            else
            {
                setLeftOpen(3);
                setLeftClose(1);
                setLeftClose(2);
                setLeftClose(0);
            }
        }
        /// <summary>
        /// 鼠标悬停事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Left0Menu_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hover shows a hand cursor and the #FF667999 highlight. The matching MouseLeave
            // handler resets only the background.
            left0Menu.Cursor = Cursors.Hand;
            left0Menu.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF667999"));
        }
        /// <summary>
        /// 鼠标离开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Left0Menu_MouseLeave(object sender, MouseEventArgs e)
        {
            // Transparent lets the left panel's own background show through, whether white or
            // transparent for the dark theme.
            left0Menu.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("transparent"));
        }
        /// <summary>
        /// 鼠标悬停事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Left1Menu_MouseEnter(object sender, MouseEventArgs e)
        {
            // Same hover highlight as group 0, for the group 1 header.
            left1Menu.Cursor = Cursors.Hand;
            left1Menu.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF667999"));
        }
        /// <summary>
        /// 鼠标离开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Left1Menu_MouseLeave(object sender, MouseEventArgs e)
        {
            // Resets the group 1 header background when the pointer leaves.
            left1Menu.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("transparent"));
        }
        /// <summary>
        /// 鼠标悬停事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Left2Menu_MouseEnter(object sender, MouseEventArgs e)
        {
            // Same hover highlight as group 0, for the group 2 header.
            left2Menu.Cursor = Cursors.Hand;
            left2Menu.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF667999"));
        }
        /// <summary>
        /// 鼠标离开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Left2Menu_MouseLeave(object sender, MouseEventArgs e)
        {
            // Resets the group 2 header background when the pointer leaves.
            left2Menu.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("transparent"));
        }
        /// <summary>
        /// 鼠标悬停事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Left3Menu_MouseEnter(object sender, MouseEventArgs e)
        {
            // Same hover highlight as group 0, for the group 3 header.
            left3Menu.Cursor = Cursors.Hand;
            left3Menu.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF667999"));
        }
        /// <summary>
        /// 鼠标离开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Left3Menu_MouseLeave(object sender, MouseEventArgs e)
        {
            // Resets the group 3 header background when the pointer leaves.
            left3Menu.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("transparent"));
        }
        /// <summary>
        /// 最大化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Max_Click(object sender, RoutedEventArgs e)
        {
            // Toggles between Maximized and Normal and swaps the icons. A Minimized window counts
            // as not maximized and so becomes Maximized.
            if (this.WindowState == WindowState.Maximized)
            {
                this.WindowState = WindowState.Normal;
                max1.Visibility = Visibility.Hidden;
                max.Visibility = Visibility.Visible;
            }
            else
            { 
                this.WindowState = WindowState.Maximized;
                max.Visibility = Visibility.Hidden;
                max1.Visibility = Visibility.Visible;
            }
            
        }
    }
}
