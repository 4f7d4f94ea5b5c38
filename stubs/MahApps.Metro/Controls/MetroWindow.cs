// A plain stand-in for MahApps.Metro's MetroWindow (the UI theme library is not available):
// a Window whose look follows the brushes of the theme dictionaries under Styles/.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
        /// <summary>False hides the system title bar, so the window draws its own.</summary>
        public static readonly DependencyProperty ShowTitleBarProperty = DependencyProperty.Register(
            "ShowTitleBar", typeof(bool), typeof(MetroWindow),
            new PropertyMetadata(true, (d, e) => ((Window)d).WindowStyle = (bool)e.NewValue ? WindowStyle.SingleBorderWindow : WindowStyle.None));

        public bool ShowTitleBar
        {
            get { return (bool)GetValue(ShowTitleBarProperty); }
            set { SetValue(ShowTitleBarProperty, value); }
        }

        public MetroWindow()
        {
            // The style comes from Styles/Controls.xaml once the application has merged it; until
            // then the window keeps the plain WPF look.
            SetResourceReference(StyleProperty, typeof(MetroWindow));
        }
    }
}
