namespace ACR.PRIVONO.TRFileFrames
{
	#region LoggerTypeKey
	/// <summary>
	/// Logger type numbers that the file frame treats apart. A compound line is a logger of
	/// type 0: the graph adds it with that type, and its equation is a compound line equation.
	/// </summary>
	public enum LoggerTypeKey
	{
		CompoundLineLogger = 0
	}
	#endregion
}
