/*
 * Builds a range/gain mapping with fixed starting values that can also be tied to one SRX channel.
 */
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRFileFrames;

namespace ACR.SR_SRPLogger
{
    /// <summary>
    /// Defaults: SRX channel type, gain 1, range mode on.
    /// </summary>
    class CSRXRangeGainMapping : BaseRangeGainMapping
    {
        #region initialization
        public CSRXRangeGainMapping()
            : base()
        {
            // Both type numbers get the same enum key, cast to ushort.
            m_ChannelConfigurableTypeNumber = (ushort)ChannelConfigurableTypeKey.Configurable_ACR;
            m_ChannelTypeNumber = (ushort)ChannelConfigurableTypeKey.Configurable_ACR;
            m_Description = "Unset";
            m_Gain = 1;
            m_IsRange = true;
        }

        /// <summary>
        /// Runs the parameterless constructor first, so the defaults are set before the channel is
        /// stored.
        /// </summary>
        public CSRXRangeGainMapping(CSRXChannel argCSRXChannel)
            : this()
        {
            m_BChannel = argCSRXChannel;
        }
        #endregion
    }
}
