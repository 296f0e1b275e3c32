namespace ACR.PRIVONO.TRFileFrames
{
	#region LoggingMethodKey
	/// <summary>
	/// enum that corresponds to each possible value in the six-bit 
	/// LoggingMethod portion of the channel flags.
	/// </summary>
	public enum LoggingMethodKey
	{
		/// <summary>
		/// Only 0 to 3 are named although the field holds six bits.
		/// </summary>
		Trend = 0,
		LogOnDemand = 1,
		Event = 2,
		Other = 3 
	}
	#endregion
}
