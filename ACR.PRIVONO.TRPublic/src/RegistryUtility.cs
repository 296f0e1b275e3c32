/*
 * Reads and writes TrendReader settings under one relative registry path, trying the machine-wide
 * classes root when isAllAccess is true and otherwise, or on failure, the current user's hive. A
 * serial number is checked against a vendor and product prefix and four hex check characters. A
 * check through GetIsDemo or EnterSerialNumber sets the process-wide AppLevel through SetLevel.
 * EnterSerialNumber also asks CompareAppLevels to confirm a level change, stores the serial and
 * deletes the trial branch. That branch keeps the latest run date, so GetTrialDaysLeft counts from
 * the install date without going backwards. Many methods catch exceptions, report them with
 * MBox.ShowError and return a default.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Win32;
using ACR.PRIVONO.TRPublic.TRMessageBox.Controls;

namespace ACR.PRIVONO.TRPublic
{
	/// <summary>
	/// Registry Utilities
	/// </summary>
	public class RegistryUtility
	{		
		/// <summary>
		/// Holds no state; every member of the class is static.
		/// </summary>
		public RegistryUtility()
		{
		
		}

		#region Version

		/// <summary>
		/// Returns the VersionDisplayed value. When isAllAccess is true and the classes-root key
		/// opens, its value is returned even if it is missing; otherwise the current user's value
		/// is used, and "" is returned when neither key exists.
		/// </summary>
		public static string GetVersionDisplayed( bool isAllAccess )
		{
			string rtn = "";
			RegistryKey currKey = null;
			try
			{
				bool found = false;

				if ( isAllAccess )
				{
					currKey = Registry.ClassesRoot.OpenSubKey( GetTrendReaderBaseTree(), false );
					if ( currKey != null )
					{
						// GetValue returns null for a missing value name, so the cast can yield
						// null.
						rtn = ( string ) currKey.GetValue ( RegistryTitleKey.VersionDisplayed.ToString() );
						// found is set on opening the key, not on finding the value, so a missing
						// value here skips the current-user fallback.
						found = true;
						currKey.Close ();
					}
				}
				if ( !found )
				{
					currKey = Registry.CurrentUser.OpenSubKey( GetTrendReaderBaseTree(), false );
					if( currKey != null )
					{
						rtn = ( string ) currKey.GetValue ( RegistryTitleKey.VersionDisplayed.ToString() );
						currKey.Close ();
					}
				}
			}
			catch ( Exception exc )
			{
				MBox.ShowError ( exc );
			}
			return rtn;
		}

		/// <summary>
		/// Same lookup order as GetVersionDisplayed, for the RevisionVersion value.
		/// </summary>
		public static string GetRevisionVersion( bool isAllAccess )
		{
			string rtn = "";
			RegistryKey currKey = null;
			try
			{
				bool found = false;
				
				if ( isAllAccess )
				{
					currKey = Registry.ClassesRoot.OpenSubKey( GetTrendReaderBaseTree(), false );
					if ( currKey != null )
					{
						rtn = ( string ) currKey.GetValue ( RegistryTitleKey.RevisionVersion.ToString() );				
						found = true;
						currKey.Close ();
					}
				}
				if ( !found )
				{
					currKey = Registry.CurrentUser.OpenSubKey( GetTrendReaderBaseTree(), false );
					if( currKey != null )
					{
						rtn = ( string ) currKey.GetValue ( RegistryTitleKey.RevisionVersion.ToString() );
						currKey.Close ();
					}
				}
			}
			catch ( Exception exc )
			{
				MBox.ShowError ( exc );
			}
			return rtn;
		}
				
		/// <summary>
		/// Same lookup order as GetVersionDisplayed, for the Version value.
		/// </summary>
		public static string GetVersionNumber( bool isAllAccess )
		{
			string rtn = "";
			RegistryKey currKey = null;
			try
			{		
				bool found = false;

				if ( isAllAccess )
				{
					currKey = Registry.ClassesRoot.OpenSubKey( GetTrendReaderBaseTree(), false );
					if ( currKey != null )
					{
						rtn = ( string ) currKey.GetValue ( RegistryTitleKey.Version.ToString() );
						found = true;
						currKey.Close ();
					}
				}
				if ( !found )
				{
					currKey = Registry.CurrentUser.OpenSubKey( GetTrendReaderBaseTree(), false );
					if( currKey != null )
					{
						rtn = ( string ) currKey.GetValue ( RegistryTitleKey.Version.ToString() );
						currKey.Close ();
					}
				}				
			}
			catch ( Exception exc )
			{
				MBox.ShowError ( exc );
			}
			return rtn;
		}

		#endregion

		#region User

		/// <summary>
		/// Same lookup order as GetVersionDisplayed, for the User value.
		/// </summary>
		public static string GetUserName( bool isAllAccess )
		{
			string rtn = "";
			RegistryKey currKey = null;
			try
			{		
				bool found = false;

				if ( isAllAccess )
				{
					currKey = Registry.ClassesRoot.OpenSubKey( GetTrendReaderBaseTree(), false );
					if ( currKey != null )
					{
						rtn = ( string ) currKey.GetValue ( RegistryTitleKey.User.ToString() );
						found = true;
						currKey.Close ();
					}
				}
				if ( !found )
				{
					currKey = Registry.CurrentUser.OpenSubKey( GetTrendReaderBaseTree(), false );
					if( currKey != null )
					{
						rtn = ( string ) currKey.GetValue ( RegistryTitleKey.User.ToString() );
						currKey.Close ();
					}
				}				
			}
			catch ( Exception exc )
			{
				MBox.ShowError ( exc );
			}
			return rtn;
		}

		/// <summary>
		/// Same lookup order as GetVersionDisplayed, for the Company value.
		/// </summary>
		public static string GetCompanyName( bool isAllAccess )
		{
			string rtn = "";
			RegistryKey currKey = null;
			try
			{
				bool found = false;

				if ( isAllAccess )
				{
					currKey = Registry.ClassesRoot.OpenSubKey( GetTrendReaderBaseTree(), false );
					if ( currKey != null )
					{
						rtn = ( string ) currKey.GetValue ( RegistryTitleKey.Company.ToString() );
						found = true;
						currKey.Close ();
					}
				}
				if ( !found )
				{
					currKey = Registry.CurrentUser.OpenSubKey( GetTrendReaderBaseTree(), false );
					if( currKey != null )
					{
						rtn = ( string ) currKey.GetValue ( RegistryTitleKey.Company.ToString() );
						currKey.Close ();
					}
				}				
			}
			catch ( Exception exc )
			{
				MBox.ShowError ( exc );
			}
			return rtn;
		}

		#endregion

		#region Serial Number

		/// <summary>
		/// Returns the stored serial, preferring one of 20 characters. Example: the classes root
		/// holds 19 characters and the current user 20; found stays false, found20 is true, and the
		/// current-user value replaces it. A short current-user value is used only when the classes
		/// root held nothing.
		/// </summary>
		public static string GetSerialNumber( bool isAllAccess )
		{
			string rtn = "";
			RegistryKey currKey = null;
			try
			{
				bool found = false;
				// Set for any non-empty classes-root value, whatever its length.
				bool found20 = false;
				string testSN = "";

				if ( isAllAccess )
				{
					currKey = Registry.ClassesRoot.OpenSubKey( GetTrendReaderBaseTree(), false );
					if ( currKey != null )
					{
						rtn = ( string ) currKey.GetValue ( RegistryTitleKey.Serial.ToString() );
						// A null or empty value becomes "", so the method never returns null from
						// this branch.
						if ( rtn != null && rtn.Length > 0 )
						{
							found20 = true;
							if ( rtn.Length == 20 )
								found = true;
						}
						else
							rtn = "";
						currKey.Close ();
					}
				}
				if ( !found )
				{
					currKey = Registry.CurrentUser.OpenSubKey( GetTrendReaderBaseTree(), false );
					if( currKey != null )
					{
						testSN = ( string ) currKey.GetValue ( RegistryTitleKey.Serial.ToString() );
						if ( testSN != null && testSN.Length > 0 )
						{		
							if ( testSN.Length == 20 || !found20 )
								rtn = testSN;
						}
						currKey.Close ();
					}
				}				
			}
			catch ( Exception exc )
			{
				MBox.ShowError ( exc );
			}
			return rtn;
		}

		/// <summary>
		/// Writes the serial to the classes root when isAllAccess is true, and to the current user
		/// when that write was not made or did not succeed; returns whether a write succeeded.
		/// </summary>
		private static bool SetSerialNumber ( string sn, bool isAllAccess )
		{
			bool success = false;
			RegistryKey currKey = null;
			try
			{
				// SetSerialNumberAllAccess swallows its own errors and leaves success false, which
				// sends the write to the current user.
				if ( isAllAccess )
					SetSerialNumberAllAccess ( ref success, sn );
				if ( !success )
				{
					// CreateSubKey opens the branch or creates it when absent.
					currKey = Registry.CurrentUser.CreateSubKey( GetTrendReaderBaseTree() );
					if( currKey != null )
					{
						currKey.SetValue ( RegistryTitleKey.Serial.ToString(), sn );
						success = true;
					}
				}
			}
			catch ( Exception exc )
			{	
				success = false;
				MBox.ShowError ( exc );
			}
			finally
			{
				if ( currKey != null )
					currKey.Close ();
			}
			return ( success );
		}

		/// <summary>
		/// Writes Serial under the classes-root branch and sets success only when that completes;
		/// any exception is ignored so the caller can fall back to the current user.
		/// </summary>
		private static void SetSerialNumberAllAccess ( ref bool success, string sn )
		{
			RegistryKey currKey = null;
			try
			{
				currKey = Registry.ClassesRoot.CreateSubKey ( GetTrendReaderBaseTree () );
				if( currKey != null )
				{
					currKey.SetValue ( RegistryTitleKey.Serial.ToString(), sn );
					success = true;
				}
			}
			catch ( Exception )
			{	
			}
			finally
			{
				if ( currKey != null )
					currKey.Close ();
			}
		}

		/// <summary>
		/// Returns true (demo) unless the stored serial passes ValidateSerialNumber; an empty
		/// serial or an exception also gives true, and an empty serial leaves AppLevel unchanged.
		/// </summary>
		public static bool GetIsDemo( bool isAllAccess )
		{
			bool rtn = true;
			try
			{
				string sn = GetSerialNumber ( isAllAccess );
				AppModeKey foundKey = AppModeKey.None;
				if ( sn != null && sn.Length > 0 )
				{
					if ( ValidateSerialNumber ( ref foundKey, sn, false ) )
						rtn = false;
					// foundKey is set from the prefix before the checksum is tested, so the level
					// stored here can be Standard or Express even when validation fails, and None
					// when the prefix is unknown.
					SetLevel ( foundKey, false );
				}
			}
			catch ( Exception exc )
			{
				rtn = true;
				MBox.ShowError ( exc );
			}
			return rtn;
		}

		/// <summary>
		/// Same as the other overload, but checks the given serial instead of reading the registry;
		/// it still updates AppLevel through SetLevel.
		/// </summary>
		public static bool GetIsDemo( string aa_SerialNumber )
		{
			bool rtn = true;
			try
			{
				string sn = aa_SerialNumber;
				AppModeKey foundKey = AppModeKey.None;
				if ( sn != null && sn.Length > 0 )
				{
					if ( ValidateSerialNumber ( ref foundKey, sn, false ) )
						rtn = false;
					SetLevel ( foundKey, false );
				}
			}
			catch ( Exception exc )
			{
				rtn = true;
				MBox.ShowError ( exc );
			}
			return rtn;
		}

		/// <summary>
		/// Accepts only a 20-character serial after trimming and upper-casing. Characters 12–13
		/// must equal localProduct, characters 0–3 select the mode (two vendor codes give Standard,
		/// two give Express), and characters 8–11 must match the checksum. A full pass also sets
		/// Preferences.PrefsSingleton.IsExpressLimited.
		/// </summary>
		private static bool ValidateSerialNumber ( ref AppModeKey foundKey, string serialNumber, bool forceFull )
		{
			bool success = false;
			try
			{
				string vendor;
				string product;

				string localVendor = "0000";
				string localVendorSiteScanner = "0001";
				string localVendorExpress = "0002";
				string localVendorExpressSiteScanner = "0003";
				string localProduct = "91";
				if ( serialNumber != null )
				{
					// Upper-casing first lets lowercase check characters match the uppercase hex
					// output of ToString("X").
					serialNumber = serialNumber.ToUpper().Trim();
					if ( serialNumber.Length == 20 )
					{
						vendor = serialNumber.Substring ( 0, 4 );
						product = serialNumber.Substring ( 12, 2 );
						if ( product == localProduct )
						{
							if ( vendor == localVendor )
								foundKey = AppModeKey.Standard;
							else if ( vendor == localVendorSiteScanner )
								foundKey = AppModeKey.Standard;
							else if ( vendor == localVendorExpress )
								foundKey = AppModeKey.Express;
							else if ( vendor == localVendorExpressSiteScanner )
								foundKey = AppModeKey.Express;
						}
						
						// An unknown vendor or product leaves foundKey at None, and the checksum
						// is skipped.
						if ( foundKey != AppModeKey.None )
						{		
							// Each sum adds the UTF-16 code values of four characters taken at a
							// stride of four, skipping the check characters at 8–11.
							int sum0412 = serialNumber[0] + serialNumber[4] + serialNumber[12] + serialNumber[16];
							int sum1513 = serialNumber[1] + serialNumber[5] + serialNumber[13] + serialNumber[17];
							int sum2614 = serialNumber[2] + serialNumber[6] + serialNumber[14] + serialNumber[18];
							int sum3715 = serialNumber[3] + serialNumber[7] + serialNumber[15] + serialNumber[19];

							// Modulo 16 yields one hex digit. Example: a sum of 219 gives 219 % 16
							// = 11, which formats as "B", so the matching check character must be
							// 'B'.
							int modSum0412 = sum0412 % 16;							
							int modSum1513 = sum1513 % 16;
							int modSum2614 = sum2614 % 16;
							int modSum3715 = sum3715 % 16;

							// Check characters run in reverse: position 11 checks the first sum,
							// 10 the second, 9 the third and 8 the fourth.
							if ( modSum0412.ToString ( "X" ) == serialNumber [ 11 ].ToString() )
								if ( modSum1513.ToString ( "X" ) == serialNumber [ 10 ].ToString() )
									if ( modSum2614.ToString ( "X" ) == serialNumber [ 9 ].ToString() )
										if ( modSum3715.ToString ( "X" ) == serialNumber [ 8 ].ToString() )
										{
											success = true;
											Preferences.PrefsSingleton.IsExpressLimited = ( foundKey == AppModeKey.Express );
										}
						}
					}
				}
			}
			catch ( Exception exc )
			{
				success = false;
				MBox.ShowError ( exc );
			}
			return success;
		}

		/// <summary>
		/// Shows the input box, filled with the stored serial, until the user cancels or a serial
		/// is validated, accepted by CompareAppLevels and saved. On success it sets the level and
		/// removes the trial branch; returns whether that happened.
		/// </summary>
		public static bool EnterSerialNumber ( AppModeKey oldMode, bool isAllAccess )
		{
			bool success = false;
			try
			{	
				// localised strings
				string localisedTitle = GetResource ( "SNTitle", "Serial Number" );
				string localisedEnterSN = GetResource ( "SNLabel", "Please enter the serial number:" );
				string localisedProductName = GetResource ( "AppName", "Trendreader" );
				string localisedSNFailed = GetResource ( "SNFailed", "Failed to save information in the registry." );
				string localisedSNInvalid = GetResource ( "SNInvalid", "The serial number is not valid, please try again." );
				
				string serialNumberPrevious = GetSerialNumber ( isAllAccess );

				string serialNumber;
				// Read once before the loop, so every retry compares against the level held on
				// entry.
				AppModeKey currentAppMode = GetLevel();
				
				using ( InputBox inputBox = new InputBox ( localisedTitle, localisedEnterSN, serialNumberPrevious, 20 ) )
				{
					while ( true )
					{
						// make input box show on top; set inside the loop, it doesn't work otherwise
						inputBox.TopMost = true;
						// Cancel or close leaves the loop with success false.
						if ( inputBox.ShowDialog () == DialogResult.OK )
						{
							// Processes pending window messages before the validation dialogs
							// appear.
							Application.DoEvents ();
							// get serial number from input box
							serialNumber = inputBox.textBox1.Text.Trim().ToUpper();

							//validate serial number
							AppModeKey fnKey = AppModeKey.None;
							bool forceUpMode = false;
							if ( ValidateSerialNumber ( ref fnKey, serialNumber, true ) )
							{
								// A refused level change shows its own message inside
								// CompareAppLevels, and the loop asks again.
								if ( CompareAppLevels( currentAppMode, fnKey, oldMode, ref forceUpMode ) )
								{
									if ( SetSerialNumber ( serialNumber, isAllAccess ) )
									{									
										success = true;
										// In this method AppLevel changes only after the serial
										// has been stored.
										SetLevel ( fnKey, forceUpMode );
										// Deleting the trial branch discards the stored last-run
										// date used by GetTrialDaysLeft.
										RemoveTrialBranch ( isAllAccess );
										break;
									}
									else
										MessageBox.Show ( localisedSNFailed, localisedProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
								}
							}
							else
								MessageBox.Show ( localisedSNInvalid, localisedProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
						}
						else
						{
							break;
						}
					}
				}
			}
			catch ( Exception exc )
			{
				success = false;
				MBox.ShowError ( exc );
			}
			return ( success );
		}

		// do our best to limit any downgrading and warn on any SiteScanner changes.
		// made more complicated post introduction of Express editions.
		// also now returns forceUpMode
		private static bool CompareAppLevels ( AppModeKey oldLevel, AppModeKey foundLevel, AppModeKey oldMode, ref bool forceUpMode )
		{
			// Returns whether the new licence level is accepted and always ends with an accepted
			// or rejected message. oldLevel is the licence level held on entry; oldMode is the
			// current application mode, which can differ from it. An unchanged level and any
			// downgrade need OK.
			bool rtn = false;
			try
			{
				// localised strings
				string localisedProductName = GetResource ( "AppName", "Trendreader" );
				string localisedLSNReplacing = GetResource ( "LSNReplacing", "You are replacing the License Serial Number." );
				string localisedLSNDowngrade = GetResource ( "LSNDowngrade", "The License Serial Number you are entering is of a lower level then your existing License Serial Number. Do you wish to downgrade?" );
				string localisedLSNAccepted = GetResource ( "LSNAccepted", "The New License Serial Number was accepted." );
				string localisedLSNRejected = GetResource ( "LSNRejected", "The New License Serial Number was not accepted." );
				string localisedLSNExpressToStandard = GetResource ( "LSNExpressToStandard", "Switching Application Mode from Express to Standard." );
				string localisedLSNStandardToExpress = GetResource ( "LSNStandardToExpress", "Switching Application Mode from Standard to Express." );

				// A None level matches no case, so rtn stays false and the rejected message is
				// shown.
				if ( foundLevel != AppModeKey.None )
				{
					switch ( oldLevel )
					{
						case AppModeKey.Professional:
							if ( foundLevel == AppModeKey.Professional )
							{
								if ( MessageBox.Show ( localisedLSNReplacing, localisedProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information ) == DialogResult.OK )
									rtn = true;
							}
							else // Standard or Express
							{
								if ( MessageBox.Show ( localisedLSNDowngrade, localisedProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information ) == DialogResult.OK )
									rtn = true;
							}
							break;

						case AppModeKey.Standard:
							if ( foundLevel == AppModeKey.Standard )
							{
								if ( MessageBox.Show ( localisedLSNReplacing, localisedProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information ) == DialogResult.OK )
									rtn = true;
							}
							else if ( foundLevel == AppModeKey.Express ) // Downgrade
							{
								if ( MessageBox.Show ( localisedLSNDowngrade, localisedProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information ) == DialogResult.OK )
								{
									rtn = true;
									// The mode notice appears only when the application mode will
									// actually change.
									if ( oldMode != AppModeKey.Express ) // Downgrade is express but cur not so this will result in a downgrade!
										MessageBox.Show ( localisedLSNStandardToExpress, localisedProductName, MessageBoxButtons.OK, MessageBoxIcon.Information );
								}
							}
							else // Professional
								rtn = true;
							break;

						case AppModeKey.Express:
							if ( foundLevel == AppModeKey.Express )
							{
								if ( MessageBox.Show ( localisedLSNReplacing, localisedProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information ) == DialogResult.OK )
									rtn = true;
							}
							else if ( foundLevel != AppModeKey.Professional && oldMode == AppModeKey.Express )
							{
								// Acceptance does not depend on this answer; OK only sets
								// forceUpMode, which SetLevel passes to Preferences.
								if ( MessageBox.Show ( localisedLSNExpressToStandard, localisedProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information ) == DialogResult.OK )
									forceUpMode = true;
								rtn = true;
							}
							else
								rtn = true;
							break;

						// Also handles None, which AppLevel holds until SetLevel first runs; any
						// valid level is accepted here.
						default: // no previous level
							if ( foundLevel == AppModeKey.Standard && oldMode == AppModeKey.Express )
							{
								if ( MessageBox.Show ( localisedLSNExpressToStandard, localisedProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information ) == DialogResult.OK )
									forceUpMode = true;
							}
							else if ( foundLevel == AppModeKey.Express && oldMode != AppModeKey.Express )
								MessageBox.Show ( localisedLSNStandardToExpress, localisedProductName, MessageBoxButtons.OK, MessageBoxIcon.Information );
							rtn = true;
							break;
					}
				}
				if ( rtn )
					MessageBox.Show ( localisedLSNAccepted, localisedProductName, MessageBoxButtons.OK, MessageBoxIcon.Information );
				else
					MessageBox.Show ( localisedLSNRejected, localisedProductName, MessageBoxButtons.OK, MessageBoxIcon.Information );
			}
			catch ( Exception exc )
			{
				rtn = false;
				MBox.ShowError ( exc );
			}
			return rtn;
		}

		/// <summary>
		/// Reads InDate from the ProgID key under the TrendReader branch of the classes root. The
		/// text must contain '-' after its first character; dashes become slashes and it is parsed
		/// with the en-US short date pattern, so "M-d-yyyy" becomes "M/d/yyyy". Any other text
		/// leaves success false.
		/// </summary>
		private static DateTime GetInstallDateAllAccess ( ref bool success )
		{						
			// Default result, today's UTC date with no time part, returned whenever no install
			// date could be read.
			DateTime dtRtn = new DateTime( DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day );

			string dateSeparator = "-";
			string dateSeparatorReal = "/";
			string rDate = "";
			string shortDatePattern = "d";
			IFormatProvider ifp = new CultureInfo ( "en-US", false );

			RegistryKey currKey = null;
			try
			{					
				currKey = Registry.ClassesRoot.OpenSubKey ( ( GetTrendReaderBaseTree() + RegistryUtility.ProgIDKey ) );	
				if ( currKey.GetValue ( RegistryTitleKey.InDate.ToString() ) != null )
				{
					rDate = currKey.GetValue ( RegistryTitleKey.InDate.ToString() ).ToString();
					if ( rDate != null && rDate.IndexOf ( dateSeparator ) > 0 )
					{
						rDate = rDate.Replace ( dateSeparator, dateSeparatorReal );
						if ( rDate != null && rDate.Length > 0 )
						{
							// ParseExact throws on a mismatch, which reaches the catch with
							// success still false.
							dtRtn = DateTime.ParseExact ( rDate, shortDatePattern, ifp );
							success = true;
						}
					}
				}
			}
			catch ( Exception exc )
			{
				MBox.ShowError ( exc );
			}
			finally
			{
				if ( currKey != null )
					currKey.Close ();
			}
			return ( dtRtn );
		}

		// Length of the trial, counted from the install date.
		private static readonly int TrialDays = 30;

		/// <summary>
		/// Days left of the trial: from the run date to the install date plus TrialDays. The run date
		/// is today, or the later run date kept in the trial branch, so a clock set back does not
		/// lengthen the trial. Without an install date no day is left. nowDate and expiryDate get
		/// the run and expiry dates as OLE Automation dates.
		/// </summary>
		public static int GetTrialDaysLeft ( bool isAllAccess, ref double nowDate, ref double expiryDate )
		{
			// Example: installed 10 days before today, so expiry is install plus 30 and 20 days
			// are left. If the stored last-run date is 15 days after install, it is used instead
			// and 15 are left. After expiry the count goes negative.
			int daysLeft = 0;
			RegistryKey trialKey = null;
			try
			{
				bool success = false;
				DateTime installDate = GetInstallDateAllAccess ( ref success );
				DateTime runDate = new DateTime( DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day );

				// Opened for writing so the run date can be stored; when the branch is absent, as
				// after RemoveTrialBranch, no run date is kept and today is used.
				trialKey = Registry.ClassesRoot.OpenSubKey ( GetCurrentCLSBaseTree(), true );
				if ( trialKey != null )
				{
					object lastRun = trialKey.GetValue ( RegistryTitleKey.ProgID2.ToString() );
					double lastRunDate;
					// The stored value is an invariant-culture OLE date string; a later stored
					// date wins, and otherwise today is written back, so the stored date only
					// moves forward.
					if ( lastRun != null && double.TryParse ( lastRun.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out lastRunDate )
						&& DateTime.FromOADate ( lastRunDate ) > runDate )
						runDate = DateTime.FromOADate ( lastRunDate );
					else
						trialKey.SetValue ( RegistryTitleKey.ProgID2.ToString(), runDate.ToOADate().ToString ( CultureInfo.InvariantCulture ) );
				}

				DateTime expiry = installDate.AddDays ( TrialDays );
				nowDate = runDate.ToOADate();
				expiryDate = expiry.ToOADate();
				// Without an install date the result stays 0, while nowDate and expiryDate are
				// still filled, the expiry being today plus TrialDays.
				if ( success )
					daysLeft = ( expiry - runDate ).Days;
			}
			catch ( Exception exc )
			{
				daysLeft = 0;
				MBox.ShowError ( exc );
			}
			finally
			{
				if ( trialKey != null )
					trialKey.Close ();
			}
			return daysLeft;
		}

		public static readonly string ConnsIDSuffix = "Connection";
		public static readonly string LoggersIDSuffix = "Logger";
		/// <summary>
		/// Appended to GetTrendReaderBaseTree to form the key that holds InDate.
		/// </summary>
		public static readonly string ProgIDKey = "\\ProgID";
		
		/// <summary>
		/// Sets isIntFlag to true only when the character at index parses as an Int32 under nfi. A
		/// null or short query, a negative index (the exception is caught) or a non-digit leaves
		/// the caller's value unchanged. Example: query "R7" with index 1 sets it; index 0 leaves
		/// it.
		/// </summary>
		public static void IsInt32ByIndex ( string query, int index, ref bool isIntFlag, NumberFormatInfo nfi )
		{
			try
			{
				char[] cQuery = null;
				if ( query != null && query.Length > index )
				{
					cQuery = query.ToCharArray();
					Int32.Parse ( cQuery[index].ToString(), nfi );
					isIntFlag = true;
				}
			}
			catch ( Exception )
			{
			}
		}

		/// <summary>
		/// Deletes the trial branch from the classes root; any error, such as the branch not
		/// existing, is ignored.
		/// </summary>
		private static void RemoveTrialBranch( bool isAllAccess )
		{
			try
			{	
				// new demo registry check
				Registry.ClassesRoot.DeleteSubKeyTree( GetCurrentCLSBaseTree() );										
			}
			catch ( Exception )
			{
			}
		}

		#endregion

		#region Serial Number Helpers

		// snippet for the CurrentCLS
		private static string GetCurrentCLSBaseTree()
		{
			// Location of the trial branch that keeps the last run date.
			return (@"Software\Classes\CLSID\{C1ECDA4E-18CE-42b6-828D-4CDA4366E0A5}" );
		}

		#endregion

		#region TRPath config

		/// <summary>
		/// Relative path used under both ClassesRoot and CurrentUser for every TrendReader value in
		/// this class.
		/// </summary>
		public static string GetTrendReaderBaseTree()
		{
			return ( @"Software\ACR Systems\TrendReader" );
		}

		public static string GetDriversBaseTree()
		{
			return ( @"Software\ACR Systems\Drivers" );
		}

		/// <summary>
		/// Stores TRPublicPath with the same order as SetSerialNumber: classes root first when
		/// isAllAccess is true, then the current user; returns whether a write succeeded.
		/// </summary>
		public static bool SetConfigPath ( string argPath, bool isAllAccess )
		{
			bool success = false;
			RegistryKey currKey = null;
			try
			{
				if ( isAllAccess )
					SetConfigPathAllAccess ( ref success, argPath );
				if ( !success )
				{
					currKey = Registry.CurrentUser.CreateSubKey( GetTrendReaderBaseTree() );
					if( currKey != null )
					{
						currKey.SetValue ( RegistryTitleKey.TRPublicPath.ToString(), argPath );
						success = true;
					}
				}
			}
			catch ( Exception exc )
			{	
				success = false;
				MBox.ShowError ( exc );
			}
			finally
			{
				if ( currKey != null )
					currKey.Close ();
			}
			return ( success );
		}

		/// <summary>
		/// Writes TRPublicPath under the classes root and sets success only when that completes;
		/// exceptions are ignored so the caller can fall back.
		/// </summary>
		private static void SetConfigPathAllAccess ( ref bool success, string argPath )
		{
			RegistryKey currKey = null;
			try
			{
				currKey = Registry.ClassesRoot.CreateSubKey ( GetTrendReaderBaseTree () );
				if( currKey != null )
				{
					currKey.SetValue ( RegistryTitleKey.TRPublicPath.ToString(), argPath );
					success = true;
				}
			}
			catch ( Exception )
			{	
			}
			finally
			{
				if ( currKey != null )
					currKey.Close ();
			}
		}
		#endregion

		#region MISC

		/// <summary>
		/// The false argument makes callers get a compiler warning, not an error.
		/// </summary>
		[ Obsolete( "wm-2006-05-24: Use GetTrendReaderBaseTree", false ) ]
		public static string GetTRSBaseTree()
		{
			return ( @"Software\ACR Systems Inc\TrendReader Standard" );
		}

		#endregion

		#region localStorage
		/// <summary>
		/// Process-wide licence level, None until SetLevel runs; EnterSerialNumber compares new
		/// serials against it.
		/// </summary>
		private static AppModeKey AppLevel = AppModeKey.None;

		public static AppModeKey GetLevel()
		{		
			return ( AppLevel );
		}

		private static void SetLevel( AppModeKey settingLevel, bool forceUpMode )
		{
			AppLevel = settingLevel;
			// Every level change also passes forceUpMode on to Preferences.
			Preferences.ConfrimSettingsModeCheck ( forceUpMode );
		}
		#endregion

		#region Locale aware
		/// <summary>
		/// Looks up a localised string through Preferences.RM for culture Preferences.CI, and
		/// returns resourceDefault when the lookup yields null, empty or throws.
		/// </summary>
		private static string GetResource( string resourceName, string resourceDefault)
		{
			string rtn = resourceDefault;
			try
			{
				string tmpResourcedString = "";
				tmpResourcedString = Preferences.RM.GetString ( resourceName, Preferences.CI );
				if ( tmpResourcedString != null && tmpResourcedString.Length > 0 )
					rtn = tmpResourcedString;
			}
			catch ( Exception )
			{
			}
			return ( rtn );
		}
		#endregion

	}
}
