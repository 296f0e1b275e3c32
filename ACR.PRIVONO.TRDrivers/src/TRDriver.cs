/*
 * Loads the connection and logger driver plug-ins listed in Preferences.PrefsSingleton.PlugIns by
 * reflection. Each plug-in's assembly is loaded from Path plus Filename, and its type is looked up
 * as Namespace.TypeString and instantiated. Connection drivers are built with no arguments or with
 * their ID info; logger drivers get the connection that owns them. Default instances go into
 * DefaultConnections and DefaultLoggers, while CreateBaseConnection and CreateBaseLogger only
 * return the new object. Failures are reported through PromptErrorMsg with the method name and the
 * plug-in file, never rethrown.
 */
using System;
using System.IO;
using System.Collections;
using System.Resources;
using System.Reflection;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.TRDrivers
{
	public class TRDriver
	{
		/// <summary>
		/// Captured once, when the class is first used: the culture of that thread, not of later
		/// callers.
		/// </summary>
		public static CultureInfo CI = Thread.CurrentThread.CurrentCulture;
		/// <summary>
		/// Looks up localized strings in the LocString resources embedded in this assembly.
		/// </summary>
		public static ResourceManager RM = new ResourceManager("ACR.PRIVONO.TRDrivers.LocString",Assembly.GetExecutingAssembly());

		public static bool IsLoaded = false;
		public static TRDriver TRDriverSingleton = null;

		// MEMBER VARIABLES

		private BaseConnectionList m_BaseConnections = new BaseConnectionList();
		private BaseLoggerList m_BaseLoggers = new BaseLoggerList();
		/// <summary>
		/// One instance per connection driver plug-in, filled by SetDefaultConnections and searched
		/// by GetDefaultConnectionsIconIndex.
		/// </summary>
		private BaseConnectionList m_DefaultConnections = new BaseConnectionList();
		private BaseLoggerList m_DefaultLoggers = new BaseLoggerList();

		private bool m_IsUnloadingAllDrivers = false;
		/// <summary>
		/// Maps each logger driver's TypeString to its WorkingNames, or to the TypeString itself
		/// when it has none.
		/// </summary>
		private Hashtable m_LoggerDriversHash = new Hashtable();
		private Panel m_PanelConnections = null;

		public TRDriver()
		{
		}

		public BaseConnectionList BaseConnections
		{
			get{ return m_BaseConnections; }
			set{ m_BaseConnections = value; }
		}

		public BaseLoggerList BaseLoggers
		{
			get{ return m_BaseLoggers; }
			set{ m_BaseLoggers = value; }
		}

		public BaseConnectionList DefaultConnections
		{
			get{ return m_DefaultConnections; }
			set{ m_DefaultConnections = value; }
		}

		public BaseLoggerList DefaultLoggers
		{
			get{ return m_DefaultLoggers; }
			set{ m_DefaultLoggers = value; }
		}

		public bool IsUnloadingAllDrivers
		{
			get{ return m_IsUnloadingAllDrivers; }
			set{ m_IsUnloadingAllDrivers = value; }
		}

		public Hashtable LoggerDriversHash
		{
			get{ return m_LoggerDriversHash; }
			set{ m_LoggerDriversHash = value; }
		}

		public Panel PanelConnections
		{
			get{ return m_PanelConnections; }
			set{ m_PanelConnections = value; }
		}

		// INSTANCE METHODS

		public void SetDefaultConnections()
		{
			// Names the plug-in being handled so an error message shows which file failed; it
			// stays " ()" if the failure comes before any connection plug-in.
			string mesgEnd = " ()";

			try
			{
				foreach(PlugIn info in Preferences.PrefsSingleton.PlugIns)
				{
					if(info.PlugInType == PlugInKey.ConnectionDriver)
					{
						mesgEnd = " (" + info.Filename + ")";
						CreateAndAddDefaultConnection(info);
					}
				}
			}
			catch(Exception e)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(e,MethodInfo.GetCurrentMethod().Name + mesgEnd,MethodInfo.GetCurrentMethod().DeclaringType.Name,OutputKey.Both,true,false);
			}
		}

		private void CreateAndAddDefaultConnection(PlugIn piInfo)
		{
			string mesgEnd = " ()";

			try
			{
				mesgEnd = " (" + piInfo.Filename + ")";
				
				// Path is joined to Filename with no separator, so it must already end with one.
				Assembly assy = Assembly.LoadFrom(piInfo.Path + piInfo.Filename);
				
				if(assy != null)
				{

					// Passing true makes a missing type throw, so the catch reports it instead of
					// going on with null.
					Type connection_type = assy.GetType(piInfo.Namespace + "." + piInfo.TypeString, true);

					object[] args = new object[0];
					// Connection drivers need a parameterless constructor here. A type that is not
					// a BaseConnection fails the cast below, so it is neither flagged nor added.
					object driver = Activator.CreateInstance(connection_type, args);

					BaseConnection bConn = (BaseConnection)driver;
					piInfo.IsDriverInDefaultsList = true;
					bConn.PlugInInfo = piInfo;
					DefaultConnections.Add(bConn);
				}

			}
			catch(Exception e)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(e,MethodInfo.GetCurrentMethod().Name + mesgEnd,MethodInfo.GetCurrentMethod().DeclaringType.Name,OutputKey.Both,true,false);
			}

		}


		/// <summary>
		/// Builds a connection through its one-argument constructor taking the ID info. It returns
		/// null after reporting any failure and adds the result to no list.
		/// </summary>
		public BaseConnection CreateBaseConnection(PlugIn piInfo, BaseConnectionIDInfo argConnectionIDInfo)
		{
			BaseConnection bConn = null;
			string mesgEnd = " ()";

			try
			{
				mesgEnd = " (" + piInfo.Filename + ")";

				Assembly assy = Assembly.LoadFrom(piInfo.Path + piInfo.Filename);
				
				if(assy != null)
				{
					Type connection_type = assy.GetType(piInfo.Namespace + "." + piInfo.TypeString, true);

					object[] args = new object[1];
					args[0] = argConnectionIDInfo;
					object driver = Activator.CreateInstance(connection_type, args);
				
					BaseConnection bConnection = (BaseConnection)driver;
					bConnection.PlugInInfo = piInfo;
					
					bConn = bConnection;
				}

			}
			catch(Exception e)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(e,MethodInfo.GetCurrentMethod().Name + mesgEnd,MethodInfo.GetCurrentMethod().DeclaringType.Name,OutputKey.Both,true,false);
			}

			return bConn;
		}

		/// <summary>
		/// Gives the Setting icon of the first default connection whose type string matches
		/// argConnectionTypeString, or argDefaultIndex when none matches or an error occurs.
		/// </summary>
		public int GetDefaultConnectionsIconIndex(BaseConnectionIconIndexKey argIconIndexKey, int argDefaultIndex, string argConnectionTypeString)
		{
			int iBaseLoggerIndex = argDefaultIndex;

			try
			{
				foreach(BaseConnection bConn in DefaultConnections)
				{

					if(bConn.PlugInInfo.TypeString == argConnectionTypeString)
					{
						iBaseLoggerIndex = bConn.GetIconIndex(BaseConnectionIconIndexKey.Setting); // Setting Icon
						break;
					}
				}


			}
			catch(Exception e)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(e,MethodInfo.GetCurrentMethod().Name,MethodInfo.GetCurrentMethod().DeclaringType.Name,OutputKey.Both,true,false);
			}

			return iBaseLoggerIndex;
		}
		/// <summary>
		/// Each logger driver plug-in is built with bConn as its owner. Repeated calls keep adding
		/// to DefaultLoggers.
		/// </summary>
		public void SetDefaultLoggers(BaseConnection bConn)
		{
			string mesgEnd = " (())";

			try
			{
				foreach(PlugIn info in Preferences.PrefsSingleton.PlugIns)
				{
					if(info.PlugInType == PlugInKey.LoggerDriver)
					{
						// Nests the logger file in the connection file, e.g. " (A.dll(B.dll))" for
						// connection A and logger B.
						mesgEnd = " (" + bConn.PlugInInfo.Filename + "(" + info.Filename + "))";
						CreateAndAddDefaultLogger(bConn,info);
					}
				}
			}
			catch(Exception e)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(e,MethodInfo.GetCurrentMethod().Name + mesgEnd,MethodInfo.GetCurrentMethod().DeclaringType.Name,OutputKey.Both,true,false);
			}
		}

		private void CreateAndAddDefaultLogger(BaseConnection bConn, PlugIn piInfo)
		{

			string mesgEnd = " (())";
			try
			{
				mesgEnd = " (" + bConn.PlugInInfo.Filename + "(" + piInfo.Filename + "))";

				Assembly assy = Assembly.LoadFrom(piInfo.Path + piInfo.Filename);
				
				if(assy != null)
				{
					Type logger_type = assy.GetType(piInfo.Namespace + "." + piInfo.TypeString, true);

					object[] args = new object[1];
					args[0] = bConn;
					// Logger drivers need a constructor that takes a single BaseConnection.
					object driver = Activator.CreateInstance(logger_type, args);

					BaseLogger bLogger = (BaseLogger)driver;
					piInfo.IsDriverInDefaultsList = true;
					bLogger.PlugInInfo = piInfo;
					DefaultLoggers.Add(bLogger);
				}

			}
			catch(Exception e)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(e,MethodInfo.GetCurrentMethod().Name + mesgEnd,MethodInfo.GetCurrentMethod().DeclaringType.Name,OutputKey.Both,true,false);
			}
		}

		/// <summary>
		/// Builds a logger owned by bConn without adding it to any list; returns null after
		/// reporting any failure.
		/// </summary>
		public BaseLogger CreateBaseLogger(BaseConnection bConn, PlugIn piInfo)
		{
			BaseLogger bLogger = null;
			string mesgEnd = " (())";

			try
			{
				mesgEnd = " (" + bConn.PlugInInfo.Filename + "(" + piInfo.Filename + "))";

				Assembly assy = Assembly.LoadFrom(piInfo.Path + piInfo.Filename);
				
				if(assy != null)
				{
					Type logger_type = assy.GetType(piInfo.Namespace + "." + piInfo.TypeString, true);

					object[] args = new object[1];
					args[0] = bConn;
					object driver = Activator.CreateInstance(logger_type, args);
				
					BaseLogger bLog = (BaseLogger)driver;
					bLog.PlugInInfo = piInfo;
					
					bLogger = bLog;
				}

			}
			catch(Exception e)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(e,MethodInfo.GetCurrentMethod().Name + mesgEnd,MethodInfo.GetCurrentMethod().DeclaringType.Name,OutputKey.Both,true,false);
			}

			return bLogger;
		}

		public void SetLoggersHash()
		{
			try
			{
				// With no plug-ins, the hash is left empty and nothing is reported.
				if(Preferences.PrefsSingleton.PlugIns != null && Preferences.PrefsSingleton.PlugIns.Count > 0)
				{
					for(int index=0; index < Preferences.PrefsSingleton.PlugIns.Count; index++)
					{
						if(Preferences.PrefsSingleton.PlugIns[index].PlugInType == PlugInKey.LoggerDriver)
						{
							// Hashtable.Add throws on a duplicate TypeString. The catch then ends
							// the loop, so later logger drivers are not added.
							if(Preferences.PrefsSingleton.PlugIns[index].WorkingNames != null && Preferences.PrefsSingleton.PlugIns[index].WorkingNames.Length > 0)
								LoggerDriversHash.Add(Preferences.PrefsSingleton.PlugIns[index].TypeString,Preferences.PrefsSingleton.PlugIns[index].WorkingNames);
							else
								LoggerDriversHash.Add(Preferences.PrefsSingleton.PlugIns[index].TypeString,Preferences.PrefsSingleton.PlugIns[index].TypeString);
						}
					}
				}
			}
			catch(Exception e)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(e,MethodInfo.GetCurrentMethod().Name,MethodInfo.GetCurrentMethod().DeclaringType.Name,OutputKey.Both,true,false);
			}
		}
	}
}
