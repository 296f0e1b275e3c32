/*
 * Declares two internal enumerations for the rest of the namespace: one with three device kinds
 * and one with two connection-use options.
 */
using System.IO.Ports;
using System.Windows.Forms;

using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRPublic;

/// <summary>
/// Reader IC102 Connection class
/// </summary>
namespace ACR.IC102Connection
{
    #region DeviceKey

    internal enum DeviceKey
    {
        DIRECT,
        MODEM,
        IC102
    }

    #endregion

    internal enum DeviceUseKey { UseVCP, UseUSBDirect, }
}
