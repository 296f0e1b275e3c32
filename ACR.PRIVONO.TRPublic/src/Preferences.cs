/*
 * Reads, updates and deletes equation records held in an OLE DB database, where tbl_equlist holds
 * each equation's text and unit and tbl_equ assigns it to an equation number and channel. Most
 * lookups start with GetGenericGetEquationString, which reads the logger's resolution and builds a
 * join query. The caller then chains further queries keyed on the unit number from the first row
 * to fill in sub-unit and unit descriptions. Public methods that open a connection close it in a
 * finally block, hand exceptions to PromptErrorMsg and return false instead of rethrowing. The
 * equation info is filled field by field, so any field a method does not assign keeps whatever the
 * caller passed in.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace ACR.PRIVONO.TRPublic
{
	public partial class Preferences
	{
		/// <summary>
		/// Returns true only when the join query and all three follow-up queries (tbl_axs, tbl_sun,
		/// tbl_uni) each return a row. It returns false quietly when the join finds no rows, and
		/// returns false with an error prompt when a later lookup finds nothing.
		/// </summary>
		public bool GetEquationInfo(int LoggerType, int ChannelType, int EqnNumber, ref StruEquationInfo EquationInfo)
		{
			bool bResult = true;
			string sPassedSQLcmd = "";
			// The formatted message, carrying the equation number, becomes the exception text
			// whenever a follow-up query reads no row.
			string sPromptMsg = RM.GetString("GetEqua1", CI);
			sPromptMsg = string.Format(sPromptMsg, EqnNumber.ToString());

			// Defaults are written first so a lookup that stops partway leaves recognisable values
			// (-1 unit, channel and sub-unit; precision 2; offset 0 and scale 1). LoggerResolution
			// and EqnUnitDescription are not reset here and keep the caller's values until read.
			EquationInfo.EqnChannelType = -1;
			EquationInfo.EqnNumber = EqnNumber;
			EquationInfo.EqnFactory = true;
			EquationInfo.EqnDescription = "";
			EquationInfo.EqnUnitNumber = -1;
			EquationInfo.EqnGUID = "";
			EquationInfo.EqnSource = "";
			EquationInfo.DefSubUnit = -1;
			EquationInfo.DefPrecision = 2;
			EquationInfo.DefSubUnitDescription = "";
			EquationInfo.DefSubUnitSymbol = "";
			EquationInfo.DefSubUnitOffset = 0.0;
			EquationInfo.DefSubUnitScale = 1.0;
			// Starts at 1 and may be replaced through the ref call; the result selects which
			// tbl_axs template supplies the default sub-unit and precision.
			int iDefTemplateNumber = 1;
			GetDefaultPreferencesTemplate(ref iDefTemplateNumber);

			//2.0 Constructs the SQL command by getting Logger Resolution from Tbl_Logger
			sPassedSQLcmd = GetGenericGetEquationString(LoggerType, ChannelType, EqnNumber);

			OleDbCommand cmd = new OleDbCommand();
			cmd.Connection = OpenConnection();
			cmd.CommandText = sPassedSQLcmd;
			try
			{
				OleDbDataReader dr = cmd.ExecuteReader();
				// No matching row is not treated as an error: bResult becomes false without any
				// prompt.
				if (dr.HasRows)
				{
					// Only the first row is used. For a non-zero channel the query also matches
					// channel-0 rows, and there is no ORDER BY, so which matching row comes first
					// is left to the database.
					if (dr.Read())
					{
						EquationInfo.EqnUnitNumber = dr.GetInt32(dr.GetOrdinal("EQULIST_UNIT"));
						EquationInfo.EqnDescription = TranslateFactoryInformation(dr.GetString(dr.GetOrdinal("EQULIST_DESC")));
						// Doubled single quotes in the stored text are collapsed, e.g. "It''s"
						// becomes "It's".
						EquationInfo.EqnDescription = EquationInfo.EqnDescription.Replace("''", "'");
						EquationInfo.EqnGUID = dr.GetString(dr.GetOrdinal("EQULIST_ID"));
						EquationInfo.EqnFactory = dr.GetBoolean(dr.GetOrdinal("EQULIST_FACTORY"));
						EquationInfo.LoggerResolution = dr.GetInt32(dr.GetOrdinal("EQULIST_RES"));
						// A NULL source leaves EqnSource at the empty default set above.
						if (!dr.IsDBNull(dr.GetOrdinal("EQULIST_SOURCE")))
						{
							EquationInfo.EqnSource = dr.GetString(dr.GetOrdinal("EQULIST_SOURCE"));
							EquationInfo.EqnSource = EquationInfo.EqnSource.Replace("''", "'");
						}
						EquationInfo.EqnChannelType = dr.GetInt32(dr.GetOrdinal("EQU_CHANNEL"));
						// The stored equation number replaces the one passed in.
						EquationInfo.EqnNumber = dr.GetInt16(dr.GetOrdinal("EQU_EQUATION"));
					}
					else
					{
						throw new Exception(sPromptMsg);
					}
					// The reader must be closed before the same command and connection can run the
					// next query.
					dr.Close();
					// This query needs EqnUnitNumber from the first row, so it must come after it;
					// the template number picks the default sub-unit for that unit.
					cmd.CommandText = "SELECT tbl_axs.AXS_DEFSUBUNIT, tbl_axs.AXS_PRECISION " +
						" FROM tbl_axs " +
						" WHERE tbl_axs.AXS_TEMPLATE=" + iDefTemplateNumber +
						" AND tbl_axs.AXS_UNIT=" + EquationInfo.EqnUnitNumber;
					dr = cmd.ExecuteReader();
					if (dr.Read())
					{
						EquationInfo.DefSubUnit = dr.GetInt32(dr.GetOrdinal("AXS_DEFSUBUNIT"));
						// The int is narrowed to byte without a check, so in the default unchecked
						// context 258 becomes 2.
						EquationInfo.DefPrecision = (byte)(dr.GetInt32(dr.GetOrdinal("AXS_PRECISION")));
					}
					else
					{
						throw new Exception(sPromptMsg);
					}
					dr.Close();
					// This query is keyed on DefSubUnit from the tbl_axs query, so the three
					// follow-up queries must run in this order.
					cmd.CommandText = "SELECT tbl_sun.SUN_DESCRIPTION, tbl_sun.SUN_SYMBOL , tbl_sun.SUN_OFFSET,tbl_sun.SUN_SCALE " +
						" FROM tbl_sun " +
						" WHERE tbl_sun.SUN_UNIT=" + EquationInfo.EqnUnitNumber +
						" AND tbl_sun.SUN_SUBUNIT=" + EquationInfo.DefSubUnit;
					dr = cmd.ExecuteReader();
					if (dr.Read())
					{
						EquationInfo.DefSubUnitDescription = TranslateFactoryInformation(dr.GetString(dr.GetOrdinal("SUN_DESCRIPTION")));
						EquationInfo.DefSubUnitSymbol = TranslateFactoryInformation(dr.GetString(dr.GetOrdinal("SUN_SYMBOL")));
						EquationInfo.DefSubUnitOffset = dr.GetDouble(dr.GetOrdinal("SUN_OFFSET"));
						EquationInfo.DefSubUnitScale = dr.GetDouble(dr.GetOrdinal("SUN_SCALE"));
					}
					else
					{
						throw new Exception(sPromptMsg);
					}
					dr.Close();
					cmd.CommandText = "SELECT tbl_uni.UNI_DESCRIPTION " +
						" FROM tbl_uni " +
						" WHERE tbl_uni.UNI_UNIT=" + EquationInfo.EqnUnitNumber;
					dr = cmd.ExecuteReader();
					if (dr.Read())
					{
						EquationInfo.EqnUnitDescription = TranslateFactoryInformation(dr.GetString(dr.GetOrdinal("UNI_DESCRIPTION")));
					}
					else
					{
						throw new Exception(sPromptMsg);
					}
				}
				else
				{
					bResult = false;
				}
				dr.Close();
			}
			catch (Exception ex)
			{
				bResult = false;
				PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
			finally
			{
				// Runs on success, on the quiet false path and after an exception.
				cmd.Connection.Close();
				cmd.Dispose();
			}
			return bResult;
		}

		/// <summary>
		/// Deletes the tbl_equlist entry with the given GUID, then its tbl_equ assignments. It
		/// returns true only if both deletes remove at least one row. If the first delete removes
		/// nothing, the second is skipped.
		/// </summary>
		public bool DeleteEquation(StruEquationInfo equinfo)
		{
			bool bResult = true;

			OleDbCommand cmd = new OleDbCommand();
			cmd.Connection = OpenConnection();

			try
			{
				//2.1) DELETE Entry in equation List following ID given
				cmd.CommandText = "DELETE FROM tbl_equlist WHERE tbl_equlist.EQULIST_ID=?";
				// OLE DB binds "?" placeholders by position, not by name. This one parameter stays
				// in the collection and also fills the "?" of the second DELETE.
				cmd.Parameters.AddWithValue("@EqnGUID", equinfo.EqnGUID ?? string.Empty);
				if (cmd.ExecuteNonQuery() == 0) { bResult = false; }
				else { bResult = true; }

				// 2.2 If the source code used to be applied to tbl_EQU Delete references in tbl_EQU that it used to be assigned to
				if (bResult)
				{
					// For logger type 0, every assignment of the GUID is deleted whatever its
					// number. Other loggers restrict the delete by equation number and, unless the
					// channel is 0, also by channel.
					if (equinfo.EqnLoggerType == 0) //AC10 only support channel 0
					{
						cmd.CommandText = "DELETE FROM tbl_equ WHERE tbl_equ.EQU_EQUID=?";
					}
					else //others support channel selection
					{
						cmd.CommandText = "DELETE FROM tbl_equ WHERE tbl_equ.EQU_EQUATION=" + equinfo.EqnNumber +
							" AND tbl_equ.EQU_EQUID=?";
						if (equinfo.EqnChannelType != 0)
						{
							cmd.CommandText += " AND tbl_equ.EQU_CHANNEL=" + equinfo.EqnChannelType;
						}
					}
					// A zero count here returns false even though the tbl_equlist row above is
					// already deleted.
					if (cmd.ExecuteNonQuery() == 0)
					{
						bResult = false;
					}
					else
					{
						bResult = true;
					}
				}
			}
			catch (Exception ex)
			{
				bResult = false;
				PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
			finally
			{
				cmd.Connection.Close();
				cmd.Dispose();
			}
			return bResult;
		}


		/// <summary>
		/// Runs five single-column updates in sequence, each only if the previous one changed at
		/// least one row. It stops and returns false at the first update that changes nothing.
		/// Updates already executed stay in place. Returns false without opening a connection if
		/// GetLoggerResolution fails.
		/// </summary>
		public bool UpdateEquation(StruEquationInfo EqnInfo)
		{
			bool bResult = true;
			// The resolution written to EQULIST_RES comes from the logger type through this ref
			// call, not from the value the caller passed in.
			if (GetLoggerResolution(EqnInfo.EqnLoggerType, ref EqnInfo.LoggerResolution))
			{
				OleDbCommand cmd = new OleDbCommand();
				cmd.Connection = OpenConnection();
				try
				{
					cmd.CommandText = "UPDATE tbl_equlist SET tbl_equlist.EQULIST_SOURCE=? WHERE tbl_equlist.EQULIST_ID=?";
					cmd.Parameters.AddWithValue("@EqnSource", EqnInfo.EqnSource ?? string.Empty);
					cmd.Parameters.AddWithValue("@EqnGUID", EqnInfo.EqnGUID ?? string.Empty);
					if (cmd.ExecuteNonQuery() == 0)
					{ bResult = false; }
					else { bResult = true; }
					if (bResult)
					{
						cmd.CommandText = "UPDATE tbl_equlist SET tbl_equlist.EQULIST_RES=" + EqnInfo.LoggerResolution +
							" WHERE tbl_equlist.EQULIST_ID=?";
						// The collection is cleared because positional binding would otherwise
						// pair the leftover source and GUID values with this command's single
						// placeholder.
						cmd.Parameters.Clear();
						cmd.Parameters.AddWithValue("@EqnGUID", EqnInfo.EqnGUID ?? string.Empty);
						if (cmd.ExecuteNonQuery() == 0)
						{ bResult = false; }
						else { bResult = true; }
						if (bResult)
						{
							cmd.CommandText = "UPDATE tbl_equlist SET tbl_equlist.EQULIST_DESC=? WHERE tbl_equlist.EQULIST_ID=?";
							cmd.Parameters.Clear();
							cmd.Parameters.AddWithValue("@EqnDescription", EqnInfo.EqnDescription ?? string.Empty);
							cmd.Parameters.AddWithValue("@EqnGUID", EqnInfo.EqnGUID ?? string.Empty);
							if (cmd.ExecuteNonQuery() == 0)
							{ bResult = false; }
							else { bResult = true; }
							if (bResult)
							{
								// Sets the channel on every tbl_equ row assigned to this GUID, not
								// on one equation number.
								cmd.CommandText = "UPDATE tbl_equ SET tbl_equ.EQU_CHANNEL=" + EqnInfo.EqnChannelType +
									" WHERE tbl_equ.EQU_EQUID=?";
								cmd.Parameters.Clear();
								cmd.Parameters.AddWithValue("@EqnGUID", EqnInfo.EqnGUID ?? string.Empty);
								if (cmd.ExecuteNonQuery() == 0)
								{ bResult = false; }
								else { bResult = true; }
								if (bResult)
								{
									// Parameters are not cleared here; the GUID added for the
									// channel update still binds this statement's single
									// placeholder.
									cmd.CommandText = "UPDATE tbl_equ SET tbl_equ.EQU_EQUATION=" + EqnInfo.EqnNumber +
															" WHERE tbl_equ.EQU_EQUID=?";
									if (cmd.ExecuteNonQuery() == 0)
									{ bResult = false; }
									else { bResult = true; }
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					bResult = false;
					PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
				}
				finally
				{
					cmd.Connection.Close();
					cmd.Dispose();
				}
			}
			else
			{
				bResult = false;
			}
			return bResult;
		}

		/// <summary>
		/// Writes source, description, factory flag, unit and resolution of one tbl_equlist row in
		/// a single UPDATE. It returns true only if a row with the GUID was changed. The four
		/// AddWithValue calls must stay in the same order as the "?" marks in the statement.
		/// </summary>
		public bool UpdateEquListEntry(StruEquationInfo equinfo)
		{
			bool bResult = true;

			OleDbCommand cmd = new OleDbCommand();
			cmd.Connection = OpenConnection();
			cmd.CommandText = "UPDATE tbl_equlist " +
				" SET tbl_equlist.EQULIST_SOURCE=?, " +
				" tbl_equlist.EQULIST_DESC=?, " +
				" tbl_equlist.EQULIST_FACTORY=?, " +
				" tbl_equlist.EQULIST_UNIT=" + equinfo.EqnUnitNumber + ", " +
				" tbl_equlist.EQULIST_RES=" + equinfo.LoggerResolution +
				" WHERE tbl_equlist.EQULIST_ID=?";
			cmd.Parameters.AddWithValue("@EqnSource", equinfo.EqnSource ?? string.Empty);
			cmd.Parameters.AddWithValue("@EqnDescription", equinfo.EqnDescription ?? string.Empty);
			cmd.Parameters.AddWithValue("@EqnFactory", equinfo.EqnFactory);
			cmd.Parameters.AddWithValue("@EqnGUID", equinfo.EqnGUID ?? string.Empty);
			try
			{
				if (cmd.ExecuteNonQuery() == 0)
				{
					bResult = false;
				}
				else
				{
					bResult = true;
				}
			}
			catch (Exception ex)
			{
				bResult = false;
				PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);

			}
			finally
			{
				cmd.Connection.Close();
				cmd.Dispose();
			}
			return bResult;
		}

		/// <summary>
		/// Builds the equation-lookup join for a logger type, channel and equation number. It
		/// returns an empty string when tbl_logger has no row for the logger. It has no try block
		/// and is called before the callers' try blocks, so its exceptions reach whoever called the
		/// public method.
		/// </summary>
		private string GetGenericGetEquationString(int LoggerType, int ChannelType, int EqnNumber)
		{
			int iLoggerRes = int.MinValue;
			string sPassedSQLcmd = "";
			OleDbCommand cmd1 = new OleDbCommand();
			cmd1.Connection = OpenConnection();
			cmd1.CommandText = "SELECT tbl_logger.LOGGER_RES FROM tbl_logger WHERE tbl_logger.LOGGER_ID=" + LoggerType;
			OleDbDataReader dr1 = cmd1.ExecuteReader();
			if (dr1.HasRows)
			{
				if (dr1.Read())
				{
					iLoggerRes = dr1.GetInt32(dr1.GetOrdinal("LOGGER_RES"));
				}
			}
			dr1.Close();
			cmd1.Connection.Close();
			cmd1.Dispose();
			// int.MinValue serves as a not-found marker, since any LOGGER_RES value read replaces
			// it.
			if (iLoggerRes == int.MinValue) //if it's still unassigned, then return empty string
			{
				return sPassedSQLcmd;
			}
			// Logger 0 ignores both the resolution just read and ChannelType; it always matches
			// resolution 0 and channel 0.
			if (LoggerType == 0)//Logger ID=0 is AC 10
			{
				sPassedSQLcmd = "SELECT tbl_equlist.EQULIST_ID,tbl_equlist.EQULIST_RES, tbl_equlist.EQULIST_SOURCE, tbl_equlist.EQULIST_DESC, "
				+ "tbl_equlist.EQULIST_UNIT "
				+ ",tbl_equlist.EQULIST_FACTORY, tbl_equ.EQU_CHANNEL, tbl_equ.EQU_EQUATION "
				+ "FROM tbl_equlist INNER JOIN tbl_equ ON tbl_equlist.EQULIST_ID = tbl_equ.EQU_EQUID "
				+ " WHERE tbl_equlist.EQULIST_RES=0 "
				+ " AND tbl_equ.EQU_CHANNEL=0 "
				+ " AND tbl_equ.EQU_EQUATION=" + EqnNumber;
			}
			else //TSM400 and TSM800 Series
			{
				// Channel 0 adds no channel condition, so an equation assigned to any channel at
				// this resolution can match.
				if (ChannelType == 0) //If the channel type searched is 0, search for the resolution. The application will determine whether this equation is constant resolution or variable by itself.
				{
					sPassedSQLcmd = "SELECT tbl_equlist.EQULIST_ID,tbl_equlist.EQULIST_RES, tbl_equlist.EQULIST_SOURCE, tbl_equlist.EQULIST_DESC, "
					+ "tbl_equlist.EQULIST_UNIT "
					+ ",tbl_equlist.EQULIST_FACTORY, tbl_equ.EQU_CHANNEL, tbl_equ.EQU_EQUATION "
					+ "FROM tbl_equlist INNER JOIN tbl_equ ON tbl_equlist.EQULIST_ID = tbl_equ.EQU_EQUID "
					+ " WHERE tbl_equlist.EQULIST_RES=" + iLoggerRes
					+ " AND tbl_equ.EQU_EQUATION=" + EqnNumber;
				}
				//For the single channel equations and the common (equation executes on every channel), search based on channel type. 
				else
				{
					// For example, ChannelType 3 matches rows on channel 3 or channel 0, so an
					// equation stored for all channels is also found.
					sPassedSQLcmd = "SELECT tbl_equlist.EQULIST_ID,tbl_equlist.EQULIST_RES, tbl_equlist.EQULIST_SOURCE, tbl_equlist.EQULIST_DESC, "
					+ "tbl_equlist.EQULIST_UNIT "
					+ ",tbl_equlist.EQULIST_FACTORY, tbl_equ.EQU_CHANNEL, tbl_equ.EQU_EQUATION "
					+ "FROM tbl_equlist INNER JOIN tbl_equ ON tbl_equlist.EQULIST_ID = tbl_equ.EQU_EQUID "
					+ " WHERE tbl_equlist.EQULIST_RES=" + iLoggerRes
					+ " AND (tbl_equ.EQU_CHANNEL=" + ChannelType
					+ " OR tbl_equ.EQU_CHANNEL=0)"
					+ " AND tbl_equ.EQU_EQUATION=" + EqnNumber;
				}
			}

			return sPassedSQLcmd;
		}

		/// <summary>
		/// Like GetEquationInfo but without the tbl_axs step: the sub-unit is fixed at 1 and the
		/// precision stays 2. It also sets EqnLoggerType and trims the source. EqnUnitNumber,
		/// EqnChannelType and the sub-unit descriptions are not given defaults here.
		/// </summary>
		public bool GetEquationInfoWithoutAxis(int LoggerType, int ChannelType, int EqnNumber, ref StruEquationInfo EquationInfo)
		{
			string sPassedSQLcmd = "";
			string sPromptMsg = RM.GetString("GetEqua1", CI);
			sPromptMsg = string.Format(sPromptMsg, EqnNumber.ToString());

			bool result = true;

			EquationInfo.EqnLoggerType = LoggerType;
			EquationInfo.EqnNumber = EqnNumber;
			EquationInfo.EqnFactory = true;
			EquationInfo.EqnDescription = "";
			EquationInfo.EqnGUID = "";
			EquationInfo.EqnSource = "";
			EquationInfo.DefPrecision = 2; //set it to 2, within the application; however, in downloading and unit conversion unit does not specify precision. Precision assignment is unnecessary and wasteful.
			EquationInfo.DefSubUnitOffset = 0.0;
			EquationInfo.DefSubUnitScale = 1.0;



			//2.0 Constructs the SQL command by getting Logger Resolution from Tbl_Logger
			sPassedSQLcmd = GetGenericGetEquationString(LoggerType, ChannelType, EqnNumber);

			OleDbCommand cmd = new OleDbCommand();
			cmd.Connection = OpenConnection();
			cmd.CommandText = sPassedSQLcmd;
			try
			{
				OleDbDataReader dr = cmd.ExecuteReader();
				if (dr.HasRows)
				{
					//2.3    Execute command--no default axis assumption in this function
					if (dr.Read())
					{
						// The equation number is kept as passed rather than read from
						// EQU_EQUATION.
						EquationInfo.EqnNumber = EqnNumber;
						EquationInfo.LoggerResolution = dr.GetInt32(dr.GetOrdinal("EQULIST_RES"));
						EquationInfo.EqnUnitNumber = dr.GetInt32(dr.GetOrdinal("EQULIST_UNIT"));
						EquationInfo.EqnDescription = TranslateFactoryInformation(dr.GetString(dr.GetOrdinal("EQULIST_DESC")));
						EquationInfo.EqnDescription = EquationInfo.EqnDescription.Replace("''", "'");
						EquationInfo.EqnGUID = dr.GetString(dr.GetOrdinal("EQULIST_ID"));
						EquationInfo.EqnFactory = dr.GetBoolean(dr.GetOrdinal("EQULIST_FACTORY"));
						if (!dr.IsDBNull(dr.GetOrdinal("EQULIST_SOURCE")))
						{
							EquationInfo.EqnSource = dr.GetString(dr.GetOrdinal("EQULIST_SOURCE")).Trim();
							EquationInfo.EqnSource = EquationInfo.EqnSource.Replace("''", "'");
						}
						EquationInfo.EqnChannelType = dr.GetInt32(dr.GetOrdinal("EQU_CHANNEL"));
					}
					else
					{
						throw new Exception(sPromptMsg);
					}
					dr.Close();
					// With no template lookup, sub-unit 1 of the equation's unit supplies the
					// description, symbol, offset and scale; if that unit has no sub-unit 1, the
					// lookup fails with the prompt message.
					EquationInfo.DefSubUnit = 1;//Assume default subunit = 1
					cmd.CommandText = "SELECT tbl_sun.SUN_DESCRIPTION, tbl_sun.SUN_SYMBOL , tbl_sun.SUN_OFFSET,tbl_sun.SUN_SCALE " +
						" FROM tbl_sun " +
						" WHERE tbl_sun.SUN_UNIT=" + EquationInfo.EqnUnitNumber +
						" AND tbl_sun.SUN_SUBUNIT=" + EquationInfo.DefSubUnit;
					dr = cmd.ExecuteReader();
					if (dr.Read())
					{

						EquationInfo.DefSubUnitDescription = TranslateFactoryInformation(dr.GetString(dr.GetOrdinal("SUN_DESCRIPTION")));
						EquationInfo.DefSubUnitSymbol = TranslateFactoryInformation(dr.GetString(dr.GetOrdinal("SUN_SYMBOL")));
						EquationInfo.DefSubUnitOffset = dr.GetDouble(dr.GetOrdinal("SUN_OFFSET"));
						EquationInfo.DefSubUnitScale = dr.GetDouble(dr.GetOrdinal("SUN_SCALE"));
					}
					else
					{
						throw new Exception(sPromptMsg);
					}
					dr.Close();
					cmd.CommandText = "SELECT tbl_uni.UNI_DESCRIPTION " +
						" FROM tbl_uni " +
						" WHERE tbl_uni.UNI_UNIT=" + EquationInfo.EqnUnitNumber;
					dr = cmd.ExecuteReader();
					if (dr.Read())
					{


						EquationInfo.EqnUnitDescription = TranslateFactoryInformation(dr.GetString(dr.GetOrdinal("UNI_DESCRIPTION")));
					}
					else
					{
						throw new Exception(sPromptMsg);
					}
				}
				else
				{
					result = false;
				}

				dr.Close();
			}
			catch (Exception ex)
			{
				result = false;
				PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
			finally
			{
				cmd.Connection.Close();
				cmd.Dispose();
			}
			return result;

		}

		/// <summary>
		/// Looks up by resolution and equation number only, with no channel condition and no
		/// special case for logger 0. It returns false without a prompt if the resolution cannot be
		/// read. No fields are preset, so unread fields keep the caller's values, and EqnNumber and
		/// EqnLoggerType are never set.
		/// </summary>
		public bool GetEquationInfoWithoutAxis(int LoggerType, int EqnNumber, ref StruEquationInfo EquationInfo)
		{
			string sPromptMsg = RM.GetString("GetEqua1", CI);
			sPromptMsg = string.Format(sPromptMsg, EqnNumber.ToString());
			int iLoggerResolution = 0;
			if (!GetLoggerResolution(LoggerType, ref iLoggerResolution))
			{
				return false;
			}
			bool result = true;

			OleDbCommand cmd = new OleDbCommand();
			cmd.Connection = OpenConnection();
			// With several channel assignments for the same number and resolution, only the first
			// row returned is used below.
			cmd.CommandText = "SELECT tbl_equlist.EQULIST_ID,tbl_equlist.EQULIST_RES, tbl_equlist.EQULIST_SOURCE, tbl_equlist.EQULIST_DESC, "
				+ "tbl_equlist.EQULIST_UNIT "
				+ ",tbl_equlist.EQULIST_FACTORY, tbl_equ.EQU_CHANNEL, tbl_equ.EQU_EQUATION "
				+ "FROM tbl_equlist INNER JOIN tbl_equ ON tbl_equlist.EQULIST_ID = tbl_equ.EQU_EQUID "
				+ " WHERE tbl_equlist.EQULIST_RES=" + iLoggerResolution
				+ " AND tbl_equ.EQU_EQUATION=" + EqnNumber;
			try
			{
				OleDbDataReader dr = cmd.ExecuteReader();
				if (dr.HasRows)
				{
					//2.3    Execute command--no default axis assumption in this function
					if (dr.Read())
					{
						EquationInfo.LoggerResolution = dr.GetInt32(dr.GetOrdinal("EQULIST_RES"));
						EquationInfo.EqnUnitNumber = dr.GetInt32(dr.GetOrdinal("EQULIST_UNIT"));
						EquationInfo.EqnDescription = TranslateFactoryInformation(dr.GetString(dr.GetOrdinal("EQULIST_DESC")));
						EquationInfo.EqnDescription = EquationInfo.EqnDescription.Replace("''", "'");
						EquationInfo.EqnGUID = dr.GetString(dr.GetOrdinal("EQULIST_ID"));
						EquationInfo.EqnFactory = dr.GetBoolean(dr.GetOrdinal("EQULIST_FACTORY"));
						if (!dr.IsDBNull(dr.GetOrdinal("EQULIST_SOURCE")))
						{
							EquationInfo.EqnSource = dr.GetString(dr.GetOrdinal("EQULIST_SOURCE")).Trim();
							EquationInfo.EqnSource = EquationInfo.EqnSource.Replace("''", "'");
						}
						EquationInfo.EqnChannelType = dr.GetInt32(dr.GetOrdinal("EQU_CHANNEL"));
					}
					else
					{
						throw new Exception(sPromptMsg);
					}
					dr.Close();
					EquationInfo.DefSubUnit = 1;//Assume default subunit = 1
					cmd.CommandText = "SELECT tbl_sun.SUN_DESCRIPTION, tbl_sun.SUN_SYMBOL , tbl_sun.SUN_OFFSET,tbl_sun.SUN_SCALE " +
						" FROM tbl_sun " +
						" WHERE tbl_sun.SUN_UNIT=" + EquationInfo.EqnUnitNumber +
						" AND tbl_sun.SUN_SUBUNIT=" + EquationInfo.DefSubUnit;
					dr = cmd.ExecuteReader();
					if (dr.Read())
					{

						EquationInfo.DefSubUnitDescription = TranslateFactoryInformation(dr.GetString(dr.GetOrdinal("SUN_DESCRIPTION")));
						EquationInfo.DefSubUnitSymbol = TranslateFactoryInformation(dr.GetString(dr.GetOrdinal("SUN_SYMBOL")));
						EquationInfo.DefSubUnitOffset = dr.GetDouble(dr.GetOrdinal("SUN_OFFSET"));
						EquationInfo.DefSubUnitScale = dr.GetDouble(dr.GetOrdinal("SUN_SCALE"));
					}
					else
					{
						throw new Exception(sPromptMsg);
					}
					dr.Close();
					cmd.CommandText = "SELECT tbl_uni.UNI_DESCRIPTION " +
						" FROM tbl_uni " +
						" WHERE tbl_uni.UNI_UNIT=" + EquationInfo.EqnUnitNumber;
					dr = cmd.ExecuteReader();
					if (dr.Read())
					{


						EquationInfo.EqnUnitDescription = TranslateFactoryInformation(dr.GetString(dr.GetOrdinal("UNI_DESCRIPTION")));
					}
					else
					{
						throw new Exception(sPromptMsg);
					}
				}
				else
				{
					result = false;
				}

				dr.Close();
			}
			catch (Exception ex)
			{
				result = false;
				PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
			finally
			{
				cmd.Connection.Close();
				cmd.Dispose();
			}
			return result;

		}


		/// <summary>
		/// Reads one tbl_equlist row by GUID into EquationInfo and returns true only if a row was
		/// read. Nothing is preset, so on no match or on an error the struct is left unchanged.
		/// Unlike the other readers, this one does not collapse doubled quotes in the description
		/// or source.
		/// </summary>
		public bool GetEquationSourceShort(string GUID, ref StruEquationInfo EquationInfo)
		{
			bool found = false;

			OleDbCommand cmd = new OleDbCommand();
			cmd.Connection = OpenConnection();
			cmd.CommandText = "SELECT * FROM tbl_equlist WHERE tbl_equlist.EQULIST_ID=?";
			cmd.Parameters.AddWithValue("@GUID", GUID ?? string.Empty);

			try
			{
				OleDbDataReader dr = cmd.ExecuteReader();

				if (dr.Read())
				{
					EquationInfo.EqnGUID = dr.GetString(dr.GetOrdinal("EQULIST_ID"));
					EquationInfo.EqnFactory = dr.GetBoolean(dr.GetOrdinal("EQULIST_FACTORY"));
					EquationInfo.EqnDescription = TranslateFactoryInformation(dr.GetString(dr.GetOrdinal("EQULIST_DESC")));
					EquationInfo.EqnUnitNumber = dr.GetInt32(dr.GetOrdinal("EQULIST_UNIT"));
					EquationInfo.LoggerResolution = dr.GetInt32(dr.GetOrdinal("EQULIST_RES"));
					// The source is trimmed only when not NULL; a NULL source leaves the caller's
					// EqnSource untouched.
					if (!dr.IsDBNull(dr.GetOrdinal("EQULIST_SOURCE"))) { EquationInfo.EqnSource = dr.GetString(dr.GetOrdinal("EQULIST_SOURCE")).Trim(); }
					found = true;
				}
				dr.Close();
			}
			catch (Exception ex)
			{
				PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
			finally
			{
				cmd.Connection.Close();
				cmd.Dispose();
			}
			return found;
		}
	}
}
