/*
 * Application object: wires the unhandled-exception and navigation-failure handlers, which break
 * into an attached debugger, builds the root frame and creates the shared Actions instance used by
 * MainPage. The frame becomes visible only after its first navigation completes.
 */
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.IO.IsolatedStorage;


namespace QuickDialer
{
	public partial class App : Application
	{
		/// <summary>
		/// Created at the end of the App constructor. Its fields are all static, so the instance
		/// holds no state of its own, and the stored contact lives in Actions.mySettings.
		/// </summary>
		public static Actions myActions;



		/// <summary>
		/// 提供对 Silverlight 电话应用程序
		/// 根框架的轻松访问。
		/// </summary>
		/// <returns>应用程序的根框架。</returns>
		public PhoneApplicationFrame RootFrame { get; private set; }

		/// <summary>
		/// 构造函数
		/// </summary>
		public App()
		{
			// 全局处理未捕获的异常。
			UnhandledException += Application_UnhandledException;

			// 标准 Silverlight 初始化
			InitializeComponent();

			// 特定于电话的初始化
			InitializePhoneApplication();

			// 显示在调试期间图形分析信息。
			if (Debugger.IsAttached)
			{
				// 显示当前帧速率计数器。
				Application.Current.Host.Settings.EnableFrameRateCounter = true;

				// 防止屏幕在调试过程中锁定。
				PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
			}
			// Assigned after InitializePhoneApplication; MainPage's constructor reads it through
			// LoadExtendedContact.
			App.myActions = new Actions();
		}

		// 应用程序启动时(例如，从“开始”菜单启动)执行的代码
		// 此代码在重新激活应用程序时不执行
		private void Application_Launching(object sender, LaunchingEventArgs e)
		{
		}

		// 应用程序激活时(置于前台)执行的代码
		// 此代码在首次启动应用程序时不执行。
		private void Application_Activated(object sender, ActivatedEventArgs e)
		{
		}

		// 应用程序停用时(发送到后台)执行的代码
		// 此代码在应用程序关闭时不执行
		private void Application_Deactivated(object sender, DeactivatedEventArgs e)
		{
		}

		// 应用程序关闭时(例如，用户点击“后退”)执行的代码
		// 此代码在应用程序停用时不执行
		private void Application_Closing(object sender, ClosingEventArgs e)
		{
		}

		// 导航失败时执行的代码
		private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
		{
			if (Debugger.IsAttached)
			{
				// 导航已失败；强制中断
				Debugger.Break();
			}
		}

		// 出现未处理的异常时执行的代码
		private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
		{
			// Handled is not set, so without a debugger the platform's default handling of the
			// exception applies.
			if (Debugger.IsAttached)
			{
				// 出现未处理的异常；强制进入调试器
				Debugger.Break();
			}
		}

		#region 特定于电话的应用程序初始化

		// 避免对框架进行双重初始化
		private bool phoneApplicationInitialized = false;

		// 请勿在此方法中添加任何其他代码
		private void InitializePhoneApplication()
		{
			// A second call returns without creating another frame, so the Navigated and
			// NavigationFailed handlers stay attached only once.
			if (phoneApplicationInitialized)
				return;

			// 创建框架但先不将它设置为 RootVisual；这将使
			// 启动屏幕保持活动状态，直到应用程序准备好呈现。
			RootFrame = new PhoneApplicationFrame();
			// The handler removes itself when it runs, so RootVisual is assigned only on the first
			// Navigated event.
			RootFrame.Navigated += CompleteInitializePhoneApplication;

			// 处理导航失败
			RootFrame.NavigationFailed += RootFrame_NavigationFailed;

			// 确保我们不会再次初始化
			phoneApplicationInitialized = true;
		}

		// 请勿在此方法中添加任何其他代码
		private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
		{

			// 将 RootVisual 设置为允许呈现应用程序
			if (RootVisual != RootFrame)
				RootVisual = RootFrame;

			// 移除此处理程序，因为不再需要它
			RootFrame.Navigated -= CompleteInitializePhoneApplication;
		}

		#endregion
	}
}
