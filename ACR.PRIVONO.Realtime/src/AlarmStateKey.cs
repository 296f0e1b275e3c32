namespace ACR.PRIVONO.Realtime
{
	/// <summary>
	/// Enumeration for alarm states.
	/// </summary>
	public enum AlarmStateKey
	{
		/// Off
		Off = 0,
		/// High and low level alarms
		HighAndLow = 1,
		/// High level alarm
		High = 2,
		/// Low level alarm
		Low = 3,
		/// On
		On = 4
	}//End enum AlarmStateKey
}//End namespace ACR.PRIVONO.Realtime
