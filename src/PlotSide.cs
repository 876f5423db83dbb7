namespace Library
{
	// ------------------------------------------------------------------------
	//
	// Define the possible chart node positions (~0 degree orientation)
	//

	public enum PlotSide
	{
		Left,
		Right
	};
}
