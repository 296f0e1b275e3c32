namespace ACR.PRIVONO.Graph
{
	/// <summary>
	/// This is a threading class...
	/// </summary>
	public class CClipboardStrClass
	{
		public GraphForm gf = null; // For invoking the form functions...

		/// 
		/// ################################################
		/// Routines of the threads...
		/// ################################################
		/// 
		public void LoadClipboardStrThread()
		{
			// gf must be set before this thread starts. The done flag is set only after the string
			// has been assigned, so a caller waiting on the flag finds the text ready.
			gf.ClipboardStr = gf.ZoomedDataToString('\t', true); // Generate the string...
			gf.ClipboardStrLoadDone = true;
		}
	}
}
