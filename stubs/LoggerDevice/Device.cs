// Stand-in for a data logger (a device): the state one logger keeps, and its answers to the
// commands that the program's logger drivers send. One subclass per protocol family.
using System.Collections.Generic;

namespace LoggerDevice
{
	public abstract class Device
	{
		/// <summary>The cable echoes each command ahead of the answer (IC-101, Lite-Link).</summary>
		public bool Echo = true;

		/// <summary>
		/// Length of the command at the start of the bytes received: 0 while more bytes are needed,
		/// -1 when the first byte starts no command (it is dropped).
		/// </summary>
		public abstract int CommandLength(List<byte> received);

		/// <summary>The answer to one whole command, from the state the device holds (null: none).</summary>
		public abstract byte[] Answer(byte[] command);
	}
}
