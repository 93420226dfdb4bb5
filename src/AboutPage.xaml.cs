/*
 * Feedback page: the send button checks a send counter and the trimmed text, then opens the
 * phone's e-mail composer with that text as the body. Focusing the text box gives it white text on
 * a black background.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;

namespace QuickDialer
{
	public partial class AboutPage : PhoneApplicationPage
	{
		// Constructor
		public AboutPage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Static, so it is shared by every AboutPage instance and is never reset while the process
		/// runs. With the check below, four sends are allowed and the fifth is refused.
		/// </summary>
		static int iCount = 0;
		private void btnSend_Click(object sender, RoutedEventArgs e)
		{
			if (iCount > 3)
			{
				MessageBox.Show("发送次数过多，请退出系统后重新发送，谢谢支持！");
				return;
			}
			// The trimmed text is written back into the box, so input made only of whitespace
			// counts as empty.
			this.tBoxContent.Text = this.tBoxContent.Text.Trim();
			if (string.IsNullOrEmpty(this.tBoxContent.Text))
			{
				MessageBox.Show("请填写邮件内容，谢谢支持！");
				return;
			}
			iCount++;
			var emailComposeTask = new EmailComposeTask();
			emailComposeTask.Body = this.tBoxContent.Text;
			emailComposeTask.Subject = "快速拨号使用者";
			emailComposeTask.To = "feedback@mail.example";
			emailComposeTask.Show();
			this.Dispatcher.BeginInvoke(new Action(() => { }));
		}

		private void tBoxContent_GotFocus(object sender, RoutedEventArgs e)
		{
			var textBox = sender as TextBox;
			textBox.Background = new SolidColorBrush(Colors.Black);
			textBox.Foreground = new SolidColorBrush(Colors.White);
		}
	}
}
