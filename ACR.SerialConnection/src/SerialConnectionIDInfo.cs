/*
 * Defines enum keys for modem detection and device kind, plus a holder for one serial connection's
 * description, device kind, device name, port and device-info object; its properties store values
 * without checks.
 */
using System;

using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRPublic;

namespace ACR.SerialConnection
{
  internal enum DetectModemOptionsKey
  {
    Port_Is_Available,
    Detect_Modem,
    Set_As_Modem,
    Port_Not_Available,
    /// <summary>
    /// None is given the value of Port_Is_Available, so both equal zero and the enum's default
    /// value matches either name.
    /// </summary>
    None = Port_Is_Available
  }
  internal enum DeviceKey
  {
    DIRECT,
    MODEM,
    INVALID
  }
  internal enum DeviceInfoKey
  {
    Direct,
    Modem
  }
  class SerialConnectionIDInfo : BaseConnectionIDInfo
  {
    protected string m_Description = String.Empty;
    protected DeviceKey m_Device = DeviceKey.DIRECT;
    protected object m_DeviceInfo = null;
    protected string m_DeviceName = String.Empty;
    /// <summary>
    /// Port starts at zero, and the setter stores any integer without a range check.
    /// </summary>
    protected int m_Port = 0;
    public SerialConnectionIDInfo()
    {
      // The constructor swaps the null initializer for a CModem object, so DeviceInfo is non-null
      // unless a caller later sets it to null.
      m_DeviceInfo = new CModem();
    }

    public virtual string Description
    {
      get
      {
        return m_Description;
      }
      set
      {
        m_Description = value;
      }
    }
    public virtual DeviceKey Device
    {
      get
      {
        return m_Device;
      }
      set
      {
        m_Device = value;
      }
    }
    public virtual object DeviceInfo
    {
      get
      {
        return m_DeviceInfo;
      }
      set
      {
        m_DeviceInfo = value;
      }
    }
    public virtual string DeviceName
    {
      get
      {
        return m_DeviceName;
      }
      set
      {
        m_DeviceName = value;
      }
    }
    public virtual int Port
    {
      get
      {
        return m_Port;
      }
      set
      {
        m_Port = value;
      }
    }
  }
}
