namespace ACR.PRIVONO.TRFileFrames
{
	/// <summary>
	/// Constants shared by the graph; GraphView values match CGraph.ViewingStyle.
	/// </summary>
	public class modConstants
	{
		public enum GraphView
		{
			ID_SINGLE = 0,		// colour: each line in its own colour
			ID_MULTIPLE = 1		// monochrome
		}
	}
}
