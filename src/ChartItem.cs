using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Library
{
	// ------------------------------------------------------------------------
	//
	// Common part of every chart item: color, alpha, gamma, shadow and clipping.
	// Items are laid out in chart units, where (0,0)-(1,1) is the whole chart
	//

	public abstract class ChartItem
	{
		public Color TheColor;
		public float Alpha;
		public float Gamma;
		public bool Shadow;

		public Region TheClip;

		protected ChartItem()
		{
			TheColor = Color.Empty;
			Alpha = 1;
			Gamma = 1;
			Shadow = false;

			TheClip = null;
		}

		public void Draw(Graphics g, ChartList chart, RectangleF rect)
		{
			GraphicsState state = g.Save();
			Color color = GetColor();

			if(TheClip != null)
			{
				using(Region clip = TheClip.Clone())
				{
					clip.Transform(Map(rect));
					g.SetClip(clip, CombineMode.Intersect);
				}
			}

			if(Shadow)
			{
				// a dark translucent copy, a little down and right, under the item
				float offset = rect.Height*0.01F;
				RectangleF under = new RectangleF(rect.X+offset, rect.Y+offset, rect.Width, rect.Height);
				Paint(g, chart, under, Color.FromArgb(color.A/3, Color.Black));
			}

			Paint(g, chart, rect, color);
			g.Restore(state);
		}

		// Color with alpha multiplied and each channel c as 255*(c/255)^(1/Gamma)
		private Color GetColor()
		{
			return (Color.FromArgb((int)(TheColor.A*Alpha), Channel(TheColor.R), Channel(TheColor.G), Channel(TheColor.B)));
		}

		private int Channel(int c)
		{
			return ((int)Math.Round(255*Math.Pow(c/255.0, 1/Gamma)));
		}

		// Maps chart units onto rect
		protected static Matrix Map(RectangleF rect)
		{
			return (new Matrix(rect.Width, 0, 0, rect.Height, rect.X, rect.Y));
		}

		protected abstract void Paint(Graphics g, ChartList chart, RectangleF rect, Color color);
	}
}
