namespace ACR.PRIVONO.TRFileFrames
{
	#region CommentTypeKey
	/// <summary>
	/// enum that corresponds to each possible comment type key.
	/// </summary>
	public enum CommentTypeKey
	{
		/// <summary>
		/// Pointer is 37, outside the 0 to 5 run, so never renumber it by position.
		/// </summary>
		NoPointer = 0,
		Pointer = 37,
		Unknown = 3,
		GraphComment = 4,
		PointLabel = 5,
		GRAPH = GraphComment,
		CGKdefault = GraphComment,
		DATA_TAG = PointLabel,
		Regular = 6,
		SubString = 7,
		ModifiedByMouse = 8,
		BarPointer = 9,
		Marker = 10
	}
	#endregion
}
