namespace Library
{
	// ------------------------------------------------------------------------
	//
	// Defines how the chart renders to-draw
	//

	public enum ChartRender
	{
		Fill, // fill the specified boundaries
		Draw // draw according to line thickness
	};
}
