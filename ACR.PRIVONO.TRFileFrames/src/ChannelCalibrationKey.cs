namespace ACR.PRIVONO.TRFileFrames
{
	#region ChannelCalibrationKey
	/// <summary>
	/// enum that corresponds to each possible channel calibration key.
	/// </summary>
	public enum ChannelCalibrationKey
	{
		/// <summary>
		/// Explicit numbering keeps stored values stable; add new ranges after Ext.
		/// </summary>
		Low = 0,
		Mid = 1,
		High = 2,
		Ext = 3,
		CalibrationLow = Low,
		CalibrationMid = Mid,
		CalibrationHigh = High,
		CalibrationExt = Ext,
		Zero = Low,
		Span = High,
		UnitZero = Ext
	}
	#endregion
}
