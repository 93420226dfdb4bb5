/*
 * Static wrappers that open the platform's call, save-number and SMS composer tasks. Each method
 * fills its task from the arguments and shows it; only saving reports a result back, through a
 * message box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Tasks;
using Microsoft.Phone.Controls;

namespace QuickDialer
{
	public class AppTask
	{
		public static void MakePhoneCall(string name, string number)
		{
			// Numbers shorter than 3 characters after trimming are ignored without a call.
			if (number.Trim().Length < 3)
				return;
			var phoneCallTask = new PhoneCallTask();
			// A blank name falls back to the number: name "" with number "12345" shows "12345".
			// The number must not be null, because it is trimmed above.
			phoneCallTask.DisplayName = String.IsNullOrEmpty(name) ? number : name;
			phoneCallTask.PhoneNumber = number;
			phoneCallTask.Show();

		}
		public static void SavePhoneNumber(string number)
		{
			SavePhoneNumberTask spn = new SavePhoneNumberTask() { PhoneNumber = number };
			// The static handler runs when the save screen returns. TaskResult.OK shows a success
			// message, and any other result shows a failure message that includes the error's
			// text.
			spn.Completed += SavePhoneNumberTask_Completed;
			spn.Show();
		}
		static void SavePhoneNumberTask_Completed(object sender, TaskEventArgs e)
		{
			if (e.TaskResult == TaskResult.OK)
			{
				MessageBox.Show("电话号码保存成功", "成功", MessageBoxButton.OK);
			}
			else
			{
				MessageBox.Show("你电话号码：" + e.Error.Message + " 保存失败", "失败", MessageBoxButton.OK);
			}
		}
		public static void SendSMS(string number, string body)
		{
			var sms = new SmsComposeTask();
			sms.Body = body;
			sms.To = number;
			sms.Show();
		}
	}
}
