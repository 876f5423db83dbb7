/*
 * Holds one chart element: a value range From to To, the GraphicsPath and color it is drawn with,
 * its label placement, and bit flags in Option. Every constructor sets all fields and gives the
 * instance its own empty path. Clone copies an element with a separate path.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Library
{
	// ------------------------------------------------------------------------
	//
	// Data for each plot item
	//

	public class PlotData
	{
		// Option flags
		public static int OptBreakout = 0x0001; // Forces visible gap between plot bars
		/// <summary>
		/// Each flag has its own bit, so flags can be ORed together into Option and tested with a
		/// bitwise AND.
		/// </summary>
		public static int OptFlatUpper = 0x0010; // Disables bevel on upper edge
		public static int OptFlatLower = 0x0020; // Disables bevel on lower edge
		public static int OptColorPath = 0x0100; // Creates explicit color-per-element chart
		public static int OptColorLabel = 0x0200; // Forces color-per-element chart labels

		public object Tag;

		public float From;
		public float To;
		public GraphicsPath Path;
		public Color TheColor;

		public string Label;
		public PointF Offset;
		public RectangleF Rect;

		public int Option;

		public PlotData()
		{
			Tag = null;

			From = 0;
			To = 0;
			Path = new GraphicsPath();
			TheColor = Color.Empty;

			Label = string.Empty;
			Offset = PointF.Empty;
			Rect = RectangleF.Empty;

			Option = 0;
		}

		public PlotData(float Data)
		{
			Tag = null;

			From = 0;
			// With a single value the range starts at zero, so Span equals Data; for example,
			// PlotData(4) gives From 0, To 4 and Span 4.
			To = Data;
			Path = new GraphicsPath();
			TheColor = Color.Empty;

			Label = string.Empty;
			Offset = PointF.Empty;
			Rect = RectangleF.Empty;

			Option = 0;
		}

		public PlotData(float Data, string Label)
		{
			Tag = null;

			From = 0;
			To = Data;
			Path = new GraphicsPath();
			TheColor = Color.Empty;

			this.Label = Label;
			Offset = PointF.Empty;
			Rect = RectangleF.Empty;

			Option = 0;
		}

		public PlotData(float From, float To)
		{
			Tag = null;

			this.From = From;
			this.To = To;
			Path = new GraphicsPath();
			TheColor = Color.Empty;

			Label = string.Empty;
			Offset = PointF.Empty;
			Rect = RectangleF.Empty;

			Option = 0;
		}

		public PlotData(float From, float To, string Label)
		{
			Tag = null;

			this.From = From;
			this.To = To;
			Path = new GraphicsPath();
			TheColor = Color.Empty;

			this.Label = Label;
			Offset = PointF.Empty;
			Rect = RectangleF.Empty;

			Option = 0;
		}

		public PlotData(string Label)
		{
			Tag = null;

			From = 0;
			To = 0;
			Path = new GraphicsPath();
			TheColor = Color.Empty;

			this.Label = Label;
			Offset = PointF.Empty;
			Rect = RectangleF.Empty;

			Option = 0;
		}

		/// <summary>
		/// The difference keeps its sign: From 2, To 5 gives 3, while From 5, To 2 gives -3.
		/// </summary>
		public float Span { get { return (To - From); } }

		public PlotData Clone()
		{
			// Tag is not copied, so the clone's Tag stays null whatever the source holds.
			PlotData data = new PlotData();

			data.From = From;
			data.To = To;
			// The path is cloned rather than shared, so editing one element's outline leaves the
			// other's unchanged.
			data.Path = (GraphicsPath)Path.Clone();
			data.TheColor = TheColor;

			data.Label = string.Copy(Label);
			data.Offset = new PointF(Offset.X, Offset.Y);
			data.Rect = new RectangleF(Rect.X, Rect.Y, Rect.Width, Rect.Height);

			data.Option = Option;

			return (data);
		}
	}
}
