using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Xml;

using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.Sites
{
	/// <summary>
	/// The Site class tracks the sites saved in the database and
	/// any related activity, handles the transfer of info between
	/// the settings dialogs and the database and settings editor and
	/// the database as well as providing most of the utilities used
	/// by this assembly and the other PRIVONO assemblies.  Local resources
	/// are used for most strings since there is no access to the
	/// related ssettings.
	/// </summary>
	public class Site
	{
		/// <summary>
		/// Site - Made once by the main program (AppMain.PrepSites): loads the resourced texts
		/// and brings the database columns up to date. Names the user gives sites and loggers
		/// may not hold the SQL quote or the list separators ',' and '|'.
		/// </summary>
		public Site()
		{
			// myMessages must hold its defaults before LoadResourcesExtra, which overwrites the
			// texts through ref and falls back on these defaults.
			myMessages = new ResourcedMessagesInfo( true );
			// Names are spliced between quote marks in the SQL built here. ',' splits serial lists
			// in SaveLoggerInfo and logger names in NodeTextSearcher.
			m_InvalidSiteChars = new char[] { '\'', ',', '|' };
			// SetPreferredLoggerDefaults appends to this list, so it must exist before that method
			// runs.
			m_NewLoggerDrivers = new ArrayList();
			LoadResourcesExtra();
			// This sets IsStatusName and the other column flags that LoggerInsertQuery and
			// SaveLoggerInfo branch on; until then they are false.
			CheckDatabase();
		}
		/// <summary>
		/// OpenDatabaseConnection - Opens and checks the internal database connection
		/// </summary>
		/// <param name="dbConnection">reference to database connection</param>
		/// <returns>boolean value indicating pass or fail</returns>
		private bool OpenDatabaseConnection( ref OleDbConnection dbConnection )
		{
			// Initially sets the return parameter value to false
			bool returnValue = false;

			// Each query method opens its own connection here and closes it in its finally block,
			// so no connection is held between calls.
			try {
				// Sets and tries to open the database connection
				dbConnection.ConnectionString = Preferences.PrefsSingleton
												.PreferencesConnectionString( true );
				// A failed open is prompted here and returns false. Callers then skip their query
				// and return their initial value.
				dbConnection.Open();
				returnValue = true;
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return returnValue;
		}
		/// <summary>
		/// GetSites - Returns a list of ASites from the database tbl_conn_settings
		/// </summary>
		/// <param name="isExistingCheck">checks for defaults list if true</param>
		/// <returns>Collection of ASites</returns>
		public ArrayList GetSites( bool isExistingCheck )
		{
			// Initialize the return parameter
			ArrayList returnList = new ArrayList();

			// Make a wrapper call to the query method
			try {
				// SavedSitesQuery reads these by fixed index: [0] is the select list, [1] the
				// table, and [2] to [7] the columns, in that order.
				string[] argFields = new string[8];
				argFields[0] = "*";
				argFields[1] = "tbl_conn_settings";
				argFields[2] = "SITE_NAME";
				argFields[3] = "CONN_NAME";
				argFields[4] = "CONN_TYPE";
				argFields[5] = "CONN_FLAG";
				argFields[6] = "INFO_APP";
				argFields[7] = "INFO_DEVICE";

				returnList = SavedSitesQuery( argFields, isExistingCheck );
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			// SavedSitesQuery catches its own errors, so a failure part-way through gives a
			// partial list rather than an exception.
			return returnList;
		}
		/// <summary>
		/// SavedSitesQuery - Returns a list of ASites from the database tbl_conn_settings
		/// </summary>
		/// <param name="argFields">columns names in the tbl_conn_settings to include</param>
		/// <param name="isExistingCheck">checks for defaults list if true</param>
		/// <returns>ArrayList of filled ASite structures</returns>
		private ArrayList SavedSitesQuery( string[] argFields, bool isExistingCheck )
		{
			// Declares and initializes the return parameter
			ArrayList returnList = new ArrayList();
			// Declare and make a database connection object
			OleDbConnection dbConnection = new OleDbConnection();

			// Opens a wrap call to the database
			try {
				// Wrap call to check database connection
				if ( OpenDatabaseConnection( ref dbConnection ) ) {
					// Declare and make a database command
					OleDbCommand dbCommand = new OleDbCommand();
					// Sets database/data provider connection for command
					dbCommand.Connection = dbConnection;
					// Sets database/data provider command type of text
					dbCommand.CommandType = CommandType.Text;
					// Sets database/data provider command to use SQL
					dbCommand.CommandText = "SELECT " + argFields[0] +
						" FROM " + argFields[1];
					// Declare and initialize a database reader for iteration
					OleDbDataReader dbReader = dbCommand.ExecuteReader();
					// Wrap database iteration
					if ( dbReader.HasRows ) {
						while ( dbReader.Read() ) {
							// Declares a site structure for database retrieved values
							SConnection rInfo = new SConnection();
							// Fill site structure from database retrieved values
							rInfo.NameFromUser = dbReader
												 .GetString( dbReader
															 .GetOrdinal( argFields[2] ) );
							// A DBNull in SITE_NAME, CONN_NAME, CONN_TYPE or CONN_FLAG makes the
							// typed getter throw. The catch ends the read and the rows so far come
							// back unsorted, because SitesSort is then skipped.
							rInfo.NameFromDriver = dbReader
												   .GetString( dbReader
															   .GetOrdinal( argFields[3] ) );
							rInfo.DriverType = dbReader
											   .GetString( dbReader
														   .GetOrdinal( argFields[4] ) );
							rInfo.IsFlagged = dbReader.GetBoolean( dbReader
																   .GetOrdinal( argFields[5] ) );
							// INFO_APP and INFO_DEVICE go through GetValue().ToString(), so a
							// DBNull becomes "" instead of throwing.
							rInfo.AppInfo = dbReader.GetValue( dbReader
																.GetOrdinal( argFields[6] ) ).ToString();
							rInfo.DeviceInfo = dbReader.GetValue( dbReader
																   .GetOrdinal( argFields[7] ) ).ToString();

							// Skip empty structures
							if ( rInfo.NameFromUser != null &&
								 rInfo.NameFromDriver != null ) {
								// Sets initial and removes only if correct boolean
								if ( isExistingCheck ) {
									// Do not add to list if driver is new or unsupported
									if ( Preferences.PrefsSingleton
										 .GetIsDriverInDefaultsList(
												rInfo.DriverType ) != false ) {
										// With isExistingCheck set, only sites whose driver type
										// is in the defaults driver list are kept.
										returnList.Add( rInfo );
									}
								}
								else {
									returnList.Add( rInfo );
								}
							}
						}
						// Sorts the list by type of driver if more than one result
						if ( returnList.Count > 0 ) {
							// SitesSort replaces the list only if it can place every entry;
							// otherwise the database order is returned.
							SitesSort( ref returnList );
						}
					}
					// Closes reader
					dbReader.Close();
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			finally {
				// Close the database connection
				dbConnection.Close();
			}

			return returnList;
		}
		/// <summary>
		/// SitesSort - Sorts by connection type.  First step is to sort the list
		/// by type, then split the list into two lists of selected and unselected
		/// and within those two lists sort by type as well.  Finally the lists are
		/// added back to the original list.
		/// </summary>
		/// <param name="returnList">ArrayList of connections</param>
		public void SitesSort( ref ArrayList returnList )
		{
			// The result replaces returnList only at the end, and only if the count matches. On
			// any exception the caller's list keeps its original order.
			try {
				// Initializes three lists
                ArrayList sortedList = new ArrayList();
                // IsFlagged comes from CONN_FLAG in SavedSitesQuery, and flagged sites always come
                // before unflagged ones in the result.
                ArrayList selectedList = new ArrayList();
                ArrayList unselectedList = new ArrayList();
                // Initializes two lists of just connection names
                ArrayList selectedTempList = new ArrayList();
                // These two lists hold upper-cased names, not structures. The last two passes look
                // each structure up again by name, which is why the names must stay unique.
                ArrayList unselectedTempList = new ArrayList();
                // Initializes the type list
                ArrayList typeTempList = new ArrayList();
                // Stores the current type
                string currentType = "";
                // Initializes a structure to hold the current type's static members
                SConnection TRTypes;

				// Iterates through the supplied list
				for ( int i = 0; i < returnList.Count; ++i ) {
					// Every element must be an SConnection. Any other type, or a null DriverType
					// or NameFromUser further on, throws; the catch then leaves returnList as it
					// was passed in.
					TRTypes = (SConnection)returnList[i];

					// Initialize and skip loggers already in type list
					bool isAlreadyInList = false;
					// Check flag
					if ( TRTypes.IsFlagged ) {
						// Adds to the selected connections list
						selectedList.Add( TRTypes );
					}
					else {
						// Adds to the unselected connections list
						unselectedList.Add( TRTypes );
					}
					// Iterates through the type list
					for ( int j = 0; j < typeTempList.Count; ++j ) {
						currentType = (string)typeTempList[j];
						// Skip if the type is already in the list
						if ( currentType == TRTypes.DriverType.ToUpper() ) {
							isAlreadyInList = true;
							break;
						}
					}
					// Adds the type to the list if not already in the list
					if ( !isAlreadyInList ) {
						// Types are kept upper-cased, so "tcp" and "TCP" form one group.
						typeTempList.Add( TRTypes.DriverType.ToUpper() );
					}
				}

				// Sort the list by type
				typeTempList.Sort();

				// Iterate through the type list
				for ( int i = 0; i < typeTempList.Count; ++i ) {
					// Initializes lists to assist sorting
					ArrayList selUnsortedTempList = new ArrayList();
					ArrayList unselUnsortedTempList = new ArrayList();

					currentType = (string)typeTempList[i];

					// Iterates through the selected list
					for ( int j = 0; j < selectedList.Count; j++ ) {
						TRTypes = (SConnection)selectedList[j];
						// Adds only if the type is self
						if ( currentType == TRTypes.DriverType.ToUpper() ) {
							// Names are stored upper-cased, so the sort below is independent of
							// case. The lookup passes must therefore upper-case the structure
							// names as well.
							selUnsortedTempList.Add( TRTypes.NameFromUser.ToUpper() );
						}
					}
					// Iterates through the unselected list
					for ( int j = 0; j < unselectedList.Count; j++ ) {
						TRTypes = (SConnection)unselectedList[j];
						// Adds only if the type is self
						if ( currentType == TRTypes.DriverType.ToUpper() ) {
							unselUnsortedTempList.Add( TRTypes.NameFromUser.ToUpper() );
						}
					}

					// Special comparer sorts TCP sitea with latest TCP/IP addresses
					// above TCP sites
					selUnsortedTempList.Sort( new CompareSystemPorts() );
					// Default comparer sorts unselected connections
					unselUnsortedTempList.Sort();

					// Combines the type-sorted lists to the final type list
					for ( int j = 0; j < selUnsortedTempList.Count; j++ ) {
						// Appending type by type keeps the type as the outer order and the name as
						// the inner order. Example: types TCP, USB with selected names B, A under
						// TCP give the order A, B for TCP, followed by the USB names.
						selectedTempList.Add( (string)selUnsortedTempList[j] );
					}
					for ( int j = 0; j < unselUnsortedTempList.Count; j++ ) {
						unselectedTempList.Add( (string)unselUnsortedTempList[j] );
					}
				}

				// Iterates through the selected type list
				for ( int i = 0; i < selectedTempList.Count; i++ ) {
					string currentX = (string)selectedTempList[i];

					// Iterates through comparison list
					for ( int j = 0; j < selectedList.Count; j++ ) {
						// Names are matched upper-cased, so two sites whose names differ only in
						// case both resolve to the first such structure here. Site names are
						// expected to be unique ignoring case.
						SConnection currentY = (SConnection)selectedList[j];

						// Matches the sorted and unsorted lists to get
						// the related structures
						if ( currentX.ToUpper() == currentY.NameFromUser.ToUpper() ) {
							sortedList.Add( currentY );
							break;
						}

						// Adds with no comparison if no matches found
						if ( j == selectedList.Count - 1 ) {
							sortedList.Add( currentY );
						}
					}
				}

				// Iterates through the unselected type list
				for ( int i = 0; i < unselectedTempList.Count; i++ ) {
					string currentX = (string)unselectedTempList[i];

					// Iterates through comparison list
					for ( int j = 0; j < unselectedList.Count; j++ ) {
						SConnection currentY = (SConnection)unselectedList[j];

						// Matches the sorted and unsorted lists to get
						// the related structures
						if ( currentX.ToUpper() == currentY.NameFromUser.ToUpper() ) {
							// The count is read before the possible Add below. When the list was
							// empty, the loop starts at -1, does not run, and the site is added
							// only once.
							int sortedCount = sortedList.Count;
							// Adds the current structure if the list is empty
							if ( sortedCount == 0 ) {
								sortedList.Add( currentY );
							}
							// Iterates through the lists from the end
							for ( int m = sortedCount - 1; m >= 0; --m )  {
								// The scan runs from the end, so the entry found is the last one
								// that shares this connection name (NameFromDriver), compared
								// ignoring case.
								SConnection nextY = (SConnection)sortedList[m];

								// Matches the name of the driver and
								// inserts after that driver if a match
								if ( currentY.NameFromDriver.ToUpper() ==
									 nextY.NameFromDriver.ToUpper() ) {
									// Inserting right after the last sorted entry with the same
									// connection name keeps an unselected site beside the other
									// sites of its connection. Because each insert lands after the
									// previous one, several unselected sites of one connection
									// keep their sorted order. Example: selected S1 (type TCP,
									// connection C1); unselected U1 (type USB, C1) and U2 (type
									// TCP, C2). The type order TCP, USB gives the name order U2,
									// U1. U2 finds no C2 entry and is appended, giving [S1, U2].
									// U1 then matches S1 and goes in at index 1, giving [S1, U1,
									// U2].
									sortedList.Insert( m + 1, currentY );
									break;
								}
								// Adds the current structure if no match
								// is found
								if ( m == 0 ) {
									// Reaching index 0 with no match means no sorted entry uses
									// this connection, so the site goes to the end of the list.
									sortedList.Add( currentY );
								}
							}
							// Only the first structure whose name matches is placed. The break
							// leaves the inner search as soon as that placement is done.
							break;
						}

						// Adds with no comparison if no matches found
						if ( j == unselectedList.Count - 1 ) {
			 				sortedList.Add( currentY );
						}
					}
				}

				// Set the return parameter if the sorted lists count
				// is the same as the original
				if ( sortedList.Count == returnList.Count ) {
					// The sorted list is used only when it accounts for as many entries as the
					// input. Otherwise the order the caller passed in is kept.
					returnList = sortedList;
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
		}
		/// <summary>
		/// SiteDelete - Deletes a site from the database
		/// </summary>
		/// <param name="siteName">name of saved site</param>
		/// <returns>boolean value indicating success or failure</returns>
		public bool SiteDelete( string siteName )
		{
			// Initially sets the return parameter to false
			bool returnValue = false;

			try {
				// Delete from connection settings (BCCOde)
				string[] argFields = new string[2];
				argFields[0] = "tbl_conn_settings";
				argFields[1] = "SITE_NAME";

				// Both tables are deleted from independently; the connlogger delete runs even when
				// no settings row matched.
				returnValue = SiteDeleteQuery( argFields, siteName );

				// Delete from connlogger settings (PCCode)
				argFields[0] = "tbl_connlogger_settings";

				// True if either delete removed at least one row.
				if ( SiteDeleteQuery( argFields, siteName ) && !returnValue ) {
					returnValue = true;
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return returnValue;
		}
		/// <summary>
		/// SiteDeleteQuery - deletes a site from the database in whatever
		/// table is indicated
		/// </summary>
		/// <param name="argFields">names of the tables and columns to use</param>
		/// <param name="siteName">name of the site used to make the connection</param>
		/// <returns>boolean value indicating success or failure</returns>
		private bool SiteDeleteQuery( string[] argFields, string siteName )
		{
			// Initially sets the return paramter to false
			bool returnValue = false;
			// Declare and make a database connection object
			OleDbConnection dbConnection = new OleDbConnection();

			// Open a wrapper call to the database
			try {
				// Wrap call to check database connection
				if ( OpenDatabaseConnection( ref dbConnection ) ) {
					// Declare and make a database command
					OleDbCommand dbCommand = new OleDbCommand();
					// Sets database/data provider connection for command
					dbCommand.Connection = dbConnection;
					// Sets database/data provider command type of text
					dbCommand.CommandType = CommandType.Text;
					// Sets database/data provider command to use SQL
					dbCommand.CommandText =
						"DELETE FROM " + argFields[0] +
						" WHERE " + argFields[1] +
						"=" + Preferences.PrefsSingleton.CharQuote +
						siteName + Preferences.PrefsSingleton.CharQuote;
					// Execute command, successful if any records modified
					if ( dbCommand.ExecuteNonQuery() != 0 ) {
						// Zero rows affected, for a name that is not present, counts as failure,
						// the same as an exception.
						returnValue = true;
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			finally {
				// Close the database connection
				dbConnection.Close();
			}
			return returnValue;
		}
		/// <summary>
		/// SiteAdd - Adds a site to the database
		/// </summary>
		/// <param name="siteName">name of the site to add</param>
		/// <param name="connType">connection type of the site to add</param>
		/// <param name="xmlInfo">xml node structure for connection</param>
		/// <returns>boolean value indicating success or failure</returns>
		public bool SiteAdd( string siteName, string connType, string[] xmlInfo )
		{
			// Wrapper call as a non-system connection
			return SiteAdd( siteName, connType, false, xmlInfo);
		}
		/// <summary>
		/// SiteAdd - Adds a site to the database (overload)
		/// </summary>
		/// <param name="siteName">name of the site to add</param>
		/// <param name="connType">connection type of the site to add</param>
		/// <param name="isSystemConnection">indicates whether system connection</param>
		/// <param name="xmlInfo">xml node structure for connection</param>
		/// <returns>boolean value indicating success or failure</returns>
		public bool SiteAdd( string siteName, string connType, bool isSystemConnection, string[] xmlInfo )
		{
			// Initially sets the return parameter to false
			bool returnValue = false;

			// Database query holders
			string[] argOrds  = new string[3];
			// The column order here must match the value order in SiteInsertQuery: name,
			// xmlInfo[2], connType, flag, xmlInfo[0], xmlInfo[1]. xmlInfo therefore needs at least
			// three entries, mapped as INFO_APP, INFO_DEVICE, CONN_NAME.
			string[] argOrds2 = new string[7];

			// Checks to see if site already exists
			try {
				// Initializes return parameter for query
				bool noInfoQuery;

				argOrds[0] = "*";
				argOrds[1] = "tbl_conn_settings";
				argOrds[2] = "tbl_conn_settings.SITE_NAME";

				// The site is added only if no SITE_NAME row matches. Any query failure also
				// blocks the add.
				noInfoQuery = NoInfoQuery( argOrds, siteName );

				// Database query holders
				argOrds2[0] = "tbl_conn_settings";
				argOrds2[1] = "SITE_NAME";
				argOrds2[2] = "CONN_NAME";
				argOrds2[3] = "CONN_TYPE";
				argOrds2[4] = "CONN_FLAG";
				argOrds2[5] = "INFO_APP";
				argOrds2[6] = "INFO_DEVICE";

				// Query only if site doesn't exist
				if ( noInfoQuery ) {
					// Adds site using supplied parameters
					if ( SiteInsertQuery( argOrds2, siteName, connType, isSystemConnection, xmlInfo ) ) {
						// The connlogger defaults are copied only after the insert succeeded.
						// Their outcome is not checked, so true is returned even if none are
						// written.
						returnValue = true;
						// Inserts a default entry for the driver connection into
						// the connlogger table, not for use by application
						DefaultsConnAndLoggerList( connType, siteName );
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			// Returns boolean value
			return returnValue;
		}
		/// <summary>
		/// ResetSiteName - Changes the name of the site in the database
		/// </summary>
		/// <param name="siteName">next site name</param>
		/// <param name="originalName">name of the site to change</param>
		/// <returns>boolean value indicating success or failure</returns>
		public bool ResetSiteName( string siteName, string originalName )
		{
			// Initially sets the return parameter to false
			bool returnValue = false;

			try {
				// Initializes return parameter for query
				bool noInfoQuery;

				// Database query holders
				string[] argOrds = new string[3];
				argOrds[0] = "*";
				argOrds[1] = "tbl_conn_settings";
				argOrds[2] = "tbl_conn_settings.SITE_NAME";

				// The original name must exist and the new one must be free. Renaming a site to
				// its own name therefore fails.
				noInfoQuery = NoInfoQuery( argOrds, originalName );

				// Check to see that the original name exists and the next name does not
				if ( noInfoQuery == false ) {
					noInfoQuery = NoInfoQuery( argOrds, siteName );

					if ( noInfoQuery ) {

						// Database query holders
						argOrds[0] = "tbl_conn_settings";
						// The same column is used in both SET and WHERE; argOrds[2] is left over
						// and ignored by SiteUpdateQuery.
						argOrds[1] = "SITE_NAME";

						if ( SiteUpdateQuery( argOrds, siteName, originalName ) ) {
							returnValue = true;

							// Also do the same for loggers connected to
							// this site
							argOrds[0] = "tbl_connlogger_settings";

							// The connlogger rename result is ignored, so a site with no logger
							// rows still reports success.
							SiteUpdateQuery( argOrds, siteName, originalName );
						}
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return returnValue;
		}
		/// <summary>
		/// ResetLoggerName - Changes the name of the logger in the database
		/// </summary>
		/// <param name="nextName">next logger name</param>
		/// <param name="originalName">name of the logger to change</param>
		/// <returns>boolean value indicating success or failure</returns>
		public bool ResetLoggerName( string nextName, string originalName )
		{
			// Initially sets the return parameter to false
			bool returnValue = false;

			try {
				// Initializes return parameter for query
				bool noInfoQuery;

				// Database query holders
				string[] argOrds = new string[3];

				argOrds[0] = "*";
				argOrds[1] = "tbl_logger_settings";
				argOrds[2] = "LOCAL_NAME";

				noInfoQuery = NoInfoQuery( argOrds, originalName );

				// Check to see that the original name exists and the next name does not
				if ( noInfoQuery == false ) {
					noInfoQuery = NoInfoQuery( argOrds, nextName );

					if ( noInfoQuery ) {

						// Database query holders
						argOrds[0] = "tbl_logger_settings";
						argOrds[1] = "LOCAL_NAME";

						// Only LOCAL_NAME in tbl_logger_settings changes; every row holding
						// originalName there is renamed.
						if ( SiteUpdateQuery( argOrds, nextName, originalName ) ) {
							returnValue = true;
						}
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return returnValue;
		}
		/// <summary>
		/// ResetLoggerName - Changes the name of the logger in the database (overload)
		/// </summary>
		/// <param name="loggerName">serial number</param>
		/// <param name="originalName">original name of logger</param>
		/// <param name="isDefaults">boolean indicating whether the defaults list</param>
		/// <returns>boolean value indicating success or failure</returns>
		public bool ResetLoggerName( string loggerName, string originalName, bool isDefaults )
		{
			// Initially sets the return parameter to false
			bool returnValue = false;

			try {
				// Initializes return parameter for query
				bool noInfoQuery;

				// Database query holders
				string[] argOrds = new string[3];

				argOrds[0] = "*";
				argOrds[1] = "tbl_logger_settings";
				argOrds[2] = "LOCAL_NAME";

				// Database query holders (defaults)
				if ( isDefaults ) {
					// The defaults table is keyed by LOGGER_NAME, so the existence checks use that
					// column instead.
					argOrds[1] = "tbl_logger_defaults";
					argOrds[2] = "LOGGER_NAME";
				}

				noInfoQuery = NoInfoQuery( argOrds, originalName );

				// Check to see that the original name exists and the next name does not
				if ( noInfoQuery == false ) {
					noInfoQuery = NoInfoQuery( argOrds, loggerName );

					if ( noInfoQuery ) {

						// Database query holders
						argOrds[0] = "tbl_logger_settings";
						argOrds[1] = "LOCAL_NAME";

						// Database query holders (defaults)
						if ( isDefaults ) {
							argOrds[0] = "tbl_logger_defaults";
							argOrds[1] = "LOGGER_NAME";
						}

						if ( SiteUpdateQuery( argOrds, loggerName, originalName ) ) {
							returnValue = true;

	 						// Also do the same for application settings
		 					// stored in the database
							if ( !isDefaults ) {
								// For settings, a second update renames LOGGER_NAME values equal
								// to originalName in the same table. Its result is ignored.
								argOrds[1] = "LOGGER_NAME";

								SiteUpdateQuery( argOrds, loggerName, originalName );
							}
						}
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return returnValue;
		}
		/// <summary>
		/// ResetLoggerNameByStatus - Changes the name of the logger in the database
		/// </summary>
		/// <param name="nextName">next name of logger</param>
		/// <param name="originalName">original name of logger</param>
		/// <returns>boolean value indicating success or failure</returns>
		public bool ResetLoggerNameByStatus( string nextName, string originalName )
		{
			// Initially sets the return parameter to false
			bool returnValue = false;

			try {
				// Initializes return parameter for query
				bool noInfoQuery;

				string[] argOrds = new string[3];

				argOrds[0] = "*";
				argOrds[1] = "tbl_logger_settings";
				argOrds[2] = "LOCAL_NAME";

				// Only the new name is checked for being free. The original name is not required
				// to exist; if it does not, the updates touch no rows and false is returned.
				noInfoQuery = NoInfoQuery( argOrds, nextName );

				// Check to see that the next name does not already exist
				if ( noInfoQuery ) {

					// Redefines the query
					argOrds[0] = "tbl_logger_settings";
					argOrds[1] = "LOCAL_NAME";
					// argOrds[2] is read only by SiteUpdateQueryByStatus. SiteUpdateQuery uses [0]
					// and [1] and ignores the rest.
					argOrds[2] = "STATUS_NAME";

					// Do the updates
					if ( SiteUpdateQueryByStatus( argOrds, nextName, originalName ) ) {
						// The status update must run first. It finds rows by LOCAL_NAME =
						// originalName, and the LOCAL_NAME rename below would leave no such rows.
						// Afterwards LOCAL_NAME and STATUS_NAME both equal nextName. Success needs
						// both updates to touch at least one row.
						if ( SiteUpdateQuery( argOrds, nextName, originalName ) ) {
							returnValue = true;
						}
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return returnValue;
		}
		/// <summary>
		/// CheckNetworkAdvanced - Returns IsNetworkAdvanced boolean based on driver name
		/// </summary>
		/// <param name="driverName">name of the driver - uses driver file location</param>
		/// <returns>boolean value indicating whether IsNetworkAdvanced</returns>
		public bool CheckNetworkAdvanced( string driverName )
		{
			// Initially sets the return parameter to false
			bool returnValue = false;

			try {
				// Checks for network loggers
				foreach( BaseLogger driverInfo in
					TRDriver.TRDriverSingleton.DefaultLoggers ) {

					// Driver types are compared ignoring case. An unknown driver gives false.
					if ( driverName.ToUpper() == driverInfo.PlugInInfo.TypeString.ToUpper() ) {
						// Equals network adavanced value, doesn't matter if false
						returnValue = driverInfo.IsNetworkAdvanced;
						break;
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return returnValue;
		}
		/// <summary>
		/// CheckDatabase - Run all CheckColumn calls
		/// </summary>
		private void CheckDatabase()
		{
			try {
				// Each check catches its own errors, so one failing check does not stop the
				// others. They run on every construction.
				CheckLocalNameColumn();
				CheckStatusNameColumn();
				CheckSiteFlagColumn();
			}
			catch( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
		}
		/// <summary>
		/// CheckLocalNameColumn - Check for and changes LOCAL_NAME column if necessary
		/// </summary>
		private void CheckLocalNameColumn()
		{
			try {
				// Boolean to pass by reference
				bool isOleDbExcepted = false;

				string[] alterTableAlterColumn = new string[3];
				alterTableAlterColumn[0] = "tbl_logger_settings";
				alterTableAlterColumn[1] = "LOCAL_NAME";
				alterTableAlterColumn[2] = "Text(255)";

				if ( AlterTableAlterColumn( ref isOleDbExcepted,
											alterTableAlterColumn[0],
											alterTableAlterColumn[1],
											alterTableAlterColumn[2] ) ) {
					// IsLocalName is set only when the ALTER ran; an OLE DB error leaves it false.
					IsLocalName = true;
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
		}
		/// <summary>
		/// CheckStatusNameColumn - Check for and change STATUS_NAME column if necessary
		/// </summary>
		private void CheckStatusNameColumn()
		{
			try {
				// Boolean to pass by reference
				bool isOleDbExcepted = false;

				string[] alterTableAddColumn = new string[3];
				alterTableAddColumn[0] = "tbl_logger_settings";
				alterTableAddColumn[1] = "STATUS_NAME";
				alterTableAddColumn[2] = "Text(255)";

				if ( AlterTableAddColumn( ref isOleDbExcepted,
										  alterTableAddColumn[0],
										  alterTableAddColumn[1],
										  alterTableAddColumn[2] ) ) {
					IsStatusName = true;
				}
				else if ( isOleDbExcepted ) {
					// An OLE DB error on ADD is taken to mean the column is already present, so
					// the flag is still set. A failed open leaves it false.
					IsStatusName = true;
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
		}
		/// <summary>
		/// CheckSiteFlagColumn - Check for and change SITE_FLAG column if necessary
		/// </summary>
		private void CheckSiteFlagColumn()
		{
			try {
				// Boolean to pass by reference
				bool isOleDbExcepted = false;

				string[] alterTableAddColumn = new string[3];
				alterTableAddColumn[0] = "tbl_conn_settings";
				alterTableAddColumn[1] = "SITE_FLAG";
				alterTableAddColumn[2] = "Bit";

				if ( AlterTableAddColumn( ref isOleDbExcepted,
										  alterTableAddColumn[0],
										  alterTableAddColumn[1],
										  alterTableAddColumn[2] ) ) {
					IsSiteFlag = true;
				}
				else if ( isOleDbExcepted ) {
					// An OLE DB error on ADD is taken to mean the column is already present, so
					// the flag is still set. A failed open leaves it false.
					IsSiteFlag = true;
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
		}
		/// <summary>
		/// AlterTableAlterColumn - Opens a new database connection and
		/// alters a database table column using the supplied strings.
		/// </summary>
		/// <param name="isOleDbExcepted">set if an OLE DB exception occurred</param>
		/// <param name="argTable">table name</param>
		/// <param name="argColumn">column name</param>
		/// <param name="argType">column type</param>
		/// <returns>boolean value indicating success or failure</returns>
		private bool AlterTableAlterColumn( ref bool isOleDbExcepted, string argTable, string argColumn, string argType )
		{
			// Initializes a return boolean to false
			bool returnValue = false;

			// Declare and make a database connection object
			OleDbConnection dbConnection = new OleDbConnection();

			// Try statment wrapper for database query
			try {
				// Wrap call to check database connection
				if ( OpenDatabaseConnection( ref dbConnection ) ) {

					// Declare and make a new database command object
					OleDbCommand dbCommand = new OleDbCommand();
					// Sets the database/data provider connection
					dbCommand.Connection = dbConnection;
					// Sets the database/data provider command type
					dbCommand.CommandType = CommandType.Text;
					// Sets the database/data provider command using SQL
					dbCommand.CommandText =
						"ALTER TABLE " + argTable +
						" ALTER COLUMN " + argColumn + " " + argType;
					// Start a new database query - but don't expect results
					dbCommand.ExecuteNonQuery();
					// If got to here there were no exceptions
					returnValue = true;
				}
			}
			catch ( OleDbException ) {
				// Only due to the wrong drivers installed
				isOleDbExcepted = true;
			}
			catch ( Exception ex ) {
				// OLE DB errors are not prompted; they are reported only through the ref flag.
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			finally {
				// Close the database connection
				dbConnection.Close();
			}
			// Returns boolean value
			return returnValue;
		}
		/// <summary>
		/// AlterTableAddColumn - Opens a new database connection and
		/// adds a database table column using the supplied strings.
		/// </summary>
		/// <param name="isOleDbExcepted">set if an OLE DB exception occurred</param>
		/// <param name="argTable">table name</param>
		/// <param name="argColumn">column name</param>
		/// <param name="argType">column type</param>
		/// <returns>boolean value indicating success or failure</returns>
		private bool AlterTableAddColumn( ref bool isOleDbExcepted, string argTable, string argColumn, string argType )
		{
			// Initializes a return boolean to false
			bool returnValue = false;

			// Declare and make a database connection object
			OleDbConnection dbConnection = new OleDbConnection();

			// Try statment wrapper for database query
			try {
				// Wrap call to check database connection
				if ( OpenDatabaseConnection( ref dbConnection ) ) {
					// Declare and make a new database command object
					OleDbCommand dbCommand = new OleDbCommand();
					// Sets the database/data provider connection
					dbCommand.Connection = dbConnection;
					// Sets the database/data provider command type
					dbCommand.CommandType = CommandType.Text;
					// Sets the database/data provider command using SQL
					dbCommand.CommandText =
						"ALTER TABLE " + argTable +
						" ADD " + argColumn + " " + argType;
					// Start a new database query - but don't expect results
					dbCommand.ExecuteNonQuery();
					// If got to here there were no exceptions
					returnValue = true;
				}
			}
			catch ( OleDbException ) {
				// Only due to column already added
				// Which is fine, only want one
				isOleDbExcepted = true;
			}
			catch ( Exception ex ) {
				// OLE DB errors are not prompted; they are reported only through the ref flag.
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			finally {
				// Close the database connection
				dbConnection.Close();
			}
			// Returns boolean value
			return returnValue;
		}
		/// <summary>
		/// NoInfoQuery - queries the database using the supplied words
		/// </summary>
		/// <param name="argFields">string array of phrases to use in the query</param>
		/// <returns>boolean value indicating success or failure</returns>
		private bool NoInfoQuery( string[] argFields, string searchName )
		{
			// Initially sets the return parameter to false
			bool returnValue = false;
			// Declare and make a database connection object
			OleDbConnection dbConnection = new OleDbConnection();

			// Open a wrapper call to the database
			try {
				// Wrap call to check database connection
				if ( OpenDatabaseConnection( ref dbConnection ) ) {
					// Declare and make a database command
					OleDbCommand dbCommand = new OleDbCommand();
					// Sets database/data provider connection for command
					dbCommand.Connection = dbConnection;
					// Sets database/data provider command type of text
					dbCommand.CommandType = CommandType.Text;
					// Sets database/data provider command to use SQL
					dbCommand.CommandText =
						"SELECT " + argFields[0] +
						" FROM " + argFields[1] +
						" WHERE " + argFields[2] +
						" = " + Preferences.PrefsSingleton.CharQuote +
						searchName +
						Preferences.PrefsSingleton.CharQuote;
					// Declare and initialize a database reader for iteration
					OleDbDataReader dbReader = dbCommand.ExecuteReader();
					// Returns boolean value indicating no connections found
					if ( dbReader.HasRows == false ) {
						// True only when the query ran and found no row. A failed open or any
						// exception also gives false, which callers read as the name being taken,
						// so adds and renames are then refused.
						returnValue = true;
					}
					dbReader.Close();
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			finally {
				// Close the database connection
				dbConnection.Close();
			}
			// Returns boolean value
			return returnValue;
		}
		/// <summary>
		/// NoInfoQuery - queries the database using the supplied words (overload)
		/// </summary>
		/// <param name="argFields">string array of phrases to use in the query</param>
		/// <returns>boolean value indicating success or failure</returns>
		private bool NoInfoQuery( string[] argFields, string loggerSN, string loggerType )
		{
			// Initially sets the return parameter to false
			bool returnValue = false;
			// Declare and make a database connection object
			OleDbConnection dbConnection = new OleDbConnection();

			// Open a wrapper call to the database
			try {
				// Wrap call to check database connection
				if ( OpenDatabaseConnection( ref dbConnection ) ) {
					// Declare and make a database command
					OleDbCommand dbCommand = new OleDbCommand();
					// Sets database/data provider connection for command
					dbCommand.Connection = dbConnection;
					// Sets database/data provider command type of text
					dbCommand.CommandType = CommandType.Text;
					// Sets database/data provider command to use SQL
					dbCommand.CommandText =
						"SELECT " + argFields[0] +
						" FROM " + argFields[1] +
						" WHERE " + argFields[2] +
						" = " + Preferences.PrefsSingleton.CharQuote +
						loggerSN +
						Preferences.PrefsSingleton.CharQuote +
						" AND " + argFields[3] +
						" = " + Preferences.PrefsSingleton.CharQuote +
						loggerType +
						Preferences.PrefsSingleton.CharQuote;
					// Declare and initialize a database reader for iteration
					OleDbDataReader dbReader = dbCommand.ExecuteReader();
					// Returns boolean value indicating no connections found
					if ( dbReader.HasRows == false ) {
						// Both columns must match for a row to count, so the same serial under
						// another type reads as absent.
						returnValue = true;
					}
					dbReader.Close();
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			finally {
				// Close the database connection
				dbConnection.Close();
			}
			// Returns boolean value
			return returnValue;
		}
		/// <summary>
		/// GetLoggerInfoSettingsQuery - queries thelogger info settings
		/// in the tbl_logger_settings associated with the arguments
		/// </summary>
		/// <returns>string value of settings or empty string</returns>
		public string GetLoggerInfoSettingsQuery( string argLoggerName, string argLocalName )
		{
			// Initializes a return string to an empty string
			string returnValue = "";
			// Declare and make a database connection object
			OleDbConnection dbConn = new OleDbConnection();

			// Wrap call to open database connection
			try {
				// Wrap call to check database connection
				if ( Preferences.PrefsSingleton.OpenDbConnection( ref dbConn ) ) {
					// Declare and make a database command
					OleDbCommand dbComm = new OleDbCommand();
					// Sets database/data provider connection for command
					dbComm.Connection = dbConn;
					// Sets database/data provider command type of text
					dbComm.CommandType = CommandType.Text;
					// Sets database/data provider command to use SQL
					dbComm.CommandText =
						"SELECT tbl_logger_settings.INFO_SETTINGS" +
						" FROM tbl_logger_settings" +
						" WHERE tbl_logger_settings.LOGGER_NAME=" +
						Preferences.PrefsSingleton.CharApostrophe +
						argLoggerName +
						Preferences.PrefsSingleton.CharApostrophe +
						" AND tbl_logger_settings.LOCAL_NAME=" +
						Preferences.PrefsSingleton.CharApostrophe +
						argLocalName +
						Preferences.PrefsSingleton.CharApostrophe;
					// Declare and initialize a database reader for iteration
					OleDbDataReader dbReader = dbComm.ExecuteReader();
					// Wrapper to make sure some rows exist
					if ( dbReader.HasRows ) {
						// Sets the ordinal value for the field
						int infoSettingsOrd =
							dbReader.GetOrdinal( "INFO_SETTINGS" );
						// Wrapper to count through all the retrieved results
						while ( dbReader.Read() ) {
							// Only the first row is read. A null INFO_SETTINGS returns "".
							if ( dbReader.IsDBNull( infoSettingsOrd ) == true ) {
								break;
							}
							returnValue = dbReader.GetString( infoSettingsOrd );
							break;
						}
					}
					dbReader.Close();
				}
				// The finally block still closes the connection after this return.
				return returnValue;
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
				return returnValue;
			}
			finally {
				// Close the database connection
				dbConn.Close();
			}
		}
		/// <summary>
		/// LoggerInfoSettingsUpdateQuery - updates the logger info settings
		/// in the tbl_logger_settings associated with the argument
		/// </summary>
		/// <param name="argInfoSettings">parameter used to set info settings</param>
		/// <param name="argLoggerName">logger name to change								   </param>
		/// <param name="argLocalName">original local name of logger						   </param>
		/// <returns>boolean value indicating success or failure</returns>
		public bool LoggerInfoSettingsUpdateQuery( string argInfoSettings,
												   string argLoggerName,
												   string argLocalName )
		{
			// Initilially sets the return parameter to false
			bool returnValue = false;
			// Declare and make a database connection object
			OleDbConnection dbConn = new OleDbConnection();

			// Open a wrapper call to the database
			try {
				// Wrapper call to check database connection
				if ( OpenDatabaseConnection( ref dbConn ) ) {
					// Declare and make a database command
					OleDbCommand dbComm = new OleDbCommand();
					// Sets database/data provider connection for command
					dbComm.Connection = dbConn;
					// Sets database/data provider command type of text
					dbComm.CommandType = CommandType.Text;
					// Sets database/data provider command to use SQL
					dbComm.CommandText =
						"UPDATE tbl_logger_settings" +
						" SET tbl_logger_settings.INFO_SETTINGS=" +
						Preferences.PrefsSingleton.CharApostrophe +
						argInfoSettings +
						Preferences.PrefsSingleton.CharApostrophe +
						" WHERE LOGGER_NAME=" +
						Preferences.PrefsSingleton.CharQuote +
						argLoggerName +
						Preferences.PrefsSingleton.CharQuote +
						" AND LOCAL_NAME=" +
						Preferences.PrefsSingleton.CharQuote +
						argLocalName +
						Preferences.PrefsSingleton.CharQuote;
						// Execute command, successful if any records modified
						if ( dbComm.ExecuteNonQuery() != 0 ) {
							// Both LOGGER_NAME and LOCAL_NAME must match for the row to change.
							returnValue = true;
						}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			finally {
				// Close the database connection
				dbConn.Close();
			}
			// Returns boolean value
			return returnValue;
		}

		/// <summary>
		/// SiteUpdateQueryByStatus - updates the database using the supplied parameters
		/// based on logger status field
		/// </summary>
		/// <param name="argFields">string array of phrases to use in the query</param>
		/// <param name="statusName">new status value</param>
		/// <returns>boolean value indicating success or failure</returns>
		private bool SiteUpdateQueryByStatus( string[] argFields, string statusName, string originalName )
		{
			// Initially sets the return parameter to false
			bool returnValue = false;
			// Declare and make a database connection object
			OleDbConnection dbConnection = new OleDbConnection();

			// Open a wrapper call to the database
			try {
				// Wrap call to check database connection
				if ( OpenDatabaseConnection( ref dbConnection ) ) {
					// Declare and make a database command
					OleDbCommand dbCommand = new OleDbCommand();
					// Sets database/data provider connection for command
					dbCommand.Connection = dbConnection;
					// Sets database/data provider command type of text
					dbCommand.CommandType = CommandType.Text;
					// Sets database/data provider command to use SQL
					dbCommand.CommandText =
						"UPDATE " + argFields[0] +
						" SET " + argFields[2] + // STATUS_NAME
						"=" + Preferences.PrefsSingleton.CharQuote +
						statusName +
						Preferences.PrefsSingleton.CharQuote +
						" WHERE " + argFields[1] + // LOCAL_NAME
						"=" + Preferences.PrefsSingleton.CharQuote +
						originalName +
						Preferences.PrefsSingleton.CharQuote;
					// Execute command, successful if any records modified
					if ( dbCommand.ExecuteNonQuery() != 0 ) {
						// STATUS_NAME is set on every row whose LOCAL_NAME equals originalName.
						returnValue = true;
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			finally {
				// Close the database connection
				dbConnection.Close();
			}
			// Returns boolean value
			return returnValue;
		}
		/// <summary>
		/// SiteUpdateQuery - updates the database using the supplied parameters
		/// based on logger name field
		/// </summary>
		/// <param name="argFields">string array of phrases to use in the query</param>
		/// <param name="siteName">name of the site used to make the connection</param>
		/// <returns>boolean value indicating success or failure</returns>
		private bool SiteUpdateQuery( string[] argFields, string siteName, string originalName  )
		{
			// Initially sets the return parameter to false
			bool returnValue = false;
			// Declare and make a database connection object
			OleDbConnection dbConnection = new OleDbConnection();

			// Open a wrapper call to the database
			try {
				// Wrap call to check database connection
				if ( OpenDatabaseConnection( ref dbConnection ) ) {
					// Declare and make a database command
					OleDbCommand dbCommand = new OleDbCommand();
					// Sets database/data provider connection for command
					dbCommand.Connection = dbConnection;
					// Sets database/data provider command type of text
					dbCommand.CommandType = CommandType.Text;
					// Sets database/data provider command to use SQL
					dbCommand.CommandText =
						"UPDATE " + argFields[0] +
						" SET " + argFields[1] +
						"=" + Preferences.PrefsSingleton.CharQuote +
						siteName +
						Preferences.PrefsSingleton.CharQuote +
						" WHERE " + argFields[1] +
						"=" + Preferences.PrefsSingleton.CharQuote +
						originalName +
						Preferences.PrefsSingleton.CharQuote;
					// Execute command, successful if any records modified
					if ( dbCommand.ExecuteNonQuery() != 0 ) {
						// Every row whose column equals originalName is changed, and zero rows
						// gives false.
						returnValue = true;
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			finally {
				// Close the database connection
				dbConnection.Close();
			}
			// Returns boolean value
			return returnValue;
		}
		/// <summary>
		/// SiteInsertQuery - used to insert a site when a site is added to the database
		/// </summary>
		/// <param name="argFields">array of strings used to identify the columns in the database</param>
		/// <param name="siteName">name of the site to insert into the database</param>
		/// <param name="connType">connection type driver id to insert into the database</param>
		/// <param name="connFlag">flag to store for the connection</param>
		/// <param name="xmlInfo">xml node structure for connection</param>
		/// <returns>boolean value indicating success or failure</returns>
		private bool SiteInsertQuery( string[] argFields, string siteName, string connType, bool connFlag, string[] xmlInfo )
		{
			// Initially sets the return parameter to false
			bool returnValue = false;
			// Declare and make a database connection object
			OleDbConnection dbConnection = new OleDbConnection();

			// Open a wrapper call to the database
			try {
				// Wrap call to check database connection
				if ( OpenDatabaseConnection( ref dbConnection ) ) {
					// Declare and make a database command
					OleDbCommand dbCommand = new OleDbCommand();
					// Sets database/data provider connection for command
					dbCommand.Connection = dbConnection;
					// Sets database/data provider command type of text
					dbCommand.CommandType = CommandType.Text;
					// Sets database/data provider command to use SQL
					dbCommand.CommandText =
						"INSERT INTO " + argFields[0] +
						" (" + argFields[1] +
						"," + argFields[2] +
						"," + argFields[3] +
						"," + argFields[4] +
						"," + argFields[5] +
						"," + argFields[6] +
						") VALUES (" +
						Preferences.PrefsSingleton.CharQuote + siteName +
						Preferences.PrefsSingleton.CharQuote +
						"," + Preferences.PrefsSingleton.CharQuote + xmlInfo[2] +
						Preferences.PrefsSingleton.CharQuote +
						"," + Preferences.PrefsSingleton.CharQuote + connType +
						Preferences.PrefsSingleton.CharQuote +
						"," + connFlag +
						"," + Preferences.PrefsSingleton.CharApostrophe + xmlInfo[0] +
						Preferences.PrefsSingleton.CharApostrophe +
						"," + Preferences.PrefsSingleton.CharApostrophe + xmlInfo[1] +
						Preferences.PrefsSingleton.CharApostrophe +
						")";

					// Execute command, successful if any records modified
					if ( dbCommand.ExecuteNonQuery() != 0 ) {
						// A return of one or more rows means the insert landed. connFlag is
						// written as its C# text, True or False, unquoted, into CONN_FLAG.
						returnValue = true;
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			finally {
				// Close the database connection
				dbConnection.Close();
			}
			// Returns boolean value
			return returnValue;
		}
		/// <summary>
		/// SiteInfoAppAndDevice - Retrieves the connection's driver IN
		/// connection info and driver OUT device info in raw xml, formats
		/// the xml info and then returns the values for this site
		/// </summary>
		/// <param name="siteName">name of site to use</param>
		/// <returns>string array of formatted app and device info</returns>
		public string[] SiteInfoAppAndDevice( string siteName )
		{
			// Initialize / set return parameter with empty results
			string[] returnStrings = { "", "", "" };

			try {
				// Initialize/set list
				ArrayList infoList = new ArrayList();
				// Get the list of app and device info structures
				infoList = InfoAppAndDeviceList( siteName );
				// Check for a value
				if ( infoList.Count > 0 ) {
					// Only the first row is used. Its slots are [INFO_APP, INFO_DEVICE,
					// CONN_NAME], from InfoAppAndDeviceList's argOrds[3] to argOrds[5].
					string[] structStrings = (string[])infoList[0];
					// Compare the return parameter to the structure
					if ( structStrings != null &&
						 structStrings.GetUpperBound( 0 ) >=
						 returnStrings.GetUpperBound( 0 ) ) {

						//  Iterate through list to create return string array
						for ( int i = 0; i <= returnStrings.GetUpperBound( 0 ); ++i ) {
							// Check array instance for empty string
							// instance (might if has older device xml info)
							if ( structStrings[i] != null ) {
								// The length check is all or nothing: an array with fewer than
								// three strings leaves all three results "". A null string leaves
								// its slot "".
								returnStrings[i] = structStrings[i];
							}
						}
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			// Return string array
			return returnStrings;
		}
		/// <summary>
		/// DefaultsConnAndLoggerList - Retrieves default list for since site
		/// added - tbl_connlogger_settings
		/// </summary>
		/// <param name="connType">connection type string</param>
		/// <param name="siteName">name of site</param>
		private void DefaultsConnAndLoggerList( string connType, string siteName )
		{
			try {
				// Get connection info list for supplied connection type
				ArrayList xmlList = new ArrayList();

				string[] argOrds = new string[6];
				argOrds[0] = "*";
				argOrds[1] = "tbl_connlogger_defaults";
				argOrds[2] = "tbl_connlogger_defaults.CONN_TYPE";
				argOrds[3] = "INFO_CONN";
				argOrds[4] = "INFO_LOGGER";
				argOrds[5] = "LOGGER_TYPE";

				// Each row comes back as [INFO_CONN, INFO_LOGGER, LOGGER_TYPE], from argOrds[3] to
				// argOrds[5].
				xmlList = InfoQuery( argOrds, connType );

				// Save the defaults using supplied list
				// (name of table to use is hard-coded)
				if ( xmlList.Count > 0 ) {
					SetDefaultsConnAndLogger( siteName, xmlList );
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
		}
		/// <summary>
		/// SetDefaultsConnAndLogger - Saves default connection and logger to
		/// database (tbl_connlogger_settings) based on retrieved information
		/// </summary>
		/// <param name="siteName">name of site being added</param>
		/// <param name="xmlList">list of OUT xml and driver/logger types</param>
		private void SetDefaultsConnAndLogger( string siteName, ArrayList xmlList )
		{
			try {
				// Saves the xml defaults list to the database
				for ( int i = 0; i < xmlList.Count; ++i ) {
					string[] argOrds = (string[])xmlList[i];
					// Each entry needs at least three strings: INFO_CONN, INFO_LOGGER and
					// LOGGER_TYPE, from DefaultsConnAndLoggerList's query order.
					if ( argOrds != null && argOrds.GetUpperBound( 0 ) > 1 ) {
						// argOrds is reused for column names. The row values are read again from
						// xmlList[i], with [2] as the logger type and [0] and [1] as the info.
						// Insert results are not checked.
						argOrds = new string[5];
						argOrds[0] = "tbl_connlogger_settings";
						argOrds[1] = "SITE_NAME";
						argOrds[2] = "LOGGER_TYPE";
						argOrds[3] = "INFO_CONN";
						argOrds[4] = "INFO_LOGGER";

						SaveConnAndLoggerInsertQuery(
							argOrds,
							siteName,
							((string[])xmlList[i])[2],
							((string[])xmlList[i]) );
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
		}
		/// <summary>
		/// SetPreferredLoggersNew - Sets the database APP OUT defaults for preferred loggers
		/// using the supplied network list strings
		/// </summary>
		/// <param name="nodeString">concatenated string of the nodes to add</param>
		/// <param name="connType">type of connection being used</param>
		/// <param name="siteName">site name being used</param>
		public void SetPreferredLoggersNew( string nodeString, string connType, string siteName )
		{
			try {
				// Gets the XmlNode for the APP OUT database node
				XmlDocument xmlDoc = new XmlDocument();
				bool isFound = false;
				bool isLoggerFound = false;
				// Malformed or empty XML throws here, and the catch prompts; nothing is saved.
				xmlDoc.LoadXml( nodeString );
				// ChildNodes[0] must be the root element. A nodeString that starts with a
				// declaration or comment would be searched from that node and report the tag as
				// absent.
				NodeSearcher( ref isFound, xmlDoc.ChildNodes[0], 0, PreferredLoggersTag );

				// For when node doesn't exist in xml - shouldn't
				// happen but just in case
				if ( isFound == false && connType.Length > 1 ) {
					string newNode = GetPreferredXmlString();
					// The four-argument NodeInserter saves as default, so a missing placeholder is
					// also written to the connection type's defaults, not only to this site.
					NodeInserter( xmlDoc, newNode, connType, true );
				}

				// Iterates through the new logger types
				for ( int i = 0; i < NewLoggerDrivers.Count; ++i ) {
					// The entries are [loggerType, connType] pairs added by
					// SetPreferredLoggerDefaults.
					string[] driverStrings = (string[])NewLoggerDrivers[i];
					ArrayList list = new ArrayList();
					isLoggerFound = false;

					if ( driverStrings != null &&
						 driverStrings.Length > 1 &&
						 driverStrings[1].ToUpper() == connType.ToUpper() ) {

						// Checks to see that the node doesn't exist
						NodeTextSearcher( ref isLoggerFound, xmlDoc.ChildNodes[0], 0, PreferredLoggersTag, driverStrings[0] );

						// Append it to the node if the node doesn't exist
						// and the logger works on this site type.
						if ( isLoggerFound == false &&
							 GetCompatibilityInfo( connType, driverStrings[0] ) == true ) {

							// Insert new entries
							NodeTextSearchInserter( ref isLoggerFound, xmlDoc.ChildNodes[0], 0, PreferredLoggersTag, driverStrings[0], false, false );
							// The whole document is saved after each logger is added. The list is
							// new for each logger and holds one string, the only element
							// SaveAppInfo reads.
							list.Add( xmlDoc.OuterXml );
							SaveAppInfo( siteName, list );
						}
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
		}
		/// <summary>
		/// SetPreferredLoggersEdit - Sets the APP OUT database for preferred loggers list
		/// </summary>
		/// <param name="nodeValue">text string to use for prompt options</param>
		/// <param name="nodeString">concatenated string of the nodes to add</param>
		/// <param name="connType">type of connection being used</param>
		/// <param name="siteName">site name being used</param>
		public void SetPreferredLoggersEdit( string nodeValue, string nodeString, string connType, string siteName )
		{
			try {
				XmlDocument xmlDoc = new XmlDocument();
				bool isFound = false;
				bool isInserted = false;
				xmlDoc.LoadXml( nodeString );
				NodeSearcher( ref isFound, xmlDoc.ChildNodes[0], 0, PreferredLoggersTag );
				if ( !isFound && connType.Length > 1 ) {
					string newNode = GetPreferredXmlString();
					// isSavedAsDefault is false, so only the site's INFO_APP changes and the
					// connection type's defaults are left alone.
					NodeInserter( xmlDoc, newNode, connType, true, false, false, false );
				}

				ArrayList list = new ArrayList();
				// Replace mode overwrites the node text even with an empty string; only a null
				// value is skipped.
				NodeTextSearchInserter( ref isInserted, xmlDoc.ChildNodes[0], 0, PreferredLoggersTag, nodeValue, true, false );
				list.Add( xmlDoc.OuterXml );
				SaveAppInfo( siteName, list );
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
		}
		/// <summary>
		/// SetScanOptionsSettingEdit - Sets the APP OUT database for scan options setting
		/// </summary>
		/// <param name="nodeValue">text string to use for prompt options</param>
		/// <param name="nodeString">concatenated string of the nodes to add</param>
		/// <param name="connType">type of connection being used</param>
		/// <param name="siteName">site name being used</param>
		public void SetScanOptionsSettingEdit( string nodeValue, string nodeString, string connType, string siteName )
		{
			try {
				XmlDocument xmlDoc = new XmlDocument();
				bool isFound = false;
				bool isInserted = false;
				xmlDoc.LoadXml( nodeString );
				NodeSearcher( ref isFound, xmlDoc.ChildNodes[0], 0, ScanOptionsSettingTag );
				if ( !isFound && connType.Length > 1 ) {
					string newNode = GetScanOptionsSettingXmlString();
					// isPreferred is true here, so a missing scan options node is placed before
					// the first NetworkList element or at the end. SetScanOptionsSettingDefaults
					// places it after the second child instead.
					NodeInserter( xmlDoc, newNode, connType, true, false, false, false );
				}

				ArrayList list = new ArrayList();
				NodeTextSearchInserter( ref isInserted, xmlDoc.ChildNodes[0], 0, ScanOptionsSettingTag, nodeValue, true, false );
				list.Add( xmlDoc.OuterXml );
				SaveAppInfo( siteName, list );
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
		}
		/// <summary>
		/// SetAutoscanSettingEdit - Sets the APP OUT database for autoscan setting
		/// </summary>
		/// <param name="nodeValue">text string to use for prompt options</param>
		/// <param name="nodeString">concatenated string of the nodes to add</param>
		/// <param name="connType">type of connection being used</param>
		/// <param name="siteName">site name being used</param>
		public void SetAutoscanSettingEdit( string nodeValue, string nodeString, string connType, string siteName )
		{
			try {
				XmlDocument xmlDoc = new XmlDocument();
				bool isFound = false;
				bool isInserted = false;
				xmlDoc.LoadXml( nodeString );
				NodeSearcher( ref isFound, xmlDoc.ChildNodes[0], 0, AutoscanSettingTag );

				// Unlike the other edit methods, a missing AutoscanSetting node is not created,
				// and nothing is saved.
				if ( isFound ) {
					ArrayList list = new ArrayList();
					NodeTextSearchInserter( ref isInserted, xmlDoc.ChildNodes[0], 0, AutoscanSettingTag, nodeValue, true, false );
					list.Add( xmlDoc.OuterXml );
					SaveAppInfo( siteName, list );
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
		}
		/// <summary>
		/// SetNetworkLoggerDefaults - Resets the database network app list
		/// </summary>
		/// <param name="typeName">driver type name</param>
		public void SetNetworkLoggerDefaults( string typeName )
		{
			try {
 				ArrayList structList = new ArrayList();
				string[] argTypes = { "", "" };
				XmlDocument tempXmlDoc = new XmlDocument();
				// Example: typeName "ABC" gives the tag "NetworkListABC". typeName must therefore
				// be valid inside an XML name, or LoadXml in NodeInserter throws.
				string networkName = NetworkListPrefix + typeName;
				string nodeString = GetNetworkXmlString( typeName, networkName );

				// Each row is [INFO_APP, CONN_TYPE, ""], from GetDefaultAppList.
				structList = GetDefaultAppList();

				// Iterates through the type and defaults
				for ( int i = 0; i < structList.Count; ++i ) {
					bool isFound = false;
					argTypes = (string[])structList[i];
					tempXmlDoc.LoadXml( argTypes[0] );
					// The placeholder is added only to connection types that have no such node yet
					// and that GetCompatibilityInfo accepts for this driver. Each insert is saved
					// as that type's defaults.
					NodeSearcher( ref isFound, tempXmlDoc.ChildNodes[0], 0, networkName );
					// Node is still needed as placeholder
					// Check to see whether placeholder already exists or compatible
					if ( !isFound && GetCompatibilityInfo( argTypes[1], typeName ) ) {
						// Saves the new xml database info
						NodeInserter( tempXmlDoc, nodeString, argTypes[1], false );
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
		}
		/// <summary>
		/// GetNetworkXmlString - Gets the Node string for use with
		/// network list
		/// </summary>
		/// <param name="typeName">typeName of driver</param>
		/// <param name="networkName">name of the network LoggerList</param>
		/// <returns>string for node</returns>
		private string GetNetworkXmlString( string typeName, string networkName )
		{
			string nodeString = "";
			try {
				string controlString = ((int)EntryInfoControlKey.StringList).ToString();
				// Example: typeName "ABC" gives Header="ABC: " followed by the network list header
				// text. The resourced texts go into attributes unescaped, so they must not contain
				// '"', '<' or '&', or LoadXml fails later.
				nodeString  = "<" + networkName +
					" Header=\"" + typeName +
					": " + myValues.NetworkListHeader +
					"\" Prompt=\"" + myValues.NetworkListPrompt +
					"\" Control=\"" + controlString +
					"\" Options=\"100\" >" + "000000" + "</" + networkName + ">";
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return nodeString;
		}
		/// <summary>
		/// SetScanOptionsSettingDefaults - Resets the database scan options setting back to the factory default
		/// </summary>
		/// <param name="connType">scan options setting</param>
		public void SetScanOptionsSettingDefaults( string connType )
		{
			try {
 				ArrayList structList = new ArrayList();
				string[] argTypes = { "", "" };
				XmlDocument tempXmlDoc = new XmlDocument();
				string nodeString = GetScanOptionsSettingXmlString();

				structList = GetDefaultAppList();

				// Iterates through the type and defaults
				for ( int i = 0; i < structList.Count; ++i ) {
					bool isFound = false;
					argTypes = (string[])structList[i];
					tempXmlDoc.LoadXml( argTypes[0] );

					// Check to see whether placeholder already exists
					NodeSearcher( ref isFound, tempXmlDoc.ChildNodes[0], 0, ScanOptionsSettingTag );

					// isForScanOptionsSetting places the node after the second child, and the
					// default isSavedAsDefault writes it to the connection type's defaults.
					if ( !isFound ) {
						// Saves the new xml database info
						NodeInserter( tempXmlDoc, nodeString, argTypes[1], false, false, true );
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
		}
		/// <summary>
		/// GetScanOptionsSettingXmlString - Gets the Node string for use with
		/// scan options setting
		/// </summary>
		/// <returns>string for node</returns>
		private string GetScanOptionsSettingXmlString()
		{
			string nodeString = "";
			try {
				string controlString = ((int)EntryInfoControlKey.CheckList).ToString();
				string valueString = "1";

				nodeString  = "<" + ScanOptionsSettingTag +
					" Header=\"" + myValues.ScanOptionsSettingHeader +
					"\" Prompt=\"" + myValues.ScanOptionsSettingPrompt +
					"\" Control=\"" + controlString +
					"\" Options=\"" + myValues.ScanOptionsSettingOptions +
					"\" >" + valueString + "</" + ScanOptionsSettingTag + ">";
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return nodeString;
		}
		/// <summary>
		/// SetExclusiveListDefaults - Resets the database exclusive list setting back to the factory default
		/// </summary>
		/// <param name="connType">exclusive list setting</param>
		public void SetExclusiveListDefaults( string connType )
		{
			try {
 				ArrayList structList = new ArrayList();
				string[] argTypes = { "", "" };
				XmlDocument tempXmlDoc = new XmlDocument();
				string nodeString = GetExclusiveListXmlString();

				structList = GetDefaultAppList();

				// Iterates through the type and defaults
				for ( int i = 0; i < structList.Count; ++i ) {
					bool isFound = false;
					argTypes = (string[])structList[i];
					tempXmlDoc.LoadXml( argTypes[0] );

					// Check to see whether placeholder already exists
					// in the App Info
					NodeSearcher( ref isFound, tempXmlDoc.ChildNodes[0], 0, ExclusiveListTag );

					// The exclusive list goes after the second child as well. A root with fewer
					// than two children gets no node and no save.
					if ( !isFound ) {
						// Saves the new xml database info
						NodeInserter( tempXmlDoc, nodeString, argTypes[1], false, true, false );
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
		}
		/// <summary>
		/// GetExclusiveListXmlString - Gets the Node string for use with
		/// scan exclusive list setting
		/// </summary>
		/// <returns>string for node</returns>
		private string GetExclusiveListXmlString()
		{
			string nodeString = "";
			try {
				string controlString = ((int)EntryInfoControlKey.CheckList).ToString();
				string valueString = "0";

				nodeString  = "<" + ExclusiveListTag +
					" Header=\"" + myValues.ExclusiveListInfoHeader +
					"\" Prompt=\"" + myValues.ExclusiveListInfoPrompt +
					"\" Control=\"" + controlString +
					"\" Options=\"" + myValues.ExclusiveListInfoOptions +
					"\" >" + valueString + "</" + ExclusiveListTag + ">";
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return nodeString;
		}
		/// <summary>
		/// SetPreferredLoggerDefaults - Resets the database APP OUT back to the factory default
		/// </summary>
		/// <param name="loggerType">Logger type to use for in</param>
		/// <param name="connType">Connection type to isolate return</param>
		public void SetPreferredLoggerDefaults( string loggerType, string connType )
		{
			try {
 				ArrayList structList = new ArrayList();
				string[] argTypes = { "", "" };
				XmlDocument tempXmlDoc = new XmlDocument();
				// Gets the preferred loggers node string
				string nodeString = GetPreferredXmlString();

				structList = GetDefaultAppList();

				// Iterates through the type and defaults
				for ( int i = 0; i < structList.Count; ++i ) {
					bool isFound = false;
					bool isLoggerFound = false;
					argTypes = (string[])structList[i];

					// Only for the supplied connection type
					if ( argTypes[1].ToUpper() == connType.ToUpper() ) {
						// Only rows for the supplied connection type are parsed. tempXmlDoc is
						// reloaded for each matching row.
						tempXmlDoc.LoadXml( argTypes[0] );

						// Checks to see that the placeholder already exists
						NodeSearcher( ref isFound, tempXmlDoc.ChildNodes[0], 0, PreferredLoggersTag );

						// Node is still needed as placeholder
						if ( !isFound && argTypes.Length > 1 ) {
							// Saves the new xml database info
							nodeString = GetPreferredXmlString();
							// After a fresh placeholder is inserted, isLoggerFound is still false,
							// so the logger is always appended below.
							NodeInserter( tempXmlDoc, nodeString, argTypes[1], true );
						}
						// Checks to see that the node doesn't exist
						else {
							// With an existing placeholder, the logger is appended only if its
							// type is not already listed.
							NodeTextSearcher( ref isLoggerFound, tempXmlDoc.ChildNodes[0], 0, PreferredLoggersTag, loggerType );
						}

						// Append it to the node if the node doesn't exist
						// and the logger works on this site type.
						if ( isLoggerFound == false &&
							 GetCompatibilityInfo( connType, loggerType ) == true ) {

							// Make a driver list to pass to settings
							argTypes = new string[2];
							// Each pair is stored as [loggerType, connType].
							// SetPreferredLoggersNew reads it back to add the same logger to sites
							// of this connection type. The list is never cleared here, so pairs
							// build up for the life of this object.
							argTypes[0] = loggerType;
							argTypes[1] = connType;

							// Add the driver list
							NewLoggerDrivers.Add( argTypes );
							// Insert new entries
							NodeTextSearchInserter( ref isLoggerFound, tempXmlDoc.ChildNodes[0], 0, PreferredLoggersTag, loggerType, false, true );
							// With isAttributable set, the appended text is also copied into the
							// Options attribute before the document is saved as the defaults for
							// connType.
							SaveDefaultAppInfo( connType, tempXmlDoc.OuterXml );
						}
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
		}
		/// <summary>
		/// GetPreferredXmlString - Gets the Node string for use with
		/// preferred loggers
		/// </summary>
		/// <returns>string for node</returns>
		private string GetPreferredXmlString()
		{
			string nodeString = "";
			try {
				string controlString = ((int)EntryInfoControlKey.InPlaceMultiString).ToString();
				// NodeInserter blanks this value when it inserts the node, so a saved placeholder
				// starts empty.
				string valueString = "000000";

				nodeString  = "<" + PreferredLoggersTag +
					" Header=\"" + myValues.PreferredLoggersHeader +
					"\" Prompt=\"" + myValues.PreferredLoggersPrompt +
					"\" Control=\"" + controlString +
					"\" Options=\"\">" + valueString + "</" + PreferredLoggersTag + ">";
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return nodeString;
		}
		/// <summary>
		/// SetAppInfoDefaults - Sets the database defaults info for app
		/// </summary>
		public void SetAppInfoDefaults()
		{
			try {
				// The document order is AutoscanSetting, ScanOptionsSetting, ExclusiveList,
				// PreferredLoggers, then one NetworkList node per network-capable driver.
				// NodeInserter's "after the second child" and "before the first NetworkList"
				// placements refer to this layout.
				string entryInfoStart = "<AppInfo Header=\"" +
										myValues.AppInfoHeader +
										"\" Prompt=\"" +
										myValues.AppInfoPrompt +
										"\" >\r\n\t\t";
				string entryInfoEnd = "</AppInfo>";
				// AutoscanSetting is written without a Control attribute, so NodeParser gives it
				// Control 0 and MatchEntryInfo skips it.
				string autoscanSettingInfo = "<" + AutoscanSettingTag +
											 " Header=\"" +
											 myValues.AutoscanSettingInfoHeader +
											 "\" Prompt=\"" +
											 myValues.AutoscanSettingInfoPrompt +
											 "\" Options=\"" +
											 myValues.AutoscanSettingInfoOptions +
											 "\" >" + "0" + "</" +
											 AutoscanSettingTag +
											 ">\r\n\t\t";

                string appInfoResources = GetAppInfoResources();

				// GetInfoTranslateList serves the App tab from AppXmlInfo. It stays null, and that
				// tab stays empty, until this method runs.
				AppXmlInfo = entryInfoStart + autoscanSettingInfo + appInfoResources + entryInfoEnd;
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
		}
		/// <summary>
		/// GetAppInfoResources - Returns the app info resources as
		/// a string value.
		/// </summary>
		/// <returns>String value of app info resources</returns>
		private string GetAppInfoResources()
		{
            string appInfo = "";
			try {
				appInfo += GetScanOptionsSettingXmlString();
				appInfo += GetExclusiveListXmlString();
				appInfo += GetPreferredXmlString();

				// Adds network list node string
				foreach( BaseLogger driverInfo in
					TRDriver.TRDriverSingleton.DefaultLoggers ) {

					// One NetworkList node is added per network-capable logger driver, named as in
					// GetNetworkXmlString.
					if ( driverInfo.IsNetworkCapable ) {
						string networkTypeName = driverInfo.PlugInInfo.TypeString;
						string listName = NetworkListPrefix + networkTypeName;
						appInfo += GetNetworkXmlString( networkTypeName, listName );
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return appInfo;
		}
		/// <summary>
		/// GetCompatibilityInfo - Tests a driver logger typestring against
		/// a driver connection typestring to make sure they are compatible
		/// </summary>
		/// <param name="connType">connection type</param>
		/// <param name="loggerType">logger type</param>
		/// <returns>boolean value indicating driver compat</returns>
		public bool GetCompatibilityInfo( string connType, string loggerType )
		{
			// Initially sets the return paramerer to false
			OleDbConnection dbConnection = new OleDbConnection();
			string errorString = " ";
			bool returnValue = false;

			try {
				// Initialize list to be filled
				ArrayList valueList = null;
				// Database query holders
				string[] argOrds = new string[6];
				argOrds[0] = "*";
				argOrds[1] = "tbl_connlogger_defaults";
				argOrds[2] = "tbl_connlogger_defaults.CONN_TYPE";
				argOrds[3] = "tbl_connlogger_defaults.LOGGER_TYPE";
				argOrds[4] = "INFO_CONN";
				argOrds[5] = "INFO_LOGGER";

				// Initializes the array list for the query
				valueList = new ArrayList();

				// Wrap call to check database connection
				if ( OpenDatabaseConnection( ref dbConnection ) ) {
					// Declare and make a database command
					OleDbCommand dbCommand = new OleDbCommand();
					// Sets database/data provider connection for command
					dbCommand.Connection = dbConnection;
					// Sets database/data provider command type of text
					dbCommand.CommandType = CommandType.Text;
					// Sets database/data provider command to use SQL
					dbCommand.CommandText =
						"SELECT " + argOrds[0] +
						" FROM " + argOrds[1] +
						" WHERE " + argOrds[2] +
						" = " + Preferences.PrefsSingleton.CharQuote +
						connType +
						Preferences.PrefsSingleton.CharQuote +
						" AND " + argOrds[3] +
						" = " + Preferences.PrefsSingleton.CharQuote +
						loggerType +
						Preferences.PrefsSingleton.CharQuote;

					// Declare and initialize a database reader for iteration
					OleDbDataReader dbReader = dbCommand.ExecuteReader();
					// Iterates through the database reader
					if ( dbReader.HasRows ) {
						while ( dbReader.Read() ) {
							// Initializes a string array list structure
							string[] structValues = new string[2];
							structValues[0] = "";
							structValues[1] = "";
							// Sets the structure from the database
							structValues[0] =
							  dbReader.GetString(
								dbReader.GetOrdinal( argOrds[4] ) );
							structValues[1] =
							  dbReader.GetString(
								dbReader.GetOrdinal( argOrds[5] ) );
							// A row counts only if INFO_CONN or INFO_LOGGER holds text. A DBNull
							// in either column throws and the result is false.
							if ( structValues[0].Length > 0 ||
								 structValues[1].Length > 0 ) {

                                valueList.Add( structValues );
							}
						}
					}
					dbReader.Close();
				}

				// Defines the return boolean value
				if ( valueList != null && valueList.Count > 0 ) {
					// Compatible means at least one tbl_connlogger_defaults row exists for this
					// connection and logger type pair, with some info.
					returnValue = true;
				}
			}
			catch ( Exception ex ) {
				// Example: connType "A" and loggerType "B" append "A|B " to the method name in the
				// error prompt.
				if ( connType != null ) {
					errorString = connType;
				}
				if ( loggerType != null ) {
					errorString = errorString + "|" + loggerType + " ";
				}
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name +
							errorString,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			finally {
				// Close the database connection
				dbConnection.Close();
			}
			return returnValue;
		}
		/// <summary>
		/// GetDefaultAppList - gets the default app info fields
		/// </summary>
		/// <returns>ArrayList of structures</returns>
		public ArrayList GetDefaultAppList()
		{
			// Initializes the return parameter
			ArrayList returnStruct = new ArrayList();

			try {
				// Database query holders
				string[] argOrds = new string[4];

				argOrds[0] = "*";
				argOrds[1] = "tbl_conn_defaults";
				argOrds[2] = "INFO_APP";
				// With no WHERE, InfoQuery reads argOrds[2] and argOrds[3], so each row is
				// [INFO_APP, CONN_TYPE, ""].
				argOrds[3] = "CONN_TYPE";

				// Sets the structure
				returnStruct = InfoQuery( argOrds );
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return returnStruct;
		}
		/// <summary>
		/// SaveDefaultAppInfo - Saves default app info to database
		/// </summary>
		/// <param name="connType">connection type being used</param>
		/// <param name="xmlInfo">xml info to save to database</param>
		public void SaveDefaultAppInfo( string connType, string xmlInfo )
		{
			try {
				// Database query holders
				string msgString       = myMessages.SavingDefaults.DefaultValue;
				// The default text is the invariant-culture resource set by GetResettingResource,
				// and the resourced text follows the current culture; the prompt gets both.
				string resourcedMsgString    = myMessages.SavingDefaults.ResourcedValue;
				string msgFlagString   = myMessages.False.DefaultValue;
				string resourcedFlagString = myMessages.False.ResourcedValue;
				// isSaved starts false, so the prompt reports False when xmlInfo is empty or both
				// saves fail. The prompt is shown in every case.
				bool isSaved = false;

				string[] argOrds = new string[3];
				argOrds[0] = "tbl_conn_defaults";
				argOrds[1] = "tbl_conn_defaults.INFO_APP";
				argOrds[2] = "tbl_conn_defaults.CONN_TYPE";
                // Initializes the strings

                msgString = string.Format( msgString, connType );
				// Example: "Saving {0} defaults." with connType "TCP" gives "Saving TCP defaults."
				resourcedMsgString = string.Format( resourcedMsgString, connType );

				// Saves the database
				if ( xmlInfo.Length > 0 ) {
					// SaveQuery only updates. A connection type with no tbl_conn_defaults row is
					// never created here, and the save reports false.
					isSaved = SaveQuery( argOrds, connType, xmlInfo );
					// Sets strings
					if ( isSaved ) {
						msgFlagString = myMessages.True.DefaultValue;
						resourcedFlagString = myMessages.True.ResourcedValue;
					}
					else {
						// One retry with identical arguments.
						isSaved = SaveQuery( argOrds, connType, xmlInfo );
						if ( isSaved ) {
							msgFlagString = myMessages.True.DefaultValue;
							resourcedFlagString = myMessages.True.ResourcedValue;
						}
					}
				}

				// Prompts for the saving message
				Preferences.PrefsSingleton.PromptMsg(
					msgString, resourcedMsgString,
					msgFlagString, resourcedFlagString,
					1 );
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
		}
		/// <summary>
		/// InfoAppAndDeviceList - gets app and device info lists for a
		/// given site name
		/// </summary>
		/// <param name="siteName">name of site for query</param>
		/// <returns>list of structures for app and device</returns>
		public ArrayList InfoAppAndDeviceList( string siteName )
		{
			// Initializes the return parameter
			ArrayList returnList = new ArrayList();

			try {
				// Database query holders
				string[] argOrds = new string[6];
				argOrds[0] = "*";
				argOrds[1] = "tbl_conn_settings";
				argOrds[2] = "tbl_conn_settings.SITE_NAME";
				argOrds[3] = "INFO_APP";
				argOrds[4] = "INFO_DEVICE";
				// InfoQuery reads argOrds[3] to argOrds[5], so each row is [INFO_APP, INFO_DEVICE,
				// CONN_NAME].
				argOrds[5] = "CONN_NAME";

				// Get the results
				returnList = InfoQuery( argOrds, siteName );
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return returnList;
		}
		/// <summary>
		/// InfoDefaultAppAndDeviceList - gets app and device default info lists for a
		/// given connection type
		/// </summary>
		/// <param name="connType">connection type for query</param>
		/// <returns>list of structures for app and device</returns>
		public ArrayList InfoDefaultAppAndDeviceList( string connType )
		{
			// Initializes the return parameter
			ArrayList returnList = new ArrayList();

			try {
				// Database query holders
				string[] argOrds = new string[6];
				argOrds[0] = "*";
				argOrds[1] = "tbl_conn_defaults";
				argOrds[2] = "tbl_conn_defaults.CONN_TYPE";
				argOrds[3] = "INFO_APP";
				argOrds[4] = "INFO_DEVICE";
				// Each row is [INFO_APP, INFO_DEVICE, CONN_TYPE].
				argOrds[5] = "CONN_TYPE";

				// Get the results
				returnList = InfoQuery( argOrds, connType );
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return returnList;
		}
		/// <summary>
		/// InfoAppAndDeviceList - gets app and device info lists for a
		/// given site name (overload)
		/// </summary>
		/// <param name="siteName">name of site for query</param>
		/// <param name="connType">connection type to return</param>
		/// <returns>list of structures for app and device</returns>
		private ArrayList InfoAppAndDeviceList( string siteName, string connType )
		{
			// Initializes the return parameter
			ArrayList returnList = new ArrayList();

			try {
				string[] argOrds;
				string commandText;
				argOrds = new string[3];
				argOrds[0] = "INFO_APP";
				argOrds[1] = "INFO_DEVICE";
				argOrds[2] = "CONN_NAME";
				commandText = "SELECT * FROM tbl_conn_settings WHERE tbl_conn_settings.SITE_NAME = " +
							  Preferences.PrefsSingleton.CharQuote + siteName +
							  Preferences.PrefsSingleton.CharQuote +
							  " AND tbl_conn_settings.CONN_TYPE = " +
							  Preferences.PrefsSingleton.CharQuote + connType +
							  Preferences.PrefsSingleton.CharQuote;

				returnList = InfoQueryAppAndDevice( argOrds, commandText );
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}

			return returnList;
		}
		/// <summary>
		/// InfoQueryAppAndDevice - queries the database using the supplied words
		/// requires at least three output column phrases
		/// </summary>
		/// <param name="argOrds">string array of phrases to use in the query</param>
		/// <param name="argCommandText">append and command text</param>
		/// <returns>list of string structures</returns>
		private ArrayList InfoQueryAppAndDevice( string[] argOrds, string argCommandText )
		{
			// Initializes the return parameter
			ArrayList returnList = new ArrayList();
			// Declare and make a database connection object
			OleDbConnection dbConnection = new OleDbConnection();

			// Open a wrapper call to the database
			try {
				// Wrap call to check database connection
				if ( OpenDatabaseConnection( ref dbConnection ) ) {
					// Declare and make a database command
					OleDbCommand dbCommand = new OleDbCommand();
					// Sets database/data provider connection for command
					dbCommand.Connection = dbConnection;
					// Sets database/data provider command type of text
					dbCommand.CommandType = CommandType.Text;
					// Sets database/data provider command to use SQL
					dbCommand.CommandText = argCommandText;
					// Declare and initialize a database reader for iteration
					OleDbDataReader dbReader = dbCommand.ExecuteReader();
					if ( dbReader.HasRows ) {
						while ( dbReader.Read() ) {
							// Initialize structure as additional info
							string[] valueStrings = { "", "", "" };
							// Retrieves all columns into structure
							for ( int i = 0; i < valueStrings.Length; ++i ) {
								// Unlike InfoQuery, the columns here are read from argOrds[0]
								// onward. A shorter argOrds leaves the later slots "".
								if ( i < argOrds.Length ) {
									valueStrings[i] = dbReader
													  .GetValue( dbReader
																  .GetOrdinal( argOrds[i] ) )
													  .ToString();
									// Checks for null since can happen with unique connections
									if ( valueStrings[i] == null ) {
										valueStrings[i] = "";
									}
								}
							}
							// Add to returnParameter
							returnList.Add( valueStrings );
						}
					}
					dbReader.Close();
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			finally {
				// Close the database connection
				dbConnection.Close();
			}
			// Returns list of structures
			return returnList;
		}
		/// <summary>
		/// InfoConnAndLoggerList - gets connlogger info lists for a
		/// given site name
		/// </summary>
		/// <param name="siteName">name of site for query</param>
		/// <returns>list of structures for connlogger table</returns>
		public ArrayList InfoConnAndLoggerList( string siteName )
		{
			// Initializes the return parameter
			ArrayList returnList = new ArrayList();

			try {
				// Database query holders
				string[] argOrds = new string[6];
				argOrds[0] = "*";
				argOrds[1] = "tbl_connlogger_settings";
				argOrds[2] = "tbl_connlogger_settings.SITE_NAME";
				argOrds[3] = "INFO_CONN";
				argOrds[4] = "INFO_LOGGER";
				// Each row is [INFO_CONN, INFO_LOGGER, LOGGER_TYPE].
				argOrds[5] = "LOGGER_TYPE";

				// Get the results
				returnList = InfoQuery( argOrds, siteName );
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return returnList;
		}
		/// <summary>
		/// InfoDefaultConnAndLoggerList - gets connlogger default info lists for a
		/// given connection type
		/// </summary>
		/// <param name="connType">connection type for query</param>
		/// <returns>list of structures for connlogger table</returns>
		public ArrayList InfoDefaultConnAndLoggerList( string connType )
		{
			// Initializes the return parameter
			ArrayList returnList = new ArrayList();

			try {
				// Database query holders
				string[] argOrds = new string[6];
				argOrds[0] = "*";
				argOrds[1] = "tbl_connlogger_defaults";
				argOrds[2] = "tbl_connlogger_defaults.CONN_TYPE";
				argOrds[3] = "INFO_CONN";
				argOrds[4] = "INFO_LOGGER";
				argOrds[5] = "LOGGER_TYPE";

				// Get the results
				returnList = InfoQuery( argOrds, connType );
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return returnList;
		}
		/// <summary>
		/// SetAsSelectedSite - Sets this site as the default selected order
		/// in the connection table.  Also removes any flags that were already set.
		/// </summary>
		/// <param name="siteName">name of site for sorting default order to the top</param>
		/// <param name="connName">name of connection to check parentage</param>
		/// <returns>boolean value indicating success or failure</returns>
		public bool SetAsSelectedSite( string siteName, string connName )
		{
			// Initialize pass fail boolean
			bool returnValue = false;

			try {
				// Sets the selected flag
				if ( SaveSelectedSite( siteName, connName ) ) {
					// Other sites are unflagged only after this site was flagged. The unflag
					// result is ignored, so a site that is alone on its connection still returns
					// true.
					returnValue = true;
					// Removes other selected flags
					SaveUnselectedSites( siteName, connName );
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return returnValue;
		}
		/// <summary>
		/// SaveSelectedSite - Saves the site name to the database as selected
		/// </summary>
		/// <param name="siteName">name of site for sorting default order to the top</param>
		/// <param name="connName">name of connection the site uses</param>
		/// <returns>boolean value indicating success or failure</returns>
		public bool SaveSelectedSite( string siteName, string connName )
		{
			// Initilially sets the return parameter to false
			bool returnValue = false;
			// Declare and make a database connection object
			OleDbConnection dbConnection = new OleDbConnection();

			// Try statment to wrap database transactions
			try {
				// Database query holders
				string[] argOrds = new string[4];
				argOrds[0] = "tbl_conn_settings";
				argOrds[1] = "tbl_conn_settings.SITE_FLAG";
				argOrds[2] = "tbl_conn_settings.SITE_NAME";
				// Selection is limited to one connection. Sites on other CONN_NAME values keep
				// their SITE_FLAG. This writes SITE_FLAG, while SavedSitesQuery takes IsFlagged
				// from CONN_FLAG.
				argOrds[3] = "tbl_conn_settings.CONN_NAME";

				// Wrap call to check database connection
				if ( OpenDatabaseConnection( ref dbConnection ) ) {
					// Declare and make a database command
					OleDbCommand dbCommand = new OleDbCommand();
					// Sets database/data provider connection for command
					dbCommand.Connection = dbConnection;
					// Sets database/data provider command type of text
					dbCommand.CommandType = CommandType.Text;
					// Sets database/data provider command to use SQL
					dbCommand.CommandText =
						"UPDATE " + argOrds[0] +
						" SET " + argOrds[1] +
						"=" + true +
						" WHERE " + argOrds[2] +
						" = " + Preferences.PrefsSingleton.CharQuote +
						siteName +
						Preferences.PrefsSingleton.CharQuote +
						" AND " + argOrds[3] +
						" = " + Preferences.PrefsSingleton.CharQuote +
						connName +
						Preferences.PrefsSingleton.CharQuote;
						// Execute command, successful if any records modified
						if ( dbCommand.ExecuteNonQuery() != 0 ) {
							// The literal true is written as "True" in the SQL text.
							returnValue = true;
						}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			finally {
				// Close the database connection
				dbConnection.Close();
			}
			// Returns boolean value
			return returnValue;
		}
		/// <summary>
		/// SaveUnselectedSites - Saves all other sites as unselected except
		/// current site
		/// </summary>
		/// <param name="siteName">name of site for sorting default order to the top</param>
		/// <param name="connName">name of connection the site uses</param>
		/// <returns>boolean value indicating success or failure</returns>
		public bool SaveUnselectedSites( string siteName, string connName )
		{
			// Initilially sets the return parameter to false
			bool returnValue = false;
			// Declare and make a database connection object
			OleDbConnection dbConnection = new OleDbConnection();

			// Try statment to wrap database transactions
			try {
				// Database query holders
				string[] argOrds = new string[4];
				argOrds[0] = "tbl_conn_settings";
				argOrds[1] = "tbl_conn_settings.SITE_FLAG";
				argOrds[2] = "tbl_conn_settings.SITE_NAME";
				argOrds[3] = "tbl_conn_settings.CONN_NAME";

				// Wrap call to check database connection
				if ( OpenDatabaseConnection( ref dbConnection ) ) {
					// Declare and make a database command
					OleDbCommand dbCommand = new OleDbCommand();
					// Sets database/data provider connection for command
					dbCommand.Connection = dbConnection;
					// Sets database/data provider command type of text
					dbCommand.CommandType = CommandType.Text;
					// Sets database/data provider command to use SQL
					dbCommand.CommandText =
						"UPDATE " + argOrds[0] +
						" SET " + argOrds[1] +
						"=" + false +
						" WHERE " + argOrds[2] +
						" <> " + Preferences.PrefsSingleton.CharQuote +
						siteName +
						Preferences.PrefsSingleton.CharQuote +
						" AND " + argOrds[3] +
						" = " + Preferences.PrefsSingleton.CharQuote +
						connName +
						Preferences.PrefsSingleton.CharQuote;
						// Execute command, successful if any records modified
						if ( dbCommand.ExecuteNonQuery() != 0 ) {
							// Zero rows is normal when the site is the only one on its connection,
							// and gives false without an error.
							returnValue = true;
						}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			finally {
				// Close the database connection
				dbConnection.Close();
			}
			// Returns boolean value
			return returnValue;
		}
		/// <summary>
		/// InfoLoggerList - gets logger info lists
		/// </summary>
		/// <returns>list of logger entry info structures</returns>
		public ArrayList InfoLoggerList()
		{
			// Initializes the return parameter
			ArrayList returnList = new ArrayList();

			try {
				// Database query holders
				string[] argOrds = new string[7];

				argOrds[0] = "*";
				argOrds[1] = "tbl_logger_settings";
				argOrds[2] = "LOCAL_NAME";
				argOrds[3] = "LOGGER_NAME";
				argOrds[4] = "LOGGER_TYPE";
				argOrds[5] = "LOGGER_FLAG";
				// InfoLoggerQuery reads argOrds[2] to argOrds[6] by fixed position, so this order
				// must stay.
				argOrds[6] = "INFO_SETTINGS";

				// Sets the strucuture
				returnList = InfoLoggerQuery( argOrds );

				if ( returnList != null && returnList.Count > 0 ) {
					// Sorts the returned list
					returnList.Sort( new CompareLoggerEntryInfo ());
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return returnList;
		}
		/// <summary>
		/// InfoLoggerList - gets logger info lists for a specific type
		/// </summary>
		/// <param name="loggerType">specific logger type to use</param>
		/// <returns>list of info logger structures</returns>
		public ArrayList InfoLoggerList( string loggerType )
		{
			// Initializes the return parameter
			ArrayList returnList = new ArrayList();

			try {
				// Database query holders
				string[] argOrds = new string[5];

				argOrds[0] = "*";
				argOrds[1] = "tbl_logger_settings";
				argOrds[2] = "tbl_logger_settings.LOGGER_TYPE";
				argOrds[3] = "LOCAL_NAME";
				argOrds[4] = "LOGGER_NAME";

				// Each row is [LOCAL_NAME, LOGGER_NAME, ""].
				returnList = InfoQuery( argOrds, loggerType );

				if ( returnList != null && returnList.Count > 0 ) {
					// Sorts the returned list
					returnList.Sort( new CompareListStrings( 1 ) );
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return returnList;
		}
		/// <summary>
		/// InfoLoggerQuery -gets a list of loggers filled in
		/// structures
		/// </summary>
		/// <param name="argFields">fields to use in the query</param>
		/// <returns>list of logger info structures</returns>
		private ArrayList InfoLoggerQuery( string[] argFields )
		{
			// Initilially sets the return parameter to an empty list
			ArrayList returnList = new ArrayList();
			// Declares a connection for data
			OleDbConnection dbConnection = new OleDbConnection();

			// Start a wrap call
			try {
				// Wrap call to check database connection
				if ( OpenDatabaseConnection( ref dbConnection ) ) {
					// Declare and make a database command
					OleDbCommand dbCommand = new OleDbCommand();
					// Sets database/data provider connection for command
					dbCommand.Connection = dbConnection;
					// Sets database/data provider command type of text
					dbCommand.CommandType = CommandType.Text;
					// Sets database/data provider command to use SQL
					dbCommand.CommandText = "SELECT " + argFields[0] +
											" FROM " + argFields[1];

					// Declare and initialize a database reader for iteration
					OleDbDataReader dbReader = dbCommand.ExecuteReader();
					if ( dbReader.HasRows ) {
						while ( dbReader.Read() ) {
							// Initializes an OLE read logger info structure
							LoggerEntryInfo rdrInfo = new LoggerEntryInfo();

							// Iterates through the columns and adds the
							// columns to the return structure
							rdrInfo.LocalName = dbReader
												.GetString( dbReader
															.GetOrdinal( argFields[2] ) );
							// GetString and GetBoolean throw on a DBNull. The catch ends the read
							// and returns the rows collected so far, which InfoLoggerList then
							// sorts.
							rdrInfo.LoggerName = dbReader
												 .GetString( dbReader
															 .GetOrdinal( argFields[3] ) );
							rdrInfo.LoggerType = dbReader
												 .GetString( dbReader
															 .GetOrdinal( argFields[4] ) );
							rdrInfo.LoggerFlag = dbReader
												 .GetBoolean( dbReader
															  .GetOrdinal( argFields[5] ) );
							rdrInfo.InfoSettings = dbReader
												   .GetValue( dbReader
															  .GetOrdinal( argFields[6] ) )
												   .ToString();

							// Add the structure to the returned list
							returnList.Add( rdrInfo );
						}
					}
					// Close the reader
					dbReader.Close();
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			finally {
				// Close the database connection
				dbConnection.Close();
			}
			return returnList;
		}
		/// <summary>
		/// GetLoggerFamilyName - Return the logger family name based on the given typeString
		/// </summary>
		/// <param name="loggerType">logger driver type</param>
		/// <returns>family name</returns>
		public string GetLoggerFamilyName( string loggerType )
		{
			// Initially sets the return parameter to an empty string
			string returnString = "";

			try {
				// Iterate through the loggers
				foreach ( BaseLogger driverInfo in
					TRDriver.TRDriverSingleton.DefaultLoggers ) {

					// Compare strings and cascade
					if ( loggerType.ToUpper() == driverInfo.PlugInInfo.TypeString.ToUpper() ) {
						// The first matching driver wins, and an unknown type gives "".
						returnString = driverInfo.FamilyName;
						break;
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return returnString;
		}
		/// <summary>
		/// GetLoggerDriverIsFlag - Returns a Controlled Logger Type boolean
		/// </summary>
		/// <param name="loggerType">type of logger to check</param>
		/// <param name="ldiKey">LoggerDriverIs key</param>
		/// <returns>boolean value indicating whether it matches the key</returns>
		public bool GetLoggerDriverIsFlag( string loggerType, LoggerDriverIsKey ldiKey )
		{
			// Initialize return parameter
			bool returnValue = false;

			try {
				// Check for realtime capable
				foreach ( BaseLogger driverInfo in
					TRDriver.TRDriverSingleton.DefaultLoggers ) {

					if ( loggerType.ToUpper() == driverInfo.PlugInInfo.TypeString.ToUpper() ) {
						switch ( ldiKey ) {
							case LoggerDriverIsKey.NetworkCapable:
								returnValue = driverInfo.IsNetworkCapable;
								break;

							case LoggerDriverIsKey.NetworkAdvanced:
								returnValue = driverInfo.IsNetworkAdvanced;
								break;

							// Every key other than the two network keys reads the realtime flag.
							default:
								returnValue = driverInfo.IsRealtimeCapable;
								break;
						}
						break;
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return returnValue;
		}
		/// <summary>
		/// SaveLoggerInfo - Checks the MUC logger within the function and reassigns both
		/// output parameters accordingly.
		/// </summary>
		/// <param name="isNoSettings">output flag indicating no settings saved</param>
		/// <param name="isNoDefaults">output flag indicating no defaults saved</param>
		/// <param name="pipedLoggers">string of loggers</param>
		/// <param name="loggerType">string of logger type to use for all matching</param>
		public void SaveLoggerInfo( ref bool isNoSettings,
									ref bool isNoDefaults,
									string pipedLoggers,
									string loggerType )
		{
			try {
				// Deploy the logger's multi user serial numbers to a string array
				string[] strLoggers = pipedLoggers.Split( new Char[] {','} );

				// Continue - did have at least one string in the array
				if ( strLoggers != null ) {
					// Database query holders - settings
					string[] argOrds = new string[4];
					argOrds[0] = "*";
					argOrds[1] = "tbl_logger_settings";
					argOrds[2] = "tbl_logger_settings.LOGGER_NAME";
					argOrds[3] = "tbl_logger_settings.LOGGER_TYPE";

					// Boolean for logger settings check
					bool isLoggerFound;
					// ArrayList to use for retrieved settings values
					ArrayList loggerSettingsList = new ArrayList();

					// Checks to see if any of the logger settings need be added
					for ( int i = 0; i < strLoggers.Length; ++i ) {
						// The array is trimmed in place, so the defaults loop below also uses the
						// trimmed serials.
						strLoggers[i] = strLoggers[i].Trim();

						// True here means no row matched both the serial and the type, so the
						// logger is new to the settings table.
						isLoggerFound = NoInfoQuery( argOrds, strLoggers[i], loggerType );

						// The serial is used as the local name, the logger name and the status
						// name. The ref flags are only ever set to true here, so callers must
						// reset them before the call.
						if ( isLoggerFound == true ) {
							// Adds the logger connection to the database setting table
							// using serial number as both name values and enabling the
							// scanning checkbox
							SaveLoggerAdd(
								strLoggers[i], // local name
								strLoggers[i], // logger name
								true,          // active to be scanned
								loggerType,    // type of logger to add
								strLoggers[i] );

							// Sets the boolean value to indicate something went
							// into the list
							isNoSettings = true;
						}
					}

					// The defaults table is checked by LOGGER_NAME alone, with no type.
					argOrds[1] = "tbl_logger_defaults";
					argOrds[2] = "tbl_logger_defaults.LOGGER_NAME";

					// Checks to see if any of the logger stings need to be
					// added to the defaults
					for ( int i = 0; i < strLoggers.Length; ++i ) {
						isLoggerFound = NoInfoQuery( argOrds, strLoggers[i] );

						if ( isLoggerFound == true ) {
							// Adds the logger connection to the database defaults table
							// using serial number as both name values and enabling the
							// scanning checkbox
							SaveLoggerAdd( strLoggers[i] );

							// Sets the boolean value to indicate something went
							// into the list
							isNoDefaults = true;
						}
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
		}
		/// <summary>
		/// SaveLoggerInfo - Checks the SUC logger within the function and reassigns both
		/// output parameters accordingly.
		/// </summary>
		/// <param name="isNoSettings">output flag indicating no settings saved</param>
		/// <param name="isNoDefaults">output flag indicating no defaults saved</param>
		/// <param name="isStatusRenamed">output flag indicating a replacment</param>
		/// <param name="localName">local name to use</param>
		/// <param name="loggerName">logger name to use</param>
		/// <param name="loggerType">logger type to use</param>
		public void SaveLoggerInfo( ref bool isNoSettings,
									ref bool isNoDefaults,
									ref bool isStatusRenamed,
									ref string localName,
									string loggerName,
									string loggerType )
		{
			try {
				// Database query holders - settings
				string[] argOrds = new string[4];
				argOrds[0] = "*";
				argOrds[1] = "tbl_logger_settings";
				argOrds[2] = "tbl_logger_settings.LOGGER_NAME";
				argOrds[3] = "tbl_logger_settings.LOGGER_TYPE";

				// Initialize return parameter for query
				bool isLoggerFound;
				// ArrayList to use for retrieved settings values
				ArrayList loggerSettingsList = new ArrayList();
				// Compatible defaults name
				string defaultName;
				string defaultStatusName;

				// Checks to see if the logger's SUC serial number settings need be added
				isLoggerFound = NoInfoQuery( argOrds, loggerName, loggerType );

				// A true value from NoInfoQuery means no settings row exists for this LOGGER_NAME
				// and LOGGER_TYPE, so the logger is added.
				if ( isLoggerFound == true ) {
					// Resets the argOrds
					argOrds[2] = "tbl_logger_settings.LOCAL_NAME";

					// Disallow local names which already exist
					if ( NoInfoQuery( argOrds, localName, loggerType ) == false ) {
						// A local name already used for this logger type is replaced by the serial
						// number. The caller sees this through the ref parameter.
						localName = loggerName;
					}

					// Adds the logger connection to the database setting table
					// using serial number as both name values and enabling the
					// SUC's checkbox
					SaveLoggerAdd( localName,
								   loggerName,
								   true,
								   loggerType,
								   localName );

					// Sets the boolean value to indicate something went
					// into the list
					isNoSettings = true;
				}
				else {
					// Defines compatible defaults name
					defaultName = Preferences.PrefsSingleton.
								  GetDefaultLoggerName( loggerName );

					// Check to see if the logger has status info
					if ( IsStatusName ) {
						defaultStatusName = GetDefaultStatusName( loggerName );

						if ( defaultStatusName != null && defaultStatusName.Length > 0 ) {
							// A rename happens only when a default name is known and the stored
							// status name differs from localName, ignoring case.
							if ( defaultStatusName.ToUpper() != localName.ToUpper() &&
								defaultName != null && defaultName.Length > 0 ) {

								// Replaces the name with the default
								if ( ResetLoggerNameByStatus( localName, defaultName ) ) {
									isStatusRenamed = true;
								}
							}
						}
						// No status name stored - replace by status with the default
						else {
							// With no stored status name, the rename is tried without the
							// default-name checks made above.
							if ( ResetLoggerNameByStatus( localName, defaultName ) ) {
								isStatusRenamed = true;
							}
						}
					}

					// SUC's local name in settings is same as database
					// naming conventions to use when adding to settings
					if ( !isStatusRenamed &&
						 defaultName != null &&
						 defaultName.Length > 0 ) {

						// When no status rename took place, the caller's localName is replaced by
						// the default name through the ref parameter.
						localName = defaultName;
					}
				}

				// Database query holders - settings
				argOrds[1] = "tbl_logger_defaults";
				// The defaults table is keyed by LOGGER_NAME only, whichever branch ran above.
				argOrds[2] = "tbl_logger_defaults.LOGGER_NAME";

				// Checks to see if the logger's SUC serial number settings need be added
				if ( NoInfoQuery( argOrds, loggerName ) ) {
					// Adds the logger connection to the database defaults table
					// using serial number as both name values and enabling the
					// SUC's checkbox
					SaveLoggerAdd( loggerName );

					// Sets the boolean value to indicate something went
					// into the list
					isNoDefaults = true;
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
		}
		/// <summary>
		/// GetDefaultStatusName - Queries the database for a status name
		/// that matches what the logger sent to the SUC.
		/// </summary>
		/// <param name="loggerName">logger serial number</param>
		/// <returns>status name or empty string</returns>
		public string GetDefaultStatusName( string loggerName )
		{
			// Initialize return parameter
			string returnString = "";

			try {
				ArrayList resultList = new ArrayList();

				// Database query holders - settings
				string[] argOrds = new string[5];
				argOrds[0] = "*";
				argOrds[1] = "tbl_logger_settings";
				argOrds[2] = "tbl_logger_settings.LOGGER_NAME";
				argOrds[3] = "tbl_logger_settings.LOGGER_FLAG";
				argOrds[4] = "STATUS_NAME";

				// Query for database values
				resultList = InfoQuery( argOrds, loggerName, true );

				// Checks to see if the results were found
				if ( resultList.Count > 0 ) {
					// Only the first flagged row with a non-empty status is used. If no such row
					// exists, or the read fails with a cast error, the result is "".
					returnString = (string)resultList[0];
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return returnString;
		}
		/// <summary>
		/// SetLoggersSettingsEdit - Modifies the database settings for logger name
		/// </summary>
		/// <param name="nextName">next name of logger</param>
		/// <param name="localName">original name of logger</param>
		/// <param name="loggerName">logger serial number or unique ID</param>
		public void SetLoggersSettingsEdit( string nextName, string localName, string loggerName )
		{
			try {
				// Checks to see for new name
				if ( nextName != null && nextName.Length > 0 ) {
					// Only change name if not same as current
					if ( nextName != localName ) {
						// The comparison is case-sensitive, so a change of case alone is passed on
						// as a rename.
						ResetLoggerName( nextName, localName );
					}
				}
				// Deletes logger from database tables if not found - 
				// was removed in settings editor
				else {
					// A null or empty new name deletes the logger by serial from both the settings
					// and the defaults tables.
					LoggerDelete( loggerName );
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
		}
		/// <summary>
		/// LoggerDelete - Deletes the logger from both database tables
		/// </summary>
		/// <param name="loggerName">logger serial number</param>
		/// <returns>boolean value indicating success or defaults</returns>
		private bool LoggerDelete( string loggerName )
		{
			// Initially sets the return parameter to false
			bool returnValue = false;

			try {
				// Delete from logger settings
				string[] argOrds = new string[2];
				argOrds[0] = "tbl_logger_settings";
				argOrds[1] = "LOGGER_NAME";

				// SiteDeleteQuery is generic over table and column, so it deletes logger rows by
				// LOGGER_NAME here.
				returnValue = SiteDeleteQuery( argOrds, loggerName );

				// Delete from defaults
				argOrds[0] = "tbl_logger_defaults";

				// True if either table lost at least one row.
				if ( SiteDeleteQuery( argOrds, loggerName ) && !returnValue ) {
					returnValue = true;
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return returnValue;
		}
		/// <summary>
		/// LoggerDeleteQuery - deletes the logger from the specified table
		/// </summary>
		/// <param name="argFields">table name and column name to use</param>
		/// <param name="loggerName">logger serial number</param>
		private bool LoggerDeleteQuery( string[] argFields, string loggerName )
		{
			// Initially sets the return paramter to false
			bool returnValue = false;
			// Declare and make a database connection object
			OleDbConnection dbConnection = new OleDbConnection();

			// Open a wrapper call to the database
			try {
				// Wrap call to check database connection
				if ( OpenDatabaseConnection( ref dbConnection ) ) {
					// Declare and make a database command
					OleDbCommand dbCommand = new OleDbCommand();
					// Sets database/data provider connection for command
					dbCommand.Connection = dbConnection;
					// Sets database/data provider command type of text
					dbCommand.CommandType = CommandType.Text;
					// Sets database/data provider command to use SQL
					dbCommand.CommandText =
						"DELETE FROM " + argFields[0] +
						" WHERE " + argFields[1] +
						"=" + Preferences.PrefsSingleton.CharQuote +
						loggerName +
						Preferences.PrefsSingleton.CharQuote;
					// Execute command, successful if any records modified
					if ( dbCommand.ExecuteNonQuery() != 0 ) {
						returnValue = true;
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			finally {
				// Close the database connection
				dbConnection.Close();
			}
			return returnValue;
		}
		/// <summary>
		/// SaveLoggerAdd - add to logger settings table
		/// </summary>
		/// <param name="localName">local name to use</param>
		/// <param name="loggerName">logger name to use</param>
		/// <param name="loggerFlag">flag indicating allow comm</param>
		/// <param name="loggerType">type of logger to use</param>
		/// <param name="statusName">status name to use</param>
		/// <returns>boolean indicating success or failure</returns>
		private bool SaveLoggerAdd( string localName,
									string loggerName,
									bool loggerFlag,
									string loggerType,
									string statusName )
		{
			// Initilially sets the return parameter to false
			bool returnValue = false;

			try {
				// Column names of the logger settings table
				string[] argOrds = new string[6];
				argOrds[0] = "tbl_logger_settings";
				argOrds[1] = "LOCAL_NAME";
				argOrds[2] = "LOGGER_NAME";
				argOrds[3] = "LOGGER_FLAG";
				argOrds[4] = "LOGGER_TYPE";
				// This order matches the value order in LoggerInsertQuery.
				argOrds[5] = "STATUS_NAME";

				// Inserts the logger
				if ( LoggerInsertQuery( argOrds, localName, loggerName,
										loggerFlag, loggerType,
										statusName ) ) {
					returnValue = true;
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return returnValue;
		}
		/// <summary>
		/// SaveLoggerAdd - add to logger defaults table
		/// </summary>
		/// <param name="loggerName">logger name to save</param>
		/// <returns>boolean value indicating success or failure</returns>
		private bool SaveLoggerAdd( string loggerName )
		{
			// Initially sets the return parameter to false
			bool returnValue = false;

			try {
				// Column names of the logger defaults table
				string[] argOrds = new string[2];
				argOrds[0] = "tbl_logger_defaults";
				argOrds[1] = "LOGGER_NAME";

				// Inserts the logger
				if ( LoggerInsertQuery( argOrds, loggerName ) ) {
					returnValue = true;
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return returnValue;
		}
		/// <summary>
		/// LoggerInsertQuery - used to insert a logger when a logger is added to the database
		/// </summary>
		/// <param name="argFields">array of strings used to identify the columns in the database</param>
		/// <param name="localName">local name of the logger</param>
		/// <param name="loggerName">serial number of the logger</param>
		/// <param name="loggerFlag">flag to indicate if the logger is in use</param>
		/// <param name="loggerType">type of the logger</param>
		/// <param name="statusName">status name of the logger</param>
		/// <returns>boolean value indicating success or failure</returns>
		private bool LoggerInsertQuery( string[] argFields,
										string localName,
										string loggerName,
										bool loggerFlag,
										string loggerType,
										string statusName )
		{
			// Initially sets the return parameter to false
			bool returnValue = false;
			// Declare and make a database connection object
			OleDbConnection dbConnection = new OleDbConnection();

			// Open a wrapper call to the database
			try {
				// Wrap call to check database connection
				if ( OpenDatabaseConnection( ref dbConnection ) ) {
					// Declare and make a database command
					OleDbCommand dbCommand = new OleDbCommand();
					// Sets database/data provider connection for command
					dbCommand.Connection = dbConnection;
					// Sets database/data provider command type of text
					dbCommand.CommandType = CommandType.Text;
					// Sets database/data provider command to use SQL
					if ( IsStatusName ) {
						// STATUS_NAME is written only when CheckStatusNameColumn set IsStatusName.
						// The column array still needs six entries, because [5] is read only in
						// this branch. loggerFlag is written as True or False.
						dbCommand.CommandText =
							"INSERT INTO " + argFields[0] +
							" (" + argFields[1] +
							"," + argFields[2] +
							"," + argFields[3] +
							"," + argFields[4] +
							"," + argFields[5] +
							") VALUES (" +
							Preferences.PrefsSingleton.CharQuote + localName +
							Preferences.PrefsSingleton.CharQuote +
							"," + Preferences.PrefsSingleton.CharQuote + loggerName +
							Preferences.PrefsSingleton.CharQuote +
							"," + loggerFlag +
							"," + Preferences.PrefsSingleton.CharQuote + loggerType +
							Preferences.PrefsSingleton.CharQuote +
							"," + Preferences.PrefsSingleton.CharQuote + statusName +
							Preferences.PrefsSingleton.CharQuote +
							")";
					}
					else {
						dbCommand.CommandText =
							"INSERT INTO " + argFields[0] +
							" (" + argFields[1] +
							"," + argFields[2] +
							"," + argFields[3] +
							"," + argFields[4] +
							") VALUES (" +
							Preferences.PrefsSingleton.CharQuote + localName +
							Preferences.PrefsSingleton.CharQuote +
							"," + Preferences.PrefsSingleton.CharQuote + loggerName +
							Preferences.PrefsSingleton.CharQuote +
							"," + loggerFlag +
							"," + Preferences.PrefsSingleton.CharQuote + loggerType +
							Preferences.PrefsSingleton.CharQuote +
							")";
					}

					// Execute command, successful if any records modified
					if ( dbCommand.ExecuteNonQuery() != 0 ) {
						returnValue = true;
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			finally {
				// Close the database connection
				dbConnection.Close();
			}
			// Returns boolean value
			return returnValue;
		}
		/// <summary>
		/// LoggerInsertQuery - used to insert a default when a logger is added to the database (overload)
		/// </summary>
		/// <param name="argFields">array of strings used to identify the columns in the database</param>
		/// <param name="loggerName">serial number of the logger</param>
		/// <returns>boolean value indicating success or failure</returns>
		private bool LoggerInsertQuery( string[] argFields,
										string loggerName )
		{
			// Initially sets the return parameter to false
			bool returnValue = false;
			// Declare and make a database connection object
			OleDbConnection dbConnection = new OleDbConnection();

			// Open a wrapper call to the database
			try {
				// Wrap call to check database connection
				if ( OpenDatabaseConnection( ref dbConnection ) ) {
					// Declare and make a database command
					OleDbCommand dbCommand = new OleDbCommand();
					// Sets database/data provider connection for command
					dbCommand.Connection = dbConnection;
					// Sets database/data provider command type of text
					dbCommand.CommandType = CommandType.Text;
					// Sets database/data provider command to use SQL
					dbCommand.CommandText =
						"INSERT INTO " + argFields[0] +
						" (" + argFields[1] +
						") VALUES (" +
						Preferences.PrefsSingleton.CharQuote + loggerName +
						Preferences.PrefsSingleton.CharQuote +
						")";

					// Execute command, successful if any records modified
					if ( dbCommand.ExecuteNonQuery() != 0 ) {
						returnValue = true;
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			finally {
				// Close the database connection
				dbConnection.Close();
			}
			// Returns boolean value
			return returnValue;
		}
		/// <summary>
		/// SaveAppInfo - Saves the app info to the database
		/// </summary>
		/// <param name="siteName">name of site to use</param>
		/// <param name="appList">list of connection strings</param>
		public void SaveAppInfo( string siteName, ArrayList appList )
		{
			try {
				string appConnInfo = "";
				// Database query holders
				string[] argOrds = new string[3];
				argOrds[0] = "tbl_conn_settings";
				argOrds[1] = "tbl_conn_settings.INFO_APP";
				argOrds[2] = "tbl_conn_settings.SITE_NAME";

				// Only the first element is saved, and an empty list throws. An empty string saves
				// nothing and keeps the stored INFO_APP.
				appConnInfo = (string)appList[0];

				if ( appConnInfo.Length > 0 ) {
					appConnInfo = Preferences.ReplaceXmlInvalids( true, appConnInfo, InvalidXmlCharKey.ApostrophedSpaces );
					// This only updates, so a site with no tbl_conn_settings row gets nothing
					// saved. The result is not checked.
					SaveQuery( argOrds, siteName, appConnInfo );
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
		}
		/// <summary>
		/// SaveDeviceInfo - Saves the device info to the database
		/// </summary>
		/// <param name="siteName">name of site to use</param>
		/// <param name="deviceList">list of device node strings</param>
		public void SaveDeviceInfo( string siteName, ArrayList deviceList )
		{
			try {
				string deviceInfo = "";
				// Database query holders
				string[] argOrds = new string[3];
				argOrds[0] = "tbl_conn_settings";
				argOrds[1] = "tbl_conn_settings.INFO_DEVICE";
				argOrds[2] = "tbl_conn_settings.SITE_NAME";

				for ( int i = 0; i < deviceList.Count; ++i ) {
					deviceInfo += (string)deviceList[i];
				}

				if ( deviceInfo.Length > 0 ) {
					// Example: "<A/>" and "<B/>" are saved as "<DEVICES><A/><B/></DEVICES>". An
					// empty list saves nothing and keeps the stored value.
					deviceInfo = XmlDevicesStartTag + deviceInfo + XmlDevicesEndTag;
					SaveQuery( argOrds, siteName, deviceInfo );
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
		}
		/// <summary>
		/// SaveConnAndLoggerInfo - Saves the info to the database
		/// </summary>
		/// <param name="siteName">site name to save info for</param>
		/// <param name="loggerType">type of logger to save info for</param>
		/// <param name="connloggerList">info storage list</param>
		public void SaveConnAndLoggerInfo( string siteName, string loggerType, ArrayList connloggerList )
		{
			try {
				bool isFound = false;
				bool isOleDbExcepted = false;

				string[] argOrds;
				string tableName = "tbl_connlogger_settings";
				string keyName1 = "INFO_CONN";
				string keyName2 = "SITE_NAME";
				string keyName3 = "LOGGER_TYPE";
				string keyName4 = "INFO_LOGGER";
				string colName1 = tableName + "." + keyName1;
				string colName2 = tableName + "." + keyName2;
				string colName3 = tableName + "." + keyName3;
				string colName4 = tableName + "." + keyName4;

				argOrds = new string[4];
				argOrds[0] = tableName;
				argOrds[1] = colName1;
				argOrds[2] = colName2;
				argOrds[3] = colName3;

				// Only the first element is used. It must hold at least two strings, INFO_CONN and
				// INFO_LOGGER; an empty list throws and is prompted.
				string[] infoStrings = (string[])connloggerList[0];

				if ( infoStrings != null && infoStrings.GetUpperBound( 0 ) > 0 ) {
					// Saves new rows of info
					if ( infoStrings[0].Length > 0 ) {
						isFound = SaveQuery( argOrds, siteName, infoStrings[0], loggerType );
					}
					if ( infoStrings[1].Length > 0 ) {
						// Only the SET column changes; the site and type columns in the WHERE stay
						// the same.
						argOrds[1] = colName4;
						// This flag holds the result of the INFO_LOGGER update, not an exception
						// state.
						isOleDbExcepted = SaveQuery( argOrds, siteName, infoStrings[1], loggerType );
					}
					// A new row is inserted only when neither update touched a row and both
					// strings are non-empty. Info holding only one of the two strings never
					// creates a row.
					if ( !isFound && !isOleDbExcepted && infoStrings[0].Length > 0 && infoStrings[1].Length > 0 ) {
						// This order pairs with the values in SaveConnAndLoggerInsertQuery: site,
						// logger type, INFO_CONN, INFO_LOGGER.
						argOrds = new string[5];
						argOrds[0] = tableName;
						argOrds[1] = keyName2;
						argOrds[2] = keyName3;
						argOrds[3] = keyName1;
						argOrds[4] = keyName4;

						isFound = SaveConnAndLoggerInsertQuery( argOrds, siteName, loggerType, infoStrings );
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
		}
		/// <summary>
		/// InfoQuery - queries the database using the supplied words
		/// </summary>
		/// <param name="argFields">string array of phrases to use in the query
		/// requires at least one output column phrase</param>
		/// <returns>list of string array structures</returns>
		private ArrayList InfoQuery( string[] argFields )
		{
			// Initializes the return parameter
			ArrayList returnList = new ArrayList();
			// Declare and make a database connection object
			OleDbConnection dbConnection = new OleDbConnection();

			// Open a wrapper call to the database
			try {
				// Wrap call to check database connection
				if ( OpenDatabaseConnection( ref dbConnection ) ) {
					// Declare and make a database command
					OleDbCommand dbCommand = new OleDbCommand();
					// Sets database/data provider connection for command
					dbCommand.Connection = dbConnection;
					// Sets database/data provider command type of text
					dbCommand.CommandType = CommandType.Text;
					// Sets database/data provider command to use SQL
					dbCommand.CommandText = "SELECT " + argFields[0] +
											" FROM " + argFields[1];
					// Declare and initialize a database reader for iteration
					OleDbDataReader dbReader = dbCommand.ExecuteReader();
					if ( dbReader.HasRows ) {
						while ( dbReader.Read() ) {
							// Initialize structure as additional info
							string[] valueStrings = { "", "", "" };
							// Retrieves all columns into structure
							for ( int i = 0; i <= valueStrings.GetUpperBound(0); ++i ) {
								// This overload starts at argFields[2], because it has no WHERE
								// column. Example: GetDefaultAppList's four entries give
								// [INFO_APP, CONN_TYPE, ""].
								if ( (i + 2) <= argFields.GetUpperBound(0) ) {
									valueStrings[i] = dbReader
													  .GetValue( dbReader
																  .GetOrdinal( argFields[i + 2] ) )
													  .ToString();
									// Checks for null since can happen with unique connections
									if ( valueStrings[i] == null ) {
										valueStrings[i] = "";
									}
								}
							}
							// Add to returnParameter
							returnList.Add( valueStrings );
						}
					}
					dbReader.Close();
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			finally {
				// Close the database connection
				dbConnection.Close();
			}
			return returnList;
		}
		/// <summary>
		/// InfoQuery - queries the database using the supplied words (overload)
		/// requires at least three output column phrases and checks for a
		/// where clause search name
		/// </summary>
		/// <param name="argFields">string array of phrases to use in the query</param>
		/// <param name="searchName">name of the where clause argument</param>
		/// <returns>list of string array structures</returns>
		private ArrayList InfoQuery( string[] argFields, string searchName )
		{
			// Initializes the return parameter
			ArrayList returnList = new ArrayList();
			// Declare and make a database connection object
			OleDbConnection dbConnection = new OleDbConnection();

			// Open a wrapper call to the database
			try {
				// Wrap call to check database connection
				if ( OpenDatabaseConnection( ref dbConnection ) ) {
					// Declare and make a database command
					OleDbCommand dbCommand = new OleDbCommand();
					// Sets database/data provider connection for command
					dbCommand.Connection = dbConnection;
					// Sets database/data provider command type of text
					dbCommand.CommandType = CommandType.Text;
					// Sets database/data provider command to use SQL
					dbCommand.CommandText =
						"SELECT " + argFields[0] +
						" FROM " + argFields[1] +
						" WHERE " + argFields[2] +
						" = " + Preferences.PrefsSingleton.CharQuote +
						searchName +
						Preferences.PrefsSingleton.CharQuote;
					// Declare and initialize a database reader for iteration
					OleDbDataReader dbReader = dbCommand.ExecuteReader();
					if ( dbReader.HasRows ) {
						while ( dbReader.Read() ) {
							// Initialize structure as additional info
							string[] valueStrings = { "", "", "" };
							// Retrieves all columns into structure
							for ( int i = 0; i <= valueStrings.GetUpperBound(0); ++i ) {
								// This overload reads columns from argFields[3] onward, into at
								// most three slots. Example: six entries read columns [3], [4] and
								// [5]; five entries leave the third slot "". Callers order their
								// arrays to match.
								if ( (i + 3) <= argFields.GetUpperBound(0) ) {
									valueStrings[i] = dbReader
													  .GetValue( dbReader
																  .GetOrdinal( argFields[i + 3] ) )
													  .ToString();
									// Checks for null since can happen with unique connections
									if ( valueStrings[i] == null ) {
										valueStrings[i] = "";
									}
								}
							}
							// Add to returnParameter
							returnList.Add( valueStrings );
						}
					}
					dbReader.Close();
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			finally {
				// Close the database connection
				dbConnection.Close();
			}
			return returnList;
		}
		/// <summary>
		/// InfoQuery - queries the database using the supplied words with
		/// a boolean flag (overload)
		/// </summary>
		/// <param name="argFields">string array of phrases to use in the query</param>
		/// <param name="searchName">name of the where clause argument</param>
		/// <returns>list of string array structures</returns>
		private ArrayList InfoQuery( string[] argFields, string searchName, bool isFlagged )
		{
			// Initializes the return parameter
			ArrayList returnList = new ArrayList();
			// Declare and make a database connection object
			OleDbConnection dbConnection = new OleDbConnection();

			// Open a wrapper call to the database
			try {
				// Wrap call to check database connection
				if ( OpenDatabaseConnection( ref dbConnection ) ) {
					// Declare and make a database command
					OleDbCommand dbCommand = new OleDbCommand();
					// Sets database/data provider connection for command
					dbCommand.Connection = dbConnection;
					// Sets database/data provider command type of text
					dbCommand.CommandType = CommandType.Text;
					// Sets database/data provider command to use SQL
					dbCommand.CommandText =
						"SELECT " + argFields[0] +
						" FROM " + argFields[1] +
						" WHERE " + argFields[2] +
						" = " + Preferences.PrefsSingleton.CharQuote +
						searchName +
						Preferences.PrefsSingleton.CharQuote +
						" AND " + argFields[3] + " = " + isFlagged;
					// Declare and initialize a database reader for iteration
					OleDbDataReader dbReader = dbCommand.ExecuteReader();
					// isFlagged is written into the SQL as its C# text, True or False, unquoted.
					if ( dbReader.HasRows ) {
						while ( dbReader.Read() ) {
							// Initialize structure as additional info
							string extraString = "";
							// Retrieves column value
							extraString = dbReader
										  .GetString( dbReader
													  .GetOrdinal( argFields[4] ) );
							// Empty status names are skipped, so the list holds only non-empty
							// STATUS_NAME values. A DBNull makes GetString throw
							// InvalidCastException, which the catch below swallows without a
							// prompt.
							if ( extraString.Length > 0 ) {
								returnList.Add( extraString );
							}
						}
					}
					dbReader.Close();
				}
			}
			catch ( System.InvalidCastException ) {
				// Do nothing - may occur using custom type library
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			finally {
				// Close the database connection
				dbConnection.Close();
			}
			return returnList;
		}
		/// <summary>
		/// SaveQuery - updates the database using the supplied parameters
		/// </summary>
		/// <param name="argFields">string array of phrases to use in the query</param>
		/// <param name="siteName">name of the site used to make the connection</param>
		/// <returns>boolean value indicating success or failure</returns>
		private bool SaveQuery( string[] argFields, string siteName, string xmlInfo )
		{
			// Initially sets the return parameter to false
			bool returnValue = false;
			// Declare and make a database connection object
			OleDbConnection dbConnection = new OleDbConnection();

			// Open a wrapper call to the database
			try {
				// Wrap call to check database connection
				if ( OpenDatabaseConnection( ref dbConnection ) ) {
					// Declare and make a database command
					OleDbCommand dbCommand = new OleDbCommand();
					// Sets database/data provider connection for command
					dbCommand.Connection = dbConnection;
					// Sets database/data provider command type of text
					dbCommand.CommandType = CommandType.Text;
					// Sets database/data provider command to use SQL
					dbCommand.CommandText =
						"UPDATE " + argFields[0] +
						" SET " + argFields[1] +
						"=" + Preferences.PrefsSingleton.CharApostrophe +
						xmlInfo +
						Preferences.PrefsSingleton.CharApostrophe +
						" WHERE " + argFields[2] +
						" = " + Preferences.PrefsSingleton.CharQuote +
						siteName +
						Preferences.PrefsSingleton.CharQuote;
						// Execute command, successful if any records modified
						if ( dbCommand.ExecuteNonQuery() != 0 ) {
							// SaveQuery only updates. With no matching row nothing is inserted,
							// and the result is false.
							returnValue = true;
						}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			finally {
				// Close the database connection
				dbConnection.Close();
			}
			// Returns boolean value
			return returnValue;
		}
		/// <summary>
		/// SaveQuery - updates the database using the supplied parameters (overload)
		/// </summary>
		/// <param name="argFields">string array of phrases to use in the query</param>
		/// <param name="siteName">name of the site used to make the connection</param>
		/// <returns>boolean value indicating success or failure</returns>
		private bool SaveQuery( string[] argFields, string siteName, string xmlInfo, string loggerType )
		{
			// Initially sets the return parameter to false
			bool returnValue = false;
			// Declare and make a database connection object
			OleDbConnection dbConnection = new OleDbConnection();

			// Open a wrapper call to the database
			try {
				// Wrap call to check database connection
				if ( OpenDatabaseConnection( ref dbConnection ) ) {
					// Declare and make a database command
					OleDbCommand dbCommand = new OleDbCommand();
					// Sets database/data provider connection for command
					dbCommand.Connection = dbConnection;
					// Sets database/data provider command type of text
					dbCommand.CommandType = CommandType.Text;
					// Sets database/data provider command to use SQL
					dbCommand.CommandText =
						"UPDATE " + argFields[0] +
						" SET " + argFields[1] +
						"=" + Preferences.PrefsSingleton.CharApostrophe +
						xmlInfo +
						Preferences.PrefsSingleton.CharApostrophe +
						" WHERE " + argFields[2] +
						" = " + Preferences.PrefsSingleton.CharQuote +
						siteName +
						Preferences.PrefsSingleton.CharQuote +
						" AND " + argFields[3] +
						" = " + Preferences.PrefsSingleton.CharQuote +
						loggerType +
						Preferences.PrefsSingleton.CharQuote;
						// Execute command, successful if any records modified
						if ( dbCommand.ExecuteNonQuery() != 0 ) {
							// Both the site and the logger type must match for the update to
							// apply.
							returnValue = true;
						}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			finally {
				// Close the database connection
				dbConnection.Close();
			}
			// Returns boolean value
			return returnValue;
		}
		/// <summary>
		/// SaveConnAndLoggerInsertQuery - used to insert a connlogger row when a site is added to the database
		/// </summary>
		/// <param name="argFields">array of strings used to identify the columns in the database</param>
		/// <param name="siteName">name of the site to insert into the database</param>
		/// <param name="loggerType">logger type to insert into the database</param>
		/// <param name="xmlInfo">xml node structure for connection</param>
		/// <returns>boolean value indicating success or failure</returns>
		private bool SaveConnAndLoggerInsertQuery( string[] argFields, string siteName, string loggerType, string[] xmlInfo )
		{
			// Initially sets the return parameter to false
			bool returnValue = false;
			// Declare and make a database connection object
			OleDbConnection dbConnection = new OleDbConnection();

			// Open a wrapper call to the database
			try {
				// Wrap call to check database connection
				if ( OpenDatabaseConnection( ref dbConnection ) ) {
					// Declare and make a database command
					OleDbCommand dbCommand = new OleDbCommand();
					// Sets database/data provider connection for command
					dbCommand.Connection = dbConnection;
					// Sets database/data provider command type of text
					dbCommand.CommandType = CommandType.Text;
					// Sets database/data provider command to use SQL
					dbCommand.CommandText =
						"INSERT INTO " + argFields[0] +
						" (" + argFields[1] +
						"," + argFields[2] +
						"," + argFields[3] +
						"," + argFields[4] +
						") VALUES (" +
						Preferences.PrefsSingleton.CharQuote + siteName +
						Preferences.PrefsSingleton.CharQuote +
						"," + Preferences.PrefsSingleton.CharQuote + loggerType +
						Preferences.PrefsSingleton.CharQuote +
						"," + Preferences.PrefsSingleton.CharApostrophe + xmlInfo[0] +
						Preferences.PrefsSingleton.CharApostrophe +
						"," + Preferences.PrefsSingleton.CharApostrophe + xmlInfo[1] +
						Preferences.PrefsSingleton.CharApostrophe +
						")";

					// Execute command, successful if any records modified
					if ( dbCommand.ExecuteNonQuery() != 0 ) {
						// The column order in argFields must pair with the values: site, logger
						// type, xmlInfo[0], xmlInfo[1].
						returnValue = true;
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			finally {
				// Close the database connection
				dbConnection.Close();
			}
			// Returns boolean value
			return returnValue;
		}
		/// <summary>
		/// NodeParser - parses the xml file for specific tags and values and
		/// stores the results in an entry info structure
		/// </summary>
		/// <param name="structuresList">list of structures to return to the source object</param>
		/// <param name="node">current node being searched</param>
		/// <param name="level">level of recursion</param>
		public void NodeParser( ref ArrayList structuresList,
								XmlNode node,
								int level )
		{
			try {
				// Do if the node is an element
				if ( node.NodeType == XmlNodeType.Element ) {

					// For currently nonexistent entryInfoTag structure
					EntryInfo tagInfo = new EntryInfo();

					string headerString = "";
					string promptString = "";
					int controlValue = 0;
					string optionsString = "";

					for ( int i = 0; i != node.Attributes.Count; ++i ) {
						switch ( node.Attributes[i].Name ) {
							case "Header":
								headerString = node.Attributes[i].Value;
								break;

							case "Prompt":
								promptString = node.Attributes[i].Value;
								break;

							case "Control":
								// A non-numeric Control value throws, and this node and its
								// subtree are dropped. The caller's loop still parses the sibling
								// nodes.
								controlValue = Convert.ToInt32( node.Attributes[i].Value );
								break;

							case "Options":
								optionsString = node.Attributes[i].Value;
								break;
						}
					}
					// Store name prefix instead of table name for easy access later
					tagInfo.TagName = node.Name;
					// Fill return parameter with header info setting value
					tagInfo.Header = Preferences.ReplaceXmlInvalids( false, headerString );
					// Fill return parameter with prompt info setting value
					tagInfo.Prompt = Preferences.ReplaceXmlInvalids( false, promptString );
					// Fill return parameter with control info setting int
					tagInfo.Control = controlValue;
					// Fill return parameter with options info setting value
					tagInfo.Options = Preferences.ReplaceXmlInvalids( false, optionsString );
					// Fill return parameter with value info setting value
					tagInfo.Value = Preferences.ReplaceXmlInvalids( false, node.InnerXml );

					// Added nodes with matching names to array list
					structuresList.Add( tagInfo );
				}
				// Every element at every depth is added, in document order, starting with the root
				// itself. Example: an AppInfo root with five children gives six entries, the first
				// being AppInfo. Comments are not entered.
				if ( node.NodeType != XmlNodeType.Comment ) {
					if ( node.ChildNodes.Count > 0 ) {
						for ( int i = 0; i < node.ChildNodes.Count; ++i ) {
							// Text nodes are skipped; the element's text is already in its Value
							// through InnerXml.
							if ( node.ChildNodes.Item( i ).NodeType != XmlNodeType.Text ) {
								NodeParser( ref structuresList, node.ChildNodes[i], level + 1 );
							}
						}
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
		}
		/// <summary>
		/// NodeSearcher - searches and nested nodes through the given node for a
		/// matching tag name
		/// </summary>
		/// <param name="found">reference bool indicating whether tagName was found</param>
		/// <param name="node">current node being searched</param>
		/// <param name="level">level of recursion</param>
		public void NodeSearcher( ref bool found, XmlNode node, int level, string tagName )
		{
			try {
				// Do if the node is an element
				if ( node.NodeType == XmlNodeType.Element &&
					 node.Name.ToUpper() == tagName.ToUpper() ) {

					// The match ignores case. The search stops descending once found is true, so
					// callers must pass false.
					found = true;
				}

				// Check node type and then children
				if ( !found && node.NodeType != XmlNodeType.Comment ) {
					if ( node.ChildNodes.Count > 0 ) {
						for ( int i = 0; i < node.ChildNodes.Count; ++i ) {
							if ( !found &&
								 node.ChildNodes.Item(i).NodeType != XmlNodeType.Text ) {

								// Recursive call into self to child node
								NodeSearcher( ref found, node.ChildNodes[i], level + 1, tagName );
							}
						}
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
		}
		/// <summary>
		/// NodeTextSearchInserter - searches and nested nodes through the given node for a
		/// matching tag name and replaces or appends the specified text
		/// </summary>
		/// <param name="found">reference bool indicating a match</param>
		/// <param name="node">node to search on</param>
		/// <param name="level">depth searched</param>
		/// <param name="tagName">node name</param>
		/// <param name="nodeText">node text</param>
		/// <param name="isReplace">replaces the node text instead of appending</param>
		/// <param name="isAttributable">stores the text in the options attribute as well</param>
		public void NodeTextSearchInserter( ref bool found,
											XmlNode node,
											int level,
											string tagName,
											string nodeText,
											bool isReplace,
											bool isAttributable )
		{
			try {
				// Do if the node is an element
				if ( node.NodeType == XmlNodeType.Element &&
					 node.Name.ToUpper() == tagName.ToUpper() ) {

					// Check for not stored in tag but a replacemnet
					// (must be exact match and also need the no like
					// values for connlogger transfer
					if ( isReplace ) {
						if ( nodeText != null ) {
							// The node's whole content is replaced, child elements included; only
							// a null nodeText is skipped.
							node.InnerText = nodeText;
							found = true;
						}
					}
					else {
						// Insert new entry if none exist
						if ( nodeText != null &&
							 nodeText.Length > 0 ) {

							if ( node.InnerText != null &&
								 node.InnerText.Length > 0 ) {

								// Example: empty text plus "A" gives "A", and "A" plus "B" gives
								// "A, B". NodeTextSearcher relies on this separator.
								node.InnerText += ", ";
							}
							node.InnerText += nodeText;
							if ( isAttributable ) {
								// Store the info in the options attribute as well
								XmlAttribute infoAttr =
									  (XmlAttribute)node.Attributes.GetNamedItem( "Options" );
									  // With isAttributable set, the node must have an Options
									  // attribute. Without it this throws after InnerText has
									  // already changed in memory.
									  infoAttr.Value = node.InnerText;
							}

							// Only the first matching element is changed, because found stops the
							// recursion.
							found = true;
						}
					}
				}
				// Check node type and then children
				if ( !found && node.NodeType != XmlNodeType.Comment ) {
					if ( node.ChildNodes.Count > 0 ) {
						for ( int i = 0; i < node.ChildNodes.Count; ++i ) {
							if ( !found &&
								 node.ChildNodes.Item(i).NodeType != XmlNodeType.Text ) {

								// Recursive call into self to child node
								NodeTextSearchInserter( ref found,
														node.ChildNodes[i],
														level + 1, tagName, nodeText,
														isReplace, isAttributable );
							}
						}
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
		}
		/// <summary>
		/// NodeTextSearcher - searches and nested nodes through the given node for a
		/// matching tag name that has the specified text
		/// </summary>
		/// <param name="found">reference bool indicating a match</param>
		/// <param name="node">node to search on</param>
		/// <param name="level">depth searched</param>
		/// <param name="tagName">node name</param>
		/// <param name="nodeText">node text</param>
		public void NodeTextSearcher( ref bool found,
									  XmlNode node,
									  int level,
									  string tagName,
									  string nodeText )
		{
			try {
				// Do if the node is an element
				if ( node.NodeType == XmlNodeType.Element &&
					 node.Name.ToUpper() == tagName.ToUpper() &&
					 node.InnerText != null &&
					 node.InnerText.Length > 0 ) {

					// Checks to see that the nodeText isn't empty and names
					// the supplied text among its comma separated names
					if ( nodeText != null &&
						 Array.IndexOf( node.InnerText.Replace( " ", "" ).Split( ',' ), nodeText ) >= 0 ) {
						// Spaces are removed and the text is split on ','; each part is then
						// compared exactly, with case. Example: "A1, B2" holds "B2" but not "b2",
						// and a nodeText containing a space never matches.
						found = true;
					}
				}
				// Check node type and then children
				if ( !found && node.NodeType != XmlNodeType.Comment ) {
					if ( node.ChildNodes.Count > 0 ) {
						for ( int i = 0; i < node.ChildNodes.Count; ++i ) {
							if ( !found &&
								 node.ChildNodes.Item(i).NodeType != XmlNodeType.Text ) {

								// Recursive call into self to child node
								NodeTextSearcher( ref found,
												  node.ChildNodes[i],
												  level + 1, tagName, nodeText );
							}
						}
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
		}
		/// <summary>
		/// NodeInserter - gets the first available child node for insertion
		/// </summary>
		/// <param name="xmlDoc">reference Xml document</param>
		/// <param name="nodeString">string of the XmlNode to insert</param>
		/// <param name="connType">type of connection to insert the string into</param>
		/// <param name="isPreferred">boolean indicating that we're inserting preferred loggers</param>
		public void NodeInserter( XmlDocument xmlDoc, string nodeString, string connType, bool isPreferred )
		{
			// This overload saves as default, because the seven-argument overload's
			// isSavedAsDefault parameter defaults to true.
			try {
				// Wrapper call with default to false
				NodeInserter( xmlDoc, nodeString, connType, isPreferred, false, false );
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
		}
		/// <summary>
		/// NodeInserter - gets the first available child node for insertion (overload)
		/// </summary>
		/// <param name="xmlDoc">reference Xml document</param>
		/// <param name="nodeString">string of the XmlNode to insert</param>
		/// <param name="connType">type of connection to insert the string into</param>
		/// <param name="isPreferred">boolean indicating that we're inserting preferred loggers</param>
		/// <param name="isForExclusiveList">boolean indicating that we're inserting exclusive list</param>
		/// <param name="isForScanOptionsSetting">boolean indicating that we're inserting scan options setting</param>
		/// <param name="isSavedAsDefault">boolean indicating that the result is saved as the connection type's defaults</param>
		public void NodeInserter( XmlDocument xmlDoc, string nodeString, string connType, bool isPreferred, bool isForExclusiveList, bool isForScanOptionsSetting, bool isSavedAsDefault = true )
		{
			try {
				// Create an xml document from the nodeString
				XmlDocument nodeDoc = new XmlDocument();
				// Wraps the node string in a root tag
				nodeDoc.LoadXml( "<JUSTAFAKETAGNAME>" + nodeString + "</JUSTAFAKETAGNAME>" );

				// Check the root to make sure we can insert - should always be true
				if ( xmlDoc.ChildNodes.Count > 0 && nodeDoc.ChildNodes.Count > 0 ) {
					// The first child of the document must be the root element. A leading XML
					// declaration or comment would be taken as the root instead, and nothing would
					// be inserted.
					XmlNode rootNode = xmlDoc.ChildNodes.Item( 0 );
					// ImportNode is needed because the new node belongs to nodeDoc. Inserting it
					// into xmlDoc without importing it would throw.
					XmlNode newNode = xmlDoc.ImportNode( nodeDoc.DocumentElement.FirstChild, true );

					// Clear hidden preferred loggers
					if ( newNode.InnerText != null &&
						 newNode.InnerText == "000000" ) {
						// GetPreferredXmlString and GetNetworkXmlString write "000000" as the
						// inner text. A node whose text is exactly that is blanked here, so the
						// text does not reach a saved document by this path.
						newNode.InnerText = "";
					}

					// Iterates through the root
					for ( int i = 0; i < rootNode.ChildNodes.Count; ++i ) {
						XmlNode currentNode = rootNode.ChildNodes.Item( i );

						// Checks for element to add tag
						if ( currentNode.NodeType == XmlNodeType.Element ) {
							// Steps to last node
							if ( !isPreferred ) {
								// The end position needs the root's last child to be an element.
								// LoadXml drops whitespace-only text unless PreserveWhitespace is
								// set, so a last child that is a text node means nothing is
								// inserted and nothing is saved.
								if ( !isForExclusiveList && !isForScanOptionsSetting && i == rootNode.ChildNodes.Count - 1 ) {
									rootNode.InsertAfter( newNode, currentNode );
									// When a placement succeeds and isSavedAsDefault is true, the
									// whole document is written to tbl_conn_defaults for connType,
									// not to a site's INFO_APP. When no placement fits, nothing is
									// saved and no error is shown.
									if ( isSavedAsDefault ) SaveDefaultAppInfo( connType, xmlDoc.OuterXml );
									break;
								}
								else if ( isForScanOptionsSetting && i == 1 ) {
									rootNode.InsertAfter( newNode, currentNode );
									if ( isSavedAsDefault ) SaveDefaultAppInfo( connType, xmlDoc.OuterXml );
									break;
								}
								else if ( isForExclusiveList && i == 1 ) {
									rootNode.InsertAfter( newNode, currentNode );
									if ( isSavedAsDefault ) SaveDefaultAppInfo( connType, xmlDoc.OuterXml );
									break;
								}
							}
							// Steps to NetworkList nodes for PreferredLoggers
							else {
								// The preferred path places the node before the first element
								// whose name starts with "NetworkList", or after the last child if
								// there is none. SetPreferredLoggersEdit and
								// SetScanOptionsSettingEdit both use this path.
								if ( currentNode.Name.ToUpper().StartsWith( "NetworkList".ToUpper() ) ) {
									rootNode.InsertBefore( newNode, currentNode );
									if ( isSavedAsDefault ) SaveDefaultAppInfo( connType, xmlDoc.OuterXml );
									break;
								}
								if ( i == rootNode.ChildNodes.Count - 1 ) {
									rootNode.InsertAfter( newNode, currentNode );
									if ( isSavedAsDefault ) SaveDefaultAppInfo( connType, xmlDoc.OuterXml );
									break;
								}
							}
						}
					}
				}
			}
				// Generic exception handling for all others
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
		}
		/// <summary>
		/// MatchEntryInfoIndex - Returns index for matching the default info settings
		/// to the user's database info settings.  Does not use priority order set
		/// in UDCode (driver code) in order to support security and extensibility of
		/// user appended info settings.
		/// </summary>
		/// <param name="preferredIndices">list of previously indexed entries</param>
		/// <param name="preferredIndex">index in default database list to match</param>
		/// <returns>idex to use in iterating matching database search</returns>
		private int MatchEntryInfoIndex( ArrayList preferredIndices, int preferredIndex )
		{
			// Defaults to adding the structure to the end of the list
			int rtnIndex = preferredIndices.Count;

			try {
				// Iterates through the indices in the list backwards to seek
				// the next lowest index value.
				for ( int i = preferredIndices.Count; i > 0; --i ) {

					// Checks to see if the supplied index is higher than the
					// current index and stores it as a match if it is higher
					if ( (int)preferredIndices[i - 1] < preferredIndex ) {
						// The return value is the position after the last earlier entry whose
						// recorded index is below preferredIndex. Example: indices [0, 0, 3] with
						// preferredIndex 2 give 2, placing the entry before the one recorded as 3.
						// If no earlier index is lower, Count is returned and the entry goes to
						// the end.
						rtnIndex = i;
						break;
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}

			return rtnIndex;
		}
		/// <summary>
		/// MatchEntryInfo - Checks the matched tags to the database tags and
		/// returns the database structure with the default tag ordering (to
		/// support driver upgrades)
		/// </summary>
		/// <param name="xmlDefaultDatabaseList">list of structures from the database</param>
		/// <param name="xmlDatabaseList">list of structures matching xml to insert into database</param>
		/// <returns>list of matched structures</returns>
		public ArrayList MatchEntryInfo( ArrayList xmlDefaultDatabaseList, ArrayList xmlDatabaseList )
		{
			// Initializes the return parameter
			ArrayList returnList = new ArrayList();

			try {
				ArrayList preferredIndices = new ArrayList();

				// Iterate through the default database
				for ( int i = 0; i < xmlDefaultDatabaseList.Count; ++i ) {
					// Index will be greater than zero if driver upgraded
					int xmlIndex = 0;
					bool isSkipped = false;

					// Get the default database structure
					EntryInfo tempInfo = (EntryInfo)xmlDefaultDatabaseList[i];

					// Don't process sub-prefedined entry hiracharies since
					// they are not reconfigurable by user
					switch ( tempInfo.Control ) {
						// Entries with Control 0, 4, 5 or 6 keep their default value and are never
						// matched against the database list. An AppInfo entry without a Control
						// attribute parses as 0 and is skipped here.
						case 0:
						case 4:
						case 5:
						case 6:
							isSkipped = true;
							break;

						default:
							break;
					}

					// Finds a matching tag name and fills the default database
					// structure with matched database structure
					if ( !isSkipped ) {
						for ( int j = 0; j < xmlDatabaseList.Count; ++j ) {
							// Get the database structure
							EntryInfo countInfo = (EntryInfo)xmlDatabaseList[j];

							// Checks for matching tags
							if ( tempInfo.TagName.ToUpper() == countInfo.TagName.ToUpper() ) {
								// Position support for driver upgrades -
								// simply moves the database match to
								// the first matching instance of the
								// tag name in the default database.
								tempInfo.Value = countInfo.Value;

								// Do not store custom network list names
								// in Preferred Loggers list
								if ( tempInfo.Control == 8 &&
									 tempInfo.Value != null &&
									 tempInfo.Value.Length > 0 ) {

									// Example: "A, X, B", where X is not in the defaults driver
									// list, becomes "A, B". Names are trimmed and rejoined with ",
									// ".
									string[] temp = tempInfo.Value.Split( new Char[] {','} );
									string compiled = "";

									// Check for allowable drivers only
									for ( int p = 0; p < temp.Length; ++p ) {
										temp[p] = temp[p].Trim();
										if ( Preferences.PrefsSingleton
											 .GetIsDriverInDefaultsList( temp[p] ) ) {

											if ( compiled.Length > 0 ) {
												compiled += ", ";
											}
											compiled += temp[p];
										}
									}

									// Restore to the structure
									tempInfo.Value = compiled;
								}

								// Break if success - will never find a second match
								// but done to optimize
								if ( tempInfo.Control != 10 ) {
									// Any other control breaks at the first match, so a later
									// database entry with the same tag name is never used.
									break;
								}
								// For master index when MIL needs other drivers info
								else {
									// For Control 10, the index of the matching database entry is
									// kept so that the entry is positioned by MatchEntryInfoIndex
									// instead of being appended.
									xmlIndex = j;
									break;
								}
							}
						}
					}

					// Saves default if present for driver upgrades
					// Checks to see if any indices are the same number
					if ( xmlIndex > 0 ) {
						// Only entries with a recorded index above zero are inserted by position.
						// A match found at index 0 is treated the same as no match and is
						// appended.
						returnList.Insert(
							MatchEntryInfoIndex( preferredIndices, xmlIndex ),
							tempInfo );
					}
					else {
						returnList.Add( tempInfo );
					}
					// Add to indices array list
					preferredIndices.Add( xmlIndex );
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			finally {
				// Fills the returnList with the existing information
				// If counts different and succeeded (will sort later)
				if ( returnList == null ||
					 returnList.Count != xmlDefaultDatabaseList.Count ) {

					// Every default entry is added exactly once, so the counts differ only when an
					// exception stopped the loop. In that case the unmatched default list is
					// returned.
					returnList = xmlDefaultDatabaseList;
				}
			}

			// Return the structure
			return returnList;
		}
		/// <summary>
		/// TranslateEntryInfo - Translates database info to current culture
		/// </summary>
		/// <param name="xmlDatabaseList">list of structures from the database</param>
		/// <param name="xmlSourceList">list of source information structures</param>
		/// <returns>list of translated structures</returns>
		public ArrayList TranslateEntryInfo( ArrayList xmlDatabaseList, ArrayList xmlSourceList )
		{
			ArrayList returnList = new ArrayList();

			try {
				for ( int i = 0; i < xmlDatabaseList.Count; ++i ) {
					EntryInfo saveInfo = (EntryInfo)xmlDatabaseList[i];
					for ( int j = 0; j < xmlSourceList.Count; ++j ) {
						EntryInfo tempInfo = (EntryInfo)xmlSourceList[j];
						if ( saveInfo.TagName.ToUpper() == tempInfo.TagName.ToUpper() ) {
							// Reset info from the source properties only - not the value
							if ( saveInfo.Header.Length > 0 && tempInfo.Header.Length > 0 ) {
								saveInfo.Header = Preferences.ReplaceXmlInvalids( false, tempInfo.Header );
							}
							if ( saveInfo.Prompt.Length > 0 && tempInfo.Prompt.Length > 0 ) {
								saveInfo.Prompt = Preferences.ReplaceXmlInvalids( false, tempInfo.Prompt );
							}
							if ( saveInfo.Options.Length > 0 &&
								 tempInfo.Options.Length > 0 &&
								 saveInfo.Control != 2 ) {

								saveInfo.Options = Preferences.ReplaceXmlInvalids( false, tempInfo.Options );
							}

							break;
						}
					}
					returnList.Add( saveInfo );
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			finally {
				// Fills the returnList with the existing information
				// If counts different and succeeded (will sort later)
				if ( returnList == null ||
					 returnList.Count != xmlDatabaseList.Count ) {

					// An exception, such as a null Header, leaves the counts unequal, and the
					// untranslated list is returned.
					returnList = xmlDatabaseList;
				}
			}

			// Return the structure
			return returnList;
		}
		/// <summary>
		/// GetInfoTranslateList - gets the source information for
		/// translation using the TRDrivers tab enumeration key
		/// </summary>
		/// <param name="typeName">type name to use for lookup</param>
		/// <param name="tabType">key for the source type</param>
		/// <returns>Translation list</returns>
		public ArrayList GetInfoTranslateList( string typeName, TabKey tabType )
		{
			// Initialize return parameter
			ArrayList returnList = new ArrayList();

			try {
				// Set used to store entry info from the drivers
				bool isEntryInfoComplete = false;
				string entryInfoString = "";

				// Handle the app source separately
				if ( tabType == TabKey.App ) {
					// The App tab is served from AppXmlInfo, which SetAppInfoDefaults fills. The
					// type name must equal "App", ignoring case.
					if ( typeName.ToUpper() == AppTabTypeName.ToUpper() ) {
						isEntryInfoComplete = true;
						entryInfoString = AppXmlInfo;
					}
				}
				// Process it within the connection driver
				else {
					// Iterates through the current connections and
					// connection logger drivers
					foreach( BaseConnection driverInfo in
						TRDriver.TRDriverSingleton.DefaultConnections ) {

						if ( typeName.ToUpper() == driverInfo.PlugInInfo.TypeString.ToUpper() ) {
							isEntryInfoComplete = true;

							// Fill entry info for device type tab
							if ( tabType == TabKey.Device ) {
								// Any tab other than Device gets the connection info, including
								// ConnLogger when a connection driver matches the type name.
								entryInfoString = driverInfo.GetDeviceInfo();
								break;
							}
							// Fill entry info for connection type tab
							entryInfoString = driverInfo.GetConnInfo();
							break;
						}
					}
					// Check to see if logger structures finished
					if ( !isEntryInfoComplete && tabType == TabKey.ConnLogger ) {
						// Iterates through the logger structures
						foreach( BaseLogger driverInfo in
							TRDriver.TRDriverSingleton.DefaultLoggers ) {

							if ( typeName.ToUpper() == driverInfo.PlugInInfo.TypeString.ToUpper() ) {
								isEntryInfoComplete = true;

								// No other entry info beyond logger
								entryInfoString = driverInfo.GetLoggerInfo();
								break;
							}
						}
					}
				}

				// Continues if complete structures retrieved
				if ( isEntryInfoComplete &&
					 entryInfoString != null &&
					 entryInfoString.Length > 0 ) {

					XmlDocument tempXmlDoc = new XmlDocument();
					tempXmlDoc.LoadXml( entryInfoString );

					// Returned in the return parameter from the driver
					NodeParser( ref returnList, tempXmlDoc.ChildNodes[0], 0 );
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			// Returns list of entry info structures
			return returnList;
		}
		/// <summary>
		/// GetInfoSettingsTransMatchList - gets the source information for
		/// translation using the TRDrivers connection logger info settings
		/// </summary>
		/// <param name="argConnType">connection type name to use for lookup</param>
		/// <param name="argLoggerType">logger type name to use for tab type look up</param>
		/// <param name="argDefaultInfoSettings">logger default info settings</param>
		/// <param name="argInfoSettings">logger database info settings</param>
		/// <param name="isGetDefaults">bool flag - get the default info settings from the driver file</param>
		/// <returns>Translated and matched list of entry info structures</returns>
		public ArrayList GetInfoSettingsTransMatchList( string argConnType, string argLoggerType,
														string argDefaultInfoSettings,
														string argInfoSettings,
														bool isGetDefaults )
		{
			// Initialize return parameter
			ArrayList returnList = new ArrayList();

			try {
				// Initialize list to use to store defaults info
				ArrayList defaultInfoSettings = new ArrayList();
				// Set used to store entry info from the drivers
				XmlDocument tempXmlDoc;
				bool[] isFoundInfoSettings = { false, false };

				// Converts the supplied connection type to upper case
				// for comparison
				string argConnTypeUpper = argConnType.ToUpper();
				// Converts the supplied logger type to upper case
				// for comparison
				string argLoggerTypeUpper = argLoggerType.ToUpper();

				// Iterates through the current connections and
				// connection logger drivers
				foreach( BaseLogger driverInfo in
					TRDriver.TRDriverSingleton.DefaultLoggers ) {

					// Both the logger type and the type of the logger's BConnection must match,
					// ignoring case.
					if ( argConnTypeUpper == driverInfo.BConnection.PlugInInfo.TypeString.ToUpper() &&
						 argLoggerTypeUpper == driverInfo.PlugInInfo.TypeString.ToUpper() ) {

						// Grab the current info settings if not empty
						if ( driverInfo.VerifyLoggerInfoSettings( argInfoSettings ) ) {
							isFoundInfoSettings[0] = true;
							// Fill the return parameter
							tempXmlDoc = new XmlDocument();
							tempXmlDoc.LoadXml( argInfoSettings );
							NodeParser( ref returnList,
										tempXmlDoc.ChildNodes[0],
										0 );
						}

						// Grab the default info settings
						if ( isGetDefaults ) {
							// With isGetDefaults set, the caller's default settings are replaced
							// by the driver's own before they are verified.
							argDefaultInfoSettings = driverInfo.GetLoggerInfoSettings();
						}

						if ( driverInfo.VerifyLoggerInfoSettings( argDefaultInfoSettings ) ) {
							isFoundInfoSettings[1] = true;
							// Fill the default info list
							tempXmlDoc = new XmlDocument();
							tempXmlDoc.LoadXml( argDefaultInfoSettings );
							NodeParser( ref defaultInfoSettings,
										tempXmlDoc.ChildNodes[0],
										0 );
						}

						// Checks to see that both are found
						// Translates the info
						if ( isFoundInfoSettings[0] && isFoundInfoSettings[1] ) {
							// Matching runs before translation. MatchEntryInfo takes the default
							// order and the database values, and TranslateEntryInfo then copies
							// the default headers, prompts and options. The calls go through
							// SiteSingleton, so a null singleton throws here and leaves returnList
							// as the parsed current settings.
							returnList = SiteSingleton
										 .MatchEntryInfo( defaultInfoSettings,
														  returnList );

							returnList = SiteSingleton
										 .TranslateEntryInfo( returnList,
														defaultInfoSettings );
						}
						// Possible first time - or SQL Compact new
						else if ( isFoundInfoSettings[1] ) {
							// In case need blank defaults info settings
							returnList = defaultInfoSettings;
						}
						// Only the first driver whose connection and logger types both match is
						// used. If only the defaults verify, the defaults are returned. If neither
						// verifies, the list is empty.
						break;
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			// Returns list of entry info structures
			return returnList;
		}
		/// <summary>
		/// GetHashKeyFromValue - Returns the key matching the hashtable value
		/// </summary>
		/// <param name="hTable">hashtable to search</param>
		/// <param name="hValue">value to match in the hashtable</param>
		/// <returns>string value of the key</returns>
		public string GetHashKeyFromValue( Hashtable hTable, string hValue )
		{
			// Initializes the return value
			string returnValue = hValue;

			// Iterates through the hashtable keys and values
			try {
				// This is a linear scan, and the hValue passed in is returned when no value
				// matches. With duplicate values, which key is returned depends on Hashtable
				// order.
				IDictionaryEnumerator iEnum = hTable.GetEnumerator();
				while( iEnum.MoveNext() ) {
					// Sets the return value to the key if match found
					if ( hValue == iEnum.Value.ToString() ) {
						returnValue = iEnum.Key.ToString();
						break;
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return returnValue;
		}
		/// <summary>
		/// GetNetworkLists - Parse network lists within a string
		/// of xml nodes
		/// </summary>
		/// <param name="xmlInfo">xml nodes</param>
		/// <returns>pair list of network name and value</returns>
		public ArrayList GetNetworkLists( string xmlInfo )
		{
			// Initialize return parameter
			ArrayList returnList = new ArrayList();

			try {
				ArrayList infoList = new ArrayList();
				string[] tempStrings;

				// Get the list
				infoList = GetEntryInfoList( xmlInfo );

				// Look for network lists
				if ( infoList != null ) {
					EntryInfo tempInfo;
					string networkName = "";
					string networkValue = "";

					for ( int i = 0; i < infoList.Count; ++i ) {
						tempInfo = (EntryInfo)infoList[i];

						// Get all network lists
						if ( tempInfo.Control == (int)EntryInfoControlKey.StringList &&
							 tempInfo.TagName.ToUpper().StartsWith( "NetworkList".ToUpper() ) &&
							 tempInfo.TagName.Length > 11 ) {

							// 11 is the length of "NetworkList". Example: "NetworkListABC" gives
							// "ABC". The Length > 11 check above keeps the name non-empty.
							networkName = tempInfo.TagName.Remove( 0, 11 );
							networkValue = tempInfo.Value;

							// Lists with an empty value are left out of the result.
							if ( networkName.Length > 0 && networkValue.Length > 0 ) {
								tempStrings = new string[2];
								tempStrings[0] = networkName;
								tempStrings[1] = networkValue;

								returnList.Add( tempStrings );
							}
						}
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			// Return the returnList
			return returnList;
		}
		/// <summary>
		/// GetEntryInfoList - Returns a list of the entry info structures
		/// based on the supplied xml node(s) string.
		/// </summary>
		/// <param name="xmlInfo">nodes of xml</param>
		/// <returns>list of the parsed nodes</returns>
		private ArrayList GetEntryInfoList( string xmlInfo )
		{
			// Initializes/sets the return parameter
			ArrayList returnList = new ArrayList();

			try {
				// Initializes an xml document to parse the string
				// and fill the return parameter
				if ( xmlInfo != null && xmlInfo.Length > 0 ) {
					XmlDocument tempXmlDoc = new XmlDocument();
					tempXmlDoc.LoadXml( xmlInfo );

					// Fill the return parameter
					NodeParser( ref returnList, tempXmlDoc.ChildNodes[0], 0 );
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			// Return the list
			return returnList;
		}
		/// <summary>
		/// GetConnectionIconIndex - Calls driver get image index from the
		/// static instance codes
		/// </summary>
		/// <param name="driverName">name of the driver - uses driver file location</param>
		/// <param name="argIconIndexKey">indexKey for enabled or disabled icon</param>
		/// <returns>image index to use</returns>
		public int GetConnectionIconIndex( string driverName, BaseConnectionIconIndexKey argIconIndexKey )
		{
			// Initializes return parameter to zero
			int rtnIconIndex = 0;

			try {
				// Iterates through the current connections
				// connection logger drivers
				foreach( BaseConnection driverInfo in
					TRDriver.TRDriverSingleton.DefaultConnections ) {

					if ( driverName.ToUpper() == driverInfo.PlugInInfo.TypeString.ToUpper() ) {
						// Returns 0 when no connection driver matches the type.
						rtnIconIndex = driverInfo.GetIconIndex( argIconIndexKey );
						break;
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return rtnIconIndex;
		}
		/// <summary>
		/// GetConnectionIconIndex - Calls driver get image index from the
		/// static and dyanmic instance codes (overload)
		/// </summary>
		/// <param name="driverName">name of the driver - uses driver file location</param>
		/// <param name="argIconIndexKey">indexKey for enabled or disabled icon</param>
		/// <param name="argDeviceIndex">device type index to get icon for</param>
		/// <returns>image index to use</returns>
		public int GetConnectionIconIndex( string driverName, BaseConnectionIconIndexKey argIconIndexKey, int argDeviceIndex )
		{
			// Initializes return parameter to zero
			int rtnIconIndex = 0;

			try {
				// Iterates through the current connections and
				// connection logger drivers
				foreach( BaseConnection driverInfo in
					TRDriver.TRDriverSingleton.DefaultConnections ) {

					if ( driverName.ToUpper() == driverInfo.PlugInInfo.TypeString.ToUpper() ) {
						rtnIconIndex =
						driverInfo.GetIconIndex( argIconIndexKey, argDeviceIndex );
						break;
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return rtnIconIndex;
		}
		/// <summary>
		/// GetLoggerIconIndex - Calls driver get image index from the
		/// static instance codes
		/// </summary>
		/// <param name="driverName">name of the driver - uses driver file location</param>
		/// <param name="argIconIndexKey">indexKey for enabled or disabled icon</param>
		/// <returns>image index to use</returns>
		public int GetLoggerIconIndex( string driverName, BaseLoggerIconIndexKey argIconIndexKey )
		{
			// Initializes return parameter to zero
			int rtnIconIndex = 0;

			try {
				// Iterates through the current connections and
				// connection logger drivers
				foreach( BaseLogger driverInfo in
					TRDriver.TRDriverSingleton.DefaultLoggers ) {

					if ( driverName.ToUpper() == driverInfo.PlugInInfo.TypeString.ToUpper() ) {
						// Returns 0 when no logger driver matches the type.
						rtnIconIndex = driverInfo.GetIconIndex( argIconIndexKey );
						break;
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return rtnIconIndex;
		}
		/// <summary>
		/// GetLoggerIconIndex - Calls driver get image index from the
		/// static and dyanmic instance codes (overload)
		/// </summary>
		/// <param name="driverName">name of the driver - uses driver file location</param>
		/// <param name="argIconIndexKey">indexKey for enabled or disabled icon</param>
		/// <param name="argDeviceIndex">device type index to get icon for</param>
		/// <returns>image index to use</returns>
		public int GetLoggerIconIndex( string driverName, BaseLoggerIconIndexKey argIconIndexKey, int argDeviceIndex )
		{
			// Initializes return parameter to zero
			int rtnIconIndex = 0;

			try {
				// Iterates through the current connections and
				// connection logger drivers
				foreach( BaseLogger driverInfo in
					TRDriver.TRDriverSingleton.DefaultLoggers ) {

					if ( driverName.ToUpper() == driverInfo.PlugInInfo.TypeString.ToUpper() ) {
						rtnIconIndex =
						driverInfo.GetIconIndex( argIconIndexKey, argDeviceIndex );
						break;
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return rtnIconIndex;
		}
		/// <summary>
		/// GetConnectionImageIndex - Calls driver get image index from the
		/// static instance codes
		/// </summary>
		/// <param name="driverName">name of the driver - uses driver file location</param>
		/// <param name="argImageIndexKey">imageIndexKey for enabled or disabled icon</param>
		/// <returns>image index to use</returns>
		public int GetConnectionImageIndex( string driverName, BaseConnectionImageIndexKey argImageIndexKey )
		{
			// Initializes return parameter to zero
			int rtnImageIndex = 0;

			try {
				// Iterates through the current connections and
				// connection logger drivers
				foreach( BaseConnection driverInfo in
					TRDriver.TRDriverSingleton.DefaultConnections ) {

					if ( driverName.ToUpper() == driverInfo.PlugInInfo.TypeString.ToUpper() ) {
						// Returns 0 when no connection driver matches the type.
						rtnImageIndex = driverInfo.GetImageIndex( argImageIndexKey );
						break;
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return rtnImageIndex;
		}
		/// <summary>
		/// GetConnectionImageIndex - Calls driver get image index from the
		/// static and dynamic instance codes (overload)
		/// </summary>
		/// <param name="driverName">name of the driver - uses driver file location</param>
		/// <param name="argImageIndexKey">imageIndexKey for enabled or disabled icon</param>
		/// <param name="argDeviceIndex">device type index to get icon for</param>
		/// <returns>image index to use</returns>
		public int GetConnectionImageIndex( string driverName, BaseConnectionImageIndexKey argImageIndexKey, int argDeviceIndex )
		{
			// Initializes return parameter to zero
			int rtnImageIndex = 0;

			try {
				// Iterates through the current connections and
				// connection logger drivers
				foreach( BaseConnection driverInfo in
					TRDriver.TRDriverSingleton.DefaultConnections ) {

					if ( driverName.ToUpper() == driverInfo.PlugInInfo.TypeString.ToUpper() ) {
						rtnImageIndex =
						driverInfo.GetImageIndex( argImageIndexKey, argDeviceIndex );
						break;
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return rtnImageIndex;
		}
		/// <summary>
		/// GetLoggerImageIndex - Calls driver get image index from the
		/// static instance codes
		/// </summary>
		/// <param name="driverName">name of the driver - uses driver file location</param>
		/// <param name="argImageIndexKey">imageIndexKey for enabled or disabled icon</param>
		/// <returns>image index to use</returns>
		public int GetLoggerImageIndex( string driverName, BaseLoggerImageIndexKey argImageIndexKey )
		{
			// Initializes return parameter to zero
			int rtnImageIndex = 0;

			try {
				// Iterates through the current connections and
				// connection logger drivers
				foreach( BaseLogger driverInfo in
					TRDriver.TRDriverSingleton.DefaultLoggers ) {

					if ( driverName.ToUpper() == driverInfo.PlugInInfo.TypeString.ToUpper() ) {
						// Returns 0 when no logger driver matches the type.
						rtnImageIndex = driverInfo.GetImageIndex( argImageIndexKey );
						break;
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return rtnImageIndex;
		}
		/// <summary>
		/// GetLoggerImageIndex - Calls driver get image index from the
		/// static and dyanmic instance codes (overload)
		/// </summary>
		/// <param name="driverName">name of the driver - uses driver file location</param>
		/// <param name="argImageIndexKey">imageIndexKey for enabled or disabled icon</param>
		/// <param name="argDeviceIndex">device type index to get icon for</param>
		/// <returns>image index to use</returns>
		public int GetLoggerImageIndex( string driverName, BaseLoggerImageIndexKey argImageIndexKey, int argDeviceIndex )
		{
			// Initializes return parameter to zero
			int rtnImageIndex = 0;

			try {
				// Iterates through the current connections and
				// connection logger drivers
				foreach( BaseLogger driverInfo in
					TRDriver.TRDriverSingleton.DefaultLoggers ) {

					if ( driverName.ToUpper() == driverInfo.PlugInInfo.TypeString.ToUpper() ) {
						rtnImageIndex =
						driverInfo.GetImageIndex( argImageIndexKey, argDeviceIndex );
						break;
					}
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return rtnImageIndex;
		}
		/// <summary>
		/// LoadResourcesExtra - Loads resources
		/// </summary>
		private void LoadResourcesExtra()
		{
			// Loads resource strings for local class strings
			try {
				// Other database settings
				myValues.AppInfoHeader = "";
				myValues.AppInfoPrompt = GetResource( "AppInfoPrompt", "The following settings are for this connection as used by the main application." );
				myValues.AutoscanSettingInfoHeader = GetResource( "AutoscanSettingInfoHeader", "Autoscan Setting" );
				// The option texts are separated by '|'.
				myValues.AutoscanSettingInfoOptions = GetResource( "AutoscanSettingInfoOptions", "Off|Stop when any logger is found|Stop when found|Continuous" );
				myValues.AutoscanSettingInfoPrompt = GetResource( "AutoscanSettingInfoPrompt", "Select Autoscan Setting" );
				myValues.ExclusiveListInfoHeader = GetResource( "ExclusiveListInfoHeader", "Exclusive Network List Setting" );
				myValues.ExclusiveListInfoOptions = GetResource( "ExclusiveListInfoOptions", "Scan network for loggers|Scan for listed network loggers" );
				myValues.ExclusiveListInfoPrompt = GetResource( "ExclusiveListInfoPrompt", "Select an Exclusive Network List Setting" );
				myValues.NetworkListHeader = GetResource( "NetworkListHeader", "Network List" );
				myValues.NetworkListPrompt = GetResource( "NetworkListPrompt", "Add a logger to the list by entering the serial number" );
				myValues.PreferredLoggersHeader = GetResource( "PreferredLoggersHeader", "Preferred Loggers" );
				myValues.PreferredLoggersPrompt = GetResource( "PreferredLoggersPrompt", "Select and sort preferred loggers" );
				myValues.ScanOptionsSettingHeader = GetResource( "ScanOptionsSettingHeader", "Scan Options Setting" );
				myValues.ScanOptionsSettingOptions = GetResource( "ScanOptionsSettingOptions", "Off|On|Advanced" );
				myValues.ScanOptionsSettingPrompt = GetResource( "ScanOptionsSettingPrompt", "Select a Scan Options Setting" );
				// Special messages and values
				myMessages.False.ResourcedValue = GetResettingResource( myMessages.False.NameValue, ref myMessages.False.DefaultValue );
				myMessages.SavingDefaults.ResourcedValue = GetResettingResource( myMessages.SavingDefaults.NameValue, ref myMessages.SavingDefaults.DefaultValue );
				myMessages.True.ResourcedValue = GetResettingResource( myMessages.True.NameValue, ref myMessages.True.DefaultValue );
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
		}
		/// <summary>
		/// GetResource - Gets the string resource for the string name, converts
		/// any supplied default to a returned resource if resource exists.
		/// </summary>
		/// <param name="resourceName">resource name to search for</param>
		/// <param name="resourceDefault">resource default value if doesn't exist</param>
		/// <returns>default value resource</returns>
		private string GetResource( string resourceName, string resourceDefault )
		{
			// Initializes return parameter to supplied default
			string returnString = resourceDefault;

			try {
				// Queries for specific resource
				string miscString = "";
				// CI is read once, when the class is first used, from that thread's culture. Later
				// culture changes are not seen.
				miscString = RM.GetString( resourceName, CI );

				// Supplies value if exists
				if ( miscString != null && miscString.Length > 0 ) {
					// An empty resource is treated the same as a missing one, and the English
					// default text is kept.
					returnString = miscString;
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return returnString;
		}
		/// <summary>
		/// GetDefaultResource - Gets the string resource for the default string name, converts
		/// any supplied default to a returned resource if resource exists.
		/// </summary>
		/// <param name="resourceName">resource name to search for</param>
		/// <param name="resourceDefault">resource default value if doesn't exist</param>
		/// <returns>default value resource</returns>
		private string GetDefaultResource( string resourceName, string resourceDefault )
		{
			// Initializes return parameter to supplied default
			string returnString = resourceDefault;

			try {
				// Queries for specific resource
				string miscString = "";
				// The invariant culture reads the neutral resources, which become the DefaultValue
				// in GetResettingResource.
				miscString = RM.GetString( resourceName, CultureInfo.InvariantCulture );

				// Supplies value if exists
				if ( miscString != null && miscString.Length > 0 ) {
					returnString = miscString;
				}
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return returnString;
		}
		/// <summary>
		/// GetResettingResource - As above but resets original resource value as well
		/// </summary>
		/// <param name="resourceName">resource name to search for</param>
		/// <param name="resourceDefault">resource default value if doesn't exist</param>
		/// <returns>default value resource</returns>
		private string GetResettingResource( string resourceName, ref string resourceDefault )
		{
			// Initializes return parameter to supplied default
			string returnString = resourceDefault;

			try {
				// Queries for specific resource
				returnString = GetResource( resourceName, resourceDefault );
				// After this call the ref argument holds the invariant text, while the
				// current-culture text is returned.
				resourceDefault = GetDefaultResource( resourceName, resourceDefault );
			}
			catch ( Exception ex ) {
				Preferences.PrefsSingleton.PromptErrorMsg( ex,
							System.Reflection.MethodBase.GetCurrentMethod().Name,
							System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
							OutputKey.SiteSide, true, false );
			}
			return returnString;
		}

		// [PROPERTIES]
		public string AppXmlInfo
		{
			get
			{
				return m_AppXmlInfo;
			} set {
				m_AppXmlInfo = value;
			}
		}
		public char[] InvalidSiteChars
		{
			get
			{
				return m_InvalidSiteChars;
			} set {
				m_InvalidSiteChars = value;
			}
		}
		public bool IsLocalName
		{
			get
			{
				return m_IsLocalName;
			} set {
				m_IsLocalName = value;
			}
		}
		public bool IsSiteFlag
		{
			get
			{
				return m_IsSiteFlag;
			} set {
				m_IsSiteFlag = value;
			}
		}
		public bool IsStatusName
		{
			get
			{
				return m_IsStatusName;
			} set {
				m_IsStatusName = value;
			}
		}
		public ArrayList NewLoggerDrivers
		{
			get
			{
				return m_NewLoggerDrivers;
			} set {
				m_NewLoggerDrivers = value;
			}
		}
		// [PUBLIC FIELDS]
		public static bool IsLoaded = false;
		/// <summary>
		/// GetInfoSettingsTransMatchList calls through this field, so it must be set before that
		/// method is used.
		/// </summary>
		public static Site SiteSingleton;
		// [READ-ONLY]
		public readonly string AppTabTypeName = "App";
		public readonly string AutoscanSettingTag = "AutoscanSetting";
		public readonly string ExclusiveListTag = "ExclusiveList";
		/// <summary>
		/// GetNetworkLists strips exactly 11 characters, and NodeInserter tests the same literal.
		/// Changing this prefix means changing both.
		/// </summary>
		public readonly string NetworkListPrefix = "NetworkList";
		public readonly string PreferredLoggersTag = "PreferredLoggers";
		public readonly string ScanOptionsSettingTag = "ScanOptionsSetting";
		public readonly string XmlDevicesEndTag = "</DEVICES>";
		public readonly string XmlDevicesStartTag = "<DEVICES>";
		// [RESOURCE FIELDS]
		private ResourcedMessagesInfo myMessages;
		private ResourcedValuesInfo myValues;
		// [STATIC FIELDS]
		internal static CultureInfo CI = Thread.CurrentThread.CurrentCulture;
		/// <summary>
		/// The base name must match the embedded resource name, or every GetString falls back
		/// through its catch.
		/// </summary>
		internal static ResourceManager RM = new ResourceManager( "ACR.PRIVONO.Sites.LocString", Assembly.GetExecutingAssembly() );
		// [PRIVATE FIELDS]
		private string m_AppXmlInfo;
		private char[] m_InvalidSiteChars;
		private bool m_IsLocalName;
		private bool m_IsSiteFlag;
		private bool m_IsStatusName;
		private ArrayList m_NewLoggerDrivers;
		// [PRIVATE STRUCTURE]
		// Resourced messages structure
		private struct ResourcedMessagesInfo
		{
			public ResourcedInfo False;
			public ResourcedInfo SavingDefaults;
			public ResourcedInfo True;

			/// <summary>
			/// The flag's value is never read; calling this constructor is what fills in the three
			/// defaults.
			/// </summary>
			public ResourcedMessagesInfo( bool setDefaults )
			{
				False = new ResourcedInfo();
				// NameValue is the resource key that GetResettingResource looks up.
				False.NameValue = "zmsgFalse";
				False.DefaultValue = "False";
				False.ResourcedValue = False.DefaultValue;

				SavingDefaults = new ResourcedInfo();
				SavingDefaults.NameValue = "msgSavingDefaults";
				// SaveDefaultAppInfo fills {0} with the connection type.
				SavingDefaults.DefaultValue = "Saving {0} defaults.";
				SavingDefaults.ResourcedValue = SavingDefaults.DefaultValue;

				True = new ResourcedInfo();
				True.NameValue = "zmsgTrue";
				True.DefaultValue = "True";
				True.ResourcedValue = True.DefaultValue;
			}
		}
		// Resourced values structure
		private struct ResourcedValuesInfo
		{
			public string AppInfoHeader;
			public string AppInfoPrompt;
			public string AutoscanSettingInfoHeader;
			public string AutoscanSettingInfoOptions;
			public string AutoscanSettingInfoPrompt;
			public string ExclusiveListInfoHeader;
			public string ExclusiveListInfoOptions;
			public string ExclusiveListInfoPrompt;
			public string NetworkListHeader;
			public string NetworkListPrompt;
			public string PreferredLoggersHeader;
			public string PreferredLoggersPrompt;
			public string ScanOptionsSettingHeader;
			public string ScanOptionsSettingOptions;
			public string ScanOptionsSettingPrompt;
		}
	}
}
