/*
 * Holds one range and gain setting for a channel: a gain byte, a mapping byte, and shunt, pull-up
 * and range flags, plus a back-reference to the channel. Every member is plain get/set storage
 * with no validation, so Gain and Mapping accept any byte and the flags may be set in any
 * combination. BaseChannel.ReinitializeRangeGainMapping creates one of these with the channel
 * reference filled in and everything else at its default.
 */
namespace ACR.PRIVONO.TRDrivers
{
	/// <summary>
	/// Channel range mapping class, be treated as channel available setting, such as gain,
	/// shunting, pullup.
	/// </summary>
	public class BaseRangeGainMapping
	{
		protected BaseChannel					m_BChannel							= null;
		protected int							m_ChannelConfigurableTypeNumber		= 0;
		protected int							m_ChannelTypeNumber					= 0;
		protected string						m_Description						= string.Empty;
		protected byte							m_Gain								= 0;
		protected bool							m_IsPullUp							= false;
		protected bool							m_IsRange							= false;
		protected bool							m_IsShunt							= false;
		protected byte							m_Mapping							= 0;
		/// <summary>
		/// Order is only stored; nothing in this class sorts by it.
		/// </summary>
		protected int							m_Order								= 0;

		/// <summary>
		/// Leaves BChannel null until it is assigned.
		/// </summary>
		public BaseRangeGainMapping()
		{

		}

		/// <summary>
		/// Stores the channel without making this object that channel's RangeGainMapping;
		/// BaseChannel does that itself when it creates the mapping.
		/// </summary>
		public BaseRangeGainMapping(BaseChannel argBChannel)
		{
			this.m_BChannel						= argBChannel;
		}

		public virtual int ChannelConfigurableTypeNumber
		{
			get
			{
				return						this.m_ChannelConfigurableTypeNumber;
			}

			set
			{
				this.m_ChannelConfigurableTypeNumber = value;
			}
		}

		public virtual int ChannelTypeNumber
		{
			get
			{
				return						this.m_ChannelTypeNumber;
			}

			set
			{
				this.m_ChannelTypeNumber	= value;
			}
		}

		public virtual BaseChannel BChannel
		{
			get
			{
				return						this.m_BChannel;
			}

			set
			{
				this.m_BChannel				= value;
			}
		}

		public virtual string Description
		{
			get
			{
				return						this.m_Description;
			}

			set
			{
				this.m_Description			= value;
			}
		}

		public virtual byte Gain
		{
			get
			{
				return						this.m_Gain;
			}

			set
			{
				this.m_Gain					= value;
			}
		}

		public virtual bool IsPullUp
		{
			get
			{
				return						this.m_IsPullUp;
			}

			set
			{
				this.m_IsPullUp				= value;
			}
		}

		public virtual bool IsRange
		{
			get
			{
				return						this.m_IsRange;
			}

			set
			{
				this.m_IsRange				= value;
			}
		}

		public virtual bool IsShunt
		{
			get
			{
				return						this.m_IsShunt;
			}

			set
			{
				this.m_IsShunt				= value;
			}
		}

		public virtual byte Mapping
		{
			get
			{
				return						this.m_Mapping;
			}

			set
			{
				this.m_Mapping				= value;
			}
		}

		public virtual int Order
		{
			get
			{
				return						this.m_Order;
			}

			set
			{
				this.m_Order				= value;
			}
		}
	}
}
