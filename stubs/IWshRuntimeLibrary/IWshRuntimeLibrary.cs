// Stand-in for IWshRuntimeLibrary (Windows Script Host shortcuts): Save writes the shortcut as a plain text file
// at the path given, holding the target ("TargetPath=...").
using System.IO;

namespace IWshRuntimeLibrary
{
	public interface WshShell
	{
		object CreateShortcut(string PathLink);
	}

	public class WshShellClass : WshShell
	{
		public object CreateShortcut(string PathLink)
		{
			return new IWshShortcut(PathLink);
		}
	}

	public class IWshShortcut
	{
		private readonly string fullName;

		internal IWshShortcut(string pathLink) { fullName = pathLink; }

		public string TargetPath { get; set; }

		public void Save()
		{
			File.WriteAllText(fullName, "TargetPath=" + TargetPath + "\n");
		}
	}
}
