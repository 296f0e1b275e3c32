/*
 * Groups a connection driver with a logger driver and a worker thread; CommunicationDisplay reads
 * it from a tree node's Tag.
 */
using System.Threading;
using ACR.PRIVONO.TRDrivers;

namespace ACR.PRIVONO.Communications
{
    public class MainConnection
    {

		#region Public Fields

		public static bool IsLoaded;
        public BaseConnection XDriver;
		public BaseLogger XLoggerDriver;
		public Thread XWorkThread;

		#endregion Public Fields
    }
}
