/*
 * Holds the alarm-call settings and counters for one BaseLogger: enable flags, delays, call and
 * retry counters, a clear time and a phone number. Each value sits in a protected field behind a
 * virtual get/set property that reads or writes it directly, with no validation. The baud-rate
 * methods are virtual placeholders. SetBaudRate returns whatever GetBaudRate reports, so
 * overriding GetBaudRate alone changes both results.
 */
using System.Collections.Specialized;
using System.Windows.Forms;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.TRDrivers
{
	/// <summary>
	/// For backup logger to call alarm carriers...
	/// </summary>
	public class BaseLoggerAlarm
	{

		#region FIELDS
		
		/// <summary>
		/// Stays null when the parameterless constructor is used, until BLogger is set; nothing in
		/// this class dereferences it.
		/// </summary>
		protected BaseLogger m_BLogger = null;
		/// <summary>
		/// Like the other counters and delays, this starts at zero, and its setter accepts any uint
		/// value without a range check.
		/// </summary>
		protected uint m_CallDelayCounter	=	0;
		/// <summary>
		/// Being a byte, this value is limited to 0–255, unlike the uint delays.
		/// </summary>
		protected byte m_ClearTime				= 0;
		protected uint m_DelayAfterBackup   = 0;
		protected uint m_DelayAfterBackupCounter = 0;
		protected uint m_DelayBeforeFirstCalls = 0;
		protected uint m_DelayBetweenCalls	=	0;
		protected bool m_IsEnabled				=	false;
		protected bool m_IsEngRawInversedSet	=	false;
		protected uint m_MaxCallCounter			=	0;
		/// <summary>
		/// Starts as an empty string rather than null, but the setter accepts null.
		/// </summary>
		protected string m_PhoneNumber			=	string.Empty;
		/// <summary>
		/// This is a ushort, so its range is 0–65535, narrower than the uint counters beside it.
		/// </summary>
		protected ushort m_RetryCounter			=	0;

		#endregion


		#region CONSTRUCTORS

		public BaseLoggerAlarm()
		{
		}

		/// <summary>
		/// Only stores the reference; a null argument is accepted and leaves BLogger null.
		/// </summary>
		public BaseLoggerAlarm(BaseLogger argBLogger)
		{
			m_BLogger = argBLogger;
		}

		#endregion


		#region PROPERTIES
		
		public virtual BaseLogger BLogger
		{
			get { return m_BLogger; }
			set { m_BLogger = value; }
		}
		
		public virtual uint CallDelayCounter
		{
			get { return m_CallDelayCounter; }
			set { m_CallDelayCounter = value; }
		}
    
		public virtual byte ClearTime
		{
			get { return m_ClearTime; }
			set { m_ClearTime = value; }
		}

		public virtual uint DelayAfterBackup
		{
			get { return m_DelayAfterBackup; }
			set { m_DelayAfterBackup = value; }
		}

		public virtual uint DelayAfterBackupCounter
		{
			get { return m_DelayAfterBackupCounter; }
			set { m_DelayAfterBackupCounter = value; }
		}
    
		public virtual uint DelayBeforeFirstCalls
		{
			get { return m_DelayBeforeFirstCalls; }
			set { m_DelayBeforeFirstCalls = value; }
		}
    
		public virtual uint DelayBetweenCalls
		{
			get { return m_DelayBetweenCalls; }
			set { m_DelayBetweenCalls = value; }
		}
		
		public virtual bool IsEnabled
		{
			get { return m_IsEnabled; }
			set { m_IsEnabled = value; }
		}
    
		public virtual bool IsEngRawInversedSet
		{
			get { return m_IsEngRawInversedSet; }
			set { m_IsEngRawInversedSet = value; }
		}
    
		public virtual uint MaxCallCounter
		{
			get { return m_MaxCallCounter; }
			set { m_MaxCallCounter = value; }
		}
    
		public virtual string PhoneNumber
		{
			get { return m_PhoneNumber; }
			set { m_PhoneNumber = value; }
		}

		public virtual ushort RetryCounter
		{
			get { return m_RetryCounter; }
			set { m_RetryCounter = value; }
		}

		#endregion


		#region METHODS

		/// <summary>
		/// Returns null here, so callers of the base implementation must handle a null list.
		/// </summary>
		public virtual ListDictionary GetAvailableBaudRates() { return null; }
		public virtual int GetBaudRate() { return 0; }
		/// <summary>
		/// The argument is not stored. The result comes from GetBaudRate through virtual dispatch,
		/// which is 0 unless a subclass overrides it.
		/// </summary>
		public virtual int SetBaudRate(int argBaudRate) { return this.GetBaudRate(); }
		#endregion
	}
}
