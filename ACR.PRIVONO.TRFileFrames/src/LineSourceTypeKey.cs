namespace ACR.PRIVONO.TRFileFrames
{
	#region LineSourceTypeKey
	/// <summary>
	/// enum that corresponds to each possible LineDefinition.Source 
	/// (LineDefinitionSourceTypeKey), as compared to the bit pattern in 
	/// the LineDefinition.Source.
	/// </summary>
	public enum LineSourceTypeKey
	{
		/// <summary>
		/// Values match bits in LineDefinition.Source; renumbering misreads stored lines.
		/// </summary>
		SubsetValue = 0,
		ConstantValue = 1,
		DatalogLineSource = SubsetValue,
		XYMode_Logger = SubsetValue,
		GLine_ConstValue = ConstantValue
	}
	#endregion

}
