namespace ACR.PRIVONO.LegacyFiles
{
	/// <summary>
	/// Why a channel goes to the equation dialog; the name is also its LocString key.
	/// </summary>
	internal enum ChStatus
	{
		OK,
		Duplicated,
		Missing
	}
}
