using System.Drawing;

namespace Library
{
	// ------------------------------------------------------------------------
	//
	// Chart label: a text whose box lies on ThePoint by XAlign and YAlign
	//

	public class ChartText : ChartItem
	{
		public object Tag;

		public string Text;
		public PointF ThePoint;

		public string FName;
		public FontStyle FStyle;
		public float FSize;

		public ChartXAlign XAlign;
		public ChartYAlign YAlign;

		public float Rank;

		public ChartText()
		{
			Tag = null;

			Text = string.Empty;
			ThePoint = PointF.Empty;

			FName = "Microsoft Sans Serif";
			FStyle = FontStyle.Regular;
			FSize = 0.05F;

			XAlign = ChartXAlign.Left;
			YAlign = ChartYAlign.Top;

			Rank = 0;
		}

		// The text's box in chart units
		public RectangleF GetRect(ChartList chart)
		{
			SizeF size = chart.Measure(FName, FStyle, FSize, Text);

			// Left, Center and Right (Top, Center and Bottom) move the box by none, half and all of its size
			float xx = ThePoint.X-size.Width*(int)XAlign/2;
			float yy = ThePoint.Y-size.Height*(int)YAlign/2;

			return (new RectangleF(xx, yy, size.Width, size.Height));
		}

		protected override void Paint(Graphics g, ChartList chart, RectangleF rect, Color color)
		{
			PointF[] point = { GetRect(chart).Location };
			Map(rect).TransformPoints(point);
			using(Font font = new Font(FName, FSize*rect.Height, FStyle, GraphicsUnit.Pixel))
			using(Brush brush = new SolidBrush(color))
			{
				g.DrawString(Text, font, brush, point[0]);
			}
		}
	}
}
