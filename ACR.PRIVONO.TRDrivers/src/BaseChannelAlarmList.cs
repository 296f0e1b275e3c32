/*
 * Typed list of channel alarms over CollectionBase. Each member forwards to the untyped List,
 * whose default validation rejects null items.
 */
using System;
using System.Collections;

namespace ACR.PRIVONO.TRDrivers
{
	public class BaseChannelAlarmList : CollectionBase
	{
		public BaseChannelAlarm this[int index]
		{
			get				{ return (BaseChannelAlarm) this.List[index]; }
			set				{ this.List[index] = value; }
		}
		
		/// <summary>
		/// Returns the zero-based index of the added alarm; duplicates are accepted.
		/// </summary>
		public int Add(BaseChannelAlarm channelAlarm)
		{
			return this.List.Add(channelAlarm);
		}

		public void Insert(int index, BaseChannelAlarm channelAlarm)
		{
			this.List.Insert(index, channelAlarm);
		}

		public void Remove(BaseChannelAlarm channelAlarm)
		{
			// Throws ArgumentException when the alarm is not in the list.
			this.List.Remove(channelAlarm);
		}

		public bool Contains(BaseChannelAlarm channelAlarm)
		{
			return this.List.Contains(channelAlarm);
		}

		public int IndexOf(BaseChannelAlarm channelAlarm)
		{
			return this.List.IndexOf(channelAlarm);
		}
	}
}
