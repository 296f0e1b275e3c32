using System;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRDrivers;

namespace ACR.SRPLogger
{
    /// <summary>
    /// SRP logger collection Status
    /// </summary>
    internal enum SampleMode
    {
        /// <summary>
        /// Normal is 0, the default for an unassigned field.
        /// </summary>
        Normal, 
        Fast
    }

    /// <summary>
    /// SRP Baud Rate
    /// </summary>
    internal enum SRPBaudRate
    {
        /// <summary>
        /// NA takes value 0, so a field of this type that is never assigned reads as NA; inserting
        /// a member shifts the numeric value of every speed after it.
        /// </summary>
        NA, 
        Baud1200, 
        Baud2400, 
        Baud4800, 
        Baud9600, 
        Baud14400, 
        Baud19200, 
        Baud28800, 
        Baud57600
    }

    /// <summary>
    /// Memory that is used for data collection
    /// </summary>
    internal enum MemoryUsage
    {
        SWF,
        FIFO
    }

    /// <summary>
    /// Event ID
    /// </summary>
    internal enum enumEventID
    {
        /// <summary>
        /// Values are implicit, 0 to 7 in declaration order; add new members only at the end.
        /// </summary>
        ChannelEngAlarmLow,
        ChannelEngAlarmHigh,
        ChannelRawAlarmLow,
        ChannelRawAlarmHigh,
        ChannelRawRealtime,
        ChannelEngRealtime,
        ChannelEngMin,
        ChannelEngMax
    }

    /// <summary>
    /// Data Collection interface: IC-101, Resistor bank or CR100
    /// </summary>
    internal enum enumInterfaceType
    {
        Interface_IC101,
        Interface_RFA,
        Interface_CR100
    }
}
