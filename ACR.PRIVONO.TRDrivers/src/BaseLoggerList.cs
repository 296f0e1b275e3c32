using System.Collections;

namespace ACR.PRIVONO.TRDrivers
{
	/// <summary>
	/// Smart collection class for storing collections of BaseLoggers
	/// some (or less or more) or all of which can be loggers currently connected on the system.
	/// </summary>
	public class BaseLoggerList : CollectionBase
	{
		#region METHODS

		public BaseLogger this[int index] 
		{
			// The cast throws InvalidCastException if anything other than a BaseLogger was stored
			// through the untyped List.
			get { return( (BaseLogger) List[index] ); }
			set { List[index] = value; }
		}

		/// <summary>
		/// Returns the index where the logger landed; the same logger may be added twice, since
		/// nothing here checks for duplicates.
		/// </summary>
		public int Add(BaseLogger logger) { return List.Add(logger); }

		public void Insert(int index, BaseLogger logger) { List.Insert(index, logger); }

		/// <summary>
		/// Removes only the first matching entry; the underlying list throws if the logger is
		/// absent.
		/// </summary>
		public void Remove(BaseLogger logger) { List.Remove(logger); }

		public bool Contains(BaseLogger logger) { return List.Contains(logger); }

		public int IndexOf(BaseLogger logger) { return List.IndexOf(logger); }

		#endregion
	}
}
