namespace Library
{
	// ------------------------------------------------------------------------
	//
	// Define the possible horizontal chart alignments
	//

	public enum PlotJustify
	{
		Left,
		Right
	};
}
