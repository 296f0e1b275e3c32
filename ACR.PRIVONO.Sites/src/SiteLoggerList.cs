/*
 * Wraps CollectionBase as an ordered list of SiteLogger items; each member passes straight to the
 * base list, so callers get typed access without casting.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using  ACR.PRIVONO.Sites;
using C1.Win.C1FlexGrid;

namespace ACR.PRIVONO.Sites
{
	public class SiteLoggerList : System.Collections.CollectionBase
	{
		public SiteLogger this[int index]
		{
			get { return (SiteLogger)base.List[index]; }
			set { base.List[index] = value; }
		}

		public int Add(SiteLogger logger)
		{   
			// Returns the new item's position, which is the count before adding.
			return base.List.Add(logger);
		}
		
		public void Insert(int index, SiteLogger logger)
		{
			base.List.Insert( index,logger);
		}
		
		public void Remove(SiteLogger logger)
		{
			base.List.Remove(logger);
		}
		
		public bool Contains(SiteLogger logger)
		{
			return base.List.Contains(logger);
		}
		
		public int IndexOf(SiteLogger logger)
		{
			return base.List.IndexOf(logger);
		}
	}
}
