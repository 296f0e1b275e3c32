/*
 * Finds logger and connection plug-in assemblies, loads each one, and collects them in the shared
 * Preferences.PrefsSingleton.PlugIns list; it also resolves a few application folders from the
 * registry. A caller picks either the registry overload, which walks subkeys under the drivers
 * tree, or the ArrayList overload, which takes seven-string info sets. Both paths build a PlugIn,
 * load its assembly from Path + Filename, resolve its type, read its file version, and only then
 * add it. Failures are reported through PromptMsg or PromptErrorMsg and never thrown to the
 * caller. PlugIn holds one driver's data, PlugInList is a typed collection of them, and
 * CommonMessagesInfo seeds resource keys and default texts for common messages.
 */
namespace ACR.PRIVONO.TRPublic
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Data;
	using System.IO;
	using System.Reflection;
	using Microsoft.Win32;

	/// <summary>
	/// Holds no instance state beyond the message texts, so one instance can run several list
	/// builds; every result lands in the shared PlugIns list, not in this object.
	/// </summary>
	public class PlugInUtility
	{
		#region Definitions

		// special logger error boxes and text
		protected string ZMsgConnectionsEmpty = "No names were found in the Connections Registry.";
		protected string ZMsgConnectionsUnreadable = "The Connections registry was unreadable.";
		protected string ZMsgConnectionUnaccessible = "The {0} Connection assembly was unaccessible.";
		protected string ZMsgLoggersEmpty = "No names were found in the Loggers Registry";
		protected string ZMsgLoggersUnreadable = "The Loggers registry was unreadable.";
		protected string ZMsgLoggerUnaccessible = "The {0} Logger assembly was unaccessible.";
		#endregion
		#region Constructors

		public PlugInUtility()
		{
		}
		#endregion

		#region Registry and Driver Support

		/// <summary>
		/// INTERFACE to Trend-Reader Application: GetConfigDBPath() retrieves the DBPath from
		/// the Windows Registry at startup.
		/// </summary>
		public static void GetConfigDBPath(ref string dbPath)
		{
			RegistryKey regkeyTR = null;
			try
			{
				// The base tree is opened read-only under HKEY_CLASSES_ROOT; when the key is
				// missing, the next branch falls back to the folder of the executing assembly.
				regkeyTR = Registry.ClassesRoot.OpenSubKey(RegistryUtility.GetTrendReaderBaseTree(), false);
				if (regkeyTR != null)
				{
					string dbPathReg = (string) regkeyTR.GetValue("TRPublicPath");
					// A null or empty TRPublicPath value is treated the same as a missing key.
					if (dbPathReg != null && dbPathReg.Length > 0 )
					{
						dbPath = dbPathReg;
					}
					else
					{
						dbPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location).Trim();
					}
				}
				else
				{
					dbPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location).Trim();
				}
				// makes sure it is terminated with a backslash
				if (!(dbPath.EndsWith("\\") == true))
				{
					dbPath += "\\";
				}
			}
			catch(Exception ex)
			{
				return;
			}
		}															   

		/// <summary>
		/// INTERFACE to Trend-Reader Application: Retrieves the App Updates Path from
		/// the Windows Registry.  Defaults to where the executable is now.
		/// </summary>
		public static void GetUpdatesPathFromReg(ref string updatesPathFromReg)
		{
			RegistryKey regkeyTR = null;
			try
			{
				// Same lookup as GetConfigDBPath, but it reads the UpdatesPath value, with the
				// same fallback folder and trailing backslash.
				regkeyTR = Registry.ClassesRoot.OpenSubKey(RegistryUtility.GetTrendReaderBaseTree(), false);
				if (regkeyTR != null)
				{
					string dbPathReg = (string) regkeyTR.GetValue("UpdatesPath");
					if (dbPathReg != null && dbPathReg.Length > 0 )
					{
						updatesPathFromReg = dbPathReg;
					}
					else
					{
						updatesPathFromReg = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location).Trim();
					}
				}
				else
				{
					updatesPathFromReg = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location).Trim();
				}
				// makes sure it is terminated with a backslash
				if (!(updatesPathFromReg.EndsWith("\\") == true))
				{
					updatesPathFromReg += "\\";
				}
			}
			catch(Exception ex)
			{
				return;
			}
		}																  
		
		/// <summary>
		/// INTERFACE to Trend-Reader Application
		/// </summary>
		public static void GetAppPathFromReg(ref string appPathFromReg)
		{
			RegistryKey regkeyTR = null;
			try
			{
				// Same lookup again for the value named Path, which gives the application folder,
				// with the same fallback and trailing backslash.
				regkeyTR = Registry.ClassesRoot.OpenSubKey(RegistryUtility.GetTrendReaderBaseTree(), false);
				if (regkeyTR != null)
				{
					string dbPathReg = (string) regkeyTR.GetValue("Path");
					if (dbPathReg != null && dbPathReg.Length > 0 )
					{
						appPathFromReg = dbPathReg;
					}
					else
					{
						appPathFromReg = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location).Trim();
					}
				}
				else
				{
					appPathFromReg = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location).Trim();
				}
				// makes sure it is terminated with a backslash
				if (!(appPathFromReg.EndsWith("\\") == true))
				{
					appPathFromReg += "\\";
				}
			}
			catch(Exception ex)
			{
				return;
			}
		}													  

		/// <summary>
		/// SetLoggerDriverList
		/// </summary>
		public bool SetLoggerDriverList(bool isAllAccess)
		{
			// With isAllAccess the drivers tree is tried under HKEY_CLASSES_ROOT first and then
			// under HKEY_CURRENT_USER; without it only HKEY_CURRENT_USER is read. Each matching
			// subkey is handed to SetLoggerDriverInfo, which appends to PlugIns.
			bool bSuccessful = false;
			RegistryKey regkeyTR = null;
			try
			{
				// Here isFirstTry means the HKEY_CLASSES_ROOT key opened; it is reused further
				// down for a different purpose.
				bool isFirstTry = false;
				if (isAllAccess)
				{
					regkeyTR = Registry.ClassesRoot.OpenSubKey(RegistryUtility.GetDriversBaseTree(), false); // making sure the key is not being edited
					if (regkeyTR != null)
					{
						isFirstTry = true;
					}
					else
					{
						Preferences.PrefsSingleton.PromptMsg("PlugInUtility", ZMsgLoggersUnreadable, GetResource("ZMsgLoggersUnreadable", ZMsgLoggersUnreadable), 1);
					}
				}
				// Runs when isAllAccess is false or the HKEY_CLASSES_ROOT open failed, so the
				// current-user tree is the fallback in both cases.
				if (isFirstTry == false)
				{
					regkeyTR = Registry.CurrentUser.OpenSubKey(RegistryUtility.GetDriversBaseTree(), false); // making sure the key is not being edited
				}
				if (regkeyTR != null)
				{
					string[] subKeyNames = regkeyTR.GetSubKeyNames();
					// From here isFirstTry means at least one subkey name was found, and the
					// success test below depends on it.
					isFirstTry = false;
					if(subKeyNames != null && subKeyNames.Length > 0)
					{
						isFirstTry = true;
						//Find the one(s) we need
						for(int i=0; i< subKeyNames.Length; i++)
						{
							if (subKeyNames[i] != null && subKeyNames[i].Length > 0)
							{  	
								// In express-limited mode only the one named logger subkey is
								// accepted, compared without case; otherwise any subkey whose name
								// ends in the loggers suffix qualifies.
								if (Preferences.PrefsSingleton.IsExpressLimited == true)
								{
									if (string.Equals(subKeyNames[i], "JR_TRH_NautilusLogger", StringComparison.OrdinalIgnoreCase))
									{
										SetLoggerDriverInfo(ref regkeyTR, subKeyNames, i);
									}
								}
								else
								{
									if(subKeyNames[i].EndsWith(RegistryUtility.LoggersIDSuffix, StringComparison.OrdinalIgnoreCase))
									{
										SetLoggerDriverInfo(ref regkeyTR, subKeyNames, i);
									}
								}
							}
						}
					}
					// Success needs found subkeys and a non-empty PlugIns list. That list is
					// shared, so entries added by earlier calls, connections included, also count
					// toward it.
					if (isFirstTry == true && Preferences.PrefsSingleton.PlugIns != null && Preferences.PrefsSingleton.PlugIns.Count > 0)
					{
						bSuccessful = true;
					}
					else
					{
						Preferences.PrefsSingleton.PromptMsg("PlugInUtility", ZMsgLoggersEmpty, GetResource("ZMsgLoggersEmpty", ZMsgLoggersEmpty), 1);
					}
				}
				else if (isAllAccess == false)
				{
					Preferences.PrefsSingleton.PromptMsg("PlugInUtility", ZMsgLoggersUnreadable, GetResource("ZMsgLoggersUnreadable", ZMsgLoggersUnreadable), 1);
				}
			}
			catch(System.Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
			return bSuccessful;
		}

		/// <summary>
		/// Reads one driver subkey's values into a new logger PlugIn, loads its assembly and
		/// resolves its type; the PlugIn is added to PlugIns only when that type resolves.
		/// </summary>
		private void SetLoggerDriverInfo(ref RegistryKey regkeyTR, string[] driverNames, int index)
		{
			try
			{
				string workingName = driverNames[index];
				PlugIn WorkingDriverInfo = new PlugIn(PlugInKey.Logger);
				WorkingDriverInfo.AssemblyType = null;
				if(workingName != null)
				{
					// If the subkey cannot be opened, driver is null and the next GetValue throws;
					// the catch below reports it and nothing is added.
					RegistryKey driver = regkeyTR.OpenSubKey(workingName);
					WorkingDriverInfo.Description = (string) driver.GetValue("Description");
					WorkingDriverInfo.TypeString = (string) driver.GetValue("Type");
					WorkingDriverInfo.Filename = (string) driver.GetValue("Filename");
					WorkingDriverInfo.Namespace = (string) driver.GetValue("Namespace");
					WorkingDriverInfo.Path = (string) driver.GetValue("Path");
					WorkingDriverInfo.WorkingNames = (string) driver.GetValue("WorkingNames");
					WorkingDriverInfo.Version = (string) driver.GetValue("Version");
					WorkingDriverInfo.AssemblyType = null;
					if (WorkingDriverInfo.Path != null && WorkingDriverInfo.Filename != null && 
						WorkingDriverInfo.Path.Length > 0 && WorkingDriverInfo.Filename.Length > 0)
					{
						// Path and Filename are concatenated with no separator, so Path must
						// already end with one, for example "C:\Drivers\" + "Log.dll".
						Assembly assem = Assembly.LoadFrom(WorkingDriverInfo.Path + WorkingDriverInfo.Filename);
						if (assem != null)
						{
							// add the namespace when the assembly is retrieved
							if (WorkingDriverInfo.Namespace != null && WorkingDriverInfo.Namespace.Length != 0)
							{
								// The type name is Namespace + "." + TypeString, so "Acme" and
								// "Logger" give "Acme.Logger". With throwOnError true, a missing
								// type throws into the catch instead of returning null.
								WorkingDriverInfo.AssemblyType = assem.GetType(WorkingDriverInfo.Namespace + "." + WorkingDriverInfo.TypeString, true);
							}
							else
							{
								WorkingDriverInfo.AssemblyType = assem.GetType(WorkingDriverInfo.TypeString, true);
							}
						}
					}
				}
				// IsFileFound records whether the version read succeeded; the plug-in is added
				// even when that read fails.
				if (WorkingDriverInfo.AssemblyType != null)
				{
					WorkingDriverInfo.IsFileFound = GetDriverVersionInfo(ref WorkingDriverInfo);
					Preferences.PrefsSingleton.PlugIns.Add(WorkingDriverInfo);
				}
				else
				{
					Preferences.PrefsSingleton.PromptMsg("PlugInUtility", ZMsgLoggerUnaccessible, GetResource("ZMsgLoggerUnaccessible", ZMsgLoggerUnaccessible), 1);
				}
			}
			catch(System.Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
		}

		/// <summary>
		/// SetLoggerDriverList
		/// new SetLoggerDriverList functionality to handle the self-registering logger methodology
		/// </summary>
		public bool SetLoggerDriverList(ArrayList aa_DriverInfoSets)
		{
			// Takes info sets supplied in memory instead of reading the registry. Null entries are
			// skipped, and each remaining entry goes to SetLoggerDriverInfo(ArrayList, int).
			bool bSuccessful = false;
			try
			{
				if (aa_DriverInfoSets != null && aa_DriverInfoSets.Count > 0)
				{
					//Find the one(s) we need
					for(int i=0; i< aa_DriverInfoSets.Count; i++)
					{
						if (aa_DriverInfoSets[i] != null)
						{  	
							SetLoggerDriverInfo(aa_DriverInfoSets, i);
						}
					}
				}
				// As in the registry overload, success only checks that the shared PlugIns list is
				// non-empty, so an earlier load can make this return true even when no set here
				// loaded.
				if (Preferences.PrefsSingleton.PlugIns != null && Preferences.PrefsSingleton.PlugIns.Count > 0)
				{
					bSuccessful = true;
				}
				else
				{
					Preferences.PrefsSingleton.PromptMsg("PlugInUtility", ZMsgLoggersEmpty, GetResource("ZMsgLoggersEmpty", ZMsgLoggersEmpty), 1);
				}
			}
			catch(System.Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
			return bSuccessful;
		}
		
		/// <summary>
		/// Each entry must be a string[] laid out as Description, Type, Filename, Namespace, Path,
		/// WorkingNames, Version; elements beyond the seventh are ignored.
		/// </summary>
		private void SetLoggerDriverInfo(ArrayList aa_DriverInfoSets, int aa_Index)
		{
			try
			{
				PlugIn WorkingDriverInfo = new PlugIn(PlugInKey.Logger);
				// An element that is not a string[] throws InvalidCastException here, which the
				// catch reports.
				string[] driverInfo = (string[])aa_DriverInfoSets[aa_Index];
				// With fewer than seven strings, AssemblyType stays null and the unaccessible
				// message is shown instead.
				if (driverInfo != null && driverInfo.Length >= 7)
				{
					WorkingDriverInfo.Description = driverInfo[0];
					WorkingDriverInfo.TypeString = driverInfo[1];
					WorkingDriverInfo.Filename = driverInfo[2];
					WorkingDriverInfo.Namespace = driverInfo[3];
					WorkingDriverInfo.Path = driverInfo[4];
					WorkingDriverInfo.WorkingNames = driverInfo[5];
					WorkingDriverInfo.Version = driverInfo[6];
					WorkingDriverInfo.AssemblyType = null;
					if (WorkingDriverInfo.Path != null && WorkingDriverInfo.Filename != null && 
						WorkingDriverInfo.Path.Length > 0 && WorkingDriverInfo.Filename.Length > 0)
					{
						Assembly assem = Assembly.LoadFrom(WorkingDriverInfo.Path + WorkingDriverInfo.Filename);
						if (assem != null)
						{
							if (WorkingDriverInfo.Namespace != null && WorkingDriverInfo.Namespace.Length != 0)
							{
								WorkingDriverInfo.AssemblyType = assem.GetType(WorkingDriverInfo.Namespace + "." + WorkingDriverInfo.TypeString, true);
							}
							else
							{
								WorkingDriverInfo.AssemblyType = assem.GetType(WorkingDriverInfo.TypeString, true);
							}
						}
					}
				}
				if (WorkingDriverInfo.AssemblyType != null)
				{
					WorkingDriverInfo.IsFileFound = GetDriverVersionInfo(ref WorkingDriverInfo);
					Preferences.PrefsSingleton.PlugIns.Add(WorkingDriverInfo);
				}
				else
				{
					Preferences.PrefsSingleton.PromptMsg("PlugInUtility", ZMsgLoggerUnaccessible, GetResource("ZMsgLoggerUnaccessible", ZMsgLoggerUnaccessible), 1);
				}
			}
			catch(System.Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
		}

		/// <summary>
		/// SetConnectionDriverList
		/// </summary>
		public bool SetConnectionDriverList(bool isAllAccess)
		{
			// Mirrors the registry logger overload, but matches connection subkeys and reports
			// with the Connections messages.
			bool bSuccessful = false;
			RegistryKey regkeyTR = null;
			try
			{
				bool isFirstTry = false;
				if (isAllAccess)
				{
					regkeyTR = Registry.ClassesRoot.OpenSubKey(RegistryUtility.GetDriversBaseTree(), false); // making sure the key is not being edited
					if (regkeyTR != null)
					{
						isFirstTry = true;
					}
					else
					{
						Preferences.PrefsSingleton.PromptMsg("PlugInUtility", ZMsgConnectionsUnreadable, GetResource("ZMsgConnectionsUnreadable", ZMsgConnectionsUnreadable), 1);
					}
				}
				if (isFirstTry == false)
				{
					regkeyTR = Registry.CurrentUser.OpenSubKey(RegistryUtility.GetDriversBaseTree(), false); // making sure the key is not being edited
				}
				if (regkeyTR != null)
				{
					string[] subKeyNames = regkeyTR.GetSubKeyNames();
					isFirstTry = false;
					if(subKeyNames != null && subKeyNames.Length > 0)
					{
						isFirstTry = true;
						//Find the one(s) we need
						for(int i=0; i< subKeyNames.Length; i++)
						{
							if (subKeyNames[i] != null && subKeyNames[i].Length > 0)
							{  	
								if (Preferences.PrefsSingleton.IsExpressLimited == true)
								{
									// In express-limited mode only the two named connection
									// subkeys are accepted, compared without case; otherwise names
									// ending in the connections suffix qualify.
									if (string.Equals(subKeyNames[i], "IC102Connection", StringComparison.OrdinalIgnoreCase) || string.Equals(subKeyNames[i], "SerialConnection", StringComparison.OrdinalIgnoreCase))
									{
										SetConnectionDriverInfo(ref regkeyTR, subKeyNames, i);
									}
								}
								else
								{
									if(subKeyNames[i].EndsWith(RegistryUtility.ConnsIDSuffix, StringComparison.OrdinalIgnoreCase))
									{
										SetConnectionDriverInfo(ref regkeyTR, subKeyNames, i);
									}
								}
							}
						}
					}
					// Because PlugIns also holds any loggers added earlier, a non-empty list does
					// not by itself mean a connection was loaded.
					if (isFirstTry == true && Preferences.PrefsSingleton.PlugIns != null && Preferences.PrefsSingleton.PlugIns.Count > 0)
					{
						bSuccessful = true;
					}
					else
					{
						Preferences.PrefsSingleton.PromptMsg("PlugInUtility", ZMsgConnectionsEmpty, GetResource("ZMsgConnectionsEmpty", ZMsgConnectionsEmpty), 1);
					}
				}
				else if (isAllAccess == false)
				{
					Preferences.PrefsSingleton.PromptMsg("PlugInUtility", ZMsgConnectionsUnreadable, GetResource("ZMsgConnectionsUnreadable", ZMsgConnectionsUnreadable), 1);
				}
			}
			catch(System.Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
			return bSuccessful;
		}

		/// <summary>
		/// Mirrors the registry logger reader, but builds a PlugIn of the Connection kind.
		/// </summary>
		private void SetConnectionDriverInfo(ref RegistryKey regkeyTR, string[] driverNames, int index)
		{
			try
			{
				string workingName = driverNames[index];
				PlugIn WorkingDriverInfo = new PlugIn(PlugInKey.Connection);
				WorkingDriverInfo.AssemblyType = null;
				if(workingName != null)
				{
					RegistryKey driver = regkeyTR.OpenSubKey(workingName);
					WorkingDriverInfo.Description = (string) driver.GetValue("Description");
					WorkingDriverInfo.TypeString = (string) driver.GetValue("Type");
					WorkingDriverInfo.Filename = (string) driver.GetValue("Filename");
					WorkingDriverInfo.Namespace = (string) driver.GetValue("Namespace");
					WorkingDriverInfo.Path = (string) driver.GetValue("Path");
					WorkingDriverInfo.WorkingNames = (string) driver.GetValue("WorkingNames");
					WorkingDriverInfo.Version = (string) driver.GetValue("Version");
					WorkingDriverInfo.AssemblyType = null;
					if (WorkingDriverInfo.Path != null && WorkingDriverInfo.Filename != null && 
						WorkingDriverInfo.Path.Length > 0 && WorkingDriverInfo.Filename.Length > 0)
					{
						Assembly assem = Assembly.LoadFrom(WorkingDriverInfo.Path + WorkingDriverInfo.Filename);
						if (assem != null)
						{
							if (WorkingDriverInfo.Namespace != null && WorkingDriverInfo.Namespace.Length != 0)
							{
								WorkingDriverInfo.AssemblyType = assem.GetType(WorkingDriverInfo.Namespace + "." + WorkingDriverInfo.TypeString, true);
							}
							else
							{
								WorkingDriverInfo.AssemblyType = assem.GetType(WorkingDriverInfo.TypeString, true);
							}
						}
					}
				}
				if (WorkingDriverInfo.AssemblyType != null)
				{
					WorkingDriverInfo.IsFileFound = GetDriverVersionInfo(ref WorkingDriverInfo);
					Preferences.PrefsSingleton.PlugIns.Add(WorkingDriverInfo);
				}
				else
				{
					Preferences.PrefsSingleton.PromptMsg("PlugInUtility", ZMsgConnectionUnaccessible, GetResource("ZMsgConnectionUnaccessible", ZMsgConnectionUnaccessible), 1);
				}
			}
			catch(System.Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
		}

		/// <summary>
		/// SetConnectionDriverList
		/// new SetConnectionDriverList functionality to handle the self-registering serial Connection methodology
		/// </summary>
		public bool SetConnectionDriverList(ArrayList aa_DriverInfoSets)
		{
			// Mirrors the ArrayList logger overload for connection info sets, with the same
			// seven-string layout.
			bool bSuccessful = false;
			try
			{
				if (aa_DriverInfoSets != null && aa_DriverInfoSets.Count > 0)
				{
					//Find the one(s) we need
					for(int i=0; i< aa_DriverInfoSets.Count; i++)
					{
						if (aa_DriverInfoSets[i] != null)
						{  	
							SetConnectionDriverInfo(aa_DriverInfoSets, i);
						}
					}
				}
				if (Preferences.PrefsSingleton.PlugIns != null && Preferences.PrefsSingleton.PlugIns.Count > 0)
				{
					bSuccessful = true;
				}
				else
				{
					Preferences.PrefsSingleton.PromptMsg("PlugInUtility", ZMsgConnectionsEmpty, GetResource("ZMsgConnectionsEmpty", ZMsgConnectionsEmpty), 1);
				}
			}
			catch(System.Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
			return bSuccessful;
		}
		
		/// <summary>
		/// Mirrors the ArrayList logger reader, but builds a PlugIn of the Connection kind.
		/// </summary>
		private void SetConnectionDriverInfo(ArrayList aa_DriverInfoSets, int aa_Index)
		{
			try
			{
				PlugIn WorkingDriverInfo = new PlugIn(PlugInKey.Connection);
				string[] driverInfo = (string[])aa_DriverInfoSets[aa_Index];
				if (driverInfo != null && driverInfo.Length >= 7)
				{
					WorkingDriverInfo.Description = driverInfo[0];
					WorkingDriverInfo.TypeString = driverInfo[1];
					WorkingDriverInfo.Filename = driverInfo[2];
					WorkingDriverInfo.Namespace = driverInfo[3];
					WorkingDriverInfo.Path = driverInfo[4];
					WorkingDriverInfo.WorkingNames = driverInfo[5];
					WorkingDriverInfo.Version = driverInfo[6];
					WorkingDriverInfo.AssemblyType = null;
					if (WorkingDriverInfo.Path != null && WorkingDriverInfo.Filename != null && 
						WorkingDriverInfo.Path.Length > 0 && WorkingDriverInfo.Filename.Length > 0)
					{
						Assembly assem = Assembly.LoadFrom(WorkingDriverInfo.Path + WorkingDriverInfo.Filename);
						if (assem != null)
						{
							if (WorkingDriverInfo.Namespace != null && WorkingDriverInfo.Namespace.Length != 0)
							{
								WorkingDriverInfo.AssemblyType = assem.GetType(WorkingDriverInfo.Namespace + "." + WorkingDriverInfo.TypeString, true);
							}
							else
							{
								WorkingDriverInfo.AssemblyType = assem.GetType(WorkingDriverInfo.TypeString, true);
							}
						}
					}
				}
				if (WorkingDriverInfo.AssemblyType != null)
				{
					WorkingDriverInfo.IsFileFound = GetDriverVersionInfo(ref WorkingDriverInfo);
					Preferences.PrefsSingleton.PlugIns.Add(WorkingDriverInfo);
				}
				else
				{
					Preferences.PrefsSingleton.PromptMsg("PlugInUtility", ZMsgConnectionUnaccessible, GetResource("ZMsgConnectionUnaccessible", ZMsgConnectionUnaccessible), 1);
				}
			}
			catch(System.Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
		}

		#endregion

		#region Driver File Info

		/// <summary>
		/// Reads the assembly version from the file at Path + Filename without loading it, writes
		/// the four parts into driverInfo as strings, and returns true only when the file exists
		/// and the read succeeds.
		/// </summary>
		public bool GetDriverVersionInfo(ref PlugIn driverInfo)
		{
			bool bSuccessful = false;
			try
			{
				if (File.Exists(driverInfo.Path + driverInfo.Filename))
				{
					AssemblyName assemblyName = System.Reflection.AssemblyName.GetAssemblyName(driverInfo.Path + driverInfo.Filename);
					driverInfo.VersionMajor = assemblyName.Version.Major.ToString();
					driverInfo.VersionMinor = assemblyName.Version.Minor.ToString();
					driverInfo.VersionBuild = assemblyName.Version.Build.ToString();
					driverInfo.VersionRevision = assemblyName.Version.Revision.ToString();
					bSuccessful = true;
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
			return bSuccessful;
		}
		#endregion
		/// <summary>
		/// Looks up resourceName in the Preferences resource manager for the Preferences culture
		/// and returns the default when the result is null or empty, or when the lookup throws.
		/// </summary>
		private string GetResource(string resourceName, string resourceDefault)
		{
			string strWorking = resourceDefault;
			try
			{
				string incomingValue = "";
				incomingValue = Preferences.RM.GetString(resourceName, Preferences.CI);
				if (incomingValue != null && incomingValue.Length > 0)
				{
					strWorking = incomingValue;
				}
			}
			catch (System.Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
			return strWorking;
		}
	}

	#region PlugInList Supporting Class

	/// <summary>
	/// Describes one logger or connection driver: where its file is, which type to create, and the
	/// version read from its file.
	/// </summary>
	public class PlugIn
	{
		#region Members

		/// <summary>
		/// Stays null until the driver's type has been resolved from its loaded assembly; the list
		/// builders add a PlugIn only when it is set.
		/// </summary>
		private System.Type m_AssemblyType = null;
		private string m_Description = "";
		private string m_Filename = "";
		private bool m_IsDriverInDefaultsList = false;
		private bool m_IsFileFound = false;
		private string m_Namespace = "";
		private string m_Path = "";
		private PlugInKey m_PlugInType = PlugInKey.Unset;
		private string m_TypeString = "";
		private string m_Version = "";
		private string m_VersionBuild = "";
		private string m_VersionMajor = "";
		private string m_VersionMinor = "";
		private string m_VersionRevision = "";
		private string m_WorkingNames = "";
		
		#endregion

        #region Accessors

		public System.Type AssemblyType
		{
			get{return this.m_AssemblyType;}
			set{this.m_AssemblyType = value;}
		}
		
		public string Description
		{
			get{return this.m_Description;}
			set{this.m_Description = value;}
		}
		
		public string Filename
		{
			get{return this.m_Filename;}
			set{this.m_Filename = value;}
		}
		
		public bool IsDriverInDefaultsList
		{
			get{return m_IsDriverInDefaultsList;}
			set{m_IsDriverInDefaultsList = value;}
		}
		
		public bool IsFileFound
		{
			get{return m_IsFileFound;}
			set{m_IsFileFound = value;}
		}
		
		public string Namespace
		{
			get{return this.m_Namespace;}
			set{this.m_Namespace = value;}
		}
		
		public string Path
		{
			get{return this.m_Path;}
			set{this.m_Path = value;}
		}
		
		public PlugInKey PlugInType
		{
			get{return m_PlugInType;}
			set{m_PlugInType = value;}
		}
		
		public string TypeString
		{
			get{return this.m_TypeString;}
			set{this.m_TypeString = value;}
		}
		
		public string Version
		{
			get{return this.m_Version;}
			set{this.m_Version = value;}
		}
		
		/// <summary>
		/// Left-pads with zeros to at least three characters, so "7" becomes "007"; longer values
		/// such as "1234" are kept as they are.
		/// </summary>
		public string VersionBuild
		{
			get{return this.m_VersionBuild;}
			set{this.m_VersionBuild = value;
				while (m_VersionBuild != null && m_VersionBuild.Length < 3)
				{
					m_VersionBuild = "0" + m_VersionBuild;
				}
			}
		}

		/// <summary>
		/// Unlike the other version parts, the major number is stored without padding.
		/// </summary>
		public string VersionMajor
		{
			get{return this.m_VersionMajor;}
			set{this.m_VersionMajor = value;}
		}

		/// <summary>
		/// Left-pads with zeros to at least two characters, so "5" becomes "05".
		/// </summary>
		public string VersionMinor
		{
			get{return this.m_VersionMinor;}
			set{this.m_VersionMinor = value;
				while (m_VersionMinor != null && m_VersionMinor.Length < 2)
				{
					m_VersionMinor = "0" + m_VersionMinor;
				}
			}
		}

		/// <summary>
		/// Left-pads with zeros to at least five characters, so "42" becomes "00042".
		/// </summary>
		public string VersionRevision
		{
			get{return this.m_VersionRevision;}
			set{m_VersionRevision = value;
				while (m_VersionRevision != null && m_VersionRevision.Length < 5)
				{
					m_VersionRevision = "0" + m_VersionRevision;
				}
			}
		}

		public string WorkingNames
		{
			get{return this.m_WorkingNames;}
			set{m_WorkingNames = value;}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// The kind is fixed at construction, and the list builders pass Logger or Connection.
		/// </summary>
		public PlugIn(PlugInKey argPlugInType)
		{
			PlugInType = argPlugInType;
		}

		#endregion
	}
	#endregion
	#region Logger and Connection Assemblies

	/// <summary>
	/// Typed wrapper over CollectionBase, so callers get PlugIn items back without casting.
	/// </summary>
	public class PlugInList : CollectionBase  
	{
		#region Accessors

		public PlugIn this[int index]
		{
			// The getter casts each item to PlugIn and throws if some other object was stored
			// through the base IList.
			get{return (PlugIn)List[index];}
			set{List[index] = value;}
		}

		#endregion

		#region Methods

		public int Add(PlugIn argPlugIn)
		{
			return List.Add(argPlugIn);
		}

		public void Insert(int index, PlugIn argPlugIn)
		{
			List.Insert(index,argPlugIn);
		}

		public void Remove(PlugIn argPlugIn)
		{
			List.Remove(argPlugIn);
		}

		public bool Contains(PlugIn argPlugIn)
		{
			return List.Contains(argPlugIn);
		}

		public int IndexOf(PlugIn argPlugIn)
		{
			return List.IndexOf(argPlugIn);
		}
		#endregion
	}

	#endregion
	#region CommonMessagesInfo

	/// <summary>
	/// Pairs each common message with a resource key and a default text; ResourcedValue starts as
	/// the default until something replaces it.
	/// </summary>
	public struct CommonMessagesInfo
	{
		public ResourcedInfo ErrorLine1;
		public ResourcedInfo ErrorLine2;
		public ResourcedInfo ErrorLine3;
		public ResourcedInfo ErrorTitle;
	
		public ResourcedInfo AppName;
		public ResourcedInfo AppShort;

		public ResourcedInfo TemplateACR;
		public ResourcedInfo TemplateEditableACR;
		public ResourcedInfo TemplateFahrenheit;
		public ResourcedInfo TemplateEditableFahrenheit;
		public ResourcedInfo TemplateNew;
		public ResourcedInfo TemplateReadOnly;

		public CommonMessagesInfo(bool setDefaults)
		{
			// Assigning a fresh default instance sets every field before any of them is used,
			// which a struct constructor requires.
			this = new CommonMessagesInfo();
		    // For every entry the key goes in NameValue, the fallback text in DefaultValue, and
		    // ResourcedValue starts as a copy of that fallback.
		    ErrorLine1.NameValue = "ErrorLine1";
			ErrorLine1.DefaultValue = "A System Exception has occured on the {0} module.";
			ErrorLine1.ResourcedValue = ErrorLine1.DefaultValue;
			ErrorLine2.NameValue = "ErrorLine2";
			ErrorLine2.DefaultValue = "Exception Message: {0}";
			ErrorLine2.ResourcedValue = ErrorLine2.DefaultValue;
			ErrorLine3.NameValue = "ErrorLine3";
			ErrorLine3.DefaultValue = "Stack Call: {0}";
			ErrorLine3.ResourcedValue = ErrorLine3.DefaultValue;
			ErrorTitle.NameValue = "ErrorTitle";
			ErrorTitle.DefaultValue = "Error!";
			ErrorTitle.ResourcedValue = ErrorTitle.DefaultValue;

			AppName.NameValue = "AppName";
			AppName.DefaultValue = "TrendReader";
			AppName.ResourcedValue = AppName.DefaultValue;
			AppShort.NameValue = "zmsgAppShort";
			AppShort.DefaultValue = "TrendReader";
			AppShort.ResourcedValue = AppShort.DefaultValue;

			TemplateACR.NameValue = "ACRTemplate";
			TemplateACR.DefaultValue = "Factory";
			TemplateACR.ResourcedValue = TemplateACR.DefaultValue;
			TemplateEditableACR.NameValue = "UserTemplate";
			TemplateEditableACR.DefaultValue = "My Template";
			TemplateEditableACR.ResourcedValue = TemplateEditableACR.DefaultValue;
			TemplateFahrenheit.NameValue = "FahrenheitTemplate";
			TemplateFahrenheit.DefaultValue = "Factory °F";
			TemplateFahrenheit.ResourcedValue = TemplateFahrenheit.DefaultValue;
			TemplateEditableFahrenheit.NameValue = "UserTemplateF";
			TemplateEditableFahrenheit.DefaultValue = "My Template °F";
			TemplateEditableFahrenheit.ResourcedValue = TemplateEditableFahrenheit.DefaultValue;
			TemplateNew.NameValue = "NewTemplate";
			TemplateNew.DefaultValue = "New Template";
			TemplateNew.ResourcedValue = TemplateNew.DefaultValue;
			TemplateReadOnly.NameValue = "ReadOnly";
			TemplateReadOnly.DefaultValue = "(Read-Only)";
			TemplateReadOnly.ResourcedValue = TemplateReadOnly.DefaultValue;
		}
	}
	#endregion
}
