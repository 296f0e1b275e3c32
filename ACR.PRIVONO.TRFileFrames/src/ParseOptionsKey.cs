/*
 * Lists parse options with only four distinct values; ALL through Quick are all aliases equal to
 * LoadAll, which is 0.
 */
namespace ACR.PRIVONO.TRFileFrames
{
	#region ParseOptionsKey
	/// <summary>
	/// enum of different parse options
	/// </summary>
	public enum ParseOptionsKey
	{
		LoadAll = 0,
		LoadCalibration = 1,
		LoadForRealtime = 2,
		LoadExtra = 3,
		ALL = LoadAll,
		ParseAll = LoadAll,
		XML = LoadAll,
		ParseCurrentUnreadXML = LoadAll,
		FullCheck = LoadAll,
		NoSave = LoadAll,
		Quick = LoadAll
	}
	#endregion
}
