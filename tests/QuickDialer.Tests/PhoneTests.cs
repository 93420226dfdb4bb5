/*
 * Runs the QuickDialer app on a scripted Handset and checks the text it prints to the console
 * after each gesture. Each test gets a new instance: the constructor wipes the app's isolated
 * storage, sends Console output to a StringWriter and starts the app, and Dispose closes the
 * handset and clears PHONE_THEME. Do clears the captured text before every gesture, so only the
 * last gesture's output comes back, while Start returns everything printed during start-up. Tests
 * that restart call Close then Start, which keeps storage and so the remembered contact.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Threading;
using Microsoft.Phone;
using Microsoft.Phone.UserData;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuickDialer.Tests
{
	/// <summary>
	/// Drives the app on the stand-in phone with the sample contacts of stubs/Phone.
	/// </summary>
	public class PhoneTests : IDisposable
	{
		/// <summary>
		/// Console.SetOut is process-wide, so this capture depends on the assembly attribute that
		/// runs tests one at a time.
		/// </summary>
		readonly StringWriter output = new StringWriter();
		Handset phone;

		public PhoneTests()
		{
			// Removing the store drops any contact remembered by an earlier test, so
			// LoadExtendedContact starts out null, as the SMS test asserts.
			IsolatedStorageFile.GetUserStoreForApplication().Remove();
			Console.SetOut(output);
			Start();
		}

		public void Dispose()
		{
			phone.Close();
			Environment.SetEnvironmentVariable("PHONE_THEME", null);
		}

		string Start()
		{
			output.GetStringBuilder().Clear();
			phone = new Handset(new App().RootFrame);
			phone.Start();
			// Waits up to 10 seconds for contact loading to set SharedData.myContacts; on timeout
			// SpinUntil returns false and the test still goes on with whatever was printed.
			SpinWait.SpinUntil(() => SharedData.myContacts != null, 10000);
			return output.ToString();
		}

		/// <summary>
		/// Does the gestures and returns what the phone printed for the last one.
		/// </summary>
		string Do(params string[] gestures)
		{
			foreach (var gesture in gestures)
			{
				// Clearing inside the loop discards the output of every gesture but the last.
				output.GetStringBuilder().Clear();
				phone.Do(gesture);
			}
			return output.ToString();
		}

		/// <summary>
		/// Lines("a", "b") gives "a" newline "b" newline, so each expected line, the last included,
		/// ends like a printed line.
		/// </summary>
		static string Lines(params string[] lines) => string.Join(Environment.NewLine, lines) + Environment.NewLine;

		[Theory]
		[InlineData(null, "[] #FFFFFFFF on #FF000000 focused", "bar: 拨打 (call_light.png) | 保存 (appbar.dark.save.rest.png) | 关于 (MB_info3.png)")]
		[InlineData("light", "[] #FF000000 on #FFFFFFFF focused", "bar: 拨打 (call_dark.png) | 保存 (appbar.save.rest.png) | 关于 (MB_0011_info3.png)")]
		public void OpensTheMainPageInTheTheme(string theme, string box, string bar)
		{
			// The constructor's handset is closed first so the theme set next takes effect on a
			// fresh start.
			phone.Close();
			Environment.SetEnvironmentVariable("PHONE_THEME", theme);
			Assert.Equal(Lines("== MainPage", "快速拨号", box, "0 个匹配的号码", bar), Start());
		}

		[Fact]
		public void TypedDigitsListEachContactsFirstMatchingNumber()
		{
			Assert.Contains(Lines(
				"[1234] #FFFFFFFF on #FF000000 focused Cancel.png",
				"call_light.png",
				"3 个匹配的号码",
				"0: 张三 | 138 | 1234 | 5678 | 短信",
				"1: 李四 | 010 | 1234 | 5600",
				"2: [picture] | 王五 | 137 | 1234 | 0000 | 短信"), Do("type 1234"));
		}

		[Fact]
		public void NoMatchEmptiesTheList()
		{
			Do("type 1234");
			// The box now holds 12349, which no sample number contains.
			var screen = Do("type 9");
			Assert.Contains(Lines("call_light.png", "0 个匹配的号码", "bar: 拨打 (call_light.png) | 保存 (appbar.dark.save.rest.png) | 关于 (MB_info3.png)"), screen);
		}

		[Fact]
		public void ActionIconClearsTheBoxAndListsEveryContactsFirstNumber()
		{
			Do("type 1234");
			Assert.Contains(Lines(
				"[] #FFFFFFFF on #FF000000 focused",
				"4 个匹配的号码",
				"0: 张三 |  |  | 02088776655",
				"1: 李四 |  |  | 01012345600",
				"2: [picture] | 王五 |  |  | 13712340000 | 短信",
				"3: 赵六 |  |  | 15900000000 | 短信"), Do("icon"));
		}

		[Fact]
		public void TappingARowCallsItAndRemembersIt()
		{
			Assert.StartsWith("PhoneCallTask: 王五 13712340000" + Environment.NewLine, Do("type 1234", "row 2"));
			Assert.Equal("13712340000", App.myActions.LoadExtendedContact().PhoneNumber);
		}

		[Fact]
		public void TouchingTheSmsMarkTextsAMobileRowOnceWithoutRememberingIt()
		{
			Assert.StartsWith("SmsComposeTask: 13812345678 " + Environment.NewLine, Do("type 1234", "row 0 sPanelSMS"));
			// Still null: texting does not store the row, and storage was wiped in the
			// constructor.
			Assert.Null(App.myActions.LoadExtendedContact());
			Assert.StartsWith("PhoneCallTask: 张三 13812345678" + Environment.NewLine, Do("row 0"));
			// Row 1 shows no SMS mark, so the same touch falls through to a call.
			Assert.StartsWith("PhoneCallTask: 李四 01012345600" + Environment.NewLine, Do("row 1 sPanelSMS"));
		}

		[Fact]
		public void ContextMenuItemsActOnTheirRow()
		{
			Assert.StartsWith("PhoneCallTask: 李四 01012345600" + Environment.NewLine, Do("type 1234", "menu 1 拨打电话"));
			Assert.Equal("李四", App.myActions.LoadExtendedContact().DisplayName);
			Assert.StartsWith("SmsComposeTask: 13712340000 " + Environment.NewLine, Do("menu 2 发送短信"));
			Assert.StartsWith("Clipboard: 13812345678" + Environment.NewLine, Do("menu 0 复制号码"));
		}

		[Fact]
		public void TypedNumbersOfThreeCharactersOrMoreAreCalledAndRemembered()
		{
			// A typed number is stored with kind Mobile here and Work for 110 below.
			Assert.StartsWith("PhoneCallTask: 13800138000 13800138000" + Environment.NewLine, Do("type 13800138000", "tap imageOK"));
			Assert.Equal(PhoneNumberKind.Mobile, App.myActions.LoadExtendedContact().NumberKind);
			Assert.StartsWith("PhoneCallTask: 110 110" + Environment.NewLine, Do("icon", "type 110", "bar 拨打"));
			Assert.Equal(PhoneNumberKind.Work, App.myActions.LoadExtendedContact().NumberKind);
			// Two characters are too few to call, so the page just redraws and the stored number
			// stays 110.
			Assert.StartsWith("== MainPage", Do("icon", "type 12", "tap imageOK"));
			Assert.Equal("110", App.myActions.LoadExtendedContact().PhoneNumber);
		}

		[Fact]
		public void TheLastCalledContactIsListedOnTheNextStart()
		{
			Do("type 13800138000", "tap imageOK");
			phone.Close();
			// After a restart the remembered number is the only row, even with no match count.
			Assert.Contains(Lines("0 个匹配的号码", "0: 13800138000 |  |  |  | 短信"), Start());
			Do("type 1234", "row 2");
			phone.Close();
			Assert.Contains(Lines("0 个匹配的号码", "0: 王五 | 137 | 1234 | 0000 | 短信"), Start());
		}

		[Fact]
		public void SaveShowsTheTaskForTheTrimmedNumberThenItsResult()
		{
			// The spaces around the typed number are trimmed; input of only spaces shows no task.
			Assert.StartsWith(Lines("SavePhoneNumberTask: 13912345678", "MessageBox: 成功 电话号码保存成功"), Do("type  13912345678 ", "bar 保存"));
			Assert.StartsWith("== MainPage", Do("icon", "type  ", "bar 保存"));
		}

		[Fact]
		public void AboutPageSendsFourFeedbackEmailsAndGoesBack()
		{
			Assert.StartsWith("== AboutPage", Do("bar 关于"));
			Assert.StartsWith("MessageBox: 请填写邮件内容，谢谢支持！", Do("tap btnSend"));
			Assert.Contains("[] #FFFFFFFF on #FF000000 focused", Do("tap tBoxContent"));
			Assert.StartsWith("EmailComposeTask: feedback@mail.example 快速拨号使用者 很好用" + Environment.NewLine, Do("type  很好用 ", "tap btnSend"));
			// Three more sends make four emails in all; the fifth below is refused.
			Assert.StartsWith("EmailComposeTask", Do("tap btnSend", "tap btnSend", "tap btnSend"));
			Assert.StartsWith("MessageBox: 发送次数过多，请退出系统后重新发送，谢谢支持！", Do("tap btnSend"));
			Assert.StartsWith("== MainPage", Do("back"));
		}
	}
}
