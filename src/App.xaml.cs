/*
 * Rebuilds the application's merged resource dictionaries from MahApps.Metro styles at startup,
 * using the background and skin names stored in AppConfig.CurrentConfig. ChangeStyle is public, so
 * other code can switch the theme at runtime, and each call clears and reloads every dictionary.
 */
using System;
using System.Windows;

namespace SYNOLOR
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Applies the saved background and skin before the first window opens.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            ChangeStyle(AppConfig.CurrentConfig.Background, AppConfig.CurrentConfig.Skin);
        }

        public void ChangeStyle(String background, string skin)
        {
            // Clearing first also drops any dictionary merged elsewhere. Later merged dictionaries
            // override earlier ones, so where both accent files define the same key, the
            // background file added last wins.
            this.Resources.MergedDictionaries.Clear();
            ResourceDictionary res = new ResourceDictionary();
            res.Source = new Uri("pack://application:,,,/MahApps.Metro;component/Styles/Controls.xaml");
            this.Resources.MergedDictionaries.Add(res);
            res = new ResourceDictionary();
            res.Source = new Uri("pack://application:,,,/MahApps.Metro;component/Styles/Fonts.xaml");
            this.Resources.MergedDictionaries.Add(res);
            res = new ResourceDictionary();
            res.Source = new Uri("pack://application:,,,/MahApps.Metro;component/Styles/Colors.xaml");
            this.Resources.MergedDictionaries.Add(res);
            res = new ResourceDictionary();
            // Both skin and background are file names under Styles/Accents, and an unknown name
            // makes loading the dictionary throw.
            res.Source = new Uri("pack://application:,,,/MahApps.Metro;component/Styles/Accents/" + skin + ".xaml");
            this.Resources.MergedDictionaries.Add(res);
            res = new ResourceDictionary();
            res.Source = new Uri("pack://application:,,,/MahApps.Metro;component/Styles/Accents/" + background + ".xaml");
            this.Resources.MergedDictionaries.Add(res);
        }
    }
}
