/*
 * Stores the low and high alarm settings and state of one channel. Each side has an
 * engineering-unit threshold, a raw threshold, a second Org copy of each, an enabled flag, an
 * alarming flag and a count. Every member is plain get/set storage. Nothing here compares readings
 * against thresholds, keeps raw and engineering values in step, or copies values into the Org
 * fields; callers or derived classes do that work.
 */
using System;

namespace ACR.PRIVONO.TRDrivers
{
	/// <summary>
	/// Channel alarm class, generally be treated as a channel smallest data collecting entity
	/// of a sampling collection base class, such as BaseLoggerSampling. Any channel lowalarm
	/// or highalarm state were saved into a specific instance of this class.
	/// </summary>
	public class BaseChannelAlarm
	{
		/// <summary>
		/// Back-reference to the owning channel; null when the parameterless constructor is used.
		/// </summary>
		protected BaseChannel					m_BChannel				= null;
		protected double						m_HighAlarmEng			= 0.0;
		protected double						m_HighAlarmEngOrg		= 0.0;
		/// <summary>
		/// This class never changes the counts, so incrementing and resetting them is up to
		/// callers.
		/// </summary>
		protected uint							m_HighAlarmingCount		= 0;
		protected ushort						m_HighAlarmRaw			= 0;
		protected ushort						m_HighAlarmRawOrg		= 0;
		/// <summary>
		/// A plain number with no link to the alarm's position in a BaseChannelAlarmList; nothing
		/// here keeps the two in agreement.
		/// </summary>
		protected int							m_Index					= 0;
		/// <summary>
		/// Only stored; this class does not use it to swap or reorder the raw and engineering
		/// thresholds.
		/// </summary>
		protected bool							m_IsEngRawInversed		= false;
		/// <summary>
		/// Enabled and alarming flags are independent fields, so setting an enabled flag to false
		/// does not clear the matching alarming flag.
		/// </summary>
		protected bool							m_IsHighAlarmEnabled	= false;
		protected bool							m_IsHighAlarming		= false;
		protected bool							m_IsLowAlarmEnabled		= false;
		protected bool							m_IsLowAlarming			= false;
		protected double						m_LowAlarmEng			= 0.0;
		protected double						m_LowAlarmEngOrg		= 0.0;
		protected uint							m_LowAlarmingCount		= 0;
		protected ushort						m_LowAlarmRaw			= 0;
		protected ushort						m_LowAlarmRawOrg		= 0;

		public BaseChannelAlarm()
		{
			
		}

		/// <summary>
		/// Stores the channel without a null check and without making this object the channel's
		/// ChannelAlarm, so the caller must link both sides.
		/// </summary>
		public BaseChannelAlarm(BaseChannel argBChannel)
		{
			this.m_BChannel			= argBChannel;
		}

		public virtual BaseChannel BChannel
		{
			get
			{
				return				this.m_BChannel;
			}

			set
			{
				this.m_BChannel		= value;
			}
		}

		public virtual double HighAlarmEng
		{
			get
			{
				return				this.m_HighAlarmEng;
			}

			set
			{
				this.m_HighAlarmEng	= value;
			}
		}

		public virtual double HighAlarmEngOrg
		{
			get
			{
				return				this.m_HighAlarmEngOrg;
			}

			set
			{
				this.m_HighAlarmEngOrg = value;
			}
		}

		public virtual uint HighAlarmingCount
		{
			get
			{
				return				this.m_HighAlarmingCount;
			}

			set
			{
				this.m_HighAlarmingCount = value;
			}
		}

		public virtual ushort HighAlarmRaw
		{
			get
			{
				return				this.m_HighAlarmRaw;
			}

			set
			{
				this.m_HighAlarmRaw	= value;
			}
		}

		public virtual ushort HighAlarmRawOrg
		{
			get
			{
				return				this.m_HighAlarmRawOrg;
			}

			set
			{
				this.m_HighAlarmRawOrg = value;
			}
		}

		public virtual int Index
		{
			get
			{
				return				this.m_Index;
			}

			set
			{
				this.m_Index		= value;
			}
		}

		public virtual bool IsEngRawInversed
		{
			get
			{
				return				this.m_IsEngRawInversed;
			}

			set {
				this.m_IsEngRawInversed = value;
			}
		}

		public virtual bool IsHighAlarmEnabled
		{
			get
			{
				return				this.m_IsHighAlarmEnabled;
			}

			set
			{
				this.m_IsHighAlarmEnabled = value;
			}
		}

		public virtual bool IsHighAlarming
		{
			get
			{
				return				this.m_IsHighAlarming;
			}

			set
			{
				this.m_IsHighAlarming = value;
			}
		}

		public virtual bool IsLowAlarmEnabled
		{
			get
			{
				return				this.m_IsLowAlarmEnabled;
			}

			set
			{
				this.m_IsLowAlarmEnabled = value;
			}
		}

		public virtual bool IsLowAlarming
		{
			get
			{
				return				this.m_IsLowAlarming;
			}

			set
			{
				this.m_IsLowAlarming = value;
			}
		}

		public virtual double LowAlarmEng
		{
			get
			{
				return				this.m_LowAlarmEng;
			}

			set
			{
				this.m_LowAlarmEng	= value;
			}
		}

		public virtual double LowAlarmEngOrg
		{
			get
			{
				return				this.m_LowAlarmEngOrg;
			}

			set
			{
				this.m_LowAlarmEngOrg = value;
			}
		}

		public virtual uint LowAlarmingCount
		{
			get
			{
				return				this.m_LowAlarmingCount;
			}

			set
			{
				this.m_LowAlarmingCount = value;
			}
		}

		public virtual ushort LowAlarmRaw
		{
			get
			{
				return				this.m_LowAlarmRaw;
			}

			set
			{
				this.m_LowAlarmRaw	= value;
			}
		}

		public virtual ushort LowAlarmRawOrg
		{
			get
			{
				return				this.m_LowAlarmRawOrg;
			}

			set
			{
				this.m_LowAlarmRawOrg = value;
			}
		}
	}
}
