// Stand-in for Shell32 (the Windows Shell automation objects): folders and their items read from the file system,
// their paths given with backslashes as the Windows shell gives them.
using System;
using System.Collections;
using System.IO;
using System.Linq;

namespace Shell32
{
	public interface Shell
	{
		Folder NameSpace(object vDir);
	}

	public class ShellClass : Shell
	{
		/// <summary>A path, or a special folder number (CSIDL, the values of Environment.SpecialFolder). Null when no folder at that path exists.</summary>
		public Folder NameSpace(object vDir)
		{
			string path = vDir as string;
			if (path == null)
			{
				int csidl = Convert.ToInt32(vDir);
				path = Enum.IsDefined(typeof(Environment.SpecialFolder), csidl) ? Environment.GetFolderPath((Environment.SpecialFolder)csidl) : "";
				if (path.Length == 0)
					return new Folder(null); // a virtual folder (Internet, Recycle Bin, ...) with no place in the file system
				Directory.CreateDirectory(path); // the shell's special folders, the Desktop among them, always exist
			}
			return Directory.Exists(path) ? new Folder(path) : null;
		}
	}

	public class Folder
	{
		private readonly string path;

		internal Folder(string path) { this.path = path == null ? null : path.Replace('/', '\\'); }

		public string Title
		{
			get { return path == null ? "" : FolderItem.DisplayName(path); }
		}

		public Folder ParentFolder
		{
			get
			{
				DirectoryInfo parent = path == null ? null : Directory.GetParent(Path.GetFullPath(path));
				return parent == null ? null : new Folder(parent.FullName);
			}
		}

		public FolderItems Items()
		{
			return new FolderItems(path);
		}
	}

	public class FolderItems : IEnumerable
	{
		private readonly ArrayList items = new ArrayList();

		internal FolderItems(string path)
		{
			if (path == null || !Directory.Exists(path))
				return;
			// The full path, so that the items of the root "\" are "\root", not "\\root".
			path = Path.GetFullPath(path);
			// By name, as the Windows shell lists a folder; Linux gives no order.
			foreach (string dir in Directory.GetDirectories(path).OrderBy(name => name, StringComparer.OrdinalIgnoreCase))
				items.Add(new FolderItem(dir, true));
			foreach (string file in Directory.GetFiles(path).OrderBy(name => name, StringComparer.OrdinalIgnoreCase))
				items.Add(new FolderItem(file, false));
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}

	public class FolderItem
	{
		private readonly string path;
		private readonly bool isFolder;

		internal FolderItem(string path, bool isFolder)
		{
			this.path = path.Replace('/', '\\');
			this.isFolder = isFolder;
		}

		internal static string DisplayName(string path)
		{
			string trimmed = path.TrimEnd('\\', '/');
			string name = trimmed.Substring(trimmed.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
			return name.Length == 0 ? path : name;
		}

		public string Name { get { return DisplayName(path); } }
		public string Path { get { return path; } }
		public bool IsFolder { get { return isFolder; } }
		public bool IsFileSystem { get { return true; } }
		/// <summary>Browsable items are those the shell opens in place (documents); file system folders are not.</summary>
		public bool IsBrowsable { get { return false; } }

		/// <summary>Like the shell: "File Folder" for a folder, else the extension in capitals and " File".</summary>
		public string Type
		{
			get
			{
				string ext = System.IO.Path.GetExtension(path).TrimStart('.');
				return isFolder ? "File Folder" : ext.Length == 0 ? "File" : ext.ToUpperInvariant() + " File";
			}
		}

		public object GetFolder { get { return isFolder ? new Folder(path) : null; } }
	}
}
