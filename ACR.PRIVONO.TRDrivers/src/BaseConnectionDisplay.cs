namespace ACR.PRIVONO.TRDrivers
{
	using static ACR.PRIVONO.TRPublic.Preferences;

	using C1.Win.C1Command;
	using C1.Win.C1FlexGrid;

	using System;
	using System.ComponentModel;						// For Container.
	using System.Windows.Forms;
	using System.Text;									// For StringBuilder.
	using System.Xml;									// For XmlDocument and XmlNode.
	using System.Globalization;							// For Culture Info.

	using ACR.PRIVONO.TRPublic;
	using ACR.PRIVONO.TRDrivers;
	using ACR.PRIVONO.TRFileFrames;
	
	using System.Reflection;
   
	/// <summary>
	/// BaseConnectionDisplay that is the base class for the UI connection display classes.
	/// </summary>
	public class BaseConnectionDisplay : System.Windows.Forms.Panel
	{
		// Protected Variables.
		protected BaseConnection m_BConnection = null;
		protected bool m_IsUsingBaseConnectionStatusUC = false;
		protected bool m_IsUsingBaseConnectionToolBarUC = false;
		protected System.Windows.Forms.Panel m_LoggersHolder = null;

		// Private Variables.
        private BaseConnectionStatusUC m_ConnectionStatusUC = null;
		private BaseConnectionToolBarUC m_ConnectionToolBarUC = null;
		//
		// Default constructor.
		//
		public BaseConnectionDisplay()
		{
			// This constructor creates no status or toolbar control and leaves both flags false.
			// Every status and toolbar call then does nothing, and StatusControl and
			// ToolBarControl return null. The logger holder is created hidden and is not added to
			// Controls.
			InitializeComponent();
			this.m_LoggersHolder = new System.Windows.Forms.Panel();
			this.m_LoggersHolder.Visible = false;
		}	//End of default constructor

		//
		// Constructor that takes a BaseConnection.
		//
		public BaseConnectionDisplay(BaseConnection argBConnection)
		{
			InitializeComponent();

			// Connection Data.
			this.m_BConnection = argBConnection;

			// Connection Status User Control.
			this.m_ConnectionStatusUC = new BaseConnectionStatusUC(this);
			this.m_IsUsingBaseConnectionStatusUC = true;
			// The status control starts hidden. Something else has to show it later.
			this.m_ConnectionStatusUC.Visible = false;
            //
            // Connection Toolbar User Control.
            this.m_ConnectionToolBarUC = new BaseConnectionToolBarUC(this);
            this.m_IsUsingBaseConnectionToolBarUC = true;
            // The toolbar is kept at the back of the z-order so it docks before the status control
            // and the logger holder.
            this.m_ConnectionToolBarUC.SendToBack();
			//
			this.m_LoggersHolder = new Panel();
            // Unlike in the default constructor, this holder is added to Controls and docked Fill.
            // It is brought to the front so it fills the space the docked user controls leave.
            this.m_LoggersHolder.Visible = true;                                        // It must be also visible to show the loggers panels.
            this.m_LoggersHolder.Dock = DockStyle.Fill;
            this.Controls.Add(this.m_LoggersHolder);
            this.m_LoggersHolder.BringToFront();
        }	//End of constructor that takes a BaseConnection

		#region - Component Designer generated code -
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			//
			// BaseConnectionDisplay.
			//
			this.SuspendLayout();
			//
			// BaseConnectionDisplay.
			//
			this.ResumeLayout(false);
		}	//End of InitializeComponent
		#endregion

		/// <summary>
		/// The BaseConnection type property.
		/// </summary>
		public virtual BaseConnection BConnection
		{
			get	
			{	
				return m_BConnection;
			}
			set	
			{	
				m_BConnection = value;
			}
		}	// End of BConnection property

		/// <summary>
		/// The string type read only property used in the exception messages.
		/// </summary>
		public virtual string ExcptInfo
		{
			get
			{	
				// When BConnection is null, the catch gives " ()" so error reporting cannot fail
				// on its own suffix. Example: ConnectionName "Line1" gives " (Line1)".
				try
				{
					return (" (" + this.BConnection.ConnectionName + ")");
				}
				catch (Exception)
				{
					return " ()";
				}
			}	// End of get
		}	// End of ExcptInfo property

		/// <summary>
		/// The flag can be set true when no status control was ever created, as with the default
		/// constructor. Later calls then throw NullReferenceException, which each method catches
		/// and reports through PromptErrorMsg.
		/// </summary>
		public virtual bool IsUsingBaseConnectionStatusUC
		{
			get
			{	
				return m_IsUsingBaseConnectionStatusUC;
			}

			set
			{	
				m_IsUsingBaseConnectionStatusUC = value;
			}
		}	// End of IsUsingBaseConnectionStatusUC property


		/// <summary>
		/// The same applies to the toolbar. Setting this true without a toolbar control makes later
		/// toolbar calls fail into their catch blocks.
		/// </summary>
		public virtual bool IsUsingBaseConnectionToolBarUC
		{
			get
			{	
				return m_IsUsingBaseConnectionToolBarUC;
			}

			set
			{	
				m_IsUsingBaseConnectionToolBarUC = value;
			}
		}	// End of IsUsingBaseConnectionToolBarUC property

		public virtual Panel LoggersHolder
		{
			get
			{	
				return m_LoggersHolder;
			}

			// A null value here makes the three-argument UpdateDisplayControls throw at
			// BringToFront. The error is then reported, not propagated.
			set
			{	
				m_LoggersHolder = value;
			}
		}		// End of LoggersHolder property

		public virtual System.Windows.Forms.Control StatusControl
		{
			get
			{	
				// While the flag is false this returns null, even if a status control exists.
				if (this.IsUsingBaseConnectionStatusUC)
				{
					return m_ConnectionStatusUC;
				}
				else
				{
					return null;
				}
			}

			set
			{	
				// While the flag is false the value is ignored. Any control that is not a
				// BaseConnectionStatusUC throws InvalidCastException here.
				if (this.IsUsingBaseConnectionStatusUC)
				{
					m_ConnectionStatusUC = (BaseConnectionStatusUC)value;
				}
			}
		}	// End of StatusControl property

		public virtual System.Windows.Forms.Control ToolBarControl
		{
			get
			{	
				if (this.IsUsingBaseConnectionToolBarUC)
				{
					return m_ConnectionToolBarUC;
				}
				else
				{
					return null;
				}
			}

			set
			{	
				// While the flag is false the value is ignored. Any control that is not a
				// BaseConnectionToolBarUC throws InvalidCastException.
				if (this.IsUsingBaseConnectionToolBarUC)
				{
					m_ConnectionToolBarUC = (BaseConnectionToolBarUC)value;
				}
			}
		}	// End of ToolBarControl property

		private BaseConnectionStatusUC ConnectionStatusUC
		{
			get
			{	
				return m_ConnectionStatusUC;
			}

			set
			{	
				m_ConnectionStatusUC = value;
			}
		}	// End of ConnectionStatusUC property

		private BaseConnectionToolBarUC ConnectionToolBarUC
		{
			get
			{	
				return m_ConnectionToolBarUC;
			}

			set
			{	
				m_ConnectionToolBarUC = value;
			}
		}	//End of ConnectionToolBarUC property

		//
		// ApplyGlobalPreferences.
		//

		public virtual void ApplyGlobalPreferences()
		{
			// Preferences are passed only to the user controls this display uses.
			try
			{
				if (this.IsUsingBaseConnectionStatusUC)
				{
					this.ConnectionStatusUC.ApplyGlobalPreferences();
				}	

				if (this.IsUsingBaseConnectionToolBarUC)
				{
					this.ConnectionToolBarUC.ApplyGlobalPreferences();
				}
			}
			catch (Exception ex)
			{
				// Every catch in this class reports the error instead of rethrowing it. The
				// message holds the running method's name plus ExcptInfo, and the declaring type
				// is the type that defines that method.
				PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name);
			}
		}	// End of ApplyGlobalPreferences method.


		//
		// GetStatusUCName.
		//

		public virtual string GetStatusUCName()
		{
			// This returns an empty string when no status control is used, or when reading the
			// name fails.
			string statusUCName = "";

			try
			{
				if (this.IsUsingBaseConnectionStatusUC)
				{
					statusUCName = this.ConnectionStatusUC.Name;
				}
			}
			catch (Exception ex)
			{
				PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name);
			}

			return statusUCName;
		}	// End of GetStatusUCName method.
	
		
		//
		// SetStatusUCName.
		//

		public virtual void SetStatusUCName(string newVal)
		{
			try
			{
				// The status and toolbar controls end up with the same name.
				if (this.IsUsingBaseConnectionStatusUC)
				{
					this.ConnectionStatusUC.Name = newVal;
				}

				if (this.IsUsingBaseConnectionToolBarUC)
				{
					this.ConnectionToolBarUC.Name = newVal;
				}
			}
			catch (Exception ex)
			{
				PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name);
			}
		}	// End of SetStatusUCName method.

		//
		// SetStatusUCRowsCount.
		//

		public virtual void SetStatusUCRowsCount(int numberOfRows)
		{
			// The row, column, fixed, data and style calls below all forward to the status control
			// only. Without one they do nothing, and their index arguments are not checked here.
			try
			{
				if (this.IsUsingBaseConnectionStatusUC)
				{
					this.ConnectionStatusUC.SetStatusRowsCount(numberOfRows);
				}
			}
			catch (Exception ex)
			{
				PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name);
			}
		}	// End of SetStatusUCRowsCount method.

		//
		// SetStatusUCColsCount.
		//

		public virtual void SetStatusUCColsCount(int numberOfCols)
		{
			try
			{
				if (this.IsUsingBaseConnectionStatusUC)
				{
					this.ConnectionStatusUC.SetStatusColsCount(numberOfCols);
				}
			}
			catch (Exception ex)
			{
				PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name);
			}
		}	// End of SetStatusUCColsCount method.

		//
		// SetStatusUCRowsFixed.
		//

		public virtual void SetStatusUCRowsFixed(int numberOfRowsFixed)
		{
			try
			{
				if (this.IsUsingBaseConnectionStatusUC)
				{
					this.ConnectionStatusUC.SetStatusRowsFixed(numberOfRowsFixed);
				}
			}
			catch (Exception ex)
			{
				PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name);
			}
		}	// End of SetStatusUCRowsFixed method.

		//
		// SetStatusUCColsFixed.
		//

		public virtual void SetStatusUCColsFixed(int numberOfColsFixed)
		{
			try
			{
				if (this.IsUsingBaseConnectionStatusUC)
				{
					this.ConnectionStatusUC.SetStatusColsFixed(numberOfColsFixed);
				}
			}
			catch (Exception ex)
			{
				PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name);
			}
		}	// End of SetStatusUCColsFixed method.

		//
		// SetStatusUCCellData.
		//

		public virtual void SetStatusUCCellData(int rowIndex, int colIndex, object cellData)
		{
			try
			{
				if (this.IsUsingBaseConnectionStatusUC)
				{
					this.ConnectionStatusUC.SetStatusCellData(rowIndex, colIndex, cellData);
				}
			}
			catch (Exception ex)
			{
				PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name);
			}
		}	// End of SetStatusUCCellData method.

		//
		// SetStatusUCRangeData.
		//

		public virtual void SetStatusUCRangeData(int rowStartIndex, int colStartIndex, int rowEndIndex, int colEndIndex, object cellData)
		{
			try
			{
				if (this.IsUsingBaseConnectionStatusUC)
				{
					this.ConnectionStatusUC.SetStatusRangeData(rowStartIndex, colStartIndex, rowEndIndex, colEndIndex, cellData);
				}
			}
			catch (Exception ex)
			{
				PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name);
			}
		}	// End of SetStatusUCRangeData method.

		//
		// SetStatusUCCellStyle.
		//

		public virtual void SetStatusUCCellStyle(int rowIndex, int colIndex, CellStyleType argCellStyleType)
		{
			try
			{
				if (this.IsUsingBaseConnectionStatusUC)
				{
					this.ConnectionStatusUC.SetStatusCellStyle(rowIndex, colIndex, argCellStyleType);
				}
			}
			catch (Exception ex)
			{
				PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name);
			}
		}	// End of SetStatusUCCellStyle method.

		//
		// SetStatusUCRangeStyle.
		//

		public virtual void SetStatusUCRangeStyle(int rowStartIndex, int colStartIndex, int rowEndIndex, int colEndIndex, CellStyleType argCellStyleType)
		{
			try
			{
				if (this.IsUsingBaseConnectionStatusUC)
				{
					this.ConnectionStatusUC.SetStatusRangeStyle(rowStartIndex, colStartIndex, rowEndIndex, colEndIndex, argCellStyleType);
				}
			}
			catch (Exception ex)
			{
				PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name);
			}
		}	// End of SetStatusUCRangeStyle method.

		/// <summary>
		/// UpdateDisplayControls method.
		/// </summary>
		public virtual void UpdateDisplayControls(bool isFreshStatusDisplay)
		{
			try
			{
				if (this.IsUsingBaseConnectionStatusUC)
				{
                    this.ConnectionStatusUC.UpdateControls(isFreshStatusDisplay);
				}
			}
			catch (Exception ex)
			{
				PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name);
			}
		}	// End of UpdateDisplayControls method.

		/// <summary>
		/// UpdateDisplayControls method.
		/// </summary>
		public virtual void UpdateDisplayControls(AutoscanKey argAutoscanKey, bool isUserDefinedSettings)
		{
			try
			{
				// This overload updates only the toolbar. The single-argument overload updates
				// only the status control.
				if (this.IsUsingBaseConnectionToolBarUC)
				{
					this.ConnectionToolBarUC.UpdateControls(argAutoscanKey, isUserDefinedSettings);
				}
			}
			catch (Exception ex)
			{
				PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name);
			}
		}	// End of UpdateDisplayControls method.

		/// <summary>
		/// UpdateDisplayControls method.
		/// </summary>
		public virtual void UpdateDisplayControls(AutoscanKey argAutoscanKey, bool isUserDefinedSettings, bool isFreshStatusDisplay)
		{
			try
			{
				// Status Bar.
				this.UpdateDisplayControls(isFreshStatusDisplay);

				// Toolbar.
				this.UpdateDisplayControls(argAutoscanKey, isUserDefinedSettings);

				// Set UCs Sequence.
				if (this.IsUsingBaseConnectionToolBarUC)
				{
					this.ConnectionToolBarUC.SendToBack();
				}

				if (this.IsUsingBaseConnectionStatusUC)
				{
					this.ConnectionStatusUC.BringToFront();
				}

				// The Fill-docked logger panel must come to the front last. WinForms docks
				// controls from the back of the z-order forward, so the Fill control takes only
				// the space left by the toolbar and status controls. If something else is brought
				// forward after it, that control can overlap the loggers or lose its place.
				this.LoggersHolder.BringToFront();
			}
			catch (Exception ex)
			{
				PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name);
			}
		}	// End of UpdateDisplayControls method.

	}	// End of BaseConnectionDisplay class.
}	// End of ACR.PRIVONO.TRDrivers namespace
