namespace ACR.PRIVONO.EquationUtility
{
	/// <summary>
	/// Logger type of an equation as the import and the equation lookups number it: the logger
	/// resolution gives 2 (12-bit), 1 (8-bit) or 0 (legacy), and compound line equations are
	/// stored with logger type 0 as well, on channel 0, which tells them apart (NewCompoundLineWizard).
	/// </summary>
	public enum EnumEqnLoggerType
	{
		COMPOUND = 0,
		LOGGER_LEGACY = 0,
		LOGGER_8BIT = 1,
		LOGGER_12BIT = 2
	}
}
