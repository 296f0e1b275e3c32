using System;
using System.Text;
using System.Runtime.InteropServices;


namespace ACR.PRIVONO.DataFolders
{

    /// <summary>
    /// Finds the path of the shell folder used as the default configuration folder.
    /// </summary>
    public class FolderPathFinder
    {

        /// <summary>
        /// SHGetFolderPath documentation: http://msdn.microsoft.com/library/default.asp?url=/library/en-us/shellcc/platform/shell/reference/shfolder/shgetfolderpath.asp
        /// SHGetFolderPath description: Gets the path of a specified folder.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        internal static extern int SHGetFolderPath(IntPtr hwndOwner,
                                                   int nFolder,
                                                   IntPtr hToken,
                                                   int dwFlags,
                                                   StringBuilder lpszPath);
        /// <summary>
        /// Returns the string that represents the default configuration path (the common documents folder),
        /// without the trailing backslash.
        /// </summary>
        public static string GetDefaultConfigFolderPath()
        {
            // Stays empty when the call fails, so callers get an empty string rather than an
            // exception.
            string returnPath = "";
            try
            {
                // 260 characters is the Windows MAX_PATH limit that SHGetFolderPath expects the
                // buffer to hold.
                StringBuilder pathBuilder = new StringBuilder(260);
                // This special folder identifier is the one this class uses as the default
                // configuration folder.
                int nFolder = (int)SSFContstants.SSFConstant46;
                // The HRESULT is ignored; a failed call leaves the builder empty, which the length
                // check handles.
                SHGetFolderPath( System.IntPtr.Zero, nFolder, System.IntPtr.Zero, 0, pathBuilder);
                returnPath = pathBuilder.ToString();

                // Only strips one trailing backslash, so "C:\Users\Public\Documents\" becomes
                // "C:\Users\Public\Documents".
                if (returnPath != null && returnPath.Length > 0)
                {
                    // Remove the trailing backslash.
                    if (returnPath.LastIndexOf("\\") == returnPath.Length - 1)
                        returnPath = returnPath.Remove(returnPath.Length - 1, 1);
                }

                return returnPath.Trim();
            }
            catch(Exception)
            {
                return returnPath.Trim();
            }
        }

    }
}
