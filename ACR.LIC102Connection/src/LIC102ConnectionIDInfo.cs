using System;
using ACR.PRIVONO.TRDrivers;

namespace ACR.LIC102Connection
{
    /// <summary>
    /// Specialized implementation of the base class for information
    /// to indentify TR-2 compliant instruments.
    /// </summary>
    class LIC102ConnectionIDInfo : BaseConnectionIDInfo
    {
        #region protected members

        /// <summary>
        /// Protected data member - the USB porty location ID.
        /// </summary>
        protected UInt32 m_LocationID = 0;

        /// <summary>
        /// Protected data member - the instrument serial number string from USB.
        /// </summary>
        protected String m_SerialNumber = String.Empty;

        /// <summary>
        /// Protected data member - the USB device handle to the instrument.
        /// </summary>
        protected IntPtr m_USBHandle = IntPtr.Zero;

        /// <summary>
        /// Protected data member - the instrument serial port description.
        /// </summary>
        protected String m_Description = String.Empty;

        /// <summary>
        /// Protected data member - the instrument device type selector.
        /// </summary>
        protected DeviceKey m_Device = DeviceKey.LIC102;

        /// <summary>
        /// Protected data member - a reserved data member for future use.
        /// </summary>
        protected Object m_DeviceInfo = null;

        /// <summary>
        /// Protected data member - the instrument device name.
        /// </summary>
        protected String m_DeviceName = String.Empty;

        /// <summary>
        /// Protected data member - the instrument device connection selector.
        /// </summary>
        protected DeviceUseKey m_DeviceUse = DeviceUseKey.UseVCP;

        /// <summary>
        /// Protected data member - the serial port number of the instrument.
        /// </summary>
        protected Int32 m_Port = 0;

        /// <summary>
        /// Protected data member - the USB index position within the enumerations list.
        /// </summary>
        protected Int32 m_Index = 0;

        #endregion

        /// <summary>
        /// Primary constructor for the class.
        /// </summary>
        public LIC102ConnectionIDInfo() : base()
        {

        }

        /// <summary>
        /// Public property abstraction for the instrument serial port description.
        /// </summary>
        public virtual String Description
        {
            get
            {
                return m_Description;
            }
            // Null is accepted, so callers cannot rely on the String.Empty default once a setter
            // has run. The same holds for DeviceName and SerialNumber.
            set
            {
                m_Description = value;
            }
        }

        /// <summary>
        /// Public property abstraction for the instrument device type selector.
        /// </summary>
        public virtual DeviceKey Device
        {
            get
            {
                return m_Device;
            }
            // Until set, Device stays LIC102 from its initializer, not DIRECT, which is the enum's
            // zero value.
            set
            {
                m_Device = value;
            }
        }

        /// <summary>
        /// Public property abstraction for a reserved data member for future use.
        /// </summary>
        public virtual Object DeviceInfo
        {
            get
            {
                return m_DeviceInfo;
            }
            // Stored as a plain Object reference with no type check, so readers must cast it
            // themselves.
            set
            {
                m_DeviceInfo = value;
            }
        }

        /// <summary>
        /// Public property abstraction for the instrument device name.
        /// </summary>
        public virtual String DeviceName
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

        /// <summary>
        /// Public property abstraction for the instrument device connection selector.
        /// </summary>
        public virtual DeviceUseKey DeviceUse
        {
            get
            {
                return m_DeviceUse;
            }
            // UseVCP is both the initializer and the enum's zero value, so an unset instance
            // reports a virtual serial port connection.
            set
            {
                m_DeviceUse = value;
            }
        }

        /// <summary>
        /// Public property abstraction for the serial port number of the instrument.
        /// </summary>
        public virtual Int32 Port
        {
            get
            {
                return m_Port;
            }
            // The value is stored unchecked. Port keeps 0 until set, and negative numbers are
            // accepted.
            set
            {
                m_Port = value;
            }
        }

        /// <summary>
        /// Public property abstraction for the USB index position within the enumerations list.
        /// </summary>
        public virtual Int32 Index
        {
            get
            {
                return m_Index;
            }
            // Stored unchecked, so nothing here ties Index to the current length of the
            // enumeration list.
            set
            {
                m_Index = value;
            }
        }

        /// <summary>
        /// Public property abstraction for the USB instrument serial number string.
        /// </summary>
        public virtual String SerialNumber
        {
            get
            {
                return m_SerialNumber;
            }
            set
            {
                m_SerialNumber = value;
            }
        }

        /// <summary>
        /// Public property abstraction for the USB instrument device handle.
        /// </summary>
        public virtual IntPtr USBHandle
        {
            get
            {
                return m_USBHandle;
            }
            // Only the IntPtr value is stored. This class never opens or closes the handle, so
            // whoever assigns it keeps ownership and must release it.
            set
            {
                m_USBHandle = value;
            }
        }

        /// <summary>
        /// Public property abstraction for the USB port location identifier.
        /// </summary>
        public virtual UInt32 LocationID
        {
            get
            {
                return m_LocationID;
            }
            // UInt32 keeps the location ID non-negative, and it stays 0 until a value is assigned.
            set
            {
                m_LocationID = value;
            }
        }
    }
}
