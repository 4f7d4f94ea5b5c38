/*
 * Modal message box shown over the main window. Show wraps the main window's content in a Grid
 * together with a half-transparent black overlay, opens the dialog with the chosen icon and
 * buttons, and blocks until it closes. Either button, or the static close, takes the original
 * content back out of that Grid and puts it back as the window content before closing. The static
 * window field records the open dialog so that close can reach it, and Show clears it once the
 * dialog has closed.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SYNOLOR.util.message {
	/// <summary>
	/// MyCustomDialog.xaml 的交互逻辑
	/// </summary>
	public partial class MyCustomDialog : System.Windows.Window {
		public enum MyCustomMessageBoxResult {
			OK = 1,
			Cancel = 2
		}

		/// <summary>
		/// Shown through the binding set up in the constructor and renewed in Show.
		/// </summary>
		public string MessageBoxText { get; set; }

		public Visibility OkButtonVisibility { get; set; }

		public Visibility CancelButtonVisibility { get; set; }

		public Visibility infoVisible { get; set; }

		public Visibility successVisible { get; set; }

		public Visibility errorVisible { get; set; }

		public enum MyCustomMessageBoxButton {
			OK, OKCancel
		}

		public enum MyCustomMessageImage {
			Info, Success, Error
		}

		/// <summary>
		/// Left at its default of 0, which is neither OK nor Cancel, when the dialog is closed
		/// without a button.
		/// </summary>
		public MyCustomMessageBoxResult Result { get; set; }

		public MyCustomDialog() {
			InitializeComponent();
			// Binds the XAML to this instance; all the visibilities below start Collapsed, and
			// Show turns on one icon and the buttons it needs.
			this.DataContext = this;
			this.OkButtonVisibility = Visibility.Collapsed;
			this.CancelButtonVisibility = Visibility.Collapsed;
			this.infoVisible = Visibility.Collapsed;
			this.successVisible = Visibility.Collapsed;
			this.errorVisible = Visibility.Collapsed;
		}

		private void OkButton_Click(object sender, RoutedEventArgs e) {
			Result = MyCustomMessageBoxResult.OK;
			Grid gridcontent = Owner.Content as Grid;
			// Index 0 is the original content, because Show adds it to the wrapper Grid before the
			// overlay.
			UIElement content = VisualTreeHelper.GetChild(gridcontent, 0) as UIElement;
			// Detaches the content from the wrapper first, because a WPF element can have only one
			// parent at a time.
			gridcontent.Children.Remove(content);

			Owner.Content = content;
			Close();
		}

		private void CancelButton_Click(object sender, RoutedEventArgs e) {
			Result = MyCustomMessageBoxResult.Cancel;
			Grid gridcontent = Owner.Content as Grid;
			UIElement content = VisualTreeHelper.GetChild(gridcontent, 0) as UIElement;
			gridcontent.Children.Remove(content);

			Owner.Content = content;
			Close();
		}

		/// <summary>
		/// Holds only the most recent dialog; a second Show call replaces it.
		/// </summary>
		static MyCustomDialog window;

		/// <summary>
		/// Does nothing unless a dialog opened by Show is still open, because Show sets the field
		/// back to null after ShowDialog returns.
		/// </summary>
		public static void close() {
			if (window != null) {
				Grid gridcontent = window.Owner.Content as Grid;
				UIElement content = VisualTreeHelper.GetChild(gridcontent, 0) as UIElement;
				gridcontent.Children.Remove(content);

				window.Owner.Content = content;
				window.Close();
			}
		}

		public static MyCustomMessageBoxResult Show(string messageBoxText,
										  MyCustomMessageBoxButton
										  messageBoxButton,
										  MyCustomMessageImage messageImage) {
			window = new MyCustomDialog();
			window.Topmost = true;
			// Show expects the main window to be a MetroWindow, because mainWindow is used below
			// without a null check.
			var mainWindow = Application.Current.MainWindow as MahApps.Metro.Controls.MetroWindow;
			window.Owner = Application.Current.MainWindow;
			window.MessageBoxText = messageBoxText;
			switch (messageImage) {
				case MyCustomMessageImage.Info:
					window.infoVisible = Visibility.Visible;
					break;
				case MyCustomMessageImage.Success:
					window.successVisible = Visibility.Visible;
					break;
				case MyCustomMessageImage.Error:
					window.errorVisible = Visibility.Visible;
					break;
				default:
					window.infoVisible = Visibility.Visible;
					break;
			}

			Grid grid = new Grid();
			// Alpha 128 of 255 makes the overlay about 50% opaque black over the dimmed content.
			grid.Background = new SolidColorBrush(Color.FromArgb(128, 0, 0, 0));
			UIElement content = window.Owner.Content as UIElement;
			// Clears the window's content first so that the element can be added to the new Grid.
			mainWindow.Content = null;
			Grid gridcontent = new Grid();
			gridcontent.Children.Add(content);
			gridcontent.Children.Add(grid);

			mainWindow.Content = gridcontent;

			window.Owner = mainWindow;
			switch (messageBoxButton) {
				case MyCustomMessageBoxButton.OK:
					window.OkButtonVisibility = Visibility.Visible;
					break;
				case MyCustomMessageBoxButton.OKCancel:
					window.OkButtonVisibility = Visibility.Visible;
					window.CancelButtonVisibility = Visibility.Visible;
					break;
				default:
					window.OkButtonVisibility = Visibility.Visible;
					break;
			}
			// Re-bound so the dialog shows the values set above; the properties raise no change notification.
			window.DataContext = null;
			window.DataContext = window;
			window.ShowDialog();
			// Closed without a button (title bar, Alt+F4): the buttons did not restore the content.
			if (mainWindow.Content == gridcontent) {
				gridcontent.Children.Remove(content);
				mainWindow.Content = content;
			}

			// This will hold the result based
			// on the button the user clicked
			MyCustomMessageBoxResult result = window.Result;
			// Clears the static field so that a later close call does nothing once this dialog has
			// finished.
			window = null;
			return result;
		}
	}
}
