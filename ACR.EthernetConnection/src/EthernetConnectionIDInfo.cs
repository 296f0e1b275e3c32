/*
 * Holds the settings for one Ethernet connection on top of BaseConnectionIDInfo: device kind, an
 * untyped device object, address, port and timeout, each behind a virtual property that stores and
 * returns it unchecked.
 */
using ACR.PRIVONO.TRDrivers;
using System;

namespace ACR.EthernetConnection
{
    enum DeviceKey
    {
        DIRECT,
        MODEM
    };

    class EthernetConnectionIDInfo : BaseConnectionIDInfo
    {
        #region Declarations

        /// <summary>
        /// Stays DIRECT until a caller sets Device.
        /// </summary>
        protected DeviceKey m_Device = DeviceKey.DIRECT;
        /// <summary>
        /// Typed as object, so readers must cast it back to whatever was stored.
        /// </summary>
        protected object m_DeviceInfo = null;
        protected String m_IP = String.Empty;
        /// <summary>
        /// Port and timeout both start at 0; no setter checks their range.
        /// </summary>
        protected int m_Port = 0;
        protected int m_TimeOut = 0;

        #endregion

        #region Constructor

        public EthernetConnectionIDInfo()
        {
        }

        #endregion

        #region Properties

        public virtual DeviceKey Device
        {
            get { return m_Device; }
            set { m_Device = value; }
        }

        public virtual object DeviceInfo
        {
            get { return m_DeviceInfo; }
            set { m_DeviceInfo = value; }
        }

        public virtual String IP
        {
            get { return m_IP; }
            set { m_IP = value; }
        }

        public virtual int Port
        {
            get { return m_Port; }
            set { m_Port = value; }
        }

        public virtual int TimeOut
        {
            get { return m_TimeOut; }
            set { m_TimeOut = value; }
        }

        #endregion
    }
}
