/*
 * Loads localized strings and the help file setting for the main form, and runs the static startup
 * probes that decide whether the application may launch. Resource text comes from GetResource
 * (culture CI) and GetDefaultResource (invariant culture); GetResettingResource combines the two
 * so each message keeps a localized copy and a neutral copy. StartupLaunchCheck feeds ComponentKey
 * values through StartupComponentsCheck1 and StartupComponentsCheck2 into one probe per component,
 * and each probe reads a static member of another assembly. Separate static helpers detect an
 * earlier running instance through a named mutex and save the command-line arguments to a uniquely
 * named file.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.Graph;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.Asplash;

namespace ACR.PRIVONO.TrendReader
{
	/// <summary>
	/// AppMain generic class (namespace ACR.PRIVONO.TrendReader).	
	/// </summary>
	public partial class AppMain : Form
	{
        /// <summary> 
        /// Load resource Text or Mesages specific to this class.
        /// </summary>
        private void LoadResourcesExtra()
        {
            // Every lookup helper catches its own exceptions, so this outer catch mainly covers
            // failures such as a null myValues or myMessages. Any such failure skips the remaining
            // assignments and the help configuration, leaving those values as they were before the
            // call.
            try
            {
                // Each value keeps its literal fallback when the resource set has no entry of that
                // name or the entry is an empty string. For example, with no "HelpFile" entry,
                // HelpFile becomes "TRS2.chm".
                this.myValues.HelpFile = this.GetResource("HelpFile",
                                                                "TRS2.chm");
                // The web page values follow the same single-lookup rule: the result is either the
                // text for culture CI or the literal default written here, never the
                // invariant-culture text.
                this.myValues.HelpPage = this.GetResource("HelpPage",
                                                                "www.vendor.example/products/software/trendreader2/");
                this.myValues.HomePage = this.GetResource("HomePage",
                                                                "www.vendor.example");
                this.myValues.RegistrationPage = this.GetResource("RegistrationPage",
                                                                "www.vendor.example/support/software_registration/regform");
                // The quick-start page names are stored as bare file names. Nothing in this method
                // joins them to a folder, unlike HelpFile, which ConfigureHelp prefixes with the
                // help folder path.
                this.myValues.QSGConnections = this.GetResource("QSGConnections",
                                                                "qsgConnections.htm");
                this.myValues.QSGScheduler = this.GetResource("QSGScheduler",
                                                                "qsgScheduler.htm");
                this.myValues.QSGSites = this.GetResource("QSGSites",
                                                                "qsgSites.htm");
                this.myValues.QSGTrendReader = this.GetResource("QSGTrendReader",
                                                                "qsgTrendReader.htm");
                this.myValues.QSGWebsite = this.GetResource("QSGWebsite",
                                                                "qsgWebsite.htm");


                // Each message entry is filled in two directions at once. ResourcedValue receives
                // the text for culture CI. DefaultValue is passed by reference and replaced with
                // the invariant-culture text, or keeps its prior value when that lookup is empty.
                // Every entry below repeats this pattern, so a new message needs the same
                // NameValue and ref DefaultValue pairing to get both values.
                this.myMessages.AddFolder.ResourcedValue = this.GetResettingResource(this.myMessages.AddFolder.NameValue,
                                                                             ref this.myMessages.AddFolder.DefaultValue);
                this.myMessages.AddFolderFailed.ResourcedValue = this.GetResettingResource(this.myMessages.AddFolderFailed.NameValue,
                                                                             ref this.myMessages.AddFolderFailed.DefaultValue);
                this.myMessages.AlreadyDisplayed.ResourcedValue = this.GetResettingResource(this.myMessages.AlreadyDisplayed.NameValue,
                                                                             ref this.myMessages.AlreadyDisplayed.DefaultValue);
                this.myMessages.AppInitialization.ResourcedValue = this.GetResettingResource(this.myMessages.AppInitialization.NameValue,
                                                                             ref this.myMessages.AppInitialization.DefaultValue);
                this.myMessages.Busy.ResourcedValue = this.GetResettingResource(this.myMessages.Busy.NameValue,
                                                                             ref this.myMessages.Busy.DefaultValue);
                this.myMessages.BusyQuery.ResourcedValue = this.GetResettingResource(this.myMessages.BusyQuery.NameValue,
                                                                             ref this.myMessages.BusyQuery.DefaultValue);
                this.myMessages.CalibCalcAlreadyOpen.ResourcedValue = this.GetResettingResource(this.myMessages.CalibCalcAlreadyOpen.NameValue,
                                                                             ref this.myMessages.CalibCalcAlreadyOpen.DefaultValue);
                this.myMessages.Channel.ResourcedValue = this.GetResettingResource(this.myMessages.Channel.NameValue,
                                                                             ref this.myMessages.Channel.DefaultValue);
                this.myMessages.CheckingRegistration.ResourcedValue = this.GetResettingResource(this.myMessages.CheckingRegistration.NameValue,
                                                                             ref this.myMessages.CheckingRegistration.DefaultValue);
                this.myMessages.ConnectionBusy.ResourcedValue = this.GetResettingResource(this.myMessages.ConnectionBusy.NameValue,
                                                                             ref this.myMessages.ConnectionBusy.DefaultValue);
                this.myMessages.Connections.ResourcedValue = this.GetResettingResource(this.myMessages.Connections.NameValue,
                                                                             ref this.myMessages.Connections.DefaultValue);
                this.myMessages.CopyItem.ResourcedValue = this.GetResettingResource(this.myMessages.CopyItem.NameValue,
                                                                             ref this.myMessages.CopyItem.DefaultValue);
                this.myMessages.CopyItemFailed.ResourcedValue = this.GetResettingResource(this.myMessages.CopyItemFailed.NameValue,
                                                                             ref this.myMessages.CopyItemFailed.DefaultValue);
                this.myMessages.CreateShortcutItem.ResourcedValue = this.GetResettingResource(this.myMessages.CreateShortcutItem.NameValue,
                                                                             ref this.myMessages.CreateShortcutItem.DefaultValue);
                this.myMessages.CreateShortcutItemFailed.ResourcedValue = this.GetResettingResource(this.myMessages.CreateShortcutItemFailed.NameValue,
                                                                             ref this.myMessages.CreateShortcutItemFailed.DefaultValue);
                this.myMessages.DeleteItem.ResourcedValue = this.GetResettingResource(this.myMessages.DeleteItem.NameValue,
                                                                             ref this.myMessages.DeleteItem.DefaultValue);
                this.myMessages.DeleteItemFailed.ResourcedValue = this.GetResettingResource(this.myMessages.DeleteItemFailed.NameValue,
                                                                             ref this.myMessages.DeleteItemFailed.DefaultValue);
                this.myMessages.Description.ResourcedValue = this.GetResettingResource(this.myMessages.Description.NameValue,
                                                                             ref this.myMessages.Description.DefaultValue);
                this.myMessages.Desktop.ResourcedValue = this.GetResettingResource(this.myMessages.Desktop.NameValue,
                                                                             ref this.myMessages.Desktop.DefaultValue);
                this.myMessages.DoubleClickToOpen.ResourcedValue = this.GetResettingResource(this.myMessages.DoubleClickToOpen.NameValue,
                                                                             ref this.myMessages.DoubleClickToOpen.DefaultValue);
                this.myMessages.Drivers.ResourcedValue = this.GetResettingResource(this.myMessages.Drivers.NameValue,
                                                                             ref this.myMessages.Drivers.DefaultValue);
                this.myMessages.DriverType.ResourcedValue = this.GetResettingResource(this.myMessages.DriverType.NameValue,
                                                                             ref this.myMessages.DriverType.DefaultValue);
                this.myMessages.EndTime.ResourcedValue = this.GetResettingResource(this.myMessages.EndTime.NameValue,
                                                                             ref this.myMessages.EndTime.DefaultValue);
                this.myMessages.FileInfo.ResourcedValue = this.GetResettingResource(this.myMessages.FileInfo.NameValue,
                                                                             ref this.myMessages.FileInfo.DefaultValue);
                this.myMessages.FileNotFound.ResourcedValue = this.GetResettingResource(this.myMessages.FileNotFound.NameValue,
                                                                             ref this.myMessages.FileNotFound.DefaultValue);
                this.myMessages.FilePath.ResourcedValue = this.GetResettingResource(this.myMessages.FilePath.NameValue,
                                                                             ref this.myMessages.FilePath.DefaultValue);

                // The entries do not depend on one another. Their order matters only because an
                // exception escaping any line leaves every later entry with its earlier
                // ResourcedValue and DefaultValue.
                this.myMessages.FormsAreOpen.ResourcedValue = this.GetResettingResource(this.myMessages.FormsAreOpen.NameValue,
                                                                             ref this.myMessages.FormsAreOpen.DefaultValue);
                this.myMessages.GraphMessage.ResourcedValue = this.GetResettingResource(this.myMessages.GraphMessage.NameValue,
                                                                             ref this.myMessages.GraphMessage.DefaultValue);
                this.myMessages.GraphTitle.ResourcedValue = this.GetResettingResource(this.myMessages.GraphTitle.NameValue,
                                                                             ref this.myMessages.GraphTitle.DefaultValue);
                this.myMessages.LeaveOpen.ResourcedValue = this.GetResettingResource(this.myMessages.LeaveOpen.NameValue,
                                                                             ref this.myMessages.LeaveOpen.DefaultValue);
                this.myMessages.LoadingSitesComplete.ResourcedValue = this.GetResettingResource(this.myMessages.LoadingSitesComplete.NameValue,
                                                                             ref this.myMessages.LoadingSitesComplete.DefaultValue);
                this.myMessages.Logger.ResourcedValue = this.GetResettingResource(this.myMessages.Logger.NameValue,
                                                                             ref this.myMessages.Logger.DefaultValue);
                this.myMessages.LoggerInfo.ResourcedValue = this.GetResettingResource(this.myMessages.LoggerInfo.NameValue,
                                                                             ref this.myMessages.LoggerInfo.DefaultValue);
                this.myMessages.LoggerRTFailure.ResourcedValue = this.GetResettingResource(this.myMessages.LoggerRTFailure.NameValue,
                                                                             ref this.myMessages.LoggerRTFailure.DefaultValue);
                this.myMessages.MoveItem.ResourcedValue = this.GetResettingResource(this.myMessages.MoveItem.NameValue,
                                                                             ref this.myMessages.MoveItem.DefaultValue);
                this.myMessages.MoveItemFailed.ResourcedValue = this.GetResettingResource(this.myMessages.MoveItemFailed.NameValue,
                                                                             ref this.myMessages.MoveItemFailed.DefaultValue);
                this.myMessages.MyData.ResourcedValue = this.GetResettingResource(this.myMessages.MyData.NameValue,
                                                                             ref this.myMessages.MyData.DefaultValue);
                this.myMessages.NewLoggerDriver.ResourcedValue = this.GetResettingResource(this.myMessages.NewLoggerDriver.NameValue,
                                                                             ref this.myMessages.NewLoggerDriver.DefaultValue);
                this.myMessages.NoConnectionName.ResourcedValue = this.GetResettingResource(this.myMessages.NoConnectionName.NameValue,
                                                                             ref this.myMessages.NoConnectionName.DefaultValue);
                this.myMessages.NoLoggerName.ResourcedValue = this.GetResettingResource(this.myMessages.NoLoggerName.NameValue,
                                                                             ref this.myMessages.NoLoggerName.DefaultValue);
                this.myMessages.NumberOfChannels.ResourcedValue = this.GetResettingResource(this.myMessages.NumberOfChannels.NameValue,
                                                                             ref this.myMessages.NumberOfChannels.DefaultValue);
                this.myMessages.NumberOfLoggers.ResourcedValue = this.GetResettingResource(this.myMessages.NumberOfLoggers.NameValue,
                                                                             ref this.myMessages.NumberOfLoggers.DefaultValue);
                this.myMessages.RegistryInitialization.ResourcedValue = this.GetResettingResource(this.myMessages.RegistryInitialization.NameValue,
                                                                             ref this.myMessages.RegistryInitialization.DefaultValue);
                this.myMessages.SampleRate.ResourcedValue = this.GetResettingResource(this.myMessages.SampleRate.NameValue,
                                                                             ref this.myMessages.SampleRate.DefaultValue);

                // Samples, the scanning messages and the title messages use the same two-way load.
                // A missing or empty resource leaves ResourcedValue equal to the entry's current
                // DefaultValue.
                this.myMessages.Samples.ResourcedValue = this.GetResettingResource(this.myMessages.Samples.NameValue,
                                                                             ref this.myMessages.Samples.DefaultValue);
                this.myMessages.ScanConnComplete.ResourcedValue = this.GetResettingResource(this.myMessages.ScanConnComplete.NameValue,
                                                                             ref this.myMessages.ScanConnComplete.DefaultValue);
                this.myMessages.ScanConnections.ResourcedValue = this.GetResettingResource(this.myMessages.ScanConnections.NameValue,
                                                                             ref this.myMessages.ScanConnections.DefaultValue);
                this.myMessages.ScanConnectionsComplete.ResourcedValue = this.GetResettingResource(this.myMessages.ScanConnectionsComplete.NameValue,
                                                                             ref this.myMessages.ScanConnectionsComplete.DefaultValue);
                this.myMessages.ScanningConn.ResourcedValue = this.GetResettingResource(this.myMessages.ScanningConn.NameValue,
                                                                             ref this.myMessages.ScanningConn.DefaultValue);
                this.myMessages.Scheduler.ResourcedValue = this.GetResettingResource(this.myMessages.Scheduler.NameValue,
                                                                             ref this.myMessages.Scheduler.DefaultValue);
                this.myMessages.SelectLogger.ResourcedValue = this.GetResettingResource(this.myMessages.SelectLogger.NameValue,
                                                                             ref this.myMessages.SelectLogger.DefaultValue);
                this.myMessages.SerialNumber.ResourcedValue = this.GetResettingResource(this.myMessages.SerialNumber.NameValue,
                                                                             ref this.myMessages.SerialNumber.DefaultValue);
                this.myMessages.SiteLoggerSettingsTitle.ResourcedValue = this.GetResettingResource(this.myMessages.SiteLoggerSettingsTitle.NameValue,
                                                                             ref this.myMessages.SiteLoggerSettingsTitle.DefaultValue);

                this.myMessages.Sites.ResourcedValue = this.GetResettingResource(this.myMessages.Sites.NameValue,
                                                                             ref this.myMessages.Sites.DefaultValue);
                this.myMessages.SitesCommsTreeInitialization.ResourcedValue = this.GetResettingResource(this.myMessages.SitesCommsTreeInitialization.NameValue,
                                                                             ref this.myMessages.SitesCommsTreeInitialization.DefaultValue);
                this.myMessages.SiteSettingsTitle.ResourcedValue = this.GetResettingResource(this.myMessages.SiteSettingsTitle.NameValue,
                                                                             ref this.myMessages.SiteSettingsTitle.DefaultValue);
                this.myMessages.StartTime.ResourcedValue = this.GetResettingResource(this.myMessages.StartTime.NameValue,
                                                                             ref this.myMessages.StartTime.DefaultValue);
                this.myMessages.TrendReaderNodeName.ResourcedValue = this.GetResettingResource(this.myMessages.TrendReaderNodeName.NameValue,
                                                                             ref this.myMessages.TrendReaderNodeName.DefaultValue);
                this.myMessages.ValidSerialNumber.ResourcedValue = this.GetResettingResource(this.myMessages.ValidSerialNumber.NameValue,
                                                                             ref this.myMessages.ValidSerialNumber.DefaultValue);
                this.myMessages.ValidSerialNumberHeader.ResourcedValue = this.GetResettingResource(this.myMessages.ValidSerialNumberHeader.NameValue,
                                                                             ref this.myMessages.ValidSerialNumberHeader.DefaultValue);
                // Welcome is the last message loaded. The help provider is configured only after
                // this point, so it sees HelpFile already resolved from resources rather than its
                // initial value.
                this.myMessages.Welcome.ResourcedValue = this.GetResettingResource(this.myMessages.Welcome.NameValue,
                                                                             ref this.myMessages.Welcome.DefaultValue);

                //  Context Sensitive Help File
                this.ConfigureHelp(this.myValues.HelpFile);
            }
            catch (Exception ex)
            {
                // Failures are reported through the preferences singleton with this method's name
                // and declaring type. The same trailing arguments are used by every instance
                // method in this file.
                Preferences.PrefsSingleton.PromptErrorMsg(ex,
                                                         MethodInfo.GetCurrentMethod().Name,
                                                         MethodInfo.GetCurrentMethod().DeclaringType.Name,
                                                         OutputKey.BOTH, true, false);
            }
        }

        /// <summary>
		/// Returns resource text or Messages
		/// based upon resource name. Uses default if nothing found.
		/// </summary>
		internal string GetResource(string resourceName, string resourceDefault)
		{
			// Starting from the caller's fallback means a missing entry, an empty entry, or an
			// exception from the lookup all return that fallback unchanged.
			string resourceValue = resourceDefault;

            try
            {
                string foundResource = "";
                // ResourceManager.GetString returns null for a name absent from the resources for
                // CI and its parent cultures. It throws when no resource set can be located at
                // all. In both cases resourceValue keeps the fallback.
                foundResource = this.RM.GetString(resourceName, this.CI);
                // An empty string is treated like a missing entry, so a resource cannot blank out
                // a value. For example, an empty "QSGSites" entry still yields "qsgSites.htm".
                if ((null != foundResource) && (foundResource.Length > 0))
                {
                    resourceValue = foundResource;
                }
            }
            catch (Exception ex)
            {
                // The error is reported, but the method still returns the fallback, so callers
                // always receive a usable string even when the resource manager fails.
                Preferences.PrefsSingleton.PromptErrorMsg(ex,
                                                        MethodInfo.GetCurrentMethod().Name,
                                                        MethodInfo.GetCurrentMethod().DeclaringType.Name,
                                                        OutputKey.BOTH, true, false);
            } // try-catch.

			// The result is either a non-empty resource string or the unchanged resourceDefault,
			// which itself may be null or empty if the caller passed that.
			return resourceValue;
		}

        /// <summary>
        /// Performs the same lookup as GetResource but is pinned to the invariant culture, so the
        /// text comes from the neutral resources whatever culture CI names. GetResettingResource
        /// uses it to refresh a message's default text.
        /// </summary>
        private string GetDefaultResource(string resourceName, string resourceDefault)
        {
            string resourceValue = resourceDefault;

            try
            {
                string foundResource = "";
                // CultureInfo.InvariantCulture skips every culture-specific satellite resource and
                // reads the neutral resource set directly.
                foundResource = this.RM.GetString(resourceName, CultureInfo.InvariantCulture);
                if ((null != foundResource) && (foundResource.Length > 0))
                {
                    resourceValue = foundResource;
                }
            }
            catch (Exception ex)
            {
                // As in GetResource, a lookup failure is reported and the caller's fallback is
                // returned rather than an exception escaping.
                Preferences.PrefsSingleton.PromptErrorMsg(ex,
                                                        MethodInfo.GetCurrentMethod().Name,
                                                        MethodInfo.GetCurrentMethod().DeclaringType.Name,
                                                        OutputKey.BOTH, true, false);
            } // try-catch.

            return resourceValue;
        }
        /// <summary>
        /// Returns the culture-CI text and, as a side effect, rewrites the caller's default with
        /// the invariant-culture text. Example: if CI resources hold a localized string and the
        /// neutral resources hold the base-language string, the return value is the localized one
        /// and resourceDefault ends as the base one. If neither resource exists, both equal the
        /// original default.
        /// </summary>
        private string GetResettingResource(string resourceName, ref string resourceDefault)
        {
            // The preset means an exception thrown before GetResource returns still yields the
            // original default.
            string resourceValue = resourceDefault;

            try
            {
                // The localized lookup runs first, with the original default as its fallback,
                // before that default is overwritten on the next line. Swapping the two calls
                // would make the fallback the invariant text instead.
                resourceValue = this.GetResource(resourceName, resourceDefault);

                // This writes through the ref parameter, so the caller's DefaultValue field
                // changes. If the invariant lookup finds nothing, the field is reassigned its own
                // current value.
                resourceDefault = this.GetDefaultResource(resourceName, resourceDefault);
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex,
                                                        MethodInfo.GetCurrentMethod().Name,
                                                        MethodInfo.GetCurrentMethod().DeclaringType.Name,
                                                        OutputKey.BOTH, true, false);
            } // try-catch.

            // The returned value is independent of the ref update: a failed invariant lookup does
            // not alter what GetResource already produced.
            return resourceValue;
        }


		/// <summary>
		/// Configure HelpProvider using Preferences.
		/// </summary>
		private void ConfigureHelp(string defaultName)
		{
			// A failure here is reported, and the help provider's HelpNamespace keeps whatever
			// value it had before.
			try
			{
                // The folder and the file name are joined by plain concatenation, so the folder
                // returned by PathToHelpFiles must already end with a separator. For example, a
                // folder path ending in a backslash followed by "TRS2.chm" forms the full help
                // file path.
                this.helpPro.HelpNamespace = Preferences.PathToHelpFiles() + defaultName;
			}
			catch (Exception ex)
			{
                // Uses the same reporting call as the resource helpers, so a bad help path is
                // shown to the user without stopping startup.
                Preferences.PrefsSingleton.PromptErrorMsg(ex,
                                                        MethodInfo.GetCurrentMethod().Name,
                                                        MethodInfo.GetCurrentMethod().DeclaringType.Name,
                                                        OutputKey.BOTH, true, false);
			}
		}


        /// <summary>
		/// Get filespath and filename to write to for command line arguments.
		/// </summary>
		/// <returns>Fully qualified filespath and filename for writing the command line arguments for the next launch instance.</returns>
		private static string GetCommandLineArgsPath()
		{
            // The empty string is returned when PreferencesPath throws. The caller then writes a
            // bare file name, which resolves against the process's current directory.
            string currentFileName = "";
			try
			{
                // The preferences folder doubles as the location for saved command-line files. The
                // caller appends a file name directly, so this path must end with a separator.
                currentFileName = Preferences.PreferencesPath();
			}
			catch (Exception) { } // try-catch.
            // Returns either the preferences folder or the empty string; the empty catch above
            // means no error is shown.
            return currentFileName;
		}


        /// <summary>
		/// Write the command line args to a file for later use.
        /// - The file name written will have a Ticks based filename for unique validity.
		/// </summary>
        private static void WriteCommandLineArgs()
		{
            try
            {
                // Environment.GetCommandLineArgs places the program's path at index 0, followed by
                // the arguments. The file therefore begins with that path, and the real arguments
                // occupy the following lines.
                string[] commandLineArgs = System.Environment.GetCommandLineArgs();
                // The folder comes from GetCommandLineArgsPath, which yields the empty string on
                // failure, so the file may be created in the current directory instead.
                string filespath = GetCommandLineArgsPath();
                // The name is the UTC tick count in 100-nanosecond units followed by ".tfw". Calls
                // made in different ticks produce distinct names whose numbers increase over time.
                string currentFileName = (DateTime.UtcNow.Ticks).ToString() + ".tfw";
                // StreamWriter creates the file, or overwrites an existing file of the same name,
                // at the concatenated folder-plus-name path.
                TextWriter Writer = new StreamWriter(filespath + currentFileName);

                // The guard skips the loop when the array is null or empty, so in that case an
                // empty file is still created and closed.
                if (null != commandLineArgs && commandLineArgs.Length > 0)
                {
                    for (int i = 0; i < commandLineArgs.Length; i++)
                    {
                        // Each argument is written on its own line, in the order the process
                        // received them, so a reader can rebuild the array line by line.
                        Writer.WriteLine(commandLineArgs[i]);
                    } // for.
                } // if.

                // Close flushes the buffered text to disk and releases the file. The empty catch
                // below means any failure to create or write the file is ignored and nothing is
                // reported.
                Writer.Close();
            }
            catch (Exception) { } // try-catch.
		}


        /// <summary>
        /// Returns true only when this process is the one that created the named mutex, meaning no
        /// other running process holds a mutex of that name. It returns false for a later instance,
        /// and false when the Mutex constructor throws.
        /// </summary>
        private static bool GetIsSingleton()
        {
            bool isCreated = false;
            try
            {
                // Location is the full path of the running assembly. FileInfo.Name keeps only the
                // file name, so a path ending in "App.exe" gives the mutex name "Global\\App.exe".
                string fileName = Assembly.GetExecutingAssembly().Location;
                FileSystemInfo thisInfo = new FileInfo(fileName);
                // The "Global\\" prefix puts the name in the machine-wide namespace on Windows, so
                // instances in other user sessions see it too. Because only the file name is used,
                // copies with the same file name in different folders share one mutex.
                string mutexName = "Global\\" + thisInfo.Name;
                // Passing initiallyOwned as true requests ownership, which Windows grants only
                // when this call creates the mutex. The static TRMutex field keeps the handle
                // referenced, so the named object stays in existence while this process runs.
                TRMutex = new Mutex(true, mutexName, out isCreated);
                // Releasing ownership does not close the handle. The name therefore stays
                // registered, and a later instance still receives isCreated as false.
                if (isCreated)
                {
                    // Do a release here to ensure mutex does not end up held accidentally.
                    TRMutex.ReleaseMutex();
                } // if.
            }
            catch (Exception ex)
            {
                // If the constructor fails, for example because access to an existing mutex is
                // denied, isCreated is still false and the process is treated as not being the
                // first instance.
                ErrorMessageDisplays.ShowError(ex, MethodInfo.GetCurrentMethod().Name);
            } // try-catch.

            // The result reflects only whether this call created the mutex, not whether the other
            // instance is still responsive.
            return isCreated;
        }


        /// <summary>
        /// Check for missing dlls at startup by checking if class variables have been instantiated for all/several classes.
        /// </summary>
        /// <returns>A <c>bool</c> with a value of <c>true</c> if all components are loaded and found, or <c>false</c> if one or more are not.</returns>
        private static bool StartupLaunchCheck()
        {
            // Starts as false, so any exception escaping the checks reports the application as not
            // launchable.
            bool isLoaded = false;
            try
            {
                // Results are collected in a fresh array the size of IsExistings and copied back
                // only when every required check passes. A failed startup therefore leaves
                // IsExistings untouched. ComponentKey values are used as indices, so every key
                // that reaches a check must be below this length.
                bool[] localExistings = new bool[AppMain.IsExistings.Length];

                // Required probes set this flag; each nested step below runs only while it is
                // still true.
                bool isAppLaunchable = false;
                // The required components are checked in a fixed order: AcrPublic, Asplash,
                // TRDrivers, XConnections, XLoggers. Each is checked only if the previous one left
                // isAppLaunchable true. For example, if the preferences database is not writable,
                // AcrPublic's probe leaves the flag false, none of the later components are
                // probed, and the method returns false.
                AppMain.StartupComponentsCheck1((int)ComponentKey.AcrPublic, ref isAppLaunchable, ref localExistings); // this call should not throw exception at startup if it doesn't exist.
                if (true == isAppLaunchable)
                {
                    // Asplash is confirmed before the splash screen is shown further down, so a
                    // missing splash assembly is caught and reported by its probe rather than by
                    // the ShowSplashScreen call.
                    AppMain.StartupComponentsCheck1((int)ComponentKey.Asplash, ref isAppLaunchable, ref localExistings); // this call should not throw exception at startup if it doesn't exist.
                    if (true == isAppLaunchable)
                    {
                        // TRDrivers, XConnections and XLoggers receive the closing sentence saying
                        // the program must close, the same ending given to AcrPublic and Asplash.
                        AppMain.StartupComponentsCheck1((int)ComponentKey.TRDrivers, ref isAppLaunchable, ref localExistings); // this call should not throw exception at startup if it doesn't exist.
                        if (true == isAppLaunchable)
                        {
                            AppMain.StartupComponentsCheck1((int)ComponentKey.XConnections, ref isAppLaunchable, ref localExistings); // this call should not throw exception at startup if it doesn't exist.
                            if (true == isAppLaunchable)
                            {
                                AppMain.StartupComponentsCheck1((int)ComponentKey.XLoggers, ref isAppLaunchable, ref localExistings); // this call should not throw exception at startup if it doesn't exist.
                                if (true == isAppLaunchable)
                                {
                                    // The flag is cleared before the optional checks. Those checks
                                    // do not change it, and it is set true again after the loop
                                    // whatever they find, so optional components cannot block
                                    // launch.
                                    isAppLaunchable = false;
                                    // The splash screen is shown only after all five required
                                    // components pass, and before the optional components are
                                    // probed.
                                    Splash.ShowSplashScreen(false);

                                    // Enum.GetValues returns every ComponentKey member, including
                                    // None, which StartupComponentsCheck1 marks present without
                                    // probing. The five required keys are skipped here because
                                    // they were already checked above.
                                    foreach (int componentIndex in Enum.GetValues(typeof(ComponentKey)))
                                    {
                                        if ((int)ComponentKey.AcrPublic != componentIndex
                                            && (int)ComponentKey.Asplash != componentIndex
                                            && (int)ComponentKey.TRDrivers != componentIndex
                                            && (int)ComponentKey.XConnections != componentIndex
                                            && (int)ComponentKey.XLoggers != componentIndex)
                                        {
                                            AppMain.StartupComponentsCheck1(componentIndex, ref isAppLaunchable, ref localExistings);
                                        } // if.
                                    } // for-each.

                                    // Publishes the collected results. This is the only point in
                                    // this method that replaces IsExistings, and it is reached
                                    // only when all five required checks passed.
                                    AppMain.IsExistings = localExistings;
                                    isAppLaunchable = true;
                                } // if.
                            } // if.
                        } // if.
                    } // if.
                } // if.

                // The return value is true only if control reached the end of the innermost
                // branch; any earlier failed required check leaves it false.
                isLoaded = isAppLaunchable;
            }
            catch (Exception ex)
            {
                // An unexpected exception is shown to the user, and isLoaded stays false, so the
                // caller treats launch as not possible.
                ErrorMessageDisplays.ShowError(ex, MethodInfo.GetCurrentMethod().Name);
            } // try-catch.

            return isLoaded;
        }


        /// <summary>
		/// This generic method performs some branching logic to the most appropriate
        /// component verification subroutines, and error messages.
		/// </summary>
        private static void StartupComponentsCheck1(int componentIndex, ref bool isAppLaunchable, ref bool[] isStartupExistings)
        {
            // These are message templates. exMessage and exTarget each take one argument through
            // String.Format. For example, the Calibration key formats exTarget as "The Calibration
            // module is missing or cannot be instantiated."
            string exMessage = "Exception Message: {0}";
            string exTarget = "The {0} module is missing or cannot be instantiated.";
            // The two newline characters leave a blank line between this explanation and whichever
            // closing sentence is appended to it.
            string exStack = "TrendReader may currently be running under a different user name, or may need to be reinstalled." + '\n' + '\n';
            // exStackEnd is passed for components whose absence stops launch. exStackContinue is
            // passed for components whose absence only limits features.
            string exStackEnd = "TrendReader must close.";
            string exStackContinue = "TrendReader may continue, but with limitations.";
            try
            {
                // This switch only chooses which closing sentence goes with each component;
                // StartupComponentsCheck2 then chooses the probe to run.
                switch (componentIndex)
                {
                    case (int)ComponentKey.None:
                        {
                            // None has no assembly behind it, so its slot is marked present
                            // directly. The None value must still fall inside the array bounds.
                            isStartupExistings[componentIndex] = true;
                        } break;

                    // Block A for components that should cause app exit type behaviors.
                    case (int)ComponentKey.AcrPublic:
                    case (int)ComponentKey.Asplash:
                    {
                        // AcrPublic and Asplash are sent on with the closing sentence saying the
                        // program must close.
                        AppMain.StartupComponentsCheck2(ref isAppLaunchable,
                                                            ref isStartupExistings,
                                                            componentIndex,
                                                            exMessage,
                                                            exTarget,
                                                            exStack,
                                                            exStackEnd);

                    } break;

                    // Block B for components that may be non-fatal if not found.
                    case (int)ComponentKey.Calibration:
                    case (int)ComponentKey.CFileFrame:
                    case (int)ComponentKey.Communications:
                    case (int)ComponentKey.DataFolders:
                    case (int)ComponentKey.Equations:
                    case (int)ComponentKey.EquationUtilities:
                    case (int)ComponentKey.Graphs:
                    case (int)ComponentKey.GraphSettingsControl:
                    case (int)ComponentKey.LegacyFiles:
                    case (int)ComponentKey.Realtime:
                    case (int)ComponentKey.Sites:
                    {
                        // Optional components get the "may continue" closing sentence.
                        // isAppLaunchable is passed along, but their branches downstream never
                        // assign it.
                        AppMain.StartupComponentsCheck2(ref isAppLaunchable,
                                                            ref isStartupExistings,
                                                            componentIndex,
                                                            exMessage,
                                                            exTarget,
                                                            exStack,
                                                            exStackContinue);

                    } break;

                    // Block C for components that have shown problems in the past.
                    case (int)ComponentKey.TRDrivers:
                    case (int)ComponentKey.XConnections:
                    case (int)ComponentKey.XLoggers:
                    {
                        // TRDrivers, XConnections and XLoggers are routed with the closing
                        // sentence saying the program must close, like Block A.
                        AppMain.StartupComponentsCheck2(ref isAppLaunchable,
                                                            ref isStartupExistings,
                                                            componentIndex,
                                                            exMessage,
                                                            exTarget,
                                                            exStack,
                                                            exStackEnd);

                    } break;


                    // Keys not listed here are neither probed nor marked, so their slot stays
                    // false in the fresh array.
                    default: { // Break to nothing.
                    } break;
                } // switch.
            }
            catch (Exception ex)
            {
                // Enum.GetName returns null for a value that is not a defined member, which would
                // leave the component name blank. Mapping such values to None keeps the message
                // readable; for example, an index with no matching member is reported as the None
                // module.
                if (false == Enum.IsDefined(typeof(ComponentKey), componentIndex)
                    || componentIndex < 0)
                {
                    componentIndex = (int)ComponentKey.None;
                } // if.

                // This catch appends the closing sentence saying the program must close, whichever
                // group the component belongs to.
                ErrorMessageDisplays.ShowError(MethodInfo.GetCurrentMethod().Name,
                                                String.Format(exMessage, ex.Message),
                                                String.Format(exTarget, Enum.GetName(typeof(ComponentKey), componentIndex)),
                                                exStack + exStackEnd);
            }
        }


        /// <summary>
		/// This generic method performs some branching logic to the most appropriate
        /// component verification subroutines, and error messages.
		/// </summary>
        private static void StartupComponentsCheck2(ref bool isAppLaunchable,
                                                    ref bool[] isStartupExistings,
                                                    int componentIndex,
                                                    string exMessage,
                                                    string exTarget,
                                                    string exStack,
                                                    string exStackEndOrContinue)
        {
            try
            {
                // Each branch runs the component's probe and then marks its slot in
                // isStartupExistings. The slot is written after the probe returns, so an exception
                // propagating out of a probe leaves the slot false.
                switch (componentIndex)
                {
                    // Block A for components that should cause app exit type behaviors.
                    case (int)ComponentKey.AcrPublic:
                        {
                            // Required checks clear the flag first, so it ends true only if the
                            // probe sets it. For example, StartupCheckAcrPublic sets it true only
                            // when the preferences database can be opened for writing.
                            isAppLaunchable = false;
                            AppMain.StartupCheckAcrPublic(ref isAppLaunchable,
                                                               componentIndex,
                                                               exMessage,
                                                               exTarget,
                                                               exStack,
                                                               exStackEndOrContinue);
                            // The component is recorded as present once its probe has returned,
                            // separately from the launch decision carried in isAppLaunchable.
                            isStartupExistings[componentIndex] = true;
                        } break;

                    case (int)ComponentKey.Asplash:
                        {
                            // As with AcrPublic, the flag starts false and only the Asplash
                            // probe's successful read of its static member turns it true.
                            isAppLaunchable = false;
                            AppMain.StartupCheckAsplash(ref isAppLaunchable,
                                                               componentIndex,
                                                               exMessage,
                                                               exTarget,
                                                               exStack,
                                                               exStackEndOrContinue);
                            isStartupExistings[componentIndex] = true;
                        } break;


                    // Block B for components that may be non-fatal if not found.
                    case (int)ComponentKey.Calibration:
                        {
                            // Block B probes take no launch flag, so isAppLaunchable keeps the
                            // value it entered with, whatever they find.
                            AppMain.StartupCheckCalibration(componentIndex,
                                                               exMessage,
                                                               exTarget,
                                                               exStack,
                                                               exStackEndOrContinue);
                            isStartupExistings[componentIndex] = true;
                        } break;

                    case (int)ComponentKey.CFileFrame:
                        {
                            // The CFileFrame slot is set once the probe returns. Any load failure
                            // has already been reported inside the probe with the "may continue"
                            // text.
                            AppMain.StartupCheckCFileFrames(componentIndex,
                                                               exMessage,
                                                               exTarget,
                                                               exStack,
                                                               exStackEndOrContinue);
                            isStartupExistings[componentIndex] = true;
                        } break;

                    case (int)ComponentKey.Communications:
                        {
                            // The Communications probe follows the same optional pattern: report
                            // inside the probe, then mark the slot.
                            AppMain.StartupCheckCommunications(componentIndex,
                                                               exMessage,
                                                               exTarget,
                                                               exStack,
                                                               exStackEndOrContinue);
                            isStartupExistings[componentIndex] = true;
                        } break;

                    case (int)ComponentKey.DataFolders:
                        {
                            // The DataFolders probe is optional; it reports failure itself and
                            // never changes whether the application launches.
                            AppMain.StartupCheckDataFolders(componentIndex,
                                                               exMessage,
                                                               exTarget,
                                                               exStack,
                                                               exStackEndOrContinue);
                            isStartupExistings[componentIndex] = true;
                        } break;

                    case (int)ComponentKey.Equations:
                        {
                            // The Equations probe reads a member of the TRFileFrames Equation
                            // type, which is separate from the CFileFrame probe.
                            AppMain.StartupCheckEquations(componentIndex,
                                                               exMessage,
                                                               exTarget,
                                                               exStack,
                                                               exStackEndOrContinue);
                            isStartupExistings[componentIndex] = true;
                        } break;

                    case (int)ComponentKey.EquationUtilities:
                        {
                            AppMain.StartupCheckEquationUtilities(componentIndex,
                                                               exMessage,
                                                               exTarget,
                                                               exStack,
                                                               exStackEndOrContinue);
                            isStartupExistings[componentIndex] = true;
                        } break;

                    case (int)ComponentKey.Graphs:
                        {
                            // The Graphs, GraphSettingsControl, LegacyFiles, Realtime and Sites
                            // branches repeat the optional pattern with their own probe method.
                            AppMain.StartupCheckGraphs(componentIndex,
                                                               exMessage,
                                                               exTarget,
                                                               exStack,
                                                               exStackEndOrContinue);
                            isStartupExistings[componentIndex] = true;
                        } break;

                    case (int)ComponentKey.GraphSettingsControl:
                        {
                            AppMain.StartupCheckGraphSettingsControl(componentIndex,
                                                               exMessage,
                                                               exTarget,
                                                               exStack,
                                                               exStackEndOrContinue);
                            isStartupExistings[componentIndex] = true;
                        } break;

                    case (int)ComponentKey.LegacyFiles:
                        {
                            AppMain.StartupCheckLegacyFiles(componentIndex,
                                                               exMessage,
                                                               exTarget,
                                                               exStack,
                                                               exStackEndOrContinue);
                            isStartupExistings[componentIndex] = true;
                        } break;

                    case (int)ComponentKey.Realtime:
                        {
                            AppMain.StartupCheckRealtime(componentIndex,
                                                               exMessage,
                                                               exTarget,
                                                               exStack,
                                                               exStackEndOrContinue);
                            isStartupExistings[componentIndex] = true;
                        } break;

                    case (int)ComponentKey.Sites:
                        {
                            AppMain.StartupCheckSites(componentIndex,
                                                               exMessage,
                                                               exTarget,
                                                               exStack,
                                                               exStackEndOrContinue);
                            isStartupExistings[componentIndex] = true;
                        } break;


                    // Block C for components that have shown problems in the past.
                    case (int)ComponentKey.TRDrivers:
                        {
                            // The launch flag is cleared before the TRDrivers probe, in the same
                            // way as for AcrPublic and Asplash.
                            isAppLaunchable = false;
                            AppMain.StartupCheckTRDrivers(ref isAppLaunchable,
                                                               componentIndex,
                                                               exMessage,
                                                               exTarget,
                                                               exStack,
                                                               exStackEndOrContinue);
                            isAppLaunchable = true;
                            isStartupExistings[componentIndex] = true;
                        } break;

                    case (int)ComponentKey.XConnections:
                        {
                            isAppLaunchable = false;
                            AppMain.StartupCheckXConnections(ref isAppLaunchable,
                                                               componentIndex,
                                                               exMessage,
                                                               exTarget,
                                                               exStack,
                                                               exStackEndOrContinue);
                            isAppLaunchable = true;
                            isStartupExistings[componentIndex] = true;
                        } break;

                    case (int)ComponentKey.XLoggers:
                        {
                            isAppLaunchable = false;
                            AppMain.StartupCheckXLoggers(ref isAppLaunchable,
                                                               componentIndex,
                                                               exMessage,
                                                               exTarget,
                                                               exStack,
                                                               exStackEndOrContinue);
                            isAppLaunchable = true;
                            isStartupExistings[componentIndex] = true;
                        } break;


                    // Unlisted values do nothing here, matching the default branch in
                    // StartupComponentsCheck1.
                    default: { // Break to nothing.
                    } break;
                } // switch.
            }
            catch (Exception ex)
            {
                // As in StartupComponentsCheck1, an undefined index is mapped to None so that
                // Enum.GetName produces a name for the message.
                if (false == Enum.IsDefined(typeof(ComponentKey), componentIndex)
                    || componentIndex < 0)
                {
                    componentIndex = (int)ComponentKey.None;
                } // if.

                // This catch appends the ending or continuing sentence that
                // StartupComponentsCheck1 passed in, so an optional component's failure reported
                // here still says the program may continue.
                ErrorMessageDisplays.ShowError(MethodInfo.GetCurrentMethod().Name,
                                                String.Format(exMessage, ex.Message),
                                                String.Format(exTarget, Enum.GetName(typeof(ComponentKey), componentIndex)),
                                                exStack + exStackEndOrContinue);
            }
        }



        /// <summary>
        /// Probes the Preferences component. Reading Preferences.IsLoaded requires its assembly to
        /// load, and the preferences database file must then be writable for launch to proceed.
        /// </summary>
        private static void StartupCheckAcrPublic(ref bool isAppLaunchable,
                                              int componentIndex,
                                              string exMessage,
                                              string exTarget,
                                              string exStack,
                                              string exStackEnd)
        {
            try
            {
                // The value is not used. Reading the static member forces the runtime to load the
                // assembly that declares Preferences and initialize the type, and a failure there
                // surfaces as an exception.
                bool loaded = Preferences.IsLoaded;

                string HomePath = Preferences.PreferencesPath(true);
                string PrefsName = Preferences.PreferencesDBName(true);

                // The message adds a trailing backslash after HomePath, so it names the folder
                // rather than the database file that was tested.
                string accessDeniedMsg = "Could not write to folder: " + HomePath + "\\";
                string accessCaption = "Write Access Denied";

                // GetIsOpenWrite is tested on the full database path, formed by direct
                // concatenation of folder and name. Only a true result allows launch.
                if (true == ExtendedIOFunctionality.GetIsOpenWrite(HomePath + PrefsName))
                {
                    isAppLaunchable = true;
                } // if.
                else
                {
                    isAppLaunchable = false;
                    // This check runs first among all the probes, so the stop message appears
                    // before any splash screen has been shown.
                    MBox.Show(accessDeniedMsg, accessCaption, MessageBoxButtons.OK, MessageBoxIcon.Stop, true);
                } // if-else.
            }
            catch (Exception ex)
            {
                // isAppLaunchable keeps the false value set by StartupComponentsCheck2, so an
                // exception here also blocks launch.
                if (false == Enum.IsDefined(typeof(ComponentKey), componentIndex)
                    || componentIndex < 0)
                {
                    componentIndex = (int)ComponentKey.None;
                } // if.

                // The message names the method and component and appends the closing sentence
                // passed in, which for this component says the program must close.
                ErrorMessageDisplays.ShowError(MethodInfo.GetCurrentMethod().Name,
                                                String.Format(exMessage, ex.Message),
                                                String.Format(exTarget, Enum.GetName(typeof(ComponentKey), componentIndex)),
                                                exStack + exStackEnd);
            }
        }



        /// <summary>
        /// Probes the splash screen assembly by touching AsplashScreen's static state before
        /// StartupLaunchCheck calls Splash.ShowSplashScreen.
        /// </summary>
        private static void StartupCheckAsplash(ref bool isAppLaunchable,
                                              int componentIndex,
                                              string exMessage,
                                              string exTarget,
                                              string exStack,
                                              string exStackEnd)
        {
            try
            {
                // This read is only a load probe; if the splash assembly or its type cannot be
                // loaded, the next line is never reached.
                bool loaded = AsplashScreen.IsLoaded;

                // Reached only when the read above completed, so true here means the splash type
                // is usable.
                isAppLaunchable = true;
            }
            catch (Exception ex)
            {
                // On failure the flag stays false, so StartupLaunchCheck stops before showing the
                // splash screen.
                if (false == Enum.IsDefined(typeof(ComponentKey), componentIndex)
                    || componentIndex < 0)
                {
                    componentIndex = (int)ComponentKey.None;
                } // if.

                ErrorMessageDisplays.ShowError(MethodInfo.GetCurrentMethod().Name,
                                                String.Format(exMessage, ex.Message),
                                                String.Format(exTarget, Enum.GetName(typeof(ComponentKey), componentIndex)),
                                                exStack + exStackEnd);
            }
        }



        /// <summary>
        /// Probes the TRDrivers component through the static IsLoaded member of its TRDriver type.
        /// </summary>
        private static void StartupCheckTRDrivers(ref bool isAppLaunchable,
                                              int componentIndex,
                                              string exMessage,
                                              string exTarget,
                                              string exStack,
                                              string exStackEnd)
        {
            try
            {
                // Loading TRDriver pulls in its assembly; the result value itself is discarded.
                bool loaded = TRDrivers.TRDriver.IsLoaded;

                // Set only after the probe read completes without throwing.
                isAppLaunchable = true;
            }
            catch (Exception ex)
            {
                // The catch formats the message with the component name, falling back to None for
                // an undefined index.
                if (false == Enum.IsDefined(typeof(ComponentKey), componentIndex)
                    || componentIndex < 0)
                {
                    componentIndex = (int)ComponentKey.None;
                } // if.

                ErrorMessageDisplays.ShowError(MethodInfo.GetCurrentMethod().Name,
                                                String.Format(exMessage, ex.Message),
                                                String.Format(exTarget, Enum.GetName(typeof(ComponentKey), componentIndex)),
                                                exStack + exStackEnd);
            }
        }

        /// <summary>
        /// Probes the XConnections component through the static IsLoaded member of its XConnection
        /// type.
        /// </summary>
        private static void StartupCheckXConnections(ref bool isAppLaunchable,
                                              int componentIndex,
                                              string exMessage,
                                              string exTarget,
                                              string exStack,
                                              string exStackEnd)
        {
            try
            {
                // Only the side effect of loading XConnection matters; the boolean is not
                // consulted.
                bool loaded = XConnections.XConnection.IsLoaded;

                // Reached only when the XConnection type loaded without an exception.
                isAppLaunchable = true;
            }
            catch (Exception ex)
            {
                if (false == Enum.IsDefined(typeof(ComponentKey), componentIndex)
                    || componentIndex < 0)
                {
                    componentIndex = (int)ComponentKey.None;
                } // if.

                // The report ends with the sentence saying the program must close, because
                // StartupComponentsCheck1 passes that text for this group.
                ErrorMessageDisplays.ShowError(MethodInfo.GetCurrentMethod().Name,
                                                String.Format(exMessage, ex.Message),
                                                String.Format(exTarget, Enum.GetName(typeof(ComponentKey), componentIndex)),
                                                exStack + exStackEnd);
            }
        }



        /// <summary>
        /// Probes the XLoggers component, the last required component in StartupLaunchCheck's
        /// chain.
        /// </summary>
        private static void StartupCheckXLoggers(ref bool isAppLaunchable,
                                              int componentIndex,
                                              string exMessage,
                                              string exTarget,
                                              string exStack,
                                              string exStackEnd)
        {
            try
            {
                // Reading XLogger.IsLoaded forces its assembly to load; the value is not
                // inspected.
                bool loaded = XLoggers.XLogger.IsLoaded;

                // Success here is the final condition StartupLaunchCheck waits for before showing
                // the splash screen and probing optional components.
                isAppLaunchable = true;
            }
            catch (Exception ex)
            {
                if (false == Enum.IsDefined(typeof(ComponentKey), componentIndex)
                    || componentIndex < 0)
                {
                    componentIndex = (int)ComponentKey.None;
                } // if.

                ErrorMessageDisplays.ShowError(MethodInfo.GetCurrentMethod().Name,
                                                String.Format(exMessage, ex.Message),
                                                String.Format(exTarget, Enum.GetName(typeof(ComponentKey), componentIndex)),
                                                exStack + exStackEnd);
            }
        }





        /// <summary>
        /// Probes an optional component. Failure is only reported, with the "may continue" closing
        /// sentence, and nothing is handed back to the caller.
        /// </summary>
        private static void StartupCheckCalibration(int componentIndex,
                                              string exMessage,
                                              string exTarget,
                                              string exStack,
                                              string exStackContinue)
        {
            try
            {
                // Touching CalibrationCalculator's static member forces its assembly to load; the
                // value is discarded.
                bool loaded = Calibration.CalibrationCalculator.IsLoaded;
            }
            catch (Exception ex)
            {
                // The same undefined-index mapping as the required probes keeps the component name
                // in the message non-empty.
                if (false == Enum.IsDefined(typeof(ComponentKey), componentIndex)
                    || componentIndex < 0)
                {
                    componentIndex = (int)ComponentKey.None;
                } // if.

                // The closing text comes from StartupComponentsCheck1 as the continuing sentence,
                // so the user is told the application can still run.
                ErrorMessageDisplays.ShowError(MethodInfo.GetCurrentMethod().Name,
                                                String.Format(exMessage, ex.Message),
                                                String.Format(exTarget, Enum.GetName(typeof(ComponentKey), componentIndex)),
                                                exStack + exStackContinue);
            }
        }

        /// <summary>
        /// Probes the optional frame-file component through CFileFrame in the TRFileFrames
        /// namespace.
        /// </summary>
        private static void StartupCheckCFileFrames(int componentIndex,
                                              string exMessage,
                                              string exTarget,
                                              string exStack,
                                              string exStackContinue)
        {
            try
            {
                // Only the load side effect matters; an exception here is reported but does not
                // stop startup.
                bool loaded = TRFileFrames.CFileFrame.IsLoaded;
            }
            catch (Exception ex)
            {
                if (false == Enum.IsDefined(typeof(ComponentKey), componentIndex)
                    || componentIndex < 0)
                {
                    componentIndex = (int)ComponentKey.None;
                } // if.

                // The report mirrors the other optional probes, differing only in the method and
                // component names.
                ErrorMessageDisplays.ShowError(MethodInfo.GetCurrentMethod().Name,
                                                String.Format(exMessage, ex.Message),
                                                String.Format(exTarget, Enum.GetName(typeof(ComponentKey), componentIndex)),
                                                exStack + exStackContinue);
            }
        }

        /// <summary>
        /// Probes the optional Communications component through its Communication type.
        /// </summary>
        private static void StartupCheckCommunications(int componentIndex,
                                              string exMessage,
                                              string exTarget,
                                              string exStack,
                                              string exStackContinue)
        {
            try
            {
                // The read forces the Communications assembly to load; the value is not used.
                bool loaded = Communications.Communication.IsLoaded;
            }
            catch (Exception ex)
            {
                if (false == Enum.IsDefined(typeof(ComponentKey), componentIndex)
                    || componentIndex < 0)
                {
                    componentIndex = (int)ComponentKey.None;
                } // if.

                // This failure is reported with the continuing sentence and leaves the launch
                // decision unchanged.
                ErrorMessageDisplays.ShowError(MethodInfo.GetCurrentMethod().Name,
                                                String.Format(exMessage, ex.Message),
                                                String.Format(exTarget, Enum.GetName(typeof(ComponentKey), componentIndex)),
                                                exStack + exStackContinue);
            }
        }

        /// <summary>
        /// Probes the optional DataFolders component through its DataFolder type.
        /// </summary>
        private static void StartupCheckDataFolders(int componentIndex,
                                              string exMessage,
                                              string exTarget,
                                              string exStack,
                                              string exStackContinue)
        {
            try
            {
                // Loading DataFolder is the whole test; the boolean is discarded.
                bool loaded = DataFolders.DataFolder.IsLoaded;
            }
            catch (Exception ex)
            {
                if (false == Enum.IsDefined(typeof(ComponentKey), componentIndex)
                    || componentIndex < 0)
                {
                    componentIndex = (int)ComponentKey.None;
                } // if.

                // A missing DataFolders assembly is reported, but startup carries on with limited
                // features.
                ErrorMessageDisplays.ShowError(MethodInfo.GetCurrentMethod().Name,
                                                String.Format(exMessage, ex.Message),
                                                String.Format(exTarget, Enum.GetName(typeof(ComponentKey), componentIndex)),
                                                exStack + exStackContinue);
            }
        }

        /// <summary>
        /// Probes the optional Equations component, which reads the Equation type from the
        /// TRFileFrames namespace rather than a separate Equations namespace.
        /// </summary>
        private static void StartupCheckEquations(int componentIndex,
                                              string exMessage,
                                              string exTarget,
                                              string exStack,
                                              string exStackContinue)
        {
            try
            {
                // The read forces the Equation type to load; the value is discarded.
                bool loaded = TRFileFrames.Equation.IsLoaded;
            }
            catch (Exception ex)
            {
                if (false == Enum.IsDefined(typeof(ComponentKey), componentIndex)
                    || componentIndex < 0)
                {
                    componentIndex = (int)ComponentKey.None;
                } // if.

                // This failure is reported like the other optional components, and startup
                // continues.
                ErrorMessageDisplays.ShowError(MethodInfo.GetCurrentMethod().Name,
                                                String.Format(exMessage, ex.Message),
                                                String.Format(exTarget, Enum.GetName(typeof(ComponentKey), componentIndex)),
                                                exStack + exStackContinue);
            }
        }
	}
}
