/*
 * Modal password prompt: showDialog opens it owned by the main window, the buttons fill a Result
 * with a yes or no status and the typed password, and showDialog returns that same Result after
 * the window closes.
 */
using System.Windows;
using System.Windows.Controls;

namespace SYNOLOR.util.password {
	/// <summary>
	/// ConfirmPasswordWindow.xaml 的交互逻辑
	/// </summary>
	public partial class ConfirmPasswordWindow : Window {
		public static string yes = "yes";
		public static string no = "no";
		/// <summary>
		/// If the window is closed without a button, status and password both stay null.
		/// </summary>
		private Result result = new Result();//窗口返回结果

		/// <summary>
		/// 返回结果
		/// </summary>
		public class Result {
			//返回状态
			public string status { get; set; }
			//密码
			public string password { get; set; }
		}

		public ConfirmPasswordWindow() {
			this.InitializeComponent();
		}

		private void OkButton_Click(object sender, RoutedEventArgs e) {
			result.status = yes;
			result.password = this.password.Password;
			this.Close();
		}

		/// <summary>
		/// The password is not copied on cancel, so it stays null.
		/// </summary>
		private void CancelButton_Click(object sender, RoutedEventArgs e) {
			result.status = no;
			this.Close();
		}

		public static Result showDialog() {
			ConfirmPasswordWindow window = new ConfirmPasswordWindow();
			window.Owner = Application.Current.MainWindow;
			window.ShowDialog();
			return window.result;
		}
	}
}
