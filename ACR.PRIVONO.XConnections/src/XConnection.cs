/*
 * Holds one static flag, IsLoaded, shared by every caller rather than kept per instance.
 */
namespace ACR.PRIVONO.XConnections
{
	public class XConnection
	{
		public static bool IsLoaded;
	}
}
