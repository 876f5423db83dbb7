namespace Library
{
	// ------------------------------------------------------------------------
	//
	// Define the possible node types
	//

	public enum PlotNode
	{
		None,
		Circle,
		Square,
		Diamond,
		Triangle
	};
}
