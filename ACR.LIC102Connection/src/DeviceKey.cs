using System;

namespace ACR.LIC102Connection
{
    /// <summary>
    /// The enumeration list of the devices that this code can connect to via USB.
    /// </summary>
    enum DeviceKey : Int32
    {
        /// <summary>
        /// Implicit values run from DIRECT = 0 to LIC102 = 3, and reordering changes them.
        /// </summary>
        DIRECT,
        MODEM,
        IC102,
        LIC102
    }
}
