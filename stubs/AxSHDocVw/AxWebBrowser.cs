// Stand-in for AxSHDocVw.AxWebBrowser (the web browser ActiveX, a host program): a plain control that keeps
// the address it was sent, shows it, keeps the back/forward history and raises the navigation events.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using SHDocVw;

namespace AxSHDocVw
{
	public delegate void DWebBrowserEvents2_BeforeNavigate2EventHandler(object sender, DWebBrowserEvents2_BeforeNavigate2Event e);
	public delegate void DWebBrowserEvents2_NavigateComplete2EventHandler(object sender, DWebBrowserEvents2_NavigateComplete2Event e);
	public delegate void DWebBrowserEvents2_NavigateErrorEventHandler(object sender, DWebBrowserEvents2_NavigateErrorEvent e);
	public delegate void DWebBrowserEvents2_CommandStateChangeEventHandler(object sender, DWebBrowserEvents2_CommandStateChangeEvent e);

	public class DWebBrowserEvents2_BeforeNavigate2Event { }
	public class DWebBrowserEvents2_NavigateComplete2Event { }
	public class DWebBrowserEvents2_NavigateErrorEvent { }

	public class DWebBrowserEvents2_CommandStateChangeEvent
	{
		public int command;
		public bool enable;

		public DWebBrowserEvents2_CommandStateChangeEvent(int command, bool enable)
		{
			this.command = command;
			this.enable = enable;
		}
	}

	public class AxWebBrowser : Label, ISupportInitialize
	{
		private readonly List<string> history = new List<string>();
		private int current = -1;

		public event DWebBrowserEvents2_BeforeNavigate2EventHandler BeforeNavigate2;
		public event DWebBrowserEvents2_NavigateComplete2EventHandler NavigateComplete2;
		public event DWebBrowserEvents2_NavigateErrorEventHandler NavigateError;
		public event DWebBrowserEvents2_CommandStateChangeEventHandler CommandStateChange;

		public ContainerControl ContainingControl { get; set; }
		public AxHost.State OcxState { get; set; }

		public void BeginInit() { }
		public void EndInit() { }

		/// <summary>A file address that does not exist raises NavigateError; any other address is shown.</summary>
		public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			BeforeNavigate2?.Invoke(this, new DWebBrowserEvents2_BeforeNavigate2Event());
			Uri uri;
			string path = Uri.TryCreate(URL, UriKind.Absolute, out uri) && uri.IsFile ? uri.LocalPath : null;
			if (path != null && !File.Exists(path) && !Directory.Exists(path))
			{
				NavigateError?.Invoke(this, new DWebBrowserEvents2_NavigateErrorEvent());
				return;
			}
			history.RemoveRange(current + 1, history.Count - current - 1);
			history.Add(URL);
			ShowEntry(history.Count - 1);
		}

		public void GoBack() { if (current > 0) ShowEntry(current - 1); }
		public void GoForward() { if (current < history.Count - 1) ShowEntry(current + 1); }

		/// <summary>No home or search page is set up here, so both show a blank page.</summary>
		public void GoHome() { Go("about:blank"); }
		public void GoSearch() { Go("about:blank"); }

		/// <summary>Pages are shown at once, so there is never a download to stop.</summary>
		public void Stop() { }

		public void Refresh2(ref object Level) { Refresh(); }

		private void Go(string url)
		{
			object none = null;
			Navigate(url, ref none, ref none, ref none, ref none);
		}

		private void ShowEntry(int index)
		{
			current = index;
			Text = history[index];
			NavigateComplete2?.Invoke(this, new DWebBrowserEvents2_NavigateComplete2Event());
			CommandStateChange?.Invoke(this, new DWebBrowserEvents2_CommandStateChangeEvent((int)CommandStateChangeConstants.CSC_NAVIGATEFORWARD, current < history.Count - 1));
			CommandStateChange?.Invoke(this, new DWebBrowserEvents2_CommandStateChangeEvent((int)CommandStateChangeConstants.CSC_NAVIGATEBACK, current > 0));
		}
	}
}
