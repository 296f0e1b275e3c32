using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ACR.PRIVONO.DataFolders
{

    #region Extract icon associated with 32x32 & 16x16
    /// <summary>
    /// IconDentist: This class has one public method, IconExtractor, which takes two parameters
    /// The first parameter is the path to a file from which you'd like to extract the icon.
    /// The second parameter is an enum that specifies which flag to set when extracting the icon
    /// Options are: Small, Selected Small, Large, & Selected Large.  The full list of flags can be found
    /// at MSDN:  http://msdn.microsoft.com/library/default.asp?url=/library/en-us/shellcc/platform/shell/reference/structures/shfileinfo.asp
    /// </summary>
	public class IconDentist
	{
		// The flags supported by SHGetFileInfo method
		[Flags]
		private enum SHGFI
		{
			/// <summary>
			/// SHGFI_ICON must be combined with a size flag; without it SHGetFileInfo leaves hIcon
			/// unset and IconExtractor returns null.
			/// </summary>
			SHGFI_ICON = 0x000000100,		// get icon
			/// <summary>
			/// Large is the zero value, so any flag set lacking SHGFI_SMALLICON yields a large
			/// icon.
			/// </summary>
			SHGFI_LARGEICON = 0x000000000,   // get large icon
			SHGFI_OPENICON  = 0x000000002,   // get open icon
			SHGFI_SMALLICON = 0x000000001,   // get small icon
		}
  
		// The signature of SHGetFileInfo 
		[DllImport("Shell32.dll")]
		private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, out SHFILEINFO psfi, uint cbfileInfo, SHGFI uFlags);

		[DllImport("User32.dll")]
		private static extern bool DestroyIcon(IntPtr hIcon);
  
		/// <summary>
		/// Struct used by SHGetFileInfo function
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct SHFILEINFO
		{
			public IntPtr hIcon;
			public int iIcon;
			public uint dwAttributes;
			/// <summary>
			/// Marshalled as ANSI strings to match the default character set of the SHGetFileInfo
			/// import.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)] public string szDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)] public string szTypeName;

			/// <summary>
			/// The bool argument is ignored; the constructor only exists so every field starts at
			/// zero or empty before the call.
			/// </summary>
			public SHFILEINFO(bool b)
			{
				hIcon = IntPtr.Zero;
				iIcon = 0;
				dwAttributes = 0;
				szDisplayName = "";
				szTypeName = "";
			}
		}

		#region Enums mapping flags onto readable names  
		/// <summary>
		/// These values are chosen by callers and translated to shell flags in IconExtractor; they
		/// are not shell flag values themselves.
		/// </summary>
		public enum FlaggedSHGI
		{
			Small = 0,
			SmallSelected = 1,
			Large = 2,
			LargeSelected = 3
		}
		#endregion

		/// <summary>
		/// Extracts the icon associated with the given path.
		/// 
		/// NOTE:
		/// For large icons: 0x100
		/// For small icons: 0x100 + 0x1
		/// The full list can be found at MSDN: 
		/// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/shellcc/platform/shell/reference/structures/shfileinfo.asp
		/// </summary>
		public static Icon IconExtractor(string path, FlaggedSHGI flagMode)
		{
			Icon thisIcon = null;

			try
			{
				SHFILEINFO shinfo = new SHFILEINFO(true); 
				int cbFileInfo = Marshal.SizeOf(shinfo);

				SHGFI swFlag;
				// Any value outside the four named modes falls back to a small, unselected icon.
				switch(flagMode)
				{
					case FlaggedSHGI.Small:
						swFlag = SHGFI.SHGFI_ICON | SHGFI.SHGFI_SMALLICON;
						break;
					case FlaggedSHGI.SmallSelected:
						swFlag = SHGFI.SHGFI_ICON | SHGFI.SHGFI_OPENICON | SHGFI.SHGFI_SMALLICON;
						break;
					case FlaggedSHGI.Large:
						// With SHGFI_LARGEICON equal to zero, the icon flag alone selects the
						// large size: 0x100.
						swFlag = (SHGFI)SHGFI.SHGFI_ICON;
						break;
					case FlaggedSHGI.LargeSelected:
						swFlag = SHGFI.SHGFI_ICON | SHGFI.SHGFI_OPENICON;
						break;
					default:
						swFlag = SHGFI.SHGFI_ICON | SHGFI.SHGFI_SMALLICON;
						break;
				}
				// The return value is ignored; success is judged only by whether hIcon was filled
				// in.
				SHGetFileInfo(path, 256, out shinfo, (uint)cbFileInfo, swFlag);

				//Our icon pointer
				if(shinfo.hIcon!=IntPtr.Zero)
				{
					// Icon.FromHandle wraps the shell handle without taking ownership of it.
					thisIcon = (Icon)System.Drawing.Icon.FromHandle(shinfo.hIcon).Clone();
					DestroyIcon(shinfo.hIcon);
				}
			}
			catch (Exception) {}

			// Returns null when the shell gave no icon or any exception was thrown.
			return thisIcon;
		}
	}
	#endregion
}
