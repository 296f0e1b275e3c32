namespace ACR.PRIVONO.LegacyFiles
{
	/// <summary>
	/// A channel whose equation was not found, so it was imported hidden.
	/// </summary>
	internal struct StruMissingEqn
	{
		public long LoggerNo;
		public int ChannelNo;
		public string Description;
		public int Equation;
	}
}
