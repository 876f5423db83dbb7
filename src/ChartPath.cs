/*
 * Keeps a shape in chart units and, on each paint, transforms a copy onto the drawing rectangle,
 * then fills it with a solid brush or outlines it with a pen Wide times the rectangle's height.
 * Because Path itself is never transformed, repeated draws and the extra shadow pass stay correct.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Library
{
	// ------------------------------------------------------------------------
	//
	// Chart shape: a path that is filled, or outlined with a pen Wide thick
	//

	public class ChartPath : ChartItem
	{
		public GraphicsPath Path;

		public ChartRender Render;
		public float Wide;

		public ChartPath()
		{
			Path = new GraphicsPath();

			Render = ChartRender.Fill;
			Wide = 0.005F;
		}

		// Adds the node's shape centered on (x,y), w wide and h high
		public void AutoNode(PlotNode node, float x, float y, float w, float h)
		{
			// Node values without a case add nothing.
			switch(node)
			{
				case PlotNode.Circle:
					Path.AddEllipse(x-w/2, y-h/2, w, h);
					break;
				case PlotNode.Square:
					Path.AddRectangle(new RectangleF(x-w/2, y-h/2, w, h));
					break;
				case PlotNode.Diamond:
					// Top, right, bottom, left: x=0.5, y=0.5, w=h=0.02 gives (0.5,0.49),
					// (0.51,0.5), (0.5,0.51), (0.49,0.5).
					Path.AddPolygon(new PointF[] { new PointF(x, y-h/2), new PointF(x+w/2, y), new PointF(x, y+h/2), new PointF(x-w/2, y) });
					break;
				case PlotNode.Triangle:
					Path.AddPolygon(new PointF[] { new PointF(x, y-h/2), new PointF(x+w/2, y+h/2), new PointF(x-w/2, y+h/2) });
					break;
			}
		}

		protected override void Paint(Graphics g, ChartList chart, RectangleF rect, Color color)
		{
			using(GraphicsPath path = (GraphicsPath)Path.Clone())
			{
				path.Transform(Map(rect));
				if(Render == ChartRender.Fill)
				{
					using(Brush brush = new SolidBrush(color)) g.FillPath(brush, path);
				}
				else
				{
					using(Pen pen = new Pen(color, Wide*rect.Height)) g.DrawPath(pen, path);
				}
			}
		}
	}
}
