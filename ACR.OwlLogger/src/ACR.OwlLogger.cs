namespace ACR.OwlLogger
{
    #region Enumerations...

    /// <summary>
    /// Event kinds carry explicit values, so existing members keep their numbers when new kinds are
    /// added.
    /// </summary>
    enum enumEventID
    {
        ChannelEngAlarmLow = 0,
        ChannelEngAlarmHigh = 1,
        ChannelRawAlarmLow = 2,
        ChannelRawAlarmHigh = 3,
        ChannelRawRealtime = 4,
        ChannelEngRealtime = 5,
        ChannelEngMin = 6,
        ChannelEngMax = 7
    }

    enum enumInterfaceType
    {
        /// <summary>
        /// The value is set explicitly rather than left to the default numbering.
        /// </summary>
        Interface_Lite_Link = 10,
    }

    /// <summary>
    /// Hardware code in byte 4 of the status. Code 7 is the logger that reports its channel
    /// count (ParseStatus), the two-channel Micro; the other codes follow GetOWLType's order.
    /// </summary>
    enum OWLHardwareType
    {
        Micro = 1,
        Current = 3,
        Temperature = 4,
        MetalTip = 5,
        Micro2Ch = 7
    }
    #endregion
}
