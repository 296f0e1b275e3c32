using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.LegacyFiles
{
	/// <summary>
	/// One equation offered for a channel, with the description of its channel type.
	/// </summary>
	internal struct StruExtShortEquation
	{
		public StruShortEquationInfo EquInfo;
		public string ChannelDesc;
	}
}
