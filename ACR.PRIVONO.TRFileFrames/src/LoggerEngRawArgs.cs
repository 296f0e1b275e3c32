/*
 * Request data for converting between engineering and raw values on one channel; Equation.Eng2Raw
 * reads Channel, ChannelType, Eng and TempComp, and uses RawMin and RawMax only when
 * UseArgsMaxMinLimits is true. Defaults are TempComp 25 and limits 0 to 0xFFFF, not applied.
 */
using System;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.TRFileFrames
{
    public class LoggerEngRawArgs : EventArgs
    {
        public string LoggerName;
        public int Channel;
        public ChannelTypeKey ChannelType;
        public double Eng;
        public ushort Raw;
        public int EventID;
        public double TempComp;
        public Boolean UseArgsMaxMinLimits;
        public ushort RawMax;
        public ushort RawMin;

        public LoggerEngRawArgs()
            : base()
        {
            LoggerName = "";
            Channel = 0;
            ChannelType = ChannelTypeKey.NotExist;
            Eng = 0.0;
            Raw = 0;
            EventID = 0;
            TempComp = 25;
            UseArgsMaxMinLimits = false;
            RawMax = (ushort)0xFFFF;
            RawMin = 0;
        }
    }
}
