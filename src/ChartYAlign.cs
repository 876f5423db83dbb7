namespace Library
{
	// ------------------------------------------------------------------------
	//
	// Define the possible chart alignments (by descending vertical alignment)
	//

	public enum ChartYAlign
	{
		Top,
		Center,
		Bottom
	};
}
