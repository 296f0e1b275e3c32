/*
 * Maps configurability groups onto ChannelTypeKey numbers, so both enums cast to the same int:
 * NonConfigurable and NotExist are both 0.
 */
namespace ACR.PRIVONO.TRFileFrames
{
	#region ChannelConfigurableTypeKey
	public enum ChannelConfigurableTypeKey
	{
		NonConfigurable = (int)ChannelTypeKey.NotExist,

		Configurable_ACR = (int)ChannelTypeKey.Configurable_0_10_Vdc,
		Configurable_IR_Valve = (int)ChannelTypeKey.Configurable_IR_Valve_Position_0_5_Vdc,
		Configurable_IR_AC = (int)ChannelTypeKey.Configurable_IR_AC_Current_KW_0_5_Vdc
	}

	#endregion
}
