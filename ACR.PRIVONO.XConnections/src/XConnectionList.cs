/*
 * Gives a list of XConnection items that is typed at compile time, built on CollectionBase. Every
 * member forwards to the base class's untyped List, and Add returns the index where the item was
 * placed.
 */
using System;
using System.Collections;

namespace ACR.PRIVONO.XConnections
{
	public class XConnectionList : CollectionBase
	{
		public XConnection this[int index]
		{
			get
			{
				// This cast throws if another type was stored through the base class's untyped
				// IList interface.
				return (XConnection)List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		public int Add(XConnection connection)
		{
			return List.Add(connection);
		}

		public void Insert(int index, XConnection connection)
		{
			List.Insert(index, connection);
		}

		public void Remove(XConnection connection)
		{
			List.Remove(connection);
		}

		public bool Contains(XConnection connection)
		{
			return List.Contains(connection);
		}

		public int IndexOf(XConnection connection)
		{
			return List.IndexOf(connection);
		}
	}
}
