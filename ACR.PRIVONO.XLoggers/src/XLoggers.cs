/*
 * Declares an empty logger type with one shared static loaded flag, and a typed list that keeps
 * loggers in CollectionBase's inner list and passes each call on to it.
 */
using System;
using System.Collections;

namespace ACR.PRIVONO.XLoggers
{
	public class XLogger
	{
		/// <summary>
		/// Static, so every XLogger shares this one value; it starts false.
		/// </summary>
		public static bool IsLoaded = false;

		public XLogger()
		{
		}
	}

	public class XLoggerList : System.Collections.CollectionBase
	{
		public XLogger this[int index]  
		{
			get  
			{
				// Casts the untyped stored item back to XLogger; an index outside the list throws.
				return( (XLogger) List[index] );
			}
			set  
			{
				List[index] = value;
			}
		}
  
		/// <summary>
		/// Returns the index where the logger was appended.
		/// </summary>
		public int Add( XLogger logger)
		{
			return( List.Add( logger ) );
		}

		public void Insert( int index, XLogger logger)  
		{
			List.Insert( index, logger );
		}

		public void Remove( XLogger logger)  
		{
			List.Remove( logger );
		}

		public bool Contains( XLogger logger)  
		{
			return( List.Contains( logger ) );
		}

		public int IndexOf( XLogger logger ) 
		{
			return( List.IndexOf( logger ) );
		}

	}

	
}
