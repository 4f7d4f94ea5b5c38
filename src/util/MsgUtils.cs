/*
 * Static helpers that show message dialogs through MyCustomDialog and switch the main window on
 * and off through the WPF dispatcher. The window is read from Application.Current.MainWindow once,
 * when the class is first initialized, and every dispatcher call goes through that instance. The
 * enable helpers and showMyInfo queue their work asynchronously, while the confirm helpers call
 * MyCustomDialog.Show on the caller's thread and return its result.
 */
using SYNOLOR.util.message;
using System;
using System.Windows;

namespace SYNOLOR.util
{
    class MsgUtils
    {
        /// <summary>
        /// This is captured at type initialization, so a later change of MainWindow is not seen
        /// here.
        /// </summary>
        public static Window window = Application.Current.MainWindow;
        public static MyCustomDialog.MyCustomMessageBoxResult OK = MyCustomDialog.MyCustomMessageBoxResult.OK;
        public static MyCustomDialog.MyCustomMessageBoxResult Cancel = MyCustomDialog.MyCustomMessageBoxResult.Cancel;

        public static MyCustomDialog.MyCustomMessageImage INFO = MyCustomDialog.MyCustomMessageImage.Info;
        public static MyCustomDialog.MyCustomMessageImage SUCCESS = MyCustomDialog.MyCustomMessageImage.Success;
        public static MyCustomDialog.MyCustomMessageImage ERROR = MyCustomDialog.MyCustomMessageImage.Error;

        /// <summary>
        /// BeginInvoke returns at once, so the window may still be enabled when this method
        /// returns.
        /// </summary>
        public static void enableFalse() {
            window.Dispatcher.BeginInvoke(new Action(() =>
            {
                window.IsEnabled = false;
            }));
        }

        public static void enableTrue()
        {
            window.Dispatcher.BeginInvoke(new Action(() =>
            {
                window.IsEnabled = true;
            }));
        }

        /**
        * 显示自定义提示（单个按钮）
        */
        public static void showMyInfo(string msg, MyCustomDialog.MyCustomMessageImage type)
        {
            // Re-enabling is queued before the dialog, and the dispatcher runs both in that order
            // because they share the default priority.
            enableTrue();
            window.Dispatcher.BeginInvoke(new Action(() =>
            {
                MyCustomDialog.Show(msg + "!",
                       MyCustomDialog.MyCustomMessageBoxButton.OK,
                       type);
            }));

        }
        /**
        * 显示自定义提示（两个按钮）
        */
        public static MyCustomDialog.MyCustomMessageBoxResult showMyConfirm(string msg)
        {
            // A question mark is appended and OK and Cancel are shown; compare the result with the
            // OK and Cancel fields above.
            return MyCustomDialog.Show(msg + "?",
                   MyCustomDialog.MyCustomMessageBoxButton.OKCancel,
                   MyCustomDialog.MyCustomMessageImage.Info);


        }

        public static MyCustomDialog.MyCustomMessageBoxResult showMyOkConfirm(string msg)
        {
            // This appends a full-width exclamation mark, unlike showMyInfo, and returns the
            // button result directly.
            return MyCustomDialog.Show(msg + "！",
                   MyCustomDialog.MyCustomMessageBoxButton.OK,
                   MyCustomDialog.MyCustomMessageImage.Info);
        }

        public static void closeWindow()
        {
            MyCustomDialog.close();
        }
    }
}
