/*
 * Hosts the welcome view; its constructor only loads the layout defined in XAML.
 */
using System.Data.OleDb;
using System.Windows;
using System.Windows.Controls;
using SYNOLOR.entity;
using SYNOLOR.util;

namespace SYNOLOR.views
{
    /// <summary>
    /// WelcomeControl.xaml 的交互逻辑
    /// </summary>
    public partial class WelcomeControl : UserControl
    {
        public WelcomeControl()
        {
            InitializeComponent();
        }

        
    }
}
