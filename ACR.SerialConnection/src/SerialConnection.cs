/*
 * Serial-port connection driver built on BaseConnection: it lists the machine's COM ports from the
 * registry, drops ports that belong to certain USB reader devices, and can probe each remaining
 * port for an internal or external modem. Exchanges write a byte frame through one shared
 * SerialPort (m_SerialPort) and poll for the reply until the expected byte count arrives or a
 * silence or overall time limit expires. InitSerialPortProp reapplies line settings from
 * ConnIDInfo and the base-class delays before each open. For modem devices, opening dials through
 * ModemConnect with AT-style command strings, and CloseConnection runs ModemDisConnect before
 * closing the port. Timing settings travel as XML through GetConnInfo/SetConnInfo and modem
 * options through GetDeviceInfo/SetDeviceInfo. IsCancelContact, which CloseConnection sets, is
 * checked inside the polling loops so another thread can end an exchange early.
 */
using System;
using System.IO.Ports;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Collections;
using System.Text;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Xml;
using ACR.PRIVONO.TRPublic;


namespace ACR.SerialConnection
{
	/// <summary>
	/// Each instance drives at most one COM port at a time; which port is chosen by
	/// ConnIDInfo.Port, read again whenever the closed port is reinitialised.
	/// </summary>
	public class SerialConnection : ACR.PRIVONO.TRDrivers.BaseConnection
	{
		//free variables
		internal ArrayList m_portlist = new ArrayList();
		/// <summary>
		/// Shared by exchanges, enumeration probes and modem dialing; DetectInternalModem1,
		/// DetectExternalModem and IsPortAvailable rename and reopen it, so after GetAvailable its
		/// PortName can name the last probed port rather than the configured one.
		/// </summary>
		internal SerialPort m_SerialPort = new SerialPort();
		/// <summary>
		/// Captured once from whichever thread first touches the class; most methods shadow it with
		/// a local copy of the calling thread's culture, while SetIcon uses this static value for
		/// resource lookups.
		/// </summary>
		internal static CultureInfo CI = Thread.CurrentThread.CurrentCulture;
		/// <summary>
		/// Localized message texts and icon resources are looked up by key in this resource set;
		/// the invariant-culture lookup feeds the log text and the CI lookup feeds the user-facing
		/// text.
		/// </summary>
		internal static ResourceManager RM = new ResourceManager("ACR.SerialConnection.LocString", System.Reflection.Assembly.GetExecutingAssembly());
		
		#region APIs

		/// <summary>
		/// Default connection: a direct (non-modem) device on COM1 at 19200 baud, 8 data bits, no
		/// parity, one stop bit, DTR and RTS raised, 1000 ms response delay and a 12000 ms overall
		/// timeout.
		/// </summary>
		public SerialConnection()
		{
			IsBackupSession = false;

			// ConnIDInfo must be assigned before any of its members are touched, because the
			// property getter casts the base field, which would otherwise be null.
			ConnIDInfo = new SerialConnectionIDInfo();
			UsbLimitation = ACR.PRIVONO.TRDrivers.UsbLimitationKey.neither;

			//configure connection information
			ConnIDInfo.Port = 1;
			ConnIDInfo.Device = DeviceKey.DIRECT;
			ConnIDInfo.Description = "COM1";
			ConnIDInfo.ConnectionName = ConnIDInfo.Description;
			// DeviceInfo starts as a CModem because InitSerialPortProp, OpenConnection, the modem
			// probes and GetAvailable cast it to CModem; a plain string here would make those
			// casts throw.
			ConnIDInfo.DeviceInfo = new CModem();

			//configure BaudRate PMRequirement
			BaudRate = 19200;

			//configure serial port property
			m_SerialPort.Parity = Parity.None;
			m_SerialPort.StopBits = StopBits.One;
			m_SerialPort.DataBits = 8;
			m_SerialPort.PortName = "COM1";
			// Mirrors the base BaudRate only for now; InitSerialPortProp assigns the baud rate
			// again before every open, taking a nonzero modem baud rate in preference.
			m_SerialPort.BaudRate = this.BaudRate;
			m_SerialPort.ReadTimeout = 1000;
			m_SerialPort.WriteTimeout = 1000;
			m_SerialPort.DtrEnable = true;
			m_SerialPort.RtsEnable = true;

			// ResponseDelay is the silence gap in milliseconds that ends a read attempt in
			// Contact, and InterCharDelay 0 means the frame is written in a single call; the
			// Backup pair replaces both when IsBackupSession is true.
			ResponseDelay = 1000;
			BackupResponseDelay = 1000;
			InterCharDelay = 0;
			BackupInterCharDelay = 0;
			// TimeOut bounds all resend attempts of one Contact or TestLineSpeed call together,
			// measured from before the first write.
			TimeOut = 12000;

			//configure SerialPort finished
		}

		/// <summary>
		/// Builds the connection around an ID info supplied by the caller; the cast throws
		/// InvalidCastException for any BaseConnectionIDInfo that is not a SerialConnectionIDInfo.
		/// Its DeviceInfo is kept as given, and the overall timeout here is 10000 ms rather than
		/// the 12000 ms of the default constructor.
		/// </summary>
		public SerialConnection(ACR.PRIVONO.TRDrivers.BaseConnectionIDInfo argConnectionIDInfo)
		{
			//configure connection information
			this.ConnIDInfo = (SerialConnectionIDInfo)argConnectionIDInfo;

			IsBackupSession = false;
			UsbLimitation = ACR.PRIVONO.TRDrivers.UsbLimitationKey.neither;
			
			//configure BaudRate PMRequirement
			BaudRate = 19200;
			
			//configure serial port property
			m_SerialPort.Parity = Parity.None;
			m_SerialPort.StopBits = StopBits.One;
			m_SerialPort.DataBits = 8;
			// The port name is built from the numeric port, for example Port 3 gives "COM3".
			m_SerialPort.PortName = String.Format("COM{0}", ConnIDInfo.Port);
			m_SerialPort.BaudRate = this.BaudRate;
			m_SerialPort.ReadTimeout = 1000;
			m_SerialPort.WriteTimeout = 1000;
			m_SerialPort.DtrEnable = true;
			m_SerialPort.RtsEnable = true;

			ResponseDelay = 1000;
			BackupResponseDelay = 1000;
			InterCharDelay = 0;
			BackupInterCharDelay = 0;
			TimeOut = 10000;

			//configure port finished
		}

		/// <summary>
		/// Reports only whether the operating-system port handle is open, not whether a modem link
		/// has been established over it.
		/// </summary>
		public override bool IsConnectionOpen
		{
			get
			{
				return m_SerialPort.IsOpen;
			}
		}

		/// <summary>
		/// Typed view of the base field m_ConnectionIDInfo; the getter casts on every access, so
		/// anything else stored in that field makes each use throw.
		/// </summary>
		internal SerialConnectionIDInfo ConnIDInfo
		{
			get
			{
				return (SerialConnectionIDInfo)m_ConnectionIDInfo;
			}
			set
			{
				m_ConnectionIDInfo = value;
			}
		}

        /// <summary>
        /// Sends sendlen characters and waits for recvlen reply bytes, resending the whole frame
        /// after each silence gap until the count is met or TimeOut expires. Characters are
        /// narrowed to bytes, so each must be below 256. recvlen is in/out: on return it holds the
        /// bytes actually counted. Example: recvlen 10 with the reply arriving as 4 then 6 bytes
        /// gives a count of 10 and true; if only 7 arrive and the line then stays quiet longer than
        /// ResponseDelay, the frame is sent again and counting restarts at zero.
        /// </summary>
        public override bool Contact(ref char[] sendstr, int sendlen, ref char[] recvstr, ref int recvlen)
		{
			CultureInfo CI = Thread.CurrentThread.CurrentCulture;
			bool result = false;
			String ExcptInfo = "";
			
			try
			{
				// Prepared first so exception reports name the connection even when a later step
				// fails.
				ExcptInfo = " : " + ConnIDInfo.ConnectionName;

				// Working buffers are sized from the caller's lengths plus 1000 bytes of slack;
				// recvstr itself is written only up to the number of bytes received, capped at the
				// request.
				byte[] _sendstr = new byte[sendlen + 1000];
				byte[] _recvstr = new byte[recvlen + 1000];
				byte[] _rtemp = new byte[recvlen + 1000];
				int recv, retlen, _i, _j;

				int _toterrecv = 0;

				//convert from char to byte
				for (_i = 0; _i < sendlen; _i++)
				{
					// Convert.ToByte throws OverflowException for a character above 255, which
					// lands in the catch below and makes the call return false.
					_sendstr[_i] = Convert.ToByte(sendstr[_i]);
				}

				// Cleared at the start so a cancellation left over from an earlier CloseConnection
				// does not end this exchange; a CloseConnection issued while this call runs sets
				// it again and stops the loops.
				IsCancelContact = false;
				//open port
				this.InitSerialPortProp();
				// Runs every time, but PortName is only changed while the port is closed; on an
				// already open port the baud rate and timeouts are simply reapplied.
				if ((!m_SerialPort.IsOpen))
				{
					m_SerialPort.Open();
					ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".Contact(): " + ConnIDInfo.ConnectionName, RM.GetString("MsgPortOpened", CultureInfo.InvariantCulture), RM.GetString("MsgPortOpened", CI), OutputKey.normal);

					// Dialing happens only when this call opened the port and the modem is not
					// already marked connected; a failed dial closes the port again so the next
					// call starts from a closed state.
					if (ConnIDInfo.Device == DeviceKey.MODEM && !((CModem)ConnIDInfo.DeviceInfo).IsConnected)
					{
						if (!ModemConnect())
						{
							m_SerialPort.Close();
							return false;
						}
					}
				}

				// retlen keeps the requested count because recvlen is overwritten with the
				// received count below.
				retlen = recvlen;

				int LocalInterCharDelay;
				DateTime dtStart_1 = DateTime.Now;
				DateTime dtStop = DateTime.Now;
				result = false;

				// Stale input is dropped so bytes from an earlier reply are not counted toward
				// this one.
				m_SerialPort.DiscardInBuffer();
				m_SerialPort.DiscardOutBuffer();

				//read all response
				if (IsBackupSession)
				{
					// The chosen response delay is stored in ReadTimeout and used only as the
					// inactivity limit of the polling loop; the Read call below asks for bytes
					// already buffered, so it does not block on this timeout.
					LocalInterCharDelay = this.BackupInterCharDelay;
					m_SerialPort.ReadTimeout = this.BackupResponseDelay;
				}
				else
				{
					LocalInterCharDelay = this.InterCharDelay;
					m_SerialPort.ReadTimeout = this.ResponseDelay;
				}

				// Writes may block for up to 60 seconds, which covers slow byte-by-byte sending
				// with a large inter-character delay.
				m_SerialPort.WriteTimeout = 60000;

				recv = 0;

				do
				{
					// The count restarts at each resend, so bytes collected by an earlier attempt
					// are overwritten rather than appended.
					_toterrecv = 0;

					if (IsCancelContact)
					{
						return false;
					}

					// With no inter-character delay the frame goes out in one write; otherwise one
					// byte per write with a pause after each, so a 5-byte frame with a 10 ms delay
					// takes about 50 ms plus write time.
					if (LocalInterCharDelay == 0)
					{
						m_SerialPort.Write(_sendstr, 0, sendlen);
					}
					else
					{
						for (_j = 0; _j < sendlen; _j++)
						{
							m_SerialPort.Write(_sendstr, _j, 1);

							Thread.Sleep(LocalInterCharDelay);
						}
					}

					// dtStart_2 marks when data last arrived; it is reset after every chunk, so
					// the inner loop ends after ReadTimeout milliseconds of silence, not after
					// ReadTimeout in total.
					DateTime dtStart_2 = DateTime.Now;
					const int maxSleep = 200;
					do
					{
						if (IsCancelContact)
						{
							return false;
						}

						// Integer division makes the first term 0 whenever BaudRate exceeds 100,
						// so at 19200 baud each poll waits 1000 / 192000 = 0 plus maxSleep, that
						// is 200 ms.
						Thread.Sleep(1000 / (BaudRate * 10) + maxSleep);

						// Read asks for exactly the bytes already buffered, so it returns at once
						// instead of waiting for more data.
						int msBytesToRead = m_SerialPort.BytesToRead;

						if (msBytesToRead >= 1)
						{
							if (IsCancelContact)
							{
								return false;
							}

							recv = m_SerialPort.Read(_rtemp, 0, msBytesToRead);

							if (recv > 0)
							{
								// A chunk that still fits within the requested length is appended
								// at the current count.
								if (_toterrecv + recv <= recvlen)
								{
									System.Array.Copy(_rtemp, 0, _recvstr, _toterrecv, recv);
									_toterrecv += recv;
								}
								else
								{
									// On overflow only the remaining room is copied while the full
									// chunk size is added to the count, so the count ends above
									// recvlen; the result check below treats that as success
									// trimmed to the requested length.
									ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".Contact(): " + ConnIDInfo.ConnectionName, RM.GetString("ArrayOverflow", CultureInfo.InvariantCulture), RM.GetString("ArrayOverflow", CI), OutputKey.failure);
									System.Array.Copy(_rtemp, 0, _recvstr, _toterrecv, recvlen - _toterrecv);
									_toterrecv += recv;
									break;
								}

								// Only a nonempty read resets the silence timer.
								dtStart_2 = DateTime.Now;
							}
						}

						dtStop = DateTime.Now;
						TimeSpan elapsedSpan = dtStop.Subtract(dtStart_2);

						// Ends this attempt after the silence limit; the outer loop then decides
						// whether to resend.
						if (elapsedSpan.TotalMilliseconds > m_SerialPort.ReadTimeout) { break; }
						if (_toterrecv >= recvlen) { break; }
					} while (true);

					// Enough bytes ends the whole exchange; otherwise control falls through to the
					// overall TimeOut check and, if time remains, a resend.
					if (_toterrecv >= recvlen)
					{
						break;
					}

					dtStop = DateTime.Now;
					TimeSpan elapsedSpan_1 = dtStop.Subtract(dtStart_1);

					// Measured from dtStart_1, taken before the first write, so TimeOut bounds
					// every attempt together rather than each one.
					if (elapsedSpan_1.TotalMilliseconds > TimeOut) { break; }
				} while (true);

				// recvlen returns the raw count, which can exceed the request after an overflow
				// chunk; for example a request of 10 with chunks of 8 and 5 returns 13 while only
				// 10 bytes are copied out.
				recvlen = _toterrecv;

				// Exact count gives true, a larger count is trimmed to the request and also gives
				// true, and any shortfall gives false.
				if (_toterrecv == retlen)
				{
					result = true;
				}
				else if (_toterrecv > retlen)
				{
					_toterrecv = retlen;
					result = true;
				}
				else
				{
					result = false;
				}

				// A cancellation seen after the loops overrides whatever result was computed.
				if (IsCancelContact)
				{
					return false;
				}

				// The timeout message is shown only for a short reply; cancellations have already
				// returned above.
				if (result == false && _toterrecv < retlen)
				{
					ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".Contact(): " + ConnIDInfo.ConnectionName, RM.GetString("MsgCommTimeout", CultureInfo.InvariantCulture), RM.GetString("MsgCommTimeout", CI), OutputKey.failure);
				}
				//convert from byte to char
				for (_i = 0; _i < _toterrecv; _i++)
				{
					// The caller's recvstr must hold at least the requested count, since up to
					// that many characters are written into it.
					recvstr[_i] = Convert.ToChar(_recvstr[_i]);
				}
			}
			catch (Exception ex)
			{
				result = false;

				// Exceptions raised after a cancellation are not reported, so closing the port
				// from another thread does not produce an error message.
				if (!IsCancelContact)
				{
					ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.failure, true);
				}
			}
			return result;
		}
		
		/// <summary>
		/// Single-attempt variant of Contact: the frame is sent once with no resend loop and no
		/// overall TimeOut, a modem is never dialed, and a short reply returns false without the
		/// timeout message. Overflow and exception messages are still shown. recvlen is in/out as
		/// in Contact.
		/// </summary>
		public override bool ContactSuppressFailMsg(ref char[] sendstr, int sendlen, ref char[] recvstr, ref int recvlen) 
		{
			CultureInfo CI = Thread.CurrentThread.CurrentCulture;
			bool result = false;
			String ExcptInfo = "";
			
			try
			{
				ExcptInfo = " : " + ConnIDInfo.ConnectionName;

				// Same buffer sizing as Contact; characters above 255 make Convert.ToByte throw
				// into the catch below.
				byte[] _sendstr = new byte[sendlen + 1000];
				byte[] _recvstr = new byte[recvlen + 1000];
				byte[] _rtemp = new byte[recvlen + 1000];
				int recv, retlen, _i, _j;

				int _toterrecv = 0;

				//convert from char to byte
				for (_i = 0; _i < sendlen; _i++)
				{
					_sendstr[_i] = Convert.ToByte(sendstr[_i]);
				}

				//open port
				this.InitSerialPortProp();
				// Opening here never dials, even when ConnIDInfo describes a modem.
				if ((!m_SerialPort.IsOpen))
				{
					m_SerialPort.Open();

					ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".ContactSuppressFailMsg(): " + ConnIDInfo.ConnectionName, RM.GetString("MsgPortOpened", CultureInfo.InvariantCulture), RM.GetString("MsgPortOpened", CI), OutputKey.normal);
				}

				// Holds the requested count, since recvlen is overwritten with the received count.
				retlen = recvlen;

				int LocalInterCharDelay;
				result = false;

				// Clears stale bytes so only the reply to this frame is counted.
				m_SerialPort.DiscardInBuffer();
				m_SerialPort.DiscardOutBuffer();

				//read all response
				if (IsBackupSession)
				{
					LocalInterCharDelay = this.BackupInterCharDelay;
					m_SerialPort.ReadTimeout = this.BackupResponseDelay;
				}
				else
				{
					LocalInterCharDelay = this.InterCharDelay;
					// ReadTimeout again serves only as the silence limit of the polling loop
					// below.
					m_SerialPort.ReadTimeout = this.ResponseDelay;
				}

				m_SerialPort.WriteTimeout = 60000;

				result = false;
				IsCancelContact = false;

				if (IsCancelContact)
				{
					return false;
				}

				_toterrecv = 0;

				//write PM
				if (LocalInterCharDelay == 0)
				{
					// Whole-frame write when no inter-character delay is set; otherwise one byte
					// per write followed by the delay.
					m_SerialPort.Write(_sendstr, 0, sendlen);
				}
				else
				{
					for (_j = 0; _j < sendlen; _j++)
					{
						m_SerialPort.Write(_sendstr, _j, 1);

						Thread.Sleep(LocalInterCharDelay);
					}
				}

				// Silence timer, reset each time a chunk arrives.
				DateTime dtStart_2 = DateTime.Now;

				DateTime dtStop = DateTime.Now;
				TimeSpan elapsedSpan;

				do
				{
					// The quotient is 0 for any baud rate above 100, so this is Thread.Sleep(0),
					// which only yields the thread; this loop therefore polls much more often than
					// the one in Contact.
					Thread.Sleep(1000 / (BaudRate * 10));

					int msBytesToRead = m_SerialPort.BytesToRead;

					if (IsCancelContact)
					{
						return false;
					}

					if (msBytesToRead >= 1)
					{
						if (IsCancelContact)
						{
							return false;
						}

						recv = m_SerialPort.Read(_rtemp, 0, msBytesToRead);

						if (recv > 0)
						{
							// Same overflow handling as Contact: a chunk that does not fit pushes
							// the count above recvlen and the check below trims it.
							if (_toterrecv + recv <= recvlen)
							{
								System.Array.Copy(_rtemp, 0, _recvstr, _toterrecv, recv);
								_toterrecv += recv;
							}
							else
							{
								ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".ContactSuppressFailMsg(): " + ConnIDInfo.ConnectionName, RM.GetString("ArrayOverflow", CultureInfo.InvariantCulture), RM.GetString("ArrayOverflow", CI), OutputKey.failure);
								System.Array.Copy(_rtemp, 0, _recvstr, _toterrecv, recvlen - _toterrecv);
								_toterrecv += recv;
								break;
							}

							dtStart_2 = DateTime.Now;
						}
					}

					// The loop continues while silence has not exceeded ReadTimeout and fewer than
					// recvlen bytes have arrived.
					dtStop = DateTime.Now;
					elapsedSpan = dtStop.Subtract(dtStart_2);
				} while (!(elapsedSpan.TotalMilliseconds > m_SerialPort.ReadTimeout) && _toterrecv < recvlen);

				// recvlen reports the raw count, possibly above the request.
				recvlen = _toterrecv;

				// Exact or larger counts succeed, the latter trimmed to the request; shorter
				// counts fail silently.
				if (_toterrecv == retlen)
				{
					result = true;
				}
				else if (_toterrecv > retlen)
				{
					_toterrecv = retlen;
					result = true;
				}
				else
				{
					result = false;
				}
					//convert from byte to char
				for (_i = 0; _i < _toterrecv; _i++)
				{
					// Only the trimmed count is copied back into the caller's array.
					recvstr[_i] = Convert.ToChar(_recvstr[_i]);
				}
			}
			catch (Exception ex)
			{
				result = false;
				// Exceptions are reported even though failure messages for short replies are
				// suppressed.
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.failure, true);
			}

			return result;
		}

        /// <summary>
        /// Same resend loop as Contact without modem dialing, and it returns an object array of the
        /// bool result, the time the last frame was started and the time the loop ended. The gap
        /// between the two times covers writing, the wait for the reply and the final silence
        /// period. Cancellation breaks out of the loops instead of returning, so the timing array
        /// is always produced.
        /// </summary>
        public override object[] TestLineSpeed(ref char[] sendstr, int sendlen, ref char[] recvstr, ref int recvlen)
		{
			CultureInfo CI = Thread.CurrentThread.CurrentCulture;
			bool result = false;
			// Both stamps start equal, so a failure before the first write yields a zero interval.
			DateTime dtSendStart = DateTime.Now;
			DateTime dtSendReceived = dtSendStart;
			object[] retarray;
			String ExcptInfo = "";
			
			try
			{
				ExcptInfo = " : " + ConnIDInfo.ConnectionName;

				byte[] _sendstr = new byte[sendlen + 1000];
				byte[] _recvstr = new byte[recvlen + 1000];
				byte[] _rtemp = new byte[recvlen + 1000];
				int recv, retlen, _i, _j;

				int _toterrecv = 0;

				//convert from char to byte
				for (_i = 0; _i < sendlen; _i++)
				{
					_sendstr[_i] = Convert.ToByte(sendstr[_i]);
				}

				//open port
				this.InitSerialPortProp();
				if ((!m_SerialPort.IsOpen))
				{
					m_SerialPort.Open();
					
					ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".TestLineSpeed(): " + ConnIDInfo.ConnectionName, RM.GetString("MsgPortOpened", CultureInfo.InvariantCulture), RM.GetString("MsgPortOpened", CI), OutputKey.normal);
				}

				retlen = recvlen;

				int LocalInterCharDelay;
				DateTime dtStart_1 = DateTime.Now;
				DateTime dtStop = DateTime.Now;
				result = false;

				m_SerialPort.DiscardInBuffer();
				m_SerialPort.DiscardOutBuffer();

				//read all response
				if (IsBackupSession)
				{
					LocalInterCharDelay = this.BackupInterCharDelay;
					m_SerialPort.ReadTimeout = this.BackupResponseDelay;
				}
				else
				{
					LocalInterCharDelay = this.InterCharDelay;
					m_SerialPort.ReadTimeout = this.ResponseDelay;
				}

				m_SerialPort.WriteTimeout = 60000;

				// Cleared before the loop so an earlier CloseConnection does not end this
				// measurement at once.
				IsCancelContact = false;

				//send command
				recv = 0;
				TimeSpan elapsedSpan, elapsedSpan_1;

				// Outer loop: each pass resends the frame; it stops on enough bytes, on
				// cancellation, or when TimeOut since dtStart_1 has passed.
				do
				{
					// After this break the result is still derived from the byte count below, so a
					// cancelled but complete reply can report true.
					if (IsCancelContact)
					{
						result = false;
						break;
					}

					_toterrecv = 0;

					// Taken again at each resend, so the returned start time belongs to the final
					// attempt.
					dtSendStart = DateTime.Now;
					if (LocalInterCharDelay == 0)
					{
						m_SerialPort.Write(_sendstr, 0, sendlen);
					}
					else
					{
						for (_j = 0; _j < sendlen; _j++)
						{
							m_SerialPort.Write(_sendstr, _j, 1);

							Thread.Sleep(LocalInterCharDelay);
						}
					}

					// Silence timer for this attempt, reset after each received chunk.
					DateTime dtStart_2 = DateTime.Now;

					do
					{
						if (IsCancelContact)
						{
							result = false;
							break;
						}

						// Sleep(0) for any baud rate above 100, so the polling merely yields
						// between checks.
						Thread.Sleep(1000 / (BaudRate * 10));

						int msBytesToRead = m_SerialPort.BytesToRead;
						if (IsCancelContact)
						{
							result = false;
							break;
						}

						if (msBytesToRead >= 1)
						{
							if (IsCancelContact)
							{
								result = false;
								break;
							}

							recv = m_SerialPort.Read(_rtemp, 0, msBytesToRead);

							if (recv > 0)
							{
								if (_toterrecv + recv <= recvlen)
								{
									System.Array.Copy(_rtemp, 0, _recvstr, _toterrecv, recv);
									_toterrecv += recv;
								}
								else
								{
									ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".TestLineSpeed(): " + ConnIDInfo.ConnectionName, RM.GetString("ArrayOverflow", CultureInfo.InvariantCulture), RM.GetString("ArrayOverflow", CI), OutputKey.failure);
									System.Array.Copy(_rtemp, 0, _recvstr, _toterrecv, recvlen - _toterrecv);
									_toterrecv += recv;
									break;
								}

								dtStart_2 = DateTime.Now;
							}
						}

						dtStop = DateTime.Now;
						elapsedSpan = dtStop.Subtract(dtStart_2);

						if (IsCancelContact)
						{
							result = false;
							break;
						}
					} while (!(elapsedSpan.TotalMilliseconds > m_SerialPort.ReadTimeout) && _toterrecv < recvlen);

					// A full reply ends the measurement without waiting for the overall timeout.
					if (_toterrecv >= recvlen)
					{
						break;
					}

					// An inner break caused by cancellation lands here; the next outer pass sees
					// the flag and leaves the loop.
					dtStop = DateTime.Now;
					elapsedSpan_1 = dtStop.Subtract(dtStart_1);
				} while (!(elapsedSpan_1.TotalMilliseconds > TimeOut));

				// Stamped after the loop, so the interval includes the last silence period when
				// the reply was short.
				dtSendReceived = DateTime.Now;

				// recvlen reports the raw count, possibly above the request after an overflow
				// chunk.
				recvlen = _toterrecv;

				if (_toterrecv == retlen)
				{
					result = true;
				}
				else if (_toterrecv > retlen)
				{
					_toterrecv = retlen;
					result = true;
				}
				else
				{
					result = false;
				}
				//convert from byte to char
				for (_i = 0; _i < _toterrecv; _i++)
				{
					recvstr[_i] = Convert.ToChar(_recvstr[_i]);
				}
			}
			catch (Exception ex)
			{
				result = false;
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.failure, true);
			}
			// Built even after an exception, in which case the result is false and the stamps are
			// whatever had been recorded.
			retarray = new object[] { result, dtSendStart, dtSendReceived };
			return retarray;
		}

        /// <summary>
        /// Sets IsCancelContact first so exchanges running on other threads leave their loops, then
        /// hangs up a modem and closes the port. When the port is already closed it returns at once
        /// with the flag still set, until the next exchange clears it.
        /// </summary>
        public override void CloseConnection()
		{
			try
			{
				IsCancelContact = true;

				CultureInfo CI = Thread.CurrentThread.CurrentCulture;

				// Nothing to close; the cancel flag above has already been raised.
				if ((!m_SerialPort.IsOpen))
				{
					return;
				}

				// ModemDisConnect runs in disconnect mode and keeps reading despite the cancel
				// flag; its result is ignored, and the port is closed regardless.
				if (ConnIDInfo.Device == DeviceKey.MODEM)
				{
					this.ModemDisConnect();
				}
				//close port
				m_SerialPort.Close();

				// Success is announced only after Close returns; a failure goes to the catch below
				// with the exception text.
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".CloseConnection(): " + ConnIDInfo.ConnectionName, RM.GetString("MsgPortClosed", CultureInfo.InvariantCulture), RM.GetString("MsgPortClosed", CI), OutputKey.normal);
			}
			catch (Exception ex)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".CloseConnection(): " + ConnIDInfo.ConnectionName, ex.Message, OutputKey.failure);
			}
		}

        /// <summary>
        /// Opens the port and, for a modem not yet marked connected, dials through ModemConnect.
        /// Returns true when the port was already open without dialing, false when dialing fails,
        /// and false after reporting any exception.
        /// </summary>
        public override bool OpenConnection()
		{
			CultureInfo CI = Thread.CurrentThread.CurrentCulture;
			bool result = false;
			String ExcptInfo = "";
			
			try
			{
				ExcptInfo = " : " + ConnIDInfo.ConnectionName;

				//open port
				this.InitSerialPortProp();
				// Dialing is attempted only when this call performs the open.
				if ((!m_SerialPort.IsOpen))
				{
					m_SerialPort.Open();
					ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".OpenConnection(): " + ConnIDInfo.ConnectionName, RM.GetString("MsgPortOpened", CultureInfo.InvariantCulture), RM.GetString("MsgPortOpened", CI), OutputKey.normal);

					// Only the MODEM device type dials; DeviceInfo must then be a CModem or the
					// cast throws into the catch.
					if (ConnIDInfo.Device == DeviceKey.MODEM)
					{
						if (((CModem)ConnIDInfo.DeviceInfo).IsConnected == false)
						{
							if (!ModemConnect())
							{
								return false;
							}
						}
					}
					result = true;
				}

				// Reached both after a fresh open and when the port was already open.
				result = true;
			}
			catch (Exception ex)
			{
				result = false;
				// Exceptions from Open, such as a missing or busy port, are reported and turned
				// into false.
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.failure, true);
			}
			return result;
		}

		/// <summary>
		/// Reapplies line settings from ConnIDInfo and the base properties before an open. The port
		/// name is only changed while the port is closed, because SerialPort rejects renaming an
		/// open port. Exceptions are reported and not rethrown, so the caller goes on to Open with
		/// whatever settings were applied.
		/// </summary>
		private void InitSerialPortProp()
		{
			String ExcptInfo = "";
			
			try
			{
				ExcptInfo = " : " + ConnIDInfo.ConnectionName;

				// Recreates the port object if it was ever cleared, so the rest of the method can
				// assume one exists.
				if (m_SerialPort == null)
				{
					m_SerialPort = new SerialPort();
				}

				// An open port keeps its current name even if ConnIDInfo.Port has changed.
				if (!m_SerialPort.IsOpen)
				{
					m_SerialPort.PortName = String.Format("COM{0}", ConnIDInfo.Port);
				}

				// Line format is always 8 data bits, no parity, one stop bit.
				m_SerialPort.Parity = Parity.None;
				m_SerialPort.StopBits = StopBits.One;
				m_SerialPort.DataBits = 8;

				// For modems DeviceInfo must be a CModem; a modem baud rate of 0, shown as AUTO in
				// GetDeviceInfo, falls back to the connection's BaudRate.
				if (ConnIDInfo.Device == DeviceKey.MODEM)
				{	//modem dev
					CModem modem = (CModem)ConnIDInfo.DeviceInfo;

					if (modem.BaudRate == 0)
					{
						m_SerialPort.BaudRate = this.BaudRate;
					}
					else
					{
						m_SerialPort.BaudRate = modem.BaudRate;
					}
				}
				else
				{	//direct dev
					m_SerialPort.BaudRate = this.BaudRate;
				}

				// Callers overwrite ReadTimeout right after this call: Contact with a response
				// delay, ModemConnect with the modem timeout in seconds times 1000.
				m_SerialPort.ReadTimeout = this.TimeOut;
				m_SerialPort.WriteTimeout = this.TimeOut;
				m_SerialPort.DtrEnable = true;
				m_SerialPort.RtsEnable = true;
			}
			catch (Exception ex)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.failure, true);
			}
		}

		//remove 'used IC-102' 
		private void Remove102s()
		{
			// Scans the FTDIBUS enumeration in the registry for entries whose key name contains
			// "VID_0403+PID" and reads each entry's FriendlyName. A name naming one of the reader
			// models, or a generic "USB Serial Port" confirmed through the USB key's
			// LocationInformation, marks the m_portlist port whose number appears in it as
			// INVALID, and all INVALID entries are then removed. Failures are reported and
			// rethrown, and the finally block repeats the purge either way.
			int _i = 0;
			String[] subkeylist = { };
			String userconfig, driverConfig, stConfig;
            userconfig = driverConfig = stConfig = stConfig = stConfig = "";

			//enum FTDIBUS
			userconfig = @"SYSTEM\CurrentControlSet\Enum\FTDIBUS";
			driverConfig = @"SYSTEM\CurrentControlSet\Enum\USB\Vid_0403&Pid_6001";
			try
			{
				// A missing FTDIBUS key skips the scan, and only the purge below runs.
				RegistryKey regSubKey = Registry.LocalMachine.OpenSubKey(userconfig);
				if ((regSubKey != null))
				{
					subkeylist = regSubKey.GetSubKeyNames();
					regSubKey.Close();
					for (_i = 0; _i < subkeylist.Length; _i++)
					{
                        stConfig = subkeylist[_i];
						// Only subkeys with this fragment in their name are examined further.
						if (subkeylist[_i].IndexOf("VID_0403+PID", 0, subkeylist[_i].Length) >= 0)
						{
							stConfig = userconfig + "\\" + subkeylist[_i] + @"\0000";
							regSubKey = Registry.LocalMachine.OpenSubKey(stConfig);
							if ((regSubKey != null))
							{
								// The FriendlyName is expected under the "0000" child of the
								// matching subkey.
								string friendlyName = (String)regSubKey.GetValue("FriendlyName");
								if (friendlyName != null)
								{
									regSubKey.Close();
									// The first two names match directly; a generic "USB Serial
									// Port" still has to be confirmed below.
									if ((friendlyName.IndexOf("ACR LIC102", 0, friendlyName.Length) >= 0 || friendlyName.IndexOf("ACR IC102", 0, friendlyName.Length) >= 0 || friendlyName.IndexOf("USB Serial Port", 0, friendlyName.Length) >= 0))
									{
										// A generic name is confirmed by looking up the device's
										// serial under the USB key and checking its
										// LocationInformation.
										if (friendlyName.IndexOf("USB Serial Port", 0, friendlyName.Length) >= 0)
										{
											String serial = "";
											//check whether there is 102s
											int indexst = subkeylist[_i].IndexOf(@"+AC") + 1;
											if (indexst < 0) { continue; }
											// Any serial length other than 8 characters skips this
											// entry.
											int indexen = subkeylist[_i].Length - 1;
											if (indexen - indexst != 8) { continue; }

											// The extracted serial names a subkey under the USB
											// device key.
											serial = subkeylist[_i].Substring(indexst, indexen - indexst);

											stConfig = driverConfig + "\\" + serial;
											regSubKey = Registry.LocalMachine.OpenSubKey(stConfig);
											if ((regSubKey == null)) { continue; }
											string locationInformation = (String)regSubKey.GetValue("LocationInformation");
											regSubKey.Close();
											// Only an exact LocationInformation of "ACR IC102" or
											// "ACR LIC102" lets the generic port be removed.
											if (locationInformation == null || (locationInformation != "ACR IC102" && locationInformation != "ACR LIC102")) { continue; }
										}

										// Searches the enumerated ports for the one this registry
										// entry owns.
										int i, j;
										i = m_portlist.Count;
										for (j = 0; j < i; j++)
										{
											SerialConnectionIDInfo _ConnectionID = new SerialConnectionIDInfo();
											// A port matches only if its registry value name
											// contains "VCP" and FriendlyName contains "(COMn)"
											// with parentheses, so COM1 does not match "(COM10)".
											_ConnectionID = (SerialConnectionIDInfo)m_portlist[j];

											//match com number
											if ((_ConnectionID.DeviceName.IndexOf("VCP") >= 0) && (friendlyName.IndexOf(String.Format("(COM{0})", _ConnectionID.Port), 0, friendlyName.Length) > 0))
											{
												// The entry is marked INVALID and put back at the
												// same index instead of being dropped, so indices of
												// this loop stay valid; the purge below removes it.
												m_portlist.RemoveAt(j);
												_ConnectionID.Device = DeviceKey.INVALID;
												_ConnectionID.Description = String.Format("COM{0}", _ConnectionID.Port);
												_ConnectionID.DeviceInfo = _ConnectionID.Description;
												_ConnectionID.ConnectionName = _ConnectionID.Description;
												m_portlist.Insert(j, _ConnectionID);
												// Only the first matching port is marked for each
												// registry entry.
												break;
											}
										}
									}
								}
							}
						}
					}
				}
				// Purge of INVALID entries: after a removal, _j is stepped back so the element
				// shifted into that slot is checked; for a list A, X (invalid), B, removing X at
				// index 1 leaves _j at 1 for B.
				int _Cnt_1 = m_portlist.Count;

				// The count is refreshed after each pass because removals shorten the list.
				for (int _j = 0; _j < _Cnt_1; _j++)
				{
					SerialConnectionIDInfo _ConnectionID_1 = new SerialConnectionIDInfo();
					_ConnectionID_1 = (SerialConnectionIDInfo)m_portlist[_j];
					if (_ConnectionID_1.Device == DeviceKey.INVALID)
					{
						m_portlist.RemoveAt(_j);
						_j--;
					}
					_Cnt_1 = m_portlist.Count;
				}
			}
			catch (Exception ex)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".Remove102s(): ", ex.Message, OutputKey.failure);
				// Rethrown after reporting; GetAvailable catches it and returns whatever it has
				// gathered so far.
				throw ex;
			}
			finally
			{
				// Runs even after an exception, so INVALID entries never remain in m_portlist.
				int _Cnt_2 = m_portlist.Count;

				for (int _k = 0; _k < _Cnt_2; _k++)
				{
					SerialConnectionIDInfo _ConnectionID_2 = new SerialConnectionIDInfo();
					_ConnectionID_2 = (SerialConnectionIDInfo)m_portlist[_k];
					if (_ConnectionID_2.Device == DeviceKey.INVALID)
					{
						m_portlist.RemoveAt(_k);
						_k--;
					}
					_Cnt_2 = m_portlist.Count;
				}
			}
		}

        /// <summary>
        /// Rebuilds m_portlist from HARDWARE\DEVICEMAP\SERIALCOMM, whose value names are device
        /// names and whose data are "COMn" strings. It then removes reader ports, sorts by port
        /// number, loads each port's saved device settings into the shared ConnIDInfo and applies
        /// their detect option: marking the port unavailable, probing it for a modem, or forcing it
        /// to MODEM. Only ports left available are returned.
        /// </summary>
        public override ACR.PRIVONO.TRDrivers.BaseConnectionIDInfoList GetAvailable()
        {
            ACR.PRIVONO.TRDrivers.BaseConnectionIDInfoList _PortList = new ACR.PRIVONO.TRDrivers.BaseConnectionIDInfoList();
			// The previous enumeration is discarded, so every call starts from an empty list.
			m_portlist.Clear();
			int _i;
			String ConfigPath;
			String valuename;
			String[] valuenamelist = {};
			RegistryKey regSubKey;

			try
			{
                //  Get Available Com Port Using Registry 
                ConfigPath = "";
                valuename = "";
                String[] _Dev = { };
				_Dev = valuenamelist;
				// Without the SERIALCOMM key the empty list is returned and m_portlist stays
				// empty.
				regSubKey = Registry.LocalMachine.OpenSubKey(@"HARDWARE\DEVICEMAP\SERIALCOMM");
				if ((regSubKey == null))
				{
					return _PortList;
				}

                // Look through all values
				_Dev = regSubKey.GetValueNames();
				// Each value of the key describes one serial device.
				for (_i = 0; _i < _Dev.Length; _i++)
				{
					SerialConnectionIDInfo _ConnectionId = new SerialConnectionIDInfo();
					string _Device = "";
					_Device = (String)regSubKey.GetValue(_Dev[_i]);
					// A port is offered only for a value of "COM" followed by digits; any other
					// value is skipped.
					int _Port;
					// Example: data "COM12" gives port 12, while "COMX", "COM 3" or a string
					// without the "COM" prefix are skipped, since NumberStyles.None also rejects
					// signs and whitespace.
					if (!_Device.StartsWith("COM", StringComparison.Ordinal) || !int.TryParse(_Device.Substring(3), NumberStyles.None, CultureInfo.InvariantCulture, out _Port))
					{
						continue;
					}
					// Every enumerated port starts as an available direct device; the modem pass
					// below may change that.
					_ConnectionId.Device = DeviceKey.DIRECT;
					_ConnectionId.Port = _Port;
					_ConnectionId.Description = String.Format("COM{0}", _ConnectionId.Port);
					_ConnectionId.ConnectionName = _ConnectionId.Description;
					_ConnectionId.DeviceInfo = _ConnectionId.Description;
					_ConnectionId.IsAvailable = true;
					// The registry value name is kept as DeviceName; Remove102s looks for "VCP" in
					// it.
					_ConnectionId.DeviceName = _Dev[_i];
					m_portlist.Add(_ConnectionId);
				}
				
                //*************************** Remove the Port Used by the ACR-PU2-F USB Device *******************************
                if (m_portlist != null && m_portlist.Count > 0)
                {
                    // Reader-owned ports are removed before sorting and modem detection, so they
                    // are never probed.
                    Remove102s();
                }
                //*************************** Remove the Port Used by the ACR-PU2-F USB Device Finished ***********************
                //*************************** find modem info ***********************
                if (m_portlist != null)
                {
                    if (m_portlist.Count > 0)
                    {
                        // Numeric ordering by port, so COM2 sorts before COM10.
                        m_portlist.Sort(new CPortSort()); // uses the port no sorting using the CPortSort sort class

                        for (_i = 0; _i < m_portlist.Count; _i++)
                        {
                            SerialConnectionIDInfo _ConnectionId = (SerialConnectionIDInfo)m_portlist[_i];

                            // Logs each port's description as a module message.
                            ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(GetType().Name + ": ", (String)_ConnectionId.DeviceInfo, OutputKey.module);

                            // The base ConnectionName is set to this port's name before the base
                            // calls below, which work on the current connection state.
                            ConnectionName = _ConnectionId.ConnectionName;
                            //Assigns the plugin specific device name
                            ConfigureLocalName();

                            // valuename, as left by this call, is handed to SetDeviceInfo next.
                            ConfigureAppAndDeviceInfo(ref ConfigPath, ref valuename, true); // Reads back the device properties file if one is configured

                            // SetDeviceInfo updates the shared ConnIDInfo, not _ConnectionId; its
                            // DeviceInfo is replaced only when the XML holds a Modem element,
                            // otherwise the previous CModem remains in place.
                            SetDeviceInfo(valuename);

                            // The cast throws if DeviceInfo is not a CModem; the catch below then
                            // ends enumeration and the ports gathered so far are returned.
                            if (((CModem)ConnIDInfo.DeviceInfo).DetectModemOptions == DetectModemOptionsKey.Port_Not_Available)
                            {
                                _ConnectionId.IsAvailable = false;
                            }
                            else
                            {
                                _ConnectionId.IsAvailable = true;

                                if (((CModem)ConnIDInfo.DeviceInfo).DetectModemOptions == DetectModemOptionsKey.Detect_Modem)
                                {
                                    // The probe may change the entry's Device, DeviceInfo and
                                    // Description when a modem answers.
                                    DetectModemAndAvailability(ref _ConnectionId);
                                }
                                else if (((CModem)ConnIDInfo.DeviceInfo).DetectModemOptions == DetectModemOptionsKey.Set_As_Modem)
                                {
                                    // Set_As_Modem marks the port as a modem without probing it.
                                    _ConnectionId.Device = DeviceKey.MODEM;
                                }
                            }
                            // Stores the possibly modified entry back at its sorted position.
                            m_portlist[_i] = _ConnectionId;
                            // Ports marked Port_Not_Available stay in m_portlist but are left out
                            // of the returned list.
                            if (_ConnectionId.IsAvailable)
                            {
                                _PortList.Add((SerialConnectionIDInfo)m_portlist[_i]);
                            }
                        }
                    }
                }
                //*************************** find modem info finished **************************
			}
            catch (Exception ex)
            {
				// Failures are logged only; the partially filled list is still returned.
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".GetAvailable(): " + ConnIDInfo.ConnectionName, ex.Message, OutputKey.failure);
            }
            return _PortList;
		}
		
        /// <summary>
        /// Replaces the connection's ID info; the cast throws for any type other than
        /// SerialConnectionIDInfo.
        /// </summary>
        public override void SetConnection(ACR.PRIVONO.TRDrivers.BaseConnectionIDInfo argIDInfo)
        {
            m_ConnectionIDInfo = (SerialConnectionIDInfo)argIDInfo;
        }

        /// <summary>
        /// Builds the timing settings as XML, with localized Header and Prompt attributes and the
        /// current values as element text, then parses and re-serializes it. A localized string
        /// containing a quote or '&lt;' makes LoadXml throw, and the method then returns an empty
        /// string after logging.
        /// </summary>
        public override String GetConnInfo()
        {
            CultureInfo CI = Thread.CurrentThread.CurrentCulture;
			XmlDocument _XmlDoc = new XmlDocument();
			String _connInfo;
			
			try
			{
				// The Options attribute lists the baud rates offered for selection; SetConnInfo
				// reads back only the element texts.
				_connInfo = "<ConnectionInfo " + "Header=" + '"' + RM.GetString("ConnectionInfoHeader", CI) + '"' + " Prompt=" + '"' + RM.GetString("ConnectionInfoPrompt", CI) + '"' + ">" + "\r\n" + "<BaudRate " + "Header=" + '"' + RM.GetString("BaudRate", CI) + '"' + " Prompt=" + '"' + RM.GetString("BaudRatePrompt", CI) + '"' + " Options=" + '"' + "1200|2400|4800|9600|14400|19200|28800|38400|57600" + '"' + ">" + String.Format("{0}", BaudRate) + "</BaudRate>" + "\r\n" + "<TimeOut " + "Header=" + '"' + RM.GetString("TimeOut", CI) + '"' + " Prompt=" + '"' + RM.GetString("TimeOutPrompt", CI) + '"' + ">" + String.Format("{0}", TimeOut) + "</TimeOut>" + "\r\n" + "<ResponseDelay " + "Header=" + '"' + RM.GetString("ResponseDelay", CI) + '"' + " Prompt=" + '"' + RM.GetString("ResponseDelayPrompt", CI) + '"' + ">" + String.Format("{0}", ResponseDelay) + "</ResponseDelay>" + "\r\n" + "<BackupResponseDelay " + "Header=" + '"' + RM.GetString("BackupResponseDelay", CI) + '"' + " Prompt=" + '"' + RM.GetString("BackupResponseDelayPrompt", CI) + '"' + ">" + String.Format("{0}", BackupResponseDelay) + "</BackupResponseDelay>" + "\r\n" + "<InterCharDelay " + "Header=" + '"' + RM.GetString("InterCharDelay", CI) + '"' + " Prompt=" + '"' + RM.GetString("InterCharDelayPrompt", CI) + '"' + ">" + String.Format("{0}", InterCharDelay) + "</InterCharDelay>" + "\r\n" + "<BackupInterCharDelay " + "Header=" + '"' + RM.GetString("BackupInterCharDelay", CI) + '"' + " Prompt=" + '"' + RM.GetString("BackupInterCharDelayPrompt", CI) + '"' + ">" + String.Format("{0}", BackupInterCharDelay) + "</BackupInterCharDelay>" + "\r\n" + "</ConnectionInfo>";
				// Parsing checks that the assembled text is well-formed before it is returned as
				// OuterXml.
				_XmlDoc.LoadXml(_connInfo);
				return _XmlDoc.OuterXml;
			}
			catch (Exception ex)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".GetConnInfo(): " + ConnIDInfo.ConnectionName, ex.Message, OutputKey.failure);
				return "";
			}
		}

		/// <summary>
		/// Reads timing settings from XML produced in the GetConnInfo layout. Values are reset to
		/// fixed defaults before parsing, so any element missing from the XML takes those defaults
		/// rather than the constructor's: an XML holding only TimeOut 5000 leaves BaudRate at 57600
		/// and TimeOut at 5000.
		/// </summary>
		public override void SetConnInfo(String xml)
		{
			try
			{
				XmlDocument _XmlDoc = new XmlDocument();
				// A null resolver keeps XmlDocument from fetching external resources referenced by
				// the input.
				_XmlDoc.XmlResolver = null;
				_XmlDoc.LoadXml(xml);

				// Defaults are assigned only after a successful parse, so malformed XML is
				// reported and leaves the current values unchanged.
				if (_XmlDoc.HasChildNodes)
				{
					// These defaults differ from both constructors, including a baud rate of
					// 57600.
					this.BaudRate = 57600;
					this.TimeOut = 12000;
					this.ResponseDelay = 1000;
					this.BackupResponseDelay = 1000;
					this.InterCharDelay = 0;
					this.BackupInterCharDelay = 0;

					// Only the first child node is read as the settings root; if the XML starts
					// with a declaration, that declaration is the first child and no values are
					// read.
					XmlNode _ConnectionInfo = _XmlDoc.ChildNodes[0];

					// Unknown element names are ignored, and a repeated element overwrites the
					// earlier value.
					for (int _i = 0; _i < _ConnectionInfo.ChildNodes.Count; _i++)
					{
						XmlNode _ChildNode = _ConnectionInfo.ChildNodes[_i];

						if (_ChildNode.Name == "BaudRate")
						{
							// int.Parse throws on a non-numeric value, which stops the loop;
							// elements before it keep their parsed values and later ones keep the
							// defaults.
							this.BaudRate = int.Parse(_ChildNode.InnerText);
						}
						else if (_ChildNode.Name == "TimeOut")
						{
							this.TimeOut = int.Parse(_ChildNode.InnerText);
						}
						else if (_ChildNode.Name == "ResponseDelay")
						{
							this.ResponseDelay = int.Parse(_ChildNode.InnerText);
						}
						else if (_ChildNode.Name == "BackupResponseDelay")
						{
							this.BackupResponseDelay = int.Parse(_ChildNode.InnerText);
						}
						else if (_ChildNode.Name == "InterCharDelay")
						{
							this.InterCharDelay = int.Parse(_ChildNode.InnerText);
						}
						else if (_ChildNode.Name == "BackupInterCharDelay")
						{
							this.BackupInterCharDelay = int.Parse(_ChildNode.InnerText);
						}
					}
				}
			}
			catch (Exception ex)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".SetConnInfo(): " + ConnIDInfo.ConnectionName, ex.Message, OutputKey.failure);
			}
		}
		
		/// <summary>
		/// Builds XML describing the modem options for this connection, or returns an empty string
		/// when DeviceInfo is a plain string, as GetAvailable stores for direct ports.
		/// SetDeviceInfo reads this layout back. Any exception, including a null DeviceInfo, is
		/// logged and yields an empty string.
		/// </summary>
		public override String GetDeviceInfo()
		{
			CultureInfo CI = Thread.CurrentThread.CurrentCulture;
			String devinfo = "";
			String b;
			int _i;
			CModem modem;
			XmlDocument _XmlDoc;
			
			try
			{
			    _i = 0;
			    // An exact type test; any non-string DeviceInfo is cast to CModem below.
			    if (ConnIDInfo.DeviceInfo.GetType() == typeof(String))
			    {
				    return devinfo;
			    }
			    else
			    {
				    // The new CModem is replaced at once by the cast; the cast throws if
				    // DeviceInfo is neither a string nor a CModem.
				    modem = new CModem();
				    modem = (CModem)ConnIDInfo.DeviceInfo;
				    // A baud rate of 0 is shown as the localized AUTO text; SetDeviceInfo turns
				    // any non-numeric text back into 0 through GetSafeParsedInt.
				    if (modem.BaudRate == 0)
				    {
					    b = RM.GetString("AUTO", CI);
				    }
				    else
				    {
					    b = modem.BaudRate.ToString();
				    }
					
				    // The option is written as an index 0 to 3; SetDeviceInfo reads "1", "2" and
				    // "3" back as the matching options and any other value as Port_Is_Available,
				    // so None comes back as Port_Is_Available and Port_Is_Available is itself
				    // written as 0.
				    if (modem.DetectModemOptions == DetectModemOptionsKey.None)
				    {
					    _i = 0;
				    }
				    else if (modem.DetectModemOptions == DetectModemOptionsKey.Detect_Modem)
				    {
					    _i = 1;
				    }
				    else if (modem.DetectModemOptions == DetectModemOptionsKey.Set_As_Modem)
				    {
					    _i = 2;
				    }
				    else if (modem.DetectModemOptions == DetectModemOptionsKey.Port_Not_Available)
				    {
					    _i = 3;
				    }

				    // The strings are escaped into locals for the XML, so the stored CModem keeps
				    // the plain strings that are sent to the modem.
				    String attentionCode = ACR.PRIVONO.TRPublic.Preferences.ReplaceXmlInvalids(true, modem.AttentionCode);
				    String compression = ACR.PRIVONO.TRPublic.Preferences.ReplaceXmlInvalids(true, modem.Compression);
				    String dialPrefix = ACR.PRIVONO.TRPublic.Preferences.ReplaceXmlInvalids(true, modem.DialPrefix);
				    String errorControl = ACR.PRIVONO.TRPublic.Preferences.ReplaceXmlInvalids(true, modem.ErrorControl);
				    String escapeString = ACR.PRIVONO.TRPublic.Preferences.ReplaceXmlInvalids(true, modem.EscapeString);
				    String flowControl = ACR.PRIVONO.TRPublic.Preferences.ReplaceXmlInvalids(true, modem.FlowControl);
				    String hangupString = ACR.PRIVONO.TRPublic.Preferences.ReplaceXmlInvalids(true, modem.HangupString);
				    String initString = ACR.PRIVONO.TRPublic.Preferences.ReplaceXmlInvalids(true, modem.InitString);
				    String phoneString = ACR.PRIVONO.TRPublic.Preferences.ReplaceXmlInvalids(true, modem.PhoneString);
				    String setupString = ACR.PRIVONO.TRPublic.Preferences.ReplaceXmlInvalids(true, modem.SetupString);
				    String siteDescription = ACR.PRIVONO.TRPublic.Preferences.ReplaceXmlInvalids(true, modem.SiteDescription);
					
				    // ConnectionProperties comes before Modem in this layout, which matters to
				    // SetDeviceInfo because detect options reach ConnIDInfo only when the Modem
				    // element is processed.
				    devinfo = devinfo + "<DeviceInfo>" + "<ConnectionProperties " + "Header=" + '"' + RM.GetString("ConnectionPropertiesHeader", CI) + '"' + " Prompt=" + '"' + RM.GetString("ConnectionPropertiesPrompt", CI) + '"' + " Control=" + '"' + "4" + '"' + ">" + "<DetectOptions " + "Header=" + '"' + RM.GetString("DetectOptions", CI) + '"' + " Prompt=" + '"' + RM.GetString("DetectOptions", CI) + '"' + " Control=" + '"' + "3" + '"' + " Options=" + '"' + RM.GetString("PortIsAvailable", CI) + "|" + RM.GetString("ModemScan", CI) + "|" + RM.GetString("ModemSetAs", CI) + "|" + RM.GetString("PortNotAvailable", CI) + '"' + ">" + _i.ToString() + "</DetectOptions>" + "</ConnectionProperties>" + "<Modem " + "Header=" + '"' + RM.GetString("Modem", CI) + '"' + " Prompt=" + '"' + RM.GetString("ModemPrompt", CI) + '"' + " Control=" + '"' + "6" + '"' + ">" + "\r\n" + "<AttentionCode " + "Header=" + '"' + RM.GetString("AttentionCode", CI) + '"' + " Prompt=" + '"' + RM.GetString("AttentionCodePrompt", CI) + '"' + " Control=" + '"' + "1" + '"' + " Options=" + '"' + "30" + '"' + ">" + attentionCode + "</AttentionCode>" + "\r\n" + "<PhoneString " + "Header=" + '"' + RM.GetString("PhoneString", CI) + '"' + " Prompt=" + '"' + RM.GetString("PhoneStringPrompt", CI) + '"' + " Control=" + '"' + "1" + '"' + " Options=" + '"' + "30" + '"' + ">" + phoneString + "</PhoneString>" + "\r\n" + "<DialPrefix " + "Header=" + '"' + RM.GetString("DialPrefix", CI) + '"' + " Prompt=" + '"' + RM.GetString("DialPrefixPrompt", CI) + '"' + " Control=" + '"' + "1" + '"' + " Options=" + '"' + "30" + '"' + ">" + dialPrefix + "</DialPrefix>" + "\r\n" + "<EscapeString " + "Header=" + '"' + RM.GetString("EscapeString", CI) + '"' + " Prompt=" + '"' + RM.GetString("EscapeStringPrompt", CI) + '"' + " Control=" + '"' + "1" + '"' + " Options=" + '"' + "30" + '"' + ">" + escapeString + "</EscapeString>" + "\r\n" + "<HangupString " + "Header=" + '"' + RM.GetString("HangupString", CI) + '"' + " Prompt=" + '"' + RM.GetString("HangupStringPrompt", CI) + '"' + " Control=" + '"' + "1" + '"' + " Options=" + '"' + "30" + '"' + ">" + hangupString + "</HangupString>" + "\r\n" + "<InitString " + "Header=" + '"' + RM.GetString("InitString", CI) + '"' + " Prompt=" + '"' + RM.GetString("InitStringPrompt", CI) + '"' + " Control=" + '"' + "1" + '"' + " Options=" + '"' + "100" + '"' + ">" + initString + "</InitString>" + "\r\n" + "<SetupString " + "Header=" + '"' + RM.GetString("SetupString", CI) + '"' + " Prompt=" + '"' + RM.GetString("SetupStringPrompt", CI) + '"' + " Control=" + '"' + "1" + '"' + " Options=" + '"' + "100" + '"' + ">" + setupString + "</SetupString>" + "\r\n" + "<SiteDescription " + "Header=" + '"' + RM.GetString("SiteDescription", CI) + '"' + " Prompt=" + '"' + RM.GetString("SiteDescriptionPrompt", CI) + '"' + ">" + siteDescription + "</SiteDescription>" + "\r\n" + "<TimeOut " + "Header=" + '"' + RM.GetString("TimeOut", CI) + '"' + " Prompt=" + '"' + RM.GetString("TimeOutPrompt", CI) + '"' + " Control=" + '"' + "1" + '"' + " Options=" + '"' + "0|600" + '"' + ">" + String.Format("{0}", modem.TimeOut) + "</TimeOut>" + "<BaudRate " + "Header=" + '"' + RM.GetString("BaudRate", CI) + '"' + " Prompt=" + '"' + RM.GetString("BaudRatePrompt", CI) + '"' + " Control=" + '"' + "2" + '"' + " Options=" + '"' + "AUTO|1200|2400|4800|9600|19200|38400|57600|115200" + '"' + ">" + b + "</BaudRate>" + "<FlowControl " + "Header=" + '"' + RM.GetString("FlowControl", CI) + '"' + " Prompt=" + '"' + RM.GetString("FlowControlPrompt", CI) + '"' + ">" + flowControl + "</FlowControl>" + "<ErrorControl " + "Header=" + '"' + RM.GetString("ErrorControl", CI) + '"' + " Prompt=" + '"' + RM.GetString("ErrorControlPrompt", CI) + '"' + ">" + errorControl + "</ErrorControl>" + "<Compression " + "Header=" + '"' + RM.GetString("Compression", CI) + '"' + " Prompt=" + '"' + RM.GetString("CompressionPrompt", CI) + '"' + ">" + compression + "</Compression>" + "</Modem>" + "</DeviceInfo>";
				    _XmlDoc = new XmlDocument();
				    // Parsing rejects malformed results before they are returned as re-serialized
				    // XML.
				    _XmlDoc.LoadXml(devinfo);
				    return _XmlDoc.OuterXml;
			    }
		    }
            catch (Exception ex)
            {
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".GetDeviceInfo(): " + ConnIDInfo.ConnectionName, ex.Message, default(OutputKey));
				return "";
            }
        }

        /// <summary>
        /// Stores the raw XML in XDeviceInfo, then parses ConnectionProperties and Modem elements
        /// into a fresh CModem. Fields missing from the XML keep the defaults of a new CModem, and
        /// the CModem replaces ConnIDInfo.DeviceInfo only when a Modem element is present. Any
        /// parse failure is reported, and ConnIDInfo may then be partly updated.
        /// </summary>
        public override void SetDeviceInfo(String xml)
        {
			String ExcptInfo = "";
			
			try
			{
				ExcptInfo = " : " + ConnIDInfo.ConnectionName;

				// XDeviceInfo keeps the raw XML even when parsing below fails.
				XDeviceInfo = xml;
				int _i = 0;

				XmlDocument _XmlDoc = new XmlDocument();
				_XmlDoc.XmlResolver = null;
				_XmlDoc.LoadXml(xml);

				// Detect options are stored on this object, so they reach ConnIDInfo only if a
				// Modem element follows.
				CModem _Modem = new CModem();
				XmlNode _DeviceInfo = null;

				if (_XmlDoc.HasChildNodes)
				{
					// Only the first child of the document is read as the settings root.
					XmlNode _DeviceSettings = _XmlDoc.ChildNodes[0];

					for (_i = 0; _i < _DeviceSettings.ChildNodes.Count; _i++)
					{
						_DeviceInfo = _DeviceSettings.ChildNodes[_i];
						if (_DeviceInfo.Name == "ConnectionProperties")
						{
							for (int _j = 0; _j < _DeviceInfo.ChildNodes.Count; _j++)
							{
								XmlNode _ChildNode = _DeviceInfo.ChildNodes[_j];
								if (_ChildNode.Name == "DetectOptions")
								{
									// The text read here is that of the whole ConnectionProperties
									// element, which equals the DetectOptions text in the
									// GetDeviceInfo layout, where DetectOptions is its only child.
									String _Device = _DeviceInfo.InnerText;
									ConnIDInfo.IsAvailable = true;
									// "3" marks the port unavailable, "2" forces a modem, "1" asks
									// for detection, and anything else, including "0", means an
									// available port; IsAvailable is set true first so only "3"
									// clears it.
									if (_Device.Trim() == "3")
									{
										_Modem.DetectModemOptions = DetectModemOptionsKey.Port_Not_Available;
										ConnIDInfo.IsAvailable = false;
									}
									else if (_Device.Trim() == "2")
									{
										_Modem.DetectModemOptions = DetectModemOptionsKey.Set_As_Modem;
										// Forcing a modem changes the connection's device type at
										// once, independent of whether a Modem element follows.
										ConnIDInfo.Device = DeviceKey.MODEM;
									}
									else if (_Device.Trim() == "1")
									{
										_Modem.DetectModemOptions = DetectModemOptionsKey.Detect_Modem;
									}
									else
									{
										_Modem.DetectModemOptions = DetectModemOptionsKey.Port_Is_Available;
									}
								}
							}
						}
						else if (_DeviceInfo.Name == "Modem")
						{
							// Unknown child elements are ignored; each known one overwrites the
							// matching CModem field.
							for (int _j = 0; _j < _DeviceInfo.ChildNodes.Count; _j++)
							{
								XmlNode _ChildNode = _DeviceInfo.ChildNodes[_j];
								if (_ChildNode.Name == "AttentionCode")
								{
									_Modem.AttentionCode = _ChildNode.InnerText;
								}
								else if (_ChildNode.Name == "DialPrefix")
								{
									_Modem.DialPrefix = _ChildNode.InnerText;
								}
								else if (_ChildNode.Name == "PhoneString")
								{
									_Modem.PhoneString = _ChildNode.InnerText;
								}
								else if (_ChildNode.Name == "EscapeString")
								{
									_Modem.EscapeString = _ChildNode.InnerText;
								}
								else if (_ChildNode.Name == "HangupString")
								{
									_Modem.HangupString = _ChildNode.InnerText;
								}
								else if (_ChildNode.Name == "InitString")
								{
									_Modem.InitString = _ChildNode.InnerText;
								}
								else if (_ChildNode.Name == "SetupString")
								{
									_Modem.SetupString = _ChildNode.InnerText;
								}
								else if (_ChildNode.Name == "SiteDescription")
								{
									_Modem.SiteDescription = _ChildNode.InnerText;
								}
								else if (_ChildNode.Name == "TimeOut")
								{
									// int.Parse throws on non-numeric text, which ends parsing
									// before the CModem is stored.
									_Modem.TimeOut = int.Parse(_ChildNode.InnerText);
								}
								else if (_ChildNode.Name == "Compression")
								{
									_Modem.Compression = _ChildNode.InnerText;
								}
								else if (_ChildNode.Name == "ErrorControl")
								{
									_Modem.ErrorControl = _ChildNode.InnerText;
								}
								else if (_ChildNode.Name == "FlowControl")
								{
									_Modem.FlowControl = _ChildNode.InnerText;
								}
								else if (_ChildNode.Name == "BaudRate")
								{
									// Non-numeric text such as AUTO gives 0, which
									// InitSerialPortProp treats as falling back to the
									// connection's BaudRate.
									_Modem.BaudRate = GetSafeParsedInt(_ChildNode.InnerText, 0);
								}
							}
							// Replaces the connection's modem settings as a whole, so every field
							// absent from the XML reverts to the CModem defaults.
							ConnIDInfo.DeviceInfo = _Modem;
						}
					}
				}
			}
			catch (Exception ex)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name + ExcptInfo, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.failure, true);
			}
		}

		/// <summary>
		/// IconIndices is indexed by icon key and then by device kind; SetIconIndices must have
		/// filled it first, and the device kind here follows the connection's current device type.
		/// </summary>
		public override int GetIconIndex(ACR.PRIVONO.TRDrivers.BaseConnectionIconIndexKey argIconIndexKey)
		{
			if (ConnIDInfo.Device == DeviceKey.MODEM)
			{
				return IconIndices[(int)argIconIndexKey][(int)DeviceInfoKey.Modem];
			}
			else
			{
				return IconIndices[(int)argIconIndexKey][(int)DeviceInfoKey.Direct];
			}
		}

		/// <summary>
		/// The device index is used unchecked, so a value outside the DeviceInfoKey range throws
		/// IndexOutOfRangeException.
		/// </summary>
		public override int GetIconIndex(ACR.PRIVONO.TRDrivers.BaseConnectionIconIndexKey argIconIndexKey, int argDeviceIndex)
		{
			return IconIndices[(int)argIconIndexKey][(int)argDeviceIndex];
		}

		/// <summary>
		/// Appends one icon for the given key and device kind to the shared small or large image
		/// list and reports through argIsLarge which list received it, so the caller can record the
		/// index as Count - 1. The resource name is the device prefix plus a state and size suffix,
		/// for example notsel_op01 with a modem gives "iconmodembusy16". A key not handled by the
		/// switch adds nothing and leaves argIsLarge false.
		/// </summary>
		public override void SetIcon(ACR.PRIVONO.TRDrivers.BaseConnectionIconIndexKey argIconIndexKey, int argDeviceIndex, ref bool argIsLarge)
		{
			String ExcptInfo = "";
			
			try
			{
				ExcptInfo = " : " + ConnIDInfo.ConnectionName;

				String DeviceName;

				// Only the Modem kind gets modem icons; every other device index uses the serial
				// icons.
				if (argDeviceIndex == (int)DeviceInfoKey.Modem)
				{
					DeviceName = "iconmodem";
				}
				else
				{
					DeviceName = "iconserial";
				}

				// Keys beginning notsel go to the 16-pixel list and keys beginning sel to the
				// 32-pixel list.
				switch (argIconIndexKey)
				{
					case ACR.PRIVONO.TRDrivers.BaseConnectionIconIndexKey.notsel_op00:
						ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.ImageListIcons.Images.Add((Icon)RM.GetObject(DeviceName + "16", CI));
						break;
					case ACR.PRIVONO.TRDrivers.BaseConnectionIconIndexKey.notsel_op01:
						ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.ImageListIcons.Images.Add((Icon)RM.GetObject(DeviceName + "busy16", CI));
						break;
					case ACR.PRIVONO.TRDrivers.BaseConnectionIconIndexKey.notsel_op11:
						ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.ImageListIcons.Images.Add((Icon)RM.GetObject(DeviceName + "setting16", CI));
						break;
					case ACR.PRIVONO.TRDrivers.BaseConnectionIconIndexKey.sel_op00:
						ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.ImageListIconsLarge.Images.Add((Icon)RM.GetObject(DeviceName + "32", CI));
						argIsLarge = true;
						break;
					case ACR.PRIVONO.TRDrivers.BaseConnectionIconIndexKey.sel_op01:
						ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.ImageListIconsLarge.Images.Add((Icon)RM.GetObject(DeviceName + "busy32", CI));
						argIsLarge = true;
						break;
					case ACR.PRIVONO.TRDrivers.BaseConnectionIconIndexKey.sel_op11:
						ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.ImageListIconsLarge.Images.Add((Icon)RM.GetObject(DeviceName + "setting32", CI));
						argIsLarge = true;
						break;
				}
			}
			catch (Exception ex)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name + ExcptInfo, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.failure, true);
			}
		}

		/// <summary>
		/// Fills IconIndices for every icon key and every DeviceInfoKey value by adding an icon
		/// through SetIcon and recording the last index of the list it went to. Example: if the
		/// small list already holds 5 images, the first small icon added gets index 5. The outer
		/// IconIndices array must already exist, since only its rows are created here.
		/// </summary>
		public override void SetIconIndices()
		{
			String ExcptInfo = "";
			
			try
			{
				ExcptInfo = " : " + ConnIDInfo.ConnectionName;

				bool _IsLarge;
				// One column per DeviceInfoKey name, so the column index doubles as the device
				// kind passed to SetIcon.
				int DeviceCnt = Enum.GetNames(typeof(DeviceInfoKey)).Length;
				for (int _i = 0; _i < IconIndices.Length; _i++)
				{
					IconIndices[_i] = new int[DeviceCnt];
					for (int _j = 0; _j < IconIndices[_i].Length; _j++)
					{
						_IsLarge = false;
						// SetIcon reports through _IsLarge which list it appended to.
						this.SetIcon((ACR.PRIVONO.TRDrivers.BaseConnectionIconIndexKey)_i, _j, ref _IsLarge);
						if (_IsLarge == true)
						{
							// Count - 1 is the index of the icon just added, as long as nothing
							// else appends to the list between these calls.
							IconIndices[_i][_j] = ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.ImageListIconsLarge.Images.Count - 1;
						}
						else
						{
							IconIndices[_i][_j] = ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.ImageListIcons.Images.Count - 1;
						}
					}
				}
			}
			catch (Exception ex)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.failure, true);
			}
		}

		public override int GetImageIndex(ACR.PRIVONO.TRDrivers.BaseConnectionImageIndexKey argImageIndicesKey)
		{
			if (ConnIDInfo.Device == DeviceKey.MODEM)
			{
				return ImageIndices[(int)argImageIndicesKey][(int)DeviceInfoKey.Modem];
			}
			else
			{
				return ImageIndices[(int)argImageIndicesKey][(int)DeviceInfoKey.Direct];
			}
		}

		public override int GetImageIndex(ACR.PRIVONO.TRDrivers.BaseConnectionImageIndexKey argImageIndicesKey, int argDeviceIndex)
		{
			return ImageIndices[(int)argImageIndicesKey][argDeviceIndex];
		}

		/// <summary>
		/// Same pattern as SetIconIndices for the driver image lists: SetImage adds one image per
		/// key and device kind and reports which list grew, and the last index of that list is
		/// recorded.
		/// </summary>
		public override void SetImageIndices()
		{
			int DeviceCount = System.Enum.GetNames(typeof(DeviceInfoKey)).Length;
			bool IsLarge;

			try
			{
				for (int _i = 0; _i < ImageIndices.Length; _i++)
				{
					ImageIndices[_i] = new int[DeviceCount];
					for (int _j = 0; _j < ImageIndices[_i].Length; _j++)
					{
						IsLarge = false;
						// SetImage sets IsLarge when it appended to the logo list rather than the
						// driver list.
						this.SetImage((ACR.PRIVONO.TRDrivers.BaseConnectionImageIndexKey)_i, _j, ref IsLarge);
						if (IsLarge == true)
						{
							ImageIndices[_i][_j] = ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.ImageListDriverLogos.Images.Count - 1;
						}
						else
						{
							ImageIndices[_i][_j] = ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.ImageListDrivers.Images.Count - 1;
						}
					}
				}
			}
			catch (Exception ex)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.failure, true);
			}
		}

		/// <summary>
		/// Produces a label such as the localized "Modem" text followed by "COM3", or the plugin's
		/// working name followed by the port; it uses the port object's current PortName, which
		/// modem probes during enumeration may have changed.
		/// </summary>
		public override String GetWorkingDescription()
		{
			try
			{
				// The label follows the device type of the connection, not of the port being
				// displayed.
				if (ConnIDInfo.Device == DeviceKey.MODEM)
				{
					return RM.GetString("Modem") + " " + m_SerialPort.PortName;
				}
				else
				{
					return PlugInInfo.WorkingNames + " " + m_SerialPort.PortName;
				}
			}
			catch (Exception ex)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ExcptInfo, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.failure, true);
				return "";
			}
		}
		#endregion

		#region NON API
		/// <summary>
		/// Tries to find a modem on the given port: on Windows NT platforms each subkey of the
		/// registry class key named below is handed to DetectInternalModem, and the first success
		/// ends the search. When no registry entry yields a working modem, an external modem probe
		/// is run on the port. Any failure is reported and leaves id unchanged.
		/// </summary>
		private void DetectModemAndAvailability(ref SerialConnectionIDInfo id)
		{
			try
			{
				int _i = 0;
				String[] subkeylist = { };
				String keyPath, valuePath;
				keyPath = valuePath = "";

				// The registry scan runs only on Win32NT platforms; others go straight to the
				// external probe.
				if (Environment.OSVersion.Platform.ToString() == "Win32NT")
				{
					keyPath = @"SYSTEM\CurrentControlSet\Control\Class\{4D36E96D-E325-11CE-BFC1-08002BE10318}";
					// A missing class key skips the internal scan.
					RegistryKey key = Registry.LocalMachine.OpenSubKey(keyPath);

					if ((key != null))
					{
						subkeylist = key.GetSubKeyNames();
						key.Close();
						// Each subkey is one installed modem entry; its full path is passed on for
						// DetectInternalModem to open.
						for (_i = 0; _i < subkeylist.Length; _i++)
						{
							valuePath = keyPath + "\\" + subkeylist[_i];

							// DetectInternalModem reopens the entry from valuePath, so the closed
							// key passed in is not used.
							if (this.DetectInternalModem(key, valuePath, ref id))
							{
								return;
							}
						}
					}
				}
				// Reached when no internal modem matched this port, including when the class key
				// is missing.
				this.DetectExternalModem(ref id);
			}
			catch (Exception ex)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ": " + id.ConnectionName, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.failure, true);
			}
		}

		/// <summary>
		/// Reads one installed modem's registry entry and, if it is attached to this port, builds a
		/// CModem from its Settings, Init and Hangup subkeys and confirms it by probing the port. A
		/// missing required value returns false. On success id becomes a MODEM device described as
		/// "Internal Modem" carrying the built settings.
		/// </summary>
		private bool DetectInternalModem(RegistryKey key, String subkey, ref SerialConnectionIDInfo id)
		{
			bool result = false;
			
			try
			{
				CModem modem = new CModem();
				String attachedto = "";
				String regValue = "";
				String valuePath = "";
				// The key parameter is replaced here; only the subkey path is used.
				key = Registry.LocalMachine.OpenSubKey(subkey);
				// Runs once; the if-chain inside returns from every branch that decides the
				// outcome.
				for (int i = 0; i < 1; i++)
				{
					if ((key != null))
					{
						// The entry must name exactly this port, for example "COM3" for a
						// connection named COM3.
						attachedto = (String)key.GetValue("AttachedTo");
						if (attachedto == null)
						{
							key.Close();
							return false;
						}
						else if (attachedto != id.ConnectionName)
						{
							key.Close();
							return false;
						}
						else if (attachedto.Length <= 3)
						{
							key.Close();
							return false;
						}
						else if (attachedto.IndexOf("COM", 0, attachedto.Length - 1) < 0)
						{
							key.Close();
							return false;
						}
						else
						{
							attachedto = attachedto.Substring(3, attachedto.Length - 3);
							String slot = (String)key.GetValue("ProviderName");
							key.Close();
							// Dialing settings come from the entry's Settings subkey.
							valuePath = subkey + "\\Settings";
							key = Registry.LocalMachine.OpenSubKey(valuePath);
							if ((key == null))
							{
								return false;
							}

							// The registry DialPrefix starts the dial prefix, and the Tone value,
							// when present, is appended to it below.
							regValue = (String)key.GetValue("DialPrefix");
							if (regValue == null)
							{
								key.Close();
								return false;
							}
							else
							{
								modem.DialPrefix = regValue;
								// The registry Prefix value becomes the attention code sent before
								// every command.
								regValue = (String)key.GetValue("Prefix");
								if (regValue == null)
								{
									key.Close();
									return false;
								}
								else
								{
									modem.AttentionCode = regValue;
									regValue = (String)key.GetValue("Compression_Off");
									if (regValue == null)
									{
										key.Close();
										return false;
									}
									else
									{
										modem.Compression = regValue;
										// A missing Tone value closes the key and falls through to
										// return false.
										regValue = (String)key.GetValue("Tone");
										if (regValue == null)
										{
											key.Close();
										}
										else
										{
											modem.DialPrefix += regValue;
											regValue = (String)key.GetValue("ErrorControl_Off");
											if (regValue == null)
											{
												key.Close();
												return false;
											}
											else
											{
												modem.ErrorControl = regValue;
												modem.EscapeString = "+++";
												// Hardware flow control is the only flow-control
												// value read.
												regValue = (String)key.GetValue("FlowControl_Hard");
												if (regValue == null)
												{
													key.Close();
													return false;
												}
												else
												{
													modem.FlowControl = regValue;
													modem.IsConnected = false;
													modem.PhoneString = "12345";
													modem.SetupString = "E1";
													modem.SiteDescription = "A site";
													key.Close();
													// The initialization command is read from value "2"
													// of the Init subkey.
													valuePath = subkey + "\\Init";
													key = Registry.LocalMachine.OpenSubKey(valuePath);
													if ((key == null))
													{
														return false;
													}

													regValue = (String)key.GetValue("2");
													if (regValue == null)
													{
														key.Close();
													}
													else
													{
														// Leading AT and "<cr>" markers are removed, because
														// ModemConnect and DetectInternalModem1 add the
														// attention code and carriage return themselves; "
														// ATE0V1<cr>" becomes "E0V1".
														modem.InitString = regValue.Trim();
														// A trimmed init string shorter than two characters
														// makes Substring throw, which the generic catch
														// turns into false.
														if (modem.InitString.Substring(0, 2) == "AT")
														{
															modem.InitString = modem.InitString.Substring(2, modem.InitString.Length - 2);
														}
														modem.InitString = modem.InitString.Replace("<cr>", "");
														key.Close();
														valuePath = subkey + "\\Hangup";
														key = Registry.LocalMachine.OpenSubKey(valuePath);
														if ((key == null))
														{
															return false;
														}

														// The hangup command is read from value "1" of the
														// Hangup subkey.
														regValue = (String)key.GetValue("1");
														if ((regValue == null))
														{
															key.Close();
														}
														else
														{
															modem.HangupString = regValue;
															key.Close();
															modem.HangupString = modem.HangupString.Replace("<cr>", "");
															// Every "AT" occurrence is removed, so "ATH<cr>"
															// becomes "H" once the marker is also stripped.
															modem.HangupString = modem.HangupString.Replace("AT", "");
															// The registry setup string is not used; this fixed
															// setup string replaces the "E1" assigned earlier.
															modem.SetupString = "E1 Q0 &B1 &C1 &D2 &M0 &K0";
															// The settings are accepted only when the modem
															// answers on the port.
															if (this.DetectInternalModem1(ref id, ref modem))
															{
																id.Device = DeviceKey.MODEM;
																id.DeviceInfo = modem;
																id.Description = "Internal Modem";
																return true;
															}
															else
															{
																return false;
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
				return result;
			}
			catch (System.Security.SecurityException ex)
			{
				// Denied registry access is reported at module level and yields false.
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ": " + id.ConnectionName, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.module, true);
				return result;
			}
			catch (Exception ex)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodInfo.GetCurrentMethod().Name + ": " + id.ConnectionName, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.failure, true);
				return result;
			}
		}

		/// <summary>
		/// Probes the port with the attention code plus init string and a carriage return, sent
		/// twice with 500 ms between; the result of the first exchange is ignored and only an "OK"
		/// in the second counts. The port is closed in the finally block whatever happens.
		/// </summary>
		private bool DetectInternalModem1(ref SerialConnectionIDInfo id, ref CModem ModemProp)
		{
			bool result = false;
			
			try
			{
				// Closed first because the port name cannot be changed while open.
				if (m_SerialPort.IsOpen)
				{
					m_SerialPort.Close();
				}
				m_SerialPort.PortName = String.Format("COM{0}", id.Port);
				// A port that cannot be opened, for example because another program holds it, ends
				// the probe with false.
				if (!IsPortAvailable(id.Port))
				{
					return false;
				}
				// ASCIIEncoding turns any non-ASCII character into '?'.
				string tempstring = ModemProp.AttentionCode + ModemProp.InitString + "\r";
				System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
				byte[] _sendstr_1 = encoder.GetBytes(tempstring);
				int retlen = 0;
				byte[] _recvbyte_1 = new byte[100];
				byte[] _retbyte_1 = new byte[100];
				Thread.Sleep(100);
				// Each single-byte Read in WriteReadPort waits at most 600 ms, so a silent port
				// ends the exchange with false after about 600 ms.
				m_SerialPort.ReadTimeout = 600;
				CModem _ConnectionProperties = (CModem)ConnIDInfo.DeviceInfo;
				// The baud rate comes from the connection's current CModem, not from the modem
				// settings being probed; 0 falls back to BaudRate.
				if (_ConnectionProperties.BaudRate == 0)
				{
					m_SerialPort.BaudRate = BaudRate;
				}
				else
				{
					m_SerialPort.BaudRate = _ConnectionProperties.BaudRate;
				}
				m_SerialPort.Open();
				// The outcome of this first exchange is discarded.
				WriteReadPort(_sendstr_1, _sendstr_1.Length, 0, ref _retbyte_1, ref retlen, "OK");	
				Thread.Sleep(500);
				// Only the second exchange decides the result.
				if (WriteReadPort(_sendstr_1, _sendstr_1.Length, 0, ref _retbyte_1, ref retlen, "OK"))
				{
					result = true;
				}
			}
			catch
			{
				return result;
			}
			finally
			{
				// Runs on every path, so the port is closed after the probe even on success.
				m_SerialPort.Close();
			}

			return result;
		}

		/// <summary>
		/// Probes the port with a fixed AT command string sent twice; the first reply is ignored,
		/// and an "OK" in the second marks id as a MODEM device named "External Modem" with a fixed
		/// default command profile. The port is always closed afterwards, and any exception gives
		/// false.
		/// </summary>
		private bool DetectExternalModem(ref SerialConnectionIDInfo id)
		{
			bool result = false;
			
			try
			{
				int _retlen = 0;
				byte[] _recvbyte = new byte[100];
				byte[] _retbyte = new byte[100];

				if (m_SerialPort.IsOpen)
				{
					m_SerialPort.Close();
				}
				m_SerialPort.PortName = String.Format("COM{0}", id.Port);
				if (!IsPortAvailable(id.Port))
				{
					return false;
				}
				Thread.Sleep(100);
				// Each single-byte read waits at most 600 ms.
				m_SerialPort.ReadTimeout = 600;
				System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();

				// The command ends with a carriage return, as WriteReadPort sends bytes exactly as
				// given.
				string tempstring = "AT&FV1E0\r";

				// The baud rate is taken from the connection's current CModem; 0 falls back to
				// BaudRate.
				CModem ConnectionProperties = (CModem)ConnIDInfo.DeviceInfo;
				if (ConnectionProperties.BaudRate == 0)
				{
					m_SerialPort.BaudRate = BaudRate;
				}
				else
				{
					m_SerialPort.BaudRate = ConnectionProperties.BaudRate;
				}
				
				m_SerialPort.Open();

				byte[] _sendstr = encoder.GetBytes(tempstring);
				WriteReadPort(_sendstr, _sendstr.Length, 0, ref _recvbyte, ref _retlen, "OK");

				Thread.Sleep(500);
				// Only the second exchange decides the result; the first is discarded.
				if ((WriteReadPort(_sendstr, _sendstr.Length, 0, ref _recvbyte, ref _retlen, "OK")))
				{
					// These defaults are what ModemConnect will later send for this port unless
					// the user edits the device settings.
					CModem modem = new CModem();
					modem.AttentionCode = "AT";
					modem.DialPrefix = "DT";
					modem.PhoneString = "12345";
					modem.EscapeString = "+++";
					modem.HangupString = "H0";
					modem.InitString = "&FV1E0";
					modem.SetupString = "&D1E1S0=1&C1B1 &A0 X0";
					modem.SiteDescription = "A site";
					modem.IsConnected = false;
					modem.Compression = "";
					modem.ErrorControl = "";
					modem.FlowControl = "";
					id.Device = DeviceKey.MODEM;
					id.DeviceInfo = modem;
					id.Description = "External Modem";
					result = true;
				}
			}
			catch
			{
				return result;
			}
			finally
			{
				m_SerialPort.Close();
			}

			return result;
		}

		/// <summary>
		/// Dials the modem described by ConnIDInfo.DeviceInfo: opens the port if needed, then sends
		/// the init, setup, flow-control, error-control and compression commands, each as attention
		/// code plus text plus carriage return and each waiting for "OK", and finally the dial
		/// command waiting for "CONNECT". Any missing reply returns false with the port still open,
		/// and success marks the modem connected. Exceptions, including a command longer than the
		/// 500-byte buffer, are rethrown to the caller.
		/// </summary>
		private bool ModemConnect()
		{
			String ExcptInfo = "";
			
			CultureInfo CI = Thread.CurrentThread.CurrentCulture;
			int _i;
			int apos, epos;
			try
			{
				ExcptInfo = " : " + ConnIDInfo.ConnectionName;
				// DeviceInfo must be a CModem; the cast throws otherwise.
				CModem _modem = (CModem)ConnIDInfo.DeviceInfo;
				// Every command is built in this 500-byte buffer; a longer command throws
				// IndexOutOfRangeException.
				byte[] _sendbyte = new byte[500];
				//open port
				
				this.InitSerialPortProp();
				// InitSerialPortProp above has already applied the modem's baud rate when it is
				// nonzero.
				if ((!m_SerialPort.IsOpen))
				{
					m_SerialPort.Open();
					ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".ModemConnect(): " + ConnIDInfo.ConnectionName, RM.GetString("MsgPortOpened", CultureInfo.InvariantCulture), RM.GetString("MsgPortOpened", CI), OutputKey.normal);
				}
				// The modem's TimeOut is in seconds and bounds each single-byte read: 30 gives
				// 30000 ms.
				m_SerialPort.ReadTimeout = _modem.TimeOut * 1000;

				//send initstring
				int apos_1;
				byte[] _recvbyte_1 = new byte[_sendbyte.Length + 500];
				int recvlen_2 = 0;

				// An init string of two characters or fewer is not sent at all.
				if (_modem.InitString.Length > 2)
				{
					if (_modem.InitString.Substring(0, 2) == "AT")
					{
						// The leading AT is stripped from the stored CModem itself, so the change
						// persists after this call.
						_modem.InitString = _modem.InitString.Substring(2, _modem.InitString.Length - 2);
					}
					apos_1 = 0;
					for (_i = 0; _i < _modem.AttentionCode.Length; _i++)
					{
						_sendbyte[apos_1++] = Convert.ToByte(_modem.AttentionCode[_i]);
					}
					for (_i = 0; _i < _modem.InitString.Length; _i++)
					{
						_sendbyte[apos_1++] = Convert.ToByte(_modem.InitString[_i]);
					}
					// Each command ends with a carriage return, byte 13.
					_sendbyte[apos_1++] = 13; //add <cr>
					//write port
					epos = apos_1;
					ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".ModemConnect(): " + ConnIDInfo.ConnectionName, RM.GetString("MsgModemSetupSent", CultureInfo.InvariantCulture), RM.GetString("MsgModemInitSent", CI), OutputKey.normal);
					Array.Clear(_recvbyte_1, 0, _recvbyte_1.Length);
					if (!WriteReadPort(_sendbyte, epos, 0, ref _recvbyte_1, ref recvlen_2, "OK"))
					{
						ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".ModemConnect(): " + ConnIDInfo.ConnectionName, RM.GetString("MsgModemNoResponse", CultureInfo.InvariantCulture), RM.GetString("MsgModemNoResponse", CI), OutputKey.failure);
						return false;
					}
					Thread.Sleep(200);
				}

				//send setupsting
				if ((_modem.SetupString.Length > 0))
				{
					// Optional commands are sent only when their text is nonempty, in the order
					// setup, flow control, error control, compression.
					apos_1 = 0;
					for (_i = 0; _i < _modem.AttentionCode.Length; _i++)
					{
						_sendbyte[apos_1++] = Convert.ToByte(_modem.AttentionCode[_i]);
					}
					for (_i = 0; _i < _modem.SetupString.Length; _i++)
					{
						_sendbyte[apos_1++] = Convert.ToByte(_modem.SetupString[_i]);
					}
					_sendbyte[apos_1++] = 13; //add <cr>
					//write port
					epos = apos_1;
					ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".ModemConnect(): " + ConnIDInfo.ConnectionName, RM.GetString("MsgModemSetupSent", CultureInfo.InvariantCulture), RM.GetString("MsgModemSetupSent", CI), OutputKey.normal);
					Array.Clear(_recvbyte_1, 0, _recvbyte_1.Length);
					if (!WriteReadPort(_sendbyte, epos, 0, ref _recvbyte_1, ref recvlen_2, "OK"))
					{
						ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".ModemConnect(): " + ConnIDInfo.ConnectionName, RM.GetString("MsgModemNoResponse", CultureInfo.InvariantCulture), RM.GetString("MsgModemNoResponse", CI), OutputKey.failure);
						return false;
					}
					Thread.Sleep(200);
				}

				//send flowcontrol
				if ((_modem.FlowControl.Length > 0))
				{
					apos_1 = 0;
					for (_i = 0; _i < _modem.AttentionCode.Length; _i++)
					{
						_sendbyte[apos_1++] = Convert.ToByte(_modem.AttentionCode[_i]);
					}
					for (_i = 0; _i < _modem.FlowControl.Length; _i++)
					{
						_sendbyte[apos_1++] = Convert.ToByte(_modem.FlowControl[_i]);
					}
					_sendbyte[apos_1++] = 13; //add <cr>
					//write port
					epos = apos_1;
					ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".ModemConnect(): " + ConnIDInfo.ConnectionName, RM.GetString("MsgModemFlowControlSent", CultureInfo.InvariantCulture), RM.GetString("MsgModemFlowControlSent", CI), OutputKey.normal);
					Array.Clear(_recvbyte_1, 0, _recvbyte_1.Length);
					if (!WriteReadPort(_sendbyte, epos, 0, ref _recvbyte_1, ref recvlen_2, "OK"))
					{
						ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".ModemConnect(): " + ConnIDInfo.ConnectionName, RM.GetString("MsgModemNoResponse", CultureInfo.InvariantCulture), RM.GetString("MsgModemNoResponse", CI), OutputKey.failure);
						return false;
					}
					Thread.Sleep(200);
				}

				//send ErrorControl
				if (_modem.ErrorControl.Length > 0)
				{
					apos_1 = 0;
					for (_i = 0; _i < _modem.AttentionCode.Length; _i++)
					{
						_sendbyte[apos_1++] = Convert.ToByte(_modem.AttentionCode[_i]);
					}
					for (_i = 0; _i < _modem.ErrorControl.Length; _i++)
					{
						_sendbyte[apos_1++] = Convert.ToByte(_modem.ErrorControl[_i]);
					}
					_sendbyte[apos_1++] = 13; //add <cr>
					//write port
					epos = apos_1;
					ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".ModemConnect(): " + ConnIDInfo.ConnectionName, RM.GetString("MsgModemErrorControlSent", CultureInfo.InvariantCulture), RM.GetString("MsgModemErrorControlSent", CI), OutputKey.normal);
					Array.Clear(_recvbyte_1, 0, _recvbyte_1.Length);
					if (!WriteReadPort(_sendbyte, epos, 0, ref _recvbyte_1, ref recvlen_2, "OK"))
					{
						ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".ModemConnect(): " + ConnIDInfo.ConnectionName, RM.GetString("MsgModemNoResponse", CultureInfo.InvariantCulture), RM.GetString("MsgModemNoResponse", CI), OutputKey.failure);
						return false;
					}
					Thread.Sleep(200);
				}

				//send Compression
				if (_modem.Compression.Length > 0)
				{
					apos_1 = 0;
					for (_i = 0; _i < _modem.AttentionCode.Length; _i++)
					{
						_sendbyte[apos_1++] = Convert.ToByte(_modem.AttentionCode[_i]);
					}
					for (_i = 0; _i < _modem.Compression.Length; _i++)
					{
						_sendbyte[apos_1++] = Convert.ToByte(_modem.Compression[_i]);
					}
					_sendbyte[apos_1++] = 13; //add <cr>
					//write port
					epos = apos_1;
					ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".ModemConnect(): " + ConnIDInfo.ConnectionName, RM.GetString("MsgModemCompressionSent", CultureInfo.InvariantCulture), RM.GetString("MsgModemCompressionSent", CI), OutputKey.normal);
					Array.Clear(_recvbyte_1, 0, _recvbyte_1.Length);
					if (!WriteReadPort(_sendbyte, epos, 0, ref _recvbyte_1, ref recvlen_2, "OK"))
					{
						ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".ModemConnect(): " + ConnIDInfo.ConnectionName, RM.GetString("MsgModemNoResponse", CultureInfo.InvariantCulture), RM.GetString("MsgModemNoResponse", CI), OutputKey.failure);
						return false;
					}
					Thread.Sleep(200);
				}

				//dial
				apos = 0;

				// The dial command is attention code, dial prefix, a space, the phone number, then
				// LF and CR; with "AT", "DT" and "12345" that is 11 bytes.
				for (_i = 0; _i < _modem.AttentionCode.Length; _i++)
				{
					_sendbyte[apos++] = Convert.ToByte(_modem.AttentionCode[_i]);
				}
				//send DialPrefix
				for (_i = 0; _i < _modem.DialPrefix.Length; _i++)
				{
					_sendbyte[apos++] = Convert.ToByte(_modem.DialPrefix[_i]);
				}
				//send space
				_sendbyte[apos++] = (int)' ';
				//send phoneno
				for (_i = 0; _i < _modem.PhoneString.Length; _i++)
				{
					_sendbyte[apos++] = Convert.ToByte(_modem.PhoneString[_i]);
				}
				//confirm
				_sendbyte[apos++] = 10;
				// The dial is confirmed by "CONNECT" rather than "OK".
				_sendbyte[apos++] = 13;

				//write port
				epos = apos;
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".ModemConnect(): " + ConnIDInfo.ConnectionName, RM.GetString("MsgModemDialSent", CultureInfo.InvariantCulture), RM.GetString("MsgModemDialSent", CI), OutputKey.normal);
				Array.Clear(_recvbyte_1, 0, _recvbyte_1.Length);
				// The wait for CONNECT uses the same per-byte timeout as the other commands.
				if (!WriteReadPort(_sendbyte, epos, 0, ref _recvbyte_1, ref recvlen_2, "CONNECT"))
				{
					ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".ModemConnect(): " + ConnIDInfo.ConnectionName, RM.GetString("MsgModemNoResponse", CultureInfo.InvariantCulture), RM.GetString("MsgModemNoResponse", CI), OutputKey.failure);
					return false;
				}
				// Pauses a second after CONNECT before the connection is treated as ready.
				Thread.Sleep(1000);
				_modem.IsConnected = true;
				return true;
			}
			catch (Exception ex)
			{
				// Rethrown so Contact and OpenConnection report the failure through their own
				// catch blocks.
				throw ex;
			}
		}

		/// <summary>
		/// Leaves a modem call: returns true at once when the port is closed, the device is not a
		/// modem or the modem is not marked connected. Otherwise it sends the escape string one
		/// character at a time, retrying once with wider spacing, then the hangup command; each
		/// waits for "OK". Both exchanges run in disconnect mode, so they keep reading even though
		/// CloseConnection has already raised the cancel flag.
		/// </summary>
		private bool ModemDisConnect()
		{
			bool result = false;
			
			try
			{
				CultureInfo CI = Thread.CurrentThread.CurrentCulture;
				int _i;
				CModem _modem = (CModem)ConnIDInfo.DeviceInfo;

				// A closed port has no call to end.
				if (!m_SerialPort.IsOpen)
				{
					return true;
				}

				// Direct devices have nothing to hang up.
				if (ConnIDInfo.Device != DeviceKey.MODEM)
				{
					return true;
				}

				if (_modem.IsConnected == false)
				{
					return true;
				}

				//send escape command 	
				byte[] _sendbyte = new byte[500];
				// The escape string goes into the buffer without a line ending; epos takes its
				// length from the loop counter.
				for (_i = 0; _i < _modem.EscapeString.Length; _i++)
				{
					_sendbyte[_i] = Convert.ToByte(_modem.EscapeString[_i]);
				}

				int apos_1;
				int epos = _i;

				// Each single-byte read during disconnect waits at most 3 seconds.
				m_SerialPort.ReadTimeout = 3000;

                byte[] _retbyte = new byte[_sendbyte.Length + 5000];
				int _retlen = 0;

				Array.Clear(_retbyte, 0, _retbyte.Length);
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".ModemDesConnect(): " + ConnIDInfo.ConnectionName, RM.GetString("EscapeCmdSent", CultureInfo.InvariantCulture), RM.GetString("EscapeCmdSent", CI), OutputKey.normal);
				// Characters are sent with 50 ms gaps, so "+++" spans about 150 ms.
				if (!WriteReadPort(_sendbyte, epos, 50, ref _retbyte, ref _retlen, "OK", true))
				{
					Thread.Sleep(500);
					// After a 500 ms pause the escape is retried with 150 ms gaps between
					// characters.
					if (!WriteReadPort(_sendbyte, epos, 150, ref _retbyte, ref _retlen, "OK", true))
					{
						ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".ModemDesConnect(): " + ConnIDInfo.ConnectionName, RM.GetString("EscapeCmdNoResponse", CultureInfo.InvariantCulture), RM.GetString("EscapeCmdNoResponse", CI), OutputKey.failure);

						// After two silent escapes the modem is marked disconnected anyway, so a
						// later open dials again.
						_modem.IsConnected = false;

						return false;
					}
				}
				_modem.IsConnected = true;
				Thread.Sleep(1000);

				//------------------ send hangup command
				apos_1 = 0;

				//send AttentionCode
				for (_i = 0; _i < _modem.AttentionCode.Length; _i++)
				{
					_sendbyte[apos_1++] = Convert.ToByte(_modem.AttentionCode[_i]);
				}
				//send hangup
				for (int _j = 0; _j < _modem.HangupString.Length; _j++)
				{
					_sendbyte[apos_1++] = Convert.ToByte(_modem.HangupString[_j]);
				}
				// The hangup command ends with LF then CR, like the dial command.
				_sendbyte[apos_1++] = 10;
				_sendbyte[apos_1++] = 13;

				epos = apos_1;
				_retlen = 0;

				Array.Clear(_retbyte, 0, _retbyte.Length);
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".ModemDesConnect(): " + ConnIDInfo.ConnectionName, RM.GetString("HangupCmdSent", CultureInfo.InvariantCulture), RM.GetString("HangupCmdSent", CI), OutputKey.normal);
				// A hangup without "OK" returns false and leaves IsConnected set.
				if (!WriteReadPort(_sendbyte, epos, 0, ref _retbyte, ref _retlen, "OK", true))
				{
					ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".ModemDesConnect(): " + ConnIDInfo.ConnectionName, RM.GetString("HandupCmdNoResponse", CultureInfo.InvariantCulture), RM.GetString("HandupCmdNoResponse", CI), OutputKey.failure);
					return false;
				}

				// Only a confirmed hangup clears the connected mark through this path.
				_modem.IsConnected = false;
				result = true;
				return result;
			}
			catch (Exception ex)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".ModemDesConnect(): " + ConnIDInfo.ConnectionName, ex.Message, OutputKey.failure);
				return false;
			}
		}

		/// <summary>
		/// Parses text as a number with invariant culture and any numeric style and rounds it to an
		/// int. Text that fails to parse leaves number at 0, so the result is 0; defaultNumber is
		/// returned only when the conversion throws, as for "1e12", which is beyond the Int32
		/// range. Convert.ToInt32 rounds halves to even, so "9600.5" gives 9600.
		/// </summary>
		private int GetSafeParsedInt(String argText, int defaultNumber)
		{
			try 
			{
				double number;
				double.TryParse( argText, NumberStyles.Any, NumberFormatInfo.InvariantInfo, out number);
				return Convert.ToInt32(number);
			}
			catch (Exception)
			{ 
				return defaultNumber;
			}
		}

		/// <summary>
		/// Tests a port by opening and closing it, leaving PortName set to that port as a side
		/// effect. Any failure, such as a missing port or one held by another program, is logged
		/// and gives false. The port object must be closed on entry, since renaming an open port
		/// throws.
		/// </summary>
		private bool IsPortAvailable(int port)
		{
			try
			{
				m_SerialPort.PortName = String.Format("COM{0}", port);
				m_SerialPort.Open();
				m_SerialPort.Close();
				return true;
			}
			catch (Exception ex)
			{
				ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".IsPortAvailable(): " + m_SerialPort.PortName, ex.Message, OutputKey.failure);
				return false;
			}
		}

        /// <summary>
        /// Exchange that aborts as soon as IsCancelContact is set; exceptions give false with
        /// retlen 0.
        /// </summary>
        private bool WriteReadPort(byte[] sendbyte, int sendlen, int delay, ref byte[] rbyte, ref int retlen, String matchstring)
		{
			try
			{
				return WriteReadPort(sendbyte, sendlen, delay, ref rbyte, ref retlen, matchstring, false);
			}
			catch
			{
				retlen = 0;
				return false;
			}
		}

		/// <summary>
		/// Writes sendlen bytes, optionally one at a time with a delay, then reads the reply one
		/// byte per Read call into rbyte while also building it as a string, and returns true once
		/// matchstring is found in it. Each Read blocks for up to ReadTimeout, so a quiet line
		/// throws a TimeoutException that the catch turns into false with retlen 0. retlen
		/// otherwise returns the number of bytes stored.
		/// </summary>
		private bool WriteReadPort(byte[] sendbyte, int sendlen, int delay, ref byte[] rbyte, ref int retlen, String matchstring, bool argIsDisconnecting)
		{
			bool result = false;
			try
			{
				int epos;
				String outstr = "";
				int _i;
				int pos;
				int elapsed = 0;

				// Single-byte staging buffer; only its first element is used per read.
				byte[] _retbyte = new byte[rbyte.Length];

				epos = 0;
				_i = 0;
				// rbyte is zeroed so bytes from a previous exchange do not remain after the new
				// reply.
				for (_i = 0; _i < rbyte.Length; _i++)
				{
					rbyte[_i] = 0;
				}
				//write port
				if (delay == 0)
				{
					// With delay 0 the whole command goes out in one write.
					m_SerialPort.Write(sendbyte, 0, sendlen);
				}
				else
				{
					for (int _j = 0; _j < sendlen; _j++)
					{
						m_SerialPort.Write(sendbyte, _j, 1);

						Thread.Sleep(delay);
					}
				}

				do
				{
					// Outside disconnect mode a cancellation ends the exchange at the next byte.
					if (IsCancelContact)
					{
						// In disconnect mode a cancellation only starts a counter, and reading
						// ends once the counter passes ReadTimeout.
						if (argIsDisconnecting == false)
						{
							return false;
						}
						else if (elapsed > m_SerialPort.ReadTimeout) //operation is canceled, but disconnecting goes on until timed out
						{
							return false;
						}
						else
						{
							// Each pass adds 1 to elapsed, so the limit is counted in loop passes.
							elapsed += 1; //add 1 ms, let loop count to timeout
						}
					}

					// Reads one byte at a time so the match test runs after each received
					// character.
					retlen = m_SerialPort.Read(_retbyte, 0, 1);
					if (retlen > 0)
					{
						// The last slot is kept free: with a 100-byte buffer at most 98 bytes are
						// stored before the overflow branch fires.
						if ((epos + retlen < rbyte.Length - 1))
						{
							System.Array.Copy(_retbyte, 0, rbyte, epos, retlen);
							epos += retlen;

							for (_i = 0; _i < retlen; _i++)
							{
								outstr += Convert.ToChar(_retbyte[_i]);
							}

							// An empty matchstring never ends the loop early, so reading continues
							// until a timeout or an overflow.
							if (matchstring.Length > 0)
							{
								pos = outstr.IndexOf(matchstring, 0, outstr.Length);

								if ((pos > 0) && (pos < outstr.Length))
								{
									result = true;
									break;
								}
							}
						}
						else
						{
							CultureInfo CI = Thread.CurrentThread.CurrentCulture;
							ACR.PRIVONO.TRPublic.Preferences.PrefsSingleton.PromptMsg(this.GetType().Name + ".WriteReadPort(): " + m_SerialPort.PortName + ":WriteReadPort: ", RM.GetString("ArrayOverflow", CultureInfo.InvariantCulture), RM.GetString("ArrayOverflow", CI), OutputKey.failure);
							result = false;
							retlen = epos;
							return result;
						}
					}
					else
					{
						// A zero-length read ends the loop with the bytes collected so far.
						break;
					}
				} while (true);

				// On a match or a zero-length read, retlen reports the total bytes stored rather
				// than the last read size.
				retlen = epos;
				return result;
			}
			catch 
			{
				// Timeouts and port errors end up here, reported as no bytes and no match.
				retlen = 0;
				return false;
			}
		}
		#endregion

		#region NonAPI Types
		//the class implement the IComparer interface
		internal class CPortSort : IComparer
		{
			// Test the sorting order of the key and makesure the com port is in sequence
			public int Compare(Object x, Object y)
			{
				// Orders entries by numeric port, so COM2 precedes COM10;
				// non-SerialConnectionIDInfo elements make the cast throw.
				return((SerialConnectionIDInfo)x).Port.CompareTo(((SerialConnectionIDInfo)y).Port);
			}
		}
		#endregion
	}
}
