using System;

namespace ACR.LIC102Connection
{
    /// <summary>
    /// The enumeration item for the two ways to connect to the instruments
    /// via USB on a PC.
    /// </summary>
    enum DeviceUseKey : Int32
    {
        /// <summary>
        /// UseVCP = 0 is default(DeviceUseKey), so keep it first to preserve that.
        /// </summary>
        UseVCP,
        UseUSBDirect
    }
}
