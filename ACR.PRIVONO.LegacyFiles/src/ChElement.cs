using System.Collections;

namespace ACR.PRIVONO.LegacyFiles
{
	/// <summary>
	/// Summary description for ChElement.
	/// </summary>
	internal class ChElement
	{
		public string Description;
		/// <summary>
		/// Any value other than OK puts this channel into the dialog grid.
		/// </summary>
		public ChStatus Status = ChStatus.OK;
		public ArrayList EquList = new ArrayList();

		public ChElement()
		{
		}
	}
}
