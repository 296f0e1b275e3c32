using System;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.Globalization; // CultureInfo
using System.Threading; // Thread


namespace ACR.PRIVONO.Realtime
{
	/// <summary>
	/// This class is used to create display objects for a single logger,
	/// and hold a reference to the display objects
	/// </summary>
	public class RealtimeLogger
	{
		private ChannelDisplay[] m_ChannelDisplays = null;
		private string m_ConnectionID = "";
		private string m_ConnectionName = "";
		private string m_ConnectionTitle = "Connection";
		private string m_LastTime = "";
		private string m_LastTimeTitle = "Last Realtime";
		private string m_LastTimeTooltip = "";
		private ChannelDisplay m_LoggerDisplay = null;
		private string m_LoggerID = "";
		private string m_LoggerName = "";
		private string m_LoggerTitle = "Logger";
		private string m_LoggerTooltip = "Logger";
		/// <summary>
		/// Starts at construction time in UTC.
		/// </summary>
		private DateTime m_PreviousTime = DateTime.UtcNow;
		private string m_RateTitle = "s/rt";
		private string m_RealtimeRate = "";
		
		/// References to the threads used for each logger:
		internal Thread RWorkThread;
		
		/// <summary>
		/// Field order matters here. LoggerDisplay must exist before the LoggerName and
		/// ConnectionName setters run, because both write or read its title.
		/// </summary>
		public RealtimeLogger(string connID,
			string connName, 
			string loggerID, 
			string loggerName,
			int numberOfChannels)
		{
			// Created first because the property setters below dereference it. Moving this after
			// them would raise NullReferenceException, which the setters catch and prompt.
			LoggerDisplay = new ChannelDisplay();
			// Every slot starts null and stays null until SetChannel fills it.
			ChannelDisplays = new ChannelDisplay[numberOfChannels];
			
			ConnectionID = connID;
			ConnectionName = connName;
			// LoggerName is set after ConnectionName, so the logger tooltip ends up with both the
			// final title and the connection name.
			LoggerID = loggerID;
			LoggerName = loggerName;
			
			// This runs last, so the title and tooltip built by the setters above still use the
			// default labels "Logger" and "Connection".
			LoadResources();
		}//End RealtimeLogger Constructor

		/// <summary>
		/// Replaces the slot with a new ChannelDisplay. An index at or above the array length is
		/// ignored. A negative index throws inside the try and is prompted as an error.
		/// </summary>
		public void SetChannel(int aa_Index, 
			int aa_Number, string aa_Description, bool aa_IsDisplayed)
		{
			try {
				if ((ChannelDisplays != null) && (aa_Index < ChannelDisplays.Length))
				{
					ChannelDisplays[aa_Index] = new ChannelDisplay();
					ChannelDisplays[aa_Index].ChannelNumber = aa_Number;
					ChannelDisplays[aa_Index].ChannelDescription = aa_Description;
					ChannelDisplays[aa_Index].IsChannelDisplayed = aa_IsDisplayed;
				}
			} catch (Exception exc) {
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(exc, 
					MethodBase.GetCurrentMethod().Name, 
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}//End void SetChannel(int, int, string, bool)

		private void SetLoggerDisplay()
		{
			try {
				LoggerDisplay.DisplayTitle.Text = m_LoggerTitle + ": " + LoggerName;
			} catch (Exception exc) {
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(exc, 
					MethodBase.GetCurrentMethod().Name, 
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}//End void SetLoggerDisplay()
		
		private void SetLoggerTooltip()
		{
			try {
					// For example, "Logger: L1 (Connection: C1)".
					LoggerTooltip = LoggerDisplay.DisplayTitle.Text
						+ " (" + m_ConnectionTitle + ": " 
						+ ConnectionName + ")";
			} catch (Exception exc) {
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(exc, 
					MethodBase.GetCurrentMethod().Name, 
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}//End void SetLoggerTooltip()
		
		
		private delegate void SetLastTimeDisplayDelegate();
		private void SetLastTimeDisplay()
		{
			try {
				// A call from a worker thread is queued to the control's UI thread, and this call
				// returns without waiting.
				if (LoggerDisplay.DisplayReading.InvokeRequired)
				{
					LoggerDisplay.DisplayReading.BeginInvoke(
						new SetLastTimeDisplayDelegate(SetLastTimeDisplay), new object[0]);
					return;
				}//End if thread not accessing directly
				LoggerDisplay.DisplayReading.Text = m_LastTimeTitle + ": " + LastTime;
			} catch (Exception exc) {
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(exc, 
					MethodBase.GetCurrentMethod().Name, 
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}//End void SetLastTimeDisplay()
		
		private void SetLastTimeTooltip()
		{
			try {
				// For example, "Last Realtime: 12:00:05 (2 s/rt)". This reads the label's current
				// text, so it depends on SetLastTimeDisplay having run first.
				LastTimeTooltip = LoggerDisplay.DisplayReading.Text
					+ " (" + RealtimeRate + " " + m_RateTitle + ")";
			} catch (Exception exc) {
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(exc, 
					MethodBase.GetCurrentMethod().Name, 
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}//End void SetLastTimeTooltip()
		
		/// <summary>
		/// Returns a Resource string from the Culture/Language
		/// file, or returns the specified default value upon
		/// receiving a null or empty result, or an exception.
		/// </summary>
		/// <param name="resourceName">Name of the String resource.</param>
		/// <param name="resourceDefault">Default value to use.</param>
		/// <returns>Returns a Resource string or the specified default value.</returns>
		private string GetResource(string resourceName, string resourceDefault)
		{
			// Both a null or empty lookup and an exception leave this default in place, so callers
			// always get a non-null label.
			string strResource = resourceDefault;
			try {
				string strTemp = "";
				strTemp = RealtimeDisplay.RM.GetString(resourceName, RealtimeDisplay.CI);
				if ((strTemp != null) && (strTemp.Length > 0))
				{
					strResource = strTemp;
				}
			} catch (Exception exc) {
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(exc, 
					MethodBase.GetCurrentMethod().Name, 
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
			return strResource;
		}//End string GetResource(string, string)
		
		private void LoadResources()
		{
			try {
				// Each lookup falls back to the field's current value, which is the English
				// default set at declaration.
				m_LastTimeTitle = GetResource("msgLastRealtime", m_LastTimeTitle);
				m_RateTitle = GetResource("msgRate", m_RateTitle);
				m_LoggerTitle = GetResource("msgLogger", m_LoggerTitle);
				m_ConnectionTitle = GetResource("msgConnection", m_ConnectionTitle);
			} catch (Exception exc) {
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(exc, 
					MethodBase.GetCurrentMethod().Name, 
					MethodBase.GetCurrentMethod().DeclaringType.Name);
			}

		}//End void LoadResources()
		
		public string ConnectionID
		{
			get { return m_ConnectionID; }
			set { m_ConnectionID = value; }
		}//End string ConnectionID

		public string ConnectionName
		{
			get { return m_ConnectionName; }
			set
			{
				m_ConnectionName = value;
				// Keeps the tooltip in step with the connection name.
				SetLoggerTooltip(); 
			}//End set
		}//End string ConnectionName
		
		public string LoggerID
		{
			get { return m_LoggerID; }
			set { m_LoggerID = value; }
		}//End string LoggerID
		
		public string LoggerName
		{
			get { return m_LoggerName; }
			set
			{
				m_LoggerName = value;
				// The display title comes first, because the tooltip is built from its text.
				SetLoggerDisplay(); 
				SetLoggerTooltip(); 
			}//End set
		}//End string LoggerName

		internal ChannelDisplay[] ChannelDisplays
		{
			get { return m_ChannelDisplays; }
			set { m_ChannelDisplays = value; }
		}//End ChannelDisplay[] ChannelDisplays
	
		internal string LastTime
		{
			get { return m_LastTime; }
			set
			{
				m_LastTime = value;
				// The reading label is updated before the tooltip that copies it.
				SetLastTimeDisplay();
				SetLastTimeTooltip();
			}//End set
		}//End string LastTime
		internal string LastTimeTooltip
		{
			get { return m_LastTimeTooltip; }
			set { m_LastTimeTooltip = value; }
		}//End string LastTimeTooltip
		internal ChannelDisplay LoggerDisplay
		{
			get { return m_LoggerDisplay; }
			set { m_LoggerDisplay = value; }
		}//End ChannelDisplay LoggerDisplay
		internal string LoggerTooltip
		{
			get { return m_LoggerTooltip; }
			set { m_LoggerTooltip = value; }
		}//End string LoggerTooltip
		internal DateTime PreviousTime
		{
			get { return m_PreviousTime; }
			set { m_PreviousTime = value; }
		}//End DateTime PreviousTime
		internal string RealtimeRate
		{
			get { return m_RealtimeRate; }
			set { m_RealtimeRate = value; }
		}//End string RealtimeRate
		
	}//End class RealtimeLogger

	/// <summary>
	/// Collection for wrapping array of RealtimeLogger's
	/// </summary>
	public class RealtimeLoggerList : System.Collections.CollectionBase
	{
		/// <summary>
		/// The cast throws InvalidCastException if a non-RealtimeLogger was added through the
		/// untyped IList.
		/// </summary>
		public RealtimeLogger this[int index]
		{
			get { return (RealtimeLogger) List[index]; }
			set { List[index] = value; }
		}

		public int Add(RealtimeLogger logger)
		{
			return List.Add(logger);
		}

		public void Insert(int index, RealtimeLogger logger)
		{
			List.Insert(index, logger);
		}

		public void Remove(RealtimeLogger logger)
		{
			// The base List.Remove throws ArgumentException when the logger is not in the list.
			List.Remove(logger);
		}

		public bool Contains(RealtimeLogger logger)
		{
			return List.Contains(logger);
		}
	}	//End class RealtimeLoggerList
}//End namespace ACR.PRIVONO.Realtime
