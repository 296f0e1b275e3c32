using ACR.PRIVONO.TRFileFrames;

namespace ACR.PRIVONO.LegacyFiles
{
	/// <summary>
	/// The channel types the importers treat specially, as ChannelTypeKey numbers.
	/// </summary>
	internal enum ePublicChannelTypes
	{
		ChannelType_Unknown = ChannelTypeKey.NotExist,
		/// <summary>
		/// Its low calibration is kept times 6.4, as the SRP driver keeps a flash channel's.
		/// </summary>
		ChannelType_RawVoltageInput = ChannelTypeKey.srpFlash
	}
}
