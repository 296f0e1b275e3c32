/*
 * Declares the enumerations shared across this logger namespace: interface kind, compression and
 * sampling modes, event channels and memory usage.
 */
namespace ACR.JR_TRH_NautilusLogger
{
    internal enum enumInterfaceType { Interface_IC101, Interface_RFA }

    internal enum CompressionMode { OFF, ON }

    internal enum SampleMode { Spot, Average }

    internal enum CompressionModeForTRH { NA }

    internal enum enumEventID { ChannelRawRealtime, ChannelEngRealtime, ChannelEngMin, ChannelEngMax }

    internal enum MemoryUsage { SWF, FIFO }
}
