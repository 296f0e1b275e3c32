using System;
using System.Linq;
using System.IO;
using static ACR.PRIVONO.TRPublic.Preferences;
using ACR.PRIVONO.TRPublic;
using System.Reflection;


namespace ACR.PRIVONO.DataFolders
{
    /// <summary>
    /// Copies files and subfolders of a tree, overwriting existing files in the target.
    /// </summary>
    public class FolderCopier
    {
        /// <summary>
	    /// Recursively copies one directory to another.  If the directories are large, you
	    /// should make this asynchronous so your program doesn't seem to suddenly hang.
	    /// </summary>
	    /// <param name="fromPath">The path to where the files shall copied from.</param>
	    /// <param name="toPath">The path to target of the copy.</param>
	    public static void CopyFolder(string fromPath, string toPath)
	    {
	        // Any failure stops the copy at that point and is reported through PromptErrorMsg
	        // instead of propagating, so a partial copy can remain.
	        try
	        {
                // Ensure that the target folder ends in a trailing slash.
                if (!toPath.EndsWith(@"\"))
                    toPath += @"\";

                // Create the target folder if it doesn't exist.
                if (!Directory.Exists(toPath))
                    Directory.CreateDirectory(toPath);

                // Get list of directories and files in this directory.
                string[] files = Directory.GetFileSystemEntries(fromPath);
		        // GetUpperBound(0) is the last index, so an empty folder runs no iterations and
		        // just leaves the created target.
		        for (int i = 0; i <= files.GetUpperBound(0); i++)
		        {
                    // Note: Path.GetFileName strips out the entire path from the remaining directory.
                    // It leaves only the folder/file name if there's one remaining, if two then both.
			        if (Directory.Exists(files[i]))
			        {
                        // Attempt to recurse into directories.
				        CopyFolder(files[i], toPath + Path.GetFileName(files[i]));
			        }
			        else
			        {
                        // Copy the file to the new location.
				        File.Copy(files[i], toPath + Path.GetFileName(files[i]), true);
			        }
		        }
	        }
	        catch(Exception ex)
	        {
                // Each recursive call has its own handler, so a failure in a subfolder is reported
                // there and the parent continues with its remaining entries.
                PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ExceptionsOut, true, false);
	        }
	    }
    }
}
