/*
 * Clears any leftover .tfw files from a folder, then watches that folder for changes to .tfw files
 * and raises each change again as WatchedFileChangedEnd. Errors during setup and cleanup are
 * swallowed, so a bad path leaves an instance that never raises the event.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using ACR.PRIVONO.Calibration;
using ACR.PRIVONO.Communications;
using ACR.PRIVONO.XConnections;
using ACR.PRIVONO.XLoggers;
namespace ACR.PRIVONO.TrendReader;

internal class CommandLineFileWatcher
{
	public delegate void WatchedFileChangedEndHandler(object sender, FileSystemEventArgs e);

	private WatchedFileChangedEndHandler watchedFileChangedEndEvent;

	private FileSystemWatcher fileSystemWatcher;

	public event WatchedFileChangedEndHandler WatchedFileChangedEnd
	{
		// The synchronized accessors lock on this instance, so handlers added and removed from
		// different threads cannot overwrite each other's update.
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			watchedFileChangedEndEvent = (WatchedFileChangedEndHandler)Delegate.Combine(watchedFileChangedEndEvent, value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			watchedFileChangedEndEvent = (WatchedFileChangedEndHandler)Delegate.Remove(watchedFileChangedEndEvent, value);
		}
	}

	public CommandLineFileWatcher(string filepath)
	{
		try
		{
			// The files are deleted before the watcher starts, so these deletions raise no events.
			DeleteCommandLineFiles(filepath);
			string filter = "*.tfw";
			// The watcher is held in a field, so it lives as long as this instance.
			fileSystemWatcher = new FileSystemWatcher(filepath, filter);
			fileSystemWatcher.Changed += new FileSystemEventHandler(WatchedFileChanged);
			fileSystemWatcher.EnableRaisingEvents = true;
		}
		catch (Exception ex)
		{
		}
	}

	/// <summary>
	/// FileSystemWatcher raises Changed on a thread-pool thread, so handlers that touch controls
	/// must marshal the call to the UI thread.
	/// </summary>
	private void WatchedFileChanged(object sender, FileSystemEventArgs e)
	{
		this.watchedFileChangedEndEvent.Invoke(sender, e);
	}

	private void DeleteCommandLineFiles(string filepath)
	{
		try
		{
			DirectoryInfo directoryInfo = new DirectoryInfo(filepath);
			string text = ".tfw";
			FileInfo[] files = directoryInfo.GetFiles();
			foreach (FileInfo fileInfo in files)
			{
				// Extension includes the dot and both sides are upper-cased, so files ending in
				// .TFW or .Tfw are deleted too.
				if (fileInfo.Extension.ToUpper() == text.ToUpper())
				{
					fileInfo.Delete();
				}
			}
		}
		catch (Exception ex)
		{
		}
	}
}
