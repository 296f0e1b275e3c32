/*
 * Two enumerations with fixed integer values: one interface type and eight channel event kinds.
 */
namespace ACR.SRLogger
{
    internal enum enumInterfaceType
    {
        Interface_IC101 = 0
    }

    internal enum enumEventID
    {
        /// <summary>
        /// Alarm and realtime events each come in engineering and raw variants.
        /// </summary>
        ChannelEngAlarmLow = 0,
        ChannelEngAlarmHigh = 1,
        ChannelRawAlarmLow = 2,
        ChannelRawAlarmHigh = 3,
        ChannelRawRealtime = 4,
        ChannelEngRealtime = 5,
        ChannelEngMin = 6,
        ChannelEngMax = 7,
    }
}
