namespace ACR.PRIVONO.TRFileFrames
{
	#region GapTypeKey
	/// <summary>
	/// enum that corresponds to each possible DataGapStructure.GapType,
	/// as compared to the bit pattern in the GapType bit flags.
	/// </summary>
	public enum GapTypeKey
	{
		/// <summary>
		/// Values match the bit pattern in the GapType flags, so keep them fixed.
		/// </summary>
		LargeDataGap = 0,
		SampleOffset = 1,
		Normal = LargeDataGap,
		BREAK_IN = LargeDataGap,
		BREAK_OUT = SampleOffset
	}
	#endregion

}
