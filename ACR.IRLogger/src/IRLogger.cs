/*
 * Configures a logger subclass with type code 2001, up to eight channels, and its family name as
 * logger name.
 */
namespace ACR.IRLogger
{
    using ACR.SR_SRPLogger;
    using ACR.PRIVONO.TRDrivers;

    public class IRLogger : SR_SRPLogger
    {
        public IRLogger(ref BaseConnection bConn) : base(ref bConn) 
        {
            this.m_LoggerType = 2001;
            this.m_MaximumNumberOfChannels = 8;
            this.FamilyName = "IRDL";
            // Copies FamilyName, so it must follow the line above.
            this.m_LoggerName = this.FamilyName;
        }
    }
}
