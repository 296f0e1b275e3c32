/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ACR.PRIVONO.Sites
{
	public class SiteLogger
	{
		public SiteLogger()
		{
		}
	}
}
