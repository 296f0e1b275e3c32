/*
 * Holds the configuration and current raw and engineering values of one logger channel as a set of
 * virtual properties, each backed by a protected field that derived channel classes can override.
 * The four calibration properties do not touch their fields directly. They go through
 * GetCalibrationValue and SetCalibrationValue, which choose a field by ChannelCalibrationKey, so
 * overriding that pair changes all four properties at once. Alarm state and range/gain settings
 * live in separate objects reached through ChannelAlarm and RangeGainMapping, and
 * ReinitializeRangeGainMapping builds the latter with a reference back to this channel. Error
 * paths report through PrefsSingleton.PromptErrorMsg, tagged with the ExcptInfo suffix that names
 * the logger and channel number.
 */
using System;
using System.Collections.Specialized;
using System.Reflection;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;
using static ACR.PRIVONO.TRPublic.Preferences;

namespace ACR.PRIVONO.TRDrivers
{
	/// <summary>
	/// Base class for all PRIVONO channel/sensor function, it define some public common attribute/method
	/// for all derived channel class.
	/// </summary>
	public class  BaseChannel
	{
		/// <summary>
		/// Both equation-info objects are public fields created at construction rather than
		/// properties, so derived classes cannot override them and they change only by direct
		/// assignment.
		/// </summary>
		public StruEquationInfo						EquInfoSys  = new StruEquationInfo();
		public StruShortEquationInfo				EquInfoLg   = new StruShortEquationInfo();
		
		/// <summary>
		/// Stays null until a caller assigns AvailableEquationList; nothing in this class fills it.
		/// </summary>
		protected ListDictionary					m_AvailableEquationList		= null;

		/// <summary>
		/// Null when the parameterless constructor is used, in which case ExcptInfo falls back to
		/// its placeholder text.
		/// </summary>
		protected BaseLogger						m_BLogger					= null;

		/// <summary>
		/// The four calibration fields are read and written only through the key switch in
		/// GetCalibrationValue and SetCalibrationValue. A derived class that overrides those
		/// methods can therefore leave these fields unused.
		/// </summary>
		protected double							m_CalibrationExt			= 0.0;
		protected double							m_CalibrationHigh			= 0.0;
		protected double							m_CalibrationLow			= 0.0;
		protected double							m_CalibrationMid			= 0.0;
		protected string							m_CalibrationText			= string.Empty;
		/// <summary>
		/// Null by default; no constructor here creates an alarm object, so callers must check for
		/// null or assign one first.
		/// </summary>
		protected BaseChannelAlarm					m_ChannelAlarm				= null;
		protected ushort							m_ChannelFlag				= 0;
		/// <summary>
		/// The enum-typed fields start at the zero value of their enum, whether or not that value
		/// is a named member.
		/// </summary>
		protected ChannelConfigurableTypeKey		m_ChannelConfigurableType	= 0;
		protected int								m_ChannelNumber				= 0;
		protected ChannelSourceTypeKey				m_ChannelSourceType			= 0;
		protected ChannelTypeKey					m_ChannelType				= 0;
		protected string							m_ChannelTypeDescription	= string.Empty;
		protected int								m_CompensateChannel			= 0;
		protected double							m_CompensateEngValue		= 0.0;
		protected ushort							m_CompensateRawValue		= 0;
		protected ushort							m_CustomEquationLength		= 0;
		protected string							m_Description				= string.Empty;
		protected ushort							m_DigPot					= 0;
		protected string							m_EngString					= string.Empty;
		protected double							m_EngValue					= 0.0;
		protected byte								m_Equation					= 0;
		protected string							m_EquationDescription		= string.Empty;
		protected double							m_FactSpan					= 0.0;
		protected double							m_FactZero					= 0.0;
		protected bool								m_IsActive					= false;
		protected bool								m_IsCustomEqn				= false;
		protected bool								m_IsSpanning				= false;
		protected bool								m_IsSpotRead				= false;
		/// <summary>
		/// Null until ReinitializeRangeGainMapping or the RangeGainMapping setter supplies one.
		/// </summary>
		protected BaseRangeGainMapping				m_RangeGainMapping			= null;
		protected ushort							m_RawValue					= 0;
		protected ushort							m_ResolutionMask			= 0;
		protected double							m_UnitSpan					= 0.0;
		protected string							m_UnitStr					= string.Empty;
		protected double							m_UnitZero					= 0.0;
		protected double							m_ValueMax					= 0.0;
		protected double							m_ValueMin					= 0.0;

		/// <summary>
		/// Leaves BLogger null; set it before relying on ExcptInfo for meaningful error text.
		/// </summary>
		public BaseChannel()
		{
			
		}

		/// <summary>
		/// The logger is stored as given, with no null check.
		/// </summary>
		public BaseChannel(BaseLogger argBLogger)
		{
			this.m_BLogger				= argBLogger;
		}

		public virtual ListDictionary AvailableEquationList
		{
			get
			{
				return					this.m_AvailableEquationList;
			}

			set
			{
				this.m_AvailableEquationList = value;
			}
		}

		public virtual BaseLogger BLogger
		{
			get
			{
				return					this.m_BLogger;
			}

			set
			{
				this.m_BLogger			= value;
			}
		}

		/// <summary>
		/// Gets or sets the external calibration value.
		/// </summary>
		public virtual double CalibrationExt
		{
			// Reads through the virtual GetCalibrationValue rather than the field, so a derived
			// override of that method also governs this property; the same holds for the other
			// three calibration properties and their setters.
			get
			{
				return					GetCalibrationValue(ChannelCalibrationKey.CalibrationExt);
			}

			set
			{
				SetCalibrationValue(value, ChannelCalibrationKey.CalibrationExt);
			}
		}

		/// <summary>
		/// Gets or sets the high calibration value.
		/// </summary>
		public virtual double CalibrationHigh
		{
			get
			{
				return					GetCalibrationValue(ChannelCalibrationKey.CalibrationHigh);
			}

			set
			{
				// Example: setting CalibrationHigh to 5.0 calls SetCalibrationValue(5.0,
				// CalibrationHigh), which stores 5.0 in the high field. A later read of
				// CalibrationHigh returns 5.0 through the matching switch case in
				// GetCalibrationValue.
				SetCalibrationValue(value, ChannelCalibrationKey.CalibrationHigh);
			}
		}

		/// <summary>
		/// Gets or sets the low calibration value.
		/// </summary>
		public virtual double CalibrationLow
		{
			get
			{
				return					GetCalibrationValue(ChannelCalibrationKey.CalibrationLow);
			}

			set
			{
				SetCalibrationValue(value, ChannelCalibrationKey.CalibrationLow);
			}
		}

		/// <summary>
		/// Gets or sets the middle calibration value.
		/// </summary>
		public virtual double CalibrationMid
		{
			get
			{
				return					GetCalibrationValue(ChannelCalibrationKey.CalibrationMid);
			}

			set
			{
				SetCalibrationValue(value, ChannelCalibrationKey.CalibrationMid);
			}
		}

		/// <summary>
		/// Gets or sets the calibration text.
		/// </summary>
		public virtual string CalibrationText
		{
			get
			{
				return					this.m_CalibrationText;
			}

			set
			{
				this.m_CalibrationText = value;
			}
		}

		public virtual BaseChannelAlarm ChannelAlarm
		{
			get
			{
				return					this.m_ChannelAlarm;
			}

			set
			{
				this.m_ChannelAlarm		= value;
			}
		}

		public virtual ushort ChannelFlag
		{
			get
			{
				return					this.m_ChannelFlag;
			}

			set
			{
				this.m_ChannelFlag		= value;
			}
		}

		public virtual ChannelConfigurableTypeKey ChannelConfigurableType
		{
			get
			{
				return					this.m_ChannelConfigurableType;
			}

			set
			{
				this.m_ChannelConfigurableType = value;
			}
		}

		public virtual int ChannelNumber
		{
			get
			{
				return					this.m_ChannelNumber;
			}

			set
			{
				this.m_ChannelNumber	= value;
			}
		}

		public virtual ChannelSourceTypeKey ChannelSourceType
		{
			get
			{
				return					this.m_ChannelSourceType;
			}

			set
			{
				this.m_ChannelSourceType = value;
			}
		}

		public virtual ChannelTypeKey ChannelType
		{
			get
			{
				return					this.m_ChannelType;
			}

			set
			{
				this.m_ChannelType		= value;
			}
		}

		public virtual string ChannelTypeDescription
		{
			get
			{
				return					this.m_ChannelTypeDescription;
			}

			set
			{
				this.m_ChannelTypeDescription = value;
			}
		}

		public virtual int CompensateChannel
		{
			get
			{
				return					this.m_CompensateChannel;
			}

			set
			{
				this.m_CompensateChannel = value;
			}
		}

		public virtual double CompensateEngValue
		{
			get
			{
				return					this.m_CompensateEngValue;
			}

			set
			{
				this.m_CompensateEngValue = value;
			}
		}

		public virtual ushort CompensateRawValue
		{
			get
			{
				return					this.m_CompensateRawValue;
			}

			set
			{
				this.m_CompensateRawValue	= value;
			}
		}

		public virtual ushort CustomEquationLength
		{
			get
			{
				return					this.m_CustomEquationLength;
			}

			set
			{
				this.m_CustomEquationLength	= value;
			}
		}

		public virtual string Description
		{
			get
			{
				return					this.m_Description;
			}

			set
			{
				this.m_Description		= value;
			}
		}

		public virtual ushort DigPot
		{
			get
			{
				return					this.m_DigPot;
			}

			set
			{
				this.m_DigPot			= value;
			}
		}

		public virtual string EngString
		{
			get
			{
				return					this.m_EngString;
			}

			set
			{
				this.m_EngString		= value;
			}
		}
		
		/// <summary>
		/// Plain storage: nothing in this class derives EngValue from RawValue or the calibration
		/// values, so keeping them consistent is up to the caller or a derived class.
		/// </summary>
		public virtual double EngValue
		{
			get
			{
				return					this.m_EngValue;
			}

			set
			{
				this.m_EngValue			= value;
			}
		}

		public virtual byte Equation
		{
			get
			{
				return					this.m_Equation;
			}

			set
			{
				this.m_Equation			= value;
			}
		}

		public virtual string EquationDescription
		{
			get
			{
				return					this.m_EquationDescription;
			}

			set
			{
				this.m_EquationDescription = value;
			}
		}

		/// <summary>
		/// Builds a suffix for error messages in the form " (LoggerName(ChannelNumber))". For
		/// example, logger name L1 and channel 3 give " (L1(3))".
		/// </summary>
		public virtual string ExcptInfo 
		{
			get 
			{
				string					strRet;

				try 
				{
					strRet				= " (" + 
										  this.BLogger.LoggerName + 
										  "(" + 
										  this.ChannelNumber + 
										  "))";
				}
				catch(Exception)
				{
					// Reached when BLogger is null, because reading LoggerName then throws. The
					// placeholder lets error reporting still build its message without this
					// property throwing.
					strRet				= " (())";
				}

				return					strRet;
			}
		}

		public virtual double FactSpan
		{
			get
			{
				return					this.m_FactSpan;
			}

			set
			{
				this.m_FactSpan			= value;
			}
		}

		public virtual double FactZero
		{
			get
			{
				return					this.m_FactZero;
			}

			set
			{
				this.m_FactZero			= value;
			}

		}

		public virtual bool IsActive
		{
			get
			{
				return					this.m_IsActive;
			}

			set
			{
				this.m_IsActive			= value;
			}
		}

		public virtual bool IsCustomEqn
		{
			get
			{
				return					this.m_IsCustomEqn;
			}

			set
			{
				this.m_IsCustomEqn		= value;
			}
		}

		public virtual bool IsSpanning
		{
			get
			{
				return					this.m_IsSpanning;
			}

			set
			{
				this.m_IsSpanning		= value;
			}
		}

		public virtual bool IsSpotRead
		{
			get
			{
				return					this.m_IsSpotRead;
			}

			set
			{
				this.m_IsSpotRead		= value;
			}
		}

		public virtual BaseRangeGainMapping RangeGainMapping
		{
			get
			{
				return					this.m_RangeGainMapping;
			}

			set
			{
				this.m_RangeGainMapping	= value;
			}
		}

		public virtual ushort RawValue
		{
			get
			{
				return					this.m_RawValue;
			}

			set
			{
				this.m_RawValue			= value;
			}
		}
	
		public virtual ushort ResolutionMask
		{
			get {
				return					this.m_ResolutionMask;
			}

			set {
				this.m_ResolutionMask	= value;
			}
		}

		public virtual double UnitSpan
		{
			get
			{
				return					this.m_UnitSpan;
			}

			set
			{
				this.m_UnitSpan			= value;
			}
		}

		public virtual string UnitStr
		{
			get
			{
				return					this.m_UnitStr;
			}

			set
			{
				this.m_UnitStr			= value;
			}
		}

		public virtual double UnitZero
		{
			get
			{
				return					this.m_UnitZero;
			}

			set
			{
				this.m_UnitZero			= value;
			}
		}

		public virtual double ValueMax
		{
			get
			{
				return					this.m_ValueMax;
			}

			set
			{
				this.m_ValueMax			= value;
			}
		}

		public virtual double ValueMin
		{
			get
			{
				return					this.m_ValueMin;
			}

			set
			{
				this.m_ValueMin			= value;
			}
		}

		/// <summary>
		/// Provide the ability to call a specific calibration value. With the calibration value
		/// type indicator, to call the proper calibration value from the object.
		/// </summary>
		/// <param name="argCalibrationType">Calibration Value Type</param>
		public virtual double GetCalibrationValue(ChannelCalibrationKey argCalibrationType) 
		{
			
			// Returned unchanged when argCalibrationType matches none of the four cases, so an
			// unknown key reads as 0.0 rather than raising an error.
			double					dblRet				= 0.0;

			try 
			{
				switch(argCalibrationType) 
				{
					case ChannelCalibrationKey.CalibrationLow :
					{
						dblRet		= this.m_CalibrationLow;
						break;
					}
					case ChannelCalibrationKey.CalibrationMid :
					{
						dblRet		= this.m_CalibrationMid;
						break;
					}
					case ChannelCalibrationKey.CalibrationHigh :
					{
						dblRet		= this.m_CalibrationHigh;
						break;
					}
					case ChannelCalibrationKey.CalibrationExt :
					{
						dblRet		= this.m_CalibrationExt;
						break;
					}
				} // End of "switch(argCalibrationType)"...
			}
			catch(Exception e)
			{
				// Any exception is reported with this method's name plus the channel suffix. The
				// method still returns dblRet, which is 0.0 unless a case had already assigned it.
				PrefsSingleton.PromptErrorMsg(e, MethodBase.GetCurrentMethod().Name + this.ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.OutputDebugString, true, false);
			}

			return					dblRet;
		}

		/// <summary>
		/// Provide the ability to call a specific calibration value. With the calibration value
		/// type indicator, to call the proper calibration value from the object.
		/// </summary>
		/// <param name="argValue">Value</param>
		/// <param name="argCalibrationType">Calibration Value Type</param>
		public virtual void SetCalibrationValue(double argValue, ChannelCalibrationKey argCalibrationType) 
		{
			try 
			{
				// A key outside the four cases falls through the switch, and the value is dropped
				// without any report.
				switch(argCalibrationType) 
				{
					case ChannelCalibrationKey.CalibrationLow :
					{
						this.m_CalibrationLow = argValue;
						break;
					}
					case ChannelCalibrationKey.CalibrationMid :
					{
						this.m_CalibrationMid = argValue;
						break;
					}
					case ChannelCalibrationKey.CalibrationHigh :
					{
						this.m_CalibrationHigh = argValue;
						break;
					}
					case ChannelCalibrationKey.CalibrationExt :
					{
						this.m_CalibrationExt = argValue;
						break;
					}
				} // End of "switch(argCalibrationType)"...
			}
			catch(Exception e)
			{
				// Reported the same way as in GetCalibrationValue; the stored calibration values
				// stay as they were.
				PrefsSingleton.PromptErrorMsg(e, MethodBase.GetCurrentMethod().Name + this.ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.OutputDebugString, true, false);
			}		
		}

		/// <summary>
		/// Discards any existing mapping and installs a fresh one whose fields are all zero, false
		/// or empty and whose BChannel points back at this channel, so earlier gain, shunt, pull-up
		/// or mapping settings are lost.
		/// </summary>
		public virtual void ReinitializeRangeGainMapping()
		{
			try
			{
				// Assigns through the virtual setter rather than the field, so a derived class
				// that overrides RangeGainMapping sees the new object.
				this.RangeGainMapping	= new BaseRangeGainMapping(this);
			}
			catch (Exception e)
			{
				// If the constructor throws, the assignment never runs, and the previous mapping,
				// if any, stays in place after the error is reported.
				PrefsSingleton.PromptErrorMsg(e, MethodBase.GetCurrentMethod().Name + this.ExcptInfo, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.OutputDebugString, true, false);
			}
		}
	}
}
