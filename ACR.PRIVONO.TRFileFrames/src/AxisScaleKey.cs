namespace ACR.PRIVONO.TRFileFrames
{
	#region AxisScaleKey
	/// <summary>
	/// enum that corresponds to each possible axis scale key.
	/// </summary>
	public enum AxisScaleKey
	{
		/// <summary>
		/// Values are explicit so each name keeps its stored number if members are reordered.
		/// </summary>
		Auto = 0,
		Manual = 1,
		AUTOMATICRELATIVETOMAXMIN = Auto
	}
	#endregion
}
