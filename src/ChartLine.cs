/*
 * Draws an open polyline through the points in List, which are kept in chart units and mapped onto
 * the drawing rectangle only when painted. The pen is Wide times the rectangle's height, so 0.005
 * on a 600-pixel area gives a 3-pixel line.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Library
{
	// ------------------------------------------------------------------------
	//
	// Chart polyline: its points joined by a pen Wide thick
	//

	public class ChartLine : ChartItem
	{
		public ArrayList List;

		public float Wide;
		public DashStyle Dash;
		public LineCap CapStart;
		public LineCap CapStop;

		public ChartLine()
		{
			List = new ArrayList();

			Wide = 0.005F;
			Dash = DashStyle.Solid;
			CapStart = LineCap.Flat;
			CapStop = LineCap.Flat;
		}

		public int Add(PointF point) { return (List.Add(point)); }

		protected override void Paint(Graphics g, ChartList chart, RectangleF rect, Color color)
		{
			// Fewer than two points draw nothing.
			if(List.Count < 2) return;

			// Every entry in List must be a PointF, or this conversion throws.
			PointF[] points = (PointF[])List.ToArray(typeof(PointF));
			Map(rect).TransformPoints(points);
			using(Pen pen = new Pen(color, Wide*rect.Height))
			{
				pen.DashStyle = Dash;
				pen.StartCap = CapStart;
				pen.EndCap = CapStop;
				g.DrawLines(pen, points);
			}
		}
	}
}
