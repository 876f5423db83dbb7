using System.Collections;
using System.Drawing;

namespace Library
{
	// ------------------------------------------------------------------------
	//
	// The chart: its items, drawn in the order added. Ratio is the drawing
	// area's width divided by its height
	//

	public class ChartList
	{
		// Height, in pixels, of the chart that text is measured on
		private static float Scale = 1000;

		public ArrayList List;

		public float Ratio;

		public ChartList(float Ratio)
		{
			List = new ArrayList();

			this.Ratio = Ratio;
		}

		public int Add(ChartItem item) { return (List.Add(item)); }

		// Size of the text in chart units
		public SizeF Measure(string FName, FontStyle FStyle, float FSize, string Text)
		{
			using(Bitmap bitmap = new Bitmap(1, 1))
			using(Graphics g = Graphics.FromImage(bitmap))
			using(Font font = new Font(FName, FSize*Scale, FStyle, GraphicsUnit.Pixel))
			{
				SizeF size = g.MeasureString(Text, font);
				return (new SizeF(size.Width/(Scale*Ratio), size.Height/Scale));
			}
		}

		// Moves the text so that its box lies inside the chart where it fits
		public void TextIntegrity(ChartText text)
		{
			RectangleF rect = text.GetRect(this);
			float xx = 0, yy = 0;

			if(rect.Right > 1) xx = 1-rect.Right;
			if(rect.Left+xx < 0) xx = -rect.Left;
			if(rect.Bottom > 1) yy = 1-rect.Bottom;
			if(rect.Top+yy < 0) yy = -rect.Top;

			text.ThePoint = new PointF(text.ThePoint.X+xx, text.ThePoint.Y+yy);
		}

		// Draws every item into rect, (0,0)-(1,1) mapped onto rect
		public void Draw(Graphics g, RectangleF rect)
		{
			foreach(ChartItem item in List)
			{
				item.Draw(g, this, rect);
			}
		}
	}
}
