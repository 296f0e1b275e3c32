using System.Windows.Forms;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.Asplash
{
	/// <summary>
	/// The startup splash: an AsplashScreen shown by the main program's thread while it loads (one
	/// UI thread, as Mono's X11 driver needs), with the load progress in a bar along its bottom edge.
	/// </summary>
	public static class Splash
	{
		private static AsplashScreen mySplash = null;
		private static ProgressBar myProgress = null;
		private static bool myIsPending = false;
		private static bool myIsDemo = false;

		private delegate void SplashChange(AsplashScreen splash, ProgressBar progress);

		/// <summary>
		/// Asks for the splash. Its text is built from the preferences, which the main window makes
		/// before its Load, so until they exist the request waits for the next progress call. The
		/// trial state comes later, from SetSplashScreenText.
		/// </summary>
		public static void ShowSplashScreen(bool isDemo)
		{
			myIsDemo = isDemo;
			myIsPending = true;
			StartPending();
		}

		public static void SetSplashScreenProgress(int progress)
		{
			StartPending();
			Post(delegate(AsplashScreen splash, ProgressBar bar) { bar.Value = progress; });
		}

		/// <summary>
		/// Shows the trial days left, the expiry or the serial number, once the registration check
		/// has given them. Builds not marked non-beta keep the text red. The OEM suffix reaches the
		/// text through the preferences, which hold the same value.
		/// </summary>
		public static void SetSplashScreenText(bool isDemo, bool isNonBeta, int daysLeft, string oemSuffix)
		{
			Post(delegate(AsplashScreen splash, ProgressBar bar)
			{
				splash.IsDemo = isDemo;
				splash.DaysLeft = daysLeft;
				splash.FieldText = splash.GetFieldText();
				Control text = splash.Controls["richCopyright"];
				text.ForeColor = isNonBeta ? System.Drawing.Color.Black : System.Drawing.Color.Red;
				text.Text = splash.FieldText;
			});
		}

		public static void CloseSplashScreen()
		{
			myIsPending = false;
			Post(delegate(AsplashScreen splash, ProgressBar bar) { splash.Close(); });
		}

		/// <summary>
		/// Engineering mode is asked for by holding Ctrl and Shift down while the splash shows.
		/// </summary>
		public static bool GetIsEng()
		{
			return (Control.ModifierKeys & (Keys.Control | Keys.Shift)) == (Keys.Control | Keys.Shift);
		}

		private static void StartPending()
		{
			if (!myIsPending || Preferences.PrefsSingleton == null)
			{
				return;
			}
			myIsPending = false;
			AsplashScreen splash = new AsplashScreen(myIsDemo, 0);
			ProgressBar progress = new ProgressBar();
			progress.SetBounds(0, splash.ClientSize.Height - 4, splash.ClientSize.Width, 4);
			splash.Controls.Add(progress);
			progress.BringToFront();
			splash.FormClosed += delegate { mySplash = null; };
			splash.Show();
			splash.Update();
			mySplash = splash;
			myProgress = progress;
		}

		/// <summary>
		/// Runs a change on the splash and repaints it; once the splash has closed, changes are
		/// dropped.
		/// </summary>
		private static void Post(SplashChange change)
		{
			AsplashScreen splash = mySplash;
			if (splash != null && !splash.IsDisposed)
			{
				change(splash, myProgress);
				splash.Update();
			}
		}
	}
}
