/*
 * Typed list of channels over CollectionBase; each member forwards to the untyped List, whose
 * default validation rejects null items.
 */
using System;
using System.Collections;

namespace ACR.PRIVONO.TRDrivers
{
	public class BaseChannelList : CollectionBase
	{
		public BaseChannel this[int index]
		{
			get				{ return (BaseChannel) this.List[index]; }
			set				{ this.List[index] = value; }
		}
		
		public int Add(BaseChannel channel)
		{
			return this.List.Add(channel);
		}

		public void Insert(int index, BaseChannel channel)
		{
			this.List.Insert(index, channel);
		}

		public void Remove(BaseChannel channel)
		{
			// Throws ArgumentException when the channel is absent.
			this.List.Remove(channel);
		}

		public bool Contains(BaseChannel channel)
		{
			return this.List.Contains(channel);
		}

		/// <summary>
		/// Returns -1 when the channel is not in the list.
		/// </summary>
		public int IndexOf(BaseChannel channel)
		{
			return this.List.IndexOf(channel);
		}
	}
}
