namespace ACR.PRIVONO.TRFileFrames
{
	#region ChannelSourceTypeKey
	/// <summary>
	/// enum that corresponds to each possible channel source type key.
	/// </summary>
	public enum ChannelSourceTypeKey
	{
		/// <summary>
		/// Explicit values keep the stored number for each source stable.
		/// </summary>
		Digital_Onboard = 0,
		Digital_Database = 1,
		VIRTUALLOGGER = Digital_Onboard,
		SR_SRP_InSitu = 2,
		SR_SRP_ExSitu = 3
	}
	#endregion
}
