namespace Library
{
	// ------------------------------------------------------------------------
	//
	// Define the possible chart alignments (by descending horizontal alignment)
	//

	public enum ChartXAlign
	{
		Left,
		Center,
		Right
	};
}
